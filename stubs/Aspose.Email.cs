namespace Aspose.Email
{
    public class Attachment { }
    public class License { }
    public class MailAddress { }
    public class MailMessage { }
    public class MailMessageSaveType { }
    public class MsgSaveOptions { }
    public class SaveOptions { }
}

namespace Aspose.Email.Calendar
{
    public class AppointmentSaveFormat { }
}

namespace Aspose.Email.Exchange
{
    internal static class Namespace { }
}

namespace Aspose.Email.Mail
{
    internal static class Namespace { }
}

namespace Aspose.Email.Mapi
{
    public class BodyContentType { }
    public class ContactSaveFormat { }
    public class MapiAttachment { }
    public class MapiCalendar { }
    public class MapiContact { }
    public class MapiConversionOptions { }
    public class MapiMessage { }
    public class MapiMessageFlags { }
    public class MapiPropertyTag { }
    public class MapiTask { }
    public class MapiTaskStatus { }
}

namespace Aspose.Email.Mime
{
    internal static class Namespace { }
}

namespace Aspose.Email.Printing
{
    public class MailPrinter { }
    public class MessageFormattingFlags { }
    public class PrintFormat { }
}

namespace Aspose.Email.Storage.Mbox
{
    public class MboxrdStorageReader { }
    public class MboxrdStorageWriter { }
}

namespace Aspose.Email.Storage.Pst
{
    public class FileFormatVersion { }
    public class FolderInfo { }
    public class PersonalStorage { }
}

