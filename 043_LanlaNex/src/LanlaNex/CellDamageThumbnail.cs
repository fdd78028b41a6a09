/*
 * Draws a thumbnail of a wood pole cross-section with its damage or decay drawn in. Draw builds a
 * pole outline sized from the pole's radius at the damage height and adds the damage's section
 * element if it has one. It renders both onto an off-screen bitmap scaled to the cell, overlays
 * the original circumference and copies the bitmap into the cell. Edit does nothing, and any
 * drawing failure is logged instead of thrown.
 */
using System;
using System.Drawing;

namespace LanlaNex
{
    public class CellDamageThumbnail : Cell
    {
        private OBRAVOWoodPoleDamageOrDecay cDamage;
        
        public CellDamageThumbnail(OBRAVOWoodPoleDamageOrDecay pDamage) :
        base(true)
        {
            cDamage = pDamage;
        }

        public override bool UsesEditButton()
        {
            return false;
        }

        public override void Draw(Graphics pG, RectangleF pRect, Font pFont)
        {
            try
            {
                DamageDecayHelper.PoleSectionEvaluation evals = new DamageDecayHelper.PoleSectionEvaluation();
                DamageDecayHelper.PoleSectionEvaluation.Pole pole = new DamageDecayHelper.PoleSectionEvaluation.Pole();
                // If cElement is not a damage element, the next call throws and the outer catch
                // logs it, so nothing is drawn.
                OBRAVOWoodPoleDamageOrDecay damage = cElement as OBRAVOWoodPoleDamageOrDecay;

                // if the damage belongs to a pole, size the pole outline from the
                // pole's diameter at the height of the damage
                OBRAVOPole p = damage.GetPole();
                if (p != null)
                {
                    double z = damage.GetRealWorldHeightFromGL();
                    // Example: a radius of 6 at that height gives a diameter of 12 and a
                    // circumference of about 37.7. Without a pole, the outline keeps its default
                    // circumference.
                    double diam = p.RadiusAtHeight(z) * 2.0F;
                    pole.Circumference = diam * Math.PI;
                }
                // pole outline first, then the section if there is one
                evals.elements.Add(pole);

                DamageDecayHelper.PoleSectionEvaluation.Element e = damage.GetPoleSectionElement(pole.GetDiameter());
                if (e != null)
                {
                    evals.elements.Add(e);
                }
            
                // The bitmap's coordinates start at 0,0, and the cell offset is applied only when
                // the bitmap is copied. A cell less than one pixel wide or high makes the Bitmap
                // constructor throw, which the outer catch logs.
                Rectangle rect = new Rectangle(0, 0, (int)pRect.Width, (int)pRect.Height);
            
                Point center = new Point();
                center.X = rect.X + rect.Width / 2;
                center.Y = rect.Y + rect.Height / 2;
            
                // scale so the pole fits in the space
                double larger = pole.GetDiameter();
            
                // Example: a 64x48 cell and a diameter of 12 give maxScale 4 and scale 3.5.
                double maxScale = Math.Min(rect.Width, rect.Height) / larger;
                double scale = maxScale * 7.0 / 8.0;   // make it just a little small, so we can see the tip of the arrow
            
                using (Bitmap bm = new Bitmap(rect.Width, rect.Height))
                {
                    using (Graphics g = Graphics.FromImage(bm))
                    {
                        g.FillRectangle(Brushes.SkyBlue, rect);
                
                        foreach (DamageDecayHelper.PoleSectionEvaluation.Element eval in evals.elements)
                        {
                            // Each element is caught separately so one failing element does not
                            // stop the others from drawing.
                            try
                            {
                                eval.Render(g, pole, center, scale);
                            }
                            catch (Exception ex)
                            {
                                OBRAVOMain.LogException(ex);
                            }
                        }
                        // Drawn after the elements so it sits on top of them.
                        pole.DrawOrigCircum(g, center, scale);
                    }
                    pG.DrawImage(bm, pRect.Location);
                }
            }
            catch (Exception e)
            {
                OBRAVOMain.LogException(e);
            }
        }

        public override bool Edit(OBRAVOGridControl pGrid, Rectangle pRect, System.Windows.Forms.KeyEventArgs e)
        {
            return false;
        }
    }
}
