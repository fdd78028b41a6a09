global using OBRAVOWoodPoleDamageOrDecay = LanlaNex.PPLWoodPoleDamageOrDecay;

using System;
using static LanlaNex.ReportItems;

namespace LanlaNex
{
    /// <summary>
    /// A damage or decay found on a wood pole. It is placed, drawn and stored like a capacity
    /// adjustment (a marker at CoordinateZ and CoordinateA over HeightInInches), but instead of
    /// fixed capacities it removes wood from the pole's section where it applies
    /// (PPLPole.BuildPoleSection).
    /// </summary>
    public class PPLWoodPoleDamageOrDecay : PPLCapacityAdjustment
    {
        /// <summary>
        /// This hides the base key. GetSchemaKey must also be overridden so that an instance
        /// reports this key and not the capacity adjustment's.
        /// </summary>
        public static new string SchemaKey = "WoodPoleDamageOrDecay";

        public PPLWoodPoleDamageOrDecay(PPLSchema pSchema) : base(pSchema)
        {
        }

        public override string GetSchemaKey()
        {
            return SchemaKey;
        }

        /// <summary>
        /// The wood this damage removes from a section of the pole with diameter pDiameter.
        /// </summary>
        public DamageDecayHelper.PoleSectionEvaluation.Element GetPoleSectionElement(double pDiameter)
        {
            DamageDecayHelper.PoleSectionEvaluation.Damage lDamage = new DamageDecayHelper.PoleSectionEvaluation.Damage();
            lDamage.cType = GetValueString("Type");
            // The section radius is half the given diameter: a 12 in diameter gives 6 in.
            lDamage.cRadius = pDiameter / 2;
            // CoordinateA is stored in radians and passes through unchanged.
            lDamage.cAngle = CoordinateA;
            lDamage.cWidth = WidthInInches;
            lDamage.cDepth = DepthInInches;
            // Every size is read whatever the Type; the evaluation decides which ones apply to
            // that kind of damage.
            lDamage.cShell = GetValueDouble("ShellThicknessInInches");
            lDamage.cEntryWidth = GetValueDouble("EntryWidthInInches");
            // The reduced circumference becomes a radius, C / 2π. For example, 37.7 in gives about
            // 6.0 in; the default 0 gives a radius of 0.
            lDamage.cReducedRadius = GetValueDouble("ReducedCircumference") / (2 * Math.PI);
            return lDamage;
        }

