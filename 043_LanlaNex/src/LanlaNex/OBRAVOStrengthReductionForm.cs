/*
 * Lets the user edit one PoleStrengthCalculator (ground-line circumference, shell rot, heart rot
 * and a list of damage reductions) and recalculates its effective circumference after every
 * change. Lengths are held in inches inside the calculator; ShowUnits and ReadUnits convert to and
 * from centimetres at the controls when the metric convention is active. The list view mirrors the
 * calculator's four reduction lists. Adding or removing rows rebuilds those lists from the row
 * text, while editing replaces the calculator with the dialog's result and regenerates the rows.
 * The form closes with DialogResult OK from Apply and Abort from Clear, and the caller then reads
 * StrengthCalcData and EffectiveCircumference.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PoleCalc;

namespace LanlaNex
{
    public class PPLStrengthReductionForm : Form
    {
        /// <summary>
        /// The calculator this form edits and recalculates; EditReduction replaces it with a new
        /// instance when an edit is confirmed.
        /// </summary>
        PoleStrengthCalculator cStrengthCalc;
        /// <summary>
        /// Prior effective circumference in inches, shown read-only in origEffectiveCiricum; NaN
        /// displays as "Unset", and a value never assigned stays 0 and displays as 0.00.
        /// </summary>
        double cOriginalEffectiveCircum;

        private IContainer components = null;
        private Label label1;
        private Label label2;
        private Label label3;
        private ListView listViewReductions;
        private NumericUpDown numericUpDownHeartRotShellThickness;
        private Button buttonAddReduction;
        private Button buttonRemoveReduction;
        private Button buttonEditReduction;
        private NumericUpDown numericUpDownShellRotCircum;
        private NumericUpDown numericUpDownOrigGLCircum;
        private CheckBox checkBoxIncludeHeartRot;
        private Label label8;
        private TextBox textBoxEffectiveCircumference;
        private Button buttonApply;
        private TextBox origEffectiveCiricum;
        private Label label4;
        private Button button1;

        /// <summary>
        /// Must be non-null before Load runs when the parameterless constructor is used, since Load
        /// and every handler dereference cStrengthCalc.
        /// </summary>
        public PoleStrengthCalculator StrengthCalcData
        {
            get { return cStrengthCalc; }
            set { cStrengthCalc = value; }
        }

        /// <summary>
        /// Asymmetric by design of the code: the setter only records the prior value for display,
        /// while the getter returns the value computed by the calculator.
        /// </summary>
        public double EffectiveCircumference
        {
            get { return cStrengthCalc.m_Effective_Circumference; }
            set { cOriginalEffectiveCircum = value;  }
        }

        public PPLStrengthReductionForm()
        {
            InitializeComponent();
            // Apply sets OK and Clear sets Abort; this starting value is what the form holds
            // outside those two paths.
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// pOrigGLCircum is used only when no calculator is supplied; a supplied calculator keeps
        /// its own ground-line circumference.
        /// </summary>
        public PPLStrengthReductionForm(double pOrigGLCircum, PoleStrengthCalculator pStrengthData)
            : this()
        {
            if (pStrengthData == null)
            {
                cStrengthCalc = new PoleStrengthCalculator();
                cStrengthCalc.m_OrigGlCircum = pOrigGLCircum;
                cStrengthCalc.m_Heart_Rot_Shell_Thickness = cStrengthCalc.DefaultHeartRotShellThickness;
            }
            else
                cStrengthCalc = pStrengthData;

        }

        /// <summary>
        /// Sub-item indices of a list row; the order must match the columns added in Load and the
        /// string arrays built by GenerateListViewItem, because RebuildReductionData reads cells by
        /// these indices.
        /// </summary>
        enum ReductionField { DamageType = 0, LengthOrThickness = 1, Depth = 2, Location = 3 }

        private void OBRAVOStrengthReductionForm_Load(object sender, EventArgs e)
        {
            #region TranslateHeartRotOnLoad
            // Round-trips through ReadUnits below, so the comparison with the default thickness
            // happens in inches.
            double shell_thickness = ShowUnits(cStrengthCalc.m_Heart_Rot_Shell_Thickness);
            #endregion TranslateHeartRotOnLoad

            numericUpDownOrigGLCircum.Text = ShowUnits(cStrengthCalc.m_OrigGlCircum).ToString();
            numericUpDownShellRotCircum.Text = ShowUnits(cStrengthCalc.m_ShellRot_Circum).ToString();

            // Heart rot counts as included only when the stored thickness differs from the default
            // at six decimals; a calculator still at the default loads with the box unchecked.
            if (Math.Round(ReadUnits(shell_thickness), 6) != Math.Round(cStrengthCalc.DefaultHeartRotShellThickness, 6))
            {
                checkBoxIncludeHeartRot.Checked = true;
                numericUpDownHeartRotShellThickness.Text = shell_thickness.ToString();
            }

            // Setup the list control properties
            int columns = Enum.GetValues(typeof(ReductionField)).GetUpperBound(0) + 1;
            // Four enum values give four equal columns, e.g. a 568-pixel-wide client area gives
            // 142 pixels each.
            string units = "(in)";
            if (OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.METRIC)
            {
                units = "(cm)";

                // Only labels directly on the form are touched, and only their "(in)" text is
                // swapped.
                foreach (Control ctrl in this.Controls)
                {
                    if (ctrl is Label)
                        ctrl.Text = ctrl.Text.Replace("(in)", units);
                }
            }

            listViewReductions.Columns.Add("Damage Type").Width = listViewReductions.ClientSize.Width / columns;
            listViewReductions.Columns.Add("Length/Thickness " + units).Width = listViewReductions.ClientSize.Width / columns;
            listViewReductions.Columns.Add("Depth " + units).Width = listViewReductions.ClientSize.Width / columns;
            listViewReductions.Columns.Add("Direction").Width = listViewReductions.ClientSize.Width / columns;

            GenerateListViewItems();

            buttonEditReduction.Enabled = false;
            buttonRemoveReduction.Enabled = false;
            UpdateStrengthCalcResults();

            // With no reductions and no heart rot there is nothing for a prior value to describe,
            // so "Unset" is shown whatever cOriginalEffectiveCircum holds.
            if (listViewReductions.Items.Count == 0 && !checkBoxIncludeHeartRot.Checked)
                origEffectiveCiricum.Text = "Unset";
            else // we have some reductions...
            {
                if (Double.IsNaN(cOriginalEffectiveCircum))
                    origEffectiveCiricum.Text = "Unset";
                else
                {
                    if (OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.METRIC)
                        origEffectiveCiricum.Text = OBRAVOGridModel.Attribute.InchesToCentimeters(cOriginalEffectiveCircum).ToString("0.00");
                    else
                        origEffectiveCiricum.Text = cOriginalEffectiveCircum.ToString("0.00");
                }
            }

        }

        /// <summary>
        /// Converts an inch value for display; ReadUnits is its inverse for values typed in the
        /// controls.
        /// </summary>
        private double ShowUnits(double pValue)
        {
            if (OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.METRIC)
                return OBRAVOGridModel.Attribute.InchesToCentimeters(pValue);
            else
                return pValue;
        }

        private double ReadUnits(double pValue)
        {
            if (OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.METRIC)
                return OBRAVOGridModel.Attribute.CentimetersToInches(pValue);
            else
                return pValue;
        }

        /// <summary>
        /// Row layout shared by all four overloads: type name, width or thickness, depth (both at
        /// two decimals in display units), location in degrees; Tag keeps the reduction object that
        /// EditReduction looks up.
        /// </summary>
        private ListViewItem GenerateListViewItem(ArcReduction pArc)
        {
            return new ListViewItem(new string[] { "Arc Damage", String.Format("{0:F2}", ShowUnits(pArc.cArcLength)), String.Format("{0:F2}", ShowUnits(pArc.cArcDepth)), DataHelper.RadiansToDegrees(pArc.ArcLocation).ToString() }) { Tag = pArc };
        }

        private ListViewItem GenerateListViewItem(PieReduction pPie)
        {
            return new ListViewItem(new string[] { "Pie Damage", String.Format("{0:F2}", ShowUnits(pPie.cPieWidth)), String.Format("{0:F2}", ShowUnits(pPie.cPieDepth)), DataHelper.RadiansToDegrees(pPie.PieLocation).ToString() }) { Tag = pPie };
        }

        private ListViewItem GenerateListViewItem(PocketReduction pPocket)
        {
            return new ListViewItem(new string[] { "Pocket Damage", String.Format("{0:F2}", ShowUnits(pPocket.cPocketShellThickness)), String.Format("{0:F2}", ShowUnits(pPocket.cPocketTotalDepth)), DataHelper.RadiansToDegrees(pPocket.PocketLocation).ToString() }) { Tag = pPocket };
        }

        private ListViewItem GenerateListViewItem(SlotReduction pSlot)
        {
            return new ListViewItem(new string[] { "Slot Damage", String.Format("{0:F2}", ShowUnits(pSlot.cSlotWidth)), String.Format("{0:F2}", ShowUnits(pSlot.cSlotDepth)), DataHelper.RadiansToDegrees(pSlot.SlotLocation).ToString() }) { Tag = pSlot };
        }

        /// <summary>
        /// Appends without clearing, so callers must start from an empty list; rows come out
        /// grouped as arcs, pies, pockets, then slots.
        /// </summary>
        private void GenerateListViewItems()
        {
            foreach (ArcReduction arc in cStrengthCalc.m_Trimmer_Damages)
            {
                listViewReductions.Items.Add(GenerateListViewItem(arc));
            }

            foreach (PieReduction pie in cStrengthCalc.m_Exposed_Pockets)
            {
                listViewReductions.Items.Add(GenerateListViewItem(pie));
            }

            foreach (PocketReduction pocket in cStrengthCalc.m_Enclosed_Pockets)
            {
                listViewReductions.Items.Add(GenerateListViewItem(pocket));
            }

            foreach (SlotReduction slot in cStrengthCalc.m_Impact_Damages)
            {
                listViewReductions.Items.Add(GenerateListViewItem(slot));
            }
        }

        /// <summary>
        /// Shell rot circumference cannot exceed ground-line circumference: e.g. lowering this to
        /// 30 with shell rot at 32 sets shell rot to 30, which runs its own handler before the new
        /// maximum and this value are stored.
        /// </summary>
        private void numericUpDownOrigGLCircum_ValueChanged(object sender, EventArgs e)
        {
            if(numericUpDownShellRotCircum.Value > numericUpDownOrigGLCircum.Value)
                numericUpDownShellRotCircum.Value = numericUpDownOrigGLCircum.Value;

            // No maximum is set on this control in InitializeComponent, so the NumericUpDown
            // default limits the ground-line value.
            numericUpDownShellRotCircum.Maximum = numericUpDownOrigGLCircum.Value;

            cStrengthCalc.m_OrigGlCircum = ReadUnits((double)numericUpDownOrigGLCircum.Value);

            if (checkBoxIncludeHeartRot.Checked == false)
                cStrengthCalc.m_Heart_Rot_Shell_Thickness = cStrengthCalc.DefaultHeartRotShellThickness;

            UpdateStrengthCalcResults();
        }

        private void numericUpDownShellRotCircum_ValueChanged(object sender, EventArgs e)
        {
            cStrengthCalc.m_ShellRot_Circum = ReadUnits((double)numericUpDownShellRotCircum.Value);

            // Heart-rot shell thickness is capped at the shell rot radius, circumference divided
            // by 2π: e.g. 31.42 gives about 5.00, so a thickness of 6 is cut to 5.00.
            if ((double)numericUpDownShellRotCircum.Value / (2.0 * Math.PI) < (double)numericUpDownHeartRotShellThickness.Value)
            {
                // Setting Value fires the thickness handler, which stores the clamped value;
                // unchecking on the next line then replaces it with the default, so the order
                // matters.
                numericUpDownHeartRotShellThickness.Value = (decimal)((double)numericUpDownShellRotCircum.Value / (2.0 * Math.PI));
                checkBoxIncludeHeartRot.Checked = false;
            }

            numericUpDownHeartRotShellThickness.Maximum = (decimal)((double)numericUpDownShellRotCircum.Value / (2.0 * Math.PI));

            // Keeps the calculator at the default thickness whenever heart rot is excluded, even
            // if the thickness control changed above.
            if (checkBoxIncludeHeartRot.Checked == false)
                cStrengthCalc.m_Heart_Rot_Shell_Thickness = cStrengthCalc.DefaultHeartRotShellThickness;

            UpdateStrengthCalcResults();
        }

        private void numericUpDownHeartRotShellThickness_ValueChanged(object sender, EventArgs e)
        {
            // Runs whether or not heart rot is checked, so callers that change the control while
            // unchecked must reset the default afterwards, as the shell rot handler does.
            cStrengthCalc.m_Heart_Rot_Shell_Thickness = ReadUnits((double)numericUpDownHeartRotShellThickness.Value);

            UpdateStrengthCalcResults();
        }

        private void checkBoxIncludeHeartRot_CheckedChanged(object sender, EventArgs e)
        {
            numericUpDownHeartRotShellThickness.Enabled = checkBoxIncludeHeartRot.Checked;
            // Refreshes the radius cap here as well, since the shell rot value may have changed
            // while the control was disabled.
            numericUpDownHeartRotShellThickness.Maximum = (decimal)((double)numericUpDownShellRotCircum.Value / (2.0 * Math.PI));

            if (checkBoxIncludeHeartRot.Checked == false)
                cStrengthCalc.m_Heart_Rot_Shell_Thickness = cStrengthCalc.DefaultHeartRotShellThickness;
            else
                cStrengthCalc.m_Heart_Rot_Shell_Thickness = ReadUnits((double)numericUpDownHeartRotShellThickness.Value);

            UpdateStrengthCalcResults();
        }

        private void buttonAddReduction_Click(object sender, EventArgs e)
        {
            // Unlike EditReduction, this dialog receives the live calculator rather than a copy.
            OBRAVOStrengthReductionAttributeEntry dlgAttribEntry = new OBRAVOStrengthReductionAttributeEntry(cStrengthCalc);

            if (dlgAttribEntry.ShowDialog() == DialogResult.OK)
            {
                ListViewItem lvi = null;

                // Maps the dialog's reported type to the matching row overload; an unrecognised
                // type leaves lvi null and no row is added.
                if (dlgAttribEntry.ReductionItemType == typeof(ArcReduction))
                    lvi = GenerateListViewItem(dlgAttribEntry.ReductionItem as ArcReduction);
                else if (dlgAttribEntry.ReductionItemType == typeof(PieReduction))
                    lvi = GenerateListViewItem(dlgAttribEntry.ReductionItem as PieReduction);
                else if (dlgAttribEntry.ReductionItemType == typeof(SlotReduction))
                    lvi = GenerateListViewItem(dlgAttribEntry.ReductionItem as SlotReduction);
                else if (dlgAttribEntry.ReductionItemType == typeof(PocketReduction))
                    lvi = GenerateListViewItem(dlgAttribEntry.ReductionItem as PocketReduction);

                if (lvi != null)
                {
                    listViewReductions.Items.Add(lvi);
                    // The four lists are rebuilt from every row's text, so the new reduction
                    // enters the calculator only through its displayed values.
                    RebuildReductionData();
                }

                UpdateStrengthCalcResults();
            }

            // Runs whether or not the dialog was confirmed, keeping Edit and Remove in step with
            // the selection.
            UpdateControlStates();

        }

        private void buttonRemoveReduction_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem lvi in listViewReductions.SelectedItems)
            {
                listViewReductions.Items.Remove(lvi);
            }

            // Rebuilding from the remaining rows is what removes the deleted reductions from the
            // calculator.
            RebuildReductionData();
            UpdateStrengthCalcResults();

            UpdateControlStates();
        }

        private void buttonEditReduction_Click(object sender, EventArgs e)
        {
            OBRAVOMain.DebugAssert(listViewReductions.SelectedItems.Count == 1);

            // The Edit button is enabled only for a single selection, so this check normally
            // passes.
            if (listViewReductions.SelectedItems.Count == 1)
                EditReduction(listViewReductions.SelectedItems[0]);
        }

        /// <summary>
        /// Shares the edit path with the Edit button, using the first selected row.
        /// </summary>
        private void listViewReductions_DoubleClick(object sender, EventArgs e)
        {
            OBRAVOMain.DebugAssert(listViewReductions.SelectedItems.Count == 1);

            EditReduction(listViewReductions.SelectedItems[0]);
        }

        private void listViewReductions_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateControlStates();
        }

        private void EditReduction(ListViewItem lvi)
        {
            Type reduceType = null;
            int reduceIndex = -1;

            // The row's first cell picks which calculator list to search; the strings must match
            // those written by GenerateListViewItem.
            switch (lvi.Text)
            {
                case "Slot Damage":
                    reduceType = typeof(SlotReduction);
                    foreach (SlotReduction red in cStrengthCalc.m_Impact_Damages)
                    {
                        // Equals decides the match; if several entries match, the last one's index
                        // wins, and with none the index stays -1.
                        if (red.Equals(lvi.Tag as SlotReduction))
                            reduceIndex = cStrengthCalc.m_Impact_Damages.IndexOf(red);
                    }
                    break;
                case "Pie Damage":
                    reduceType = typeof(PieReduction);
                    foreach (PieReduction red in cStrengthCalc.m_Exposed_Pockets)
                    {
                        if (red.Equals(lvi.Tag as PieReduction))
                            reduceIndex = cStrengthCalc.m_Exposed_Pockets.IndexOf(red);
                    }
                    break;
                case "Pocket Damage":
                    reduceType = typeof(PocketReduction);
                    foreach (PocketReduction red in cStrengthCalc.m_Enclosed_Pockets)
                    {
                        if (red.Equals(lvi.Tag as PocketReduction))
                            reduceIndex = cStrengthCalc.m_Enclosed_Pockets.IndexOf(red);
                    }
                    break;
                case "Arc Damage":
                    reduceType = typeof(ArcReduction);
                    foreach (ArcReduction red in cStrengthCalc.m_Trimmer_Damages)
                    {
                        if (red.Equals(lvi.Tag as ArcReduction))
                            reduceIndex = cStrengthCalc.m_Trimmer_Damages.IndexOf(red);
                    }
                    break;
                // An unknown type leaves reduceType null and reduceIndex -1, and the dialog still
                // opens with them.
                default:
                    OBRAVOMain.DebugFail("Unsupported reduction type encountered");
                    break;
            }

            // The dialog works on a copy from DataHelper.DeepCopy, and the form adopts the
            // dialog's calculator only on OK.
            OBRAVOStrengthReductionAttributeEntry dlgAttribEntry = new OBRAVOStrengthReductionAttributeEntry(
                DataHelper.DeepCopy<PoleStrengthCalculator>(cStrengthCalc), lvi.Tag, reduceType, reduceIndex);

            if (dlgAttribEntry.ShowDialog() == DialogResult.OK)
            {
                cStrengthCalc = dlgAttribEntry.StrengthCalcData;

                // Rows are rebuilt from the new calculator's lists rather than parsed, so they
                // come back grouped by type and may reorder.
                listViewReductions.Items.Clear();
                GenerateListViewItems();

                UpdateStrengthCalcResults();
            }

            UpdateControlStates();
        }

        /// <summary>
        /// Called after every input change so the read-only box always shows the calculator's
        /// current result, two decimals in display units.
        /// </summary>
        private void UpdateStrengthCalcResults()
        {
            cStrengthCalc.CalculatePoleStrength();

            textBoxEffectiveCircumference.Text = String.Format("{0:F2}", ShowUnits(cStrengthCalc.m_Effective_Circumference));
        }

        private void UpdateControlStates()
        {
            // Edit needs exactly one selected row; Remove accepts one or more.
            buttonEditReduction.Enabled = (listViewReductions.SelectedItems.Count == 1 ? true : false);
            buttonRemoveReduction.Enabled = (listViewReductions.SelectedItems.Count >= 1 ? true : false);
        }

        /// <summary>
        /// Makes the list view the source of truth: all four lists are cleared and refilled in row
        /// order from the cell text.
        /// </summary>
        private void RebuildReductionData()
        {
            cStrengthCalc.m_Impact_Damages.Clear();
            cStrengthCalc.m_Exposed_Pockets.Clear();
            cStrengthCalc.m_Enclosed_Pockets.Clear();
            cStrengthCalc.m_Trimmer_Damages.Clear();

            foreach (ListViewItem lvi in listViewReductions.Items)
            {
                double dLengthOrThickness = 0.0;
                double dLocation = 0.0;
                double dDepth = 0.0;

                // A cell that fails to parse leaves its value at 0, since TryParse writes 0 on
                // failure.
                Double.TryParse(lvi.SubItems[(int)ReductionField.Location].Text, out dLocation);
                Double.TryParse(lvi.SubItems[(int)ReductionField.Depth].Text, out dDepth);
                Double.TryParse(lvi.SubItems[(int)ReductionField.LengthOrThickness].Text, out dLengthOrThickness);

                // Values pass through the two-decimal display text, so a rebuilt reduction carries
                // the rounded number, e.g. an inch length of 1.234 shown as 1.23 is rebuilt as
                // 1.23.
                dDepth = ReadUnits(dDepth);
                dLengthOrThickness = ReadUnits(dLengthOrThickness);

                // Rows whose type text matches none of the four cases are dropped from the
                // calculator.
                string redType = lvi.SubItems[(int)ReductionField.DamageType].Text;
                switch (redType)
                {
                    case "Slot Damage":
                        // Location is stored in degrees in the row and converted back to radians
                        // for the reduction.
                        SlotReduction s = new SlotReduction(DataHelper.DegreesToRadians(dLocation), dLengthOrThickness, dDepth);
                        cStrengthCalc.m_Impact_Damages.Add(s);
                        break;
                    case "Pie Damage":
                        PieReduction p = new PieReduction(DataHelper.DegreesToRadians(dLocation), dLengthOrThickness, dDepth);
                        cStrengthCalc.m_Exposed_Pockets.Add(p);
                        break;
                    case "Pocket Damage":
                        PocketReduction pr = new PocketReduction(DataHelper.DegreesToRadians(dLocation), dLengthOrThickness, dDepth);
                        cStrengthCalc.m_Enclosed_Pockets.Add(pr);
                        break;
                    case "Arc Damage":
                        ArcReduction a = new ArcReduction(DataHelper.DegreesToRadians(dLocation), dLengthOrThickness, dDepth);
                        cStrengthCalc.m_Trimmer_Damages.Add(a);
                        break;
                }
            }
        }

        private void buttonApply_Click(object sender, EventArgs e)
        {
            string message = "This will close the current Strength Calculator session and " +
                "apply an effective circumference of \"" +
                textBoxEffectiveCircumference.Text +   "\" to the pole that is currently open.   This value will be used in " +
                "calculating the GL capacity.\n\nContinue?"
                ;
            // The second button (No) is the default, so pressing Enter cancels; only Yes closes
            // with OK.
            if (OBRAVOMessageBox.Show(message, "Apply Effective Circumference", MessageBoxButtons.YesNo,
                MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {

                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            string message = "This will close the current Strength Calculator session and " +
                "clear the \"Apply Effective Circumference\" flag so that the " +
                "default or measured value is used.\n\nContinue?"
                ;
            if (OBRAVOMessageBox.Show(message, "Clear Effective Circumference", MessageBoxButtons.YesNo,
                MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {

                // Abort tells the caller to clear the applied effective circumference rather than
                // apply one.
                DialogResult = DialogResult.Abort;
                Close();
            }
        }

        /// <summary>
        /// Disposes the designer container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out the controls and wires the event handlers; the decimal {1, 0, 0,
        /// 65536} values use scale 1, giving 0.1 for increments, the heart-rot thickness minimum
        /// and its start value.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(OBRAVOStrengthReductionForm));
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.listViewReductions = new ListView();
            this.numericUpDownHeartRotShellThickness = new NumericUpDown();
            this.buttonAddReduction = new Button();
            this.buttonRemoveReduction = new Button();
            this.buttonEditReduction = new Button();
            this.numericUpDownShellRotCircum = new NumericUpDown();
            this.numericUpDownOrigGLCircum = new NumericUpDown();
            this.checkBoxIncludeHeartRot = new CheckBox();
            this.label8 = new Label();
            this.textBoxEffectiveCircumference = new TextBox();
            this.buttonApply = new Button();
            this.origEffectiveCiricum = new TextBox();
            this.label4 = new Label();
            this.button1 = new Button();
            ((ISupportInitialize)(this.numericUpDownHeartRotShellThickness)).BeginInit();
            ((ISupportInitialize)(this.numericUpDownShellRotCircum)).BeginInit();
            ((ISupportInitialize)(this.numericUpDownOrigGLCircum)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(9, 13);
            this.label1.Name = "label1";
            this.label1.Size = new Size(134, 13);
            this.label1.TabIndex = 11;
            this.label1.Text = "Orig. GL Circumference (in)";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(9, 38);
            this.label2.Name = "label2";
            this.label2.Size = new Size(138, 13);
            this.label2.TabIndex = 12;
            this.label2.Text = "Shell Rot Circumference (in)";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(302, 40);
            this.label3.Name = "label3";
            this.label3.Size = new Size(148, 13);
            this.label3.TabIndex = 14;
            this.label3.Text = "Heart Rot Shell Thickness (in)";
            // 
            // listViewReductions
            // 
            this.listViewReductions.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.listViewReductions.FullRowSelect = true;
            this.listViewReductions.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.listViewReductions.HideSelection = false;
            this.listViewReductions.Location = new Point(12, 130);
            this.listViewReductions.Name = "listViewReductions";
            this.listViewReductions.Size = new Size(568, 243);
            this.listViewReductions.TabIndex = 8;
            this.listViewReductions.UseCompatibleStateImageBehavior = false;
            this.listViewReductions.View = View.Details;
            this.listViewReductions.SelectedIndexChanged += new EventHandler(this.listViewReductions_SelectedIndexChanged);
            this.listViewReductions.DoubleClick += new EventHandler(this.listViewReductions_DoubleClick);
            // 
            // numericUpDownHeartRotShellThickness
            // 
            this.numericUpDownHeartRotShellThickness.DecimalPlaces = 2;
            this.numericUpDownHeartRotShellThickness.Enabled = false;
            this.numericUpDownHeartRotShellThickness.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.numericUpDownHeartRotShellThickness.Location = new Point(470, 38);
            this.numericUpDownHeartRotShellThickness.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
            this.numericUpDownHeartRotShellThickness.Name = "numericUpDownHeartRotShellThickness";
            this.numericUpDownHeartRotShellThickness.Size = new Size(110, 20);
            this.numericUpDownHeartRotShellThickness.TabIndex = 4;
            this.numericUpDownHeartRotShellThickness.Value = new decimal(new int[] { 1, 0, 0, 65536 });
            this.numericUpDownHeartRotShellThickness.ValueChanged += new EventHandler(this.numericUpDownHeartRotShellThickness_ValueChanged);
            // 
            // buttonAddReduction
            // 
            this.buttonAddReduction.Location = new Point(12, 89);
            this.buttonAddReduction.Name = "buttonAddReduction";
            this.buttonAddReduction.Size = new Size(149, 35);
            this.buttonAddReduction.TabIndex = 5;
            this.buttonAddReduction.Text = "Add...";
            this.buttonAddReduction.UseVisualStyleBackColor = true;
            this.buttonAddReduction.Click += new EventHandler(this.buttonAddReduction_Click);
            // 
            // buttonRemoveReduction
            // 
            this.buttonRemoveReduction.Anchor = AnchorStyles.Top;
            this.buttonRemoveReduction.Location = new Point(225, 89);
            this.buttonRemoveReduction.Name = "buttonRemoveReduction";
            this.buttonRemoveReduction.Size = new Size(149, 35);
            this.buttonRemoveReduction.TabIndex = 6;
            this.buttonRemoveReduction.Text = "Remove...";
            this.buttonRemoveReduction.UseVisualStyleBackColor = true;
            this.buttonRemoveReduction.Click += new EventHandler(this.buttonRemoveReduction_Click);
            // 
            // buttonEditReduction
            // 
            this.buttonEditReduction.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.buttonEditReduction.Location = new Point(431, 89);
            this.buttonEditReduction.Name = "buttonEditReduction";
            this.buttonEditReduction.Size = new Size(149, 35);
            this.buttonEditReduction.TabIndex = 7;
            this.buttonEditReduction.Text = "Edit...";
            this.buttonEditReduction.UseVisualStyleBackColor = true;
            this.buttonEditReduction.Click += new EventHandler(this.buttonEditReduction_Click);
            // 
            // numericUpDownShellRotCircum
            // 
            this.numericUpDownShellRotCircum.DecimalPlaces = 2;
            this.numericUpDownShellRotCircum.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.numericUpDownShellRotCircum.Location = new Point(167, 36);
            this.numericUpDownShellRotCircum.Name = "numericUpDownShellRotCircum";
            this.numericUpDownShellRotCircum.Size = new Size(110, 20);
            this.numericUpDownShellRotCircum.TabIndex = 1;
            this.numericUpDownShellRotCircum.ValueChanged += new EventHandler(this.numericUpDownShellRotCircum_ValueChanged);
            // 
            // numericUpDownOrigGLCircum
            // 
            this.numericUpDownOrigGLCircum.DecimalPlaces = 2;
            this.numericUpDownOrigGLCircum.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.numericUpDownOrigGLCircum.Location = new Point(167, 11);
            this.numericUpDownOrigGLCircum.Name = "numericUpDownOrigGLCircum";
            this.numericUpDownOrigGLCircum.Size = new Size(110, 20);
            this.numericUpDownOrigGLCircum.TabIndex = 0;
            this.numericUpDownOrigGLCircum.ValueChanged += new EventHandler(this.numericUpDownOrigGLCircum_ValueChanged);
            // 
            // checkBoxIncludeHeartRot
            // 
            this.checkBoxIncludeHeartRot.AutoSize = true;
            this.checkBoxIncludeHeartRot.Location = new Point(470, 16);
            this.checkBoxIncludeHeartRot.Name = "checkBoxIncludeHeartRot";
            this.checkBoxIncludeHeartRot.Size = new Size(110, 17);
            this.checkBoxIncludeHeartRot.TabIndex = 3;
            this.checkBoxIncludeHeartRot.Text = "Include Heart Rot";
            this.checkBoxIncludeHeartRot.UseVisualStyleBackColor = true;
            this.checkBoxIncludeHeartRot.CheckedChanged += new EventHandler(this.checkBoxIncludeHeartRot_CheckedChanged);
            // 
            // label8
            // 
            this.label8.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.label8.AutoSize = true;
            this.label8.Location = new Point(13, 405);
            this.label8.Name = "label8";
            this.label8.Size = new Size(190, 13);
            this.label8.TabIndex = 15;
            this.label8.Text = "Calculated Effective Circumference (in)";
            // 
            // textBoxEffectiveCircumference
            // 
            this.textBoxEffectiveCircumference.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.textBoxEffectiveCircumference.Location = new Point(227, 402);
            this.textBoxEffectiveCircumference.Name = "textBoxEffectiveCircumference";
            this.textBoxEffectiveCircumference.ReadOnly = true;
            this.textBoxEffectiveCircumference.Size = new Size(112, 20);
            this.textBoxEffectiveCircumference.TabIndex = 16;
            // 
            // buttonApply
            // 
            this.buttonApply.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.buttonApply.Location = new Point(361, 379);
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Size = new Size(219, 32);
            this.buttonApply.TabIndex = 9;
            this.buttonApply.Text = "Apply Effective Circumference";
            this.buttonApply.UseVisualStyleBackColor = true;
            this.buttonApply.Click += new EventHandler(this.buttonApply_Click);
            // 
            // origEffectiveCiricum
            // 
            this.origEffectiveCiricum.Location = new Point(167, 62);
            this.origEffectiveCiricum.Name = "origEffectiveCiricum";
            this.origEffectiveCiricum.ReadOnly = true;
            this.origEffectiveCiricum.Size = new Size(110, 20);
            this.origEffectiveCiricum.TabIndex = 2;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(9, 65);
            this.label4.Name = "label4";
            this.label4.Size = new Size(126, 13);
            this.label4.TabIndex = 13;
            this.label4.Text = "Orig Effective Circumf (in)";
            // 
            // button1
            // 
            this.button1.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.button1.Location = new Point(361, 414);
            this.button1.Name = "button1";
            this.button1.Size = new Size(219, 32);
            this.button1.TabIndex = 10;
            this.button1.Text = "Clear Effective Circumference";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // OBRAVOStrengthReductionForm
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(592, 449);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.origEffectiveCiricum);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.textBoxEffectiveCircumference);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.checkBoxIncludeHeartRot);
            this.Controls.Add(this.numericUpDownOrigGLCircum);
            this.Controls.Add(this.numericUpDownShellRotCircum);
            this.Controls.Add(this.buttonEditReduction);
            this.Controls.Add(this.buttonRemoveReduction);
            this.Controls.Add(this.buttonAddReduction);
            this.Controls.Add(this.numericUpDownHeartRotShellThickness);
            this.Controls.Add(this.listViewReductions);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(600, 300);
            this.Name = "OBRAVOStrengthReductionForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Strength Reduction Calculator";
            this.Load += new EventHandler(this.OBRAVOStrengthReductionForm_Load);
            ((ISupportInitialize)(this.numericUpDownHeartRotShellThickness)).EndInit();
            ((ISupportInitialize)(this.numericUpDownShellRotCircum)).EndInit();
            ((ISupportInitialize)(this.numericUpDownOrigGLCircum)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
