/*
 * Works through the queued mbox files one at a time. It walks srcMboxFiles in step with
 * srcMboxSourceDirPath, makes a folder named after each file under the path in folderNameTextBox,
 * and hands the file to ReadFolderStructure; the first argument is the only thing that differs
 * between the methods. After the loop each method builds a summary, writes two log entries, resets
 * the UI, shows the messages and starts ApplicationTextInfo64223 on a helper path and on the
 * output location. cancelRequested is checked before each file and also picks the summary and log
 * wording. The PDF variant also writes support files into the output first and zips the output
 * afterwards with Chilkat.Zip.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using static SautinSoft.PdfVision;
using Aspose.Email.Mapi;
using Aspose.Email.Mail;
using Aspose.Email.Exchange;
using MailBee.Mime;
using MailBee.ImapMail;
using static MailBee.Global;
using MailBee.AntiSpam;
using MailBee;
using System.IO.Compression;
using System.Drawing.Imaging;
using NReco.PdfGenerator;

namespace DalveLia
{
    using iTextSharp.text;
    using iTextSharp.text.pdf;
    using System.Security.AccessControl;

    public partial class MainWindow : Form
    {
        /// <summary>
        /// When true, each method below shows ApplicationTextInfo181 as a second message box after
        /// the summary box.
        /// </summary>
        private bool IsDownloadLatestProduct;

        #region SOI MBOX
        /// <summary>
        /// Passes mode 2 to ReadFolderStructure. An error on one file is shown in a message box and
        /// the loop goes on to the next file, so one bad mbox does not stop the batch.
        /// </summary>
        private void ConvertMboxEmlFiles()
        {
            try
            {
                // The value set here is replaced inside the loop for every file. It is not read
                // again in this method.
                int intSourceFolderLen = strSourceDirectory.Length;
                string strMessageFileName = string.Empty;
                // srcMboxSourceDirPath is indexed with the same i, so it must hold at least as
                // many entries as srcMboxFiles; a shorter list throws inside the empty catch
                // below.
                for (int i = 0; i < srcMboxFiles.Count; i++)
                {
                    try
                    {
                        // Cancellation is only noticed between files; a file that
                        // ReadFolderStructure is already working on runs to its end.
                        if (cancelRequested)
                        {
                            break;
                        }
                        try
                        {
                            // strSourceDirectory is a shared field, so after the loop it keeps the
                            // value set for the last file handled.
                            strSourceDirectory = srcMboxSourceDirPath[i].ToString();
                            intSourceFolderLen = strSourceDirectory.Length;
                            if (strSourceDirectory.Length == 0)
                            {
                                // The search starts at index 3 to skip a drive root, and the path
                                // is cut at the first backslash after it. Example:
                                // "C:\Mail\Box\a.mbox" finds index 7, giving "C:\Mail".
                                int intIndex = srcMboxFiles[i].ToString().IndexOf("\\", 3);
                                if (intIndex != -1)
                                {
                                    string strSrcDir = srcMboxFiles[i].ToString().Substring(0, intIndex);
                                    strSourceDirectory = strSrcDir;
                                    intSourceFolderLen = strSourceDirectory.Length;
                                }
                                else
                                {
                                    // With no backslash after the drive root, the first three
                                    // characters are kept. Example: "C:\a.mbox" gives "C:\". A
                                    // path shorter than three characters throws here, and the
                                    // empty catch leaves strSourceDirectory empty.
                                    strSourceDirectory = srcMboxFiles[i].ToString().Substring(0, 3);
                                    intSourceFolderLen = strSourceDirectory.Length;
                                }
                            }
                        }
                        catch
                        {
                        }

                        strMessageFileName = string.Empty;
                        // The text after the last backslash names the output subfolder. Example:
                        // "C:\Mail\Inbox.mbox" gives "Inbox.mbox". With no backslash the name
                        // stays empty, and output goes to the output folder itself plus a trailing
                        // separator.
                        int intLastIndexOf = srcMboxFiles[i].ToString().LastIndexOf('\\');
                        if (intLastIndexOf != -1)
                        {
                            strMessageFileName = srcMboxFiles[i].ToString().Substring(intLastIndexOf + 1);
                        }

                        string strMsgDirPath = string.Empty;
                        strMsgDirPath = folderNameTextBox.Text + "\\" + strMessageFileName;
                        // CreateDirectory does nothing when the folder already exists, so running
                        // again over the same output reuses the folder.
                        DirectoryInfo dir = Directory.CreateDirectory(strMsgDirPath);
                        ReadFolderStructure(2, null, strMsgDirPath, srcMboxFiles[i].ToString(), "", null, null, null, null, false, "", "");
                    }
                    catch (Exception ex)
                    {
                        // Shows only the exception text, not which file failed.
                        MessageBox.Show(ex.Message);
                    }
                }

                string strMessage = string.Empty;
                // A cancelled run leaves out the second line of the summary. Both cases end with
                // ApplicationTextInfo64109 and the trimmed output path.
                if (!cancelRequested)
                    strMessage = ApplicationTextInfo64107 + Environment.NewLine + ApplicationTextInfo64108;
                else
                    strMessage = ApplicationTextInfo64107;

                strMessage += Environment.NewLine + ApplicationTextInfo64109 + Environment.NewLine + folderNameTextBox.Text.Trim();

                try
                {
                    // The two log entries are the prefix plus the output path, then a completed or
                    // cancelled marker. string.Concat of a one-element array is just that element.
                    // Logging errors are swallowed so they cannot stop the closing steps.
                    string filePath1 = ApplicationTextInfo64764 + folderNameTextBox.Text.Trim();
                    WriteLogForGenerate(filePath1);
                    if (cancelRequested)
                    {
                        string[] filePath2 = { ApplicationTextInfo64765 };
                        WriteLogForGenerate(string.Concat(filePath2));
                    }
                    else
                    {
                        string[] filePath2 = { ApplicationTextInfo64766 };
                        WriteLogForGenerate(string.Concat(filePath2));
                    }
                }
                catch
                {
                }

                // The output path is read into a local before ResetUiState runs, so the folder
                // that is opened later is the one used during conversion.
                string strOutPutPath = folderNameTextBox.Text;

                // The UI is reset before the modal summary box, so controls are usable again when
                // the box appears.
                ResetUiState();
                TopMostMessageBox.Show(strMessage, appCaption);

                if (IsDownloadLatestProduct == true)
                {
                    strMessage = ApplicationTextInfo181;
                    TopMostMessageBox.Show(strMessage, appCaption);
                }

                // The helper path is built from basePath. It is only used as an argument when that
                // file exists.
                string strTargetFile = basePath + "\\ListMbox.exe";
                if (File.Exists(strTargetFile))
                {
                    System.Diagnostics.Process.Start(ApplicationTextInfo64223, strTargetFile);
                }
                // The output folder is opened only if it exists. A run in which every file failed
                // before CreateDirectory opens nothing.
                if (Directory.Exists(strOutPutPath))
                {
                    System.Diagnostics.Process.Start(ApplicationTextInfo64223, strOutPutPath);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Writes support files and a subfolder into the output folder and runs each mbox through
        /// ReadFolderStructure with mode 22. It then zips the whole output folder and, on success,
        /// deletes that folder. The location opened at the end depends on whether the zip was made.
        /// </summary>
        private void ConvertMboxPDFFiles()
        {
            try
            {
                string strPath = folderNameTextBox.Text;

                // Each support file is written only when missing, so repeated runs into the same
                // output do not overwrite it. After each write, RGE.WriteOPIM is called with the
                // path and a matching OPIMType.
                if (!File.Exists(strPath + "\\" + ApplicationTextInfo64369))
                {
                    System.IO.StreamWriter writer = new System.IO.StreamWriter(strPath + "\\" + ApplicationTextInfo64369);
                    writer.Write(BundleResources.Archive);
                    writer.Flush();
                    writer.Close();
                    RGE.WriteOPIM(strPath + "\\" + ApplicationTextInfo64369, OPIMType.Text);
                }
                // The subfolder name is joined by plain string concatenation, so
                // ApplicationTextInfo64394 has to supply its own separator.
                strPath += ApplicationTextInfo64394;
                if (!Directory.Exists(strPath))
                {
                    Directory.CreateDirectory(strPath);
                    RGE.WriteOPIM(strPath, OPIMType.Directory);
                }
                string strInfoFilePath = strPath + @"\" + ApplicationTextInfo64413;
                // The existence check uses the ApplicationTextInfo64413 name, but the bytes are
                // written under the ApplicationTextInfo64434 name.
                if (!File.Exists(strInfoFilePath))
                {
                    FileStream fs = new FileStream(strPath + "\\" + ApplicationTextInfo64434, FileMode.Create, FileAccess.Write);
                    fs.Write(BundleResources.Info, 0, BundleResources.Info.Length);
                    fs.Close();

                    RGE.WriteOPIM(strPath + "\\" + ApplicationTextInfo64434, OPIMType.Info);
                }
                strInfoFilePath = strPath + @"\" + ApplicationTextInfo64457;
                // Same pattern as the block above: the check uses ApplicationTextInfo64457 and the
                // write uses ApplicationTextInfo64472, with the PkgInfo bytes.
                if (!File.Exists(strInfoFilePath))
                {
                    FileStream fs = new FileStream(strPath + "\\" + ApplicationTextInfo64472, FileMode.Create, FileAccess.Write);
                    fs.Write(BundleResources.PkgInfo, 0, BundleResources.PkgInfo.Length);
                    fs.Close();

                    RGE.WriteOPIM(strPath + "\\" + ApplicationTextInfo64472, OPIMType.PkgInfo);
                }

                // strPath is rebuilt from the output folder here, so the per-mbox folders go under
                // ApplicationTextInfo64489 and not under the earlier subfolder.
                strPath = folderNameTextBox.Text;
                strPath += ApplicationTextInfo64489;
                if (!Directory.Exists(strPath))
                {
                    Directory.CreateDirectory(strPath);
                    RGE.WriteOPIM(strPath, OPIMType.Directory);
                }

                for (int i = 0; i < srcMboxFiles.Count; i++)
                {
                    if (cancelRequested)
                    {
                        break;
                    }
                    // Unlike the other methods, this source-folder step sits outside the per-file
                    // try. Its own empty catch still keeps a failure from stopping the loop.
                    try
                    {
                        strSourceDirectory = srcMboxSourceDirPath[i].ToString();
                        int intSourceFolderLen = strSourceDirectory.Length;
                        if (strSourceDirectory.Length == 0)
                        {
                            int intIndex = srcMboxFiles[i].ToString().IndexOf("\\", 3);
                            if (intIndex != -1)
                            {
                                string strSrcDir = srcMboxFiles[i].ToString().Substring(0, intIndex);
                                strSourceDirectory = strSrcDir;
                                intSourceFolderLen = strSourceDirectory.Length;
                            }
                            else
                            {
                                strSourceDirectory = srcMboxFiles[i].ToString().Substring(0, 3);
                                intSourceFolderLen = strSourceDirectory.Length;
                            }
                        }
                    }
                    catch
                    {
                    }
                    try
                    {
                        // Checked a second time so that a cancel arriving during the source-folder
                        // step skips folder creation for this file.
                        if (cancelRequested)
                        {
                            break;
                        }
                        string strMessageFileName = string.Empty;
                        int intLastIndexOf = srcMboxFiles[i].ToString().LastIndexOf('\\');
                        if (intLastIndexOf != -1)
                        {
                            strMessageFileName = srcMboxFiles[i].ToString().Substring(intLastIndexOf + 1);
                        }
                        string strFileNameDir = string.Empty;
                        strFileNameDir = strPath + "\\" + strMessageFileName;
                        // The per-file folder is created, and passed to RGE.WriteOPIM, only when
                        // it does not exist yet.
                        if (!System.IO.Directory.Exists(strFileNameDir))
                        {
                            DirectoryInfo dir = Directory.CreateDirectory(strFileNameDir);
                            RGE.WriteOPIM(strFileNameDir, OPIMType.Directory);
                        }

                        ReadFolderStructure(22, null, strFileNameDir, srcMboxFiles[i].ToString(), "", null, null, null, null, false, "", "");
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }


                bool blZipCreated = false;
                // The archive path is inside the very folder that the zip collects with a
                // recursive wildcard.
                string strOutPutFileName = folderNameTextBox.Text + @"\" + ApplicationTextInfo64523;

                try
                {
                    // The status text is set to -1 before zipping and to -2 before deleting the
                    // output.
                    UpdateStatusText(-1);

                    Chilkat.Zip zipCom;
                    bool success;

                    zipCom = new Chilkat.Zip();

                    // If the unlock fails, nothing is zipped, blZipCreated stays false, and the
                    // output folder is left in place and later opened directly.
                    success = zipCom.UnlockComponent(ApplicationTextInfo30543);

                    if (success == true)
                    {
                        success = zipCom.NewZip(strOutPutFileName);
                        if (success == true)
                        {
                            bool recurse = true;
                            // The wildcard with recurse set to true collects every file and
                            // subfolder under the output folder.
                            string fileSpec = folderNameTextBox.Text + "\\" + @"*";
                            success = zipCom.AppendFiles(fileSpec, recurse);
                            if (success == true)
                            {
                                blZipCreated = true;
                            }
                        }
                        // WriteZipAndClose runs whenever the unlock succeeded, even if NewZip or
                        // AppendFiles failed. blZipCreated alone decides whether the delete runs.
                        success = zipCom.WriteZipAndClose();
                        if (blZipCreated == true)
                        {
                            UpdateStatusText(-2);
                            try
                            {
                                // Deletes the whole output folder recursively. Any failure is
                                // ignored, so a partly deleted folder is possible.
                                Directory.Delete(folderNameTextBox.Text, true);
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A zip exception shows the fixed text ApplicationTextInfo30553 and not the
                    // exception message. The method then carries on with the summary.
                    DialogResult resultfinal1 = MessageBox.Show(ApplicationTextInfo30553);
                }

                string strMessage = string.Empty;
                if (!cancelRequested)
                    strMessage = ApplicationTextInfo64107 + Environment.NewLine + ApplicationTextInfo64108;
                else
                    strMessage = ApplicationTextInfo64107;

                strMessage += Environment.NewLine + ApplicationTextInfo64109 + Environment.NewLine + folderNameTextBox.Text.Trim();

                string stTreeFileDirPath = string.Empty;
                // After a successful zip, the location to open is the parent of the output folder,
                // keeping its trailing backslash. Example: "C:\Out\Run" has its last backslash at
                // 6, and Remove(7) gives "C:\Out\".
                if (blZipCreated == true)
                {
                    int intLastIndexOfLength = folderNameTextBox.Text.LastIndexOf('\\');
                    if (intLastIndexOfLength != -1)
                    {
                        // With no backslash in the output path, stTreeFileDirPath stays empty.
                        // Directory.Exists then fails and no folder is opened.
                        stTreeFileDirPath = folderNameTextBox.Text.Substring(0);
                        stTreeFileDirPath = stTreeFileDirPath.Remove(intLastIndexOfLength + 1);
                    }

                }
                else
                {
                    // Without a zip the output folder was not deleted, so it is logged and opened
                    // as it is.
                    stTreeFileDirPath = folderNameTextBox.Text;
                }
                try
                {
                    string filePath1 = ApplicationTextInfo64764 + stTreeFileDirPath;
                    WriteLogForGenerate(filePath1);
                    if (cancelRequested)
                    {
                        string[] filePath2 = { ApplicationTextInfo64765 };
                        WriteLogForGenerate(string.Concat(filePath2));
                    }
                    else
                    {
                        string[] filePath2 = { ApplicationTextInfo64766 };
                        WriteLogForGenerate(string.Concat(filePath2));
                    }
                }
                catch
                {
                }

                ResetUiState();
                DialogResult result = TopMostMessageBox.Show(strMessage, appCaption);
                if (IsDownloadLatestProduct == true)
                {
                    strMessage = ApplicationTextInfo181;
                    TopMostMessageBox.Show(strMessage, appCaption);
                }

                string strTargetFile = basePath + "\\ListMbox.exe";
                if (File.Exists(strTargetFile))
                {
                    System.Diagnostics.Process.Start(ApplicationTextInfo64223, strTargetFile);
                }

                if (Directory.Exists(stTreeFileDirPath))
                    System.Diagnostics.Process.Start(ApplicationTextInfo64223, stTreeFileDirPath);

            }
            catch (Exception ex)
            {
                DialogResult resultfinal1 = MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Same flow as ConvertMboxEmlFiles with mode 16, and a second cancel check before the
        /// output folder is made.
        /// </summary>
        private void ConvertMboxPSTFiles()
        {
            try
            {
                int intSourceFolderLen = strSourceDirectory.Length;
                string strMessageFileName = string.Empty;
                for (int i = 0; i < srcMboxFiles.Count; i++)
                {
                    try
                    {
                        if (cancelRequested)
                        {
                            break;
                        }
                        try
                        {
                            strSourceDirectory = srcMboxSourceDirPath[i].ToString();
                            intSourceFolderLen = strSourceDirectory.Length;
                            if (strSourceDirectory.Length == 0)
                            {
                                int intIndex = srcMboxFiles[i].ToString().IndexOf("\\", 3);
                                if (intIndex != -1)
                                {
                                    string strSrcDir = srcMboxFiles[i].ToString().Substring(0, intIndex);
                                    strSourceDirectory = strSrcDir;
                                    intSourceFolderLen = strSourceDirectory.Length;
                                }
                                else
                                {
                                    strSourceDirectory = srcMboxFiles[i].ToString().Substring(0, 3);
                                    intSourceFolderLen = strSourceDirectory.Length;
                                }
                            }
                        }
                        catch
                        {
                        }
                        // This check catches a cancel that arrives during the source-folder step,
                        // before any folder is created for this file.
                        if (cancelRequested)
                        {
                            break;
                        }

                        strMessageFileName = string.Empty;
                        int intLastIndexOf = srcMboxFiles[i].ToString().LastIndexOf('\\');
                        if (intLastIndexOf != -1)
                        {
                            strMessageFileName = srcMboxFiles[i].ToString().Substring(intLastIndexOf + 1);
                        }

                        string strMsgDirPath = string.Empty;
                        strMsgDirPath = folderNameTextBox.Text + "\\" + strMessageFileName;
                        DirectoryInfo dir = Directory.CreateDirectory(strMsgDirPath);
                        ReadFolderStructure(16, null, strMsgDirPath, srcMboxFiles[i].ToString(), "", null, null, null, null, false, "", "");
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }

                string strMessage = string.Empty;
                if (!cancelRequested)
                    strMessage = ApplicationTextInfo64107 + Environment.NewLine + ApplicationTextInfo64108;
                else
                    strMessage = ApplicationTextInfo64107;

                strMessage += Environment.NewLine + ApplicationTextInfo64109 + Environment.NewLine + folderNameTextBox.Text.Trim();

                try
                {
                    string filePath1 = ApplicationTextInfo64764 + folderNameTextBox.Text.Trim();
                    WriteLogForGenerate(filePath1);
                    if (cancelRequested)
                    {
                        string[] filePath2 = { ApplicationTextInfo64765 };
                        WriteLogForGenerate(string.Concat(filePath2));
                    }
                    else
                    {
                        string[] filePath2 = { ApplicationTextInfo64766 };
                        WriteLogForGenerate(string.Concat(filePath2));
                    }
                }
                catch
                {
                }

                string strOutPutPath = folderNameTextBox.Text;

                ResetUiState();
                TopMostMessageBox.Show(strMessage, appCaption);

                if (IsDownloadLatestProduct == true)
                {
                    strMessage = ApplicationTextInfo181;
                    TopMostMessageBox.Show(strMessage, appCaption);
                }

                string strTargetFile = basePath + "\\ListMbox.exe";
                if (File.Exists(strTargetFile))
                {
                    System.Diagnostics.Process.Start(ApplicationTextInfo64223, strTargetFile);
                }

                if (Directory.Exists(strOutPutPath))
                    System.Diagnostics.Process.Start(ApplicationTextInfo64223, strOutPutPath);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Same flow as ConvertMboxPSTFiles with mode 19. The DialogResult values are stored but
        /// not read afterwards.
        /// </summary>
        private void ConvertMboxVCFFiles()
        {
            try
            {
                int intSourceFolderLen = strSourceDirectory.Length;
                string strMessageFileName = string.Empty;
                for (int i = 0; i < srcMboxFiles.Count; i++)
                {
                    try
                    {
                        if (cancelRequested)
                        {
                            break;
                        }
                        try
                        {
                            strSourceDirectory = srcMboxSourceDirPath[i].ToString();
                            intSourceFolderLen = strSourceDirectory.Length;
                            if (strSourceDirectory.Length == 0)
                            {
                                int intIndex = srcMboxFiles[i].ToString().IndexOf("\\", 3);
                                if (intIndex != -1)
                                {
                                    string strSrcDir = srcMboxFiles[i].ToString().Substring(0, intIndex);
                                    strSourceDirectory = strSrcDir;
                                    intSourceFolderLen = strSourceDirectory.Length;
                                }
                                else
                                {
                                    strSourceDirectory = srcMboxFiles[i].ToString().Substring(0, 3);
                                    intSourceFolderLen = strSourceDirectory.Length;
                                }
                            }
                        }
                        catch
                        {
                        }
                        // This second check stops the loop before an output folder is created for
                        // a file that will not be processed.
                        if (cancelRequested)
                        {
                            break;
                        }

                        strMessageFileName = string.Empty;
                        int intLastIndexOf = srcMboxFiles[i].ToString().LastIndexOf('\\');
                        if (intLastIndexOf != -1)
                        {
                            strMessageFileName = srcMboxFiles[i].ToString().Substring(intLastIndexOf + 1);
                        }

                        string strMsgDirPath = string.Empty;
                        strMsgDirPath = folderNameTextBox.Text + "\\" + strMessageFileName;
                        DirectoryInfo dir = Directory.CreateDirectory(strMsgDirPath);
                        ReadFolderStructure(19, null, strMsgDirPath, srcMboxFiles[i].ToString(), "", null, null, null, null, false, "", "");
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }

                string strMessage = string.Empty;
                if (!cancelRequested)
                    strMessage = ApplicationTextInfo64107 + Environment.NewLine + ApplicationTextInfo64108;
                else
                    strMessage = ApplicationTextInfo64107;

                strMessage += Environment.NewLine + ApplicationTextInfo64109 + Environment.NewLine + folderNameTextBox.Text.Trim();

                try
                {
                    string filePath1 = ApplicationTextInfo64764 + folderNameTextBox.Text.Trim();
                    WriteLogForGenerate(filePath1);
                    if (cancelRequested)
                    {
                        string[] filePath2 = { ApplicationTextInfo64765 };
                        WriteLogForGenerate(string.Concat(filePath2));
                    }
                    else
                    {
                        string[] filePath2 = { ApplicationTextInfo64766 };
                        WriteLogForGenerate(string.Concat(filePath2));
                    }
                }
                catch
                {
                }

                string strOutPutPath = folderNameTextBox.Text;

                ResetUiState();
                // The summary box is modal, so the optional message and the Process.Start calls
                // below wait until the user closes it.
                DialogResult result = TopMostMessageBox.Show(strMessage, appCaption);

                if (IsDownloadLatestProduct == true)
                {
                    strMessage = ApplicationTextInfo181;
                    result = TopMostMessageBox.Show(strMessage, appCaption);
                }

                string strTargetFile = basePath + "\\ListMbox.exe";
                if (File.Exists(strTargetFile))
                {
                    System.Diagnostics.Process.Start(ApplicationTextInfo64223, strTargetFile);
                }

                if (Directory.Exists(strOutPutPath))
                    System.Diagnostics.Process.Start(ApplicationTextInfo64223, strOutPutPath);
            }
            catch (Exception ex)
            {
                DialogResult resultfinal1 = MessageBox.Show(ex.Message);
            }
        }
        #endregion
    }
}
