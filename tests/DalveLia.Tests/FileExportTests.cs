using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MimeKit;
using SharpCompress.Common;
using SharpCompress.Writers;
using Xunit;

namespace DalveLia.Tests
{
    /// <summary>
    /// The export jobs that write files (PST, MSG, EML, PDF) from a small Takeout-style mbox, and the
    /// rules they rest on: label routing, the trial's limits, an unreadable source.
    /// </summary>
    public class FileExportTests
    {
        static readonly string[][] ThreeMessages =
        {
            new[] { "Inbox", "First", "Body one" },
            new[] { "Work,Inbox", "Second", "Body two" },
            new[] { "Work", "Third", "Lunch with the team at noon: bring the attendance list please, then we talk." },
        };

        /// <summary>
        /// A window for the mode with one mbox in a new folder, the whole file checked in the tree
        /// (ApplyExportMode's ListSelectedPath) and the output folder in the text box.
        /// </summary>
        static MainWindow Window(int mode, string[][] messages, out string dir, string output = "\\out")
        {
            dir = TestSupport.NewFolder();
            string mbox = TestSupport.WriteMbox(dir + "\\All mail.mbox", messages);
            Directory.CreateDirectory(dir + "/out");
            MainWindow window = TestSupport.WindowFor(mode, mbox, dir, dir + output);
            return window;
        }

        static string[] Files(string dir, string pattern)
        {
            return Directory.GetFiles(dir, pattern, SearchOption.AllDirectories)
                .Select(f => f.Substring(dir.Length + 1)).OrderBy(f => f).ToArray();
        }

        static string Subject(string emlFile)
        {
            return MimeMessage.Load(emlFile).Subject;
        }

        // ---- one test a job ----

        [Fact]
        public void PstJobWritesMessagesIntoLabelFoldersOfTheMboxFolder()
        {
            string dir;
            MainWindow window = Window(0, ThreeMessages, out dir, "\\Mail.pst");
            TestSupport.Get<SaveFileDialog>(window, "outputFileDialog").FileName = "Mail";
            TestSupport.RunWorker(window, "ExportMboxFilesToPst");

            using (ZipArchive pst = ZipFile.OpenRead(dir + "/Mail.pst"))
            {
                var subjects = pst.Entries.Where(e => e.Name.EndsWith(".eml"))
                    .Select(e => e.FullName.Substring(0, e.FullName.LastIndexOf('/')) + ":" + MimeMessage.Load(e.Open()).Subject)
                    .OrderBy(s => s).ToArray();
                Assert.Equal(new[] { "All mail.mbox/Inbox:First", "All mail.mbox/Inbox:Second", "All mail.mbox/Work:Second", "All mail.mbox/Work:Third" }, subjects);
            }
        }

        [Fact]
        public void MsgJobWritesOneMsgFilePerMessageAndLabel()
        {
            string dir;
            MainWindow window = Window(1, ThreeMessages, out dir);
            TestSupport.RunWorker(window, "DoWorkFor64PST");

            string outDir = dir + "/out/All mail.mbox";
            Assert.Equal(new[] { "Inbox/First_1_1_2024.msg", "Inbox/Second_2_1_2024.msg", "Work/Second_2_1_2024.msg", "Work/Third_3_1_2024.msg" },
                Files(outDir, "*.msg"));
            byte[] msg = File.ReadAllBytes(outDir + "/Work/Third_3_1_2024.msg");
            Assert.True(Contains(msg, new byte[] { 0xD0, 0xCF, 0x11, 0xE0 }), "not a compound file");
            Assert.True(Contains(msg, Encoding.Unicode.GetBytes("Third")), "subject missing");
        }

        [Fact]
        public void EmlJobWritesOneEmlFilePerMessageAndLabel()
        {
            string dir;
            MainWindow window = Window(2, ThreeMessages, out dir);
            TestSupport.RunWorker(window, "ConvertMboxEmlFiles");

            string outDir = dir + "/out/All mail.mbox";
            Assert.Equal(new[] { "Inbox/First_1_1_2024.eml", "Inbox/Second_2_1_2024.eml", "Work/Second_2_1_2024.eml", "Work/Third_3_1_2024.eml" },
                Files(outDir, "*"));
            MimeMessage third = MimeMessage.Load(outDir + "/Work/Third_3_1_2024.eml");
            Assert.Equal("Third", third.Subject);
            Assert.Equal("Lunch with the team at noon: bring the attendance list please, then we talk.", third.TextBody.Trim());
        }

