/*
 * The named resources that are not hidden, in their plainest form: the read-me shown in the
 * summary box, the drop message, and the bundle parts the PDF export writes beside its output.
 */
namespace DalveLia
{
    internal static class Resources
    {
        internal static string ReadMe
        {
            get
            {
                return @"{\rtf1\ansi\deff0{\fonttbl{\f0\fswiss Arial;}}\f0\fs20" +
                    @"{\b\fs24 Read me}\par\par " +
                    @"This program takes the mail you exported from a web-mail account (mbox files, or archives that hold them) " +
                    @"and turns it into other mail stores and file formats, or uploads it to IMAP and Exchange accounts.\par\par " +
                    @"{\b 1.} Choose the folder or the files that hold the exported mail.\par " +
                    @"{\b 2.} Wait while the program reads them, then tick the folders you want.\par " +
                    @"{\b 3.} Pick what to export to from the Export menu.\par " +
                    @"{\b 4.} Choose where to save, or type the account details, and press Start.\par}";
            }
        }
    }

    internal static class Strings
    {
        internal static string error_only_one_folder
        {
            get { return "Please drop a single folder."; }
        }
    }

    internal static class BundleResources
    {
        internal static readonly string Archive = string.Empty;
        internal static readonly byte[] Info = System.Text.Encoding.UTF8.GetBytes(
            "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n" +
            "<!DOCTYPE plist PUBLIC \"-//Apple//DTD PLIST 1.0//EN\" \"http://www.apple.com/DTDs/PropertyList-1.0.dtd\">\n" +
            "<plist version=\"1.0\">\n<dict>\n\t<key>CFBundlePackageType</key>\n\t<string>BNDL</string>\n</dict>\n</plist>\n");
        internal static readonly byte[] PkgInfo = System.Text.Encoding.ASCII.GetBytes("BNDL????");
    }
}
