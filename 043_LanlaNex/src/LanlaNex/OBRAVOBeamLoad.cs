/*
 * Models a load attached to a beam node. It stores X, Y and Z load components in pounds, an offset
 * in inches and a Uniform or Point type, builds the grid schema for those attributes, names itself
 * from them and draws the load as a fixed-length arrow in the 3D view. Placement comes from the
 * parent: height, viewport position and the arrow anchor are read from an OBRAVONode parent, and
 * with any other parent those methods fall back to zero or draw no arrow. The load adds no wind
 * area of its own. It reports its description and type to load cases but returns false.
 */
using PriteNex;
using System;
using System.Linq;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Windows.Forms;

namespace LanlaNex
{
    /// <summary>
    /// This class implements a uniform or point load applied to a beam.
    /// </summary>
    public class PPLBeamLoad : OBRAVOElement
    {
        /// <summary>
        /// Key under which BuildSchema registers the attribute definitions and which GetSchemaKey
        /// returns for this element.
        /// </summary>
        public static string SchemaKey = "BeamLoad";
        
        /// <summary>
        /// The load itself has no exposed area, so the result is 0 unless pIncludeChildren is set;
        /// then it is the sum of each child's own recursive wind area.
        /// </summary>
        public override double ProjectedWindArea(LoadAnalysisConstants pLAC, bool pIncludeChildren)
        {
            double lResult = 0;
            if (pIncludeChildren)
            {
                foreach (OBRAVOElement pChild in Children)
                {
                    lResult += pChild.ProjectedWindArea(pLAC, pIncludeChildren);
                }
            }
            return lResult;
        }
        public override double ElementWeightInLbs(LoadAnalysisConstants pLAC, bool pIncludeChildren)
        {
            double lResult = 0;
            if (pIncludeChildren)
            {
                foreach (OBRAVOElement pChild in Children)
                {
                    lResult += pChild.ProjectedWindArea(pLAC, pIncludeChildren);
                }
            }
            return lResult;
        }

        /// <summary>
        /// Opens the new-element form with this load in its Tag, and the form is disposed when the
        /// using block ends. Anything other than OK with a beam load still in the Tag is reported
        /// as Cancel.
        /// </summary>
        public override DialogResult CreateNewElementFromScratchOrSubstitute(OBRAVOMain pParentWindow, bool pCreate)
        {
            using (OBRAVONewElementForm pF = new OBRAVONewElementForm(pParentWindow, this, pCreate))
            {
                pParentWindow.SetToolFormPosition(pF, false);
                pF.Tag = this;
                // Reports OK only when the form leaves a beam load in its Tag.
                if ((pF.ShowDialog() == DialogResult.OK) && (pF.Tag is OBRAVOBeamLoad))
                {
                    return DialogResult.OK;
                }
                else
                {
                    return DialogResult.Cancel;
                }
            }
        }

        /// <summary>
        /// Only notes and linked URIs may be attached under a beam load.
        /// </summary>
        public PPLBeamLoad(OBRAVOSchema pSchema) : base(pSchema)
        {
            LegalChildren_Add(typeof(OBRAVONotes));    
            LegalChildren_Add(typeof(OBRAVOLinkedURI));

        }
        #region Schema
        public override string GetSchemaKey()
        {
            return SchemaKey;
        }
        /// <summary>
        /// Two rules are checked in order. While substituting, attributes not flagged
        /// IncludeWhenSubstituting are made read-only and the multipole rule is never reached.
        /// Otherwise, under a multipole structure, Offset is marked not applicable for Uniform
        /// loads. Returning null keeps the attribute's normal display.
        /// </summary>
        public override OBRAVOElement.AttributeDisplayModification ModifyAttributeDisplay(OBRAVOGridModel.Attribute pAttribute)
        {
            // This call is required in all descendents of OBRAVOElement. Return null if natural behavior is to be followed.
            if (cSubstituteMode)
            {
                if (!pAttribute.IncludeWhenSubstituting)
                {
                    // Make not shown while substituting.
                    return AttrModRO();
                }
            }
            if (Parent is OBRAVOMultiPoleStructure)
            {
                if ((pAttribute.cAttrName == "Offset") && (TypeString == "Uniform"))
                {
                    // not applicable for uniform loads applied to multipole structures, because the attribute will just be discarded anyway when the external structure is
                    // built.
                    return AttrModNA(null);
                }
            }

            // In all other instances, leave the attribute unmodified.
            return null;
        }

