/*
 * Describes a drop as a round load item: height, quantity, zone, total diameter, tension and net
 * orientation, all stored through plain get/set properties with no checks or derived values.
 */
namespace PoleCalc
{
    public class DropLoad : LoadItem
    {
        private double cDropHeight;
        private int cDropQuantity;
        private PoleZones cPoleZone; // This overlaps with the property in PoleZone, but we need a PoleZone so might as well reuse existing values
        private double cDropTotalDiameter;
        private double cDropTension;
        private int cDropNetOrientation;

        /// <summary>
        /// Passing Round fixes the surface type, so the inherited ShapeFactor for a drop is always
        /// 1.
        /// </summary>
        public DropLoad() : base(SurfaceTypes.Round) { }

        public double DropHeight
        {
            get { return cDropHeight; }
            set { cDropHeight = value; }
        }

        public int DropQuantity
        {
            get { return cDropQuantity; }
            set { cDropQuantity = value; }
        }

        public PoleZones PoleZone
        {
            get { return cPoleZone; }
            set { cPoleZone = value; }
        }

        public double DropTotalDiameter
        {
            get { return cDropTotalDiameter; }
            set { cDropTotalDiameter = value; }
        }

        public double DropTension
        {
            get { return cDropTension; }
            set { cDropTension = value; }
        }

        public int DropNetOrientation
        {
            get { return cDropNetOrientation; }
            set { cDropNetOrientation = value; }
        }
    }
}
