using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace LanlaNex
{
    /// <summary>
    /// Shows the photos of a folder as thumbnails to pick from. After OK the caller reads the
    /// picked items of corvusThumbnailListView1 (their Text is the file name) and the folder in
    /// cSelectedPath; Cancel leaves nothing picked.
    /// </summary>
    public class SelectImagesForm : Form
    {
        /// <summary>
        /// Upper case, to match the ToUpper of each file's extension.
        /// </summary>
        private static readonly string[] cImageExtensions = { ".JPG", ".JPEG", ".PNG", ".BMP", ".GIF", ".TIF", ".TIFF" };

        public ListView corvusThumbnailListView1;
        public string cSelectedPath = String.Empty;
        private ImageList imageListThumbnails;
        private TextBox textBoxFolder;
        private Button buttonBrowse, buttonOK, buttonCancel;

        public SelectImagesForm()
        {
            InitializeComponent();
        }

        private void LoadFolder(string pPath)
        {
            // Set even when the folder does not exist, so the list then stays empty.
            cSelectedPath = pPath;
            textBoxFolder.Text = pPath;
            corvusThumbnailListView1.Items.Clear();
            // Cleared with the items, so an item's image index stays the position of its
            // thumbnail.
            imageListThumbnails.Images.Clear();
            if (!Directory.Exists(pPath)) return;
            Cursor = Cursors.WaitCursor;
            foreach (string lFile in Directory.GetFiles(pPath))
            {
                if (Array.IndexOf(cImageExtensions, Path.GetExtension(lFile).ToUpper()) < 0) continue;
                try
                {
                    // The full image is disposed once its thumbnail is made, which releases the
                    // file.
                    using (Image lImage = Image.FromFile(lFile))
                    {
                        imageListThumbnails.Images.Add(lImage.GetThumbnailImage(96, 96, null, IntPtr.Zero));
                    }
                    // The item is added only after its thumbnail, so Count - 1 is that thumbnail.
                    corvusThumbnailListView1.Items.Add(Path.GetFileName(lFile), imageListThumbnails.Images.Count - 1);
                }
                catch (Exception ex)
                {
                    // A file that cannot be read is logged and skipped.
                    PPLMain.LogException(ex);
                }
            }
            Cursor = Cursors.Default;
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            using (PPLFolderSelectDialog lDialog = new PPLFolderSelectDialog())
            {
                lDialog.SelectedPath = cSelectedPath;
                lDialog.Description = "Select the folder of the images";
                if (lDialog.ShowDialog() == DialogResult.OK) LoadFolder(lDialog.SelectedPath);
            }
        }

        private void textBoxFolder_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter) LoadFolder(textBoxFolder.Text);
        }

        private void SelectImagesForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Any close but OK clears the selection, so the caller finds nothing picked.
            if (DialogResult != DialogResult.OK) corvusThumbnailListView1.SelectedItems.Clear();
        }

        private void InitializeComponent()
        {
            this.textBoxFolder = new TextBox();
            this.buttonBrowse = new Button();
            this.corvusThumbnailListView1 = new ListView();
            this.imageListThumbnails = new ImageList();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            // 
            // textBoxFolder
            // 
            this.textBoxFolder.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxFolder.Location = new Point(9, 10);
            this.textBoxFolder.Name = "textBoxFolder";
            this.textBoxFolder.Size = new Size(530, 20);
            this.textBoxFolder.TabIndex = 0;
            this.textBoxFolder.KeyDown += new KeyEventHandler(this.textBoxFolder_KeyDown);
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonBrowse.Location = new Point(545, 8);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new Size(30, 23);
            this.buttonBrowse.TabIndex = 1;
            this.buttonBrowse.Text = "...";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new EventHandler(this.buttonBrowse_Click);
            // 
            // imageListThumbnails
            // 
            this.imageListThumbnails.ColorDepth = ColorDepth.Depth24Bit;
            this.imageListThumbnails.ImageSize = new Size(96, 96);
            // 
            // corvusThumbnailListView1
            // 
            this.corvusThumbnailListView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.corvusThumbnailListView1.HideSelection = false;
            this.corvusThumbnailListView1.LargeImageList = this.imageListThumbnails;
            this.corvusThumbnailListView1.Location = new Point(9, 38);
            this.corvusThumbnailListView1.MultiSelect = true;
            this.corvusThumbnailListView1.Name = "corvusThumbnailListView1";
            this.corvusThumbnailListView1.Size = new Size(566, 380);
            this.corvusThumbnailListView1.TabIndex = 2;
            this.corvusThumbnailListView1.View = View.LargeIcon;
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(419, 426);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 24);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(500, 426);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 24);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // SelectImagesForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleMode = AutoScaleMode.None;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(584, 458);
            this.Controls.Add(this.textBoxFolder);
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.corvusThumbnailListView1);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.MinimizeBox = false;
            this.Name = "SelectImagesForm";
            this.ShowInTaskbar = false;
            this.Text = "Select Images";
            this.FormClosed += new FormClosedEventHandler(this.SelectImagesForm_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
