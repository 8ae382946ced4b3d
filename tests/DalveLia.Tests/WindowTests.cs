using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace DalveLia.Tests
{
    /// <summary>
    /// The window's own jobs, run through its handlers: choosing the source, ticking the tree,
    /// moving between the steps, the export menu, dropping a folder and choosing the output folder.
    /// </summary>
    public class WindowTests
    {
        [Fact]
        public void ChoosingFilesTakesTheirFolderAsSource()
        {
            string dir = TestSupport.NewFolder();
            string mbox = TestSupport.WriteMbox(dir + "\\All mail.mbox", new[] { "Inbox", "Hello", "Body" });
            string extracted = Path.Combine(Path.GetTempPath(), "GoogleTakeoutExtracted");
            Directory.CreateDirectory(extracted);
            File.WriteAllText(Path.Combine(extracted, "left.txt"), "x");
            using (var window = new MainWindow())
            {
                window.Show();
                // What btnSelectSource_Click leaves after its dialog, then the scan it starts.
                TestSupport.Get<OpenFileDialog>(window, "sourceFileDialog").FileName = mbox;
                TestSupport.Set(window, "filesSelected", true);
                RunScan(window);

                Assert.Equal(dir, TestSupport.Get<string>(window, "strSourceDirectory"));
                Assert.Empty(Directory.GetFileSystemEntries(extracted));
            }
        }

        [Fact]
        public void TickedFilesBecomeTheExportSources()
        {
            string dir = TestSupport.NewFolder();
            string mbox = TestSupport.WriteMbox(dir + "\\All mail.mbox", new[] { "Inbox", "Hello", "Body" });
            using (var window = new MainWindow())
            {
                TreeNode source = SourceNode(window, dir);
                AddFile(source, "All mail.mbox", dir);

                Assert.ThrowsAny<Exception>(() => TestSupport.Call(window, "OnOption0Selected", null, EventArgs.Empty));

                Assert.Equal(new[] { mbox }, TestSupport.Get<ArrayList>(window, "srcMboxFiles").Cast<string>());
                Assert.Equal(new[] { dir }, TestSupport.Get<ArrayList>(window, "srcMboxSourceDirPath").Cast<string>());
            }
        }

        [Fact]
        public void DroppingOneFolderSavesItAndTwoDoNot()
        {
            string first = TestSupport.NewFolder(), second = TestSupport.NewFolder();
            object settings = Type.GetType("DalveLia.Properties.Settings, DalveLia").GetProperty("Default").GetValue(null);
            PropertyInfo lastUsed = settings.GetType().GetProperty("last_used_directory");
            string before = (string)lastUsed.GetValue(settings);
            try
            {
                using (var window = new MainWindow())
                {
                    window.Show();
                    DragEventArgs enter = Drop(first), text = new DragEventArgs(new DataObject(DataFormats.Text, "x"), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy);
                    TestSupport.Call(window, "OnFolderDragEnter", window, enter);
                    TestSupport.Call(window, "OnFolderDragEnter", window, text);
                    Assert.Equal(new[] { DragDropEffects.Copy, DragDropEffects.None }, new[] { enter.Effect, text.Effect });

                    TestSupport.Call(window, "OnFolderDragDrop", window, Drop(first));
                    Assert.Equal(first, lastUsed.GetValue(settings));

                    int dialogs = AnswerDialogs(window, f => f.Close(), () => TestSupport.Call(window, "OnFolderDragDrop", window, Drop(first, second)));
                    Assert.True(dialogs > 0);
                    Assert.Equal(first, lastUsed.GetValue(settings));
                }
            }
            finally
            {
                lastUsed.SetValue(settings, before);
            }
        }

        [Fact]
        public void StepButtonsShowTheirTabs()
        {
            using (var window = new MainWindow())
            {
                window.Show();
                var tabs = TestSupport.Get<TabControl>(window, "mainTabs");

                TestSupport.Set(window, "currentStep", 4);
                TestSupport.Call(window, "OnSecondaryButtonClick", null, EventArgs.Empty);
                Assert.Equal("Step 4: Process", tabs.TabPages[0].Text);

                SourceNode(window, TestSupport.NewFolder());
                TestSupport.Call(window, "OnPrimaryButtonClick", null, EventArgs.Empty);
                Assert.Equal(3, TestSupport.Get<int>(window, "currentStep"));
                Assert.Equal("Step 3: Export", tabs.TabPages[0].Text);

                TestSupport.Call(window, "SelectLastTab", null, EventArgs.Empty);
                Assert.Equal("tabPageAbout", tabs.SelectedTab.Name);
            }
        }

        [Fact]
        public void ExportButtonOpensTheMenuOfItsItems()
        {
            var callback = System.Net.ServicePointManager.ServerCertificateValidationCallback;
            try
            {
                using (var window = new MainWindow())
                {
                    window.Show();
                    var split = TestSupport.Get<ToolStripSplitButton>(window, "exportSplitButton");
                    TestSupport.Call(window, "OnExportClick", null, EventArgs.Empty);
                    Assert.True(split.DropDown.Visible);
                    split.DropDown.Close();
                }
            }
            finally
            {
                System.Net.ServicePointManager.ServerCertificateValidationCallback = callback;
            }
        }

        [Fact]
        public void BrowsingMakesATimestampedOutputFolder()
        {
            string dir = TestSupport.NewFolder();
            using (var window = new MainWindow())
            {
                window.Show();
                TestSupport.Set(window, "exportMode", 1);
                TestSupport.Get<FolderBrowserDialog>(window, "FolderBrowserDialog1").SelectedPath = dir;

                AnswerDialogs(window, f => f.AcceptButton.PerformClick(), () => TestSupport.Call(window, "btnBrowse_Click", null, EventArgs.Empty));

                string made = Assert.Single(Directory.GetDirectories(dir));
                Assert.StartsWith("Gmail-", Path.GetFileName(made));
                Assert.Equal(dir + "\\" + Path.GetFileName(made), TestSupport.Get<TextBox>(window, "folderNameTextBox").Text);
            }
        }

        // ---- the rules the scan and the tree rest on ----

        [Fact]
        public void TickedTreeRules()
        {
            // A folder may bear the machine's name too.
            string a = TestSupport.NewFolder(), b = TestSupport.NewFolder() + "\\" + Environment.MachineName;
            Directory.CreateDirectory(b);
            string first = TestSupport.WriteMbox(a + "\\First.mbox", new[] { "Inbox", "One", "Body" });
            TestSupport.WriteMbox(a + "\\Skipped.mbox", new[] { "Inbox", "Two", "Body" });
            string second = TestSupport.WriteMbox(b + "\\Second.mbox", new[] { "Inbox", "Three", "Body" });
            using (var window = new MainWindow())
            {
                TreeNode sourceA = SourceNode(window, a);
                // Only a label inside the first file is ticked.
                AddFile(AddFile(sourceA, "First.mbox", a), "Inbox", a).Parent.Checked = false;
                AddFile(sourceA, "Skipped.mbox", a).Checked = false;
                AddFile(SourceNode(window, b), "Second.mbox", b);
                // The user may tick the top node, named after the machine, too.
                TestSupport.Get<TreeView>(window, "folderTree").Nodes[0].Checked = true;

                Assert.ThrowsAny<Exception>(() => TestSupport.Call(window, "OnOption0Selected", null, EventArgs.Empty));

                // The label counts as its file; each file keeps the folder it came from.
                Assert.Equal(new[] { first, second }, TestSupport.Get<ArrayList>(window, "srcMboxFiles").Cast<string>());
                Assert.Equal(new[] { a, b }, TestSupport.Get<ArrayList>(window, "srcMboxSourceDirPath").Cast<string>());
            }
        }

        [Fact]
        public void SevenZipPartsNameTheirFirstMailEntry()
        {
            string dir = TestSupport.NewFolder();
            string part = WriteSevenZip(dir + "\\part.7z", "Takeout\\Mail\\index.html", "Takeout\\Mail\\All mail.mbox");
            string pages = WriteSevenZip(dir + "\\pages.7z", "Takeout\\index.htm", "Takeout\\index.html");
            string broken = dir + "\\broken.7z";
            File.WriteAllBytes(broken, File.ReadAllBytes(part).Take(40).ToArray());
            string zip = dir + "\\mail.zip";
            using (var archive = System.IO.Compression.ZipFile.Open(zip, System.IO.Compression.ZipArchiveMode.Create))
                archive.CreateEntry("Takeout/Mail/All mail.mbox");

            // The first entry that is not a page gives the path, with slashes.
            Assert.Equal(Tuple.Create(8, "Takeout/Mail/All mail.mbox", "All mail.mbox"), SkipHtml(part));
            Assert.Equal(Tuple.Create(-1, "", ""), SkipHtml(pages));
            Assert.Equal(Tuple.Create(-1, "", ""), SkipHtml(broken));
            Assert.Equal(Tuple.Create(-1, "", ""), SkipHtml(zip));
        }

        // ---- helpers ----

        /// <summary>Runs the scan worker the way the source handlers start it, pumping the window's messages.</summary>
        static void RunScan(MainWindow window)
        {
            var worker = TestSupport.Get<BackgroundWorker>(window, "bgWorkerScan");
            bool done = false;
            worker.RunWorkerCompleted += (s, e) => done = true;
            worker.RunWorkerAsync();
            DateTime end = DateTime.Now.AddSeconds(30);
            while (!done && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            Assert.True(done, "scan still running");
        }

        /// <summary>Runs a handler on the window's thread and answers each dialog it opens; returns how many it opened.</summary>
        static int AnswerDialogs(MainWindow window, Action<Form> answer, Action handler)
        {
            int seen = 0;
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                    if (form != window)
                    {
                        seen++;
                        answer(form);
                    }
            };
            timer.Start();
            try { handler(); }
            finally { timer.Stop(); timer.Dispose(); }
            return seen;
        }

        static Tuple<int, string, string> SkipHtml(string path)
        {
            using (var window = new MainWindow())
            {
                object[] args = { path, "", "" };
                int type = (int)typeof(MainWindow).GetMethod("SkipHTML", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(window, args);
                return Tuple.Create(type, (string)args[1], (string)args[2]);
            }
        }

        /// <summary>Writes a 7z archive that stores each named entry (its content is its name) uncompressed.</summary>
        static string WriteSevenZip(string path, params string[] names)
        {
            byte[][] data = names.Select(n => Encoding.UTF8.GetBytes(n)).ToArray();
            byte[] packed = data.SelectMany(d => d).ToArray();
            var header = new List<byte> { 0x01, 0x04, 0x06, 0x00, 0x01, 0x09 };
            header.AddRange(Number(packed.Length));
            header.AddRange(new byte[] { 0x00, 0x07, 0x0B, 0x01, 0x00, 0x01, 0x01, 0x00, 0x0C });
            header.AddRange(Number(packed.Length));
            header.AddRange(new byte[] { 0x00, 0x08, 0x0D });
            header.AddRange(Number(names.Length));
            header.Add(0x09);
            foreach (byte[] d in data.Take(data.Length - 1))
                header.AddRange(Number(d.Length));
            header.AddRange(new byte[] { 0x00, 0x00, 0x05 });
            header.AddRange(Number(names.Length));
            byte[] text = Encoding.Unicode.GetBytes(string.Concat(names.Select(n => n + "\0")));
            header.Add(0x11);
            header.AddRange(Number(text.Length + 1));
            header.Add(0x00);
            header.AddRange(text);
            header.AddRange(new byte[] { 0x00, 0x00 });

            var start = new List<byte>();
            start.AddRange(BitConverter.GetBytes((long)packed.Length));
            start.AddRange(BitConverter.GetBytes((long)header.Count));
            start.AddRange(BitConverter.GetBytes(Crc(header.ToArray())));
            var file = new List<byte> { 0x37, 0x7A, 0xBC, 0xAF, 0x27, 0x1C, 0x00, 0x04 };
            file.AddRange(BitConverter.GetBytes(Crc(start.ToArray())));
            file.AddRange(start);
            file.AddRange(packed);
            file.AddRange(header);
            File.WriteAllBytes(path, file.ToArray());
            return path;
        }

        static byte[] Number(int value)
        {
            return value < 0x80 ? new[] { (byte)value } : new[] { (byte)(0x80 | (value >> 8)), (byte)value };
        }

        static uint Crc(byte[] bytes)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in bytes)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            return ~crc;
        }

        static DragEventArgs Drop(params string[] paths)
        {
            return new DragEventArgs(new DataObject(DataFormats.FileDrop, paths), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.None);
        }

        /// <summary>The nodes FillTree's AddTreeNode leaves for a source folder: the machine's node, then the folder, ticked.</summary>
        static TreeNode SourceNode(MainWindow window, string dir)
        {
            TreeView tree = TestSupport.Get<TreeView>(window, "folderTree");
            if (tree.Nodes.Count == 0)
                tree.Nodes.Add(Environment.MachineName, Environment.MachineName, 0, 0);
            TreeNode source = tree.Nodes[0].Nodes.Add(dir, dir, 29, 28);
            source.Checked = true;
            source.Tag = dir;
            return source;
        }

        static TreeNode AddFile(TreeNode parent, string name, string dir)
        {
            TreeNode file = parent.Nodes.Add(name, name, 30, 30);
            file.Checked = true;
            file.Tag = dir;
            return file;
        }
    }
}
