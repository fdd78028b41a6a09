/*
 * Models a riser pipe mounted on a pole. It defines the riser's editable attributes, keeps them
 * above minimum sizes, spreads sibling risers apart around the pole, draws the riser as a cylinder
 * and turns it into wind, gravity and offset-bending loads. BuildSchema registers the attribute
 * names that every GetValueDouble and GetValueBoolean call here reads, so a renamed attribute must
 * be renamed in each reader too. BuildForceSummary copies the attributes into a Riser snapshot and
 * builds the ForceSummary that FillElementInfo resolves into report moments, stresses and capacity
 * percentages. Angles are stored in radians and lengths in inches.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Media3D;
using System.Windows.Forms;

namespace LanlaNex
{
    public class PPLRiser : PPLElement
    {
        /// <summary>
        /// Key under which BuildSchema registers the attribute set and which GetSchemaKey returns.
        /// </summary>
        public static string SchemaKey = "Riser";

        /// <summary>
        /// Plain snapshot of one riser's attribute values; it is filled only inside
        /// BuildForceSummary, which also overwrites the true default of cSelfSupporting.
        /// </summary>
        public class Riser
        {
            /// <summary>
            /// Length above ground, diameter and standoff (cOffset) are in inches; cWeightPerInch
            /// is pounds per inch of running length.
            /// </summary>
            public double       cLengthAGLinInches;
            public double       cDiamInInches;
            public double       cOffset;
            public double       cWeightPerInch;

            public double       cAngle;         // Riser angle in radians

            public bool         cApplyWind;
            public bool         cWindShadowing;
            public bool         cSelfSupporting = true;
        }

		/// <summary>
		/// Multiplies length above ground by diameter, both in inches, so the result is in square
		/// inches; BuildForceSummary converts the same product to square feet itself. Example: 300
		/// in × 3.5 in = 1050. With pIncludeChildren set, each child's area is added recursively.
		/// </summary>
		public override double ProjectedWindArea(LoadAnalysisConstants pLAC, bool pIncludeChildren)
		{
			double zArea = GetValueDouble("LengthAboveGLInInches") * GetValueDouble("DiameterInInches");

			if (pIncludeChildren)
			{
				foreach (PPLElement e in Children)
				{
					zArea += e.ProjectedWindArea(pLAC, pIncludeChildren);
				}
			}
			return zArea;
		}
		/// <summary>
		/// Multiplies length above ground by pounds per inch; with the defaults, 300 in × 0.0833333
		/// lb/in ≈ 25 lb. Children's weights are added recursively when pIncludeChildren is set,
		/// and pLAC is only passed through.
		/// </summary>
		public override double ElementWeightInLbs(LoadAnalysisConstants pLAC, bool pIncludeChildren)
		{
			double zWeightInLbs = GetValueDouble("LengthAboveGLInInches") * GetValueDouble("PoundsPerInch");

			if (pIncludeChildren)
			{
				foreach (PPLElement e in Children)
				{
					zWeightInLbs += e.ElementWeightInLbs(pLAC, pIncludeChildren);
				}
			}
			return zWeightInLbs;
		}
		/// <summary>
		/// Shows the new-element form modally with Tag set to this riser; the using block disposes
		/// the form on every return path.
		/// </summary>
		public override DialogResult CreateNewElementFromScratchOrSubstitute(PPLMain pParentWindow, bool pCreate)
		{
			using (PPLNewElementForm zPEtool = new PPLNewElementForm(pParentWindow, this, pCreate))
			{
				pParentWindow.SetToolFormPosition(zPEtool, false);
				zPEtool.Tag = this;
				DialogResult zResult = zPEtool.ShowDialog();
				// The result is OK only when the dialog returns OK and its Tag still holds a
				// PPLRiser; any other outcome is reported as Cancel.
				if (zResult == DialogResult.OK && zPEtool.Tag is PPLRiser)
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
		/// Runs after a riser is created from an existing one: it raises a riser that sits too low
		/// and then nudges its install angle until no sibling riser under the same parent shares
		/// it.
		/// </summary>
		public override void PostCreateFromOriginal(PPLMain pParentWindow)
		{
			// A riser with no parent has no siblings to compare against, so nothing is adjusted.
			if (Parent == null)
				return;

			bool zKeepChecking = true;
			// The first nudge is π/8 (22.5°); each later nudge reverses direction and halves,
			// giving +π/8, −π/16, +π/32 and so on.
			double zAdjustAngle = Math.PI / 8;

			// Caps the number of nudges at six, so the outer loop ends even if the angles keep
			// colliding.
			int zLoopProtect = 0;

			// Adjust the coordinate and height position if this was created from the original.

			// Is there another riser next to this one - if so, move it over a little...

			PPLPole zPole = GetPole();
			if (zPole != null)
			{
				double zHeightAbove = GetValueDouble("LengthAboveGLInInches");
				// Example: a pole of 480 in with a setting depth of 72 in gives a threshold of 84
				// in, so a riser at 60 in is raised to 480 × 2/3 = 320 in.
				if (zHeightAbove < (zPole.SettingDepth + 12))
				{
					zHeightAbove = zPole.LengthInInches * 2 / 3;
					SetValue("LengthAboveGLInInches", zHeightAbove);
				}
			}
			// Each pass scans the siblings and starts over after the first collision, because a
			// nudge can create a new collision with a riser that was already checked.
			while (zKeepChecking && zLoopProtect < 6)
			{
				zKeepChecking = false;
				foreach (PPLElement zElement in Parent.Children)
				{
					if (zElement != this && zElement is PPLRiser)
					{
						// Both angles are wrapped into the range [0, 2π), so that, for example,
						// −π/2 and 3π/2 compare as the same angle.
						double zCoordA = zElement.GetRealWorldCoordinateA();
						while (zCoordA < 0)
							zCoordA += Math.PI * 2;
						while (zCoordA >= Math.PI * 2)
							zCoordA -= Math.PI * 2;

						double zCoordB = this.GetRealWorldCoordinateA();
						while (zCoordB < 0)
							zCoordB += Math.PI * 2;
						while (zCoordB >= Math.PI * 2)
							zCoordB -= Math.PI * 2;

						// Adds whole turns to A until it is at least B, so A − B is never negative
						// when it is compared.
						while (zCoordA < zCoordB)
							zCoordA += Math.PI * 2;

						// Rounding to one decimal treats differences below about 0.05 rad (roughly
						// 2.9°) as the same angle. Example: both risers at π/2 give a difference
						// of 0, so this riser moves to π/2 + π/8 ≈ 1.96 rad.
						if (Math.Round(zCoordA - zCoordB, 1) == 0)
						{
							zKeepChecking = true;

							// The riser needs to alter a little. Its angle has the same as another riser...
							CoordinateA = (CoordinateA + zAdjustAngle);
							zAdjustAngle = -(zAdjustAngle / 2);		// Reverse and shrink.
							// Re-applies the length and diameter minimums after the move;
							// ConstrainCoordinates does not limit the angle itself.
							ConstrainCoordinates("");
							zLoopProtect++;
							// Leaves the sibling scan so the while loop checks every sibling again
							// against the new angle.
							break;
						}

					}
				}
			}
		}

		/// <summary>
		/// Notes and linked URIs are the child types this constructor allows.
		/// </summary>
		public PPLRiser(PPLSchema pSchema)
			: base(pSchema)
		{
			LegalChildren_Add(typeof(PPLNotes));
			LegalChildren_Add(typeof(PPLLinkedURI));
		}

        public override String GetSchemaKey()
        {
            return PPLRiser.SchemaKey;
        }

		/// <summary>
		/// Builds the riser's attribute definitions and adds them to pModel under SchemaKey.
		/// </summary>
		public static void BuildSchema(PPLGridModel pModel)
		{
			// π/2 radians; because CoordinateA is stored in radians and displayed in degrees, it
			// shows as 90°.
			double zDefaultInstallAngle = Math.PI / 2;
			PPLGridModel.Object zRiser = new PPLGridModel.Object();
			zRiser.cObjectName = PPLRiser.SchemaKey;
			zRiser.cLabelColor = System.Drawing.Color.Crimson;

			PPLGridModel.Attribute zAttrToAdd = null;

			zAttrToAdd = zRiser.AddAttrDef("Description", "Description of the riser", PPLGridModel.Attribute.ATTR_TYPE.STRING, 10);
			zAttrToAdd.DisplayedName = "Description";
			zAttrToAdd.cDefaultValue = "Riser";

			zAttrToAdd = zRiser.AddAttrDef("Owner", "Owner", PPLGridModel.Attribute.ATTR_TYPE.STRING, 10);
			zAttrToAdd.cExtensibleEnumSet = "Owners";
			zAttrToAdd.cDefaultValue = "<Undefined>";

			zAttrToAdd = zRiser.AddAttrDef("CoordinateA", "Install Angle", PPLGridModel.Attribute.ATTR_TYPE.TRACKERA, 10);
            zAttrToAdd.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_RADIANS_display_as_DEGREES;
			zAttrToAdd.DisplayedName = "Install Angle (°)";
			zAttrToAdd.cTrackingRate = 1;
			zAttrToAdd.cTrackerRangeMin = -180;
			zAttrToAdd.cTrackerRangeMax = 180;
			zAttrToAdd.cDefaultValue = zDefaultInstallAngle.ToString();		// Radians
			zAttrToAdd.cFormat = "0";

			zAttrToAdd = zRiser.AddAttrDef("DiameterInInches", "The diameter of the riser", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 50);
			zAttrToAdd.DisplayedName = "Diameter (in)";
			zAttrToAdd.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;
			zAttrToAdd.cDefaultValue = "3.5";
			zAttrToAdd.cFormat = "0.000";

			zAttrToAdd = zRiser.AddAttrDef("OffsetInInches", "The offset if the riser is on standoffs", PPLGridModel.Attribute.ATTR_TYPE.TRACKERX, 50);
			zAttrToAdd.DisplayedName = "Standoff (in)";
			zAttrToAdd.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;
			zAttrToAdd.cTrackerRangeMin = 0;
			zAttrToAdd.cTrackerRangeMax = 30;
			zAttrToAdd.cTrackingRate = 0.15;
			zAttrToAdd.cDefaultValue = "0";
			zAttrToAdd.cFormat = "0.000";
			zAttrToAdd.IsCoreAttribute = false;


			// Stored in inches but displayed in feet, so the default of 300 in shows as 25 ft.
			zAttrToAdd = zRiser.AddAttrDef("LengthAboveGLInInches", "The length above GL", PPLGridModel.Attribute.ATTR_TYPE.TRACKERZ, 10);
			zAttrToAdd.DisplayedName = "Length AGL (ft)";
			zAttrToAdd.cPhotoMeasureTaskType = PPLGridModel.Attribute.PHOTO_MEASURE_TASK_TYPE.HEIGHT_ABOVE_GROUND;
			zAttrToAdd.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_FEET_or_METERS;
			zAttrToAdd.cDefaultValue = "300";
			zAttrToAdd.cFormat = "0.0";
			zAttrToAdd.cTrackerRangeMin = 0;
			zAttrToAdd.cTrackerRangeMax = 400;
			zAttrToAdd.cTrackingRate = 0.35;
			zAttrToAdd.IsCoreAttribute = false;

			String zLoadAnalysisGroup = "Load Analysis";

			zAttrToAdd = zRiser.AddAttrDef("PoundsPerInch", "The weight in pounds per inch of running length", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 50);
			// 0.0833333 lb/in equals 1 lb/ft, the unit in which the field is displayed.
			zAttrToAdd.cDefaultValue = "0.0833333";
			zAttrToAdd.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_POUNDS_PER_IN_display_as_POUNDS_PER_FT_or_KILOGRAMS_PER_METER;
			zAttrToAdd.cFormat = "0.0000";
			zAttrToAdd.DisplayedName = "Weight (lbs/ft)";
			zAttrToAdd.cGroup = zLoadAnalysisGroup;

			zAttrToAdd = zRiser.AddAttrDef("Apply Wind", "Apply wind to the riser?", PPLGridModel.Attribute.ATTR_TYPE.BOOLEAN, 50);
			zAttrToAdd.cDefaultValue = "Yes";
			zAttrToAdd.cGroup = zLoadAnalysisGroup;

			zAttrToAdd = zRiser.AddAttrDef("WindDragCoef", "Wind Drag Coefficient", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 50);
			zAttrToAdd.cDefaultValue = "0";
			zAttrToAdd.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.NATIVE;
			zAttrToAdd.DisplayedName = "Wind Drag Coef.";
			zAttrToAdd.cUnsigned = true;
			zAttrToAdd.cFormat = "0.0###";
			zAttrToAdd.cGroup = zLoadAnalysisGroup;

			zAttrToAdd = zRiser.AddAttrDef("Wind Shadowing", "Does the pole shadow wind on the riser?", PPLGridModel.Attribute.ATTR_TYPE.BOOLEAN, 50);
			zAttrToAdd.cDefaultValue = "Yes";
			zAttrToAdd.cGroup = zLoadAnalysisGroup;

			// Defaults to No, so by default BuildForceSummary adds the riser's vertical weight and
			// offset bending to the pole.
			zAttrToAdd = zRiser.AddAttrDef("Self Supporting", "Is the riser vertically self supporting?", PPLGridModel.Attribute.ATTR_TYPE.BOOLEAN, 50);
			zAttrToAdd.cDefaultValue = "No";
			zAttrToAdd.cGroup = zLoadAnalysisGroup;


			pModel.cObjects.Add(PPLRiser.SchemaKey, zRiser);
		}

		

		/// <summary>
		/// Appends the install angle in degrees to the description; a DescriptionString of "Riser"
		/// at π/2 gives "Riser 90.0°".
		/// </summary>
		public override String SynthDisplayedName(DISPLAY_NAME_MODE pMode)
		{
			double zAngle = GetRealWorldCoordinateA() * 180 / Math.PI;
            return DescriptionString + " " + zAngle.ToString("0.0") + "°";
        }

		public override int ImageIndex(PPLMain pPPLMain, DISPLAY_NAME_MODE pMode)
		{
			return 40;
		}

		/// <summary>
		/// Returns the pole's setting depth, the ground-line height measured from the butt, when
		/// the parent is a pole; otherwise it returns 72.
		/// </summary>
		public override double GetRealWorldHeightFromButt()
		{
			if (Parent is PPLPole)
			{
				return (Parent as PPLPole).SettingDepth;
			}
			return 72;
		}

        /// <summary>
        /// Enforces a minimum length above ground of 12 in and a minimum diameter of 0.5 in,
        /// whatever pPrimaryAttribute is. Returns true only when a value was raised; any exception
        /// is swallowed and reported as no change.
        /// </summary>
        public override bool ConstrainCoordinates(string pPrimaryAttribute)
        {
            try
            {
                bool zModified = false;

				if (GetValueDouble("LengthAboveGLInInches") < 12)
				{
					SetValue("LengthAboveGLInInches", 12);
					zModified = true;
				}

				if (GetValueDouble("DiameterInInches") < 1.0/2.0)
				{
					SetValue("DiameterInInches", 1.0 / 2.0);
					zModified = true;
				}

				return zModified;
            }
            catch
            {
                return false;   // No modification
            }
        }

        /// <summary>
        /// Draws the riser as a gray cylinder running up the side of the pole at its install angle,
        /// then asks its children to add their meshes. A hidden riser, or one whose parent is not a
        /// pole, draws nothing, and its children are skipped too.
        /// </summary>
        public override void AddMesh3D(Model3DGroup pGroup, double pPoleTiltDirection, double pPoleTiltAmountInRadians, double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth)
        {
			if (!FilterShow)
			{
				return;
			}

			double zCoordinateA = GetRealWorldCoordinateA();
			PPLMeshHelper zMeshHelper = new PPLMeshHelper(pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);
			PPLPole zPole = Parent as PPLPole;
			if (zPole == null)
			{
				return;
			}
			double zLengthAGLinInches = GetValueDouble("LengthAboveGLInInches");
			double zSettingDepth = zPole.SettingDepth;
			double zPoleTop = zSettingDepth + zLengthAGLinInches;
			// Taking the pole radius at ground level and at the riser's top lets the pipe follow
			// the pole's taper.
			double zR1 = zPole.RadiusAtDistanceFromButt(zPole.SettingDepth);
			double zR2 = zPole.RadiusAtDistanceFromButt(zPole.SettingDepth + zLengthAGLinInches);
			double zPipeRadius = GetValueDouble("DiameterInInches") / 2;
			double zStandoff = GetValueDouble("OffsetInInches");
			// With a standoff, the pipe centre sits one pipe radius plus the standoff outside the
			// pole surface; without one it sits 0.9 pipe radius outside. Example: the default 3.5
			// in diameter with no standoff adds 1.75 × 0.9 = 1.575 in to each radius.
			if (zStandoff > 0.01)
			{
				zR1 += (zPipeRadius + zStandoff);
				zR2 += (zPipeRadius + zStandoff);
			}
			else
			{
				zR1 += zPipeRadius * 9 / 10;
				zR2 += zPipeRadius * 9 / 10;
			}
			
			DiffuseMaterial zGrayMaterial = new DiffuseMaterial(System.Windows.Media.Brushes.Gray);
			// X uses sin and Z uses −cos of the angle, so angle 0 points toward −Z, and Y is
			// height from the butt. The pipe's bottom starts 4 in below ground level.
			Point3D zPipeTop = new Point3D(zR2 * Math.Sin(zCoordinateA), zPoleTop, -zR2 * Math.Cos(zCoordinateA));
			Point3D zPipeBottom = new Point3D(zR1 * Math.Sin(zCoordinateA), zSettingDepth - 4, -zR1 * Math.Cos(zCoordinateA));
			// Pipes with a radius under 1 in use 5 sides instead of 11.
			int zSides = 11;
			if (zPipeRadius < 1)
				zSides = 5;
			MeshGeometry3D zCylinderMesh = zMeshHelper.Cylinder(zSides, zPipeRadius, zPipeRadius, zPipeTop, zPipeBottom, true, true);

			GeometryModel3D zGeometryModel = null;

			if (Highlighted)
				zGeometryModel = new GeometryModel3D(zCylinderMesh, GetHighlightMaterial());
			else
				zGeometryModel = new GeometryModel3D(zCylinderMesh, zGrayMaterial);

			// The gray material is recorded in DisplayedMaterials even when the highlight material
			// was used for the geometry.
			DisplayedGeometries.Add(zGeometryModel);
			DisplayedMaterials.Add(zGrayMaterial);

			pGroup.Children.Add(zGeometryModel);

            foreach (PPLElement zChild in Children)
            {
                zChild.AddMesh3D(pGroup, pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);
            }
        }

        /// <summary>
        /// A riser has no label of its own; unless it is hidden, it only passes the call on to its
        /// children.
        /// </summary>
        public override void AddLabels3D(Model3DGroup pGroup, double pPoleTiltDirection, double pPoleTiltAmountInRadians, double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth)
        {
			if (!FilterShow)
				return;

            foreach (PPLElement zChild in Children)
            {
                zChild.AddLabels3D(pGroup, pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);
            }
        }


        /// <summary>
        /// Builds the riser's load contribution: horizontal wind applied at 2/3 of its length above
        /// ground, plus its vertical weight and the bending from that weight hanging off the pole
        /// face unless the riser is self-supporting.
        /// </summary>
        public override ForceSummary BuildForceSummary(LoadAnalysisConstants pLAC, FORCE_SUMMARY_MODE pMode)
        {
            Riser zRiser = new Riser();
            zRiser.cLengthAGLinInches = GetValueDouble("LengthAboveGLInInches");
            zRiser.cDiamInInches      = GetValueDouble("DiameterInInches");
            zRiser.cWeightPerInch     = GetValueDouble("PoundsPerInch");
            zRiser.cOffset            = GetValueDouble("OffsetInInches");
            zRiser.cAngle             = GetRealWorldCoordinateA();
            zRiser.cApplyWind         = GetValueBoolean("Apply Wind");
            zRiser.cWindShadowing     = GetValueBoolean("Wind Shadowing");
            zRiser.cSelfSupporting    = GetValueBoolean("Self Supporting");

            ForceSummary zFS = new ForceSummary();
            zFS.cElement = this;

            // Both heights are 2/3 of the length above ground; 300 in gives 200 in.
            zFS.cHeightOfForceApplicationAboveGLinInches = zRiser.cLengthAGLinInches * 2 / 3;    // Different assumption
            zFS.cHeightOfActualForceAboveGLinInches      = zRiser.cLengthAGLinInches * 2 / 3;

            // Converts square inches to square feet: 300 × 3.5 / 144 ≈ 7.29 ft².
            double zArea = zRiser.cLengthAGLinInches * zRiser.cDiamInInches / 144;

            double zPoleFactor = pLAC.GetAppliedTransverseWindOLF();
            double zVerticalOLF = pLAC.GetAppliedVerticalOLF();

            double zWind = 0;
            // With cApply250C, the pressure comes from 0.00256 × basic wind speed², scaled by Kz
            // and Grf at the application height; otherwise the fixed cWindPressure is used. Both
            // paths multiply by area, the drag or shape factor and the transverse wind load
            // factor.
            if (pLAC.cApply250C)
            {
                // For NESC we apply using Kz and GRF
                double zHeight = zFS.cHeightOfForceApplicationAboveGLinInches;
                double zKz = Kz(zHeight);
                double zGrf = Grf(zHeight);

                zWind = 0.00256 * zArea * Math.Pow(pLAC.cBasicWind, 2) * zKz * zGrf *  WindDragCoefficient_or_NESCShapeFactor() * zPoleFactor;
                zFS.cWindLoadComponent.cKz = zKz;
                zFS.cWindLoadComponent.cGrf = zGrf;
            }
            else
            {
                zWind = zArea * pLAC.cWindPressure * WindDragCoefficient_or_NESCShapeFactor() * zPoleFactor;
            }

            // Wind is computed first and zeroed afterwards, so cKz and cGrf are still recorded
            // when wind is turned off.
            if (!zRiser.cApplyWind)
            {
                zWind = 0;
            }

            // Example: wind along the riser's own angle gives sin 0 = 0, so no wind is left; wind
            // at 90° to it keeps the full value.
            if (zRiser.cWindShadowing)
            {
                // we take out the amount of wind that is not perpendicular to the riser
                double zAlpha = pLAC.cWindAngle - zRiser.cAngle;
                zWind = zWind * Math.Abs(Math.Sin(zAlpha));
            }
            // The force is applied horizontally in the wind's direction, not the riser's.
            zFS.cWindLoadComponent.SetHorizontalForce(pLAC.cWindAngle, zWind, zPoleFactor);

            PPLPole zPole = GetPole();
            // Vertical load is length × weight per inch × vertical load factor. Bending uses the
            // unfactored weight times a lever arm of standoff plus pole radius at ground, in feet.
            // Example: 25 lb with no standoff and a 6 in radius gives 25 × 0.5 = 12.5 ft·lb.
            if (!zRiser.cSelfSupporting && zPole != null)
            {
                zFS.cGravityLoadComponent.SetForceVertical(zRiser.cLengthAGLinInches * zRiser.cWeightPerInch * zVerticalOLF, zVerticalOLF);
                zFS.cOffsetBendingLoadComponent.AddBending(zRiser.cAngle, zRiser.cWeightPerInch * zRiser.cLengthAGLinInches * ((zRiser.cOffset + zPole.RadiusGL) / 12), 1);
            }

            // Both heights come only from the length attribute, so NaN here means the stored
            // length was not a number.
            PPLMain.DebugAssert(!Double.IsNaN(zFS.cHeightOfActualForceAboveGLinInches), "Assert Fails", "BuildForceSummary", 424);
            PPLMain.DebugAssert(!Double.IsNaN(zFS.cHeightOfForceApplicationAboveGLinInches), "Assert Fails", "BuildForceSummary", 425);

            return zFS;
        }

        /// <summary>
        /// Fills one report row for the riser in reporting units and returns true, or returns false
        /// without changes when either argument is null. pPoleLoadInfo.cPole and cLAC are read
        /// without further checks.
        /// </summary>
        public override bool FillElementInfo(ReportItems.ElementInfo pElementInfo, PoleLoadInfo pPoleLoadInfo)
        {
            if (pElementInfo == null || pPoleLoadInfo == null)
            {
                return false;
            }

            SetAS7000info(pElementInfo);
            pElementInfo.Description = DescriptionString;
            pElementInfo.Type = GetSchemaKey();
            pElementInfo.SubType = SynthDisplayedName(DISPLAY_NAME_MODE.INVENTORY);
            pElementInfo.Owner = GetValueString("Owner");
            pElementInfo.AttachHeight = ReportItems.ReportingUnitsConversion.InchesAsFeetOrMeters(GetValueDouble("LengthAboveGLInInches"));
            // Offset reports the pole radius 48 in above the butt; the riser's standoff is
            // reported separately as GapToPole.
            pElementInfo.Offset = ReportItems.ReportingUnitsConversion.InchesOrCentimeters(pPoleLoadInfo.cPole.RadiusAtDistanceFromButt(48));
            pElementInfo.GapToPole = ReportItems.ReportingUnitsConversion.InchesOrCentimeters(GetValueDouble("OffsetInInches"));
            // Offset angle and rotate angle both report the install angle, converted from radians
            // to degrees.
            pElementInfo.OffsetAngle = GetRealWorldCoordinateA() * 180 / Math.PI;
            pElementInfo.RotateAngle = GetRealWorldCoordinateA() * 180 / Math.PI;
            pElementInfo.InclineAngle = 0;
            // Unit weight is the whole riser: length above ground × pounds per inch.
            pElementInfo.UnitWeight = ReportItems.ReportingUnitsConversion.PoundsOrKilograms(GetValueDouble("LengthAboveGLInInches") * GetValueDouble("PoundsPerInch"));
            pElementInfo.UnitHeight = ReportItems.ReportingUnitsConversion.InchesOrCentimeters(GetValueDouble("LengthAboveGLInInches"));
            pElementInfo.UnitWidth = ReportItems.ReportingUnitsConversion.InchesOrCentimeters(GetValueDouble("DiameterInInches"));
            pElementInfo.UnitDiameter = pElementInfo.UnitWidth;
            pElementInfo.UnitLength = ReportItems.ReportingUnitsConversion.InchesOrCentimeters(GetValueDouble("LengthAboveGLInInches"));
            pElementInfo.ShapeFactor = WindDragCoefficient_or_NESCShapeFactor();


            double zDirectionOfApp = pPoleLoadInfo.MaximumCapacityUtilization().cLoadAngle;
            List<ForceSummary> zForceSummaries = new List<ForceSummary>();
            PoleLoadInfo zPLI = pPoleLoadInfo;

            // The list holds only this riser's own summary, built at maximum precision.
            zForceSummaries.Add(this.BuildForceSummary(pPoleLoadInfo.cLAC, FORCE_SUMMARY_MODE.MAX_PRECISION));
            // VerticalStress and VerticalLoad are added to whatever pElementInfo already holds,
            // while BendingStress is overwritten.
            pElementInfo.VerticalStress += ReportItems.ReportingUnitsConversion.PsiOrKpa(zPLI.VerticalStressPsi(zForceSummaries, 0));
            pElementInfo.VerticalLoad += ReportItems.ReportingUnitsConversion.PoundsOrNewtons(zPLI.VerticalLoadLbs(zForceSummaries));
            pElementInfo.BendingStress = ReportItems.ReportingUnitsConversion.PsiOrKpa(pPoleLoadInfo.ResolveToReportingAngle(pPoleLoadInfo.ComponentBendingStressPsiAtGL(this)));
            pElementInfo.TotalStress = pElementInfo.BendingStress + pElementInfo.VerticalStress;

            foreach (ForceSummary zForceSummary in zForceSummaries)
            {
                // Moments at ground level: the offset component is already a moment, while the
                // gravity, tension and wind forces are multiplied by the actual force height
                // converted from inches to feet.
                double zMoment1 = pPoleLoadInfo.ResolveToReportingAngle(zForceSummary.cOffsetBendingLoadComponent);
                double zMoment2 = pPoleLoadInfo.ResolveToReportingAngle(zForceSummary.cGravityLoadComponent) * zForceSummary.cHeightOfActualForceAboveGLinInches / 12;
                double zMoment3 = pPoleLoadInfo.ResolveToReportingAngle(zForceSummary.cTensionLoadComponent) * zForceSummary.cHeightOfActualForceAboveGLinInches / 12;
                double zMoment4 = pPoleLoadInfo.ResolveToReportingAngle(zForceSummary.cWindLoadComponent) * zForceSummary.cHeightOfActualForceAboveGLinInches / 12;

                // The gravity moment is reported as the leaning moment.
                pElementInfo.MomentFromLeaning += ReportItems.ReportingUnitsConversion.FootLbsOrNewtonMeters(zMoment2);
                pElementInfo.MomentFromOffset += ReportItems.ReportingUnitsConversion.FootLbsOrNewtonMeters(zMoment1);
                pElementInfo.MomentFromTension += ReportItems.ReportingUnitsConversion.FootLbsOrNewtonMeters(zMoment3);
                pElementInfo.MomentFromWind += ReportItems.ReportingUnitsConversion.FootLbsOrNewtonMeters(zMoment4);
                pElementInfo.MomentSumAtGL += ReportItems.ReportingUnitsConversion.FootLbsOrNewtonMeters(zMoment3 + zMoment1 + zMoment2 + zMoment4);

                double zLoadVector = zPLI.ResolveToReportingAngle(zForceSummary);
                pElementInfo.ShearLoad += ReportItems.ReportingUnitsConversion.PoundsOrNewtons(zLoadVector);
            }

            double zMaxMoment = ReportItems.ReportingUnitsConversion.FootLbsOrNewtonMeters(pPoleLoadInfo.MaximumCapacityUtilization().cMoment);
            // The percentages compare the summed ground-line moment and total stress with the
            // pole's maximum-utilization moment and its allowable stress and moment capacity at
            // height 0.
            pElementInfo.PercentAppliedMoment = 100.0 * (pElementInfo.MomentSumAtGL / zMaxMoment);

            double zMaxStress = ReportItems.ReportingUnitsConversion.PsiOrKpa(pPoleLoadInfo.AllowableBendingStressPsiAtHeight(0));
            pElementInfo.PercentPoleStressCapacity = 100.0 * (pElementInfo.TotalStress / zMaxStress);

            double zMaxMomentCapacity = ReportItems.ReportingUnitsConversion.FootLbsOrNewtonMeters(pPoleLoadInfo.BendingMomentCapacityAtHeight(0));
            pElementInfo.PercentPoleMomentCapacity = 100.0 * (pElementInfo.MomentSumAtGL / zMaxMomentCapacity);

            return true;
        }

    }
}
