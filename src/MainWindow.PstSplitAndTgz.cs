/*
 * Rolls PST output over into numbered part files and imports selected entries from a tgz archive,
 * as two parts of MainWindow. CheckPstSize compares the file at outputPath with the limit chosen
 * by pstSizeLimitIndex. When the file is over the limit, it opens the next part and rebuilds the
 * current folder path inside it. It returns the matching folder through its ref parameter, so the
 * caller keeps writing to the same place. ReadFolderStructure_TGZ streams the archive forward and
 * copies each selected entry to a temporary file for ReadFolderStructure. An entry ending in .mbx
 * supplies the path used for the entry right after it.
 */
#region using directives

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Aspose.Email.Clients;
using Aspose.Email.Clients.Exchange;
using Aspose.Email.Storage.Pst;
using SharpCompress.Readers;
using SharpCompress.Common;
using System.IO;

#endregion

namespace DalveLia
{
    public partial class MainWindow : Form
    {
        /// <summary>
        /// Chooses the size limit in CheckPstSize: 0 gives 2 GiB, 1 gives 5 GiB and 2 gives 10 GiB.
        /// Any other value keeps the 2 GiB default.
        /// </summary>
        private int pstSizeLimitIndex;
        /// <summary>
        /// Set once a rollover to a new part has happened; nothing in these methods clears it.
        /// </summary>
        private bool pstWasSplit;
        /// <summary>
        /// Increased before each new part is created and appended as "_N" to that part's file name
        /// and display name.
        /// </summary>
        private int pstPartNumber;
        /// <summary>
        /// The folder most recently created under the root of a new part, named after the last
        /// segment of currentMboxFile.
        /// </summary>
        private FolderInfo splitPstFolder;
        /// <summary>
        /// Raised only while an archive entry is being written to its temporary file.
        /// </summary>
        private bool bTempFlag;

