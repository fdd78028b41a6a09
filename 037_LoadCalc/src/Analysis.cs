/*
 * Holds the collected data for one pole analysis: pole identity, location, groundline and height
 * figures, keyed bays, and lists of spans, equipment and guys, each of which is a Serializer that
 * saves itself into a named block. SetLOL rotates every bearing held anywhere in that graph by one
 * offset. GetGuysAdequacy classifies the guying from GuyStatus and the utilization figure. The
 * inherited Save writes the scalar properties as attributes, then SaveChildren writes four counted
 * blocks in a fixed order that RestoreChildren reads back in the same order. WoodPoleKeyHelper
 * builds and parses a four-part comma-separated pole key.
 */
using System;
using System.Collections.Generic;

namespace LoadCalc
{
    public class Analysis: Serializer
    {
        #region Data Members

        /// <summary>
        /// Bays are keyed by each pair's BayKey. On restore the key comes from the saved pair, so
        /// two saved bays with the same BayKey make Dictionary.Add throw.
        /// </summary>
        public Dictionary<string,DistanceBearingPair> Bays = new Dictionary<string , DistanceBearingPair>();
        public List<CollectedSpan> Spans = new List<CollectedSpan>();
        public List<CollectedEquipment> Equipment = new List<CollectedEquipment>();
        public List<CollectedGuy> Guys = new List<CollectedGuy>();

        public string ProjectID { get; set; }
        public Guid PoniID { get; set; }
        public Guid SchemaID { get; set; }
        public string EnvironmentKey { get; set; }
        public string PoleKey { get; set; }
        public string Aux { get; set; }
        public string PoleID { get; set; }

        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Elevation { get; set; }

        public double GroundlineCircumferenceIn { get; set; }
        public double LengthAboveGroundlineIn { get; set; }
        /// <summary>
        /// Length is stored in inches, so 40 ft is kept as 480 in.
        /// </summary>
        public void SetLengthAboveGroundlineFt( double pFeet ) { this.LengthAboveGroundlineIn = pFeet * 12.0; }
        /// <summary>
        /// Rounds to three decimals on the way out, so 481 in reads back as 40.083 ft.
        /// </summary>
        public double GetLengthAboveGroundlineFt() { return Math.Round( this.LengthAboveGroundlineIn / 12.0, 3 ); }
        public double GroundlineCapacityUtilization { get; set; }
        public double WorstWindAngleDegrees { get; set; }

        public string GuyStatus { get; set; }
        /// <summary>
        /// GuyStatus must be set before calling, because the constructor leaves it null and ToUpper
        /// on null throws. A status containing NOT in any letter case wins over the utilization
        /// check.
        /// </summary>
        public GUY_ADEQUACY GetGuysAdequacy()
        {
            if( this.GuyStatus.ToUpper().Contains( "NOT" ) ) return GUY_ADEQUACY.NOT_APPLICABLE;
            // Utilization is a ratio, so exactly 1.0 already counts as inadequate and 0.99 as
            // adequate.
            if( this.GroundlineCapacityUtilization >= 1 ) return GUY_ADEQUACY.GUYS_INADEQUATE;
            return GUY_ADEQUACY.GUYS_ADEQUATE;
        }

        public enum GUY_ADEQUACY
        {
            NOT_APPLICABLE,
            GUYS_ADEQUATE,
            GUYS_INADEQUATE
        }

        #endregion

        #region Constructors

