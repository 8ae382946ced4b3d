// Stand-in for Aspose.Email (mail message, MAPI, mbox, PST, printing and licence types the program
// calls; the Clients namespaces and PersonalInfo.Contact are in Aspose.Email.Clients.cs). Messages
// are MimeKit MimeMessages; .msg files are written with MsgKit, PDF with iTextSharp, and a PST is a
// zip archive (System.IO.Compression) holding one folderpath/N.eml entry per message.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using MimeKit;
using MimeKit.Text;

namespace Aspose.Email
{
    public class License
    {
        // Unlocks nothing: the stream is not read and no key is held or accepted.
        public void SetLicense(Stream stream)
        {
        }
    }

    public class MailAddress
    {
        public MailAddress(string address)
        {
            MailboxAddress mailbox;
            if (MailboxAddress.TryParse(address, out mailbox))
            {
                Address = mailbox.Address;
                DisplayName = mailbox.Name ?? string.Empty;
            }
            else
            {
                Address = address;
                DisplayName = string.Empty;
            }
        }

        internal MailAddress(MailboxAddress mailbox)
        {
            Address = mailbox.Address;
            DisplayName = mailbox.Name ?? string.Empty;
        }

        public string Address { get; }

        public string DisplayName { get; }

        public string User
        {
            get
            {
                int at = Address.LastIndexOf('@');
                return at == -1 ? Address : Address.Substring(0, at);
            }
        }

        public override string ToString()
        {
            return DisplayName.Length > 0 ? "\"" + DisplayName + "\" <" + Address + ">" : Address;
        }
    }

    public class MailAddressCollection : List<MailAddress>
    {
        internal MailAddressCollection(InternetAddressList list)
            : base(list.Mailboxes.Select(m => new MailAddress(m)))
        {
        }

        public override string ToString()
        {
            return string.Join(", ", this.Select(a => a.ToString()));
        }
    }

    public class Attachment
    {
        internal readonly MimeEntity Entity;

        internal Attachment(MimeEntity entity)
        {
            Entity = entity;
        }

        public Attachment(string fileName)
        {
            Entity = new MimePart(MimeTypes.GetMimeType(fileName))
            {
                Content = new MimeContent(new MemoryStream(File.ReadAllBytes(fileName))),
                ContentDisposition = new ContentDisposition(ContentDisposition.Attachment),
                ContentTransferEncoding = ContentEncoding.Base64,
                FileName = MimeHelpers.LastPathPart(fileName)
            };
        }

        public string Name => MimeHelpers.EntityName(Entity);

        public System.Net.Mime.ContentType ContentType => new System.Net.Mime.ContentType(Entity.ContentType.MimeType);

        public void Save(string fileName)
        {
            using (var stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                MimeHelpers.WriteContent(Entity, stream);
        }
    }

    public class AttachmentCollection : IEnumerable<Attachment>
    {
        private readonly MimeMessage mime;

        internal AttachmentCollection(MimeMessage mime)
        {
            this.mime = mime;
        }

        public int Count => mime.Attachments.Count();

        public void Add(Attachment attachment)
        {
            if (mime.Body is Multipart mixed && mixed.ContentType.IsMimeType("multipart", "mixed"))
            {
                mixed.Add(attachment.Entity);
                return;
            }
            var multipart = new Multipart("mixed");
            if (mime.Body != null)
                multipart.Add(mime.Body);
            multipart.Add(attachment.Entity);
            mime.Body = multipart;
        }

