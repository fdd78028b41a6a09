using System;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace SolroNix
{
    /// <summary>
    /// Help > About: title, description, version, copyright and a longer text; the Details
    /// button lists the assemblies loaded in the program with their versions.
    /// </summary>
    public class AboutBox : Form
    {
        private Label labelTitle;
        private Label labelDescription;
        private Label labelVersion;
        private Label labelCopyright;
        private TextBox textBoxMoreInfo;
        private Button buttonOK;
        private Button buttonDetails;

        public AboutBox()
        {
            this.labelTitle = new Label();
            this.labelDescription = new Label();
            this.labelVersion = new Label();
            this.labelCopyright = new Label();
            this.textBoxMoreInfo = new TextBox();
            this.buttonOK = new Button();
            this.buttonDetails = new Button();
            this.SuspendLayout();
            this.labelTitle.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
            this.labelTitle.SetBounds(12, 12, 420, 20);
            this.labelDescription.SetBounds(12, 36, 420, 20);
            this.labelVersion.SetBounds(12, 60, 420, 20);
            this.labelCopyright.SetBounds(12, 84, 420, 20);
            this.textBoxMoreInfo.Multiline = true;
            this.textBoxMoreInfo.ReadOnly = true;
            this.textBoxMoreInfo.ScrollBars = ScrollBars.Vertical;
            this.textBoxMoreInfo.SetBounds(12, 110, 420, 200);
            this.buttonDetails.Text = "&Details";
            // Hidden until a caller sets AppDetailsButton to true.
            this.buttonDetails.Visible = false;
            this.buttonDetails.SetBounds(276, 320, 75, 23);
            this.buttonDetails.Click += new EventHandler(this.buttonDetails_Click);
            this.buttonOK.Text = "OK";
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.SetBounds(357, 320, 75, 23);
            this.AcceptButton = this.buttonOK;
            // OK is also the cancel button, so Esc closes the box with DialogResult.OK.
            this.CancelButton = this.buttonOK;
            this.ClientSize = new System.Drawing.Size(444, 355);
            this.Controls.AddRange(new Control[] { this.labelTitle, this.labelDescription, this.labelVersion, this.labelCopyright, this.textBoxMoreInfo, this.buttonDetails, this.buttonOK });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            // Every control has fixed bounds, so no layout pass is forced here.
            this.ResumeLayout(false);
            // Every box starts with the program's version; a caller may still overwrite it.
            this.AppVersion = LanlaNex.PPLMain.VersionIdentifier;
        }

        public string AppTitle
        {
            get { return labelTitle.Text; }
            // Setting the title also sets the window caption to "About <title>".
            set { labelTitle.Text = value; Text = "About " + value; }
        }

        public string AppDescription
        {
            get { return labelDescription.Text; }
            set { labelDescription.Text = value; }
        }

        /// <summary>
        /// The program's version string (OCPVERSION).
        /// </summary>
        public string AppVersion
        {
            // The bare version is kept in Tag, so the getter does not return the "Version " prefix
            // the label shows.
            get { return labelVersion.Tag as string; }
            set { labelVersion.Tag = value; labelVersion.Text = "Version " + value; }
        }

        public string AppCopyright
        {
            get { return labelCopyright.Text; }
            set { labelCopyright.Text = value; }
        }

        public string AppMoreInfo
        {
            get { return textBoxMoreInfo.Text; }
            set { textBoxMoreInfo.Text = value; }
        }

        public bool AppDetailsButton
        {
            get { return buttonDetails.Visible; }
            set { buttonDetails.Visible = value; }
        }

        private void buttonDetails_Click(object sender, EventArgs e)
        {
            StringBuilder lDetails = new StringBuilder();
            foreach (Assembly lAssembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                AssemblyName lName = lAssembly.GetName();
                lDetails.AppendLine(lName.Name + " " + lName.Version);
            }
            // This replaces the AppMoreInfo text, and nothing in the box puts the earlier text
            // back.
            textBoxMoreInfo.Text = lDetails.ToString();
        }
    }
}
