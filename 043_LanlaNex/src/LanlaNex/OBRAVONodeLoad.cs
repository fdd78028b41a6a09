/*
 * Defines a node load element that applies a force along X, Y and Z and a moment about each axis
 * at its parent node. BuildSchema declares these six values, and SynthDisplayedName summarises the
 * non-zero ones after the name or description. AddMesh3D draws one arrow along the force
 * direction. It does so only when the filter shows the element and SetRendering, which walks up
 * the ancestors, leaves rendering on. That rendering flag is stored in a field that AddLabels3D
 * later reads. The element's own weight and wind area are zero.
 */
using System;
using System.Linq;
using System.Windows.Media.Media3D;
using System.Windows.Forms;

namespace LanlaNex
{
    public class PPLNodeLoad : OBRAVOElement
    {
        public static string SchemaKey = "NodeLoad";

        public override double ProjectedWindArea(LoadAnalysisConstants pLAC , bool pIncludeChildren)
        {
            // NodeLoads and node constraints are usually small, so make ProjectedWindArea = 0; they probably don't even render.
            double res = 0.0;

            // Have to add the children objects.
            if (pIncludeChildren)
            {
                // Only the children's areas are summed, recursively, and the element itself adds
                // zero.
                foreach (OBRAVOElement x in Children)
                {
                    res += x.ProjectedWindArea(pLAC , pIncludeChildren);
                }
            }
            return res;
        }

        public override double ElementWeightInLbs(LoadAnalysisConstants pLAC , bool pIncludeChildren)
        {
            // NodeLoads and node constraints are usually small, so make ElementWeightInLbs = 0;
            double res = 0.0;

            // Have to add the children objects.
            if (pIncludeChildren)
            {
                // Only the children's weights are summed, and the element itself adds zero.
                foreach (OBRAVOElement x in Children)
                {
                    res += x.ElementWeightInLbs(pLAC , pIncludeChildren);
                }
            }
            return res;
        }

        public override DialogResult CreateNewElementFromScratchOrSubstitute(LanlaNex.PPLMain pParentWindow, bool pCreate)
        {
            // The form is disposed by the using block on every return path.
            using (OBRAVONewElementForm form = new OBRAVONewElementForm(pParentWindow , this , pCreate))
            {
                pParentWindow.SetToolFormPosition(form , false);
                form.Tag = this;
                // Returns OK only when the dialog ends with OK and the form's Tag then holds an
                // OBRAVONodeLoad. Every other outcome returns Cancel.
                if (form.ShowDialog() == DialogResult.OK)
                {
                    if (form.Tag is OBRAVONodeLoad)
                    {
                        return DialogResult.OK;
                    }
                }
                return DialogResult.Cancel;
            }
        }

        /// <summary>
        /// This flag starts true and is rewritten by SetRendering on every AddMesh3D pass.
        /// AddLabels3D reads whatever value the last mesh pass left.
        /// </summary>
        Boolean cRenderingOn = true;

        public PPLNodeLoad(OBRAVOSchema pSchema):base(pSchema)
        {
            LegalChildren_Add(typeof(OBRAVONotes)); // OBRAVONotes and derived classes are legal for this object.
            LegalChildren_Add(typeof(OBRAVOLinkedURI)); // OBRAVOLinkedURI and derived classes are legal for this object.
        }

        public override string GetSchemaKey()
        {
            return SchemaKey;
        }

