using System.Windows.Forms;

namespace PoleScreeningToolBase
{
    /// <summary>
    /// Asks for a framing type key; the caller reads textBox1 after OK.
    /// </summary>
    public class PoleType : Form
    {
        public TextBox textBox1 = new TextBox();
        private Button buttonOK = new Button();
        private Button buttonCancel = new Button();

        public PoleType()
        {
            this.Text = "Framing Type Key";
            this.textBox1.SetBounds(8, 8, 256, 20);
            this.buttonOK.Text = "OK";
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.SetBounds(108, 36, 75, 23);
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.SetBounds(189, 36, 75, 23);
            // Enter and Escape close the dialog through DialogResult with no handler, so the text
            // is never checked here.
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(272, 67);
            this.Controls.AddRange(new Control[] { this.textBox1, this.buttonOK, this.buttonCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
        }
    }

    /// <summary>
    /// Asks for a new field item key.
    /// </summary>
    public class EnterKey : PoleType
    {
        public EnterKey()
        {
            // The layout is the same as PoleType's; only the title differs.
            this.Text = "Field Item Key";
        }

        public string key
        {
            // The text comes back exactly as typed: untrimmed and possibly empty.
            get { return this.textBox1.Text; }
        }
    }
}
