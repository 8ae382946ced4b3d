/*
 * Drives the wizard's final pages: the start button checks the wizard step, then either asks
 * whether to cancel a running export or writes a run header to the log and launches the export
 * that exportMode selects. Most modes run on a dedicated Thread chosen from a long mode-to-method
 * chain, while modes 19 to 28 go through connectWorker instead. The thread, cancelRequested and
 * the start button's caption are shared state: once an export starts, the caption changes and the
 * same button becomes the cancel prompt. The pause button suspends that thread around a dialog, or
 * steps the wizard back when no thread exists.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.ComponentModel;
using System.Diagnostics;
using Aspose.Email.Clients.Exchange.WebService;
using Embedded;
namespace DalveLia    
{
	public partial class MainWindow : Form {
		
		/// <summary>
		/// Selects both the log line written at start (0 to 28) and the work method; values outside
		/// the handled ranges log nothing and start no thread.
		/// </summary>
		private int exportMode;
		/// <summary>
		/// Only assigned when a mode matches, and never cleared here, so a later click can still
		/// see the thread from an earlier run.
		/// </summary>
		private Thread exportThread;
		private TreeNode rootNode;
		private TabControl mainTabs;
		private Button startButton;
		private BackgroundWorker connectWorker;
		private ComboBox folderPicker;
		private Label formatLabel;
		private TextBox emailTextBox;
		private TextBox accountBox;
		private Button browseButton;
		private ComboBox formatPicker;
		private TextBox folderNameTextBox;
		private ProgressBar progressBar;
		private TextBox sourceNameBox;
		private TreeView folderTree;
		private string outputFilePath;
		/// <summary>
		/// Must be true for mode 17 to proceed; otherwise a warning is shown and no thread is
		/// created.
		/// </summary>
		private bool folderFound;
		private string accountFolderPath;
		/// <summary>
		/// Only filled for mode 15, as the output folder text plus a separator, a timestamp and a
		/// suffix.
		/// </summary>
		private string timestampedPath;
		private string currentFolderName;
		private string exportFormat;
		/// <summary>
		/// Zero-based wizard step: currentStep 3 is the fourth page, where an empty folder tree
		/// blocks progress, and 4 or more means the export page.
		/// </summary>
		private int currentStep;
		
		
		private void HandleStartClick(object sender, EventArgs e)
		{
            string Message;
			DialogResult dialogResult; 
            // With currentStep 3 the sum is 4, so an empty folderTree keeps the user on this page
            // with a warning.
            if ((currentStep+1 == 4) && (folderTree != null) && (folderTree.Nodes.Count==0))
            {


                mainTabs.SelectedTab.Text = StringResources.GetString(1267);
                Message = StringResources.GetString(1296);
                dialogResult = MessageBox.Show(Message, appCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);               
                return;
            }

           
            // Everything below runs only on the fifth page or later; clicks on earlier pages do
            // nothing here.
            if (currentStep+1 >= 5)
            {
                try
                {
                  
                	// After an export starts, the caption is set to this same string, so a second
                	// click lands here as a cancel request rather than a new start.
                	if (startButton.Text == StringResources.GetString(1371) )
					{	                
						// Suspending keeps the worker still while the modal question is open; it
						// is resumed right after, whichever answer is given.
						if(exportThread != null && exportThread.IsAlive)
							exportThread.Suspend();
						Message = StringResources.GetString(1380);
						dialogResult = MessageBox.Show(Message, appCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
						
						if(dialogResult == DialogResult.Yes)
							cancelRequested = true;
						else
							cancelRequested = false;
						
						if(exportThread != null && exportThread.IsAlive)
							exportThread.Resume();
					}
					else
					{
						currentFolderName = string.Empty;
						exportThread = null;
						// One progress step per source file; for example 12 files give a maximum
						// of 12.
						progressBar.Maximum = srcMboxFiles.Count;
						if (srcMboxFiles.Count == 0)
						{
							Message = StringResources.GetString(1443);
							dialogResult = MessageBox.Show(Message, appCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							return;
						}
						try
						{  
					     	// When the log path already exists, two blank lines are written first
					     	// to set this run apart from the previous one.
					     	string existsFilePath = this.basePath + StringResources.GetString(1480);
					        if(File.Exists(existsFilePath))
							{
								WriteLogForGenerate("");
								WriteLogForGenerate("");
							}
					        DateTime current = DateTime.Now;
					     	string date = current.ToString(StringResources.GetString(1509));
					        string line1 = StringResources.GetString(1542) + date;
					        // The header is a separator, a line with the formatted current time,
					        // and a second separator, followed by one line naming the mode.
					        WriteLogForGenerate(StringResources.GetString(1583));
					        WriteLogForGenerate(line1);
					        WriteLogForGenerate(StringResources.GetString(1583));
						
					        if(exportMode == 0)
					        	WriteLogForGenerate(StringResources.GetString(1741) ); 
					        else if(exportMode == 1)
					        	WriteLogForGenerate(StringResources.GetString(1776) );					   
					        else if(exportMode == 2)
					        	WriteLogForGenerate(StringResources.GetString(1811) );
					        else if(exportMode == 3)
					        	WriteLogForGenerate(StringResources.GetString(1846) );
					        else if(exportMode == 4)
					        	WriteLogForGenerate(StringResources.GetString(1883) );
					        else if(exportMode == 5)
					        	WriteLogForGenerate(StringResources.GetString(1918) );
					        else if(exportMode == 6)
					        	WriteLogForGenerate(StringResources.GetString(1955) );
					        else if(exportMode == 7)
					        	WriteLogForGenerate(StringResources.GetString(1992) );
					        else if(exportMode == 8)
					        	WriteLogForGenerate(StringResources.GetString(2027) ); 
					        else if(exportMode == 9)
					          	WriteLogForGenerate(StringResources.GetString(2062) );
					        else if(exportMode == 10)
					           	WriteLogForGenerate(StringResources.GetString(2097) );
					        else if(exportMode == 11)
					           	WriteLogForGenerate(StringResources.GetString(2132) );
					        else if(exportMode == 12)
					           	WriteLogForGenerate(StringResources.GetString(2195) );
					        else if(exportMode == 13)
					           	WriteLogForGenerate(StringResources.GetString(2230) );
					        else if(exportMode == 14)
					          	WriteLogForGenerate(StringResources.GetString(2265) );
					        else if(exportMode == 15)
					        	WriteLogForGenerate(StringResources.GetString(2316) );
					        else if(exportMode == 16)
					            WriteLogForGenerate(StringResources.GetString(2357) );
					        else if(exportMode == 17)
					            WriteLogForGenerate(StringResources.GetString(2400) );
					        else if(exportMode == 18)
					            WriteLogForGenerate(StringResources.GetString(2451) );
					        else if(exportMode == 19)
					            WriteLogForGenerate(StringResources.GetString(2522) );
					        else if(exportMode == 20)
					            WriteLogForGenerate(StringResources.GetString(2561) );
					        else if(exportMode == 21)
					            WriteLogForGenerate(StringResources.GetString(2612) );
					        else if(exportMode == 22)
					             WriteLogForGenerate(StringResources.GetString(2651));
					        else if(exportMode == 23)
					             WriteLogForGenerate(StringResources.GetString(2700));
					        else if(exportMode == 24)
					             WriteLogForGenerate(StringResources.GetString(2759));
					        else if(exportMode == 25)
					             WriteLogForGenerate(StringResources.GetString(2832));
					        else if(exportMode == 26)
					             WriteLogForGenerate(StringResources.GetString(2875));
					        else if(exportMode == 27)
					             WriteLogForGenerate(StringResources.GetString(2922));
					        else if(exportMode == 28)
					             WriteLogForGenerate(StringResources.GetString(2981));

						}
						catch{}

						// Called once with -1 before any work is dispatched; logging failures
						// above are swallowed so they never block this point.
						UpdateProgress(-1);
						exportTimeWatch.Restart();



						// These modes need no output folder text: they replace it with a timestamp
						// and start connectWorker instead of a Thread.
						if ( (exportMode == 19) || (exportMode == 20) ||
								  (exportMode == 21) || (exportMode == 22) ||
								  (exportMode == 23) || (exportMode == 24) ||
								  (exportMode == 25) || (exportMode == 26) ||
								  (exportMode == 27) || (exportMode == 28) )
						
						{		
							DateTime current = DateTime.Now;
						    string date = current.ToString(StringResources.GetString(1509));
							folderNameTextBox.Text = date;
							startButton.Text = StringResources.GetString(1371);
							emailTextBox.Enabled=false;
							accountBox.Enabled=false;
							// Client is cleared before each connect attempt, and both input boxes
							// are locked and trimmed so the worker reads fixed values.
							Client = null;
							try
							{
								emailTextBox.Text=emailTextBox.Text.Trim();
								accountBox.Text=accountBox.Text.Trim();
							}
							catch{}

							// RunWorkerAsync throws InvalidOperationException if the worker is
							// still busy; the outer catch then shows the exception text.
							connectWorker.RunWorkerAsync();
						}

						else if (folderNameTextBox.Text.Trim() != string.Empty)
						{
							// exportFormat is compared with two resource strings; if it matches
							// neither, no thread is created and the click has no further effect.
							if(exportFormat == StringResources.GetString(3018))
							{
								// Mode 17 is excluded because it builds its own output folder
								// under accountFolderPath further down.
								if(false==System.IO.Directory.Exists(folderNameTextBox.Text) && (exportMode != 17) )
						        {
									DirectoryInfo dirCreator = System.IO.Directory.CreateDirectory(folderNameTextBox.Text);
						        }
						      
						    	if(exportMode == 2 || exportMode == 3)
								{
						    		exportThread = new Thread(new ThreadStart(ConvertMboxEmlFiles));
						    	}		 
						    	else	
						            if(exportMode == 1 )
						        {
						            	exportThread = new Thread(new ThreadStart(DoWorkFor64PST));
						        }
						        else if(exportMode == 4)
						        {
						        	exportThread = new Thread(new ThreadStart(ConvertMboxDocFiles));       
						        }
						        else if(exportMode == 5)
								{
						        	exportThread = new Thread(new ThreadStart(ConvertMboxLabelMboxFiles));
						        }
						        else if(exportMode == 6 || exportMode == 7)
								{
						        	exportThread = new Thread(new ThreadStart(ConvertMboxHtmlFiles));
						    	}		   
						        else if(exportMode == 8)
						    	{
						    		exportThread = new Thread(new ThreadStart(ExportToNotesDatabaseUsingLotus));
						        }		    	
						        else if(exportMode == 9)
						        {
						    		exportThread = new Thread(new ThreadStart(CreateSingleUploadFile));
						        }
						        else if(exportMode == 10)
						        {
						        	exportThread = new Thread(new ThreadStart(ConvertMboxRtfFiles));
						        }	
						        if(exportMode == 11 )
						        {
						           exportThread = new Thread(new ThreadStart(ConvertMboxEmlFiles));
						        }
						        else if(exportMode == 12)
						        {
						        	exportThread = new Thread(new ThreadStart(ConvertMboxVCFFiles));
						        }
						        else if(exportMode == 13)
						        {
						    		exportThread = new Thread(new ThreadStart(ExportToNotesDatabaseUsingLotus));
						        }
						        else if(exportMode == 15)
						        {
						        	// The timestamp uses a different format resource from the log
						        	// header and only feeds timestampedPath; the folder text box
						        	// itself gets a fixed suffix, and that directory is created
						        	// before the thread starts.
						        	DateTime current = DateTime.Now;
						        	string date = current.ToString(StringResources.GetString(3035));
									timestampedPath = folderNameTextBox.Text;
									timestampedPath = timestampedPath + StringResources.GetString(3056) + date + StringResources.GetString(3059);
									folderNameTextBox.Text = folderNameTextBox.Text + StringResources.GetString(3068);
									DirectoryInfo dirCreator = System.IO.Directory.CreateDirectory(folderNameTextBox.Text);
						        	exportThread = new Thread(new ThreadStart(DoWorkForFromPSTToIMAP));
						        }
						        else if(exportMode == 16)
						        {
						        	exportThread = new Thread(new ThreadStart(ConvertMboxPSTFiles));
						        }
						        else if(exportMode == 17)
						        {
						        	// The format picker is hidden even when the check below
						        	// returns early, but the start caption is left unchanged in
						        	// that case.
						        	formatLabel.Visible = false;
						        	folderPicker.Visible = false;
						        	folderPicker.Enabled = false;
						        	if(!folderFound)
						        	{
						        		Message = StringResources.GetString(3083);
						        		dialogResult = MessageBox.Show(Message, appCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						        		return;
						        	}
						        	// Failure to create the account folder is ignored here;
						        	// File.Create just below then throws, and the outer catch
						        	// reports it.
						        	if(!System.IO.Directory.Exists(accountFolderPath))
									{
										try
										{
							        		System.IO.DirectoryInfo di = System.IO.Directory.CreateDirectory(accountFolderPath);
										}
										catch{}
						        	}
						        	DateTime current = DateTime.Now;
						        	string date = current.ToString(StringResources.GetString(1509));
									// A file and a directory are both created under the account
									// folder with the same timestamped name, the directory
									// differing only by an added suffix; the directory becomes the
									// output folder shown in the text box.
									outputFilePath = accountFolderPath+StringResources.GetString(3056) + StringResources.GetString(3271)+date;
									File.Create(outputFilePath).Close();
									outputFilePath = accountFolderPath+StringResources.GetString(3056) + StringResources.GetString(3271)+date+StringResources.GetString(3290);
									System.IO.Directory.CreateDirectory(outputFilePath);
						        	folderNameTextBox.Text = outputFilePath;
                                    exportThread = new Thread(new ThreadStart(ConvertMboxCsvFiles));
                                }
                                else if(exportMode == 18)
                                {
                                    exportThread = new Thread(new ThreadStart(ConvertMboxPDFFiles));
                                }
						   
								// The controls are locked only when some mode produced a thread,
								// so an unmatched mode leaves the page editable.
								if(exportThread != null)
								{							
						    		startButton.Text = StringResources.GetString(1371);
						    		browseButton.Enabled = false;
						    		formatLabel.Visible = false;
						    		folderPicker.Visible = false;
						    		folderPicker.Enabled = false;
						    		formatPicker.Enabled = false;
								}
								
								
								if(exportThread != null)
									exportThread.Start();
							}
							else if(exportFormat == StringResources.GetString(3299))
							{							
								// In this format branch only modes 0 and 14 start work, and no
								// output folder is created beforehand.
								if(exportMode == 0 )
							    	exportThread = new Thread(new ThreadStart(ExportMboxFilesToPst));
						        else if(exportMode == 14)
						    		exportThread = new Thread(new ThreadStart(ExportMboxFilesToPst));
						        
						        if(exportThread != null)
								{							
						        	startButton.Text = StringResources.GetString(1371);						        
						        	formatLabel.Visible = false;
						        	folderPicker.Visible = false;
						        	folderPicker.Enabled = false;
						       	 	formatPicker.Enabled = false;
								}
								
								
								if(exportThread != null)
									exportThread.Start();
							}
						}
						else
						{
							// Reached when a non-connect mode has a blank output folder; the UI is
							// reset before the warning is shown.
							ResetUiState();
							Message = StringResources.GetString(3312);
							dialogResult = MessageBox.Show(Message, appCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							return;
						}
					}
                    
                }
                catch (Exception ex)
                {
                    // Any failure while starting is shown with its full exception text instead of
                    // stopping the form.
                    MessageBox.Show(ex.ToString());
                }
            }
	    }

		/// <summary>
		/// Does two separate things: it holds a running export while a message is shown, or, before
		/// any export thread exists, offers to go back one wizard page.
		/// </summary>
		private void HandlePauseClick(object sender, EventArgs e)
		{
            string Message;
			DialogResult dialogResult; 

			if(exportThread != null)
			{
				// IsAlive is checked because Suspend and Resume throw ThreadStateException on a
				// thread that has not started or has already ended.
				if(exportThread != null && exportThread.IsAlive)
					exportThread.Suspend();
				
				Message = StringResources.GetString(3365);
				dialogResult = MessageBox.Show(Message, appCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				
				if(exportThread != null && exportThread.IsAlive)
					exportThread.Resume();
			}
			else
			{		
				Message = StringResources.GetString(3547);
                dialogResult = MessageBox.Show(Message, appCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

				if(dialogResult == DialogResult.Yes)
				{
					// Going back only lowers the step counter and redraws the matching tab; no
					// state set on later pages is undone.
					currentStep--;
					ChangeTab(currentStep); //Method for display appropriate view oftab
				}
			}
		}

		
		private void OpenHelpLink(object sender, EventArgs e)
		{
			// The resource string goes to the shell, because UseShellExecute defaults to true in
			// .NET Framework, so its associated program opens it.
			ProcessStartInfo pStartInfo=new ProcessStartInfo(StringResources.GetString(3642));
			System.Diagnostics.Process pProcess=System.Diagnostics.Process.Start(pStartInfo);
		}

		private void WriteLogForGenerate(string strLine)
		{
			try
			{
				File.AppendAllText(this.basePath + StringResources.GetString(1480), strLine + Environment.NewLine);
			}
			catch{}
		}

		private void DoWorkFor64PST()
		{
			ReadEachSourceFile(1);
		}

		private void DoWorkForFromPSTToIMAP()
		{
			ReadEachSourceFile(5);
		}

		private void ReadEachSourceFile(int iSavingType)
		{
			for(int i = 0; i < srcMboxFiles.Count; i++)
			{
				if(cancelRequested)
					break;
				try
				{
					string strMBoxFileName = srcMboxFiles[i].ToString().Substring(srcMboxFiles[i].ToString().LastIndexOf('\\') + 1);
					string strMBoxDirPath = folderNameTextBox.Text + "\\" + strMBoxFileName;
					System.IO.Directory.CreateDirectory(strMBoxDirPath);
					ReadFolderStructure(iSavingType, null, strMBoxDirPath, srcMboxFiles[i].ToString(), "", null, null, null, null, false, "", "");
				}
				catch{}
			}
			ResetUiState();
		}

		/// <summary>
		/// Builds a root node named after the machine with one child for the source name, whose Tag
		/// also carries that name; the child gets a single placeholder node.
		/// </summary>
		private void BuildSourceTree()
		{
            rootNode = new TreeNode(Environment.MachineName, 0, 0);
            TreeNode subFolder;
			TreeNode p = new TreeNode (sourceNameBox.Text,2,2);
			p.Tag = sourceNameBox.Text;
			subFolder = p;
			subFolder.Text = sourceNameBox.Text;
			TreeNode msgNode = subFolder.Nodes.Add (StringResources.GetString(3778));
			
			int rootIndex = rootNode.Nodes.Add(subFolder);
            // Invoke runs PopulateTree on the UI thread and blocks until it returns, so this
            // method can be called from a worker thread.
            this.Invoke(new MethodInvoker(PopulateTree));
		}

		
	}
}
