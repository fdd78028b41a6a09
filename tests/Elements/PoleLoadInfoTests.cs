using System;
using LanlaNex;
using Xunit;
using static Tests.Elements.BehindTheCheck;

namespace Tests.Elements
{
    // A 40 ft wood pole set 6 ft, cylindrical (radius 5 in at tip and groundline), MOR 8000 psi,
    // strength factor 1, all load factors 1, 4 psf wind, drag 1, 36 in segments, classic solver.
    // A span on a post insulator pulls 1000 lbs (static tension, no conductor area or weight); a
    // cylindrical piece of equipment with no wind area, on the pole at the span's angle, hangs its
    // 500 lbs at CoordinateX (the pole's surface, 5 in, as SnapToParent sets it) + "Parent Gap"
    // (6 in by default) + half its diameter (0) from the axis: 500 × 11/12 = 458.33 ft-lbs.
    public class PoleLoadInfoTests
    {
        const double Radius = 5, AboveGL = 408;

        static void Add(PPLElement pParent, PPLElement pChild)
        {
            pParent.Children.Add(pChild);
            pChild.Parent = pParent;
        }

        static PPLWoodPole BuildPole(PPLSchema pSchema, double pSpanAngle, out PPLEnvironment pEnv, out PPLSpan pSpan)
        {
            PPLMain.gDefaultPoleSegmentLength = 36;
            // No worker thread runs behind the key check to take up a request an earlier test's
            // window raised; left standing, it would cut the sweep short.
            PPLMain.tRequestPoleInfoUpdate = false;
            PPLWoodPole lPole = new PPLWoodPole(pSchema);
            lPole.SetValue("LengthInInches", 480.0);
            lPole.SetValue("BuryDepthInInches", 72.0);
            lPole.SetValue("RadiusAtTipInInches", Radius);
            lPole.SetValue("GLCircumMethod", "Measured");
            lPole.SetValue("MeasuredRadiusGL", Radius);
            lPole.SetValue("Modulus of Rupture", 8000.0);
            lPole.SetValue("Density", 0.02);

            pEnv = new PPLEnvironment(pSchema);
            pEnv.SetValue("Method", "N/A");
            pEnv.SetValue("Solver", "Legacy");
            pEnv.SetValue("Deflection", "Linear");
            pEnv.SetValue("Override Wind", false);
            pEnv.SetValue("Horiz Wind Pres", 4.0);
            pEnv.SetValue("Radial Ice", 0.0);
            foreach (string lFactor in new[] { "Vertical LF", "TransWind LF", "TransTension LF", "Guy Vertical LF", "Guy TransTension LF", "Pole Strength Factor", "Guy Strength Factor", "Anchor Strength Factor" })
                pEnv.SetValue(lFactor, 1.0);
            Add(lPole, pEnv);

            PPLInsulator lInsulator = new PPLInsulator(pSchema);
            lInsulator.SetValue("Type", "Post");
            lInsulator.SetValue("CoordinateZ", 468.0);
            lInsulator.SetValue("CoordinateA", pSpanAngle);
            // No size or weight: the insulator adds no wind and no offset moment.
            lInsulator.SetValue("LengthInInches", 0.0);
            lInsulator.SetValue("WidthInInches", 0.0);
            lInsulator.SetValue("Weight", 0.0);
            Add(lPole, lInsulator);
            pSpan = new PPLSpan(pSchema);
            pSpan.SetValue("Tension Type", "Static");
            pSpan.SetValue("Tension", 1000.0);
            pSpan.SetValue("SpanDistanceInInches", 1200.0);
            pSpan.SetValue("SpanEndHeightDelta", 0.0);
            pSpan.SetValue("ConductorDiameter", 0.0);
            pSpan.SetValue("PoundsPerInch", 0.0);
            pSpan.SetValue("CoordinateA", 0.0);
            Add(lInsulator, pSpan);

            PPLGenericEquipment lEquipment = new PPLGenericEquipment(pSchema);
            lEquipment.SetValue("Shape", "Cylinder");
            lEquipment.SetValue("Weight", 500.0);
            lEquipment.SetValue("DiameterOrWidthInInches", 0.0);
            lEquipment.SetValue("HeightInInches", 0.0);
            lEquipment.SetValue("CoordinateZ", 420.0);
            lEquipment.SetValue("CoordinateX", Radius);
            lEquipment.SetValue("CoordinateA", pSpanAngle);
            Add(lPole, lEquipment);
            return lPole;
        }

