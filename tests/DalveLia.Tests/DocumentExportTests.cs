using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MimeKit;
using Xunit;

namespace DalveLia.Tests
{
    /// <summary>
    /// The export modes that write one output per message into folders named after the Gmail
    /// labels (modes 9, 12 and 16), and the label-mbox branches of the mbox modes.
    /// </summary>
    public class DocumentExportTests
    {
        /// <summary>
        /// Two messages in Inbox, then one in Work. ListSelectedPath holds the checked mbox, as
        /// ApplyExportMode leaves it; the output folder exists, as HandleStartClick makes it.
        /// </summary>
        static MainWindow Job(int mode, out string mbox, out string outDir)
        {
            string source = TestSupport.NewFolder();
            mbox = TestSupport.WriteMbox(source + "\\All mail.mbox",
                new[] { "Inbox", "Lunch plans", "See you at noon." },
                new[] { "Inbox", "Weekend trip", "Bring a map." },
                new[] { "Work", "Quarterly report", "Figures below." });
            outDir = TestSupport.NewFolder();
            MainWindow window = TestSupport.WindowFor(mode, mbox, source, outDir);
            return window;
        }

        static string[] Subjects(IEnumerable<string> emlTexts)
        {
            return emlTexts.Select(t => MimeMessage.Load(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(t))).Subject)
                .OrderBy(s => s).ToArray();
        }

        [Fact]
        public void Mode9WritesOneEmlPerMessageByLabelBeforeTheArchiveStep()
        {
            string mbox, outDir;
            using (MainWindow window = Job(9, out mbox, out outDir))
                TestSupport.RunWorker(window, "CreateSingleUploadFile");

            string root = Path.Combine(outDir, "All mail.mbox");
            Assert.All(Directory.GetFiles(root, "*", SearchOption.AllDirectories), f => Assert.EndsWith(".eml", f));
            Assert.Equal(new[] { "Lunch plans", "Weekend trip" }, Subjects(Directory.GetFiles(Path.Combine(root, "Inbox")).Select(File.ReadAllText)));
            Assert.Equal(new[] { "Quarterly report" }, Subjects(Directory.GetFiles(Path.Combine(root, "Work")).Select(File.ReadAllText)));
        }

        /// <summary>
        /// Each row stops at the hidden string ExportMessageRow reads first, so a label's CSV holds
        /// its header line only.
        /// </summary>
        [Fact]
        public void Mode12StartsOneCsvPerLabel()
        {
            string mbox, outDir;
            using (MainWindow window = Job(12, out mbox, out outDir))
                TestSupport.RunWorker(window, "ConvertMboxVCFFiles");

            string root = Path.Combine(outDir, "All mail.mbox");
            Assert.Equal(new[] { "Inbox", "Work" }, Directory.GetDirectories(root).Select(Path.GetFileName).OrderBy(n => n));
            foreach (string label in new[] { "Inbox", "Work" })
                Assert.Equal("From,To,CC,Subject,Date", File.ReadAllLines(Path.Combine(root, label, "Messages.csv"))[0]);
        }

        [Fact]
        public void Mode16WritesOneEmlPerMessageInLabelFolders()
        {
            string mbox, outDir;
            using (MainWindow window = Job(16, out mbox, out outDir))
                TestSupport.RunWorker(window, "ConvertMboxPSTFiles");

            string root = Path.Combine(outDir, "All mail.mbox");
            string[] inbox = Directory.GetFiles(Path.Combine(root, "Inbox"));
            string[] work = Directory.GetFiles(Path.Combine(root, "Work"));
            foreach (string file in inbox.Concat(work))
                Assert.EndsWith("_All mail_mbox-import-eml-format_" + new FileInfo(file).Length + ".nsf", file);
            Assert.Equal(new[] { "Lunch plans", "Weekend trip" }, Subjects(inbox.Select(File.ReadAllText)));
            Assert.Equal(new[] { "Quarterly report" }, Subjects(work.Select(File.ReadAllText)));
        }

        /// <summary>
        /// The label-mbox branches of ReadFolderStructure (4: one mbox in each label folder; 12: the
        /// label mbox beside its "_Folder"): a message for a label whose mbox already exists is
        /// appended, and the messages after it are still read.
        /// </summary>
        [Theory]
        [InlineData(4, "Inbox\\Inbox.mbox", "Work\\Work.mbox")]
        [InlineData(12, "Inbox", "Work")]
        public void LabelMboxReopenedKeepsReadingTheSource(int savingType, string inboxMbox, string workMbox)
        {
            string mbox, outDir;
            using (MainWindow window = Job(savingType == 4 ? 5 : 17, out mbox, out outDir))
            {
                string folder = outDir + "\\All mail.mbox";
                Directory.CreateDirectory(folder);
                TestSupport.Call(window, "ReadFolderStructure", savingType, null, folder, mbox, "", null, null, null, null, false, "", "");

                Assert.Equal(new[] { "Lunch plans", "Weekend trip" }, MboxSubjects(folder + "\\" + inboxMbox));
                Assert.Equal(new[] { "Quarterly report" }, MboxSubjects(folder + "\\" + workMbox));
            }
        }

        /// <summary>
        /// The Word-library saving types (8 converts to DOC, 20 to RTF) name each file after the
        /// format written.
        /// </summary>
        [Theory]
        [InlineData(8, 4, ".doc")]
        [InlineData(20, 10, ".rtf")]
        public void OfficeSavingTypesNameEachFileAfterTheFormatWritten(int savingType, int mode, string extension)
        {
            string mbox, outDir;
            using (MainWindow window = Job(mode, out mbox, out outDir))
            {
                TestSupport.Set(window, "pdfVisionSautinLibrary", new SautinSoft.UseOffice());
                string folder = outDir + "\\All mail.mbox";
                Directory.CreateDirectory(folder);
                TestSupport.Call(window, "ReadFolderStructure", savingType, null, folder, mbox, "", null, null, null, null, false, "", "");
            }

            string[] files = Directory.GetFiles(Path.Combine(outDir, "All mail.mbox"), "*", SearchOption.AllDirectories);
            Assert.Equal(3, files.Length);
            Assert.All(files, f => Assert.EndsWith(extension, f));
        }

        static string[] MboxSubjects(string path)
        {
            var subjects = new List<string>();
            using (Stream stream = File.OpenRead(path))
            {
                var parser = new MimeParser(stream, MimeFormat.Mbox);
                while (!parser.IsEndOfStream)
                    subjects.Add(parser.ParseMessage().Subject);
            }
            return subjects.ToArray();
        }
    }
}