        public static void BuildSchema(OBRAVOGridModel pModel)
        {
            // Builds a new schema object, which is added to the model only after all of its
            // attributes are defined.
            OBRAVOGridModel.Object oEA = new OBRAVOGridModel.Object();
            oEA.cObjectName = SchemaKey;
            oEA.cLabelColor = System.Drawing.Color.ForestGreen;


            OBRAVOGridModel.Attribute aDescription = oEA.AddAttrDef("Description" , "Description of the " , OBRAVOGridModel.Attribute.ATTR_TYPE.STRING , 50);
            aDescription.DisplayedName = "Description";
            aDescription.cDefaultValue = "Applied Load";

            OBRAVOGridModel.Attribute aName = oEA.AddAttrDef("Name" , "Name of the load" , OBRAVOGridModel.Attribute.ATTR_TYPE.STRING , 50);
            aName.DisplayedName = "Name";
            aName.cDefaultValue = "";

            // Forces are stored in pounds and may be displayed in newtons.
            OBRAVOGridModel.Attribute aLoadX = oEA.AddAttrDef("LoadX" , "Applied load in the X axis" , OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT , 50);
            aLoadX.DisplayedName = "Load X lbs";
            aLoadX.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_POUNDS_display_as_POUNDS_or_NEWTONS;
            aLoadX.cFormat = "0.00###E+0";
            aLoadX.cDefaultValue = "0.0";

            OBRAVOGridModel.Attribute aLoadY = oEA.AddAttrDef("LoadY" , "Applied load in the Y axis" , OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT , 50);
            aLoadY.DisplayedName = "Load Y lbs";
            aLoadY.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_POUNDS_display_as_POUNDS_or_NEWTONS;
            aLoadY.cFormat = "0.00###E+0";
            aLoadY.cDefaultValue = "0.0";

            OBRAVOGridModel.Attribute aLoadZ = oEA.AddAttrDef("LoadZ" , "Applied load in the Z axis" , OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT , 50);
            aLoadZ.DisplayedName = "Load Z lbs";
            aLoadZ.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_POUNDS_display_as_POUNDS_or_NEWTONS;
            aLoadZ.cFormat = "0.00###E+0";
            aLoadZ.cDefaultValue = "0.0";


            // Moments are stored in foot-pounds and may be displayed in newton-metres.
            OBRAVOGridModel.Attribute aMomentX = oEA.AddAttrDef("MomentX" , "Applied Moment in the XX axis" , OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT , 50);
            aMomentX.DisplayedName = "Moment X (ft-lb)";
            aMomentX.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_FTLBS_display_as_FTLBS_or_NEWTONMETERS;
            aMomentX.cFormat = "0.00###E+0";
            aMomentX.cDefaultValue = "0.0";

            OBRAVOGridModel.Attribute aMomentY = oEA.AddAttrDef("MomentY" , "Applied Moment in the YY axis" , OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT , 50);
            aMomentY.DisplayedName = "Moment Y (ft-lb)";
            aMomentY.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_FTLBS_display_as_FTLBS_or_NEWTONMETERS;
            aMomentY.cFormat = "0.00###E+0";
            aMomentY.cDefaultValue = "0.0";

            OBRAVOGridModel.Attribute aMomentZ = oEA.AddAttrDef("MomentZ" , "Applied Moment in the ZZ axis" , OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT , 50);
            aMomentZ.DisplayedName = "Moment Z (ft-lb)";
            aMomentZ.cDisplayUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_FTLBS_display_as_FTLBS_or_NEWTONMETERS;
            aMomentZ.cFormat = "0.00###E+0";
            aMomentZ.cDefaultValue = "0.0";

            pModel.cObjects.Add(SchemaKey , oEA);
        }

        //
        // The synthesized name builder. These strings are shown in the element grid
        // to summarize the element's configuration.
        //
        private String DisplayAppliedLoad(String pLabel , String pAttrName)
        {
            double dRes = GetValueDouble(pAttrName);
            // Values that round to zero at 3 decimals, such as 0.0004, are left out of the
            // summary.
            if (Math.Round(dRes , 3) == 0.0)
            {
                return String.Empty;
            }

            // For example, a LoadX of 1500 pounds, shown in pounds, appears as "LX:1.50E+3 ".
            return pLabel + ReportItems.ReportingUnitsConversion.PoundsOrNewtons(dRes).ToString("0.00###E+0") + " ";
        }

