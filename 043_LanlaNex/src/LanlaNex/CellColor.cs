/*
 * Renders a color-valued grid cell as its text with a color button at the right end, and edits it
 * through the standard color dialog. Draw parses CellValue with ColorConverter. If that fails it
 * tries the attribute's default value, and if that fails too it uses gray. Edit writes the chosen
 * color back to CellValue as an uppercase hex string that Draw can parse again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LanlaNex
{
    public class CellColor : Cell
    {
        /// <summary>
        /// Square at the right end of the cell where the color button is painted, recomputed on
        /// every Draw.
        /// </summary>
        private RectangleF cSwatch = new RectangleF(0, 0, 0, 0);

        public CellColor(bool pSimpleEdit) :
        base(pSimpleEdit)
        {
        }

        public override bool UsesEditButton()
        {
            return true;
        }

        public override void Draw(Graphics pG, RectangleF pRect, Font pFont)
        {
            // Text to show: the raw cell value, replaced below by the color's name when the parsed
            // color is a named one.
            string cv = CellValue; // CellValue may return hex string value
            Color c = Color.Gray;
            ColorConverter converter = new ColorConverter();

            try
            {
                // If CellValue does not parse, the attribute's default value is tried. If that
                // also fails, c stays gray and only the second failure is logged.
                c = (Color)converter.ConvertFromString(CellValue);
            }
            catch 
            {
                try
                {
                    c = (Color)converter.ConvertFromString(cAttributeDefintion.cDefaultValue);
                }
                catch(Exception e)
                {
                    OBRAVOMain.LogException(e);
                }
            }

            if (c.IsNamedColor)
            {
                cv = c.Name;
            }

            if (AttrIsReadOnly) 
                pG.FillRectangle(Brushes.LightGray, pRect);
            else
                pG.FillRectangle(Brushes.White, pRect);

            RectangleF r;
            if (cSelectedPrimary || cSelectedSlave)
            {
                r = pRect;
                // Example: a 100x20 cell gives an 80-wide text area and a 20x20 swatch that starts
                // 80 pixels from the left edge.
                r.Width -= r.Height;

                cSwatch = pRect;
                cSwatch.X = r.Right;
                cSwatch.Width = cSwatch.Height;

                if (AttrIsReadOnly) 
                { }
                else 
                    Corvus3DButton.Draw3DColorButton(cSwatch, pG, Color.White, Color.Gray, c, 5);

                pG.DrawString(cv,
                        pFont, Brushes.Blue,
                        r, DefaultStringFormat());
            }
            else
            {
                r = pRect;
                r.Width -= r.Height;

                cSwatch = pRect;
                cSwatch.X = r.Right;
                cSwatch.Width = cSwatch.Height;

                if (AttrIsReadOnly) 
                { }
                else 
                    Corvus3DButton.Draw3DColorButton(cSwatch, pG, Color.White, Color.Gray, c, 5);
                
                pG.DrawString(cv,
                        pFont, Brushes.Black,
                        r, DefaultStringFormat());
            }
        }

        public override bool Edit(OBRAVOGridControl pGrid, Rectangle pRect, System.Windows.Forms.KeyEventArgs e)
        {
            using (ColorDialog cd = new ColorDialog())
            {
                try
                {
                    ColorConverter converter = new ColorConverter();
                    // Seeds the dialog with the current color; an unparseable value is logged and
                    // the dialog keeps its default color.
                    cd.Color = (Color)converter.ConvertFromString(CellValue);
                }
                catch (Exception e2)
                {
                    OBRAVOMain.LogException(e2);
                }
                pGrid.RectangleToScreen(pRect);

                if (cd.ShowDialog() == DialogResult.OK)
                {
                    // Stored as # followed by eight uppercase hex digits: FF for alpha, then red,
                    // green and blue. For example 255,128,0 becomes #FFFF8000. A cancelled dialog
                    // leaves the value unchanged.
                    CellValue = ("#FF" + cd.Color.R.ToString("x2") + cd.Color.G.ToString("x2") + cd.Color.B.ToString("x2")).ToUpper();
                }
            }

            // Reports true whether or not the dialog was accepted.
            return true;
        }
    }
}
