/*
 * Models a light fixture mounted on a pole as an element that adds load to the pole, draws itself
 * in 3D and fills one report row. It declares its editable attributes into the grid schema, and
 * keeps its install height and standoff constrained to the parent pole. It adds an offset bending
 * moment and a wind torsion to the force summary, both taken at the horizontal radius of the arm
 * tip. The tip position from GetArmEnd feeds both the force summary and the meshes, so the same
 * geometry sets the moment arm and the drawn position. PostCreateFromOriginal relies on
 * ConstrainCoordinates, which in turn relies on SnapToPole, so a newly placed light is clamped,
 * snapped and turned away from other lights on the same pole.
 */
using PriteNex;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace LanlaNex
{
    /// <summary>
    /// A pole-mounted light whose attributes are stored under SchemaKey; the constructor limits its
    /// children to notes and linked URIs.
    /// </summary>
    public class PPLStreetlight : OBRAVOElement
    {
        /// <summary>
        /// Starts from the base summary and adds two offset effects measured from the pole axis.
        /// The first is a bending moment from two thirds of the element's own weight, children
        /// excluded, acting at the horizontal radius of the arm tip. The second is a vertical
        /// torsion from wind on the projected area at that same radius. Inch distances are divided
        /// by 12 and square-inch areas by 144, so both results come out in foot-pounds.
        /// </summary>
        public override ForceSummary BuildForceSummary(LoadAnalysisConstants pLAC, OBRAVOElement.FORCE_SUMMARY_MODE pMode)
        {
            // determine forces being applied
            ForceSummary rval = base.BuildForceSummary(pLAC, pMode);
            // Only two thirds of the fixture weight enters the moment; with the default weight of
            // 40 lb this gives 26.67 lb.
            double weightLbs = ElementWeightInLbs(pLAC, false) * 2 / 3;
            double weightCenterOfMass = weightLbs;
            Point3D armEnd = GetArmEnd();
            armEnd.Y -= BuryDepth;
            // Horizontal distance of the arm tip from the pole axis in inches, using X and Z only;
            // a tip at X = 60 and Z = -80 gives a radius of 100.
            double radius = Math.Sqrt(Math.Pow(armEnd.X, 2) + Math.Pow(armEnd.Z, 2));
            // The direction in which the bending is added comes from Geo.GenAngle applied to the
            // tip's X and Z.
            double phi = Geo.GenAngle(armEnd.X, armEnd.Z, 0, 0);
            double vertOLF = pLAC.GetAppliedVerticalOLF();
            // The moment is in foot-pounds and is scaled by the vertical overload factor; a radius
            // of 120 in (10 ft), a weight of 26.67 lb and a factor of 1.5 give 400 ft-lb.
            double bendingMoment = (radius / 12.0) * weightCenterOfMass * vertOLF;

            rval.cOffsetBendingLoadComponent.AddBending(phi, bendingMoment, vertOLF);

            // Area in square inches divided by 144 gives square feet, times pressure gives pounds,
            // and times the radius in feet gives foot-pounds. With the default dimensions (486 sq
            // in = 3.375 sq ft), a pressure of 4 and a radius of 10 ft, the result is 135 ft-lb.
            double windLoad = ((ProjectedWindArea(pLAC, false)) / 144.0) * pLAC.cWindPressure * (radius / 12.0);
            double Wphi = pLAC.cWindAngle;
            // The torsion is the wind moment times sin(phi - wind angle) with its sign flipped. It
            // is zero when the wind blows along the arm direction and reaches its full size when
            // the wind is perpendicular to the arm.
            rval.cOffsetBendingLoadComponent.SetBendingLoadVerticalTorsion(windLoad * Math.Sin(phi - Wphi) / -1.0, 1.0);
            OBRAVOMain.DebugAssert(!double.IsNaN(rval.cHeightOfActualForceAboveGLinInches), "Assert Fails", "BuildForceSummary", 58);
            OBRAVOMain.DebugAssert(!double.IsNaN(rval.cHeightOfForceApplicationAboveGLinInches), "Assert Fails", "BuildForceSummary", 59);
            return rval;
        }

        /// <summary>
        /// Returns the side silhouette in square inches as two rectangles: can height times can
        /// diameter, plus arm length times arm diameter. The defaults give 9 × 22 + 96 × 3 = 198 +
        /// 288 = 486.
        /// </summary>
        public override double ProjectedWindArea(LoadAnalysisConstants pLAC, bool pIncludeChildren)
        {
            double diameterInInches = GetValueDouble("CanDiameterInInches");
            double heightInInches = GetValueDouble("CanHeightInInches");
            double armLengthInInches = LengthInInches;
            double armDiameterInInches = GetValueDouble("ArmDiameterInInches");

            double rectangularArea = heightInInches * diameterInInches;

            // Area of circular arm = diameter * length
            double circularArea = armLengthInInches * armDiameterInInches;

            // Sum the areas
            double rval = rectangularArea + circularArea;

            // Should there be children, include them too
            if (pIncludeChildren)
            {
                // Each child is asked with the same flag, so the whole subtree is added, not just
                // the direct children.
                foreach (OBRAVOElement ppe in Children)
                {
                    rval += ppe.ProjectedWindArea(pLAC, pIncludeChildren);
                }
            }

            return rval;
        }
        /// <summary>
        /// Reads the Weight attribute in pounds; with pIncludeChildren set, the weights of the
        /// whole subtree are added recursively.
        /// </summary>
        public override double ElementWeightInLbs(LoadAnalysisConstants pLAC, bool pIncludeChildren)
        {
            double rval = GetValueDouble("Weight");
            if (pIncludeChildren)
            {
                foreach (OBRAVOElement ppe in Children)
                {
                    rval += ppe.ElementWeightInLbs(pLAC, pIncludeChildren);
                }
            }
            return rval;
        }

        public PPLStreetlight(OBRAVOSchema pSchema)
            : base(pSchema)
        {
            // Only these two child types are accepted under a streetlight.
            LegalChildren_Add(typeof(OBRAVONotes));
            LegalChildren_Add(typeof(OBRAVOLinkedURI));
        }
        public override string GetSchemaKey()
        {
            return SchemaKey;
        }
        public override int ImageIndex(OBRAVOMain pOBRAVOMain, OBRAVOElement.DISPLAY_NAME_MODE pMode)
        {
            return 9;
        }
        /// <summary>
        /// Shows the new-element form modally at the tool-form position. It returns OK only when
        /// the dialog closes with OK and the form's Tag still holds, or now holds, a streetlight;
        /// any other outcome yields Cancel. The using block disposes the form on both return paths.
        /// </summary>
        public override System.Windows.Forms.DialogResult CreateNewElementFromScratchOrSubstitute(OBRAVOMain pParentWindow, bool pCreate)
        {
            using (OBRAVONewElementForm lForm = new OBRAVONewElementForm(pParentWindow, this, pCreate))
            {
                pParentWindow.SetToolFormPosition(lForm, false);
                // The form gets this element both through its constructor and through Tag, and the
                // result check reads Tag again after the dialog closes.
                lForm.Tag = this;
                if (lForm.ShowDialog() == System.Windows.Forms.DialogResult.OK && lForm.Tag is OBRAVOStreetlight)
                {
                    return System.Windows.Forms.DialogResult.OK;
                }
                return System.Windows.Forms.DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Does nothing without a parent. Otherwise it first moves a light placed too low on its
        /// pole up near the top. It then rotates the light away from any sibling streetlight that
        /// sits at the same angle.
        /// </summary>
        public override void PostCreateFromOriginal(OBRAVOMain pParentWindow)
        {
            if (Parent == null)
            {
                return;
            }

            // Each move adds delta and then halves it and flips its sign, so the offsets are +π,
            // -π/2, +π/4 and so on. The total turn goes π, π/2, 3π/4, 5π/8, which tries angles
            // ever closer to the opposite side.
            bool moved = true;
            double delta = Math.PI;
            int count = 0;

            OBRAVOPole pPole = GetPole();
            if (pPole != null)
            {
                double height = CoordinateZ;
                // A height within 12 inches above the setting depth counts as unset. For example,
                // on a 480 in pole set 72 in deep, a CoordinateZ of 60 (below 84) is replaced by
                // 480 - 72 = 408.
                if (height < pPole.SettingDepth + 12)
                {
                    height = pPole.LengthInInches - 72.0;
                    CoordinateZ = height;
                }
            }

            // After a move the scan starts over, because the new angle may now coincide with a
            // sibling that was already checked.
            while (moved)
            {
                moved = false;

                foreach (OBRAVOElement ppe in Parent.Children)
                {
                    if (ppe == this)
                    {
                        continue;
                    }

                    if (ppe is OBRAVOStreetlight == true)
                    {
                        OBRAVOStreetlight pStreetlight = ppe as OBRAVOStreetlight;

                        double existingAngle = pStreetlight.GetRealWorldCoordinateA();
                        // Both angles are brought into the range [0, 2π) by adding or subtracting
                        // whole turns.
                        while (existingAngle < 0)
                        {
                            existingAngle += Math.PI * 2;
                        }
                        while (existingAngle >= Math.PI * 2)
                        {
                            existingAngle -= Math.PI * 2;
                        }

                        double ourAngle = GetRealWorldCoordinateA();
                        while (ourAngle < 0)
                        {
                            ourAngle += Math.PI * 2;
                        }
                        while (ourAngle >= Math.PI * 2)
                        {
                            ourAngle -= Math.PI * 2;
                        }

                        // Lifting the sibling's angle above ours makes the difference non-negative
                        // before it is rounded.
                        while (existingAngle < ourAngle)
                        {
                            existingAngle += Math.PI * 2;
                        }
                        // Rounding to one decimal treats a difference below about 0.05 rad as the
                        // same angle.
                        if (Math.Round(existingAngle - ourAngle, 1) == 0)
                        {
                            moved = true;
                            CoordinateA = CoordinateA + delta;
                            delta = -delta / 2;
                            // The rotation is followed by a re-clamp and re-snap with no primary
                            // attribute named.
                            ConstrainCoordinates(string.Empty);
                            count++;
                            break;
                        }
                    }
                }

                // After six moves the loop stops even if the light still coincides with a sibling.
                if (count >= 6)
                {
                    break;
                }
            }
        }
        /// <summary>
        /// Defines every streetlight attribute, with its defaults, display units and formats, and
        /// registers the definition in pModel.cObjects under SchemaKey.
        /// </summary>
        public static void BuildSchema(OBRAVOGridModel pModel)
        {
            OBRAVOGridModel.Object pObj = new OBRAVOGridModel.Object();
            pObj.cObjectName = OBRAVOStreetlight.SchemaKey;
            pObj.cLabelColor = System.Drawing.Color.LightGoldenrodYellow;

            // The standoff from the pole centre is hidden because SnapToPole sets it to the pole
            // radius at the install height.
            OBRAVOGridModel.Attribute uax = pObj.AddAttrDef("CoordinateX", "The horizontal position of the base plate relative to the center of the pole in inches", OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            uax.cVisible = false;

            // Description
            OBRAVOGridModel.Attribute lDescriptionAttr = pObj.AddAttrDef("Description", "Description of streetlight", OBRAVOGridModel.Attribute.ATTR_TYPE.STRING, 10);
            lDescriptionAttr.cDefaultValue = "Streetlight";

            // Owner
            OBRAVOGridModel.Attribute pattx2 = pObj.AddAttrDef("Owner", "Owner", OBRAVOGridModel.Attribute.ATTR_TYPE.STRING, 10);
            pattx2.cExtensibleEnumSet = "Owners";
            pattx2.cDefaultValue = "<Undefined>";

            OBRAVOGridModel.Attribute lTypeAttr = pObj.AddAttrDef("Type", "General type of light to model.", OBRAVOGridModel.Attribute.ATTR_TYPE.ENUMERATED, 10);
            lTypeAttr.cDefaultValue = "General";
            lTypeAttr.AddEnumValue("General");
            lTypeAttr.AddEnumValue("Decorative");
            lTypeAttr.AddEnumValue("Spot Light");
            lTypeAttr.AddEnumValue("Flood Light");
            lTypeAttr.AddEnumValue("Traffic Signal");

            // Z is the hidden z coordinate, but display is height above ground line.
            OBRAVOGridModel.Attribute heightAttr = pObj.AddAttrDef("CoordinateZ", "The distance from the center of the base plate to the butt of the pole in inches", OBRAVOGridModel.Attribute.ATTR_TYPE.TRACKERZ, 10);
            heightAttr.DisplayedName = "Install Height (ft)";
            heightAttr.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_HEIGHT_from_BUTT_in_INCHES_display_as_HEIGHT_from_GL_in_FEET_or_METERS;
            heightAttr.cPhotoMeasureTaskType = OBRAVOGridModel.Attribute.PHOTO_MEASURE_TASK_TYPE.HEIGHT_ABOVE_GROUND;
            heightAttr.cDefaultValue = "300.00";
            heightAttr.cFormat = "0.00";

            // Trackera is the hidden angle relative to the parent in radians
            OBRAVOGridModel.Attribute angleAttr = pObj.AddAttrDef("CoordinateA", "The angle of the streetlight relative to the parent structure in radians", OBRAVOGridModel.Attribute.ATTR_TYPE.TRACKERA, 10);
            angleAttr.DisplayedName = "Rotation (°)";
            angleAttr.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_RADIANS_display_as_DEGREES;
            angleAttr.cDefaultValue = "0.00";
            angleAttr.cFormat = "0.00";

            // The arm length measured from the pole face; GetArmEnd adds the standoff to it to get
            // the reach from the pole axis.
            OBRAVOGridModel.Attribute lengthAttr = pObj.AddAttrDef("LengthInInches", "The horizontal length from the face of the pole to the tip of the streetlight", OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            lengthAttr.DisplayedName = "Arm Length (in)";
            lengthAttr.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;
            lengthAttr.cDefaultValue = "96.00";
            lengthAttr.cFormat = "0.00";
            lengthAttr.cPhotoMeasureTaskType = OBRAVOGridModel.Attribute.PHOTO_MEASURE_TASK_TYPE.ARBITRARY_LENGTH;

            OBRAVOGridModel.Attribute armDiameterAttr = pObj.AddAttrDef("ArmDiameterInInches", "The diameter or thickness of the arm of the streetlight assembly", OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT, 50);
            armDiameterAttr.DisplayedName = "Arm Diameter (in)";
            armDiameterAttr.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;
            armDiameterAttr.cDefaultValue = "3.00";
            armDiameterAttr.cFormat = "0.00";

            // The rise is added to CoordinateZ to give the height of the arm tip and the label.
            OBRAVOGridModel.Attribute armRiseAttr = pObj.AddAttrDef("ArmRiseInInches", "The horizontal length from the face of the pole to the tip of the streetlight", OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT, 50);
            armRiseAttr.DisplayedName = "Arm Rise (in)";
            armRiseAttr.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;
            armRiseAttr.cDefaultValue = "25.00";
            armRiseAttr.cFormat = "0.00";

            // The can diameter extends the reach of the tip by half its value for most types, and
            // it sets both the wind area and the casing size.
            OBRAVOGridModel.Attribute canDiameterAttr = pObj.AddAttrDef("CanDiameterInInches", "The diameter or thickness of the light fixture at the tip of the streetlight assempbly", OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT, 50);
            canDiameterAttr.DisplayedName = "Can Diameter (in)";
            canDiameterAttr.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;
            canDiameterAttr.cDefaultValue = "22.00";
            canDiameterAttr.cFormat = "0.00";

            OBRAVOGridModel.Attribute canHeightAttr = pObj.AddAttrDef("CanHeightInInches", "The height of the can of the light fixture", OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT, 50);
            canHeightAttr.DisplayedName = "Can Height (in)";
            canHeightAttr.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;
            canHeightAttr.cDefaultValue = "9.00";
            canHeightAttr.cFormat = "0.00";

            // This is the weight used in the force summary, where only two thirds of it enters the
            // bending moment.
            OBRAVOGridModel.Attribute weightAttr = pObj.AddAttrDef("Weight", "Weight of the streetlight in pounds", OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            weightAttr.DisplayedName = "Equip Weight(lbs)";
            weightAttr.cDefaultValue = "40.00";
            weightAttr.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_POUNDS_display_as_POUNDS_or_KILOGRAMS;
            weightAttr.cFormat = "0.00";

            // A value here is used only when WindDragCoefficientSet reports it as set; otherwise
            // WindDragCoefficient_or_NESCShapeFactor falls back to a factor based on the type.
            OBRAVOGridModel.Attribute dragAttr = pObj.AddAttrDef("WindDragCoef", "Wind Drag Coefficient", OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT, 50);
            dragAttr.cDefaultValue = "0";
            dragAttr.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.NATIVE;
            dragAttr.DisplayedName = "Wind Drag Coef.";
            dragAttr.cUnsigned = true;
            dragAttr.cFormat = "0.0###";

            // Done
            pModel.cObjects.Add(OBRAVOStreetlight.SchemaKey, pObj);
        }
        /// <summary>
        /// Builds the tree label from the description, the arm length converted to feet or meters
        /// with one decimal, the unit label and the word "arm". With the default 96 in arm shown in
        /// feet, the number reads 8.0.
        /// </summary>
        public override string SynthDisplayedName(OBRAVOElement.DISPLAY_NAME_MODE pMode)
        {
            return DescriptionString + " " + ReportItems.ReportingUnitsConversion.InchesAsFeetOrMeters(LengthInInches).ToString("0.0") + ' ' + OBRAVOElement.LabelFtOrM + " arm";
        }
        /// <summary>
        /// Sets CoordinateX to the pole radius at the install height, so the arm starts at the pole
        /// surface. It returns true only when the value actually changed.
        /// </summary>
        public bool SnapToPole()
        {
            // The light must hang from a pole, because Parent is cast directly to OBRAVOPole.
            OBRAVOMain.DebugAssert(Parent != null, "Assert Fails", "SnapToPole", 306);
            OBRAVOMain.DebugAssert(Parent is OBRAVOPole == true, "Assert Fails", "SnapToPole", 307);
            OBRAVOPole pole = (OBRAVOPole)Parent;
            double settingDepth = pole.SettingDepth;
            double h, t;
            h = CoordinateX;
            t = pole.RadiusAtDistanceFromButt(CoordinateZ);
            // The comparison is exact, so any difference in the radius rewrites the standoff.
            if (t != h)
            {
                CoordinateX = t;
                return true;
            }
            return false;
        }

        /// <summary>
        /// For a pole parent, clamps CoordinateZ into the range from setting depth + 1 up to the
        /// pole's total length, then snaps the standoff. Under a catalog folder, or any other
        /// non-pole parent, nothing changes and the result is false. Any exception is swallowed and
        /// also reported as false.
        /// </summary>
        public override bool ConstrainCoordinates(string pPrimaryAttribute)
        {
            try
            {
                bool changes = false;
                OBRAVOMain.DebugAssert(Parent != null, "Assert Fails", "ConstrainCoordinates", 328);
                OBRAVOMain.DebugAssert(Parent is OBRAVOPole || Parent is OBRAVOCatalogFolder, "Assert Fails", "ConstrainCoordinates", 329);

                OBRAVOPole pole = Parent as OBRAVOPole;
                if (pole == null)
                {
                    return false;
                }

                double h = CoordinateZ;
                double settingDepth = pole.SettingDepth;
                // Both bounds test the height as read before any clamp; with a setting depth of
                // 72, a height of 50 becomes 73.
                if (h < settingDepth + 1)
                {
                    changes = true;
                    CoordinateZ = settingDepth + 1;
                }

                double totalLength = pole.TotalLength;
                if (h > totalLength)
                {
                    changes = true; CoordinateZ = totalLength;
                }

                // Because of ||, SnapToPole runs only when neither bound was applied.
                return changes || SnapToPole();
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The arm starts on the pole axis, 3 inches below the install height.
        /// </summary>
        Point3D GetArmStart()
        {
            return new Point3D(0, CoordinateZ - 3, 0);
        }
        /// <summary>
        /// The tip's horizontal reach is arm length plus standoff, plus half the can diameter for
        /// every type except Flood Light and Spot Light. The direction uses X = sin(angle) and Z =
        /// -cos(angle), and the height is install height plus rise. With length 96, standoff 5 and
        /// can diameter 22, a General light at angle 0 gets a reach of 112, which puts the tip at
        /// (0, Z + 25, -112).
        /// </summary>
        Point3D GetArmEnd()
        {
            double canDiameterInInches = GetValueDouble("CanDiameterInInches");
            double armRiseInInches = GetValueDouble("ArmRiseInInches");

            double armLength = LengthInInches + CoordinateX;
            string type = TypeString;
            if (type != "Flood Light" && type != "Spot Light")
            {
                armLength += canDiameterInInches / 2;
            }

            double angle = GetRealWorldCoordinateA();

            return new Point3D(Math.Sin(angle) * armLength, CoordinateZ + armRiseInInches, -Math.Cos(angle) * armLength);
        }
        /// <summary>
        /// Placed like the arm tip but 20 inches farther out, and half the can diameter is added
        /// here for every type.
        /// </summary>
        Point3D GetLabelCenter()
        {
            double canDiameterInInches = GetValueDouble("CanDiameterInInches");
            double armRiseInInches = GetValueDouble("ArmRiseInInches");

            double armLength = LengthInInches + CoordinateX + 20.0 + canDiameterInInches / 2.0;
            double angle = GetRealWorldCoordinateA();

            return new Point3D(Math.Sin(angle) * armLength, CoordinateZ + armRiseInInches, -Math.Cos(angle) * armLength);
        }
        public override double GetRealWorldHeightFromButt()
        {
            return CoordinateZ;
        }
        public override bool FilterableByHeightOrAngle()
        {
            return true;
        }
        /// <summary>
        /// Resets the filter state and then returns early in three cases: when the element is
        /// hidden, when the arm start lies outside the height filter, or when its angle is farther
        /// from the filter angle than half the range. Otherwise it builds an arm mesh, one or two
        /// casing meshes and, for General only, a lamp disc. It records each geometry with its
        /// material and finally asks the children to draw with the same pole transform.
        /// </summary>
        public override void AddMesh3D(Model3DGroup pGroup, double pPoleTiltDirection, double pPoleTiltAmountInRadians, double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth)
        {
            const int numArmRadialDivisions = 11;
            const int numArmHeightDivision = 5;
            const double casingHeight = 10.0;

            FilterAppliedToThisElementReset();
            if (!FilterShow) { return; }

            Point3D armStart = GetArmStart();
            Point3D armEnd = GetArmEnd();
            if (PoleSideView.gHeightFilteringEnabled)
            {
                // The height test uses the arm start, which is CoordinateZ - 3 measured from the
                // butt.
                if (armStart.Y < PoleSideView.gFilterMin || armStart.Y > PoleSideView.gFilterMax)
                {
                    cHeightFilterApplied = true;
                    OBRAVOElement.FilterAppliedToAnyElement = true;
                    return;
                }
            }
            double angle = GetRealWorldCoordinateA();
            // A filter range of 90° lets through only lights within 45° of the filter angle.
            if (PoleTopView.gAngleFilteringEnabled && OBRAVOPole.AbsoluteAngleDifference(angle, PoleTopView.gFilterAngle) > (PoleTopView.gFilterRange / 2))
            {
                cAngleFilterApplied = true;
                OBRAVOElement.FilterAppliedToAnyElement = true;
                return;
            }

            double length = LengthInInches;

            double canDiameterInInches = GetValueDouble("CanDiameterInInches");

            double armRise = GetValueDouble("ArmRiseInInches");

            double canHeightInInches = GetValueDouble("CanHeightInInches");

            double armDiameterInInches = GetValueDouble("ArmDiameterInInches");
            string type = GetValueAndConvertToString("Type");

            OBRAVOMeshHelper pMH = new OBRAVOMeshHelper(pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);

            MeshGeometry3D armGeometry3D = null;
            // Each type passes a different fifth argument to StreetlightArm: 0 for Traffic Signal
            // and Spot Light, -2 for Flood Light and Decorative, and -5 for any other type.
            switch (type)
            {
                case "Traffic Signal":
                case "Spot Light":
                    armGeometry3D = pMH.StreetlightArm(numArmRadialDivisions, numArmHeightDivision, armStart, armEnd, 0, armDiameterInInches);
                    break;
                case "Flood Light":
                    armGeometry3D = pMH.StreetlightArm(numArmRadialDivisions, numArmHeightDivision, armStart, armEnd, -2, armDiameterInInches);
                    break;
                case "Decorative":
                    armGeometry3D = pMH.StreetlightArm(numArmRadialDivisions, numArmHeightDivision, armStart, armEnd, -2, armDiameterInInches);
                    break;
                default:
                    armGeometry3D = pMH.StreetlightArm(numArmRadialDivisions, numArmHeightDivision, armStart, armEnd, -5, armDiameterInInches);
                    break;
            }

            // add it to our collection
            DiffuseMaterial matTransparentLightBlue = new DiffuseMaterial(Brushes.Gray);

            GeometryModel3D geoArm = null;
            if (Highlighted == true)
            {
                geoArm = new GeometryModel3D(armGeometry3D, GetHighlightMaterial());
            }
            else
            {
                geoArm = new GeometryModel3D(armGeometry3D, matTransparentLightBlue);
            }
            // DisplayedGeometries and DisplayedMaterials are appended in step, one material per
            // geometry.
            DisplayedGeometries.Add(geoArm);
            DisplayedMaterials.Add(matTransparentLightBlue);
            pGroup.Children.Add(geoArm);

            // build other shapes
            MeshGeometry3D casingGeometry3D = null;
            MeshGeometry3D casing2Geometry3D = null;
            double armLength = casingHeight;
            // Both centres sit below the arm tip: the first is half the casing height (10) below
            // it, and the second is half the can height below the casing. Only Traffic Signal uses
            // them.
            Point3D casingCenter = new Point3D(armEnd.X, armEnd.Y - armLength / 2, armEnd.Z);
            Point3D casingCenter2 = new Point3D(armEnd.X, armEnd.Y - (canHeightInInches / 2) - armLength, armEnd.Z);
            // Traffic Signal gets a small box plus a can-sized box, Decorative and the default get
            // a cylinder, and Spot Light and Flood Light get a box placed by arm length and angle.
            switch (type)
            {
                case "Traffic Signal":
                    casingGeometry3D = pMH.Box(armDiameterInInches, armDiameterInInches, casingHeight, casingCenter, angle);
                    casing2Geometry3D = pMH.Box(canDiameterInInches, canDiameterInInches, canHeightInInches, casingCenter2, angle);
                    break;

                case "Decorative":
                    // The cylinder runs from the arm diameter up to the can radius and ends one
                    // can height below the tip.
                    casing2Geometry3D = pMH.Cylinder(16, armDiameterInInches, canDiameterInInches / 2, canHeightInInches, armEnd.X, armEnd.Y - canHeightInInches, armEnd.Z);
                    break;

                case "Spot Light":
                    // Placed at arm length + 5 with the angle turned half a turn, centred half a
                    // can diameter above the tip; only the fourth-from-last numeric argument
                    // differs from the Flood Light call.
                    casing2Geometry3D = pMH.Box(canDiameterInInches, 6, canDiameterInInches,
                        length + 5.0, angle + Math.PI, armEnd.Y + canDiameterInInches / 2,
                        0, 0.6283185307179586476925286766558, 0, true, true, false, 0);
                    break;

                case "Flood Light":
                    casing2Geometry3D = pMH.Box(canDiameterInInches, 6, canDiameterInInches,
                        length + 5.0, angle + Math.PI, armEnd.Y + 3.0,
                        0, 1.1423973285781066351673500439494, 0, true, true, false, 0);
                    break;

                default:
                    casing2Geometry3D = pMH.Cylinder(16, canDiameterInInches / 2.0 - 3, canDiameterInInches / 2.0, canHeightInInches, armEnd.X, armEnd.Y - canHeightInInches / 2.0, armEnd.Z);
                    break;
            }

            // add it to our collection
            GeometryModel3D geoCasing = null;
            GeometryModel3D geoCasing2 = null;

            // The type-specific shape always becomes geoCasing; the second box exists only for
            // Traffic Signal, so geoCasing2 is null for every other type.
            if (Highlighted == true)
            {
                geoCasing = new GeometryModel3D(casing2Geometry3D, GetHighlightMaterial());
                if (casingGeometry3D != null)
                {
                    geoCasing2 = new GeometryModel3D(casingGeometry3D, GetHighlightMaterial());
                }
            }
            else
            {
                geoCasing = new GeometryModel3D(casing2Geometry3D, matTransparentLightBlue);
                if (casingGeometry3D != null)
                {
                    geoCasing2 = new GeometryModel3D(casingGeometry3D, matTransparentLightBlue);
                }
            }
            DisplayedGeometries.Add(geoCasing);
            DisplayedMaterials.Add(matTransparentLightBlue);
            pGroup.Children.Add(geoCasing);

            if (geoCasing2 != null)
            {
                DisplayedGeometries.Add(geoCasing2);
                DisplayedMaterials.Add(matTransparentLightBlue);
                pGroup.Children.Add(geoCasing2);
            }

            MeshGeometry3D lightGeometry3D = null;
            // The lamp is added only for the exact type General. With a 22 in can its radii are 7
            // and 6, and its height is a third of the can height.
            if (type == "General")
            {
                lightGeometry3D = pMH.Cylinder(14, canDiameterInInches / 2.0 - 4, canDiameterInInches / 2 - 5, canHeightInInches / 3, armEnd.X, armEnd.Y - canHeightInInches / 2 - (canHeightInInches / 3) + 0.25, armEnd.Z);
                DiffuseMaterial matLightOn = new DiffuseMaterial(Brushes.Yellow);

                GeometryModel3D geoLight = null;
                if (Highlighted == true)
                {
                    geoLight = new GeometryModel3D(lightGeometry3D, GetHighlightMaterial());
                }
                else
                {
                    geoLight = new GeometryModel3D(lightGeometry3D, matLightOn);
                }
                DisplayedGeometries.Add(geoLight);
                DisplayedMaterials.Add(matLightOn);
                pGroup.Children.Add(geoLight);
            }
            foreach (OBRAVOElement ppe in Children)
            {
                ppe.AddMesh3D(pGroup, pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);
            }
        }
        /// <summary>
        /// Places a yellow text label 8 units high at GetLabelCenter. Its horizontal axis is (cos,
        /// 0, sin) of the real-world angle and its up axis is Y. Unlike AddMesh3D, it checks
        /// FilterShow without resetting the filters, and then it labels the children.
        /// </summary>
        public override void AddLabels3D(Model3DGroup pGroup, double pPoleTiltDirection, double pPoleTiltAmountInRadians, double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth)
        {
            if (!FilterShow) { return; }
            const double labelheight = 8;
            const double labelOffset = 1.0;

            Point3D pt = GetLabelCenter();
            double angle = GetRealWorldCoordinateA();
            double sinAngle = Math.Sin(angle);
            double cosAngle = Math.Cos(angle);

            // center for label
            OBRAVOMeshHelper pMH = new OBRAVOMeshHelper(pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);
            pGroup.Children.Add(pMH.TextLabel(DisplayedName(DISPLAY_NAME_MODE.INVENTORY), Brushes.Yellow, true, labelheight, pt,
                new Vector3D(cosAngle, 0.0, sinAngle), new Vector3D(0.0, 1.0, 0.0), labelOffset));

            foreach (OBRAVOElement ppe in Children)
            {
                ppe.AddLabels3D(pGroup, pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);
            }
        }
        /// <summary>
        /// An explicitly set drag coefficient wins; otherwise Flood Light and Spot Light get 1.6
        /// and every other type gets 1.0.
        /// </summary>
        public override double WindDragCoefficient_or_NESCShapeFactor()
        {
            if (WindDragCoefficientSet())
            {
                return WindDragCoefficient;
            }

            string type = TypeString;
            if (type == "Flood Light" || type == "Spot Light")
            {
                return 1.6;
            }

            return 1.00;
        }
        /// <summary>
        /// Fills the report element info for this streetlight.
        /// </summary>
        /// <returns>true if no errors, false if there were errors</returns>
        public override bool FillElementInfo(ReportItems.ElementInfo pElementInfo, PoleLoadInfo pPoleLoadInfo)
        {
            // Returns false without filling anything when either argument is null.
            if (pElementInfo == null || pPoleLoadInfo == null)
            {
                return false;
            }

            //----------------  OBRAVOElement fields
            SetAS7000info(pElementInfo);

            pElementInfo.Description = DescriptionString;
            pElementInfo.Type = GetSchemaKey();
            pElementInfo.SubType = TypeString;
            pElementInfo.Owner = GetValueString("Owner");
            // The height above ground is the height from the butt minus the bury depth, so 300 -
            // 72 = 228 in, which is shown as 19.0 ft when reported in feet.
            pElementInfo.AttachHeight = ReportItems.ReportingUnitsConversion.InchesAsFeetOrMeters(GetRealWorldHeightFromButt() - pPoleLoadInfo.cBuryDepthInInches);
            pElementInfo.Offset = ReportItems.ReportingUnitsConversion.InchesOrCentimeters(CoordinateX);
            pElementInfo.GapToPole = 0.0;
            // The offset angle and the rotate angle are both the real-world angle converted to
            // degrees.
            pElementInfo.OffsetAngle = GetRealWorldCoordinateA() * 180.0 / Math.PI;
            pElementInfo.RotateAngle = GetRealWorldCoordinateA() * 180.0 / Math.PI;
            pElementInfo.InclineAngle = 0;
            pElementInfo.UnitWeight = ReportItems.ReportingUnitsConversion.PoundsOrKilograms(GetValueDouble("Weight"));

            //----------------  OBRAVOStreetlight fields
            pElementInfo.UnitHeight = ReportItems.ReportingUnitsConversion.InchesOrCentimeters(GetValueDouble("ArmRiseInInches"));
            pElementInfo.UnitWidth = ReportItems.ReportingUnitsConversion.InchesOrCentimeters(GetValueDouble("CanDiameterInInches"));
            pElementInfo.OtherEndHeight = ReportItems.ReportingUnitsConversion.InchesOrCentimeters(GetValueDouble("CanHeightInInches"));
            pElementInfo.UnitDiameter = ReportItems.ReportingUnitsConversion.InchesOrCentimeters(GetValueDouble("ArmDiameterInInches"));

            pElementInfo.UnitLength = ReportItems.ReportingUnitsConversion.InchesOrCentimeters(GetValueDouble("LengthInInches"));

            //----------------  calculate forces
            pElementInfo.ShapeFactor = WindDragCoefficient_or_NESCShapeFactor();
            double angle = pPoleLoadInfo.MaximumCapacityUtilization().cLoadAngle;

            List<ForceSummary> summaries = pPoleLoadInfo.GetForceSummariesForElement(this);
            double verticalStress = pPoleLoadInfo.VerticalStressPsi(summaries, 0);
            // These use +=, so they add to whatever the info already holds.
            pElementInfo.VerticalStress += ReportItems.ReportingUnitsConversion.PsiOrKpa(verticalStress);
            pElementInfo.VerticalLoad += ReportItems.ReportingUnitsConversion.PoundsOrNewtons(pPoleLoadInfo.VerticalLoadLbs(summaries));

            pElementInfo.BendingStress = ReportItems.ReportingUnitsConversion.PsiOrKpa(pPoleLoadInfo.ResolveToReportingAngle(pPoleLoadInfo.ComponentBendingStressPsiAtGL(this)));

            // Total stress is the bending stress plus the vertical stress, both already in
            // reporting units.
            pElementInfo.TotalStress = pElementInfo.BendingStress + pElementInfo.VerticalStress;

            // ----------------------- 7000
            foreach (ForceSummary sum in summaries)
            {
                // The offset component is already a moment and is resolved as it is. The gravity,
                // tension and wind components are forces that are resolved and then multiplied by
                // the height in feet. For example, a 20 lb wind component at 240 in gives 400
                // ft-lb.
                double vSum = pPoleLoadInfo.ResolveToReportingAngle(sum.cOffsetBendingLoadComponent);
                double leanLoad = pPoleLoadInfo.ResolveToReportingAngle(sum.cGravityLoadComponent) * sum.cHeightOfActualForceAboveGLinInches / 12.0;
                double tensionLoad = pPoleLoadInfo.ResolveToReportingAngle(sum.cTensionLoadComponent) * sum.cHeightOfActualForceAboveGLinInches / 12.0;
                double windLoad = pPoleLoadInfo.ResolveToReportingAngle(sum.cWindLoadComponent) * sum.cHeightOfActualForceAboveGLinInches / 12.0;

                pElementInfo.MomentFromLeaning += ReportItems.ReportingUnitsConversion.FootLbsOrNewtonMeters(leanLoad);
                pElementInfo.MomentFromOffset += ReportItems.ReportingUnitsConversion.FootLbsOrNewtonMeters(vSum);
                pElementInfo.MomentFromTension += ReportItems.ReportingUnitsConversion.FootLbsOrNewtonMeters(tensionLoad);
                pElementInfo.MomentFromWind += ReportItems.ReportingUnitsConversion.FootLbsOrNewtonMeters(windLoad);

                // The moment at the ground line is the sum of the four moments for this summary,
                // accumulated over all summaries.
                pElementInfo.MomentSumAtGL += ReportItems.ReportingUnitsConversion.FootLbsOrNewtonMeters(tensionLoad + vSum + leanLoad + windLoad);

                // The lateral force of the whole summary, resolved to the reporting angle, builds
                // up the shear load.
                double lateralLoad = pPoleLoadInfo.ResolveToReportingAngle(sum);
                pElementInfo.ShearLoad += ReportItems.ReportingUnitsConversion.PoundsOrNewtons(lateralLoad);
            }

            // === "Pole Capacity" part
            double maximumMoment = ReportItems.ReportingUnitsConversion.FootLbsOrNewtonMeters(pPoleLoadInfo.MaximumCapacityUtilization().cMoment);
            // Shows the moment sum as a percentage of the moment at the maximum-utilization load
            // case.
            pElementInfo.PercentAppliedMoment = 100.0 * (pElementInfo.MomentSumAtGL / maximumMoment);

            double working = ReportItems.ReportingUnitsConversion.PsiOrKpa(pPoleLoadInfo.AllowableBendingStressPsiAtHeight(0.0));
            // Stress capacity is the total stress over the allowable bending stress at ground
            // level (height 0), as a percentage.
            pElementInfo.PercentPoleStressCapacity = 100.0 * (pElementInfo.TotalStress / working);

            double momentCapacity = ReportItems.ReportingUnitsConversion.FootLbsOrNewtonMeters(pPoleLoadInfo.BendingMomentCapacityAtHeight(0.0));
            // Moment capacity is the moment sum over the bending moment capacity at ground level,
            // as a percentage.
            pElementInfo.PercentPoleMomentCapacity = 100.0 * (pElementInfo.MomentSumAtGL / momentCapacity);

            return true;
        }

        /// <summary>
        /// The key used both for the schema entry in BuildSchema and for GetSchemaKey.
        /// </summary>
        public static string SchemaKey = "Streetlight";
    }
}
