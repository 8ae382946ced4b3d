using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Aspose.Email;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Mbox;
using Aspose.Email.Storage.Pst;
using Aspose.Email.Clients;
using Aspose.Email.Clients.Exchange;
using Aspose.Email.Clients.Imap;
using Aspose.Email.Calendar;
using Domino;
using NReco.PdfGenerator;
using iTextSharp.text.pdf;

namespace DalveLia
{
    public partial class MainWindow : Form
    {
        /// <summary>
        /// Header name searched for in each message's raw text. The comma-separated label list
        /// follows it on the same line, and sometimes on the next line. Both the bare form and the
        /// form with a trailing space are stripped from the label text before the names are split.
        /// </summary>
        private const string FOLDER_DELIMETER_IMPORT = "X-Gmail-Labels:";
        /// <summary>
        /// Used in two ways below. Folder segments are cut at their last underscore before IMAP
        /// folders are made. It also joins the parts of generated names, such as the .nsf file
        /// names and the "Subject_" and "AttachmentList_" captions in the HTML header block.
        /// </summary>
        private const string FOLDER_DELIMETER_EXPORT = "_";
        /// <summary>
        /// The Unicode character U+FEFF. When it appears within the first five characters of a
        /// converted body, the message is round-tripped through an EML file with every occurrence
        /// removed, and both message objects are reloaded from the cleaned file.
        /// </summary>
        private const string HEAD_EMPTY_INVISIBLE = "\uFEFF";
        /// <summary>
        /// Appended after the message HTML to close the outer font tag that opens the generated
        /// Message Information header block. The HTML, PDF, Word and RTF exports all end their
        /// wrapped HTML with it.
        /// </summary>
        private const string HTML_BOTTOM = "</font>";
        /// <summary>
        /// Base names of the shared output files: each calendar item (type 17) is appended to
        /// Calendar.iCalendar and each contact (type 18) to Contacts.vCard in the folder resolved
        /// for the message, separated by newlines.
        /// </summary>
        private const string DEST_FILENAME_ICALENDAR = "Calendar";
        private const string DEST_FILENAME_VCARD = "Contacts";
        private const string AttachmentChildFilename = "Attachments";
        /// <summary>
        /// Gates logging on MailBee IMAP clients that are rebuilt after an upload failure. When
        /// true, each rebuilt client logs to ImapLog.txt under basePath, capped at 5242880 bytes (5
        /// MiB).
        /// </summary>
        private bool boolLogEnabled = false;
        /// <summary>
        /// Desktop folder that receives a copy of any message whose MailBee upload fails with an
        /// error mentioning "size". The IMAP folder path is mirrored beneath it, with slashes
        /// turned into backslashes.
        /// </summary>
        private string strFailedMessagesPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "\\Failed Messages";
        /// <summary>
        /// Last segment of the source path, set once per call. When it is longer than 40
        /// characters, only its final 40 characters are kept, behind a leading ellipsis.
        /// </summary>
        private string strTreePathDisplay = string.Empty;
        /// <summary>
        /// Set only by the mbox-tree export (type 12). It holds the path of the mbox file currently
        /// being written: the segment name without an extension, beside the matching _Folder
        /// directory.
        /// </summary>
        private string strHtmlFolderPath = string.Empty;
        /// <summary>
        /// Root of the PST folder tree for the current call. Each label pass restarts folder
        /// creation from here, so a message's labels are built side by side and not nested under
        /// one another.
        /// </summary>
        private FolderInfo folderInfo_WriteRoot;
        /// <summary>
        /// Fallback HTML-to-PDF converter, used only when the NReco conversion path throws. When it
        /// is null that fallback is skipped, and the stamping step then finds no PDF and abandons
        /// the message.
        /// </summary>
        private SautinSoft.PdfVision pdfConvert;
        /// <summary>
        /// Single open mbox writer shared by types 4 and 12, and used briefly by type 22 for
        /// one-message temp files. Folder resolution closes it and reopens it for each new target
        /// file, and the end of the call disposes it for types 4 and 12.
        /// </summary>
        private MboxrdStorageWriter mboxDestination;
        /// <summary>
        /// Notes session and target database used only by type 10 to create Memo documents. Both
        /// must be ready before a type 10 import runs, because this method only uses them.
        /// </summary>
        private NotesSession notesSession;
        private NotesDatabase notesDatabase;
        /// <summary>
        /// Document converter for HTML to DOCX (type 7), HTML to DOC (type 8) and HTML to RTF (type
        /// 20). It always converts a header-wrapped HTML file that sits in the output folder.
        /// </summary>
        private SautinSoft.UseOffice pdfVisionSautinLibrary;

