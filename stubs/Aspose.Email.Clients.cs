// Stand-in for Aspose.Email's mail clients (Aspose.Email.Clients.*) and its Contact type.
// The IMAP client hands its work to MailKit's ImapClient. The Exchange (EWS) client is a stand-in
// that keeps the mailboxes in a local folder: one sub-folder per mailbox, named by its address;
// mail folders are directories and each appended message is an .eml file in its folder.

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Aspose.Email.Clients
{
    public enum SecurityOptions
    {
        Auto
    }
}

namespace Aspose.Email.Clients.Exchange
{
    public class ExchangeFolderInfo
    {
        public string Uri { get; internal set; }
    }

    public class ExchangeMailboxInfo
    {
        public string RootUri { get; internal set; }
    }
}

namespace Aspose.Email.Clients.Exchange.WebService
{
    using Aspose.Email.Clients.Exchange;
    using Aspose.Email.PersonalInfo;

    public enum ItemChoice
    {
        SmtpAddress
    }

    public interface IEWSClient
    {
        string AppendMessage(string folderUri, MailMessage message);
        ExchangeFolderInfo CreateFolder(string parentUri, string folderName);
        bool FolderExists(string parentUri, string folderName, out ExchangeFolderInfo folderInfo);
        ExchangeFolderInfo GetFolderInfo(string folderUri);
        ExchangeMailboxInfo GetMailboxInfo(string mailboxAddress);
        void ImpersonateUser(ItemChoice itemChoice, string address);
        void SetReadFlag(string messageId, bool isRead);
        Contact[] ResolveContacts(string name);
    }

    public static class EWSClient
    {
        // mailboxUri is a local folder path or a file:// URI holding one sub-folder per mailbox.
        public static IEWSClient GetEWSClient(string mailboxUri, string username, string password)
        {
            return new LocalEWSClient(mailboxUri, username);
        }
    }

    internal class LocalEWSClient : IEWSClient
    {
        private const string ReadMarker = ".read";

        private readonly string root;
        private readonly string ownMailbox;
        private string currentMailbox;
        private readonly Dictionary<string, int> nextMessageNumber = new Dictionary<string, int>(StringComparer.Ordinal);

        internal LocalEWSClient(string mailboxUri, string username)
        {
            if (string.IsNullOrEmpty(username))
                throw new ArgumentException("No user name given.", nameof(username));

            root = Path.GetFullPath(ToPath(mailboxUri));
            if (!Directory.Exists(root))
                throw new DirectoryNotFoundException("The mailbox store " + root + " does not exist.");

            ownMailbox = FindMailbox(username);
            if (ownMailbox == null)
                ownMailbox = Directory.CreateDirectory(Path.Combine(root, username)).FullName;
            currentMailbox = ownMailbox;
        }

        private static string ToPath(string uri)
        {
            if (uri == null)
                throw new ArgumentNullException(nameof(uri));
            Uri parsed;
            if (uri.StartsWith("file:", StringComparison.OrdinalIgnoreCase) && System.Uri.TryCreate(uri, UriKind.Absolute, out parsed))
                return parsed.LocalPath;
            return uri;
        }

        private string FindMailbox(string address)
        {
            string exact = Path.Combine(root, address);
            if (Directory.Exists(exact))
                return Path.GetFullPath(exact);
            foreach (string dir in Directory.GetDirectories(root))
            {
                if (string.Equals(Path.GetFileName(dir), address, StringComparison.OrdinalIgnoreCase))
                    return dir;
            }
            return null;
        }

        private string MailboxFor(string address)
        {
            if (string.IsNullOrEmpty(address))
                return currentMailbox;
            string dir = FindMailbox(address);
            if (dir == null)
                throw new InvalidOperationException("The mailbox " + address + " was not found.");
            return dir;
        }

        private static string ExistingFolder(string folderUri)
        {
            string path = Path.GetFullPath(ToPath(folderUri));
            if (!Directory.Exists(path))
                throw new DirectoryNotFoundException("The folder " + path + " was not found.");
            return path;
        }

