/*
 * A folder picker over FolderBrowserDialog with the members the window uses: ShowDialog with an
 * owner handle and the chosen folder in FileName.
 */
using System;
using System.Windows.Forms;

namespace FolderSelect
{
    public class FolderSelectDialog
    {
        public string FileName { get; set; }

        public bool ShowDialog(IntPtr hWndOwner)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                if (!string.IsNullOrEmpty(FileName))
                    dialog.SelectedPath = FileName;
                if (dialog.ShowDialog(new OwnerWindow(hWndOwner)) != DialogResult.OK)
                    return false;
                FileName = dialog.SelectedPath;
                return true;
            }
        }

        private class OwnerWindow : IWin32Window
        {
            private readonly IntPtr handle;

            public OwnerWindow(IntPtr handle)
            {
                this.handle = handle;
            }

            public IntPtr Handle
            {
                get { return handle; }
            }
        }
    }
}
