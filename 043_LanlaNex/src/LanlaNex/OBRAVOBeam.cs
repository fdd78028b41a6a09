/*
 * Models a two-node beam inside a lattice structure. The beam's end nodes and material are stored
 * only as name strings. They are resolved on demand by walking up the parent chain to the
 * enclosing lattice section and looking the names up in that section's dictionaries. Every
 * geometric query goes through GetNode1 and GetNode2 and falls back to a zero or default result
 * when either node cannot be resolved. The attribute names that BuildSchema registers are the same
 * strings the getters and rendering code read back. Rendering draws the beam as a gray cylinder
 * and then recurses into its children.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using System.Windows.Media.Media3D;
using PriteNex;

namespace LanlaNex
{
    public class PPLBeam : OBRAVOElement
    {
        public OBRAVONode                  cNodeCached1            = null;
        public OBRAVONode                  cNodeCached2            = null;
        public OBRAVOMaterial              cMaterialCached         = null;
        public PriteNex.Beam cFEM_BeamCached   = null;

        // Wind Projected Area
        //---------------------------------------------------------------------
        public override double ProjectedWindArea(LoadAnalysisConstants pLAC, bool pIncludeChildren)
        {
            double Area = 0.0;
            if (pIncludeChildren)
            {
                foreach (OBRAVOElement pElem in Children)
                {
                    Area += pElem.ProjectedWindArea(pLAC, pIncludeChildren);
                }
            }
            return Area;
        }
        /// <summary>
        /// Like ProjectedWindArea, the beam adds no weight of its own. It only totals its
        /// children's weights when pIncludeChildren is true, and otherwise returns 0.0.
        /// </summary>
        public override double ElementWeightInLbs(LoadAnalysisConstants pLAC, bool pIncludeChildren)
        {
            double Weight = 0.0;
            if (pIncludeChildren)
            {
                foreach (OBRAVOElement pElem in Children)
                {
                    Weight += pElem.ElementWeightInLbs(pLAC, pIncludeChildren);
                }
            }
            return Weight;
        }

        // CreateNewElementFromScratchOrSubstitute
        //--------------------------------------------------------------------------
        public override DialogResult CreateNewElementFromScratchOrSubstitute(OBRAVOMain pParentWindow, bool pCreate)
        {
            // The form is disposed when the using block ends. Tag is set to this beam before the
            // dialog opens, and after the dialog it is checked for an OBRAVOBeam. OK is returned
            // only when the dialog was accepted and that check passes; every other outcome maps to
            // Cancel.
            using (OBRAVONewElementForm tForm = new OBRAVONewElementForm(pParentWindow, this, pCreate))
            {
                pParentWindow.SetToolFormPosition(tForm, false);
                tForm.Tag = this;
                if (tForm.ShowDialog() == DialogResult.OK && tForm.Tag is OBRAVOBeam)
                {
                    return DialogResult.OK;
                }
            }
            return DialogResult.Cancel;
        }

        // Ctor
        //-------------------------------------------------------------------------------------------
        public PPLBeam(OBRAVOSchema pSchema) : base (pSchema)
        {
            // These registrations set which child element types a beam may hold: loads, notes and
            // linked URIs.
            LegalChildren_Add(typeof(OBRAVOBeamLoad));
            LegalChildren_Add(typeof(OBRAVONotes));
            LegalChildren_Add(typeof(OBRAVOLinkedURI));
        }

        // GetSchemaKey()
        //-----------------------------------------------------------------------------
        public override string GetSchemaKey()
        {
            // Returns this class's SchemaKey, "Beam", which hides the base class's static field of
            // the same name.
            return SchemaKey;
        }

        // Serialize()
        //-----------------------------------------------------------------------------
        public override void Serialize(OBRAVOSerializer pSerializer)
        {
            // The base attributes are processed first. Only when storing does ConstrainCoordinates
            // run, after base serialization, so loading is unaffected.
            base.Serialize(pSerializer);
            if (pSerializer.Mode == OBRAVOSerializer.SERIALIZE_MODE.STORING)
            {
                ConstrainCoordinates(string.Empty);
            }
        }

        // ModifyAttributeDisplay()
        // is overriden by specific elements
        // returns the attribute display modification for this element
        //------------------------------------------------------------------------------
        public override AttributeDisplayModification ModifyAttributeDisplay(OBRAVOGridModel.Attribute pAttribute)
        {
            // by default, show everything
            if (cSubstituteMode && !pAttribute.IncludeWhenSubstituting)
            {
                // The checks run in order and the first match wins. In substitute mode, attributes
                // not flagged for substitution are read-only before any other rule is considered.
                // Returning null leaves the attribute's display unchanged.
                return AttrModRO();
            }
            else if(WindDragCoefficientAttrMod(pAttribute) != null)
            {
                return WindDragCoefficientAttrMod(pAttribute);
            }
            // Rendering attributes are shown as not applicable unless this beam's
            // OverrideRendering flag is set. This matches RenderDiam, which ignores an element's
            // BeamRenderDiam unless that element overrides rendering.
            if (pAttribute.cAttrName.EndsWith("RenderDiam") ||
                pAttribute.cAttrName.StartsWith("RenderLoad"))
            {
                if (!GetValueBoolean("OverrideRendering"))
                {
                    return AttrModNA();
                }
            }
            return null;
        }
        //------------------------------------------------------
        public bool IsLoaded
        {
            get
            {
                // A beam counts as loaded as soon as any direct child is an OBRAVOBeamLoad.
                // Grandchildren are not examined.
                foreach(OBRAVOElement pChild in Children)
                {
                    if (pChild is OBRAVOBeamLoad)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        // NodesLegal()
        //------------------------------------------------------------------
        public bool NodesLegal()
        {
            // A beam is legal only when both node names resolve in the enclosing section and
            // resolve to different objects. Both names are looked up in the same dictionary, so
            // giving Node1 and Node2 the same name makes the beam illegal.
            OBRAVONode node1 = GetNode1();
            OBRAVONode node2 = GetNode2();
            if (node1 == null) { return false; }
            if (node2 == null) { return false; }
            if (node1 == node2) { return false; }
            return true;
        }

        // ContainsNode()
        //------------------------------------------------------------------
        public bool ContainsNode(OBRAVONode pNode)
        {
            // Matching is by node name, not by object reference, so a different node object with
            // the same name also matches. pNode must not be null because its Name is read first.
            string pName = pNode.Name;
            OBRAVONode nn1 = GetNode1();
            OBRAVONode nn2 = GetNode2();
            if (nn1 != null)
            {
                if (nn1.Name == pName)
                {
                    return true;
                }
            }
            if (nn2 != null)
            {
                if (nn2.Name == pName)
                {
                    return true;
                }
            }
            return false;
        }

        // MinZ
        //-----------------------------------------------
        public double MinZ
        {
            get
            {
                // When either node is missing, a debug assertion fires and the property returns
                // 0.0 rather than throwing.
                OBRAVONode node1 = GetNode1();
                OBRAVONode node2 = GetNode2();
                OBRAVOMain.DebugAssert(node1 != null);
                OBRAVOMain.DebugAssert(node2 != null);
                if (node1 == null || node2 == null) { return 0.0; }
                return Math.Min(node1.Z, node2.Z);
            }
        }

        // MaxZ
        //-----------------------------------------------
        public double MaxZ
        {
            get
            {
                // Same fallback as MinZ: assert in debug and return 0.0 if either node cannot be
                // resolved.
                OBRAVONode node1 = GetNode1();
                OBRAVONode node2 = GetNode2();
                OBRAVOMain.DebugAssert(node1 != null);
                OBRAVOMain.DebugAssert(node2 != null);
                if (node1 == null || node2 == null) { return 0.0; }
                return Math.Max(node1.Z, node2.Z);
            }
        }

        // Center
        //-----------------------------------------------
        public System.Windows.Media.Media3D.Point3D Center
        {
            get
            {
                // The center is the component-wise midpoint of the two nodes. For example, nodes
                // at (0,0,0) and (4,2,10) give (2,1,5). If either node is missing, the origin is
                // returned.
                OBRAVONode node1 = GetNode1();
                OBRAVONode node2 = GetNode2();
                OBRAVOMain.DebugAssert(node1 != null);
                OBRAVOMain.DebugAssert(node2 != null);
                if (node1 == null || node2 == null) 
                { 
                    return new System.Windows.Media.Media3D.Point3D(0.0, 0.0, 0.0);
                }
                return new System.Windows.Media.Media3D.Point3D((node1.X + node2.X) / 2.0, (node1.Y + node2.Y) / 2.0, (node1.Z + node2.Z) / 2.0);
            }
        }

        // GetSection()
        //--------------------------------------------------------------
        public OBRAVOLatticeSection GetSection()
        {
            // The walk starts at the beam itself and climbs through parents until it reaches a
            // lattice section. If it reaches the root without finding one, it asserts and returns
            // null.
            OBRAVOElement pWalkUp = this;
            while (!(pWalkUp is OBRAVOLatticeSection))
            {
                pWalkUp = pWalkUp.Parent;
                if (pWalkUp == null)
                {
                    OBRAVOMain.DebugAssert(false);
                    return null;
                }
            }
            return pWalkUp as OBRAVOLatticeSection;
        }

        // PointAtZ()
        //
        // Returns the 3D point associated with the passed in elevation (pZ).  
        //
        //---------------------------------------------------------------------
        public System.Windows.Media.Media3D.Point3D PointAtZ(double pZ)
        {
            // The result is linear interpolation between the nodes, with each node weighted by the
            // other node's vertical distance from pZ. For example, with node1.Z = 10, node2.Z = 0
            // and pZ = 4, dhigh = 6 and dlow = 4. Z becomes (10*4 + 0*6)/10 = 4, and an X of 2 at
            // node1 and 0 at node2 becomes 0.8.
            OBRAVONode node1 = GetNode1();
            OBRAVONode node2 = GetNode2();
            OBRAVOMain.DebugAssert(node1 != null);
            OBRAVOMain.DebugAssert(node2 != null);
            if (node1 == null || node2 == null)
            {
                return new System.Windows.Media.Media3D.Point3D(0.0, 0.0, 0.0);
            }
            double dhigh = Math.Abs(node1.Z - pZ);
            double dlow = Math.Abs(node2.Z - pZ);
            return new System.Windows.Media.Media3D.Point3D(
                (node1.X * dlow + node2.X * dhigh) / (dhigh + dlow), 
                (node1.Y * dlow + node2.Y * dhigh) / (dhigh + dlow),
                (node1.Z * dlow + node2.Z * dhigh) / (dhigh + dlow));
        }

        // NearestPoint()
        //
        // returns the nearest point (and distance) to this beam
        //
        //-------------------------------------------------------
        public System.Windows.Media.Media3D.Point3D NearestPoint(OBRAVONode pNode, ref double pDistance)
        {
            OBRAVONode node1 = GetNode1();
            OBRAVONode node2 = GetNode2();
            OBRAVOMain.DebugAssert(node1 != null);
            OBRAVOMain.DebugAssert(node2 != null);
            // When a node is missing, pDistance is set to a large fixed value so that callers
            // comparing distances will not pick this beam. The origin is returned as the point.
            if (node1 == null || node2 == null)
            {
                pDistance = 9.999999E+06;
                return new System.Windows.Media.Media3D.Point3D(0.0, 0.0, 0.0);
            }
            System.Windows.Media.Media3D.Point3D p = pNode.Location;
            System.Windows.Media.Media3D.Point3D s1 = node1.Location;
            System.Windows.Media.Media3D.Point3D s2 = node2.Location;

            // The segment query fills the projected point and the distance through ref parameters.
            // The extra output n is not used by this method.
            double xint, yint, zint;
            double n;
            xint = yint = zint = n = 0.0;
            Geo.PointNearLseg3D(s1.X, s1.Y, s1.Z, s2.X, s2.Y, s2.Z, p.X, p.Y, p.Z, ref xint, ref yint, ref zint, ref pDistance, ref n);
            return new System.Windows.Media.Media3D.Point3D(xint, yint, zint);
        }

        // BeamType
        //------------------------------------
        public PriteNex.Beam.BEAM_TYPE BeamType
        {
            get
            {
                // The match is case-insensitive on the stored text. Any value containing "TRUS"
                // gives TRUSS, and anything else, including an empty string, gives FRAME.
                if (GetValueString("BeamType").ToUpper().Contains("TRUS"))
                {
                    return Beam.BEAM_TYPE.TRUSS;
                }
                else
                {
                    return Beam.BEAM_TYPE.FRAME;
                }
            }
        }

        // TensionCompressionMode
        //------------------------------------
        public PriteNex.Beam.TENSION_COMPRESSION_MODE TensionCompressionMode
        {
            get
            {
                // COMP is tested before TENS. The enum texts "Compression Only" and "Tension Only"
                // from BuildSchema map to their modes, and "Standard" or any unmatched text falls
                // through to STANDARD.
                string mode = GetValueString("Mode").ToUpper();
                if (mode.Contains("COMP"))
                {
                    return Beam.TENSION_COMPRESSION_MODE.COMPRESSION_ONLY;
                }
                else if (mode.Contains("TENS"))
                {
                    return Beam.TENSION_COMPRESSION_MODE.TENSION_ONLY;
                }
                return Beam.TENSION_COMPRESSION_MODE.STANDARD;
            }
        }

        // BuildSchema()
        //----------------------------------------------------------------------------------------
        public new static string SchemaKey = "Beam";
        public static new void BuildSchema(OBRAVOGridModel pModel)
        {
            // Registers the attribute definitions for the "Beam" object. The Mode and BeamType
            // enum texts must keep containing COMP/TENS and TRUS, because the getters above parse
            // them by substring.
            OBRAVOGridModel.Object lObject = new OBRAVOGridModel.Object();
            lObject.cObjectName = SchemaKey;
            lObject.cLabelColor = System.Drawing.Color.Silver;

            OBRAVOGridModel.Attribute attrDescription = lObject.AddAttrDef("Description", "Description of the beam", OBRAVOGridModel.Attribute.ATTR_TYPE.STRING, 50);
            attrDescription.DisplayedName = "Description";
            attrDescription.cDefaultValue = "Beam Element";

            OBRAVOGridModel.Attribute attrName = lObject.AddAttrDef("Name", "Name of the beam", OBRAVOGridModel.Attribute.ATTR_TYPE.STRING, 50);
            attrName.DisplayedName = "Name";
            attrName.cDefaultValue = "<tbd>";

            OBRAVOGridModel.Attribute attrNode1 = lObject.AddAttrDef("Node1", "Node 1", OBRAVOGridModel.Attribute.ATTR_TYPE.STRING, 50);
            attrNode1.DisplayedName = "Node 1";
            attrNode1.cDefaultValue = "<node 1>";

            OBRAVOGridModel.Attribute attrNode2 = lObject.AddAttrDef("Node2", "Node 2", OBRAVOGridModel.Attribute.ATTR_TYPE.STRING, 50);
            attrNode2.DisplayedName = "Node 2";
            attrNode2.cDefaultValue = "<node 1>";

            OBRAVOGridModel.Attribute attrMaterial = lObject.AddAttrDef("Material", "Material", OBRAVOGridModel.Attribute.ATTR_TYPE.STRING, 50);
            attrMaterial.DisplayedName = "Material";
            attrMaterial.cDefaultValue = "<material>";

            OBRAVOGridModel.Attribute attrMode = lObject.AddAttrDef("Mode", "Capacity Mode", OBRAVOGridModel.Attribute.ATTR_TYPE.ENUMERATED, 10);
            attrMode.DisplayedName = "Mode";
            attrMode.AddEnumValue("Standard");
            attrMode.AddEnumValue("Compression Only");
            attrMode.AddEnumValue("Tension Only"); 
            attrMode.cDefaultValue = "Standard";

            OBRAVOGridModel.Attribute attrBeamType = lObject.AddAttrDef("BeamType", "Beam Type", OBRAVOGridModel.Attribute.ATTR_TYPE.ENUMERATED, 10);
            attrBeamType.DisplayedName = "Type";
            attrBeamType.AddEnumValue("Frame");
            attrBeamType.AddEnumValue("Truss");
            attrBeamType.cDefaultValue = "Frame";

            string lRenderingGroup = "Rendering";
            OBRAVOGridModel.Attribute attrOverrideRendering = lObject.AddAttrDef("OverrideRendering", "Indicates if the rendering is controlled by this section", OBRAVOGridModel.Attribute.ATTR_TYPE.BOOLEAN, 10);
            attrOverrideRendering.cDefaultValue = "No";
            attrOverrideRendering.DisplayedName = "Override Rendering";
            attrOverrideRendering.cGroup = lRenderingGroup;

            // The render diameter is stored in inches and edited with a tracker from 1 to 30 in
            // steps of 0.25, defaulting to 12. RenderDiam also clamps it to at least 1.0.
            OBRAVOGridModel.Attribute attrBeamRenderDiam = lObject.AddAttrDef("BeamRenderDiam", "Node render diameter", OBRAVOGridModel.Attribute.ATTR_TYPE.TRACKERZ, 50);
            attrBeamRenderDiam.DisplayedName = "Beam Render (in)";
            attrBeamRenderDiam.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;
            attrBeamRenderDiam.cTrackerRangeMin = 1.0;
            attrBeamRenderDiam.cTrackerRangeMax = 30.0;
            attrBeamRenderDiam.cUnsigned = true;
            attrBeamRenderDiam.cTrackingRate = 0.25;
            attrBeamRenderDiam.cDefaultValue = "12";
            attrBeamRenderDiam.cFormat = "0.00";
            attrBeamRenderDiam.cGroup = lRenderingGroup;

            // Every attribute defined here, including Name and Description, is marked as non-core.
            foreach (OBRAVOGridModel.Attribute pAttr in lObject.cAttributes)
            {
                pAttr.IsCoreAttribute = false;
            }

            pModel.cObjects.Add(SchemaKey, lObject);
        }

        // Path()
        //-------------------------------------------------------
        public string Path
        {
            get
            {
                // Names are prepended while climbing, so the outermost ancestor comes first. For
                // example, a beam in section "S1" inside group "G" gives "G.S1.", with a trailing
                // dot. The walk stops before the lattice structure, and groups or sections with
                // blank names are skipped.
                string rv = string.Empty;
                for (OBRAVOElement pElem = Parent; pElem != null; pElem = pElem.Parent)
                {
                    if (pElem is OBRAVOLatticeStructure)
                    {
                        // stop when you reach the STRUCTURE
                        // don't include structure name in path
                        break;
                    }
                    if (pElem is OBRAVOLatticeGroup || pElem is OBRAVOLatticeSection)
                    {
                        string pName = pElem.GetValueString("Name").Trim();
                        if (pName != string.Empty)
                        {
                            rv = pName + "." + rv;
                        }
                    }
                }
                return rv;
            }
        }

        // GetLatticeSection()
        //-------------------------------------------------
        public OBRAVOLatticeSection GetLatticeSection(OBRAVOElement pElem)
        {
            // This is a recursive variant of GetSection that starts from pElem rather than from
            // this beam. It returns null for a null argument or when the root is reached, without
            // asserting.
            if (pElem == null)
            {
                return null;
            }
            if (pElem is OBRAVOLatticeSection)
            {
                return pElem as OBRAVOLatticeSection;
            }
            if (pElem.Parent == null)
            {
                return null;
            }
            return GetLatticeSection(pElem.Parent);
        }

        // SynthDisplayedName()
        //--------------------------------------
        public override string SynthDisplayedName(DISPLAY_NAME_MODE pMode)
        {
            // A blank name falls back to the description. For example, a beam named B1 on nodes N1
            // and N2 with material Steel displays as "B1  N1 N2  (Steel)".
            string Name = GetValueString("Name");
            if (Name.Trim() == string.Empty)
            {
                Name = DescriptionString;
            }
            return Name + "  " + GetValueString("Node1") + " " + GetValueString("Node2") + "  (" + GetValueString("Material") + ")";
        }

        // ImageIndex()
        //-------------------------------------------------------------
        public override int ImageIndex(OBRAVOMain pOBRAVOMain, DISPLAY_NAME_MODE pMode)
        {
            return 86;
        }

        // GetRealWorldHeightFromButt()
        //---------------------------------------------------
        public override double GetRealWorldHeightFromButt()
        {
            // The beam's height is that of its lower endpoint. If either node cannot be resolved,
            // 0.0 is returned.
            OBRAVONode node1 = GetNode(GetValueString("Node1"));
            OBRAVONode node2 = GetNode(GetValueString("Node2"));
            if (node1 != null && node2 != null)
            {
                return Math.Min(node1.GetRealWorldHeightFromButt(), node2.GetRealWorldHeightFromButt());
            }
            else
            {
                return 0.0;
            }
        }

        // FilterableByHeightOrAngle()
        //---------------------------------------------------------
        public override bool FilterableByHeightOrAngle()
        {
            return true;
        }

        // GetNode1()
        //------------------------------------------------
        public OBRAVONode GetNode1()
        {
            return GetNode(GetValueString("Node1"));
        }

        // GetNode2()
        //------------------------------------------------
        public OBRAVONode GetNode2()
        {
            return GetNode(GetValueString("Node2"));
        }

        // GetNode()
        //----------------------------------------------------------
        public OBRAVONode GetNode(string pNodeName)
        {
            // A node is resolved by exact name in the nearest enclosing lattice section's cNodes.
            // Null is returned when there is no such section or no node of that name.
            OBRAVOElement pWalkup = this;
            while (!(pWalkup is OBRAVOLatticeSection))
            {
                pWalkup = pWalkup.Parent;
                if (pWalkup == null)
                {
                    OBRAVOMain.DebugAssert(false, "Lattice section not found");
                    return null;
                }
            }
            OBRAVOLatticeSection pSection = pWalkup as OBRAVOLatticeSection;
            OBRAVONode pNode = null;
            if (pSection.cNodes.TryGetValue(pNodeName, out pNode))
            {
                return pNode;
            }
            return null;
        }

        // GetMaterial()
        //---------------------------------------------------------------------
        public OBRAVOMaterial GetMaterial(string pMaterialName)
        {
            // material could be of the form <section>.<material> if the material is 
            // not from this section
            if (pMaterialName.Contains("."))
            {
                // A dotted name is only accepted when it splits into exactly two parts. For
                // example, "Upper.A36" looks up material "A36" in section "Upper", while "A.B.C"
                // yields null. Both parts are trimmed before the lookup.
                string[] toks = pMaterialName.Split(new char [] { '.' });
                if (toks.Length == 2)
                {
                    return GetMaterial(toks[0].Trim(), toks[1].Trim());
                }
                return null;
            }
            else
            {
                // An undotted material name is looked up in the beam's own enclosing lattice
                // section.
                OBRAVOElement pWalkup = this;
                while (!(pWalkup is OBRAVOLatticeSection))
                {
                    pWalkup = pWalkup.Parent;
                    if (pWalkup == null)
                    {
                        OBRAVOMain.DebugAssert(false, "Lattice section not found");
                        return null;
                    }
                }
                OBRAVOLatticeSection pSection = pWalkup as OBRAVOLatticeSection;
                OBRAVOMaterial pMaterial = null;
                if (pSection.cMaterials.TryGetValue(pMaterialName, out pMaterial))
                {
                    return pMaterial;
                }
                return null;
            }
        }

        // GetMaterial()
        //--------------------------------------------------------------------------------------
        public OBRAVOMaterial GetMaterial(string pSectionName, string pMaterialName)
        {
            // Only lattice and multi-pole structures are searched. For any other main structure,
            // the result is null.
            OBRAVOPole pStructure = this.GetMainStructure();

            // structure might not be a lattice structure, e.g. another pole type
            if (!((pStructure is OBRAVOLatticeStructure) || (pStructure is OBRAVOMultiPoleStructure)))
            {
                return null;
            }

            OBRAVOLatticeSection pLatticeSection = null;
            // Only direct children of the structure are considered. The first lattice section
            // whose Name equals pSectionName exactly wins.
            foreach (OBRAVOElement pElem in pStructure.Children)
            {
                if(pElem is OBRAVOLatticeSection &&
                   pElem.GetValueString("Name") == pSectionName)
                {
                    pLatticeSection = pElem as OBRAVOLatticeSection;
                    break;
                }
            }
            if (pLatticeSection == null)
            {
                return null;
            }
            OBRAVOMaterial pMaterial = null;
            if(pLatticeSection.cMaterials.TryGetValue(pMaterialName, out pMaterial))
            {
                return pMaterial;
            }
            return null;
        }

        // RenderDiam
        //---------------------------------------------------------
        private double RenderDiam
        {
            get
            {
                // The walk climbs from the beam upward. The first element whose OverrideRendering
                // reads as true supplies the diameter. Otherwise the lattice structure's own
                // BeamRenderDiam is used even without an override, and 8.0 is returned only when
                // no structure is reached. For example, a section overriding with 0.5 yields 1.0
                // after the clamp.
                for (OBRAVOElement pElem = this; pElem != null; pElem = pElem.Parent)
                {
                    bool b;
                    if (pElem.TryGetValueBoolean("OverrideRendering", out b))
                    {
                        if (b)
                        {
                            return Math.Max(1.0, pElem.GetValueDouble("BeamRenderDiam"));
                        }
                    }
                    if (pElem is OBRAVOLatticeStructure)
                    {
                        return Math.Max(1.0, pElem.GetValueDouble("BeamRenderDiam"));
                    }
                }
                return 8.0;
            }
        }

        // AddMesh3D()
        //--------------------------------------------------
        public override void AddMesh3D(Model3DGroup pGroup, double pPoleTiltDirection, double pPoleTiltAmountInRadians, double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth)
        {
            // The filter state is reset before FilterShow is read. A filtered-out beam returns
            // early, so its children are not drawn either.
            FilterAppliedToThisElementReset();
            if (!FilterShow)
            {
                return;
            }

            // pole xyz is already measured from the surface
            OBRAVONode node1 = GetNode(GetValueString("Node1"));
            OBRAVONode node2 = GetNode(GetValueString("Node2"));
            if (node1 != null && node2 != null)
            {
                // Only the pole offset is applied to the cylinder. The tilt values are not used
                // for the beam itself and are only passed on to the children.
                OBRAVOMeshHelper pmh = new OBRAVOMeshHelper(0, 0, pPoleOffsetDirection, pPoleOffset, 0);
                DiffuseMaterial tGrayMaterial = new DiffuseMaterial(System.Windows.Media.Brushes.Gray);
                // RenderDiam is a diameter, so halving it gives the cylinder radius used at both
                // ends.
                double r = RenderDiam / 2.0;
                MeshGeometry3D mg3d = pmh.Cylinder(4, r, r, node1.GetViewportCoordinate(), node2.GetViewportCoordinate(), true, true);
                GeometryModel3D gm = null;
                if (Highlighted) {
                   gm = new GeometryModel3D(mg3d, GetHighlightMaterial());
                }
                else {
                   gm = new GeometryModel3D(mg3d, tGrayMaterial);
                }
                // The geometry and the gray material are recorded in the displayed lists as well
                // as being added to the scene group.
                DisplayedGeometries.Add(gm);
                DisplayedMaterials.Add(tGrayMaterial);
                pGroup.Children.Add(gm);
            }
            // do the children no matter what
            foreach (OBRAVOElement pChild in Children)
            {
                pChild.AddMesh3D(pGroup, pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);
            }
        }

        // AddLabels3D()
        //------------------------------------------------------
        public override void AddLabels3D(Model3DGroup pGroup, double pPoleTiltDirection, double pPoleTiltAmountInRadians, double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth)
        {
            // The filter is not reset here, so FilterShow is read as it currently stands. The beam
            // draws no label of its own and only forwards the call to its children.
            if (!FilterShow)
            {
                return;
            }
            foreach (OBRAVOElement pChild in Children)
            {
                pChild.AddLabels3D(pGroup, pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);
            }
        }

        // FillElementInfo()
        //---------------------------------------------------------------------------------------
        public override bool FillElementInfo(ReportItems.ElementInfo pElementInfo, PoleLoadInfo pPoleLoadInfo)
        {
            // Description and type are filled only when both arguments are non-null. The method
            // returns false in every case, including after filling those fields.
            if (pElementInfo == null || pPoleLoadInfo == null)
            {
                return false;
            }
            pElementInfo.Description = DescriptionString;
            pElementInfo.Type = GetSchemaKey();

            return false;
        }

    }
}