        public void CheckPstSize(ref FolderInfo folderInfo_Write, String strTreePath, String strCurrentFolder)
        {
            try
            {
                FileInfo fileinfoPst = new FileInfo(outputPath);
                // 2147483648 bytes is 2^31, so 2 GiB.
                long maxSize = 2147483648;

                if (pstSizeLimitIndex == 0)
                {
                    maxSize = 2147483648;
                }
                else if (pstSizeLimitIndex == 1)
                {
                    maxSize = 5368709120;
                }
                else if (pstSizeLimitIndex == 2)
                {
                    maxSize = 10737418240;
                }

                // Only a strictly larger file triggers a new part; a file exactly at the limit
                // keeps being used.
                if (fileinfoPst.Length > maxSize)
                {
                    pstWasSplit = true;
                    pstPartNumber++;

                    // The old store is disposed before currentPst is pointed at the new file.
                    currentPst.Dispose();

                    // The name is built from lastOutputPath rather than outputPath, so a second
                    // split gives mail_2.pst and not mail_1_2.pst. The last four characters are
                    // dropped on the assumption that they are ".pst".
                    String newPath = lastOutputPath;
                    newPath = newPath.Remove(newPath.Length - 4, 4);
                    newPath = newPath + "_" + pstPartNumber.ToString() + ".pst";
                    outputPath = newPath;

                    currentPst = PersonalStorage.Create(newPath, FileFormatVersion.Unicode);

                    // For example, display name "Archive" in part 2 becomes "Archive_2".
                    String strNewDisplayNamePstPath = storeDisplayName + "_" + pstPartNumber.ToString();
                    currentPst.Store.ChangeDisplayName(strNewDisplayNamePstPath);

                    // When currentMboxFile has no backslash, the top folder is added with an empty
                    // name.
                    String strFirstFolderName = string.Empty;
                    int pos = currentMboxFile.LastIndexOf('\\');
                    if (pos != -1)
                    {
                        strFirstFolderName = currentMboxFile.Substring(pos + 1);
                    }

                    try
                    {
                        folderInfo_Write = currentPst.RootFolder.AddSubFolder(strFirstFolderName);
                        splitPstFolder = folderInfo_Write;
                    }
                    catch
                    {
                    }

                    try
                    {
                        // Walks strCurrentFolder one backslash-separated segment at a time,
                        // reusing an existing subfolder or adding it. For "Inbox\Work\2020", Inbox
                        // and Work go through the first branch and 2020 through the last.
                        // iPosition starts at 1 only so the loop is entered.
                        String startFolder = strCurrentFolder;

                        int iPosition = 1;
                        while (iPosition != -1)
                        {
                            iPosition = startFolder.IndexOf('\\');
                            if (iPosition != -1)
                            {
                                String subFolder = startFolder.Substring(0, iPosition);
                                FolderInfo tempInfo = folderInfo_Write.GetSubFolder(subFolder);

                                if (tempInfo == null)
                                    folderInfo_Write = folderInfo_Write.AddSubFolder(subFolder);
                                else
                                    folderInfo_Write = tempInfo;

                                // Drops the segment just handled along with its separator.
                                startFolder = startFolder.Remove(0, iPosition + 1);
                            }
                            else
                            {
                                // The last segment, or the whole string when it has no backslash,
                                // ends the walk.
                                FolderInfo tempInfo = folderInfo_Write.GetSubFolder(startFolder);
                                if (tempInfo == null)
                                {
                                    FolderInfo folderInfo = folderInfo_Write.AddSubFolder(startFolder);
                                    folderInfo_Write = folderInfo;
                                }
                                else
                                    folderInfo_Write = tempInfo;
                                break;
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Passes every parameter except strTreePath, which names the archive, through unchanged to
        /// ReadFolderStructure for each selected entry. Stops early when cancelRequested is set.
        /// </summary>
        public void ReadFolderStructure_TGZ(int iSavingType, FolderInfo folderInfo_Write, String folderPath, String strTreePath, String strCurrentFolder,
              ExchangeFolderInfo parentOffice365Folder, Aspose.Email.Clients.Imap.ImapClient clientImapTarget,
              Chilkat.Imap clientImapTargetChilkat, MailBee.ImapMail.Imap clientImapTargetX)
        {
            int count = 0;
            // GetTempPath ends with a separator, so plain concatenation gives a subdirectory.
            var tempDir = System.IO.Path.GetTempPath();
            tempDir += "sgt_temp_data";

            try
            {
                // The directory is recreated empty on every call, which also removes files left
                // over from an earlier run.
                if (!System.IO.Directory.Exists(tempDir))
                {
                    System.IO.DirectoryInfo di = System.IO.Directory.CreateDirectory(tempDir);
                }
                else
                {
                    System.IO.Directory.Delete(tempDir, true);

                    System.IO.DirectoryInfo di = System.IO.Directory.CreateDirectory(tempDir);
                }
            }
            catch
            {
            }

            using (Stream stream = File.OpenRead(strTreePath))
            {
                try
                {
                    String str = "tgz file : " + strTreePath;
                    WriteLogForGenerate(str);
                }
                catch
                {
                }

                try
                {
                    // LeaveStreamOpen leaves closing the stream to the using block. The reader is
                    // forward-only, so an entry's data can only be written while the reader is
                    // positioned on it.
                    var reader = ReaderFactory.Open(stream, new ReaderOptions { LeaveStreamOpen = true });
                    bool isMbo = false;
                    String htmlstr = "";
                    while (reader.MoveToNextEntry())
                    {
                        // A failure in one entry is swallowed so the loop moves on to the next
                        // entry.
                        try
                        {
                            // Cancellation is checked once per entry.
                            if (cancelRequested == true) break;

                            ExchangeFolderInfo office365Folder = new ExchangeFolderInfo();
                            ExchangeFolderInfo newOffice365Folder = new ExchangeFolderInfo();

                            // Every entry is counted, including .mbx and skipped ones. This keeps
                            // the temporary file names unique within one call.
                            count++;
                            UpdateProgressLabel(count);

                            try
                            {
                                // The text of an .mbx entry is read as UTF-8 with "&nbsp;" removed
                                // and is kept in htmlstr. The entry itself is not imported.
                                if (reader.Entry.Key.ToLower().EndsWith(".mbx"))
                                {
                                    var extractFolderEntryPath = tempDir + @"\" + @"gx_sgt_temp_data.txt";

                                    if (System.IO.File.Exists(extractFolderEntryPath))
                                        System.IO.File.Delete(extractFolderEntryPath);

                                    reader.WriteEntryToFile(extractFolderEntryPath, new ExtractionOptions { Overwrite = true });

                                    if (System.IO.File.Exists(extractFolderEntryPath))
                                    {
                                        isMbo = true;
                                        byte[] byteArray = File.ReadAllBytes(extractFolderEntryPath);
                                        htmlstr = System.Text.Encoding.UTF8.GetString(byteArray);

                                        htmlstr = htmlstr.Replace("&nbsp;", "");
                                    }

                                    continue;
                                }
                            }
                            catch
                            {

                            }

                            bool bWrite = false;
                            String strFPath = "";
                            String strFolderPath = "";
                            String strFileextract = "";
                            try
                            {
                                strFPath = reader.Entry.Key;

                                // The flag is cleared on use, so htmlstr replaces the key of only
                                // the entry that directly follows the .mbx entry.
                                if (isMbo == true)
                                {
                                    isMbo = false;
                                    strFPath = htmlstr;
                                }

                                // Case-insensitive filter: paths ending in (deleted), (spam) or
                                // (trash), or starting with (deleted), are never written.
                                if (!(strFPath.ToLower().EndsWith("(deleted)") ||
                                    strFPath.ToLower().EndsWith("(spam)") ||
                                    strFPath.ToLower().EndsWith("(trash)") ||
                                    strFPath.ToLower().StartsWith("(deleted)")))
                                {
                                    // Backslashes become forward slashes so the entry path can be
                                    // compared with the "/"-joined prefix below.
                                    strFPath = strFPath.Replace(@"\", "/");
                                    for (int iSelectedCount = 0; iSelectedCount < ListSelectedPath.Count; iSelectedCount++)
                                    {
                                        String strCutted = ListSelectedPath[iSelectedCount];

                                        // Strips the archive path and one separator from the
                                        // selected path. With strTreePath "C:\a.tgz" (8
                                        // characters), "C:\a.tgz\Inbox" loses 9 characters and
                                        // becomes "Inbox".
                                        if (strTreePath.Length + 1 < strCutted.Length)
                                            strCutted = strCutted.Remove(0, strTreePath.Length + 1);

                                        // An entry is selected on a case-insensitive exact match,
                                        // or when it starts with the selected path plus "/".
                                        // "Inbox" therefore matches "Inbox/2020" but not "Inbox2".
                                        if (String.Compare(strCutted, strFPath, true) == 0)
                                        {
                                            bWrite = true;
                                            break;
                                        }
                                        else
                                        {
                                            String str = strCutted + @"/";
                                            if (strFPath.IndexOf(str, 0) == 0)
                                            {
                                                bWrite = true;
                                                break;
                                            }
                                        }
                                    }
                                }

                                if (bWrite == true)
                                {
                                    try
                                    {
                                        // The count makes a distinct name per entry, for example
                                        // sgt_temp_data7.txt.
                                        strFolderPath = tempDir + @"\" + "sgt_temp_data" + count.ToString() + ".txt";

                                        if (System.IO.File.Exists(strFolderPath))
                                            System.IO.File.Delete(strFolderPath);

                                        bTempFlag = true;
                                        reader.WriteEntryToFile(strFolderPath, new ExtractionOptions { Overwrite = true });
                                        bTempFlag = false;

                                        // Hands the extracted file and the entry path, or the path
                                        // taken from the .mbx entry, to ReadFolderStructure with
                                        // the flag set to true.
                                        ReadFolderStructure(iSavingType, folderInfo_Write, folderPath,
                                            strTreePath, strCurrentFolder,
                                            parentOffice365Folder, clientImapTarget,
                                            clientImapTargetChilkat, clientImapTargetX, true, strFolderPath, strFPath);

                                        // This delete runs only if ReadFolderStructure returns
                                        // normally. Otherwise the file stays until the next call
                                        // empties the directory.
                                        System.IO.File.Delete(strFolderPath);
                                    }
                                    catch
                                    {
                                    }

                                }
                            }
                            catch
                            {
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }
            }
        }
    }
}
