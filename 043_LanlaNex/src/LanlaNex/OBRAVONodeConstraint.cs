/*
 * Defines a node constraint element that hangs under a node and holds fixed lateral and rotational
 * axes plus prescribed settlement and racking values. BuildSchema declares its attributes, and
 * ModifyAttributeDisplay marks a settlement or racking field not applicable when its axis is not
 * constrained. SynthDisplayedName builds a one-line grid summary from the name, or the description
 * if the name is blank, followed by every setting that is not "None" or zero. AddMesh3D draws a
 * settlement arrow and a box at the parent node's position, then recurses into children. The
 * element's own wind area and weight are zero.
 */
using System;
using System.Linq;
using System.Windows.Media.Media3D;
using System.Windows.Forms;

namespace LanlaNex
{
    public class PPLNodeConstraint : OBRAVOElement
    {
        public static string SchemaKey = "NodeConstraint";

        public override double ProjectedWindArea(LoadAnalysisConstants pLAC , bool pIncludeChildren)
        {
            // node constraints are usually small, so make ProjectedWindArea = 0.
            double res = 0.0;

            // Have to add the children objects.
            if (pIncludeChildren)
            {
                // The element adds nothing of its own. The result is the sum over the children,
                // each called with the same flag, so the result is 0 when there are no children or
                // when pIncludeChildren is false.
                foreach (OBRAVOElement x in Children)
                {
                    res += x.ProjectedWindArea(pLAC , pIncludeChildren);
                }
            }
            return res;
        }

        public override double ElementWeightInLbs(LoadAnalysisConstants pLAC , bool pIncludeChildren)
        {
            // node constraints are usually small, so make ElementWeightInLbs = 0.
            double res = 0.0;

            // Have to add the children objects.
            if (pIncludeChildren)
            {
                // As with wind area, own weight counts as zero and only children's weights are
                // summed.
                foreach (OBRAVOElement x in Children)
                {
                    res += x.ElementWeightInLbs(pLAC , pIncludeChildren);
                }
            }
            return res;
        }

        public override DialogResult CreateNewElementFromScratchOrSubstitute(LanlaNex.PPLMain pParentWindow, bool pCreate)
        {
            // The form is disposed by the using block on every return path.
            using (OBRAVONewElementForm form = new OBRAVONewElementForm(pParentWindow , this , pCreate))
            {
                pParentWindow.SetToolFormPosition(form , false);
                form.Tag = this;
                // Returns OK only when the dialog closes with OK and the form's Tag then holds an
                // OBRAVONodeConstraint. Every other outcome returns Cancel.
                if (form.ShowDialog() == DialogResult.OK)
                {
                    if (form.Tag is OBRAVONodeConstraint)
                    {
                        return DialogResult.OK;
                    }
                }
                return DialogResult.Cancel;
            }
        }

        public PPLNodeConstraint(OBRAVOSchema pSchema):base(pSchema)
        {
            // Only notes and linked URIs may be attached as children.
            LegalChildren_Add(typeof(OBRAVONotes)); // OBRAVONotes and derived classes are legal for this object.
            LegalChildren_Add(typeof(OBRAVOLinkedURI)); // OBRAVOLinkedURI and derived classes are legal for this object.
        }

        public override string GetSchemaKey()
        {
            return SchemaKey;
        }

