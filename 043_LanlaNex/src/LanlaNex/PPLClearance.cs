/*
 * Models a clearance item that sits under a span, drawing a translucent blue envelope along that
 * span in the 3D view and holding minimum, nominal and maximum sag values. AddTransparentMesh3D
 * checks the Render flag, the span's filter and the height filter, then reads the span geometry;
 * when SagMaximum is still zero it calls SetSags, which fills the sags from the parent span's sag
 * engine in Automatic mode. BuildSchema registers the attribute definitions under SchemaKey, and
 * ReloadClearanceGroups later rewrites the Group choices from the static gClearance. Weight and
 * wind area come only from the element's children.
 */
using System;
using System.Windows.Media.Media3D;
using System.Windows.Media;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Drawing;

namespace LanlaNex
{
    public class PPLClearance : PPLElement
    {
        /// <summary>
        /// Key under which BuildSchema registers the object definition; ReloadClearanceGroups looks
        /// the definition up by the same key, so BuildSchema must run first.
        /// </summary>
        public static String SchemaKey = "Clearance";

        public int cImageIndex = 51;

        /// <summary>
        /// Notes and linked URIs are the child types registered here.
        /// </summary>
        public PPLClearance( PPLSchema pSchema )
            : base( pSchema )
        {
            LegalChildren_Add( typeof( PPLNotes ) );
            LegalChildren_Add( typeof( PPLLinkedURI ) );
        }
        /// <summary>
        /// The envelope is built only when Render is true and the parent is a span; an element with
        /// any other parent skips straight to the base call. Every early return also skips the base
        /// call, so children of a filtered-out clearance are not drawn either.
        /// </summary>
        public override void AddTransparentMesh3D( LoadAnalysisConstants pLAC, System.Windows.Media.Media3D.Model3DGroup pGroup, double pPoleTiltDirection, double pPoleTiltAmountInRadians, double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth )
        {
            if( !GetValueBoolean( "Render" ) )
                return;

            if( Parent is PPLSpan )
            {
                PPLSpan span = Parent as PPLSpan;
                if( span.Parent is PPLSpanBundle )
                {
                    return;// this is no longer supported
                }

                if( !span.FilterShow )
                    return;

                Point3D lOrigin = span.GetRealWorldSpanOrigin();
                // When height filtering is on, a span origin whose Y lies outside the closed range
                // gFilterMin to gFilterMax marks the element as filtered and stops drawing.
                if( PoleSideView.gHeightFilteringEnabled )
                {
                    if( lOrigin.Y < PoleSideView.gFilterMin || lOrigin.Y > PoleSideView.gFilterMax )
                    {
                        FilterAppliedToAnyElement = true;
                        cHeightFilterApplied = true;
                        return;
                    }
                }


                Double lHorizontalAngleInRadians = span.GetRealWorldCoordinateA();// Real-world coordinate system.
                Double lSpanDistance = span.GetValueDouble( "SpanDistanceInInches" );
                // Spans shorter than half an inch draw nothing, which keeps the envelope from
                // being built between two nearly equal points.
                if( lSpanDistance < 0.5 )
                    return;


                // The span end is placed in the horizontal plane using the real-world angle: sine
                // along X, minus cosine along Z, so an angle of zero points toward negative Z. The
                // height comes from the span's SpanEndHeightDelta.
                Point3D lSpanEnd = new Point3D( lOrigin.X + Math.Sin( lHorizontalAngleInRadians ) * lSpanDistance, lOrigin.Y + span.GetValueDouble( "SpanEndHeightDelta" ), lOrigin.Z - Math.Cos( lHorizontalAngleInRadians ) * lSpanDistance );

                PPLMeshHelper lMeshHelper = new PPLMeshHelper( pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth );

                // The 0.2 opacity keeps the envelope see-through so the conductor inside it stays
                // visible.
                DiffuseMaterial lDiffuseMaterial = new DiffuseMaterial( new SolidColorBrush( Colors.Blue ) { Opacity = 0.2 } );

                Double lDiameter = span.GetValueDouble( "ConductorDiameter" );
                Double lVerticalDeflection = GetValueDouble( "SagMaximum" );
                // A zero SagMaximum triggers SetSags, but SetSags writes only in Automatic mode,
                // so a Manual or External clearance with zero sag stays at zero.
                if( lVerticalDeflection == 0 )
                {
                    SetSags( pLAC );
                    lVerticalDeflection = GetValueDouble( "SagMaximum" );
                }
                // Example: a SagMaximum of 30 in and a 1.0 in conductor diameter give a vertical
                // deflection of 30.5 in.
                lVerticalDeflection += lDiameter / 2; // load modeler reports sag to center, clearance is measured to edge

                GeometryModel3D lTube = new GeometryModel3D( lMeshHelper.SpanEnvelope( 12, lDiameter, lVerticalDeflection, lOrigin, lSpanEnd ), lDiffuseMaterial );

                // The geometry and material are also kept in DisplayedGeometries and
                // DisplayedMaterials, besides being added to the caller's group.
                DisplayedGeometries.Add( lTube );
                DisplayedMaterials.Add( lDiffuseMaterial );

                pGroup.Children.Add( lTube );
            }

            base.AddTransparentMesh3D( pLAC, pGroup, pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth );

        }
        /// <summary>
        /// There is no solid mesh; the clearance is drawn only as the transparent envelope.
        /// </summary>
        public override void AddMesh3D( System.Windows.Media.Media3D.Model3DGroup pGroup, double pPoleTiltDirection, double pPoleTiltAmountInRadians, double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth )
        {

        }
        /// <summary>
        /// No 3D labels are produced for a clearance.
        /// </summary>
        public override void AddLabels3D( System.Windows.Media.Media3D.Model3DGroup pGroup, double pPoleTiltDirection, double pPoleTiltAmountInRadians, double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth )
        {

        }