        [Fact]
        public void EmlJobInTextModeAddsTxtToTheFileNames()
        {
            string dir;
            MainWindow window = Window(3, ThreeMessages, out dir);
            TestSupport.RunWorker(window, "ConvertMboxEmlFiles");

            Assert.Equal(new[] { "Inbox/First_1_1_2024.eml.txt", "Inbox/Second_2_1_2024.eml.txt", "Work/Second_2_1_2024.eml.txt", "Work/Third_3_1_2024.eml.txt" },
                Files(dir + "/out/All mail.mbox", "*"));
            Assert.Equal("Third", Subject(dir + "/out/All mail.mbox/Work/Third_3_1_2024.eml.txt"));
        }

        [Fact]
        public void PdfJobWritesStampedPdfFilesPerLabel()
        {
            string dir;
            MainWindow window = Window(15, ThreeMessages, out dir);
            TestSupport.RunWorker(window, "DoWorkForFromPSTToIMAP");

            string outDir = dir + "/out/All mail.mbox";
            Assert.Equal(new[] { "Inbox/First_1_1_2024.pdf", "Inbox/Second_2_1_2024.pdf", "Work/Second_2_1_2024.pdf", "Work/Third_3_1_2024.pdf" },
                Files(outDir, "*"));
            string text = PdfText(outDir + "/Work/Third_3_1_2024.pdf");
            Assert.Contains("Lunch with the team at noon: bring the attendance list please, then we talk.", text);
            Assert.Contains("Trial Version", text);
        }

        // ---- the rules the jobs rest on ----

        [Fact]
        public void LabelRoutingTakesOnlyTheLabelCheckedInTheTree()
        {
            string dir;
            MainWindow window = Window(2, ThreeMessages, out dir);
            TestSupport.Set(window, "ListSelectedPath", new List<string> { dir + "\\All mail.mbox\\Work" });
            TestSupport.RunWorker(window, "ConvertMboxEmlFiles");

            Assert.Equal(new[] { "Work/Second_2_1_2024.eml", "Work/Third_3_1_2024.eml" }, Files(dir + "/out/All mail.mbox", "*"));
        }

        [Fact]
        public void LabelRoutingPutsAMessageWithoutLabelsInTheMboxFolder()
        {
            string dir = TestSupport.NewFolder();
            string mbox = dir + "\\All mail.mbox";
            File.WriteAllText(mbox, File.ReadAllText(TestSupport.WriteMbox(mbox, ThreeMessages.Take(2).ToArray()))
                .Replace("X-Gmail-Labels: Inbox\n", ""));
            MainWindow window = TestSupport.WindowFor(2, mbox, dir, dir + "\\out");
            TestSupport.RunWorker(window, "ConvertMboxEmlFiles");

            Assert.Equal(new[] { "First_1_1_2024.eml", "Inbox/Second_2_1_2024.eml", "Work/Second_2_1_2024.eml" }, Files(dir + "/out/All mail.mbox", "*"));
        }

        [Fact]
        public void TrialConvertsOnlyTheFirst25Messages()
        {
            string[][] messages = Enumerable.Range(1, 30).Select(n => new[] { "Inbox", "Message " + n, "Body " + n }).ToArray();
            string dir;
            MainWindow window = Window(2, messages, out dir);
            TestSupport.RunWorker(window, "ConvertMboxEmlFiles");

            string[] subjects = Directory.GetFiles(dir + "/out/All mail.mbox/Inbox").Select(Subject).OrderBy(s => s).ToArray();
            Assert.Equal(Enumerable.Range(1, 25).Select(n => "Message " + n).OrderBy(s => s), subjects);
        }

