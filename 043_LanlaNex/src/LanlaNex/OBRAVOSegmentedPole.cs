/*
 * Models a pole built from stacked OBRAVOSegment children. Height, buried depth, length, radius,
 * weight, stiffness and capacities are derived from whichever segments cover a given height, not
 * from stored pole dimensions. Lookups scan Children in order, so child order decides ties and
 * fallbacks when segments overlap or leave gaps. Setting depth is not stored: the setter moves
 * every segment until the lowest base sits that far below zero, and ButtDepth reads it back from
 * the lowest base. BuildFiniteElementModel turns the pole into a vertical chain of beam nodes with
 * a fixed base and wind and dead-weight loads, attaches cross arms, other equipment forces and
 * anchors, and finally applies lean.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using PriteNex;
using System.Drawing;
using System.Windows; // For Rect
using System.Windows.Media.Media3D;
using System.Windows.Forms;
using System.Data.SqlTypes;

namespace LanlaNex
{
    /// <summary>
    /// This defines a new class to handle Poles that are composed of segments.
    /// </summary>
    public class PPLSegmentedPole : OBRAVOPole
    {
        /// <summary>
        /// Key for this pole's grid object, used by GetSchemaKey and when the schema is derived
        /// from the base pole schema.
        /// </summary>
        public static string SchemaKey = "SegmentedPole";

        /// <summary>
        /// For a pole object with segments, this determines the overall structure height - that is, the height of the tip of the topmost pole segment.
        /// </summary>
        public override double StructureHeight()
        {
            // Starts at 0, so the height is 0 when there are no segments or when every tip is at
            // or below zero. Otherwise it is the greatest TipHeight among segment children.
            double max = 0;
            foreach(OBRAVOElement pChild in Children)
            {
                if (pChild is OBRAVOSegment)
                {
                    max = Math.Max((pChild as OBRAVOSegment).TipHeight, max);
                }
            }
            return max;
        }

        /// <summary>
        /// True as soon as any child is a segment.
        /// </summary>
        public bool HasSegments()
        {
            foreach (OBRAVOElement pChild in Children)
            {
                if (pChild is OBRAVOSegment)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Visits the segments covering the height in child order. Each Simple one adds its own
        /// capacity at the height measured from its base, and the loop stops after the first unless
        /// OverlapCombineCap is true. A non-Simple segment with a material replaces the running
        /// total with the larger of its Y and Z moment capacities and ends the loop. Two covering
        /// Simple segments of 1000 and 800 give 1800 when combining and 1000 otherwise.
        /// </summary>
        public override double BendingMomentCapacityAtHeight(LoadAnalysisConstants pLAC, double pHeightAGL)
        {
            List<OBRAVOSegment> lPSList;
            lPSList = GetAllSegmentsAtHeightAGL(pHeightAGL);
            double lResult = 0;
            foreach (OBRAVOSegment pPSegment in lPSList)
            {
                if (pPSegment.TypeString == "Simple")
                {
                    lResult += pPSegment.BendingMomentCapacityAtHeight(pLAC, pHeightAGL - pPSegment.CoordinateZ);
                    if (!GetValueBoolean("OverlapCombineCap"))
                    {
                        break;
                    }
                }
                else
                {
                    OBRAVOMaterial lPMaterial = pPSegment.GetMaterial(pPSegment.GetValueString("MaterialBase"));
                    if (lPMaterial != null)
                    {
                        lResult = Math.Max(lPMaterial.GetValueDouble("MomentCapacityY"), lPMaterial.GetValueDouble("MomentCapacityZ"));
                        break;
                    }
                }
            }
            // The GO95 deduction is taken once from the combined total, then the result is floored
            // at 0, so a deduction larger than the capacity gives 0.
            if (pLAC.cApplyGO95ArmDeduction)
            {
                lResult -= pLAC.cGO95ArmMomentDeduction;
            }
            return Math.Max(lResult, 0);
        }

        /// <summary>
        /// Uses the single ruling segment rather than every covering one. A Simple segment gives
        /// its own vertical capacity at the local height, and any other type gives its material's
        /// BucklingStrength. Both paths subtract the GO95 deduction when enabled and floor at 0. No
        /// segment, or a non-Simple segment without material, gives 0.
        /// </summary>
        public override double VerticalCapacityAtHeight(LoadAnalysisConstants pLAC, double pHeightAGL)
        {
            OBRAVOSegment lPSegment;
            lPSegment = GetRulingSegmentAtHeightAGL(pHeightAGL);
            if (lPSegment != null)
            {
                if(lPSegment.TypeString == "Simple")
                {
                    double lResult = lPSegment.VerticalCapacityAtHeight(pLAC, pHeightAGL - lPSegment.CoordinateZ);
                    if (pLAC.cApplyGO95ArmDeduction)
                    {
                        lResult -= pLAC.cGO95ArmVerticalDeduction;
                    }
                    return Math.Max(lResult, 0);
                }
                else
                {
                    OBRAVOMaterial lPMaterial = lPSegment.GetMaterial(lPSegment.GetValueString("MaterialBase"));
                    if (lPMaterial != null)
                    {
                        double lResult = lPMaterial.GetValueDouble("BucklingStrength");
                        if (pLAC.cApplyGO95ArmDeduction)
                        {
                            lResult -= pLAC.cGO95ArmVerticalDeduction;
                        }
                        return Math.Max(lResult, 0);
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// The first segment seeds the result even if its value is 0, and any later value replaces
        /// a 0 result; after that only smaller positive values win. Segment values 0, 500 and 300
        /// give 300, and no segments give 0.
        /// </summary>
        public double CriticalVerticalLoad()
        {
            // look for the smallest vertical capacity
            double lResult = 0;
            foreach(OBRAVOElement pChild in Children)
            {
                if (pChild is OBRAVOSegment)
                {
                    double lVertCap = (pChild as OBRAVOSegment).CriticalVerticalLoad();
                    if (lResult == 0)
                    {
                        lResult = lVertCap;
                    }
                    if (lVertCap > 0 && lVertCap < lResult)
                    {
                        lResult = lVertCap;
                    }
                }
            }
            return lResult;
        }

        public override double TotalLength
        {
            get
            {
                // Total length is the top of the highest segment plus the buried depth derived by
                // SettingDepth.
                return (StructureHeight() + SettingDepth);
            }
        }
        public override double ModulusOfElasticity
        {
            get
            {
                // The ruling segment at ground level supplies the modulus through its base
                // material; with no segments, or no material, the fixed fallback below is used.
                if (HasSegments())
                {
                    OBRAVOSegment pRuling = GetRulingSegmentAtHeightAGL(0);
                    if (pRuling != null)
                    {
                        OBRAVOMaterial pMaterial = pRuling.GetMaterial(pRuling.GetValueString("MaterialBase"));
                        if (pMaterial != null)
                        {
                            return pMaterial.GetValueDouble("YoungsModulus");
                        }
                    }
                }
                return 1600000; // a conservative modulus for wood poles
            }
        }
        /// <summary>
        /// This method returns the segment closest to the specified height. If the height is inside of the height bounds
        /// of a segment, that segment is returned. Otherwise the nearest segment is returned. If the closest segment is lower
        /// than the target height, the structural characteristics of that segment should be used as the default for any
        /// segment that attaches above that point as well, because this is more conservative. 
        /// </summary>
        public OBRAVOSegment GetRulingSegmentAtHeightAGL(double pHeight)
        {
            // Picks a segment in one pass over the children in order. The first segment is the
            // default, and any segment whose base is at or below the height replaces it; the scan
            // returns at once if that segment's tip also reaches the height. Otherwise the last
            // segment in child order with its base below the height wins, and if every base is
            // above the height the first segment is returned. With segments 0 to 400 and 500 to
            // 800 in that order, height 450 gives the first and height 600 the second.
            OBRAVOSegment lResult = null;
            foreach (OBRAVOElement pChild in Children)
            {
                if (pChild is OBRAVOSegment)
                {
                    OBRAVOSegment pSegment = pChild as OBRAVOSegment;
                    if (lResult == null)
                    {
                        lResult = pSegment;
                    }
                    if (pSegment.CoordinateZ <= pHeight)
                    {
                        lResult = pSegment;
                        if (pSegment.TipHeight >= pHeight)
                        {
                            return lResult;
                        }
                    }
                }
            }
            return lResult;
        }

        public List<OBRAVOSegment> GetAllSegmentsAtHeightAGL(double pHeight)
        {
            // Both ends are inclusive, so a height exactly at a joint returns both the lower and
            // the upper segment, in child order.
            List<OBRAVOSegment> lResult = new List<OBRAVOSegment>();
            foreach (OBRAVOElement pChild in Children)
            {
                if (pChild is OBRAVOSegment)
                {
                    OBRAVOSegment pSegment = pChild as OBRAVOSegment;
                    if ((pSegment.CoordinateZ <= pHeight) && (pSegment.TipHeight >= pHeight))
                    {
                        lResult.Add(pSegment);
                    }
                }
            }
            return lResult;
        }


        /// <summary>
        /// This property describes the relationship between the ground line and the coordinate system origin. A segmented pole must have segment(s) that descend below the ground line,
        /// so the origin can not be equal to the ground line. SettingDepth is implemented by raising all segments until the butt end (which is always the bottom end by definition) is 
        /// appropriately referenced to the origin.
        /// </summary>
        public override double SettingDepth
        {
            get
            {
                return ButtDepth;
            }
            set
            {
                // Only the change from the current derived depth is applied; a change that rounds
                // to 0.0 at one decimal, such as 0.04, is ignored.
                double lBuryDepthBeforeChanging = ButtDepth;
                double lChangeRequired = value - lBuryDepthBeforeChanging;
                if (Math.Round(lChangeRequired, 1) == 0)
                {
                    return;
                }
                // Shifts every segment by the same amount, so their spacing is kept. Going from a
                // depth of 60 to 72 lowers each CoordinateZ by 12, moving the lowest base from -60
                // to -72.
                foreach (OBRAVOElement pChild in Children)
                {
                    if (pChild is OBRAVOSegment)
                    {
                        (pChild as OBRAVOSegment).CoordinateZ -= lChangeRequired;
                    }
                }
                // Checks afterward that the derived depth now equals the requested one.
                OBRAVOMain.DebugAssert(ButtDepth == value, "Assert Fails", "SettingDepth", 224);
            }
        }
        /// <summary>
        /// Butt depth is purely a derived attribute. The 'butt end' of the pole must always have the lowest coordinate value, so in order to determine how much of the pole structure
        /// is 'buried' we simply seek the lowest coordinate. Butt depth is positive when the pole is buried and negative when the pole is above ground.
        /// </summary>
        public double ButtDepth
        {
            get
            {
                // The search starts at 0, so the result is never negative. Segments all at or
                // above zero give a depth of 0, and a lowest base of -72 gives 72.
                double lLowestCoordinate = 0;
                foreach (OBRAVOElement pChild in Children)
                {
                    if (pChild is OBRAVOSegment)
                    {
                        OBRAVOSegment pSegment = pChild as OBRAVOSegment;
                        if (pSegment.CoordinateZ <= lLowestCoordinate)
                        {
                            lLowestCoordinate = pSegment.CoordinateZ;
                        }
                    }
                }
                return (0 - lLowestCoordinate);
            }
        }

        public double WeightLbsPerInAtHeight(double pHeightAGL)
        {
            // Heights at or below 0 are raised to 0.0001, so ground level falls inside the segment
            // that starts at 0.
            pHeightAGL = Math.Max(0.0001, pHeightAGL);
            foreach (OBRAVOElement pChild in Children)
            {
                if (pChild is OBRAVOSegment)
                {
                    double lBase = pChild.GetRealWorldHeightFromGL();
                    // Each segment covers its base up to but not including its top, so at a joint
                    // the upper segment is used.
                    if ((lBase <= pHeightAGL) && (lBase + pChild.LengthInInches > pHeightAGL))
                    {
                        return (pChild as OBRAVOSegment).WeightLbsPerIn();
                    }
                }
            }
            // Otherwise fall back to the first segment
            foreach (OBRAVOElement pChild in Children)
            {
                if (pChild is OBRAVOSegment)
                {
                    return (pChild as OBRAVOSegment).WeightLbsPerIn();
                }
            }
            return 0; // no segment found, shouldn't happen but this is better than throwing an exception
        }

        /// <summary>
        /// This radius is the 'actual' radius at the ground line, measured on the stem axis - i.e. distance from pole object origin of coordinates
        /// </summary>
        /// <param name="pHeightAGL"></param>
        /// <returns></returns>
        public override double RadiusAtDistanceFromButt(double pHeightAGL)
        {
            // Uses the same ground-level clamp and half-open segment test as
            // WeightLbsPerInAtHeight; the matched segment is asked for its radius at the distance
            // above its own base.
            pHeightAGL = Math.Max(0.0001, pHeightAGL);

            foreach (OBRAVOElement pChild in Children)
            {
                if (pChild is OBRAVOSegment)
                {
                    double lBase = pChild.GetRealWorldHeightFromGL();
                    if ((lBase <= pHeightAGL) && (lBase + pChild.LengthInInches > pHeightAGL))
                    {
                        return (pChild as OBRAVOSegment).RadiusAtDistanceFromBase(pHeightAGL - lBase);
                    }
                }
            }

            // If nothing is found return the smallest radius of any segment, capped at 99
            double lAnswer = 99;
            // Outside every segment this returns the smallest base or tip radius of all segments,
            // never more than 99, and 99 itself when there are no segments.
            foreach (OBRAVOElement pChild in Children)
            {
                if (pChild is OBRAVOSegment)
                {
                    OBRAVOSegment pSegment = pChild as OBRAVOSegment;
                    lAnswer = Math.Min(lAnswer, pSegment.RadiusAtBaseInInches);
                    lAnswer = Math.Min(lAnswer, pSegment.RadiusAtTipInInches);
                }
            }
            return lAnswer;
        }

        public override bool BuildFiniteElementModel(PriteNex.FiniteElementBase pFEM, ref OBRAVOEnvironment pEnvironment, ref LoadAnalysisConstants pLAC, StringCollection cErrors, bool pIncludeLoads, List<double> pAdditionalSplitPoints = null)
        {
            // Determine Structure Height
             double lStructureHeight = StructureHeight();
            // Set gravitational acceleration to zero.
            LoadCase lLoadCase = pFEM.cLoadCase;
            // Gravity is zeroed here; the pole's own dead weight is added explicitly as downward
            // node forces in BuildNodesAndBeams.
            lLoadCase.cGravitationalAccellerationX = lLoadCase.cGravitationalAccellerationY =
            lLoadCase.cGravitationalAccellerationZ = 0;

            // Determine all heights of major pole features. Assign these as nodes in the FEM model, joined by beam
            // elements. This produces a divided line but all collinear elements are treated mechanically as if they were one element.
            List<double> lNodeHeights = NodeHeightsList(pAdditionalSplitPoints);
            // Creates the pole's node chain, fixed at its lowest node, with wind and dead-weight
            // forces already placed on it.
            List<Node> lFEMPoleNodes = BuildNodesAndBeams(pFEM, pEnvironment, pLAC, lNodeHeights);

            // lAllNodes gathers the pole nodes plus every cross-arm node group, so anchors added
            // later can be bridged to any of them.
            List<Node> lAllNodes = new List<Node>();
            foreach (Node pN in lFEMPoleNodes)
            {
                lAllNodes.Add(pN);
            }
            double lPoleButtDepth = SettingDepth;
            // Add the loading mechanisms: Cross Arms, Attachments (transformers, etc.), Anchor, and Pole Load
            foreach(OBRAVOElement pChild in Children)
            {
                // A cross arm builds its own model and returns four node groups. Each group is
                // bridged to the pole nodes and kept for anchors, and the arm's force summary is
                // then applied to the pole.
                if (pChild is OBRAVOCrossArm)
                {
                    List<Node> lPrimaryInsulatorNodes;
                    List<Node> lGroundWireNodes;
                    List<Node> lMessengerWireNodes;
                    List<Node> lSecondaryInsulatorNodes;
                    (pChild as OBRAVOCrossArm).BuildFiniteElementModel(pFEM, pEnvironment, pLAC, cErrors, null,
                        pIncludeLoads, out lPrimaryInsulatorNodes, out lGroundWireNodes, out lMessengerWireNodes, out lSecondaryInsulatorNodes);
                    pFEM.BridgeNodeGroups(lFEMPoleNodes, lPrimaryInsulatorNodes);
                    pFEM.BridgeNodeGroups(lFEMPoleNodes, lMessengerWireNodes);
                    pFEM.BridgeNodeGroups(lFEMPoleNodes, lGroundWireNodes);
                    pFEM.BridgeNodeGroups(lFEMPoleNodes, lSecondaryInsulatorNodes);
                    foreach (Node lNode in lPrimaryInsulatorNodes)
                    {
                        lAllNodes.Add(lNode);
                    }
                    foreach (Node lNode in lMessengerWireNodes)
                    {
                        lAllNodes.Add(lNode);
                    }
                    foreach (Node lNode in lGroundWireNodes)
                    {
                        lAllNodes.Add(lNode);
                    }
                    foreach (Node lNode in lSecondaryInsulatorNodes)
                    {
                        lAllNodes.Add(lNode);
                    }
                    ForceSummary lFS;
                    {
                        
                        lFS = pChild.BuildForceSummary(pLAC, OBRAVOElement.FORCE_SUMMARY_MODE.MAX_PRECISION);
                    }
                    // Apply the loads to the pole
                    AddForcesToPole(pFEM, lFS, lFEMPoleNodes);
                }
 
                else if ((pChild is OBRAVOAnchor) || (pChild is OBRAVOEnvironment) || (pChild is OBRAVOMaterial) || (pChild is OBRAVOSegment) || (pChild is OBRAVONotes) || (pChild is OBRAVOLinkedURI))
                {
                    // These classes handle their own force propogation.
                }
                else
                {
                    // Any other child, such as equipment, contributes only forces: its summary,
                    // including its own children, is applied to the pole nodes.
                    ForceSummary lFS = pChild.BuildForceSummaryIncludingChildren(pLAC, OBRAVOElement.FORCE_SUMMARY_MODE.MAX_PRECISION);
                    AddForcesToPole(pFEM, lFS, lFEMPoleNodes);
                }
            }

            // Now add special loads
            foreach (OBRAVOElement pChild in Children)
            {
                // Anchors run in a second pass, after every cross arm has added its nodes, so each
                // anchor node's bridge can reach those nodes too.
                if (pChild is OBRAVOAnchor)
                {
                    List<Node> lAddedNodes = (pChild as OBRAVOAnchor).BuildFiniteElementModel(pFEM, pEnvironment, pLAC, cErrors);
                    // Anchor Node is fixed in the directions that it is connected to
                    foreach (Node lN in lAddedNodes)
                    {
                        pFEM.BridgeNodeToNodeGroup(lAllNodes, lN, 9.99999999999e+11);
                    }
                }
            }
            // Lean is applied last, after all nodes and loads exist.
            ApplyLean(pFEM);

            // Succeeds only if at least one pole node was created, which requires a non-empty
            // heights list.
            return (lFEMPoleNodes.Count > 0);
        }

        /// <summary>
        /// Takes the heights in list order as bottom to top. Each height becomes a node on the
        /// vertical axis, and the first node is fixed in all six degrees of freedom. Each later
        /// node is joined to the previous one by a beam whose material comes from BuildMaterial at
        /// the lower node's height. Wind and dead weight for each beam are added to the load of its
        /// upper node.
        /// </summary>
        public override List<Node> BuildNodesAndBeams(FiniteElementBase pFEM, OBRAVOEnvironment pEnvironment, LoadAnalysisConstants pLAC, List<double> heights)
        {
            double lOverloadingFactorUsed = 1;
            if (pLAC.cApply250C)
            {
                // When cApply250C is set, one overloading factor, Kz times Grf evaluated at the
                // pole length above ground, scales every beam's wind load; otherwise the factor is
                // 1.
                lOverloadingFactorUsed = Kz(PoleLengthAboveGroundline) * Grf(PoleLengthAboveGroundline);
            }
            List<Node> lResult = new List<Node>();
            // Build pole FEM based on measured heights of the nodes 
            string lNodePrefix = DisplayedName(DISPLAY_NAME_MODE.INVENTORY);
            Node pPreviousNode = null;
            // Go from bottom to top
            foreach (double h in heights)
            {
                Node lFEMNode = pFEM.AddNode();
                lResult.Add(lFEMNode);
                lFEMNode.cCoordinateX = 0.0;
                lFEMNode.cCoordinateY = 0.0;
                lFEMNode.cCoordinateZ = h;
                // Node names combine the pole's inventory name with the height, so two nodes at
                // the same height get the same name.
                lFEMNode.cNodeName = lNodePrefix + h.ToString();

                lFEMNode.Tag = this;
                if (pPreviousNode == null)
                {
                    lFEMNode.cXconst = lFEMNode.cYconst = lFEMNode.cZconst =
                        lFEMNode.cXXconst = lFEMNode.cYYconst = lFEMNode.cZZconst = true;

                    // Do not need to create a beam element here.
                }
                else
                {
                    PriteNex.Material lMaterial = BuildMaterial(pFEM, pPreviousNode.cCoordinateZ);
                    Beam lBeam = pFEM.AddBeam();
                    lBeam.cMaterial = lMaterial;
                    lBeam.cNode1 = pPreviousNode;
                    lBeam.cNode2 = lFEMNode;
                    lBeam.Tag = this;
                    lBeam.cBeamName = "Pole seg @ " + (pPreviousNode.cCoordinateZ).ToString("0.0");
                    Transform3DGroup lLeanRotation = null;

                    // LeanAmount is treated as radians and converted to degrees for the rotation;
                    // leans of 0.01 or less leave the wind load unrotated.
                    double lWindLoadFromLean = GetValueDouble("LeanAmount");
                    if (Math.Abs(lWindLoadFromLean) > 1.0/100.0)
                    {
                        // Rotate the load vectors by the lean angle about a horizontal axis given by the lean direction.
                        lLeanRotation = new Transform3DGroup();
                        double lAngleDegrees = lWindLoadFromLean * 180 / Math.PI;
                        // The rotation axis is horizontal, pointing along LeanDirection measured
                        // from X toward Y.
                        AxisAngleRotation3D lForce2D = new AxisAngleRotation3D(new Vector3D(
                            Math.Cos(GetValueDouble("LeanDirection")),
                            Math.Sin(GetValueDouble("LeanDirection")),
                            0), lAngleDegrees);
                        lLeanRotation.Children.Add(new RotateTransform3D(lForce2D, new Point3D(0, 0, 0)));
                    }

                    // Wind pressure times the transverse overload factor, divided by 144 square
                    // inches per square foot, gives a per-square-inch load that matches the
                    // inch-based diameter and length.
                    double lWindLoadTransverse = pLAC.cWindPressure * pLAC.cTransverseWindOLF / 144.0;
                    // The wind area uses the diameter at the lower node for the whole beam length.
                    double lTransverseProjectedDiameter = RadiusAtHeight(pPreviousNode.cCoordinateZ) * 2;
                    double lWindLoadAppliedLength = Math.Sqrt(Math.Pow(pPreviousNode.cCoordinateX - lFEMNode.cCoordinateX, 2) +
                        Math.Pow(pPreviousNode.cCoordinateY - lFEMNode.cCoordinateY, 2) +
                        Math.Pow(pPreviousNode.cCoordinateZ - lFEMNode.cCoordinateZ, 2));
                    double lWindLoadArea = lTransverseProjectedDiameter * lWindLoadAppliedLength;
                    // Dead weight is the beam length times the weight per inch found at the lower
                    // node's height.
                    double lSegmentDeadWeight = lWindLoadAppliedLength * WeightLbsPerInAtHeight(pPreviousNode.cCoordinateZ);
                    LoadCase.NodeLoad lPL = pFEM.cLoadCase.FindOrAddNodeLoad(lFEMNode);

                    if (Math.Abs(lWindLoadTransverse) > 1e-05)
                    {
                        // A wind angle of 0 puts all of the wind force along -Y, and an angle of
                        // π/2 puts it along +X.
                        double lProjectedWindLoadY = Math.Cos(pLAC.cWindAngle) * -(lWindLoadArea * lWindLoadTransverse * lOverloadingFactorUsed);
                        double lProjectedWindLoadX = Math.Sin(pLAC.cWindAngle) * (lWindLoadArea * lWindLoadTransverse * lOverloadingFactorUsed);

                        double lProjectedWindLoadZ = 0;
                        // Apply effects of any lean
                        if (lLeanRotation != null)
                        {
                            Point3D p = lLeanRotation.Transform(new Point3D(lProjectedWindLoadX, lProjectedWindLoadY, lProjectedWindLoadZ));
                            lProjectedWindLoadX = p.X;
                            lProjectedWindLoadY = p.Y;
                            lProjectedWindLoadZ = p.Z;
                        }
                        lPL.cForceY += lProjectedWindLoadY;
                        lPL.cForceX += lProjectedWindLoadX;
                        lPL.cForceZ += lProjectedWindLoadZ;
                    }
                    // Dead weight is subtracted from Z even when the wind term is skipped.
                    lPL.cForceZ -= lSegmentDeadWeight;
                }
                pPreviousNode = lFEMNode;
            }
            return lResult;
        }

        // Do not let UI look at these Coordinates.
        public override bool ConstrainCoordinates(string pPrimaryAttribute)
        {
            return false;
        }

        /// <summary>
        /// Height of the center of gravity above the ground line, treating the exposed pole as a truncated cone
        /// with the diameters found at the ground line and at the tip.
        /// </summary>
        public override double HeightOfCogInIches
        {
            get
            {
                // Uses the truncated-cone centroid formula on the two end diameters: 1 plus (a +
                // 2b)b over a² + ab + b², times a quarter of the exposed height. Equal diameters
                // give a factor of 2, which is mid-height. A tip diameter of 0 gives a factor of
                // 1, a quarter of the height.
                double pSettingDepth = SettingDepth;
                double lHeightAG = StructureHeight() - pSettingDepth;
                double lRa = RadiusAtDistanceFromButt(pSettingDepth) * 2;
                double lRb = RadiusAtDistanceFromButt(pSettingDepth + lHeightAG) * 2;
                double lAnswer = 1.0 + ((lRa + 2.0 * lRb) * lRb) / (Math.Pow(lRa, 2) + lRa * lRb + Math.Pow(lRb, 2));
                return (lAnswer * (lHeightAG / 4.0));
            }
        }

        public override double RadiusAtTipInInches
        {
            get
            {
                return RadiusAtDistanceFromButt(StructureHeight());
            }
        }

        public override PriteNex.Material BuildMaterial(FiniteElementBase pFEM, double pHeightAGL)
        {
            // Uses the same clamp as the other height lookups, but here a segment matches with
            // both ends inclusive, using CoordinateZ as its base, and receives the height above
            // that base.
            pHeightAGL = Math.Max(0.0001, pHeightAGL);
            foreach(OBRAVOElement pChild in Children)
            {
                if(pChild is OBRAVOSegment)
                {
                    double lBase = pChild.CoordinateZ;
                    if((lBase <= pHeightAGL) && (lBase + pChild.LengthInInches >= pHeightAGL))
                    {
                        return (pChild as OBRAVOSegment).BuildMaterial(pFEM, pHeightAGL - lBase);
                    }
                }
            }
            // Find the highest segment, and use that as the material for anything outside the segments.
            double lHighestCoordinateFoundSoFar = -9999;
            OBRAVOSegment pParent = null;
            foreach (OBRAVOElement pChild in Children)
            {
                if ((pChild is OBRAVOSegment))
                {
                    if (pChild.CoordinateZ > lHighestCoordinateFoundSoFar)
                    {
                        lHighestCoordinateFoundSoFar = pChild.CoordinateZ;
                        pParent = pChild as OBRAVOSegment;
                    }
                }
            }
            return pParent.BuildMaterial(pFEM, pParent.LengthInInches);
        }

        #region Schema
        public override string GetSchemaKey()
        {
            return SchemaKey;
        }
        
        public override double GetRealWorldHeightFromButt()
        {
            return CoordinateZ;
        }

        public override double GetRealWorldHeightFromGL()
        {
            return PoleLengthAboveGroundline;
        }

        public override double PoleLengthAboveGroundline
        {
            get
            {
                // The value is computed when the field is NaN, as the highest base-plus-length
                // among segments, and kept in cPoleLengthAboveGroundline for later reads. With no
                // segments it stays NaN.
                if (double.IsNaN(cPoleLengthAboveGroundline))
                {
                    foreach (OBRAVOElement pChild in Children)
                    {
                        if(pChild is OBRAVOSegment)
                        {
                            double lSegmentTipHAGL = pChild.CoordinateZ + pChild.LengthInInches;
                            if (double.IsNaN(cPoleLengthAboveGroundline))
                            {
                                cPoleLengthAboveGroundline = lSegmentTipHAGL;
                            }
                            if (lSegmentTipHAGL > cPoleLengthAboveGroundline)
                            {
                                cPoleLengthAboveGroundline = lSegmentTipHAGL;
                            }
                        }
                    }
                }
                return cPoleLengthAboveGroundline;
            }
        }
        public override double LengthInInches
        {
            get
            {
                // Adds the depth of the lowest segment base below zero to the length above ground;
                // bases above zero add nothing because the minimum starts at 0.
                double lMinCoordinateSoFar = 0;
                foreach (OBRAVOElement pChild in Children)
                {
                    if(pChild is OBRAVOSegment)
                    {
                        double lCoordinate = pChild.CoordinateZ;
                        lMinCoordinateSoFar = Math.Min(lMinCoordinateSoFar, lCoordinate);
                    }
                }
                return PoleLengthAboveGroundline + Math.Abs(lMinCoordinateSoFar);
            }
            set
            {
                // The setter changes nothing; it only raises a debug assertion.
                OBRAVOMain.DebugAssert(false, "Should not be called for a segmented pole!", "LengthInInches", 648);
            }
        }

        public static void BuildSchemaSegmentedPole(OBRAVOGridModel pModel)
        {
            // Starts from the full base pole schema under this key and then trims it.
            OBRAVOPole.BuildBasePoleSchema(pModel, SchemaKey);
            OBRAVOGridModel.Object pObject = pModel.cObjects[SchemaKey];
            pObject.cLabelColor = Color.Beige;
            StringCollection lCollection = new StringCollection();

            foreach (OBRAVOGridModel.Attribute pAttr in pObject.cAttributes)
            {
                // Keeps Pole Number, LineOfLead, Owner, Structure Type, Species, SoilClass and any
                // name starting with Lean, Aux Data or Overturn; every other attribute is marked
                // for removal. Species must stay in this list because it is looked up below.
                if ( (pAttr.cAttrName != "Pole Number") && (pAttr.cAttrName != "LineOfLead") && (pAttr.cAttrName != "Owner") && (!pAttr.cAttrName.StartsWith("Lean")) &&
                    (pAttr.cAttrName != "Structure Type") && (!pAttr.cAttrName.StartsWith("Aux Data")) && (pAttr.cAttrName != "Species") && (!pAttr.cAttrName.StartsWith("Overturn")) &&
                    (pAttr.cAttrName != "SoilClass"))
                {
                    lCollection.Add(pAttr.cAttrName);
                }
            }
            // Names are collected first and removed in a separate loop, so cAttributes is not
            // changed while it is being enumerated.
            foreach (String lName in lCollection)
            {
                pObject.RemoveAttr(lName);
            }
            // Repurpose an attribute from OBRAVOPole as an option for combining overlapping simple segment capacities
            OBRAVOGridModel.Attribute pUseOverlappedCapacityTest = pObject.SearchForAttrByName("Species");
            pUseOverlappedCapacityTest.cAttrType = OBRAVOGridModel.Attribute.ATTR_TYPE.BOOLEAN;
            pUseOverlappedCapacityTest.cUserLevelRequiredForEdit = 10;  // Editing this value requires user level 10.
            pUseOverlappedCapacityTest.ReadOnly = false;
            pUseOverlappedCapacityTest.cAttrName = "OverlapCombineCap";
            pUseOverlappedCapacityTest.cAttrDescription = pUseOverlappedCapacityTest.cAttrName;
            pUseOverlappedCapacityTest.DisplayedName = "Overlap Combine Cap";
            pUseOverlappedCapacityTest.cDefaultValue = "Yes";
            // Stamps every remaining attribute with this schema's class name.
            foreach (OBRAVOGridModel.Attribute pAttr in pObject.cAttributes)
            {
                pAttr.cClassName = SchemaKey;
            }
        }

        #endregion Schema
        #region Constructor
        /// <summary>
        /// Allows cross arms, equipment, anchors, environment, notes, links and the OBRAVOSegment
        /// children from which all geometry here is derived.
        /// </summary>
        public PPLSegmentedPole(OBRAVOSchema pSchema) : base(pSchema)
        {
            LegalChildren_Add(typeof(OBRAVOCrossArm));
            LegalChildren_Add(typeof(OBRAVOTransformer));
            LegalChildren_Add(typeof(OBRAVOStreetlight));
            LegalChildren_Add(typeof(OBRAVOInsulator));
            LegalChildren_Add(typeof(OBRAVOJunctionNode));
            LegalChildren_Add(typeof(OBRAVORiser));
            LegalChildren_Add(typeof(OBRAVOGenericEquipment));
            LegalChildren_Add(typeof(OBRAVOAnchor));
            LegalChildren_Add(typeof(OBRAVOEnvironment));
            LegalChildren_Add(typeof(OBRAVONotes));
            LegalChildren_Add(typeof(OBRAVOSegment));
            LegalChildren_Add(typeof(OBRAVOLinkedURI));
        }
        #endregion Constructor

        #region Abstract Implementations

        /// <summary>
        /// For Segmented Poles, it is no longer possible to build poles by using a 'template' pole idea, so this override is disabled.
        /// </summary>
        public override DialogResult CreateNewElementFromScratchOrSubstitute(OBRAVOMain pParentWindow, bool pCreate)
        {
            return DialogResult.OK;
        }

        public override string SynthDisplayedName(DISPLAY_NAME_MODE pMode)
        {
            // Inventory mode shows ID: followed by Pole Number; every other mode shows a fixed
            // label.
            if (pMode == DISPLAY_NAME_MODE.INVENTORY)
            {
                return ("ID:" + GetValueString("Pole Number"));
            }
            else
            {
                return ("Segmented Pole");
            }
        }

        public override int ImageIndex(OBRAVOMain pOBRAVOMain, DISPLAY_NAME_MODE pMode)
        {
            return 3;
        }
        public override void AddMesh3D(System.Windows.Media.Media3D.Model3DGroup pGroup, double pPoleTiltDirection, double pPoleTiltAmountInRadians, double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth)
        {
            // When ActiveVersion is false nothing is drawn, including children.
            if (!ActiveVersion)
            {
                return;
            }

            foreach (OBRAVOElement pChild in Children)
            {
                // Notes, linked URIs and environment children are not drawn.
                if (!(pChild is OBRAVONotes) && !(pChild is OBRAVOLinkedURI) && !(pChild is OBRAVOEnvironment))
                {
                    double pInheritedTiltDirection = pPoleTiltDirection;
                    double pInheritedTiltAmountInRadians = pPoleTiltAmountInRadians;
                    double pInheritedPoleOffsetDirection = pPoleOffsetDirection;
                    double pInheritedPoleOffset = pPoleOffset;

                    // Segments carry their own coordinates, so they are drawn without a setting depth.
                    if (pChild is OBRAVOSegment)
                    {
                        double pInheritedPoleSettingDepth = 0;
                        pChild.AddMesh3D(pGroup, pInheritedTiltDirection, pInheritedTiltAmountInRadians, pInheritedPoleOffsetDirection, pInheritedPoleOffset, pInheritedPoleSettingDepth);
                    }
                    else
                    {
                        double pInheritedPoleSettingDepth = pPoleSettingDepth;
                        pChild.AddMesh3D(pGroup, pInheritedTiltDirection, pInheritedTiltAmountInRadians, pInheritedPoleOffsetDirection, pInheritedPoleOffset, pInheritedPoleSettingDepth);
                    }
                }
            }
        }

        public override void AddLabels3D(System.Windows.Media.Media3D.Model3DGroup pGroup, double pPoleTiltDirection, double pPoleTiltAmountInRadians, double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth)
        {
            if (!ActiveVersion)
            {
                return;
            }

            // Unlike AddMesh3D, labels are forwarded to every child, with all five pole parameters
            // passed through unchanged.
            foreach (OBRAVOElement pChild in Children)
            {
                double pInheritedTiltDirection = pPoleTiltDirection;
                double pInheritedTiltAmountInRadians = pPoleTiltAmountInRadians;
                double pInheritedPoleOffsetDirection = pPoleOffsetDirection;
                double pInheritedPoleOffset = pPoleOffset;
                double pInheritedPoleSettingDepth = pPoleSettingDepth;

                pChild.AddLabels3D(pGroup, pInheritedTiltDirection, pInheritedTiltAmountInRadians, pInheritedPoleOffsetDirection, pInheritedPoleOffset, pInheritedPoleSettingDepth);
            }
        }


        #endregion Abstract Implementations
    }
}
