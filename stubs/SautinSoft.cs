// Stand-in for SautinSoft UseOffice (HTML to Word/RTF through Microsoft Word) and PdfVision (HTML to
// PDF). Word and an HTML renderer are not rebuilt: the stand-ins write the requested document from the
// text of the HTML file (tags stripped, one paragraph a line). PDF goes through iTextSharp, RTF is a
// plain RTF document, DOCX a minimal WordprocessingML package; DOC is written as RTF content, which
// Word opens. Serial unlocks nothing: the stand-in holds no key and accepts none.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace SautinSoft
{
    public class UseOffice
    {
        public enum eDirection
        {
            HTML_to_DOCX,
            HTML_to_DOC,
            HTML_to_RTF,
        }

        public string Serial
        {
            set { }
        }

        public int InitWord()
        {
            return 0;
        }

        public void CloseWord()
        {
        }

        public int ConvertFile(string inputFilePath, string outputFilePath, eDirection direction)
        {
            List<string> lines;
            try
            {
                lines = HtmlDocuments.ReadText(inputFilePath);
            }
            catch
            {
                return 1;
            }
            try
            {
                switch (direction)
                {
                    case eDirection.HTML_to_DOCX:
                        HtmlDocuments.WriteDocx(lines, outputFilePath);
                        break;
                    case eDirection.HTML_to_DOC:
                    case eDirection.HTML_to_RTF:
                        HtmlDocuments.WriteRtf(lines, outputFilePath);
                        break;
                    default:
                        return 3;
                }
            }
            catch
            {
                return 2;
            }
            return 0;
        }
    }

    public class PdfVision
    {
        public int ConvertHtmlFileToPDFFile(string htmlPath, string pdfPath)
        {
            List<string> lines;
            try
            {
                lines = HtmlDocuments.ReadText(htmlPath);
            }
            catch
            {
                return 1;
            }
            try
            {
                HtmlDocuments.WritePdf(null, lines, pdfPath);
            }
            catch
            {
                return 2;
            }
            return 0;
        }
    }

    internal static class HtmlDocuments
    {
        internal static List<string> ReadText(string htmlPath)
        {
            return HtmlToLines(File.ReadAllText(htmlPath));
        }

        internal static List<string> HtmlToLines(string html)
        {
            string text = Regex.Replace(html, "<!--.*?-->", "", RegexOptions.Singleline);
            text = Regex.Replace(text, @"<(script|style|head)\b[^>]*>.*?</\1\s*>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"</?(br|p|div|tr|li|h[1-6]|table|hr|blockquote|pre)\b[^>]*>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"</t[dh]\s*>", "\t", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "<[^>]*>", "");
            text = WebUtility.HtmlDecode(text);

            List<string> lines = new List<string>();
            foreach (string raw in text.Replace("\r\n", "\n").Split('\n'))
            {
                StringBuilder kept = new StringBuilder();
                foreach (char c in raw)
                {
                    if (c == '\t' || c >= ' ')
                        kept.Append(c == '\u00a0' ? ' ' : c);
                }
                string line = Regex.Replace(kept.ToString(), " {2,}", " ").Trim(' ', '\t');
                if (line.Length == 0 && (lines.Count == 0 || lines[lines.Count - 1].Length == 0))
                    continue;
                lines.Add(line);
            }
            while (lines.Count > 0 && lines[lines.Count - 1].Length == 0)
                lines.RemoveAt(lines.Count - 1);
            return lines;
        }

        internal static void WriteRtf(List<string> lines, string path)
        {
            StringBuilder rtf = new StringBuilder();
            rtf.Append(@"{\rtf1\ansi\ansicpg1252\deff0\uc1{\fonttbl{\f0\fswiss Arial;}}\pard\f0\fs20 ");
            foreach (string line in lines)
            {
                foreach (char c in line)
                {
                    if (c == '\\' || c == '{' || c == '}')
                        rtf.Append('\\').Append(c);
                    else if (c == '\t')
                        rtf.Append(@"\tab ");
                    else if (c > 127)
                        rtf.Append(@"\u").Append((short)c).Append('?');
                    else
                        rtf.Append(c);
                }
                rtf.Append("\\par\r\n");
            }
            rtf.Append('}');
            File.WriteAllText(path, rtf.ToString(), Encoding.ASCII);
        }

        internal static void WriteDocx(List<string> lines, string path)
        {
            const string w = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
            using (FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write))
            using (ZipArchive package = new ZipArchive(stream, ZipArchiveMode.Create))
            {
                WriteEntry(package, "[Content_Types].xml",
                    "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>" +
                    "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\">" +
                    "<Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/>" +
                    "<Default Extension=\"xml\" ContentType=\"application/xml\"/>" +
                    "<Override PartName=\"/word/document.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.wordprocessingml.document.main+xml\"/>" +
                    "</Types>");
                WriteEntry(package, "_rels/.rels",
                    "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>" +
                    "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">" +
                    "<Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"word/document.xml\"/>" +
                    "</Relationships>");

                ZipArchiveEntry entry = package.CreateEntry("word/document.xml");
                using (Stream part = entry.Open())
                using (XmlWriter xml = XmlWriter.Create(part, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
                {
                    xml.WriteStartDocument(true);
                    xml.WriteStartElement("w", "document", w);
                    xml.WriteStartElement("w", "body", w);
                    foreach (string line in lines)
                    {
                        xml.WriteStartElement("w", "p", w);
                        xml.WriteStartElement("w", "r", w);
                        string[] cells = line.Split('\t');
                        for (int i = 0; i < cells.Length; i++)
                        {
                            if (i > 0)
                                xml.WriteElementString("w", "tab", w, "");
                            xml.WriteStartElement("w", "t", w);
                            xml.WriteAttributeString("xml", "space", null, "preserve");
                            xml.WriteString(cells[i]);
                            xml.WriteEndElement();
                        }
                        xml.WriteEndElement();
                        xml.WriteEndElement();
                    }
                    xml.WriteElementString("w", "sectPr", w, "");
                    xml.WriteEndElement();
                    xml.WriteEndElement();
                    xml.WriteEndDocument();
                }
            }
        }

        private static void WriteEntry(ZipArchive package, string name, string content)
        {
            ZipArchiveEntry entry = package.CreateEntry(name);
            using (StreamWriter writer = new StreamWriter(entry.Open(), new UTF8Encoding(false)))
                writer.Write(content);
        }

        internal static void WritePdf(List<string> coverLines, List<string> lines, string path)
        {
            iTextSharp.text.Font font = new iTextSharp.text.Font(FindBaseFont(), 10);
            using (FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                iTextSharp.text.Document document = new iTextSharp.text.Document(iTextSharp.text.PageSize.A4, 50, 50, 50, 50);
                iTextSharp.text.pdf.PdfWriter.GetInstance(document, stream);
                document.Open();
                if (coverLines != null)
                {
                    AddLines(document, coverLines, font);
                    document.NewPage();
                }
                AddLines(document, lines, font);
                document.Close();
            }
        }

        private static void AddLines(iTextSharp.text.Document document, List<string> lines, iTextSharp.text.Font font)
        {
            if (lines.Count == 0)
                document.Add(new iTextSharp.text.Paragraph(" ", font));
            foreach (string line in lines)
                document.Add(new iTextSharp.text.Paragraph(line.Length == 0 ? " " : line.Replace('\t', ' '), font));
        }

        private static iTextSharp.text.pdf.BaseFont FindBaseFont()
        {
            string[] candidates =
            {
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Fonts), "arial.ttf"),
                "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf",
            };
            foreach (string candidate in candidates)
            {
                try
                {
                    if (File.Exists(candidate))
                        return iTextSharp.text.pdf.BaseFont.CreateFont(candidate, iTextSharp.text.pdf.BaseFont.IDENTITY_H, iTextSharp.text.pdf.BaseFont.EMBEDDED);
                }
                catch
                {
                }
            }
            return iTextSharp.text.pdf.BaseFont.CreateFont(iTextSharp.text.pdf.BaseFont.HELVETICA, iTextSharp.text.pdf.BaseFont.CP1252, iTextSharp.text.pdf.BaseFont.NOT_EMBEDDED);
        }
    }
}
