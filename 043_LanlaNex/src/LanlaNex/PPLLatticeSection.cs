global using OBRAVOLatticeSection = LanlaNex.PPLLatticeSection;

using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LanlaNex
{
    /// <summary>
    /// One section of a lattice structure: its nodes, beams and materials (directly or in lattice
    /// groups) stand at CoordinateZ above the butt. Beams name their nodes and materials within
    /// the section, so the section keeps them by name while the structure's model is built.
    /// </summary>
    public class PPLLatticeSection : PPLElement
    {
        public static string SchemaKey = "LatticeSection";

        public Dictionary<string, PPLNode> cNodes = new Dictionary<string, PPLNode>();
        public Dictionary<string, PPLMaterial> cMaterials = new Dictionary<string, PPLMaterial>();
        public List<string> Errors = new List<string>();

        public PPLLatticeSection(PPLSchema pSchema)
            : base(pSchema)
        {
            LegalChildren_Add(typeof(PPLLatticeGroup));
            LegalChildren_Add(typeof(PPLNode));
            LegalChildren_Add(typeof(PPLBeam));
            LegalChildren_Add(typeof(PPLMaterial));
            LegalChildren_Add(typeof(PPLNotes));
            LegalChildren_Add(typeof(PPLLinkedURI));
        }

        public override string GetSchemaKey() { return SchemaKey; }

        public string Name
        {
            get { return GetValueString("Name"); }
            set { SetValue("Name", value); }
        }

        public void AddError(string pError)
        {
            Errors.Add(pError);
        }

        /// <summary>
        /// Collects the nodes (by full name, as beams give them) and the materials (by name) found
        /// below pElem; called with the section itself, which first drops what an earlier build
        /// collected, errors included. A name met twice is an error.
        /// </summary>
        public void BuildMaterialsAndNodes(PPLElement pElem)
        {
            if (pElem == this)
            {
                cNodes.Clear();
                cMaterials.Clear();
                Errors.Clear();
            }
            foreach (PPLElement lChild in pElem.Children)
            {
                if (lChild is PPLNode)
                {
                    PPLNode lNode = lChild as PPLNode;
                    if (cNodes.ContainsKey(lNode.FullName))
                        AddError("Duplicate node name \"" + lNode.FullName + "\"");
                    else
                        cNodes.Add(lNode.FullName, lNode);
                }
                else if (lChild is PPLMaterial)
                {
                    PPLMaterial lMaterial = lChild as PPLMaterial;
                    if (cMaterials.ContainsKey(lMaterial.Name))
                        AddError("Duplicate material name \"" + lMaterial.Name + "\"");
                    else
                        cMaterials.Add(lMaterial.Name, lMaterial);
                }
                BuildMaterialsAndNodes(lChild);
            }
        }

        public List<PPLNode> GetAllNodes()
        {
            List<PPLNode> lNodes = new List<PPLNode>();
            PPLLatticeGroup.NodeBeamMaterialHelper.GetNodes(this, ref lNodes);
            return lNodes;
        }

        public List<PPLMaterial> GetAllMaterials()
        {
            List<PPLMaterial> lMaterials = new List<PPLMaterial>();
            PPLLatticeGroup.NodeBeamMaterialHelper.GetSectionMaterials(this, ref lMaterials);
            return lMaterials;
        }

        /// <summary>
        /// "Bm" numbered from the count of beams in the section plus one, stepping up until no
        /// beam of the section has the name.
        /// </summary>
        public string CreateUniqueBeamName()
        {
            List<PPLBeam> lBeams = new List<PPLBeam>();
            PPLLatticeGroup.NodeBeamMaterialHelper.GetBeams(this, ref lBeams);
            HashSet<string> lNames = new HashSet<string>();
            foreach (PPLBeam lBeam in lBeams)
                lNames.Add(lBeam.GetValueString("Name"));
            int lIndex = lBeams.Count + 1;
            while (lNames.Contains("Bm" + lIndex))
                lIndex++;
            return "Bm" + lIndex;
        }

        public static void BuildSchema(PPLGridModel pModel)
        {
            PPLGridModel.Object lObj = new PPLGridModel.Object();
            lObj.cObjectName = SchemaKey;
            lObj.cLabelColor = System.Drawing.Color.Goldenrod;

            PPLGridModel.Attribute lAttr = lObj.AddAttrDef("Description", "Description of the section", PPLGridModel.Attribute.ATTR_TYPE.STRING, 50);
            lAttr.cDefaultValue = "Section";

            lAttr = lObj.AddAttrDef("Name", "Name of the section", PPLGridModel.Attribute.ATTR_TYPE.STRING, 50);
            lAttr.cDefaultValue = "<tbd>";
            lAttr.IsCoreAttribute = false;

            // The section's nodes stand this far above the butt.
            lAttr = lObj.AddAttrDef("CoordinateZ", "Height of the section's base above the butt", PPLGridModel.Attribute.ATTR_TYPE.TRACKERZ, 50);
            lAttr.DisplayedName = "Base Height (ft)";
            lAttr.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_FEET_or_METERS;
            lAttr.cTrackingRate = 0.25;
            lAttr.cDefaultValue = "0";
            lAttr.cFormat = "0.00";

            // Width, depth and height are the extent of the section's nodes along X, Y and Z.
            foreach (string[] lExtent in new string[][] { new string[] { "Width", "Distance between min and max X", "Width X (ft)" }, new string[] { "Depth", "Distance between min and max Y", "Depth Y (ft)" }, new string[] { "Height", "Distance between min and max Z", "Height Z (ft)" } })
            {
                lAttr = lObj.AddAttrDef(lExtent[0], lExtent[1], PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 50);
                lAttr.DisplayedName = lExtent[2];
                lAttr.cSuperAttribute = true;
                lAttr.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_FEET_or_METERS;
                lAttr.cTrackingRate = 0.25;
                lAttr.cDefaultValue = "0";
                lAttr.cFormat = "0.00";
                lAttr.IsCoreAttribute = false;
            }

            string lGroupRendering = "Rendering";

            lAttr = lObj.AddAttrDef("OverrideRendering", "Indicates if the rendering is controlled by this section", PPLGridModel.Attribute.ATTR_TYPE.BOOLEAN, 10);
            lAttr.cDefaultValue = "No";
            lAttr.DisplayedName = "Override Rendering";
            lAttr.cGroup = lGroupRendering;

            foreach (string[] lRender in new string[][] { new string[] { "NodeRenderDiam", "Node render diameter", "Node Render (in)", "20" }, new string[] { "BeamRenderDiam", "Beam render diameter", "Beam Render (in)", "12" } })
            {
                lAttr = lObj.AddAttrDef(lRender[0], lRender[1], PPLGridModel.Attribute.ATTR_TYPE.TRACKERZ, 50);
                lAttr.DisplayedName = lRender[2];
                lAttr.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;
                lAttr.cTrackerRangeMin = 1;
                lAttr.cTrackerRangeMax = 30;
                lAttr.cUnsigned = true;
                lAttr.cTrackingRate = 0.25;
                lAttr.cDefaultValue = lRender[3];
                lAttr.cFormat = "0.00";
                lAttr.cGroup = lGroupRendering;
            }

            lAttr = lObj.AddAttrDef("RenderLoads", "Render loads", PPLGridModel.Attribute.ATTR_TYPE.BOOLEAN, 50);
            lAttr.DisplayedName = "Render Loads";
            lAttr.cDefaultValue = "Yes";
            lAttr.cGroup = lGroupRendering;

            pModel.cObjects.Add(SchemaKey, lObj);
        }

        /// <summary>
        /// As for a lattice group: the extents are measured from the nodes each time they are
        /// shown (not applicable while 0), and the rendering sizes apply only when this section
        /// overrides the rendering.
        /// </summary>
        public override AttributeDisplayModification ModifyAttributeDisplay(PPLGridModel.Attribute pAttribute)
        {
            if (cSubstituteMode && !pAttribute.IncludeWhenSubstituting) return AttrModRO();
            int lAxis = Array.IndexOf(kExtents, pAttribute.cAttrName);
            if (lAxis >= 0)
            {
                System.Windows.Media.Media3D.Size3D lEnvelope = PPLLatticeGroup.NodeBeamMaterialHelper.GetNodeEnvelope(this);
                double lExtent = lAxis == 0 ? lEnvelope.X : (lAxis == 1 ? lEnvelope.Y : lEnvelope.Z);
                SetValue(pAttribute.cAttrName, lExtent);
                if (lExtent == 0) return AttrModNA(null);
            }
            if ((pAttribute.cAttrName.EndsWith("RenderDiam") || pAttribute.cAttrName.StartsWith("RenderLoad")) && !GetValueBoolean("OverrideRendering"))
                return AttrModNA(null);
            return null;
        }

        private static readonly string[] kExtents = { "Width", "Depth", "Height" };

        /// <summary>
        /// An edited extent rescales the nodes' coordinates along that axis to it.
        /// </summary>
        public override bool EditComplete(PPLGridModel.Attribute pAttributeEdited, PPLMain pPPLMain)
        {
            int lAxis = Array.IndexOf(kExtents, pAttributeEdited.cAttrName);
            if (lAxis >= 0)
            {
                double lExtent = GetValueDouble(pAttributeEdited.cAttrName);
                PPLLatticeGroup.NodeBeamMaterialHelper.SetNodeEnvelope(this, lAxis == 0 ? lExtent : double.NaN, lAxis == 1 ? lExtent : double.NaN, lAxis == 2 ? lExtent : double.NaN);
                pPPLMain.RebuildAllDisplays();
            }
            return false;
        }

        public override DialogResult CreateNewElementFromScratchOrSubstitute(PPLMain pParentWindow, bool pCreate)
        {
            using (PPLNewElementForm lForm = new PPLNewElementForm(pParentWindow, this, pCreate))
            {
                pParentWindow.SetToolFormPosition(lForm, false);
                lForm.Tag = this;
                if (lForm.ShowDialog() == DialogResult.OK && lForm.Tag is PPLLatticeSection)
                    return DialogResult.OK;
                return DialogResult.Cancel;
            }
        }

        public override string SynthDisplayedName(DISPLAY_NAME_MODE pMode)
        {
            string lName = GetValueString("Name");
            if (lName.Trim() == string.Empty) lName = DescriptionString;
            return lName;
        }

        /// <summary>
        /// Between the lattice structure's icon (79) and the lattice group's (81).
        /// </summary>
        public override int ImageIndex(PPLMain pPPLMain, DISPLAY_NAME_MODE pMode)
        {
            return 80;
        }

        public override bool FilterableByHeightOrAngle()
        {
            return true;
        }
    }
}
