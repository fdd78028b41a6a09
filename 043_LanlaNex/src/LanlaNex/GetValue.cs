using System.Drawing;
using System.Windows.Forms;

namespace LanlaNex
{
    /// <summary>
    /// Asks for one value as text: the caption names what is asked, the label beside the box its
    /// unit. The caller sets Value to the current text and reads it back after OK.
    /// </summary>
    public class GetValue : Form
    {
        private Label labelUnits;
        private TextBox textBoxValue;
        private Button buttonOK;
        private Button buttonCancel;

        /// <summary>
        /// pCaption becomes the window title and pUnits the text right of the box; the caller
        /// positions the form, as StartPosition is Manual.
        /// </summary>
        public GetValue(string pCaption, string pUnits)
        {
            this.labelUnits = new Label();
            this.textBoxValue = new TextBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            // Layout is held until every control has its bounds, so anchors measure from the final
            // 230 x 70 client area.
            this.SuspendLayout();
            // The form can be resized: the box widens while the units label and buttons stay on
            // the right edge.
            this.textBoxValue.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxValue.Location = new Point(8, 8);
            this.textBoxValue.Size = new Size(150, 20);
            this.labelUnits.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.labelUnits.Location = new Point(164, 11);
            this.labelUnits.AutoSize = true;
            this.labelUnits.Text = pUnits;
            this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            // OK closes with DialogResult.OK without any check, so the caller must accept or
            // reject whatever text comes back.
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(76, 38);
            this.buttonOK.Size = new Size(61, 24);
            this.buttonOK.Text = "OK";
            this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(143, 38);
            this.buttonCancel.Size = new Size(78, 24);
            this.buttonCancel.Text = "Cancel";
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(230, 70);
            this.Controls.Add(this.textBoxValue);
            this.Controls.Add(this.labelUnits);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = pCaption;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Returned as typed, untrimmed and possibly empty.
        /// </summary>
        public string Value
        {
            get { return textBoxValue.Text; }
            set { textBoxValue.Text = value; }
        }
    }
}
