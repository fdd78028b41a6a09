using System;
using LoadCalc;
using LoadCase = global::LoadCalc.LoadCase;
using Xunit;

namespace Tests.OCalcLE
{
    public class LoadCalcEngineTests
    {
        // Capacity of every case: DOUGLAS FIR (ANSI, MOR 8000 psi), groundline circumference 12π in
        // (r = 6): 8000/12 · π·6³/4 = 36000π ≈ 113097 ft-lbs.
        const double Capacity = 36000 * Math.PI;

        // No wind and no ice, so only wire tension bends the pole: a "Primary" span whose tension
        // table has one row (1000 lb at any length), 30 ft above groundline, Count 2, to a target at
        // 90°; a standard 40 ft pole with 34 ft above groundline.
        internal static Schema MakeSchema(string pPDelta)
        {
            LoadCase lc = new LoadCase { Name = "Calm" };
            lc.AnalysisEnvironment["WindSpeedMPH"] = "0";
            lc.AnalysisEnvironment["IceThicknessIn"] = "0";
            lc.AnalysisEnvironment["PDelta"] = pPDelta;
            LoadCase.SpanTemplateCollection spans = new LoadCase.SpanTemplateCollection { Name = "Primary" };
            LoadCase.SpanTemplate st = new LoadCase.SpanTemplate { SizeKey = "1/0", CrossSectionIn = 0.4, WindDragCoefficient = 1 };
            st.TensionTable.Add(100, 1000);
            st.DefaultHeight.DistanceInFeet = 30;
            spans.Add(st);
            lc.AvaliableSpans.Add(spans);
            lc.AvailableGuys.Add(new LoadCase.GuyTemplate { Key = "3/8 EHS", Capacity = 15400 });
            Schema s = new Schema();
            s.LoadCases.Add(lc);
            return s;
        }

        internal static Analysis MakeAnalysis(Schema pSchema)
        {
            Analysis a = new Analysis { EnvironmentKey = "Calm", PoleKey = "ANSI,40,4,DOUGLAS FIR", ProjectID = "P1", LengthAboveGroundlineIn = 408, GroundlineCircumferenceIn = 12 * Math.PI };
            a.Bays.Add("East", new DistanceBearingPair("East", 120, 90));
            CollectedSpan cs = new CollectedSpan(pSchema.LoadCases.Get("Calm").AvaliableSpans.Get("Primary").Get("1/0")) { Count = 2 };
            cs.DistancesAndBearings.Add(new DistanceBearingPair("East", 120, 90));
            a.Spans.Add(cs);
            return a;
        }

        static void Calculate(Schema pSchema, Analysis pAnalysis)
        {
            new LoadCalcEngine.LoadCalcEngine.Calculator(pAnalysis, pSchema.LoadCases.Get(pAnalysis.EnvironmentKey)).Calculate(pSchema, true, true);
        }

        [Theory]
        // 2 · 1000 lb · 30 ft = 60000 ft-lbs at every wind angle, so the first angle, 0°, is the worst.
        [InlineData("", 60000 / Capacity)]
        // P-Delta 1 applies the engine's floor of 2: 60000 · (1 + 2/97.5).
        [InlineData("1", 60000 * (1 + 2 / 97.5) / Capacity)]
        public void SpanTensionGivesUtilizationInTheAnalysis(string pPDelta, double pExpected)
        {
            Schema s = MakeSchema(pPDelta);
            Analysis a = MakeAnalysis(s);
            Calculate(s, a);

            Assert.Equal(pExpected, a.GroundlineCapacityUtilization, 6);
            Assert.Equal(0, a.WorstWindAngleDegrees);
            Assert.Equal("Not Applicable", a.GuyStatus);
            Assert.Equal(Analysis.GUY_ADEQUACY.NOT_APPLICABLE, a.GetGuysAdequacy());
        }

        [Fact]
        public void GuyTakesOnlyTheBendingThatPullsAwayFromIt()
        {
            Schema s = MakeSchema("");
            Analysis a = MakeAnalysis(s);
            // A second span, Count 1, to the north: 1000 lb · 30 ft = 30000 ft-lbs along 0°.
            CollectedSpan north = new CollectedSpan(a.Spans[0]) { Count = 1 };
            north.DistancesAndBearings[0].BearingDeg = 0;
            a.Spans.Add(north);
            // A down guy to the west (270°) cancels the 60000 pulling east, not the 30000 north.
            CollectedGuy g = new CollectedGuy { Key = "3/8 EHS" };
            g.HeightSpecification.DistanceInFeet = 30;
            g.DistanceAndBearing = new DistanceBearingPair(20, 270);
            a.Guys.Add(g);
            Calculate(s, a);

            Assert.Equal(30000 / Capacity, a.GroundlineCapacityUtilization, 6);
            Assert.Equal("Guys Adequate", a.GuyStatus);
            Assert.Equal(Analysis.GUY_ADEQUACY.GUYS_ADEQUATE, a.GetGuysAdequacy());
        }

        [Fact]
        public void SpanOutsideTheLoadCaseFailsTheCheck()
        {
            Schema s = MakeSchema("");
            Analysis a = MakeAnalysis(s);
            a.Spans[0].SpanSizeKey = "4/0";

            Exception e = Assert.Throws<Exception>(() => Calculate(s, a));
            Assert.Equal("SpanSizeKey invalid", e.Message);
            Assert.Equal(0, a.GroundlineCapacityUtilization);
        }
    }
}
