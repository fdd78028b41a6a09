using System;
using System.IO;
using LanlaNex;
using Xunit;

namespace Tests.Main
{
    public class ElementKindsTests
    {
        [Fact]
        public void UndamagedSectionKeepsItsCapacity()
        {
            DamageDecayHelper.PoleSectionEvaluation lEvaluation = new DamageDecayHelper.PoleSectionEvaluation();
            DamageDecayHelper.PoleSectionEvaluation.Pole lSection = new DamageDecayHelper.PoleSectionEvaluation.Pole();
            // A circumference of 10π is a round section of diameter 10; with no damage recorded,
            // the capacity read after FindMinCapAngle should equal the original 1000.
            lSection.Circumference = 10 * Math.PI;
            lSection.OriginalBendingMomentCapacity = 1000;
            lEvaluation.elements.Add(lSection);
            lEvaluation.UpdateResults();
            lEvaluation.FindMinCapAngle();
            // The section is sampled on a grid of float cells: equal to within the sampling.
            Assert.Equal(1000, lSection.BendingMomentCapacity, 3);
        }

        // One thousandth of a degree of latitude is 6371008.8 m * pi / 180000 = 111.195 m, due
        // north (0); the same of longitude at 40 N is 111.195 * cos 40 = 85.180 m, due east (90).
        [Theory]
        [InlineData(40.001, -75.0, 111.195, 0.0)]
        [InlineData(40.0, -74.999, 85.180, 90.0)]
        public void LandbaseCoordinateDistanceAndBearing(double pLatitude, double pLongitude, double pMeters, double pBearing)
        {
            LandbaseCoordinate lFrom = new LandbaseCoordinate() { Latitude = 40, Longitude = -75 };
            LandbaseCoordinate lTo = new LandbaseCoordinate() { Latitude = pLatitude, Longitude = pLongitude };
            Assert.Equal(pMeters, lFrom.DistanceInMetersTo(lTo), 3);
            Assert.Equal(pBearing, lFrom.BearingInDegreesTo(lTo), 2);
        }

        [Fact]
        public void ClearanceRulesAreSavedAndLoaded()
        {
            // A new name in the temp folder on each run, so Load starts from no file and no
            // earlier run's rules carry over.
            string lPath = Path.Combine(Path.GetTempPath(), "ElementKinds", Guid.NewGuid().ToString("N") + ".crx");
            Clearance lRules = new Clearance();
            lRules.Load(lPath);
            // No file yet: the four groups PPLClearance offers without rules.
            Assert.Equal(new[] { "Power Zone", "Comm Zone", "Power Guy", "Comm Guy" }, lRules.cClearanceGroups.ConvertAll(g => g.Name));

            lRules.cSurfaceDefinitions.Add(new Clearance.Surface() { cName = "Road", cDefault = true });
            lRules.cSurfaceDefinitions.Add(new Clearance.Structure() { cName = "Building" });
            lRules.cRules.Add(new Clearance.Rule() { Name = "Over road", Group = "Power Zone", Target = "Road", cMinimumInInches = 222 });
            // Load set cConfigPath to lPath, so the reload below reads the file written here.
            Assert.True(lRules.Save(lRules.cConfigPath));

            Clearance lLoaded = new Clearance();
            lLoaded.Load(lPath);
            // Each surface keeps its own kind through the file: a Surface stays a Surface, and a
            // Structure reads back with cType Structure.
            Assert.IsType<Clearance.Surface>(lLoaded.cSurfaceDefinitions[0]);
            Assert.True(lLoaded.cSurfaceDefinitions[0].cDefault);
            Assert.Equal(Clearance.StructureSurface.TYPE.Structure, lLoaded.cSurfaceDefinitions[1].cType);
            // The four groups survive the round trip without being doubled.
            Assert.Equal(4, lLoaded.cClearanceGroups.Count);
            Assert.Equal(222, Assert.Single(lLoaded.cRules).cMinimumInInches);
            Assert.Equal("Road", lLoaded.cRules[0].Target);
            File.Delete(lPath);
        }
    }
}
