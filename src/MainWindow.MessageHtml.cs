/*
 * Fills an HTML template with one mail message's data and writes the result to outputFile. The
 * template is copied from basePath onto outputFile, read back as UTF-8, edited as a single string,
 * and written back at the end. Attachments from both the MapiMessage and the MailMessage are saved
 * into a subfolder of outputFolder and listed as rows in a block inserted before a marker. The
 * body, CC, From, To, subject, three date sections and one HTML-only section are then rewritten
 * between start and end markers. Each section has its own try/catch, so one failing section leaves
 * its template text untouched and the later sections still run.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace DalveLia
{
	public partial class MainWindow : System.Windows.Forms.Form
	{
		/// <summary>
		/// Reads attachments, CC, From and To from mailMessage, and attachments, body, body type,
		/// subject and delivery time from mapiMessage. Nothing is returned; only failures outside
		/// the per-section blocks reach the user, through a message box. The relative attachment
		/// paths are cut against folderNameTextBox, so outputFolder is expected to begin with that
		/// text.
		/// </summary>
		private void BuildMessageHtmlFile(Aspose.Email.MailMessage mailMessage, Aspose.Email.Mapi.MapiMessage mapiMessage, string outputFile, string outputFolder)
		{
			try
			{
				// Prep Template
				// Prep Template
				string templatePath = basePath + Embedded.StringResources.GetString(3056) + Embedded.StringResources.GetString(27962);
				// Passing true overwrites an existing outputFile, so rerunning for the same
				// message starts again from a fresh template.
				System.IO.File.Copy(templatePath, outputFile, true);
				// The copy is read back rather than the template itself, and the final write uses
				// UTF-8 too, so the encoding round-trips.
				byte[] templateBytes = System.IO.File.ReadAllBytes(outputFile);
				string html = System.Text.Encoding.UTF8.GetString(templateBytes);
				// +++++++++++++++++++++++++++++
				try
				{
					// PREPARE DATA
					string attachmentsHtml = string.Empty;
					// Every attachment from both messages is saved under this one folder, built
					// from outputFolder plus resources 3056 and 27987.
					string attachmentsFolder = outputFolder + Embedded.StringResources.GetString(3056) + Embedded.StringResources.GetString(27987);
					// The folder and the opening of the attachments block exist only when at least
					// one of the two messages has an attachment. The closing step further down
					// checks the same condition.
					if (mailMessage.Attachments.Count > 0 || mapiMessage.Attachments.Count > 0)
					{
						// create folder if not exists
						if (System.IO.Directory.Exists(attachmentsFolder) == false)
						{
							// create out folder
							System.IO.DirectoryInfo ci_theInfo = System.IO.Directory.CreateDirectory(attachmentsFolder);
						}
						try
						{
							string headerStart = Embedded.StringResources.GetString(28042);
							string headerEnd = Embedded.StringResources.GetString(28101);
							// Rows from both loops are appended after this opening. If reading the
							// resources throws, attachmentsHtml stays empty and the rows are still
							// appended.
							attachmentsHtml = headerStart + Embedded.StringResources.GetString(28164);
						}
						catch
						{
						}
					}
					// ===========================
					// check if there is attachments
					// check if there is attachments
					// ===========================
					foreach (Aspose.Email.Mapi.MapiAttachment mapiAttachment in mapiMessage.Attachments)
					{
						// Only MAPI attachments whose display name appears somewhere in the HTML
						// body are saved and listed. A null BodyHtml counts as empty, so then no
						// MAPI attachment matches.
						if ((mapiMessage.BodyHtml ?? string.Empty).Contains(mapiAttachment.DisplayName))
						{
							try
							{
								string contentId = string.Empty;
								try
								{
									// A failure while reading the content-ID properties is
									// swallowed, and contentId stays empty, so the row simply
									// omits that field.
									if (mapiAttachment.Properties.ContainsKey(Aspose.Email.Mapi.MapiPropertyTag.PR_ATTACH_CONTENT_ID) ||
									    mapiAttachment.Properties.ContainsKey(Aspose.Email.Mapi.MapiPropertyTag.PR_ATTACH_CONTENT_ID_W))
									{
										// When both property tags exist, PR_ATTACH_CONTENT_ID wins
										// over the _W variant.
										contentId = mapiAttachment.Properties.ContainsKey(Aspose.Email.Mapi.MapiPropertyTag.PR_ATTACH_CONTENT_ID)
											? mapiAttachment.Properties[Aspose.Email.Mapi.MapiPropertyTag.PR_ATTACH_CONTENT_ID].GetString()
											: mapiAttachment.Properties[Aspose.Email.Mapi.MapiPropertyTag.PR_ATTACH_CONTENT_ID_W].GetString();
									}
								}
								catch
								{
								}
								// The name falls back in order: LongFileName, then DisplayName,
								// then FileName, and stays empty when all three are null.
								string fileName = string.Empty;
								if (mapiAttachment.LongFileName != null) fileName = mapiAttachment.LongFileName;
								else if (mapiAttachment.DisplayName != null) fileName = mapiAttachment.DisplayName;
								else if (mapiAttachment.FileName != null) fileName = mapiAttachment.FileName;
								// save
								string savedPath = attachmentsFolder + Embedded.StringResources.GetString(3056) + fileName;
								// Skips any attachment whose name would resolve outside
								// attachmentsFolder, for example one containing parent-directory
								// segments. The continue moves straight on to the next attachment.
								if (!IsInsideFolder(savedPath, attachmentsFolder)) continue;
								mapiAttachment.Save(savedPath);
								// A row is produced only if the save actually left a file on disk.
								// Its size is taken from that file, not from the attachment
								// object.
								if (System.IO.File.Exists(savedPath))
								{
									long fileSize = new System.IO.FileInfo(savedPath).Length;
									string rowHtml =
										Embedded.StringResources.GetString(28209) + Embedded.StringResources.GetString(23187);
									string extension = string.Empty;
									// The MAPI Extension property is preferred. Otherwise the
									// extension is the text after the last occurrence of resource
									// 24250 in the file name, and it stays empty when that
									// resource does not occur.
									if (mapiAttachment.Extension != null)
									{
										extension = mapiAttachment.Extension;
									}
									else
									{
										int dotIndex = fileName.LastIndexOf(Embedded.StringResources.GetString(24250));
										if (dotIndex != -1)
										{
											extension = fileName.Substring(dotIndex + 1);
										}
									}
									rowHtml = rowHtml + Embedded.StringResources.GetString(28288) +
									                                      Embedded.StringResources.GetString(28349) + extension + Embedded.StringResources.GetString(28349) + Embedded.StringResources.GetString(23187);
									string sizeFormat = Embedded.StringResources.GetString(28352);
									// The byte count is formatted with the format string from
									// resource 28352.
									string sizeText = fileSize.ToString(sizeFormat);
									rowHtml = rowHtml + Embedded.StringResources.GetString(28357) +
									                                      Embedded.StringResources.GetString(28349) + sizeText + Embedded.StringResources.GetString(28349) + Embedded.StringResources.GetString(23187);
									// In the fields that follow, every value is wrapped on both
									// sides by resource 28349 and ended with resource 23187. The
									// content-ID field is added only when an ID was read, so rows
									// can differ in field count.
									if (contentId.Length > 0)
									{
										rowHtml = rowHtml + Embedded.StringResources.GetString(28416) +
										                                      Embedded.StringResources.GetString(28349) + contentId + Embedded.StringResources.GetString(28349) + Embedded.StringResources.GetString(23187);
									}
									rowHtml = rowHtml + Embedded.StringResources.GetString(28463) +
									                                      Embedded.StringResources.GetString(28349) + mapiAttachment.MimeTag.ToString() + Embedded.StringResources.GetString(28349) + Embedded.StringResources.GetString(23187);
									rowHtml = rowHtml + Embedded.StringResources.GetString(28514) +
									                                      Embedded.StringResources.GetString(28349) + fileName + Embedded.StringResources.GetString(28349) + Embedded.StringResources.GetString(23187);
									string localpath = string.Empty;
									string fullPath = savedPath;
									// Strips the folderNameTextBox text plus one more character
									// from the front. For example, a 6-character folder text drops
									// the first 7 characters, leaving the path relative to that
									// folder.
									localpath = fullPath.Remove(0, folderNameTextBox.Text.ToString().Length + 1);
									// Every occurrence of resource 3056 in the relative path is
									// swapped for resource 20482. The last field is closed with
									// 28586 instead of 23187, which ends the row.
									localpath = localpath.Replace(Embedded.StringResources.GetString(3056), Embedded.StringResources.GetString(20482));
									rowHtml = rowHtml + Embedded.StringResources.GetString(28551) +
									                                      Embedded.StringResources.GetString(28349) + localpath + Embedded.StringResources.GetString(28349) + Embedded.StringResources.GetString(28586);
									// Rows are appended in attachment order. A failure inside one
									// attachment is caught per attachment, so the others are still
									// listed.
									attachmentsHtml = attachmentsHtml + rowHtml;
								}
							}
							catch
							{
							}
						}
					}
					// ===============================
					// ATTACHMENTS
					// ATTACHMENTS
					// ===============================
					foreach (Aspose.Email.Attachment attachment in mailMessage.Attachments)
					{
						try
						{
							// save
							string savedPath = attachmentsFolder + Embedded.StringResources.GetString(3056) + attachment.Name;
							// The same containment check as the MAPI loop. Here, every MailMessage
							// attachment is saved, with no filter on the body text.
							if (!IsInsideFolder(savedPath, attachmentsFolder)) continue;
							attachment.Save(savedPath);
							if (System.IO.File.Exists(savedPath))
							{
								long fileSize = new System.IO.FileInfo(savedPath).Length;
								string rowHtml =
									Embedded.StringResources.GetString(28209) + Embedded.StringResources.GetString(23187);
								string extension = string.Empty;
								// The extension always comes from the text after the last resource
								// 24250 in attachment.Name, because this attachment type has no
								// separate extension property used here.
								int dotIndex = attachment.Name.LastIndexOf(Embedded.StringResources.GetString(24250));
								if (dotIndex != -1)
								{
									extension = attachment.Name.Substring(dotIndex + 1);
								}
								rowHtml = rowHtml + Embedded.StringResources.GetString(28288) +
								                                      Embedded.StringResources.GetString(28349) + extension + Embedded.StringResources.GetString(28349) + Embedded.StringResources.GetString(23187);
								string sizeFormat = Embedded.StringResources.GetString(28352);
								string sizeText = fileSize.ToString(sizeFormat);
								rowHtml = rowHtml + Embedded.StringResources.GetString(28357) +
								                                      Embedded.StringResources.GetString(28349) + sizeText + Embedded.StringResources.GetString(28349) + Embedded.StringResources.GetString(23187);
								// These rows have no content-ID field, and the type column uses
								// the MIME media type instead of the MAPI MimeTag.
								rowHtml = rowHtml + Embedded.StringResources.GetString(28463) +
								                                      Embedded.StringResources.GetString(28349) + attachment.ContentType.MediaType.ToString() + Embedded.StringResources.GetString(28349) + Embedded.StringResources.GetString(23187);
								rowHtml = rowHtml + Embedded.StringResources.GetString(28514) +
								                                      Embedded.StringResources.GetString(28349) + attachment.Name + Embedded.StringResources.GetString(28349) + Embedded.StringResources.GetString(23187);
								string localpath = string.Empty;
								string fullPath = savedPath;
								// The relative path is built exactly as in the MAPI loop, so it
								// rests on the same folderNameTextBox prefix.
								localpath = fullPath.Remove(0, folderNameTextBox.Text.ToString().Length + 1);
								localpath = localpath.Replace(Embedded.StringResources.GetString(3056), Embedded.StringResources.GetString(20482));
								rowHtml = rowHtml + Embedded.StringResources.GetString(28551) +
								                                      Embedded.StringResources.GetString(28349) + localpath + Embedded.StringResources.GetString(28349) + Embedded.StringResources.GetString(28586);
								attachmentsHtml = attachmentsHtml + rowHtml;
							}
						}
						catch
						{
						}
					}
					// ===========================
					if (mailMessage.Attachments.Count > 0 || mapiMessage.Attachments.Count > 0)
					{
						// Closes the block with resource 28101 and inserts it just before the
						// first occurrence of marker 28629. For a non-HTML body, that marker is
						// also where the body section starts, so the attachments end up in front
						// of the body and outside the span the body step removes.
						attachmentsHtml += Embedded.StringResources.GetString(28101);
						string to = Embedded.StringResources.GetString(28629);
						int startIndex = html.IndexOf(to, 0);
						html = html.Insert(startIndex, attachmentsHtml);
					}
				}
				catch
				{
				}
				// +++++++++++++++++++++++++++++
				// BODY
				// BODY
				// +++++++++++++++++++++++++++++
				try
				{
					string sectionStart = string.Empty;
					string to = string.Empty;
					// The body type picks which marker pair frames the body. The pair 28668/28715
					// is used for HTML, and 28629/28766 for anything else.
					if (mapiMessage.BodyType == Aspose.Email.Mapi.BodyContentType.Html)
					{
						sectionStart = Embedded.StringResources.GetString(28668);
						to = Embedded.StringResources.GetString(28715);
					}
					else
					{
						sectionStart = Embedded.StringResources.GetString(28629);
						to = Embedded.StringResources.GetString(28766);
					}
					// +++ remove old +++
					// +++ remove old +++
					int startIndex = html.IndexOf(sectionStart, 0);
					// The end marker is searched only after the start, then endIndex is moved past
					// it so both markers go. For example, with the start at 100 and a 10-character
					// end marker found at 180, Remove(100, 90) deletes characters 100 to 189.
					int endIndex = html.IndexOf(to, startIndex);
					endIndex += to.Length;
					html = html.Remove(startIndex, endIndex - startIndex);
					// +++++++++++
					// ==============
					string sectionHtml = string.Empty;
					string bodyText;
					if (mapiMessage.BodyType == Aspose.Email.Mapi.BodyContentType.Html)
						bodyText = mapiMessage.BodyHtml;
					else
						bodyText = mapiMessage.Body;
					// remove iframe
					// remove iframe
					bodyText = bodyText.Replace(Embedded.StringResources.GetString(28809), Embedded.StringResources.GetString(28812));
					// After two literal replacements, the body passes through Ganss.Xss
					// HtmlSanitizer before it is placed into the page.
					bodyText = bodyText.Replace(Embedded.StringResources.GetString(28821), Embedded.StringResources.GetString(28824));
					bodyText = new Ganss.Xss.HtmlSanitizer().Sanitize(bodyText);
					sectionHtml = sectionStart + Embedded.StringResources.GetString(28164) + bodyText + to;
					// The section is rebuilt at the same index with both markers restored, so the
					// template keeps its structure for any later searches.
					html = html.Insert(startIndex, sectionHtml);
				}
				catch
				{
				}
				// +++++++++++++++++++++++++++++
				// CC ADDRESS
				// CC ADDRESS
				// +++++++++++++++++++++++++++++
				try
				{
					string sectionHtml = string.Empty;
					// CC has no placeholder to replace. When the list is empty, nothing is added
					// at all.
					if (mailMessage.CC.Count > 0)
					{
						sectionHtml = Embedded.StringResources.GetString(28833);
					}
					for (int i = 0; i < mailMessage.CC.Count; i++)
					{
						// Both the user part and the address are HTML-encoded before insertion.
						// CC, From and To all use the same row layout: 28930, the address field,
						// the user field, then 29117.
						string userName = System.Net.WebUtility.HtmlEncode(mailMessage.CC[i].User);
						string address = System.Net.WebUtility.HtmlEncode(mailMessage.CC[i].Address);
						sectionHtml += Embedded.StringResources.GetString(28930);
						sectionHtml = sectionHtml + Embedded.StringResources.GetString(29001) + Embedded.StringResources.GetString(28349) + address + Embedded.StringResources.GetString(28349) + Embedded.StringResources.GetString(23187);
						sectionHtml = sectionHtml + Embedded.StringResources.GetString(29062) + Embedded.StringResources.GetString(28349) + userName + Embedded.StringResources.GetString(28349) + Embedded.StringResources.GetString(23187);
						sectionHtml += Embedded.StringResources.GetString(29117);
					}
					if (mailMessage.CC.Count > 0) sectionHtml += Embedded.StringResources.GetString(29210);
					// The CC block goes in front of marker 29267, which is also the start marker
					// of the To section. Because of this, the later To removal starts after the CC
					// block and leaves it intact.
					if (mailMessage.CC.Count > 0 && sectionHtml.Length > 0)
					{
						string marker = Embedded.StringResources.GetString(29267);
						int startIndex = html.IndexOf(marker, 0);
						html = html.Insert(startIndex, sectionHtml);
					}
				}
				catch
				{
				}
				// +++++++++++++++++++++++++++++
				// FROM ADDRESS
				// FROM ADDRESS
				// +++++++++++++++++++++++++++++
				try
				{
					string sectionStart = Embedded.StringResources.GetString(29320);
					string to = Embedded.StringResources.GetString(29377);
					int startIndex = html.IndexOf(sectionStart, 0);
					// The From section is replaced between markers 29320 and 29377, in the same
					// way as the body.
					int endIndex = html.IndexOf(to, startIndex);
					endIndex += to.Length;
					html = html.Remove(startIndex, endIndex - startIndex);
					// +++++++++++
					// ==============
					string sectionHtml = Embedded.StringResources.GetString(29438);
					// One row per From entry. An empty From list still writes the opening 29438
					// and the closing marker.
					for (int i = 0; i < mailMessage.From.Count; i++)
					{
						string userName = System.Net.WebUtility.HtmlEncode(mailMessage.From[i].User);
						string address = System.Net.WebUtility.HtmlEncode(mailMessage.From[i].Address);
						sectionHtml += Embedded.StringResources.GetString(28930);
						sectionHtml = sectionHtml + Embedded.StringResources.GetString(29001) + Embedded.StringResources.GetString(28349) + address + Embedded.StringResources.GetString(28349) + Embedded.StringResources.GetString(23187);
						sectionHtml = sectionHtml + Embedded.StringResources.GetString(29062) + Embedded.StringResources.GetString(28349) + userName + Embedded.StringResources.GetString(28349) + Embedded.StringResources.GetString(23187);
						sectionHtml += Embedded.StringResources.GetString(29117);
					}
					// The rebuilt section ends with the same end marker it removed, but it starts
					// with 29438 instead of 29320.
					sectionHtml += Embedded.StringResources.GetString(29377);
					html = html.Insert(startIndex, sectionHtml);
				}
				catch
				{
				}
				// +++++++++++++++++++++++++++++
				// TO ADDRESS
				// TO ADDRESS
				// +++++++++++++++++++++++++++++
				try
				{
					string sectionStart = Embedded.StringResources.GetString(29267);
					string to = Embedded.StringResources.GetString(29539);
					int startIndex = html.IndexOf(sectionStart, 0);
					int endIndex = html.IndexOf(to, startIndex);
					endIndex += to.Length;
					html = html.Remove(startIndex, endIndex - startIndex);
					// +++++++++++
					// ==============
					string sectionHtml = Embedded.StringResources.GetString(29596);
					// The To section is removed from marker 29267 to 29539 and rebuilt with
					// opening 29596, one row per recipient, and 29539 again.
					for (int i = 0; i < mailMessage.To.Count; i++)
					{
						string userName = System.Net.WebUtility.HtmlEncode(mailMessage.To[i].User);
						string address = System.Net.WebUtility.HtmlEncode(mailMessage.To[i].Address);
						sectionHtml += Embedded.StringResources.GetString(28930);
						sectionHtml = sectionHtml + Embedded.StringResources.GetString(29001) + Embedded.StringResources.GetString(28349) + address + Embedded.StringResources.GetString(28349) + Embedded.StringResources.GetString(23187);
						sectionHtml = sectionHtml + Embedded.StringResources.GetString(29062) + Embedded.StringResources.GetString(28349) + userName + Embedded.StringResources.GetString(28349) + Embedded.StringResources.GetString(23187);
						sectionHtml += Embedded.StringResources.GetString(29117);
					}
					sectionHtml += Embedded.StringResources.GetString(29539);
					html = html.Insert(startIndex, sectionHtml);
				}
				catch
				{
				}
				// +++++++++++++++++++++++++++++
				// ASSUNTO NOVO
				// ASSUNTO NOVO
				// +++++++++++++++++++++++++++++
				try
				{
					string sectionStart = Embedded.StringResources.GetString(29693);
					string to = Embedded.StringResources.GetString(29738);
					int startIndex = html.IndexOf(sectionStart, 0);
					int endIndex = html.IndexOf(to, startIndex);
					endIndex += to.Length;
					html = html.Remove(startIndex, endIndex - startIndex);
					// +++++++++++
					string sectionHtml = string.Empty;
					// Only the MAPI subject is used, and it is HTML-encoded. The markers around it
					// are put back unchanged.
					sectionHtml = sectionStart + Embedded.StringResources.GetString(28164) + System.Net.WebUtility.HtmlEncode(mapiMessage.Subject) + to;
					html = html.Insert(startIndex, sectionHtml);
				}
				catch
				{
				}
				// +++++++++++++++++++++++++++++
				// DATA
				// DATA
				// +++++++++++++++++++++++++++++
				try
				{
					string sectionStart = Embedded.StringResources.GetString(29787);
					string to = Embedded.StringResources.GetString(29832);
					int startIndex = html.IndexOf(sectionStart, 0);
					int endIndex = html.IndexOf(to, startIndex);
					endIndex += to.Length;
					html = html.Remove(startIndex, endIndex - startIndex);
					// +++++++++++
					string deliveryDate = mapiMessage.DeliveryTime.Year + Embedded.StringResources.GetString(23184) +
					                                   mapiMessage.DeliveryTime.Month + Embedded.StringResources.GetString(23184) + mapiMessage.DeliveryTime.Day + Embedded.StringResources.GetString(29881) +
					                                   mapiMessage.DeliveryTime.Hour + Embedded.StringResources.GetString(29884) + mapiMessage.DeliveryTime.Minute + Embedded.StringResources.GetString(29884) +
					                                   mapiMessage.DeliveryTime.Second;
					// Date parts are joined as plain integers without padding, so month 3 and
					// minute 5 render as 3 and 5, not 03 and 05.
					string sectionHtml = string.Empty;
					sectionHtml = sectionStart + Embedded.StringResources.GetString(28164) + deliveryDate + to;
					html = html.Insert(startIndex, sectionHtml);
				}
				catch
				{
				}
				// DATA (MIME)
				// DATA (MIME)
				try
				{
					string sectionStart = Embedded.StringResources.GetString(29887);
					string to = Embedded.StringResources.GetString(29942);
					int startIndex = html.IndexOf(sectionStart, 0);
					int endIndex = html.IndexOf(to, startIndex);
					endIndex += to.Length;
					html = html.Remove(startIndex, endIndex - startIndex);
					// +++++++++++
					string deliveryDate = mapiMessage.DeliveryTime.Year + Embedded.StringResources.GetString(23184) +
					                                   mapiMessage.DeliveryTime.Month + Embedded.StringResources.GetString(23184) + mapiMessage.DeliveryTime.Day + Embedded.StringResources.GetString(29881) +
					                                   mapiMessage.DeliveryTime.Hour + Embedded.StringResources.GetString(29884) + mapiMessage.DeliveryTime.Minute + Embedded.StringResources.GetString(29884) +
					                                   mapiMessage.DeliveryTime.Second;
					// The same delivery-time text as the previous section, placed between the
					// marker pair 29887/29942.
					string sectionHtml = string.Empty;
					sectionHtml = sectionStart + Embedded.StringResources.GetString(28164) + deliveryDate + to;
					html = html.Insert(startIndex, sectionHtml);
				}
				catch
				{
				}
				// DATA (CSV)
				// DATA (CSV)
				try
				{
					string sectionStart = Embedded.StringResources.GetString(30001);
					string to = Embedded.StringResources.GetString(30048);
					int startIndex = html.IndexOf(sectionStart, 0);
					int endIndex = html.IndexOf(to, startIndex);
					endIndex += to.Length;
					html = html.Remove(startIndex, endIndex - startIndex);
					// +++++++++++
					string deliveryDate = mapiMessage.DeliveryTime.Year + Embedded.StringResources.GetString(23184) +
					                                   mapiMessage.DeliveryTime.Month + Embedded.StringResources.GetString(23184) + mapiMessage.DeliveryTime.Day + Embedded.StringResources.GetString(29881) +
					                                   mapiMessage.DeliveryTime.Hour + Embedded.StringResources.GetString(29884) + mapiMessage.DeliveryTime.Minute + Embedded.StringResources.GetString(29884) +
					                                   mapiMessage.DeliveryTime.Second;
					// A third copy of the same delivery-time text, placed between the marker pair
					// 30001/30048.
					string sectionHtml = string.Empty;
					sectionHtml = sectionStart + Embedded.StringResources.GetString(28164) + deliveryDate + to;
					html = html.Insert(startIndex, sectionHtml);
				}
				catch
				{
				}
				// COPY FNAME
				// COPY FNAME
				if (mapiMessage.BodyType == Aspose.Email.Mapi.BodyContentType.Html)
				{
					// Runs only for HTML bodies, and replaces whatever lies between 30099 and
					// 30142 with the fixed resource 30189.
					try
					{
						string sectionStart = Embedded.StringResources.GetString(30099);
						string to = Embedded.StringResources.GetString(30142);
						int startIndex = html.IndexOf(sectionStart, 0);
						int endIndex = html.IndexOf(to, startIndex);
						endIndex += to.Length;
						html = html.Remove(startIndex, endIndex - startIndex);
						// +++++++++++
						string sectionHtml = sectionStart + Embedded.StringResources.GetString(30189) + to;
						html = html.Insert(startIndex, sectionHtml);
					}
					catch
					{
					}
				}
				// ===================
				// FIM
				// FIM
				File.WriteAllBytes(outputFile, Encoding.UTF8.GetBytes(html));
			}
			catch (Exception ex)
			{
				// Exceptions from copying or reading the template, or from the final write, land
				// here. If the write fails, outputFile still holds the unfilled template copy.
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Returns true only when path resolves strictly below folder.
		/// </summary>
		private static bool IsInsideFolder(string path, string folder)
		{
			string fullPath = Path.GetFullPath(path);
			// A separator is appended after trimming any trailing ones. For example, with folder
			// C:\out\att, the root is C:\out\att\, so a sibling such as C:\out\attic\a.txt does
			// not match by prefix.
			string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
			// Case is ignored when comparing. The length test rejects the folder itself:
			// C:\out\att resolves to a path shorter than the root, while C:\out\att\..\x.txt
			// resolves to C:\out\x.txt and fails the prefix test.
			return fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase) && fullPath.Length > root.Length;
		}
	}
}
