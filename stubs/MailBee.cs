// Stand-in for the MailBee.NET mail library (IMAP client, MIME message, global licence setting).
// IMAP work is handed on to MailKit, messages to MimeKit. Global.LicenseKey unlocks nothing: the
// stand-in holds no key and accepts none. Like the library by default, failures throw.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using MailKit;
using MailKit.Net.Imap;
using MailKit.Security;
using MimeKit;

namespace MailBee
{
    public static class Global
    {
        public static string LicenseKey
        {
            set { }
        }
    }

    public class Logger
    {
        private readonly object sync = new object();

        public bool Enabled { get; set; }

        public string Filename { get; set; }

        public long MaxSize { get; set; }

        internal void Write(string direction, string text)
        {
            if (!Enabled || string.IsNullOrEmpty(Filename))
                return;
            lock (sync)
            {
                try
                {
                    string line = "[" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "] [" + direction + "] " + text.TrimEnd('\r', '\n') + Environment.NewLine;
                    FileInfo info = new FileInfo(Filename);
                    bool restart = MaxSize > 0 && info.Exists && info.Length + line.Length > MaxSize;
                    using (StreamWriter writer = new StreamWriter(Filename, !restart, new UTF8Encoding(false)))
                        writer.Write(line);
                }
                catch
                {
                }
            }
        }
    }

    internal class LoggerAdapter : IProtocolLogger
    {
        private readonly Logger log;

        internal LoggerAdapter(Logger log)
        {
            this.log = log;
        }

        public IAuthenticationSecretDetector AuthenticationSecretDetector { get; set; }

        public void LogConnect(Uri uri)
        {
            log.Write("INFO", "Connected to " + uri);
        }

        public void LogClient(byte[] buffer, int offset, int count)
        {
            if (!log.Enabled)
                return;
            byte[] copy = new byte[count];
            Buffer.BlockCopy(buffer, offset, copy, 0, count);
            if (AuthenticationSecretDetector != null)
            {
                foreach (AuthenticationSecret secret in AuthenticationSecretDetector.DetectSecrets(buffer, offset, count))
                {
                    for (int i = 0; i < secret.Length; i++)
                        copy[secret.StartIndex - offset + i] = (byte)'*';
                }
            }
            log.Write("SEND", Encoding.UTF8.GetString(copy));
        }

        public void LogServer(byte[] buffer, int offset, int count)
        {
            if (!log.Enabled)
                return;
            log.Write("RECV", Encoding.UTF8.GetString(buffer, offset, count));
        }

        public void Dispose()
        {
        }
    }
}

namespace MailBee.AntiSpam
{
    internal static class Namespace { }
}

namespace MailBee.ImapMail
{
    public class FolderCollection
    {
        private readonly List<string> names;

        internal FolderCollection(List<string> names)
        {
            this.names = names;
        }

        public int Count
        {
            get { return names.Count; }
        }
    }

    public class Imap
    {
        private readonly Logger log = new Logger();
        private readonly ImapClient client;

        public Imap()
        {
            client = ImapFolders.NewClient(new LoggerAdapter(log));
        }

        public Logger Log
        {
            get { return log; }
        }

        public bool IsConnected
        {
            get { return client.IsConnected; }
        }

        public bool Connect(string serverName, int port)
        {
            client.Connect(serverName, port, SecureSocketOptions.Auto);
            return true;
        }

        public bool Login(string accountName, string password)
        {
            client.Authenticate(accountName, password);
            return true;
        }

        public bool Disconnect()
        {
            client.Disconnect(true);
            return true;
        }

        public bool SelectFolder(string folderName)
        {
            client.GetFolder(folderName).Open(FolderAccess.ReadWrite);
            return true;
        }

        public FolderCollection DownloadFolders(bool subscribedOnly, string folderNameBase, string folderNameWildcard)
        {
            return new FolderCollection(ImapFolders.List(client, subscribedOnly, folderNameBase, folderNameWildcard));
        }

        public bool CreateFolder(string folderName)
        {
            ImapFolders.Create(client, folderName);
            return true;
        }

