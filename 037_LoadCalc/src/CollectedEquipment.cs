/*
 * Represents one collected equipment item on the pole: type and size keys that must resolve
 * against a LoadCase's available equipment templates, a count, a bearing, owner text and a
 * mounting height. It can be built empty for restore, from a template with its default height, or
 * as a copy of another item. The scalar properties are written by the inherited Serializer.Save,
 * and the height is nested inside the same block through SaveChildren and RestoreChildren.
 */
using System;

namespace LoadCalc
{
    public class CollectedEquipment: Serializer
    {
        #region Data Members

        public string EquipmentTypeKey { get; set; }
        public string EquipmentSizeKey { get; set; }
        public int Count { get; set; }

        /// <summary>
        /// Held as a field, not a property, so the reflection-based Save skips it and SaveChildren
        /// handles it instead.
        /// </summary>
        public HeightSpecification HeightSpecification = new HeightSpecification();
        public double BearingDeg { get; set; }
        public string Owner { get; set; }
        public string Aux { get; set; }

        #endregion

        #region Constructors

        public CollectedEquipment()
        {
            this.EquipmentTypeKey = string.Empty;
            this.EquipmentSizeKey = string.Empty;
            this.Count = 0;
            this.BearingDeg = 0;
            this.Owner = string.Empty;
            this.Aux = string.Empty;
        }

        /// <summary>
        /// The type key comes from the name of the template's parent collection and the size key
        /// from the template itself, which is the pair TestValid later looks up.
        /// </summary>
        public CollectedEquipment(LoadCase.EquipmentTemplate pTemplate)
        {
            this.EquipmentTypeKey = pTemplate.Parent.Name;
            this.EquipmentSizeKey = pTemplate.SizeKey;
            this.Count            = 1;
            this.BearingDeg = 0;

            this.HeightSpecification.DistanceInInches = pTemplate.DefaultHeight.DistanceInInches;
            this.HeightSpecification.Type             = pTemplate.DefaultHeight.Type;
            this.Owner                                = string.Empty;
            this.Aux                                  = string.Empty;
        }

        /// <summary>
        /// Height values are copied into this instance's own HeightSpecification, so editing the
        /// copy's height leaves the original unchanged.
        /// </summary>
        public CollectedEquipment(CollectedEquipment pOriginal)
        {
            this.EquipmentTypeKey = pOriginal.EquipmentTypeKey;
            this.EquipmentSizeKey = pOriginal.EquipmentSizeKey;
            this.Count            = pOriginal.Count;
            this.BearingDeg       = pOriginal.BearingDeg;

            this.HeightSpecification.DistanceInInches = pOriginal.HeightSpecification.DistanceInInches;
            this.HeightSpecification.Type             = pOriginal.HeightSpecification.Type;
            this.Owner                                = pOriginal.Owner;
            this.Aux                                  = pOriginal.Aux;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Throws a plain Exception at the first failed check: an unknown type key, a size key
        /// absent from that type's templates, or a count below 1.
        /// </summary>
        public void TestValid( LoadCase pLoadCase )
        {
            LoadCase.EquipmentTemplateCollection aTemplates;
            if( this.EquipmentTypeKey == null || ! pLoadCase.AvailableEquipment.TryGet( this.EquipmentTypeKey , out aTemplates ) ) throw new Exception( "EquipmentTypeKey invalid" );
            if( this.EquipmentSizeKey == null || ! aTemplates.ContainsKey( this.EquipmentSizeKey )) throw new Exception( "EquipmentSizeKey invalid" );
            if( this.Count < 1 ) throw new Exception( "Equipment count invalid" );
        }

        public void SetLOL( double pLOL )
        {
            // Rotates by pLOL and wraps into [0, 360): 350 + 15 = 365 becomes 5, and 10 - 25 = -15
            // becomes 345. Rounding again after the wrap keeps the stored value at one decimal.
            this.BearingDeg = Math.Round( this.BearingDeg + pLOL , 1 );
            while( this.BearingDeg < 0 ) this.BearingDeg += 360;
            while( this.BearingDeg >= 360 ) this.BearingDeg -= 360;
            this.BearingDeg = Math.Round( this.BearingDeg , 1 );
        }

        public override string ToString()
        {
            return this.EquipmentTypeKey + " - " + this.EquipmentSizeKey;
        }

        public override void SaveChildren( SerializationWriter pWriter )
        {
            this.HeightSpecification.Save( pWriter );
        }

        public override void RestoreChildren( SerializationReader pReader )
        {
            this.HeightSpecification.Restore( pReader );
        }

        /// <summary>
        /// Converts to radians and wraps into 0 to 2π, so -90° gives 3π/2, about 4.712.
        /// </summary>
        public double BearingRadians()
        {
            double aRadians = (Math.PI * this.BearingDeg) / 180.0;
            for( ; aRadians < 0; aRadians += 2 * Math.PI ) { }
            for( ; aRadians > 2 * Math.PI; aRadians -= 2 * Math.PI ) { }
            return aRadians;
        }
        #endregion

    }
}
