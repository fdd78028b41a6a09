using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using Attribute = LanlaNex.PPLGridModel.Attribute;

namespace LanlaNex {
	public class PPLTransformer : OBRAVOElement {
		public override ForceSummary BuildForceSummary(LoadAnalysisConstants pLAC, OBRAVOElement.FORCE_SUMMARY_MODE pMode) {
			//Build the basic force output summary structure
			ForceSummary fs = base.BuildForceSummary(pLAC, pMode);

			double weight = GetValueDouble("Weight");
			// Lever arm of the unit centre from the pole axis: pole radius at height, plus gap,
			// plus half the diameter. All values are in inches.
			double xInInches = this.CoordinateX;
			xInInches += GetValueDouble("Pole Gap");
			xInInches += GetValueDouble("DiameterInInches") / 2;
			double actualHeight = this.GetRealWorldHeightFromButt();
			double buryDepth = this.BuryDepth;

			double allowStressFS = pLAC.GetAppliedTransverseWindOLF();
			// ProjectedWindArea returns square inches; dividing by 144 gives square feet, which
			// the pressure formulas expect.
			double projAreaInSqFt = this.ProjectedWindArea(pLAC, false) / 144;
			double totalWindPressure = 0;
			if (pLAC.cApply250C) {
				//We are using ASCE7-10 and so should use Kz and Gr for force calculations.
				double estimatedWindLoadHeightInInches = fs.cHeightOfForceApplicationAboveGLinInches;
				//In section C250, the wind load elevation is top of pole or this element, whichever is higher.
				double effectiveWindElevation = Math.Max(estimatedWindLoadHeightInInches, this.GetPole().PoleLengthAboveGroundline);
				double kz = this.Kz(estimatedWindLoadHeightInInches);
				double grf = this.Grf(effectiveWindElevation);
				// Force in lbs from 0.00256 · V² · Kz · Grf · area (sq ft) · shape factor ·
				// overload factor. For example, 1 unit of 22 in by 39 in gives 858 sq in, which is
				// 5.96 sq ft. At 100 mph with all factors 1, that is 0.00256 · 10000 · 5.96 ≈
				// 152.6 lbs.
				totalWindPressure = 0.00256 * projAreaInSqFt * Math.Pow(pLAC.cBasicWind, 2) * kz * grf * this.WindDragCoefficient_or_NESCShapeFactor() * allowStressFS;
				fs.cWindLoadComponent.cKz = kz;
				fs.cWindLoadComponent.cGrf = grf;
			} else {
				//We are using AS15733compatible and so will just use our wind profile per AS1597.
				totalWindPressure = projAreaInSqFt * pLAC.cWindPressure * this.WindDragCoefficient_or_NESCShapeFactor() * allowStressFS;
			}

			//Set the horizontal wind load
			fs.cWindLoadComponent.SetHorizontalForce(pLAC.cWindAngle, totalWindPressure, allowStressFS);

			//This is perpendicular to the structure face, so the bending force is calculated slightly differently
			double bendingLoad = totalWindPressure * (xInInches / 12);
			double bendingLoadAngle = pLAC.cWindAngle;
			double poleDirection = this.GetRealWorldCoordinateA();

			// Only the part of the wind moment perpendicular to the unit's direction twists the
			// pole, hence the sine of the angle between them.
			fs.cOffsetBendingLoadComponent.SetBendingLoadVerticalTorsion((bendingLoad * Math.Sin(poleDirection - bendingLoadAngle)) * -1, 1);

			//Set the vertical gravitational load
			double allowIceThicknessFS = pLAC.GetAppliedVerticalOLF();
			//For a single can, we can take the default values, so treat it like 1 can if there is only one.
			int qty = this.GetValueInt("Qty");
			// Each unit adds its own weight moment about the pole axis at its own position, so
			// multi-unit banks are resolved unit by unit. Qty of 0 adds no weight moment.
			for (int i = 0; i < qty; i++) {
				//Can is rotated to an angle that needs it's torsion resolved as well.
				System.Windows.Media.Media3D.Point3D layout = GetCanCoordinates(i);
				double angle = Geo.GenAngle(layout.X, layout.Z, 0, 0);
				// Horizontal distance from the pole axis in inches, divided by 12 below to give a
				// moment in ft-lbs.
				double distance = Math.Sqrt(Math.Pow(layout.X, 2) + Math.Pow(layout.Z, 2));
				fs.cOffsetBendingLoadComponent.AddBending(angle, distance / 12 * weight * allowIceThicknessFS, allowIceThicknessFS);
			}

			OBRAVOMain.DebugAssert(!Double.IsNaN(fs.cHeightOfActualForceAboveGLinInches));
			OBRAVOMain.DebugAssert(!Double.IsNaN(fs.cHeightOfForceApplicationAboveGLinInches));

			return fs;
		}

		public override double ProjectedWindArea(LoadAnalysisConstants pLAC, bool pIncludeChildren) {
			// Area is height times diameter times Qty, summed for all units, with no shielding
			// between them.
			double T = this.HeightInInches * this.GetValueDouble("DiameterInInches") * this.GetValueInt("Qty");

			if (pIncludeChildren) {
				foreach (OBRAVOElement element in this.Children) {
					T += element.ProjectedWindArea(pLAC, pIncludeChildren);
				}
			}

			return T;
		}

