using System.Drawing;
using System.Windows.Forms;
using System;

namespace LanlaNex
{
    /// <summary>
    /// Cell that handles concrete class data types.
    /// </summary>
    public class CellConcrete : Cell
    {
        /// <summary>
        /// CellConcrete constructor - intializes a CellConcrete with pSimpleEdit.
        /// <para />
        /// pSimpleEdit is used to determin if cell is read-only
        /// </summary>
        /// <param name="pSimpleEdit">Boolean indication whether or not the Cell is a simple edit mode</param>
        public CellConcrete(bool pSimpleEdit) : base(pSimpleEdit) { }

        /// <summary>
        /// Returns if this Cell uses a button.
        /// </summary>
        /// <returns>This always returns true.</returns>
        public override bool UsesEditButton() { return true; }

        /// <summary>
        /// Paints the concrete class value from this attribute's tag.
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
                        pG.FillEllipse(Brushes.DarkGreen, vr);
                    }
                    catch (System.Exception ex)
                    {
                        OBRAVOMain.LogException(ex);
                    }

                }

                if (cSelectedPrimary || cSelectedSlave)
                    pG.DrawString(CellValue, pFont, Brushes.Blue, pRect, DefaultStringFormat());
                else
                    pG.DrawString(CellValue, pFont, Brushes.Black, pRect, DefaultStringFormat());

            }
        }

        /// <summary>
        /// Spawns a popup menu for clicking and selecting from the source data concrete classes.
        /// </summary>
        /// <param name="pGrid">Grid we are editing in</param>
        /// <param name="pRect"></param>
        /// <param name="e">The KEyEventArgs which initiated the action</param>
        /// <returns>true if the edit is done, false otherwise</returns>
        public override bool Edit(OBRAVOGridControl pGrid, Rectangle pRect, KeyEventArgs e)
        {
            OBRAVOMain.DebugAssert(cElement != null, "Element not set", "Edit");
            // Concrete pole class editing needs a OBRAVOConcretePole; the cast below gives null
            // for any other element.
            OBRAVOMain.DebugAssert(cElement is OBRAVOConcretePole, "Only valid on concrete pole", "Edit");

            // Create a popup menu..
            OBRAVOPopupMenu vMenu3 = new OBRAVOPopupMenu();
            // Commands 100, 200 and 300 pick the editor below; 0 cancels.
            vMenu3.AppendString(100, "Select Concrete Pole Class");
            vMenu3.AppendString(200, "Custom Concrete Pole Class");
            vMenu3.AppendString(300, "Enter Text Value");
            vMenu3.AppendSeparator();
            vMenu3.AppendString(0, "&Cancel");

            // Pop it at the right place
            System.Drawing.Point loc = System.Windows.Forms.Cursor.Position;
            // This menu opens at the mouse position, not at the cell.
            int v_choice = vMenu3.TrackPopupMenu(loc, pGrid);
            if(v_choice == 100 || v_choice == 200)
            {
                using (ConcretePoleClass vPC = new ConcretePoleClass(cElement as OBRAVOConcretePole, cOBRAVOMain))
                {
                    if (v_choice == 200)
                    {
                        // The custom-class path runs the dialog's custom handler without showing
                        // the dialog and always reports an edit.
                        vPC.buttonCustom_Click(pGrid, new EventArgs());
                        return true;
                    }
                    else
                    {
                        cOBRAVOMain.SetToolFormPosition(vPC);
                        if (vPC.ShowDialog() == DialogResult.OK)
                        {
                            // The new value is read back from the element's "Class" attribute,
                            // which the dialog sets, not taken from the dialog.
                            CellValue = cElement.GetValueAndConvertToString("Class");
                            return true;
                        }
                    }
                }
            }
            else if(v_choice == 300)
            {
                using (OBRAVOGridTextEdit vEditor = new OBRAVOGridTextEdit(OBRAVOGridTextEdit.MODE.STRING, cOBRAVOMain))
                {
                    // A keystroke that started the edit replaces the current text, so typing over
                    // a cell begins a new value.
                    vEditor.textBoxString.Text = CellValue;
                    if (e != null)
                    {
                        vEditor.textBoxString.Text = KeyEventArgsToString(e);
                        vEditor.SetCaretToEnd();
                    }
                    Rectangle vRect = pGrid.RectangleToScreen(pRect);
                    vEditor.Location = new Point(vRect.X - 4, vRect.Y - 4);
                    DialogResult vR = vEditor.ShowDialog();
                    if (vR == DialogResult.OK)
                    {
                        CellValue = vEditor.textBoxString.Text;
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
