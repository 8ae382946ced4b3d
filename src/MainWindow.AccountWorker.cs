/*
 * Runs the account-connection and export steps of the main window. A background worker's DoWork
 * handler reads exportMode and sends control to an IMAP path, a Gmail path, or an EWS path shared
 * by Office 365 and Exchange Server, each of which fills the shared server, port, email and
 * password fields before starting the next stage. The file also handles choosing the output
 * location, resetting the format controls, building per-message file names from subject, sender
 * and date, and packing each converted mailbox folder into a .tgz archive before the final summary
 * and output folder are shown.
 */
namespace DalveLia
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    public partial class MainWindow : Form
    {
        /// <summary>
        /// Cleared to empty whenever a new output path is chosen in btnBrowse_Click or the controls
        /// are reset.
        /// </summary>
        private string strLastErrorMsg = string.Empty;
        /// <summary>
        /// Folder checked for a start.cmd script once CreateSingleUploadFile finishes; the script
        /// runs only if that file exists there.
        /// </summary>
        private string strLastOutputDirPath = string.Empty;
        /// <summary>
        /// Together with m_OutputToNSF, decides which format menu items CmbBoxItemList hides.
        /// </summary>
        private bool m_OutputFormatIMAP;
        private bool m_OutputToNSF;
        /// <summary>
        /// When set, a second notice about NSF cleanup and compacting is shown after the completion
        /// message.
        /// </summary>
        private bool m_OutputFormatExchange;

        /// <summary>
        /// Runs on the background worker thread. Mode groups: 19, 21, 25, 26, 27 and 28 use Gmail
        /// or IMAP depending on optionCheckBox; 20 and 22 use Office 365; 23 and 24 use Exchange
        /// Server. Any other mode does nothing.
        /// </summary>
        private void connectWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                if ((((this.exportMode == 0x13) || (this.exportMode == 0x15)) || ((this.exportMode == 0x19) || (this.exportMode == 0x1a))) || ((this.exportMode == 0x1b) || (this.exportMode == 0x1c)))
                {
                    // Unchecked runs the Gmail path; checked runs the IMAP path for the same mode.
                    if (!this.optionCheckBox.Checked)
                    {
                        this.GmailOption();
                    }
                    else
                    {
                        this.IMAPOption();
                    }
                }
                else if ((this.exportMode == 20) || (this.exportMode == 0x16))
                {
                    this.Office365Option();
                }
                else if ((this.exportMode == 0x17) || (this.exportMode == 0x18))
                {
                    this.ExchangeServerOption();
                }
            }
            catch (Exception exception)
            {
                // Any exception from the chosen path is shown with the app caption, and the UI is
                // then put back into its idle state.
                DialogResult result = MessageBox.Show(exception.Message, this.appCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.ResetUiState();
            }
        }

        /// <summary>
        /// Sets server and port from the mode, reads the credentials, then starts the export
        /// worker. Modes 19, 25 and 21 also set a domain suffix, which is appended to the typed
        /// address when the lower-cased, trimmed address does not already contain it. Modes 26 and
        /// 27 use a fixed server, and mode 28 takes the server and port from the text boxes.
        /// </summary>
        private void IMAPOption()
        {
            try
            {
                string domain = string.Empty;
                if ((this.exportMode == 19) || (this.exportMode == 25))
                {
                    domain = Embedded.StringResources.GetString(21346);
                    this.server = Embedded.StringResources.GetString(21367);
                    this.port = 993;
                }
                else if (this.exportMode == 21)
                {
                    domain = Embedded.StringResources.GetString(21396);
                    this.server = Embedded.StringResources.GetString(21417);
                    this.port = 993;
                }
                else if (this.exportMode == 26)
                {
                    this.server = Embedded.StringResources.GetString(21456);
                    this.port = 993;
                }
                else if (this.exportMode == 27)
                {
                    this.server = Embedded.StringResources.GetString(21513);
                    this.port = 993;
                }
                else if (this.exportMode == 28)
                {
                    this.server = this.codeTextBox.Text;
                    // If the port text does not parse as an integer, TryParse leaves port at 0.
                    int.TryParse(this.portTextBox.Text, out this.port);
                }
                this.email = this.emailTextBox.Text;
                this.password = this.accountBox.Text;
                if (!this.email.ToLower().Trim().Contains(domain))
                {
                    this.email = this.email + domain;
                }
                // Runs on the worker thread, so the checkbox change is marshalled to the UI thread
                // through Invoke. It completes before StartWorkerAsync is called.
                this.Invoke(new MethodInvoker(delegate { this.checkBoxForce.Checked = true; }));
                this.StartWorkerAsync();
            }
            catch
            {
                // Any failure only resets the UI; no message is shown on this path.
                this.ResetUiState();
            }
        }

        /// <summary>
        /// Creates an EWS client from server, email and password, with the busy indicator shown
        /// while it connects. If confirmCheckBox is checked, it only resolves contacts, bracketed
        /// by search steps 0 and 1, and returns without importing. Otherwise it loads mailbox info
        /// and starts the import: modes 20 and 23 use StartImport, and the other modes use
        /// StartImportAlternate.
        /// </summary>
        private void Office365Option()
        {
            try
            {
                this.SetBusyIndicator(true);
                this.email = this.emailTextBox.Text;
                this.password = this.accountBox.Text;
                this.Client = Aspose.Email.Clients.Exchange.WebService.EWSClient.GetEWSClient(this.server, this.email, this.password);
                // Hidden as soon as the client exists; the catch block hides it as well, so a
                // failed connection does not leave it showing.
                this.SetBusyIndicator(false);
                if (this.confirmCheckBox.Checked)
                {
                    this.ProcessSearchStep(0);
                    // An empty filter string is passed, and the resolved list is kept in
                    // arrMailExchange for the next step.
                    this.arrMailExchange = this.Client.ResolveContacts(string.Empty);
                    this.ProcessSearchStep(1);
                    return;
                }
                this.mailboxInfo = this.Client.GetMailboxInfo(this.email);
                // Both callers share this branch. Office 365 mode 20 and Exchange mode 23 take
                // StartImport, while modes 22 and 24 take the alternate import.
                if (this.exportMode == 20 || this.exportMode == 23)
                {
                    this.StartImport();
                }
                else
                {
                    this.StartImportAlternate();
                }
            }
            catch (Exception exception)
            {
                this.SetBusyIndicator(false);
                DialogResult result = MessageBox.Show(exception.Message, this.appCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.ResetUiState();
            }
        }

        /// <summary>
        /// Sets server from the trimmed text box first, because Office365Option reads this.server
        /// when it creates the EWS client.
        /// </summary>
        private void ExchangeServerOption()
        {
            this.server = this.codeTextBox.Text.Trim();
            this.Office365Option();
        }

        /// <summary>
        /// Can be called from any thread: off the UI thread it re-invokes itself on the UI thread
        /// and returns. It stops the export stopwatch and shows the elapsed time in hh:mm:ss. The
        /// format covers only the hours, minutes and seconds components, so days are not shown.
        /// </summary>
        private void ShowElapsed()
        {
            if (this.lblElapsedTime.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(this.ShowElapsed));
                return;
            }
            this.exportTimeWatch.Stop();
            this.lblElapsedTime.Text = this.exportTimeWatch.Elapsed.ToString(@"hh\:mm\:ss");
            this.lblElapsedTime.Visible = true;
        }

        /// <summary>
        /// Every mode except 0 and 14 picks a folder, and a new subfolder named "Gmail-" plus a
        /// 14-digit timestamp is created inside it at once. Mode 0 picks a single output file, and
        /// mode 14 picks an NSF file.
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            if ((this.exportMode != 0) && (this.exportMode != 14))
            {
                if (this.FolderBrowserDialog1.ShowDialog() == DialogResult.OK)
                {
                    string str = DateTime.Now.ToString(@"yyyyMMddHHmmss");
                    string path = this.FolderBrowserDialog1.SelectedPath + @"\Gmail-" + str;
                    // The folder exists on disk as soon as OK is pressed, before any export runs.
                    DirectoryInfo info = Directory.CreateDirectory(path);
                    this.folderNameTextBox.Text = path;
                    this.strLastErrorMsg = @"";
                }
            }
            else
            {
                if (this.exportMode == 0)
                {
                    string str2 = DateTime.Now.ToString(@"yyyyMMddHHmmss");
                    string str3 = @"Gmail-" + str2;
                    this.outputFileDialog.FileName = str3;
                    if (this.outputFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        this.folderNameTextBox.Text = this.outputFileDialog.FileName;
                        this.strLastErrorMsg = @"";
                        // Sets the dialog's file name back to the bare timestamped name, so the
                        // next time the dialog opens it proposes that name rather than the full
                        // path that was chosen.
                        this.outputFileDialog.FileName = str3;
                    }
                    return;
                }
                if (this.exportMode == 14)
                {
                    string str4 = DateTime.Now.ToString(@"yyyyMMddHHmmss");
                    string str5 = @"Gmail-" + str4;
                    this.outputFileDialog.FileName = str5;
                    // Only mode 14 sets this filter, and the dialog keeps it for later openings.
                    this.outputFileDialog.Filter = @"Gmail NSF Archive File (*.NSF)|*.NSF";
                    if (this.outputFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        this.folderNameTextBox.Text = this.outputFileDialog.FileName;
                        this.strLastErrorMsg = @"";
                    }
                }
            }
        }

        /// <summary>
        /// Resets the format, folder and upload pickers to their first entries and sets exportMode
        /// to 0. The default output becomes the Desktop plus "Gmail-" and a timestamp with an .eml
        /// extension. Any exception is swallowed, leaving the remaining steps undone, and the
        /// method still returns true.
        /// </summary>
        private bool CmbBoxItemList()
        {
            try
            {
                this.formatPicker.SelectedIndex = 0;
                this.selectedFormatIndex = 0;
                this.folderPicker.SelectedIndex = 0;
                this.cmbCloudUploadFormats.SelectedIndex = 0;
                this.exportMode = 0;
                this.folderPicker.Enabled = false;
                this.formatLabel.Visible = false;
                this.folderPicker.Visible = false;
                this.folderNameTextBox.Text = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                this.outputFileDialog.InitialDirectory = this.folderNameTextBox.Text;
                this.strLastErrorMsg = @"";
                string str = DateTime.Now.ToString(@"yyyyMMddHHmmss");
                string str2 = @"Gmail-" + str;
                this.outputFileDialog.FileName = str2;
                this.folderNameTextBox.Text = this.folderNameTextBox.Text + @"\" + str2 + @".eml";
                this.perFileFolderCheckBox.Visible = true;
                this.appendSuffixCheckBox.Visible = true;
                this.extraOptionControl.Visible = true;
                this.perFileFolderCheckBox.Enabled = true;
                this.appendSuffixCheckBox.Enabled = true;
                this.extraOptionControl.Enabled = true;
                // Without IMAP output, all 16 format menu items are hidden. With IMAP but not NSF,
                // only the seven items from RTF to WPDOC are hidden. With both IMAP and NSF set,
                // nothing is hidden here.
                if (!this.m_OutputFormatIMAP || this.m_OutputToNSF)
                {
                    if (!this.m_OutputFormatIMAP)
                    {
                        this.eMLToolStripMenuItem.Visible = false;
                        this.tXTToolStripMenuItem.Visible = false;
                        this.hTMLToolStripMenuItem.Visible = false;
                        this.MHTMLToolStripMenuItem.Visible = false;
                        this.pDFToolStripMenuItem.Visible = false;
                        this.wordDocToolStripMenuItem.Visible = false;
                        this.excelXLSXToolStripMenuItem.Visible = false;
                        this.CSVToolStripMenuItem.Visible = false;
                        this.JSONToolStripMenuItem.Visible = false;
                        this.RTFToolStripMenuItem.Visible = false;
                        this.vCFToolStripMenuItem.Visible = false;
                        this.iCSToolStripMenuItem.Visible = false;
                        this.tIFFToolStripMenuItem.Visible = false;
                        this.sTGToolStripMenuItem.Visible = false;
                        this.OFTToolStripMenuItem.Visible = false;
                        this.WPDOCToolStripMenuItem.Visible = false;
                    }
                }
                else
                {
                    this.RTFToolStripMenuItem.Visible = false;
                    this.vCFToolStripMenuItem.Visible = false;
                    this.iCSToolStripMenuItem.Visible = false;
                    this.tIFFToolStripMenuItem.Visible = false;
                    this.sTGToolStripMenuItem.Visible = false;
                    this.OFTToolStripMenuItem.Visible = false;
                    this.WPDOCToolStripMenuItem.Visible = false;
                }
                this.extraOptionControl.SelectedIndex = 0;
            }
            catch
            {
            }
            return true;
        }

        /// <summary>
        /// Builds a file name without an extension from the sanitized subject, the sanitized sender
        /// and the delivery date and time, ordered by selectedFormatIndex 0 to 9. Date parts are
        /// not zero-padded. For index 0, subject "Re: Plan" delivered on day 5 of month 3 gives
        /// "Re_ Plan_5_3_" followed by the year. Any index outside 0 to 9 returns an empty string.
        /// </summary>
        private string CreatePDFFileName(Aspose.Email.Mapi.MapiMessage objMessage, Aspose.Email.MailMessage objMailMessage, int imessagenumcount)
        {
            string str = string.Empty;
            string strHour = string.Empty;
            string strSubject = string.Empty;
            string strMinute = string.Empty;
            string strSender = string.Empty;
            string strSecond = string.Empty;
            string strDay = string.Empty;
            string strMonth = string.Empty;
            string strYear = string.Empty;
            try
            {
                // If reading the subject throws, for example because it is null, strSubject stays
                // empty and the name simply has an empty part.
                if (objMailMessage.Subject.ToString().Length > 0)
                {
                    strSubject = objMailMessage.Subject.ToString();
                    // These replacements turn characters that Windows file names do not allow,
                    // plus tab and newline, into underscores.
                    strSubject = strSubject.Replace(':', '_');
                    strSubject = strSubject.Replace('*', '_');
                    strSubject = strSubject.Replace('?', '_');
                    strSubject = strSubject.Replace('>', '_');
                    strSubject = strSubject.Replace('<', '_');
                    strSubject = strSubject.Replace('|', '_');
                    strSubject = strSubject.Replace('"', '_');
                    strSubject = strSubject.Replace('\\', '_');
                    strSubject = strSubject.Replace('/', '_');
                    strSubject = strSubject.Replace('\t', '_');
                    strSubject = strSubject.Replace('\n', '_');
                }
            }
            catch
            {
            }
            try
            {
                if (objMailMessage.From.ToString().Length > 0)
                {
                    strSender = objMailMessage.From.ToString();
                    strSender = strSender.Trim();
                    strSender = strSender.Replace(':', '_');
                    strSender = strSender.Replace('*', '_');
                    strSender = strSender.Replace('?', '_');
                    strSender = strSender.Replace('>', '_');
                    strSender = strSender.Replace('<', '_');
                    strSender = strSender.Replace('|', '_');
                    strSender = strSender.Replace('"', '_');
                    strSender = strSender.Replace('\\', '_');
                    strSender = strSender.Replace('/', '_');
                    strSender = strSender.Replace('\t', '_');
                    strSender = strSender.Replace('\n', '_');
                }
            }
            catch
            {
            }
            try
            {
                // Takes the date from the MAPI delivery time. If that throws, for instance because
                // objMessage is null, the catch block takes every part from the MailMessage date
                // instead.
                strDay = objMessage.DeliveryTime.Day.ToString();
                strMonth = objMessage.DeliveryTime.Month.ToString();
                strYear = objMessage.DeliveryTime.Year.ToString();
                strHour = objMessage.DeliveryTime.Hour.ToString();
                strMinute = objMessage.DeliveryTime.Minute.ToString();
                strSecond = objMessage.DeliveryTime.Second.ToString();
            }
            catch
            {
                strDay = objMailMessage.Date.Day.ToString();
                strMonth = objMailMessage.Date.Month.ToString();
                strYear = objMailMessage.Date.Year.ToString();
                strHour = objMailMessage.Date.Hour.ToString();
                strMinute = objMailMessage.Date.Minute.ToString();
                strSecond = objMailMessage.Date.Second.ToString();
            }
            if (this.selectedFormatIndex == 0)
            {
                str = strSubject + '_' + strDay + '_' + strMonth + '_' + strYear;
            }
            else if (this.selectedFormatIndex == 1)
            {
                str = strSender + '_' + strSubject + '_' + strYear + '_' + strMonth + '_' + strDay;
            }
            else if (this.selectedFormatIndex == 2)
            {
                str = strSender + '_' + strSubject + '_' + strDay + '_' + strMonth + '_' + strYear;
            }
            else if (this.selectedFormatIndex == 3)
            {
                str = strDay + '_' + strMonth + '_' + strYear + '_' + strSender + '_' + strSubject;
            }
            else if (this.selectedFormatIndex == 4)
            {
                str = strYear + '_' + strMonth + '_' + strDay + '_' + strHour + '_' + strMinute + '_' + strSecond + '_' + strSender + '_' + strSubject;
            }
            else if (this.selectedFormatIndex == 5)
            {
                // Hour and minute are joined with no separator, so 9:07 becomes "97" and 10:30
                // becomes "1030".
                str = strYear + '_' + strMonth + '_' + strDay + '_' + strHour + strMinute;
            }
            else if (this.selectedFormatIndex == 6)
            {
                str = strSender + '_' + strYear + '_' + strMonth + '_' + strDay + '_' + strHour + strMinute;
            }
            else if (this.selectedFormatIndex == 7)
            {
                str = strMonth + '_' + strDay + '_' + strYear + '_' + strSubject + '_' + strSender;
            }
            else if (this.selectedFormatIndex == 8)
            {
                str = strYear + '_' + strMonth + '_' + strDay + '_' + strSender + '_' + strSubject;
            }
            else if (this.selectedFormatIndex == 9)
            {
                // Index 9 uses only the running message number that the caller passes in.
                str = imessagenumcount.ToString();
            }
            return str;
        }

        /// <summary>
        /// For each source mailbox file, it makes a folder named after the file under the output
        /// path and fills it through ReadFolderStructure. It then packs that folder into a .tgz
        /// file beside it and deletes the folder once the archive is written. A failure in one file
        /// is shown in a message box, and the loop moves on to the next file. After the loop it
        /// writes the summary log, shows the elapsed time and the completion messages, runs
        /// start.cmd if present, and opens the output folder.
        /// </summary>
        private void CreateSingleUploadFile()
        {
            try
            {
                int length = this.strSourceDirectory.Length;
                string txt = string.Empty;
                int num2 = 0;
                while (num2 < this.srcMboxFiles.Count)
                {
                    try
                    {
                        // Cancellation is checked only at the start of each file; a file already
                        // being processed runs to the end.
                        if (this.cancelRequested)
                        {
                            break;
                        }
                        try
                        {
                            this.strSourceDirectory = this.srcMboxSourceDirPath[num2].ToString();

                            length = this.strSourceDirectory.Length;

                            // When no source folder is recorded for this file, it is taken from
                            // the file path up to the first backslash found from index 3 on.
                            // "C:\Mail\box.mbox" gives "C:\Mail", and "C:\box.mbox" gives the
                            // first three characters, "C:\".
                            if ((this.strSourceDirectory.Length == 0))
                            {
                                int num3 = this.srcMboxFiles[num2].ToString().IndexOf(@"\", 3);
                                if ((num3 != -1))
                                {
                                    string str2 = this.srcMboxFiles[num2].ToString().Substring(0, num3);
                                    this.strSourceDirectory = str2;
                                    length = this.strSourceDirectory.Length;
                                }
                                else
                                {
                                    this.strSourceDirectory = this.srcMboxFiles[num2].ToString().Substring(0, 3);
                                    length = this.strSourceDirectory.Length;
                                }
                            }
                        }
                        catch
                        {
                        }

                        string dirPath = string.Empty;
                        // dirPath becomes the file name with its extension, for example
                        // "box.mbox". If the path has no backslash, it stays empty and the output
                        // folder itself is used.
                        int num = this.srcMboxFiles[num2].ToString().LastIndexOf('\\');
                        if ((num != -1))
                        {
                            dirPath = this.srcMboxFiles[num2].ToString().Substring(num + 1);
                        }

                        string path = string.Empty;
                        path = this.folderNameTextBox.Text + @"\" + dirPath;
                        DirectoryInfo info = Directory.CreateDirectory(path);

                        // Mode 9 writes the converted messages into the new folder. This has to
                        // finish before the archive step, because AddDirRoot packs whatever that
                        // folder holds at that point.
                        ReadFolderStructure(9, null, path, this.srcMboxFiles[num2].ToString(), "", null, null, null, null, false, "", "");
                        try
                        {
                            // Status update -1 is sent before the archive is built, and -2 after
                            // it is written.
                            this.UpdateStatusText(-1);
                            var archiveFile = new Chilkat.Tar();

                            bool success = archiveFile.UnlockComponent("YOUR-CHILKAT-UNLOCK-CODE");
                            if ((success))
                            {
                                archiveFile.WriteFormat = "compressionLevel=7";

                                // The directory is added as the root, so the archive holds the
                                // folder itself together with its contents.
                                success = archiveFile.AddDirRoot(path);
                                if ((success))
                                {
                                    // Removes the text from the last dot onward, so "box.mbox"
                                    // becomes the archive "box.tgz" in the output folder.
                                    int num5 = dirPath.LastIndexOf('.');
                                    if (num5 != -1)
                                        dirPath = dirPath.Remove(num5, dirPath.Length - num5);

                                    string strTarDirectory = this.folderNameTextBox.Text + @"\" + dirPath + @".tgz";

                                    success = archiveFile.WriteTarGz(strTarDirectory);
                                    if ((success))
                                    {
                                        this.UpdateStatusText(-2);
                                        try
                                        {
                                            // The unpacked folder is removed only after WriteTarGz
                                            // reports success, so a failed write leaves the
                                            // converted files in place.
                                            Directory.Delete(path, true);
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex2)
                        {
                            // Any exception while building the archive is reported as a missing
                            // runtime prerequisite, and a download page is opened in the default
                            // browser.
                            DialogResult result = MessageBox.Show("Please install 'Microsoft Redistributable: Visual C++ 2012 Update 4' to get above feature");
                            Process process = Process.Start(new ProcessStartInfo("https://www.microsoft.com/en-US/download/details.aspx?id=30679"));
                        }
                    }
                    catch (Exception ex)
                    {
                        DialogResult result = MessageBox.Show(ex.Message);
                    }
                    num2++;
                }
                string msg;
                if (this.cancelRequested)
                {
                    msg = @"Conversion is completed.";
                }
                else
                {
                    msg = @"Conversion is completed.";
                }
                msg +=
                    "\n\nPress 'OK' button to open destination folder." + this.folderNameTextBox.Text.Trim();

                // The summary log location is the parent of the output path: the text up to its
                // last backslash.
                string path2 = this.folderNameTextBox.Text;

                int index = path2.LastIndexOf('\\');
                if ((index != -1))
                {
                    path2 = path2.Substring(0, index);
                }
                try
                {
                    this.WriteLogForGenerate(@"Summary Log is generated at " + path2);
                    if (this.cancelRequested)
                    {
                        this.WriteLogForGenerate(@"Archiving is still in progress. Please do not cancel.");
                    }
                    else
                    {
                        this.WriteLogForGenerate(@"Archiving is done. Please verify output at given paths.");
                    }
                }
                catch
                {
                }
                // Stops the stopwatch and shows the total time before the completion message box
                // blocks.
                this.ShowElapsed();
                TopMostMessageBox.Show(msg, this.appCaption);
                if ((this.m_OutputFormatExchange))
                {
                    msg = @"Your Gmail messages have been migrated to NSF format and migrated to an NSF file in the specified location. Cleanup and compacting of the file (to reduce file size) will be performed in the background and may take a minute or two to complete.";
                    TopMostMessageBox.Show(msg, this.appCaption);
                }
                // Looks for a start.cmd in the last output folder and runs it if the file exists.
                string str8 = Path.Combine(this.strLastOutputDirPath, "start.cmd");
                if (System.IO.File.Exists(str8))
                {
                    Process.Start(str8);
                }
                // Opening the folder path through Process.Start shows the output folder in the
                // shell.
                if (System.IO.Directory.Exists(this.folderNameTextBox.Text))
                {
                    Process.Start(this.folderNameTextBox.Text);
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }
    }
}
