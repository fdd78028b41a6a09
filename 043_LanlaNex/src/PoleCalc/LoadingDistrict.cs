/*
 * Pairs a district choice with its radial ice and wind pressure values. The parameterless
 * constructor leaves the district Unset and both values at 0, while the other constructor sets all
 * three.
 */
namespace PoleCalc
{
    public class LoadingDistrict
    {
        public enum Districts
        {
            /// <summary>
            /// Unset is 0, so it is the district a default-constructed instance holds.
            /// </summary>
            Unset = 0,
            Nesc_250B_Light = 1,
            Nesc_250B_Medium = 2,
            Nesc_250B_Heavy = 3,
        }

        private Districts cDistrict;
        private double cRadialIce;
        private double cWindPressure;

        public Districts District
        {
            get { return cDistrict; }
            set { cDistrict = value; }
        }

        public double RadialIce
        {
            get { return cRadialIce; }
            set { cRadialIce = value; }
        }

        public double WindPressure
        {
            get { return cWindPressure; }
            set { cWindPressure = value; }
        }

        public LoadingDistrict() { }

        public LoadingDistrict(Districts pDistrict, double pRadialIce, double pWindPressure)
        {
            cRadialIce = pRadialIce;
            cWindPressure = pWindPressure;
            cDistrict = pDistrict;
        }
    }
}
