using System.Drawing;
using System.Windows.Forms;

namespace OBRAVOWinFormsUtilities
{
    /// <summary>
    /// Asks for one line of text: the caller sets cLabel.Text, shows the dialog and reads cValue.Text after OK.
    /// </summary>
    public class GetValue : Form
    {
        public Label cLabel;
        public TextBox cValue;
        private Button cOK;
        private Button cCancel;

        public GetValue()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.cLabel = new Label();
            this.cValue = new TextBox();
            this.cOK = new Button();
            this.cCancel = new Button();
            this.SuspendLayout();
            this.cLabel.AutoSize = true;
            this.cLabel.Location = new Point(8, 12);
            this.cValue.Location = new Point(100, 9);
            this.cValue.Size = new Size(220, 20);
            this.cOK.DialogResult = DialogResult.OK;
            this.cOK.Location = new Point(164, 40);
            this.cOK.Text = "OK";
            this.cCancel.DialogResult = DialogResult.Cancel;
            this.cCancel.Location = new Point(245, 40);
            this.cCancel.Text = "Cancel";
            this.AcceptButton = this.cOK;
            this.CancelButton = this.cCancel;
            this.ClientSize = new Size(330, 72);
            this.Controls.AddRange(new Control[] { this.cLabel, this.cValue, this.cOK, this.cCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
