/*
 * Wraps one LanlaNex.PPLWoodPole element and exposes its named fields as typed properties, so
 * callers and property browsers can read and edit the pole without handling field-name strings.
 * Each getter reads by text key through GetValueString, GetValueDouble or GetValueBoolean, and
 * each setter writes back under the same key with SetValue. No values are cached, so the element
 * reference is the only shared state. The Category and Description attributes from
 * System.ComponentModel group and label the properties for browsing. Structure_Type and
 * GLCircumMethod add a step that converts between stored text and an enum through paired switch
 * methods, which throw on unmatched input.
 */
using System;
using System.ComponentModel;

namespace PPL_Plugin_Helper
{
    /// <summary>
    /// Holds no field data of its own, so a change made to the element through any other path shows
    /// up on the next property read here.
    /// </summary>
    public class PPLWoodPoleHelper
    {
        /// <summary>
        /// Assigned only in the constructor and never checked, so passing null leaves every
        /// property throwing NullReferenceException on first use.
        /// </summary>
        private LanlaNex.PPLWoodPole cElement;

        /// <summary>
        /// PPL fields for element
        /// </summary>
        public PPLWoodPoleHelper(LanlaNex.PPLWoodPole pElement) { cElement = pElement; }

        /// <summary>
        /// PPL element 
        /// </summary>
        public LanlaNex.PPLWoodPole Element
        {
            // Returns the same instance given to the constructor, so callers can reach element
            // members that this wrapper does not cover.
            get { return cElement; }
        }

        /// <summary>
        /// Property names use underscores where the stored key has spaces, and only the key string
        /// reaches the element: "Pole Number" here, not "Pole_Number".
        /// </summary>
        [Category("Standard")]
[Description("Pole Number")]
        public String Pole_Number
        {
            // The key must match the element's field name exactly; the getter and setter repeat
            // the same literal, so renaming one without the other splits reads from writes.
            get { return cElement.GetValueString("Pole Number"); }
            set { cElement.SetValue("Pole Number", value); }
        }

        [Category("Standard")]
[Description("Owner")]
        public String Owner
        {
            get { return cElement.GetValueString("Owner"); }
            set { cElement.SetValue("Owner", value); }
        }

        /// <summary>
        /// The Description attributes repeat the stored text, but neither conversion method reads
        /// them; the two switch methods below hold the real mapping, so a new member needs a case
        /// in both.
        /// </summary>
        public enum Structure_Type_val 
        { 
	        [Description("Auto")] Auto, 
	        [Description("Tangent")] Tangent, 
	        [Description("Angle")] Angle, 
	        [Description("Deadend")] Deadend, 
	        [Description("Junction")] Junction
        }

        [Category("Standard")]
[Description("Structure Type")]
        public Structure_Type_val Structure_Type
        {
            // Throws when the stored text is not one of the five exact names; for example
            // "tangent" in lower case, an empty string or null all reach the default branch.
            get { return String_to_Structure_Type_val(cElement.GetValueString("Structure Type")); }
            // Conversion runs before SetValue, so an invalid enum value throws without touching
            // the element.
            set { cElement.SetValue("Structure Type", Structure_Type_val_to_String(value)); }
        }

        /// <summary>
        /// String switch cases compare exactly and are case-sensitive, so "Deadend" matches but
        /// "DeadEnd" does not.
        /// </summary>
        private Structure_Type_val String_to_Structure_Type_val(String pKey)
        {
	        switch (pKey)
	        {
		        case "Auto": 
			        return Structure_Type_val.Auto;
		        case "Tangent": 
			        return Structure_Type_val.Tangent;
		        case "Angle": 
			        return Structure_Type_val.Angle;
		        case "Deadend": 
			        return Structure_Type_val.Deadend;
		        case "Junction": 
			        return Structure_Type_val.Junction;
		        default: 
			        // Also catches null, because a switch on a null string matches no case label
			        // and falls through to default.
			        throw new Exception("string does not match enum value");
	        }
        }

        /// <summary>
        /// Inverse of the method above; a round trip returns the same member for each of the five
        /// values.
        /// </summary>
        private String Structure_Type_val_to_String(Structure_Type_val pKey)
        {
	        switch (pKey)
	        {
		        case Structure_Type_val.Auto: 
			        return "Auto";
		        case Structure_Type_val.Tangent: 
			        return "Tangent";
		        case Structure_Type_val.Angle: 
			        return "Angle";
		        case Structure_Type_val.Deadend: 
			        return "Deadend";
		        case Structure_Type_val.Junction: 
			        return "Junction";
		        default: 
			        // Reached only by integers cast to the enum outside 0 to 4, such as
			        // (Structure_Type_val)5.
			        throw new Exception("enum value unexpected");
	        }
        }

