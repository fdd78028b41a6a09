using System;
using System.Windows.Forms;

namespace LanlaNex
{
    /// <summary>
    /// Picks a folder. FolderBrowserDialog is sealed, so this holds one and hands on to it.
    /// </summary>
    public class PPLFolderSelectDialog : IDisposable
    {
        private FolderBrowserDialog cDialog = new FolderBrowserDialog();

        public string SelectedPath
        {
            get { return cDialog.SelectedPath; }
            set { cDialog.SelectedPath = value; }
        }

        public string Description
        {
            get { return cDialog.Description; }
            set { cDialog.Description = value; }
        }

        public DialogResult ShowDialog()
        {
            return cDialog.ShowDialog();
        }

        public void Dispose()
        {
            cDialog.Dispose();
        }
    }
}
