/*
 * Keeps the form's scan and export displays, its account-to-target grid and its idle state in step
 * with work done on other threads. Each display method checks hostPanel.InvokeRequired and, off
 * the form's thread, calls itself again through Invoke with a matching delegate, so controls
 * change only on that thread while the caller waits. ProcessSearchStep fills mailboxAddresses and
 * the dicSender menu from arrMailExchange or a SearchMails pick, then pre-fills each grid row by
 * matching mailboxNameKeys against those addresses. OnAccountMenuItemClick lets the user override
 * a row. ResetUiState undoes a run's control and field changes by exportMode, and ApplyLicenses
 * sets up Aspose.Email and MailBee.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;

using Aspose.Email.Mapi;
using Aspose.Email;
using Embedded;

namespace DalveLia
{
    public partial class MainWindow : Form
    {
        private Aspose.Email.PersonalInfo.Contact[] arrMailExchange;
        private bool folderCreated;
        private string progressPrefix = string.Empty;
        private List<string> strSelected_S_FIDs = new List<string>();

        #region ThreadingDelegates
        /// <summary>
        /// Drives the scan display in stages chosen by _iParam. Any positive value also moves the
        /// progress bar, 0 starts a scan, 1 finishes it and fills the mapping grid, and -1 reports
        /// a cancel. Stage 0 must come before stage 1, because stage 1 adds rows and then addresses
        /// them by loop index, which only lines up with an empty grid. Every failure is swallowed,
        /// so a bad step leaves the display partly updated rather than throwing to the worker.
        /// </summary>
        private void ProcessSearchStep(int _iParam)
        {
            try
            {
                // InvokeRequired is false only on the thread that created hostPanel; from any
                // other thread the else branch re-runs this method there through Invoke.
                if (hostPanel.InvokeRequired == false)
                {


                    lblScanningProgress.Visible = true;
                    progressBar.Visible = true;
                    // Zero and negative stage codes leave the bar where it is. A value outside the
                    // bar's Minimum..Maximum makes the setter throw, and the outer catch then
                    // drops the rest of the step.
                    if (_iParam > 0)
                    {
                        progressBar.Value = _iParam;
                    }

                    try
                    {
                        if (_iParam == 0)
                        {
                            lblScanningProgress.Visible = true;
                            lblScanningProgress.Text = StringResources.GetString(16270);
                            btnScanMails.Enabled = false;
                            // Clearing the grid, mailboxAddresses and the dicSender menu here is
                            // what lets stage 1 add rows by index and rebuild the menu without
                            // duplicates.
                            dgvMBSelected.Rows.Clear();

                            mailboxAddresses.Clear();
                            dicSender.Items.Clear();
                            // Only the header text of the second grid column changes; for any
                            // other exportMode it keeps whatever it had.
                            if (exportMode == 22)
                            {
                                dgvMBSelected.Columns[1].HeaderText = StringResources.GetString(16325);
                            }
                            else if ((exportMode == 23 || exportMode == 24))
                            {
                                dgvMBSelected.Columns[1].HeaderText = StringResources.GetString(10813);
                            }
                        }

                        //No UserName
                        else if (_iParam == 1)
                        {
                            #region
                            List<string> alAcc = new List<string>();
                            List<string> alUserName = new List<string>();


                            // With 100 or more entries the user picks accounts in a SearchMails
                            // dialog instead of taking them all; below that the dialog is skipped.
                            if (arrMailExchange.Length >= 100)
                            {
                                SearchMails _searchmail = new SearchMails(arrMailExchange, exportMode);
                                // Caption and mode are set before ShowDialog so the dialog can use
                                // them; a failure here is ignored and the dialog still opens.
                                try
                                {
                                    _searchmail.strMessageBoxCaption = appCaption;
                                    _searchmail.iListViewSelectedIndex = exportMode;
                                }
                                catch { }

                                _searchmail.ShowDialog();
                                // Only an iButtonPressed of 2 takes the picks; any other result
                                // leaves mailboxAddresses empty, so the full-list fallback below
                                // runs.
                                if (_searchmail.iButtonPressed == 2)
                                {
                                    alUserName = _searchmail.strUserName;
                                    alAcc = _searchmail.strAccountsSelected;

                                    // The two lists are paired by index; if strAccountsSelected is
                                    // shorter, alAcc[j] throws and that name is skipped by the
                                    // catch.
                                    for (int j = 0; j < alUserName.Count; j++)
                                    {
                                        try
                                        {
                                            string t = Convert.ToString(alAcc[j]);

                                            string userName = alUserName[j];
                                            string strUser2 = userName + StringResources.GetString(16358) + t + StringResources.GetString(16363);
                                            mailboxAddresses.Add(strUser2);
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                            }

                            // The fallback runs when the list has fewer than 100 entries, when the
                            // dialog returned another button, or when no pick produced an entry.
                            if (mailboxAddresses.Count == 0)
                            {
                                for (int j = 0; j < arrMailExchange.Length; j++)
                                {
                                    try
                                    {
                                        // Only the first address of each entry is used; an entry
                                        // with no addresses, or one that is not a MailAddress,
                                        // throws and is skipped.
                                        var strEmailadress = ((MailAddress)arrMailExchange[j].EmailAddresses[0]).Address;
                                        var strWebAddr = strEmailadress;

                                        // Anything after the first comma is dropped, so an address
                                        // string a,b is taken as a.
                                        string[] file_name = strWebAddr.Split(',');

                                        // Each entry is DisplayName, resource 16358, the address,
                                        // then resource 16363; the matching below searches inside
                                        // this whole string.
                                        string strUser2 = arrMailExchange[j].DisplayName + StringResources.GetString(16358) + file_name[0] + StringResources.GetString(16363);
                                        mailboxAddresses.Add(strUser2);
                                    }
                                    catch
                                    {
                                    }
                                }
                            }

                            // Removing and re-inserting places tabPage at index 1, and selecting
                            // index 1 below brings it to the front.
                            mainTabs.TabPages.Remove(tabPage);
                            mainTabs.TabPages.Insert(1, tabPage);

                            lblScanningProgress.Visible = false;
                            lblScanningProgress.Text = "";
                            progressBar.Visible = false;

                            mainTabs.SelectedIndex = 1;
                            btnScanMails.Enabled = true;

                            // One row per entry in mailboxNameKeys. Column 0 holds the key, column
                            // 1 a default target text that the matching below may replace, and
                            // column 2 another default text.
                            for (int j = 0; j < mailboxNameKeys.Count; j++)
                            {
                                try
                                {
                                    dgvMBSelected.Rows.Add();

                                    // Rows[j] is the row just added only because stage 0 emptied
                                    // the grid.
                                    dgvMBSelected.Rows[j].Cells[0].Value = mailboxNameKeys[j];
                                    dgvMBSelected.Rows[j].Cells[1].Value = StringResources.GetString(3778);
                                    dgvMBSelected.Rows[j].Cells[2].Value = StringResources.GetString(10865);
                                }
                                catch
                                {
                                }

                            }
                            // Every address becomes an item in the dicSender menu, wired to
                            // OnAccountMenuItemClick so the user can reassign a row by hand.
                            ToolStripMenuItem Val = null;
                            for (int i = 0; i < mailboxAddresses.Count; i++)
                            {
                                try
                                {
                                    Val = (ToolStripMenuItem)dicSender.Items.Add(mailboxAddresses[i]);
                                    Val.Click += new System.EventHandler(this.OnAccountMenuItemClick);
                                }
                                catch
                                {
                                }

                            }

                            // Each key is tested against every address and column 1 takes the
                            // matching one; when several match, the last one in mailboxAddresses
                            // wins.
                            for (int j = 0; j < mailboxNameKeys.Count; j++)
                            {
                                try
                                {

                                    string strAcc_Value = mailboxNameKeys[j];
                                    for (int jj = 0; jj < mailboxAddresses.Count; jj++)
                                    {
                                        try
                                        {
                                            string strSenderVal = mailboxAddresses[jj];
                                            strAcc_Value = mailboxNameKeys[j];

                                            // Contains is case-sensitive; the IndexOf test below
                                            // catches the same text differing only in case.
                                            if (strSenderVal.Contains(strAcc_Value))
                                            {
                                                dgvMBSelected.Rows[j].Cells[1].Value = strSenderVal;
                                            }
                                            else if (strSenderVal.IndexOf(strAcc_Value, 0, StringComparison.OrdinalIgnoreCase) != -1)
                                            {
                                                dgvMBSelected.Rows[j].Cells[1].Value = strSenderVal;
                                            }
                                            else
                                            {
                                                // With no direct match, the key is cut at its first
                                                // '@' or, failing that, at its first '.', and the
                                                // shorter prefix is tested the same two ways. A key
                                                // name@domain is compared as name, and a key with
                                                // neither character is not retried.
                                                int ichr = strAcc_Value.IndexOf('@');
                                                if (ichr == -1)
                                                {
                                                    ichr = strAcc_Value.IndexOf('.');
                                                }

                                                if (ichr != -1)
                                                {
                                                    strAcc_Value = strAcc_Value.Substring(0, ichr);

                                                    if (strSenderVal.Contains(strAcc_Value))
                                                    {
                                                        dgvMBSelected.Rows[j].Cells[1].Value = strSenderVal;
                                                    }
                                                    else if (strSenderVal.IndexOf(strAcc_Value, 0, StringComparison.OrdinalIgnoreCase) != -1)
                                                    {
                                                        dgvMBSelected.Rows[j].Cells[1].Value = strSenderVal;
                                                    }
                                                }
                                            }
                                        }
                                        catch { }

                                    }
                                }
                                catch { }


                            }
                            #endregion
                        }
                        //cancel
                        else if (_iParam == -1)
                        {
                            // Only the label changes; the bar stays visible and the grid keeps
                            // whatever stage 0 or an earlier stage 1 left.
                            lblScanningProgress.Visible = true;
                            lblScanningProgress.Text = StringResources.GetString(16366);
                        }
                    }
                    catch
                    {
                    }
                }
                else
                {
                    // Invoke runs the delegate synchronously on the form's thread, so the worker
                    // blocks until this stage has finished; the argument array carries the one
                    // stage code.
                    ProcessSearchStepCallback newDelegate = new ProcessSearchStepCallback(ProcessSearchStep);
                    object[] oThreeValues = new object[1];
                    oThreeValues[0] = _iParam;
                    object result = this.Invoke(newDelegate, oThreeValues);

                }

            }
            catch
            {

            }

        }

        /// <summary>
        /// Shows or hides the status indicator and message label together. The text is written only
        /// when showing, so hiding keeps the old text until the next show.
        /// </summary>
        private void ShowStatusMessage(bool _blShow, string _strMessage)
        {
            try
            {
                if (hostPanel.InvokeRequired == false)
                {
                    if (_blShow)
                    {
                        statusIndicator.Visible = true;
                        statusMessageLabel.Visible = true;
                        statusMessageLabel.Text = _strMessage;
                    }
                    else
                    {
                        statusIndicator.Visible = false;
                        statusMessageLabel.Visible = false;
                    }
                }
                else
                {
                    // Both arguments are packed in the order of the ShowStatusMessageCallback
                    // signature before Invoke re-enters this method on the form's thread.
                    ShowStatusMessageCallback newDelegate = new ShowStatusMessageCallback(ShowStatusMessage);
                    object[] oValues = new object[2];
                    oValues[0] = _blShow;
                    oValues[1] = _strMessage;
                    object result = this.Invoke(newDelegate, oValues);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Shows progressLabel with the fixed busy text from resource 16455, or hides it; the text
        /// is never cleared on hide.
        /// </summary>
        private void SetBusyIndicator(bool _blBusy)
        {
            try
            {
                if (hostPanel.InvokeRequired == false)
                {
                    if (_blBusy)
                    {
                        progressLabel.Visible = true;
                        progressLabel.Text = StringResources.GetString(16455);
                    }
                    else
                    {
                        progressLabel.Visible = false;
                    }
                }
                else
                {
                    SetBusyIndicatorCallback newDelegate = new SetBusyIndicatorCallback(SetBusyIndicator);
                    object[] oValues = new object[1];
                    oValues[0] = _blBusy;
                    object result = this.Invoke(newDelegate, oValues);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reports export progress. The first block shows the bar and label and moves the bar for
        /// positive values; the second picks the label text from the same value. -1, 0 and 1 have
        /// their own texts, any other value except -2 is shown as a count, and -2 leaves the text
        /// as it was.
        /// </summary>
        private void UpdateProgress(int _iParam)
        {
            try
            {
                if (hostPanel.InvokeRequired == false)
                {


                    progressBar.Visible = true;
                    lblScanningProgress.Visible = true;
                    // Non-positive codes never reach the bar, so -1, 0 and -2 only change the
                    // label.
                    if (_iParam > 0)
                    {
                        progressBar.Value = _iParam;
                    }
                }
                else
                {
                    BatchTotalUpdater newDelegate = new BatchTotalUpdater(UpdateProgress);
                    object[] oThreeValues = new object[1];
                    oThreeValues[0] = _iParam;
                    object result = this.Invoke(newDelegate, oThreeValues);

                }

            }
            catch
            {

            }

            try
            {
                if (lblScanningProgress.InvokeRequired)
                {
                    BatchTotalUpdater newDelegate = new BatchTotalUpdater(UpdateProgress);
                    object[] oThreeValues = new object[1];
                    oThreeValues[0] = _iParam;
                    object result = this.Invoke(newDelegate, oThreeValues);
                }
                else if (_iParam == -1)
                {
                    lblScanningProgress.Visible = true;
                    lblScanningProgress.Text = StringResources.GetString(16570);
                }
                else if (_iParam == 0)
                {
                    lblScanningProgress.Visible = true;
                    lblScanningProgress.Text = StringResources.GetString(16629);
                }
                else if (_iParam == 1)
                {
                    lblScanningProgress.Visible = true;
                    string str = string.Empty;
                    str = str + progressPrefix + StringResources.GetString(16678) + _iParam.ToString() + StringResources.GetString(16685);
                    lblScanningProgress.Text = str;
                }
                else if (_iParam != -2)
                {
                    lblScanningProgress.Visible = true;
                    string str = string.Empty;
                    str = str + progressPrefix + StringResources.GetString(16678) + _iParam.ToString() + StringResources.GetString(16722);
                    lblScanningProgress.Text = str;
                }
            }
            catch
            {
            }

        }

        /// <summary>
        /// Reports phase and result codes for the export. -1 and -2 hide the bar with a message, -3
        /// shows a message with the bar untouched, and other values show the bar and move it when
        /// positive. The second block repeats the negative cases and adds texts for 0, 1 and larger
        /// counts.
        /// </summary>
        private void UpdateStatusText(int _iParam)
        {
            try
            {
                if (hostPanel.InvokeRequired == false)
                {
                    if (_iParam == -1)
                    {
                        lblScanningProgress.Visible = true;
                        lblScanningProgress.Text = StringResources.GetString(16761);
                        progressBar.Visible = false;
                    }
                    // Folder Not Support to CSV
                    else if (_iParam == -2)
                    {
                        lblScanningProgress.Visible = true;

                        // exportMode 18 gets its own wording for the -2 case; every other mode
                        // shares resource 16901.
                        if (exportMode == 18)
                            lblScanningProgress.Text = StringResources.GetString(16840);
                        else
                            lblScanningProgress.Text = StringResources.GetString(16901);

                        progressBar.Visible = false;
                    }
                    else if (_iParam == -3)
                    {
                        lblScanningProgress.Visible = true;
                        lblScanningProgress.Text = StringResources.GetString(16976);
                    }
                    else
                    {
                        progressBar.Visible = true;
                        lblScanningProgress.Visible = true;


                        if (_iParam > 0)
                        {
                            progressBar.Value = _iParam;

                        }

                    }
                }
                else
                {
                    TotalCountUpdater newDelegate = new TotalCountUpdater(UpdateStatusText);
                    object[] oThreeValues = new object[1];
                    oThreeValues[0] = _iParam;
                    this.Invoke(newDelegate, oThreeValues);
                }
            }
            catch
            {
            }

            try
            {
                if (lblScanningProgress.InvokeRequired)
                {
                    TotalCountUpdater newDelegate = new TotalCountUpdater(UpdateStatusText);
                    object[] oThreeValues = new object[1];
                    oThreeValues[0] = _iParam;
                    this.Invoke(newDelegate, oThreeValues);
                }
                else if (_iParam == -1)
                {
                    lblScanningProgress.Visible = true;
                    lblScanningProgress.Text = StringResources.GetString(16761);
                    progressBar.Visible = false;
                }
                else if (_iParam == -2)
                {
                    lblScanningProgress.Visible = true;

                    if (exportMode == 18)
                        lblScanningProgress.Text = StringResources.GetString(16840);
                    else
                        lblScanningProgress.Text = StringResources.GetString(16901);

                    progressBar.Visible = false;
                }
                else if (_iParam == -3)
                {
                    lblScanningProgress.Visible = true;
                    lblScanningProgress.Text = StringResources.GetString(16976);
                }
                else if (_iParam == 0)
                {
                    lblScanningProgress.Visible = true;
                    lblScanningProgress.Text = StringResources.GetString(16629);
                }
                else if (_iParam == 1)
                {
                    lblScanningProgress.Visible = true;
                    string str = string.Empty;
                    str = str + StringResources.GetString(17041) + StringResources.GetString(17088);
                    lblScanningProgress.Text = str;
                }
                else if (_iParam > 1)
                {
                    lblScanningProgress.Visible = true;

                    string str = string.Empty;
                    str = str + StringResources.GetString(17103) + _iParam.ToString() + StringResources.GetString(17152);
                    lblScanningProgress.Text = str;
                }
            }
            catch
            {
            }
        }
        #endregion

        /// <summary>
        /// Despite its name, writes the given text into folderNameTextBox from any thread, using
        /// the same Invoke pattern as the progress methods.
        /// </summary>
        private void SetStatusText(string _strParam)
        {
            try
            {
                if (hostPanel.InvokeRequired == false)
                {

                    folderNameTextBox.Text = _strParam;


                }
                else
                {
                    PathCallback newDelegate = new PathCallback(SetStatusText);
                    object[] oThreeValues = new object[1];
                    oThreeValues[0] = _strParam;
                    object result = this.Invoke(newDelegate,  oThreeValues);

                }

            }
            catch
            {

            }

        }


        #region MailBee
        /// <summary>
        /// Applies the licences of both mail libraries. Each sits in its own try, so a failure with
        /// the first never stops the second, and nothing is reported on failure.
        /// </summary>
        void ApplyLicenses()
        {
            try
            {
                // The Aspose licence is kept as Base64 in resource 17165. It is decoded, passed
                // through a UTF-8 string and back to bytes, and handed to SetLicense as a stream.
                // Invalid Base64 or a rejected licence throws and is swallowed.
                string txt = StringResources.GetString(17165);
                byte[] array = Convert.FromBase64String(txt);
                string value = Encoding.UTF8.GetString(array);
                byte[] byteArray = Encoding.UTF8.GetBytes(value);
                MemoryStream stream = new MemoryStream(byteArray);
                Aspose.Email.License license = new Aspose.Email.License();
                license.SetLicense(stream);
            }
            catch
            {
            }

            try
            {
                // MailBee takes its key as a plain string assigned to a global setting, read from
                // resource 19775.
                MailBee.Global.LicenseKey = StringResources.GetString(19775);
            }
            catch
            {
            }
        }
        #endregion//MailBee


        /// <summary>
        /// Returns the form to its idle state after a run. It drops the exportThread reference,
        /// clears cancelRequested and re-enables the start and format controls. It then shows or
        /// hides path and account controls for the current exportMode, and clears the folder path,
        /// folderCreated and strSelected_S_FIDs. Order matters: the 19 to 28 block runs after the
        /// folder-picker block and overrides it.
        /// </summary>
        void ResetUiState()
        {
            try
            {
                if (hostPanel.InvokeRequired == false)
                {
                    exportThread = null;
                    startButton.Enabled = true;
                    progressBar.Visible = false;
                    lblScanningProgress.Visible = false;
                    startButton.Text = StringResources.GetString(9056);
                    cancelRequested = false;
                    formatPicker.Enabled = true;

                    // In modes 22 to 24, a checked confirmCheckBox replaces the start text just
                    // set with resource 1250.
                    if (exportMode == 22 || exportMode == 23 || exportMode == 24)
                    {
                        if (confirmCheckBox.Checked)
                        {
                            startButton.Text = StringResources.GetString(1250);
                        }
                    }

                    // These modes hide the folder picker; every other mode shows and enables it,
                    // though modes 19 to 28 hide it again below.
                    if (exportMode == 0 || exportMode == 5 || exportMode == 12 || exportMode == 14 || exportMode == 15 || exportMode == 17 || exportMode == 18)
                    {
                        formatLabel.Visible = false;
                        folderPicker.Visible = false;
                        folderPicker.Enabled = false;
                    }
                    else
                    {
                        folderPicker.Visible = true;
                        formatLabel.Visible = true;
                        folderPicker.Enabled = true;
                    }

                    // For modes 19 to 28 the Client reference is dropped and exportFormat is reset
                    // to resource 3018. The path controls are hidden, and infoLabel, emailTextBox,
                    // detailLabel and accountBox are shown and enabled along with codeTextBox and
                    // portTextBox. Mode 20, which is not in the list above, has its picker first
                    // shown and then hidden here.
                    if (exportMode >= 19 && exportMode <= 28)
                    {
                        Client = null;
                        exportFormat = StringResources.GetString(3018);
                        formatLabel.Visible = false;
                        folderPicker.Visible = false;
                        folderPicker.Enabled = false;
                        pathLabel.Visible = false;
                        folderNameTextBox.Visible = false;
                        browseButton.Visible = false;
                        infoLabel.Visible = true;
                        emailTextBox.Visible = true;
                        detailLabel.Visible = true;
                        accountBox.Visible = true;
                        emailTextBox.Enabled = true;
                        accountBox.Enabled = true;
                        codeTextBox.Enabled = true;
                        portTextBox.Enabled = true;
                    }

                    // These lines run in every mode, so folderNameTextBox and browseButton are
                    // re-enabled even when the block above has hidden them.
                    folderNameTextBox.Enabled = true;
                    browseButton.Enabled = true;
                    folderNameTextBox.Text = "";
                    folderCreated = false;
                    strSelected_S_FIDs.Clear();
                }
                else
                {
                    // ResetUiState takes no arguments, so Invoke gets an empty array.
                    ResetAction newDelegate = new ResetAction(ResetUiState);
                    this.Invoke(newDelegate, new object[0]);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Handles a click on a dicSender menu item by writing into column 1 of the grid row whose
        /// index is in dicSender.Tag. The Tag must hold an int row index before the menu is used,
        /// or the cast or row lookup throws. The item whose text equals resource 19854 clears the
        /// cell instead of copying its own text.
        /// </summary>
        private void OnAccountMenuItemClick(object sender, System.EventArgs e)
        {
            if (!(sender is ToolStripItem))
            {
                return;
            }
            ToolStripItem currentMenuItem = (ToolStripItem)sender;
            if (currentMenuItem.Text == StringResources.GetString(19854))
            {
                dgvMBSelected.Rows[(int)dicSender.Tag].Cells[1].Value = "";
            }
            else
                dgvMBSelected.Rows[(int)dicSender.Tag].Cells[1].Value = currentMenuItem.Text;
        }


    }

}