		//Create a structure to return the weight of this item in lbs.
		public override double ElementWeightInLbs(LoadAnalysisConstants pLAC, bool pIncludeChildren) {
			// The Weight attribute is per unit, so it is multiplied by Qty.
			double T = this.GetValueDouble("Weight") * this.GetValueInt("Qty");

			if (pIncludeChildren) {
				foreach (OBRAVOElement element in this.Children) {
					T += element.ElementWeightInLbs(pLAC, pIncludeChildren);
				}
			}

			return T;
		}

		public PPLTransformer(OBRAVOSchema pSchema)
			: base(pSchema) {
			LegalChildren_Add(typeof(OBRAVONotes));
			LegalChildren_Add(typeof(OBRAVOLinkedURI));
		}

		public override string GetSchemaKey() {
			return OBRAVOTransformer.SchemaKey;
		}

		public override int ImageIndex(OBRAVOMain pOBRAVOMain, OBRAVOElement.DISPLAY_NAME_MODE pMode) {
			String TransformerType = this.GetValueAndConvertToString("Type");
			switch (TransformerType) {
				case "Transformer":
					return 7;			//Standard transformer
				case "Regulator":
					return 21;			//Regulator
				case "Capacitor":
					return 20;			//Cap bank
				case "Switch":
					return 22;			//Switch-Gear
				case "Fuse":
					return 23;			//Fuse
				case "Box":
					return 24;			//Misc. box 
			}
			// Unknown or empty types use the standard transformer image.
			return 7;
		}

		public override DialogResult CreateNewElementFromScratchOrSubstitute(OBRAVOMain pParentWindow, bool pCreate) {
			using (OBRAVONewElementForm lForm = new OBRAVONewElementForm(pParentWindow, this, pCreate)) {
				pParentWindow.SetToolFormPosition(lForm, false);
				lForm.Tag = this;

				// The dialog may replace Tag, so OK only counts when a transformer is still
				// attached.
				if (lForm.ShowDialog() == DialogResult.OK && lForm.Tag is OBRAVOTransformer) {
					return DialogResult.OK;
				}

				return DialogResult.Cancel;
			}
		}

		//Called when the element has been created and will be inserted in the model.
		public override void PostCreateFromOriginal(OBRAVOMain pParentWindow) {
			if (this.Parent == null) { return; }

			bool conflictExists = true;
			double shift = 36;
			int tries = 0;

			//If the transformer does not extend higher than the pole we need to push it up to the
			//normal transformer spot.
			OBRAVOPole Pole = GetPole();
			if (Pole != null) {
				double thisHeight = this.CoordinateZ;
				// Heights within 12 in of the setting depth are treated as unset and moved to 48
				// in below the pole top.
				if (thisHeight < Pole.SettingDepth + 12)
				{ 
					thisHeight = Pole.LengthInInches - 48;
					this.CoordinateZ = thisHeight;
				}
			}

			// Nudges the unit away from any other equipment within 12 in of its height. The step
			// alternates in direction and grows: +36, then -45, then +56.25 in. Together with the
			// 6 try limit this bounds the search. Clamping after each move keeps the unit on the
			// pole.
			while (conflictExists && tries < 6) {
				conflictExists = false;
				foreach (OBRAVOElement element in this.Parent.Children) {
					if (null != element && element != this) {
						if (element is OBRAVOTransformer) {
							double oHeight = element.GetRealWorldHeightFromButt();
							double tHeight = this.GetRealWorldHeightFromButt();
							if (Math.Abs(oHeight - tHeight) < 12) {
								conflictExists = true;
								this.CoordinateZ += shift;
								shift = -(shift * 1.25);
								ConstrainCoordinates(String.Empty);
								tries++;
								// Restart the scan after a move, since the new height may clash
								// with a different unit.
								break;
							}
						}
					}
				}
			}
		}

