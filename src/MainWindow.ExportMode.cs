/*
 * Prepares the main form for one conversion mode. It first gathers the checked tree entries,
 * reduces them to distinct existing source files and to the file-name keys of those files, and
 * fills the shared source lists that later steps read. It then hides every mode-specific control,
 * sets the title, and enables only the controls for the chosen mode. Finally it proposes a default
 * output path: a timestamped file on the desktop, a timestamped folder, the folder above the
 * source, or a folder found under the roaming application data directory. exportMode and
 * exportFormat are left set for the rest of the form to use.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;
using Embedded;

namespace DalveLia
{
    public partial class MainWindow : Form
    {
        /// <summary>
        /// Returns false only when no tree entry is checked, after warning the user and sending the
        /// wizard back. Every other path returns true, including the mode 17 paths that only show a
        /// warning. The value is stored in exportMode and picks the branch below; a value with no
        /// case, such as 29, keeps the previous title and takes the final desktop-folder branch.
        /// </summary>
        private bool ApplyExportMode(int value)
        {
            // Filled by CollectCheckedFiles in step with the returned list. Entry i is read for
            // checked entry i, so it must hold at least as many items as checkedFiles, in the same
            // order.
            List<string> strdirectorypath = new List<string>();
            List<string> checkedFiles = CollectCheckedFiles(folderTree.Nodes, strdirectorypath);
            // With nothing checked, the shared source lists and all controls are left exactly as
            // the last successful call set them.
            if (checkedFiles.Count == 0)
            {
                string strPreviewMsg = StringResources.GetString(36609);
                var result = MessageBox.Show(strPreviewMsg, appCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // The wizard goes back to step 3 on the first tab so the user can check some
                // sources before trying again.
                currentStep = 3;
                mainTabs.SelectedIndex = 0;
                ChangeTab(currentStep);
                return false;
            }
            // These three lists are rebuilt from scratch on every call, so entries from an earlier
            // selection never carry over.
            mailboxNameKeys.Clear();
            srcMboxFiles.Clear();
            // srcMboxSourceDirPath is kept parallel to srcMboxFiles: each add below puts one item
            // in each list at the same index.
            srcMboxSourceDirPath.Clear();
            // Read later by the use-source branch, which cuts it back to its parent folder.
            strSourceDirectory = sourceNameBox.Text;
            // This assigns the same list object, not a copy, so ListSelectedPath and checkedFiles
            // stay one list.
            ListSelectedPath = checkedFiles;

            //select unique file paths
            for (int i = 0; i < ListSelectedPath.Count; i++)
            {
                // A checked entry can be a path inside a file, such as a folder in a mailbox.
                // Whole trailing segments are cut off one at a time until the rest names an
                // existing file.
                string File = ListSelectedPath[i];
                bool isdirpath = true;
                bool isFound = false;
                // For example, C:\a\box.mbox\Inbox\Sub is tried, then C:\a\box.mbox\Inbox, then
                // C:\a\box.mbox, and it stops there if that file exists. If no backslash remains,
                // the entry is skipped.
                while (isdirpath)
                {
                    if (System.IO.File.Exists(File))
                    {
                        isFound = true;
                        break;
                    }
                    else
                    {
                        // This index is separate from the one declared in the try block below.
                        // Each is scoped to its own block.
                        int indx1 = File.LastIndexOf('\\');
                        if (indx1 == -1)
                        {
                            isdirpath = false;
                            break;
                        }
                        File = File.Substring(0, indx1);
                    }
                }
                // Entries that never reach an existing file add nothing to srcMboxFiles or
                // mailboxNameKeys.
                if (isFound == true)
                {
                    //compare with the old list
                    bool isfound = false;
                    // The comparison is exact and case-sensitive. Two checked folders inside the
                    // same file give only one srcMboxFiles entry, and that entry keeps the
                    // directory path of the first of them.
                    for (int j = 0; j < srcMboxFiles.Count; j++)
                    {
                        if (File == srcMboxFiles[j].ToString())
                        {
                            isfound = true;
                            break;
                        }
                    }
                    if (isfound == false)
                    {
                        srcMboxFiles.Add(File);
                        // This uses index i of the checked list, not the index of the file that
                        // was found, so it pairs the new file with the directory path of the
                        // checked entry that led to it.
                        srcMboxSourceDirPath.Add(strdirectorypath[i].ToString());
                    }

                    // Any exception while reading the file name is swallowed. That source file
                    // stays in srcMboxFiles but may get no key.
                    try
                    {
                        string strFileName = string.Empty;
                        // Only the last path segment is used as a key. A path without a backslash
                        // adds no key.
                        int indx1 = File.LastIndexOf('\\');
                        if (indx1 != -1)
                        {
                            strFileName = File.Substring(indx1 + 1);
                            bool keyFound = false;
                            // A name is skipped when an existing key matches its start, ignoring
                            // case. With the key box.mbox already stored, Box.mbox.bak matches at
                            // index 0 and is not added. A shorter name such as box is still added,
                            // because its search cannot match a longer key.
                            for (int j = 0; j < mailboxNameKeys.Count; j++)
                            {
                                // Any exception from one key comparison is ignored, and the loop
                                // moves on to the next key.
                                try
                                {
                                    if (strFileName.IndexOf(mailboxNameKeys[j], 0, strFileName.Length, StringComparison.OrdinalIgnoreCase) == 0)
                                    {
                                        keyFound = true;
                                        break;
                                    }
                                }
                                catch
                                {
                                }
                            }
                            if (keyFound == false)
                            {
                                mailboxNameKeys.Add(strFileName);
                            }
                        }
                    }
                    catch
                    {

                    }
                }
            }
            //--------------------------------------------------------

            mainTabs.SelectedIndex = 0;
            // The start button caption is reset here. Modes 22 to 24 may replace it further down.
            startButton.Text = StringResources.GetString(1233);

            // Every mode-specific control is hidden or cleared before the mode is applied. The
            // branches below then show only what their mode needs, so nothing from a previously
            // chosen mode stays on screen.
            messageLabel.Visible = false;
            secondaryLabel.Visible = false;
            codeTextBox.Visible = false;
            portTextBox.Visible = false;
            confirmLabel.Visible = false;
            confirmCheckBox.Visible = false;

            folderNameTextBox.Text = "";
            browseButton.Enabled = true;
            // The use-source box is unchecked on every call, before the branch further down tests
            // it.
            useSourceCheckBox.Checked = false;
            optionCheckBox.Visible = false;
            existingFolderCheckBox.Visible = false;
            advancedCheckBox.Visible = false;
            optionComboBox.Visible = false;
            advancedCheckBox.Enabled = false;
            optionComboBox.Enabled = false;

            // exportMode is set only after the reset above, and only when at least one source was
            // checked.
            exportMode = value;
            // Only the title is set here. Mode 14 has no case and gets its title in its own branch
            // below.
            switch (exportMode)
            {
                case 0:
                    titleLabel.Text = StringResources.GetString(4099);
                    break;
                case 1:
                    titleLabel.Text = StringResources.GetString(6529);
                    break;
                case 2:
                    titleLabel.Text = StringResources.GetString(6536);
                    break;
                case 3:
                    titleLabel.Text = StringResources.GetString(6543);
                    break;
                case 4:
                    titleLabel.Text = StringResources.GetString(6552);
                    break;
                case 5:
                    titleLabel.Text = StringResources.GetString(6559);
                    break;
                case 6:
                    titleLabel.Text = StringResources.GetString(6568);
                    break;
                case 7:
                    titleLabel.Text = StringResources.GetString(6577);
                    break;
                case 8:
                    titleLabel.Text = StringResources.GetString(6584);
                    break;
                case 9:
                    titleLabel.Text = StringResources.GetString(6591);
                    break;
                case 10:
                    titleLabel.Text = StringResources.GetString(6598);
                    break;
                case 11:
                    titleLabel.Text = StringResources.GetString(6605);
                    break;
                case 12:
                    titleLabel.Text = StringResources.GetString(6640);
                    break;
                case 13:
                    titleLabel.Text = StringResources.GetString(6647);
                    break;
                case 15:
                    titleLabel.Text = StringResources.GetString(6677);
                    break;
                case 16:
                    titleLabel.Text = StringResources.GetString(6690);
                    break;
                case 17:
                    titleLabel.Text = StringResources.GetString(6705);
                    break;
                case 18:
                    titleLabel.Text = StringResources.GetString(6728);
                    break;
                case 19:
                    titleLabel.Text = StringResources.GetString(6771);
                    break;
                case 20:
                    titleLabel.Text = StringResources.GetString(6782);
                    break;
                case 21:
                    titleLabel.Text = StringResources.GetString(6805);
                    break;
                case 22:
                    titleLabel.Text = StringResources.GetString(6816);
                    break;
                case 23:
                    titleLabel.Text = StringResources.GetString(6837);
                    break;
                case 24:
                    titleLabel.Text = StringResources.GetString(6868);
                    break;
                case 25:
                    titleLabel.Text = StringResources.GetString(6913);
                    break;
                case 26:
                    titleLabel.Text = StringResources.GetString(36724);
                    break;
                case 27:
                    titleLabel.Text = StringResources.GetString(6947);
                    break;
                case 28:
                    titleLabel.Text = StringResources.GetString(6978);
                    break;
            }

            // Mode 0 proposes a single timestamped output file on the desktop, and it alone shows
            // the per-file, suffix and extra-option controls.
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

                // The desktop path is stored first so the file dialog opens there. The full
                // proposed file path is then built onto the same text.
                folderNameTextBox.Text = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                outputFileDialog.InitialDirectory = folderNameTextBox.Text;
                exportFormat = StringResources.GetString(3299);
                DateTime CurDate = DateTime.Now;
                string CurDateTime = CurDate.ToString(StringResources.GetString(1509));
                // The default name is a fixed prefix followed by the current time in the resource
                // format. The same name is used in the dialog and in the text box.
                string DefFilename = StringResources.GetString(15208) + CurDateTime;
                outputFileDialog.FileName = DefFilename;
                outputFileDialog.Filter = StringResources.GetString(10588);
                // Desktop path, separator, default name and suffix are joined into one full path.
                folderNameTextBox.Text = folderNameTextBox.Text + StringResources.GetString(3056) + DefFilename + StringResources.GetString(15227);

                perFileFolderCheckBox.Visible = true;
                appendSuffixCheckBox.Visible = true;
                extraOptionControl.Visible = true;
                perFileFolderCheckBox.Enabled = true;
                appendSuffixCheckBox.Enabled = true;
                extraOptionControl.Enabled = true;
            }
            else
            {
                // Modes other than 0 hide and disable the per-file options. advancedCheckBox and
                // optionComboBox were already turned off in the reset above and are cleared again
                // here.
                perFileFolderCheckBox.Visible = false;
                appendSuffixCheckBox.Visible = false;
                extraOptionControl.Visible = false;
                perFileFolderCheckBox.Enabled = false;
                appendSuffixCheckBox.Enabled = false;
                extraOptionControl.Enabled = false;
                advancedCheckBox.Visible = false;
                optionComboBox.Visible = false;
                advancedCheckBox.Enabled = false;
                optionComboBox.Enabled = false;

                // Modes 19 to 28 take account details instead of an output path. They hide the
                // path controls and show the email and account fields.
                if ((exportMode == 19) || (exportMode == 20) || (exportMode == 21) || (exportMode == 22) || (exportMode == 23) || (exportMode == 24) || (exportMode == 25) || (exportMode == 26) || (exportMode == 27) || (exportMode == 28))
                {
                    if ((exportMode == 19))
                    { infoLabel.Text = StringResources.GetString(15236); }
                    else if ((exportMode == 20))
                    { infoLabel.Text = StringResources.GetString(6164); }
                    else if ((exportMode == 21))
                    { infoLabel.Text = StringResources.GetString(15285); }
                    else if ((exportMode == 22))
                    {
                        // Modes 22, 23 and 24 rename the tab and the options group, and show the
                        // existing-folder box and the confirm box with its label.
                        tabPage.Text = StringResources.GetString(15330);
                        optionsGroupBox.Text = StringResources.GetString(15361);
                        infoLabel.Text = StringResources.GetString(15410);
                        existingFolderCheckBox.Visible = true;
                        confirmCheckBox.Visible = true;
                        confirmLabel.Visible = true;
                        confirmLabel.Text = StringResources.GetString(15455);
                        // The start caption changes only if the confirm box is already checked
                        // when the mode is applied. Nothing in this method checks that box.
                        if (confirmCheckBox.Checked)
                            startButton.Text = StringResources.GetString(1250);
                    }
                    else if ((exportMode == 23))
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
                    else if ((exportMode == 24))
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
                    else if ((exportMode == 25))
                    { infoLabel.Text = StringResources.GetString(15673); }
                    else if ((exportMode == 26))
                    { infoLabel.Text = StringResources.GetString(15726); }
                    else if ((exportMode == 27))
                    { infoLabel.Text = StringResources.GetString(15771); }
                    else if ((exportMode == 28))
                    { infoLabel.Text = StringResources.GetString(15808); }

                    // All account modes share this export format, whatever their own texts.
                    exportFormat = StringResources.GetString(3018);
                    useSourceCheckBox.Visible = false;
                    formatLabel.Visible = false;
                    folderPicker.Visible = false;
                    folderPicker.Enabled = false;

                    // The option check box is shown for modes 19, 21 and 25 to 28, and hidden for
                    // 20 and 22 to 24.
                    if ((exportMode == 20) || (exportMode == 22) || (exportMode == 23) || (exportMode == 24))
                        optionCheckBox.Visible = false;
                    else
                        optionCheckBox.Visible = true;

                    pathLabel.Visible = false;
                    folderNameTextBox.Visible = false;
                    browseButton.Visible = false;

                    infoLabel.Visible = true;
                    emailTextBox.Visible = true;
                    detailLabel.Visible = true;
                    accountBox.Visible = true;

                    // Only a timestamp goes into the text box here, without a desktop path, even
                    // though the box was hidden just above.
                    DateTime CurDate = DateTime.Now;
                    string CurDateTime = CurDate.ToString(StringResources.GetString(1509));
                    folderNameTextBox.Text = CurDateTime;

                    // Only modes 22 to 24 enable the confirm box. 23 and 24 also show the message
                    // label and the code box.
                    if (exportMode == 22)
                    {
                        confirmCheckBox.Enabled = true;
                    }
                    else if ((exportMode == 23) || (exportMode == 24))
                    {
                        messageLabel.Visible = true;
                        messageLabel.Text = StringResources.GetString(15851);
                        codeTextBox.Visible = true;
                        secondaryLabel.Visible = false;
                        portTextBox.Visible = false;
                        confirmCheckBox.Enabled = true;
                    }
                    else if (exportMode == 28)
                    {
                        // Mode 28 is the only mode that shows both the code box and the port box,
                        // together with the secondary label.
                        messageLabel.Visible = true;
                        messageLabel.Text = StringResources.GetString(15878);
                        secondaryLabel.Visible = true;
                        codeTextBox.Visible = true;
                        portTextBox.Visible = true;
                    }
                    else
                    {
                        // Modes 19 to 21 and 25 to 27 keep the message, code and port fields
                        // hidden, as the reset left them.
                        messageLabel.Visible = false;
                        secondaryLabel.Visible = false;
                        codeTextBox.Visible = false;
                        portTextBox.Visible = false;
                    }
                }
                else if (exportMode == 14)
                {
                    // The switch above has no case 14, so the title for this mode is set here.
                    titleLabel.Text = StringResources.GetString(6654);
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

                    // This builds the same timestamped desktop file path as mode 0, but with its
                    // own filter and suffix, and without the per-file options.
                    folderNameTextBox.Text = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                    outputFileDialog.InitialDirectory = folderNameTextBox.Text;
                    exportFormat = StringResources.GetString(3299);
                    DateTime CurDate = DateTime.Now;
                    string CurDateTime = CurDate.ToString(StringResources.GetString(1509));
                    string DefFilename = StringResources.GetString(15208) + CurDateTime;
                    outputFileDialog.FileName = DefFilename;
                    outputFileDialog.Filter = StringResources.GetString(15909);
                    folderNameTextBox.Text = folderNameTextBox.Text + StringResources.GetString(3056) + DefFilename + StringResources.GetString(15940);
                }
                else
                {
                    // The remaining modes write to a folder. The folder picker is shown first, and
                    // modes 5, 12, 15 and 17 hide it again further down.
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

                    // Mode 17 takes its output folder from the roaming application data directory
                    // instead of from the user. It hides the browse button, so that folder cannot
                    // be changed here.
                    if (exportMode == 17)
                    {
                        titleLabel.Text = StringResources.GetString(6705);
                        useSourceCheckBox.Visible = false;
                        // folderFound becomes true only if a matching subfolder is found below.
                        // Each early return leaves it false.
                        folderFound = false;
                        browseButton.Visible = false;
                        formatLabel.Visible = false;
                        folderPicker.Visible = false;
                        folderPicker.Enabled = false;

                        string strAppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                        strAppDataPath += StringResources.GetString(15949);
                        if (!Directory.Exists(strAppDataPath))
                        {
                            string strMsg = StringResources.GetString(3083);
                            var result = MessageBox.Show(strMsg, appCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            // If the base folder is missing, the method still returns true after
                            // the warning. In that case exportFormat has not been set by this
                            // call.
                            return true;
                        }
                        exportFormat = StringResources.GetString(3018);

                        DirectoryInfo appDataDir = new DirectoryInfo(strAppDataPath);
                        string strAccountPath = string.Empty;
                        // The first subdirectory whose name ends with the resource suffix is
                        // taken, in the order the file system lists them. Other matching folders
                        // are ignored.
                        foreach (DirectoryInfo subDir in appDataDir.EnumerateDirectories())
                        {
                            if (subDir.Name.EndsWith(StringResources.GetString(15992)))
                            {
                                strAccountPath = subDir.FullName;
                                break;
                            }
                        }

                        if (strAccountPath.Length > 0)
                        {
                            folderFound = true;
                            // A fixed sub-path is added to the found folder. The result is kept
                            // both in accountFolderPath and in the path box.
                            strAccountPath += StringResources.GetString(16009);
                            accountFolderPath = strAccountPath;
                            folderNameTextBox.Text = accountFolderPath;
                        }
                        else
                        {
                            string strMsg = StringResources.GetString(16048);
                            var result = MessageBox.Show(strMsg, appCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return true;
                        }
                    }
                    else
                    {
                        // Modes 5, 12 and 15 hide the format picker and the use-source box. Mode
                        // 17 never reaches this test, because it has its own branch above.
                        if ((exportMode == 5) || (exportMode == 12) || (exportMode == 15) || (exportMode == 17))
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

                        // Mode 16 keeps the format picker but hides the use-source box.
                        if (exportMode == 16)
                            useSourceCheckBox.Visible = false;

                        // When checked, output goes into the folder above the source. For example,
                        // D:\Mail\Export gives D:\Mail, and browsing is disabled. A source path
                        // without a backslash is used as it is.
                        if (useSourceCheckBox.Checked)
                        {
                            int indx1 = strSourceDirectory.ToString().LastIndexOf('\\');
                            if (indx1 != -1)
                                folderNameTextBox.Text = strSourceDirectory.Substring(0, indx1);
                            else
                                folderNameTextBox.Text = strSourceDirectory;
                            exportFormat = StringResources.GetString(3018);
                            browseButton.Enabled = false;
                        }
                        else
                        {
                            // Otherwise a new folder is proposed on the desktop: the desktop path
                            // plus a resource part plus the current time.
                            DateTime CurDate = DateTime.Now;
                            string CurDateTime = CurDate.ToString(StringResources.GetString(1509));
                            string strDestination = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                            strDestination += string.Concat(StringResources.GetString(16216), CurDateTime);
                            folderNameTextBox.Text = strDestination;
                            exportFormat = StringResources.GetString(3018);
                        }
                    }
                }
            }
            // Reaching this point means the controls, title, exportMode and the source lists are
            // all set for the chosen mode.
            return true;
        }
    }
}
