/*
 * Runs a modal dialog that edits the setting depth of a substitute pole and chooses, for each
 * height-adjustable element of the original pole, whether its height is kept relative to the pole
 * tip or to the ground line. The constructor fills the panel with one row per element. The Load
 * handler shows the original and substitute depths in the user's unit system. FormClosing converts
 * the entered depth to inches and checks it against the substitute pole's length. After the dialog
 * closes, the caller reads Depth, KeepPoleEndHeights and the element lists.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace LanlaNex.ControlsAndForms.InventoryAndCatalog
{
    public partial class OBRAVOHeightAdjustmentForm : Form
    {
        /// <summary>
        /// The original pole supplies the element list and the original depth; the substitute pole
        /// supplies the starting depth and the length used for validation.
        /// </summary>
        OBRAVOPole cOBRAVOPoleOrig;
        OBRAVOPole cOBRAVOPoleSubstitute;
        OBRAVOMain cOBRAVOMain;

        /// <summary>
        /// Stored in inches, and set only inside FormClosing, so it has no value until the dialog
        /// has closed.
        /// </summary>
        double cDepth;
        /// <summary>
        /// Set only by the OK button; it stays false when the dialog is cancelled.
        /// </summary>
        bool cKeepPoleEndHeights;


        public double Depth
        {
            get { return cDepth; }
        }

        public bool KeepPoleEndHeights
        {
            get { return cKeepPoleEndHeights; }
        }

        public OBRAVOHeightAdjustmentForm(OBRAVOMain pOBRAVOMain, OBRAVOPole pOBRAVOPoleOrig, OBRAVOPole pOBRAVOPoleSubstitute)
        {
            cOBRAVOMain = pOBRAVOMain;
            cOBRAVOPoleOrig = pOBRAVOPoleOrig;
            cOBRAVOPoleSubstitute = pOBRAVOPoleSubstitute;
            InitializeComponent();
            LoadPoleChildren();
            // With nothing to list, a centred notice fills the panel instead; it is a plain Label,
            // so the element list properties skip it.
            if (heightAdjustmentPanel.Controls.Count == 0)
            {
                Label l = new Label();
                l.TextAlign = ContentAlignment.MiddleCenter;
                l.Dock = DockStyle.Fill;
                l.Text = "No height adjustable items attached to the pole";
                heightAdjustmentPanel.Controls.Add(l);
            }
        }

        private void RelativeHeightForm_Load(object sender, EventArgs e)
        {
            // SettingDepth is in inches here and is converted only for display.
            double cOrigDepth = cOBRAVOPoleOrig.SettingDepth;
            string value = string.Empty;
            if (OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.METRIC)
                value = OBRAVOGridModel.Attribute.InchesToMeters(cOrigDepth).ToString("0.0");
            else
                value = OBRAVOGridModel.Attribute.InchesToFeet(cOrigDepth).ToString("0.0");

            double cModifiedDepth = cOBRAVOPoleSubstitute.SettingDepth;

            lblOrigDepth.Text = string.Format("( Original  Depth: {0} {1} )", value, OBRAVOElement.LabelFtOrM);
            lblPoleDepth.Text = string.Format("Setting Depth ({0})", OBRAVOElement.LabelFtOrM);

            if (OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.METRIC)
                cModifiedDepth = OBRAVOGridModel.Attribute.InchesToMeters(cModifiedDepth);
            else
                cModifiedDepth = OBRAVOGridModel.Attribute.InchesToFeet(cModifiedDepth);

            tbPoleDepth.DecimalPlaces = 1;
            // The value is clamped to 0–1200 in the display unit before it is assigned; for
            // example, a 72 in depth shown in feet becomes 6.0.
            tbPoleDepth.Value = (decimal)Math.Max(0, Math.Min(cModifiedDepth, 1200));

        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The checkbox is read only here, so Cancel leaves KeepPoleEndHeights false.
            cKeepPoleEndHeights = checkBox1.Checked;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Runs for every close path, OK or Cancel; setting e.Cancel keeps the dialog open so the
        /// depth can be corrected.
        /// </summary>
        private void OBRAVOHeightAdjustmentForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // The text is parsed, not Value, so an entry that cannot be read as a number
                // throws and is handled by the catch below.
                cDepth = Convert.ToDouble(tbPoleDepth.Text);

                double cHeight = cOBRAVOPoleSubstitute.LengthInInches;
                double cHeightForDisplay = cHeight;

                if (OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.METRIC)
                {
                    cDepth = OBRAVOGridModel.Attribute.MetersToInches(cDepth);
                    cHeightForDisplay = OBRAVOGridModel.Attribute.InchesToMeters(cHeight);
                }
                else
                {
                    cDepth = OBRAVOGridModel.Attribute.FeetToInches(cDepth);
                    cHeightForDisplay = OBRAVOGridModel.Attribute.InchesToFeet(cHeight);
                }
                // The depth must lie strictly between 0 and the pole length. For example, a 480 in
                // (40 ft) pole accepts 6 ft (72 in), but rejects 40 ft (480 in) and 0.
                if (cDepth >= cHeight || cDepth <= 0)
                {
                    // When the user cancels, an out-of-range depth does not block the close and no
                    // message is shown.
                    if (DialogResult != DialogResult.Cancel)
                    {
                        OBRAVOMessageBox.Show(string.Format("Pole setting depth must be a value greater than zero but less than the pole's length of {0} {1}",
                            cHeightForDisplay, OBRAVOElement.LabelFtOrM), "Input Error");
                        tbPoleDepth.Focus();
                        e.Cancel = true;
                    }
                }
            }
            catch (Exception exc)
            {
                // Any parse or conversion failure shows the exception and keeps the dialog open.
                OBRAVOMessageBox.Show(exc, "Input Error");
                tbPoleDepth.Focus();
                e.Cancel = true; // cancel the close operation
            }
        }

        private void LoadPoleChildren()
        {
            // Repeats the sort call until it returns false; the loop body is empty on purpose.
            do
            {

            } while (cOBRAVOPoleOrig.SortChildrenByHeight());
            foreach (OBRAVOElement pElement in cOBRAVOPoleOrig.Children)
            {
                // Notes, environment, linked URI and Pin-type insulator children get no row.
                if (pElement as OBRAVONotes != null)
                    continue;
                if (pElement as OBRAVOEnvironment != null)
                    continue;
                if (pElement as OBRAVOLinkedURI != null)
                    continue;
                if (pElement as OBRAVOInsulator != null && pElement.TypeString == "Pin")
                    continue;
                // An anchor gets no row of its own; only its guy brace children are listed.
                if (pElement as OBRAVOAnchor != null)
                {
                    foreach (OBRAVOElement pChild in pElement.Children)
                        if (pChild as OBRAVOGuyBrace != null)
                        {
                            OBRAVOHeightAdjustmentControl heightAdjustmentControl = new OBRAVOHeightAdjustmentControl();
                            int cImageIndex = pChild.ImageIndex(cOBRAVOMain, OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY);
                            heightAdjustmentControl.SetImage(cOBRAVOMain.IconImageList.Images[cImageIndex]);
                            heightAdjustmentControl.LabelText = pChild.DisplayedName(OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY);
                            // The element is stored in Tag so the list properties can map each
                            // row's choice back to the element.
                            heightAdjustmentControl.Tag = pChild;
                            heightAdjustmentPanel.AddControl(heightAdjustmentControl);

                        }
                }
                else
                {
                    OBRAVOHeightAdjustmentControl heightAdjustmentControl = new OBRAVOHeightAdjustmentControl();
                    int cImageIndex = pElement.ImageIndex(cOBRAVOMain, OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY);
                    heightAdjustmentControl.SetImage(cOBRAVOMain.IconImageList.Images[cImageIndex]);
                    heightAdjustmentControl.LabelText = pElement.DisplayedName(OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY);
                    heightAdjustmentControl.Tag = pElement;
                    heightAdjustmentPanel.AddControl(heightAdjustmentControl);
                }
            }
        }

        /// <summary>
        /// Returns the Tag of every row set to PoleTip, in panel order; rows of any other kind are
        /// skipped.
        /// </summary>
        public List<OBRAVOElement> ElementsRelativeToTip
        {
            get
            {
                List<OBRAVOElement> ret = new List<OBRAVOElement>();
                foreach (Control c in heightAdjustmentPanel.Controls)
                {
                    OBRAVOHeightAdjustmentControl pHeightAdjustmentControl =  c as OBRAVOHeightAdjustmentControl;
                    if (pHeightAdjustmentControl != null)
                    {
                        if (pHeightAdjustmentControl.RelativeDistance == RelativeDistance.PoleTip)
                            ret.Add(pHeightAdjustmentControl.Tag as OBRAVOElement);
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// Same scan as ElementsRelativeToTip, but keeps the rows set to GroundLine.
        /// </summary>
        public List<OBRAVOElement> ElementsRelativeToGL
        {
            get
            {
                List<OBRAVOElement> ret = new List<OBRAVOElement>();
                foreach (Control c in heightAdjustmentPanel.Controls)
                {
                    OBRAVOHeightAdjustmentControl pHeightAdjustmentControl = c as OBRAVOHeightAdjustmentControl;
                    if (pHeightAdjustmentControl != null)
                    {
                        if (pHeightAdjustmentControl.RelativeDistance == RelativeDistance.GroundLine)
                            ret.Add(pHeightAdjustmentControl.Tag as OBRAVOElement);
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// Lists ground-line rows first and then tip rows; Unset rows appear in neither list and so
        /// are left out.
        /// </summary>
        public List<OBRAVOElement> Elements
        {
            get
            {
                List<OBRAVOElement> ret = new List<OBRAVOElement>();

                ret.AddRange(ElementsRelativeToGL);
                ret.AddRange(ElementsRelativeToTip);

                return ret;
            }
        }

        /// <summary>
        /// Sets every row to tip-relative; ElementsRelativeToGL then comes back empty.
        /// </summary>
        private void buttonAllTip_Click(object sender, EventArgs e)
        {
            foreach (Control c in heightAdjustmentPanel.Controls)
            {
                OBRAVOHeightAdjustmentControl heightAdjustmentControl = c as OBRAVOHeightAdjustmentControl;
                if (heightAdjustmentControl != null)
                    heightAdjustmentControl.RelativeDistance = RelativeDistance.PoleTip;
            }
        }

        /// <summary>
        /// Sets every row to ground-line-relative, the mirror of buttonAllTip_Click.
        /// </summary>
        private void buttonAllGL_Click(object sender, EventArgs e)
        {
            foreach (Control c in heightAdjustmentPanel.Controls)
            {
                OBRAVOHeightAdjustmentControl heightAdjustmentControl = c as OBRAVOHeightAdjustmentControl;
                if (heightAdjustmentControl != null)
                    heightAdjustmentControl.RelativeDistance = RelativeDistance.GroundLine;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Setting Cancel before Close lets FormClosing skip the range message for the depth.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
