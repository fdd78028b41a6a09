/*
 * Models one segment of a pole: its attribute schema, its placement on the parent pole, its
 * tapered geometry, its capacities, the structural material it gives a finite-element model, and
 * its 3D mesh. Values live in the element's attributes, read through GetValueString and
 * GetValueDouble. The Type attribute (Simple or Advanced) decides the source of stiffness and
 * capacity: Simple uses the segment's own attributes and capacity tables, while Advanced uses
 * child PPLMaterial elements found by name. Heights are measured up from the segment's base at
 * CoordinateZ, and radius varies linearly from base to tip over LengthInInches. The two capacity
 * tables are parsed on first use and stay cached until ClearCachedValues runs.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using PriteNex;

namespace LanlaNex
{
    public partial class PPLSegment : PPLElement
    {
        /// <summary>
        /// Default for the Name attribute that BuildSchema registers.
        /// </summary>
        const string cDefaultSegmentName = "<tbd>";

        /// <summary>
        /// Parsed form of the MomentCapacityTable attribute; stays null until
        /// BendingMomentCapacityAtHeight first needs it, and ClearCachedValues sets it back to
        /// null.
        /// </summary>
        TableDataPairEdit.DataPairSet cMomentCapacity = null;
        /// <summary>
        /// Parsed form of the BucklingCapacityTable attribute; built by VerticalCapacityAtHeight on
        /// first use and reset by ClearCachedValues.
        /// </summary>
        TableDataPairEdit.DataPairSet cVerticalCapacity = null;
        /// <summary>
        /// Key under which BuildSchema registers this object's attribute definitions; GetSchemaKey
        /// returns the same value.
        /// </summary>
        public static string SchemaKey = "PoleSegment";

        public override double  ProjectedWindArea(
                                    LoadAnalysisConstants pLAC,
                                    bool pIncludeChildren)
        {
            // The segment adds no wind area of its own, so the total is 0 unless children are
            // included; each child adds its own area and, recursively, that of its children.
            double ccResult = 0;
            if (pIncludeChildren)
            {
                foreach (PPLElement pElem in Children)
                {
                    ccResult += pElem.ProjectedWindArea(pLAC, pIncludeChildren);
                }
            }
            return ccResult;
        }

        public override double ElementWeightInLbs(LoadAnalysisConstants pLAC, bool pIncludeChildren)
        {
            // As with wind area, the segment adds no weight of its own here; the Weight attribute
            // is read by Density and WeightLbsPerIn, not by this sum.
            double ccResult = 0;
            if (pIncludeChildren)
            {
                foreach (PPLElement pElem in Children)
                {
                    ccResult += pElem.ElementWeightInLbs(pLAC, pIncludeChildren);
                }
            }
            return ccResult;
        }

        public override DialogResult CreateNewElementFromScratchOrSubstitute(PPLMain pParentWindow, bool pCreate)
        {
            // The using block disposes the form on every path out, including both early returns.
            using (PPLNewElementForm ccNewElement = new PPLNewElementForm( pParentWindow, this, pCreate))
            {
                pParentWindow.SetToolFormPosition(ccNewElement, false);

                // The form gets this segment through Tag, and the result only counts as OK when
                // the dialog returns OK and Tag still holds a PPLSegment afterwards; any other
                // outcome is reported as Cancel.
                ccNewElement.Tag = this;
                DialogResult ccDialogResult = ccNewElement.ShowDialog();     // Customize the new element, if OK your object will be here

                if (ccDialogResult == DialogResult.OK && ccNewElement.Tag is PPLSegment)
                {
                    return DialogResult.OK;
                }

                return DialogResult.Cancel;
            }
        }  // CreateNewElementFromScatchOrSubstitute

        public override void PostCreateFromOriginal(PPLMain pParentWindow)
        {
            // Only segments inside a PPLSegmentedPole are repositioned; elsewhere CoordinateZ is
            // left as it was.
            if (Parent is PPLSegmentedPole)
            {
                // Stacks the new segment on the highest sibling segment. Starting from 0 means no
                // result goes below 0, and with no other segments the base stays at 0.
                double ccMaxZ = 0;
                CoordinateZ = 0;
                foreach (PPLElement pChild in Parent.Children)
                {
                    // The reference comparison skips this segment itself, which may already be in
                    // Parent.Children.
                    if (((object)pChild != (object)this) && (pChild is PPLSegment))
                    {
                        // Example: a sibling at Z 0 with length 480 and LapMode Top with lap 24
                        // gives 456; if this segment's LapMode is Bottom with lap 12, the value
                        // drops to 444.
                        double ccThisSegment = pChild.CoordinateZ + pChild.GetValueDouble("LengthInInches");
                        if (pChild.GetValueString("LapMode") == "Top")
                        {
                            ccThisSegment -= pChild.GetValueDouble("LapLengthInInches");
                        }
                        // This segment's own lap is subtracted inside the loop, so it applies to
                        // each sibling's candidate before the maximum is taken.
                        if (GetValueString("LapMode") == "Bottom")
                        {
                            ccThisSegment -= GetValueDouble("LapLengthInInches");
                        }
                        ccMaxZ = Math.Max(ccThisSegment, ccMaxZ);
                    }
                }
                CoordinateZ = ccMaxZ;
            }
        }  // end of PostCreateFromOriginal

        public PPLSegment(PPLSchema pSchema) : base(pSchema)
        {
            // Only these child types are legal. GetMaterial and the Advanced branch of
            // BuildMaterial search these children for PPLMaterial entries.
            LegalChildren_Add(typeof(PPLMaterial));
            LegalChildren_Add(typeof(PPLNotes));
            LegalChildren_Add(typeof(PPLLinkedURI));

        }  // end of constructor

        public override string GetSchemaKey()
        {
            return SchemaKey;
        }
        public override void Serialize(PPLSerializer pSerializer)
        {
            base.Serialize(pSerializer);
            // Coordinates are constrained only when storing, after base.Serialize has run, and not
            // while loading.
            if (pSerializer.Mode == PPLSerializer.SERIALIZE_MODE.STORING)
            {
                ConstrainCoordinates("");
            }
        }  // end of Serialize
        public override AttributeDisplayModification ModifyAttributeDisplay(PPLGridModel.Attribute pAttribute)
        {
            // Attributes in the Materials group get AttrModNA for Simple segments. In the other
            // cases the method falls through to the substitute-mode check at the end.
            if (pAttribute.cGroup == "Materials")
            {
                if (TypeString == "Simple")
                {
                    return AttrModNA(null);
                }
            }
            else if (pAttribute.cGroup == "Capacity")
            {
                if (TypeString == "Advanced")
                {
                    return AttrModNA(null);
                }
            }
            else if (pAttribute.cAttrName == "Faces")
            {
                if (GetValueString("Shape") != "Polygonal")
                {
                    return AttrModNA(null);
                }
                else
                {
                    if ((cSubstituteMode == true) && (pAttribute.IncludeWhenSubstituting == false))
                    {
                        return AttrModRO();
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            // In substitute mode, any attribute not marked IncludeWhenSubstituting gets AttrModRO;
            // in every other case the method returns null.
            if ( (cSubstituteMode == true) && (pAttribute.IncludeWhenSubstituting == false) )
            {
                return AttrModRO();
            }
            return null;
        }

        public string Name
        {
            get
            {
                return GetValueString( "Name" );
            }
            set
            {
                SetValue( "Name", value );
            }
        }

        /// <summary>
        /// Height of the top end: base height plus length. Example: CoordinateZ -72 and length 60
        /// give -12.
        /// </summary>
        public double TipHeight
        {
            get
            {
                return CoordinateZ + LengthInInches;
            }
        }

        public double RadiusAtTipInInches
        {
            get
            {
                return GetValueDouble("RadiusAtTipInInches");
            }
        }

        public double RadiusAtBaseInInches
        {
            get
            {
                return GetValueDouble("RadiusAtBaseInInches");
            }
        }

        /// <summary>
        /// pHeight is the distance up from the segment base, so 0 gives the base radius and
        /// LengthInInches gives the tip radius. Example: base 8, tip 6, length 60 and height 30
        /// give a slope of 2/60 and a distance from the tip of 30, so the result is 6 + 1 = 7. A
        /// zero length makes the slope infinite or NaN under double arithmetic.
        /// </summary>
        public double RadiusAtDistanceFromBase( double pHeight)
        {
            double ccBase = RadiusAtBaseInInches;
            double ccTip = RadiusAtTipInInches;
            double ccTotalLength = LengthInInches;
            double ccSlope = (ccBase - ccTip) / ccTotalLength;
            double ccDistFromTip = (ccTotalLength - pHeight);
            return ccTip + (ccDistFromTip * ccSlope);
            
        }
        public double CriticalVerticalLoad()
        {
            // Simple segments read the buckling table at offset 0, the base. Advanced segments use
            // the base material's BucklingStrength and return 0 when MaterialBase is "<unset>" or
            // names no child material.
            if (TypeString == "Simple")
            {
                double pOffset_IN = 0.0;
                return VerticalCapacityAtHeight(null, pOffset_IN);
            }
            else
            {
                string ccBaseMaterialName = GetValueString("MaterialBase");
                if (ccBaseMaterialName == "<unset>")
                {
                    return 0;
                }
                else
                {
                    PPLMaterial pMat = GetMaterial(ccBaseMaterialName);
                    if (pMat == null)
                    {
                        return 0;
                    }
                    else
                    {
                        return pMat.GetValueDouble("BucklingStrength");
                    }
                }
            }
        }

        public double ModulusOfElasticity
        {
            get
            { 
                return  GetValueDouble("Modulus of Elasticity");
            }
                
        }

        /// <summary>
        /// Weight divided by the volume of a cylinder with the tip radius and the segment length.
        /// Example: weight 500, radius 8 and length 60 give 500 / (π·64·60) ≈ 0.0414 lb per cubic
        /// inch.
        /// </summary>
        public double Density
        {
            get
            { 
                double pWeight = GetValueDouble("Weight");
                double pLength = LengthInInches;
                double pRadius = RadiusAtTipInInches;
                return pWeight / (Math.PI * Math.Pow(pRadius, 2) * pLength);
            }
        }

        /// <summary>
        /// Same linear taper as RadiusAtDistanceFromBase, with pHeight measured from the segment
        /// base; the Simple branch of BuildMaterial uses it to size the section at a given height.
        /// </summary>
        public double RadiusAtHeight(double pHeight)
        {
            double ccRadiusAtTip = RadiusAtTipInInches;
            double ccRadiusAtBase = RadiusAtBaseInInches;
            double ccLength = LengthInInches;   // for this segment
            double ccTaperFrac = (ccRadiusAtBase - ccRadiusAtTip) / ccLength;
            double ccHeightFromTip = ccLength - (pHeight);
            return ccRadiusAtTip + (ccHeightFromTip * ccTaperFrac);
        }
        public PriteNex.Material BuildMaterial(FiniteElementBase pFEM, double pHeight)
        {
            // Simple: builds a new FEM material from a solid circle with the radius at pHeight.
            // Example: radius 2 gives area 4π ≈ 12.57 and bending inertia π·16/4 ≈ 12.57, and each
            // shear area is 0.9 of the area.
            if (TypeString == "Simple")
            {
                double ccDensity = this.Density;
                double ccModulusOfElasticity = this.ModulusOfElasticity;
                PriteNex.Material pMaterial = pFEM.AddMaterial();
                double ccRadius = this.RadiusAtHeight(pHeight);
                // The Y and Z bending inertias are equal for a circle, and the axial value is then
                // set to half of that figure.
                pMaterial.cMomentOfInertiaY = pMaterial.cMomentOfInertiaZ = Math.PI * Math.Pow(ccRadius, 4) / 4;
                pMaterial.cMomentOfInertiaAxial = pMaterial.cMomentOfInertiaY / 2;
                pMaterial.cPoissonsRatio = this.PoissonsRatio;
                pMaterial.cThermCoef = this.ThermalCoefficient;
                pMaterial.cDensity = ccDensity;
                pMaterial.cModulusOfElasticity = ccModulusOfElasticity;
                pMaterial.cCrossSectionArea = Math.PI * Math.Pow(ccRadius, 2);
                pMaterial.cShearAreaY = pMaterial.cShearAreaZ = pMaterial.cCrossSectionArea * 9 / 10;
                // Shear modulus G = E / (2(1 + ν)). With the schema defaults E 1,600,000 and ν
                // 0.23, G ≈ 650,407.
                pMaterial.cShearModulus = pMaterial.cModulusOfElasticity / (2 * (1 + pMaterial.cPoissonsRatio));
                // Moment capacities are zeroed and shear capacities fixed. Compression capacity
                // comes from the buckling table at pHeight, and tension is set to the same value.
                pMaterial.cCapMomentY = 0;
                pMaterial.cCapMomentZ = 0;
                pMaterial.cCapMomentX = 0;
                pMaterial.cCapShearY = 5000;
                pMaterial.cCapShearZ = 5000;
                pMaterial.cCapCompression = VerticalCapacityAtHeight(null, pHeight);
                pMaterial.cCapTension = pMaterial.cCapCompression;
                return pMaterial;
            }
            else  // Advanced
            {
                // Advanced: the tip and base materials are looked up by name among child
                // PPLMaterial elements, and either may be missing.
                PPLMaterial ccMaterialAtTop = GetMaterial(GetValueString("MaterialTip"));
                PPLMaterial ccMaterialAtBase = GetMaterial(GetValueString("MaterialBase"));

                // With neither material found, the caller gets a fresh, unpopulated material from
                // pFEM.
                if (ccMaterialAtTop == null)
                {
                    if (ccMaterialAtBase == null)
                    {
                        return pFEM.AddMaterial();
                    }
                    else
                    {
                        // With only the base material found, its FEM material is created and
                        // populated once and stored on the PPLMaterial; later calls return that
                        // same object for every height, with no blending.
                        if (ccMaterialAtBase.cFEM_Material == null)
                        {
                            ccMaterialAtBase.cFEM_Material = pFEM.AddMaterial();
                            ccMaterialAtBase.PopulateMaterial(ccMaterialAtBase.cFEM_Material);
                        }
                        return ccMaterialAtBase.cFEM_Material;
                    }
                }
                else if (ccMaterialAtBase == null)
                {
                    // This inner check can never be true, because this branch is only reached when
                    // the tip material is non-null.
                    if (ccMaterialAtTop == null)
                    {
                        return pFEM.AddMaterial();
                    }
                    else
                    {
                        // With only the tip material found, its cached FEM material is used in the
                        // same way as the base-only case.
                        if (ccMaterialAtTop.cFEM_Material == null)
                        {
                            ccMaterialAtTop.cFEM_Material = pFEM.AddMaterial();
                            ccMaterialAtTop.PopulateMaterial(ccMaterialAtTop.cFEM_Material);
                        }
                        return ccMaterialAtTop.cFEM_Material;
                    }

                }
                else
                {
                    PPLMain.DebugAssert(ccMaterialAtTop != null, "Assert Fails", "BuildMaterial");
                    PPLMain.DebugAssert(ccMaterialAtBase != null, "Assert Fails", "BuildMaterial");


                    // With both materials found, height is mapped to a 0–1 fraction of the length,
                    // and the Max guards against a zero length. Example: height 30 on a 60 length
                    // gives 0.5; height -5 clamps to 0, and height 75 clamps to 1.
                    double ccBlendFraction = pHeight / Math.Max(LengthInInches, .001);  // map 0 to 1
                    if (ccBlendFraction < 0) ccBlendFraction = 0;
                    if (ccBlendFraction > 1) ccBlendFraction = 1;
                    // Unlike the single-material cases, every blended call adds a new material to
                    // pFEM.
                    PriteNex.Material pMaterial = pFEM.AddMaterial();

                    PPLMaterial.PopulateBlendedMaterial(ccMaterialAtTop, ccMaterialAtBase, ccBlendFraction, pMaterial);


                    return pMaterial;
                }
            }  // end if not simple
        }  // end of BuildMaterial


        /// <summary>
        /// Returns the tip material's FEM material, creating and populating it on first use, or a
        /// fresh blank material from pFEM when MaterialTip matches no child.
        /// </summary>
        public PriteNex.Material BuildMaterialAtTip(FiniteElementBase pFEM)
        {
            PPLMaterial ccMaterialAtTop = GetMaterial(GetValueString("MaterialTip"));
            PPLMain.DebugAssert(ccMaterialAtTop != null, "Assert Fails", "BuildMaterialAtTip");

            if (ccMaterialAtTop == null)
            {
                return pFEM.AddMaterial();
            }
            else
            {
                if (ccMaterialAtTop.cFEM_Material == null)
                {
                    ccMaterialAtTop.cFEM_Material = pFEM.AddMaterial();
                    ccMaterialAtTop.PopulateMaterial(ccMaterialAtTop.cFEM_Material);
                }
                return ccMaterialAtTop.cFEM_Material;
            }
        }  // end of BuildMaterialAtTip


        /// <summary>
        /// Base-end counterpart of BuildMaterialAtTip, using the same create-once cache on the
        /// PPLMaterial.
        /// </summary>
        public PriteNex.Material BuildMaterialAtBase(FiniteElementBase pFEM)
        {
            PPLMaterial ccMaterialAtBase = GetMaterial(GetValueString("MaterialBase"));
            PPLMain.DebugAssert(ccMaterialAtBase != null, "Assert Fails", "BuildMaterialAtBase");

            if (ccMaterialAtBase == null)
            {
                return pFEM.AddMaterial();
            }
            else
            {
                if (ccMaterialAtBase.cFEM_Material == null)
                {
                    ccMaterialAtBase.cFEM_Material = pFEM.AddMaterial();
                    ccMaterialAtBase.PopulateMaterial(ccMaterialAtBase.cFEM_Material);
                }
                return ccMaterialAtBase.cFEM_Material;
            }
        }  // end of BuildMaterialAtBase


        /// <summary>
        /// Linear scan of direct children. With duplicate names the first match wins, and null is
        /// returned when nothing matches, including for the "&lt;unset&gt;" default unless a
        /// material has that name.
        /// </summary>
        public PPLMaterial GetMaterial(string pName)
        {
            foreach (PPLElement pChildElement in Children)
            {
                if (pChildElement is PPLMaterial)
                {
                    PPLMaterial ccMaterial = pChildElement as PPLMaterial;
                    if (ccMaterial.Name == pName)
                    {
                        return ccMaterial;
                    }
                }
            }
            return null;
        }


        public static void BuildSchema(PPLGridModel pModel)
        {
            // Builds the attribute definitions that the rest of the class reads by name, then
            // registers them under SchemaKey; the names here must match the strings used in
            // GetValueString and GetValueDouble calls.
            PPLGridModel.Object objDef = new PPLGridModel.Object();
            PPLGridModel.Attribute attrDef = null;

            objDef.cObjectName = SchemaKey;
            objDef.cLabelColor = System.Drawing.Color.LightGray;

            attrDef = objDef.AddAttrDef("Description", "Description of the segment", PPLGridModel.Attribute.ATTR_TYPE.STRING, 50);
            attrDef.DisplayedName = "Description";
            attrDef.cDefaultValue = "Material";

            attrDef = objDef.AddAttrDef("Name", "Name of the segment", PPLGridModel.Attribute.ATTR_TYPE.STRING, 50);
            attrDef.DisplayedName = "Name";
            attrDef.cDefaultValue = PPLSegment.cDefaultSegmentName;

            // CoordinateZ is the segment's base height, stored in inches and shown in feet or
            // meters; the default of -72 inches places the base below zero height.
            attrDef = objDef.AddAttrDef("CoordinateZ", "Height", PPLGridModel.Attribute.ATTR_TYPE.TRACKERZ, 10);
            attrDef.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_FEET_or_METERS;
            attrDef.DisplayedName = "Height (ft)";
            attrDef.cTrackerRangeMin = -2000;
            attrDef.cTrackerRangeMax = 6000;
            attrDef.cTrackingRate = 0.25;
            attrDef.cDefaultValue = "-72";
            attrDef.cFormat = "0.0##";

            // The Simple and Advanced values drive the branches in ModifyAttributeDisplay,
            // CriticalVerticalLoad and BuildMaterial, so renaming them breaks those string
            // comparisons.
            attrDef = objDef.AddAttrDef(attrDef, "Type", "Segment type", PPLGridModel.Attribute.ATTR_TYPE.ENUMERATED, 50);
            attrDef.ClearEnumValues();
            attrDef.AddEnumValue("Simple");
            attrDef.AddEnumValue("Advanced");
            attrDef.cDefaultValue = "Simple";

            attrDef = objDef.AddAttrDef("Color", "The color of the segment", PPLGridModel.Attribute.ATTR_TYPE.COLOR, 50);
            // Stored as the brush's string form; AddMesh3D converts it back with ColorConverter
            // and uses Silver if that conversion fails.
            attrDef.cDefaultValue = System.Windows.Media.Brushes.Tan.ToString();
            attrDef.DisplayedName = "Display Color";

            string ccDimensionsHeading = "Dimensions";

            // LengthInInches is the divisor in the taper, density, blend and per-inch weight
            // calculations; the tracker minimum of 0.25 keeps it positive when edited through the
            // grid.
            attrDef = objDef.AddAttrDef("LengthInInches", "Length", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            attrDef.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;
            attrDef.DisplayedName = "Length (in)";
            attrDef.cUnsigned = true;
            attrDef.cTrackerRangeMin = 0.25;
            attrDef.cTrackingRate = 0.25;
            attrDef.cDefaultValue = "60";
            attrDef.cFormat = "0.00";
            attrDef.cGroup = ccDimensionsHeading;

            // Only used when LapMode is Top or Bottom; PostCreateFromOriginal subtracts it when
            // stacking segments.
            attrDef = objDef.AddAttrDef("LapLengthInInches", "Lap Length", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            attrDef.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;
            attrDef.DisplayedName = "Lap Length (in)";
            attrDef.cUnsigned = true;
            attrDef.cTrackerRangeMin = 0.25;
            attrDef.cTrackingRate = 0.25;
            attrDef.cDefaultValue = "60";
            attrDef.cFormat = "0.00";
            attrDef.cGroup = ccDimensionsHeading;

            // PostCreateFromOriginal compares LapMode against the exact strings Top and Bottom;
            // None leaves the stacking height unchanged.
            attrDef = objDef.AddAttrDef("LapMode", "Lap Mode", PPLGridModel.Attribute.ATTR_TYPE.ENUMERATED, 10);
            attrDef.DisplayedName = "Lap Mode";
            attrDef.AddEnumValue("Top");
            attrDef.AddEnumValue("Bottom");
            attrDef.AddEnumValue("None");
            attrDef.cDefaultValue = "None";
            attrDef.cGroup = ccDimensionsHeading;

            // Tip radius also sets the cross section in Density.
            attrDef = objDef.AddAttrDef("RadiusAtTipInInches", "Radius at tip", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            attrDef.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;
            attrDef.DisplayedName = "Radius at Tip (in)";
            attrDef.cUnsigned = true;
            attrDef.cTrackerRangeMin = 0.25;
            attrDef.cTrackingRate = 0.25;
            attrDef.cDefaultValue = "8";
            attrDef.cFormat = "0.00";
            attrDef.cGroup = ccDimensionsHeading;

            attrDef = objDef.AddAttrDef("RadiusAtBaseInInches", "Radius at base", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            attrDef.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;
            attrDef.DisplayedName = "Radius at Base (in)";
            attrDef.cUnsigned = true;
            attrDef.cTrackerRangeMin = 0.25;
            attrDef.cTrackingRate = 0.25;
            attrDef.cDefaultValue = "8";
            attrDef.cFormat = "0.00";
            attrDef.cGroup = ccDimensionsHeading;

            attrDef = objDef.AddAttrDef("Weight", "Segment weight in pounds", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            attrDef.cDefaultValue = "500";
            attrDef.DisplayedName = "Segment Weight (lbs)";
            attrDef.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_POUNDS_display_as_POUNDS_or_KILOGRAMS;
            attrDef.cGroup = ccDimensionsHeading;


            string ccSectionHeading = "Section";
            // ModifyAttributeDisplay checks for Polygonal, and AddMesh3D checks for Round, to
            // decide whether Faces applies.
            attrDef = objDef.AddAttrDef(attrDef, "Shape", "Cross section shape", PPLGridModel.Attribute.ATTR_TYPE.ENUMERATED, 50);
            attrDef.ClearEnumValues();
            attrDef.AddEnumValue("Round");
            attrDef.AddEnumValue("Polygonal");
            attrDef.cDefaultValue = "Round";
            attrDef.cGroup = ccSectionHeading;

            // The grid allows 3 to 24 faces, but AddMesh3D draws at most 12.
            attrDef = objDef.AddAttrDef(attrDef, "Faces", "Number of polygon faces", PPLGridModel.Attribute.ATTR_TYPE.PLUSMINUS, 50);
            attrDef.DisplayedName = "Polygon Faces";
            attrDef.cUnsigned = true;
            attrDef.cTrackerRangeMin = 3;
            attrDef.cTrackerRangeMax = 24;
            attrDef.cDefaultValue = "8";
            attrDef.cGroup = ccSectionHeading;

            // Everything in this group is shown as AttrModNA for Advanced segments, via
            // ModifyAttributeDisplay.
            string ccCapacityHeading = "Capacity";
            attrDef = objDef.AddAttrDef("ThicknessTable", "The material thickness", PPLGridModel.Attribute.ATTR_TYPE.THICKNESS_TABLE, 10);
            attrDef.cDefaultValue = "Thick;0,0.25;";
            attrDef.DisplayedName = "Thickness";
            // Marked to stay editable in substitute mode, unlike attributes without this flag.
            attrDef.IncludeWhenSubstituting = true;
            attrDef.cGroup = ccCapacityHeading;

            attrDef = objDef.AddAttrDef("Modulus of Elasticity", "Modulus of elasticty for the material", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 50);
            attrDef.cDefaultValue = "1600000";
            attrDef.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_PSI_display_as_PSI_or_KILOPASCAL;
            attrDef.DisplayedName = "Modulus of Elasticity (psi)";
            attrDef.cFormat = "0.00###E+0";
            attrDef.cGroup = ccCapacityHeading;

            attrDef = objDef.AddAttrDef("PoissonsRatio", "Poisson's Ratio", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            attrDef.DisplayedName = "Poisson's Ratio";
            attrDef.cDefaultValue = "0.23";
            attrDef.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.NATIVE;
            attrDef.cFormat = "0.0####";
            attrDef.cUnsigned = true;
            attrDef.cGroup = ccCapacityHeading;

            attrDef = objDef.AddAttrDef("WindDragCoef", "Wind Drag Coefficient", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 50);
            attrDef.cDefaultValue = "0";
            attrDef.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.NATIVE;
            attrDef.DisplayedName = "Wind Drag Coef.";
            attrDef.cUnsigned = true;
            attrDef.cFormat = "0.0###";
            attrDef.cGroup = ccCapacityHeading;

            attrDef = objDef.AddAttrDef("ThermalCoefficient", "ThermalCoefficient", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            attrDef.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_THERMAL_COEFFICIENT;
            attrDef.cDefaultValue = "0.0000027";
            attrDef.cFormat = "0.00###E+0";
            attrDef.DisplayedName = "Thermal Coef ((in/in)/°f)";
            attrDef.cUnsigned = true;
            attrDef.cGroup = ccCapacityHeading;

            // Parsed into cMomentCapacity by BendingMomentCapacityAtHeight.
            attrDef = objDef.AddAttrDef("MomentCapacityTable", "The moment capacity table", PPLGridModel.Attribute.ATTR_TYPE.MOMENT_TABLE, 10);
            attrDef.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_FTLBS_display_as_FTLBS_or_NEWTONMETERS;
            attrDef.cDefaultValue = "Moment;0,50000;";
            attrDef.DisplayedName = "Moment Cap (ft-lb)";
            attrDef.cGroup = ccCapacityHeading;

            // Parsed into cVerticalCapacity by VerticalCapacityAtHeight, which
            // CriticalVerticalLoad and the Simple material's compression capacity use.
            attrDef = objDef.AddAttrDef("BucklingCapacityTable", "The buckling capacity table", PPLGridModel.Attribute.ATTR_TYPE.BUCKLING_TABLE, 10);
            attrDef.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_POUNDS_display_as_POUNDS_or_NEWTONS;
            attrDef.cDefaultValue = "Buckling;0,5000;";
            attrDef.DisplayedName = "Tot Vert Cap (lbs)";
            attrDef.cGroup = ccCapacityHeading;

            string ccMaterialsHeading = "Materials";

            // Holds the name of a child PPLMaterial; GetMaterial resolves it, and "<unset>"
            // normally matches nothing.
            attrDef = objDef.AddAttrDef("MaterialTip", "Material Tip", PPLGridModel.Attribute.ATTR_TYPE.CHILD_MATERIAL_NAME, 50);
            attrDef.DisplayedName = "Material at Tip";
            attrDef.cDefaultValue = "<unset>";
            attrDef.cGroup = ccMaterialsHeading;

            attrDef = objDef.AddAttrDef("MaterialBase", "Material Base", PPLGridModel.Attribute.ATTR_TYPE.CHILD_MATERIAL_NAME, 50);
            attrDef.DisplayedName = "Material at Base";
            attrDef.cDefaultValue = "<unset>";
            attrDef.cGroup = ccMaterialsHeading;

            // No default value is assigned to this enumeration here.
            attrDef = objDef.AddAttrDef(attrDef, "Blend by", "Blending Function", PPLGridModel.Attribute.ATTR_TYPE.ENUMERATED, 50);
            attrDef.ClearEnumValues();
            attrDef.AddEnumValue("Height");
            attrDef.AddEnumValue("Radius");
            attrDef.AddEnumValue("Area");
            attrDef.AddEnumValue("Area Squared");
            attrDef.cGroup = ccMaterialsHeading;

            pModel.cObjects.Add(PPLSegment.SchemaKey, objDef);
        }  // end of BuildSchema


        /// <summary>
        /// Example: the defaults of 500 lb and 60 in give about 8.33 lb per inch; a zero length
        /// gives an infinite or NaN result under double arithmetic.
        /// </summary>
        public double WeightLbsPerIn()
        {
            return GetValueDouble("Weight") / GetValueDouble("LengthInInches");
        }

        /// <summary>
        /// Base height plus half the length, i.e. the mid-height of the segment. Example: base 0
        /// and length 60 give 30.
        /// </summary>
        public override double GetForceHeightFromButt()
        {
            double centerOfSegment = GetRealWorldHeightFromButt();
            double segmentLength = LengthInInches;
            return centerOfSegment + (segmentLength / 2.0);
        }

        public override string SynthDisplayedName( DISPLAY_NAME_MODE pMode )
        { 
            // A blank or whitespace-only name falls back to the description; segments outside the
            // catalog also get their base height appended in the current unit convention.
            string ccResult = GetValueString("Name");
            if (ccResult.Trim() == string.Empty)
            {
                ccResult = DescriptionString;
            }
            if (IsInCatalog() == false)
            {
                if (PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.ENGLISH)
                {
                    // The "0.0##" format keeps one to three decimals, so 10 prints as "10.0" and
                    // 10.25 as "10.25".
                    ccResult = ccResult + " H:" + PPLGridModel.Attribute.InchesToFeet(CoordinateZ).ToString("0.0##") + " ft";
                }
                else
                {
                    ccResult = ccResult + " H:" + PPLGridModel.Attribute.InchesToMeters(CoordinateZ).ToString("0.0##") + " M";
                }
            }
            return ccResult;
        }

        public override int ImageIndex(PPLMain pPPLMain, DISPLAY_NAME_MODE pMode)
        {
            // Returns the same image index for every display mode.
            return 32;
        }


        public override double GetRealWorldHeightFromButt()
        {
            // The segment's real-world height is its base height, CoordinateZ.
            return CoordinateZ;
        }

        public double BendingMomentCapacityAtHeight(LoadAnalysisConstants pLAC, double pHeightRelativeToBase)
        {
            // The table text is parsed only once; later calls reuse the parsed pairs until
            // ClearCachedValues resets the field, so edits to the attribute are not seen before
            // then.
            if (cMomentCapacity == null)
            {
                cMomentCapacity = new TableDataPairEdit.DataPairSet();
                cMomentCapacity.ParseTokens( GetValueAndConvertToString("MomentCapacityTable"));
            }

            return cMomentCapacity.GetValueAtPositionInInches(pHeightRelativeToBase);
        }
        public double VerticalCapacityAtHeight(LoadAnalysisConstants pLAC, double pHeightRelativeToBase)
        {
            // Same lazy parse-and-cache pattern as the moment table, using the buckling table
            // attribute.
            if (cVerticalCapacity == null)
            {
                cVerticalCapacity = new TableDataPairEdit.DataPairSet();
                cVerticalCapacity.ParseTokens( GetValueAndConvertToString("BucklingCapacityTable"));
            }

            return cVerticalCapacity.GetValueAtPositionInInches(pHeightRelativeToBase);
        }

        public override void ClearCachedValues()
        {
            // Setting both caches to null makes the next capacity lookup parse the current table
            // text again; the base class then clears its own caches.
            cMomentCapacity = null;
            cVerticalCapacity = null;
            base.ClearCachedValues();
        }


        public override bool FilterableByHeightOrAngle()
        {
            return true;
        }

        //**************************************************************************************************
        // 3D Mesh Interactions
        //**************************************************************************************************


        public override void AddMesh3D(
                                        Model3DGroup pGroup,
                                        double pPoleTiltDirection,
                                        double pPoleTiltAmountInRadians,
                                        double pPoleOffsetDirection,
                                        double pPoleOffset,
                                        double pPoleSettingDepth)
        {
            double ccRadiusAtBase = this.RadiusAtBaseInInches;
            double ccRadiustAtTip = this.RadiusAtTipInInches;
            double ccHeight = this.LengthInInches;
            int ccFaces = GetValueInt("Faces");
            // Round sections always use 12 faces; polygonal ones are clamped to 3–12. Example:
            // Faces 24 becomes 12, and Faces 2 becomes 3.
            if (GetValueString("Shape") == "Round")
            {
                ccFaces = 12;
            }
            ccFaces = Math.Max(3, Math.Min(ccFaces, 12));

            PPLMeshHelper ccHelper = new PPLMeshHelper(
                                                        pPoleTiltDirection, 
                                                        pPoleTiltAmountInRadians,
                                                        pPoleOffsetDirection,
                                                        pPoleOffset,
                                                        pPoleSettingDepth );
        
            // The cylinder runs from the tip radius to the base radius over the segment length,
            // placed at CoordinateZ and posed by the pole's tilt, offset and setting depth given
            // to the helper.
            MeshGeometry3D mesh = ccHelper.Cylinder(
                                                    ccFaces,
                                                    ccRadiustAtTip,
                                                    ccRadiusAtBase,
                                                    ccHeight,
                                                    0,
                                                    CoordinateZ,
                                                    0);

            string ccColorString = GetValueString("Color");
            Brush ccColor = System.Windows.Media.Brushes.Silver;
  
            // Any failure to parse the stored color string falls back to Silver; only the R, G and
            // B channels are copied, so alpha is dropped.
            System.Drawing.ColorConverter cv = new System.Drawing.ColorConverter();
            try
            {
                System.Drawing.Color ccConvertedColor = (System.Drawing.Color)cv.ConvertFromString(ccColorString);
                ccColor = new SolidColorBrush(System.Windows.Media.Color.FromRgb(ccConvertedColor.R, ccConvertedColor.G, ccConvertedColor.B));
            }
            catch
            {
                ccColor = Brushes.Silver;
            }


            DiffuseMaterial materialPole = new DiffuseMaterial(ccColor);
            GeometryModel3D ccTheModel = null;
            // A highlighted segment is drawn with the shared highlight material, but the plain
            // material is still recorded in DisplayedMaterials.
            if (this.Highlighted)
            {
                ccTheModel = new GeometryModel3D(mesh, PPLElement.GetHighlightMaterial());
            }
            else
            {
                ccTheModel = new GeometryModel3D(mesh, materialPole);
            }
            DisplayedGeometries.Add(ccTheModel);
            DisplayedMaterials.Add(materialPole);
            pGroup.Children.Add(ccTheModel);

            // Children are drawn with the same pole pose, so attached items follow the pole's tilt
            // and offset.
            foreach (PPLElement pElem in Children)
            {
                pElem.AddMesh3D(pGroup,
                                pPoleTiltDirection,
                                pPoleTiltAmountInRadians,
                                pPoleOffsetDirection,
                                pPoleOffset,
                                pPoleSettingDepth);
            }
        }  // end of AddMesh3D


        public override void AddLabels3D(Model3DGroup pGroup, 
                                            double pPoleTiltDirection, 
                                            double pPoleTiltAmountInRadians,
                                            double pPoleOffsetDirection, 
                                            double pPoleOffset,
                                            double pPoleSettingDepth)
        {
            // The segment draws no label of its own and only forwards to its children with the
            // same pole pose.
            foreach (PPLElement pElem in Children)
            {
                pElem.AddLabels3D(pGroup, 
                                    pPoleTiltDirection,
                                    pPoleTiltAmountInRadians,
                                    pPoleOffsetDirection,
                                    pPoleOffset,  
                                    pPoleSettingDepth);
            }
        }  // end of AddLabels3D


        //**************************************************************************************************
        // Report Creation Helpers
        //**************************************************************************************************

        public override bool FillElementInfo(ReportItems.ElementInfo pElementInfo, PoleLoadInfo pPoleLoadInfo)
        {
            // Description and type are filled only when both arguments are non-null; the method
            // returns false in every case.
            if (pElementInfo != null && pPoleLoadInfo != null)
            {
                pElementInfo.Description = this.DescriptionString;
                pElementInfo.Type = this.GetSchemaKey();
                return false;
            }
            return false;
        }



    }  // end of class PPLSegment
}  // end of namespace LanlaNex
