/*
 * Shows and edits one collected equipment item inside a UserControl. The constructor copies the
 * item's count, bearing, height and measurement type into the controls, and each change handler
 * writes the new value straight back to that same object. The symbol swatch takes its character
 * and color from the schema's equipment definition for the analysis environment, and clicking it
 * opens the owning control's context menu for the item. The drop button collapses the panel to its
 * top row.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using LoadCalc;


namespace OCalcLE_Test
{
    public partial class EquipmentControl : UserControl
    {
        CollectedEquipment   cEquipment;
        LoadCalc.Analysis    cAnalysis;
        OCalcLE_Control      cOCalcLE_Control;
        bool cExpanded = true;

        public EquipmentControl(CollectedEquipment pEquipment, LoadCalc.Analysis pAnalysis, LoadCalc.Schema pSchema, OCalcLE_Control pOCalcLE_Control)
        {
            cOCalcLE_Control = pOCalcLE_Control;
            cEquipment = pEquipment;
            cAnalysis = pAnalysis;
            // Must run before any control is touched, since the controls are created here. The
            // assignments after it raise the change handlers wired up here, which write the same
            // values back into cEquipment.
            InitializeComponent();
            LoadCalc.LoadCase.SymbolDef lSymbol = pSchema.LoadCases.Get(pAnalysis.EnvironmentKey).AvailableEquipment.Get(pEquipment.EquipmentTypeKey).Symbol;
            symbol.Text = lSymbol.Character;
            symbol.BackColor = ParseColor(lSymbol.Color);
            symbol.ForeColor = ContrastingColor(symbol.BackColor);
            count.Value = (decimal)cEquipment.Count;
            OCalcLE_Control.MakeLegalNumericUpDownValue(angle, cEquipment.BearingDeg);
            OCalcLE_Control.MakeLegalNumericUpDownValue(heightFt, cEquipment.HeightSpecification.DistanceInFeet);
            // The enum value is used directly as the list index, so the enum order must match the
            // item order "Groundline Up", "Tip Down".
            measureFrom.SelectedIndex = (int)cEquipment.HeightSpecification.Type;

        }

        Color ParseColor(LoadCalc.LoadCase.SymbolDef.ColorDef pColor)
        {
            return Color.FromArgb(pColor.R, pColor.G, pColor.B);
        }

        Color ContrastingColor(Color pColor)
        {
            int lChannelValue = 0;
            // This measures darkness: one minus the weighted luminance, scaled to 0..1. For the
            // swatch color (255,128,128), the weighted sum is about 166, giving 0.35, so the text
            // is black; 0.5 or more gives white.
            double lLuma = 1d - ((0.299 * pColor.R) + (0.587 * pColor.G) + (0.114 * pColor.B)) / 255d;

            if (lLuma < 0.5)
            {
                lChannelValue = 0;
            }
            else
            {
                lChannelValue = 255;
            }
            return Color.FromArgb(lChannelValue, lChannelValue, lChannelValue);
        }

        public double AbsHeight()
        {
            return cEquipment.HeightSpecification.AbsHeightInches(cAnalysis);
        }

        private void count_ValueChanged(object sender, EventArgs e)
        {
            cEquipment.Count = (int)count.Value;
        }

        private void angle_ValueChanged(object sender, EventArgs e)
        {
            cEquipment.BearingDeg = (double)angle.Value;
        }

        private void heightFt_ValueChanged(object sender, EventArgs e)
        {
            cEquipment.HeightSpecification.DistanceInFeet = (double)heightFt.Value;
        }

        private void measureFrom_SelectedIndexChanged(object sender, EventArgs e)
        {
            cEquipment.HeightSpecification.Type = (LoadCalc.HeightSpecification.MeasurementType)measureFrom.SelectedIndex;
        }

        private void EquipmentControl_Load(object sender, EventArgs e)
        {
            equipmentTypeAndSubtype.Text = cEquipment.ToString();
        }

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
            AdjustHeight();
        }

        /// <summary>
        /// 84 is the designer's full height, and 38 keeps only the top row, since the symbol, type
        /// label and drop button end at y 28.
        /// </summary>
        public void AdjustHeight()
        {
            if (cExpanded)
            {
                this.Height = 84;
            }
            else
            {
                this.Height = 38;
            }
        }

        private void symbol_Click(object sender, EventArgs e)
        {
            cOCalcLE_Control.CollectedItemContextMenu(cEquipment);
        }
    }
}
