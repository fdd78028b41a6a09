/*
 * Models one anchor on a pole. Its guy and brace children decide what kind of anchor it is:
 * span/head, pushbrace, truss or sidewalk. That kind drives its displayed name, grid key, icon,
 * hidden attributes and the 3D cylinder drawn for it. BuildFiniteElementModel turns the anchor and
 * each guy child into nodes, beams, materials and node loads in the finite-element model, and
 * hands back the pole-side nodes it creates. The merge helpers compare sibling anchors under the
 * same parent by merge flag, lead length, lead angle and rod strength, and can move the children
 * of a matching sibling into this anchor. ConstrainCoordinates pins the anchor to the pole's
 * setting depth and a minimum lead length; it runs after loading and after each angle nudge in
 * PostCreateFromOriginal. The icon and mesh code read cAnchorStatus to choose their look.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using static LanlaNex.ReportItems;
using PPL_CorvusImageViewer;
using PriteNex;

namespace LanlaNex
{
    public class PPLAnchor : PPLElement
    {
        /// <summary>
        /// Object name under which BuildSchema registers the attribute set. It is also what
        /// GetSchemaKey returns and what FillElementInfo reports as the element type.
        /// </summary>
        public static string SchemaKey = "Anchor";

        /// <summary>
        /// Capacity status used by ImageIndex and AddMesh3D. Nothing in this class assigns it, so
        /// it keeps its default of Adequate, the first enum value, until set.
        /// </summary>
        public AnchorReportingSummary.REPORTING_STATUS cAnchorStatus;

        /// <summary>
        /// Capacity figures for one anchor. The constructor fills holding strength and allowable
        /// capacity. The usage values, the status and the merged-anchor list stay public for the
        /// caller to fill.
        /// </summary>
        public class AnchorReportingSummary
        {
            /// <summary>
            /// Capacity-usage figures are not assigned by the constructor, so they start at 0 until
            /// a caller sets them.
            /// </summary>
            public double cReportingCapacityUsed;
            public double cReportingMaxCapacityUsed;
            public double cHoldingStrength;
            public double cAllowableCapacity;
            /// <summary>
            /// The anchor these figures were computed from; its attributes supply the holding and
            /// rod strengths.
            /// </summary>
            public PPLAnchor cAnchor;
            /// <summary>
            /// Starts empty on construction and is only filled from outside.
            /// </summary>
            public List<PPLAnchor> cAnchorsMerged;

            /// <summary>
            /// Adequate is listed first, so it is the zero value and the default for any field of
            /// this type.
            /// </summary>
            public enum REPORTING_STATUS { Adequate, AtCapacity, NearCapacity, Fail };
            public REPORTING_STATUS cAnchorReportingStatus;

            /// <summary>
            /// Allowable capacity is the limiting strength times pLAC.AnchorSF. Span/head and
            /// pushbrace anchors use holding strength alone, matching the rod attributes being
            /// hidden for them. All other anchors take the smaller of rod and holding strength.
            /// Example: rod 45000, holding 20000, factor 0.5 gives min(45000, 20000) × 0.5 = 10000.
            /// With rod 15000 and the same holding strength and factor, the result is 7500.
            /// </summary>
            public AnchorReportingSummary(PPLAnchor pAnchor, LoadAnalysisConstants pLAC)
            {
                cAnchor = pAnchor;
                cAnchorsMerged = new List<PPLAnchor>();

                cHoldingStrength = cAnchor.GetValueDouble("HoldingStrength");

                if (pAnchor.IsSpanHeadAnchor() || pAnchor.IsPushbraceAnchor())
                    cAllowableCapacity = cHoldingStrength * pLAC.AnchorSF;
                else
                    cAllowableCapacity = Math.Min(cAnchor.GetValueDouble("RodStrength"), cHoldingStrength) * pLAC.AnchorSF;
            }

            /// <summary>
            /// Maps the status to report text. Adequate, and any value without its own case, comes
            /// back as "Adequate".
            /// </summary>
            public string AnchorReportingStatusString
            {
                get
                {
                    switch (cAnchorReportingStatus)
                    {
                        case REPORTING_STATUS.Fail: return "Failed";
                        case REPORTING_STATUS.NearCapacity: return "Near Capacity";
                        case REPORTING_STATUS.AtCapacity: return "At Capacity";
                    }

                    return "Adequate";
                }
            }
        }

        /// <summary>
        /// Adds this anchor's structure to pFEM. Each guy child gets a material, its nodes and
        /// beams, and, in manual tension mode, a node load. Model Y takes each guy point's Z and
        /// model Z takes its Y minus the pole setting depth, so anchor-side and pole-side points
        /// share one vertical frame. The returned list holds the nodes placed at the pole end of
        /// wires and struts, which the caller can tie to the pole. Anchor-side nodes are never in
        /// it. Errors from material building go into cErrors.
        /// </summary>
        public List<PriteNex.Node> BuildFiniteElementModel(FiniteElementBase pFEM, PPLEnvironment pEnvironment, LoadAnalysisConstants pLAC, StringCollection cErrors)
        {
            List<PriteNex.Node> lReturnList = new List<PriteNex.Node>();
            // Created on first use. It is shared by every non-span guy on this anchor whose
            // tension is not manual, so those guys meet at one fully fixed support.
            PriteNex.Node guyAttachmentAndStruttingSharedNode = null;

            // Truss anchors start from zero lead length, so their point lies on the pole surface.
            // Other anchors start from CoordinateX.
            double lLeadLength = 0;
            if (!IsTrussAnchor())
                lLeadLength = CoordinateX;

            // Example: CoordinateX 381 plus a ground-line radius of 6 gives 387 from the pole
            // axis.
            lLeadLength += GetPole().RadiusAtHeight(0); // Move reference from 0,0 to the surface of the pole

            // A missing pole leaves the setting depth at 0, so no vertical shift is applied to any
            // guy point.
            PPLPole lPole = GetPole();
            PPLMain.DebugAssert(lPole != null, "Assert Fails", "BuildFiniteElementModel", 42);
            double lPoleSettingDepth = 0;
            if (lPole != null)
                lPoleSettingDepth = lPole.SettingDepth;

            // Truss anchors ignore rod length and use DeltaHeight alone. Others use rod length
            // above ground plus DeltaHeight, for example 30 + 0 = 30. Span guys later replace this
            // Z with one taken from the guy itself.
            double lAnchorHeightInInches = 0;
            if (!IsTrussAnchor())
                lAnchorHeightInInches = GetValueDouble("RodLengthAboveGLInInches");
            lAnchorHeightInInches += GetValueDouble("DeltaHeight");

            // Lead angle in radians, before any offset.
            double lLeadAngle = GetRealWorldCoordinateA();
            double lOffsetAngle = 0;

            // The offset angle only turns the anchor point when a span or sidewalk child is present.
            // For other anchors the offset is left out of the model geometry.
            foreach (PPLElement lElement in Children)
            {
                // One matching child is enough. The value read is the anchor's own OffsetAngle, so
                // which child matches does not change the result.
                if (lElement is PPLGuyBrace)
                    if (lElement.TypeString.Contains("Span") || lElement.TypeString == "Sidewalk")
                        lOffsetAngle = GetValueDouble("OffsetAngle");
            }

            // The turned angle only places the anchor point. Manual loads below are resolved along
            // the unturned lead angle.
            double lAngle = lLeadAngle + lOffsetAngle;

            Point3D lAnchorPoint;
            // x = L·sin θ and y = −L·cos θ. For L = 387 at θ = 90° this gives (387, 0, 30); at θ =
            // 0 it gives (0, −387, 30).
            lAnchorPoint = new Point3D(lLeadLength * Math.Sin(lAngle), -lLeadLength * Math.Cos(lAngle), lAnchorHeightInInches);

            // Kept outside the child loop. A sidewalk guy can pick up a strut node found in the
            // model instead of one it creates.
            PriteNex.Node lUniqueStrutGuyNode = null;
            PriteNex.Node lUniqueStrutLowerNode = null;
            PriteNex.Node lUniqueStrutPoleNode = null;

            foreach (PPLElement lElement in Children)
            {
                if (lElement is PPLGuyBrace)
                {
                    PPLGuyBrace lGuyBrace = lElement as PPLGuyBrace;
                    string lGuyType = lElement.TypeString;
                    // Span guys never use the shared node. Each one gets its own anchor-side node,
                    // whose height is taken from the guy rather than from the rod.
                    if (lGuyType.Contains("Span"))
                    {
                        // Only X and Y are set here. Z is set after the pole-end node has been
                        // shifted, so the two ends line up.
                        PriteNex.Node anchorPointNodePlaneA1 = pFEM.AddNode(); 
                        anchorPointNodePlaneA1.cCoordinateX = lAnchorPoint.X;
                        anchorPointNodePlaneA1.cCoordinateY = lAnchorPoint.Y;
                        anchorPointNodePlaneA1.Tag = this;
                        anchorPointNodePlaneA1.cNodeName = DisplayedName(DISPLAY_NAME_MODE.INVENTORY);

                        // One material per guy. Its name and tag let results be traced back to
                        // that guy.
                        PriteNex.Material anchorDownGuyStrengthMaterial = lGuyBrace.BuildMaterial(pFEM, pEnvironment, pLAC, cErrors);
                        anchorDownGuyStrengthMaterial.cMaterialName = lGuyBrace.DisplayedName(DISPLAY_NAME_MODE.INVENTORY);
                        anchorDownGuyStrengthMaterial.Tag = lGuyBrace; 

                        Point3D lGuyPoleEnd = lGuyBrace.GetPoleEnd();
                        PriteNex.Node tensionSpanNode = null;
                        tensionSpanNode = pFEM.AddNode();
                       
                        // The guy's pole-end point keeps its vertical value in Y, so Y and Z trade
                        // places when copied into the model.
                        tensionSpanNode.cCoordinateX = lGuyPoleEnd.X;
                        tensionSpanNode.cCoordinateY = lGuyPoleEnd.Z; // Plane A of the pole
                        tensionSpanNode.cCoordinateZ = lGuyPoleEnd.Y;
                                       
                        // In manual mode the anchor node is left free. The guy's reported
                        // horizontal and vertical forces are applied to it as a load instead of
                        // fixing it.
                        if (lGuyBrace.GetValueString("Tension Mode") == "Manual")
                        {
                            // The summary is built from the guy and the constants. The assert
                            // checks that it also reports manual mode.
                            PPLGuyBrace.GuyBraceReportingSummary lGuyBraceReportingSummary = new PPLGuyBrace.GuyBraceReportingSummary(lGuyBrace, pLAC);
                            PPLMain.DebugAssert(lGuyBraceReportingSummary.cManualMode, "Assert Fails", "BuildFiniteElementModel", 119);

                            // The ForceSummary only serves to split the horizontal force into axis
                            // components.
                            ForceSummary lTensionForce = new ForceSummary();
                            lTensionForce.cTensionLoadComponent = new LoadComponent(); // We're going to waste this

                            double lAngleInRadians = GetRealWorldCoordinateA(); // We assign manual forces to the pole node anyway, so we can treat direction as non-offset.

                            // The horizontal force is laid along the lead angle with a multiplier
                            // of 1. ForceAxisA and ForceAxisB then read back its two components.
                            lTensionForce.cTensionLoadComponent.AddHorizontalForce(lAngleInRadians, lGuyBraceReportingSummary.HorizontalForce(), 1);
                            double lTensionForceX = lTensionForce.ForceAxisA;
                            double lTensionForceY = lTensionForce.ForceAxisB;
                            // For the purpose of building a model, vertical loads should not be subject to load factor
                            double lTensionForceZ = lGuyBraceReportingSummary.VerticalForce();

                            // FindOrAddNodeLoad may return a load already on this node, so each
                            // component is added with += rather than assigned. Y and Z go in with
                            // flipped signs.
                            PriteNex.LoadCase.NodeLoad lNodeLoad = pFEM.cLoadCase.FindOrAddNodeLoad(anchorPointNodePlaneA1);

                            lNodeLoad.cForceX += lTensionForceX;
                            lNodeLoad.cForceY += -lTensionForceY;
                            lNodeLoad.cForceZ += -lTensionForceZ;
                        }
                        else // Not manual, build should be constrained so that it can take on any vertical load.
                        {
                            // Without manual tension, all three translations and all three
                            // rotations are fixed, so the node acts as a rigid support.
                            anchorPointNodePlaneA1.cXconst = true;
                            anchorPointNodePlaneA1.cYconst = true;
                            anchorPointNodePlaneA1.cZconst = true;

                            anchorPointNodePlaneA1.cXXconst = true;
                            anchorPointNodePlaneA1.cYYconst = true;
                            anchorPointNodePlaneA1.cZZconst = true;
                        }

                        // Example: a pole-end Y of 360 with a setting depth of 72 leaves Z at 288.
                        tensionSpanNode.cCoordinateZ -= lPoleSettingDepth; // Make sure we are in the global Z system so that both wires meet.

                        // Example: with the pole-end Z at 288 and DeltaHeightInInches of −12, the
                        // anchor node sits at Z = 276.
                        anchorPointNodePlaneA1.cCoordinateZ = tensionSpanNode.cCoordinateZ + lGuyBrace.GetValueDouble("DeltaHeightInInches"); // This makes both wires meet. 

                        tensionSpanNode.Tag = lGuyBrace;
                        tensionSpanNode.cNodeName = lGuyBrace.DisplayedName(DISPLAY_NAME_MODE.INVENTORY);                        

                        // Only the pole-end node goes into the returned list; the anchor-side node
                        // does not.
                        lReturnList.Add(tensionSpanNode);

                        // A single wire from the anchor node to the pole-end node, in standard
                        // tension/compression mode.
                        Beam wire = pFEM.AddBeam();
                        wire.Tag = lGuyBrace;
                        wire.cMaterial = anchorDownGuyStrengthMaterial;
                        wire.cBeamName = lGuyBrace.DisplayedName(DISPLAY_NAME_MODE.INVENTORY);
                        wire.cNode1 = anchorPointNodePlaneA1;
                        wire.cNode2 = tensionSpanNode;
                        wire.cTensionCompressionMode = Beam.TENSION_COMPRESSION_MODE.STANDARD;
                    }
                    else
                    {
                        // Non-span guys: down, overhead, pushbrace, sidewalk and truss. They
                        // differ in which anchor node they attach to and in what is built between
                        // the anchor and the pole.
                        Node anchorPointNode = null;

                        // A manual guy gets its own free node at the anchor point, so its load is
                        // applied to that node alone.
                        if (lGuyBrace.GetValueString("Tension Mode") == "Manual")
                        {
                            anchorPointNode = pFEM.AddNode();
                            anchorPointNode.cCoordinateX = lAnchorPoint.X;
                            anchorPointNode.cCoordinateY = lAnchorPoint.Y;
                            anchorPointNode.cCoordinateZ = lAnchorPoint.Z;
                            anchorPointNode.Tag = this;
                            anchorPointNode.cNodeName = DisplayedName(DISPLAY_NAME_MODE.INVENTORY);
                        }
                        else
                        {
                            // The first non-manual guy creates the shared node and later ones
                            // reuse it, so the support is built once per call.
                            if (guyAttachmentAndStruttingSharedNode == null)
                            {
                                guyAttachmentAndStruttingSharedNode = pFEM.AddNode();
                                guyAttachmentAndStruttingSharedNode.cCoordinateX = lAnchorPoint.X;
                                guyAttachmentAndStruttingSharedNode.cCoordinateY = lAnchorPoint.Y;
                                guyAttachmentAndStruttingSharedNode.cCoordinateZ = lAnchorPoint.Z;
                                guyAttachmentAndStruttingSharedNode.Tag = this;
                                guyAttachmentAndStruttingSharedNode.cNodeName = DisplayedName(DISPLAY_NAME_MODE.INVENTORY);
                                guyAttachmentAndStruttingSharedNode.cXconst = true;
                                guyAttachmentAndStruttingSharedNode.cYconst = true;
                                guyAttachmentAndStruttingSharedNode.cZconst = true;

                                guyAttachmentAndStruttingSharedNode.cXXconst = true;
                                guyAttachmentAndStruttingSharedNode.cYYconst = true;
                                guyAttachmentAndStruttingSharedNode.cZZconst = true;
                            }

                            anchorPointNode = guyAttachmentAndStruttingSharedNode;
                        }

                        // One material per guy, shared by every wire segment of that guy built
                        // below.
                        PriteNex.Material anchorDownGuyStrengthMaterial = lGuyBrace.BuildMaterial(pFEM, pEnvironment, pLAC, cErrors);
                        anchorDownGuyStrengthMaterial.cMaterialName = lGuyBrace.DisplayedName(DISPLAY_NAME_MODE.INVENTORY);
                        anchorDownGuyStrengthMaterial.Tag = lGuyBrace; 
                        
                        // Sidewalk: a strut guy node, a strut pole node, a strut beam between
                        // them, a beam from the anchor to the strut guy node, and an upper wire
                        // from the strut guy node to the guy's pole end.
                        if (lGuyType == "Sidewalk")
                        {
                            Point3D lGuyStrut = lGuyBrace.GetStrutGuyEnd();

                            bool createNewSidewalkGuyNode = true;

                            // The search only runs when the guy allows strut merging and the
                            // offset exceeds 0.01 rad. It scans every node in the model and takes
                            // the first within 0.001 on all three axes. Candidate coordinates get
                            // the same Y/Z swap and depth shift used at creation, so two sidewalk
                            // guys whose strut ends coincide share one node.
                            if (lGuyBrace.CanMergeStruts && Math.Abs(lOffsetAngle) > .01)
                            {
                                //now search to see if a node already exists at this specific point...
                                double tempx = lGuyStrut.X, tempy = lGuyStrut.Z, tempz = lGuyStrut.Y - lPoleSettingDepth;
                                foreach (PriteNex.Node tempnode in pFEM.cNodes)
                                {
                                    if (Math.Abs(tempx - tempnode.cCoordinateX) < 0.001 && Math.Abs(tempy - tempnode.cCoordinateY) < 0.001 && Math.Abs(tempz - tempnode.cCoordinateZ) < 0.001)
                                    {
                                        lUniqueStrutGuyNode = tempnode;
                                        createNewSidewalkGuyNode = false; //.. and if so... don't create a new one
                                        break;
                                    }
                                }
                            }
                            // When no match is found or the search was skipped, a new strut guy
                            // node is made.
                            if (createNewSidewalkGuyNode)
                            {
                                lUniqueStrutGuyNode = pFEM.AddNode();
                                lUniqueStrutGuyNode.cCoordinateX = lGuyStrut.X;
                                lUniqueStrutGuyNode.cCoordinateY = lGuyStrut.Z; // Plane A of pole
                                lUniqueStrutGuyNode.cCoordinateZ = lGuyStrut.Y - lPoleSettingDepth;
                                lUniqueStrutGuyNode.Tag = lGuyBrace;
                                lUniqueStrutGuyNode.cNodeName = "Strut - Guy node for " + lGuyBrace.DisplayedName(DISPLAY_NAME_MODE.INVENTORY);
                            }

                            // The strut pole node is always new for each sidewalk guy and always
                            // returned.
                            Point3D lJumpStrutPole = lGuyBrace.GetStrutPoleEnd();
                            lUniqueStrutPoleNode = pFEM.AddNode(); 
                            lUniqueStrutPoleNode.cCoordinateX = lJumpStrutPole.X;
                            lUniqueStrutPoleNode.cCoordinateY = lJumpStrutPole.Z; // Plane A of pole
                            lUniqueStrutPoleNode.cCoordinateZ = lJumpStrutPole.Y - lPoleSettingDepth;
                            lUniqueStrutPoleNode.Tag = lGuyBrace;
                            lUniqueStrutPoleNode.cNodeName = "Strut - Pole node for " + lGuyBrace.DisplayedName(DISPLAY_NAME_MODE.INVENTORY);
                            lReturnList.Add(lUniqueStrutPoleNode);

                            // The strut gets its own strut material, separate from the guy's wire
                            // material.
                            PriteNex.Material lJumpStrutMaterial = lGuyBrace.BuildStrutMaterial(pFEM, pEnvironment, pLAC, cErrors);

                            PriteNex.Beam lJumpStrutBeam = pFEM.AddBeam();
                            lJumpStrutBeam.cMaterial = lJumpStrutMaterial;
                            lJumpStrutBeam.cNode1 = lUniqueStrutGuyNode;
                            lJumpStrutBeam.cNode2 = lUniqueStrutPoleNode;
                            lJumpStrutBeam.Tag = lGuyBrace;
                            lJumpStrutBeam.cBeamName = "Strut - " + lGuyBrace.DisplayedName(DISPLAY_NAME_MODE.INVENTORY);

                            // This beam gets a name twice; the "Strut to Anchor - " name set later
                            // is the one kept.
                            PriteNex.Beam lUpperLowerAnchorBeam = pFEM.AddBeam();
                            lUpperLowerAnchorBeam.cMaterial = anchorDownGuyStrengthMaterial;
                            lUpperLowerAnchorBeam.cBeamName = lGuyBrace.DisplayedName(DISPLAY_NAME_MODE.INVENTORY);
                            lUpperLowerAnchorBeam.cNode1 = anchorPointNode; 
                            lUpperLowerAnchorBeam.cNode2 = lUniqueStrutGuyNode;
                            lUpperLowerAnchorBeam.Tag = lGuyBrace;
                            lUpperLowerAnchorBeam.cBeamName = "Strut to Anchor - " + lGuyBrace.DisplayedName(DISPLAY_NAME_MODE.INVENTORY);
                            lUpperLowerAnchorBeam.cTensionCompressionMode = Beam.TENSION_COMPRESSION_MODE.STANDARD;

                            // The pole-end node uses the same swap and depth shift as the strut
                            // nodes.
                            Point3D lGuyPoleEnd = lGuyBrace.GetPoleEnd();
                            PriteNex.Node tensionSidewalkNode;
                            tensionSidewalkNode = pFEM.AddNode(); 
                            tensionSidewalkNode.cCoordinateX = lGuyPoleEnd.X;
                            tensionSidewalkNode.cCoordinateY = lGuyPoleEnd.Z;  // Plane A of the pole
                            tensionSidewalkNode.cCoordinateZ = lGuyPoleEnd.Y;
                            tensionSidewalkNode.cCoordinateZ -= lPoleSettingDepth;
                            tensionSidewalkNode.Tag = lGuyBrace;
                            tensionSidewalkNode.cNodeName = lGuyBrace.DisplayedName(DISPLAY_NAME_MODE.INVENTORY);
                            lReturnList.Add(tensionSidewalkNode);

                            // The upper wire runs from the strut guy node, which may be shared, to
                            // this guy's pole-end node.
                            PriteNex.Beam sidewalkUpperWire = pFEM.AddBeam();
                            sidewalkUpperWire.cMaterial = anchorDownGuyStrengthMaterial;
                            sidewalkUpperWire.cBeamName = lGuyBrace.DisplayedName(DISPLAY_NAME_MODE.INVENTORY);
                            sidewalkUpperWire.cNode1 = lUniqueStrutGuyNode;
                            sidewalkUpperWire.cNode2 = tensionSidewalkNode;
                            sidewalkUpperWire.cTensionCompressionMode = Beam.TENSION_COMPRESSION_MODE.STANDARD;                                                        

                            // Manual sidewalk guys use the lower-segment forces. The load goes on
                            // the strut guy node, not on the anchor node.
                            if (lGuyBrace.GetValueString("Tension Mode") == "Manual")
                            {
                                PPLGuyBrace.GuyBraceReportingSummary lGuyBraceReportingSummary = new PPLGuyBrace.GuyBraceReportingSummary(lGuyBrace, pLAC);
                                PPLMain.DebugAssert(lGuyBraceReportingSummary.cManualMode, "Assert Fails", "BuildFiniteElementModel", 300);

                                ForceSummary lTwoPartForce = new ForceSummary();
                                lTwoPartForce.cTensionLoadComponent = new LoadComponent(); // We're going to waste this

                                double lAngleInRadians = GetRealWorldCoordinateA(); // We assign manual forces to the pole node anyway, so we can treat direction as non-offset.

                                lTwoPartForce.cTensionLoadComponent.AddHorizontalForce(lAngleInRadians, lGuyBraceReportingSummary.HorizontalForceSidewalkLower(), 1);
                                double lTensionForceX = lTwoPartForce.ForceAxisA;
                                double lTensionForceY = lTwoPartForce.ForceAxisB;
                                double lTensionForceZ = lGuyBraceReportingSummary.VerticalForceSidewalkLower();

                                PriteNex.LoadCase.NodeLoad lNodeLoad = pFEM.cLoadCase.FindOrAddNodeLoad(lUniqueStrutGuyNode);

                                lNodeLoad.cForceX += lTensionForceX;
                                lNodeLoad.cForceY += -lTensionForceY;
                                lNodeLoad.cForceZ += -lTensionForceZ;  
                            }
                        }
                        else if (lGuyType == "Truss")
                        {
                            //  Add upper strut
                            Point3D lUpperStrutGuyPoint = lGuyBrace.GetStrutGuyEnd();
                            // Truss: an upper and a lower strut, each with a guy node and a pole
                            // node. There is a beam from the anchor node to the lower strut guy
                            // node, an upper wire from the upper strut guy node to the pole end,
                            // and a lower wire joining the two strut guy nodes. For truss anchors
                            // the anchor point sits at the pole surface, at DeltaHeight.
                            lUniqueStrutGuyNode = pFEM.AddNode(); 
                            lUniqueStrutGuyNode.cCoordinateX = lUpperStrutGuyPoint.X;
                            lUniqueStrutGuyNode.cCoordinateY = lUpperStrutGuyPoint.Z; // Plane A of pole
                            lUniqueStrutGuyNode.cCoordinateZ = lUpperStrutGuyPoint.Y - lPoleSettingDepth;
                            lUniqueStrutGuyNode.Tag = lGuyBrace;
                            lUniqueStrutGuyNode.cNodeName = "Upper Strut - Guy node for " + lGuyBrace.DisplayedName(DISPLAY_NAME_MODE.INVENTORY);
                            Point3D lUpperStrutPolePoint = lGuyBrace.GetStrutPoleEnd();
                            lUniqueStrutPoleNode = pFEM.AddNode(); 
                            lUniqueStrutPoleNode.cCoordinateX = lUpperStrutPolePoint.X;
                            lUniqueStrutPoleNode.cCoordinateY = lUpperStrutPolePoint.Z; // Plane A of pole
                            lUniqueStrutPoleNode.cCoordinateZ = lUpperStrutPolePoint.Y - lPoleSettingDepth;
                            lUniqueStrutPoleNode.Tag = lGuyBrace;
                            lUniqueStrutPoleNode.cNodeName = "Upper Strut - Pole node for " + lGuyBrace.DisplayedName(DISPLAY_NAME_MODE.INVENTORY);
                            lReturnList.Add(lUniqueStrutPoleNode);
                            // Built once and used for both the upper and the lower strut beams.
                            PriteNex.Material lUpperStrutMaterial = lGuyBrace.BuildStrutMaterial(pFEM, pEnvironment, pLAC, cErrors);
                            PriteNex.Beam lUpperStrutBeam = pFEM.AddBeam(); 
                            lUpperStrutBeam.cMaterial = lUpperStrutMaterial;
                            lUpperStrutBeam.cNode1 = lUniqueStrutGuyNode;
                            lUpperStrutBeam.cNode2 = lUniqueStrutPoleNode;
                            lUpperStrutBeam.Tag = lGuyBrace;
                            lUpperStrutBeam.cBeamName = "Upper Strut - " + lGuyBrace.DisplayedName(DISPLAY_NAME_MODE.INVENTORY);
                            // Add lower strut
                            Point3D lLowerStrutGuyPoint = lGuyBrace.GetLowerStrutGuyEnd();
                            lUniqueStrutLowerNode = pFEM.AddNode();
                            lUniqueStrutLowerNode.cCoordinateX = lLowerStrutGuyPoint.X;
                            lUniqueStrutLowerNode.cCoordinateY = lLowerStrutGuyPoint.Z; // Plane A of pole
                            lUniqueStrutLowerNode.cCoordinateZ = lLowerStrutGuyPoint.Y - lPoleSettingDepth;
                            lUniqueStrutLowerNode.Tag = lGuyBrace;
                            lUniqueStrutLowerNode.cNodeName = "Lower Strut - Guy node for " + lGuyBrace.DisplayedName(DISPLAY_NAME_MODE.INVENTORY);
                            Point3D lLowerStrutPolePoint = lGuyBrace.GetLowerStrutPoleEnd();
                            // The same variable is reused for the lower pole node. Both pole nodes
                            // were already added to the returned list, so overwriting it loses
                            // neither.
                            lUniqueStrutPoleNode = pFEM.AddNode(); 
                            lUniqueStrutPoleNode.cCoordinateX = lLowerStrutPolePoint.X;
                            lUniqueStrutPoleNode.cCoordinateY = lLowerStrutPolePoint.Z; // Plane A of pole
                            lUniqueStrutPoleNode.cCoordinateZ = lLowerStrutPolePoint.Y - lPoleSettingDepth;
                            lUniqueStrutPoleNode.Tag = lGuyBrace;
                            lUniqueStrutPoleNode.cNodeName = "Lower Strut - Pole node for " + lGuyBrace.DisplayedName(DISPLAY_NAME_MODE.INVENTORY);
                            lReturnList.Add(lUniqueStrutPoleNode);
                            PriteNex.Beam lLowerStrutBeam = pFEM.AddBeam();
                            lLowerStrutBeam.cMaterial = lUpperStrutMaterial;
                            lLowerStrutBeam.cNode1 = lUniqueStrutLowerNode;
                            lLowerStrutBeam.cNode2 = lUniqueStrutPoleNode;
                            lLowerStrutBeam.Tag = lGuyBrace;
                            lLowerStrutBeam.cBeamName = "Lower Strut - " + lGuyBrace.DisplayedName(DISPLAY_NAME_MODE.INVENTORY);
                            // Add lower strut to anchor beam
                            PriteNex.Beam lUpperLowerAnchorBeam = pFEM.AddBeam();
                            lUpperLowerAnchorBeam.cMaterial = anchorDownGuyStrengthMaterial;
                            lUpperLowerAnchorBeam.cBeamName = lGuyBrace.DisplayedName(DISPLAY_NAME_MODE.INVENTORY);
                            lUpperLowerAnchorBeam.cNode1 = anchorPointNode; 
                            lUpperLowerAnchorBeam.cNode2 = lUniqueStrutLowerNode;
                            lUpperLowerAnchorBeam.Tag = lGuyBrace;
                            lUpperLowerAnchorBeam.cBeamName = "Lower Strut to Anchor - " + lGuyBrace.DisplayedName(DISPLAY_NAME_MODE.INVENTORY);
                            lUpperLowerAnchorBeam.cTensionCompressionMode = Beam.TENSION_COMPRESSION_MODE.STANDARD;
                            Point3D lGuyPoleEnd = lGuyBrace.GetPoleEnd();
                            PriteNex.Node tensionSidewalkNode = pFEM.AddNode();
                            tensionSidewalkNode.cCoordinateX = lGuyPoleEnd.X;
                            tensionSidewalkNode.cCoordinateY = lGuyPoleEnd.Z;  // Plane A of the pole
                            tensionSidewalkNode.cCoordinateZ = lGuyPoleEnd.Y;
                            tensionSidewalkNode.cCoordinateZ -= lPoleSettingDepth;
                            tensionSidewalkNode.Tag = lGuyBrace;
                            tensionSidewalkNode.cNodeName = lGuyBrace.DisplayedName(DISPLAY_NAME_MODE.INVENTORY);
                            lReturnList.Add(tensionSidewalkNode);
                            PriteNex.Beam sidewalkUpperWire = pFEM.AddBeam();
                            sidewalkUpperWire.cMaterial = anchorDownGuyStrengthMaterial;
                            sidewalkUpperWire.cBeamName = lGuyBrace.DisplayedName(DISPLAY_NAME_MODE.INVENTORY);
                            sidewalkUpperWire.cNode1 = lUniqueStrutGuyNode;
                            sidewalkUpperWire.cNode2 = tensionSidewalkNode;
                            sidewalkUpperWire.cTensionCompressionMode = Beam.TENSION_COMPRESSION_MODE.STANDARD;
                            lReturnList.Add(tensionSidewalkNode);
                            // The lower wire joins the upper strut guy node to the lower strut guy
                            // node, with the same wire material.
                            PriteNex.Beam sidewalkLowerWire = pFEM.AddBeam();
                            sidewalkLowerWire.cMaterial = anchorDownGuyStrengthMaterial;
                            sidewalkLowerWire.cBeamName = lGuyBrace.DisplayedName(DISPLAY_NAME_MODE.INVENTORY);
                            sidewalkLowerWire.cNode1 = lUniqueStrutGuyNode;
                            sidewalkLowerWire.cNode2 = lUniqueStrutLowerNode;
                            sidewalkLowerWire.cTensionCompressionMode = Beam.TENSION_COMPRESSION_MODE.STANDARD;

                            // As with sidewalk guys, manual truss guys use the lower-segment
                            // forces applied at the upper strut guy node.
                            if (lGuyBrace.GetValueString("Tension Mode") == "Manual")
                            {
                                PPLGuyBrace.GuyBraceReportingSummary lGuyBraceReportingSummary = new PPLGuyBrace.GuyBraceReportingSummary(lGuyBrace, pLAC);
                                PPLMain.DebugAssert(lGuyBraceReportingSummary.cManualMode, "Assert Fails", "BuildFiniteElementModel", 429);

                                ForceSummary lTwoPartForce = new ForceSummary();
                                lTwoPartForce.cTensionLoadComponent = new LoadComponent(); // We're going to waste this

                                double lAngleInRadians = GetRealWorldCoordinateA(); // We assign manual forces to the pole node anyway, so we can treat direction as non-offset.

                                lTwoPartForce.cTensionLoadComponent.AddHorizontalForce(lAngleInRadians, lGuyBraceReportingSummary.HorizontalForceSidewalkLower(), 1);
                                double lTensionForceX = lTwoPartForce.ForceAxisA;
                                double lTensionForceY = lTwoPartForce.ForceAxisB;
                                double lTensionForceZ = lGuyBraceReportingSummary.VerticalForceSidewalkLower();

                                PriteNex.LoadCase.NodeLoad lNodeLoad = pFEM.cLoadCase.FindOrAddNodeLoad(lUniqueStrutGuyNode);

                                lNodeLoad.cForceX += lTensionForceX;
                                lNodeLoad.cForceY += -lTensionForceY;
                                lNodeLoad.cForceZ += -lTensionForceZ;
                            }
                        }
                        else // OG or Down guy 
                        {
                            // Down and overhead guys and pushbraces: one beam from the anchor node
                            // to a pole-end node.
                            Point3D lGuyPoleEnd = lGuyBrace.GetPoleEnd();
                            PriteNex.Node tensionSpanNode;
                            tensionSpanNode = pFEM.AddNode(); 
                         
                            tensionSpanNode.cCoordinateX = lGuyPoleEnd.X;
                            tensionSpanNode.cCoordinateY = lGuyPoleEnd.Z; // Plane A of the pole
                            tensionSpanNode.cCoordinateZ = lGuyPoleEnd.Y;

                            tensionSpanNode.cCoordinateZ -= lPoleSettingDepth;

                            tensionSpanNode.Tag = lGuyBrace;
                            tensionSpanNode.cNodeName = lGuyBrace.DisplayedName(DISPLAY_NAME_MODE.INVENTORY);
                            lReturnList.Add(tensionSpanNode);

                            PriteNex.Beam wire = pFEM.AddBeam();
                            wire.cMaterial = anchorDownGuyStrengthMaterial;
                            wire.Tag = lGuyBrace;
                            wire.cBeamName = lGuyBrace.DisplayedName(DISPLAY_NAME_MODE.INVENTORY);
                            wire.cNode1 = anchorPointNode;
                            wire.cNode2 = tensionSpanNode;
                            // A pushbrace beam only takes compression; every other guy type here
                            // uses standard mode.
                            if (lGuyBrace.TypeString == "Pushbrace")
                                wire.cTensionCompressionMode = Beam.TENSION_COMPRESSION_MODE.COMPRESSION_ONLY;
                            else
                                wire.cTensionCompressionMode = Beam.TENSION_COMPRESSION_MODE.STANDARD;

                            // In manual mode anchorPointNode is this guy's own free node, so the
                            // load lands on that node only.
                            if (lGuyBrace.GetValueString("Tension Mode") == "Manual")
                            {
                                PPLGuyBrace.GuyBraceReportingSummary lGuyBraceReportingSummary = new PPLGuyBrace.GuyBraceReportingSummary(lGuyBrace, pLAC);
                                PPLMain.DebugAssert(lGuyBraceReportingSummary.cManualMode, "Assert Fails", "BuildFiniteElementModel", 484);

                                ForceSummary lTensionForce = new ForceSummary();
                                lTensionForce.cTensionLoadComponent = new LoadComponent(); // We're going to waste this

                                double lAngleInRadians = GetRealWorldCoordinateA(); // We assign manual forces to the pole node anyway, so we can treat direction as non-offset.

                                lTensionForce.cTensionLoadComponent.AddHorizontalForce(lAngleInRadians, lGuyBraceReportingSummary.HorizontalForce(), 1);
                                double lTensionForceX = lTensionForce.ForceAxisA;
                                double lTensionForceY = lTensionForce.ForceAxisB;
                                double lTensionForceZ = lGuyBraceReportingSummary.VerticalForce();

                                PriteNex.LoadCase.NodeLoad lNodeLoad = pFEM.cLoadCase.FindOrAddNodeLoad(anchorPointNode);

                                lNodeLoad.cForceX += lTensionForceX;
                                lNodeLoad.cForceY += -lTensionForceY;
                                lNodeLoad.cForceZ += -lTensionForceZ;
                            }
                        }
                    }
                }
            }
            // The list holds one entry per pole-side node created, in the order of the children.
            return lReturnList;
        }

        /// <summary>
        /// The anchor adds no area of its own. It returns 0 unless children are included, then the
        /// sum of their areas.
        /// </summary>
        public override double ProjectedWindArea(LoadAnalysisConstants pLAC, bool pIncludeChildren)
        {
            double lReturnVal = 0;

            if (pIncludeChildren)
                foreach (PPLElement lElement in Children)
                    lReturnVal += lElement.ProjectedWindArea(pLAC, pIncludeChildren);

            return lReturnVal;
        }

        /// <summary>
        /// Same pattern as the wind area: no weight of its own, only the children's total when
        /// asked.
        /// </summary>
        public override double ElementWeightInLbs(LoadAnalysisConstants pLAC, bool pIncludeChildren)
        {
            double lReturnVal = 0;

            if (pIncludeChildren)
                foreach (PPLElement lElement in Children)
                    lReturnVal += lElement.ElementWeightInLbs(pLAC, pIncludeChildren);

            return lReturnVal;
        }

        /// <summary>
        /// Returns OK only when the dialog returns OK and the form's Tag, set to this anchor before
        /// showing, still holds a PPLAnchor afterwards. Every other outcome returns Cancel.
        /// </summary>
        public override DialogResult CreateNewElementFromScratchOrSubstitute(PPLMain pParentWindow, bool pCreate)
        {
            using (PPLNewElementForm newElementForm = new PPLNewElementForm(pParentWindow, this, pCreate))
            {
                pParentWindow.SetToolFormPosition(newElementForm, false);
                newElementForm.Tag = this;

                if (newElementForm.ShowDialog() == DialogResult.OK)
                    if (newElementForm.Tag is PPLAnchor)
                        return DialogResult.OK;
            }

            return DialogResult.Cancel;
        }

        /// <summary>
        /// Nudges this anchor's angle when a sibling anchor sits at the same angle. Steps are +π/8,
        /// then −π/16, then +π/32, and so on, for at most 6 moves. After each move the sibling scan
        /// starts over. Children get PostCreateFromOriginal once per pass of the outer loop. With
        /// no parent, nothing runs, children included.
        /// </summary>
        public override void PostCreateFromOriginal(PPLMain pParentWindow)
        {
            if (Parent == null)
                return;
            bool lRetry = true;

            // Each move halves the step and flips its sign, so the nudges close in around the
            // first one.
            double lJitterAngle = Math.PI / 8;
            int lAttemptCount = 0;
            // The count caps the moves at 6, so a crowded ring of anchors cannot loop forever.
            while (lRetry && lAttemptCount < 6)
            {
                lRetry = false;
                foreach (PPLElement lAnchor in Parent.Children)
                {
                    if (lAnchor != this)
                        if (lAnchor is PPLAnchor)
                        {
                            double lAnchorAngle = lAnchor.GetRealWorldCoordinateA();
                            // Both angles are brought into [0, 2π) before they are compared.
                            while (lAnchorAngle < 0)
                                lAnchorAngle += 2 * Math.PI;
                            while (lAnchorAngle >= 2 * Math.PI)
                                lAnchorAngle -= 2 * Math.PI;
                            double lThisAngle = GetRealWorldCoordinateA();
                            while (lThisAngle < 0)
                                lThisAngle += 2 * Math.PI;
                            while (lThisAngle >= 2 * Math.PI)
                                lThisAngle -= 2 * Math.PI;

                            // Lifting the sibling angle to at least this angle keeps the
                            // difference in [0, 2π). A sibling slightly below gives a difference
                            // close to 2π and does not count as a clash.
                            while (lAnchorAngle < lThisAngle)
                                lAnchorAngle += 2 * Math.PI;
                            // Rounding to one decimal treats differences under 0.05 rad as equal.
                            // Example: both at π/2 gives 0, so CoordinateA gains π/8 and the step
                            // becomes −π/16. On the next pass the difference is 0.39, which rounds
                            // to 0.4, and the loop stops.
                            if (Math.Round((lAnchorAngle - lThisAngle), 1) == 0)
                            {
                                lRetry = true;
                                CoordinateA += lJitterAngle;
                                lJitterAngle = -(lJitterAngle / 2);
                                // Re-clamps height and lead length after the angle change; the
                                // angle is left as set.
                                ConstrainCoordinates("");
                                lAttemptCount++;
                                break;
                            }
                        }
                }

                // Runs on every pass, so children are called once for each attempt made.
                foreach (PPLElement lChild in Children)
                    lChild.PostCreateFromOriginal(pParentWindow);
            }
        }

        /// <summary>
        /// Allows guy/brace, note and link children. Only guy/brace children affect how the anchor
        /// classifies itself.
        /// </summary>
        public PPLAnchor(PPLSchema pSchema)
            : base(pSchema)
        {
            this.LegalChildren_Add(typeof(PPLGuyBrace));
            this.LegalChildren_Add(typeof(PPLNotes));
            this.LegalChildren_Add(typeof(PPLLinkedURI));
        }

        public override string GetSchemaKey()
        {
            return SchemaKey;
        }

        /// <summary>
        /// Span/head is checked first, then pushbrace, then the plain schema key. Both tests need
        /// every guy child to match, and a pushbrace type does not contain "Span", so the two
        /// cannot both be true.
        /// </summary>
        public override string GetGridKey()
        {
            if (IsSpanHeadAnchor())
                return "Span/Head Term";
            if (IsPushbraceAnchor())
                return "Pushbrace Base";
            return GetSchemaKey();
        }

        /// <summary>
        /// After loading, the stored coordinates are pulled back to the setting depth and the
        /// minimum lead length.
        /// </summary>
        public override void Serialize(PPLSerializer pSerializer)
        {
            base.Serialize(pSerializer);
            if (pSerializer.Mode == PPLSerializer.SERIALIZE_MODE.LOADING)
            {
                ConstrainCoordinates(string.Empty);
            }
        }

        /// <summary>
        /// Rod attributes are hidden for span/head and pushbrace anchors, whose allowable capacity
        /// ignores rod strength. Every other attribute stays visible.
        /// </summary>
        public override bool HideGridAttribute(string pAttrName)
        {
            if (pAttrName.StartsWith("Rod"))
            {
                if (IsSpanHeadAnchor())
                    return true;
                if (IsPushbraceAnchor())
                    return true;
            }

            return false;
        }

        /// <summary>
        /// The wind drag change wins first. Rod attributes show N/A for span/head and pushbrace
        /// anchors, and OffsetAngle shows N/A unless the anchor is a sidewalk anchor. If none of
        /// those applies, substitute mode makes attributes not carried over read-only. Null means
        /// no change.
        /// </summary>
        public override PPLElement.AttributeDisplayModification ModifyAttributeDisplay(PPLGridModel.Attribute pAttribute)
        {
            if (WindDragCoefficientAttrMod(pAttribute) != null)
                return WindDragCoefficientAttrMod(pAttribute);
            else if (pAttribute.cAttrName.StartsWith("Rod"))
            {
                if (IsSpanHeadAnchor())
                    return AttrModNA();
                if (IsPushbraceAnchor())
                    return AttrModNA();
            }
            else
            if (pAttribute.cAttrName == "OffsetAngle")
                if (!IsSidewalkAnchor())
                    return AttrModNA();

            if (cSubstituteMode)
                if (!pAttribute.IncludeWhenSubstituting)
                    return AttrModRO();

            return null;
        }

        /// <summary>
        /// All conditions must hold: same parent, merge flag set on both, lead lengths within 1,
        /// lead angles within one degree (offset included for sidewalk anchors), and rod strengths
        /// within 1. Example: leads 381 and 381.6 at 90° and 90.5° with equal rods match. Passing
        /// this anchor itself returns true when its flag is set, so the callers skip it.
        /// </summary>
        public bool MergedWithAnchor(PPLAnchor pOtherAnchor)
        {
            if (pOtherAnchor == null)
                return false;

            if (this.Parent == pOtherAnchor.Parent) // Mergeable anchors have the same parent
                if (GetValueBoolean("MergeAnchors")) // Both need to have the mergable bit set
                    if (pOtherAnchor.GetValueBoolean("MergeAnchors"))
                        if (Math.Abs(this.LeadLength - pOtherAnchor.LeadLength) < 1) // Within one inch of each other
                            if (PPLPole.AbsoluteAngleDifference(this.LeadAngle, pOtherAnchor.LeadAngle) < 1 * Math.PI / 180) // Within one degree of each other
                                if (Math.Abs(GetValueDouble("RodStrength") - pOtherAnchor.GetValueDouble("RodStrength")) < 1) // Rods in question have same strength
                                    return true;

            return false;
        }

        /// <summary>
        /// Real-world angle plus the offset for sidewalk anchors, wrapped into [0, 2π). Example:
        /// −π/2 becomes 3π/2.
        /// </summary>
        public double LeadAngle
        {
            get
            {
                double lReturnVal = GetRealWorldCoordinateA();
                if (IsSidewalkAnchor())
                    lReturnVal += GetValueDouble("OffsetAngle");

                while (lReturnVal < 0)
                    lReturnVal += 2 * Math.PI;

                while (lReturnVal >= 2 * Math.PI)
                    lReturnVal -= 2 * Math.PI;

                return lReturnVal;
            }
        }

        /// <summary>
        /// The raw horizontal coordinate, without the pole radius that BuildFiniteElementModel
        /// adds.
        /// </summary>
        public double LeadLength
        {
            get
            {
                return CoordinateX;
            }
        }

        #region PPL_Schema_Interface

        /// <summary>
        /// Registers the attribute set this class reads by name through GetValueDouble,
        /// GetValueString and GetValueBoolean. Lengths are stored in inches and angles in radians;
        /// the display units convert them. The default lead angle of 90° is stored as its radian
        /// value.
        /// </summary>
        public static void BuildSchema(PPLGridModel pModel)
        {           
            double DefaultPoleLeadLength = 381;
            double DefaultHeightFromGL = 0;
            double DefaultLeadAngle = 90d * (Math.PI / 180d);

            PPLGridModel.Object lObject = new PPLGridModel.Object();

            lObject.cObjectName = SchemaKey;
            lObject.cLabelColor = System.Drawing.Color.Crimson;

            #region Attribute_Definitions

            PPLGridModel.Attribute lAttribute = lObject.AddAttrDef("Description", "Description of the anchor", PPLGridModel.Attribute.ATTR_TYPE.STRING, 10);
            lAttribute.DisplayedName = "Description";
            lAttribute.cDefaultValue = "Anchor";

            lAttribute = lObject.AddAttrDef("Owner", "Owner", PPLGridModel.Attribute.ATTR_TYPE.STRING, 10);
            lAttribute.cExtensibleEnumSet = "Owners";
            lAttribute.cDefaultValue = "<Undefined>";

            
            // Hidden and read-only, because ConstrainCoordinates always sets it to the pole's
            // setting depth.
            lAttribute = lObject.AddAttrDef("CoordinateZ", "The vertical distance from the butt of the pole to the anchor point", PPLGridModel.Attribute.ATTR_TYPE.TRACKERZ, 10);
            lAttribute.cFormat = "0.00";
            lAttribute.cDefaultValue = DefaultHeightFromGL.ToString();
            lAttribute.DisplayedName = "Height from GL (ft)";
            lAttribute.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_HEIGHT_from_BUTT_in_INCHES_display_as_HEIGHT_from_GL_in_FEET_or_METERS; // Don't change to avoid problem in PPL 3, legacyHeightFromGL;
            lAttribute.ReadOnly = true;
            lAttribute.cVisible = false;

            lAttribute = lObject.AddAttrDef("CoordinateX", "The horizontal lead length from the pole to the anchor point", PPLGridModel.Attribute.ATTR_TYPE.TRACKERX, 10);
            lAttribute.DisplayedName = "Lead Length (ft)";
            lAttribute.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_FEET_or_METERS; // Don't change to avoid problem in PPL 3, legacyHeightFromGL;
            lAttribute.cTrackerRangeMin = 0;
            lAttribute.cTrackerRangeMax = 300;
            lAttribute.cTrackingRate = .25;
            lAttribute.cDefaultValue = "120";
            lAttribute.cDefaultValue = DefaultPoleLeadLength.ToString();
            lAttribute.cFormat = "0.00";

            // Stored in radians, shown in degrees, with the tracker running from −180 to 180.
            lAttribute = lObject.AddAttrDef("CoordinateA", "Lead Angle", PPLGridModel.Attribute.ATTR_TYPE.TRACKERA, 10);
            lAttribute.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_RADIANS_display_as_DEGREES;
            lAttribute.DisplayedName = "Lead Angle (°)";
            lAttribute.cTrackingRate = 1;
            lAttribute.cTrackerRangeMin = -180;
            lAttribute.cTrackerRangeMax = 180;
            lAttribute.cDefaultValue = DefaultLeadAngle.ToString();
            lAttribute.cFormat = "0";
            
            // Raises or lowers the anchor point in both the finite-element model and the 3D view,
            // and is reported as the attach height.
            lAttribute = lObject.AddAttrDef("DeltaHeight", "Delta Height", PPLGridModel.Attribute.ATTR_TYPE.TRACKERZ, 10);
            lAttribute.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_FEET_or_METERS;
            lAttribute.DisplayedName = "Delta Height (ft)";
            lAttribute.cTrackerRangeMin = -200;
            lAttribute.cTrackerRangeMax = 200;
            lAttribute.cTrackingRate = .25;
            lAttribute.cDefaultValue = "0";
            lAttribute.cFormat = "0.0";
            lAttribute.IncludeWhenSubstituting = false;
            
            // Signed degrees, tracker limited to ±20. It is only applied for sidewalk anchors, or
            // in the model when a span child is present, and it is not carried over when
            // substituting.
            lAttribute = lObject.AddAttrDef("OffsetAngle", "Offset Angle", PPLGridModel.Attribute.ATTR_TYPE.TRACKERA, 10);
            lAttribute.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_RADIANS_display_as_DEGREES_SIGNED;
            lAttribute.DisplayedName = "Offset Angle (°)";
            lAttribute.cTrackerRangeMin = -20;
            lAttribute.cTrackerRangeMax = 20;
            lAttribute.cDefaultValue = "0.0";
            lAttribute.cFormat = "0.0";
            lAttribute.IncludeWhenSubstituting = false;

            lAttribute = lObject.AddAttrDef("RodDiameterInInches", "The diameter of the rod associated with this anchor", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            lAttribute.DisplayedName = "Rod Diameter (in)";
            lAttribute.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;
            lAttribute.cDefaultValue = "0.75";
            lAttribute.cFormat = "0.000";
            
            // Sets the height of the model anchor point for non-truss anchors; not carried over
            // when substituting.
            lAttribute = lObject.AddAttrDef("RodLengthAboveGLInInches", "The length of the rod associated with this anchor above GL", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            lAttribute.DisplayedName = "Rod Length AGL (in)";
            lAttribute.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;
            lAttribute.cDefaultValue = "30";
            lAttribute.cFormat = "0.0";
            lAttribute.IncludeWhenSubstituting = false;

            lAttribute = lObject.AddAttrDef("RodDescription", "Description of the rod used at the site of the anchor", PPLGridModel.Attribute.ATTR_TYPE.STRING, 10);
            lAttribute.DisplayedName = "Rod Description";
            lAttribute.cDefaultValue = "Joslyn Copperbonded 1in x 10ft Twineye";
            

            // Used both in the allowable capacity and in the merge test, where rods must be within
            // 1 of each other.
            lAttribute = lObject.AddAttrDef("RodStrength", "The strength of the rod in pounds", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 50);
            lAttribute.DisplayedName = "Rod Strength (lbs)";
            lAttribute.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_POUNDS_display_as_POUNDS_or_KILOGRAMS;
            lAttribute.cDefaultValue = "45000";
            lAttribute.cFormat = "0";

            // Defaults to Yes, so by default anchors at the same spot under the same parent count
            // as merged.
            lAttribute = lObject.AddAttrDef("MergeAnchors", "Merge with anchors at same position,", PPLGridModel.Attribute.ATTR_TYPE.BOOLEAN, 10);
            lAttribute.DisplayedName = "Merge Anchors";
            lAttribute.cDefaultValue = "Yes";

            // A list of soil classes with descriptions, plus an Unset choice as the default. This
            // class never reads the value.
            lAttribute = lObject.AddAttrDef("SoilClass", "The class of soil at the site of the anchor", PPLGridModel.Attribute.ATTR_TYPE.ENUMERATED, 50);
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

            // The strength AnchorReportingSummary scales by the anchor safety factor.
            lAttribute = lObject.AddAttrDef("HoldingStrength", "The holding strength of anchor in pounds for the selected soil class", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 50);
            lAttribute.DisplayedName = "Holding Strength (lbs)";
            lAttribute.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_POUNDS_display_as_POUNDS_or_KILOGRAMS;
            lAttribute.cDefaultValue = "20000";
            lAttribute.cFormat = "0";

            #endregion // Attribute_Definitions

            // The object is registered under the same key that GetSchemaKey returns.
            pModel.cObjects.Add(SchemaKey, lObject);   
        }

        /// <summary>
        /// The name is a kind prefix plus the lead length and the angle, offset included for
        /// sidewalk anchors. Example: π/2 rad plus a 0.1 rad offset gives 95.73°, shown as 95.7°; a
        /// lead of 381 is converted to feet or meters with two decimals. Truss anchors show only
        /// the angle. Inventory mode adds "(Merged)" when a sibling merges with this one.
        /// </summary>
        public override string SynthDisplayedName( DISPLAY_NAME_MODE pMode)
        {
            double lAngleDegrees = GetRealWorldCoordinateA();

            if (IsSidewalkAnchor())
                lAngleDegrees += GetValueDouble("OffsetAngle");

            // Rounding comes before wrapping, so 359.96 rounds to 360.0 and then wraps to 0.0.
            lAngleDegrees = Math.Round(lAngleDegrees * (180 / Math.PI), 1);
            while (lAngleDegrees < 0)
                lAngleDegrees += 360;
            while (lAngleDegrees >= 360)
                lAngleDegrees -= 360;
            string lSuffix = " " + ReportItems.ReportingUnitsConversion.InchesAsFeetOrMeters(CoordinateX).ToString("0.00") + " " + PPLElement.LabelFtOrM + " at " + lAngleDegrees.ToString("0.0") + "°";

            if (pMode == DISPLAY_NAME_MODE.INVENTORY)
                if (IsMerged())
                    lSuffix += " (Merged)";

            if (IsSpanHeadAnchor())
                return "Span/Head Termination" + lSuffix;
            else if (IsPushbraceAnchor())
                return "Pushbrace Termination" + lSuffix;
            else if (IsTrussAnchor())
                return "Truss Guy Assembly at " + lAngleDegrees.ToString("0.0") + "°";
            else
                return DescriptionString + lSuffix;
        }

        /// <summary>
        /// True only when there is at least one guy/brace child and every one of them is a
        /// pushbrace. Note and link children do not count.
        /// </summary>
        public bool IsPushbraceAnchor()
        {
            int lNumberOfGuyBraces = 0;
            int lNumberOfPushbraces = 0;

            foreach (PPLElement lChild in Children)
                if (lChild is PPLGuyBrace)
                {
                    lNumberOfGuyBraces++;
                    if (lChild.TypeString == "Pushbrace")
                        lNumberOfPushbraces++;
                }

            if (lNumberOfGuyBraces > 0)
                if (lNumberOfPushbraces == lNumberOfGuyBraces)
                    return true;

            return false;
        }

        /// <summary>
        /// True when the merge flag is set and some other sibling anchor with its flag set passes
        /// MergedWithAnchor. Any exception is logged and the answer is false.
        /// </summary>
        public bool IsMerged() // Is this anchor merged with another anchor
        {
            try
            {
                if (Parent == null)
                    return false;

                if (GetValueBoolean("MergeAnchors")) // Anchor must have the merge bit set
                    foreach (PPLElement lElement in Parent.Children)
                        if (lElement is PPLAnchor)
                        {
                            PPLAnchor lAnchor = lElement as PPLAnchor;
                            if (lAnchor.GetValueBoolean("MergeAnchors"))
                                if (lAnchor != this)
                                    if (MergedWithAnchor(lAnchor))
                                        return true;
                        }
            }
            catch (Exception pEx)
            {
                PPLMain.LogException(pEx);
            }

            return false;
        }

        /// <summary>
        /// For each matching sibling, all of its children move into this anchor and the sibling is
        /// removed from the parent. The scan then starts over, until a full pass finds no match.
        /// Moving sidewalk children in can change this anchor's LeadAngle, which later comparisons
        /// then use. Exceptions are logged, not thrown.
        /// </summary>
        public void MergeAnchors()
        {
            try
            {
                bool lRetry = true;

                while (lRetry)
                {
                    lRetry = false;

                    if (GetValueBoolean("MergeAnchors")) // Anchor must have the merge bit set
                        foreach (PPLElement lElement in Parent.Children)
                            if (lElement is PPLAnchor)
                            {
                                PPLAnchor lAnchor = lElement as PPLAnchor;
                                if (lAnchor.GetValueBoolean("MergeAnchors"))
                                    if (lAnchor != this)
                                        if (MergedWithAnchor(lAnchor))
                                        {
                                            foreach (PPLElement lChildElement in lAnchor.Children)
                                                AddChild(lChildElement);
                                            // The scan stops right after the removal so it does
                                            // not keep walking the parent's changed child list;
                                            // lRetry starts a fresh scan.
                                            lAnchor.Parent.Children.Remove(lAnchor);
                                            lRetry = true;
                                            break;
                                        }
                            }
                }
            }
            catch (Exception pEx)
            {
                PPLMain.LogException(pEx);
            }
        }

        /// <summary>
        /// One sidewalk guy is enough to make the anchor a sidewalk anchor. The span and pushbrace
        /// tests instead need every guy to match.
        /// </summary>
        public bool IsSidewalkAnchor()
        {
            foreach (PPLElement lChild in Children)
                if (lChild is PPLGuyBrace)
                    if (lChild.GetValueString("Type") == "Sidewalk")
                        return true;

            return false;
        }

        /// <summary>
        /// True only when there is at least one guy/brace child and every one has "Span" in its
        /// type.
        /// </summary>
        public bool IsSpanHeadAnchor()
        {
            int lNumberOfGuyBraces = 0;
            int lNumberOfSpanBraces = 0;

            foreach (PPLElement lChild in Children)
                if (lChild is PPLGuyBrace)
                {
                    lNumberOfGuyBraces++;
                    if (lChild.TypeString.Contains("Span"))
                        lNumberOfSpanBraces++;
                }

            if (lNumberOfGuyBraces > 0)
                if (lNumberOfSpanBraces == lNumberOfGuyBraces)
                    return true;
            return false;
        }

        /// <summary>
        /// The kind of anchor picks the icon family. With the capacity signal on, the status picks
        /// the variant, and AtCapacity and NearCapacity share one icon. With the signal off, the
        /// base icon is always used.
        /// </summary>
        public override int ImageIndex(PPLMain pPPLMain, DISPLAY_NAME_MODE pMode)
        {
            if (IsSpanHeadAnchor())
            {
                if (LoadAnalysisConstants.gAnchorCapacitySignal)
                {
                    switch (cAnchorStatus)
                    {
                        case PPLAnchor.AnchorReportingSummary.REPORTING_STATUS.Adequate:
                            return (int)PPLIconPaths.ICON_INDEX.Anchor_Span_Head;
                        case PPLAnchor.AnchorReportingSummary.REPORTING_STATUS.AtCapacity:
                        case PPLAnchor.AnchorReportingSummary.REPORTING_STATUS.NearCapacity:
                            return (int)PPLIconPaths.ICON_INDEX.AtCapacity_Anchor_Span_Head;
                        case PPLAnchor.AnchorReportingSummary.REPORTING_STATUS.Fail:
                            return (int)PPLIconPaths.ICON_INDEX.Fail_Anchor_Span_Head;
                    }
                }

                return (int)PPLIconPaths.ICON_INDEX.Anchor_Span_Head;
            }
            else if (IsPushbraceAnchor())
            {
                if (LoadAnalysisConstants.gAnchorCapacitySignal)
                {
                    switch (cAnchorStatus)
                    {
                        case PPLAnchor.AnchorReportingSummary.REPORTING_STATUS.Adequate:
                            return (int)PPLIconPaths.ICON_INDEX.Anchor_Pushbrace;
                        case PPLAnchor.AnchorReportingSummary.REPORTING_STATUS.AtCapacity:
                        case PPLAnchor.AnchorReportingSummary.REPORTING_STATUS.NearCapacity:
                            return (int)PPLIconPaths.ICON_INDEX.AtCapacity_Anchor_Pushbrace;
                        case PPLAnchor.AnchorReportingSummary.REPORTING_STATUS.Fail:
                            return (int)PPLIconPaths.ICON_INDEX.Fail_Anchor_Pushbrace;
                    }
                }

                return (int)PPLIconPaths.ICON_INDEX.Anchor_Pushbrace;
            }
            else
            {
                if (LoadAnalysisConstants.gAnchorCapacitySignal)
                {
                    switch (cAnchorStatus)
                    {
                        case PPLAnchor.AnchorReportingSummary.REPORTING_STATUS.Adequate:
                            return (int)PPLIconPaths.ICON_INDEX.Anchor;
                        case PPLAnchor.AnchorReportingSummary.REPORTING_STATUS.AtCapacity:
                        case PPLAnchor.AnchorReportingSummary.REPORTING_STATUS.NearCapacity:
                            return (int)PPLIconPaths.ICON_INDEX.AtCapacity_Anchor;
                        case PPLAnchor.AnchorReportingSummary.REPORTING_STATUS.Fail:
                            return (int)PPLIconPaths.ICON_INDEX.Fail_Anchor;
                    }
                }

                return (int)PPLIconPaths.ICON_INDEX.Anchor;
            }
        }

        /// <summary>
        /// CoordinateZ is held at the setting depth, so this is setting depth plus DeltaHeight.
        /// Example: 72 + 6 = 78.
        /// </summary>
        public override double GetRealWorldHeightFromButt()
        {
            return CoordinateZ + GetValueDouble("DeltaHeight");
        }

        /// <summary>
        /// Throws unless the parent is a pole; a null parent also ends here after the debug assert.
        /// Returns true only when the height actually moved.
        /// </summary>
        public bool SnapToGL()
        {
            PPLMain.DebugAssert(Parent != null, "Assert Fails", "SnapToGL", 1128);
            
            if (!(Parent is PPLPole))
                throw new Exception("Cannot snap anchor to groundline.  Parent is not a PPLWoodPole");
            
            PPLPole lParent = (PPLPole)Parent;
            bool lWasChanged = false;
            double lNewCoordZ = lParent.SettingDepth;
            if (CoordinateZ != lNewCoordZ)
            { CoordinateZ = lNewCoordZ; lWasChanged = true; }
            return lWasChanged;
        }

        /// <summary>
        /// False with no children, false as soon as any guy is not a truss, and false when no
        /// guy/brace child exists. Notes and links are ignored.
        /// </summary>
        public bool IsTrussAnchor()
        {
            if (Children.Count == 0)
                return false;

            int lGuyCount = 0;
            foreach (PPLElement lChild in Children)
                if (lChild is PPLGuyBrace)
                {
                    if (lChild.TypeString != "Truss")
                        return false;
                    lGuyCount++;
                }

            if (lGuyCount == 0)
                return false;
            return true;
        }

        /// <summary>
        /// Only acts when the parent is a pole. The height goes to the setting depth, and the lead
        /// length is raised to at least max(36, 7 × the pole radius at height 2). Example: radius 6
        /// gives 42, radius 4 gives 36. Returns true if either value moved. Exceptions are logged
        /// and return what was changed so far.
        /// </summary>
        public override bool ConstrainCoordinates(string pPrimaryAttribute)
        {
            bool lReturnVal = false;
            try
            {
                if (Parent is PPLPole)
                {
                    PPLPole lParent = Parent as PPLPole;

                    double lNewCoordZ = lParent.SettingDepth;
                    if (CoordinateZ != lNewCoordZ)
                    {
                        CoordinateZ = lNewCoordZ;
                        lReturnVal = true;
                    }

                    double lMinimumLeadLength = Math.Max(36, lParent.RadiusAtHeight(2) * 7);

                    if (CoordinateX < lMinimumLeadLength)
                    { CoordinateX = lMinimumLeadLength; lReturnVal = true; }
                }
            }
            catch (Exception pEx)
            {
                PPLMain.LogException(pEx);
            }

            return lReturnVal;
        }

        public override bool FilterableByHeightOrAngle()
        {
            return true;
        }

        /// <summary>
        /// Draws one cylinder per non-truss anchor and always passes the call to the children, so
        /// truss guys still draw. The position uses the lead angle with the sidewalk offset, with Y
        /// as the vertical axis. Unlike the finite-element model, the lead length here has no pole
        /// radius added.
        /// </summary>
        public override void AddMesh3D(Model3DGroup pGroup, double pPoleTiltDirection, double pPoleTiltAmountInRadians, double pPoleOffsetDirection,
                    double pPoleOffset, double pPoleSettingDepth)
        {
            FilterAppliedToThisElementReset();

            if (!FilterShow)
                return; // Bail!

            double lAngle = GetRealWorldCoordinateA();
            if (IsSidewalkAnchor())
                lAngle = lAngle + GetValueDouble("OffsetAngle");

            // With angle filtering on, anchors more than half the filter range away from the
            // filter angle are marked filtered and skipped.
            if (PoleTopView.gAngleFilteringEnabled)
            {
                if (PPLPole.AbsoluteAngleDifference(lAngle, PoleTopView.gFilterAngle) > PoleTopView.gFilterRange / 2)
                {
                    FilterAppliedToAnyElement = true;
                    cAngleFilterApplied = true;
                }
            }

            if (!FilterAppliedToThisElement(FILTER_TYPE.ANY))
            {
                if (!IsTrussAnchor())
                {
                    PPLMeshHelper lMeshHelper = new PPLMeshHelper(0, 0, pPoleOffsetDirection, pPoleOffset, 0);

                    double lLeadLength = CoordinateX;
                    PPLPole lPole = (PPLPole)Parent;

                    // Ordinary anchors get a 6 × 6 stub. A span child makes a thinner rod as long
                    // as the pole and stops DeltaHeight from raising it.
                    double lAnchorStrutDiameter = 6;
                    double lAnchorStrutLength = 6;
                    bool lAnchorIsSpanAnchor = false;
                    foreach (PPLElement lElement in Children)
                        if (lElement is PPLGuyBrace)
                            if (lElement.TypeString.Contains("Span"))
                            {
                                lAnchorIsSpanAnchor = true;
                                lAnchorStrutDiameter = 4;
                                lAnchorStrutLength = lPole.LengthInInches;
                            }

                    DiffuseMaterial lMaterial;

                     // The colour follows the capacity status. The highlight material, when
                     // active, replaces it on the model, but DisplayedMaterials still records the
                     // status material.
                     switch (cAnchorStatus)
                    {
                        case PPLAnchor.AnchorReportingSummary.REPORTING_STATUS.Adequate:
                            lMaterial = new DiffuseMaterial(Brushes.DarkSlateBlue);
                            break;

                        case PPLAnchor.AnchorReportingSummary.REPORTING_STATUS.AtCapacity:
                        case PPLAnchor.AnchorReportingSummary.REPORTING_STATUS.NearCapacity:
                            lMaterial = new DiffuseMaterial(Brushes.Orange);
                            break;

                        case PPLAnchor.AnchorReportingSummary.REPORTING_STATUS.Fail:
                            lMaterial = new DiffuseMaterial(Brushes.Red);
                            break;
                        default:
                            lMaterial = new DiffuseMaterial(Brushes.DarkSlateBlue);
                            break;
                    }

                    // Sets the cylinder's vertical placement. Example: with a DeltaHeight of 6, a
                    // non-span anchor sits at −2 + 6 = 4.
                    double lLifter = -2d;
                    if (!lAnchorIsSpanAnchor)
                        lLifter = lLifter + GetValueDouble("DeltaHeight");

                    MeshGeometry3D lCylinderMesh = lMeshHelper.Cylinder(20, lAnchorStrutDiameter, lAnchorStrutDiameter,
                        lAnchorStrutLength, lLeadLength * Math.Sin(lAngle), lLifter,
                        -lLeadLength * Math.Cos(lAngle));

                    GeometryModel3D lCylinderModel;

                    if (Highlighted)
                        lCylinderModel = new GeometryModel3D(lCylinderMesh, PPLElement.GetHighlightMaterial());
                    else
                        lCylinderModel = new GeometryModel3D(lCylinderMesh, lMaterial);
                    DisplayedGeometries.Add(lCylinderModel);
                    DisplayedMaterials.Add(lMaterial);
                    pGroup.Children.Add(lCylinderModel);
                }
            }
            foreach (PPLElement lChild in Children)
                lChild.AddMesh3D(pGroup, pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset,
                    pPoleSettingDepth);
        }

        /// <summary>
        /// The anchor adds no labels of its own; when it is shown, each child adds its labels.
        /// </summary>
        public override void AddLabels3D(Model3DGroup pGroup, double pPoleTiltDirection, double pPoleTiltAmountInRadians,
                                          double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth)
        {
            if (!FilterShow)
                return; // Bail!

            foreach (PPLElement lChild in Children)
                lChild.AddLabels3D(pGroup, pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset,
                    pPoleSettingDepth);
        }

        /// <summary>
        /// Returns false when either argument is null. The lead angle is reported in degrees
        /// without the offset, and the offset separately, being 0 unless the anchor is a sidewalk
        /// anchor. Example: −90° is reported as 270.0. Lengths and forces go through the unit
        /// conversions. Vertical and moment totals are added onto any existing values, while the
        /// stresses and percentages are assigned.
        /// </summary>
        public override bool FillElementInfo(ElementInfo pElementInfo, PoleLoadInfo pPoleLoadInfo)
        {
            if (pElementInfo == null || pPoleLoadInfo == null)
                return false;

            this.SetAS7000info(pElementInfo);
        
            pElementInfo.Description = DescriptionString;

            // Rounded to 0.1° before wrapping into [0, 360).
            double lAngle = GetRealWorldCoordinateA();
            lAngle = Math.Round(lAngle * 180 / Math.PI, 1);
            while (lAngle < 0)
                lAngle += 360;
            while (lAngle >= 360)
                lAngle -= 360;
            pElementInfo.LeadAngle = lAngle;

            lAngle = 0;
            if (IsSidewalkAnchor())
                lAngle = GetValueDouble("OffsetAngle");

            lAngle = Math.Round(lAngle * 180 / Math.PI, 1);
            pElementInfo.OffsetAngle = lAngle;
            pElementInfo.Offset = ReportingUnitsConversion.InchesOrCentimeters(CoordinateX);
            pElementInfo.Owner = GetValueString("Owner");
            pElementInfo.Type = GetSchemaKey();
            pElementInfo.SubType = "N/A";
            pElementInfo.AttachHeight = ReportingUnitsConversion.InchesOrCentimeters(GetValueDouble("DeltaHeight"));
            pElementInfo.UnitDiameter = ReportingUnitsConversion.InchesOrCentimeters(GetValueDouble("RodDiameterInInches"));
            pElementInfo.UnitLength = ReportingUnitsConversion.InchesOrCentimeters(GetValueDouble("RodLengthAboveGLInInches"));

            // Each force summary tied to this anchor adds to the moment, stress and shear totals
            // below.
            List<ForceSummary> lForceSummary = pPoleLoadInfo.GetForceSummariesForElement(this);

            pElementInfo.VerticalStress += ReportingUnitsConversion.PsiOrKpa(pPoleLoadInfo.VerticalStressPsi(lForceSummary, 0));
            pElementInfo.VerticalLoad += ReportingUnitsConversion.PoundsOrNewtons(pPoleLoadInfo.VerticalLoadLbs(lForceSummary));

            foreach (ForceSummary lForce in lForceSummary)
            {
                // The offset component is taken as a moment directly. Gravity, tension and wind
                // are multiplied by the force height in feet. Example: a resolved tension of 500
                // at 240 inches gives 500 × 20 = 10000 foot-pounds.
                double lMomentFromOffsetLoad =
                  pPoleLoadInfo.ResolveToReportingAngle(lForce.cOffsetBendingLoadComponent);
                double lMomentFromGravityLoad =
                  pPoleLoadInfo.ResolveToReportingAngle(lForce.cGravityLoadComponent) * (lForce.cHeightOfActualForceAboveGLinInches / 12d);
                double lMomentFromTensionLoad =
                  pPoleLoadInfo.ResolveToReportingAngle(lForce.cTensionLoadComponent) * (lForce.cHeightOfActualForceAboveGLinInches / 12d);
                double lMomentFromWindLoad =
                  pPoleLoadInfo.ResolveToReportingAngle(lForce.cWindLoadComponent) * (lForce.cHeightOfActualForceAboveGLinInches / 12d);

                pElementInfo.MomentFromLeaning += ReportingUnitsConversion.FootLbsOrNewtonMeters(lMomentFromGravityLoad);
                pElementInfo.MomentFromOffset += ReportingUnitsConversion.FootLbsOrNewtonMeters(lMomentFromOffsetLoad);
                pElementInfo.MomentFromTension += ReportingUnitsConversion.FootLbsOrNewtonMeters(lMomentFromTensionLoad);
                pElementInfo.MomentFromWind += ReportingUnitsConversion.FootLbsOrNewtonMeters(lMomentFromWindLoad);

                // The sum at ground level is the four moment parts of this summary added together.
                pElementInfo.MomentSumAtGL += ReportingUnitsConversion.FootLbsOrNewtonMeters(lMomentFromTensionLoad + lMomentFromOffsetLoad + lMomentFromGravityLoad + lMomentFromWindLoad);

                double lShearLoadLoad = pPoleLoadInfo.ResolveToReportingAngle(lForce);

                pElementInfo.ShearLoad += ReportingUnitsConversion.PoundsOrNewtons(lShearLoadLoad);                
            }

            // The bending stress at ground level is resolved to the reporting angle; total stress
            // adds the vertical stress to it.
            pElementInfo.BendingStress = ReportingUnitsConversion.PsiOrKpa(pPoleLoadInfo.ResolveToReportingAngle(pPoleLoadInfo.ComponentBendingStressPsiAtGL(this)));
            pElementInfo.TotalStress = pElementInfo.BendingStress + pElementInfo.VerticalStress;

            // Each percentage is 100 × value / capacity. The moment sum is compared with the peak
            // capacity utilization moment and with the ground-level moment capacity, and total
            // stress with the allowable bending stress at height 0.
            double lMaximumFb80_lbft = ReportingUnitsConversion.FootLbsOrNewtonMeters(pPoleLoadInfo.MaximumCapacityUtilization().cMoment);
            pElementInfo.PercentAppliedMoment = 100 * (pElementInfo.MomentSumAtGL / lMaximumFb80_lbft);

            double lallow_fb = ReportingUnitsConversion.PsiOrKpa(pPoleLoadInfo.AllowableBendingStressPsiAtHeight(0));
            pElementInfo.PercentPoleStressCapacity = 100 * (pElementInfo.TotalStress / lallow_fb);

            double lMomentCapacity = ReportingUnitsConversion.FootLbsOrNewtonMeters(pPoleLoadInfo.BendingMomentCapacityAtHeight(0));
            pElementInfo.PercentPoleMomentCapacity = 100 * (pElementInfo.MomentSumAtGL / (lMomentCapacity));

            return true;
        }
#endregion PPL_Schema_Interface
    }
}
