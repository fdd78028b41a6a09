namespace PoleCalc
{
    /// <summary>
    /// Section properties of the remaining wood after decay and slots. The fields are public and
    /// unchecked, so callers must supply consistent values.
    /// </summary>
    public class DECAY_PROPERTIES
    {
        public double cDecayArea;       // = capital A, area of wood = pi*r^2 minus decay minus slots
        public double cDecayCG;         // = y bar = distance from axis to CG - distances measured from geometric centerline to the axis
        public double cDecayMOIatCG;    // = I = moment of inertia about the axis at CG
        public double cDecayC1;         // = distance from axis to "C1", or the point on the "surface" line that is closest to axis (max tensile stress)
        public double cDecayC2;         // = distance from axis to "C2", or the point on the "surface" line that is farthest from axis (compression).

        /// <summary>
        /// The parameters are stored exactly as given, with no subtraction or conversion.
        /// </summary>
        public DECAY_PROPERTIES(double pDecayAreaReduction, double pDecayAreaReductionCG, double pDecayMOIReduction, double pDecayC1, double pDecayC2)
        {
            cDecayArea = pDecayAreaReduction;
            cDecayCG = pDecayAreaReductionCG;
            cDecayMOIatCG = pDecayMOIReduction;
            cDecayC1 = pDecayC1;
            cDecayC2 = pDecayC2;
        }
    }
}
