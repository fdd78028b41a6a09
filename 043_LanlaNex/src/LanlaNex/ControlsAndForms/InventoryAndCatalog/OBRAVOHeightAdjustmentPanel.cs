/*
 * Stacks height adjustment rows one below another from the top. Each added row is placed at the
 * running y offset, and the scrollable area is enlarged to match.
 */
using System.Drawing;
using System.Windows.Forms;

namespace LanlaNex.ControlsAndForms.InventoryAndCatalog
{
    public partial class OBRAVOHeightAdjustmentPanel : UserControl
    {
        int numItems = 0;
        int nextPosition = 0;

        public OBRAVOHeightAdjustmentPanel()
        {
            InitializeComponent();
        }

        public void AddControl(OBRAVOHeightAdjustmentControl pControl)
        {
            // For example, with 34 px rows the third row is placed at y = 68 and the scroll height
            // grows to 102.
            ++numItems;
            Controls.Add(pControl);
            // The width is set once to the panel width minus 5 px; after that the right anchor
            // keeps it matched as the panel resizes.
            pControl.Width = Width - 5;
            pControl.Location = new Point(0, nextPosition);
            pControl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            nextPosition += pControl.Height;
            AutoScrollMinSize = new Size(pControl.Width, nextPosition);
            AutoScroll = true;
        }

        private void OBRAVOHeightAdjustmentPanel_Paint(object sender, PaintEventArgs e)
        {
        }
    }
}
