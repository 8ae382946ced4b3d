using System;
using System.Threading;
using System.Windows.Forms;
using Embedded;

namespace DalveLia {
    
    
    public partial class MainWindow : System.Windows.Forms.Form {
        
        private string server = string.Empty;
        private int port;
        private string email = string.Empty;
        private string password = string.Empty;
        private int exportStatus;

        private bool ValidateImapSettings()
        {

            MailBee.ImapMail.Imap imap = null;

            bool hasError = false;

            string messageText = string.Empty;

            if (emailTextBox.Text.Trim() == string.Empty || accountBox.Text.Trim() == string.Empty)
            {
                if (exportMode == 19)
                    messageText = StringResources.GetString(20602);
                else if (exportMode == 21)
                    messageText = StringResources.GetString(20697);
                else if (exportMode == 25)
                    messageText = StringResources.GetString(20792);
                else if (exportMode == 26)
                    messageText = StringResources.GetString(20891);
                else if (exportMode == 27)
                    messageText = StringResources.GetString(20994);
                else if (exportMode == 28)
                    messageText = StringResources.GetString(21109);

                MessageBoxButtons buttons = MessageBoxButtons.OK;

                MessageBox.Show(messageText, appCaption, buttons, MessageBoxIcon.Exclamation);

                ResetUiState();

                return false;

            }

            else
            {
                string usernameEmail = folderNameTextBox.Text;
                try
                {
                    UpdateProgress(-1);

                    string domain = string.Empty;

                    if (exportMode == 19 || exportMode == 25)
                    {
                        domain = StringResources.GetString(21346);
                        server = StringResources.GetString(21367);
                        port = 993;
                    }
                    else if (exportMode == 21)
                    {
                        domain = StringResources.GetString(21396);
                        server = StringResources.GetString(21417);
                        port = 993;
                    }
                    else if (exportMode == 26)
                    {
                        domain = "";
                        server = StringResources.GetString(21456);
                        port = 993;
                    }
                    else if (exportMode == 27)
                    {
                        domain = "";
                        server = StringResources.GetString(21513);
                        port = 993;
                    }
                    else if (exportMode == 28)
                    {
                        if (codeTextBox.Text.Trim() == string.Empty || portTextBox.Text.Trim() == string.Empty)
                        {
                            if (codeTextBox.Text.Trim() == string.Empty)
                                messageText = StringResources.GetString(21576);
                            else
                                messageText = StringResources.GetString(21633);

                            MessageBoxButtons buttons = MessageBoxButtons.OK;
                            MessageBox.Show(messageText, appCaption, buttons, MessageBoxIcon.Exclamation);
                            ResetUiState();
                            return false;
                        }
                        domain = "";
                        server = codeTextBox.Text;
                        int.TryParse(portTextBox.Text, out port);
                    }

                    email = emailTextBox.Text;
                    password = accountBox.Text;
                    string loginName = email;

                    // Creation of IMAP Client
                    imap = new MailBee.ImapMail.Imap();

                    // Connecting to host
                    if (imap.Connect(server, port))

                    {
                        bool gmailResult = false;

                        // Login with the provider's domain appended when it is missing
                        if (email.ToLower().Trim().Contains(domain))
                            gmailResult = imap.Login(loginName, password);
                        else
                        {
                            gmailResult = imap.Login(loginName + domain, password);
                            loginName += domain;
                        }

                        // Verify of login
                        if (gmailResult)
                        {

                            // Define folder here
                            imap.SelectFolder(StringResources.GetString(23056));

                            // Downloading the current folder on Server
                            MailBee.ImapMail.FolderCollection folders = imap.DownloadFolders(false, null, usernameEmail);


                            // Verify if mailbox exist
                            if (folders.Count == 0)
                            {

                                // Creating new mailbox
                                bool mailboxCreated = imap.CreateFolder(usernameEmail);

                                // Check if any error
                                if (!mailboxCreated)
                                {
                                    hasError = true;
                                }

                                // Identify if error
                                if (hasError)
                                {
                                    usernameEmail = StringResources.GetString(23067) + usernameEmail;
                                    // Creating new mailbox
                                    bool prefixedMailboxCreated = imap.CreateFolder(usernameEmail);

                                    // Identify if error
                                    if (prefixedMailboxCreated)
                                    {
                                        hasError = false;
                                        SetStatusText(usernameEmail);
                                        folderCreated = true;
                                    }
                                }
                            }

                            // check if any error
                            if (!hasError)
                                email = loginName;

                        }
                        else
                        {
                            hasError = true;
                        }

                        imap.Disconnect();
                    }

                }
                catch (Exception)
                {
                    hasError = true;
                }

                // If featuring any error try the alternative server.
                if (hasError == true)
                {
                    if (exportMode == 26)
                    {
                        server = StringResources.GetString(23080);
                        port = 993;
                    }
                    else if (exportMode == 27)
                    {
                        server = StringResources.GetString(21698);
                        port = 993;
                    }
                    hasError = false;
                    try
                    {

                        usernameEmail = folderNameTextBox.Text;

                        // Creation of Imap client
                        imap = new MailBee.ImapMail.Imap();


                        // Connecting to host
                        if (imap.Connect(server, port))

                        {
                            bool gmailResults = false;

                            // Login
                            gmailResults = imap.Login(email, password);

                            // Verifying of Login
                            if (gmailResults)
                            {
                                // Select Folder
                                imap.SelectFolder(StringResources.GetString(23056));


                                MailBee.ImapMail.FolderCollection folders = imap.DownloadFolders(false, null, usernameEmail);

                                // Check if mailbox exist
                                if (folders.Count == 0)
                                {

                                    // Creating new mailbox
                                    bool mailboxCreated = imap.CreateFolder(usernameEmail);

                                    // Check if any error
                                    if (!mailboxCreated)
                                    {
                                        hasError = true;
                                    }

                                    if (hasError)
                                    {

                                        usernameEmail = StringResources.GetString(23067) + usernameEmail;
                                        // Creating of new mailbox 
                                        bool prefixedMailboxCreated = imap.CreateFolder(usernameEmail);

                                        if (prefixedMailboxCreated)
                                        {

                                            hasError = false;
                                            SetStatusText(usernameEmail);
                                            folderCreated = true;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                hasError = true;
                            }
                            imap.Disconnect();
                        }
                    }

                    catch
                    {
                        hasError = true;
                    }

                }

                // Last attempt with a further server
                if (hasError == true && exportMode == 27)
                {
                    server = StringResources.GetString(21761);
                    port = 993;

                    hasError = false;
                    try
                    {

                        usernameEmail = folderNameTextBox.Text;

                        // Creation of Imap client
                        imap = new MailBee.ImapMail.Imap();


                        // Connecting to host
                        if (imap.Connect(server, port))

                        {
                            bool gmailResults = false;

                            // Login
                            gmailResults = imap.Login(email, password);

                            // Verifying of Login
                            if (gmailResults)
                            {
                                // Select Folder
                                imap.SelectFolder(StringResources.GetString(23056));


                                MailBee.ImapMail.FolderCollection folders = imap.DownloadFolders(false, null, usernameEmail);

                                // Check if mailbox exist
                                if (folders.Count == 0)
                                {

                                    // Creating new mailbox
                                    bool mailboxCreated = imap.CreateFolder(usernameEmail);

                                    // Check if any error
                                    if (!mailboxCreated)
                                    {
                                        hasError = true;
                                    }

                                    if (hasError)
                                    {

                                        usernameEmail = StringResources.GetString(23067) + usernameEmail;
                                        // Creating of new mailbox 
                                        bool prefixedMailboxCreated = imap.CreateFolder(usernameEmail);

                                        if (prefixedMailboxCreated)
                                        {

                                            hasError = false;
                                            SetStatusText(usernameEmail);
                                            folderCreated = true;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                hasError = true;
                            }
                            imap.Disconnect();
                        }
                    }

                    catch
                    {
                        hasError = true;
                    }

                }

                // Checking if any error else return
                if (hasError == true)
                {
                    return false;
                }

                return true;
            }

        }
        
        public void GmailOption()
        {

            bool resultFromServerConnection = ValidateImapSettings();

            if (resultFromServerConnection == true)
            {

                exportStatus = 1;

                StartWorkerAsync();

                return;

            }

            Aspose.Email.Clients.Imap.ImapClient client = null;

            string messageText = string.Empty;

            exportStatus = 0;

            try
            {
                if (emailTextBox.Text.Trim() == string.Empty || accountBox.Text.Trim() == string.Empty)
                {

                    if (exportMode == 19)
                        messageText = StringResources.GetString(20602);
                    else if (exportMode == 25)
                        messageText = StringResources.GetString(20792);
                    else if (exportMode == 21)
                        messageText = StringResources.GetString(20697);
                    else if (exportMode == 26)
                        messageText = StringResources.GetString(20891);
                    else if (exportMode == 27)
                        messageText = StringResources.GetString(20994);
                    else if (exportMode == 28)
                        messageText = StringResources.GetString(21109);
                    MessageBoxButtons buttons = MessageBoxButtons.OK;
                    DialogResult result = MessageBox.Show(messageText, appCaption, buttons, MessageBoxIcon.Exclamation);

                    ResetUiState();


                    return;
                }


                string usernameEmail = folderNameTextBox.Text;
                try
                {
                    UpdateProgress(-1);

                    string domain = string.Empty;

                    if (exportMode == 19 || exportMode == 25)
                    {
                        domain = StringResources.GetString(21346);
                        server = StringResources.GetString(21367);
                        port = 993;
                    }
                    else if (exportMode == 21)
                    {
                        domain = StringResources.GetString(21396);
                        server = StringResources.GetString(21417);
                        port = 993;
                    }
                    else if (exportMode == 26)
                    {
                        domain = "";
                        server = StringResources.GetString(21456);
                        port = 993;
                    }
                    else if (exportMode == 27)
                    {
                        domain = "";
                        server = StringResources.GetString(21513);
                        port = 993;
                    }
                    else if (exportMode == 28)
                    {
                        if (codeTextBox.Text.Trim() == string.Empty || portTextBox.Text.Trim() == string.Empty)
                        {
                            if (codeTextBox.Text.Trim() == string.Empty)
                                messageText = StringResources.GetString(21576);
                            else
                                messageText = StringResources.GetString(21633);

                            MessageBoxButtons buttons = MessageBoxButtons.OK;
                            DialogResult result = MessageBox.Show(messageText, appCaption, buttons, MessageBoxIcon.Exclamation);
                            ResetUiState();
                            return;
                        }
                        domain = "";
                        server = codeTextBox.Text;
                        int.TryParse(portTextBox.Text, out port);
                    }

                    email = emailTextBox.Text;
                    password = accountBox.Text;
                    string loginName = email;

                    if (email.ToLower().Trim().Contains(domain))
                        client = new Aspose.Email.Clients.Imap.ImapClient(server, port, loginName, password);
                    else
                    {
                        client = new Aspose.Email.Clients.Imap.ImapClient(server, port, loginName + domain, password);
                        loginName += domain;
                    }
                    client.Timeout = 40000;

                    client.ConnectionTimeout = 40000;

                    // Fetching folder list.
                    client.GetFolderInfo(StringResources.GetString(23137));

                    // Check if mailbox is Found
                    if (!client.ExistFolder(usernameEmail))
                    {

                        try
                        {
                            // Creating new folder
                            client.CreateFolder(usernameEmail);
                        }
                        catch
                        {
                            
                            usernameEmail = StringResources.GetString(23067) + usernameEmail;
                            // If not Found Create.
                            client.CreateFolder(usernameEmail);
                            SetStatusText(usernameEmail);
                            folderCreated = true;
                        }

                    }
                    client.Dispose();

                    email = loginName;
                }

                catch (Exception)
                {
                    if (exportMode == 26)
                    {
                        server = StringResources.GetString(23080);
                        port = 993;
                    }
                    else if (exportMode == 27)
                    {
                        server = StringResources.GetString(21698);
                        port = 993;
                    }
                    try
                    {

                        usernameEmail = folderNameTextBox.Text;
                        if (client != null)
                            client.Dispose();
                        client = new Aspose.Email.Clients.Imap.ImapClient(server, port, email, password);
                        client.Timeout = 15000;

                        client.ConnectionTimeout = 15000;

                        // Fetching folder list.
                        Aspose.Email.Clients.Imap.ImapFolderInfo folders = client.GetFolderInfo(StringResources.GetString(23137));

                        // Check if mailbox is Found
                        if (!client.ExistFolder(usernameEmail))
                        {
                            try
                            {
                                // Creating new folder
                                client.CreateFolder(usernameEmail);
                            }
                            catch
                            {
                                usernameEmail = StringResources.GetString(23067) + usernameEmail;

                                // If not Found Create.
                                client.CreateFolder(usernameEmail);
                                SetStatusText(usernameEmail);
                                folderCreated = true;
                            }

                        }
                        client.Dispose();
                    }
                    catch
                    {
                        if (exportMode != 27)
                        {
                            // Simple Message box with OK Button and MessageBoxIcon.Information
                            MessageBoxButtons buttons = MessageBoxButtons.OK;

                            if (exportMode == 19 || exportMode == 25)
                            {
                                DialogResult result = MessageBox.Show(StringResources.GetString(21824), appCaption, buttons, MessageBoxIcon.Exclamation);
                            }
                            else if (exportMode == 21)
                            {
                                DialogResult result = MessageBox.Show(StringResources.GetString(22264), appCaption, buttons, MessageBoxIcon.Exclamation);
                            }
                            else if (exportMode == 26 || exportMode == 27 || exportMode == 28)
                            {
                                DialogResult result = MessageBox.Show(StringResources.GetString(22770), appCaption, buttons, MessageBoxIcon.Exclamation);
                            }

                            // When finding invalid login, Alert user and begin withdraw method.
                            ResetUiState();

                            return;
                        }
                        else
                        {
                            server = StringResources.GetString(21761);
                            port = 993;

                        try
                        {

                            usernameEmail = folderNameTextBox.Text;
                            if (client != null)
                                client.Dispose();
                            client = new Aspose.Email.Clients.Imap.ImapClient(server, port, email, password);
                            client.Timeout = 15000;

                            client.ConnectionTimeout = 15000;

                            // Fetching folder list.
                            Aspose.Email.Clients.Imap.ImapFolderInfo folders = client.GetFolderInfo(StringResources.GetString(23137));

                            // Check if mailbox is Found
                            if (!client.ExistFolder(usernameEmail))
                            {
                                try
                                {
                                    // Creating new folder
                                    client.CreateFolder(usernameEmail);
                                }
                                catch
                                {
                                    usernameEmail = StringResources.GetString(23067) + usernameEmail;

                                    // If not Found Create.
                                    client.CreateFolder(usernameEmail);
                                    SetStatusText(usernameEmail);
                                    folderCreated = true;
                                }

                            }
                            client.Dispose();
                        }
                        catch
                        {
                            // Simple Message box with OK Button and MessageBoxIcon.Information
                            MessageBoxButtons buttons = MessageBoxButtons.OK;

                            if (exportMode == 19 || exportMode == 25)
                            {
                                DialogResult result = MessageBox.Show(StringResources.GetString(21824), appCaption, buttons, MessageBoxIcon.Exclamation);
                            }
                            else if (exportMode == 21)
                            {
                                DialogResult result = MessageBox.Show(StringResources.GetString(22264), appCaption, buttons, MessageBoxIcon.Exclamation);
                            }
                            else if (exportMode == 26 || exportMode == 27 || exportMode == 28)
                            {
                                DialogResult result = MessageBox.Show(StringResources.GetString(22770), appCaption, buttons, MessageBoxIcon.Exclamation);
                            }

                            // When finding invalid login, Alert user and begin withdraw method.
                            ResetUiState();

                            return;
                        }
   }
                    }
                }

                StartWorkerAsync();
            }

            catch (Exception)
            {
                
                messageText = StringResources.GetString(20217);
                MessageBoxButtons buttons = MessageBoxButtons.OK;
                MessageBox.Show(messageText, appCaption, buttons, MessageBoxIcon.Exclamation);
                ResetUiState();
            }

        }

        private void StartWorker()
        {
            try
            {

                if (!hostPanel.InvokeRequired)
                {
                startButton.Enabled = true;

                    exportThread = new Thread(new ThreadStart(ExportMboxToIMAPPath));

                if (exportThread != null)
                {
                    startButton.Text = StringResources.GetString(1371);
                    browseButton.Enabled = false;
                    emailTextBox.Enabled = false;
                    accountBox.Enabled = false;
                    codeTextBox.Enabled = false;
                    portTextBox.Enabled = false;
                }                
                
                exportThread.Start();
                }


                else
                {
                    CloseAction d = new CloseAction(StartWorker);
                    this.Invoke(d);
                }

            }
            catch
            {
                ResetUiState();
            }

        }

        private void StartWorkerAsync()
        {
            try
            {

                if (!hostPanel.InvokeRequired)
                {
                startButton.Enabled = true;

                    exportThread = new Thread(new ThreadStart(ExportMboxToIMAPPath));

                if (exportThread != null)
                {
                    startButton.Text = StringResources.GetString(1371);
                    browseButton.Enabled = false;
                    emailTextBox.Enabled = false;
                    accountBox.Enabled = false;
                    codeTextBox.Enabled = false;
                    portTextBox.Enabled = false;
                }                
                
                exportThread.Start();
                }


                else
                {
                    CancelAction d = new CancelAction(StartWorkerAsync);
                    this.Invoke(d);
                }

            }
            catch
            {
                ResetUiState();
            }

        }
    }
}
