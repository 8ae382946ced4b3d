/*
 * Reconfigures the main window whenever the conversion mode changes. It first hides or resets the
 * controls that only some modes use, then reads the picked index into exportMode. Depending on the
 * mode group, it shows either a path box with a suggested, time-stamped output file or folder, or
 * the account fields with mode-specific labels from StringResources. It writes its choices into
 * the fields exportMode, exportFormat, folderFound and accountFolderPath rather than returning
 * them. OnFormatChanged only records the format picker's index, and UpdateProgressLabel can be
 * called from any thread because it moves itself onto the UI thread before writing the count.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Embedded;


namespace DalveLia
{
    public partial class MainWindow : Form
    {
        private int selectedFormatIndex;

        /// <summary>
        /// Rebuilds the visible layout from scratch on every change of formatPicker. Because the
        /// shared reset at the top always runs first, each branch below only has to turn on what
        /// its mode needs, and anything a branch leaves untouched stays hidden.
        /// </summary>
        private void OnModeChanged(object sender, EventArgs e)
        {
            // Restores the default start button text; modes 22 to 24 may swap it for another text
            // further down.
            startButton.Text = StringResources.GetString(15193);

            // Hides the optional controls, clears the path box and unchecks useSourceCheckBox, so
            // nothing set for the previously chosen mode stays visible or filled in.
            messageLabel.Visible = false;
            codeTextBox.Visible = false;
            confirmLabel.Visible = false;
            confirmCheckBox.Visible = false;
            folderNameTextBox.Text = "";
            browseButton.Enabled = true;
            useSourceCheckBox.Checked = false;
            optionCheckBox.Visible = false;
            existingFolderCheckBox.Visible = false;
            advancedCheckBox.Visible = false;
            optionComboBox.Visible = false;
            advancedCheckBox.Enabled = false;
            optionComboBox.Enabled = false;
            // exportMode is the raw position in formatPicker, so every numeric case below depends
            // on the order of the picker's items; inserting or moving an item shifts which branch
            // a mode takes.
            exportMode = formatPicker.SelectedIndex;
            // Mode 0 produces a single output file chosen through outputFileDialog: only the path
            // row is shown and the suggested path starts on the desktop.
            if (exportMode == 0)
            {
                pathLabel.Visible = true;
                folderNameTextBox.Visible = true;
                browseButton.Visible = true;
                infoLabel.Visible = false;
                emailTextBox.Visible = false;
                detailLabel.Visible = false;
                accountBox.Visible = false;
                messageLabel.Visible = false;
                secondaryLabel.Visible = false;
                codeTextBox.Visible = false;
                portTextBox.Visible = false;
                useSourceCheckBox.Visible = false;
                formatLabel.Visible = false;
                folderPicker.Visible = false;
                folderPicker.Enabled = false;
                // Output Directory:
                folderNameTextBox.Text = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                // The dialog opens in the same desktop folder that the text box shows.
                outputFileDialog.InitialDirectory = folderNameTextBox.Text;
                // Output Filename:
                exportFormat = StringResources.GetString(3299);
                DateTime dtOutTime = DateTime.Now;
                // The suggested name is a fixed prefix plus the current time formatted with the
                // 1509 pattern, so each time the mode is picked a new name is suggested.
                string strOutDateTime = dtOutTime.ToString(StringResources.GetString(1509));
                string strOutFileName = StringResources.GetString(15208) + strOutDateTime;
                outputFileDialog.FileName = strOutFileName;
                outputFileDialog.Filter = StringResources.GetString(10588);
                // The box shows the full suggested path, made of the desktop folder, a separator,
                // the file name and an extension. With desktop D, time string T, prefix P and
                // extension E, it reads D + separator + P + T + E.
                folderNameTextBox.Text = folderNameTextBox.Text + StringResources.GetString(3056) + strOutFileName + StringResources.GetString(15227);
            }
            else
            {
                advancedCheckBox.Visible = false;
                optionComboBox.Visible = false;
                advancedCheckBox.Enabled = false;
                optionComboBox.Enabled = false;

                // Modes 19 to 28 take their input through the e-mail and account fields instead of
                // a path, so the path row is hidden and the account controls are shown further
                // down.
                if (exportMode == 19 || exportMode == 20 || exportMode == 21 || exportMode == 22 || exportMode == 23 || exportMode == 24 || exportMode == 25 || exportMode == 26 || exportMode == 27 || exportMode == 28)
                {
                    // Each account mode gets its own infoLabel text. Modes 22, 23 and 24 also
                    // retitle tabPage and optionsGroupBox and show the existing-folder and confirm
                    // controls.
                    if (exportMode == 19)
                        infoLabel.Text = StringResources.GetString(15236);
                    else
                        if (exportMode == 20)
                            infoLabel.Text = StringResources.GetString(6164);
                        else
                            if (exportMode == 21)
                                infoLabel.Text = StringResources.GetString(15285);
                            else
                                if (exportMode == 22)
                                {
                                    tabPage.Text = StringResources.GetString(15330);
                                    optionsGroupBox.Text = StringResources.GetString(15361);
                                    infoLabel.Text = StringResources.GetString(15410);
                                    existingFolderCheckBox.Visible = true;
                                    confirmCheckBox.Visible = true;
                                    confirmLabel.Visible = true;
                                    confirmLabel.Text = StringResources.GetString(15455);
                                    // The alternate start text is applied only if confirmCheckBox
                                    // is already checked when the mode changes; checking the box
                                    // later does not pass through this handler.
                                    if (confirmCheckBox.Checked)
                                        startButton.Text = StringResources.GetString(1250);
                                }
                                else
                                    if (exportMode == 23)
                                    {
                                        tabPage.Text = StringResources.GetString(15330);
                                        optionsGroupBox.Text = StringResources.GetString(15361);
                                        infoLabel.Text = StringResources.GetString(15589);
                                        existingFolderCheckBox.Visible = true;
                                        confirmCheckBox.Visible = true;
                                        confirmLabel.Visible = true;
                                        confirmLabel.Text = StringResources.GetString(4658);
                                        if (confirmCheckBox.Checked)
                                            startButton.Text = StringResources.GetString(1250);
                                    }
                                    else
                                        if (exportMode == 24)
                                        {
                                            tabPage.Text = StringResources.GetString(15330);
                                            optionsGroupBox.Text = StringResources.GetString(15361);
                                            infoLabel.Text = StringResources.GetString(15626);
                                            existingFolderCheckBox.Visible = true;
                                            confirmCheckBox.Visible = true;
                                            confirmLabel.Visible = true;
                                            confirmLabel.Text = StringResources.GetString(4658);
                                            if (confirmCheckBox.Checked)
                                                startButton.Text = StringResources.GetString(1250);
                                        }
                                        else
                                            if (exportMode == 25)
                                                infoLabel.Text = StringResources.GetString(15673);
                                            else
                                                if (exportMode == 26)
                                                    infoLabel.Text = StringResources.GetString(15726);
                                                else
                                                    if (exportMode == 27)
                                                        infoLabel.Text = StringResources.GetString(15771);
                                                    else
                                                        if (exportMode == 28)
                                                            infoLabel.Text = StringResources.GetString(15808);

                    // All account modes share the 3018 export format, the same one the
                    // folder-based modes use.
                    exportFormat = StringResources.GetString(3018);
                    useSourceCheckBox.Visible = false;
                    formatLabel.Visible = false;
                    folderPicker.Visible = false;
                    folderPicker.Enabled = false;
                    // optionCheckBox is offered for modes 19, 21 and 25 to 28, and hidden for 20
                    // and 22 to 24.
                    if (exportMode != 20 && exportMode != 22 && exportMode != 23 && exportMode != 24)
                        optionCheckBox.Visible = true;
                    else
                        optionCheckBox.Visible = false;

                    pathLabel.Visible = false;
                    folderNameTextBox.Visible = false;
                    browseButton.Visible = false;
                    infoLabel.Visible = true;
                    emailTextBox.Visible = true;
                    detailLabel.Visible = true;
                    accountBox.Visible = true;

                    DateTime dtTime = DateTime.Now;
                    string strDateTime = dtTime.ToString(StringResources.GetString(1509));
                    // The path box is hidden in account modes, yet it still receives a bare
                    // time-stamp string here instead of a full path.
                    folderNameTextBox.Text = strDateTime;

                    // Extra inputs depend on the mode. Mode 22 only enables the confirm box. Modes
                    // 23 and 24 add a message and codeTextBox. Mode 28 adds the message,
                    // codeTextBox, secondaryLabel and portTextBox. Every other account mode hides
                    // all four.
                    if (exportMode == 22)
                    {
                        confirmCheckBox.Enabled = true;
                    }
                    else
                        if (exportMode == 23 || exportMode == 24)
                        {
                            messageLabel.Visible = true;
                            messageLabel.Text = StringResources.GetString(15851);
                            codeTextBox.Visible = true;
                            secondaryLabel.Visible = false;
                            portTextBox.Visible = false;
                            confirmCheckBox.Enabled = true;
                        }
                        else
                            if (exportMode == 28)
                            {
                                messageLabel.Visible = true;
                                messageLabel.Text = StringResources.GetString(15878);
                                secondaryLabel.Visible = true;
                                codeTextBox.Visible = true;
                                portTextBox.Visible = true;
                            }
                            else
                            {
                                messageLabel.Visible = false;
                                secondaryLabel.Visible = false;
                                codeTextBox.Visible = false;
                                portTextBox.Visible = false;
                            }
                }
                else
                {
                    // Mode 14 repeats the single-file setup of mode 0 but uses its own dialog
                    // filter and file extension.
                    if (exportMode == 14)
                    {
                        pathLabel.Visible = true;
                        folderNameTextBox.Visible = true;
                        browseButton.Visible = true;
                        infoLabel.Visible = false;
                        emailTextBox.Visible = false;
                        detailLabel.Visible = false;
                        accountBox.Visible = false;
                        messageLabel.Visible = false;
                        secondaryLabel.Visible = false;
                        codeTextBox.Visible = false;
                        portTextBox.Visible = false;
                        useSourceCheckBox.Visible = false;
                        formatLabel.Visible = false;
                        folderPicker.Visible = false;
                        folderPicker.Enabled = false;
                        // Output Directory:
                        folderNameTextBox.Text = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                        outputFileDialog.InitialDirectory = folderNameTextBox.Text;
                        // Output Filename:
                        exportFormat = StringResources.GetString(3299);
                        DateTime dtOutTime = DateTime.Now;
                        string strOutDateTime = dtOutTime.ToString(StringResources.GetString(1509));
                        string strOutFileName = StringResources.GetString(15208) + strOutDateTime;
                        outputFileDialog.FileName = strOutFileName;
                        outputFileDialog.Filter = StringResources.GetString(15909);
                        folderNameTextBox.Text = folderNameTextBox.Text + StringResources.GetString(3056) + strOutFileName + StringResources.GetString(15940);
                    }
                    else
                    {
                        // The remaining modes write into an output folder. The format picker and
                        // path row are shown first, and the branches below narrow that down per
                        // mode.
                        formatLabel.Visible = true;
                        folderPicker.Visible = true;
                        folderPicker.Enabled = true;
                        pathLabel.Visible = true;
                        folderNameTextBox.Visible = true;
                        browseButton.Visible = true;
                        infoLabel.Visible = false;
                        emailTextBox.Visible = false;
                        detailLabel.Visible = false;
                        accountBox.Visible = false;
                        messageLabel.Visible = false;
                        secondaryLabel.Visible = false;
                        codeTextBox.Visible = false;
                        portTextBox.Visible = false;

                        // Mode 17 does not browse: it searches the roaming application data folder
                        // for an existing local account folder and uses that as the path.
                        if (exportMode == 17)
                        {
                            useSourceCheckBox.Visible = false;
                            folderFound = false;
                            browseButton.Visible = false;
                            formatLabel.Visible = false;
                            folderPicker.Visible = false;
                            folderPicker.Enabled = false;

                            // The search root is the ApplicationData folder with the 15949 suffix
                            // appended to it.
                            string strDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                            strDirectory += StringResources.GetString(15949);

                            // If the root is missing, the user is warned and the handler returns
                            // early. The browse button and format picker stay hidden, folderFound
                            // stays false, and the path box stays empty.
                            if (!Directory.Exists(strDirectory))
                            {
                                string strMessage = StringResources.GetString(3083);
                                MessageBoxButtons buttons2 = MessageBoxButtons.OK;
                                DialogResult result;
                                result = MessageBox.Show(strMessage, appCaption, buttons2, MessageBoxIcon.Exclamation);
                                return;
                            }

                            exportFormat = StringResources.GetString(3018);

                            var directory = new DirectoryInfo(strDirectory);
                            string myFile = string.Empty;
                            // The first subfolder whose name ends with the 15992 suffix wins. If
                            // several match, the enumeration order decides, and break stops the
                            // search at the first one.
                            foreach (DirectoryInfo f in directory.EnumerateDirectories())
                            {
                                if (f.Name.EndsWith(StringResources.GetString(15992)))
                                {
                                    myFile = f.FullName;
                                    break;
                                }
                            }

                            // An empty myFile means no folder matched.
                            if (myFile.Length > 0)
                            {
                                folderFound = true;

                                // Appends the 16009 suffix to the matched folder, then stores the
                                // result in accountFolderPath and shows it as the path.
                                myFile += StringResources.GetString(16009);
                                accountFolderPath = myFile;

                                folderNameTextBox.Text = accountFolderPath;
                            }
                            else
                            {
                                // When nothing matches, a warning is shown, folderFound stays
                                // false and the path box keeps its cleared text.
                                string strMessage = StringResources.GetString(16048);
                                MessageBoxButtons buttons2 = MessageBoxButtons.OK;
                                DialogResult result;
                                result = MessageBox.Show(strMessage, appCaption, buttons2, MessageBoxIcon.Exclamation);
                            }
                        }
                        else
                        {
                            // Modes 5, 12 and 15 have no format choice and no use-source option.
                            // All other folder modes offer both.
                            if (exportMode == 5 || exportMode == 12 || exportMode == 15 || exportMode == 17)
                            {
                                formatLabel.Visible = false;
                                folderPicker.Visible = false;
                                folderPicker.Enabled = false;
                                useSourceCheckBox.Visible = false;
                            }
                            else
                            {
                                formatLabel.Visible = true;
                                folderPicker.Visible = true;
                                folderPicker.Enabled = true;
                                useSourceCheckBox.Visible = true;
                            }

                            // Mode 16 keeps the format picker but drops the use-source option.
                            if (exportMode == 16)
                                useSourceCheckBox.Visible = false;

                            if (useSourceCheckBox.Checked)
                            {
                                // With use-source checked, the output goes next to the source: the
                                // text before the last backslash of strSourceDirectory. For
                                // example, C:\in\a.zip gives C:\in, and a path without a backslash
                                // is used whole. strSourceDirectory must not be null, because
                                // ToString is called on it.
                                int iLastSlash = strSourceDirectory.ToString().LastIndexOf('\\');

                                if (iLastSlash != -1)
                                {
                                    folderNameTextBox.Text = strSourceDirectory.Substring(0, iLastSlash);
                                }
                                else
                                    folderNameTextBox.Text = strSourceDirectory;

                                exportFormat = StringResources.GetString(3018);
                                // Browsing is disabled because the output folder follows the
                                // source path.
                                browseButton.Enabled = false;
                            }
                            else
                            {
                                // Otherwise the suggested folder is the desktop path plus the
                                // 16216 suffix plus the current time. This gives a new folder name
                                // each time the mode is picked, so earlier output is not reused.
                                DateTime dtTime = DateTime.Now;
                                string strDateTime = dtTime.ToString(StringResources.GetString(1509));
                                string UserProfile = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                                UserProfile += StringResources.GetString(16216) + strDateTime;
                                folderNameTextBox.Text = UserProfile;

                                exportFormat = StringResources.GetString(3018);
                            }
                        }
                    }
                }
            }

        }

        private void OnFormatChanged(object sender, EventArgs e)
        {
            // Only records the choice; SelectedIndex is -1 when nothing is selected in the picker.
            selectedFormatIndex = folderPicker.SelectedIndex;
        }

        /// <summary>
        /// Shows a count in progressLabel and may be called from a worker thread as well as from
        /// the UI thread.
        /// </summary>
        private void UpdateProgressLabel(int value)
        {
            // Any exception from setting the text or from Invoke, such as one raised after the
            // window's handle is gone, is swallowed, so reporting progress never ends the caller.
            try
            {
                // InvokeRequired is false only on the thread that created the label; only that
                // thread may set its Text.
                if (!progressLabel.InvokeRequired)
                {
                    // The label reads the 16237 prefix followed by the decimal count, for example
                    // the prefix then 42.
                    progressLabel.Text = StringResources.GetString(16237) + value.ToString();
                }
                else
                {
                    // Wraps this same method, so the repeated call runs on the UI thread and takes
                    // the first branch.
                    CountUpdateDelegate d
                        = new CountUpdateDelegate(UpdateProgressLabel);
                    object[] args = { value };
                    // Invoke blocks the calling thread until the UI thread has written the label,
                    // so updates appear in the order they were reported.
                    this.Invoke(d, args);
                }
            }
            catch
            {
            }
        }

    }
}
