/*
 * Models a pole crossarm: it keeps the arm's coordinates within the pole's bounds, turns the arm
 * into finite element nodes, beams, materials and insulator loads, builds wind, gravity and
 * offset-bending force summaries, sweeps wind angles for the worst capacity use, draws it in 3D
 * and fills report rows. BuildFiniteElementModel constrains coordinates first, finds the arm ends
 * through a temporary insulator child, and relies on FindOrCreateNode to merge coincident points
 * so beams share nodes. GetCrossArmLoadInfo rewrites the shared LoadAnalysisConstants wind angle
 * and leaves it at the chosen angle. cOverCapacity drives red rendering and the image index.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Xml.Linq;
using PriteNex;
using static LanlaNex.ReportItems;
using LanlaNex;

namespace LanlaNex
{
    /// <summary>
    /// Represents a child structure assigned to poles. Each crossarm is one single independent structure that can be assigned to a pole
    /// </summary>
    public class PPLCrossArm : PPLElement
    {
        /// <summary>
        /// Key under which BuildSchema registers this element's attribute definitions; GetSchemaKey
        /// returns it and FillElementInfo reports it as the element type.
        /// </summary>
        public static string SchemaKey = "Crossarm";
        /// <summary>
        /// Flag to indicate that the cross arm is over capacity and must be rendered in Red.
        /// There can be more than one cross arm with this flag set.
        /// </summary>
        private bool cOverCapacity = false;

        /// <summary>
        /// Flag to indicate that the current cross arm load status has been set explicitly.
        /// </summary>
        private bool cOverCapacityFlag = false;

        /// <summary>
        /// Pair of finite element nodes joined by a brace beam.
        /// </summary>
        public class BraceNodePair
        {
            /// <summary>
            /// Pole-side end of the brace: a node made directly on the pole surface with AddNode,
            /// so it is never merged with arm nodes.
            /// </summary>
            public Node cNode1;
            /// <summary>
            /// Arm-side end of the brace, taken from the first arm's node list so the brace shares
            /// a node with the arm beams; the BraceAll branch looks up its index there.
            /// </summary>
            public Node cNode2;

            public BraceNodePair(Node pNode1, Node pNode2)
            {
                cNode1 = pNode1;
                cNode2 = pNode2;
            }
        }

        /// <summary>
        /// Public interface for the diagram code to build a finite element model.
        /// </summary>
        /// <param name="pFEM">Finite Element Model instance.</param>
        public void BuildFiniteElementModel(FiniteElementBase pFEM, PPLEnvironment pEnvironment, LoadAnalysisConstants pLAC, StringCollection cErrors, List<Point3D> pExtraNodes, bool pIncludeLoads, out List<Node> pArmNodes1, out List<Node> pBraceNodes1, out List<Node> pArmNodes2, out List<Node> pBraceNodes2)
        {
            // All four output lists start empty on each call; pArmNodes1 and pBraceNodes1 are
            // filled first, pArmNodes2 only when Count exceeds one, and pBraceNodes2 only in the
            // BraceAll branch.
            pArmNodes1 = new List<Node>();
            pArmNodes2 = new List<Node>();
            pBraceNodes1 = new List<Node>();
            pBraceNodes2 = new List<Node>();

            // Normalises dimensions, height, tilt and pole snapping before any geometry is read;
            // in the usual case it also forces Braced to None for a multi-pole parent, so the
            // brace branch below builds nothing there.
            ConstrainCoordinates("");

            // create temporary insulator to provide a consistent conversion from crossarm coordinates to RW coordinates
            PPLInsulator tempInsulator = new PPLInsulator(Schema);
            // The probe insulator is added as a child so its real-world conversions use this arm
            // as parent; it has to be removed again before the insulator loop further down, or it
            // would get a bolt node, a beam and a load of its own.
            AddChild(tempInsulator);

            // get pole dimensions
            double setDepth = 0;
            // Setting depth is subtracted from every height so model coordinates are above ground;
            // it stays zero for a multi-pole parent, matching GetRealWorldHeightFromGL, which
            // treats a multi-pole arm's CoordinateZ as already above ground.
            if (Parent is PPLPole && !(Parent is PPLMultiPoleStructure))
                setDepth = (Parent as PPLPole).SettingDepth;
            double poleXOffsetInInches = 0;
            // The Offset attribute shifts multi-pole arms along their own axis; for a single pole
            // the shift is zero and the rotate, shift and rotate-back steps leave points where
            // they were.
            if (Parent is PPLMultiPoleStructure)
                poleXOffsetInInches = GetValueDouble("Offset");

            // process left end of arms
            RotationHelper rh = new RotationHelper(GetRealWorldCoordinateA());
            // Half Gull and Standoff arms are temporarily typed as Offset while the end points are
            // derived, so the probe insulator sees a one-sided arm; the real type is put back
            // after the brace step, and typeStringModified also skips braces for these types.
            string typeString = TypeString;
            string typeString0 = typeString;
            bool typeStringModified = false;
            if (typeString == "Half Gull" || typeString == "Standoff")
            {
                typeString = "Offset";
                TypeString = typeString;
                typeStringModified = true;
            }
            // Pole extensions stand upright, so the end probe moves a bolt-type insulator along
            // CoordinateZ; every other arm is probed along CoordinateX.
            bool poleExtension = (typeString == "Pole Extension");
            if (poleExtension)
                tempInsulator.TypeString = "Bolt";
            // Pushes the probe far past one end; the insulator's own ConstrainCoordinates then
            // places it wherever its limits allow, and the stalk origin at that spot becomes the
            // left end.
            if (poleExtension)
                tempInsulator.CoordinateZ = -9999999999.0;
            else
                tempInsulator.CoordinateX = -9999999999.0;
            tempInsulator.ConstrainCoordinates("");
            Point3D start = tempInsulator.GetStalkOriginInRealWorldCoordinates(tempInsulator.GetRealWorldCoordinateA(),false);
            // rh turns points by the arm's real-world angle: each point goes into the arm frame
            // with InvRotateXZ, is shifted along that frame's X by the multi-pole offset, and
            // comes back with RotateXZ.
            rh.InvRotateXZ(ref start);
            start.X += poleXOffsetInInches;
            rh.RotateXZ(ref start);
            // Heights leave here relative to ground in world axes with Y up; FindOrCreateNode
            // swaps Y and Z so the model's Z axis is vertical.
            start.Y -= setDepth;
            // The left end is created first into an empty list, so pArmNodes1[0] is this node when
            // sorting starts and all arm nodes are ordered by distance from it.
            FindOrCreateNode(pArmNodes1, pFEM, start, this, false, start, start);

            // process right end of arms
            if (poleExtension)
                tempInsulator.CoordinateZ = 9999999999.0;
            else
                tempInsulator.CoordinateX = 9999999999.0;
            // The same probe at the opposite extreme gives the right end; start and end then bound
            // the segment that later points are snapped onto.
            tempInsulator.ConstrainCoordinates("");
            Point3D end = tempInsulator.GetStalkOriginInRealWorldCoordinates(tempInsulator.GetRealWorldCoordinateA(), false);
            rh.InvRotateXZ(ref end);
            end.X += poleXOffsetInInches;
            rh.RotateXZ(ref end);
            end.Y -= setDepth;
            // start and end are passed as the snap segment, but pSnap is false, so the end is
            // stored exactly as computed.
            FindOrCreateNode(pArmNodes1, pFEM, end, this, false, start, end);

            // process middle of arm
            bool snapMiddleToLseg = true;
            // Pole extensions are not snapped, so their middle, extra and insulator points keep
            // their own coordinates; other arms pull those points onto the start–end segment.
            if(poleExtension)
                snapMiddleToLseg = false;
            // Example: ends at X = -48 and X = 48 with equal Y and Z give a middle at X = 0;
            // the ends already carry the offset, so the middle does too.
            Point3D middle = new Point3D((start.X+end.X)/2.0, (start.Y+end.Y)/2.0, (start.Z+end.Z)/2.0);
            // Guarantees a node at mid-span even with no insulator there, so the arm has a third
            // node whenever its half length exceeds the 0.5 merge tolerance.
            FindOrCreateNode(pArmNodes1, pFEM, middle, this, snapMiddleToLseg, start, end);

            // process pole extension - This is a hack, but it gets the job done
            if(pExtraNodes!=null)
                foreach (Point3D pnt in pExtraNodes)
                    FindOrCreateNode(pArmNodes1, pFEM, pnt, this, snapMiddleToLseg, start, end);

            // update shortcuts
            Children.Remove(tempInsulator);
            // The probe is taken out of Children before the insulator loop and its Parent
            // reference is cleared too, so nothing later in this method sees it.
            tempInsulator.Parent = null;

            // calc brace transforms
            List<BraceNodePair> braceNodePairs = new List<BraceNodePair>();
            // A Count above one later adds a second parallel arm; braceOffsetBase is the distance
            // along the arm from the pole to the brace's arm bolt, used with both signs for a
            // double brace.
            int count = GetValueInt("Count");
            double braceOffsetBase = GetValueDouble("BraceOffset");

            // process brace nodes
            if (!(poleExtension || typeStringModified))
            {
                // Legacy values True and Yes are read as Double here without being written back
                // (IsBraced does the same mapping and stores it); any value other than Single or
                // Double builds no brace.
                string braced = GetValueAndConvertToString("Braced");
                if (braced == "True")
                    braced = "Double";
                if (braced == "Yes")
                    braced = "Double";
                if (braced == "Single" || braced == "Double")
                {
                    // Braces are built for arm index 0 only; the second arm gets its brace through
                    // the BraceAll branch once the arm nodes and beams exist.
                    int i = 0;
                    // The pole bolt becomes a fresh node with the same Y/Z swap done by hand, so
                    // pBraceNodes1 ends with one pole node for Single and two for Double.
                    Point3D poleEnd = BraceBoltOnPole(i);
                    poleEnd.Y -= setDepth;
                    Node pNode = pFEM.AddNode();
                    pNode.cNodeRadius = 0.0;
                    pNode.cCoordinateX = poleEnd.X;
                    pNode.cCoordinateY = poleEnd.Z;
                    pNode.cCoordinateZ = poleEnd.Y;
                    pNode.cNodeName = "Brace PoleBolt " + DisplayedName(DISPLAY_NAME_MODE.INVENTORY);
                    pNode.Tag = this;
                    if(!pBraceNodes1.Contains(pNode))
                        pBraceNodes1.Add(pNode);
                    // The arm bolt sits braceOffsetBase along the arm from the pole and goes
                    // through FindOrCreateNode, so it joins the arm node chain and splits the arm
                    // beam where it lands.
                    Point3D armEnd = BraceBoltOnArm(i, braceOffsetBase);
                    armEnd.Y -= setDepth;
                    Node bNode = FindOrCreateNode(pArmNodes1, pFEM, armEnd, this, snapMiddleToLseg, start, end);
                    braceNodePairs.Add(new BraceNodePair(pNode, bNode));
                    // A double brace mirrors the first: another pole node at the same
                    // BraceBoltOnPole(0) spot and an arm bolt at the negated offset on the other
                    // side of the pole.
                    if (braced == "Double")
                    {
                        poleEnd = BraceBoltOnPole(i);
                        poleEnd.Y -= setDepth;
                        pNode = pFEM.AddNode();
                        pNode.cNodeRadius = 0.0;
                        pNode.cCoordinateX = poleEnd.X;
                        pNode.cCoordinateY = poleEnd.Z;
                        pNode.cCoordinateZ = poleEnd.Y;
                        pNode.cNodeName = "Brace PoleBolt " + DisplayedName(DISPLAY_NAME_MODE.INVENTORY);
                        pNode.Tag = this;
                        if (!pBraceNodes1.Contains(pNode))
                            pBraceNodes1.Add(pNode);
                        armEnd = BraceBoltOnArm(i, -braceOffsetBase);
                        armEnd.Y -= setDepth;
                        bNode = FindOrCreateNode(pArmNodes1, pFEM, armEnd, this, snapMiddleToLseg, start, end);
                        braceNodePairs.Add(new BraceNodePair(pNode, bNode));
                    }
                }
            }
            // Restores the real type before insulators, material and loads are processed, so
            // BuildMaterial sees a Half Gull as a gull again.
            TypeString = typeString0;

            // process insulator nodes
            Dictionary<PPLInsulator, Node> insulators = new Dictionary<PPLInsulator, Node>();
            // Each insulator's stalk origin goes through the same offset and depth conversion as
            // the arm ends and becomes its bolt node on the arm; the dictionary records which node
            // each insulator landed on for its beam and load later.
            foreach (PPLElement ce in Children)
            {
                if (ce is PPLInsulator)
                {
                    tempInsulator = ce as PPLInsulator;
                    Point3D tc = tempInsulator.GetStalkOriginInRealWorldCoordinates(tempInsulator.GetRealWorldCoordinateA(),false);
                    rh.InvRotateXZ(ref tc);
                    tc.X += poleXOffsetInInches;
                    rh.RotateXZ(ref tc);
                    tc.Y -= setDepth; 
                    Node bNode = FindOrCreateNode(pArmNodes1, pFEM, tc, tempInsulator, snapMiddleToLseg, start, end);
                    insulators.Add(tempInsulator, bNode);
                }
            }

            // sort the nodes into order
            Node sortRootNode = pArmNodes1[0];
            // Orders arm nodes by straight-line distance from the left end so neighbours in the
            // list are neighbours along the arm. Example: ends at X = −48 and 48, a bolt at 20 and
            // the middle at 0 sort as −48, 0, 20, 48 with distances 0, 48, 68 and 96. The root is
            // captured before sorting because the sort moves items.
            pArmNodes1.Sort(delegate (Node node1, Node node2)
            {
                double dist1 = Math.Sqrt((sortRootNode.cCoordinateX - node1.cCoordinateX) * (sortRootNode.cCoordinateX - node1.cCoordinateX) +
                        (sortRootNode.cCoordinateY - node1.cCoordinateY) * (sortRootNode.cCoordinateY - node1.cCoordinateY) +
                        (sortRootNode.cCoordinateZ - node1.cCoordinateZ) * (sortRootNode.cCoordinateZ - node1.cCoordinateZ));
                double dist2 = Math.Sqrt((sortRootNode.cCoordinateX - node2.cCoordinateX) * (sortRootNode.cCoordinateX - node2.cCoordinateX) +
                        (sortRootNode.cCoordinateY - node2.cCoordinateY) * (sortRootNode.cCoordinateY - node2.cCoordinateY) +
                        (sortRootNode.cCoordinateZ - node2.cCoordinateZ) * (sortRootNode.cCoordinateZ - node2.cCoordinateZ));
                return dist1.CompareTo(dist2);
            });

            // build material
            PriteNex.Material mat = BuildMaterial(pLAC, pFEM);
            string myDisplayedName = DisplayedName(DISPLAY_NAME_MODE.INVENTORY);

            // create arm beams
            for (int i = 1; i < pArmNodes1.Count; i++)
            {
                // n sorted nodes give n − 1 beams, each joining a node to the next one; all of
                // them are tagged with this arm.
                Beam pBeam = pFEM.AddBeam();
                pBeam.cBeamName = myDisplayedName;
                pBeam.cMaterial = mat;
                pBeam.cNode1 = pArmNodes1[i - 1];
                pBeam.cNode2 = pArmNodes1[i];
                pBeam.Tag = this;
            }
            // The second arm is a copy of the first moved across the pole; its nodes are added
            // straight to the model, not through FindOrCreateNode, so they are never merged and
            // they copy each source node's tag.
            if(count > 1)
            {
                // calc second arm nodes
                Point3D firstboltBase = BraceBoltOnPole(0);
                Point3D secondboltBase = BraceBoltOnPole(1);
                // The shift is the horizontal vector between the pole bolts at angles A and A + π.
                // Example: A = 0 and pole radius 5 put the bolts at Z = −6 and 6, so xOff ≈ 0 and
                // yOff = −12, placing each second-arm node 12 further along model Y. A multi-pole
                // parent reverses the direction.
                double xOff = firstboltBase.X - secondboltBase.X;
                double yOff = firstboltBase.Z - secondboltBase.Z;
                if (Parent is PPLMultiPoleStructure)
                {
                    xOff = -xOff;
                    yOff = -yOff;
                }
                // Walking the already sorted list keeps pArmNodes2[i] opposite pArmNodes1[i],
                // which the BraceAll branch depends on when it maps a brace's arm bolt to the
                // second arm.
                foreach (Node ipn in pArmNodes1)
                {
                    Node nextNode = pFEM.AddNode();
                    nextNode.cCoordinateX = ipn.cCoordinateX - xOff;
                    nextNode.cCoordinateY = ipn.cCoordinateY - yOff;
                    nextNode.cCoordinateZ = ipn.cCoordinateZ;
                    nextNode.Tag = ipn.Tag;
                    pArmNodes2.Add(nextNode);
                }

                // create second arm beams
                for (int i = 1; i < pArmNodes2.Count; i++)
                {
                    Beam pBeam = pFEM.AddBeam();
                    pBeam.cBeamName = myDisplayedName;
                    pBeam.cMaterial = mat;
                    pBeam.cNode1 = pArmNodes2[i - 1];
                    pBeam.cNode2 = pArmNodes2[i];
                    pBeam.Tag = this;
                }

                // create junction beams
                Beam pBeam0 = pFEM.AddBeam();
                pBeam0.cBeamName = myDisplayedName; 
                pBeam0.cMaterial = mat;
                pBeam0.cNode1 = pArmNodes1[0]; 
                pBeam0.cNode2 = pArmNodes2[0]; 
                pBeam0.Tag = this;

                Beam pBeam1 = pFEM.AddBeam(); 
                pBeam1.cBeamName = myDisplayedName; 
                pBeam1.cMaterial = mat;
                pBeam1.cNode1 = pArmNodes1[pArmNodes1.Count-1]; 
                pBeam1.cNode2 = pArmNodes2[pArmNodes2.Count-1];
                pBeam1.Tag = this;
            }

            // Brace beams are tagged with a new PPLCrossarmBrace instead of the arm so they can be
            // told apart from arm beams; it gets this arm as Parent but is not added to Children.
            if(braceNodePairs.Count > 0)
            {
                // create crossarmbrace
                PPLCrossarmBrace braceChild = new PPLCrossarmBrace(this, false);
                braceChild.Parent = this;
                // create brace material
                PriteNex.Material braceMaterial = mat;
                // A child PPLMaterial named by the BraceMaterial attribute replaces the arm
                // material for braces only and marks the brace object as having its own material.
                PPLMaterial specialMaterial = BraceMaterial();
                if(specialMaterial != null)
                {
                    braceMaterial = pFEM.AddMaterial();
                    specialMaterial.PopulateMaterial(braceMaterial);
                    braceChild.cHasMaterial = true;
                }
                // create brace beams
                foreach(BraceNodePair branch in braceNodePairs)
                {
                    // Each recorded pair becomes one beam from its pole node to its arm node.
                    Beam pBeam0 = pFEM.AddBeam();
                    pBeam0.Tag = braceChild;
                    pBeam0.cBeamName = "Brace";
                    pBeam0.cMaterial = braceMaterial;
                    pBeam0.cNode1 = branch.cNode1;
                    pBeam0.cNode2 = branch.cNode2;
                }

                // create second brace
                if (count>1 && GetValueBoolean("BraceAll"))
                {
                    // BraceAll adds a single pole node for the second arm, copied from the first
                    // pole node by the same bolt-to-bolt shift, with no multi-pole reversal here.
                    // Every first-arm brace is then repeated as a beam from that node to the
                    // second-arm node at the same index, so a double brace on the second arm
                    // shares one pole node.
                    Node node0Arm0 = braceNodePairs[0].cNode1;
                    PPLMain.DebugAssert(pBraceNodes1.Count >= 1 && pBraceNodes1.Count <= 2, "Assert Fails", "BuildFiniteElementModel", 344);
                    PPLMain.DebugAssert(pBraceNodes2.Count == 0, "Assert Fails", "BuildFiniteElementModel", 345);
                    PPLMain.DebugAssert(pBraceNodes1[0] == node0Arm0, "Assert Fails", "BuildFiniteElementModel", 346);
                    Point3D firstboltBase = BraceBoltOnPole(0);
                    Point3D secondboltBase = BraceBoltOnPole(1);
                    double xOff = firstboltBase.X - secondboltBase.X;
                    double yOff = firstboltBase.Z - secondboltBase.Z;
                    Node nextNode = pFEM.AddNode();
                    pBraceNodes2.Add(nextNode);
                    nextNode.cCoordinateX = node0Arm0.cCoordinateX - xOff;
                    nextNode.cCoordinateY = node0Arm0.cCoordinateY - yOff;
                    nextNode.cCoordinateZ = node0Arm0.cCoordinateZ;
                    foreach(BraceNodePair branch in braceNodePairs)
                    {
                        // find the corresponding arm bolt
                        PPLMain.DebugAssert(pArmNodes1.Contains(branch.cNode2), "Assert Fails", "BuildFiniteElementModel", 360);
                        // IndexOf finds the brace's arm bolt in the sorted first arm, and the same
                        // index in pArmNodes2 holds its shifted copy; a bolt absent from the list
                        // would give −1 and the indexer would throw.
                        int iArm = pArmNodes1.IndexOf(branch.cNode2);
                        Beam pBeam0 = pFEM.AddBeam();
                        pBeam0.Tag = braceChild;
                        pBeam0.cBeamName = "Brace";
                        pBeam0.cMaterial = braceMaterial;
                        pBeam0.cNode1 = nextNode;
                        pBeam0.cNode2 = pArmNodes2[iArm];
                    }
                }
            }
            // create insulator beams
            List<Node> insulatorBoltNodes = new List<Node>();
            // Each insulator gets a tip node, never snapped, plus a beam to its bolt node using
            // the insulator's own material built on the arm material. A tip that matches no
            // existing node is appended to pArmNodes1 after the arm beams exist, so it is in that
            // output list without being part of the arm chain.
            foreach (KeyValuePair<PPLInsulator,Node> ins in insulators)
            {
                PPLInsulator pIns = ins.Key;
                Node bNode = ins.Value;
                Point3D tip = pIns.GetTipInRealWorldCoordinates();
                rh.InvRotateXZ(ref tip);
                tip.X += poleXOffsetInInches;
                rh.RotateXZ(ref tip);
                tip.Y -= setDepth; 
                Node aNode = FindOrCreateNode(pArmNodes1, pFEM, tip, pIns, false, tip, tip);
                insulatorBoltNodes.Add(aNode);
                // A tip that merged into its own bolt node gets no beam, which would otherwise
                // join a node to itself.
                if (aNode != bNode)
                {
                    Beam pBeam = pFEM.AddBeam();
                    pBeam.cBeamName = pIns.DisplayedName(DISPLAY_NAME_MODE.INVENTORY);
                    PriteNex.Material mat2 = pIns.BuildMaterial(pFEM, mat);
                    pBeam.cMaterial = mat2;
                    pBeam.cNode1 = aNode;
                    pBeam.cNode2 = bNode;
                    pBeam.Tag = pIns;
                }
            }
            // Loads are only added when requested; without them the caller gets geometry and
            // materials alone.
            if (pIncludeLoads)
            {
                // add insulator forces into model
                foreach (PPLElement ce in Children)
                {
                    if (ce is PPLInsulator)
                    {
                        // Looks for the first tip node tagged with this insulator, directly or
                        // inside a merged tag list, and loads that node; break ends the search so
                        // one insulator loads one node.
                        foreach (Node pNode in insulatorBoltNodes)
                        {
                            if (pNode.Tag == ce || (pNode.Tag is List<PPLElement> && (pNode.Tag as List<PPLElement>).Contains(ce)))
                            {
                                ce.BuildForceSummaryIncludingChildren(pLAC, FORCE_SUMMARY_MODE.MAX_PRECISION);
                                // apply crossarm loads to finite element model
                                ForceSummary fs = ce.BuildForceSummaryIncludingChildren(pLAC, FORCE_SUMMARY_MODE.MAX_PRECISION);
                                if(ce is PPLInsulator)
                                {
                                    // The summary's heights are reset to the insulator tip above
                                    // ground, so the force acts at the node's own height.
                                    Point3D p3e = (ce as PPLInsulator).GetTipInRealWorldCoordinates();
                                    p3e.Y -= setDepth;
                                    fs.cHeightOfActualForceAboveGLinInches = p3e.Y;
                                    fs.cHeightOfForceApplicationAboveGLinInches = p3e.Y;
                                }
                                double fsthis_ForceAxisA = fs.ForceAxisA;
                                double fsthis_ForceAxisB = fs.ForceAxisB;
                                double fsthis_ForceVertical = fs.ForceVertical;
                                // Forces whose absolute components sum to 0.0001 or less are
                                // skipped, so no near-empty node loads are created.
                                if (Math.Abs(fsthis_ForceAxisA) + Math.Abs(fsthis_ForceAxisB) + Math.Abs(fsthis_ForceVertical) > 0.0001)
                                {
                                    LoadCase.NodeLoad pNodeLoad = pFEM.cLoadCase.FindOrAddNodeLoad(pNode);
                                    // adding instead of assigning in case the reference to this node comes up twice
                                    pNodeLoad.cForceX += fsthis_ForceAxisA;
                                    pNodeLoad.cForceY += -fsthis_ForceAxisB;
                                    pNodeLoad.cForceZ += -fsthis_ForceVertical;
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the node for pPoint from pNodes, creating and appending one when none lies
        /// within 0.5, and records pSeed on whichever node it returns. pPoint is in world axes with
        /// Y up while nodes store Y and Z swapped, which is why X is compared with X, node Y with
        /// point Z, and node Z with point Y. pFEM is touched only when a new node is needed.
        /// </summary>
        private Node FindOrCreateNode(List<Node> pNodes, FiniteElementBase pFEM, Point3D pPoint, PPLElement pSeed, bool pSnap, Point3D pSnapStart, Point3D pSnapEnd)
        {
            Node ret = null;

            // snap to the crossarm that's in the xz plane
            if(pSnap)
            {
                // With pSnap set, the point is replaced by the q coordinates Geo.PointNearLseg3D
                // returns for the segment from pSnapStart to pSnapEnd.
                double ax = pSnapStart.X;
                double ay = pSnapStart.Y;
                double az = pSnapStart.Z;
                double bx = pSnapEnd.X;
                double by = pSnapEnd.Y;
                double bz = pSnapEnd.Z;
                double px = pPoint.X;
                double py = pPoint.Y;
                double pz = pPoint.Z;
                double qx = 0;
                double qy = 0;
                double qz = 0;
                double closestDist = 0;
                double closestPct = 0;
                Geo.PointNearLseg3D(ax, ay, az, bx, by, bz, px, py, pz, ref qx, ref qy, ref qz, ref closestDist, ref closestPct);
                pPoint.X = qx;
                pPoint.Y = qy;
                pPoint.Z = qz;
            }

            // find any existing node that matches this point
            bool poleExtensionNodeFound = false;
            // The first node within 0.5 on each axis and within 0.5 in straight-line distance is
            // taken and the loop stops. Example: node (10, 3, 100) and point (10.3, 100.2, 3.1)
            // give dx 0.3, dy 0.1 and dz 0.2, a distance of about 0.37, so the node is reused.
            foreach (Node n in pNodes)
            {
                // max reasonable coordinate chunking resolution
                double dx = System.Math.Abs(n.cCoordinateX-pPoint.X);
                // The per-axis checks reject distant nodes before the square root is computed.
                if(dx<=0.5)
                {
                    double dy = System.Math.Abs(n.cCoordinateY-pPoint.Z);
                    if(dy<=0.5)
                    {
                        double dz = System.Math.Abs(n.cCoordinateZ-pPoint.Y);
                        if(dz<=0.5)
                        {
                            double dmag = System.Math.Sqrt(dx*dx+dy*dy+dz*dz);
                            if(dmag<=0.5)
                            {
                                poleExtensionNodeFound = true;
                                ret = n;
                                // more than one seed point might create this exact same node coordinates,
                                // so store the set of seed points and choose what to show when rendering
                                if(n.Tag is PPLElement)
                                {
                                    PPLElement pSeed0 = n.Tag as PPLElement;
                                    List<PPLElement> setOfSeeds = new List<PPLElement>();
                                    setOfSeeds.Add(pSeed0);
                                    setOfSeeds.Add(pSeed);
                                    n.Tag  = setOfSeeds;
                                }
                                else if(n.Tag is List<PPLElement>)
                                {
                                    (n.Tag as List<PPLElement>).Add(pSeed);
                                }
                                else
                                {
                                    // debug assert - should never happen because we add all original nodes with a single element tag
                                    PPLMain.DebugAssert(false, "Tag should have been set already", "FindOrCreateNode", 531);
                                    n.Tag  = pSeed;
                                }
                                // The node's name follows the most recent seed, while its tag
                                // keeps every seed.
                                n.cNodeName = pSeed.DisplayedName(DISPLAY_NAME_MODE.INVENTORY);
                                break;
                            }
                        }
                    }
                }
            }
            // add new node
            if(!poleExtensionNodeFound)
            {
                // A new node takes world X, then world Z as model Y and world height as model Z,
                // with zero radius, and joins pNodes so later calls can merge into it.
                Node pNode = pFEM.AddNode();
                pNode.cNodeRadius = 0.0;
                pNode.cCoordinateX = pPoint.X;
                pNode.cCoordinateY = pPoint.Z;
                pNode.cCoordinateZ = pPoint.Y;
                pNode.cNodeName = pSeed.DisplayedName(DISPLAY_NAME_MODE.INVENTORY);
                pNode.Tag = pSeed;
                pNodes.Add(pNode);
                ret = pNode;
            }
            return ret;
        }

        /// <summary>
        /// Builds the arm beam material, adding a new material to pFEM on each call. A child
        /// PPLMaterial named by ArmMaterial is copied in; otherwise section properties come from a
        /// solid rectangle of depth × height, with strength limits from CrossArmLoadInfo.
        /// </summary>
        private PriteNex.Material BuildMaterial(LoadAnalysisConstants pLAC, FiniteElementBase pFEM)
        {
            DisplayedName(DISPLAY_NAME_MODE.INVENTORY);
            PPLMaterial armMaterial = ArmMaterial();
            if(armMaterial!=null)
            {
                PriteNex.Material ret1 = pFEM.AddMaterial();
                armMaterial.PopulateMaterial(ret1);
                return ret1;
            }
            // crude approximation based on the dimensions of the crossarm
            // there is no provision for predrilled fascines, etc.
            double weightInPounds = GetValueDouble("Weight"); // weight proportional to cross sectional area
            double height = HeightInInches;                   // y - along local y-axis
            double depth = DepthInInches;                     // x - along local x-axis
            double length = LengthInInches;                   // z - along local z-axis
            // Gull arms divide their height by 1.85 for the section; Full Gull and Half Gull both
            // end in Gull.
            if(TypeString.EndsWith("Gull"))
                height /= 1.85;
            // Example with the schema defaults (depth 3.5, height 4.5, length 96, weight 50): area
            // 15.75, shear areas 13.125, Iy = 4.5·3.5³/12 ≈ 16.08, Iz = 3.5·4.5³/12 ≈ 26.58, axial
            // mean ≈ 21.33, density 50/(15.75·96) ≈ 0.0331.
            double area = depth*height;
            PriteNex.Material ret = pFEM.AddMaterial();
            ret.cCrossSectionArea = area;
            ret.cShearAreaY = 5.0*area/6.0; // approximation of formula on p. 136 of Crandall for an elliptical section 
            ret.cShearAreaZ = 5.0*area/6.0; // ignore torsion by setting cShearAreaZ = cShearAreaY
            // Iy uses the cube of the depth, Iz the cube of the height, and the axial value is the
            // mean of the two.
            ret.cMomentOfInertiaY = height*System.Math.Pow(depth,3.0)/12.0;
            ret.cMomentOfInertiaZ = depth*System.Math.Pow(height,3.0)/12.0;
            ret.cMomentOfInertiaAxial = (ret.cMomentOfInertiaY + ret.cMomentOfInertiaZ) / 2.0;
            ret.cModulusOfElasticity = ModulusOfElasticity;
            // A zero area or length would give an infinite or NaN density; ConstrainCoordinates
            // raises non-positive dimensions to 1, but only one per call.
            ret.cDensity = weightInPounds/(area*length);
            ret.cPoissonsRatio = PoissonsRatio; // ? don't know if this applies 
            ret.cThermCoef = ThermalCoefficient;
            // Isotropic relation G = E / (2(1 + ν)); the defaults 1,600,000 psi and 0.3 give about
            // 615,385.
            ret.cShearModulus = ret.cModulusOfElasticity/(2.0*(ret.cPoissonsRatio+1.0));

            // Get the loadings to estimate the forces resisted by this cross arm
            CrossArmLoadInfo cali = new CrossArmLoadInfo(pLAC, this);
            // CrossArmLoadInfo's bending capacities are divided by 12 for shear limits and
            // multiplied by 12 for moment limits; the torsion limit reuses the vertical bending
            // capacity.
            ret.cCapShearY = cali.VerticalBendingMomentCapacity / 12.0;
            ret.cCapShearZ = cali.LongitudinalBendingMomentCapacity / 12.0;
            // Minimum compression yield 4500 psi
            ret.cCapCompression = 4500.0 * area;
            ret.cCapTension = ret.cCapCompression;
            ret.cCapMomentY = cali.VerticalBendingMomentCapacity * 12.0;
            ret.cCapMomentZ = cali.LongitudinalBendingMomentCapacity * 12.0;
            ret.cCapMomentX = cali.VerticalBendingMomentCapacity * 12.0;

            return ret;
        }

        /// <summary>
        /// Returns the Modulus of Elasticity for the cross arm.
        /// </summary>
        public double ModulusOfElasticity
        {
            get
            {
                // Read from the attribute on every access, with no caching.
                return GetValueDouble("Modulus of Elasticity");
            }
        }
        /// <summary>
        /// Builds this arm's own loads at the current pLAC wind angle: face and end-on wind,
        /// vertical wind from tilt, gravity, and bending from weight hanging off the pole. Both
        /// heights are made relative to ground by subtracting BuryDepth.
        /// </summary>
        public override ForceSummary BuildForceSummary(LoadAnalysisConstants pLAC, FORCE_SUMMARY_MODE pMode)
        {
            ForceSummary ret = new ForceSummary();
            ret.cElement = this;
            ret.cHeightOfForceApplicationAboveGLinInches = GetForceHeightFromButt() - BuryDepth;
            ret.cHeightOfActualForceAboveGLinInches = GetRealWorldHeightFromButt() - BuryDepth;

            // hard-coding coefficients to avoid accidental user modification
            string type = TypeString;
            double height = HeightInInches;
            double depth = DepthInInches;
            double length = LengthInInches;
            double x = CoordinateX;
            // Gulls use 1.85 × depth and standoffs use depth as their wind height in place of
            // HeightInInches.
            if(type.EndsWith("Gull"))
                height = 1.85*depth;
            else if(type.StartsWith("Stand"))
                height = depth;

            // The horizontal offset lengthens the lever arm x used for the gravity bending moment.
            double horizOff = GetValueDouble("HorizontalOffset");
            double vertOff = GetValueDouble("VerticalOffset");
            x += horizOff;
            double weight = GetValueDouble("Weight");

            double a = GetRealWorldCoordinateA();
            // Any Count above one is treated as exactly two arms for wind and bending.
            int crossArmCount = (GetValueInt("Count")>1?2:1);
            double wdc = WindDragCoefficient_or_NESCShapeFactor();
            double windAngle = pLAC.cWindAngle;
            // Whole turns are added until the wind angle is at least the arm angle, so thetaOrtho
            // is non-negative; cosine is periodic, so the value below is the same as from the raw
            // difference.
            while(windAngle<a)
                windAngle += 2*System.Math.PI;
            double thetaOrtho = windAngle-a;
            double cosThetaOrtho = System.Math.Cos(pLAC.cWindAngle-a);
            double appliedWindLoad = pLAC.GetAppliedTransverseWindOLF();

            // wind straight
            // specific wind area cross section for element (sq ft/linear foot)
            double xWindArea = height*length/144.0;
            double yAdjustment = 0.0;
            xWindArea *= crossArmCount;

            // A tilt beyond 0.001 rad exposes the top face: its area, depth × length / 144, adds
            // |sin tilt| of itself to the end-on area and yields a vertical wind force scaled by
            // the sine of the wind angle and of the tilt. Example: depth 3.5, length 96, tilt 0.5
            // give about 2.33 × 0.479 ≈ 1.12 sq ft.
            double tilt = GetValueDouble("Tilt");
            if(System.Math.Abs(tilt)>0.001)
            {
                double yWindArea = depth*length/144.0;
                double sinTilt = System.Math.Sin(tilt);
                yAdjustment =  yWindArea*System.Math.Abs(sinTilt);
                double sinThetaOrtho = System.Math.Sin(thetaOrtho);
                double yWindSpeed = sinThetaOrtho*sinTilt;
                double winds = yWindArea*pLAC.cWindPressure*appliedWindLoad*yWindSpeed;
                ret.cWindLoadComponent.SetForceVertical(winds, appliedWindLoad);
            }

            // 250C wind force
            double windForce = 0;
            // Under 250C the force uses the squared basic wind speed with the Kz and Grf factors
            // at the load height, which are also stored on the wind component; otherwise the plain
            // wind pressure is used. Both paths scale by shape factor, overload factor and the
            // cosine of the angle to the arm face.
            if(pLAC.cApply250C)
            {
                double heightInches = ret.cHeightOfForceApplicationAboveGLinInches;
                double kz = Kz(heightInches);
                double grf = Grf(heightInches);
                //See page 28 of 73 in Section 250C
                windForce =  0.00256*xWindArea*Math.Pow(pLAC.cBasicWind,2.0)*kz*grf*wdc*appliedWindLoad*cosThetaOrtho;
                ret.cWindLoadComponent.cKz = kz;
                ret.cWindLoadComponent.cGrf = grf;
            }
            else
            {
                windForce =  xWindArea*pLAC.cWindPressure*wdc*appliedWindLoad*cosThetaOrtho;
            }
            // Face wind acts at the arm angle a.
            ret.cWindLoadComponent.SetHorizontalForce(a, windForce, appliedWindLoad);

            // wind depth -- note that there is not yet support for gulls facing along axis
            windAngle = pLAC.cWindAngle;
            // End-on wind acts at a + π/2 over height × depth plus the tilt adjustment, e.g. 4.5 ×
            // 3.5 / 144 ≈ 0.109 sq ft per arm before doubling.
            double aDepth = a + Math.PI/2.0;
            while(windAngle<aDepth)
                windAngle += 2*System.Math.PI;
            thetaOrtho = windAngle-aDepth;
            cosThetaOrtho = System.Math.Cos(thetaOrtho);
            xWindArea = height*depth/144.0;
            xWindArea += yAdjustment;
            xWindArea *= crossArmCount;
            if(pLAC.cApply250C)
            {
                double heightInches = ret.cHeightOfForceApplicationAboveGLinInches;
                double kz = Kz(heightInches);
                double grf = Grf(heightInches);
                //See page 28 of 73 in Section 250C
                windForce =  0.00256*xWindArea*Math.Pow(pLAC.cBasicWind,2.0)*kz*grf*wdc*appliedWindLoad*cosThetaOrtho;
            }
            else
            {
                windForce =  xWindArea*pLAC.cWindPressure*wdc*appliedWindLoad*cosThetaOrtho;
            }
            ret.cWindLoadComponent.AddHorizontalForce(aDepth, windForce, appliedWindLoad);

            // The weight already includes Count, so two arms weigh double; the vertical overload
            // factor scales it.
            double gcWeightInPounds = ElementWeightInLbs(pLAC, false);
            double appliedGravity = pLAC.GetAppliedVerticalOLF();
            double gravity = gcWeightInPounds*appliedGravity;
            ret.cGravityLoadComponent.SetForceVertical(gravity, appliedGravity);

            // Offset and Half types hang on one side; for them a further moment of gravity times
            // half the length in feet is added at a + π/2.
            bool halfGull = (type=="Offset") || (type.StartsWith("Half"));
            // Offset bending is weight times horizontal lever arm in feet: 100 lb at x = 6 in
            // gives 50 ft-lb at the arm angle. A second arm adds the same moment at a + π and, for
            // one-sided types, repeats the half-length moment at a + π/2.
            ret.cOffsetBendingLoadComponent.AddBending(a, gravity*x/12, appliedGravity);
            if(halfGull)
                ret.cOffsetBendingLoadComponent.AddBending(a+Math.PI/2.0, length/2.0/12.0*gravity, appliedGravity);
            if(crossArmCount>1)
            {
                ret.cOffsetBendingLoadComponent.AddBending(Math.PI+a, gravity*x/12, appliedGravity);
                if(halfGull)
                    ret.cOffsetBendingLoadComponent.AddBending(a+Math.PI/2.0, length/2.0/12.0*gravity, appliedGravity);
            }

            PPLMain.DebugAssert(!double.IsNaN(ret.cHeightOfActualForceAboveGLinInches),"Assert Fails","BuildForceSummary",742);
            PPLMain.DebugAssert(!double.IsNaN(ret.cHeightOfForceApplicationAboveGLinInches),"Assert Fails","BuildForceSummary",743);
            return ret;

        }

        /// <summary>
        /// Returns wind-facing area in square inches, with no division by 144, blending face and
        /// end areas by |cos| and |sin| of the angle between arm and wind. Example: 96 × 4.5 at
        /// zero angle gives 432, and at π/2 the result is depth × height. Count is not applied;
        /// children are added recursively when requested.
        /// </summary>
        public override double ProjectedWindArea(LoadAnalysisConstants pLAC, bool pIncludeChildren)
        {
            double height = HeightInInches;
            double depth = DepthInInches;

            string myType = GetValueString("Type");
            if (myType.EndsWith("Gull")) height = depth * 1.85;
            if (myType.StartsWith("Stand")) height = depth;
            double len = LengthInInches;
            double windAngle = GetRealWorldCoordinateA();
            double thetaOrtho = windAngle - pLAC.cWindAngle;
            double effectiveArea = Math.Abs(Math.Cos(thetaOrtho) * (len * height)) + Math.Abs(Math.Sin(thetaOrtho) * (depth * height));
            if (pIncludeChildren)
            {
                foreach (PPLElement ce in Children)
                {
                    effectiveArea += ce.ProjectedWindArea(pLAC, pIncludeChildren);
                }
            }
            return effectiveArea;
        }
        /// <summary>
        /// An explicitly set drag coefficient wins; otherwise standoffs use 1.0 and all other types
        /// 1.6.
        /// </summary>
        public override double WindDragCoefficient_or_NESCShapeFactor()
        {
            if (WindDragCoefficientSet()) return WindDragCoefficient;
            if (GetValueString("Type").StartsWith("Stand")) return 1.0;
            return 1.6;
        }
        /// <summary>
        /// Weight is per arm, so Count multiplies it: two 50 lb arms give 100 lb, and a Count of 0
        /// gives 0. Children such as insulators are added when pIncludeChildren is true.
        /// </summary>
        public override double ElementWeightInLbs(LoadAnalysisConstants pLAC, bool pIncludeChildren)
        {
            double ret = GetValueDouble("Weight");
            // for load resolution, adjust for count
            double ret1 = GetValueInt("Count") * ret;
            if (pIncludeChildren)
            {
                foreach (PPLElement ce in Children)
                {
                    ret1 += ce.ElementWeightInLbs(pLAC, pIncludeChildren);
                }
            }
            return ret1;
        }

        /// <summary>
        /// Finds the wind angle with the highest share of arm capacity: it sweeps the full circle
        /// in 10° steps, resweeps narrowing windows around the worst angle with finer steps, and
        /// then recomputes forces at the chosen angle. pLAC.cWindAngle is overwritten during the
        /// sweep and left at the chosen angle on return.
        /// </summary>
        public virtual CrossArmLoadInfo GetCrossArmLoadInfo(LoadAnalysisConstants pLAC, List<PPLGuyBrace> pCrossarmGuys, PoleLoadInfo pPoleLoadInfo)
        {
            CrossArmLoadInfo cliTemp = new CrossArmLoadInfo(pLAC, this);
            cliTemp.cCrossArm = this;
            cliTemp.cLAC = pLAC;

            cliTemp.cForces = new ForcesAtWindAngles.BasicForces();

            // Without constants the info comes back with empty basic forces and no sweep.
            if (pLAC == null) return cliTemp;

            cliTemp.cForcesAtWindAngles = new ForcesAtWindAngles();
            // handle a quick sweep
            double angle = 0.0;
            double increment = Math.PI * 10 / 180.0;
            // Ranges to sweep are queued as parallel lower and upper lists and taken from the
            // front.
            List<double> cropLower = new List<double>();
            List<double> cropUpper = new List<double>();
            int pass = 0;
            // An override angle is swept first as a one-point range at pass −1; its result also
            // competes for the worst angle, and its stresses are pushed so they can be restored at
            // the end.
            if (pLAC.cOverrideWind)
            {
                pass = -1;
                cropLower.Add(pLAC.cOverrideWindAngle);
                cropUpper.Add(pLAC.cOverrideWindAngle + 0.001);
            }
            cropLower.Add(0.0);
            cropUpper.Add(2.0*Math.PI);
            // Passes without an override: 0 to 2π at 10° (36 angles), then ±10° around the worst
            // at 5.625°, ±5.625° at 2.8125°, ±2.8125° at 1.40625°, and ±1.40625° at 0.703125°.
            // That last step is under 1°, so nothing more is queued and the loop ends after five
            // sweeps.
            do
            {
                double useLower = cropLower[0];
                cropLower.RemoveAt(0);
                double useUpper = cropUpper[0];
                cropUpper.RemoveAt(0);

                angle = useLower;
                while (angle < useUpper)
                {
                    // calculate basic forces at angle
                    pLAC.cWindAngle = angle;
                    // pass > 0 is true only during the refinement sweeps.
                    cliTemp.cForces = cliTemp.cForcesAtWindAngles.ForceListAtWindAngleAndPressure(this, pLAC, angle, pLAC.cWindPressure, pCrossarmGuys, pPoleLoadInfo, pass>0);

                    // verify that forces applied to cross arm are withing allowable load
                    if (!cliTemp.cForces.cSweepHasBeenProcessed)
                    {
                        cliTemp.cForces.cSweepHasBeenProcessed = true; // not sure if this is here on purpose, but it currently stops the auto angle calc from optimizing. <shrug>
                        // The load at the pole for this angle becomes a capacity fraction W; while
                        // the worst angle is still NaN, the next processed angle is taken as the
                        // worst.
                        CrossArmLoadInfo.CrossArmLoad pCAL = cliTemp.CrossArmLoadAtPole(this, cliTemp.cForces.cBasicForces);
                        double W = cliTemp.PercentOfTotalCapacity(pCAL);
                        if (double.IsNaN(cliTemp.worstAngle_CrossArmAnalysis) || W > cliTemp.worstPercentCapacity_CrossArmAnalysis)
                        {
                            cliTemp.worstAngle_CrossArmAnalysis = angle;
                            cliTemp.worstPercentCapacity_CrossArmAnalysis = W;
                        }
                    }

                    angle += increment;
                }
                // refine search near the worst angle to note small changes in strength of some cross arms
                if (cropLower.Count == 0 && increment >= Math.PI / 180.0)
                {
                    // The refined window is the worst angle ± the step just used and is not
                    // wrapped into 0 to 2π, so it may start below zero or end past 2π.
                    cropLower.Add(cliTemp.worstAngle_CrossArmAnalysis - increment);
                    cropUpper.Add(cliTemp.worstAngle_CrossArmAnalysis + increment);
                    // After the first full sweep the step is reset to π/16 before halving, giving
                    // π/32 (5.625°); later passes only halve it.
                    if (pass == 0)
                        increment = Math.PI/16.0;
                    increment /= 2.0;
                    // there should no state of the CrossArmLoadInfo that persists between iterations of the do loop that should not be overwritten by the break above.
                    // for example, cliTemp.IterationsToConverge would need to be saved and restored
                }

                if (pass == -1)
                {
                    // Stresses from the override angle are pushed before the full sweeps run.
                    cliTemp.PushCurrentStresses();
                }
                pass++;
            } while (cropLower.Count>0);

            // restore the wind angle
            if (pLAC.cOverrideWind)
            {
                // With an override, the returned forces and stresses are those of the override
                // angle rather than the worst one found; otherwise forces are recomputed at the
                // worst angle with the refinement flag false.
                pLAC.cWindAngle = pLAC.cOverrideWindAngle;
                ForcesAtWindAngles.BasicForces pCurr = cliTemp.cForcesAtWindAngles.ForceListAtWindAngleAndPressure(this, pLAC, pLAC.cWindAngle, pLAC.cWindPressure, pCrossarmGuys, pPoleLoadInfo, false);
                cliTemp.PopCurrentStresses();
                cliTemp.cForces = pCurr;
            }
            else
            {
                pLAC.cWindAngle = cliTemp.worstAngle_CrossArmAnalysis;
                ForcesAtWindAngles.BasicForces pCurr = cliTemp.cForcesAtWindAngles.ForceListAtWindAngleAndPressure(this, pLAC, pLAC.cWindAngle, pLAC.cWindPressure, pCrossarmGuys, pPoleLoadInfo, false);
                cliTemp.cForces = pCurr;
            }
            return cliTemp;
        }
        /// <summary>
        /// Collects guy braces on the parent pole's anchors that have a non-zero lateral offset and
        /// attach within the arm's height, at least 8 in, of the arm's height above ground.
        /// Example: an arm at 300 in with height 4.5 gets an 8 in window, so a guy at 306 is taken
        /// and one at 310 is not. A non-pole parent yields an empty list.
        /// </summary>
        public List<PPLGuyBrace> GetCrossArmGuys()
        {
            double cHeightInInches = Math.Max(this.HeightInInches, 8);
            List<PPLGuyBrace> cl = new List<PPLGuyBrace>();

            // can be used for brace too?
            double cBracedHeight = this.GetRealWorldHeightFromGL();

            // Get the poles list of guy wires based on the ArmBraceHeight
            PPLMain.DebugAssert((this.Parent is PPLPole), "Assert Fails", "GetCrossArmGuys", 948);
            if (Parent is PPLPole)
            {
                PPLPole pPole = (PPLPole)Parent;
                foreach (PPLElement ce in pPole.Children)
                {
                    if (ce is PPLAnchor)
                    {
                        foreach (PPLElement ce2 in ce.Children)
                        {
                            if (ce2 is PPLGuyBrace)
                            {
                                PPLGuyBrace pGuy = (PPLGuyBrace)ce2;
                                if (Math.Abs(pGuy.LateralOffset()) > 0)
                                    if (Math.Abs(pGuy.GetRealWorldHeightFromGL() - cBracedHeight) < cHeightInInches)
                                        cl.Add(pGuy);

                            }
                        }
                    }
                }
            }
            return cl;
        }

        /// <summary>
        /// Returns this arm's summary, its secondary summary when present, then those of its
        /// descendants. Span preparation and insulator tension equalisation run over the whole
        /// subtree before any child summary is built, so children see prepared tensions.
        /// </summary>
        public List<ForceSummary> ForceListAtWindAngleAndPressure(LoadAnalysisConstants pLAC, double pWindAngleRadians, double pWindPressurePSI)
        {
            List<ForceSummary> cl = new List<ForceSummary>();
            ForceSummary fs = BuildForceSummary(pLAC, FORCE_SUMMARY_MODE.MAX_PRECISION);

            PPLMain.DebugAssert(!double.IsNaN(fs.cHeightOfActualForceAboveGLinInches),"Assert Fails","ForceListAtWindAngleAndPressure",981);
            PPLMain.DebugAssert(!double.IsNaN(fs.cHeightOfForceApplicationAboveGLinInches),"Assert Fails","ForceListAtWindAngleAndPressure",982);
            PPLMain.DebugAssert(fs.cElement != null,"Assert Fails","ForceListAtWindAngleAndPressure",984);
            PPLMain.DebugAssert((fs.cHeightOfForceApplicationAboveGLinInches >= 0), "Assert Fails", "ForceListAtWindAngleAndPressure", 985);

            cl.Add(fs);
            if(fs.cSecondaryForce!=null)
            {
                PPLMain.DebugAssert(fs.cSecondaryForce.cElement != null,"Assert Fails","ForceListAtWindAngleAndPressure",989);
                PPLMain.DebugAssert((fs.cSecondaryForce.cHeightOfForceApplicationAboveGLinInches >= 0), "Assert Fails", "ForceListAtWindAngleAndPressure", 990);
                cl.Add(fs.cSecondaryForce);
            }

            PrecomputeSpanTensions(this, pLAC);
            EqualizeSpanTensions(this, pLAC);

            AddChildrenToForceListAtWindAngleAndPressure(ref cl, this, pLAC, pWindAngleRadians, pWindPressurePSI);

            return cl;
        }

        /// <summary>
        /// Recurses through the whole subtree, preparing each span in MAX_PRECISION mode, including
        /// spans nested under insulators.
        /// </summary>
        private void PrecomputeSpanTensions(PPLElement pElement, LoadAnalysisConstants pLAC)
        {
            foreach(PPLElement ce in pElement.Children)
            {
                // asymmetric convergence criteria could provide variability, so set default values in "middle" of range
                if(ce is PPLSpan)
                    ((PPLSpan) ce).PrepareForBuildForceSummary(pLAC, FORCE_SUMMARY_MODE.MAX_PRECISION);
                PrecomputeSpanTensions(ce, pLAC);
            }
        }
        /// <summary>
        /// Walks the subtree calling EquilizeTensions on each insulator, after
        /// PrecomputeSpanTensions has prepared the spans.
        /// </summary>
        private void EqualizeSpanTensions(PPLElement pElement, LoadAnalysisConstants pLAC)
        {
            foreach(PPLElement ce in pElement.Children)
            {
                // asymmetric convergence criteria could provide variability, so set default values in "middle" of range
                if(ce is PPLInsulator)
                    ((PPLInsulator)ce).EquilizeTensions();
                EqualizeSpanTensions(ce, pLAC);
            }
        }
        /// <summary>
        /// Depth-first walk that appends each element's summary before its children's, with a
        /// secondary summary right after its primary. Notes and linked URIs are skipped together
        /// with everything beneath them.
        /// </summary>
        private void AddChildrenToForceListAtWindAngleAndPressure(ref List<ForceSummary> pForces, PPLElement pElement, LoadAnalysisConstants pLAC, double pWindAngleRadians, double pWindPressurePSI)
        {
            foreach(PPLElement ce in pElement.Children)
            {
                if (ce is PPLNotes || ce is PPLLinkedURI)
                    continue;

                ForceSummary fs = ce.BuildForceSummary(pLAC, FORCE_SUMMARY_MODE.MAX_PRECISION);

                PPLMain.DebugAssert(!double.IsNaN(fs.cHeightOfActualForceAboveGLinInches),"Assert Fails","AddChildrenToForceListAtWindAngleAndPressure",1036);
                PPLMain.DebugAssert(!double.IsNaN(fs.cHeightOfForceApplicationAboveGLinInches),"Assert Fails","AddChildrenToForceListAtWindAngleAndPressure",1037);
                PPLMain.DebugAssert(fs.cElement != null,"Assert Fails","AddChildrenToForceListAtWindAngleAndPressure",1039);
                PPLMain.DebugAssert((fs.cHeightOfForceApplicationAboveGLinInches >= 0), "Assert Fails", "AddChildrenToForceListAtWindAngleAndPressure", 1040);

                pForces.Add(fs);
                if(fs.cSecondaryForce!=null)
                {
                    PPLMain.DebugAssert(fs.cSecondaryForce.cElement != null, "Assert Fails", "AddChildrenToForceListAtWindAngleAndPressure", 1044);
                    PPLMain.DebugAssert((fs.cSecondaryForce.cHeightOfForceApplicationAboveGLinInches >= 0), "Assert Fails", "AddChildrenToForceListAtWindAngleAndPressure", 1045);
                    pForces.Add(fs.cSecondaryForce);
                }

                AddChildrenToForceListAtWindAngleAndPressure(ref pForces, ce, pLAC, pWindAngleRadians, pWindPressurePSI);
            }
        }

        /// <summary>
        /// Resets tension on every span below this arm, however deep.
        /// </summary>
        public void ResetAppliedTension()
        {
            ResetAppliedTension((PPLElement)this);
        }

        private void ResetAppliedTension(PPLElement pElem)
        {
            if (pElem is PPLSpan)
                ((PPLSpan)pElem).ResetTension();

            foreach (PPLElement ce in pElem.Children)
            {
                ResetAppliedTension(ce);
            }
        }

        /// <summary>
        /// Shows the new-element dialog for this arm; OK comes back only when the dialog closes
        /// with OK and its Tag still holds a crossarm, otherwise Cancel. The form is disposed when
        /// the using block ends.
        /// </summary>
        public override DialogResult CreateNewElementFromScratchOrSubstitute(PPLMain pParentWindow, bool pCreate) 
        {
            using (PPLNewElementForm pWindow = new PPLNewElementForm(pParentWindow, this, pCreate))
            {
                pParentWindow.SetToolFormPosition(pWindow, false);
                pWindow.Tag = this; // hack

                if (pWindow.ShowDialog() == DialogResult.OK && pWindow.Tag is PPLCrossArm)
                    return DialogResult.OK;
                else
                    return DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Places a freshly created arm: lifts it near the pole top if it sits under the setting
        /// depth plus 12 in, then moves it away from any sibling crossarm within 12 in, trying at
        /// most six times.
        /// </summary>
        public override void PostCreateFromOriginal(PPLMain pParentWindow)
        {
            // the pole is the parent
            if (Parent == null)
                return;
            bool shiftAgain = true;
            double moveAmount = 24;
            // keep a new crossarm out of the ground
            PPLPole pPole = GetPole();
            // Example: a 480 in pole moves a too-low arm to 450 in from the butt.
            if (pPole != null && CoordinateZ < pPole.SettingDepth + 12)
                CoordinateZ = pPole.LengthInInches - 30;
            // Each clash moves the arm by moveAmount, which flips sign and grows by 1.25: +24,
            // −30, +37.5, −46.875, +58.6, −73.2, putting it at +24, −6, +31.5, −15.4, +43.2 and
            // −30 from the start. ConstrainCoordinates runs after each move, and break restarts
            // the scan of siblings.
            for(int shift = 0; shiftAgain && shift<6; shift++)
            {
                shiftAgain = false;
                foreach (PPLElement ce in Parent.Children)
                {
                    if (ce == this)
                        continue;
                    if (ce is PPLCrossArm)
                    {
                        double ceHeight = ce.GetRealWorldHeightFromButt();
                        double myHeight = GetRealWorldHeightFromButt();
                        if (Math.Abs(ceHeight - myHeight) < 12)
                        {
                            shiftAgain = true;
                            CoordinateZ += moveAmount;
                            moveAmount = -(moveAmount * 1.25);
                            ConstrainCoordinates("");
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Registers the child types a crossarm accepts: insulators, junction nodes, materials,
        /// notes and linked URIs.
        /// </summary>
        public PPLCrossArm(PPLSchema pSchema)
            : base(pSchema)
        {
            LegalChildren_Add(typeof(PPLInsulator));
            LegalChildren_Add(typeof(PPLJunctionNode));
            LegalChildren_Add(typeof(PPLMaterial));
            LegalChildren_Add(typeof(PPLNotes));
            LegalChildren_Add(typeof(PPLLinkedURI));
        }

        public override double GetRealWorldHeightFromGL()
        {
            // A multi-pole arm's CoordinateZ is returned as its height above ground unchanged.
            if (Parent is PPLMultiPoleStructure)
                return CoordinateZ; // because we are not permitting verticalOffset
            return base.GetRealWorldHeightFromGL();
        }

        public override string GetSchemaKey()
        {
            return SchemaKey;
        }
        public override void ClearCachedValues()
        {
            // Only the status is cleared; cOverCapacityFlag keeps its value, so an arm once set
            // through OverCapacity stays eligible for red display.
            cOverCapacity = false;

            base.ClearCachedValues();
        }
        #region PPLElement Members

        /// <summary>
        /// Public property to reference the cross arm status
        /// </summary>
        public bool OverCapacity
        {
            get
            {
                return cOverCapacity;
            }
            // Setting through the property also marks the status as explicit, letting ImageIndex
            // and AddMesh3D show it even with the global capacity signal off; SetCrossArmStatus
            // writes the field without this flag.
            set
            {
                cOverCapacityFlag = true;
                cOverCapacity = value;
            }
        }

        /// <summary>
        /// Determines the current load status of the cross arm.
        /// It correctly applies the localized wind pressure if
        /// the case arises.
        /// </summary>
        /// <param name="pPoleLoadInfo">Pole Load Info instance</param>
        public void SetCrossArmStatus(PoleLoadInfo pPoleLoadInfo)
        {
            // Gathers the pole-level force summaries for this arm's elements, adds one for each
            // crossarm guy, then rates the combined load at the pole.
            CrossArmLoadInfo cli = new CrossArmLoadInfo(pPoleLoadInfo, this);

            // Check for a localized wind condition and add the cross arm
            // forces to the ForceList, then call GetCrossArmLoad
            List<ForceSummary> cl = pPoleLoadInfo.GetForceSummariesForElement(GetElementList());

            // Get a list of Cross Arm guys
            List<PPLGuyBrace> pCrossarmGuys = GetCrossArmGuys();

            foreach (PPLGuyBrace pGuy in pCrossarmGuys)
            {
                // Each guy's summary gets the crossarm share of its tension from the pole's
                // reporting summary: horizontal at the guy's angle and vertical, both scaled by
                // the guy tension overload factor.
                ForceSummary fsGy = pGuy.BuildForceSummary(pPoleLoadInfo.cLAC, FORCE_SUMMARY_MODE.MAX_PRECISION);
                PPLGuyBrace.GuyBraceReportingSummary rs = pPoleLoadInfo.GetGuyBraceReportingSummary(pGuy);
                double gt = rs.CrossaArmTensionAppliedHorizontal;
                double gt2 = rs.CrossaArmTensionAppliedVertical;
                fsGy.cTensionLoadComponent.AddVerticalForce(gt2, pPoleLoadInfo.cLAC.GetAppliedGuyTensionOLF());
                double thetaTransverse = pGuy.GetRealWorldCoordinateA();
                fsGy.cTensionLoadComponent.AddHorizontalForce(thetaTransverse, gt, pPoleLoadInfo.cLAC.GetAppliedGuyTensionOLF());
                cl.Add(fsGy);
            }

            CrossArmLoadInfo.CrossArmLoad myCrossArmLoad = cli.CrossArmLoadAtPole(this, cl);
            // The worse of arm capacity and connection capacity decides: 0.85 and 1.02 give 1.02,
            // and any value of 1.0 or more marks the arm over capacity.
            double thePercent = Math.Max(cli.PercentOfArmCapacity(myCrossArmLoad), cli.PercentOfAllowableConnectionLoad(myCrossArmLoad));
            cOverCapacity = (thePercent >= 1.0);
        }

        /// <summary>
        /// Pole extensions always get their own index; an over-capacity arm in inventory mode gets
        /// another only while the global signal or the explicit flag is on; all else uses the
        /// default index.
        /// </summary>
        public override int ImageIndex(PPLMain pPPLMain, DISPLAY_NAME_MODE pMode)
        {
            if (TypeString == "Pole Extension")
                return 32;
            if (cOverCapacity && pMode == DISPLAY_NAME_MODE.INVENTORY)
            {
                if (LoadAnalysisConstants.gCrossArmCapacitySignal || cOverCapacityFlag)
                    return 69;
            }
            return 4;
        }

        #endregion

        #region Constrain Coordinates

        /// <summary>
        /// Returns property CurrentPoleRadius. Can return a value of zero if there are issues with the setup ...
        /// </summary>
        public double CurrentPoleRadius
        {
            // Radius of the supporting pole at the arm's height. A catalog-folder parent gives 0.
            // In a multi-pole structure the first active sub-pole is measured at CoordinateZ plus
            // its setting depth; with none active, 10 is returned. A null parent throws at
            // GetType, and a parent of another type fails the cast.
            get
            {
                PPLMain.DebugAssert(Parent != null, "Assert Fails", "CurrentPoleRadius", 1794);
                PPLMain.DebugAssert(Parent is PPLPole, "Assert Fails", "CurrentPoleRadius", 1795);
                if (Parent.GetType() == typeof(PPLCatalogFolder)) return 0.0;
                PPLPole pPole = (PPLPole)Parent; // it was throwing exceptions when we tested Parent is PPLPole before this point.
                if(pPole is PPLMultiPoleStructure)
                {
                    foreach(PPLElement ce in pPole.Children)
                    {
                        if(ce is PPLPole)
                        {
                            PPLPole subPole = ce as PPLPole;
                            if(subPole.ActiveVersion)
                                return subPole.RadiusAtDistanceFromButt(CoordinateZ + subPole.SettingDepth);
                        }
                    }
                    PPLMain.DebugFail("PPLCrossAr.CurrentPoleRadius - Unable to locate active pole in multipole", "CurrentPoleRadius", 1811);
                    return 10.0;
                }
                if (pPole != null)
                    return pPole.RadiusAtDistanceFromButt(CoordinateZ);
                PPLMain.DebugFail("PPLCrossAr.CurrentPoleRadius - Unable to locate active pole", "CurrentPoleRadius", 1818);
                return 10.0; // this is the closest approximation I could think of for responding to an unrecognized circumstance.
            }
        }
        /// <summary>
        /// Clamps CoordinateZ between the setting depth and the pole's total length, which pole
        /// extensions may exceed by HeightInInches/2 − 6, and sets CoordinateX so the arm's centre
        /// sits half its depth out from the pole surface. Example: radius 5 and depth 3.5 give X =
        /// 6.75. Values are written only if they differ at two decimals; true means something
        /// changed.
        /// </summary>
        public bool SnapToPole()
        {
            PPLMain.DebugAssert(Parent != null, "Assert Fails", "SnapToPole", 1829);
            PPLMain.DebugAssert(Parent is PPLPole, "Assert Fails", "SnapToPole", 1830);
            bool ret = false;
            if(Parent is PPLPole)
            {
                PPLPole pPole = (PPLPole)Parent;
                double pSettingDepth = pPole.SettingDepth;
                double totalLength = pPole.TotalLength;
                if(TypeString=="Pole Extension")
                	totalLength += HeightInInches/2.0-6.0;
                string AttrNameRadial = "CoordinateX";
                string AttrNameTransverse = "CoordinateZ";
                double depthInInches = DepthInInches;
                double ohZ = GetValueDouble(AttrNameTransverse);
                double nuhZ = Math.Min(totalLength, Math.Max(pSettingDepth, ohZ));
                double ohX = GetValueDouble(AttrNameRadial);
                double nuhX = pPole.RadiusAtDistanceFromButt(nuhZ) + depthInInches / 2.0;

                if (Math.Round(ohZ, 2) != Math.Round(nuhZ, 2))
                {
                    SetValue(AttrNameTransverse, nuhZ);
                    ret = true;
                }
                if (Math.Round(ohX, 2) != Math.Round(nuhX, 2))
                {
                    SetValue(AttrNameRadial, nuhX);
                    ret = true;
                }
            }
            return ret;
        }
        /// <summary>
        /// Normalises legacy values and writes them back: Yes and True become Double, and any
        /// unrecognised value becomes None. Because it may call SetValue, this check can modify the
        /// element.
        /// </summary>
        public bool IsBraced()
        {
            string value_braced = GetValueAndConvertToString("Braced");
            if (value_braced == "Single" || value_braced == "Double")
                return true;
            else if (value_braced == "None")
                return false;
            // convert data from other formats
            else if (value_braced == "Yes" || value_braced == "True")
            {
                value_braced = "Double";
                SetValue("Braced", value_braced);
                return true;
            }
            else
            {
                value_braced = "None";
                SetValue("Braced", value_braced);
                return false;
            }
        }

        /// <summary>
        /// Brings the arm into a valid state and returns true when a change was made. Steps run in
        /// order: material names reset when no material children exist, one non-positive length,
        /// depth or height set to 1 with an immediate return, multi-pole reset and return, then
        /// height, tilt and pole snapping.
        /// </summary>
        public override bool ConstrainCoordinates(string pPrimaryAttribute)
        {
            // enforce plausible minimum values
            if(!HasMaterials())
            {
                if(GetValueString("ArmMaterial")!="<Default>")
                    SetValue("ArmMaterial", "<Default>");
                if(GetValueString("BraceMaterial")!="<Default>")
                    SetValue("BraceMaterial", "<Default>");
            }
            if (LengthInInches <= 0)
            {
                LengthInInches = 1;
                return true;
            }
            if (DepthInInches <= 0)
            {
                DepthInInches = 1;
                return true;
            }
            if (HeightInInches <= 0)
            {
                HeightInInches = 1;
                return true;
            }

            // bypass further processing in multipole pole structures
            if(Parent is PPLMultiPoleStructure) 
            {
                // Multi-pole arms keep rotation 0 and no brace; false is returned even though
                // values may have been written.
                CoordinateA = 0;
                SetValue("Braced", "None");
                return false;
            }

            // Any exception, for example pPole being null for a catalog-folder parent at the
            // SettingDepth read, is swallowed and reported as false, skipping the height, tilt and
            // snapping steps.
            try
            {
                bool ret = false;
                PPLMain.DebugAssert(Parent != null, "Assert Fails", "ConstrainCoordinates", 1943);
                PPLMain.DebugAssert((Parent is PPLPole || Parent is PPLCatalogFolder), "Assert Fails", "ConstrainCoordinates", 1944);
                PPLPole pPole = Parent as PPLPole;
                double height = GetValueDouble("CoordinateZ");
                double depth = pPole.SettingDepth;
                double cBottomHeight = pPole.TotalLength;
                bool pIsPoleExtension = (TypeString == "Pole Extension");
                // Example: setting depth 72 and height 60 move the arm up to 72; a normal arm
                // above TotalLength drops to it, while a pole extension's ceiling is TotalLength +
                // height/2 − 6.
                if (height < depth)
                {
                    ret = true;
                    SetValue("CoordinateZ", depth);
                }
                else if (pIsPoleExtension)
                {
                    double armHeight = HeightInInches;
                    double maxHeightPoleExtension = cBottomHeight + armHeight / 2.0 - 6.0;
                    if (height > maxHeightPoleExtension)
                    {
                        ret = true;
                        SetValue("CoordinateZ", maxHeightPoleExtension);
                    }
                }
                else if (height > cBottomHeight)
                {
                    ret = true;
                    SetValue("CoordinateZ", cBottomHeight);
                }

                // The loop body runs once and clamps tilt to ±π/4, the same range the schema's
                // slider allows.
                for(; ;)
                {
                    double tilt = GetValueDouble("Tilt");
                    if (tilt<-Math.PI/4.0)
                    {
                        tilt = -Math.PI/4.0;
                        SetValue("Tilt", tilt);
                        ret = true;
                    }
                    else if(tilt>Math.PI/4.0)
                    {
                        tilt = Math.PI/4.0;
                        SetValue("Tilt", tilt);
                        ret = true;
                    }

                    break;
                }   

                if (SnapToPole())
                    ret = true;

                return ret;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Computes the standoff bar's ends for rendering. The base sits CoordinateX − depth/2 − 1
        /// from the pole centre along A + π/2 at raw CoordinateZ, without the vertical offset; the
        /// tip lies length further out, raised by the tilt. Example: tilt 0 puts the tip level and
        /// length farther out; tilt π/4 puts it about 0.707 × length out and 0.707 × length up.
        /// </summary>
        public void StandoffCoordinates(out Point3D pBase, out Point3D pTip)
        {
            double myBearing = GetRealWorldCoordinateA() + Math.PI / 2.0;
            double length = GetValueDouble("LengthInInches");
            double depth = GetValueDouble("DepthInInches");
            double tilt = GetValueDouble("Tilt");
            double nrr = Math.Sin(myBearing);
            double ncr = Math.Cos(myBearing);
            double offPoleX = GetValueDouble("CoordinateX");
            offPoleX -= depth/2.0;
            offPoleX--; // hack to avoid docking inside the pole 
            double rrb = nrr * offPoleX;
            double rcb = -ncr * offPoleX;
            double ht = GetValueDouble("CoordinateZ");
            Point3D pb = new Point3D(rrb, ht, rcb);
            Point3D pt = new Point3D(rrb, ht, rcb);
            double dist = length;
            double theta = -tilt + Math.PI / 2.0;
            double sinTheta = Math.Sin(theta);
            double cosTheta = Math.Cos(theta);
            double he = sinTheta * dist;
            double ve = cosTheta * dist;
            pt.X += nrr * he;
            pt.Z += -ncr * he;
            pt.Y += ve;
            pBase = pb;
            pTip = pt;
        }

        /// <summary>
        /// Returns the lateral offset.
        /// </summary>
        public double LateralOffset
        {
            // Only Normal and Offset arms report a lateral offset; other types return 0 whatever
            // value is stored.
            get
            {
                string type = TypeString;
                if (type != "Normal" && type != "Offset")
                    return 0.0;
                return GetValueDouble("LateralOffset");
            }
        }

        #endregion // end Constrain Coordinates

        #region Mesh

        /// <summary>
        /// Adds this arm's 3D geometry, its brace bolts and then its children to pGroup, recording
        /// each model and material in DisplayedGeometries and DisplayedMaterials. A filtered-out
        /// arm returns at once without drawing its children.
        /// </summary>
        public override void AddMesh3D(Model3DGroup pGroup, double pPoleTiltDirection, double pPoleTiltAmountInRadians, double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth)
        {
            if (!FilterShow) return;
            int numArms = GetValueInt("Count");

            double length = LengthInInches;
            double depth = DepthInInches;
            double height = HeightInInches;
            // xc is the arm centre's signed distance for the mesh helpers, taken as −CoordinateX;
            // multi-pole arms use pole radius + depth/2 instead. The vertical offset raises the
            // arm and the horizontal offset moves xc further negative.
            double xc = -CoordinateX;
            double nrtc = CoordinateZ;
            double tilt = GetValueDouble("Tilt");

            double nra = GetRealWorldCoordinateA();
            double r = CurrentPoleRadius;
            if (Parent is PPLMultiPoleStructure)
                xc = r + depth / 2.0;
            double horizOff = GetValueDouble("HorizontalOffset");
            double vertOff = GetValueDouble("VerticalOffset");
            double latOff = LateralOffset;
            nrtc += vertOff;
            xc -= horizOff;

            string myType = TypeString;
            bool halfGull = myType == "Offset";
            bool poleEnd = myType == "Pole Extension";
            bool standOff = myType.StartsWith("Stand");

            PPLMeshHelper m = new PPLMeshHelper(pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);
            MeshGeometry3D mesh = null;
            GeometryModel3D current = null;
            // Simple rendering draws one stub cylinder along the arm angle starting 3 past the
            // pole surface, sized from the pole radius, then draws children and returns. Example:
            // radius 5 runs it from 8 to 76.75 out.
            if(SimpleRendering)
            {
                double rw_A = GetRealWorldCoordinateA();
                double rw_Z = GetRealWorldHeightFromButt();
                double r2 = r+3.0;
                Point3D simpleEnd = new Point3D(r2*Math.Sin(rw_A), rw_Z, -r2*Math.Cos(rw_A));
                r2 = r+3.0+r*13.75;
                Point3D simpleBase = new Point3D(r2*Math.Sin(rw_A), rw_Z, -r2*Math.Cos(rw_A));
                mesh = m.Cylinder(11, r*1.75, 1.0, simpleBase, simpleEnd, true, true);
                DiffuseMaterial simpleDm = new DiffuseMaterial(Brushes.AntiqueWhite);
                if(Highlighted)
                    current = new GeometryModel3D(mesh, GetHighlightMaterial());
                else
                    current = new GeometryModel3D(mesh, simpleDm);
                DisplayedGeometries.Add(current);
                DisplayedMaterials.Add(simpleDm);
                pGroup.Children.Add(current);
                // return early and skip the extra material properties for this arm
                foreach (PPLElement ce in Children)
                    ce.AddMesh3D(pGroup, pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);
                return;
            }
            DiffuseMaterial dm = null;
            // Colour precedence: red when over capacity and shown, beige for standoffs, then by
            // Material: silver for steel, gray for composite, brown for wood and anything else.
            if (cOverCapacity && (LoadAnalysisConstants.gCrossArmCapacitySignal || cOverCapacityFlag))
                dm = new DiffuseMaterial(Brushes.Red);
            else if(standOff)
                dm = new DiffuseMaterial(Brushes.Beige);
            else switch(GetValueAndConvertToString("Material"))
            {
                case "Steel":
                    dm = new DiffuseMaterial(Brushes.Silver);
                    break;
                case "Composite":
                    dm = new DiffuseMaterial(Brushes.Gray);
                    break;
                default:
                    PPLMain.DebugAssert(GetValueAndConvertToString("Material")=="Wood","unexpected type","AddMesh3D",2152);
                    dm = new DiffuseMaterial(Brushes.Brown);
                    break;
            }
            bool gullFace = false;
            bool gullHalfFace = false;
            double d2 = 1.75;
            // Standoffs draw one cylinder between StandoffCoordinates' tip and base and force
            // numArms to 1, so no second arm is drawn whatever Count says.
            if(standOff)
            {
                numArms = 1;
                Point3D pb;
                Point3D pt;
                StandoffCoordinates(out pb, out pt);
                mesh = m.Cylinder(7, depth, depth, pt, pb, true, true);
                if(Highlighted)
                    current = new GeometryModel3D(mesh, GetHighlightMaterial());
                else
                    current = new GeometryModel3D(mesh, dm);
                DisplayedGeometries.Add(current);
                DisplayedMaterials.Add(dm);
                pGroup.Children.Add(current);
            }
            else if(myType.EndsWith("Gull"))
            {
                // Gulls are drawn as curved pieces from the pole-side point at height nrtc to a
                // tip raised by the height plus the tilt rise, turned to A + π/2. A Full Gull
                // draws two halves of length/2 mirrored along the arm; a Half Gull draws one piece
                // of full length.
                gullFace = true;
                gullHalfFace = myType.StartsWith("Half");
                int divisor = 2;
                if(gullHalfFace)
                    divisor = 1;
                Point3D pb = new Point3D(xc, nrtc,0);
                Point3D pt = new Point3D(xc, nrtc + height + length / divisor * Math.Sin(tilt), length / divisor * -Math.Cos(tilt));
                PPLMeshHelper.PPLObjectRotation pr = new PPLMeshHelper.PPLObjectRotation(0.0, nra+Math.PI/2.0, 0.0, 0.0, 0.0, 0.0);
                mesh = m.GullArm(7, pr.ConvertCoordinate(pb), pr.ConvertCoordinate(pt), -height / 2.5, depth * d2, depth);
                if(Highlighted)
                    current = new GeometryModel3D(mesh, GetHighlightMaterial());
                else
                    current = new GeometryModel3D(mesh, dm);
                DisplayedGeometries.Add(current);
                DisplayedMaterials.Add(dm);
                pGroup.Children.Add(current);
                if(!gullHalfFace)
                {
                    pt = new Point3D(xc, nrtc + height - length / divisor * Math.Sin(tilt), -length / divisor * -Math.Cos(tilt));
                    mesh = m.GullArm(7, pr.ConvertCoordinate(pb), pr.ConvertCoordinate(pt), -height / 2.5, depth * d2, depth);
                    if(Highlighted)
                        current = new GeometryModel3D(mesh, GetHighlightMaterial());
                    else
                        current = new GeometryModel3D(mesh, dm);
                    DisplayedGeometries.Add(current);
                    DisplayedMaterials.Add(dm);
                    pGroup.Children.Add(current);
                }
            }
            else
            {
                // Normal, Offset and pole-extension arms are one box; halfGull here is true only
                // for the Offset type, and latOff passes the lateral offset.
                mesh = m.Box(length, depth, height, xc, nra, nrtc, tilt, 0.0, 0.0, true, true, halfGull, latOff);
                if(Highlighted)
                    current = new GeometryModel3D(mesh, GetHighlightMaterial());
                else
                    current = new GeometryModel3D(mesh, dm);
                DisplayedGeometries.Add(current);
                DisplayedMaterials.Add(dm);
                pGroup.Children.Add(current);
            }
            // A second arm mirrors the first across the pole. For a single-pole box the centre is
            // −(xc + 2·horizOff), i.e. CoordinateX − horizOff, so both arms shift the same way:
            // CoordinateX 6 with offset 2 puts them at −8 and 4. Gulls mirror at −xc.
            if(numArms==2)
            {
                if(gullFace)
                {
                    int divisor = 2;
                    if(gullHalfFace)
                        divisor = 1;
                    Point3D pb = new Point3D(-xc, nrtc,0);
                    Point3D pt = new Point3D(-xc, nrtc + height + length / divisor * Math.Sin(tilt), length / divisor * -Math.Cos(tilt));
                    PPLMeshHelper.PPLObjectRotation pr = new PPLMeshHelper.PPLObjectRotation(0.0, nra+Math.PI/2.0, 0.0, 0.0, 0.0, 0.0);
                    mesh = m.GullArm(7, pr.ConvertCoordinate(pb), pr.ConvertCoordinate(pt), -height / 2.5, depth * d2, depth);
                    if(Highlighted)
                        current = new GeometryModel3D(mesh, GetHighlightMaterial());
                    else
                        current = new GeometryModel3D(mesh, dm);
                    DisplayedGeometries.Add(current);
                    DisplayedMaterials.Add(dm);
                    pGroup.Children.Add(current);
                    if(!gullHalfFace)
                    {
                        pt = new Point3D(-xc, nrtc + height - length / divisor * Math.Sin(tilt), -length / divisor * -Math.Cos(tilt));
                        mesh = m.GullArm(7, pr.ConvertCoordinate(pb), pr.ConvertCoordinate(pt), -height / 2.5, depth * d2, depth);
                        if(Highlighted)
                            current = new GeometryModel3D(mesh, GetHighlightMaterial());
                        else
                            current = new GeometryModel3D(mesh, dm);
                        DisplayedGeometries.Add(current);
                        DisplayedMaterials.Add(dm);
                        pGroup.Children.Add(current);
                    }
                }
                else
                    mesh = m.Box(length, depth, height, -(xc + horizOff * 2.0), nra, nrtc, tilt, 0.0, 0.0, true, true, halfGull, latOff);
                if(Highlighted)
                    current = new GeometryModel3D(mesh, GetHighlightMaterial());
                else
                    current = new GeometryModel3D(mesh, dm);
                DisplayedGeometries.Add(current);
                DisplayedMaterials.Add(dm);
                pGroup.Children.Add(current);
            }

            // Brace bolts are drawn for plain box arms only, and for arm 1 only when BraceAll is
            // set. Single draws the bolt at +BraceOffset and Double adds one at −BraceOffset, with
            // legacy Yes and True read as Double.
            if(!(poleEnd || gullFace || standOff))
            {
                for (int arm = 0; arm < numArms; arm++)
                {
                    if (arm == 1 && !GetValueBoolean("BraceAll"))
                        continue;
                    string braced = GetValueAndConvertToString("Braced");
                    if (braced == "Yes")
                        braced = "Double";
                    if (braced == "True")
                        braced = "Double";
                    if (braced == "Single" || braced == "Double")
                    {
                        double braceOffset = GetValueDouble("BraceOffset");

                        Point3D boltpole = BraceBoltOnPole(arm);
                        Point3D boltarm = BraceBoltOnArm(arm, braceOffset);

                        // create bolt meshes
                        DiffuseMaterial dm0 = new DiffuseMaterial(Brushes.Gray);
                        mesh = m.Cylinder(4, 1.0, 1.0, boltarm, boltpole, true, true);
                        if (Highlighted)
                            current = new GeometryModel3D(mesh, GetHighlightMaterial());
                        else
                            current = new GeometryModel3D(mesh, dm0);
                        DisplayedGeometries.Add(current);
                        DisplayedMaterials.Add(dm0);
                        pGroup.Children.Add(current);
                    }
                    if (braced == "Double")
                    {
                        double braceOffset = GetValueDouble("BraceOffset");

                        Point3D boltpole = BraceBoltOnPole(arm);
                        Point3D boltarm = BraceBoltOnArm(arm, -braceOffset);

                        // create bolt meshes
                        DiffuseMaterial dm0 = new DiffuseMaterial(Brushes.Gray);
                        mesh = m.Cylinder(4, 1.0, 1.0, boltarm, boltpole, true, true);
                        if (Highlighted)
                            current = new GeometryModel3D(mesh, GetHighlightMaterial());
                        else
                            current = new GeometryModel3D(mesh, dm0);
                        DisplayedGeometries.Add(current);
                        DisplayedMaterials.Add(dm0);
                        pGroup.Children.Add(current);
                    }
                    }
            }
            // add any insulators
            foreach (PPLElement ce in Children)
                ce.AddMesh3D(pGroup, pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);
        }

        /// <summary>
        /// True unless some insulator has spans whose real-world angles differ from its first span
        /// by more than one degree (2π/360); an arm with no insulators or spans counts as dead-end.
        /// Angles are compared within each insulator, not across insulators.
        /// </summary>
        public bool IsDeadendArm()
        {
            foreach(PPLElement ce in Children)
            {
                double rootAngle = Double.NaN;
                if(ce is PPLInsulator)
                {
                    ce.SaveAbsoluteChildRotations();
                    foreach(PPLElement celem in ce.Children)
                    {
                        if(celem is PPLSpan)
                        {
                            if(Double.IsNaN(rootAngle))
                                rootAngle = celem.GetRealWorldCoordinateA();
                            else
                            {
                                if(PPLPole.AbsoluteAngleDifference(rootAngle, celem.GetRealWorldCoordinateA())>2.0*Math.PI/360.0)
                                    return false;
                            }
                        }
                    }
                }
            }
            return true;

        }
        // execute side effect of property change
        public void BisectSpanAngles()
        {
            // Turns the arm to suit its spans: span angles within 2° of one already seen are
            // merged, the distinct angles are averaged as unit vectors, and with two or more the
            // arm is set perpendicular to that mean. Insulators are then reset to rotation 0 with
            // their saved child rotations restored, and dead-end or suspension insulators bisect
            // their own spans.
            List<double> spans = new List<double>();
            int distinctSpans = 0;
            foreach(PPLElement ce in Children)
            {
                if(ce is PPLInsulator)
                {
                    ce.SaveAbsoluteChildRotations();
                    foreach(PPLElement celem in ce.Children)
                    {
                        if(celem is PPLSpan)
                        {
                            double a = celem.GetRealWorldCoordinateA();
                            bool found = false;
                            foreach(double d in spans)
                            {
                                // Angles are matched against stored representatives: spans at 10°,
                                // 11° and 13° keep 10° and 13°, since 11° is within 2° of 10° and
                                // 13° is not.
                                if(PPLPole.AbsoluteAngleDifference(a,d)<2.0*Math.PI/180.0) // less than two degrees apart
                                {
                                    found = true;
                                    break;
                                }
                            }
                            if(!found)
                            {
                                spans.Add(a);
                                ++distinctSpans;
                            }
                        }
                    }
                }
            }
            // crossarm has no connected spans
            if(distinctSpans==0)
                return;
            int count = 0;
            double sx = 0.0;
            double sy = 0.0;
            foreach(double d in spans)
            {
                sx += System.Math.Cos(d);
                sy += System.Math.Sin(d);
                ++count;
            }
            if(count>0)
            {
                // Example: spans at 0 and π/2 give a mean of π/4; subtracting π/2 gives −π/4,
                // normalised to 7π/4. A single span at π/3 sets the arm to π/3 unchanged.
                double newA = Math.Atan2(sy/count, sx/count);
                if(count>1)
                    newA -= Math.PI/2.0;
                while(newA<0)
                    newA += 2.0*Math.PI;
                while(newA>=2.0*Math.PI)
                    newA -= 2.0*Math.PI;
                CoordinateA = newA;
            }
            // SaveAbsoluteChildRotations ran before the arm turned, so restoring after zeroing
            // each insulator's rotation reapplies the saved child rotations under the new arm
            // angle.
            foreach(PPLElement ce in Children)
            {
                if(ce is PPLInsulator)
                {
                    ce.CoordinateA = 0.0;
                    ce.RestoreAbsoluteChildRotations();
                }
            }
            foreach(PPLElement ce in Children)
            {
                if(ce is PPLInsulator)
                {
                    if(ce.TypeString=="Deadend" || ce.TypeString=="Suspension")
                    {
                        (ce as PPLInsulator).BisectSpanAngles();
                    }
                }
            }
        }

        /// <summary>
        /// World position of a brace's arm bolt. theta is the arm angle less π/2, plus π for arm 1;
        /// the radius is pole radius + 1 adjusted by the horizontal offset; the offset runs along
        /// the arm with its sign flipped for arm 0 and changes height by sin(tilt) × offset.
        /// Example: A = π/2, radius 5, offset 24, no tilt or horizontal offset on arm 0 give (6,
        /// height, 24).
        /// </summary>
        public Point3D BraceBoltOnArm(int pArmIndex, double pOffset)
        {
            pOffset = -pOffset;
            double theta = GetRealWorldCoordinateA();
            theta -= Math.PI/2.0;
            if(pArmIndex!=0)
            {
                theta += Math.PI;
                pOffset = -pOffset;
            }

            double PR = CurrentPoleRadius + 1.0;
            double PT = GetRealWorldHeightFromButt();
            double tilt = GetValueDouble("Tilt");

            // apply arm offsets
            if(pArmIndex==0)
            {
                PT -= Math.Sin(tilt)*pOffset;
                PR += GetValueDouble("HorizontalOffset");
            }
            else
            {
                PT += Math.Sin(tilt)*pOffset;
                PR -= GetValueDouble("HorizontalOffset");
            }

            double PX = Math.Sin(theta)*pOffset+Math.Cos(theta)*PR;
            double PZ = Math.Sin(theta)*PR-Math.Cos(theta)*pOffset;
            return new Point3D(PX,PT,PZ);
        }

        /// <summary>
        /// World position of a brace's pole bolt: on a circle of pole radius + 1 at the arm angle
        /// (A + π for arm 1), BraceDrop below the arm's height from the butt. Example: A = 0,
        /// radius 5 and drop 24 give (0, height − 24, −6); arm 1 gives (≈0, height − 24, 6).
        /// </summary>
        public Point3D BraceBoltOnPole(int pArmIndex)
        {
            double PT = GetValueDouble("BraceDrop");
            double theta = GetRealWorldCoordinateA();
            if(pArmIndex != 0)
                theta += Math.PI;
            double PR = CurrentPoleRadius + 1.0;
            double PX = Math.Sin(theta)*PR;
            double PZ = -Math.Cos(theta)*PR;
            return new Point3D(PX, GetRealWorldHeightFromButt()-PT, PZ);
        }

        /// <summary>
        /// Places the inventory label just outside the arm along its angle, |xc − horizontal
        /// offset| + depth + 5 from the pole centre: CoordinateX 6, depth 3.5 and no offset give
        /// 14.5. Children add their own labels afterwards.
        /// </summary>
        public override void AddLabels3D(Model3DGroup pGroup, double pPoleTiltDirection, double pPoleTiltAmountInRadians, double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth)
        {
            if (!FilterShow) return;
            PPLMeshHelper m = new PPLMeshHelper(pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);
            double xc = -CoordinateX;
            double depth = DepthInInches;
            double nrtc = CoordinateZ;
            double horizOff = GetValueDouble("HorizontalOffset");
            double vertOff = GetValueDouble("VerticalOffset");
            nrtc += vertOff;
            double tempCoordOffX = (xc - horizOff);

            double nra = GetRealWorldCoordinateA();
            double PR = Math.Abs(tempCoordOffX) + Math.Abs(depth) + 5.0;
            Point3D p3w = new Point3D(PR * Math.Sin(nra), nrtc, PR * -Math.Cos(nra));
            double csa = Math.Sin(nra);
            double cca = Math.Cos(nra);
            pGroup.Children.Add(m.TextLabel(DisplayedName(DISPLAY_NAME_MODE.INVENTORY), Brushes.Yellow, true, 8.0,
                        p3w,
                        new Vector3D(cca, 0.0, csa), new Vector3D(0.0, 1.0, 0.0), 0.0));

            foreach (PPLElement ce in Children)
                ce.AddLabels3D(pGroup, pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);
        }

        #endregion

        #region Report

        /// <summary>
        /// Fills one report row for this arm from the pole's load results; a null argument fills
        /// nothing and returns false.
        /// </summary>
        public override bool FillElementInfo(ElementInfo pElementInfo, PoleLoadInfo pPoleLoadInfo)
        {
            if ((pElementInfo == null) || (pPoleLoadInfo == null))
                return false;

            SetAS7000info(pElementInfo);

            pElementInfo.Description = DescriptionString;
            pElementInfo.Type = GetSchemaKey();
            pElementInfo.SubType = TypeString;
            pElementInfo.Owner = GetValueString("Owner");

            // Heights are reported above ground by subtracting the pole's bury depth, and rotation
            // and incline are converted from radians to degrees.
            pElementInfo.AttachHeight = ReportingUnitsConversion.InchesAsFeetOrMeters(GetRealWorldHeightFromButt() - pPoleLoadInfo.cBuryDepthInInches);
            pElementInfo.Offset = ReportingUnitsConversion.InchesOrCentimeters(CoordinateX);
            double horizontalOffset = GetValueDouble("HorizontalOffset");
            pElementInfo.Offset += horizontalOffset;
            pElementInfo.GapToPole = horizontalOffset;
            pElementInfo.OffsetAngle = GetRealWorldCoordinateA() * 180.0 / Math.PI;
            pElementInfo.RotateAngle = GetRealWorldCoordinateA() * 180.0 / Math.PI;
            double tilt = GetValueDouble("Tilt");
            pElementInfo.InclineAngle = tilt * 180.0 / Math.PI;
            pElementInfo.UnitWeight = ReportingUnitsConversion.PoundsOrKilograms(GetValueDouble("Weight"));
            pElementInfo.UnitHeight = ReportingUnitsConversion.InchesOrCentimeters(HeightInInches);
            pElementInfo.UnitWidth = ReportingUnitsConversion.InchesOrCentimeters(DepthInInches);
            pElementInfo.UnitDiameter = 0.0;
            pElementInfo.UnitLength = ReportingUnitsConversion.InchesOrCentimeters(LengthInInches);
            pElementInfo.ShapeFactor = WindDragCoefficient_or_NESCShapeFactor();

            // get load angle for calcs
            double theta = pPoleLoadInfo.MaximumCapacityUtilization().cLoadAngle;

            // Dumping VerticalStress as psi, meaning vertical force overcomes stress supplied by bending in the kPa case
            // Anchor class does vertical stress in psi and bending stress in psi, but adds them in kPa,
            // might want to consider tweaking the code in Anchor to use proper names and check where reportUnits are used.
            List<ForceSummary> cl = pPoleLoadInfo.GetForceSummariesForElement(this);
            // Vertical stress and load are accumulated with +=, adding to whatever the row already
            // held.
            pElementInfo.VerticalStress += ReportingUnitsConversion.PsiOrKpa(pPoleLoadInfo.VerticalStressPsi(cl,0.0));
            pElementInfo.VerticalLoad += ReportingUnitsConversion.PoundsOrNewtons(pPoleLoadInfo.VerticalLoadLbs(cl));
            pElementInfo.BendingStress =
                ReportingUnitsConversion.PsiOrKpa(pPoleLoadInfo.ResolveToReportingAngle(pPoleLoadInfo.ComponentBendingStressPsiAtGL(this)));
            pElementInfo.TotalStress = pElementInfo.BendingStress + pElementInfo.VerticalStress;

            // should probably rework this to make a function on PPLElement returning a list for ForceListAtGL
            foreach (ForceSummary pFS in cl)
            {

                // Offset moments arrive resolved directly, while gravity, tension and wind forces
                // become moments through height in inches / 12: 100 lb at 360 in gives 3000 ft-lb.
                // All four add into MomentSumAtGL.
                double moment_offset = pPoleLoadInfo.ResolveToReportingAngle(pFS.cOffsetBendingLoadComponent);
                double moment_own_weight = pPoleLoadInfo.ResolveToReportingAngle(pFS.cGravityLoadComponent) * pFS.cHeightOfActualForceAboveGLinInches / 12;
                double moment_tension = pPoleLoadInfo.ResolveToReportingAngle(pFS.cTensionLoadComponent) * pFS.cHeightOfActualForceAboveGLinInches / 12;
                double moment_wind = pPoleLoadInfo.ResolveToReportingAngle(pFS.cWindLoadComponent) * pFS.cHeightOfActualForceAboveGLinInches / 12;
                pElementInfo.MomentFromLeaning += ReportingUnitsConversion.FootLbsOrNewtonMeters(moment_own_weight);
                pElementInfo.MomentFromOffset += ReportingUnitsConversion.FootLbsOrNewtonMeters(moment_offset);
                pElementInfo.MomentFromTension += ReportingUnitsConversion.FootLbsOrNewtonMeters(moment_tension);
                pElementInfo.MomentFromWind += ReportingUnitsConversion.FootLbsOrNewtonMeters(moment_wind);
                pElementInfo.MomentSumAtGL += ReportingUnitsConversion.FootLbsOrNewtonMeters(moment_tension+moment_offset+moment_own_weight+moment_wind);

                // Shear load is the whole summary resolved to the reporting angle, summed over
                // this arm's summaries.
                double shearLoad = pPoleLoadInfo.ResolveToReportingAngle(pFS);
                pElementInfo.ShearLoad += ReportingUnitsConversion.PoundsOrNewtons(shearLoad);

            }

            // Percentages divide the summed moment and total stress by the pole's
            // maximum-utilisation moment, allowable stress at ground and moment capacity at
            // ground, times 100.
            double maxMoment = ReportingUnitsConversion.FootLbsOrNewtonMeters(pPoleLoadInfo.MaximumCapacityUtilization().cMoment);
            pElementInfo.PercentAppliedMoment = 100.0 * (pElementInfo.MomentSumAtGL/maxMoment);
            double bendingStressPsiAtGL_allow = ReportingUnitsConversion.PsiOrKpa(pPoleLoadInfo.AllowableBendingStressPsiAtHeight(0.0));
            pElementInfo.PercentPoleStressCapacity = 100.0 * (pElementInfo.TotalStress/bendingStressPsiAtGL_allow);
            double momentCapacityAtGround = ReportingUnitsConversion.FootLbsOrNewtonMeters(pPoleLoadInfo.BendingMomentCapacityAtHeight(0));
            pElementInfo.PercentPoleMomentCapacity = 100.0 * (pElementInfo.MomentSumAtGL/momentCapacityAtGround);

            return true;
        }

        #endregion // Report

        /// <summary>
        /// When storing for save version 499 or lower, Braced is written as a boolean: the string
        /// is replaced by true unless it starts with N, the attribute type is switched to BOOLEAN
        /// for the base write, then value and type are restored, so Single and Double save as true
        /// and None as false. Other cases use the base serializer unchanged.
        /// </summary>
        public override void Serialize(PPLSerializer pSerializer)
        {
            if(PPLMain.gCurrentSaveVersion<=499 && pSerializer.Mode == PPLSerializer.SERIALIZE_MODE.STORING)
            {
                string attrName = "Braced";
                PPLGridModel.Attribute attr = Object.GetAttrByName(attrName);
                if(attr!=null)
                {
                    object value2 = Data[attrName];
                    PPLMain.DebugAssert(value2 is string,"Assert Fails","Serialize",2667);
                    Data.Remove(attrName);
                    bool value3 = !value2.ToString().Trim().ToUpper().StartsWith("N");
                    Data.Add(attrName, value3);
                    PPLGridModel.Attribute.ATTR_TYPE savedType = attr.cAttrType;
                    attr.cAttrType = PPLGridModel.Attribute.ATTR_TYPE.BOOLEAN;
                    base.Serialize(pSerializer);
                    attr.cAttrType = savedType;
                    Data.Remove(attrName);
                    Data.Add(attrName, value2);
                }
            }
            else
                base.Serialize(pSerializer);
        }

        /// <summary>
        /// Decides how an attribute is shown; checks run in order and the first match wins: drag
        /// coefficient, multi-pole hiding of brace, Type and rotation (or Offset on single poles),
        /// brace fields for brace-less types or a horizontal offset over 0.1, then per-attribute
        /// rules. null means normal display.
        /// </summary>
        public override PPLElement.AttributeDisplayModification ModifyAttributeDisplay(PPLGridModel.Attribute pAttribute)
        {
            if(WindDragCoefficientAttrMod(pAttribute)!=null)
                return WindDragCoefficientAttrMod(pAttribute);
            if(Parent is PPLMultiPoleStructure)
            {
                if(pAttribute.cAttrName.StartsWith("Brace") || pAttribute.cAttrName == "Type" || pAttribute.cAttrName == "CoordinateA")
                    return AttrModNA(null);
            }
            else
            {
                if(pAttribute.cAttrName=="Offset")
                    return AttrModNA(null);
            }
            if(pAttribute.cAttrName.StartsWith("Brace"))
            {
                string type = GetValueString("Type");
                if(type == "Pole Extension" || type.EndsWith("Gull") || type.StartsWith("Stand") )
                    return AttrModNA(null);
                else if(Math.Abs(GetValueDouble("HorizontalOffset"))>0.1)
                    return AttrModNA(null);
            }
            if(pAttribute.cAttrName == "Species")
            {
                if(GetValueAndConvertToString("Material")!="Wood")
                    return AttrModNA(null);
            }
            else if(pAttribute.cAttrName.StartsWith("Allowable"))
            {
                if (GetValueString("Analysis Mode") == "Automatic")
                    return AttrModNA(null);
                // Allowable load values at or below zero show as Unset; in Automatic mode every
                // Allowable attribute is marked not applicable first.
                if (pAttribute.cAttrName.Contains("Load") && GetValueDouble(pAttribute.cAttrName) <= 0.0)
                    return new PPLElement.AttributeDisplayModification { cDisplayedValue = "Unset" };
            }
            else if(pAttribute.cAttrName=="LateralOffset")
            {
                string type = TypeString;
                if(type!="Normal" && type!="Offset")
                    return AttrModNA(null);
            }
            else if(pAttribute.cAttrName=="StrengthFactor")
            {
                if(!GetValueBoolean("OverrideStrength"))
                    return AttrModNA(null);
            }
            else if (pAttribute.cAttrName == "BraceOffset" || pAttribute.cAttrName == "BraceDrop")
            {
                // IsBraced may rewrite Braced while this display check runs.
                if (!IsBraced())
                    return AttrModNA(null);
            }
            else if (pAttribute.cAttrName == "Count" || pAttribute.cAttrName == "HeightInInches")
            {
                if (GetValueString("Type").StartsWith("Stand"))
                    return AttrModNA(null);
            }

            // In substitute mode, attributes not flagged for substitution are read-only.
            if(cSubstituteMode && !pAttribute.IncludeWhenSubstituting)
                return AttrModRO();
            else
                return null;
        }
        /// <summary>
        /// Height from the butt includes the vertical offset once its magnitude exceeds 0.01;
        /// smaller offsets are ignored.
        /// </summary>
        public override double GetRealWorldHeightFromButt()
        {
            double retVal = CoordinateZ;
            double vertOff = GetValueDouble("VerticalOffset");
            if(Math.Abs(vertOff)>0.01)
                retVal += vertOff;
            return retVal;
        }
        /// <summary>
        /// Builds the name from type, length in feet or metres, then depth × height in inches or
        /// centimetres, each rounded to 0.1; offsets beyond 0.01 are appended as Hoff= and Voff=
        /// with one decimal in stored units.
        /// </summary>
        public override string SynthDisplayedName(DISPLAY_NAME_MODE pMode)
        {
            string retVal = TypeString + " " +
                Math.Round(ReportingUnitsConversion.InchesAsFeetOrMeters(LengthInInches), 1).ToString() + LabelFtOrM + "  " +
                Math.Round(ReportingUnitsConversion.InchesOrCentimeters(DepthInInches), 1).ToString() + LabelInOrCm + " x " +
                Math.Round(ReportingUnitsConversion.InchesOrCentimeters(HeightInInches), 1).ToString() + LabelInOrCm;
            double horizOff = GetValueDouble("HorizontalOffset");
            double vertOff = GetValueDouble("VerticalOffset");
            if(Math.Abs(horizOff)>0.01)
                retVal += " Hoff=" + horizOff.ToString("0.0");
            if(Math.Abs(vertOff)>0.01)
                retVal += " Voff=" + vertOff.ToString("0.0");
            return retVal;
        }

        /// <summary>
        /// True only for Superposition in Analysis Method while Analysis Mode is Manual, in step
        /// with EditComplete, which picks Interaction for manual mode.
        /// </summary>
        public override bool FilterEnumValue(PPLGridModel.Attribute pAttribute, string pValue)
        {
            if(pAttribute.cAttrName=="Analysis Method" && pValue == "Superposition" && GetValueString("Analysis Mode") == "Manual")
                return true;
            return false;
        }
        /// <summary>
        /// Mirrors the hiding rules at the top of ModifyAttributeDisplay: multi-pole arms hide
        /// brace, Type and rotation fields, and others hide Offset.
        /// </summary>
        public override bool HideGridAttribute(string pAttrName)
        {
            if(Parent is PPLMultiPoleStructure)
                return pAttrName.StartsWith("Brace") || pAttrName == "Type" || pAttrName == "CoordinateA";
            return pAttrName == "Offset";
        }
        /// <summary>
        /// Changing Analysis Mode resets Analysis Method (Automatic gives Superposition, anything
        /// else Interaction) and refreshes all grids; the method always returns false.
        /// </summary>
        public override bool EditComplete(PPLGridModel.Attribute pAttributeEdited, PPLMain pPPLMain)
        {
            string key1 = "Analysis Mode";
            if(pAttributeEdited.cAttrName == key1)
            {
                string key0 = "Analysis Method";
                if(GetValueString(key1) == "Automatic")
                    SetValue(key0, "Superposition");
                else
                    SetValue(key0, "Interaction");
                pPPLMain.cDEP.UpdateAllGrids();
            }
            return false;
        }

        #region Material Property Manipulation
        /// <summary>
        /// True when any child is a PPLMaterial; ConstrainCoordinates uses this to reset the
        /// material names.
        /// </summary>
        private bool HasMaterials()
        {
            foreach(PPLElement ce in Children)
            {
                if(ce is PPLMaterial)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Returns the first child material whose Name equals ArmMaterial, or null, in which case
        /// BuildMaterial falls back to the computed rectangular section.
        /// </summary>
        private PPLMaterial ArmMaterial()
        {
            string matName = GetValueString("ArmMaterial");
            foreach(PPLElement ce in Children)
            {
                if(ce is PPLMaterial)
                {
                    PPLMaterial cem = ce as PPLMaterial;
                    if(cem.Name==matName)
                        return cem;
                }
            }
            return null;
        }
        /// <summary>
        /// Same lookup for BraceMaterial; null makes braces reuse the arm material.
        /// </summary>
        private PPLMaterial BraceMaterial()
        {
            string matName = GetValueString("BraceMaterial");
            foreach(PPLElement ce in Children)
            {
                if(ce is PPLMaterial)
                {
                    PPLMaterial cem = ce as PPLMaterial;
                    if(cem.Name==matName)
                        return cem;
                }
            }
            return null;
        }

        #endregion

        /// <summary>
        /// Defines the crossarm's attributes, defaults, units and groups and registers them under
        /// SchemaKey; lengths are stored in inches, angles in radians and stresses in psi, with
        /// display conversions set per attribute.
        /// </summary>
        public static void BuildSchema(PPLGridModel pModel)
        {
            // This is so that we do the same thing for diagram and the grids
            double cDefaultHeight = 96;
            double cDefaultWidth = 4.5;
            double cDefaultDepth = 3.5;

            // This number is based purely on aesthetics.  It provides the default height for any cross arm that is
            // added to a pole.
            double nesc_min_pole_height_hack = 462; // this is the slider limit for the height

            PPLGridModel.Object newObject = new PPLGridModel.Object();
            PPLGridModel.Attribute a = null;

            // define the display name for the child node in the tree view
            newObject.cObjectName = SchemaKey;

            newObject.cLabelColor = System.Drawing.Color.Salmon;

            a = newObject.AddAttrDef("CoordinateX", "Distance from the center of the pole to the center of the crossarm",
                                     PPLGridModel.Attribute.ATTR_TYPE.TRACKERX, 10);
            a.cDefaultValue = "0";
            a.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.NATIVE;
            a.DisplayedName = "Pole Offset (in)";
            a.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;
            a.cFormat = "0.00";
            a.cVisible = false;

            a = newObject.AddAttrDef("Description", "Description of crossarm", PPLGridModel.Attribute.ATTR_TYPE.STRING, 10);
            a.cDefaultValue = "Crossarm";
            a.DisplayedName = "Description";
            a = newObject.AddAttrDef("Owner", "Owner", PPLGridModel.Attribute.ATTR_TYPE.STRING, 10);
            a.cExtensibleEnumSet = "Owners";
            a.cDefaultValue = "<Undefined>";
            // Default install height is 462 in, stored from the butt and shown above ground.
            a = newObject.AddAttrDef("CoordinateZ", "Distance from the butt of the parent pole to the center of the crossarm",
                                     PPLGridModel.Attribute.ATTR_TYPE.TRACKERZ, 10);
            a.cPhotoMeasureTaskType = PPLGridModel.Attribute.PHOTO_MEASURE_TASK_TYPE.HEIGHT_ABOVE_GROUND;
            a.cDefaultValue = nesc_min_pole_height_hack.ToString();
            a.cDisplayUnits =
                PPLGridModel.Attribute.DISPLAY_UNITS.
                    store_as_HEIGHT_from_BUTT_in_INCHES_display_as_HEIGHT_from_GL_in_FEET_or_METERS;
            a.DisplayedName = "Install Height (ft)";
            a.cTrackingRate = 0.25;
            a.cFormat = "0.00";
            a = newObject.AddAttrDef("CoordinateA", "The rotation angle around the center of the pole",
                                     PPLGridModel.Attribute.ATTR_TYPE.TRACKERA, 10);
            a.cDefaultValue = "0";
            a.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_RADIANS_display_as_DEGREES;
            a.DisplayedName = "Rotation (°)";
            a.cFormat = "0";
            a.cPhotoMeasureTaskType = PPLGridModel.Attribute.PHOTO_MEASURE_TASK_TYPE.ANGLE;
            a.cPhotoMeasureUnits = PPLGridModel.Attribute.PHOTO_MEASURE_UNITS.UNITS_DEGREES;
            a.cTrackingRate = 1.0;
            // Type drives much of the code: Half Gull and Standoff are handled as Offset for the
            // model's ends, Pole Extension runs vertically, and names ending in Gull or starting
            // with Stand change wind height and rendering.
            a = newObject.AddAttrDef("Type", "Crossarm type (centered or offset)", PPLGridModel.Attribute.ATTR_TYPE.ENUMERATED, 10);
            a.AddEnumValue("Normal");
            a.AddEnumValue("Offset");
            a.AddEnumValue("Pole Extension");
            a.AddEnumValue("Full Gull");
            a.AddEnumValue("Half Gull");
            a.AddEnumValue("Standoff");
            a.cDefaultValue = "Normal";
            a.DisplayedName = "Install Type";
            // The tracker limits Count to 1 or 2; the code treats anything above 1 as two arms.
            a = newObject.AddAttrDef("Count", "Crossarm count (1 or 2)", PPLGridModel.Attribute.ATTR_TYPE.PLUSMINUS, 10);
            a.cTrackerRangeMin = 1;
            a.cTrackerRangeMax = 2;
            a.cDefaultValue = "1";
            a.DisplayedName = "Arm Count";
            a.IsCoreAttribute = false;

            string attr_group_Brace = "Brace";
            // Only Double, Single and None are listed; legacy True and Yes are read as Double by
            // IsBraced, BuildFiniteElementModel and AddMesh3D.
            a = newObject.AddAttrDef("Braced", "Indicates if the crossarm is braced", PPLGridModel.Attribute.ATTR_TYPE.ENUMERATED, 10);
            a.AddEnumValue("Double");
            a.AddEnumValue("Single");
            a.AddEnumValue("None");
            a.cDefaultValue = "None";
            a.DisplayedName = "Brace Config.";
            a.cGroup = attr_group_Brace;
            a.IsCoreAttribute = false;

            a = newObject.AddAttrDef("BraceAll", "Brace all arms", PPLGridModel.Attribute.ATTR_TYPE.BOOLEAN, 10);
            a.cDefaultValue = "Yes";
            a.DisplayedName = "Brace All Arms";
            a.cGroup = attr_group_Brace;
            a.IsCoreAttribute = false;

            // BraceOffset and BraceDrop both default to 24 in and range over ±300.
            a = newObject.AddAttrDef("BraceOffset", "Horizontal distance to brace point", PPLGridModel.Attribute.ATTR_TYPE.TRACKERX, 10);
            a.cTrackerRangeMax = 300.0;
            a.cTrackerRangeMin = -300.0;
            a.DisplayedName = "Brace Horiz Offset (in)";
            a.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;
            a.cPhotoMeasureTaskType = PPLGridModel.Attribute.PHOTO_MEASURE_TASK_TYPE.ARBITRARY_LENGTH;
            a.cDefaultValue = "24.0";
            a.cTrackingRate = 0.25;
            a.cGroup = attr_group_Brace;
            a.IsCoreAttribute = false;

            a = newObject.AddAttrDef("BraceDrop", "Vertical distance to brace point", PPLGridModel.Attribute.ATTR_TYPE.TRACKERZ, 10);
            a.cTrackerRangeMax = 300.0;
            a.cTrackerRangeMin = -300.0;
            a.DisplayedName = "Brace Vert Offset (in)";
            a.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;
            a.cPhotoMeasureTaskType = PPLGridModel.Attribute.PHOTO_MEASURE_TASK_TYPE.ARBITRARY_LENGTH;
            a.cDefaultValue = "24.0";
            a.cTrackingRate = -0.25;
            a.cGroup = attr_group_Brace;
            a.IsCoreAttribute = false;

            string attr_group_Dimensions = "Dimensions";
            a = newObject.AddAttrDef("LengthInInches", "The length from the crossarm from tip to tip", PPLGridModel.Attribute.ATTR_TYPE.FLOAT,
                                     10);
            // Length takes the 96 in value held in cDefaultHeight, height takes 4.5 and depth 3.5.
            a.cDefaultValue = cDefaultHeight.ToString();
            a.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_FEET_or_METERS;
            a.DisplayedName = "Arm Length (ft)";
            a.cUnsigned = true;
            a.cFormat = "0.00";
            a.cPhotoMeasureTaskType = PPLGridModel.Attribute.PHOTO_MEASURE_TASK_TYPE.ARBITRARY_LENGTH;
            a.cPhotoMeasureUnits = PPLGridModel.Attribute.PHOTO_MEASURE_UNITS.UNITS_FEET_AND_INCHES;
            a.cGroup = attr_group_Dimensions;
            a = newObject.AddAttrDef("HeightInInches", "The distance from the top of the crossarm to the bottom",
                                     PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            a.cDefaultValue = cDefaultWidth.ToString();
            a.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;
            a.DisplayedName = "Arm Height (in)";
            a.cUnsigned = true;
            a.cFormat = "0.00";
            a.cGroup = attr_group_Dimensions;
            a = newObject.AddAttrDef("DepthInInches",
                                     "The distance (depth) from the face of the crossarm to the surface of the pole in inches",
                                     PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            a.cDefaultValue = cDefaultDepth.ToString();
            a.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;
            a.DisplayedName = "Arm Depth (in)";
            a.cUnsigned = true;
            a.cFormat = "0.00";
            a.cGroup = attr_group_Dimensions;

            string attr_group_Physical = "Physical";
            // The ±π/4 tilt range matches the clamp in ConstrainCoordinates.
            a = newObject.AddAttrDef("Tilt", "The crossarm tilt in radians.", PPLGridModel.Attribute.ATTR_TYPE.TRACKERA, 10);
            a.cDefaultValue = "0.0";
            a.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_RADIANS_display_as_DEGREES_SIGNED;
            a.DisplayedName = "Arm Tilt";
            a.cFormat = "0.0";
            a.cTrackerRangeMin = -Math.PI / 4.0;
            a.cTrackerRangeMax = Math.PI / 4.0;
            a.cTrackingRate = Math.PI / 15.0;
            a.cGroup = attr_group_Physical;
            a.IsCoreAttribute = false;
            a = newObject.AddAttrDef("VerticalOffset", "Vertical Offset", PPLGridModel.Attribute.ATTR_TYPE.TRACKERZ, 50);
            a.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;
            a.DisplayedName = "Vertical Offset (in)";
            a.cTrackerRangeMax = 300.0;
            a.cTrackerRangeMin = -300.0;
            a.cDefaultValue = "0.0";
            a.cGroup = attr_group_Physical;
            a.IsCoreAttribute = false;
            a = newObject.AddAttrDef("HorizontalOffset", "Horizontal Offset", PPLGridModel.Attribute.ATTR_TYPE.TRACKERX, 50);
            a.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;
            a.cTrackerRangeMax = 300.0;
            a.cTrackerRangeMin = -300.0;
            a.DisplayedName = "Horizontal Offset (in)";
            a.cDefaultValue = "0.0";
            a.cGroup = attr_group_Physical;
            a.IsCoreAttribute = false;
            a = newObject.AddAttrDef("LateralOffset", "Lateral Offset", PPLGridModel.Attribute.ATTR_TYPE.TRACKERX, 50);
            a.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;
            a.cTrackerRangeMax = 600.0;
            a.cTrackerRangeMin = -600.0;
            a.DisplayedName = "Lateral Offset (in)";
            a.cDefaultValue = "0.0";
            a.cGroup = attr_group_Physical;
            a.IsCoreAttribute = false;
            // Weight is per arm; ElementWeightInLbs multiplies it by Count.
            a = newObject.AddAttrDef("Weight", "Crossarm weight in pounds", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            a.cDefaultValue = "50";
            a.DisplayedName = "Arm Weight (lbs)";
            a.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_POUNDS_display_as_POUNDS_or_KILOGRAMS;
            a.cGroup = attr_group_Physical;
            a = newObject.AddAttrDef("Modulus of Rupture", "Modulus of rupture", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 50);
            a.cDefaultValue = "8000";
            a.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_PSI_display_as_PSI_or_KILOPASCAL;
            a.DisplayedName = "Modulus of Rupture (psi)";
            a.cFormat = "0.0";
            a.cGroup = attr_group_Physical;
            a = newObject.AddAttrDef("Modulus of Elasticity", "Modulus of elasticty for the crossarm",
                                     PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 50);
            a.cDefaultValue = "1600000";
            a.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_PSI_display_as_PSI_or_KILOPASCAL;
            a.DisplayedName = "Modulus of Elasticity (psi)";
            a.cFormat = "0.00###E+0";
            a.cGroup = attr_group_Physical;
            a = newObject.AddAttrDef("PoissonsRatio", "Poisson's Ratio", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            a.DisplayedName = "Poisson's Ratio";
            a.cDefaultValue = "0.3";
            a.cFormat = "0.0####";
            a.cUnsigned = true;
            a.cGroup = attr_group_Physical;
            a = newObject.AddAttrDef("WindDragCoef", "Wind Drag Coefficient", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 50);
            a.cDefaultValue = "0";
            a.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.NATIVE;
            a.DisplayedName = "Wind Drag Coef.";
            a.cUnsigned = true;
            a.cFormat = "0.0###";
            a.cGroup = attr_group_Physical;
            a = newObject.AddAttrDef("ThermalCoefficient", "ThermalCoefficient", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            a.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_THERMAL_COEFFICIENT;
            a.cDefaultValue = "0.0000027";
            a.cFormat = "0.00###E+0";
            a.DisplayedName = "Thermal Coef ((in/in)/°f)";
            a.cUnsigned = true;
            a.cGroup = attr_group_Physical;

            string attr_group_Analysis = "Analysis";
            // Automatic mode pairs with the default Superposition method, and EditComplete keeps
            // the two in step.
            a = newObject.AddAttrDef("Analysis Mode", "Analysis Mode", PPLGridModel.Attribute.ATTR_TYPE.ENUMERATED, 50);
            a.DisplayedName = "Capacity Method";
            a.AddEnumValue("Automatic");
            a.AddEnumValue("Manual");
            a.cDefaultValue = ("Automatic");
            a.cGroup = attr_group_Analysis;
            a = newObject.AddAttrDef("AllowableMomentVertical", "AllowableMomentVertical", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 50);
            a.cUnsigned = true;
            a.cDefaultValue = "500";
            a.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_FTLBS_display_as_FTLBS_or_NEWTONMETERS;
            a.DisplayedName = "Max Moment Vert (ft-lb)";
            a.cFormat = "0.0";
            a.cGroup = attr_group_Analysis;
            a = newObject.AddAttrDef("AllowableMomentLongitudinal", "AllowableMomentLongitudinal", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 50);
            a.cUnsigned = true;
            a.cDefaultValue = "500";
            a.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_FTLBS_display_as_FTLBS_or_NEWTONMETERS;
            a.DisplayedName = "Max Moment Long (ft-lb)";
            a.cFormat = "0.0";
            a.cGroup = attr_group_Analysis;
            a = newObject.AddAttrDef("AllowableLoadTransverse", "AllowableLoadTransverse", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 50);
            a.cDefaultValue = "0";
            a.cUnsigned = true;
            a.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_POUNDS_display_as_POUNDS_or_NEWTONS;
            a.DisplayedName = "Max Load Shear (lbs)";
            a.cFormat = "0.0";
            a.cGroup = attr_group_Analysis;
            a = newObject.AddAttrDef("AllowableLoadLongitudinal", "AllowableLoadLongitudinal", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 50);
            a.cDefaultValue = "0";
            a.cUnsigned = true;
            a.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_POUNDS_display_as_POUNDS_or_NEWTONS;
            a.DisplayedName = "Max Load Tension (lbs)";
            a.cFormat = "0.0";
            a.cGroup = attr_group_Analysis;
            a = newObject.AddAttrDef("OverrideStrength","Override Nominal Strength Factor",PPLGridModel.Attribute.ATTR_TYPE.BOOLEAN,50);
            a.DisplayedName = "Override Strength Factor";
            a.cDefaultValue = "No";
            a.cGroup = attr_group_Analysis;
            // The strength factor, default 0.5, is shown as not applicable unless OverrideStrength
            // is set.
            a = newObject.AddAttrDef("StrengthFactor","Crosarm Strength Factor value",PPLGridModel.Attribute.ATTR_TYPE.FLOAT,50);
            a.DisplayedName = "Strength Factor";
            a.cUnsigned = true;
            a.cDefaultValue = "0.50";
            a.cFormat = "0.00##";
            a.cGroup = attr_group_Analysis;
            a = newObject.AddAttrDef("Analysis Method","Analysis Method",PPLGridModel.Attribute.ATTR_TYPE.ENUMERATED,50);
            a.AddEnumValue("Superposition");
            a.AddEnumValue("Interaction");
            a.AddEnumValue("Worst Axis");
            a.cDefaultValue="Superposition";
            a.cGroup = attr_group_Analysis;

            string attr_group_MultiPole = "Multi Pole";
            // Multi-pole Offset is stored in inches and read as the shift along the arm in
            // BuildFiniteElementModel; it is hidden when multi-pole structures are not allowed.
            a = newObject.AddAttrDef("Offset", "Multi Pole offset in feet", PPLGridModel.Attribute.ATTR_TYPE.TRACKERX, 10);
            a.cTrackerRangeMin = -800;
            a.cTrackerRangeMax = 800;
            a.cTrackingRate = 0.25;
            a.DisplayedName = "Offset (ft)";
            a.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_FEET_or_METERS;
            a.cFormat = "0.00";
            a.IncludeWhenSubstituting = false;
            a.cGroup = attr_group_MultiPole;
            if(!PPLMain.gAllowMultiPoleStructures)
                a.cVisible = false;

            string attr_group_Material = "Material";
            a = newObject.AddAttrDef("Material", "Material", PPLGridModel.Attribute.ATTR_TYPE.ENUMERATED, 10);
            a.AddEnumValue("Wood");
            a.AddEnumValue("Steel");
            a.AddEnumValue("Composite");
            a.AddEnumValue("Other");
            a.cDefaultValue = "Wood";
            a.DisplayedName = "Material";
            a.cGroup = attr_group_Material;
            a = newObject.AddAttrDef("Species", "Wood species of the crossarm", PPLGridModel.Attribute.ATTR_TYPE.STRING, 10);
            a.cDefaultValue = "Southern Pine";
            a.DisplayedName = "Species";
            a.cGroup = attr_group_Material;
            // Material-name attributes pick a child PPLMaterial by name; <Default> is what
            // ConstrainCoordinates resets them to when no material children exist.
            a = newObject.AddAttrDef("ArmMaterial", "Arm Material", PPLGridModel.Attribute.ATTR_TYPE.CHILD_MATERIAL_NAME, 10);
            a.DisplayedName = "Arm Material Props";
            a.cDefaultValue = "<Default>";
            a.cGroup = attr_group_Material;
            a = newObject.AddAttrDef("BraceMaterial", "Brace Material", PPLGridModel.Attribute.ATTR_TYPE.CHILD_MATERIAL_NAME, 10);
            a.DisplayedName = "Brace Material Props";
            a.cDefaultValue = "<Default>";
            a.cGroup = attr_group_Material;
            pModel.cObjects.Add(SchemaKey, newObject);
        }
    }
}