        public bool UploadMessage(MailBee.Mime.MailMessage msg, string folderName, string flags, DateTime dateTime)
        {
            MessageFlags systemFlags = MessageFlags.None;
            List<string> keywords = new List<string>();
            foreach (string flag in (flags ?? string.Empty).Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                switch (flag.ToLowerInvariant())
                {
                    case "\\seen": systemFlags |= MessageFlags.Seen; break;
                    case "\\answered": systemFlags |= MessageFlags.Answered; break;
                    case "\\flagged": systemFlags |= MessageFlags.Flagged; break;
                    case "\\deleted": systemFlags |= MessageFlags.Deleted; break;
                    case "\\draft": systemFlags |= MessageFlags.Draft; break;
                    default: keywords.Add(flag); break;
                }
            }
            AppendRequest request = new AppendRequest(msg.Message, systemFlags, keywords);
            if (dateTime != DateTime.MinValue)
                request.InternalDate = new DateTimeOffset(dateTime);
            client.GetFolder(folderName).Append(request);
            return true;
        }
    }

    [Flags]
    public enum SystemMessageFlags
    {
        Seen = 1,
    }

    public class MessageFlagSet
    {
        public static string SystemFlagsToString(SystemMessageFlags flags)
        {
            List<string> names = new List<string>();
            if ((flags & SystemMessageFlags.Seen) != 0)
                names.Add("\\Seen");
            return string.Join(" ", names.ToArray());
        }
    }

    internal static class ImapFolders
    {
        internal static ImapClient NewClient(IProtocolLogger logger)
        {
            ImapClient client = logger != null ? new ImapClient(logger) : new ImapClient();
            client.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => true;
            return client;
        }

        internal static List<string> List(ImapClient client, bool subscribedOnly, string reference, string pattern)
        {
            List<FolderNamespace> namespaces = new List<FolderNamespace>();
            namespaces.AddRange(client.PersonalNamespaces);
            namespaces.AddRange(client.SharedNamespaces);
            namespaces.AddRange(client.OtherNamespaces);

            List<string> all = new List<string>();
            if (client.Inbox != null)
                all.Add(client.Inbox.FullName);
            foreach (FolderNamespace ns in namespaces)
            {
                foreach (IMailFolder folder in client.GetFolders(ns, subscribedOnly))
                {
                    if (!all.Contains(folder.FullName))
                        all.Add(folder.FullName);
                }
            }

            char separator = client.PersonalNamespaces.Count > 0 ? client.PersonalNamespaces[0].DirectorySeparator : '/';
            string wanted = (reference ?? string.Empty) + (pattern ?? string.Empty);
            StringBuilder expression = new StringBuilder("^");
            foreach (char c in wanted)
            {
                if (c == '*')
                    expression.Append(".*");
                else if (c == '%')
                    expression.Append("[^" + Regex.Escape(separator.ToString()) + "]*");
                else
                    expression.Append(Regex.Escape(c.ToString()));
            }
            expression.Append("$");
            Regex matcher = new Regex(expression.ToString());

            List<string> found = new List<string>();
            foreach (string name in all)
            {
                bool isInbox = string.Equals(name, "INBOX", StringComparison.OrdinalIgnoreCase);
                if (matcher.IsMatch(isInbox ? "INBOX" : name) || (isInbox && string.Equals(wanted, "INBOX", StringComparison.OrdinalIgnoreCase)))
                    found.Add(name);
            }
            return found;
        }

        internal static void Create(ImapClient client, string fullName)
        {
            FolderNamespace ns = client.PersonalNamespaces[0];
            int index = fullName.LastIndexOf(ns.DirectorySeparator);
            IMailFolder parent;
            if (index < 0)
            {
                parent = client.GetFolder(ns);
            }
            else
            {
                string parentName = fullName.Substring(0, index);
                try
                {
                    parent = client.GetFolder(parentName);
                }
                catch (FolderNotFoundException)
                {
                    Create(client, parentName);
                    parent = client.GetFolder(parentName);
                }
            }
            parent.Create(fullName.Substring(index + 1), true);
        }
    }
}

namespace MailBee.Mime
{
    public class MailMessage
    {
        internal MimeMessage Message { get; private set; }

        public DateTime Date
        {
            get
            {
                if (Message == null || !Message.Headers.Contains(HeaderId.Date))
                    return DateTime.MinValue;
                return Message.Date.LocalDateTime;
            }
        }

        public bool LoadMessage(string filename)
        {
            Message = MimeMessage.Load(filename);
            return true;
        }
    }
}

namespace MailBee.Pop3Mail
{
    internal static class Namespace { }
}
