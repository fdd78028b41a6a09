/*
 * Holds the behaviour every pole type shares: the taper geometry, the pole attribute schema and
 * the rules that keep linked attributes consistent, photos with their measurement marks, force
 * lists, and the wind-sweep load analysis. Derived pole types supply the finite element model and
 * the capacity functions. GetPoleLoadInfo drives an analysis. It clears cached values across the
 * element tree and builds guy working records. It then steps the wind angle through a full turn
 * and re-sweeps narrower brackets around the worst angles, either solving one finite element model
 * per angle (FEM) or scoring force summaries with capacity sweeps (OCP). Computed values are
 * cached in NaN-marked fields that ClearCachedValues resets, and poles nested in a pole share the
 * parent's photo set.
 */
using PriteNex;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Windows.Forms;
using System.Windows.Media.Media3D;
using static LanlaNex.ReportItems;

namespace LanlaNex
{
    /// <summary>
    /// Abstract base for pole elements. Derived types supply model building, material, structure
    /// height and capacities, while this class supplies the taper geometry, attribute constraints,
    /// images, serialization and the wind-sweep analysis that calls those members.
    /// </summary>
    public abstract class PPLPole : PPLElement, PPLVerticalElement
    {
        /// <summary>
        /// Passed to the constructor of every PriteNex.PPLFEM_GEN2 engine created in this class,
        /// both in IsStructureComplete and for each wind angle solved in GetPoleLoadInfo.
        /// </summary>
        protected const string femAuthKey = "YOUR_FEM_AUTH_KEY";

        /// <summary>
        /// Read by PoleImage.Serialize when loading. When false, embedded image data is not written
        /// out to temporary files and cImagePath keeps the path read from the file. The field is
        /// static, so the setting applies to every pole loaded after
        /// HydrateEmbeddedImagesWhenLoading changes it.
        /// </summary>
        private static bool gHydrateEmbeddedImagesWhenLoading = true;
        /// <summary>
        /// Static progress counters shared by all poles. GetPoleLoadInfo zeroes the value and sets
        /// the maximum to 90 before sweeping. It adds one per wind angle visited and zeroes the
        /// value again on normal completion; an early return on tRequestPoleInfoUpdate leaves the
        /// last value in place.
        /// </summary>
        public static int gBuildingPoleLoadInfoProgressVal = 0;
        public static int gBuildingPoleLoadInfoProgressMax = 100;

        /// <summary>
        /// Strength calculator serialized with the pole. When a load finds none, Serialize creates
        /// one and seeds it from the groundline circumference with full remaining strength.
        /// </summary>
        private PoleCalc.PoleStrengthCalculator cStrengthCalculator = null;

        /// <summary>
        /// Segment height and segment count written by ForceListAtWindAngleAndPressure and exposed
        /// read-only through SegmentHgtInInches and Numsegs. They hold whatever the most recent
        /// call computed and stay 0 until the first call.
        /// </summary>
        private double cSegmentHgtInInches;
        private int cNumsegs;

        /// <summary>
        /// Raw flag behind ActiveVersion and the value exchanged as ActiveVersion when serializing.
        /// The ActiveVersion accessors keep exactly one flag set among sibling poles under a ground
        /// line or multi-pole structure.
        /// </summary>
        protected bool cActiveVersion = true;

        /// <summary>
        /// Element types that add no force summary and whose subtrees
        /// AddChildrenToForceListAtWindAngleAndPressure does not walk. The lookup uses the exact
        /// runtime type from GetType, so a class derived from a listed type is still processed.
        /// </summary>
        private static HashSet<Type> cNoForces = new HashSet<Type>() { typeof(PPLEnvironment), typeof(PPLClearance), typeof(PPLNotes), typeof(PPLLinkedURI), typeof(PPLWoodPoleDamageOrDecay), typeof(PPLNode), typeof(PPLBeam), typeof(PPLLatticeStructure), typeof(PPLLatticeSection), typeof(PPLLatticeGroup), typeof(PPLMaterial), typeof(PPLPoleInfoPoint) };

        /// <summary>
        /// Members each derived type supplies. BuildFiniteElementModel fills an engine with or
        /// without loads and may add extra split heights; IsStructureComplete and GetPoleLoadInfo
        /// call it and treat a false return or collected errors as failure. The capacity functions
        /// take heights above groundline.
        /// </summary>
        public abstract bool BuildFiniteElementModel(PriteNex.FiniteElementBase pFEM, ref PPLEnvironment pEnvironment, ref LoadAnalysisConstants pLAC, StringCollection cErrors, bool pIncludeLoads, List<double> pAdditionalSplitPoints = null);
        public abstract double StructureHeight();
        public abstract PriteNex.Material BuildMaterial(PriteNex.FiniteElementBase pFEM, double pHeightAGL);
        public abstract List<PriteNex.Node> BuildNodesAndBeams(PriteNex.FiniteElementBase pFEM, PPLEnvironment pEnvironment, LoadAnalysisConstants pLAC, List<double> heights);
        public abstract double BendingMomentCapacityAtHeight(LoadAnalysisConstants pLAC, double pHeightAGL);
        public abstract double VerticalCapacityAtHeight(LoadAnalysisConstants pLAC, double pHeightAGL);

        /// <summary>
        /// Sets the static switch read while loading images; call it before deserializing to skip
        /// writing embedded images to temporary files.
        /// </summary>
        public static void HydrateEmbeddedImagesWhenLoading(bool pHydrate)
        {
            gHydrateEmbeddedImagesWhenLoading = pHydrate;
        }

        /// <summary>
        /// Direct access to the strength calculator field; Serialize writes it when non-null and
        /// always reads it on load.
        /// </summary>
        public PoleCalc.PoleStrengthCalculator StrengthData
        {
            get
            {
                return cStrengthCalculator;
            }
            set
            {
                cStrengthCalculator = value;
            }
        }

        /// <summary>
        /// The base reads the Modulus of Elasticity attribute, which the schema stores in psi.
        /// BuildWorkingGuys copies this value into each guy's cPoleModulusOfElasticityPSI, so an
        /// override here changes the guy calculations too.
        /// </summary>
        public virtual double ModulusOfElasticity
        {
            get
            {
                return GetValueDouble("Modulus of Elasticity");
            }
        }

