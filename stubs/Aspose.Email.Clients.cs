namespace Aspose.Email.Clients
{
    public class SecurityOptions { }
}

namespace Aspose.Email.Clients.Exchange
{
    public class ExchangeFolderInfo { }
    public class ExchangeMailboxInfo { }
}

namespace Aspose.Email.Clients.Exchange.WebService
{
    public interface IEWSClient { }
    public class ItemChoice { }
}

namespace Aspose.Email.Clients.Imap
{
    public class ImapClient { }
    public class ImapFolderInfo { }
}

namespace Aspose.Email.Clients.Pop3
{
    internal static class Namespace { }
}

namespace Aspose.Email.PersonalInfo
{
    public class Contact { }
}

