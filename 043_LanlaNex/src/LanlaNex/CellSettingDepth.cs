/*
 * Edits a pole's setting depth through a float cell that can also take the height above groundline
 * instead. ShowSetDepthHelper offers a popup menu in which the depth choice hands back to the
 * normal cell edit. The height choice opens a text dialog whose value goes through AglValue, which
 * converts it to inches and shifts the setting depth by its difference from the current
 * above-ground length. Draw paints the extra button only for editable elements outside the
 * catalog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LanlaNex
{
    public class CellSettingDepth : CellNumeric
    {
        /// <summary>
        /// Area of the depth button as last drawn by Draw; left unchanged when the button is not
        /// painted.
        /// </summary>
        private RectangleF cButtonRectangle = new RectangleF(0, 0, 0, 0);
        
        public CellSettingDepth(bool pSimpleEdit) :
        base(OBRAVOGridTextEdit.MODE.FLOAT, pSimpleEdit)
        {
        }
        
        public override bool UsesEditButton()
        {
            return true;
        }
        
        /// <summary>
        /// Above-ground length of the element's pole in feet or meters. It reads N/A when the
        /// element is not a pole, and writing it then changes nothing.
        /// </summary>
        private string AglValue
        {
            get
            {
                OBRAVOPole pole = cElement as OBRAVOPole;
                
                if (pole != null)
                {
                    // Held in inches: converted to feet or meters and rounded to 2 decimals, so
                    // 480 shows as 40 under the English convention.
                    double val = pole.PoleLengthAboveGroundline;
                    
                    if (OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.ENGLISH)
                    {
                        return Math.Round(OBRAVOGridModel.Attribute.InchesToFeet(val), 2).ToString();
                    }
                    else
                    {
                        return Math.Round(OBRAVOGridModel.Attribute.InchesToMeters(val), 2).ToString();
                    }
                }
                else
                {
                    return "N/A";
                }
            }
            
            set
            {
                OBRAVOPole pole = cElement as OBRAVOPole;
                
                if (pole != null)
                {
                    string str = value;
                    
                    // Feet/inches/yards text is turned straight into inches, while a bare number
                    // is taken as feet or meters according to the units convention. Any parse
                    // failure is logged and leaves the pole unchanged.
                    if (OBRAVOMain.IsFeetInchesYards (str) == true)
                    {
                        try
                        {
                            str = Math.Round(OBRAVOMain.ParseFeetInchesYardsToInches (str), 4).ToString();
                        }
                        catch(Exception e)
                        {
                            OBRAVOMain.LogException(e);
                            return;
                        }
                    }
                    else
                    {
                        try
                        {
                            double val = Convert.ToDouble(str);
                            
                            if (OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.ENGLISH)
                            {
                                str = (OBRAVOGridModel.Attribute.FeetToInches(val)).ToString();
                            }
                            else
                            {
                                str = (OBRAVOGridModel.Attribute.MetersToInches(val)).ToString();
                            }
                        }
                        catch(Exception e)
                        {
                            OBRAVOMain.LogException(e);
                            return;
                        }
                    }
                    
                    try
                    {
                        double userVal = Convert.ToDouble(str);
                        double val = pole.PoleLengthAboveGroundline;
                        double dif = userVal - val;
                        // Shifts depth by the change in height. Example: with 480 inches above
                        // ground and 42 ft entered, userVal is 504, dif is 24 and the setting
                        // depth drops by 24 inches.
                        pole.SettingDepth = pole.SettingDepth - dif;
                        string cv = CellValue;
                        // Writes the current value back through the CellValue setter now that
                        // SettingDepth has changed.
                        CellValue = cv;
                    }
                    catch(Exception e)
                    {
                        OBRAVOMain.LogException(e);
                    }
                }
            }
        }
        
        /// <summary>
        /// Returns true when the caller should go on with the ordinary edit: after the depth menu
        /// choice, or for an element in the catalog or read-only. Returns false after the popup is
        /// cancelled or the height dialog has run.
        /// </summary>
        public bool ShowSetDepthHelper(Control pGrid, Rectangle pRect, KeyEventArgs e)
        {
            if (cElement.IsInCatalog() == false && !AttrIsReadOnly)
            {
                OBRAVOPopupMenu m = new OBRAVOPopupMenu();
                
                m.AppendString(101, "Height &Above Groundline");
                m.AppendString(100, "Set Depth &Below Groundline");
                m.AppendSeparator();
                m.AppendString(0, "&Cancel");
                
                // The menu opens slightly up and left of the mouse pointer.
                Point popupPoint = Cursor.Position;
                popupPoint.X -= 50;
                popupPoint.Y -= 10;
                int commandId = m.TrackPopupMenu(popupPoint, pGrid);

                m.DestroyMenu();
                
                if (commandId == 0)
                {
                    return false;
                }
                
                if (commandId == 100)
                {
                    return true;
                }
                
                // Any id other than 0 and 100, which here means 101, falls through to the height
                // dialog.
                using (OBRAVOGridTextEdit dialog = new OBRAVOGridTextEdit(cMode, cOBRAVOMain))
                {
                    dialog.textBoxString.Text = AglValue;
                
                    if (e != null)
                    {
                        // A keystroke that started the edit replaces the current height, with the
                        // caret placed after it.
                        dialog.textBoxString.Text = KeyEventArgsToString(e);
                        dialog.SetCaretToEnd();
                    }
                
                    Rectangle r = pGrid.RectangleToScreen(pRect);
                    // Placed 4 pixels up and left of the cell's screen rectangle.
                    dialog.Location = new Point(r.X - 4, r.Y - 4);
                
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        AglValue = dialog.textBoxString.Text;
                        pGrid.Invalidate(); 
                    }
                }

                return false;
            }                    
            
            return true;
        }
        
        public override void Draw(Graphics pG, RectangleF pRect, Font pFont)
        {
            bool readOnly = AttrIsReadOnly;
            if (readOnly) 
                pG.FillRectangle(Brushes.LightGray, pRect);
            else
                pG.FillRectangle(Brushes.White, pRect);

            using (Pen pen = new Pen(Brushes.Blue, 1))
            {
                if (!readOnly && !cElement.IsInCatalog())
                {
                    Rectangle r = new Rectangle((int)pRect.X, (int)pRect.Y, (int)pRect.Width, (int)pRect.Height);

                    // Narrows the text area by one cell height to make room for the button.
                    // Example: a 100x20 cell at 0,0 gives text 80 wide and, after the next steps,
                    // a 17x17 button at 81,2.
                    pRect.Width -= pRect.Height;

                    r.X = (int)pRect.Right;
                    r.Y++; r.Height--; r.Width = r.Height; r.X++; r.Y++; r.Width -= 2; r.Height -= 2;

                    cButtonRectangle.X = r.X;
                    cButtonRectangle.Y = r.Y;
                    cButtonRectangle.Width = r.Width;
                    cButtonRectangle.Height = r.Height;

                    Corvus3DButton.Draw3DButton(r, "",
                            pG, false,
                            Color.White, Color.Gray, Color.Blue,
                            5, false, false, false, false);

                    // just fill item
                    r.Inflate(-5, -5);
                    pG.FillEllipse(Brushes.SaddleBrown, r);
                }
                
                // Refills only the narrowed text area, so the button drawn above stays visible.
                if (readOnly) 
                    pG.FillRectangle(Brushes.LightGray, pRect);
                else
                    pG.FillRectangle(Brushes.White, pRect);

                if (cSelectedPrimary || cSelectedSlave)
                {
                    pG.DrawString(CellValue,
                             pFont, Brushes.Blue,
                             pRect, DefaultStringFormat());
                }
                else
                {
                    pG.DrawString(CellValue,
                             pFont, Brushes.Black,
                             pRect, DefaultStringFormat());
                }
            }
        }
    }
}