		public static void BuildSchema(OBRAVOGridModel pModel) {
			// Default install height of 420 in from the butt.
			double VerticalPositionForTransformerSummerInches = 420;

			OBRAVOGridModel.Object aObject = new OBRAVOGridModel.Object();
			aObject.cObjectName = SchemaKey;
			aObject.cLabelColor = System.Drawing.Color.Silver;

			OBRAVOGridModel.Attribute aArg = aObject.AddAttrDef("CoordinateX",
															 "Internal attribute which holds the radius of the pole at the given height.",
															 Attribute.ATTR_TYPE.FLOAT, 10);
			aArg.cDefaultValue = "10";

			aArg.cFormat = "0.00";
			aArg.DisplayedName = "Pole Radius at Height (in)";
			aArg.cDisplayUnits = Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;
			aArg.cVisible = false;

			OBRAVOGridModel.Attribute aArgDescription = aObject.AddAttrDef("Description"
																	   , "Description or Transformer Catalog name"
																	   , Attribute.ATTR_TYPE.STRING, 10);
			aArgDescription.DisplayedName = "Description";
			aArgDescription.cDefaultValue = "1PH- 25KVA";

			OBRAVOGridModel.Attribute aArgOwner = aObject.AddAttrDef("Owner"
																 , "Owner"
																 , Attribute.ATTR_TYPE.STRING, 10);
			aArgOwner.cExtensibleEnumSet = "Owners";
			aArgOwner.cDefaultValue = "<Undefined>";

			OBRAVOGridModel.Attribute anArgTransformerPosition2 = aObject.AddAttrDef("CoordinateZ"
																				 , "The distance in inches from the butt of the pole to the center of the transformer can",
																				 Attribute.ATTR_TYPE.TRACKERZ,
																				  10);
			anArgTransformerPosition2.cPhotoMeasureTaskType = OBRAVOGridModel.Attribute.PHOTO_MEASURE_TASK_TYPE.HEIGHT_ABOVE_GROUND;
			anArgTransformerPosition2.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_HEIGHT_from_BUTT_in_INCHES_display_as_HEIGHT_from_GL_in_FEET_or_METERS;
			anArgTransformerPosition2.DisplayedName = "Install Height (ft)";
			anArgTransformerPosition2.cFormat = "0.00";
			anArgTransformerPosition2.cTrackingRate = 0.25;
			anArgTransformerPosition2.cDefaultValue = VerticalPositionForTransformerSummerInches.ToString();

			OBRAVOGridModel.Attribute anArgTransformerPosition3 = aObject.AddAttrDef("CoordinateA"
																				 , "Angle of bank relative to the parent structure (typically pole)"
																				 , Attribute.ATTR_TYPE.TRACKERA, 10);
			anArgTransformerPosition3.cDisplayUnits = Attribute.DISPLAY_UNITS.store_as_RADIANS_display_as_DEGREES;
			anArgTransformerPosition3.DisplayedName = "Rotation (°)";
			anArgTransformerPosition3.cDefaultValue = "0.00";
			anArgTransformerPosition3.cFormat = "0.00";

			OBRAVOGridModel.Attribute anArgTransformerPositionPoleOffset = aObject.AddAttrDef("Pole Gap"
																						  , "Distance between pole and can in inches"
																						  ,
																						   OBRAVOGridModel.Attribute.ATTR_TYPE.TRACKERX, 10);
			anArgTransformerPositionPoleOffset.cTrackerRangeMin = 0;
			anArgTransformerPositionPoleOffset.cTrackerRangeMax = 1200;
			anArgTransformerPositionPoleOffset.cDefaultValue = "6";
			anArgTransformerPositionPoleOffset.cFormat = "0.00";
			anArgTransformerPositionPoleOffset.cTrackingRate = 0.25;
			anArgTransformerPositionPoleOffset.DisplayedName = "Gap (in)";
			anArgTransformerPositionPoleOffset.cDisplayUnits = Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;

			OBRAVOGridModel.Attribute anArgType = aObject.AddAttrDef("Type"
																 , "Equipment Type", OBRAVOGridModel.Attribute.ATTR_TYPE.ENUMERATED,
																  10);
			anArgType.AddEnumValue("Transformer", "Transformer");
			anArgType.AddEnumValue("Regulator", "Voltage Regulator");
			anArgType.AddEnumValue("Capacitor", "Capacitor");
			anArgType.AddEnumValue("Switch", "Switch");
			anArgType.AddEnumValue("Fuse", "Fuse");
			anArgType.AddEnumValue("Box", "Misc Box");
			anArgType.cDefaultValue = "Transformer";

			OBRAVOGridModel.Attribute aMountType = aObject.AddAttrDef("Mount"
																  , "The type of mount used to install the equipment", Attribute.ATTR_TYPE.ENUMERATED,
																   10);
			aMountType.AddEnumValue("Pole", "Standard pole bank mount");
			aMountType.AddEnumValue("Rack", "Equipment are mounted on a rack which is mounted to the pole");
			aMountType.cDefaultValue = "Pole";

			OBRAVOGridModel.Attribute anArgCócansAround = aObject.AddAttrDef("Qty"
																		 , "Number of units", OBRAVOGridModel.Attribute.ATTR_TYPE.PLUSMINUS,
																		  10);
			// Unit count is held between 1 and 10; ConstrainCoordinates enforces the same range.
			anArgCócansAround.cTrackerRangeMin = 1;
			anArgCócansAround.cTrackerRangeMax = 10;
			anArgCócansAround.cDefaultValue = "1";
			anArgCócansAround.DisplayedName = "Unit Count";

			OBRAVOGridModel.Attribute anArgCanSpacing = aObject.AddAttrDef("Array Angle"
																	   , "Angle between cans", Attribute.ATTR_TYPE.TRACKERA, 10);
			anArgCanSpacing.cDefaultValue = (System.Math.PI / 2).ToString(System.Globalization.CultureInfo.InvariantCulture);
			anArgCanSpacing.cDisplayUnits = Attribute.DISPLAY_UNITS.store_as_RADIANS_display_as_DEGREES;
			anArgCanSpacing.cFormat = "0.00";
			// Spacing is limited to 5°–180°, stored in radians.
			anArgCanSpacing.cTrackerRangeMin = 5.0 / 180.0 * Math.PI;
			anArgCanSpacing.cTrackerRangeMax = 180.0 / 180.0 * Math.PI;
			anArgCanSpacing.cTrackingRate = 5;
			anArgCanSpacing.DisplayedName = "Unit Spacing (°)";

			OBRAVOGridModel.Attribute anArgRackSpacing = aObject.AddAttrDef("Rack Spacing"
																		 , "The distance between items on a rack",
																		  Attribute.ATTR_TYPE.FLOAT,
																		  10);

			anArgRackSpacing.cDefaultValue = "0.00";
			anArgRackSpacing.cDisplayUnits = Attribute.DISPLAY_UNITS.NATIVE;
			anArgRackSpacing.cFormat = "0.00";
			anArgRackSpacing.DisplayedName = "Rack Spacing (in)";
			anArgRackSpacing.cDisplayUnits = Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;

			OBRAVOGridModel.Attribute aArgFanDiameter = aObject.AddAttrDef("DiameterInInches"
																	   , "The Diameter of the transformer can in inches",
																		Attribute.ATTR_TYPE.FLOAT,
																		10);
			aArgFanDiameter.cDefaultValue = "22";
			aArgFanDiameter.cFormat = "0.00";
			aArgFanDiameter.cTrackerRangeMin = 1;
			aArgFanDiameter.cTrackerRangeMax = 1200;
			aArgFanDiameter.DisplayedName = "Unit Diameter/Width (in)";
			aArgFanDiameter.cDisplayUnits = Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;

			OBRAVOGridModel.Attribute aArgHeightInInches = aObject.AddAttrDef("HeightInInches"
																		  , "The Height of the transformer can in inches",
																		   Attribute.ATTR_TYPE.FLOAT,
																		   10);
			aArgHeightInInches.cDefaultValue = "39";
			aArgHeightInInches.cFormat = "0.00";
			aArgHeightInInches.DisplayedName = "Unit Height (in)";
			aArgHeightInInches.cDisplayUnits = Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;

			OBRAVOGridModel.Attribute anArgDepthInInches = aObject.AddAttrDef("DepthInInches"
																		  , "The Depth of the transformer can in inches",
																		   Attribute.ATTR_TYPE.FLOAT,
																		   10);
			anArgDepthInInches.cDefaultValue = "39";
			anArgDepthInInches.cFormat = "0.00";
			anArgDepthInInches.DisplayedName = "Unit Depth (in)";
			anArgDepthInInches.cDisplayUnits = Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;

			OBRAVOGridModel.Attribute anArgWeight = aObject.AddAttrDef("Weight"
																   , "The weight of each individual transformer can in pounds",
																	Attribute.ATTR_TYPE.FLOAT,
																	50);
			anArgWeight.cDefaultValue = "365.0";
			anArgWeight.cFormat = "0.00";
			anArgWeight.DisplayedName = "Unit Weight (lbs)";
			anArgWeight.cDisplayUnits = Attribute.DISPLAY_UNITS.store_as_POUNDS_display_as_POUNDS_or_KILOGRAMS;

			OBRAVOGridModel.Attribute aWinSerarationArg = aObject.AddAttrDef("WindDragCoef"
																		 , "Wind Drag Coefficient", Attribute.ATTR_TYPE.FLOAT, 50);
			aWinSerarationArg.cDefaultValue = "0";
			aWinSerarationArg.cDisplayUnits = Attribute.DISPLAY_UNITS.NATIVE;
			aWinSerarationArg.DisplayedName = "Wind Drag Coef.";
			// A drag coefficient of 0 means none is set, so WindDragCoefficient_or_NESCShapeFactor
			// falls back to a default.
			aWinSerarationArg.cUnsigned = true;
			aWinSerarationArg.cFormat = "0.0###";

			//Add the item just created to the schema.
			pModel.cObjects.Add(SchemaKey, aObject);
		}

