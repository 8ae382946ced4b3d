/*
 * Turns each queued mailbox file into output under the destination in folderNameTextBox, with one
 * method per output kind sharing one loop: for index i it sets strSourceDirectory from
 * srcMboxSourceDirPath[i] or a root derived from srcMboxFiles[i], makes a folder named after the
 * mailbox file and calls ReadFolderStructure with a kind-specific first argument. The document and
 * RTF methods open the Word converter before the loop and close it after, while the CSV method
 * opens an mbox writer per new folder. Every method then logs, resets the UI, reports and opens
 * the destination. Closing the form is refused during an export and otherwise confirmed.
 */
namespace DalveLia {
    
    
    /// <summary>
    /// MainWindow
    /// </summary>
    public partial class MainWindow : System.Windows.Forms.Form {
        
        /// <summary>
        /// Holds the file-name part of the mailbox the HTML conversion is handing to
        /// ReadFolderStructure; only ConvertMboxHtmlFiles sets it here, and when a mailbox path has
        /// no backslash the field keeps the previous mailbox's name.
        /// </summary>
        private string currentMboxFileName;
        
        /// <summary>
        /// Converts every queued mailbox by calling ReadFolderStructure with first argument 8,
        /// between InitWord and CloseWord on a freshly built converter. Each mailbox gets its own
        /// folder under the destination, a failure for one mailbox is shown and the loop moves on,
        /// and after the loop come the log lines, the summary message and the opening of the result
        /// folder.
        /// </summary>
        private void ConvertMboxDocFiles() {
            try {
                try {
                    // The converter is rebuilt for each run and given its serial before InitWord;
                    // if this throws, the empty catch hides it and InitWord then runs on whatever
                    // instance the field already held, or throws into the next empty catch.
                    pdfVisionSautinLibrary = new SautinSoft.UseOffice();
                    pdfVisionSautinLibrary.Serial = AppResources.string_1413;
                }
                catch {
                }
                int intReturn;
                try {
                    intReturn = pdfVisionSautinLibrary.InitWord();
                    // A return value of 4 shows the resource message and ends the method before
                    // any mailbox is read, so CloseWord, the log lines and ResetUiState are not
                    // reached on this path; any other value carries on.
                    if ((intReturn == 4)) {
                        string strWordMessage = AppResources.string_1438;
                        MainWindow.TopMostMessageBox.Show(strWordMessage, appCaption);
                        return;
                    }
                }
                catch {
                }
                int intLen = this.strSourceDirectory.Length;
                string strFolderPath = string.Empty;
                // srcMboxFiles and srcMboxSourceDirPath are read with the same index, so the
                // second list needs an entry for every mailbox; a missing entry throws inside the
                // inner try and strSourceDirectory keeps the previous mailbox's value.
                for (int i = 0; (i 
                            < this.srcMboxFiles.Count); i++) {
                    try {
                        // Cancellation is polled at the start of each mailbox and again after the
                        // root is worked out, so a request stops the loop before the next folder
                        // is created and never in the middle of a ReadFolderStructure call made
                        // from here.
                        if (this.cancelRequested) {
                            break;
                        }
                        try {
                            this.strSourceDirectory = this.srcMboxSourceDirPath[i].ToString();
                            intLen = this.strSourceDirectory.Length;
                            // An empty stored source directory is replaced by a root taken from
                            // the mailbox path: everything before the first string_1388 found at
                            // or after index 3, or else the first three characters. If the
                            // separator is first found at index 7, the root is characters 0 to 6;
                            // a path shorter than three characters makes IndexOf or Substring
                            // throw, and the empty catch absorbs it.
                            if ((this.strSourceDirectory.Length 
                                        == 0)) {
                                int xLen = srcMboxFiles[i].ToString().IndexOf(AppResources.string_1388, 3);
                                if ((xLen != -1)) {
                                    string strRootPath = srcMboxFiles[i].ToString().Substring(0, xLen);
                                    this.strSourceDirectory = strRootPath;
                                    intLen = this.strSourceDirectory.Length;
                                }
                                else {
                                    this.strSourceDirectory = srcMboxFiles[i].ToString().Substring(0, 3);
                                    intLen = this.strSourceDirectory.Length;
                                }
                            }
                        }
                        catch {
                        }
                        if (this.cancelRequested) {
                            break;
                        }
                        string strMBoxFileName = string.Empty;
                        // The file name is everything after the last backslash: for "D:\box\inbox"
                        // the backslash is at index 6, giving "inbox". A path with no backslash
                        // leaves the name empty, so the folder path below reduces to the
                        // destination plus string_1388.
                        int intPosOfSlash = srcMboxFiles[i].ToString().LastIndexOf('\\');
                        if ((intPosOfSlash != -1)) {
                            strMBoxFileName = srcMboxFiles[i].ToString().Substring((intPosOfSlash + 1));
                        }
                        // Create the mailbox folder.
                        string strMBoxDirPath = string.Empty;
                        strMBoxDirPath = (this.folderNameTextBox.Text + (AppResources.string_1388 + strMBoxFileName));
                        System.IO.DirectoryInfo objDestFolder;
                        // CreateDirectory also creates missing parent folders and returns the
                        // existing folder without error when it is already there, so a rerun into
                        // the same destination reuses the mailbox folders.
                        objDestFolder = System.IO.Directory.CreateDirectory(strMBoxDirPath);
                        // First argument 8 selects this method's output kind; the mailbox folder
                        // is the output location, the full mailbox path is the input, and the
                        // remaining arguments are left empty, null or false.
                        this.ReadFolderStructure(8, null, strMBoxDirPath, srcMboxFiles[i].ToString(), "", null, null, null, null, false, "", "");
                    }
                    catch (System.Exception ex) {
                        // The error for this mailbox is shown in a plain message box and the loop
                        // continues with the next index.
                        System.Windows.Forms.MessageBox.Show(ex.Message);
                    }
                }
                try {
                    // CloseWord runs whether the loop finished or was cancelled; a failure here is
                    // ignored so the summary and log still follow.
                    this.pdfVisionSautinLibrary.CloseWord();
                }
                catch {
                }
                // Show message when export process completed.
                string strMessage;
                // The summary is the cancelled or completed text, then string_3906, then the
                // trimmed destination.
                if (this.cancelRequested) strMessage = AppResources.string_3905; else strMessage = AppResources.string_1745;
                strMessage = (strMessage + (AppResources.string_3906 + this.folderNameTextBox.Text.Trim()));
                try {
                    string strReportPath = (AppResources.string_3967 + this.folderNameTextBox.Text.Trim());
                    // Two log lines are written: the destination prefixed by string_3967, then a
                    // cancelled or finished line chosen by the same flag as the message.
                    this.WriteLogForGenerate(strReportPath);
                    if ((this.cancelRequested == true)) {
                        this.WriteLogForGenerate(AppResources.string_3161);
                    }
                    else {
                        this.WriteLogForGenerate(AppResources.string_1872);
                    }
                }
                catch {
                }
                // The destination is read before ResetUiState so that the folder opened at the end
                // is the one this run wrote into, even if the reset changes the text box.
                string strTargetPath = this.folderNameTextBox.Text;
                this.ResetUiState();
                MainWindow.TopMostMessageBox.Show(strMessage, appCaption);
                // A second message is shown only when logHasEntries is set.
                if (this.logHasEntries) {
                    strMessage = AppResources.string_1566;
                    MainWindow.TopMostMessageBox.Show(strMessage, appCaption);
                }
                // If a file at basePath plus string_2054 exists it is passed to the program named
                // by string_2086, and the destination folder is then opened the same way; a
                // missing file or folder is skipped without notice.
                string strPDFDoc = (this.basePath + AppResources.string_2054);
                if (System.IO.File.Exists(strPDFDoc)) {
                    System.Diagnostics.Process.Start(AppResources.string_2086, strPDFDoc);
                }
                if (System.IO.Directory.Exists(strTargetPath)) {
                    System.Diagnostics.Process.Start(AppResources.string_2086, strTargetPath);
                }
            }
            catch (System.Exception ex) {
                // Anything thrown outside the per-mailbox try, including from ResetUiState or
                // Process.Start, ends here and is only shown.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }
        
        /// <summary>
        /// Runs the same sequence as ConvertMboxDocFiles but passes 20 as the first argument to
        /// ReadFolderStructure; it also builds, initialises and closes the Word converter,
        /// replacing the same pdfVisionSautinLibrary field.
        /// </summary>
        private void ConvertMboxRtfFiles() {
            try {
                try {
                    pdfVisionSautinLibrary = new SautinSoft.UseOffice();
                    pdfVisionSautinLibrary.Serial = AppResources.string_1413;
                }
                catch {
                }
                int intReturn;
                try {
                    intReturn = pdfVisionSautinLibrary.InitWord();
                    // A return value of 4 ends the run with the resource message before any
                    // mailbox folder is created.
                    if ((intReturn == 4)) {
                        string strWordMessage = AppResources.string_1438;
                        MainWindow.TopMostMessageBox.Show(strWordMessage, appCaption);
                        return;
                    }
                }
                catch {
                }
                int intLen = this.strSourceDirectory.Length;
                string strFolderPath = string.Empty;
                // Indexes srcMboxFiles and srcMboxSourceDirPath together, as in the document
                // conversion.
                for (int i = 0; (i 
                            < this.srcMboxFiles.Count); i++) {
                    try {
                        if (this.cancelRequested) {
                            break;
                        }
                        try {
                            this.strSourceDirectory = this.srcMboxSourceDirPath[i].ToString();
                            intLen = this.strSourceDirectory.Length;
                            // Same root rule as above: the prefix before the first string_1388 at
                            // or after index 3, else the first three characters.
                            if ((this.strSourceDirectory.Length 
                                        == 0)) {
                                int xLen = srcMboxFiles[i].ToString().IndexOf(AppResources.string_1388, 3);
                                if ((xLen != -1)) {
                                    string strRootPath = srcMboxFiles[i].ToString().Substring(0, xLen);
                                    this.strSourceDirectory = strRootPath;
                                    intLen = this.strSourceDirectory.Length;
                                }
                                else {
                                    this.strSourceDirectory = srcMboxFiles[i].ToString().Substring(0, 3);
                                    intLen = this.strSourceDirectory.Length;
                                }
                            }
                        }
                        catch {
                        }
                        if (this.cancelRequested) {
                            break;
                        }
                        string strMBoxFileName = string.Empty;
                        int intPosOfSlash = srcMboxFiles[i].ToString().LastIndexOf('\\');
                        if ((intPosOfSlash != -1)) {
                            strMBoxFileName = srcMboxFiles[i].ToString().Substring((intPosOfSlash + 1));
                        }
                        // Create the mailbox folder.
                        string strMBoxDirPath = string.Empty;
                        strMBoxDirPath = (this.folderNameTextBox.Text + (AppResources.string_1388 + strMBoxFileName));
                        System.IO.DirectoryInfo objDestFolder;
                        objDestFolder = System.IO.Directory.CreateDirectory(strMBoxDirPath);
                        // First argument 20 selects the RTF output kind for this mailbox folder.
                        this.ReadFolderStructure(20, null, strMBoxDirPath, srcMboxFiles[i].ToString(), "", null, null, null, null, false, "", "");
                    }
                    catch (System.Exception ex) {
                        System.Windows.Forms.MessageBox.Show(ex.Message);
                    }
                }
                try {
                    // The converter is closed after the loop, on both the finished and the
                    // cancelled path.
                    this.pdfVisionSautinLibrary.CloseWord();
                }
                catch {
                }
                // Show message when export process completed.
                string strMessage;
                if (this.cancelRequested) strMessage = AppResources.string_3905; else strMessage = AppResources.string_1745;
                strMessage = (strMessage + (AppResources.string_3906 + this.folderNameTextBox.Text.Trim()));
                try {
                    string strReportPath = (AppResources.string_3967 + this.folderNameTextBox.Text.Trim());
                    this.WriteLogForGenerate(strReportPath);
                    if ((this.cancelRequested == true)) {
                        this.WriteLogForGenerate(AppResources.string_3161);
                    }
                    else {
                        this.WriteLogForGenerate(AppResources.string_1872);
                    }
                }
                catch {
                }
                string strTargetPath = this.folderNameTextBox.Text;
                this.ResetUiState();
                MainWindow.TopMostMessageBox.Show(strMessage, appCaption);
                if (this.logHasEntries) {
                    strMessage = AppResources.string_1566;
                    MainWindow.TopMostMessageBox.Show(strMessage, appCaption);
                }
                string strPDFDoc = (this.basePath + AppResources.string_2054);
                if (System.IO.File.Exists(strPDFDoc)) {
                    System.Diagnostics.Process.Start(AppResources.string_2086, strPDFDoc);
                }
                if (System.IO.Directory.Exists(strTargetPath)) {
                    System.Diagnostics.Process.Start(AppResources.string_2086, strTargetPath);
                }
            }
            catch (System.Exception ex) {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }
        
        /// <summary>
        /// Converts every queued mailbox with first argument 12 to ReadFolderStructure, without
        /// opening the Word converter; instead each newly created output folder gets an mbox writer
        /// in mboxDestination first. Its summary joins the status text and destination with
        /// string_1164 rather than string_3906.
        /// </summary>
        private void ConvertMboxCsvFiles() {
            try {
                int intLen = this.strSourceDirectory.Length;
                string strFolderPath = string.Empty;
                for (int i = 0; (i 
                            < this.srcMboxFiles.Count); i++) {
                    try {
                        if (this.cancelRequested) {
                            break;
                        }
                        try {
                            this.strSourceDirectory = this.srcMboxSourceDirPath[i].ToString();
                            intLen = this.strSourceDirectory.Length;
                            if ((this.strSourceDirectory.Length 
                                        == 0)) {
                                int xLen = srcMboxFiles[i].ToString().IndexOf(AppResources.string_1388, 3);
                                if ((xLen != -1)) {
                                    string strRootPath = srcMboxFiles[i].ToString().Substring(0, xLen);
                                    this.strSourceDirectory = strRootPath;
                                    intLen = this.strSourceDirectory.Length;
                                }
                                else {
                                    this.strSourceDirectory = srcMboxFiles[i].ToString().Substring(0, 3);
                                    intLen = this.strSourceDirectory.Length;
                                }
                            }
                        }
                        catch {
                        }
                        if (this.cancelRequested) {
                            break;
                        }
                        // strFolderPath is cleared on each pass, so a mailbox path without a
                        // backslash passes an empty folder path instead of the previous mailbox's
                        // folder.
                        strFolderPath = string.Empty;
                        string strMBoxFileName = string.Empty;
                        int intPosOfSlash = srcMboxFiles[i].ToString().LastIndexOf('\\');
                        if ((intPosOfSlash != -1)) {
                            strMBoxFileName = srcMboxFiles[i].ToString().Substring((intPosOfSlash + 1));
                            // The folder is destination, backslash, file name and string_3290;
                            // with destination "E:\out" and name "inbox" it is "E:\out\inbox"
                            // followed by string_3290.
                            strFolderPath = string.Concat(new object[] {
                                    this.folderNameTextBox.Text,
                                    '\\',
                                    strMBoxFileName,
                                    AppResources.string_3290});
                            // Folder creation and writer setup happen only when this folder is
                            // absent, so on a rerun into an existing folder mboxDestination is not
                            // replaced and keeps whatever writer the field already holds.
                            if ((System.IO.Directory.Exists(strFolderPath) == false)) {
                                // Create the mailbox folder.
                                System.IO.DirectoryInfo objDestFolder;
                                objDestFolder = System.IO.Directory.CreateDirectory(strFolderPath);
                                // The writer target is the destination plus the file name without
                                // string_3290, beside the new folder, and a writer is opened only
                                // when no file of that name exists yet.
                                this.strHtmlFolderPath = string.Concat(this.folderNameTextBox.Text, '\\', strMBoxFileName);
                                if ((System.IO.File.Exists(this.strHtmlFolderPath) == false)) {
                                    // The previous writer is disposed and cleared before the new
                                    // one is assigned, so the field holds at most one open writer.
                                    if ((this.mboxDestination != null)) {
                                        this.mboxDestination.Dispose();
                                        this.mboxDestination = null;
                                    }
                                    this.mboxDestination = new Aspose.Email.Storage.Mbox.MboxrdStorageWriter(this.strHtmlFolderPath, false);
                                }
                            }
                        }
                        // Called for every mailbox, even when no folder was created or the folder
                        // path stayed empty.
                        this.ReadFolderStructure(12, null, strFolderPath, srcMboxFiles[i].ToString(), "", null, null, null, null, false, "", "");
                    }
                    catch (System.Exception ex) {
                        System.Windows.Forms.MessageBox.Show(ex.Message);
                    }
                }
                // Show message when export process completed.
                string strMessage;
                if (this.cancelRequested) strMessage = AppResources.string_3905; else strMessage = AppResources.string_1745;
                // string_1164 joins the status text and the trimmed destination here.
                strMessage = (strMessage + (AppResources.string_1164 + this.folderNameTextBox.Text.Trim()));
                try {
                    string strReportPath = (AppResources.string_3967 + this.folderNameTextBox.Text.Trim());
                    this.WriteLogForGenerate(strReportPath);
                    if ((this.cancelRequested == true)) {
                        this.WriteLogForGenerate(AppResources.string_3161);
                    }
                    else {
                        this.WriteLogForGenerate(AppResources.string_1872);
                    }
                }
                catch {
                }
                string strTargetPath = this.folderNameTextBox.Text;
                this.ResetUiState();
                MainWindow.TopMostMessageBox.Show(strMessage, appCaption);
                if (this.logHasEntries) {
                    strMessage = AppResources.string_1566;
                    MainWindow.TopMostMessageBox.Show(strMessage, appCaption);
                }
                string strPDFDoc = (this.basePath + AppResources.string_2054);
                if (System.IO.File.Exists(strPDFDoc)) {
                    System.Diagnostics.Process.Start(AppResources.string_2086, strPDFDoc);
                }
                if (System.IO.Directory.Exists(strTargetPath)) {
                    System.Diagnostics.Process.Start(AppResources.string_2086, strTargetPath);
                }
            }
            catch (System.Exception ex) {
                System.Windows.Forms.DialogResult dr = System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }
        
        /// <summary>
        /// Runs the shared loop with first argument 4 to ReadFolderStructure, creating one folder
        /// per mailbox under the destination; no converter or writer is opened, and the log,
        /// summary and opening of the destination follow as in the other conversions.
        /// </summary>
        private void ConvertMboxLabelMboxFiles() {
            try {
                int intLen = this.strSourceDirectory.Length;
                string strFolderPath = string.Empty;
                for (int i = 0; (i 
                            < this.srcMboxFiles.Count); i++) {
                    try {
                        if (this.cancelRequested) {
                            break;
                        }
                        try {
                            this.strSourceDirectory = this.srcMboxSourceDirPath[i].ToString();
                            intLen = this.strSourceDirectory.Length;
                            // An empty stored source directory is replaced by the derived root,
                            // using the same index-3 search as the other conversions.
                            if ((this.strSourceDirectory.Length 
                                        == 0)) {
                                int xLen = srcMboxFiles[i].ToString().IndexOf(AppResources.string_1388, 3);
                                if ((xLen != -1)) {
                                    string strRootPath = srcMboxFiles[i].ToString().Substring(0, xLen);
                                    this.strSourceDirectory = strRootPath;
                                    intLen = this.strSourceDirectory.Length;
                                }
                                else {
                                    this.strSourceDirectory = srcMboxFiles[i].ToString().Substring(0, 3);
                                    intLen = this.strSourceDirectory.Length;
                                }
                            }
                        }
                        catch {
                        }
                        if (this.cancelRequested) {
                            break;
                        }
                        string strMBoxFileName = string.Empty;
                        int intPosOfSlash = srcMboxFiles[i].ToString().LastIndexOf('\\');
                        if ((intPosOfSlash != -1)) {
                            strMBoxFileName = srcMboxFiles[i].ToString().Substring((intPosOfSlash + 1));
                        }
                        // Create the mailbox folder.
                        string strMBoxDirPath = string.Empty;
                        strMBoxDirPath = (this.folderNameTextBox.Text + (AppResources.string_1388 + strMBoxFileName));
                        System.IO.DirectoryInfo objDestFolder;
                        objDestFolder = System.IO.Directory.CreateDirectory(strMBoxDirPath);
                        // First argument 4 selects this method's output kind for the mailbox
                        // folder.
                        this.ReadFolderStructure(4, null, strMBoxDirPath, srcMboxFiles[i].ToString(), "", null, null, null, null, false, "", "");
                    }
                    catch (System.Exception ex) {
                        System.Windows.Forms.MessageBox.Show(ex.Message);
                    }
                }
                // Show message when export process completed.
                string strMessage;
                if (this.cancelRequested) strMessage = AppResources.string_3905; else strMessage = AppResources.string_1745;
                strMessage = (strMessage + (AppResources.string_3906 + this.folderNameTextBox.Text.Trim()));
                try {
                    string strReportPath = (AppResources.string_3967 + this.folderNameTextBox.Text.Trim());
                    this.WriteLogForGenerate(strReportPath);
                    if ((this.cancelRequested == true)) {
                        this.WriteLogForGenerate(AppResources.string_3161);
                    }
                    else {
                        this.WriteLogForGenerate(AppResources.string_1872);
                    }
                }
                catch {
                }
                string strTargetPath = this.folderNameTextBox.Text;
                this.ResetUiState();
                MainWindow.TopMostMessageBox.Show(strMessage, appCaption);
                if (this.logHasEntries) {
                    strMessage = AppResources.string_1566;
                    MainWindow.TopMostMessageBox.Show(strMessage, appCaption);
                }
                string strPDFDoc = (this.basePath + AppResources.string_2054);
                if (System.IO.File.Exists(strPDFDoc)) {
                    System.Diagnostics.Process.Start(AppResources.string_2086, strPDFDoc);
                }
                if (System.IO.Directory.Exists(strTargetPath)) {
                    System.Diagnostics.Process.Start(AppResources.string_2086, strTargetPath);
                }
            }
            catch (System.Exception ex) {
                System.Windows.Forms.DialogResult dr = System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }
        
        /// <summary>
        /// Runs the shared loop with first argument 3 to ReadFolderStructure, and before each call
        /// records the mailbox file name in currentMboxFileName so the field names the mailbox
        /// being processed while that call runs.
        /// </summary>
        private void ConvertMboxHtmlFiles() {
            try {
                int intLen = this.strSourceDirectory.Length;
                string strFolderPath = string.Empty;
                for (int i = 0; (i 
                            < this.srcMboxFiles.Count); i++) {
                    try {
                        if (this.cancelRequested) {
                            break;
                        }
                        try {
                            this.strSourceDirectory = this.srcMboxSourceDirPath[i].ToString();
                            intLen = this.strSourceDirectory.Length;
                            if ((this.strSourceDirectory.Length 
                                        == 0)) {
                                int xLen = srcMboxFiles[i].ToString().IndexOf(AppResources.string_1388, 3);
                                if ((xLen != -1)) {
                                    string strRootPath = srcMboxFiles[i].ToString().Substring(0, xLen);
                                    this.strSourceDirectory = strRootPath;
                                    intLen = this.strSourceDirectory.Length;
                                }
                                else {
                                    this.strSourceDirectory = srcMboxFiles[i].ToString().Substring(0, 3);
                                    intLen = this.strSourceDirectory.Length;
                                }
                            }
                        }
                        catch {
                        }
                        if (this.cancelRequested) {
                            break;
                        }
                        string strMBoxFileName = string.Empty;
                        int intPosOfSlash = srcMboxFiles[i].ToString().LastIndexOf('\\');
                        if ((intPosOfSlash != -1)) {
                            strMBoxFileName = srcMboxFiles[i].ToString().Substring((intPosOfSlash + 1));
                            // Set only when the path contains a backslash; otherwise the previous
                            // mailbox's name stays in the field.
                            this.currentMboxFileName = strMBoxFileName;
                        }
                        // Create the mailbox folder.
                        string strMBoxDirPath = (this.folderNameTextBox.Text + (AppResources.string_1388 + strMBoxFileName));
                        System.IO.DirectoryInfo objDestFolder;
                        objDestFolder = System.IO.Directory.CreateDirectory(strMBoxDirPath);
                        // First argument 3 selects this method's output kind for the mailbox
                        // folder.
                        this.ReadFolderStructure(3, null, strMBoxDirPath, srcMboxFiles[i].ToString(), "", null, null, null, null, false, "", "");
                    }
                    catch (System.Exception ex) {
                        System.Windows.Forms.MessageBox.Show(ex.Message);
                    }
                }
                // Show message when export process completed.
                string strMessage;
                if (this.cancelRequested) strMessage = AppResources.string_3905; else strMessage = AppResources.string_1745;
                strMessage = (strMessage + (AppResources.string_3906 + this.folderNameTextBox.Text.Trim()));
                try {
                    string strReportPath = (AppResources.string_3967 + this.folderNameTextBox.Text.Trim());
                    this.WriteLogForGenerate(strReportPath);
                    if ((this.cancelRequested == true)) {
                        this.WriteLogForGenerate(AppResources.string_3161);
                    }
                    else {
                        this.WriteLogForGenerate(AppResources.string_1872);
                    }
                }
                catch {
                }
                string strTargetPath = this.folderNameTextBox.Text;
                this.ResetUiState();
                MainWindow.TopMostMessageBox.Show(strMessage, appCaption);
                if (this.logHasEntries) {
                    strMessage = AppResources.string_1566;
                    MainWindow.TopMostMessageBox.Show(strMessage, appCaption);
                }
                string strPDFDoc = (this.basePath + AppResources.string_2054);
                if (System.IO.File.Exists(strPDFDoc)) {
                    System.Diagnostics.Process.Start(AppResources.string_2086, strPDFDoc);
                }
                if (System.IO.Directory.Exists(strTargetPath)) {
                    System.Diagnostics.Process.Start(AppResources.string_2086, strTargetPath);
                }
            }
            catch (System.Exception ex) {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }
        
        /// <summary>
        /// Returns everything before the last string_1388 in strPath, or strPath unchanged when it
        /// has none. With separator S, "aSbSc" gives "aSb", and "aS" gives "a"; a null path throws,
        /// since nothing here catches.
        /// </summary>
        private string RemoveLastPathPart(string strPath) {
            string strParentPath;
            int intIndex = strPath.LastIndexOf(AppResources.string_1388);
            if ((intIndex != -1)) {
                strParentPath = strPath.Substring(0, intIndex);
            }
            else {
                strParentPath = strPath;
            }
            return strParentPath;
        }
        
        /// <summary>
        /// Decides whether the form may close: while exportThread is alive it warns and cancels the
        /// close, otherwise it asks for confirmation and on Yes ends matching processes before
        /// letting the close proceed.
        /// </summary>
        private void MainWindow_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e) {
            try {
                string strMessage;
                System.Windows.Forms.MessageBoxButtons messageBoxButtons;
                System.Windows.Forms.DialogResult dialogResult;
                try {
                    // The export thread is suspended while the warning is open and resumed after
                    // OK, then the close is cancelled; an exception in this block is swallowed and
                    // control falls through to the yes/no question.
                    if (((this.exportThread != null) 
                                && this.exportThread.IsAlive)) {
                        if ((this.exportThread != null)) this.exportThread.Suspend();
                        strMessage = AppResources.string_4928;
                        messageBoxButtons = System.Windows.Forms.MessageBoxButtons.OK;
                        System.Windows.Forms.DialogResult dr1 = System.Windows.Forms.MessageBox.Show(strMessage, this.appCaption, messageBoxButtons, System.Windows.Forms.MessageBoxIcon.Warning);
                        if ((this.exportThread != null)) this.exportThread.Resume();
                        e.Cancel = true;
                        return;
                    }
                }
                catch {
                }
                strMessage = AppResources.string_1235;
                messageBoxButtons = System.Windows.Forms.MessageBoxButtons.YesNo;
                dialogResult = System.Windows.Forms.MessageBox.Show(strMessage, this.appCaption, messageBoxButtons, System.Windows.Forms.MessageBoxIcon.Question);
                // Yes walks every running process and kills each whose lower-cased name contains
                // string_26, so that resource only matches when it is itself lower case; No
                // cancels the close.
                if ((dialogResult == System.Windows.Forms.DialogResult.Yes)) {
                    System.Diagnostics.Process[] oProc;
                    oProc = System.Diagnostics.Process.GetProcesses();
                    for (int i = 0; (i 
                                < oProc.Length); i++) {
                        System.Diagnostics.Process p = oProc[i];
                        string processName = p.ProcessName.ToLower();
                        if (processName.Contains(AppResources.string_26)) {
                            // If Kill throws, the outer catch ends the scan without visiting the
                            // rest, and since e.Cancel was not set the form still closes.
                            p.Kill();
                        }
                    }
                }
                else {
                    e.Cancel = true;
                }
            }
            catch {
            }
        }
    }
}