        // Pole wind: 11 segments of 408/11 in, each 2r·h/144 sq ft × 4 psf at the segment top, so
        // M = 4·2·5·408²·(11+1)/(2·11·144·12) = 2101.82 ft-lbs.
        const double PoleWindMoment = 4.0 * 2 * Radius * AboveGL * AboveGL * 12 / (2 * 11 * 144 * 12);
        // Capacity at the groundline: 1 × 8000 × π·5³/4 / 12 = 65449.85 ft-lbs.
        static readonly double Capacity = 8000 * Math.PI * Math.Pow(Radius, 3) / 4 / 12;

        const double EquipmentMoment = 500.0 * (Radius + 6) / 12;

        // 1000 lbs × the attachment height above the groundline, in ft, and the equipment's offset
        // weight, both along the span's angle.
        static double SpanMoment(PPLPole pPole, PPLSpan pSpan)
        {
            return 1000.0 * (pSpan.GetRealWorldHeightFromButt() - pPole.SettingDepth) / 12.0 + EquipmentMoment;
        }

        [Fact]
        public void WoodPoleWithSpanAndEquipment_GroundlineMomentAndPercentCapacity()
        {
            PPLEnvironment lEnv;
            PPLSpan lSpan;
            PPLWoodPole lPole = BuildPole(NewSchema(), 0.0, out lEnv, out lSpan);
            PoleLoadInfo lInfo = lPole.GetPoleLoadInfo(new LoadAnalysisConstants(lEnv));

            // The wind along the span's pull is the worst: M = 1000·h + 458.33 + 2101.82.
            double lExpected = SpanMoment(lPole, lSpan) + PoleWindMoment;
            Assert.Equal(0.0, lInfo.worstAngle_GCU_WithGuys, 6);
            Assert.Equal(lExpected, lInfo.GLMoment(true).cFootLbs, 1);
            Assert.Equal(lExpected / Capacity, lInfo.worstPercent_GCU_WithGuys, 4);
            // A cylinder has the same capacity all the way up, so the worst section is the groundline.
            Assert.Equal(0.0, lInfo.MaximumCapacityUtilization().cLoadHeight, 6);
            // The equipment carries its 500 lbs into the pole's vertical load.
            foreach (PPLElement lChild in lPole.Children)
                if (lChild is PPLGenericEquipment)
                    Assert.Equal(500.0, lInfo.VerticalLoadLbs(lInfo.GetForceSummariesForElement(lChild)), 6);
        }

        // The sweep walks 10° steps, then halves the step around the worst angle down to under
        // 1°: the worst wind lands within 1° of the span's pull, where cos(1°) leaves the moment
        // within 0.02 % of the aligned sum.
        [Theory]
        [InlineData(60.0)]
        [InlineData(135.0)]
        public void WorstWindAngleFollowsTheSpanPull(double pSpanDegrees)
        {
            PPLEnvironment lEnv;
            PPLSpan lSpan;
            PPLWoodPole lPole = BuildPole(NewSchema(), pSpanDegrees * Math.PI / 180, out lEnv, out lSpan);
            PoleLoadInfo lInfo = lPole.GetPoleLoadInfo(new LoadAnalysisConstants(lEnv));

            Assert.True(PPLPole.AbsoluteAngleDifference(lInfo.worstAngle_GCU_NoGuys, pSpanDegrees * Math.PI / 180) < Math.PI / 180);
            double lExpected = SpanMoment(lPole, lSpan) + PoleWindMoment;
            Assert.InRange(lInfo.worst_GCU_NoGuys, lExpected * 0.9998, lExpected * 1.0001);
        }

