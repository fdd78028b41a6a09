namespace LanlaNex
{
    /// <summary>
    /// An upright member whose section tapers from butt to tip, as the buckling section height
    /// of PoleLoadInfoFEM reads it.
    /// </summary>
    public interface PPLVerticalElement
    {
        double RadiusAtDistanceFromButt(double pDistanceToButt);
        double RadiusAtTipInInches { get; }
    }
}
