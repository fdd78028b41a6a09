/*
 * Acts as the root "Scene" element of a pole model: it holds the soil description, the pole's
 * location, span targets and the surface/structure elevation vectors, and it accepts only poles
 * and multi-pole structures as children. Image queries and image operations walk the child tree
 * depth-first and act on each PPLPole they find. Serialize writes or reads its own fields in a
 * fixed order and then hands the rest to the base class. The 3D methods build WPF models into a
 * caller's Model3DGroup and also record each geometry and material in DisplayedGeometries and
 * DisplayedMaterials. The drawings cover a compass disc, exaggerated deflection bars or a ghost
 * pole, and a polar surface of bending use across wind angles. SetExageration sets the shared
 * exaggeration and label fields before the deflection drawings read them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Media3D;
using System.Windows.Media;

namespace LanlaNex
{
    public class PPLGroundLine : PPLElement
    {
        /// <summary>
        /// One elevation entry: an angle together with the surface and structure instances recorded
        /// for it, stored as an "Elevation" item inside the ground line's "Elevations" group.
        /// </summary>
        public class SurfaceStructureVector
        {
            public List<Clearance.SurfaceStructureInstance> cSurfaceStructurePoints = new List<Clearance.SurfaceStructureInstance>();
            public double cAngle;
            /// <summary>
            /// Writes or reads the angle first, then the "SurfacesAndStructures" child group. When
            /// storing, the group is written only if the list has items, so an empty list leaves no
            /// group and loads back as empty.
            /// </summary>
            public void   Serialize(PPLSerializer pSerializer)
            {
                pSerializer.Exchange("Angle", ref cAngle);
                if (pSerializer.Mode == PPLSerializer.SERIALIZE_MODE.STORING)
                {
                    if (cSurfaceStructurePoints.Count > 0)
                    {
                        PPLSerializerGroup ss = pSerializer.AddChildGroup("SurfacesAndStructures");
                        foreach (Clearance.SurfaceStructureInstance sss in cSurfaceStructurePoints)
                        {
                            PPLSerializer serializerSS = new PPLSerializer("SurfaceOrStructure");
                            ss.cSubItems.Add(serializerSS);
                            sss.Serialize(serializerSS);
                        }
                    }
                }
                else
                {
                    PPLMain.DebugAssert(pSerializer.Mode == PPLSerializer.SERIALIZE_MODE.LOADING);

                    // Clearing first means a load replaces the list rather than appending to what
                    // was already there; if no matching group is present the list stays empty.
                    cSurfaceStructurePoints.Clear();
                    // Every child group named "SurfacesAndStructures" is read, so two such groups
                    // would both be appended; groups with any other name are ignored.
                    foreach (PPLSerializerGroup sg in pSerializer.SubItems)
                    {
                        if (sg.cName == "SurfacesAndStructures")
                        {
                            foreach (PPLSerializer serial in sg.cSubItems)
                            {
                                PPLMain.DebugAssert(serial.Name == "SurfaceOrStructure", "Unexpected XML tag in SurfacesAndStructures >>  " + serial.Name);
                                // A child with an unexpected tag only raises the debug assert
                                // above; it is skipped, so loading carries on with the remaining
                                // items.
                                if (serial.Name == "SurfaceOrStructure")
                                {
                                    Clearance.SurfaceStructureInstance s = new Clearance.SurfaceStructureInstance();

                                    s.Serialize(serial);

                                    cSurfaceStructurePoints.Add(s);
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Elevation vectors written and read by Serialize under the "Elevations" group;
        /// ShallowCopyElement passes the same vector objects on to the copy.
        /// </summary>
        public List<SurfaceStructureVector> cSurfaceStructureVectors = new List<SurfaceStructureVector>();

        public string cError = string.Empty;

        public LandbaseCoordinate cPoleLocation = new LandbaseCoordinate();

        /// <summary>
        /// Private targets with no accessor shown; only Serialize and ShallowCopyElement touch
        /// them.
        /// </summary>
        private List<LandbaseCoordinate> cSpanTargets = new List<LandbaseCoordinate>();

        public string cSoilDescription = "Compacted Earth";

        public bool ContainsTempImages
        {
            get
            {
                return TestTempImages(this);
            }
        }

        /// <summary>
        /// Depth-first search: children are tested before the element itself, and the first pole
        /// whose image path contains "PPLTempImage" ends the search with true. Non-pole elements
        /// only pass the search through to their children.
        /// </summary>
        bool TestTempImages(PPLElement pElem)
        {
            foreach (PPLElement e in pElem.Children)
            {
                if (TestTempImages(e))
                {
                    return true;
                }
            }
            if (pElem is PPLPole)
            {
                PPLPole p = pElem as PPLPole;

                if(p.cImages != null && p.cImages.cImages!=null)
                {
                    foreach (PPLPole.PoleImageSet.PoleImage pi in p.cImages.cImages)
                    {
                        if(pi.cImagePath.Contains("PPLTempImage"))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        public bool ContainsEmbeddedImages
        {
            get
            {
                return TestEmbeddedImages(this);
            }
        }

        /// <summary>
        /// Same walk as TestTempImages, but a pole counts when any of its images has cEmbedded set.
        /// </summary>
        bool TestEmbeddedImages(PPLElement pElem)
        {
            foreach (PPLElement e in pElem.Children)
            {
                if (TestEmbeddedImages(e))
                {
                    return true;
                }
            }
            if (pElem is PPLPole)
            {
                PPLPole p = pElem as PPLPole;

                if (p.cImages != null && p.cImages.cImages != null)
                {
                    foreach (PPLPole.PoleImageSet.PoleImage pi in p.cImages.cImages)
                    {
                        if (pi.cEmbedded)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        public bool ContainsImages
        {
            get
            {
                return TestContainsImages(this);
            }
        }

        /// <summary>
        /// True as soon as any pole in the subtree has a non-null image set holding at least one
        /// image; poles whose image set or list is null count as having none.
        /// </summary>
        bool TestContainsImages(PPLElement pElem)
        {
            foreach (PPLElement e in pElem.Children)
            {
                if (TestContainsImages(e))
                {
                    return true;
                }
            }
            if (pElem is PPLPole)
            {
                PPLPole p = pElem as PPLPole;

                if (p.cImages != null && p.cImages.cImages != null && p.cImages.cImages.Count > 0)
                {
                    return true;
                }
            }
            return false;
        }

        public void RemoveAllImages()
        {
            RemoveAllImages(this);
        }

        /// <summary>
        /// Clears each pole's image list after first recursing into the children, so every pole in
        /// the tree is emptied.
        /// </summary>
        void RemoveAllImages(PPLElement pElem)
        {
            foreach (PPLElement e in pElem.Children)
            {
                RemoveAllImages(e);
            }
            if (pElem is PPLPole)
            {
                (pElem as PPLPole).cImages.cImages.Clear();
            }
        }

        public void UnEmbedImages(string pPath)
        {
            UnEmbedImages(pPath, this);
        }

        /// <summary>
        /// Passes pPath to UnEmbedImage on every image of every pole in the subtree; poles without
        /// an image set are skipped.
        /// </summary>
        void UnEmbedImages(string pPath, PPLElement pElem)
        {
            foreach (PPLElement e in pElem.Children)
            {
                UnEmbedImages(pPath, e);
            }
            if (pElem is PPLPole)
            {
                PPLPole p = pElem as PPLPole;

                if (p.cImages != null && p.cImages.cImages != null)
                {
                    foreach (PPLPole.PoleImageSet.PoleImage pi in p.cImages.cImages)
                    {
                        pi.UnEmbedImage(pPath);
                    }
                }
            }
        }

        public void SaveRestoreImages(bool pSave)
        {
            SaveRestoreImages(this, pSave);
        }

        /// <summary>
        /// The pSave flag is passed unchanged to each pole's own SaveRestoreImages, so one call
        /// saves or restores for the whole tree together.
        /// </summary>
        void SaveRestoreImages(PPLElement pElem, bool pSave)
        {
            foreach (PPLElement e in pElem.Children)
            {
                SaveRestoreImages(e, pSave);
            }
            if (pElem is PPLPole)
            {
                PPLPole p = pElem as PPLPole;

                p.SaveRestoreImages(pSave);
            }
        }

        public void SetEmbedding(bool pEmbedding)
        {
            SetEmbedding(this, pEmbedding);
        }

        /// <summary>
        /// Overwrites the cEmbedded flag on every image of every pole with pEmbedding; afterwards
        /// ContainsEmbeddedImages gives the same value as pEmbedding for any tree that has images.
        /// </summary>
        void SetEmbedding(PPLElement pElem, bool pEmbedding)
        {
            foreach (PPLElement e in pElem.Children)
            {
                SetEmbedding(e, pEmbedding);
            }
            if (pElem is PPLPole)
            {
                PPLPole p = pElem as PPLPole;

                if (p.cImages != null && p.cImages.cImages != null)
                {
                    foreach (PPLPole.PoleImageSet.PoleImage pi in p.cImages.cImages)
                    {
                        pi.cEmbedded = pEmbedding;
                    }
                }
            }
        }

        /// <summary>
        /// The six types registered here are the only kinds of child this element accepts.
        /// </summary>
        public PPLGroundLine(PPLSchema pSchema) : base(pSchema)
        {
            LegalChildren_Add(typeof(PPLWoodPole));
            LegalChildren_Add(typeof(PPLSteelPole));
            LegalChildren_Add(typeof(PPLConcretePole));
            LegalChildren_Add(typeof(PPLCompositePole));
            LegalChildren_Add(typeof(PPLSegmentedPole));
            LegalChildren_Add(typeof(PPLMultiPoleStructure));
        }

        public static string SchemaKey = "Scene";
        public override string GetSchemaKey()
        {
            return SchemaKey;
        }

        public override int ImageIndex(PPLMain pPPLMain, DISPLAY_NAME_MODE pMode)
        {
            return 2;
        }

        public override bool ConstrainCoordinates(string pPrimaryAttribute)
        {
            return false;
        }

        // The soil, the pole's location and the targets are fields, not values: a copy (undo,
        // redo) takes them too.
        public override PPLElement ShallowCopyElement()
        {
            // AddRange copies references, so the copy and the original share the same
            // SurfaceStructureVector objects; changing a vector's contents through one is seen by
            // the other.
            PPLGroundLine lCopy = (PPLGroundLine)base.ShallowCopyElement();
            lCopy.cSoilDescription = cSoilDescription;
            lCopy.cPoleLocation.Copy(cPoleLocation);
            lCopy.cSpanTargets.AddRange(cSpanTargets);
            lCopy.cSurfaceStructureVectors.AddRange(cSurfaceStructureVectors);
            return lCopy;
        }

        /// <summary>
        /// Registers the "Scene" object in the grid model with two integer attributes. The
        /// PPLVersion default is read from the installed version number at the moment this method
        /// runs.
        /// </summary>
        public static void BuildSchema(PPLGridModel pModel)
        {
            PPLGridModel.Object o = new PPLGridModel.Object();
            o.cObjectName = SchemaKey;
            o.cLabelColor = System.Drawing.Color.Brown;

            PPLGridModel.Attribute a = null;

            a = new PPLGridModel.Attribute("SelectedLoadCase", "SelectedLoadCase", PPLGridModel.Attribute.ATTR_TYPE.INTEGER, true);
            a.cDefaultValue = "0";
            o.cAttributes.Add(a);
            a = new PPLGridModel.Attribute("PPLVersion", "PPLVersion", PPLGridModel.Attribute.ATTR_TYPE.INTEGER, true);
            a.cDefaultValue = PPLMain.cVersionNumberOfThisInstallation.ToString();
            o.cAttributes.Add(a);

            pModel.cObjects.Add(SchemaKey, o);
        }
        public override string SynthDisplayedName(DISPLAY_NAME_MODE pMode)
        {
            return "Scene (PPLGroundLine)";
        }

        public string SoilDescription
        {
            get
            {
                return cSoilDescription;
            }
            set
            {
                cSoilDescription = value;
            }
        }

        public override double GetRealWorldHeightFromButt()
        {
            return 0.0;
        }

        /// <summary>
        /// Order matters for loading: the soil description and the pole location are exchanged on
        /// this serializer itself, then the "SpanTargets" and "Elevations" child groups, and last
        /// the base element's data.
        /// </summary>
        public override void Serialize(PPLSerializer pSerializer)
        {
            pSerializer.Exchange("SoilDescription", ref cSoilDescription);

            // The location is serialized into the same serializer as the ground line rather than
            // into a child group of its own.
            cPoleLocation.Serialize(pSerializer);

            if (pSerializer.Mode == PPLSerializer.SERIALIZE_MODE.STORING)
            {
                // An empty target list writes no group; loading then finds none and leaves the
                // list empty.
                if (cSpanTargets.Count > 0)
                {
                    PPLSerializerGroup ess = pSerializer.AddChildGroup("SpanTargets");
                    foreach (LandbaseCoordinate lc in cSpanTargets)
                    {
                        PPLSerializer es = new PPLSerializer("SpanTarget");
                        ess.cSubItems.Add(es);
                        lc.Serialize(es);
                    }
                }
            }
            else
            {
                PPLMain.DebugAssert(pSerializer.Mode == PPLSerializer.SERIALIZE_MODE.LOADING);

                // Cleared before reading so that reloading replaces the targets instead of adding
                // to them.
                cSpanTargets.Clear();
                foreach (PPLSerializerGroup sg in pSerializer.SubItems)
                {
                    if (sg.cName == "SpanTargets")
                    {
                        foreach (PPLSerializer serial in sg.cSubItems)
                        {
                            PPLMain.DebugAssert(serial.Name == "SpanTarget", "Unexpected XML tag in SpanTargets >>  " + serial.Name);
                            // Children with any tag other than "SpanTarget" are skipped after the
                            // debug assert, so a stray item does not stop the load.
                            if (serial.Name == "SpanTarget")
                            {
                                LandbaseCoordinate lc = new LandbaseCoordinate();

                                lc.Serialize(serial);

                                cSpanTargets.Add(lc);
                            }
                        }
                    }
                }
            }

            // Elevations follow the same pattern as span targets: written only when there are any,
            // and on load the list is cleared and rebuilt from every "Elevations" group.
            if (pSerializer.Mode == PPLSerializer.SERIALIZE_MODE.STORING)
            {
                if (cSurfaceStructureVectors.Count > 0)
                {
                    PPLSerializerGroup ess = pSerializer.AddChildGroup("Elevations");
                    foreach (SurfaceStructureVector ssv in cSurfaceStructureVectors)
                    {
                        PPLSerializer es = new PPLSerializer("Elevation");
                        ess.cSubItems.Add(es);
                        ssv.Serialize(es);
                    }
                }
            }
            else
            {
                PPLMain.DebugAssert(pSerializer.Mode == PPLSerializer.SERIALIZE_MODE.LOADING);

                cSurfaceStructureVectors.Clear();
                foreach (PPLSerializerGroup sg in pSerializer.SubItems)
                {
                    if (sg.cName == "Elevations")
                    {
                        foreach (PPLSerializer serial in sg.cSubItems)
                        {
                            PPLMain.DebugAssert(serial.Name == "Elevation", "Unexpected XML tag in Elevations >>  " + serial.Name);
                            if (serial.Name == "Elevation")
                            {
                                SurfaceStructureVector ssv = new SurfaceStructureVector();

                                ssv.Serialize(serial);

                                cSurfaceStructureVectors.Add(ssv);
                            }
                        }
                    }
                }
            }

            base.Serialize(pSerializer);
        }

        /// <summary>
        /// The ground line draws nothing itself; each child gets the same tilt, offset and
        /// setting-depth arguments.
        /// </summary>
        public override void AddMesh3D(Model3DGroup pGroup, double pPoleTiltDirection, double pPoleTiltAmountInRadians, double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth)
        {
            foreach (PPLElement e in Children)
            {
                e.AddMesh3D(pGroup, pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);
            }
        }

        public override void AddLabels3D(Model3DGroup pGroup, double pPoleTiltDirection, double pPoleTiltAmountInRadians, double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth)
        {
            foreach (PPLElement e in Children)
            {
                e.AddLabels3D(pGroup, pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);
            }
        }

        /// <summary>
        /// Takes the largest "SpanDistanceInInches" of any PPLSpan in the subtree. It does not
        /// search below a span, and since it only ever raises pMaxSpanLength, the result is never
        /// less than the value the caller passes in.
        /// </summary>
        void   FindLongestSpan(PPLElement pElem, ref double pMaxSpanLength)
        {
            if(pElem is PPLSpan)
            {
                pMaxSpanLength = Math.Max(pMaxSpanLength, ((pElem as PPLSpan).GetValueDouble("SpanDistanceInInches")));
            }
            else
            {
                foreach (PPLElement e in pElem.Children)
                {
                    FindLongestSpan(e, ref pMaxSpanLength);
                }
            }
        }
        /// <summary>
        /// Builds the scene's ground decorations with an untilted, unoffset mesh helper (all five
        /// arguments zero). The transparent-brush mode adds an invisible 12000 MouseBox and a
        /// translucent green disc; the compass mode adds the direction markers.
        /// </summary>
        public void AddCompassMesh3D(Model3DGroup pGroup, bool pDrawCompass, double pReferenceAngle, bool pUseTransparentBrushes)
        {
            PPLMeshHelper mh = new PPLMeshHelper(0, 0, 0, 0, 0);

            if (pUseTransparentBrushes)
            {
                Material mm = new DiffuseMaterial(new SolidColorBrush(Colors.Transparent));
                GeometryModel3D gm = new GeometryModel3D(mh.MouseBox(12000), mm);
                DisplayedGeometries.Add(gm);
                DisplayedMaterials.Add(mm);
                pGroup.Children.Add(gm);

                Material right = new DiffuseMaterial(new SolidColorBrush(Colors.LightGreen) { Opacity = 0.525 });
                double maxSpan = 700;
                FindLongestSpan(this, ref maxSpan);
                maxSpan = Math.Min(700, Math.Max(maxSpan, 1000));
                // A 24-sided cylinder whose two radii are both 1.25 times maxSpan, running from
                // the origin along negative Y.
                GeometryModel3D gray = new GeometryModel3D(mh.Cylinder(24, maxSpan * 1.25, maxSpan * 1.25, new Point3D(0, 0, 0), new Point3D(0, -1, 0), true, true), right);
                DisplayedGeometries.Add(gray);
                DisplayedMaterials.Add(right);
                pGroup.Children.Add(gray);
            }

            // Compass angles go from degrees to radians. One blue point sits at 0, coral points at
            // 45, 135, 225 and 315, red points at 90, 180 and 270, and black ticks every 10
            // degrees from 10 to 350 (35 ticks). The 0 direction therefore gets only the blue
            // point.
            if (pDrawCompass)
            {
                Brush b = new SolidColorBrush(System.Windows.Media.Colors.Blue);
                if (pUseTransparentBrushes)
                {
                    b.Opacity = 0.175;
                }
                Material blur = new DiffuseMaterial(b);
                GeometryModel3D cp1 = new GeometryModel3D(mh.CompassPoint(0, 0, 100, 600, 30), blur);
                DisplayedGeometries.Add(cp1);
                DisplayedMaterials.Add(blur);
                pGroup.Children.Add(cp1);

                for (int ang = 45; ang < 360; ang += 90)
                {
                    Brush b2 = new SolidColorBrush(System.Windows.Media.Colors.LightCoral);
                    if (pUseTransparentBrushes)
                    {
                        b2.Opacity = 0.15;
                    }
                    Material blur2 = new DiffuseMaterial(b2);
                    GeometryModel3D cp2 = new GeometryModel3D(mh.CompassPoint(ang * Math.PI / 180, 0, 180, 100, 15), blur2);
                    DisplayedGeometries.Add(cp2);
                    DisplayedMaterials.Add(blur2);
                    pGroup.Children.Add(cp2);
                }

                for (int ang = 90; ang < 360; ang += 90)
                {
                    Brush b2 = new SolidColorBrush(System.Windows.Media.Colors.Red);
                    if (pUseTransparentBrushes)
                    {
                        b2.Opacity = 0.15;
                    }
                    Material blur2 = new DiffuseMaterial(b2);
                    GeometryModel3D cp2 = new GeometryModel3D(mh.CompassPoint(ang * Math.PI / 180, 0, 100, 200, 20), blur2);
                    DisplayedGeometries.Add(cp2);
                    DisplayedMaterials.Add(blur2);
                    pGroup.Children.Add(cp2);
                }

                for (int ang = 10; ang < 360; ang += 10)
                {
                    Brush b2 = new SolidColorBrush(System.Windows.Media.Colors.Black);
                    if (pUseTransparentBrushes)
                    {
                        b2.Opacity = 0.15;
                    }
                    Material blur2 = new DiffuseMaterial(b2);
                    GeometryModel3D cp2 = new GeometryModel3D(mh.CompassPoint(ang * Math.PI / 180, 0, 400, 40, 10), blur2);
                    DisplayedGeometries.Add(cp2);
                    DisplayedMaterials.Add(blur2);
                    pGroup.Children.Add(cp2);
                }

                // NaN means no reference direction, so the orange marker is drawn only for a real
                // angle, given in radians.
                if (!double.IsNaN(pReferenceAngle))
                {
                    Material blur2 = new DiffuseMaterial(new SolidColorBrush(System.Windows.Media.Colors.Orange));
                    GeometryModel3D cp2 = new GeometryModel3D(mh.CompassPoint(pReferenceAngle, 0, 350, 140, 15), blur2);
                    DisplayedGeometries.Add(cp2);
                    DisplayedMaterials.Add(blur2);
                    pGroup.Children.Add(cp2);
                }
            }

        }

        /// <summary>
        /// Starts at 4.0 but SetExageration resets it to 8.0 before every deflection drawing, so
        /// this starting value is used only if nothing has drawn yet.
        /// </summary>
        double    cBendingExageration = 4.0;
        /// <summary>
        /// Set true by both deflection drawing methods and not reset anywhere here. The point, text
        /// and angle below are filled in by SetExageration.
        /// </summary>
        public bool     cDeflectionLabel = false;
        public Point3D  cDeflectionLabelPoint = new Point3D(0, 0, 0);
        public string   cDeflectionLabelText = string.Empty;
        public double   cDeflectionLabelAngle = 0;
        public bool     cShowRuler = false;

        /// <summary>
        /// Picks a power-of-two scale so the exaggerated deflection at the top of the above-ground
        /// pole is at most 48 inches. It starts at 8 and halves while the product is above 48. For
        /// example, 10 in of deflection gives 8×10=80, then 4×10=40, so 4X. With 100 in the scale
        /// halves to 0.25 (25 in), and because (int)0.25 is 0 the label reads "1/4X".
        /// </summary>
        void SetExageration(PoleLoadInfo pLoad)
        {
            cBendingExageration = 8.0;

            double ax_inches = pLoad.cLengthInInches - pLoad.cBuryDepthInInches;
            double maxDefl = 0.0;
            PoleLoadInfo.BeamNode bnB = pLoad.GetNodeForDeflectionReporting(ax_inches);
            maxDefl = bnB.MagnitudeOfDeflection;
            cDeflectionLabelAngle = bnB.AngleOfDeflection;
            // With zero deflection the loop never runs and the scale stays 8; the same happens
            // when the deflection is NaN, because the comparison is then false.
            while((cBendingExageration * maxDefl) > 48)
            {
                cBendingExageration /= 2.0;
            }
            if(((int)cBendingExageration)>0)
            {
                cDeflectionLabelText = ((int)cBendingExageration).ToString() + "X";
            }
            else
            {
                cDeflectionLabelText = "1/" + ((int)(1.0/cBendingExageration)).ToString() + "X";
            }

            // The label sits 10 inches above the full pole length, pushed sideways by the
            // exaggerated deflection along the deflection angle, with x from sine and z from
            // negative cosine.
            cDeflectionLabelPoint = new Point3D(Math.Sin(cDeflectionLabelAngle) * cBendingExageration * maxDefl, pLoad.cLengthInInches + 10, -Math.Cos(cDeflectionLabelAngle) * cBendingExageration * maxDefl);

        }
        
        /// <summary>
        /// Draws a 10-inch-wide bar every 18 inches of above-ground height, starting at 12, each
        /// pointing along that node's deflection and scaled by the exaggeration. For a 480 in pole
        /// buried 72 in, bars are tried at 12, 30, … 390.
        /// </summary>
        public void DeflectionPathBars(Model3DGroup pGroup, PoleLoadInfo pLoad, double pPoleTiltDirection, double pPoleTiltAmountInRadians, 
                                                                                double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth,
                                       bool pShowCapUtilization)
        {
            cDeflectionLabel = true;
            PPLMeshHelper mh = new PPLMeshHelper(pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);
            double bw = 10;

            SetExageration(pLoad);
            double e = cBendingExageration;

            for (int i2nrn = 12; i2nrn < pLoad.cLengthInInches - pLoad.cBuryDepthInInches; i2nrn += 18)
            {
                Brush b;
                // The utilization colour clamps bending magnitude over capacity to 0..1 and then
                // maps it to 0–100 percent; for example a ratio of 0.73 gives colour index 73, and
                // 1.4 gives 100. Without utilization every bar is a translucent blue.
                if (pShowCapUtilization)
                {
                    double capacity = pLoad.BendingMomentCapacityAtHeight(i2nrn);
                    BendingComponent bc2 = pLoad.PoleBendingMomentAtHeight(i2nrn);
                    var c = PriteNex.Colorizer.GetColorFromPercentZeroToHundred((int)Math.Round(Math.Max(0, Math.Min(1, bc2.BendingMagnitude / capacity)) * 100.0));
                    b = new SolidColorBrush(System.Windows.Media.Color.FromArgb(c.A, c.R, c.G, c.B));
                    b.Opacity = 0.6;
                }
                else
                {
                    b = new SolidColorBrush(Colors.Blue);
                    b.Opacity = 0.3;
                }

                Material m = new DiffuseMaterial(b);
                PoleLoadInfo.BeamNode bn = pLoad.GetNodeForDeflectionReporting(i2nrn);
                double maxDefl = bn.MagnitudeOfDeflection * cBendingExageration;

                // Bars whose scaled deflection is 3 inches or less are left out, so the lowest
                // part of a stiff pole shows no bars.
                if(Math.Abs(maxDefl)>3)
                {
                    // Heights in the loop are measured from the groundline, so the bury depth is
                    // added to place each bar on the mesh, which is measured from the butt; the
                    // angle is turned by π so the bar points back along the deflection.
                    GeometryModel3D gm = new GeometryModel3D(mh.Box(bw, maxDefl, bw, 20 + maxDefl / 2, bn.AngleOfDeflection - Math.PI, i2nrn + pLoad.cBuryDepthInInches, true, true, false), m);
                    DisplayedGeometries.Add(gm);
                    DisplayedMaterials.Add(m);
                    pGroup.Children.Add(gm);
                }
            }
        }

        /// <summary>
        /// Draws the pole bent by its computed deflection, exaggerated the same way as the bars.
        /// With utilization on, it draws one coloured cylinder per pair of neighbouring chart
        /// heights. Otherwise it draws a single tapered translucent blue ghost pole through all
        /// chart heights.
        /// </summary>
        public void DeflectionPathGhostPole(Model3DGroup pGroup, PoleLoadInfo pLoad, double pPoleTiltDirection, double pPoleTiltAmountInRadians,
                                                                                     double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth, 
                                                                                     double pGhostEnlarge, bool pShowCapUtilization)
        {
            if (pShowCapUtilization)
            {
                cDeflectionLabel = true;
                PPLMeshHelper mh = new PPLMeshHelper(pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);

                SetExageration(pLoad);
                double e = cBendingExageration; ;
                double ax_inches_x = pLoad.cLengthInInches - pLoad.cBuryDepthInInches;
                double maxDefl_x = pLoad.GetNodeForDeflectionReporting(ax_inches_x).MagnitudeOfDeflection;
                // Angle of the exaggerated top deflection against the above-ground height. The Y
                // of each point is later scaled by its cosine, which shortens the bent pole as it
                // leans. For example, 5 in of deflection times 4 over 400 in gives about 0.05 rad,
                // a factor of about 0.99875.
                double angle_x_of_max = Math.Atan(maxDefl_x * e / ax_inches_x);

                System.Collections.Generic.List<PoleLoadInfo.ChartHeight> list = pLoad.GetChartHeights();
                // Every segment uses the groundline radius plus the enlargement at both ends, so
                // the coloured ghost pole does not taper.
                double scale_r = pLoad.cPole.RadiusGL + pGhostEnlarge;

                try
                {
                    // One segment per neighbouring pair, so n chart heights give n-1 segments, and
                    // only the last is passed finalPass=true. Fewer than two heights draw nothing.
                    for (int i = 0; i < list.Count - 1; ++i)
                    {
                        bool finalPass = false;
                        if (i == (list.Count - 2))
                        {
                            finalPass = true;
                        }
                        PoleLoadInfo.ChartHeight ch = list[i];
                        double cHeight = list[i].cHeight;

                        PoleLoadInfo.BeamNode bn = pLoad.GetNodeForDeflectionReporting(ch.cHeight);
                        // Deflection x maps to X and deflection y to negative Z, both multiplied
                        // by the exaggeration; the Y is shortened by the lean factor and then
                        // raised by the bury depth to sit on the butt-based mesh.
                        Point3D p1 = new Point3D(bn.cX * e, ch.cHeight, -bn.cY * e);
                        p1.Y *= Math.Cos(angle_x_of_max);
                        p1.Y += pLoad.cBuryDepthInInches;

                        ch = list[i + 1];

                        bn = pLoad.GetNodeForDeflectionReporting(ch.cHeight);
                        Point3D p2 = new Point3D(bn.cX * e, ch.cHeight, -bn.cY * e);
                        p2.Y *= Math.Cos(angle_x_of_max);
                        p2.Y += pLoad.cBuryDepthInInches;

                        // Each segment has its own try, so a failure in one segment is logged and
                        // the rest are still drawn.
                        try
                        {
                            MeshGeometry3D cyl = mh.Cylinder(11, scale_r, scale_r, p1, p2, false, finalPass);
                            // Each segment is coloured from the utilization at its lower height,
                            // clamped to 0..1 as in DeflectionPathBars.
                            double capacity = pLoad.BendingMomentCapacityAtHeight(cHeight);
                            BendingComponent bc2 = pLoad.PoleBendingMomentAtHeight(cHeight);
                            var c = PriteNex.Colorizer.GetColorFromPercentZeroToHundred((int)Math.Round(Math.Max(0, Math.Min(1, bc2.BendingMagnitude / capacity)) * 100.0));
                            Material mm = new DiffuseMaterial(new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(c.A, c.R, c.G, c.B)) { Opacity = 0.45 });

                            GeometryModel3D newPath = new GeometryModel3D(cyl, mm);
                            DisplayedGeometries.Add(newPath);
                            DisplayedMaterials.Add(mm);
                            pGroup.Children.Add(newPath);
                        }
                        catch (System.Exception ee)
                        {
                            PPLMain.LogException(ee);
                        }
                    }


                }
                catch(System.Exception ee)
                {
                    PPLMain.LogException(ee);
                }
            }
            else
            {
                cDeflectionLabel = true;
                PPLMeshHelper mh = new PPLMeshHelper(pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);

                SetExageration(pLoad);
                double e = cBendingExageration;
                double ax_inches_x = pLoad.cLengthInInches - pLoad.cBuryDepthInInches;
                double maxDefl_x = pLoad.GetNodeForDeflectionReporting(ax_inches_x).MagnitudeOfDeflection;
                double angle_x_of_max = Math.Atan(maxDefl_x * e / ax_inches_x);

                System.Collections.Generic.List<PoleLoadInfo.ChartHeight> list = pLoad.GetChartHeights();
                var plist = new System.Collections.Generic.List<Point3D>();
                try
                {
                    // The path starts at the origin before the chart points are added, which are
                    // lifted by the bury depth, so the ghost runs up from the butt.
                    plist.Add(new Point3D(0, 0, 0));
                    foreach (PoleLoadInfo.ChartHeight ch in list)
                    {
                        PoleLoadInfo.BeamNode bn = pLoad.GetNodeForDeflectionReporting(ch.cHeight);
                        Point3D p1 = new Point3D(bn.cX * e, ch.cHeight, -bn.cY * e);
                        p1.Y *= Math.Cos(angle_x_of_max);
                        p1.Y += pLoad.cBuryDepthInInches;
                        plist.Add(p1);
                    }
                }
                catch (System.Exception ee)
                {
                    PPLMain.LogException(ee);
                }
                // Kept separate from the loop's try, so a failure partway through the points still
                // draws a ghost through the points gathered so far.
                try
                {
                    // Unlike the utilization branch, this tapers from the groundline radius to the
                    // tip radius, each widened by pGhostEnlarge.
                    MeshGeometry3D cyl = mh.GhostPole(plist, 11, pLoad.cPole.RadiusGL + pGhostEnlarge, pLoad.cPole.RadiusTip + pGhostEnlarge);
                    Material mm = new DiffuseMaterial(new SolidColorBrush(Colors.Blue) { Opacity = 0.2 });
                    GeometryModel3D newPath = new GeometryModel3D(cyl, mm);
                    DisplayedGeometries.Add(newPath);
                    DisplayedMaterials.Add(mm);
                    pGroup.Children.Add(newPath);
                }
                catch (System.Exception ee)
                {
                    PPLMain.LogException(ee);
                }
            }
        }

        /// <summary>
        /// Builds a polar picture of bending use. For each coarse wind angle (entries with
        /// cFineSweep false) it sets those forces as the load's current forces, records bending
        /// over capacity at every chart height, and then puts the original forces back. The result
        /// is laid out as percentUsed[angle][height] for DisplayPolarSurface.
        /// </summary>
        public void SweepVisualization(Model3DGroup pGroup, PoleLoadInfo poleLoadInfo, double pPoleTiltDirection, double pPoleTiltAmountInRadians, 
                                                                                       double pPoleOffsetDirection, double pPoleOffset, 
                                                                                       bool p3D)
        {
            try
            {
                if(poleLoadInfo == null)
                {
                    return;
                }

                // Saved because the loop below overwrites cForces on the shared load object, and
                // the bending queries read whichever forces are current.
                ForcesAtWindAngles.BasicForces storedForces = poleLoadInfo.cForces;

                var heightList = poleLoadInfo.GetChartHeights();

                var heightRadii = new System.Collections.Generic.List<double>();
                var windAngs = new System.Collections.Generic.List<double>();
                System.Collections.Generic.List<System.Collections.Generic.List<double>> percentUsed = new System.Collections.Generic.List<System.Collections.Generic.List<double>>();

                foreach (var h in heightList)
                {
                    heightRadii.Add(h.cHeight);
                }

                foreach (var kv in poleLoadInfo.cForcesAtWindAngles.cBasicForcesAtWindAngles)
                {
                    if (!kv.Value.cFineSweep)
                    {
                        double windAng = kv.Value.cWindAngle;

                        poleLoadInfo.cForces = kv.Value;

                        windAngs.Add(windAng);

                        var thisWindAngList = new System.Collections.Generic.List<double>();
                        percentUsed.Add(thisWindAngList);

                        foreach (var h in heightList)
                        {
                            double pb = poleLoadInfo.PoleBendingMomentAtHeight(h.cHeight).BendingMagnitude;
                            double bc = poleLoadInfo.BendingMomentCapacityAtHeight(h.cHeight);
                            // The raw ratio is stored without clamping; DisplayPolarSurface and
                            // GetIndexPolar apply the colour and height limits.
                            double ratio = pb/bc;

                            thisWindAngList.Add(ratio);
                        }
                    }
                }
                poleLoadInfo.cForces = storedForces;

                DisplayPolarSurface(pGroup, heightRadii, windAngs, percentUsed, p3D);
            }
            catch (Exception e)
            {
                PPLMain.LogException(e);
            }
        }

        /// <summary>
        /// Returns the index of a vertex in the mesh, adding it only if no equal position exists
        /// yet. Here the chart distance becomes the vertical Y and the value becomes the radial
        /// offset: min(200, value×100), set to 0 when not 3D, plus 20. The point then goes through
        /// mh.Transform.
        /// </summary>
        int GetIndexPolarVeritcal(MeshGeometry3D meshCurve, PPLMeshHelper mh, double pDistance, double pAngle, double pValue, bool p3D)
        {
            double height = Math.Min(200, pValue*100);
            if (!p3D)
            {
                height = 0;
            }
            height += 20;
            double x = height * Math.Sin(pAngle);
            double z = height * -Math.Cos(pAngle);
            double y = pDistance;

            Point3D p1 = mh.Transform(new Point3D(x, y, z));
            int tri = meshCurve.Positions.IndexOf(p1);
            if (tri < 0)
            {
                tri = meshCurve.Positions.Count;
                meshCurve.Positions.Add(p1);
            }
            return tri;
        }

        /// <summary>
        /// Computes the same position as GetIndexPolar: radius distance+8 around the Y axis, at
        /// height 31, raised in 3D by min(200, value×120).
        /// </summary>
        int GetIndexPolarHorizontal(MeshGeometry3D meshCurve, double pDistance, double pAngle, double pValue, bool p3D)
        {
            pDistance += 8;
            double x = pDistance * Math.Sin(pAngle);
            double z = pDistance * -Math.Cos(pAngle);
            double y = 31;
            if (p3D)
            {
                y += Math.Min(200, pValue*120);
            }
            Point3D p1 = new Point3D(x, y, z);
            int tri = meshCurve.Positions.IndexOf(p1);
            if (tri < 0)
            {
                tri = meshCurve.Positions.Count;
                meshCurve.Positions.Add(p1);
            }
            return tri;
        }

        /// <summary>
        /// pDistance gives the rings, pAngle the spokes, and pValues is indexed [angle][height].
        /// Each cell between rings i, i+1 and spokes j, j+1 becomes its own two-triangle mesh with
        /// its own material. Cells join only neighbouring list entries, so n heights and m angles
        /// give (n-1)×(m-1) cells.
        /// </summary>
        void DisplayPolarSurface(System.Windows.Media.Media3D.Model3DGroup pGroup, System.Collections.Generic.List<double> pDistance, System.Collections.Generic.List<double> pAngle, System.Collections.Generic.List<System.Collections.Generic.List<double>> pValues, bool p3D)
        {
            for (int i = 0; i < pDistance.Count - 1; ++i)
            {
                for (int j = 0; j < pAngle.Count - 1; ++j)
                {
                    int ci = i;
                    int cj = j;

                    // A cell is coloured by the larger of its two inner-ring values, scaled to
                    // percent. Values above 1 are not clamped here before rounding.
                    System.Drawing.Color clr = PriteNex.Colorizer.GetColorFromPercentZeroToHundred((int)Math.Round(Math.Max(pValues[cj][ci], pValues[cj+1][ci]) * 100.0));

                    Material m = new DiffuseMaterial(new SolidColorBrush(System.Windows.Media.Color.FromArgb(clr.A, clr.R, clr.G, clr.B)) { Opacity = 0.525 });
                    MeshGeometry3D meshCurve = new MeshGeometry3D();

                    int p11 = GetIndexPolar(meshCurve, pDistance[i], pAngle[j], pValues[j][i], p3D);
                    int p12 = GetIndexPolar(meshCurve, pDistance[i + 1], pAngle[j], pValues[j][i + 1], p3D);
                    int p13 = GetIndexPolar(meshCurve, pDistance[i + 1], pAngle[j + 1], pValues[j + 1][i + 1], p3D);
                    int p21 = GetIndexPolar(meshCurve, pDistance[i], pAngle[j + 1], pValues[j + 1][i], p3D);

                    // The two triangles (p13,p12,p11) and (p13,p11,p21) split the quad along its
                    // p11–p13 diagonal, and their winding sets which side faces the viewer.
                    meshCurve.TriangleIndices.Add(p13);
                    meshCurve.TriangleIndices.Add(p12);
                    meshCurve.TriangleIndices.Add(p11);
                    meshCurve.TriangleIndices.Add(p13);
                    meshCurve.TriangleIndices.Add(p11);
                    meshCurve.TriangleIndices.Add(p21);

                    GeometryModel3D newPath = new GeometryModel3D(meshCurve, m);
                    DisplayedGeometries.Add(newPath);
                    DisplayedMaterials.Add(m);
                    pGroup.Children.Add(newPath);
                }
            }
        }

        /// <summary>
        /// Polar position for DisplayPolarSurface, which maps distance to radius and value to
        /// height. For example, distance 100 at angle π/2 with value 0.5 gives radius 108, x=108,
        /// z=0, y=31+60=91. Each call gets a fresh mesh, so reuse of a vertex only happens when two
        /// corners of the same cell land on the same point.
        /// </summary>
        int GetIndexPolar(MeshGeometry3D meshCurve, double pDistance, double pAngle, double pValue, bool p3D)
        {
            pDistance += 8;
            double x = pDistance * Math.Sin(pAngle);
            double z = pDistance * -Math.Cos(pAngle);
            double y = 31;
            if (p3D)
            {
                y += Math.Min(200, pValue * 120);
            }
            Point3D p1 = new Point3D(x, y, z);
            int tri = meshCurve.Positions.IndexOf(p1);
            if (tri < 0)
            {
                tri = meshCurve.Positions.Count;
                meshCurve.Positions.Add(p1);
            }
            return tri;
        }

        /// <summary>
        /// Fills in only the description and type, and only when both arguments are non-null; it
        /// returns false in every case.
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

        /// <summary>
        /// The ground line adds no wind area of its own: the result is 0 unless pIncludeChildren is
        /// set, and then it is the sum over the direct children, each also asked to include its own
        /// children.
        /// </summary>
        public override double ProjectedWindArea(LoadAnalysisConstants pLAC, bool pIncludeChildren)
        {
            double rv = 0.0;

            if(pIncludeChildren)
            {
                foreach (PPLElement e in Children)
                {
                    rv += e.ProjectedWindArea(pLAC, pIncludeChildren);
                }
            }
            return rv;
        }
    }
}