        /// <summary>
        /// Reads every message from one mbox-style source and saves it according to iSavingType,
        /// creating folders on the target from each message's labels. Only the targets that match
        /// the type matter: folderInfo_Write, folderPath, strCurrentFolder, parentOffice365Folder
        /// or one of the three IMAP clients. The rest are passed along unused. Errors while
        /// handling one message are caught so the import moves on, and a final Finished status
        /// shows the saved count against the expected count. Sources that are neither
        /// .mbox/.take-out files nor tgz go to ReadFolderStructure_TGZ.
        /// </summary>
        public void ReadFolderStructure(int iSavingType, FolderInfo folderInfo_Write, string folderPath, string strTreePath, string strCurrentFolder, ExchangeFolderInfo parentOffice365Folder, ImapClient clientImapTarget, Chilkat.Imap clientImapTargetChilkat, MailBee.ImapMail.Imap clientImapTargetX, bool blTgz, string strTgzPath, string strTgzEntryPath)
        {
            // Outer guard. Any exception not caught nearer, such as a second failed
            // ReadNextMessage in reader mode, ends the call silently and skips the cleanup and
            // status code at the end.
            try
            {
                bool blReadAsMbox;
                // Case-insensitive extension test. "Inbox.MBOX" and "x.take-out" are read as mbox.
                // Any other path is read as mbox only when blTgz is set.
                if (strTreePath.ToLower().EndsWith(".mbox") || strTreePath.ToLower().EndsWith(".take-out"))
                    blReadAsMbox = true;
                else
                    blReadAsMbox = blTgz;

                if (!blReadAsMbox)
                {
                    // Sources that are not mbox go to the other reader with the same targets but
                    // without the tgz arguments, and nothing below runs.
                    ReadFolderStructure_TGZ(iSavingType, folderInfo_Write, folderPath, strTreePath, strCurrentFolder, parentOffice365Folder, clientImapTarget, clientImapTargetChilkat, clientImapTargetX);
                }
                else
                {
                    // The root and the caller's targets are kept so that each label pass below can
                    // reset to them before it resolves its own folder.
                    folderInfo_WriteRoot = folderInfo_Write;
                    // folderPath is extended while folders are resolved, so its starting value is
                    // kept here and restored for every label pass.
                    string folderPathTemp = folderPath;
                    // Remainder of the matching selected path. It becomes the folder path that is
                    // built for a label, and it is reused across labels and messages.
                    string strSelectedPath = string.Empty;
                    FileStream fileStreamTgz = null;
                    BinaryReader br = null;
                    MboxrdStorageReader mboxrdStorageReader = null;
                    try
                    {
                        // With blTgz the bytes come from strTgzPath, otherwise from strTreePath.
                        // The BinaryReader and the mbox reader are built on the same FileStream,
                        // which lets each pass seek back and re-read the raw bytes of the message
                        // just parsed.
                        if (blTgz)
                        {
                            fileStreamTgz = new FileStream(strTgzPath, FileMode.Open, FileAccess.Read);
                            br = new BinaryReader(fileStreamTgz);
                            mboxrdStorageReader = new MboxrdStorageReader(fileStreamTgz, false);
                        }
                        else
                        {
                            fileStreamTgz = new FileStream(strTreePath, FileMode.Open, FileAccess.Read);
                            br = new BinaryReader(fileStreamTgz);
                            mboxrdStorageReader = new MboxrdStorageReader(fileStreamTgz, false);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A source that cannot be opened cancels the whole run, not just this
                        // file, and the exception text is shown to the user in a top-most message
                        // box.
                        cancelRequested = true;
                        DialogResult dialogResult = TopMostMessageBox.Show(ex.Message, appCaption);
                        return;
                    }

                    // Stream under the current mbox writer when types 4, 12 or a label switch
                    // opened that writer on a stream. It stays null when the writer was opened on
                    // a path.
                    FileStream fileStreamTesting = null;

                    // Copies of the target arguments. Each label pass restores the live variables
                    // from these. The MailBee copy is replaced when that client is rebuilt after a
                    // failed upload, so later passes use the new connection.
                    ExchangeFolderInfo parentOffice365FolderTemp = parentOffice365Folder;
                    ImapClient clientImapTargetTemp = clientImapTarget;
                    Chilkat.Imap clientImapTargetChilkatTemp = clientImapTargetChilkat;
                    MailBee.ImapMail.Imap clientImapTargetXTemp = clientImapTargetX;
                    string strCurrentFolderTemp = strCurrentFolder;

                    // Status text from the last path segment. For example, a 50-character file
                    // name keeps its last 40 characters behind "...", 43 characters in all. A path
                    // with no backslash leaves strTreePathDisplay unchanged.
                    int intStart = strTreePath.LastIndexOf('\\');
                    if (intStart != -1)
                    {
                        string strTemp3 = strTreePath.Substring(intStart + 1);
                        string strTemp2 = strTemp3;

                        if (strTemp2.Length > 40)
                        {
                            strTemp2 = strTemp2.Remove(0, strTemp2.Length - 40);
                            strTemp2 = "..." + strTemp2;
                        }
                        strTreePathDisplay = strTemp2;
                    }

                    //FIND COUNT OF MESSAGES
                    Aspose.Email.MailMessage mapiMessage = null;
                    // Expected total, shown at the end as saved/expected. It stays 0 when counting
                    // throws, and it is forced to 0 in the line-by-line mode below.
                    int intMessageCountTotal = 0;

                    // Both calls share one try. If the count throws, the first message is never
                    // read. A failure in either call sends the source to the line-by-line path.
                    try
                    {
                        // Reading the first message here primes the main loop, which handles the
                        // message it already holds before fetching the next one.
                        intMessageCountTotal = mboxrdStorageReader.GetTotalItemsCount();
                        mapiMessage = mboxrdStorageReader.ReadNextMessage();
                    }
                    catch { }
                    // Message number, 1 after the first pass. It names temp and fallback output
                    // files, drives the progress label, and feeds the 25-message limit and the
                    // 100-message PST size check.
                    int intMessageLoopIndex = 0;

                    // Text-mode state shared with the fetch step at the bottom of the main loop.
                    // strLine holds the current line, and strMessageNext holds the lines gathered
                    // for the next message, starting with its separator line.
                    string strLine = string.Empty;
                    string strMessageNext = string.Empty;
                    // Replaced below by the path of the temp file that holds one message's text in
                    // the text mode.
                    string strTemporaryFilePath = Path.GetTempPath();
                    // True while the current message came from the line-by-line splitter and not
                    // from the mbox reader. It selects how the next message is fetched and how the
                    // counters advance.
                    bool blHasFirstTwoLines = false;
                    // Line reader over the source in the text mode. It stays null in reader mode,
                    // which is how the cleanup decides whether to close it.
                    StreamReader r = null;
                    // Stream on the temp message file. It stays open while the mbox reader built
                    // on it serves the message, and it is closed when the next message is fetched.
                    FileStream fileStreamTemporary = null;

                    // Fallback: when the reader reports no more than one item or cannot parse the
                    // first one, the source is reread as text and split into messages here. A
                    // count of exactly 1 also lands here, so a one-message source always takes the
                    // text path.
                    if (intMessageCountTotal <= 1 || mapiMessage == null)
                    {
                        // A zero expected count makes every written pass advance the counters, and
                        // it leaves the final status without an expected total.
                        intMessageCountTotal = 0;
                        try
                        {
                            // Releases the shared stream before the file is reopened as text.
                            // fileStreamTgz becomes null, so the raw-byte recovery in the main
                            // loop fails for these messages, and they fall back to Inbox with no
                            // label folders.
                            mboxrdStorageReader.Dispose();
                            br.Close();
                            fileStreamTgz.Close();
                            fileStreamTgz = null;
                        }
                        catch { }
                        // r stays open across the main loop. Later messages are pulled from it at
                        // the point where this first scan stops.
                        r = new StreamReader(blTgz ? strTgzPath : strTreePath);
                        if (r != null)
                        {
                            strLine = string.Empty;
                            strMessageNext = string.Empty;
                            strTemporaryFilePath = Path.GetTempPath();
                            // Temp file named from the loop index, which is 0 at this point, for
                            // example TemporaryFileForMboxMessages0 in the user's temp folder.
                            strTemporaryFilePath = strTemporaryFilePath + "TemporaryFileForMboxMessages" + intMessageLoopIndex.ToString();

                            // Lines are collected until the second separator. The first "From "
                            // line arrives with nothing gathered, so it only starts the first
                            // message.
                            while ((strLine = r.ReadLine()) != null)
                            {
                                // A separator is a line that starts exactly with "From " or
                                // "From-" at column 0. An indented or quoted "From " line stays
                                // part of the body.
                                if (strLine.IndexOf("From ") == 0 || strLine.IndexOf("From-") == 0)
                                {
                                    // The gathered text is one complete message. It is written to
                                    // the temp file, the separator line is kept as the start of
                                    // the next message, and the file is parsed with a fresh
                                    // reader.
                                    if (strMessageNext.Length > 0)
                                    {
                                        try
                                        {
                                            // The gathered lines are re-encoded as UTF-8, each
                                            // line ending with Environment.NewLine, regardless of
                                            // the source's original line endings.
                                            File.WriteAllBytes(strTemporaryFilePath, Encoding.UTF8.GetBytes(strMessageNext));
                                            strMessageNext = strLine;
                                            strMessageNext += Environment.NewLine;

                                            fileStreamTemporary = new FileStream(strTemporaryFilePath, FileMode.Open, FileAccess.Read);

                                            // The mboxrdStorageReader variable now refers to the
                                            // temp-file reader. The source reader was disposed
                                            // above, so only this one is live.
                                            mboxrdStorageReader = new MboxrdStorageReader(fileStreamTemporary, false);
                                            mapiMessage = mboxrdStorageReader.ReadNextMessage();

                                            if (mapiMessage != null)
                                            {
                                                // Marks the message as coming from the splitter, so
                                                // the main loop fetches the next one from r.
                                                blHasFirstTwoLines = true;
                                            }
                                        }
                                        catch { }
                                        // The scan stops after the first complete message whether
                                        // or not it parsed. The remaining lines are read later by
                                        // the fetch step.
                                        break;
                                    }
                                }
                                strMessageNext += strLine;
                                strMessageNext += Environment.NewLine;
                            }

                            // End of file was reached with text gathered and nothing parsed, for
                            // example a source that holds a single message with no second
                            // separator. What was collected is parsed as the only message.
                            if (strMessageNext.Length > 0 && !blHasFirstTwoLines)
                            {
                                strTemporaryFilePath = Path.GetTempPath();
                                strTemporaryFilePath = strTemporaryFilePath + "TemporaryFileForMboxMessages" + intMessageLoopIndex.ToString();
                                File.WriteAllBytes(strTemporaryFilePath, Encoding.UTF8.GetBytes(strMessageNext));

                                fileStreamTemporary = new FileStream(strTemporaryFilePath, FileMode.Open, FileAccess.Read);

                                mboxrdStorageReader = new MboxrdStorageReader(fileStreamTemporary, false);
                                mapiMessage = mboxrdStorageReader.ReadNextMessage();
                                if (mapiMessage != null)
                                {
                                    blHasFirstTwoLines = true;
                                }
                            }
                        }
                    }

                    //CREATE CHILD FOLDERS
                    if (iSavingType == 22 || (iSavingType == 4 && mapiMessage != null))
                    {
                        string strTemp = string.Empty;
                        // Last segment of the base folder. For example, Out\Work gives Work. With
                        // no backslash the name stays empty.
                        int index = folderPath.LastIndexOf('\\');
                        if (index != -1)
                        {
                            strTemp = folderPath.Substring(index + 1);
                        }

                        if (iSavingType == 22)
                        {
                            // Called with the base folder plus its own name and OPIMType.MBox. For
                            // example, Out\Work gives Out\Work\Work.
                            RGE.WriteOPIM(folderPath + "\\" + strTemp, OPIMType.MBox);
                        }
                        else
                        {
                            // A timestamp to the second in the file name keeps the catch-all files
                            // of separate runs apart within one folder.
                            string strMessageDateTime = DateTime.Now.ToString("yyyy-MM-dd@HH-mm-ss");
                            strTemp = "Denied@Exchange-[Missed-Export-For-Folder-" + strMessageDateTime + ".mbox";
                            string strMessageFilePath = folderPath + "\\" + strTemp;
                            // Opened on a path and not through fileStreamTesting, so the first
                            // label switch disposes it while fileStreamTesting is still null.
                            mboxDestination = new MboxrdStorageWriter(strMessageFilePath, false);
                        }
                    }

                    // Holds the temp directory until a BOM cleanup turns it into that message's
                    // EML path. It is not reset between messages, and the end-of-pass delete uses
                    // whatever path it last held.
                    string strTempPath = Path.GetTempPath();
                    // Byte offset where the previous message's raw text ended in the shared
                    // stream. It starts at 0 for the first message.
                    long lngPosition = 0;
                    // Label folders of the current message, for example Inbox and Work\Projects.
                    // The list is cleared and refilled on every pass.
                    List<string> folderNames = new List<string>();
                    // Messages saved successfully, shown in the Finished status.
                    int intMigratedCount = 0;
                    // Copy of the total, used in the counting rule and the final status. It is 0
                    // in the text mode.
                    int intMessageCountExpected = intMessageCountTotal;
                    // Next message index at which the PST size check runs: 100, then 200, 300 and
                    // so on.
                    int intRowLimit = 100;
                    // MAPI form of the message for the current pass. It is reset to null at the
                    // start of each pass.
                    MapiMessage nativeOutlookMessage = null;

                    // read messages
                    while (mapiMessage != null)
                    {
                        try
                        {
                            // A cancel stops before the next message. Messages already saved stay
                            // saved, and the cleanup below still runs.
                            if (cancelRequested)
                            {
                                break;
                            }

                            // With blLoadedNotLaunched set, only the first 25 messages are
                            // handled. The index reaches 25 after the 25th message, so the 26th
                            // pass stops here.
                            if (blLoadedNotLaunched && intMessageLoopIndex >= 25)
                            {
                                break;
                            }

                            // Per-message flags. blSetMessageFlag comes from an "Opened" label,
                            // blHasFolders from the presence of the label header, and
                            // entireDataFolding decides whether the message is written for the
                            // current label.
                            bool blSetMessageFlag = false;
                            bool blHasFolders = false;
                            // Starts true, so unlabelled messages and messages without raw bytes
                            // are written. A named label clears it until a matching selection sets
                            // it again.
                            bool entireDataFolding = true;
                            // Path of the rebuilt-message EML. It stays empty unless the marker
                            // rebuild runs.
                            string strTemporaryEmlPath = string.Empty;
                            byte[] folderBytea = null;
                            string folderName = string.Empty;
                            nativeOutlookMessage = null;

                            try
                            {
                                // Raw text recovery. The reader has consumed bytes up to the
                                // stream's current position, so the code seeks back to where the
                                // last message ended and reads the gap. For example, previous end
                                // 0 and position 1500 read 1500 bytes, which leaves the stream at
                                // 1500 again. In the text mode the stream is null, this throws,
                                // and folderBytea stays null.
                                long lngPositionCurrent = fileStreamTgz.Position;
                                long seekPostition = fileStreamTgz.Seek(lngPosition, SeekOrigin.Begin);
                                folderBytea = br.ReadBytes((int)(lngPositionCurrent - lngPosition));
                                // Advancing the saved offset makes the next pass read only the
                                // next message's bytes.
                                lngPosition = lngPositionCurrent;
                            }
                            catch { }
                            try
                            {
                                // Folder names come from the label header. A message without the
                                // header goes to Inbox, and any decoding or parsing error does the
                                // same.
                                folderName = Encoding.UTF8.GetString(folderBytea);
                                if (folderNames != null) folderNames.Clear();

                                string strLabels = string.Empty;
                                // The whole raw text is searched, including the body, and the
                                // first occurrence of the header name is the one parsed.
                                if (folderName.IndexOf(FOLDER_DELIMETER_IMPORT, 0) != -1)
                                {
                                    blHasFolders = true;
                                    int intOpenIndex = folderName.IndexOf(FOLDER_DELIMETER_IMPORT, 0);
                                    // The header line must end with Environment.NewLine. If it
                                    // does not, no names are added, and the folder loop below runs
                                    // zero times for this message.
                                    int intCloseIndex = folderName.IndexOf(Environment.NewLine, intOpenIndex);
                                    if (intCloseIndex != -1)
                                    {
                                        // strLabels starts with the header name itself, which is
                                        // stripped a few steps later.
                                        strLabels = folderName.Substring(intOpenIndex, intCloseIndex - intOpenIndex);
                                        // Only one following line is considered. It is appended
                                        // when it has no colon, or when it contains '!'. In the
                                        // second case the '!' characters and line breaks are
                                        // removed, but any colons stay.
                                        int intNextIndex = folderName.IndexOf(Environment.NewLine, intCloseIndex + 1);
                                        string strFolderNext = string.Empty;
                                        if (intNextIndex != -1)
                                        {
                                            strFolderNext = folderName.Substring(intCloseIndex, intNextIndex - intCloseIndex);
                                            if (strFolderNext.IndexOf(":", 0) < 0)
                                            {
                                                strFolderNext = strFolderNext.Replace(":", "");
                                                strFolderNext = strFolderNext.Replace(Environment.NewLine, "");
                                                strLabels += strFolderNext;
                                            }
                                            else if (strFolderNext.IndexOf("!", 0) >= 0)
                                            {
                                                strFolderNext = strFolderNext.Replace("!", "");
                                                strFolderNext = strFolderNext.Replace(Environment.NewLine, "");
                                                strLabels += strFolderNext;
                                            }
                                        }
                                        // For example, "X-Gmail-Labels:
                                        // Inbox,Work/Projects,Opened" becomes
                                        // "Inbox,Work/Projects," once the header and the words
                                        // Opened and Important are removed, and it sets
                                        // blSetMessageFlag. FormatLabelNames then drops the empty
                                        // tail. The words are removed wherever they appear,
                                        // including inside longer label names.
                                        strLabels = strLabels.Replace(FOLDER_DELIMETER_IMPORT, "");
                                        strLabels = strLabels.Replace("X-Gmail-Labels: ", "");
                                        // Seeing Opened here sets the flag that marks the PST
                                        // item. The other saving types ignore it.
                                        if (strLabels.IndexOf("Opened", 0) != -1) blSetMessageFlag = true;
                                        strLabels = strLabels.Replace("Opened", "");
                                        strLabels = strLabels.Replace("Important", "");
                                        strLabels = strLabels.Trim();
                                        // Strips spaces and double quotes from each name and drops
                                        // empty names before the split below.
                                        FormatLabelNames(ref strLabels);

                                        string strFolderTemp;
                                        // Splits on commas and turns label slashes into
                                        // backslashes: "Inbox,Work/Projects" yields Inbox and
                                        // Work\Projects. An empty label text still adds one empty
                                        // name, which the loop below writes to the base target.
                                        while (true)
                                        {
                                            int intFolderPos = strLabels.IndexOf(',', 0);
                                            if (intFolderPos != -1)
                                            {
                                                strFolderTemp = strLabels.Substring(0, intFolderPos);
                                                strLabels = strLabels.Remove(0, intFolderPos + 1);
                                                strFolderTemp = strFolderTemp.Replace("/", "\\");
                                                folderNames.Add(strFolderTemp);
                                            }
                                            else
                                            {
                                                strLabels = strLabels.Replace("/", "\\");
                                                folderNames.Add(strLabels);
                                                break;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    blHasFolders = false;
                                    folderNames.Add("Inbox");
                                }
                            }
                            catch
                            {
                                // Any failure while decoding or splitting labels, including the
                                // null bytes of the text mode, falls back to a single Inbox entry
                                // with no folder creation.
                                if (folderNames != null) folderNames.Clear();
                                blHasFolders = false;
                                folderNames.Add("Inbox");
                            }

                            int intFolderName = 0;
                            // One pass per label. A message with three labels is converted and
                            // saved up to three times, once into each label's folder. An exception
                            // anywhere in a pass skips the remaining labels of that message.
                            for (intFolderName = 0; intFolderName < folderNames.Count; intFolderName++)
                            {
                                // Every target is reset to the values saved before the loop, so
                                // each label's folder is resolved from the root. Without this
                                // reset, the second label would be created inside the first.
                                folderInfo_Write = folderInfo_WriteRoot;
                                folderPath = folderPathTemp;
                                parentOffice365FolderTemp = parentOffice365Folder;
                                clientImapTarget = clientImapTargetTemp;
                                clientImapTargetChilkat = clientImapTargetChilkatTemp;
                                clientImapTargetX = clientImapTargetXTemp;
                                strCurrentFolder = strCurrentFolderTemp;

                                string strTempTemp = folderNames[intFolderName];
                                // Without a label header the name is cleared, so the message skips
                                // folder resolution and goes to the base target.
                                if (blHasFolders)
                                {
                                    ShowStatusMessage(true, strTempTemp);
                                }
                                else
                                {
                                    strTempTemp = string.Empty;
                                    ShowStatusMessage(false, "");
                                }
                                // folderBytea is null only when raw recovery failed, which is
                                // always the case in the text mode. Then neither folder resolution
                                // nor the marker rebuild below runs.
                                if (folderBytea != null)
                                {
                                    try
                                    {
                                        // A named label is written only if it matches the user's
                                        // selection. entireDataFolding stays false, and the
                                        // message is skipped for this label, unless a selected
                                        // path agrees.
                                        if (strTempTemp.Length > 0)
                                        {
                                            entireDataFolding = false;
                                            bool blListContains = false;
                                            // Selection matching. Each entry of ListSelectedPath
                                            // that contains strTreePath, ignoring case, is tested
                                            // in turn. For example, tree Mail\all.mbox and
                                            // selection Mail\all.mbox\Work\Projects give
                                            // Work\Projects, which must equal the label. Selecting
                                            // the file itself leaves nothing, so every label is
                                            // accepted and used as its own folder path.
                                            for (int intListSelectedPathIndex = 0; intListSelectedPathIndex < ListSelectedPath.Count; intListSelectedPathIndex++)
                                            {
                                                blListContains = ListSelectedPath[intListSelectedPathIndex].ToLower().Contains(strTreePath.ToLower());
                                                if (blListContains)
                                                {
                                                    strSelectedPath = ListSelectedPath[intListSelectedPathIndex];
                                                    strSelectedPath = strSelectedPath.Replace(strTreePath, "");
                                                    // For a tgz source the remainder is ignored, so
                                                    // every label is accepted.
                                                    if (blTgz)
                                                    {
                                                        strSelectedPath = string.Empty;
                                                    }

                                                    // A leading backslash left by the removal is
                                                    // dropped. For example, \Work\Projects becomes
                                                    // Work\Projects.
                                                    if (strSelectedPath.Length > 0)
                                                    {
                                                        string strLast = strSelectedPath.Substring(0, 1);
                                                        if (strLast == "\\")
                                                            strSelectedPath = strSelectedPath.Remove(0, 1);
                                                    }

                                                    // An empty remainder means the source itself was
                                                    // selected. The label then serves as both the
                                                    // compared value and the folder path.
                                                    string value = strSelectedPath;
                                                    if (value.Length == 0)
                                                    {
                                                        value = strTempTemp;
                                                        strSelectedPath = strTempTemp;
                                                    }

                                                    // A mismatched entry leaves entireDataFolding false,
                                                    // and the search goes on to the next selected path.
                                                    if (value == strTempTemp)
                                                    {
                                                        entireDataFolding = true;
                                                        // Each "INBOX." prefix becomes a backslash
                                                        // separator. For example, INBOX.Sent becomes \Sent.
                                                        string strFolderTree = strSelectedPath.Replace("INBOX.", "\\");
                                                        string strTemp2;

                                                        intStart = 1;
                                                        // PST target: walks the backslash segments, reusing
                                                        // a subfolder that exists and adding one that does
                                                        // not. For example, Work\Projects leaves
                                                        // folderInfo_Write on Projects, under Work, under
                                                        // the root.
                                                        if (iSavingType == 0)
                                                        {
                                                            while (true)
                                                            {
                                                                intStart = strFolderTree.IndexOf('\\');
                                                                if (intStart != -1)
                                                                {
                                                                    strTemp2 = strFolderTree.Substring(0, intStart);
                                                                    // GetSubFolder gives null for a missing name.
                                                                    // AddSubFolder then creates the folder and returns
                                                                    // it, so the walk always continues from a real
                                                                    // folder.
                                                                    FolderInfo folderInfo_Sub = folderInfo_Write.GetSubFolder(strTemp2);
                                                                    if (folderInfo_Sub == null)
                                                                        folderInfo_Write = folderInfo_Write.AddSubFolder(strTemp2);
                                                                    else folderInfo_Write = folderInfo_Sub;
                                                                    // Drops the consumed segment and its backslash. For
                                                                    // example, Work\Projects leaves Projects for the
                                                                    // final step.
                                                                    strFolderTree = strFolderTree.Remove(0, intStart + 1);
                                                                }
                                                                else
                                                                {
                                                                    FolderInfo folderInfo_Sub = folderInfo_Write.GetSubFolder(strFolderTree);
                                                                    if (folderInfo_Sub == null)
                                                                        folderInfo_Write = folderInfo_Write.AddSubFolder(strFolderTree);
                                                                    else folderInfo_Write = folderInfo_Sub;
                                                                    break;
                                                                }
                                                            }
                                                        }
                                                        else if (iSavingType == 21)
                                                        {
                                                            intStart = 1;
                                                            // IMAP through Chilkat. Each segment is cut at '!'
                                                            // and at its last underscore, checked against the
                                                            // server's mailbox list, and created if missing,
                                                            // with fallbacks when creation fails. folderPath
                                                            // ends as the mailbox the message is appended to.
                                                            if (checkBoxForce.Checked)
                                                            {
                                                                while (true)
                                                                {
                                                                    intStart = strFolderTree.IndexOf('\\');
                                                                    if (intStart != -1)
                                                                    {
                                                                        strTemp2 = strFolderTree.Substring(0, intStart);
                                                                        int intIndex = strTemp2.IndexOf('!', 0);
                                                                        // Anything from the first '!' onward is dropped. For
                                                                        // example, Work!x becomes Work.
                                                                        if (intIndex != -1) strTemp2 = strTemp2.Remove(intIndex, strTemp2.Length - intIndex);
                                                                        try
                                                                        {
                                                                            string strTemp3 = strTemp2;
                                                                            int startIndex = 0;
                                                                            // Cuts at the last underscore: Clients_2 becomes
                                                                            // Clients, and A_B_C becomes A_B. A name without an
                                                                            // underscore makes Substring throw; the exception is
                                                                            // caught, so the name stays whole.
                                                                            strTemp2 = strTemp3.Substring(startIndex, strTemp2.LastIndexOf(FOLDER_DELIMETER_EXPORT));
                                                                        }
                                                                        catch { }

                                                                        strTemp2 = strTemp2.Trim();

                                                                        string strFullName = string.Empty;
                                                                        // Mailbox paths are joined with '/', with no leading
                                                                        // slash at the top level. An empty base plus Work
                                                                        // gives Work; Archive plus Work gives Archive/Work.
                                                                        if (folderPath.Length == 0) strFullName = strTemp2;
                                                                        else strFullName = "/" + strTemp2;

                                                                        Chilkat.Mailboxes mailBoxes;
                                                                        try
                                                                        {
                                                                            // Existence test. Each returned name is split on the
                                                                            // server's separator and rejoined with '/', then
                                                                            // compared with the wanted path. So Archive.Work
                                                                            // from a dot-separated server matches Archive/Work.
                                                                            mailBoxes = clientImapTargetChilkat.ListMailboxes(folderPath + strFullName, "*");

                                                                            bool blContains = false;
                                                                            if (mailBoxes.Count > 0)
                                                                            {
                                                                                try
                                                                                {
                                                                                    // The server's hierarchy separator is read from the
                                                                                    // client for each listing, so names from servers
                                                                                    // using '.' or '/' compare the same way.
                                                                                    char[] chars = clientImapTargetChilkat.SeparatorChar.ToCharArray();
                                                                                    for (int intIndexMailbox = 0; intIndexMailbox < mailBoxes.Count; intIndexMailbox++)
                                                                                    {
                                                                                        try
                                                                                        {
                                                                                            string[] values = mailBoxes.GetName(intIndexMailbox).Split(chars);
                                                                                            string value1 = values[0];
                                                                                            for (int intValueIndex = 1; intValueIndex < values.Length; intValueIndex++)
                                                                                            {
                                                                                                value1 += "/" + values[intValueIndex];
                                                                                            }
                                                                                            // The comparison ignores case, so Work on the server
                                                                                            // satisfies WORK from a label.
                                                                                            if (string.Compare(value1, folderPath + strFullName, true) == 0)
                                                                                            {
                                                                                                blContains = true;
                                                                                                break;
                                                                                            }
                                                                                        }
                                                                                        catch { }
                                                                                    }
                                                                                }
                                                                                catch { }
                                                                            }

                                                                            // The mailbox is missing, so creation is tried. On
                                                                            // failure, a sibling name joined by an underscore is
                                                                            // tried, for example Archive_Work instead of
                                                                            // Archive/Work. That name is created only if the
                                                                            // listing does not already show it.
                                                                            if (!blContains)
                                                                            {
                                                                                string strPath = folderPath;
                                                                                folderPath += strFullName;
                                                                                try
                                                                                {
                                                                                    folderPath = folderPath.Trim();
                                                                                    bool blResult = clientImapTargetChilkat.CreateMailbox(folderPath);
                                                                                    if (!blResult)
                                                                                    {
                                                                                        try
                                                                                        {
                                                                                            // The sibling fallback starts from the path before
                                                                                            // this segment, so only the last join changes from
                                                                                            // '/' to '_'.
                                                                                            folderPath = strPath;
                                                                                            folderPath = folderPath + '_' + strTemp2;
                                                                                            folderPath = folderPath.Trim();

                                                                                            // The fallback name is checked again, so an existing
                                                                                            // sibling is reused and not created twice.
                                                                                            mailBoxes = clientImapTargetChilkat.ListMailboxes(folderPath, "*");

                                                                                            blContains = false;
                                                                                            if (mailBoxes.Count > 0)
                                                                                            {
                                                                                                try
                                                                                                {
                                                                                                    char[] chars = clientImapTargetChilkat.SeparatorChar.ToCharArray();
                                                                                                    for (int intIndexMailbox = 0; intIndexMailbox < mailBoxes.Count; intIndexMailbox++)
                                                                                                    {
                                                                                                        try
                                                                                                        {
                                                                                                            string[] values = mailBoxes.GetName(intIndexMailbox).Split(chars);
                                                                                                            string value1 = values[0];
                                                                                                            for (int intValueIndex = 1; intValueIndex < values.Length; intValueIndex++)
                                                                                                            {
                                                                                                                value1 += "/" + values[intValueIndex];
                                                                                                            }
                                                                                                            if (string.Compare(value1, folderPath, true) == 0)
                                                                                                            {
                                                                                                                blContains = true;
                                                                                                                break;
                                                                                                            }
                                                                                                        }
                                                                                                        catch { }
                                                                                                    }
                                                                                                }
                                                                                                catch { }
                                                                                            }
                                                                                            // If this create also fails, folderPath still
                                                                                            // carries the underscore form, and the walk
                                                                                            // continues from it.
                                                                                            if (!blContains) blResult = clientImapTargetChilkat.CreateMailbox(folderPath);
                                                                                        }
                                                                                        catch
                                                                                        {
                                                                                        }
                                                                                    }
                                                                                }
                                                                                catch { }
                                                                            }
                                                                            else folderPath += strFullName;
                                                                        }
                                                                        catch
                                                                        {
                                                                            // If the listing throws, the path is assumed to
                                                                            // exist and is simply extended.
                                                                            folderPath += strFullName;
                                                                        }
                                                                        // Drops the consumed segment and its backslash. For
                                                                        // example, Work\Projects leaves Projects.
                                                                        strFolderTree = strFolderTree.Remove(0, intStart + 1);
                                                                    }
                                                                    else
                                                                    {
                                                                        // Last segment: the same cleanup and existence test
                                                                        // as the earlier segments, with one more fallback
                                                                        // before folderPath is final.
                                                                        int intIndex = strFolderTree.IndexOf('!', 0);
                                                                        if (intIndex != -1)
                                                                        {
                                                                            string strTempConvert = strFolderTree.Remove(intIndex, strFolderTree.Length - intIndex);
                                                                            strFolderTree = strTempConvert;
                                                                        }
                                                                        strTemp2 = strFolderTree;
                                                                        try
                                                                        {
                                                                            string strTemp3 = strTemp2;
                                                                            // As above, a name without an underscore keeps its
                                                                            // full text because the exception is caught.
                                                                            string strTemp4 = strTemp3.Substring(0, strTemp2.LastIndexOf(FOLDER_DELIMETER_EXPORT));
                                                                            strTemp2 = strTemp4;
                                                                        }
                                                                        catch { }

                                                                        strTemp2 = strTemp2.Trim();
                                                                        string strFullName = string.Empty;
                                                                        if (folderPath.Length == 0) strFullName = strTemp2;
                                                                        else strFullName = "/" + strTemp2;

                                                                        Chilkat.Mailboxes mailBoxes;

                                                                        try
                                                                        {
                                                                            mailBoxes = clientImapTargetChilkat.ListMailboxes(folderPath + strFullName, "*");

                                                                            bool blContains = false;
                                                                            if (mailBoxes.Count > 0)
                                                                            {
                                                                                try
                                                                                {
                                                                                    char[] chars = clientImapTargetChilkat.SeparatorChar.ToCharArray();
                                                                                    for (int intIndexMailbox = 0; intIndexMailbox < mailBoxes.Count; intIndexMailbox++)
                                                                                    {
                                                                                        try
                                                                                        {
                                                                                            string[] values = mailBoxes.GetName(intIndexMailbox).Split(chars);
                                                                                            string value1 = values[0];
                                                                                            for (int intValueIndex = 1; intValueIndex < values.Length; intValueIndex++)
                                                                                            {
                                                                                                value1 += "/" + values[intValueIndex];
                                                                                            }
                                                                                            if (string.Compare(value1, folderPath + strFullName, true) == 0)
                                                                                            {
                                                                                                blContains = true;
                                                                                                break;
                                                                                            }
                                                                                        }
                                                                                        catch { }
                                                                                    }
                                                                                }
                                                                                catch { }
                                                                            }

                                                                            if (!blContains)
                                                                            {
                                                                                string strPath = folderPath;
                                                                                folderPath += strFullName;
                                                                                try
                                                                                {
                                                                                    folderPath = folderPath.Trim();
                                                                                    bool blResult = clientImapTargetChilkat.CreateMailbox(folderPath);
                                                                                    if (!blResult)
                                                                                    {
                                                                                        try
                                                                                        {
                                                                                            folderPath = strPath;
                                                                                            folderPath = folderPath + '_' + strTemp2;
                                                                                            folderPath = folderPath.Trim();

                                                                                            mailBoxes = clientImapTargetChilkat.ListMailboxes(folderPath, "*");

                                                                                            blContains = false;
                                                                                            if ((mailBoxes != null) && (mailBoxes.Count > 0))
                                                                                            {
                                                                                                try
                                                                                                {
                                                                                                    char[] chars = clientImapTargetChilkat.SeparatorChar.ToCharArray();
                                                                                                    for (int intIndexMailbox = 0; intIndexMailbox < mailBoxes.Count; intIndexMailbox++)
                                                                                                    {
                                                                                                        try
                                                                                                        {
                                                                                                            string[] values = mailBoxes.GetName(intIndexMailbox).Split(chars);
                                                                                                            string value1 = values[0];
                                                                                                            for (int intValueIndex = 1; intValueIndex < values.Length; intValueIndex++)
                                                                                                            {
                                                                                                                value1 += "/" + values[intValueIndex];
                                                                                                            }
                                                                                                            if (string.Compare(value1, folderPath, true) == 0)
                                                                                                            {
                                                                                                                blContains = true;
                                                                                                                break;
                                                                                                            }
                                                                                                        }
                                                                                                        catch { }
                                                                                                    }
                                                                                                }
                                                                                                catch { }
                                                                                            }

                                                                                            if (!blContains)
                                                                                            {
                                                                                                blResult = clientImapTargetChilkat.CreateMailbox(folderPath);
                                                                                                // Third attempt, after both creates fail: the code
                                                                                                // reconnects with the stored server and credentials,
                                                                                                // turns '/' into '.', and drops the first character.
                                                                                                // For example, the fallback "_Work" built on an
                                                                                                // empty base becomes Work.
                                                                                                if (!blResult)
                                                                                                {
                                                                                                    try
                                                                                                    {
                                                                                                        clientImapTargetChilkat.Disconnect();
                                                                                                    }
                                                                                                    catch { }

                                                                                                    try
                                                                                                    {
                                                                                                        // Reconnecting uses the server, email and password
                                                                                                        // fields, not any settings carried by the caller's
                                                                                                        // client.
                                                                                                        bool blConnected = clientImapTargetChilkat.Connect(server);
                                                                                                        if (blConnected) clientImapTargetChilkat.Login(email, password);
                                                                                                    }
                                                                                                    catch { }
                                                                                                    folderPath = folderPath.Replace("/", ".");
                                                                                                    folderPath = folderPath.Remove(0, 1);
                                                                                                    blResult = clientImapTargetChilkat.CreateMailbox(folderPath);
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                        catch
                                                                                        {
                                                                                        }
                                                                                    }
                                                                                }
                                                                                catch { }
                                                                            }
                                                                            else folderPath += strFullName;
                                                                        }
                                                                        catch
                                                                        {
                                                                            folderPath += strFullName;
                                                                        }
                                                                        // Leaves the segment loop. The break after the type
                                                                        // branches then also leaves the selection search.
                                                                        break;
                                                                    }
                                                                }
                                                            }
                                                            else
                                                            {
                                                                // IMAP without the force option. exportStatus 0 uses
                                                                // the Aspose ImapClient and any other value uses the
                                                                // MailBee client. With exportStatus 1, a
                                                                // disconnected MailBee client is replaced by a fresh
                                                                // connection before folders are checked.
                                                                if (exportStatus == 1)
                                                                {
                                                                    try
                                                                    {
                                                                        if (!clientImapTargetX.IsConnected)
                                                                        {
                                                                            try
                                                                            {
                                                                                // The new client lives in the local variable for
                                                                                // this label only. The next label pass restores the
                                                                                // saved client.
                                                                                clientImapTargetX = new MailBee.ImapMail.Imap();
                                                                                if (clientImapTargetX.Connect(server, port))
                                                                                {
                                                                                    clientImapTargetX.Login(email, password);
                                                                                }
                                                                            }
                                                                            catch { }
                                                                        }
                                                                    }
                                                                    catch { }
                                                                }

                                                                while (true)
                                                                {
                                                                    // Same segment walk as the Chilkat branch: cut at
                                                                    // '!', cut at the last underscore, join with '/',
                                                                    // then create the folder when it does not exist.
                                                                    intStart = strFolderTree.IndexOf('\\');
                                                                    if (intStart != -1)
                                                                    {
                                                                        strTemp2 = strFolderTree.Substring(0, intStart);
                                                                        int intIndex = strTemp2.IndexOf('!', 0);
                                                                        if (intIndex != -1) strTemp2 = strTemp2.Remove(intIndex, strTemp2.Length - intIndex);
                                                                        try
                                                                        {
                                                                            strTemp2 = strTemp2.Substring(0, strTemp2.LastIndexOf(FOLDER_DELIMETER_EXPORT));
                                                                        }
                                                                        catch { }

                                                                        strTemp2 = strTemp2.Trim();

                                                                        string strFullName = string.Empty;
                                                                        if (folderPath.Length == 0) strFullName = strTemp2;
                                                                        else strFullName = "/" + strTemp2;
                                                                        try
                                                                        {
                                                                            // With the Aspose client, ExistFolder decides. A
                                                                            // failed CreateFolder is ignored, and folderPath
                                                                            // still names the folder for the upload.
                                                                            if (exportStatus == 0)
                                                                            {
                                                                                if (!clientImapTarget.ExistFolder(folderPath + strFullName))
                                                                                {
                                                                                    folderPath += strFullName;
                                                                                    try
                                                                                    {
                                                                                        folderPath = folderPath.Trim();
                                                                                        clientImapTarget.CreateFolder(folderPath);
                                                                                    }
                                                                                    catch
                                                                                    {
                                                                                    }
                                                                                }
                                                                                else folderPath += strFullName;
                                                                            }
                                                                            else
                                                                            {
                                                                                // With MailBee, a folder listing with no entries for
                                                                                // the exact path means the folder is missing.
                                                                                MailBee.ImapMail.FolderCollection folders = clientImapTargetX.DownloadFolders(false, null, folderPath + strFullName);
                                                                                if (folders.Count == 0)
                                                                                {
                                                                                    folderPath += strFullName;
                                                                                    try
                                                                                    {
                                                                                        folderPath = folderPath.Trim();
                                                                                        clientImapTargetX.CreateFolder(folderPath);
                                                                                    }
                                                                                    catch
                                                                                    {
                                                                                    }
                                                                                }
                                                                                else folderPath += strFullName;
                                                                            }
                                                                        }
                                                                        catch
                                                                        {
                                                                            // A failing existence check is treated as an
                                                                            // existing folder, and the path is extended anyway.
                                                                            folderPath += strFullName;
                                                                        }
                                                                        strFolderTree = strFolderTree.Remove(0, intStart + 1);
                                                                    }
                                                                    else
                                                                    {
                                                                        int intIndex = strFolderTree.IndexOf('!', 0);
                                                                        if (intIndex != -1)
                                                                        {
                                                                            string strTempConvert = strFolderTree.Remove(intIndex, strFolderTree.Length - intIndex);
                                                                            strFolderTree = strTempConvert;
                                                                        }
                                                                        strTemp2 = strFolderTree;
                                                                        try
                                                                        {
                                                                            string strTemp3 = strTemp2;
                                                                            int startIndex = 0;
                                                                            strTemp2 = strTemp3.Substring(startIndex, strTemp2.LastIndexOf(FOLDER_DELIMETER_EXPORT));
                                                                        }
                                                                        catch { }

                                                                        strTemp2 = strTemp2.Trim();

                                                                        string strFullName = string.Empty;
                                                                        if (folderPath.Length == 0) strFullName = strTemp2;
                                                                        else strFullName = "/" + strTemp2;
                                                                        try
                                                                        {
                                                                            if (exportStatus == 0)
                                                                            {
                                                                                if (!clientImapTarget.ExistFolder(folderPath + strFullName))
                                                                                {
                                                                                    folderPath += strFullName;
                                                                                    try
                                                                                    {
                                                                                        folderPath = folderPath.Trim();
                                                                                        clientImapTarget.CreateFolder(folderPath);
                                                                                    }
                                                                                    catch
                                                                                    {
                                                                                    }
                                                                                }
                                                                                else folderPath += strFullName;
                                                                            }
                                                                            else
                                                                            {
                                                                                MailBee.ImapMail.FolderCollection folders = clientImapTargetX.DownloadFolders(false, null, folderPath + strFullName);
                                                                                if (folders.Count == 0)
                                                                                {
                                                                                    folderPath += strFullName;
                                                                                    try
                                                                                    {
                                                                                        folderPath = folderPath.Trim();
                                                                                        clientImapTargetX.CreateFolder(folderPath);
                                                                                    }
                                                                                    catch (Exception ex)
                                                                                    {
                                                                                        // When the server answers "SELECT failed.", the
                                                                                        // create is repeated with dots instead of slashes,
                                                                                        // for example Archive.Work for Archive/Work.
                                                                                        // folderPath keeps the dotted form for the upload.
                                                                                        if (ex.Message.IndexOf("SELECT failed.", 0, StringComparison.OrdinalIgnoreCase) != -1)
                                                                                        {
                                                                                            folderPath = folderPath.Replace("/", ".");
                                                                                            try
                                                                                            {
                                                                                                folderPath = folderPath.Trim();
                                                                                                bool blResult = clientImapTargetX.CreateFolder(folderPath);
                                                                                            }
                                                                                            catch
                                                                                            {
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                                else folderPath += strFullName;
                                                                            }
                                                                        }
                                                                        catch
                                                                        {
                                                                            folderPath += strFullName;
                                                                        }
                                                                        break;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        else if (iSavingType == 11 || iSavingType == 24)
                                                        {
                                                            // Exchange: the whole label path is made under
                                                            // targetFolderName with '/' separators; for example,
                                                            // Work\Projects under Import becomes
                                                            // Import/Work/Projects. FolderExists returns the
                                                            // folder through parentOffice365FolderTemp, and
                                                            // CreateFolder supplies it when missing. The append
                                                            // below uses that folder.
                                                            try
                                                            {
                                                                string strFolderNextEncoding = strFolderTree;
                                                                string strFolderNextFormat = strFolderNextEncoding.Replace("\\", "/");
                                                                string strNameOfExportFolder = targetFolderName + "/" + strFolderNextFormat;
                                                                if (!Client.FolderExists(mailboxInfo.RootUri, strNameOfExportFolder, out parentOffice365FolderTemp))
                                                                    parentOffice365FolderTemp = Client.CreateFolder(mailboxInfo.RootUri, strNameOfExportFolder);
                                                            }
                                                            catch { }
                                                        }
                                                        else if (iSavingType == 12)
                                                        {
                                                            // mbox-tree export. For each segment, the previous
                                                            // writer is closed, an mbox file named after the
                                                            // segment is opened in the current directory, and a
                                                            // directory named <segment>_Folder is created for
                                                            // the next level. For example, base Out and label
                                                            // Work\Projects give the files Out\Work and
                                                            // Out\Work_Folder\Projects, and the messages go to
                                                            // the last one.
                                                            intStart = 1;
                                                            while (true)
                                                            {
                                                                intStart = strFolderTree.IndexOf('\\');
                                                                if (intStart != -1)
                                                                {
                                                                    strTemp2 = strFolderTree.Substring(0, intStart);
                                                                    int intIndex = strTemp2.IndexOf('!', 0);
                                                                    if (intIndex != -1) strTemp2 = strTemp2.Remove(intIndex, strTemp2.Length - intIndex);
                                                                    try
                                                                    {
                                                                        // Closes the previous level's stream and writer so
                                                                        // the file they held is released before the next one
                                                                        // opens.
                                                                        if (fileStreamTesting != null) { fileStreamTesting.Close(); fileStreamTesting = null; }
                                                                        if (mboxDestination != null) { mboxDestination.Dispose(); mboxDestination = null; }
                                                                    }
                                                                    catch { }
                                                                    // The segment names both an mbox file, without an
                                                                    // extension, and, with _Folder added, the directory
                                                                    // the next level goes into.
                                                                    string strFilePath = folderPath + "\\" + strTemp2;
                                                                    folderPath = folderPath + '\\' + strTemp2 + "_Folder";
                                                                    strHtmlFolderPath = strFilePath;
                                                                    if (!Directory.Exists(folderPath))
                                                                    {
                                                                        System.IO.DirectoryInfo di = Directory.CreateDirectory(folderPath);
                                                                    }
                                                                    // A new file is created. An existing one is appended
                                                                    // to, so repeated labels and repeated runs add to
                                                                    // the same mbox.
                                                                    if (!File.Exists(strHtmlFolderPath))
                                                                    {
                                                                        fileStreamTesting = new FileStream(strHtmlFolderPath, FileMode.Create, FileAccess.Write);
                                                                        mboxDestination = new MboxrdStorageWriter(fileStreamTesting, false);
                                                                    }
                                                                    else
                                                                    {
                                                                        fileStreamTesting = new FileStream(strHtmlFolderPath, FileMode.Append, FileAccess.Write);
                                                                        mboxDestination = new MboxrdStorageWriter(fileStreamTesting, false);
                                                                    }

                                                                    strFolderTree = strFolderTree.Remove(0, intStart + 1);
                                                                }
                                                                else
                                                                {
                                                                    // The last segment gets the same file-and-directory
                                                                    // pair. Its writer stays open and receives the
                                                                    // messages for this label.
                                                                    int intIndex = strFolderTree.IndexOf('!', 0);
                                                                    if (intIndex != -1)
                                                                    {
                                                                        string strTempConvert = strFolderTree.Remove(intIndex, strFolderTree.Length - intIndex);
                                                                        strFolderTree = strTempConvert;
                                                                    }
                                                                    try
                                                                    {
                                                                        if (fileStreamTesting != null) { fileStreamTesting.Close(); fileStreamTesting = null; }
                                                                        if (mboxDestination != null) { mboxDestination.Dispose(); mboxDestination = null; }
                                                                    }
                                                                    catch { }
                                                                    strTemp2 = strFolderTree;
                                                                    string strFilePath = folderPath + "\\" + strTemp2;
                                                                    folderPath = folderPath + '\\' + strTemp2 + "_Folder";
                                                                    strHtmlFolderPath = strFilePath;
                                                                    if (!Directory.Exists(folderPath))
                                                                    {
                                                                        System.IO.DirectoryInfo di = Directory.CreateDirectory(folderPath);
                                                                    }
                                                                    if (!File.Exists(strHtmlFolderPath))
                                                                    {
                                                                        fileStreamTesting = new FileStream(strHtmlFolderPath, FileMode.Create, FileAccess.Write);
                                                                        mboxDestination = new MboxrdStorageWriter(fileStreamTesting, false);
                                                                    }
                                                                    else
                                                                    {
                                                                        fileStreamTesting = new FileStream(strHtmlFolderPath, FileMode.Append, FileAccess.Write);
                                                                        mboxDestination = new MboxrdStorageWriter(fileStreamTesting, false);
                                                                    }
                                                                    break;
                                                                }
                                                            }
                                                        }
                                                        else if (iSavingType == 10)
                                                        {
                                                            // Notes: no folders are made here. strCurrentFolder
                                                            // gains one backslash segment per level; for
                                                            // example, Import plus Work\Projects gives
                                                            // Import\Work\Projects, which PutInFolder uses
                                                            // later.
                                                            intStart = 1;
                                                            while (true)
                                                            {
                                                                intStart = strFolderTree.IndexOf('\\');
                                                                if (intStart != -1)
                                                                {
                                                                    strTemp2 = strFolderTree.Substring(0, intStart);
                                                                    strCurrentFolder += '\\' + strTemp2;
                                                                    strFolderTree = strFolderTree.Remove(0, intStart + 1);
                                                                }
                                                                else
                                                                {
                                                                    strTemp2 = strFolderTree;
                                                                    strCurrentFolder += '\\' + strTemp2;
                                                                    break;
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // All file-based types create any missing directory
                                                            // for each segment under folderPath. For example,
                                                            // Out with Work\Projects gives Out\Work\Projects.
                                                            intStart = 1;
                                                            while (true)
                                                            {
                                                                intStart = strFolderTree.IndexOf('\\');
                                                                if (intStart != -1)
                                                                {
                                                                    strTemp2 = strFolderTree.Substring(0, intStart);
                                                                    // Existing directories are reused.
                                                                    // Directory.CreateDirectory also builds any missing
                                                                    // parents, so a missing base folder does not stop
                                                                    // the walk.
                                                                    if (Directory.Exists(folderPath + '\\' + strTemp2))
                                                                    {
                                                                        folderPath += '\\' + strTemp2;
                                                                    }
                                                                    else
                                                                    {
                                                                        folderPath += '\\' + strTemp2;
                                                                        System.IO.DirectoryInfo di = Directory.CreateDirectory(folderPath);
                                                                    }
                                                                    strFolderTree = strFolderTree.Remove(0, intStart + 1);
                                                                }
                                                                else
                                                                {
                                                                    strTemp2 = strFolderTree;
                                                                    if (Directory.Exists(folderPath + '\\' + strTemp2))
                                                                    {
                                                                        folderPath += '\\' + strTemp2;
                                                                    }
                                                                    else
                                                                    {
                                                                        folderPath += '\\' + strTemp2;
                                                                        System.IO.DirectoryInfo di = Directory.CreateDirectory(folderPath);
                                                                    }
                                                                    break;
                                                                }
                                                            }
                                                        }

                                                        // Once folderPath is final, type 22 calls
                                                        // RGE.WriteOPIM for the folder's own name, and type
                                                        // 4 switches the writer to <folder>\<folder
                                                        // name>.mbox. For example, Out\Work\Projects uses
                                                        // Out\Work\Projects\Projects.mbox, appended to if it
                                                        // exists.
                                                        if (iSavingType == 22 || (iSavingType == 4 && mapiMessage != null))
                                                        {
                                                            string strFolderTail = string.Empty;
                                                            int intIndex = folderPath.LastIndexOf('\\');
                                                            if (intIndex != -1)
                                                            {
                                                                strFolderTail = folderPath.Substring(intIndex + 1);
                                                            }

                                                            if (iSavingType == 22)
                                                            {
                                                                RGE.WriteOPIM(folderPath + "\\" + strFolderTail, OPIMType.MBox);
                                                            }
                                                            else
                                                            {
                                                                strFolderTail += ".mbox";
                                                                string strTemp6 = folderPath + "\\" + strFolderTail;
                                                                try
                                                                {
                                                                    // The previous output is closed first, so only one
                                                                    // mbox file is open, and an earlier label's file is
                                                                    // released before this label's file opens.
                                                                    if (fileStreamTesting != null) { fileStreamTesting.Close(); fileStreamTesting = null; }
                                                                    if (mboxDestination != null) { mboxDestination.Dispose(); mboxDestination = null; }
                                                                }
                                                                catch { }
                                                                // An existing file is appended to and a new one is
                                                                // created, so messages from several labels and runs
                                                                // collect in one file per folder.
                                                                if (File.Exists(strTemp6))
                                                                {
                                                                    fileStreamTesting = new FileStream(strTemp6, FileMode.Append, FileAccess.Write);
                                                                    mboxDestination = new MboxrdStorageWriter(fileStreamTesting, false);
                                                                }
                                                                else
                                                                {
                                                                    fileStreamTesting = new FileStream(strTemp6, FileMode.Create, FileAccess.Write);
                                                                    mboxDestination = new MboxrdStorageWriter(fileStreamTesting, false);
                                                                }
                                                            }
                                                        }
                                                        // A matching selection was handled, so the search
                                                        // through the selected paths stops.
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                        // Marker-based rebuild. When the raw text carries
                                        // "Label-Already-Displayed", the message is rebuilt from
                                        // that text with referenced files attached. The marker
                                        // itself is removed along the way, so with several labels
                                        // this runs only on the first pass that writes the
                                        // message.
                                        if (entireDataFolding)
                                        {
                                            if (folderName.IndexOf("Label-Already-Displayed", 0) != -1)
                                            {
                                                // Marker cleanup, ignoring case. The two markers are
                                                // removed, then each "Category-" and "label-" run up
                                                // to the next ')', or to the end of the text if
                                                // there is none, across line breaks. Last, each
                                                // parenthesised span is removed together with its
                                                // brackets.
                                                folderName = Regex.Replace(folderName, "Label-Not-Found", "", RegexOptions.IgnoreCase);
                                                folderName = Regex.Replace(folderName, "Label-Already-Displayed", "", RegexOptions.IgnoreCase);
                                                folderName = Regex.Replace(folderName, @"Category-(?<Date>[^)]*)", "", RegexOptions.IgnoreCase);
                                                folderName = Regex.Replace(folderName, @"label-(?<Date>[^)]*)", "", RegexOptions.IgnoreCase);
                                                folderName = Regex.Replace(folderName, @"\((?<Date>[^)]*)\)", "", RegexOptions.IgnoreCase);

                                                // Temp EML for the rebuilt message, for example
                                                // TemporaryFileForMboxMessages7.eml. It is deleted
                                                // at the end of the pass.
                                                strTemporaryEmlPath = Path.GetTempPath();
                                                strTemporaryEmlPath = strTemporaryEmlPath + "TemporaryFileForMboxMessages" + intMessageLoopIndex.ToString() + ".eml";
                                                List<string> strFilenames = new List<string>();

                                                // eml attachment as ' att'
                                                if (folderName.IndexOf("att", 0) != -1)
                                                {
                                                    int intLoop = 0;
                                                    while (true)
                                                    {
                                                        int intIndex = folderName.IndexOf("att", intLoop);
                                                        if (intIndex == -1) break;

                                                        string strTemp3 = string.Empty;
                                                        string strTemp4 = string.Empty;

                                                        // The name is the text between the first two quotes
                                                        // after the keyword. For example, att "x\report.pdf"
                                                        // gives x\report.pdf, with the bare name report.pdf.
                                                        int intQuoteFirstIndex = folderName.IndexOf('"', intIndex);
                                                        int intQuoteFirstNextIndex = folderName.IndexOf('"', intQuoteFirstIndex + 1);
                                                        if (intQuoteFirstIndex != -1 && intQuoteFirstNextIndex != -1)
                                                        {
                                                            strTemp3 = folderName.Substring(0, intQuoteFirstNextIndex);
                                                            strTemp3 = strTemp3.Remove(0, intQuoteFirstIndex + 1);
                                                            int intBackSlashIndex = strTemp3.LastIndexOf('\\');
                                                            strTemp4 = strTemp3;
                                                            if (intBackSlashIndex != -1)
                                                            {
                                                                strTemp4 = strTemp4.Remove(0, intBackSlashIndex + 1);
                                                            }
                                                            // A quoted path that exists on disk is taken as it
                                                            // is. Only missing paths are searched for beside the
                                                            // source.
                                                            if (!File.Exists(strTemp3))
                                                            {
                                                                string strFilenameTempSource = strTreePath;
                                                                string strFilenameTempTemp = strTreePath;

                                                                int intSlashIndex;
                                                                // File.GetAttributes throws if the source path no
                                                                // longer exists, and the outer catch then ends the
                                                                // rebuild for this pass.
                                                                FileAttributes attr = File.GetAttributes(strFilenameTempTemp);
                                                                if ((attr & FileAttributes.Directory) == FileAttributes.Directory)
                                                                {
                                                                    intSlashIndex = strFilenameTempSource.IndexOf('\\', strFilenameTempTemp.Length + 1);
                                                                    if (intSlashIndex == -1)
                                                                    {
                                                                        intSlashIndex = strFilenameTempSource.IndexOf('\\', strFilenameTempTemp.Length);
                                                                    }
                                                                    if (intSlashIndex != -1)
                                                                    {
                                                                        strFilenameTempSource = strFilenameTempSource.Substring(0, intSlashIndex);
                                                                        string strFilenameTemp = strFilenameTempSource + "_";
                                                                        strFilenameTemp += strTemp4;
                                                                        if (File.Exists(strFilenameTemp))
                                                                        {
                                                                            strTemp3 = strFilenameTemp;
                                                                        }
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    // The source is a file, so two names are tried:
                                                                    // <source folder>_<name>, then <text before the
                                                                    // first underscore>_mbox_<name>. For example,
                                                                    // Mail\export_1\all.mbox and report.pdf give
                                                                    // Mail\export_1_report.pdf, then
                                                                    // Mail\export_mbox_report.pdf.
                                                                    intSlashIndex = strFilenameTempSource.LastIndexOf('\\');
                                                                    if (intSlashIndex != -1)
                                                                    {
                                                                        strFilenameTempSource = strFilenameTempSource.Substring(0, intSlashIndex);
                                                                        string strFilenameTemp = strFilenameTempSource + "_";
                                                                        strFilenameTemp += strTemp4;
                                                                        if (File.Exists(strFilenameTemp))
                                                                        {
                                                                            strTemp3 = strFilenameTemp;
                                                                        }
                                                                        else
                                                                        {
                                                                            intSlashIndex = strFilenameTempSource.IndexOf("_");
                                                                            if (intSlashIndex != -1)
                                                                            {
                                                                                strFilenameTempSource = strFilenameTempSource.Substring(0, intSlashIndex);
                                                                                strFilenameTemp = strFilenameTempSource + "_mbox_";
                                                                                strFilenameTemp += strTemp4;
                                                                                if (File.Exists(strFilenameTemp))
                                                                                {
                                                                                    strTemp3 = strFilenameTemp;
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                            // The path is kept even when no file was found. The
                                                            // attach step skips paths that do not exist.
                                                            strFilenames.Add(strTemp3);

                                                            // Removes the text from the keyword through the
                                                            // closing quote. intLoop is reset, so the next
                                                            // search starts again at 0 on the shortened text.
                                                            folderName = folderName.Remove(intIndex, intQuoteFirstNextIndex - intIndex + 1);
                                                        }
                                                        else
                                                        {
                                                            break;
                                                        }
                                                        intLoop = 0;
                                                    }
                                                }

                                                // message attachment as ' with '
                                                if (folderName.IndexOf("with", 0) != -1)
                                                {
                                                    int intLoop = 0;
                                                    while (true)
                                                    {
                                                        int intIndex = folderName.IndexOf("with", intLoop);
                                                        if (intIndex == -1) break;

                                                        string strTemp3 = string.Empty;

                                                        // The start index can never be -1, so only a missing
                                                        // colon stops this loop. When the text ends within
                                                        // 18 characters of the keyword, IndexOf throws and
                                                        // the outer catch abandons the rebuild.
                                                        int intQuoteFirstIndex = intIndex + 17;
                                                        int intQuoteFirstNextIndex = folderName.IndexOf(':', intQuoteFirstIndex + 1);
                                                        if (intQuoteFirstIndex != -1 && intQuoteFirstNextIndex != -1)
                                                        {
                                                            strTemp3 = folderName.Substring(0, intQuoteFirstNextIndex);
                                                            strTemp3 = strTemp3.Remove(0, intQuoteFirstIndex + 1);
                                                            string strFilenameTempSource = strTreePath;
                                                            string strFilenameTempTemp = strTreePath;
                                                            int intSlashIndex;
                                                            FileAttributes attr = File.GetAttributes(strFilenameTempTemp);
                                                            if ((attr & FileAttributes.Directory) == FileAttributes.Directory)
                                                            {
                                                                int intSecondIndex = strFilenameTempSource.IndexOf('\\', strFilenameTempTemp.Length + 1);
                                                                intSlashIndex = intSecondIndex;
                                                                if (intSlashIndex == -1)
                                                                {
                                                                    intSlashIndex = strFilenameTempSource.IndexOf('\\', strFilenameTempTemp.Length);
                                                                }
                                                                if (intSlashIndex != -1)
                                                                {
                                                                    strFilenameTempSource = strFilenameTempSource.Substring(0, intSlashIndex);
                                                                    string strFilenameTemp = strFilenameTempSource + "\\";
                                                                    strFilenameTemp += strTemp3;
                                                                    if (File.Exists(strFilenameTemp))
                                                                    {
                                                                        strTemp3 = strFilenameTemp;
                                                                        strFilenames.Add(strTemp3);
                                                                    }
                                                                }
                                                            }
                                                            else
                                                            {
                                                                // The source is a file, so <source folder>\<name> is
                                                                // tried first, then <text before the first
                                                                // underscore>_mbox\<name>.
                                                                intSlashIndex = strFilenameTempSource.LastIndexOf('\\');
                                                                if (intSlashIndex != -1)
                                                                {
                                                                    strFilenameTempSource = strFilenameTempSource.Substring(0, intSlashIndex);
                                                                    string strFilenameTemp = strFilenameTempSource + "\\";
                                                                    strFilenameTemp += strTemp3;
                                                                    if (File.Exists(strFilenameTemp))
                                                                    {
                                                                        strTemp3 = strFilenameTemp;
                                                                        strFilenames.Add(strTemp3);
                                                                    }
                                                                    else
                                                                    {
                                                                        intSlashIndex = strFilenameTempSource.IndexOf("_");
                                                                        if (intSlashIndex != -1)
                                                                        {
                                                                            strFilenameTempSource = strFilenameTempSource.Substring(0, intSlashIndex);
                                                                            strFilenameTemp = strFilenameTempSource + "_mbox" + "\\";
                                                                            strFilenameTemp += strTemp3;
                                                                            if (File.Exists(strFilenameTemp))
                                                                            {
                                                                                strTemp3 = strFilenameTemp;
                                                                                strFilenames.Add(strTemp3);
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                            // Removes the keyword through the colon, plus the
                                                            // next 36 characters. If fewer characters remain,
                                                            // Remove throws, which ends the rebuild through the
                                                            // outer catch.
                                                            folderName = folderName.Remove(intIndex, intQuoteFirstNextIndex - intIndex + 1 + 36);
                                                        }
                                                        else
                                                        {
                                                            break;
                                                        }
                                                        intLoop = 0;
                                                    }
                                                }

                                                // message data is still availabe after attachment keyword removal, so creating message by datafield
                                                if (folderName.Length > 0)
                                                {
                                                    try
                                                    {
                                                        File.WriteAllBytes(strTemporaryEmlPath, Encoding.UTF8.GetBytes(folderName));
                                                        mapiMessage = Aspose.Email.MailMessage.Load(strTemporaryEmlPath);
                                                        for (int intLoop = 0; intLoop < strFilenames.Count; intLoop++)
                                                        {
                                                            if (File.Exists(strFilenames[intLoop]))
                                                            {
                                                                // Attachments are added in the order their
                                                                // references were found. Missing paths are skipped
                                                                // without notice.
                                                                Aspose.Email.Attachment attachment = new Aspose.Email.Attachment(strFilenames[intLoop]);
                                                                mapiMessage.Attachments.Add(attachment);
                                                            }
                                                        }
                                                    }
                                                    catch { }
                                                }
                                            }
                                        }
                                    }
                                    catch { }
                                }

                                // Write step for this label. Each branch below saves mm and raises
                                // intMigratedCount on success. An exception not caught inside a
                                // branch ends every remaining label pass for this message.
                                if (entireDataFolding)
                                {
                                    // Counting rule. In reader mode, a message with labels
                                    // advances the index only on its first label pass, so three
                                    // labels still count as one message. In the text mode, without
                                    // labels, or with no expected total, every written pass
                                    // advances it.
                                    if (!blHasFirstTwoLines && blHasFolders && folderNames.Count > 0 && intMessageCountExpected > 0)
                                    {
                                        if (intFolderName == 0) intMessageLoopIndex += 1;
                                    }
                                    else
                                    {
                                        intMessageLoopIndex += 1;
                                    }
                                    // The progress label shows the message number, not the number
                                    // of saved items.
                                    UpdateProgressLabel(intMessageLoopIndex);

                                    try
                                    {
                                        // Forces UTF-8 body encoding before conversion. A failure
                                        // is ignored and the message keeps its own encoding.
                                        mapiMessage.BodyEncoding = Encoding.UTF8;
                                    }
                                    catch { }

                                    Aspose.Email.MailMessage mm = null;
                                    // MAPI copy used for the MAPI-only steps: PST add, flags,
                                    // delivery time, and calendar and contact conversion. mm
                                    // remains the MIME message that the file formats save.
                                    nativeOutlookMessage = MapiMessage.FromMailMessage(mapiMessage, MapiConversionOptions.UnicodeFormat);
                                    mm = mapiMessage;
                                    try
                                    {
                                        // BOM check: only the first five body characters are
                                        // inspected, and a body shorter than five characters
                                        // throws, which skips the check. When the character is
                                        // found, the message is saved to <temp>\<index>.eml, every
                                        // U+FEFF is stripped, and both mm and the MAPI copy are
                                        // reloaded from the cleaned file.
                                        string strTemp5 = nativeOutlookMessage.Body.Substring(0, 5);
                                        strTemp5 = strTemp5.Trim();
                                        bool blContains = strTemp5.Contains(HEAD_EMPTY_INVISIBLE);
                                        if (blContains)
                                        {
                                            try
                                            {
                                                strTempPath = Path.GetTempPath();
                                                string strTempFilePath = strTempPath + intMessageLoopIndex.ToString() + ".eml";
                                                // strTempPath now names this EML, so the end of the
                                                // pass deletes it. Before this it holds the temp
                                                // directory, for which File.Exists reports false.
                                                strTempPath = strTempFilePath;
                                                if (File.Exists(strTempPath)) File.Delete(strTempPath);
                                                mm.Save(strTempPath, Aspose.Email.SaveOptions.DefaultEml);
                                                if (File.Exists(strTempPath))
                                                {
                                                    byte[] emlByte = File.ReadAllBytes(strTempPath);
                                                    string emlString = Encoding.UTF8.GetString(emlByte);
                                                    emlString = emlString.Replace(HEAD_EMPTY_INVISIBLE, "");
                                                    File.WriteAllBytes(strTempPath, Encoding.UTF8.GetBytes(emlString));
                                                    // mm now refers to the reloaded message, so every
                                                    // save below writes the cleaned copy. mapiMessage
                                                    // keeps the original.
                                                    mm = Aspose.Email.MailMessage.Load(strTempPath);
                                                    nativeOutlookMessage = MapiMessage.FromMailMessage(mm);
                                                }
                                            }
                                            catch { }
                                        }
                                    }
                                    catch { }

                                    // PST: when the maximum-size option is on, CheckPstSize runs
                                    // every 100 messages. It receives folderInfo_Write by ref, so
                                    // whatever folder it leaves there receives the message. For
                                    // example, index 100 runs the check and raises the limit to
                                    // 200.
                                    if (iSavingType == 0)
                                    {
                                        try
                                        {
                                            if (checkBoxUsingMaximumSize.Checked && intMessageLoopIndex >= intRowLimit)
                                            {
                                                CheckPstSize(ref folderInfo_Write, strTreePath, strCurrentFolder);
                                                intRowLimit += 100;
                                            }

                                            // An "Opened" label marks the item with
                                            // MSGFLAG_NRN_PENDING before it is added.
                                            if (blSetMessageFlag) nativeOutlookMessage.SetMessageFlags(MapiMessageFlags.MSGFLAG_NRN_PENDING);
                                            string strMessageInfo = folderInfo_Write.AddMessage(nativeOutlookMessage);
                                            if (!blHasFirstTwoLines && blHasFolders && folderNames.Count > 0 && intMessageCountExpected > 0)
                                            {
                                                if (intFolderName == 0) intMigratedCount++;
                                            }
                                            else
                                            {
                                                intMigratedCount++;
                                            }
                                        }
                                        catch { }
                                    }
                                    else if (iSavingType == 1)
                                    {
                                        string strTemp5 = string.Empty;
                                        string strTemp6 = string.Empty;
                                        // MSG export. The name comes from CreatePDFFileName, with
                                        // the index inserted before the extension if the name is
                                        // taken; for example, Hello.msg, then Hello.7.msg.
                                        strTemp5 = CreatePDFFileName(nativeOutlookMessage, mm, intMessageLoopIndex);
                                        strTemp6 = folderPath + "\\" + strTemp5 + ".msg";

                                        if (File.Exists(strTemp6))
                                        {
                                            strTemp6 = string.Empty;
                                            strTemp6 = folderPath + "\\" + strTemp5 + "." + intMessageLoopIndex.ToString() + ".msg";
                                        }

                                        // Name probe: the code tries to create the file. If the
                                        // file exists afterwards, the name is usable and the empty
                                        // file is removed. If creation failed, for example because
                                        // of characters a file name cannot hold, the index alone
                                        // is used, as in 7.msg.
                                        try
                                        {
                                            System.IO.FileStream fs = System.IO.File.Create(strTemp6);
                                            try
                                            {
                                                File.Create(strTemp6).Close();
                                            }
                                            finally
                                            {
                                                if (fs != null)
                                                    ((IDisposable)fs).Dispose();
                                            }
                                        }
                                        catch { }

                                        if (File.Exists(strTemp6))
                                        {
                                            File.Delete(strTemp6);
                                        }
                                        else
                                        {
                                            string strPath = folderPath;
                                            strTemp6 = strPath + "\\" + intMessageLoopIndex.ToString() + ".msg";
                                        }

                                        // Unicode MSG that keeps the message's original dates.
                                        MsgSaveOptions msgSaveOptions = new MsgSaveOptions(MailMessageSaveType.OutlookMessageFormatUnicode);
                                        msgSaveOptions.PreserveOriginalDates = true;

                                        // If the path still cannot be written, mm.Save throws, and
                                        // the outer catch skips the rest of this message.
                                        mm.Save(strTemp6, msgSaveOptions);

                                        if (!blHasFirstTwoLines && blHasFolders && folderNames.Count > 0 && intMessageCountExpected > 0)
                                        {
                                            if (intFolderName == 0) intMigratedCount++;
                                        }
                                        else
                                        {
                                            intMigratedCount++;
                                        }
                                    }
                                    else if (iSavingType == 3)
                                    {
                                        // exportMode 7 selects MHTML. Any other mode builds an
                                        // HTML file with a header block and saved attachments.
                                        if (exportMode == 7)
                                        {
                                            string strTemp5 = string.Empty;
                                            string strTemp6 = string.Empty;

                                            strTemp5 = CreatePDFFileName(nativeOutlookMessage, mm, intMessageLoopIndex);
                                            strTemp6 = folderPath + "\\" + strTemp5 + ".mhtml";

                                            if (File.Exists(strTemp6))
                                            {
                                                strTemp6 = string.Empty;
                                                strTemp6 = folderPath + "\\" + strTemp5 + "." + intMessageLoopIndex.ToString() + ".mhtml";
                                            }

                                            try
                                            {
                                                System.IO.FileStream fs = System.IO.File.Create(strTemp6);
                                                try
                                                {
                                                    File.Create(strTemp6).Close();
                                                }
                                                finally
                                                {
                                                    if (fs != null)
                                                        ((IDisposable)fs).Dispose();
                                                }
                                            }
                                            catch { }

                                            if (File.Exists(strTemp6))
                                            {
                                                File.Delete(strTemp6);
                                            }
                                            else
                                            {
                                                // The fallback name uses only the index, for example
                                                // 7.mhtml.
                                                strTemp6 = folderPath + "\\" + intMessageLoopIndex.ToString() + ".mhtml";
                                            }

                                            mm.Save(strTemp6, Aspose.Email.SaveOptions.DefaultMhtml);

                                            if (!blHasFirstTwoLines && blHasFolders && folderNames.Count > 0 && intMessageCountExpected > 0)
                                            {
                                                if (intFolderName == 0) intMigratedCount++;
                                            }
                                            else
                                            {
                                                intMigratedCount++;
                                            }
                                        }
                                        else
                                        {
                                            // An <index>.msg is written first in the output folder
                                            // and deleted once the HTML save succeeds, so only the
                                            // HTML remains.
                                            string strTemp7 = folderPath + "\\" + intMessageLoopIndex.ToString() + ".msg";

                                            try
                                            {
                                                mm.BodyEncoding = Encoding.UTF8;
                                            }
                                            catch { }

                                            mm.Save(strTemp7, Aspose.Email.SaveOptions.DefaultMsgUnicode);

                                            try
                                            {
                                                string strTemp5 = string.Empty;
                                                string strTemp6 = string.Empty;

                                                strTemp5 = CreatePDFFileName(nativeOutlookMessage, mm, intMessageLoopIndex);
                                                strTemp6 = folderPath + "\\" + strTemp5 + ".html";

                                                if (File.Exists(strTemp6))
                                                {
                                                    strTemp6 = string.Empty;
                                                    strTemp6 = folderPath + "\\" + strTemp5 + "." + intMessageLoopIndex.ToString() + ".html";
                                                }

                                                try
                                                {
                                                    System.IO.FileStream fs = System.IO.File.Create(strTemp6);
                                                    try
                                                    {
                                                        File.Create(strTemp6).Close();
                                                    }
                                                    finally
                                                    {
                                                        if (fs != null) ((IDisposable)fs).Dispose();
                                                    }
                                                }
                                                catch { }

                                                if (File.Exists(strTemp6))
                                                {
                                                    File.Delete(strTemp6);
                                                }
                                                else
                                                {
                                                    string strPath = folderPath;
                                                    strTemp6 = strPath + "\\" + intMessageLoopIndex.ToString() + ".html";
                                                }

                                                // This first save produces the plain HTML that is
                                                // read back and wrapped below.
                                                mm.Save(strTemp6, Aspose.Email.SaveOptions.DefaultHtml);

                                                if (File.Exists(strTemp7)) File.Delete(strTemp7);

                                                byte[] m_fileByte = File.ReadAllBytes(strTemp6);

                                                // A fresh MAPI conversion of mm supplies the
                                                // attachment list, so the exported attachments are
                                                // those of the cleaned or rebuilt message.
                                                MapiMessage msgConvert = MapiMessage.FromMailMessage(mm, MapiConversionOptions.UnicodeFormat);

                                                string strAttachmentList = string.Empty;

                                                foreach (MapiAttachment mapiAttachment in msgConvert.Attachments)
                                                {
                                                    try
                                                    {
                                                        string strFilenameOriginal = string.Empty;
                                                        // Name order: long file name, then display name,
                                                        // then file name. GetAttachmentFileName then strips
                                                        // any directory part.
                                                        if (mapiAttachment.LongFileName != null) strFilenameOriginal = mapiAttachment.LongFileName;
                                                        else if (mapiAttachment.DisplayName != null) strFilenameOriginal = mapiAttachment.DisplayName;
                                                        else if (mapiAttachment.FileName != null)
                                                            strFilenameOriginal = mapiAttachment.FileName;

                                                        strFilenameOriginal = GetAttachmentFileName(strFilenameOriginal);
                                                        string strFileAttachmentChild = folderPath + "\\" + AttachmentChildFilename;
                                                        if (!Directory.Exists(strFileAttachmentChild))
                                                        {
                                                            DirectoryInfo di = Directory.CreateDirectory(strFileAttachmentChild);
                                                        }

                                                        try
                                                        {
                                                            string strAttachmentPath = strFileAttachmentChild + "\\" + strFilenameOriginal;
                                                            if (!File.Exists(strAttachmentPath))
                                                            {
                                                                mapiAttachment.Save(strAttachmentPath);
                                                            }
                                                        }
                                                        catch { }

                                                        // Attachments whose cleaned name is empty get no
                                                        // link in the header block.
                                                        if (strFilenameOriginal.Length > 0)
                                                        {
                                                            string strLink = "<a " + "href=" + "file://" + AttachmentChildFilename + "/" + strFilenameOriginal + ">" + strFilenameOriginal + "</ a >";
                                                            strAttachmentList += strLink;
                                                            strAttachmentList += "<br />";
                                                        }
                                                    }
                                                    catch { }
                                                }

                                                // Header block: the title, then gray lines for the
                                                // date, From, To, CC and Bcc when present, then
                                                // Subject and AttachmentList with an underscore
                                                // after the caption. Each field sits in its own try,
                                                // so a field that throws is just left out.
                                                string strInformation = string.Empty;
                                                string strInformationTitle = "Message Information";
                                                strInformation = "<font color=\"Black\" size=\"1\" face=\"Verdana, Lucida Grande\">" + strInformationTitle + "<br />";
                                                try
                                                {
                                                    if (nativeOutlookMessage.DeliveryTime.ToString().Length > 0)
                                                    {
                                                        strInformation += "<font color=\"Gray\">" + "OriginalDate:" + nativeOutlookMessage.DeliveryTime.ToString() + "</font>" + "<br />";
                                                    }
                                                    else
                                                    {
                                                        if (mm.Date.ToString().Length > 0)
                                                        {
                                                            strInformation += "<font color=\"Gray\">" + "OriginalDate:" + mm.Date.ToString() + "</font>" + "<br />";
                                                        }
                                                    }
                                                }
                                                catch { }
                                                try
                                                {
                                                    if (mm.From.ToString().Length > 0)
                                                    {
                                                        strInformation += "<font color=\"Gray\">" + "From:" + mm.From.ToString() + "</font>" + "<br />";
                                                    }
                                                }
                                                catch { }
                                                try
                                                {
                                                    if (mm.To.ToString().Length > 0)
                                                    {
                                                        strInformation += "<font color=\"Gray\">" + "To:" + mm.To.ToString() + "</font>" + "<br />";
                                                    }
                                                }
                                                catch { }
                                                try
                                                {
                                                    if (mm.CC.Count > 0)
                                                    {
                                                        strInformation += "<font color=\"Gray\">" + "CC:" + mm.CC.ToString() + "</font>" + "<br />";
                                                    }
                                                }
                                                catch { }
                                                try
                                                {
                                                    if (mm.Bcc.Count > 0)
                                                    {
                                                        strInformation += "<font color=\"Gray\">" + "Bcc:" + mm.Bcc.ToString() + "</font>" + "<br />";
                                                    }
                                                }
                                                catch { }
                                                try
                                                {
                                                    if (mm.Subject.ToString().Length > 0)
                                                    {
                                                        strInformation += "<font color=\"Gray\">" + "Subject" + FOLDER_DELIMETER_EXPORT + mm.Subject.ToString() + "</font>" + "<br />";
                                                    }
                                                }
                                                catch { }
                                                if (strAttachmentList.Length > 0)
                                                {
                                                    strInformation += "<font color=\"Gray\">" + "AttachmentList" + FOLDER_DELIMETER_EXPORT + strAttachmentList.ToString() + "</font>" + "<br />";
                                                }
                                                // Final file: header block, a newline, the original
                                                // HTML and the closing font tag, written as UTF-8
                                                // over the saved HTML.
                                                strInformation += Environment.NewLine;
                                                strInformation += Encoding.UTF8.GetString(m_fileByte);
                                                strInformation += HTML_BOTTOM;

                                                File.WriteAllBytes(strTemp6, Encoding.UTF8.GetBytes(strInformation));

                                                if (!blHasFirstTwoLines && blHasFolders && folderNames.Count > 0 && intMessageCountExpected > 0)
                                                {
                                                    if (intFolderName == 0) intMigratedCount++;
                                                }
                                                else
                                                {
                                                    intMigratedCount++;
                                                }
                                            }
                                            catch { }
                                        }
                                    }
                                    else if (iSavingType == 2)
                                    {
                                        // EML export with the same naming and probe rules.
                                        // exportMode 3 adds .txt, for example Hello.eml.txt.
                                        string strTemp5 = string.Empty;
                                        string strTemp6 = string.Empty;
                                        strTemp5 = CreatePDFFileName(nativeOutlookMessage, mm, intMessageLoopIndex);
                                        strTemp6 = folderPath + "\\" + strTemp5 + ".eml";

                                        if (File.Exists(strTemp6))
                                        {
                                            strTemp6 = string.Empty;
                                            strTemp6 = folderPath + "\\" + strTemp5 + "." + intMessageLoopIndex.ToString() + ".eml";
                                        }

                                        try
                                        {
                                            System.IO.FileStream fs = System.IO.File.Create(strTemp6);
                                            try
                                            {
                                                File.Create(strTemp6).Close();
                                            }
                                            finally
                                            {
                                                if (fs != null)
                                                    ((IDisposable)fs).Dispose();
                                            }
                                        }
                                        catch { }

                                        if (File.Exists(strTemp6))
                                        {
                                            File.Delete(strTemp6);
                                        }
                                        else
                                        {
                                            strTemp6 = folderPath + "\\" + intMessageLoopIndex.ToString() + ".eml";
                                        }

                                        if (exportMode == 3)
                                        {
                                            strTemp6 += ".txt";
                                        }

                                        mm.Save(strTemp6, Aspose.Email.SaveOptions.DefaultEml);

                                        if (!blHasFirstTwoLines && blHasFolders && folderNames.Count > 0 && intMessageCountExpected > 0)
                                        {
                                            if (intFolderName == 0) intMigratedCount++;
                                        }
                                        else
                                        {
                                            intMigratedCount++;
                                        }
                                    }
                                    else if (iSavingType == 4)
                                    {
                                        // Type 4 appends to whichever mbox writer is open: the
                                        // catch-all file, or the file of the last label folder.
                                        mboxDestination.WriteMessage(mm);

                                        if (!blHasFirstTwoLines && blHasFolders && folderNames.Count > 0 && intMessageCountExpected > 0)
                                        {
                                            if (intFolderName == 0) intMigratedCount++;
                                        }
                                        else
                                        {
                                            intMigratedCount++;
                                        }
                                    }
                                    else if (iSavingType == 5)
                                    {
                                        // PDF export. A MSG is saved first and removed again. Then
                                        // an HTML copy with a header block that lists attachment
                                        // names is converted to PDF, and iTextSharp embeds the
                                        // attachments in that PDF.
                                        string strTemp7 = folderPath + "\\" + intMessageLoopIndex.ToString() + ".msg";

                                        if (File.Exists(strTemp7)) File.Delete(strTemp7);
                                        try
                                        {
                                            mm.BodyEncoding = Encoding.UTF8;
                                        }
                                        catch { }

                                        mm.Save(strTemp7, Aspose.Email.SaveOptions.DefaultMsgUnicode);

                                        try
                                        {
                                            // The HTML goes into the output folder as
                                            // <index>.html, for example 7.html. It is deleted at
                                            // the end of the branch.
                                            string strTemporaryFilePathHtml = folderPath + "\\" + intMessageLoopIndex.ToString() + ".html";
                                            mm.Save(strTemporaryFilePathHtml, Aspose.Email.SaveOptions.DefaultHtml);

                                            if (File.Exists(strTemp7)) File.Delete(strTemp7);
                                            byte[] fileByte = File.ReadAllBytes(strTemporaryFilePathHtml);

                                            MapiMessage msgConvert = MapiMessage.FromMailMessage(mm, MapiConversionOptions.UnicodeFormat);

                                            string strAttachmentList = string.Empty;

                                            foreach (MapiAttachment mapiAttachment in msgConvert.Attachments)
                                            {
                                                string strFilenameOriginal = string.Empty;
                                                if (mapiAttachment.LongFileName != null) strFilenameOriginal = mapiAttachment.LongFileName;
                                                else if (mapiAttachment.DisplayName != null) strFilenameOriginal = mapiAttachment.DisplayName;
                                                else if (mapiAttachment.FileName != null) strFilenameOriginal = mapiAttachment.FileName;

                                                // Names only. In this branch attachments are not
                                                // saved beside the output but embedded in the PDF
                                                // later.
                                                if (strFilenameOriginal.Length > 0)
                                                {
                                                    strAttachmentList += strFilenameOriginal;
                                                    strAttachmentList += "<br />";
                                                }
                                            }

                                            string strInformation = string.Empty;
                                            string strInformationTitle = "Message Information";
                                            strInformation = "<font color=\"Black\" size=\"1\" face=\"Verdana, Lucida Grande\">" + strInformationTitle + "<br />";

                                            try
                                            {
                                                if (nativeOutlookMessage.DeliveryTime.ToString().Length > 0)
                                                {
                                                    strInformation += "<font color=\"Gray\">" + "OriginalDate:" + nativeOutlookMessage.DeliveryTime.ToString() + "</font>" + "<br />";
                                                }
                                                else
                                                {
                                                    if (mm.Date.ToString().Length > 0)
                                                    {
                                                        strInformation += "<font color=\"Gray\">" + "OriginalDate:" + mm.Date.ToString() + "</font>" + "<br />";
                                                    }
                                                }
                                            }
                                            catch { }

                                            try
                                            {
                                                if (mm.From.ToString().Length > 0)
                                                {
                                                    strInformation += "<font color=\"Gray\">" + "From:" + mm.From.ToString() + "</font>" + "<br />";
                                                }
                                            }
                                            catch { }

                                            try
                                            {
                                                if (mm.To.ToString().Length > 0)
                                                {
                                                    strInformation += "<font color=\"Gray\">" + "To:" + mm.To.ToString() + "</font>" + "<br />";
                                                }
                                            }
                                            catch { }

                                            try
                                            {
                                                if (mm.CC.Count > 0)
                                                {
                                                    strInformation += "<font color=\"Gray\">" + "CC:" + mm.CC.ToString() + "</font>" + "<br />";
                                                }
                                            }
                                            catch { }

                                            try
                                            {
                                                if (mm.Bcc.Count > 0)
                                                {
                                                    strInformation += "<font color=\"Gray\">" + "Bcc:" + mm.Bcc.ToString() + "</font>" + "<br />";
                                                }
                                            }
                                            catch { }
                                            try
                                            {
                                                if (mm.Subject.ToString().Length > 0)
                                                {
                                                    strInformation += "<font color=\"Gray\">" + "Subject" + FOLDER_DELIMETER_EXPORT + mm.Subject.ToString() + "</font>" + "<br />";
                                                }
                                            }
                                            catch { }

                                            if (strAttachmentList.Length > 0)
                                            {
                                                strInformation += "<font color=\"Gray\">" + "AttachmentList" + FOLDER_DELIMETER_EXPORT + strAttachmentList.ToString() + "</font>" + "<br />";
                                            }
                                            strInformation += Environment.NewLine;
                                            strInformation += Encoding.UTF8.GetString(fileByte);
                                            strInformation += HTML_BOTTOM;

                                            File.WriteAllBytes(strTemporaryFilePathHtml, Encoding.UTF8.GetBytes(strInformation));

                                            string strTemp5 = string.Empty;
                                            string strTemp6 = string.Empty;
                                            strTemp5 = CreatePDFFileName(nativeOutlookMessage, mm, intMessageLoopIndex);

                                            // The PDF name follows the same taken-name and probe
                                            // rules: Hello.pdf, then Hello.7.pdf, or 7.pdf.
                                            strTemp6 = folderPath + "\\" + strTemp5 + ".pdf";

                                            if (File.Exists(strTemp6))
                                            {
                                                strTemp6 = string.Empty;
                                                strTemp6 = folderPath + "\\" + strTemp5 + "." + intMessageLoopIndex.ToString() + ".pdf";
                                            }

                                            try
                                            {
                                                System.IO.FileStream fs = System.IO.File.Create(strTemp6);
                                                try
                                                {
                                                    File.Create(strTemp6).Close();
                                                }
                                                finally
                                                {
                                                    if (fs != null)
                                                        ((IDisposable)fs).Dispose();
                                                }
                                            }
                                            catch { }

                                            if (File.Exists(strTemp6))
                                            {
                                                File.Delete(strTemp6);
                                            }
                                            else
                                            {
                                                string strPath = folderPath;
                                                strTemp6 = strPath + "\\" + intMessageLoopIndex.ToString() + ".pdf";
                                            }

                                            // Conversion target: the final name when there are no
                                            // attachments, otherwise the shared temporary name
                                            // <folder>\-pdf-is-temporary-.pdf.
                                            string strTemporaryFilePathPdf = strTemp6;
                                            if (msgConvert.Attachments.Count > 0)
                                                strTemporaryFilePathPdf = folderPath + "\\" + "-pdf-is-temporary-" + ".pdf";

                                            try
                                            {
                                                // First converter: NReco's HtmlToPdfConverter. If
                                                // its output is missing, the HTML is copied to the
                                                // temp folder as -pdf-is-temporary-.html, converted
                                                // there to -pdf-is-temporary-.pdf, and copied back,
                                                // and both temp files are deleted.
                                                HtmlToPdfConverter htmlToPdf = new HtmlToPdfConverter();
                                                try
                                                {
                                                    htmlToPdf.GeneratePdfFromFile(strTemporaryFilePathHtml, null, strTemporaryFilePathPdf);
                                                }
                                                catch { }
                                                if (!File.Exists(strTemporaryFilePathPdf))
                                                {
                                                    string strTemporaryFilePathOriginal = Path.GetTempPath();
                                                    string strTemporaryFilePathPdfSource = Path.GetTempPath();
                                                    strTemporaryFilePathPdfSource = strTemporaryFilePathPdfSource + "-pdf-is-temporary-" + ".pdf";

                                                    string strTempOriginalFilePathOriginal = strTemporaryFilePathOriginal;
                                                    strTemporaryFilePathOriginal = strTempOriginalFilePathOriginal + "-pdf-is-temporary-" + ".html";

                                                    if (File.Exists(strTemporaryFilePathHtml))
                                                    {
                                                        File.Copy(strTemporaryFilePathHtml, strTemporaryFilePathOriginal, true);
                                                    }
                                                    htmlToPdf.GeneratePdfFromFile(strTemporaryFilePathOriginal, null, strTemporaryFilePathPdfSource);

                                                    if (File.Exists(strTemporaryFilePathPdfSource))
                                                    {
                                                        File.Copy(strTemporaryFilePathPdfSource, strTemporaryFilePathPdf, true);
                                                    }

                                                    File.Delete(strTemporaryFilePathOriginal);
                                                    File.Delete(strTemporaryFilePathPdfSource);
                                                }
                                            }
                                            catch
                                            {
                                                // Reached when the NReco path throws. The same
                                                // direct-then-temp-copy sequence runs through
                                                // pdfConvert, if one is set.
                                                if (pdfConvert != null)
                                                {
                                                    try
                                                    {
                                                        int intReturn = pdfConvert.ConvertHtmlFileToPDFFile(strTemporaryFilePathHtml, strTemporaryFilePathPdf);
                                                    }
                                                    catch { }

                                                    if (!File.Exists(strTemporaryFilePathPdf))
                                                    {
                                                        string strTemporaryFilePathOriginal = Path.GetTempPath();
                                                        string strTemporaryFilePathPdfSource = Path.GetTempPath();
                                                        strTemporaryFilePathPdfSource = strTemporaryFilePathPdfSource + "-pdf-is-temporary-" + ".pdf";

                                                        string strTempOriginalFilePathOriginal = strTemporaryFilePathOriginal;
                                                        strTemporaryFilePathOriginal = strTempOriginalFilePathOriginal + "-pdf-is-temporary-" + ".html";

                                                        if (File.Exists(strTemporaryFilePathHtml))
                                                        {
                                                            File.Copy(strTemporaryFilePathHtml, strTemporaryFilePathOriginal, true);
                                                        }
                                                        int intReturn = pdfConvert.ConvertHtmlFileToPDFFile(strTemporaryFilePathOriginal, strTemporaryFilePathPdfSource);

                                                        if (File.Exists(strTemporaryFilePathPdfSource))
                                                        {
                                                            File.Copy(strTemporaryFilePathPdfSource, strTemporaryFilePathPdf, true);
                                                        }

                                                        File.Delete(strTemporaryFilePathOriginal);
                                                        File.Delete(strTemporaryFilePathPdfSource);
                                                    }
                                                }
                                            }

                                            // Stamping: iTextSharp reads the converted PDF and
                                            // writes <folder>\-new-is-temporary-.pdf with each
                                            // attachment embedded. If the converted PDF is
                                            // missing, PdfReader throws and the branch ends
                                            // without counting the message.
                                            string strPdfFilePath = folderPath + "\\" + "-new-is-temporary-" + ".pdf";

                                            PdfReader reader = new PdfReader(strTemporaryFilePathPdf);
                                            FileStream fileStreamPdf = new FileStream(strPdfFilePath, FileMode.Create);
                                            PdfStamper pdfStamper = new PdfStamper(reader, fileStreamPdf);
                                            PdfWriter writer = pdfStamper.Writer;
                                            foreach (MapiAttachment mapiAttachment in msgConvert.Attachments)
                                            {
                                                string strFilenameOriginal = string.Empty;
                                                if (mapiAttachment.LongFileName != null) strFilenameOriginal = mapiAttachment.LongFileName;
                                                else if (mapiAttachment.DisplayName != null) strFilenameOriginal = mapiAttachment.DisplayName;
                                                else if (mapiAttachment.FileName != null) strFilenameOriginal = mapiAttachment.FileName;
                                                // Each attachment is saved next to the output under
                                                // its stripped name, embedded from that path, and
                                                // then deleted. A failure skips only that
                                                // attachment.
                                                try
                                                {
                                                    if (strFilenameOriginal != null)
                                                    {
                                                        strFilenameOriginal = GetAttachmentFileName(strFilenameOriginal);
                                                        mapiAttachment.Save(folderPath + '\\' + strFilenameOriginal);

                                                        string strTemporaryFilePathPdfAttachment = folderPath + '\\' + strFilenameOriginal;
                                                        PdfFileSpecification fileSpec = PdfFileSpecification.FileEmbedded(writer, strTemporaryFilePathPdfAttachment, strTemporaryFilePathPdfAttachment, null);
                                                        writer.AddFileAttachment(strTemporaryFilePathPdfAttachment, fileSpec);
                                                        if (File.Exists(strTemporaryFilePathPdfAttachment)) File.Delete(strTemporaryFilePathPdfAttachment);
                                                    }
                                                }
                                                catch { }
                                            }

                                            // In the limited mode, each page gets a centred "Trial
                                            // Version" mark under the page content: Helvetica 25
                                            // pt, blue, 40% opacity, rotated 45 degrees.
                                            if (blLoadedNotLaunched)
                                            {
                                                int intPageIndex = 1;
                                                while (intPageIndex <= reader.NumberOfPages)
                                                {
                                                    iTextSharp.text.Rectangle rectangle = reader.GetPageSizeWithRotation(intPageIndex);
                                                    PdfContentByte pdfData = pdfStamper.GetUnderContent(intPageIndex);
                                                    pdfData.SetFontAndSize(BaseFont.CreateFont("Helvetica", "UTF-8", false), 25);

                                                    PdfGState pdfGState = new PdfGState();
                                                    pdfGState.FillOpacity = (float)0.4;
                                                    pdfData.SetGState(pdfGState);
                                                    pdfData.SetColorFill(iTextSharp.text.BaseColor.Blue);
                                                    pdfData.BeginText();
                                                    pdfData.ShowTextAligned(iTextSharp.text.Element.ALIGN_CENTER, "Trial Version", (float)rectangle.Width / 2, (float)rectangle.Height / 2, 45);
                                                    pdfData.EndText();

                                                    intPageIndex++;
                                                }
                                            }

                                            pdfStamper.Close();
                                            reader.Close();

                                            // The converted PDF is deleted first because File.Copy
                                            // here does not overwrite, and with no attachments the
                                            // converted PDF is the final path itself. For example,
                                            // Hello.pdf is converted, stamped to
                                            // -new-is-temporary-.pdf and deleted, and the stamped
                                            // copy takes its name.
                                            if (File.Exists(strPdfFilePath))
                                            {
                                                if (File.Exists(strTemporaryFilePathPdf)) File.Delete(strTemporaryFilePathPdf);
                                                File.Copy(strPdfFilePath, strTemp6);
                                                File.Delete(strPdfFilePath);
                                            }
                                            else
                                            {
                                                if (File.Exists(strPdfFilePath)) File.Delete(strPdfFilePath);
                                            }

                                            // The intermediate HTML is removed in every outcome
                                            // that reaches this line.
                                            if (File.Exists(strTemporaryFilePathHtml)) File.Delete(strTemporaryFilePathHtml);
                                            if (!blHasFirstTwoLines && blHasFolders && folderNames.Count > 0 && intMessageCountExpected > 0)
                                            {
                                                if (intFolderName == 0) intMigratedCount++;
                                            }
                                            else
                                            {
                                                intMigratedCount++;
                                            }
                                        }
                                        catch { }
                                    }
                                    else if (iSavingType == 6 || iSavingType == 7 || iSavingType == 8)
                                    {
                                        // PDF through MailPrinter (type 6), DOCX (type 7) or DOC
                                        // (type 8). An HTML copy with a header block and saved
                                        // attachments is built, and then the chosen converter
                                        // writes the final file.
                                        string strTemp7 = folderPath + "\\" + intMessageLoopIndex.ToString() + ".msg";

                                        if (File.Exists(strTemp7)) File.Delete(strTemp7);
                                        try
                                        {
                                            mm.BodyEncoding = Encoding.UTF8;
                                        }
                                        catch { }

                                        mm.Save(strTemp7, Aspose.Email.SaveOptions.DefaultMsgUnicode);

                                        try
                                        {
                                            string strTempStart = folderPath;
                                            string strTemporaryFilePathHtml = strTempStart + "\\" + intMessageLoopIndex.ToString() + ".html";
                                            // Same working HTML as in the PDF branch: <index>.html
                                            // in the output folder, deleted after conversion.
                                            mm.Save(strTemporaryFilePathHtml, Aspose.Email.SaveOptions.DefaultHtml);

                                            if (File.Exists(strTemp7)) File.Delete(strTemp7);
                                            byte[] fileByte = File.ReadAllBytes(strTemporaryFilePathHtml);

                                            MapiMessage msgConvert = MapiMessage.FromMailMessage(mm, MapiConversionOptions.UnicodeFormat);

                                            string strAttachmentList = string.Empty;

                                            foreach (MapiAttachment mapiAttachment in msgConvert.Attachments)
                                            {
                                                string strFilenameOriginal = string.Empty;
                                                if (mapiAttachment.LongFileName != null) strFilenameOriginal = mapiAttachment.LongFileName;
                                                else if (mapiAttachment.DisplayName != null) strFilenameOriginal = mapiAttachment.DisplayName;
                                                else if (mapiAttachment.FileName != null) strFilenameOriginal = mapiAttachment.FileName;

                                                // Unlike the HTML export, name clashes in the
                                                // Attachments folder are resolved here instead of
                                                // skipped.
                                                strFilenameOriginal = GetAttachmentFileName(strFilenameOriginal);
                                                string strTempAttachment = folderPath + "\\" + AttachmentChildFilename;

                                                DirectoryInfo di;
                                                if (!Directory.Exists(strTempAttachment))
                                                {
                                                    di = Directory.CreateDirectory(strTempAttachment);
                                                }
                                                // A name clash gets the index as a prefix; for
                                                // example, a.pdf becomes 7.a.pdf. The list shows the
                                                // name actually used.
                                                string strAttachmentPath = strTempAttachment + "\\" + strFilenameOriginal;
                                                if (File.Exists(strAttachmentPath))
                                                {
                                                    strFilenameOriginal = intMessageLoopIndex.ToString() + "." + strFilenameOriginal;
                                                    strAttachmentPath = strTempAttachment + "\\" + strFilenameOriginal;
                                                }
                                                mapiAttachment.Save(strAttachmentPath);

                                                if (strFilenameOriginal.Length > 0)
                                                {
                                                    strAttachmentList += strFilenameOriginal;
                                                    strAttachmentList += "<br />";
                                                }
                                            }

                                            string strInformation = string.Empty;
                                            string strInformationTitle = "Message Information";
                                            strInformation = "<font color=\"Black\" size=\"1\" face=\"Verdana, Lucida Grande\">" + strInformationTitle + "<br />";

                                            try
                                            {
                                                if (nativeOutlookMessage.DeliveryTime.ToString().Length > 0)
                                                {
                                                    strInformation += "<font color=\"Gray\">" + "OriginalDate:" + nativeOutlookMessage.DeliveryTime.ToString() + "</font>" + "<br />";
                                                }
                                                else
                                                {
                                                    if (mm.Date.ToString().Length > 0)
                                                    {
                                                        strInformation += "<font color=\"Gray\">" + "OriginalDate:" + mm.Date.ToString() + "</font>" + "<br />";
                                                    }
                                                }
                                            }
                                            catch { }
                                            try
                                            {
                                                if (mm.From.ToString().Length > 0)
                                                {
                                                    strInformation += "<font color=\"Gray\">" + "From:" + mm.From.ToString() + "</font>" + "<br />";
                                                }
                                            }
                                            catch { }
                                            try
                                            {
                                                if (mm.To.ToString().Length > 0)
                                                {
                                                    strInformation += "<font color=\"Gray\">" + "To:" + mm.To.ToString() + "</font>" + "<br />";
                                                }
                                            }
                                            catch { }
                                            try
                                            {
                                                if (mm.CC.Count > 0)
                                                {
                                                    strInformation += "<font color=\"Gray\">" + "CC:" + mm.CC.ToString() + "</font>" + "<br />";
                                                }
                                            }
                                            catch { }
                                            try
                                            {
                                                if (mm.Bcc.Count > 0)
                                                {
                                                    strInformation += "<font color=\"Gray\">" + "Bcc:" + mm.Bcc.ToString() + "</font>" + "<br />";
                                                }
                                            }
                                            catch { }
                                            try
                                            {
                                                if (mm.Subject.ToString().Length > 0)
                                                {
                                                    strInformation += "<font color=\"Gray\">" + "Subject" + FOLDER_DELIMETER_EXPORT + mm.Subject.ToString() + "</font>" + "<br />";
                                                }
                                            }
                                            catch { }
                                            try
                                            {
                                                if (strAttachmentList.Length > 0)
                                                {
                                                    strInformation += "<font color=\"Gray\">" + "AttachmentList" + FOLDER_DELIMETER_EXPORT + strAttachmentList.ToString() + "</font>" + "<br />";
                                                }
                                            }
                                            catch { }
                                            strInformation += Environment.NewLine;
                                            strInformation += Encoding.UTF8.GetString(fileByte);
                                            strInformation += HTML_BOTTOM;
                                            // The header-wrapped HTML also becomes mm's HTML body,
                                            // which is what the MailPrinter path prints.
                                            mm.HtmlBody = strInformation;
                                            File.WriteAllBytes(strTemporaryFilePathHtml, Encoding.UTF8.GetBytes(strInformation));

                                            // Extension by type: 6 gives .pdf, 7 gives .docx and 8
                                            // gives .doc. The same name probe then applies.
                                            string strExtension = ".pdf";
                                            if (iSavingType == 7) strExtension = ".docx";
                                            else if (iSavingType == 8) strExtension = ".doc";

                                            string strTemp5 = string.Empty;
                                            string strTemp6 = string.Empty;
                                            strTemp5 = CreatePDFFileName(nativeOutlookMessage, mm, intMessageLoopIndex);

                                            strTemp6 = folderPath + "\\" + strTemp5 + strExtension;

                                            if (File.Exists(strTemp6))
                                            {
                                                strTemp6 = string.Empty;
                                                strTemp6 = folderPath + "\\" + strTemp5 + "." + intMessageLoopIndex.ToString() + strExtension;
                                            }

                                            try
                                            {
                                                System.IO.FileStream fs = System.IO.File.Create(strTemp6);
                                                try
                                                {
                                                    File.Create(strTemp6).Close();
                                                }
                                                finally
                                                {
                                                    if (fs != null)
                                                        ((IDisposable)fs).Dispose();
                                                }
                                            }
                                            catch { }

                                            if (File.Exists(strTemp6))
                                            {
                                                File.Delete(strTemp6);
                                            }
                                            else
                                            {
                                                string strPath = folderPath;
                                                strTemp6 = strPath + "\\" + intMessageLoopIndex.ToString() + strExtension;
                                            }

                                            // Type 6 prints mm itself. Types 7 and 8 convert the
                                            // HTML file. In all three cases the HTML file is
                                            // deleted afterwards.
                                            if (iSavingType == 6)
                                            {
                                                Aspose.Email.Printing.MailPrinter mailPrinter = new Aspose.Email.Printing.MailPrinter();
                                                mailPrinter.FormattingFlags = Aspose.Email.Printing.MessageFormattingFlags.None;
                                                mailPrinter.Print(mm, strTemp6, Aspose.Email.Printing.PrintFormat.Pdf);
                                            }
                                            else if (iSavingType == 7)
                                            {
                                                int intReturn = pdfVisionSautinLibrary.ConvertFile(strTemporaryFilePathHtml, strTemp6, SautinSoft.UseOffice.eDirection.HTML_to_DOCX);
                                            }
                                            else
                                            {
                                                int intReturn = pdfVisionSautinLibrary.ConvertFile(strTemporaryFilePathHtml, strTemp6, SautinSoft.UseOffice.eDirection.HTML_to_DOC);
                                            }

                                            if (File.Exists(strTemporaryFilePathHtml)) File.Delete(strTemporaryFilePathHtml);
                                            if (!blHasFirstTwoLines && blHasFolders && folderNames.Count > 0 && intMessageCountExpected > 0)
                                            {
                                                if (intFolderName == 0) intMigratedCount++;
                                            }
                                            else
                                            {
                                                intMigratedCount++;
                                            }
                                        }
                                        catch { }
                                    }
                                    else if (iSavingType == 9)
                                    {
                                        // EML export whose file modification time is set to the
                                        // message date.
                                        string strTemp5 = string.Empty;
                                        string strTemp6 = string.Empty;
                                        strTemp5 = CreatePDFFileName(nativeOutlookMessage, mm, intMessageLoopIndex);
                                        strTemp6 = folderPath + "\\" + strTemp5 + ".eml";
                                        if (File.Exists(strTemp6))
                                        {
                                            strTemp6 = string.Empty;
                                            strTemp6 = folderPath + "\\" + strTemp5 + "." + intMessageLoopIndex.ToString() + ".eml";
                                        }
                                        try
                                        {
                                            System.IO.FileStream fs = System.IO.File.Create(strTemp6);
                                            try
                                            {
                                                File.Create(strTemp6).Close();
                                            }
                                            finally
                                            {
                                                if (fs != null)
                                                    ((IDisposable)fs).Dispose();
                                            }
                                        }
                                        catch { }
                                        if (File.Exists(strTemp6))
                                        {
                                            File.Delete(strTemp6);
                                        }
                                        else
                                        {
                                            string strPath = folderPath;
                                            strTemp6 = strPath + "\\" + intMessageLoopIndex.ToString() + ".eml";
                                        }

                                        mm.Save(strTemp6, Aspose.Email.SaveOptions.DefaultEml);
                                        // The file's last-write time becomes the message's Date,
                                        // so sorting the folder by date follows the mail dates.
                                        DateTime dtDeliveryDate = mm.Date;
                                        File.SetLastWriteTime(strTemp6, dtDeliveryDate);

                                        if (!blHasFirstTwoLines && blHasFolders && folderNames.Count > 0 && intMessageCountExpected > 0)
                                        {
                                            if (intFolderName == 0) intMigratedCount++;
                                        }
                                        else
                                        {
                                            intMigratedCount++;
                                        }
                                    }
                                    else if (iSavingType == 10)
                                    {
                                        // Notes import. Temp MSG and HTML files named
                                        // -eml-is-temporary-<index> go in the user's temp folder,
                                        // and the HTML becomes the MIME body of a new Memo
                                        // document.
                                        string strTempPathNotes = Path.GetTempPath();
                                        string strTemp7 = strTempPathNotes + "-eml-is-temporary-" + intMessageLoopIndex.ToString() + ".msg";
                                        if (File.Exists(strTemp7)) File.Delete(strTemp7);
                                        try
                                        {
                                            mm.BodyEncoding = Encoding.UTF8;
                                        }
                                        catch { }
                                        mm.Save(strTemp7, Aspose.Email.SaveOptions.DefaultMsgUnicode);
                                        try
                                        {
                                            string strTemporaryFilePathHtml = strTempPathNotes + "-eml-is-temporary-" + intMessageLoopIndex.ToString() + ".html";
                                            mm.Save(strTemporaryFilePathHtml, Aspose.Email.SaveOptions.DefaultHtml);
                                            if (File.Exists(strTemporaryFilePathHtml))
                                            {
                                                string strFrom = string.Empty;
                                                try
                                                {
                                                    strFrom = mm.From.ToString();
                                                }
                                                catch { }
                                                string strSubject = string.Empty;
                                                try
                                                {
                                                    strSubject = mm.Subject.ToString();
                                                }
                                                catch { }
                                                try
                                                {
                                                    // Document build order: the Memo form, a MIME Body
                                                    // with Subject, SendTo and From headers, PostedDate,
                                                    // the HTML content streamed as UTF-8 text/html, and
                                                    // then the attachments embedded from temp files into
                                                    // an "Attachment" rich text item. ConvertMime is
                                                    // switched on before that item is created.
                                                    NotesStream notesStream = notesSession.CreateStream();
                                                    NotesDocument notesDocument = notesDatabase.CreateDocument();
                                                    notesDocument.ReplaceItemValue("Form", "Memo");
                                                    NotesMIMEEntity mimeEntity = notesDocument.CreateMIMEEntity("Body");
                                                    mimeEntity.CreateHeader("Subject").SetHeaderVal(strSubject);
                                                    NotesMIMEHeader mimeHeader = mimeEntity.CreateHeader("SendTo");
                                                    mimeHeader.SetHeaderVal(mm.To.ToString());
                                                    mimeEntity.CreateHeader("From").SetHeaderVal(strFrom);
                                                    // PostedDate takes the MIME date of the message.
                                                    notesDocument.ReplaceItemValue("PostedDate", mm.Date);
                                                    notesStream.Open(strTemporaryFilePathHtml, "");
                                                    // The HTML file is opened on a Notes stream, and its
                                                    // bytes become the MIME part's content, labelled as
                                                    // UTF-8 HTML.
                                                    mimeEntity.SetContentFromBytes(notesStream, "text/html;charset=UTF-8", default(MIME_ENCODING));
                                                    notesSession.ConvertMime = true;
                                                    NotesRichTextItem richTextItem = notesDocument.CreateRichTextItem("Attachment");
                                                    foreach (Aspose.Email.Attachment attachment in mm.Attachments)
                                                    {
                                                        try
                                                        {
                                                            // Quotes are removed from the name before the path
                                                            // is stripped. Each file is deleted right after it
                                                            // is embedded.
                                                            string strAttachmentName = GetAttachmentFileName(attachment.Name.Replace("\"", ""));
                                                            attachment.Save(strTempPathNotes + strAttachmentName);
                                                            richTextItem.EmbedObject(EMBED_TYPE.EMBED_ATTACHMENT, "", strTempPathNotes + strAttachmentName, "Attachment");
                                                            File.Delete(strTempPathNotes + strAttachmentName);
                                                        }
                                                        catch { }
                                                    }
                                                    // The document is saved and then filed in
                                                    // strCurrentFolder, which was built during folder
                                                    // resolution. The second argument asks Notes to
                                                    // create the folder when it is missing.
                                                    notesDocument.Save(true, true, false);
                                                    notesDocument.PutInFolder(strCurrentFolder, true);
                                                    // The Notes stream is closed only after the document
                                                    // is saved. An earlier exception leaves it open and
                                                    // skips the count.
                                                    notesStream.Close();
                                                    if (!blHasFirstTwoLines && blHasFolders && folderNames.Count > 0 && intMessageCountExpected > 0)
                                                    {
                                                        if (intFolderName == 0) intMigratedCount++;
                                                    }
                                                    else
                                                    {
                                                        intMigratedCount++;
                                                    }
                                                }
                                                catch { }
                                                try
                                                {
                                                    // The temp HTML and MSG are removed whether or not
                                                    // the Notes save worked.
                                                    File.Delete(strTemporaryFilePathHtml);
                                                }
                                                catch { }
                                                try
                                                {
                                                    File.Delete(strTemp7);
                                                }
                                                catch { }
                                            }
                                        }
                                        catch { }
                                    }
                                    else if (iSavingType == 11)
                                    {
                                        // Exchange append into the folder resolved for this label,
                                        // then marked read. A null folder or a failed append
                                        // throws, and the message is not counted.
                                        try
                                        {
                                            string office365Email = Client.AppendMessage(parentOffice365FolderTemp.Uri, mm);
                                            try
                                            {
                                                // Marking as read is best effort; a failure does not
                                                // affect the count.
                                                Client.SetReadFlag(office365Email, true);
                                            }
                                            catch { }

                                            if (!blHasFirstTwoLines && blHasFolders && folderNames.Count > 0 && intMessageCountExpected > 0)
                                            {
                                                if (intFolderName == 0) intMigratedCount++;
                                            }
                                            else
                                            {
                                                intMigratedCount++;
                                            }
                                        }
                                        catch { }
                                    }
                                    else if (iSavingType == 12)
                                    {
                                        // Writes to the writer opened for the label's mbox file
                                        // during folder resolution.
                                        mboxDestination.WriteMessage(mm);

                                        if (!blHasFirstTwoLines && blHasFolders && folderNames.Count > 0 && intMessageCountExpected > 0)
                                        {
                                            if (intFolderName == 0) intMigratedCount++;
                                        }
                                        else
                                        {
                                            intMigratedCount++;
                                        }
                                    }
                                    else if (iSavingType == 16)
                                    {
                                        // Type 16 saves the message as EML and copies it to a file
                                        // with the .nsf extension. The name carries the index, the
                                        // message name, the source base name, a fixed tag and the
                                        // byte size. For example, index 7, name Hello, source
                                        // all.mbox and 2048 bytes give
                                        // 7_Hello_all_mbox-import-eml-format_2048.nsf.
                                        string strTempEml = Path.GetTempPath();
                                        strTempEml = strTempEml + intMessageLoopIndex.ToString() + "." + "eml";
                                        if (File.Exists(strTempEml)) File.Delete(strTempEml);
                                        mm.Save(strTempEml, Aspose.Email.SaveOptions.DefaultEml);
                                        if (File.Exists(strTempEml))
                                        {
                                            long lngMail_Size = new System.IO.FileInfo(strTempEml).Length;
                                            string strTemp5 = string.Empty;
                                            // Source base name: the text after the last backslash,
                                            // up to its last dot. For example, all.mbox gives all.
                                            intStart = strTreePath.LastIndexOf('\\');
                                            if (intStart != -1)
                                            {
                                                strTemp5 = strTreePath.Substring(intStart + 1);
                                                intStart = strTemp5.ToString().LastIndexOf('.');
                                                if (intStart != -1)
                                                    strTemp5 = strTemp5.ToString().Substring(0, intStart);
                                            }
                                            string strTemp6 = string.Empty;
                                            string strTemp7 = string.Empty;
                                            strTemp6 = CreatePDFFileName(nativeOutlookMessage, mm, intMessageLoopIndex);
                                            strTemp7 = folderPath + "\\" + intMessageLoopIndex.ToString() + FOLDER_DELIMETER_EXPORT + strTemp6 + FOLDER_DELIMETER_EXPORT + strTemp5 + FOLDER_DELIMETER_EXPORT + "mbox-import-eml-format" + FOLDER_DELIMETER_EXPORT + lngMail_Size.ToString() + ".nsf";

                                            try
                                            {
                                                System.IO.FileStream fs = System.IO.File.Create(strTemp7);
                                                try
                                                {
                                                    File.Create(strTemp7).Close();
                                                }
                                                finally
                                                {
                                                    if (fs != null)
                                                        ((IDisposable)fs).Dispose();
                                                }
                                            }
                                            catch { }
                                            if (File.Exists(strTemp7))
                                            {
                                                File.Delete(strTemp7);
                                            }
                                            else
                                            {
                                                // If the full name cannot be created, the message
                                                // name and source name are dropped, for example
                                                // 7_mbox-import-eml-format_2048.nsf.
                                                strTemp7 = folderPath + "\\" + intMessageLoopIndex.ToString() + FOLDER_DELIMETER_EXPORT + "mbox-import-eml-format" + FOLDER_DELIMETER_EXPORT + lngMail_Size.ToString() + ".nsf";
                                            }
                                            // The EML content is copied under the .nsf name, and
                                            // the temp EML is removed.
                                            File.Copy(strTempEml, strTemp7, true);
                                            File.Delete(strTempEml);
                                            if (!blHasFirstTwoLines && blHasFolders && folderNames.Count > 0 && intMessageCountExpected > 0)
                                            {
                                                if (intFolderName == 0) intMigratedCount++;
                                            }
                                            else
                                            {
                                                intMigratedCount++;
                                            }
                                        }
                                    }
                                    else if (iSavingType == 17)
                                    {
                                        // Calendar: the MAPI item must convert to a MapiCalendar.
                                        // Any other item type makes the cast throw, and the
                                        // message is not counted. Its ICS text is appended to
                                        // Calendar.iCalendar in the output folder.
                                        string strTemp6 = string.Empty;
                                        try
                                        {
                                            strTemp6 = folderPath + "\\" + "-ics-is-temporary-" + intMessageLoopIndex.ToString() + ".iCalendar";
                                            string strTempDest = string.Empty;
                                            strTempDest = folderPath + "\\" + DEST_FILENAME_ICALENDAR + ".iCalendar";

                                            MapiCalendar mapiCalendar = (MapiCalendar)nativeOutlookMessage.ToMapiMessageItem();
                                            if (mapiCalendar != null)
                                            {
                                                mapiCalendar.Save(strTemp6, AppointmentSaveFormat.Ics);
                                                try
                                                {
                                                    byte[] m_fileByte = File.ReadAllBytes(strTemp6);
                                                    string m_fileString = Encoding.UTF8.GetString(m_fileByte);
                                                    // The text METHOD:PUBLISH is removed from each
                                                    // entry, leaving its line empty, before the entry
                                                    // joins the shared file.
                                                    m_fileString = m_fileString.Replace("METHOD:PUBLISH", "");
                                                    // A newline separates entries only when the file
                                                    // already exists, so the first entry starts the
                                                    // file.
                                                    if (File.Exists(strTempDest)) File.AppendAllText(strTempDest, Environment.NewLine);
                                                    File.AppendAllText(strTempDest, m_fileString);
                                                    File.Delete(strTemp6);
                                                }
                                                catch { }

                                                if (!blHasFirstTwoLines && blHasFolders && folderNames.Count > 0 && intMessageCountExpected > 0)
                                                {
                                                    if (intFolderName == 0) intMigratedCount++;
                                                }
                                                else
                                                {
                                                    intMigratedCount++;
                                                }
                                            }
                                        }
                                        catch { }
                                    }
                                    else if (iSavingType == 18)
                                    {
                                        string strTemp6 = string.Empty;
                                        try
                                        {
                                            strTemp6 = folderPath + "\\" + "-vcf-is-temporary-" + intMessageLoopIndex.ToString() + ".vCard";
                                            string strTempDest = string.Empty;
                                            strTempDest = folderPath + "\\" + DEST_FILENAME_VCARD + ".vCard";

                                            // Contacts: the same steps as the calendar branch, but
                                            // the vCard text goes to Contacts.vCard. The count
                                            // rises even when the append fails, as long as the
                                            // cast succeeded.
                                            MapiContact mapiContact = (MapiContact)nativeOutlookMessage.ToMapiMessageItem();
                                            if (mapiContact != null)
                                            {
                                                mapiContact.Save(strTemp6, ContactSaveFormat.VCard);
                                                try
                                                {
                                                    byte[] m_fileByte = File.ReadAllBytes(strTemp6);
                                                    string m_fileString = Encoding.UTF8.GetString(m_fileByte);
                                                    if (File.Exists(strTempDest)) File.AppendAllText(strTempDest, Environment.NewLine);
                                                    File.AppendAllText(strTempDest, m_fileString);
                                                    File.Delete(strTemp6);
                                                }
                                                catch { }
                                            }
                                            if (!blHasFirstTwoLines && blHasFolders && folderNames.Count > 0 && intMessageCountExpected > 0)
                                            {
                                                if (intFolderName == 0) intMigratedCount++;
                                            }
                                            else
                                            {
                                                intMigratedCount++;
                                            }
                                        }
                                        catch { }
                                    }
                                    else if (iSavingType == 19)
                                    {
                                        try
                                        {
                                            // CSV: the header row is written once, when
                                            // Messages.csv is new, with no line break after it.
                                            // Each message row is preceded by a newline, so the
                                            // file never ends with one.
                                            string strCsvPath = string.Empty;
                                            strCsvPath = folderPath + "\\" + "Messages" + ".csv";
                                            if (!File.Exists(strCsvPath))
                                            {
                                                string strCsvHeader = "From,To,CC,Subject,Date";
                                                File.WriteAllText(strCsvPath, strCsvHeader, Encoding.UTF8);
                                            }
                                            string strCsvLine = string.Empty;
                                            // Row content comes from ExportMessageRow, which
                                            // receives both message forms and the output folder.
                                            strCsvLine = ExportMessageRow(nativeOutlookMessage, mm, folderPath);
                                            File.AppendAllText(strCsvPath, Environment.NewLine);
                                            File.AppendAllText(strCsvPath, strCsvLine);
                                            if (!blHasFirstTwoLines && blHasFolders && folderNames.Count > 0 && intMessageCountExpected > 0)
                                            {
                                                if (intFolderName == 0) intMigratedCount++;
                                            }
                                            else
                                            {
                                                intMigratedCount++;
                                            }
                                        }
                                        catch { }
                                    }
                                    else if (iSavingType == 20)
                                    {
                                        // RTF export. The EML is saved and reloaded, and the HTML,
                                        // attachment and header steps work on the reloaded copy.
                                        // The EML is deleted once the HTML exists.
                                        string strTemp7 = folderPath + "\\" + intMessageLoopIndex.ToString() + ".eml";
                                        mm.Save(strTemp7, Aspose.Email.SaveOptions.DefaultEml);
                                        try
                                        {
                                            Aspose.Email.MailMessage mailMessageReloaded = Aspose.Email.MailMessage.Load(strTemp7);
                                            string strTemporaryFilePathHtml = folderPath + "\\" + intMessageLoopIndex.ToString() + ".html";
                                            mailMessageReloaded.Save(strTemporaryFilePathHtml, Aspose.Email.SaveOptions.DefaultHtml);

                                            if (File.Exists(strTemp7)) File.Delete(strTemp7);
                                            byte[] fileByte = File.ReadAllBytes(strTemporaryFilePathHtml);
                                            // Attachments come from the reloaded copy, converted
                                            // without the Unicode option used in the other
                                            // branches.
                                            MapiMessage msgConvert = MapiMessage.FromMailMessage(mailMessageReloaded);

                                            string strAttachmentList = string.Empty;

                                            foreach (MapiAttachment mapiAttachment in msgConvert.Attachments)
                                            {
                                                string strFilenameOriginal = string.Empty;
                                                if (mapiAttachment.LongFileName != null) strFilenameOriginal = mapiAttachment.LongFileName;
                                                else if (mapiAttachment.DisplayName != null) strFilenameOriginal = mapiAttachment.DisplayName;
                                                else if (mapiAttachment.FileName != null) strFilenameOriginal = mapiAttachment.FileName;
                                                strFilenameOriginal = GetAttachmentFileName(strFilenameOriginal);
                                                string strTemp = folderPath + "\\" + AttachmentChildFilename;
                                                if (!Directory.Exists(strTemp))
                                                {
                                                    Directory.CreateDirectory(strTemp);
                                                }
                                                string strPath = strTemp + "\\" + strFilenameOriginal;
                                                // Name clashes get the index prefix, as in the Word
                                                // and PDF branches.
                                                if (File.Exists(strPath))
                                                {
                                                    strFilenameOriginal = intMessageLoopIndex.ToString() + "." + strFilenameOriginal;
                                                    strPath = strTemp + "\\" + strFilenameOriginal;
                                                }
                                                mapiAttachment.Save(strPath);

                                                if (strFilenameOriginal.Length > 0)
                                                {
                                                    strAttachmentList += strFilenameOriginal;
                                                    strAttachmentList += "<br />";
                                                }
                                            }

                                            string strInformation = string.Empty;
                                            string strInformationTitle = "Message Information";
                                            strInformation = "<font color=\"Black\" size=\"1\" face=\"Verdana, Lucida Grande\">" + strInformationTitle + "<br />";
                                            try
                                            {
                                                if (nativeOutlookMessage.DeliveryTime.ToString().Length > 0)
                                                {
                                                    strInformation += "<font color=\"Gray\">" + "OriginalDate:" + nativeOutlookMessage.DeliveryTime.ToString() + "</font>" + "<br />";
                                                }
                                                else
                                                {
                                                    if (mailMessageReloaded.Date.ToString().Length > 0)
                                                    {
                                                        strInformation += "<font color=\"Gray\">" + "OriginalDate:" + mailMessageReloaded.Date.ToString() + "</font>" + "<br />";
                                                    }
                                                }
                                            }
                                            catch { }
                                            try
                                            {
                                                if (mailMessageReloaded.From.ToString().Length > 0)
                                                {
                                                    strInformation += "<font color=\"Gray\">" + "From:" + mailMessageReloaded.From.ToString() + "</font>" + "<br />";
                                                }
                                            }
                                            catch { }
                                            try
                                            {
                                                if (mailMessageReloaded.To.ToString().Length > 0)
                                                {
                                                    strInformation += "<font color=\"Gray\">" + "To:" + mailMessageReloaded.To.ToString() + "</font>" + "<br />";
                                                }
                                            }
                                            catch { }
                                            try
                                            {
                                                if (mailMessageReloaded.CC.Count > 0)
                                                {
                                                    strInformation += "<font color=\"Gray\">" + "CC:" + mailMessageReloaded.CC.ToString() + "</font>" + "<br />";
                                                }
                                            }
                                            catch { }
                                            try
                                            {
                                                if (mailMessageReloaded.Bcc.Count > 0)
                                                {
                                                    strInformation += "<font color=\"Gray\">" + "Bcc:" + mailMessageReloaded.Bcc.ToString() + "</font>" + "<br />";
                                                }
                                            }
                                            catch { }
                                            try
                                            {
                                                if (mailMessageReloaded.Subject.ToString().Length > 0)
                                                {
                                                    strInformation += "<font color=\"Gray\">" + "Subject" + FOLDER_DELIMETER_EXPORT + mailMessageReloaded.Subject.ToString() + "</font>" + "<br />";
                                                }
                                            }
                                            catch { }
                                            try
                                            {
                                                if (strAttachmentList.Length > 0)
                                                {
                                                    strInformation += "<font color=\"Gray\">" + "AttachmentList" + FOLDER_DELIMETER_EXPORT + strAttachmentList.ToString() + "</font>" + "<br />";
                                                }
                                            }
                                            catch { }
                                            strInformation += Environment.NewLine;
                                            strInformation += Encoding.UTF8.GetString(fileByte);
                                            strInformation += HTML_BOTTOM;
                                            mailMessageReloaded.HtmlBody = strInformation;
                                            File.WriteAllBytes(strTemporaryFilePathHtml, Encoding.UTF8.GetBytes(strInformation));
                                            string strTemp5 = string.Empty;
                                            string strTemp6 = string.Empty;
                                            // Names come from the reloaded message: Hello.rtf,
                                            // then Hello.7.rtf, or 7.rtf.
                                            strTemp5 = CreatePDFFileName(nativeOutlookMessage, mailMessageReloaded, intMessageLoopIndex);
                                            strTemp6 = folderPath + "\\" + strTemp5 + ".rtf";
                                            if (File.Exists(strTemp6))
                                            {
                                                strTemp6 = string.Empty;
                                                strTemp6 = folderPath + "\\" + strTemp5 + "." + intMessageLoopIndex.ToString() + ".rtf";
                                            }
                                            try
                                            {
                                                System.IO.FileStream fs = System.IO.File.Create(strTemp6);
                                                try
                                                {
                                                    File.Create(strTemp6).Close();
                                                }
                                                finally
                                                {
                                                    if (fs != null)
                                                        ((IDisposable)fs).Dispose();
                                                }
                                            }
                                            catch { }
                                            if (File.Exists(strTemp6))
                                            {
                                                File.Delete(strTemp6);
                                            }
                                            else
                                            {
                                                string strPath = folderPath;
                                                strTemp6 = strPath + "\\" + intMessageLoopIndex.ToString() + ".rtf";
                                            }

                                            // HTML to RTF through the document converter. The HTML
                                            // is then removed.
                                            int intReturn = pdfVisionSautinLibrary.ConvertFile(strTemporaryFilePathHtml, strTemp6, SautinSoft.UseOffice.eDirection.HTML_to_RTF);
                                            if (File.Exists(strTemporaryFilePathHtml)) File.Delete(strTemporaryFilePathHtml);
                                            if (!blHasFirstTwoLines && blHasFolders && folderNames.Count > 0 && intMessageCountExpected > 0)
                                            {
                                                if (intFolderName == 0) intMigratedCount++;
                                            }
                                            else
                                            {
                                                intMigratedCount++;
                                            }
                                        }
                                        catch { }
                                    }
                                    else if (iSavingType == 21)
                                    {
                                        // IMAP upload. With checkBoxForce the Chilkat client is
                                        // used, with exportStatus 0 the Aspose client, and
                                        // otherwise MailBee. Each branch first saves the message
                                        // as a temp EML and allows the upload only when it is
                                        // under 26214400 bytes (25 MiB).
                                        if (checkBoxForce.Checked)
                                        {
                                            bool blSizeAllowed = false;
                                            string strEmlPath = string.Empty;
                                            try
                                            {
                                                strEmlPath = Path.GetTempPath();
                                                string strEmlPathTemp = strEmlPath + "-eml-is-temporary-" + intMessageLoopIndex.ToString() + ".eml";
                                                strEmlPath = strEmlPathTemp;
                                                mm.Save(strEmlPath, Aspose.Email.SaveOptions.DefaultEml);
                                                FileInfo fileInfo = new FileInfo(strEmlPath);
                                                if (fileInfo.Length < 26214400) blSizeAllowed = true;
                                            }
                                            catch { }
                                            // Retry loop: a failed append asks Abort, Retry or
                                            // Ignore. Abort cancels the whole run. Retry
                                            // reconnects with the stored server and credentials
                                            // and tries again. Ignore deletes the temp EML and
                                            // moves on without counting the message.
                                            while (true)
                                            {
                                                // blAppended starts true, so a message over the size
                                                // limit, or one Chilkat cannot load, is not sent,
                                                // yet it is counted and its temp file deleted.
                                                bool blAppended = true;
                                                try
                                                {
                                                    if (blSizeAllowed)
                                                    {
                                                        Chilkat.Email chilkatEmail = new Chilkat.Email();
                                                        if (chilkatEmail.LoadEml(strEmlPath))
                                                        {
                                                            // The EML on disk is what Chilkat uploads, into the
                                                            // folderPath resolved for this label.
                                                            blAppended = clientImapTargetChilkat.AppendMail(folderPath, chilkatEmail);
                                                        }
                                                    }
                                                    if (blAppended)
                                                    {
                                                        if (!blHasFirstTwoLines && blHasFolders && folderNames.Count > 0 && intMessageCountExpected > 0)
                                                        {
                                                            if (intFolderName == 0) intMigratedCount++;
                                                        }
                                                        else
                                                        {
                                                            intMigratedCount++;
                                                        }
                                                        File.Delete(strEmlPath);
                                                        break;
                                                    }
                                                }
                                                catch
                                                {
                                                    blAppended = false;
                                                }
                                                if (!blAppended)
                                                {
                                                    DialogResult dialogResult = TopMostMessageBox.Show("The message could not be uploaded to the IMAP server.", appCaption, MessageBoxButtons.AbortRetryIgnore);
                                                    if (dialogResult == DialogResult.Abort)
                                                    {
                                                        cancelRequested = true;
                                                        break;
                                                    }
                                                    if (dialogResult == DialogResult.Retry)
                                                    {
                                                        try
                                                        {
                                                            // Retry drops and reopens the Chilkat session. No
                                                            // folder is reselected, because AppendMail takes the
                                                            // folder name on each call.
                                                            clientImapTargetChilkat.Disconnect();
                                                        }
                                                        catch { }
                                                        try
                                                        {
                                                            bool blConnected = clientImapTargetChilkat.Connect(server);
                                                            if (blConnected) clientImapTargetChilkat.Login(email, password);
                                                        }
                                                        catch { }
                                                    }
                                                    else
                                                    {
                                                        // Ignore: the message stays uncounted and its temp
                                                        // file is removed.
                                                        File.Delete(strEmlPath);
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                        else if (exportStatus == 0)
                                        {
                                            // With the Aspose client, the temp EML only measures
                                            // the size and is deleted at once. The append sends mm
                                            // directly.
                                            bool blSizeAllowed = false;
                                            string strEmlPath = string.Empty;
                                            try
                                            {
                                                strEmlPath = Path.GetTempPath();
                                                strEmlPath = strEmlPath + "-eml-is-temporary-" + intMessageLoopIndex.ToString() + ".eml";
                                                mm.Save(strEmlPath, Aspose.Email.SaveOptions.DefaultEml);
                                                FileInfo fileInfo = new FileInfo(strEmlPath);
                                                if (fileInfo.Length < 26214400) blSizeAllowed = true;
                                                File.Delete(strEmlPath);
                                            }
                                            catch { }
                                            while (true)
                                            {
                                                try
                                                {
                                                    if (blSizeAllowed)
                                                    {
                                                        // A message over the limit skips the append but is
                                                        // still counted.
                                                        string strMessageUid = clientImapTarget.AppendMessage(folderPath, mm);
                                                    }
                                                    if (!blHasFirstTwoLines && blHasFolders && folderNames.Count > 0 && intMessageCountExpected > 0)
                                                    {
                                                        if (intFolderName == 0) intMigratedCount++;
                                                    }
                                                    else
                                                    {
                                                        intMigratedCount++;
                                                    }
                                                    break;
                                                }
                                                catch
                                                {
                                                    // Same three choices as the Chilkat loop. Ignore
                                                    // leaves the message uncounted.
                                                    DialogResult dialogResult = TopMostMessageBox.Show("The message could not be uploaded to the IMAP server.", appCaption, MessageBoxButtons.AbortRetryIgnore);
                                                    if (dialogResult == DialogResult.Abort)
                                                    {
                                                        cancelRequested = true;
                                                        break;
                                                    }
                                                    if (dialogResult == DialogResult.Retry)
                                                    {
                                                        // Retry rebuilds the client with
                                                        // SecurityOptions.Auto and reselects the target
                                                        // folder. This local client is replaced again from
                                                        // the saved one on the next label pass.
                                                        try
                                                        {
                                                            clientImapTarget.Dispose();
                                                        }
                                                        catch { }
                                                        try
                                                        {
                                                            clientImapTarget = new ImapClient(server, port, email, password);
                                                            clientImapTarget.SecurityOptions = SecurityOptions.Auto;
                                                        }
                                                        catch { }
                                                        try
                                                        {
                                                            clientImapTarget.SelectFolder(folderPath);
                                                        }
                                                        catch { }
                                                    }
                                                    else break;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // MailBee client. The temp EML is loaded into a
                                            // MailBee message and uploaded, and the file is
                                            // removed after the loop.
                                            bool blSizeAllowed = false;
                                            string strEmlPath = Path.GetTempPath();
                                            try
                                            {
                                                strEmlPath = strEmlPath + "-eml-is-temporary-" + intMessageLoopIndex.ToString() + ".eml";
                                                mm.Save(strEmlPath, Aspose.Email.SaveOptions.DefaultEml);
                                                FileInfo fileInfo = new FileInfo(strEmlPath);
                                                if (fileInfo.Length < 26214400) blSizeAllowed = true;
                                            }
                                            catch { }
                                            while (true)
                                            {
                                                bool blUploaded = true;
                                                try
                                                {
                                                    if (blSizeAllowed)
                                                    {
                                                        MailBee.Mime.MailMessage mailBeeMessage = new MailBee.Mime.MailMessage();
                                                        // A MailBee message that fails to load leaves
                                                        // blUploaded true, so it is counted without being
                                                        // sent.
                                                        if (mailBeeMessage.LoadMessage(strEmlPath))
                                                        {
                                                            // The upload sets the Seen flag and passes the
                                                            // message's own date to the server.
                                                            blUploaded = clientImapTargetX.UploadMessage(mailBeeMessage, folderPath, MailBee.ImapMail.MessageFlagSet.SystemFlagsToString(MailBee.ImapMail.SystemMessageFlags.Seen), mailBeeMessage.Date);
                                                        }
                                                    }
                                                    if (blUploaded)
                                                    {
                                                        if (!blHasFirstTwoLines && blHasFolders && folderNames.Count > 0 && intMessageCountExpected > 0)
                                                        {
                                                            if (intFolderName == 0) intMigratedCount++;
                                                        }
                                                        else
                                                        {
                                                            intMigratedCount++;
                                                        }
                                                        break;
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    blUploaded = false;
                                                    // An error mentioning "size" is not retried. The EML
                                                    // is copied to the Failed Messages folder, mirroring
                                                    // the IMAP path; for example, Archive/Work becomes
                                                    // Failed Messages\Archive\Work on the desktop. The
                                                    // client is rebuilt if it is disconnected, and the
                                                    // loop ends without counting the message.
                                                    if (ex.Message.IndexOf("size", 0, StringComparison.OrdinalIgnoreCase) != -1)
                                                    {
                                                        try
                                                        {
                                                            string strFailedFolder = strFailedMessagesPath + "\\" + folderPath;
                                                            strFailedFolder = strFailedFolder.Replace('/', '\\');
                                                            try
                                                            {
                                                                if (!Directory.Exists(strFailedFolder)) Directory.CreateDirectory(strFailedFolder);
                                                            }
                                                            catch { }
                                                            string strTemp5 = CreatePDFFileName(nativeOutlookMessage, mm, intMessageLoopIndex);
                                                            string strTemp6 = strFailedFolder + "\\" + strTemp5 + ".eml";
                                                            try
                                                            {
                                                                File.Copy(strEmlPath, strTemp6);
                                                            }
                                                            catch
                                                            {
                                                                // If the readable name fails, the temp name is used
                                                                // instead, for example -eml-is-temporary-7.eml.
                                                                strTemp6 = strFailedFolder + "\\" + "-eml-is-temporary-" + intMessageLoopIndex.ToString() + ".eml";
                                                                File.Copy(strEmlPath, strTemp6);
                                                            }
                                                        }
                                                        catch { }
                                                        try
                                                        {
                                                            if (!clientImapTargetX.IsConnected)
                                                            {
                                                                clientImapTargetX = new MailBee.ImapMail.Imap();
                                                                if (clientImapTargetX.Connect(server, port))
                                                                {
                                                                    if (clientImapTargetX.Login(email, password))
                                                                    {
                                                                        // Storing the rebuilt client in the saved copy makes
                                                                        // later label passes and later messages use it, not
                                                                        // the disconnected one.
                                                                        clientImapTargetXTemp = clientImapTargetX;
                                                                        clientImapTargetX.SelectFolder(folderPath);
                                                                        try
                                                                        {
                                                                            if (boolLogEnabled)
                                                                            {
                                                                                clientImapTargetX.Log.Enabled = true;
                                                                                clientImapTargetX.Log.Filename = basePath + "\\ImapLog.txt";
                                                                                clientImapTargetX.Log.MaxSize = 5242880;
                                                                            }
                                                                        }
                                                                        catch { }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        catch { }
                                                        break;
                                                    }
                                                }
                                                // Other failures ask Abort, Retry or Ignore. Retry
                                                // always rebuilds the MailBee client; Ignore
                                                // rebuilds it only if it is disconnected, then moves
                                                // on without counting the message.
                                                if (!blUploaded)
                                                {
                                                    DialogResult dialogResult = TopMostMessageBox.Show("The message could not be uploaded to the IMAP server.", appCaption, MessageBoxButtons.AbortRetryIgnore);
                                                    if (dialogResult == DialogResult.Abort)
                                                    {
                                                        cancelRequested = true;
                                                        break;
                                                    }
                                                    if (dialogResult == DialogResult.Retry)
                                                    {
                                                        try
                                                        {
                                                            clientImapTargetX.Disconnect();
                                                        }
                                                        catch { }
                                                        try
                                                        {
                                                            // The rebuilt client reselects folderPath, so the
                                                            // retried upload targets the same folder.
                                                            clientImapTargetX = new MailBee.ImapMail.Imap();
                                                            if (clientImapTargetX.Connect(server, port))
                                                            {
                                                                if (clientImapTargetX.Login(email, password))
                                                                {
                                                                    clientImapTargetXTemp = clientImapTargetX;
                                                                    clientImapTargetX.SelectFolder(folderPath);
                                                                    try
                                                                    {
                                                                        if (boolLogEnabled)
                                                                        {
                                                                            clientImapTargetX.Log.Enabled = true;
                                                                            clientImapTargetX.Log.Filename = basePath + "\\ImapLog.txt";
                                                                            clientImapTargetX.Log.MaxSize = 5242880;
                                                                        }
                                                                    }
                                                                    catch { }
                                                                }
                                                            }
                                                        }
                                                        catch { }
                                                    }
                                                    else
                                                    {
                                                        try
                                                        {
                                                            if (!clientImapTargetX.IsConnected)
                                                            {
                                                                clientImapTargetX = new MailBee.ImapMail.Imap();
                                                                if (clientImapTargetX.Connect(server, port))
                                                                {
                                                                    if (clientImapTargetX.Login(email, password))
                                                                    {
                                                                        clientImapTargetXTemp = clientImapTargetX;
                                                                        clientImapTargetX.SelectFolder(folderPath);
                                                                        try
                                                                        {
                                                                            if (boolLogEnabled)
                                                                            {
                                                                                clientImapTargetX.Log.Enabled = true;
                                                                                clientImapTargetX.Log.Filename = basePath + "\\ImapLog.txt";
                                                                                clientImapTargetX.Log.MaxSize = 5242880;
                                                                            }
                                                                        }
                                                                        catch { }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        catch { }
                                                        break;
                                                    }
                                                }
                                            }
                                            // The temp EML is removed after the loop, whichever
                                            // way the loop ended.
                                            try
                                            {
                                                File.Delete(strEmlPath);
                                            }
                                            catch { }
                                        }
                                    }
                                    else if (iSavingType == 22)
                                    {
                                        // Type 22 writes the message alone to a temp mbox, then
                                        // appends its lines to <folder>\<folder name>.mbox, for
                                        // example Out\Work\Work.mbox.
                                        try
                                        {
                                            string strFolderTail = string.Empty;
                                            int intIndex = folderPath.LastIndexOf('\\');
                                            if (intIndex != -1)
                                            {
                                                strFolderTail = folderPath.Substring(intIndex + 1);
                                            }
                                            string strTempMbox = Path.GetTempPath();
                                            strTempMbox = strTempMbox + "-pdf-is-temporary-" + intMessageLoopIndex + ".mbox";
                                            // The writer is built on the temp path and disposed at
                                            // once, leaving mboxDestination null for this type.
                                            mboxDestination = new MboxrdStorageWriter(strTempMbox, false);
                                            mboxDestination.WriteMessage(mm);
                                            mboxDestination.Dispose();
                                            mboxDestination = null;
                                            string strMboxPath = folderPath + "\\" + strFolderTail + ".mbox";
                                            FileStream fileStreamMbox = null;
                                            StreamWriter streamWriter = null;
                                            // A new target file is created, and an existing one is
                                            // opened for append.
                                            if (!File.Exists(strMboxPath))
                                            {
                                                fileStreamMbox = new FileStream(strMboxPath, FileMode.Create);
                                                streamWriter = new StreamWriter(fileStreamMbox);
                                            }
                                            else
                                            {
                                                fileStreamMbox = new FileStream(strMboxPath, FileMode.Append);
                                                long lngSeek = fileStreamMbox.Seek(0, SeekOrigin.End);
                                                streamWriter = new StreamWriter(fileStreamMbox);
                                            }
                                            // The line copy ends every line with a bare LF,
                                            // whatever endings the temp file used, and
                                            // StreamWriter writes the text as UTF-8.
                                            StreamReader streamReader = new StreamReader(strTempMbox);
                                            string strMboxLine = string.Empty;
                                            while ((strMboxLine = streamReader.ReadLine()) != null)
                                            {
                                                streamWriter.Write(strMboxLine);
                                                streamWriter.Write('\n');
                                            }
                                            streamReader.Close();
                                            streamWriter.Close();
                                            // The temp mbox is removed after copying. Each message
                                            // gets its own temp name from the index.
                                            File.Delete(strTempMbox);
                                            if (!blHasFirstTwoLines && blHasFolders && folderNames.Count > 0 && intMessageCountExpected > 0)
                                            {
                                                if (intFolderName == 0) intMigratedCount++;
                                            }
                                            else
                                            {
                                                intMigratedCount++;
                                            }
                                        }
                                        catch { }
                                    }
                                    else if (iSavingType == 23)
                                    {
                                        // Type 23: BuildMessageHtmlFile writes Message-<index>.txt
                                        // in the output folder, for example Message-7.txt.
                                        try
                                        {
                                            string strExportPath = folderPath + "\\" + "Message-" + intMessageLoopIndex.ToString() + ".txt";
                                            BuildMessageHtmlFile(mm, nativeOutlookMessage, strExportPath, folderPath);
                                            if (!blHasFirstTwoLines && blHasFolders && folderNames.Count > 0 && intMessageCountExpected > 0)
                                            {
                                                if (intFolderName == 0) intMigratedCount++;
                                            }
                                            else
                                            {
                                                intMigratedCount++;
                                            }
                                        }
                                        catch { }
                                    }
                                    else if (iSavingType == 24)
                                    {
                                        // Same steps as type 11. Both types append to the Exchange
                                        // folder resolved for the label.
                                        try
                                        {
                                            string office365Email = Client.AppendMessage(parentOffice365FolderTemp.Uri, mm);
                                            try
                                            {
                                                Client.SetReadFlag(office365Email, true);
                                            }
                                            catch { }
                                            if (!blHasFirstTwoLines && blHasFolders && folderNames.Count > 0 && intMessageCountExpected > 0)
                                            {
                                                if (intFolderName == 0) intMigratedCount++;
                                            }
                                            else
                                            {
                                                intMigratedCount++;
                                            }
                                        }
                                        catch { }
                                    }

                                    // End of pass: removes the BOM-cleaned EML and the
                                    // rebuilt-message EML if this pass made them.
                                    if (File.Exists(strTempPath)) File.Delete(strTempPath);
                                    if (File.Exists(strTemporaryEmlPath)) File.Delete(strTemporaryEmlPath);
                                }
                            }
                        }
                        catch
                        {
                        }

                        // Text-mode fetch. The temp file and reader of the message just handled
                        // are released, and r is read on until the next separator completes
                        // another message.
                        if (blHasFirstTwoLines)
                        {
                            blHasFirstTwoLines = false;
                            try
                            {
                                // The temp file stays open while its reader serves a message, so
                                // it is closed and deleted only here, before the next message's
                                // file is written.
                                if (fileStreamTemporary != null)
                                {
                                    fileStreamTemporary.Close();
                                    File.Delete(strTemporaryFilePath);
                                }
                                mboxrdStorageReader.Dispose();
                                mboxrdStorageReader = null;
                                // Disposes the message just handled. If the marker rebuild
                                // replaced it, the rebuilt message is the one disposed.
                                mapiMessage.Dispose();
                                mapiMessage = null;
                            }
                            catch { }

                            bool boolEnded = false;
                            // After 10000 lines in one search, the busy indicator is shown once.
                            // It is cleared when the search ends.
                            int intLoopLimiter = 0;
                            // The next temp file name uses the current index, so it differs from
                            // the one just deleted.
                            strTemporaryFilePath = Path.GetTempPath();
                            strTemporaryFilePath = strTemporaryFilePath + "TemporaryFileForMboxMessages" + intMessageLoopIndex.ToString();
                            while ((strLine = r.ReadLine()) != null)
                            {
                                // A cancel stops the scan. mapiMessage is null at that point, so
                                // the main loop ends.
                                if (cancelRequested) break;
                                intLoopLimiter += 1;
                                if (intLoopLimiter > 10000)
                                {
                                    if (boolEnded == false)
                                    {
                                        boolEnded = true;
                                        SetBusyIndicator(true);
                                    }
                                }
                                // Same separator rule as the first scan. Here a message that
                                // parses stops the scan, and one that does not is discarded while
                                // the scan continues.
                                if ((strLine.IndexOf("From ") == 0) || (strLine.IndexOf("From-") == 0))
                                {
                                    if (strMessageNext.Length > 0)
                                    {
                                        try
                                        {
                                            File.WriteAllBytes(strTemporaryFilePath, Encoding.UTF8.GetBytes(strMessageNext));
                                            strMessageNext = strLine;
                                            strMessageNext += Environment.NewLine;
                                            fileStreamTemporary = new FileStream(strTemporaryFilePath, FileMode.Open, FileAccess.Read);
                                            mboxrdStorageReader = new MboxrdStorageReader(fileStreamTemporary, false);
                                            mapiMessage = mboxrdStorageReader.ReadNextMessage();
                                            if (mapiMessage != null)
                                            {
                                                // The message parsed. The scan stops with the next
                                                // separator line already gathered in strMessageNext.
                                                blHasFirstTwoLines = true;
                                                break;
                                            }

                                            // Text that did not parse is discarded together with
                                            // its temp file, and the scan goes on.
                                            if (fileStreamTemporary != null)
                                            {
                                                fileStreamTemporary.Close();
                                                File.Delete(strTemporaryFilePath);
                                            }
                                        }
                                        catch { }
                                    }
                                }
                                strMessageNext += strLine;
                                strMessageNext += Environment.NewLine;
                            }
                            SetBusyIndicator(false);

                            // End of file with text gathered: the last message is parsed and the
                            // buffer is emptied, so the next fetch finds nothing, closes r and
                            // ends the loop.
                            if (strLine == null && strMessageNext.Length > 0 && !blHasFirstTwoLines)
                            {
                                strTemporaryFilePath = Path.GetTempPath();
                                strTemporaryFilePath = strTemporaryFilePath + "TemporaryFileForMboxMessages" + intMessageLoopIndex.ToString();
                                File.WriteAllBytes(strTemporaryFilePath, Encoding.UTF8.GetBytes(strMessageNext));
                                strMessageNext = string.Empty;
                                fileStreamTemporary = new FileStream(strTemporaryFilePath, FileMode.Open, FileAccess.Read);
                                mboxrdStorageReader = new MboxrdStorageReader(fileStreamTemporary, false);
                                mapiMessage = mboxrdStorageReader.ReadNextMessage();
                                if (mapiMessage != null)
                                {
                                    blHasFirstTwoLines = true;
                                }
                            }
                            else if (strLine == null && strMessageNext.Length == 0)
                            {
                                mapiMessage = null;
                                r.Close();
                                r = null;
                            }
                        }
                        else
                        {
                            // Reader mode: the next message is read, with one retry after an
                            // exception. A second exception leaves through the method's outer
                            // catch, so the cleanup and Finished status below do not run.
                            try
                            {
                                mapiMessage = mboxrdStorageReader.ReadNextMessage();
                            }
                            catch
                            {
                                mapiMessage = mboxrdStorageReader.ReadNextMessage();
                            }
                        }
                    }

                    try
                    {
                        // Releases the reader and the shared stream. In the text mode
                        // fileStreamTgz is already null, so closing it throws after the reader is
                        // disposed, and the catch absorbs it.
                        if (mboxrdStorageReader != null)
                        {
                            mboxrdStorageReader.Dispose();
                            br.Close();
                            fileStreamTgz.Close();
                            fileStreamTgz = null;
                        }
                    }
                    catch { }

                    try
                    {
                        // In the text mode r is normally closed already at end of file. An early
                        // stop, such as a cancel or the 25-message limit, leaves it open until
                        // here.
                        if (r != null)
                        {
                            r.Close();
                            r = null;
                        }
                    }
                    catch { }

                    // Closes the mbox output of types 4 and 12 so the last file is released. Type
                    // 22 disposes its writer after each message.
                    if (iSavingType == 4 && mboxDestination != null)
                    {
                        try
                        {
                            if (fileStreamTesting != null) { fileStreamTesting.Close(); fileStreamTesting = null; }
                            if (mboxDestination != null)
                            {
                                mboxDestination.Dispose();
                                mboxDestination = null;
                            }
                        }
                        catch { }
                    }
                    else if (iSavingType == 12 && mboxDestination != null)
                    {
                        if (fileStreamTesting != null) { fileStreamTesting.Close(); fileStreamTesting = null; }
                        if (mboxDestination != null)
                        {
                            mboxDestination.Dispose();
                            mboxDestination = null;
                        }
                    }

                    try
                    {
                        // Status: first the import path, with the entry path appended for tgz
                        // sources, then the Finished line with the saved count and, when known,
                        // "/" and the expected count. The second call replaces the first text.
                        string value = string.Empty;
                        if (blTgz)
                        {
                            value = "Import " + (strTreePath + "\\" + strTgzEntryPath);
                        }
                        else
                        {
                            value = "Import " + strTreePath;
                        }
                        SetTreePathDisplay(value);

                        if (intMessageCountExpected > 0)
                        {
                            value = "Finished " + "(" + intMigratedCount.ToString() + "/" + intMessageCountExpected.ToString();
                        }
                        else
                            value = "Finished " + "(" + intMigratedCount.ToString();

                        SetTreePathDisplay(value);
                    }
                    catch { }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Normalises the label list. Each comma-separated entry is trimmed of spaces, then of
        /// double quotes, then of spaces again; empty entries are dropped, and the rest are joined
        /// with bare commas. For example, ' "Work" , Inbox ,,"Travel/Trips"' becomes
        /// Work,Inbox,Travel/Trips. A comma inside quotes still splits the entry.
        /// </summary>
        private void FormatLabelNames(ref string strLabels)
        {
            List<string> labelNames = new List<string>();
            foreach (string strLabel in strLabels.Split(','))
            {
                string strName = strLabel.Trim().Trim('"').Trim();
                if (strName.Length > 0) labelNames.Add(strName);
            }
            strLabels = string.Join(",", labelNames.ToArray());
        }

        /// <summary>
        /// Sets the progress label from any thread. Off the UI thread, the method re-invokes itself
        /// through PathCallback on the form's thread. Errors, such as a form that is already
        /// closed, are ignored.
        /// </summary>
        private void SetTreePathDisplay(string strValue)
        {
            try
            {
                // hostPanel decides whether marshalling is needed. The label itself is changed
                // only on the UI thread.
                if (hostPanel.InvokeRequired == false)
                {
                    lblScanningProgress.Visible = true;
                    lblScanningProgress.Text = strValue;
                }
                else
                {
                    PathCallback newDelegate = new PathCallback(SetTreePathDisplay);
                    this.Invoke(newDelegate, new object[] { strValue });
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reduces an attachment name to its last segment after '\', '/' or ':', and empties it
        /// when that segment is "." or "..". For example, C:\docs\a.pdf gives a.pdf, and ../..
        /// gives an empty name. Null or empty input is returned unchanged, and other characters are
        /// not checked.
        /// </summary>
        private static string GetAttachmentFileName(string strName)
        {
            if (string.IsNullOrEmpty(strName)) return strName;
            int intIndex = strName.LastIndexOfAny(new char[] { '\\', '/', ':' });
            if (intIndex != -1) strName = strName.Substring(intIndex + 1);
            if (strName.Trim() == "." || strName.Trim() == "..") strName = string.Empty;
            return strName;
        }
    }
}