        [Category("Standard")]
[Description("Class")]
        public String Class
        {
            get { return cElement.GetValueString("Class"); }
            set { cElement.SetValue("Class", value); }
        }

        /// <summary>
        /// Numeric fields go through GetValueDouble; the unit is part of the key name only, and
        /// nothing here converts it.
        /// </summary>
        [Category("Standard")]
[Description("LengthInInches")]
        public Double LengthInInches
        {
            get { return cElement.GetValueDouble("LengthInInches"); }
            set { cElement.SetValue("LengthInInches", value); }
        }

        [Category("Standard")]
[Description("Species")]
        public String Species
        {
            get { return cElement.GetValueString("Species"); }
            set { cElement.SetValue("Species", value); }
        }

        [Category("Standard")]
[Description("Species Code")]
        public String Species_Code
        {
            get { return cElement.GetValueString("Species Code"); }
            set { cElement.SetValue("Species Code", value); }
        }

        [Category("Standard")]
[Description("BuryDepthInInches")]
        public Double BuryDepthInInches
        {
            get { return cElement.GetValueDouble("BuryDepthInInches"); }
            set { cElement.SetValue("BuryDepthInInches", value); }
        }

        [Category("Standard")]
[Description("LineOfLead")]
        public Double LineOfLead
        {
            get { return cElement.GetValueDouble("LineOfLead"); }
            set { cElement.SetValue("LineOfLead", value); }
        }

        [Category("Standard")]
[Description("LeanDirection")]
        public Double LeanDirection
        {
            get { return cElement.GetValueDouble("LeanDirection"); }
            set { cElement.SetValue("LeanDirection", value); }
        }

        [Category("Standard")]
[Description("LeanAmount")]
        public Double LeanAmount
        {
            get { return cElement.GetValueDouble("LeanAmount"); }
            set { cElement.SetValue("LeanAmount", value); }
        }

        /// <summary>
        /// Fields in this group hold a pole's radius and circumference data; each is a plain
        /// pass-through with no checks between them.
        /// </summary>
        [Category("Circumference")]
[Description("RadiusAtTipInInches")]
        public Double RadiusAtTipInInches
        {
            get { return cElement.GetValueDouble("RadiusAtTipInInches"); }
            set { cElement.SetValue("RadiusAtTipInInches", value); }
        }

        /// <summary>
        /// Stored text for By_Specs contains a space ("By Specs"), while the member name uses an
        /// underscore; the switch methods below bridge the two.
        /// </summary>
        public enum GLCircumMethod_val 
        { 
	        [Description("By Specs")] By_Specs, 
	        [Description("Measured")] Measured
        }

        [Category("Circumference")]
[Description("GLCircumMethod")]
        public GLCircumMethod_val GLCircumMethod
        {
            // Same exact-match rule as Structure_Type: any stored text other than "By Specs" or
            // "Measured" makes this getter throw.
            get { return String_to_GLCircumMethod_val(cElement.GetValueString("GLCircumMethod")); }
            set { cElement.SetValue("GLCircumMethod", GLCircumMethod_val_to_String(value)); }
        }

        private GLCircumMethod_val String_to_GLCircumMethod_val(String pKey)
        {
	        switch (pKey)
	        {
		        // The space is required, so the stored text "By_Specs" would fall to the default
		        // branch and throw.
		        case "By Specs": 
			        return GLCircumMethod_val.By_Specs;
		        case "Measured": 
			        return GLCircumMethod_val.Measured;
		        default: 
			        throw new Exception("string does not match enum value");
	        }
        }

        /// <summary>
        /// Writes the spaced form, so a value set here reads back through
        /// String_to_GLCircumMethod_val as the same member.
        /// </summary>
        private String GLCircumMethod_val_to_String(GLCircumMethod_val pKey)
        {
	        switch (pKey)
	        {
		        case GLCircumMethod_val.By_Specs: 
			        return "By Specs";
		        case GLCircumMethod_val.Measured: 
			        return "Measured";
		        default: 
			        throw new Exception("enum value unexpected");
	        }
        }

