/*
 * Describes a pole capacity adjustment: a marked point on a wood pole, stored as a height in
 * inches from the butt (CoordinateZ), a rotation around the pole (CoordinateA), an extent
 * (HeightInInches) and moment and buckling capacities. BuildSchema registers these attributes
 * under SchemaKey, and GetSchemaKey returns the same key, so the two must stay in step. The
 * element adds no wind area, weight or load heights to load analysis. In the 3D view it draws a
 * blue cylinder sticking out of the pole surface and a yellow text label, and then passes the same
 * pole tilt and offset parameters on to its children. Before storing, Serialize clamps CoordinateZ
 * to lie between the pole's setting depth and its total length.
 */
#region Using directives
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Diagnostics;

//
using static LanlaNex.ReportItems;
#endregion

namespace LanlaNex
{
    public class PPLCapacityAdjustment : OBRAVOElement
    {
        /// <summary>
        /// Key under which BuildSchema registers the attribute set and which GetSchemaKey reports
        /// for this element.
        /// </summary>
        public static string SchemaKey = "CapacityAdjustment";

        // Constructor
        public PPLCapacityAdjustment(OBRAVOSchema pSchema) : base(pSchema)
        {
            // Only notes and linked URIs may be added as children; the 3D mesh and label passes
            // recurse into them.
            LegalChildren_Add(typeof(OBRAVONotes));
            LegalChildren_Add(typeof(OBRAVOLinkedURI));
        }

        /// <summary>
        /// Where on the pole the damage or decay start
        /// </summary>
        public double Bottom
        {
            get
            { 
                // Bottom is the ground-line height minus the full HeightInInches, not half of it.
                // For example, 60 in above ground with a height of 4 gives 56.
                double lGroundLineHeight = GetRealWorldHeightFromGL();
                double lHeight = HeightInInches;

                return (lGroundLineHeight - lHeight);
            }
        }

        /// <summary>
        /// Where on the pole the damage or decay end
        /// </summary>
        public double Top
        {
            get
            { 
                // Mirrors Bottom: 60 in above ground with a height of 4 gives 64, so Top minus
                // Bottom is twice HeightInInches.
                double lGroundLineHeight = GetRealWorldHeightFromGL();
                double lHeight = HeightInInches;

                return (lGroundLineHeight + lHeight);
            }
        }

        public override DialogResult CreateNewElementFromScratchOrSubstitute(OBRAVOMain pParentWindow, bool pCreate)
        {
            // The using block disposes the form on every return path, including the early OK
            // return.
            using (OBRAVONewElementForm newElementForm = new OBRAVONewElementForm(pParentWindow, this, pCreate))
            {
                // Make it visible at the best position
                pParentWindow.SetToolFormPosition(newElementForm, false);

                // The dialog reads the element from Tag and may replace it, which the check below
                // inspects.
                newElementForm.Tag = this;

                if (newElementForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // The dialog may replace Tag with a different element; only a capacity
                    // adjustment element counts as a successful creation, so any other OK result is
                    // reported as Cancel.
                    if (newElementForm.Tag is OBRAVOCapacityAdjustment)
                    {
                        return DialogResult.OK;
                    }
                }
                return DialogResult.Cancel;
            }
        }


        public bool AppliesToRegion(double pHeightAGL, double pRegionSize)
        {
            double lGroundLineHeight = GetRealWorldHeightFromGL();
            double lHeightInInches = Math.Max(0.25, HeightInInches); // Special case for damage of height 0.25 inch

            // This is an interval-overlap test. The region spans pHeightAGL to pHeightAGL +
            // pRegionSize, and the test asks whether the distance between the element's
            // ground-line height and the region centre is at most half the region plus half the
            // damage height. For example, at 60 with a region of 48 and size 12, the centre is 54
            // and the distance is 6; with a height of 1 the limit is 6 + 0.5, so the result is
            // true.
            return ( Math.Abs(lGroundLineHeight - (pHeightAGL + (pRegionSize / 2.0))) <= (pRegionSize / 2.0 + (lHeightInInches / 2.0)));
        }

