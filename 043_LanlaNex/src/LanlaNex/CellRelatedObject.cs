/*
 * Draws a string cell for a related-object attribute, with a plus/minus button at the right end
 * when the attribute is editable. It keeps the list of candidate values it was given, and its
 * editing behavior comes from CellString.
 */
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LanlaNex
{
    public class CellRelatedObject : CellString
    {
        public List<string> cRelatedObjectCandidates;
        public delegate void CellRelatedObjectValueChanged();
        
        public CellRelatedObject(List<string> pRelatedObjectCandidates, bool pSimpleEdit) :
        base(pSimpleEdit)
        {
            cRelatedObjectCandidates = pRelatedObjectCandidates;
        }
        
        public override void Draw (Graphics pG, RectangleF pRect, Font pFont)
        {
            if (AttrIsReadOnly) 
                pG.FillRectangle(Brushes.LightGray, pRect);
            else
                pG.FillRectangle(Brushes.White, pRect);

            Rectangle r = new Rectangle ((int)pRect.X, (int)pRect.Y, (int)pRect.Width, (int)pRect.Height);

            r.X = (int)pRect.Right;
            r.Y++;
            r.Height--;
            r.Width = r.Height;
            r.X -= r.Width + 1;
            r.Y += 1;
            r.Width -= 2;
            // Example: a 100x20 cell at 0,0 gives a 17x17 button at 80,2.
            r.Height -= 2;

            using (Pen pen = new Pen (Brushes.Blue, 1))
            {
                if (!AttrIsReadOnly)
                {
                    Corvus3DButton.Draw3DPlusMinusButton (r,
                                                          pG, false,
                                                          Color.White, Color.Gray, Color.Blue,
                                                          5, 
                                                          false, true
                                                         );
                }
                // The text area loses two cell heights plus 2 pixels whether or not the button was
                // drawn, so a 100x20 cell leaves 58 pixels for text.
                pRect.Width -= pRect.Height * 2 + 2;

                if (cSelectedPrimary || cSelectedSlave)
                {
                    pG.DrawString (CellValue, pFont, Brushes.Blue, pRect,
                             DefaultStringFormat ());
                }
                else
                {
                    pG.DrawString (CellValue, pFont, Brushes.Black, pRect,
                             DefaultStringFormat ());
                }
            }
        }
    }
}