        public static void BuildSchema(OBRAVOGridModel pModel)
        {
            // Builds a new schema object, which is registered in the model only at the end of the
            // method.
            OBRAVOGridModel.Object oEA = new OBRAVOGridModel.Object();
            oEA.cObjectName = SchemaKey;
            oEA.cLabelColor = System.Drawing.Color.DarkRed;


            OBRAVOGridModel.Attribute aDescription = oEA.AddAttrDef("Description" , "Description of the constraint" , OBRAVOGridModel.Attribute.ATTR_TYPE.STRING , 50);
            aDescription.DisplayedName = "Description";
            aDescription.cDefaultValue = "Constraint";

            OBRAVOGridModel.Attribute aName = oEA.AddAttrDef("Name" , "Name of the constraint" , OBRAVOGridModel.Attribute.ATTR_TYPE.STRING , 50);
            aName.DisplayedName = "Name";
            aName.cDefaultValue = "";

            // The axis letters in these enumerated values are what ModifyAttributeDisplay searches
            // for with Contains, so each value must spell out every axis it constrains.
            OBRAVOGridModel.Attribute aLateralConstraints = oEA.AddAttrDef("LateralConstraints" , "Lateral Constraints" , OBRAVOGridModel.Attribute.ATTR_TYPE.ENUMERATED , 50);
            aLateralConstraints.DisplayedName = "Lateral Constraints";
            aLateralConstraints.AddEnumValue("None");
            aLateralConstraints.AddEnumValue("X,Y,Z");
            aLateralConstraints.AddEnumValue("X");
            aLateralConstraints.AddEnumValue("Y");
            aLateralConstraints.AddEnumValue("Z");
            aLateralConstraints.AddEnumValue("X,Y");
            aLateralConstraints.AddEnumValue("X,Z");
            aLateralConstraints.AddEnumValue("Y,Z");
            aLateralConstraints.cDefaultValue = "X,Y,Z";

            OBRAVOGridModel.Attribute aRotationConstraints = oEA.AddAttrDef("RotationConstraints" , "Rotation Constraints" , OBRAVOGridModel.Attribute.ATTR_TYPE.ENUMERATED , 50);
            aRotationConstraints.DisplayedName = "Rotation Constraints";
            aRotationConstraints.AddEnumValue("None");
            aRotationConstraints.AddEnumValue("XX,YY,ZZ");
            aRotationConstraints.AddEnumValue("XX");
            aRotationConstraints.AddEnumValue("YY");
            aRotationConstraints.AddEnumValue("ZZ");
            aRotationConstraints.AddEnumValue("XX,YY");
            aRotationConstraints.AddEnumValue("XX,ZZ");
            aRotationConstraints.AddEnumValue("YY,ZZ");
            aRotationConstraints.cDefaultValue = "XX,YY,ZZ";

            // The hinge attribute keeps the same value set as the rotation constraints but is
            // hidden in the grid. It still appears in the synthesized name whenever it is not
            // "None".
            OBRAVOGridModel.Attribute aRotationHinges = oEA.AddAttrDef("RotationHinges" , "Rotation Hinges" , OBRAVOGridModel.Attribute.ATTR_TYPE.ENUMERATED , 50);
            aRotationHinges.DisplayedName = "Rotation Hinges";
            aRotationHinges.cVisible = false;
            aRotationHinges.AddEnumValue("None");
            aRotationHinges.AddEnumValue("XX,YY,ZZ");
            aRotationHinges.AddEnumValue("XX");
            aRotationHinges.AddEnumValue("YY");
            aRotationHinges.AddEnumValue("ZZ");
            aRotationHinges.AddEnumValue("XX,YY");
            aRotationHinges.AddEnumValue("XX,ZZ");
            aRotationHinges.AddEnumValue("YY,ZZ");
            aRotationHinges.cDefaultValue = "None";

            // Settlement values are stored in inches and may be displayed in centimetres.
            OBRAVOGridModel.Attribute aSettleHeaveX = oEA.AddAttrDef("SettleHeaveX" , "Prescribed lateral motion in the X axis" , OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT , 50);
            aSettleHeaveX.DisplayedName = "Settle Heave X (in)";
            aSettleHeaveX.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;
            aSettleHeaveX.cFormat = "0.00";
            aSettleHeaveX.cDefaultValue = "0.0";

            OBRAVOGridModel.Attribute aSettleHeaveY = oEA.AddAttrDef("SettleHeaveY" , "Prescribed lateral motion in the Y axis" , OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT , 50);
            aSettleHeaveY.DisplayedName = "Settle Heave Y (in)";
            aSettleHeaveY.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;
            aSettleHeaveY.cFormat = "0.00";
            aSettleHeaveY.cDefaultValue = "0.0";

            OBRAVOGridModel.Attribute aSettleHeaveZ = oEA.AddAttrDef("SettleHeaveZ" , "Prescribed lateral motion in the Z axis" , OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT , 50);
            aSettleHeaveZ.DisplayedName = "Settle Heave Z (in)";
            aSettleHeaveZ.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;
            aSettleHeaveZ.cFormat = "0.00";
            aSettleHeaveZ.cDefaultValue = "0.0";

            // Racking is stored in radians and shown as signed degrees. DisplayRacking converts it
            // back to degrees for the summary.
            OBRAVOGridModel.Attribute aRackingXX = oEA.AddAttrDef("RackingXX" , "Prescribed rotation in the XX axis" , OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT , 50);
            aRackingXX.DisplayedName = "Racking XX (°)";
            aRackingXX.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_RADIANS_display_as_DEGREES_SIGNED;
            aRackingXX.cFormat = "0.0";
            aRackingXX.cDefaultValue = "0.0";

            OBRAVOGridModel.Attribute aRackingYY = oEA.AddAttrDef("RackingYY" , "Prescribed rotation in the YY axis" , OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT , 50);
            aRackingYY.DisplayedName = "Racking YY (°)";
            aRackingYY.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_RADIANS_display_as_DEGREES_SIGNED;
            aRackingYY.cFormat = "0.0";
            aRackingYY.cDefaultValue = "0.0";

            OBRAVOGridModel.Attribute aRackingZZ = oEA.AddAttrDef("RackingZZ" , "Prescribed rotation in the ZZ axis" , OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT , 50);
            aRackingZZ.DisplayedName = "Racking ZZ (°)";
            aRackingZZ.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_RADIANS_display_as_DEGREES_SIGNED;
            aRackingZZ.cFormat = "0.0";
            aRackingZZ.cDefaultValue = "0.0";

            // The object is added to the model only after all of its attributes are defined.
            pModel.cObjects.Add(SchemaKey , oEA);
        }

