namespace SautinSoft
{
    public class PdfVision { }
    public class UseOffice { }
}
