using System;
using System.Drawing;
using System.Windows.Forms;
using LanlaNex;
using Units = LanlaNex.PPLGridModel.Attribute;

namespace LanteRio
{
    /// <summary>
    /// Builds a span tension vs length table: the conductor and loading of the sag-tension
    /// explorer (the values the Sag Tension Calculator keeps), strung at its stringing tension,
    /// is worked out over a range of span lengths and the loaded (minimum temperature) tension
    /// of each is listed. Copy puts the table on the clipboard in the form of a span's Tension
    /// Table attribute (inches and pounds).
    /// </summary>
    public class LanteRioTableGeneratorForm : Form
    {
        private PPLMain cPPLMain;
        private PPLCatenaryExplorer pplCatenaryExplorer1;
        private TextBox textBoxFrom, textBoxTo, textBoxStep;
        private Label labelRange;
        private DataGridView dataGridView1;
        private Button buttonGenerate, buttonCopy, buttonClose;
        private TableDataPairEdit.DataPairSet cTable = new TableDataPairEdit.DataPairSet();

        public LanteRioTableGeneratorForm(PPLMain pPPLMain)
        {
            cPPLMain = pPPLMain;
            InitializeComponent();
            pplCatenaryExplorer1.cPPLMain = pPPLMain;
            pplCatenaryExplorer1.Initialize(null, null, true);
            bool lMetric = Units.UnitsConvention == Units.UNITS_CONVENTION.METRIC;
            labelRange.Text = lMetric ? "Span lengths (m) from / to / step" : "Span lengths (ft) from / to / step";
            dataGridView1.Columns.Add("Length", lMetric ? "Length (m)" : "Length (ft)");
            dataGridView1.Columns.Add("Tension", lMetric ? "Tension (N)" : "Tension (lbs)");
        }

        private void LanteRioTableGeneratorForm_Load(object sender, EventArgs e)
        {
            try
            {
                // A failure here is only logged, and the form opens with the values Initialize
                // set.
                pplCatenaryExplorer1.LoadStandaloneValues(null);
            }
            catch (Exception ex)
            {
                PPLMain.LogException(ex);
            }
        }

        private void LanteRioTableGeneratorForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            pplCatenaryExplorer1.SaveStandaloneValues(null);
        }

        private void buttonGenerate_Click(object sender, EventArgs e)
        {
            bool lMetric = Units.UnitsConvention == Units.UNITS_CONVENTION.METRIC;
            double lFrom, lTo, lStep;
            // A first length of zero or less, a step of zero or less, or a last length below the
            // first is refused before the span is touched.
            if (!Double.TryParse(textBoxFrom.Text, out lFrom) || !Double.TryParse(textBoxTo.Text, out lTo) || !Double.TryParse(textBoxStep.Text, out lStep) || lStep <= 0 || lFrom <= 0 || lTo < lFrom)
            {
                PPLMessageBox.Show("Enter a first length above zero, a last length not below it and a step above zero.", "Bad Range");
                return;
            }
            SpanWrapper lSpan = pplCatenaryExplorer1.cCatenarySpan;
            double lLength = lSpan.SpanLengthFt, lSag = lSpan.InitialSagFt, lStringing = lSpan.StringingTensionLbs;
            LanteRioEngine lEngine = new LanteRioEngine();
            lEngine.cCatenarySpan = lSpan;
            dataGridView1.Rows.Clear();
            // Rows computed before a failure stay in the table, so Copy still copies them.
            cTable.cDataValues.Clear();
            cTable.cAttrLabel = "Span Tension vs Length";
            try
            {
                // The lStep/1000 slack keeps the last length when repeated adding drifts just
                // above lTo. With 100 to 300 step 25 the bound is 300.025, so 300 is kept and
                // there are nine rows.
                for (double x = lFrom; x <= lTo + lStep / 1000; x += lStep)
                {
                    lSpan.SpanLengthFt = lMetric ? Units.MetersToFeet(x) : x;
                    // The stringing tension is set again on every pass, so each length starts from
                    // the same tension whatever the previous pass left in the span.
                    lSpan.StringingTensionLbs = lStringing;
                    lEngine.TensionToSagCalculation(LanteRioEngine.MODE.CLEARANCE);
                    double lTension = lSpan.MinTempTensionLbs;
                    dataGridView1.Rows.Add(Math.Round(x, 2), Math.Round(lMetric ? Units.PoundsToNewtons(lTension) : lTension, 1));
                    // The copied table is always in inches and pounds, whatever the display units.
                    // For example, 100 m becomes 328.08 ft, which is 3937.01 in.
                    cTable.cDataValues.Add(new TableDataPairEdit.DataPairSet.TableValuePair(Math.Round(lSpan.SpanLengthFt * 12, 2), Math.Round(lTension, 1)));
                }
            }
            catch (Exception ex)
            {
                PPLMessageBox.Show(ex.Message, "Tension Table");
            }
            // The sweep edits the explorer's own span, so its length, sag and tension are put back
            // even after a failure.
            lSpan.SpanLengthFt = lLength;
            lSpan.InitialSagFt = lSag;
            lSpan.StringingTensionLbs = lStringing;
            pplCatenaryExplorer1.Initialize(null, null, true);
        }

