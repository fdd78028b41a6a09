/*
 * Builds one finite element model for a structure made of several leg poles, crossarms and lattice
 * sections, and supplies its schema, sizes and 3D drawing. BuildFiniteElementModel first checks
 * each lattice section's beams, nodes and materials. It then builds each leg into the shared
 * model, using crossarm heights as split points, and shifts each leg's new nodes by the leg
 * offset. Next it builds each crossarm and bridges the leg nodes to the crossarm's line points.
 * Last, it snaps junctions and adds the lattice nodes, materials and beams. Heights come from the
 * child legs, capacity queries throw, and drawing is passed to the children with angles derived
 * from the structure's LineOfLead.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Media.Media3D;
using System.Windows.Forms;
using PriteNex;
using System.Linq;

namespace LanlaNex
{
    /// <summary>
    /// Composite pole element whose children are legs and parts. It answers size queries from its
    /// legs and refuses capacity or material queries meant for one leg.
    /// </summary>
    public class PPLMultiPoleStructure : PPLPole
    {
        /// <summary>
        /// Looks up this structure's object in the grid model's schema and is written into each
        /// attribute's cClassName when the schema is built.
        /// </summary>
        public static string SchemaKey = "MultiPoleStructure";

        /*****************************/
        public override bool BuildFiniteElementModel(PriteNex.FiniteElementBase pFEM, ref PPLEnvironment pEnvironment, ref LoadAnalysisConstants pLAC, StringCollection cErrors, bool pIncludeLoads, List<double> pAdditionalSplitPoints = null)
        {
            // One rotator built from the structure's LineOfLead serves every step below, for
            // moving leg nodes, placing crossarm reference points and placing lattice nodes.
            RotationHelper pRotator = new RotationHelper(GetValueDouble("LineOfLead"));

            // Holds section names seen so far. A repeated name adds an error, but that section is
            // still processed. Because cErrors is checked first, a name repeated on several
            // sections with the same inventory name gives one message.
            HashSet<String> lSectionNames = new HashSet<String>();
            foreach (PPLElement lChild in Children)
            {
                if (lChild is PPLLatticeSection)
                {
                    PPLLatticeSection lLatticeSection = (lChild as PPLLatticeSection);
                    String lSectionID = "section \"" + lLatticeSection.SynthDisplayedName(DISPLAY_NAME_MODE.INVENTORY) + "\"";

                    String lSectionName = lLatticeSection.GetValueString("Name");
                    if (lSectionNames.Contains(lSectionName))
                    {
                        String lError = "Duplicate section name \"" + lSectionName + "\" " + lSectionID;
                        if (!cErrors.Contains(lError))
                        {
                            cErrors.Add(lError);
                        }
                    }
                    else
                    {
                        lSectionNames.Add(lSectionName);
                    }

                    // Runs before the beams are gathered and resolved below.
                    lLatticeSection.BuildMaterialsAndNodes(lLatticeSection);

                    // End to end match lists of beams, materials, and nodes and determine validity.
                    List<PPLBeam> lBeams = new List<PPLBeam>();
                    PPLLatticeGroup.NodeBeamMaterialHelper.GetBeams(lLatticeSection, ref lBeams);

                    foreach (PPLBeam lBeam in lBeams)
                    {
                        // Each beam caches its resolved nodes and material. A failed lookup
                        // records an error on the section, and the loop goes on to the next check.
                        String lName1 = lBeam.GetValueString("Node1");
                        lBeam.cNodeCached1 = lBeam.GetNode(lName1);
                        if (lBeam.cNodeCached1 == null)
                        {
                            lLatticeSection.AddError("Unable to locate node \"" + lName1 + "\" in " + lSectionID);
                        }

                        String lName2 = lBeam.GetValueString("Node2");
                        lBeam.cNodeCached2 = lBeam.GetNode(lName2);
                        if (lBeam.cNodeCached2 == null)
                        {
                            lLatticeSection.AddError("Unable to locate node \"" + lName2 + "\" in " + lSectionID);
                        }

                        PPLMain.DebugAssert(lBeam.cNodeCached1 != lBeam.cNodeCached2);
                        // If both node names fail to resolve, both cached nodes are null and so
                        // equal. That beam then gets a same-node error as well as two missing-node
                        // errors. The message always quotes Node2's name.
                        if (lBeam.cNodeCached1 == lBeam.cNodeCached2)
                        {
                            lLatticeSection.AddError("Beam starts and ends on same node \"" + lName2 + "\" in " + lSectionID);
                        }

                        String lMaterial = lBeam.GetValueString("Material");
                        lBeam.cMaterialCached = lBeam.GetMaterial(lMaterial);
                        if (lBeam.cMaterialCached == null)
                        {
                            lLatticeSection.AddError("Unable to locate material \"" + lMaterial + "\" in " + lSectionID);
                        }
                    }

                    // Section errors are copied under a heading with indented lines, but the build
                    // carries on.
                    if (lLatticeSection.Errors.Count > 0)
                    {
                        cErrors.Add("Error(s) processing materials, beams, and nodes for " + lSectionID);
                        foreach (String err in lLatticeSection.Errors)
                        {
                            cErrors.Add("   " + err);
                        }
                    }
                }
            }

            // Nodes are gathered from the whole structure, not from one section. They feed the
            // crossarm reference points in step 3 and the lattice FEM nodes in step 4.
            List<PPLNode> lAllNodes = new List<PPLNode>();
            PPLLatticeGroup.NodeBeamMaterialHelper.GetNodes(this, ref lAllNodes);

            //step 1- gather all crossarm heights
            List<double> lCrossarmHeightsGL = new List<double>();
            foreach (PPLElement lChild in Children)
            {
                // Heights are collected only when an environment and load constants are given.
                // With either missing, the legs get no crossarm split points, and step 3 builds no
                // crossarms.
                if (lChild is PPLCrossArm && pEnvironment != null && pLAC != null)
                {
                    double lHeight = (lChild as PPLCrossArm).GetRealWorldHeightFromGL();
                    lCrossarmHeightsGL.Add(lHeight);
                }
            }

            //step 2 - build pole legs with split points
            //         note that the coordinates don't make much sense
            //         because their reference coords are their orientation on the structure
            //         technically this isn't necessary but it's important to NOT save the 
            //         coords off for use after this step.  they're modified in place.

            //before we build, though, keep track of the nodes already moved into structure space
            HashSet<Node> lNodesSnappedForLeg = new HashSet<Node>();

            //now build
            foreach (PPLElement lChild in Children)
            {
                if (lChild is PPLPole)
                {
                    PPLPole lPole = lChild as PPLPole;

                    // Each leg builds into the same shared model and gets the crossarm heights as
                    // extra split points.
                    lPole.BuildFiniteElementModel(pFEM, ref pEnvironment, ref pLAC, cErrors, pIncludeLoads, lCrossarmHeightsGL);

                    double lOffset = lPole.GetValueDouble("Offset");

                    //this gives us coords.  before we move on, rotate full coords about z (structure space)
                    //and offset by structure offset in x (still structure space)
                    foreach (Node lNode in pFEM.cNodes)
                    {
                        if (!lNodesSnappedForLeg.Contains(lNode))
                        {
                            // Undoes the structure rotation, slides the node along X by the leg
                            // offset, then rotates back. The result is that the offset is applied
                            // along the structure's rotated axis.
                            pRotator.InvRotateXY(lNode);
                            lNode.cCoordinateX += lOffset;
                            pRotator.RotateXY(lNode);
                            lNodesSnappedForLeg.Add(lNode);
                        }
                    }
                }
            }

            // step 3: stitch the legs
            // for every crossarm, build it.
            // for each crossarm - get a list of points colocated with snapped positions of its children poles.  snap those coords to match.
            // get nodes near those points and bridge them.
            foreach (PPLElement lChild in Children)
            {
                if (lChild is PPLCrossArm && pEnvironment != null && pLAC != null)
                {
                    PPLCrossArm lCrossArm = lChild as PPLCrossArm;
                    double lCrossArmHeightGL = lCrossArm.GetRealWorldHeightFromGL();
                    // Reference points at this crossarm's height: one under each leg, then one for
                    // each lattice node.
                    List<Point3D> lPoints = new List<Point3D>();

                    //under each child pole, push a leg group
                    foreach (PPLElement lChildPole in Children)
                    {
                        if (lChildPole is PPLPole)
                        {
                            double lLegOffset = (lChildPole as PPLPole).GetValueDouble("Offset");

                            // offset in pole frame
                            Point3D lPt = new Point3D(lLegOffset, 0, 0);
                            // rotate and shoved into structure frame
                            pRotator.RotateXY(ref lPt);
                            // now frame adjusted z becomes z
                            lPt.Z = lPt.Y;
                            // y becomes height of undershot
                            lPt.Y = lCrossArmHeightGL;

                            lPoints.Add(lPt);
                        }
                    }

                    //under the whole structure push nodal coordinates
                    foreach (PPLNode lNode in lAllNodes)
                    {
                        // Lattice nodes use their own X and Y with the same rotate-and-swap as the
                        // leg points.
                        Point3D lPt = new Point3D(lNode.X, lNode.Y, 0);
                        pRotator.RotateXY(ref lPt);
                        lPt.Z = lPt.Y;
                        lPt.Y = lCrossArmHeightGL;
                        lPoints.Add(lPt);
                    }

                    //build the crossarm and obtain the point groups
                    List<Node> lXLinePoints;
                    List<Node> lDead_EndLinePoints;
                    List<Node> lTopLinePoints;
                    List<Node> lArmPoints;

                    // The crossarm adds its nodes and beams to pFEM and returns four node groups.
                    // Only the cross-line and top-line groups are used below.
                    lCrossArm.BuildFiniteElementModel(pFEM, pEnvironment, pLAC, cErrors, lPoints,
                        pIncludeLoads,
                        out lXLinePoints, out lDead_EndLinePoints, out lTopLinePoints, out lArmPoints);

                    // these are expected to be empty
                    PPLMain.DebugAssert(lDead_EndLinePoints.Count == 0);
                    PPLMain.DebugAssert(lArmPoints.Count == 0);

                    //now we need to stitch in some nodes.
                    //if this pole was snapped to the top line, then is an interesection.
                    //if it is not, it's an attachment

                    //go find the pole legs in the fem
                    foreach (PPLElement lChildPole in Children)
                    {
                        if (lChildPole is PPLPole)
                        {
                            PPLPole lLeg = lChildPole as PPLPole;

                            // Leg nodes are found by reference equality of Tag with the leg. The
                            // whole node list is scanned once per leg for each crossarm, including
                            // nodes the crossarm just added.
                            List<Node> lFEMPoints = new List<Node>();
                            foreach (Node lNode in pFEM.cNodes)
                            {
                                if (lNode.Tag == lLeg)
                                {
                                    lFEMPoints.Add(lNode);
                                }
                            }

                            //bridge repeatedly - bad nodes will be filtered, good will snap.
                            pFEM.BridgeNodeGroups(lFEMPoints, lXLinePoints);
                            pFEM.BridgeNodeGroups(lFEMPoints, lTopLinePoints);
                        }
                    }
                }
            }

            //step 4: join
            //stitch in the lattice miniframes to the structure.

            //first, before we build the lattice section, copy out the structure's current nodes.
            List<Node> lNodes = new List<Node>();
            // Copies the current nodes before any lattice nodes are added. Junction bridging below
            // can therefore only reach leg and crossarm nodes, not lattice nodes created in the
            // same loop.
            foreach (Node lNode in pFEM.cNodes)
            {
                lNodes.Add(lNode);
            }

            // Runs before the node coordinates are read below, so any change it makes to junction
            // nodes is carried into their FEM nodes.
            SnapAllJunctions(this);

            foreach (PPLNode lNode in lAllNodes)
            {
                // Each lattice node gets a new FEM node, cached on the node so that beams can
                // resolve their ends later. Z is the height from the butt, while the crossarm
                // points above use height from ground line.
                lNode.cFEM_NodeCached = pFEM.AddNode();
                lNode.cFEM_NodeCached.cNodeName = lNode.DisplayedName(PPLElement.DISPLAY_NAME_MODE.INVENTORY);
                lNode.cFEM_NodeCached.cCoordinateX = lNode.X;
                lNode.cFEM_NodeCached.cCoordinateY = lNode.Y;
                lNode.cFEM_NodeCached.cCoordinateZ = lNode.GetRealWorldHeightFromButt();
                lNode.cFEM_NodeCached.cNodeRadius = lNode.GetValueDouble("NodeRadius");

                pRotator.RotateXY(lNode.cFEM_NodeCached);

                if (lNode.IsJunctionNode())
                {
                    // Only junction nodes are bridged, against the copied node list, with 48.0
                    // passed as the third argument.
                    pFEM.BridgeNodeToNodeGroup(lNodes, lNode.cFEM_NodeCached, 48.0);
                }
            }

            {
                // Materials are created before beams because each beam reads cFEM_Material from
                // its resolved material.
                List<PPLMaterial> lMaterials = new List<PPLMaterial>();
                PPLLatticeGroup.NodeBeamMaterialHelper.GetSectionMaterials(this, ref lMaterials);

                foreach (PPLMaterial lMaterial in lMaterials)
                {
                    lMaterial.cFEM_Material = pFEM.AddMaterial();
                    lMaterial.PopulateMaterial(lMaterial.cFEM_Material);
                }

                List<PPLBeam> lBeams = new List<PPLBeam>();
                PPLLatticeGroup.NodeBeamMaterialHelper.GetBeams(this, ref lBeams);

                foreach (PPLBeam lBeam in lBeams)
                {
                    // A failure on one beam is logged and the loop moves on. A beam already added
                    // with AddBeam stays in the model with whatever fields were set before the
                    // exception.
                    try
                    {
                        lBeam.cFEM_BeamCached = pFEM.AddBeam();
                        lBeam.cFEM_BeamCached.cBeamName = lBeam.DisplayedName(PPLElement.DISPLAY_NAME_MODE.INVENTORY);
                        lBeam.cFEM_BeamCached.Tag = lBeam;
                        {
                            String lNode1 = lBeam.GetValueString("Node1");
                            PPLNode lCachedNode = lBeam.GetNode(lNode1);
                            // A node that is missing, or has no FEM node cached in step 4, is
                            // reported, and that beam end is left unassigned.
                            if (lCachedNode == null || lCachedNode.cFEM_NodeCached == null)
                            {
                                cErrors.Add("Node " + lNode1 + " in beam " + lBeam.cFEM_BeamCached.cBeamName + " Not found");
                            }
                            else
                            {
                                lBeam.cFEM_BeamCached.cNode1 = lCachedNode.cFEM_NodeCached;
                                PPLMain.DebugAssert(lBeam.cFEM_BeamCached.cNode1 != null);
                            }

                            String lNode2 = lBeam.GetValueString("Node2");
                            lCachedNode = lBeam.GetNode(lNode2);
                            if (lCachedNode == null || lCachedNode.cFEM_NodeCached == null)
                            {
                                cErrors.Add("Node " + lNode2 + " in beam " + lBeam.cFEM_BeamCached.cBeamName + " Not found");
                            }
                            else
                            {
                                lBeam.cFEM_BeamCached.cNode2 = lCachedNode.cFEM_NodeCached;
                                PPLMain.DebugAssert(lBeam.cFEM_BeamCached.cNode2 != null);
                            }

                            // Compares the FEM nodes actually assigned, so it can catch two names
                            // that resolve to the same node.
                            if (lBeam.cFEM_BeamCached.cNode1 == lBeam.cFEM_BeamCached.cNode2)
                            {
                                cErrors.Add("Beam may not start and end on same node.");
                            }
                        }

                        {
                            String lMaterial = lBeam.GetValueString("Material");
                            PPLMaterial lCachedMaterial = lBeam.GetMaterial(lMaterial);
                            if (lCachedMaterial == null || lCachedMaterial.cFEM_Material == null)
                            {
                                cErrors.Add("Material " + lMaterial + " in beam " + lBeam.cFEM_BeamCached.cBeamName + " Not found");
                            }
                            else
                            {
                                lBeam.cFEM_BeamCached.cMaterial = lCachedMaterial.cFEM_Material;
                                PPLMain.DebugAssert(lBeam.cFEM_BeamCached.cMaterial != null);
                            }
                        }

                        lBeam.cFEM_BeamCached.cTensionCompressionMode = lBeam.TensionCompressionMode;
                    }
                    catch (Exception e)
                    {
                        PPLMain.LogException(e);
                    }
                }
            }

            // Returns true even when errors were recorded, so callers must inspect cErrors.
            return true;
        }
        /// <summary>
        /// Depth-first walk over the whole subtree that snaps each junction node before visiting
        /// its children.
        /// </summary>
        void SnapAllJunctions(PPLElement pElem)
        {
            if (pElem is PPLJunctionNode)
            {
                (pElem as PPLJunctionNode).SnapNodeToJunction();
            }
            foreach (PPLElement c in pElem.Children)
            {
                SnapAllJunctions(c);
            }
        }

        /*****************************/
        public override System.Collections.Generic.List<PriteNex.Node> BuildNodesAndBeams(PriteNex.FiniteElementBase pFEM, PPLEnvironment pEnvironment,
                                             LoadAnalysisConstants pLAC, System.Collections.Generic.List<double> heights)
        {
            // Node and beam building for the structure is done in BuildFiniteElementModel, so this
            // override asserts and throws.
            PPLMain.DebugAssert(false);
            throw new NotImplementedException("Not implemented in PPLMultiPoleStructure");
        }

        /*****************************/
        public override double SettingDepth
        {
            // The structure itself has no setting depth, since each leg carries its own.
            get { return 0; }
        }
        public override double TotalLength
        {
            get
            {
                // With a setting depth of zero, total length and above-ground height are the same
                // value.
                return StructureHeight();
            }
        }
        public override double PoleLengthAboveGroundline
        {
            get
            {
                // NaN marks "not yet computed". Once set, the value is returned as is on later
                // calls without rereading the legs.
                if (double.IsNaN(cPoleLengthAboveGroundline))
                {
                    cPoleLengthAboveGroundline = StructureHeight();
                }
                return cPoleLengthAboveGroundline;
            }
        }
        /// <summary>
        /// Tallest leg above ground. For example, legs of 480 with depth 72 and 540 with depth 84
        /// give 408 and 456, so the result is 456. With no legs the result is 0.
        /// </summary>
        public override double StructureHeight()
        {
            double lHeight = 0;
            foreach (PPLElement lChild in Children)
            {
                if (lChild is PPLPole)
                {
                    lHeight = Math.Max(lHeight, lChild.LengthInInches - (lChild as PPLPole).SettingDepth);
                }
            }

            return lHeight;
        }

        /*****************************/
        public override PriteNex.Material BuildMaterial(PriteNex.FiniteElementBase pFEM, double pHeightAGL)
        {
            // Material and capacity queries belong to the individual legs, so this override and
            // the next two assert and throw.
            PPLMain.DebugAssert(false);
            throw new NotImplementedException("Not implemented in PPLMultiPoleStructure - only on legs");
        }

        public override double BendingMomentCapacityAtHeight(LoadAnalysisConstants pLAC, double pHeightAGL)
        {
            PPLMain.DebugAssert(false);
            throw new NotImplementedException("Not implemented in PPLMultiPoleStructure - only on legs");
        }

        public override double VerticalCapacityAtHeight(LoadAnalysisConstants pLAC, double pHeightAGL)
        {
            PPLMain.DebugAssert(false);
            throw new NotImplementedException("Not implemented in PPLMultiPoleStructure - only on legs");
        }

        /*****************************/
        public override String GetSchemaKey()
        {
            return SchemaKey;
        }

        public static void BuildSchemaMultiPoleStructure(PPLGridModel pModel)
        {
            // Starts from the full base pole schema and then trims it to what a structure needs.
            BuildBasePoleSchema(pModel, SchemaKey);

            //  Multi-pole structures:
            //      -Pole number - description becomes "Structure ID"
            //      -Owner is kept so it can be changed per leg

            //kill some things
            {
                PPLGridModel.Object lObject = pModel.cObjects[PPLMultiPoleStructure.SchemaKey];
                // Names to drop are collected first and removed in a second loop, so that
                // cAttributes is not changed while the foreach walks it.
                StringCollection lToRemove = new StringCollection();
                foreach (PPLGridModel.Attribute lAttr in lObject.cAttributes)
                {
                    // Only three base attributes survive: LineOfLead, Pole Number (relabelled) and
                    // Owner. Every other base attribute is removed.
                    if (lAttr.cAttrName == "LineOfLead")
                    {
                        //do nothing.  the structure COL is used, and always calced.
                    }
                    else if (lAttr.cAttrName == "Pole Number")
                    {
                        lAttr.cAttrDescription = "Structure ID";
                    }
                    else if (lAttr.cAttrName == "Owner")
                    {
                        //do nothing, we're going to let the user change it per leg
                    }
                    else
                    {
                        lToRemove.Add(lAttr.cAttrName);
                    }
                }
                foreach (String lAttrName in lToRemove)
                {
                    lObject.RemoveAttr(lAttrName);
                }

                //add new
                {
                    // Adds an enumerated attribute with two choices, defaulting to the first.
                    PPLGridModel.Attribute lAttr = lObject.AddAttrDef("ReportingMode", "Reporting Mode", PPLGridModel.Attribute.ATTR_TYPE.ENUMERATED, 10);
                    lAttr.DisplayedName = "Reporting Mode";
                    lAttr.AddEnumValue("Active Leg");
                    lAttr.AddEnumValue("Worst Leg");
                    lAttr.cDefaultValue = "Active Leg";
                }

                // Stamps this schema key on every remaining attribute, both inherited and newly
                // added.
                foreach (PPLGridModel.Attribute lAttr in lObject.cAttributes)
                {
                    lAttr.cClassName = PPLMultiPoleStructure.SchemaKey;
                }
            }
        }

        /// <summary>
        /// Restricts children to four leg types plus crossarms, environment, lattice sections,
        /// notes and linked URIs.
        /// </summary>
        public PPLMultiPoleStructure(PPLSchema pSchema) : base(pSchema)
        {
            LegalChildren_Clear();

            LegalChildren_Add(typeof(PPLWoodPole));
            LegalChildren_Add(typeof(PPLSteelPole));
            LegalChildren_Add(typeof(PPLConcretePole));
            LegalChildren_Add(typeof(PPLCompositePole));

            LegalChildren_Add(typeof(PPLCrossArm));
            LegalChildren_Add(typeof(PPLEnvironment));
            LegalChildren_Add(typeof(PPLLatticeSection));
            LegalChildren_Add(typeof(PPLNotes));
            LegalChildren_Add(typeof(PPLLinkedURI));
        }

        /// <summary>
        /// Returns OK without doing anything.
        /// </summary>
        public override DialogResult CreateNewElementFromScratchOrSubstitute(PPLMain pParentWindow, bool pCreate)
        {
            // This function isn't used from the top-level, because the new pole is a fixed list wizard.
            // It's here to make the base-class abstract methodology happy, which gets polymorphically
            // called from lower layers...

            return DialogResult.OK;
        }
        /// <summary>
        /// Counts children that are poles, matching the length of Legs.
        /// </summary>
        public int NumPoles //same in both sync/async
        {
            get
            {
                int lRet = 0;
                foreach (PPLElement lChild in Children)
                {
                    if (lChild is PPLPole)
                    {
                        lRet += 1;
                    }
                }
                return lRet;
            }
        }
        /// <summary>
        /// Returns the pole children in child order as a new list on each call.
        /// </summary>
        public List<PPLPole> Legs  //same in both sync/async
        {
            get
            {
                List<PPLPole> lRet = new List<PPLPole>();
                foreach (PPLElement lChild in Children)
                {
                    if (lChild is PPLPole)
                    {
                        lRet.Add(lChild as PPLPole);
                    }
                }
                return lRet;
            }
        }
        /// <summary>
        /// Always returns false; nothing in the try block can throw.
        /// </summary>
        public override bool ConstrainCoordinates(String pPrimaryAttribute)
        {
            try
            {
                return false;
            }
            catch (Exception lException)
            {
                PPLMain.LogException(lException);
            }

            return false;
        }
        /// <summary>
        /// Returns the first leg whose ActiveVersion is set, or null when no leg is active.
        /// </summary>
        public PPLPole GetActiveLeg()
        {
            foreach (PPLElement lChild in Children)
            {
                if (lChild is PPLPole && (lChild as PPLPole).ActiveVersion)
                {
                    return lChild as PPLPole;
                }
            }
            return null;
        }
        public override string SynthDisplayedName(DISPLAY_NAME_MODE pMode)
        {
            if (pMode == DISPLAY_NAME_MODE.INVENTORY)
            {
                // Uses the Pole Number attribute, which the schema relabels as Structure ID.
                return "Structure ID:" + GetValueString("Pole Number");
            }
            else
            {
                return "Multi-Pole Structure";
            }
        }
        public override int ImageIndex(PPLMain pPPLMain, DISPLAY_NAME_MODE pMode)
        {
            if (pMode == DISPLAY_NAME_MODE.REGULAR)
            {
                // A structure with several versions shows a different image when it is the active
                // one; otherwise the base image is used.
                if (VersionsCount > 1)
                {
                    return ActiveVersion ? 76 : 75;
                }
                else
                {
                    return 75;
                }
            }
            else return 75;
        }
        #region //view3d support
        //don't draw notes
        public override void AddMesh3D(Model3DGroup pGroup, double pPoleTiltDirection, double pPoleTiltAmountInRadians,
            double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth)
        {
            // An inactive version adds nothing to the scene.
            if (!ActiveVersion)
            {
                return;
            }
            foreach (PPLElement lChild in Children)
            {
                // Linked URIs are skipped along with notes.
                if (lChild is PPLNotes || lChild is PPLLinkedURI)
                {
                    continue;
                }
                //all values are relative to the structure
                //so slightly revert the individual pole settings
                double lPoleTiltDirection = pPoleTiltDirection;
                double lPoleTiltAmountInRadians = pPoleTiltAmountInRadians;
                double lPoleOffsetDirection = pPoleOffsetDirection;
                double lPoleOffset = pPoleOffset;
                double lPoleSettingDepth = pPoleSettingDepth;

                //for poles
                if (lChild is PPLPole) //same in both sync/async
                {
                    PPLPole lPole = lChild as PPLPole;
                    // Converts the leg's lean direction into a tilt angle. For example, a
                    // LeanDirection of 0 gives 2π − π/2 = 3π/2.
                    lPoleTiltDirection = (Math.PI * 2.0) //360CCW
                        - lPole.GetValueDouble("LeanDirection") //spacial CW lean-away-from-angle
                        - Math.PI / 2; //about 90CW
                    lPoleTiltAmountInRadians = lPole.GetValueDouble("LeanAmount"); //n/s
                    // A LineOfLead of 0 gives 2π + π/2, which is the same direction as π/2. The
                    // offset is the leg's own Offset.
                    lPoleOffsetDirection = ((Math.PI * 2.0) //360CCW
                        - GetValueDouble("LineOfLead")) //spacial CW angle is lessened by nonzero struct COL
                        + Math.PI / 2; //about 90CCW
                    lPoleOffset = lPole.GetValueDouble("Offset"); //n/s
                    lPoleSettingDepth = lPole.SettingDepth;
                }
                else if (lChild is PPLCrossArm) //same in both sync/async
                {//for crossarms
                    // Crossarms override only the offset direction and offset, keeping the
                    // incoming tilt and setting depth.
                    PPLCrossArm lArm = lChild as PPLCrossArm;
                    //lean direction comes from structure.
                    lPoleOffsetDirection =
                        (Math.PI * 2.0) //360CCW
                        - GetValueDouble("LineOfLead") //spacial CW angle is lessened by nonzero struct COL
                        + Math.PI / 2; //about 90CCW
                    lPoleOffset = lArm.GetValueDouble("Offset"); //offset along the new axis.
                }
                // Children other than poles and crossarms, such as lattice sections and the
                // environment, get the incoming values unchanged.
                lChild.AddMesh3D(pGroup, lPoleTiltDirection, lPoleTiltAmountInRadians,
                        lPoleOffsetDirection, lPoleOffset, lPoleSettingDepth);
            }
        }
        /// <summary>
        /// Mirrors AddMesh3D but skips no child types. For crossarms, the offset direction is the
        /// incoming value plus π/2 rather than a value recomputed from LineOfLead, so an incoming 0
        /// becomes π/2.
        /// </summary>
        public override void AddLabels3D(Model3DGroup pGroup, double pPoleTiltDirection, double pPoleTiltAmountInRadians,
            double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth)
        {
            if (!ActiveVersion)
            {
                return;
            }
            foreach (PPLElement lChild in Children)
            {
                //all values are relative to the structure
                //so slightly revert the individual pole settings
                double lPoleTiltDirection = pPoleTiltDirection;
                double lPoleTiltAmountInRadians = pPoleTiltAmountInRadians;
                double lPoleOffsetDirection = pPoleOffsetDirection;
                double lPoleOffset = pPoleOffset;
                double lPoleSettingDepth = pPoleSettingDepth;
                //for poles
                if (lChild is PPLPole) //same in both sync/async
                {
                    PPLPole lPole = lChild as PPLPole;
                    // Same tilt and offset direction as in AddMesh3D: a lean of 0 gives 3π/2, and
                    // a line of lead of 0 gives 5π/2.
                    lPoleTiltDirection = (Math.PI * 2.0) - lPole.GetValueDouble("LeanDirection") - Math.PI / 2;
                    lPoleTiltAmountInRadians = lPole.GetValueDouble("LeanAmount");
                    lPoleOffsetDirection = ((Math.PI * 2.0) - GetValueDouble("LineOfLead")) + Math.PI / 2;
                    lPoleOffset = lPole.GetValueDouble("Offset");
                    lPoleSettingDepth = lPole.SettingDepth;
                }
                else if (lChild is PPLCrossArm) //same in both sync/async
                {//for crossarms
                    PPLCrossArm lArm = lChild as PPLCrossArm;
                    //lean direction comes from structure.
                    lPoleOffsetDirection = lPoleOffsetDirection + (Math.PI / 2.0);
                    //add structure offset
                    lPoleOffset = lArm.GetValueDouble("Offset"); //offset along the new axis.
                }
                // Each child draws its own labels with the angles chosen above.
                lChild.AddLabels3D(pGroup, lPoleTiltDirection, lPoleTiltAmountInRadians,
                        lPoleOffsetDirection, lPoleOffset, lPoleSettingDepth);
            }
        }
        #endregion
    }
}
