using System;
using System.Drawing;
using System.Windows.Forms;
using PdfSharpCore.Drawing;

namespace LanlaNex
{
    /// <summary>
    /// Cell that handles STL shape data
    /// </summary>
    public class CellSTL : Cell
    {
        /// <summary>
        /// CellSTL constructor - intializes a CellSTL with pSimpleEdit.
        /// <para />
        /// pSimpleEdit is used to determin if cell is read-only
        /// </summary>
        /// <param name="pSimpleEdit">Boolean indication whether or not the Cell is a simple edit mode</param>
        public CellSTL(bool pSimpleEdit) : base(pSimpleEdit) { }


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
                        pG.FillEllipse(Brushes.Crimson, vr);
                    }
                    catch (System.Exception ex)
                    {
                        OBRAVOMain.LogException(ex);
                    }

                }

                // The fixed label "Shape Data" stands in for the stored shape text, which may be
                // large.
                if (cSelectedPrimary || cSelectedSlave)
                {
                    pG.DrawString("Shape Data", pFont, Brushes.Blue, pRect, DefaultStringFormat());
                }
                else
                {
                    pG.DrawString("Shape Data", pFont, Brushes.Black, pRect, DefaultStringFormat());
                }

            }
        }

        /// <summary>
        /// Spawns a popup menu for clicking to add STL shape data to an element
        /// </summary>
        /// <param name="pGrid">Grid we are editing in</param>
        /// <param name="pRect"></param>
        /// <param name="e">The KEyEventArgs which initiated the action</param>
        /// <returns>true if the edit is done, false otherwise</returns>
        public override bool Edit(OBRAVOGridControl pGrid, Rectangle pRect, KeyEventArgs e)
        {
            OBRAVOMain.DebugAssert(cElement != null, "Element not set", "Edit");
            // Shape import is meant only for OBRAVOGenericEquipment elements.
            OBRAVOMain.DebugAssert(cElement is OBRAVOGenericEquipment, "Only valid on generic equipment", "Edit");

            // Create a popup menu..
            OBRAVOPopupMenu vMenu = new OBRAVOPopupMenu();
            vMenu.AppendString(100, "Import CAD Content");
            vMenu.AppendSeparator();
            vMenu.AppendString(0, "&Cancel");

            // Pop it at the right place
            System.Drawing.Point loc = System.Windows.Forms.Cursor.Position;
            int v_choice = vMenu.TrackPopupMenu(loc, pGrid);
            if (v_choice == 100)
            {
                // Import failures are shown to the user instead of being thrown, and the cell
                // keeps its old value.
                try
                {
                    using (ImportSTL v_editor = new ImportSTL())
                    {
                        cOBRAVOMain.SetToolFormPosition(v_editor);
                        DialogResult v_result = v_editor.ShowDialog();
                        if (v_result == DialogResult.OK)
                        {
                            // The cell stores the imported shape data that the dialog exposes as
                            // cSTL.
                            CellValue = v_editor.cSTL;
                            return true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    OBRAVOMessageBox.Show(ex, "Import CAD Error");
                }
            }
            return false;
        }
        
    }
}
