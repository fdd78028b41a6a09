/*
 * Builds the in-memory object model for the schema elements, fingerprints it with a 16-bit
 * checksum, and then applies optional per-attribute overrides from a text file next to the
 * executable. BuildSchema fills cModel by calling each listed element type's schema builder in a
 * fixed order. It then appends a hidden working-data attribute to each object and joins the object
 * and attribute names into the string given to the nested Crc16 class. The overrides are applied
 * only after the checksum is taken, so edits in SchemaMod.txt do not change CRC. Model, FindObject
 * and GetAttr then read from the finished model.
 */
using System;
using System.Text;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LanlaNex
{
    /// <summary>
    /// Holds one schema model and its checksum. BuildSchema has to run before CRC, Model or
    /// FindObject give meaningful results, and the assertion at its start expects one call per
    /// instance.
    /// </summary>
    public class PPLSchema
    {
        // This is the currently loaded object model
        private OBRAVOGridModel cModel = new OBRAVOGridModel();

        // A cyclic redundancy check of critical parts of the schema
        private int cCRC = 0;

        /// <summary>
        /// Registers the element types into cModel, derives the checksum, and then applies file
        /// overrides. This order matters: the working-data attribute has to exist before the names
        /// are gathered for the checksum and before overrides look attributes up.
        /// </summary>
        public void BuildSchema()
        {
            // The assertion only signals in debug builds; the Clear below then discards any
            // objects that were already registered.
            OBRAVOMain.DebugAssert(cModel.cObjects.Count == 0, "Do not build schema more than once.");

            cModel.cObjects.Clear();

            // Adding or removing a builder call changes the set of object and attribute names in
            // cModel, and so changes the CRC computed below.
            OBRAVOCatalogFolder.BuildSchema(cModel);
            OBRAVOGroundLine.BuildSchema(cModel);
            OBRAVOEnvironment.BuildSchema(cModel);
            OBRAVONotes.BuildSchema(cModel);
            OBRAVOLinkedURI.BuildSchema(cModel);

            // There is no schema for the pole info point extension, but we need to add the object model info point.
            OBRAVOPoleInfoPoint.BuildSchema(cModel);
            OBRAVOSegment.BuildSchema(cModel);
            OBRAVOWoodPole.BuildSchemaWoodPole(cModel);
            OBRAVOSteelPole.BuildSchemaSteelPole(cModel);
            OBRAVOConcretePole.BuildSchemaConcretePole(cModel);
            OBRAVOCompositePole.BuildSchemaCompositePole(cModel);
            OBRAVOSegmentedPole.BuildSchemaSegmentedPole(cModel);
            OBRAVOAnchor.BuildSchema(cModel);
            OBRAVOCrossArm.BuildSchema(cModel);
            OBRAVOInsulator.BuildSchema(cModel);
            OBRAVOSpan.BuildSchema(cModel);
            OBRAVOSpanBundle.BuildSchema(cModel);
            OBRAVOTap.BuildSchema(cModel);
            OBRAVOTransformer.BuildSchema(cModel);
            OBRAVOStreetlight.BuildSchema(cModel);
            OBRAVOGuyBrace.BuildSchema(cModel);
            OBRAVORiser.BuildSchema(cModel);
            OBRAVOGenericEquipment.BuildSchema(cModel);
            OBRAVORestoration.BuildSchema(cModel);
            OBRAVOClearance.BuildSchema(cModel);
            OBRAVOSpanAddition.BuildSchema(cModel);
            OBRAVOWoodPoleDamageOrDecay.BuildSchema(cModel);
            OBRAVOCapacityAdjustment.BuildSchema(cModel);
            OBRAVOMultiPoleStructure.BuildSchemaMultiPoleStructure(cModel);
            OBRAVOLatticeStructure.BuildSchemaLatticeStructure(cModel);
            OBRAVOLatticeSection.BuildSchema(cModel);
            OBRAVOLatticeGroup.BuildSchema(cModel);
            OBRAVOMaterial.BuildSchema(cModel);
            OBRAVONode.BuildSchema(cModel);
            OBRAVOJunctionNode.BuildSchema(cModel);
            OBRAVONodeConstraint.BuildSchema(cModel);
            OBRAVONodeLoad.BuildSchema(cModel);
            OBRAVOBeam.BuildSchema(cModel);
            OBRAVOBeamLoad.BuildSchema(cModel);

            // Build the CRC from the core schema information
            StringBuilder sb = new StringBuilder();

            // For each object
            foreach (KeyValuePair<string, OBRAVOGridModel.Object> kvp in cModel.cObjects)
            {
                OBRAVOGridModel.Object anObject = kvp.Value;

                // Add the working data attribute, then include the object name and its attribute names in the CRC.
                OBRAVOGridModel.Attribute workAttr = anObject.AddAttrDef("WorkingDataStore", "Working Data", OBRAVOGridModel.Attribute.ATTR_TYPE.STRING, 100);
                workAttr.cVisible = false;
                workAttr.IncludeWhenSubstituting = false;
                workAttr.IsCoreAttribute = false;

                // Names are appended with no separator: an object Obj with attributes A and B
                // contributes ObjAB, followed by ObjWorkingDataStore's share once the added
                // attribute is reached in cAttributes.
                sb.Append(anObject.cObjectName);

                foreach (OBRAVOGridModel.Attribute anAttr in anObject.cAttributes)
                {
                    sb.Append(anAttr.cAttrName);
                }

                // Runs once this object's attribute list is final, ahead of the override pass,
                // where GetAttr resolves attribute names through cAttrIndexes.
                anObject.RebuildIndex();
            }

            // Create a CRC value
            Crc16 crcChecker = new Crc16();
            // Each char of the joined names is one input unit. The 16-bit result is widened into
            // cCRC, so CRC lies between 0 and 65535.
            cCRC = crcChecker.ComputeChecksum(sb.ToString().ToCharArray());

            // Load the text file overrides.
            String ModPath = Path.GetDirectoryName(Application.ExecutablePath) + "\\SchemaMod.txt";
            // Overrides are optional; without SchemaMod.txt in the executable's folder the model
            // stays exactly as built.
            if (File.Exists(ModPath))
            {
                // These are declared outside the try so the catch can report the element and the
                // raw line being processed when parsing stopped.
                string lastObject = string.Empty;
                string lastAttr = string.Empty;
                string aLine = string.Empty;
                try
                {
                    using (StreamReader aReader = new StreamReader(ModPath))
                    {
                        lastObject = string.Empty;
                        lastAttr = string.Empty;
                        aLine = aReader.ReadLine();
                        while (aLine != null)
                        {
                            // Each line has the form key: value, split at the first colon. For
                            // example, EditLevel: 3 gives key EditLevel and value 3 after
                            // trimming. Lines whose first two characters are //, lines with no
                            // colon, and lines starting with a colon are skipped.
                            int aPos = aLine.IndexOf(':');
                            if (!(aLine.StartsWith("//")) && aPos > 0)
                            {
                                string aKey = aLine.Substring(0, aPos).Trim();
                                string aValue = aLine.Substring(aPos + 1).Trim();
                                switch (aKey)
                                {
                                    // Element and Attribute only set the context; the setting keys
                                    // that follow apply to the most recently named element and
                                    // attribute, so an Attribute line must come after its Element
                                    // line.
                                    case "Element":
                                        lastObject = aValue;
                                        break;
                                    case "Attribute":
                                        lastAttr = aValue;
                                        break;
                                    case "DisplayedName":
                                        // Any exception raised while resolving the attribute or
                                        // converting the value jumps to the catch below and ends
                                        // processing of the rest of the file.
                                        GetAttr(lastObject, lastAttr).DisplayedName = aValue;
                                        break;
                                    case "EditLevel":
                                        // Convert.ToInt32 throws on non-numeric text, which also
                                        // stops the file at the catch.
                                        GetAttr(lastObject, lastAttr).cUserLevelRequiredForEdit = Convert.ToInt32(aValue);
                                        break;
                                    case "Sealed":
                                        // Sealed is accepted only for the environment element; for
                                        // any other element it throws and stops processing. Yes or
                                        // True (exact case) removes the attribute from
                                        // cNotSealedAttributes and any other value adds it. Both
                                        // branches check membership first, so repeated lines leave
                                        // at most one entry.
                                        if (lastObject != OBRAVOEnvironment.SchemaKey)
                                        {
                                            throw new Exception("Cannot unseal");
                                        }
                                        if (aValue == "Yes" || aValue == "True")
                                        {
                                            if (OBRAVOEnvironment.cNotSealedAttributes.Contains(lastAttr))
                                                OBRAVOEnvironment.cNotSealedAttributes.Remove(lastAttr);
                                        }
                                        else
                                        {
                                            if (!OBRAVOEnvironment.cNotSealedAttributes.Contains(lastAttr))
                                                OBRAVOEnvironment.cNotSealedAttributes.Add(lastAttr);
                                        }
                                        break;
                                    case "Description":
                                        GetAttr(lastObject, lastAttr).cAttrDescription = aValue;
                                        break;
                                    case "DefaultValue":
                                        GetAttr(lastObject, lastAttr).cDefaultValue = aValue;
                                        break;
                                    case "Visible":
                                        // Boolean settings are true only for the exact strings Yes
                                        // or True; any other text, including lowercase yes, sets
                                        // false.
                                        GetAttr(lastObject, lastAttr).cVisible = aValue == "Yes" || aValue == "True";
                                        break;
                                    case "ReadOnly":
                                        GetAttr(lastObject, lastAttr).ReadOnly = aValue == "Yes" || aValue == "True";
                                        break;
                                    case "Substitute":
                                        GetAttr(lastObject, lastAttr).IncludeWhenSubstituting = aValue == "Yes" || aValue == "True";
                                        break;
                                    case "Units":
                                        // Enum.Parse is case-sensitive here and throws on a name
                                        // that DISPLAY_UNITS does not define.
                                        GetAttr(lastObject, lastAttr).cDisplayUnits = (OBRAVOGridModel.Attribute.DISPLAY_UNITS)Enum.Parse(typeof(OBRAVOGridModel.Attribute.DISPLAY_UNITS), aValue);
                                        break;
                                    case "Format":
                                        GetAttr(lastObject, lastAttr).cFormat = aValue;
                                        break;
                                    default:
                                        // An unrecognised key aborts the rest of the file rather
                                        // than being ignored.
                                        throw new Exception("Bad key");
                                }
                            }
                            aLine = aReader.ReadLine();
                        }
                    }
                }
                catch (Exception e)
                {
                    // Overrides applied before the failing line stay in effect. The message shows
                    // the current element, the raw line and the exception text.
                    OBRAVOMessageBox.Show("Bad SchemaMod " + lastObject + " " + aLine + " " + e.Message);
                }
            }

        }

        /// <summary>
        /// Gets the CRC that describes the schema 
        /// </summary>
        public int CRC
        {
            get
            {
                return cCRC;
            }
        }

        /// <summary>
        /// Resolves an attribute in two steps: the element key gives the object, then the attribute
        /// name gives its position in cAttributes through cAttrIndexes.
        /// </summary>
        private OBRAVOGridModel.Attribute GetAttr(string pObjName, string pAttrName)
        {
            OBRAVOGridModel.Object anObject = cModel.cObjects[pObjName];
            OBRAVOGridModel.Attribute anAttr = anObject.cAttributes[anObject.cAttrIndexes[pAttrName]];
            return anAttr;
        }

        /// <summary>
        /// Gets the Grid model for a particular schema.
        /// </summary>
        public OBRAVOGridModel Model
        {
            get
            {
                return cModel;
            }
        }

        /// <summary>
        /// Looks the object up by the same key that Element lines in SchemaMod.txt use.
        /// </summary>
        public OBRAVOGridModel.Object FindObject(string pSchemaKey)
        {
            return cModel.cObjects[pSchemaKey];
        }


        /// <summary>
        /// Computes a table driven CRC-16 checksum.
        /// </summary>
        public class Crc16
        {
            /// <summary>
            /// The polynomial is applied with right shifts, lowest bit first. That matches the
            /// table built in the constructor and the right shift by 8 in ComputeChecksum.
            /// </summary>
            const ushort polynomial = 0xA001;
            ushort[] table = new ushort[256];

            /// <summary>
            /// Starts from 0 and folds in one char at a time: the low byte of crc XOR the char
            /// picks a table entry, which is XORed with crc shifted right by 8. Only the low 8 bits
            /// of each char count, because the XOR result is cast to byte. An empty array returns
            /// 0, and since table[0] is 0, a run of '\0' chars also leaves 0.
            /// </summary>
            public ushort ComputeChecksum(char[] bytes)
            {
                ushort crc = 0;
                for (int i = 0; i < bytes.Length; ++i)
                {
                    byte index = (byte)(crc ^ bytes[i]);
                    crc = (ushort)((crc >> 8) ^ table[index]);
                }
                return crc;
            }

            /// <summary>
            /// Precomputes, for each value i from 0 to 255, the effect of eight bit steps so
            /// ComputeChecksum can handle a whole input unit with one lookup. In each step, when
            /// the low bits of value and of the remaining bits of i differ, value is shifted right
            /// and XORed with the polynomial; otherwise it is only shifted. i is shifted along with
            /// it so each step sees the next bit.
            /// </summary>
            public Crc16()
            {
                ushort value;
                ushort temp;
                for (ushort i = 0; i < table.Length; ++i)
                {
                    value = 0;
                    temp = i;
                    for (byte j = 0; j < 8; ++j)
                    {
                        if (((value ^ temp) & 0x0001) != 0)
                        {
                            value = (ushort)((value >> 1) ^ polynomial);
                        }
                        else
                        {
                            value >>= 1;
                        }
                        temp >>= 1;
                    }
                    table[i] = value;
                }
            }
        }

    }
}
