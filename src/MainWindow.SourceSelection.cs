/*
 * Collects the files a user ticked in a folder tree, saves a dropped source folder in the
 * settings, and prepares the export when its button is clicked. An export click checks settings,
 * applies licences, opens the split button's menu, and then adds a certificate-validation callback
 * to the process-wide ServicePointManager.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using Embedded;

namespace DalveLia
{
    public partial class MainWindow : Form
    {
        private static RemoteCertificateValidationCallback bypassCertificateCallback;

        /// <summary>
        /// Walks the tree depth-first, parent before children, and visits the children whether or
        /// not the parent is ticked. Each ticked node that is not a directory adds its stripped
        /// path to the result and its Tag text to peopleFoldersList, so both lists grow in step.
        /// </summary>
        private List<string> CollectCheckedFiles(TreeNodeCollection tnc, List<string> peopleFoldersList)
        {
            List<string> filesList = new List<string>();
            if (tnc != null)
            {
                foreach (TreeNode node in tnc)
                {
                    if (node.Checked)
                    {
                        try
                        {
                            // Stays zero unless the path is an existing directory, so any path
                            // that is not an existing folder counts as a file.
                            FileAttributes attr = 0;
                            if (Directory.Exists(node.FullPath))
                                attr = File.GetAttributes(node.FullPath);
                            if ((attr & FileAttributes.Directory) != FileAttributes.Directory)
                            {
                                // The top node is named after the machine: on a machine named
                                // PC1, "PC1\D:\x\a.eml" becomes "D:\x\a.eml".
                                string machinePrefix = System.Environment.MachineName + @"\";
                                string strtmp = node.FullPath.StartsWith(machinePrefix) ? node.FullPath.Substring(machinePrefix.Length) : node.FullPath;
                                peopleFoldersList.Add(node.Tag.ToString());
                                filesList.Add(strtmp);
                            }
                        }
                        catch
                        {
                        }
                    }
                    filesList.AddRange(CollectCheckedFiles(node.Nodes, peopleFoldersList));
                }
            }
            return filesList;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void OnWindowLoad(
            object sender,
            EventArgs e
                )
        {
        }

        private void OnFolderDragDrop(object sender, DragEventArgs e)
        {
            string[] files = (string[])e.Data.GetData(DataFormats.FileDrop, false);

            // Any drop other than exactly one item shows an error and leaves the saved folder
            // unchanged.
            if (files.Length != 1)
            {
                DialogResult result = MessageBox.Show(this, Strings.error_only_one_folder);
                return;
            }

            Properties.Settings.Default.last_used_directory = files[0].Trim();
        }

        private void OnFolderDragEnter(object sender, DragEventArgs e)
        {
            // Offers Copy only for file-drop data and refuses everything else.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        public static void BypassCertificateError()
        {
            RemoteCertificateValidationCallback prev = ServicePointManager.ServerCertificateValidationCallback;
            if (bypassCertificateCallback == null) bypassCertificateCallback = ValidateCertificate;
            // Delegate.Combine appends to any callback already set. A multicast delegate returns
            // the result of its last member, so ValidateCertificate's answer decides, and each
            // call appends it once more.
            ServicePointManager.ServerCertificateValidationCallback = (RemoteCertificateValidationCallback)Delegate.Combine(prev, bypassCertificateCallback);
        }

        /// <summary>
        /// Accepts a server certificate only when no SslPolicyErrors flag is set.
        /// </summary>
        private static bool ValidateCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == SslPolicyErrors.None;
        }

        private bool CheckSettings()
        {
            return Directory.Exists(Properties.Settings.Default.last_used_directory);
        }

        private void OnExportClick(object sender, EventArgs e)
        {
            CheckSettings();
            // Runs after CheckSettings and before the menu opens, so licences are applied before
            // the user picks an export item.
            ApplyLicenses();
            exportSplitButton.ShowDropDown();
            BypassCertificateError();
        }
    }
}