        public override AttributeDisplayModification ModifyAttributeDisplay(OBRAVOGridModel.Attribute pAttribute)
        {
            if (pAttribute.cAttrName.StartsWith("SettleHeave"))
            {
                // The last character of the attribute name selects the axis. For example,
                // "SettleHeaveY" gives "Y", and if LateralConstraints is "X,Z" or "None" the field
                // is shown as not applicable.
                String sEnd = pAttribute.cAttrName.Substring(pAttribute.cAttrName.Length - 1);
                if (!GetValueString("LateralConstraints").Contains(sEnd))
                {
                    return AttrModNA(null);
                }
            }
            else if (pAttribute.cAttrName.StartsWith("Racking"))
            {
                // For "RackingXX" the end is "X", so any rotation value containing "XX" keeps it
                // applicable. With "YY,ZZ" it is marked not applicable.
                String sEnd = pAttribute.cAttrName.Substring(pAttribute.cAttrName.Length - 1);
                if (!GetValueString("RotationConstraints").Contains(sEnd))
                {
                    return AttrModNA(null);
                }
            }
            // Every other attribute, and any settle or racking field whose axis is constrained,
            // returns null here.
            return null;
        }

        //
        // The synthesized name builder. This returns the contents of the
        // element's properties for supports and constraints. These
        // strings are shown in the element grid to summarize the element's
        // configuration.
        //
        private String DisplayConstraint(String pLabel , String pAttrName)
        {
            // A value of "None" adds nothing. Any other value yields label, value and a trailing
            // space, for example "LC:X,Y,Z ".
            String sRes = GetValueString(pAttrName);
            if (sRes == "None")
            {
                return String.Empty;
            }
            return pLabel + sRes + " ";
        }

        private String DisplaySettling(String pLabel   , String pAttrName)
        {
            double dRes = GetValueDouble(pAttrName);
            // Rounding to 4 decimals treats tiny values such as 0.00004 as zero, so they are left
            // out of the summary.
            if (Math.Round(dRes , 4) == 0.0)
            {
                return String.Empty;
            }
            // The stored inches are converted to inches or centimetres, depending on the reporting
            // units, before formatting.
            return pLabel + ReportItems.ReportingUnitsConversion.InchesOrCentimeters(dRes).ToString("0.00") + " ";
        }

