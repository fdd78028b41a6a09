using System;
using System.Drawing;
using System.Windows.Forms;

namespace LanlaNex
{
    /// <summary>
    /// Enables an attribute to be time. Displays a Button for more detailed editing action by spawning a TimeSpinner.
    /// </summary>
    public class CellDate : Cell
    {
        /// <summary>
        /// CellDate constructor - intializes a CellDate with pSimpleEdit.
        /// </summary>
        /// <param name="pSimpleEdit">Boolean indication whether or not the CellDate is a simple edit.</param>
        public CellDate(bool pSimpleEdit) : base(pSimpleEdit) { }

        /// <summary>
        /// Returns if this Cell uses a button.
        /// </summary>
        /// <returns>This always returns true.</returns>
        public override bool UsesEditButton() { return true; }

        /// <summary>
        /// Paints the Cell value from this attribute's tag.
        /// </summary>
        /// <param name="pG">Graphics context to paint in</param>
        /// <param name="pRect">RectangleF enclosing the Cell</param>
        /// <param name="pFont">Font used to display the Cell's value as text</param>
        public override void Draw(Graphics pG, RectangleF pRect, Font pFont)
        {
            // Read-only cells get a grey background and no edit button, so the full width stays
            // available for text.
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
                    // Reserve a square of the cell's height at the right edge for the button; the
                    // text is then drawn in the narrowed pRect. For a 100x20 cell the text gets 80
                    // px and the button starts at x=80.
                    pRect.Width -= pRect.Height;
                    vr.X = (int)pRect.Right;
                    ++vr.Y;
                    --vr.Height;
                    vr.Width = vr.Height;
                    // Shift the button in by one pixel and shrink it by two so it sits inside the
                    // cell border; a 20 px high cell gives an 18x18 button.
                    ++vr.X;
                    ++vr.Y;
                    vr.Width -= 2;
                    vr.Height -= 2;

                    try
                    {
                        Corvus3DButton.Draw3DButton(vr, string.Empty, pG, false, Color.White, Color.Gray, Color.Blue, 5, false, false, false, false);
                        // The dot is inset 5 px on each side, so an 18 px button shows an 8 px
                        // dot.
                        vr.Inflate(-5, -5);
                        pG.FillEllipse(Brushes.DarkGreen, vr);
                    }
                    catch (System.Exception ex)
                    {
                        // A drawing failure is only logged so the cell text below is still
                        // painted.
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
        /// Spawns a DatePicker dialog to let the user pick a date.
        /// </summary>
        /// <param name="pGrid">Grid we are editing in</param>
        /// <param name="pRect"></param>
        /// <param name="e">The KEyEventArgs which initiated the action</param>
        /// <returns>true if the edit is done, false otherwise</returns>
        public override bool Edit(OBRAVOGridControl pGrid, Rectangle pRect, KeyEventArgs e)
        {
            string v_curStrVal = CellValue;

            // Try and build a default value
            DateTime v_timeVal = DateTime.Now;
            try
            {
                // An unparsable or empty value falls back to today, so the picker always opens on
                // a valid date.
                v_timeVal = DateTime.Parse(v_curStrVal);
            }
            catch
            {
                v_timeVal = DateTime.Now;
            }

            // Launch datepicker dialog
            using (DatePicker v_picker = new DatePicker() )
            {
                v_picker.monthCalendar1.SelectionStart = v_timeVal;
                v_picker.monthCalendar1.SelectionEnd = v_timeVal;
                Rectangle vRect = pGrid.RectangleToScreen(pRect);
                v_picker.Location = new Point(vRect.X - 5, vRect.Y - 5);
                DialogResult vR = v_picker.ShowDialog();

                // If user clicked on date1..
                if (vR == DialogResult.OK)
                {
                    // Only the start of the range is kept, stored as a short date in the current
                    // culture's format.
                    CellValue = v_picker.monthCalendar1.SelectionRange.Start.ToShortDateString();
                    return true; // valid edit occurred
                }
            }
            // Cancelling leaves CellValue untouched and reports no edit.
            return false;
        }

    }
}
