/*
 * Groups a construction grade with four overload factors (transverse wind, transverse wire,
 * vertical and longitudinal) as settable values. Nothing here computes or checks them, so a new
 * instance holds the grade enum's zero value and all factors at 0.
 */
namespace PoleCalc
{
    public class EnvironmentOLFs
    {
        private ConstructionGrades cConstructionGrade;
        private double cTranverseWindOLF;
        private double cTranverseWireOLF;
        /// <summary>
        /// Stays 0 until set, so a load multiplied by an unset factor becomes 0.
        /// </summary>
        private double cVerticalOLF;
        private double cLongitudinalOLF;

        public ConstructionGrades ConstructionGrade
        {
            get { return cConstructionGrade; }
            set { cConstructionGrade = value; }
        }

        public double TranverseWindOLF
        {
            get { return cTranverseWindOLF; }
            set { cTranverseWindOLF = value; }
        }

        public double TranverseWireOLF
        {
            get { return cTranverseWireOLF; }
            set { cTranverseWireOLF = value; }
        }

        public double VerticalOLF
        {
            get { return cVerticalOLF; }
            set { cVerticalOLF = value; }
        }

        public double LongitudinalOLF
        {
            get { return cLongitudinalOLF; }
            set { cLongitudinalOLF = value; }
        }
    }
}
