// Stand-in for the Chilkat components: Imap/Email/Mailboxes hand on to MailKit/MimeKit, Zip to
// System.IO.Compression, Tar (.tgz) to SharpCompress. Like the library, methods report failure by
// returning false instead of throwing. UnlockComponent unlocks nothing: the stand-in holds no key and
// accepts none, so it returns false for any code, as the library does for a code it does not take.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using MailKit;
using MailKit.Net.Imap;
using MailKit.Security;
using MimeKit;
using SharpCompress.Common;
using SharpCompress.Writers;

namespace Chilkat
{
    public class Email
    {
        internal MimeMessage Message { get; private set; }

        public bool LoadEml(string emlFilePath)
        {
            try
            {
                Message = MimeMessage.Load(emlFilePath);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }

    public class Mailboxes
    {
        private readonly List<string> names;

        internal Mailboxes(List<string> names)
        {
            this.names = names;
        }

        public int Count
        {
            get { return names.Count; }
        }

        public string GetName(int index)
        {
            if (index < 0 || index >= names.Count)
                return null;
            return names[index];
        }
    }

    public class Imap
    {
        private readonly ImapClient client = MailBee.ImapMail.ImapFolders.NewClient(null);

        public int Port { get; set; }

        public bool Ssl { get; set; }

        public string SeparatorChar
        {
            get
            {
                if (client.IsConnected && client.PersonalNamespaces.Count > 0)
                    return client.PersonalNamespaces[0].DirectorySeparator.ToString();
                return "/";
            }
        }

        public bool UnlockComponent(string unlockCode)
        {
            return false;
        }

        public bool Connect(string hostname)
        {
            try
            {
                client.Connect(hostname, Port, Ssl ? SecureSocketOptions.Auto : SecureSocketOptions.None);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool Login(string login, string password)
        {
            try
            {
                client.Authenticate(login, password);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool Disconnect()
        {
            try
            {
                client.Disconnect(true);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public Mailboxes ListMailboxes(string reference, string wildcardedMailbox)
        {
            try
            {
                return new Mailboxes(MailBee.ImapMail.ImapFolders.List(client, false, reference, wildcardedMailbox));
            }
            catch
            {
                return null;
            }
        }

        public bool CreateMailbox(string mailbox)
        {
            try
            {
                MailBee.ImapMail.ImapFolders.Create(client, mailbox);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool AppendMail(string mailbox, Email email)
        {
            try
            {
                client.GetFolder(mailbox).Append(new AppendRequest(email.Message, MessageFlags.Seen));
                return true;
            }
            catch
            {
                return false;
            }
        }
    }

    public class Zip
    {
        private string zipPath;
        private readonly List<KeyValuePair<string, string>> entries = new List<KeyValuePair<string, string>>();

        public bool UnlockComponent(string unlockCode)
        {
            return false;
        }

        public bool NewZip(string zipPath)
        {
            this.zipPath = zipPath;
            entries.Clear();
            return true;
        }

        public bool AppendFiles(string filePattern, bool recurse)
        {
            try
            {
                int index = Math.Max(filePattern.LastIndexOf('\\'), filePattern.LastIndexOf('/'));
                string directory = index < 0 ? "." : filePattern.Substring(0, index);
                string pattern = filePattern.Substring(index + 1);
                string fullDirectory = Path.GetFullPath(directory);
                foreach (string file in Directory.GetFiles(directory, pattern, recurse ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly))
                {
                    string fullFile = Path.GetFullPath(file);
                    string name = fullFile.Substring(fullDirectory.Length).TrimStart('\\', '/').Replace('\\', '/');
                    entries.Add(new KeyValuePair<string, string>(name, fullFile));
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool WriteZipAndClose()
        {
            try
            {
                string target = Path.GetFullPath(zipPath).Replace('\\', '/');
                using (FileStream stream = new FileStream(zipPath, FileMode.Create, FileAccess.Write))
                using (ZipArchive archive = new ZipArchive(stream, ZipArchiveMode.Create))
                {
                    foreach (KeyValuePair<string, string> entry in entries)
                    {
                        if (string.Equals(entry.Value.Replace('\\', '/'), target, StringComparison.OrdinalIgnoreCase))
                            continue;
                        archive.CreateEntryFromFile(entry.Value, entry.Key, CompressionLevel.Optimal);
                    }
                }
                entries.Clear();
                return true;
            }
            catch
            {
                return false;
            }
        }
    }

    public class Tar
    {
        private readonly List<KeyValuePair<string, string>> entries = new List<KeyValuePair<string, string>>();

        public string WriteFormat { get; set; }

        public bool UnlockComponent(string unlockCode)
        {
            return false;
        }

        public bool AddDirRoot(string dirPath)
        {
            try
            {
                string trimmed = dirPath.TrimEnd('\\', '/');
                string root = trimmed.Substring(Math.Max(trimmed.LastIndexOf('\\'), trimmed.LastIndexOf('/')) + 1);
                string fullDirectory = Path.GetFullPath(trimmed);
                foreach (string file in Directory.GetFiles(trimmed, "*", SearchOption.AllDirectories))
                {
                    string fullFile = Path.GetFullPath(file);
                    string name = root + "/" + fullFile.Substring(fullDirectory.Length).TrimStart('\\', '/').Replace('\\', '/');
                    entries.Add(new KeyValuePair<string, string>(name, fullFile));
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool WriteTarGz(string gzPath)
        {
            try
            {
                using (FileStream stream = new FileStream(gzPath, FileMode.Create, FileAccess.Write))
                using (IWriter writer = WriterFactory.Open(stream, ArchiveType.Tar, new WriterOptions(CompressionType.GZip)))
                {
                    foreach (KeyValuePair<string, string> entry in entries)
                    {
                        using (FileStream source = File.OpenRead(entry.Value))
                            writer.Write(entry.Key, source, File.GetLastWriteTime(entry.Value));
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
