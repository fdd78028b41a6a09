using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace LanlaNex
{
    /// <summary>
    /// The pattern a new pole's file name is made from: text with {attribute name} tokens that take
    /// the loaded pole's values. The dialog edits the pattern (kept in the registry); the save
    /// routines read DefautlFileName without showing it.
    /// </summary>
    public class DefaultFileName : Form
    {
        private const string cKey = "DefaultFileName";
        private readonly PPLMain cPPLMain;
        private Label labelPattern;
        private TextBox textBoxPattern;
        private Button buttonOK;
        private Button buttonCancel;

        public DefaultFileName(PPLMain pPPLMain)
        {
            cPPLMain = pPPLMain;
            this.labelPattern = new Label();
            this.textBoxPattern = new TextBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            this.labelPattern.Location = new Point(8, 8);
            this.labelPattern.AutoSize = true;
            this.labelPattern.Text = "File name ({attribute name} takes the pole's value):";
            this.textBoxPattern.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxPattern.Location = new Point(8, 28);
            this.textBoxPattern.Size = new Size(314, 20);
            this.textBoxPattern.Text = Pattern;
            this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(178, 58);
            this.buttonOK.Size = new Size(61, 24);
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(245, 58);
            this.buttonCancel.Size = new Size(78, 24);
            this.buttonCancel.Text = "Cancel";
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(330, 90);
            this.Controls.Add(this.labelPattern);
            this.Controls.Add(this.textBoxPattern);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Set Default File Name";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private string Pattern
        {
            get { return cPPLMain.GetRegistryValueString(cKey, "Pattern", String.Empty); }
        }

        /// <summary>
        /// The pattern with each {attribute name} token replaced by the loaded pole's value (empty
        /// when the pole has no such attribute or no pole is loaded).
        /// </summary>
        public string DefautlFileName
        {
            get
            {
                PPLPole lPole = cPPLMain.GetPole();
                return Regex.Replace(Pattern, @"\{([^}]*)\}",
                    m => lPole == null ? String.Empty : lPole.GetValueStringIfApplicable(m.Groups[1].Value)).Trim();
            }
        }

        void buttonOK_Click(object sender, EventArgs e)
        {
            cPPLMain.SetRegistryValue(cKey, "Pattern", textBoxPattern.Text);
        }
    }
}