        [Category("Circumference")]
[Description("Circum6ft")]
        public Double Circum6ft
        {
            get { return cElement.GetValueDouble("Circum6ft"); }
            set { cElement.SetValue("Circum6ft", value); }
        }

        [Category("Circumference")]
[Description("MeasuredRadiusGL")]
        public Double MeasuredRadiusGL
        {
            get { return cElement.GetValueDouble("MeasuredRadiusGL"); }
            set { cElement.SetValue("MeasuredRadiusGL", value); }
        }

        /// <summary>
        /// Boolean fields use GetValueBoolean while setters still call the shared SetValue with a
        /// bool argument.
        /// </summary>
        [Category("Circumference")]
[Description("ApplyEffectiveRadiusGL")]
        public Boolean ApplyEffectiveRadiusGL
        {
            // Nothing here links this flag to EffectiveRadiusGL; setting one leaves the other
            // unchanged.
            get { return cElement.GetValueBoolean("ApplyEffectiveRadiusGL"); }
            set { cElement.SetValue("ApplyEffectiveRadiusGL", value); }
        }

        [Category("Circumference")]
[Description("EffectiveRadiusGL")]
        public Double EffectiveRadiusGL
        {
            get { return cElement.GetValueDouble("EffectiveRadiusGL"); }
            set { cElement.SetValue("EffectiveRadiusGL", value); }
        }

        [Category("Circumference")]
[Description("StrengthRemainingGL")]
        public Double StrengthRemainingGL
        {
            get { return cElement.GetValueDouble("StrengthRemainingGL"); }
            set { cElement.SetValue("StrengthRemainingGL", value); }
        }

        [Category("Circumference")]
[Description("OverturnMoment")]
        public Double OverturnMoment
        {
            get { return cElement.GetValueDouble("OverturnMoment"); }
            set { cElement.SetValue("OverturnMoment", value); }
        }

        [Category("Phys. Consts")]
[Description("Modulus of Rupture")]
        public Double Modulus_of_Rupture
        {
            get { return cElement.GetValueDouble("Modulus of Rupture"); }
            set { cElement.SetValue("Modulus of Rupture", value); }
        }

        [Category("Phys. Consts")]
[Description("Modulus of Elasticity")]
        public Double Modulus_of_Elasticity
        {
            get { return cElement.GetValueDouble("Modulus of Elasticity"); }
            set { cElement.SetValue("Modulus of Elasticity", value); }
        }

        [Category("Phys. Consts")]
[Description("PoissonsRatio")]
        public Double PoissonsRatio
        {
            get { return cElement.GetValueDouble("PoissonsRatio"); }
            set { cElement.SetValue("PoissonsRatio", value); }
        }

        [Category("Phys. Consts")]
[Description("WindDragCoef")]
        public Double WindDragCoef
        {
            get { return cElement.GetValueDouble("WindDragCoef"); }
            set { cElement.SetValue("WindDragCoef", value); }
        }

        [Category("Phys. Consts")]
[Description("ThermalCoefficient")]
        public Double ThermalCoefficient
        {
            get { return cElement.GetValueDouble("ThermalCoefficient"); }
            set { cElement.SetValue("ThermalCoefficient", value); }
        }

        [Category("Phys. Consts")]
[Description("Density")]
        public Double Density
        {
            get { return cElement.GetValueDouble("Density"); }
            set { cElement.SetValue("Density", value); }
        }

        /// <summary>
        /// The slash is only part of the category label shown in a property browser and has no
        /// effect on the key.
        /// </summary>
        [Category("AS/NZS 7000")]
[Description("Characteristic Shear Strength")]
        public Double Characteristic_Shear_Strength
        {
            get { return cElement.GetValueDouble("Characteristic Shear Strength"); }
            set { cElement.SetValue("Characteristic Shear Strength", value); }
        }

        [Category("AS/NZS 7000")]
[Description("Characteristic Compression Strength")]
        public Double Characteristic_Compression_Strength
        {
            get { return cElement.GetValueDouble("Characteristic Compression Strength"); }
            set { cElement.SetValue("Characteristic Compression Strength", value); }
        }

        [Category("AS/NZS 7000")]
[Description("Effective Length")]
        public Double Effective_Length
        {
            get { return cElement.GetValueDouble("Effective Length"); }
            set { cElement.SetValue("Effective Length", value); }
        }

        [Category("AS/NZS 7000")]
[Description("Material Constant")]
        public Double Material_Constant
        {
            get { return cElement.GetValueDouble("Material Constant"); }
            set { cElement.SetValue("Material Constant", value); }
        }