        private String DisplayRacking(String pLabel , String pAttrName)
        {
            double dRes = GetValueDouble(pAttrName);
            // The zero test here uses 5 decimals, a finer threshold than the 4 used for
            // settlement.
            if (Math.Round(dRes , 5) == 0.0)
            {
                return String.Empty;
            }

            return pLabel + OBRAVOGridModel.Attribute.RadiansToDegrees(dRes).ToString("0.0") + " ";
        }

        public override String SynthDisplayedName(DISPLAY_NAME_MODE pMode)
        {
            String sRes = String.Empty;

            // With the default values, the three constraint calls give "LC:X,Y,Z RC:XX,YY,ZZ " and
            // the zero settlement and racking calls add nothing. Together with an empty Name, the
            // result is "Constraint  LC:X,Y,Z RC:XX,YY,ZZ ".
            sRes += DisplayConstraint("LC:" , "LateralConstraints");
            sRes += DisplayConstraint("RC:" , "RotationConstraints");
            sRes += DisplayConstraint("RH:" , "RotationHinges");

            sRes += DisplaySettling("SX:" , "SettleHeaveX");
            sRes += DisplaySettling("SY:" , "SettleHeaveY");
            sRes += DisplaySettling("SZ:" , "SettleHeaveZ");

            sRes += DisplayRacking("RXX:" , "RackingXX");
            sRes += DisplayRacking("RYY:" , "RackingYY");
            sRes += DisplayRacking("RZZ:" , "RackingZZ");


            String sName = GetValueString("Name");
            // A name that is empty or only whitespace falls back to the description.
            if (sName.Trim() == String.Empty)
            {
                sName = DescriptionString;
            }

            return sName + "  " + sRes;
        }

        public override Int32 ImageIndex(OBRAVOMain pOBRAVOMain , DISPLAY_NAME_MODE pMode)
        {
            return 84;
        }

        public override double GetRealWorldHeightFromButt()
        {
            return 0.0; // Node constraints can't be anywhere but at a construction ground.
        }

        /// <summary>
        /// Always returns false for this element, whatever attribute is passed.
        /// </summary>
        public override Boolean ConstrainCoordinates(String pPrimaryAttribute)
        {
            return false;
        }

        public override Boolean FilterableByHeightOrAngle()
        {
            return true;
        }

        public Point3D GetVewportCoordinate()
        {
            // Without a node parent the element has no position of its own, so the origin is
            // returned.
            if (Parent is OBRAVONode)
            {
                return (Parent as OBRAVONode).GetViewportCoordinate();
            }
            return new Point3D(0.0 , 0.0 , 0.0);
        }

