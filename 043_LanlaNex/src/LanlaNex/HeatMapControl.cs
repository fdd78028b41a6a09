using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using PriteNex;

namespace LanlaNex
{
    /// <summary>
    /// The heat map of an element analysis: each beam of the finite element model drawn in the
    /// colour of the share of its capacity it uses (the Colorizer spectrum, 0 to 100%), seen
    /// along the line of lead so cross arms show their length. With an element given, only the
    /// beams of that element (and of its children) are drawn.
    /// </summary>
    public class HeatMapControl : UserControl
    {
        public PPLMain cPPLMain;
        public FiniteElementBase cFEM;
        public double cLineOfLead;
        public PPLElement cElement;

        public HeatMapControl(PPLMain pPPLMain, FiniteElementBase pFEM, double pLineOfLead, PPLElement pElement)
        {
            cPPLMain = pPPLMain;
            cFEM = pFEM;
            cLineOfLead = pLineOfLead;
            cElement = pElement;
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            BackColor = Color.White;
        }

        private bool Shown(Beam pBeam)
        {
            if (cElement == null) return true;
            for (PPLElement e = pBeam.Tag as PPLElement; e != null; e = e.Parent)
                if (e == cElement) return true;
            return false;
        }

        // Across the picture: the horizontal direction square to the line of lead (FEM is Z-up).
        private double Across(Node pNode)
        {
            return pNode.cCoordinateX * Math.Cos(cLineOfLead) - pNode.cCoordinateY * Math.Sin(cLineOfLead);
        }

        public void Draw(Graphics g, Rectangle pRect)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            if (cFEM == null || cFEM.cBeams.Count == 0)
            {
                g.DrawString("No element analysis", Font, Brushes.Gray, pRect.X + 4, pRect.Y + 4);
                return;
            }
            double x0 = double.MaxValue, x1 = double.MinValue, z0 = double.MaxValue, z1 = double.MinValue;
            foreach (Beam b in cFEM.cBeams)
            {
                if (!Shown(b)) continue;
                foreach (Node n in new Node[] { b.cNode1, b.cNode2 })
                {
                    x0 = Math.Min(x0, Across(n)); x1 = Math.Max(x1, Across(n));
                    z0 = Math.Min(z0, n.cCoordinateZ); z1 = Math.Max(z1, n.cCoordinateZ);
                }
            }
            if (x0 > x1) return;
            // The legend takes a 30 pixel strip on the right; the model is scaled alike on both
            // axes to fit what is left, with a 10 pixel margin.
            Rectangle lArea = new Rectangle(pRect.X + 10, pRect.Y + 10, pRect.Width - 50, pRect.Height - 20);
            double lScale = Math.Min(lArea.Width / Math.Max(1, x1 - x0), lArea.Height / Math.Max(1, z1 - z0));
            float cx = lArea.X + lArea.Width / 2f, cz = lArea.Bottom;
            double mx = (x0 + x1) / 2;
            float lWidth = (float)Math.Max(2, Math.Min(8, lArea.Width / 40.0));
            foreach (Beam b in cFEM.cBeams)
            {
                if (!Shown(b) || b.cDroppedFromSolution) continue;
                double lPercent;
                try { lPercent = b.PercentOfTotalCapacity(true) * 100.0; }
                catch { continue; }
                using (Pen p = new Pen(Colorizer.GetColorFromPercentZeroToHundred((int)Math.Round(lPercent)), lWidth))
                {
                    p.StartCap = p.EndCap = LineCap.Round;
                    g.DrawLine(p,
                        cx + (float)((Across(b.cNode1) - mx) * lScale), cz - (float)((b.cNode1.cCoordinateZ - z0) * lScale),
                        cx + (float)((Across(b.cNode2) - mx) * lScale), cz - (float)((b.cNode2.cCoordinateZ - z0) * lScale));
                }
            }
            Rectangle lLegend = new Rectangle(pRect.Right - 30, pRect.Y + 20, 12, pRect.Height - 40);
            for (int y = 0; y < lLegend.Height; y++)
                using (Pen p = new Pen(Colorizer.GetColorFromPercentZeroToHundred(100 - y * 100 / Math.Max(1, lLegend.Height))))
                    g.DrawLine(p, lLegend.X, lLegend.Y + y, lLegend.Right, lLegend.Y + y);
            g.DrawRectangle(Pens.Black, lLegend);
            g.DrawString("100%", Font, Brushes.Black, lLegend.X - 12, lLegend.Y - 14);
            g.DrawString("0%", Font, Brushes.Black, lLegend.X - 4, lLegend.Bottom + 1);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Draw(e.Graphics, ClientRectangle);
        }

        /// <summary>
        /// Saves the heat map as a pWidth x pHeight PNG on pBackground.
        /// </summary>
        public void DrawToFile(string pFileName, int pWidth, int pHeight, Color pBackground)
        {
            using (Bitmap lBitmap = new Bitmap(pWidth, pHeight))
            {
                using (Graphics g = Graphics.FromImage(lBitmap))
                {
                    g.Clear(pBackground);
                    Draw(g, new Rectangle(0, 0, pWidth, pHeight));
                }
                lBitmap.Save(pFileName, ImageFormat.Png);
            }
        }
    }
}
