using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using OCalcLE_Engine;

namespace LanlaNex
{
    /// <summary>
    /// The info tip shown over the inventory and catalog trees: the element's name, then either
    /// its attributes (the summary ones, or all when "Show All Attributes in Info Tips" is on) or
    /// the loads it puts on the pole in the current analysis.
    /// </summary>
    public class InfoTipControl : UserControl
    {
        public enum MODE { ATTRIBUTES, LOAD }

        public MODE Mode = MODE.ATTRIBUTES;
        public PoleLoadInfo PoleLoadInfo = null;
        public double cBuryDepth = 0;
        private PPLElement cDisplayedElement = null;
        /// <summary>
        /// Each entry is {name, value}. A null value marks the bold title line.
        /// </summary>
        private List<string[]> cLines = new List<string[]>();
        private Font cBold;

        public InfoTipControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
            BackColor = SystemColors.Info;
            ForeColor = SystemColors.InfoText;
            // Derived from Font once. A later Font change does not update it.
            cBold = new Font(Font, FontStyle.Bold);
        }

        public PPLElement DisplayedElement
        {
            get { return cDisplayedElement; }
            set
            {
                cDisplayedElement = value;
                // Lines are built from Mode, PoleLoadInfo and cBuryDepth as they stand now. Set
                // those before this property, because changing them later does not rebuild.
                BuildLines();
                Invalidate();
            }
        }

        private void BuildLines()
        {
            cLines.Clear();
            PPLElement e = cDisplayedElement;
            if (e == null) return;
            cLines.Add(new string[] { e.DisplayedName(), null });
            if (Mode == MODE.LOAD)
            {
                if (PoleLoadInfo == null || PoleLoadInfo.cForces == null)
                {
                    cLines.Add(new string[] { "No analysis", "" });
                    return;
                }
                foreach (ForceSummary f in PoleLoadInfo.cForces.cBasicForces)
                {
                    // Reference comparison: only forces applied by this exact element are listed.
                    if (f.cElement != (object)e) continue;
                    cLines.Add(new string[] { "Height", FormatInches(f.cHeightOfForceApplicationAboveGLinInches) });
                    cLines.Add(new string[] { "Wind", f.cWindLoadComponent.ForceHorizontalMagnitude.ToString("0.0") + " lbs" });
                    cLines.Add(new string[] { "Tension", f.cTensionLoadComponent.ForceHorizontalMagnitude.ToString("0.0") + " lbs" });
                    cLines.Add(new string[] { "Vertical", f.cGravityLoadComponent.cForceVertical.ToString("0.0") + " lbs" });
                }
                // Only the title line is present, so no force belonged to this element.
                if (cLines.Count == 1) cLines.Add(new string[] { "No load", "" });
                return;
            }
            if (e.Object == null) return;
            foreach (PPLGridModel.Attribute a in e.Object.cAttributes)
            {
                if (!a.cVisible || e.HideGridAttribute(a.cAttrName)) continue;
                if (!PPLMain.gShowAllAttrsInInfoTip && !a.cSuperAttribute) continue;
                string lValue;
                // An attribute this element holds no value for is left out.
                try { lValue = e.DisplayedValue(a); }
                catch (KeyNotFoundException) { continue; }
                cLines.Add(new string[] { e.ModifyAttributeName(a), lValue });
            }
            // Height above ground, e.g. 480 in from the butt with 72 in buried gives 408 in, shown
            // as 34.00 ft.
            if (!(e is PPLPole) && e.Parent != null)
                cLines.Add(new string[] { "Height", FormatInches(e.GetRealWorldHeightFromButt() - cBuryDepth) });
        }

        private static string FormatInches(double pInches)
        {
            if (PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC)
                return PPLGridModel.Attribute.InchesToMeters(pInches).ToString("0.00") + " m";
            return PPLGridModel.Attribute.InchesToFeet(pInches).ToString("0.00") + " ft";
        }

        /// <summary>
        /// The size the lines need: the widest name column, the widest value column and one row
        /// per line, with a 4 pixel margin.
        /// </summary>
        public Size CalculateSize()
        {
            float lName = 0, lValue = 0, lHeight = 0;
            using (Graphics g = CreateGraphics())
            {
                foreach (string[] l in cLines)
                {
                    SizeF s0 = g.MeasureString(l[0], l[1] == null ? cBold : Font);
                    if (l[1] == null)
                        lName = Math.Max(lName, s0.Width - lValue);
                    else
                    {
                        lName = Math.Max(lName, s0.Width);
                        lValue = Math.Max(lValue, g.MeasureString(l[1], Font).Width);
                    }
                    lHeight += s0.Height;
                }
            }
            // The width adds 12: a 4 pixel left margin, the 4 pixel gap OnPaint leaves before the
            // value column, and 4 on the right. The height adds 4 above and 4 below.
            return new Size((int)Math.Ceiling(lName + lValue) + 12, (int)Math.Ceiling(lHeight) + 8);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            float lNameWidth = 0;
            // Only value lines set the name column, so a long title does not push the values
            // right.
            foreach (string[] l in cLines)
                if (l[1] != null) lNameWidth = Math.Max(lNameWidth, g.MeasureString(l[0], Font).Width);
            float y = 4;
            using (SolidBrush b = new SolidBrush(ForeColor))
            {
                foreach (string[] l in cLines)
                {
                    if (l[1] == null)
                        g.DrawString(l[0], cBold, b, 4, y);
                    else
                    {
                        g.DrawString(l[0], Font, b, 4, y);
                        g.DrawString(l[1], Font, b, 8 + lNameWidth, y);
                    }
                    y += Font.GetHeight(g);
                }
            }
            g.DrawRectangle(SystemPens.ControlDark, 0, 0, Width - 1, Height - 1);
        }
    }
}
