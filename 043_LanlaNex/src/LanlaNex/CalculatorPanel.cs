using System;
using System.Windows.Forms;

namespace LanlaNex
{
    /// <summary>
    /// Push-button calculator. The keys build an expression in the display, "=" replaces it by its
    /// value (evaluated as ExpressionEvaluationForm does), and OK hands the value back in cResult.
    /// </summary>
    public partial class CalculatorPanel : Form
    {
        public string cResult = string.Empty;

        // Four rows of five keys, left to right.
        private static readonly string[] cKeys = { "7", "8", "9", "/", "C", "4", "5", "6", "*", "←", "1", "2", "3", "-", "(", "0", ".", "=", "+", ")" };

        public CalculatorPanel()
        {
            InitializeComponent();
            foreach (string lKey in cKeys)
            {
                Button lButton = new Button();
                lButton.Text = lKey;
                lButton.Dock = DockStyle.Fill;
                lButton.Click += key_Click;
                tableLayoutPanel1.Controls.Add(lButton);
            }
        }

        private void key_Click(object sender, EventArgs e)
        {
            string lKey = (sender as Button).Text;
            if (lKey == "C")
                textBoxDisplay.Text = string.Empty;
            else if (lKey == "←")
            {
                if (textBoxDisplay.Text.Length > 0)
                    textBoxDisplay.Text = textBoxDisplay.Text.Substring(0, textBoxDisplay.Text.Length - 1);
            }
            else if (lKey == "=")
                Calculate();
            else
                textBoxDisplay.Text += lKey;
            textBoxDisplay.SelectionStart = textBoxDisplay.Text.Length;
        }

        /// <summary>
        /// False, with the display left as it is, when the text does not evaluate.
        /// </summary>
        private bool Calculate()
        {
            try
            {
                textBoxDisplay.Text = ExpressionEvaluationForm.Evaluate(textBoxDisplay.Text).ToString();
                return true;
            }
            catch
            {
                System.Media.SystemSounds.Beep.Play();
                return false;
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (!Calculate())
                return;
            cResult = textBoxDisplay.Text;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
