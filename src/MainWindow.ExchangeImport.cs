/*
 * Runs the import of a list of mailbox archive files into an Exchange mailbox through an EWS
 * client, one file at a time. For each file it works out a source root and builds a target folder
 * name from the text box plus the file name. It then either uses the mailbox already loaded, or
 * matches the file's first subfolder against a key list and impersonates that user's mailbox. Next
 * it creates, reuses or takes the root folder, and hands the file with that folder to
 * ReadFolderStructure. Shared fields carry the current file, folder and mailbox between steps, so
 * the lists and mailbox info must be filled before an import starts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Aspose.Email.Clients.Exchange;
using Aspose.Email.Clients.Exchange.WebService;


namespace DalveLia
{
 
   
  public partial class MainWindow : Form
  {
    /// <summary>
    /// Selects the label set in LoadLocalizedLabels; values 0 to 4 are handled, and any other value
    /// leaves the caller's strings unchanged.
    /// </summary>
    private int  LabelSetIndex = 0;
    private string currentMboxFile = string.Empty;
    private string currentFileName = string.Empty;
    private string targetFolderName = string.Empty;
    /// <summary>
    /// Mailbox whose root holds the target folders. When confirmCheckBox is unchecked it is used as
    /// set before the import; otherwise each file replaces it with the impersonated user's mailbox.
    /// </summary>
    private Aspose.Email.Clients.Exchange.ExchangeMailboxInfo mailboxInfo;
    /// <summary>
    /// Target folder for the current file. It keeps the previous file's value when the per-user
    /// folder step fails, since that failure is swallowed.
    /// </summary>
    private Aspose.Email.Clients.Exchange.ExchangeFolderInfo folderInfo = null;    
 
    /// <summary>
    /// Checked before each file; once set, the loop stops and the completion message speaks of
    /// folder structures instead of message boxes.
    /// </summary>
    private bool cancelRequested = false;
    private bool showCompletionNotice = false;

    private CheckBox existingFolderCheckBox;
    private CheckBox confirmCheckBox;
    private string basePath = string.Empty;
    /// <summary>
    /// Parallel to mailboxAddresses by index: key k maps to address k, so both lists must keep the
    /// same length and order.
    /// </summary>
    private List<string> mailboxNameKeys = new List<string>();
    private List<string> mailboxAddresses = new List<string>();

    private string appCaption = string.Empty;

        
    /// <summary>
    /// Imports every file in srcMboxFiles in order. strSourceDirectory must be non-null on entry,
    /// as its length is read before the loop. An exception while processing a file shows its
    /// message, resets the UI and returns, so the remaining files and the completion message are
    /// skipped.
    /// </summary>
    private void StartImport()
    {
     try
     {
     int iPos = strSourceDirectory.Length;

     string s = string.Empty;
 
     for (int i = 0; i < srcMboxFiles.Count; i++)
     {
      
      try
      {        
       strSourceDirectory = srcMboxSourceDirPath[i].ToString();

       iPos = strSourceDirectory.Length;

       if (strSourceDirectory.Length ==0)
       {
         int iPos2 = srcMboxFiles[i].ToString().IndexOf(@"\", 3);

         if(iPos2 != -1)
         {
          string strTest2 = srcMboxFiles[i].ToString().Substring(0,iPos2);
          
          strSourceDirectory = strTest2;
          iPos = strSourceDirectory.Length;

         }
         else
         {
          strSourceDirectory = srcMboxFiles[i].ToString().Substring(0,3);
          iPos = strSourceDirectory.Length;
         }
       }
      }
      catch
      {
      }

      try
      {        
       if(cancelRequested)
        break;
 
       string sProcess = string.Empty;

       // A path without a backslash leaves sProcess empty and currentFileName at the previous
       // file's name.
       int iProccess = srcMboxFiles[i].ToString().LastIndexOf('\\');
           
       if( iProccess !=-1)
       {
        sProcess = srcMboxFiles[i].ToString().Substring(iProccess + 1);
        currentFileName = sProcess;
       }

       // For text box "Import" and file a.mbox the folder name is "Import -> a.mbox".
       string sTmpFolderName = folderNameTextBox.Text.ToString() + @" -> " + sProcess;
       targetFolderName = sTmpFolderName;

       // Unchecked means all files go to the mailbox already in mailboxInfo: either its root
       // folder itself, or a new folder under it created without checking whether one of that name
       // exists.
       if(!confirmCheckBox.Checked)
       {
        if (existingFolderCheckBox.Checked)
         folderInfo = Client.GetFolderInfo(mailboxInfo.RootUri);
        else
         folderInfo = Client.CreateFolder(mailboxInfo.RootUri, sTmpFolderName);
       }
       else
       {
        try
        {
        string strAliasMailbox = string.Empty;
        string strFilePath = srcMboxFiles[i].ToString();
        strFilePath = strFilePath.Substring(strSourceDirectory.TrimEnd('\\').Length + 1);
 
        int ix1 = strFilePath.IndexOf('\\');
 
 
           if (ix1 != -1)
            strFilePath = strFilePath.Substring(0, ix1);
 
 
           // Takes the first key where the segment starts with the key or the key starts with the
           // segment, ignoring case, so user1 matches key "user" as well as "user1x". When the key
           // is shorter than the segment, the second test throws; that is caught and the key is
           // skipped. An empty key matches any segment.
           for (int ixx = 0; ixx < mailboxNameKeys.Count; ixx++)
           {
            try
            {
            if (strFilePath.IndexOf(mailboxNameKeys[ixx], 0, strFilePath.Length, StringComparison.OrdinalIgnoreCase) == 0 || mailboxNameKeys[ixx].IndexOf(strFilePath, 0, strFilePath.Length, StringComparison.OrdinalIgnoreCase) == 0)
            {                   
             strAliasMailbox = mailboxAddresses[ixx];
 
             break;
            }
            }
               catch {}
           }
 
           // An address of "0" skips the file. With no match the alias stays empty and the import
           // still goes on with it.
           if (strAliasMailbox != @"0")
            {

              try
              {
       try
              {
               // A failed impersonation is ignored, while a failed mailbox lookup below skips the
               // file through the continue in the catch.
               Client.ImpersonateUser(ItemChoice.SmtpAddress, strAliasMailbox);
         }
               catch (Exception)
               {
                   
               }
 
               Aspose.Email.Clients.Exchange.ExchangeMailboxInfo mInfo = Client.GetMailboxInfo(strAliasMailbox);
               mailboxInfo = mInfo;
 
                   // s holds the last logged alias, so consecutive files of the same user log the
                   // impersonation only once.
                   if (!s.Equals(strAliasMailbox))
               {
                   if (strAliasMailbox.Length > 0)
                   {
                       try
                       {
                           string strLogs = string.Empty;
                              strLogs = @"<Impersonation> "+ strFilePath;
                           WriteLogForGenerate(strLogs);
                              strLogs = @"<MBoxImportSE -> Impersonated MailBox > " + strAliasMailbox;
                              WriteLogForGenerate(strLogs);
 
                       }
                       catch { }
                   }
 
 
                              s = strAliasMailbox;
               }
     
              }
              catch(Exception)
              {
               continue;
              }
            }
            else
             continue;
 
 

        if (existingFolderCheckBox.Checked)
         folderInfo = Client.GetFolderInfo(mailboxInfo.RootUri);
        else
        {
             // When FolderExists leaves folderInfo null the folder is created; otherwise the found
             // folder is reused, so rerunning in this mode does not add a second folder of the
             // same name.
             Client.FolderExists(mailboxInfo.RootUri, sTmpFolderName, out folderInfo);

         if (folderInfo == null)      
         folderInfo = Client.CreateFolder(mailboxInfo.RootUri, sTmpFolderName);
        }
        }
        catch
        {
         continue;
        }

       }

       // Records the file being imported in the shared field, then passes it together with the
       // folder chosen above.
       currentMboxFile = srcMboxFiles[i].ToString();      

       ReadFolderStructure(11, null, "", srcMboxFiles[i].ToString(), "", folderInfo, null, null, null, false,"","");

      }
      catch (Exception err)
      {             
       DialogResult res = MessageBox.Show(err.Message);
       ResetUiState();
       return;
      }
     }
  
     // The wording depends only on cancelRequested. With existingFolderCheckBox checked the folder
     // name is left blank, because files went to the root.
     string strMsg = string.Empty;
     if (cancelRequested)
      strMsg = @"Successfully migrated the FOLDER STRUCTURES into a FOLDER NAMED ";
     else
      strMsg = @"Successfully migrated the MESSAGE BOXES into a FOLDER NAMED ";

     string FolderName = folderNameTextBox.Text.Trim();

     if (existingFolderCheckBox.Checked)
      FolderName = string.Empty;

     strMsg += @" " + FolderName;

     // Logging failures are swallowed so they cannot stop the completion messages.
     try
     {

      string strLogs = @"<DONE!>" + FolderName;
      WriteLogForGenerate(strLogs);

      if (cancelRequested)
      {
       WriteLogForGenerate("<MBoxImportSE => FOLDER STRUCTURES> ");
      }
      else
      {
       WriteLogForGenerate("<MBoxImportSE => MESSAGE BOXES> ");
      }
     }
     catch
     {

     }

     // The UI is reset before the modal messages, and the Failed.txt list under basePath is opened
     // in Notepad only if it exists.
     ResetUiState();

     DialogResult result = TopMostMessageBox.Show(strMsg, appCaption);

     if(showCompletionNotice)
     {
      strMsg = @"Successfully MIGRATED the MESSAGE BOXES";
      TopMostMessageBox.Show(strMsg, appCaption);
     }       

     string _route = basePath + @"\Failed.txt";

     if (File.Exists(_route))
      Process.Start("notepad.exe", _route);
     }
     catch (Exception err)
     {
      DialogResult res = MessageBox.Show(err.Message);
      ResetUiState();
     }
   }

   /// <summary>
   /// Same flow as StartImport, differing only in the first argument to ReadFolderStructure and the
   /// impersonation log label. The same preconditions, skipping rules and abort on the first
   /// unhandled error apply.
   /// </summary>
   private void StartImportAlternate()
   {
    try
    {
    int iPos = strSourceDirectory.Length;

    string s = string.Empty;

    for (int i = 0; i < srcMboxFiles.Count; i++)
    {
     
     try
     {
      
      strSourceDirectory = srcMboxSourceDirPath[i].ToString();
       
      iPos = strSourceDirectory.Length;

      // Same root derivation as in StartImport: up to the first backslash at or after index 3,
      // else the first three characters.
      if (strSourceDirectory.Length ==0)
      {
        int iPos2 = srcMboxFiles[i].ToString().IndexOf(@"\", 3);

        if(iPos2 != -1)
        {
         string strTest2 = srcMboxFiles[i].ToString().Substring(0,iPos2);
         
         strSourceDirectory = strTest2;
         iPos = strSourceDirectory.Length;

        }
        else
        {
         strSourceDirectory = srcMboxFiles[i].ToString().Substring(0,3);
         iPos = strSourceDirectory.Length;
        }
      }
     }
     catch
     {
     }

     try
     {
      
      if(cancelRequested)
       break;

      string sProcess = string.Empty;

      int iProccess = srcMboxFiles[i].ToString().LastIndexOf('\\');
          
      if( iProccess !=-1)
      {
       sProcess = srcMboxFiles[i].ToString().Substring(iProccess + 1);
       currentFileName = sProcess;
      }

      string sTmpFolderName = folderNameTextBox.Text.ToString() + @" -> " + sProcess;
      targetFolderName = sTmpFolderName;

      if(!confirmCheckBox.Checked)
      {
       if (existingFolderCheckBox.Checked)
        folderInfo = Client.GetFolderInfo(mailboxInfo.RootUri);
       else
        folderInfo = Client.CreateFolder(mailboxInfo.RootUri, sTmpFolderName);
      }
      else
      {
       try
       {
       string strAliasMailbox = string.Empty;
       string strFilePath = srcMboxFiles[i].ToString();
       // Same first-segment match as StartImport; a matched address of "0" skips the file, and a
       // failed mailbox lookup skips it too.
       strFilePath = strFilePath.Substring(strSourceDirectory.TrimEnd('\\').Length + 1);

       int ix1 = strFilePath.IndexOf('\\');


          if (ix1 != -1)
           strFilePath = strFilePath.Substring(0, ix1);


          for (int ixx = 0; ixx < mailboxNameKeys.Count; ixx++)
          {
           try
           {
           if (strFilePath.IndexOf(mailboxNameKeys[ixx], 0, strFilePath.Length, StringComparison.OrdinalIgnoreCase) == 0 || mailboxNameKeys[ixx].IndexOf(strFilePath, 0, strFilePath.Length, StringComparison.OrdinalIgnoreCase) == 0)
           {                   
            strAliasMailbox = mailboxAddresses[ixx];

            break;
           }
           }
              catch {}
          }

          if (strAliasMailbox != @"0")
           {

             try
             {
               try
               {
                Client.ImpersonateUser(ItemChoice.SmtpAddress, strAliasMailbox); 
               }
               catch (Exception)
               {
               }
               Aspose.Email.Clients.Exchange.ExchangeMailboxInfo mInfo = Client.GetMailboxInfo(strAliasMailbox);
               mailboxInfo = mInfo;

                  if (!s.Equals(strAliasMailbox))
               {
                  if (strAliasMailbox.Length > 0)
                  {
                      try
                      {
                          string strLogs = string.Empty;
                          strLogs = @"<Impersonation> " + strFilePath;
                          WriteLogForGenerate(strLogs);
                          strLogs = @"<SkypeImportSE -> Impersonated MailBox > " + strAliasMailbox;
                          WriteLogForGenerate(strLogs);

                      }
                      catch { }
                  }


                  s = strAliasMailbox;
               }

             }
             catch(Exception)
             {
              continue;
             }
           }
           else
            continue;



       if (existingFolderCheckBox.Checked)
        folderInfo = Client.GetFolderInfo(mailboxInfo.RootUri);
       else
       {
        // Reuses an existing folder of that name under the user's root, or creates it when none is
        // found.
        Client.FolderExists(mailboxInfo.RootUri, sTmpFolderName, out folderInfo);

        if (folderInfo == null)      
        folderInfo = Client.CreateFolder(mailboxInfo.RootUri, sTmpFolderName);
       }
       }
       catch
       {
        continue;
       }

      }

      currentMboxFile = srcMboxFiles[i].ToString();      

      ReadFolderStructure(24, null, "", srcMboxFiles[i].ToString(), "", folderInfo, null, null, null, false,"","");

     }
     catch (Exception err)
     {             
      DialogResult res = MessageBox.Show(err.Message);
      ResetUiState();
      return;
     }
    }
 
    string strMsg = string.Empty;
    if (cancelRequested)
     strMsg = @"Successfully migrated the FOLDER STRUCTURES into a FOLDER NAMED ";
    else
     strMsg = @"Successfully migrated the MESSAGE BOXES into a FOLDER NAMED ";

    string FolderName = folderNameTextBox.Text.Trim();

    if (existingFolderCheckBox.Checked)
     FolderName = string.Empty;

    strMsg += @" " + FolderName;

    try
    {

     string strLogs = @"<DONE!>" + FolderName;
     WriteLogForGenerate(strLogs);

     if (cancelRequested)
     {
      WriteLogForGenerate("<MBoxImportSE => FOLDER STRUCTURES> ");
     }
     else
     {
      WriteLogForGenerate("<MBoxImportSE => MESSAGE BOXES> ");
     }
    }
    catch
    {

    }

    ResetUiState();

    TopMostMessageBox.Show(strMsg, appCaption);

    if(showCompletionNotice)
    {
     strMsg = @"Successfully MIGRATED the MESSAGE BOXES";
     DialogResult result = TopMostMessageBox.Show(strMsg, appCaption);
    }       

    string _route = basePath + @"\Failed.txt";

    if (File.Exists(_route))
     Process.Start("notepad.exe", _route);
    }
    catch (Exception err)
    {
     DialogResult res = MessageBox.Show(err.Message);
     ResetUiState();
    }
   }

   /// <summary>
   /// Fills the caller's strings for the set chosen by LabelSetIndex. Only set 0 assigns _sDone and
   /// the others leave it as passed, while an index outside 0 to 4 changes nothing.
   /// </summary>
   private void LoadLocalizedLabels(ref string _sDirFile, ref string _sSubject, ref string _sMessageBody, ref string _sDate, ref string _sDone)
   {
    if (LabelSetIndex == 0)
    {
     _sDirFile = "FolderStructurePST.txt";
     _sSubject = "Folder Name";
     _sMessageBody = "Message Body";
     _sDate = "Date";
     _sDone = "Folder structure read/write";
    }
    else if (LabelSetIndex == 1)
    {
     _sDirFile = "MessageBoxesPST.txt";
     _sSubject = "Subject";
     _sMessageBody = "Message Body";
     _sDate = "Date";
    }
    else if (LabelSetIndex == 2)
    {
     _sDirFile = "FolderStructureNSF.txt";
     _sSubject = "Folder Name";
     _sMessageBody = "Message Body";
     _sDate = "Date";
    }
    else if (LabelSetIndex == 3)
    {
     _sDirFile = "MessageNSF.txt";
     _sSubject = "Subject";
     _sMessageBody = "Message Body";
     _sDate = "Date";
    }
    else if(LabelSetIndex == 4)
    {
     _sDirFile = "FolderStructureOST.txt";
     _sSubject = "Folder Name";
     _sMessageBody = "Message Body";
     _sDate = "Date";
    }
   }
  }
 
}