        private static string ChildPath(string parentUri, string folderName)
        {
            string path = ExistingFolder(parentUri);
            foreach (string part in folderName.Split(new[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries))
                path = Path.Combine(path, part);
            return path;
        }

        public string AppendMessage(string folderUri, MailMessage message)
        {
            string folder = ExistingFolder(folderUri);
            int number;
            if (!nextMessageNumber.TryGetValue(folder, out number))
            {
                number = 1;
                foreach (string file in Directory.GetFiles(folder, "*.eml"))
                {
                    int existing;
                    if (int.TryParse(Path.GetFileNameWithoutExtension(file), out existing) && existing >= number)
                        number = existing + 1;
                }
            }

            while (true)
            {
                string path = Path.Combine(folder, number.ToString("D6") + ".eml");
                number++;
                if (File.Exists(path))
                    continue;
                using (FileStream stream = new FileStream(path, FileMode.CreateNew, FileAccess.Write))
                    message.Mime.WriteTo(stream);
                nextMessageNumber[folder] = number;
                return path;
            }
        }

        public ExchangeFolderInfo CreateFolder(string parentUri, string folderName)
        {
            string path = ChildPath(parentUri, folderName);
            if (Directory.Exists(path))
                throw new IOException("A folder named " + folderName + " already exists.");
            Directory.CreateDirectory(path);
            return new ExchangeFolderInfo { Uri = path };
        }

        public bool FolderExists(string parentUri, string folderName, out ExchangeFolderInfo folderInfo)
        {
            string path = ChildPath(parentUri, folderName);
            folderInfo = Directory.Exists(path) ? new ExchangeFolderInfo { Uri = path } : null;
            return folderInfo != null;
        }

        public ExchangeFolderInfo GetFolderInfo(string folderUri)
        {
            return new ExchangeFolderInfo { Uri = ExistingFolder(folderUri) };
        }

        public ExchangeMailboxInfo GetMailboxInfo(string mailboxAddress)
        {
            return new ExchangeMailboxInfo { RootUri = MailboxFor(mailboxAddress) };
        }

        public void ImpersonateUser(ItemChoice itemChoice, string address)
        {
            currentMailbox = string.IsNullOrEmpty(address) ? ownMailbox : MailboxFor(address);
        }

        public void SetReadFlag(string messageId, bool isRead)
        {
            if (!File.Exists(messageId))
                throw new FileNotFoundException("The message " + messageId + " was not found.");
            string marker = messageId + ReadMarker;
            if (isRead)
                File.WriteAllBytes(marker, new byte[0]);
            else
                File.Delete(marker);
        }

        public Contact[] ResolveContacts(string name)
        {
            List<Contact> contacts = new List<Contact>();
            foreach (string dir in Directory.GetDirectories(root).OrderBy(d => d, StringComparer.OrdinalIgnoreCase))
            {
                string address = Path.GetFileName(dir);
                int at = address.IndexOf('@');
                string displayName = at > 0 ? address.Substring(0, at) : address;
                if (!string.IsNullOrEmpty(name)
                    && displayName.IndexOf(name, StringComparison.OrdinalIgnoreCase) < 0
                    && address.IndexOf(name, StringComparison.OrdinalIgnoreCase) < 0)
                    continue;
                Contact contact = new Contact { DisplayName = displayName };
                contact.EmailAddresses.Add(new MailAddress(address));
                contacts.Add(contact);
            }
            return contacts.ToArray();
        }
    }
}

namespace Aspose.Email.Clients.Imap
{
    using MailKit;
    using MailKit.Security;

    public class ImapClient : IDisposable
    {
        private readonly string host;
        private readonly int port;
        private readonly string username;
        private readonly string password;
        private readonly MailKit.Net.Imap.ImapClient imap = new MailKit.Net.Imap.ImapClient();
        private int timeout;

        public ImapClient(string host, int port, string username, string password)
        {
            this.host = host;
            this.port = port;
            this.username = username;
            this.password = password;
            imap.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => true;
            timeout = imap.Timeout;
            ConnectionTimeout = imap.Timeout;
        }

        public int Timeout
        {
            get { return timeout; }
            set { timeout = value; imap.Timeout = value; }
        }

        public int ConnectionTimeout { get; set; }

        public SecurityOptions SecurityOptions { get; set; }

        private MailKit.Net.Imap.ImapClient Connected()
        {
            if (!imap.IsConnected)
            {
                imap.Timeout = ConnectionTimeout;
                try
                {
                    imap.Connect(host, port, SecureSocketOptions.Auto);
                }
                finally
                {
                    imap.Timeout = timeout;
                }
            }
            if (!imap.IsAuthenticated)
                imap.Authenticate(username, password);
            return imap;
        }

        private IMailFolder Folder(string folderName)
        {
            return Connected().GetFolder(folderName);
        }

        public bool ExistFolder(string folderName)
        {
            try
            {
                Folder(folderName);
                return true;
            }
            catch (FolderNotFoundException)
            {
                return false;
            }
        }

        public void CreateFolder(string folderName)
        {
            MailKit.Net.Imap.ImapClient client = Connected();
            FolderNamespace personal = client.PersonalNamespaces[0];
            IMailFolder parent = client.GetFolder(personal);
            string[] parts = folderName.Split(new[] { personal.DirectorySeparator }, StringSplitOptions.RemoveEmptyEntries);
            string path = string.Empty;
            for (int i = 0; i < parts.Length; i++)
            {
                path = path.Length == 0 ? parts[i] : path + personal.DirectorySeparator + parts[i];
                if (i < parts.Length - 1)
                {
                    try
                    {
                        parent = client.GetFolder(path);
                        continue;
                    }
                    catch (FolderNotFoundException)
                    {
                    }
                }
                parent = parent.Create(parts[i], true);
            }
        }

        public ImapFolderInfo GetFolderInfo(string folderName)
        {
            Folder(folderName);
            return new ImapFolderInfo();
        }

        public void SelectFolder(string folderName)
        {
            Folder(folderName).Open(FolderAccess.ReadWrite);
        }

        public string AppendMessage(string folderName, MailMessage message)
        {
            UniqueId? uid = Folder(folderName).Append(new AppendRequest(message.Mime, MessageFlags.None));
            return uid.HasValue ? uid.Value.Id.ToString() : string.Empty;
        }

        public void Dispose()
        {
            try
            {
                if (imap.IsConnected)
                    imap.Disconnect(true);
            }
            finally
            {
                imap.Dispose();
            }
        }
    }

    public class ImapFolderInfo
    {
        internal ImapFolderInfo()
        {
        }
    }
}

namespace Aspose.Email.Clients.Pop3
{
    internal static class Namespace { }
}

namespace Aspose.Email.PersonalInfo
{
    public class Contact
    {
        public string DisplayName { get; set; }

        public IList EmailAddresses { get; } = new ArrayList();
    }
}
