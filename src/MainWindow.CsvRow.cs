/*
 * Builds one CSV row from a MAPI message by appending eight quoted fields in a fixed order:
 * delivery time, subject, body, sender, To, Cc, attachment names, and the folder the attachments
 * were saved to. Each field sits in its own try block, so a failing property adds an empty quoted
 * field and the later columns stay aligned. Every field ends with a comma, including the last.
 * Attachments are written under a folder made from the export path plus a resource suffix, and
 * each target path is first checked by IsPathInsideFolder. If the outer catch is reached, the
 * method returns whatever part of the row was built so far.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using MailBee.Mime;
namespace DalveLia
{
    public partial class MainWindow : Form
    {
        private string ExportMessageRow(Aspose.Email.Mapi.MapiMessage msgItem, Aspose.Email.MailMessage mail, string extractLocationPath)
        {
            string result = string.Empty;
            // This resource string is appended to extractLocationPath to form the attachment
            // folder path.
            string replace = Embedded.StringResources.GetString(30236);
            try
            {
                char c = '"';
                char c2 = ',';
                try
                {
                    // Concatenating DeliveryTime calls its ToString(), so the text follows the
                    // current culture's date format.
                    result = result + c.ToString() + msgItem.DeliveryTime + c.ToString() + c2;
                }
                catch
                {
                    // The fallback writes two quotes and a comma, an empty field, so the column
                    // count never changes.
                    result = result + c + c + c2;
                }
                try
                {
                    result = result + c.ToString() + msgItem.Subject.Replace(Embedded.StringResources.GetString(28349), "") + c.ToString() + c2;
                }
                catch
                {
                    result = result + c + c + c2;
                }
                try
                {
                    // A null Body makes the following Replace throw, which leads to the
                    // empty-field fallback.
                    string text = msgItem.Body;
                    text = text.Replace(Embedded.StringResources.GetString(28349), "");
                    // The cap is applied after the resource string is removed, so the 32500 limit
                    // counts the cleaned text. For example, a 40000-character body keeps
                    // characters 0 to 32499.
                    if (text.Length > 32500)
                    {
                        text = text.Remove(32500);
                    }
                    result = result + c.ToString() + text + c.ToString() + c2;
                }
                catch
                {
                    result = result + c + c + c2;
                }
                try
                {
                    string senderText = msgItem.SenderEmailAddress;
                    senderText = senderText.Replace(Embedded.StringResources.GetString(28349), "");
                    // The sender, To and Cc fields all get the same two substitutions: one
                    // resource string is removed and another is replaced.
                    senderText = senderText.Replace(Embedded.StringResources.GetString(30243), Embedded.StringResources.GetString(30246));
                    result = result + c.ToString() + senderText + c.ToString() + c2;
                }
                catch
                {
                    result = result + c + c + c2;
                }
                try
                {
                    string toText = msgItem.DisplayTo;
                    toText = toText.Replace(Embedded.StringResources.GetString(28349), "");
                    toText = toText.Replace(Embedded.StringResources.GetString(30243), Embedded.StringResources.GetString(30246));
                    result = result + c.ToString() + toText + c.ToString() + c2;
                }
                catch
                {
                    result = result + c + c + c2;
                }
                try
                {
                    string ccText = msgItem.DisplayCc;
                    ccText = ccText.Replace(Embedded.StringResources.GetString(28349), "");
                    ccText = ccText.Replace(Embedded.StringResources.GetString(30243), Embedded.StringResources.GetString(30246));
                    result = result + c.ToString() + ccText + c.ToString() + c2;
                }
                catch
                {
                    result = result + c + c + c2;
                }
                try
                {
                    string attachmentNames = string.Empty;
                    // Each name is taken from LongFileName, then DisplayName, then FileName. Names
                    // of length zero are skipped. Every kept name is followed by the separator
                    // resource, so the list ends with one.
                    foreach (Aspose.Email.Mapi.MapiAttachment attachment in msgItem.Attachments)
                    {
                        string attachmentName = string.Empty;
                        if (attachment.LongFileName != null)
                            attachmentName = attachment.LongFileName;
                        else if (attachment.DisplayName != null)
                            attachmentName = attachment.DisplayName;
                        else if (attachment.FileName != null)
                            attachmentName = attachment.FileName;
                        if (attachmentName.Length > 0)
                        {
                            attachmentNames = attachmentNames + attachmentName + Embedded.StringResources.GetString(30246);
                        }
                    }
                    result = result + c.ToString() + attachmentNames + c.ToString() + c2;
                }
                catch
                {
                    result = result + c + c + c2;
                }
                try
                {
                    string savedFolder = string.Empty;
                    // This second pass works out the names again and writes the files; its field
                    // records the folder, not the file names.
                    foreach (Aspose.Email.Mapi.MapiAttachment attachment2 in msgItem.Attachments)
                    {
                        string attachmentFileName = string.Empty;
                        if (attachment2.LongFileName != null)
                            attachmentFileName = attachment2.LongFileName;
                        else if (attachment2.DisplayName != null)
                            attachmentFileName = attachment2.DisplayName;
                        else if (attachment2.FileName != null)
                            attachmentFileName = attachment2.FileName;
                        try
                        {
                            if (attachmentFileName == null)
                            {
                                continue;
                            }
                            string attachmentsFolder = extractLocationPath + replace;
                            // The file path is the folder, then a resource string, then the
                            // attachment name.
                            string attachmentPath = attachmentsFolder + Embedded.StringResources.GetString(3056) + attachmentFileName;
                            // Names that resolve outside the folder, for example through ".."
                            // segments, are skipped, and no folder is created for them.
                            if (!IsPathInsideFolder(attachmentsFolder, attachmentPath))
                            {
                                continue;
                            }
                            // The folder is created only once an attachment passes the check.
                            if (!Directory.Exists(attachmentsFolder))
                                Directory.CreateDirectory(attachmentsFolder);
                            attachment2.Save(attachmentPath);
                            // This is set after each successful save, so the field stays empty if
                            // nothing was saved. A failed save skips only that attachment.
                            savedFolder = attachmentsFolder;
                        }
                        catch
                        {
                        }
                    }
                    result = result + c.ToString() + savedFolder + c.ToString() + c2;
                }
                catch
                {
                    result = result + c + c + c2;
                }
            }
            catch
            {
            }
            return result;
        }

        private static bool IsPathInsideFolder(string folder, string path)
        {
            // Trailing separators are trimmed and exactly one is appended, so "C:\out\att" does
            // not match "C:\out\attX\f". GetFullPath resolves ".." before the case-insensitive
            // prefix test.
            string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
    }
}