        [Fact]
        public void MissingSourceFileStopsTheJobBeforeTheNextFile()
        {
            string dir;
            MainWindow window = Window(2, ThreeMessages, out dir);
            string good = dir + "\\All mail.mbox";
            TestSupport.Set(window, "srcMboxFiles", new System.Collections.ArrayList { dir + "\\Gone.mbox", good });
            TestSupport.Set(window, "srcMboxSourceDirPath", new System.Collections.ArrayList { dir, dir });
            TestSupport.RunWorker(window, "ConvertMboxEmlFiles");

            Assert.True(TestSupport.Get<bool>(window, "cancelRequested"));
            Assert.Empty(Files(dir + "/out", "*"));
            Assert.True(Directory.Exists(dir + "/out/Gone.mbox"));
        }

        [Fact]
        public void EmlJobReadsTheSelectedMboxInsideATgzArchive()
        {
            string dir = TestSupport.NewFolder();
            string mbox = TestSupport.WriteMbox(dir + "/All mail.mbox", ThreeMessages);
            string tgz = dir + "\\Takeout.tgz";
            using (Stream stream = File.Create(dir + "/Takeout.tgz"))
            using (var tar = WriterFactory.Open(stream, ArchiveType.Tar, new WriterOptions(CompressionType.GZip)))
                tar.Write("Takeout/Mail/All mail.mbox", mbox);
            MainWindow window = TestSupport.WindowFor(2, tgz, dir, dir + "\\out");
            TestSupport.Set(window, "ListSelectedPath", new List<string> { tgz + "\\Takeout/Mail/All mail.mbox" });
            TestSupport.RunWorker(window, "ConvertMboxEmlFiles");

            Assert.Equal(new[] { "Inbox/First_1_1_2024.eml", "Inbox/Second_2_1_2024.eml", "Work/Second_2_1_2024.eml", "Work/Third_3_1_2024.eml" },
                Files(dir + "/out/Takeout.tgz", "*"));
        }

        // ---- reading the output ----

        static bool Contains(byte[] data, byte[] part)
        {
            for (int i = 0; i + part.Length <= data.Length; i++)
                if (data.Skip(i).Take(part.Length).SequenceEqual(part))
                    return true;
            return false;
        }

        /// <summary>
        /// The text shown by a PDF's content streams (inflated where compressed): each string as it
        /// stands and, where a ToUnicode map is given, as mapped from two-byte glyph codes.
        /// </summary>
        static string PdfText(string pdfFile)
        {
            byte[] pdf = File.ReadAllBytes(pdfFile);
            Encoding latin1 = Encoding.GetEncoding(28591);
            string raw = latin1.GetString(pdf);
            var streams = new List<string>();
            int at = 0;
            while ((at = raw.IndexOf("stream\n", at, StringComparison.Ordinal)) != -1)
            {
                int start = at + 7, end = raw.IndexOf("endstream", start, StringComparison.Ordinal);
                try
                {
                    using (var inflated = new DeflateStream(new MemoryStream(pdf, start + 2, end - start - 2), CompressionMode.Decompress))
                    using (var reader = new StreamReader(inflated, latin1))
                        streams.Add(reader.ReadToEnd());
                }
                catch { }
                at = end + 9;
            }
            var glyphs = new Dictionary<int, char>();
            foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(string.Join("\n", streams), "<([0-9a-f]{4})><([0-9a-f]{4})><([0-9a-f]{4})>"))
                for (int g = Convert.ToInt32(m.Groups[1].Value, 16); g <= Convert.ToInt32(m.Groups[2].Value, 16); g++)
                    glyphs[g] = (char)(Convert.ToInt32(m.Groups[3].Value, 16) + g - Convert.ToInt32(m.Groups[1].Value, 16));
            var text = new StringBuilder();
            foreach (string content in streams)
                for (int i = content.IndexOf('('); i != -1; i = i + 1 < content.Length ? content.IndexOf('(', i + 1) : -1)
                {
                    var s = new StringBuilder();
                    for (i++; i + 1 < content.Length && content[i] != ')'; i++)
                        s.Append(content[i] == '\\' ? content[++i] : content[i]);
                    text.Append(s).Append('\n');
                    for (int j = 0; j + 1 < s.Length; j += 2)
                        text.Append(glyphs.TryGetValue(s[j] * 256 + s[j + 1], out char c) ? c : '?');
                    text.Append('\n');
                }
            return text.ToString();
        }
    }
}
