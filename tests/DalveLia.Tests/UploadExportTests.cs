using System.Collections.Generic;
using System.IO;
using System.Linq;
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
            new[] { "", "Fourth note", "Body four" },
        };

        // A window for mode with the source mbox checked in the tree, as ApplyExportMode leaves it.
        static MainWindow Window(int mode, string output, out string mbox)
        {
            string source = TestSupport.NewFolder();
            mbox = source + "\\All mail.mbox";
            TestSupport.WriteMbox(Path.Combine(source, "All mail.mbox"), Messages);
            MainWindow window = TestSupport.WindowFor(mode, mbox, source, output);
            return window;
        }

        // Runs the Gmail upload (mode 19) against the tests' IMAP server, with the fields as
        // GmailOption leaves them; exportStatus 0 uploads through the Aspose ImapClient, 1 through
        // MailBee's Imap. Gives the message boxes' texts.
        static List<string> UploadToImap(string output, string password, int exportStatus)
        {
            using (MainWindow window = Window(19, output, out string mbox))
            {
                TestSupport.Set(window, "server", "127.0.0.1");
                TestSupport.Set(window, "port", 10143);
                TestSupport.Set(window, "email", "test@localhost");
                TestSupport.Set(window, "password", password);
                TestSupport.Set(window, "exportStatus", exportStatus);
                return TestSupport.RunWorker(window, "ExportMboxToIMAPPath");
            }
        }

        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        public void ImapUploadPutsEachMessageIntoItsLabelFolderUnderTheOutputFolder(int exportStatus)
        {
            string output = "Up" + exportStatus;
            UploadToImap(output, "secret", exportStatus);
            using (var imap = new MailKit.Net.Imap.ImapClient())
            {
                imap.Connect("127.0.0.1", 10143, MailKit.Security.SecureSocketOptions.None);
                imap.Authenticate("test@localhost", "secret");
                foreach (string[] m in Messages)
                {
                    MailKit.IMailFolder folder = imap.GetFolder(output + "/All mail.mbox" + (m[0].Length > 0 ? "/" + m[0] : ""));
                    folder.Open(MailKit.FolderAccess.ReadOnly);
                    Assert.Contains(folder.Fetch(0, -1, new MailKit.FetchRequest(MailKit.MessageSummaryItems.Envelope)), s => s.Envelope.Subject == m[1]);
                }
            }
        }

        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        public void ImapUploadWithAWrongPasswordShowsTheServersAnswerAndNoSuccess(int exportStatus)
        {
            Assert.Equal(new[] { "Authentication failed." }, UploadToImap("Denied" + exportStatus, "wrong", exportStatus));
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
            Assert.Contains("<folder name=\"All mail.mbox\" ", nsf);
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
                TestSupport.RunWorker(window, "connectWorker_DoWork", null, null);
            }
            string target = Path.Combine(store, "test@localhost", "Import -> All mail.mbox");
            Assert.Contains("Subject: Fourth note", File.ReadAllText(Assert.Single(Directory.GetFiles(target, "*.eml"))));
            Assert.Single(Directory.GetFiles(Path.Combine(target, "Inbox"), "*.eml"));
            string[] work = Directory.GetFiles(Path.Combine(target, "Work"), "*.eml");
            Assert.Equal(2, work.Length);
            Assert.Contains(work, f => File.ReadAllText(f).Contains("Subject: Third note"));
        }

        /// <summary>A row whose mailbox failed ("Exception") stops the whole migration.</summary>
        [Theory]
        [InlineData("0", 1)]
        [InlineData("Exception", 0)]
        public void MigrateImportsEachMappedSourceIntoItsUsersMailboxAndSkipsRowsMappedToZero(string bobRow, int migrated)
        {
            string store = TestSupport.NewFolder();
            string target = Path.Combine(store, "ann@localhost", "Import -> All mail.mbox");
            Directory.CreateDirectory(Path.Combine(store, "ann@localhost"));
            Directory.CreateDirectory(Path.Combine(store, "bob@localhost"));
            string source = TestSupport.NewFolder();
            var files = new System.Collections.ArrayList();
            foreach (string user in new[] { "ann", "bob" })
            {
                Directory.CreateDirectory(Path.Combine(source, user));
                TestSupport.WriteMbox(Path.Combine(source, user, "All mail.mbox"), Messages);
                files.Add(source + "\\" + user + "\\All mail.mbox");
            }
            using (MainWindow window = Window(24, "Import", out string mbox))
            {
                TestSupport.Set(window, "srcMboxFiles", files);
                TestSupport.Set(window, "srcMboxSourceDirPath", new System.Collections.ArrayList { source, source });
                TestSupport.Set(window, "ListSelectedPath", files.Cast<string>().ToList());
                TestSupport.Get<CheckBox>(window, "confirmCheckBox").Checked = true;
                TestSupport.Get<TextBox>(window, "codeTextBox").Text = store;
                TestSupport.Get<TextBox>(window, "emailTextBox").Text = "admin@localhost";
                TestSupport.RunWorker(window, "connectWorker_DoWork", null, null);
                DataGridView grid = TestSupport.Get<DataGridView>(window, "dgvMBSelected");
                grid.Rows.Clear();
                grid.Rows.Add("ann", "Ann\\ann@localhost", "");
                grid.Rows.Add("bob", bobRow, "");
                TestSupport.RunWorker(window, "btnMigrate_Click", null, System.EventArgs.Empty);
            }
            Assert.Empty(Directory.GetDirectories(Path.Combine(store, "bob@localhost")));
            Assert.Equal(migrated, Directory.GetDirectories(Path.Combine(store, "ann@localhost")).Length);
            if (migrated == 0)
                return;
            Assert.Equal(2, Directory.GetFiles(Path.Combine(target, "Work"), "*.eml").Length);
            Assert.Single(Directory.GetFiles(Path.Combine(target, "Inbox"), "*.eml"));
        }
    }
}
