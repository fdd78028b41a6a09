/*
 * Models one piece of equipment mounted on a pole, an insulator or another piece of equipment. It
 * defines the equipment's schema attributes, its load contributions, its 3D mesh and label, and
 * its report figures. Placement is worked out in GetRealWorldEquipOrigin, which walks up stacked
 * parents recursively. Bearing, height, loads, meshes, labels and report offsets are all derived
 * from the point it returns. When a model is loaded, Serialize calls ConstrainCoordinates. That
 * method copies relative height into CoordinateZ for stacked items, then SnapToParent forces
 * CoordinateX and CoordinateZ to fit the parent. The Shape value picks the wind-area formula, the
 * default drag factor, which attributes are shown and how the mesh is built.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.IO;

namespace LanlaNex
{
    /// <summary>
    /// Represent a generic equipment 
    /// </summary>
    public class PPLGenericEquipment : OBRAVOElement
    {
        /// <summary>
        /// Key under which BuildSchema registers the attribute object and which GetSchemaKey
        /// returns, so the two stay tied to this one string.
        /// </summary>
        public static string SchemaKey = "GenericEquipment";

        /// <summary>
        /// Starts from the base summary and adds gravity, offset bending and wind. Gravity is the
        /// weight times the vertical overload factor. Offset bending is that weight times its
        /// horizontal lever arm. Wind is handled by shape. A cylinder gets a single projected area
        /// pushed along the wind direction. Any other shape is loaded on two faces: one tilted by
        /// pitch along the equipment bearing and one tilted by roll at 90 degrees to it. Each face
        /// force is scaled by the cosine between the wind and that face's direction.
        /// </summary>
        public override ForceSummary BuildForceSummary(LoadAnalysisConstants pLAC, FORCE_SUMMARY_MODE pMode)
        {
            ForceSummary forceSummary = base.BuildForceSummary(pLAC, pMode);

            string shape = GetValueString("Shape");
            double vertS = pLAC.GetAppliedVerticalOLF();
            // Factored weight, for example a Weight of 10 lbs with a vertical factor of 1.5 gives
            // 15 lbs.
            double weight = GetValueDouble("Weight") * vertS;
            forceSummary.cGravityLoadComponent.SetForceVertical(weight, vertS);

            // Uses the stored drag coefficient when it is set, otherwise 1.0 for cylinders and 1.6
            // for every other shape.
            double windDragCoefficient = WindDragCoefficient_or_NESCShapeFactor();
            double lTransverseWindOLF = pLAC.GetAppliedTransverseWindOLF();

            double realWorldHeightFromButt = GetRealWorldHeightFromButt();
            double buryDepth = this.BuryDepth;

            // Width comes from the attribute, while depth and height come from properties; all
            // three are in inches.
            double width = GetValueDouble("DiameterOrWidthInInches");
            double depth = DepthInInches;
            double height = HeightInInches;

            // Pitch, roll and yaw are stored in radians.
            double pitch = GetValueDouble("Pitch"); //theta
            double roll = GetValueDouble("Roll"); //phi
            double yaw = GetValueDouble("Yaw"); //psi
            double upliftForce = 0;

            // X and Z of the origin are horizontal offsets in inches from the pole axis, and Y is
            // vertical.
            Point3D xyzEquip = GetRealWorldEquipOrigin();
            double tiltAngle = Geo.GenAngle(xyzEquip.X, xyzEquip.Z, 0, 0);
            // Horizontal lever arm in feet. For example, X = 30 and Z = 40 give 50 in, which is
            // about 4.167 ft.
            double distanceToWind = Math.Sqrt(Math.Pow(xyzEquip.X, 2) + Math.Pow(xyzEquip.Z, 2)) / 12;

            if (shape != "Cylinder")
            {
                // Bending moment from the factored weight, for example 15 lbs × 4.167 ft = 62.5
                // ft-lbs, applied in the direction of the equipment's horizontal bearing.
                forceSummary.cOffsetBendingLoadComponent.AddBending(tiltAngle, weight * distanceToWind, vertS);

                //CALCULATION OF WIND LOADS
                double windAngle = pLAC.cWindAngle;
                // Bearing of the equipment in radians, measured the same way as the wind angle.
                double eqAngle = GetRealWorldCoordinateA();
                while (windAngle < eqAngle)
                    windAngle += Math.PI * 2;
                // Fraction of the wind that hits this face: 1 when the wind runs along the
                // bearing, 0 when it is perpendicular, and -1 when it is opposite, which reverses
                // the sign of the force.
                double windAoA = Math.Cos(pLAC.cWindAngle - eqAngle);

                //Assume rpitch is the angle between where you'd expect the transverse wind on the box and the equipment.
                double sinRPitch = Math.Sin(pitch);
                double cosRPitch = Math.Cos(pitch);
                // Projected area in square feet: height × width at zero pitch, shifting toward
                // depth × width as pitch nears 90 degrees. For a 12 × 12 × 12 in box at pitch 0 it
                // is 144 / 144 = 1 sq ft.
                double lWindAreaSqFt = (height * width * Math.Abs(cosRPitch) + depth * width * Math.Abs(sinRPitch)) / 144; //EqWindSurfaceSqFtNesc

                // Uplift factor from sin(2·pitch): 0 at 0 and ±90 degrees, and largest at ±45
                // degrees, where the top face is most exposed.
                double heightForce = Math.Sin(pitch * 2);

                upliftForce = depth * width * heightForce * pLAC.cWindPressure / 144;
                // Uplift equals the top area times pressure times the factor, halved. For a 12 ×
                // 12 in top at 45 degrees and 9 psf this is 144 × 1 × 9 / 144 / 2 = 4.5 lbs.
                upliftForce = upliftForce / 2;

                upliftForce *= windAoA;
                // The uplift is scaled by the same wind incidence and transverse overload factor
                // as the horizontal force.
                upliftForce *= lTransverseWindOLF;

                double forceHeight = forceSummary.cHeightOfForceApplicationAboveGLinInches;
                double poleHeight = GetPole().PoleLengthAboveGroundline;
                // The gust response factor is evaluated at whichever is higher: the force
                // application point or the pole top above groundline.
                double heightS = Math.Max(forceHeight, poleHeight); //height for gust response factor

                double qz = 0;
                // When cApply250C is on, the velocity pressure is built from basic wind speed as
                // 0.00256 V² × Kz × Grf. For V = 90 the 0.00256 V² part is 20.736 psf before the
                // other factors. Otherwise the fixed cWindPressure is used.
                if (pLAC.cApply250C)
                {
                    double kz = Kz(forceHeight);
                    double grfS = Grf(heightS);
                    qz = 0.00256 * lWindAreaSqFt * Math.Pow(pLAC.cBasicWind, 2) * kz * grfS * windDragCoefficient * lTransverseWindOLF * windAoA;

                    // Kz and Grf are stored on the wind component only in this branch, so they
                    // stay at whatever the base summary held when 250C is off.
                    forceSummary.cWindLoadComponent.cKz = kz;
                    forceSummary.cWindLoadComponent.cGrf = grfS;
                }
                else
                {
                    // Fixed-pressure case, for example 1 sq ft × 9 psf × 1.6 × 1 × 1 = 14.4 lbs.
                    qz = lWindAreaSqFt * pLAC.cWindPressure * windDragCoefficient * lTransverseWindOLF * windAoA;
                }
                // Set replaces any horizontal wind force from the base summary; the second face
                // below uses Add so both faces add up.
                forceSummary.cWindLoadComponent.SetHorizontalForce(eqAngle, qz, lTransverseWindOLF);

                // Rounding to three decimals skips uplift smaller than 0.0005 in magnitude, such
                // as the exact zero at pitch 0, so no zero vertical force or bending is recorded.
                if (Math.Abs(Math.Round(upliftForce,3)) > 0)
                {
                    forceSummary.cWindLoadComponent.AddVerticalForce(upliftForce, lTransverseWindOLF);
                    // Uplift will have bending effects
                    forceSummary.cOffsetBendingLoadComponent.AddBending(tiltAngle, upliftForce * distanceToWind, vertS);
                }

                windAngle = pLAC.cWindAngle;
                // The second face is taken at 90 degrees to the equipment bearing.
                eqAngle = GetRealWorldCoordinateA() + Math.PI/2;
                while (windAngle < eqAngle)
                    windAngle += Math.PI * 2;
                // Cosine is periodic, so adding whole turns to windAngle does not change this
                // incidence factor.
                windAoA = Math.Cos(windAngle - eqAngle);
                double sinRoll = Math.Sin(roll);
                double cosRoll = Math.Cos(roll);
                // Side-face area: height × depth at zero roll, shifting toward depth × width as
                // roll nears 90 degrees.
                lWindAreaSqFt = (height * depth * Math.Abs(cosRoll) + depth * width * Math.Abs(sinRoll)) / 144; //EqWindSurfaceSqFtNesc

                if (pLAC.cApply250C)
                {
                    // Kz and Grf are recomputed for this face but not stored again; the values
                    // stored from the first face remain on the component.
                    qz = 0.00256 * lWindAreaSqFt * Math.Pow(pLAC.cBasicWind, 2) * Kz(forceHeight) * Grf(heightS) * windDragCoefficient * lTransverseWindOLF * windAoA;
                }
                else
                {
                    qz = lWindAreaSqFt * pLAC.cWindPressure * windDragCoefficient * lTransverseWindOLF * windAoA;
                }
                // Adds onto the first face's force instead of replacing it.
                forceSummary.cWindLoadComponent.AddHorizontalForce(eqAngle, qz, lTransverseWindOLF);
            }
            else
            {
                // Cylinder
                double shape_factor = width;
                forceSummary.cOffsetBendingLoadComponent.AddBending(tiltAngle, weight * distanceToWind, vertS);

                // Projected cylinder area in square feet, for example 24 in high × 12 in diameter
                // = 288 / 144 = 2 sq ft.
                double esi = height * shape_factor / 144;

                double qz = 0;
                if (pLAC.cApply250C)
                {
                    double forceHeight = forceSummary.cHeightOfForceApplicationAboveGLinInches;
                    double poleHeight = GetPole().PoleLengthAboveGroundline;
                    double heightS = Math.Max(forceHeight, poleHeight); //height for gust response factor 
                    double kz = Kz(forceHeight);
                    double grfS = Grf(heightS);
                    // No incidence factor is applied because a cylinder presents the same area
                    // from every wind direction.
                    qz = 0.00256 * esi * Math.Pow(pLAC.cBasicWind, 2) * kz * grfS * windDragCoefficient * lTransverseWindOLF;

                    forceSummary.cWindLoadComponent.cKz = kz;
                    forceSummary.cWindLoadComponent.cGrf = grfS;
                }
                else
                {
                    qz = esi * pLAC.cWindPressure * windDragCoefficient * lTransverseWindOLF;
                }
                // The force is applied along the wind angle itself rather than along the equipment
                // bearing.
                forceSummary.cWindLoadComponent.SetHorizontalForce(pLAC.cWindAngle, qz, lTransverseWindOLF);
            }

            // Checks that neither height on the summary became NaN after the base summary and the
            // loads added here.
            OBRAVOMain.DebugAssert(!double.IsNaN(forceSummary.cHeightOfActualForceAboveGLinInches), "Assert Fails", "BuildForceSummary", 155);
            OBRAVOMain.DebugAssert(!double.IsNaN(forceSummary.cHeightOfForceApplicationAboveGLinInches), "Assert Fails", "BuildForceSummary", 156);

            return forceSummary;
        }

        /// <summary>
        /// Returns area in square inches, not square feet. A cylinder gives height × diameter. Any
        /// other shape blends depth × height and diameter × height by the angle between bearing and
        /// wind. For example, an angle of 0 gives depth × height and 90 degrees gives diameter ×
        /// height. Children are summed recursively when requested.
        /// </summary>
        public override double ProjectedWindArea(LoadAnalysisConstants pLAC, bool pIncludeChildren)
        {
            string shape = GetValueString("Shape");
            // The variable named width holds the depth property, and diam holds the width/diameter
            // attribute.
            double width = DepthInInches;
            double height = HeightInInches;
            double diam = GetValueDouble("DiameterOrWidthInInches");
            double branchAngle = GetRealWorldCoordinateA() - pLAC.cWindAngle;

            double area = 0;
            if (shape == "Cylinder")
            {
                area = height * diam;
            }
            else
            {
                area = Math.Abs(Math.Cos(branchAngle) * (width * height)) + Math.Abs(Math.Sin(branchAngle) * (diam * height));
            }

            if (pIncludeChildren)
            {
                // Each child adds its own projected area, recursing through stacked equipment.
                foreach (OBRAVOElement element in Children)
                    area += element.ProjectedWindArea(pLAC, pIncludeChildren);
            }

            return area;
        }

        /// <summary>
        /// Returns the unfactored weight, plus the recursive weights of children when requested; no
        /// load factor is applied here.
        /// </summary>
        public override double ElementWeightInLbs(LoadAnalysisConstants pLAC, bool pIncludeChildren)
        {
            double weight = GetValueDouble("Weight");
            if (pIncludeChildren)
            {
                foreach (OBRAVOElement elementChild in Children)
                    weight += elementChild.ElementWeightInLbs(pLAC, pIncludeChildren);
            }

            return weight;
        }

        /// <summary>
        /// Registers stacked equipment, notes and linked URIs as the allowed child element types.
        /// </summary>
        public PPLGenericEquipment(OBRAVOSchema pSchema)
            : base(pSchema)
        {
            LegalChildren_Add(typeof(OBRAVOGenericEquipment));
            LegalChildren_Add(typeof(OBRAVONotes));
            LegalChildren_Add(typeof(OBRAVOLinkedURI));
        }

        public override string GetSchemaKey()
        {
            return SchemaKey;
        }

        /// <summary>
        /// Uses the same image index for every display mode.
        /// </summary>
        public override int ImageIndex(OBRAVOMain pOBRAVOMain, DISPLAY_NAME_MODE pMode)
        {
            return 14;
        }

        /// <summary>
        /// Shows the new-element dialog with Tag set to this element. Returns OK only when the
        /// dialog returns OK and Tag still holds a generic equipment object; every other outcome
        /// reports Cancel. The using block disposes the form on every path.
        /// </summary>
        public override DialogResult CreateNewElementFromScratchOrSubstitute(OBRAVOMain pParentWindow, bool pCreate)
        {
            using (OBRAVONewElementForm pForm = new OBRAVONewElementForm(pParentWindow, this, pCreate))
            {
                pParentWindow.SetToolFormPosition(pForm, false);
                pForm.Tag = this;
                if (pForm.ShowDialog() == DialogResult.OK && pForm.Tag is OBRAVOGenericEquipment)
                    return DialogResult.OK;
                else
                    return DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Defines each attribute with its description, type, default, display units, format and
        /// group. The finished object is registered in the model's object table under SchemaKey.
        /// </summary>
        public static void BuildSchema(OBRAVOGridModel pModel)
        {
            OBRAVOGridModel.Object obj = new OBRAVOGridModel.Object();
            obj.cObjectName = OBRAVOGenericEquipment.SchemaKey;
            obj.cLabelColor = System.Drawing.Color.Silver;

            //Do not show coordinate X.  The width of the generic equipment will drive how far out it's appended to 
            //the catalog element parent.
            OBRAVOGridModel.Attribute attrCoordinateX = obj.AddAttrDef("CoordinateX", "The distance in inches from the center of the parent pole to the " +
                "point where the bracket is bolted to the pole", OBRAVOGridModel.Attribute.ATTR_TYPE.TRACKERX, 10);
            // Default is 10 in, and the attribute is hidden because SnapToParent rewrites it from
            // the pole radius or from the equipment size.
            attrCoordinateX.cDefaultValue = 10.ToString();
            attrCoordinateX.cFormat = "0.00";
            attrCoordinateX.DisplayedName = "CoordinateX";
            attrCoordinateX.cVisible = false;

            OBRAVOGridModel.Attribute attrDescription = obj.AddAttrDef("Description", "Description of equipment", OBRAVOGridModel.Attribute.ATTR_TYPE.STRING, 10);
            attrDescription.DisplayedName = "Description";
            attrDescription.cDefaultValue = "Generic Equipment";

            OBRAVOGridModel.Attribute attrOwner = obj.AddAttrDef("Owner", "Owner", OBRAVOGridModel.Attribute.ATTR_TYPE.STRING, 10);
            attrOwner.cExtensibleEnumSet = "Owners";
            attrOwner.cDefaultValue = "<Undefined>";

            // Stored as inches from the butt but shown as height above groundline in feet or
            // meters, so a stored value includes the bury depth.
            OBRAVOGridModel.Attribute attrCoordinateZ = obj.AddAttrDef("CoordinateZ", "The distance in inches from the bottom of the parent (butt of the pole for example) to the center of the equipment", OBRAVOGridModel.Attribute.ATTR_TYPE.TRACKERZ, 10);
            attrCoordinateZ.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_HEIGHT_from_BUTT_in_INCHES_display_as_HEIGHT_from_GL_in_FEET_or_METERS;
            attrCoordinateZ.cPhotoMeasureTaskType = OBRAVOGridModel.Attribute.PHOTO_MEASURE_TASK_TYPE.HEIGHT_ABOVE_GROUND;
            attrCoordinateZ.DisplayedName = "Height (ft)";
            attrCoordinateZ.cFormat = "0.00";
            attrCoordinateZ.cTrackingRate = .25;
            attrCoordinateZ.cDefaultValue = 0.ToString();

            // Relative height, limited to ±12000 in; ConstrainCoordinates copies it into
            // CoordinateZ for equipment stacked on anything other than a pole or catalog folder.
            OBRAVOGridModel.Attribute attrCoordinateZRel = obj.AddAttrDef("CoordinateZ_Rel", "The distance in inches from the bottom of the parent (butt of the pole for example) to the center of the equipment", OBRAVOGridModel.Attribute.ATTR_TYPE.TRACKERZ, 10);
            attrCoordinateZRel.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;
            attrCoordinateZRel.cTrackerRangeMin = -12 * 1000;
            attrCoordinateZRel.cTrackerRangeMax = 12 * 1000;
            attrCoordinateZRel.cDefaultValue = 0.ToString();
            attrCoordinateZRel.cFormat = "0.00";
            attrCoordinateZRel.cTrackingRate = .25;
            attrCoordinateZRel.DisplayedName = "Relative Height (in)";

            // Stored in radians and shown in degrees; GetRealWorldEquipOrigin uses it as the
            // bearing around the parent.
            OBRAVOGridModel.Attribute attrCoordinateA = obj.AddAttrDef("CoordinateA", "Angle of equipment relative to the parent structure (typically pole)", OBRAVOGridModel.Attribute.ATTR_TYPE.TRACKERA, 10);
            attrCoordinateA.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_RADIANS_display_as_DEGREES;
            attrCoordinateA.DisplayedName = "Rotation (°)";
            attrCoordinateA.cDefaultValue = "0.00";
            attrCoordinateA.cFormat = "0.00";
            
            // Gap limited to ±1200 in with a default of 6; GetRealWorldEquipOrigin adds it to the
            // radial offset before half the equipment size.
            OBRAVOGridModel.Attribute attrParentGap = obj.AddAttrDef("Parent Gap", "Distance between parent and equipment in inches", 
                                                                  OBRAVOGridModel.Attribute.ATTR_TYPE.TRACKERX, 10);
            attrParentGap.cTrackerRangeMin = -1200;
            attrParentGap.cTrackerRangeMax = 1200;
            attrParentGap.cDefaultValue = 6.ToString();
            attrParentGap.cFormat = "0.00";
            attrParentGap.cTrackingRate = .25;
            attrParentGap.DisplayedName = "Relative Gap (in)";
            attrParentGap.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;

            string specificationsGroup = "Specifications";

            // The load, area and label code checks only for "Cylinder", so "Box" and "Imported"
            // are both treated as boxes there.
            OBRAVOGridModel.Attribute attrShape = obj.AddAttrDef("Shape", "Shape of equipment", OBRAVOGridModel.Attribute.ATTR_TYPE.ENUMERATED, 10);
            attrShape.AddEnumValue("Box", "Box");
            attrShape.AddEnumValue("Cylinder", "Cylinder");
            attrShape.AddEnumValue("Imported", "Imported");
            attrShape.cDefaultValue = "Box";
            attrShape.DisplayedName = "Shape";
            attrShape.cGroup = specificationsGroup;
            
            // For imported shapes this holds base64 data that AddMesh3D reads as vertex positions
            // and triangle indices.
            OBRAVOGridModel.Attribute attrPoints = obj.AddAttrDef("Points", "The points defining the shape", OBRAVOGridModel.Attribute.ATTR_TYPE.SHAPE_DEFINITION, 10);
            attrPoints.cDefaultValue = 12.ToString();
            attrPoints.DisplayedName = "Points";
            attrPoints.cGroup = specificationsGroup;

            OBRAVOGridModel.Attribute attrDiameterOrWidth = obj.AddAttrDef("DiameterOrWidthInInches", "The Diameter or Width in inches", OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            attrDiameterOrWidth.cDefaultValue = 12.ToString();
            attrDiameterOrWidth.cFormat = "0.00";
            attrDiameterOrWidth.DisplayedName = "Unit Width/Diameter (in)";
            attrDiameterOrWidth.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;
            attrDiameterOrWidth.cGroup = specificationsGroup;

            // Depth also sets the radial offset and label spacing of non-cylinder shapes, not only
            // their mesh.
            OBRAVOGridModel.Attribute attrDepth = obj.AddAttrDef("DepthInInches", "The Depth in inches which is only used if the shape of the equipment is a box", OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            attrDepth.cDefaultValue = 12.ToString();
            attrDepth.cFormat = "0.00";
            attrDepth.DisplayedName = "Unit Depth (in)";
            attrDepth.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;
            attrDepth.cGroup = specificationsGroup;

            OBRAVOGridModel.Attribute attrHeight = obj.AddAttrDef("HeightInInches", "The Height in inches", OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            attrHeight.cDefaultValue = 12.ToString();
            attrHeight.cFormat = "0.00";
            attrHeight.DisplayedName = "Unit Height (in)";
            attrHeight.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;
            attrHeight.cGroup = specificationsGroup;

            // Limited to ±90 degrees and stepped by π/15 radians, which is 12 degrees per step.
            OBRAVOGridModel.Attribute attrPitch = obj.AddAttrDef("Pitch", "Pitch in radians.", OBRAVOGridModel.Attribute.ATTR_TYPE.TRACKERA, 10);
            attrPitch.cDefaultValue = "0.0";
            attrPitch.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_RADIANS_display_as_DEGREES_SIGNED;
            attrPitch.DisplayedName = "Pitch (°)";
            attrPitch.cFormat = "0.0";
            attrPitch.cTrackerRangeMin = -Math.PI / 2;
            attrPitch.cTrackerRangeMax = Math.PI / 2;
            attrPitch.cTrackingRate = Math.PI / 15;

            OBRAVOGridModel.Attribute attrRoll = obj.AddAttrDef("Roll", "Roll in radians.", OBRAVOGridModel.Attribute.ATTR_TYPE.TRACKERA, 10);
            attrRoll.cDefaultValue = "0.0";
            attrRoll.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_RADIANS_display_as_DEGREES_SIGNED;
            attrRoll.DisplayedName = "Roll (°)";
            attrRoll.cFormat = "0.0";
            attrRoll.cTrackerRangeMin = -Math.PI / 2;
            attrRoll.cTrackerRangeMax = Math.PI / 2;
            attrRoll.cTrackingRate = Math.PI / 15;

            OBRAVOGridModel.Attribute attrYaw = obj.AddAttrDef("Yaw", "Yaw in radians.", OBRAVOGridModel.Attribute.ATTR_TYPE.TRACKERA, 10);
            attrYaw.cDefaultValue = "0.0";
            attrYaw.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_RADIANS_display_as_DEGREES_SIGNED;
            attrYaw.DisplayedName = "Yaw (°)";
            attrYaw.cFormat = "0.0";
            attrYaw.cTrackerRangeMin = -Math.PI / 2;
            attrYaw.cTrackerRangeMax = Math.PI / 2;
            attrYaw.cTrackingRate = Math.PI / 15;

            OBRAVOGridModel.Attribute attrWeight = obj.AddAttrDef("Weight", "The weight of the element in pounds", OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT, 50);
            attrWeight.cDefaultValue = "10.0";
            attrWeight.cFormat = "0.00";
            attrWeight.DisplayedName = "Unit Weight (lbs)";
            attrWeight.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_POUNDS_display_as_POUNDS_or_KILOGRAMS;
            attrWeight.cGroup = specificationsGroup;

            // Defaults to 0. When WindDragCoefficientSet reports no value,
            // WindDragCoefficient_or_NESCShapeFactor falls back to the shape default.
            OBRAVOGridModel.Attribute attrWindDragCoefficient = obj.AddAttrDef("WindDragCoef", "Wind Drag Coefficient", OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT, 50);
            attrWindDragCoefficient.cDefaultValue = 0.ToString();
            attrWindDragCoefficient.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.NATIVE;
            attrWindDragCoefficient.DisplayedName = "Wind Drag Coef.";
            attrWindDragCoefficient.cUnsigned = true;
            attrWindDragCoefficient.cFormat = "0.0###";
            attrWindDragCoefficient.cGroup = specificationsGroup;

            OBRAVOGridModel.Attribute attrColor = obj.AddAttrDef("Color", "The color of the element", OBRAVOGridModel.Attribute.ATTR_TYPE.COLOR, 50);
            // Stored as the brush's string form; AddMesh3D and RenderColor parse it back and use
            // Silver when parsing fails.
            attrColor.cDefaultValue = Brushes.SteelBlue.ToString();
            attrColor.DisplayedName = "Display Color";
            attrColor.cGroup = specificationsGroup;

            OBRAVOGridModel.Attribute attrShowLabel = obj.AddAttrDef("ShowLabel", "Indicates if the label is displayed", OBRAVOGridModel.Attribute.ATTR_TYPE.BOOLEAN, 10);
            attrShowLabel.cDefaultValue = "Yes";
            attrShowLabel.DisplayedName = "Show Label";
            attrShowLabel.cGroup = specificationsGroup;

            OBRAVOGridModel.Attribute attrTextColor = obj.AddAttrDef("TextColor", "The color of the element's text", OBRAVOGridModel.Attribute.ATTR_TYPE.COLOR, 50);
            attrTextColor.cDefaultValue = Brushes.Yellow.ToString();
            attrTextColor.DisplayedName = "Label Color";
            attrTextColor.cGroup = specificationsGroup;

            // Registration under SchemaKey makes this attribute set the one used for this element
            // type.
            pModel.cObjects.Add(OBRAVOGenericEquipment.SchemaKey, obj);
        }

        /// <summary>
        /// Returns the description for every display mode.
        /// </summary>
        public override string SynthDisplayedName(DISPLAY_NAME_MODE pMode)
        {
            return DescriptionString;
        }

        /// <summary>
        /// Shared drag-coefficient handling runs first. Next, Depth is marked not applicable for
        /// cylinders and Points for anything other than Imported. Absolute height can be edited
        /// only under a pole or catalog folder, and relative height cannot be edited under a pole.
        /// In substitute mode, attributes not flagged for substitution become read-only. A null
        /// result leaves the display unchanged.
        /// </summary>
        public override AttributeDisplayModification ModifyAttributeDisplay(OBRAVOGridModel.Attribute pAttribute)
        {
            AttributeDisplayModification mod = WindDragCoefficientAttrMod(pAttribute);
            if (mod != null) return mod;

            String shape = GetValueString("Shape");

            switch (pAttribute.cAttrName)
            {
                case "DepthInInches":
                    if (shape == "Cylinder")
                        return AttrModNA();
                    break;

                case "Points":
                    if (shape != "Imported")
                        return AttrModNA();
                    break;

                case "CoordinateZ":
                    //Only root level equipment or equipment that is not stacked on another generic equipment can have this coordinate adjusted.
                    if (!(Parent is OBRAVOPole) && !(Parent is OBRAVOCatalogFolder))
                        return AttrModNA();
                    break;

                case "CoordinateZ_Rel":
                    //Only equipment that is above root level equipment or equipment that is stacked on another generic equipment can have this coordinate adjusted.
                    if ((Parent is OBRAVOPole))
                        return AttrModNA();
                    break;
            }

            if (cSubstituteMode && !pAttribute.IncludeWhenSubstituting)
                return AttrModRO();

            return null;
        }

        /// <summary>
        /// Get the true height from the butt, accounting for stacked equipment.
        /// This is the height actually applied to the structure.
        /// Giving the height of the equipment will require adding the relative height to the parent height until this equipment is reached.
        /// </summary>
        public override double GetRealWorldHeightFromButt()
        {
            // Under a pole, CoordinateZ is the height from the butt itself.
            double realWorldHeightFromButt = GetValueDouble("CoordinateZ");

            if (Parent is OBRAVOPole)
            {
                return realWorldHeightFromButt;
            }
            else if (Parent is OBRAVOInsulator)
            {
                // Under an insulator the height is the Y of the computed origin, which is the
                // insulator tip Y plus CoordinateZ.
                return GetRealWorldEquipOrigin().Y;
            }
            else if (Parent != null)
            {
                // Stacked case: the parent's height is added recursively, for example a parent at
                // 360 in plus CoordinateZ 24 gives 384 in.
                return realWorldHeightFromButt + Parent.GetRealWorldHeightFromButt();
            }

            // Reached only when Parent is null; the raw CoordinateZ is returned after the debug
            // failure.
            OBRAVOMain.DebugFail("Unable to guarantee RW Height from butt.   Generic Equip has an unexpected parent element.", "GetRealWorldHeightFromButt", 517);

            return realWorldHeightFromButt;
        }

        /// <summary>
        /// Returns true when it changed a coordinate. Without a parent, or under a catalog folder,
        /// it returns false and changes nothing. Under a pole, CoordinateZ is raised to at least
        /// the setting depth and CoordinateX is set to the pole radius at that height. Under
        /// stacked equipment, CoordinateX is set from a dimension of this element. Under an
        /// insulator nothing changes.
        /// </summary>
        public bool SnapToParent()
        {
            bool retVal = false;

            if (Parent == null)
                return retVal;

            if (Parent is OBRAVOCatalogFolder)
                return retVal;

            OBRAVOMain.DebugAssert(Parent != null, "Assert Fails", "SnapToParent", 535);
            OBRAVOMain.DebugAssert(Parent is OBRAVOPole || Parent is OBRAVOInsulator || Parent is OBRAVOGenericEquipment, "Assert Fails", "SnapToParent", 536);

            if (Parent is OBRAVOPole)
            {
                OBRAVOPole pole = Parent as OBRAVOPole;

                //Never Let the equip protrude into the ground.
                double settingDepth = pole.SettingDepth;
                double defaultedZCoord = GetValueDouble("CoordinateZ");
                // For example, CoordinateZ 50 with a setting depth of 72 is raised to 72 in.
                if (defaultedZCoord < settingDepth)
                {
                    SetValue("CoordinateZ", settingDepth);
                    retVal = true;
                }

                double defaultedXCoord = GetValueDouble("CoordinateX");
                // Reads CoordinateZ again so the radius is taken at the height just set above.
                double surfaceDistance = pole.RadiusAtDistanceFromButt(GetValueDouble("CoordinateZ"));
                // Exact floating-point comparison, so any difference rewrites CoordinateX and
                // reports a change.
                if (surfaceDistance != defaultedXCoord)
                {
                    SetValue("CoordinateX", surfaceDistance);
                    retVal = true;
                }
            }
            else if (Parent is OBRAVOInsulator)
            {
                OBRAVOInsulator insulator = Parent as OBRAVOInsulator;
            }
            else if (Parent is OBRAVOGenericEquipment)
            {
                OBRAVOGenericEquipment equip = Parent as OBRAVOGenericEquipment;

                double defaultedXCoord = GetValueDouble("CoordinateX");
                double halfWidth = 0;
                // The parent's shape decides which of this element's own dimensions is copied into
                // CoordinateX.
                string shape = equip.GetValueString("Shape");
                if (shape == "Cylinder")
                {
                    halfWidth = GetValueDouble("DiameterOrWidthInInches");
                }
                else
                {
                    halfWidth = GetValueDouble("DepthInInches");
                }

                if (halfWidth != defaultedXCoord)
                {
                    SetValue("CoordinateX", halfWidth);
                    retVal = true;
                }
            }


            return retVal;
        }

        public override void Serialize(OBRAVOSerializer pSerializer)
        {
            // Any mode other than storing is loading. After loading, the coordinates are
            // constrained, so relative heights and snapping take effect immediately.
            if (pSerializer.Mode != OBRAVOSerializer.SERIALIZE_MODE.STORING)
            {
                //This is a post version 500 element.   Load normally.
                base.Serialize(pSerializer);
                ConstrainCoordinates("CoordinateZ");
                return;
            }

            OBRAVOMain.DebugAssert(pSerializer.Mode == OBRAVOSerializer.SERIALIZE_MODE.STORING, "Assert Fails", "Serialize", 597);

            // For target save versions of 499 or lower, an Imported shape is written as Box and
            // the in-memory value is restored right after writing.
            if (OBRAVOMain.gCurrentSaveVersion <= 499)
            {
                //save an importer node locally.

                string baseShape = GetValueString("Shape");
                if (baseShape == "Imported")
                {
                    this.SetValue("Shape", "Box");
                    base.Serialize(pSerializer);
                    this.SetValue("Shape", baseShape);
                }
                else
                {
                    base.Serialize(pSerializer);
                }
                return;
            }

            base.Serialize(pSerializer);
        }

        /// <summary>
        /// For parents other than a pole or catalog folder, CoordinateZ_Rel is copied into
        /// CoordinateZ, and GetRealWorldHeightFromButt then adds it to the parent height. Snapping
        /// follows; any exception from snapping is swallowed and reported as no change.
        /// </summary>
        public override bool ConstrainCoordinates(string pPrimaryAttribute)
        {
            //Allow the user to drag around generic equipment relative to the parent element (PoleXY 4 for example)
            //This speeds up model generation.
            if (Parent != null && !(Parent is OBRAVOPole) && !(Parent is OBRAVOCatalogFolder))
            {
                SetValue("CoordinateZ", GetValueDouble("CoordinateZ_Rel"));
            }

            try
            {
                return SnapToParent();
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the nesc wind drag/shape factor, which depends on the shape of the equipment.
        /// </summary>
        public override double WindDragCoefficient_or_NESCShapeFactor()
        {
            // An explicitly set coefficient overrides the shape-based default.
            if (WindDragCoefficientSet())
                return WindDragCoefficient;

            string shape = GetValueString("Shape");
            if (shape == "Cylinder")
            {
                return 1.0;
            }
            else
            {
                return 1.6;
            }
        }

        /// <summary>
        /// Returns the equipment center with X and Z horizontal in inches and Y vertical. The
        /// radial offset is Parent Gap plus half the diameter (cylinder) or half the depth (other
        /// shapes). On a pole, CoordinateX is added and the total is placed along the bearing. For
        /// example, X 5, gap 6 and depth 12 give 17 in; at angle 0 this is (0, Z, -17). Stacked and
        /// insulator cases are offset from the parent's origin or the insulator tip. Requires a
        /// non-null Parent.
        /// </summary>
        public Point3D GetRealWorldEquipOrigin()
        {
            double angle = CoordinateA;
            double xOffset = GetValueDouble("Parent Gap");
            double zCoord = CoordinateZ;
            double diam = GetValueDouble("DiameterOrWidthInInches");
            double depth = DepthInInches;
            string shape = GetValueString("Shape");

            if (shape == "Cylinder")
                xOffset += diam / 2;
            else
                xOffset += depth / 2;

            // Exact type match, so stacking applies only to this exact class.
            if (Parent.GetType() == typeof(OBRAVOGenericEquipment))
            {
                OBRAVOGenericEquipment parent = (Parent as OBRAVOGenericEquipment);
                double parentAngle = Parent.GetRealWorldCoordinateA();
                double parentWidth = parent.DepthInInches;
                double parentDiam = parent.GetValueDouble("DiameterOrWidthInInches");
                string parentShape = parent.GetValueString("Shape");

                //Add to x width of the ancestor width since everything must be primarily x aligned.
                if (parentShape == "Cylinder")
                    xOffset += parentDiam / 2;
                else
                    xOffset += parentWidth / 2;

                // The direction is the sum of this item's angle and the parent's real-world
                // bearing. Y is CoordinateZ, which acts as a height relative to the parent origin.
                Point3D localPt = new Point3D(xOffset * Math.Sin(angle + parentAngle), zCoord, -1 * xOffset * Math.Cos(angle + parentAngle));
                // Recursion climbs one parent per call and ends at a parent that is not a generic
                // equipment item.
                Point3D parentPt = parent.GetRealWorldEquipOrigin();
                Point3D returnPt = new Point3D(localPt.X + parentPt.X, localPt.Y + parentPt.Y, localPt.Z + parentPt.Z);
                return returnPt;
            }
            else if (Parent is OBRAVOInsulator)
            {
                OBRAVOInsulator insulator = Parent as OBRAVOInsulator;
                double parentAngle = Parent.GetRealWorldCoordinateA();
                Point3D localPt = new Point3D(xOffset * Math.Sin(angle + parentAngle), zCoord, -1 * xOffset * Math.Cos(angle + parentAngle));
                // Offsets are measured from the insulator tip instead of the pole axis.
                Point3D parentPt = insulator.GetTipInRealWorldCoordinates();
                Point3D returnPt = new Point3D(localPt.X + parentPt.X, localPt.Y + parentPt.Y, localPt.Z + parentPt.Z);
                return returnPt;
            }
            else if (Parent is OBRAVOPole)
            {
                double equipAngle = GetRealWorldCoordinateA();
                double sine = Math.Sin(equipAngle);
                double cosine = Math.Cos(equipAngle);
                double x = CoordinateX;
                double x2 = sine * (x + xOffset);
                double y = cosine * (x + xOffset);
                double z = CoordinateZ;
                // Negating the cosine part puts bearing 0 on the -Z axis, matching the stacked and
                // insulator branches.
                return new Point3D(x2, z, -y);
            }
            else
                OBRAVOMain.DebugFail("Unexpected parent type for generic equipment " + Parent.GetType().ToString(), "GetRealWorldEquipOrigin", 726);

            throw new Exception("Unexpected parent type for generic equipment " + Parent.GetType().ToString());
        }

        /// <summary>
        /// Under a pole or insulator the base bearing is used. For stacked items, the bearing of
        /// the computed origin around the pole axis is returned instead. GetRealWorldEquipOrigin
        /// asks the parent for this value, so each level calls it one step higher.
        /// </summary>
        public override double GetRealWorldCoordinateA()
        {
            if (Parent is OBRAVOPole || Parent is OBRAVOInsulator)
                return base.GetRealWorldCoordinateA();
            Point3D rwOriginOfEquip = GetRealWorldEquipOrigin();
            return Geo.GenAngle(rwOriginOfEquip.X, rwOriginOfEquip.Z, 0, 0);
        }

        /// <summary>
        /// Builds one mesh according to Shape, then recurses into children. When FilterShow is
        /// false, neither this element nor its children are drawn. An Imported shape with empty or
        /// unreadable Points falls back to the box mesh.
        /// </summary>
        public override void AddMesh3D(Model3DGroup pGroup, double pPoleTiltDirection, double pPoleTiltAmountInRadians, double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth)
        {
            if (!FilterShow)
                return;

            Point3D rwOriginOfEquip = GetRealWorldEquipOrigin();
            double absoluteBranchAngle = GetRealWorldCoordinateA();
            double rwHeightFromButt = GetRealWorldHeightFromButt();

            // Horizontal distance of the origin from the pole axis, passed to the mesh helpers as
            // the radial offset.
            double magnitudeOffset = Math.Sqrt(Math.Pow(rwOriginOfEquip.X, 2) + Math.Pow(rwOriginOfEquip.Z, 2));

            double diam = GetValueDouble("DiameterOrWidthInInches");
            double height = GetValueDouble("HeightInInches");
            double depth = GetValueDouble("DepthInInches");
            double extraWidth = GetValueDouble("Parent Gap");

            string shape = GetValueString("Shape");
            string colorString = GetValueString("Color");
            string textColorString = GetValueString("TextColor");

            double pitch = GetValueDouble("Pitch");
            double roll = GetValueDouble("Roll");
            double yaw = GetValueDouble("Yaw");

            Brush aBrush = null;
            BrushConverter converter = new BrushConverter();
            try
            {
                // An unparsable color string falls back to Silver instead of failing the render.
                aBrush = (Brush)converter.ConvertFromString(colorString);
            }
            catch
            {
                aBrush = Brushes.Silver; //  default
            }
            OBRAVOMeshHelper meshMaker = new OBRAVOMeshHelper(pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);
            DiffuseMaterial aMaterial = new DiffuseMaterial(aBrush);

            var lGeometry = new GeometryModel3D();
            MeshGeometry3D lMesh = null;

            //For insulator parented, subcomponents.
            Point3D relativeOrigin = new Point3D(0, 0, 0);
            // Insulator children are placed by adding the origin's X and Z directly, and the
            // radial offset is zeroed so the position is not applied twice.
            if (Parent is OBRAVOInsulator)
            {
                relativeOrigin.X = rwOriginOfEquip.X;
                relativeOrigin.Z = rwOriginOfEquip.Z;
                magnitudeOffset = 0;
            }

            switch (shape)
            {
                case "Imported":
                    {
                        try
                        {
                            string points = GetValueString("Points");

                            if (points == string.Empty)
                            {
                                // Boxes are drawn with the branch angle turned by π and the pitch
                                // passed as 2π minus pitch.
                                lMesh = meshMaker.BoxTranslated(relativeOrigin, diam, depth, height, magnitudeOffset, absoluteBranchAngle + Math.PI, rwHeightFromButt, roll, (2 * Math.PI) - pitch, yaw, true, true, false);
                            }
                            else
                            {
                                // Binary layout: an Int32 vertex count, three doubles per vertex,
                                // an Int32 index count, then one Int32 per triangle index.
                                byte[] raw = Convert.FromBase64String(points);
                                using (MemoryStream ms = new MemoryStream(raw))
                                {
                                    var group = new Transform3DGroup();

                                    //imported node may not have a specified roll
                                    if (roll != 0)
                                    {
                                        // AxisAngleRotation3D takes degrees, so radians are
                                        // converted with × 180 / π.
                                        RotateTransform3D roll_transform = new RotateTransform3D(new AxisAngleRotation3D(new Vector3D(0, 0, 1), roll * 180 / Math.PI));
                                        group.Children.Add(roll_transform);
                                    }
                                    //imported node may not have a specified pitch
                                    if (pitch != 0)
                                    {
                                        RotateTransform3D pitch_transform = new RotateTransform3D(new AxisAngleRotation3D(new Vector3D(1, 0, 0), pitch * 180 / Math.PI));
                                        group.Children.Add(pitch_transform);
                                    }

                                    // Moves the shape's local coordinates to the equipment origin
                                    // before the branch rotation around that same point.
                                    TranslateTransform3D local_translation = new TranslateTransform3D(rwOriginOfEquip.X, rwOriginOfEquip.Y, rwOriginOfEquip.Z);
                                    group.Children.Add(local_translation);

                                    // Rotate in the direction of the branch.  Note that rotates are applied in the reverse order of which they are pushed onto
                                    // the children list.
                                    RotateTransform3D branch_rotation = new RotateTransform3D(new AxisAngleRotation3D(new Vector3D(0, -1, 0), (yaw + absoluteBranchAngle) * 180 / Math.PI), rwOriginOfEquip);
                                    group.Children.Add(branch_rotation);

                                    lMesh = new MeshGeometry3D();
                                    BinaryReader br = new BinaryReader(ms);
                                    int count = br.ReadInt32();
                                    for (int p = 0; p < count; p++)
                                    {
                                        var point = new Point3D(br.ReadDouble(), br.ReadDouble(), br.ReadDouble());

                                        // Each vertex goes through the local transform group and
                                        // then through the mesh helper's pole-level transform.
                                        lMesh.Positions.Add(meshMaker.Transform(group.Transform(point)));
                                    }
                                    int index_count = br.ReadInt32();
                                    for (int t = 0; t < index_count; t++)
                                    {
                                        int index = br.ReadInt32();
                                        lMesh.TriangleIndices.Add(index);
                                    }
                                }
                            }
                        }
                        catch
                        {
                            // Any failure while decoding or reading falls back to the same box
                            // used for an empty Points value.
                            lMesh = meshMaker.BoxTranslated(relativeOrigin, diam, depth, height, magnitudeOffset, absoluteBranchAngle + Math.PI, rwHeightFromButt, roll, (2 * Math.PI) - pitch, yaw, true, true, false);
                        }
                        break;
                    }
                case "Box":
                    {
                        lMesh = meshMaker.BoxTranslated(relativeOrigin, diam, depth, height, magnitudeOffset, absoluteBranchAngle + Math.PI, rwHeightFromButt, roll, (2 * Math.PI) - pitch, yaw, true, true, false);
                        break;
                    }
                case "Cylinder":
                    {
                        // (2π) − (π − branch) equals branch + π, the same turned angle the box
                        // uses; for a branch of 0.5 it is 3.6416 rad.
                        var rotation = new PPLMeshHelper.PPLObjectRotation(magnitudeOffset, (2 * Math.PI) - (Math.PI - absoluteBranchAngle), rwHeightFromButt, roll, pitch, yaw);
                        // The cylinder axis runs from -height/2 to +height/2 around its center
                        // before rotation and placement.
                        Point3D bottom = rotation.ConvertCoordinate(new Point3D(0, -height / 2, 0));
                        bottom.X += relativeOrigin.X;
                        bottom.Z += relativeOrigin.Z;
                        Point3D top = rotation.ConvertCoordinate(new Point3D(0, height / 2, 0));
                        top.X += relativeOrigin.X;
                        top.Z += relativeOrigin.Z;

                        // Both end radii are half the diameter, giving a straight cylinder.
                        lMesh = meshMaker.Cylinder(18, diam / 2, diam / 2, bottom, top, true, true);
                        break;
                    }
                default:
                    {
                        OBRAVOMain.DebugFail("Unknown mesh shape: " + shape.ToString(), "AddMesh3D", 894);
                        break;
                    }
            }

            // The highlight material replaces the normal one on the geometry, but the normal
            // material is still the one recorded in DisplayedMaterials.
            if (Highlighted)
                lGeometry = new GeometryModel3D(lMesh, GetHighlightMaterial());
            else
                lGeometry = new GeometryModel3D(lMesh, aMaterial);

            DisplayedGeometries.Add(lGeometry);
            DisplayedMaterials.Add(aMaterial);
            pGroup.Children.Add(lGeometry);

            // add nodes of child elements
            foreach (OBRAVOElement childElement in Children)
                childElement.AddMesh3D(pGroup, pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);
        }

        /// <summary>
        /// Same parsing as the mesh color, but into a System.Drawing color; Silver is returned when
        /// parsing fails.
        /// </summary>
        public System.Drawing.Color RenderColor()
        {
            string colorString = GetValueString("Color");
            System.Drawing.Color aColor = System.Drawing.Color.Silver; //  default
            System.Drawing.ColorConverter converter = new System.Drawing.ColorConverter();
            try
            {
                aColor = (System.Drawing.Color)converter.ConvertFromString(colorString);
            }
            catch
            {
                aColor = System.Drawing.Color.Silver; // default
            }
            return aColor;
        }

        /// <summary>
        /// Draws the element's label when ShowLabel is set, then recurses into children. A child's
        /// label is drawn even when this element's label is hidden, but not when FilterShow is
        /// false.
        /// </summary>
        public override void AddLabels3D(Model3DGroup pGroup, double pPoleTiltDirection, double pPoleTiltAmountInRadians, double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth)
        {
            if (!FilterShow)
                return;

            if (GetValueBoolean("ShowLabel"))
            {
                OBRAVOMeshHelper meshMaker = new OBRAVOMeshHelper(pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);
                OBRAVOMain.DebugAssert(Parent != null, "Assert Fails", "AddLabels3D", 953);
                Point3D rwOriginOfEquip = GetRealWorldEquipOrigin();
                // The bearing is recomputed from the origin itself rather than taken from
                // GetRealWorldCoordinateA.
                double absoluteBranchAngle = Geo.GenAngle(rwOriginOfEquip.X, rwOriginOfEquip.Z, 0, 0);
                double magnitudeOffset = Math.Sqrt(Math.Pow(rwOriginOfEquip.X, 2) + Math.Pow(rwOriginOfEquip.Z, 2));
                string shape = GetValueString("Shape");
                string colorString = GetValueString("TextColor");

                Brush aBrush = null;
                BrushConverter converter = new BrushConverter();
                try
                {
                    aBrush = (Brush)converter.ConvertFromString(colorString);
                }
                catch
                {
                    aBrush = Brushes.Silver; // default
                }

                double widthEstimate = 0;
                if (shape == "Cylinder")
                    widthEstimate = GetValueDouble("DiameterOrWidthInInches") / 2;
                else
                    widthEstimate = (DepthInInches / 2);

                // The label sits six inches beyond half the equipment size.
                widthEstimate += 6;

                // Scales the origin outward along its radial line. For example, at 20 in from the
                // axis with depth 12, widthEstimate is 12 and the ratio is 32 / 20 = 1.6, so the
                // label lands 32 in out.
                double ratio = (widthEstimate + magnitudeOffset) / magnitudeOffset;
                rwOriginOfEquip.X = rwOriginOfEquip.X * ratio;
                rwOriginOfEquip.Z = rwOriginOfEquip.Z * ratio;

                double magn_x = Math.Sin(absoluteBranchAngle);
                double magn_z = Math.Cos(absoluteBranchAngle);
                // The text direction (cos, 0, sin) is at right angles to the radial direction
                // (sin, 0, -cos) in the horizontal plane, with +Y as up.
                pGroup.Children.Add(meshMaker.TextLabel(DisplayedName(DISPLAY_NAME_MODE.INVENTORY), aBrush, true, 16, rwOriginOfEquip, new Vector3D(magn_z, 0, magn_x), new Vector3D(0, 1, 0), 0.0));
            }

            // add labels of child elements
            foreach (OBRAVOElement childElement in Children)
                childElement.AddLabels3D(pGroup, pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);
        }

        /// <summary>
        /// Fills one report row and returns false when either argument is null. Geometry fields
        /// come from the origin and the pole radius. Stresses and moments come from this element's
        /// force summaries, resolved to the reporting angle. Percentages compare the summed moment
        /// and stress with the pole's capacities at groundline.
        /// </summary>
        public override bool FillElementInfo(ReportItems.ElementInfo pElementInfo, PoleLoadInfo pPoleLoadInfo)
        {
            if (pElementInfo == null || pPoleLoadInfo == null) return false;

            SetAS7000info(pElementInfo);
            pElementInfo.Description = DescriptionString;
            pElementInfo.Type = this.GetSchemaKey();
            pElementInfo.SubType = GetValueString("Shape");
            pElementInfo.Owner = GetValueString("Owner");
            // Height above groundline is the height from the butt minus the bury depth.
            pElementInfo.AttachHeight = ReportItems.ReportingUnitsConversion.InchesAsFeetOrMeters(GetRealWorldHeightFromButt() - pPoleLoadInfo.cBuryDepthInInches);

            double poleTopRadiusAtAttachHeight = pPoleLoadInfo.LegBeingProcessed.RadiusAtDistanceFromButt(this.GetRealWorldHeightFromButt());

            Point3D aPt3D = GetRealWorldEquipOrigin();

            //Generic equipment record this as the height and diameter of the structure not it's weight.
            double eqiupRadius = GetValueDouble("DiameterOrWidthInInches") / 2;
            if (pElementInfo.SubType != "Cylinder")
                eqiupRadius = DepthInInches / 2;

            double offset = Math.Sqrt(Math.Pow(aPt3D.X, 2) + Math.Pow(aPt3D.Z, 2));
            // Clear gap = horizontal offset − pole radius − equipment half-size; for example 20 −
            // 5 − 6 = 9 in.
            double gap = offset - poleTopRadiusAtAttachHeight - eqiupRadius;

            pElementInfo.Offset = ReportItems.ReportingUnitsConversion.InchesOrCentimeters(offset);
            pElementInfo.GapToPole = ReportItems.ReportingUnitsConversion.InchesOrCentimeters(gap);
            pElementInfo.OffsetAngle = this.GetRealWorldCoordinateA() * 180 / Math.PI;

            // Radians become degrees, and values above 180 wrap to negative: 4.712 rad is 270
            // degrees, reported as -90.
            pElementInfo.RotateAngle = GetValueDouble("Roll") * 180 / Math.PI;
            //In the report, -90 roll is the same as the roll being 270 degrees so we account for that here by going negative 90 which is achieved in this math
            //by going negative the full 360 degrees in the circle.
            if (pElementInfo.RotateAngle > 180)
                pElementInfo.RotateAngle = -360.0 + pElementInfo.RotateAngle;

            pElementInfo.InclineAngle = GetValueDouble("Pitch") * 180 / Math.PI;
            //In the report, -90 roll is the same as the roll being 270 degrees so we account for that here by going negative 90 which is achieved in this math
            //by going negative the full 360 degrees in the circle.
            if (pElementInfo.InclineAngle > 180)
                pElementInfo.InclineAngle = -360.0 + pElementInfo.InclineAngle;
			
            pElementInfo.UnitWeight = ReportItems.ReportingUnitsConversion.PoundsOrKilograms(GetValueDouble("Weight"));
            pElementInfo.UnitHeight = ReportItems.ReportingUnitsConversion.InchesOrCentimeters(HeightInInches);
            pElementInfo.UnitWidth = ReportItems.ReportingUnitsConversion.InchesOrCentimeters(DepthInInches);
            pElementInfo.UnitDiameter = ReportItems.ReportingUnitsConversion.InchesOrCentimeters(GetValueDouble("DiameterOrWidthInInches"));
            pElementInfo.UnitLength = ReportItems.ReportingUnitsConversion.InchesOrCentimeters(GetValueDouble("DiameterOrWidthInInches"));
            pElementInfo.ShapeFactor = WindDragCoefficient_or_NESCShapeFactor();

            // Determine the angle applied to the pole that will have the greatest combined stress from all elements and solve for that.
            double greatestCombinedStressAngle = pPoleLoadInfo.MaximumCapacityUtilization().cLoadAngle;
            List<ForceSummary> fsL = pPoleLoadInfo.GetForceSummariesForElement((OBRAVOElement)this);

            // Vertical stress and load are added to the values already on the row, while bending
            // stress below replaces its value.
            pElementInfo.VerticalStress = pElementInfo.VerticalStress + ReportItems.ReportingUnitsConversion.PsiOrKpa(pPoleLoadInfo.VerticalStressPsi(fsL, 0));
            pElementInfo.VerticalLoad = pElementInfo.VerticalLoad + ReportItems.ReportingUnitsConversion.PoundsOrNewtons(pPoleLoadInfo.VerticalLoadLbs(fsL));
            pElementInfo.BendingStress = ReportItems.ReportingUnitsConversion.PsiOrKpa(pPoleLoadInfo.ResolveToReportingAngle(pPoleLoadInfo.ComponentBendingStressPsiAtGL(this)));
            pElementInfo.TotalStress = pElementInfo.BendingStress + pElementInfo.VerticalStress;

            foreach (ForceSummary fs in fsL)
            {
                double offsetBending = pPoleLoadInfo.ResolveToReportingAngle(fs.cOffsetBendingLoadComponent);
                // Gravity, tension and wind forces are turned into moments by multiplying by the
                // force height in feet. The offset component is already a moment and is used as it
                // is.
                double leaningBending = pPoleLoadInfo.ResolveToReportingAngle(fs.cGravityLoadComponent) * fs.cHeightOfActualForceAboveGLinInches / 12.0;
                double tensionBending = pPoleLoadInfo.ResolveToReportingAngle(fs.cTensionLoadComponent) * fs.cHeightOfActualForceAboveGLinInches / 12.0;
                double windBending = pPoleLoadInfo.ResolveToReportingAngle(fs.cWindLoadComponent) * fs.cHeightOfActualForceAboveGLinInches / 12.0;
                pElementInfo.MomentFromLeaning = pElementInfo.MomentFromLeaning + ReportItems.ReportingUnitsConversion.FootLbsOrNewtonMeters(leaningBending);
                pElementInfo.MomentFromOffset = pElementInfo.MomentFromOffset + ReportItems.ReportingUnitsConversion.FootLbsOrNewtonMeters(offsetBending);
                pElementInfo.MomentFromTension = pElementInfo.MomentFromTension + ReportItems.ReportingUnitsConversion.FootLbsOrNewtonMeters(tensionBending);
                pElementInfo.MomentFromWind = pElementInfo.MomentFromWind + ReportItems.ReportingUnitsConversion.FootLbsOrNewtonMeters(windBending);
                // The summed moment at groundline adds all four parts for each force summary.
                pElementInfo.MomentSumAtGL = pElementInfo.MomentSumAtGL + ReportItems.ReportingUnitsConversion.FootLbsOrNewtonMeters(tensionBending + offsetBending + leaningBending + windBending);
                double appliedForce = pPoleLoadInfo.ResolveToReportingAngle(fs);
                // Shear is the force of each summary resolved to the reporting angle, summed over
                // the summaries.
                pElementInfo.ShearLoad = pElementInfo.ShearLoad + ReportItems.ReportingUnitsConversion.PoundsOrNewtons(appliedForce);
            }

            double resultantMomentCapacity = ReportItems.ReportingUnitsConversion.FootLbsOrNewtonMeters(pPoleLoadInfo.MaximumCapacityUtilization().cMoment);
            // Share of the governing capacity moment, for example 500 ft-lbs against 50000 gives 1
            // percent.
            pElementInfo.PercentAppliedMoment = 100.00 * (pElementInfo.MomentSumAtGL / resultantMomentCapacity);

            double stressCapacity = ReportItems.ReportingUnitsConversion.PsiOrKpa(pPoleLoadInfo.AllowableBendingStressPsiAtHeight(0));
            // Total stress is compared with the allowable bending stress at height 0, the
            // groundline.
            pElementInfo.PercentPoleStressCapacity = 100.00 * (pElementInfo.TotalStress / stressCapacity);

            double momentCapacity = ReportItems.ReportingUnitsConversion.FootLbsOrNewtonMeters(pPoleLoadInfo.BendingMomentCapacityAtHeight(0));

            pElementInfo.PercentPoleMomentCapacity = 100.00 * (pElementInfo.MomentSumAtGL / momentCapacity);

            return true;
        }
    }
}
