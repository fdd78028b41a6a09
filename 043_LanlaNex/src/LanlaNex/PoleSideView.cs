/*
 * Draws a schematic side view of one pole as a WinForms control and lets the user change the
 * height of everything attached at one level in a single edit. RebuildScene walks the ground-line
 * element tree through AggregateGroups and collects spans, equipment, streetlights and guys into
 * GroupDisplay objects keyed by height from the butt. It adds segment-end and reference-height
 * groups, sorts all groups highest first and, when drafting with a pole break, spreads them apart;
 * UpdateScene then fits the scales and repaints. DrawPoleSideView paints the pole, the groups and
 * their placed labels, and records label and button rectangles that the mouse handlers hit-test to
 * show tooltips or open the ganged height editor. A vertical range bar sets static height filters
 * shared by all instances, and the same drawing routine feeds image export, printing, the
 * clipboard and a MigraDoc report.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Media.Media3D;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using MigraDocCore.DocumentObjectModel.Shapes;

using Color = System.Drawing.Color;
using Font = System.Drawing.Font;

namespace LanlaNex
{
    /// <summary>
    /// State flows one way through this control: RebuildScene and ZoomToFit write cGroupDisplays
    /// and the scale fields, painting reads them, and the mouse handlers read back the rectangles
    /// that painting stored. A click or hover therefore only sees what the last paint produced.
    /// </summary>
    public class PoleSideView : UserControl
    {
        /// <summary>
        /// Body of the hover tooltip; AutoSize lets it grow to fit the joined element names that
        /// PoleSideView_MouseMove assigns.
        /// </summary>
        Label cInfoTip = new Label();
        /// <summary>
        /// Hosts cInfoTip; it is created in the parameterless constructor, shown by the mouse-move
        /// handler and closed by the mouse-move and mouse-leave handlers.
        /// </summary>
        Popup cInfoTipPopup;

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Vertical range bar docked on the left; SetFilter turns its PosL and PosR pixel positions
        /// into the static height filter. Wherever the bar is visible, its width is taken out of
        /// the drawing area.
        /// </summary>
        public RangeTrackBar rangeTrackBar1;
        private System.Windows.Forms.Button buttonReset;

        #region Event Registration

        /// <summary>
        /// Owner that supplies the pole, the ground-line scene, undo, inventory selection and
        /// display rebuilds. Most methods use it without a null check, so it must be set before
        /// SceneToRender is assigned or any mouse or menu action runs.
        /// </summary>
        public OBRAVOMain cOBRAVOMain;

        /// <summary>
        /// Guy braces whose heights from the butt lie within half an inch of one another. The guy
        /// type and strut height come from the first brace at that height and decide whether the
        /// drawn guy runs to the ground, stays level, or bends over a strut.
        /// </summary>
        public class GroupGuyDisplay : GroupDisplay
        {
            public enum GuyType { SpanGuy, SidewalkGuy, DownGuy };
            /// <summary>
            /// When true, the guy runs to the right-hand text margin and its legend box starts to
            /// the right. When false, both go to the left.
            /// </summary>
            public bool cDisplayGuyRight;
            public GuyType cGuyType;
            /// <summary>
            /// Strut height measured from the butt, like the group heights; painting subtracts
            /// cPoleDepthInches to place and label it above ground.
            /// </summary>
            public double cStrutHeightInInches;
            /// <summary>
            /// Label that holds the strut's height above ground; painting builds it for sidewalk
            /// guys only.
            /// </summary>
            public GroupLabel cStrutLabel;

            public GroupGuyDisplay(GuyType pGuyType, double pStrutHeight, Color pColor, double pHgtFromButt, string pName) : base(pColor, pHgtFromButt, pName)
            {
                cGuyType = pGuyType;
                cStrutHeightInInches = pStrutHeight;
            }
        }

        /// <summary>
        /// Equipment of one exact runtime type whose heights from the butt lie within half an inch
        /// of one another. cWidth and cHeight, in inches, come from the element that created the
        /// group and size the drawn box.
        /// </summary>
        public class GroupEquipDisplay : GroupDisplay
        {
            /// <summary>
            /// Horizontal shift in inches beyond the pole surface. Painting scales it by
            /// cScaleHorizontal, and ZoomToFit counts its absolute value when sizing the horizontal
            /// scale; groups built by AggregateGroups start at 0.
            /// </summary>
            public double cDisplayOffset;
            public double cWidth;
            public double cHeight;
            /// <summary>
            /// Runtime type of the element that created the group. Only elements of exactly this
            /// type join the group, and a riser type switches the label to show cHeight.
            /// </summary>
            public Type cType;

            public GroupEquipDisplay(Type pType, double pDisplayOffset, double pWidth, double pHeight, Color pColor, double pHgtFromButt, string pName) : base(pColor, pHgtFromButt, pName)
            {
                cType = pType;
                cDisplayOffset = pDisplayOffset;
                cWidth = pWidth;
                cHeight = pHeight;
            }
        }

        /// <summary>
        /// Streetlights whose heights from the butt lie within half an inch of one another. The arm
        /// length, rise and can size of the first one at that height set the drawn arm and can.
        /// </summary>
        public class GroupStreetlightDisplay : GroupDisplay
        {
            public double cLength;
            /// <summary>
            /// Vertical rise of the arm in inches; the end of the arm is drawn this much higher
            /// than its attachment point.
            /// </summary>
            public double cRise;
            public double cCanHeight;
            public double cCanWidth;

            public GroupStreetlightDisplay(double pLength, double pRise, double pCanWidth, double pCanHeight, Color pColor, double pHgtFromButt, string pName) : base(pColor, pHgtFromButt, pName)
            {
                cLength = pLength;
                cRise = pRise;
                cCanWidth = pCanWidth;
                cCanHeight = pCanHeight;
            }
        }

        /// <summary>
        /// Spans, segment ends or the reference-height line at one height. The two flags record
        /// whether any member heads right or left, so the drawn line reaches one or both margins.
        /// </summary>
        public class GroupSpanDisplay : GroupDisplay
        {
            /// <summary>
            /// Set when any span in the group goes right as judged by RightSide. It also decides
            /// which end of the line carries the label and the button.
            /// </summary>
            public bool cDisplaySpanRight;
            public bool cDisplaySpanLeft;

            public GroupSpanDisplay(Color pColor, double pHgtFromButt, string pName) : base(pColor, pHgtFromButt, pName)
            {
            }
        }

        /// <summary>
        /// Marker that SpreadGroups places where the drawing is cut. It holds no elements and gets
        /// no label, so painting draws only the break symbol for it.
        /// </summary>
        public class GroupDraftingBreakDisplay : GroupDisplay
        {
            public GroupDraftingBreakDisplay(Color pColor, double pHgtFromButt, string pName) : base(pColor, pHgtFromButt, pName)
            {
            }
        }

        /// <summary>
        /// Base for everything drawn at one height on the pole: the member elements, the
        /// attachments to move when the height is edited, the colour, the selection state and the
        /// rectangles that clicks are tested against.
        /// </summary>
        public class GroupDisplay
        {
            /// <summary>
            /// Top-level pole attachments above the members, each listed once; DoGangedHeightEdit
            /// moves these as well as the members.
            /// </summary>
            public OBRAVOElementCollection cPoleAttachments = new OBRAVOElementCollection();

            /// <summary>
            /// Linear scan for the member with the greatest real-world height from the butt. Ties
            /// keep the first member found, and an empty group returns null.
            /// </summary>
            public OBRAVOElement TopmostElement()
            {
                // Starting far below any ordinary height lets the first member win the first
                // comparison.
                double topmostHgt = -99999;
                OBRAVOElement topmostElem = null;
                foreach (OBRAVOElement pElem in cElements)
                {
                    double elemHgt = pElem.GetRealWorldHeightFromButt();
                    if (elemHgt > topmostHgt)
                    {
                        topmostHgt = elemHgt;
                        topmostElem = pElem;
                    }
                }
                return topmostElem;
            }
            /// <summary>
            /// Elements drawn by this group. AggregateGroups adds each matching element as the tree
            /// walk reaches it, so the order follows the walk.
            /// </summary>
            public OBRAVOElementCollection cElements = new OBRAVOElementCollection();
            /// <summary>
            /// Real height from the butt. It is the merge key, the sort key, and the value printed
            /// on labels and report rows.
            /// </summary>
            public double cActualHeightFromButt;
            /// <summary>
            /// Height at which the group is drawn. It equals cActualHeightFromButt unless
            /// SpreadGroups has stretched the layout for a drafting break.
            /// </summary>
            public double cDisplayedHeightFromButt;
            public Color cColor = Color.Brown;
            /// <summary>
            /// Hit areas rebuilt on each paint: span and equipment buttons plus the placed label
            /// rectangle. PoleSideView_MouseUp opens the height editor for the first group whose
            /// rectangle contains the click.
            /// </summary>
            public List<Rectangle> cButtonRects = new List<Rectangle>();
            /// <summary>
            /// Set during painting. Groups without it, such as drafting breaks, get no legend box
            /// and no hover tooltip.
            /// </summary>
            public GroupLabel cGroupLabel;
            public string cName = string.Empty;
            /// <summary>
            /// Set when any member element is highlighted; painting then draws the group in cyan.
            /// </summary>
            public bool cSelected = false;

            /// <summary>
            /// Both heights start equal. The debug assertion rejects NaN because every later
            /// placement multiplies this value by a scale.
            /// </summary>
            public GroupDisplay(Color pColor, double pHgtFromButt, string pName)
            {
                this.cColor = pColor;
                this.cActualHeightFromButt = pHgtFromButt;
                this.cDisplayedHeightFromButt = pHgtFromButt;
                OBRAVOMain.DebugAssert(!double.IsNaN(this.cDisplayedHeightFromButt));
                this.cName = pName;
            }
        }

        /// <summary>
        /// Text, anchor point and outline colour for one legend box. cLabelRect is filled in only
        /// after painting finds free space for the box, and mouse hover tests against it.
        /// </summary>
        public class GroupLabel
        {
            /// <summary>
            /// In details mode the label grows by one line for each distinct member display name,
            /// placed after the height text.
            /// </summary>
            public GroupLabel(GroupDisplay pDisplayedGroup, string pLabelText, string pLabelType, PointF pLabelPt, Color pOutlineColor, bool pDetails = false)
            {
                cDisplayedGroup = pDisplayedGroup;
                cLabelText = pLabelText;

                if (pDetails)
                {
                    foreach (var elem in pDisplayedGroup.cElements)
                    {
                        string elemName = elem.SynthDisplayedName(OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY);
                        // This is a substring test, so a name already found anywhere in the text,
                        // including the height line, is not added again. For example, height text
                        // H and names A, B, A give the three lines H, A, B.
                        if (!cLabelText.Contains(elemName))
                        {
                            if (cLabelText != string.Empty)
                                cLabelText += "\r\n";
                            cLabelText += elemName;
                        }
                    }
                }
                cLabelPoint = pLabelPt;
                cLabelType = pLabelType;
                cOutlineColor = pOutlineColor;
            }
            public GroupDisplay cDisplayedGroup;
            public Color cOutlineColor;
            public string cLabelText;
            public string cLabelType;
            public PointF cLabelPoint;
            /// <summary>
            /// Final placed rectangle, written by DrawPoleSideView. It is empty until the first
            /// paint, so hover cannot hit the label before then.
            /// </summary>
            public RectangleF cLabelRect;
        }
        #endregion

        /// <summary>
        /// InitializeComponent must run first because it creates rangeTrackBar1 and wires the
        /// paint, mouse and resize handlers. The popup does not close by itself or take focus on
        /// open, so the mouse handlers decide when it shows and hides while the control keeps
        /// focus.
        /// </summary>
        public PoleSideView()
        {
            InitializeComponent();
            cInfoTip.AutoSize = true;
            cInfoTipPopup = new Popup(cInfoTip);
            cInfoTipPopup.AutoClose = false;
            cInfoTipPopup.FocusOnOpen = false;
            cInfoTipPopup.ShowingAnimation = PopupAnimations.Blend;
            cInfoTipPopup.HidingAnimation = PopupAnimations.Blend;
            cInfoTipPopup.AutoSize = true;
        }

        /// <summary>
        /// Assigning SceneToRender rebuilds the groups immediately through cOBRAVOMain, so
        /// cOBRAVOMain must be set before it.
        /// </summary>
        public PoleSideView(OBRAVOPole pPole, OBRAVOMain pOBRAVOMain) : this()
        {
            cPole = pPole;
            cOBRAVOMain = pOBRAVOMain;
            SceneToRender = cOBRAVOMain.cCurrentGroundlineElement;
        }

        /// <summary>
        /// Dropping the scene makes RebuildScene empty cGroupDisplays and skip aggregation.
        /// UpdateScene then zooms with no pole, so the vertical scale falls back to 1, and the bare
        /// background is repainted.
        /// </summary>
        public void Clear()
        {
            cPole = null;
            SceneToRender = null;
        }

        #region Filtering

        /// <summary>
        /// Height band in inches from the butt. The fields are static, so a change made through one
        /// view's range bar is seen by every PoleSideView; SetFilter and ResetFilter write them.
        /// </summary>
        public static double gFilterMin = -10000;
        public static double gFilterMax = 10000;
        public static bool gHeightFilteringEnabled = true;
        /// <summary>
        /// Reference height above ground, in inches. NaN means there is none; any other value makes
        /// RebuildScene add a magenta span group at this height plus the setting depth.
        /// </summary>
        public static double gReferenceHeightIn = double.NaN;

        /// <summary>
        /// Inverts the vertical mapping used in painting: the pixels above the ground line divided
        /// by cScaleVertical give inches above ground. For example, a 579-pixel client area drawn
        /// above-ground-only puts the ground line at 573.21, so pixel 273.21 at scale 0.5 maps to
        /// 600 inches. When the last group is a drafting break, the result is also un-stretched
        /// with the factor SpreadGroups uses for non-pedestal poles.
        /// </summary>
        double PixelToHeight(double pPixelY)
        {
            // GroundLevel uses only the height of the rectangle, so the full client rectangle
            // yields the same ground line as the painted area beside the range bar.
            RectangleF fullArea = this.ClientRectangle;
            double groundLevel = GroundLevel(fullArea);
            double actualHeightInInches = (groundLevel - pPixelY) / cScaleVertical;
            // Count > 2 ensures at least one real group exists besides the first one and the
            // trailing break marker.
            if (cDraftWithPoleBreak && cPole != null && cGroupDisplays.Count > 2 && cGroupDisplays[cGroupDisplays.Count - 1] is GroupDraftingBreakDisplay)
            {
                // After SortGroups, index 0 holds the highest group and index Count - 2 the lowest
                // group before the break. Despite the names, butTheight is therefore the high end
                // and topmostHeight the low end.
                double topmostHeight = cGroupDisplays[cGroupDisplays.Count - 2].cActualHeightFromButt;  //strictly speaking we want the topmost height not counting ground line
                double butTheight = cGroupDisplays[0].cActualHeightFromButt;
                OBRAVOMain.DebugAssert(butTheight > topmostHeight);
                double neededSpaceInInches = cPoleSettingDepth + 48;
                // Same factor SpreadGroups computes: the distance from the highest group to the
                // lowest, stretched so the lowest lands at setting depth plus 48. Dividing a
                // distance below the highest group by this factor undoes the stretch; with factor
                // 2.8, a displayed 140 inches below the highest group maps back to 50.
                double needsMoreScale = ((butTheight - neededSpaceInInches) / Math.Max(1, (butTheight - topmostHeight)));
                {
                    //Reverse spreadourt of graphics to get actual heights
                    double offSetbutTheight = actualHeightInInches + cPoleSettingDepth;
                    double heightDeltaFromButt = butTheight - offSetbutTheight;
                    heightDeltaFromButt /= needsMoreScale;
                    actualHeightInInches = butTheight - heightDeltaFromButt;
                    actualHeightInInches -= cPoleSettingDepth;
                }
            }
            return actualHeightInInches;
        }

        public void SetFilter()
        {
            // PosL becomes the maximum and PosR the minimum, and the assertion expects PosR to map
            // no higher than PosL. Adding cPoleDepthInches turns heights above ground into heights
            // from the butt, the same basis as the group heights.
            gFilterMax = PixelToHeight(this.rangeTrackBar1.PosL) +cPoleDepthInches;
            gFilterMin = PixelToHeight(this.rangeTrackBar1.PosR) + cPoleDepthInches;
            OBRAVOMain.DebugAssert(gFilterMin <= gFilterMax);
        }

        /// <summary>
        /// Restores the bar to its full 0 to 2000 span and widens the static filter to -1000..5000
        /// inches from the butt. These values differ from the ±10000 the static fields start with.
        /// </summary>
        public void ResetFilter()
        {
            rangeTrackBar1.TotalMinimum = 0;
            rangeTrackBar1.TotalMaximum = 2000;

            rangeTrackBar1.RangeMinimum = 0;
            rangeTrackBar1.RangeMaximum = 2000;

            gFilterMin = -1000;
            gFilterMax = 5000;
        }
        #endregion

        #region Rendering Settings
        public bool cDisplayAboveGLPortionOnly = true;  //This setting makes it so the torson gets the spotlight, not the equipment that sticks down below ground
        /// <summary>
        /// Prefixes each legend box with its running number, drawn in a dark circle, and widens the
        /// box by its height to make room.
        /// </summary>
        public bool cDrawLegendNumbers;
        /// <summary>
        /// Draws a small 3D button near the labelled end of each span line and registers it as a
        /// click target for the height editor.
        /// </summary>
        public bool cDrawSpanButtons;
        private bool cDrawEquipButtons;
        /// <summary>
        /// Makes RebuildScene run SpreadGroups, which stretches the groups downward and appends a
        /// break marker. PixelToHeight also checks this flag to undo the stretch.
        /// </summary>
        public bool cDraftWithPoleBreak;
        /// <summary>
        /// Pixels per inch vertically. ZoomToFitRect sets it, and every vertical placement and the
        /// range bar's tick count depend on it.
        /// </summary>
        double cScaleVertical = 1;
        /// <summary>
        /// Pixels per inch horizontally. ZoomToFit caps it at cScaleVertical, so widths are never
        /// magnified more than heights.
        /// </summary>
        double cScaleHorizontal = 1;

        const double cMaxPoleWidth = 200;

        /// <summary>
        /// Side length in pixels of the span and equipment buttons.
        /// </summary>
        int ggeSize = 10;
        /// <summary>
        /// Defaults that RebuildScene replaces with the pole's real dimensions. Painting divides
        /// the circumferences by 2π and halves the ground-line diameter, so all of them become
        /// radii.
        /// </summary>
        double cPoleLengthInches = 100;
        double cPoleHeightInches = 100;
        double cPoleButtCircInches = 39;
        double cPoleGLDiamInches = 10;
        double cPoleTipCircInches = 29;
        /// <summary>
        /// Depth below ground, in inches, used to convert heights from the butt into heights above
        /// ground in painting, labels and editing. RebuildScene sets it equal to cPoleSettingDepth.
        /// </summary>
        double cPoleDepthInches = 20;
        /// <summary>
        /// Groups in draw order. After RebuildScene they are sorted highest first, and a drafting
        /// break, if there is one, comes last.
        /// </summary>
        public List<GroupDisplay> cGroupDisplays = new List<GroupDisplay>();

        /// <summary>
        /// Pixel shift added to the ground line by GroundLevel; ZoomToFitRect resets it to 0.
        /// </summary>
        double cVerticalPan = 0;
        /// <summary>
        /// Setting depth used for the reference-height group and for the target height in
        /// SpreadGroups; for segmented poles it is the butt depth.
        /// </summary>
        double cPoleSettingDepth = 0;

        OBRAVOGroundLine cSceneToRender;
        OBRAVOPole cPole;

        const double TwoPI = Math.PI * 2;
        #endregion

        /// <summary>
        /// Write-only property. Every assignment, null included, rebuilds the groups and repaints,
        /// so assigning it twice rebuilds twice.
        /// </summary>
        public OBRAVOGroundLine SceneToRender
        {
            set
            {
                cSceneToRender = value;
                RebuildScene();
            }
        }

        /// <summary>
        /// The order of steps matters. Pole dimensions and depths are set first because the segment
        /// groups and AggregateGroups add cPoleDepthInches or cPole.SettingDepth to heights.
        /// Sorting must come before SpreadGroups, which reads the first and last entries as the
        /// highest and lowest groups.
        /// </summary>
        public void RebuildScene()
        {
            // Groups are rebuilt from scratch each time, so selection flags, button rectangles and
            // label rectangles do not carry over.
            cGroupDisplays.Clear();

            if (cSceneToRender != null)
            {
                // The pole is always fetched from cOBRAVOMain here, replacing any pole passed to
                // the constructor.
                cPole = cOBRAVOMain.GetPole();
                if (cPole != null)
                {
                    cPoleLengthInches = cPole.TotalLength;
                    // Each segment adds two span groups, one at its base and one at its tip,
                    // positioned by the segment's Z coordinate plus the butt depth. For example,
                    // CoordinateZ 120, depth 72 and length 360 give groups at 192 and 552 inches
                    // from the butt; spans aggregated later within half an inch of these join
                    // them.
                    if (cPole is OBRAVOSegmentedPole)
                    {
                        cPoleSettingDepth = (cPole as OBRAVOSegmentedPole).ButtDepth;
                        cPoleDepthInches = cPoleSettingDepth;

                        foreach (OBRAVOElement child in cPole.Children)
                        {
                            if (child is OBRAVOSegment)
                            {
                                string segmentName = child.DisplayedName(OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY);

                                {
                                    double butHeigtht = child.CoordinateZ + cPoleDepthInches;
                                    double tipHeigth = butHeigtht + child.LengthInInches;

                                    GroupSpanDisplay butDisplay = new GroupSpanDisplay(Color.RosyBrown, butHeigtht, "Base of " + segmentName);
                                    butDisplay.cElements.Add(child);
                                    cGroupDisplays.Add(butDisplay);

                                    GroupSpanDisplay tipDisplay = new GroupSpanDisplay(Color.Blue, tipHeigth, "Tip of " + segmentName);
                                    tipDisplay.cElements.Add(child);
                                    cGroupDisplays.Add(tipDisplay);
                                }
                            }
                        }
                    }
                    else
                    {
                        cPoleSettingDepth = cPole.SettingDepth;
                        cPoleDepthInches = cPoleSettingDepth;
                    }

                    // The height is given above ground, so adding the setting depth expresses it
                    // from the butt like every other group. The pole is the group's only member,
                    // and it is what a ganged height edit of this group would move.
                    if (!double.IsNaN(gReferenceHeightIn)
                        && cPole != null)
                    {
                        GroupSpanDisplay dispGroup = new GroupSpanDisplay(Color.Magenta, gReferenceHeightIn + cPoleSettingDepth, "Reference Height");
                        // Re-assigns both heights to the value the constructor already set; they
                        // stay equal unless SpreadGroups runs.
                        dispGroup.cActualHeightFromButt = dispGroup.cDisplayedHeightFromButt = gReferenceHeightIn + cPoleSettingDepth;
                        dispGroup.cElements.Add(cPole);
                        cGroupDisplays.Add(dispGroup);
                    }

                    // Height above ground. Painting scales it for the visible shaft, and
                    // GetHighestPointInches starts from it.
                    cPoleHeightInches = cPoleLengthInches - cPoleSettingDepth;

                    // Lattice structures skip the radius calculation, aggregation and sorting.
                    // DrawPoleSideView draws them from their beam lines, and UpdateScene skips
                    // ZoomToFit for them.
                    if (cPole is OBRAVOLatticeStructure)
                    {
                        UpdateScene();
                        return;
                    }

                    // RadiusAtDistanceFromButt measures from the butt, so a distance of
                    // cPoleDepthInches is the ground line. The butt and tip are stored as
                    // circumferences and the ground line as a diameter; painting converts each
                    // back to a radius.
                    cPoleButtCircInches = cPole.RadiusAtDistanceFromButt(0) * 2 * Math.PI;
                    cPoleGLDiamInches = cPole.RadiusAtDistanceFromButt(cPoleDepthInches) * 2;
                    cPoleTipCircInches = cPole.RadiusAtTipInInches * 2 * Math.PI;
                    // Walks the entire ground-line scene tree, not just the pole's children, so
                    // AggregateGroups also handles elements of multi-pole structures.
                    AggregateGroups(cSceneToRender);

                    SortGroups(cGroupDisplays);

                    if (cDraftWithPoleBreak)
                    {
                        SpreadGroups(cGroupDisplays);
                    }
                }
            }
            UpdateScene();
        }

        /// <summary>
        /// Stretches displayed heights downward from the highest group until the lowest group sits
        /// at a fixed height from the butt, then appends a break marker 24 inches below that
        /// height. With setting depth 72 the target is 120; highest 400 and lowest 300 give factor
        /// (400-120)/100 = 2.8, so a group at 350 is drawn at 400-50*2.8 = 260 and the lowest at
        /// 120. A factor of 1 or less leaves everything unchanged and adds no break.
        /// </summary>
        private void SpreadGroups(List<GroupDisplay> pGroupList)
        {
            if (pGroupList.Count > 1)
            {
                // The list must already be sorted highest first. Index 0 is the highest group and
                // the last index the lowest, the reverse of what the variable names suggest.
                double topmostHeight = pGroupList[pGroupList.Count - 1].cActualHeightFromButt; //strictly speaking we want the topmost height not counting ground line
                double butTheight = pGroupList[0].cActualHeightFromButt;
                OBRAVOMain.DebugAssert(butTheight >= topmostHeight);
                //Scale positions      
                double neededSpaceInInches = cPoleSettingDepth + 48;

                // Pedestal poles target the pedestal's DistToGrade plus 24 instead of setting
                // depth plus 48.
                if (cPole.OnPedestal)
                {
                    neededSpaceInInches = cPole.GetValueDouble("DistToGrade") + 24;
                }
                // Math.Max(1, ...) prevents division by zero. When every group is at the same
                // height, each offset is zero, so nothing moves, but the break marker is still
                // added whenever the factor exceeds 1.
                double needsMoreScale = ((butTheight - neededSpaceInInches) / Math.Max(1, (butTheight - topmostHeight)));
                if (needsMoreScale > 1)
                {
                    foreach (GroupDisplay group in pGroupList)
                    {
                        double offSetbutTheight = butTheight - group.cActualHeightFromButt;
                        offSetbutTheight *= needsMoreScale;
                        group.cDisplayedHeightFromButt = butTheight - offSetbutTheight;
                        OBRAVOMain.DebugAssert(!double.IsNaN(group.cDisplayedHeightFromButt));
                    }
                    // Added after sorting, so it stays last; PixelToHeight relies on that position
                    // to detect the break.
                    GroupDraftingBreakDisplay brk = new GroupDraftingBreakDisplay(Color.LightGray, neededSpaceInInches - 24, "Drafting Break");
                    pGroupList.Add(brk);
                }
            }
        }

        /// <summary>
        /// Selection sort into descending cActualHeightFromButt that refills the same list, so
        /// references held by callers stay valid. The strict greater-than keeps the earliest of
        /// equal heights first, so ties keep their aggregation order. The cost grows with the
        /// square of the group count.
        /// </summary>
        private void SortGroups(List<GroupDisplay> pGroupList)
        {
            List<GroupDisplay> sortedList = new List<GroupDisplay>();
            GroupDisplay highestGroup = null;
            while (pGroupList.Count > 0)
            {
                foreach (GroupDisplay group in pGroupList)
                {
                    if (highestGroup == null || group.cActualHeightFromButt > highestGroup.cActualHeightFromButt)
                    {
                        highestGroup = group;
                    }
                }
                sortedList.Add(highestGroup);
                pGroupList.Remove(highestGroup);
                highestGroup = null;
            }

            foreach (var group in sortedList)
            {
                pGroupList.Add(group);
            }
        }

        /// <summary>
        /// Brings the angle into [0, 2π) by adding or removing whole turns. It returns false only
        /// for angles strictly above the first bound and up to the second; everything else, 0
        /// included, counts as right. For example, -0.5 becomes about 5.78 and counts as right.
        /// </summary>
        private bool RightSide(double pAngle)
        {
            //Make [0, 360)
            while (pAngle < 0)
            {
                pAngle += TwoPI;
            }
            while (pAngle >= TwoPI)
            {
                pAngle -= TwoPI;
            }

            if (pAngle > 1.5708963267948965 &&
                   pAngle <= 4.712488980384689)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Depth-first walk. Each span, equipment item, streetlight or guy brace joins an existing
        /// group of the same kind within half an inch of its height from the butt, or starts a new
        /// group. Other elements only pass the walk on to their children. The try also covers the
        /// children loop, so a failure at an element skips its remaining subtree; a failure inside
        /// a child's own call is logged there and the siblings continue.
        /// </summary>
        private void AggregateGroups(OBRAVOElement pElement)
        {

            try
            {
                int index = 0;

                // The early return skips the whole subtree below an inactive pole version, not
                // just the pole itself.
                if (pElement is OBRAVOPole && !(pElement as OBRAVOPole).ActiveVersion)
                {
                    //if this is just a staged version of the pole (transitions view)
                    //don't create a display group.
                    return;
                }
                if (pElement is OBRAVOSpan)
                {
                    OBRAVOSpan span = (OBRAVOSpan)pElement;
                    // Spans inside a bundle are skipped together with everything under them.
                    if (span.Parent is OBRAVOSpanBundle)
                    {
                        return;
                    }
                    // Climbs to the element whose parent is the pole, that is, the attachment
                    // mounted directly on it. The result is null if the chain never reaches a
                    // pole.
                    OBRAVOElement parentAttachment = span.Parent;
                    while (parentAttachment != null && !(parentAttachment.Parent is OBRAVOPole))
                    {
                        parentAttachment = parentAttachment.Parent;
                    }
                    bool added = false;
                    double spanHgt = span.GetRealWorldHeightFromButt();
                    // For spans of a multi-pole structure, this pole's setting depth is added
                    // before matching; a height of 300 becomes 372 with a 72-inch depth.
                    if (span.GetMainStructure() is OBRAVOMultiPoleStructure)
                    {
                        spanHgt += cPole.SettingDepth;
                    }
                    bool goesRight = RightSide(span.GetRealWorldCoordinateA());
                    // Tests every span-type group, including the segment-end and reference-height
                    // groups. There is no break, so a span joins every group that lies within the
                    // tolerance.
                    for (index = 0; index < cGroupDisplays.Count; index++)
                    {
                        GroupDisplay group = cGroupDisplays[index];
                        GroupSpanDisplay spanGroup = group as GroupSpanDisplay;
                        if (spanGroup != null)
                        {
                            if (Math.Abs(spanGroup.cActualHeightFromButt - (spanHgt)) < 0.5)
                            {
                                spanGroup.cElements.Add(span);
                                if (goesRight)
                                {
                                    spanGroup.cDisplaySpanRight = true;
                                }
                                else
                                {
                                    spanGroup.cDisplaySpanLeft = true;
                                }
                                if (parentAttachment != null && !spanGroup.cPoleAttachments.Contains(parentAttachment))
                                {
                                    spanGroup.cPoleAttachments.Add(parentAttachment);
                                }
                                added = true;
                                if (span.Highlighted)
                                    spanGroup.cSelected= true;
                            }
                        }
                    }
                    if (!added)
                    {
                        // The first span at a new height fixes the group's colour and name; later
                        // spans only add members, attachments and direction flags.
                        Color groupColor = span.RenderColor();
                        double groupHgtFromButt = spanHgt;
                        GroupSpanDisplay dispGroup = new GroupSpanDisplay(groupColor, groupHgtFromButt, pElement.DisplayedName(OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY));
                        dispGroup.cElements.Add(span);
                        if (goesRight)
                        {
                            dispGroup.cDisplaySpanRight = true;
                        }
                        else
                        {
                            dispGroup.cDisplaySpanLeft = true;
                        }
                        if (parentAttachment != null)
                        {
                            dispGroup.cPoleAttachments.Add(parentAttachment);
                        }
                        if (span.Highlighted)
                            dispGroup.cSelected= true;
                        cGroupDisplays.Add(dispGroup);
                    }
                }
                else if (pElement is OBRAVOTransformer || pElement is OBRAVOCrossArm || pElement is OBRAVOGenericEquipment || pElement is OBRAVORiser)
                {
                    OBRAVOElement parentAttachment = pElement.Parent;
                    while (parentAttachment != null && !(parentAttachment.Parent is OBRAVOPole))
                    {
                        parentAttachment = parentAttachment.Parent;
                    }
                    bool added = false;
                    double thisHgt = pElement.GetRealWorldHeightFromButt();
                    // Here only a direct multi-pole parent triggers the depth adjustment, whereas
                    // spans check their main structure.
                    if (pElement.Parent is OBRAVOMultiPoleStructure)
                    {
                        thisHgt += cPole.SettingDepth;
                    }
                    bool right = RightSide(pElement.GetRealWorldCoordinateA());
                    double height = 0;
                    double width = 0;
                    Color color = Color.Black;
                    // Width and height are chosen per type to size the drawn box. Transformers use
                    // their diameter, crossarms their depth and generic equipment its
                    // diameter-or-width; the colour comes from the element or from the crossarm
                    // material.
                    if (pElement is OBRAVOTransformer)
                    {
                        OBRAVOTransformer trans = pElement as OBRAVOTransformer;
                        height = pElement.HeightInInches;
                        width = pElement.GetValueDouble("DiameterInInches");
                        color = trans.RenderColor();
                    }
                    else if (pElement is OBRAVOCrossArm)
                    {
                        height = pElement.HeightInInches;
                        width = pElement.DepthInInches;
                        // The material string picks the colour: Steel gives silver, Composite
                        // gives gray, and anything else gives brown.
                        switch (pElement.GetValueAndConvertToString("Material"))
                        {
                            case "Steel":
                                color = Color.Silver;
                                break;
                            case "Composite":
                                color = Color.Gray;

                                break;
                            default:
                                color = Color.Brown;
                                break;
                        }

                    }
                    else if (pElement is OBRAVOStreetlight) //we have to explicitly deal with streetlights because we will render them differently
                    {
                        height = pElement.GetValueDouble("ArmDiameterInInches");
                        width = pElement.LengthInInches;
                        color = Color.Gray;
                    }
                    else if (pElement is OBRAVOGenericEquipment)
                    {
                        OBRAVOGenericEquipment equip = pElement as OBRAVOGenericEquipment;
                        height = pElement.HeightInInches;
                        width = pElement.GetValueDouble("DiameterOrWidthInInches");
                        color = equip.RenderColor();
                    }
                    else if (pElement is OBRAVORiser)
                    {
                        // A riser's group height is its top: length above ground plus the depth,
                        // so 120 above ground with a 72-inch depth gives 192 from the butt. Its
                        // box is as tall as that length and is drawn hanging down from the top to
                        // the ground line.
                        height = pElement.GetValueDouble("LengthAboveGLInInches");
                        width = pElement.GetValueDouble("DiameterInInches");
                        color = Color.Gray;
                        thisHgt = height + cPoleDepthInches;
                    }
                    for (index = 0; index < cGroupDisplays.Count; index++)
                    {
                        GroupDisplay group = cGroupDisplays[index];
                        GroupEquipDisplay equipGroup = group as GroupEquipDisplay;
                        if (equipGroup != null)
                        {
                            if (Math.Abs(equipGroup.cActualHeightFromButt - (thisHgt)) < 0.5)
                            {
                                // Exact runtime-type equality, so different equipment types at the
                                // same height form separate groups.
                                if (equipGroup.cType == pElement.GetType())
                                {
                                    equipGroup.cElements.Add(pElement);
                                    if (parentAttachment != null && !equipGroup.cPoleAttachments.Contains(parentAttachment))
                                    {
                                        equipGroup.cPoleAttachments.Add(parentAttachment);
                                    }
                                    added = true;
                                    if (pElement.Highlighted)
                                        equipGroup.cSelected= true;
                                }
                            }
                        }
                    }
                    if (!added)
                    {
                        Type groupType = pElement.GetType();
                        double groupHgtFromButt = thisHgt;
                        // A display offset of 0 puts the box right beside the pole. The width and
                        // height stored are those of the first element only.
                        GroupEquipDisplay dispGroup = new GroupEquipDisplay(groupType, 0, width, height, color, groupHgtFromButt, pElement.DisplayedName(OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY));
                        dispGroup.cElements.Add(pElement);
                        if (parentAttachment != null)
                        {
                            dispGroup.cPoleAttachments.Add(parentAttachment);
                        }
                        if (pElement.Highlighted)
                            dispGroup.cSelected= true;
                        cGroupDisplays.Add(dispGroup);
                    }
                }
                else if (pElement is OBRAVOStreetlight)
                {
                    OBRAVOElement parentAttachment = pElement.Parent;
                    while (parentAttachment != null && !(parentAttachment.Parent is OBRAVOPole))
                    {
                        parentAttachment = parentAttachment.Parent;
                    }
                    bool added = false;
                    // Streetlights match existing streetlight groups by height alone and get no
                    // multi-pole depth adjustment. The arm and can sizes of the first one at each
                    // height are used for drawing.
                    double groupHgtFromButt = pElement.GetRealWorldHeightFromButt();
                    Color groupColor = Color.Silver;
                    bool right = RightSide(pElement.GetRealWorldCoordinateA());
                    double length = pElement.LengthInInches;
                    double rise = pElement.GetValueDouble("ArmRiseInInches");
                    double canHeight = pElement.GetValueDouble("CanHeightInInches");
                    double canDiameter = pElement.GetValueDouble("CanDiameterInInches");
                    for (index = 0; index < cGroupDisplays.Count; index++)
                    {
                        GroupDisplay group = cGroupDisplays[index];
                        GroupStreetlightDisplay equipGroup = group as GroupStreetlightDisplay;
                        if (equipGroup != null)
                        {
                            if (Math.Abs(equipGroup.cActualHeightFromButt - (groupHgtFromButt)) < 0.5)
                            {
                                equipGroup.cElements.Add(pElement);
                                if (parentAttachment != null && !equipGroup.cPoleAttachments.Contains(parentAttachment))
                                {
                                    equipGroup.cPoleAttachments.Add(parentAttachment);
                                }
                                added = true;
                                if (pElement.Highlighted)
                                    equipGroup.cSelected= true;
                            }
                        }
                    }
                    if (!added)
                    {
                        double groupHgtFromButt2 = groupHgtFromButt;
                        GroupStreetlightDisplay dispGroup = new GroupStreetlightDisplay(length, rise, canDiameter, canHeight, groupColor, groupHgtFromButt2, pElement.DisplayedName(OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY));
                        dispGroup.cElements.Add(pElement);
                        if (parentAttachment != null)
                        {
                            dispGroup.cPoleAttachments.Add(parentAttachment);
                        }
                        if (pElement.Highlighted)
                            dispGroup.cSelected= true;
                        cGroupDisplays.Add(dispGroup);
                    }
                }
                else if (pElement is OBRAVOGuyBrace)
                {
                    bool added = false;
                    bool right = RightSide(pElement.GetRealWorldCoordinateA());
                    double groupHgtFromButt = pElement.GetRealWorldHeightFromButt();
                    double strutHeight = pElement.GetValueDouble("StrutHeightInInches");
                    Color groupColor = Color.DarkGray;
                    string elementTypeString = pElement.TypeString;

                    // The guy type comes from the TypeString prefix: "Span" gives a span guy,
                    // "Sidew" a sidewalk guy, and anything else a down guy. Only the first brace
                    // at a height sets the type and strut height, because later braces merge by
                    // height whatever their type.
                    GroupGuyDisplay.GuyType guyType = GroupGuyDisplay.GuyType.DownGuy;
                    if (elementTypeString.StartsWith("Span"))
                    {
                        guyType = GroupGuyDisplay.GuyType.SpanGuy;
                    }
                    else if (elementTypeString.StartsWith("Sidew"))
                    {
                        guyType = GroupGuyDisplay.GuyType.SidewalkGuy;
                    }


                    for (index = 0; index < cGroupDisplays.Count; index++)
                    {
                        GroupDisplay group = cGroupDisplays[index];
                        GroupGuyDisplay guyGroup = group as GroupGuyDisplay;
                        if (guyGroup != null)
                        {
                            if (Math.Abs(guyGroup.cActualHeightFromButt - (groupHgtFromButt)) < 0.5)
                            {
                                guyGroup.cElements.Add(pElement);
                                added = true;
                                if (pElement.Highlighted)
                                    guyGroup.cSelected= true;
                            }
                        }
                    }
                    if (!added)
                    {
                        GroupGuyDisplay dispGroup = new GroupGuyDisplay(guyType, strutHeight, groupColor, groupHgtFromButt, pElement.DisplayedName(OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY));
                        dispGroup.cElements.Add(pElement);
                        if (pElement.Highlighted)
                            dispGroup.cSelected= true;
                        cGroupDisplays.Add(dispGroup);
                    }
                }
                // Recursion visits every child, including children of elements that were already
                // grouped, so nested attachments are grouped too.
                for (index = 0; index < pElement.Children.Count; index++)
                {
                    OBRAVOElement child = pElement.Children[index];
                    AggregateGroups(child);
                }
            }
            catch (Exception e)
            {
                OBRAVOMain.LogException(e);
            }
        }

        /// <summary>
        /// Refits the scale, except for lattice structures, which compute their own zoom while
        /// painting. It then invalidates, so drawing happens on the next paint message rather than
        /// here.
        /// </summary>
        public void UpdateScene()
        {
            if (!(cPole is OBRAVOLatticeStructure))
            {
                ZoomToFit();
            }
            this.Invalidate();
        }

        /// <summary>
        /// Pixel row of the ground line: 99% of the height when showing only the above-ground part,
        /// otherwise 75%, plus cVerticalPan. For example, an 840-pixel rectangle gives 831.6 or
        /// 630. Only the height is used, so a rectangle's Y offset does not shift the ground line.
        /// </summary>
        private double GroundLevel(RectangleF pTargetRect)
        {
            if (cDisplayAboveGLPortionOnly)
            {
                return (pTargetRect.Height * 99) / 100 + cVerticalPan;
            }
            else
            {
                return (pTargetRect.Height * 3) / 4 + cVerticalPan;
            }
        }

        /// <summary>
        /// Sets the vertical scale for the area beside the range bar, then sizes the horizontal
        /// scale so the widest equipment fits in half the width. For example, a 417-pixel area and
        /// a 24-inch transformer give 24 + 14 = 38 inches and 208.5 / 38 ≈ 5.49 pixels per inch,
        /// which is then capped at the vertical scale.
        /// </summary>
        public void ZoomToFit()
        {
            RectangleF dest = new RectangleF(0, 0, this.Width, this.Height);
            if (rangeTrackBar1.Visible)
            {
                dest.X += rangeTrackBar1.Width;
                dest.Width -= rangeTrackBar1.Width;
            }
            ZoomToFitRect(dest);

            // At least 10 inches is assumed even when there are no equipment groups.
            double verticalMaxWidth = 10;
            foreach (GroupDisplay group in cGroupDisplays)
            {
                GroupEquipDisplay equipGroup = group as GroupEquipDisplay;
                if (equipGroup != null)
                {

                    double thisWidthInches = Math.Abs(equipGroup.cDisplayOffset) + equipGroup.cWidth;
                    if (thisWidthInches > verticalMaxWidth)
                    {
                        verticalMaxWidth = thisWidthInches;
                    }
                }
            }
            verticalMaxWidth += 7 * 2; //This is 14 because the other method for drawing horizontal scaling just doesn't exist
            cScaleHorizontal = (dest.Width / 2) / verticalMaxWidth;
            if (cScaleHorizontal > cScaleVertical)
            {
                cScaleHorizontal = cScaleVertical;
            }
        }

        /// <summary>
        /// Fits the highest point into 90% of the space above the ground line. For example, a
        /// ground line at 573.21 and a highest point of 480 inches give 1.0748 pixels per inch; the
        /// range bar then gets one division per 12 inches of its height, ceil(579 / 12.9) = 45.
        /// With no pole the scale stays 1 and the bar is left alone.
        /// </summary>
        public void ZoomToFitRect(RectangleF pTargetRect)
        {
            // The pan is reset first because GroundLevel adds it.
            cVerticalPan = 0;
            double groundLevel = GroundLevel(pTargetRect);
            cScaleVertical = 1;
            if (cPole != null)
            {
                double heightInches = GetHighestPointInches();
                cScaleVertical = (groundLevel * 0.9) / heightInches;
                rangeTrackBar1.DivisionNum = (int)Math.Ceiling(rangeTrackBar1.Height / (12 * cScaleVertical));
            }
        }

        /// <summary>
        /// Starts from the pole's height above ground and raises it to the height above ground of
        /// any taller element. Crossarms, transformers and generic equipment add half their height
        /// so that their tops count. cPole must be set; ZoomToFitRect checks that before calling.
        /// </summary>
        private double GetHighestPointInches()
        {
            double poleHeightInches = cPoleHeightInches;
            OBRAVOElementCollection elems = cPole.GetElementList();
            foreach (var elem in elems)
            {
                double elemHeightFromGL = elem.GetRealWorldHeightFromGL();
                if (elem is OBRAVOCrossArm || elem is OBRAVOTransformer || elem is OBRAVOGenericEquipment) //equipment coordinates are based on centers
                {
                    elemHeightFromGL += (elem.HeightInInches / 2);
                }
                if (elemHeightFromGL > poleHeightInches)
                {
                    poleHeightInches = elemHeightFromGL;
                }
            }
            return poleHeightInches;
        }

        #region Rendering

        /// <summary>
        /// Paints into the area to the right of the range bar when the bar is visible. Errors are
        /// reported through DebugFail instead of escaping from the paint event.
        /// </summary>
        private void PoleSideView_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                RectangleF newSize = new RectangleF(0, 0, this.Width, this.Height);
                if (rangeTrackBar1.Visible)
                {
                    newSize.X += rangeTrackBar1.Width;
                    newSize.Width -= rangeTrackBar1.Width;
                }
                DrawAll(newSize, e.Graphics, true);
            }
            catch
            {
                OBRAVOMain.DebugFail("paint");
            }
        }
        /// <summary>
        /// The shorter overloads default to drawing the sky background and to labels without member
        /// lists.
        /// </summary>
        public void DrawAll(RectangleF pDest, Graphics pGraphics)
        {
            DrawAll(pDest, pGraphics, true);
        }

        public void DrawAll(RectangleF pDest, Graphics pGraphics, bool pDrawBackground)
        {
            DrawAll(pDest, pGraphics, pDrawBackground, false);
        }

        /// <summary>
        /// pDetails makes every group label list its member names under the height text.
        /// </summary>
        public void DrawAll(RectangleF pDest, Graphics pGraphics, bool pDrawBackground, bool pDetails)
        {
            try
            {
                RectangleF poleRegionRect = pDest;
                DrawPoleSideView(poleRegionRect, pGraphics, pDrawBackground, pDetails);
            }
            catch
            {
                OBRAVOMain.DebugFail("Error rendering side view");
            }
        }

        /// <summary>
        /// In metric mode, inches are converted to feet and then metres and rounded to one decimal;
        /// the "g" format drops a trailing zero, so a rounded 3.0 prints as "3 m". Otherwise
        /// OBRAVOMain.FeetAndInches does the formatting.
        /// </summary>
        private string InchesToDisplayUnits(double pInches)
        {
            if (OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.METRIC)
            {
                return string.Format("{0:g} m", Math.Round(OBRAVOGridModel.Attribute.FeetToMeters(pInches / 12), 1));
            }
            else
            {
                return OBRAVOMain.FeetAndInches(pInches);
            }

        }

        /// <summary>
        /// Beam segment between two node locations, flattened onto the X–Z plane for the lattice
        /// view.
        /// </summary>
        private class Line
        {
            /// <summary>
            /// Drops Y and negates Z so that greater heights become smaller screen rows, subtracts
            /// the offsets, then divides by pZoom, which is in units per pixel. For example, a
            /// point at X 10, Z 50 with offsets 0 and zoom 1 gives (10, -50).
            /// </summary>
            public PointF FlatPoint(int pId, double pLeftOffset, double pTopOffset, double pZoom)
            {
                double xPos;
                double yPos;
                if (pId == 0)
                {
                    xPos = p1.X;
                    yPos = -p1.Z;
                }
                else
                {
                    xPos = p2.X;
                    yPos = -p2.Z;
                }
                yPos -= pTopOffset;
                xPos -= pLeftOffset;
                yPos /= pZoom;
                xPos /= pZoom;
                return new PointF((float)xPos, (float)yPos);
            }
            public Point3D p1;
            public Point3D p2;
        }

        /// <summary>
        /// Recursively collects one line per beam that has both nodes. A beam with a null node adds
        /// no line, but its children are still visited.
        /// </summary>
        private void BuildLineList(OBRAVOElement pElem, List<Line> pLines)
        {
            {
                if (pElem is OBRAVOBeam)
                {
                    OBRAVOBeam bm = pElem as OBRAVOBeam;
                    OBRAVONode n1 = bm.GetNode1();
                    if (n1 != null)
                    {
                        OBRAVONode n2 = bm.GetNode2();
                        if (n2 != null)
                        {
                            Line li = new Line();
                            li.p1 = n1.Location;
                            li.p2 = n2.Location;
                            pLines.Add(li);
                        }
                    }
                }
                foreach (var child in pElem.Children)
                {
                    BuildLineList(child, pLines);
                }
            }
        }

        /// <summary>
        /// There are two paths. Lattice structures are drawn as beam lines, centred and fitted in
        /// the rectangle, with a height dimension. Every other pole is drawn as a tapered shaft
        /// with its groups, using the scales set by ZoomToFit; there, each drawn line and label box
        /// is recorded in usedLinesOnDraw and usedSpaceOnDraw so later labels are placed around
        /// them.
        /// </summary>
        private void DrawPoleSideView(RectangleF pTargetRect, Graphics pGraphics, bool pDrawBackground, bool pDetails = false)
        {
            if (cPole is OBRAVOLatticeStructure)
            {
                // The whole area is filled sky blue with no ground band; if no beam has both
                // nodes, nothing else is drawn.
                pGraphics.FillRectangle(Brushes.SkyBlue, pTargetRect);
                List<Line> lines = new List<Line>();
                BuildLineList(cPole, lines);
                if (lines.Count > 0)
                {
                    // NaN marks the bounding box as not yet started; the first point sets all four
                    // bounds.
                    double minX = double.NaN;
                    double minY = double.NaN;
                    double maxX = double.NaN;
                    double maxY = double.NaN;
                    foreach (var li in lines)
                    {
                        for (int pointIndex = 0; pointIndex < 2; pointIndex++)
                        {
                            PointF p = li.FlatPoint(pointIndex, 0, 0, 1);
                            if (double.IsNaN(minX))
                            {
                                minX = maxX = p.X;
                                minY = maxY = p.Y;
                            }
                            if (p.X < minX)
                            {
                                minX = p.X;
                            }
                            if (p.X > maxX)
                            {
                                maxX = p.X;
                            }
                            if (p.Y < minY)
                            {
                                minY = p.Y;
                            }
                            if (p.Y > maxY)
                            {
                                maxY = p.Y;
                            }
                        }
                    }

                    // Flat Y is negated Z, so the box's vertical extent is the structure's height;
                    // the dimension label formats this value as inches.
                    cPoleHeightInches = Math.Abs(maxY - minY);

                    // Pixels per unit on each axis are inverted to units per pixel, and the larger
                    // value is kept so the limiting axis fits. The 1.25 factor adds a margin, and
                    // the result is clamped to 0.05..30. For example, 400 pixels for 100 units and
                    // 800 pixels for 400 units give 0.25 and 0.5, so the zoom is 0.625.
                    double xzoom = (pTargetRect.Right - pTargetRect.Left) / (maxX - minX);
                    double yzoom = (pTargetRect.Bottom - pTargetRect.Top) / (maxY - minY);
                    xzoom = 1 / xzoom;
                    yzoom = 1 / yzoom;
                    if (yzoom > xzoom)
                    {
                        xzoom = yzoom;
                    }

                    double zoom = Math.Min(30, Math.Max(xzoom * 1.25, 0.05));
                    // These offsets make FlatPoint place the box centre at the rectangle centre:
                    // (x - (xOrigin - centre*zoom)) / zoom = (x - xOrigin)/zoom + centre.
                    double leftOffset = ((pTargetRect.Right + pTargetRect.Left) / 2) * zoom;
                    double topOffset = ((pTargetRect.Bottom + pTargetRect.Top) / 2) * zoom;
                    double xOrigin = (maxX + minX) / 2;
                    double yOrigin = (maxY + minY) / 2;
                    double lOfs = xOrigin - leftOffset;
                    double tOfs = yOrigin - topOffset;
                    Pen p1 = new Pen(Brushes.Gray, 2);
                    foreach (var li in lines)
                    {
                        PointF p = li.FlatPoint(0, lOfs, tOfs, zoom);
                        PointF p2 = li.FlatPoint(1, lOfs, tOfs, zoom);
                        pGraphics.DrawLine(p1, p, p2);
                    }

                    using (Pen topPen = new Pen(Color.Black))
                    {
                        // Vertical dashed centre line, 10 pixels in from the bottom and the top.
                        PointF p1Pt = new PointF((float)(pTargetRect.Left + (pTargetRect.Width) / 2), (float)(pTargetRect.Height - 10));
                        PointF p2Pt = new PointF((float)(pTargetRect.Left + (pTargetRect.Width) / 2), (float)(10));
                        topPen.DashPattern = new float[]
                        {
                            9, 6, 3, 6
                        };
                        pGraphics.DrawLine(topPen, p1Pt, p2Pt);
                    }
                    // maxY is the lowest point of the structure in flat coordinates and minY the
                    // highest, so these become the ground row and the top row for the orange
                    // dimension lines.
                    double glOffset = maxY;
                    glOffset -= tOfs;
                    glOffset /= zoom;

                    double TopOffset = minY;
                    TopOffset -= tOfs;
                    TopOffset /= zoom;

                    p1 = new Pen(Brushes.DarkOrange);
                    pGraphics.DrawLine(p1, pTargetRect.Left, (float)glOffset, pTargetRect.Right, (float)glOffset);
                    pGraphics.DrawLine(p1, pTargetRect.Left, (float)TopOffset, pTargetRect.Right, (float)TopOffset);
                    p1.StartCap = p1.EndCap = LineCap.ArrowAnchor;
                    pGraphics.DrawLine(p1, pTargetRect.Left + 4, (float)glOffset, pTargetRect.Left + 4, (float)TopOffset);
                    using (Font fnt = new Font("Courier", 8))
                    {
                        string heightString = InchesToDisplayUnits(cPoleHeightInches);
                        PointF heightTextOrigin = new PointF(pTargetRect.Left + 4, (float)(TopOffset));
                        RectangleF heightTextBoundRect = new RectangleF(heightTextOrigin, pGraphics.MeasureString(heightString, fnt));
                        pGraphics.FillRectangle(Brushes.LightGray, heightTextBoundRect);
                        pGraphics.DrawString(heightString, fnt, Brushes.DarkOrange, new PointF(heightTextOrigin.X + 2, heightTextOrigin.Y + 2));
                    }
                }
            }
            else
            {
                try
                {
                    // Span and guy ends stop this many pixels from each side; the left margin is
                    // added to the range bar's width.
                    float rightTextMargin = 80;
                    float leftTextMargin = 90;
                    // Collision lists for label placement: rectangles already occupied and line
                    // segments already drawn.
                    List<RectangleF> usedSpaceOnDraw = new List<RectangleF>();
                    List<Geo.LineSeg> usedLinesOnDraw = new List<Geo.LineSeg>();
                    pGraphics.SmoothingMode = SmoothingMode.AntiAlias;

                    using (Pen bigHighlightPen = new Pen(Color.Cyan))
                    {
                        using (Pen hightLightPen = new Pen(Color.Cyan, 3))
                        {
                            using (Pen GLPen = new Pen(Color.LightGray, 3))
                            {
                                using (Pen pedestalPen = new Pen(Color.Silver, 3))
                                {
                                    using (Pen topPen = new Pen(Color.Yellow, 3))
                                    {
                                        using (Pen brokenPen = new Pen(Color.Black))
                                        {
                                            using (Pen labelPen = new Pen(Color.DarkOrange, 1))
                                            {
                                                using (Pen guidePen = new Pen(Color.DarkOrange))
                                                {
                                                    using (Font legndNumFont = new Font("Courier", 8))
                                                    {
                                                        labelPen.StartCap = LineCap.ArrowAnchor;

                                                        // Ground-line row. The sky is filled only when
                                                        // pDrawBackground is set, so exports drawn over a
                                                        // white bitmap keep a white sky, while the tan
                                                        // ground is always drawn.
                                                        double GLOffset = GroundLevel(pTargetRect);
                                                        RectangleF rectAbove = new RectangleF(pTargetRect.X, pTargetRect.Y, pTargetRect.Width, (float)GLOffset);
                                                        RectangleF rectBelow = new RectangleF(pTargetRect.X, (float)GLOffset, pTargetRect.Width, pTargetRect.Height - (float)GLOffset);
                                                        if (pDrawBackground)
                                                        {
                                                            pGraphics.FillRectangle(Brushes.LightBlue, rectAbove);
                                                        }
                                                        pGraphics.FillRectangle(Brushes.Tan, rectBelow);

                                                        if (cPole != null)
                                                        {
                                                            //Draw the center line
                                                            using (Pen dashCenterPen = new Pen(Color.Black))
                                                            {
                                                                // The horizontal centre is half the rectangle's
                                                                // width; the pole, groups and spans are all placed
                                                                // relative to it.
                                                                PointF topPt = new PointF((float)(pTargetRect.Width / 2), (float)(pTargetRect.Height - 10));
                                                                PointF botPt = new PointF((float)(pTargetRect.Width / 2), (float)(10));
                                                                dashCenterPen.DashPattern = new float[]
                                                                {
                                                                    9, 6, 3, 6
                                                                };
                                                                pGraphics.DrawLine(dashCenterPen, topPt, botPt);
                                                            }

                                                            //DrawPole
                                                            double poleLen = cPoleLengthInches * cScaleVertical;
                                                            double poleHgt = cPoleHeightInches * cScaleVertical;
                                                            double buttWidth = cPoleButtCircInches / TwoPI * cScaleHorizontal;
                                                            double poleGLDia = (cPoleGLDiamInches / 2) * cScaleHorizontal;
                                                            double poleTipWidth = cPoleTipCircInches / TwoPI * cScaleHorizontal;

                                                            double setDepth = cPoleDepthInches * cScaleVertical;
                                                            if (cPole is OBRAVOSegmentedPole)
                                                            {
                                                                setDepth = cPoleSettingDepth * cScaleVertical;
                                                            }
                                                            PointF[] quadPts = new PointF[4];

                                                            // Above-ground shaft, drawn as a trapezoid from the
                                                            // ground-line radius up to the tip radius.
                                                            quadPts[0] = new PointF((float)(pTargetRect.Width / 2 - poleGLDia), (float)GLOffset);
                                                            quadPts[1] = new PointF((float)(pTargetRect.Width / 2 - poleTipWidth), (float)(GLOffset - poleHgt));//tip
                                                            quadPts[2] = new PointF((float)(pTargetRect.Width / 2 + poleTipWidth), (float)(GLOffset - poleHgt));
                                                            quadPts[3] = new PointF((float)(pTargetRect.Width / 2 + poleGLDia), (float)GLOffset);
                                                            Brush fill = Brushes.Brown;
                                                            if (cPole is OBRAVOCompositePole)
                                                            {
                                                                fill = Brushes.Gray;
                                                            }
                                                            else if (cPole is OBRAVOConcretePole)
                                                            {
                                                                fill = Brushes.LightGray;
                                                            }
                                                            else if (cPole is OBRAVOSegmentedPole)
                                                            {
                                                                fill = Brushes.DarkKhaki;
                                                            }
                                                            else if (cPole is OBRAVOSteelPole)
                                                            {
                                                                fill = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.LargeConfetti, Color.DarkGray, Color.Silver);
                                                            }
                                                            pGraphics.FillPolygon(fill, quadPts);

                                                            // A pedestal replaces the buried butt. A gray block
                                                            // runs from its height above grade down to its
                                                            // depth, then its below-ground part is repainted
                                                            // dark olive green by moving the top corners to the
                                                            // ground line. setDepth becomes the pedestal depth
                                                            // for the dimension drawn next.
                                                            if (cPole.OnPedestal)
                                                            {
                                                                OBRAVOMain.DebugAssert(cPole is OBRAVOSteelPole);
                                                                OBRAVOSteelPole steelPole = cPole as OBRAVOSteelPole;
                                                                double pedestalWidth = steelPole.GetValueDouble("PedestalRadius") * cScaleHorizontal;
                                                                double pedestalDepth = steelPole.PedestalDepth * cScaleVertical;
                                                                double distToGround = steelPole.GetValueDouble("DistToGrade") * cScaleVertical;
                                                                setDepth = pedestalDepth;
                                                                quadPts[0] = new PointF((float)(pTargetRect.Width / 2 - pedestalWidth), (float)(GLOffset - distToGround));
                                                                quadPts[1] = new PointF((float)(pTargetRect.Width / 2 - pedestalWidth), (float)(GLOffset + pedestalDepth));
                                                                quadPts[2] = new PointF((float)(pTargetRect.Width / 2 + pedestalWidth), (float)(GLOffset + pedestalDepth));
                                                                quadPts[3] = new PointF((float)(pTargetRect.Width / 2 + pedestalWidth), (float)(GLOffset - distToGround));
                                                                pGraphics.FillPolygon(Brushes.Gray, quadPts);
                                                                quadPts[0].Y = quadPts[3].Y = (float)GLOffset;
                                                                pGraphics.FillPolygon(Brushes.DarkOliveGreen, quadPts);
                                                            }
                                                            else
                                                            {
                                                                // Buried butt, drawn as a trapezoid from the
                                                                // ground-line radius down to the butt radius at the
                                                                // setting depth.
                                                                quadPts[0] = new PointF((float)(pTargetRect.Width / 2 - poleGLDia), (float)GLOffset);
                                                                quadPts[1] = new PointF((float)(pTargetRect.Width / 2 - buttWidth), (float)(GLOffset + setDepth));
                                                                quadPts[2] = new PointF((float)(pTargetRect.Width / 2 + buttWidth), (float)(GLOffset + setDepth));
                                                                quadPts[3] = new PointF((float)(pTargetRect.Width / 2 + poleGLDia), (float)GLOffset);
                                                                pGraphics.FillPolygon(Brushes.DarkOliveGreen, quadPts);
                                                            }


                                                            // Occupied area for label placement: the full pole
                                                            // length from the tip down at butt width, so labels
                                                            // avoid both the shaft and the buried part.
                                                            RectangleF drawRect = new RectangleF((float)(pTargetRect.Width / 2 - buttWidth),
                                                                (float)(GLOffset - poleHgt), (float)buttWidth * 2, (float)poleLen);

                                                            usedSpaceOnDraw.Add(drawRect);

                                                            // Orange guide at tip height from the left edge to
                                                            // the centre. The total-height dimension then runs
                                                            // at x+15, from the tip and from the ground line
                                                            // toward a label centred on the above-ground part,
                                                            // stopping 5 pixels short of the label.
                                                            PointF anchor = new PointF(pTargetRect.X, (float)(GLOffset - poleHgt));
                                                            PointF anchorEnd = new PointF(pTargetRect.Width / 2, (float)(GLOffset - poleHgt));
                                                            pGraphics.DrawLine(guidePen, anchor, anchorEnd);
                                                            usedLinesOnDraw.Add(new Geo.LineSeg(anchor, anchorEnd));

                                                            string totalPoleLabel = InchesToDisplayUnits(cPoleHeightInches);
                                                            PointF totalLabelOrigin = new PointF(pTargetRect.X + 7, (float)(GLOffset - poleHgt / 2 - 6));
                                                            RectangleF totalLabelRect = new RectangleF(totalLabelOrigin, pGraphics.MeasureString(totalPoleLabel, legndNumFont));
                                                            anchor = new PointF(pTargetRect.X + 15, (float)(GLOffset - poleHgt));
                                                            anchorEnd = new PointF(pTargetRect.X + 15, (float)(totalLabelRect.Top - 5));
                                                            pGraphics.DrawLine(labelPen, anchor, anchorEnd);
                                                            usedLinesOnDraw.Add(new Geo.LineSeg(anchor, anchorEnd));

                                                            anchor = new PointF(pTargetRect.X + 15, (float)(GLOffset));
                                                            anchorEnd = new PointF(pTargetRect.X + 15, (float)(totalLabelRect.Bottom + 5));
                                                            pGraphics.DrawLine(labelPen, anchor, anchorEnd);
                                                            usedLinesOnDraw.Add(new Geo.LineSeg(anchor, anchorEnd));

                                                            //Draw the setting depth
                                                            {
                                                                // Same pattern below ground. The label text uses
                                                                // cPoleDepthInches, switching to the setting depth
                                                                // for segmented poles and to the pedestal depth on a
                                                                // pedestal.
                                                                anchor = new PointF(pTargetRect.X, (float)(GLOffset + setDepth));
                                                                anchorEnd = new PointF(pTargetRect.Width / 2, (float)(GLOffset + setDepth));
                                                                pGraphics.DrawLine(guidePen, anchor, anchorEnd);
                                                                usedLinesOnDraw.Add(new Geo.LineSeg(anchor, anchorEnd));
                                                                string setDepthPoleLabel = InchesToDisplayUnits(cPoleDepthInches);
                                                                if (cPole is OBRAVOSegmentedPole)
                                                                {
                                                                    setDepthPoleLabel = InchesToDisplayUnits(cPoleSettingDepth);
                                                                }
                                                                if (cPole.OnPedestal)
                                                                {
                                                                    OBRAVOMain.DebugAssert(cPole is OBRAVOSteelPole);
                                                                    double d = (cPole as OBRAVOSteelPole).PedestalDepth;
                                                                    setDepthPoleLabel = InchesToDisplayUnits(d);
                                                                }
                                                                PointF setDepthLabelOrigin = new PointF(pTargetRect.X + 7, (float)(GLOffset + setDepth / 2 - 6));
                                                                RectangleF setDepthLabelRect = new RectangleF(setDepthLabelOrigin, pGraphics.MeasureString(setDepthPoleLabel, legndNumFont));

                                                                anchor = new PointF(pTargetRect.X + 15, (float)(GLOffset + setDepth));
                                                                anchorEnd = new PointF(pTargetRect.X + 15, (float)(setDepthLabelRect.Bottom + 5));
                                                                pGraphics.DrawLine(labelPen, anchor, anchorEnd);
                                                                usedLinesOnDraw.Add(new Geo.LineSeg(anchor, anchorEnd));

                                                                anchor = new PointF(pTargetRect.X + 15, (float)(GLOffset));
                                                                anchorEnd = new PointF(pTargetRect.X + 15, (float)(setDepthLabelRect.Top - 5));
                                                                pGraphics.DrawLine(labelPen, anchor, anchorEnd);
                                                                usedLinesOnDraw.Add(new Geo.LineSeg(anchor, anchorEnd));

                                                                // Inflating by 2 pixels before marking the
                                                                // rectangles as used keeps group labels a small gap
                                                                // away from these dimension labels.
                                                                totalLabelRect.Inflate(2, 2);
                                                                setDepthLabelRect.Inflate(2, 2);
                                                                DrawPoleLabel(usedLinesOnDraw, pGraphics, Color.Orange, Rectangle.Round(totalLabelRect), totalLabelOrigin, totalPoleLabel);
                                                                DrawPoleLabel(usedLinesOnDraw, pGraphics, Color.Orange, Rectangle.Round(setDepthLabelRect), setDepthLabelOrigin, setDepthPoleLabel);
                                                                usedSpaceOnDraw.Add(totalLabelRect);
                                                                usedSpaceOnDraw.Add(setDepthLabelRect);
                                                            }

                                                            // Groups are painted in list order, highest first.
                                                            // Each group's old button rectangles are cleared
                                                            // first, so hit tests reflect only this paint.
                                                            foreach (GroupDisplay group in cGroupDisplays)
                                                            {
                                                                group.cButtonRects.Clear();
                                                                if (group is GroupDraftingBreakDisplay)
                                                                {
                                                                    // The break is drawn at its displayed height above
                                                                    // ground. A wide light-blue diagonal band covers a
                                                                    // stretch of the shaft, and two gray zigzags 5
                                                                    // pixels above and below the band mark the cut,
                                                                    // sized from three quarters of the butt radius.
                                                                    float GLLine = (float)(GroundLevel(pTargetRect) - (group.cDisplayedHeightFromButt - cPoleDepthInches) * cScaleVertical);
                                                                    float cWdth = (float)(pTargetRect.Width / 2);
                                                                    float bWidth = (float)(buttWidth * 0.75);

                                                                    Pen cutter = new Pen(Brushes.LightBlue, 8);
                                                                    pGraphics.DrawLine(cutter, cWdth - bWidth * 2, GLLine - bWidth * 2, cWdth + bWidth * 2, GLLine + bWidth * 2);

                                                                    cutter = new Pen(Brushes.Gray, 3);
                                                                    GLLine -= 5;
                                                                    pGraphics.DrawLine(cutter, cWdth - bWidth * 3, GLLine, cWdth - bWidth, GLLine - bWidth);
                                                                    pGraphics.DrawLine(cutter, cWdth - bWidth, GLLine - bWidth, cWdth + bWidth, GLLine + bWidth);
                                                                    pGraphics.DrawLine(cutter, cWdth + bWidth, GLLine + bWidth, cWdth + bWidth * 3, GLLine);
                                                                    GLLine += 10;
                                                                    pGraphics.DrawLine(cutter, cWdth - bWidth * 3, GLLine, cWdth - bWidth, GLLine - bWidth);
                                                                    pGraphics.DrawLine(cutter, cWdth - bWidth, GLLine - bWidth, cWdth + bWidth, GLLine + bWidth);
                                                                    pGraphics.DrawLine(cutter, cWdth + bWidth, GLLine + bWidth, cWdth + bWidth * 3, GLLine);
                                                                }
                                                                else if (group is GroupGuyDisplay)
                                                                {
                                                                    GroupGuyDisplay guyGroup = group as GroupGuyDisplay;
                                                                    // The guy starts at the pole centre at its displayed
                                                                    // height and runs to the left text margin, or to the
                                                                    // right margin when cDisplayGuyRight is set. Down
                                                                    // and sidewalk guys end on the ground line, while
                                                                    // span guys stay level.
                                                                    double guyHgt = (guyGroup.cDisplayedHeightFromButt - cPoleDepthInches) * cScaleVertical;
                                                                    PointF guyOrigin = new PointF(pTargetRect.Width / 2, (float)(GLOffset - guyHgt));
                                                                    float lableRight = (float)(rangeTrackBar1.Width + leftTextMargin);
                                                                    if (guyGroup.cDisplayGuyRight)
                                                                    {
                                                                        lableRight = (float)(pTargetRect.Width - rightTextMargin);
                                                                    }
                                                                    float guyDestY = (float)GLOffset;
                                                                    if (guyGroup.cGuyType == GroupGuyDisplay.GuyType.SpanGuy)
                                                                    {
                                                                        guyDestY = guyOrigin.Y;
                                                                    }
                                                                    PointF guyDest = new PointF(lableRight, guyDestY);
                                                                    PointF guyMid = Geo.GetMidPoint(guyDest, guyOrigin);

                                                                    // Sidewalk guys bend. The strut runs level from the
                                                                    // pole at strut height out to the guy's far x; the
                                                                    // guy runs from its attachment to the strut's outer
                                                                    // end and then down to the ground. The strut label
                                                                    // is stored on cStrutLabel, while the legend loop
                                                                    // below draws only cGroupLabel.
                                                                    if (guyGroup.cGuyType == GroupGuyDisplay.GuyType.SidewalkGuy)
                                                                    {
                                                                        double strutHgt = (guyGroup.cStrutHeightInInches - cPoleDepthInches) * cScaleVertical;
                                                                        PointF strutBottom = new PointF(pTargetRect.Width / 2, (float)(GLOffset - strutHgt));
                                                                        PointF strutTop = new PointF(guyDest.X, strutBottom.Y);
                                                                        PointF strutMiddle = Geo.GetMidPoint(strutBottom, strutTop);
                                                                        PointF guyBottom = Geo.GetMidPoint(guyOrigin, strutTop);

                                                                        string strutHeightString = InchesToDisplayUnits(guyGroup.cStrutHeightInInches - cPoleDepthInches);
                                                                        GroupLabel strutLabel = new GroupLabel(guyGroup, strutHeightString, "Strut", strutMiddle, Color.DarkGray, pDetails);
                                                                        guyGroup.cStrutLabel = strutLabel;
                                                                        if (group.cSelected)
                                                                        {
                                                                            pGraphics.DrawLine(Pens.Cyan, guyOrigin, strutTop);
                                                                            usedLinesOnDraw.Add(new Geo.LineSeg(guyOrigin, strutTop));
                                                                            pGraphics.DrawLine(hightLightPen, strutBottom, strutTop);
                                                                            usedLinesOnDraw.Add(new Geo.LineSeg(strutBottom, strutTop));
                                                                            pGraphics.DrawLine(Pens.Cyan, strutTop, guyDest);
                                                                            usedLinesOnDraw.Add(new Geo.LineSeg(strutTop, guyDest));
                                                                        }
                                                                        else
                                                                        {
                                                                            pGraphics.DrawLine(Pens.DarkGray, guyOrigin, strutTop);
                                                                            usedLinesOnDraw.Add(new Geo.LineSeg(guyOrigin, strutTop));
                                                                            pGraphics.DrawLine(GLPen, strutBottom, strutTop);
                                                                            usedLinesOnDraw.Add(new Geo.LineSeg(strutBottom, strutTop));
                                                                            pGraphics.DrawLine(Pens.DarkGray, strutTop, guyDest);
                                                                            usedLinesOnDraw.Add(new Geo.LineSeg(strutTop, guyDest));
                                                                        }
                                                                    }
                                                                    else if (group.cSelected)
                                                                    {
                                                                        pGraphics.DrawLine(Pens.Cyan, guyOrigin, guyDest);
                                                                        usedLinesOnDraw.Add(new Geo.LineSeg(guyOrigin, guyDest));
                                                                    }
                                                                    else
                                                                    {
                                                                        pGraphics.DrawLine(Pens.DarkGray, guyOrigin, guyDest);
                                                                        usedLinesOnDraw.Add(new Geo.LineSeg(guyOrigin, guyDest));
                                                                    }
                                                                    // Labels print the actual height above ground, even
                                                                    // when the group is drawn at a stretched displayed
                                                                    // height.
                                                                    string hgtString = InchesToDisplayUnits(guyGroup.cActualHeightFromButt - cPoleDepthInches);
                                                                    GroupLabel label = new GroupLabel(guyGroup, hgtString, "Guy", guyOrigin, Color.DarkGray, pDetails);
                                                                    guyGroup.cGroupLabel = label;
                                                                }
                                                                else if (group is GroupSpanDisplay)
                                                                {
                                                                    GroupSpanDisplay spanGroup = group as GroupSpanDisplay;
                                                                    using (Pen highlightPen = new Pen(spanGroup.cColor))
                                                                    {
                                                                        // Each side flag extends the line from the centre to
                                                                        // that side's margin; with neither flag set, the
                                                                        // line has zero length at the centre.
                                                                        double attachHt = (spanGroup.cDisplayedHeightFromButt - cPoleDepthInches) * cScaleVertical;
                                                                        float spanLeftDest = (float)(pTargetRect.Width / 2);
                                                                        float spanRightDest = (float)(pTargetRect.Width / 2);
                                                                        if (spanGroup.cDisplaySpanLeft)
                                                                        {
                                                                            spanLeftDest = (float)(rangeTrackBar1.Width + leftTextMargin);
                                                                        }
                                                                        if (spanGroup.cDisplaySpanRight)
                                                                        {
                                                                            spanRightDest = (float)(pTargetRect.Width - rightTextMargin);
                                                                        }
                                                                        PointF spanLDest = new PointF(spanLeftDest, (float)(GLOffset - attachHt));
                                                                        PointF spanRDest = new PointF(spanRightDest, (float)(GLOffset - attachHt));
                                                                        if (group.cSelected)
                                                                        {
                                                                            pGraphics.DrawLine(bigHighlightPen, spanLDest, spanRDest);
                                                                            usedLinesOnDraw.Add(new Geo.LineSeg(spanLDest, spanRDest));
                                                                        }
                                                                        else
                                                                        {
                                                                            pGraphics.DrawLine(highlightPen, spanLDest, spanRDest);
                                                                            usedLinesOnDraw.Add(new Geo.LineSeg(spanLDest, spanRDest));
                                                                        }
                                                                        PointF labelPoint;
                                                                        // For right-going spans the label anchor is the
                                                                        // right end, or a quarter of the line's length back
                                                                        // from it in details mode; otherwise it is the left
                                                                        // end.
                                                                        if (spanGroup.cDisplaySpanRight)
                                                                        {
                                                                            if (pDetails)
                                                                                labelPoint = new PointF(spanRDest.X - (spanRDest.X - spanLDest.X) / 4, (float)(GLOffset - attachHt));
                                                                            else
                                                                                labelPoint = new PointF(spanRDest.X, (float)(GLOffset - attachHt));
                                                                        }
                                                                        else
                                                                        {
                                                                            labelPoint = new PointF(spanLDest.X, (float)(GLOffset - attachHt));
                                                                        }
                                                                        string hgtString = InchesToDisplayUnits(spanGroup.cActualHeightFromButt - cPoleDepthInches);
                                                                        GroupLabel label = new GroupLabel(spanGroup, hgtString, "Span", labelPoint, highlightPen.Color, pDetails);
                                                                        spanGroup.cGroupLabel = label;

                                                                        if (cDrawSpanButtons)
                                                                        {
                                                                            // The button is centred 10 pixels inside the
                                                                            // labelled end; ggeSize / 2 is integer division, 5
                                                                            // for the default size.
                                                                            int x = (int)(spanRDest.X - ggeSize / 2 - 10);
                                                                            if (!spanGroup.cDisplaySpanRight)
                                                                            {
                                                                                x = (int)(spanLDest.X - ggeSize / 2 + 10);
                                                                            }
                                                                            Rectangle r = new Rectangle(x, (int)(spanRDest.Y - ggeSize / 2), ggeSize, ggeSize);
                                                                            Corvus3DButton.Draw3DButton(r, "", pGraphics, false, Color.White, highlightPen.Color, highlightPen.Color, 3, true, false, false, false);
                                                                            spanGroup.cButtonRects.Add(r);
                                                                        }


                                                                    }
                                                                }
                                                                else if (group is GroupStreetlightDisplay)
                                                                {
                                                                    #region Streetlight
                                                                    GroupStreetlightDisplay lStreetlightGroup = group as GroupStreetlightDisplay;
                                                                    // The arm starts at the pole surface on the right at
                                                                    // the displayed height and runs out by its length
                                                                    // and up by its rise. The can hangs below the arm
                                                                    // end with its right edge at the arm tip, and
                                                                    // unselected lights get a yellow line along the
                                                                    // can's bottom.
                                                                    double attachHt = (lStreetlightGroup.cDisplayedHeightFromButt - cPoleDepthInches) * cScaleVertical;
                                                                    double armCanCt = lStreetlightGroup.cCanHeight * cScaleVertical;
                                                                    double armLen = lStreetlightGroup.cLength * cScaleHorizontal;
                                                                    double canWid = lStreetlightGroup.cCanWidth * cScaleHorizontal;
                                                                    double armRis = lStreetlightGroup.cRise * cScaleVertical;

                                                                    PointF armOrigin = new PointF((float)(pTargetRect.Width / 2 + buttWidth), (float)(GLOffset - attachHt));
                                                                    PointF armEnd = new PointF((float)(armOrigin.X + armLen), (float)(armOrigin.Y - armRis));
                                                                    RectangleF lightRect = new RectangleF((float)(armEnd.X - canWid), (float)(armEnd.Y), (float)(canWid), (float)(armCanCt));
                                                                    if (group.cSelected)
                                                                    {
                                                                        pGraphics.DrawLine(hightLightPen, armOrigin, armEnd);
                                                                        pGraphics.FillRectangle(Brushes.Cyan, lightRect);
                                                                        usedLinesOnDraw.Add(new Geo.LineSeg(armOrigin, armEnd));
                                                                    }
                                                                    else
                                                                    {
                                                                        pGraphics.DrawLine(pedestalPen, armOrigin, armEnd);
                                                                        pGraphics.FillRectangle(new SolidBrush(lStreetlightGroup.cColor), lightRect);
                                                                        pGraphics.DrawLine(topPen, new PointF(lightRect.Left, lightRect.Bottom), new PointF(lightRect.Right, lightRect.Bottom));
                                                                        usedLinesOnDraw.Add(new Geo.LineSeg(armOrigin, armEnd));
                                                                    }
                                                                    PointF labelLoc = armOrigin;
                                                                    string hgtString = InchesToDisplayUnits(lStreetlightGroup.cActualHeightFromButt - cPoleDepthInches);
                                                                    GroupLabel label = new GroupLabel(lStreetlightGroup, hgtString, "Streetlight", labelLoc, lStreetlightGroup.cColor, pDetails);
                                                                    lStreetlightGroup.cGroupLabel = label;
                                                                    #endregion
                                                                }
                                                                else if (group is GroupEquipDisplay)
                                                                {
                                                                    #region Equipment
                                                                    GroupEquipDisplay equiGroup = group as GroupEquipDisplay;
                                                                    RectangleF eDrawRect = new RectangleF();
                                                                    // The first member decides how the whole group is
                                                                    // drawn; all members share its runtime type.
                                                                    OBRAVOElement firstElem = null;
                                                                    foreach (OBRAVOElement e in equiGroup.cElements)
                                                                    {
                                                                        firstElem = e;
                                                                        break;
                                                                    }
                                                                    if (firstElem is OBRAVOTransformer || firstElem is OBRAVOCrossArm || firstElem is OBRAVOGenericEquipment || firstElem is OBRAVORiser)
                                                                    {
                                                                        // The box's left edge starts at the pole surface
                                                                        // plus the scaled display offset, plus 10 pixels
                                                                        // except for risers; a negative offset moves it left
                                                                        // by cWidth. Its top is raised by half of cHeight,
                                                                        // except for risers, whose top sits at the group
                                                                        // height so the box hangs down to the ground.
                                                                        double equipHgt = (group.cDisplayedHeightFromButt - cPoleDepthInches) * cScaleVertical;
                                                                        double heightOffset = equiGroup.cHeight / 2;
                                                                        if (firstElem is OBRAVORiser)
                                                                        {
                                                                            heightOffset = 0;
                                                                        }
                                                                        PointF equipLoc = new PointF((float)(pTargetRect.Width / 2 + buttWidth + (float)(equiGroup.cDisplayOffset * cScaleHorizontal)), (float)(GLOffset - (equipHgt + heightOffset)));
                                                                        if (!(firstElem is OBRAVORiser))
                                                                            equipLoc.X += 10;
                                                                        if (equiGroup.cDisplayOffset < 0)
                                                                        {
                                                                            equipLoc.X -= (float)(equiGroup.cWidth);
                                                                        }

                                                                        eDrawRect = new RectangleF(equipLoc.X, equipLoc.Y, (float)(equiGroup.cWidth * cScaleHorizontal), (float)(equiGroup.cHeight * cScaleVertical));
                                                                        // Crossarms other than "Pole Extension" are drawn at
                                                                        // twice their size; a pole extension keeps the plain
                                                                        // size.
                                                                        if (firstElem is OBRAVOCrossArm)
                                                                        {
                                                                            if (firstElem.TypeString == "Pole Extension")
                                                                            {
                                                                                eDrawRect = new RectangleF(equipLoc.X, equipLoc.Y, (float)(equiGroup.cWidth * cScaleHorizontal), (float)(equiGroup.cHeight * cScaleVertical));
                                                                            }
                                                                            else
                                                                            {
                                                                                eDrawRect.Width *= 2;
                                                                                eDrawRect.Height *= 2;
                                                                            }
                                                                        }
                                                                        {
                                                                            using (SolidBrush brush = new SolidBrush(group.cColor))
                                                                            {
                                                                                using (SolidBrush highlightBrush = new SolidBrush(Color.Cyan))
                                                                                {
                                                                                    using (Pen highlightPen = new Pen(group.cColor))
                                                                                    {
                                                                                        if (group.cSelected)
                                                                                        {
                                                                                            pGraphics.FillRectangle(highlightBrush, eDrawRect);
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            pGraphics.FillRectangle(brush, eDrawRect);
                                                                                        }
                                                                                        // A leader runs from the box's left edge back to the
                                                                                        // pole centre at the box's mid-height, or at its top
                                                                                        // for risers. It is recorded so labels avoid
                                                                                        // crossing it.
                                                                                        int armMidHgt = (int)(eDrawRect.Y + (eDrawRect.Height / 2));
                                                                                        if (firstElem is OBRAVORiser)
                                                                                        {
                                                                                            armMidHgt = (int)(eDrawRect.Y);
                                                                                        }
                                                                                        PointF eqLeftPt = new Point((int)eDrawRect.X, armMidHgt);
                                                                                        PointF eqRightPt = new Point((int)(pTargetRect.Width / 2), armMidHgt);
                                                                                        if (group.cSelected)
                                                                                        {
                                                                                            pGraphics.DrawLine(bigHighlightPen, eqLeftPt, eqRightPt);
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            pGraphics.DrawLine(highlightPen, eqLeftPt, eqRightPt);
                                                                                        }
                                                                                        usedLinesOnDraw.Add(new Geo.LineSeg(eqLeftPt, eqRightPt));
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                        // Crossarm boxes get a black X drawn corner to
                                                                        // corner, inset by a pixel or two.
                                                                        if (firstElem is OBRAVOCrossArm)
                                                                        {
                                                                            pGraphics.DrawLine(brokenPen, new Point((int)(eDrawRect.Left + 2), (int)(eDrawRect.Top + 2)), new Point((int)(eDrawRect.Right - 1), (int)(eDrawRect.Bottom - 1)));
                                                                            pGraphics.DrawLine(brokenPen, new Point((int)(eDrawRect.Right - 1), (int)(eDrawRect.Top + 2)), new Point((int)(eDrawRect.Left + 2), (int)(eDrawRect.Bottom - 1)));
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        OBRAVOMain.DebugFail("Unsupported element encountered when trying to draw the SideView.");
                                                                    }
                                                                    {
                                                                        // The label anchor is the box's right edge at
                                                                        // mid-height, or at the top for risers. Riser labels
                                                                        // print cHeight, the riser's length above ground.
                                                                        PointF labelLoc = new PointF(eDrawRect.Right, eDrawRect.Y + eDrawRect.Height / 2);
                                                                        if (firstElem is OBRAVORiser)
                                                                        {
                                                                            labelLoc = new PointF(eDrawRect.Right, eDrawRect.Y);
                                                                        }
                                                                        string hgtString = InchesToDisplayUnits(equiGroup.cActualHeightFromButt - cPoleDepthInches);
                                                                        if (equiGroup.cType == typeof(OBRAVORiser))
                                                                        {
                                                                            hgtString = InchesToDisplayUnits(equiGroup.cHeight); ;
                                                                        }
                                                                        GroupLabel label = new GroupLabel(equiGroup, hgtString, "Equip", labelLoc, equiGroup.cColor, pDetails);
                                                                        equiGroup.cGroupLabel = label;

                                                                        //Draw the collapse button
                                                                        {
                                                                            // The collapse button is centred on the box; it is
                                                                            // drawn and registered only when cDrawEquipButtons
                                                                            // is set.
                                                                            int x = (int)(eDrawRect.X + (eDrawRect.Width / 2) - ggeSize / 2);

                                                                            int y = (int)(eDrawRect.Y + (eDrawRect.Height / 2) - ggeSize / 2);
                                                                            if (cDrawEquipButtons)
                                                                            {
                                                                                Rectangle r = new Rectangle(x, y, ggeSize, ggeSize);
                                                                                Corvus3DButton.Draw3DButton(r, "", pGraphics, false, Color.White, group.cColor, group.cColor, 3, true, false, false, false);
                                                                                group.cButtonRects.Add(r);
                                                                            }
                                                                        }
                                                                    }
                                                                    #endregion
                                                                }
                                                            }

                                                            // The number goes up for every labelled group, even
                                                            // when its anchor falls outside the rectangle and no
                                                            // box is drawn, so numbering follows the group
                                                            // order.
                                                            int legendNum = 0;
                                                            foreach (GroupDisplay group in cGroupDisplays)
                                                            {
                                                                if (group.cGroupLabel != null)
                                                                {
                                                                    legendNum++;
                                                                    string label = group.cGroupLabel.cLabelText;
                                                                    PointF legendPt = group.cGroupLabel.cLabelPoint;
                                                                    if (pTargetRect.Contains(legendPt))
                                                                    {
                                                                        string legNum = cDrawLegendNumbers ? legendNum.ToString() : "";
                                                                        string legendText = label;
                                                                        if (legNum != string.Empty)
                                                                            legendText = legNum + " " + label;
                                                                        // The box is measured from the full legend text,
                                                                        // number included, and inflated by 2 pixels. The
                                                                        // starting offsets then depend on the kind: guys go
                                                                        // 40 pixels toward their side, equipment and
                                                                        // streetlights 40 to the right, and spans 10 to the
                                                                        // right, while left-only spans are first moved left
                                                                        // by their width plus 15.
                                                                        RectangleF sizedRect = new RectangleF(group.cGroupLabel.cLabelPoint, pGraphics.MeasureString(legendText, legndNumFont));
                                                                        sizedRect.Inflate(2, 2);
                                                                        double offSetDist = 20;
                                                                        double offSetAngle = Math.PI / 4;

                                                                        if (group is GroupGuyDisplay)
                                                                        {
                                                                            offSetDist = 40;
                                                                            if ((group as GroupGuyDisplay).cDisplayGuyRight)
                                                                                offSetAngle = 0;
                                                                            else
                                                                                offSetAngle = Math.PI;
                                                                        }
                                                                        else if (group is GroupEquipDisplay || group is GroupStreetlightDisplay)
                                                                        {
                                                                            offSetAngle = 0;
                                                                            offSetDist = 40;
                                                                        }
                                                                        else if (group is GroupSpanDisplay)
                                                                        {
                                                                            offSetDist = 10;
                                                                            if (!(group as GroupSpanDisplay).cDisplaySpanRight)
                                                                            {
                                                                                sizedRect.X -= (sizedRect.Width + 15);
                                                                                offSetAngle = Math.PI;
                                                                            }
                                                                            else
                                                                                offSetAngle = 0;
                                                                        }
                                                                        if (cDrawLegendNumbers)
                                                                        {
                                                                            sizedRect.Width += sizedRect.Height; //for number circle
                                                                        }
                                                                        List<RectangleF> labelDrawSpace;
                                                                        // Spans are searched straight down from the starting
                                                                        // spot; everything else is searched in circles
                                                                        // around it. Both searches return every candidate
                                                                        // tried, and the last one is used, falling back to
                                                                        // the starting box if the list is empty.
                                                                        if (group is GroupSpanDisplay)
                                                                        {
                                                                            labelDrawSpace = GetFreeSpanRect(pTargetRect, usedSpaceOnDraw, usedLinesOnDraw, sizedRect, legendPt, offSetDist, offSetAngle);
                                                                        }
                                                                        else
                                                                        {
                                                                            labelDrawSpace = GetFreeEquipRect(pTargetRect, usedSpaceOnDraw, usedLinesOnDraw, sizedRect, legendPt, offSetDist, offSetAngle);
                                                                        }
                                                                        RectangleF labelRect = labelDrawSpace.Count > 0 ? labelDrawSpace[labelDrawSpace.Count - 1] : sizedRect;
                                                                        Rectangle labelRectI = Rectangle.Round(labelRect);

                                                                        // The rectangle is stored for hover tooltips and
                                                                        // added to the group's click targets, so clicking a
                                                                        // label opens the height editor. It is also marked
                                                                        // as used, so later, lower groups are placed around
                                                                        // it.
                                                                        group.cGroupLabel.cLabelRect = labelRect;
                                                                        DrawLabel(group.cGroupLabel, usedLinesOnDraw, pGraphics, group.cSelected ? Color.Cyan : group.cGroupLabel.cOutlineColor, labelRectI, legendPt, label, legNum);
                                                                        group.cGroupLabel.cDisplayedGroup.cButtonRects.Add(labelRectI);
                                                                        usedSpaceOnDraw.Add(labelRect);
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    OBRAVOMain.DebugFail("Error rendering pole side view: \n" + e.Message);
                }
            }


        }

        /// <summary>
        /// Fills a translucent white box, outlines it, and draws a dashed leader from the box
        /// corner nearest the anchor. A non-empty pLegendText is drawn white in a dark ellipse at
        /// the top-left corner and pushes the main text right by its width.
        /// </summary>
        private void DrawLabel(GroupLabel pGroupLabel, List<Geo.LineSeg> pDrawnLines, Graphics pGraphics, Color pDrawColor, Rectangle pDrawRect, PointF pLeaderAnchor, string pText, string pLegendText)
        {
            using (Font fnt = new Font("Courier", 8))
            {
                bool freeRight = false;
                GroupSpanDisplay spanGroup = pGroupLabel.cDisplayedGroup as GroupSpanDisplay;
                if (spanGroup != null && !spanGroup.cDisplaySpanRight)
                {
                    freeRight = true;
                }

                pGraphics.FillRectangle(new SolidBrush(Color.FromArgb(90, Color.White)), pDrawRect);
                pGraphics.DrawRectangle(new Pen(pDrawColor), pDrawRect.X, pDrawRect.Y, pDrawRect.Width, pDrawRect.Height);
                PointF topLeft = new PointF(pDrawRect.Left, pDrawRect.Top);
                PointF topRight = new PointF(pDrawRect.Right, pDrawRect.Top);
                PointF botLeft = new PointF(pDrawRect.Left, pDrawRect.Bottom);
                PointF botRight = new PointF(pDrawRect.Right, pDrawRect.Bottom);
                // The starting corner is top-left, or top-right for spans that go only left. Each
                // other corner is compared with the starting corner's distance, so the last corner
                // checked that is nearer than the start wins.
                PointF closestPoint = topLeft;
                if (freeRight)
                    closestPoint = topRight;
                double closest = Geo.PtPtDist(pLeaderAnchor, closestPoint);
                if (Geo.PtPtDist(pLeaderAnchor, topRight) < closest)
                {
                    closestPoint = topRight;
                }
                if (Geo.PtPtDist(pLeaderAnchor, botLeft) < closest)
                {
                    closestPoint = botLeft;
                }
                if (Geo.PtPtDist(pLeaderAnchor, botRight) < closest)
                {
                    closestPoint = botRight;
                }
                Pen p = new Pen(pDrawColor);
                p.DashPattern = new float[] { 3, 2 };
                pGraphics.DrawLine(p, closestPoint, pLeaderAnchor);
                // The leader is added to the drawn-line list, so labels placed later avoid
                // crossing it.
                pDrawnLines.Add(new Geo.LineSeg(closestPoint, pLeaderAnchor));
                PointF textPoint = new PointF(topLeft.X + 2, topLeft.Y + 2);
                if (pLegendText.Length > 0)
                {
                    SizeF numSize = pGraphics.MeasureString(pLegendText, fnt);
                    textPoint.X += numSize.Width;
                    Rectangle numRect = new Rectangle(new Point(pDrawRect.Location.X, pDrawRect.Location.Y), Size.Round(numSize));
                    pGraphics.FillEllipse(new SolidBrush(Color.FromArgb(230, 60, 60, 60)), numRect);
                    Point textPointI = numRect.Location;
                    pGraphics.DrawString(pLegendText, fnt, Brushes.White, textPointI); //Has to be drawn seperately because it has a border
                }

                pGraphics.DrawString(pText, fnt, Brushes.DarkRed, textPoint);
            }
        }

        /// <summary>
        /// Draws only the dark-orange text, 2 pixels in from the rectangle's top-left corner; no
        /// box or leader is drawn.
        /// </summary>
        private void DrawPoleLabel(List<Geo.LineSeg> pDrawnLines, Graphics pGraphics, Color pDrawColor, Rectangle pDrawRect, PointF pLeaderAnchor, string pText)
        {
            using (Font fnt = new Font("Courier", 8))
            {
                PointF topLeft = new PointF(pDrawRect.Left, pDrawRect.Top);
                PointF textPoint = new PointF(topLeft.X + 2, topLeft.Y + 2);

                pGraphics.DrawString(pText, fnt, Brushes.DarkOrange, textPoint);
            }
        }

        /// <summary>
        /// Moves the box by the initial polar offset and clamps it to at least 20 pixels inside the
        /// rectangle's width and height. It then slides the box down 4 pixels at a time until it
        /// lies inside the rectangle and touches no used box or drawn line. For example, a box at y
        /// 100 blocked for its first eight steps ends at 132; if the box's bottom passes the
        /// control's height first, only the clamped start is returned.
        /// </summary>
        private List<RectangleF> GetFreeSpanRect(RectangleF pTargetRect, List<RectangleF> pUsedSpace, List<Geo.LineSeg> pDrawnLines, RectangleF pTestRect, PointF pAnchorPt, double pInitialOffsetDist, double pInitialOffsetAngle)
        {
            List<RectangleF> retVal = new List<RectangleF>();
            double angleStep = pInitialOffsetAngle;
            double distance = pInitialOffsetDist;
            pTestRect.X += (float)(Math.Cos(angleStep) * (distance));
            pTestRect.Y += (float)(Math.Sin(angleStep) * (distance));
            pTestRect.X = Math.Max(20, pTestRect.X);
            pTestRect.Y = Math.Max(20, pTestRect.Y);
            pTestRect.X = Math.Min(pTargetRect.Width - (pTestRect.Width + 20), pTestRect.X);
            pTestRect.Y = Math.Min(pTargetRect.Height - (pTestRect.Height + 20), pTestRect.Y);
            RectangleF originalTest = pTestRect;
            bool insideBounds = pTargetRect.Contains(pTestRect);
            bool intersectsBox = Geo.IntersectsRects(pUsedSpace, pTestRect);
            bool intersectsLine = Geo.IntersectsLineSegs(pDrawnLines, pTestRect);
            retVal.Add(pTestRect);
            while (!insideBounds || intersectsBox || intersectsLine)
            {
                pTestRect.Y += 4;
                retVal.Add(pTestRect);
                insideBounds = pTargetRect.Contains(pTestRect);
                intersectsBox = Geo.IntersectsRects(pUsedSpace, pTestRect);
                intersectsLine = Geo.IntersectsLineSegs(pDrawnLines, pTestRect);
                if (pTestRect.Bottom > this.Height)
                {
                    retVal.Clear();
                    retVal.Add(originalTest);
                    return retVal;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Circles around the starting box. On each pass the box is placed at the starting box plus
        /// a polar offset of the current distance and angle, then the angle advances by π/16 and
        /// wraps to 0 at 2π.
        /// </summary>
        private List<RectangleF> GetFreeEquipRect(RectangleF pTargetRect, List<RectangleF> pUsedSpace, List<Geo.LineSeg> pDrawnLines, RectangleF pTestRect, PointF pAnchorPt, double pInitialOffsetDist, double pInitialOffsetAngle)
        {
            List<RectangleF> retVal = new List<RectangleF>();
            double angleLimit = TwoPI;
            double angleStep = pInitialOffsetAngle;
            double distance = pInitialOffsetDist;
            pTestRect.X += (float)(Math.Cos(angleStep) * (distance));
            pTestRect.Y += (float)(Math.Sin(angleStep) * (distance));
            RectangleF originalTest = pTestRect;
            bool insideBounds = pTargetRect.Contains(pTestRect);
            bool intersectsBox = Geo.IntersectsRects(pUsedSpace, pTestRect);
            bool intersectsLine = Geo.IntersectsLineSegs(pDrawnLines, pTestRect);
            retVal.Add(pTestRect);
            while (!insideBounds || intersectsBox || intersectsLine)
            {
                // When the angle is at or just above a multiple of π/2, the remainder is at most
                // 0.1, and the box keeps its previous position for that pass.
                if ((angleStep % (Math.PI / 2)) > 0.1)
                {
                    pTestRect.X = originalTest.X + (float)(Math.Cos(angleStep) * (distance));
                    pTestRect.Y = originalTest.Y + (float)(Math.Sin(angleStep) * (distance));
                }
                angleStep += (Math.PI / 16);
                if (angleStep >= angleLimit)
                {
                    angleStep = 0;
                }
                // The distance grows by 0.25 whenever the rounded angle equals the rounded start
                // angle. From angle 0, three steps per turn qualify, so the distance grows 0.75
                // per turn, and from the equipment start of 40 it takes about 280 turns to pass
                // 250 and give up.
                if (Math.Round(angleStep) == Math.Round(pInitialOffsetAngle))
                {
                    distance += 0.25;
                }
                retVal.Add(pTestRect);
                insideBounds = pTargetRect.Contains(pTestRect);
                intersectsBox = Geo.IntersectsRects(pUsedSpace, pTestRect);
                intersectsLine = Geo.IntersectsLineSegs(pDrawnLines, pTestRect);
                if (distance > 250)
                {
                    retVal.Clear();
                    retVal.Add(originalTest);
                    return retVal;
                }
            }

            return retVal;
        }

        #endregion
        /// <summary>
        /// Set by a right-click on the range bar, so the next RangeChanged keeps the values
        /// ResetFilter just wrote instead of recomputing them from the bar. Any RangeChanged clears
        /// it.
        /// </summary>
        bool skipNextSet = false;

        private void rangeTrackBar1_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                skipNextSet = true;
                ResetFilter();
            }
        }

        /// <summary>
        /// Every range change rebuilds the 3D display, whether or not the filter was recomputed.
        /// </summary>
        private void rangeTrackBar1_RangeChanged(object sender, EventArgs e)
        {
            if (!skipNextSet)
            {
                SetFilter();
            }
            skipNextSet = false;
            cOBRAVOMain.Rebuild3DDisplay();
        }

        /// <summary>
        /// No RangeChanged flag is involved here; the filter is reset and the 3D display rebuilt
        /// directly.
        /// </summary>
        private void buttonReset_Click(object sender, EventArgs e)
        {
            ResetFilter();
            cOBRAVOMain.Rebuild3DDisplay();
        }

        /// <summary>
        /// ZoomToFit only recomputes the scales; it does not invalidate the control.
        /// </summary>
        private void PoleSideView_SizeChanged(object sender, EventArgs e)
        {
            ZoomToFit();
        }


        /// <summary>
        /// Renders the current view at the control's size, without sky, to a PNG in the temp
        /// folder. It then places the image centred in a MigraDoc section followed by a one-column
        /// table with one row per group, highest first. Delete and save failures are logged, and
        /// the report goes on with whatever file is at the path. With pAddHeader false, the image
        /// goes into the document's last section, so the document must already have one.
        /// </summary>
        public void BuildReport(Document pDocument, bool pAddHeader = true)
        {
            string imageName = "SideView";
            // The file name is fixed, so each report overwrites the previous image.
            string imagePath = System.IO.Path.GetTempPath() + "OCalc_" + imageName + ".png";
            RectangleF destRect = new RectangleF(0, 0, this.Width, this.Height);

            using (Bitmap bmp = new Bitmap((int)destRect.Width, (int)destRect.Height))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    // pDrawBackground false leaves the new bitmap's transparent pixels above the
                    // ground line.
                    DrawAll(destRect, g, false, false);

                    try
                    {
                        OBRAVOMain.FileDelete(imagePath);
                    }
                    catch (Exception e)
                    {
                        OBRAVOMain.LogException(e);
                    }
                    try
                    {
                        bmp.Save(imagePath, System.Drawing.Imaging.ImageFormat.Png);
                    }
                    catch (Exception e)
                    {
                        OBRAVOMain.LogException(e);
                    }
                }
            }
            try
            {
                Section mainSection = null;

                if (pAddHeader)
                {
                    mainSection = cOBRAVOMain.BuildStandardReportHeader(pDocument, "Schematic View", true);
                    mainSection.PageSetup.Orientation = MigraDocCore.DocumentObjectModel.Orientation.Portrait;
                }
                else
                {
                    mainSection = pDocument.LastSection;
                }
                MigraDocCore.DocumentObjectModel.Shapes.Image pic = mainSection.AddImage(imagePath);
                pic.Left = ShapePosition.Center;
                mainSection.AddParagraph("\n");
                Table paramTable;
                paramTable = mainSection.AddTable();
                paramTable.Style = "Table";
                paramTable.Borders.Color = MigraDocCore.DocumentObjectModel.Colors.Black;
                paramTable.Borders.Width = 0.25;
                paramTable.Borders.Left.Width = 0.25;
                paramTable.Borders.Right.Width = 0.25;
                paramTable.Rows.LeftIndent = 0;
                paramTable.Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Center;
                paramTable.Rows.Alignment = RowAlignment.Center;
                // A single 7 cm column; every group adds one row with a heading paragraph and a
                // member paragraph.
                MigraDocCore.DocumentObjectModel.Tables.Column column = paramTable.AddColumn(new MigraDocCore.DocumentObjectModel.Unit(7, UnitType.Centimeter));
                column.Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Center;
                int legNum = 0;

                foreach (GroupDisplay group in cGroupDisplays)
                {
                    MigraDocCore.DocumentObjectModel.Tables.Row row = paramTable.AddRow();
                    Paragraph cell = row.Cells[0].AddParagraph();
                    cell.Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Left;
                    cell.Format.Font.Size = 8;
                    // Each row is shaded with the group colour, and its text colour is picked by
                    // luminance.
                    cell.Format.Shading.Color = new MigraDocCore.DocumentObjectModel.Color(group.cColor.A, group.cColor.R, group.cColor.G, group.cColor.B);
                    byte black = 255;
                    // The expression is 1 minus the weighted luminance over 255. Below 0.5 means a
                    // light colour, and the text turns black (the variable holds 0); otherwise it
                    // stays at 255, white. RosyBrown (188,143,143) scores about 0.39 and gets
                    // black text, while Blue (0,0,255) scores 0.89 and gets white.
                    if ((1 - ((0.299 * group.cColor.R) + (0.587 * group.cColor.G) + (0.114 * group.cColor.B)) / 255) < 0.5)
                    {
                        black = 0;
                    }
                    cell.Format.Font.Color = new MigraDocCore.DocumentObjectModel.Color(black, black, black);
                    // The row heading is the running number and the height above ground. The
                    // numbers count every group, including a trailing drafting break that has no
                    // members.
                    double dispHeight = group.cActualHeightFromButt - cPoleDepthInches;
                    cell.AddText((legNum + 1).ToString() + " - " + InchesToDisplayUnits(dispHeight));
                    cell.AddLineBreak();
                    Paragraph elems = row.Cells[0].AddParagraph();
                    elems.Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Left;
                    elems.Format.Font.Size = 8;
                    foreach (OBRAVOElement elem in group.cElements)
                    {
                        elems.AddTab();
                        elems.AddText(elem.SynthDisplayedName(OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY));
                        elems.AddLineBreak();
                    }
                    elems.AddLineBreak();
                    legNum++;
                }
            }
            catch (Exception e)
            {
                OBRAVOMessageBox.Show("MigraDoc creation error:\nException: " + e.Message);
            }

        }

        #region Pop-up Menu

        /// <summary>
        /// Left button only: the first group, in draw order, whose button or label rectangle
        /// contains the point is edited, provided the owner allows ganged height edits.
        /// </summary>
        private void PoleSideView_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                GroupDisplay clickedGroup = null;
                foreach (GroupDisplay group in cGroupDisplays)
                {
                    foreach (Rectangle r in group.cButtonRects)
                    {
                        if (r.Contains(e.Location))
                        {
                            clickedGroup = group;
                            break;
                        }
                    }
                    if (clickedGroup != null)
                        break;
                }
                if (clickedGroup != null)
                {
                    if (cOBRAVOMain.AllowEditOperation(OBRAVOMain.EditControlEventArgs.OPERATION.GANG_HEIGHT_EDIT))
                    {
                        DoGangedHeightEdit(clickedGroup);
                    }
                }
            }
        }

        /// <summary>
        /// Moves a whole group by the difference between the new and the current height above
        /// ground. For example, setting a group at 360 inches to 372 adds 12 to each unfiltered
        /// attachment's and member's Z, or to a riser's length above ground. The undo snapshot is
        /// taken before any change, and all displays are rebuilt afterwards. The group needs at
        /// least one member, since TopmostElement returns null for an empty group.
        /// </summary>
        public void DoGangedHeightEdit(GroupDisplay selectedGroup)
        {
            using (GangedHeightEditForm f = new GangedHeightEditForm())
            {
                f.cPoleHeight = cPoleHeightInches;
                f.cElementDimensionZ = selectedGroup.TopmostElement().GetRealWorldHeightFromGL();
                double groupHgt = selectedGroup.cActualHeightFromButt - cPoleDepthInches;
                f.cNewHeight = groupHgt;
                if (f.ShowDialog() == DialogResult.OK)
                {
                    bool clearInventorySelection = false;
                    cOBRAVOMain.SnapForUndo("Gang Height Edit", cPole);
                    if (selectedGroup.cPoleAttachments.Count > 0)
                    {
                        // Attachments are found by climbing from a member's parent, so they are
                        // never the members themselves. Elements affected by any filter are left
                        // in place.
                        foreach (var elem in selectedGroup.cPoleAttachments)
                        {
                            if (!elem.FilterAppliedToThisElement(OBRAVOElement.FILTER_TYPE.ANY))
                            {
                                double offsetChange = f.cNewHeight - groupHgt;
                                double eCoord = elem.CoordinateZ;
                                elem.CoordinateZ = eCoord += offsetChange;
                                elem.ConstrainCoordinates("CoordinateZ");
                                elem.HighlightElement(true, true);
                            }
                        }
                    }
                    foreach (var elem in selectedGroup.cElements)
                    {
                        if (!elem.FilterAppliedToThisElement(OBRAVOElement.FILTER_TYPE.ANY))
                        {
                            // clearInventorySelection is false only for the first unfiltered
                            // member and true for every later one.
                            cOBRAVOMain.cInventory.SelectElement(elem, clearInventorySelection);
                            clearInventorySelection = true;
                            double offsetChange = f.cNewHeight - groupHgt;
                            if (elem is OBRAVORiser)
                            {
                                double riserHgt = elem.GetValueDouble("LengthAboveGLInInches");
                                elem.SetValue("LengthAboveGLInInches", riserHgt + offsetChange);
                            }
                            else
                            {
                                double eCoord = elem.CoordinateZ;
                                elem.CoordinateZ = eCoord += offsetChange;
                            }
                            elem.ConstrainCoordinates("CoordinateZ");
                            elem.HighlightElement(true, true);
                        }
                    }
                    cOBRAVOMain.RebuildAllDisplays();
                    cOBRAVOMain.ForceReloadDEP();
                    cOBRAVOMain.KickIdleTimer();
                }
            }
        }

        /// <summary>
        /// Shows a popup listing the hovered group's distinct member names just above the right end
        /// of its label rectangle, or closes the popup when the pointer is over no label. Label
        /// rectangles come from the last paint, and the first group hit wins.
        /// </summary>
        private void PoleSideView_MouseMove(object sender, MouseEventArgs e)
        {
            if (sender == null)
                return;
            try
            {
                GroupDisplay clickedGroup = null;
                foreach (GroupDisplay group in cGroupDisplays)
                {
                    if (group.cGroupLabel != null)
                    {
                        if (group.cGroupLabel.cLabelRect.Contains(e.Location))
                        {
                            clickedGroup = group;
                        }
                        if (clickedGroup != null)
                            break;
                    }
                }
                if (clickedGroup != null)
                {
                    string labelText = string.Empty;
                    foreach (var elem in clickedGroup.cElements)
                    {
                        string elemName = elem.SynthDisplayedName(OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY);
                        if (!labelText.Contains(elemName))
                        {
                            if (labelText != string.Empty)
                                labelText += "\r\n";
                            labelText += elemName;
                        }
                    }
                    cInfoTip.Text = labelText;
                    SizeF labelSize = CreateGraphics().MeasureString(labelText, cInfoTip.Font);
                    RectangleF labelRect = clickedGroup.cGroupLabel.cLabelRect;
                    cInfoTipPopup.Width = (int)Math.Ceiling(labelSize.Width);
                    cInfoTipPopup.Height = (int)Math.Ceiling(labelSize.Height);
                    cInfoTipPopup.Show(this, (int)labelRect.Right, (int)(labelRect.Top - cInfoTipPopup.Height));
                }
                else
                {
                    cInfoTipPopup.Close();
                }
            }
            catch   //We actually don't care if showing the info tip fails.
            {
            }
        }

        /// <summary>
        /// Leaving the control hides the tooltip, which does not close by itself.
        /// </summary>
        private void PoleSideView_MouseLeave(object sender, EventArgs e)
        {
            cInfoTipPopup.Close();
        }

        /// <summary>
        /// Right-click menu: item ids 100, 200 and 300 map to save, copy and print. Id 0 is Cancel
        /// and matches no case in the switch.
        /// </summary>
        private void PoleSideView_MouseClick(object sender, MouseEventArgs e)
        {
            using (Graphics g = CreateGraphics())
            { }
            if (e.Button == MouseButtons.Right)
            {
                OBRAVOPopupMenu popupMenu = new OBRAVOPopupMenu();

                popupMenu.AppendString(100, "&Save Schematic View to File");
                popupMenu.AppendString(200, "&Copy Schematic View to Clipboard");
                popupMenu.AppendString(300, "&Print Schematic View");

                popupMenu.AppendSeparator();
                popupMenu.AppendString(0, "&Cancel");
                Point p = Cursor.Position;
                int selection = popupMenu.TrackPopupMenu(p, this.ParentForm);
                popupMenu.DestroyMenu();

                switch (selection)
                {
                    case 100: //export
                        SaveToFile(this, new EventArgs());
                        break;
                    case 200: //clipboard
                        CopyToClipboard(this, new EventArgs());
                        break;
                    case 300: //Print

                        PrintView(this, new EventArgs());
                        break;
                }
            }
        }

        /// <summary>
        /// Draws the report from a separate 600 by 840 view that shows the full ground section,
        /// with legend numbers and no span buttons. The settings are changed before SceneToRender
        /// is assigned again, so that rebuild uses them. Resizing then refits through SizeChanged,
        /// and ZoomToFitRect refits the vertical scale to the full rectangle, range bar included,
        /// before BuildReport draws.
        /// </summary>
        public Document BuildSchematicViewDocument()
        {
            Document mdDoc = new Document();
            OBRAVOPole pole = cOBRAVOMain.GetPole();
            if (pole != null)
            {
                PoleSideView sideViewThing = new PoleSideView(pole, cOBRAVOMain);
                // The full view puts the ground line at three quarters of the height, so the
                // buried part shows.
                sideViewThing.cDisplayAboveGLPortionOnly = false;
                sideViewThing.cDrawLegendNumbers = true;
                sideViewThing.cDrawSpanButtons = false;
                sideViewThing.SceneToRender = cOBRAVOMain.cCurrentGroundlineElement;
                sideViewThing.Width = 600;
                sideViewThing.Height = 840;

                RectangleF destRect = new RectangleF(0, 0, sideViewThing.Width, sideViewThing.Height);
                sideViewThing.ZoomToFitRect(destRect);
                sideViewThing.BuildReport(mdDoc);
                sideViewThing = null;
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            return mdDoc;
        }

        /// <summary>
        /// Renders to a fixed temp PNG at the control's size, including the pole number when load
        /// info provides one. It prints only if saving succeeded and the file exists; failures are
        /// logged.
        /// </summary>
        private void PrintView(PoleSideView poleSideView, EventArgs eventArgs)
        {
            if (poleSideView.cOBRAVOMain.GetPole() == null)
            {
                OBRAVOMessageBox.Show("No pole available to print image of.", "No pole");
                return;
            }
            string fn = Path.GetTempPath() + "PrintPoleSchematic.png";

            try
            {
                OBRAVOMain.FileDelete(fn);
            }
            catch (Exception e)
            {
                OBRAVOMain.LogException(e);
            }

            try
            {
                string poleStr = string.Empty;
                try
                {
                    PoleLoadInfo info = poleSideView.cOBRAVOMain.CurrentPoleLoadInfo;
                    if (info != null)
                    {
                        poleStr = info.cPole.GetValueString("Pole Number");
                    }
                }
                catch (Exception e)
                {
                    OBRAVOMain.LogException(e);
                }

                if (poleSideView.SaveToFile(fn, poleStr, Size))
                {
                    ImagePrinter printer = new ImagePrinter();
                    if (File.Exists(fn))
                    {
                        printer.Print(fn);
                    }
                }
            }
            catch (Exception e)
            {
                OBRAVOMain.LogException(e);
            }
        }

        /// <summary>
        /// Asks for a file name, starting in the folder last used; that folder is kept in a
        /// registry value and defaults to My Documents. The chosen folder is written back before
        /// saving, even if the save then fails.
        /// </summary>
        private void SaveToFile(PoleSideView pPoleSideView, EventArgs eventArgs)
        {
            if (pPoleSideView.cOBRAVOMain.GetPole() == null)
            {
                OBRAVOMessageBox.Show("No pole available to save image of.", "No pole");
                return;
            }
            SaveFileDialog extract = new SaveFileDialog();
            // The image format is later chosen from the typed extension, not from the filter
            // index.
            extract.Filter = "JPeg Image|*.jpg|Bitmap Image|*.bmp|Gif Image|*.gif|Png Image|*.png";
            extract.Title = "Save Schematic Image";
            string imageFolder = OBRAVOMain.cRegistryBase + @"Poles";
            string imageFolderName = @"SchematicPng";
            OBRAVOMain.PPLRegistry.RegistryKey regKey = OBRAVOMain.PPLRegistry.Registry.CurrentUser.OpenSubKey(imageFolder);
            if (regKey == null)
            {
                regKey = OBRAVOMain.PPLRegistry.Registry.CurrentUser.CreateSubKey(imageFolder);
            }
            extract.InitialDirectory = regKey.GetValue(imageFolderName, cOBRAVOMain.GetFolderPath(OBRAVOMain.PPLFolder.MyDocuments)).ToString();
            if (extract.ShowDialog() == DialogResult.OK)
            {
                regKey = OBRAVOMain.PPLRegistry.Registry.CurrentUser.CreateSubKey(imageFolder);
                regKey.SetValue(imageFolderName, System.IO.Path.GetDirectoryName(extract.FileName));
                PoleLoadInfo info = pPoleSideView.cOBRAVOMain.CurrentPoleLoadInfo;
                string poleStr = string.Empty;
                try
                {
                    if (info != null)
                    {
                        poleStr = info.cPole.GetValueString("Pole Number");
                    }
                }
                catch (Exception e)
                {
                    OBRAVOMain.LogException(e);
                }

                if (pPoleSideView.SaveToFile(extract.FileName, poleStr, Size))
                {
                    OBRAVOMessageBox.Show("Saved to " + extract.FileName, "Saved");
                }
                else
                    OBRAVOMessageBox.Show("Failed");
            }
        }


        /// <summary>
        /// Draws the view on a white bitmap of pSize without sky and picks the image format from
        /// the extension, ignoring case and defaulting to JPEG for anything else. It returns true
        /// only when the save itself succeeded.
        /// </summary>
        public bool SaveToFile(string pFname, string pLabel, Size pSize, bool pDetails = false)
        {
            try
            {
                Rectangle destRect = new Rectangle(0, 0, pSize.Width, pSize.Height);

                using (Bitmap bmp = new Bitmap(destRect.Width, destRect.Height))
                {
                    using (Graphics g = Graphics.FromImage(bmp))
                    {
                        g.FillRectangle(System.Drawing.Brushes.White, destRect);
                        DrawPoleSideView(destRect, g, false, pDetails);
                        try
                        {
                            System.Drawing.Imaging.ImageFormat imgFormat = System.Drawing.Imaging.ImageFormat.Jpeg;
                            if (pFname.EndsWith(".jpg", StringComparison.InvariantCultureIgnoreCase))
                            {
                                imgFormat = System.Drawing.Imaging.ImageFormat.Jpeg;
                            }
                            else if (pFname.EndsWith(".png", StringComparison.InvariantCultureIgnoreCase))
                            {
                                imgFormat = System.Drawing.Imaging.ImageFormat.Png;
                            }
                            else if (pFname.EndsWith(".gif", StringComparison.InvariantCultureIgnoreCase))
                            {
                                imgFormat = System.Drawing.Imaging.ImageFormat.Gif;
                            }
                            else if (pFname.EndsWith(".bmp", StringComparison.InvariantCultureIgnoreCase))
                            {
                                imgFormat = System.Drawing.Imaging.ImageFormat.Bmp;
                            }
                            bmp.Save(pFname, imgFormat);
                            return true;
                        }
                        catch (Exception e)
                        {
                            OBRAVOMain.LogException(e);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                OBRAVOMain.LogException(e);
            }
            return false;
        }

        /// <summary>
        /// Draws onto a white bitmap one range-bar width narrower than the control, whether or not
        /// the bar is visible, and puts it on the clipboard; clipboard errors are logged.
        /// </summary>
        private void CopyToClipboard(PoleSideView poleSideView, EventArgs eventArgs)
        {
            try
            {
                Rectangle destRect = new Rectangle(0, 0, this.Width - rangeTrackBar1.Width, this.Height);

                using (Bitmap bmp = new Bitmap(destRect.Width, destRect.Height))
                {

                    using (Graphics g = Graphics.FromImage(bmp))
                    {
                        g.FillRectangle(System.Drawing.Brushes.White, destRect);
                        DrawPoleSideView(destRect, g, false);
                        try
                        {
                            System.Windows.Forms.Clipboard.SetImage(bmp);
                        }
                        catch (Exception e)
                        {
                            OBRAVOMain.LogException(e);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                OBRAVOMain.LogException(e);
            }
        }

        #endregion

        /// <summary>
        /// Disposes the designer components, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a reset button at the top right and the range bar docked left, with
        /// handlers for range changes, bar clicks, paint, mouse and resize. DoubleBuffered reduces
        /// flicker on repaint.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonReset = new System.Windows.Forms.Button();
            this.rangeTrackBar1 = new RangeTrackBar();
            this.SuspendLayout();
            // 
            // buttonReset
            // 
            this.buttonReset.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.buttonReset.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 192, 0);
            this.buttonReset.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonReset.Location = new System.Drawing.Point(418, 3);
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.Size = new System.Drawing.Size(17, 20);
            this.buttonReset.TabIndex = 3;
            this.buttonReset.TabStop = false;
            this.buttonReset.Text = "R";
            this.buttonReset.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonReset.UseVisualStyleBackColor = true;
            this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
            // 
            // rangeTrackBar1
            // 
            this.rangeTrackBar1.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.rangeTrackBar1.DivisionNum = 10;
            this.rangeTrackBar1.Dock = System.Windows.Forms.DockStyle.Left;
            this.rangeTrackBar1.HeightOfBar = 8;
            this.rangeTrackBar1.HeightOfMark = 24;
            this.rangeTrackBar1.HeightOfTick = 6;
            this.rangeTrackBar1.InnerColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.rangeTrackBar1.Location = new System.Drawing.Point(0, 0);
            this.rangeTrackBar1.Name = "rangeTrackBar1";
            this.rangeTrackBar1.Orientation = RangeTrackBar.RangeBarOrientation.vertical;
            this.rangeTrackBar1.RangeMaximum = 10;
            this.rangeTrackBar1.RangeMinimum = 1;
            this.rangeTrackBar1.ScaleOrientation = RangeTrackBar.TopBottomOrientation.bottom;
            this.rangeTrackBar1.Size = new System.Drawing.Size(21, 579);
            this.rangeTrackBar1.TabIndex = 0;
            this.rangeTrackBar1.TotalMaximum = 1000;
            this.rangeTrackBar1.TotalMinimum = 0;
            this.rangeTrackBar1.RangeChanged += new RangeTrackBar.RangeChangedEventHandler(this.rangeTrackBar1_RangeChanged);
            this.rangeTrackBar1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.rangeTrackBar1_MouseClick);
            // 
            // PoleSideView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.ButtonShadow;
            this.Controls.Add(this.buttonReset);
            this.Controls.Add(this.rangeTrackBar1);
            this.DoubleBuffered = true;
            this.Name = "PoleSideView";
            this.Size = new System.Drawing.Size(438, 579);
            this.MouseLeave += new System.EventHandler(this.PoleSideView_MouseLeave);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.PoleSideView_Paint);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PoleSideView_MouseMove);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.PoleSideView_MouseClick);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PoleSideView_MouseUp);
            this.SizeChanged += new System.EventHandler(this.PoleSideView_SizeChanged);
            this.ResumeLayout(false);
        }
    }
}
