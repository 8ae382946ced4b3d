namespace DalveLia {
    
    
    /// <summary>
    /// MainWindow
    /// </summary>
    public partial class MainWindow : System.Windows.Forms.Form {
        
        private void btnStart_DocX_Click() {
            try {
                try {
                    c6aabbec7de721f325ca1ec428c9cb1e0 = new SautinSoft.UseOffice();
                    c6aabbec7de721f325ca1ec428c9cb1e0.Serial = AppResources.string_1413;
                }
                catch {
                }
                int intReturn;
                try {
                    intReturn = c6aabbec7de721f325ca1ec428c9cb1e0.InitWord();
                    if ((intReturn == 4)) {
                        string strWordMessage = AppResources.string_1438;
                        MainWindow.TopMostMessageBox.Show(strWordMessage, c79c6f5488d3f386abb45ceb876eda2dd);
                        return;
                    }
                }
                catch {
                }
                int intLen = this.strSourceDirectory.Length;
                string strFolderPath = string.Empty;
                for (int i = 0; (i 
                            < this.srcMboxFiles.Count); i++) {
                    try {
                        if (this.c858f053263d390146c42e23e2f51faf5) {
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
                        if (this.c858f053263d390146c42e23e2f51faf5) {
                            break;
                        }
                        string strMBoxFileName = string.Empty;
                        int intPosOfSlash = srcMboxFiles[i].ToString().LastIndexOf('\\');
                        if ((intPosOfSlash != -1)) {
                            strMBoxFileName = srcMboxFiles[i].ToString().Substring((intPosOfSlash + 1));
                        }
                        // Create the mailbox folder.
                        string strMBoxDirPath = string.Empty;
                        strMBoxDirPath = (this.c973fc936eabd9fe5ccec7ff56fff878b.Text + (AppResources.string_1388 + strMBoxFileName));
                        System.IO.DirectoryInfo objDestFolder;
                        objDestFolder = System.IO.Directory.CreateDirectory(strMBoxDirPath);
                        this.ReadFolderStructure(8, null, strMBoxDirPath, srcMboxFiles[i].ToString(), "", null, null, null, null, false, "", "");
                    }
                    catch {
                    }
                }
                try {
                    this.c6aabbec7de721f325ca1ec428c9cb1e0.CloseWord();
                }
                catch {
                }
                // Show message when export process completed.
                string strMessage;
                if (this.c858f053263d390146c42e23e2f51faf5) strMessage = AppResources.string_3905; else strMessage = AppResources.string_1745;
                strMessage = (strMessage + (AppResources.string_3906 + this.c973fc936eabd9fe5ccec7ff56fff878b.Text.Trim()));
                try {
                    string strReportPath = (AppResources.string_3967 + this.c973fc936eabd9fe5ccec7ff56fff878b.Text.Trim());
                    this.GenerateReportFile(strReportPath);
                    if ((this.c858f053263d390146c42e23e2f51faf5 == true)) {
                        this.GenerateReportFile(AppResources.string_3161);
                    }
                    else {
                        this.GenerateReportFile(AppResources.string_1872);
                    }
                }
                catch {
                }
                string strTargetPath = this.c973fc936eabd9fe5ccec7ff56fff878b.Text;
                this.SaveSettings();
                MainWindow.TopMostMessageBox.Show(strMessage, c79c6f5488d3f386abb45ceb876eda2dd);
                if (this.c3719d296b73872718fe5e850980bcd9f) {
                    strMessage = AppResources.string_1566;
                    MainWindow.TopMostMessageBox.Show(strMessage, c79c6f5488d3f386abb45ceb876eda2dd);
                }
                string strPDFDoc = (this.c428cd62952bb049f346bdfee494bb316 + AppResources.string_2054);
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
        
        private void btnConvert_DocX_Click() {
            try {
                try {
                    c6aabbec7de721f325ca1ec428c9cb1e0 = new SautinSoft.UseOffice();
                    c6aabbec7de721f325ca1ec428c9cb1e0.Serial = AppResources.string_1413;
                }
                catch {
                }
                int intReturn;
                try {
                    intReturn = c6aabbec7de721f325ca1ec428c9cb1e0.InitWord();
                    if ((intReturn == 4)) {
                        string strWordMessage = AppResources.string_1438;
                        MainWindow.TopMostMessageBox.Show(strWordMessage, c79c6f5488d3f386abb45ceb876eda2dd);
                        return;
                    }
                }
                catch {
                }
                int intLen = this.strSourceDirectory.Length;
                string strFolderPath = string.Empty;
                for (int i = 0; (i 
                            < this.srcMboxFiles.Count); i++) {
                    try {
                        if (this.c858f053263d390146c42e23e2f51faf5) {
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
                        if (this.c858f053263d390146c42e23e2f51faf5) {
                            break;
                        }
                        string strMBoxFileName = string.Empty;
                        int intPosOfSlash = srcMboxFiles[i].ToString().LastIndexOf('\\');
                        if ((intPosOfSlash != -1)) {
                            strMBoxFileName = srcMboxFiles[i].ToString().Substring((intPosOfSlash + 1));
                        }
                        // Create the mailbox folder.
                        string strMBoxDirPath = string.Empty;
                        strMBoxDirPath = (this.c973fc936eabd9fe5ccec7ff56fff878b.Text + (AppResources.string_1388 + strMBoxFileName));
                        System.IO.DirectoryInfo objDestFolder;
                        objDestFolder = System.IO.Directory.CreateDirectory(strMBoxDirPath);
                        this.ReadFolderStructure(20, null, strMBoxDirPath, srcMboxFiles[i].ToString(), "", null, null, null, null, false, "", "");
                    }
                    catch {
                    }
                }
                try {
                    this.c6aabbec7de721f325ca1ec428c9cb1e0.CloseWord();
                }
                catch {
                }
                // Show message when export process completed.
                string strMessage;
                if (this.c858f053263d390146c42e23e2f51faf5) strMessage = AppResources.string_3905; else strMessage = AppResources.string_1745;
                strMessage = (strMessage + (AppResources.string_3906 + this.c973fc936eabd9fe5ccec7ff56fff878b.Text.Trim()));
                try {
                    string strReportPath = (AppResources.string_3967 + this.c973fc936eabd9fe5ccec7ff56fff878b.Text.Trim());
                    this.GenerateReportFile(strReportPath);
                    if ((this.c858f053263d390146c42e23e2f51faf5 == true)) {
                        this.GenerateReportFile(AppResources.string_3161);
                    }
                    else {
                        this.GenerateReportFile(AppResources.string_1872);
                    }
                }
                catch {
                }
                string strTargetPath = this.c973fc936eabd9fe5ccec7ff56fff878b.Text;
                this.SaveSettings();
                MainWindow.TopMostMessageBox.Show(strMessage, c79c6f5488d3f386abb45ceb876eda2dd);
                if (this.c3719d296b73872718fe5e850980bcd9f) {
                    strMessage = AppResources.string_1566;
                    MainWindow.TopMostMessageBox.Show(strMessage, c79c6f5488d3f386abb45ceb876eda2dd);
                }
                string strPDFDoc = (this.c428cd62952bb049f346bdfee494bb316 + AppResources.string_2054);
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
        
        private void btnConvert_Click() {
            try {
                int intLen = this.strSourceDirectory.Length;
                string strFolderPath = string.Empty;
                for (int i = 0; (i 
                            < this.srcMboxFiles.Count); i++) {
                    try {
                        if (this.c858f053263d390146c42e23e2f51faf5) {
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
                        if (this.c858f053263d390146c42e23e2f51faf5) {
                            break;
                        }
                        strFolderPath = string.Empty;
                        string strMBoxFileName = string.Empty;
                        int intPosOfSlash = srcMboxFiles[i].ToString().LastIndexOf('\\');
                        if ((intPosOfSlash != -1)) {
                            strMBoxFileName = srcMboxFiles[i].ToString().Substring((intPosOfSlash + 1));
                            strFolderPath = string.Concat(new object[] {
                                    this.c973fc936eabd9fe5ccec7ff56fff878b.Text,
                                    '\\',
                                    strMBoxFileName,
                                    AppResources.string_3290});
                            if ((System.IO.Directory.Exists(strFolderPath) == false)) {
                                // Create the mailbox folder.
                                System.IO.DirectoryInfo objDestFolder;
                                objDestFolder = System.IO.Directory.CreateDirectory(strFolderPath);
                                this.c498d262ab24a17a0649e2d77f0a415c5 = string.Concat(this.c973fc936eabd9fe5ccec7ff56fff878b.Text, '\\', strMBoxFileName);
                                if ((System.IO.File.Exists(this.c498d262ab24a17a0649e2d77f0a415c5) == false)) {
                                    if ((this.c87b8c00b5ab939734f482173045385bd != null)) {
                                        this.c87b8c00b5ab939734f482173045385bd.Dispose();
                                        this.c87b8c00b5ab939734f482173045385bd = null;
                                    }
                                    this.c87b8c00b5ab939734f482173045385bd = new Aspose.Email.Storage.Mbox.MboxrdStorageWriter(this.c498d262ab24a17a0649e2d77f0a415c5, false);
                                }
                            }
                        }
                        this.ReadFolderStructure(12, null, strFolderPath, srcMboxFiles[i].ToString(), "", null, null, null, null, false, "", "");
                    }
                    catch {
                    }
                }
                // Show message when export process completed.
                string strMessage;
                if (this.c858f053263d390146c42e23e2f51faf5) strMessage = AppResources.string_3905; else strMessage = AppResources.string_1745;
                strMessage = (strMessage + (AppResources.string_1164 + this.c973fc936eabd9fe5ccec7ff56fff878b.Text.Trim()));
                try {
                    string strReportPath = (AppResources.string_3967 + this.c973fc936eabd9fe5ccec7ff56fff878b.Text.Trim());
                    this.GenerateReportFile(strReportPath);
                    if ((this.c858f053263d390146c42e23e2f51faf5 == true)) {
                        this.GenerateReportFile(AppResources.string_3161);
                    }
                    else {
                        this.GenerateReportFile(AppResources.string_1872);
                    }
                }
                catch {
                }
                string strTargetPath = this.c973fc936eabd9fe5ccec7ff56fff878b.Text;
                this.SaveSettings();
                MainWindow.TopMostMessageBox.Show(strMessage, c79c6f5488d3f386abb45ceb876eda2dd);
                if (this.c3719d296b73872718fe5e850980bcd9f) {
                    strMessage = AppResources.string_1566;
                    MainWindow.TopMostMessageBox.Show(strMessage, c79c6f5488d3f386abb45ceb876eda2dd);
                }
                string strPDFDoc = (this.c428cd62952bb049f346bdfee494bb316 + AppResources.string_2054);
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
        
        private void btnMboxFile_Click() {
            try {
                int intLen = this.strSourceDirectory.Length;
                string strFolderPath = string.Empty;
                for (int i = 0; (i 
                            < this.srcMboxFiles.Count); i++) {
                    try {
                        if (this.c858f053263d390146c42e23e2f51faf5) {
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
                        if (this.c858f053263d390146c42e23e2f51faf5) {
                            break;
                        }
                        string strMBoxFileName = string.Empty;
                        int intPosOfSlash = srcMboxFiles[i].ToString().LastIndexOf('\\');
                        if ((intPosOfSlash != -1)) {
                            strMBoxFileName = srcMboxFiles[i].ToString().Substring((intPosOfSlash + 1));
                        }
                        // Create the mailbox folder.
                        string strMBoxDirPath = string.Empty;
                        strMBoxDirPath = (this.c973fc936eabd9fe5ccec7ff56fff878b.Text + (AppResources.string_1388 + strMBoxFileName));
                        System.IO.DirectoryInfo objDestFolder;
                        objDestFolder = System.IO.Directory.CreateDirectory(strMBoxDirPath);
                        this.ReadFolderStructure(4, null, strMBoxDirPath, srcMboxFiles[i].ToString(), "", null, null, null, null, false, "", "");
                    }
                    catch {
                    }
                }
                // Show message when export process completed.
                string strMessage;
                if (this.c858f053263d390146c42e23e2f51faf5) strMessage = AppResources.string_3905; else strMessage = AppResources.string_1745;
                strMessage = (strMessage + (AppResources.string_3906 + this.c973fc936eabd9fe5ccec7ff56fff878b.Text.Trim()));
                try {
                    string strReportPath = (AppResources.string_3967 + this.c973fc936eabd9fe5ccec7ff56fff878b.Text.Trim());
                    this.GenerateReportFile(strReportPath);
                    if ((this.c858f053263d390146c42e23e2f51faf5 == true)) {
                        this.GenerateReportFile(AppResources.string_3161);
                    }
                    else {
                        this.GenerateReportFile(AppResources.string_1872);
                    }
                }
                catch {
                }
                string strTargetPath = this.c973fc936eabd9fe5ccec7ff56fff878b.Text;
                this.SaveSettings();
                MainWindow.TopMostMessageBox.Show(strMessage, c79c6f5488d3f386abb45ceb876eda2dd);
                if (this.c3719d296b73872718fe5e850980bcd9f) {
                    strMessage = AppResources.string_1566;
                    MainWindow.TopMostMessageBox.Show(strMessage, c79c6f5488d3f386abb45ceb876eda2dd);
                }
                string strPDFDoc = (this.c428cd62952bb049f346bdfee494bb316 + AppResources.string_2054);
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
        
        private void btnConvertOnlyMBoxFile_Click() {
            try {
                int intLen = this.strSourceDirectory.Length;
                string strFolderPath = string.Empty;
                for (int i = 0; (i 
                            < this.srcMboxFiles.Count); i++) {
                    try {
                        if (this.c858f053263d390146c42e23e2f51faf5) {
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
                        if (this.c858f053263d390146c42e23e2f51faf5) {
                            break;
                        }
                        string strMBoxFileName = string.Empty;
                        int intPosOfSlash = srcMboxFiles[i].ToString().LastIndexOf('\\');
                        if ((intPosOfSlash != -1)) {
                            strMBoxFileName = srcMboxFiles[i].ToString().Substring((intPosOfSlash + 1));
                            this.cad11264bc4be16f9cd6dc45c61bd9f1d = strMBoxFileName;
                        }
                        // Create the mailbox folder.
                        string strMBoxDirPath = (this.c973fc936eabd9fe5ccec7ff56fff878b.Text + (AppResources.string_1388 + strMBoxFileName));
                        System.IO.DirectoryInfo objDestFolder;
                        objDestFolder = System.IO.Directory.CreateDirectory(strMBoxDirPath);
                        this.ReadFolderStructure(3, null, strMBoxDirPath, srcMboxFiles[i].ToString(), "", null, null, null, null, false, "", "");
                    }
                    catch {
                    }
                }
                // Show message when export process completed.
                string strMessage;
                if (this.c858f053263d390146c42e23e2f51faf5) strMessage = AppResources.string_3905; else strMessage = AppResources.string_1745;
                strMessage = (strMessage + (AppResources.string_3906 + this.c973fc936eabd9fe5ccec7ff56fff878b.Text.Trim()));
                try {
                    string strReportPath = (AppResources.string_3967 + this.c973fc936eabd9fe5ccec7ff56fff878b.Text.Trim());
                    this.GenerateReportFile(strReportPath);
                    if ((this.c858f053263d390146c42e23e2f51faf5 == true)) {
                        this.GenerateReportFile(AppResources.string_3161);
                    }
                    else {
                        this.GenerateReportFile(AppResources.string_1872);
                    }
                }
                catch {
                }
                string strTargetPath = this.c973fc936eabd9fe5ccec7ff56fff878b.Text;
                this.SaveSettings();
                MainWindow.TopMostMessageBox.Show(strMessage, c79c6f5488d3f386abb45ceb876eda2dd);
                if (this.c3719d296b73872718fe5e850980bcd9f) {
                    strMessage = AppResources.string_1566;
                    MainWindow.TopMostMessageBox.Show(strMessage, c79c6f5488d3f386abb45ceb876eda2dd);
                }
                string strPDFDoc = (this.c428cd62952bb049f346bdfee494bb316 + AppResources.string_2054);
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
        
        private void MainWindow_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e) {
            try {
                string strMessage;
                System.Windows.Forms.MessageBoxButtons messageBoxButtons;
                System.Windows.Forms.DialogResult dialogResult;
                try {
                    if (((this.c210a3dd3935270032ca41938f4f7b18e != null) 
                                && this.c210a3dd3935270032ca41938f4f7b18e.IsAlive)) {
                        if ((this.c210a3dd3935270032ca41938f4f7b18e != null)) this.c210a3dd3935270032ca41938f4f7b18e.Suspend();
                        strMessage = AppResources.string_4928;
                        messageBoxButtons = System.Windows.Forms.MessageBoxButtons.OK;
                        System.Windows.Forms.DialogResult dr1 = System.Windows.Forms.MessageBox.Show(strMessage, this.c79c6f5488d3f386abb45ceb876eda2dd, messageBoxButtons, System.Windows.Forms.MessageBoxIcon.Warning);
                        if ((this.c210a3dd3935270032ca41938f4f7b18e != null)) this.c210a3dd3935270032ca41938f4f7b18e.Resume();
                        e.Cancel = true;
                        return;
                    }
                }
                catch {
                }
                strMessage = AppResources.string_1235;
                messageBoxButtons = System.Windows.Forms.MessageBoxButtons.YesNo;
                dialogResult = System.Windows.Forms.MessageBox.Show(strMessage, this.c79c6f5488d3f386abb45ceb876eda2dd, messageBoxButtons, System.Windows.Forms.MessageBoxIcon.Question);
                if ((dialogResult == System.Windows.Forms.DialogResult.Yes)) {
                    System.Diagnostics.Process[] oProc;
                    oProc = System.Diagnostics.Process.GetProcesses();
                    for (int i = 0; (i 
                                < oProc.Length); i++) {
                        System.Diagnostics.Process p = oProc[i];
                        string pn = p.ProcessName.ToLower();
                        if (pn.Contains(AppResources.string_26)) {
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