        public override void AddMesh3D(Model3DGroup pGroup,
            double pPoleTiltDirection, double pPoleTiltAmountInRadians,
            double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth)
        {
            // A hidden element returns before the recursion at the end, so its children are not
            // drawn either.
            if (!FilterShow)
            {
                return;
            }

            OBRAVOPole lWoodPole = GetPole();

            if (lWoodPole == null)
            {
                Debug.Assert(false, "Where'd my wood pole go?");
                return;
            }

            // The global menu toggle turns off every damage and decay marker, and this element's
            // children with them.
            if (OBRAVOMain.gShowDamageAndDecayMarkersToolStripMenuItem == false)
            {
                return;
            }

            MeshGeometry3D lMesh = null;

            double lRotationAngleInRadians = GetRealWorldCoordinateA();
            // The height is taken from the butt, not from ground line, because mesh coordinates
            // and RadiusAtHeight both measure from the butt.
            double lHeightInInches = GetRealWorldHeightFromButt();
            Brush lColor = null;
            OBRAVOMeshHelper lMeshHelper = new OBRAVOMeshHelper(pPoleTiltDirection, pPoleTiltAmountInRadians,
                pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);

            double lRadius = lWoodPole.RadiusAtHeight(lHeightInInches);

            lColor = Brushes.CornflowerBlue;
            double lEffectiveRadius = lRadius + 3;
            // The inner cap sits 3 in outside the pole surface along the rotation angle, using x =
            // sin and z = -cos. An angle of 0 therefore points along -z.
            Point3D lCenter = new Point3D(lEffectiveRadius * Math.Sin(lRotationAngleInRadians), lHeightInInches,
                -lEffectiveRadius * Math.Cos(lRotationAngleInRadians));
            // The outer cap lies a further 3.75 radii out. For example, a radius of 5 puts the
            // caps at 8 and 26.75 in from the pole axis, with a cylinder radius of 8.75 and 11
            // sides.
            lEffectiveRadius = lRadius + 3 + (lRadius * 3.75);
            Point3D lTopCenter = new Point3D(lEffectiveRadius * Math.Sin(lRotationAngleInRadians), lHeightInInches,
                -lEffectiveRadius * Math.Cos(lRotationAngleInRadians));
            lMesh = lMeshHelper.Cylinder(11, lRadius * 1.75, 1.0, lTopCenter, lCenter, true, true);

            GeometryModel3D lGeometry;
            DiffuseMaterial lDiffuseMaterial = new DiffuseMaterial(lColor);
            if (Highlighted)
            {
                lGeometry = new GeometryModel3D(lMesh, GetHighlightMaterial());
            }
            else
            {
                // The highlight material replaces the diffuse one only for display. The diffuse
                // material is still recorded in DisplayedMaterials below.
                lGeometry = new GeometryModel3D(lMesh, lDiffuseMaterial);
            }
            // Every geometry and material added here is kept on the element, so the element holds
            // references to what it last drew.
            DisplayedGeometries.Add(lGeometry);
            DisplayedMaterials.Add(lDiffuseMaterial);
            pGroup.Children.Add(lGeometry);

            foreach (OBRAVOElement lElement in Children)
            {
                lElement.AddMesh3D(pGroup,
                    pPoleTiltDirection, pPoleTiltAmountInRadians,
                    pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);
            }
        }

        public override void AddLabels3D(Model3DGroup pGroup,
            double pPoleTiltDirection, double pPoleTiltAmountInRadians,
            double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth)
        {
            if (!FilterShow)
            {
                return;
            }

            if (OBRAVOMain.gShowDamageAndDecayMarkersToolStripMenuItem == false)
            {
                return;
            }

            // The label uses the same tilt and offset helper as the mesh, so both line up on a
            // tilted or offset pole.
            OBRAVOMeshHelper lMeshHelper = new OBRAVOMeshHelper(pPoleTiltDirection, pPoleTiltAmountInRadians,
                pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);

            double lRotationAngleInRadians = GetRealWorldCoordinateA();
            Point3D lLabelPoint = new Point3D(0, GetRealWorldHeightFromButt(), 0);
            Brush lLabelColor = Brushes.Yellow;

            // Push label away from the pole a little in the photo direction
            double lPushDist = 35;
            double lSinTheta = Math.Sin(lRotationAngleInRadians);
            double lCosTheta = Math.Cos(lRotationAngleInRadians);
            // Uses the same sin and -cos convention as AddMesh3D, so the label sits 35 in out in
            // the same direction as the cylinder.
            lLabelPoint.Offset(lPushDist * lSinTheta, 0, -lPushDist * lCosTheta);

            // The direction vector (cos, 0, -sin) is perpendicular to the push direction, so the
            // text lies flat against a tangent to the pole, with +y as up.
            pGroup.Children.Add(lMeshHelper.TextLabel(SynthDisplayedName(DISPLAY_NAME_MODE.INVENTORY), lLabelColor, true, 8,
                lLabelPoint, new Vector3D(lCosTheta, 0, -lSinTheta), new Vector3D(0, 1, 0), 0.0));

            foreach (OBRAVOElement lElement in Children)
            {
                lElement.AddLabels3D(pGroup,
                    pPoleTiltDirection, pPoleTiltAmountInRadians,
                    pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);
            }
        }

