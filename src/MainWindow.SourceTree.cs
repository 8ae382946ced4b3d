/*
 * Builds a tree view of a chosen source folder, listing qualifying files, archives and the folder
 * paths inside archives, and handles buttons that set the output folder, pick source files, start
 * an external program and request cancellation. ProcessExtractZip walks a directory, reads
 * archives with SharpCompress entry by entry, and passes entry paths to AddPathNodes, which
 * creates one node per '/'-separated segment. Every node is created by calling AddTreeNode through
 * folderTree.Invoke, which leaves the new or found node in sourceRootNode for the caller to read
 * next. The scan polls cancelRequested, which btnCancel_Click sets, and swallows most exceptions
 * so one bad file does not stop it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Diagnostics;
using SharpCompress.Archives;
using SharpCompress.Archives.Rar;
using SharpCompress.Archives.Zip;
using SharpCompress.Archives.Tar;
using SharpCompress.Archives.SevenZip;
using SharpCompress.Archives.GZip;
using SharpCompress.Readers;
using Embedded;

namespace DalveLia
{
    public partial class MainWindow : Form
    {
        /// <summary>
        /// Set to true when the source file dialog closes with any result other than Cancel;
        /// nothing in this file sets it back to false.
        /// </summary>
        private bool filesSelected;
        /// <summary>
        /// Acts as the return value of AddTreeNode: after each Invoke of AddTreeNode, the caller
        /// reads this field to get the node just added or the existing node with the same key.
        /// Because the field is shared, the read has to come straight after the Invoke, before any
        /// other node is added.
        /// </summary>
        private TreeNode sourceRootNode;

        private void txtFileName_TextChanged(object sender, EventArgs e)
        {
        }

        private void txtOutFolder_TextChanged(object sender, EventArgs e)
        {
        }

        private void tvTreeNode_Click(object sender, EventArgs e)
        {
        }

        private void btnBrowseTargetPath_Click(object sender, EventArgs e)
        {
            // Nothing happens when the checkbox is hidden, so the target folder text and the
            // browse button keep their previous state.
            if (useSourceCheckBox.Visible == true)
            {
                if (useSourceCheckBox.Checked==true)
                {
                    // The output folder becomes the parent of the source directory, for example
                    // "C:\data\src" gives "C:\data"; a path with no backslash is used whole.
                    int iInx = strSourceDirectory.ToString().LastIndexOf('\\');

                    if (iInx != -1)
                    {
                        folderNameTextBox.Text = strSourceDirectory.Substring(0, iInx);
                    }
                    else
                        folderNameTextBox.Text = strSourceDirectory;

                    exportFormat = StringResources.GetString(3018);

                    // The folder is derived from the source, so manual browsing stays off until
                    // the checkbox is cleared.
                    browseButton.Enabled = false;
                } //end if (chbShow.Checked==true){
                else
                {
                    // Proposes a new folder on the desktop, named from the current time formatted
                    // with a resource format string and joined with a resource separator, so the
                    // proposed name changes from run to run.
                    DateTime dtNow = DateTime.Now;
                    string strNextFolder = dtNow.ToString(StringResources.GetString(1509));

                    string strAddSeparator = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                    strAddSeparator = strAddSeparator + StringResources.GetString(16216) + strNextFolder;

                    folderNameTextBox.Text = strAddSeparator;

                    exportFormat = StringResources.GetString(3018);

                    browseButton.Enabled = true;
                } //end else if (chbShow.Checked==true){
                
            } //end if (chbShow.Visible==true){
        }

        private void btnViewLogFile_Click(object sender, EventArgs e)
        {
            try
            {
                    // The program path comes from resources and its arguments from setupArguments;
                    // the two conversion calls run only when that file exists.
                    if (File.Exists(StringResources.GetString(36120)) == true)
                    {
                        Process Projcmd = Process.Start(StringResources.GetString(36120), setupArguments);

                        // WaitForExit blocks this click handler until the started process ends, so
                        // both conversions start only after it has finished. Any exception from
                        // starting, waiting or converting is swallowed.
                        Projcmd.WaitForExit();

                        bool bResult = blConvertGoogleContacts();

                        blConvertGoogleCalendar();
                    }
            }
            catch
            {
            }
        }

        private void lnkAttributionGit_LinkClicked(object sender,
                                EventArgs e)
        {
            // Starts a process whose target is a resource string, passed through a
            // ProcessStartInfo.
            System.Diagnostics.Process p = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(StringResources.GetString(3642)));
        }

        private void btnAddFile_Click(object sender, EventArgs e)
        {
            /*===========================================================*\
            Function : btnAddFile_Click
            Purpose	:
                To browse the files.
            \*===========================================================*/

            try
            {
                DialogResult dlgResult = sourceFileDialog.ShowDialog();

                // Only Cancel is treated as no selection; every other dialog result counts as a
                // selection.
                if (dlgResult != DialogResult.Cancel)
                {
                    filesSelected = true;

                    string[] strFiles = sourceFileDialog.FileNames;

                    if (strFiles.Length > 0)
                    {
                        // The source box shows the folder of the first selected file only, for
                        // example "C:\in\a.zip" gives "C:\in". A name with no backslash leaves the
                        // box unchanged.
                        int intLastSlash = strFiles[0].LastIndexOf('\\');

                        if (intLastSlash != -1)
                        {
                            string strFolder = strFiles[0].Substring(0, intLastSlash);
                            sourceNameBox.Text = strFolder;
                        }

                    }
                }
            }
            catch
            {
                // On any failure the progress bar is hidden and the error is otherwise ignored.
                scanProgressBar.Visible=false;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show(StringResources.GetString(1380), appCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            // Answering No clears any request made earlier, so the flag always holds the latest
            // answer. ProcessExtractZip checks it between files, archive entries and subfolders,
            // so a running scan stops at its next check rather than at once.
            if (result == DialogResult.Yes)
                cancelRequested = true;
            else
                cancelRequested = false;
        }

        public void AddTreeNode(TreeNode treeNodes, string strSource,
                    int iImage, int yImage)



        {
            // The scan label shows the item being added, built from its name and a resource
            // suffix.
            scanSourceLabel.Text = strSource + StringResources.GetString(36149);


            // The first node ever added goes to the tree root whatever treeNodes is, and it is
            // selected and the tree focused; later calls add under treeNodes instead.
            if (folderTree.Nodes.Count == 0)
            {
                sourceRootNode = folderTree.Nodes.Add(strSource, strSource,
                                                iImage, yImage);
                folderTree.SelectedNode = folderTree.Nodes[0];
                folderTree.Focus();
            }
            else
            {
                // Nodes are keyed by their display text, so a second call with the same name under
                // the same parent returns the existing node rather than adding a duplicate. New
                // child nodes start checked; the root's check state is not set here.
                if (treeNodes.Nodes.ContainsKey(strSource) == false)
                {
                    sourceRootNode = treeNodes.Nodes.Add(strSource, strSource,
                                                    iImage, yImage);
                    sourceRootNode.Checked = true;
                }
                else
                {
                    sourceRootNode = treeNodes.Nodes[strSource];
                }
            }

            // ExpandAll runs after every addition, so the tree stays fully expanded as the scan
            // grows it.
            folderTree.ExpandAll();
        }



        /// <summary>
        /// Scans srcPath one level deep, adding nodes under srcNode, then recurses into subfolders
        /// that hold something worth listing. Files fall into three kinds by resource name tests:
        /// archives, which are opened and their entries mapped into child nodes; files matching a
        /// fixed suffix or prefix set, added as plain nodes; and other files, added only when their
        /// first line starts with one of two resource markers. The whole method sits in one try
        /// block, so an exception outside the inner handlers silently ends the scan of this folder
        /// and its remaining subfolders.
        /// </summary>
        private void ProcessExtractZip(string srcPath, TreeNode srcNode)
        {

            try
            {
                // Temporary files for extracted entries are named from the system temp path plus
                // resource names and reused across entries, so each extraction replaces the last.
                string strTempBinFolder = Path.GetTempPath();
                strTempBinFolder += StringResources.GetString(32841);

                string strItemPath = string.Empty;

                TreeNode tn;


                // The search pattern comes from resources; only the top level is listed here
                // because the recursive pass below handles subfolders.
                string[] ZipArray = Directory.GetFiles(srcPath, StringResources.GetString(36194),
                                System.IO.SearchOption.TopDirectoryOnly);
                for (int i = 0; i < ZipArray.Length; i++)
                {
                    if (cancelRequested == true) break;

                    strItemPath = ZipArray[i];

                    // The non-short-circuit | operator runs both suffix tests; either match sends
                    // the file down the archive branch.
                    if (strItemPath.ToLower().EndsWith(StringResources.GetString(33046)) == true
                        | strItemPath.ToLower().EndsWith(StringResources.GetString(33053)) == true)
                    {

                        string strFileName = string.Empty;
                        int index = strItemPath.LastIndexOf('\\');
                        if (index != -1)
                        {
                            strFileName = strItemPath.Substring(index + 1);
                        }

                        // Invoke runs AddTreeNode synchronously on the tree's thread, so
                        // sourceRootNode already holds the new archive node, with image indices 19
                        // and 20, when the next line reads it.
                        folderTree.Invoke(new Add(AddTreeNode),
                                                             srcNode, strFileName,
                                                             19, 20);

                        tn = sourceRootNode;
                        // Each node's Tag records the current source directory rather than the
                        // item's own path.
                        tn.Tag = strSourceDirectory;

                        try
                        {
                            using (FileStream stream = File.OpenRead(strItemPath))
                            {
                                // ReaderFactory detects the archive format from the stream and
                                // reads entries forward only, so each entry has to be handled, and
                                // any extraction done, before MoveToNextEntry is called again.
                                IReader reader = SharpCompress.Readers.ReaderFactory.Open(stream, new ReaderOptions { LeaveStreamOpen = true });

                                // bNewContent and strData carry text from one entry to the next: a
                                // marker entry sets them, and the following entry uses that text
                                // in place of its own key.
                                bool bNewContent = false;

                                string strData = string.Empty;

                                int iEntry = 0;

                                try
                                {
                                    while (reader.MoveToNextEntry() == true)
                                    {
                                        // iEntry counts every entry, skipped ones included, and
                                        // supplies the fallback temp file name below.
                                        iEntry++;

                                        if (cancelRequested == true) break;

                                        try
                                        {
                                            // A marker entry is extracted to a fixed temp file,
                                            // read as UTF-8 text, stripped of a resource substring
                                            // and then skipped, so it gets no node of its own. If
                                            // extraction throws, the exception is swallowed and
                                            // the same entry falls through to the normal handling
                                            // below.
                                            if (reader.Entry.Key.ToLower().EndsWith(StringResources.GetString(32927)) == true)
                                            {
                                                string strOutPutdocx = strTempBinFolder + StringResources.GetString(32946) +
                                                                        StringResources.GetString(32971);

                                                // The old file is deleted first so the File.Exists
                                                // check after extraction succeeds only if this entry
                                                // was actually written.
                                                if (File.Exists(strOutPutdocx) == true)
                                                    File.Delete(strOutPutdocx);
                                                reader.WriteEntryToFile(strOutPutdocx, new SharpCompress.Common.ExtractionOptions { Overwrite = true });

                                                if (File.Exists(strOutPutdocx) == true)
                                                {
                                                    bNewContent = true;

                                                    byte[] ByteArray = File.ReadAllBytes(strOutPutdocx);
                                                    strData = System.Text.Encoding.UTF8.GetString(ByteArray);
                                                    strData = strData.Replace(StringResources.GetString(32980), "");
                                                }

                                                continue;
                                            }

                                        }

                                        catch
                                        {
                                        }


                                        try
                                        {
                                            string strFileText = reader.Entry.Key;

                                            // The flag is cleared on use, so the captured text
                                            // replaces the key of exactly one following entry.
                                            if (bNewContent == true)
                                            {
                                                bNewContent = false;
                                                strFileText = strData;
                                            }


                                            // Directory entries become nested nodes with no type
                                            // hint (-1), one node per '/'-separated segment.
                                            if (reader.Entry.IsDirectory == true)
                                            {
                                                AddPathNodes(strFileText, tn, -1);
                                                continue;
                                            }

                                            // Entries matching the same suffix and prefix set used
                                            // for loose files are mapped as full paths, so their
                                            // file name becomes the last node.
                                            if (strFileText.ToLower().EndsWith(StringResources.GetString(32983)) == true
                                                        | strFileText.ToLower().EndsWith(StringResources.GetString(32992)) == true
                                                        | strFileText.ToLower().EndsWith(StringResources.GetString(32999)) == true
                                                        | strFileText.ToLower().StartsWith(StringResources.GetString(32983)) == true)
                                            {
                                                AddPathNodes(strFileText, tn, -1);
                                                continue;
                                            }


                                            // An entry ending with this resource suffix is
                                            // extracted and inspected as a nested archive; only a
                                            // folder path gets nodes, never the entry's own file
                                            // name.
                                            if (strFileText.ToLower().EndsWith(StringResources.GetString(36201)) == true)
                                            {
                                                string strTempMessage = "";

                                                int iImage = -1;

                                                string strInput = string.Empty;

                                                string strFileOutPut = string.Empty;


                                                try
                                                {
                                                    // The fixed temp name is tried first; if deleting an
                                                    // old copy throws, a name with the entry index
                                                    // appended is used instead. If that delete also
                                                    // throws, the outer handler swallows it and this
                                                    // entry gets no nodes.
                                                    strFileOutPut = strTempBinFolder +
                                                                    StringResources.GetString(36212)
                                                                    + StringResources.GetString(32971);
                                                    if (File.Exists(strFileOutPut) == true)
                                                        File.Delete(strFileOutPut);
                                                }

                                                catch
                                                {
                                                    strFileOutPut = strTempBinFolder +
                                                                    StringResources.GetString(36212)
                                                                    + iEntry.ToString()
                                                                    + StringResources.GetString(32971);
                                                    if (File.Exists(strFileOutPut) == true)
                                                        File.Delete(strFileOutPut);
                                                }


                                                try
                                                {


                                                    if (strFileOutPut.Length > 0)
                                                    {
                                                        reader.WriteEntryToFile(strFileOutPut, new SharpCompress.Common.ExtractionOptions { Overwrite = true });

                                                        // SkipHTML returns 8 together with the first
                                                        // non-HTML file path inside the extracted file when
                                                        // it is a 7z archive; otherwise it returns -1 and
                                                        // strInput stays empty.
                                                        iImage = SkipHTML(strFileOutPut, ref strInput, ref strTempMessage);
                                                        if (iImage == 8)
                                                        {
                                                            // Turns the nested file path into its folder path by
                                                            // dropping a leading '/' and the last segment, for
                                                            // example "/docs/x/file.txt" becomes "docs/x". A
                                                            // path with no '/' left is kept as is.
                                                            if (strInput[0] == 0x2f)
                                                                strInput = strInput.Remove(0, 1);

                                                            int iLast = strInput.LastIndexOf('/');

                                                            if (iLast != -1)
                                                            {
                                                                strInput = strInput.Substring(0, iLast);
                                                            }
                                                        }
                                                    }
                                                }
                                                catch
                                                {
                                                }

                                                // Cuts the entry's own name off its key, so
                                                // "a/b!3/c.ext" becomes "a/b!3"; a key with no '/'
                                                // adds no node at all for this entry.
                                                int intPos = strFileText.LastIndexOf('/');

                                                if (intPos != -1)
                                                {
                                                    strFileText = strFileText.Substring(0, intPos);

                                                    // A trailing "!" plus an integer is removed from the
                                                    // last folder segment, so "a/b!3" becomes "a/b"; a
                                                    // non-numeric suffix such as "b!x" is kept.
                                                    intPos = strFileText.LastIndexOf('!');

                                                    if (intPos != -1)
                                                    {
                                                        string strSuffixTemp = string.Empty;

                                                        try
                                                        {
                                                            strSuffixTemp = strFileText.Substring(intPos + 1, strFileText.Length - (intPos + 1));
                                                            int fTempNumber;

                                                            bool bResult = int.TryParse(strSuffixTemp, out fTempNumber);
                                                            if (bResult == true)
                                                            {

                                                                strFileText = strFileText.Substring(0, intPos);
                                                            }
                                                        }
                                                        catch
                                                        {
                                                        }
                                                    }

                                                    // A folder path found inside the nested archive
                                                    // replaces the outer entry's folder path entirely,
                                                    // and iImage is passed on as the type hint.
                                                    if (strInput.Length > 0)
                                                    {
                                                        strFileText = strInput;
                                                    }


                                                    AddPathNodes(strFileText, tn, iImage);

                                                    continue;

                                                }

                                            }

                                        }
                                        catch
                                        {
                                        }
                                    } //end while(reader.MoveToNextEntry()==true){
                                }
                                catch
                                {
                                    // An exception while reading entries stops this archive and
                                    // colors the archive node and the most recently added node
                                    // red; nodes added so far stay in the tree.
                                    sourceRootNode.ForeColor = Color.Red;
                                    tn.ForeColor = Color.Red;
                                }
                            } //end using (FileStream stream = File.OpenRead(strItemPath)){

                        } //end try{
                        catch
                        {
                        }

                    }

                    else
                    {
                        // Non-archive files matching the suffix or prefix set are added as plain
                        // nodes with image index 30, without being opened.
                        if (strItemPath.ToLower().EndsWith(StringResources.GetString(32983)) == true
                                        | strItemPath.ToLower().EndsWith(StringResources.GetString(32992)) == true
                                        | strItemPath.ToLower().EndsWith(StringResources.GetString(32999)) == true
                                        | strItemPath.ToLower().StartsWith(StringResources.GetString(32983)) == true)
                        {
                            string strFileName = string.Empty;
                            int index = strItemPath.LastIndexOf('\\');
                            if (index != -1)
                            {
                                strFileName = strItemPath.Substring(index + 1);
                            }

                            folderTree.Invoke(new Add(AddTreeNode),
                                                                srcNode, strFileName,
                                                                30, 30);


                            tn = sourceRootNode;
                            tn.Tag = strSourceDirectory;

                        }
                        else
                        {
                            //TEXT
                            bool CheckForTableCreatorHeader = false;
                            // Other files are opened as text and added only when the first line
                            // begins with one of two resource markers, since IndexOf(...) == 0
                            // tests for a prefix. An empty file gives a null line, mapped to an
                            // empty string so the test fails; a file that cannot be opened is
                            // skipped.
                            try
                            {
                                StreamReader txtFile = null;

                                txtFile = new StreamReader(strItemPath);

                                if (txtFile != null)
                                {

                                    string strBaislineData = txtFile.ReadLine() ?? string.Empty;
                                    if (strBaislineData.IndexOf(StringResources.GetString(33065)) == 0
                                             || strBaislineData.IndexOf(StringResources.GetString(33076)) == 0)
                                    {
                                        CheckForTableCreatorHeader = true;
                                    }


                                    txtFile.Close();
                                }
                            }
                            catch
                            { }

                            if (CheckForTableCreatorHeader == true)
                            {
                                string strFileName = string.Empty;
                                int index = strItemPath.LastIndexOf('\\');
                                if (index != -1)
                                {
                                    strFileName = strItemPath.Substring(index + 1);
                                }

                                folderTree.Invoke(new Add(AddTreeNode),
                                                                    srcNode, strFileName,
                                                                    30, 30);

                                tn = sourceRootNode;
                                tn.Tag = strSourceDirectory;
                            }
                        }
                    }
                }//end for (int i = 0; i < ZipArray.Length; i++)

                strItemPath = string.Empty;
                // Second pass over the immediate subfolders: a subfolder gets a node and a
                // recursive scan only if some file anywhere beneath it passes the same tests used
                // above.
                string[] Dirs = Directory.GetDirectories(srcPath, StringResources.GetString(36194),
                                        System.IO.SearchOption.TopDirectoryOnly);
                for (int j = 0; j < Dirs.Length; j++)
                {
                    if (cancelRequested == true) break;

                    strItemPath = Dirs[j];
                    string strFileName = string.Empty;
                    int iIndex = strItemPath.LastIndexOf('\\');
                    if (iIndex != -1)
                    {
                        strFileName = strItemPath.Substring(iIndex + 1);
                    }

                    // AllDirectories makes this check cover the whole subtree, while the recursive
                    // call below still lists one level at a time.
                    string[] FileArray = Directory.GetFiles(strItemPath, StringResources.GetString(36194),
                                            System.IO.SearchOption.AllDirectories);

                    if (FileArray.Length > 0)
                    {
                        bool bExitFlag = false;

                        for (int i = 0; i < FileArray.Length; i++)
                        {
                            string strFile = FileArray[i];

                            // The first qualifying file ends the search; names are tested first,
                            // and only files that fail those tests are opened to read their first
                            // line.
                            if (strFile.ToLower().EndsWith(StringResources.GetString(32983)) == true
                                        | strFile.ToLower().EndsWith(StringResources.GetString(32992)) == true
                                        | strFile.ToLower().EndsWith(StringResources.GetString(32999)) == true
                                        | strFile.ToLower().StartsWith(StringResources.GetString(32983)) == true
                                        | strFile.ToLower().EndsWith(StringResources.GetString(33046)) == true
                                        | strFile.ToLower().EndsWith(StringResources.GetString(33053)) == true)
                            {
                                bExitFlag = true;
                                break;
                            }


                            //TEXT
                            bool CheckForTableCreatorHeader = false;
                            try
                            {
                                StreamReader txtFile = null;

                                txtFile = new StreamReader(strFile);

                                if (txtFile != null)
                                {

                                    string strBaislineData = txtFile.ReadLine() ?? string.Empty;
                                    if (strBaislineData.IndexOf(StringResources.GetString(33065)) == 0
                                             || strBaislineData.IndexOf(StringResources.GetString(33076)) == 0)
                                    {
                                        CheckForTableCreatorHeader = true;
                                    }


                                    txtFile.Close();
                                }
                            }
                            catch
                            { }

                            if (CheckForTableCreatorHeader == true)
                            {
                                bExitFlag = true;
                                break;
                            }




                        }

                        // Adds the folder node, with image indices 29 and 28, and recurses with it
                        // as the parent, so the tree follows the folder structure down to
                        // qualifying files. A subtree with no qualifying file gets no nodes.
                        if (bExitFlag == true)
                        {

                            folderTree.Invoke(new Add(AddTreeNode),
                                                                      srcNode, strFileName,
                                                                      29, 28);
                            tn = sourceRootNode;
                            tn.Tag = strSourceDirectory;

                            ProcessExtractZip(strItemPath, tn);
                        }

                    }

                }//end for (int j = 0; j < Dirs.Length; j++)

            }
            catch
            {

            }



        }


        /// <summary>
        /// Opens strFilePath as a 7z archive when it is one and looks for the first non-directory
        /// entry whose name does not end in .htm or .html. When it finds one it returns 8, sets
        /// strEntryPath to that entry's key with backslashes turned into '/', and sets strEntryName
        /// to the part after the last '/'; for example "docs\x\file.txt" gives "docs/x/file.txt"
        /// and "file.txt". A file that is not 7z, or has no such entry, returns -1 and leaves both
        /// ref arguments unchanged; exceptions are swallowed.
        /// </summary>
        private int SkipHTML(string strFilePath, ref string strEntryPath, ref string strEntryName)
        {
            int iType = -1;

            try
            {
                if (SevenZipArchive.IsSevenZipFile(strFilePath) == true)
                {
                    using (SevenZipArchive archive = SevenZipArchive.Open(strFilePath))
                    {
                        foreach (SevenZipArchiveEntry entry in archive.Entries)
                        {
                            if (entry.IsDirectory == true)
                                continue;

                            string strKey = entry.Key.Replace('\\', '/');

                            // The key is lowered only for the extension test; the stored path
                            // keeps its original case.
                            if (strKey.ToLower().EndsWith(".htm") == true
                                    | strKey.ToLower().EndsWith(".html") == true)
                                continue;

                            strEntryPath = strKey;
                            strEntryName = strKey.Substring(strKey.LastIndexOf('/') + 1);
                            iType = 8;
                            break;
                        }
                    }
                }
            }
            catch
            {
            }

            return iType;
        }


        /// <summary>
        /// Creates or reuses one node per '/'-separated segment of strPath, then recurses on the
        /// remainder with the node just handled as the new parent. For example "a!2/b/" adds or
        /// finds "a" under parentNode, then "b" under "a"; the trailing '/' leaves an empty
        /// remainder, which ends the recursion without adding a blank node.
        /// </summary>
        private void AddPathNodes(string strPath, TreeNode parentNode, int iType)
        {
            try
            {
                string strPart = string.Empty;
                bool bHasSlash = true;

                int iSlash = strPath.IndexOf('/', 0);

                if (iSlash != -1)
                {
                    bHasSlash = true;
                    strPart = strPath.Substring(0, iSlash);
                }
                else
                {
                    bHasSlash = false;
                    strPart = strPath;
                }

                // A segment equal to this resource string stops the whole path here: neither it
                // nor any later segment is added.
                if (strPart == StringResources.GetString(24250))
                    return;

                string strName = strPart;

                // A trailing "!" followed by an integer is removed before use, as in
                // ProcessExtractZip, so "b!3" and "b" share one node.
                int iMark = strName.LastIndexOf('!');

                if (iMark != -1)
                {
                    string strNumber = string.Empty;

                    try
                    {
                        strNumber = strName.Substring(iMark + 1, strName.Length - (iMark + 1));
                        int iNumber;

                        bool bResult = int.TryParse(strNumber, out iNumber);
                        if (bResult == true)
                        {
                            strName = strName.Substring(0, iMark);
                        }
                    }
                    catch
                    {
                    }
                }

                // The image comes from the lowered, trimmed name and the iType hint, and the first
                // matching branch wins, with 6 when nothing matches. The resource string 36290
                // blocks the first two branches and sends the name to image 4 instead. An iType of
                // 6, 11 or 15 selects its branch unless an earlier branch matches first.
                string strKey = strName.ToLower().Trim();

                int iImage = 6;

                if ((iType == 6
                        || strKey.Contains(StringResources.GetString(36227)) == true
                        || strKey.Contains(StringResources.GetString(36252)) == true
                        || strKey.Contains(StringResources.GetString(36271)) == true
                        || strKey.Contains(StringResources.GetString(27450)) == true)
                    && strKey.Contains(StringResources.GetString(36290)) == false)
                {
                    iImage = 3;
                }
                else if ((iType == 11
                        || strKey.Contains(StringResources.GetString(27467)) == true)
                    && strKey.Contains(StringResources.GetString(36290)) == false)
                {
                    iImage = 2;
                }
                else if (strKey.Contains(StringResources.GetString(27376)) == true
                        || strKey.Contains(StringResources.GetString(36290)) == true)
                {
                    iImage = 4;
                }
                else if (strKey.Contains(StringResources.GetString(27416)) == true)
                {
                    iImage = 5;
                }
                else if (strKey.Contains(StringResources.GetString(23137)) == true)
                {
                    iImage = 8;
                }
                else if (strKey.Contains(StringResources.GetString(27429)) == true
                        || strKey.Contains(StringResources.GetString(27534)) == true)
                {
                    iImage = 17;
                }
                else if (strKey.Contains(StringResources.GetString(27523)) == true)
                {
                    iImage = 13;
                }
                else if (iType == 15
                        || strKey.Contains(StringResources.GetString(27495)) == true)
                {
                    iImage = 18;
                }

                TreeNode tnChild = null;

                // A missing node is added through Invoke and read back from sourceRootNode, an
                // existing one is reused, and either way it gets the source directory as its Tag.
                if (parentNode.Nodes.ContainsKey(strName) == false)
                {
                    folderTree.Invoke(new Add(AddTreeNode),
                                                        parentNode, strName,
                                                        iImage, iImage);
                    tnChild = sourceRootNode;
                }
                else
                {
                    tnChild = parentNode.Nodes[strName];
                }

                tnChild.Tag = strSourceDirectory;

                if (bHasSlash == true)
                {
                    // Remove(0, iSlash + 1) drops the segment and its '/', so "a/b/c" leaves "b/c"
                    // for the recursive call.
                    strPart = strPath.Remove(0, iSlash + 1);

                    if (strPart.Length > 0)
                    {
                        AddPathNodes(strPart, tnChild, iType);
                    }
                }
            }
            catch
            {
            }
        }

    }
}
