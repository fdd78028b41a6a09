namespace LanlaNex
{
    /// <summary>
    /// The classic analysis of a steel pole: the capacities come from the pole's manufacturer
    /// tables (PPLSteelPole) instead of the wood fiber strength.
    /// </summary>
    public class PoleLoadInfoSteelPole : PoleLoadInfo
    {
        public override double OriginalBendingMomentCapacityAtHeight(double pHeightAboveGLinInches)
        {
            return cPole.BendingMomentCapacityAtHeight(cLAC, pHeightAboveGLinInches);
        }

        public override double Buckling_Load_Capacity()
        {
            return cPole.VerticalCapacityAtHeight(cLAC, BucklingColumnHeight());
        }
    }
}
