using System;
using OCalcLE_Engine;
using Xunit;

namespace Tests.OCalcLE_Engine
{
    public class UtilizationTests
    {
        // Capacity of every case here: MOR 8000 psi, groundline circumference 12π in (r = 6):
        // 8000/12 · π·6³/4 = 36000π ≈ 113097.34 ft-lbs.
        const double Capacity = 36000 * Math.PI;

        // A 40 ft wood pole set 72 in (480·0.1+24), tapering from r 6 at groundline to 4.3 at the tip,
        // with a 1000 lb span at 30 ft on bearing 90°; no ice.
        static UtilizationCalculator Calc(double pWindPsf)
        {
            Pole lPole = new Pole { ModulusOfRupture = 8000, CircumferenceAtGroundlineInInches = 12 * Math.PI, RadiusAtTipInInches = 4.3 };
            UtilizationCalculator c = new UtilizationCalculator { cPole = lPole, cLoadCase = new LoadCase { WindPressurePSF = pWindPsf, IceThicknessIn = 0 } };
            c.cLoadSources.Add(new SpanLoadSource(lPole) { HeightFromGroundlineInInches = 360, SpanAngleInDegrees = 90, TensionInLbs = 1000, DiameterInInches = 0.5, SpanLengthInInches = 1200 });
            return c;
        }

        [Fact]
        public void SpanAndEquipmentGiveGroundlineUtilizationAndWorstWindAngle()
        {
            UtilizationCalculator c = Calc(4);
            c.cLoadSources.Add(new EquipmentLoadSource(c.cPole) { HeightFromGroundlineInInches = 300, AngleInDegrees = 90, WeightPerUnitInLbs = 500 });

            // Moments at wind 90°, all along 90°: span 1000 lb · 30 ft = 30000; transformer weight 500 · 36/12 = 1500;
            // transformer wind 4 ft² · 4 psf · 1.6 = 25.6 lb · 25 ft = 640; wind along the span puts none on the wire;
            // pole wind, 36 in bands k = 1..11 of D = 12-0.3(k-1) in: F = D·36/144·4 = D lb at 3k ft → 3·(12.3·66 - 0.3·506) = 1980,
            // top 12 in band D = 8.7: 2.9 lb at 34 ft = 98.6. Sum 34218.6. At 80°/100° the wind partly leaves 90° (≈ 34181), so 90 is worst.
            Assert.Equal(34218.6 / Capacity, c.GetMaxGroundlineCapacityUtilization(), 6);
            Assert.Equal(Capacity, c.cMomentCapacity, 6);
            Assert.Equal(90, c.cWorstWindAngleDegrees);
        }

        [Fact]
        public void EquipmentWeightBendingTakesTheVerticalLoadFactor()
        {
            // No wind: span 30000 plus the transformer's 500 lb · 3 ft = 1500 times the vertical factor 2.5, not the wind factor 1.5.
            UtilizationCalculator c = Calc(0);
            c.cLoadCase.VerticalLoadFactor = 2.5;
            c.cLoadCase.PoleWindLoadFactor = 1.5;
            c.cLoadSources.Add(new EquipmentLoadSource(c.cPole) { HeightFromGroundlineInInches = 300, AngleInDegrees = 90, WeightPerUnitInLbs = 500 });
            Assert.Equal(33750 / Capacity, c.GetMaxGroundlineCapacityUtilization(), 6);
        }

        [Fact]
        public void EqualMomentsKeepTheFirstWindAngle()
        {
            // No wind: every angle of the sweep gives the span's 30000 ft-lbs; the strict > keeps 0, not 350.
            UtilizationCalculator c = Calc(0);
            Assert.Equal(30000 / Capacity, c.GetMaxGroundlineCapacityUtilization(), 9);
            Assert.Equal(0, c.cWorstWindAngleDegrees);
        }

        [Theory]
        [InlineData(30000, 90)]          // guy on the span's side: bending points toward it, kept
        [InlineData(0, 270)]             // guy opposite the span: the 30000 pointing away is removed
        [InlineData(0, 260, 280)]        // one group, mean of 260 and 280 = 270
        [InlineData(21213.2034, 225)]    // 45° off opposite: only the part across the guy stays, 30000·sin 45°
        public void GuyRemovesTheBendingPointingAwayFromIt(double pExpected, params double[] pGuyAngles)
        {
            UtilizationCalculator c = Calc(0);
            GuyGroup g = new GuyGroup();
            foreach (double a in pGuyAngles) g.Guys.Add(new GuyGroup.Guy { LeadAngleDegrees = a });
            c.cGuyGroups.Add(g);
            Assert.Equal(pExpected / Capacity, c.GetMaxGroundlineCapacityUtilization(), 6);
        }

        [Theory]
        [InlineData(0, 30000)]           // off
        [InlineData(1, 30615.3846)]      // below the floor of 2: 30000 · (1 + 2/97.5)
        [InlineData(4.875, 31500)]       // 30000 · (1 + 4.875/97.5) = 30000 · 1.05
        public void PDeltaAmplifiesTheAppliedMoment(double pPDelta, double pExpected)
        {
            UtilizationCalculator c = Calc(0);
            c.cLoadCase.PDelta = pPDelta;
            Assert.Equal(pExpected / Capacity, c.GetMaxGroundlineCapacityUtilization(), 6);
        }
    }
}
