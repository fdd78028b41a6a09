/*
 * Describes one point of the model: its coordinates in inches, which translations and rotations it
 * fixes, free-hinge flags, a radius, and slots for a load and for solved displacement, equivalent
 * load and reaction. Beam holds references to two nodes and asks IsConstrained to decide which
 * end's forces count. Serialize writes and reads a NODE element, emitting each true flag as a
 * "Yes" attribute and reading any absent or different value as false.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Windows.Forms;

using OBRAVOFiniteElementSolver;

using System.Xml;

namespace PriteNex
{
    /// <summary>
    /// Structure for holding one solution calculated for one particular node.
    /// </summary>
    public class Node
    {
        /// <summary>
        /// Element name written by Serialize(XmlWriter).
        /// </summary>
        public const string XmlKey = "NODE";

        /// <summary>
        /// Ids are 1-based, and Beam's reader looks nodes up at id - 1.
        /// </summary>
        public int cNodeId = -1;

        public string cNodeName;
        public double cCoordinateX = double.NaN;
        public double cCoordinateY = double.NaN;
        public double cCoordinateZ = double.NaN;
        public object Tag; // user object
        public LoadCase.NodeLoad cNodeLoad;

        /// <summary>
        /// Written and read as the attribute R; it reads as 0 when absent.
        /// </summary>
        public double cNodeRadius;

        /// <summary>
        /// These stay null until results are assigned to them.
        /// </summary>
        public Displacement cDisplacement;
        public EquivalentLoad cEquivalentLoad;
        public Reaction cReaction;
        /// <summary>
        /// Created empty so beams can be added without a null check.
        /// </summary>
        public List<Beam> cBeams = new List<Beam>();

        /// <summary>
        /// Any true value among these six makes IsConstrained true.
        /// </summary>
        public bool cXconst, cYconst, cZconst, cXXconst, cYYconst, cZZconst; // constraints
        public bool cXXhinge, cYYhinge, cZZhinge;

        /// <summary>
        /// Zero-based position derived from the id; for example, id 5 gives 4.
        /// </summary>
        public int Index { get { return cNodeId - 1; } }

        /// <summary>
        /// Measures distance from here to pOther
        /// </summary>
        /// <param name="pOther"></param>
        /// <returns></returns>
        public double DistanceToNode(Node pOther)
        {
            // Same Euclidean distance as Beam.Length; (0,0,0) to (1,2,2) gives 3. pOther must not
            // be null.
            double aX = Math.Abs(this.cCoordinateX - pOther.cCoordinateX);
            double aY = Math.Abs(this.cCoordinateY - pOther.cCoordinateY);
            double aZ = Math.Abs(this.cCoordinateZ - pOther.cCoordinateZ);
            return Math.Sqrt(aX * aX + aY * aY + aZ * aZ);
        }
        /// <summary>
        /// Converts each coordinate from inches and prints it with at most two decimals. For
        /// example, X = 30, Y = 0, Z = 18 in FEET gives "X:2.5,Y:0,Z:1.5".
        /// </summary>
        public string PositionString(REPORT_UNITS pUnits)
        {
            StringBuilder aSb = new StringBuilder();
            aSb.Append("X:");
            aSb.Append(this.InchesToUnits(this.cCoordinateX, pUnits).ToString("0.##"));
            aSb.Append(",");
            aSb.Append("Y:");
            aSb.Append(this.InchesToUnits(this.cCoordinateY, pUnits).ToString("0.##"));
            aSb.Append(",");
            aSb.Append("Z:");
            aSb.Append(this.InchesToUnits(this.cCoordinateZ, pUnits).ToString("0.##"));
            return aSb.ToString();
        }
        /// <summary>
        /// Converts from stored inches; any unlisted unit falls through and returns the inches
        /// unchanged.
        /// </summary>
        private double InchesToUnits(double pInches, REPORT_UNITS pUnits)
        {
            switch (pUnits)
            {
                case REPORT_UNITS.INCHES:
                    return pInches;
                
                case REPORT_UNITS.FEET:
                    return pInches / 12.0;
                
                case REPORT_UNITS.CENTIMETERS:
                    return pInches * 2.54;
                
                case REPORT_UNITS.METERS:
                    return pInches * 0.0254;

                default:
                    return pInches;
            }
        }
        public bool IsConstrained
        {
            get
            {
                return this.cXconst || this.cYconst || this.cZconst ||
                    this.cXXconst || this.cYYconst || this.cZZconst;
            }
        }
        /// <summary>
        /// True when any of the three rotational hinge flags is set.
        /// </summary>
        public bool IsHinged
        {
            get
            {
                return cXXhinge || cYYhinge || cZZhinge;
            }
        }
        /// <summary>
        /// Writes coordinates and radius in the invariant culture, and writes a flag attribute only
        /// when that flag is true.
        /// </summary>
        public void Serialize(XmlWriter pWriter)
        {
            pWriter.WriteStartElement(XmlKey);
            pWriter.WriteAttributeString("Id", this.cNodeId.ToString());
            if (this.cNodeName != null)
            {
                pWriter.WriteAttributeString("Name", this.cNodeName);
            }
            pWriter.WriteAttributeString("X", this.cCoordinateX.ToString(CultureInfo.InvariantCulture));
            pWriter.WriteAttributeString("Y", this.cCoordinateY.ToString(CultureInfo.InvariantCulture));
            pWriter.WriteAttributeString("Z", this.cCoordinateZ.ToString(CultureInfo.InvariantCulture));

            pWriter.WriteAttributeString("R", this.cNodeRadius.ToString(CultureInfo.InvariantCulture));

            WriteOption(pWriter, "Xconstained", this.cXconst);
            WriteOption(pWriter, "Yconstained", this.cYconst);
            WriteOption(pWriter, "Zconstained", this.cZconst);
            WriteOption(pWriter, "XXconstained", this.cXXconst);
            WriteOption(pWriter, "YYconstained", this.cYYconst);
            WriteOption(pWriter, "ZZconstained", this.cZZconst);
            WriteOption(pWriter, "XXfreeHinge", this.cXXhinge);
            WriteOption(pWriter, "YYfreeHinge", this.cYYhinge);
            WriteOption(pWriter, "ZZfreeHinge", this.cZZhinge);

            pWriter.WriteEndElement();
        }
        /// <summary>
        /// A false value writes nothing, which ReadOption then reads back as false.
        /// </summary>
        private void WriteOption(XmlWriter pWriter, string pAttrName, bool pValue)
        {
            if (pValue == true)
            {
                pWriter.WriteAttributeString(pAttrName, "Yes");
            }
        }
        public void Serialize(XmlReader pReader)
        {
            cNodeId = Convert.ToInt32(pReader.GetAttribute("Id"));
            cNodeName = pReader.GetAttribute("Name");
            cCoordinateX = Convert.ToDouble(pReader.GetAttribute("X"), CultureInfo.InvariantCulture);
            cCoordinateY = Convert.ToDouble(pReader.GetAttribute("Y"), CultureInfo.InvariantCulture);
            cCoordinateZ = Convert.ToDouble(pReader.GetAttribute("Z"), CultureInfo.InvariantCulture);
            cNodeRadius = Convert.ToDouble(pReader.GetAttribute("R"), CultureInfo.InvariantCulture);

            this.cXconst = ReadOption(pReader, "Xconstained");
            this.cYconst = ReadOption(pReader, "Yconstained");
            this.cZconst = ReadOption(pReader, "Zconstained");
            this.cXXconst = ReadOption(pReader, "XXconstained");
            this.cYYconst = ReadOption(pReader, "YYconstained");
            this.cZZconst = ReadOption(pReader, "ZZconstained");
            this.cXXhinge = ReadOption(pReader, "XXfreeHinge");
            this.cYYhinge = ReadOption(pReader, "YYfreeHinge");
            this.cZZhinge = ReadOption(pReader, "ZZfreeHinge");
        }
        /// <summary>
        /// Case-sensitive: only exactly "Yes" counts, so "yes" or "true" read as false.
        /// </summary>
        private bool ReadOption(XmlReader pReader, string pAttrName)
        {
            string aValue = pReader.GetAttribute(pAttrName);
            if (aValue == null)
            {
                return false;
            }
            return aValue == "Yes";
        }

        /// <summary>
        /// Solution results for this load case and node
        /// </summary>
        public class Displacement
        {
            public double cDeltaX;
            public double cDeltaY;
            public double cDeltaZ;
            public double cXX;
            public double cYY;
            public double cZZ;
        }

        /// <summary>
        /// Solution results for this load case and node
        /// </summary>
        public class EquivalentLoad
        {
            public double cFx;
            public double cFy;
            public double cFz;
            public double cMxx;
            public double cMyy;
            public double cMzz;
        }

        /// <summary>
        /// Solution results for this load case and node
        /// </summary>
        public class Reaction
        {
            public double cFx;
            public double cFy;
            public double cFz;
            public double cMxx;
            public double cMyy;
            public double cMzz;
        }
    }
}
