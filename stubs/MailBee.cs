namespace MailBee
{
    public class Global { }
}

namespace MailBee.AntiSpam
{
    internal static class Namespace { }
}

namespace MailBee.ImapMail
{
    public class FolderCollection { }
    public class Imap { }
    public class MessageFlagSet { }
    public class SystemMessageFlags { }
}

namespace MailBee.Mime
{
    public class MailMessage { }
}

namespace MailBee.Pop3Mail
{
    internal static class Namespace { }
}
