/*
 * Stores a height on the pole in inches, measured either up from the groundline or down from the
 * tip. AbsHeight and SetAbsHeight convert between that stored measurement and height above
 * groundline using the analysis's LengthAboveGroundlineIn, so tip-down values only make sense once
 * the pole length is set. Save and Restore take an optional block name so that one parent can
 * store two heights, as CollectedGuy does for its strut.
 */
using System;

namespace LoadCalc
{
    public class HeightSpecification : Serializer
    {
        public enum MeasurementType
        {
            GROUNDLINE_UP,
            TIP_DOWN,
        };

        #region Constructors

        public HeightSpecification()
        {
            this.Type = MeasurementType.GROUNDLINE_UP;
            this.DistanceInFeet = 0;
        }

        #endregion

        #region Public Methods
        public MeasurementType Type {get;set;}
        public double DistanceInInches {get;set;}
        /// <summary>
        /// The feet and metre properties are views onto DistanceInInches, so setting 2 m stores
        /// 78.7402 in.
        /// </summary>
        public double DistanceInFeet
        {
            get { return this.DistanceInInches/12; }
            set { this.DistanceInInches = value * 12; }
        }
        public double DistanceInMeters
        {
            get { return this.DistanceInInches/39.3701; }
            set { this.DistanceInInches = value * 39.3701; }
        }

        public override void Save( SerializationWriter pWriter )
        {
            this.Save( pWriter , SerializationKey );
        }

        public void Save( SerializationWriter pWriter , string pSeriaizationKey )
        {
            pWriter.StartBlock( pSeriaizationKey );
            pWriter.SetAttr( "Dist" , this.DistanceInInches.ToString( System.Globalization.CultureInfo.InvariantCulture ) );
            pWriter.SetAttr( "Type" , this.Type.ToString() );
            pWriter.EndBlock();
        }

        public override void Restore( SerializationReader pReader )
        {
            this.Restore( pReader , SerializationKey );
        }

        public void Restore( SerializationReader pReader , string pSeriaizationKey )
        {
            while( pReader.State != SerializationReader.ReaderState.BlockStart || pReader.BlockName != pSeriaizationKey ) pReader.Read();
            this.DistanceInInches = pReader.GetAttrDouble( "Dist" );
            this.Type = (MeasurementType) Enum.Parse( typeof(MeasurementType) , pReader.GetAttr( "Type" ) );
        }

        public double AbsHeightInches( Analysis pAnalysis )
        {
            if( this.Type == MeasurementType.GROUNDLINE_UP ) return this.DistanceInInches;
            // Tip-down distances are subtracted from the pole's length above ground: with 480 in
            // above ground, 24 in from the tip is 456 in up.
            return pAnalysis.LengthAboveGroundlineIn - this.DistanceInInches;
        }

        public double AbsHeightFeet( Analysis pAnalysis )
        {
            return this.AbsHeightInches( pAnalysis ) / 12.0;
        }

        public void SetAbsHeightInches( Analysis pAnalysis , double pHeightInIn )
        {
            this.SetAbsHeightFeet( pAnalysis , pHeightInIn / 12.0 );
        }

        /// <summary>
        /// Keeps the current measurement type and converts the absolute height into it. For
        /// TIP_DOWN with 480 in above ground, 38 ft (456 in) is stored as 24 in.
        /// </summary>
        public void SetAbsHeightFeet( Analysis pAnalysis , double pHeightInFt )
        {
            if( this.Type == MeasurementType.GROUNDLINE_UP )
            {
                this.DistanceInInches = pHeightInFt * 12;
            }
            else
            {
                this.DistanceInInches = pAnalysis.LengthAboveGroundlineIn - pHeightInFt * 12;
            }
        }
        #endregion

    }
}
