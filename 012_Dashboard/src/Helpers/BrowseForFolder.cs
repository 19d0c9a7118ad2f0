using System;
using System.Windows.Forms;

namespace Dashboard.Helpers
{
    /// <summary>
    /// The system's folder dialog, shown over the window whose handle is given.
    /// </summary>
    public class BrowseForFolder
    {
        private class OwnerWindow : IWin32Window
        {
            public IntPtr Handle { get; set; }
        }

        /// <summary>
        /// Lets the user pick a folder under rootFolder, the name of an Environment.SpecialFolder.
        /// Returns the folder picked, or an empty string when the dialog is cancelled.
        /// </summary>
        public string SelectFolder(string caption, string rootFolder, IntPtr owner)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.Description = caption;
                dialog.RootFolder = (Environment.SpecialFolder)Enum.Parse(typeof(Environment.SpecialFolder), rootFolder);
                if (dialog.ShowDialog(new OwnerWindow { Handle = owner }) != DialogResult.OK)
                {
                    return string.Empty;
                }
                return dialog.SelectedPath;
            }
        }
    }
}
