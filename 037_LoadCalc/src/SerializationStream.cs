/*
 * Defines a small block-and-attribute writer and reader abstraction, with implementations over
 * XML, Base64-wrapped XML and a plain string list. A block maps to an XML element and an attribute
 * to an XML attribute. The Base64 writer builds XML in memory and returns it as UTF-8 bytes in
 * Base64, and the Base64 reader reverses that. Readers are forward-only: callers call Read until
 * State is BlockStart with the wanted BlockName, then pull attributes with GetAttr or the numeric
 * helpers built on it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace LoadCalc
{
    public abstract class SerializationWriter
    {
        public abstract void StartBlock(String pKey);
        public abstract void SetAttr(String pAttrName, String pValue);
        public abstract void EndBlock();
    }

    public abstract class SerializationReader
    {
        /// <summary>
        /// BlockStart means the reader sits on an opening element. Every other node kind, including
        /// end elements and whitespace, is Other.
        /// </summary>
        public enum ReaderState { Other, BlockStart }

        public abstract ReaderState State
        {
            get;
        }

        public abstract String BlockName
        {
            get;
        }

        public abstract void Read();

        public abstract String GetAttr(String pAttrName);

        public Int32 GetAttrInt(String pAttrName)
        {
            // Math.Round rounds halves to even, so "2.5" gives 2 and "3.5" gives 4.
            return (Int32)Math.Round(GetAttrDouble(pAttrName));
        }

        public double GetAttrDouble(String pAttrName)
        {
            // Null and unparsable text both yield 0.0. The XML reader returns empty text for an
            // absent attribute, so a missing attribute also reads as zero.
            String lString = GetAttr(pAttrName);
            double lVal;
            if (lString == null)
            {
                return 0.0;
            }
            else 
            {
                // Parses with the invariant culture that the writers use.
                if (Double.TryParse(lString, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out lVal))
                {
                    return lVal;
                }
                else
                {
                    return 0.0;
                }
            }
        }
    }






    #region String IO
    /// <summary>
    /// Records each attribute as a text line in the caller's list. StartBlock and EndBlock throw,
    /// so only attribute calls can be used with it.
    /// </summary>
    public class SerializationWriterStringList : SerializationWriter
    {
        private List<string> cWriter;


        public SerializationWriterStringList(List<string> pWriter)
        {
            cWriter = pWriter;
        }


        public override void StartBlock(string pKey)
        {
            throw new NotImplementedException("Not supported in string list writer");
        }

        public override void SetAttr(string pAttrName, string pValue)
        {
            // For example, SetAttr("Count", "3") adds "Count :  3", with two spaces after the
            // colon.
            cWriter.Add(pAttrName + " :  " + pValue );
        }

        public override void EndBlock()
        {
            throw new NotImplementedException("Not supported in string list writer");
        }
    }
    #endregion



    #region Base64

    /// <summary>
    /// Builds indented XML in a StringBuilder through an XmlWriter and exposes it as Base64 text.
    /// Block and attribute calls go straight to the wrapped XML writer.
    /// </summary>
    public class SerializationWriterBase64String : SerializationWriter
    {
        private SerializationWriterXml cWriter;
        
        private XmlWriter cXmlWriter;
        private StringBuilder cStringBuilder = new StringBuilder();

        #region Constructors
        public SerializationWriterBase64String()
        {
            XmlWriterSettings lSettings = new XmlWriterSettings();
            lSettings.Indent = true;
            lSettings.Encoding = Encoding.UTF8;
            cXmlWriter = XmlWriter.Create(cStringBuilder, lSettings);
            cWriter = new SerializationWriterXml( cXmlWriter );
        }
        #endregion


        public override void StartBlock(string pKey)
        {
            this.cWriter.StartBlock(pKey);
        }

        public override void SetAttr(string pAttrName, string pValue)
        {
            this.cWriter.SetAttr(pAttrName, pValue);
        }

        public override void EndBlock()
        {
            this.cWriter.EndBlock();
        }


        #region Get Base64 String
        public string GetBase64String()
        {            
            // XmlWriter buffers its output, so it must be flushed before the builder is read or
            // trailing content would be missing. Open blocks are not closed here, so callers end
            // every block first.
            cXmlWriter.Flush();

            // The XML text is encoded as UTF-8 before Base64, matching the UTF-8 decode in
            // SerializationReaderBase64String.
            byte[] lBytes = Encoding.UTF8.GetBytes(cStringBuilder.ToString());
            return Convert.ToBase64String(lBytes);
        }
        #endregion
    }






    public class SerializationReaderBase64String : SerializationReader
    {
        private SerializationReaderXml cReader;

        
        #region Constructors
        /// <summary>
        /// Reverses GetBase64String: Base64 to bytes, UTF-8 to text, then an XmlReader over that
        /// text. Input that is not valid Base64 makes Convert.FromBase64String throw a
        /// FormatException.
        /// </summary>
        public SerializationReaderBase64String(string pInput)
        {
            byte[] lBytes = Convert.FromBase64String(pInput);
            string lString = Encoding.UTF8.GetString(lBytes, 0, lBytes.Length);
            StringReader lStringReader = new StringReader(lString);
            XmlReader lXmlReader = XmlReader.Create(lStringReader);
            cReader = new SerializationReaderXml(lXmlReader);
        }
        #endregion

        public override ReaderState State
        {
        	get { return cReader.State; }
        }

        public override string BlockName
        {
        	get { return cReader.BlockName; }
        }

        public override void Read()
        {
            cReader.Read();
        }

        public override string GetAttr(string pAttrName)
        {
            return cReader.GetAttr(pAttrName);
        }
    }
    #endregion



    #region XML
    public class SerializationWriterXml : SerializationWriter
    {
        private XmlWriter cWriter;

        public SerializationWriterXml(XmlWriter pWriter)
        {
            cWriter = pWriter;
        }


        public override void StartBlock(string pKey)
        {
            cWriter.WriteStartElement(pKey);
        }

        public override void SetAttr(string pAttrName, string pValue)
        {
            // Null and empty values are not written at all. Since absent attributes read back as
            // empty text, both round-trip as empty.
            if (pValue == null)
            {
                return;
            }
            if (pValue == String.Empty)
            {
                return;
            }
            cWriter.WriteAttributeString(pAttrName, pValue);
        }

        public override void EndBlock()
        {
            cWriter.WriteEndElement();
        }
    }






    public class SerializationReaderXml : SerializationReader
    {
        private XmlReader cReader;


        public SerializationReaderXml(XmlReader pReader)
        {
            cReader = pReader;
        }


        public override ReaderState State
        {
            get 
            {
                // A new XmlReader reports NodeType None until its first Read, so scans that test
                // State start by advancing.
                if ((this.cReader.NodeType == XmlNodeType.Element))
                {
                    return ReaderState.BlockStart;
                }
                else
                {
                    return ReaderState.Other;
                }
            }
        }

        public override string BlockName
        {
            get { return this.cReader.Name; }
        }

        public override void Read()
        {
            // XmlReader.Read returns false at end of input. Throwing here stops the forward scans
            // in the Restore methods from spinning when their block is absent.
            if (!cReader.Read())
            {
                throw new EndOfStreamException("Premature end of XML");
            }
        }

        public override string GetAttr(string pAttrName)
        {
            // Reads from the current node, so the reader must be positioned on the block's start
            // element.
            string lVal = cReader.GetAttribute(pAttrName);
            if (lVal == null)
            {
                return String.Empty;
            }
            else
            {
                return lVal;
            }
        }
    }
    #endregion
}
