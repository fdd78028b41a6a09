using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using LanlaNex;
using Xunit;
using static Tests.Elements.BehindTheCheck;

namespace Tests.Elements
{
    public class ElementKindsTests
    {
        // A 40 ft pole set 6 ft deep whose radius is 5 in from butt to tip (circumference 10 pi
        // at 6 ft and at the tip), so every section under a damage is a 10 in circle.
        private static PPLWoodPole NewCylindricalPole(PPLSchema pSchema)
        {
            PPLWoodPole lPole = new PPLWoodPole(pSchema);
            lPole.SetValue("LengthInInches", 480.0);
            lPole.SetValue("BuryDepthInInches", 72.0);
            lPole.SetValue("GLCircumMethod", "By Specs");
            lPole.SetValue("Circum6ft", 10 * Math.PI);
            lPole.SetValue("RadiusAtTipInInches", 5.0);
            return lPole;
        }

        // Heart rot leaving a 2.5 in shell keeps the annulus 5 in / 2.5 in:
        // S/S0 = (R^4 - r^4) / R^4 = 1 - 0.5^4 = 0.9375.
        // A shell reduction to a 8 pi circumference leaves a 4 in circle: S/S0 = (4/5)^3 = 0.512.
        [Theory]
        [InlineData("Heart Rot", "ShellThicknessInInches", 2.5, 0.9375)]
        [InlineData("Shell Reduction", "ReducedCircumference", 8 * Math.PI, 0.512)]
        public void DecayZoneReducesTheWoodPoleSection(string pType, string pSize, double pValue, double pExpectedRatio)
        {
            PPLSchema lSchema = NewSchema();
            PPLWoodPole lPole = NewCylindricalPole(lSchema);
            PPLWoodPoleDamageOrDecay lDamage = new PPLWoodPoleDamageOrDecay(lSchema);
            lDamage.SetValue("Type", pType);
            lDamage.SetValue(pSize, pValue);
            lDamage.SetValue("CoordinateZ", 120.0);  // 48 in above the groundline
            lDamage.SetValue("HeightInInches", 6.0);
            lPole.AddChild(lDamage);

            PPLEnvironment lEnvironment = new PPLEnvironment(lSchema);
            LoadAnalysisConstants lLAC = new LoadAnalysisConstants(lEnvironment);
            List<PPLPole.PoleDamageDecayZone> lZones = lPole.GetPoleDamagesAndDecayZones(lLAC);

            // Centre 48 in, +-6 in; a region of one diameter (10 in) from h applies while
            // |48 - (h + 5)| <= 5 + 3, so h runs from 42 to 51 and the zone tops out at 52.
            Assert.Single(lZones);
            Assert.Equal(42, lZones[0].cZoneHeightBottomAGL);
            Assert.Equal(52, lZones[0].cZoneHeightTopAGL);

            PoleLoadInfo lInfo = new PoleLoadInfo();
            lInfo.cStructure = lPole;
            lInfo.cLAC = lLAC;
            DamageDecayHelper.PoleSectionEvaluation lEvaluation = lPole.BuildPoleSection(lInfo, lZones[0].cZoneHeightBottomAGL, lZones[0].cDamagesInZone);
            lEvaluation.UpdateResults();
            lEvaluation.FindMinCapAngle();
            DamageDecayHelper.PoleSectionEvaluation.Pole lSection = lEvaluation.elements[0] as DamageDecayHelper.PoleSectionEvaluation.Pole;

            Assert.Equal(10 * Math.PI, lSection.Circumference, 6);
            Assert.Equal(pExpectedRatio, lEvaluation.RemainingStrengthRatio, 2);
            Assert.Equal(lSection.OriginalBendingMomentCapacity * lEvaluation.RemainingStrengthRatio, lSection.BendingMomentCapacity, 6);

            lInfo.AdjustCapacityAtHeight(lZones[0].cZoneHeightBottomAGL, lEvaluation);
            Assert.Equal(lSection.BendingMomentCapacity, lInfo.BendingMomentCapacityAtHeight(42), 6);
        }

