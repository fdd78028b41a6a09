using System;
using System.Drawing;
using System.Windows.Forms;
using PoleCalc;

namespace LanlaNex
{
    /// <summary>
    /// Enters one strength reduction: its kind, location in degrees, and two sizes in inches (or
    /// centimeters when metric). Adding hands back ReductionItem and ReductionItemType; editing
    /// replaces the reduction at the given index in the calculator copy, handed back as
    /// StrengthCalcData.
    /// </summary>
    public class OBRAVOStrengthReductionAttributeEntry : Form
    {
        /// <summary>
        /// These three arrays run in parallel. Index i of the combo box picks the kind, the type
        /// handed back and the size label. The switch in buttonOK_Click uses the same indices, so
        /// keep the order and length in step.
        /// </summary>
        private static readonly string[] cKinds = { "Slot Damage", "Pie Damage", "Pocket Damage", "Arc Damage" };
        private static readonly Type[] cTypes = { typeof(SlotReduction), typeof(PieReduction), typeof(PocketReduction), typeof(ArcReduction) };
        private static readonly string[] cSizeNames = { "Width", "Width", "Shell Thickness", "Length" };

        private PoleStrengthCalculator cStrengthCalc;
        /// <summary>
        /// -1 means adding, and OK only hands back the new item. An index of 0 or more also makes
        /// OK overwrite that entry in the calculator's list for the chosen kind.
        /// </summary>
        private int cReductionIndex = -1;
        private object cReductionItem;
        private ComboBox comboBoxType;
        private TextBox textBoxLocation, textBoxSize, textBoxDepth;
        private Label labelSize, labelDepth;
        private Button buttonOK, buttonCancel;

        public OBRAVOStrengthReductionAttributeEntry(PoleStrengthCalculator pStrengthCalc)
        {
            cStrengthCalc = pStrengthCalc;
            InitializeComponent();
            // Setting index 0 raises SelectedIndexChanged, which fills in the size and depth
            // labels. Without it they stay blank.
            comboBoxType.SelectedIndex = 0;
        }

        public OBRAVOStrengthReductionAttributeEntry(PoleStrengthCalculator pStrengthCalc, object pReductionItem, Type pReductionType, int pReductionIndex)
            : this(pStrengthCalc)
        {
            cReductionIndex = pReductionIndex;
            // IndexOf gives -1 for a type not in cTypes, and Math.Max then falls back to Slot. The
            // kind is locked because the index points into the list of one kind only.
            comboBoxType.SelectedIndex = Math.Max(0, Array.IndexOf(cTypes, pReductionType));
            comboBoxType.Enabled = false;
            double lLocation = 0, lSize = 0, lDepth = 0;
            // Each kind keeps its fields under its own names. An item of none of these kinds
            // leaves all three values at 0.
            if (pReductionItem is SlotReduction) { SlotReduction r = (SlotReduction)pReductionItem; lLocation = r.SlotLocation; lSize = r.cSlotWidth; lDepth = r.cSlotDepth; }
            else if (pReductionItem is PieReduction) { PieReduction r = (PieReduction)pReductionItem; lLocation = r.PieLocation; lSize = r.cPieWidth; lDepth = r.cPieDepth; }
            else if (pReductionItem is PocketReduction) { PocketReduction r = (PocketReduction)pReductionItem; lLocation = r.PocketLocation; lSize = r.cPocketShellThickness; lDepth = r.cPocketTotalDepth; }
            else if (pReductionItem is ArcReduction) { ArcReduction r = (ArcReduction)pReductionItem; lLocation = r.ArcLocation; lSize = r.cArcLength; lDepth = r.cArcDepth; }
            // Location is stored in radians and shown in degrees. Sizes are stored in inches and
            // shown in centimeters when metric, so 2 in shows as 5.08.
            textBoxLocation.Text = DataHelper.RadiansToDegrees(lLocation).ToString();
            textBoxSize.Text = String.Format("{0:F2}", ShowUnits(lSize));
            textBoxDepth.Text = String.Format("{0:F2}", ShowUnits(lDepth));
        }

        public Type ReductionItemType
        {
            get { return cTypes[comboBoxType.SelectedIndex]; }
        }

        public object ReductionItem
        {
            get { return cReductionItem; }
        }

        public PoleStrengthCalculator StrengthCalcData
        {
            get { return cStrengthCalc; }
        }

        private static bool Metric
        {
            get { return OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.METRIC; }
        }

        private static double ShowUnits(double pValue)
        {
            return Metric ? OBRAVOGridModel.Attribute.InchesToCentimeters(pValue) : pValue;
        }