        // A down guy at the span's height, anchored opposite the pull: the guy's horizontal pull
        // takes the whole moment along its line ((1000 lbs × 33 ft + 458.33) / 33 ft = 1013.89
        // lbs), so with guys the worst wind blows across the line (90° or 270°) and leaves only
        // the pole wind.
        // Without guys nothing changes from the unguyed pole.
        [Fact]
        public void GuyTakesTheMomentAlongItsLine()
        {
            PPLSchema lSchema = NewSchema();
            PPLEnvironment lEnv;
            PPLSpan lSpan;
            PPLWoodPole lPole = BuildPole(lSchema, 0.0, out lEnv, out lSpan);
            PPLAnchor lAnchor = new PPLAnchor(lSchema);
            lAnchor.SetValue("CoordinateA", Math.PI);
            lAnchor.SetValue("CoordinateX", 300.0);
            Add(lPole, lAnchor);
            PPLGuyBrace lGuy = new PPLGuyBrace(lSchema);
            lGuy.SetValue("Type", "Down");
            lGuy.SetValue("CoordinateZ", 468.0);
            lGuy.SetValue("Diameter", 0.0);
            lGuy.SetValue("RTS Strength", 20000.0);
            lGuy.SetValue("Tension Mode", "Calculated");
            Add(lAnchor, lGuy);

            PoleLoadInfo lInfo = lPole.GetPoleLoadInfo(new LoadAnalysisConstants(lEnv));

            double lSpanMoment = SpanMoment(lPole, lSpan);
            Assert.Equal(0.0, lInfo.worstAngle_GCU_NoGuys, 6);
            Assert.Equal(lSpanMoment + PoleWindMoment, lInfo.worst_GCU_NoGuys, 1);
            Assert.Equal(1.0, Math.Abs(Math.Sin(lInfo.worstAngle_GCU_WithGuys)), 6);
            Assert.Equal(PoleWindMoment, lInfo.worst_GCU_WithGuys, 1);
            Assert.Equal(PoleWindMoment / Capacity, lInfo.worstPercent_GCU_WithGuys, 5);
            double lGuyHeightFt = (lGuy.GetRealWorldHeightFromButt() - lPole.SettingDepth) / 12.0;
            Assert.Equal(lSpanMoment / lGuyHeightFt, lInfo.cForces.cGuyVectors[0].HorizontalTension, 1);
        }

        // The program's path: a new pole (PPLMain.CreateNewPole) with a crossarm (3.5 x 4.5
        // in, MOR 8000 psi, "Superposition", no allowable connection loads) carrying 1500 lbs on
        // an insulator 30 in out on one side and 1500 lbs 20 in out on the other, under a
        // classic-solver load case with no wind or ice, load factor 1, crossarm strength factor 0.5,
        // calculated as the main window does (RecalculateImmediateBlocking). Each side is a
        // cantilever from the pole: the arm's moment is the larger side's, 1500 x 30/12 = 3750
        // ft-lbs (both sides summed would be 6250), a stress of 3750 x 12 / (3.5 x 4.5^2 / 6) =
        // 3809.5 psi against 0.5 x 8000: 95.24 %, under capacity.
        [Fact]
        public void CrossArmCarriesItsLargerSideAtTheInsulatorOffsets() => BehindTheCheck.OnSta(() =>
        {
            PPLMain lMain = BehindTheCheck.NewMain();
            lMain.CreateNewPole(PPLMain.POLE_TYPE.WOOD);
            PPLPole lPole = lMain.GetPole();
            PPLEnvironment lEnv = new PPLEnvironment(lMain.cSchema);
            lEnv.SetValue("Solver", "Legacy");
            lEnv.SetValue("Horiz Wind Pres", 0.0);
            lEnv.SetValue("Radial Ice", 0.0);
            lEnv.SetValue("Vertical LF", 1.0);
            lEnv.SetValue("Crossarm Strength Factor", 0.5);
            Add(lPole, lEnv);
            PPLCrossArm lArm = new PPLCrossArm(lMain.cSchema);
            lArm.SetValue("CoordinateZ", 460.0);
            lArm.SetValue("DepthInInches", 3.5);
            lArm.SetValue("HeightInInches", 4.5);
            lArm.SetValue("Modulus of Rupture", 8000.0);
            lArm.SetValue("Analysis Method", "Superposition");
            lArm.SetValue("AllowableLoadTransverse", 0.0);
            Add(lPole, lArm);
            foreach (double lOffset in new[] { 30.0, -20.0 })
            {
                PPLInsulator lInsulator = new PPLInsulator(lMain.cSchema);
                lInsulator.SetValue("CoordinateX", lOffset);
                lInsulator.SetValue("Weight", 0.0);
                Add(lArm, lInsulator);
                PPLGenericEquipment lEquipment = new PPLGenericEquipment(lMain.cSchema);
                lEquipment.SetValue("Weight", 1500.0);
                Add(lInsulator, lEquipment);
            }
            lMain.FillEnvironmentCombo();
            Assert.True(lMain.RecalculateImmediateBlocking());
            Assert.False(lArm.OverCapacity);

            // As the crossarm report (034) asks for it.
            CrossArmLoadInfo lArmInfo = lArm.GetCrossArmLoadInfo(new LoadAnalysisConstants(lEnv), lArm.GetCrossArmGuys(), lMain.CurrentPoleLoadInfo);
            CrossArmLoadInfo.CrossArmLoad lLoad = lArmInfo.CrossArmLoadAtPole(lArm, lArmInfo.cForces.cBasicForces);
            Assert.Equal(3750.0, lLoad.cVerticalMomentInArm, 6);
            Assert.Equal(3750.0 * 12 / (3.5 * 4.5 * 4.5 / 6) / 4000, lArmInfo.worstPercentCapacity_CrossArmAnalysis, 6);
        });

