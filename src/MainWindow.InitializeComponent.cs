/*
 * The window's layout: creates every control and component the other parts read, places them on
 * the pages of one TabControl under the tool strip, and wires the handlers the other parts hold.
 * Where two fields name one control (mainTabs/tabMain, startButton/ebtnProcessContinue,
 * confirmCheckBox/cbGenReport, folderTree/treeMain, outputFileDialog/saveFileDialog) the control is
 * created once and assigned to both.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DalveLia
{
    public partial class MainWindow : Form
    {
        private ToolStripSplitButton exportSplitButton;
        private ToolStripSplitButton secondaryMenuButton;
        private ToolStripSplitButton tertiaryMenuButton;
        private ToolStripMenuItem eMLToolStripMenuItem;
        private ToolStripMenuItem tXTToolStripMenuItem;
        private ToolStripMenuItem hTMLToolStripMenuItem;
        private ToolStripMenuItem MHTMLToolStripMenuItem;
        private ToolStripMenuItem pDFToolStripMenuItem;
        private ToolStripMenuItem wordDocToolStripMenuItem;
        private ToolStripMenuItem excelXLSXToolStripMenuItem;
        private ToolStripMenuItem CSVToolStripMenuItem;
        private ToolStripMenuItem JSONToolStripMenuItem;
        private ToolStripMenuItem RTFToolStripMenuItem;
        private ToolStripMenuItem vCFToolStripMenuItem;
        private ToolStripMenuItem iCSToolStripMenuItem;
        private ToolStripMenuItem tIFFToolStripMenuItem;
        private ToolStripMenuItem sTGToolStripMenuItem;
        private ToolStripMenuItem OFTToolStripMenuItem;
        private ToolStripMenuItem WPDOCToolStripMenuItem;
        private TabPage tabPage;
        private Label titleLabel;
        private Panel hostPanel;
        private Label pathLabel;
        private CheckBox useSourceCheckBox;
        private Label infoLabel;
        private Label detailLabel;
        private Label messageLabel;
        private TextBox codeTextBox;
        private Label secondaryLabel;
        private TextBox portTextBox;
        private Label confirmLabel;
        private GroupBox optionsGroupBox;
        private CheckBox optionCheckBox;
        private CheckBox advancedCheckBox;
        private ComboBox optionComboBox;
        private CheckBox perFileFolderCheckBox;
        private CheckBox appendSuffixCheckBox;
        private ComboBox extraOptionControl;
        private CheckBox checkBoxForce;
        private CheckBox checkBoxUsingMaximumSize;
        private ComboBox cmbCloudUploadFormats;
        private Label progressLabel;
        private Label lblScanningProgress;
        private PictureBox statusIndicator;
        private Label statusMessageLabel;
        private DataGridView dgvMBSelected;
        private ContextMenuStrip dicSender;
        private Button btnScanMails;
        private SaveFileDialog outputFileDialog;
        private FolderBrowserDialog FolderBrowserDialog1;
        private Label passwordLabel;
        private Button migrateButton;
        private ProgressBar scanProgressBar;
        private TextBox accountNameTextBox;
        private Label migrateStatusLabel;
        private Label scanSourceLabel;
        private TextBox saveToTextBox;
        private TextBox saveToOptionTextBox;
        private CheckBox chooseVersionCheckBox;
        private PictureBox migrateStatusIcon;
        private OpenFileDialog sourceFileDialog;
        private TreeView secondFolderTree;
        private Label readingSourceLabel;
        private TextBox passwordTextBox;
        private Label accountLabel;
        private ComboBox migrationVersionPicker;
        private Label saveToLabel;

        private void InitializeComponent()
        {
            this.components = new Container();
            this.toolStripMain = new ToolStrip();
            this.tsbFile = new ToolStripSplitButton();
            this.tsmiOpen = new ToolStripMenuItem();
            this.tsmiSave = new ToolStripMenuItem();
            this.tsmiExit = new ToolStripMenuItem();
            this.exportSplitButton = new ToolStripSplitButton();
            this.tsmiOption1 = new ToolStripMenuItem();
            this.tsmiOption2 = new ToolStripMenuItem();
            this.tsmiOption3 = new ToolStripMenuItem();
            this.tsmiOption4 = new ToolStripMenuItem();
            this.tsmiOption5 = new ToolStripMenuItem();
            this.tsmiOption6 = new ToolStripMenuItem();
            this.tsmiOption7 = new ToolStripMenuItem();
            this.tsmiOption8 = new ToolStripMenuItem();
            this.tsmiOption9 = new ToolStripMenuItem();
            this.tsmiOption10 = new ToolStripMenuItem();
            this.tsmiOption11 = new ToolStripMenuItem();
            this.tsmiOption12 = new ToolStripMenuItem();
            this.tsmiOption13 = new ToolStripMenuItem();
            this.tsmiOption14 = new ToolStripMenuItem();
            this.tsmiOption15 = new ToolStripMenuItem();
            this.tsmiOption16 = new ToolStripMenuItem();
            this.tsmiOption17 = new ToolStripMenuItem();
            this.tsmiOption18 = new ToolStripMenuItem();
            this.tsmiOption19 = new ToolStripMenuItem();
            this.tsmiOption20 = new ToolStripMenuItem();
            this.tsmiOption21 = new ToolStripMenuItem();
            this.tsmiOption22 = new ToolStripMenuItem();
            this.tsmiOption23 = new ToolStripMenuItem();
            this.tsmiOption24 = new ToolStripMenuItem();
            this.tsmiOption25 = new ToolStripMenuItem();
            this.tsmiOption26 = new ToolStripMenuItem();
            this.tsmiOption27 = new ToolStripMenuItem();
            this.tsmiOption28 = new ToolStripMenuItem();
            this.tsmiOption29 = new ToolStripMenuItem();
            this.secondaryMenuButton = new ToolStripSplitButton();
            this.eMLToolStripMenuItem = new ToolStripMenuItem();
            this.tXTToolStripMenuItem = new ToolStripMenuItem();
            this.hTMLToolStripMenuItem = new ToolStripMenuItem();
            this.MHTMLToolStripMenuItem = new ToolStripMenuItem();
            this.pDFToolStripMenuItem = new ToolStripMenuItem();
            this.wordDocToolStripMenuItem = new ToolStripMenuItem();
            this.excelXLSXToolStripMenuItem = new ToolStripMenuItem();
            this.CSVToolStripMenuItem = new ToolStripMenuItem();
            this.JSONToolStripMenuItem = new ToolStripMenuItem();
            this.RTFToolStripMenuItem = new ToolStripMenuItem();
            this.vCFToolStripMenuItem = new ToolStripMenuItem();
            this.iCSToolStripMenuItem = new ToolStripMenuItem();
            this.tIFFToolStripMenuItem = new ToolStripMenuItem();
            this.sTGToolStripMenuItem = new ToolStripMenuItem();
            this.OFTToolStripMenuItem = new ToolStripMenuItem();
            this.WPDOCToolStripMenuItem = new ToolStripMenuItem();
            this.tsbTools = new ToolStripSplitButton();
            this.tsmiToolsOption1 = new ToolStripMenuItem();
            this.tsmiToolsOption2 = new ToolStripMenuItem();
            this.cbtnProcessViewErrorLogFile = new ToolStripMenuItem();
            this.tsmiToolsOption3 = new ToolStripMenuItem();
            this.cbtnViewErrorLogFile = new ToolStripSplitButton();
            this.tertiaryMenuButton = new ToolStripSplitButton();
            this.tsbHelp = new ToolStripSplitButton();
            ToolStripMenuItem tsmiHelpWebSite = new ToolStripMenuItem();
            ToolStripMenuItem tsmiHelpSupport = new ToolStripMenuItem();
            ToolStripMenuItem tsmiHelpAbout = new ToolStripMenuItem();
            ToolStripMenuItem tsmiContactSupport = new ToolStripMenuItem();
            this.mainTabs = new TabControl();
            this.tabMain = this.mainTabs;
            this.tabPageMain = new TabPage();
            this.tabPage = new TabPage();
            this.tabPageCustomFolders = new TabPage();
            this.tabPageAbout = new TabPage();
            this.pnlHeader = new Panel();
            this.lblHeader = new Label();
            this.titleLabel = new Label();
            this.pnlStep1 = new Panel();
            this.lblStep1 = new Label();
            this.pnlStep2 = new Panel();
            this.lblStep2 = new Label();
            this.pnlStep3 = new Panel();
            this.lblStep3 = new Label();
            this.pnlStep4 = new Panel();
            this.lblStep4 = new Label();
            this.pnlFooter = new Panel();
            this.btnBack = new Button();
            this.btnNext = new Button();
            this.startButton = new Button();
            this.ebtnProcessContinue = this.startButton;
            this.btnCancel = new Button();
            this.statusIndicator = new PictureBox();
            this.statusMessageLabel = new Label();
            this.rtbSummaryReport = new RichTextBox();
            this.pnlAutoScan = new Panel();
            this.lblPath = new Label();
            this.sourceNameBox = new TextBox();
            this.btnBrowseSource = new Button();
            this.btnScan = new Button();
            this.tbPath = new TextBox();
            this.lblOutgoingFolder = new Label();
            this.ebtnBrowseOutgoingFolder = new Button();
            this.ebtnBrowseLogFolder = new Button();
            this.rtbDominoInfoLabel = new Label();
            this.gpFolders = new GroupBox();
            this.lblSelectFolders = new Label();
            this.cbSelectAll = new CheckBox();
            this.folderTree = new TreeView();
            this.treeMain = this.folderTree;
            this.secondFolderTree = new TreeView();
            this.scanProgressBar = new ProgressBar();
            this.readingSourceLabel = new Label();
            this.scanSourceLabel = new Label();
            this.pnlProcessTab = new Panel();
            this.hostPanel = new Panel();
            this.lblExportFormat = new Label();
            this.formatPicker = new ComboBox();
            this.pathLabel = new Label();
            this.folderNameTextBox = new TextBox();
            this.browseButton = new Button();
            this.useSourceCheckBox = new CheckBox();
            this.formatLabel = new Label();
            this.folderPicker = new ComboBox();
            this.infoLabel = new Label();
            this.emailTextBox = new TextBox();
            this.detailLabel = new Label();
            this.accountBox = new TextBox();
            this.messageLabel = new Label();
            this.codeTextBox = new TextBox();
            this.secondaryLabel = new Label();
            this.portTextBox = new TextBox();
            this.confirmLabel = new Label();
            this.cmbCloudUploadFormats = new ComboBox();
            this.optionsGroupBox = new GroupBox();
            this.optionCheckBox = new CheckBox();
            this.existingFolderCheckBox = new CheckBox();
            this.confirmCheckBox = new CheckBox();
            this.cbGenReport = this.confirmCheckBox;
            this.advancedCheckBox = new CheckBox();
            this.optionComboBox = new ComboBox();
            this.perFileFolderCheckBox = new CheckBox();
            this.appendSuffixCheckBox = new CheckBox();
            this.extraOptionControl = new ComboBox();
            this.checkBoxForce = new CheckBox();
            this.checkBoxUsingMaximumSize = new CheckBox();
            this.cmbExportFormat = new ComboBox();
            this.lblOutputFile = new Label();
            this.tbOutputFile = new TextBox();
            this.btnBrowseOutputFile = new Button();
            this.lblLogFile = new Label();
            this.tbLogFile = new TextBox();
            this.lblMailboxSize = new Label();
            this.cmbMailboxSize = new ComboBox();
            this.lblUserName = new Label();
            this.tbUserName = new TextBox();
            this.lblPassword = new Label();
            this.tbPassword = new TextBox();
            this.cbShowPassword = new CheckBox();
            this.lblDateRange = new Label();
            this.cbDateFilter = new CheckBox();
            this.cmbDateFilter = new ComboBox();
            this.lblFilterFrom = new Label();
            this.cbFilterFrom = new CheckBox();
            this.cmbFilterFrom = new ComboBox();
            this.lblFilterTo = new Label();
            this.cbFilterTo = new CheckBox();
            this.pnlProgress = new Panel();
            this.progressBar = new ProgressBar();
            this.progressLabel = new Label();
            this.lblScanningProgress = new Label();
            this.lblProgressStatus = new Label();
            this.tbStatus = new TextBox();
            this.lblProgress = new Label();
            this.pbExport = new ProgressBar();
            this.lblOverallProgress = new Label();
            this.pbOverall = new ProgressBar();
            this.lblItemsCount = new Label();
            this.lblElapsedTime = new Label();
            this.dgvMBSelected = new DataGridView();
            this.btnScanMails = new Button();
            this.migrateButton = new Button();
            this.chooseVersionCheckBox = new CheckBox();
            this.migrationVersionPicker = new ComboBox();
            this.accountLabel = new Label();
            this.accountNameTextBox = new TextBox();
            this.passwordLabel = new Label();
            this.passwordTextBox = new TextBox();
            this.saveToTextBox = new TextBox();
            this.saveToOptionTextBox = new TextBox();
            this.saveToLabel = new Label();
            this.migrateStatusIcon = new PictureBox();
            this.migrateStatusLabel = new Label();
            this.pnlCustomFolders = new Panel();
            this.gbCustomFolders = new GroupBox();
            this.dgCustomFolders = new DataGridView();
            this.FolderType = new DataGridViewTextBoxColumn();
            this.NoOfItems = new DataGridViewTextBoxColumn();
            this.Status = new DataGridViewButtonColumn();
            this.pnlCustomFoldersButtons = new Panel();
            this.btnAddFolder = new Button();
            this.btnRemoveFolder = new Button();
            this.cbIncludeSubFolders = new CheckBox();
            this.lblAboutTitle = new Label();
            this.lblAboutDescription = new Label();
            this.lblVersion = new Label();
            this.llWebsite = new LinkLabel();
            this.lblSupport = new Label();
            this.llSupport = new LinkLabel();
            this.lblEmail = new Label();
            this.llEmail = new LinkLabel();
            this.lblCopyright = new Label();
            this.cmsTree = new ContextMenuStrip(this.components);
            this.tsmiSelectAll = new ToolStripMenuItem();
            this.tssSeparator1 = new ToolStripSeparator();
            this.tsmiUnselectAll = new ToolStripMenuItem();
            this.tssSeparator2 = new ToolStripSeparator();
            this.tsmiExpandAll = new ToolStripMenuItem();
            this.tsmiCollapseAll = new ToolStripMenuItem();
            this.tssSeparator3 = new ToolStripSeparator();
            this.tsmiRefresh = new ToolStripMenuItem();
            this.tsmiProperties = new ToolStripMenuItem();
            this.cmsCustomFolders = new ContextMenuStrip(this.components);
            this.cmsMain = new ContextMenuStrip(this.components);
            this.dicSender = new ContextMenuStrip(this.components);
            this.imgListTree = new ImageList(this.components);
            this.imgListIcons = new ImageList(this.components);
            this.imgListStatus = new ImageList(this.components);
            this.folderBrowserDialog = new FolderBrowserDialog();
            this.FolderBrowserDialog1 = new FolderBrowserDialog();
            this.outputFileDialog = new SaveFileDialog();
            this.saveFileDialog = this.outputFileDialog;
            this.openFileDialog = new OpenFileDialog();
            this.openFileDialogSource = new OpenFileDialog();
            this.sourceFileDialog = new OpenFileDialog();
            this.bgWorkerExport = new BackgroundWorker();
            this.bgWorkerScan = new BackgroundWorker();
            this.connectWorker = new BackgroundWorker();
            this.toolStripMain.SuspendLayout();
            this.mainTabs.SuspendLayout();
            this.tabPageMain.SuspendLayout();
            this.tabPage.SuspendLayout();
            this.tabPageCustomFolders.SuspendLayout();
            this.tabPageAbout.SuspendLayout();
            this.pnlHeader.SuspendLayout();
            this.pnlFooter.SuspendLayout();
            this.pnlAutoScan.SuspendLayout();
            this.gpFolders.SuspendLayout();
            this.pnlProcessTab.SuspendLayout();
            this.hostPanel.SuspendLayout();
            this.optionsGroupBox.SuspendLayout();
            this.pnlProgress.SuspendLayout();
            this.pnlCustomFolders.SuspendLayout();
            this.gbCustomFolders.SuspendLayout();
            this.pnlCustomFoldersButtons.SuspendLayout();
            this.cmsTree.SuspendLayout();
            ((ISupportInitialize)(this.statusIndicator)).BeginInit();
            ((ISupportInitialize)(this.migrateStatusIcon)).BeginInit();
            ((ISupportInitialize)(this.dgvMBSelected)).BeginInit();
            ((ISupportInitialize)(this.dgCustomFolders)).BeginInit();
            this.SuspendLayout();
            //
            // toolStripMain
            //
            this.toolStripMain.Items.AddRange(new ToolStripItem[] {
            this.tsbFile,
            this.exportSplitButton,
            this.secondaryMenuButton,
            this.tsbTools,
            this.cbtnViewErrorLogFile,
            this.tertiaryMenuButton,
            this.tsbHelp});
            this.toolStripMain.Dock = DockStyle.Top;
            this.toolStripMain.Name = "toolStripMain";
            this.toolStripMain.Text = "Main tools";
            //
            // tsbFile
            //
            this.tsbFile.DropDownItems.AddRange(new ToolStripItem[] {
            this.tsmiOpen,
            this.tsmiSave,
            this.tsmiExit});
            this.tsbFile.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.tsbFile.Name = "tsbFile";
            this.tsbFile.Text = "File";
            this.tsmiOpen.Name = "tsmiOpen";
            this.tsmiOpen.Text = "Open mail files...";
            this.tsmiOpen.Click += new EventHandler(this.btnAddFile_Click);
            this.tsmiSave.Name = "tsmiSave";
            this.tsmiSave.Text = "Save";
            this.tsmiExit.Name = "tsmiExit";
            this.tsmiExit.Text = "Exit";
            //
            // exportSplitButton
            //
            this.exportSplitButton.DropDownItems.AddRange(new ToolStripItem[] {
            this.tsmiOption1,
            this.tsmiOption2,
            this.tsmiOption3,
            this.tsmiOption4,
            this.tsmiOption5,
            this.tsmiOption6,
            this.tsmiOption7,
            this.tsmiOption8,
            this.tsmiOption9,
            this.tsmiOption10,
            this.tsmiOption11,
            this.tsmiOption12,
            this.tsmiOption13,
            this.tsmiOption14,
            this.tsmiOption15,
            this.tsmiOption16,
            this.tsmiOption17,
            this.tsmiOption18,
            this.tsmiOption19,
            this.tsmiOption20,
            this.tsmiOption21,
            this.tsmiOption22,
            this.tsmiOption23,
            this.tsmiOption24,
            this.tsmiOption25,
            this.tsmiOption26,
            this.tsmiOption27,
            this.tsmiOption28,
            this.tsmiOption29});
            this.exportSplitButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.exportSplitButton.Name = "exportSplitButton";
            this.exportSplitButton.Text = "Export";
            this.exportSplitButton.ButtonClick += new EventHandler(this.OnExportClick);
            this.tsmiOption1.Name = "tsmiOption1";
            this.tsmiOption1.Text = "Export choice 1";
            this.tsmiOption1.Click += new EventHandler(this.OnOption0Selected);
            this.tsmiOption2.Name = "tsmiOption2";
            this.tsmiOption2.Text = "Export choice 2";
            this.tsmiOption2.Click += new EventHandler(this.OnOption1Selected);
            this.tsmiOption3.Name = "tsmiOption3";
            this.tsmiOption3.Text = "Export choice 3";
            this.tsmiOption3.Click += new EventHandler(this.OnOption2Selected);
            this.tsmiOption4.Name = "tsmiOption4";
            this.tsmiOption4.Text = "Export choice 4";
            this.tsmiOption4.Click += new EventHandler(this.OnOption3Selected);
            this.tsmiOption5.Name = "tsmiOption5";
            this.tsmiOption5.Text = "Export choice 5";
            this.tsmiOption5.Click += new EventHandler(this.OnOption4Selected);
            this.tsmiOption6.Name = "tsmiOption6";
            this.tsmiOption6.Text = "Export choice 6";
            this.tsmiOption6.Click += new EventHandler(this.OnOption5Selected);
            this.tsmiOption7.Name = "tsmiOption7";
            this.tsmiOption7.Text = "Export choice 7";
            this.tsmiOption7.Click += new EventHandler(this.OnOption6Selected);
            this.tsmiOption8.Name = "tsmiOption8";
            this.tsmiOption8.Text = "Export choice 8";
            this.tsmiOption8.Click += new EventHandler(this.OnOption7Selected);
            this.tsmiOption9.Name = "tsmiOption9";
            this.tsmiOption9.Text = "Export choice 9";
            this.tsmiOption9.Click += new EventHandler(this.OnOption8Selected);
            this.tsmiOption10.Name = "tsmiOption10";
            this.tsmiOption10.Text = "Export choice 10";
            this.tsmiOption10.Click += new EventHandler(this.OnOption9Selected);
            this.tsmiOption11.Name = "tsmiOption11";
            this.tsmiOption11.Text = "Export choice 11";
            this.tsmiOption11.Click += new EventHandler(this.OnOption10Selected);
            this.tsmiOption12.Name = "tsmiOption12";
            this.tsmiOption12.Text = "Export choice 12";
            this.tsmiOption12.Click += new EventHandler(this.OnOption11Selected);
            this.tsmiOption13.Name = "tsmiOption13";
            this.tsmiOption13.Text = "Export choice 13";
            this.tsmiOption13.Click += new EventHandler(this.OnOption12Selected);
            this.tsmiOption14.Name = "tsmiOption14";
            this.tsmiOption14.Text = "Export choice 14";
            this.tsmiOption14.Click += new EventHandler(this.OnOption13Selected);
            this.tsmiOption15.Name = "tsmiOption15";
            this.tsmiOption15.Text = "Export choice 15";
            this.tsmiOption15.Click += new EventHandler(this.OnOption14Selected);
            this.tsmiOption16.Name = "tsmiOption16";
            this.tsmiOption16.Text = "Export choice 16";
            this.tsmiOption16.Click += new EventHandler(this.OnOption15Selected);
            this.tsmiOption17.Name = "tsmiOption17";
            this.tsmiOption17.Text = "Export choice 17";
            this.tsmiOption17.Click += new EventHandler(this.OnOption16Selected);
            this.tsmiOption18.Name = "tsmiOption18";
            this.tsmiOption18.Text = "Export choice 18";
            this.tsmiOption18.Click += new EventHandler(this.OnOption17Selected);
            this.tsmiOption19.Name = "tsmiOption19";
            this.tsmiOption19.Text = "Export choice 19";
            this.tsmiOption19.Click += new EventHandler(this.OnOption18Selected);
            this.tsmiOption20.Name = "tsmiOption20";
            this.tsmiOption20.Text = "Export choice 20";
            this.tsmiOption20.Click += new EventHandler(this.OnOption19Selected);
            this.tsmiOption21.Name = "tsmiOption21";
            this.tsmiOption21.Text = "Export choice 21";
            this.tsmiOption21.Click += new EventHandler(this.OnOption20Selected);
            this.tsmiOption22.Name = "tsmiOption22";
            this.tsmiOption22.Text = "Export choice 22";
            this.tsmiOption22.Click += new EventHandler(this.OnOption21Selected);
            this.tsmiOption23.Name = "tsmiOption23";
            this.tsmiOption23.Text = "Export choice 23";
            this.tsmiOption23.Click += new EventHandler(this.OnOption22Selected);
            this.tsmiOption24.Name = "tsmiOption24";
            this.tsmiOption24.Text = "Export choice 24";
            this.tsmiOption24.Click += new EventHandler(this.OnOption23Selected);
            this.tsmiOption25.Name = "tsmiOption25";
            this.tsmiOption25.Text = "Export choice 25";
            this.tsmiOption25.Click += new EventHandler(this.OnOption24Selected);
            this.tsmiOption26.Name = "tsmiOption26";
            this.tsmiOption26.Text = "Export choice 26";
            this.tsmiOption26.Click += new EventHandler(this.OnOption25Selected);
            this.tsmiOption27.Name = "tsmiOption27";
            this.tsmiOption27.Text = "Export choice 27";
            this.tsmiOption27.Click += new EventHandler(this.OnOption26Selected);
            this.tsmiOption28.Name = "tsmiOption28";
            this.tsmiOption28.Text = "Export choice 28";
            this.tsmiOption28.Click += new EventHandler(this.OnOption27Selected);
            this.tsmiOption29.Name = "tsmiOption29";
            this.tsmiOption29.Text = "Export choice 29";
            this.tsmiOption29.Click += new EventHandler(this.OnOption28Selected);
            //
            // secondaryMenuButton
            //
            this.secondaryMenuButton.DropDownItems.AddRange(new ToolStripItem[] {
            this.eMLToolStripMenuItem,
            this.tXTToolStripMenuItem,
            this.hTMLToolStripMenuItem,
            this.MHTMLToolStripMenuItem,
            this.pDFToolStripMenuItem,
            this.wordDocToolStripMenuItem,
            this.excelXLSXToolStripMenuItem,
            this.CSVToolStripMenuItem,
            this.JSONToolStripMenuItem,
            this.RTFToolStripMenuItem,
            this.vCFToolStripMenuItem,
            this.iCSToolStripMenuItem,
            this.tIFFToolStripMenuItem,
            this.sTGToolStripMenuItem,
            this.OFTToolStripMenuItem,
            this.WPDOCToolStripMenuItem});
            this.secondaryMenuButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.secondaryMenuButton.Name = "secondaryMenuButton";
            this.secondaryMenuButton.Text = "Formats";
            this.secondaryMenuButton.ButtonClick += new EventHandler(this.OnSecondaryButtonClick);
            this.eMLToolStripMenuItem.Name = "eMLToolStripMenuItem";
            this.eMLToolStripMenuItem.Text = "EML files";
            this.eMLToolStripMenuItem.Click += new EventHandler(this.HandleNoAction);
            this.tXTToolStripMenuItem.Name = "tXTToolStripMenuItem";
            this.tXTToolStripMenuItem.Text = "Text files";
            this.tXTToolStripMenuItem.Click += new EventHandler(this.HandleNoAction);
            this.hTMLToolStripMenuItem.Name = "hTMLToolStripMenuItem";
            this.hTMLToolStripMenuItem.Text = "HTML files";
            this.hTMLToolStripMenuItem.Click += new EventHandler(this.HandleNoAction);
            this.MHTMLToolStripMenuItem.Name = "MHTMLToolStripMenuItem";
            this.MHTMLToolStripMenuItem.Text = "MHTML files";
            this.MHTMLToolStripMenuItem.Click += new EventHandler(this.HandleNoAction);
            this.pDFToolStripMenuItem.Name = "pDFToolStripMenuItem";
            this.pDFToolStripMenuItem.Text = "PDF files";
            this.pDFToolStripMenuItem.Click += new EventHandler(this.HandleNoAction);
            this.wordDocToolStripMenuItem.Name = "wordDocToolStripMenuItem";
            this.wordDocToolStripMenuItem.Text = "Word documents";
            this.wordDocToolStripMenuItem.Click += new EventHandler(this.HandleNoAction);
            this.excelXLSXToolStripMenuItem.Name = "excelXLSXToolStripMenuItem";
            this.excelXLSXToolStripMenuItem.Text = "Excel workbook";
            this.excelXLSXToolStripMenuItem.Click += new EventHandler(this.HandleNoAction);
            this.CSVToolStripMenuItem.Name = "CSVToolStripMenuItem";
            this.CSVToolStripMenuItem.Text = "CSV file";
            this.CSVToolStripMenuItem.Click += new EventHandler(this.HandleNoAction);
            this.JSONToolStripMenuItem.Name = "JSONToolStripMenuItem";
            this.JSONToolStripMenuItem.Text = "JSON file";
            this.JSONToolStripMenuItem.Click += new EventHandler(this.HandleNoAction);
            this.RTFToolStripMenuItem.Name = "RTFToolStripMenuItem";
            this.RTFToolStripMenuItem.Text = "RTF files";
            this.RTFToolStripMenuItem.Click += new EventHandler(this.HandleNoAction);
            this.vCFToolStripMenuItem.Name = "vCFToolStripMenuItem";
            this.vCFToolStripMenuItem.Text = "vCard files";
            this.vCFToolStripMenuItem.Click += new EventHandler(this.HandleNoAction);
            this.iCSToolStripMenuItem.Name = "iCSToolStripMenuItem";
            this.iCSToolStripMenuItem.Text = "iCalendar files";
            this.iCSToolStripMenuItem.Click += new EventHandler(this.HandleNoAction);
            this.tIFFToolStripMenuItem.Name = "tIFFToolStripMenuItem";
            this.tIFFToolStripMenuItem.Text = "TIFF images";
            this.tIFFToolStripMenuItem.Click += new EventHandler(this.HandleNoAction);
            this.sTGToolStripMenuItem.Name = "sTGToolStripMenuItem";
            this.sTGToolStripMenuItem.Text = "STG files";
            this.sTGToolStripMenuItem.Click += new EventHandler(this.HandleNoAction);
            this.OFTToolStripMenuItem.Name = "OFTToolStripMenuItem";
            this.OFTToolStripMenuItem.Text = "Outlook templates";
            this.OFTToolStripMenuItem.Click += new EventHandler(this.HandleNoAction);
            this.WPDOCToolStripMenuItem.Name = "WPDOCToolStripMenuItem";
            this.WPDOCToolStripMenuItem.Text = "WordPerfect documents";
            this.WPDOCToolStripMenuItem.Click += new EventHandler(this.HandleNoAction);
            //
            // tsbTools
            //
            this.tsbTools.DropDownItems.AddRange(new ToolStripItem[] {
            this.tsmiToolsOption1,
            this.tsmiToolsOption2,
            this.cbtnProcessViewErrorLogFile,
            this.tsmiToolsOption3});
            this.tsbTools.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.tsbTools.Name = "tsbTools";
            this.tsbTools.Text = "Tools";
            this.tsmiToolsOption1.Name = "tsmiToolsOption1";
            this.tsmiToolsOption1.Text = "Choose a source folder...";
            this.tsmiToolsOption1.Click += new EventHandler(this.btnInputFolder_Click);
            this.tsmiToolsOption2.Name = "tsmiToolsOption2";
            this.tsmiToolsOption2.Text = "Choose source files...";
            this.tsmiToolsOption2.Click += new EventHandler(this.btnSelectSource_Click);
            this.cbtnProcessViewErrorLogFile.Name = "cbtnProcessViewErrorLogFile";
            this.cbtnProcessViewErrorLogFile.Text = "View the log";
            this.cbtnProcessViewErrorLogFile.Click += new EventHandler(this.RunSetupAndVerify);
            this.tsmiToolsOption3.Name = "tsmiToolsOption3";
            this.tsmiToolsOption3.Text = "Stop the run...";
            this.tsmiToolsOption3.Click += new EventHandler(this.btnCancel_Click);
            //
            // cbtnViewErrorLogFile
            //
            this.cbtnViewErrorLogFile.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.cbtnViewErrorLogFile.Name = "cbtnViewErrorLogFile";
            this.cbtnViewErrorLogFile.Text = "Log";
            this.cbtnViewErrorLogFile.ButtonClick += new EventHandler(this.RunSetupAndVerify);
            //
            // tertiaryMenuButton
            //
            this.tertiaryMenuButton.DropDownItems.AddRange(new ToolStripItem[] {
            tsmiContactSupport});
            this.tertiaryMenuButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.tertiaryMenuButton.Name = "tertiaryMenuButton";
            this.tertiaryMenuButton.Text = "Contact";
            this.tertiaryMenuButton.ButtonClick += new EventHandler(this.OnTertiaryButtonClick);
            tsmiContactSupport.Text = "Support page";
            tsmiContactSupport.Click += new EventHandler(this.OpenSupportSiteQuiet);
            //
            // tsbHelp
            //
            this.tsbHelp.DropDownItems.AddRange(new ToolStripItem[] {
            tsmiHelpWebSite,
            tsmiHelpSupport,
            tsmiHelpAbout});
            this.tsbHelp.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.tsbHelp.Name = "tsbHelp";
            this.tsbHelp.Text = "Help";
            this.tsbHelp.ButtonClick += new EventHandler(this.ShowLastTab);
            tsmiHelpWebSite.Text = "Web site";
            tsmiHelpWebSite.Click += new EventHandler(this.OpenHelpLink);
            tsmiHelpSupport.Text = "Support";
            tsmiHelpSupport.Click += new EventHandler(this.OpenSupportSite);
            tsmiHelpAbout.Text = "About";
            tsmiHelpAbout.Click += new EventHandler(this.SelectLastTab);
            //
            // mainTabs
            //
            this.mainTabs.Controls.Add(this.tabPageMain);
            this.mainTabs.Controls.Add(this.tabPage);
            this.mainTabs.Controls.Add(this.tabPageCustomFolders);
            this.mainTabs.Controls.Add(this.tabPageAbout);
            this.mainTabs.Dock = DockStyle.Fill;
            this.mainTabs.Name = "mainTabs";
            this.mainTabs.SelectedIndex = 0;
            this.mainTabs.Click += new EventHandler(this.tabControl1_Click);
            //
            // tabPageMain
            //
            this.tabPageMain.Controls.Add(this.pnlAutoScan);
            this.tabPageMain.Controls.Add(this.pnlProcessTab);
            this.tabPageMain.Controls.Add(this.rtbSummaryReport);
            this.tabPageMain.Controls.Add(this.pnlFooter);
            this.tabPageMain.Controls.Add(this.pnlHeader);
            this.tabPageMain.Name = "tabPageMain";
            this.tabPageMain.Padding = new Padding(3);
            this.tabPageMain.Text = "Convert";
            this.tabPageMain.UseVisualStyleBackColor = true;
            //
            // pnlHeader
            //
            this.pnlHeader.Controls.Add(this.lblHeader);
            this.pnlHeader.Controls.Add(this.titleLabel);
            this.pnlHeader.Controls.Add(this.pnlStep1);
            this.pnlHeader.Controls.Add(this.pnlStep2);
            this.pnlHeader.Controls.Add(this.pnlStep3);
            this.pnlHeader.Controls.Add(this.pnlStep4);
            this.pnlHeader.Dock = DockStyle.Top;
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new Size(886, 56);
            this.lblHeader.Font = new Font("Microsoft Sans Serif", 11F, FontStyle.Bold);
            this.lblHeader.Location = new Point(8, 6);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new Size(440, 22);
            this.lblHeader.Text = "Convert exported mail";
            this.titleLabel.Location = new Point(8, 32);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new Size(440, 18);
            this.pnlStep1.Controls.Add(this.lblStep1);
            this.pnlStep1.Location = new Point(470, 12);
            this.pnlStep1.Name = "pnlStep1";
            this.pnlStep1.Size = new Size(100, 30);
            this.lblStep1.Dock = DockStyle.Fill;
            this.lblStep1.Name = "lblStep1";
            this.lblStep1.Text = "1. Source";
            this.lblStep1.TextAlign = ContentAlignment.MiddleCenter;
            this.pnlStep2.Controls.Add(this.lblStep2);
            this.pnlStep2.Location = new Point(574, 12);
            this.pnlStep2.Name = "pnlStep2";
            this.pnlStep2.Size = new Size(100, 30);
            this.lblStep2.Dock = DockStyle.Fill;
            this.lblStep2.Name = "lblStep2";
            this.lblStep2.Text = "2. Read";
            this.lblStep2.TextAlign = ContentAlignment.MiddleCenter;
            this.pnlStep3.Controls.Add(this.lblStep3);
            this.pnlStep3.Location = new Point(678, 12);
            this.pnlStep3.Name = "pnlStep3";
            this.pnlStep3.Size = new Size(100, 30);
            this.lblStep3.Dock = DockStyle.Fill;
            this.lblStep3.Name = "lblStep3";
            this.lblStep3.Text = "3. Choose";
            this.lblStep3.TextAlign = ContentAlignment.MiddleCenter;
            this.pnlStep4.Controls.Add(this.lblStep4);
            this.pnlStep4.Location = new Point(782, 12);
            this.pnlStep4.Name = "pnlStep4";
            this.pnlStep4.Size = new Size(100, 30);
            this.lblStep4.Dock = DockStyle.Fill;
            this.lblStep4.Name = "lblStep4";
            this.lblStep4.Text = "4. Export";
            this.lblStep4.TextAlign = ContentAlignment.MiddleCenter;
            //
            // pnlFooter
            //
            this.pnlFooter.Controls.Add(this.statusIndicator);
            this.pnlFooter.Controls.Add(this.statusMessageLabel);
            this.pnlFooter.Controls.Add(this.btnBack);
            this.pnlFooter.Controls.Add(this.btnNext);
            this.pnlFooter.Controls.Add(this.startButton);
            this.pnlFooter.Controls.Add(this.btnCancel);
            this.pnlFooter.Dock = DockStyle.Bottom;
            this.pnlFooter.Name = "pnlFooter";
            this.pnlFooter.Size = new Size(886, 44);
            this.statusIndicator.Location = new Point(8, 14);
            this.statusIndicator.Name = "statusIndicator";
            this.statusIndicator.Size = new Size(16, 16);
            this.statusIndicator.Visible = false;
            this.statusMessageLabel.Location = new Point(30, 14);
            this.statusMessageLabel.Name = "statusMessageLabel";
            this.statusMessageLabel.Size = new Size(420, 18);
            this.statusMessageLabel.Visible = false;
            this.btnBack.Location = new Point(470, 9);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new Size(96, 26);
            this.btnBack.Text = "Back";
            this.btnBack.Click += new EventHandler(this.HandlePauseClick);
            this.btnNext.Location = new Point(574, 9);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new Size(96, 26);
            this.btnNext.Text = "Next";
            this.btnNext.Click += new EventHandler(this.OnPrimaryButtonClick);
            this.startButton.Location = new Point(678, 9);
            this.startButton.Name = "startButton";
            this.startButton.Size = new Size(96, 26);
            this.startButton.Text = "Start";
            this.startButton.Click += new EventHandler(this.HandleStartClick);
            this.btnCancel.Location = new Point(782, 9);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(96, 26);
            this.btnCancel.Text = "Stop";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            //
            // rtbSummaryReport
            //
            this.rtbSummaryReport.Dock = DockStyle.Fill;
            this.rtbSummaryReport.Name = "rtbSummaryReport";
            this.rtbSummaryReport.ReadOnly = true;
            //
            // pnlAutoScan
            //
            this.pnlAutoScan.Controls.Add(this.lblPath);
            this.pnlAutoScan.Controls.Add(this.sourceNameBox);
            this.pnlAutoScan.Controls.Add(this.btnBrowseSource);
            this.pnlAutoScan.Controls.Add(this.btnScan);
            this.pnlAutoScan.Controls.Add(this.lblOutgoingFolder);
            this.pnlAutoScan.Controls.Add(this.tbPath);
            this.pnlAutoScan.Controls.Add(this.ebtnBrowseOutgoingFolder);
            this.pnlAutoScan.Controls.Add(this.ebtnBrowseLogFolder);
            this.pnlAutoScan.Controls.Add(this.rtbDominoInfoLabel);
            this.pnlAutoScan.Controls.Add(this.gpFolders);
            this.pnlAutoScan.Controls.Add(this.scanProgressBar);
            this.pnlAutoScan.Controls.Add(this.readingSourceLabel);
            this.pnlAutoScan.Controls.Add(this.scanSourceLabel);
            this.pnlAutoScan.Dock = DockStyle.Fill;
            this.pnlAutoScan.Name = "pnlAutoScan";
            this.lblPath.Location = new Point(8, 12);
            this.lblPath.Name = "lblPath";
            this.lblPath.Size = new Size(110, 18);
            this.lblPath.Text = "Source:";
            this.sourceNameBox.Location = new Point(124, 9);
            this.sourceNameBox.Name = "sourceNameBox";
            this.sourceNameBox.Size = new Size(520, 20);
            this.sourceNameBox.TextChanged += new EventHandler(this.txtFileName_TextChanged);
            this.btnBrowseSource.Location = new Point(652, 7);
            this.btnBrowseSource.Name = "btnBrowseSource";
            this.btnBrowseSource.Size = new Size(110, 24);
            this.btnBrowseSource.Text = "Folder...";
            this.btnBrowseSource.Click += new EventHandler(this.btnInputFolder_Click);
            this.btnScan.Location = new Point(768, 7);
            this.btnScan.Name = "btnScan";
            this.btnScan.Size = new Size(110, 24);
            this.btnScan.Text = "Files...";
            this.btnScan.Click += new EventHandler(this.btnSelectSource_Click);
            this.lblOutgoingFolder.Location = new Point(8, 42);
            this.lblOutgoingFolder.Name = "lblOutgoingFolder";
            this.lblOutgoingFolder.Size = new Size(110, 18);
            this.lblOutgoingFolder.Text = "Output folder:";
            this.tbPath.Location = new Point(124, 39);
            this.tbPath.Name = "tbPath";
            this.tbPath.Size = new Size(520, 20);
            this.ebtnBrowseOutgoingFolder.Location = new Point(652, 37);
            this.ebtnBrowseOutgoingFolder.Name = "ebtnBrowseOutgoingFolder";
            this.ebtnBrowseOutgoingFolder.Size = new Size(110, 24);
            this.ebtnBrowseOutgoingFolder.Text = "Browse...";
            this.ebtnBrowseLogFolder.Location = new Point(768, 37);
            this.ebtnBrowseLogFolder.Name = "ebtnBrowseLogFolder";
            this.ebtnBrowseLogFolder.Size = new Size(110, 24);
            this.ebtnBrowseLogFolder.Text = "Log folder...";
            this.rtbDominoInfoLabel.Location = new Point(8, 64);
            this.rtbDominoInfoLabel.Name = "rtbDominoInfoLabel";
            this.rtbDominoInfoLabel.Size = new Size(870, 18);
            //
            // gpFolders
            //
            this.gpFolders.Controls.Add(this.lblSelectFolders);
            this.gpFolders.Controls.Add(this.cbSelectAll);
            this.gpFolders.Controls.Add(this.folderTree);
            this.gpFolders.Controls.Add(this.secondFolderTree);
            this.gpFolders.Location = new Point(8, 86);
            this.gpFolders.Name = "gpFolders";
            this.gpFolders.Size = new Size(870, 330);
            this.gpFolders.Text = "Mail found in the source";
            this.lblSelectFolders.Location = new Point(10, 20);
            this.lblSelectFolders.Name = "lblSelectFolders";
            this.lblSelectFolders.Size = new Size(400, 18);
            this.lblSelectFolders.Text = "Tick the folders to export:";
            this.cbSelectAll.Location = new Point(420, 18);
            this.cbSelectAll.Name = "cbSelectAll";
            this.cbSelectAll.Size = new Size(150, 20);
            this.cbSelectAll.Text = "Select all";
            this.folderTree.CheckBoxes = true;
            this.folderTree.ContextMenuStrip = this.cmsTree;
            this.folderTree.HideSelection = false;
            this.folderTree.Location = new Point(10, 42);
            this.folderTree.Name = "folderTree";
            this.folderTree.Size = new Size(560, 278);
            this.folderTree.Click += new EventHandler(this.tvTreeNode_Click);
            this.secondFolderTree.CheckBoxes = true;
            this.secondFolderTree.Location = new Point(580, 42);
            this.secondFolderTree.Name = "secondFolderTree";
            this.secondFolderTree.Size = new Size(280, 278);
            this.scanProgressBar.Location = new Point(8, 424);
            this.scanProgressBar.Name = "scanProgressBar";
            this.scanProgressBar.Size = new Size(300, 16);
            this.scanProgressBar.Style = ProgressBarStyle.Marquee;
            this.scanProgressBar.Visible = false;
            this.readingSourceLabel.Location = new Point(316, 424);
            this.readingSourceLabel.Name = "readingSourceLabel";
            this.readingSourceLabel.Size = new Size(300, 18);
            this.readingSourceLabel.Text = "Reading the source...";
            this.readingSourceLabel.Visible = false;
            this.scanSourceLabel.Location = new Point(8, 446);
            this.scanSourceLabel.Name = "scanSourceLabel";
            this.scanSourceLabel.Size = new Size(870, 18);
            //
            // pnlProcessTab
            //
            this.pnlProcessTab.Controls.Add(this.hostPanel);
            this.pnlProcessTab.Controls.Add(this.pnlProgress);
            this.pnlProcessTab.Dock = DockStyle.Fill;
            this.pnlProcessTab.Name = "pnlProcessTab";
            //
            // hostPanel
            //
            this.hostPanel.Controls.Add(this.lblExportFormat);
            this.hostPanel.Controls.Add(this.formatPicker);
            this.hostPanel.Controls.Add(this.pathLabel);
            this.hostPanel.Controls.Add(this.folderNameTextBox);
            this.hostPanel.Controls.Add(this.browseButton);
            this.hostPanel.Controls.Add(this.useSourceCheckBox);
            this.hostPanel.Controls.Add(this.formatLabel);
            this.hostPanel.Controls.Add(this.folderPicker);
            this.hostPanel.Controls.Add(this.infoLabel);
            this.hostPanel.Controls.Add(this.emailTextBox);
            this.hostPanel.Controls.Add(this.detailLabel);
            this.hostPanel.Controls.Add(this.accountBox);
            this.hostPanel.Controls.Add(this.messageLabel);
            this.hostPanel.Controls.Add(this.codeTextBox);
            this.hostPanel.Controls.Add(this.secondaryLabel);
            this.hostPanel.Controls.Add(this.portTextBox);
            this.hostPanel.Controls.Add(this.confirmLabel);
            this.hostPanel.Controls.Add(this.cmbCloudUploadFormats);
            this.hostPanel.Controls.Add(this.optionsGroupBox);
            this.hostPanel.Controls.Add(this.cmbExportFormat);
            this.hostPanel.Controls.Add(this.lblOutputFile);
            this.hostPanel.Controls.Add(this.tbOutputFile);
            this.hostPanel.Controls.Add(this.btnBrowseOutputFile);
            this.hostPanel.Controls.Add(this.lblLogFile);
            this.hostPanel.Controls.Add(this.tbLogFile);
            this.hostPanel.Controls.Add(this.lblMailboxSize);
            this.hostPanel.Controls.Add(this.cmbMailboxSize);
            this.hostPanel.Controls.Add(this.lblUserName);
            this.hostPanel.Controls.Add(this.tbUserName);
            this.hostPanel.Controls.Add(this.lblPassword);
            this.hostPanel.Controls.Add(this.tbPassword);
            this.hostPanel.Controls.Add(this.cbShowPassword);
            this.hostPanel.Dock = DockStyle.Fill;
            this.hostPanel.Name = "hostPanel";
            this.lblExportFormat.Location = new Point(8, 12);
            this.lblExportFormat.Name = "lblExportFormat";
            this.lblExportFormat.Size = new Size(130, 18);
            this.lblExportFormat.Text = "Export to:";
            this.formatPicker.DropDownStyle = ComboBoxStyle.DropDownList;
            this.formatPicker.Items.AddRange(new object[] {
            "Export choice 1",
            "Export choice 2",
            "Export choice 3",
            "Export choice 4",
            "Export choice 5",
            "Export choice 6",
            "Export choice 7",
            "Export choice 8",
            "Export choice 9",
            "Export choice 10",
            "Export choice 11",
            "Export choice 12",
            "Export choice 13",
            "Export choice 14",
            "Export choice 15",
            "Export choice 16",
            "Export choice 17",
            "Export choice 18",
            "Export choice 19",
            "Export choice 20",
            "Export choice 21",
            "Export choice 22",
            "Export choice 23",
            "Export choice 24",
            "Export choice 25",
            "Export choice 26",
            "Export choice 27",
            "Export choice 28",
            "Export choice 29"});
            this.formatPicker.Location = new Point(144, 9);
            this.formatPicker.Name = "formatPicker";
            this.formatPicker.Size = new Size(300, 21);
            this.formatPicker.SelectedIndexChanged += new EventHandler(this.OnModeChanged);
            this.pathLabel.Location = new Point(8, 42);
            this.pathLabel.Name = "pathLabel";
            this.pathLabel.Size = new Size(130, 18);
            this.pathLabel.Text = "Save to:";
            this.folderNameTextBox.Location = new Point(144, 39);
            this.folderNameTextBox.Name = "folderNameTextBox";
            this.folderNameTextBox.Size = new Size(600, 20);
            this.folderNameTextBox.TextChanged += new EventHandler(this.txtOutFolder_TextChanged);
            this.browseButton.Location = new Point(752, 37);
            this.browseButton.Name = "browseButton";
            this.browseButton.Size = new Size(110, 24);
            this.browseButton.Text = "Browse...";
            this.browseButton.Click += new EventHandler(this.btnBrowse_Click);
            this.useSourceCheckBox.Location = new Point(144, 66);
            this.useSourceCheckBox.Name = "useSourceCheckBox";
            this.useSourceCheckBox.Size = new Size(300, 20);
            this.useSourceCheckBox.Text = "Save beside the source";
            this.useSourceCheckBox.CheckedChanged += new EventHandler(this.btnBrowseTargetPath_Click);
            this.formatLabel.Location = new Point(8, 96);
            this.formatLabel.Name = "formatLabel";
            this.formatLabel.Size = new Size(130, 18);
            this.formatLabel.Text = "Name files by:";
            this.folderPicker.DropDownStyle = ComboBoxStyle.DropDownList;
            this.folderPicker.Items.AddRange(new object[] {
            "Subject, day, month, year",
            "Sender, subject, year, month, day",
            "Sender, subject, day, month, year",
            "Day, month, year, sender, subject",
            "Year, month, day, time, sender, subject",
            "Year, month, day, hour and minute",
            "Sender, year, month, day, hour and minute",
            "Month, day, year, subject, sender",
            "Year, month, day, sender, subject",
            "Message number"});
            this.folderPicker.Location = new Point(144, 93);
            this.folderPicker.Name = "folderPicker";
            this.folderPicker.Size = new Size(300, 21);
            this.folderPicker.SelectedIndexChanged += new EventHandler(this.OnFormatChanged);
            this.infoLabel.Location = new Point(8, 126);
            this.infoLabel.Name = "infoLabel";
            this.infoLabel.Size = new Size(130, 18);
            this.infoLabel.Text = "E-mail address:";
            this.emailTextBox.Location = new Point(144, 123);
            this.emailTextBox.Name = "emailTextBox";
            this.emailTextBox.Size = new Size(300, 20);
            this.detailLabel.Location = new Point(8, 156);
            this.detailLabel.Name = "detailLabel";
            this.detailLabel.Size = new Size(130, 18);
            this.detailLabel.Text = "Password:";
            this.accountBox.Location = new Point(144, 153);
            this.accountBox.Name = "accountBox";
            this.accountBox.Size = new Size(300, 20);
            this.accountBox.UseSystemPasswordChar = true;
            this.messageLabel.Location = new Point(8, 186);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new Size(130, 18);
            this.messageLabel.Text = "Server:";
            this.codeTextBox.Location = new Point(144, 183);
            this.codeTextBox.Name = "codeTextBox";
            this.codeTextBox.Size = new Size(300, 20);
            this.secondaryLabel.Location = new Point(8, 216);
            this.secondaryLabel.Name = "secondaryLabel";
            this.secondaryLabel.Size = new Size(130, 18);
            this.secondaryLabel.Text = "Port:";
            this.portTextBox.Location = new Point(144, 213);
            this.portTextBox.Name = "portTextBox";
            this.portTextBox.Size = new Size(80, 20);
            this.confirmLabel.Location = new Point(8, 246);
            this.confirmLabel.Name = "confirmLabel";
            this.confirmLabel.Size = new Size(436, 36);
            this.cmbCloudUploadFormats.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbCloudUploadFormats.Items.AddRange(new object[] {
            "Upload as messages"});
            this.cmbCloudUploadFormats.Location = new Point(144, 288);
            this.cmbCloudUploadFormats.Name = "cmbCloudUploadFormats";
            this.cmbCloudUploadFormats.Size = new Size(300, 21);
            this.cmbCloudUploadFormats.Visible = false;
            //
            // optionsGroupBox
            //
            this.optionsGroupBox.Controls.Add(this.optionCheckBox);
            this.optionsGroupBox.Controls.Add(this.existingFolderCheckBox);
            this.optionsGroupBox.Controls.Add(this.confirmCheckBox);
            this.optionsGroupBox.Controls.Add(this.advancedCheckBox);
            this.optionsGroupBox.Controls.Add(this.optionComboBox);
            this.optionsGroupBox.Controls.Add(this.perFileFolderCheckBox);
            this.optionsGroupBox.Controls.Add(this.appendSuffixCheckBox);
            this.optionsGroupBox.Controls.Add(this.extraOptionControl);
            this.optionsGroupBox.Controls.Add(this.checkBoxForce);
            this.optionsGroupBox.Controls.Add(this.checkBoxUsingMaximumSize);
            this.optionsGroupBox.Controls.Add(this.lblDateRange);
            this.optionsGroupBox.Controls.Add(this.cbDateFilter);
            this.optionsGroupBox.Controls.Add(this.cmbDateFilter);
            this.optionsGroupBox.Controls.Add(this.lblFilterFrom);
            this.optionsGroupBox.Controls.Add(this.cbFilterFrom);
            this.optionsGroupBox.Controls.Add(this.cmbFilterFrom);
            this.optionsGroupBox.Controls.Add(this.lblFilterTo);
            this.optionsGroupBox.Controls.Add(this.cbFilterTo);
            this.optionsGroupBox.Location = new Point(462, 70);
            this.optionsGroupBox.Name = "optionsGroupBox";
            this.optionsGroupBox.Size = new Size(400, 250);
            this.optionsGroupBox.Text = "Options";
            this.optionCheckBox.Location = new Point(12, 20);
            this.optionCheckBox.Name = "optionCheckBox";
            this.optionCheckBox.Size = new Size(380, 20);
            this.optionCheckBox.Text = "Use a plain IMAP connection";
            this.existingFolderCheckBox.Location = new Point(12, 44);
            this.existingFolderCheckBox.Name = "existingFolderCheckBox";
            this.existingFolderCheckBox.Size = new Size(380, 20);
            this.existingFolderCheckBox.Text = "Use existing folders";
            this.confirmCheckBox.Location = new Point(12, 68);
            this.confirmCheckBox.Name = "confirmCheckBox";
            this.confirmCheckBox.Size = new Size(380, 20);
            this.confirmCheckBox.Text = "Write a report first";
            this.confirmCheckBox.CheckedChanged += new EventHandler(this.chkHideAllFields_CheckedChanged);
            this.advancedCheckBox.Location = new Point(12, 92);
            this.advancedCheckBox.Name = "advancedCheckBox";
            this.advancedCheckBox.Size = new Size(180, 20);
            this.advancedCheckBox.Text = "Advanced";
            this.optionComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.optionComboBox.Location = new Point(200, 91);
            this.optionComboBox.Name = "optionComboBox";
            this.optionComboBox.Size = new Size(188, 21);
            this.perFileFolderCheckBox.Location = new Point(12, 116);
            this.perFileFolderCheckBox.Name = "perFileFolderCheckBox";
            this.perFileFolderCheckBox.Size = new Size(380, 20);
            this.perFileFolderCheckBox.Text = "One folder for each source file";
            this.appendSuffixCheckBox.Location = new Point(12, 140);
            this.appendSuffixCheckBox.Name = "appendSuffixCheckBox";
            this.appendSuffixCheckBox.Size = new Size(180, 20);
            this.appendSuffixCheckBox.Text = "Add a suffix";
            this.extraOptionControl.DropDownStyle = ComboBoxStyle.DropDownList;
            this.extraOptionControl.Items.AddRange(new object[] {
            "All dates"});
            this.extraOptionControl.Location = new Point(200, 139);
            this.extraOptionControl.Name = "extraOptionControl";
            this.extraOptionControl.Size = new Size(188, 21);
            this.checkBoxForce.Location = new Point(12, 164);
            this.checkBoxForce.Name = "checkBoxForce";
            this.checkBoxForce.Size = new Size(380, 20);
            this.checkBoxForce.Text = "Use the other IMAP client";
            this.checkBoxUsingMaximumSize.Location = new Point(12, 188);
            this.checkBoxUsingMaximumSize.Name = "checkBoxUsingMaximumSize";
            this.checkBoxUsingMaximumSize.Size = new Size(380, 20);
            this.checkBoxUsingMaximumSize.Text = "Split large output files";
            this.lblDateRange.Location = new Point(12, 212);
            this.lblDateRange.Name = "lblDateRange";
            this.lblDateRange.Size = new Size(80, 18);
            this.lblDateRange.Text = "Dates:";
            this.lblDateRange.Visible = false;
            this.cbDateFilter.Location = new Point(96, 211);
            this.cbDateFilter.Name = "cbDateFilter";
            this.cbDateFilter.Size = new Size(20, 20);
            this.cbDateFilter.Visible = false;
            this.cmbDateFilter.Location = new Point(120, 210);
            this.cmbDateFilter.Name = "cmbDateFilter";
            this.cmbDateFilter.Size = new Size(100, 21);
            this.cmbDateFilter.Visible = false;
            this.lblFilterFrom.Location = new Point(228, 212);
            this.lblFilterFrom.Name = "lblFilterFrom";
            this.lblFilterFrom.Size = new Size(40, 18);
            this.lblFilterFrom.Text = "From:";
            this.lblFilterFrom.Visible = false;
            this.cbFilterFrom.Location = new Point(270, 211);
            this.cbFilterFrom.Name = "cbFilterFrom";
            this.cbFilterFrom.Size = new Size(20, 20);
            this.cbFilterFrom.Visible = false;
            this.cmbFilterFrom.Location = new Point(292, 210);
            this.cmbFilterFrom.Name = "cmbFilterFrom";
            this.cmbFilterFrom.Size = new Size(60, 21);
            this.cmbFilterFrom.Visible = false;
            this.lblFilterTo.Location = new Point(354, 212);
            this.lblFilterTo.Name = "lblFilterTo";
            this.lblFilterTo.Size = new Size(24, 18);
            this.lblFilterTo.Text = "To:";
            this.lblFilterTo.Visible = false;
            this.cbFilterTo.Location = new Point(378, 211);
            this.cbFilterTo.Name = "cbFilterTo";
            this.cbFilterTo.Size = new Size(20, 20);
            this.cbFilterTo.Visible = false;
            //
            // fields no part reads: created, kept hidden
            //
            this.cmbExportFormat.Location = new Point(144, 320);
            this.cmbExportFormat.Name = "cmbExportFormat";
            this.cmbExportFormat.Visible = false;
            this.lblOutputFile.Location = new Point(8, 350);
            this.lblOutputFile.Name = "lblOutputFile";
            this.lblOutputFile.Text = "Output file:";
            this.lblOutputFile.Visible = false;
            this.tbOutputFile.Location = new Point(144, 347);
            this.tbOutputFile.Name = "tbOutputFile";
            this.tbOutputFile.Visible = false;
            this.btnBrowseOutputFile.Location = new Point(300, 345);
            this.btnBrowseOutputFile.Name = "btnBrowseOutputFile";
            this.btnBrowseOutputFile.Text = "Browse...";
            this.btnBrowseOutputFile.Visible = false;
            this.lblLogFile.Location = new Point(8, 376);
            this.lblLogFile.Name = "lblLogFile";
            this.lblLogFile.Text = "Log file:";
            this.lblLogFile.Visible = false;
            this.tbLogFile.Location = new Point(144, 373);
            this.tbLogFile.Name = "tbLogFile";
            this.tbLogFile.Visible = false;
            this.lblMailboxSize.Location = new Point(462, 324);
            this.lblMailboxSize.Name = "lblMailboxSize";
            this.lblMailboxSize.Text = "Mailbox size:";
            this.lblMailboxSize.Visible = false;
            this.cmbMailboxSize.Location = new Point(570, 321);
            this.cmbMailboxSize.Name = "cmbMailboxSize";
            this.cmbMailboxSize.Visible = false;
            this.lblUserName.Location = new Point(462, 350);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Text = "User name:";
            this.lblUserName.Visible = false;
            this.tbUserName.Location = new Point(570, 347);
            this.tbUserName.Name = "tbUserName";
            this.tbUserName.Visible = false;
            this.lblPassword.Location = new Point(462, 376);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Text = "Password:";
            this.lblPassword.Visible = false;
            this.tbPassword.Location = new Point(570, 373);
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.UseSystemPasswordChar = true;
            this.tbPassword.Visible = false;
            this.cbShowPassword.Location = new Point(680, 373);
            this.cbShowPassword.Name = "cbShowPassword";
            this.cbShowPassword.Text = "Show";
            this.cbShowPassword.Visible = false;
            //
            // pnlProgress
            //
            this.pnlProgress.Controls.Add(this.progressBar);
            this.pnlProgress.Controls.Add(this.progressLabel);
            this.pnlProgress.Controls.Add(this.lblScanningProgress);
            this.pnlProgress.Controls.Add(this.lblProgressStatus);
            this.pnlProgress.Controls.Add(this.tbStatus);
            this.pnlProgress.Controls.Add(this.lblProgress);
            this.pnlProgress.Controls.Add(this.pbExport);
            this.pnlProgress.Controls.Add(this.lblOverallProgress);
            this.pnlProgress.Controls.Add(this.pbOverall);
            this.pnlProgress.Controls.Add(this.lblItemsCount);
            this.pnlProgress.Controls.Add(this.lblElapsedTime);
            this.pnlProgress.Dock = DockStyle.Bottom;
            this.pnlProgress.Name = "pnlProgress";
            this.pnlProgress.Size = new Size(886, 64);
            this.progressBar.Location = new Point(8, 8);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new Size(600, 18);
            this.progressBar.Visible = false;
            this.progressLabel.Location = new Point(616, 8);
            this.progressLabel.Name = "progressLabel";
            this.progressLabel.Size = new Size(262, 18);
            this.progressLabel.Visible = false;
            this.lblScanningProgress.Location = new Point(8, 34);
            this.lblScanningProgress.Name = "lblScanningProgress";
            this.lblScanningProgress.Size = new Size(870, 18);
            this.lblScanningProgress.Visible = false;
            this.lblProgressStatus.Name = "lblProgressStatus";
            this.lblProgressStatus.Visible = false;
            this.tbStatus.Name = "tbStatus";
            this.tbStatus.Visible = false;
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Visible = false;
            this.pbExport.Name = "pbExport";
            this.pbExport.Visible = false;
            this.lblOverallProgress.Name = "lblOverallProgress";
            this.lblOverallProgress.Visible = false;
            this.pbOverall.Name = "pbOverall";
            this.pbOverall.Visible = false;
            this.lblItemsCount.Name = "lblItemsCount";
            this.lblItemsCount.Visible = false;
            this.lblElapsedTime.Name = "lblElapsedTime";
            this.lblElapsedTime.Visible = false;
            //
            // tabPage
            //
            this.tabPage.Controls.Add(this.dgvMBSelected);
            this.tabPage.Controls.Add(this.btnScanMails);
            this.tabPage.Controls.Add(this.migrateButton);
            this.tabPage.Controls.Add(this.chooseVersionCheckBox);
            this.tabPage.Controls.Add(this.migrationVersionPicker);
            this.tabPage.Controls.Add(this.accountLabel);
            this.tabPage.Controls.Add(this.accountNameTextBox);
            this.tabPage.Controls.Add(this.passwordLabel);
            this.tabPage.Controls.Add(this.passwordTextBox);
            this.tabPage.Controls.Add(this.saveToTextBox);
            this.tabPage.Controls.Add(this.saveToOptionTextBox);
            this.tabPage.Controls.Add(this.saveToLabel);
            this.tabPage.Controls.Add(this.migrateStatusIcon);
            this.tabPage.Controls.Add(this.migrateStatusLabel);
            this.tabPage.Name = "tabPage";
            this.tabPage.Padding = new Padding(3);
            this.tabPage.Text = "Accounts";
            this.tabPage.UseVisualStyleBackColor = true;
            this.dgvMBSelected.AllowUserToAddRows = false;
            this.dgvMBSelected.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvMBSelected.Columns.Add("colSource", "Source");
            this.dgvMBSelected.Columns.Add("colTarget", "Target account");
            this.dgvMBSelected.Columns.Add("colState", "State");
            this.dgvMBSelected.Location = new Point(8, 8);
            this.dgvMBSelected.Name = "dgvMBSelected";
            this.dgvMBSelected.Size = new Size(870, 340);
            this.dgvMBSelected.CellClick += new DataGridViewCellEventHandler(this.dataGridViewLog_CellMouseDown);
            this.btnScanMails.Location = new Point(8, 356);
            this.btnScanMails.Name = "btnScanMails";
            this.btnScanMails.Size = new Size(120, 26);
            this.btnScanMails.Text = "Read accounts";
            this.migrateButton.Location = new Point(136, 356);
            this.migrateButton.Name = "migrateButton";
            this.migrateButton.Size = new Size(120, 26);
            this.migrateButton.Text = "Migrate";
            this.migrateButton.Click += new EventHandler(this.btnMigrate_Click);
            this.chooseVersionCheckBox.Location = new Point(272, 359);
            this.chooseVersionCheckBox.Name = "chooseVersionCheckBox";
            this.chooseVersionCheckBox.Size = new Size(160, 20);
            this.chooseVersionCheckBox.Text = "Choose a version";
            this.chooseVersionCheckBox.CheckedChanged += new EventHandler(this.chkReloadSource_CheckedChanged);
            this.migrationVersionPicker.DropDownStyle = ComboBoxStyle.DropDownList;
            this.migrationVersionPicker.Enabled = false;
            this.migrationVersionPicker.Location = new Point(440, 358);
            this.migrationVersionPicker.Name = "migrationVersionPicker";
            this.migrationVersionPicker.Size = new Size(200, 21);
            this.migrationVersionPicker.SelectedIndexChanged += new EventHandler(this.cmbMigrationVersions_SelectedIndexChanged);
            this.accountLabel.Location = new Point(8, 394);
            this.accountLabel.Name = "accountLabel";
            this.accountLabel.Size = new Size(130, 18);
            this.accountLabel.Text = "Account:";
            this.accountLabel.Visible = false;
            this.accountNameTextBox.Location = new Point(144, 391);
            this.accountNameTextBox.Name = "accountNameTextBox";
            this.accountNameTextBox.Size = new Size(300, 20);
            this.accountNameTextBox.Visible = false;
            this.passwordLabel.Location = new Point(8, 424);
            this.passwordLabel.Name = "passwordLabel";
            this.passwordLabel.Size = new Size(130, 18);
            this.passwordLabel.Text = "Password:";
            this.passwordLabel.Visible = false;
            this.passwordTextBox.Location = new Point(144, 421);
            this.passwordTextBox.Name = "passwordTextBox";
            this.passwordTextBox.Size = new Size(300, 20);
            this.passwordTextBox.UseSystemPasswordChar = true;
            this.passwordTextBox.Visible = false;
            this.saveToTextBox.Location = new Point(144, 451);
            this.saveToTextBox.Name = "saveToTextBox";
            this.saveToTextBox.Size = new Size(300, 20);
            this.saveToTextBox.Visible = false;
            this.saveToOptionTextBox.Location = new Point(452, 451);
            this.saveToOptionTextBox.Name = "saveToOptionTextBox";
            this.saveToOptionTextBox.Size = new Size(80, 20);
            this.saveToOptionTextBox.Visible = false;
            this.saveToLabel.Location = new Point(8, 454);
            this.saveToLabel.Name = "saveToLabel";
            this.saveToLabel.Size = new Size(130, 18);
            this.saveToLabel.Text = "Save to:";
            this.saveToLabel.Visible = false;
            this.migrateStatusIcon.Location = new Point(460, 394);
            this.migrateStatusIcon.Name = "migrateStatusIcon";
            this.migrateStatusIcon.Size = new Size(16, 16);
            this.migrateStatusIcon.Visible = false;
            this.migrateStatusLabel.Location = new Point(482, 394);
            this.migrateStatusLabel.Name = "migrateStatusLabel";
            this.migrateStatusLabel.Size = new Size(396, 18);
            this.migrateStatusLabel.Visible = false;
            //
            // tabPageCustomFolders
            //
            this.tabPageCustomFolders.Controls.Add(this.pnlCustomFolders);
            this.tabPageCustomFolders.Name = "tabPageCustomFolders";
            this.tabPageCustomFolders.Padding = new Padding(3);
            this.tabPageCustomFolders.Text = "Folders";
            this.tabPageCustomFolders.UseVisualStyleBackColor = true;
            this.pnlCustomFolders.Controls.Add(this.gbCustomFolders);
            this.pnlCustomFolders.Controls.Add(this.pnlCustomFoldersButtons);
            this.pnlCustomFolders.Dock = DockStyle.Fill;
            this.pnlCustomFolders.Name = "pnlCustomFolders";
            this.gbCustomFolders.Controls.Add(this.dgCustomFolders);
            this.gbCustomFolders.Dock = DockStyle.Fill;
            this.gbCustomFolders.Name = "gbCustomFolders";
            this.gbCustomFolders.Text = "Folders to export";
            this.dgCustomFolders.AllowUserToAddRows = false;
            this.dgCustomFolders.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgCustomFolders.ContextMenuStrip = this.cmsCustomFolders;
            this.dgCustomFolders.Dock = DockStyle.Fill;
            this.dgCustomFolders.Name = "dgCustomFolders";
            this.FolderType.HeaderText = "Folder";
            this.FolderType.Name = "FolderType";
            this.NoOfItems.HeaderText = "Items";
            this.NoOfItems.Name = "NoOfItems";
            this.Status.HeaderText = "State";
            this.Status.Name = "Status";
            this.pnlCustomFoldersButtons.Controls.Add(this.btnAddFolder);
            this.pnlCustomFoldersButtons.Controls.Add(this.btnRemoveFolder);
            this.pnlCustomFoldersButtons.Controls.Add(this.cbIncludeSubFolders);
            this.pnlCustomFoldersButtons.Dock = DockStyle.Bottom;
            this.pnlCustomFoldersButtons.Name = "pnlCustomFoldersButtons";
            this.pnlCustomFoldersButtons.Size = new Size(886, 40);
            this.btnAddFolder.Location = new Point(8, 8);
            this.btnAddFolder.Name = "btnAddFolder";
            this.btnAddFolder.Size = new Size(100, 26);
            this.btnAddFolder.Text = "Add";
            this.btnRemoveFolder.Location = new Point(116, 8);
            this.btnRemoveFolder.Name = "btnRemoveFolder";
            this.btnRemoveFolder.Size = new Size(100, 26);
            this.btnRemoveFolder.Text = "Remove";
            this.cbIncludeSubFolders.Location = new Point(232, 11);
            this.cbIncludeSubFolders.Name = "cbIncludeSubFolders";
            this.cbIncludeSubFolders.Size = new Size(200, 20);
            this.cbIncludeSubFolders.Text = "Include subfolders";
            //
            // tabPageAbout
            //
            this.tabPageAbout.Controls.Add(this.lblAboutTitle);
            this.tabPageAbout.Controls.Add(this.lblAboutDescription);
            this.tabPageAbout.Controls.Add(this.lblVersion);
            this.tabPageAbout.Controls.Add(this.llWebsite);
            this.tabPageAbout.Controls.Add(this.lblSupport);
            this.tabPageAbout.Controls.Add(this.llSupport);
            this.tabPageAbout.Controls.Add(this.lblEmail);
            this.tabPageAbout.Controls.Add(this.llEmail);
            this.tabPageAbout.Controls.Add(this.lblCopyright);
            this.tabPageAbout.Name = "tabPageAbout";
            this.tabPageAbout.Padding = new Padding(3);
            this.tabPageAbout.Text = "About";
            this.tabPageAbout.UseVisualStyleBackColor = true;
            this.lblAboutTitle.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold);
            this.lblAboutTitle.Location = new Point(24, 24);
            this.lblAboutTitle.Name = "lblAboutTitle";
            this.lblAboutTitle.Size = new Size(600, 24);
            this.lblAboutTitle.Text = "About this program";
            this.lblAboutDescription.Location = new Point(24, 56);
            this.lblAboutDescription.Name = "lblAboutDescription";
            this.lblAboutDescription.Size = new Size(600, 54);
            this.lblAboutDescription.Text = "Turns mail exported from a web-mail account into other mail stores and file formats, or uploads it to IMAP and Exchange accounts.";
            this.lblVersion.Location = new Point(24, 118);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new Size(600, 18);
            this.lblVersion.Text = "Version 1.0";
            this.llWebsite.Location = new Point(24, 146);
            this.llWebsite.Name = "llWebsite";
            this.llWebsite.Size = new Size(300, 18);
            this.llWebsite.TabStop = true;
            this.llWebsite.Text = "Web site";
            this.llWebsite.LinkClicked += new LinkLabelLinkClickedEventHandler(this.OpenHelpLink);
            this.lblSupport.Location = new Point(24, 176);
            this.lblSupport.Name = "lblSupport";
            this.lblSupport.Size = new Size(100, 18);
            this.lblSupport.Text = "Support:";
            this.llSupport.Location = new Point(130, 176);
            this.llSupport.Name = "llSupport";
            this.llSupport.Size = new Size(300, 18);
            this.llSupport.TabStop = true;
            this.llSupport.Text = "Support page";
            this.llSupport.LinkClicked += new LinkLabelLinkClickedEventHandler(this.OpenSupportSite);
            this.lblEmail.Location = new Point(24, 200);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Size = new Size(100, 18);
            this.lblEmail.Text = "Contact:";
            this.llEmail.Location = new Point(130, 200);
            this.llEmail.Name = "llEmail";
            this.llEmail.Size = new Size(300, 18);
            this.llEmail.TabStop = true;
            this.llEmail.Text = "Write to us";
            this.llEmail.LinkClicked += new LinkLabelLinkClickedEventHandler(this.OpenSupportSiteQuiet);
            this.lblCopyright.Location = new Point(24, 236);
            this.lblCopyright.Name = "lblCopyright";
            this.lblCopyright.Size = new Size(600, 18);
            //
            // cmsTree
            //
            this.cmsTree.Items.AddRange(new ToolStripItem[] {
            this.tsmiSelectAll,
            this.tssSeparator1,
            this.tsmiUnselectAll,
            this.tssSeparator2,
            this.tsmiExpandAll,
            this.tsmiCollapseAll,
            this.tssSeparator3,
            this.tsmiRefresh,
            this.tsmiProperties});
            this.cmsTree.Name = "cmsTree";
            this.tsmiSelectAll.Name = "tsmiSelectAll";
            this.tsmiSelectAll.Text = "Select all";
            this.tsmiUnselectAll.Name = "tsmiUnselectAll";
            this.tsmiUnselectAll.Text = "Clear all";
            this.tsmiExpandAll.Name = "tsmiExpandAll";
            this.tsmiExpandAll.Text = "Expand all";
            this.tsmiCollapseAll.Name = "tsmiCollapseAll";
            this.tsmiCollapseAll.Text = "Collapse all";
            this.tsmiRefresh.Name = "tsmiRefresh";
            this.tsmiRefresh.Text = "Refresh";
            this.tsmiProperties.Name = "tsmiProperties";
            this.tsmiProperties.Text = "Properties";
            this.cmsCustomFolders.Name = "cmsCustomFolders";
            this.cmsMain.Name = "cmsMain";
            this.dicSender.Name = "dicSender";
            //
            // image lists
            //
            this.imgListTree.ColorDepth = ColorDepth.Depth32Bit;
            this.imgListTree.ImageSize = new Size(16, 16);
            this.imgListIcons.ColorDepth = ColorDepth.Depth32Bit;
            this.imgListIcons.ImageSize = new Size(16, 16);
            this.imgListStatus.ColorDepth = ColorDepth.Depth32Bit;
            this.imgListStatus.ImageSize = new Size(16, 16);
            //
            // dialogs
            //
            this.outputFileDialog.OverwritePrompt = true;
            this.openFileDialogSource.Multiselect = true;
            this.sourceFileDialog.Multiselect = true;
            //
            // workers
            //
            this.connectWorker.DoWork += new DoWorkEventHandler(this.connectWorker_DoWork);
            this.bgWorkerScan.DoWork += new DoWorkEventHandler(this.openLocalFolder_DoWork);
            //
            // MainWindow
            //
            this.AllowDrop = true;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(900, 650);
            this.Controls.Add(this.mainTabs);
            this.Controls.Add(this.toolStripMain);
            this.MinimumSize = new Size(760, 560);
            this.Name = "MainWindow";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Load += new EventHandler(this.OnWindowLoad);
            this.FormClosing += new FormClosingEventHandler(this.MainWindow_FormClosing);
            this.DragDrop += new DragEventHandler(this.OnFolderDragDrop);
            this.DragEnter += new DragEventHandler(this.OnFolderDragEnter);
            ((ISupportInitialize)(this.statusIndicator)).EndInit();
            ((ISupportInitialize)(this.migrateStatusIcon)).EndInit();
            ((ISupportInitialize)(this.dgvMBSelected)).EndInit();
            ((ISupportInitialize)(this.dgCustomFolders)).EndInit();
            this.cmsTree.ResumeLayout(false);
            this.pnlCustomFoldersButtons.ResumeLayout(false);
            this.gbCustomFolders.ResumeLayout(false);
            this.pnlCustomFolders.ResumeLayout(false);
            this.pnlProgress.ResumeLayout(false);
            this.optionsGroupBox.ResumeLayout(false);
            this.hostPanel.ResumeLayout(false);
            this.hostPanel.PerformLayout();
            this.pnlProcessTab.ResumeLayout(false);
            this.gpFolders.ResumeLayout(false);
            this.pnlAutoScan.ResumeLayout(false);
            this.pnlAutoScan.PerformLayout();
            this.pnlFooter.ResumeLayout(false);
            this.pnlHeader.ResumeLayout(false);
            this.tabPageAbout.ResumeLayout(false);
            this.tabPageCustomFolders.ResumeLayout(false);
            this.tabPage.ResumeLayout(false);
            this.tabPage.PerformLayout();
            this.tabPageMain.ResumeLayout(false);
            this.mainTabs.ResumeLayout(false);
            this.toolStripMain.ResumeLayout(false);
            this.toolStripMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
