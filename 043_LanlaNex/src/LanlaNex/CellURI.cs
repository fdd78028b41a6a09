using System;
using System.Drawing;
using System.Windows.Forms;

namespace LanlaNex
{
    /// <summary>
    /// Cell that handles linking to URI with the data source
    /// </summary>
    public class CellURI : Cell
    {
        /// <summary>
        /// CellURI constructor - intializes a CellURI with pSimpleEdit.
        /// <para />
        /// pSimpleEdit is used to determin if cell is read-only
        /// </summary>
        /// <param name="pSimpleEdit">Boolean indication whether or not the Cell is a simple edit mode</param>
        public CellURI(bool pSimpleEdit) : base(pSimpleEdit) { }


        /// <summary>
        /// Returns if this Cell uses a button.
        /// </summary>
        /// <returns>This always returns true.</returns>
        public override bool UsesEditButton() { return true; }

        /// <summary>
        /// Paints the modif from this attribute's tag.
        /// </summary>
        /// <param name="pG">Graphics context to paint in</param>
        /// <param name="pRect">RectangleF enclosing the cell</param>
        /// <param name="pFont">Font used to display the Int32 value as text</param>
        public override void Draw(Graphics pG, RectangleF pRect, Font pFont)
        {
            // Same layout as the other button cells: grey and no button when read-only, otherwise
            // a right-hand square button.
            bool vReadOnly = this.AttrIsReadOnly;

            // Call the base draw first...
            if (vReadOnly)
                pG.FillRectangle(Brushes.LightGray, pRect);
            else
                pG.FillRectangle(Brushes.White, pRect);

            using (Pen vPen = new Pen(Brushes.Brown, 1))
            {
                if (!vReadOnly)
                {
                    // Draw a clickable button to use for expanded editing
                    Rectangle vr = new Rectangle((int)pRect.X, (int)pRect.Y, (int)pRect.Width, (int)pRect.Height);
                    // The text area loses one cell height of width to make room for the button.
                    pRect.Width -= pRect.Height;
                    vr.X = (int)pRect.Right;
                    ++vr.Y;
                    --vr.Height;
                    vr.Width = vr.Height;
                    ++vr.X;
                    ++vr.Y;
                    vr.Width -= 2;
                    vr.Height -= 2;

                    try
                    {
                        Corvus3DButton.Draw3DButton(vr, string.Empty, pG, false, Color.White, Color.Gray, Color.Blue, 5, false, false, false, false);
                        vr.Inflate(-5, -5);
                        pG.FillEllipse(Brushes.Azure, vr);
                    }
                    catch (System.Exception ex)
                    {
                        OBRAVOMain.LogException(ex);
                    }

                }
                // The URI itself is never drawn: the cell shows "Unset" when the value equals the
                // default and "Link" otherwise.
                string v_str = "Unset";
                if (CellValue != cAttributeDefintion.cDefaultValue)
                    v_str = "Link";
                if (cSelectedPrimary || cSelectedSlave)
                    pG.DrawString(v_str, pFont, Brushes.Blue, pRect, DefaultStringFormat());
                else
                    pG.DrawString(v_str, pFont, Brushes.Black, pRect, DefaultStringFormat());

            }
        }
        
        /// <summary>
        /// Spawns a popup menu for clicking to editing of a URI or viewing of the URI.
        /// </summary>
        /// <param name="pGrid">Grid we are editing in</param>
        /// <param name="pRect"></param>
        /// <param name="e">The KEyEventArgs which initiated the action</param>
        /// <returns>true if the edit is done, false otherwise</returns>
        public override bool Edit(OBRAVOGridControl pGrid, Rectangle pRect, KeyEventArgs e)
        {
            OBRAVOMain.DebugAssert(cElement != null, "Element not set", "Edit");
            OBRAVOMain.DebugAssert(cElement is OBRAVOLinkedURI, "Only valid on URI", "Edit");

            // Create a popup menu..
            OBRAVOPopupMenu vMenu = new OBRAVOPopupMenu();
            vMenu.AppendString(100, "View Linked Content");
            vMenu.AppendString(200, "Edit URI");
            vMenu.AppendSeparator();
            vMenu.AppendString(0, "&Cancel");

            // Pop it at the right place
            System.Drawing.Point loc = System.Windows.Forms.Cursor.Position;
            int v_choice = vMenu.TrackPopupMenu(loc, pGrid);
            if (v_choice == 100)
            {
                // Viewing the content changes no value, so this path returns false.
                cOBRAVOMain.ShowURI(cElement as OBRAVOLinkedURI);
            }
            else if (v_choice == 200)
            {
                // The dialog opens with the current value; only OK writes the edited cURI back.
                using (EditURI vPC = new EditURI(CellValue))
                {
                    cOBRAVOMain.SetToolFormPosition(vPC);
                    if (vPC.ShowDialog() == DialogResult.OK)
                    {
                        CellValue = vPC.cURI;
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
