/*
 * Base class for objects saved as named blocks through SerializationWriter and read back through
 * SerializationReader. Save writes the concrete type's own declared properties as text attributes,
 * then calls SaveChildren for nested blocks, then closes the block. Restore scans to the matching
 * block, converts the attributes back by property type, steps past the block start and calls
 * RestoreChildren. Subclasses either add nested content through the Children hooks or override
 * Save and Restore outright.
 */
using System;
using System.Reflection;
using System.Globalization;

namespace LoadCalc
{
    public class Serializer
    {
        #region Public Methods
        public virtual string SerializationKey
        {
            get
            {
                // Defaults to the runtime class name, so a block written by one class is found on
                // restore only by a reader looking for that same class name.
                return GetType().Name;
            }
        }

        public virtual void Save( SerializationWriter pWriter )
        {
            pWriter.StartBlock( SerializationKey );
            // DeclaredProperties lists only properties declared on the concrete class, not
            // inherited ones, and leaves out fields. Collections and nested objects held in fields
            // must therefore be handled in SaveChildren.
            foreach( var aProp in GetType().GetTypeInfo().DeclaredProperties )
            {
                if( aProp.Name.Contains( "SeriaizationKey" ) ) continue;
                var aData = aProp.GetValue( this , null );
                if( aData == null ) continue;
                var aFormattable = aData as IFormattable;
                // IFormattable values such as doubles, ints, Guids and dates are written with
                // invariant culture so Restore can parse them on any machine; enums are
                // IFormattable too and are written by name.
                pWriter.SetAttr( aProp.Name , aFormattable != null ? aFormattable.ToString( null , CultureInfo.InvariantCulture ) : aData.ToString() );
            }

            this.SaveChildren( pWriter );
            pWriter.EndBlock();
        }

        public virtual void SaveChildren( SerializationWriter pWriter )
        {
                
        }

        public virtual void Restore( SerializationReader pReader )
        {
            while( pReader.State != SerializationReader.ReaderState.BlockStart || pReader.BlockName != SerializationKey ) pReader.Read();
            // Only string, double, int, bool, Guid and DateTime are converted; properties of any
            // other type, including enums, keep their current values.
            foreach( var aProp in GetType().GetTypeInfo().DeclaredProperties )
            {
                if( aProp.Name.Contains( "SeriaizationKey" ) ) continue;

                // A conversion or assignment failure for one property is swallowed, so a bad or
                // missing attribute leaves that property as it was and the rest still load.
                try
                {
                    string aKey = pReader.GetAttr( aProp.Name );
                    Type aType = aProp.PropertyType;
                    if( aType == typeof( string ) )
                    {
                        aProp.SetValue( this , aKey );
                        continue;
                    }

                    if( aType == typeof( double ) )
                    {
                        aProp.SetValue( this , Convert.ToDouble( aKey , CultureInfo.InvariantCulture ) );
                        continue;
                    }

                    if( aType == typeof( int ) )
                    {
                        aProp.SetValue( this , Convert.ToInt32( aKey , CultureInfo.InvariantCulture ) );
                        continue;
                    }

                    if( aType == typeof( bool ) )
                    {
                        aProp.SetValue( this , Convert.ToBoolean( aKey ) );
                        continue;
                    }

                    if( aType == typeof( Guid ))
                    {
                        aProp.SetValue( this , Guid.Parse( aKey ) );
                        continue;
                    }

                    if( aType == typeof( DateTime ) )
                    {
                        aProp.SetValue( this , DateTime.Parse( aKey , CultureInfo.InvariantCulture ) );
                        continue;
                    }
                }
                catch
                {}
            }

            // Moves the reader past this block's start before the children are read, so the
            // parent's own start is not matched again as a child block.
            pReader.Read();
            this.RestoreChildren( pReader );
        }

        public virtual void RestoreChildren( SerializationReader pReader )
        {

        }
        #endregion
    }
}
