using System;
using System.Windows.Forms;
using MailBee.ImapMail;
using Aspose.Email.Clients.Imap;
using System.IO;
using System.Diagnostics;
using Domino;

namespace DalveLia
{
    public partial class MainWindow : System.Windows.Forms.Form
    {
        #region " Private Members "

        /// <summary>
        /// This method export mbox files to NSF using Domino
        /// </summary>
        private void ExportToNotesDatabaseUsingLotus()
        {
            try
            {
                string strSource = string.Empty;
                string strMsg = string.Empty;
                string notesversion = string.Empty;

                string message;
                
                try
                {
                    SetWindowState(-1);

                    this.ca1936b914bcb99b9b7a1b6e3010ca84b = new NotesSessionClass();
                    this.ca1936b914bcb99b9b7a1b6e3010ca84b.Initialize("");

                    // Get Lotus notes version
                    notesversion = this.ca1936b914bcb99b9b7a1b6e3010ca84b.NotesVersion;
                    notesversion = notesversion.Replace("Notes ReQuest/Response Library", "");
                    strSource = notesversion.Substring(0, 3);
                    if (strSource.Length > 0)
                    {
                        strSource = strSource.Replace(".", "");
                        strSource = strSource.Replace(" ", "");
                    }
                }
                catch
                {
                    message = "The Lotus notes has not been installed in your machine. " +
                    "\r\n\r\nPlease reinstall the Lotus notes and try again to convert the Google Takeout Mbox files to IBM Lotus Notes NSF." +
                    "\r\n\r\n" + "**Note: Please make sure the size of the Gmail mbox files does not exceed 15MB. " +
                    "It is recommended that user should create new label in Gmail account and move some of the mail messages in newly created label before downloading google takeout mbox files in batches.";

                    DialogResult objResult = MainWindow.TopMostMessageBox.Show(message, this.c79c6f5488d3f386abb45ceb876eda2dd, System.Windows.Forms.MessageBoxButtons.OK);
                    //Close the progress window
                    ProgressWindowEnd();
                    return;
                }
                // convert Mbox to NSF
                for (int i = 0; i < this.srcMboxFiles.Count; i++)
                {
                    try
                    {
                        this.strSourceDirectory = ((string)this.srcMboxSourceDirPath[i]);
                        int num = this.strSourceDirectory.Length;
                        if (this.strSourceDirectory.Length == 0)
                        {
                            int iFirstDrvCDot = this.srcMboxFiles[i].ToString().IndexOf(":\\", 3);

                            if (iFirstDrvCDot != -1)
                            {
                                string s99Left = this.srcMboxFiles[i].ToString().Substring(0, iFirstDrvCDot);

                                this.strSourceDirectory = (s99Left);
                                num = this.strSourceDirectory.Length;
                            }
                            else
                            {
                                this.strSourceDirectory = this.srcMboxFiles[i].ToString().Substring(0, 3);
                                num = this.strSourceDirectory.Length;
                            }
                        }
                    }
                    catch
                    {
                    }
                        
                    try
                    {
                        if (this.c858f053263d390146c42e23e2f51faf5)
                            break;

                        // For converting mailbox file to NSF
                        string message2 = string.Empty;
                        int sf = this.srcMboxFiles[i].ToString().LastIndexOf("\\");
                        if (sf != -1)
                        {
                            message2 = this.srcMboxFiles[i].ToString().Substring(sf + 1);
                        }

                        // Create NSF
                        try
                        {
                            this.c11844675dd60f9d49f0d54dbf92e4b6a = null;
                            this.c96bd9e01f115980267c715c320d8ba2d = null;
                            this.c32383d0947457599b80fe0d6603d695a = this.c973fc936eabd9fe5ccec7ff56fff878b.Text + @"\" + message2 + ".log";
                            string path = this.c973fc936eabd9fe5ccec7ff56fff878b.Text + @"\" + message2 + ".nsf";
                            string templateName = "mail" + strSource + ".ntf";
                            NotesDatabase objTemplateDatabase = this.ca1936b914bcb99b9b7a1b6e3010ca84b.GetDatabase("", templateName, true);
                            this.c96bd9e01f115980267c715c320d8ba2d = objTemplateDatabase.CreateFromTemplate("", path, true, 0);
                            this.c96bd9e01f115980267c715c320d8ba2d.GrantAccess("NotesUserName", ACLLEVEL.ACLLEVEL_READER);

                            ReadFolderStructure(10, null, "", srcMboxFiles[i].ToString(), message2, null, null, null, null, false, "", "");
                            this.c11844675dd60f9d49f0d54dbf92e4b6a = null;
                            this.c96bd9e01f115980267c715c320d8ba2d = null;
                            objTemplateDatabase = null;
                        }
                        catch
                        {
                            MainWindow.TopMostMessageBox.Show("Unable to create new NSF file.", this.c79c6f5488d3f386abb45ceb876eda2dd, System.Windows.Forms.MessageBoxButtons.OK);
                            break;
                        }
                    }
                    catch
                    {
                    }
                }

                this.ca1936b914bcb99b9b7a1b6e3010ca84b = null;
                if (!this.c858f053263d390146c42e23e2f51faf5)
                {
                    message = "Task Completed Successfully. " + "\r\n\r\n";
                }
                else
                {
                    message = "Task Completed." + "\r\n\r\n";
                }
                string strDestination = this.c973fc936eabd9fe5ccec7ff56fff878b.Text.Trim();
                message += "Destination path: " + strDestination;

                try
                {
                    string strLogLine = "Destination path: " + this.c973fc936eabd9fe5ccec7ff56fff878b.Text.Trim();
                    DoLog(strLogLine);
                    if (this.c858f053263d390146c42e23e2f51faf5)
                    {
                        DoLog("Conversion stopped.");
                    }
                    else
                    {
                        DoLog("Conversion completed.");
                    }
                }
                catch
                {
                }

                string userinput = this.c973fc936eabd9fe5ccec7ff56fff878b.Text;
                ProgressWindowEnd();
                DialogResult objCompletedResult = MainWindow.TopMostMessageBox.Show(message, this.c79c6f5488d3f386abb45ceb876eda2dd);

                if (this.c3719d296b73872718fe5e850980bcd9f)
                {
                    message = "Please check the log file for the conversion details.";
                    objCompletedResult = MainWindow.TopMostMessageBox.Show(message, this.c79c6f5488d3f386abb45ceb876eda2dd);
                }

                string NotesSynchLogFilePath = this.c428cd62952bb049f346bdfee494bb316 + @"\ConversionLogFile.txt";
                if (File.Exists(NotesSynchLogFilePath))
                {
                    Process.Start("explorer.exe", NotesSynchLogFilePath);
                }

                if (Directory.Exists(userinput))
                    System.Diagnostics.Process.Start("explorer.exe", userinput);
            }
            catch (Exception ex)
            {
                DialogResult objResult = MessageBox.Show(ex.Message);
                //Close the progress window
                ProgressWindowEnd();
            }
        }

