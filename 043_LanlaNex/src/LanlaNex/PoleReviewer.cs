using System;
using System.IO;
using System.Windows.Forms;

namespace LanlaNex
{
    /// <summary>
    /// Steps through the pole files of a folder, the review queue. Normally it stays open beside
    /// the main window and loads each chosen pole as the open pole (offering to save the one before).
    /// In preview mode (cPreviewMode) it is shown modally, previews the chosen pole through
    /// PPLMain.PreviewPole and closes. gPoleReviewerActive is true while one is open.
    /// </summary>
    public partial class PoleReviewer : Form
    {
        public static bool gPoleReviewerActive = false;
        public PPLMain cPPLMain;
        public bool cPreviewMode = false;

        private bool cLoading = false;
        private int cCurrentIndex = -1;

        public PoleReviewer()
        {
            InitializeComponent();
        }

        private void PoleReviewer_Load(object sender, EventArgs e)
        {
            gPoleReviewerActive = true;
            if (cPreviewMode)
                Text = "Pole Reviewer - Preview";
            FillList(cPPLMain.GetRegistryValueString("PoleReviewer", "Folder", cPPLMain.GetFolderPath(PPLMain.PPLFolder.MyDocuments)));
        }

        private void PoleReviewer_FormClosed(object sender, FormClosedEventArgs e)
        {
            gPoleReviewerActive = false;
        }

        private void FillList(string pFolder)
        {
            textBoxFolder.Text = pFolder;
            listBoxPoles.Items.Clear();
            cCurrentIndex = -1;
            if (!Directory.Exists(pFolder))
                return;
            string[] lFiles = Directory.GetFiles(pFolder, "*.pplx");
            Array.Sort(lFiles, StringComparer.OrdinalIgnoreCase);
            foreach (string lFile in lFiles)
                listBoxPoles.Items.Add(Path.GetFileName(lFile));
            UpdateButtons();
        }

        private void buttonFolder_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog lDialog = new FolderBrowserDialog())
            {
                lDialog.Description = "Folder of poles to review";
                lDialog.SelectedPath = textBoxFolder.Text;
                if (lDialog.ShowDialog() != DialogResult.OK)
                    return;
                cPPLMain.SetRegistryValue("PoleReviewer", "Folder", lDialog.SelectedPath);
                FillList(lDialog.SelectedPath);
            }
        }

        private void UpdateButtons()
        {
            buttonPrevious.Enabled = listBoxPoles.SelectedIndex > 0;
            buttonNext.Enabled = listBoxPoles.SelectedIndex < listBoxPoles.Items.Count - 1;
        }

        private void buttonPrevious_Click(object sender, EventArgs e)
        {
            listBoxPoles.SelectedIndex--;
        }

        private void buttonNext_Click(object sender, EventArgs e)
        {
            listBoxPoles.SelectedIndex++;
        }

        private void listBoxPoles_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateButtons();
            if (cLoading || listBoxPoles.SelectedIndex < 0)
                return;
            string lPath = Path.Combine(textBoxFolder.Text, (string)listBoxPoles.SelectedItem);
            if (cPreviewMode)
            {
                cPPLMain.PreviewPole(lPath);
                DialogResult = DialogResult.OK;
                Close();
                return;
            }
            // Moving on offers to save the pole under review first; cancelling stays on it.
            cLoading = true;
            try
            {
                if (cPPLMain.TestAndPromptSave())
                {
                    cPPLMain.LoadPoleFromFile(lPath, true, true);
                    cCurrentIndex = listBoxPoles.SelectedIndex;
                }
                else
                    listBoxPoles.SelectedIndex = cCurrentIndex;
            }
            finally
            {
                cLoading = false;
            }
        }
    }
}