        // P-Delta, with no wind and no pole weight, E = 1.6e6 psi: the span's 1000 lbs at
        // L = 396 in deflects that height d0 = 1000 L^3 / (3 EI) (I = pi 5^4 / 4); 2000 lbs on the
        // pole's axis there adds 2000 d0 / 12 ft-lbs, and that moment deflects L by r = 2000 L^2 /
        // (2 EI) = 0.1997 times d0, so each further cycle adds the last one's moment times r: one
        // iteration adds 2000 d0 / 12, the converged analysis's five cycles 2000 d0 (1 + r + ... +
        // r^4) / 12. The beam integrates in 12 in steps: within 2 ft-lbs of the closed form.
        [Theory]
        [InlineData("1 Iteration P-\u0394", 1)]
        [InlineData("2nd Order P-\u0394", 5)]
        public void PDeltaCyclesAddTheMomentOfTheDeflection(string pMode, int pCycles)
        {
            PPLEnvironment lEnv;
            PPLSpan lSpan;
            PPLWoodPole lPole = BuildPole(NewSchema(), 0.0, out lEnv, out lSpan);
            const double E = 1.6e6, L = 468.0 - 72.0, Weight = 2000.0;
            lPole.SetValue("Modulus of Elasticity", E);
            lPole.SetValue("Density", 0.0);
            lEnv.SetValue("Horiz Wind Pres", 0.0);
            lEnv.SetValue("Deflection", pMode);
            foreach (PPLElement lChild in lPole.Children)
                if (lChild is PPLGenericEquipment)
                {
                    lChild.SetValue("Weight", Weight);
                    lChild.SetValue("CoordinateZ", 468.0);
                    lChild.SetValue("CoordinateX", 0.0);
                    lChild.SetValue("Parent Gap", 0.0);
                }
            PoleLoadInfo lInfo = lPole.GetPoleLoadInfo(new LoadAnalysisConstants(lEnv));

            double lEI = E * Math.PI * Math.Pow(Radius, 4) / 4;
            double lD0 = 1000 * Math.Pow(L, 3) / (3 * lEI), lR = Weight * L * L / (2 * lEI), lSum = 0;
            for (int i = 0; i < pCycles; i++)
                lSum += Math.Pow(lR, i);
            Assert.InRange(lInfo.GLMoment(true).cFootLbs - (1000 * L / 12 + Weight * lD0 * lSum / 12), -2.0, 2.0);
        }

