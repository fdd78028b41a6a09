using System;
using System.Drawing;
using System.Windows.Forms;

namespace OCalcLE_Test
{
    /// <summary>
    /// A toolbar text box that widens to fill the width the other items leave free.
    /// </summary>
    public class ToolStripSpringTextBox : ToolStripTextBox
    {
        public override Size GetPreferredSize(Size constrainingSize)
        {
            // Overflow menus and vertical strips get the default size, so stretching applies only
            // along a horizontal strip.
            if (IsOnOverflow || Owner.Orientation == Orientation.Vertical) return DefaultSize;
            // Get the available width
            Int32 availableWidth = Owner.DisplayRectangle.Width;
            // If the overflow button is on display, take it's width away
            if (Owner.OverflowButton.Visible) availableWidth = availableWidth - Owner.OverflowButton.Width - Owner.OverflowButton.Margin.Horizontal;
            // Loop through all items, taking the width of non-fill items from the available width
            Int32 springItems = 0;
            foreach (ToolStripItem item in Owner.Items)
            {
                if (!item.IsOnOverflow)
                {
                    if (item is ToolStripSpringTextBox)
                    {
                        springItems++;
                        // Spring boxes, this one included, give up only their margins here,
                        // because their widths are what is being shared out.
                        availableWidth -= item.Margin.Horizontal;
                    }
                    else availableWidth = availableWidth - item.Width - item.Margin.Horizontal;
                }
            }
            // Allocate the available space among the fill items
            if (springItems > 1) availableWidth /= springItems;
            // The width never drops below the default. Example: 400 free, other items 150 with
            // margins, two spring boxes with 2+2 margins gives (400-150-4)/2 = 123.
            if (availableWidth < DefaultSize.Width) availableWidth = DefaultSize.Width;
            // Retrieve the preferred size
            Size itemSize = base.GetPreferredSize(constrainingSize);
            // Fill the available width
            itemSize.Width = availableWidth;

            return itemSize;
        }
    }
}