        /// <summary>
        /// Grouping comes from the Category attribute, so this property joins the other "Phys.
        /// Consts" entries even though it is declared after the AS/NZS 7000 group.
        /// </summary>
        [Category("Phys. Consts")]
[Description("PoleMfgLength")]
        public Double PoleMfgLength
        {
            get { return cElement.GetValueDouble("PoleMfgLength"); }
            set { cElement.SetValue("PoleMfgLength", value); }
        }

        /// <summary>
        /// Stored and returned as text even though the name suggests a number, so no numeric
        /// parsing occurs.
        /// </summary>
        [Category("Phys. Consts")]
[Description("Table No")]
        public String Table_No
        {
            get { return cElement.GetValueString("Table No"); }
            set { cElement.SetValue("Table No", value); }
        }

        /// <summary>
        /// Sits in its own category, "Multi Pole", and is a plain double read and write like the
        /// others.
        /// </summary>
        [Category("Multi Pole")]
[Description("Offset")]
        public Double Offset
        {
            get { return cElement.GetValueDouble("Offset"); }
            set { cElement.SetValue("Offset", value); }
        }

        /// <summary>
        /// The eight Aux Data properties differ only in the digit of the key, from "Aux Data 1" to
        /// "Aux Data 8", and pass strings through unchanged.
        /// </summary>
        [Category("User Data")]
[Description("Aux Data 1")]
        public String Aux_Data_1
        {
            get { return cElement.GetValueString("Aux Data 1"); }
            set { cElement.SetValue("Aux Data 1", value); }
        }

        [Category("User Data")]
[Description("Aux Data 2")]
        public String Aux_Data_2
        {
            get { return cElement.GetValueString("Aux Data 2"); }
            set { cElement.SetValue("Aux Data 2", value); }
        }

        [Category("User Data")]
[Description("Aux Data 3")]
        public String Aux_Data_3
        {
            get { return cElement.GetValueString("Aux Data 3"); }
            set { cElement.SetValue("Aux Data 3", value); }
        }

        [Category("User Data")]
[Description("Aux Data 4")]
        public String Aux_Data_4
        {
            get { return cElement.GetValueString("Aux Data 4"); }
            set { cElement.SetValue("Aux Data 4", value); }
        }

        [Category("User Data")]
[Description("Aux Data 5")]
        public String Aux_Data_5
        {
            get { return cElement.GetValueString("Aux Data 5"); }
            set { cElement.SetValue("Aux Data 5", value); }
        }

        [Category("User Data")]
[Description("Aux Data 6")]
        public String Aux_Data_6
        {
            get { return cElement.GetValueString("Aux Data 6"); }
            set { cElement.SetValue("Aux Data 6", value); }
        }

        [Category("User Data")]
[Description("Aux Data 7")]
        public String Aux_Data_7
        {
            get { return cElement.GetValueString("Aux Data 7"); }
            set { cElement.SetValue("Aux Data 7", value); }
        }

        [Category("User Data")]
[Description("Aux Data 8")]
        public String Aux_Data_8
        {
            get { return cElement.GetValueString("Aux Data 8"); }
            set { cElement.SetValue("Aux Data 8", value); }
        }

        /// <summary>
        /// Another "Phys. Consts" field declared after the User Data group; browser grouping
        /// follows the attribute, not declaration position.
        /// </summary>
        [Category("Phys. Consts")]
[Description("BucklingConstant")]
        public Double BucklingConstant
        {
            get { return cElement.GetValueDouble("BucklingConstant"); }
            set { cElement.SetValue("BucklingConstant", value); }
        }

        /// <summary>
        /// This flag and MomentCapacityTable are separate fields; setting the flag does not set or
        /// check the table name.
        /// </summary>
        [Category("Phys. Consts")]
[Description("UseMomentCapacityTable")]
        public Boolean UseMomentCapacityTable
        {
            get { return cElement.GetValueBoolean("UseMomentCapacityTable"); }
            set { cElement.SetValue("UseMomentCapacityTable", value); }
        }

        [Category("Phys. Consts")]
[Description("MomentCapacityTable")]
        public String MomentCapacityTable
        {
            // The table is held as a single string field, and any parsing of its contents happens
            // outside this wrapper.
            get { return cElement.GetValueString("MomentCapacityTable"); }
            set { cElement.SetValue("MomentCapacityTable", value); }
        }

    }
}