        /// <summary>
        /// Export to IMAP or Google Path
        /// </summary>
        private void ExportMboxToIMAPPath()
        {
            try
            {
                for (int i = 0; i < this.srcMboxFiles.Count; i++)
                {
                    try
                    {
                        this.strSourceDirectory = ((string)this.srcMboxSourceDirPath[i]);
                        int num = this.strSourceDirectory.Length;
                        if (this.strSourceDirectory.Length == 0)
                        {
                            int iFirstDrvCDot = this.srcMboxFiles[i].ToString().IndexOf(":\\", 3);
                            if (iFirstDrvCDot != -1)
                            {
                                string s99Left = this.srcMboxFiles[i].ToString().Substring(0, iFirstDrvCDot);
                                this.strSourceDirectory = (s99Left);
                                num = this.strSourceDirectory.Length;
                            }
                            else
                            {
                                this.strSourceDirectory = this.srcMboxFiles[i].ToString().Substring(0, 3);
                                num = this.strSourceDirectory.Length;
                            }
                        }
                    }
                    catch
                    {
                    }

                    try
                    {
                        //For Gmail default folder export
                        if (this.c01ececab15e024542b6c3f63bca23dc8.Checked)
                        {
                            Chilkat.Imap objImap;
                            try
                            {
                                objImap = new Chilkat.Imap();
                                bool bSuccess = objImap.UnlockComponent("CHILKAT_UNLOCK_CODE");
                                if ((!(bSuccess)))
                                {
                                    var argbuttons = MessageBoxButtons.OK;
                                    DialogResult objResult = System.Windows.Forms.MessageBox.Show("Chilkat component could not be unlocked. Please contact support to resolve this issue.", this.c79c6f5488d3f386abb45ceb876eda2dd, argbuttons, System.Windows.Forms.MessageBoxIcon.Hand);
                                    return;
                                }
                            }
                            catch
                            {
                                var argbuttons = MessageBoxButtons.OK;
                                MessageBox.Show("Chilkat component could not be unlocked. Please contact support to resolve this issue.", this.c79c6f5488d3f386abb45ceb876eda2dd, argbuttons, System.Windows.Forms.MessageBoxIcon.Hand);
                                return;
                            }
                            objImap.Ssl = true;
                            objImap.Port = this.c89c1796be8134d9d56d242dacb54bf53;
                            bool bConnect = objImap.Connect(this.c2c31e9be49dd15346263f593100c20d6);
                            bool bLogin = true;
                            string strMailbox = string.Empty;
                            if ((bConnect))
                            {
                                bLogin = objImap.Login(this.c310e14c41685dee501ee6be74c5b2e2c, this.cdb4eae735b9821e75cee4db31760bc56);
                                if ((bLogin))
                                {
                                    if (this.c858f053263d390146c42e23e2f51faf5)
                                        break;

                                    string sFileName = string.Empty;
                                    int iFNIndex = srcMboxFiles[i].ToString().LastIndexOf('\\');
                                    if (iFNIndex != -1)
                                    {
                                        sFileName = srcMboxFiles[i].ToString().Substring(iFNIndex + 1);
                                    }
                                    strMailbox = this.c973fc936eabd9fe5ccec7ff56fff878b.Text.ToString();

                                    try
                                    {
                                        if (this.c57e4b33130b143877ed9165b2e002f2e != 26)
                                        {
                                            strMailbox = strMailbox + "/" + sFileName;
                                            bLogin = objImap.CreateMailbox(strMailbox);

                                            if (!bLogin)
                                            {
                                                // create the mailbox below the root folder
                                                strMailbox = "INBOX." + this.c973fc936eabd9fe5ccec7ff56fff878b.Text.ToString();
                                                bLogin = objImap.CreateMailbox(strMailbox);
                                                if (bLogin)
                                                {
                                                    SetRootMailboxPath(strMailbox);
                                                    this.cebc5fd6546b9c5beabc148a77e52654b = true;
                                                    strMailbox = strMailbox + "." + sFileName;
                                                    bLogin = objImap.CreateMailbox(strMailbox);
                                                }
                                            }
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                            if ((bConnect) & (bLogin))
                            {
                                this.c7c126ad8c858a674e599f318975c867f = objImap;
                                this.c535b2dde86f86c2241deb7cb186d4676 = this.srcMboxFiles[i].ToString();

                                ReadFolderStructure(21, null, strMailbox, this.srcMboxFiles[i].ToString(), "", this.c3475f2098614c6ee54fbc5f847e2b2c5, null, objImap, null, false, "", "");

                                try
                                {
                                    objImap.Disconnect();
                                }
                                catch
                                {
                                }
                            }
                            else
                            {
                                var argbuttons1 = MessageBoxButtons.OK;

                                // Connection error information
                                if (this.c57e4b33130b143877ed9165b2e002f2e == 19 || this.c57e4b33130b143877ed9165b2e002f2e == 25)
                                {
                                    System.Windows.Forms.MessageBox.Show("Failed To Connect To Gmail Account. Please validate " +
                                                            "hostname, port, username, password credentials for Gmail account.",
                                                            this.c79c6f5488d3f386abb45ceb876eda2dd,
                                                            argbuttons1,
                                                            System.Windows.Forms.MessageBoxIcon.Warning);
                                }
                                else if (this.c57e4b33130b143877ed9165b2e002f2e == 21)
                                {
                                    DialogResult objResult = System.Windows.Forms.MessageBox.Show("Failed To Connect To Dominio IMAP Port. Please validate IMAP settings in Dominio and run this tool again.",
                                                 this.c79c6f5488d3f386abb45ceb876eda2dd,
                                                 argbuttons1,
                                                 System.Windows.Forms.MessageBoxIcon.Warning);
                                }
                                else if ((this.c57e4b33130b143877ed9165b2e002f2e == 26 || this.c57e4b33130b143877ed9165b2e002f2e == 27) || this.c57e4b33130b143877ed9165b2e002f2e == 28)
                                {
                                    DialogResult objResult = System.Windows.Forms.MessageBox.Show("Failed To Connect To Office 365 Port. Please validate " +
                                                            "hostname, port, username, password credentials for Microsoft Exchange account.",
                                                            this.c79c6f5488d3f386abb45ceb876eda2dd,
                                                            argbuttons1,
                                                            System.Windows.Forms.MessageBoxIcon.Warning);
                                }
                                //Close the progress window
                                ProgressWindowEnd();
                                return;
                            }
                        }
                        else
                        {
                            string strMailbox = this.c973fc936eabd9fe5ccec7ff56fff878b.Text.ToString();
                            ImapClient objImapClient = null;
                            Imap objMailBeeImap = new Imap();

                            if (this.c858f053263d390146c42e23e2f51faf5)
                                break;

                            string sFileName = string.Empty;
                            int iFNIndex = srcMboxFiles[i].ToString().LastIndexOf('\\');
                            if (iFNIndex != -1)
                            {
                                sFileName = srcMboxFiles[i].ToString().Substring(iFNIndex + 1);
                            }

                            //For other email clients
                            if (this.cc74138185e9211f5295ab3cfec0d0f37 == 0)
                            {
                                objImapClient = new ImapClient(this.c2c31e9be49dd15346263f593100c20d6, this.c89c1796be8134d9d56d242dacb54bf53, this.c310e14c41685dee501ee6be74c5b2e2c, this.cdb4eae735b9821e75cee4db31760bc56);
                                //Set Timeout for IMAP connection
                                objImapClient.Timeout = 400000;
                                try
                                {
                                    if (this.c57e4b33130b143877ed9165b2e002f2e != 26)
                                    {
                                        if (this.cebc5fd6546b9c5beabc148a77e52654b)
                                            strMailbox = strMailbox + "." + sFileName;
                                        else
                                            strMailbox = (strMailbox + "/" + sFileName);
                                    }
                                    if (!objImapClient.ExistFolder(strMailbox))
                                    {
                                        objImapClient.CreateFolder(strMailbox);
                                    }
                                }
                                catch
                                {
                                }
                                this.ce2d30fbcf0f9ee0d9857e07445aac48b = objImapClient;
                            }
                            else
                            {
                                try
                                {
                                    objMailBeeImap = new Imap();

                                    if ((objMailBeeImap.Connect(this.c2c31e9be49dd15346263f593100c20d6, this.c89c1796be8134d9d56d242dacb54bf53)))
                                    {
                                        if ((objMailBeeImap.Login(this.c310e14c41685dee501ee6be74c5b2e2c, this.cdb4eae735b9821e75cee4db31760bc56)))
                                        {
                                            if (this.c57e4b33130b143877ed9165b2e002f2e != 26)
                                            {
                                                if (this.cebc5fd6546b9c5beabc148a77e52654b)
                                                    strMailbox = strMailbox + "." + sFileName;
                                                else
                                                    strMailbox = (strMailbox + "/" + sFileName);
                                            }
                                            MailBee.ImapMail.FolderCollection objFldCol = objMailBeeImap.DownloadFolders(false, null, strMailbox);

                                            if (objFldCol.Count == 0)
                                            {
                                                objMailBeeImap.CreateFolder(strMailbox);
                                            }
                                            this.c7d8156984431305400edd02a7f9cba94 = objMailBeeImap;

                                            try
                                            {
                                                if (this.ca5b9f6ce8223de8143c4cca84a152ac5)
                                                {
                                                    objMailBeeImap.Log.Enabled = true;
                                                    objMailBeeImap.Log.Filename = this.c428cd62952bb049f346bdfee494bb316 + @"\IMAPLog.log.html";
                                                    objMailBeeImap.Log.MaxSize = 5 * 1024 * 1024;
                                                }
                                            }
                                            catch
                                            {
                                            }
                                        }
                                    }
                                }
                                catch
                                {
                                }
                            }

                            this.c535b2dde86f86c2241deb7cb186d4676 = this.srcMboxFiles[i].ToString();
                            ReadFolderStructure(21, null, strMailbox, this.srcMboxFiles[i].ToString(), "", this.c3475f2098614c6ee54fbc5f847e2b2c5, objImapClient, null, objMailBeeImap, false, "", "");

                            try
                            {
                                if (this.cc74138185e9211f5295ab3cfec0d0f37 == 0)
                                {
                                    objImapClient.Dispose();
                                }
                                else
                                {
                                    bool flag18 = objMailBeeImap.Disconnect();
                                }
                            }
                            catch
                            {
                            }
                        }

                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                        //Close the progress window
                        ProgressWindowEnd();
                        return;
                    }

                }

                string message = string.Empty;
                if (!this.c858f053263d390146c42e23e2f51faf5)
                {
                    message = "Task Completed Successfully. " + "\r\n\r\n";
                }
                else
                {
                    message = "Task Completed." + "\r\n\r\n";
                }

                string strDestination = this.c973fc936eabd9fe5ccec7ff56fff878b.Text.Trim();
                if (this.c57e4b33130b143877ed9165b2e002f2e == 19)
                {
                    message += "Check Google Account to view your data archive in folder: " + strDestination;
                }
                else if (this.c57e4b33130b143877ed9165b2e002f2e == 25)
                {
                    message += "Check Mailbox account to view your data archive in folder: " + strDestination;
                }
                else if (this.c57e4b33130b143877ed9165b2e002f2e == 21)
                {
                    message += "Check Domino mailbox to view your data archive in folder: " + strDestination;
                }
                else if (this.c57e4b33130b143877ed9165b2e002f2e == 26)
                {
                    message += "Check Office 365 Inbox to view your data archive in folder: " + strDestination;
                }
                else if (this.c57e4b33130b143877ed9165b2e002f2e == 27)
                {
                    message += "Check Office 365 mailbox to view your data archive in folder: " + strDestination;
                }
                else if (this.c57e4b33130b143877ed9165b2e002f2e == 28)
                {
                    message += "Check Exchange mailbox to view your data archive in folder: " + strDestination;
                }

                try
                {
                    string strLogLine = string.Empty;
                    if (this.c57e4b33130b143877ed9165b2e002f2e == 19)
                    {
                        strLogLine = "Gmail destination folder: " + strDestination;
                    }
                    else if (this.c57e4b33130b143877ed9165b2e002f2e == 25)
                    {
                        strLogLine = "Mailbox destination folder: " + strDestination;
                    }
                    else if (this.c57e4b33130b143877ed9165b2e002f2e == 21)
                    {
                        strLogLine = "Domino destination folder: " + strDestination;
                    }
                    else if (this.c57e4b33130b143877ed9165b2e002f2e == 26)
                    {
                        strLogLine = "Office 365 Inbox destination folder: " + strDestination;
                    }
                    else if (this.c57e4b33130b143877ed9165b2e002f2e == 27)
                    {
                        strLogLine = "Office 365 destination folder: " + strDestination;
                    }
                    else if (this.c57e4b33130b143877ed9165b2e002f2e == 28)
                    {
                        strLogLine = "Exchange destination folder: " + strDestination;
                    }
                    DoLog(strLogLine);
                    if (this.c858f053263d390146c42e23e2f51faf5)
                    {
                        DoLog("Conversion stopped.");
                    }
                    else
                    {
                        DoLog("Conversion completed.");
                    }
                }
                catch
                {
                }

                ProgressWindowEnd();
                DialogResult objResult1 = MainWindow.TopMostMessageBox.Show(message, this.c79c6f5488d3f386abb45ceb876eda2dd);

                if (this.c3719d296b73872718fe5e850980bcd9f)
                {
                    message = "Please check the log file for the migration details.";
                    objResult1 = MainWindow.TopMostMessageBox.Show(message, this.c79c6f5488d3f386abb45ceb876eda2dd);
                }

                string strLogFilePath = this.c428cd62952bb049f346bdfee494bb316 + @"\ConversionLogFile.txt";
                if (File.Exists(strLogFilePath))
                {
                    Process.Start("explorer.exe", strLogFilePath);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                //Close the progress window
                ProgressWindowEnd();
            }
        }
        #endregion
   }
}