        /// <summary>
        /// This hides the base BuildSchema and registers only this key with its own attributes. The
        /// base one is not called from here.
        /// </summary>
        public static new void BuildSchema(PPLGridModel pModel)
        {
            PPLGridModel.Object lObject = new PPLGridModel.Object();
            lObject.cObjectName = SchemaKey;
            lObject.cLabelColor = System.Drawing.Color.Brown;

            PPLGridModel.Attribute lAttr = lObject.AddAttrDef("Description", "Brief description of the damage", PPLGridModel.Attribute.ATTR_TYPE.STRING, 10);
            lAttr.cDefaultValue = "";

            lAttr = lObject.AddAttrDef("Owner", "Owner", PPLGridModel.Attribute.ATTR_TYPE.STRING, 10);
            lAttr.cExtensibleEnumSet = "Owners";
            lAttr.cDefaultValue = "<Undefined>";

            // The names are the ones PPLWoodPoleDamageOrDecayHelper (042) converts.
            lAttr = lObject.AddAttrDef("Type", "Kind of damage or decay", PPLGridModel.Attribute.ATTR_TYPE.ENUMERATED, 10);
            // These strings are the stored Type values; the default below must be one of them.
            foreach (string lType in new string[] { "Vehicle Scrape", "Saw Cut", "Mower Cut", "Exposed Pocket", "Enclosed Pocket", "Void", "Heart Rot", "Shell Reduction", "Woodpecker Hole", "Woodpecker Nest" })
                lAttr.AddEnumValue(lType);
            lAttr.cDefaultValue = "Vehicle Scrape";

            lAttr = lObject.AddAttrDef("HeightInInches", "Vertical extent of the damage", PPLGridModel.Attribute.ATTR_TYPE.TRACKERZ, 10);
            lAttr.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;
            lAttr.DisplayedName = "Height (in)";
            lAttr.cTrackingRate = 0.25;
            // Keeps the height of the damage at 1/8 in or more.
            lAttr.cTrackerRangeMin = 0.125;
            lAttr.cFormat = "0.00";
            lAttr.cDefaultValue = "6.00";
            lAttr.cUnsigned = true;
            lAttr.cPhotoMeasureTaskType = PPLGridModel.Attribute.PHOTO_MEASURE_TASK_TYPE.ARBITRARY_LENGTH;

            // Each row holds the attribute name, description, displayed name and default, in that
            // order; the loop reads them by index.
            foreach (string[] lSize in new string[][] {
                new string[] { "WidthInInches", "Width across the damage", "Width (in)", "2.00" },
                new string[] { "DepthInInches", "Depth of the damage in from the surface", "Depth (in)", "1.00" },
                new string[] { "ShellThicknessInInches", "Sound wood left outside a pocket, void, nest or heart rot", "Shell Thickness (in)", "1.00" },
                new string[] { "EntryWidthInInches", "Width of the opening of a pocket or woodpecker hole", "Entry Width (in)", "1.00" },
                new string[] { "ReducedCircumference", "Circumference left after a shell reduction", "Reduced Circumference (in)", "0.00" } })
            {
                lAttr = lObject.AddAttrDef(lSize[0], lSize[1], PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
                lAttr.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;
                lAttr.DisplayedName = lSize[2];
                lAttr.cFormat = "0.00";
                lAttr.cDefaultValue = lSize[3];
                lAttr.cUnsigned = true;
                lAttr.cPhotoMeasureTaskType = PPLGridModel.Attribute.PHOTO_MEASURE_TASK_TYPE.ARBITRARY_LENGTH;
            }

            lAttr = lObject.AddAttrDef("CoordinateZ", "Distance from the butt of the pole to center of damage or decay", PPLGridModel.Attribute.ATTR_TYPE.TRACKERZ, 10);
            lAttr.cPhotoMeasureTaskType = PPLGridModel.Attribute.PHOTO_MEASURE_TASK_TYPE.HEIGHT_ABOVE_GROUND;
            lAttr.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_HEIGHT_from_BUTT_in_INCHES_display_as_HEIGHT_from_GL_in_FEET_or_METERS;
            lAttr.DisplayedName = "Location (ft)";
            lAttr.cTrackingRate = 0.25;
            // 120 in from the butt is 10 ft. It is shown from the groundline, so the setting depth
            // is taken off for display.
            lAttr.cDefaultValue = "120.0";
            lAttr.cFormat = "0.00";

            lAttr = lObject.AddAttrDef("CoordinateA", "The rotation angle around the center of the pole", PPLGridModel.Attribute.ATTR_TYPE.TRACKERA, 10);
            lAttr.cDefaultValue = "0";
            lAttr.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_RADIANS_display_as_DEGREES;
            lAttr.DisplayedName = "Rotation (°)";
            lAttr.cFormat = "0";
            lAttr.cPhotoMeasureTaskType = PPLGridModel.Attribute.PHOTO_MEASURE_TASK_TYPE.ANGLE;
            lAttr.cPhotoMeasureUnits = PPLGridModel.Attribute.PHOTO_MEASURE_UNITS.UNITS_DEGREES;
            lAttr.cTrackingRate = 1.0;

            pModel.cObjects.Add(SchemaKey, lObject);
        }

        public override string SynthDisplayedName(DISPLAY_NAME_MODE pMode)
        {
            string lReturn = GetValueString("Type");
            string lDescriptionString = GetValueString("Description").Trim();
            // A blank or all-space description is left out, so no double space appears. For
            // example, "Saw Cut 12.5" plus the unit label.
            if (lDescriptionString != string.Empty)
                lReturn += " " + lDescriptionString;
            lReturn += " " + Math.Round(ReportingUnitsConversion.InchesAsFeetOrMeters(GetRealWorldHeightFromGL()), 1).ToString() + LabelFtOrM;
            return lReturn;
        }
    }
}