        public override string GetSchemaKey()
        {
            return SchemaKey;
        }

        public override void Serialize(OBRAVOSerializer pSerializer)
        {
            // Base data is handled first; the clamp only runs when the serializer is storing, not
            // when it is loading.
            base.Serialize(pSerializer);

            if (pSerializer.Mode == OBRAVOSerializer.SERIALIZE_MODE.STORING)
            {
                // An empty primary attribute is passed because ConstrainCoordinates ignores its
                // argument.
                ConstrainCoordinates(string.Empty);
            }

        }

        /// <summary>
        /// Clamps CoordinateZ into the range from SettingDepth to TotalLength and returns true if
        /// it changed. Without a pole nothing is checked and false is returned. The upper check
        /// runs second, so if the setting depth were above the total length, the total length would
        /// win. For example, with a depth of 72 and a length of 480, a value of 30 becomes 72.
        /// </summary>
        public override bool ConstrainCoordinates(string pPrimaryAttribute)
        {
            string lAttributeName = "CoordinateZ";
            double lValue = GetValueDouble(lAttributeName);
            bool lReturn = false;

            OBRAVOPole lPole = GetPole();
            if (lPole != null)
            {
                double lPoleTotalLength = lPole.TotalLength;
                if ( lValue < lPole.SettingDepth)
                {
                    lValue = lPole.SettingDepth;
                    SetValue(lAttributeName, lValue);
                    lReturn = true;
                }
                if (lValue > lPoleTotalLength)
                {
                    lValue = lPoleTotalLength;
                    SetValue(lAttributeName, lValue);
                    lReturn = true;
                }
            }
            return lReturn;
        }

        public override double ProjectedWindArea(LoadAnalysisConstants pLAC, bool pIncludeChildren)
        {
            // This element and the following overrides contribute zero wind area, weight and load
            // heights, and pIncludeChildren is ignored, so children add nothing through these
            // calls either.
            return 0.0;
        }

        public override double GetRealWorldHeightFromButt()
        {
            // CoordinateZ is already stored as inches from the butt, so no parent offset is added.
            return CoordinateZ;
        }

        public override double ElementWeightInLbs(LoadAnalysisConstants pLAC, bool pIncludeChildren)
        {
            return 0.0;
        }

        public override double VerticalLoadHeightInInches(LoadAnalysisConstants pLAC, bool pIncludeChildren)
        {
            return 0.0;
        }

        public override double WindHeightInInches(LoadAnalysisConstants pLAC, bool pIncludeChildren)
        {
            return 0.0;
        }