        /// <summary>
        /// The collections and the groundline figures keep their initializer or default values;
        /// GuyStatus is not set here.
        /// </summary>
        public Analysis()
        {
            this.ProjectID = string.Empty;
            this.PoniID = Guid.Empty;
            this.SchemaID = Guid.Empty;
            this.EnvironmentKey = string.Empty;
            this.PoleKey = string.Empty;
            this.Aux = string.Empty;
            this.PoleID = string.Empty;
            this.Latitude = 0;
            this.Longitude = 0;
            this.Elevation = 0;
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Rotates every bearing in the analysis by pLOL degrees by delegating to each item's own
        /// SetLOL, so all bearings end up wrapped into 0 to 360 and rounded to 0.1 degree. Spans
        /// carry several pairs each and guys carry one.
        /// </summary>
        public void SetLOL( double pLOL )
        {
            foreach( KeyValuePair<string,DistanceBearingPair> pair in this.Bays ) pair.Value.SetLOL( pLOL );
            foreach( CollectedSpan aSpan in this.Spans ) foreach( DistanceBearingPair pair in aSpan.DistancesAndBearings ) pair.SetLOL( pLOL );
            foreach( CollectedEquipment aEquipment in this.Equipment ) aEquipment.SetLOL( pLOL );
            foreach( CollectedGuy aGuy in this.Guys ) aGuy.DistanceAndBearing.SetLOL( pLOL );
        }

        public double MaxBayLength()
        {
            // With no bays the fallback is 100 ft.
            if( this.Bays.Count == 0 ) return 100;
            // Starting at 1.0 makes that the floor: bays of 0.4 and 0.7 ft give 1.0, while bays of
            // 120 and 95 ft give 120.
            double aMax = 1.0;
            foreach( KeyValuePair<string,DistanceBearingPair> aPair in this.Bays ) if( aPair.Value.DistanceFt > aMax ) aMax = aPair.Value.DistanceFt;
            return aMax;
        }

        /// <summary>
        /// Runs inside the block opened by the inherited Save, after the scalar attributes. Each
        /// collection goes in its own block with a Count attribute, which RestoreChildren uses to
        /// know how many child blocks to read. The block order here must match the order
        /// RestoreChildren reads them.
        /// </summary>
        public override void SaveChildren( SerializationWriter pWriter )
        {
            pWriter.StartBlock( "Bays" );
            pWriter.SetAttr( "Count" , this.Bays.Count.ToString() );
            foreach( KeyValuePair<String,DistanceBearingPair> aPair in this.Bays ) aPair.Value.Save( pWriter );
            pWriter.EndBlock();

            pWriter.StartBlock( "Spans" );
            pWriter.SetAttr( "Count" , this.Spans.Count.ToString() );
            foreach( CollectedSpan aSpan in this.Spans ) aSpan.Save( pWriter );
            pWriter.EndBlock();

            pWriter.StartBlock( "Equipment" );
            pWriter.SetAttr( "Count" , this.Equipment.Count.ToString() );
            foreach( CollectedEquipment aEquipment in this.Equipment ) aEquipment.Save( pWriter );
            pWriter.EndBlock();

            pWriter.StartBlock( "Guys" );
            pWriter.SetAttr( "Count" , this.Guys.Count.ToString() );
            foreach( CollectedGuy aGuy in this.Guys ) aGuy.Save( pWriter );
            pWriter.EndBlock();
        }

        /// <summary>
        /// Each section scans forward to the next block start with the expected name, reads the
        /// count, clears the collection and restores that many children. Bays is read first because
        /// every saved span also contains a nested Bays block, so the top-level one must be
        /// consumed before any span is reached.
        /// </summary>
        public override void RestoreChildren( SerializationReader pReader )
        {
            while( pReader.State != SerializationReader.ReaderState.BlockStart || pReader.BlockName != "Bays" ) pReader.Read();
            int aCount = pReader.GetAttrInt( "Count" );
            this.Bays.Clear();
            for( int i = 0 ; i < aCount ; i++ )
            {
                // The placeholder pair is overwritten by Restore, including its BayKey, which then
                // becomes the dictionary key.
                DistanceBearingPair aRunLength = new DistanceBearingPair( 0 , 0 );
                aRunLength.Restore( pReader );
                this.Bays.Add( aRunLength.BayKey , aRunLength );
            }

            while( pReader.State != SerializationReader.ReaderState.BlockStart || pReader.BlockName != "Spans" ) pReader.Read();
            aCount = pReader.GetAttrInt( "Count" );
            this.Spans.Clear();
            for( int i = 0 ; i < aCount ; i++ )
            {
                CollectedSpan aSpan = new CollectedSpan( );
                aSpan.Restore( pReader );
                this.Spans.Add( aSpan );
            }

            while( pReader.State != SerializationReader.ReaderState.BlockStart || pReader.BlockName != "Equipment" ) pReader.Read();
            aCount = pReader.GetAttrInt( "Count" );
            this.Equipment.Clear();
            for( int i = 0 ; i < aCount ; i++ )
            {
                CollectedEquipment aEquipment = new CollectedEquipment( );
                aEquipment.Restore( pReader );
                this.Equipment.Add( aEquipment );
            }

            while( pReader.State != SerializationReader.ReaderState.BlockStart || pReader.BlockName != "Guys" ) pReader.Read();
            aCount = pReader.GetAttrInt( "Count" );
            this.Guys.Clear();
            for( int i = 0 ; i < aCount ; i++ )
            {
                CollectedGuy aGuy = new CollectedGuy();
                aGuy.Restore( pReader );
                this.Guys.Add( aGuy );
            }
        }
        #endregion

        /// <summary>
        /// Composes and splits a pole key of the form StandardsBody,Length,Class,Species, for
        /// example ANSI,40,3 followed by the species name.
        /// </summary>
        public class WoodPoleKeyHelper
        {
            public enum STANDARDS_BODY
            {
                ANSI,
                CSA,
            }

            public WoodPoleKeyHelper()
            {
                this.StandardsBody = STANDARDS_BODY.ANSI;
            }

            public STANDARDS_BODY StandardsBody { get; set; }
            public string Length { get; set; }
            public string Class { get; set; }
            public string Species { get; set; }

            /// <summary>
            /// Matching is exact and case-sensitive, so "ansi" throws ArgumentException instead of
            /// mapping to ANSI.
            /// </summary>
            public void ParseStandardsBody( string pStandard )
            {
                if( pStandard == "ANSI" )
                {
                    this.StandardsBody = WoodPoleKeyHelper.STANDARDS_BODY.ANSI;
                    return;
                }

                if( pStandard == "CSA" )
                {
                    this.StandardsBody = WoodPoleKeyHelper.STANDARDS_BODY.CSA;
                    return;
                }

                throw new ArgumentException( "Bad standards body " + pStandard );

            }

            public string GetWoodPoleKey()
            {
                // The enum is concatenated by name, so ANSI with length 40 and class 3 gives text
                // beginning "ANSI,40,3,". Length, Class and Species are free text, and a comma
                // inside any of them would stop the key from splitting back into four parts.
                return this.StandardsBody + "," + this.Length + "," + this.Class + "," + this.Species;
            }

            /// <summary>
            /// A key that does not split into exactly four parts either throws or, with
            /// pThrowOnError false, resets all four fields to fixed defaults. A four-part key with
            /// an unknown standards body still throws from ParseStandardsBody, whatever
            /// pThrowOnError is.
            /// </summary>
            public void ParseWoodPoleKey( string pKey , bool pThrowOnError = true )
            {
                string[] aParts = pKey.Split( ',' );
                if( aParts.Length != 4 )
                {
                    if( pThrowOnError ) throw new ArgumentException( "Key is incomplete" );
                    this.StandardsBody = STANDARDS_BODY.ANSI;
                    this.Length = "25";
                    this.Class = "5";
                    this.Species = "SOUTERN_PINE";
                    return;
                }

                this.ParseStandardsBody( aParts[0] );
                this.Length = aParts[1];
                this.Class = aParts[2];
                this.Species = aParts[3];
            }
        };
    }
}
