// Stand-in for NReco.PdfGenerator (HTML to PDF through wkhtmltopdf). The HTML renderer is not
// rebuilt: the PDF holds the text of the HTML file, tags stripped, written through iTextSharp.
using System.Collections.Generic;

namespace NReco.PdfGenerator
{
    public class HtmlToPdfConverter
    {
        public void GeneratePdfFromFile(string htmlFilePath, string coverHtml, string outputPdfFilePath)
        {
            List<string> cover = string.IsNullOrEmpty(coverHtml) ? null : SautinSoft.HtmlDocuments.HtmlToLines(coverHtml);
            SautinSoft.HtmlDocuments.WritePdf(cover, SautinSoft.HtmlDocuments.ReadText(htmlFilePath), outputPdfFilePath);
        }
    }
}