        // A half gull arm (50 lbs, 96 in) hangs its half length to one side, across the arm: with the
        // arm at 0° that moment, 50 × 48/12 = 200 ft-lbs, lies wholly on axis A (0° + 90°).
        [Fact]
        public void HalfGullArmHangsItsHalfLengthAcrossTheArm()
        {
            PPLEnvironment lEnv;
            PPLSpan lSpan;
            PPLSchema lSchema = NewSchema();
            PPLWoodPole lPole = BuildPole(lSchema, 0.0, out lEnv, out lSpan);
            PPLCrossArm lArm = new PPLCrossArm(lSchema);
            lArm.SetValue("Type", "Half Gull");
            lArm.SetValue("CoordinateZ", 440.0);
            lArm.SetValue("CoordinateA", 0.0);
            lArm.SetValue("LengthInInches", 96.0);
            lArm.SetValue("Weight", 50.0);
            lArm.SetValue("Count", 1);
            Add(lPole, lArm);

            var lSummary = lArm.BuildForceSummary(new LoadAnalysisConstants(lEnv), PPLElement.FORCE_SUMMARY_MODE.NORMAL);
            Assert.Equal(200.0, lSummary.cOffsetBendingLoadComponent.cBendingLoadAxisA, 6);
        }

        // A sweep that stops before its first angle (a newer request, PPLMain.tRequestPoleInfoUpdate)
        // hands the views a result whose forces have no beam, as GetPoleLoadInfo(.., true) leaves
        // it: the deflection the views ask for is none.
        [Fact]
        public void ResultWithoutBeamReportsNoDeflection()
        {
            PPLEnvironment lEnv;
            PPLSpan lSpan;
            PPLWoodPole lPole = BuildPole(NewSchema(), 0.0, out lEnv, out lSpan);
            PoleLoadInfo lInfo = lPole.GetPoleLoadInfo(new LoadAnalysisConstants(lEnv), true);

            Assert.Equal(0.0, lInfo.BeamTip().MagnitudeOfDeflection);
            Assert.Equal(0.0, lInfo.DeflectionAtHeight(100).ForceHorizontalMagnitude);
        }
        // The span's row in the report's element table: attached at 468 in on the pole set 72 in,
        // 33 ft above the groundline, with its far end 120 in higher: 43 ft.
        [Fact]
        public void SpanReportsItsOtherEndHeightInFeet()
        {
            PPLGridModel.Attribute.UnitsConvention = PPLGridModel.Attribute.UNITS_CONVENTION.ENGLISH;
            PPLEnvironment lEnv;
            PPLSpan lSpan;
            PPLWoodPole lPole = BuildPole(NewSchema(), 0.0, out lEnv, out lSpan);
            lSpan.SetValue("SpanEndHeightDelta", 120.0);
            PoleLoadInfo lInfo = lPole.GetPoleLoadInfo(new LoadAnalysisConstants(lEnv));

            ReportItems.ElementInfo lRow = new ReportItems.ElementInfo();
            Assert.True(lSpan.FillElementInfo(lRow, lInfo));
            Assert.Equal(33.0, lRow.AttachHeight, 6);
            Assert.Equal(43.0, lRow.OtherEndHeight, 6);
        }

        // Exposure factors rise band by band for each exposure: a height of 35 ft, exposure C, takes
        // the 40 ft band, (40/33)^(1/7) = 1.028, as the C bands follow (h/33)^(1/7) at their tops.
        [Fact]
        public void TerrainFactorRisesWithTheHeightBand()
        {
            ASCE.TerrainFactorTable lTable = new ASCE.TerrainFactorTable();
            Assert.Equal(1.03, lTable.GetTerrainFactor(35, "C"), 6);
            foreach (string lExposure in new[] { "B", "C", "D" })
                foreach (double lHeight in new double[] { 33, 40, 50, 60, 70, 80, 90, 100, 120, 140, 160, 180 })
                    Assert.True(lTable.GetTerrainFactor(lHeight, lExposure) > lTable.GetTerrainFactor(lHeight - 1, lExposure), lExposure + " at " + lHeight);
        }

