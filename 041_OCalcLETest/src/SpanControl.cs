/*
 * Edits one CollectedSpan in place. The constructor fills the owner and insulator choices from the
 * span template for the analysis environment, hides those rows when they have no choices, and
 * colours the symbol badge. The Load handler then copies the span's count, construction, height
 * and measure type into the editors and builds the bays grid. Each editor's change handler writes
 * its value straight back to the span. Edits in the grid rebuild the span's distance and bearing
 * list, except while cLoading is set during a rebind, and the pick button paints one line per
 * bearing.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using LoadCalc;
using static LoadCalc.LoadCase;

namespace OCalcLE_Test
{
    public partial class SpanControl : UserControl
    {
        CollectedSpan cSpan;
        Analysis cAnalysis;
        OCalcLE_Control cOCalcLE_Control;
        /// <summary>
        /// True shows the full editor and grid. buttonDrop flips it, and AdjustHeight reads it to
        /// pick the control's height.
        /// </summary>
        bool cExpanded = true;
        /// <summary>
        /// Set while RebuildBaysGrid rebinds the grid, so the row and cell events raised by binding
        /// do not clear and rebuild the span's list from a half-filled grid.
        /// </summary>
        volatile bool cLoading;

        public SpanControl(CollectedSpan pSpan, Analysis pAnalysis, Schema pSchema, OCalcLE_Control pOCalcLE_Control)
        {
            cOCalcLE_Control = pOCalcLE_Control;
            cSpan = pSpan;
            cAnalysis = pAnalysis;
            InitializeComponent();

            LoadCase.SpanTemplateCollection spanTypeInfo = null;
            // Looks for the key among the spans first and then among the drops. When neither has
            // it, the owner and insulator rows stay visible but empty.
            if (pSchema.LoadCases.Get(pAnalysis.EnvironmentKey).AvaliableSpans.TryGet(pSpan.SpanTypeKey, out spanTypeInfo)
                || pSchema.LoadCases.Get(pAnalysis.EnvironmentKey).AvaliableDrops.TryGet(pSpan.SpanTypeKey, out spanTypeInfo))
            {
                if (spanTypeInfo.AvailableOwners != null && spanTypeInfo.AvailableOwners.Count > 0)
                {
                    foreach (string pAvaliableOwner in spanTypeInfo.AvailableOwners)
                    {
                        ownerComboBox.Items.Add(pAvaliableOwner);
                    }
                    // When the span's current value is not in the list, nothing is selected and
                    // the span keeps its value.
                    int found = ownerComboBox.Items.IndexOf(pSpan.Owner);
                    if (found > -1)
                    {
                        ownerComboBox.SelectedIndex = found;
                    }
                }
                else
                {
                    labelOwner.Visible = false;
                    ownerComboBox.Visible = false;
                }
                if (spanTypeInfo.AvailableInsulators != null && spanTypeInfo.AvailableInsulators.Count > 0)
                {
                    foreach (string pAvaliableInsulator in spanTypeInfo.AvailableInsulators)
                    {
                        insulatorComboBox.Items.Add(pAvaliableInsulator);
                    }
                    int found = insulatorComboBox.Items.IndexOf(pSpan.Insulator);
                    if (found > -1)
                    {
                        insulatorComboBox.SelectedIndex = found;
                    }
                }
                else
                {
                    labelInsulator.Visible = false;
                    insulatorComboBox.Visible = false;
                }
            }
            // With both optional rows hidden, the grid and pick button move up into their place.
            // With the designed positions, grid top 102 minus combo top 77 gives a gap of 25. The
            // grid moves to 77 and grows from 81 to 106 pixels, which matches the 25 that
            // AdjustHeight adds back only when a row is shown.
            if (!labelInsulator.Visible && !labelOwner.Visible)
            {
                var gap = Math.Abs(dataGridView1.Top - insulatorComboBox.Top);
                dataGridView1.Top -= gap;
                dataGridView1.Size = new Size(dataGridView1.Size.Width, dataGridView1.Height + gap);
                pickBays.Top -= gap;
                pickBays.Size = new Size(pickBays.Size.Width, pickBays.Height + gap);
            }

            // The symbol's character and colour come from the template's parent, not from the
            // span.
            SpanTemplate pTemplate = pSchema.LoadCases.Get(pAnalysis.EnvironmentKey).GetSpanOrDropTemplate(pSpan);
            SymbolDef pSymbol = pTemplate.Parent.Symbol;
            this.symbol.Text = pSymbol.Character;
            this.symbol.BackColor = ParseColor(pSymbol.Color);
            this.symbol.ForeColor = ContrastingColor(symbol.BackColor);

            dataGridView1.DefaultCellStyle.WrapMode = DataGridViewTriState.False;
            dataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            dataGridView1.AllowUserToAddRows = true;
            dataGridView1.AllowUserToDeleteRows = true;
            dataGridView1.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dataGridView1_RowsAdded);
            dataGridView1.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.dataGridView1_RowsRemoved);
            dataGridView1.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellValueChanged);
        }

        private System.Drawing.Color  ParseColor(SymbolDef.ColorDef pColor)
        {
            return Color.FromArgb(pColor.R, pColor.G, pColor.B);
        }

        /// <summary>
        /// The value computed here is inverted brightness. For the designer's badge colour
        /// (255,128,128) the weighted sum is about 166, so Luma is 1 - 166/255 ≈ 0.35 and the text
        /// is black. For pure red, Luma ≈ 0.70 and the text is white.
        /// </summary>
        private System.Drawing.Color ContrastingColor(System.Drawing.Color pColor)
        {
            // Calculate the perceptive luminance (aka luma) - human eye favors green color
            double Luma = 1 - (0.299 * pColor.R + 0.587 * pColor.G + 0.114 * pColor.B) / 255;

            int d = 0;
            if (Luma < 0.5)
                d = 0; // bright colors - black font
            else
                d = 255; // dark colors - white font

            return System.Drawing.Color.FromArgb(d, d, d);
        }

        public double AbsHeight()
        {
            return cSpan.HeightSpecification.AbsHeightInches(cAnalysis);
        }

        /// <summary>
        /// Each assignment below fires that control's change handler, which writes the same value
        /// back into the span.
        /// </summary>
        private void SpanControl_Load(object sender, EventArgs e)
        {
            spanTypeAndSubtype.Text = cSpan.ToString();
            measureFrom.SelectedIndex = (int)cSpan.HeightSpecification.Type;

            OCalcLE_Control.MakeLegalNumericUpDownValue(count, cSpan.Count);
            construction.SelectedIndex = (int)cSpan.Construction;

            construction.SelectedIndex = (int)cSpan.Construction;
            measureFrom.SelectedIndex =  (int)cSpan.HeightSpecification.Type;
            OCalcLE_Control.MakeLegalNumericUpDownValue(heightFt, cSpan.HeightSpecification.DistanceInFeet);

            RebuildBaysGrid();
        }

        /// <summary>
        /// Only pairs that pass IsValid reach the table. The next row edit rebuilds the span's list
        /// from the grid, so invalid pairs are then dropped from the span too.
        /// </summary>
        public void RebuildBaysGrid()
        {            
            cLoading = true;
            DataTable distsAndBearings = new DataTable();
            distsAndBearings.Columns.Add("Bay", typeof(string));
            distsAndBearings.Columns.Add("Dist", typeof(double));
            distsAndBearings.Columns.Add("Ang", typeof(double));            

            if (cSpan != null)
            {
                foreach (DistanceBearingPair pData in cSpan.DistancesAndBearings)
                {
                    if (pData.IsValid())
                    {
                        distsAndBearings.Rows.Add(pData.BayKey, pData.DistanceFt, pData.BearingDeg);
                    }
                }
            }            

            // Mono's grid sizes columns by every row while binding adds them one at a time, and
            // fails on rows that lack the new cell; the columns are sized once bound instead.
            dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            this.dataGridView1.DataSource = distsAndBearings;
            dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            AdjustHeight();
            cLoading = false;
        }

        /// <summary>
        /// Any row change rebuilds the whole list rather than patching the changed rows.
        /// </summary>
        private void dataGridView1_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            UpdateDistanceBearingData();
            AdjustHeight();
        }

        private void dataGridView1_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            UpdateDistanceBearingData();
            AdjustHeight();
        }

        private void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            UpdateDistanceBearingData();
        }

        /// <summary>
        /// Clears the span's list and re-reads every grid row. A row is kept only when it has three
        /// cells, both numbers parse, and the new pair passes IsValid. The blank new-entry row has
        /// empty cells that parse to NaN, so it is skipped.
        /// </summary>
        private void UpdateDistanceBearingData()
        {
            if (cLoading)
            {
                return;
            }
            cSpan.DistancesAndBearings.Clear();

            foreach (DataGridViewRow pRow in this.dataGridView1.Rows)
            {
                if (pRow.Cells.Count == 3)
                {
                    // An empty bay cell becomes an empty string here rather than stopping the row.
                    var bayKey = ParseString(pRow.Cells[0].Value);
                    var pDist = ParseDval(pRow.Cells[1].Value);
                    if (!Double.IsNaN(pDist))
                    {
                        var pAngle = ParseDval(pRow.Cells[2].Value);
                        if (!Double.IsNaN(pAngle))
                        {
                            DistanceBearingPair pToInsert = new DistanceBearingPair(bayKey, pDist, pAngle);
                            if (pToInsert.IsValid())
                            {
                                cSpan.DistancesAndBearings.Add(pToInsert);
                            }
                        }
                    }
                }
            }
            // Redraws the bearing diagram from the rebuilt list.
            pickBays.Invalidate();
        }

        private String ParseString(object pInput)
        {
            if (pInput == null)
            {
                return String.Empty;
            }
            return pInput.ToString();
        }

        /// <summary>
        /// Parses with the current culture. "12.5" gives 12.5, while null, empty or non-numeric
        /// input gives NaN, which callers treat as "skip this row".
        /// </summary>
        private double ParseDval(object pInput)
        {
            if (pInput == null)
            {
                return Double.NaN;
            }
            double pTry;
            if (Double.TryParse(pInput.ToString(), out pTry))
            {
                return pTry;
            }
            return Double.NaN;
        }

        /// <summary>
        /// Rows.Count includes the new-entry row. For example, three rows of 22 pixels give 111 +
        /// 66 = 177, or 202 when the owner or insulator row is shown. With no rows the height is
        /// left unchanged. When collapsed, the 34-pixel height keeps only the top line with the
        /// badge, title and toggle button.
        /// </summary>
        public void AdjustHeight()
        {
            if (cExpanded)
            {
                if (dataGridView1.Rows.Count > 0)
                {
                    int rowHeight = dataGridView1.Rows[0].Height;
                    int newHeight = 111 + (dataGridView1.Rows.Count * rowHeight);
                    if (labelInsulator.Visible || labelOwner.Visible)
                    {
                        newHeight += 25;
                    }
                    this.Height = newHeight;
                }
            }
            else
            {
                this.Height = 55 - 21;
            }
        }

        /// <summary>
        /// An OK from the dialog replaces the span's list wholesale with copies of the chosen
        /// pairs. Cancel leaves the list untouched.
        /// </summary>
        private void pickBays_Click(object sender, EventArgs e)
        {
            using (PickBays pPicker = new PickBays(cAnalysis))
            {
                if (pPicker.ShowDialog(this) == DialogResult.OK)
                {
                    cSpan.DistancesAndBearings.Clear();
                    foreach (DistanceBearingPair pData in pPicker.SelectedBays)
                    {
                        cSpan.DistancesAndBearings.Add( new DistanceBearingPair(pData.BayKey, pData.DistanceFt, pData.BearingDeg));
                    }

                    // Rebinding under cLoading keeps the grid events from re-reading the list just
                    // written.
                    RebuildBaysGrid();
                }
            }
        }

        /// <summary>
        /// The designer limits this box to 1–10, so the cast never loses a fraction.
        /// </summary>
        private void count_ValueChanged(object sender, EventArgs e)
        {
            cSpan.Count = (int)count.Value;
        }

        /// <summary>
        /// The designer sets the range to 0–200 feet in steps of 0.25.
        /// </summary>
        private void heightFt_ValueChanged(object sender, EventArgs e)
        {
            cSpan.HeightSpecification.DistanceInFeet = (double)heightFt.Value;
        }

        /// <summary>
        /// The cast maps the list position directly onto ConstructionCode, so the designer's item
        /// order must match that enum.
        /// </summary>
        private void construction_SelectedIndexChanged(object sender, EventArgs e)
        {
            cSpan.Construction = (CollectedSpan.ConstructionCode)construction.SelectedIndex;
        }
    
        /// <summary>
        /// Position 0 ("Groundline up") and 1 ("Tip down") map directly onto MeasurementType.
        /// </summary>
        private void measureFrom_SelectedIndexChanged(object sender, EventArgs e)
        {
            cSpan.HeightSpecification.Type = (HeightSpecification.MeasurementType)measureFrom.SelectedIndex;
        }

        /// <summary>
        /// The arrow shows the current state. The height change happens in AdjustHeight.
        /// </summary>
        private void buttonDrop_Click(object sender, EventArgs e)
        {
            cExpanded = !cExpanded;
            if (cExpanded)
            {
                buttonDrop.Text = "▼";
            }
            else
            {
                buttonDrop.Text = "▲";
            }
            this.AdjustHeight();
        }

        /// <summary>
        /// Hands the span to the parent control's context menu.
        /// </summary>
        private void symbol_Click(object sender, EventArgs e)
        {
            cOCalcLE_Control.CollctedItemContextMenu(cSpan);
        }

        /// <summary>
        /// At the designed 70 by 81 client size, diam is 67, rad is 33.5 and the centre is (35,40),
        /// using integer halves. Bearings run clockwise from straight up: 0° ends at (35, 6.5) and
        /// 90° at (68.5, 40).
        /// </summary>
        private void pickBays_Paint(object sender, PaintEventArgs e)
        {
            float diam = (float)(Math.Min(pickBays.ClientRectangle.Width, pickBays.ClientRectangle.Height)) - 3;
            float rad = diam / 2;
            PointF centerPoint = new PointF((float)(pickBays.ClientRectangle.Width / 2), (float)(pickBays.ClientRectangle.Height / 2));
            RectangleF dotRect = new RectangleF(centerPoint.X - rad, centerPoint.Y - rad, diam, diam);
            e.Graphics.FillEllipse(Brushes.LightBlue, dotRect);
            foreach (DistanceBearingPair pPair in cSpan.DistancesAndBearings)
            {
                e.Graphics.DrawLine(Pens.Blue, centerPoint, new PointF(centerPoint.X + (float)Math.Sin(pPair.BearingRadians()) * rad, centerPoint.Y + (float)(-Math.Cos(pPair.BearingRadians())) * rad));
            }
        }

        /// <summary>
        /// The list is drop-down only, so a change always comes from one of the added items.
        /// </summary>
        private void ownerComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            cSpan.Owner = ownerComboBox.SelectedItem.ToString();
        }

        private void insulatorComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            cSpan.Insulator   = insulatorComboBox.SelectedItem.ToString();
        }        
    }
}
