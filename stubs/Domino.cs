// Stand-in for the Lotus Notes/Domino COM objects (Domino namespace). Notes is not rebuilt: a
// database is the .nsf file it is given, a plain UTF-8 text file of XML records appended one after
// another (no single root element):
//   <database version="1" created="..." template="..." inheritDesign="..." maxSize="..."/>  (CreateFromTemplate)
//   <acl name="..." level="ACLLEVEL_READER"/>                                             (GrantAccess)
//   <document unid="32 hex" saved="...">                                                  (NotesDocument.Save)
//     <item name="Form" type="text|datetime|number">value</item>
//     <mime item="Body"><header name="Subject">value</header>
//       <content type="text/html;charset=UTF-8" encoding="0">base64 of the bytes</content></mime>
//     <richtext item="Attachment"><attachment type="EMBED_ATTACHMENT" class="" name="..." file="...">base64</attachment></richtext>
//   </document>
//   <folder name="..." unid="..."/>                                                       (PutInFolder)
// A later <document> record with the same unid replaces an earlier one. A template that does not exist
// counts as an empty database; CreateFromTemplate copies an existing template's records after the header.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

namespace Domino
{
    public enum ACLLEVEL
    {
        ACLLEVEL_READER,
    }

    public enum EMBED_TYPE
    {
        EMBED_ATTACHMENT,
    }

    public enum MIME_ENCODING
    {
    }

    public interface NotesDatabase
    {
        NotesDatabase CreateFromTemplate(string server, string dbFile, bool inherit, int maxSize);
        NotesDocument CreateDocument();
        void GrantAccess(string name, ACLLEVEL level);
    }

    public interface NotesDocument
    {
        void ReplaceItemValue(string itemName, object value);
        NotesMIMEEntity CreateMIMEEntity(string itemName);
        NotesRichTextItem CreateRichTextItem(string name);
        bool Save(bool force, bool createResponse, bool markRead);
        void PutInFolder(string folderName, bool createOnFail);
    }

    public interface NotesMIMEEntity
    {
        NotesMIMEHeader CreateHeader(string headerName);
        void SetContentFromBytes(NotesStream stream, string contentType, MIME_ENCODING encoding);
    }

    public interface NotesMIMEHeader
    {
        void SetHeaderVal(string headerValue);
    }

    public interface NotesRichTextItem
    {
        void EmbedObject(EMBED_TYPE type, string className, string source, string name);
    }

    public interface NotesSession
    {
        bool ConvertMime { get; set; }
        string NotesVersion { get; }
        void Initialize(string password);
        NotesDatabase GetDatabase(string server, string dbFile, bool createOnFail);
        NotesStream CreateStream();
    }

    public interface NotesStream
    {
        void Open(string pathName, string charset);
        void Close();
    }

    public class NotesSessionClass : NotesSession
    {
        public bool ConvertMime { get; set; }

        public string NotesVersion
        {
            get { return NsfFile.Version + " (stand-in, no Notes client)"; }
        }

        public void Initialize(string password)
        {
        }

        public NotesDatabase GetDatabase(string server, string dbFile, bool createOnFail)
        {
            string path = Path.IsPathRooted(dbFile) ? dbFile : Path.Combine(NsfFile.DataDirectory, dbFile);
            if (!File.Exists(path) && !createOnFail)
                return null;
            return new NsfDatabase(path);
        }

        public NotesStream CreateStream()
        {
            return new NsfStream();
        }
    }

    internal static class NsfFile
    {
        internal const string Version = "1.0";

        internal static string DataDirectory
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Notes", "Data"); }
        }

        internal static void Append(string path, Action<XmlWriter> write)
        {
            using (FileStream stream = new FileStream(path, FileMode.Append, FileAccess.Write, FileShare.Read))
            {
                XmlWriterSettings settings = new XmlWriterSettings { ConformanceLevel = ConformanceLevel.Fragment, Encoding = new UTF8Encoding(false), OmitXmlDeclaration = true, Indent = true };
                using (XmlWriter writer = XmlWriter.Create(stream, settings))
                {
                    write(writer);
                    writer.WriteWhitespace("\n");
                }
            }
        }

