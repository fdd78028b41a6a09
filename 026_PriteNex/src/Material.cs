/*
 * Holds the section properties, material properties and capacity limits that a beam refers to by
 * id, reads and writes them as one MATERIAL element, and builds a labelled list of capacities for
 * display. Most numeric fields start as NaN, which both the display filter and
 * Beam.PercentOfBendingCapacity treat as absent; cThermCoef starts at 0. Each numeric property is
 * written as an invariant-culture attribute and parsed back the same way, so a round trip keeps
 * values, including NaN, across locales.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using OBRAVOFiniteElementSolver;


using System.Xml;

namespace PriteNex
{
    /// <summary>
    /// Structure for holding individual material properties.
    /// </summary>
    public class Material
    {
        /// <summary>
        /// Element name written by Serialize(XmlWriter).
        /// </summary>
        public const string XmlKey = "MATERIAL";

        /// <summary>
        /// Ids are 1-based. Index is id - 1, and Beam resolves its Material attribute with the same
        /// offset.
        /// </summary>
        public int cMaterialId = -1;
        public string cMaterialName;
        public double cCrossSectionArea = double.NaN; // in^2
        public double cShearAreaY = double.NaN; // in^2
        public double cShearAreaZ = double.NaN; // in^2
        public double cMomentOfInertiaAxial = double.NaN; // in^4
        public double cMomentOfInertiaY = double.NaN; // in^4
        public double cMomentOfInertiaZ = double.NaN; // in^4
        public double cModulusOfElasticity = double.NaN; // psi
        public double cShearModulus = double.NaN; // psi
        public double cDensity = double.NaN; // lbs/in^3
        public double cPoissonsRatio = double.NaN; // dimensionless
        /// <summary>
        /// Unlike the other numeric fields, this one defaults to 0 rather than NaN.
        /// </summary>
        public double cThermCoef;// per deg Fahrenheit
        public double cCapShearY = double.NaN; // in lbs
        public double cCapShearZ = double.NaN;// in lbs
        public double cCapCompression = double.NaN;// in lbs
        public double cCapTension = double.NaN;// in lbs
        public double cCapMomentY = double.NaN;// in lbs
        public double cCapMomentZ = double.NaN;// in lbs
        public double cCapMomentX = double.NaN;// in lbs
        public object Tag; // user object
        /// <summary>
        /// Zero-based position derived from the id; for example, id 1 gives 0.
        /// </summary>
        public int Index { get { return cMaterialId - 1; } }

        /// <summary>
        /// With pSkipNilCaps false, all seven capacities are listed. With true, a capacity is
        /// listed only if its absolute value is above 0, which drops both 0 and NaN because any
        /// comparison with NaN is false. Example: CapTension 0, CapMomentY NaN and CapShearY 500
        /// keep only the shear Y line.
        /// </summary>
        public Dictionary<string, string> Output(bool pMetric, bool pSkipNilCaps)
        {
            Dictionary<string, string> aOutput = new Dictionary<string, string>();
            // Math.Abs keeps negative capacities in the list when skipping is on.
            if (pSkipNilCaps == false || Math.Abs(cCapShearY) > 0.0)
            {
                aOutput.Add("CapShearY  :", Beam.EndForces.FormatForce(this.cCapShearY, pMetric));
            }
            if (pSkipNilCaps == false || Math.Abs(cCapShearZ) > 0.0)
            {
                aOutput.Add("CapShearZ  :", Beam.EndForces.FormatForce(this.cCapShearZ, pMetric));
            }
            if (pSkipNilCaps == false || Math.Abs(cCapCompression) > 0.0)
            {
                aOutput.Add("CapCompress:", Beam.EndForces.FormatForce(this.cCapCompression, pMetric));
            }
            if (pSkipNilCaps == false || Math.Abs(cCapTension) > 0.0)
            {
                aOutput.Add("CapTension :", Beam.EndForces.FormatForce(this.cCapTension, pMetric));
            }
            if (pSkipNilCaps == false || Math.Abs(cCapMomentY) > 0.0)
            {
                aOutput.Add("CapMomentY :", Beam.EndForces.FormatMoment(this.cCapMomentY, pMetric));
            }
            if (pSkipNilCaps == false || Math.Abs(cCapMomentZ) > 0.0)
            {
                aOutput.Add("CapMomentZ :", Beam.EndForces.FormatMoment(this.cCapMomentZ, pMetric));
            }
            if (pSkipNilCaps == false || Math.Abs(cCapMomentX) > 0.0)
            {
                aOutput.Add("CapMomentX :", Beam.EndForces.FormatMoment(this.cCapMomentX, pMetric));
            }
            return aOutput;
        }
        /// <summary>
        /// Writes every property, NaN ones included (as "NaN"), so the reader finds each attribute;
        /// only Name is optional.
        /// </summary>
        public void Serialize(XmlWriter pWriter)
        {
            pWriter.WriteStartElement(XmlKey);
            pWriter.WriteAttributeString("Id", this.cMaterialId.ToString());
            if (this.cMaterialName != null)
            {
                pWriter.WriteAttributeString("Name", this.cMaterialName);
            }
            pWriter.WriteAttributeString("Ax", this.cCrossSectionArea.ToString(CultureInfo.InvariantCulture));
            pWriter.WriteAttributeString("Asy", this.cShearAreaY.ToString(CultureInfo.InvariantCulture));
            pWriter.WriteAttributeString("Asz", this.cShearAreaZ.ToString(CultureInfo.InvariantCulture));
            pWriter.WriteAttributeString("Jxx", this.cMomentOfInertiaAxial.ToString(CultureInfo.InvariantCulture));
            pWriter.WriteAttributeString("Iyy", this.cMomentOfInertiaY.ToString(CultureInfo.InvariantCulture));
            pWriter.WriteAttributeString("Izz", this.cMomentOfInertiaZ.ToString(CultureInfo.InvariantCulture));
            pWriter.WriteAttributeString("E", this.cModulusOfElasticity.ToString(CultureInfo.InvariantCulture));
            pWriter.WriteAttributeString("G", this.cShearModulus.ToString(CultureInfo.InvariantCulture));
            pWriter.WriteAttributeString("D", this.cDensity.ToString(CultureInfo.InvariantCulture));
            pWriter.WriteAttributeString("Nu", this.cPoissonsRatio.ToString(CultureInfo.InvariantCulture));
            pWriter.WriteAttributeString("ThermCoef", this.cThermCoef.ToString(CultureInfo.InvariantCulture));
            pWriter.WriteAttributeString("CapShearY", this.cCapShearY.ToString(CultureInfo.InvariantCulture));
            pWriter.WriteAttributeString("CapShearZ", this.cCapShearZ.ToString(CultureInfo.InvariantCulture));
            pWriter.WriteAttributeString("CapCompression", this.cCapCompression.ToString(CultureInfo.InvariantCulture));
            pWriter.WriteAttributeString("CapTension", this.cCapTension.ToString(CultureInfo.InvariantCulture));
            pWriter.WriteAttributeString("CapMomentY", this.cCapMomentY.ToString(CultureInfo.InvariantCulture));
            pWriter.WriteAttributeString("CapMomentZ", this.cCapMomentZ.ToString(CultureInfo.InvariantCulture));
            pWriter.WriteAttributeString("CapMomentX", this.cCapMomentX.ToString(CultureInfo.InvariantCulture));
            pWriter.WriteEndElement();
        }
        public void Serialize(XmlReader pReader)
        {
            cMaterialId = Convert.ToInt32(pReader.GetAttribute("Id"));
            cMaterialName = pReader.GetAttribute("Name");
            cCrossSectionArea = Convert.ToDouble(pReader.GetAttribute("Ax"), CultureInfo.InvariantCulture);
            cShearAreaY = Convert.ToDouble(pReader.GetAttribute("Asy"), CultureInfo.InvariantCulture);
            cShearAreaZ = Convert.ToDouble(pReader.GetAttribute("Asz"), CultureInfo.InvariantCulture);
            cMomentOfInertiaAxial = Convert.ToDouble(pReader.GetAttribute("Jxx"), CultureInfo.InvariantCulture);
            cMomentOfInertiaY = Convert.ToDouble(pReader.GetAttribute("Iyy"), CultureInfo.InvariantCulture);
            cMomentOfInertiaZ = Convert.ToDouble(pReader.GetAttribute("Izz"), CultureInfo.InvariantCulture);
            cModulusOfElasticity = Convert.ToDouble(pReader.GetAttribute("E"), CultureInfo.InvariantCulture);
            cShearModulus = Convert.ToDouble(pReader.GetAttribute("G"), CultureInfo.InvariantCulture);
            cDensity = Convert.ToDouble(pReader.GetAttribute("D"), CultureInfo.InvariantCulture);
            cPoissonsRatio = Convert.ToDouble(pReader.GetAttribute("Nu"), CultureInfo.InvariantCulture);
            this.cThermCoef = Convert.ToDouble(pReader.GetAttribute("ThermCoef"), CultureInfo.InvariantCulture);
            this.cCapShearY = Convert.ToDouble(pReader.GetAttribute("CapShearY"), CultureInfo.InvariantCulture);
            this.cCapShearZ = Convert.ToDouble(pReader.GetAttribute("CapShearZ"), CultureInfo.InvariantCulture);
            this.cCapCompression = Convert.ToDouble(pReader.GetAttribute("CapCompression"), CultureInfo.InvariantCulture);
            this.cCapTension = Convert.ToDouble(pReader.GetAttribute("CapTension"), CultureInfo.InvariantCulture);
            this.cCapMomentY = Convert.ToDouble(pReader.GetAttribute("CapMomentY"), CultureInfo.InvariantCulture);
            this.cCapMomentZ = Convert.ToDouble(pReader.GetAttribute("CapMomentZ"), CultureInfo.InvariantCulture);
            this.cCapMomentX = Convert.ToDouble(pReader.GetAttribute("CapMomentX"), CultureInfo.InvariantCulture);
        }
    }
}
