/*
 * Builds and solves a finite-element model of a lattice structure made of sections, nodes, beams
 * and materials, and reports the worst beam capacity use across wind directions. GetPoleLoadInfo
 * sweeps the wind angle; for each angle it creates a fresh engine, calls BuildFiniteElementModel
 * to turn the element tree into FEM nodes, beams, materials, loads and settlements, solves it, and
 * scans beam capacity. Each solved engine is kept by its angle, and the worst one is made current
 * at the end. The structure reports no pole radius or setting depth, and its height is the highest
 * node height. The rest of the file defines the grid schema, legal children, display name and 3D
 * rendering, which it passes on to the children.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using PriteNex;
using System.Collections.Specialized;

namespace LanlaNex
{
    /// <summary>
    /// Pole subclass whose geometry comes from the lattice nodes and beams beneath it, not from a
    /// tapered pole, so the pole-shaped queries below return zero or throw.
    /// </summary>
    public class PPLLatticeStructure : OBRAVOPole
    {
        /// <summary>
        /// A lattice has no single tip radius, so this is fixed at zero.
        /// </summary>
        public override double RadiusAtTipInInches { get { return 0; } }
        /// <summary>
        /// Always returns zero for any distance, for the same reason as the tip radius.
        /// </summary>
        public override double RadiusAtDistanceFromButt(double pDistanceToButt)
        {
            return 0d;
        }
        /// <summary>
        /// Returns load info for every wind angle considered. With a null pLAC or pCapacityOnly
        /// set, only the length and bury depth are filled in. Otherwise it solves one FEM model per
        /// angle, keeps each engine by angle, and leaves pLAC.cWindAngle set to the chosen angle,
        /// so the caller's constants are changed. It throws if a model fails to build or solve, and
        /// returns early with partial results when an update request is pending.
        /// </summary>
        public override PoleLoadInfo GetPoleLoadInfo(LoadAnalysisConstants pLAC, bool pCapacityOnly = false)
        {
            ResetAppliedTension(this);
    
            // The shared progress counter starts at zero here and is reset again at the end, so a
            // progress display sees 0 to Count+1 for each call.
            OBRAVOPole.gBuildingPoleLoadInfoProgressVal = 0;
    
            // restart
            PoleLoadInfo retVal = new PoleLoadInfoFEM();
            retVal.cStructure = this;
            retVal.cLAC = pLAC;
            retVal.cForces = new ForcesAtWindAngles.BasicForces();
            // TotalLength resolves to StructureHeight, the highest node height, so this is the
            // lattice height. The bury depth is always zero because SettingDepth is fixed at zero.
            retVal.cLengthInInches = Math.Abs(TotalLength);
            retVal.cBuryDepthInInches = Math.Abs(SettingDepth);
    
            // The non-short-circuit operator still evaluates both operands, which has no effect
            // here because both are plain reads.
            if (pLAC == null | pCapacityOnly)
            {
                return retVal;
            }
    
            retVal.cForcesAtWindAngles = new ForcesAtWindAngles();
    
            // The per-angle engines stored below are FEM engines, so this path expects the FEM
            // solver and a PoleLoadInfoFEM result.
            OBRAVOMain.DebugAssert(pLAC.SolverType == LoadAnalysisConstants.SOLVER.FEM, "Assert Fails", "GetPoleLoadInfo", 60);
            OBRAVOMain.DebugAssert(retVal is PoleLoadInfoFEM, "Assert Fails", "GetPoleLoadInfo", 62);
    
            PoleLoadInfoFEM danglesFEMCast = retVal as PoleLoadInfoFEM;
    
            List<double> listOfWindAnglesToConsider = new List<double>();
            // An override tests a single wind angle. Otherwise the sweep uses 24 directions spaced
            // 2π/24 (15°) apart: 0, π/12, … up to 23π/12, stopping before 2π so that 0 and 2π are
            // not both included.
            if (pLAC.cOverrideWind)
            {
                listOfWindAnglesToConsider.Add(pLAC.cOverrideWindAngle);
            }
            else
            {
                for (double angleInRadians = 0.0; angleInRadians < Math.PI * 2; angleInRadians += Math.PI * 2 / 24)
                {
                    listOfWindAnglesToConsider.Add(angleInRadians);
                }
            }
            // One extra step is reserved beyond the angle count. With the default sweep the
            // maximum is 24 + 1 = 25.
            gBuildingPoleLoadInfoProgressMax = listOfWindAnglesToConsider.Count + 1;
    
            double worstPercentOverall = 0.0;
            double worstWindOverall = 0.0;
    
            foreach (double windAngleIncrementinR in listOfWindAnglesToConsider)
            {
                // A pending update request abandons the sweep. The caller gets retVal with only
                // the angles solved so far, and pLAC.cWindAngle is left at the last angle set.
                if (OBRAVOMain.tRequestPoleInfoUpdate)
                {
                    // abort
                    return retVal;
                }
                gBuildingPoleLoadInfoProgressVal += 1;
    
                // The model build reads pLAC, so the current angle must be set before
                // BuildFiniteElementModel runs.
                pLAC.cWindAngle = windAngleIncrementinR;
    
                // reset the results
                danglesFEMCast.cForces = new ForcesAtWindAngles.BasicForces();
    
                FiniteElementBase lPFEM = null;
                // A new engine for each angle, so every angle's solved model stays independent in
                // cEngineAtWindAngles.
                lPFEM = new PPLFEM_GEN2(femAuthKey);
    
                StringCollection returnErrors = new StringCollection();
                if (BuildFiniteElementModel(lPFEM, ref pLAC.cEnvironment, ref pLAC, returnErrors, true))
                {
                    // add capacities
                    SetFiniteElementCapacities(lPFEM, retVal as PoleLoadInfoFEM);
    
                    if (!lPFEM.Solve(pLAC.cEnvironment.Algorithm))
                    {
                        OBRAVOMain.DebugAssert(false, "failed to solve", "GetPoleLoadInfo", 130);
                        throw (new Exception("failed to solve"));
                    }
    
                    // Each angle is added once. A repeated angle would make Dictionary.Add throw.
                    OBRAVOMain.DebugAssert(!danglesFEMCast.cEngineAtWindAngles.ContainsKey(windAngleIncrementinR), "already solved at this wind angle", "GetPoleLoadInfo", 134);
                    danglesFEMCast.cEngineAtWindAngles.Add(windAngleIncrementinR, lPFEM);
                    danglesFEMCast.cCurrentEngine = lPFEM;
    
                    // pre-evaluate capacity
                    double wpco = 0.0;
                    // Every beam at every angle is compared against the running worst, as judged
                    // by IsWorse, and the angle that produced it is recorded. If nothing ever
                    // counts as worse, the worst angle stays 0.0, which is also the first sweep
                    // angle.
                    foreach (Beam fb in lPFEM.cBeams)
                    {
                        wpco = fb.PercentOfTotalCapacity(false);
                        if (IsWorse(wpco, worstPercentOverall))
                        {
                            worstPercentOverall = wpco;
                            worstWindOverall = windAngleIncrementinR;
                        }
                    }
                }
                else
                {
                    OBRAVOMain.DebugAssert(false, "failed to build model", "GetPoleLoadInfo", 154);
                    throw (new Exception("failed to build model"));
                }
            }
            // we're done!  finalize the results
            if (pLAC.cOverrideWind)
            {
                pLAC.cWindAngle = pLAC.cOverrideWindAngle;
            }
            else
            {
                pLAC.cWindAngle = worstWindOverall;
            }
    
            // Clear those forces we added for each wind
            danglesFEMCast.cForces = new ForcesAtWindAngles.BasicForces();
            danglesFEMCast.cCurrentEngine = danglesFEMCast.cEngineAtWindAngles[pLAC.cWindAngle];
    
            // The lattice evaluation does not separate guyed from unguyed cases or GCU from MCU,
            // so the same worst percentage and worst angle are written into each of the four
            // slots.
            danglesFEMCast.worstPercent_GCU_NoGuys = worstPercentOverall;
            danglesFEMCast.worst_GCU_NoGuys = double.NaN;
            danglesFEMCast.worstAngle_GCU_NoGuys = worstWindOverall;
            danglesFEMCast.worstPercent_GCU_WithGuys = worstPercentOverall; ;
            danglesFEMCast.worst_GCU_WithGuys = double.NaN;
            danglesFEMCast.worstAngle_GCU_WithGuys = worstWindOverall;
            danglesFEMCast.worstPercent_MCU_NoGuys = worstPercentOverall;
            danglesFEMCast.worst_MCU_NoGuys = double.NaN;
            danglesFEMCast.worstAngle_MCU_NoGuys = worstWindOverall;
    
            danglesFEMCast.worstPercent_MCU_WithGuys = worstPercentOverall;
            danglesFEMCast.worst_MCU_WithGuys = worstPercentOverall;
            danglesFEMCast.worstAngle_MCU_WithGuys = worstWindOverall;
    
            //restart
            gBuildingPoleLoadInfoProgressVal = 0;
    
            return retVal;
        }
    
        /// <summary>
        /// Takes the largest real-world height from the butt over all nodes under this structure.
        /// With no nodes, or with every node height at or below zero, the result is 0.
        /// </summary>
        public override double StructureHeight()
        {
            double retVal = 0d;
            List<OBRAVONode> allNodes = new List<OBRAVONode>();
            OBRAVOLatticeGroup.NodeBeamMaterialHelper.GetNodes(this, ref allNodes);
            foreach (OBRAVONode lhs in allNodes)
            {
                retVal = Math.Max(retVal, lhs.GetRealWorldHeightFromButt());
            }
            return retVal;
        }
        /// <summary>
        /// The lattice is not embedded, so the setting depth is zero and the full height counts as
        /// length.
        /// </summary>
        public override double SettingDepth { get { return 0; } }
        public override double TotalLength { get { return StructureHeight(); } }
    
        /// <summary>
        /// The lattice model gets its materials from section materials inside
        /// BuildFiniteElementModel. This pole-style override only raises a debug assertion and
        /// throws.
        /// </summary>
        public override PriteNex.Material BuildMaterial(FiniteElementBase pFEM, double pHeightAGL)
        {
            OBRAVOMain.DebugAssert(false, "Assert Fails", "BuildMaterial", 229);
            throw new NotImplementedException("Not implemented in OBRAVOLatticeStructure");
        }
        /// <summary>
        /// Nodes and beams for a lattice come from its own node and beam elements in
        /// BuildFiniteElementModel. This override only asserts and throws.
        /// </summary>
        public override List<PriteNex.Node> BuildNodesAndBeams(FiniteElementBase pFEM, OBRAVOEnvironment pEnvironment, LoadAnalysisConstants pLAC, List<double> heights)
        {
            OBRAVOMain.DebugAssert(false, "Assert Fails", "BuildNodesAndBeams", 236);
            throw new NotImplementedException("Not implemented in OBRAVOLatticeStructure");
        }
    
        /// <summary>
        /// No single-section bending capacity at a height is defined for a lattice. This override
        /// asserts and throws.
        /// </summary>
        public override double BendingMomentCapacityAtHeight(LoadAnalysisConstants pLAC, double pHeightAGL)
        {
            OBRAVOMain.DebugAssert(false, "Assert Fails", "BendingMomentCapacityAtHeight", 249);
            throw new NotImplementedException("Not implemented in OBRAVOLatticeStructure");
        }
        /// <summary>
        /// As with bending capacity, this override asserts and throws.
        /// </summary>
        public override double VerticalCapacityAtHeight(LoadAnalysisConstants pLAC, double pHeightAGL)
        {
            OBRAVOMain.DebugAssert(false, "Assert Fails", "VerticalCapacityAtHeight", 261);
            throw new NotImplementedException("Not implemented in OBRAVOLatticeStructure");
        }
        
        /// <summary>
        /// Turns the element tree into an FEM model on pFEM and returns true only when cErrors ends
        /// up empty. The steps are: check sections and resolve beam references; clear cached FEM
        /// links; create merged nodes with constraints; create materials and beams; add gravity,
        /// beam loads, node loads, attacher forces and settlements; then run the structural
        /// validation checks. Any exception is caught and its message becomes an error.
        /// </summary>
        public override bool BuildFiniteElementModel(FiniteElementBase pFEM, ref OBRAVOEnvironment pEnvironment, ref LoadAnalysisConstants pLAC, StringCollection cErrors, bool pIncludeLoads, List<double> pAdditionalSplitPoints = null)
        {
            // cErrors is emptied so that errors from an earlier call, such as one for a previous
            // wind angle, do not make this build fail.
            cErrors.Clear();
            try
            {
                // materials
                // for materials loop over all children and create a hashset (will not allow duplicates)
                HashSet<string> uniquenessCheckHelper = new HashSet<string>();
                foreach (OBRAVOElement current in this.Children)
                {
                    if (current is OBRAVOLatticeSection)
                    {
                        OBRAVOLatticeSection latticeSectionCast = current as OBRAVOLatticeSection;
                        // Label used in every error message for this section.
                        string latticeSectionName = "section \"" + latticeSectionCast.SynthDisplayedName(OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY) + "\"";
                        string err;
                        string materialName = latticeSectionCast.GetValueString("Name");
                        if (uniquenessCheckHelper.Contains(materialName))
                        {
                            err = "Duplicate section name \"" + materialName + "\" " + latticeSectionName;
                            if (!cErrors.Contains(err))
                            {
                                cErrors.Add(err);
                            }
                        }
                        else
                        {
                            uniquenessCheckHelper.Add(materialName);
                        }
    
                        OBRAVOLatticeSection lls = latticeSectionCast;
    
                        // Lets the section prepare its own materials and nodes before its beams
                        // are resolved against them by name.
                        lls.BuildMaterialsAndNodes(lls);
    
                        List<OBRAVOBeam> lBeams = new List<OBRAVOBeam>();
                        OBRAVOLatticeGroup.NodeBeamMaterialHelper.GetBeams(lls, ref lBeams);
                        // Each beam's Node1, Node2 and Material names are resolved to elements and
                        // cached on the beam. Later steps read these cached references, so a
                        // missing one is recorded as an error on the section and the FEM build is
                        // skipped.
                        foreach (OBRAVOBeam beam in lBeams)
                        {
                            // node 1
                            string s = beam.GetValueString("Node1");
                            beam.cNodeCached1 = beam.GetNode(s);
                            if (beam.cNodeCached1 == null)
                            {
                                lls.AddError("Unable to locate node \"" + s + "\" in " + latticeSectionName);
                            }
                            // node 2
                            s = beam.GetValueString("Node2");
                            beam.cNodeCached2 = beam.GetNode(s);
                            if (beam.cNodeCached2 == null)
                            {
                                lls.AddError("Unable to locate node \"" + s + "\" in " + latticeSectionName);
                            }
                            OBRAVOMain.DebugAssert(beam.cNodeCached1 != beam.cNodeCached2, "Assert Fails", "BuildFiniteElementModel", 313);
                            // A beam whose two ends resolve to the same node, including both being
                            // unresolved, is an error.
                            if (beam.cNodeCached1 == beam.cNodeCached2)
                            {
                                lls.AddError("Beam starts and ends on same node \"" + s + "\" in " + latticeSectionName);
                            }
    
                            // material
                            s = beam.GetValueString("Material");
                            beam.cMaterialCached = beam.GetMaterial(s);
                            if (beam.cMaterialCached == null)
                            {
                                lls.AddError("Unable to locate material \"" + s + "\" in " + latticeSectionName);
                            }
                        }
    
                        // Section errors are copied into cErrors under a heading line, each
                        // indented by three spaces.
                        if (lls.Errors.Count >= 1)
                        {
                            cErrors.Add("Error(s) processing materials, beams, and nodes for " + latticeSectionName);
    
                            foreach (string elerr in lls.Errors)
                            {
                                cErrors.Add("   " + elerr);
                            }
                        }
                    }
                }
                
                // FEM links cached on nodes and beams from an earlier build, such as the previous
                // angle's engine, are cleared. Without this, the assertion that nodes are unset
                // and the merge logic would reuse objects from another engine.
                List<OBRAVONode> nodes = new List<OBRAVONode>();
                OBRAVOLatticeGroup.NodeBeamMaterialHelper.GetNodes(this, ref nodes);
                // clear cache
                foreach (OBRAVONode n in nodes)
                {
                    n.cFEM_NodeCached = null;
                }
                List<OBRAVOBeam> beams = new List<OBRAVOBeam>();
                OBRAVOLatticeGroup.NodeBeamMaterialHelper.GetBeams(this, ref beams);
                // clear cache
                foreach (OBRAVOBeam bb in beams)
                {
                    bb.cFEM_BeamCached = null;
                }
                List<OBRAVOMaterial> sectionMaterials = new List<OBRAVOMaterial>();
                OBRAVOLatticeGroup.NodeBeamMaterialHelper.GetSectionMaterials(this, ref sectionMaterials);
    
                // Nodes, materials, beams and loads are added only when there are no errors so
                // far. The validation checks after this block still run either way and may add
                // more errors.
                if (cErrors.Count < 1)
                {
                    // nodal merge
                    Dictionary<Node, double> mergableNodes = new Dictionary<Node, double>();
                    foreach (OBRAVONode pn in nodes)
                    {
                        OBRAVOMain.DebugAssert(pn.cFEM_NodeCached == null, "FEM node should not be set yet", "BuildFiniteElementModel", 366);
                        double x = pn.CoordinateX;
                        // The Y axis is negated when going into FEM space, and Z is the node's
                        // real-world height from the butt.
                        double y = -pn.CoordinateY;
                        double z = pn.GetRealWorldHeightFromButt();
                        // FEM node name is the element path plus its inventory name. Names of
                        // nodes merged into it are appended with " - ".
                        string n = pn.Path + pn.SynthDisplayedName(OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY);
                        bool canMerge = pn.IsMergableNode;
                        double mergeTolerance = 0;
                        // A mergeable node reuses an existing FEM node when the gap along each
                        // axis, and the rounded straight-line distance, are all within its own
                        // tolerance. Example with tolerance 0.5 and an existing node at (0,0,0): a
                        // node at (0.3,0.3,0.3) passes each axis test, but the distance sqrt(0.27)
                        // ≈ 0.520 exceeds 0.5, so a new FEM node is created.
                        if (canMerge)
                        {
                            mergeTolerance = pn.MergeTollerance;
                            foreach (KeyValuePair<Node, double> kvp in mergableNodes)
                            {
                                double dx = Math.Abs(kvp.Key.cCoordinateX - x);
                                if (dx <= mergeTolerance)
                                {
                                    double dy = Math.Abs(kvp.Key.cCoordinateY - y);
                                    if (dy <= mergeTolerance)
                                    {
                                        double dz = Math.Abs(kvp.Key.cCoordinateZ - z);
                                        if (dz <= mergeTolerance)
                                        {
                                            // The distance is rounded to three decimals before the
                                            // comparison, so values that differ from the tolerance
                                            // only past the third decimal count as equal to it.
                                            double dl = Math.Abs(Math.Round(Math.Sqrt(dx * dx + dy * dy + dz * dz), 3));
                                            if (dl <= mergeTolerance)
                                            {
                                                pn.cFEM_NodeCached = kvp.Key;
    
                                                if (pn.cFEM_NodeCached.cNodeName == null)
                                                {
                                                    pn.cFEM_NodeCached.cNodeName = n;
                                                }
                                                else
                                                {
                                                    pn.cFEM_NodeCached.cNodeName += " - ";
                                                    pn.cFEM_NodeCached.cNodeName += n;
                                                }
                                                double ndr = pn.GetValueDouble("NodeRadius");
                                                // A merged FEM node keeps the largest NodeRadius of
                                                // the nodes merged into it.
                                                pn.cFEM_NodeCached.cNodeRadius = Math.Max(ndr, pn.cFEM_NodeCached.cNodeRadius);
                                            }
                                        }
                                    }
                                }
    
                            }
                        }
                        // No match, or a node that is not mergeable, gets a new FEM node with its
                        // own coordinates and radius.
                        if (pn.cFEM_NodeCached == null)
                        {
                            pn.cFEM_NodeCached = pFEM.AddNode();
                            pn.cFEM_NodeCached.cNodeName = n;
                            pn.cFEM_NodeCached.cCoordinateX = x;
                            pn.cFEM_NodeCached.cCoordinateY = y;
                            pn.cFEM_NodeCached.cCoordinateZ = z;
                            pn.cFEM_NodeCached.cNodeRadius = pn.GetValueDouble("NodeRadius");
    
                            // Every new FEM node becomes a merge candidate, including those from
                            // non-mergeable nodes. A later mergeable node can therefore merge into
                            // them.
                            mergableNodes.Add(pn.cFEM_NodeCached, mergeTolerance);
                        }
                        // Constraint flags are ORed, so several constraint children, or several
                        // nodes merged into one FEM node, add together, and a flag once set is
                        // never cleared. Letters are matched after upper-casing, for example "xz"
                        // restrains X and Z.
                        if (pn.IsConstrained)
                        {
                            foreach (OBRAVOElement pe in pn.Children)
                            {
                                if (pe is OBRAVONodeConstraint)
                                {
                                    string r = pe.GetValueString("LateralConstraints").ToUpper();
                                    pn.cFEM_NodeCached.cXconst = pn.cFEM_NodeCached.cXconst || r.Contains("X");
                                    pn.cFEM_NodeCached.cYconst = pn.cFEM_NodeCached.cYconst || r.Contains("Y");
                                    pn.cFEM_NodeCached.cZconst = pn.cFEM_NodeCached.cZconst || r.Contains("Z");
    
                                    r = pe.GetValueString("RotationConstraints").ToUpper();
                                    pn.cFEM_NodeCached.cXXconst = pn.cFEM_NodeCached.cXXconst || r.Contains("XX");
                                    pn.cFEM_NodeCached.cYYconst = pn.cFEM_NodeCached.cYYconst || r.Contains("YY");
                                    pn.cFEM_NodeCached.cZZconst = pn.cFEM_NodeCached.cZZconst || r.Contains("ZZ");
    
                                    r = pe.GetValueString("RotationHinges").ToUpper();
                                    pn.cFEM_NodeCached.cXXhinge = pn.cFEM_NodeCached.cXXhinge || r.Contains("XX");
                                    pn.cFEM_NodeCached.cYYhinge = pn.cFEM_NodeCached.cYYhinge || r.Contains("YY");
                                    pn.cFEM_NodeCached.cZZhinge = pn.cFEM_NodeCached.cZZhinge || r.Contains("ZZ");
                                }
                            }
    
                        }
                    }
    
                    // Materials are created before beams because each FEM beam takes its material
                    // from cMaterialCached.cFEM_Material.
                    foreach (OBRAVOMaterial lhs in sectionMaterials)
                    {
                        lhs.cFEM_Material = pFEM.AddMaterial();
                        lhs.PopulateMaterial(lhs.cFEM_Material);
                    }
    
                    // A beam becomes an FEM beam only when both ends have FEM nodes and those FEM
                    // nodes differ. A beam whose ends were merged into one node produces no FEM
                    // beam.
                    foreach (OBRAVOBeam pb in beams)
                    {
                        if (pb.cNodeCached1.cFEM_NodeCached != null && pb.cNodeCached2.cFEM_NodeCached != null)
                        {
                            if (pb.cNodeCached1.cFEM_NodeCached != pb.cNodeCached2.cFEM_NodeCached)
                            {
                                pb.cFEM_BeamCached = pFEM.AddBeam();
                                pb.cFEM_BeamCached.cBeamName = pb.Path + pb.SynthDisplayedName(OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY);
                                pb.cFEM_BeamCached.cMaterial = pb.cMaterialCached.cFEM_Material;
                                pb.cFEM_BeamCached.cNode1 = pb.cNodeCached1.cFEM_NodeCached;
                                pb.cFEM_BeamCached.cNode2 = pb.cNodeCached2.cFEM_NodeCached;
                                pb.cFEM_BeamCached.cBeamType = pb.BeamType;
                                pb.cFEM_BeamCached.cTensionCompressionMode = pb.TensionCompressionMode;
                                // The tag links the FEM beam back to its lattice beam element.
                                pb.cFEM_BeamCached.Tag = pb;
                            }
                        }
                    }
    
    
                    //
                    // loads
                    //
                    LoadCase lc = pFEM.cLoadCase;
                    {
                        // Gravity comes from this structure's attributes. The Z component is
                        // negated, matching the sign used for FEM space.
                        lc.cGravitationalAccellerationX = this.GetValueDouble("GravitationalAccellerationX");
                        lc.cGravitationalAccellerationY = this.GetValueDouble("GravitationalAccellerationY");
                        lc.cGravitationalAccellerationZ = -this.GetValueDouble("GravitationalAccellerationZ");
    
                        foreach (OBRAVOBeam pb in beams)
                        {
                            if (pb.IsLoaded)
                            {
                                foreach (OBRAVOElement lhs in pb.Children)
                                {
                                    if (lhs is OBRAVOBeamLoad)
                                    {
                                        // A beam load whose type is not "Uniform" is treated as a
                                        // point load, placed at its "Offset" along the beam.
                                        if (lhs.TypeString == "Uniform")
                                        {
                                            LoadCase.BeamUniformLoad take = lc.AddBeamUniformLoad();
                                            take.cBeamUniformLoadName = lhs.SynthDisplayedName(OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY);
                                            take.cBeam = pb.cFEM_BeamCached;
                                            take.cBeamUniformLoadX = lhs.GetValueDouble("LoadX");
                                            take.cBeamUniformLoadY = lhs.GetValueDouble("LoadY");
                                            take.cBeamUniformLoadZ = lhs.GetValueDouble("LoadZ");
                                        }
                                        else
                                        {
                                            OBRAVOMain.DebugAssert(lhs.TypeString == "Point", "Assert Fails", "BuildFiniteElementModel", 509);
                                            LoadCase.BeamPointLoad take = lc.AddBeamPointLoad();
                                            take.cBeamPointLoadName = lhs.SynthDisplayedName(OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY);
                                            take.cBeam = pb.cFEM_BeamCached;
                                            take.cBeamPointLoadX = lhs.GetValueDouble("LoadX");
                                            take.cBeamPointLoadY = lhs.GetValueDouble("LoadY");
                                            take.cBeamPointLoadZ = lhs.GetValueDouble("LoadZ");
                                            take.cLocation = lhs.GetValueDouble("Offset");
                                        }
                                    }
                                }
                            }
                        }
                        foreach (OBRAVONode lhs in nodes)
                        {
                            if (lhs.IsLoaded)
                            {
                                foreach (OBRAVOElement pe in lhs.Children)
                                {
                                    if (pe is OBRAVONodeLoad)
                                    {
                                        // FindOrAddNodeLoad reuses the load already on that FEM
                                        // node, so several load children, merged nodes, and the
                                        // attacher forces below all add into one node load. The
                                        // name is overwritten by the last contributor.
                                        LoadCase.NodeLoad take = lc.FindOrAddNodeLoad(lhs.cFEM_NodeCached);
                                        take.cNodeLoadName = pe.SynthDisplayedName(OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY);
                                        take.cForceX += pe.GetValueDouble("LoadX");
                                        take.cForceY += pe.GetValueDouble("LoadY");
                                        take.cForceZ += pe.GetValueDouble("LoadZ");
                                        take.cMomentX += pe.GetValueDouble("MomentX");
                                        take.cMomentY += pe.GetValueDouble("MomentY");
                                        take.cMomentZ += pe.GetValueDouble("MomentZ");
                                    }
                                }
                            }
    
                          
                            {
                                // Things attached to the node, such as spans, supply wind, ice,
                                // tension and gravity forces through force summaries.
                                List<OBRAVOElement> elements = lhs.GetFroceGeneratingChildren();
    
                                if (elements != null && elements.Count > 0)
                                {
                                    List<ForceSummary> forces = new List<ForceSummary>();
                                    // do the precomputes
                                    foreach (OBRAVOElement lle in elements)
                                    {
                                        // For each attached element, span tensions are precomputed
                                        // and equalized before its force summaries, and those of
                                        // all its descendants, are collected.
                                        PrecomputeSpanTensions(lle, pLAC);
                                        EqualizeSpanTensions(lle, pLAC);
    
                                        BuildForceSummariesForNodeAttachers(lle, pLAC, ref forces);
                                    }
                                    {
                                        // sum
                                        double fax = 0;
                                        double fay = 0;
                                        double fv = 0;
                                        double fbax = 0;
                                        double fbay = 0;
                                        double ftq = 0;
                                        foreach (ForceSummary cfsi in forces)
                                        {
                                            fax += cfsi.ForceAxisA;
                                            fay += cfsi.ForceAxisB;
                                            fv += cfsi.ForceVertical;
                                            fbax += cfsi.BendingAxisA;
                                            fbay += cfsi.BendingAxisB;
                                            ftq += cfsi.Torque;
                                        }
                                        // A node load is added only if some summed component
                                        // exceeds 0.1 in magnitude. For example, fax = 0.05 with
                                        // everything else zero adds nothing.
                                        if (Math.Abs(fax) > 0.1 || Math.Abs(fay) > 0.1 || Math.Abs(fv) > 0.1 ||
                                            Math.Abs(fbax) > 0.1 || Math.Abs(fbay) > 0.1 || Math.Abs(ftq) > 0.1)
                                        {
                                            LoadCase.NodeLoad take = lc.FindOrAddNodeLoad(lhs.cFEM_NodeCached);
                                            take.cNodeLoadName = "Wind, Ice, Tension, Gravity from attachers on node \"" + lhs.cFEM_NodeCached.cNodeName + "\"";
                                            take.cForceX += fax;
                                            take.cForceY += fay;
                                            take.cForceZ += fv;
                                            // Moment sums are multiplied by 12 before being added,
                                            // while force sums are added unscaled.
                                            take.cMomentX += fbax * 12;
                                            take.cMomentY += fbay * 12;
                                            take.cMomentZ += ftq * 12;
                                        }
                                    }
                                }
                            }
                        }
    
                        // settlement
                        foreach (OBRAVONode lhs in nodes)
                        {
                            if (lhs.IsConstrained)
                            {
                                double l_settlex = 0;
                                double l_settley = 0;
                                double l_settlez = 0;
                                double l_rackx = 0;
                                double l_racky = 0;
                                double l_rackz = 0;
                                foreach (OBRAVOElement lhse in lhs.Children)
                                {
                                    if (lhse is OBRAVONodeConstraint)
                                    {
                                        string r = lhse.GetValueString("LateralConstraints");
                                        if (r.Contains("X"))
                                        {
                                            l_settlex = l_settlex + lhse.GetValueDouble("SettleHeaveX");
                                        }
                                        if (r.Contains("Y"))
                                        {
                                            l_settley = l_settley + lhse.GetValueDouble("SettleHeaveY");
                                        }
                                        if (r.Contains("Z"))
                                        {
                                            l_settlez = l_settlez + lhse.GetValueDouble("SettleHeaveZ");
                                        }
    
                                        string rot = lhse.GetValueString("RotationConstraints");
                                        // A single letter is tested, so a value such as "XX" or
                                        // "XXYY" also matches the one-letter check.
                                        if (rot.Contains("X"))
                                        {
                                            l_rackx = l_rackx + lhse.GetValueDouble("RackingXX");
                                        }
                                        if (rot.Contains("Y"))
                                        {
                                            l_racky = l_racky + lhse.GetValueDouble("RackingYY");
                                        }
                                        if (rot.Contains("Z"))
                                        {
                                            l_rackz = l_rackz + lhse.GetValueDouble("RackingZZ");
                                        }
                                    }
                                }
                                // A record is added only when some component is non-zero.
                                if (l_settlex != 0 || l_settley != 0 || l_settlez != 0 || l_rackx != 0 || l_racky != 0 || l_rackz != 0)
                                {
                                    LoadCase.NodeSettling lns = lc.AddNodeSettling();
                                    lns.cNodeSettlingX = l_settlex;
                                    lns.cNodeSettlingY = l_settley;
                                    lns.cNodeSettlingZ = l_settlez;
                                    lns.cNodeRackingX = l_rackx;
                                    lns.cNodeRackingY = l_racky;
                                    lns.cNodeRackingZ = l_rackz;
                                    lns.cNode = lhs.cFEM_NodeCached;
                                }
                            }
                        }
                    }
                }
    
                // Node-to-beam links are built first, and the structural checks that follow read
                // them. Each failed check adds one error.
                pFEM.BuildNodeToBeamLinks();
                if (pFEM.ConstrainedNodesCount < 1)
                {
                    cErrors.Add("There are no constrained nodes in the model");
                }
                if (!pFEM.AllBeamsAreTerminated)
                {
                    cErrors.Add("Not all beams contain 2 nodes");
                }
                if (!pFEM.AllNodesAreIncludedInStructure)
                {
                    cErrors.Add("Orphan nodes were detected");
                }
                if (!pFEM.AllBeamsAreLegalLength)
                {
                    cErrors.Add("Not all beams have a positive length (after removing node radius)");
                }
                if (!pFEM.StructureIsContiguous)
                {
                    cErrors.Add("The structure is not contiguous");
                }
                if (!pFEM.PrescribedMotionLegal)
                {
                    cErrors.Add("Precribed motion not in constrained axis");
                }
                if (!pFEM.AllDegreesOfFreedomConstrined)
                {
                    cErrors.Add("There must be at least one constraint in each degree of freedom");
                }
            }
            catch (Exception lpe)
            {
                cErrors.Add(lpe.Message);
            }
    
            return cErrors.Count < 1;
        }
        /// <summary>
        /// Walks depth-first, adding the element's high-speed force summary before those of its
        /// children, so pForces ends up holding the element and all its descendants in pre-order.
        /// </summary>
        private void BuildForceSummariesForNodeAttachers(OBRAVOElement pElem, LoadAnalysisConstants pLAC, ref List<ForceSummary> pForces)
        {
            ForceSummary ele = pElem.BuildForceSummary(pLAC, FORCE_SUMMARY_MODE.HIGH_SPEED);
            OBRAVOMain.DebugAssert(ele != null, "Assert Fails", "BuildForceSummariesForNodeAttachers", 678);
            pForces.Add(ele);
            foreach (OBRAVOElement i in pElem.Children)
            {
                BuildForceSummariesForNodeAttachers(i, pLAC, ref pForces);
            }
        }
        /// <summary>
        /// Always reports the same structure type for a lattice.
        /// </summary>
        public override StructureTypes StructureType
        {
            get
            {
                return StructureTypes.Unguyed_Tangent;
            }
        }
        public override string GetSchemaKey()
        {
            return SchemaKey;
        }
        /// <summary>
        /// Key under which the lattice schema is registered and looked up in pModel.cObjects.
        /// </summary>
        public static string SchemaKey = "LatticeStructure";
        public override double GetRealWorldHeightFromButt()
        {
            // The structure itself is the reference base, so its own height from the butt is zero.
            // Node heights are measured from it.
            return 0d; //can't call this.
        }
        /// <summary>
        /// Starts from the base pole schema under this key, then trims it down to the attributes a
        /// lattice needs and adds the lattice-specific ones.
        /// </summary>
        public static void BuildSchemaLatticeStructure(OBRAVOGridModel pModel)
        {
            OBRAVOPole.BuildBasePoleSchema(pModel, SchemaKey);
            OBRAVOGridModel.Object o = pModel.cObjects[SchemaKey];
            o.cLabelColor = Color.Beige;
    
            StringCollection removes = new StringCollection();
            // Only LineOfLead, Pole Number (described as "Structure ID") and Owner are kept. Names
            // to remove are collected first and removed after the loop, so the attribute
            // collection is not changed while it is being enumerated.
            foreach (OBRAVOGridModel.Attribute a in o.cAttributes)
            {
                if (a.cAttrName == "LineOfLead")
                {
                }
                else if (a.cAttrName == "Pole Number")
                {
                    a.cAttrDescription = "Structure ID";
                }
                else if (a.cAttrName == "Owner")
                {
                }
                else
                {
                    removes.Add(a.cAttrName);
                }
            }
            foreach (string s in removes)
            {
                o.RemoveAttr(s);
            }
            // The remaining inherited attributes are moved onto this class name.
            foreach (OBRAVOGridModel.Attribute a in o.cAttributes)
            {
                a.cClassName = SchemaKey;
            }
            { 
                // Render sizes use trackers from 1 to 30 inches in 0.25 steps. Nodes default to 12
                // and beams to 6, with defaults written in invariant culture so the stored text
                // does not depend on locale.
                OBRAVOGridModel.Attribute nr = o.AddAttrDef("NodeRenderDiam", "Node render diameter", OBRAVOGridModel.Attribute.ATTR_TYPE.TRACKERZ, 50);
                nr.DisplayedName = "Node Render (in)";
                nr.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;
                nr.cTrackerRangeMin = 1;
                nr.cTrackerRangeMax = 30;
                nr.cUnsigned = true;
                nr.cTrackingRate = .25;
                nr.cDefaultValue = 12.ToString(CultureInfo.InvariantCulture);
                nr.cFormat = "0.00";
    
                nr = o.AddAttrDef("BeamRenderDiam", "Beam render diameter", OBRAVOGridModel.Attribute.ATTR_TYPE.TRACKERZ, 50);
                nr.DisplayedName = "Beam Render (in)";
                nr.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;
                nr.cTrackerRangeMin = 1;
                nr.cTrackerRangeMax = 30;
                nr.cUnsigned = true;
                nr.cTrackingRate = .25;
                nr.cDefaultValue = 6.ToString(CultureInfo.InvariantCulture);
                nr.cFormat = "0.00";
    
    
                nr = o.AddAttrDef("RenderLoads", "Render loads", OBRAVOGridModel.Attribute.ATTR_TYPE.BOOLEAN, 50);
                nr.DisplayedName = "Render Loads";
                nr.cDefaultValue = "Yes";
            }
            // The three gravity components are grouped under "Gravity". They are stored in inches
            // per second squared and shown in feet or meters per second squared.
            string GravGroup = "Gravity";
            {
                OBRAVOGridModel.Attribute nr = o.AddAttrDef("GravitationalAccellerationX", "GravitationalAccellerationX", OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT, 50);
                nr.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_PERSEC_PERSEC_display_as_FEET_PERSEC_PERSEC_or_METERS_PERSEC_PERSEC;
                nr.DisplayedName = "Grav Accel X (ft/s/s)"; 
                nr.cFormat = "0.000";
                nr.cDefaultValue = "0";
                nr.cGroup = GravGroup;
    
                OBRAVOGridModel.Attribute g = o.AddAttrDef("GravitationalAccellerationY", "GravitationalAccellerationY", OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT, 50);
                g.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_PERSEC_PERSEC_display_as_FEET_PERSEC_PERSEC_or_METERS_PERSEC_PERSEC;
                g.DisplayedName = "Grav Accel Y (ft/s/s)";
                g.cFormat = "0.000";
                g.cDefaultValue = "0";
                g.cGroup = GravGroup;
    
                OBRAVOGridModel.Attribute z = o.AddAttrDef("GravitationalAccellerationZ", "GravitationalAccellerationZ", OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT, 50);
                z.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_PERSEC_PERSEC_display_as_FEET_PERSEC_PERSEC_or_METERS_PERSEC_PERSEC;
                z.DisplayedName = "Grav Accel Z (ft/s/s)";
                z.cFormat = "0.000";
                z.cDefaultValue = 2.6811666666666665.ToString(CultureInfo.InvariantCulture);
                z.cGroup = GravGroup;
            }
        }
        /// <summary>
        /// Only sections, environment, notes and linked URIs can be added under a lattice
        /// structure.
        /// </summary>
        public PPLLatticeStructure(OBRAVOSchema pSchema)
            : base(pSchema)
        {
            LegalChildren_Add(typeof(OBRAVOLatticeSection));
            LegalChildren_Add(typeof(OBRAVOEnvironment));
            LegalChildren_Add(typeof(OBRAVONotes));
            LegalChildren_Add(typeof(OBRAVOLinkedURI));
        }
        /// <summary>
        /// Returns OK without showing anything, so creating or substituting a lattice needs no
        /// dialog input.
        /// </summary>
        public override DialogResult CreateNewElementFromScratchOrSubstitute(OBRAVOMain pParentWindow, bool pCreate)
        {
            return DialogResult.OK;
        }
        /// <summary>
        /// Counts only direct children that are OBRAVOPole instances, not deeper descendants.
        /// </summary>
        public int NumPoles
        {
            get
            {
                int answer = 0;
                foreach (OBRAVOElement t in this.Children)
                {
                    if (t is OBRAVOPole)
                    {
                        answer++;
                    }
                }
                return answer;
            }
        }
        /// <summary>
        /// Inventory mode shows the "Pole Number" attribute, which the schema labels "Structure
        /// ID". Every other mode shows a fixed label.
        /// </summary>
        public override string SynthDisplayedName(OBRAVOElement.DISPLAY_NAME_MODE pMode)
        {
            if (pMode == DISPLAY_NAME_MODE.INVENTORY)
            {
                return "Structure ID:" + GetValueString("Pole Number");
            }
            return "Lattice Structure";
        }
        public override int ImageIndex(OBRAVOMain pOBRAVOMain, DISPLAY_NAME_MODE pMode)
        {
            return 79; // current structure 
        }
        /// <summary>
        /// Nothing is drawn for an inactive version. Otherwise each child except notes and linked
        /// URIs draws its own mesh, using the same tilt, offset and setting depth values passed in.
        /// </summary>
        public override void AddMesh3D(System.Windows.Media.Media3D.Model3DGroup pGroup, double pPoleTiltDirection, double pPoleTiltAmountInRadians, double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth)
        {
            if (!ActiveVersion)
            {
                return;
            }
            foreach (OBRAVOElement i in this.Children)
            {
                // object recurses
                if (!(i is OBRAVONotes) && !(i is OBRAVOLinkedURI))
                {
                    double pti = pPoleTiltDirection;
                    double ptir = pPoleTiltAmountInRadians;
                    double pod = pPoleOffsetDirection;
                    double po = pPoleOffset;
                    double psd = pPoleSettingDepth;
                    i.AddMesh3D(pGroup, pti, ptir, pod, po, psd);
                }
            }
        }
        /// <summary>
        /// Unlike the mesh pass, every child, notes and links included, is asked for labels when
        /// the version is active.
        /// </summary>
        public override void AddLabels3D(System.Windows.Media.Media3D.Model3DGroup pGroup, double pPoleTiltDirection, double pPoleTiltAmountInRadians, double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth)
        {
            if (!ActiveVersion)
            {
                return;
            }
            foreach (OBRAVOElement i in this.Children)
            {
                // object recurses
                double pti = pPoleTiltDirection;
                double ptir = pPoleTiltAmountInRadians;
                double pod = pPoleOffsetDirection;
                double po = pPoleOffset;
                double psd = pPoleSettingDepth;
                i.AddLabels3D(pGroup, pti, ptir, pod, po, psd);
            }
        }
    }
}
