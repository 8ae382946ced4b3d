/*
 * Main wizard form of a mailbox export tool that draws on several mail, storage and document
 * libraries. At construction it builds its controls, loads the read-me text, and reads the Windows
 * registry to pick licence-mode flags, the window title and which log-viewing buttons appear. It
 * then switches the wizard to its export step. That step's layout depends on shared connection
 * flags, so credential fields show only once an IMAP or Exchange session is marked connected. Any
 * tab change is marshalled onto the UI thread when called from a worker thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;

using Aspose.Email.PersonalInfo;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Mbox;
using Aspose.Email.Clients.Pop3;
using Aspose.Email.Storage.Pst;
using Aspose.Email.Mime;
using Aspose.Email.Clients;
using Aspose.Email.Clients.Imap;
using Aspose.Email.Clients.Exchange;
using System.Security.Cryptography.X509Certificates;
using System.Net.Mail;
using System.Net.Security;
using System.Threading;
using System.Xml.Serialization;
using Microsoft.Win32;
using System.Diagnostics;
using SautinSoft;
using DalveLia;
using Aspose.Email.Clients.Exchange.WebService;
using Aspose.Email;
using Chilkat;
using MailBee.ImapMail;
using MailBee.Pop3Mail;
using static MailBee.Global;

namespace DalveLia
{
    public partial class MainWindow : Form
    {
        #region Class Variables
        /// <summary>
        /// Form-wide state shared by the wizard steps and background workers; most fields start
        /// empty or false and are filled as the user connects and selects folders.
        /// </summary>
        private bool blnIsAutoDetect = false;
        private bool blnFoldersLoaded = false;
        private int intDateValueChangedCount = 0;
        /// <summary>
        /// Set to true by checkFirstRun before the registry is read, so it stays true whenever the
        /// product key or its display name cannot be found.
        /// </summary>
        bool blIndividualRecord = true;
        Random rndMakeRandom = new Random();

        private bool blnLoadExhangeFolders = false;
        private string productInstalledVersion = string.Empty;
        private bool blnIsImapConnected = false;
        private bool blnIsExchangeConnected = false;
        private string strSelectedFolderPath = string.Empty;
        private List<string> lstSelectedFolders = new List<string>();
        private List<string> lstExcludedFolders = new List<string>();
        private bool blnUseSsl = false;
        private string strImapServer = string.Empty;
        /// <summary>
        /// Defaults to 993, the standard port for IMAP over SSL/TLS, until the user's settings
        /// replace it.
        /// </summary>
        private int intImapPort = 993;
        private string strImapUserName = string.Empty;
        private string strImapPassword = string.Empty;
        private string strImapDomain = string.Empty;
        private string strImapMailbox = string.Empty;
        private string strImapFolder = string.Empty;

        private int intCurrentStep;
        TreeNode tnMainnode = null;
        Aspose.Email.PersonalInfo.Contact[] exchangecontacts = null;

        Chilkat.Imap oImap;
        private Aspose.Email.Clients.Imap.ImapClient imapClient;
        private MailBee.ImapMail.Imap oMbImap;
        private int iFolderID = 0;
        private Aspose.Email.Storage.Pst.FolderInfo objFolderINFO;
        private bool oft = false;
        private string jobNumber;
        private string import;
        private string country;
        private string local;
        Domino.NotesSession newSession;
        Domino.NotesDatabase nAddr;
        Domino.NotesDatabase nDB;
        Domino.NotesDatabase nDBOut;
        string strServer;
        string strUsername;
        string strPassword;
        ExchangeMailboxInfo activeMailbox;
        ExchangeMailboxInfo activeMailbox2;
        ExchangeFolderInfo activeFolder;
        public List<string> ListSelectedPath;
        int intCalCount = 0;
        int iSelRadioButtonProc = 0;
        public string strSourceDirectory;
        bool blnShouldStop = false;
        Thread m_thdExport;
        string ActiveCalendar;

        Thread m_thdGoogleApps;

        TreeNode treePrevnode = null;
        /// <summary>
        /// Starts false but is set to true first thing in checkFirstRun; a display name found in
        /// the registry clears it, and while it stays true the title gets the longer variant and
        /// the error-log buttons stay visible.
        /// </summary>
        bool blLoadedNotLaunched = false;
        /// <summary>
        /// Controls log generation. checkFirstRun sets it from the registry value "AddBE": "1" or
        /// "2" turn it on, "0" turns it off.
        /// </summary>
        bool blGenLogs = false;
        private SautinSoft.PdfVision pdfVision = null;
        private int iDefaultCalendar = 0;
        List<MapiTask> m_groupTask = new List<MapiTask>();
        PersonalStorage ouputstore = null;
        private int iMailSubFolderCount = 0;
        private string strImageExportFileName = string.Empty;
        public ArrayList srcMboxFiles = new ArrayList();
        public ArrayList srcMboxSourceDirPath = new ArrayList();
        private bool blnRemoteExportSuccessfull = false;
        private string strErrorMessage = string.Empty;
        private string strRemoteLogFilePath = string.Empty;
        public bool blNsfURL = false;
        private string strServerName = string.Empty;
        private string strImportErrorMsg = string.Empty;
        MboxrdStorageWriter objMboxrdStorageWriter = null;
        SautinSoft.UseOffice objDocx;

        List<int> lstProcessedListNotesData = new List<int>();
        string strFileName = string.Empty;
        /// <summary>
        /// Turned on only when "AddBE" is "2", or when the product is not found in the registry.
        /// </summary>
        bool blBuildEcid = false;
        bool blnExportFlagSubFolder = false;

        private string productFullName = string.Empty;
        private string productInstalled = string.Empty;
        private string productName = string.Empty;
        /// <summary>
        /// Step number the constructor passes to UpdateTabs; 3 selects the export layout.
        /// </summary>
        private int intTabUpdateTabs = 3;

        private IEWSClient ewsClient;
        /// <summary>
        /// Static, so one certificate validation callback is shared by every instance of the form.
        /// </summary>
        private static RemoteCertificateValidationCallback certificateValidationCallback;
        #endregion
        /// <summary>
        /// Measures how long an export takes.
        /// </summary>
        private System.Diagnostics.Stopwatch exportTimeWatch = new System.Diagnostics.Stopwatch();

        #region Controls
        private TabControl tabMain;
        private TabPage tabPageMain;
        private Button btnNext;
        private ImageList imgListTree;
        private RichTextBox rtbSummaryReport;
        private Button btnBack;
        private Panel pnlHeader;
        private Label lblHeader;
        private Panel pnlStep1;
        private Panel pnlStep2;
        private Label lblStep2;
        private Panel pnlStep3;
        private Label lblStep3;
        private Panel pnlStep4;
        private Label lblStep4;
        private Button ebtnProcessContinue;
        private Label lblStep1;
        private Panel pnlFooter;
        private ToolStripMenuItem tsmiSelectAll;
        private ToolStripSeparator tssSeparator1;
        private ToolStripMenuItem tsmiUnselectAll;
        private ToolStripSeparator tssSeparator2;
        private ToolStripMenuItem tsmiExpandAll;
        private ToolStripMenuItem tsmiCollapseAll;
        private ToolStripSeparator tssSeparator3;
        private ToolStripMenuItem tsmiRefresh;
        private ToolStripMenuItem tsmiProperties;
        private ContextMenuStrip cmsTree;
        private TabPage tabPageAbout;
        private Label lblVersion;
        private LinkLabel llWebsite;
        private Label lblSupport;
        private LinkLabel llSupport;
        private Label lblCopyright;
        private Label lblAboutTitle;
        private Label lblAboutDescription;
        private Label lblEmail;
        private LinkLabel llEmail;
        private FolderBrowserDialog folderBrowserDialog;
        private SaveFileDialog saveFileDialog;
        private OpenFileDialog openFileDialog;
        private BackgroundWorker bgWorkerExport;
        private Panel pnlProcessTab;
        private ComboBox cmbExportFormat;
        private Label lblExportFormat;
        private Label lblOutputFile;
        private TextBox tbOutputFile;
        private Label lblLogFile;
        private TextBox tbLogFile;
        private Button btnBrowseOutputFile;
        private Label lblProgressStatus;
        private Label lblMailboxSize;
        private ComboBox cmbMailboxSize;
        private TextBox tbStatus;
        private Label lblProgress;
        private ProgressBar pbExport;
        private Panel pnlProgress;
        private Panel pnlAutoScan;
        private TextBox tbPath;
        private TreeView treeMain;
        private Label rtbDominoInfoLabel;
        private Label lblSelectFolders;
        private Label lblPath;
        private CheckBox cbSelectAll;
        private Button btnBrowseSource;
        private Button btnScan;
        private Button ebtnBrowseOutgoingFolder;
        private Button ebtnBrowseLogFolder;
        private Label lblOutgoingFolder;
        private GroupBox gpFolders;
        private Button btnCancel;
        private Label lblOverallProgress;
        private ProgressBar pbOverall;
        private OpenFileDialog openFileDialogSource;
        private BackgroundWorker bgWorkerScan;
        private ImageList imgListIcons;
        private TextBox tbUserName;
        private Label lblUserName;
        private TextBox tbPassword;
        private Label lblPassword;
        private CheckBox cbShowPassword;
        private TabPage tabPageCustomFolders;
        private DataGridViewTextBoxColumn FolderType;
        private DataGridViewTextBoxColumn NoOfItems;
        private DataGridViewButtonColumn Status;
        private ContextMenuStrip cmsCustomFolders;
        private Panel pnlCustomFolders;
        private Panel pnlCustomFoldersButtons;
        private Button btnAddFolder;
        private Button btnRemoveFolder;
        private GroupBox gbCustomFolders;
        private DataGridView dgCustomFolders;
        private CheckBox cbIncludeSubFolders;
        private Label lblDateRange;
        private CheckBox cbGenReport;
        private ComboBox cmbDateFilter;
        private CheckBox cbDateFilter;
        private ContextMenuStrip cmsMain;
        private ToolStrip toolStripMain;
        private ToolStripSplitButton tsbFile;
        private ToolStripMenuItem tsmiOpen;
        private ToolStripMenuItem tsmiSave;
        private ToolStripMenuItem tsmiExit;
        private ToolStripSplitButton cbtnViewErrorLogFile;
        private ToolStripSplitButton tsbHelp;
        private ToolStripMenuItem tsmiOption1;
        private ToolStripMenuItem tsmiOption2;
        private ToolStripMenuItem tsmiOption3;
        private ToolStripMenuItem tsmiOption4;
        private ToolStripMenuItem tsmiOption5;
        private ToolStripMenuItem tsmiOption6;
        private ToolStripMenuItem tsmiOption7;
        private ToolStripMenuItem tsmiOption8;
        private ToolStripMenuItem tsmiOption9;
        private ToolStripMenuItem tsmiOption10;
        private ToolStripMenuItem tsmiOption11;
        private ToolStripMenuItem tsmiOption12;
        private ToolStripMenuItem tsmiOption13;
        private ToolStripMenuItem tsmiOption14;
        private ToolStripMenuItem tsmiOption15;
        private ToolStripMenuItem tsmiOption16;
        private ToolStripMenuItem tsmiOption17;
        private ToolStripMenuItem tsmiOption18;
        private ToolStripMenuItem tsmiOption19;
        private ToolStripMenuItem tsmiOption20;
        private ToolStripMenuItem tsmiOption21;
        private ToolStripMenuItem tsmiOption22;
        private ToolStripMenuItem tsmiOption23;
        private ToolStripMenuItem tsmiOption24;
        private ToolStripMenuItem tsmiOption25;
        private ToolStripMenuItem tsmiOption26;
        private ToolStripMenuItem tsmiOption27;
        private ToolStripMenuItem tsmiOption28;
        private ToolStripMenuItem tsmiOption29;
        private ToolStripSplitButton tsbTools;
        private ToolStripMenuItem tsmiToolsOption1;
        private ToolStripMenuItem tsmiToolsOption2;
        private ToolStripMenuItem cbtnProcessViewErrorLogFile;
        private ToolStripMenuItem tsmiToolsOption3;
        private Label lblFilterFrom;
        private CheckBox cbFilterFrom;
        private ComboBox cmbFilterFrom;
        private CheckBox cbFilterTo;
        private Label lblFilterTo;
        private Label lblItemsCount;
        private Label lblElapsedTime;
        private ImageList imgListStatus;
        #endregion

        #region Form Event Functions
        private IContainer components = null;

        /// <summary>
        /// Builds the controls, then applies licence mode and the step-3 layout.
        /// InitializeComponent must run first because checkFirstRun and UpdateTabs set properties
        /// on controls it creates. The grid columns are added last, after UpdateTabs(3) has already
        /// removed the custom-folders tab from the tab control.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();

            rtbSummaryReport.Rtf = Resources.ReadMe;

            // The result is always true. The call is still needed because it sets the licence
            // flags, product names, window title and log-button visibility.
            bool blFirstRun = checkFirstRun();

            UpdateTabs(intTabUpdateTabs);

            this.dgCustomFolders.Columns.AddRange(new DataGridViewColumn[] { this.FolderType, this.NoOfItems, this.Status });
        }

        /// <summary>
        /// Gives other code access to the Exchange Web Services client kept in ewsClient. It is a
        /// plain get/set with no checks, so callers may store null.
        /// </summary>
        public IEWSClient Client
        {
            get { return ewsClient; }
            set { ewsClient = value; }
        }

        /// <summary>
        /// Sets the three licence flags to true, then reads registry values under a key whose name
        /// comes from XOR-transforming a fixed string. If a non-empty "DisplayName" exists, all
        /// three flags are cleared and "AddBE" may turn some back on. Every registry failure is
        /// swallowed, so a missing or unreadable key leaves the flags true. The method then sets
        /// the product names and window title from the flags and returns true.
        /// </summary>
        private bool checkFirstRun()
        {
            blLoadedNotLaunched = true;
            blGenLogs = true;
            blBuildEcid = true;

            String licenseCode = "93F70C8C-3F35-4875-B4D0-7A51E2D45D7C";
            byte[] bytes = Encoding.UTF8.GetBytes(licenseCode);
            // Each byte is XORed with 10 and the result is read back as UTF-8 to give the registry
            // key name. XOR with the same value undoes itself, so running GetBytes twice gives
            // back the input.
            byte[] storageResult = GetBytes(bytes, 10);
            productInstalled = System.Text.Encoding.UTF8.GetString(storageResult);

            try
            {
                // OpenSubKey returns null when the key does not exist, which leaves the default
                // flags in place. Exceptions, such as denied access, go to the outer catch.
                RegistryKey kProduct = Registry.ClassesRoot.OpenSubKey(productInstalled);
                
                if (kProduct != null)
                {
                    // A failure reading "DisplayVersion" is caught here so it cannot stop the
                    // "DisplayName" check below; in that case productInstalledVersion stays empty.
                    try
                    {
                        Object objSoftVersion = kProduct.GetValue("DisplayVersion");
                        if (objSoftVersion != null && objSoftVersion.ToString() != "")
                        {
                            productInstalledVersion = objSoftVersion.ToString();
                        }
                    }
                    catch { }

                    Object objSoftName = kProduct.GetValue("DisplayName");
                    if (objSoftName != null && objSoftName.ToString() != "")
                    {
                        blLoadedNotLaunched = false;
                        blGenLogs = false;
                        blBuildEcid = false;
                        // objSoftName is reused to hold "AddBE". Values other than "0", "1" or "2"
                        // leave blGenLogs and blBuildEcid false, as just set.
                        objSoftName = kProduct.GetValue("AddBE");
                        if (objSoftName != null && objSoftName.ToString() != "")
                        {
                            string strName = string.Empty;
                            strName = objSoftName.ToString();

                            if (strName == "0")
                                blGenLogs = false;
                            else if (strName == "1")
                                blGenLogs = true;
                            else if (strName == "2")
                            {
                                blGenLogs = true;
                                blBuildEcid = true;
                            }
                        }
                    }
                }
            }
            catch (System.Exception)
            { }

            // The not-found case gets the longer title with a suffix. In the registered case the
            // error-log menu entries are hidden.
            if (blLoadedNotLaunched)
            {
                productName = "Lorrarel GMail to PST";
                productFullName = "Lorrarel GMail to PST - Word By Word";
            }
            else
            {
                productName = "Lorrarel GMail to PST";
                // All three branches assign the same title, so blGenLogs and blBuildEcid do not
                // change the window text here.
                if (blGenLogs && blBuildEcid)
                    productFullName = "Lorrarel GMail to PST";
                else if (blGenLogs)
                    productFullName = "Lorrarel GMail to PST";
                else
                    productFullName = "Lorrarel GMail to PST";

                cbtnViewErrorLogFile.Visible = false;
                cbtnProcessViewErrorLogFile.Visible = false;
            }

            this.Text = productFullName;
            return true;
        }

        /// <summary>
        /// Returns a new array of the same length where each byte is XORed with iValue; the input
        /// array is not changed. Example: byte 0x41 with iValue 10 (0x0A) gives 0x4B.
        /// Convert.ToByte throws OverflowException if the XOR result falls outside 0 to 255, which
        /// can happen when iValue is negative or above 255.
        /// </summary>
        public byte[] GetBytes(byte[] szData, int iValue)
        {
            byte[] retData = new byte[szData.Length];
            for (int i = 0; i < szData.Length; i++)
            {
                retData[i] = System.Convert.ToByte(szData[i] ^ iValue);
            }
            return retData;
        }

        /// <summary>
        /// Changes the main tab between the export layout (3) and the process layout (4); any other
        /// number does nothing. Calls from another thread re-enter through Invoke on the UI thread.
        /// Every exception is caught and ignored, so a failed layout change gives no error.
        /// </summary>
        private void UpdateTabs(int intSelTabNum)
        {
            try
            {
                if (!mainTabs.InvokeRequired)
                {
                    // Step 3 renames the first tab, removes the custom-folders tab, shows the
                    // folder tree and scan panel, hides the process panel and path/browse
                    // controls, and then refreshes the credential fields for the current
                    // connection.
                    if (intSelTabNum == 3)
                    {
                        mainTabs.TabPages[0].Text = "Step 3: Export";
                        mainTabs.TabPages.Remove(tabPageCustomFolders);
                        folderTree.Visible = true;
                        pnlAutoScan.Visible = true;
                        tbPath.Visible = false;
                        ebtnBrowseOutgoingFolder.Visible = false;
                        ebtnBrowseLogFolder.Visible = false;
                        lblOutgoingFolder.Visible = false;
                        rtbSummaryReport.Visible = false;
                        rtbDominoInfoLabel.Visible = false;
                        pnlProcessTab.Visible = false;
                        startButton.Visible = false;
                        ConnectedMailBoxSettings();
                    }
                    else if (intSelTabNum == 4)
                    {
                        mainTabs.TabPages[0].Text = "Step 4: Process";
                        pnlProcessTab.Visible = true;
                        folderTree.Visible = false;
                        btnNext.Visible = false;
                        startButton.Visible = true;
                        startButton.Text = "Continue";

                        // Only export modes 22, 23 or 24 with the confirmation box checked change
                        // the button label to "Generate Report".
                        if ((exportMode == 22) || (exportMode == 23) || (exportMode == 24))
                        {
                            if (confirmCheckBox.Checked == true)
                            {
                                startButton.Text = "Generate Report";
                            }
                        }
                    }
                }
                else
                {
                    // Invoke blocks until the UI thread has run UpdateTabs with the same step
                    // number, and there InvokeRequired is false.
                    UpdateTabs_Callback d = new UpdateTabs_Callback(UpdateTabs);
                    object[] parameters = new object[1] { intSelTabNum };
                    this.Invoke(d, parameters);
                }
            }
            catch (Exception) { }
        }

        delegate void UpdateTabs_Callback(int intSelTabNum);

        /// <summary>
        /// Shows the user name, password and show-password controls when either an IMAP or an
        /// Exchange connection flag is set, and hides them when neither is set. Both flags start
        /// false, so at startup these fields are hidden.
        /// </summary>
        private void ConnectedMailBoxSettings()
        {
            bool blConnected = blnIsImapConnected || blnIsExchangeConnected;
            lblUserName.Visible = blConnected;
            tbUserName.Visible = blConnected;
            lblPassword.Visible = blConnected;
            tbPassword.Visible = blConnected;
            cbShowPassword.Visible = blConnected;
        }
        #endregion
    }
}
