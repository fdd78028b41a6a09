/*
 * Models a pole restoration (a truss or wrap) as an element placed on a pole by its top height,
 * length and rotation. BuildSchema defines those attributes. AddMesh3D reads them to draw either a
 * full cylinder for wrap types or a half cylinder facing the rotation for other types, and
 * AddLabels3D places a type label beside it. The restoration adds no wind area, weight or load
 * height, and its rotation is added to its parent's angle.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace LanlaNex
{
	public class PPLRestoration : PPLElement
	{
		public static string        SchemaKey                           = "PoleRestoration";
		public int                  cImageIndex                         = 36;

		public PPLRestoration(PPLSchema pSchema) : base(pSchema)
		{
			// A restoration may hold notes and linked URIs as children.
			LegalChildren_Add(typeof(PPLNotes));
			LegalChildren_Add(typeof(PPLLinkedURI));
		}

		/// <summary>
		/// A filtered-out restoration draws nothing, and its children are skipped too.
		/// </summary>
		public override void AddMesh3D(Model3DGroup pGroup, double pPoleTiltDirection, double pPoleTiltAmountInRadians, double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth)
		{
			if (this.FilterShow == false)
			{
				return;
			}

			double lX = this.GetRealWorldCoordinateA();
			double lY = this.LengthInInches;

			SolidColorBrush lCurrentColor = System.Windows.Media.Brushes.Coral;

			PPLMeshHelper lMeshHelper = new PPLMeshHelper(pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);
			DiffuseMaterial lMaterial = new DiffuseMaterial(lCurrentColor);
			// The radius falls back to 12 when there is no pole. Otherwise it is 1.25 times the
			// pole radius at height 0, so the shell sits just outside the pole surface.
			double lRadius = 12;
			PPLPole lPole = this.GetPole();

			if (lPole != null)
			{
				lRadius = lPole.RadiusAtHeight(0) * 1.25;
			}

			// CoordinateZ is the top of the restoration, so the centre point is placed one length
			// below it. With the defaults 160 and 120, the centre is at 40.
			Point3D lCenter = new Point3D(0, this.GetRealWorldHeightFromButt() - lY, 0);
			MeshGeometry3D lGeometry;

			// The case-insensitive "WRAP" test picks a full cylinder for every type containing
			// that text, such as "FiberWrap" and "Wrap". Other types get a half cylinder of π
			// radians starting at the angle minus π/2, centred on the restoration's angle.
			if (this.TypeString.ToUpper().Contains("WRAP"))
			{
				lGeometry = lMeshHelper.Cylinder(11, lRadius, lRadius, lY, lCenter.X, lCenter.Y, lCenter.Z);
			}
			else
			{
				lGeometry = lMeshHelper.PartialCylinder(7, lRadius, lRadius, lY, lCenter.X, lCenter.Y, lCenter.Z, lX - Math.PI / 2, Math.PI);
			}

			GeometryModel3D lGeometryModel;

			// A highlighted restoration is drawn with the shared highlight material, but its own
			// material is still recorded in DisplayedMaterials.
			if (this.Highlighted == true)
			{
				lGeometryModel = new GeometryModel3D(lGeometry, PPLElement.GetHighlightMaterial());
			}
			else
			{
				lGeometryModel = new GeometryModel3D(lGeometry, lMaterial);
			}

			this.DisplayedGeometries.Add(lGeometryModel);
			this.DisplayedMaterials.Add(lMaterial);
			pGroup.Children.Add(lGeometryModel);

			foreach (PPLElement lElement in this.Children)
			{
				lElement.AddMesh3D(pGroup, pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);
			}
		}

		public override void AddLabels3D(Model3DGroup pGroup, double pPoleTiltDirection, double pPoleTiltAmountInRadians, double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth)
		{
			if (this.FilterShow == false)
			{
				return;
			}

			PPLMeshHelper lMeshHelper = new PPLMeshHelper(pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);
			var lAngle = this.GetRealWorldCoordinateA();
			Point3D lCenter = new Point3D(0, this.GetRealWorldHeightFromButt(), 0);
			System.Windows.Media.Brush lColor = System.Windows.Media.Brushes.Black;
			double lRadius = 30;
			// The label sits 30 out from the pole axis in the direction of the angle, at the
			// restoration's top height. At angle 0 the offset is (0, 0, -30) and the text runs
			// along (1, 0, 0), tangent to the pole.
			double lY = Math.Sin(lAngle);
			double lX = Math.Cos(lAngle);

			lCenter.Offset(lRadius * lY, 0, -lRadius * lX);

			pGroup.Children.Add(lMeshHelper.TextLabel(this.TypeString, lColor, true, 8, lCenter, new Vector3D(lX, 0, -lY), new Vector3D(0, 1, 0), 0));

			foreach (PPLElement lElement in this.Children)
			{
				lElement.AddLabels3D(pGroup, pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);
			}
		}

		public override DialogResult CreateNewElementFromScratchOrSubstitute(PPLMain pParentWindow, bool pCreate)
		{
			using (PPLNewElementForm lEditingForm = new PPLNewElementForm(pParentWindow, this, pCreate))
			{
				pParentWindow.SetToolFormPosition(lEditingForm, false);
				// The dialog works on this element through Tag. OK is returned only when the
				// dialog closes with OK and Tag still holds a restoration.
				lEditingForm.Tag = this;

				if (lEditingForm.ShowDialog() == DialogResult.OK)
				{
					if (lEditingForm.Tag is PPLRestoration)
					{
						return DialogResult.OK;
					}
				}

				return DialogResult.Cancel;
			}
		}

		public override string GetSchemaKey()
		{
			return PPLRestoration.SchemaKey;
		}

		public override bool ConstrainCoordinates(string pPrimaryAttribute)
		{
			return false;
		}

		public override double ProjectedWindArea(LoadAnalysisConstants pLAC, bool pIncludeChildren)
		{
			return 0;
		}

		/// <summary>
		/// Returns CoordinateZ directly; the schema stores it as inches from the butt.
		/// </summary>
		public override double GetRealWorldHeightFromButt()
		{
			return this.CoordinateZ;
		}

		public override double ElementWeightInLbs(LoadAnalysisConstants pLAC, bool pIncludeChildren)
		{
			return 0;
		}

		public override double VerticalLoadHeightInInches(LoadAnalysisConstants pLAC, bool pIncludeChildren)
		{
			return 0;
		}

		public override double WindHeightInInches(LoadAnalysisConstants pLAC, bool pIncludeChildren)
		{
			return 0;
		}

		/// <summary>
		/// Registers the restoration's attribute definitions under SchemaKey. Length and top height
		/// are stored in inches and displayed in feet or meters, so the default length "120.00"
		/// shows as 10 ft. Rotation is stored in radians and shown in degrees.
		/// </summary>
		public static void BuildSchema(PPLGridModel pModel)
		{
			// Create the "restoration schema" object
			PPLGridModel.Object rtn_obj								= new PPLGridModel.Object();
			rtn_obj.cObjectName										= PPLRestoration.SchemaKey;
			rtn_obj.cLabelColor										= System.Drawing.Color.Brown;

			// Define attributes of the object
			PPLGridModel.Attribute lTypeAttribute					= rtn_obj.AddAttrDef("Type", "Type of restoration",
				PPLGridModel.Attribute.ATTR_TYPE.ENUMERATED, 10);
			
			// The first argument of each enum value is the stored type text that AddMesh3D tests
			// for "WRAP"; the second is its displayed label.
			lTypeAttribute.AddEnumValue("C", "Galrovik C Truss");
			lTypeAttribute.AddEnumValue("C2", "Galrovik C2 Truss");
			lTypeAttribute.AddEnumValue("ET", "Galrovik ET Truss");
			lTypeAttribute.AddEnumValue("FiberWrap", "Galrovik FiberWrap");
			lTypeAttribute.AddEnumValue("FiberWrap II", "Galrovik FiberWrap II");
			lTypeAttribute.AddEnumValue("Truss", "Other Truss");
			lTypeAttribute.AddEnumValue("Wrap", "Other Pole Wrap");
			lTypeAttribute.cDefaultValue							= "C2";

			rtn_obj.AddAttrDef("Description", "Description of the restoration",
				PPLGridModel.Attribute.ATTR_TYPE.STRING, 10).cDefaultValue = "Galrovik";

			PPLGridModel.Attribute ownerAttribute					= rtn_obj.AddAttrDef("Owner", "Owner",
				PPLGridModel.Attribute.ATTR_TYPE.STRING, 10);
			ownerAttribute.cExtensibleEnumSet						= "Owners";
			ownerAttribute.cDefaultValue							= "<Undefined>";

			PPLGridModel.Attribute lLengthAttribute					= rtn_obj.AddAttrDef("LengthInInches", "The length in iches",
				PPLGridModel.Attribute.ATTR_TYPE.TRACKERZ, 10);
			lLengthAttribute.cDisplayUnits							= PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_FEET_or_METERS;
			lLengthAttribute.DisplayedName							= "Length (ft)";
			lLengthAttribute.cTrackingRate							= 0.25;
			lLengthAttribute.cFormat								= "0.00";
			lLengthAttribute.cDefaultValue							= "120.00";
			lLengthAttribute.cPhotoMeasureTaskType					= PPLGridModel.Attribute.PHOTO_MEASURE_TASK_TYPE.ARBITRARY_LENGTH;

			PPLGridModel.Attribute moment_capacities				= rtn_obj.AddAttrDef("MomentCapacityTable", "The moment capacity table",
				PPLGridModel.Attribute.ATTR_TYPE.MOMENT_TABLE, 10);
			moment_capacities.cDisplayUnits							= PPLGridModel.Attribute.DISPLAY_UNITS.store_as_FTLBS_display_as_FTLBS_or_NEWTONMETERS;
			moment_capacities.cDefaultValue							= "Moment;0,10000;";
			moment_capacities.DisplayedName							= "Moment Added (ft-lb)";

			PPLGridModel.Attribute lZAttribute						= rtn_obj.AddAttrDef("CoordinateZ", "Distance from the butt of the pole to the top of the truss or wrap",
				PPLGridModel.Attribute.ATTR_TYPE.TRACKERZ, 10);
			lZAttribute.cPhotoMeasureTaskType						= PPLGridModel.Attribute.PHOTO_MEASURE_TASK_TYPE.HEIGHT_ABOVE_GROUND;
			lZAttribute.cDisplayUnits								= PPLGridModel.Attribute.DISPLAY_UNITS.store_as_HEIGHT_from_BUTT_in_INCHES_display_as_HEIGHT_from_GL_in_FEET_or_METERS;
			lZAttribute.DisplayedName								= "Top Of Restoration (ft)";
			lZAttribute.cTrackingRate								= 0.25;
			lZAttribute.cDefaultValue								= "160.0";
			lZAttribute.cFormat										= "0.00";

			PPLGridModel.Attribute lAAttribute						= rtn_obj.AddAttrDef("CoordinateA", "The rotation angle around the center of the pole",
				PPLGridModel.Attribute.ATTR_TYPE.TRACKERA, 10);
			lAAttribute.cDefaultValue								= "0";
			lAAttribute.cDisplayUnits								= PPLGridModel.Attribute.DISPLAY_UNITS.store_as_RADIANS_display_as_DEGREES;
			lAAttribute.DisplayedName								= "Rotation (°)";
			lAAttribute.cFormat										= "0";
			lAAttribute.cPhotoMeasureTaskType						= PPLGridModel.Attribute.PHOTO_MEASURE_TASK_TYPE.ANGLE;
			lAAttribute.cPhotoMeasureUnits							= PPLGridModel.Attribute.PHOTO_MEASURE_UNITS.UNITS_DEGREES;
			lAAttribute.cTrackingRate								= 1;

			pModel.cObjects.Add(PPLRestoration.SchemaKey, rtn_obj);
		}

		public override string SynthDisplayedName(DISPLAY_NAME_MODE pMode)
		{
			// A non-blank description is trimmed and followed by a space. Description " Brace "
			// with type "C2" gives "Restoration:Brace C2", and a blank description gives
			// "Restoration:C2".
			string rtn_name											= "Restoration:";

			if (this.DescriptionString.Trim() != "")
			{
				rtn_name											+= this.DescriptionString.Trim() + " ";
			}

			rtn_name												+= this.TypeString.ToString();

			return rtn_name;
		}

		public override int ImageIndex(PPLMain pPPLMain, DISPLAY_NAME_MODE pMode)
		{
			return 36;
		}

		public override double GetRealWorldCoordinateA()
		{
			// The rotation is relative to the parent, so CoordinateA π/2 under a parent at 0.5
			// gives π/2 + 0.5. A parent is required.
			return this.CoordinateA + this.Parent.GetRealWorldCoordinateA();
		}

		/// <summary>
		/// Copies the key details elsewere.
		/// </summary>
		/// <param name="pElementInfo"></param>
		/// <returns>Return true if the information was copied, false otherwise.</returns>
		public override bool FillElementInfo(ReportItems.ElementInfo pElementInfo, PoleLoadInfo pPoleLoadInfo)
		{
			// Only Description and Type are copied to the report item. Null arguments return early
			// without touching it.
			if (pElementInfo == null || pPoleLoadInfo == null)
			{
				return false;
			}

			pElementInfo.Description = this.DescriptionString;
			pElementInfo.Type = this.GetSchemaKey();

			return false;
		}
	}
}
