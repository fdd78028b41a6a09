/*
 * Defines two span load items: SingleSpanLoad with one length and a direction, and FullSpanLoad
 * with two lengths. Both carry height, quantity, zone type, size and diameter as plain properties.
 * The two differ in surface setup: FullSpanLoad is fixed as Round, while SingleSpanLoad sets
 * nothing.
 */
namespace PoleCalc
{
    /// <summary>
    /// No constructor is declared, so the base sets the surface type to Unset. Reading ShapeFactor
    /// throws until code in this assembly assigns the internal cSurfaceType.
    /// </summary>
    public class SingleSpanLoad : LoadItem
    {
        private double cSingleSpanHeight;
        private int cSingleSpanQuantity;
        /// <summary>
        /// Typed as PoleZones, the same enum DropLoad uses for its zone.
        /// </summary>
        private PoleZones cSingleSpanType;
        private ItemSizes cSingleSpanSize;
        private double cDiameter;
        /// <summary>
        /// Only the single span stores a direction; FullSpanLoad has none.
        /// </summary>
        private SpanDirections cSingleSpanDirection;
        private double cSingleSpanLength;

        public double SingleSpanHeight
        {
            get { return cSingleSpanHeight; }
            set { cSingleSpanHeight = value; }
        }

        public int SingleSpanQuantity
        {
            get { return cSingleSpanQuantity; }
            set { cSingleSpanQuantity = value; }
        }

        public PoleZones SingleSpanType
        {
            get { return cSingleSpanType; }
            set { cSingleSpanType = value; }
        }

        public ItemSizes SingleSpanSize
        {
            get { return cSingleSpanSize; }
            set { cSingleSpanSize = value; }
        }

        public double Diameter
        {
            get { return cDiameter; }
            set { cDiameter = value; }
        }

        public SpanDirections SingleSpanDirection
        {
            get { return cSingleSpanDirection; }
            set { cSingleSpanDirection = value; }
        }

        public double SingleSpanLength
        {
            get { return cSingleSpanLength; }
            set { cSingleSpanLength = value; }
        }
    }

    /// <summary>
    /// Passing Round to the base gives this span a shape factor of 1.
    /// </summary>
    public class FullSpanLoad : LoadItem
    {
        private double cFullSpanHeight;
        private int cFullSpanQuantity;
        private PoleZones cFullSpanType;
        private ItemSizes cFullSpanSize;
        private double cDiameter;
        /// <summary>
        /// The two lengths are stored independently, and nothing here checks or combines them.
        /// </summary>
        private double cFullSpanLength_1;
        private double cFullSpanLength_2;

        public FullSpanLoad() : base(SurfaceTypes.Round) { }

        public double FullSpanHeight
        {
            get { return cFullSpanHeight; }
            set { cFullSpanHeight = value; }
        }

        public int FullSpanQuantity
        {
            get { return cFullSpanQuantity; }
            set { cFullSpanQuantity = value; }
        }

        public PoleZones FullSpanType
        {
            get { return cFullSpanType; }
            set { cFullSpanType = value; }
        }

        public ItemSizes FullSpanSize
        {
            get { return cFullSpanSize; }
            set { cFullSpanSize = value; }
        }

        public double Diameter
        {
            get { return cDiameter; }
            set { cDiameter = value; }
        }

        public double FullSpanLength_1
        {
            get { return cFullSpanLength_1; }
            set { cFullSpanLength_1 = value; }
        }

        public double FullSpanLength_2
        {
            get { return cFullSpanLength_2; }
            set { cFullSpanLength_2 = value; }
        }
    }
}
