/*
 * Builds a tree of a source the user picks, either a folder or a set of archive files, and then
 * starts a migration from the selected mailbox rows. The two source buttons reset the trees and
 * the filesSelected/folderSelected flags, then start bgWorkerScan. openLocalFolder_DoWork, a
 * DoWork handler, calls FillTree, which adds nodes through folderTree.Invoke and ends in
 * ShowEverything, which moves itself onto the UI thread to sort, expand and select. For .zip and
 * .tar files, FillTree reads the entries with a SharpCompress reader and adds directories,
 * HTML-like files and the folders of .7z entries through AddPathNodes, writing .rar and .7z
 * entries to a scratch temp folder first. cancelRequested is checked for each entry and cleared by
 * ShowEverything and both source buttons. btnMigrate_Click gathers column-1 values into
 * mailboxAddresses, and for modes 22 to 24 it reaches ProcessMaster, which gathers column-0 keys
 * and picks StartImport or StartImportAlternate.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using SharpCompress.Archives;
using SharpCompress.Common;
using SharpCompress.Readers;
using SharpCompress.Writers;

namespace DalveLia
{
    public partial class MainWindow : Form
    {
        /// <summary>
        /// Copied into exportFormat each time the tab selection changes.
        /// </summary>
        private string strNoMigrationVersion;
        /// <summary>
        /// True after a folder was picked with btnInputFolder_Click; btnSelectSource_Click reads it
        /// to decide whether the old tree must be cleared before files replace a folder.
        /// </summary>
        private bool folderSelected;
        /// <summary>
        /// Path shown as the current source: the first chosen file after a file scan, and then
        /// overwritten by ShowEverything with the first root node's FullPath.
        /// </summary>
        private string selectedSourcePath;
        /// <summary>
        /// Emptied before each scan starts.
        /// </summary>
        private List<string> scanResults = new List<string>();

        /// <summary>
        /// FillTree
        /// 
        /// </summary>
        public void FillTree()
        {
            // Fill out the tree

            try
            {
                // Delete the Temporary directory if it exists
                string tempDir = Path.GetTempPath();
                // Appends the name of a scratch subfolder, where .rar and .7z entries are written
                // before they are inspected.
                tempDir += "\\GoogleTakeoutExtracted";
                // Deleting and recreating the folder gives every fill an empty scratch folder.
                // Errors are swallowed, so if the folder can't be made, the later temp writes
                // throw and are absorbed by the per-entry catches.
                try
                {
                    // Delete with recursive true removes leftovers from a previous scan, including
                    // any Archive.rar or TempFile*.7z.
                    bool boolExists = Directory.Exists(tempDir);

                    if (boolExists)
                    {
                        Directory.Delete(tempDir, true);
                        Directory.CreateDirectory(tempDir);
                    }
                    else
                    {
                        Directory.CreateDirectory(tempDir);
                    }
                }
                catch
                { }

                // filesSelected is set true by btnSelectSource_Click and false by
                // btnInputFolder_Click, so this branch handles a folder source and the else branch
                // handles picked archive files.
                if (!filesSelected)
                {
                    // The tree counts as empty unless folderTree exists and has at least one root
                    // node; an exception while checking also leaves it treated as empty.
                    bool boolEmpty = true;
                    try
                    {
                        if (folderTree != null)
                        {
                            if (folderTree.Nodes.Count > 0)
                                boolEmpty = false;
                        }
                    }
                    catch
                    {
                    }


                    // Find the top most directory
                    // Add 2 nodes, which will be the source directory
                    TreeNode tn = null;

                    // Only an empty tree gets a new root named after the machine. Otherwise the
                    // existing first root is reused, so further sources are added under the same
                    // root.
                    if (boolEmpty)
                    {
                        // Invoke runs AddTreeNode on the thread that owns folderTree, so the call
                        // works when FillTree runs from the DoWork handler. The arguments are the
                        // parent (null for a root), the text and two image indices.
                        folderTree.Invoke(new Add(AddTreeNode), null, System.Environment.MachineName, 0, 0);

                        // The code reads sourceRootNode right after each Invoke and treats it as
                        // the node just added; every later step relies on that.
                        tn = sourceRootNode;
                    }
                    else
                    {
                        // For a non-empty tree, the parent for the source node is the first root.
                        tn = folderTree.Nodes[0];
                    }

                    // Find the top srce directory
                    folderTree.Invoke(new Add(AddTreeNode), tn, strSourceDirectory, 29, 28);

                    // tn now points at the source directory node just added, and it becomes the
                    // parent for ProcessExtractZip.
                    tn = sourceRootNode;

                    // The Tag keeps the full source directory path on the node, apart from its
                    // display text.
                    tn.Tag = strSourceDirectory;

                    // Insert the list
                    ProcessExtractZip(sourceNameBox.Text, tn);

                    // Display everything
                    ShowEverything();
                }
                else
                {
                    // New source so populate the tree

                    string strSource = "";

                    // FileNames holds every file chosen in the dialog; each one becomes a child
                    // node of the source directory node.
                    string[] arrSourceFiles = sourceFileDialog.FileNames;

                    // The count drives the loop below. With zero files the block is skipped, and
                    // the indexing after the loop throws into the outer catch, so ShowEverything
                    // is not reached.
                    int intSourceFiles = arrSourceFiles.Length;

                    // Give a generic name to the topmost directory
                    if (arrSourceFiles.Length > 0)
                    {
                        string strFileName = "";
                        // Finds the last backslash of the first file. For
                        // "C:\Exports\archive-001.zip" it is at 10, so strFileName is
                        // "C:\Exports\" and strSourceDirectory is "C:\Exports".
                        int intFile = arrSourceFiles[0].LastIndexOf('\\');
                        if (intFile != -1)
                        {
                            strFileName = arrSourceFiles[0].Substring(0, intFile + 1);

                            // The directory of the first file stands for all of them and becomes
                            // the text of the source node. A path with no backslash skips all node
                            // building.
                            strSourceDirectory = arrSourceFiles[0].Substring(0, intFile);

                            // Same emptiness test as the folder branch; an exception while
                            // checking leaves the tree treated as empty.
                            bool boolEmpty = true;
                            try
                            {
                                if (folderTree != null)
                                {
                                    if (folderTree.Nodes.Count > 0)
                                        boolEmpty = false;
                                }
                            }                            
                            catch
                            {}


                            // Find the top most directory
                            // Add 2 nodes, which will be the source directory
                            TreeNode tn = null;

                            // With an empty tree a machine-name root is created first. With an
                            // existing one, new files go under the current first root beside
                            // earlier sources.
                            if (boolEmpty)
                            {
                                folderTree.Invoke(new Add(AddTreeNode), null, System.Environment.MachineName, 0, 0);

                                tn = sourceRootNode;
                            }
                            else
                            {
                                // Reuses the first root as the parent for this source directory
                                // node.
                                tn = folderTree.Nodes[0];
                            }

                            // Find the top srce directory
                            folderTree.Invoke(new Add(AddTreeNode), tn, strSourceDirectory, 29, 28);

                            // tn is now the source directory node, the parent of one node per
                            // selected file.
                            tn = sourceRootNode;

                            // The Tag keeps the directory path, matching the text used for the
                            // node.
                            tn.Tag = strSourceDirectory;

                            // Go through all the selected filenames
                            for (int i = 0; i < intSourceFiles; i++)
                            {
                                // The full path is kept for opening the file; only the bare name
                                // is shown in the tree.
                                strSource = arrSourceFiles[i];

                                // Stays empty if the path has no backslash, so the node would be
                                // added with empty text.
                                string strSourceOnly = "";
                                // Takes everything after the last backslash, e.g.
                                // "C:\Exports\archive-001.zip" gives "archive-001.zip".
                                int intSource = strSource.LastIndexOf('\\');
                                if (intSource != -1)
                                {
                                    // Bare file name, used as the node text.
                                    strSourceOnly = strSource.Substring(intSource + 1);
                                }

                                // The length test needs more than five characters, so a name that
                                // is exactly ".part" is left alone.
                                if (strSourceOnly.Length > 5)
                                {
                                    // Takes the last five characters to test for the ".part"
                                    // suffix.
                                    string strEXEorEtc = strSourceOnly.Substring(strSourceOnly.Length - 5, 5);
                                    // e.g. "archive-002.zip.part" is shown as "archive-002.zip".
                                    // Only the display name changes: the check below uses the full
                                    // path, so a file still ending in .part on disk is listed but
                                    // not opened.
                                    if (strEXEorEtc == ".part")
                                        strSourceOnly = strSourceOnly.Replace(".part", "");                                    
                                }

                                // .part
                                // Add a node so we can see it in the FolderTree 
                                folderTree.Invoke(new Add(AddTreeNode), tn, strSourceOnly, 30, 30);

                                // tnsrc is the node for this file, and every entry found inside
                                // the archive is added beneath it.
                                TreeNode tnsrc = sourceRootNode;

                                // The file node is tagged with the directory, not the file's own
                                // path.
                                tnsrc.Tag = strSourceDirectory;


                                // Failures to open or read one archive are swallowed here, so the
                                // loop carries on with the next selected file.
                                try
                                {
                                    // Only names ending in .zip or .tar, in any case, are read;
                                    // other files get a node with no children.
                                    if (strSource.ToLower().EndsWith(".zip") || strSource.ToLower().EndsWith(".tar"))
                                    {
                                        // Now do the wrtites
                                        using (Stream stream = System.IO.File.OpenRead(strSource))
                                        {
                                            // ReaderFactory.Open gives a forward-only reader that
                                            // finds the format itself. LeaveStreamOpen keeps the
                                            // using block in charge of closing the stream, and
                                            // entries must be handled in order as they are
                                            // reached.
                                            IReader reader = ReaderFactory.Open(stream, new ReaderOptions { LeaveStreamOpen = true });

                                            // Set when a .rar entry was written out and read back.
                                            // It makes the next entry use strFilePath in place of
                                            // its own key, and it is cleared once that happens.
                                            bool boolChilkat = false;
                                            // Text read back from the last .rar entry, waiting to
                                            // stand in for the next entry's path.
                                            string strFilePath = string.Empty;

                                            // Counts entries from 1 and is used only to build a
                                            // fallback temp file name.
                                            int intIndexNumber = 0;

                                            try
                                            {
                                                // MoveToNextEntry advances the forward-only reader.
                                                // Exceptions thrown by it land in the outer catch,
                                                // which marks the nodes red.
                                                while (reader.MoveToNextEntry())
                                                {
                                                    // Incremented before the cancel check, so a canceled
                                                    // entry still counts.
                                                    intIndexNumber++;

                                                    // cancelRequested is shared with the UI. Breaking
                                                    // leaves the remaining entries of this archive
                                                    // unlisted, and the other selected files are still
                                                    // processed.
                                                    if (cancelRequested == true)
                                                        break;

                                                    // See if it is .rar
                                                    try
                                                    {
                                                        // A .rar entry is not added to the tree itself; the
                                                        // continue below skips the path handling for it.
                                                        if (reader.Entry.Key.ToLower().EndsWith(".rar"))
                                                        {
                                                            // Always the same file name in the scratch folder,
                                                            // so each .rar entry overwrites the last one.
                                                            string strArchive = tempDir + "\\" + "Archive.rar";

                                                            // The old copy is deleted first, so the Exists check
                                                            // after the write reflects this entry only.
                                                            bool boolExists1 = System.IO.File.Exists(strArchive);
                                                            if (boolExists1)
                                                                File.Delete(strArchive);

                                                            // Writes the current entry's data to disk; Overwrite
                                                            // true lets it replace a file that still exists.
                                                            reader.WriteEntryToFile(strArchive, new ExtractionOptions { Overwrite = true });


                                                            // Only a file that was really written arms the flag
                                                            // for the next entry.
                                                            boolExists1 = System.IO.File.Exists(strArchive);
                                                            if (boolExists1)
                                                            {
                                                                // Use Chilkat
                                                                boolChilkat = true;

                                                                // The whole file is read and decoded as UTF-8 text,
                                                                // and that text is used as a path.
                                                                byte[] arrBytes = File.ReadAllBytes(strArchive);
                                                                strFilePath = System.Text.Encoding.UTF8.GetString(arrBytes);

                                                                strFilePath = strFilePath.Replace("Unrar64.exe", "");
                                                            }

                                                            // Moves to the next entry, whose path will be
                                                            // replaced by strFilePath.
                                                            continue;
                                                        }
                                                    }
                                                    catch
                                                    { }

                                                    // Archive entry keys use '/' separators, which the
                                                    // trimming below depends on.
                                                    string strOrg_sPath = "";
                                                    try
                                                    {
                                                        // By default the entry's own key is the path that
                                                        // gets added to the tree.
                                                        strOrg_sPath = reader.Entry.Key;

                                                        // Consumes the flag set by a preceding .rar entry,
                                                        // so the swap applies to exactly one following
                                                        // entry.
                                                        if (boolChilkat)
                                                        {
                                                            boolChilkat = false;
                                                            strOrg_sPath = strFilePath;
                                                        }

                                                        // Directory entries are added with -1 as the last
                                                        // argument to AddPathNodes; .7z folders pass the
                                                        // value from SkipHTML instead.
                                                        if (reader.Entry.IsDirectory)
                                                        {
                                                            // Add files in this directory to the Grid
                                                            AddPathNodes(strOrg_sPath, tnsrc, -1);
                                                            // Directories need no further handling.
                                                            continue;
                                                        }
                                                        else
                                                        {
                                                            // Keys ending in .htm, .html or .mht, in any case,
                                                            // or starting with ".htm", are added with -1 like
                                                            // directories.
                                                            if (strOrg_sPath.ToLower().EndsWith(".htm") || strOrg_sPath.ToLower().EndsWith(".html") || strOrg_sPath.ToLower().EndsWith(".mht") || strOrg_sPath.ToLower().StartsWith(".htm"))
                                                            {
                                                                // Add metadata to the Grid
                                                                AddPathNodes(strOrg_sPath, tnsrc, -1);
                                                                // Skips the .7z check for these files.
                                                                continue;
                                                            }
                                                            else
                                                            {
                                                                // Only .7z entries reach the extraction below; other
                                                                // plain files add nothing to the tree.
                                                                if (strOrg_sPath.ToLower().EndsWith(".7z"))
                                                                {
                                                                    // Filled by SkipHTML through ref, but not used
                                                                    // afterwards in this method.
                                                                    string strarr_sIndex = "";
                                                                    // Stays -1 unless SkipHTML returns a value, and is
                                                                    // passed to AddPathNodes as is.
                                                                    int intPacked = -1;
                                                                    // Filled by SkipHTML. When non-empty it replaces the
                                                                    // folder path worked out from the entry key.
                                                                    string strDateTicks = string.Empty;

                                                                    // Write it out to a Temporary file
                                                                    string strTempFilePath = string.Empty;

                                                                    // The first try reuses TempFile.7z. If deleting it
                                                                    // throws, the catch switches to a name with the
                                                                    // entry index, e.g. entry 12 gives TempFile12.7z.
                                                                    try
                                                                    {
                                                                        strTempFilePath = tempDir + "\\" + "TempFile.7z";
                                                                        bool boolExists1 = System.IO.File.Exists(strTempFilePath);
                                                                        if (boolExists1)
                                                                            File.Delete(strTempFilePath);
                                                                    }
                                                                    catch
                                                                    {
                                                                        // If deleting this fallback file also throws, the
                                                                        // exception escapes to the per-entry catch and the
                                                                        // entry adds no node.
                                                                        strTempFilePath = tempDir + "\\" + "TempFile" + intIndexNumber.ToString() + ".7z";

                                                                        // Just in case we have to give a different name !!
                                                                        bool boolExists1 = System.IO.File.Exists(strTempFilePath);
                                                                        if (boolExists1)
                                                                            File.Delete(strTempFilePath);
                                                                    }


                                                                    // Writes the entry to disk so SkipHTML can read the
                                                                    // file by path.
                                                                    try
                                                                    {
                                                                        if (strTempFilePath.Length > 0) // The file name could quailfy ?? But the only way we can tell is to write it out and then we check the length
                                                                        {
                                                                            // Write it out to the temporary directory
                                                                            reader.WriteEntryToFile(strTempFilePath, new ExtractionOptions { Overwrite = true });

                                                                            // Read the file to determine if we think it is a 7z file
                                                                            intPacked = SkipHTML(strTempFilePath, ref strDateTicks, ref strarr_sIndex);
                                                                            // Only a return of 8 trims strDateTicks here; with
                                                                            // any other return, a non-empty strDateTicks is
                                                                            // still used below, untrimmed.
                                                                            if (intPacked == 8)
                                                                            {
                                                                                // An empty strDateTicks makes this index throw,
                                                                                // which the catch below absorbs, leaving
                                                                                // strDateTicks empty and intPacked at 8.
                                                                                if (strDateTicks[0] == '/')
                                                                                    strDateTicks = strDateTicks.Remove(0, 1);

                                                                                // Strip off any file name
                                                                                int intSeperator = strDateTicks.LastIndexOf('/');
                                                                                // e.g. "/Mail/Inbox/item.eml" becomes
                                                                                // "Mail/Inbox/item.eml" after the leading slash is
                                                                                // removed, then "Mail/Inbox" here.
                                                                                if (intSeperator != -1)
                                                                                {
                                                                                    // Keeps everything before the last '/', so the path
                                                                                    // names a folder.
                                                                                    strDateTicks = strDateTicks.Substring(0, intSeperator);

                                                                                }

                                                                            }
                                                                        }
                                                                    }
                                                                    catch
                                                                    {}

                                                                    // See if we can create a filemetadata entry for this .7z file so we can see it in the tree
                                                                    // USe the strOrg_sPath

 
                                                                    // Strip off any file name
                                                                    int intSeperator1 = strOrg_sPath.LastIndexOf('/');
                                                                    // A .7z entry at the top of the archive, with no
                                                                    // '/', adds no node at all.
                                                                    if (intSeperator1 != -1)
                                                                    {
                                                                        // Get rid of any filename
                                                                        strOrg_sPath = strOrg_sPath.Substring(0, intSeperator1);

                                                                        // Google puts !Index# in some folder names - get rid of it
                                                                        int intIndex = strOrg_sPath.LastIndexOf('!');
                                                                        // e.g. "Export/Mail!3" becomes "Export/Mail" because
                                                                        // "3" parses as an int. "Export/Mail!x" is kept, and
                                                                        // so is a trailing '!', which leaves an empty string
                                                                        // that fails TryParse.
                                                                        if (intIndex != -1)
                                                                        {
                                                                            // We need to see it there is a number after !
                                                                            string strIndexData = string.Empty;
                                                                            try
                                                                            {
                                                                                // Takes the text after the last '!' up to the end,
                                                                                // for the integer test.
                                                                                strIndexData = strOrg_sPath.Substring(intIndex + 1, strOrg_sPath.Length - (intIndex + 1));
                                                                                // The parsed number is not used; only whether
                                                                                // parsing succeeded matters.
                                                                                int intIndexValue;
                                                                                bool boolOK = int.TryParse(strIndexData, out intIndexValue);
                                                                                // int.TryParse also accepts a leading sign, so "!-1"
                                                                                // is stripped too.
                                                                                if (boolOK)
                                                                                {
                                                                                    // Everything after ! is a number - get rid of !Index...
                                                                                    strOrg_sPath = strOrg_sPath.Substring(0, intIndex);
                                                                                }
                                                                            }
                                                                            catch
                                                                            {}
                                                                        }

                                                                        // Use the actual datetime structure from the 7z file
                                                                        if (strDateTicks.Length > 0)
                                                                        {
                                                                            // The whole trimmed entry path is discarded in favor
                                                                            // of the path read from the extracted file.
                                                                            strOrg_sPath = strDateTicks;
                                                                        }

                                                                        // The value from SkipHTML travels with the path, so
                                                                        // AddPathNodes gets -1 for directories and HTML
                                                                        // files and this value for .7z folders.
                                                                        AddPathNodes(strOrg_sPath, tnsrc, intPacked);
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                    catch
                                                    {}
                                                }
                                            }
                                            catch
                                            {
                                                // Some partial archives don't have a CRC so they throw an exception when we try to copy the data
                                                // Add them anyway so we give the user something to look at !!
                                                sourceRootNode.ForeColor = System.Drawing.Color.Red;
                                                // Both the shared root reference and this file's
                                                // node are colored red. Entries added before the
                                                // failure remain in the tree.
                                                tnsrc.ForeColor = System.Drawing.Color.Red;
                                            }
                                        }
                                    }
                                }
                                catch
                                {}
                            }
                        }

                        // Display the first one
                        sourceFileDialog.FileName = arrSourceFiles[0];
                        // Records the first chosen file, but ShowEverything overwrites this with
                        // the first root node's FullPath once the tree has nodes.
                        selectedSourcePath = sourceFileDialog.FileName;

                        // Display everything
                        ShowEverything();
                    }
                }
            }
            catch(Exception)
            {}
        } // public void FillTree()

        /// <summary>
        /// Runs on the UI thread. Called from the worker, it invokes itself synchronously through
        /// the form and returns, so the body below only ever runs on the owning thread.
        /// </summary>
        private void ShowEverything()
        {
            // Any failure, such as a disposed form during Invoke, is swallowed, which can leave
            // the progress bar visible.
            try
            {
                if (folderTree.InvokeRequired)
                {
                    // this.Invoke blocks the worker until the UI thread finishes the body, so
                    // FillTree and the DoWork handler end only after the tree has been shown.
                    this.Invoke(new Show(ShowEverything), new object[] { });
                    return;
                }
                else
                {
                    // Hides the busy indicators that the source buttons showed before starting the
                    // scan.
                    readingSourceLabel.Visible = false;
                    // Clears any cancel from this scan, so the next scan starts fresh.
                    cancelRequested = false;

                    scanProgressBar.Visible = false;

                    // Sorts before expanding and selecting, so the first root selected is the
                    // first one in sorted order.
                    folderTree.Sort();

                    if (folderTree.Nodes.Count > 0)
                    {
                        // A root's FullPath is just its text, so this becomes the root's label,
                        // e.g. the machine name when FillTree created the root.
                        selectedSourcePath = folderTree.Nodes[0].FullPath;
                        folderTree.ExpandAll();
                        folderTree.SelectedNode = folderTree.Nodes[0];

                        folderTree.Focus();
                    }
                    else
                    {
                        // With no nodes, the source directory path is used instead.
                        selectedSourcePath = strSourceDirectory;
                        folderTree.ExpandAll();
                        folderTree.Focus();
                    }
                }
            }
            catch
            {}
        }
        // showEverything

        private void openLocalFolder_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Every exception from the scan is swallowed here. FillTree already swallows its
                // own, so this mainly guards the call itself.
                FillTree();
            }
            catch
            {}
        } // openLocalFolder_DoWork(object sender, DoWorkEventArgs e)

        /// <summary>
        /// Only real rows (index 0 and up) in the third column open the menu, so clicks on the
        /// header and in other columns are ignored.
        /// </summary>
        private void dataGridViewLog_CellMouseDown(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex == 2) // Error Column
            {
                // The row index is stored in the menu's Tag before showing it, so the menu's
                // handlers can tell which log row was clicked.
                dicSender.Tag = e.RowIndex;
                dicSender.Show(Cursor.Position);
            }            
        }
        // dataGridViewLog_CellMouseDown(object sender, DataGridViewCellEventArgs e)


        private void btnMigrate_Click(object sender, EventArgs e)
        {
            // Turns false if any row's value equals "Exception" after trimming; it then blocks the
            // whole run.
            bool AllOK = true;
            // Emptied on every click, so the list holds only the rows present at this click.
            mailboxAddresses.Clear();

            // Find the table
            foreach (DataGridViewRow row in dgvMBSelected.Rows)
            {
                try
                {
                    // Find the table
                    string strValue = row.Cells[1].Value.ToString();
                    try
                    {
                        // e.g. "Exports\box1.json" has its backslash at 7, leaving "box1.json" and
                        // then "box1". A value with no backslash is kept whole and its suffixes
                        // stay.
                        int intSlash = strValue.IndexOf(@"\", 0);

                        if (intSlash != -1)
                        {
                            // Everything up to and including the first "\" can go
                            strValue = strValue.Remove(0, intSlash + 1);

                            // Strip off the suffixes
                            strValue = strValue.Replace(".json", "");
                            // Replace removes each occurrence, not just one at the end.
                            strValue = strValue.Replace(".tgz", "");
                        }
                    }
                    catch
                    {}

                    // Added even when the value is "Exception", so the list still has one entry
                    // per readable row. Rows with a null cell throw at ToString and are left out.
                    mailboxAddresses.Add(strValue);

                    // Compared after trimming, so a value reading "prefix\Exception.json" also
                    // blocks the run.
                    if (strValue == "Exception")
                    {
                        AllOK = false;
                    }
                }
                catch
                {}
            }

            if (!AllOK)
            {
                // The migration is refused and the button stays enabled, so the user can fix the
                // rows and retry.
                string strMessage = "Can't Execute --- There is at least one entry with a problem \n";
                MessageBoxButtons buttonYesNo = MessageBoxButtons.OK;
                DialogResult result = MessageBox.Show(strMessage, appCaption, buttonYesNo, MessageBoxIcon.Warning);
            }
            else
            {
                // Disabled before the mode check, so for a mode other than 22, 23 or 24 the button
                // stays disabled and nothing starts.
                migrateButton.Enabled = false;

                // Switches to the first tab, where progress is shown.
                mainTabs.SelectedIndex = 0;

                // Display the appropriate destination for the progress
                if (exportMode == 22)
                {
                    // Need to login into Notes
                    RegisterNotesAccount();
                }
                else
                {
                    // Modes 23 and 24 go straight to ProcessMaster; mode 22 reaches it too,
                    // through RegisterNotesAccount.
                    if (exportMode == 23 || exportMode == 24)
                    {
                        ProcessMaster();
                    }
                }
            }
        }

        private void ProcessMaster()
        {
            // Rebuilt from scratch on each call, so it reflects the current rows.
            mailboxNameKeys.Clear();

            foreach (DataGridViewRow row in dgvMBSelected.Rows)
            {
                try
                {
                    // Collected from column 0 separately from mailboxAddresses, so a row with a
                    // null cell here is missing from this list alone.
                    mailboxNameKeys.Add(row.Cells[0].Value.ToString());
                }
                catch
                {}
            }

            // Only mode 23 calls StartImport; 24, and 22 through RegisterNotesAccount, call
            // StartImportAlternate.
            if (exportMode == 23)
                StartImport();
            else
                StartImportAlternate();
        }

        private void RegisterNotesAccount()
        {
            // Adds nothing of its own, so mode 22 ends up on the StartImportAlternate path.
            ProcessMaster();
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {

            // Forces the first tab on every change. Setting it while already at 0 raises no
            // further change event.
            mainTabs.SelectedIndex = 0; 
            migrateStatusIcon.Visible = false;
            migrateStatusLabel.Visible = false;
            migrateStatusLabel.Text = "";

            // Resets the chosen export format every time the tab selection changes.
            exportFormat = strNoMigrationVersion;

            // Hides the folder output controls and shows the account and password fields instead,
            // resetting the panel to account entry.
            folderPicker.Enabled = false;
            folderPicker.Visible = false;
            formatLabel.Visible = false;

            saveToLabel.Visible = false;
            folderNameTextBox.Visible = false;
            browseButton.Visible = false;

            accountLabel.Visible = true;
            accountNameTextBox.Visible = true;

            passwordLabel.Visible = true;
            passwordTextBox.Visible = true;

            accountNameTextBox.Enabled = true;
            passwordTextBox.Enabled = true;
            saveToTextBox.Enabled = true;
            saveToOptionTextBox.Enabled = true;

            // The start button label is reset to the same text every time.
            startButton.Text = "Migrate (Start)";
        }

        private void tabControl1_Click(object sender, EventArgs e)
        {
            // Compares the trimmed tab caption, so only a tab whose text is exactly "Migrate" is
            // affected.
            string strTab = mainTabs.SelectedTab.Text.Trim();
            if (strTab == "Migrate")
            {
                startButton.Text = "Migrate (Start)";

                // In modes 22 to 24 with confirmCheckBox checked, the label is set again to the
                // same text.
                if (exportMode == 22 || exportMode == 23 || exportMode == 24)
                {
                    if (confirmCheckBox.Checked)
                        startButton.Text = "Migrate (Start)";
                }
            }
        }

        private void chkHideAllFields_CheckedChanged(object sender, EventArgs e)
        {
             // The label ends up the same whether the box is checked or not.
             if (confirmCheckBox.Checked)
                startButton.Text = "Migrate (Start)";
            else
                startButton.Text = "Migrate (Start)";
        }

        private void chkReloadSource_CheckedChanged(object sender, EventArgs e)
        {
            // The version picker is usable only while chooseVersionCheckBox is checked.
            if (chooseVersionCheckBox.Checked)
                migrationVersionPicker.Enabled = true;
            else
                migrationVersionPicker.Enabled = false;
        }

        private void cmbMigrationVersions_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Keeps the picker's index; -1 when nothing is selected.
            migrationVersionIndex = migrationVersionPicker.SelectedIndex;
        }

        private void btnSelectSource_Click(object sender, EventArgs e)
        {
            try
            {
                DialogResult result = sourceFileDialog.ShowDialog();

                // Any result other than Cancel counts as a selection.
                if (result != DialogResult.Cancel)
                {
                    // Clear the existing tree
                    if (folderSelected)
                    {
                        if (secondFolderTree != null)
                            secondFolderTree.Nodes.Clear();
                        if (folderTree != null)
                            folderTree.Nodes.Clear();
                    }

                    folderSelected = false;
                    // Directs FillTree into its file branch.
                    filesSelected = true;

                    string[] arrSourceFiles = sourceFileDialog.FileNames;

                    int intSourceFiles = arrSourceFiles.Length;
                    if (intSourceFiles > 0)
                    {
                        // The display shows the folder of the first file, e.g. "C:\Exports" for
                        // "C:\Exports\archive-001.zip".
                        int intFile = arrSourceFiles[0].LastIndexOf('\\');
                        if (intFile != -1)
                        {
                            // Display the first file
                            string strSource = arrSourceFiles[0].Substring(0, intFile);
                            sourceNameBox.Text = strSource;
                        }
                    }

                    // Set to 3 just before ChangeTab, and checked again after it.
                    currentStep = 3;

                    mainTabs.SelectedIndex = 0;
                    ChangeTab(currentStep);

                    if (currentStep == 3)
                    {
                        cancelRequested = false;

                        // Clears secondFolderTree only when folderTree is already empty. A
                        // populated tree is kept, and FillTree adds the new source beside it.
                        if (folderTree != null && folderTree.Nodes.Count == 0)
                        {
                            if (secondFolderTree != null)
                                secondFolderTree.Nodes.Clear();
                            if (folderTree != null)
                                folderTree.Nodes.Clear();
                        }

                        // Emptied before each scan starts.
                        scanResults.Clear();

                        // --- Fill the tree on a new thread so we can display the progress bar - all on one thread will not update the UI
                        scanProgressBar.Visible = true;
                        readingSourceLabel.Visible = true;

                        // Starts the background scan. RunWorkerAsync throws if the worker is still
                        // busy, and the catch then hides the progress bar.
                        bgWorkerScan.RunWorkerAsync();
                    }
                }
            }
            catch
            {
                // Hides only the progress bar; readingSourceLabel may stay visible.
                scanProgressBar.Visible = false;
            }
        } // btnSelectSource_Click(object sender, EventArgs e)


        private void btnInputFolder_Click(object sender, EventArgs e)
        {
            try
            {
                bool boolSelectFolder;
                // At step 4 with a tree that has nodes, no dialog is shown and the view just
                // returns to step 3.
                if (currentStep == 4 && folderTree != null)
                    boolSelectFolder = folderTree.Nodes.Count <= 0;
                else
                    boolSelectFolder = true;

                if (!boolSelectFolder)
                {
                    currentStep = 3;
                    mainTabs.SelectedIndex = 0;
                    ChangeTab(currentStep);
                }
                else
                {
                    FolderSelect.FolderSelectDialog folderSelect = new FolderSelect.FolderSelectDialog();

                    // ShowDialog takes the window handle and returns true only when a folder was
                    // chosen.
                    if (folderSelect.ShowDialog(this.Handle))
                    {
                        // Clears both trees when the previous source was a file set, so files and
                        // folder sources are not mixed.
                        if (filesSelected)
                        {
                            if (secondFolderTree != null)
                                secondFolderTree.Nodes.Clear();
                            if (folderTree != null)
                                folderTree.Nodes.Clear();
                        }

                        // Show the input directory

                        sourceNameBox.Text = folderSelect.FileName;
                        // Sends FillTree into its folder branch, which uses strSourceDirectory and
                        // the text of sourceNameBox.
                        filesSelected = false;
                        folderSelected = true;

                        // Becomes the text of the source directory node and its Tag in FillTree.
                        strSourceDirectory = folderSelect.FileName;

                        currentStep = 3;

                        mainTabs.SelectedIndex = 0;
                        ChangeTab(currentStep);

                        if (currentStep == 3)
                        {
                            cancelRequested = false;

                            // As with the file button, clearing happens only when folderTree is
                            // already empty.
                            if (folderTree != null && folderTree.Nodes.Count == 0)
                            {
                                if (secondFolderTree != null)
                                    secondFolderTree.Nodes.Clear();
                                if (folderTree != null)
                                    folderTree.Nodes.Clear();
                            }

                            scanResults.Clear();

                            // --- Fill the tree on a new thread so we can display the progress bar - all on one thread will not update the UI
                            scanProgressBar.Visible = true;
                            readingSourceLabel.Visible = true;

                            // Add a node for every directory and subdirectory in this directory
                            bgWorkerScan.RunWorkerAsync();
                        }
                    }
                }
            }
            catch
            {
                // A failure here, including a busy worker, only hides the progress bar.
                scanProgressBar.Visible = false;
            }

        }// btnInputFolder_Click(object sender, EventArgs e)


    }// public partial class MainWindow : Form
}  // namespace DalveLia