		public override AttributeDisplayModification ModifyAttributeDisplay(Attribute pAttribute) {
			// Check the base first.
			if (WindDragCoefficientAttrMod(pAttribute) != null) {
				return WindDragCoefficientAttrMod(pAttribute);
			}

			switch (pAttribute.cAttrName) {
				case "Array Angle":
					// Angle spacing does not apply to racks, and rack spacing does not apply to
					// pole mounts.
					if (GetValueString("Mount") == "Rack") {
						return AttrModNA();
					}
					break;
				case "Rack Spacing":
					if (GetValueString("Mount") == "Pole") {
						return AttrModNA();
					}
					break;
				case "DepthInInches":
					// Depth only applies to boxes.
					if (TypeString != "Box") {
						return AttrModNA();
					}
					break;
				default:
					if (this.cSubstituteMode == true && pAttribute.IncludeWhenSubstituting == false) {
						return AttrModRO();
					}
					break;
			}

			return null;
		}

		public override String SynthDisplayedName(DISPLAY_NAME_MODE pMode) {
			return this.TypeString + " " + this.DescriptionString;
		}

		public override double GetRealWorldHeightFromButt() {
			return this.CoordinateZ;
		}

		public double CurrentPoleRadius {
			get {
				OBRAVOMain.DebugAssert(Parent != null);
				OBRAVOMain.DebugAssert(Parent is OBRAVOPole);
				return ((OBRAVOPole)Parent).RadiusAtDistanceFromButt(CoordinateZ);
			}
		}

		public bool SnapToPole() {
			OBRAVOMain.DebugAssert(Parent != null);
			OBRAVOMain.DebugAssert(Parent is OBRAVOPole);
			OBRAVOPole parentPole = (OBRAVOPole)Parent;
			double buryDepth = parentPole.SettingDepth;

			double currentRadius = this.CoordinateX;

			double radiusOfParentPoleAtThisPoint = parentPole.RadiusAtDistanceFromButt(CoordinateZ);

			// X stores the pole radius at the unit's height. It is updated after any change to Z
			// so the lever arms stay correct.
			if (radiusOfParentPoleAtThisPoint != currentRadius) {
				CoordinateX = radiusOfParentPoleAtThisPoint;

				return true;
			}

			return false;
		}

