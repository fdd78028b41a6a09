using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using LanlaNex;

namespace PoleScreeningToolBase
{
    /// <summary>
    /// The framings of a screening config. Each framing (POLE_TEMPLATE) has its spacings and the
    /// map from field item keys to the catalog element each one builds. A mapped element is a copy
    /// with its own Guid, so it is stored whole in the .cpsxml and read back from there.
    /// </summary>
    public class MappingSet
    {
        public class Mapping
        {
            public class ObjMap
            {
                public string cMobileKey = string.Empty;
                /// <summary>
                /// A key with no element picked keeps this marker, and DumpReport prints it as it
                /// stands.
                /// </summary>
                public string cOcalcKey = "<unset>";
                public string cOcalcGuid = string.Empty;
                public PPLElement cElement;
            }

            public string cName = string.Empty;
            // The form's spinner defaults.
            public double cPowerSpacingIn = 12;
            public double cCommsSpacingIn = 7;
            public double cServiceSpacingIn = 12;
            public double cBottomCommHeightFt = 18;
            public List<ObjMap> cObjectMap = new List<ObjMap>();

            /// <summary>
            /// Same keys and spacings; each mapped element is copied, and its Guid goes with it.
            /// </summary>
            public Mapping Copy()
            {
                Mapping lCopy = new Mapping();
                lCopy.cName = cName;
                lCopy.cPowerSpacingIn = cPowerSpacingIn;
                lCopy.cCommsSpacingIn = cCommsSpacingIn;
                lCopy.cServiceSpacingIn = cServiceSpacingIn;
                lCopy.cBottomCommHeightFt = cBottomCommHeightFt;
                foreach (ObjMap lMap in cObjectMap)
                {
                    ObjMap lNew = new ObjMap();
                    lNew.cMobileKey = lMap.cMobileKey;
                    lNew.cOcalcKey = lMap.cOcalcKey;
                    lNew.cOcalcGuid = lMap.cOcalcGuid;
                    if (lMap.cElement != null)
                    {
                        lNew.cElement = lMap.cElement.CopyElement();
                        // The Guid is taken from the copied element, so cOcalcGuid always matches
                        // cElement.Guid when an element is present.
                        lNew.cOcalcGuid = lNew.cElement.Guid.ToString();
                    }
                    lCopy.cObjectMap.Add(lNew);
                }
                return lCopy;
            }

            /// <summary>
            /// The framing's rows of the framing report, in the form's "label":,value layout.
            /// </summary>
            public void DumpReport(StreamWriter pSw)
            {
                // A blank line separates one framing's block from the next.
                pSw.WriteLine();
                Write(pSw, "Framing", cName);
                Write(pSw, "Power Spacing (in)", cPowerSpacingIn.ToString());
                Write(pSw, "Comms Spacing (in)", cCommsSpacingIn.ToString());
                Write(pSw, "Service Spacing (in)", cServiceSpacingIn.ToString());
                Write(pSw, "Bottom Comm Height (ft)", cBottomCommHeightFt.ToString());
                foreach (ObjMap lMap in cObjectMap)
                {
                    // The value is quoted here because Write writes its value raw; the spacing
                    // numbers above stay unquoted.
                    Write(pSw, lMap.cMobileKey, Quote(lMap.cOcalcKey));
                }
            }

            private static void Write(StreamWriter pSw, string pLabel, string pValue)
            {
                pSw.Write(Quote(pLabel));
                pSw.Write(":,");
                pSw.WriteLine(pValue);
            }

            private static string Quote(string pText)
            {
                // Inner quotes are doubled, so 6"x8 becomes "6""x8".
                return "\"" + pText.Replace("\"", "\"\"") + "\"";
            }
        }

        public List<Mapping> cMappings = new List<Mapping>();
        /// <summary>
        /// The framing on screen (the selected tab).
        /// </summary>
        public Mapping cCurrentlyDisplayedMapping;
        /// <summary>
        /// The framing GetElement builds from.
        /// </summary>
        public Mapping cCurrentFramingMapping;

        public void SetCurrentMapping(int pIndex)
        {
            // Points both framings at the same entry. An index outside cMappings throws.
            cCurrentlyDisplayedMapping = cMappings[pIndex];
            cCurrentFramingMapping = cCurrentlyDisplayedMapping;
        }