        public static void BuildSchema(OBRAVOGridModel pModel)
        {
            OBRAVOGridModel.Attribute lAttr;
            OBRAVOGridModel.Object lObject;

            lObject = new OBRAVOGridModel.Object();
            lObject.cObjectName = SchemaKey;
            lObject.cLabelColor = System.Drawing.Color.Brown;

            lAttr = lObject.AddAttrDef("Description", "Brief description of the damage", OBRAVOGridModel.Attribute.ATTR_TYPE.STRING, 10);
            lAttr.cDefaultValue = "";

            lAttr = lObject.AddAttrDef("Owner", "Owner", OBRAVOGridModel.Attribute.ATTR_TYPE.STRING, 10);
            lAttr.cExtensibleEnumSet = "Owners";
            lAttr.cDefaultValue = "<Undefined>";

            // HeightInInches is stored and tracked in quarter-inch steps with a lower limit of
            // 0.125. AppliesToRegion still treats anything below 0.25 as 0.25.
            lAttr = lObject.AddAttrDef("HeightInInches", "The height in inches", OBRAVOGridModel.Attribute.ATTR_TYPE.TRACKERZ, 10);
            lAttr.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;
            lAttr.DisplayedName = "Height (in)";
            lAttr.cTrackingRate = 0.25;
            lAttr.cTrackerRangeMin = 0.125;
            lAttr.cFormat = "0.00";
            lAttr.cDefaultValue = "1.00";
            lAttr.cUnsigned = true;
            lAttr.cPhotoMeasureTaskType = OBRAVOGridModel.Attribute.PHOTO_MEASURE_TASK_TYPE.ARBITRARY_LENGTH;
            lAttr.IsCoreAttribute = false;

            lAttr = lObject.AddAttrDef("CoordinateZ", "Distance from the butt of the pole to center of damage or decay", OBRAVOGridModel.Attribute.ATTR_TYPE.TRACKERZ, 10);
            lAttr.cPhotoMeasureTaskType = OBRAVOGridModel.Attribute.PHOTO_MEASURE_TASK_TYPE.HEIGHT_ABOVE_GROUND;
            // The value is stored from the butt in inches but shown from ground line in feet or
            // metres, so the default of 120.0 means 120 in from the butt.
            lAttr.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_HEIGHT_from_BUTT_in_INCHES_display_as_HEIGHT_from_GL_in_FEET_or_METERS;
            lAttr.DisplayedName = "Location (ft)";
            lAttr.cTrackingRate = 0.25;
            lAttr.cDefaultValue = "120.0";
            lAttr.cFormat = "0.00";

            lAttr = lObject.AddAttrDef("CoordinateA", "The rotation angle around the center of the pole", OBRAVOGridModel.Attribute.ATTR_TYPE.TRACKERA, 10);
            lAttr.cDefaultValue = "0";
            // Stored in radians and shown in degrees; GetRealWorldCoordinateA adds the parent's
            // value to this stored value.
            lAttr.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_RADIANS_display_as_DEGREES;
            lAttr.DisplayedName = "Rotation (°)";
            lAttr.cFormat = "0";
            lAttr.cPhotoMeasureTaskType = OBRAVOGridModel.Attribute.PHOTO_MEASURE_TASK_TYPE.ANGLE;
            lAttr.cPhotoMeasureUnits = OBRAVOGridModel.Attribute.PHOTO_MEASURE_UNITS.UNITS_DEGREES;
            lAttr.cTrackingRate = 1.0;

            lAttr = lObject.AddAttrDef("MomentCapacity", "The  moment capacity", OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            lAttr.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_FTLBS_display_as_FTLBS_or_NEWTONMETERS;
            lAttr.cDefaultValue = "50000";
            lAttr.cUnsigned = true;
            lAttr.DisplayedName = "Moment Cap (ft-lb)";
            lAttr.IsCoreAttribute = false;

            lAttr = lObject.AddAttrDef("BucklingCapacity", "The buckling capacity", OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            lAttr.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_POUNDS_display_as_POUNDS_or_NEWTONS;
            lAttr.cDefaultValue = "5000";
            lAttr.cUnsigned = true;
            lAttr.DisplayedName = "Buckling Cap (lbs)";
            lAttr.IsCoreAttribute = false;

            // Registration is keyed by SchemaKey, the same value GetSchemaKey returns.
            pModel.cObjects.Add(SchemaKey, lObject);
        }

        public override string SynthDisplayedName(OBRAVOElement.DISPLAY_NAME_MODE pMode)
        {
            string lReturn;

            // pMode is not used; every mode gets the same text.
            lReturn = "Capacity Adjustment";

            // Whitespace is trimmed so that a blank description adds no extra space.
            string lDescriptionString = GetValueString("Description").Trim();
            if (lDescriptionString != string.Empty)
            {
                lReturn += " " + lDescriptionString;
            }

            // The ground-line height is converted to feet or metres and rounded to one decimal.
            // For example, 126 in gives 10.5 when the unit is feet, so with no description the
            // label reads "Capacity Adjustment 10.5" followed by the unit label.
            lReturn += " " + Math.Round(ReportingUnitsConversion.InchesAsFeetOrMeters(GetRealWorldHeightFromGL()), 1).ToString() + LabelFtOrM;
            return lReturn;
        }

        public override int ImageIndex(OBRAVOMain pOBRAVOMain, OBRAVOElement.DISPLAY_NAME_MODE pMode)
        {
            return 70;
        }

        public override double GetRealWorldCoordinateA()
        {
            // The rotation is in world space, so we add parent's world space rotation
            return (this.CoordinateA + Parent.GetRealWorldCoordinateA());
        }

        // Fill element info with safeguard
        public override bool FillElementInfo(ElementInfo pElementInfo, PoleLoadInfo pPoleLoadInfo)
        {
            if (pElementInfo == null || pPoleLoadInfo == null)
            {
                Debug.Assert(false, "Pass in valid references!");
                return false;
            }

            // This class can just overide the main function and add its individual bits to the output
            pElementInfo.Description = DescriptionString;
            // The description and schema key are filled in, but false is still returned, the same
            // as on the null-argument path.
            pElementInfo.Type = GetSchemaKey();
            return false;
        }
    }
}
