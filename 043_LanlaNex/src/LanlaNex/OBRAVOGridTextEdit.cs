/*
 * Provides a small borderless pop-up form holding one text box, used to type a grid cell value in
 * place. The form closes with OK on Enter, the Up or Down arrow, or a mouse click outside its
 * client area, and with Cancel on Escape. Three further control characters open a units converter,
 * an expression evaluator or a calculator, whose result replaces the text. NumericTextBox, a
 * TextBox subclass, limits typed characters to those found in a number.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace LanlaNex
{
    public class PPLGridTextEdit : Form
    {
        public enum MODE { STRING, INTEGER, FLOAT }
        private MODE cMode;
        public TextBox textBoxString;
        private System.ComponentModel.IContainer components;
        private OBRAVOMain cOBRAVOMain;

        public PPLGridTextEdit (MODE pMode, OBRAVOMain pOBRAVOMain)
        {
            cOBRAVOMain = pOBRAVOMain;
            cMode = pMode;
            cMode = MODE.STRING;

            //init controls
            if (cMode == MODE.STRING)
            {
                textBoxString = new TextBox();
            }
            else
            {
                textBoxString = new NumericTextBox();
            }

            // The text box is created and wired before InitializeComponent sets the form's size
            // and style, and is added to the form's controls only afterwards.
            this.SuspendLayout();
            this.textBoxString.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) 
                        | AnchorStyles.Left) 
                        | AnchorStyles.Right;
            this.textBoxString.Location = new System.Drawing.Point(3, 3);
            this.textBoxString.Name = "textBoxString";
            this.textBoxString.Size = new System.Drawing.Size(118, 20);
            this.textBoxString.TabIndex = 0;
            this.textBoxString.KeyPress += new KeyPressEventHandler(this.textBoxString_KeyPress);
            this.textBoxString.KeyDown+= new KeyEventHandler(this.textBoxString_KeyDown);


            InitializeComponent ();
            
            this.textBoxString.BackColor = Color.FromArgb(255, 255, 192);
            this.Controls.Add(this.textBoxString);
            this.ResumeLayout(false);
            this.PerformLayout();

            //add handlers
            this.Load += new EventHandler(OBRAVOGridTextEdit_Load);

            textBoxString.MouseDown += new MouseEventHandler(textBoxString_MouseDown);
        }

        private void OBRAVOGridTextEdit_Load(object sender, EventArgs e)
        {
            // Capturing the mouse sends clicks made outside the box to textBoxString_MouseDown,
            // which is how a click elsewhere commits the edit. SetToolFormPositionEventFire runs
            // only when a main window was supplied.
            textBoxString.Capture = true;
            if (cOBRAVOMain != null)
            {
                cOBRAVOMain.SetToolFormPositionEventFire(this, false);
            }
        }

        private void textBoxString_MouseDown(object sender, MouseEventArgs e)
        {
            // A click inside the client rectangle is left to the text box; any other click accepts
            // the text and closes the form.
            if (this.ClientRectangle.Contains(e.Location) == true)
            {
                return;
            }

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        public void SetCaretToEnd()
        {
            try
            {
                // Moves the caret after the last character with nothing selected; any failure is
                // logged.
                textBoxString.SelectionStart = textBoxString.Text.Length;
                textBoxString.SelectionLength = 0;
            }
            catch(Exception e)
            {
                OBRAVOMain.LogException(e);
            }
        }

        private void textBoxString_KeyDown(object sender, KeyEventArgs e)
        {
            // Up or Down commits the edit as OK, and Handled stops the text box from also
            // processing the arrow.
            if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Up)
            {
                e.Handled = true;
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void textBoxString_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                e.Handled = true;
                DialogResult = DialogResult.OK;
                Close();
                return;
            }

            // Escape (27) closes with Cancel instead of OK.
            if (e.KeyChar == (char)27)
            {
                e.Handled = true;
                DialogResult = DialogResult.Cancel;
                Close();
                return;
            }

            if (e.KeyChar == (char)21)  //Units Converter
            {
                using (UnitsConverter.UnitsConverterForm uc = new UnitsConverter.UnitsConverterForm())
                {
                    // The converter opens 5 pixels up and left of the text box on screen, and its
                    // result is rounded to 4 decimals before it replaces the text.
                    Rectangle r = textBoxString.RectangleToScreen(textBoxString.ClientRectangle);
                    uc.Location = new Point(r.X - 5, r.Y - 5);

                    if (uc.ShowDialog() == DialogResult.OK)
                    {
                        textBoxString.Text = Math.Round(uc.cReturnValue, 4).ToString();
                        SetCaretToEnd();
                    }
                }

                e.Handled = true;
                return;
            }

            if (e.KeyChar == (char)5)  //Expression Evaluator
            {
                using (ExpressionEvaluationForm ufEvaluate = new ExpressionEvaluationForm())
                {
                    Rectangle r = textBoxString.RectangleToScreen(textBoxString.ClientRectangle);
                    ufEvaluate.Location = new Point(r.X - 5, r.Y - 5);

                    if (ufEvaluate.ShowDialog() == DialogResult.OK)
                    {
                        // The evaluator's result string replaces the whole text.
                        textBoxString.Text = ufEvaluate.cResult;
                        SetCaretToEnd();
                    }
                }

                e.Handled = true;
                return;
            }

            if (e.KeyChar == (char)6)  //Calculator
            {
                using (CalculatorPanel cp = new CalculatorPanel())
                {
                    Rectangle r = textBoxString.RectangleToScreen(textBoxString.ClientRectangle);
                    // The Manual start position makes the Location below take effect, placing the
                    // calculator 15 pixels left of and 55 above the text box.
                    cp.StartPosition = FormStartPosition.Manual;
                    cp.Location = new Point(r.X - 15, r.Y - 55);

                    if (cp.ShowDialog() == DialogResult.OK)
                    {
                        textBoxString.Text = cp.cResult;
                        SetCaretToEnd();
                    }
                }

                e.Handled = true;
                return;
            }
        }
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Fixes the form at 124x27 with no border, control box or taskbar entry. Its Manual start
        /// position lets callers set Location directly.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = SystemColors.ActiveCaption;
            this.ClientSize = new Size(124, 27);
            this.ControlBox = false;
            this.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, 
                                GraphicsUnit.Point, 0);
            this.FormBorderStyle = FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MaximumSize = new Size(124, 27);
            this.MinimizeBox = false;
            this.MinimumSize = new Size(124, 27);
            this.Name = "OBRAVOGridTextEdit";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "TextEdit";
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// A text box that takes only the characters of a number; control keys pass on.
    /// </summary>
    public class NumericTextBox : TextBox
    {
        /// <summary>
        /// Signs and e or E are accepted anywhere in the text, so the box limits which characters
        /// are typed, not the shape of the number. In a culture whose decimal separator is a comma,
        /// a typed period is rejected.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            string lSeparator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && "-+eE".IndexOf(e.KeyChar) < 0 && lSeparator.IndexOf(e.KeyChar) < 0)
                e.Handled = true;
            // Setting Handled before the base call makes the TextBox drop the character.
            base.OnKeyPress(e);
        }
    }
}
