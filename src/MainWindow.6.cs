namespace DalveLia
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    public partial class MainWindow : Form
    {
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                if ((((this.m_MBOXOutputFormatVal == 0x13) || (this.m_MBOXOutputFormatVal == 0x15)) || ((this.m_MBOXOutputFormatVal == 0x19) || (this.m_MBOXOutputFormatVal == 0x1a))) || ((this.m_MBOXOutputFormatVal == 0x1b) || (this.m_MBOXOutputFormatVal == 0x1c)))
                {
                    if (!this.chkIMAP.Checked)
                    {
                        this.GmailOption();
                    }
                    else
                    {
                        this.IMAPOption();
                    }
                }
                else if ((this.m_MBOXOutputFormatVal == 20) || (this.m_MBOXOutputFormatVal == 0x16))
                {
                    this.Office365Option();
                }
                else if ((this.m_MBOXOutputFormatVal == 0x17) || (this.m_MBOXOutputFormatVal == 0x18))
                {
                    this.ExchangeServerOption();
                }
            }
            catch
            {
            }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            if ((this.m_MBOXOutputFormatVal != 0) && (this.m_MBOXOutputFormatVal != 14))
            {
                if (this.FolderBrowserDialog1.ShowDialog() == DialogResult.OK)
                {
                    string str = DateTime.Now.ToString(@"yyyyMMddhhmmss");
                    string path = this.FolderBrowserDialog1.SelectedPath + @"\Gmail-" + str;
                    DirectoryInfo info = Directory.CreateDirectory(path);
                    this.txtOutputPath.Text = path;
                    this.strLastErrorMsg = @"";
                }
            }
            else
            {
                if (this.m_MBOXOutputFormatVal == 0)
                {
                    string str2 = DateTime.Now.ToString(@"yyyyMMddhhmmss");
                    string str3 = @"Gmail-" + str2;
                    this.SaveFileDialog1.FileName = str3;
                    if (this.SaveFileDialog1.ShowDialog() == DialogResult.OK)
                    {
                        this.txtOutputPath.Text = this.SaveFileDialog1.FileName;
                        this.strLastErrorMsg = @"";
                        this.SaveFileDialog1.FileName = str3;
                    }
                    return;
                }
                if (this.m_MBOXOutputFormatVal == 14)
                {
                    string str4 = DateTime.Now.ToString(@"yyyyMMddhhmmss");
                    string str5 = @"Gmail-" + str4;
                    this.SaveFileDialog1.FileName = str5;
                    this.SaveFileDialog1.Filter = @"Gmail NSF Archive File (*.NSF)|*.NSF";
                    if (this.SaveFileDialog1.ShowDialog() == DialogResult.OK)
                    {
                        this.txtOutputPath.Text = this.SaveFileDialog1.FileName;
                        this.strLastErrorMsg = @"";
                    }
                }
            }
        }

        private bool CmbBoxItemList()
        {
            try
            {
                this.cmbMBox.SelectedIndex = 0;
                this.m_FileSplitVal = 0;
                this.cmbFormats.SelectedIndex = 0;
                this.cmbCloudUploadFormats.SelectedIndex = 0;
                this.m_MBOXOutputFormatVal = 0;
                this.cmbFormats.Enabled = false;
                this.userLabel.Visible = false;
                this.cmbFormats.Visible = false;
                this.txtOutputPath.Text = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                this.SaveFileDialog1.InitialDirectory = this.txtOutputPath.Text;
                this.strLastErrorMsg = @"";
                string str = DateTime.Now.ToString(@"yyyyMMddhhmmss");
                string str2 = @"Gmail-" + str;
                this.SaveFileDialog1.FileName = str2;
                this.txtOutputPath.Text = this.txtOutputPath.Text + @"\" + str2 + @".eml";
                this.chkSelectedFolderList.Visible = true;
                this.chkSelectAllFolder.Visible = true;
                this.cmbDateFilterOptions.Visible = true;
                this.chkSelectedFolderList.Enabled = true;
                this.chkSelectAllFolder.Enabled = true;
                this.cmbDateFilterOptions.Enabled = true;
                if (!this.m_OutputFormatIMAP || this.m_OutputToNSF)
                {
                    if (!this.m_OutputFormatIMAP)
                    {
                        this.eMLToolStripMenuItem.Visible = false;
                        this.tXTToolStripMenuItem.Visible = false;
                        this.hTMLToolStripMenuItem.Visible = false;
                        this.MHTMLToolStripMenuItem.Visible = false;
                        this.pDFToolStripMenuItem.Visible = false;
                        this.wordDocToolStripMenuItem.Visible = false;
                        this.excelXLSXToolStripMenuItem.Visible = false;
                        this.CSVToolStripMenuItem.Visible = false;
                        this.JSONToolStripMenuItem.Visible = false;
                        this.RTFToolStripMenuItem.Visible = false;
                        this.vCFToolStripMenuItem.Visible = false;
                        this.iCSToolStripMenuItem.Visible = false;
                        this.tIFFToolStripMenuItem.Visible = false;
                        this.sTGToolStripMenuItem.Visible = false;
                        this.OFTToolStripMenuItem.Visible = false;
                        this.WPDOCToolStripMenuItem.Visible = false;
                    }
                }
                else
                {
                    this.RTFToolStripMenuItem.Visible = false;
                    this.vCFToolStripMenuItem.Visible = false;
                    this.iCSToolStripMenuItem.Visible = false;
                    this.tIFFToolStripMenuItem.Visible = false;
                    this.sTGToolStripMenuItem.Visible = false;
                    this.OFTToolStripMenuItem.Visible = false;
                    this.WPDOCToolStripMenuItem.Visible = false;
                }
                this.cmbDateFilterOptions.SelectedIndex = 0;
            }
            catch
            {
            }
            return true;
        }

        private string CreatePDFFileName(Aspose.Email.Mapi.MapiMessage objMessage, Aspose.Email.MailMessage objMailMessage, int imessagenumcount)
        {
            string str = string.Empty;
            string str2 = string.Empty;
            string str3 = string.Empty;
            string str4 = string.Empty;
            string str5 = string.Empty;
            string str6 = string.Empty;
            string str7 = string.Empty;
            string str8 = string.Empty;
            string str9 = string.Empty;
            try
            {
                if (objMailMessage.Subject.ToString().Length > 0)
                {
                    str3 = objMailMessage.Subject.ToString();
                    string str10 = str3.Trim();
                    str3 = str3.Replace(':', '_');
                    str3 = str3.Replace('*', '_');
                    str3 = str3.Replace('?', '_');
                    str3 = str3.Replace('>', '_');
                    str3 = str3.Replace('<', '_');
                    str3 = str3.Replace('|', '_');
                    str3 = str3.Replace('"', '_');
                    str3 = str3.Replace('\\', '_');
                    str3 = str3.Replace('/', '_');
                    str3 = str3.Replace('\t', '_');
                    str3 = str3.Replace('\n', '_');
                }
            }
            catch
            {
            }
            try
            {
                if (((object)objMailMessage.From).ToString().Length > 0)
                {
                    str5 = ((object)objMailMessage.From).ToString();
                    str5.Trim();
                    str5 = str5.Replace(':', '_');
                    str5 = str5.Replace('*', '_');
                    str5 = str5.Replace('?', '_');
                    str5 = str5.Replace('>', '_');
                    str5 = str5.Replace('<', '_');
                    str5 = str5.Replace('|', '_');
                    str5 = str5.Replace('"', '_');
                    str5 = str5.Replace('\\', '_');
                    str5 = str5.Replace('/', '_');
                    str5 = str5.Replace('\t', '_');
                    str5 = str5.Replace('\n', '_');
                }
            }
            catch
            {
            }
            try
            {
                str7 = objMessage.DeliveryTime.Day.ToString();
                str8 = objMessage.DeliveryTime.Month.ToString();
                str9 = objMessage.DeliveryTime.Year.ToString();
                str2 = objMessage.DeliveryTime.Hour.ToString();
                str4 = objMessage.DeliveryTime.Minute.ToString();
                str6 = objMessage.DeliveryTime.Second.ToString();
            }
            catch
            {
                str7 = objMailMessage.Date.Day.ToString();
                str8 = objMailMessage.Date.Month.ToString();
                str9 = objMailMessage.Date.Year.ToString();
                str2 = objMailMessage.Date.Hour.ToString();
                str4 = objMailMessage.Date.Minute.ToString();
                str6 = objMailMessage.Date.Second.ToString();
            }
            if (this.m_FileSplitVal == 0)
            {
                str = str3 + '_' + str7 + '_' + str8 + '_' + str9;
            }
            else if (this.m_FileSplitVal == 1)
            {
                str = str5 + '_' + str3 + '_' + str9 + '_' + str8 + '_' + str7;
            }
            else if (this.m_FileSplitVal == 2)
            {
                str = str5 + '_' + str3 + '_' + str7 + '_' + str8 + '_' + str9;
            }
            else if (this.m_FileSplitVal == 3)
            {
                str = str7 + '_' + str8 + '_' + str9 + '_' + str5 + '_' + str3;
            }
            else if (this.m_FileSplitVal == 4)
            {
                str = str9 + '_' + str8 + '_' + str7 + '_' + str2 + '_' + str4 + '_' + str6 + '_' + str5 + '_' + str3;
            }
            else if (this.m_FileSplitVal == 5)
            {
                str = str9 + '_' + str8 + '_' + str7 + '_' + str2 + str4;
            }
            else if (this.m_FileSplitVal == 6)
            {
                str = str5 + '_' + str9 + '_' + str8 + '_' + str7 + '_' + str2 + str4;
            }
            else if (this.m_FileSplitVal == 7)
            {
                str = str8 + '_' + str7 + '_' + str9 + '_' + str3 + '_' + str5;
            }
            else if (this.m_FileSplitVal == 8)
            {
                str = str9 + '_' + str8 + '_' + str7 + '_' + str5 + '_' + str3;
            }
            else if (this.m_FileSplitVal == 9)
            {
                str = imessagenumcount.ToString();
            }
            return str;
        }

        private void CreateSingleUploadFile()
        {
            try
            {
                int length = this.strSourceDirectory.Length;
                string txt = string.Empty;
                int num2 = 0;
                while (num2 < this.srcMboxFiles.Count)
                {
                    try
                    {
                        if (this.m_OutputFormatPDF)
                        {
                            break;
                        }
                        try
                        {
                            this.strSourceDirectory = this.srcMboxSourceDirPath[num2].ToString();

                            length = this.strSourceDirectory.Length;

                            if ((this.strSourceDirectory.Length == 0))
                            {
                                int num3 = this.srcMboxFiles[num2].ToString().IndexOf(@"\", 3);
                                if ((num3 != -1))
                                {
                                    string str2 = this.srcMboxFiles[num2].ToString().Substring(0, num3);
                                    this.strSourceDirectory = str2;
                                    length = this.strSourceDirectory.Length;
                                }
                                else
                                {
                                    this.strSourceDirectory = this.srcMboxFiles[num2].ToString().Substring(0, 3);
                                    length = this.strSourceDirectory.Length;
                                }
                            }
                        }
                        catch
                        {
                        }

                        string dirPath = string.Empty;
                        int num = this.srcMboxFiles[num2].ToString().LastIndexOf('\\');
                        if ((num != -1))
                        {
                            dirPath = this.srcMboxFiles[num2].ToString().Substring(num + 1);
                        }

                        string path = string.Empty;
                        path = this.txtOutputPath.Text + @"\" + dirPath;
                        DirectoryInfo info = Directory.CreateDirectory(path);

                        ReadFolderStructure(9, null, path, this.srcMboxFiles[num2].ToString(), "", null, null, null, null, false, "", "");
                        try
                        {
                            this.UpdateHostStatus(-1);
                            var archiveFile = new Chilkat.Tar();

                            bool success = archiveFile.UnlockComponent("YOUR-CHILKAT-UNLOCK-CODE");
                            if ((success))
                            {
                                archiveFile.WriteFormat = "compressionLevel=7";

                                success = archiveFile.AddDirRoot(path);
                                if ((success))
                                {
                                    int num5 = dirPath.LastIndexOf('.');
                                    if (num5 != -1)
                                        dirPath = dirPath.Remove(num5, dirPath.Length - num5);

                                    string strTarDirectory = this.txtOutputPath.Text + @"\" + dirPath + @".tgz";

                                    success = archiveFile.WriteTarGz(strTarDirectory);
                                    if ((success))
                                    {
                                        this.UpdateHostStatus(-2);
                                        try
                                        {
                                            Directory.Delete(path, true);
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex2)
                        {
                            DialogResult result = MessageBox.Show("Please install 'Microsoft Redistributable: Visual C++ 2012 Update 4' to get above feature");
                            Process process = Process.Start(new ProcessStartInfo("https://www.microsoft.com/en-US/download/details.aspx?id=30679"));
                        }
                    }
                    catch
                    {
                    }
                    num2++;
                }
                string msg;
                if (this.m_OutputFormatPDF)
                {
                    msg = @"Conversion is completed.";
                }
                else
                {
                    msg = @"Conversion is completed.";
                }
                msg +=
                    "\n\nPress 'OK' button to open destination folder." + this.txtOutputPath.Text.Trim();

                string path2 = this.txtOutputPath.Text;

                int index = path2.LastIndexOf('\\');
                if ((index != -1))
                {
                    path2 = path2.Substring(0, index);
                }
                try
                {
                    string textB = @"Summary Log is generated at " + path2;
                    this.InsertLog(textB);
                    if (this.m_OutputFormatPDF)
                    {
                        this.InsertLog(@"Archiving is still in progress. Please do not cancel.");
                    }
                    else
                    {
                        this.InsertLog(@"Archiving is done. Please verify output at given paths.");
                    }
                }
                catch
                {
                }
                this.ShowElasped();
                DialogResult result2 = TopMostMessageBox.Show(msg, this.strProductName);
                if ((this.m_OutputFormatExchange))
                {
                    msg = @"Your Gmail messages have been migrated to NSF format and migrated to an NSF file in the specified location. Cleanup and compacting of the file (to reduce file size) will be performed in the background and may take a minute or two to complete.";
                    DialogResult result3 = TopMostMessageBox.Show(msg, this.strProductName);
                }
                string str8 = this.strLastOutputDirPath + @"C:\start.cmd";
                if (System.IO.File.Exists(str8))
                {
                    Process.Start(@"C:\start.cmd", str8);
                }
                if (System.IO.Directory.Exists(path2))
                {
                    Process.Start(@"C:\start.cmd", path2);
                }
            }
            catch (Exception exception)
            {
                DialogResult result4 = MessageBox.Show(exception.Message);
            }
        }
    }
}
