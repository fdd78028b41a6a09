using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;

namespace LanlaNex
{
    /// <summary>
    /// The Cell class that handles the display and editing of a list of text.
    /// </summary>
    public class CellList : Cell
    {
        /// <summary>
        /// Indicator if this list should support multi selections.
        /// </summary>
        public bool cMultiSelect;
        /// <summary>
        /// Collection of the string text of the list
        /// </summary>
        public StringCollection cEnumValues;
        /// <summary>
        /// Collection of the string descriptions of the list
        /// </summary>
        public StringCollection cEnumValueDescription;
        /// <summary>
        /// List that is keept to very if values are dynamic.
        /// </summary>
        public List<Boolean> cEnumValueIsDynamic;


        /// <summary>
        /// CellList constructor - intializes a CellList with pSimpleEdit.
        /// <para />
        /// pSimpleEdit is used to determin if cell is read-only
        /// </summary>
        /// <param name="pSimpleEdit">Boolean indication whether or not the Cell is a simple edit</param>
        public CellList( bool pSimpleEdit) : base(pSimpleEdit) { }


        /// <summary>
        /// Returns if this Cell uses a button.
        /// </summary>
        /// <returns>This always returns true.</returns>
        public override bool UsesEditButton() { return true; }

        /// <summary>
        /// Paints the list value from this attribute's tag.
        /// </summary>
        /// <param name="pG">Graphics context to paint in</param>
        /// <param name="pRect">RectangleF enclosing the cell</param>
        /// <param name="pFont">Font used to display the Int32 value as text</param>
        public override void Draw(Graphics pG, RectangleF pRect, Font pFont)
        {
            // Same layout as the other button cells, but the button shows a down-pointing triangle
            // instead of a dot.
            bool vReadOnly = this.AttrIsReadOnly;

            // Call the base draw first...
            if (vReadOnly)
                pG.FillRectangle(Brushes.LightGray, pRect);
            else
                pG.FillRectangle(Brushes.White, pRect);

            using (Pen vPen = new Pen(Brushes.Blue, 1))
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
                        // Triangle inset by 4 px; its tip sits at the horizontal centre of the
                        // button, 4 px above the bottom.
                        Point[] p = new Point[3];
                        int v_sp = 4;
                        p[0] = new Point(vr.X + v_sp, vr.Y + v_sp);
                        p[1] = new Point(vr.Right - (v_sp + 1), vr.Y + v_sp);
                        p[2] = new Point((vr.Left + (vr.Right - 1)) / 2, vr.Bottom - v_sp);
                        pG.FillPolygon(Brushes.Blue, p);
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
        /// Spawns the list dropdown for the user to select the list value.
        /// </summary>
        /// <param name="pGrid">Grid we are editing in</param>
        /// <param name="pRect"></param>
        /// <param name="e">The KEyEventArgs which initiated the action</param>
        /// <returns>true if the edit is done, false otherwise</returns>
        public override bool Edit(OBRAVOGridControl pGrid, Rectangle pRect, KeyEventArgs e)
        {
            try
            {
                OBRAVOGridPickList vListChooser = new OBRAVOGridPickList();

                // Values and descriptions are paired by index, so both collections must be the
                // same length.
                OBRAVOMain.DebugAssert(cEnumValues.Count == cEnumValueDescription.Count, "Assert Fails", "Edit");
                Dictionary<string, string> v_value = new Dictionary<string, string>();
                for (int vVV = 0; vVV < cEnumValues.Count; vVV++)
                {
                    string vFormattedE = cEnumValues[vVV];
                    // Values the element filters out are left out of the list entirely.
                    if(!cElement.FilterEnumValue(cAttributeDefintion, vFormattedE))
                    {
                        if (cEnumValueDescription[vVV] != vFormattedE)
                        {
                            // The description is shown beside the value only when it differs, for
                            // example "A  ( Aluminium )".
                            vFormattedE = vFormattedE + "  ( " + cEnumValueDescription[vVV] + " )"; 
                        }

                        // Display labels map back to the raw values; two identical labels would
                        // throw here and go to the outer catch, which returns false.
                        v_value.Add(vFormattedE, cEnumValues[vVV]);
                        vListChooser.Items.Add(vFormattedE);
                    }
                }

                Rectangle vRect = pGrid.RectangleToScreen(pRect);
                vListChooser.Location = new Point(vRect.X - 5, vRect.Y - 5);
                if (vListChooser.ShowMenu(pGrid) == DialogResult.OK)
                {
                    // Our labels are probably not the same as the underlying type names...
                 
                    try
                    {
                        // A selection missing from the map throws KeyNotFoundException, which is
                        // logged and leaves the value unchanged.
                        string vValueLookup = v_value[vListChooser.SelectedItem];
                        if (vValueLookup != null)
                            CellValue = vValueLookup;
                            

                    }
                    catch (System.Exception ex)
                    {
                        OBRAVOMain.LogException(ex);
                    }
                }
                // Returns true even when the list was cancelled.
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