        private void buttonCopy_Click(object sender, EventArgs e)
        {
            if (cTable.cDataValues.Count > 0) Clipboard.SetText(cTable.BuildTokens());
        }

        private TextBox AddBox(int pX, int pY, string pText)
        {
            TextBox t = new TextBox { Anchor = AnchorStyles.Bottom | AnchorStyles.Left, Location = new Point(pX, pY), Size = new Size(60, 20), Text = pText };
            Controls.Add(t);
            return t;
        }

        private void InitializeComponent()
        {
            this.pplCatenaryExplorer1 = new PPLCatenaryExplorer();
            this.SuspendLayout();
            // 
            // pplCatenaryExplorer1
            // 
            this.pplCatenaryExplorer1.Location = new Point(0, 0);
            this.pplCatenaryExplorer1.Name = "pplCatenaryExplorer1";
            int y = this.pplCatenaryExplorer1.Bottom + 8;
            this.labelRange = new Label { Location = new Point(8, y + 3), Size = new Size(200, 16), Name = "labelRange" };
            this.Controls.Add(this.labelRange);
            this.textBoxFrom = AddBox(210, y, "100");
            this.textBoxTo = AddBox(274, y, "300");
            this.textBoxStep = AddBox(338, y, "25");
            // 
            // buttonGenerate
            // 
            this.buttonGenerate = new Button { Location = new Point(404, y - 2), Size = new Size(80, 24), Text = "Generate", Name = "buttonGenerate", UseVisualStyleBackColor = true };
            this.buttonGenerate.Click += new EventHandler(this.buttonGenerate_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1 = new DataGridView();
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView1.Location = new Point(8, y + 30);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.Size = new Size(476, 180);
            // 
            // buttonCopy
            // 
            this.buttonCopy = new Button { Location = new Point(490, y + 30), Size = new Size(80, 24), Text = "Copy", Name = "buttonCopy", UseVisualStyleBackColor = true };
            this.buttonCopy.Click += new EventHandler(this.buttonCopy_Click);
            // 
            // buttonClose
            // 
            this.buttonClose = new Button { Location = new Point(490, y + 186), Size = new Size(80, 24), Text = "Close", Name = "buttonClose", DialogResult = DialogResult.Cancel, UseVisualStyleBackColor = true };
            this.Controls.Add(this.pplCatenaryExplorer1);
            this.Controls.Add(this.buttonGenerate);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.buttonCopy);
            this.Controls.Add(this.buttonClose);
            // 
            // LanteRioTableGeneratorForm
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new Size(this.pplCatenaryExplorer1.Width, y + 218);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LanteRioTableGeneratorForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Tension Table Generator";
            this.Load += new EventHandler(this.LanteRioTableGeneratorForm_Load);
            this.FormClosing += new FormClosingEventHandler(this.LanteRioTableGeneratorForm_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