        /// <summary>
        /// True only when the proposed utilization exceeds the stored one by more than 1e-6, so
        /// equal values or floating-point noise never displace a recorded worst case. For example,
        /// 0.5000005 against 0.5 is not worse, while 0.501 is. The FEM sweep uses this test to
        /// choose worst beams and, for a single pole, the worst groundline ratio.
        /// </summary>
        public bool IsWorse(double pProposedCapUtilizationValue, double pOriginalCapUtilizationValue)
        {
            if (pProposedCapUtilizationValue > pOriginalCapUtilizationValue && Math.Abs(pProposedCapUtilizationValue - pOriginalCapUtilizationValue) > 0.000001)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Tilts the whole finite element model by rotating every node about the origin, by
        /// LeanAmount toward LeanDirection. Multi-pole structures and their member legs are left
        /// untouched, and leans of 0.01 rad (about 0.57°) or less are ignored.
        /// </summary>
        public void ApplyLean(PriteNex.FiniteElementBase pFEM)
        {
            PPLMain.DebugAssert(!(this is PPLMultiPoleStructure));
            if (this is PPLMultiPoleStructure)
                return;
            if (IsMultiPoleMember())
                return;

            double lLeanAmount = GetValueDouble("LeanAmount");
            if (Math.Abs(lLeanAmount) > 0.01)
            {
                // The rotation axis is horizontal: its angle is 2π minus the lean direction, less
                // a quarter turn. A LeanDirection of 0 gives 3π/2 and therefore an axis of (−1, 0,
                // 0) in the WPF frame.
                double lAxisAngle = 2.0 * Math.PI - GetValueDouble("LeanDirection") - Math.PI / 2.0;
                Transform3DGroup lTransform = new Transform3DGroup();
                // LeanAmount is stored in radians, but AxisAngleRotation3D takes degrees, so 0.1
                // rad becomes about 5.73°.
                double lLeanInDegrees = lLeanAmount * 180.0 / Math.PI;
                AxisAngleRotation3D lRotation = new AxisAngleRotation3D(new Vector3D(Math.Sin(lAxisAngle), 0.0, Math.Cos(lAxisAngle)), lLeanInDegrees);
                lTransform.Children.Add(new RotateTransform3D(lRotation, new Point3D(0.0, 0.0, 0.0)));
                foreach (PriteNex.Node lNode in pFEM.cNodes)
                {
                    // Node Y and Z are swapped going into and out of the WPF transform. The node's
                    // Z, which AddForcesToPole and SetFiniteElementCapacities treat as height,
                    // becomes the WPF Y axis, and the axis vector lies in the WPF X–Z plane.
                    Point3D lOriginal = new Point3D(lNode.cCoordinateX, lNode.cCoordinateZ, lNode.cCoordinateY);
                    Point3D lRotated = lTransform.Transform(lOriginal);
                    lNode.cCoordinateX = lRotated.X;
                    lNode.cCoordinateY = lRotated.Z;
                    lNode.cCoordinateZ = lRotated.Y;
                }
            }
        }

        /// <summary>
        /// Per-analysis record for one guy or brace: static geometry in cGuyInfo plus tension for
        /// the current wind angle. Under OCP the tension is a stored number; under FEM it is read
        /// from the solved beams that represent the guy. Copies made for each wind angle share the
        /// same cGuyInfo object.
        /// </summary>
        public class GuyVectorWorkingClass
        {
            public enum SOLVER { OCP, FEM };

            /// <summary>
            /// Chosen by BuildWorkingGuys from the analysis solver type; it decides whether tension
            /// and final force angle come from stored values or from FEM beams.
            /// </summary>
            public SOLVER cSolver;
            /// <summary>
            /// Beams of one solved FEM engine whose Tag is this guy's PPLGuyBrace, filled per wind
            /// angle in GetPoleLoadInfo; null on OCP records.
            /// </summary>
            public List<PriteNex.Beam> cBeams;
            public GuyStaticInfo cGuyInfo;
            private double cTensionLbsVal;
            /// <summary>
            /// With FEM and automatic tension, the getter returns the largest absolute axial end
            /// force (cNx) over both ends of every beam in cBeams; ends of 820 and −910 lbs give
            /// 910. If any beam was dropped from the solution the result is 0, and a null list also
            /// gives 0. Manual tension and OCP return the stored value, which the setter always
            /// writes.
            /// </summary>
            public double cTensionLbs
            {
                get
                {
                    if (cSolver == SOLVER.FEM)
                    {
                        if (cGuyInfo.cManualTension)
                            return cTensionLbsVal;

                        PPLMain.DebugAssert(cBeams != null);
                        if (cBeams != null)
                        {
                            double lGuyTension = 0;
                            foreach (PriteNex.Beam b in cBeams)
                            {
                                if (b.cDroppedFromSolution)
                                    return 0;
                                lGuyTension = Math.Max(Math.Abs(b.cEndForces1.cNx), lGuyTension);
                                lGuyTension = Math.Max(Math.Abs(b.cEndForces2.cNx), lGuyTension);
                            }
                            return lGuyTension;
                        }
                        return 0;
                    }
                    else
                    {
                        return cTensionLbsVal;
                    }
                }
                set
                {
                    cTensionLbsVal = value;
                }
            }

            /// <summary>
            /// Geometry, material and capacity of one guy, filled by BuildWorkingGuys; the
            /// initializers apply only when nothing overwrites them. Angles are radians.
            /// cTensionAngle is measured from vertical, since the horizontal bolt force uses its
            /// sine and the vertical its cosine.
            /// </summary>
            public class GuyStaticInfo
            {
                public double cAnchorHeightFeet = 14;
                public double cLengthInInches = 300;
                public double cModulusOfElasticity = 23500000;
                public double cCapacity = 1000000;
                public double cRadiusInInches = 0.125;
                public double cPercentSolid = 1.0;
                public double cPreTension;
                public double cPoleModulusOfElasticityPSI = 10000000;
                public double cAnchorDistFromCenterOfPole = 150.0;
                public double cForceAngle = 0.00f;
                public double cTensionAngle = 0.00f;
                public double cTensionAngleAtStrut = 0.00f;
                public double cAnchorRodLengthAGL = 10.00f;
                public double cForceHeightFeet = 0.00f;
                public double cStrutHeightFeet = 0.00f;
                public double cStrutLengthFeet = 0.00f;
                /// <summary>
                /// Share of cable tension carried by the lower cable of a sidewalk guy. It defaults
                /// to sin 45° ≈ 0.7071, and BuildWorkingGuys replaces it with |cos(lower angle −
                /// upper angle)| for sidewalk guys.
                /// </summary>
                public double cLowerCableTensionPercent = Math.Sin(45.0 * Math.PI / 180);

                public PPLGuyBrace cGuyBrace = null;
                public bool cIsBrace = false;
                public bool cIsSpanGuy = false;
                public bool cIsSidewalkGuy = false;
                public bool cStrutPinned = false;
                /// <summary>
                /// Largest tension seen during an FEM sweep and the wind angle where it occurred.
                /// Every per-angle copy writes through the shared cGuyInfo, so the values
                /// accumulate over the whole sweep. MaxHorizontalForceAtStrutSigned reads them.
                /// </summary>
                public double cHighestObservedTensionLbs = 0.00;
                public double cWindAtHighestObservedTensionLbs = 0.00;
                /// <summary>
                /// Set from the guy's Tension Mode. When true, tension stays at the entered value
                /// under both solvers and Copy carries it across.
                /// </summary>
                public bool cManualTension = false;
                public double cPoleBendingMomentCapacityAtHeight = 0.0f;

                public double cPoleRadiusInFeetAtGuyHeight = 0.0f;

                /// <summary>
                /// Created in the constructor with this object, so each GuyStaticInfo owns one
                /// EulerBeam.Guy that refers back to it.
                /// </summary>
                public EulerBeam.Guy cGuySolver = null;

                public GuyStaticInfo()
                {
                    cGuySolver = new EulerBeam.Guy(this);
                }

                /// <summary>
                /// Horizontal component of tension at the pole attachment. With cTensionAngle
                /// 0.6868 rad (about 39.35°) and 1000 lbs this is sin × 1000 ≈ 634 lbs, and
                /// VerticalForceAtBolt gives cos × 1000 ≈ 773 lbs.
                /// </summary>
                public double HorizontalForceAtBolt(double pTensionLbs)
                {
                    return Math.Sin(cTensionAngle) * pTensionLbs;
                }
                public double VerticalForceAtBolt(double pTensionLbs)
                {
                    return Math.Cos(cTensionAngle) * pTensionLbs;
                }
                /// <summary>
                /// Net horizontal force at a sidewalk guy's strut. The lower cable's share (tension
                /// × cLowerCableTensionPercent), resolved by the strut angle, minus the horizontal
                /// bolt component. For example, 1000 lbs, a share of 0.7071, a strut angle of 0.5
                /// rad and a bolt angle of 0.2 rad give 0.479 × 707.1 − 198.7 ≈ 140 lbs; the sign
                /// is kept.
                /// </summary>
                public double HorizontalForceAtStrut(double pTensionLbs)
                {
                    PPLMain.DebugAssert(cIsSidewalkGuy);
                    double lSinAngle = Math.Sin(cTensionAngleAtStrut);
                    double lLowerCableTension = pTensionLbs * cLowerCableTensionPercent;
                    double lStrutAlignedForce = lSinAngle * lLowerCableTension;
                    return -HorizontalForceAtBolt(pTensionLbs) + lStrutAlignedForce;
                }
                /// <summary>
                /// Zero for a pinned strut. Otherwise it is |cos(strut angle)| times the lower
                /// cable tension, minus the vertical bolt component. With the numbers from
                /// HorizontalForceAtStrut this is 0.8776 × 707.1 ≈ 620.5, less 980.1, giving about
                /// −360 lbs.
                /// </summary>
                public double VerticalForceAtStrutEnd(double pTensionLbs)
                {
                    if (cStrutPinned == true)
                        return 0.0;
                    PPLMain.DebugAssert(cIsSidewalkGuy);
                    return Math.Abs(Math.Cos(cTensionAngleAtStrut)) * (pTensionLbs * cLowerCableTensionPercent) - VerticalForceAtBolt(pTensionLbs);
                }
            }

            /// <summary>
            /// FEM records always report 0 here; the stored value is returned only under OCP.
            /// </summary>
            private double cFinalForceAngleVal;
            public double cFinalForceAngle
            {
                get
                {
                    if (cSolver == SOLVER.FEM)
                        return 0.0;
                    return cFinalForceAngleVal;
                }
                set
                {
                    cFinalForceAngleVal = value;
                }
            }

            /// <summary>
            /// Takes the other record's cGuyInfo by reference rather than cloning it, so the
            /// observed maxima are shared across all copies. Tension is copied only for OCP or
            /// manual tension. An FEM record derives tension from cBeams, which GetPoleLoadInfo
            /// assigns right after calling Copy.
            /// </summary>
            public void Copy(GuyVectorWorkingClass pOther)
            {
                cSolver = pOther.cSolver;
                cGuyInfo = pOther.cGuyInfo;
                if (cSolver == SOLVER.OCP || cGuyInfo.cManualTension)
                {
                    //we copy this to allow the searching done for iteration to continue over subsequent wind angles
                    cTensionLbs = pOther.cTensionLbs;
                    PPLMain.DebugAssert(!cGuyInfo.cManualTension || (cGuyInfo.cManualTension && Math.Abs(cTensionLbs) > 0));
                }
            }

            /// <summary>
            /// Bolt components at the current cTensionLbs; for an FEM record they follow the beams
            /// assigned for that wind angle.
            /// </summary>
            public double HorizontalTension
            {
                get
                {
                    return cGuyInfo.HorizontalForceAtBolt(cTensionLbs);
                }
            }
            public double VerticalTension
            {
                get
                {
                    return cGuyInfo.VerticalForceAtBolt(cTensionLbs);
                }
            }

            public double HorizontalForceAtStrutSigned
            {
                get
                {
                    return cGuyInfo.HorizontalForceAtStrut(cTensionLbs);
                }
            }

            /// <summary>
            /// Uses the highest tension observed during the sweep rather than the current tension,
            /// so it gives the strut force at the worst angle seen.
            /// </summary>
            public double MaxHorizontalForceAtStrutSigned
            {
                get
                {
                    return cGuyInfo.HorizontalForceAtStrut(cGuyInfo.cHighestObservedTensionLbs);
                }
            }

            public double VerticalForceAtStrutEnd
            {
                get
                {
                    return cGuyInfo.VerticalForceAtStrutEnd(cTensionLbs);
                }
            }

        }

        /// <summary>
        /// Angle set used to pick refinement brackets after a wind sweep. Add ignores NaN, which
        /// marks an angle never recorded. It also rejects any angle within 5° of one already kept,
        /// measured the short way round, so 359° and 2° count as the same.
        /// </summary>
        public class UniqueAngleList
        {
            public List<double> cAngles = new List<double>();

            public void Add(double pAngle)
            {
                if (double.IsNaN(pAngle))
                    return;
                foreach (double lAngle in cAngles)
                {
                    if (PPLPole.AbsoluteAngleDifference(lAngle, pAngle) < 5.0 * Math.PI / 180.0)
                        return;
                }
                cAngles.Add(pAngle);
            }
        }

        /// <summary>
        /// Pairs a loaded FE node with the displacement it had after the previous P-Delta cycle, so
        /// ApplyPDelta adds only the moment from the change. Because this is a struct, a copy read
        /// from the list must be stored back after its fields change.
        /// </summary>
        private struct PDeltaNode
        {
            public PDeltaNode(PriteNex.Node pNode)
            {
                cPriorDX = 0.0;
                cPriorDY = 0.0;
                cNode = pNode;
            }
            public double cPriorDX;
            public double cPriorDY;
            public PriteNex.Node cNode;
        }

        public struct AttrDef
        {
            public string cName;
            public string cDesc;
            public string cDefault;
            public string[,] cEnums;
        }

        private enum AttributeComponents
        {
            Name = 0,
            Description = 1,
            DefaultValue = 2,
            EnumValues = 3,
        }

        /// <summary>
        /// Working guy records for the current analysis. BuildWorkingGuys creates the list when it
        /// meets the first guy, the FEM sweep replaces it with each angle's list, and
        /// GetPoleLoadInfo leaves the final angle's list here. It is null when no guy was found,
        /// and a multi-pole structure hands the same list object to every leg.
        /// </summary>
        private List<GuyVectorWorkingClass> cGuyVectors = null;
        public List<GuyVectorWorkingClass> GuyVectors
        {
            get
            {
                return cGuyVectors;
            }
        }

        /// <summary>
        /// Calculate the area of a pole segment in square inches.
        /// </summary>
        /// <param name="pRadiusBottom">Bottom radius of segment</param>
        /// <param name="pRadiusTop">Top radius of segment</param>
        /// <param name="pHeightOfSegment">Height of segment</param>
        /// <returns></returns>
        private double WindAreaOfPoleSegment(double pRadiusBottom, double pRadiusTop, double pHeightOfSegment)
        {
            // (bottom radius + top radius) × height equals the mean diameter times the height: the
            // side-on trapezoid area of a tapered segment. Radii 5 and 4 over 60 inches give 540
            // square inches, which callers divide by 144 for square feet.
            double lSurfaceAreaInInches = (pRadiusBottom + pRadiusTop) * pHeightOfSegment;
            return lSurfaceAreaInInches;
        }

        public PPLPole(
            PPLSchema pSchema)
            : base(pSchema)
        {
        }

        #region Setting Depth Schemae
        /// <summary>
        /// NaN marks the value as not yet computed. PoleLengthAboveGroundline fills it, and
        /// ClearCachedValues resets it so a change of length or depth is picked up.
        /// </summary>
        protected double cPoleLengthAboveGroundline = double.NaN;

        /// <summary>
        /// Setting depth is a tenth of the length plus an allowance that shrinks in steps: +24 in
        /// up to 30 ft, +18 up to 55 ft, +12 up to 65 ft, +6 up to 75 ft, none beyond. The extra
        /// 0.1 in keeps whole-foot lengths in the lower band. A 480-inch (40 ft) pole gets 48 + 18
        /// = 66 in, against 72 in from the other rule.
        /// </summary>
        private double GO95SettingDepth(double pLengthInInches)
        {
            if (pLengthInInches <= 360.1)
                return pLengthInInches / 10.0 + 24;
            else if (pLengthInInches <= 660.1)
                return pLengthInInches / 10.0 + 18;
            else if (pLengthInInches <= 780.1)
                return pLengthInInches / 10.0 + 12;
            else if (pLengthInInches <= 900.1)
                return pLengthInInches / 10.0 + 6;
            return pLengthInInches / 10.0;
        }

        #endregion

        /// <summary>
        /// Only wood poles are handled; other types return Cancel. The dialog either supplies
        /// attribute values, which are written onto this pole, or supplies a catalog pole, which is
        /// copied in with ShallowFillFromElement. OK is returned whenever the dialog is accepted,
        /// even if a value failed to convert.
        /// </summary>
        public override DialogResult CreateNewElementFromScratchOrSubstitute(PPLMain pParentWindow, bool pCreate)
        {
            PPLMain.DebugAssert(this is PPLWoodPole);
            if (!(this is PPLWoodPole))
                return DialogResult.Cancel;

            using (PPLNewWoodPoleForm LdlgForm = new PPLNewWoodPoleForm(pParentWindow, this as PPLWoodPole, pCreate))
            {
                pParentWindow.SetToolFormPosition(LdlgForm);

                // Tag starts as this pole. In catalog mode the code copies from whatever PPLPole
                // the form leaves in Tag, and skips the copy if Tag no longer holds a pole.
                LdlgForm.Tag = this;
                if (LdlgForm.ShowDialog() == DialogResult.OK)
                {
                    PPLPole lNewElem = this as PPLPole;
                    if (LdlgForm.CreateMode == PPLNewWoodPoleForm.CreateModes.FromAttrValues)
                    {
                        // Table No is written outside the try, so it is kept even when a later
                        // numeric conversion throws. The first failing conversion ends the
                        // remaining assignments, and the exception is only logged.
                        SetValue("Table No", LdlgForm.comboBoxTable_No.Text);
                        try
                        {
                            lNewElem.SetValue("Class", LdlgForm.comboBoxClass.Text);
                            lNewElem.SetValue("Circum6ft", Convert.ToDouble(LdlgForm.comboBoxCircum6ft.Text));
                            lNewElem.SetValue("Species", LdlgForm.comboBoxSpeciesType.Text);
                            lNewElem.SetValue("Species Code", LdlgForm.comboBoxSpeciesCode.Text);
                            lNewElem.SetValue("Modulus of Rupture", Convert.ToDouble(LdlgForm.comboBoxModulus.Text));
                            lNewElem.SetValue("Modulus of Elasticity", Convert.ToDouble(LdlgForm.comboBoxElasticity.Text));
                            // The form gives density per cubic foot. Dividing by 1728 stores
                            // pounds per cubic inch, so 60 becomes about 0.0347.
                            lNewElem.SetValue("Density", Convert.ToDouble(LdlgForm.comboBoxDensity.Text) / 1728.0);
                            // Lengths come from the form's lookup keyed by the chosen text, in
                            // feet. The pole stores inches, so 40 ft becomes 480 in for both
                            // LengthInInches and PoleMfgLength.
                            double pPoleLengthInFeet = LdlgForm.cPoleLengths[LdlgForm.comboBoxLength.Text];
                            lNewElem.LengthInInches = pPoleLengthInFeet * 12.0;
                            lNewElem.SetValue("PoleMfgLength", pPoleLengthInFeet * 12.0);
                            // The form shows tip circumference; dividing by 2π stores the radius
                            // the rest of the class works with, so 21 in becomes about 3.342 in.
                            lNewElem.SetValue("RadiusAtTipInInches", Convert.ToDouble(LdlgForm.comboBoxTipCircum.Text) / (2 * Math.PI));
                            // Species codes containing "95" use the stepped GO95 rule. Every other
                            // code uses length/10 + 24 in, which is 72 in for a 480-inch pole.
                            if (LdlgForm.comboBoxSpeciesCode.Text.Contains("95"))
                                lNewElem.SettingDepth = GO95SettingDepth(lNewElem.LengthInInches);
                            else
                                lNewElem.SettingDepth = lNewElem.LengthInInches / 10.0 + 24.0;
                            lNewElem.SetValue("LineOfLead", 0.0);
                        }
                        catch (Exception Ex)
                        {
                            PPLMain.LogException(Ex);
                        }
                    }
                    else if (LdlgForm.CreateMode == PPLNewWoodPoleForm.CreateModes.FromMasterCatalog)
                    {
                        // In catalog mode the pole's values are replaced wholesale from the chosen
                        // element; no setting depth or lead is recomputed here.
                        PPLPole lOrigElem = LdlgForm.Tag as PPLPole;
                        if (lOrigElem != null) 
                        {
                            lNewElem.ShallowFillFromElement(lOrigElem);
                        }
                    }

                    return DialogResult.OK;
                }
            }
            return DialogResult.Cancel;
        }

        /// <summary>
        /// For a pole placed inside a multi-pole structure, moves its Offset until it sits at least
        /// 12 in from every sibling pole, within 13 tries. The first try mirrors the clashing
        /// sibling's offset; later tries use 12 × attempt with alternating sign (+12, −24, +36, −48
        /// …). Each move restarts the scan over siblings, so a new position is checked against all
        /// of them.
        /// </summary>
        public override void PostCreateFromOriginal(PPLMain pParentWindow)
        {
            if (this.Parent == null)
                return;
            if (this.Parent is PPLMultiPoleStructure)
            {
                bool lDone = false;
                double LDeltaIfNeeded = 12.0; //12 inch spread
                int lDirection = 1;
                int lAttemptCount = 0;
                while (!lDone && lAttemptCount < 13)
                {
                    lDone = true;
                    foreach (PPLElement lSibElem in this.Parent.Children)
                    {
                        if (lSibElem != this && lSibElem is PPLPole)
                        {
                            double lothOffset = lSibElem.GetValueDouble("Offset");
                            double lmyOffset = this.GetValueDouble("Offset");
                            if (Math.Abs(lothOffset - lmyOffset) < 12.0)
                            {
                                lDone = false;

                                // Mirroring resolves a clash when the sibling sits away from zero:
                                // a sibling at 24 with this pole at 24 moves this one to −24. Two
                                // poles both at 0 stay clashing and fall through to the +12 try.
                                if (lAttemptCount == 0)
                                {
                                    SetValue("Offset", -lothOffset);
                                }
                                else
                                {
                                    SetValue("Offset", LDeltaIfNeeded * lAttemptCount * lDirection);
                                    lDirection = -lDirection;
                                }

                                // Runs after every move. Inside a multi-pole structure it keeps
                                // Offset and zeroes LeanAmount, along with applying the usual
                                // range limits.
                                ConstrainCoordinates("");
                                lAttemptCount++;
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Converts height above groundline to distance from the butt by adding |SettingDepth|, so
        /// height 0 gives the groundline radius and negative heights reach below ground.
        /// </summary>
        public double RadiusAtHeight(double pHeightAboveGLinInches)
        {
            double lSettingDepth = Math.Abs(this.SettingDepth);
            return RadiusAtDistanceFromButt(lSettingDepth + pHeightAboveGLinInches);
        }

        /// <summary>
        /// Change the user's length value, preserving the tip circumference.
        /// </summary>
        /// <param name="pNewTotalLengthInInches">This value is the total length in inches, including setting depth</param>
        public void ChangeLengthPreserveTaper(double pNewTotalLengthInInches)
        {
            double lOldTotalLengthInInches = LengthInInches;
            // The taper line's radius at the new length becomes the new tip radius, read before
            // LengthInInches changes, so the slope through the lower reference point is kept. With
            // slope 0.004877, going from 480 to 540 in lowers the tip from 3.342 to about 3.049
            // in. Recomputed with the new length, the slope is still about 0.004877.
            double lNewCtop = RadiusAtDistanceFromButt(pNewTotalLengthInInches);
            SetValue("RadiusAtTipInInches", lNewCtop);
            LengthInInches = pNewTotalLengthInInches;
        }

        public virtual bool OnPedestal
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Linear taper between the tip radius at full length and a lower reference radius at a
        /// known distance from the butt, extended beyond both points. Wood and concrete poles take
        /// the reference from GetPoleGroundlineDimensions; other poles use RadiusAtBaseInInches at
        /// the butt itself. With schema defaults (tip 3.342, 6-ft radius 5.332 at 72 in, length
        /// 480) the slope is 1.990/408 ≈ 0.004877, giving a butt radius of about 5.683 in.
        /// </summary>
        public virtual double RadiusAtDistanceFromButt(double pDistanceToButt)
        {
            double lCtop = RadiusAtTipInInches;
            double LEffectiveCFGL = 0.0;
            double lGroundCircumCFromButt = 0.0;

            if (this is PPLWoodPole)
            {
                GetPoleGroundlineDimensions(out LEffectiveCFGL, out lGroundCircumCFromButt);
            }
            else if (this is PPLConcretePole)
            {
                GetPoleGroundlineDimensions(out LEffectiveCFGL, out lGroundCircumCFromButt);
            }
            else
            {
                PPLMain.DebugAssert(this is PPLSteelPole);
                LEffectiveCFGL = GetValueDouble("RadiusAtBaseInInches");
            }

            double lPoleLength = LengthInInches;
            double lSlope = (LEffectiveCFGL - lCtop) / (lPoleLength - lGroundCircumCFromButt);
            double lHeightFromTip = lPoleLength - pDistanceToButt;
            double lRadiusAtHeight = lCtop + lHeightFromTip * lSlope;

            return lRadiusAtHeight;
        }

        /// <summary>
        /// Supplies the taper's lower reference point. "By Specs" turns the 6-ft circumference into
        /// a radius located 72 in from the butt. "Measured" uses the measured groundline radius at
        /// |SettingDepth|. Any other method value triggers a debug failure and keeps the initial
        /// 5.0134 in at 72 in.
        /// </summary>
        public virtual void GetPoleGroundlineDimensions(out double lowerRadius, out double lowerDistFromButt)
        {
            lowerRadius = 5.0134;
            lowerDistFromButt = 6 * 12.0;
            string lMethod = GetValueString("GLCircumMethod");
            switch (lMethod)
            {
                case "By Specs":
                    {
                        double lCircum6ftInInches = GetValueDouble("Circum6ft");
                        lowerRadius = lCircum6ftInInches / (2 * Math.PI);
                        lowerDistFromButt = 6 * 12.0;
                        break;
                    }
                case "Measured":
                    {
                        lowerRadius = GetValueDouble("MeasuredRadiusGL");
                        lowerDistFromButt = Math.Abs(SettingDepth);
                        break;
                    }
                default:
                    {
                        PPLMain.DebugFail("Unexpected value for 'GLCircumMethod'");
                        break;
                    }
            }
        }

        /// <summary>
        /// Environments are children of the structure, so a leg of a multi-pole structure looks in
        /// its parent, and all legs see the same list. Only direct children are searched.
        /// </summary>
        public List<PPLEnvironment> GetEnvironments()
        {
            PPLElement envParent = this;
            if (this.Parent is PPLMultiPoleStructure)
                envParent = this.Parent;

            List<PPLEnvironment> lEnvs = new List<PPLEnvironment>();
            foreach (PPLElement lChild in envParent.Children)
            {
                if (lChild is PPLEnvironment)
                {
                    lEnvs.Add(lChild as PPLEnvironment);
                }
            }
            return lEnvs;
        }
        /// <summary>
        /// Each concrete pole type is expected to supply its own key; reaching this base version
        /// raises a debug failure and returns "Pole".
        /// </summary>
        public override string GetSchemaKey()
        {
            PPLMain.DebugFail("You can not use a PPLPole directly, use derived class");
            return "Pole";
        }

        /// <summary>
        /// Inventory mode always uses the plain pole icon. When several pole versions share a
        /// parent, the active one gets the shielded blue icon. Inactive legs of a multi-pole
        /// structure get the plain icon, and other inactive versions the blue one.
        /// </summary>
        public override int ImageIndex(PPLMain pPPLMain, DISPLAY_NAME_MODE pMode)
        {
            if (pMode == DISPLAY_NAME_MODE.INVENTORY)
                return (int)ICONS.PoleTree;

            if (VersionsCount > 1)
            {
                if (this.ActiveVersion)
                {
                    return (int)ICONS.PoleTreeBlueSheild;
                }
                else if (this.Parent is PPLMultiPoleStructure)
                {
                    return (int)ICONS.PoleTree;
                }
                return (int)ICONS.PoleTreeBlue;
            }
            return (int)ICONS.PoleTree;
        }

        /// <summary>
        /// Raises the attribute to the minimum and sets pChanged only when it was below. Values
        /// already in range leave pChanged untouched, so several checks can accumulate into one
        /// flag.
        /// </summary>
        private void ConstrainValueMin(string pValueName, double pMinValue, ref bool pChanged)
        {
            if (GetValueDouble(pValueName) < pMinValue)
            {
                SetValue(pValueName, pMinValue);
                pChanged = true;
            }
        }

        /// <summary>
        /// Mirror of ConstrainValueMin: lowers the attribute to the maximum and flags the change
        /// only when it was above.
        /// </summary>
        private void ConstrainValueMax(string pValueName, double pMaxValue, ref bool pChanged)
        {
            if (GetValueDouble(pValueName) > pMaxValue)
            {
                SetValue(pValueName, pMaxValue);
                pChanged = true;
            }
        }

        /// <summary>
        /// Offset is hidden in the grid for any pole not placed in a multi-pole structure, matching
        /// ConstrainCoordinates, which forces it to zero there.
        /// </summary>
        public override bool HideGridAttribute(string pAttrName)
        {
            if (pAttrName == "Offset")
            {
                if (Parent is PPLMultiPoleStructure == false)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Clamps attributes to legal ranges, then re-derives attributes linked to the one just
        /// edited (pPrimaryAttribute). Returns whether anything changed. Any exception returns
        /// false, and values already written before the exception stay written.
        /// </summary>
        public override bool ConstrainCoordinates(string pPrimaryAttribute)
        {
            try
            {
                bool lChanged = false;
                // Minimum length of 36 in and minimum depth and tip radius of 1 in. Lean is kept
                // between 0 and 70°, stored in radians, matching the 0–70 tracker range in the
                // schema.
                ConstrainValueMin("LengthInInches", 12.0 * 3.0, ref lChanged);
                ConstrainValueMin("BuryDepthInInches", 1.0, ref lChanged);
                ConstrainValueMin("RadiusAtTipInInches", 1.0, ref lChanged);
                ConstrainValueMin("LeanAmount", 0.00f, ref lChanged);
                ConstrainValueMax("LeanAmount", Deg2Rad(70), ref lChanged);
                // 0.000578704 is 1/1728: one pound per cubic foot expressed in the stored
                // pounds-per-cubic-inch units.
                ConstrainValueMin("Density", 0.000578704, ref lChanged);
                if (!(this is PPLSteelPole) && !(this is PPLSegmentedPole)) //Steel pole is exempt because it's edit groupbox doesn't use the effective and GL circumference values
                {
                    ConstrainValueMin("Circum6ft", 1.0, ref lChanged);
                    ConstrainValueMin("MeasuredRadiusGL", 1.0, ref lChanged);
                    ConstrainValueMin("EffectiveRadiusGL", 1.0, ref lChanged);
                }
                // Offset applies only inside a multi-pole structure and lean only outside one, so
                // whichever does not apply is forced to zero and flagged as a change.
                if (this.Parent is PPLMultiPoleStructure == false)
                {
                    if (GetValueDouble("Offset") != 0.0)
                    {
                        SetValue("Offset", 0.0);
                        lChanged = true;
                    }
                }
                else
                {
                    if (GetValueDouble("LeanAmount") != 0.0)
                    {
                        SetValue("LeanAmount", 0.0);
                        lChanged = true;
                    }
                }

                // A tip wider than the groundline would reverse the taper. The groundline method
                // is switched to Measured with a radius 0.00001 in above the tip, so the tip stays
                // the narrower end.
                if (pPrimaryAttribute == "RadiusAtTipInInches")
                {
                    double lNewTip = GetValueDouble("RadiusAtTipInInches");
                    if (RadiusAtDistanceFromButt(Math.Abs(GetValueDouble("BuryDepthInInches"))) < lNewTip)
                    {
                        SetValue("GLCircumMethod", "Measured");
                        SetValue("MeasuredRadiusGL", lNewTip + 0.00001);
                        lChanged = true;
                    }
                }
                else if (pPrimaryAttribute == "EffectiveRadiusGL" && this is PPLWoodPole)
                {
                    double lMaxValidEffRadius = RadiusAtHeight(0);

                    ConstrainValueMax(pPrimaryAttribute, lMaxValidEffRadius, ref lChanged);

                    double lMaxValidEffRadiusInInches = GetValueDouble(pPrimaryAttribute);
                    double lSurfaceAreaPercentage = Math.Pow(lMaxValidEffRadiusInInches / lMaxValidEffRadius, 3.0);
                    SetValue("StrengthRemainingGL", lSurfaceAreaPercentage);
                    lChanged = true;
                }
                else if (pPrimaryAttribute == "StrengthRemainingGL")
                {
                    ConstrainValueMin("StrengthRemainingGL", 0, ref lChanged);
                    ConstrainValueMax("StrengthRemainingGL", 1, ref lChanged);

                    double lPercentage = GetValueDouble(pPrimaryAttribute);

                    double lRadius = RadiusAtHeight(0.0) * Math.Pow(lPercentage, 1.0 / 3.0);

                    SetValue("EffectiveRadiusGL", lRadius);
                    lChanged = true;
                }
                else if (pPrimaryAttribute == "GLCircumMethod")
                {
                    double lPercentage = GetValueDouble("StrengthRemainingGL");
                    double lRadius = RadiusAtHeight(0.0) * Math.Pow(lPercentage, 1.0 / 3.0);

                    SetValue("EffectiveRadiusGL", lRadius);
                }
                else if (pPrimaryAttribute == "MeasuredRadiusGL" && GetValueString("GLCircumMethod") == "Measured")
                {
                    double lPercentage = GetValueDouble("StrengthRemainingGL");
                    double lRadius = RadiusAtHeight(0.0) * Math.Pow(lPercentage, 1.0 / 3.0);

                    SetValue("EffectiveRadiusGL", lRadius);

                    double lNewTip = GetValueDouble("RadiusAtTipInInches");
                    double lNewGL = RadiusAtDistanceFromButt(Math.Abs(GetValueDouble("BuryDepthInInches")));
                    if (lNewGL < lNewTip)
                    {
                        SetValue("RadiusAtTipInInches", lNewGL - 0.00001);
                        lChanged = true;
                    }
                }

                return lChanged;
            }
            catch
            {
                return false;
            }
        }

        #region Schema

        /// <summary>
        /// Build the base pole schema and add it to the model
        /// </summary>
        public static void BuildBasePoleSchema(PPLGridModel pModel, string pSchemaKey)
        {
            // Defaults describe a 40-ft pole with a 33.5-in circumference at 6 ft and a 21-in tip.
            // Several attribute defaults below are computed from these three numbers.
            double lDefaultPoleLengthInInches = 480.0;
            double lDefaultPoleGLCircumInInches = 33.5;
            double lDefaultPoleTipCircumInInches = 21.0;

            double lDefaultPoleEffectiveDiameterInInches =
                (lDefaultPoleGLCircumInInches - lDefaultPoleTipCircumInInches) //bottom minus top
                / (   //divided by
                    (2.0 * Math.PI)
                    *
                    (lDefaultPoleLengthInInches - 72.0) //length minus the 6 foot point
                  );
            PPLGridModel.Object lSchemaObject = new PPLGridModel.Object();
            PPLGridModel.Attribute lAttribute = null;

            lSchemaObject.cObjectName = pSchemaKey;
            lSchemaObject.cLabelColor = System.Drawing.Color.Tan;

            // Pole Number
            lAttribute = lSchemaObject.AddAttrDef("Pole Number", "Pole identification", PPLGridModel.Attribute.ATTR_TYPE.STRING, 10);
            lAttribute.cDefaultValue = "Unset";
            // Attributes with IncludeWhenSubstituting false are shown read-only by
            // ModifyAttributeDisplay while cSubstituteMode is on.
            lAttribute.IncludeWhenSubstituting = false;

            // Owner
            lAttribute = lSchemaObject.AddAttrDef("Owner", "Owner", PPLGridModel.Attribute.ATTR_TYPE.STRING, 10);
            lAttribute.cDefaultValue = "Pole";
            lAttribute.IncludeWhenSubstituting = false;

            //Structure Type
            lAttribute = lSchemaObject.AddAttrDef("Structure Type", "Pole structure type specification", PPLGridModel.Attribute.ATTR_TYPE.ENUMERATED, 10);
            // Auto lets the StructureType property classify the pole from its span angles and
            // guys; the other values are returned with little or no inspection.
            lAttribute.AddEnumValue("Auto", "Automatically determine the structure type from attached equipment");
            lAttribute.AddEnumValue("Tangent", "Pole with all wires running in line with each other");
            lAttribute.AddEnumValue("Angle", "Pole with at least one wire that is at an angle relative to the others");
            lAttribute.AddEnumValue("Deadend", "Pole with wires ending at the pole");
            lAttribute.AddEnumValue("Junction", "Pole with wires crossing at or near the pole");
            lAttribute.cDefaultValue = "Auto";
            lAttribute.IncludeWhenSubstituting = false;

            // Pole Class
            lAttribute = lSchemaObject.AddAttrDef("Class", "Pole class specification", PPLGridModel.Attribute.ATTR_TYPE.STRING, 10);
            lAttribute.cDefaultValue = "4";
            lAttribute.DisplayedName = "Pole Class";
            lAttribute.ReadOnly = true;

            // Length
            lAttribute = lSchemaObject.AddAttrDef("LengthInInches", "Pole length in inches", PPLGridModel.Attribute.ATTR_TYPE.TRACKERZ, 10);
            lAttribute.cPhotoMeasureTaskType = PPLGridModel.Attribute.PHOTO_MEASURE_TASK_TYPE.HEIGHT_ABOVE_GROUND;
            lAttribute.cTrackerRangeMin = 1;
            lAttribute.cTrackerRangeMax = 100.0;
            lAttribute.cTrackingRate = 1.0;
            lAttribute.cDefaultValue = lDefaultPoleLengthInInches.ToString();
            lAttribute.DisplayedName = "Pole Length (ft)";
            lAttribute.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_FEET_or_METERS;
            lAttribute.cFormat = "0.00";
            lAttribute.ReadOnly = true;

            // Species
            lAttribute = lSchemaObject.AddAttrDef("Species", "Wood species of the pole", PPLGridModel.Attribute.ATTR_TYPE.STRING, 10);
            lAttribute.cDefaultValue = "SOUTHERN PINE";
            lAttribute.ReadOnly = true;

            // Species Code
            lAttribute = lSchemaObject.AddAttrDef("Species Code", "Code Standard", PPLGridModel.Attribute.ATTR_TYPE.STRING, 10);
            lAttribute.cDefaultValue = "NESC Standard";
            lAttribute.ReadOnly = true;
            lAttribute.DisplayedName = "Code";

            // Bury Depth
            lAttribute = lSchemaObject.AddAttrDef("BuryDepthInInches", "Bury depth in inches", PPLGridModel.Attribute.ATTR_TYPE.SETTING_DEPTH, 10);
            lAttribute.cPhotoMeasureTaskType = PPLGridModel.Attribute.PHOTO_MEASURE_TASK_TYPE.SET_BURY_DEPTH;
            // The default depth is 480/10 + 24 = 72 in, the same distance as the 6-ft reference
            // point. By default the groundline radius therefore equals the 6-ft radius, 5.332 in.
            lAttribute.cDefaultValue = (lDefaultPoleLengthInInches / 10.0 + 24.0).ToString();
            lAttribute.DisplayedName = "Setting Depth (ft)";
            lAttribute.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_FEET_or_METERS;
            lAttribute.cFormat = "0.00";
            lAttribute.IncludeWhenSubstituting = false;

            //Line Of Lead
            lAttribute = lSchemaObject.AddAttrDef("LineOfLead", "The overall line of lead of the entire pole assembly", PPLGridModel.Attribute.ATTR_TYPE.TRACKERA, 10);
            lAttribute.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_RADIANS_display_as_DEGREES;
            lAttribute.DisplayedName = "Line of Lead (°)";
            lAttribute.cTrackingRate = 1.0;
            lAttribute.cDefaultValue = "0";
            lAttribute.cFormat = "0.00";
            lAttribute.IncludeWhenSubstituting = false;

            //Lean Direction
            lAttribute = lSchemaObject.AddAttrDef("LeanDirection", "Pole lean direction (angle)", PPLGridModel.Attribute.ATTR_TYPE.TRACKERA, 10);
            lAttribute.cTrackingRate = 1.0;
            lAttribute.DisplayedName = "Lean Direction (°)";
            lAttribute.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_RADIANS_display_as_DEGREES;
            lAttribute.cFormat = "0.00";
            lAttribute.IncludeWhenSubstituting = false;

            //Lean Amount
            lAttribute = lSchemaObject.AddAttrDef("LeanAmount", "Pole amount amount (angle)", PPLGridModel.Attribute.ATTR_TYPE.TRACKERX, 10);
            // A tracker range of 0 to 70 matches the 70° maximum applied in ConstrainCoordinates.
            lAttribute.cTrackerRangeMin = 0;
            lAttribute.cTrackerRangeMax = 70.0;
            lAttribute.cTrackingRate = 0.5;
            lAttribute.DisplayedName = "Lean Amount (°)";
            lAttribute.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_RADIANS_display_as_DEGREES;
            lAttribute.cFormat = "0.00";
            lAttribute.IncludeWhenSubstituting = false;

            string lGroupName_NESC = "Circumference";

            // Radius At Tip Stored as Radius - Displayed as Circumference
            lAttribute = lSchemaObject.AddAttrDef("RadiusAtTipInInches", "", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            lAttribute.cTrackerRangeMin = 3.0;
            lAttribute.cTrackerRangeMax = 20.0;
            lAttribute.cTrackingRate = 0.125;
            lAttribute.cFormat = "0.00";
            lAttribute.DisplayedName = "Tip Circum (in)";
            // Stored as a radius but shown as a circumference: 21/(2π) ≈ 3.342 in is stored and
            // displayed as 21.00.
            lAttribute.cDefaultValue = (lDefaultPoleTipCircumInInches / (2 * Math.PI)).ToString();
            lAttribute.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_RADIUS_IN_INCHES_display_as_CIRCUMFERENCE_IN_INCHES_or_CENTIMETERS;
            lAttribute.cGroup = lGroupName_NESC;

            // Groundline Cir Method
            lAttribute = lSchemaObject.AddAttrDef("GLCircumMethod", "Groundline method.", PPLGridModel.Attribute.ATTR_TYPE.ENUMERATED, 10);
            lAttribute.DisplayedName = "GL Circum Method";
            lAttribute.cDefaultValue = "By Specs";
            lAttribute.AddEnumValue("By Specs");
            lAttribute.AddEnumValue("Measured");
            lAttribute.cGroup = lGroupName_NESC;

            // Circum At Six Foot
            lAttribute = lSchemaObject.AddAttrDef("Circum6ft", "The pole circumference at the 6 foot point", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            lAttribute.cDefaultValue = lDefaultPoleGLCircumInInches.ToString();
            lAttribute.DisplayedName = "6ft Circum (in)";
            lAttribute.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;
            lAttribute.cFormat = "0.00";
            lAttribute.ReadOnly = true;
            lAttribute.cVisible = false;
            lAttribute.cGroup = lGroupName_NESC;

            // Measured GL circumference
            lAttribute = lSchemaObject.AddAttrDef("MeasuredRadiusGL", "Measured radius at the groundline", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            lAttribute.DisplayedName = "GL Circum (in)";
            lAttribute.cDefaultValue = (lDefaultPoleGLCircumInInches / (2 * Math.PI)).ToString();
            lAttribute.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_RADIUS_IN_INCHES_display_as_CIRCUMFERENCE_IN_INCHES_or_CENTIMETERS;
            lAttribute.cPhotoMeasureTaskType = PPLGridModel.Attribute.PHOTO_MEASURE_TASK_TYPE.CIRCUMFERENCE;
            lAttribute.cFormat = "0.00";
            lAttribute.cGroup = lGroupName_NESC;

            // Apply Effective Groundline Reduction
            lAttribute = lSchemaObject.AddAttrDef("ApplyEffectiveRadiusGL", "Apply Effective radius at the groundline", PPLGridModel.Attribute.ATTR_TYPE.BOOLEAN, 10);
            lAttribute.DisplayedName = "Apply Eff. GL Reduction";
            lAttribute.cDefaultValue = "No";
            lAttribute.cGroup = lGroupName_NESC;

            // Effective Radius At GroundLine
            lAttribute = lSchemaObject.AddAttrDef("EffectiveRadiusGL", "Effective radius at the groundline", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            lAttribute.DisplayedName = "Eff. GL Circ (in)";
            lAttribute.cDefaultValue = (lDefaultPoleGLCircumInInches / (2 * Math.PI)).ToString();
            lAttribute.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_RADIUS_IN_INCHES_display_as_CIRCUMFERENCE_IN_INCHES_or_CENTIMETERS;
            lAttribute.cFormat = "0.00";
            lAttribute.cGroup = lGroupName_NESC;

            // Effective Surface Area At GroundLine
            lAttribute = lSchemaObject.AddAttrDef("StrengthRemainingGL", "% remaining strength at the groundline", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            lAttribute.DisplayedName = "GL Remaining Strength (%)";
            lAttribute.cDefaultValue = "1";
            lAttribute.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_PERCENT_0_TO_1_display_as_PERCENT_0_TO_100;
            lAttribute.cFormat = "0.00";
            lAttribute.cGroup = lGroupName_NESC;

            // Overturning
            string lGroupName_ASTM = "Overturn";

            // Soil Class
            lAttribute = lSchemaObject.AddAttrDef("SoilClass", "The class of soil at the site of the anchor", PPLGridModel.Attribute.ATTR_TYPE.ENUMERATED, 50);
            lAttribute.DisplayedName = "Soil Class";
            lAttribute.AddEnumValue("Class 0", "Sound hard rock, bedrock, unweathered");
            lAttribute.AddEnumValue("Class 1", "Very dense and/or cemented sands, coarse gravel and cobbles");
            lAttribute.AddEnumValue("Class 2", "Dense fine sand, very hard silts and clays (may be preloaded)");
            lAttribute.AddEnumValue("Class 3", "Dense sands and gravel, hard silts and clays");
            lAttribute.AddEnumValue("Class 4", "Medium dense sandy gravel, very stiff to hard silts and clays");
            lAttribute.AddEnumValue("Class 5", "Medium dense coarse sand and sandy gravels, stiff to very stiff silts and clays");
            lAttribute.AddEnumValue("Class 6", "Loose to medium dense fine to coarse sand, firm to stiff clays and silts");
            lAttribute.AddEnumValue("Class 7", "Loose fine sand, alluvium, loess clays, soft-firm clays, varied clays, fill");
            lAttribute.AddEnumValue("Class 8", "Peat, organic silts, inundated silts, fly ash, very loose sands, very soft to soft clays");
            lAttribute.AddEnumValue("Unset", "Unset");
            lAttribute.cDefaultValue = "Unset";
            lAttribute.cGroup = lGroupName_ASTM;

            // Calculated
            lAttribute = lSchemaObject.AddAttrDef("OverturnMoment", "Overturn Moment", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 50);
            lAttribute.DisplayedName = "Overturn Moment (ft-lbs)";
            lAttribute.cDefaultValue = "0";
            lAttribute.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_FTLBS_display_as_FTLBS_or_NEWTONMETERS;
            lAttribute.cFormat = "0.#";
            lAttribute.cGroup = lGroupName_ASTM;


            string lGroupName_PC = "Phys. Consts";

            // Shown as a characteristic bending strength when the AS/NZS 7000 code applies; see
            // ModifyAttributeName.
            lAttribute = lSchemaObject.AddAttrDef("Modulus of Rupture", "Modulus of rupture for the given species", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 50);
            lAttribute.cDefaultValue = "8000";
            lAttribute.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_PSI_display_as_PSI_or_KILOPASCAL;
            lAttribute.DisplayedName = "Modulus of Rupture (psi)";
            lAttribute.cFormat = "0.0";
            lAttribute.cGroup = lGroupName_PC;

            // Read through the ModulusOfElasticity property, which BuildWorkingGuys copies into
            // each guy record.
            lAttribute = lSchemaObject.AddAttrDef("Modulus of Elasticity", "Modulus of elasticty for the material", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 50);
            lAttribute.cDefaultValue = "1600000";
            lAttribute.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_PSI_display_as_PSI_or_KILOPASCAL;
            lAttribute.DisplayedName = "Modulus of Elasticity (psi)";
            lAttribute.cFormat = "0.00###E+0";
            lAttribute.cGroup = lGroupName_PC;

            // Poisson's ratio, unsigned, with a default of 0.3; it joins the physical constants
            // group.
            lAttribute = lSchemaObject.AddAttrDef("PoissonsRatio", "Poisson's Ratio", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            lAttribute.DisplayedName = "Poisson's Ratio";
            lAttribute.cDefaultValue = "0.3";
            lAttribute.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.NATIVE;
            lAttribute.cFormat = "0.0####";
            lAttribute.cUnsigned = true;
            lAttribute.cGroup = lGroupName_PC;

            // Display of this attribute is first offered to WindDragCoefficientAttrMod in
            // ModifyAttributeDisplay.
            lAttribute = lSchemaObject.AddAttrDef("WindDragCoef", "Wind Drag Coefficient", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 50);
            lAttribute.cDefaultValue = "0";
            lAttribute.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.NATIVE;
            lAttribute.DisplayedName = "Wind Drag Coef.";
            lAttribute.cUnsigned = true;
            lAttribute.cFormat = "0.0###";
            lAttribute.cGroup = lGroupName_PC;

            lAttribute = lSchemaObject.AddAttrDef("ThermalCoefficient", "ThermalCoefficient", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            lAttribute.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_THERMAL_COEFFICIENT;
            lAttribute.cDefaultValue = "0.0000027";
            lAttribute.cFormat = "0.00###E+0";
            lAttribute.DisplayedName = "Thermal Coef ((in/in)/°f)";
            lAttribute.cUnsigned = true;
            lAttribute.cGroup = lGroupName_PC;

            string lGroupAltName_AS = "AS/NZS 7000";

            //Density
            lAttribute = lSchemaObject.AddAttrDef("Density", "Density for the given species in lbs per cubic inch", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 50);
            lAttribute.cDefaultValue = (60.0 / 1728.0).ToString();
            lAttribute.DisplayedName = "Density (lb/ft^3)";
            lAttribute.cFormat = "0.00###E+0";
            lAttribute.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_POUNDS_PER_CUBIC_INCH_display_as_POUNDS_PER_CUBIC_FOOT_or_KILOGRAMS_PER_CUBIC_METER;
            lAttribute.cGroup = lGroupName_PC;
            lAttribute.cGroupAlt = lGroupAltName_AS;

            //Characteristic_Shear_Strength
            lAttribute = lSchemaObject.AddAttrDef("Characteristic Shear Strength", "Characteristic Shear Strength", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 50);
            lAttribute.cDefaultValue = "450"; //min per AS/NZS 7000:2010 Design of Power Line Support Structures
            lAttribute.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_PSI_display_as_PSI_or_KILOPASCAL;
            lAttribute.DisplayedName = "Char Shear Str (psi)";
            lAttribute.cFormat = "0.0###";
            lAttribute.cGroup = lGroupAltName_AS;

            //Characteristic_Compression_Strength
            lAttribute = lSchemaObject.AddAttrDef("Characteristic Compression Strength", "Characteristic Compression Strength", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 50);
            lAttribute.cDefaultValue = "3500"; //min per AS/NZS 7000:2010 Design of Power Line Support Structures
            lAttribute.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_PSI_display_as_PSI_or_KILOPASCAL;
            lAttribute.DisplayedName = "Char Compression Str (psi)";
            lAttribute.cFormat = "0.0###";
            lAttribute.cGroup = lGroupAltName_AS;

            //Effective_Length
            lAttribute = lSchemaObject.AddAttrDef("Effective Length", "Effective Length", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 50);
            lAttribute.cDefaultValue = "-1";
            lAttribute.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_FEET_or_METERS;
            lAttribute.DisplayedName = "Effective Length (ft)";
            lAttribute.cFormat = "0.0#";
            lAttribute.cGroup = lGroupAltName_AS;

            //Material Constant
            lAttribute = lSchemaObject.AddAttrDef("Material Constant", "Material Constant", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            lAttribute.cDefaultValue = "1.24";
            lAttribute.cUnsigned = true;
            lAttribute.cFormat = "0.0###";
            lAttribute.cGroup = lGroupAltName_AS;

            // Manufactured length, set together with LengthInInches when a pole is created from
            // attribute values.
            lAttribute = lSchemaObject.AddAttrDef("PoleMfgLength", "Pole manufactured length in inches", PPLGridModel.Attribute.ATTR_TYPE.TRACKERZ, 10);
            lAttribute.cDefaultValue = lDefaultPoleLengthInInches.ToString();
            lAttribute.DisplayedName = "Pole Mfg Length (ft)";
            lAttribute.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_FEET_or_METERS;
            lAttribute.cFormat = "0.00";
            lAttribute.ReadOnly = true;
            lAttribute.cGroup = lGroupName_PC;

            // Table designation copied from the new-pole form and kept read-only.
            lAttribute = lSchemaObject.AddAttrDef("Table No", "Table Designation", PPLGridModel.Attribute.ATTR_TYPE.STRING, 10);
            lAttribute.cDefaultValue = "ANSI8";
            lAttribute.ReadOnly = true;
            lAttribute.cGroup = lGroupName_PC;

            string lGroupName_MultiPole = "Multi Pole";

            // Stored in inches and shown in feet, with a range of ±200 ft and a step of 3 in. It
            // stays meaningful only inside a multi-pole structure, where PostCreateFromOriginal
            // spreads legs 12 in apart.
            lAttribute = lSchemaObject.AddAttrDef("Offset", "Pole offset in feet", PPLGridModel.Attribute.ATTR_TYPE.TRACKERX, 10);
            lAttribute.cTrackerRangeMin = -200.0;
            lAttribute.cTrackerRangeMax = 200.0;
            lAttribute.cTrackingRate = 3.0 / 12.0;
            lAttribute.DisplayedName = "Offset (ft)";
            lAttribute.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_FEET_or_METERS;
            lAttribute.cFormat = "0.00";
            lAttribute.IncludeWhenSubstituting = false;
            lAttribute.cGroup = lGroupName_MultiPole;
            // When multi-pole structures are globally disallowed, Offset is hidden regardless of
            // where the pole sits.
            if (!PPLMain.gAllowMultiPoleStructures)
            {
                lAttribute.cVisible = false;
            }

            string lGroupName_UserData = "User Data";
            // Eight free-text user fields, all defaulting to "Unset" and left out of substitution.
            lAttribute = lSchemaObject.AddAttrDef("Aux Data 1", "", PPLGridModel.Attribute.ATTR_TYPE.STRING, 10);
            lAttribute.cDefaultValue = "Unset";
            lAttribute.cGroup = lGroupName_UserData;
            lAttribute.IncludeWhenSubstituting = false;

            lAttribute = lSchemaObject.AddAttrDef("Aux Data 2", "", PPLGridModel.Attribute.ATTR_TYPE.STRING, 10);
            lAttribute.cDefaultValue = "Unset";
            lAttribute.cGroup = lGroupName_UserData;
            lAttribute.IncludeWhenSubstituting = false;

            lAttribute = lSchemaObject.AddAttrDef("Aux Data 3", "", PPLGridModel.Attribute.ATTR_TYPE.STRING, 10);
            lAttribute.cDefaultValue = "Unset";
            lAttribute.cGroup = lGroupName_UserData;
            lAttribute.IncludeWhenSubstituting = false;

            lAttribute = lSchemaObject.AddAttrDef("Aux Data 4", "", PPLGridModel.Attribute.ATTR_TYPE.STRING, 10);
            lAttribute.cDefaultValue = "Unset";
            lAttribute.cGroup = lGroupName_UserData;
            lAttribute.IncludeWhenSubstituting = false;

            lAttribute = lSchemaObject.AddAttrDef("Aux Data 5", "", PPLGridModel.Attribute.ATTR_TYPE.STRING, 10);
            lAttribute.cDefaultValue = "Unset";
            lAttribute.cGroup = lGroupName_UserData;
            lAttribute.IncludeWhenSubstituting = false;

            lAttribute = lSchemaObject.AddAttrDef("Aux Data 6", "", PPLGridModel.Attribute.ATTR_TYPE.STRING, 10);
            lAttribute.cDefaultValue = "Unset";
            lAttribute.cGroup = lGroupName_UserData;
            lAttribute.IncludeWhenSubstituting = false;

            lAttribute = lSchemaObject.AddAttrDef("Aux Data 7", "", PPLGridModel.Attribute.ATTR_TYPE.STRING, 10);
            lAttribute.cDefaultValue = "Unset";
            lAttribute.cGroup = lGroupName_UserData;
            lAttribute.IncludeWhenSubstituting = false;

            lAttribute = lSchemaObject.AddAttrDef("Aux Data 8", "", PPLGridModel.Attribute.ATTR_TYPE.STRING, 10);
            lAttribute.cDefaultValue = "Unset";
            lAttribute.cGroup = lGroupName_UserData;
            lAttribute.IncludeWhenSubstituting = false;

            // The finished object is registered under the caller's pSchemaKey, so the same
            // attribute set can be built under different schema names.
            pModel.cObjects.Add(pSchemaKey, lSchemaObject);
        }

        /// <summary>
        /// CoordinateA is the line of lead; both accessors go straight to the LineOfLead attribute.
        /// </summary>
        public override double CoordinateA
        {
            get { return GetValueDouble("LineOfLead"); }
            set { SetValue("LineOfLead", value); }
        }

        /// <summary>
        /// Inventory mode gives "PoleNum:" plus the pole number. Otherwise the name is the species
        /// in title case, the length converted to feet or meters and rounded (one decimal in
        /// metric), and the class. The defaults give something like "Southern Pine 40-4".
        /// </summary>
        public override string SynthDisplayedName(DISPLAY_NAME_MODE pMode)
        {
            if (pMode == DISPLAY_NAME_MODE.INVENTORY)
                return "PoleNum:" + GetValueString("Pole Number");

            int lCountDecimals = 0;
            if (PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC)
                lCountDecimals = 1;
            string lSynthName = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(
                GetValueString("Species").ToLower()) + " " +
                Math.Round(ReportingUnitsConversion.InchesAsFeetOrMeters(
                LengthInInches), lCountDecimals).ToString() +
                "-" + GetValueString("Class");
            return lSynthName;
        }

        /// <summary>
        /// Resets every lazily computed value to its not-computed marker, then lets the base clear
        /// its own. GetPoleLoadInfo reaches this for the whole tree through ResetAppliedTension.
        /// </summary>
        public override void ClearCachedValues()
        {
            cAS7000checked = false;

            cRadiusGL = double.NaN;
            cRadiusTip = double.NaN;
            cPoleLengthAboveGroundline = double.NaN;
            cOverturnMoment = double.NaN;

            base.ClearCachedValues();
        }


        private bool cAS7000checked = false;
        private bool cAS7000 = false;
        /// <summary>
        /// True when this wood pole, or any wood leg of this multi-pole structure, has the AS/NZS
        /// 7000 species code, or when any environment from GetEnvironments uses that method. The
        /// stored answer is returned directly only while cAS7000checked is set, and
        /// ClearCachedValues clears that flag.
        /// </summary>
        public bool AS7000
        {
            get
            {
                if (cAS7000checked)
                    return cAS7000;

                if (this is PPLMultiPoleStructure)
                {
                    foreach (PPLElement lChild in this.Children)
                    {
                        if (lChild is PPLWoodPole)
                        {
                            if (lChild.GetValueString("Species Code") == "AS/NZS 7000")
                            {
                                cAS7000 = true;
                                return cAS7000;
                            }
                        }
                    }
                }
                else if (this is PPLWoodPole)
                {
                    if (GetValueString("Species Code") == "AS/NZS 7000")
                    {
                        cAS7000 = true;
                        return cAS7000;
                    }
                }

                List<PPLEnvironment> LEnvs = GetEnvironments();
                foreach (PPLEnvironment lEnv in LEnvs)
                {
                    string LENVMethod = lEnv.GetValueString("Method");
                    if (LENVMethod == "AS/NZS 7000")
                    {
                        cAS7000 = true;
                        return cAS7000;
                    }
                }
                cAS7000 = false;
                return cAS7000;
            }
        }

        /// <summary>
        /// Buckling stress from slenderness: (Material Constant × 1.15 × height / (2 × radius at
        /// half height))², divided into 200. Height is the length above ground unless Effective
        /// Length exceeds 1 in. Example: 408 in, 4.5-in radius at mid-height and constant 1.24 give
        /// 1.15 × 408/9 ≈ 52.1, × 1.24 ≈ 64.6, squared ≈ 4179, so about 0.048.
        /// </summary>
        public double AS7000_StabilityFactor()
        {
            double lCircumferenceGL = GroundLineCircumference;
            double lRadiusGL = lCircumferenceGL / Math.PI;
            double lHeight = GetValueDouble("LengthInInches") - SettingDepth;
            // Effective Length defaults to −1, so the full height above ground applies until a
            // user enters a positive length.
            double lOverideLengthInInches = GetValueDouble("Effective Length");
            if (lOverideLengthInInches > 1.0)
            {
                lHeight = lOverideLengthInInches;
            }
            double lRadiusOfHalfHeight = RadiusAtHeight(lHeight / 2);
            double lShellAreaOfPole = lRadiusOfHalfHeight * 2;
            double lAreaInchesSquared = Math.Pow(lRadiusGL, 2) / 4;
            double lMaterialBucklingConstant = GetValueDouble("Material Constant");
            double lEffectiveLengthFromA48NZS_CL1000_4_7_4_5 = 1.15 * (lHeight / lShellAreaOfPole);
            double lBucklingCompressionPercent = Math.Pow(lMaterialBucklingConstant * lEffectiveLengthFromA48NZS_CL1000_4_7_4_5, 2);
            double lBucklingCompressionStress = 200.0 / lBucklingCompressionPercent;
            return lBucklingCompressionStress;
        }

        /// <summary>
        /// Only Modulus of Rupture is renamed, to a characteristic bending strength in psi or kPa
        /// according to the unit convention, when AS/NZS 7000 applies or the species code contains
        /// "7000".
        /// </summary>
        public override string ModifyAttributeName(PPLGridModel.Attribute pAttribute)
        {
            if (pAttribute.cAttrName == "Modulus of Rupture")
            {
                if (AS7000 || GetValueString("Species Code").Contains("7000"))
                {
                    if (PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.ENGLISH)
                        return "Char Bending Str (psi)";
                    else
                        return "Char Bending Str (kPa)";
                }
            }
            return pAttribute.DisplayedName;
        }
        /// <summary>
        /// Returns a display override for one attribute, or null for the default. Wind drag
        /// handling is tried first, then the AS/NZS 7000 group, then per-attribute cases, and
        /// finally a read-only fallback for attributes excluded from substitution. Some cases write
        /// attribute values while being displayed, so the call changes data.
        /// </summary>
        public override AttributeDisplayModification ModifyAttributeDisplay(PPLGridModel.Attribute pAttribute)
        {
            AttributeDisplayModification lModification_WindDragCoef = WindDragCoefficientAttrMod(pAttribute);
            if (lModification_WindDragCoef != null)
                return lModification_WindDragCoef;

            if (pAttribute.cGroup == "AS/NZS 7000")
            {
                if (!AS7000)
                {
                    return AttrModNA();
                }
                // Inside the AS/NZS 7000 group, a zero or negative Effective Length reads "Full
                // Length"; all other group members display normally once the code applies.
                if (pAttribute.cAttrName == "Effective Length")
                {
                    if (GetValueDouble(pAttribute.cAttrName) <= 0)
                    {
                        return new AttributeDisplayModification() { cDisplayedValue = "Full Length" };
                    }
                }
            }

            switch (pAttribute.cAttrName)
            {
                case "Offset":
                    {
                        if (!(Parent is PPLMultiPoleStructure))
                        {
                            return AttrModNA();
                        }
                        if (cSubstituteMode && !pAttribute.IncludeWhenSubstituting)
                        {
                            return AttrModRO();
                        }
                        break;
                    }
                // BucklingConstant shows "Auto" at 0.1 or below and "Compression Only" above 4.
                // This case returns directly, so it never reaches the substitute-mode read-only
                // fallback.
                case "BucklingConstant":
                    {
                        double lBucklingValue = GetValueDouble(pAttribute.cAttrName);
                        if (lBucklingValue <= 0.1)
                            return new AttributeDisplayModification() { cDisplayedValue = "Auto" };
                        else if (lBucklingValue > 4.0)
                            return new AttributeDisplayModification() { cDisplayedValue = "Compression Only" };
                        return null;
                    }
                // Lean does not apply to legs of a multi-pole structure, matching
                // ConstrainCoordinates, which zeroes it there.
                case "LeanAmount":
                case "LeanDirection":
                    {
                        if (Parent is PPLMultiPoleStructure)
                        {
                            return AttrModNA();
                        }
                        if (cSubstituteMode && !pAttribute.IncludeWhenSubstituting)
                        {
                            return AttrModRO();
                        }
                        break;
                    }
                case "MeasuredRadiusGL":
                    {
                        // While the method is not Measured, the measured field mirrors the tapered
                        // groundline radius rounded to 4 places, writing it back when different.
                        // It is shown read-only as a circumference, 2π × radius (converted to
                        // centimeters under metric). For example, 5.3317 in shows as 33.50.
                        if (GetValueString("GLCircumMethod") != "Measured")
                        {
                            AttributeDisplayModification lMod = new AttributeDisplayModification();

                            double lRadiusAtGroundInInches = System.Math.Round(RadiusAtHeight(0.0), 4);
                            if (lRadiusAtGroundInInches != GetValueDouble("MeasuredRadiusGL"))
                            {
                                SetValue("MeasuredRadiusGL", lRadiusAtGroundInInches);
                            }

                            double lCircumferenceAtGroundInInches = lRadiusAtGroundInInches;
                            if (PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC)
                                lCircumferenceAtGroundInInches = PPLGridModel.Attribute.InchesToCentimeters(lRadiusAtGroundInInches);

                            lMod.cDisplayedValue = ((2.0 * Math.PI) * lCircumferenceAtGroundInInches).ToString(pAttribute.cFormat);
                            lMod.cReadOnly = AttributeDisplayModification.OVERRIDE.TRUE;
                            return lMod;
                        }
                        else if (cSubstituteMode && !pAttribute.IncludeWhenSubstituting)
                        {
                            return AttrModRO();
                        }
                        break;
                    }
                case "EffectiveRadiusGL":
                case "StrengthRemainingGL":
                    {
                        // Without the effective reduction, the measured radius is copied into the
                        // effective radius and ConstrainCoordinates runs with StrengthRemainingGL
                        // as the edited attribute; both attributes then read not applicable.
                        if (!GetValueBoolean("ApplyEffectiveRadiusGL"))
                        {
                            double lTemp = GetValueDouble("MeasuredRadiusGL");
                            if (lTemp != GetValueDouble("EffectiveRadiusGL"))
                            {
                                SetValue("EffectiveRadiusGL", lTemp);
                                ConstrainCoordinates("StrengthRemainingGL");
                            }
                            return AttrModNA();
                        }
                        else if (cSubstituteMode && !pAttribute.IncludeWhenSubstituting)
                        {
                            return AttrModRO();
                        }
                        break;
                    }
                case "OverturnMoment":
                    {
                        // Non-positive overturn moments read "Auto" when SoilClass starts with
                        // "Class" and "Unset" otherwise, matching when OverturnMoment can compute
                        // one.
                        if (GetValueDouble(pAttribute.cAttrName) <= 0)
                        {
                            AttributeDisplayModification lMod = new AttributeDisplayModification();
                            if ((GetValueString("SoilClass")).StartsWith("Class"))
                                lMod.cDisplayedValue = "Auto";
                            else
                                lMod.cDisplayedValue = "Unset";
                            return lMod;
                        }
                        break;
                    }
                // Wood poles hide each capacity table unless its Use… flag is set; other pole
                // types fall through to the general handling.
                case "MomentCapacityTable":
                    {
                        if (this is PPLWoodPole)
                        {
                            if (!GetValueBooleanIfApplicable("UseMomentCapacityTable"))
                                return AttrModNA();
                        }
                        break;
                    }
                case "BucklingCapacityTable":
                    {
                        if (this is PPLWoodPole)
                        {
                            if (!GetValueBooleanIfApplicable("UseBucklingCapacityTable"))
                                return AttrModNA();
                        }
                        break;
                    }
            }

            // Fallback for every attribute not settled above: attributes excluded from
            // substitution become read-only in substitute mode.
            if (cSubstituteMode && !pAttribute.IncludeWhenSubstituting)
            {
                return AttrModRO();
            }
            return null;
        }

        #endregion

        #region Computed Properties

        /// <summary>
        /// Length minus setting depth, cached on first read. It stays stale after length or depth
        /// edits until ClearCachedValues runs.
        /// </summary>
        public virtual double PoleLengthAboveGroundline
        {
            get
            {
                if (double.IsNaN(cPoleLengthAboveGroundline))
                {
                    cPoleLengthAboveGroundline = LengthInInches - SettingDepth;
                }
                return cPoleLengthAboveGroundline;
            }
        }

        private double cOverturnMoment = double.NaN;

        /// <summary>
        /// A positive user value wins and is returned without caching. Otherwise the soil class
        /// picks a multiplier (classes 0–2: 140, 3–5: 70, 6 and up: 35). The moment is multiplier ×
        /// depth^3.75 / (length − 2 − 0.662 × depth) × (height above ground − 2), in feet, rounded
        /// and cached. Class 4 with a 40-ft pole set 6 ft gives 70 × 828.1 / 34.03 × 32 ≈ 54,500.
        /// </summary>
        public double OverturnMoment()
        {
            if (double.IsNaN(cOverturnMoment))
            {
                double lOverturnMomentUERLB = GetValueDouble("OverturnMoment");
                if (lOverturnMomentUERLB > 0)
                    return lOverturnMomentUERLB;

                string lSoilClass = GetValueString("SoilClass");
                if (lSoilClass.StartsWith("Class") == false)
                    return 0.00;
                int lSoilIndex = 0;
                // Substring(5) drops "Class" and leaves " 4"; int.TryParse accepts the leading
                // space. An unset or unparsable class returns 0 without caching.
                if (int.TryParse(lSoilClass.Substring(5), out lSoilIndex) == false)
                    return 0.00;

                double lMultiplier = 0.00;
                if (lSoilIndex <= 2)
                {
                    lMultiplier = 140;
                }
                else if (lSoilIndex <= 5)
                {
                    lMultiplier = 70;
                }
                else
                {
                    lMultiplier = 35;
                }

                double lPoleLengthFT = PPLGridModel.Attribute.InchesToFeet(LengthInInches);
                double lBuryDepthFT = PPLGridModel.Attribute.InchesToFeet(SettingDepth);

                // Math.Round with no digits gives a whole number, and the result is stored in the
                // cache so later calls skip the formula until ClearCachedValues.
                double lOveturnMom =
                    Math.Round(
                    lMultiplier
                    * Math.Pow(lBuryDepthFT, 3.75)
                    / (lPoleLengthFT - 2.0 - 0.662 * (lBuryDepthFT))
                    * ((PPLGridModel.Attribute.InchesToFeet(PoleLengthAboveGroundline)) - 2.0));

                cOverturnMoment = lOveturnMom;
            }

            return cOverturnMoment;
        }

        private double cRadiusGL = double.NaN;
        /// <summary>
        /// Taper radius at the setting depth, cached until ClearCachedValues. EffectiveRadiusGL
        /// returns it unless a derived type overrides.
        /// </summary>
        public double RadiusGL
        {
            get
            {
                if (double.IsNaN(cRadiusGL))
                {
                    cRadiusGL = RadiusAtDistanceFromButt(SettingDepth);
                }
                return cRadiusGL;
            }
        }

        private double cRadiusTip = double.NaN;
        /// <summary>
        /// Taper radius at the full length, which equals the tip radius when the taper runs through
        /// it; cached like RadiusGL.
        /// </summary>
        public double RadiusTip
        {
            get
            {
                if (double.IsNaN(cRadiusTip))
                {
                    cRadiusTip = RadiusAtDistanceFromButt(LengthInInches);
                }
                return cRadiusTip;
            }
        }

        /// <summary>
        /// Base poles never apply an effective groundline reduction at any height; derived types
        /// may override both this and EffectiveRadiusGL.
        /// </summary>
        public virtual bool ApplyEffectiveRadiusGL(double pHeightAGL)
        {
            return false;
        }
        public virtual double EffectiveRadiusGL
        {
            get
            {
                return RadiusGL;
            }
        }

        public override void SetRealWorldCoordinateA(double pAngleInRadians)
        {
            SetValue("LineOfLead", pAngleInRadians);
        }

        /// <summary>
        /// A pole nested in another pole adds the parent's real-world angle to its own line of
        /// lead; other parents are not consulted.
        /// </summary>
        public override double GetRealWorldCoordinateA()
        {
            double lAngle = GetValueDouble("LineOfLead");
            if (Parent is PPLPole)
            {
                lAngle = lAngle + Parent.GetRealWorldCoordinateA();
            }
            return lAngle;
        }

        /// <summary>
        /// The real-world height from butt is the full length, as the top of the pole.
        /// </summary>
        public override double GetRealWorldHeightFromButt()
        {
            return LengthInInches;
        }

        /// <summary>
        /// Volume of the conical frustum between the groundline radius and the tip over the height
        /// above ground; lSettingDepth is reused to hold that height. With radii 5.332 and 3.342
        /// over 408 in, π·h/3·(R² + Rr + r²) gives about 24,500 cubic inches.
        /// </summary>
        public double VolumeAboveGL
        {
            get
            {
                double lCtop = RadiusAtTipInInches;
                double lLength = LengthInInches;
                double lSettingDepth = SettingDepth;
                double lCgl = RadiusAtDistanceFromButt(lSettingDepth);
                lSettingDepth = lLength - lSettingDepth;
                Circle lTop = new Circle(Circle.CIRCLE_DEFINITION_TYPE.RADIUS, lCgl);
                Circle lBottom = new Circle(Circle.CIRCLE_DEFINITION_TYPE.RADIUS, lCtop);
                RightCircularConicalFrustum lFrustum = new RightCircularConicalFrustum(lTop, lBottom, lSettingDepth);
                return lFrustum.Volume;
            }
        }

        #endregion

        #region Rendering - OpenGL, Images, and Diagram

        /// <summary>
        /// Inactive versions are skipped except inside a multi-pole structure, where inactive legs
        /// render tan instead of brown. Concrete is ivory and composite dark gray. The mesh runs
        /// from the butt radius to the tip over the full length, and children other than notes and
        /// linked URIs add their own meshes.
        /// </summary>
        public override void AddMesh3D(Model3DGroup pGroup, double pPoleTiltDirection, double pPoleTiltAmountInRadians, double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth)
        {
            if (!this.ActiveVersion && !(this.Parent is PPLMultiPoleStructure))
                return;

            double lCbott = RadiusAtDistanceFromButt(0);
            double lCtop = RadiusAtTipInInches;
            double lLength = LengthInInches;
            PPLMeshHelper lHelper = new PPLMeshHelper(pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);
            // The first argument, 11, and the other values are passed straight to the mesh helper,
            // which also receives the tilt, offset and depth.
            MeshGeometry3D lGeometry = lHelper.Cylinder(11, lCtop, lCbott, lLength, 0, 0, 0);
            DiffuseMaterial lMaterial = null;
            PPLMain.DebugAssert(!(this is PPLSteelPole));
            if (this is PPLConcretePole)
            {
                lMaterial = new DiffuseMaterial(System.Windows.Media.Brushes.Ivory);
            }
            else if (this is PPLCompositePole)
            {
                lMaterial = new DiffuseMaterial(System.Windows.Media.Brushes.DarkGray);
            }
            else
            {
                if (Parent is PPLMultiPoleStructure)
                {
                    if (ActiveVersion == true)
                    {
                        lMaterial = new DiffuseMaterial(System.Windows.Media.Brushes.Brown);
                    }
                    else
                    {
                        lMaterial = new DiffuseMaterial(System.Windows.Media.Brushes.Tan);
                    }
                }
                else
                {
                    lMaterial = new DiffuseMaterial(System.Windows.Media.Brushes.Brown);
                }
            }
            GeometryModel3D lModel = null;
            // A highlighted pole draws with the highlight material, but DisplayedMaterials below
            // still records the base material.
            if (Highlighted)
            {
                lModel = new GeometryModel3D(lGeometry, GetHighlightMaterial());
            }
            else
            {
                lModel = new GeometryModel3D(lGeometry, lMaterial);
            }
            DisplayedGeometries.Add(lModel);
            DisplayedMaterials.Add(lMaterial);
            pGroup.Children.Add(lModel);

            // Notes and linked URIs are left out of the 3D mesh; all other children draw with the
            // same tilt and offset as the pole.
            foreach (PPLElement lChild in Children)
            {
                if (lChild is PPLNotes == false && !(lChild is PPLLinkedURI))
                    lChild.AddMesh3D(pGroup, pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);
            }
        }

        /// <summary>
        /// Skips inactive versions outside multi-pole structures, as AddMesh3D does. The yellow
        /// inventory label sits a third of the way up and twice the butt radius out, and every
        /// child, notes included, adds its own labels.
        /// </summary>
        public override void AddLabels3D(Model3DGroup pGroup, double pPoleTiltDirection, double pPoleTiltAmountInRadians, double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth)
        {
            if (!this.ActiveVersion && !(this.Parent is PPLMultiPoleStructure))
                return;

            PPLMeshHelper lHelper = new PPLMeshHelper(pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);

            double lCbott = RadiusAtDistanceFromButt(0);
            double lLengthInInches = LengthInInches;

            pGroup.Children.Add(lHelper.TextLabel(DisplayedName(DISPLAY_NAME_MODE.INVENTORY), System.Windows.Media.Brushes.Yellow, true, 8.0, new Point3D(0, lLengthInInches / 3, lCbott * 2), new Vector3D(1, 0, 0), new Vector3D(0, 1, 0), -1));

            foreach (PPLElement lChild in Children)
            {
                lChild.AddLabels3D(pGroup, pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);
            }
        }
        #endregion

        #region Reporting

        /// <summary>
        /// Fills report values for this pole from a solved PoleLoadInfo; returns false when either
        /// argument is null. Vertical stress, vertical load, moments and shear are added to what
        /// pElementInfo already holds, while bending stress and total stress are overwritten.
        /// Sub-type is "Wood Pole" for every pole except composite ones.
        /// </summary>
        public override bool FillElementInfo(ReportItems.ElementInfo pElementInfo, PoleLoadInfo pPoleLoadInfo)
        {
            if (pElementInfo == null || pPoleLoadInfo == null)
                return false;

            // The AS/NZS 7000 report fields are filled first, before the description, type and
            // stress values that follow.
            SetAS7000info(pElementInfo);
            pElementInfo.Description = DisplayedName(DISPLAY_NAME_MODE.INVENTORY);
            pElementInfo.Type = GetSchemaKey();
            pElementInfo.SubType = "Wood Pole";
            if (this is PPLCompositePole)
            {
                pElementInfo.SubType = "Composite Pole";
            }
            pElementInfo.Owner = GetValueString("Owner");

            List<ForceSummary> lSummaries = pPoleLoadInfo.GetForceSummariesForElement(this);
            // Vertical stress is taken at height 0 from this element's own force summaries.
            pElementInfo.VerticalStress += ReportingUnitsConversion.PsiOrKpa(pPoleLoadInfo.VerticalStressPsi(lSummaries, 0.0));
            pElementInfo.VerticalLoad += ReportingUnitsConversion.PoundsOrNewtons(pPoleLoadInfo.VerticalLoadLbs(lSummaries));
            // Bending stress comes from the component stress at groundline resolved to the
            // reporting angle; the unit conversion follows the reporting units.
            pElementInfo.BendingStress = ReportingUnitsConversion.PsiOrKpa(pPoleLoadInfo.ResolveToReportingAngle(pPoleLoadInfo.ComponentBendingStressPsiAtGL(this)));
            pElementInfo.TotalStress = pElementInfo.BendingStress + pElementInfo.VerticalStress;

            foreach (ForceSummary lSummary in lSummaries)
            {
                double lOffsetMoment = pPoleLoadInfo.ResolveToReportingAngle(lSummary.cOffsetBendingLoadComponent);
                // Gravity, tension and wind components are forces, turned into moments by their
                // height above groundline in inches divided by 12. The offset component is used
                // directly as a moment. A 500-lb wind force at 360 in contributes 15,000.
                double lGravityMoment = pPoleLoadInfo.ResolveToReportingAngle(lSummary.cGravityLoadComponent) * lSummary.cHeightOfActualForceAboveGLinInches / 12.0;
                double lTensionMoment = pPoleLoadInfo.ResolveToReportingAngle(lSummary.cTensionLoadComponent) * lSummary.cHeightOfActualForceAboveGLinInches / 12.0;
                double lWindMoment = pPoleLoadInfo.ResolveToReportingAngle(lSummary.cWindLoadComponent) * lSummary.cHeightOfActualForceAboveGLinInches / 12.0;

                pElementInfo.MomentFromLeaning += ReportingUnitsConversion.FootLbsOrNewtonMeters(lGravityMoment);
                pElementInfo.MomentFromOffset += ReportingUnitsConversion.FootLbsOrNewtonMeters(lOffsetMoment);
                pElementInfo.MomentFromTension += ReportingUnitsConversion.FootLbsOrNewtonMeters(lTensionMoment);
                pElementInfo.MomentFromWind += ReportingUnitsConversion.FootLbsOrNewtonMeters(lWindMoment);
                pElementInfo.MomentSumAtGL += ReportingUnitsConversion.FootLbsOrNewtonMeters(lTensionMoment + lOffsetMoment + lGravityMoment + lWindMoment);

                // Shear adds the whole summary resolved to the reporting angle.
                double lShear = pPoleLoadInfo.ResolveToReportingAngle(lSummary);
                pElementInfo.ShearLoad += ReportingUnitsConversion.PoundsOrNewtons(lShear);
            }

            // Applied moment is compared with the moment at maximum capacity utilization: a
            // groundline sum of 30,000 against 60,000 reports 50%.
            double lMaxMoment = ReportingUnitsConversion.FootLbsOrNewtonMeters(pPoleLoadInfo.MaximumCapacityUtilization().cMoment);
            pElementInfo.PercentAppliedMoment = 100.0 * (pElementInfo.MomentSumAtGL / lMaxMoment);

            // Stress and moment percentages both use values at groundline, height 0, converted to
            // the same reporting units as the numerators.
            double lAllowableStress = ReportingUnitsConversion.PsiOrKpa(pPoleLoadInfo.AllowableBendingStressPsiAtHeight(0.0));
            pElementInfo.PercentPoleStressCapacity = 100.0 * (pElementInfo.TotalStress / lAllowableStress);

            double lMomentCapacity = ReportingUnitsConversion.FootLbsOrNewtonMeters(pPoleLoadInfo.BendingMomentCapacityAtHeight(0.0));
            pElementInfo.PercentPoleMomentCapacity = 100.0 * (pElementInfo.MomentSumAtGL / lMomentCapacity);
            return true;
        }

        #endregion

        #region Images
        /// <summary>
        /// Photos attached to a pole, each with its measurement marks. The set is serialized under
        /// a PoleImages group with one PoleImage child per photo. A pole nested in another pole
        /// uses its parent's set through cImages.
        /// </summary>
        public class PoleImageSet
        {
            public class PoleImage
            {
                /// <summary>
                /// One measurement mark on a photo: two points, text and styling. The second point
                /// also encodes the mark's kind. A Y2 of −999 is an original-height mark, and a Y2
                /// of 0 with nonzero X2 is a control point. Any other pair more than 0.5 apart is a
                /// line.
                /// </summary>
                public class Decoration
                {
                    public double cPoint1_X;
                    public double cPoint1_Y;
                    public double cPoint2_X;
                    public double cPoint2_Y;
                    public string cText = "";
                    public string cId = "";
                    private string cColorName;
                    /// <summary>
                    /// Font size defaults to 11; SetControlPointHeight raises it to 12 for control
                    /// points.
                    /// </summary>
                    public double cFontSize = 11;
                    public Decoration()
                    {
                        cPoint1_X = 0;
                        cPoint1_Y = 0;
                        cPoint2_X = 0;
                        cPoint2_Y = 0;
                        cText = string.Empty;
                        cId = string.Empty;
                        System.Drawing.Color lColor = System.Drawing.Color.DarkRed;
                        // Colors are kept as an uppercase "#FFRRGGBB" string, so DarkRed (139, 0,
                        // 0) becomes "#FF8B0000". Alpha is always written as FF, whatever the
                        // source color had.
                        cColorName = ("#FF" + lColor.R.ToString("x2") + lColor.G.ToString("x2") + lColor.B.ToString("x2")).ToUpper();
                        cFontSize = 11;
                    }
                    /// <summary>
                    /// Takes color and font size from the application's measurement settings;
                    /// points and strings keep their field initializers.
                    /// </summary>
                    public Decoration(PPLMain pPPLMain)
                    {
                        System.Drawing.Color lColor = pPPLMain.MeasurementColor;
                        cColorName = ("#FF" + lColor.R.ToString("x2") + lColor.G.ToString("x2") + lColor.B.ToString("x2")).ToUpper();
                        cFontSize = pPPLMain.MeasurementFontSize;
                    }
                    /// <summary>
                    /// The stored string is parsed back with ColorConverter on each read, and
                    /// writing re-encodes it with full alpha.
                    /// </summary>
                    public System.Drawing.Color Color
                    {
                        get
                        {
                            System.Drawing.ColorConverter converter = new System.Drawing.ColorConverter();
                            return (System.Drawing.Color)converter.ConvertFromString(cColorName);
                        }
                        set
                        {
                            System.Drawing.Color lColor = value;
                            cColorName = ("#FF" + lColor.R.ToString("x2") + lColor.G.ToString("x2") + lColor.B.ToString("x2")).ToUpper();
                        }
                    }
                    /// <summary>
                    /// One method for both directions: the serializer's mode decides whether each
                    /// Exchange reads into or writes from the fields.
                    /// </summary>
                    public void Serialize(PPLSerializer pSerializer)
                    {
                        pSerializer.Exchange("PointId", ref cId);
                        pSerializer.Exchange("DisplayedText", ref cText);

                        pSerializer.Exchange("Point1X", ref cPoint1_X);
                        pSerializer.Exchange("Point1Y", ref cPoint1_Y);

                        // Affects storing only. When saving to format versions below 503, a mark
                        // whose Y2 is below −800 writes point 1 in place of point 2. Loading
                        // always reads Point2X and Point2Y into the point-2 fields.
                        if (pSerializer.Mode == PPLSerializer.SERIALIZE_MODE.STORING && PPLMain.gCurrentSaveVersion < 503 && cPoint2_Y < -800)
                        {
                            //older versions get the -999 original height marker stored as a single point (point2 = point1)
                            pSerializer.Exchange("Point2X", ref cPoint1_X);
                            pSerializer.Exchange("Point2Y", ref cPoint1_Y);
                        }
                        else
                        {
                            pSerializer.Exchange("Point2X", ref cPoint2_X);
                            pSerializer.Exchange("Point2Y", ref cPoint2_Y);
                        }

                        pSerializer.Exchange("FontSize", ref cFontSize);

                        pSerializer.Exchange("Color", ref cColorName);
                    }

                    /// <summary>
                    /// Turns the mark into a control point. X2 is reduced by the height and Y2
                    /// becomes 0, which is what IsControlPoint tests. The label shows the height in
                    /// feet or meters rounded to 2 decimals, in 12-pt midnight blue.
                    /// </summary>
                    public void SetControlPointHeight(double pHeightInInches)
                    {
                        cPoint2_X = cPoint2_X - pHeightInInches;
                        cPoint2_Y = 0;
                        cText = "CP : " + Math.Round(ReportingUnitsConversion.InchesAsFeetOrMeters(pHeightInInches),2).ToString() + " " + PPLElement.LabelFtOrM;
                        cFontSize = 12;
                        Color = System.Drawing.Color.MidnightBlue;
                    }

                    /// <summary>
                    /// Original-height marks are excluded first, then a nonzero X2 with Y2 exactly
                    /// 0 identifies a control point.
                    /// </summary>
                    public bool IsControlPoint()
                    {
                        if (IsOriginalHeight())
                            return false;

                        if (cPoint2_X != 0 && cPoint2_Y == 0)
                            return true;
                        return false;
                    }
                    /// <summary>
                    /// Exact comparison with −999, the marker value that the save path for older
                    /// formats also checks for.
                    /// </summary>
                    public bool IsOriginalHeight()
                    {
                        if (cPoint2_X != 0 && cPoint2_Y == -999)
                            return true;
                        return false;
                    }
                    /// <summary>
                    /// Control points and original-height marks are never lines, even when their
                    /// endpoints are far apart.
                    /// </summary>
                    public bool IsLine()
                    {
                        if (IsControlPoint())
                            return false;
                        if (IsOriginalHeight())
                            return false;

                        // Endpoints within 0.5 of each other on both axes are a single point, not
                        // a line.
                        if (Math.Abs(cPoint1_X - cPoint2_X) > 0.5)
                            return true;
                        if (Math.Abs(cPoint1_Y - cPoint2_Y) > 0.5)
                            return true;
                        return false;
                    }
                }
                /// <summary>
                /// True when the photo's bytes travel inside the saved file. After loading with
                /// hydration on, cImagePath points to a temporary extraction.
                /// </summary>
                public bool cEmbedded = false;
                /// <summary>
                /// Null until a decoration is loaded or assigned; readers must allow for null as
                /// well as empty.
                /// </summary>
                public List<Decoration> cDecorations;
                public string cImagePath = string.Empty;
                /// <summary>
                /// Copied with the image and otherwise untouched here.
                /// </summary>
                public string cReportingImagePath = string.Empty;

                /// <summary>
                /// Fields are copied, but cDecorations is the same list object, so marks added or
                /// removed through either image show in both.
                /// </summary>
                public PoleImage Copy()
                {
                    return new PoleImage() { cEmbedded = cEmbedded, cImagePath = cImagePath, cDecorations = cDecorations, cReportingImagePath = cReportingImagePath };
                }

                #region Serialize
                /// <summary>
                /// Exchanges the path and embed flag first. Storing an embedded photo adds the
                /// image, its "_thumb.jpg" and its ".imcl" companion (same base name) as base64;
                /// each failure shows a message and saving continues. Loading rebuilds decorations
                /// and, with hydration on, writes the data back to uniquely named temporary files.
                /// Returns cEmbedded.
                /// </summary>
                public bool Serialize(PPLSerializer pSerializer)
                {
                    pSerializer.Exchange("ImagePath", ref cImagePath);
                    pSerializer.Exchange("ImageEmbedded", ref cEmbedded);

                    // Storing covers embedding and decorations; the load branch further down
                    // restores them.
                    if (pSerializer.Mode == PPLSerializer.SERIALIZE_MODE.STORING)
                    {
                        if (cEmbedded)
                        {

                            PPLMain.DebugAssert(cImagePath.Length > 0);
                            if (cImagePath.Length > 0)
                            {
                                // The last dot marks the base name for the companion files. A path
                                // whose only dot is at position 0, or has none, skips embedding.
                                int pos = cImagePath.LastIndexOf('.');
                                PPLMain.DebugAssert(pos > 0);
                                if (pos > 0)
                                {
                                    try
                                    {
                                        // GetFileAsBase64 returns an empty string for a missing or
                                        // unreadable file, so an absent companion is stored as
                                        // empty data instead of raising.
                                        string lImageAsBase64 = GetFileAsBase64(cImagePath);
                                        pSerializer.Exchange("ImageData", ref lImageAsBase64);
                                        lImageAsBase64 = string.Empty;//GC
                                    }
                                    catch (Exception Ex)
                                    {
                                        PPLMessageBox.Show(Ex, "Embedding of image failed");
                                    }
                                    try
                                    {
                                        // Thumbnail and calibration files are found by swapping
                                        // the extension, so "pole.jpg" pairs with "pole_thumb.jpg"
                                        // and "pole.imcl".
                                        string lImageThumbnailAsBase64 = GetFileAsBase64(cImagePath.Substring(0, pos) + "_thumb.jpg");
                                        pSerializer.Exchange("Thumbnail", ref lImageThumbnailAsBase64);
                                        lImageThumbnailAsBase64 = string.Empty;//GC
                                    }
                                    catch (Exception Ex)
                                    {
                                        PPLMessageBox.Show(Ex, "Embedding of thumbnail failed");
                                    }
                                    try
                                    {
                                        string lImageCalibrationAsBase64 = GetFileAsBase64(cImagePath.Substring(0, pos) + ".imcl");
                                        pSerializer.Exchange("Calibration", ref lImageCalibrationAsBase64);
                                        lImageCalibrationAsBase64 = string.Empty;//GC
                                    }
                                    catch (Exception Ex)
                                    {
                                        PPLMessageBox.Show(Ex, "Embedding of calibration data failed");
                                    }
                                }
                            }
                        }
                        // Decorations are stored whether or not the image is embedded, one
                        // Decoration child per mark.
                        if (cDecorations != null && cDecorations.Count > 0)
                        {
                            PPLSerializerGroup lDecorationsForImages = pSerializer.AddChildGroup("Decorations");
                            foreach (Decoration lDecoration in cDecorations)
                            {
                                PPLSerializer lDecorationForImage = new PPLSerializer("Decoration");
                                lDecorationsForImages.cSubItems.Add(lDecorationForImage);
                                lDecoration.Serialize(lDecorationForImage);
                            }
                        }
                        // A full collection runs after the large base64 strings are released.
                        System.GC.Collect();
                        System.GC.WaitForPendingFinalizers();
                    }
                    else
                    {
                        // Any "Decorations" group adds marks to the list, which is created on the
                        // first mark found.
                        foreach (PPLSerializerGroup lChildGroup in pSerializer.SubItems)
                        {
                            if (lChildGroup.cName == "Decorations")
                            {
                                foreach (PPLSerializer lDecorationSerializer in lChildGroup.cSubItems)
                                {
                                    if (cDecorations == null)
                                    {
                                        cDecorations = new List<Decoration>();
                                    }
                                    Decoration lDecoration = new Decoration();
                                    lDecoration.Serialize(lDecorationSerializer);
                                    cDecorations.Add(lDecoration);
                                }
                            }
                        }
                        // Up to five attempts, each with a fresh GUID-based ".jpg" temporary name.
                        // A failure writing any file deletes that attempt's files and retries. On
                        // the sixth pass the method returns true with cImagePath holding the last
                        // name tried.
                        if (cEmbedded && gHydrateEmbeddedImagesWhenLoading)
                        {
                            bool lRetry = true;
                            int lTryCounter = 0;
                            while (lRetry)
                            {
                                lTryCounter++;
                                if (lTryCounter > 5)
                                {
                                    return true;
                                }
                                lRetry = false;
                                // GetTempPath is given a trailing backslash when it lacks one
                                // before the file name is appended.
                                string lTempPath = System.IO.Path.GetTempPath();
                                if (!lTempPath.EndsWith("\\"))
                                    lTempPath = lTempPath + "\\";
                                // cEmbedded stays true, so a later save embeds the extracted file
                                // again.
                                cImagePath = lTempPath + "PPLTempImage" + System.Guid.NewGuid().ToString("N") + ".jpg";
                                cEmbedded = true;
                                int pos = cImagePath.LastIndexOf('.');
                                string lImageAsBase64 = string.Empty;
                                string lImageThumbnailAsBase64 = string.Empty;
                                string lImageCalibrationAsBase64 = string.Empty;
                                // The three values are read from the serializer on each attempt,
                                // so a retry rewrites the same data under a new name.
                                pSerializer.Exchange("ImageData", ref lImageAsBase64);
                                pSerializer.Exchange("Thumbnail", ref lImageThumbnailAsBase64);
                                pSerializer.Exchange("Calibration", ref lImageCalibrationAsBase64);
                                try
                                {
                                    // The main image is always attempted. PutFileAsBase64 first
                                    // deletes any file at the path, and with empty data nothing
                                    // new is written.
                                    PutFileAsBase64(cImagePath, lImageAsBase64);
                                    // Companions are written only when more than 10 base64
                                    // characters are present, so empty or near-empty data leaves
                                    // no file.
                                    if (lImageThumbnailAsBase64.Length > 10)
                                        PutFileAsBase64(cImagePath.Substring(0, pos) + "_thumb.jpg", lImageThumbnailAsBase64);
                                    if (lImageCalibrationAsBase64.Length > 10)
                                        PutFileAsBase64(cImagePath.Substring(0, pos) + ".imcl", lImageCalibrationAsBase64);
                                    System.GC.Collect();
                                    System.GC.WaitForPendingFinalizers();
                                }
                                catch
                                {
                                    // Any exception in writing, including malformed base64, marks
                                    // the attempt for retry after its files are deleted.
                                    lRetry = true;
                                    try
                                    {
                                        DeleteTempFiles(cImagePath);
                                    }
                                    catch (Exception Ex)
                                    {
                                        PPLMain.LogException(Ex);
                                    }
                                }
                                lImageAsBase64 = string.Empty;//GC
                                lImageThumbnailAsBase64 = string.Empty;//GC
                                lImageCalibrationAsBase64 = string.Empty;//GC
                                System.GC.Collect();
                                System.GC.WaitForPendingFinalizers();
                            }
                        }
                    }
                    return cEmbedded;
                }

                /// <summary>
                /// Deletes the image and both companions, logging any delete error. Returns true
                /// only when none of the three files remains. The parameter named cImagePath hides
                /// the field, so the field is not read here.
                /// </summary>
                private bool DeleteTempFiles(string cImagePath)
                {
                    int pos = cImagePath.LastIndexOf('.');
                    try
                    {
                        PPLMain.FileDelete(cImagePath);
                    }
                    catch (Exception Ex)
                    {
                        PPLMain.LogException(Ex);
                    }
                    try
                    {
                        PPLMain.FileDelete(cImagePath.Substring(0, pos) + "_thumb.jpg");
                    }
                    catch (Exception Ex)
                    {
                        PPLMain.LogException(Ex);
                    }
                    try
                    {
                        PPLMain.FileDelete(cImagePath.Substring(0, pos) + ".imcl");
                    }
                    catch (Exception Ex)
                    {
                        PPLMain.LogException(Ex);
                    }
                    try
                    {
                        // A failure while checking existence counts as not cleaned up.
                        if (File.Exists(cImagePath))
                            return false;
                        if (File.Exists(cImagePath.Substring(0, pos) + "_thumb.jpg"))
                            return false;
                        if (File.Exists(cImagePath.Substring(0, pos) + ".imcl"))
                            return false;
                    }
                    catch
                    {
                        return false;
                    }
                    return true;
                }

                /// <summary>
                /// Deletes any existing file at the path first, logging failures. With empty data
                /// it returns with no file written; otherwise it decodes and writes the bytes.
                /// Convert.FromBase64String throws FormatException on malformed data, which reaches
                /// the caller's retry handler.
                /// </summary>
                private void PutFileAsBase64(string pImagePath, string pData)
                {
                    try
                    {
                        PPLMain.FileDelete(pImagePath);
                    }
                    catch (Exception Ex)
                    {
                        PPLMain.LogException(Ex);
                    }
                    if (pData.Length == 0)
                        return;
                    using (FileStream lFile = new FileStream(pImagePath, FileMode.Create))
                    {
                        // The whole payload is decoded into memory at once before writing.
                        byte[] lData = Convert.FromBase64String(pData);
                        lFile.Write(lData, 0, lData.Length);
                        lFile.Flush();
                        lFile.Close();
                        lFile.Dispose();
                        lData = null; // clean up
                    }
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }

                /// <summary>
                /// Reads the whole file and encodes it as base64; a missing file or any read error
                /// yields an empty string rather than an exception.
                /// </summary>
                private string GetFileAsBase64(string pImagePath)
                {
                    try
                    {
                        if (File.Exists(pImagePath))
                        {
                            return Convert.ToBase64String(LoadFile(pImagePath));
                        }
                        return string.Empty;
                    }
                    catch
                    {
                        return string.Empty;
                    }
                }

                /// <summary>
                /// Reads the whole file with one Read call into a buffer sized by the stream
                /// length, cast to int.
                /// </summary>
                private byte[] LoadFile(string ImagePath)
                {
                    using (FileStream fs = new FileStream(ImagePath, FileMode.Open, FileAccess.Read))
                    {
                        byte[] buf = new byte[fs.Length];
                        fs.Position = 0;
                        fs.Read(buf, 0, (int)fs.Length);
                        fs.Close();
                        return buf;
                    }
                }

                /// <summary>
                /// Copies the current image, and its companions when present, to pPath plus a
                /// random "PPL_Image" tag, then marks the image as not embedded at the new path.
                /// pPath is used as a plain prefix, so it must end with a separator to land inside
                /// a folder. Nothing happens when the current file is missing.
                /// </summary>
                public void UnEmbedImage(string pPath)
                {
                    {
                        string lPath = cImagePath;
                        if (File.Exists(lPath))
                        {
                            try
                            {
                                string lRandomTag = "PPL_Image" + Guid.NewGuid().ToString("N");
                                // The GUID tag keeps repeated un-embeds from overwriting each
                                // other; File.Copy throws if the target already exists, which
                                // would be logged below.
                                string lPlaceHolder = pPath + lRandomTag + ".jpg";
                                File.Copy(lPath, lPlaceHolder);
                                cImagePath = lPlaceHolder;
                                cEmbedded = false;
                                // Companion copies use the old path's base name; their failures
                                // are ignored, since cImagePath and cEmbedded are already updated.
                                int lPos = lPath.LastIndexOf('.');

                                try
                                {
                                    File.Copy(lPath.Substring(0, lPos) + "_thumb.jpg", (pPath + lRandomTag + "_thumb.jpg")); // thumbnail
                                }
                                catch
                                {
                                }
                                try
                                {
                                    File.Copy(lPath.Substring(0, lPos) + ".imcl", (pPath + lRandomTag + ".imcl")); //calibration data
                                }
                                catch
                                {
                                }

                            }
                            catch (Exception Ex)
                            {
                                PPLMain.LogException(Ex);
                            }
                        }
                    }
                }
                #endregion
            }
            /// <summary>
            /// Group and child names shared by storing and loading; loading asserts on any other
            /// child name and skips it.
            /// </summary>
            private const string serGrpNameSet = "PoleImages";
            private const string serGrpNameImage = "PoleImage";

            /// <summary>
            /// Empties the list in place, so every holder of this set, such as nested poles through
            /// cImages, sees it emptied.
            /// </summary>
            public void Clear()
            {
                cImages.Clear();
            }

            public List<PoleImage> cImages = new List<PoleImage>();

            /// <summary>
            /// New images start unembedded, with no decorations and no reporting path.
            /// </summary>
            public void AddImagePath(string pImagePath)
            {
                PoleImage lNew = new PoleImage();
                lNew.cImagePath = pImagePath;
                cImages.Add(lNew);
            }

            /// <summary>
            /// Storing writes one PoleImage child per image under PoleImages. Loading first clears
            /// the list, then rebuilds it from every PoleImages group.
            /// </summary>
            public void Serialize(PPLSerializer pSerializer)
            {
                if (pSerializer.Mode == PPLSerializer.SERIALIZE_MODE.STORING)
                {
                    PPLSerializerGroup lChildGroup = pSerializer.AddChildGroup(serGrpNameSet);
                    foreach (PoleImage lImage in cImages)
                    {
                        PPLSerializer lChildSerializer = new PPLSerializer(serGrpNameImage);
                        lChildGroup.cSubItems.Add(lChildSerializer);
                        lImage.Serialize(lChildSerializer);
                    }
                }
                else
                {
                    cImages.Clear();
                    // Set when any image loaded as embedded, so the short sleep below happens at
                    // most once per set.
                    bool lWaitASec = false;
                    foreach (PPLSerializerGroup lChildGroup in pSerializer.SubItems)
                    {
                        if (lChildGroup.cName == serGrpNameSet)
                        {
                            foreach (PPLSerializer lChildSerializer in lChildGroup.cSubItems)
                            {
                                // Unexpected tags raise a debug assertion and are skipped, so the
                                // remaining images still load.
                                PPLMain.DebugAssert((lChildSerializer.Name == serGrpNameImage), "Unexpected XML tag in PoleImages >>  " + lChildSerializer.Name);
                                if (lChildSerializer.Name == serGrpNameImage)
                                {
                                    {
                                        PoleImage lImage = new PoleImage();
                                        if (lImage.Serialize(lChildSerializer))
                                        {
                                            lWaitASec = true;
                                        }
                                        cImages.Add(lImage);
                                    }
                                }
                            }
                        }
                    }
                    if (lWaitASec)
                        System.Threading.Thread.Sleep(500); //give the freshly written image files a moment
                }
            }
        }
        /// <summary>
        /// The photo set is created lazily on first read. The saved copy stays null except between
        /// SaveRestoreImages(true) and SaveRestoreImages(false).
        /// </summary>
        private PoleImageSet cImagesBacking = null;
        private PoleImageSet cSavedImagesBacking = null;

        // The photos are a field, not a value: a copy (undo, redo) takes them too.
        public override PPLElement ShallowCopyElement()
        {
            // Each image is added as PoleImage.Copy, which shares the decoration list with the
            // source image.
            PPLPole lCopy = (PPLPole)base.ShallowCopyElement();
            foreach (PoleImageSet.PoleImage lImage in cImages.cImages) lCopy.cImages.cImages.Add(lImage.Copy());
            return lCopy;
        }
        /// <summary>
        /// A pole whose parent is a pole reads and writes the parent's set, so nested poles share
        /// one photo collection. Any other pole creates its own set on first read.
        /// </summary>
        public PoleImageSet cImages
        {
            get
            {
                if (this.Parent is PPLPole)
                {
                    return (this.Parent as PPLPole).cImages;
                }
                // Lazy creation means the getter never returns null; an assigned null is replaced
                // by a fresh empty set on the next read.
                if (cImagesBacking == null)
                {
                    cImagesBacking = new PoleImageSet();
                }
                return cImagesBacking;
            }
            set
            {
                if (this.Parent is PPLPole)
                {
                    (this.Parent as PPLPole).cImages = value;
                }
                else
                {
                    if (cImagesBacking == null)
                    {
                        cImagesBacking = new PoleImageSet();
                    }
                    cImagesBacking = value;
                }
            }
        }
        /// <summary>
        /// Delegates to a parent pole like cImages, but has no lazy creation, so it is null
        /// whenever nothing was saved.
        /// </summary>
        public PoleImageSet cSavedImages
        {
            get
            {
                if (this.Parent is PPLPole)
                {
                    return (this.Parent as PPLPole).cSavedImages;
                }
                return cSavedImagesBacking;
            }
            set
            {
                if (this.Parent is PPLPole)
                {
                    (this.Parent as PPLPole).cSavedImages = value;
                }
                else
                {
                    cSavedImagesBacking = value;
                }
            }
        }
        /// <summary>
        /// Saving stores copies of the current images; restoring puts that saved set back and
        /// clears the saved slot. Restoring without an earlier save assigns null, and the next read
        /// of cImages then gives an empty set.
        /// </summary>
        public void SaveRestoreImages(bool pSave)
        {
            if (pSave)
            {
                cSavedImages = new PoleImageSet();
                foreach (PoleImageSet.PoleImage I in cImages.cImages)
                {
                    cSavedImages.cImages.Add(I.Copy());
                }
            }
            else
            {
                // The saved set itself becomes current, so the copies made at save time are the
                // ones restored.
                cImages = cSavedImages;
                cSavedImages = null;
            }
        }

        #endregion

        #region Serialization code
        /// <summary>
        /// After the base data, lattice structures stop. Other poles exchange ActiveVersion, the
        /// images and then the strength calculator. Loading converts the legacy attribute name,
        /// creates a calculator if none exists, and ends with
        /// ConstrainCoordinates("EffectiveRadiusGL").
        /// </summary>
        public override void Serialize(PPLSerializer pSerializer)
        {
            base.Serialize(pSerializer);

            // Lattice structures store no version flag, images or strength data from this class.
            if (this is PPLLatticeStructure)
                return;

            pSerializer.Exchange("ActiveVersion", ref cActiveVersion);

            // Goes through cImages, so a pole nested in a pole serializes the parent's shared set.
            cImages.Serialize(pSerializer);

            if (pSerializer.Mode == PPLSerializer.SERIALIZE_MODE.STORING)
            {
                if (StrengthData != null)
                {
                    StrengthData.Serialize(pSerializer);
                }
            }
            else
            {
                object lEachGroupedParam = null;
                if (Data.TryGetValue("GLCicrumMethod", out lEachGroupedParam))//convert the misspelled legacy attribute
                {
                    this.SetValue("GLCircumMethod", lEachGroupedParam.ToString());
                }

                // A new calculator is seeded with the groundline circumference and full remaining
                // strength, except for multi-pole and segmented types, which keep its defaults.
                if (cStrengthCalculator == null)
                {
                    cStrengthCalculator = new PoleCalc.PoleStrengthCalculator();
                    if (!(this is PPLMultiPoleStructure) && !(this is PPLSegmentedPole))
                    {
                        cStrengthCalculator.m_OrigGlCircum = GroundLineCircumference;
                        cStrengthCalculator.m_Effective_Circumference = GroundLineCircumference;
                        cStrengthCalculator.m_ShellRot_Circum = GroundLineCircumference;
                        cStrengthCalculator.m_Heart_Rot_Shell_Thickness = cStrengthCalculator.DefaultHeartRotShellThickness;
                        cStrengthCalculator.m_Remaining_Strength = 1.0;
                    }
                }

                StrengthData.Serialize(pSerializer);
                // Recomputes remaining strength from the loaded effective radius and caps that
                // radius at the groundline radius.
                ConstrainCoordinates("EffectiveRadiusGL");
            }
        }
        #endregion



        #region Load Calculation Helpers and Processors

        /// <summary>
        /// Adds one force summary to the FE node whose Z is nearest the application height; on ties
        /// the first node found wins. Loads add to whatever the node already carries. A summary
        /// whose three force components sum in magnitude to 0.0001 or less is skipped entirely, its
        /// moments included.
        /// </summary>
        public void AddForcesToPole(PriteNex.FiniteElementBase pFEM, ForceSummary pForces, List<PriteNex.Node> pPoleNodes)
        {
            double lFx = pForces.ForceAxisA;
            double lFy = pForces.ForceAxisB;
            double lFz = pForces.ForceVertical;
            double lMx = pForces.BendingAxisA;
            double lMy = pForces.BendingAxisB;
            double lMz = pForces.Torque;
            // This test looks only at forces, so a summary carrying just a moment or torque adds
            // nothing to the model.
            if (Math.Abs(lFx) + Math.Abs(lFy) + Math.Abs(lFz) > 0.0001)
            {
                double lForceApplicationHeightInInches = pForces.cHeightOfForceApplicationAboveGLinInches;
                double lBestHeight = 9.99999999E8;
                PriteNex.Node lBestNode = null;
                foreach (PriteNex.Node lN in pPoleNodes)
                {
                    // Z is the node's height above groundline, so a force at 355 in goes to a node
                    // at 360 rather than one at 300.
                    double lTestHeight = Math.Abs(lN.cCoordinateZ - lForceApplicationHeightInInches);
                    if (lTestHeight < lBestHeight)
                    {
                        lBestHeight = lTestHeight;
                        lBestNode = lN;
                    }
                }
                PPLMain.DebugAssert(lBestNode != null);
                if (lBestNode != null)
                {
                    // FindOrAddNodeLoad gives one accumulating load per node, so forces from
                    // several summaries sharing a nearest node sum there.
                    PriteNex.LoadCase.NodeLoad lLoad = pFEM.cLoadCase.FindOrAddNodeLoad(lBestNode);
                    lLoad.cForceX += lFx;
                    // Y, vertical and torsion components change sign to match the engine's axes,
                    // and every moment is multiplied by 12.
                    lLoad.cForceY += -lFy;
                    lLoad.cForceZ += -lFz;
                    lLoad.cMomentX += lMx * 12;
                    lLoad.cMomentY += -lMy * 12;
                    lLoad.cMomentZ += -lMz * 12;
                }
            }
        }

        /// <summary>
        /// Heights within half an inch count as already present, so attachments at 300.2 and 300.4
        /// share one node height.
        /// </summary>
        private bool NodeHeightsListContains(List<double> pHeights, double pHeightToTest)
        {
            foreach (double lHeight in pHeights)
            {
                if (Math.Abs(lHeight - pHeightToTest) < 0.5)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Heights above groundline, in inches, where the FE model needs nodes. They include
        /// regular steps from 0 up, the top, pedestal grade splits for steel poles, caller split
        /// points and the attachment heights of children. The result is sorted, and heights within
        /// 0.5 in of an existing one are skipped, except the regular steps and the pedestal pair.
        /// </summary>
        public List<double> NodeHeightsList(List<double> pAdditionalSplitPoints)
        {

            PPLMain.DebugAssert(!(this is PPLMultiPoleStructure));
            PPLMain.DebugAssert(!(this is PPLLatticeStructure));
            double lSegmentHgtInInches = PPLMain.gDefaultPoleSegmentLength;
            double lSettingDepth = SettingDepth;
            double lPoleLengthAboveGL = StructureHeight();
            double lCurHeightOfPole = 0.0f;
            List<double> lHeights = new List<double>();

            // Steps stop once less than one segment plus 2 in remains below the top. With a 60-in
            // step and 408 in above ground the list is 0, 60, …, 300, then 408, so the top gap is
            // 108 in.
            while (lCurHeightOfPole <= lPoleLengthAboveGL)
            {
                if (lPoleLengthAboveGL - lCurHeightOfPole < lSegmentHgtInInches + 2)
                {
                    break;
                }
                lHeights.Add(lCurHeightOfPole);
                lCurHeightOfPole = lCurHeightOfPole + lSegmentHgtInInches;
            }
            
            // The top height is always added, even if a regular step lies within half an inch of
            // it.
            lHeights.Add(lPoleLengthAboveGL);

            
            // A steel pole on a pedestal whose grade is more than 1 in up gets nodes 1 in below
            // and 1 in above grade, bracketing that point.
            if ((this is PPLSteelPole) && this.GetValueAndConvertToString("Mount") == "Pedestal")
            {
                double lDist2Grade = GetValueDouble("DistToGrade");
                if (lDist2Grade > 1)
                {
                    lHeights.Add(lDist2Grade - 1.0f);
                    lHeights.Add(lDist2Grade + 1.0f);
                }
            }
            
            // Caller split points are added unless one already within half an inch exists.
            if (pAdditionalSplitPoints != null)
            {
                foreach (double p in pAdditionalSplitPoints)
                {
                    if (!NodeHeightsListContains(lHeights, p))
                    {
                        lHeights.Add(p);
                    }
                }
            }

            
            // Guys add their pole-end height and, for sidewalk guys, the strut height. Insulators
            // add their stalk origin when they have a stalk material, otherwise their tip. Cross
            // arms add their height and, when unbraced, a point BraceDrop lower. Other children
            // add their height. Heights of 1 in or less are ignored, except the brace-drop point.
            foreach (PPLElement lChild in this.Children)
            {
                if (lChild is PPLAnchor)
                {
                    foreach (PPLElement lAnchorChildElement in lChild.Children)
                    {
                        if (lAnchorChildElement is PPLGuyBrace)
                        {
                            PPLGuyBrace lGuyBrace = lAnchorChildElement as PPLGuyBrace;
                            Point3D lPullPoleEnd = lGuyBrace.GetPoleEnd();
                            // The pole-end Y is treated as height from the butt: subtracting the
                            // setting depth converts it to height above groundline.
                            double lTempHeight = lPullPoleEnd.Y - lSettingDepth;
                            if (lTempHeight > 1)
                            {
                                if (!NodeHeightsListContains(lHeights, lTempHeight))
                                {
                                    lHeights.Add(lTempHeight);
                                }
                            }
                            
                            // The strut height attribute is converted the same way, by subtracting
                            // this pole's setting depth.
                            if (lGuyBrace.TypeString == "Sidewalk")
                            {
                                lTempHeight = lGuyBrace.GetValueDouble("StrutHeightInInches") - this.SettingDepth;
                                if (lTempHeight > 1)
                                {
                                    if (!NodeHeightsListContains(lHeights, lTempHeight))
                                    {
                                        lHeights.Add(lTempHeight);
                                    }
                                }
                            }
                        }
                    }
                }
                else if (lChild is PPLInsulator)
                {
                    PPLInsulator lInsulator = lChild as PPLInsulator;
                    Point3D lInsulatorTipLocation;
                    // The stalk origin, when a stalk material exists, is where the node goes;
                    // otherwise the insulator tip is used.
                    if (lInsulator.StalkMaterial() != null)
                    {
                        lInsulatorTipLocation = lInsulator.GetStalkOriginInRealWorldCoordinates(lInsulator.GetRealWorldCoordinateA(), false);
                    }
                    else
                    {
                        lInsulatorTipLocation = lInsulator.GetTipInRealWorldCoordinates();
                    }
                    double lTempHeight = lInsulatorTipLocation.Y - lSettingDepth;
                    if (lTempHeight > 1)
                    {
                        if (!NodeHeightsListContains(lHeights, lTempHeight))
                        {
                            lHeights.Add(lTempHeight);
                        }
                    }
                }
                else if (lChild is PPLCrossArm)
                {
                    double lTempHeight = lChild.GetRealWorldHeightFromGL();
                    if (lTempHeight > 1)
                    {
                        if (!NodeHeightsListContains(lHeights, lTempHeight))
                        {
                            lHeights.Add(lTempHeight);
                        }
                    }
                    // The lower point at BraceDrop below the arm has no minimum-height test and is
                    // checked only against existing heights.
                    if (!(lChild as PPLCrossArm).IsBraced())
                    {
                        lTempHeight -= lChild.GetValueDouble("BraceDrop");
                        if (!NodeHeightsListContains(lHeights, lTempHeight))
                        {
                            lHeights.Add(lTempHeight);
                        }
                    }
                }
                else
                {
                    double lTempHeight = lChild.GetRealWorldHeightFromGL();
                    if (lTempHeight > 1)
                    {
                        if (!NodeHeightsListContains(lHeights, lTempHeight))
                        {
                            lHeights.Add(lTempHeight);
                        }
                    }
                }
            }

            // Attachment heights were appended in child order, so the final sort puts all sources
            // into one rising sequence.
            lHeights.Sort();
            return lHeights;
        }

        #endregion


        /// <summary>
        /// Among sibling poles under a ground line or multi-pole structure, exactly one version is
        /// active. The getter counts active siblings and, if the count is not one, activates the
        /// first sibling pole (clearing all others) before returning this pole's flag. Outside such
        /// a parent the raw flag is returned.
        /// </summary>
        public bool ActiveVersion
        {
            get
            {
                // The count covers pole children only; other siblings under the same parent are
                // ignored.
                if (Parent is PPLGroundLine || Parent is PPLMultiPoleStructure)
                {
                    int lActiveCount = 0;
                    PPLPole lFirstPole = null;
                    foreach (PPLElement lChild in Parent.Children)
                    {
                        if (lChild is PPLPole)
                        {
                            if (lFirstPole == null)
                                lFirstPole = lChild as PPLPole;
                            if ((lChild as PPLPole).cActiveVersion == true)
                                lActiveCount++;
                        }
                    }
                    if (lFirstPole != null && lActiveCount != 1)
                    {
                        //this should never happen, but just in case, if it does we fixup here
                        lFirstPole.ActiveVersion = true;
                    }
                }
                return cActiveVersion;
            }
            set
            {
                // Setting true clears every sibling pole, this one included, and the final
                // assignment then marks this pole.
                if (value == true)
                {
                    if (Parent is PPLGroundLine || Parent is PPLMultiPoleStructure)
                    {
                        foreach (PPLElement lChild in Parent.Children)
                        {
                            if (lChild is PPLPole)
                            {
                                (lChild as PPLPole).cActiveVersion = false;
                            }
                        }
                    }
                }
                else if (value == false)
                {
                    // Setting false hands the active flag to the first other sibling pole. With no
                    // sibling, or outside such a parent, this pole stays active, so a group is
                    // never left without an active version.
                    bool lFixed = false;
                    if (Parent is PPLGroundLine || Parent is PPLMultiPoleStructure)
                    {
                        foreach (PPLElement lChild in Parent.Children)
                        {
                            if (lChild != this && lChild is PPLPole)
                            {
                                (lChild as PPLPole).cActiveVersion = true; //make sure at least one pole is active at all times.
                                lFixed = true;
                                break;
                            }
                        }
                    }
                    if (!lFixed)
                    {
                        cActiveVersion = true;
                        return;
                    }
                }
                cActiveVersion = value;
            }
        }

        /// <summary>
        /// Counts pole children of a ground line or multi-pole parent, including this pole; any
        /// other parent gives 0.
        /// </summary>
        public int VersionsCount
        {
            get
            {
                int lCount = 0;
                if (Parent is PPLGroundLine || Parent is PPLMultiPoleStructure)
                {
                    foreach (PPLElement lChild in Parent.Children)
                    {
                        if (lChild is PPLPole)
                        {
                            lCount++;
                        }
                    }
                }
                return lCount;
            }
        }

        /// <summary>
        /// Position of the active version among the pole children of a ground line. Any other
        /// parent, or no active sibling, raises a debug failure and returns 0.
        /// </summary>
        public int ActiveVersionIndex
        {
            get
            {
                int lRetVal = 0;
                if (Parent is PPLGroundLine)
                {
                    foreach (PPLElement lChild in Parent.Children)
                    {
                        if (lChild is PPLPole)
                        {
                            if ((lChild as PPLPole).ActiveVersion == true)
                                return lRetVal;
                            lRetVal++;
                        }
                    }
                }
                PPLMain.DebugFail("No pole version was active.");
                return 0;
            }
        }

        #region Wind

        #region Load calculating properties and methods

        /// <summary>
        /// Side-on area of the pole above groundline in square inches, plus, when asked, each
        /// child's own projected area. With radii 5.332 and 3.342 over 408 in this is about 3,539
        /// square inches (24.6 square feet).
        /// </summary>
        public override double ProjectedWindArea(LoadAnalysisConstants pLAC, bool pIncludeChildren)
        {
            double lSettingDepth = Math.Abs(SettingDepth);
            double LTipR = RadiusAtTipInInches;
            double LTotalLength = LengthInInches;
            double lCGL = RadiusAtDistanceFromButt(lSettingDepth);

            // The trapezoid runs from groundline to tip, so the buried part adds no area.
            double lPoleSectionArea = WindAreaOfPoleSegment(lCGL, LTipR, LTotalLength - lSettingDepth);

            if (pIncludeChildren)
            {
                foreach (PPLElement lChild in this.Children)
                {
                    lPoleSectionArea += lChild.ProjectedWindArea(pLAC, pIncludeChildren);
                }
            }

            return lPoleSectionArea;
        }

        /// <summary>
        /// Circumference of the taper at |setting depth|: a groundline radius of 5.332 in gives
        /// 33.50 in.
        /// </summary>
        public double GroundLineCircumference
        {
            get
            {

                double lSettingDepth = Math.Abs(SettingDepth);
                double lTempCGL = RadiusAtDistanceFromButt(lSettingDepth);
                double lCircumference = lTempCGL * 2.0f * Math.PI;
                return lCircumference;
            }
        }

        /// <summary>
        /// Setting depth is the BuryDepthInInches attribute. Debug assertions flag any read or
        /// write on multi-pole, lattice or segmented types.
        /// </summary>
        public virtual double SettingDepth
        {
            get
            {
                PPLMain.DebugAssert(!(this is PPLMultiPoleStructure));
                PPLMain.DebugAssert(!(this is PPLLatticeStructure));
                PPLMain.DebugAssert(!(this is PPLSegmentedPole));

                return GetValueDouble("BuryDepthInInches");
            }
            set
            {
                PPLMain.DebugAssert(!(this is PPLMultiPoleStructure));
                PPLMain.DebugAssert(!(this is PPLLatticeStructure));
                PPLMain.DebugAssert(!(this is PPLSegmentedPole));
                SetValue("BuryDepthInInches", value);
            }
        }

        /// <summary>
        /// Full length from butt to tip, in inches, with the same debug checks against multi-pole
        /// and lattice types.
        /// </summary>
        public virtual double TotalLength
        {
            get
            {

                PPLMain.DebugAssert(!(this is PPLMultiPoleStructure));
                PPLMain.DebugAssert(!(this is PPLLatticeStructure));
                return LengthInInches;
            }
        }

        /// <summary>
        /// Tells whether two moments differ by more than 5 percent
        /// </summary>
        /// <param name="pMoment1"></param>
        /// <param name="pMoment2"></param>
        /// <returns></returns>
        private bool DoubleMaxima(double pMoment1, double pMoment2)
        {
            if (double.IsNaN(pMoment1))
                return false;
            if (double.IsNaN(pMoment2))
                return false;

            double lMin = Math.Min(pMoment1, pMoment2);
            double lMax = Math.Max(pMoment1, pMoment2);

            // A ratio of smaller to larger below 0.95 means the values differ by more than 5%: 90
            // against 100 gives 0.9, true, while 96 against 100 gives 0.96, false.
            if (lMin / lMax < 0.95)
                return true;

            return false;
        }


        /// <summary>
        /// Only the FEM solver is checked. Span tensions are prepared and the model is built
        /// without loads. A build that fails, or that returns any error messages, marks the
        /// structure incomplete. OCP always reports complete.
        /// </summary>
        public bool IsStructureComplete(LoadAnalysisConstants pLAC, StringCollection pErrors)
        {
            if (pLAC.SolverType == LoadAnalysisConstants.SOLVER.FEM)
            {

                // The engine here is only built, never solved, and is discarded when the method
                // returns.
                PriteNex.FiniteElementBase lFEM = new PriteNex.PPLFEM_GEN2(femAuthKey);
                PrecomputeSpanTensions(this, pLAC); //Needed up towards the front here so that the original tensions will be computed before attachments are removed for editing.
                EqualizeSpanTensions(this, pLAC);

                // The last argument false leaves loads out of the model, so only its structure is
                // tested.
                if (BuildFiniteElementModel(lFEM, ref pLAC.cEnvironment, ref pLAC, pErrors, false))
                {
                    if (pErrors.Count > 0)
                    {
                        return false;
                    }
                }
                else
                {
                    return false;

                }
            }
            return true;
        }


        /// <summary>
        /// Runs the full load analysis and returns its PoleLoadInfo. The info type follows the
        /// solver: FEM single-pole or multi-pole, or OCP plain or steel. A capacity-only request
        /// returns right after the basic fields are set. Otherwise wood poles get damage and decay
        /// adjustments, then the wind sweep runs. The final angle's forces are cached and statuses
        /// are set on cross arms, anchors and guys.
        /// </summary>
        public virtual PoleLoadInfo GetPoleLoadInfo(LoadAnalysisConstants pLAC, bool pCapacityOnly = false)
        {
            // Clears cached values across the whole element tree and resets span tensions, so
            // nothing from an earlier analysis leaks in.
            ResetAppliedTension(this);


            gBuildingPoleLoadInfoProgressVal = 0;

            // At least 400; a pole 408 inches above ground sets 408. The limit is static on
            // EulerBeam, so each analysis overwrites it.
            EulerBeam.cDeadmanLimit = Math.Max(400, (int)PoleLengthAboveGroundline);
            PoleLoadInfo lInfo = null;
            // FEM uses the multi-pole info for a multi-pole structure and the single-pole FEM info
            // otherwise; OCP picks a steel-pole info for steel poles.
            if (pLAC.SolverType == LoadAnalysisConstants.SOLVER.FEM)
            {
                if (this is PPLMultiPoleStructure)
                {
                    lInfo = new PoleLoadInfoMultiPoleFEM(this as PPLMultiPoleStructure, pLAC);
                }
                else
                {
                    lInfo = new PoleLoadInfoFEM();
                }
            }
            else
            {
                PPLMain.DebugAssert(!(this is PPLLatticeStructure));
                PPLMain.DebugAssert(!(this is PPLMultiPoleStructure));
                if (this is PPLSteelPole)
                {
                    lInfo = new PoleLoadInfoSteelPole();
                }
                else
                {
                    lInfo = new PoleLoadInfo();
                }
            }
            lInfo.cStructure = this;
            lInfo.cLAC = pLAC;
            lInfo.cForces = new ForcesAtWindAngles.BasicForces();
            // Length and depth are stored as absolute values before any sweep runs.
            lInfo.cLengthInInches = Math.Abs(TotalLength);
            lInfo.cBuryDepthInInches = Math.Abs(SettingDepth);

            // With pCapacityOnly the caller gets only structure, constants, empty forces and
            // dimensions, with no sweep.
            if ((pLAC) == null | pCapacityOnly)
            {
                return lInfo;
            }

            // Each damage or decay zone is evaluated as a section at its bottom height, and the
            // info's capacity at that height is adjusted from the section's minimum-capacity
            // angle.
            if (this is PPLWoodPole)
            {
                List<PoleDamageDecayZone> lChangeZones = GetPoleDamagesAndDecayZones(pLAC);
                if (lChangeZones.Count > 0)
                {
                    foreach (PoleDamageDecayZone lZone in lChangeZones)
                    {
                        DamageDecayHelper.PoleSectionEvaluation lCapacityEval = BuildPoleSection(lInfo, lZone.cZoneHeightBottomAGL, lZone.cDamagesInZone);
                        lCapacityEval.UpdateResults();
                        lCapacityEval.FindMinCapAngle();
                        lInfo.AdjustCapacityAtHeight(lZone.cZoneHeightBottomAGL,lCapacityEval);
                    }
                }
            }

            // A fresh per-angle force store is created for each analysis, so no forces from a
            // previous run are reused.
            lInfo.cForcesAtWindAngles = new ForcesAtWindAngles();

            if (pLAC.SolverType == LoadAnalysisConstants.SOLVER.FEM)
            {

                PPLMain.DebugAssert(lInfo is PoleLoadInfoFEM);
                PoleLoadInfoFEM lResultLoadInfo = lInfo as PoleLoadInfoFEM;

                // Two worst cases are tracked. The GCU values compare BendingMomentAtHeight(null)
                // with capacity at 0, with the angle in lWindAngleResult. The MCU values take the
                // worst per-beam ratio of end-1 moment to capacity at the beam's lower node, with
                // the angle in lWindAngleResult2. Both start as NaN, so the first evaluated angle
                // seeds them.
                PPLPole lMaximumCapLeg = this;
                PPLPole lMinCapLeg = this;
                double lMaximumCapLegWithGuyMinCapLbs = double.NaN;
                double lMinCapLegWithGuyMinCapLbs = double.NaN;
                double lFirstMomentGCU = double.NaN;
                double lFirstMomentMCU = double.NaN;
                double lMaximumCapLegWithGuyMinCapPercent = double.NaN;
                double lMinCapLegWithGuyMinCapPercent = double.NaN;


                double lWindAngleResult = double.NaN;
                double lWindAngleResult2 = double.NaN;

                // Legs are judged one by one only when a multi-pole structure reports in "Worst
                // Leg" mode.
                bool lMultiPole = false;

                if (this is PPLMultiPoleStructure)
                {
                    lMultiPole = (GetValueString("ReportingMode") == "Worst Leg");
                }



                // Guy records are rebuilt for this analysis; each solved angle later gets its own
                // copies that share the static guy data.
                cGuyVectors = null;
                BuildWorkingGuys(pLAC, lInfo);

                
                //=================
                // Solve the entire WindSweep


                double lWindAngle = 0.0;
                // The first sweep covers 0 up to, but not including, 2π in 10° steps: 36 angles.
                double lWindAngleSweepIncrement = Math.PI / 18.0; //10 degree steps
                List<double> lAnglesToProcess = new List<double>();
                List<double> lMaximaBracketsToProcess = new List<double>();
                int lIterationNumber = 0;
                // A fixed wind angle is queued ahead of the full sweep as a one-angle bracket
                // (angle to angle + 0.001) with iteration −1, so the full sweep that follows still
                // runs as iteration 0.
                if (pLAC.cOverrideWind)
                {
                    lIterationNumber = -1;
                    lAnglesToProcess.Add(pLAC.cOverrideWindAngle);
                    lMaximaBracketsToProcess.Add(pLAC.cOverrideWindAngle + 0.001);
                }
                // The full-circle bracket is always queued, so even with an override the whole
                // circle is swept.
                lAnglesToProcess.Add(0);
                lMaximaBracketsToProcess.Add(2.0 * Math.PI);
                gBuildingPoleLoadInfoProgressMax = 90;

                // Brackets are taken from the front of the queue, each as a start angle and a
                // clamp swept at the current increment. Refinement happens only when the queue
                // runs empty and the increment is still at least 1°.
                do
                {
                    double lWindAngleStartingPoint = lAnglesToProcess[0];
                    lAnglesToProcess.RemoveAt(0);
                    double lClampingAngle = lMaximaBracketsToProcess[0];
                    lMaximaBracketsToProcess.RemoveAt(0);
                    lWindAngle = lWindAngleStartingPoint;
                    while (lWindAngle < lClampingAngle)
                    {
                        // Returns the partly filled info at once; the progress value is not reset
                        // on this path.
                        if (PPLMain.tRequestPoleInfoUpdate)
                        {
                            return lInfo; //< don't waste our time, we're antiquated
                        }
                        gBuildingPoleLoadInfoProgressVal += 1;

                        pLAC.cWindAngle = lWindAngle;
                        // The last argument is true once the first full sweep is done. A forces
                        // object already flagged as processed is not solved again.
                        lInfo.cForces = lInfo.cForcesAtWindAngles.ForceListAtWindAngleAndPressure(this, pLAC, lWindAngle, pLAC.cWindPressure, (lIterationNumber > 0));
                        if (lInfo.cForces.cSweepHasBeenProcessed == false)
                        {
                            lInfo.cForces.cSweepHasBeenProcessed = true;
                            //build the pole section FEM

                            PriteNex.FiniteElementBase lFEM = null;

                            // Each angle gets its own engine: built with loads, given capacities,
                            // solved, then iterated for P-Delta, and stored by wind angle. A
                            // failed build or solve throws and ends the analysis.
                            lFEM = new PriteNex.PPLFEM_GEN2(femAuthKey);


                            StringCollection lErrors = new StringCollection();
                            if (BuildFiniteElementModel(lFEM, ref pLAC.cEnvironment, ref pLAC, lErrors, true))
                            {
                                SetFiniteElementCapacities(lFEM, lInfo as PoleLoadInfoFEM);
                                // Capacities must be set before solving, since
                                // SetFiniteElementCapacities writes them into the beam materials
                                // the engine uses.
                                if (!lFEM.Solve(pLAC.cEnvironment.Algorithm))
                                {
                                    PPLMain.DebugAssert(false, "failed to solve");
                                    throw new Exception("failed to solve");
                                }
                                // P-Delta re-solves the same engine, so results stored below
                                // include the second-order moments.
                                ApplyPDelta(lFEM, pLAC);
                                PPLMain.DebugAssert(!lResultLoadInfo.cEngineAtWindAngles.ContainsKey(lWindAngle), "already solved at this wind angle");

                                // Keyed by the exact angle value; the final lookup after the sweep
                                // needs an angle that was solved here.
                                lResultLoadInfo.cEngineAtWindAngles.Add(lWindAngle, lFEM);
                                if (cGuyVectors != null)
                                {
                                    //update the pole's representative guys with the data from this iteration
                                    foreach (GuyVectorWorkingClass lGuy in cGuyVectors)
                                    {
                                        // Each guy gets a fresh record that shares cGuyInfo. Its
                                        // beams are taken from this engine by matching Tag to the
                                        // guy brace, and its solved tension is added to the guy's
                                        // force summaries, scaled by the guy overload factors.
                                        GuyVectorWorkingClass lVector = new GuyVectorWorkingClass();
                                        lVector.Copy(lGuy);

                                        PPLMain.DebugAssert(lVector.cSolver == GuyVectorWorkingClass.SOLVER.FEM);

                                        lVector.cBeams = new List<PriteNex.Beam>();
                                        foreach (PriteNex.Beam lBeam in lFEM.cBeams)
                                        {
                                            // Beams are matched by reference equality of Tag with
                                            // the guy brace, so every segment the model built for
                                            // that guy is included.
                                            if (lBeam.Tag == lGuy.cGuyInfo.cGuyBrace)
                                                lVector.cBeams.Add(lBeam);
                                        }
                                        PPLMain.DebugAssert(lVector.cBeams.Count > 0);
                                        double lTensionInPounds = lVector.cTensionLbs;
                                        foreach (ForceSummary lSummary in lInfo.cForces.cBasicForces)
                                        {
                                            if (lSummary.cElement == lGuy.cGuyInfo.cGuyBrace)
                                            {
                                                // The secondary summary of a guy takes the strut-end
                                                // forces; the main summary takes the bolt forces.
                                                // Both use the same angle, cForceAngle, for the
                                                // horizontal part.
                                                if (lSummary.cIsSecondaryForce == true)
                                                {

                                                    double lVerticalLoadInLbs = lGuy.cGuyInfo.VerticalForceAtStrutEnd(lTensionInPounds);
                                                    lVerticalLoadInLbs *= pLAC.GetAppliedGuyVerticalOLF();
                                                    lSummary.cTensionLoadComponent.AddVerticalForce(lVerticalLoadInLbs, pLAC.GetAppliedGuyVerticalOLF());

                                                    double lHorizontalMag = lGuy.cGuyInfo.HorizontalForceAtStrut(lTensionInPounds);
                                                    double lHorizontalAngle = lGuy.cGuyInfo.cForceAngle;
                                                    lHorizontalMag *= pLAC.GetAppliedGuyTensionOLF();

                                                    lSummary.cTensionLoadComponent.AddHorizontalForce(lHorizontalAngle, lHorizontalMag, pLAC.GetAppliedGuyTensionOLF());
                                                }
                                                else
                                                {

                                                    double lVerticalLoadInLbs = lGuy.cGuyInfo.VerticalForceAtBolt(lTensionInPounds);
                                                    lVerticalLoadInLbs *= pLAC.GetAppliedGuyVerticalOLF();
                                                    lSummary.cTensionLoadComponent.AddVerticalForce(lVerticalLoadInLbs, pLAC.GetAppliedGuyVerticalOLF());

                                                    double lHorizontalMag = lGuy.cGuyInfo.HorizontalForceAtBolt(lTensionInPounds);
                                                    double lHorizontalAngle = lGuy.cGuyInfo.cForceAngle;
                                                    lHorizontalMag *= pLAC.GetAppliedGuyTensionOLF();

                                                    lSummary.cTensionLoadComponent.AddHorizontalForce(lHorizontalAngle, lHorizontalMag, pLAC.GetAppliedGuyTensionOLF());
                                                }
                                            }
                                        }

                                        // The highest tension and the angle where it occurred are
                                        // written to the shared cGuyInfo, so the maximum survives
                                        // across all per-angle copies.
                                        if (lTensionInPounds > lVector.cGuyInfo.cHighestObservedTensionLbs)
                                        {
                                            lVector.cGuyInfo.cHighestObservedTensionLbs = lTensionInPounds;
                                            lVector.cGuyInfo.cWindAtHighestObservedTensionLbs = lWindAngle;
                                        }

                                        lInfo.cForces.cGuyVectors.Add(lVector);
                                    }
                                }


                                //set the master list to the most recent guy objects
                                cGuyVectors = lInfo.cForces.cGuyVectors;



                                // Worst-leg mode evaluates each leg on this engine, and under a
                                // wind override only that angle counts. The leg with the highest
                                // groundline ratio wins by a strict greater-than. Beams tagged
                                // with the leg are judged by end-1 moment magnitude over capacity
                                // at their lower node, compared with IsWorse.
                                if (lMultiPole) //Worst leg mode
                                {
                                    PPLMain.DebugAssert(lResultLoadInfo is PoleLoadInfoMultiPoleFEM);
                                    foreach (PPLPole lEachLeg in (lResultLoadInfo as PoleLoadInfoMultiPoleFEM).cLegs)
                                    {
                                        lResultLoadInfo.LegBeingProcessed = lEachLeg;
                                        lResultLoadInfo.cCurrentEngine = lFEM;
                                        // Without an override every angle counts; with one, only
                                        // the exact override angle updates the worst values.
                                        if (!pLAC.cOverrideWind || (pLAC.cOverrideWind && pLAC.cOverrideWindAngle == lWindAngle))
                                        {
                                            double lTempMomentMagnitude = lResultLoadInfo.BendingMomentAtHeight(null);
                                            double lTempMomentCapacity = lResultLoadInfo.BendingMomentCapacityAtHeight(0.0f);
                                            double lTempPercentMargin = lTempMomentMagnitude / lTempMomentCapacity;
                                            if (double.IsNaN(lMaximumCapLegWithGuyMinCapPercent))
                                            {
                                                //first pass save everything
                                                lMaximumCapLeg = lMinCapLeg = lResultLoadInfo.LegBeingProcessed;
                                                lMaximumCapLegWithGuyMinCapLbs = lMinCapLegWithGuyMinCapLbs = lTempMomentMagnitude;
                                                lFirstMomentGCU = lFirstMomentMCU = lTempMomentMagnitude;
                                                lMaximumCapLegWithGuyMinCapPercent = lMinCapLegWithGuyMinCapPercent = lTempPercentMargin;
                                                lWindAngleResult = lWindAngleResult2 = lWindAngle;
                                            }
                                            else
                                            {
                                                // A strict greater-than here, not IsWorse, so a tie
                                                // keeps the earlier leg.
                                                if (lTempPercentMargin > lMaximumCapLegWithGuyMinCapPercent)
                                                {
                                                    lMaximumCapLeg = lResultLoadInfo.LegBeingProcessed;
                                                    lMaximumCapLegWithGuyMinCapLbs = lTempMomentMagnitude;
                                                    lMaximumCapLegWithGuyMinCapPercent = lTempPercentMargin;
                                                    lWindAngleResult = lWindAngle;
                                                }
                                                double lTempMinLbs = 0.0f;
                                                foreach (PriteNex.Beam lBeam in lFEM.cBeams)
                                                {
                                                    if (lBeam.Tag == lEachLeg)
                                                    {
                                                        // Moment magnitude combines both bending axes and
                                                        // divides by 12. With Myy 120,000 and Mzz 90,000
                                                        // this gives 150,000/12 = 12,500; against a capacity
                                                        // of 25,000 the ratio is 0.5.
                                                        double lBeamMoment1 = Math.Sqrt(Math.Pow(lBeam.cEndForces1.cMyy, 2) + Math.Pow(lBeam.cEndForces1.cMzz, 2)) / 12;
                                                        double lBeamMomentCap = lResultLoadInfo.BendingMomentCapacityAtHeight(lBeam.cNode1.cCoordinateZ);
                                                        lTempMinLbs = lBeamMoment1 / lBeamMomentCap;
                                                        if (IsWorse(lTempMinLbs, lMinCapLegWithGuyMinCapPercent))
                                                        {
                                                            lMinCapLeg = lResultLoadInfo.LegBeingProcessed;
                                                            lMinCapLegWithGuyMinCapLbs = lBeamMoment1;
                                                            lMinCapLegWithGuyMinCapPercent = lTempMinLbs;
                                                            lWindAngleResult2 = lWindAngle;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Single-structure mode works as the worst-leg branch, but
                                    // compares groundline ratios with IsWorse and judges beams
                                    // tagged with this pole, or with the leg being processed when
                                    // the info is multi-pole.
                                    lResultLoadInfo.cCurrentEngine = lFEM;
                                    if (!pLAC.cOverrideWind || (pLAC.cOverrideWind && pLAC.cOverrideWindAngle == lWindAngle))
                                    {
                                        double lTempMomentMagnitude = lResultLoadInfo.BendingMomentAtHeight(null);
                                        double lTempMomentCapacity = lResultLoadInfo.BendingMomentCapacityAtHeight(0.0f);
                                        double lTempPercentMargin = lTempMomentMagnitude / lTempMomentCapacity;
                                        if (double.IsNaN(lMaximumCapLegWithGuyMinCapPercent))
                                        {
                                            //first pass save everything
                                            lMaximumCapLegWithGuyMinCapLbs = lMinCapLegWithGuyMinCapLbs = lTempMomentMagnitude;
                                            lFirstMomentGCU = lFirstMomentMCU = lTempMomentMagnitude;
                                            lMaximumCapLegWithGuyMinCapPercent = lMinCapLegWithGuyMinCapPercent = lTempPercentMargin;
                                            lWindAngleResult = lWindAngleResult2 = lWindAngle;
                                        }
                                        else
                                        {
                                            // IsWorse needs a rise of more than 1e-6, so an equal
                                            // ratio at a later angle keeps the earlier angle.
                                            if (IsWorse(lTempPercentMargin, lMaximumCapLegWithGuyMinCapPercent))
                                            {
                                                lMaximumCapLegWithGuyMinCapLbs = lTempMomentMagnitude;
                                                lMaximumCapLegWithGuyMinCapPercent = lTempPercentMargin;
                                                lWindAngleResult = lWindAngle;
                                            }
                                            double lTempMinLbs = 0.0f;
                                            PPLPole lLeg = this;
                                            if (lResultLoadInfo is PoleLoadInfoMultiPoleFEM)
                                            {
                                                lLeg = (lResultLoadInfo as PoleLoadInfoMultiPoleFEM).LegBeingProcessed;
                                            }
                                            foreach (PriteNex.Beam lBeam in lFEM.cBeams)
                                            {
                                                if (lBeam.Tag == lLeg)
                                                {
                                                    double lBeamMoment1 = Math.Sqrt(Math.Pow(lBeam.cEndForces1.cMyy, 2) + Math.Pow(lBeam.cEndForces1.cMzz, 2)) / 12;
                                                    double lBeamMomentCap = lResultLoadInfo.BendingMomentCapacityAtHeight(lBeam.cNode1.cCoordinateZ);
                                                    lTempMinLbs = lBeamMoment1 / lBeamMomentCap;
                                                    if (IsWorse(lTempMinLbs, lMinCapLegWithGuyMinCapPercent))
                                                    {
                                                        lMinCapLegWithGuyMinCapLbs = lBeamMoment1;
                                                        lMinCapLegWithGuyMinCapPercent = lTempMinLbs;
                                                        lWindAngleResult2 = lWindAngle;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                            }
                            else
                            {
                                PPLMain.DebugAssert(false, "failed to build model");
                                throw new Exception("failed to build model");
                            }
                        }
                        lWindAngle = lWindAngle + lWindAngleSweepIncrement;
                    }
                    // After the last bracket, new brackets of ± the current increment are queued
                    // around each distinct worst angle. The increment then drops: to π/32 (5.625°)
                    // after the first sweep, then halving through π/64 and π/128 to π/256. After
                    // the π/256 (about 0.70°) sweep no more brackets are added. A worst angle of
                    // 40° gives 30° to 50° at 5.625°: 30, 35.625, 41.25, 46.875.
                    if ((lAnglesToProcess.Count == 0) && (lWindAngleSweepIncrement >= (Math.PI / 180.0)))
                    {
                        // UniqueAngleList drops NaN and near-duplicates, so the GCU and MCU worst
                        // angles share one bracket when they lie within 5°.
                        UniqueAngleList lAnglesToEvaluate = new UniqueAngleList();
                        lAnglesToEvaluate.Add(lWindAngleResult);
                        lAnglesToEvaluate.Add(lWindAngleResult2);
                        // A worst value more than 5% from the first moment seen also asks for its
                        // angle, which UniqueAngleList accepts only if it is not already listed.
                        if (DoubleMaxima(lFirstMomentGCU, lMaximumCapLegWithGuyMinCapLbs))
                            lAnglesToEvaluate.Add(lWindAngleResult);
                        if (DoubleMaxima(lFirstMomentMCU, lMinCapLegWithGuyMinCapLbs))
                            lAnglesToEvaluate.Add(lWindAngleResult2);

                        foreach (double d in lAnglesToEvaluate.cAngles)
                        {
                            lAnglesToProcess.Add(d - lWindAngleSweepIncrement);
                            lMaximaBracketsToProcess.Add(d + lWindAngleSweepIncrement);
                        }

                        //after the first sweep switch to finer steps around the maxima
                        if (lIterationNumber == 0)
                        {
                            lWindAngleSweepIncrement = Math.PI / 16.0;
                        }
                        lWindAngleSweepIncrement = lWindAngleSweepIncrement / 2.0f;
                    }
                    lIterationNumber++;
                }

                while (lAnglesToProcess.Count > 0);

                //Grab the wind angle from the most current iteration
                if (pLAC.cOverrideWind)
                {                    
                    pLAC.cWindAngle = pLAC.cOverrideWindAngle;
                }
                else
                {
                    pLAC.cWindAngle = lWindAngleResult2;
                }

                // Forces at the chosen angle are fetched again: the override angle, or otherwise
                // the per-beam (MCU) worst angle. The engine solved at exactly that angle becomes
                // current, and the guy list becomes that angle's.
                lInfo.cForces = lInfo.cForcesAtWindAngles.ForceListAtWindAngleAndPressure(this, pLAC, pLAC.cWindAngle, pLAC.cWindPressure, (lIterationNumber > 0)); //cache forces at wind angle
                lResultLoadInfo.cCurrentEngine = lResultLoadInfo.cEngineAtWindAngles[pLAC.cWindAngle];
                cGuyVectors = lInfo.cForces.cGuyVectors;

                // The FEM sweep writes the same values into the no-guys and with-guys slots.
                lResultLoadInfo.worstPercent_GCU_NoGuys = lMaximumCapLegWithGuyMinCapPercent;
                lResultLoadInfo.worst_GCU_NoGuys = lMaximumCapLegWithGuyMinCapLbs;
                lResultLoadInfo.worstAngle_GCU_NoGuys = lWindAngleResult;
                lResultLoadInfo.worstPercent_GCU_WithGuys = lMaximumCapLegWithGuyMinCapPercent;
                lResultLoadInfo.worst_GCU_WithGuys = lMaximumCapLegWithGuyMinCapLbs;
                lResultLoadInfo.worstAngle_GCU_WithGuys = lWindAngleResult;

                lResultLoadInfo.worstPercent_MCU_NoGuys = lMinCapLegWithGuyMinCapPercent;
                lResultLoadInfo.worst_MCU_NoGuys = lMinCapLegWithGuyMinCapLbs;
                lResultLoadInfo.worstAngle_MCU_NoGuys = lWindAngleResult2;
                lResultLoadInfo.worstPercent_MCU_WithGuys = lMinCapLegWithGuyMinCapPercent;
                lResultLoadInfo.worst_MCU_WithGuys = lMinCapLegWithGuyMinCapLbs;
                lResultLoadInfo.worstAngle_MCU_WithGuys = lWindAngleResult2;
                


                // In worst-leg mode the leg with the worst beam ratio becomes the processed leg
                // and the active version, which also clears the active flag on its siblings.
                if (lMultiPole)
                {
                    lResultLoadInfo.LegBeingProcessed = lMinCapLeg;
                    lMinCapLeg.ActiveVersion = true;
                }

                // Centroids are built after the final forces are cached, then cross arms, anchors
                // and guys receive statuses from the info.
                lInfo.BuildLoadCentroids();

                foreach (PPLElement lChild in this.Children)
                {
                    if (lChild is PPLCrossArm)
                    {
                        (lChild as PPLCrossArm).SetCrossArmStatus(lInfo);
                    }
                    else if (lChild is PPLAnchor)
                    {
                        // Anchor status is set only when the info returns a summary for the
                        // anchor.
                        PPLAnchor lChildAnchor = lChild as PPLAnchor;
                        PPLAnchor.AnchorReportingSummary lAnchorReportingSummary = lInfo.GetAnchorReportingSummary(lChildAnchor);
                        if (lAnchorReportingSummary != null)
                        {
                            lChildAnchor.cAnchorStatus = lAnchorReportingSummary.cAnchorReportingStatus;
                        }
                        foreach (PPLElement lGuyBraceAsChild in lChildAnchor.Children)
                        {
                            if (lGuyBraceAsChild is PPLGuyBrace)
                            {
                                PPLGuyBrace lGuyBrace = lGuyBraceAsChild as PPLGuyBrace;
                                PPLGuyBrace.GuyBraceReportingSummary lReport = lInfo.GetGuyBraceReportingSummary(lGuyBrace);
                                if (lReport != null)
                                {
                                    lGuyBrace.cGuyStatus = lReport.cReportingStatus;
                                    double lStrutTotalAppliedLoadLbs = lReport.GetTotalAppliedStrutLoadLbs(lInfo);
                                    if (lStrutTotalAppliedLoadLbs > 0)
                                    {
                                        // A strut above 85% of its allowable load is near
                                        // capacity, and at 100% or more it fails. With 10,000 lbs
                                        // allowed, 9,000 is near capacity and 10,000 fails. Below
                                        // 85%, or with no applied load, the status is left
                                        // unchanged.
                                        if (lStrutTotalAppliedLoadLbs > lReport.cAllowableStrutLoadLbs * 0.85)
                                            lGuyBrace.cStrutStatus = PPLGuyBrace.GuyBraceReportingSummary.REPORTING_STATUS.NearCapacity;
                                        if (lStrutTotalAppliedLoadLbs >= lReport.cAllowableStrutLoadLbs)
                                            lGuyBrace.cStrutStatus = PPLGuyBrace.GuyBraceReportingSummary.REPORTING_STATUS.Fail;
                                    }
                                }
                            }
                        }
                    }
                }

                gBuildingPoleLoadInfoProgressVal = 0;
                return lResultLoadInfo;
            }
            else
            {
                PPLMain.DebugAssert(pLAC.SolverType == LoadAnalysisConstants.SOLVER.OCP);

                // OCP scores each angle with CapacityUtilizationSweep, first without guys and
                // spans and, when guys exist, again with them. It keeps the worst percent, angle
                // and moment for both GCU and MCU. When a new worst replaces an old one, the old
                // angle and value are kept as priors, so a separate peak can be refined as well.
                cGuyVectors = null;
                BuildWorkingGuys(pLAC, lInfo);

                double lMoment = 0.0;
                double lCapUtilPerc = 0.0;
                double lMomentComparedToCap = 0.0;
                double lMomentCapUtilPerc = 0.0;
                double lFinalCapacityPsi = 0.0;

                //previous worst angles and values, kept to detect a second maximum
                double lPriorAngle_GCU_NoGuys = double.NaN;
                double lPriorAngle_GCU_WithGuys = double.NaN;
                double lPriorAngle_MCU_NoGuys = double.NaN;
                double lPriorAngle_MCU_WithGuys = double.NaN;
                double lPrior_GCU_NoGuys = double.NaN;
                double lPrior_GCU_WithGuys = double.NaN;
                double lPrior_MCU_NoGuys = double.NaN;
                double lPrior_MCU_WithGuys = double.NaN;

                //=================
                // Solve the entire WindSweep
                double lWindAngle = 0.0;
                // Same sweep schedule as the FEM branch: 10° steps over the full circle, then
                // refinement brackets.
                double lWindAngleSweepIncrement = Math.PI / 18.0; //10 degree steps
                List<double> lAnglesToProcess = new List<double>();
                List<double> lMaximaBracketsToProcess = new List<double>();
                int lIterationNumber = 0;
                if (pLAC.cOverrideWind)
                {
                    lIterationNumber = -1;
                    lAnglesToProcess.Add(pLAC.cOverrideWindAngle);
                    lMaximaBracketsToProcess.Add(pLAC.cOverrideWindAngle + 0.001);
                }
                lAnglesToProcess.Add(0);
                lMaximaBracketsToProcess.Add(2.0 * Math.PI);
                gBuildingPoleLoadInfoProgressMax = 90;

                // Brackets are consumed front first, as in the FEM branch, and refinement waits
                // until the queue is empty.
                do
                {
                    double lWindAngleStartingPoint = lAnglesToProcess[0];
                    lAnglesToProcess.RemoveAt(0);
                    double lClampingAngle = lMaximaBracketsToProcess[0];
                    lMaximaBracketsToProcess.RemoveAt(0);
                    lWindAngle = lWindAngleStartingPoint;
                    while (lWindAngle < lClampingAngle)
                    {
                        if (PPLMain.tRequestPoleInfoUpdate)
                        {
                            return lInfo; //< don't waste our time, we're antiquated
                        }
                        gBuildingPoleLoadInfoProgressVal += 1;

                        pLAC.cWindAngle = lWindAngle;
                        lInfo.cForces = lInfo.cForcesAtWindAngles.ForceListAtWindAngleAndPressure(this, pLAC, lWindAngle, pLAC.cWindPressure, (lIterationNumber > 0));
                        if (lInfo.cForces.cSweepHasBeenProcessed == false)
                        {
                            lInfo.cForces.cSweepHasBeenProcessed = true;
                            // The first call passes false, so the no-guys scores exclude both guys
                            // and spans.
                            lInfo.CapacityUtilizationSweep(false, //don't include guys or spans
                                out lMoment,
                                out lCapUtilPerc,
                                out lMomentComparedToCap,
                                out lMomentCapUtilPerc,
                                out lFinalCapacityPsi);

                            if (lCapUtilPerc > lInfo.worstPercent_GCU_NoGuys)
                            {
                                // A previous worst is remembered only when it had a real angle, so
                                // the first recorded maximum leaves the priors as NaN.
                                if (!double.IsNaN(lInfo.worstAngle_GCU_NoGuys))
                                {
                                    lPriorAngle_GCU_NoGuys = lInfo.worstAngle_GCU_NoGuys;
                                    lPrior_GCU_NoGuys = lInfo.worst_GCU_NoGuys;
                                }
                                lInfo.worstAngle_GCU_NoGuys = lWindAngle;
                                lInfo.worstPercent_GCU_NoGuys = lCapUtilPerc;
                                lInfo.worst_GCU_NoGuys = lMoment;
                            }
                            if (lMomentCapUtilPerc > lInfo.worstPercent_MCU_NoGuys)
                            {
                                if (!double.IsNaN(lInfo.worstAngle_MCU_NoGuys))
                                {
                                    lPriorAngle_MCU_NoGuys = lInfo.worstAngle_MCU_NoGuys;
                                    lPrior_MCU_NoGuys = lInfo.worst_MCU_NoGuys;
                                }
                                lInfo.worstAngle_MCU_NoGuys = lWindAngle;
                                lInfo.worstPercent_MCU_NoGuys = lMomentCapUtilPerc;
                                lInfo.worst_MCU_NoGuys = lMomentComparedToCap;
                            }

                            // Without guys the with-guys results are the no-guys results, so later
                            // code can read either set.
                            if (cGuyVectors == null)
                            {
                                //copy the no guys data over to the with guys data
                                lInfo.worstPercent_GCU_WithGuys = lInfo.worstPercent_GCU_NoGuys;
                                lInfo.worstAngle_GCU_WithGuys = lInfo.worstAngle_GCU_NoGuys;
                                lInfo.worst_GCU_WithGuys = lInfo.worst_GCU_NoGuys;
                                lInfo.worstPercent_MCU_WithGuys = lInfo.worstPercent_MCU_NoGuys;
                                lInfo.worstAngle_MCU_WithGuys = lInfo.worstAngle_MCU_NoGuys;
                                lInfo.worst_MCU_WithGuys = lInfo.worst_MCU_NoGuys;
                            }
                            else
                            {
                                // With guys, a second sweep includes guys and spans and keeps its
                                // own worst values and priors.
                                lInfo.CapacityUtilizationSweep(true, //include guys and spans
                                out   lMoment,
                                out   lCapUtilPerc,
                                out   lMomentComparedToCap,
                                out   lMomentCapUtilPerc,
                                out   lFinalCapacityPsi);
                                if (lCapUtilPerc > lInfo.worstPercent_GCU_WithGuys)
                                {
                                    if (!double.IsNaN(lInfo.worstAngle_GCU_WithGuys))
                                    {
                                        lPriorAngle_GCU_WithGuys = lInfo.worstAngle_GCU_WithGuys;
                                        lPrior_GCU_WithGuys = lInfo.worst_GCU_WithGuys;
                                    }
                                    lInfo.worstAngle_GCU_WithGuys = lWindAngle;
                                    lInfo.worstPercent_GCU_WithGuys = lCapUtilPerc;
                                    lInfo.worst_GCU_WithGuys = lMoment;
                                }
                                if (lMomentCapUtilPerc > lInfo.worstPercent_MCU_WithGuys)
                                {
                                    if (!double.IsNaN(lInfo.worstAngle_MCU_WithGuys))
                                    {
                                        lPriorAngle_MCU_WithGuys = lInfo.worstAngle_MCU_WithGuys;
                                        lPrior_MCU_WithGuys = lInfo.worst_MCU_WithGuys;
                                    }
                                    lInfo.worstAngle_MCU_WithGuys = lWindAngle;
                                    lInfo.worstPercent_MCU_WithGuys = lMomentCapUtilPerc;
                                    lInfo.worst_MCU_WithGuys = lMomentComparedToCap;
                                }
                            }
                        }
                        lWindAngle = lWindAngle + lWindAngleSweepIncrement;
                    }
                    // Refinement follows the same increment schedule as the FEM branch, bracketing
                    // each distinct current worst angle.
                    if ((lAnglesToProcess.Count == 0) && (lWindAngleSweepIncrement >= (Math.PI / 180.0)))
                    {
                        UniqueAngleList lAnglesToEvaluate = new UniqueAngleList();
                        lAnglesToEvaluate.Add(lInfo.worstAngle_GCU_NoGuys);
                        lAnglesToEvaluate.Add(lInfo.worstAngle_GCU_WithGuys);
                        lAnglesToEvaluate.Add(lInfo.worstAngle_MCU_NoGuys);
                        lAnglesToEvaluate.Add(lInfo.worstAngle_MCU_WithGuys);
                        // A prior maximum more than 5% away from the current worst also gets a
                        // bracket, so a distinct second peak found earlier is refined too; NaN
                        // priors are skipped.
                        if (DoubleMaxima(lPrior_GCU_NoGuys, lInfo.worst_GCU_NoGuys))
                            lAnglesToEvaluate.Add(lPriorAngle_GCU_NoGuys);
                        if (DoubleMaxima(lPrior_GCU_WithGuys, lInfo.worst_GCU_WithGuys))
                            lAnglesToEvaluate.Add(lPriorAngle_GCU_WithGuys);
                        if (DoubleMaxima(lPrior_MCU_NoGuys, lInfo.worst_MCU_NoGuys))
                            lAnglesToEvaluate.Add(lPriorAngle_MCU_NoGuys);
                        if (DoubleMaxima(lPrior_MCU_WithGuys, lInfo.worst_MCU_WithGuys))
                            lAnglesToEvaluate.Add(lPriorAngle_MCU_WithGuys);

                        foreach (double d in lAnglesToEvaluate.cAngles)
                        {
                            lAnglesToProcess.Add(d - lWindAngleSweepIncrement);
                            lMaximaBracketsToProcess.Add(d + lWindAngleSweepIncrement);
                        }

                        if (lIterationNumber == 0)
                        {
                            lWindAngleSweepIncrement = Math.PI / 16.0;
                        }
                        lWindAngleSweepIncrement = lWindAngleSweepIncrement / 2.0;
                    }
                    // On the override iteration the stresses are saved; they are restored after
                    // the sweep so the reported stresses belong to the override angle.
                    if (lIterationNumber == -1)
                    {
                        lInfo.PushCurrentStresses();
                    }
                    lIterationNumber++;
                }
                while (lAnglesToProcess.Count > 0);

                // With an override, the forces and guy list come from the override angle and the
                // saved stresses are restored.
                if (pLAC.cOverrideWind)
                {
                    pLAC.cWindAngle = pLAC.cOverrideWindAngle;
                    ForcesAtWindAngles.BasicForces lFinalForces = lInfo.cForcesAtWindAngles.ForceListAtWindAngleAndPressure(this, pLAC, pLAC.cWindAngle, pLAC.cWindPressure, false);
                    cGuyVectors = lFinalForces.cGuyVectors;
                    lInfo.PopCurrentStresses();
                    lInfo.cForces = lFinalForces;
                }
                else
                {
                    // Without an override, the worst groundline utilization with guys picks the
                    // reporting angle.
                    pLAC.cWindAngle = lInfo.worstAngle_GCU_WithGuys;
                    ForcesAtWindAngles.BasicForces lFinalForces = lInfo.cForcesAtWindAngles.ForceListAtWindAngleAndPressure(this, pLAC, pLAC.cWindAngle, pLAC.cWindPressure, false);
                    cGuyVectors = lFinalForces.cGuyVectors;
                    lInfo.cForces = lFinalForces;
                }

                //Apply the PDelta
                {
                    // Runs only when cycles are requested and lean is below 10.5°. Each cycle adds
                    // to every force's offset bending a moment equal to the deflection at its
                    // height, divided by 12, times its vertical gravity force, in the direction of
                    // the deflection. The same moment is loaded into the beam at that height. Six
                    // inches of deflection under 800 lbs adds 400.
                    int lPDeltaCycles = pLAC.PDeltaCycles;
                    if (lPDeltaCycles > 0 && Math.Abs(GetValueDouble("LeanAmount")) < Deg2Rad(10.5))
                    {
                        List<double> Deflections = new List<double>();
                        List<double> Angles = new List<double>();
                        // The list sizes come from the height above ground plus 11 in, in 12-in
                        // steps from 48 in.
                        double lPoleLengthUnderLoad = lInfo.cLengthInInches - lInfo.cBuryDepthInInches+11;
                        for (double lHeightBetweenCalcs = 48; lHeightBetweenCalcs <= lPoleLengthUnderLoad; lHeightBetweenCalcs = lHeightBetweenCalcs + 12.0)
                        {
                            Deflections.Add(0.0);
                            Angles.Add(0.0);
                        }

                        // Each cycle reuses the same beam; Save records its state so later cycles
                        // measure only the new deflection.
                        for (int lLoopAttempts = 0; lLoopAttempts < lPDeltaCycles; lLoopAttempts++)
                        {
                            EulerBeam lDeLayedBeam = lInfo.cForces.cBeamWithLoadFactorsApplied;
                            lDeLayedBeam.Save();
                            foreach (ForceSummary lForce in lInfo.cForces.cBasicForces)
                            {
                                EulerBeam.Node lEBeamDeflectionNode = lDeLayedBeam.GetNode(lForce.cHeightOfForceApplicationAboveGLinInches);
                                double VertComp = lForce.cGravityLoadComponent.cForceVertical;
                                double lMagnitude = 0.0f;
                                double lAngle = 0.0f;
                                // The first cycle uses total deflection; later cycles use
                                // deflection relative to the state saved at the start of that
                                // cycle, so moments are not counted twice.
                                if (lLoopAttempts == 0)
                                {
                                    lMagnitude = lEBeamDeflectionNode.MagnitudeOfDeflection;
                                    lAngle = lEBeamDeflectionNode.AngleOfDeflection;
                                }
                                else
                                {
                                    lMagnitude = lEBeamDeflectionNode.MagnitudeOfDeflectionComparedToSaved;
                                    lAngle = lEBeamDeflectionNode.AngleOfDeflectionComparedToSaved;
                                }
                                // The deflection is divided by 12 before multiplying by the
                                // vertical force, giving the moment arm contribution in feet.
                                double lMomentArmLength = lMagnitude / 12.0f * VertComp;
                                lForce.cOffsetBendingLoadComponent.AddBending(lAngle, lMomentArmLength, lForce.cOffsetBendingLoadComponent.FactorApplied);//updates the force summaries

                                // Loading the beam at the force height makes the next cycle's
                                // deflection include this cycle's added moments.
                                lInfo.cForces.cBeamWithLoadFactorsApplied.AddMomentLoad(lAngle, lMomentArmLength, lForce.cHeightOfForceApplicationAboveGLinInches);
                            }
                        }
                    }


                    // Centroids and statuses are built after P-Delta, so they include the added
                    // moments.
                    lInfo.BuildLoadCentroids();

                    foreach (PPLElement lChild in this.Children)
                    {
                        if (lChild is PPLCrossArm)
                        {
                            (lChild as PPLCrossArm).SetCrossArmStatus(lInfo);
                        }
                        else if (lChild is PPLAnchor)
                        {
                            foreach (PPLElement lAnchorChildElement in lChild.Children)
                            {
                                if (lAnchorChildElement is PPLGuyBrace)
                                {
                                    PPLGuyBrace lGuyBrace = lAnchorChildElement as PPLGuyBrace;
                                    PPLGuyBrace.GuyBraceReportingSummary lReport = lInfo.GetGuyBraceReportingSummary(lGuyBrace);
                                    if (lReport != null)
                                    {
                                        lGuyBrace.cGuyStatus = lReport.cReportingStatus;
                                        double lStrutTotalAppliedLoadLbs = lReport.GetTotalAppliedStrutLoadLbs(lInfo);
                                        if (lStrutTotalAppliedLoadLbs > 0)
                                        {
                                            if (lStrutTotalAppliedLoadLbs > lReport.cAllowableStrutLoadLbs * 0.85)
                                                lGuyBrace.cStrutStatus = PPLGuyBrace.GuyBraceReportingSummary.REPORTING_STATUS.NearCapacity;
                                            if (lStrutTotalAppliedLoadLbs >= lReport.cAllowableStrutLoadLbs)
                                                lGuyBrace.cStrutStatus = PPLGuyBrace.GuyBraceReportingSummary.REPORTING_STATUS.Fail;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                gBuildingPoleLoadInfoProgressVal = 0;
                return lInfo;
            }
        }

        /// <summary>
        /// Applies P-Delta moments to a solved model and solves it again for each cycle
        /// </summary>
        /// <param name="pEngine"></param>
        /// <param name="pLAC"></param>
        public void ApplyPDelta(PriteNex.FiniteElementBase pEngine, LoadAnalysisConstants pLAC)
        {
            int lPDeltaCycles = pLAC.PDeltaCycles;
            // Skipped when no cycles are set or lean is 10.5° or more, the same rule as the OCP
            // branch.
            if (lPDeltaCycles > 0 && Math.Abs(GetValueDouble("LeanAmount")) < Deg2Rad(10.5))
            {
                // Only nodes that carry a load, belong to a pole and are unconstrained take part;
                // support nodes and unloaded nodes get no P-Delta moment.
                List<PDeltaNode> lPdeltableNodes = new List<PDeltaNode>();
                foreach (PriteNex.Node lNode in pEngine.cNodes)
                {
                    if ((lNode.cNodeLoad != null) && lNode.Tag is PPLPole && lNode.IsConstrained == false)
                    {
                        lPdeltableNodes.Add(new PDeltaNode(lNode));
                    }
                }

                // Each cycle adds, to a node's X and Y moments, the change in X and Y displacement
                // since the last cycle over 12, times the downward load (−ForceZ), then re-solves.
                // With ForceZ −600 and dX going from 0 to 3 it adds 150; if the next solve moves
                // dX to 3.4, the next cycle adds only 20.
                for (int lLoopAttempts = 0; lLoopAttempts < lPDeltaCycles; lLoopAttempts++)
                {
                    for (int i = 0; i < lPdeltableNodes.Count; i++)
                    {
                        PDeltaNode lPDeltaNode = lPdeltableNodes[i];
                        double lDX = lPDeltaNode.cNode.cDisplacement.cDeltaX;
                        double lDY = lPDeltaNode.cNode.cDisplacement.cDeltaY;
                        lPDeltaNode.cNode.cNodeLoad.cMomentX += ((lDX - lPDeltaNode.cPriorDX) / 12) * -lPDeltaNode.cNode.cNodeLoad.cForceZ;
                        lPDeltaNode.cNode.cNodeLoad.cMomentY += ((lDY - lPDeltaNode.cPriorDY) / 12) * -lPDeltaNode.cNode.cNodeLoad.cForceZ;
                        lPDeltaNode.cPriorDX = lDX;
                        lPDeltaNode.cPriorDY = lDY;
                        // Structs are copied on read, so the updated prior displacements must be
                        // stored back or the next cycle would re-add the full deflection.
                        lPdeltableNodes[i] = lPDeltaNode;
                    }
                    // A failed re-solve throws, ending the analysis the same way a failed first
                    // solve does.
                    if (!pEngine.Solve(pLAC.cEnvironment.Algorithm))
                    {
                        PPLMain.DebugAssert(false, "failed to solve");
                        throw new Exception("failed to solve");
                    }
                }
            }
        }

        /// <summary>
        /// Sets pole beam moment capacities from the bending capacity at the beam's top
        /// (HeightMax), times 12: Y and Z are equal and X is half. A capacity of 5,000 there gives
        /// 60,000 for Y and Z and 30,000 for X. A multi-pole result uses each leg's own info for
        /// beams tagged with that leg.
        /// </summary>
        public void SetFiniteElementCapacities(PriteNex.FiniteElementBase pEngine, PoleLoadInfoFEM pResultLoadInfo)
        {
            PPLMain.DebugAssert(pResultLoadInfo != null, "Assert Fails", "SetFiniteElementCapacities", 1721);
            PPLMain.DebugAssert(pEngine != null, "Assert Fails", "SetFiniteElementCapacities", 1722);

            // Multi-pole results hold per-leg infos; a single pole uses the one info passed in for
            // beams tagged with this pole.
            if (pResultLoadInfo is PoleLoadInfoMultiPoleFEM)
            {
                foreach (KeyValuePair<PPLPole, PoleLoadInfoFEM> lLegPair in (pResultLoadInfo as PoleLoadInfoMultiPoleFEM).cLegInfos)
                {
                    foreach (PriteNex.Beam lBeam in pEngine.cBeams)
                    {
                        if (lBeam.Tag == lLegPair.Key)
                        {
                            lBeam.cMaterial.cCapMomentY = lLegPair.Value.BendingMomentCapacityAtHeight(lBeam.HeightMax) * 12;
                            lBeam.cMaterial.cCapMomentZ = lBeam.cMaterial.cCapMomentY;
                            lBeam.cMaterial.cCapMomentX = lBeam.cMaterial.cCapMomentY * 0.5;
                        }
                    }
                }
            }
            else
            {
                foreach (PriteNex.Beam lBeam in pEngine.cBeams)
                {
                    if (lBeam.Tag == this)
                    {
                        lBeam.cMaterial.cCapMomentY = pResultLoadInfo.BendingMomentCapacityAtHeight(lBeam.HeightMax) * 12;
                        lBeam.cMaterial.cCapMomentZ = lBeam.cMaterial.cCapMomentY;
                        lBeam.cMaterial.cCapMomentX = lBeam.cMaterial.cCapMomentY * 0.5;
                    }
                }
            }
        }





        /// <summary>
        /// Builds one working record per guy brace under an anchor. The anchors come from this
        /// pole's children, from the children of every element under the parent when this pole is a
        /// multi-pole leg, or from its legs' children when it is a multi-pole structure. The list
        /// is created on the first guy, and a multi-pole structure hands the same list to every
        /// leg.
        /// </summary>
        public void BuildWorkingGuys(LoadAnalysisConstants pLAC, PoleLoadInfo pPoleLoadInfo)
        {
            ForcesAtWindAngles.BasicForces lWantTheseGuysMagicValues = null;
            // Collects candidate anchors from one level below this pole, its siblings or its legs;
            // anchors deeper in the tree are not reached.
            List<PPLElement> lFlatListOfParentsAndMultiPoleChildren = new List<PPLElement>();
            if (Parent is PPLMultiPoleStructure)
            {
                foreach (PPLElement lMultiPoleElem in Parent.Children)
                {
                    foreach (PPLElement lPoleElem in lMultiPoleElem.Children)
                    {
                        lFlatListOfParentsAndMultiPoleChildren.Add(lPoleElem);
                    }
                }
            }
            else if (this is PPLMultiPoleStructure)
            {
                foreach (PPLElement lMultiPoleElem in Children)
                {
                    foreach (PPLElement lPoleElem in lMultiPoleElem.Children)
                    {
                        lFlatListOfParentsAndMultiPoleChildren.Add(lPoleElem);
                    }
                }
            }
            else
            {
                foreach (PPLElement lPoleElem in Children)
                {
                    lFlatListOfParentsAndMultiPoleChildren.Add(lPoleElem);
                }
            }

            foreach (PPLElement lAnchorElem in lFlatListOfParentsAndMultiPoleChildren)
            {
                if (lAnchorElem is PPLAnchor)
                {
                    foreach (PPLElement lGuyElem in lAnchorElem.Children)
                    {
                        if (lGuyElem is PPLGuyBrace)
                        {
                            // Forces are built once, at wind angle zero, before the first guy
                            // record is created.
                            if (lWantTheseGuysMagicValues == null)
                            {
                                ForcesAtWindAngles lForces = new ForcesAtWindAngles();
                                lWantTheseGuysMagicValues = lForces.ForceListAtWindAngleAndPressure(this, pLAC, 0.0, pLAC.cWindPressure, false);
                            }

                            // The list is created only when a guy exists, so a pole without guys
                            // keeps cGuyVectors null.
                            if (cGuyVectors == null)
                            {
                                cGuyVectors = new List<GuyVectorWorkingClass>();
                                if (this is PPLMultiPoleStructure)
                                {
                                    foreach (PPLElement lChildElem in Children)
                                    {
                                        if (lChildElem is PPLPole)
                                        {
                                            (lChildElem as PPLPole).cGuyVectors = cGuyVectors;
                                        }
                                    }
                                }
                            }
                            // The solver kind is fixed per record and decides later whether
                            // tension is stored or read from FEM beams.
                            GuyVectorWorkingClass lGuy = new GuyVectorWorkingClass();

                            if (pLAC.SolverType == LoadAnalysisConstants.SOLVER.OCP)
                                lGuy.cSolver = GuyVectorWorkingClass.SOLVER.OCP;
                            else
                                lGuy.cSolver = GuyVectorWorkingClass.SOLVER.FEM;

                            lGuy.cGuyInfo = new GuyVectorWorkingClass.GuyStaticInfo();

                            lGuy.cGuyInfo.cGuyBrace = lGuyElem as PPLGuyBrace;
                            PPLPole lOwnerPole = lGuy.cGuyInfo.cGuyBrace.GetPole();

                            // Records start at zero tension; manual tension below replaces it.
                            lGuy.cTensionLbs = 0.0;

                            lGuy.cGuyInfo.cForceAngle = lGuy.cGuyInfo.cGuyBrace.GetRealWorldCoordinateA();

                            // Guy height from the butt, less this pole's setting depth, gives the
                            // force height above groundline used for capacity, pole radius and
                            // angles.
                            double lForceHgtInInches = lGuy.cGuyInfo.cGuyBrace.GetRealWorldHeightFromButt() - SettingDepth;

                            // The pole's bending capacity at the guy height is recorded on the
                            // guy's static data.
                            lGuy.cGuyInfo.cPoleBendingMomentCapacityAtHeight = pPoleLoadInfo.BendingMomentCapacityAtHeight(lForceHgtInInches);

                            // Only the cable portion of the guy counts toward its length.
                            lGuy.cGuyInfo.cLengthInInches = lGuy.cGuyInfo.cGuyBrace.LengthOfCablePortion();

                            // The anchor's X offset plus the owning pole's groundline radius.
                            lGuy.cGuyInfo.cAnchorDistFromCenterOfPole = lGuy.cGuyInfo.cGuyBrace.Parent.CoordinateX + lOwnerPole.RadiusAtHeight(0);

                            lGuy.cGuyInfo.cModulusOfElasticity = lGuy.cGuyInfo.cGuyBrace.GetValueDouble("ModulusOfElasticity");

                            lGuy.cGuyInfo.cRadiusInInches = lGuy.cGuyInfo.cGuyBrace.GetValueDouble("Diameter") / 2;

                            lGuy.cGuyInfo.cPercentSolid = lGuy.cGuyInfo.cGuyBrace.GetValueDouble("PercentSolid");

                            lGuy.cGuyInfo.cCapacity = lGuy.cGuyInfo.cGuyBrace.GetValueDouble("RTS Strength");

                            lGuy.cGuyInfo.cPoleModulusOfElasticityPSI = lOwnerPole.ModulusOfElasticity;

                            lGuy.cGuyInfo.cForceHeightFeet = lForceHgtInInches / 12.0;
                            double lPoleRadiusInInches = lOwnerPole.RadiusAtHeight(lForceHgtInInches);
                            lGuy.cGuyInfo.cPoleRadiusInFeetAtGuyHeight = lPoleRadiusInInches / 12.0;

                            string lGuyTypeString = lGuy.cGuyInfo.cGuyBrace.TypeString;

                            // The type string marks pushbraces, span/head guys and sidewalk guys.
                            // Span guys and braces have no anchor rod above ground.
                            lGuy.cGuyInfo.cIsBrace = (lGuyTypeString == "Pushbrace");
                            lGuy.cGuyInfo.cIsSpanGuy = (lGuyTypeString == "Span/Head");
                            lGuy.cGuyInfo.cIsSidewalkGuy = (lGuyTypeString == "Sidewalk");

                            // The rod length comes from the anchor, the guy's parent, and the next
                            // step zeroes it for span guys and braces.
                            lGuy.cGuyInfo.cAnchorRodLengthAGL = lGuy.cGuyInfo.cGuyBrace.Parent.GetValueDouble("RodLengthAboveGLInInches");

                            if ((lGuy.cGuyInfo.cIsSpanGuy || lGuy.cGuyInfo.cIsBrace))
                            {
                                lGuy.cGuyInfo.cAnchorRodLengthAGL = 0.0;
                            }

                            // Pre-tension is read for every guy; manual tension overrides the
                            // starting tension only in Manual mode.
                            lGuy.cGuyInfo.cPreTension = lGuy.cGuyInfo.cGuyBrace.GetValueDouble("PreTension");
                            lGuy.cGuyInfo.cManualTension = (lGuy.cGuyInfo.cGuyBrace.GetValueString("Tension Mode") == "Manual");
                            if (lGuy.cGuyInfo.cManualTension)
                            {
                                lGuy.cTensionLbs = lGuy.cGuyInfo.cGuyBrace.GetValueDouble("Tension");
                            }

                            Point3D lGuyAnchorLocation = lGuy.cGuyInfo.cGuyBrace.GetAnchorEnd();
                            // Horizontal distance of the anchor end from the pole axis, at least 1
                            // in so later divisions stay finite.
                            double lAnchorHorizDistInInches = Math.Max(1.0, Math.Sqrt(Math.Pow(lGuyAnchorLocation.X, 2) + Math.Pow(lGuyAnchorLocation.Z, 2)));

                            double lDeltaHeightInInches = lGuy.cGuyInfo.cGuyBrace.GetValueDouble("DeltaHeightInInches");
                            double lDeltaBracket = lGuy.cGuyInfo.cGuyBrace.Parent.GetValueDouble("DeltaHeight");
                            // The anchor's DeltaHeight sets the anchor height and is subtracted
                            // from the force height when the tension angle is formed.
                            lGuy.cGuyInfo.cAnchorHeightFeet = lDeltaBracket / 12.0;
                            // The angle from vertical is atan((anchor distance − pole radius) /
                            // (force height − anchor height)). An anchor 300 in out, a 5-in pole
                            // radius and a 360-in attachment give atan(295/360) ≈ 0.687 rad
                            // (39.3°). The height term is floored at 1e-7, so an attachment at or
                            // below the anchor height lies flat at π/2.
                            lGuy.cGuyInfo.cTensionAngle = Math.Atan((lAnchorHorizDistInInches - lPoleRadiusInInches) / Math.Max(lForceHgtInInches - lDeltaBracket, 0.0000001));

                            // Span guys run sideways: the angle is π/2 plus atan(height change /
                            // horizontal distance). A level span gives exactly π/2, all horizontal
                            // with no vertical force, and a rising span pushes past π/2, making
                            // the vertical part negative.
                            if (lGuy.cGuyInfo.cIsSpanGuy)
                            {
                                lGuy.cGuyInfo.cAnchorHeightFeet = lGuy.cGuyInfo.cForceHeightFeet + (lDeltaHeightInInches / 12.0);
                                lGuy.cGuyInfo.cTensionAngle = (Math.PI / 2.0) + Math.Atan(lDeltaHeightInInches / lAnchorHorizDistInInches);
                            }
                            else if (lGuy.cGuyInfo.cIsSidewalkGuy)
                            {
                                // Strut height less this pole's BuryDepth gives the strut's
                                // height, the vertical distance used from anchor to strut; strut
                                // length is at least 1 in.
                                double lVerticalDistFromAnchorToStrutInInches = lGuy.cGuyInfo.cGuyBrace.GetValueDouble("StrutHeightInInches") - this.BuryDepth;
                                double lStrutHorizLengthInInches = Math.Max(1, lGuy.cGuyInfo.cGuyBrace.GetValueDouble("StrutLengthInInches"));

                                lGuy.cGuyInfo.cStrutHeightFeet = lVerticalDistFromAnchorToStrutInInches / 12;
                                lGuy.cGuyInfo.cStrutLengthFeet = lStrutHorizLengthInInches / 12;
                                // A StrutFixity containing "PIN" in any case marks the strut as
                                // pinned, which zeroes the vertical force at the strut end.
                                lGuy.cGuyInfo.cStrutPinned = lGuy.cGuyInfo.cGuyBrace.GetValueString("StrutFixity").ToUpper().Contains("PIN");

                                //upper guy runs from the anchor to the strut end
                                double lUpperGuyAngle = Math.Atan((lAnchorHorizDistInInches - lStrutHorizLengthInInches) / Math.Max(lVerticalDistFromAnchorToStrutInInches, 0.0000001));

                                //lower guy runs from the strut end to the pole
                                double lLowerGuyAngle = Math.Atan(lStrutHorizLengthInInches / Math.Max(lForceHgtInInches - lVerticalDistFromAnchorToStrutInInches, 0.0000001));

                                // For sidewalk guys the angle at the pole is the lower cable's
                                // angle, at least 0.01 rad, so the bolt force keeps a small
                                // horizontal part.
                                lGuy.cGuyInfo.cTensionAngle = lLowerGuyAngle;
                                if (lGuy.cGuyInfo.cTensionAngle < 0.01)
                                {
                                    lGuy.cGuyInfo.cTensionAngle = 0.01;
                                }

                                // The horizontal distance from anchor to strut end is the anchor
                                // distance less the strut length.
                                double HorizDistAnchorToStrutEndInInches = lAnchorHorizDistInInches - lGuy.cGuyInfo.cStrutLengthFeet * 12.0;
                                double VertDistAnchorToStrutEndInInches = Math.Max(lGuy.cGuyInfo.cStrutHeightFeet * 12.0 - lDeltaBracket, 0.0000001);

                                // The strut angle uses the anchor-to-strut-end geometry, with the
                                // vertical term floored at 1e-7 like the others.
                                lGuy.cGuyInfo.cTensionAngleAtStrut = Math.Atan(HorizDistAnchorToStrutEndInInches / VertDistAnchorToStrutEndInInches);

                                // The lower cable's share of tension is |cos(lower angle − upper
                                // angle)|: angles of 0.8 and 0.3 rad give cos 0.5 ≈ 0.878. The
                                // clamp keeps it at most 1.
                                double lLowerCablePercent = Math.Abs(Math.Cos(lLowerGuyAngle - lUpperGuyAngle));
                                lGuy.cGuyInfo.cLowerCableTensionPercent = Math.Min(1.0, Math.Max(-1.0, lLowerCablePercent));
                            }

                            // Every record is appended to the shared list, so a multi-pole
                            // structure collects all legs' guys in one place.
                            cGuyVectors.Add(lGuy);

                        }
                    }
                }
            }
        }




        /// <summary>
        /// Heights from butt of all damage and decay children, rounded to whole inches; duplicates
        /// after rounding appear once, in height order.
        /// </summary>
        public List<double> GetCriticalVerticalLoadHeightsFromButt()
        {
            List<double> lHeights = new List<double>();
            List<PPLWoodPoleDamageOrDecay> LDamAndDecays = GetPoleDamagesAndDecays();
            foreach (PPLWoodPoleDamageOrDecay lDamOrDecay in LDamAndDecays)
            {

                // Rounding to whole inches merges damages a fraction of an inch apart into one
                // height.
                double lHeightFromButt = Math.Round(lDamOrDecay.GetRealWorldHeightFromButt());

                if (lHeights.Contains(lHeightFromButt))
                {
                    continue;
                }
                lHeights.Add(lHeightFromButt);
            }
            return lHeights;
        }

        /// <summary>
        /// A vertical band of the pole in which the same set of damages applies;
        /// GetPoleDamagesAndDecayZones builds these from bottom to top.
        /// </summary>
        public class PoleDamageDecayZone
        {
            public double cZoneHeightTopAGL;
            public double cZoneHeightBottomAGL;
            public List<PPLWoodPoleDamageOrDecay> cDamagesInZone;
            /// <summary>
            /// True only when both lists hold the same damages, compared by count and by
            /// membership; order does not matter.
            /// </summary>
            public bool ExtendUsing(List<PPLWoodPoleDamageOrDecay> pDecays)
            {
                if (pDecays.Count != cDamagesInZone.Count)
                    return false;
                foreach (PPLWoodPoleDamageOrDecay lDecay in pDecays)
                {
                    if (!cDamagesInZone.Contains(lDecay))
                        return false;
                }
                return true;
            }
        }
        /// <summary>
        /// Scans whole-inch heights from the lowest bottom to the highest top and groups
        /// consecutive heights that share the same damage set. If AppliesToRegion reports A for
        /// heights 10–19 and B for 15–24, the zones are 10–15 {A}, 15–20 {A,B} and 20–25 {B}. Tops
        /// are one past the last inch.
        /// </summary>
        public List<PoleDamageDecayZone> GetPoleDamagesAndDecayZones(LoadAnalysisConstants pLAC)
        {
            List<PoleDamageDecayZone> lRetVal = new List<PoleDamageDecayZone>();
            List<PPLWoodPoleDamageOrDecay> LDamAndDecays = GetPoleDamagesAndDecays();
            PoleDamageDecayZone lZone = null;
            // No damages means an empty list, and GetPoleLoadInfo then makes no capacity
            // adjustment.
            if (LDamAndDecays.Count > 0)
            {
                double lMin = 999999.0;
                double lMax = -99999.0;
                foreach (PPLWoodPoleDamageOrDecay lDamOrDecay in LDamAndDecays)
                {
                    double lHeight = lDamOrDecay.Bottom;
                    if (lHeight < lMin)
                    {
                        lMin = lHeight;
                    }
                    lHeight = lDamOrDecay.Top;
                    if (lHeight > lMax)
                    {
                        lMax = lHeight;
                    }
                }
                // The bounds are cast to int, which truncates toward zero, so fractional ends are
                // rounded off.
                for (int lHeight = (int)lMin; lHeight <= (int)lMax; lHeight++)
                {
                    List<PPLWoodPoleDamageOrDecay> LDamAtHeight = null;
                    foreach (PPLWoodPoleDamageOrDecay lDamOrDecay in LDamAndDecays)
                    {
                        // The second argument passed on is twice the radius at that height.
                        double lHeightToGroundInInches = RadiusAtHeight(lHeight) * 2;
                        if (lDamOrDecay.AppliesToRegion(lHeight, lHeightToGroundInInches))
                        {
                            if (LDamAtHeight == null)
                            {
                                LDamAtHeight = new List<PPLWoodPoleDamageOrDecay>();
                            }
                            LDamAtHeight.Add(lDamOrDecay);
                        }
                    }
                    // A height with no damage leaves the current zone open, so the same set
                    // reappearing above a gap extends that zone.
                    if (LDamAtHeight != null)
                    {
                        // A different set ends the current zone; a new zone starts at this height
                        // in the block below.
                        if (lZone != null)
                        {
                            if (lZone.ExtendUsing(LDamAtHeight))
                            {
                                lZone.cZoneHeightTopAGL = lHeight + 1;
                            }
                            else
                            {
                                lZone = null;
                            }
                        }
                        // A new zone starts here, at this height, whenever there is no current
                        // zone or the set has changed.
                        if (lZone == null)
                        {
                            PoleDamageDecayZone lZoneData = new PoleDamageDecayZone();
                            lZoneData.cZoneHeightBottomAGL = lHeight;
                            lZoneData.cZoneHeightTopAGL = lHeight + 1;
                            lZoneData.cDamagesInZone = LDamAtHeight;
                            lRetVal.Add(lZoneData);
                            lZone = lZoneData;
                        }
                    }
                }
            }
            return lRetVal;
        }
        /// <summary>
        /// Direct damage and decay children only, sorted by height from butt.
        /// </summary>
        private List<PPLWoodPoleDamageOrDecay> GetPoleDamagesAndDecays()
        {
            List< PPLWoodPoleDamageOrDecay> lRetVal = new List<PPLWoodPoleDamageOrDecay>();
            foreach (PPLElement lChild in Children)
            {
                if (lChild is PPLWoodPoleDamageOrDecay)
                {
                    lRetVal.Add(lChild as PPLWoodPoleDamageOrDecay);
                }
            }
            if(lRetVal.Count > 0)
            {
                // Sorting here lets GetCriticalVerticalLoadHeightsFromButt return heights in
                // rising order.
                lRetVal.Sort(DamagesSort);
            }
            return lRetVal;
        }

        /// <summary>
        /// The difference is rounded to 2 decimals before taking its sign, so damages within 0.005
        /// in compare as equal.
        /// </summary>
        private int DamagesSort(PPLWoodPoleDamageOrDecay d1, PPLWoodPoleDamageOrDecay d2)
        {
            return Math.Sign(Math.Round(d1.GetRealWorldHeightFromButt() - d2.GetRealWorldHeightFromButt(), 2));
        }
        /// <summary>
        /// The section starts with the pole, its circumference at the height plus its original and
        /// current bending capacity. Each damage that yields an element is added after it. The
        /// value passed to the damages is twice the radius.
        /// </summary>
        public DamageDecayHelper.PoleSectionEvaluation BuildPoleSection(PoleLoadInfo pPoleLoadInfo, double heightAGL, List<PPLWoodPoleDamageOrDecay> pDamagesToApply)
        {

            DamageDecayHelper.PoleSectionEvaluation lStack = new DamageDecayHelper.PoleSectionEvaluation();


            //Criteria for poleSectionEval
            DamageDecayHelper.PoleSectionEvaluation.Pole pole = new DamageDecayHelper.PoleSectionEvaluation.Pole();
            // The variable holds twice the radius; multiplied by π below it becomes the
            // circumference.
            double lCircunference = RadiusAtHeight(heightAGL) * 2;
            pole.Circumference = lCircunference * Math.PI;

            // Both the undamaged and the current capacities come from the load info at the same
            // height.
            pole.OriginalBendingMomentCapacity = pPoleLoadInfo.OriginalBendingMomentCapacityAtHeight(heightAGL);
            pole.BendingMomentCapacity = pPoleLoadInfo.BendingMomentCapacityAtHeight(heightAGL);
            lStack.elements.Add(pole);

            //Decays / Damages
            foreach (PPLWoodPoleDamageOrDecay lDecay in pDamagesToApply)
            {
                // Damages returning null are skipped and do not affect the section.
                DamageDecayHelper.PoleSectionEvaluation.Element lEelement = lDecay.GetPoleSectionElement(lCircunference);
                if (lEelement != null)
                {
                    lStack.elements.Add(lEelement);
                }
            }

            return lStack;
        }


        #endregion

        /// <summary>
        /// Starts each calculation from the elements' current values: the spans' applied tension
        /// and every element's cached values (effective radius, tables, bundle sections) are reset.
        /// </summary>
        protected void ResetAppliedTension(PPLElement pElem)
        {
            pElem.ClearCachedValues();
            if (pElem is PPLSpan)
            {
                (pElem as PPLSpan).ResetTension();
            }
            // Recursion visits every descendant, so spans at any depth are reset.
            foreach (PPLElement lChild in pElem.Children)
            {
                ResetAppliedTension(lChild);
            }
        }

        /// <summary>
        /// Get the smallest difference between two angles.
        /// </summary>
        /// <param name="pAng1"></param>
        /// <param name="pAng2"></param>
        /// <returns>Smallest difference in angle (radians)</returns>
        public static double AbsoluteAngleDifference(double pAng1, double pAng2)
        {
            //Normalize both angles 0 to 360
            while (pAng1 < 0.0f) { pAng1 = pAng1 + 2.0 * Math.PI; }
            while (pAng2 < 0.0f) { pAng2 = pAng2 + 2.0 * Math.PI; }
            while (pAng1 >= 2.0 * Math.PI) { pAng1 = pAng1 - 2.0 * Math.PI; }
            while (pAng2 >= 2.0 * Math.PI) { pAng2 = pAng2 - 2.0 * Math.PI; }
            double lLowestAngle = Math.Min(pAng1, pAng2);
            double lHighestAngle = Math.Max(pAng1, pAng2);
            double lHighestAngleMinusLowestAngle = lHighestAngle - lLowestAngle;
            PPLMain.DebugAssert(lHighestAngleMinusLowestAngle >= 0);
            // Both angles are first normalized to 0..2π. A gap over half a turn is taken the other
            // way: 350° and 10° are 340° apart, so 20° is returned.
            if (lHighestAngleMinusLowestAngle <= Math.PI)
            {
                return lHighestAngleMinusLowestAngle;
            }

            //else the shortest way around is the other way
            lHighestAngleMinusLowestAngle = 2.0 * Math.PI - lHighestAngleMinusLowestAngle;
            PPLMain.DebugAssert(lHighestAngleMinusLowestAngle <= Math.PI);
            return lHighestAngleMinusLowestAngle;
        }

        /// <summary>
        /// Segment height from the last ForceListAtWindAngleAndPressure call; 0 before any call and
        /// unchanged for multi-pole or segmented types.
        /// </summary>
        public double SegmentHgtInInches
        {
            get
            {
                return cSegmentHgtInInches;
            }
        }

        public int Numsegs
        {
            get
            {
                return cNumsegs;
            }
        }

        /// <summary>
        /// Prepares every span in the subtree at maximum precision, so force summaries built
        /// afterwards start from computed tensions.
        /// </summary>
        protected void PrecomputeSpanTensions(PPLElement pElement, LoadAnalysisConstants pLAC)
        {
            foreach (PPLElement lChild in pElement.Children)
            {
                if (lChild is PPLSpan)
                {
                    (lChild as PPLSpan).PrepareForBuildForceSummary(pLAC, FORCE_SUMMARY_MODE.MAX_PRECISION);
                }
                PrecomputeSpanTensions(lChild, pLAC);
            }
        }

        /// <summary>
        /// Asks every insulator in the subtree to equalize the tensions of its spans, after the
        /// spans have been prepared.
        /// </summary>
        protected void EqualizeSpanTensions(PPLElement pElement, LoadAnalysisConstants pLAC)
        {
            foreach (PPLElement lChild in pElement.Children)
            {
                if (lChild is PPLInsulator)
                {
                    (lChild as PPLInsulator).EquilizeTensions();
                }
                EqualizeSpanTensions(lChild, pLAC);
            }
        }

        /// <summary>
        /// Appends a force summary for every descendant whose exact type is not in cNoForces.
        /// Anchors and nested poles add none themselves, but their children are still visited.
        /// Summaries with a secondary force contribute both.
        /// </summary>
        private void AddChildrenToForceListAtWindAngleAndPressure(ref List<ForceSummary> pForces, PPLElement pElement, LoadAnalysisConstants pLAC, double pWindAngleRadians, double pWindPressurePSI)
        {
            foreach (PPLElement lChild in pElement.Children)
            {
                Type lChildType = lChild.GetType();
                // An excluded type also cuts off its whole subtree, so nothing below it is summed.
                if (!cNoForces.Contains(lChildType))
                {
                    // Anchors and poles are skipped as sources, but the recursion below still
                    // walks their children.
                    if (!(lChild is PPLAnchor) && !(lChild is PPLPole))
                    {
                        ForceSummary lSummary = lChild.BuildForceSummary(pLAC, FORCE_SUMMARY_MODE.MAX_PRECISION);
                        // Segment summaries below groundline are clamped to height 0 so the checks
                        // after hold.
                        if (lChild is PPLSegment)
                        {
                            if (lSummary.cHeightOfActualForceAboveGLinInches < 0.0)
                                lSummary.cHeightOfActualForceAboveGLinInches = 0.0;
                            if (lSummary.cHeightOfForceApplicationAboveGLinInches < 0.0)
                                lSummary.cHeightOfForceApplicationAboveGLinInches = 0.0;
                        }
                        PPLMain.DebugAssert(!double.IsNaN(lSummary.cHeightOfActualForceAboveGLinInches));
                        PPLMain.DebugAssert(!double.IsNaN(lSummary.cHeightOfForceApplicationAboveGLinInches));
                        PPLMain.DebugAssert(lSummary.cElement != null);
                        PPLMain.DebugAssert(lSummary.cHeightOfForceApplicationAboveGLinInches >= 0.0);
                        pForces.Add(lSummary);
                        // A secondary force, such as a guy's strut force, is appended as its own
                        // summary right after the primary one.
                        if (lSummary.cSecondaryForce != null)
                        {
                            PPLMain.DebugAssert(lSummary.cSecondaryForce.cElement != null);
                            PPLMain.DebugAssert(lSummary.cSecondaryForce.cHeightOfForceApplicationAboveGLinInches >= 0.0);
                            pForces.Add(lSummary.cSecondaryForce);
                        }
                    }
                    // The recursion runs for every non-excluded child, so grandchildren are
                    // reached even when the child itself adds nothing.
                    AddChildrenToForceListAtWindAngleAndPressure(ref pForces, lChild, pLAC, pWindAngleRadians, pWindPressurePSI);
                }
            }
        }

        /// <summary>
        /// Height factor: 2.01 × (0.67 × height in feet / 900)^(2/9.5), at least 0.85 and fixed at
        /// 1.85 above 900 ft. At 34 ft it gives about 0.93; at 10 ft the formula gives 0.72, so
        /// 0.85 applies.
        /// </summary>
        public override double Kz(double pHeightAboveGLinInches)
        {
            double lHeightInFeet = pHeightAboveGLinInches / 12.0;
            if (lHeightInFeet > 900.0)
                return 1.85;
            double lKz = 2.01 * Math.Pow(0.67 * lHeightInFeet / 900.0, 2.0 / 9.5);
            return Math.Max(0.85, lKz);
        }

        /// <summary>
        /// Builds the pole's own segment summaries for wind and weight and adds every child's
        /// summary. It then applies lean by tipping gravity and scaling offsets and span wind.
        /// Multi-pole and segmented types add no own segments and fall back to fixed circumferences
        /// and density.
        /// </summary>
        public List<ForceSummary> ForceListAtWindAngleAndPressure(LoadAnalysisConstants pLAC, double pWindAngleRadians, double pWindPressurePSI)
        {
            PPLMain.DebugAssert(!(this is PPLLatticeStructure), "ForceListAtWindAngleAndPressure can not be called on a PPLLatticeStructure, only on a single PPLPole or a PPLMultiPole");
            List<ForceSummary> lForces = new List<ForceSummary>();
            double lLengthInInches = Math.Abs(TotalLength);
            double lBuryDepthInInches = Math.Abs(SettingDepth);
            // Height above ground, the span the segment loop divides.
            double lHgtAboveGL = lLengthInInches - lBuryDepthInInches;
            double lTipCircumInInches = 8.0;
            double lGlCircumInInches = 11.0;
            double lDensity = 60.0 / 1728.0;
            // Multi-pole and segmented types keep fixed 8-in and 11-in circumferences and a
            // 60/1728 density instead of their own taper.
            if (!(this is PPLMultiPoleStructure) && !(this is PPLSegmentedPole))
            {
                lDensity = GetValueDouble("Density");
                lTipCircumInInches = RadiusAtTipInInches * 2.0 * Math.PI;
                lGlCircumInInches = RadiusAtDistanceFromButt(lBuryDepthInInches) * 2.0 * Math.PI;
            }
            double lNescWindHeight = (lHgtAboveGL / 12.0) * (2.0 * lTipCircumInInches + lGlCircumInInches) / (3.0 * (lTipCircumInInches + lGlCircumInInches));
            double lWolf = pLAC.GetAppliedTransverseWindOLF();
            PPLMain.DebugAssert(pLAC != null, "Null LAC not allowed in ForceListAtWindAngleAndPressure");

            double lTotalArea = 0.0;
            double lTotalWindForce = 0.0;
            double lPoleKz = Kz(lHgtAboveGL);
            double lPoleGrf = Grf(lHgtAboveGL);

            // The count truncates: 408 in with 60-in steps gives 6 segments of 68 in. A pole
            // shorter than one step gets a count of 0 and no segment summaries.
            cNumsegs = (int)(lHgtAboveGL / PPLMain.gDefaultPoleSegmentLength);
            if (!(this is PPLMultiPoleStructure) && !(this is PPLSegmentedPole))
            {
                // Spreading the height evenly over the whole segments means every segment has the
                // same height, slightly over the default step.
                cSegmentHgtInInches = lHgtAboveGL / cNumsegs;
                for (int lSegment = 0; lSegment < cNumsegs; lSegment++)
                {
                    double lRadiusBottom = RadiusAtDistanceFromButt(lBuryDepthInInches + lSegment * cSegmentHgtInInches);
                    double lRadiusTop = RadiusAtDistanceFromButt(lBuryDepthInInches + (lSegment + 1) * cSegmentHgtInInches);
                    // The segment's trapezoid area is converted from square inches to square feet
                    // by dividing by 144.
                    double lArea = WindAreaOfPoleSegment(lRadiusBottom, lRadiusTop, cSegmentHgtInInches) / 144.0;

                    ForceSummary lSummary = new ForceSummary();
                    // Segment loads default to the segment's top height; the 250C branch moves
                    // them to the trapezoid centroid.
                    lSummary.cHeightOfForceApplicationAboveGLinInches = (lSegment + 1) * cSegmentHgtInInches;
                    lSummary.cHeightOfActualForceAboveGLinInches = lSummary.cHeightOfForceApplicationAboveGLinInches;
                    // Wind is first set from pressure × area × shape factor, and the two branches
                    // after ASCE replace it.
                    lSummary.cWindLoadComponent.SetHorizontalForce(pLAC.cWindAngle, lArea * pLAC.cWindPressure * ShapeFactor, lWolf);
                    lSummary.cElement = this;

                    // Under ASCE each segment keeps only that wind force and gets no gravity
                    // component from this method.
                    if (pLAC.cMethod == LoadAnalysisConstants.METHOD.ASCE)
                    {
                        lForces.Add(lSummary);
                    }
                    else if (pLAC.cApply250C)
                    {
                        double lSegRadiusBottom = RadiusAtDistanceFromButt(lBuryDepthInInches + lSegment * cSegmentHgtInInches);
                        double lSegRadiusTop = RadiusAtDistanceFromButt(lBuryDepthInInches + lSegment * cSegmentHgtInInches + cSegmentHgtInInches);
                        // The trapezoid centroid lies h·(rb + 2rt) / (3·(rb + rt)) above the
                        // segment bottom: radii 5 and 4.9 over 60 in give about 29.9 in, slightly
                        // below mid-height.
                        double lCentroidHeight = cSegmentHgtInInches * (lSegRadiusBottom + 2.0 * lSegRadiusTop) / (3.0 * (lSegRadiusBottom + lSegRadiusTop));
                        lSummary.cHeightOfForceApplicationAboveGLinInches = lSegment * cSegmentHgtInInches + lCentroidHeight;
                        lSummary.cHeightOfActualForceAboveGLinInches = lSummary.cHeightOfForceApplicationAboveGLinInches;

                        // With 2 square feet, a basic wind of 90, Kz 0.93 and every other factor
                        // 1, this is 0.00256 × 2 × 8100 × 0.93 ≈ 38.6.
                        double lWindForce = 0.00256 * lArea * Math.Pow(pLAC.cBasicWind, 2.0) * lPoleKz * lPoleGrf * ShapeFactor * lWolf;
                        lTotalArea += lArea;
                        lTotalWindForce += lWindForce;
                        lSummary.cWindLoadComponent.SetHorizontalForce(pLAC.cWindAngle, lWindForce, lWolf);

                        Circle lBottomCircle = new Circle(Circle.CIRCLE_DEFINITION_TYPE.RADIUS, lSegRadiusBottom);
                        Circle lTopCircle = new Circle(Circle.CIRCLE_DEFINITION_TYPE.RADIUS, lSegRadiusTop);
                        RightCircularConicalFrustum lFrustum = new RightCircularConicalFrustum(lBottomCircle, lTopCircle, cSegmentHgtInInches);
                        double lWeight = lDensity * lFrustum.Volume;
                        // Steel poles, other than concrete ones, subtract a hollow inner frustum
                        // whose diameters are reduced by twice the wall thickness at the segment's
                        // bottom height.
                        if (this is PPLSteelPole && !(this is PPLConcretePole))
                        {
                            double lThickness = (this as PPLSteelPole).ThicknessAtHeight(lSegment * cSegmentHgtInInches);
                            Circle lInnerBottom = new Circle(Circle.CIRCLE_DEFINITION_TYPE.DIAMETER, lBottomCircle.Diameter - lThickness * 2.0);
                            Circle lInnerTop = new Circle(Circle.CIRCLE_DEFINITION_TYPE.DIAMETER, lTopCircle.Diameter - lThickness * 2.0);
                            RightCircularConicalFrustum lHollow = new RightCircularConicalFrustum(lInnerBottom, lInnerTop, cSegmentHgtInInches);
                            lWeight -= lDensity * lHollow.Volume;
                        }
                        LoadComponent lGravity = new LoadComponent();
                        double lVerticalOLF = pLAC.cVerticalOLF;
                        // The weight is stored already multiplied by the overload factor, with the
                        // factor itself passed along.
                        lGravity.SetForceVertical(lWeight * lVerticalOLF, lVerticalOLF);
                        lSummary.cGravityLoadComponent = lGravity;
                        lForces.Add(lSummary);
                    }
                    else
                    {
                        // The default rule uses pressure × area × shape × transverse overload and
                        // keeps each load at the segment top; its vertical factor comes from
                        // GetAppliedVerticalOLF, unlike the 250C branch.
                        double lTransverseOLF = pLAC.GetAppliedTransverseWindOLF();
                        double lWindForce = lArea * pLAC.cWindPressure * ShapeFactor * lTransverseOLF;
                        lTotalArea += lArea;
                        lTotalWindForce += lWindForce;

                        double lSegRadiusBottom = RadiusAtDistanceFromButt(lBuryDepthInInches + lSegment * cSegmentHgtInInches);
                        double lSegRadiusTop = RadiusAtDistanceFromButt(lBuryDepthInInches + lSegment * cSegmentHgtInInches + cSegmentHgtInInches);
                        // Height is set to the segment top again, as the initial assignment
                        // already did for this summary.
                        lSummary.cHeightOfForceApplicationAboveGLinInches = (lSegment + 1) * cSegmentHgtInInches;
                        lSummary.cHeightOfActualForceAboveGLinInches = lSummary.cHeightOfForceApplicationAboveGLinInches;
                        lSummary.cWindLoadComponent.SetHorizontalForce(pLAC.cWindAngle, lWindForce, lWolf);

                        Circle lBottomCircle = new Circle(Circle.CIRCLE_DEFINITION_TYPE.RADIUS, lSegRadiusBottom);
                        Circle lTopCircle = new Circle(Circle.CIRCLE_DEFINITION_TYPE.RADIUS, lSegRadiusTop);
                        RightCircularConicalFrustum lFrustum = new RightCircularConicalFrustum(lBottomCircle, lTopCircle, cSegmentHgtInInches);
                        double lWeight = lDensity * lFrustum.Volume;
                        if (this is PPLSteelPole && !(this is PPLConcretePole))
                        {
                            double lThickness = (this as PPLSteelPole).ThicknessAtHeight(lSegment * cSegmentHgtInInches);
                            Circle lInnerBottom = new Circle(Circle.CIRCLE_DEFINITION_TYPE.DIAMETER, lBottomCircle.Diameter - lThickness * 2.0);
                            Circle lInnerTop = new Circle(Circle.CIRCLE_DEFINITION_TYPE.DIAMETER, lTopCircle.Diameter - lThickness * 2.0);
                            RightCircularConicalFrustum lHollow = new RightCircularConicalFrustum(lInnerBottom, lInnerTop, cSegmentHgtInInches);
                            lWeight -= lDensity * lHollow.Volume;
                        }
                        LoadComponent lGravity = new LoadComponent();
                        double lVerticalOLF = pLAC.GetAppliedVerticalOLF();
                        lGravity.SetForceVertical(lWeight * lVerticalOLF, lVerticalOLF);
                        lSummary.cGravityLoadComponent = lGravity;
                        lForces.Add(lSummary);
                    }
                }
            }

            // Spans must be prepared and equalized before children build their summaries, so span
            // forces use the computed tensions.
            PrecomputeSpanTensions(this, pLAC);
            EqualizeSpanTensions(this, pLAC);
            AddChildrenToForceListAtWindAngleAndPressure(ref lForces, this, pLAC, pWindAngleRadians, pWindPressurePSI);

            // Lean is applied to every summary, children's included; legs of multi-pole structures
            // skip it because their lean is forced to zero.
            if (!(this is PPLMultiPoleStructure))
            {
                double lLeanAmount = GetValueDouble("LeanAmount");
                if (Math.Abs(lLeanAmount) > 0.01)
                {
                    double lLeanDirection = GetValueDouble("LeanDirection");
                    double lSinLean = Math.Sin(lLeanAmount);
                    double lCosLean = Math.Cos(lLeanAmount);
                    PPLMain.DebugAssert(lSinLean > 0.0);
                    PPLMain.DebugAssert(lCosLean > 0.0);
                    lCosLean = Math.Abs(lCosLean);
                    lSinLean = Math.Abs(lSinLean);
                    // Each vertical gravity force is tipped by the lean angle: sin × vertical goes
                    // horizontal in the lean direction and the vertical part is scaled by cos. For
                    // 0.1 rad, 1000 lbs becomes about 99.8 lbs sideways and 995 lbs down.
                    foreach (ForceSummary lSummary in lForces)
                    {
                        double lVertical = lSummary.cGravityLoadComponent.cForceVertical;
                        // The horizontal part uses the applied vertical overload factor as its
                        // recorded factor.
                        lSummary.cGravityLoadComponent.AddHorizontalForce(lLeanDirection, lSinLean * lVertical, pLAC.GetAppliedVerticalOLF());
                        lSummary.cGravityLoadComponent.cForceVertical *= lCosLean;
                        lSummary.cOffsetBendingLoadComponent.cBendingLoadAxisA *= lCosLean;
                        lSummary.cOffsetBendingLoadComponent.cBendingLoadAxisB *= lCosLean;
                        // Only span summaries have their wind scaled by cos of the lean; other
                        // elements' wind is left unchanged.
                        if (lSummary.cElement is PPLSpan)
                        {
                            lSummary.cWindLoadComponent.cForceAxisA *= lCosLean;
                            lSummary.cWindLoadComponent.cForceAxisB *= lCosLean;
                        }
                    }
                }
            }
            return lForces;
        }

        /// <summary>
        /// Density (pounds per cubic inch) times the volume above groundline, plus each child's
        /// weight when asked. The 24,500 in³ default pole at 0.0347 weighs about 850 lbs.
        /// </summary>
        public override double ElementWeightInLbs(LoadAnalysisConstants pLAC, bool pIncludeChildren)
        {
            double lWeight = GetValueDouble("Density") * VolumeAboveGL;
            if (pIncludeChildren)
            {
                foreach (PPLElement lChild in Children)
                {
                    lWeight += lChild.ElementWeightInLbs(pLAC, pIncludeChildren);
                }
            }
            return lWeight;
        }


        /// <summary>
        /// Gives the wind force on any band of the pole, using the same two wind rules as
        /// ForceListAtWindAngleAndPressure. Height factor, gust factor and overload are taken once
        /// for the whole pole height when it is constructed.
        /// </summary>
        public class WindForcCalculator
        {
            private PPLPole cPole;
            private LoadAnalysisConstants cLAC;

            private double cNescWindHeight = 0.0f;
            private double cLengthInInches = 400.0f;
            private double cBuryDepthInInches = 60.0f;
            private double cHgtAboveGL = 340.0f;
            private double cTipCircumInInches = 8.0f;
            private double cGlCircumInInches = 11.0f;
            private double cDensity = 60.0 / 1728.0;

            private double cPoleKz = 1.0f;
            private double cPoleGrf = 1.0f;
            private double cWolf = 1.0f;
            /// <summary>
            /// Length, depth and taper are read once at construction, so later changes to the pole
            /// need a new calculator.
            /// </summary>
            public WindForcCalculator(PPLPole pPole, LoadAnalysisConstants pLAC)
            {
                PPLMain.DebugAssert(!(pPole is PPLLatticeStructure), "WindForceAtWindAngleAndPressure can not be called on a PPLLatticeStructure, only on a single PPLPole or a PPLMultiPole");

                cPole = pPole;
                cLAC = pLAC;

                cLengthInInches = Math.Abs(pPole.TotalLength);
                cBuryDepthInInches = Math.Abs(pPole.SettingDepth);
                cHgtAboveGL = cLengthInInches - cBuryDepthInInches;
                cTipCircumInInches = 8.0f;
                cGlCircumInInches = 11.0f;
                cDensity = 60.0 / 1728.0;

                // Multi-pole and segmented types keep the 8-in and 11-in fallback circumferences
                // and the 60/1728 density.
                if (!(pPole is PPLMultiPoleStructure) && !(pPole is PPLSegmentedPole))
                {
                    cDensity = pPole.GetValueDouble("Density");
                    cTipCircumInInches = pPole.RadiusAtTipInInches * 2.0f * Math.PI;
                    cGlCircumInInches = pPole.RadiusAtDistanceFromButt(cBuryDepthInInches) * 2 * Math.PI;
                }

                cNescWindHeight = ((cHgtAboveGL / 12.0f) * (2.0f * cTipCircumInInches + cGlCircumInInches) / (3.0f * (cTipCircumInInches + cGlCircumInInches)));
                cWolf = cLAC.GetAppliedTransverseWindOLF();

                PPLMain.DebugAssert(pLAC != null, "Null LAC not allowed in WindForceAtWindAngleAndPressure");

                cPoleKz = cPole.Kz(cHgtAboveGL);
                cPoleGrf = cPole.Grf(cHgtAboveGL);

            }

            /// <summary>
            /// Band heights are above groundline and converted to distances from the butt for the
            /// taper. A band from 0 to 60 in with radii 5.33 and 5.04 covers about 622 square
            /// inches, or 4.32 square feet.
            /// </summary>
            public double GetWindForce(double pBottomHeightAGL, double pTopHeightAGL)
            {
                double lForceMag = 0.0f;
                double DBot = cPole.RadiusAtDistanceFromButt(cBuryDepthInInches + pBottomHeightAGL);
                double DTop = cPole.RadiusAtDistanceFromButt(cBuryDepthInInches + pTopHeightAGL);

                // The trapezoid area is divided by 144, so the band's area is in square feet
                // before either rule applies.
                double lArea = cPole.WindAreaOfPoleSegment(DBot, DTop, pTopHeightAGL - pBottomHeightAGL) / 144.0f;


                // The 250C rule needs basic wind, height factor and gust factor; the default rule
                // uses only pressure, shape and overload.
                if (cLAC.cApply250C)
                {
                    lForceMag =
                        0.00256
                        * lArea
                        * Math.Pow(cLAC.cBasicWind, 2.0f)
                        * cPoleKz
                        * cPoleGrf
                        * cPole.ShapeFactor
                        * cWolf;
                }
                else
                {
                    // Pressure × area × shape × overload, the same default rule as the segment
                    // loop.
                    lForceMag =
                        lArea
                        * cLAC.cWindPressure
                        * cPole.ShapeFactor
                        * cWolf;
                }
                return lForceMag;
            }


        }



        #endregion



        #region Center of Gravity
        /// <summary>
        /// Centroid height of the frustum above groundline: h/4 × (b² + 2bt + 3t²) / (b² + bt +
        /// t²), written as 1 plus a ratio. Equal diameters give h/2 and a pointed tip gives h/4.
        /// Diameters are taken at groundline and at the full length.
        /// </summary>
        public virtual double HeightOfCogInIches
        {
            get
            {
                double lSettingDepth = this.SettingDepth;
                double lHeightAboveGL = this.LengthInInches - lSettingDepth;
                double lCbott = this.RadiusAtDistanceFromButt(lSettingDepth) * 2.0f;


                double lCtop = this.RadiusAtDistanceFromButt(lSettingDepth + lHeightAboveGL) * 2.0f;

                // Check with equal diameters b = t: the bracket is 1 + 3t²/3t² = 2, so the result
                // is h/2.
                return (1.0f + (lCbott + 2.0f * lCtop) * lCtop / (lCbott * lCbott + lCbott * lCtop + lCtop * lCtop)) * (lHeightAboveGL / 4.0f);
            }
        }
        #endregion Center of Gravity

        /// <summary>
        /// Tip radius straight from the attribute, in inches; derived types may compute it instead.
        /// </summary>
        public virtual double RadiusAtTipInInches
        {
            get
            {
                return GetValueDouble("RadiusAtTipInInches");
            }
        }

        /// <summary>
        /// Vertical load acts at the centroid from HeightOfCogInIches, whether or not children are
        /// included.
        /// </summary>
        public override double VerticalLoadHeightInInches(LoadAnalysisConstants pLAC, bool pIncludeChildren)
        {
            return HeightOfCogInIches;
        }

        /// <summary>
        /// Height of the side-on trapezoid's centroid above groundline: h·(b + 2t) / (3·(b + t))
        /// with diameters b and t. Diameters of 10.664 and 6.684 over 408 in put it at about 188
        /// in.
        /// </summary>
        public override double WindHeightInInches(LoadAnalysisConstants pLAC, bool pIncludeChildren)
        {
            double lHeightAGL = SettingDepth;
            double lHeightAboveGL = LengthInInches - lHeightAGL;
            double lCbott = RadiusAtDistanceFromButt(lHeightAGL) * 2;
            double lCtop = RadiusAtDistanceFromButt(LengthInInches) * 2;
            // The top term is the diameter at the tip, taken at the full length from the butt.
            return ((lHeightAboveGL * (lCbott + 2 * lCtop)) / (3 * (lCbott + lCtop)));
        }

        /// <summary>
        /// Shape factor is whichever of the wind drag coefficient and the NESC shape factor
        /// applies, as WindDragCoefficient_or_NESCShapeFactor decides.
        /// </summary>
        public double ShapeFactor
        {
            get
            {
                return WindDragCoefficient_or_NESCShapeFactor();
            }
        }




        #region Guy brace shape strategies

        /// <summary>
        /// Walks the subtree, collecting each span's real-world angle unless one within 5° is
        /// already listed, and returns true if any guy brace lies anywhere in the subtree. Guy
        /// braces are also descended into.
        /// </summary>
        private bool BuildSpanAnglesList(PPLElement pElement, ref List<double> pUniqueAngles)
        {
            bool lFoundGuyBrace = false;
            // Finding a guy brace only sets the flag; its children are still searched for spans.
            if (pElement is PPLGuyBrace)
            {
                lFoundGuyBrace = true;
            }
            else
            {
                // Only spans add angles, and the 5° test treats 359° and 2° as the same direction.
                if(pElement is PPLSpan)
                {
                    double lThisAngle = pElement.GetRealWorldCoordinateA();
                    bool lIsNewAngle = true;
                    foreach (double lAngle in pUniqueAngles)
                    {
                        if (AbsoluteAngleDifference(lAngle, lThisAngle) < Deg2Rad(5.0))
                        {
                            lIsNewAngle = false;
                            break;
                        }
                    }
                    if (lIsNewAngle)
                    {
                        pUniqueAngles.Add(lThisAngle);
                    }
                }
            }
            // The flag from any child is kept, so a guy deep in the tree marks the whole structure
            // as guyed.
            foreach (PPLElement lChild in pElement.Children)
            {
                if (BuildSpanAnglesList(lChild, ref pUniqueAngles))
                    lFoundGuyBrace = true;
            }
            return lFoundGuyBrace;
        }
        /// <summary>
        /// Converts degrees to radians: 175° is about 3.054 rad.
        /// </summary>
        private double Deg2Rad(double pDegrees)
        {
            return pDegrees * Math.PI / 180.0;
        }

        /// <summary>
        /// This will attempt to 'guess' the structure type based upon the angle between the spans
        /// </summary>
        /// <returns>The guessed structure type</returns>
        public virtual StructureTypes StructureType
        {
            get
            {
                string lCurrentType = GetValueString("Structure Type");
                switch (lCurrentType)
                {
                    // Auto classifies from distinct span directions. None gives guyed tangent when
                    // guys exist, else the default unguyed tangent, and one is a deadend. Two are
                    // a tangent when 175–185° apart, a deadend when under 25° apart, and an angle
                    // otherwise. So 0° and 178° is tangent, 0° and 20° deadend, and 0° and 90°
                    // angle.
                    case "Auto":
                        {
                            List<double> lUniqueAngles = new List<double>();


                            // One walk both collects span angles and reports whether any guy
                            // exists.
                            bool lThisStructureHasGuys = BuildSpanAnglesList(this, ref lUniqueAngles);
                            if (lUniqueAngles.Count == 0)
                            {
                                if (lThisStructureHasGuys)
                                {
                                    return StructureTypes.Guyed_Tangent;
                                }
                                break;
                            }
                            // A single direction means all wires leave one way, so it is treated
                            // as a deadend.
                            if (lUniqueAngles.Count == 1)
                                return StructureTypes.Deadend;
                            else if (lUniqueAngles.Count == 2)
                            {
                                double lAngleBetweenLines = AbsoluteAngleDifference(lUniqueAngles[0], lUniqueAngles[1]);
                                // Near-opposite spans (within 5° of a straight line) make a
                                // tangent, guyed or unguyed by whether a guy exists.
                                if (lAngleBetweenLines > Deg2Rad(175) && lAngleBetweenLines < Deg2Rad(185))
                                {
                                    //its close to being a tangent
                                    if (lThisStructureHasGuys)
                                    {
                                        return StructureTypes.Guyed_Tangent;
                                    }
                                    else
                                    {
                                        return StructureTypes.Unguyed_Tangent;
                                    }
                                }
                                else if (lAngleBetweenLines < Deg2Rad(25))
                                {
                                    return StructureTypes.Deadend;
                                }
                                else
                                {
                                    return StructureTypes.Angle;
                                }
                            }
                            // With three or more directions, each index in a near-opposite pair is
                            // recorded, an index once per pair it joins. If the records number at
                            // least the directions, it is a junction: 0°, 90°, 180° and 270° give
                            // 4 of 4. Otherwise it is guyed tangent with guys, else the default
                            // unguyed tangent.
                            List<int> lPairedWithOpposingSpan = new List<int>();
                            for (int i = 0; i < lUniqueAngles.Count - 1; i++)
                            {
                                for (int j = i + 1; j < lUniqueAngles.Count; j++)
                                {
                                    double lAngleBetweenLines = AbsoluteAngleDifference(lUniqueAngles[i], lUniqueAngles[j]);
                                    if (lAngleBetweenLines > Deg2Rad(175) && lAngleBetweenLines < Deg2Rad(185))
                                    {
                                        //its close to being a tangent
                                        lPairedWithOpposingSpan.Add(i);
                                        lPairedWithOpposingSpan.Add(j);
                                    }
                                }
                            }
                            // Counting records rather than distinct indices means one direction
                            // paired twice can lift the count.
                            if (lPairedWithOpposingSpan.Count >= lUniqueAngles.Count)
                                return StructureTypes.Junction;
                            else if (lThisStructureHasGuys)
                            {
                                return StructureTypes.Guyed_Tangent;
                            }
                            break;
                        }
                    case "Deadend":
                        {
                            return StructureTypes.Deadend;
                        }
                    // An explicit Tangent is guyed only when an anchor child holds a guy brace;
                    // span angles are not inspected.
                    case "Tangent":
                        {
                            foreach (PPLElement lChild in this.Children)
                            {
                                if (lChild is PPLAnchor)
                                {
                                    foreach (PPLElement lAnchorChildElement in lChild.Children)
                                    {
                                        if (lAnchorChildElement is PPLGuyBrace)
                                        {
                                            return StructureTypes.Guyed_Tangent;
                                        }
                                    }
                                }
                            }
                            return StructureTypes.Unguyed_Tangent;
                        }
                    case "Angle":
                        {
                            return StructureTypes.Angle;
                        }
                    case "Junction":
                        {
                            return StructureTypes.Junction;
                        }
                    // Unknown values raise a debug failure and fall through to the unguyed tangent
                    // default.
                    default:
                        {
                            PPLMain.DebugFail("Unsupported Structure Type value encountered on PPLWoodPole");
                            break;
                        }
                }
                // Default for Auto cases that match no rule and for unknown values.
                return StructureTypes.Unguyed_Tangent;
            }
        }

        #endregion
    }
}
