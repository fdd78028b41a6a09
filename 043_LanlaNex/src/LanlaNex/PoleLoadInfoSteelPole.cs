namespace LanlaNex
{
    /// <summary>
    /// The classic analysis of a steel pole: its vertical capacity comes from the manufacturer's
    /// buckling table (PPLSteelPole) instead of the Euler load of a wood column.
    /// </summary>
    public class PoleLoadInfoSteelPole : PoleLoadInfo
    {
        public override double Buckling_Load_Capacity()
        {
            return cPole.VerticalCapacityAtHeight(cLAC, BucklingColumnHeight());
        }
    }
}
