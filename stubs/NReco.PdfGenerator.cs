namespace NReco.PdfGenerator
{
    public class HtmlToPdfConverter { }
}
