using System;
using System.Collections.Generic;
using System.IO;
using LanlaNex;
using Xunit;

namespace Tests.Elements
{
    // Starts behind BuildPPLMain's key check: sets up what BuildPPLMain sets up after it
    // (headless, schema, capacity report), then uses the program's own DoSavePole and LoadPoleFromFile.
    public class PoleFileRoundTripTests
    {
        // Same kind, Guid, attribute values (and their CLR types) and children, all the way down.
        private static void AssertSameTree(PPLElement pSaved, PPLElement pLoaded)
        {
            Assert.Equal(pSaved.GetType(), pLoaded.GetType());
            Assert.Equal(pSaved.Guid, pLoaded.Guid);
            foreach (KeyValuePair<string, object> lPair in pSaved.Data)
            {
                Assert.True(pLoaded.Data.ContainsKey(lPair.Key), pSaved.GetSchemaKey() + "." + lPair.Key);
                // Loading a pole re-derives StrengthRemainingGL from EffectiveRadiusGL (PPLPole.Serialize),
                // whose 15-digit default gives (5.33169059357849 / 5.331690593578494)^3 = 1 - 2e-15.
                if (lPair.Value is double)
                    Assert.Equal((double)lPair.Value, Assert.IsType<double>(pLoaded.Data[lPair.Key]), 12);
                else
                    Assert.Equal(lPair.Value, pLoaded.Data[lPair.Key]);
            }
            Assert.Equal(pSaved.Children.Count, pLoaded.Children.Count);
            for (int i = 0; i < pSaved.Children.Count; i++)
            {
                Assert.Same(pLoaded, pLoaded.Children[i].Parent);
                AssertSameTree(pSaved.Children[i], pLoaded.Children[i]);
            }
        }

        [Fact]
        public void WoodPoleWithCrossarmInsulatorsAndSpanComesBackFromItsFile()
        {
            PPLMain lMain = BehindTheCheck.NewHeadlessMain();
            PPLSchema lSchema = lMain.cSchema;

            PPLWoodPole lPole = new PPLWoodPole(lSchema);
            lMain.cCurrentGroundlineElement.AddChild(lPole);
            lPole.SetValue("Pole Number", "T-17");
            lPole.SetValue("Class", "2");
            lPole.LengthInInches = 540.0;                    // 45 ft

            PPLCrossArm lArm = new PPLCrossArm(lSchema);
            lPole.AddChild(lArm);
            lArm.CoordinateZ = 500.0;                         // from the butt
            lArm.SetValue("Owner", "Power Co");

            PPLInsulator lLeft = new PPLInsulator(lSchema);
            PPLInsulator lRight = new PPLInsulator(lSchema);
            lArm.AddChild(lLeft);
            lArm.AddChild(lRight);
            lLeft.CoordinateX = -42.0;
            lRight.CoordinateX = 42.0;

            PPLSpan lSpan = new PPLSpan(lSchema);
            lLeft.AddChild(lSpan);
            lSpan.LengthInInches = 1800.0;                    // 150 ft span
            lSpan.SetValue("Owner", "Power Co");
            lMain.cCurrentGroundlineElement.ConstrainCoordinatesIncludingChildren();

            PPLGroundLine lSaved = lMain.cCurrentGroundlineElement;
            string lPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + ".pplx");
            try
            {
                // DoSavePole returns true when the file was written (pTempFile: no MRU, no history).
                Assert.True(lMain.DoSavePole(lPath, PPLMain.cVersionNumberOfThisInstallation, false, true));
                lMain.LoadPoleFromFile(lPath, false, false, true);
            }
            finally
            {
                File.Delete(lPath);
            }

            PPLGroundLine lLoaded = lMain.cCurrentGroundlineElement;
            Assert.NotSame(lSaved, lLoaded);
            AssertSameTree(lSaved, lLoaded);

            PPLWoodPole lPoleBack = Assert.IsType<PPLWoodPole>(lLoaded.Children[0]);
            Assert.Equal("T-17", lPoleBack.GetValueString("Pole Number"));
            Assert.Equal(540.0, lPoleBack.LengthInInches);
            PPLCrossArm lArmBack = Assert.IsType<PPLCrossArm>(lPoleBack.Children[0]);
            Assert.Equal(2, lArmBack.Children.Count);
            PPLSpan lSpanBack = Assert.IsType<PPLSpan>(lArmBack.Children[0].Children[0]);
            Assert.Equal(1800.0, lSpanBack.LengthInInches);
            Assert.Equal(-42.0, lArmBack.Children[0].CoordinateX);
            Assert.Equal(42.0, lArmBack.Children[1].CoordinateX);
        }

        // A file that does not read as a pole leaves an empty pole bound to no file, so a later
        // Save asks where to write instead of overwriting the file with the empty pole.
        [Fact]
        public void UnreadableFileLeavesAnEmptyPoleWithoutItsPath()
        {
            PPLMain lMain = BehindTheCheck.NewHeadlessMain();
            string lPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + ".pplx");
            File.WriteAllText(lPath, "not a pole");
            try
            {
                lMain.LoadPoleFromFile(lPath, true, false, true);
            }
            finally
            {
                File.Delete(lPath);
            }
            Assert.Equal(string.Empty, lMain.LoadedPolePath);
        }
    }
}
