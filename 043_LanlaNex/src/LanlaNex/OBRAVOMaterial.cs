/*
 * Represents a material as an element in the structure tree and stores its section and strength
 * properties as named attributes, whose types, defaults, units and groups BuildSchema registers
 * under SchemaKey. PopulateMaterial copies those attributes into a PriteNex.Material record and
 * converts density and moment units on the way. PopulateBlendedMaterial does the same for two
 * materials interpolated by a ratio. SetPropertiesSteel goes the other direction: it writes
 * attributes from a MaterialDefinition and derives strength capacities from them. Naming logic
 * keeps names free of dots when storing and unique among the materials of the enclosing segment or
 * lattice section.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Windows;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace LanlaNex
{
    public class PPLMaterial : OBRAVOElement
    {
        /// <summary>
        /// Plain data carrier read only by SetPropertiesSteel, which writes each field into the
        /// attribute of matching meaning. The capacity fields further down are derived from these
        /// values rather than copied.
        /// </summary>
        public class MaterialDefinition
        {
            public double cJxx;
            public double cIyy;
            public double cIzz;
            public double cPoissonsRatio = 0.303;
            public double cThermCoef = 0.0000027;
            public double cDensity = 0.002835992422;
            public double cModulusOfElasticity = 2130000;
            public double cCrossSectionArea = 1;
            public double cShearAreaY = 1;
            public double cShearAreaZ = 1;
            public double cShearModulus = 2;
            public double cDimensionY = 1;
            public double cDimensionZ = 1;

            /// <summary>
            /// These default to NaN, so a definition whose cESMyy and cESMzz are never assigned
            /// produces NaN moment, torque and buckling capacities in SetPropertiesSteel, since NaN
            /// carries through the arithmetic.
            /// </summary>
            public double cPSMzz = Double.NaN;
            public double cPSMyy = Double.NaN;
            public double cESMzz = Double.NaN;
            public double cESMyy = Double.NaN;
        }
        public PriteNex.Material cFEM_Material;
        /// <summary>
        /// Shared key tying this element to its schema object: BuildSchema registers under it,
        /// GetSchemaKey returns it, and FillElementInfo reports it as the element type.
        /// </summary>
        public static string SchemaKey = "Material";

        //-------------------------------------------------------------------------
        public override double ProjectedWindArea(LoadAnalysisConstants pLAC, bool pIncludeChildren)
        {
            // A material has no projected wind area of its own, so the result is the sum over its
            // children when pIncludeChildren is set, and 0 otherwise.
            double lTotalArea = 0.0;
            if (pIncludeChildren)
            {
                foreach (OBRAVOElement lChild in this.Children)
                {
                    lTotalArea += lChild.ProjectedWindArea(pLAC, pIncludeChildren);
                }
            }
            return lTotalArea;
        }
        public override double ElementWeightInLbs(LoadAnalysisConstants pLAC, bool pIncludeChildren)
        {
            double lTotalWeight = 0;
            if (pIncludeChildren)
            {
                foreach (OBRAVOElement lChild in this.Children)
                {
                    lTotalWeight += lChild.ProjectedWindArea(pLAC, pIncludeChildren);
                }
            }
            return lTotalWeight;
        }
        //-------------------------------------------------------------------------
        public override System.Windows.Forms.DialogResult CreateNewElementFromScratchOrSubstitute(OBRAVOMain pParentWindow, bool pCreate)
        {
            // The using block disposes the form on every path, including the early return on OK.
            using (OBRAVONewElementForm lForm = new OBRAVONewElementForm(pParentWindow, this, pCreate))
            {
                pParentWindow.SetToolFormPosition(lForm, false);
                // The Tag is set to this element before the dialog opens, and it must still hold a
                // material after OK before the result counts as accepted.
                lForm.Tag = this;
                if (lForm.ShowDialog() == System.Windows.Forms.DialogResult.OK && lForm.Tag is OBRAVOMaterial)
                {
                    // The name is made unique only after the user confirms, so the rename sees
                    // whatever name the form left on the element.
                    MakeMaterialNameUnique();
                    return System.Windows.Forms.DialogResult.OK;
                }
            }
            return System.Windows.Forms.DialogResult.Cancel;
        }

        //kw: OBRAVOMaterials
        public void PopulateMaterial(PriteNex.Material pMaterial)
        {
        
            // Only a name containing a dot gets the lattice path prepended, giving for example
            // "Top.Legs.Brace". Any other name is prefixed with "->". ConstrainCoordinates
            // replaces dots when storing, so this branch mostly applies to names that have not yet
            // passed through a store.
            if (GetValueString("Name").Contains("."))
            {
                pMaterial.cMaterialName = this.Path + this.SynthDisplayedName(OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY);
            }
            else
            {
                pMaterial.cMaterialName = "->" + this.SynthDisplayedName(OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY);
            }
        
            // Each attribute is read by name, so these names must match the ones registered in
            // BuildSchema exactly.
            pMaterial.cMomentOfInertiaAxial = GetValueDouble("Jxx");
            pMaterial.cMomentOfInertiaY = GetValueDouble("Iyy");
            pMaterial.cMomentOfInertiaZ = GetValueDouble("Izz");

            pMaterial.cCrossSectionArea = GetValueDouble("Area");
            pMaterial.cShearAreaY = GetValueDouble("ShearAreaY");
            pMaterial.cShearAreaZ = GetValueDouble("ShearAreaZ");

            pMaterial.cDensity = GetValueDouble("Density") / 1000; // Divide by 1000 for data file.
            pMaterial.cThermCoef = this.ThermalCoefficient;

            pMaterial.cModulusOfElasticity = GetValueDouble("YoungsModulus");
            pMaterial.cShearModulus = GetValueDouble("ShearModulus");

            pMaterial.cPoissonsRatio = this.PoissonsRatio;

            pMaterial.cCapShearY = GetValueDouble("ShearStrengthY");
            pMaterial.cCapShearZ = GetValueDouble("ShearStrengthZ");
            pMaterial.cCapCompression = GetValueDouble("BucklingStrength");
            pMaterial.cCapTension = GetValueDouble("TensionStrength");

            pMaterial.cCapMomentY = GetValueDouble("MomentCapacityY") * 12; // Stored as ft-lbs, analysis uses in-lbs.
            pMaterial.cCapMomentZ = GetValueDouble("MomentCapacityZ") * 12;
            pMaterial.cCapMomentX = GetValueDouble("MomentCapacityX") * 12;
        }
        //-----------------------------------------
        //kw: OBRAVOMaterials
        public class MergeValues
        {
            /// <summary>
            /// Holds two materials and a weight for linear interpolation between them. A ratio of 0
            /// yields the first material's values and a ratio of 1 yields the second's.
            /// </summary>
            private OBRAVOMaterial cMat1;
            private OBRAVOMaterial cMat2;
            private double cRatio;
            public MergeValues(OBRAVOMaterial pMat1, OBRAVOMaterial pMat2, double pRatio)
            {
                // The assert only checks the range. A ratio outside [0, 1] still goes on to
                // extrapolate in GetValue.
                OBRAVOMain.DebugAssert(pRatio >= 0 && pRatio <= 1, "Assert Fails");
                cMat1 = pMat1;
                cMat2 = pMat2;
                cRatio = pRatio;
            }
            public double GetValue(string pAttrName)
            {
                double lValue1 = cMat1.GetValueDouble(pAttrName);
                double lValue2 = cMat2.GetValueDouble(pAttrName);
                // Example: with a ratio of 0.25 and values 100 for material 1 and 200 for material
                // 2, the result is 200*0.25 + 100*0.75 = 125.
                return lValue2 * cRatio + lValue1  * (1.0-cRatio);
            }
        }
        //-----------------------------------------
        public static void PopulateBlendedMaterial(OBRAVOMaterial pMat1, OBRAVOMaterial pMat2, double pRatio, PriteNex.Material pMaterial)
        {
            // Every property below goes through the same interpolation, so the unit conversions
            // are applied to the blended value, for example the blended moment capacity times 12.
            MergeValues lMV = new MergeValues(pMat1, pMat2, pRatio);  

            // The blended record is named by joining both display names, for example "A merged B",
            // without the lattice path that PopulateMaterial may add.
            pMaterial.cMaterialName = pMat1.SynthDisplayedName(OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY) + " merged " + pMat2.SynthDisplayedName(OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY);

            pMaterial.cMomentOfInertiaAxial = lMV.GetValue("Jxx");
            pMaterial.cMomentOfInertiaY = lMV.GetValue("Iyy");
            pMaterial.cMomentOfInertiaZ = lMV.GetValue("Izz");

            pMaterial.cCrossSectionArea = lMV.GetValue("Area");
            pMaterial.cShearAreaY = lMV.GetValue("ShearAreaY");
            pMaterial.cShearAreaZ = lMV.GetValue("ShearAreaZ");

            pMaterial.cDensity = lMV.GetValue("Density") / 1000; // Divide by 1000 for data file.
            // Unlike PopulateMaterial, thermal coefficient and Poisson's ratio are read here
            // directly from their attributes so that they can be interpolated.
            pMaterial.cThermCoef = lMV.GetValue("ThermalCoefficient");

            pMaterial.cModulusOfElasticity = lMV.GetValue("YoungsModulus");
            pMaterial.cShearModulus = lMV.GetValue("ShearModulus");

            pMaterial.cPoissonsRatio = lMV.GetValue("PoissonsRatio");

            pMaterial.cCapShearY = lMV.GetValue("ShearStrengthY");
            pMaterial.cCapShearZ = lMV.GetValue("ShearStrengthZ");
            pMaterial.cCapCompression = lMV.GetValue("BucklingStrength");
            pMaterial.cCapTension = lMV.GetValue("TensionStrength");

            pMaterial.cCapMomentY = lMV.GetValue("MomentCapacityY") * 12; // Stored as ft-lbs, analysis uses in-lbs.
            pMaterial.cCapMomentZ = lMV.GetValue("MomentCapacityZ") * 12;
            pMaterial.cCapMomentX = lMV.GetValue("MomentCapacityX") * 12;
        }


        //-----------------------------------------
        public override void PostCreateFromOriginal(OBRAVOMain pParentWindow)
        {
            // A copy starts with its original's name, so the name is made unique right after
            // creation from the original.
            MakeMaterialNameUnique();
        }
        //-----------------------------------------
        public string Name
        {
            // Thin wrapper over the "Name" attribute. MakeMaterialNameUnique assigns through the
            // setter, and IsNameUnique compares through the getter.
            get { return GetValueString("Name"); }
            set { SetValue("Name", value); }
        }
        //-----------------------------------------
        private const string cDefaultMaterialName = "<tbd>"; //Hope no one names a material this. :)
        public PPLMaterial(OBRAVOSchema pSchema)
            : base(pSchema)
        {
            // Notes and linked URIs are the only child types registered here.
            this.LegalChildren_Add(typeof(OBRAVONotes));
            this.LegalChildren_Add(typeof(OBRAVOLinkedURI));
        }
        //-----------------------------------------
        public static void BuildSchema(OBRAVOGridModel pModel)
        {
            // Builds a single schema object and adds it to pModel at the end. Attributes are
            // defined in order, and cGroup is changed between runs of definitions to group them
            // for display.
            OBRAVOGridModel.Object lObject = new OBRAVOGridModel.Object();
            lObject.cObjectName = SchemaKey;
            lObject.cLabelColor = System.Drawing.Color.IndianRed;

            OBRAVOGridModel.Attribute lAttribute;

            lAttribute = lObject.AddAttrDef("Description", "Description of the material", OBRAVOGridModel.Attribute.ATTR_TYPE.STRING, 50);
            lAttribute.DisplayedName = "Description";
            lAttribute.cDefaultValue = "Material";


            // The name attribute is marked non-core, and its default is the placeholder that the
            // uniqueness logic recognizes.
            lAttribute = lObject.AddAttrDef("Name", "Name of the material", OBRAVOGridModel.Attribute.ATTR_TYPE.STRING, 50);
            lAttribute.DisplayedName = "Name";
            lAttribute.cDefaultValue = cDefaultMaterialName;
            lAttribute.IsCoreAttribute = false;
            
            //-----
            string lGroup = "Constants";
            lAttribute = lObject.AddAttrDef("YoungsModulus", "YoungsModulus", OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            // The display units separate the stored unit from what the grid shows. Values read
            // through GetValueDouble elsewhere in this file are in the stored unit, psi here.
            lAttribute.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_PSI_display_as_PSI_or_KILOPASCAL;
            lAttribute.DisplayedName = "Modulus of Elasticity (psi)";
            lAttribute.cDefaultValue = "20000000";
            lAttribute.cFormat = "0.00###E+0";
            lAttribute.cGroup = lGroup;
            lAttribute.cUserLevelRequiredForEdit = 100;

            lAttribute = lObject.AddAttrDef("PoissonsRatio", "Poisson's Ratio", OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            lAttribute.DisplayedName = "Poisson's Ratio";
            lAttribute.cDefaultValue = "0.3";
            lAttribute.cFormat = "0.0####";
            lAttribute.cUnsigned = true;
            lAttribute.cGroup = lGroup;
            lAttribute.cUserLevelRequiredForEdit = 100;

            // The description gives the stored unit (lbs per cubic inch), while the displayed name
            // gives the unit shown to the user (lb/ft^3). The display-units setting converts
            // between the two.
            lAttribute = lObject.AddAttrDef("Density", "Density for the material in lbs per cubic inch", OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            lAttribute.DisplayedName = "Density (lb/ft^3)";
            lAttribute.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_POUNDS_PER_CUBIC_INCH_display_as_POUNDS_PER_CUBIC_FOOT_or_KILOGRAMS_PER_CUBIC_METER; 
            // The default is written with InvariantCulture so that it uses a dot as the decimal
            // separator whatever the current culture is.
            lAttribute.cDefaultValue = 0.034722222222222224.ToString(System.Globalization.CultureInfo.InvariantCulture); 
            lAttribute.cFormat = "0.00###E+0";
            lAttribute.cGroup = lGroup;
            lAttribute.cUserLevelRequiredForEdit = 100;

            lAttribute = lObject.AddAttrDef("ThermalCoefficient", "ThermalCoefficient", OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            lAttribute.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_THERMAL_COEFFICIENT;
            lAttribute.cDefaultValue = "0.0000106";
            lAttribute.cFormat = "0.00###E+0";
            lAttribute.DisplayedName = "Thermal Coef ((in/in)/°f)";
            lAttribute.cUnsigned = true;
            lAttribute.cGroup = lGroup;
            lAttribute.cUserLevelRequiredForEdit = 100;

            //-----
            lGroup = "Shear";
            lAttribute = lObject.AddAttrDef("ShearAreaY", "Shear Area Y", OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            lAttribute.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_IN2_display_as_IN2_or_CM2; 
            lAttribute.DisplayedName = "Shear Area Y (in^2)";
            lAttribute.cDefaultValue = "8";
            lAttribute.cFormat = "0.00##";
            lAttribute.cGroup = lGroup;
            lAttribute.cUserLevelRequiredForEdit = 100;

            lAttribute = lObject.AddAttrDef("ShearAreaZ", "Shear Area Z", OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            lAttribute.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_IN2_display_as_IN2_or_CM2;
            lAttribute.DisplayedName = "Shear Area Z (in^2)";
            lAttribute.cDefaultValue = "8";
            lAttribute.cFormat = "0.00##";
            lAttribute.cGroup = lGroup;
            lAttribute.cUserLevelRequiredForEdit = 100;

            lAttribute = lObject.AddAttrDef("ShearModulus", "Shear Modulus", OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            lAttribute.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_PSI_display_as_PSI_or_KILOPASCAL;
            lAttribute.DisplayedName = "Shear Modulus (psi)";
            lAttribute.cDefaultValue = "8000000";
            lAttribute.cFormat = "0.00###E+0";
            lAttribute.cGroup = lGroup;
            lAttribute.cUserLevelRequiredForEdit = 100;

            lAttribute = lObject.AddAttrDef("ShearStrengthY", "The shear strength of the beam", OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            lAttribute.DisplayedName = "Shear Strength Y (lbs)";
            lAttribute.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_POUNDS_display_as_POUNDS_or_KILOGRAMS;
            lAttribute.cDefaultValue = "45000";
            lAttribute.cFormat = "0";
            lAttribute.cGroup = lGroup;
            lAttribute.cUserLevelRequiredForEdit = 100;

            lAttribute = lObject.AddAttrDef("ShearStrengthZ", "The shear strength of the beam", OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            lAttribute.DisplayedName = "Shear Strength Z (lbs)";
            lAttribute.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_POUNDS_display_as_POUNDS_or_KILOGRAMS;
            lAttribute.cDefaultValue = "45000";
            lAttribute.cFormat = "0";
            lAttribute.cGroup = lGroup;
            lAttribute.cUserLevelRequiredForEdit = 100;

            //-----
            lGroup = "Capacity";
            lAttribute = lObject.AddAttrDef("BucklingStrength", "The buckling strength of the beam", OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            lAttribute.DisplayedName = "Buckling Strength (lbs)";
            lAttribute.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_POUNDS_display_as_POUNDS_or_KILOGRAMS;
            lAttribute.cDefaultValue = "45000"; 
            lAttribute.cFormat = "0";
            lAttribute.cGroup = lGroup;
            lAttribute.cUserLevelRequiredForEdit = 100;

            lAttribute = lObject.AddAttrDef("TensionStrength", "The tensile strength of the beam", OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            lAttribute.DisplayedName = "Tensile Strength (lbs)";
            lAttribute.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_POUNDS_display_as_POUNDS_or_KILOGRAMS;
            lAttribute.cDefaultValue = "45000"; 
            lAttribute.cFormat = "0";
            lAttribute.cGroup = lGroup;
            lAttribute.cUserLevelRequiredForEdit = 100;

            // Moment capacities are stored in ft-lbs. PopulateMaterial and PopulateBlendedMaterial
            // multiply by 12 when handing them to analysis.
            lAttribute = lObject.AddAttrDef("MomentCapacityY", "Total allowable bending moment", OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            lAttribute.DisplayedName = "Moment Capacity Y (ft-lbs)";
            lAttribute.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_FTLBS_display_as_FTLBS_or_NEWTONMETERS;
            lAttribute.cDefaultValue = "2000"; 
            lAttribute.cFormat = "0";
            lAttribute.cGroup = lGroup;
            lAttribute.cUserLevelRequiredForEdit = 100;

            lAttribute = lObject.AddAttrDef("MomentCapacityZ", "Total allowable bending moment", OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            lAttribute.DisplayedName = "Moment Capacity Z (ft-lbs)";
            lAttribute.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_FTLBS_display_as_FTLBS_or_NEWTONMETERS;
            lAttribute.cDefaultValue = "2000"; 
            lAttribute.cFormat = "0";
            lAttribute.cGroup = lGroup;
            lAttribute.cUserLevelRequiredForEdit = 100;

            lAttribute = lObject.AddAttrDef("MomentCapacityX", "Total allowable bending moment", OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            lAttribute.DisplayedName = "Torque Capacity (ft-lbs)";
            lAttribute.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_FTLBS_display_as_FTLBS_or_NEWTONMETERS;
            lAttribute.cDefaultValue = "2000";
            lAttribute.cFormat = "0";
            lAttribute.cGroup = lGroup;
            lAttribute.cUserLevelRequiredForEdit = 100;

            //-----
            lGroup = "Dimensions";
            lAttribute = lObject.AddAttrDef("Area", "Cross sectional area", OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            lAttribute.DisplayedName = "Area (in^2)";
            lAttribute.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_IN2_display_as_IN2_or_CM2;
            lAttribute.cDefaultValue = "11"; 
            lAttribute.cFormat = "0.00";
            lAttribute.cGroup = lGroup;
            lAttribute.cUserLevelRequiredForEdit = 100;

            lAttribute = lObject.AddAttrDef("DimensionY", "Dimension in the Y axis", OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            lAttribute.DisplayedName = "Dimension Y (in)";
            lAttribute.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;
            lAttribute.cDefaultValue = "6";
            lAttribute.cFormat = "0.00";
            lAttribute.cGroup = lGroup;
            lAttribute.cUserLevelRequiredForEdit = 100;

            lAttribute = lObject.AddAttrDef("DimensionZ", "Dimension in the Z axis", OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            lAttribute.DisplayedName = "Dimension Z (in)";
            lAttribute.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;
            lAttribute.cDefaultValue = "6";
            lAttribute.cFormat = "0.00";
            lAttribute.cGroup = lGroup;
            lAttribute.cUserLevelRequiredForEdit = 100;

            lAttribute = lObject.AddAttrDef("IcePerimiter", "Ice accumulation perimiter (effective)", OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            lAttribute.DisplayedName = "Ice Perimiter (in)";
            lAttribute.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;
            lAttribute.cDefaultValue = "6";
            lAttribute.cFormat = "0.00";
            lAttribute.cGroup = lGroup;
            lAttribute.cUserLevelRequiredForEdit = 100;

            // The description and display units say the value is stored per inch of length and
            // displayed per foot.
            lAttribute = lObject.AddAttrDef("WindArea", "Wind area per unit length", OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            lAttribute.DisplayedName = "Wind Area (in^2/ft)";
            lAttribute.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_SQINPERIN_display_as_SQINPERFOOT_or_SQCMPERMETER;
            lAttribute.cDefaultValue = "11";
            lAttribute.cFormat = "0.00";
            lAttribute.cGroup = lGroup;
            lAttribute.cUserLevelRequiredForEdit = 100;

            //-----
            lGroup = "Moments";
            lAttribute = lObject.AddAttrDef("Iyy", "Second moment of area in the horizontal axis", OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            lAttribute.DisplayedName = "Ixx - 2nd MOA (in^4)";
            lAttribute.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_IN4_display_as_IN4_or_CM4;
            lAttribute.cDefaultValue = "400";
            lAttribute.cFormat = "0.00###E+0";
            lAttribute.cGroup = lGroup;
            lAttribute.cUserLevelRequiredForEdit = 100;

            lAttribute = lObject.AddAttrDef("Izz", "Second moment of area in the vertical axis", OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            lAttribute.DisplayedName = "Izz - 2nd MOA (in^4)";
            lAttribute.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_IN4_display_as_IN4_or_CM4;
            lAttribute.cDefaultValue = "400";
            lAttribute.cFormat = "0.00###E+0";
            lAttribute.cGroup = lGroup;
            lAttribute.cUserLevelRequiredForEdit = 100;

            lAttribute = lObject.AddAttrDef("Jxx", "Second moment of area in the radial axis", OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            lAttribute.DisplayedName = "Jyy - 2nd MOA (in^4)";
            lAttribute.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_IN4_display_as_IN4_or_CM4;
            lAttribute.cDefaultValue = "200";
            lAttribute.cFormat = "0.00###E+0";
            lAttribute.cGroup = lGroup;
            lAttribute.cUserLevelRequiredForEdit = 100;


            //-----------------------------------------
            pModel.cObjects.Add(SchemaKey, lObject);
        }
        public override string GetSchemaKey() { return SchemaKey; }

        //-----------------------------------------
        public string Path
        { get
            { 
                // Walks upward from the parent and stops at the first lattice structure. Only
                // group and section names are collected, and blank ones are skipped. Each name is
                // prepended with a trailing dot, so the outermost comes first: a group "Legs"
                // inside a section "Top" gives "Top.Legs.". The result is empty when no named
                // ancestor is found.
                string lPath = string.Empty;
                for (OBRAVOElement lElement = this.Parent; lElement != null; lElement = lElement.Parent)
                {
                    if (lElement is OBRAVOLatticeStructure) break;
                    if (lElement is OBRAVOLatticeGroup || lElement is OBRAVOLatticeSection)
                    {
                        string lName = lElement.GetValueString("Name").Trim();
                        if (lName != string.Empty)
                            lPath =  lName + "." + lPath;
                    }
                }
                return lPath;
            }
        }
       //-----------------------------------------
        public override void Serialize(OBRAVOSerializer pSerializer)
        {
            // The base class serializes first. The dot removal runs only on the storing pass and
            // never when loading.
            base.Serialize(pSerializer);
            if (pSerializer.Mode == OBRAVOSerializer.SERIALIZE_MODE.STORING)
            {
                this.ConstrainCoordinates(string.Empty);
            }
        }
        //-----------------------------------------
        public override bool ConstrainCoordinates(string pPrimaryAttribute)
        {
            // Keeps material names free of dots by turning each dot into an underscore and
            // trimming, so "A.B " becomes "A_B". Returns true only when the name was changed.
            string lName = this.GetValueString("Name");
            if (lName.Contains("."))
            {
                this.SetValue("Name", lName.Replace(".", "_").Trim());
                return true;
            }
            return false;
        }
        //-----------------------------------------
        public override OBRAVOElement.AttributeDisplayModification ModifyAttributeDisplay(OBRAVOGridModel.Attribute pAttribute)
        {
            // The "Mode" attribute is shown as not applicable for a material under a guy brace.
            // Returning null leaves every other attribute's display unmodified.
            if (pAttribute.cAttrName == "Mode" && this.Parent is OBRAVOGuyBrace)
            {
                return this.AttrModNA(null);
            }
            return null;
        }
        //-----------------------------------------
        public void SetPropertiesSteel(MaterialDefinition pMaterialDefinition)
        {
            // These are plain copies, with no unit conversion, into the attributes of matching
            // meaning. IcePerimiter and WindArea are not written here.
            SetValue("Jxx", pMaterialDefinition.cJxx);
            SetValue("Iyy", pMaterialDefinition.cIyy);
            SetValue("Izz", pMaterialDefinition.cIzz);
            SetValue("PoissonsRatio", pMaterialDefinition.cPoissonsRatio);
            SetValue("ThermalCoefficient", pMaterialDefinition.cThermCoef);
            SetValue("Density", pMaterialDefinition.cDensity);
            SetValue("YoungsModulus", pMaterialDefinition.cModulusOfElasticity);
            SetValue("Area", pMaterialDefinition.cCrossSectionArea);
            SetValue("ShearAreaY", pMaterialDefinition.cShearAreaY);
            SetValue("ShearAreaZ", pMaterialDefinition.cShearAreaZ);
            SetValue("ShearModulus", pMaterialDefinition.cShearModulus);
            SetValue("DimensionY", pMaterialDefinition.cDimensionY);
            SetValue("DimensionZ", pMaterialDefinition.cDimensionZ);

            double lConvert = 60000.0;

            // Moment capacities scale the cESM values by lConvert. Example: with cESMyy = 2,
            // MomentCapacityY = 120000.
            double lESMyyft = pMaterialDefinition.cESMyy * lConvert;
            double lESMzzft = pMaterialDefinition.cESMzz * lConvert;
            // The torque capacity halves the average of the two cESM values after scaling.
            // Example: with cESMyy = 1 and cESMzz = 3, the average is 2, which gives 2*60000/2 =
            // 60000.
            double lESMxxft = (pMaterialDefinition.cESMyy + pMaterialDefinition.cESMzz) / 2 * lConvert / 2;

            // Shear strengths scale the shear areas and tension strength scales the cross-section
            // area. Example: a cross-section area of 1 gives a TensionStrength of 60000.
            double lESSYft = pMaterialDefinition.cShearAreaY * lConvert;
            double lESSZft = pMaterialDefinition.cShearAreaZ * lConvert;
            double lESTTft = pMaterialDefinition.cCrossSectionArea * lConvert;
            // Buckling uses the same average as torque but divides by 2.5. Example: with an
            // average of 2, the result is 2*60000/2.5 = 48000.
            double lESCCft = (pMaterialDefinition.cESMyy + pMaterialDefinition.cESMzz) / 2 * lConvert / 2.5;

            SetValue("ShearStrengthY", lESSYft);
            SetValue("ShearStrengthZ", lESSZft);
            SetValue("BucklingStrength", lESCCft);
            SetValue("TensionStrength", lESTTft);

            SetValue("MomentCapacityY", lESMyyft);
            SetValue("MomentCapacityZ", lESMzzft);
            SetValue("MomentCapacityX", lESMxxft);
        }
        //---------------------------------------
        public bool IsNameUnique()
        {
            // Climbs parents until it reaches the enclosing lattice section. Uniqueness is judged
            // across every material that section returns, not just siblings.
            OBRAVOElement lElement = this;
            while (!(lElement is OBRAVOLatticeSection))
            {
                lElement = lElement.Parent;
                if (lElement == null)
                {
                    OBRAVOMain.DebugAssert(false, "Lattice section not found");
                    // With no lattice section above it, the name is reported as not unique, after
                    // a debug assert.
                    return false;
                }
            }
            foreach (OBRAVOMaterial lMat in (lElement as OBRAVOLatticeSection).GetAllMaterials())
            {
                // The comparison of names is exact and case-sensitive, and the element itself is
                // excluded by reference.
                if (lMat != this && lMat.Name == this.Name)
                    return false;
            }
            return true;
        }
        //---------------------------------------
        public void MakeMaterialNameUnique()
        {
            // The scope depends on the parent. Under a segment only sibling materials count.
            // Otherwise every material of the enclosing lattice section counts, and with no such
            // section the method returns without renaming.
            List<OBRAVOMaterial> lMats = null;
            if (this.Parent is OBRAVOSegment)
            {
                lMats = new List<OBRAVOMaterial>();
                foreach (OBRAVOElement lElement in this.Parent.Children)
                {
                    if (lElement is OBRAVOMaterial)
                        lMats.Add(lElement as OBRAVOMaterial);
                }
            }
            else
            {
                OBRAVOElement lElement = this;
                while (!(lElement is OBRAVOLatticeSection))
                {
                    lElement = lElement.Parent;
                    if (lElement == null)
                    {
                        OBRAVOMain.DebugAssert(false, "Lattice section not found");
                        return;
                    }
                }
                lMats = (lElement as OBRAVOLatticeSection).GetAllMaterials();
            }

            // With one or no material in scope there is nothing to clash with, so the name is left
            // as it is.
            if (lMats.Count > 1)
            {
                StringCollection lNames = new StringCollection();
                foreach (OBRAVOMaterial lMat in lMats)
                {
                    if (lMat != this)
                        lNames.Add(lMat.Name);
                }

                string lBasicName;

                lBasicName = "Mat";
                // A real name that no other material uses is kept. Otherwise trailing digits are
                // stripped to get a base, so "Brace12" becomes "Brace". A name made only of digits
                // falls back to "Mat".
                if (this.Name != cDefaultMaterialName)
                {
                    //try to break off ending digits


                    lBasicName = this.Name.Trim();
                    if (!lNames.Contains(lBasicName))
                    {
                        return;
                    }
                    try
                    {
                        while (lBasicName.Length > 0 && char.IsDigit(lBasicName[lBasicName.Length - 1]))
                        {
                            lBasicName = lBasicName.Substring(0, lBasicName.Length - 1);
                        }
                    }
                    catch { lBasicName = string.Empty; }
                    if (lBasicName.Length < 1)
                        lBasicName = "Mat";



                }

                // Numbering starts at the count of other materials plus one and increases until
                // the name is unused. Example: others named "Brace1" and "Brace2", with this one
                // also "Brace1", give the base "Brace" and start at 3, which produces "Brace3".
                int lCount = lNames.Count + 1;
                string lNewName = lBasicName + lCount.ToString();
                while (lNames.Contains(lNewName))
                {
                    lCount++;
                    lNewName = lBasicName + lCount.ToString();
                }

                this.Name = lNewName;
            }
        }
        //-----------------------------------------
        public override string SynthDisplayedName(OBRAVOElement.DISPLAY_NAME_MODE pMode)
        {
            // The mode argument is ignored. A blank or whitespace-only name falls back to
            // DescriptionString, and any other name is returned untrimmed.
            string lName = GetValueString("Name");
            if (lName.Trim() == string.Empty)
            {
                lName = DescriptionString;
            }

            return lName;
                
        }


        //-----------------------
        public override int ImageIndex(OBRAVOMain pOBRAVOMain, OBRAVOElement.DISPLAY_NAME_MODE pMode)
        {
            // The same image index is returned whatever the arguments are.
            return 82;
        }
        //--------------------------------------
        public override double GetRealWorldHeightFromButt()
        {
            // A material has no physical height of its own, so it reports 0.
            return 0;
        }
        //-------------------------------------
        public override bool FilterableByHeightOrAngle()
        {
            return true;
        }
        //-----------------------------
        public OBRAVONode GetNode(string pNodeName)
        {
            // Looks up a node by exact name among the parent's children, and only when the parent
            // is a lattice section. Any other parent, or a missing name, gives null.
            if (this.Parent is OBRAVOLatticeSection)
            {
                foreach (OBRAVOElement lElement in this.Parent.Children)
                {
                    if (lElement is OBRAVONode && lElement.GetValueString("Name") == pNodeName)
                        return lElement as OBRAVONode;
                }
            }
            return null;
        }
        //-----------------------------
        public override void AddMesh3D(System.Windows.Media.Media3D.Model3DGroup pGroup, double pPoleTiltDirection, double pPoleTiltAmountInRadians, double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth)
        {
            // A material draws no geometry itself. It only forwards the pole placement parameters
            // unchanged to each child.
            foreach (OBRAVOElement lElement in this.Children)
            {
                lElement.AddMesh3D(pGroup, pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);
            }
        }
        //-----------------------------
        public override void AddLabels3D(System.Windows.Media.Media3D.Model3DGroup pGroup, double pPoleTiltDirection, double pPoleTiltAmountInRadians, double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth)
        {
            foreach (OBRAVOElement lElement in this.Children)
            {
                // Labels are delegated to the children in the same way as the meshes.
                lElement.AddLabels3D(pGroup, pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);
            }
        }
        //--------------------------------
        public override bool FillElementInfo(ReportItems.ElementInfo pElementInfo, PoleLoadInfo pPoleLoadInfo)
        {
            // If either argument is null, nothing is filled in.
            if (pElementInfo == null || pPoleLoadInfo == null)
                return false;
            // The description and the schema key are filled in, but the method returns false here
            // just as in the null case.
            pElementInfo.Description = this.DescriptionString;
            pElementInfo.Type = this.GetSchemaKey();
            return false;
        }
    }
}