        public IEnumerator<Attachment> GetEnumerator()
        {
            return mime.Attachments.Select(e => new Attachment(e)).ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    internal enum SaveKind
    {
        Eml,
        Mhtml,
        Html,
        Msg
    }

    public class SaveOptions
    {
        internal SaveOptions(SaveKind kind)
        {
            Kind = kind;
        }

        internal SaveKind Kind { get; }

        public static SaveOptions DefaultEml => new SaveOptions(SaveKind.Eml);

        public static SaveOptions DefaultMhtml => new SaveOptions(SaveKind.Mhtml);

        public static SaveOptions DefaultHtml => new SaveOptions(SaveKind.Html);

        public static SaveOptions DefaultMsgUnicode => new MsgSaveOptions(MailMessageSaveType.OutlookMessageFormatUnicode);
    }

    public sealed class MailMessageSaveType
    {
        private MailMessageSaveType(SaveKind kind)
        {
            Kind = kind;
        }

        internal SaveKind Kind { get; }

        public static MailMessageSaveType OutlookMessageFormatUnicode { get; } = new MailMessageSaveType(SaveKind.Msg);
    }

    public class MsgSaveOptions : SaveOptions
    {
        public MsgSaveOptions(MailMessageSaveType saveType)
            : base(saveType.Kind)
        {
        }

        public bool PreserveOriginalDates { get; set; }
    }

    public class MailMessage : IDisposable
    {
        internal MailMessage(MimeKit.MimeMessage message)
        {
            Mime = message;
        }

        internal MimeKit.MimeMessage Mime { get; }

        public static MailMessage Load(string fileName)
        {
            return new MailMessage(MimeMessage.Load(fileName));
        }

        public string Subject => Mime.Subject ?? string.Empty;

        public DateTime Date => MimeHelpers.LocalDate(Mime.Date);

        public MailAddressCollection From => new MailAddressCollection(Mime.From);

        public MailAddressCollection To => new MailAddressCollection(Mime.To);

        public MailAddressCollection CC => new MailAddressCollection(Mime.Cc);

        public MailAddressCollection Bcc => new MailAddressCollection(Mime.Bcc);

        public AttachmentCollection Attachments => new AttachmentCollection(Mime);

        // Re-encodes the text body parts in the given charset.
        public Encoding BodyEncoding
        {
            set
            {
                foreach (var part in Mime.BodyParts.OfType<TextPart>().Where(p => !p.IsAttachment).ToList())
                    part.SetText(value, part.Text);
            }
        }

        public string HtmlBody
        {
            set
            {
                var html = Mime.BodyParts.OfType<TextPart>().FirstOrDefault(p => p.IsHtml && !p.IsAttachment);
                if (html != null)
                {
                    html.SetText(Encoding.UTF8, value);
                    return;
                }
                html = new TextPart(TextFormat.Html);
                html.SetText(Encoding.UTF8, value);
                var text = Mime.BodyParts.OfType<TextPart>().FirstOrDefault(p => p.IsPlain && !p.IsAttachment);
                if (text != null)
                {
                    var alternative = new MultipartAlternative { text, html };
                    if (Mime.Body == text)
                        Mime.Body = alternative;
                    else
                        MimeHelpers.Replace(Mime.Body, text, alternative);
                }
                else if (Mime.Body == null)
                {
                    Mime.Body = html;
                }
                else if (Mime.Body is Multipart mixed && mixed.ContentType.IsMimeType("multipart", "mixed"))
                {
                    mixed.Insert(0, html);
                }
                else
                {
                    Mime.Body = new Multipart("mixed") { html, Mime.Body };
                }
            }
        }

        public void Save(string fileName, SaveOptions options)
        {
            switch (options.Kind)
            {
                case SaveKind.Eml:
                    Mime.WriteTo(fileName);
                    break;
                case SaveKind.Mhtml:
                    MimeHelpers.BuildMhtml(Mime).WriteTo(fileName);
                    break;
                case SaveKind.Html:
                    File.WriteAllText(fileName, MimeHelpers.BuildHtml(Mime, true), new UTF8Encoding(false));
                    break;
                case SaveKind.Msg:
                    var msgOptions = options as MsgSaveOptions;
                    MimeHelpers.WriteMsg(Mime, fileName, msgOptions != null && msgOptions.PreserveOriginalDates);
                    break;
            }
        }

        public void Dispose()
        {
            Mime.Dispose();
        }
    }

    internal static class MimeHelpers
    {
        internal static DateTime LocalDate(DateTimeOffset date)
        {
            return date == DateTimeOffset.MinValue ? DateTime.MinValue : date.LocalDateTime;
        }

        internal static string LastPathPart(string path)
        {
            return path.Substring(Math.Max(path.LastIndexOf('\\'), path.LastIndexOf('/')) + 1);
        }

        // The file name a part carries, else one made from the embedded subject or the media type.
        internal static string EntityName(MimeEntity entity)
        {
            string name = ExplicitName(entity);
            if (!string.IsNullOrEmpty(name))
                return name;
            if (entity is MessagePart message)
            {
                string subject = message.Message?.Subject;
                return (string.IsNullOrEmpty(subject) ? "message" : subject) + ".eml";
            }
            string extension;
            if (!MimeTypes.TryGetExtension(entity.ContentType.MimeType, out extension))
                extension = ".dat";
            return "attachment" + extension;
        }

        internal static string ExplicitName(MimeEntity entity)
        {
            if (entity is MimePart part)
                return part.FileName;
            return entity.ContentDisposition?.FileName ?? entity.ContentType.Name;
        }

        internal static void WriteContent(MimeEntity entity, Stream stream)
        {
            if (entity is MimePart part)
                part.Content?.DecodeTo(stream);
            else if (entity is MessagePart message)
                message.Message.WriteTo(stream);
            else
                entity.WriteTo(stream);
        }

        internal static bool Replace(MimeEntity node, MimeEntity old, MimeEntity replacement)
        {
            if (node is Multipart multipart)
            {
                for (int i = 0; i < multipart.Count; i++)
                {
                    if (multipart[i] == old)
                    {
                        multipart[i] = replacement;
                        return true;
                    }
                    if (Replace(multipart[i], old, replacement))
                        return true;
                }
            }
            return false;
        }

        // Every body part except the first plain text and the first HTML body: what a MAPI message
        // keeps as attachments (inline images included).
        internal static List<MimeEntity> NonBodyParts(MimeMessage message)
        {
            TextPart text = null, html = null;
            var parts = new List<MimeEntity>();
            foreach (var entity in message.BodyParts)
            {
                if (entity is TextPart textPart && !textPart.IsAttachment)
                {
                    if (textPart.IsHtml && html == null)
                    {
                        html = textPart;
                        continue;
                    }
                    if (textPart.IsPlain && text == null)
                    {
                        text = textPart;
                        continue;
                    }
                }
                parts.Add(entity);
            }
            return parts;
        }

        internal static string HtmlToText(string html)
        {
            if (html == null)
                return null;
            var text = new StringBuilder();
            int skip = 0;
            using (var reader = new StringReader(html))
            {
                var tokenizer = new HtmlTokenizer(reader);
                HtmlToken token;
                while (tokenizer.ReadNextToken(out token))
                {
                    if (token is HtmlDataToken data)
                    {
                        if (skip == 0)
                            text.Append(data.Data);
                    }
                    else if (token is HtmlTagToken tag)
                    {
                        if (tag.Id == HtmlTagId.Script || tag.Id == HtmlTagId.Style || tag.Id == HtmlTagId.Head)
                        {
                            if (tag.IsEndTag)
                                skip = Math.Max(0, skip - 1);
                            else if (!tag.IsEmptyElement)
                                skip++;
                        }
                        else if (tag.Id == HtmlTagId.Br || (tag.IsEndTag && (tag.Id == HtmlTagId.P || tag.Id == HtmlTagId.Div
                            || tag.Id == HtmlTagId.TR || tag.Id == HtmlTagId.LI || tag.Id == HtmlTagId.H1 || tag.Id == HtmlTagId.H2
                            || tag.Id == HtmlTagId.H3 || tag.Id == HtmlTagId.Table)))
                        {
                            text.Append("\r\n");
                        }
                    }
                }
            }
            return text.ToString();
        }

        internal static string TextToHtml(string text)
        {
            return text == null ? null : new TextToHtml { OutputHtmlFragment = true }.Convert(text);
        }

        private static string BodyFragment(MimeMessage message, bool embedImages)
        {
            string html = message.HtmlBody;
            if (html == null)
                return TextToHtml(message.TextBody) ?? string.Empty;
            int bodyStart = html.IndexOf("<body", StringComparison.OrdinalIgnoreCase);
            if (bodyStart != -1)
            {
                int contentStart = html.IndexOf('>', bodyStart) + 1;
                int contentEnd = html.LastIndexOf("</body>", StringComparison.OrdinalIgnoreCase);
                if (contentStart > 0)
                    html = html.Substring(contentStart, (contentEnd >= contentStart ? contentEnd : html.Length) - contentStart);
            }
            if (embedImages)
            {
                foreach (var part in message.BodyParts.OfType<MimePart>().Where(p => p.ContentId != null && p.Content != null))
                {
                    using (var data = new MemoryStream())
                    {
                        part.Content.DecodeTo(data);
                        html = html.Replace("cid:" + part.ContentId, "data:" + part.ContentType.MimeType + ";base64," + Convert.ToBase64String(data.ToArray()));
                    }
                }
            }
            return html;
        }

        // An HTML page of the message: a header block and the body.
        internal static string BuildHtml(MimeMessage message, bool embedImages)
        {
            var html = new StringBuilder();
            html.Append("<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\"><title>");
            html.Append(WebUtility.HtmlEncode(message.Subject ?? string.Empty));
            html.Append("</title></head><body><div>");
            AppendHeader(html, "From", new MailAddressCollection(message.From).ToString());
            if (message.Date != DateTimeOffset.MinValue)
                AppendHeader(html, "Sent", message.Date.LocalDateTime.ToString());
            AppendHeader(html, "To", new MailAddressCollection(message.To).ToString());
            AppendHeader(html, "Cc", new MailAddressCollection(message.Cc).ToString());
            AppendHeader(html, "Subject", message.Subject ?? string.Empty);
            html.Append("</div><hr>");
            html.Append(BodyFragment(message, embedImages));
            html.Append("</body></html>");
            return html.ToString();
        }

        private static void AppendHeader(StringBuilder html, string name, string value)
        {
            if (value.Length > 0)
                html.Append("<b>").Append(name).Append(":</b> ").Append(WebUtility.HtmlEncode(value)).Append("<br>");
        }

        // MHTML: the message headers over a multipart/related of the HTML page and its inline parts.
        internal static MimeMessage BuildMhtml(MimeMessage message)
        {
            var result = new MimeMessage();
            result.Headers.Clear();
            foreach (var header in message.Headers)
            {
                if (!header.Field.StartsWith("Content-", StringComparison.OrdinalIgnoreCase)
                    && !header.Field.Equals("MIME-Version", StringComparison.OrdinalIgnoreCase))
                    result.Headers.Add(header.Clone());
            }
            result.MimeVersion = new Version(1, 0);
            var root = new TextPart(TextFormat.Html);
            root.SetText(Encoding.UTF8, BuildHtml(message, false));
            var related = new MultipartRelated { root };
            foreach (var part in message.BodyParts.OfType<MimePart>().Where(p => p.ContentId != null && !(p is TextPart)))
                related.Add(part);
            result.Body = related;
            return result;
        }

        internal static void WriteMsg(MimeMessage message, string fileName, bool preserveOriginalDates)
        {
            var from = message.From.Mailboxes.FirstOrDefault() ?? message.Sender;
            string address = from?.Address ?? string.Empty;
            string name = string.IsNullOrEmpty(from?.Name) ? address : from.Name;
            using (var email = new MsgKit.Email(new MsgKit.Sender(address, name), new MsgKit.Representing(address, name), message.Subject ?? string.Empty))
            {
                foreach (var to in message.To.Mailboxes)
                    email.Recipients.AddTo(to.Address, string.IsNullOrEmpty(to.Name) ? to.Address : to.Name);
                foreach (var cc in message.Cc.Mailboxes)
                    email.Recipients.AddCc(cc.Address, string.IsNullOrEmpty(cc.Name) ? cc.Address : cc.Name);
                foreach (var bcc in message.Bcc.Mailboxes)
                    email.Recipients.AddBcc(bcc.Address, string.IsNullOrEmpty(bcc.Name) ? bcc.Address : bcc.Name);
                email.BodyText = message.TextBody ?? HtmlToText(message.HtmlBody);
                email.BodyHtml = message.HtmlBody;
                if (message.Date != DateTimeOffset.MinValue)
                {
                    email.SentOn = message.Date.UtcDateTime;
                    if (preserveOriginalDates)
                        email.ReceivedOn = message.Date.UtcDateTime;
                }
                if (message.MessageId != null)
                    email.InternetMessageId = "<" + message.MessageId + ">";
                var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                foreach (var entity in NonBodyParts(message))
                {
                    string attachmentName = EntityName(entity);
                    for (int i = 1; !names.Add(attachmentName); i++)
                        attachmentName = Path.GetFileNameWithoutExtension(EntityName(entity)) + " (" + i + ")" + Path.GetExtension(EntityName(entity));
                    var content = new MemoryStream();
                    WriteContent(entity, content);
                    content.Position = 0;
                    bool inline = entity.ContentId != null && !entity.IsAttachment;
                    email.Attachments.Add(content, attachmentName, -1, inline, entity.ContentId ?? string.Empty);
                }
                using (var stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                    email.Save(stream);
            }
        }
    }
}

namespace Aspose.Email.Calendar
{
    public enum AppointmentSaveFormat
    {
        Ics
    }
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
    public enum BodyContentType
    {
        PlainText,
        Html
    }

    public enum ContactSaveFormat
    {
        VCard
    }

    [Flags]
    public enum MapiMessageFlags
    {
        MSGFLAG_NRN_PENDING = 0x200
    }

    public enum MapiTaskStatus
    {
        NotStarted = 0,
        InProgress = 1,
        Complete = 2,
        WaitingOnOther = 3,
        Deferred = 4
    }

    public static class MapiPropertyTag
    {
        public const long PR_ATTACH_CONTENT_ID = 0x3712001E;
        public const long PR_ATTACH_CONTENT_ID_W = 0x3712001F;
    }

    public class MapiProperty
    {
        private readonly string value;

        internal MapiProperty(string value)
        {
            this.value = value;
        }

        public string GetString()
        {
            return value;
        }
    }

    public class MapiPropertyCollection : Dictionary<long, MapiProperty>
    {
    }

    public class MapiConversionOptions
    {
        internal MapiConversionOptions(bool unicode)
        {
            Unicode = unicode;
        }

        internal bool Unicode { get; }

        public static MapiConversionOptions UnicodeFormat => new MapiConversionOptions(true);
    }

    public interface IMapiMessageItem
    {
    }

    public class MapiAttachment
    {
        private readonly MimeEntity entity;

        internal MapiAttachment(MimeEntity entity, bool unicode)
        {
            this.entity = entity;
            string name = MimeHelpers.ExplicitName(entity);
            DisplayName = MimeHelpers.EntityName(entity);
            LongFileName = string.IsNullOrEmpty(name) ? (entity is MessagePart ? DisplayName : null) : name;
            FileName = ShortName(DisplayName);
            int dot = (LongFileName ?? string.Empty).LastIndexOf('.');
            Extension = dot == -1 ? null : LongFileName.Substring(dot);
            MimeTag = entity.ContentType.MimeType;
            Properties = new MapiPropertyCollection();
            if (entity.ContentId != null)
                Properties.Add(unicode ? MapiPropertyTag.PR_ATTACH_CONTENT_ID_W : MapiPropertyTag.PR_ATTACH_CONTENT_ID, new MapiProperty(entity.ContentId));
        }

        public string DisplayName { get; }

        public string LongFileName { get; }

        public string FileName { get; }

        public string Extension { get; }

        public string MimeTag { get; }

        public MapiPropertyCollection Properties { get; }

        public void Save(string fileName)
        {
            using (var stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                MimeHelpers.WriteContent(entity, stream);
        }

        // The 8.3 form of a file name.
        private static string ShortName(string name)
        {
            int dot = name.LastIndexOf('.');
            string stem = (dot == -1 ? name : name.Substring(0, dot)).Replace(" ", "");
            string extension = dot == -1 ? string.Empty : name.Substring(dot);
            if (extension.Length > 4)
                extension = extension.Substring(0, 4);
            if (stem.Length > 8)
                stem = stem.Substring(0, 6) + "~1";
            return stem + extension;
        }
    }

    public class MapiMessage : IMapiMessageItem
    {
        internal readonly MimeMessage Mime;
        internal MapiMessageFlags Flags;

        private MapiMessage(MimeMessage message, bool unicode)
        {
            Mime = message;
            string html = message.HtmlBody, text = message.TextBody;
            Subject = message.Subject ?? string.Empty;
            BodyType = html != null ? BodyContentType.Html : BodyContentType.PlainText;
            Body = text ?? MimeHelpers.HtmlToText(html);
            BodyHtml = html ?? MimeHelpers.TextToHtml(text);
            DeliveryTime = MimeHelpers.LocalDate(message.Date);
            var sender = message.From.Mailboxes.FirstOrDefault() ?? message.Sender;
            SenderEmailAddress = sender?.Address ?? string.Empty;
            DisplayTo = DisplayNames(message.To);
            DisplayCc = DisplayNames(message.Cc);
            Attachments = MimeHelpers.NonBodyParts(message).Select(e => new MapiAttachment(e, unicode)).ToList();
        }

        public static MapiMessage FromMailMessage(MailMessage message)
        {
            return new MapiMessage(message.Mime, false);
        }

        public static MapiMessage FromMailMessage(MailMessage message, MapiConversionOptions options)
        {
            return new MapiMessage(message.Mime, options.Unicode);
        }

        public string Subject { get; }

        public string Body { get; }

        public string BodyHtml { get; }

        public BodyContentType BodyType { get; }

        public DateTime DeliveryTime { get; }

        public string SenderEmailAddress { get; }

        public string DisplayTo { get; }

        public string DisplayCc { get; }

        public List<MapiAttachment> Attachments { get; }

        public void SetMessageFlags(MapiMessageFlags flags)
        {
            Flags |= flags;
        }

        // The appointment or contact the message carries (a text/calendar VEVENT or a vCard part),
        // else the message itself.
        public IMapiMessageItem ToMapiMessageItem()
        {
            foreach (var part in Mime.BodyParts.OfType<TextPart>())
            {
                if (part.ContentType.IsMimeType("text", "calendar"))
                {
                    var calendar = MapiCalendar.Parse(part.Text);
                    if (calendar != null)
                        return calendar;
                }
                else if (part.ContentType.IsMimeType("text", "vcard") || part.ContentType.IsMimeType("text", "x-vcard"))
                {
                    var contact = MapiContact.Parse(part.Text);
                    if (contact != null)
                        return contact;
                }
            }
            return this;
        }

        private static string DisplayNames(InternetAddressList list)
        {
            return string.Join("; ", list.Mailboxes.Select(m => string.IsNullOrEmpty(m.Name) ? m.Address : m.Name));
        }
    }

    internal static class ContentLines
    {
        // Unfolds RFC 5545 / RFC 6350 content lines.
        internal static List<string> Unfold(string text)
        {
            var lines = new List<string>();
            foreach (var raw in text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n'))
            {
                if ((raw.StartsWith(" ") || raw.StartsWith("\t")) && lines.Count > 0)
                    lines[lines.Count - 1] += raw.Substring(1);
                else if (raw.Length > 0)
                    lines.Add(raw);
            }
            return lines;
        }

        // The lines of each "BEGIN:name" ... "END:name" block, nested blocks included.
        internal static List<List<string>> Blocks(List<string> lines, string name)
        {
            var blocks = new List<List<string>>();
            List<string> current = null;
            int depth = 0;
            foreach (var line in lines)
            {
                if (current == null)
                {
                    if (line.Equals("BEGIN:" + name, StringComparison.OrdinalIgnoreCase))
                    {
                        current = new List<string>();
                        depth = 0;
                    }
                    continue;
                }
                if (line.StartsWith("BEGIN:", StringComparison.OrdinalIgnoreCase))
                    depth++;
                else if (line.StartsWith("END:", StringComparison.OrdinalIgnoreCase))
                {
                    if (depth == 0)
                    {
                        blocks.Add(current);
                        current = null;
                        continue;
                    }
                    depth--;
                }
                current.Add(line);
            }
            return blocks;
        }

        internal static void Write(StringBuilder output, string line)
        {
            const int width = 73;
            output.Append(line.Length <= width ? line : line.Substring(0, width)).Append("\r\n");
            for (int i = width; i < line.Length; i += width - 1)
                output.Append(' ').Append(line.Substring(i, Math.Min(width - 1, line.Length - i))).Append("\r\n");
        }
    }

    public class MapiCalendar : IMapiMessageItem
    {
        private readonly List<List<string>> timeZones;
        private readonly List<string> eventLines;

        private MapiCalendar(List<List<string>> timeZones, List<string> eventLines)
        {
            this.timeZones = timeZones;
            this.eventLines = eventLines;
        }

        internal static MapiCalendar Parse(string text)
        {
            var lines = ContentLines.Unfold(text ?? string.Empty);
            var events = ContentLines.Blocks(lines, "VEVENT");
            return events.Count == 0 ? null : new MapiCalendar(ContentLines.Blocks(lines, "VTIMEZONE"), events[0]);
        }

        public void Save(string fileName, Aspose.Email.Calendar.AppointmentSaveFormat format)
        {
            var output = new StringBuilder();
            ContentLines.Write(output, "BEGIN:VCALENDAR");
            ContentLines.Write(output, "PRODID:-//Stubs//MapiCalendar//EN");
            ContentLines.Write(output, "VERSION:2.0");
            ContentLines.Write(output, "METHOD:PUBLISH");
            foreach (var zone in timeZones)
            {
                ContentLines.Write(output, "BEGIN:VTIMEZONE");
                foreach (var line in zone)
                    ContentLines.Write(output, line);
                ContentLines.Write(output, "END:VTIMEZONE");
            }
            ContentLines.Write(output, "BEGIN:VEVENT");
            foreach (var line in eventLines)
                ContentLines.Write(output, line);
            ContentLines.Write(output, "END:VEVENT");
            ContentLines.Write(output, "END:VCALENDAR");
            File.WriteAllText(fileName, output.ToString(), new UTF8Encoding(false));
        }
    }

    public class MapiContact : IMapiMessageItem
    {
        private readonly List<string> lines;

        private MapiContact(List<string> lines)
        {
            this.lines = lines;
        }

        internal static MapiContact Parse(string text)
        {
            var cards = ContentLines.Blocks(ContentLines.Unfold(text ?? string.Empty), "VCARD");
            return cards.Count == 0 ? null : new MapiContact(cards[0]);
        }

        public void Save(string fileName, ContactSaveFormat format)
        {
            var output = new StringBuilder();
            ContentLines.Write(output, "BEGIN:VCARD");
            ContentLines.Write(output, lines.FirstOrDefault(l => l.StartsWith("VERSION:", StringComparison.OrdinalIgnoreCase)) ?? "VERSION:3.0");
            foreach (var line in lines.Where(l => !l.StartsWith("VERSION:", StringComparison.OrdinalIgnoreCase)))
                ContentLines.Write(output, line);
            ContentLines.Write(output, "END:VCARD");
            File.WriteAllText(fileName, output.ToString(), new UTF8Encoding(false));
        }
    }

    public class MapiTask : IMapiMessageItem
    {
        public MapiTask(string subject, string body, DateTime startDate, DateTime dueDate)
        {
            Subject = subject;
            Body = body;
            StartDate = startDate;
            DueDate = dueDate;
        }

        internal string Subject { get; }

        internal DateTime StartDate { get; }

        internal DateTime DueDate { get; }

        public string Body { get; set; }

        public DateTime ReminderTime { get; set; }

        public DateTime LastUpdate { get; set; }

        public int PercentComplete { get; set; }

        public MapiTaskStatus Status { get; set; }
    }
}

namespace Aspose.Email.Mime
{
    internal static class Namespace { }
}

namespace Aspose.Email.Printing
{
    public enum PrintFormat
    {
        Pdf
    }

    [Flags]
    public enum MessageFormattingFlags
    {
        None = 0
    }

    // Writes the message headers and its plain text body as a PDF.
    public class MailPrinter
    {
        public MessageFormattingFlags FormattingFlags { get; set; }

        public void Print(MailMessage message, string fileName, PrintFormat format)
        {
            var mime = message.Mime;
            var baseFont = LoadFont();
            var bold = new iTextSharp.text.Font(baseFont, 10, iTextSharp.text.Font.BOLD);
            var normal = new iTextSharp.text.Font(baseFont, 10, iTextSharp.text.Font.NORMAL);
            using (var stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                var document = new iTextSharp.text.Document(iTextSharp.text.PageSize.A4, 36, 36, 36, 36);
                iTextSharp.text.pdf.PdfWriter.GetInstance(document, stream);
                document.Open();
                AddHeader(document, "From", message.From.ToString(), bold, normal);
                if (mime.Date != DateTimeOffset.MinValue)
                    AddHeader(document, "Sent", mime.Date.LocalDateTime.ToString(), bold, normal);
                AddHeader(document, "To", message.To.ToString(), bold, normal);
                AddHeader(document, "Cc", message.CC.ToString(), bold, normal);
                AddHeader(document, "Subject", message.Subject, bold, normal);
                document.Add(new iTextSharp.text.Paragraph(" ", normal));
                document.Add(new iTextSharp.text.Paragraph(mime.TextBody ?? MimeHelpers.HtmlToText(mime.HtmlBody) ?? string.Empty, normal));
                document.Close();
            }
        }

        private static void AddHeader(iTextSharp.text.Document document, string name, string value, iTextSharp.text.Font bold, iTextSharp.text.Font normal)
        {
            if (value.Length == 0)
                return;
            var paragraph = new iTextSharp.text.Paragraph();
            paragraph.Add(new iTextSharp.text.Chunk(name + ": ", bold));
            paragraph.Add(new iTextSharp.text.Chunk(value, normal));
            document.Add(paragraph);
        }

        // A Unicode TrueType font when one is installed, else the standard Helvetica.
        private static iTextSharp.text.pdf.BaseFont LoadFont()
        {
            string[] candidates =
            {
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Fonts), "arial.ttf"),
                "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf"
            };
            foreach (var candidate in candidates)
            {
                if (Path.IsPathRooted(candidate) && File.Exists(candidate))
                    return iTextSharp.text.pdf.BaseFont.CreateFont(candidate, iTextSharp.text.pdf.BaseFont.IDENTITY_H, iTextSharp.text.pdf.BaseFont.EMBEDDED);
            }
            return iTextSharp.text.pdf.BaseFont.CreateFont(iTextSharp.text.pdf.BaseFont.HELVETICA, iTextSharp.text.pdf.BaseFont.CP1252, iTextSharp.text.pdf.BaseFont.NOT_EMBEDDED);
        }
    }
}

namespace Aspose.Email.Storage.Mbox
{
    public class MboxrdStorageReader : IDisposable
    {
        private static readonly byte[] FromMarker = Encoding.ASCII.GetBytes("From ");

        private readonly Stream stream;
        private readonly bool leaveOpen;
        private readonly byte[] buffer = new byte[65536];
        private long bufferOrigin;
        private int bufferPos, bufferLen;

        public MboxrdStorageReader(Stream stream, bool leaveOpen)
        {
            this.stream = stream;
            this.leaveOpen = leaveOpen;
        }

        // Counts the messages from the current position on; the position is left where it was.
        public int GetTotalItemsCount()
        {
            long start = stream.Position;
            ResetBuffer();
            int count = 0;
            bool leadingContent = false;
            var line = new MemoryStream();
            while (ReadLine(line))
            {
                if (StartsWith(line, 0, FromMarker))
                    count++;
                else if (count == 0 && !IsBlank(line))
                    leadingContent = true;
            }
            stream.Position = start;
            ResetBuffer();
            return count + (leadingContent ? 1 : 0);
        }

        // Reads the message at the current position and leaves the stream at the start of the next
        // "From " line; null at the end of the stream. Lines quoted as ">From " (mboxrd) lose one '>'.
        public MailMessage ReadNextMessage()
        {
            ResetBuffer();
            var line = new MemoryStream();
            var raw = new MemoryStream();
            bool hasContent = false;
            long end;
            while (true)
            {
                end = Position;
                if (!ReadLine(line))
                    break;
                if (!hasContent && IsBlank(line))
                    continue;
                if (StartsWith(line, 0, FromMarker))
                {
                    if (hasContent)
                        break;
                    hasContent = true;
                    continue;
                }
                hasContent = true;
                int quotes = 0;
                while (quotes < line.Length && line.GetBuffer()[quotes] == (byte)'>')
                    quotes++;
                if (quotes > 0 && StartsWith(line, quotes, FromMarker))
                    raw.Write(line.GetBuffer(), 1, (int)line.Length - 1);
                else
                    line.WriteTo(raw);
            }
            stream.Position = end;
            if (!hasContent)
                return null;
            raw.Position = 0;
            // The separator is already stripped and the quoting undone, so MimeKit parses one message
            // (its Mbox format would split again at the unquoted "From " lines).
            var parser = new MimeParser(raw, MimeFormat.Entity);
            return new MailMessage(parser.ParseMessage());
        }

        public void Dispose()
        {
            if (!leaveOpen)
                stream.Dispose();
        }

        private long Position => bufferOrigin + bufferPos;

        private void ResetBuffer()
        {
            bufferOrigin = stream.Position;
            bufferPos = 0;
            bufferLen = 0;
        }

        private bool ReadLine(MemoryStream line)
        {
            line.SetLength(0);
            while (true)
            {
                if (bufferPos >= bufferLen)
                {
                    bufferOrigin += bufferLen;
                    bufferPos = 0;
                    bufferLen = stream.Read(buffer, 0, buffer.Length);
                    if (bufferLen <= 0)
                    {
                        bufferLen = 0;
                        return line.Length > 0;
                    }
                }
                int newLine = Array.IndexOf(buffer, (byte)'\n', bufferPos, bufferLen - bufferPos);
                int lineEnd = newLine == -1 ? bufferLen : newLine + 1;
                line.Write(buffer, bufferPos, lineEnd - bufferPos);
                bufferPos = lineEnd;
                if (newLine != -1)
                    return true;
            }
        }

        private static bool StartsWith(MemoryStream line, int offset, byte[] prefix)
        {
            if (line.Length < offset + prefix.Length)
                return false;
            byte[] data = line.GetBuffer();
            for (int i = 0; i < prefix.Length; i++)
            {
                if (data[offset + i] != prefix[i])
                    return false;
            }
            return true;
        }

        private static bool IsBlank(MemoryStream line)
        {
            byte[] data = line.GetBuffer();
            for (int i = 0; i < line.Length; i++)
            {
                if (data[i] != (byte)'\r' && data[i] != (byte)'\n' && data[i] != (byte)' ' && data[i] != (byte)'\t')
                    return false;
            }
            return true;
        }
    }

    public class MboxrdStorageWriter : IDisposable
    {
        private readonly Stream stream;
        private readonly bool leaveOpen;

        public MboxrdStorageWriter(string fileName, bool append)
            : this(new FileStream(fileName, append ? FileMode.Append : FileMode.Create, FileAccess.Write), false)
        {
        }

        public MboxrdStorageWriter(Stream stream, bool leaveOpen)
        {
            this.stream = stream;
            this.leaveOpen = leaveOpen;
        }

        // Appends the message after a "From sender date" line, quoting every line that begins with
        // ">*From " by one more '>' (mboxrd), and ends it with an empty line.
        public void WriteMessage(MailMessage message)
        {
            var mime = message.Mime;
            var sender = mime.From.Mailboxes.FirstOrDefault() ?? mime.Sender;
            string address = string.IsNullOrEmpty(sender?.Address) ? "MAILER-DAEMON" : sender.Address.Replace(" ", "");
            DateTime date = (mime.Date == DateTimeOffset.MinValue ? DateTimeOffset.Now : mime.Date).UtcDateTime;
            string marker = "From " + address + " " + date.ToString("ddd MMM ", CultureInfo.InvariantCulture)
                + date.Day.ToString(CultureInfo.InvariantCulture).PadLeft(2) + date.ToString(" HH:mm:ss yyyy", CultureInfo.InvariantCulture) + "\n";

            var format = FormatOptions.Default.Clone();
            format.NewLineFormat = NewLineFormat.Unix;
            var content = new MemoryStream();
            mime.WriteTo(format, content);
            byte[] data = content.GetBuffer();
            int length = (int)content.Length;

            var output = new MemoryStream();
            byte[] markerBytes = Encoding.ASCII.GetBytes(marker);
            output.Write(markerBytes, 0, markerBytes.Length);
            int start = 0;
            while (start < length)
            {
                int newLine = Array.IndexOf(data, (byte)'\n', start, length - start);
                int end = newLine == -1 ? length : newLine + 1;
                int quotes = start;
                while (quotes < end && data[quotes] == (byte)'>')
                    quotes++;
                if (end - quotes >= 5 && data[quotes] == 'F' && data[quotes + 1] == 'r' && data[quotes + 2] == 'o' && data[quotes + 3] == 'm' && data[quotes + 4] == ' ')
                    output.WriteByte((byte)'>');
                output.Write(data, start, end - start);
                start = end;
            }
            if (length > 0 && data[length - 1] != (byte)'\n')
                output.WriteByte((byte)'\n');
            output.WriteByte((byte)'\n');
            output.WriteTo(stream);
            stream.Flush();
        }

        public void Dispose()
        {
            if (!leaveOpen)
                stream.Dispose();
        }
    }
}

namespace Aspose.Email.Storage.Pst
{
    public enum FileFormatVersion
    {
        Unicode
    }

    public class MessageStore
    {
        internal string DisplayName { get; private set; }

        public void ChangeDisplayName(string displayName)
        {
            DisplayName = displayName;
        }
    }

    // A zip archive at the given path: one directory entry per folder ("Inbox/", "Inbox/Sub/"), one
    // "folderpath/N.eml" entry per message, and the store's display name in "DisplayName.txt".
    public class PersonalStorage : IDisposable
    {
        internal readonly ZipArchive Archive;
        private bool disposed;

        private PersonalStorage(string fileName)
        {
            Archive = new ZipArchive(new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite), ZipArchiveMode.Create);
            Store = new MessageStore();
            RootFolder = new FolderInfo(this, string.Empty);
        }

        public static PersonalStorage Create(string fileName, FileFormatVersion version)
        {
            return new PersonalStorage(fileName);
        }

        public MessageStore Store { get; }

        public FolderInfo RootFolder { get; }

        public void Dispose()
        {
            if (disposed)
                return;
            disposed = true;
            if (Store.DisplayName != null)
            {
                using (var writer = new StreamWriter(Archive.CreateEntry("DisplayName.txt").Open(), new UTF8Encoding(false)))
                    writer.Write(Store.DisplayName);
            }
            Archive.Dispose();
        }
    }

    public class FolderInfo
    {
        private readonly PersonalStorage storage;
        private readonly string path;
        private readonly Dictionary<string, FolderInfo> subFolders = new Dictionary<string, FolderInfo>(StringComparer.OrdinalIgnoreCase);
        private int messageCount;

        internal FolderInfo(PersonalStorage storage, string path)
        {
            this.storage = storage;
            this.path = path;
        }

        public FolderInfo AddSubFolder(string name)
        {
            if (subFolders.ContainsKey(name))
                throw new InvalidOperationException("A folder named '" + name + "' already exists.");
            var folder = new FolderInfo(storage, path + name.Replace("%", "%25").Replace("/", "%2F") + "/");
            storage.Archive.CreateEntry(folder.path);
            subFolders.Add(name, folder);
            return folder;
        }

        public FolderInfo GetSubFolder(string name)
        {
            FolderInfo folder;
            return subFolders.TryGetValue(name, out folder) ? folder : null;
        }

        public string AddMessage(Aspose.Email.Mapi.MapiMessage message)
        {
            string entryName = path + (++messageCount).ToString(CultureInfo.InvariantCulture) + ".eml";
            using (var entryStream = storage.Archive.CreateEntry(entryName).Open())
                message.Mime.WriteTo(entryStream);
            return entryName;
        }
    }
}
