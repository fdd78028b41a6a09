using System;
using LanlaNex;

// All reduction classes store depths as seen in the original Force program.  This is depth from the
// outside of the pole to the deepest (i.e. greatest decay) part of the slot.  Any of the Corvus code that
// talks to or displays strength or decay info must convert to reduction depth as defined by the NESC
//	
// Reduction depth goes from the outside of the pole edge (d1) to the inside of the pole edge (pole
// radius - d2) as shown below.
//
//    d1 --> ||------ decay
//           ||
//	         __||     __
//	        /  ||    /  \
//	       |   ||   |    |
//	       |   ||   |    |
//	       \   ||   \   /
//	        \__||    \_/
//	           ||
//    d2 --> ||------
//           ||
//
namespace PoleCalc
{
    #region SlotReduction

    /// <summary>
    /// Marked Serializable so DataHelper.DeepCopy can clone it through BinaryFormatter. Every field
    /// must stay serializable.
    /// </summary>
    [Serializable]
    public class SlotReduction
    {
        private double cSlotLocation;
        public double cSlotWidth;
        public double cSlotDepth;

        /// <summary>
        /// Rounded to 6 decimals on both read and write, so two angles that differ only in later
        /// digits compare as equal.
        /// </summary>
        public double SlotLocation
        {
            get { return Math.Round(this.cSlotLocation, 6); }
            set { this.cSlotLocation = Math.Round(value, 6); }
        } // This is a property that handles rounding in one place which should fix the rounding problems

        public SlotReduction(double pSlotLocation, double pSlotWidth, double pSlotDepth)
        {
            // Going through the property stores a value that is already rounded. Equals then
            // compares that rounded field.
            SlotLocation = pSlotLocation; // Intentionally using the property here to avoid rounding problems
            cSlotWidth = pSlotWidth;
            cSlotDepth = pSlotDepth;
        }

        /// <summary>
        /// Compares doubles exactly. Width and depth are not rounded, so values that differ only in
        /// the last bits count as different.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType()) return false;

            SlotReduction rhs = (SlotReduction)obj;

            return (this.cSlotDepth == rhs.cSlotDepth) &&
                   (this.cSlotLocation == rhs.cSlotLocation) &&
                   (this.cSlotWidth == rhs.cSlotWidth);
        }

        /// <summary>
        /// XOR over the same fields that Equals uses keeps equal objects on equal hashes. Swapping
        /// width and depth gives the same hash, which only causes a collision.
        /// </summary>
        public override int GetHashCode()
        {
            return this.cSlotLocation.GetHashCode() ^ this.cSlotWidth.GetHashCode() ^ this.cSlotDepth.GetHashCode();
        }