        /// <summary>
        /// Builds one grid object with six attributes: Description, Name, a Type enumeration
        /// defaulting to Uniform, three load components stored in pounds and shown in pounds or
        /// newtons, and Offset stored in inches. Every attribute is marked non-core before the
        /// object is added to the model's objects under SchemaKey.
        /// </summary>
        public static void BuildSchema(OBRAVOGridModel pModel)
        {
            OBRAVOGridModel.Object lNewObject = new OBRAVOGridModel.Object();
            lNewObject.cObjectName = SchemaKey;
            lNewObject.cLabelColor = System.Drawing.Color.ForestGreen;

            OBRAVOGridModel.Attribute lAttr;
            
            lAttr = lNewObject.AddAttrDef("Description", "Description of the ", OBRAVOGridModel.Attribute.ATTR_TYPE.STRING, 50);
            lAttr.DisplayedName = "Description";
            lAttr.cDefaultValue = "Applied Load";

            lAttr = lNewObject.AddAttrDef("Name", "Name of the load", OBRAVOGridModel.Attribute.ATTR_TYPE.STRING, 50);
            lAttr.DisplayedName = "Name";
            lAttr.cDefaultValue = "";

            lAttr = lNewObject.AddAttrDef("Type", "Type of the load", OBRAVOGridModel.Attribute.ATTR_TYPE.ENUMERATED, 50);
            lAttr.DisplayedName = "Type";
            lAttr.AddEnumValue("Uniform");
            lAttr.AddEnumValue("Point");
            lAttr.cDefaultValue = "Uniform";

            lAttr = lNewObject.AddAttrDef("LoadX", "Applied load in the X axis", OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT, 50);
            lAttr.DisplayedName = "Load X lbs";
            lAttr.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_POUNDS_display_as_POUNDS_or_NEWTONS;
            lAttr.cFormat = "0.00###E+0";
            lAttr.cDefaultValue = "0.0";

            lAttr = lNewObject.AddAttrDef("LoadY", "Applied load in the Y axis", OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT, 50);
            lAttr.DisplayedName = "Load Y lbs";
            lAttr.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_POUNDS_display_as_POUNDS_or_NEWTONS;
            lAttr.cFormat = "0.00###E+0";
            lAttr.cDefaultValue = "0.0";
            
            lAttr = lNewObject.AddAttrDef("LoadZ", "Applied load in the Z axis", OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT, 50);
            lAttr.DisplayedName = "Load Z lbs";
            lAttr.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_POUNDS_display_as_POUNDS_or_NEWTONS;
            lAttr.cFormat = "0.00###E+0";
            lAttr.cDefaultValue = "0.0";
            
            lAttr = lNewObject.AddAttrDef("Offset", "Offset from node 1", OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT, 50);
            lAttr.DisplayedName = "Offset (in)";
            lAttr.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;
            lAttr.cFormat = "0.0";
            lAttr.cDefaultValue = "0.0";
        
            // Clearing IsCoreAttribute runs after all attributes are defined, so each attribute
            // added above this loop is covered.
            foreach (OBRAVOGridModel.Attribute pAttrib in lNewObject.cAttributes)
            {
                pAttrib.IsCoreAttribute = false;
            }
            
            pModel.cObjects.Add(OBRAVOBeamLoad.SchemaKey, lNewObject);
        }

        #endregion Schema
        /// <summary>
        /// Returns an empty string when the stored value rounds to zero at three decimals, so
        /// 0.0004 lbs adds nothing to the name. Otherwise it returns the label, the value after
        /// PoundsOrNewtons conversion in the 0.00###E+0 format, and a trailing space; a converted
        /// 250 prints as LX:2.50E+2.
        /// </summary>
        private string DisplayAppliedLoad(string pLabel, string pAttrName)
        {
            double lLoad = GetValueDouble(pAttrName);
            if (Math.Round(lLoad, 3) == 0)
            {
                return string.Empty;
            }
            else
            {
                return pLabel + ReportItems.ReportingUnitsConversion.PoundsOrNewtons(lLoad).ToString("0.00###E+0") + " ";
            }
        }

        private string DisplayAppliedTorque(string pLabel, string pAttrName)
        {
            double lLoad = GetValueDouble(pAttrName);
            if (Math.Round(lLoad, 3) == 0)
            {
                return string.Empty;
            }
            else
            {
                return pLabel + ReportItems.ReportingUnitsConversion.FootLbsOrNewtonMeters(lLoad).ToString("0.00###E+0") + " ";
            }
        }

        /// <summary>
        /// Puts the Name, or the description when Name is blank or only spaces, ahead of two
        /// spaces, the type and each nonzero load. With Name blank, a description of Applied Load,
        /// type Uniform and a converted LoadZ of 250 this gives "Applied Load  UniformLZ:2.50E+2 ".
        /// </summary>
        public override string SynthDisplayedName(DISPLAY_NAME_MODE pMode)
        {
            string lResult = TypeString;
            lResult += DisplayAppliedLoad("LX:", "LoadX");
            lResult += DisplayAppliedLoad("LY:", "LoadY");
            lResult += DisplayAppliedLoad("LZ:", "LoadZ");

            string lIdentifier = GetValueString("Name");
            if (lIdentifier.Trim() == string.Empty)
            {
                lIdentifier = DescriptionString;
            }
            return (lIdentifier + "  " + lResult);
        }
        public override int ImageIndex(OBRAVOMain pOBRAVOMain, DISPLAY_NAME_MODE pMode)
        {
            return 85; // Load image
         }

