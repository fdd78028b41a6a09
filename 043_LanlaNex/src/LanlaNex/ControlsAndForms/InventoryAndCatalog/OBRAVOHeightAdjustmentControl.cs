/*
 * Shows one row of the height adjustment list: an icon, a label and a three-choice drop-down whose
 * selection is read and written as a RelativeDistance, with a black line painted along the bottom
 * edge.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LanlaNex.ControlsAndForms.InventoryAndCatalog
{
    public partial class OBRAVOHeightAdjustmentControl : UserControl
    {
        public OBRAVOHeightAdjustmentControl()
        {
            InitializeComponent();
            // New rows start on the first choice, so a row the user never touches reports PoleTip.
            comboBox1.SelectedIndex = 0;
        }

        public string LabelText
        {
            get { return tbElement.Text; }

            set { tbElement.Text = value; }
        }

        /// <summary>
        /// Index 0 maps to PoleTip and 1 to GroundLine; index 2, or no selection at all (-1), reads
        /// as Unset, and the setter sends any value other than the first two to index 2.
        /// </summary>
        public RelativeDistance RelativeDistance
        {
            get
            {
                if (comboBox1.SelectedIndex == 0)
                    return RelativeDistance.PoleTip;
                else if (comboBox1.SelectedIndex == 1)
                    return RelativeDistance.GroundLine;
                else
                    return RelativeDistance.Unset;
            }
            set
            {
                if (value == RelativeDistance.PoleTip)
                    comboBox1.SelectedIndex = 0;
                else if (value == RelativeDistance.GroundLine)
                    comboBox1.SelectedIndex = 1;
                else
                    comboBox1.SelectedIndex = 2;
            }
        }


        public void SetImage(Image image)
        {
            pbImage.Image = image;
        }

        private void OBRAVOHeightAdjustmentControl_Paint(object sender, PaintEventArgs e)
        {
            using (Pen p = new Pen(Color.Black))
            {
                // Both ends sit 5 px in from the sides and bottom, giving a separator between
                // stacked rows.
                Point pt1 = new Point(5, Height - 5);
                Point pt2 = new Point(Width - 5, Height - 5);
                e.Graphics.DrawLine(p, pt1, pt2);
            }
        }

        private void OBRAVOHeightAdjustmentControl_SizeChanged(object sender, EventArgs e)
        {
            // Forces a full repaint so the separator is drawn again at the new width and height.
            Refresh();
        }
    }
}