		//Return true if proposed coords get changed.
		//Return false if proposed coords are acceptable.
		public override bool ConstrainCoordinates(string pPrimaryAttribute) {
			try {
				bool retVal = false;
				OBRAVOMain.DebugAssert(Parent != null);
				OBRAVOMain.DebugAssert((Parent is OBRAVOPole) || (Parent is OBRAVOCatalogFolder));

				OBRAVOPole parentPole = Parent as OBRAVOPole;
				// Under a catalog folder there is no pole, so nothing is constrained.
				if (parentPole == null) { return false; }

				double attributeY = CoordinateZ;
				double poleDepth = parentPole.TotalLength;
				double buryDepth = parentPole.SettingDepth;

				int qty = GetValueInt("Qty");
				if (qty < 1) {
					retVal = true;
					SetValue("Qty", 1);
				} else if (qty > 10) {
					retVal = true;
					SetValue("Qty", 10);
				}


				// Height is held between the setting depth and the full pole length, both measured
				// from the butt.
				if (attributeY < buryDepth) {
					retVal = true;
					CoordinateZ = buryDepth;
				} else if (attributeY > poleDepth) {
					retVal = true;
					CoordinateZ = poleDepth;
				}

				// A negative gap or rack spacing is reset to 0 but does not set retVal; only
				// SnapToPole or the earlier clamps report a change.
				if (GetValueDouble("Pole Gap") < 0) {
					SetValue("Pole Gap", 0.0);
				}

				if (GetValueDouble("Rack Spacing") < 0) {
					SetValue("Rack Spacing", 0.0);
				}

				return retVal || SnapToPole();
			} catch {
				return false;
			}
		}

		/// <summary>
		/// Returns the centre of one unit relative to the pole axis, with Y as the height from the
		/// butt. pIndex runs from 0 to Qty - 1.
		/// </summary>
		private System.Windows.Media.Media3D.Point3D GetCanCoordinates(int pIndex) {
			//To make this consistent, all longitude angles are measured in the standard compass direction with 
			// 0 == north and ÿ == South

			//Figure out the latitude on the pole for this bank. This is set by the user and may intersect
			// the pole at a different radian at this longitude.

			//If this is a box, we need to consider the depth rather than the diameter of the box.
			bool isBox = this.TypeString == "Box";

			int canCount = GetValueInt("Qty");
			double cHorizontalSpacing = GetValueDouble("Pole Gap");
			OBRAVOMain.DebugAssert(cHorizontalSpacing >= 0, "Pole gap must be >= 0");

			//This is the diameter of the transformer can in inches.
			double diameter = GetValueDouble("DiameterInInches");
			//Get the radius of the transformer can. This is the space the banks need to be beyond the pole.
			double DW = diameter / 2;

			//Get the depth of the box.
			double depth = this.DepthInInches;

			double PoleRadius = CurrentPoleRadius;

			//We only want to include the full radius of the conduit if we are talking about a catheta box
			double poleGap = DW;
			// Boxes stand off by half their depth rather than half their diameter.
			if (isBox) {
				poleGap = depth / 2;
			}

			//Radius of the pole at the outside where the can will be mounted.
			// The goal will be to calculate the centerline of the box from the centerline of the pole.
			poleGap += cHorizontalSpacing;

			// poleGap now runs from the pole centreline to the unit centre: the unit half width,
			// plus the gap, plus the pole radius at the mounting height.
			poleGap += PoleRadius;

			double verticalOffsetFromCenterlineTransformers = 0;

			double rackSpacing = GetValueDouble("Rack Spacing");
			double diameterPlusRack = rackSpacing + diameter;

			//This is the latitude of the structure at the given angle. We will base all calculations off of these cords.
			double latitude = GetRealWorldCoordinateA();

			//This is the point around the pole. This will be used to set the center of the array
			double aroundPole = latitude;

			//If there is only one transformer, we want to put it in the middle and we can ignore the rest of it.
			if (canCount == 1) {
				// A single unit sits straight out from the pole at its rotation. X is sine and Z
				// is negative cosine of the angle, so 0 points along -Z.
				return new Point3D(
							Math.Sin(aroundPole) * poleGap,
							GetRealWorldHeightFromButt(),
							-Math.Cos(aroundPole) * poleGap);
			}

			//cYAngle indicates rotation
			double cYAngle = GetValueDouble("Array Angle");
			//We have multiple can at this point. Determine if we need to treat the first elementically.
			if ((canCount & 1) == 1) {
				//cCan count is odd. The first can needs to be put in the middle of the structure.
				//For a rack mounted system the cans ignore the angle of the bank and position as above.
				if (pIndex == 0) {
					return new Point3D(
									Math.Sin(aroundPole) * poleGap,
									GetRealWorldHeightFromButt(),
									-Math.Cos(aroundPole) * poleGap);
				}
				//If we aren't on the middle can, indexes will be incremented by two to make layout consistent.
				//That ensures spacing is equivalent, but in the case of odd number of cans won't increment an itemdex for the first.
			} else {
				//For rack type mounts, cans spacing is horizontal. We don't need to worry about impacting the angle around the pole.
				aroundPole += cYAngle / 2;
				// For an even count there is no middle unit, so the array is shifted half a step.
				// Each side of the centreline then holds the same number of units.
				verticalOffsetFromCenterlineTransformers += rackSpacing / 2 + diameter / 2;
			}

			if (GetValueString("Mount") == "Rack") {
				// Rack mounts step sideways instead of rotating. The shift is diameter plus rack
				// spacing times the pair number. With 22 in units and 0 spacing, index 1 shifts 22
				// in, index 2 shifts -22 in, index 3 shifts 44 in.
				diameterPlusRack *= (pIndex + 1) / 2;

				if (((pIndex + 1) & 1) != 1) {
					diameterPlusRack = -diameterPlusRack;
				}

				verticalOffsetFromCenterlineTransformers += diameterPlusRack;

				return new Point3D(
							Math.Sin(latitude) * poleGap + Math.Cos(latitude) * verticalOffsetFromCenterlineTransformers,
							GetRealWorldHeightFromButt(),
							-Math.Cos(latitude) * poleGap + Math.Sin(latitude) * verticalOffsetFromCenterlineTransformers);
			}

			// Rotation step grows with distance from the middle; integer division pairs the
			// indexes. With a 90° spacing, index 1 gives +90°, 2 gives -90°, 3 gives +180° and 4
			// gives -180°. For an odd count, index 0 sits in the middle and the rest fan out in
			// pairs on either side.
			cYAngle *= (pIndex + 1) / 2;

			// Even (pIndex + 1), meaning odd pIndex, goes to the negative side, so the pairs
			// alternate around the centre angle.
			if (((pIndex + 1) & 1) != 1) {
				cYAngle = -cYAngle;
			}
			aroundPole += cYAngle;

			//Append these points to the XY coordinates
			return new Point3D(
						Math.Sin(aroundPole) * poleGap,
						GetRealWorldHeightFromButt(),
						-Math.Cos(aroundPole) * poleGap);
		}

