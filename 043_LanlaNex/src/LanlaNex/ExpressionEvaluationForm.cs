using System;
using System.Data;
using System.Windows.Forms;

namespace LanlaNex
{
    /// <summary>
    /// Evaluates an arithmetic expression, such as (56/32)+(64/32)+1, the same way the grid does
    /// for "=" entries: through a DataTable computed column. cResult holds the expression to start
    /// from and, after OK, the value as text.
    /// </summary>
    public partial class ExpressionEvaluationForm : Form
    {
        public string cResult = string.Empty;

        public ExpressionEvaluationForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Throws when the text is not an expression or its value is not a number. A leading "="
        /// is allowed, as the grid entries have one.
        /// </summary>
        public static double Evaluate(string pExpression)
        {
            string lExpression = pExpression.Trim();
            if (lExpression.StartsWith("="))
                lExpression = lExpression.Substring(1);
            using (DataTable dt = new DataTable())
            {
                dt.Columns.Add("expression", string.Empty.GetType(), lExpression);
                DataRow row = dt.NewRow();
                dt.Rows.Add(row);
                return double.Parse((string)row["expression"]);
            }
        }

        private void ExpressionEvaluationForm_Load(object sender, EventArgs e)
        {
            textBoxExpression.Text = cResult;
            textBoxExpression.SelectAll();
            UpdateResult();
        }

        private void textBoxExpression_TextChanged(object sender, EventArgs e)
        {
            UpdateResult();
        }

        private void UpdateResult()
        {
            try
            {
                labelResult.Text = "= " + Evaluate(textBoxExpression.Text).ToString();
            }
            catch
            {
                labelResult.Text = "= ?";
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            try
            {
                cResult = Evaluate(textBoxExpression.Text).ToString();
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                PPLMessageBox.Show("The expression could not be evaluated:" + Environment.NewLine + ex.Message, "Expression Error");
            }
        }
    }
}