        /// <summary>
        /// Returns OK only when the dialog ends with OK and its Tag is still a PPLClearance; any
        /// other outcome gives Cancel. The using block disposes the form on both paths.
        /// </summary>
        public override DialogResult CreateNewElementFromScratchOrSubstitute( PPLMain pParentWindow, bool pCreate )
        {
            using( PPLNewElementForm lForm = new PPLNewElementForm( pParentWindow, this, pCreate ) )
            {
                pParentWindow.SetToolFormPosition( lForm, false );
                lForm.Tag = this;
                if( lForm.ShowDialog() == DialogResult.OK && lForm.Tag is PPLClearance )
                    return DialogResult.OK;
                return DialogResult.Cancel;
            }
        }


        /// <summary>
        /// Works only in Automatic mode with a span parent; otherwise, or when the span returns no
        /// engine, the stored sags are left as they were. Each catenary's D is multiplied by 12 to
        /// match the inch storage declared in BuildSchema; for example, D = 2.5 is stored as 30.
        /// </summary>
        public void SetSags( LoadAnalysisConstants pLAC )
        {
            if (GetValueString("Mode") == "Automatic")
            {
                if (Parent is PPLSpan)
                {
                    LanteRio.LanteRioEngine lSagsForClearanceAnalysis = ((PPLSpan)Parent).GetSagsForClearanceAnalysis(pLAC);
                    if (lSagsForClearanceAnalysis != null)
                    {
                        SetValue("SagMinimum", lSagsForClearanceAnalysis.cMinTempCatenary.D * 12);
                        SetValue("SagNominal", lSagsForClearanceAnalysis.cNominalCatenary.D * 12);
                        SetValue("SagMaximum", lSagsForClearanceAnalysis.cMaxTempCatenary.D * 12);
                    }
                }
            }
        }

        /// <summary>
        /// Contributes no area itself, so the result is 0 when pIncludeChildren is false and the
        /// children's sum otherwise.
        /// </summary>
        public override double ProjectedWindArea(LoadAnalysisConstants pLAC, bool pIncludeChildren)
        {
            double lArea = 0.0;

            if (pIncludeChildren)
                foreach (PPLElement lChild in Children)
                    lArea += lChild.ProjectedWindArea(pLAC, pIncludeChildren);

            return lArea;
        }

        /// <summary>
        /// Same pattern as ProjectedWindArea: the element weighs nothing itself and only sums its
        /// children's weight when asked.
        /// </summary>
        public override double ElementWeightInLbs(LoadAnalysisConstants pLAC, bool pIncludeChildren)
        {
            double lWeight = 0.0;

            if (pIncludeChildren)
                foreach (PPLElement lChild in Children)
                    lWeight += lChild.ElementWeightInLbs(pLAC, pIncludeChildren);

            return lWeight;
        }

        public override string GetSchemaKey()
        {
            return SchemaKey;
        }
        public override int ImageIndex(PPLMain pPPLMain, DISPLAY_NAME_MODE pMode)
        {
            return cImageIndex;
        }

        public override Boolean ConstrainCoordinates(string pPrimaryAttribute)
        {
            return false;
        }
        /// <summary>
        /// The base PopulateClearanceSags does nothing; behaviour comes only from a subclass
        /// assigned to gClearanceSagProvider.
        /// </summary>
        public class ClearanceSagProvider
        {
            public virtual void PopulateClearanceSags(PPLClearance pClearance) { }
        }
        public static ClearanceSagProvider gClearanceSagProvider = null;
        public static Clearance gClearance = null;