        /// <summary>
        /// Exchange writes the field directly by ref, skipping the rounding in SlotLocation's
        /// setter. The key strings must stay unchanged for stored data to load.
        /// </summary>
        public void Serialize(OBRAVOSerializer pSerializer)
        {
            pSerializer.Exchange("SlotLocation", ref this.cSlotLocation);
            pSerializer.Exchange("SlotWidth", ref this.cSlotWidth);
            pSerializer.Exchange("SlotDepth", ref this.cSlotDepth);
        }
    }
    #endregion //SlotReduction

    #region PieReduction

    /// <summary>
    /// Follows the same pattern as SlotReduction: rounded location, exact comparison and
    /// field-level serialization.
    /// </summary>
    [Serializable]
    public class PieReduction
    {
        private double cPieLocation;
        public double cPieWidth;
        public double cPieDepth;

        public double PieLocation
        {
            get { return Math.Round(this.cPieLocation, 6); }
            set { this.cPieLocation = Math.Round(value, 6); }
        } // This is a property that handles rounding in one place which should fix the rounding problems

        public PieReduction(double pPieLocation, double pPieWidth, double pPieDepth)
        {
            PieLocation = pPieLocation; // Intentionally using the property here to avoid rounding problems
            cPieWidth = pPieWidth;
            cPieDepth = pPieDepth;
        }

        /// <summary>
        /// Exact double equality. Width and depth are not rounded.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType()) return false;

            PieReduction rhs = (PieReduction)obj;

            return (this.cPieDepth == rhs.cPieDepth) &&
                   (this.cPieLocation == rhs.cPieLocation) &&
                   (this.cPieWidth == rhs.cPieWidth);
        }

        public override int GetHashCode()
        {
            return this.cPieLocation.GetHashCode() ^ this.cPieWidth.GetHashCode() ^ this.cPieDepth.GetHashCode();
        }

        /// <summary>
        /// Writes the location field directly, bypassing the rounding setter. The keys must not
        /// change.
        /// </summary>
        public void Serialize(OBRAVOSerializer pSerializer)
        {
            pSerializer.Exchange("PieLocation", ref this.cPieLocation);
            pSerializer.Exchange("PieWidth", ref this.cPieWidth);
            pSerializer.Exchange("PieDepth", ref this.cPieDepth);
        }
    }
    #endregion //PieReduction

    #region ArcReduction

    /// <summary>
    /// Follows the same pattern as SlotReduction, with an arc length in place of a width.
    /// </summary>
    [Serializable]
    public class ArcReduction
    {
        private double cArcLocation;
        public double cArcLength;
        public double cArcDepth;

        public double ArcLocation
        {
            get { return Math.Round(this.cArcLocation, 6); }
            set { this.cArcLocation = Math.Round(value, 6); }
        } // This is a property that handles rounding in one place which should fix the rounding problems

        public ArcReduction(double pArcLocation, double pArcLength, double pArcDepth)
        {
            ArcLocation = pArcLocation; // Intentionally using the property here to avoid rounding problems
            cArcLength = pArcLength;
            cArcDepth = pArcDepth;
        }

        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType()) return false;

            ArcReduction rhs = (ArcReduction)obj;

            return (this.cArcDepth == rhs.cArcDepth) &&
                   (this.cArcLocation == rhs.cArcLocation) &&
                   (this.cArcLength == rhs.cArcLength);
        }

        public override int GetHashCode()
        {
            return this.cArcLocation.GetHashCode() ^ this.cArcLength.GetHashCode() ^ this.cArcDepth.GetHashCode();
        }

        /// <summary>
        /// The location is exchanged through the field, not the property. The keys must not change.
        /// </summary>
        public void Serialize(OBRAVOSerializer pSerializer)
        {
            pSerializer.Exchange("ArcLocation", ref this.cArcLocation);
            pSerializer.Exchange("ArcLength", ref this.cArcLength);
            pSerializer.Exchange("ArcDepth", ref this.cArcDepth);
        }
    }
    #endregion //ArcReduction

    #region PocketReduction

    /// <summary>
    /// Follows the same pattern as SlotReduction, describing a hollow with a shell thickness and a
    /// total depth.
    /// </summary>
    [Serializable]
    public class PocketReduction
    {
        private double cPocketLocation;
        public double cPocketShellThickness;
        public double cPocketTotalDepth;

        public double PocketLocation
        {
            get { return Math.Round(this.cPocketLocation, 6); }
            set { this.cPocketLocation = Math.Round(value, 6); }
        } // This is a property that handles rounding in one place which should fix the rounding problems

        public PocketReduction(double pPocketLocation, double pPocketShellThickness, double pPocketTotalDepth)
        {
            PocketLocation = pPocketLocation; // Intentionally using the property here to avoid rounding problems
            cPocketShellThickness = pPocketShellThickness;
            cPocketTotalDepth = pPocketTotalDepth;
        }

        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType()) return false;

            PocketReduction rhs = (PocketReduction)obj;

            return (this.cPocketTotalDepth == rhs.cPocketTotalDepth) &&
                   (this.cPocketLocation == rhs.cPocketLocation) &&
                   (this.cPocketShellThickness == rhs.cPocketShellThickness);
        }

        public override int GetHashCode()
        {
            return this.cPocketLocation.GetHashCode() ^ this.cPocketShellThickness.GetHashCode() ^ this.cPocketTotalDepth.GetHashCode();
        }

        /// <summary>
        /// The location is exchanged through the field, not the property. The keys must not change.
        /// </summary>
        public void Serialize(OBRAVOSerializer pSerializer)
        {
            pSerializer.Exchange("PocketLocation", ref this.cPocketLocation);
            pSerializer.Exchange("PocketShellThickness", ref this.cPocketShellThickness);
            pSerializer.Exchange("PocketTotalDepth", ref this.cPocketTotalDepth);
        }
    }
    #endregion //PocketReduction
}
