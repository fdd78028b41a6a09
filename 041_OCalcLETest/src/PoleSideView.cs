/*
 * Draws a side view of a pole from a LoadCalc Analysis and lets a click on a span, equipment item
 * or label set one height for every item in that group. Assigning SceneToRender stores the
 * analysis and calls RebuildScene, which turns spans, equipment and guys into GroupDisplay
 * objects, merging spans within half an inch. It then sorts the groups highest first, optionally
 * stretches their display heights, and invalidates the control. Painting runs through DrawAll into
 * DrawPoleSideView, which draws the pole and each group and then places labels with a search that
 * avoids boxes and lines already drawn. The scales come from ZoomToFit, which runs on resize, and
 * the hit rectangles that MouseUp tests are rebuilt on every paint. A confirmed edit rebuilds the
 * scene and raises GGE_Performed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LoadCalc;
using System.Drawing.Drawing2D;

namespace OCalcLE_Test
{
    public partial class PoleSideView : UserControl
    {
        /// <summary>
        /// Full turn in radians; RightSide folds bearings into one turn with it, and the tip radius
        /// is the tip circumference divided by it.
        /// </summary>
        private const double TwoPI = Math.PI * 2;
        private const double cMaxPoleWidth = 200.0;
        /// <summary>
        /// Analysis being drawn; it is set only through SceneToRender and is null after Clear, in
        /// which case RebuildScene leaves the group list empty and the pole keeps its previous
        /// dimensions.
        /// </summary>
        private Analysis cAnalysis = null;
        /// <summary>
        /// When true, each equipment box gets a clickable square button whose rectangle joins the
        /// group's hit targets; when false only the equipment label is clickable.
        /// </summary>
        private bool cDrawEquipButtons = false;
        /// <summary>
        /// Prefixes each drawn label with its running number in a dark circle; the label box is
        /// widened by its own height to make room.
        /// </summary>
        public bool cDrawLegendNumbers = false;
        /// <summary>
        /// When true, each span line gets a small button near its outer end, and MouseUp treats it
        /// as a hit target for the ganged height edit.
        /// </summary>
        public bool cDrawSpanButtons = false;

        /// <summary>
        /// Pixels per inch for heights; ZoomToFitRect sets it so the pole plus a 12 inch margin
        /// fills 90 percent of the space above ground level.
        /// </summary>
        double cScaleVertical = 1.0;

        /// <summary>
        /// Pixels per inch for widths and horizontal offsets; ZoomToFit sets it from the widest
        /// equipment reach and never lets it exceed cScaleVertical.
        /// </summary>
        double cScaleHorizontal = 1.0;

        /// <summary>
        /// Side length in pixels of the square span and equipment buttons.
        /// </summary>
        int ggeSize = 10;

        /// <summary>
        /// Pole length above ground in inches; the default here is replaced by
        /// LengthAboveGroundlineIn on each RebuildScene that has an analysis.
        /// </summary>
        double cPoleHeightInches = 408;
        /// <summary>
        /// Ground line diameter in inches; half of it, scaled horizontally, is the pole's
        /// half-width at ground.
        /// </summary>
        double cPoleGLDiamInches = 10.0;
        /// <summary>
        /// Tip circumference in inches; drawing divides it by a full turn to get the tip radius.
        /// </summary>
        double cPoleTipCircInches = 29.0;
        /// <summary>
        /// Enables the drafting break: RebuildScene stretches group display heights with
        /// SpreadGroups, and PixelToHeight reverses that stretch.
        /// </summary>
        public bool cDraftWithPoleBreak = false;

        /// <summary>
        /// Vertical shift in pixels added to ground level; ZoomToFitRect resets it to zero.
        /// </summary>
        double cVerticalPan = 0.0;

        /// <summary>
        /// One drawable group on the pole: a height, the collected items that share it, a colour,
        /// and the label and hit rectangles produced by the last paint.
        /// </summary>
        public class GroupDisplay
        {
            /// <summary>
            /// Height from AbsHeightInches, in inches; sorting, label text and the ganged edit's
            /// preset all use this value.
            /// </summary>
            public double cActualHeightFromButt;
            /// <summary>
            /// Height used to place the group on screen; it equals the actual height unless
            /// SpreadGroups has stretched it.
            /// </summary>
            public double cDisplayedHeightFromButt;
            /// <summary>
            /// Label built during each paint; the legend pass draws only groups whose label is set,
            /// and a drafting break group never gets one.
            /// </summary>
            public PoleSideView.GroupLabel cGroupLabel;
            /// <summary>
            /// Selected groups draw their shapes and label outline in cyan instead of their own
            /// colours.
            /// </summary>
            public bool cSelected = false;
            /// <summary>
            /// Collected items this group stands for; the ganged height edit writes the new height
            /// to each of them, and a span may appear once per bearing it has.
            /// </summary>
            public List<object> cElements = new List<object>();
            public Color cColor = Color.Brown;
            /// <summary>
            /// Screen rectangles that open the ganged height edit on click; cleared when the group
            /// is painted, then filled with its buttons and its label box.
            /// </summary>
            public List<Rectangle> cButtonRects = new List<Rectangle>();
            public string cName = string.Empty;
            /// <summary>
            /// Both heights start equal; only SpreadGroups later changes the displayed one.
            /// </summary>
            public GroupDisplay(Color pColor, double pHgtFromButt, string pName)
            {
                cColor = pColor;
                cActualHeightFromButt = pHgtFromButt;
                cDisplayedHeightFromButt = pHgtFromButt;
                cName = pName;
            }
        }
        /// <summary>
        /// Marker group with no items; SpreadGroups appends it after sorting, so when present it is
        /// the last list entry, which is where PixelToHeight looks for it.
        /// </summary>
        public class GroupDraftingBreakDisplay : PoleSideView.GroupDisplay
        {
            public GroupDraftingBreakDisplay(Color pColor, double pHgtFromButt, string pName) : base(pColor, pHgtFromButt, pName)
            {
            }
        }
        /// <summary>
        /// Spans that share one height within half an inch; the two flags record which sides of the
        /// pole have spans, and both may be true.
        /// </summary>
        public class GroupSpanDisplay : PoleSideView.GroupDisplay
        {
            public bool cDisplaySpanRight = false;
            public bool cDisplaySpanLeft = false;
            public GroupSpanDisplay(Color pColor, double pHgtFromButt, string pName) : base(pColor, pHgtFromButt, pName)
            {
            }
        }
        /// <summary>
        /// One guy per group; the flag picks the side the guy runs to and the type picks the drawn
        /// shape.
        /// </summary>
        public class GroupGuyDisplay : PoleSideView.GroupDisplay
        {
            public bool cDisplayGuyRight = false;
            public enum GuyType { SpanGuy, SidewalkGuy, DownGuy }
            public GuyType cGuyType = GuyType.SpanGuy;
            /// <summary>
            /// Height of a sidewalk guy's strut in inches; AggregateGroups passes 120.
            /// </summary>
            public double cStrutHeightInInches = 0.0;
            /// <summary>
            /// Strut label built in paint; the legend pass reads only cGroupLabel, so this one is
            /// stored but not placed.
            /// </summary>
            public PoleSideView.GroupLabel cStrutLabel = null;
            public GroupGuyDisplay(GuyType pGuyType, double pStrutHeight, Color pColor, double pHgtFromButt, string pName) : base(pColor, pHgtFromButt, pName)
            {
                cGuyType = pGuyType;
                cStrutHeightInInches = pStrutHeight;
            }
        }
        /// <summary>
        /// Box drawn beside the pole for equipment whose type key does not contain LIGHT; sizes are
        /// in inches.
        /// </summary>
        public class GroupEquipDisplay : PoleSideView.GroupDisplay
        {
            /// <summary>
            /// Horizontal shift of the box in inches from the pole surface; negative values also
            /// move the box left by its width.
            /// </summary>
            public double cDisplayOffset = 0.0;
            public double cWidth = 0.0;
            public double cHeight = 0.0;
            public GroupEquipDisplay(double pDisplayOffset, double pWidth, double pHeight, Color pColor, double pHgtFromButt, string pName) : base(pColor, pHgtFromButt, pName)
            {
                cDisplayOffset = pDisplayOffset;
                cWidth = pWidth;
                cHeight = pHeight;
            }
        }
        /// <summary>
        /// Streetlight shown as an arm rising from the pole's right surface with a can hanging from
        /// its end; sizes are in inches.
        /// </summary>
        public class GroupStreetlightDisplay : PoleSideView.GroupDisplay
        {
            public double cLength = 0.0;
            public double cRise = 0.0;
            public double cCanHeight = 0.0;
            public double cCanWidth = 0.0;
            public GroupStreetlightDisplay(double pLength, double pRise, double pCanWidth, double pCanHeight, Color pColor, double pHgtFromButt, string pName) : base(pColor, pHgtFromButt, pName)
            {
                cLength = pLength;
                cRise = pRise;
                cCanWidth = pCanWidth;
                cCanHeight = pCanHeight;
            }
        }

        /// <summary>
        /// Groups in draw order; after RebuildScene they run from highest to lowest actual height,
        /// with any drafting break last. SpreadGroups and PixelToHeight depend on these index
        /// positions.
        /// </summary>
        public List<GroupDisplay> cGroupDisplays = new List<GroupDisplay>();

        /// <summary>
        /// Dropping the analysis empties the groups and repaints; the pole size fields keep their
        /// last values, so the bare pole is still drawn.
        /// </summary>
        public void Clear()
        {
            SceneToRender = null;
        }

        public PoleSideView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Maps a client Y pixel back to a height in inches: its distance above ground level
        /// divided by the vertical scale. With a 579 pixel tall control, no pan and a scale of 1.2,
        /// ground level is 573.21, so pixel 333.21 gives 200 inches. It uses the client area, so it
        /// matches only drawings made to the full control.
        /// </summary>
        double PixelToHeight(double pPixelY)
        {
            RectangleF myRect = new RectangleF(this.ClientRectangle.Location, this.ClientRectangle.Size);
            double groundLevel = this.GroundLevel(myRect);

            double distFromGL = (groundLevel - pPixelY) / cScaleVertical;

            // get draft height plus 12 for ground level gg
            if(cDraftWithPoleBreak && cGroupDisplays.Count > 2 && cGroupDisplays[cGroupDisplays.Count-1] as GroupDraftingBreakDisplay != null)
            {
                // Lowest real group; the entry after it is the drafting break.
                double botHeight = cGroupDisplays[cGroupDisplays.Count - 2].cActualHeightFromButt;
                double topHeight = cGroupDisplays[0].cActualHeightFromButt;
                double lowerHeight = 12.0;
                // Same factor SpreadGroups used, since the same top and bottom groups feed it; the
                // floor of 1 keeps it finite when both heights are equal.
                double scaleFactor = (topHeight - lowerHeight) / Math.Max(1, topHeight - botHeight);
                double heightFromDraft = distFromGL;
                double heightFromTop = topHeight - heightFromDraft;
                // Undoes the stretch about the top group: with top 360 and bottom 240 the factor
                // is 348/120 = 2.9, so a displayed 186 lies 174 below the top, shrinks to 60, and
                // maps to 300 before the next line subtracts LengthAboveGroundlineIn.
                heightFromTop = heightFromTop / scaleFactor;
                // cAnalysis is non-null here, because a drafting break exists only after
                // RebuildScene ran with an analysis.
                distFromGL = topHeight - heightFromTop - cAnalysis.LengthAboveGroundlineIn;
            }

            return distFromGL;
        }

        /// <summary>
        /// Turns one collected item into display groups appended to cGroupDisplays. Spans merge by
        /// height, while each equipment item and each guy gets a group of its own. Any exception is
        /// swallowed, so a failing item is skipped and RebuildScene continues with the next.
        /// </summary>
        void AggregateGroups(object pElement)
        {
            try
            {
                double actualPoleHeightInInches = 0.0;
                int i = 0;

                if (pElement as CollectedSpan != null)
                {
                    CollectedSpan span = pElement as CollectedSpan;
                    // A span is handled once per distance and bearing pair, so a span with
                    // bearings on both sides sets both side flags on the same group.
                    foreach (DistanceBearingPair dbp in span.DistancesAndBearings)
                    {
                        bool groupFound = false;
                        actualPoleHeightInInches = span.HeightSpecification.AbsHeightInches(cAnalysis);
                        bool rightSide = RightSide(dbp.BearingRadians());
                        for (i = 0; i < this.cGroupDisplays.Count; i++)
                        {
                            GroupDisplay gd = this.cGroupDisplays[i];
                            if (gd as GroupSpanDisplay != null)
                            {
                                GroupSpanDisplay gsd = gd as GroupSpanDisplay;
                                if (gsd != null)
                                {
                                    // The half-inch tolerance decides merging: spans at 300.0 and
                                    // 300.4 inches share a group, while 300.0 and 300.6 do not.
                                    // Every matching group gets the span, because the search does
                                    // not stop at the first match.
                                    if (Math.Abs(gsd.cActualHeightFromButt - actualPoleHeightInInches) < 0.5)
                                    {
                                        gsd.cElements.Add(span);
                                        if (rightSide)
                                        {
                                            gsd.cDisplaySpanRight = true;
                                        }
                                        else
                                        {
                                            gsd.cDisplaySpanLeft = true;
                                        }
                                        groupFound = true;
                                    }
                                }
                            }
                        }
                        // The new group joins the list at once, so this span's next bearing pair
                        // finds it and only sets the other side flag.
                        if (!groupFound)
                        {
                            Color c = Color.Red;
                            double dh = actualPoleHeightInInches;
                            string n = span.ToString();
                            GroupSpanDisplay gd = new GroupSpanDisplay(c, dh, n);
                            gd.cElements.Add(span);
                            if (rightSide)
                            {
                                gd.cDisplaySpanRight = true;
                            }
                            else
                            {
                                gd.cDisplaySpanLeft = true;
                            }
                            this.cGroupDisplays.Add(gd);
                        }
                    }
                }
                else if (pElement as CollectedEquipment != null)
                {
                    CollectedEquipment equipment = pElement as CollectedEquipment;
                    // ToUpper makes the LIGHT match case-insensitive; a match picks the
                    // streetlight shape.
                    if (equipment.EquipmentTypeKey.ToUpper().Contains("LIGHT"))
                    {
                        double ht = equipment.HeightSpecification.AbsHeightInches(cAnalysis);
                        bool rightSide = RightSide(equipment.BearingRadians());
                        // Arm length 48 and rise 24, can 18 wide and 12 high, all in inches; the
                        // constructor takes the can width before its height.
                        double len = 48;
                        double rise = 24;
                        double ch = 12;
                        double cw = 18;
                        Color c = Color.Silver;
                        double dh = ht;
                        string n = equipment.ToString();
                        GroupStreetlightDisplay gd = new GroupStreetlightDisplay(len, rise, cw, ch, c, dh, n);
                        gd.cElements.Add(pElement);
                        this.cGroupDisplays.Add(gd);
                    }
                    else
                    {
                        double ht = equipment.HeightSpecification.AbsHeightInches(cAnalysis);
                        bool rightSide = RightSide(equipment.BearingRadians());
                        double w = 36;
                        double h = 24;
                        Color c = Color.Blue;
                        double dh = ht;
                        string n = equipment.ToString();
                        // Arguments map in constructor order: offset 0, cWidth from h (24) and
                        // cHeight from w (36).
                        GroupEquipDisplay gd = new GroupEquipDisplay(0, h, w, c, dh, n);
                        gd.cElements.Add(pElement);
                        this.cGroupDisplays.Add(gd);
                    }
                }
                else if (pElement as CollectedGuy != null)
                {
                    CollectedGuy guy = pElement as CollectedGuy;
                    // The side comes from the guy's own bearing, using the same split as spans.
                    bool rightSide = RightSide(guy.DistanceAndBearing.BearingRadians());
                    double ht = guy.HeightSpecification.AbsHeightInches(cAnalysis);
                    // Passed as the strut height, so sidewalk guys draw their strut 120 inches up.
                    double len = 120;
                    Color c = Color.DarkGray;
                    // DownGuy is kept when the guy's type matches none of the three mapped values.
                    GroupGuyDisplay.GuyType tp = GroupGuyDisplay.GuyType.DownGuy;
                    if (guy.Type == CollectedGuy.GuyType.SPAN_HEAD)
                    {
                        tp = GroupGuyDisplay.GuyType.SpanGuy;
                    }
                    else if (guy.Type == CollectedGuy.GuyType.SIDEWALK)
                    {
                        tp = GroupGuyDisplay.GuyType.SidewalkGuy;
                    }
                    else if (guy.Type == CollectedGuy.GuyType.DOWN)
                    {
                        tp = GroupGuyDisplay.GuyType.DownGuy;
                    }
                    GroupGuyDisplay gd = new GroupGuyDisplay(tp, len, c, ht, guy.ToString());
                    gd.cDisplayGuyRight = rightSide;
                    gd.cElements.Add(pElement);
                    this.cGroupDisplays.Add(gd);
                }
            }
            catch { }
        }

        /// <summary>
        /// Fits the heights through ZoomToFitRect, then picks a horizontal scale so the widest
        /// equipment reach plus 14 inches fits in half the control width. A 438 pixel wide control
        /// with one box 24 wide at offset 0 gives 38 inches and 219/38 = 5.76; with a vertical
        /// scale of 1.23 the cap wins and both scales are 1.23. RebuildScene does not call this.
        /// </summary>
        public void ZoomToFit()
        {
            RectangleF displayRect = new RectangleF(0, 0, this.Width, this.Height);
            ZoomToFitRect(displayRect);

            // At least 10 inches of reach, even when no equipment is present.
            double swivel = 10.0;
            foreach(GroupDisplay gd in cGroupDisplays)
            {
                GroupEquipDisplay ge = gd as GroupEquipDisplay;
                if( ge != null )
                {
                    // A box's reach is the size of its offset plus its width, in inches.
                    double swiv = Math.Abs(ge.cDisplayOffset) + ge.cWidth;
                    if( swiv > swivel )
                    {
                        swivel = swiv;
                    }
                }
            }
            swivel += 14; // extra padding
            cScaleHorizontal = displayRect.Width / 2 / swivel;
            // Widths never draw larger per inch than heights.
            if (cScaleHorizontal > cScaleVertical)
            {
                cScaleHorizontal = cScaleVertical;
            }
        }

        /// <summary>
        /// Sets the vertical scale so the pole above ground plus 12 inches takes 90 percent of the
        /// height down to ground level. A 579 pixel target has ground at 573.21; a 408 inch pole
        /// makes 420 inches of content, giving 573.21 * 0.9 / 420 = 1.228 pixels per inch.
        /// </summary>
        public void ZoomToFitRect(RectangleF pTargetRect)
        {
            // The pan is reset before GroundLevel is read, so the fit uses the unshifted ground
            // line.
            cVerticalPan = 0.0;
            double groundLevel = GroundLevel(pTargetRect);
            cScaleVertical = 1.0;

            double contentsHeight = 12;
            if (cAnalysis != null)
            {
                contentsHeight += cAnalysis.LengthAboveGroundlineIn;
            }
            else
            {
                // Without an analysis the fit assumes 400 inches of pole.
                contentsHeight += 400;
            }
            cScaleVertical = groundLevel * 0.9 / contentsHeight;
        }

        /// <summary>
        /// Write-only entry point: storing the analysis at once rebuilds the groups and requests a
        /// repaint.
        /// </summary>
        public LoadCalc.Analysis SceneToRender
        {
            set
            {
                cAnalysis = value;
                RebuildScene();
            }
        }

        /// <summary>
        /// Rebuilds every group from cAnalysis and invalidates the control. The steps must stay in
        /// this order: groups are collected, sorted highest first, and only then spread, because
        /// SpreadGroups reads the first and last entries as top and bottom.
        /// </summary>
        public void RebuildScene()
        {
            // Old groups, labels and hit rectangles are discarded, so any GroupDisplay a caller
            // still holds is stale after this call.
            cGroupDisplays.Clear();
            if (cAnalysis != null)
            {
                // convert elements to new display class
                cPoleHeightInches = cAnalysis.LengthAboveGroundlineIn;
                // Circumference divided by pi gives the ground line diameter.
                cPoleGLDiamInches = cAnalysis.GroundlineCircumferenceIn / Math.PI;
                // Tip circumference is that of a circle three quarters of the ground diameter: a
                // 10 inch diameter gives 7.5 pi, about 23.56, which drawing turns back into a 3.75
                // inch radius.
                cPoleTipCircInches = cPoleGLDiamInches * 3 / 4 * Math.PI;
                // Spans first, then equipment, then guys; only spans merge, and the sort
                // afterwards sets the final order.
                foreach (CollectedSpan span in cAnalysis.Spans)
                {
                    AggregateGroups(span);
                }
                foreach (CollectedEquipment c in cAnalysis.Equipment)
                {
                    AggregateGroups(c);
                }
                foreach (CollectedGuy guy in cAnalysis.Guys)
                {
                    AggregateGroups(guy);
                }
                SortGroups(cGroupDisplays);
                if (cDraftWithPoleBreak)
                {
                    SpreadGroups(cGroupDisplays);
                }
            }
            // Invalidation runs even with no analysis, so a cleared scene repaints.
            UpdateScene();
        }

        /// <summary>
        /// Stretches displayed heights about the top group so the lowest group lands at 12 inches,
        /// spreading crowded items over the whole pole. With top 360 and bottom 240 the factor is
        /// 348/120 = 2.9: a group at 300 lies 60 below the top, becomes 174 below and displays at
        /// 186, while the bottom group displays at 12. The list must already be sorted highest
        /// first.
        /// </summary>
        private void SpreadGroups(List<GroupDisplay> pGroupList)
        {
            // this function distorts the group heights to make them more readable, e.g. thin out the drafting
            if (pGroupList.Count > 1)
            {
                double botHeight = pGroupList[pGroupList.Count - 1].cActualHeightFromButt;
                double topHeight = pGroupList[0].cActualHeightFromButt;
                double lowerHeight = 12.0;
                // The floor of 1 avoids division by zero when all groups share one height.
                double scaleFactor = (topHeight - lowerHeight) / Math.Max(1, topHeight - botHeight);
                // A factor of 1 or less means the groups already fill that height range, so there
                // is no stretch and no break marker.
                if (scaleFactor > 1)
                {
                    foreach (GroupDisplay gd in pGroupList)
                    {
                        double offsetHeight = topHeight - gd.cActualHeightFromButt;
                        offsetHeight = offsetHeight * scaleFactor;
                        gd.cDisplayedHeightFromButt = topHeight - offsetHeight;
                    }

                    // insert a drafting break label
                    GroupDraftingBreakDisplay breakLabel = new GroupDraftingBreakDisplay(Color.LightGray, lowerHeight - 24, "Drafting Break");
                    // The break sits at -12 inches, below ground, and goes last so the real groups
                    // stay at the front for PixelToHeight.
                    pGroupList.Add(breakLabel);
                }
            }
        }

        /// <summary>
        /// Orders the list by actual height, highest first, by moving the current maximum into a
        /// new list until none remain, then refilling the same list object. The strict comparison
        /// keeps the earlier of two equal heights first; the cost grows with the square of the
        /// count.
        /// </summary>
        private void SortGroups(List<GroupDisplay> pGroupList)
        {
            List<GroupDisplay> sortedList = new List<GroupDisplay>();
            GroupDisplay maxElement = null;
            while (pGroupList.Count > 0)
            {
                // find max element
                foreach (GroupDisplay gd in pGroupList)
                {
                    if (maxElement == null || gd.cActualHeightFromButt > maxElement.cActualHeightFromButt)
                    {
                        maxElement = gd;
                    }
                }

                // clip max element
                sortedList.Add(maxElement);
                pGroupList.Remove(maxElement);
                // Reset so the next pass searches the remaining groups from scratch.
                maxElement = null;
            }
            // Refilling in place keeps cGroupDisplays the same object for anything that holds it.
            foreach (GroupDisplay gd in sortedList)
            {
                pGroupList.Add(gd);
            }
        }

        /// <summary>
        /// Only requests a repaint; all drawing happens in the Paint handler.
        /// </summary>
        public void UpdateScene()
        {
            Invalidate();
        }

        /// <summary>
        /// Says whether a bearing in radians is drawn to the right of the pole. The bearing is
        /// folded into [0, 2π) first; anything past 90 degrees up to and including 270 degrees,
        /// with a small tolerance, is left. For example 0 and exactly π/2 are right, π is left, and
        /// -π/2 folds to 3π/2 and is left.
        /// </summary>
        private bool RightSide(double pAngle)
        {
            while (pAngle < 0)
            {
                pAngle += TwoPI;
            }
            while (pAngle >= TwoPI)
            {
                pAngle -= TwoPI;
            }
            if (pAngle > Math.PI / 2 + 0.0001 && pAngle <= Math.PI * 3 / 2 + 0.0001) // 90 - 270 degrees
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Ground line sits 1 percent above the bottom edge, shifted by the pan: a target 579
        /// pixels tall puts it at 573.21.
        /// </summary>
        double GroundLevel(RectangleF pTargetRect)
        {
            return pTargetRect.Height * 99f / 100f + cVerticalPan;
        }

        /// <summary>
        /// Draws the whole scene into the target rectangle: sky and earth, the pole with its height
        /// and ground markers, each group in list order, and then one label per group. Every line
        /// drawn and every reserved box is recorded so later labels can find free space. Each
        /// group's hit rectangles are rebuilt here, so MouseUp depends on the last call. Any
        /// exception ends drawing silently, leaving a partial picture.
        /// </summary>
        private void DrawPoleSideView(RectangleF pTargetRect, Graphics pGraphics, bool pDrawBackground)
        {
            try
            {
                // Guys and spans end this far from the right and left edges.
                float rightMargin = 80;
                float leftMargin = 90;

                // array of rects represents area already occupied on the drawing
                List<RectangleF> usedSpaceList = new List<RectangleF>();
                // Segments labels must not cross, added as lines are drawn.
                List<Geo.LineSeg> drawnLines = new List<Geo.LineSeg>();

                // anti-aliasing
                pGraphics.SmoothingMode = SmoothingMode.AntiAlias;

                // pens
                using (Pen leadPen = new Pen(Color.Cyan))
                using (Pen spanPen = new Pen(Color.Cyan, 3.0f))
                using (Pen spanGuyPen = new Pen(Color.Gray, 3.0f))
                using (Pen sidewalkGuyPen = new Pen(Color.LightGray, 3.0f))
                using (Pen downGuyPen = new Pen(Color.Silver, 3.0f))
                using (Pen wireHolderPen = new Pen(Color.Yellow, 3.0f))
                using (Pen outlinePen = new Pen(Color.Black))
                using (Pen leaderPen = new Pen(Color.DarkOrange, 1.0f))
                using (Pen darkOrangePen = new Pen(Color.DarkOrange))
                using (Font f = new Font("Courier", 8.0f))
                {
                    // The arrow sits at the start point, which is the pole top or ground end of
                    // each leader.
                    leaderPen.StartCap = LineCap.ArrowAnchor;

                    // calc ground level
                    double groundLevel = GroundLevel(pTargetRect);
                    // Sky runs from the top down to ground level; earth fills the rest.
                    RectangleF groundRect = new RectangleF(pTargetRect.X, pTargetRect.Y, pTargetRect.Width, (float)groundLevel);
                    RectangleF undergroundRect = new RectangleF(pTargetRect.X, (float)groundLevel, pTargetRect.Width, (float)(pTargetRect.Height - groundLevel));

                    // draw background
                    if (pDrawBackground)
                    {
                        // Sky is optional so a caller can draw over its own background; earth is
                        // always painted.
                        pGraphics.FillRectangle(Brushes.LightBlue, groundRect);
                    }
                    pGraphics.FillRectangle(Brushes.Tan, undergroundRect);

                    // draw fake pole center line
                    using (Pen p = new Pen(Color.Black))
                    {
                        // Dashed centre line spans the target less 10 pixels at each end; the
                        // pole, guys and spans are placed relative to this x.
                        PointF p1 = new PointF(pTargetRect.Width / 2, (float)(pTargetRect.Height - 10));
                        PointF p2 = new PointF(pTargetRect.Width / 2, (float)(10));
                        p.DashPattern = new float[] { 9, 6, 3, 6 };
                        pGraphics.DrawLine(p, p1, p2);
                    }

                    // loop shape
                    double poleHeightPix = cPoleHeightInches * cScaleVertical;
                    // pole top is portion of vert scale
                    // GL and tip diameters are based on prototype, whatever the display, so they use scaleHorizontal
                    double poleHeightInPix = cPoleHeightInches * cScaleVertical;
                    // Half the ground diameter, so this is a radius in pixels.
                    double poleGLDiamPix = cPoleGLDiamInches / 2 * cScaleHorizontal;
                    // Same value as the ground radius; the exposed pole runs from this width at
                    // ground to the tip width at the top.
                    double travelerDiamPix = cPoleGLDiamInches / 2 * cScaleHorizontal;
                    // Circumference over a full turn gives the tip radius.
                    double poleTipDiamPix = cPoleTipCircInches / TwoPI * cScaleHorizontal;
                    // Depth in pixels of the below-ground section and its marker; at 0 that
                    // section has no height and the GL line sits on ground level.
                    double gogl = 0;

                    // Corners in the order bottom left, top left, top right, bottom right describe
                    // the tapered pole.
                    PointF[] landmarks = new PointF[4];
                    landmarks[0] = new PointF(pTargetRect.Width / 2 - (float)travelerDiamPix, (float)groundLevel);
                    landmarks[1] = new PointF(pTargetRect.Width / 2 - (float)poleTipDiamPix, (float)(groundLevel - poleHeightInPix));
                    landmarks[2] = new PointF(pTargetRect.Width / 2 + (float)poleTipDiamPix, (float)(groundLevel - poleHeightInPix));
                    landmarks[3] = new PointF(pTargetRect.Width / 2 + (float)travelerDiamPix, (float)groundLevel);
                    Brush poleBrush = Brushes.Brown;
                    // draw just exposed pole color to height
                    pGraphics.FillPolygon(poleBrush, landmarks);

                    // set the color of the pole section below the ground
                    landmarks[0] = new PointF(pTargetRect.Width / 2 - (float)travelerDiamPix, (float)groundLevel);
                    // Below-ground section reuses the array, with its lower corners gogl below
                    // ground.
                    landmarks[1] = new PointF(pTargetRect.Width / 2 - (float)poleGLDiamPix, (float)(groundLevel + gogl));
                    landmarks[2] = new PointF(pTargetRect.Width / 2 + (float)poleGLDiamPix, (float)(groundLevel + gogl));
                    landmarks[3] = new PointF(pTargetRect.Width / 2 + (float)travelerDiamPix, (float)groundLevel);
                    pGraphics.FillPolygon(Brushes.DarkOliveGreen, landmarks);
                    // now put in a rect for the rest of the pole above that
                    RectangleF theRightRect = new RectangleF((float)(pTargetRect.Width / 2 - poleGLDiamPix), (float)(groundLevel - poleHeightPix), (float)poleGLDiamPix * 2f, (float)poleHeightPix);
                    // The whole pole column at ground width is reserved so labels stay off the
                    // pole.
                    usedSpaceList.Add(theRightRect);
                    // and a line at the pole top
                    PointF groundStrutLeft = new PointF(pTargetRect.X, (float)(groundLevel - poleHeightPix));
                    // The pole top marker runs from the left edge to the centre line and is
                    // recorded as an obstacle.
                    PointF groundStrutRight = new PointF(pTargetRect.Width / 2, (float)(groundLevel - poleHeightPix));
                    pGraphics.DrawLine(darkOrangePen, groundStrutLeft, groundStrutRight);
                    drawnLines.Add(new Geo.LineSeg(groundStrutLeft, groundStrutRight));
                    // and a note for the pole height
                    double heightInFeet = cPoleHeightInches;
                    // The value is in inches; InchesToDisplayUnits turns it into feet, so 408
                    // prints as 34.
                    string heightText = InchesToDisplayUnits(heightInFeet);
                    // Text goes 7 pixels in from the left at the pole's mid-height, shifted up 6
                    // pixels.
                    PointF heightTextPt = new PointF(pTargetRect.X + 7, (float)(groundLevel - poleHeightPix / 2 - 6));
                    RectangleF heightTextRect = new RectangleF(heightTextPt, pGraphics.MeasureString(heightText, f));

                    // Two arrowed leaders at x + 15 form a dimension line: one from the pole top
                    // to 5 pixels above the text, one from ground to 5 pixels below it.
                    groundStrutLeft = new PointF(pTargetRect.X + 15, (float)(groundLevel - poleHeightPix));
                    groundStrutRight = new PointF(pTargetRect.X + 15, heightTextRect.Top - 5);
                    pGraphics.DrawLine(leaderPen, groundStrutLeft, groundStrutRight);
                    drawnLines.Add(new Geo.LineSeg(groundStrutLeft, groundStrutRight));

                    groundStrutLeft = new PointF(pTargetRect.X + 15, (float)groundLevel);
                    groundStrutRight = new PointF(pTargetRect.X + 15, heightTextRect.Bottom + 5);
                    pGraphics.DrawLine(leaderPen, groundStrutLeft, groundStrutRight);
                    drawnLines.Add(new Geo.LineSeg(groundStrutLeft, groundStrutRight));

                    // and a line and text for the gogl height
                    groundStrutLeft = new PointF(pTargetRect.X, (float)(groundLevel + gogl));
                    // The ground marker mirrors the pole top marker, gogl below ground.
                    groundStrutRight = new PointF(pTargetRect.Width / 2, (float)(groundLevel + gogl));
                    pGraphics.DrawLine(darkOrangePen, groundStrutLeft, groundStrutRight);
                    drawnLines.Add(new Geo.LineSeg(groundStrutLeft, groundStrutRight));
                    // and a note for the ground level
                    string glLabel = "GL";
                    // With gogl at 0 this label sits on the ground line and its two leaders are
                    // only a few pixels long.
                    PointF gogllabelPoint = new PointF(pTargetRect.X + 7, (float)(groundLevel + gogl / 2 - 6));
                    RectangleF gogllabelRect = new RectangleF(gogllabelPoint, pGraphics.MeasureString(glLabel, f));

                    groundStrutLeft = new PointF(pTargetRect.X + 15, (float)(groundLevel + gogl));
                    groundStrutRight = new PointF(pTargetRect.X + 15, gogllabelRect.Bottom + 5);
                    pGraphics.DrawLine(leaderPen, groundStrutLeft, groundStrutRight);
                    drawnLines.Add(new Geo.LineSeg(groundStrutLeft, groundStrutRight));

                    groundStrutLeft = new PointF(pTargetRect.X + 15, (float)groundLevel);
                    groundStrutRight = new PointF(pTargetRect.X + 15, gogllabelRect.Top - 5);
                    pGraphics.DrawLine(leaderPen, groundStrutLeft, groundStrutRight);
                    drawnLines.Add(new Geo.LineSeg(groundStrutLeft, groundStrutRight));

                    // Two pixels of padding on each side before the boxes are drawn and reserved.
                    heightTextRect.Inflate(2, 2);
                    gogllabelRect.Inflate(2, 2);
                    // DrawPoleLabel draws only the text; the boxes here only reserve space.
                    DrawPoleLabel(drawnLines, pGraphics, Color.Orange, Rectangle.Round(heightTextRect), heightTextPt, heightText);
                    DrawPoleLabel(drawnLines, pGraphics, Color.Orange, Rectangle.Round(gogllabelRect), gogllabelPoint, glLabel);

                    // add the labels to the no fly zone
                    usedSpaceList.Add(heightTextRect);
                    usedSpaceList.Add(gogllabelRect);

                    // now draw spans and lines
                    foreach (GroupDisplay gd in cGroupDisplays)
                    {
                        // Hit rectangles from the last paint are dropped before this group is
                        // drawn again.
                        gd.cButtonRects.Clear();
                        // draft break
                        if (gd as GroupDraftingBreakDisplay != null)
                        {
                            // The break marker uses the displayed height, -12 inches, so it draws
                            // just below ground level.
                            float dispHeight = (float)(GroundLevel(pTargetRect) - gd.cDisplayedHeightFromButt * cScaleVertical);
                            float centerline = pTargetRect.Width / 2;
                            // Zigzag size follows the pole: three quarters of the ground radius.
                            float zigwidth = (float)(poleGLDiamPix * 3 / 4);
                            Pen ghostPen = new Pen(Brushes.LightBlue, 8);
                            // A wide light blue diagonal stroke goes down first, then two grey
                            // zigzags 5 pixels above and below the marker height.
                            pGraphics.DrawLine(ghostPen, centerline - zigwidth * 2, dispHeight - zigwidth * 2, centerline + zigwidth * 2, dispHeight + zigwidth * 2);
                            ghostPen = new Pen(Brushes.Gray, 3);

                            // upper zigs
                            dispHeight -= 5;
                            pGraphics.DrawLine(ghostPen, centerline - zigwidth * 3, dispHeight, centerline - zigwidth, dispHeight - zigwidth);
                            pGraphics.DrawLine(ghostPen, centerline - zigwidth, dispHeight - zigwidth, centerline + zigwidth, dispHeight + zigwidth);
                            pGraphics.DrawLine(ghostPen, centerline + zigwidth, dispHeight + zigwidth, centerline + zigwidth * 3, dispHeight);

                            // lower zigs
                            dispHeight += 10;
                            pGraphics.DrawLine(ghostPen, centerline - zigwidth * 3, dispHeight, centerline - zigwidth, dispHeight - zigwidth);
                            pGraphics.DrawLine(ghostPen, centerline - zigwidth, dispHeight - zigwidth, centerline + zigwidth, dispHeight + zigwidth);
                            pGraphics.DrawLine(ghostPen, centerline + zigwidth, dispHeight + zigwidth, centerline + zigwidth * 3, dispHeight);
                        }
                        // guy
                        else if (gd as GroupGuyDisplay != null)
                        {
                            GroupGuyDisplay gg = gd as GroupGuyDisplay;
                            // The guy starts on the pole centre line at its displayed height.
                            double heightPix = gg.cDisplayedHeightFromButt * cScaleVertical;
                            PointF leadPoint = new PointF((float)(pTargetRect.Width / 2), (float)(groundLevel - heightPix));

                            // draw lead next
                            float originX = (leftMargin + 0);
                            // Guys end at the right margin when on the right, else at the left
                            // margin.
                            if (gg.cDisplayGuyRight)
                            {
                                originX = pTargetRect.Width - rightMargin;
                            }
                            float originY = (float)(groundLevel);
                            // A span guy runs level at its start height; down and sidewalk guys
                            // end on the ground.
                            if (gg.cGuyType == GroupGuyDisplay.GuyType.SpanGuy)
                            {
                                originY = leadPoint.Y;
                            }
                            PointF endPoint = new PointF(originX, originY);
                            PointF midPoint = Geo.GetMidPoint(endPoint, leadPoint);

                            // A sidewalk guy has a level strut from the pole at strut height out
                            // to the end x, a guy from the start point down to the strut end, and
                            // a vertical drop from there to the ground.
                            if (gg.cGuyType == GroupGuyDisplay.GuyType.SidewalkGuy)
                            {
                                // for a sidewalk guy, draw a strut and then a guy
                                double strutHtInPix = gg.cStrutHeightInInches * cScaleVertical;
                                // Strut height uses the vertical scale: 120 inches at 1.228 is
                                // about 147 pixels.
                                PointF strutStartPoint = new PointF((float)(pTargetRect.Width / 2), (float)(groundLevel - strutHtInPix));
                                PointF strutEndPoint = new PointF(endPoint.X, strutStartPoint.Y);
                                PointF strutMidPoint = Geo.GetMidPoint(strutStartPoint, strutEndPoint);
                                Geo.GetMidPoint(leadPoint, strutEndPoint);
                                string strutHtText = InchesToDisplayUnits(gg.cStrutHeightInInches);
                                // The strut label is anchored at the strut's midpoint and shows
                                // the strut height.
                                PoleSideView.GroupLabel strutGl = new PoleSideView.GroupLabel(gg, strutHtText, "Strut", strutMidPoint, Color.DarkGray);
                                gg.cStrutLabel = strutGl;

                                // draw strut
                                if (gd.cSelected)
                                {
                                    // Selected: guy and drop in thin cyan, strut in the thicker
                                    // span pen; each segment is recorded for label avoidance.
                                    pGraphics.DrawLine(Pens.Cyan, leadPoint, strutEndPoint);
                                    drawnLines.Add(new Geo.LineSeg(leadPoint, strutEndPoint));
                                    pGraphics.DrawLine(spanPen, strutStartPoint, strutEndPoint);
                                    drawnLines.Add(new Geo.LineSeg(strutStartPoint, strutEndPoint));
                                    pGraphics.DrawLine(Pens.Cyan, strutEndPoint, endPoint);
                                    drawnLines.Add(new Geo.LineSeg(strutEndPoint, endPoint));
                                }
                                else
                                {
                                    // Unselected: the guy in the gray pen, the strut in light gray
                                    // and the drop in thin dark gray.
                                    pGraphics.DrawLine(spanGuyPen, leadPoint, strutEndPoint);
                                    drawnLines.Add(new Geo.LineSeg(leadPoint, strutEndPoint));
                                    pGraphics.DrawLine(sidewalkGuyPen, strutStartPoint, strutEndPoint);
                                    drawnLines.Add(new Geo.LineSeg(strutStartPoint, strutEndPoint));
                                    pGraphics.DrawLine(Pens.DarkGray, strutEndPoint, endPoint);
                                    drawnLines.Add(new Geo.LineSeg(strutEndPoint, endPoint));
                                }
                            }
                            else
                            {
                                // just draw line and then the label
                                if (gd.cSelected)
                                {
                                    // Other guy types are one segment from start to end.
                                    pGraphics.DrawLine(Pens.Cyan, leadPoint, endPoint);
                                    drawnLines.Add(new Geo.LineSeg(leadPoint, endPoint));
                                }
                                else
                                {
                                    pGraphics.DrawLine(Pens.DarkGray, leadPoint, endPoint);
                                    drawnLines.Add(new Geo.LineSeg(leadPoint, endPoint));
                                }
                            }
                            // The label shows the actual height even when the drawn height is
                            // stretched.
                            string leadHtText = InchesToDisplayUnits(gg.cActualHeightFromButt);
                            PoleSideView.GroupLabel leadGl = new PoleSideView.GroupLabel(gg, leadHtText, "Guy", leadPoint, Color.DarkGray);
                            gg.cGroupLabel = leadGl;
                        }
                        // span
                        else if (gd as GroupSpanDisplay != null)
                        {
                            GroupSpanDisplay gspan = gd as GroupSpanDisplay;
                            using (Pen p = new Pen(gspan.cColor))
                            {
                                // The span line runs between margins: left margin to right margin
                                // when both flags are set, left margin to centre for left only,
                                // centre to right margin for right only.
                                double heightPix = gspan.cDisplayedHeightFromButt * cScaleVertical;
                                float spanLeftX = pTargetRect.Width / 2;
                                float spanRightX = pTargetRect.Width / 2;
                                if (gspan.cDisplaySpanLeft)
                                {
                                    spanLeftX = (leftMargin + 0);
                                }
                                if (gspan.cDisplaySpanRight)
                                {
                                    spanRightX = pTargetRect.Width - rightMargin;
                                }
                                // lead first
                                PointF lp1 = new PointF(spanLeftX, (float)(groundLevel - heightPix));
                                PointF lp2 = new PointF(spanRightX, (float)(groundLevel - heightPix));
                                if (gd.cSelected)
                                {
                                    pGraphics.DrawLine(leadPen, lp1, lp2);
                                    drawnLines.Add(new Geo.LineSeg(lp1, lp2));
                                }
                                else
                                {
                                    pGraphics.DrawLine(p, lp1, lp2);
                                    drawnLines.Add(new Geo.LineSeg(lp1, lp2));
                                }

                                // The label anchors at the right end when spans go right, else at
                                // the left end.
                                PointF lp3 = new PointF(lp2.X, (float)(groundLevel - heightPix));
                                if (!gspan.cDisplaySpanRight)
                                {
                                    lp3 = new PointF(lp1.X, (float)(groundLevel - heightPix));
                                }
                                string spanHtText = InchesToDisplayUnits(gspan.cActualHeightFromButt);
                                // The outline colour is the group's colour, which AggregateGroups
                                // sets to red.
                                PoleSideView.GroupLabel spanGl = new PoleSideView.GroupLabel(gspan, spanHtText, "Span", lp3, p.Color);
                                gspan.cGroupLabel = spanGl;

                                if (cDrawSpanButtons)
                                {
                                    // draw button
                                    int testSpanButtonLeft = (int)(lp2.X - (ggeSize / 2) - 10f);
                                    // The button sits 10 pixels in from the outer end: left of the
                                    // right end, or right of the left end.
                                    if (!gspan.cDisplaySpanRight)
                                    {
                                        testSpanButtonLeft = (int)(lp1.X - (ggeSize / 2) + 10f);
                                    }
                                    // Centred vertically on the span line.
                                    Rectangle rect = new Rectangle(testSpanButtonLeft, (int)(lp2.Y - (ggeSize / 2)), ggeSize, ggeSize);
                                    Corvus3DButton.Draw3DButton(rect, "", pGraphics, false, Color.White, p.Color, p.Color, 3, true, false, false, false);
                                    // These rects are hit targets for MouseUp. They are cleared
                                    // at the start of each paint.
                                    gspan.cButtonRects.Add(rect);
                                }
                            }
                        }
                        // streetlight
                        else if (gd as GroupStreetlightDisplay != null)
                        {
                            GroupStreetlightDisplay glight = gd as GroupStreetlightDisplay;

                            // Heights use the vertical scale and widths the horizontal one, so the
                            // can keeps its proportions only when the two scales match.
                            double heightPix = glight.cDisplayedHeightFromButt * cScaleVertical;
                            double lenPix = glight.cLength * cScaleHorizontal;
                            double chpix = glight.cCanHeight * cScaleVertical;
                            double cwpix = glight.cCanWidth * cScaleHorizontal;
                            double rspix = glight.cRise * cScaleVertical;

                            // The arm starts on the right pole surface at ground radius and rises
                            // by the rise over its length; the can hangs from the arm's end on its
                            // pole side.
                            PointF p1 = new PointF((float)(pTargetRect.Width / 2 + poleGLDiamPix), (float)(groundLevel - heightPix));
                            PointF p2 = new PointF((float)(p1.X + lenPix), (float)(p1.Y - rspix));
                            RectangleF r = new RectangleF((float)(p2.X - cwpix), p2.Y, (float)cwpix, (float)chpix);
                            if (glight.cSelected)
                            {
                                pGraphics.DrawLine(spanPen, p1, p2);
                                pGraphics.FillRectangle(Brushes.Cyan, r);
                                drawnLines.Add(new Geo.LineSeg(p1, p2));
                            }
                            else
                            {
                                pGraphics.DrawLine(downGuyPen, p1, p2);
                                pGraphics.FillRectangle(new SolidBrush(glight.cColor), r);
                                // Yellow line along the can's lower edge.
                                pGraphics.DrawLine(wireHolderPen, new PointF(r.Left, r.Bottom), new PointF(r.Right, r.Bottom));
                                drawnLines.Add(new Geo.LineSeg(p1, p2));
                            }

                            // The label anchors at the arm's root on the pole.
                            PointF glp = p1;
                            string htText = InchesToDisplayUnits(glight.cActualHeightFromButt);
                            PoleSideView.GroupLabel glspGl = new PoleSideView.GroupLabel(glight, htText, "Streetlight", glp, glight.cColor);
                            glight.cGroupLabel = glspGl;
                        }
                        // equipment
                        else if (gd as GroupEquipDisplay != null)
                        {
                            GroupEquipDisplay ged = gd as GroupEquipDisplay;
                            RectangleF r = new RectangleF();

                            // Position comes from the actual height, not the displayed one, so
                            // SpreadGroups does not move equipment boxes.
                            double heightPix = ged.cActualHeightFromButt * cScaleVertical;
                            double hhPix = ged.cHeight / 2;
                            // The box starts at the pole surface plus the scaled offset.
                            PointF p1 = new PointF((float)(pTargetRect.Width / 2 + poleGLDiamPix + (float)(ged.cDisplayOffset * cScaleHorizontal)), (float)(groundLevel - (heightPix + hhPix)));
                            p1.X += 10; // offset from pole surface
                            // Negative offsets also shift the box further left by cWidth.
                            if (ged.cDisplayOffset < 0)
                            {
                                p1.X -= (float)ged.cWidth;
                            }
                            // Width is scaled horizontally and height vertically.
                            r = new RectangleF(p1.X, p1.Y, (float)(ged.cWidth * cScaleHorizontal), (float)(ged.cHeight * cScaleVertical));

                            // draw equip appearance
                            using (SolidBrush normalbrush = new SolidBrush(ged.cColor), selectedbrush = new SolidBrush(Color.Cyan))
                            using (Pen normalpen = new Pen(ged.cColor))
                            {
                                if (ged.cSelected)
                                {
                                    pGraphics.FillRectangle(selectedbrush, r);
                                }
                                else
                                {
                                    pGraphics.FillRectangle(normalbrush, r);
                                }

                                // The connector runs from the box's left edge at mid-height to the
                                // pole centre line.
                                int middle = (int)(r.Y + (r.Height / 2));
                                PointF p2 = new Point((int)(r.X), middle);
                                PointF p3 = new Point((int)(pTargetRect.Width / 2), middle);
                                if (ged.cSelected)
                                {
                                    pGraphics.DrawLine(leadPen, p2, p3);
                                }
                                else
                                {
                                    pGraphics.DrawLine(normalpen, p2, p3);
                                }
                                drawnLines.Add(new Geo.LineSeg(p2, p3));
                            }

                            // The label anchors at the middle of the box's right edge.
                            PointF p = new PointF(r.Right, r.Y + (r.Height / 2));
                            string htText = InchesToDisplayUnits(ged.cActualHeightFromButt);
                            PoleSideView.GroupLabel eqpGl = new PoleSideView.GroupLabel(ged, htText, "Equip", p, ged.cColor);
                            ged.cGroupLabel = eqpGl;

                            // draw button
                            int testButtonLeft = (int)(r.X + (r.Width / 2) - (ggeSize / 2));
                            // The button is centred in the box.
                            int testButtonTop = (int)(r.Y + (r.Height / 2) - (ggeSize / 2));

                            if (cDrawEquipButtons)
                            {
                                // draw button
                                Rectangle rect = new Rectangle(testButtonLeft, testButtonTop, ggeSize, ggeSize);
                                Corvus3DButton.Draw3DButton(rect, "", pGraphics, false, Color.White, gd.cColor, gd.cColor, 3, true, false, false, false);
                                gd.cButtonRects.Add(rect);
                            }
                        }
                    }
                    // crowbar in legends after the elements are drawn
                    int legNum = 0;
                    // Labels are placed after all shapes, so each search sees every line. Numbers
                    // count every labelled group in list order, including ones whose anchor falls
                    // outside the target, so a group keeps its number while the list is unchanged.
                    foreach (GroupDisplay gd in cGroupDisplays)
                    {
                        if (gd.cGroupLabel != null)
                        {
                            legNum++;
                            string legendText = gd.cGroupLabel.cLabelText;
                            PointF lp = gd.cGroupLabel.cLabelPoint;
                            // Labels anchored outside the target are skipped entirely.
                            if(pTargetRect.Contains(lp))
                            {
                                string legendNumText = cDrawLegendNumbers ? legNum.ToString() : "";
                                string dispText = legendText;
                                if(legendNumText != string.Empty)
                                {
                                    dispText = legendNumText + " " + legendText;
                                }
                                // The box starts at the anchor with the text size plus 2 pixels of
                                // padding per side, then is pushed out by the offset chosen below.
                                RectangleF drawRect = new RectangleF(gd.cGroupLabel.cLabelPoint, pGraphics.MeasureString(dispText, f));
                                drawRect.Inflate(2, 2); // inflate for padding around text
                                double labOffDist = 20;
                                double labOffAngle = Math.PI / 4;
                                // Default offset is 20 pixels at 45 degrees; each labelled group
                                // type below sets its own.
                                if (gd as GroupGuyDisplay != null)
                                {
                                    // Guy labels start 40 pixels out toward the guy's side: angle
                                    // π moves them left, 0 moves them right.
                                    labOffDist = 40;
                                    GroupGuyDisplay gg = gd as GroupGuyDisplay;
                                    if (!gg.cDisplayGuyRight)
                                    {
                                        labOffAngle = Math.PI;
                                    }
                                    else
                                    {
                                        labOffAngle = 0.0;
                                    }
                                }
                                else if (gd as GroupEquipDisplay != null || gd as GroupStreetlightDisplay != null)
                                {
                                    // Equipment and streetlight labels start 40 pixels to the
                                    // right.
                                    labOffAngle = 0.0;
                                    labOffDist = 40;
                                }
                                else if (gd as GroupSpanDisplay != null)
                                {
                                    labOffDist = 10;
                                    GroupSpanDisplay gg = gd as GroupSpanDisplay;
                                    if (!gg.cDisplaySpanRight)
                                    {
                                        // Left-side span labels first move left by their own width
                                        // plus 15 so the box ends left of the anchor, then 10 more
                                        // at angle π.
                                        drawRect.X -= drawRect.Width + 15;
                                        labOffAngle = Math.PI;
                                    }
                                    else
                                    {
                                        labOffAngle = 0.0;
                                    }
                                }
                                if (cDrawLegendNumbers)
                                {
                                    // Widening by the height leaves a square for the number
                                    // circle.
                                    drawRect.Width += drawRect.Height; // space for circle with border gap
                                }
                                List<RectangleF> rectPath = new List<RectangleF>();
                                if (gd as GroupSpanDisplay != null)
                                {
                                    // Span labels search straight down from the start; other
                                    // labels circle around it.
                                    rectPath = GetFreeSpanRect(pTargetRect, usedSpaceList, drawnLines, drawRect, lp, labOffDist, labOffAngle);
                                }
                                else
                                {
                                    rectPath = GetFreeEquipRect(pTargetRect, usedSpaceList, drawnLines, drawRect, lp, labOffDist, labOffAngle);
                                }
                                // Both searches return at least one box, and the last one is used.
                                RectangleF r = drawRect;
                                if (rectPath.Count > 0)
                                {
                                    r = rectPath[rectPath.Count - 1];
                                }
                                Rectangle ri = Rectangle.Round(r);
                                // Stored so the placed box is known after painting.
                                gd.cGroupLabel.cLabelRect = r;
                                DrawLabel(gd.cGroupLabel, drawnLines, pGraphics, gd.cSelected ? Color.Cyan : gd.cGroupLabel.cOutlineColor, ri, lp, legendText, legendNumText);
                                // The label box becomes a hit target, so clicking a label opens
                                // the height edit for its group.
                                gd.cGroupLabel.cDisplayedGroup.cButtonRects.Add(ri);

                                // add label to reserved rects
                                usedSpaceList.Add(r);
                            }
                        }
                    }
                }
            }
            catch(Exception)
            {
            }
        }

        /// <summary>
        /// Draws one group label: a translucent white box outlined in pDrawColor, a dashed leader
        /// to the anchor, an optional number in a dark circle, and the height text in dark red. The
        /// leader is recorded in pDrawnLines so later labels avoid it.
        /// </summary>
        private void DrawLabel(GroupLabel pGroupLabel, List<Geo.LineSeg> pDrawnLines, Graphics pGraphics, Color pDrawColor, Rectangle pDrawRect, PointF pLeaderAnchor, string pText, string pLegendText)
        {
            using (Font f = new Font("Courier", 8.0f))
            {
                bool leftSide = false;

                // For spans drawn only to the left, the leader search starts from the top-right
                // corner rather than the top-left.
                GroupSpanDisplay gsp = pGroupLabel.cDisplayedGroup as GroupSpanDisplay;
                if (gsp != null)
                {
                    if (!gsp.cDisplaySpanRight)
                    {
                        leftSide = true;
                    }
                }
                using (SolidBrush backBrush = new SolidBrush(Color.FromArgb(90, Color.White)))
                {
                    pGraphics.FillRectangle(backBrush, pDrawRect);
                }
                pGraphics.DrawRectangle(new Pen(pDrawColor), pDrawRect.X, pDrawRect.Y, pDrawRect.Width, pDrawRect.Height);
                PointF p1 = new PointF(pDrawRect.Left, pDrawRect.Top);
                PointF p2 = new PointF(pDrawRect.Right, pDrawRect.Top);
                PointF p3 = new PointF(pDrawRect.Left, pDrawRect.Bottom);
                PointF p4 = new PointF(pDrawRect.Right, pDrawRect.Bottom);
                PointF rectClosestCorner = p1;
                if (leftSide)
                {
                    rectClosestCorner = p2;
                }
                // Each other corner replaces the choice when it is nearer than the starting
                // corner; the distance compared against stays the starting corner's, so the last
                // corner nearer than it wins.
                double closestDist = Geo.PtPtDist(pLeaderAnchor, rectClosestCorner);
                if (Geo.PtPtDist(pLeaderAnchor, p2) < closestDist)
                {
                    rectClosestCorner = p2;
                }
                if (Geo.PtPtDist(pLeaderAnchor, p3) < closestDist)
                {
                    rectClosestCorner = p3;
                }
                if (Geo.PtPtDist(pLeaderAnchor, p4) < closestDist)
                {
                    rectClosestCorner = p4;
                }
                using (Pen dashPen = new Pen(pDrawColor))
                {
                    dashPen.DashPattern = new float[] { 3, 2 };
                    pGraphics.DrawLine(dashPen, rectClosestCorner, pLeaderAnchor);
                    pDrawnLines.Add(new Geo.LineSeg(rectClosestCorner, pLeaderAnchor));
                }
                // Text starts 2 pixels inside the top-left corner.
                PointF drawPt = new PointF(p1.X + 2, p1.Y + 2);
                if (pLegendText.Length > 0)
                {
                    // The number goes at the box's top-left corner on a dark ellipse the size of
                    // its text, and the height text moves right by that width.
                    SizeF legendTextSize = pGraphics.MeasureString(pLegendText, f);
                    drawPt.X += legendTextSize.Width;
                    Point pickerPanelNum = pDrawRect.Location;
                    Rectangle legendTextBack = new Rectangle(new Point(pickerPanelNum.X, pDrawRect.Location.Y), Size.Round(legendTextSize));
                    using (SolidBrush backBrush = new SolidBrush(Color.FromArgb(230, 60, 60, 60)))
                        pGraphics.FillEllipse(backBrush, legendTextBack);
                    Point pickerPanelNumDrawPoint = legendTextBack.Location;
                    pGraphics.DrawString(pLegendText, f, Brushes.White, pickerPanelNumDrawPoint);
                }
                pGraphics.DrawString(pText, f, Brushes.DarkRed, drawPt);
            }
        }

        /// <summary>
        /// Draws only the text, in dark orange, 2 pixels inside the rectangle's top-left corner;
        /// the pole labels have no frame and rely on the caller's leader lines.
        /// </summary>
        private void DrawPoleLabel(List<Geo.LineSeg> pDrawnLines, Graphics pGraphics, Color pDrawColor, Rectangle pDrawRect, PointF pLeaderAnchor, string pText)
        {
            using (Font f = new Font("Courier", 8.0f))
            {
                PointF p1 = new PointF(pDrawRect.Left, pDrawRect.Top);
                PointF p2 = new PointF(pDrawRect.Right, pDrawRect.Top);
                PointF p3 = new PointF(pDrawRect.Left, pDrawRect.Bottom);
                PointF p4 = new PointF(pDrawRect.Right, pDrawRect.Bottom);
                PointF rectClosestCorner = p1;
                double closestDist = Geo.PtPtDist(pLeaderAnchor, rectClosestCorner);
                double dist = Geo.PtPtDist(pLeaderAnchor, p2);
                dist = Geo.PtPtDist(pLeaderAnchor, p3);
                dist = Geo.PtPtDist(pLeaderAnchor, p4);
                PointF drawPt = new PointF(p1.X + 2, p1.Y + 2);
                pGraphics.DrawString(pText, f, Brushes.DarkOrange, drawPt);
            }
        }

        /// <summary>
        /// Places a span label by pushing the box from its start along the given angle and
        /// distance, then stepping it down 4 pixels at a time. It stops once the box lies wholly
        /// inside the target and touches no reserved box or recorded line. It returns every box
        /// tried, with the chosen one last. Angle 0 and distance 10 move the box 10 pixels right
        /// before the first test.
        /// </summary>
        private List<RectangleF> GetFreeSpanRect(RectangleF pTargetRect, List<RectangleF> pUsedSpace, List<Geo.LineSeg> pDrawnLines, RectangleF pTestRect, PointF pAnchorPt, double pInitialOffsetDist, double pInitialOffsetAngle)
        {
            List<RectangleF> retval = new List<RectangleF>();
            // theta is the angle from starting point to test rect center, in radians
            double theta = pInitialOffsetAngle;
            double dist = pInitialOffsetDist;
            pTestRect.X += (float)(Math.Cos(theta) * dist);
            pTestRect.Y += (float)(Math.Sin(theta) * dist);
            RectangleF firstTestRect = pTestRect;

            bool valid1 = pTargetRect.Contains(pTestRect);
            bool intersects1 = Geo.IntersectsRects(pUsedSpace, pTestRect);
            bool intersects2 = Geo.IntersectsLineSegs(pDrawnLines, pTestRect);
            retval.Add(pTestRect);
            while (!valid1 || intersects1 || intersects2)
            {
                pTestRect.Y += 4;
                retval.Add(pTestRect);
                // The stop test uses the control's height, not the target's; past it only the
                // starting box is returned, even if it overlaps something.
                if (pTestRect.Bottom > this.Height)
                {
                    retval.Clear();
                    retval.Add(firstTestRect);
                    return retval;
                }
                valid1 = pTargetRect.Contains(pTestRect);
                intersects1 = Geo.IntersectsRects(pUsedSpace, pTestRect);
                intersects2 = Geo.IntersectsLineSegs(pDrawnLines, pTestRect);
            }
            return retval;
        }

        /// <summary>
        /// Places an equipment, streetlight or guy label by circling the pushed start position in
        /// steps of π/16 with a slowly growing radius. It returns every box tried, with the chosen
        /// one last. Once the radius passes 250 pixels it returns only the start box.
        /// </summary>
        private List<RectangleF> GetFreeEquipRect(RectangleF pTargetRect, List<RectangleF> pUsedSpace, List<Geo.LineSeg> pDrawnLines, RectangleF pTestRect, PointF pAnchorPt, double pInitialOffsetDist, double pInitialOffsetAngle)
        {
            List<RectangleF> retval = new List<RectangleF>();
            // theta is the angle from starting point to test rect center, in radians
            double twoPI = Math.PI * 2;
            double theta = pInitialOffsetAngle;
            double dist = pInitialOffsetDist;
            pTestRect.X += (float)(Math.Cos(theta) * dist);
            pTestRect.Y += (float)(Math.Sin(theta) * dist);
            RectangleF firstTestRect = pTestRect;

            bool valid1 = pTargetRect.Contains(pTestRect);
            bool intersects1 = Geo.IntersectsRects(pUsedSpace, pTestRect);
            bool intersects2 = Geo.IntersectsLineSegs(pDrawnLines, pTestRect);
            retval.Add(pTestRect);
            while (!valid1 || intersects1 || intersects2)
            {
                // The position is recomputed only when theta is more than 0.10 radians past a
                // multiple of π/2; otherwise the previous box is tested again. With start angle 0
                // and distance 40, the first step keeps the box, theta becomes 0.196 and the
                // distance 40.25, and the next box lands about 39.5 right and 7.9 down from the
                // start box.
                double quad = theta % (Math.PI / 2);
                if (quad > 0.10)
                {
                    // Offsets are measured from the first box, which already includes the initial
                    // push, so the search circles that box rather than the anchor.
                    pTestRect.X = firstTestRect.X + (float)(Math.Cos(theta) * dist);
                    pTestRect.Y = firstTestRect.Y + (float)(Math.Sin(theta) * dist);
                }
                theta += Math.PI / 16; // increment by 11.25 degrees
                if (theta >= twoPI)
                {
                    theta = 0.0;
                }
                // The radius grows by 0.25 whenever theta rounds to the same whole number of
                // radians as the start angle; for a start of 0 that happens at 0, 0.196 and 0.393
                // in each turn.
                if (Math.Round(theta) == Math.Round(pInitialOffsetAngle))
                {
                    dist += 0.25;
                }
                retval.Add(pTestRect);
                // From a 40 pixel start that is roughly 280 turns of 32 steps, each checking all
                // reserved boxes and lines.
                if (dist > 250)
                {
                    retval.Clear();
                    retval.Add(firstTestRect);
                    return retval;
                }
                valid1 = pTargetRect.Contains(pTestRect);
                intersects1 = Geo.IntersectsRects(pUsedSpace, pTestRect);
                intersects2 = Geo.IntersectsLineSegs(pDrawnLines, pTestRect);
            }
            return retval;
        }

        /// <summary>
        /// Inches to feet, rounded to two decimals with trailing zeros dropped: 408 gives 34, 126
        /// gives 10.5 and 250 gives 20.83.
        /// </summary>
        private string InchesToDisplayUnits(double pInches)
        {
            return Math.Round(pInches / 12, 2).ToString("0.##");
        }

        /// <summary>
        /// Paints the whole control with its background; errors are swallowed, so a failed paint
        /// leaves whatever was already drawn.
        /// </summary>
        private void PoleSideView_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                RectangleF displayRect = new RectangleF(0, 0, this.Width, this.Height);

                DrawAll(displayRect, e.Graphics, true);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Public entry for drawing into any Graphics and rectangle. Ground level follows the
        /// target's height, but the scales stay the control's fitted values. Hit rectangles are
        /// overwritten with positions in this target, so drawing elsewhere changes what later
        /// clicks hit.
        /// </summary>
        public void DrawAll(RectangleF pDest, Graphics pGraphics, bool pDrawBackground)
        {
            try
            {
                RectangleF targetRect = new RectangleF(pDest.X, pDest.Y, pDest.Width, pDest.Height);

                DrawPoleSideView(targetRect, pGraphics, pDrawBackground);
            }
            catch { }
        }

        /// <summary>
        /// Refits both scales on every resize.
        /// </summary>
        private void PoleSideView_SizeChanged(object sender, EventArgs e)
        {
            ZoomToFit();
        }

        /// <summary>
        /// Left clicks only: the first group in list order with any hit rectangle containing the
        /// point gets the ganged height edit. The inner break ends only the rectangle loop, so the
        /// outer check ends the group loop.
        /// </summary>
        private void PoleSideView_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                GroupDisplay clickedGroup = null;
                foreach (GroupDisplay gd in cGroupDisplays)
                {
                    foreach (Rectangle r in gd.cButtonRects)
                    {
                        if (r.Contains(e.Location))
                        {
                            clickedGroup = gd;
                            break;
                        }
                    }
                    if (clickedGroup != null)
                    {
                        break;
                    }
                }
                if (clickedGroup != null)
                {
                    DoGangedHeightEdit(clickedGroup);
                }
            }
        }

        /// <summary>
        /// Handler type for GGE_Performed.
        /// </summary>
        public delegate void GGE_EventHandler(object pSender, EventArgs pEventArgs);

        /// <summary>
        /// Raised after a confirmed ganged edit has updated the items and rebuilt the scene.
        /// </summary>
        public event GGE_EventHandler GGE_Performed;

        /// <summary>
        /// Opens the height dialog preset to the group's actual height in feet, rounded to one
        /// decimal.
        /// On OK every element in the group gets the same absolute height, the scene is rebuilt so
        /// groups re-merge, and GGE_Performed fires afterwards. Cancel changes nothing and raises
        /// no event.
        /// </summary>
        public void DoGangedHeightEdit( PoleSideView.GroupDisplay selectedGroup)
        {
            using (GGE g = new GGE())
            {
                g.HeightMode();
                OCalcLE_Control.MakeLegalNumericUpDownValue(g.leadLengthFt, Math.Round(selectedGroup.cActualHeightFromButt / 12, 1));
                if (g.ShowDialog(this) == DialogResult.OK)
                {
                    // Each item type has its own HeightSpecification, so the casts pick the right
                    // one and items of any other type are skipped; the dialog value is in feet.
                    foreach (object o in selectedGroup.cElements)
                    {
                        if (o as CollectedSpan != null)
                        {
                            (o as CollectedSpan).HeightSpecification.SetAbsHeightFeet(cAnalysis, (double)(g.leadLengthFt.Value));
                        }
                        else if (o as CollectedEquipment != null)
                        {
                            (o as CollectedEquipment).HeightSpecification.SetAbsHeightFeet(cAnalysis, (double)(g.leadLengthFt.Value));
                        }
                        else if (o as CollectedGuy != null)
                        {
                            (o as CollectedGuy).HeightSpecification.SetAbsHeightFeet(cAnalysis, (double)(g.leadLengthFt.Value));
                        }
                    }
                    // Rebuilding regroups by the new heights, so spans set to one height merge,
                    // and the group passed in is no longer in the list afterwards.
                    RebuildScene();
                    // Subscribers run only after the rebuild, so they see the new groups.
                    if (GGE_Performed != null)
                    {
                        GGE_Performed(this, new EventArgs());
                    }
                }
                else
                {
                    // Cancel leaves the items and groups unchanged.
                    return;
                }
            }
        }
    }
}