		public override double WindDragCoefficient_or_NESCShapeFactor() {
			if (WindDragCoefficientSet()) {
				return this.WindDragCoefficient;
			}

			//If this is a box, then we can use 1.6 as the coefficient.
			if (this.TypeString == "Box") {
				return 1.6;
			}

			return 1;
		}


		public override bool FilterableByHeightOrAngle() {
			return true;
		}

		public override void AddMesh3D(System.Windows.Media.Media3D.Model3DGroup pGroup, double pPoleTiltDirection, 
		                               double pPoleTiltAmountInRadians, double pPoleOffsetDirection, double pPoleOffset,
		                               double pPoleSettingDepth) {
			if (!FilterShow) { return; }
			double circum = this.GetRealWorldCoordinateA();
			double height = this.CoordinateZ;

			//Height Filter
			if (PoleSideView.gHeightFilteringEnabled) {
				// Filtered-out units set the shared flags so the view can show that filtering is
				// active.
				if (height < PoleSideView.gFilterMin ||
					height > PoleSideView.gFilterMax) {
					FilterAppliedToAnyElement = true;
					cHeightFilterApplied = true;
					return;
				}
			}

			//Angle Filter
			if (PoleTopView.gAngleFilteringEnabled) {
				if (OBRAVOPole.AbsoluteAngleDifference(circum, PoleTopView.gFilterAngle) > PoleTopView.gFilterRange / 2) {
					FilterAppliedToAnyElement = true;
					cAngleFilterApplied = true;
					return;
				}
			}

			//Worst case can Color.
			System.Windows.Media.Brush transColor = System.Windows.Media.Brushes.Silver;

			switch (TypeString) {
				case "Transformer":
					transColor = System.Windows.Media.Brushes.Silver;
					break;
				case "Regulator":
					transColor = System.Windows.Media.Brushes.CadetBlue;
					break;
				case "Capacitor":
					transColor = System.Windows.Media.Brushes.Firebrick;
					break;
				case "Switch":
					transColor = System.Windows.Media.Brushes.Red;
					break;
				case "Fuse":
					transColor = System.Windows.Media.Brushes.MediumVioletRed;
					break;
				case "Box":
					transColor = System.Windows.Media.Brushes.Thistle;
					break;
			}
			bool isBox = (TypeString == "Box");

			//Now build the cans

			double radius = this.CurrentPoleRadius;

			int canCount = this.GetValueInt("Qty");
			OBRAVOMain.DebugAssert(canCount > 0, "Can count must be > 0");
			OBRAVOMain.DebugAssert(canCount < 11, "Can count must be < 11");
			double diameter = this.GetValueDouble("DiameterInInches");
			double depth = this.DepthInInches;

			double radiusOfCan = diameter / 2;
			//This may not be the same if the transformer cans are attached to an intermediate rack.
			double widthBetweenCans = diameter;
			double canHeight = this.HeightInInches;

			bool racked = this.GetValueString("Mount") == "Rack";

			OBRAVOMeshHelper helper = new OBRAVOMeshHelper(pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);

			for (int i = 0; i < canCount; i++) {
				MeshGeometry3D helixMesh = null;

				//Determine the position of the can
				Point3D GetCan = GetCanCoordinates(i);

				//For cylinders, Y represents the starting point vertical, so we need to offset it to put the cylinder in the middle.
				if (isBox) {
					//Inner latitude will always be either the latitude, or the cAngle, depending on if the items are 
					// mounted on a rack or perpendicular to the pole.
					double innerLatitude = 0;
					// Racked boxes all face the bank rotation; pole-mounted boxes face outward
					// along their own angle.
					if (racked) {
						innerLatitude = circum;
					} else {
						innerLatitude = Geo.GenAngle(GetCan.X, GetCan.Z, 0, 0);
					}

					helixMesh = helper.Box(widthBetweenCans, depth, canHeight
										  , GetCan
										  , innerLatitude);
				} else {
					// Cylinders are built from their base, so Y is lowered by half the height to
					// centre them on the install height.
					GetCan.Y -= canHeight / 2;

					helixMesh = helper.Cylinder(11, radiusOfCan, radiusOfCan, canHeight
											   , GetCan.X, GetCan.Y, GetCan.Z);
				}

				//Create and setup the diffuse material
				DiffuseMaterial diff = new DiffuseMaterial(transColor);

				//Add the solid can
				GeometryModel3D solidCan = null;
				if (this.Highlighted) {
					// Highlighting replaces the material, but the diffuse material is still
					// recorded.
					solidCan = new GeometryModel3D(helixMesh, OBRAVOElement.GetHighlightMaterial());
				} else {
					solidCan = new System.Windows.Media.Media3D.GeometryModel3D(helixMesh, diff);
				}
				DisplayedGeometries.Add(solidCan);
				DisplayedMaterials.Add(diff);
				pGroup.Children.Add(solidCan);
			}

			foreach (OBRAVOElement item in this.Children) {
				item.AddMesh3D(pGroup, pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);
			}
		}