        // A segmented pole (one 480 in segment of 960 lbs, 2 lbs/in) in a load case with no wind:
        // the element model, built as the node-beam command builds it, still hangs each beam's
        // weight on its upper node, since the solver's gravity is zero.
        [Fact]
        public void SegmentedPoleModelCarriesItsWeightWithoutWind()
        {
            PPLSchema lSchema = NewSchema();
            PPLSegmentedPole lPole = new PPLSegmentedPole(lSchema);
            PPLSegment lSegment = new PPLSegment(lSchema);
            lSegment.SetValue("CoordinateZ", 0.0);
            lSegment.SetValue("LengthInInches", 480.0);
            lSegment.SetValue("RadiusAtBaseInInches", 6.0);
            lSegment.SetValue("RadiusAtTipInInches", 4.0);
            lSegment.SetValue("Weight", 960.0);
            Add(lPole, lSegment);
            PPLEnvironment lEnv = new PPLEnvironment(lSchema);
            lEnv.SetValue("Horiz Wind Pres", 0.0);
            Add(lPole, lEnv);
            LoadAnalysisConstants lLAC = new LoadAnalysisConstants(lEnv);
            global::PriteNex.PPLFEM_GEN2 lFEM = new global::PriteNex.PPLFEM_GEN2("UNKEYED");
            Assert.True(lPole.BuildFiniteElementModel(lFEM, ref lEnv, ref lLAC, new System.Collections.Specialized.StringCollection(), true));

            double lLow = double.MaxValue, lHigh = double.MinValue, lVertical = 0;
            foreach (global::PriteNex.Node lNode in lFEM.cNodes)
            {
                lLow = Math.Min(lLow, lNode.cCoordinateZ);
                lHigh = Math.Max(lHigh, lNode.cCoordinateZ);
            }
            foreach (global::PriteNex.LoadCase.NodeLoad lLoad in lFEM.cLoadCase.cNodeLoads)
                lVertical += lLoad.cForceZ;
            Assert.Equal(-2.0 * (lHigh - lLow), lVertical, 6);
        }

        // With a column buckling constant above 4 the wood pole's vertical capacity is its crushing
        // strength (3500 psi) times the section area, pi 5^2, times the strength factor 1.
        [Fact]
        public void WoodPoleVerticalCapacityAboveBucklingConstant4IsCrushing()
        {
            PPLEnvironment lEnv;
            PPLSpan lSpan;
            PPLWoodPole lPole = BuildPole(NewSchema(), 0.0, out lEnv, out lSpan);
            lPole.SetValue("Characteristic Compression Strength", 3500.0);
            lEnv.SetValue("BucklingConstUnguyed", 5.0);

            Assert.Equal(3500 * Math.PI * Radius * Radius, lPole.VerticalCapacityAtHeight(new LoadAnalysisConstants(lEnv), 0.0), 6);
        }

        // Sag to tension with creep (1e-6 per lb): at the maximum temperature the cable's
        // unstressed length is the zero-tension length L0 stretched by heat, L0·α·ΔT, plus creep
        // L0·C·Tav, with Tav the average tension of the minimum-temperature state,
        // (Tl + Tr)/2 - D·w/2; the solved cable is that length plus its elastic stretch L·H/(A·E).
        [Fact]
        public void MaxTemperatureSagCreepsByTheMinTemperatureAverageTension()
        {
            PPLEnvironment lEnv;
            PPLSpan lSpan;
            PPLWoodPole lPole = BuildPole(NewSchema(), 0.0, out lEnv, out lSpan);
            lSpan.SetValue("Tension Type", "Sag to Tension");
            lSpan.SetValue("PoundsPerInch", 0.1);
            lSpan.SetValue("ConductorDiameter", 1.0);
            lSpan.SetValue("MidspanDeflection", 24.0);
            lSpan.SetValue("CreepCoefficient", 1e-6);
            LanteRio.LanteRioEngine lEngine = lSpan.GetSagsForClearanceAnalysis(new LoadAnalysisConstants(lEnv));

            LanteRio.SpanWrapper lWire = lEngine.cCatenarySpan;
            LanteRio.PPLCatenary lMin = lEngine.cMinTempCatenary, lMax = lEngine.cMaxTempCatenary;
            double lL0 = lEngine.cNominalCatenary.Clone().ZeroTensionLength();
            double lTav = ((lMin.H + lMin.Dl * lMin.w) + (lMin.H + lMin.Dr * lMin.w)) / 2 - lMin.D * lMin.w / 2;
            double lUnstressed = lL0 + lL0 * lWire.ThermalCoefficient * (lWire.MaximumTemperatureF - lWire.NominalTemperatureF) + lL0 * lWire.CreepCoefficient * lTav;
            double lArea = Math.PI * Math.Pow(lWire.ConductorRadiusIn * lWire.PercentSolid / 100, 2);
            Assert.Equal(lUnstressed + lUnstressed * lMax.H / (lArea * lWire.ModulusOfElasticity), lMax.L, 2);
        }
    }
}