        [Fact]
        public void LatticeSectionHoldsItsNodesAndMaterialsInTheStructure()
        {
            PPLSchema lSchema = NewSchema();
            PPLLatticeStructure lStructure = new PPLLatticeStructure(lSchema);
            PPLLatticeSection lSection = new PPLLatticeSection(lSchema);
            lSection.Name = "Main";
            lSection.CoordinateZ = 240;
            lStructure.AddChild(lSection);
            PPLLatticeGroup lNodes = new PPLLatticeGroup(lSchema);
            lNodes.SetValue("Name", "Nodes");
            lSection.AddChild(lNodes);
            PPLNode lN1 = new PPLNode(lSchema) { Name = "N1" };
            PPLNode lN2 = new PPLNode(lSchema) { Name = "N2" };
            lN2.CoordinateZ = 120;
            lNodes.AddChild(lN1);
            lNodes.AddChild(lN2);
            PPLMaterial lMaterial = new PPLMaterial(lSchema) { Name = "M1" };
            lSection.AddChild(lMaterial);
            PPLBeam lBeam = new PPLBeam(lSchema);
            lBeam.SetValue("Node1", lN1.FullName);
            lBeam.SetValue("Node2", lN2.FullName);
            lBeam.SetValue("Material", "M1");
            lSection.AddChild(lBeam);

            lSection.BuildMaterialsAndNodes(lSection);

            Assert.Empty(lSection.Errors);
            // Beams name nodes by group and name; the group is inside the section.
            Assert.Same(lN1, lBeam.GetNode("Nodes.N1"));
            Assert.Same(lMaterial, lBeam.GetMaterial("M1"));
            Assert.Same(lMaterial, lBeam.GetMaterial("Main", "M1"));
            // A node stands at the section's base plus its own Z: 240 + 120.
            Assert.Equal(360, lN2.GetRealWorldHeightFromButt(), 6);
            Assert.Equal(360, lStructure.StructureHeight(), 6);

            // A second N1 in the same group is reported, and a rebuild starts from no errors.
            lNodes.AddChild(new PPLNode(lSchema) { Name = "N1" });
            lSection.BuildMaterialsAndNodes(lSection);
            Assert.Equal(new[] { "Duplicate node name \"Nodes.N1\"" }, lSection.Errors);
        }

        [Fact]
        public void LinkedUriIsSavedAndLoadedWithItsPole()
        {
            PPLSchema lSchema = NewSchema();
            PPLGroundLine lGroundLine = new PPLGroundLine(lSchema);
            lGroundLine.cPoleLocation.Latitude = 40.5;
            lGroundLine.cPoleLocation.Longitude = -75.25;
            PPLWoodPole lPole = NewCylindricalPole(lSchema);
            lGroundLine.AddChild(lPole);
            PPLLinkedURI lLink = new PPLLinkedURI(lSchema);
            lLink.SetValue("Description", "Inspection photo");
            lLink.SetValue("URI", "https://127.0.0.1/poles/1234.jpg");
            lLink.SetValue("Viewer", "Built in");
            lPole.AddChild(lLink);

            PPLSerializer lOut = new PPLSerializer("PPLScene");
            lGroundLine.Serialize(lOut);
            MemoryStream lStream = new MemoryStream();
            XmlTextWriter lWriter = new XmlTextWriter(lStream, System.Text.Encoding.UTF8);
            lOut.SaveToXMLstream(lWriter);
            lWriter.Flush();
            lStream.Position = 0;
            XmlTextReader lReader = new XmlTextReader(lStream);
            lReader.MoveToContent();
            PPLSerializer lIn = new PPLSerializer("PPLScene");
            lIn.LoadFromXMLstream(lReader);
            PPLGroundLine lLoaded = new PPLGroundLine(lSchema);
            lLoaded.Serialize(lIn);

            PPLWoodPole lLoadedPole = Assert.IsType<PPLWoodPole>(Assert.Single(lLoaded.Children));
            PPLLinkedURI lLoadedLink = Assert.IsType<PPLLinkedURI>(Assert.Single(lLoadedPole.Children));
            Assert.Equal("Inspection photo", lLoadedLink.DescriptionString);
            Assert.Equal("https://127.0.0.1/poles/1234.jpg", lLoadedLink.GetValueString("URI"));
            Assert.Equal("Built in", lLoadedLink.GetValueString("Viewer"));
            Assert.Equal(40.5, lLoaded.cPoleLocation.Latitude);
            Assert.Equal(-75.25, lLoaded.cPoleLocation.Longitude);
        }

