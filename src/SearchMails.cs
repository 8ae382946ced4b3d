/*
 * The dialog for picking mailboxes out of a long account list: every entry is listed with a check
 * box; OK hands back the names and first addresses of the ticked entries and sets iButtonPressed
 * to 2, Cancel leaves both lists empty.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Aspose.Email;
using Aspose.Email.PersonalInfo;
using System.Windows.Forms;

namespace DalveLia
{
    public class SearchMails : Form
    {
        public string strMessageBoxCaption;
        public int iListViewSelectedIndex;
        public int iButtonPressed;
        public List<string> strUserName = new List<string>();
        public List<string> strAccountsSelected = new List<string>();

        private readonly List<string> names = new List<string>();
        private readonly List<string> addresses = new List<string>();
        private readonly CheckedListBox accountList = new CheckedListBox();

        public SearchMails(Contact[] mailboxes, int mode)
        {
            iListViewSelectedIndex = mode;
            foreach (Contact entry in mailboxes)
            {
                try
                {
                    string name = entry.DisplayName;
                    string text = ((MailAddress)entry.EmailAddresses[0]).Address;
                    names.Add(name);
                    addresses.Add(text);
                    accountList.Items.Add(name + " <" + text + ">");
                }
                catch
                {
                }
            }

            Button okButton = new Button();
            Button cancelButton = new Button();
            accountList.CheckOnClick = true;
            accountList.Location = new Point(12, 12);
            accountList.Size = new Size(460, 300);
            accountList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            okButton.Text = "OK";
            okButton.Location = new Point(316, 322);
            okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            okButton.Click += new EventHandler(OnOkClick);
            cancelButton.Text = "Cancel";
            cancelButton.Location = new Point(397, 322);
            cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cancelButton.DialogResult = DialogResult.Cancel;
            ClientSize = new Size(484, 357);
            Controls.Add(accountList);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            AcceptButton = okButton;
            CancelButton = cancelButton;
            FormBorderStyle = FormBorderStyle.Sizable;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Choose the mailboxes";
            Load += new EventHandler(OnLoad);
        }

        private void OnLoad(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(strMessageBoxCaption))
                Text = strMessageBoxCaption;
        }

        private void OnOkClick(object sender, EventArgs e)
        {
            foreach (int index in accountList.CheckedIndices)
            {
                strUserName.Add(names[index]);
                strAccountsSelected.Add(addresses[index]);
            }
            iButtonPressed = 2;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
