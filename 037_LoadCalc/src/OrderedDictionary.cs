/*
 * A minimal insertion-ordered map built from two parallel lists, with linear lookups by key.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace LoadCalc
{
    public class OrderedDictionary<TKey , TValue>
    {
        private List<TKey> cKeys = new List<TKey>();
        private List<TValue> cValues = new List<TValue>();


        #region Public Methods

        /// <summary>
        /// There is no duplicate check: a repeated key is appended, and lookups by IndexOf return
        /// the first entry with that key.
        /// </summary>
        public void Add( TKey pKey , TValue pValue )
        {
            this.cKeys.Add( pKey );
            this.cValues.Add( pValue );
        }

        public bool TryGetValue( TKey pKey , out TValue pValue )
        {
            pValue = default( TValue );
            int aIndex = this.cKeys.IndexOf( pKey );
            if( aIndex > -1 ) pValue = this.cValues[aIndex];
            // Success is reported by whether the value found is non-null, so a stored null reads
            // as not found.
            return pValue != null;
        }

        public IEnumerator<KeyValuePair<TKey , TValue>> GetEnumerator()
        {
            for( int i = 0 ; i < this.cKeys.Count ; i++ )
            {
                yield return new KeyValuePair<TKey , TValue>( this.cKeys[i] , this.cValues[i] );
            }
        }

        public int Count { get{return this.cKeys.Count();} }
        
        public bool ContainsKey( TKey pKey )
        {
            return this.cKeys.Contains( pKey );
        }

        public void Clear()
        {
            this.cKeys.Clear();
            this.cValues.Clear();
        }
        #endregion

        /// <summary>
        /// Returns the default for TValue when the key is absent.
        /// </summary>
        public TValue GetAt( TKey pKey )
        {
            TValue aValue = default(TValue);
            int aIndex = this.cKeys.IndexOf( pKey );
            if( aIndex > -1 ) aValue = this.cValues[aIndex];
            return aValue;
        }
    }
}