        private static double ReadUnits(double pValue)
        {
            return Metric ? OBRAVOGridModel.Attribute.CentimetersToInches(pValue) : pValue;
        }

        private void comboBoxType_SelectedIndexChanged(object sender, EventArgs e)
        {
            string lUnits = Metric ? " (cm)" : " (in)";
            labelSize.Text = cSizeNames[comboBoxType.SelectedIndex] + lUnits;
            // Index 2 is Pocket, whose second size is a total depth.
            labelDepth.Text = (comboBoxType.SelectedIndex == 2 ? "Total Depth" : "Depth") + lUnits;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            double lLocation, lSize, lDepth;
            // If any field fails to parse, the dialog stays open and nothing is changed.
            if (!Double.TryParse(textBoxLocation.Text, out lLocation) || !Double.TryParse(textBoxSize.Text, out lSize) || !Double.TryParse(textBoxDepth.Text, out lDepth))
            {
                OBRAVOMessageBox.Show("Enter a number in each field.", "Input Error");
                return;
            }
            // Values go back to the stored units, radians and inches, before the reduction is
            // built.
            lLocation = DataHelper.DegreesToRadians(lLocation);
            lSize = ReadUnits(lSize);
            lDepth = ReadUnits(lDepth);
            // Slot, Pie, Pocket and Arc write to m_Impact_Damages, m_Exposed_Pockets,
            // m_Enclosed_Pockets and m_Trimmer_Damages in turn. An edit index has to fall within
            // that list.
            switch (comboBoxType.SelectedIndex)
            {
                case 0:
                    SlotReduction s = new SlotReduction(lLocation, lSize, lDepth);
                    cReductionItem = s;
                    if (cReductionIndex >= 0) cStrengthCalc.m_Impact_Damages[cReductionIndex] = s;
                    break;
                case 1:
                    PieReduction p = new PieReduction(lLocation, lSize, lDepth);
                    cReductionItem = p;
                    if (cReductionIndex >= 0) cStrengthCalc.m_Exposed_Pockets[cReductionIndex] = p;
                    break;
                case 2:
                    PocketReduction pr = new PocketReduction(lLocation, lSize, lDepth);
                    cReductionItem = pr;
                    if (cReductionIndex >= 0) cStrengthCalc.m_Enclosed_Pockets[cReductionIndex] = pr;
                    break;
                default:
                    ArcReduction a = new ArcReduction(lLocation, lSize, lDepth);
                    cReductionItem = a;
                    if (cReductionIndex >= 0) cStrengthCalc.m_Trimmer_Damages[cReductionIndex] = a;
                    break;
            }
            // This is reached only after every field parsed, so ReductionItem is set whenever the
            // result is OK.
            DialogResult = DialogResult.OK;
            Close();
        }

        private Label AddLabel(string pText, int pY)
        {
            Label l = new Label { Text = pText, Location = new Point(9, pY + 3), Size = new Size(120, 16) };
            Controls.Add(l);
            return l;
        }

        private TextBox AddBox(int pY)
        {
            TextBox t = new TextBox { Location = new Point(132, pY), Size = new Size(120, 20), Text = "0" };
            Controls.Add(t);
            return t;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            AddLabel("Damage Type", 12);
            this.comboBoxType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(132, 12), Size = new Size(120, 21), Name = "comboBoxType" };
            this.comboBoxType.Items.AddRange(cKinds);
            this.comboBoxType.SelectedIndexChanged += new EventHandler(this.comboBoxType_SelectedIndexChanged);
            this.Controls.Add(this.comboBoxType);
            AddLabel("Location (deg)", 40);
            this.textBoxLocation = AddBox(40);
            this.labelSize = AddLabel("", 66);
            this.textBoxSize = AddBox(66);
            this.labelDepth = AddLabel("", 92);
            this.textBoxDepth = AddBox(92);
            // 
            // buttonOK
            // 
            this.buttonOK = new Button { Location = new Point(96, 124), Size = new Size(75, 24), Text = "OK", Name = "buttonOK", UseVisualStyleBackColor = true };
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel = new Button { Location = new Point(177, 124), Size = new Size(75, 24), Text = "Cancel", Name = "buttonCancel", DialogResult = DialogResult.Cancel, UseVisualStyleBackColor = true };
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            // 
            // OBRAVOStrengthReductionAttributeEntry
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleMode = AutoScaleMode.None;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(262, 156);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OBRAVOStrengthReductionAttributeEntry";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Strength Reduction";
            this.ResumeLayout(false);
        }
    }
}