        /// <summary>
        /// This should never be called unless this node is a child of a node object.
        /// </summary>
        public override double GetRealWorldHeightFromButt()
        {
            // Places the load 0.01 below the parent node's force height; any other parent gives 0.
            if (Parent is OBRAVONode)
            {
                return Parent.GetForceHeightFromButt() - 0.01;
            }
            else
            {
                return 0;
            }
        }

        // Do not let UI look at these Coordinates.
        public override bool ConstrainCoordinates(string pPrimaryAttribute)
        {
            return false;
        }

        public override bool FilterableByHeightOrAngle()
        {
            return true;
        }

        /// <summary>
        /// Returns the parent node's viewport position, or the origin when the parent is not a
        /// node.
        /// </summary>
        public Point3D GetVewportCoordinate()
        {
            if (Parent is OBRAVONode)
            {
                return (Parent as OBRAVONode).GetViewportCoordinate();
            }
            return new Point3D(0, 0, 0);
        }
        public override void AddMesh3D(Model3DGroup pGroup, double pPoleTiltDirection, double pPoleTiltAmountInRadians, double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth)
        {
            // Resets the filter state before testing FilterShow; when the load is hidden, neither
            // the arrow nor any child is drawn.
            FilterAppliedToThisElementReset();
            if (!FilterShow)
            {
                return;
            }

            if (Parent is OBRAVONode)
            {
                Point3D lInSpaceAA = (Parent as OBRAVONode).GetViewportCoordinate();
                // Convert the load vector to viewport coordinates (load Z is viewport Y, load Y is viewport -Z).
                Point3D lForce, lTip;
                lForce = new Point3D(GetValueDouble("LoadX"), GetValueDouble("LoadZ"), -GetValueDouble("LoadY"));
                double lMagnitude = Math.Sqrt(Math.Pow(lForce.X, 2) + Math.Pow(lForce.Y, 2) + Math.Pow(lForce.Z, 2));
                // Loads of magnitude 0.1 or less draw no arrow, which also keeps the scaling below
                // from dividing by zero.
                if (lMagnitude > 0.1)
                {
                    // Scales the vector to a fixed length of 100 whatever the load size. A load of
                    // (30, 40, 0) has magnitude 50 and factor 2, so the far end lands at the node
                    // plus (60, 80, 0).
                    double lArrowScalingFactor = 100.0 / 1.0 / (lMagnitude);
                    lForce.X = lInSpaceAA.X + lForce.X * lArrowScalingFactor; lForce.Y = lInSpaceAA.Y + lForce.Y * lArrowScalingFactor; lForce.Z = lInSpaceAA.Z + lForce.Z * lArrowScalingFactor;
                    // lTip is the node position itself, and the other end is the offset point
                    // computed above.
                    lTip = lInSpaceAA;

                    OBRAVOMeshHelper lMeshHelper = new OBRAVOMeshHelper(pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);

                    MeshGeometry3D lMeshTrunk;
                    lMeshTrunk = lMeshHelper.Arrow(lTip, lForce, 8, 0.6, 3);

                    GeometryModel3D lTotalMesh = null;
                    DiffuseMaterial lColorBrush = new DiffuseMaterial(Brushes.ForestGreen);
                    // Highlighted loads use the highlight material, but the green material is
                    // still recorded in DisplayedMaterials either way.
                    if (Highlighted)
                    {
                        lTotalMesh = new GeometryModel3D(lMeshTrunk, GetHighlightMaterial());
                    }
                    else
                    {
                        lTotalMesh = new GeometryModel3D(lMeshTrunk, lColorBrush);
                    }
                    DisplayedGeometries.Add(lTotalMesh);
                    DisplayedMaterials.Add(lColorBrush);
                    pGroup.Children.Add(lTotalMesh);
                }
            }
            // Pass on to children - colored spheres, etc.
            foreach (OBRAVOElement pE in Children)
            {
                pE.AddMesh3D(pGroup, pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);
            }
        }
        /// <summary>
        /// Draws no labels of its own and forwards to children unless FilterShow is false.
        /// </summary>
        public override void AddLabels3D(Model3DGroup pGroup, double pPoleTiltDirection, double pPoleTiltAmountInRadians, double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth)
        {
            if (!FilterShow)
            {
                return;
            }

            foreach (OBRAVOElement pChild in Children)
            {
                pChild.AddLabels3D(pGroup, pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);
            }
        }
        /// <summary>
        /// This is a support call for the Load Case UpdateLoad method. 
        /// </summary>
        public override bool FillElementInfo(ReportItems.ElementInfo pElementInfo, PoleLoadInfo pPoleLoadInfo)
        {
            // Null arguments give false without touching anything.
            if ((pElementInfo == null) || (pPoleLoadInfo == null))
            {
                return false;
            }

            // Present up-to-date Description and type.
            pElementInfo.Description = DescriptionString;
            pElementInfo.Type = GetSchemaKey();

            // False is returned here too, after Description and Type are refreshed, so callers get
            // false from every path.
            return false;
        }
    }
}