        private String DisplayAppliedMoment(String pLabel , String pAttrName)
        {
            double dRes = GetValueDouble(pAttrName);
            if (Math.Round(dRes , 3) == 0.0)
            {
                return String.Empty;
            }

            // The moment is converted to foot-pounds or newton-metres, depending on the reporting
            // units, before formatting.
            return pLabel + ReportItems.ReportingUnitsConversion.FootLbsOrNewtonMeters(dRes).ToString("0.00###E+0") + " ";
        }

        public override String SynthDisplayedName(DISPLAY_NAME_MODE pMode)
        {
            String sRes = String.Empty;

            // Each axis adds text only when its value is not zero. With all defaults, only the
            // name or description remains, followed by two spaces.
            sRes += DisplayAppliedLoad("LX:" , "LoadX");
            sRes += DisplayAppliedLoad("LY:" , "LoadY");
            sRes += DisplayAppliedLoad("LZ:" , "LoadZ");

            sRes += DisplayAppliedMoment("MX:" , "MomentX");
            sRes += DisplayAppliedMoment("MY:" , "MomentY");
            sRes += DisplayAppliedMoment("MZ:" , "MomentZ");

            String sName = GetValueString("Name");
            // A name that is empty or only whitespace falls back to the description.
            if (sName.Trim() == String.Empty)
            {
                sName = DescriptionString;
            }

            return sName + "  " + sRes;
        }

        public override Int32 ImageIndex(OBRAVOMain pOBRAVOMain , DISPLAY_NAME_MODE pMode)
        {
            return 85;
        }

        public override double GetRealWorldHeightFromButt()
        {
            if (Parent is OBRAVONode)
            {
                // The height is taken as slightly below the parent node's force height, so the two
                // values differ.
                return Parent.GetForceHeightFromButt() - 0.01; // Make the height off the ground slightly different from its parent node's height.
            }
            return 0.0;
        }

        public override Boolean ConstrainCoordinates(String pPrimaryAttribute)
        {
            return false;
        }

        public override Boolean FilterableByHeightOrAngle()
        {
            return true;
        }

        public Point3D GetVewportCoordinate()
        {
            // Without a node parent the element has no position of its own, so the origin is
            // returned.
            if (Parent is OBRAVONode)
            {
                return (Parent as OBRAVONode).GetViewportCoordinate();
            }
            return new Point3D(0.0 , 0.0 , 0.0);
        }

        //
        // Determine if the rendering is turned on or off by this element or an ancestor.
        //
        private void SetRendering()
        {
            // Rendering defaults to on when no ancestor decides otherwise.
            cRenderingOn = true;

            for (OBRAVOElement ele = this ; ele != null ; ele = ele.Parent)
            {
                Boolean res;
                // The walk starts at this element and climbs through its parents. The first
                // element whose OverrideRendering reads as true decides through its RenderLoads
                // value. An element where the read fails or returns false is passed over.
                if (ele.TryGetValueBoolean("OverrideRendering" , out res))
                {
                    if (res)
                    {
                        cRenderingOn = ele.GetValueBoolean("RenderLoads");
                        return;
                    }
                }
                // A lattice structure always decides, even without an override set. Because the
                // walk stops there, ancestors above the lattice are never consulted.
                if (ele is OBRAVOLatticeStructure)
                {
                    cRenderingOn = ele.GetValueBoolean("RenderLoads");
                    return;
                }
            }
        }