		public System.Drawing.Color RenderColor() {
			//Worst case can Color.
			System.Drawing.Color transColor = System.Drawing.Color.Silver;

			switch (TypeString) {
				case "Transformer":
					transColor = System.Drawing.Color.Silver; 
					break;
				case "Regulator":
					transColor = System.Drawing.Color.CadetBlue;
					break;
				case "Capacitor":
					transColor = System.Drawing.Color.Firebrick;
					break;
				case "Switch":
					transColor = System.Drawing.Color.Red;
					break;
				case "Fuse":
					transColor = System.Drawing.Color.MediumVioletRed;
					break;
				case "Box":
					transColor = System.Drawing.Color.Thistle;
					break;
			}

			return transColor;
		}

		//pPoleTiltDirection - The absolute compass angle that the current pole is tilted towards.
		//pPoleTiltAmountInRadians - The amount in radians that the pole is tilted.
		public override void AddLabels3D(System.Windows.Media.Media3D.Model3DGroup pGroup, double pPoleTiltDirection, double pPoleTiltAmountInRadians, double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth) {
			OBRAVOMeshHelper helper = new OBRAVOMeshHelper(pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);

			// The label goes 25 in beyond the outer face of the unit, facing tangent to the pole
			// at the bank rotation.
			if (!FilterShow) { return; }
			double radiusOfCan = GetValueDouble("DiameterInInches");
			if (this.TypeString == "Box") {
				radiusOfCan = this.DepthInInches;
			}
			radiusOfCan /= 2;

			double latitudeOffset = this.GetValueDouble("Pole Gap");
			double latitude = this.GetRealWorldCoordinateA();

			double radius = this.CurrentPoleRadius;

			double height = this.CoordinateZ;

			double useRadius = radius + radiusOfCan + latitudeOffset;

			double sinLat = Math.Sin(latitude);
			double cosLat = -Math.Cos(latitude);

			Point3D lablePoint3 = new Point3D(
				sinLat * (useRadius + 25),
				height,
				cosLat * (useRadius + 25));

			pGroup.Children.Add(helper.TextLabel(DisplayedName(DISPLAY_NAME_MODE.INVENTORY),
					System.Windows.Media.Brushes.Yellow, true, 8,
					lablePoint3,
					new Vector3D(-cosLat, 0, sinLat),
					new Vector3D(0, 1, 0),
					-1));
			
			foreach (OBRAVOElement item in this.Children) {
				item.AddLabels3D(pGroup, pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);
			}
		}

		public override String ReportedType { get { return "Equipment"; } }

