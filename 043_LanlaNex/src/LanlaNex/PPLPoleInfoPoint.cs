global using OBRAVOPoleInfoPoint = LanlaNex.PPLPoleInfoPoint;

using System;
using System.Windows.Forms;
using System.Windows.Media.Media3D;
using static LanlaNex.ReportItems;

namespace LanlaNex
{
    /// <summary>
    /// A marked point on a pole (CoordinateZ from the butt, CoordinateA around it) that carries a
    /// description, notes and links; it adds no load.
    /// </summary>
    public class PPLPoleInfoPoint : PPLElement
    {
        /// <summary>
        /// BuildSchema registers the object under this key and GetSchemaKey returns it, so both
        /// always use the same string.
        /// </summary>
        public static string SchemaKey = "PoleInfoPoint";

        public PPLPoleInfoPoint(PPLSchema pSchema)
            : base(pSchema)
        {
            // Only notes and linked URIs may be placed under an info point.
            LegalChildren_Add(typeof(PPLNotes));
            LegalChildren_Add(typeof(PPLLinkedURI));
        }

        public override string GetSchemaKey()
        {
            return SchemaKey;
        }

        public static void BuildSchema(PPLGridModel pModel)
        {
            PPLGridModel.Object lObj = new PPLGridModel.Object();
            lObj.cObjectName = SchemaKey;
            lObj.cLabelColor = System.Drawing.Color.LightGreen;

            PPLGridModel.Attribute lAttr = lObj.AddAttrDef("Description", "Description of the point", PPLGridModel.Attribute.ATTR_TYPE.STRING, 10);
            lAttr.cDefaultValue = "Info Point";

            lAttr = lObj.AddAttrDef("Owner", "Owner", PPLGridModel.Attribute.ATTR_TYPE.STRING, 10);
            lAttr.cExtensibleEnumSet = "Owners";
            lAttr.cDefaultValue = "<Undefined>";

            lAttr = lObj.AddAttrDef("CoordinateZ", "Distance from the butt of the pole to the point", PPLGridModel.Attribute.ATTR_TYPE.TRACKERZ, 10);
            lAttr.cPhotoMeasureTaskType = PPLGridModel.Attribute.PHOTO_MEASURE_TASK_TYPE.HEIGHT_ABOVE_GROUND;
            lAttr.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_HEIGHT_from_BUTT_in_INCHES_display_as_HEIGHT_from_GL_in_FEET_or_METERS;
            lAttr.DisplayedName = "Height (ft)";
            lAttr.cTrackingRate = 0.25;
            // Stored in inches from the butt: the default 240 is 20 ft from the butt. It is shown
            // from the groundline, so the setting depth is taken off for display.
            lAttr.cDefaultValue = "240.0";
            lAttr.cFormat = "0.00";

            lAttr = lObj.AddAttrDef("CoordinateA", "The rotation angle around the center of the pole", PPLGridModel.Attribute.ATTR_TYPE.TRACKERA, 10);
            // Stored in radians, so AddLabels3D passes the value straight to Sin and Cos.
            lAttr.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_RADIANS_display_as_DEGREES;
            lAttr.DisplayedName = "Rotation (°)";
            lAttr.cPhotoMeasureTaskType = PPLGridModel.Attribute.PHOTO_MEASURE_TASK_TYPE.ANGLE;
            lAttr.cPhotoMeasureUnits = PPLGridModel.Attribute.PHOTO_MEASURE_UNITS.UNITS_DEGREES;
            lAttr.cTrackingRate = 1.0;
            lAttr.cDefaultValue = "0";
            lAttr.cFormat = "0";

            pModel.cObjects.Add(SchemaKey, lObj);
        }

        public override DialogResult CreateNewElementFromScratchOrSubstitute(PPLMain pParentWindow, bool pCreate)
        {
            using (PPLNewElementForm lForm = new PPLNewElementForm(pParentWindow, this, pCreate))
            {
                pParentWindow.SetToolFormPosition(lForm, false);
                lForm.Tag = this;
                // The form may replace Tag. Only an info point left there counts as OK; any other
                // outcome returns Cancel.
                if (lForm.ShowDialog() == DialogResult.OK && lForm.Tag is PPLPoleInfoPoint)
                    return DialogResult.OK;
                return DialogResult.Cancel;
            }
        }

        public override string SynthDisplayedName(DISPLAY_NAME_MODE pMode)
        {
            // Height is from the groundline, rounded to 0.1 ft or m. For example, 186 in above GL
            // shows as "Info Point 15.5" plus the unit label.
            return DescriptionString + " " + Math.Round(ReportingUnitsConversion.InchesAsFeetOrMeters(GetRealWorldHeightFromGL()), 1).ToString() + LabelFtOrM;
        }

        /// <summary>
        /// The name is shown 35 in out from the pole axis in the point's direction.
        /// </summary>
        public override void AddLabels3D(Model3DGroup pGroup, double pPoleTiltDirection, double pPoleTiltAmountInRadians, double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth)
        {
            // A filtered point draws no label of its own and skips the base labels too.
            if (!FilterShow)
                return;
            PPLMeshHelper lMeshHelper = new PPLMeshHelper(pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);
            double lSin = Math.Sin(GetRealWorldCoordinateA());
            double lCos = Math.Cos(GetRealWorldCoordinateA());
            // The label sits at 35 in out from the pole axis. At angle 0 it is at (0, h, -35); at
            // 90° it is at (35, h, 0).
            Point3D lLabelPoint = new Point3D(35 * lSin, GetRealWorldHeightFromButt(), -35 * lCos);
            pGroup.Children.Add(lMeshHelper.TextLabel(SynthDisplayedName(DISPLAY_NAME_MODE.INVENTORY), System.Windows.Media.Brushes.LightGreen, true, 8,
                lLabelPoint, new Vector3D(lCos, 0, -lSin), new Vector3D(0, 1, 0), 0.0));
            // The base labels are added after this point's own label.
            base.AddLabels3D(pGroup, pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);
        }
    }
}
