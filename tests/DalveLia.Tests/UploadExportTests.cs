using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DalveLia;
using Xunit;

namespace DalveLia.Tests
{
    public class UploadExportTests
    {
        static readonly string[][] Messages =
        {
            new[] { "Inbox", "First note", "Body one" },
            new[] { "Work", "Second note", "Body two" },
            new[] { "Work", "Third note", "Body three" },
        };

        // A window for mode with the source mbox checked in the tree, as ApplyExportMode leaves it.
        static MainWindow Window(int mode, string output, out string mbox)
        {
            string source = TestSupport.NewFolder();
            mbox = source + "\\All mail.mbox";
            TestSupport.WriteMbox(Path.Combine(source, "All mail.mbox"), Messages);
            MainWindow window = TestSupport.WindowFor(mode, mbox, source, output);
            TestSupport.Set(window, "ListSelectedPath", new List<string> { mbox });
            return window;
        }

        // Runs connectWorker's DoWork on its own thread, as the dispatcher's RunWorkerAsync does,
        // closing the dialogs it opens.
        static void RunConnectWorker(MainWindow window)
        {
            System.Exception failure = null;
            var thread = new Thread(() => { try { TestSupport.Call(window, "backgroundWorker1_DoWork", null, null); } catch (System.Exception ex) { failure = ex; } });
            thread.Start();
            while (!thread.Join(200))
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                    if (form != window)
                        try { form.BeginInvoke((MethodInvoker)form.Close); } catch { }
            if (failure != null)
                throw failure;
        }

        [Fact]
        public void NotesDatabaseHoldsEachMessageInItsLabelFolder()
        {
            string output = TestSupport.NewFolder();
            using (MainWindow window = Window(8, output, out string mbox))
            {
                TestSupport.RunWorker(window, "ExportToNotesDatabaseUsingLotus");
            }
            string nsf = File.ReadAllText(Path.Combine(output, "All mail.mbox.nsf"));
            Assert.Contains("<database ", nsf);
            foreach (string[] m in Messages)
                Assert.Contains("<header name=\"Subject\">" + m[1] + "</header>", nsf);
            Assert.Contains("<folder name=\"All mail.mbox\\Inbox\"", nsf);
            Assert.Equal(2, nsf.Split(new[] { "<folder name=\"All mail.mbox\\Work\"" }, System.StringSplitOptions.None).Length - 1);
        }

        [Fact]
        public void ExchangeImportWritesMessagesIntoLabelFoldersOfTheMailbox()
        {
            string store = TestSupport.NewFolder();
            using (MainWindow window = Window(23, "Import", out string mbox))
            {
                TestSupport.Get<TextBox>(window, "codeTextBox").Text = store;
                TestSupport.Get<TextBox>(window, "emailTextBox").Text = "test@localhost";
                TestSupport.Get<TextBox>(window, "accountBox").Text = "secret";
                RunConnectWorker(window);
            }
            string target = Path.Combine(store, "test@localhost", "Import -> All mail.mbox");
            Assert.Single(Directory.GetFiles(Path.Combine(target, "Inbox"), "*.eml"));
            string[] work = Directory.GetFiles(Path.Combine(target, "Work"), "*.eml");
            Assert.Equal(2, work.Length);
            Assert.Contains(work, f => File.ReadAllText(f).Contains("Subject: Third note"));
        }
    }
}
