/*
 * Handles the main window's clicks and links. Each of the twenty-nine option handlers passes its
 * own index, 0 to 28, to ApplyExportMode. Only when that returns true does the handler set
 * currentStep to 4 and call ChangeTab with it. The primary and secondary buttons read currentStep
 * and the tree's state to decide between opening a drop-down and moving back to the first tab.
 * Link handlers and RunSetupAndVerify take their targets from StringResources by numeric offset.
 * TopMostMessageBox shows dialogs above other windows through a hidden host form.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using Embedded;

namespace DalveLia
{
    public partial class MainWindow : Form
    {
        /// <summary>
        /// All overloads end in the three-argument Show, so the host form handling lives in one
        /// place. The shorter overloads fill in an empty title and the OK button.
        /// </summary>
        public static class TopMostMessageBox
        {
            public static DialogResult Show(string message)
            {
                return Show(message, String.Empty, MessageBoxButtons.OK);
            }

            public static DialogResult Show(string message, string title)
            {
                return Show(message, title, MessageBoxButtons.OK);
            }

            /// <summary>
            /// Creates a throwaway host form, makes it TopMost and passes it to MessageBox.Show as
            /// the owner, so the dialog stacks above other windows. The call blocks until the user
            /// answers. The host is disposed before the chosen DialogResult is returned.
            /// </summary>
            public static DialogResult Show(string message, string title, MessageBoxButtons buttons)
            {
                // Create a host form that is a TopMost form and 
                // set it size to 1 x 1 (make it effectively zero sized)
                Form topmostForm = new Form();


                // Create a zero sized form 
                topmostForm.Size = new Size(1, 1);
                // A manual start position is needed so the Location set below is used instead of
                // the default placement.
                topmostForm.StartPosition = FormStartPosition.Manual;
                
                System.Drawing.Rectangle rect = SystemInformation.VirtualScreen;
                // Uses the virtual screen's Bottom as x and its Right as y, each plus 10. For a
                // single 1920 x 1080 screen at the origin this gives (1090, 1930), which is below
                // the visible area.
                topmostForm.Location = new Point(rect.Bottom + 10, rect.Right + 10);
                // The host is shown first because Focus only succeeds on a visible control.
                topmostForm.Show();

                // Focus our host
                topmostForm.Focus();

                // Move our form to top-most (above the system taskbar)
                topmostForm.BringToFront();
                topmostForm.TopMost = true;

                // Show our MessageBox
                DialogResult result = MessageBox.Show(topmostForm, message, title, buttons);

                // Clean up our host form
                topmostForm.Dispose();

                // The result is still valid after the host is disposed, because DialogResult is a
                // plain enum value.
                return result;
            }
        }

      
        /// <summary>
        /// These delegate types describe tree, status, busy, step, path and count callbacks. Each
        /// one returns void and takes at most a node, strings, bools and int values.
        /// </summary>
        public delegate void Add(TreeNode treeNodes, string strSource, int iImage, int yImage);
        public delegate void _FillTree();
        delegate void RefreshAction();
        delegate void ResetAction();
        delegate void ProcessSearchStepCallback(int Total);
        delegate void ShowStatusMessageCallback(bool blShow, string strLabel);
        delegate void SetBusyIndicatorCallback(bool blShow);
        delegate void ScreenSelector(int iScreenNo);
        delegate void CompleteAction();
        delegate void TotalCountUpdater(int Total);
        delegate void PathCallback(string strPath);
        delegate void CloseAction();
        delegate void FinishAction();
        delegate void CountUpdateDelegate(int Total);
        delegate void CancelAction();
        delegate void BatchTotalUpdater(int Total);

        /// <summary>
        /// Matches the RemoteCertificateValidationCallback signature. It returns true only when
        /// sslPolicyErrors is None, so a name mismatch, a chain error or a missing certificate
        /// makes it return false.
        /// </summary>
        private static bool AcceptAnyCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == SslPolicyErrors.None;
        }

        private string setupArguments;

        /// <summary>
        /// Shows wizard step iStep; UpdateTabs lays out steps 3 and 4.
        /// </summary>
        private void ChangeTab(int iStep)
        {
            UpdateTabs(iStep);
        }

        #region Click Handlers

        /// <summary>
        /// Every option handler follows this pattern: its index goes to ApplyExportMode, and on
        /// false currentStep and the visible tab are left exactly as they were.
        /// </summary>
        private void OnOption0Selected(object sender, EventArgs e)
        {
            if (ApplyExportMode(0))
            {
                // currentStep is set before ChangeTab because ChangeTab takes it as its argument.
                // OnSecondaryButtonClick later reads the same field, so value 4 there means an
                // option was accepted.
                currentStep = 4;
                ChangeTab(currentStep);
            }
        }

        /// <summary>
        /// Index 1; same flow as option 0.
        /// </summary>
        private void OnOption1Selected(object sender, EventArgs e)
        {
            if (ApplyExportMode(1))
            {
                currentStep = 4;
                ChangeTab(currentStep);
            }
        }

        private void OnOption2Selected(object sender, EventArgs e)
        {
            if (ApplyExportMode(2))
            {
                currentStep = 4;
                ChangeTab(currentStep);
            }
        }

        private void OnOption3Selected(object sender, EventArgs e)
        {
            if (ApplyExportMode(3))
            {
                currentStep = 4;
                ChangeTab(currentStep);
            }
        }

        private void OnOption4Selected(object sender, EventArgs e)
        {

            if (ApplyExportMode(4))
            {
                currentStep = 4;
                ChangeTab(currentStep);
            }
        }

        private void OnOption5Selected(object sender, EventArgs e)
        {
            if (ApplyExportMode(5))
            {
                currentStep = 4;
                ChangeTab(currentStep);
            }
        }

        private void OnOption6Selected(object sender, EventArgs e)
        {
            if (ApplyExportMode(6))
            {
                currentStep = 4;
                ChangeTab(currentStep);
            }
        }

        private void OnOption7Selected(object sender, EventArgs e)
        {
            if (ApplyExportMode(7))
            {
                currentStep = 4;
                ChangeTab(currentStep);
            }
        }

        private void OnOption8Selected(object sender, EventArgs e)
        {
            if (ApplyExportMode(8))
            {
                currentStep = 4;
                ChangeTab(currentStep);
            }
        }

        private void OnOption9Selected(object sender, EventArgs e)
        {
            if (ApplyExportMode(9))
            {
                currentStep = 4;
                ChangeTab(currentStep);
            }
        }

        private void OnOption10Selected(object sender, EventArgs e)
        {
            if (ApplyExportMode(10))
            {
                currentStep = 4;
                ChangeTab(currentStep);
            }
        }

        private void OnOption11Selected(object sender, EventArgs e)
        {
            if (ApplyExportMode(11))
            {
                currentStep = 4;
                ChangeTab(currentStep);
            }
        }

        private void OnOption12Selected(object sender, EventArgs e)
        {
            if (ApplyExportMode(12))
            {
                currentStep = 4;
                ChangeTab(currentStep);
            }
        }

        private void OnOption13Selected(object sender, EventArgs e)
        {
            if (ApplyExportMode(13))
            {
                currentStep = 4;
                ChangeTab(currentStep);
            }
        }

        private void OnOption14Selected(object sender, EventArgs e)
        {
            if (ApplyExportMode(14))
            {
                currentStep = 4;
                ChangeTab(currentStep);
            }
        }

        private void OnOption15Selected(object sender, EventArgs e)
        {
            if (ApplyExportMode(15))
            {
                currentStep = 4;
                ChangeTab(currentStep);
            }
        }

        private void OnOption16Selected(object sender, EventArgs e)
        {
            if (ApplyExportMode(16))
            {
                currentStep = 4;
                ChangeTab(currentStep);
            }
        }

        private void OnOption17Selected(object sender, EventArgs e)
        {
            if (ApplyExportMode(17))
            {
                currentStep = 4;
                ChangeTab(currentStep);
            }
        }

        private void OnOption18Selected(object sender, EventArgs e)
        {
            if (ApplyExportMode(18))
            {
                currentStep = 4;
                ChangeTab(currentStep);
            }
        }

        private void OnOption19Selected(object sender, EventArgs e)
        {
            if (ApplyExportMode(19))
            {
                currentStep = 4;
                ChangeTab(currentStep);
            }
        }

        private void OnOption20Selected(object sender, EventArgs e)
        {
            if (ApplyExportMode(20))
            {
                currentStep = 4;
                ChangeTab(currentStep);
            }
        }

        /// <summary>
        /// Options run up to index 28. A new option needs its own handler that passes its index to
        /// ApplyExportMode and then moves to step 4 the same way.
        /// </summary>
        private void OnOption21Selected(object sender, EventArgs e)
        {
            if (ApplyExportMode(21))
            {
                currentStep = 4;
                ChangeTab(currentStep);
            }
        }

        private void OnOption22Selected(object sender, EventArgs e)
        {
            if (ApplyExportMode(22))
            {
                currentStep = 4;
                ChangeTab(currentStep);
            }
        }

        private void OnOption23Selected(object sender, EventArgs e)
        {
            if (ApplyExportMode(23))
            {
                currentStep = 4;
                ChangeTab(currentStep);
            }
        }

        private void OnOption24Selected(object sender, EventArgs e)
        {
            if (ApplyExportMode(24))
            {
                currentStep = 4;
                ChangeTab(currentStep);
            }
        }

        private void OnOption25Selected(object sender, EventArgs e)
        {
            if (ApplyExportMode(25))
            {
                currentStep = 4;
                ChangeTab(currentStep);
            }
        }

        private void OnOption26Selected(object sender, EventArgs e)
        {
            if (ApplyExportMode(26))
            {
                currentStep = 4;
                ChangeTab(currentStep);
            }
        }

        private void OnOption27Selected(object sender, EventArgs e)
        {
            if (ApplyExportMode(27))
            {
                currentStep = 4;
                ChangeTab(currentStep);
            }
        }

        private void OnOption28Selected(object sender, EventArgs e)
        {
            if (ApplyExportMode(28))
            {
                currentStep = 4;
                ChangeTab(currentStep);
            }
        }

        /// <summary>
        /// Opens the string at offset 36755 with the shell's default handler. Process.Start can
        /// return null when an already running process takes the request. An invalid target throws
        /// from here, because nothing catches it.
        /// </summary>
        private void OpenSupportSite(object sender, EventArgs e)
        {
            Process process = Process.Start(new ProcessStartInfo(StringResources.GetString(36755)));
        }

        /// <summary>
        /// Opens the same target as OpenSupportSite without keeping the returned Process.
        /// </summary>
        private void OpenSupportSiteQuiet(object sender, EventArgs e)
        {
            Process.Start(new ProcessStartInfo(StringResources.GetString(36755)));
        }

        /// <summary>
        /// The home, downloads and documentation handlers all read offset 3642, so they open the
        /// same target. Giving one of them a different link means giving it its own offset.
        /// </summary>
        private void OpenHomePage(object sender, EventArgs e)
        {
            Process process = Process.Start(new ProcessStartInfo(StringResources.GetString(3642)));
        }

        private void OpenHomePageQuiet(object sender, EventArgs e)
        {
            Process.Start(new ProcessStartInfo(StringResources.GetString(3642)));
        }

        private void OpenDownloadsPage(object sender, EventArgs e)
        {
            Process process = Process.Start(new ProcessStartInfo(StringResources.GetString(3642)));
        }

        private void OpenDocumentationPage(object sender, EventArgs e)
        {
            Process process = Process.Start(new ProcessStartInfo(StringResources.GetString(3642)));
        }

        /// <summary>
        /// Does nothing, so a menu item can be wired to a click without any effect.
        /// </summary>
        private void HandleNoAction(object sender, EventArgs e)
        {

        }

        #endregion Click Handlers

        #region List filling

        /// <summary>
        /// The condition reduces to folderTree != null &amp;&amp; folderTree.Nodes.Count == 0. An
        /// existing but empty tree opens the export drop-down. A null tree, or a tree that has
        /// nodes, sets step 3, selects tab 0 and calls ChangeTab.
        /// </summary>
        private void OnPrimaryButtonClick(object sender, EventArgs e)
        {
            if (!(folderTree == null || !(folderTree.Nodes.Count == 0)))
            {
                exportSplitButton.ShowDropDown();
            }
            else
            {
                currentStep = 3;
                mainTabs.SelectedIndex = 0;
                ChangeTab(currentStep);
            }
        }

        /// <summary>
        /// Step 4 is only set by the option handlers. At that step this returns to tab 0 and calls
        /// ChangeTab again with step 4 unchanged. At any other step it opens the secondary
        /// drop-down instead.
        /// </summary>
        private void OnSecondaryButtonClick(object sender, EventArgs e)
        {
            if (currentStep == 4)
            {
                mainTabs.SelectedIndex = 0;
                ChangeTab(currentStep);
            }
            else
            {
                secondaryMenuButton.ShowDropDown();
            }
        }

        #endregion

        /// <summary>
        /// Selects the last tab: with 5 tabs, TabCount - 1 is index 4. An empty TabControl gives
        /// -1, which means no tab is selected.
        /// </summary>
        private void SelectLastTab(object sender, EventArgs e)
        {
            mainTabs.SelectedIndex = mainTabs.TabCount - 1;
        }

        /// <summary>
        /// Does the same as SelectLastTab.
        /// </summary>
        private void ShowLastTab(object sender, EventArgs e)
        {
            mainTabs.SelectedIndex = mainTabs.TabCount - 1;
        }

        /// <summary>
        /// Runs the helper at the path stored at offset 36120, passing setupArguments. WaitForExit
        /// blocks the UI thread until the helper ends. Only then are blConvertGoogleContacts and
        /// blConvertGoogleCalendar called, in that order.
        /// </summary>
        private void RunSetupAndVerify(object sender, EventArgs e)
        {
            // Every exception from the lookup, the start, the wait or the two conversion calls is
            // caught and discarded, so this handler never reports a failure to the user.
            try
            {
                // If the helper file is missing, nothing runs, including the two conversion calls.
                if (System.IO.File.Exists(StringResources.GetString(36120)))
                {
                    Process prcs = Process.Start(StringResources.GetString(36120), setupArguments);
                    prcs.WaitForExit();

                    blConvertGoogleContacts();
                    blConvertGoogleCalendar();
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Moves the run log from basePath into the output folder; false when there is none.
        /// </summary>
        private bool blConvertGoogleContacts()
        {
            try
            {
                string strLogFile = basePath + StringResources.GetString(1480);
                if (!System.IO.File.Exists(strLogFile))
                    return false;
                string strTarget = folderNameTextBox.Text.Trim() + strLogFile.Substring(strLogFile.LastIndexOf('\\'));
                System.IO.File.Move(strLogFile, strTarget);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Removes the log folder once it is empty; a folder that still holds files is kept.
        /// </summary>
        private bool blConvertGoogleCalendar()
        {
            try
            {
                System.IO.Directory.Delete(basePath);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Always opens the tertiary drop-down, whatever the current step.
        /// </summary>
        private void OnTertiaryButtonClick(object sender, EventArgs e)
        {
            tertiaryMenuButton.ShowDropDown();
        }

        #region internal conversion methods

        /// <summary>
        /// Adds rootNode and expands it and its first child. Nodes[0] is taken to be rootNode, so
        /// the tree must be empty beforehand. rootNode must also have at least one child, or
        /// Nodes[0].Nodes[0] throws ArgumentOutOfRangeException.
        /// </summary>
        private void PopulateTree()
        {
            int X = folderTree.Nodes.Add(rootNode);
            this.folderTree.Nodes[0].Expand();
            this.folderTree.Nodes[0].Nodes[0].Expand();
        }

        #endregion
    }
}
