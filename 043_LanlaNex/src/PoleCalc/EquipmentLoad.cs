/*
 * Describes equipment mounted on a pole as a load item with height, quantity, type, size,
 * orientations, area, offset and weight. The caller chooses the surface type, which decides the
 * inherited shape factor.
 */
namespace PoleCalc
{
    public class EquipmentLoad : LoadItem
    {
        private double cEquipmentHeight;
        private int cEquipmentQuantity;
        private EquipmentTypes cEquipmentType;
        private ItemSizes cEquipmentSize;
        private double[] cEquipmentOrientations;
        private double cEquipmentArea;
        private double cEquipmentOffset;
        private double cEquipmentWeight;

        /// <summary>
        /// The parameterless base constructor runs first and sets the surface type to Unset, and
        /// the assignment below replaces it. ShapeFactor then works only if pSurfaceType is Flat or
        /// Round, and throws otherwise.
        /// </summary>
        public EquipmentLoad(EquipmentTypes pEquipmentType, SurfaceTypes pSurfaceType)
        {
            cEquipmentType = pEquipmentType;
            cSurfaceType = pSurfaceType;
            // Starts as one orientation of 0. The setter stores the caller's array reference as
            // given, so later changes to that array show through here.
            cEquipmentOrientations = new double[1];
        }

        public double EquipmentHeight
        {
            get { return cEquipmentHeight; }
            set { cEquipmentHeight = value; }
        }

        public int EquipmentQuantity
        {
            get { return cEquipmentQuantity; }
            set { cEquipmentQuantity = value; }
        }

        public EquipmentTypes EquipmentType
        {
            get { return cEquipmentType; }
            set { cEquipmentType = value; }
        }

        public ItemSizes EquipmentSize
        {
            get { return cEquipmentSize; }
            set { cEquipmentSize = value; }
        }

        public double[] EquipmentOrientations
        {
            get { return cEquipmentOrientations; }
            set { cEquipmentOrientations = value; }
        }

        public double EquipmentArea
        {
            get { return cEquipmentArea; }
            set { cEquipmentArea = value; }
        }

        public double EquipmentOffset
        {
            get { return cEquipmentOffset; }
            set { cEquipmentOffset = value; }
        }

        public double EquipmentWeight
        {
            get { return cEquipmentWeight; }
            set { cEquipmentWeight = value; }
        }
    }
}
