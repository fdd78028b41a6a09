/*
 * Models a tap attached partway along a span. It has no area or weight of its own and adds only
 * its children's, and it places itself using the parent span's geometry. BuildSchema defines the
 * description, owner, angle and offset attributes. OffsetInches is the distance along the span:
 * ConstrainCoordinates keeps it within the span, GetTapPointInRealWorldCoordinates turns it into a
 * point, and AddMesh3D uses it to draw a small cylinder. Most of the placement logic takes effect
 * only when the parent is a PPLSpan.
 */
using System;
using System.Windows.Forms;
using System.Windows.Media.Media3D;

namespace LanlaNex
{
    public class PPLTap : PPLElement
    {
        /// <summary>
        /// Key under which BuildSchema registers the tap's attributes and which GetSchemaKey
        /// returns.
        /// </summary>
        public static string SchemaKey = "Tap";

		/// <summary>
		/// The tap contributes no area itself; the result is the sum of its children's areas, or 0
		/// when pIncludeChildren is false.
		/// </summary>
		public override double ProjectedWindArea(LoadAnalysisConstants pLAC, bool pIncludeChildren)
		{
			double zArea = 0;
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
		/// As with area, the weight is only the children's total, or 0 when pIncludeChildren is
		/// false.
		/// </summary>
		public override double ElementWeightInLbs(LoadAnalysisConstants pLAC, bool pIncludeChildren)
		{
			double zWeightInLbs = 0;
			if (pIncludeChildren)
			{
				foreach (PPLElement e in Children)
				{
					zWeightInLbs += e.ElementWeightInLbs(pLAC, pIncludeChildren);
				}
			}
			return zWeightInLbs;
		}

		public override DialogResult CreateNewElementFromScratchOrSubstitute(PPLMain pParentWindow, bool pCreate)
		{
			// Shows the new-element form modally with Tag set to this tap; the using block
			// disposes the form.
			using (PPLNewElementForm zPEtool = new PPLNewElementForm(pParentWindow, this, pCreate))
			{
				pParentWindow.SetToolFormPosition(zPEtool, false);
				zPEtool.Tag = this;
				DialogResult zResult = zPEtool.ShowDialog();
				// Returns OK only when the dialog returns OK and its Tag is still a PPLTap;
				// anything else is reported as Cancel.
				if (zResult == DialogResult.OK && zPEtool.Tag is PPLTap)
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
		/// Besides notes and linked URIs, spans and span bundles can hang from a tap.
		/// </summary>
		public PPLTap(PPLSchema pSchema)
			: base(pSchema)
		{
			LegalChildren_Add(typeof(PPLSpan));
			LegalChildren_Add(typeof(PPLSpanBundle));
			LegalChildren_Add(typeof(PPLNotes));
			LegalChildren_Add(typeof(PPLLinkedURI));
		}

        public override String GetSchemaKey()
        {
            return PPLTap.SchemaKey;
        }

		/// <summary>
		/// Builds the tap's attribute definitions and adds them to pModel under SchemaKey.
		/// </summary>
		public static void BuildSchema(PPLGridModel pModel)
		{
			PPLGridModel.Object zTap = new PPLGridModel.Object();
			zTap.cObjectName =  PPLTap.SchemaKey;
			zTap.cLabelColor = System.Drawing.Color.Thistle;

			PPLGridModel.Attribute zAttrToAdd = null;

			zAttrToAdd = zTap.AddAttrDef("Description", "Description of the tap", PPLGridModel.Attribute.ATTR_TYPE.STRING, 10);
			zAttrToAdd.DisplayedName = "Description";
			zAttrToAdd.cDefaultValue = "Flying Tap";

			zAttrToAdd = zTap.AddAttrDef("Owner", "Owner", PPLGridModel.Attribute.ATTR_TYPE.STRING, 10);
			zAttrToAdd.cExtensibleEnumSet = "Owners";
			zAttrToAdd.cDefaultValue = "<Undefined>";

			zAttrToAdd = zTap.AddAttrDef("CoordinateA", "Angle", PPLGridModel.Attribute.ATTR_TYPE.TRACKERA, 10);
			zAttrToAdd.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_RADIANS_display_as_DEGREES;
			zAttrToAdd.DisplayedName = "Base Angle (°)";
			zAttrToAdd.cTrackingRate = 1;
			zAttrToAdd.cTrackerRangeMin = -180;
			zAttrToAdd.cTrackerRangeMax = 180;
			zAttrToAdd.cDefaultValue = "0.0";
			zAttrToAdd.cFormat = "0";

			zAttrToAdd = zTap.AddAttrDef("OffsetInches", "Offset from start of pole", PPLGridModel.Attribute.ATTR_TYPE.TRACKERX, 10);
			zAttrToAdd.DisplayedName = "Offset (ft)";
			zAttrToAdd.cPhotoMeasureTaskType = PPLGridModel.Attribute.PHOTO_MEASURE_TASK_TYPE.ARBITRARY_LENGTH;
			zAttrToAdd.cPhotoMeasureUnits = PPLGridModel.Attribute.PHOTO_MEASURE_UNITS.UNITS_INCHES;
			zAttrToAdd.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_FEET_or_METERS;
			// The default of 60 in is displayed as 5 ft.
			zAttrToAdd.cDefaultValue = "60";
			zAttrToAdd.cFormat = "0.0";
			zAttrToAdd.cUnsigned = true;
			zAttrToAdd.cTrackerRangeMin = 0;
			zAttrToAdd.cTrackerRangeMax = 200;
			zAttrToAdd.cTrackingRate = 0.25;
			zAttrToAdd.IncludeWhenSubstituting = false;

			pModel.cObjects.Add(PPLTap.SchemaKey, zTap);
		}

		/// <summary>
		/// Acts only when the offset was the edited attribute and the parent is a span. A negative
		/// offset becomes 0, and an offset past the span length becomes length − 0.1; for example,
		/// a 1200 in span with an offset of 1300 gives 1199.9. Exceptions are swallowed and
		/// reported as no change.
		/// </summary>
		public override bool ConstrainCoordinates(string pPrimaryAttribute)
		{
			try
			{
				bool zModified = false;
				if (pPrimaryAttribute == "OffsetInches" && Parent is PPLSpan)		// Must be owned by an span.
				{
					double zLength = (Parent as PPLSpan).GetValueDouble("SpanDistanceInInches");

					double zCoordinateZ = GetValueDouble("OffsetInches");
					if (zCoordinateZ < 0)
					{
						zCoordinateZ = 0;
						SetValue("OffsetInches", zCoordinateZ);
						zModified = true;
					}
					else if (zCoordinateZ > zLength)
					{
						zCoordinateZ = 0;
						SetValue("OffsetInches", zLength - 0.1);
						zModified = true;
					}
				}
				return zModified;
			}
			catch
			{
				return false;
			}
		}

		public override String SynthDisplayedName(DISPLAY_NAME_MODE pMode)
		{
			return DescriptionString;
		}

		public override int ImageIndex(PPLMain pPPLMain, DISPLAY_NAME_MODE pMode)
		{
			return 42;
		}

		/// <summary>
		/// With a pole and a span parent, the height is the tap point's Y minus the pole setting
		/// depth; otherwise 240 is returned.
		/// </summary>
		public override double GetRealWorldHeightFromButt()
		{
            PPLPole zPole = GetPole();
            if (zPole != null && Parent is PPLSpan)
            {
                return GetTapPointInRealWorldCoordinates().Y - zPole.SettingDepth;
            }
            return 240;
		}

		/// <summary>
		/// Returns the point along the span at OffsetInches, raised to at least 0.1 in; without a
		/// span parent it returns the origin.
		/// </summary>
		public Point3D GetTapPointInRealWorldCoordinates()
		{
            if (Parent is PPLSpan)
            {
				return (Parent as PPLSpan).GetOffsetPointAlongSpan(Math.Max(0.1, GetValueDouble("OffsetInches")));
			}
            return new Point3D(0, 0, 0);
		}

		/// <summary>
		/// Draws a light-blue six-sided cylinder at the tap's point on the span, then asks its
		/// children to add their meshes; a hidden tap, or one whose parent is not a span, draws
		/// nothing, and its children are skipped too.
		/// </summary>
		public override void AddMesh3D(Model3DGroup pGroup, double pPoleTiltDirection, double pPoleTiltAmountInRadians, double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth)
		{
			if (!FilterShow)
			{
				return;
			}

            if (!(Parent is PPLSpan))
            {
                return;
            }

            PPLSpan zSpan = Parent as PPLSpan;

			PPLMeshHelper zMeshHelper = new PPLMeshHelper(pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);
			DiffuseMaterial zBlueMaterial = new DiffuseMaterial(System.Windows.Media.Brushes.LightBlue);
			Point3D zAttachmentPoint = zSpan.GetOffsetPointAlongSpan(GetValueDouble("OffsetInches"));
			// The size scales with the conductor: a ConductorDiameter of 0.5 gives 0.5 × 2 + 2 =
			// 3, a height of 6, and a base 3 below the attachment point.
			double zDiameter = zSpan.GetValueDouble("ConductorDiameter") * 2 + 2;
			MeshGeometry3D zBoxMesh = zMeshHelper.Cylinder(6, zDiameter, zDiameter, zDiameter * 2, zAttachmentPoint.X, zAttachmentPoint.Y - zDiameter, zAttachmentPoint.Z);

			GeometryModel3D zGeometryModel = null;

			if (Highlighted)
				zGeometryModel = new GeometryModel3D(zBoxMesh, GetHighlightMaterial());
			else
				zGeometryModel = new GeometryModel3D(zBoxMesh, zBlueMaterial);

			// Geometry and material are recorded for later display handling; the blue material is
			// recorded even when the highlight material was used.
			DisplayedGeometries.Add(zGeometryModel);
			DisplayedMaterials.Add(zBlueMaterial);

			pGroup.Children.Add(zGeometryModel);

            foreach (PPLElement zChild in Children)
            {
                zChild.AddMesh3D(pGroup, pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);
            }
		}

		/// <summary>
		/// A tap has no label of its own; unless it is hidden, it only passes the call on to its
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
        /// Fills only Description and Type and returns false; false is also returned without
        /// changes when either argument is null.
        /// </summary>
        public override bool FillElementInfo(ReportItems.ElementInfo pElementInfo, PoleLoadInfo pPoleLoadInfo)
        {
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