        public void SaveConfigXML(XmlTextWriter pWriter)
        {
            pWriter.WriteStartElement("POLE_TEMPLATES");
            foreach (Mapping lMapping in cMappings)
            {
                pWriter.WriteStartElement("POLE_TEMPLATE");
                pWriter.WriteAttributeString("NAME", lMapping.cName);
                // XmlConvert writes culture-invariant numbers, so the file reads back the same
                // whatever the locale.
                pWriter.WriteAttributeString("POWER_SPACING_IN", XmlConvert.ToString(lMapping.cPowerSpacingIn));
                pWriter.WriteAttributeString("COMMS_SPACING_IN", XmlConvert.ToString(lMapping.cCommsSpacingIn));
                pWriter.WriteAttributeString("SERVICE_SPACING_IN", XmlConvert.ToString(lMapping.cServiceSpacingIn));
                pWriter.WriteAttributeString("BOTTOM_COMM_HEIGHT_FT", XmlConvert.ToString(lMapping.cBottomCommHeightFt));
                foreach (Mapping.ObjMap lMap in lMapping.cObjectMap)
                {
                    pWriter.WriteStartElement("OBJ_MAP");
                    pWriter.WriteAttributeString("MOBILE_KEY", lMap.cMobileKey);
                    pWriter.WriteAttributeString("OCALC_KEY", lMap.cOcalcKey);
                    pWriter.WriteAttributeString("OCALC_GUID", lMap.cOcalcGuid);
                    // The element is written inside its OBJ_MAP. LoadConfigXML takes any
                    // unrecognised child element of an OBJ_MAP as that stored element.
                    if (lMap.cElement != null)
                    {
                        PPLSerializer lSerializer = new PPLSerializer(lMap.cElement.GetSchemaKey());
                        lMap.cElement.Serialize(lSerializer);
                        lSerializer.SaveToXMLstream(pWriter);
                    }
                    pWriter.WriteEndElement();
                }
                pWriter.WriteEndElement();
            }
            pWriter.WriteEndElement();
        }

        /// <summary>
        /// pReader stands on POLE_TEMPLATES and is left on its end. A stored element whose schema
        /// key the program does not know stays unmapped (null).
        /// </summary>
        public void LoadConfigXML(XmlTextReader pReader, PPLMain pPPLMain)
        {
            cMappings.Clear();
            // An empty POLE_TEMPLATES has no end tag to wait for, so the reader stays on it and
            // the list stays empty.
            if (pReader.IsEmptyElement)
            {
                return;
            }
            Mapping lMapping = null;
            Mapping.ObjMap lMap = null;
            while (pReader.Read())
            {
                // Stops on the matching end tag, so the caller goes on from the next sibling.
                if ((pReader.NodeType == XmlNodeType.EndElement) && (pReader.Name == "POLE_TEMPLATES"))
                {
                    break;
                }
                if (pReader.NodeType != XmlNodeType.Element)
                {
                    continue;
                }
                if (pReader.Name == "POLE_TEMPLATE")
                {
                    lMapping = new Mapping();
                    lMapping.cName = pReader.GetAttribute("NAME");
                    lMapping.cPowerSpacingIn = XmlConvert.ToDouble(pReader.GetAttribute("POWER_SPACING_IN"));
                    lMapping.cCommsSpacingIn = XmlConvert.ToDouble(pReader.GetAttribute("COMMS_SPACING_IN"));
                    lMapping.cServiceSpacingIn = XmlConvert.ToDouble(pReader.GetAttribute("SERVICE_SPACING_IN"));
                    lMapping.cBottomCommHeightFt = XmlConvert.ToDouble(pReader.GetAttribute("BOTTOM_COMM_HEIGHT_FT"));
                    cMappings.Add(lMapping);
                    // Cleared so that no stored element can attach to the previous framing's last
                    // map.
                    lMap = null;
                }
                else if (pReader.Name == "OBJ_MAP")
                {
                    lMap = new Mapping.ObjMap();
                    lMap.cMobileKey = pReader.GetAttribute("MOBILE_KEY");
                    lMap.cOcalcKey = pReader.GetAttribute("OCALC_KEY");
                    lMap.cOcalcGuid = pReader.GetAttribute("OCALC_GUID");
                    // Each map joins the most recently read POLE_TEMPLATE.
                    lMapping.cObjectMap.Add(lMap);
                }
                else if (lMap != null)
                {
                    // The tag name of the stored element is its schema key.
                    PPLSerializer lSerializer = new PPLSerializer(pReader.Name);
                    lSerializer.LoadFromXMLstream(pReader);
                    // For an unknown schema key the element stays null, while cOcalcKey and
                    // cOcalcGuid keep the values from the file.
                    lMap.cElement = PPLElement.ClassFactory(lSerializer.Name, pPPLMain.cSchema);
                    if (lMap.cElement != null)
                    {
                        lMap.cElement.Serialize(lSerializer);
                    }
                }
            }
        }
    }
}