        internal static string Clean(string value)
        {
            if (value == null)
                return string.Empty;
            StringBuilder kept = new StringBuilder(value.Length);
            for (int i = 0; i < value.Length; i++)
            {
                char c = value[i];
                if (char.IsHighSurrogate(c) && i + 1 < value.Length && char.IsLowSurrogate(value[i + 1]))
                {
                    kept.Append(c).Append(value[++i]);
                }
                else if (XmlConvert.IsXmlChar(c))
                {
                    kept.Append(c);
                }
            }
            return kept.ToString();
        }
    }

    internal class NsfDatabase : NotesDatabase
    {
        private readonly string path;

        internal NsfDatabase(string path)
        {
            this.path = path;
        }

        public NotesDatabase CreateFromTemplate(string server, string dbFile, bool inherit, int maxSize)
        {
            if (File.Exists(dbFile))
                throw new IOException("Database " + dbFile + " already exists");
            string templateName = Path.GetFileName(path);
            NsfFile.Append(dbFile, writer =>
            {
                writer.WriteStartElement("database");
                writer.WriteAttributeString("version", NsfFile.Version);
                writer.WriteAttributeString("created", DateTime.Now.ToString("o", CultureInfo.InvariantCulture));
                writer.WriteAttributeString("template", templateName);
                writer.WriteAttributeString("inheritDesign", inherit ? "true" : "false");
                writer.WriteAttributeString("maxSize", maxSize.ToString(CultureInfo.InvariantCulture));
                writer.WriteEndElement();
            });
            if (File.Exists(path))
            {
                XmlReaderSettings settings = new XmlReaderSettings { ConformanceLevel = ConformanceLevel.Fragment };
                using (XmlReader reader = XmlReader.Create(path, settings))
                {
                    NsfFile.Append(dbFile, writer =>
                    {
                        reader.MoveToContent();
                        while (!reader.EOF)
                        {
                            if (reader.NodeType == XmlNodeType.Element && reader.Name != "database")
                                writer.WriteNode(reader, true);
                            else
                                reader.Read();
                        }
                    });
                }
            }
            return new NsfDatabase(dbFile);
        }

        public NotesDocument CreateDocument()
        {
            return new NsfDocument(path);
        }

        public void GrantAccess(string name, ACLLEVEL level)
        {
            NsfFile.Append(path, writer =>
            {
                writer.WriteStartElement("acl");
                writer.WriteAttributeString("name", NsfFile.Clean(name));
                writer.WriteAttributeString("level", level.ToString());
                writer.WriteEndElement();
            });
        }
    }

    internal class NsfDocument : NotesDocument
    {
        private readonly string path;
        private readonly string unid = Guid.NewGuid().ToString("N").ToUpperInvariant();
        private readonly List<KeyValuePair<string, object>> items = new List<KeyValuePair<string, object>>();
        private readonly List<NsfMimeEntity> mimeEntities = new List<NsfMimeEntity>();
        private readonly List<NsfRichTextItem> richTextItems = new List<NsfRichTextItem>();

        internal NsfDocument(string path)
        {
            this.path = path;
        }

        public void ReplaceItemValue(string itemName, object value)
        {
            items.RemoveAll(item => string.Equals(item.Key, itemName, StringComparison.OrdinalIgnoreCase));
            items.Add(new KeyValuePair<string, object>(itemName, value));
        }

        public NotesMIMEEntity CreateMIMEEntity(string itemName)
        {
            NsfMimeEntity entity = new NsfMimeEntity(itemName);
            mimeEntities.Add(entity);
            return entity;
        }

        public NotesRichTextItem CreateRichTextItem(string name)
        {
            NsfRichTextItem item = new NsfRichTextItem(name);
            richTextItems.Add(item);
            return item;
        }

        public bool Save(bool force, bool createResponse, bool markRead)
        {
            NsfFile.Append(path, writer =>
            {
                writer.WriteStartElement("document");
                writer.WriteAttributeString("unid", unid);
                writer.WriteAttributeString("saved", DateTime.Now.ToString("o", CultureInfo.InvariantCulture));
                foreach (KeyValuePair<string, object> item in items)
                {
                    string type = "text";
                    string text;
                    if (item.Value is DateTime)
                    {
                        type = "datetime";
                        text = ((DateTime)item.Value).ToString("o", CultureInfo.InvariantCulture);
                    }
                    else if (item.Value is DateTimeOffset)
                    {
                        type = "datetime";
                        text = ((DateTimeOffset)item.Value).ToString("o", CultureInfo.InvariantCulture);
                    }
                    else if (item.Value is int || item.Value is long || item.Value is short || item.Value is double || item.Value is float || item.Value is decimal)
                    {
                        type = "number";
                        text = Convert.ToString(item.Value, CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        text = Convert.ToString(item.Value, CultureInfo.InvariantCulture);
                    }
                    writer.WriteStartElement("item");
                    writer.WriteAttributeString("name", NsfFile.Clean(item.Key));
                    writer.WriteAttributeString("type", type);
                    writer.WriteString(NsfFile.Clean(text));
                    writer.WriteEndElement();
                }
                foreach (NsfMimeEntity entity in mimeEntities)
                    entity.Write(writer);
                foreach (NsfRichTextItem richText in richTextItems)
                    richText.Write(writer);
                writer.WriteEndElement();
            });
            return true;
        }

        public void PutInFolder(string folderName, bool createOnFail)
        {
            NsfFile.Append(path, writer =>
            {
                writer.WriteStartElement("folder");
                writer.WriteAttributeString("name", NsfFile.Clean(folderName));
                writer.WriteAttributeString("unid", unid);
                writer.WriteEndElement();
            });
        }
    }

    internal class NsfMimeEntity : NotesMIMEEntity
    {
        private readonly string itemName;
        private readonly List<NsfMimeHeader> headers = new List<NsfMimeHeader>();
        private string contentType;
        private MIME_ENCODING encoding;
        private byte[] content;

        internal NsfMimeEntity(string itemName)
        {
            this.itemName = itemName;
        }

        public NotesMIMEHeader CreateHeader(string headerName)
        {
            NsfMimeHeader header = new NsfMimeHeader(headerName);
            headers.Add(header);
            return header;
        }

        public void SetContentFromBytes(NotesStream stream, string contentType, MIME_ENCODING encoding)
        {
            this.content = ((NsfStream)stream).ReadToEnd();
            this.contentType = contentType;
            this.encoding = encoding;
        }

        internal void Write(XmlWriter writer)
        {
            writer.WriteStartElement("mime");
            writer.WriteAttributeString("item", NsfFile.Clean(itemName));
            foreach (NsfMimeHeader header in headers)
            {
                writer.WriteStartElement("header");
                writer.WriteAttributeString("name", NsfFile.Clean(header.Name));
                writer.WriteString(NsfFile.Clean(header.Value));
                writer.WriteEndElement();
            }
            if (content != null)
            {
                writer.WriteStartElement("content");
                writer.WriteAttributeString("type", NsfFile.Clean(contentType));
                writer.WriteAttributeString("encoding", ((int)encoding).ToString(CultureInfo.InvariantCulture));
                writer.WriteBase64(content, 0, content.Length);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }
    }

    internal class NsfMimeHeader : NotesMIMEHeader
    {
        internal NsfMimeHeader(string name)
        {
            Name = name;
        }

        internal string Name { get; private set; }

        internal string Value { get; private set; }

        public void SetHeaderVal(string headerValue)
        {
            Value = headerValue;
        }
    }

    internal class NsfRichTextItem : NotesRichTextItem
    {
        private readonly string name;
        private readonly List<KeyValuePair<string[], byte[]>> attachments = new List<KeyValuePair<string[], byte[]>>();

        internal NsfRichTextItem(string name)
        {
            this.name = name;
        }

        public void EmbedObject(EMBED_TYPE type, string className, string source, string name)
        {
            byte[] data = File.ReadAllBytes(source);
            string fileName = source.Substring(Math.Max(source.LastIndexOf('\\'), source.LastIndexOf('/')) + 1);
            attachments.Add(new KeyValuePair<string[], byte[]>(new string[] { type.ToString(), className, name, fileName }, data));
        }

        internal void Write(XmlWriter writer)
        {
            writer.WriteStartElement("richtext");
            writer.WriteAttributeString("item", NsfFile.Clean(name));
            foreach (KeyValuePair<string[], byte[]> attachment in attachments)
            {
                writer.WriteStartElement("attachment");
                writer.WriteAttributeString("type", attachment.Key[0]);
                writer.WriteAttributeString("class", NsfFile.Clean(attachment.Key[1]));
                writer.WriteAttributeString("name", NsfFile.Clean(attachment.Key[2]));
                writer.WriteAttributeString("file", NsfFile.Clean(attachment.Key[3]));
                writer.WriteBase64(attachment.Value, 0, attachment.Value.Length);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }
    }

    internal class NsfStream : NotesStream
    {
        private FileStream file;

        public void Open(string pathName, string charset)
        {
            Close();
            file = new FileStream(pathName, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite | FileShare.Delete);
        }

        public void Close()
        {
            if (file != null)
            {
                file.Dispose();
                file = null;
            }
        }

        internal byte[] ReadToEnd()
        {
            using (MemoryStream buffer = new MemoryStream())
            {
                file.CopyTo(buffer);
                return buffer.ToArray();
            }
        }
    }
}