        /// <summary>
        /// Dereferences gClearance and the registered schema entry without checks, so both must
        /// exist. The first group name becomes the default; an empty group list leaves the default
        /// as an empty string.
        /// </summary>
        public static void ReloadClearanceGroups(PPLGridModel pModel )
        {
            PPLGridModel.Attribute lAttribute = pModel.cObjects[SchemaKey].GetAttrByName("Group");
            lAttribute.ClearEnumValues();
            lAttribute.cDefaultValue = String.Empty;

            foreach (Clearance.ClearanceGroup lGroup in gClearance.cClearanceGroups)
            {
                if (lAttribute.cDefaultValue == String.Empty)
                    lAttribute.cDefaultValue = lGroup.Name;

                lAttribute.AddEnumValue(lGroup.Name);
            }
        }
        public override AttributeDisplayModification ModifyAttributeDisplay(PPLGridModel.Attribute pAttribute)
        {
            // In Automatic mode every attribute whose name starts with "Sag" is shown as not
            // applicable, since SetSags computes those values. Returning null leaves other
            // attributes unchanged.
            if (pAttribute.cAttrName.StartsWith("Sag"))
                if (GetValueString("Mode") == "Automatic")
                    return AttrModNA(null);

            return null;
        }

        public static void BuildSchema( PPLGridModel pModel )
        {
            PPLGridModel.Object lObj = new PPLGridModel.Object();
            lObj.cObjectName = SchemaKey;
            lObj.cLabelColor = System.Drawing.Color.Yellow;

            PPLGridModel.Attribute a;
            a = lObj.AddAttrDef( "Description", "Description of the clearance item", PPLGridModel.Attribute.ATTR_TYPE.STRING, 10 );
            a.cDefaultValue = "Clearance";

            a = lObj.AddAttrDef( "Group", "The clearance group", PPLGridModel.Attribute.ATTR_TYPE.ENUMERATED, 10 );
            a.DisplayedName = "Clearance Group";
            a.ClearEnumValues();
            // Without a loaded gClearance the Group choices fall back to four fixed names with the
            // default "<Unset>"; otherwise they mirror gClearance in the same way
            // ReloadClearanceGroups does.
            if (gClearance == null)
            {
                a.AddEnumValue("Power Zone");
                a.AddEnumValue("Comm Zone");
                a.AddEnumValue("Power Guy");
                a.AddEnumValue("Comm Guy");
                a.cDefaultValue = "<Unset>";
            }
            else
            {
                a.cDefaultValue = String.Empty;

                foreach (Clearance.ClearanceGroup lGroup in gClearance.cClearanceGroups)
                {
                    if (a.cDefaultValue == String.Empty)
                        a.cDefaultValue = lGroup.Name;

                    a.AddEnumValue(lGroup.Name);
                }

            }

            a = lObj.AddAttrDef( "Render", "Render", PPLGridModel.Attribute.ATTR_TYPE.BOOLEAN, 10 );
            a.DisplayedName = "Render in 3D view";
            // Rendering is off by default, so no envelope appears until a user turns it on.
            a.cDefaultValue = "No";

            a = lObj.AddAttrDef( "Mode", "The population", PPLGridModel.Attribute.ATTR_TYPE.ENUMERATED, 10 );
            a.DisplayedName = "Population Mode";
            a.AddEnumValue( "Manual" );
            a.AddEnumValue( "Automatic" );
            a.AddEnumValue( "External" );
            // New clearances default to Automatic, which makes SetSags fill their sags and marks
            // the sag fields not applicable in the grid.
            a.cDefaultValue = "Automatic";


            a = lObj.AddAttrDef( "SagMinimum", "The vertical deflection minimum", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10 );
            // Sags are stored in inches and displayed in feet or meters, the unit SetSags and the
            // envelope code both work in.
            a.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_FEET_or_METERS;
            a.DisplayedName = "Sag Minimum (ft)";
            a.cFormat = "0.00";
            a.cDefaultValue = "0.00";

            a = lObj.AddAttrDef( "SagNominal", "The vertical deflection nominal", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10 );
            a.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_FEET_or_METERS;
            a.DisplayedName = "Sag Nominal (ft)";
            a.cFormat = "0.00";
            a.cDefaultValue = "0.00";

            a = lObj.AddAttrDef( "SagMaximum", "The vertical deflection maximum", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10 );
            a.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_FEET_or_METERS;
            a.DisplayedName = "Sag Maximum (ft)";
            a.cFormat = "0.00";
            a.cDefaultValue = "0.00";


            pModel.cObjects.Add( SchemaKey, lObj );
        }


        public override String SynthDisplayedName( DISPLAY_NAME_MODE pMode )
        {
            // Example: group "Power Zone" and description "Clearance" give "Power Zone Clearance".
            return GetValueString("Group") + " " + DescriptionString;
        }

        public override double GetRealWorldCoordinateA()
        {
            return 0d;
        }

        public override double GetRealWorldHeightFromButt()
        {
            return -2d;
        }

        public override bool FillElementInfo(ReportItems.ElementInfo pElementInfo, PoleLoadInfo pPoleLoadInfo)
        {
            // A null argument returns false with nothing filled; the filled path returns false as
            // well.
            if (pElementInfo == null || pPoleLoadInfo == null)
                return false;

            pElementInfo.Description = DescriptionString;
            pElementInfo.Type = GetSchemaKey();
            pElementInfo.SubType = "Clearance";
            pElementInfo.Owner = "<Undefined>";

            return false;
        }

    }
}
