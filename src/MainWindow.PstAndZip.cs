/*
 * Converts a list of mbox files into Outlook PST storage through Aspose.Email, then optionally
 * packs a directory into an uncompressed ZIP64 archive. ExportMboxFilesToPst works in one of two
 * modes, chosen by perFileFolderCheckBox. In one mode it creates a single PST and adds a subfolder
 * per mbox file; in the other it creates a separate PST per file. Both modes share currentPst,
 * outputPath and storeDisplayName, and both hand each file to ReadFolderStructure.
 * CreateZipArchive writes every ZIP record by hand in two passes: local headers and file data
 * first, then a central directory that points back at the offsets recorded in the first pass.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Text;
using Aspose.Email.Storage.Pst;
using System.Diagnostics;
using Embedded;

namespace DalveLia
{
	public partial class MainWindow : Form
	{
		private PersonalStorage currentPst;
		private string outputPath;
		private string lastOutputPath;
		private string storeDisplayName;

		/// <summary>
		/// Walks srcMboxFiles and srcMboxSourceDirPath in parallel by index, so the two lists must
		/// have the same order and length. When the loop ends it disposes the last open PST,
		/// reports where the output went, resets the UI and opens the output directory.
		/// </summary>
		private void ExportMboxFilesToPst()
		{			
			#region Write Final PST file Logic
			try
			{
				#region other variable declaration and intializtion
				string temp1 = string.Empty;
				string temp2 = string.Empty;
				int strLength ;
				string strPath = string.Empty;
				string strDirectoryname = string.Empty;
				string mboxparentsubdir = "";
				bool mboxparentsubdirflags = false;
				#endregion

				#region Set the source location
				// In single-PST mode the one PST is created before the loop at the path typed in
				// the text box. Each mbox file later becomes a subfolder of its root.
				if (perFileFolderCheckBox.Checked == false)
				{
					outputPath = folderNameTextBox.Text;
					lastOutputPath = outputPath;
					storeDisplayName = outputFileDialog.FileName;
					currentPst = PersonalStorage.Create(folderNameTextBox.Text.Trim(), FileFormatVersion.Unicode);
					currentPst.Store.ChangeDisplayName(storeDisplayName);
				}
				// Seeds strLength from whatever strSourceDirectory held before this run; each
				// iteration overwrites it.
				strLength = strSourceDirectory.Length;
				#endregion
				for (int jIndex = 0; jIndex < srcMboxFiles.Count; jIndex++)
				{
					try
					{
						// Cancellation is checked only between files, so a file already being read
						// runs to completion first.
						if (cancelRequested)
							break;
						try
						{
							// The source directory comes from the parallel list. Any failure here
							// is swallowed, so the previous value of strSourceDirectory stays in
							// place.
							strSourceDirectory = srcMboxSourceDirPath[jIndex].ToString();
							strLength = strSourceDirectory.Length;
							// With no stored source directory, one is derived from the file path
							// itself.
							if (srcMboxSourceDirPath[jIndex].ToString().Length == 0)
							{
								// The search starts at index 3, which skips a three-character
								// prefix such as a drive root. The source directory becomes
								// everything before the first later match of resource string 3056.
								int sep = srcMboxFiles[jIndex].ToString().IndexOf(StringResources.GetString(3056), 3);
								if (sep != -1)
								{
									string strSrcDir = srcMboxFiles[jIndex].ToString().Substring(0, sep);
									strSourceDirectory = strSrcDir;
									strLength = strSourceDirectory.Length;
								}
								else
								{
									// With no match after index 3, the first three characters of
									// the path are used as the source directory.
									strSourceDirectory = srcMboxFiles[jIndex].ToString().Substring(0, 3);
									strLength = strSourceDirectory.Length;
								}
							}
						}
						catch
						{ }
						string mboxFolder = string.Empty;
						// Takes the text after the last backslash as the folder or file name. A
						// path with no backslash leaves mboxFolder empty.
						int index = srcMboxFiles[jIndex].ToString().LastIndexOf('\\');
						if (index != -1)
						{
							mboxFolder = srcMboxFiles[jIndex].ToString().Substring(index + 1);
						}                        

						FolderInfo folderInfo = null;
						if (perFileFolderCheckBox.Checked == true)
						{
							// Per-file mode closes the PST from the previous iteration before it
							// opens the next, so only one PST is held open at a time.
							if (currentPst != null)
								currentPst.Dispose();
							// Drops the last four characters of the chosen output path, such as an
							// extension; "C:\out\Mail.pst" (14 chars) becomes "C:\out\Mail". The
							// mbox name is then joined on between resource strings 23184 and
							// 15227.
							String mboxFile = folderNameTextBox.Text.Substring(0, folderNameTextBox.Text.Length - 4);

							mboxFile = mboxFile + StringResources.GetString(23184) + mboxFolder + StringResources.GetString(15227);

							if (System.IO.File.Exists(mboxFile))
							{
								// Tries at most 100 alternative names and stops at the first one
								// that does not exist; if all exist, the last candidate built is
								// used.
								string baseFolder = mboxFolder;
								for (int i = 0; i < 100; i++)
								{
									mboxFile = folderNameTextBox.Text.Substring(0, folderNameTextBox.Text.Length - 4);
									mboxFolder = baseFolder + StringResources.GetString(23184) + i.ToString();

									mboxFile = mboxFile + StringResources.GetString(23184) + mboxFolder + StringResources.GetString(15227);
									if (!System.IO.File.Exists(mboxFile))
										break;
								}
							}
							// The display name of the new store uses the dialog file name plus the
							// final, possibly suffixed, folder name, so it matches the file name
							// that was chosen.
							String strRegValue = outputFileDialog.FileName + StringResources.GetString(23184) + mboxFolder;
							outputPath = mboxFile;
							lastOutputPath = outputPath;
							storeDisplayName = strRegValue;
							currentPst = PersonalStorage.Create(mboxFile.Trim(), FileFormatVersion.Unicode);
							currentPst.Store.ChangeDisplayName(strRegValue);
							// In per-file mode messages go straight into the root folder of the
							// new PST rather than into a subfolder.
							folderInfo = currentPst.RootFolder;
						}
						else
						{
							try
							{
								// If adding the subfolder throws, a second attempt is made with
								// the loop index appended. An exception on that retry falls to the
								// outer catch, and the file is skipped.
								folderInfo = currentPst.RootFolder.AddSubFolder(mboxFolder);
							}
							catch
							{
								mboxFolder = mboxFolder + StringResources.GetString(23184) + jIndex.ToString();
								folderInfo = currentPst.RootFolder.AddSubFolder(mboxFolder);

							}

						}
						// currentMboxFile is set to the file being processed before
						// ReadFolderStructure is called.
						currentMboxFile = srcMboxFiles[jIndex].ToString();
                       
						// The same default arguments are passed for every file; only the target
						// folder and the mbox path change between iterations.
						ReadFolderStructure(0, folderInfo, strDirectoryname,
							srcMboxFiles[jIndex].ToString(), mboxparentsubdir, null, null, null, null, mboxparentsubdirflags, "", "");
					}
					catch (Exception ex)
					{
						System.Windows.Forms.MessageBox.Show(ex.Message);
					}
				}

				// Closes the last PST in either mode so its content is released before the
				// completion message.
				if (currentPst != null)
					currentPst.Dispose();

				string strMessage = string.Empty;
				if (cancelRequested == true)
					strMessage = StringResources.GetString(23584);
				else
					strMessage = StringResources.GetString(23623);
				string temp = folderNameTextBox.Text.Trim();
				// When either option is set, the reported path drops its last four characters and
				// takes resource string 27944 as its ending instead.
				if ((appendSuffixCheckBox.Checked || perFileFolderCheckBox.Checked) == true)
				{
					temp = temp.Substring(0, temp.Length - 4);
					temp += StringResources.GetString(27944);
				}
				strMessage += StringResources.GetString(23692) + temp;
				try
				{
					// Writes the output path, then a cancel or finish entry, through
					// WriteLogForGenerate. Failures here are ignored so the completion message
					// still appears.
					strPath = StringResources.GetString(23759) + temp;
					WriteLogForGenerate(strPath);
					if (cancelRequested == true)
						WriteLogForGenerate(StringResources.GetString(23798));
					else
						WriteLogForGenerate(StringResources.GetString(23853));
				}
				catch
				{ }
				temp1 = string.Empty;

				// Keeps the directory part, including the trailing backslash: "C:\out\Mail.pst"
				// has its last backslash at 6, so Remove(7) yields "C:\out\".
				int intLastSlash = folderNameTextBox.Text.LastIndexOf('\\');
				if (intLastSlash != -1)
				{
					temp2 = folderNameTextBox.Text.Substring(0);
                    temp1 = temp2.Remove(intLastSlash + 1);
				}
				// The UI is reset before the blocking message box, so the form is restored while
				// the message is shown.
				ResetUiState();
				DialogResult result = TopMostMessageBox.Show(strMessage, appCaption);
				if (showCompletionNotice == true)
				{
					strMessage = StringResources.GetString(23938);
					TopMostMessageBox.Show(strMessage, appCaption);
				}
				string exe1 = basePath + StringResources.GetString(1480);

				// The process named by resource 24208 is started only when the file exists under
				// basePath.
				if (System.IO.File.Exists(exe1))
				{
					System.Diagnostics.Process.Start(StringResources.GetString(24208), exe1);
				}

				// temp1 stays empty when the path has no backslash, so the directory check fails
				// and nothing is opened.
				if (System.IO.Directory.Exists(temp1))
					System.Diagnostics.Process.Start(StringResources.GetString(24208), temp1);
			}
			catch (Exception ex)
			{
				// Any failure before the completion stage, including PST creation in single-PST
				// mode, shows the exception message and resets the UI.
				System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show(ex.Message);
				ResetUiState();
			}
            #endregion
        }
		#region Save files into ZIP/TEXT File
		/// <summary>
		/// Builds an uncompressed ZIP64 archive of every entry under dirPath. Each entry gets a
		/// local header and its raw bytes, then a central directory, a ZIP64 end record, a locator,
		/// and a standard end record whose counts and offsets are all 0xFF markers that point
		/// readers to the ZIP64 fields.
		/// </summary>
		private void CreateZipArchive(string dirPath, string outputfilename)
        {
            System.IO.FileStream ofilestream = null;
            try
            {
                // Holds the start offset of each local header in write order; the central
                // directory pass reads these back by position.
                System.Collections.Generic.List<long> offsetList = new System.Collections.Generic.List<long>();

                // Both passes iterate this same array, so entry order, and the match between each
                // offset and its name, depends on it not changing in between.
                string[] filesInDir = System.IO.Directory.GetFileSystemEntries(dirPath, StringResources.GetString(27959), System.IO.SearchOption.AllDirectories);    //Loading Files
                // Create the Zip file
                ofilestream = System.IO.File.Create(outputfilename);

                // Write the zip format "PK\x0304" for local file header.
                byte[] zipOnebyte = {

                            80, 75, 3, 4,//Local File Header signature
                                        45,0,//Version
                                       0,8,//Flag
                                        0,0//Compression method
                        };
                // Go through all the files in this directory                
                foreach (string sFilePath in filesInDir)
                {
                    try
                    {
                        System.IO.FileInfo fileInfo = new System.IO.FileInfo(sFilePath);
                        string sRelativePath;
                        sRelativePath = sFilePath;
                        // Removing dirPath plus one character turns "C:\data\a\b.txt" under
                        // "C:\data" into "a\b.txt" before separators are replaced.
                        sRelativePath = sRelativePath.Remove(0, dirPath.Length + 1);
                        sRelativePath = sRelativePath.Replace(StringResources.GetString(3056), StringResources.GetString(20482));
                        if ((fileInfo.Attributes & System.IO.FileAttributes.Directory) == System.IO.FileAttributes.Directory)
                        {
                            sRelativePath = sRelativePath + StringResources.GetString(20482);
                        }

                        // The offset is recorded before the header is written, because the central
                        // directory must point at the header's first byte.
                        long pos = ofilestream.Position;
                        offsetList.Add(pos);
                        // Signature, version needed, flags and stored (no compression) method, as
                        // listed in zipOnebyte.
                        ofilestream.Write(zipOnebyte, 0, 10);
                        try
                        {
                            byte[] zipTwobyte = { 35, 62, 167, 76 };    //FileTime, FileDate
                            ofilestream.Write(zipTwobyte, 0, 4);
                        }
                        catch (Exception ex)
                        {
                            System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show(ex.Message);
                        }

                        int currentFilenamelength = 0;
                        try
                        {
                            if ((fileInfo.Attributes & System.IO.FileAttributes.Directory) != System.IO.FileAttributes.Directory)
                            {
                                string filePath = sFilePath;
                                byte[] abody = System.IO.File.ReadAllBytes(filePath);
                                uint iCRC = CRC32.Compute(abody);
                                // Splits the CRC into little-endian bytes: 0x12345678 is written
                                // as 78 56 34 12.
                                byte[] crcBytes = { (byte)(iCRC & 0xff), (byte)((iCRC & 0xff00) >> 8), (byte)((iCRC & 0xff0000) >> 16), (byte)((iCRC & 0xff000000) >> 24) };
                                ofilestream.Write(crcBytes, 0, 4);
                                // The file length is kept to fill the ZIP64 size fields that
                                // follow the name.
                                currentFilenamelength = abody.Length;
                            }
                            else
                            {
                                byte[] zip4byte = { 0, 0, 0, 0 };
                                ofilestream.Write(zip4byte, 0, 4);      //no CRC for a directory
                            }
                        }
                        catch
                        {
                            ofilestream.Write(new byte[4], 0, 4);
                        }

                        // Both 32-bit sizes are set to all 0xFF, which tells readers to take the
                        // sizes from the ZIP64 extra field.
                        byte[] filewritetime = { 255, 255, 255, 255, 255, 255, 255, 255 };
                        ofilestream.Write(filewritetime, 0, 8);     //compressed and uncompressed size, given in the zip64 extra field

                        //put header info into that stream.
                        string filenameinshort = sRelativePath;

                        //written the length of filename(2 bytes)
                        uint filenamelength = (ushort)System.Text.Encoding.UTF8.GetByteCount(filenameinshort);
                        // The UTF-8 byte count is cut to 16 bits and written low byte first:
                        // "a/b.txt" is 7 bytes, so 07 00.
                        byte zipLen1 = (byte)((filenamelength & 0xff));
                        ofilestream.WriteByte(zipLen1);
                        byte zipLen2 = (byte)((filenamelength & 0xff00) >> 8);
                        ofilestream.WriteByte(zipLen2);

                        // The extra field is 20 bytes: a 4-byte header plus the 16 bytes of the
                        // two 8-byte sizes written below.
                        byte[] extralength = { 20, 0 }; ;
                        ofilestream.Write(extralength, 0, 2);
                        byte[] filename = (System.Text.Encoding.UTF8.GetBytes(filenameinshort));
                        ofilestream.Write(filename, 0, filename.Length);

                        // ZIP64 extra field tag 1, followed by its data length of 16.
                        byte[] controlcode = {1, 0, 16, 0};
                        ofilestream.Write(controlcode, 0, 4);

                        // Each size is written as four bytes of the int length followed by four
                        // zero bytes, which forms an 8-byte little-endian value.
                        byte[] sizeBytes = { (byte)((currentFilenamelength) & 0xff), (byte)((currentFilenamelength & 0xff00) >> 8), (byte)((currentFilenamelength & 0xff0000) >> 16), (byte)((currentFilenamelength & 0xff000000) >> 24) };
                        ofilestream.Write(sizeBytes, 0, 4);		//Uncompressed Size
                        byte[] zip4byte1 = { 0, 0, 0, 0 };
                        ofilestream.Write(zip4byte1, 0, 4);
                        ofilestream.Write(sizeBytes, 0, 4);		//Compressed Size
                        ofilestream.Write(zip4byte1, 0, 4);

                        // The file is read a second time here and written stored, so its bytes
                        // must not change between the CRC read and this write.
                        if ((fileInfo.Attributes & System.IO.FileAttributes.Directory) != System.IO.FileAttributes.Directory)
                        {
                            string filePath = sFilePath;
                            byte[] abody = System.IO.File.ReadAllBytes(filePath);

                            ofilestream.Write(abody, 0, abody.Length);
                        }
                    }
                    catch
                    { }
                }
                // Start of the central directory; the end records need this offset and the
                // directory's total length.
                long CentralDirStart = ofilestream.Position;

                byte[] zip6byte = { 0x50, 0x4b, 0x01, 0x02, //Start of Central directory
                                         45, 0,			//Version made by
                                         45, 0,              //Version needed
                                         0, 8,               //Flags
                                         0, 0,               //Compression method
                                        };
                // j advances only when an entry finishes without an exception, and it indexes
                // offsetList in the same order as the first pass.
                int j = 0;
                foreach (string sFilePath in filesInDir)
                {
                    try
                    {
                        System.IO.FileInfo fileInfo = new System.IO.FileInfo(sFilePath);

                        string sRelativePath;
                        sRelativePath = sFilePath;
                        sRelativePath = sRelativePath.Remove(0, dirPath.Length + 1);
                        sRelativePath = sRelativePath.Replace(StringResources.GetString(3056), StringResources.GetString(20482));
                        if ((fileInfo.Attributes & System.IO.FileAttributes.Directory) == System.IO.FileAttributes.Directory)
                            sRelativePath = sRelativePath + StringResources.GetString(20482);

                        // Central header signature, version made by, version needed, flags and
                        // method from zip6byte.
                        ofilestream.Write(zip6byte, 0, 12);

                        try
                        {
                            byte[] zipTwobyte = { 35, 62, 167, 76 };    //FileTime, FileDate

                            ofilestream.Write(zipTwobyte, 0, 4);
                        }
                        catch (Exception ex)
                        {
                            System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show(ex.Message);
                        }
                        int currentFilenamelength = 0;
                        try
                        {
                            if ((fileInfo.Attributes & System.IO.FileAttributes.Directory) != System.IO.FileAttributes.Directory)
                            {
                                string filePath = sFilePath;
                                byte[] abody = System.IO.File.ReadAllBytes(filePath);
                                uint iCRC = CRC32.Compute(abody);
                                byte[] crcBytes = { (byte)(iCRC & 0xff), (byte)((iCRC & 0xff00) >> 8), (byte)((iCRC & 0xff0000) >> 16), (byte)((iCRC & 0xff000000) >> 24) };
                                ofilestream.Write(crcBytes, 0, 4);
                                currentFilenamelength = abody.Length;
                            }
                            else
                            {
                                byte[] zero4byte = { 0, 0, 0, 0 };
                                ofilestream.Write(zero4byte, 0, 4);
                            }
                        }
                        catch
                        {
                            ofilestream.Write(new byte[4], 0, 4);
                        }
                        byte[] filewritetime = { 255, 255, 255, 255, 255, 255, 255, 255 };
                        ofilestream.Write(filewritetime, 0, 8);     //compressed and uncompressed size, given in the zip64 extra field

                        //put header info into that stream.
                        string filenameinshort = sRelativePath;
                        uint filenamelength = (ushort)System.Text.Encoding.UTF8.GetByteCount(filenameinshort);
                        byte zipLen1 = (byte)((filenamelength & 0xff));
                        ofilestream.WriteByte(zipLen1);
                        byte zipLen2 = (byte)((filenamelength & 0xff00) >> 8);
                        ofilestream.WriteByte(zipLen2);

                        // The extra field is 28 bytes: a 4-byte header plus 24 bytes for two sizes
                        // and the 8-byte header offset.
                        byte[] extralength = { 28, 0 }; ;
                        ofilestream.Write(extralength, 0, 2);
                        // These eight bytes and the next six fill the fixed fields between the
                        // extra length and the name, as the existing comments label them.
                        byte[] extrarewrite = { 0, 0, 0, 0, 0, 0, 0, 0 };   //comment length, disk number, internal and external attributes
                        ofilestream.Write(extrarewrite, 0, 8);
                        byte[] extrazip64 = { 0xed, 0x41, 255, 255, 255, 255 }; //external attributes and local header offset (zip64)
                        ofilestream.Write(extrazip64, 0, 6);
                        byte[] filename = (System.Text.Encoding.UTF8.GetBytes(filenameinshort));
                        ofilestream.Write(filename, 0, filename.Length);

                        // Tag 1 with a data length of 24, matching the three 8-byte values that
                        // follow.
                        byte[] controlcode = {1, 0, 24, 0};
                        ofilestream.Write(controlcode, 0, 4);      //control code "\1\0" and zip 64 extrafiled size "0x18 0x00" 

                        byte[] sizeBytes = { (byte)((currentFilenamelength) & 0xff), (byte)((currentFilenamelength & 0xff00) >> 8), (byte)((currentFilenamelength & 0xff0000) >> 16), (byte)((currentFilenamelength & 0xff000000) >> 24) };
                        ofilestream.Write(sizeBytes, 0, 4);		//Uncompressed Size

                        byte[] zip4byte1 = { 0, 0, 0, 0 };
                        ofilestream.Write(zip4byte1, 0, 4);

                        ofilestream.Write(sizeBytes, 0, 4);		//Compressed Size
                        ofilestream.Write(zip4byte1, 0, 4);
                        // Writes the recorded local header offset as 8 little-endian bytes:
                        // 0x0000000100000020 becomes 20 00 00 00 01 00 00 00.
                        byte[] offset = { (byte)((offsetList[j]) & 0xff), (byte)((offsetList[j] & 0xff00) >> 8), (byte)((offsetList[j] & 0xff0000) >> 16), (byte)((offsetList[j] & 0xff000000) >> 24),
                                                (byte)((offsetList[j] & 0xff00000000) >> 32), (byte)((offsetList[j] & 0xff0000000000) >> 40), (byte)((offsetList[j] & 0xff000000000000) >> 48), (byte)((offsetList[j] >> 56) & 0xff)
                                            };
                        ofilestream.Write(offset, 0, 8);
                        j++;
                    }
                    catch
                    {
                    }
                }
                // CentralEnd is where the ZIP64 end record begins, so the locator later points at
                // this position.
                long CentralEnd = ofilestream.Position;

                // The size field holds 44, the record length after the signature and the size
                // field themselves.
                byte[] endofzip = {
                                        0x50, 0x4B, 0x06, 0x06, 44, 0, 0, 0, 0, 0, 0, 0, //zip64EndRecord Signature, Size of zip64EndRecord followed by eight bytes
                                        45, 0,  //Version made by
                                        45, 0   //Version needed
                                    }; 
                try
                {
                    ofilestream.Write(endofzip, 0, endofzip.Length);
                }
                catch
                { }

                // Used as a zero source: the full 8 bytes fill the disk-number fields, and the
                // first 4 pad the 4-byte counts up to 8 bytes.
                byte[] eightzero = { 0, 0, 0, 0, 0, 0, 0, 0 };
                ofilestream.Write(eightzero, 0, 8);

                // The entry count is the number of recorded offsets. It is written twice, for this
                // disk and in total, each padded to 8 bytes.
                byte[] ZipNoOfFiles = { (byte)(offsetList.Count & 0xff), (byte)((offsetList.Count & 0xff00) >> 8), (byte)((offsetList.Count & 0xff0000) >> 16), (byte)((offsetList.Count & 0xff000000) >> 24) };
                ofilestream.Write(ZipNoOfFiles, 0, 4);
                ofilestream.Write(eightzero, 0, 4);
                ofilestream.Write(ZipNoOfFiles, 0, 4);
                ofilestream.Write(eightzero, 0, 4);
                // The central directory size is the difference between the two positions, as an
                // 8-byte little-endian value.
                byte[] CentralDirSize = { (byte)((CentralEnd - CentralDirStart) & 0xff), (byte)(((CentralEnd - CentralDirStart) & 0xff00) >> 8), (byte)(((CentralEnd - CentralDirStart) & 0xff0000) >> 16), (byte)(((CentralEnd - CentralDirStart) & 0xff000000) >> 24), (byte)(((CentralEnd - CentralDirStart) & 0xff00000000) >> 32), (byte)(((CentralEnd - CentralDirStart) & 0xff0000000000) >> 40), (byte)(((CentralEnd - CentralDirStart) & 0xff000000000000) >> 48), (byte)(((CentralEnd - CentralDirStart) >> 56) & 0xff) };
                ofilestream.Write(CentralDirSize, 0, 8);
                byte[] CentralStartOffset = { (byte)((CentralDirStart) & 0xff), (byte)(((CentralDirStart) & 0xff00) >> 8), (byte)(((CentralDirStart) & 0xff0000) >> 16), (byte)(((CentralDirStart) & 0xff000000) >> 24), 
		                                                  (byte)(((CentralDirStart) & 0xff00000000) >> 32), (byte)(((CentralDirStart) & 0xff0000000000) >> 40), (byte)(((CentralDirStart) & 0xff000000000000) >> 48), (byte)(((CentralDirStart) >> 56) & 0xff) };
                ofilestream.Write(CentralStartOffset, 0, 8);

                //"End of Zip64 central directory locator
                byte[] zip64EndRecord = { 0x50, 0x4B, 0x06, 0x07 };	                // End of central directory locator signature (zip64)
                try
                {
                    ofilestream.Write(zip64EndRecord, 0, zip64EndRecord.Length);

                }
                catch
                {
                }
                // Four zero bytes give the disk that holds the ZIP64 end record, followed by that
                // record's offset.
                ofilestream.Write(eightzero, 0, 4);
                byte[] Endoffile = { (byte)((CentralEnd) & 0xff), (byte)(((CentralEnd) & 0xff00) >> 8), (byte)(((CentralEnd) & 0xff0000) >> 16), (byte)(((CentralEnd) & 0xff000000) >> 24),
					                               (byte)(((CentralEnd) & 0xff00000000) >>32), (byte)(((CentralEnd) & 0xff0000000000) >>40), (byte)(((CentralEnd) & 0xff000000000000) >>48), (byte)(((CentralEnd) >> 56) & 0xff) };
                ofilestream.Write(Endoffile, 0, 8);
                // The total disk count is written as 1 padded to four bytes.
                ofilestream.WriteByte(0x01);    // Number of disks
                ofilestream.Write(eightzero, 0, 3);
                //end of zip64 locator

                //END OF CENTRAL DIRECTORY RECORD
                byte[] endofcentrallocator = { 0x50, 0x4B, 0x05, 0x06 };	            // End of central directory signature
                try
                {
                    ofilestream.Write(endofcentrallocator, 0, endofcentrallocator.Length);
                }
                catch
                { }


                // Sixteen 0xFF bytes fill disk numbers, entry counts, directory size and offset so
                // readers use the ZIP64 values; the final two zeros are the comment length.
                byte[] filetowrite = { 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255,
                                             0, 0 };
                try
                {
                    ofilestream.Write(filetowrite, 0, filetowrite.Length); 
                }
                catch { 
                }
                ofilestream.Close();
            }
            catch (Exception ex)
            {
                if (ofilestream != null)
                    ofilestream.Close();
                System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }
        #endregion Save files into ZIP/TEXT File
    }
}