        // A junction has no "Type" attribute: the grid reads it as "" (not "Suspension"), so on a
        // crossarm its height is N/A, and on a pole extension it shows in inches.
        [Fact]
        public void JunctionOnACrossarmShowsItsHeightByTheArmType()
        {
            PPLSchema lSchema = NewSchema();
            PPLCrossArm lArm = new PPLCrossArm(lSchema);
            PPLJunctionNode lJunction = new PPLJunctionNode(lSchema);
            lArm.AddChild(lJunction);
            PPLGridModel.Attribute lZ = lJunction.Object.GetAttrByName("CoordinateZ");

            Assert.Equal("-N/A-", lJunction.DisplayedValue(lZ));
            lArm.TypeString = "Pole Extension";
            Assert.Equal(PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS, lJunction.ModifyAttributeDisplay(lZ).cDisplayedUnits);
        }

        // A concrete pole lists its own children after the steel pole's: the Add menu offers each once.
        [Fact]
        public void ConcretePoleOffersEachChildKindOnce()
        {
            PPLConcretePole lPole = new PPLConcretePole(NewSchema());
            List<Type> lTypes = new List<Type>(lPole.LegalChildren_Iterator);
            Assert.Equal(lTypes.Count, new HashSet<Type>(lTypes).Count);
            Assert.Contains(typeof(PPLPoleInfoPoint), lTypes);
            Assert.Equal(new PPLSteelPole(NewSchema()).LegalChildren_Count, lPole.LegalChildren_Count);
        }
        // The pole class table reads its circumferences with a point for the decimals whatever the
        // user's regional settings: CSA13, 45 ft, H1 needs 45.5 in under a comma-decimal culture too.
        [Fact]
        public void PoleClassTableReadsItsCircumferencesInAnyCulture()
        {
            System.Globalization.CultureInfo lCulture = System.Globalization.CultureInfo.CurrentCulture;
            try
            {
                System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
                System.Data.DataRow[] lRows = new PPLPoleClassDataTable().Select("Table_No = 'CSA13' AND Class_Length = 45 AND Class = 'H1'");
                Assert.Equal(45.5, (double)Assert.Single(lRows)["Pole6FtCirc"]);
            }
            finally
            {
                System.Globalization.CultureInfo.CurrentCulture = lCulture;
            }
        }
        // New Pole closes the pole before it (the inventory clears its selection) and makes the
        // next kind, one after another on the same main window.
        [Fact]
        public void EachPoleKindIsMadeInTurnOnTheMainWindow()
        {
            BehindTheCheck.OnSta(() =>
            {
                PPLMain lMain = BehindTheCheck.NewMain();
                PPLMain.POLE_TYPE[] lKinds = { PPLMain.POLE_TYPE.WOOD, PPLMain.POLE_TYPE.STEEL, PPLMain.POLE_TYPE.CONCRETE, PPLMain.POLE_TYPE.COMPOSITE, PPLMain.POLE_TYPE.SEGMENTED, PPLMain.POLE_TYPE.MULTI_POLE, PPLMain.POLE_TYPE.LATTICE };
                foreach (PPLMain.POLE_TYPE lKind in lKinds)
                {
                    lMain.CreateNewPole(lKind);
                    PPLPole lPole = lMain.GetMainStructure();
                    Assert.IsType(lMain.MakePole(lKind).GetType(), lPole);
                    Assert.Same(lPole, Assert.Single(lMain.cCurrentGroundlineElement.Children));
                }
            });
        }
    }
}
