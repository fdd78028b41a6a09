using System;
using System.Windows.Forms;
using Attribute = LanlaNex.PPLGridModel.Attribute;

namespace LanlaNex
{
    /// <summary>
    /// Asks the new height above ground of a group of attachments. All three values are in inches:
    /// cPoleHeight is the pole above ground, cElementDimensionZ the height of the group's topmost
    /// element, cNewHeight the group's height going in and the entered height after OK. The text is
    /// in feet or meters; in feet a value with marks such as 30' 6" is taken as well.
    /// </summary>
    public partial class GangedHeightEditForm : Form
    {
        public double cPoleHeight = 0;
        public double cElementDimensionZ = 0;
        public double cNewHeight = 0;

        private const Attribute.DISPLAY_UNITS cUnits = Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_FEET_or_METERS;

        public GangedHeightEditForm()
        {
            InitializeComponent();
        }

        private void GangedHeightEditForm_Load(object sender, EventArgs e)
        {
            string lUnits = Attribute.UnitsConvention == Attribute.UNITS_CONVENTION.ENGLISH ? "ft" : "m";
            labelHeight.Text = "Height above ground (" + lUnits + "):";
            labelInfo.Text = "Pole above ground: " + Math.Round(Attribute.StoredToDisplayed(cUnits, null, cPoleHeight), 2) + " " + lUnits +
                Environment.NewLine + "Top of group: " + Math.Round(Attribute.StoredToDisplayed(cUnits, null, cElementDimensionZ), 2) + " " + lUnits;
            textBoxHeight.Text = Math.Round(Attribute.StoredToDisplayed(cUnits, null, cNewHeight), 4).ToString();
            textBoxHeight.SelectAll();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            double lInches;
            try
            {
                if (Attribute.UnitsConvention == Attribute.UNITS_CONVENTION.ENGLISH && PPLMain.IsFeetInchesYards(textBoxHeight.Text))
                    lInches = PPLMain.ParseFeetInchesYardsToInches(textBoxHeight.Text);
                else
                    lInches = Attribute.DisplayedToStored(cUnits, null, Convert.ToDouble(textBoxHeight.Text));
            }
            catch
            {
                PPLMessageBox.Show("Please enter a height.", "Ganged Height Edit");
                return;
            }
            if (lInches < 0)
            {
                PPLMessageBox.Show("The height must not be below ground.", "Ganged Height Edit");
                return;
            }
            // The whole group moves by the change, so its top moves with it.
            if (cElementDimensionZ + lInches - cNewHeight > cPoleHeight &&
                PPLMessageBox.Show("This puts the top of the group above the top of the pole. Continue?", "Ganged Height Edit", MessageBoxButtons.YesNo) != DialogResult.Yes)
                return;
            cNewHeight = lInches;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
