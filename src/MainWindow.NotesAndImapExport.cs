/*
 * Exports the selected mbox files in one of two ways: into new Lotus Notes NSF databases built
 * from the local mail template through a Domino session, or into folders on an IMAP server through
 * the Chilkat, Aspose or MailBee client. Both export methods walk srcMboxFiles in step with
 * srcMboxSourceDirPath and work out a source root for each entry. They then prepare the target,
 * hand the file to ReadFolderStructure, and finish by writing summary lines with
 * WriteLogForGenerate, calling ResetUiState and showing a completion box. cancelRequested is
 * checked once per file, and the fields below hold the database or connection in use while
 * ReadFolderStructure runs. folderCreated is set by the Chilkat path and changes how later files
 * on the other IMAP paths name their folders.
 */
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
        /// <summary>
        /// Set to null before and after each NSF is filled in ExportToNotesDatabaseUsingLotus.
        /// </summary>
        private NotesDocument currentNotesDocument;
        /// <summary>
        /// Set for each mbox file to the destination folder, the file name and ".log", so folder
        /// C:\Out and file Inbox.mbox give C:\Out\Inbox.mbox.log.
        /// </summary>
        private string notesLogFilePath;
        /// <summary>
        /// When true at the end of either export, a second message box tells the user to look at
        /// the log file.
        /// </summary>
        private bool logHasEntries;
        /// <summary>
        /// When true, the MailBee path turns on its session log in basePath once the connection and
        /// login have succeeded.
        /// </summary>
        private bool imapLogEnabled;
        /// <summary>
        /// Passed unchanged to ReadFolderStructure by both IMAP branches of ExportMboxToIMAPPath.
        /// </summary>
        private Aspose.Email.Clients.Exchange.ExchangeFolderInfo exchangeFolder;
        /// <summary>
        /// The Chilkat connection for the current file. It is assigned only after both connect and
        /// login succeed, just before ReadFolderStructure.
        /// </summary>
        private Chilkat.Imap activeChilkatImap;
        /// <summary>
        /// The MailBee connection for the current file. It is assigned only after login and after
        /// the target folder has been found or created.
        /// </summary>
        private Imap activeMailBeeImap;
        /// <summary>
        /// The Aspose client for the current file. It is assigned after the target folder has been
        /// checked and, if needed, created.
        /// </summary>
        private ImapClient activeImapClient;

        #region " Private Members "

        /// <summary>
        /// This method export mbox files to NSF using Domino
        /// </summary>
        private void ExportToNotesDatabaseUsingLotus()
        {
            // Any exception not handled by the inner blocks ends up in the last catch, which shows
            // its message and resets the UI.
            try
            {
                string strSource = string.Empty;
                string strMsg = string.Empty;
                string notesversion = string.Empty;

                string message;
                
                try
                {
                    UpdateProgress(-1);

                    // Any failure while creating or initializing the session, or while reading the
                    // version, goes to the catch below, which returns before any file is touched.
                    this.notesSession = new NotesSessionClass();
                    this.notesSession.Initialize("");

                    // Get Lotus notes version
                    notesversion = this.notesSession.NotesVersion;
                    // Keeps the first three characters without dots or spaces to build the
                    // template name. For example, a version string starting "8.5" gives "85" and
                    // the template "mail85.ntf". A string shorter than three characters makes
                    // Substring throw, which also lands in the "not installed" catch.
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

                    // The user sees the install advice, the UI is reset, and the method returns
                    // with no NSF created.
                    DialogResult objResult = MainWindow.TopMostMessageBox.Show(message, this.appCaption, System.Windows.Forms.MessageBoxButtons.OK);
                    //Close the progress window
                    ResetUiState();
                    return;
                }
                // convert Mbox to NSF
                for (int i = 0; i < this.srcMboxFiles.Count; i++)
                {
                    try
                    {
                        // An empty entry in srcMboxSourceDirPath means the source root is taken
                        // from the file path itself.
                        this.strSourceDirectory = ((string)this.srcMboxSourceDirPath[i]);
                        int num = this.strSourceDirectory.Length;
                        if (this.strSourceDirectory.Length == 0)
                        {
                            // The search starts at index 3 so the drive colon at the start of the
                            // path is skipped. For "C:\Mail\Inbox.mbox" no later ":\" exists, so
                            // the root becomes the first three characters, "C:\". Any exception in
                            // this block is swallowed, and the loop goes on with whatever
                            // strSourceDirectory holds.
                            int iFirstDrvCDot = this.srcMboxFiles[i].ToString().IndexOf(":\\", 3);

                            if (iFirstDrvCDot != -1)
                            {
                                string strSourceRoot = this.srcMboxFiles[i].ToString().Substring(0, iFirstDrvCDot);

                                this.strSourceDirectory = (strSourceRoot);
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
                        // Cancellation is seen only between files. The break still leads to the
                        // completion message, in its "Task Completed." form.
                        if (this.cancelRequested)
                            break;

                        // For converting mailbox file to NSF
                        string message2 = string.Empty;
                        // Takes the text after the last backslash, so "C:\Mail\Inbox.mbox" gives
                        // "Inbox.mbox" and the NSF "<folder>\Inbox.mbox.nsf". Without a backslash
                        // the name stays empty.
                        int sf = this.srcMboxFiles[i].ToString().LastIndexOf("\\");
                        if (sf != -1)
                        {
                            message2 = this.srcMboxFiles[i].ToString().Substring(sf + 1);
                        }

                        // Create NSF
                        try
                        {
                            // Clears the previous file's database and document before the next NSF
                            // is created.
                            this.currentNotesDocument = null;
                            this.notesDatabase = null;
                            this.notesLogFilePath = this.folderNameTextBox.Text + @"\" + message2 + ".log";
                            string path = this.folderNameTextBox.Text + @"\" + message2 + ".nsf";
                            string templateName = "mail" + strSource + ".ntf";
                            // The template name comes from the version digits worked out above,
                            // and the new NSF is created from that template at path.
                            NotesDatabase objTemplateDatabase = this.notesSession.GetDatabase("", templateName, true);
                            this.notesDatabase = objTemplateDatabase.CreateFromTemplate("", path, true, 0);
                            // Gives reader access in the new database's ACL to the name passed
                            // here.
                            this.notesDatabase.GrantAccess("NotesUserName", ACLLEVEL.ACLLEVEL_READER);

                            // ReadFolderStructure is called with first argument 10 and no IMAP
                            // objects. It reads this mbox file while notesDatabase points at the
                            // new NSF.
                            ReadFolderStructure(10, null, "", srcMboxFiles[i].ToString(), message2, null, null, null, null, false, "", "");
                            // Drops the references to this file's database and template before the
                            // next iteration.
                            this.currentNotesDocument = null;
                            this.notesDatabase = null;
                            objTemplateDatabase = null;
                        }
                        catch
                        {
                            // This catch also covers failures inside ReadFolderStructure. The
                            // break skips all remaining files, but the completion message below is
                            // still shown.
                            MainWindow.TopMostMessageBox.Show("Unable to create new NSF file.", this.appCaption, System.Windows.Forms.MessageBoxButtons.OK);
                            break;
                        }
                    }
                    catch
                    {
                    }
                }

                // The session is released once, after every file is done or the loop has stopped.
                this.notesSession = null;
                if (!this.cancelRequested)
                {
                    message = "Task Completed Successfully. " + "\r\n\r\n";
                }
                else
                {
                    message = "Task Completed." + "\r\n\r\n";
                }
                // The destination text is trimmed for the message, but the untrimmed text is used
                // below to open the folder.
                string strDestination = this.folderNameTextBox.Text.Trim();
                message += "Destination path: " + strDestination;

                try
                {
                    // The summary goes into the conversion log. Any error while writing it is
                    // ignored, so the completion steps still run.
                    string strLogLine = "Destination path: " + this.folderNameTextBox.Text.Trim();
                    WriteLogForGenerate(strLogLine);
                    if (this.cancelRequested)
                    {
                        WriteLogForGenerate("Conversion stopped.");
                    }
                    else
                    {
                        WriteLogForGenerate("Conversion completed.");
                    }
                }
                catch
                {
                }

                // The destination text is read before ResetUiState and used after it to open the
                // folder.
                string userinput = this.folderNameTextBox.Text;
                ResetUiState();
                DialogResult objCompletedResult = MainWindow.TopMostMessageBox.Show(message, this.appCaption);

                if (this.logHasEntries)
                {
                    message = "Please check the log file for the conversion details.";
                    objCompletedResult = MainWindow.TopMostMessageBox.Show(message, this.appCaption);
                }

                // This is the shared ConversionLogFile.txt under basePath, not the per-file
                // notesLogFilePath. Explorer opens it only if it exists.
                string NotesSynchLogFilePath = this.basePath + @"\ConversionLogFile.txt";
                if (File.Exists(NotesSynchLogFilePath))
                {
                    Process.Start("explorer.exe", NotesSynchLogFilePath);
                }

                // The destination folder is opened in Explorer only if the path names an existing
                // directory.
                if (Directory.Exists(userinput))
                    System.Diagnostics.Process.Start("explorer.exe", userinput);
            }
            catch (Exception ex)
            {
                // Shows the raw exception message and resets the UI. No log lines are written on
                // this path.
                DialogResult objResult = MessageBox.Show(ex.Message);
                //Close the progress window
                ResetUiState();
            }
        }

        /// <summary>
        /// Export to IMAP or Google Path
        /// </summary>
        private void ExportMboxToIMAPPath()
        {
            // Any exception escaping the per-file handling below shows its message and resets the
            // UI.
            try
            {
                for (int i = 0; i < this.srcMboxFiles.Count; i++)
                {
                    try
                    {
                        // Works out the source root exactly as the Notes export does. Errors are
                        // swallowed.
                        this.strSourceDirectory = ((string)this.srcMboxSourceDirPath[i]);
                        int num = this.strSourceDirectory.Length;
                        if (this.strSourceDirectory.Length == 0)
                        {
                            int iFirstDrvCDot = this.srcMboxFiles[i].ToString().IndexOf(":\\", 3);
                            if (iFirstDrvCDot != -1)
                            {
                                string strSourceRoot = this.srcMboxFiles[i].ToString().Substring(0, iFirstDrvCDot);
                                this.strSourceDirectory = (strSourceRoot);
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

                    // An exception from any branch for this file shows its message, resets the UI
                    // and returns. The remaining files are skipped and no completion message
                    // appears.
                    try
                    {
                        //For Gmail default folder export
                        if (this.checkBoxForce.Checked)
                        {
                            // A new Chilkat object is created and unlocked for each file. A failed
                            // unlock, whether reported or thrown, shows an error and returns from
                            // the whole method.
                            Chilkat.Imap objImap;
                            try
                            {
                                objImap = new Chilkat.Imap();
                                bool bSuccess = objImap.UnlockComponent("CHILKAT_UNLOCK_CODE");
                                if ((!(bSuccess)))
                                {
                                    var argbuttons = MessageBoxButtons.OK;
                                    DialogResult objResult = System.Windows.Forms.MessageBox.Show("Chilkat component could not be unlocked. Please contact support to resolve this issue.", this.appCaption, argbuttons, System.Windows.Forms.MessageBoxIcon.Hand);
                                    return;
                                }
                            }
                            catch
                            {
                                var argbuttons = MessageBoxButtons.OK;
                                MessageBox.Show("Chilkat component could not be unlocked. Please contact support to resolve this issue.", this.appCaption, argbuttons, System.Windows.Forms.MessageBoxIcon.Hand);
                                return;
                            }
                            // Connects with SSL on, using the port and server fields.
                            objImap.Ssl = true;
                            objImap.Port = this.port;
                            bool bConnect = objImap.Connect(this.server);
                            // Starts as true, so a failed connect alone decides the failure branch
                            // below.
                            bool bLogin = true;
                            string strMailbox = string.Empty;
                            if ((bConnect))
                            {
                                bLogin = objImap.Login(this.email, this.password);
                                if ((bLogin))
                                {
                                    // Cancellation is checked only after login succeeds. The break
                                    // leaves the file loop and goes to the completion message.
                                    if (this.cancelRequested)
                                        break;

                                    string sFileName = string.Empty;
                                    int iFNIndex = srcMboxFiles[i].ToString().LastIndexOf('\\');
                                    if (iFNIndex != -1)
                                    {
                                        sFileName = srcMboxFiles[i].ToString().Substring(iFNIndex + 1);
                                    }
                                    strMailbox = this.folderNameTextBox.Text.ToString();

                                    try
                                    {
                                        // In mode 26 the text box name is used as it is. Other
                                        // modes add the file name, so "Archive" and "Inbox.mbox"
                                        // become "Archive/Inbox.mbox".
                                        if (this.exportMode != 26)
                                        {
                                            strMailbox = strMailbox + "/" + sFileName;
                                            bool bCreated = objImap.CreateMailbox(strMailbox);

                                            // If the nested folder can't be created, the code
                                            // tries "INBOX." plus the text box name. On success it
                                            // sets folderCreated and creates
                                            // "INBOX.Archive.Inbox.mbox" without checking the
                                            // result. If that fallback also fails, strMailbox is
                                            // left as "INBOX.Archive". Exceptions here are
                                            // ignored.
                                            if (!bCreated)
                                            {
                                                // create the mailbox below the root folder
                                                strMailbox = "INBOX." + this.folderNameTextBox.Text.ToString();
                                                bCreated = objImap.CreateMailbox(strMailbox);
                                                if (bCreated)
                                                {
                                                    SetStatusText(strMailbox);
                                                    // folderCreated stays true for the rest of the run,
                                                    // so later files on the Aspose and MailBee paths
                                                    // join names with "." instead of "/".
                                                    this.folderCreated = true;
                                                    strMailbox = strMailbox + "." + sFileName;
                                                    objImap.CreateMailbox(strMailbox);
                                                }
                                            }
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                            // Export goes ahead only when both connect and login succeeded.
                            if ((bConnect) & (bLogin))
                            {
                                // The connection is stored, and then ReadFolderStructure is called
                                // with first argument 21 and the Chilkat object as its Chilkat
                                // argument.
                                this.activeChilkatImap = objImap;
                                this.currentMboxFile = this.srcMboxFiles[i].ToString();

                                ReadFolderStructure(21, null, strMailbox, this.srcMboxFiles[i].ToString(), "", this.exchangeFolder, null, objImap, null, false, "", "");

                                try
                                {
                                    // Errors on disconnect are ignored, so the loop goes on to the
                                    // next file.
                                    objImap.Disconnect();
                                }
                                catch
                                {
                                }
                            }
                            else
                            {
                                // The failure text depends on exportMode. Modes 19 and 25 share
                                // one message, and modes other than 19, 21 and 25 through 28 get
                                // no box at all. In every case the UI is reset and the method
                                // returns, so remaining files are skipped.
                                var argbuttons1 = MessageBoxButtons.OK;

                                // Connection error information
                                if (this.exportMode == 19 || this.exportMode == 25)
                                {
                                    System.Windows.Forms.MessageBox.Show("Failed To Connect To Gmail Account. Please validate " +
                                                            "hostname, port, username, password credentials for Gmail account.",
                                                            this.appCaption,
                                                            argbuttons1,
                                                            System.Windows.Forms.MessageBoxIcon.Warning);
                                }
                                else if (this.exportMode == 21)
                                {
                                    DialogResult objResult = System.Windows.Forms.MessageBox.Show("Failed To Connect To Dominio IMAP Port. Please validate IMAP settings in Dominio and run this tool again.",
                                                 this.appCaption,
                                                 argbuttons1,
                                                 System.Windows.Forms.MessageBoxIcon.Warning);
                                }
                                else if ((this.exportMode == 26 || this.exportMode == 27) || this.exportMode == 28)
                                {
                                    DialogResult objResult = System.Windows.Forms.MessageBox.Show("Failed To Connect To Office 365 Port. Please validate " +
                                                            "hostname, port, username, password credentials for Microsoft Exchange account.",
                                                            this.appCaption,
                                                            argbuttons1,
                                                            System.Windows.Forms.MessageBoxIcon.Warning);
                                }
                                //Close the progress window
                                ResetUiState();
                                return;
                            }
                        }
                        else
                        {
                            string strMailbox = this.folderNameTextBox.Text.ToString();
                            ImapClient objImapClient = null;
                            Imap objMailBeeImap = new Imap();

                            // On these paths cancellation is checked before any connection is made
                            // for the file.
                            if (this.cancelRequested)
                                break;

                            string sFileName = string.Empty;
                            int iFNIndex = srcMboxFiles[i].ToString().LastIndexOf('\\');
                            if (iFNIndex != -1)
                            {
                                sFileName = srcMboxFiles[i].ToString().Substring(iFNIndex + 1);
                            }

                            //For other email clients
                            if (this.exportStatus == 0)
                            {
                                // The Aspose client takes server, port and credentials in its
                                // constructor, and its timeout is set to 400000 before any folder
                                // call.
                                objImapClient = new ImapClient(this.server, this.port, this.email, this.password);
                                //Set Timeout for IMAP connection
                                objImapClient.Timeout = 400000;
                                try
                                {
                                    // Outside mode 26 the separator depends on folderCreated. For
                                    // example, "Archive" and "Inbox.mbox" give
                                    // "Archive.Inbox.mbox" after a Chilkat fallback to INBOX, and
                                    // "Archive/Inbox.mbox" otherwise.
                                    if (this.exportMode != 26)
                                    {
                                        if (this.folderCreated)
                                            strMailbox = strMailbox + "." + sFileName;
                                        else
                                            strMailbox = (strMailbox + "/" + sFileName);
                                    }
                                    // The folder is created only when the server reports it
                                    // missing. An exception shows its message, resets the UI and
                                    // returns.
                                    if (!objImapClient.ExistFolder(strMailbox))
                                    {
                                        objImapClient.CreateFolder(strMailbox);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    MessageBox.Show(ex.Message);
                                    ResetUiState();
                                    return;
                                }
                                this.activeImapClient = objImapClient;
                            }
                            else
                            {
                                try
                                {
                                    // A new MailBee object is created for the connection,
                                    // replacing the one made above.
                                    objMailBeeImap = new Imap();

                                    // If connect or login returns false, no folder is prepared and
                                    // activeMailBeeImap is not updated, yet the code still goes on
                                    // to ReadFolderStructure.
                                    if ((objMailBeeImap.Connect(this.server, this.port)))
                                    {
                                        if ((objMailBeeImap.Login(this.email, this.password)))
                                        {
                                            if (this.exportMode != 26)
                                            {
                                                if (this.folderCreated)
                                                    strMailbox = strMailbox + "." + sFileName;
                                                else
                                                    strMailbox = (strMailbox + "/" + sFileName);
                                            }
                                            // Asks the server for folders matching strMailbox. An
                                            // empty collection is taken to mean the folder is
                                            // missing, so it is created.
                                            MailBee.ImapMail.FolderCollection objFldCol = objMailBeeImap.DownloadFolders(false, null, strMailbox);

                                            if (objFldCol.Count == 0)
                                            {
                                                objMailBeeImap.CreateFolder(strMailbox);
                                            }
                                            this.activeMailBeeImap = objMailBeeImap;

                                            try
                                            {
                                                // Logging starts only after login, so the connect
                                                // and login exchange is not recorded. The log is
                                                // capped at 5 * 1024 * 1024 = 5,242,880 bytes, and
                                                // setup errors are ignored.
                                                if (this.imapLogEnabled)
                                                {
                                                    objMailBeeImap.Log.Enabled = true;
                                                    objMailBeeImap.Log.Filename = this.basePath + @"\IMAPLog.log.html";
                                                    objMailBeeImap.Log.MaxSize = 5 * 1024 * 1024;
                                                }
                                            }
                                            catch
                                            {
                                            }
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    MessageBox.Show(ex.Message);
                                    ResetUiState();
                                    return;
                                }
                            }

                            this.currentMboxFile = this.srcMboxFiles[i].ToString();
                            // The same call with first argument 21 as the Chilkat path, except
                            // that the Aspose client (null on the MailBee path) and the MailBee
                            // object fill the other client arguments.
                            ReadFolderStructure(21, null, strMailbox, this.srcMboxFiles[i].ToString(), "", this.exchangeFolder, objImapClient, null, objMailBeeImap, false, "", "");

                            try
                            {
                                // Closes only the client chosen by exportStatus. Errors while
                                // closing are ignored.
                                if (this.exportStatus == 0)
                                {
                                    objImapClient.Dispose();
                                }
                                else
                                {
                                    objMailBeeImap.Disconnect();
                                }
                            }
                            catch
                            {
                            }
                        }

                    }
                    catch (Exception ex)
                    {
                        // Stops the whole export on the first unhandled error for a file.
                        MessageBox.Show(ex.Message);
                        //Close the progress window
                        ResetUiState();
                        return;
                    }

                }

                string message = string.Empty;
                if (!this.cancelRequested)
                {
                    message = "Task Completed Successfully. " + "\r\n\r\n";
                }
                else
                {
                    message = "Task Completed." + "\r\n\r\n";
                }

                string strDestination = this.folderNameTextBox.Text.Trim();
                // The destination hint depends on exportMode. Modes without a match get only the
                // status line.
                if (this.exportMode == 19)
                {
                    message += "Check Google Account to view your data archive in folder: " + strDestination;
                }
                else if (this.exportMode == 25)
                {
                    message += "Check Mailbox account to view your data archive in folder: " + strDestination;
                }
                else if (this.exportMode == 21)
                {
                    message += "Check Domino mailbox to view your data archive in folder: " + strDestination;
                }
                else if (this.exportMode == 26)
                {
                    message += "Check Office 365 Inbox to view your data archive in folder: " + strDestination;
                }
                else if (this.exportMode == 27)
                {
                    message += "Check Office 365 mailbox to view your data archive in folder: " + strDestination;
                }
                else if (this.exportMode == 28)
                {
                    message += "Check Exchange mailbox to view your data archive in folder: " + strDestination;
                }

                try
                {
                    string strLogLine = string.Empty;
                    // The log line follows the same exportMode cases. For any other mode an empty
                    // string is written.
                    if (this.exportMode == 19)
                    {
                        strLogLine = "Gmail destination folder: " + strDestination;
                    }
                    else if (this.exportMode == 25)
                    {
                        strLogLine = "Mailbox destination folder: " + strDestination;
                    }
                    else if (this.exportMode == 21)
                    {
                        strLogLine = "Domino destination folder: " + strDestination;
                    }
                    else if (this.exportMode == 26)
                    {
                        strLogLine = "Office 365 Inbox destination folder: " + strDestination;
                    }
                    else if (this.exportMode == 27)
                    {
                        strLogLine = "Office 365 destination folder: " + strDestination;
                    }
                    else if (this.exportMode == 28)
                    {
                        strLogLine = "Exchange destination folder: " + strDestination;
                    }
                    WriteLogForGenerate(strLogLine);
                    if (this.cancelRequested)
                    {
                        WriteLogForGenerate("Conversion stopped.");
                    }
                    else
                    {
                        WriteLogForGenerate("Conversion completed.");
                    }
                }
                catch
                {
                }

                // The UI is reset before the completion box is shown.
                ResetUiState();
                DialogResult objResult1 = MainWindow.TopMostMessageBox.Show(message, this.appCaption);

                if (this.logHasEntries)
                {
                    message = "Please check the log file for the migration details.";
                    objResult1 = MainWindow.TopMostMessageBox.Show(message, this.appCaption);
                }

                // Only the shared conversion log is opened. Unlike the Notes export, no
                // destination folder is opened, because the target is a server folder.
                string strLogFilePath = this.basePath + @"\ConversionLogFile.txt";
                if (File.Exists(strLogFilePath))
                {
                    Process.Start("explorer.exe", strLogFilePath);
                }
            }
            catch (Exception ex)
            {
                // Shows the raw exception message and resets the UI without writing summary log
                // lines.
                MessageBox.Show(ex.Message);
                //Close the progress window
                ResetUiState();
            }
        }
        #endregion
   }
}