		//override function that is designed to load the analysis of the pole to build a landlord report.
		public override bool FillElementInfo(ReportItems.ElementInfo pElementInfo, PoleLoadInfo pPoleLoadInfo) {
			if (pElementInfo == null || pPoleLoadInfo == null) { return false; }

			SetAS7000info(pElementInfo);

			pElementInfo.Description = DescriptionString;
			pElementInfo.Type = GetSchemaKey();
			pElementInfo.SubType = TypeString;
			pElementInfo.Owner = this.GetValueString("Owner");
			// Attach height is reported above groundline, so the bury depth is subtracted from the
			// height from the butt.
			pElementInfo.AttachHeight = ReportItems.ReportingUnitsConversion.InchesAsFeetOrMeters(this.GetRealWorldHeightFromButt() - pPoleLoadInfo.cBuryDepthInInches);
			pElementInfo.Offset = ReportItems.ReportingUnitsConversion.InchesOrCentimeters(this.CoordinateX + this.GetValueDouble("DiameterInInches") / 2 + this.GetValueDouble("Pole Gap"));
			pElementInfo.GapToPole = ReportItems.ReportingUnitsConversion.InchesOrCentimeters(this.GetValueDouble("Pole Gap"));
			pElementInfo.OffsetAngle = (this.GetRealWorldCoordinateA() * 180) / Math.PI;
			pElementInfo.RotateAngle = (this.GetRealWorldCoordinateA() * 180) / Math.PI;
			pElementInfo.InclineAngle = 0;
			pElementInfo.UnitWeight = ReportItems.ReportingUnitsConversion.PoundsOrKilograms(this.GetValueDouble("Weight"));
			pElementInfo.UnitHeight = ReportItems.ReportingUnitsConversion.InchesOrCentimeters(this.HeightInInches);
			// Width is reported from depth, and length from diameter.
			pElementInfo.UnitWidth = ReportItems.ReportingUnitsConversion.InchesOrCentimeters(this.DepthInInches);
			pElementInfo.UnitDiameter = ReportItems.ReportingUnitsConversion.InchesOrCentimeters(this.GetValueDouble("DiameterInInches"));
			pElementInfo.UnitLength = ReportItems.ReportingUnitsConversion.InchesOrCentimeters(this.GetValueDouble("DiameterInInches"));
			pElementInfo.ShapeFactor = WindDragCoefficient_or_NESCShapeFactor();

			//Take the analysis of the pole at the angle of greatest capacity utilization to determine the 
			// load that each component supplies (Tension, Twisting moment, bending moment).
			// These are the Moments as measured at the component's attachment point.
			double maxProjectedAngle = pPoleLoadInfo.MaximumCapacityUtilization().cLoadAngle;
			List<ForceSummary> forceSummaries = pPoleLoadInfo.GetForceSummariesForElement(this);

			//Summed vertical stress and load
			pElementInfo.VerticalStress += ReportItems.ReportingUnitsConversion.PsiOrKpa(pPoleLoadInfo.VerticalStressPsi(forceSummaries, 0));
			pElementInfo.VerticalLoad += ReportItems.ReportingUnitsConversion.PoundsOrNewtons(pPoleLoadInfo.VerticalLoadLbs(forceSummaries));

			//Bending stress at ground later is shared across all elements
			pElementInfo.BendingStress = ReportItems.ReportingUnitsConversion.PsiOrKpa(pPoleLoadInfo.ResolveToReportingAngle(pPoleLoadInfo.ComponentBendingStressPsiAtGL(this)));

			// Total stress summarizes to the vertical stress + the bending stress		
			pElementInfo.TotalStress = pElementInfo.BendingStress + pElementInfo.VerticalStress;

			foreach (ForceSummary fs in forceSummaries) {
				double ob = pPoleLoadInfo.ResolveToReportingAngle(fs.cOffsetBendingLoadComponent);
				// Gravity, tension and wind forces are in lbs. Multiplying by the force height in
				// feet gives ground-line moments. The offset bending component is already a
				// moment.
				double wl = pPoleLoadInfo.ResolveToReportingAngle(fs.cGravityLoadComponent) * fs.cHeightOfActualForceAboveGLinInches / 12;
				double tl = pPoleLoadInfo.ResolveToReportingAngle(fs.cTensionLoadComponent) * fs.cHeightOfActualForceAboveGLinInches / 12;
				double sl = pPoleLoadInfo.ResolveToReportingAngle(fs.cWindLoadComponent) * fs.cHeightOfActualForceAboveGLinInches / 12;

				//These are the results of each of the force summaries. The sum of the leaning and twisting at ground line isn't necessarily the same since the wind component isn't included.
				pElementInfo.MomentFromLeaning += ReportItems.ReportingUnitsConversion.FootLbsOrNewtonMeters(wl);
				pElementInfo.MomentFromOffset += ReportItems.ReportingUnitsConversion.FootLbsOrNewtonMeters(ob);
				pElementInfo.MomentFromTension += ReportItems.ReportingUnitsConversion.FootLbsOrNewtonMeters(tl);
				pElementInfo.MomentFromWind += ReportItems.ReportingUnitsConversion.FootLbsOrNewtonMeters(sl);
				pElementInfo.MomentSumAtGL += ReportItems.ReportingUnitsConversion.FootLbsOrNewtonMeters(tl + ob + wl + sl);

				//Shear load at GL
				double shearLoad = pPoleLoadInfo.ResolveToReportingAngle(fs);
				pElementInfo.ShearLoad += ReportItems.ReportingUnitsConversion.PoundsOrNewtons(shearLoad);
			}

			//Moment
			double maxMoment = ReportItems.ReportingUnitsConversion.FootLbsOrNewtonMeters(pPoleLoadInfo.MaximumCapacityUtilization().cMoment);
			// Percent values become NaN or infinite when the divisor is 0.
			pElementInfo.PercentAppliedMoment = 100 * (pElementInfo.MomentSumAtGL / maxMoment);

			double poleBendingCapacityAtGL = ReportItems.ReportingUnitsConversion.PsiOrKpa(pPoleLoadInfo.AllowableBendingStressPsiAtHeight(0));
			pElementInfo.PercentPoleStressCapacity = 100 * (pElementInfo.TotalStress / poleBendingCapacityAtGL);

			double poleLfdCapacityAtGL = ReportItems.ReportingUnitsConversion.FootLbsOrNewtonMeters(pPoleLoadInfo.BendingMomentCapacityAtHeight(0));
			pElementInfo.PercentPoleMomentCapacity = 100 * (pElementInfo.MomentSumAtGL / poleLfdCapacityAtGL);

			return true;
		}

		public static String SchemaKey = "PowerEquipment";
		public static String AlternateSchemaKey = "Transformer";
	}
}