        /// <summary>
        /// Display the element.
        ///  Add element geometry which is part of THIS element.
        ///  Call AddMesh3D for each child of this element.
        ///      Children are elements owned by this element.
        /// </summary>
        /// <param name="pGroup"></param>
        public override void AddMesh3D(Model3DGroup pGroup, double pPoleTiltDirection, double pPoleTiltAmountInRadians, double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth)
        {
            FilterAppliedToThisElementReset();

            if (!FilterShow)
            {
                return;
            }

            // Runs after the filter check, so a filtered-out load leaves cRenderingOn at its
            // previous value.
            SetRendering(); // do or don't render depending on whether any ancestors decide to turn it off.
            if (!cRenderingOn)
            {
                return;
            }

            if (Parent is OBRAVONode)
            {
                Point3D vCenter = (Parent as OBRAVONode).GetViewportCoordinate();
                // The model axes are remapped to viewport axes in the same way as the node
                // constraint: X stays, model Z points up, and model Y becomes negative depth.
                Point3D vDir = new Point3D(GetValueDouble("LoadX") , GetValueDouble("LoadZ") , -GetValueDouble("LoadY"));
                double dD = Math.Sqrt(Math.Pow(vDir.X , 2) + Math.Pow(vDir.Y , 2) + Math.Pow(vDir.Z , 2));

                // A force no longer than 0.1 draws nothing. When drawn, the arrow is always 100
                // units long, pointing along the force; for example, a load of (0,0,5) in model
                // axes draws the arrow straight up.
                if (dD > 0.1) // has an applied load
                {
                    vDir.X = vCenter.X + (vDir.X / dD) * 100.0;
                    vDir.Y = vCenter.Y + (vDir.Y / dD) * 100.0;
                    vDir.Z = vCenter.Z + (vDir.Z / dD) * 100.0;

                    OBRAVOMeshHelper vMH = new OBRAVOMeshHelper(pPoleTiltDirection , pPoleTiltAmountInRadians , pPoleOffsetDirection , pPoleOffset , pPoleSettingDepth);
                    MeshGeometry3D vMesh = vMH.Arrow(vCenter , vDir , 8.0 , 0.6 , 3);
                    GeometryModel3D vGeometry = null;
                    DiffuseMaterial cMaterial = new DiffuseMaterial(System.Windows.Media.Brushes.ForestGreen); // Material is saved to use with highlighting.

                    if (Highlighted)
                    {
                        vGeometry = new GeometryModel3D(vMesh , GetHighlightMaterial());
                    }
                    else
                    {
                        vGeometry = new GeometryModel3D(vMesh , cMaterial);
                    }

                    DisplayedGeometries.Add(vGeometry);
                    DisplayedMaterials.Add(cMaterial);
                    pGroup.Children.Add(vGeometry);
                }
            }

            // Children are drawn whenever the load itself renders, even when the parent is not a
            // node.
            foreach (OBRAVOElement x in Children)
            {
                x.AddMesh3D(pGroup , pPoleTiltDirection , pPoleTiltAmountInRadians , pPoleOffsetDirection , pPoleOffset , pPoleSettingDepth);
            }
        }

        public override void AddLabels3D(Model3DGroup pGroup, double pPoleTiltDirection, double pPoleTiltAmountInRadians, double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth)
        {
            if (!FilterShow)
            {
                return;
            }

            // This uses the flag set in the preceding AddMesh3D call, so labels are skipped
            // whenever the mesh pass skipped the load.
            if (!cRenderingOn)
            {
                return;
            }
            //
            // All the children objects are text objects, label objects, and grip objects.
            //
            foreach (OBRAVOElement x in Children)
            {
                x.AddLabels3D(pGroup , pPoleTiltDirection , pPoleTiltAmountInRadians , pPoleOffsetDirection , pPoleOffset , pPoleSettingDepth);
            }
        }

        public override bool FillElementInfo(ReportItems.ElementInfo pElementInfo , PoleLoadInfo pPoleLoadInfo)
        {
            // Returns false if either argument is null, without touching the report item.
            if (pElementInfo == null || pPoleLoadInfo == null)
            {
                return false;
            }

            pElementInfo.Description = DescriptionString;
            pElementInfo.Type = GetSchemaKey();

            // Returns false even after filling the description and type.
            return false;
        }
    }
}