        /// <summary>
        /// Display the element.
        ///  Add element geometry which is part of THIS element.
        ///  Call AddMesh3D for each child of this element.
        ///      Children are elements owned by this element.
        /// </summary>
        /// <param name="pGroup"></param>
        public override void AddMesh3D(Model3DGroup pGroup, double pPoleTiltDirection, double pPoleTiltAmountInRadians, double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth)
        {
            // The filter state is reset before FilterShow is read, so the check below sees this
            // pass's result.
            FilterAppliedToThisElementReset();

            if (!FilterShow)
            {
                return;
            }

            if (Parent is OBRAVONode)
            {
                Point3D vCenter = (Parent as OBRAVONode).GetViewportCoordinate();
                // The model axes are remapped to viewport axes: model X becomes X, model Z becomes
                // up, and model Y becomes negative depth.
                Point3D vDir = new Point3D(GetValueDouble("SettleHeaveX") , GetValueDouble("SettleHeaveZ") , -GetValueDouble("SettleHeaveY"));
                double dD = Math.Sqrt(Math.Pow(vDir.X , 2) + Math.Pow(vDir.Y , 2) + Math.Pow(vDir.Z , 2));

                // A settlement vector no longer than 0.1 draws no arrow. This also keeps the
                // division below away from zero.
                if (dD > 0.1) // has a Settle Heave
                {
                    // The arrow always runs 100 units along the unit direction, whatever the
                    // settlement's size. For example, settlement X=3, Y=4 gives vDir (3,0,-4) and
                    // length 5, so the tip sits at centre plus (60,0,-80).
                    vDir.X = vCenter.X + (vDir.X / dD) * 100.0;
                    vDir.Y = vCenter.Y + (vDir.Y / dD) * 100.0;
                    vDir.Z = vCenter.Z + (vDir.Z / dD) * 100.0;

                    OBRAVOMeshHelper vMH = new OBRAVOMeshHelper(pPoleTiltDirection , pPoleTiltAmountInRadians , pPoleOffsetDirection , pPoleOffset , pPoleSettingDepth);
                    MeshGeometry3D vMesh = vMH.Arrow(vCenter , vDir , 8.0 , 0.6 , 3);
                    GeometryModel3D vGeometry = null;
                    DiffuseMaterial cMaterial = new DiffuseMaterial(System.Windows.Media.Brushes.DarkRed); // Material is saved to use with highlighting.

                    if (Highlighted)
                    {
                        vGeometry = new GeometryModel3D(vMesh , GetHighlightMaterial());
                    }
                    else
                    {
                        vGeometry = new GeometryModel3D(vMesh , cMaterial);
                    }

                    DisplayedGeometries.Add(vGeometry);
                    DisplayedMaterials.Add(cMaterial);
                    pGroup.Children.Add(vGeometry);
                }

                // The box is drawn when either lateral or rotation constraints are set. Hinges
                // alone do not draw it.
                if (GetValueString("LateralConstraints") != "None" || GetValueString("RotationConstraints") != "None")
                {
                    // vCenter is moved only after the arrow has used it. The two offsets lower the
                    // box centre 15 units below the node.
                    vCenter.Y -= 12.0; // Slighly below the end.
                    vCenter.Y -= 3.0;

                    OBRAVOMeshHelper vMH = new OBRAVOMeshHelper(pPoleTiltDirection , pPoleTiltAmountInRadians , pPoleOffsetDirection , pPoleOffset , pPoleSettingDepth);
                    // Draws a 24-unit cube around the lowered centre.
                    MeshGeometry3D vMesh = vMH.Box(24.0 , 24.0 , 24.0 , vCenter , 0.0);
                    GeometryModel3D vGeometry = null;
                    DiffuseMaterial cMaterial = new DiffuseMaterial(System.Windows.Media.Brushes.DarkRed); // Material is saved to use with highlighting.

                    if (Highlighted)
                    {
                        vGeometry = new GeometryModel3D(vMesh , GetHighlightMaterial());
                    }
                    else
                    {
                        vGeometry = new GeometryModel3D(vMesh , cMaterial);
                    }

                    DisplayedGeometries.Add(vGeometry);
                    DisplayedMaterials.Add(cMaterial);
                    pGroup.Children.Add(vGeometry);
                }
            }

            // Children are drawn even when the parent is not a node, so they keep their own
            // rendering.
            foreach (OBRAVOElement x in Children)
            {
                x.AddMesh3D(pGroup , pPoleTiltDirection , pPoleTiltAmountInRadians , pPoleOffsetDirection , pPoleOffset , pPoleSettingDepth);
            }
        }

        public override void AddLabels3D(Model3DGroup pGroup , double pPoleTiltDirection , double pPoleTiltAmountInRadians , double pPoleOffsetDirection , double pPoleOffset , double pPoleSettingDepth)
        {
            // Unlike AddMesh3D, this method does not reset the filter state, so it relies on the
            // FilterShow value left by the last mesh pass.
            if (!FilterShow)
            {
                return;
            }

            //
            // All the children objects are text objects, label objects, and grip objects.
            //
            foreach (OBRAVOElement x in Children)
            {
                x.AddLabels3D(pGroup , pPoleTiltDirection , pPoleTiltAmountInRadians , pPoleOffsetDirection , pPoleOffset , pPoleSettingDepth);
            }
        }

        public override bool FillElementInfo(ReportItems.ElementInfo pElementInfo , PoleLoadInfo pPoleLoadInfo)
        {
            // Returns false if either argument is null, without touching the report item.
            if (pElementInfo == null || pPoleLoadInfo == null)
            {
                return false;
            }

            pElementInfo.Description = DescriptionString;
            pElementInfo.Type = GetSchemaKey();

            // Returns false even after filling the description and type.
            return false;
        }
    }
}
