/*
 * Holds a schema of named element types, each with an ordered list of attribute definitions, and
 * renders it as an HTML reference page, a MigraDoc report section or ADO.NET DataTables.
 * PPLGridModel keys Object instances in cObjects, and each Object owns its Attribute list plus a
 * name-to-position index that BuildIndex fills while stamping every attribute with the owning
 * class name. Attribute carries type, group, edit-level, enum and display-unit settings, and its
 * static helpers convert numbers between the stored unit and the unit shown under the process-wide
 * UnitsConvention. Alias display names live in one static map shared by all attributes, read by
 * LoadAliases and written back to the same XML file on every SetAlias.
 */
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using PPL_CorvusImageViewer;
using OBRAVO_RTF_Support;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;

namespace LanlaNex
{
    /// <summary>
    /// Top-level container of the schema; all three outputs walk cObjects in its enumeration order.
    /// </summary>
    public class PPLGridModel
    {
        /// <summary>
        /// The key is only used as the visible link text in the HTML index; anchors and section
        /// titles come from each Object's cObjectName, so the two need not match.
        /// </summary>
        public Dictionary<string, Object> cObjects = new Dictionary<string, Object>();

        /// <summary>
        /// Each target is skipped when null, and passing both in one call produces both outputs,
        /// HTML first. The HTML path makes two passes over cObjects: an index of links, then one
        /// detail block per object separated by rules.
        /// </summary>
        public void Dump(Section pSection, System.IO.StreamWriter pHtml)
        {
            if (pHtml != null)
            {
                pHtml.WriteLine("<HTML><HEAD><TITLE>O-Calc Pro Schema</TITLE></HEAD><BODY BGCOLOR=\"#FFFFFF\"><P><A NAME=\"Top\"></A>Elements in Schema</P><BLOCKQUOTE>");
                foreach (KeyValuePair<string, Object> lPair in cObjects)
                {
                    Object lObject = lPair.Value;
                    // Scene and CatalogFolder get no index link; Object.Dump also returns at once
                    // for them, so in the body they leave only the rule written before the call.
                    if ((lObject.cObjectName == "Scene") || (lObject.cObjectName == "CatalogFolder"))
                        continue;
                    // The href is a fixed page name plus the anchor that Object.Dump writes from
                    // cObjectName, so links only resolve when this output is saved under that
                    // name.
                    pHtml.Write("<A HREF=\"OCalcSchema.html#");
                    pHtml.Write(lObject.cObjectName);
                    pHtml.Write("\">");
                    pHtml.Write(lPair.Key);
                    pHtml.WriteLine("</A></BR>");
                }
                pHtml.WriteLine("</BLOCKQUOTE><P>");
                foreach (KeyValuePair<string, Object> lPair in cObjects)
                {
                    pHtml.WriteLine("<BR><HR>");
                    // One writer is always passed as null so each call runs only the HTML branch
                    // of Object.Dump.
                    lPair.Value.Dump(null, pHtml);
                }
            }
            if (pSection != null)
            {
                foreach (KeyValuePair<string, Object> lPair in cObjects)
                {
                    // The HTML writer is passed as null here so only the MigraDoc branch runs for
                    // each object.
                    lPair.Value.Dump(pSection, null);
                }
            }
        }

        /// <summary>
        /// One element type of the schema. cAttributes holds the attributes and their order;
        /// cAttrIndexes maps a name to a position in that list and is only as current as the last
        /// BuildIndex or RebuildIndex call.
        /// </summary>
        public class Object
        {
            public string cObjectName = string.Empty;
            public System.Drawing.Color cLabelColor = System.Drawing.Color.Blue;
            public List<Attribute> cAttributes = new List<Attribute>();
            /// <summary>
            /// Filled only by BuildIndex; AddAttrDef, RemoveAttr and RemoveAttrGroup change
            /// cAttributes alone, so positions stored here stay valid only until the list changes.
            /// </summary>
            public Dictionary<string, int> cAttrIndexes = new Dictionary<string, int>();

            public Object()
            {
                //default label color
                cLabelColor = System.Drawing.Color.Blue;
            }
            /// <summary>
            /// Constant-time lookup through cAttrIndexes that returns null for an unknown name.
            /// Because the index stores positions, call RebuildIndex after any insert or removal in
            /// cAttributes before relying on this method.
            /// </summary>
            public OBRAVOGridModel.Attribute GetAttrByName(string pAttrName)
            {
                int lValue = 0;
                OBRAVOGridModel.Attribute rAttr = null;
                if (cAttrIndexes.TryGetValue(pAttrName, out lValue))
                {
                    rAttr = cAttributes[lValue];
                }
                return rAttr;
            }
            /// <summary>
            /// Linear scan that ignores cAttrIndexes, so it sees the list as it is right now;
            /// returns the first attribute with that exact name, or null.
            /// </summary>
            public OBRAVOGridModel.Attribute SearchForAttrByName(string pAttrName)
            {
                foreach (Attribute lAttr in cAttributes)
                {
                    if (lAttr.cAttrName == pAttrName)
                        return lAttr;
                }
                return null;
            }
            /// <summary>
            /// Removes only the first attribute whose name matches. Returning right after Remove
            /// matters: continuing the foreach over a list that was just changed would throw
            /// InvalidOperationException. An unknown name is reported through OBRAVOMain.DebugFail
            /// with the name appended.
            /// </summary>
            public void RemoveAttr(string pAttrName)
            {
                foreach (Attribute lAttr in cAttributes)
                {
                    if (lAttr.cAttrName == pAttrName)
                    {
                        cAttributes.Remove(lAttr);
                        return;
                    }
                }
                OBRAVOMain.DebugFail("Attr not found : " + pAttrName, "RemoveAttr", 933);
            }
            /// <summary>
            /// Clearing first is required because BuildIndex uses Dictionary.Add, which throws
            /// ArgumentException when a key is already present; calling BuildIndex twice without
            /// this would fail on the first name.
            /// </summary>
            public void RebuildIndex()
            {
                cAttrIndexes.Clear();
                BuildIndex();
            }
            /// <summary>
            /// Assigns positions in list order, e.g. attributes [A, B, C] map A to 0, B to 1, C to
            /// 2. It also sets each attribute's cClassName, which Attribute.Key and therefore
            /// DisplayedName depend on. Two attributes with the same name make Add throw.
            /// </summary>
            public void BuildIndex()
            {
                int lCounter = 0;
                foreach (Attribute lAttr in cAttributes)
                {
                    lAttr.cClassName = cObjectName;
                    cAttrIndexes.Add(lAttr.cAttrName, lCounter);
                    lCounter++;
                }
            }
            string BoolToStr(bool pVal)
            {
                if (pVal)
                    return "Yes";
                return "No";
            }
            /// <summary>
            /// Keeps the attributes and moves them back to "Standard", the group that
            /// Attribute.Dump does not print.
            /// </summary>
            public void RemoveAttrGroupLabel(string pGroupName)
            {
                foreach (Attribute lAttr in cAttributes)
                {
                    if (lAttr.cGroup == pGroupName)
                    {
                        lAttr.cGroup = "Standard";
                    }
                }

            }
            /// <summary>
            /// Names are gathered first because RemoveAttr changes cAttributes, and removing inside
            /// the foreach over the same list would throw. RemoveAttr removes by name, so each
            /// collected name removes the first attribute carrying it.
            /// </summary>
            public void RemoveAttrGroup(string pGroupName)
            {
                List<string> deleteList = new List<string>();
                foreach (Attribute lAttr in cAttributes)
                {
                    if (lAttr.cGroup == pGroupName)
                    {
                        deleteList.Add(lAttr.cAttrName);
                    }
                }
                foreach (string lAttrName in deleteList)
                {
                    RemoveAttr(lAttrName);
                }
                RemoveAttrGroupLabel(pGroupName);
            }
            /// <summary>
            /// Writes one element's block to whichever target is not null; Scene and CatalogFolder
            /// produce nothing in either format.
            /// </summary>
            public void Dump(Section pSection, System.IO.StreamWriter pHtml)
            {
                if (cObjectName == "Scene") return;
                if (cObjectName == "CatalogFolder") return;
                if (pHtml != null)
                {
                    // This anchor is the target of the index links written by PPLGridModel.Dump.
                    pHtml.Write("<A NAME=\"" + cObjectName + "\"></A><B>Element Name : ");
                    pHtml.Write(cObjectName + "</B></P>\r\n");

                    foreach (Attribute lAttr in cAttributes)
                    {
                        lAttr.Dump(null, pHtml);
                    }
                }
                if (pSection != null)
                {
                    // Empty paragraph that spaces this element from the previous one.
                    pSection.AddParagraph().AddText("\n");

                    // Title paragraph in blue, 12 pt, with a blue top rule 0.025 in thick.
                    Paragraph lPara = pSection.AddParagraph();
                    FormattedText ft = lPara.AddFormattedText(cObjectName);
                    ft.Font.Size = 12;
                    ft.Font.Color = MigraDocCore.DocumentObjectModel.Colors.Blue;
                    lPara.Format.Borders.Top.Color = MigraDocCore.DocumentObjectModel.Colors.Blue;
                    lPara.Format.Borders.Top.Width = new Unit(0.025, UnitType.Inch);
                    // Every attribute of the element is appended to this single paragraph.
                    // Attribute.Dump writes lines as tab, label, tab, value: the right-aligned
                    // stop at 2 in ends each label there and the left stop at 2.1 in starts the
                    // value.
                    lPara = pSection.AddParagraph();
                    lPara.Format.Borders.Top.Color = MigraDocCore.DocumentObjectModel.Colors.Blue;
                    lPara.Format.Borders.Top.Width = new Unit(0.025, UnitType.Inch);
                    lPara.Format.Font.Size = 8.25;
                    lPara.Format.AddTabStop(new Unit(2, UnitType.Inch), MigraDocCore.DocumentObjectModel.TabAlignment.Right);
                    lPara.Format.AddTabStop(new Unit(2.1, UnitType.Inch), MigraDocCore.DocumentObjectModel.TabAlignment.Left);
                    lPara.Format.AddTabStop(new Unit(3, UnitType.Inch), MigraDocCore.DocumentObjectModel.TabAlignment.Left);
                    foreach (Attribute lAttr in cAttributes)
                    {
                        // Separates each attribute's block from the one before inside the shared
                        // paragraph.
                        lPara.AddText("  \n");
                        lAttr.Dump(lPara, null);
                    }
                }
            }
            /// <summary>
            /// Builds an empty table named after the element with one column per attribute in list
            /// order. Column names go through MakeCLScompliantName, so names such as "A B" and
            /// "A_B" map to the same column name and the second Add throws DuplicateNameException.
            /// </summary>
            public DataTable BuildDataTable()
            {
                DataTable lDataTable = new DataTable(this.cObjectName);
                foreach (Attribute lAttr in cAttributes)
                {
                    lDataTable.Columns.Add(lAttr.BuildDataColumn());
                }
                return lDataTable;
            }
            /// <summary>
            /// Appends the new attribute at the end of the list.
            /// </summary>
            public Attribute AddAttrDef(string pName, string pDescription, Attribute.ATTR_TYPE pAttrType, int pUserLevelRequiredForEdit = 0)
            {
                return AddAttrDef(null,pName,pDescription,pAttrType, pUserLevelRequiredForEdit);
            }
            /// <summary>
            /// The new attribute is not required, gets the given edit level, and its base display
            /// name is the attribute name. If pInsertAfter is not in the list, IndexOf returns -1,
            /// the index becomes 0 and the attribute goes to the front. cAttrIndexes and cClassName
            /// are not updated here.
            /// </summary>
            public Attribute AddAttrDef(Attribute pInsertAfter, string pName, string pDescription, Attribute.ATTR_TYPE pAttrType, int pUserLevelRequiredForEdit)
            {
                Attribute lAttr = new Attribute(pName, pDescription, pAttrType, false);
                lAttr.cUserLevelRequiredForEdit = pUserLevelRequiredForEdit;
                lAttr.DisplayedName = pName;
                if (pInsertAfter != null)
                {
                    int index = this.cAttributes.IndexOf(pInsertAfter);
                    index++;
                    this.cAttributes.Insert(index, lAttr);
                }
                else
                    this.cAttributes.Add(lAttr);
                return lAttr;
            }
        }


        /// <summary>
        /// Definition of one attribute: name, type, group, edit level, enum choices and display
        /// units. The static part is shared by every instance: the alias map and its file path, the
        /// units convention, and the unit conversion helpers.
        /// </summary>
        public class Attribute
        {
            public string cAttrName = string.Empty;
            /// <summary>
            /// "Standard" is the default group; Dump prints a group row only for other values, and
            /// RemoveAttrGroupLabel moves attributes back to it.
            /// </summary>
            public string cGroup = "Standard";
            public string cGroupAlt = string.Empty;
            public string cExtensibleEnumSet = string.Empty;
            /// <summary>
            /// Base display name before alias lookup and unit rewriting; it is read only through
            /// DisplayedName.
            /// </summary>
            private string cDisplayedName = string.Empty;
            public string cAttrDescription = string.Empty;
            public Attribute.ATTR_TYPE cAttrType;
            public string cDefaultValue = string.Empty;
            public string cFormat = string.Empty;
            public bool cUnsigned = false;
            public bool cRTF = false;
            /// <summary>
            /// Defaults to NATIVE, the first enum member, for which both conversion methods return
            /// the value unchanged.
            /// </summary>
            public DISPLAY_UNITS cDisplayUnits;
            public bool cSuperAttribute = false;
            /// <summary>
            /// Schema lock only; callers read the effective state through ReadOnly, which also
            /// takes the current user level into account.
            /// </summary>
            private bool cReadOnly = false;
            public PHOTO_MEASURE_UNITS cPhotoMeasureUnits;

            /// <summary>
            /// The four enum lists are parallel and share one index per choice; AddEnumValue and
            /// ClearEnumValues keep them in step, and Dump reads cEnumValueDescription at each
            /// index of cEnumValues.
            /// </summary>
            public System.Collections.Specialized.StringCollection cEnumValues = new System.Collections.Specialized.StringCollection();
            public System.Collections.Specialized.StringCollection cEnumValueDescription = new System.Collections.Specialized.StringCollection();
            public List<bool> cEnumValueIsDynamic = new List<bool>();
            public List<object> cEnumValueTag = new List<object>();
            public int cUserLevelRequiredForEdit;//if 0 then all users can read and write, if >255 then only 100 and above can read and write


            //if cIncludeWhenSubstitutingAuto is true then special logic is applied to determine if
            //it should be included.  If the logic is bypassed then the ExplicitInclude flag
            //is used to determine if its included
            public bool IncludeWhenSubstituting
            {
                // Resolved lazily on first read: the auto flag is cleared, and names starting with
                // "Coord", "WorkingData" or "Owner" turn the value off. Example: "OwnerId" never
                // set explicitly reads false, "Height" reads true. After the first read or any
                // set, the stored value stays fixed until set again.
                get
                {
                    if (cIncludeWhenSubstitutingAuto)
                    {
                        cIncludeWhenSubstitutingAuto = false;
                        if ((cAttrName.StartsWith("Coord") == true) || (cAttrName.StartsWith("WorkingData") == true) || (cAttrName.StartsWith("Owner") == true))
                        {
                            cIncludeWhenSubstituting = false;
                        }
                    }
                    return cIncludeWhenSubstituting;
                }
                // An explicit value always wins, and turning the auto flag off stops the
                // first-read name check from overriding it.
                set
                {
                    cIncludeWhenSubstitutingAuto = false;
                    cIncludeWhenSubstituting = value;
                }
            }
            private bool cIncludeWhenSubstitutingAuto = true;
            private bool cIncludeWhenSubstituting = true;

            //if cIsCoreAttributeAuto is true then special logic is applied to determine if
            //it is a core attribute.  If the logic is bypassed then the ExplicitCoreAttrFlag
            //is used to determine if it is a core attribute
            public bool IsCoreAttribute
            {
                // The first read copies IncludeWhenSubstituting as it is at that moment and then
                // stays fixed, so changing IncludeWhenSubstituting later does not change this
                // value unless it is set explicitly.
                get
                {
                    if (cIsCoreAttributeAuto)
                    {
                        cIsCoreAttributeAuto = false;
                        cIsCoreAttribute = IncludeWhenSubstituting;
                    }
                    return cIsCoreAttribute;
                }
                set
                {
                    cIsCoreAttributeAuto = false;
                    cIsCoreAttribute = value;
                }
            }
            /// <summary>
            /// Always the inverse of IsCoreAttribute; setting it goes through the IsCoreAttribute
            /// setter, which also turns off the automatic derivation.
            /// </summary>
            public bool IsInstanceAttribute
            {
                get
                {
                    return !IsCoreAttribute;
                }
                set
                {
                    IsCoreAttribute = !value;
                }
            }
            private bool cIsCoreAttributeAuto = true;
            private bool cIsCoreAttribute = true;

            /// <summary>
            /// An alias stored under Key replaces the base name, then the unit tag is rewritten for
            /// the current convention. Example: base "Weight (lbs)" with pounds-or-kilograms units
            /// under METRIC reads "Weight (kg)"; an alias "Mass (lbs)" reads "Mass (kg)". Key
            /// requires cClassName, so BuildIndex must have run on the owning Object first.
            /// </summary>
            public string DisplayedName
            {
                get
                {
                    string lCurrent = this.cDisplayedName;
                    if (cAliases.ContainsKey(this.Key))
                        lCurrent = cAliases[this.Key];
                    return UpdateDisplayedNameUnits(UnitsConvention, this.cDisplayUnits, lCurrent);
                }
                // Stores only the base name; an existing alias still takes precedence on read.
                set
                {
                    this.cDisplayedName = value;
                }
            }
            /// <summary>
            /// Alias map key in the form class name, dot, attribute name, e.g. "Span.Length"; the
            /// assert checks that BuildIndex has stamped cClassName.
            /// </summary>
            private string Key
            {
                get
                {
                    OBRAVOMain.DebugAssert(cClassName != string.Empty, "Class name not set", "Key", 1620);
                    return cClassName + "." + cAttrName;
                }
            }
            /// <summary>
            /// A blank or whitespace-only alias removes the entry, anything else adds or overwrites
            /// it, and the whole map is written to disk on every call. pAlias must not be null
            /// because Trim is called on it.
            /// </summary>
            public void SetAlias( string pAlias)
            {
                if (pAlias.Trim() == string.Empty)
                {
                    if (cAliases.ContainsKey(this.Key))
                        cAliases.Remove(this.Key);
                }
                else
                {
                    cAliases[this.Key] = pAlias;
                }
                StoreAliases();
            }
            /// <summary>
            /// Rebuilds the file from the complete map: an XML declaration, then an Aliases root
            /// with one Alias element per entry holding ATTRIBUTE and ALIAS_NAME. Delete and save
            /// are tried separately and each failure is only logged, so a failed delete still leads
            /// to a save attempt. The path comes from LoadAliases, which must have run first.
            /// </summary>
            static private void StoreAliases()
            {
                System.Xml.XmlDocument lDoc = new System.Xml.XmlDocument();
                System.Xml.XmlNode lChildAttrs = null;
                System.Xml.XmlNode lChildDoc = null;
                // Placing the declaration before the root keeps the root at child index 1, where
                // LoadAliases looks for it.
                lChildDoc = lDoc.CreateNode(System.Xml.XmlNodeType.XmlDeclaration, "", "");
                lDoc.AppendChild(lChildDoc);
                lChildDoc = lDoc.CreateNode(System.Xml.XmlNodeType.Element, "Aliases", "");
                lDoc.AppendChild(lChildDoc);
                foreach (KeyValuePair<string, string> pair in cAliases)
                {
                    lChildAttrs = lDoc.CreateNode(System.Xml.XmlNodeType.Element, "Alias", "");
                    System.Xml.XmlElement lChildAttrsElement = lChildAttrs as System.Xml.XmlElement;

                    lChildAttrsElement.SetAttribute("ATTRIBUTE", pair.Key);
                    lChildAttrsElement.SetAttribute("ALIAS_NAME", pair.Value);
                    lChildDoc.AppendChild(lChildAttrs);
                }
                OBRAVOMain.DebugAssert(cAliasesPath != string.Empty, "Assert Fails", "StoreAliases", 1655);
                try
                {
                    OBRAVOMain.FileDelete(cAliasesPath);
                }
                catch (Exception e)
                {
                    OBRAVOMain.LogException(e);
                }
                try
                {
                    lDoc.Save(cAliasesPath);
                }
                catch (Exception e)
                {
                    OBRAVOMain.LogException(e);
                }
            }
            /// <summary>
            /// Shared by all attributes of all classes; keys use the form produced by Key.
            /// </summary>
            static Dictionary<string, string> cAliases = new Dictionary<string, string>();//map from attr pathname to alternate name
            static string cAliasesPath = string.Empty;
            /// <summary>
            /// Sets the path before reading so later saves target this file even when it does not
            /// exist yet, and clears the map so a missing file leaves no aliases. Any exception
            /// during reading is swallowed, leaving whatever entries were read before it.
            /// </summary>
            static public void LoadAliases(string pAliasesPath)
            {
                cAliasesPath = pAliasesPath;
                cAliases.Clear();
                try
                {
                    if (File.Exists(pAliasesPath))
                    {

                        System.Xml.XmlDocument lDoc = new System.Xml.XmlDocument();
                        // With no resolver, Load does not fetch external resources such as DTDs
                        // referenced by the file.
                        lDoc.XmlResolver = null;
                        lDoc.Load(pAliasesPath);

                        // Index 1 matches the layout StoreAliases writes, declaration then root; a
                        // file laid out differently ends in the empty catch below.
                        System.Xml.XmlNode lBaseNode = lDoc.ChildNodes[1];
                        OBRAVOMain.DebugAssert(lBaseNode.Name == "Aliases", "Assert Fails", "LoadAliases", 1678);
                        foreach (System.Xml.XmlNode lCurrentNode in lBaseNode.ChildNodes)
                        {
                            OBRAVOMain.DebugAssert(lCurrentNode.Name == "Alias", "Assert Fails", "LoadAliases", 1681);
                            // Children other than Alias trip the assert but are then skipped
                            // rather than read.
                            if (lCurrentNode.Name == "Alias")
                            {
                                System.Xml.XmlElement lNodeElement = lCurrentNode as System.Xml.XmlElement;
                                string lMapFrom = lNodeElement.GetAttribute("ATTRIBUTE");
                                string lAliasName = lNodeElement.GetAttribute("ALIAS_NAME");
                                // The indexer overwrites, so when the file repeats a key the last
                                // entry wins.
                                cAliases[lMapFrom] = lAliasName;
                            }
                        }

                    }
                }
                catch
                {
                }
            }
            public bool cVisible = true;
            /// <summary>
            /// Users at level 100 or above may always edit. Otherwise an unlocked attribute becomes
            /// read-only when the current level is below cUserLevelRequiredForEdit; e.g. level 50
            /// against a requirement of 60 reads true. In all other cases the schema lock decides.
            /// </summary>
            public bool ReadOnly
            {
                get
                {
                    if (OBRAVOGridPanel.cUserLevelCurrent >= 100)
                        return false;
                    if ((this.cReadOnly == false) && (OBRAVOGridPanel.cUserLevelCurrent < this.cUserLevelRequiredForEdit))
                        return true;

                    return cReadOnly;
                }
                // Sets only the schema lock; the user-level rules still apply on read.
                set
                {
                    cReadOnly = value;
                }
            }
            /// <summary>
            /// Checks the same conditions in the same order as ReadOnly, so the text always matches
            /// that getter's result; change both together.
            /// </summary>
            public string ExplainReadOnly
            {
                get
                {
                    if (OBRAVOGridPanel.cUserLevelCurrent >= 100)
                        return "Your user level is \"Administrative\" and you may edit this value.";
                    if ((this.cReadOnly == false) && (OBRAVOGridPanel.cUserLevelCurrent < this.cUserLevelRequiredForEdit))
                        return "Your user level is lower than the user level required to edit this value.";
                    if (cReadOnly)
                        return "This attribute is locked in the schema.";
                    return "You may edit this value.";
                }
            }
            public string cClassName = string.Empty;

            public PHOTO_MEASURE_TASK_TYPE cPhotoMeasureTaskType = PHOTO_MEASURE_TASK_TYPE.NONE;
            public double cTrackerRangeMin = 1;
            public double cTrackerRangeMax = 2000;
            public double cTrackingRate = 0.5;

            public bool cRequired = true;//for OpenXML we need to know if it is required

            /// <summary>
            /// cRequired is set false here, overriding its field initializer of true; the type
            /// defaults to STRING.
            /// </summary>
            public Attribute()
            {
                cAttrType = Attribute.ATTR_TYPE.STRING;
                this.ReadOnly = false;
                this.cRequired = false;
                cPhotoMeasureUnits = PHOTO_MEASURE_UNITS.UNITS_INCHES;
            }
            /// <summary>
            /// The name check is case-insensitive through ToUpper: "Coordinate X" becomes
            /// "COORDINATE X" and is excluded from substitution. Setting the property also turns
            /// off its automatic name check.
            /// </summary>
            public Attribute(string pName, string pDescription, Attribute.ATTR_TYPE pType, bool pRequired)
            {
                cAttrName = pName;
                cAttrDescription = pDescription;
                cAttrType = pType;
                this.ReadOnly = false;
                this.cRequired = pRequired;
                if (pName.ToUpper().Trim().StartsWith("COORDINAT") == true)
                    this.IncludeWhenSubstituting = false;
            }
            /// <summary>
            /// Copies visibility, lock, type, name, RTF flag, substitution flag, description,
            /// default, photo units and the value, description and dynamic enum lists; group,
            /// display units, format, base display name, class name, edit level and enum tags keep
            /// their defaults. ReadOnly is read through its getter, so the copy's lock reflects the
            /// current user level, and reading IncludeWhenSubstituting resolves the source's
            /// automatic flag.
            /// </summary>
            public Attribute(Attribute pSource)
            {
                cVisible = pSource.cVisible;
                ReadOnly = pSource.ReadOnly;
                cAttrType = pSource.cAttrType;
                cAttrName = pSource.cAttrName;
                cRTF = pSource.cRTF;
                IncludeWhenSubstituting = pSource.IncludeWhenSubstituting;
                cAttrDescription = pSource.cAttrDescription;
                cDefaultValue = pSource.cDefaultValue;
                cPhotoMeasureUnits = pSource.cPhotoMeasureUnits;
                for (int lIndex = 0; lIndex < pSource.cEnumValues.Count; lIndex++)
                    cEnumValues.Add(pSource.cEnumValues[lIndex]);
                for (int lIndex = 0; lIndex < pSource.cEnumValueDescription.Count; lIndex++)
                    cEnumValueDescription.Add(pSource.cEnumValueDescription[lIndex]);
                for (int lIndex = 0; lIndex < pSource.cEnumValueIsDynamic.Count; lIndex++)
                    cEnumValueIsDynamic.Add(pSource.cEnumValueIsDynamic[lIndex]);
                cRequired = pSource.cRequired;
            }

            string BoolToStr(bool pVal)
            {
                if (pVal)
                    return "Yes";
                return "No";
            }
            /// <summary>
            /// The value doubles as its own description, and the tag is null.
            /// </summary>
            public void AddEnumValue(string pValue)
            {
                AddEnumValue(pValue, pValue, null);
            }
            public void AddEnumValue(string pValue, string pDescription)
            {
                AddEnumValue(pValue, pDescription, null);
            }
            /// <summary>
            /// Each choice appends to all four parallel lists so their indexes stay aligned; new
            /// entries are never dynamic.
            /// </summary>
            public void AddEnumValue(string pValue, string pDescription, object pTag)
            {
                cEnumValues.Add(pValue);
                cEnumValueIsDynamic.Add(false);
                cEnumValueDescription.Add(pDescription);
                cEnumValueTag.Add(pTag);
            }
            /// <summary>
            /// Clears all four lists together to keep them aligned.
            /// </summary>
            public void ClearEnumValues()
            {
                cEnumValues.Clear();
                cEnumValueIsDynamic.Clear();
                cEnumValueDescription.Clear();
                cEnumValueTag.Clear();
            }
            static public string XML_Escape(string pInput)
            {
                // "&" is replaced first so the ampersands in the entities added next are not
                // escaped again. Example: "a<b & c" becomes "a&lt;b &amp; c".
                return pInput.Replace("&", "&amp;")
                .Replace("\"", "&quot;").Replace("'", "&apos;")
                .Replace("<", "&lt;").Replace(">", "&gt;");
            }

            /// <summary>
            /// Writes a two-cell table row, both cells top-aligned, with the text exactly as given.
            /// </summary>
            private void AddTableRowHTML(System.IO.StreamWriter pHtml, string pCol1, string pCol2)
            {
                pHtml.Write("<TR><TD VALIGN=top>");
                pHtml.Write(pCol1);
                pHtml.Write("</TD><TD VALIGN=top>");
                pHtml.Write(pCol2);
                pHtml.Write("</TD></TR>\r\n");
            }

            /// <summary>
            /// Writes the same facts to HTML or to the shared MigraDoc paragraph. Group, alternate
            /// name, units and format rows appear only when they differ from the defaults; the
            /// alternate name compares DisplayedName, which includes aliases and unit rewriting.
            /// Edit level text uses thresholds 100 and 50, so 75 prints the limited-users line.
            /// ReadOnly reflects the current user level, not only the schema lock.
            /// </summary>
            public void Dump(Paragraph pPara, System.IO.StreamWriter pHtml)
            {
                if (pHtml != null)
                {
                    pHtml.Write("<P><TABLE>\r\n");

                    pHtml.Write("<TR><TD COLSPAN=2><B>");
                    pHtml.Write(cAttrName);
                    pHtml.Write("</B></TD></TR>\r\n");
                    if (this.cGroup != "Standard")
                        AddTableRowHTML(pHtml, "Attr Group:", this.cGroup);
                    if (this.DisplayedName != cAttrName)
                        AddTableRowHTML(pHtml, "Alt Display Name:", this.DisplayedName);
                    AddTableRowHTML(pHtml, "Description:", cAttrDescription);
                    string lLevel;
                    if (this.IsCoreAttribute)
                        lLevel = "Core Attribute";
                    else
                        lLevel = "Instance Attribute";
                    AddTableRowHTML(pHtml, "Attr Level:", lLevel);
                    if (this.cDisplayUnits != DISPLAY_UNITS.NATIVE)
                        AddTableRowHTML(pHtml, "Displayed Units:", this.cDisplayUnits.ToString().Replace("_", " "));
                    if (this.cUserLevelRequiredForEdit >= 100)
                        AddTableRowHTML(pHtml, "User Level Required", "Administrative access only\n");
                    else if (this.cUserLevelRequiredForEdit >= 50)
                        AddTableRowHTML(pHtml, "User Level Required", "Limited users can NOT access this attribute\n");
                    else
                        AddTableRowHTML(pHtml, "User Level Required", "All user levels may access this attribute\n");
                    if (cFormat != string.Empty)
                        AddTableRowHTML(pHtml, "Format Expression:", cFormat);
                    AddTableRowHTML(pHtml, "Attr Type:", cAttrType.ToString());
                    AddTableRowHTML(pHtml, "Default:", cDefaultValue);
                    AddTableRowHTML(pHtml, "ReadOnly:", BoolToStr(this.ReadOnly));
                    AddTableRowHTML(pHtml, "Visible:", BoolToStr(this.cVisible));
                    AddTableRowHTML(pHtml, "Incl When Subst:", BoolToStr(this.IncludeWhenSubstituting));
                    if (cEnumValues.Count > 0)
                    {
                        System.Text.StringBuilder lBuilder = new System.Text.StringBuilder();

                        // Choices are joined with line breaks, each written as value, two spaces,
                        // then the description in parentheses.
                        for (int lIndex = 0; lIndex < cEnumValues.Count; lIndex++)
                        {
                            if (lIndex > 0)
                                lBuilder.Append("<br>");
                            lBuilder.Append(cEnumValues[lIndex]);
                            lBuilder.Append("  (");
                            lBuilder.Append(cEnumValueDescription[lIndex]);
                            lBuilder.Append(")");
                        }
                        AddTableRowHTML(pHtml, "Enum Values:", lBuilder.ToString());
                    }
                    pHtml.Write("</TABLE>\r\n");

                }
                if (pPara != null)
                {
                    pPara.AddText("\n");
                    // The leading tab puts the label right-aligned at the 2 in stop and the second
                    // tab starts the value at 2.1 in.
                    FormattedText ft = pPara.AddFormattedText("\tAttr Name:\t" + cAttrName + "\n");
                    ft.Font.Bold = true;
                    ft.Font.Size = 12;
                    ft.Font.Color = MigraDocCore.DocumentObjectModel.Colors.DarkRed;
                    if (this.cGroup != "Standard")
                        pPara.AddText("\tAttr Group:\t" + this.cGroup + "\n");
                    if (this.DisplayedName != cAttrName)
                        pPara.AddText("\tAlt Display Name:\t" + DisplayedName + "\n");
                    pPara.AddText("\tDescription:\t" + cAttrDescription + "\n");
                    string lLevel;
                    if (this.IsCoreAttribute)
                        lLevel = "Core Attribute";
                    else
                        lLevel = "Instance Attribute";
                    pPara.AddText("\tAttr Level:\t" + lLevel + "\n");
                    if (this.cDisplayUnits != DISPLAY_UNITS.NATIVE)
                        pPara.AddText("\tDisplayed Units:\t" + this.cDisplayUnits.ToString().Replace("_", " ").Replace("display as ", "display as\n\t\t") + "\n");
                    if (this.cUserLevelRequiredForEdit >= 100)
                        pPara.AddText("\tUser Level Required:\tAdministrative access only\n");
                    else if (this.cUserLevelRequiredForEdit >= 50)
                        pPara.AddText("\tUser Level Required:\tLimited users can NOT access this attribute\n");
                    else
                        pPara.AddText("\tUser Level Required:\tAll user levels may access this attribute\n");
                    if (cFormat != string.Empty)
                        pPara.AddText("\tFormat Expression:\t" + cFormat + "\n");
                    pPara.AddText("\tAttr Type:\t" + cAttrType.ToString() + "\n");
                    pPara.AddText("\tDefault:\t" + cDefaultValue + "\n");
                    pPara.AddText("\tReadOnly:\t" + BoolToStr(this.ReadOnly) + "\n");
                    pPara.AddText("\tVisible:\t" + BoolToStr(this.cVisible) + "\n");
                    pPara.AddText("\tIncl When Subst:\t" + BoolToStr(this.IncludeWhenSubstituting) + "\n");
                    if (cEnumValues.Count > 0)
                    {
                        pPara.AddText("\tEnum Values:");
                        for (int lIndex = 0; lIndex < cEnumValues.Count; lIndex++)
                        {
                            // Later choices get an extra tab so they start in the value column
                            // under the first one.
                            if (lIndex != 0)
                                pPara.AddText("\t");
                            pPara.AddText("\t" + cEnumValues[lIndex] + "  (" + cEnumValueDescription[lIndex] + ")\n");
                        }
                    }

                }
            }
            /// <summary>
            /// Maps the attribute type to the column type used by BuildDataColumn: length, float,
            /// circumference, diameter, tracker X/Z/A and setting depth become Double; integer,
            /// year and plus-minus become Int32; boolean becomes Boolean. Dates, times and every
            /// type not listed, such as enumerated or color, stay string.
            /// </summary>
            public Type GetAttrType()
            {
                Type type = typeof(string);

                switch (cAttrType)
                {
                    case ATTR_TYPE.ARBITRARY_LENGTH:
                    case ATTR_TYPE.FLOAT:
                    case ATTR_TYPE.CALCULATED_CIRCUMFERENCE:
                    case ATTR_TYPE.CONDUCTOR_DIAMETER:
                    case ATTR_TYPE.TRACKERX:
                    case ATTR_TYPE.TRACKERZ:
                    case ATTR_TYPE.TRACKERA:
                    case ATTR_TYPE.SETTING_DEPTH:
                        type = typeof(Double);
                        break;
                    case ATTR_TYPE.BOOLEAN:
                        type = typeof(Boolean);
                        break;
                    case ATTR_TYPE.DATE:
                        type = typeof(string);
                        break;
                    case ATTR_TYPE.TIME:
                        type = typeof(string);
                        break;
                    case ATTR_TYPE.DATE_TIME:
                        type = typeof(string);
                        break;
                    case ATTR_TYPE.INTEGER:
                    case ATTR_TYPE.YEAR:
                    case ATTR_TYPE.PLUSMINUS:
                        type = typeof(Int32);
                        break;
                    default:
                        type = typeof(string);
                        break;
                }
                return type;
            }

            public enum ATTR_TYPE
            {
                STRING, BOOLEAN, INTEGER, FLOAT, ENUMERATED, YEAR, DATE, TIME, DATE_TIME,
                HEIGHT_ABOVE_GROUND, ARBITRARY_LENGTH, CALCULATED_CIRCUMFERENCE, CONDUCTOR_DIAMETER, TRACKERX, TRACKERZ, TRACKERA,
                PLUSMINUS, COLOR, CHILD_MATERIAL_NAME,
                TENSION_TABLE, SAG_TABLE, MOMENT_TABLE, BUCKLING_TABLE, THICKNESS_TABLE, URI, CONCRETE_POLE_CLASS,
                SHAPE_DEFINITION,
                SETTING_DEPTH,
                TRACKERY, AREA, HVDistRatio, DUPLICATE_SCE, COUNT_DISPLAY_ONLY, PARENT_NAME_WITH_GUID, INDEXED_CHILD_NAME, MOUNT_ON, GUID
            };

            public enum PHOTO_MEASURE_TASK_TYPE
            {
                HEIGHT_ABOVE_GROUND,
                SET_BURY_DEPTH,
                ARBITRARY_LENGTH,
                CIRCUMFERENCE,
                CONDUCTOR_DIAMETER,
                ANGLE,
                NONE
            };
            public enum PHOTO_MEASURE_UNITS
            {
                UNITS_INCHES,
                UNITS_FEET_AND_INCHES,
                UNITS_FEET,
                UNITS_METERS,
                UNITS_DEGREES,
                UNITS_RADIANS
            }
            /// <summary>
            /// Each member names the stored unit and the shown unit in both conventions;
            /// dimensionless is a second name with the same value as
            /// store_as_ONE_display_as_indeterminate.
            /// </summary>
            public enum DISPLAY_UNITS
            {
                NATIVE,
                store_as_INCHES_display_as_INCHES_or_MILLIMETERS,
                store_as_INCHES_display_as_INCHES_or_CENTIMETERS,
                store_as_INCHES_display_as_FEET_or_METERS,
                store_as_POUNDS_display_as_POUNDS_or_KILOGRAMS,
                store_as_POUNDS_display_as_POUNDS_or_NEWTONS,
                store_as_RADIANS_display_as_DEGREES,
                store_as_RADIANS_display_as_DEGREES_SIGNED,
                store_as_POUNDS_PER_IN_display_as_POUNDS_PER_FT_or_KILOGRAMS_PER_METER,
                store_as_PSF_display_as_PSF_or_PASCAL,
                store_as_POUNDS_PER_CUBIC_INCH_display_as_POUNDS_PER_CUBIC_FOOT_or_KILOGRAMS_PER_CUBIC_METER,
                store_as_HEIGHT_from_BUTT_in_INCHES_display_as_HEIGHT_FROM_GL_in_INCHES_or_CENTIMETERS,
                store_as_HEIGHT_from_BUTT_in_INCHES_display_as_HEIGHT_from_GL_in_FEET_or_METERS,
                store_as_RADIUS_IN_INCHES_display_as_CIRCUMFERENCE_IN_INCHES_or_CENTIMETERS,
                store_as_PSI_display_as_PSI_or_KILOPASCAL,
                store_as_FAHRENHEIT_display_as_FAHRENHEIT_or_CELSIUS,
                store_as_MILES_PER_HOUR_display_as_MILES_PER_HOUR_or_KILOMETERS_PER_HOUR,
                store_as_PERCENT_0_TO_1_display_as_PERCENT_0_TO_100,
                store_as_PERCENT_0_TO_100_display_as_INVERSE_PERCENT_0_TO_100,
                store_as_THERMAL_COEFFICIENT,
                store_as_CREEP_COEFFICIENT,
                store_as_FTLBS_display_as_FTLBS_or_NEWTONMETERS,
                store_as_IN2_display_as_IN2_or_CM2,
                store_as_IN4_display_as_IN4_or_CM4,
                store_as_SQINPERIN_display_as_SQINPERFOOT_or_SQCMPERMETER,
                store_as_INCHES_PERSEC_PERSEC_display_as_FEET_PERSEC_PERSEC_or_METERS_PERSEC_PERSEC,
                INVERTED,
                store_as_ONE_display_as_indeterminate,
                dimensionless = store_as_ONE_display_as_indeterminate
            }
            /// <summary>
            /// One setting for the whole process, read by every conversion below. Only the setter
            /// also switches CorvusImageControl.gOffsetUnitsMetric, so the convention should be
            /// changed through this property.
            /// </summary>
            public static UNITS_CONVENTION UnitsConvention
            {
                set
                {
                    gUnitsConvention = value;
                    CorvusImageControl.gOffsetUnitsMetric = gUnitsConvention == UNITS_CONVENTION.METRIC;
                }
                get { return gUnitsConvention; }
            }
            static UNITS_CONVENTION gUnitsConvention = UNITS_CONVENTION.ENGLISH;
            public enum UNITS_CONVENTION
            {
                ENGLISH,
                METRIC
            }
            /// <summary>
            /// Rewrites unit tags in a label only under METRIC, as an exact, case-sensitive
            /// substring replacement; units without a case below pass through unchanged. When the
            /// parameter is ENGLISH the static UnitsConvention is asserted to be ENGLISH as well.
            /// </summary>
            public static string UpdateDisplayedNameUnits(UNITS_CONVENTION pUnitsConvention, DISPLAY_UNITS pDisplayUnits, string pDisplayedName)
            {
                if (pUnitsConvention == UNITS_CONVENTION.METRIC)
                {
                    switch (pDisplayUnits)
                    {
                        case DISPLAY_UNITS.store_as_POUNDS_display_as_POUNDS_or_KILOGRAMS:
                            // Example: "Tension (lbs)" becomes "Tension (kg)"; a label without the
                            // exact "(lbs)" tag is returned as is.
                            pDisplayedName = pDisplayedName.Replace("(lbs)", "(kg)");
                            break;
                        case DISPLAY_UNITS.store_as_POUNDS_display_as_POUNDS_or_NEWTONS:
                            pDisplayedName = pDisplayedName.Replace("(lbs)", "(N)");
                            break;
                        case DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_MILLIMETERS:
                            pDisplayedName = pDisplayedName.Replace("(in)", "(mm)");
                            break;
                        case DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS:
                            pDisplayedName = pDisplayedName.Replace("(in)", "(cm)");
                            break;
                        case DISPLAY_UNITS.store_as_INCHES_display_as_FEET_or_METERS:
                            pDisplayedName = pDisplayedName.Replace("(ft)", "(m)");
                            break;
                        case DISPLAY_UNITS.store_as_POUNDS_PER_IN_display_as_POUNDS_PER_FT_or_KILOGRAMS_PER_METER:
                            pDisplayedName = pDisplayedName.Replace("(lbs/ft)", "(kg/m)");
                            break;

                        case DISPLAY_UNITS.store_as_POUNDS_PER_CUBIC_INCH_display_as_POUNDS_PER_CUBIC_FOOT_or_KILOGRAMS_PER_CUBIC_METER:
                            pDisplayedName = pDisplayedName.Replace("(lb/ft^3)", "(kg/m^3)");
                            break;
                        case DISPLAY_UNITS.store_as_HEIGHT_from_BUTT_in_INCHES_display_as_HEIGHT_FROM_GL_in_INCHES_or_CENTIMETERS:
                            pDisplayedName = pDisplayedName.Replace("(in)", "(cm)");
                            break;
                        case DISPLAY_UNITS.store_as_HEIGHT_from_BUTT_in_INCHES_display_as_HEIGHT_from_GL_in_FEET_or_METERS:
                            pDisplayedName = pDisplayedName.Replace("(ft)", "(m)");
                            break;
                        case DISPLAY_UNITS.store_as_RADIUS_IN_INCHES_display_as_CIRCUMFERENCE_IN_INCHES_or_CENTIMETERS:
                            pDisplayedName = pDisplayedName.Replace("(in)", "(cm)");
                            break;
                        case DISPLAY_UNITS.store_as_PSI_display_as_PSI_or_KILOPASCAL:
                            pDisplayedName = pDisplayedName.Replace("(psi)", "(kPa)");
                            break;
                        case DISPLAY_UNITS.store_as_FAHRENHEIT_display_as_FAHRENHEIT_or_CELSIUS:
                            pDisplayedName = pDisplayedName.Replace("(°f)", "(°c)");
                            break;
                        case DISPLAY_UNITS.store_as_PSF_display_as_PSF_or_PASCAL:
                            pDisplayedName = pDisplayedName.Replace("(lb/ft^2)", "(Pa)");
                            break;

                        case DISPLAY_UNITS.store_as_MILES_PER_HOUR_display_as_MILES_PER_HOUR_or_KILOMETERS_PER_HOUR:
                            pDisplayedName = pDisplayedName.Replace("(mph)", "(kph)");
                            break;

                        case DISPLAY_UNITS.store_as_CREEP_COEFFICIENT:
                            pDisplayedName = pDisplayedName.Replace("((in/in)/lb)", "((m/m)/N)");
                            break;

                        case DISPLAY_UNITS.store_as_THERMAL_COEFFICIENT:
                            pDisplayedName = pDisplayedName.Replace("((in/in)/°f)", "((m/m)/°c)");
                            break;
                        case DISPLAY_UNITS.store_as_FTLBS_display_as_FTLBS_or_NEWTONMETERS:
                            pDisplayedName = pDisplayedName.Replace("(ft-lb)", "(N-m)");
                            break;
                        case DISPLAY_UNITS.store_as_IN4_display_as_IN4_or_CM4:
                            pDisplayedName = pDisplayedName.Replace("(in^4)", "(cm^4)");
                            break;
                        case DISPLAY_UNITS.store_as_IN2_display_as_IN2_or_CM2:
                            pDisplayedName = pDisplayedName.Replace("(in^2)", "(cm^2)");
                            break;
                        case DISPLAY_UNITS.store_as_SQINPERIN_display_as_SQINPERFOOT_or_SQCMPERMETER:
                            pDisplayedName = pDisplayedName.Replace("(in^2/ft)", "(cm^2/m)");
                            break;
                        case DISPLAY_UNITS.store_as_INCHES_PERSEC_PERSEC_display_as_FEET_PERSEC_PERSEC_or_METERS_PERSEC_PERSEC:
                            pDisplayedName = pDisplayedName.Replace("(ft/s/s)", "(m/s/s)");
                            break;
                    }
                    return pDisplayedName;
                }
                OBRAVOMain.DebugAssert(UnitsConvention == UNITS_CONVENTION.ENGLISH, "Assert Fails", "UpdateDisplayedNameUnits", 2959);
                return pDisplayedName;
            }

            /// <summary>
            /// Plain conversion with no tip or reference offset.
            /// </summary>
            public static double DisplayedToStored(DISPLAY_UNITS pDispUnits, OBRAVOPole pPole, double pDval)
            {
                return DisplayedToStored(pDispUnits, pPole, pDval, false, false);
            }


            /// <summary>
            /// Converts a value the user typed into the stored unit; each case reverses the
            /// matching case of StoredToDisplayed, apart from the tip and reference options, which
            /// only this method has. Units without a case, such as NATIVE, pass through unchanged.
            /// </summary>
            public static double DisplayedToStored(DISPLAY_UNITS pDispUnits, OBRAVOPole pPole, double pDval, bool pMeasureFromTip, bool pMeasureFromRef)
            {
                double lSD = 0;
                // Measuring from the tip of a multi-pole structure uses its first active child
                // pole for length and setting depth; if no child is active, pPole stays null and
                // the 540 fallback length is used below.
                if ((pMeasureFromTip) && (pPole is OBRAVOMultiPoleStructure))
                {
                    OBRAVOMultiPoleStructure lMP = pPole as OBRAVOMultiPoleStructure;
                    pPole = null;
                    foreach (OBRAVOElement lE in lMP.Children)
                    {
                        if (lE is OBRAVOPole)
                        {
                            OBRAVOPole lP = lE as OBRAVOPole;
                            if (lP.ActiveVersion)
                            {
                                pPole = lP;
                                lSD = pPole.SettingDepth;
                                break;
                            }
                        }
                    }
                }
                switch (pDispUnits)
                {
                    case DISPLAY_UNITS.store_as_RADIANS_display_as_DEGREES:
                        // DegreesToRadians normalises to the range 0 to 2π, so -90 degrees is
                        // stored as 3π/2.
                        pDval = DegreesToRadians(pDval);
                        break;
                    case DISPLAY_UNITS.store_as_RADIANS_display_as_DEGREES_SIGNED:
                        pDval = DegreesToRadians(pDval);
                        // Example: 270 degrees becomes 3π/2, which is above π, so -π/2 is stored.
                        if (pDval > Math.PI)
                            pDval -= 2 * Math.PI;
                        break;
                    case DISPLAY_UNITS.store_as_POUNDS_display_as_POUNDS_or_KILOGRAMS:
                        if (UnitsConvention == UNITS_CONVENTION.METRIC)
                            pDval = KilogramsToPounds(pDval);
                        break;
                    case DISPLAY_UNITS.store_as_POUNDS_display_as_POUNDS_or_NEWTONS:
                        if (UnitsConvention == UNITS_CONVENTION.METRIC)
                            pDval = NewtonsToPounds(pDval);
                        break;
                    case DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS:
                        if (UnitsConvention == UNITS_CONVENTION.METRIC)
                            pDval = CentimetersToInches(pDval);
                        break;
                    case DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_MILLIMETERS:
                        if (UnitsConvention == UNITS_CONVENTION.METRIC)
                            pDval = MillimetersToInches(pDval);
                        break;
                    case DISPLAY_UNITS.store_as_INCHES_display_as_FEET_or_METERS:
                        // ENGLISH: 30 ft becomes 360 in; METRIC: meters are divided by 0.0254 to
                        // reach inches.
                        switch (UnitsConvention)
                        {
                            case UNITS_CONVENTION.ENGLISH:
                                pDval = FeetToInches(pDval);
                                break;
                            case UNITS_CONVENTION.METRIC:
                                pDval = MetersToInches(pDval);
                                break;
                        }
                        break;
                    case DISPLAY_UNITS.store_as_POUNDS_PER_IN_display_as_POUNDS_PER_FT_or_KILOGRAMS_PER_METER:
                        switch (UnitsConvention)
                        {
                            case UNITS_CONVENTION.ENGLISH:
                                pDval = PoundsPerFootToPoundsPerInch(pDval);
                                break;
                            case UNITS_CONVENTION.METRIC:
                                pDval = KilogramsPerMeterToPoundsPerInch(pDval);
                                break;
                        }
                        break;
                    case DISPLAY_UNITS.store_as_POUNDS_PER_CUBIC_INCH_display_as_POUNDS_PER_CUBIC_FOOT_or_KILOGRAMS_PER_CUBIC_METER:
                        switch (UnitsConvention)
                        {
                            case UNITS_CONVENTION.ENGLISH:
                                // ENGLISH divides by 12 cubed, 1728, to go from per cubic foot to
                                // per cubic inch; METRIC divides by the same constant
                                // StoredToDisplayed multiplies by.
                                pDval = pDval / Math.Pow(12, 3);
                                break;
                            case UNITS_CONVENTION.METRIC:
                                pDval = pDval / 27679.9;
                                break;
                        }
                        break;
                    // The value is first brought to inches. From the tip it is added to the pole
                    // length less lSD, so entries above the tip are negative. Otherwise setting
                    // depth is added, zero for a multi-pole structure, and the reference height
                    // when measuring from the reference.
                    case DISPLAY_UNITS.store_as_HEIGHT_from_BUTT_in_INCHES_display_as_HEIGHT_FROM_GL_in_INCHES_or_CENTIMETERS:
                        if (UnitsConvention == UNITS_CONVENTION.METRIC)
                            pDval = CentimetersToInches(pDval);
                        if (pMeasureFromTip)
                        {
                            // Example: -60 in from the tip of a 480 in pole with lSD 0 is stored
                            // as 420 in; without a pole, 540 in is used as the length.
                            double lPoleLength = 540; if (pPole != null) lPoleLength = pPole.TotalLength;
                            lPoleLength = lPoleLength - lSD;
                            pDval = lPoleLength + pDval;
                        }
                        else
                        {
                            double lBurialDepth = 0; if (pPole != null) lBurialDepth = pPole.SettingDepth;
                            if (pPole is OBRAVOMultiPoleStructure)
                                lBurialDepth = 0;
                            pDval += lBurialDepth;
                            if (pMeasureFromRef)
                                pDval = PoleSideView.gReferenceHeightIn + pDval;
                        }
                        break;
                    case DISPLAY_UNITS.store_as_HEIGHT_from_BUTT_in_INCHES_display_as_HEIGHT_from_GL_in_FEET_or_METERS:
                        if (UnitsConvention == UNITS_CONVENTION.METRIC)
                            pDval = MetersToFeet(pDval);
                        // METRIC first turns meters into feet, so multiplying by 12 yields inches
                        // in both conventions. Example: 29 ft with a setting depth of 72 in gives
                        // 348 + 72 = 420 in stored.
                        pDval *= 12;
                        if (pMeasureFromTip)
                        {
                            double lPoleLength = 540; if (pPole != null) lPoleLength = pPole.TotalLength;
                            lPoleLength = lPoleLength - lSD;
                            pDval = lPoleLength + pDval;
                        }
                        else
                        {
                            double lBurialDepth = 0; if (pPole != null) lBurialDepth = pPole.SettingDepth;
                            if (pPole is OBRAVOMultiPoleStructure)
                                lBurialDepth = 0;
                            pDval += lBurialDepth;
                            if (pMeasureFromRef)
                                pDval = PoleSideView.gReferenceHeightIn + pDval;
                        }
                        break;
                    case DISPLAY_UNITS.store_as_RADIUS_IN_INCHES_display_as_CIRCUMFERENCE_IN_INCHES_or_CENTIMETERS:
                        if (UnitsConvention == UNITS_CONVENTION.METRIC)
                            pDval = CentimetersToInches(pDval);
                        // Circumference to radius: 31.4159 in displayed is stored as 5 in.
                        pDval /= (2 * Math.PI);
                        break;
                    case DISPLAY_UNITS.store_as_PERCENT_0_TO_1_display_as_PERCENT_0_TO_100:
                        // Example: 45 displayed is stored as 0.45.
                        pDval = pDval / 100.0;
                        break;

                    case DISPLAY_UNITS.store_as_PERCENT_0_TO_100_display_as_INVERSE_PERCENT_0_TO_100:
                        // The same formula is used in both directions, so 30 and 70 map onto each
                        // other.
                        pDval = 100.0 - pDval;
                        break;
                    case DISPLAY_UNITS.store_as_PSF_display_as_PSF_or_PASCAL:
                        if (UnitsConvention == UNITS_CONVENTION.METRIC)
                            pDval = PascalToPoundsPerSquareFoot(pDval);
                        break;
                    case DISPLAY_UNITS.store_as_PSI_display_as_PSI_or_KILOPASCAL:
                        if (UnitsConvention == UNITS_CONVENTION.METRIC)
                            pDval = KilopascalToPSI(pDval);
                        break;
                    case DISPLAY_UNITS.store_as_FTLBS_display_as_FTLBS_or_NEWTONMETERS:
                        if (UnitsConvention == UNITS_CONVENTION.METRIC)
                            pDval = NewtonMetersToFootPounds(pDval);
                        break;
                    case DISPLAY_UNITS.store_as_IN4_display_as_IN4_or_CM4:
                        if (UnitsConvention == UNITS_CONVENTION.METRIC)
                            pDval = CM4toIN4(pDval);
                        break;
                    case DISPLAY_UNITS.store_as_IN2_display_as_IN2_or_CM2:
                        if (UnitsConvention == UNITS_CONVENTION.METRIC)
                            pDval = CM2toIN2(pDval);
                        break;
                    case DISPLAY_UNITS.store_as_SQINPERIN_display_as_SQINPERFOOT_or_SQCMPERMETER:
                        switch (UnitsConvention)
                        {
                            case UNITS_CONVENTION.ENGLISH:
                                // Reverses StoredToDisplayed step by step: ENGLISH divides by 12,
                                // METRIC divides by 6.4516, 0.3048 and 12 in the opposite order of
                                // its multiplications.
                                pDval = pDval / 12.0;
                                break;
                            case UNITS_CONVENTION.METRIC:
                                pDval = pDval / 6.4516;
                                pDval = pDval / 0.3048;
                                pDval = pDval / 12.0;
                                break;
                        }
                        break;

                    case DISPLAY_UNITS.store_as_FAHRENHEIT_display_as_FAHRENHEIT_or_CELSIUS:
                        if (UnitsConvention == UNITS_CONVENTION.METRIC)
                            pDval = CelsiusToFahrenheit(pDval);
                        break;
                    case DISPLAY_UNITS.store_as_MILES_PER_HOUR_display_as_MILES_PER_HOUR_or_KILOMETERS_PER_HOUR:
                        if (UnitsConvention == UNITS_CONVENTION.METRIC)
                            pDval = KilometersPerHourMilesPerHour(pDval);
                        break;
                    case DISPLAY_UNITS.store_as_CREEP_COEFFICIENT:
                        // Multiplies by the same factor StoredToDisplayed divides by, so the two
                        // directions round-trip.
                        if (UnitsConvention == UNITS_CONVENTION.METRIC)
                            pDval *= 4.4482216;
                        break;
                    case DISPLAY_UNITS.store_as_THERMAL_COEFFICIENT:
                        // Divides by the same factor StoredToDisplayed multiplies by.
                        if (UnitsConvention == UNITS_CONVENTION.METRIC)
                            pDval /= (1.8);
                        break;
                    case DISPLAY_UNITS.store_as_INCHES_PERSEC_PERSEC_display_as_FEET_PERSEC_PERSEC_or_METERS_PERSEC_PERSEC:
                        // METRIC converts meters to feet, then both conventions divide by 12.
                        if (UnitsConvention == UNITS_CONVENTION.METRIC)
                            pDval = MetersToFeet(pDval) / 12;
                        else
                            pDval /= 12;
                        break;
                    case DISPLAY_UNITS.INVERTED:
                        // The reciprocal is its own inverse, so both directions use it: 4 becomes
                        // 0.25. A zero input gives infinity, which is returned as 0.
                        try
                        {
                            pDval = 1/pDval;
                            if (double.IsInfinity(pDval))
                                return 0;
                        }
                        catch
                        {
                            pDval = double.MaxValue;
                            return pDval;
                        }
                        break;
                }
                return pDval;
            }

            /// <summary>
            /// Converts a stored value into the unit shown for the current convention. Height cases
            /// use the pole only for its setting depth; there are no tip or reference options in
            /// this direction.
            /// </summary>
            public static double StoredToDisplayed(DISPLAY_UNITS pDispUnits, OBRAVOPole pPole, double pDval)
            {
                switch (pDispUnits)
                {
                    case DISPLAY_UNITS.store_as_RADIANS_display_as_DEGREES:
                        pDval = RadiansToDegrees(pDval);
                        // Rounding to two decimals lets a value just under a full turn show as 0:
                        // 359.996 rounds to 360.00 and displays 0.
                        if (Math.Round(pDval, 2) >= 360) pDval = 0;
                        break;
                    case DISPLAY_UNITS.store_as_RADIANS_display_as_DEGREES_SIGNED:
                        pDval = RadiansToDegrees(pDval);
                        if (Math.Round(pDval, 2) >= 360) pDval = 0;
                        // Example: -π/2 stored becomes 270 after normalising, which is above 180,
                        // so -90 is shown.
                        if (pDval > 180)
                            pDval = -360 + pDval;
                        break;
                    case DISPLAY_UNITS.store_as_POUNDS_display_as_POUNDS_or_KILOGRAMS:
                        if (UnitsConvention == UNITS_CONVENTION.METRIC)
                            pDval = PoundsToKilograms(pDval);
                        break;
                    case DISPLAY_UNITS.store_as_POUNDS_display_as_POUNDS_or_NEWTONS:
                        if (UnitsConvention == UNITS_CONVENTION.METRIC)
                            pDval = PoundsToNewtons(pDval);
                        break;
                    case DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS:
                        if (UnitsConvention == UNITS_CONVENTION.METRIC)
                            pDval = InchesToCentimeters(pDval);
                        break;
                    case DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_MILLIMETERS:
                        if (UnitsConvention == UNITS_CONVENTION.METRIC)
                            pDval = InchesToMillimeters(pDval);
                        break;
                    case DISPLAY_UNITS.store_as_INCHES_display_as_FEET_or_METERS:
                        switch (UnitsConvention)
                        {
                            case UNITS_CONVENTION.ENGLISH:
                                pDval = InchesToFeet(pDval);
                                break;
                            case UNITS_CONVENTION.METRIC:
                                pDval = InchesToMeters(pDval);
                                break;
                        }
                        break;
                    case DISPLAY_UNITS.store_as_POUNDS_PER_IN_display_as_POUNDS_PER_FT_or_KILOGRAMS_PER_METER:
                        switch (UnitsConvention)
                        {
                            case UNITS_CONVENTION.ENGLISH:
                                pDval = PoundsPerInchToPoundsPerFoot(pDval);
                                break;
                            case UNITS_CONVENTION.METRIC:
                                pDval = PoundsPerInchToKilogramsPerMeter(pDval);
                                break;
                        }
                        break;
                    case DISPLAY_UNITS.store_as_POUNDS_PER_CUBIC_INCH_display_as_POUNDS_PER_CUBIC_FOOT_or_KILOGRAMS_PER_CUBIC_METER:
                        switch (UnitsConvention)
                        {
                            case UNITS_CONVENTION.ENGLISH:
                                pDval = pDval * Math.Pow(12, 3);
                                break;
                            case UNITS_CONVENTION.METRIC:
                                pDval = pDval * 27679.9;
                                break;
                        }
                        break;
                    case DISPLAY_UNITS.store_as_HEIGHT_from_BUTT_in_INCHES_display_as_HEIGHT_FROM_GL_in_INCHES_or_CENTIMETERS:
                        {
                            // This inches variant subtracts setting depth for any pole, including
                            // a multi-pole structure.
                            double lBurialDepth = 0; if (pPole != null) lBurialDepth = pPole.SettingDepth;
                            pDval -= lBurialDepth;
                            if (UnitsConvention == UNITS_CONVENTION.METRIC)
                                pDval = InchesToCentimeters(pDval);
                            break;
                        }
                    case DISPLAY_UNITS.store_as_HEIGHT_from_BUTT_in_INCHES_display_as_HEIGHT_from_GL_in_FEET_or_METERS:
                        {
                            // Setting depth is zeroed for a multi-pole structure. Example: 420 in
                            // stored with a setting depth of 72 in gives (420 - 72) / 12 = 29 ft,
                            // or 8.839 m under METRIC.
                            double lBurialDepth = 0; if (pPole != null) lBurialDepth = pPole.SettingDepth;
                            if (pPole is OBRAVOMultiPoleStructure)
                                lBurialDepth = 0;
                            pDval -= lBurialDepth;
                            pDval /= 12;
                            if (UnitsConvention == UNITS_CONVENTION.METRIC)
                                pDval = FeetToMeters(pDval);
                            break;
                        }
                    case DISPLAY_UNITS.store_as_PSF_display_as_PSF_or_PASCAL:
                        if (UnitsConvention == UNITS_CONVENTION.METRIC)
                            pDval = PoundsPerSquareFootToPascal(pDval);
                        break;
                    case DISPLAY_UNITS.store_as_RADIUS_IN_INCHES_display_as_CIRCUMFERENCE_IN_INCHES_or_CENTIMETERS:
                        // Radius to circumference: a 5 in radius shows as 31.4159 in, or 79.796 cm
                        // under METRIC.
                        pDval *= (2 * Math.PI);
                        if (UnitsConvention == UNITS_CONVENTION.METRIC)
                            pDval = InchesToCentimeters(pDval);
                        break;
                    case DISPLAY_UNITS.store_as_PSI_display_as_PSI_or_KILOPASCAL:
                        if (UnitsConvention == UNITS_CONVENTION.METRIC)
                            pDval = PSItoKilopascal(pDval);
                        break;
                    case DISPLAY_UNITS.store_as_FTLBS_display_as_FTLBS_or_NEWTONMETERS:
                        if (UnitsConvention == UNITS_CONVENTION.METRIC)
                            pDval = FootPoundsToNewtonMeters(pDval);
                        break;
                    case DISPLAY_UNITS.store_as_IN4_display_as_IN4_or_CM4:
                        if (UnitsConvention == UNITS_CONVENTION.METRIC)
                            pDval = IN4toCM4(pDval);
                        break;
                    case DISPLAY_UNITS.store_as_IN2_display_as_IN2_or_CM2:
                        if (UnitsConvention == UNITS_CONVENTION.METRIC)
                            pDval = IN2toCM2(pDval);
                        break;
                    case DISPLAY_UNITS.store_as_SQINPERIN_display_as_SQINPERFOOT_or_SQCMPERMETER:
                        switch (UnitsConvention)
                        {
                            case UNITS_CONVENTION.ENGLISH:
                                pDval *= 12.0;
                                break;
                            case UNITS_CONVENTION.METRIC:
                                // Example under METRIC: 1 stored becomes 12, then 3.6576, then
                                // about 23.597 displayed.
                                pDval *= 12;
                                pDval *= 0.3048;
                                pDval *= 6.4516;
                                break;
                        }
                        break;
                    case DISPLAY_UNITS.store_as_PERCENT_0_TO_1_display_as_PERCENT_0_TO_100:
                        pDval = pDval * 100.0;
                        break;

                    case DISPLAY_UNITS.store_as_PERCENT_0_TO_100_display_as_INVERSE_PERCENT_0_TO_100:
                        pDval = 100.0 - pDval;
                        break;

                    case DISPLAY_UNITS.store_as_FAHRENHEIT_display_as_FAHRENHEIT_or_CELSIUS:
                        if (UnitsConvention == UNITS_CONVENTION.METRIC)
                            pDval = FahrenheitToCelsius(pDval);
                        break;
                    case DISPLAY_UNITS.store_as_MILES_PER_HOUR_display_as_MILES_PER_HOUR_or_KILOMETERS_PER_HOUR:
                        if (UnitsConvention == UNITS_CONVENTION.METRIC)
                            pDval = MilesPerHourToKilometersPerHour(pDval);
                        break;
                    case DISPLAY_UNITS.store_as_CREEP_COEFFICIENT:
                        if (UnitsConvention == UNITS_CONVENTION.METRIC)
                            pDval /= 4.4482216;
                        break;
                    case DISPLAY_UNITS.store_as_THERMAL_COEFFICIENT:
                        if (UnitsConvention == UNITS_CONVENTION.METRIC)
                            pDval *= (1.8);
                        break;
                    case DISPLAY_UNITS.store_as_INCHES_PERSEC_PERSEC_display_as_FEET_PERSEC_PERSEC_or_METERS_PERSEC_PERSEC:
                        if (UnitsConvention == UNITS_CONVENTION.METRIC)
                            pDval = FeetToMeters(pDval * 12);
                        else
                            pDval *= 12;
                        break;
                    case DISPLAY_UNITS.INVERTED:
                        try
                        {
                            pDval = 1 / pDval;
                            if (double.IsInfinity(pDval))
                                return 0;
                        }
                        catch
                        {
                            pDval = double.MaxValue;
                            return pDval;
                        }
                        break;
                }
                return pDval;
            }

            /// <summary>
            /// Column name and type come from the attribute name and GetAttrType.
            /// </summary>
            public DataColumn BuildDataColumn()
            {
                return new DataColumn(MakeCLScompliantName(cAttrName), GetAttrType());
            }
            /// <summary>
            /// Spaces become underscores and a leading digit gets a "V_" prefix: "3 Phase Load"
            /// becomes "V_3_Phase_Load". An empty name throws IndexOutOfRangeException on pName[0].
            /// </summary>
            static public string MakeCLScompliantName(string pName)
            {
                pName = pName.Replace(' ', '_');
                char lFirstChar = pName[0];
                if ((lFirstChar >= '0') && (lFirstChar <= '9'))
                    pName = "V_" + pName;
                return pName;
            }


            public static double InchesToFeet(double pInches) { return (pInches / 12.0); }
            public static double InchesToMillimeters(double pInches) { return (pInches * 25.4); }
            public static double InchesToCentimeters(double pInches) { return (pInches * 2.54); }
            public static double InchesToMeters(double pInches) { return (pInches * .0254); }
            public static double CentimetersToInches(double pCentimeters) { return (pCentimeters / 2.54); }
            public static double MillimetersToInches(double pMillimeters) { return (pMillimeters / 25.4); }
            public static double MetersToInches(double pMeters) { return (pMeters / .0254); }
            public static double FeetToInches(double pFeet) { return (pFeet * 12.0); }
            public static double FeetToMeters(double pFeet) { return (pFeet * .3048); }
            public static double MetersToFeet(double pMeters) { return (pMeters / .3048); }
            /// <summary>
            /// 1 lb becomes about 4.448 N; NewtonsToPounds multiplies by the same factor.
            /// </summary>
            public static double PoundsToNewtons(double pLbs) { return (pLbs / .2248089); }
            public static double NewtonsToPounds(double pNewtons) { return (pNewtons * .2248089); }
            public static double PoundsToKilograms(double pLbs) { return (pLbs * .45359237); }
            public static double KilogramsToPounds(double pKilograms) { return (pKilograms / .45359237); }
            public static double PoundsPerInchToPoundsPerFoot(double pLbsPerIn) { return (pLbsPerIn * 12); }
            public static double PoundsPerInchToKilogramsPerCentimeter(double pLbsPerIn) { return (PoundsToKilograms(pLbsPerIn) / 2.54); }
            public static double PoundsPerFootToPoundsPerInch(double pLbsPerFt) { return (pLbsPerFt / 12.0); }
            /// <summary>
            /// Pounds become kilograms, then dividing by 0.0254 m per inch gives per meter: 1 lb/in
            /// is about 17.858 kg/m.
            /// </summary>
            public static double PoundsPerInchToKilogramsPerMeter(double pLbsPerIn) { return ((PoundsToKilograms(pLbsPerIn)) / (2.54 / 100)); }
            /// <summary>
            /// Inverse of the method above: kilograms become pounds, then multiplying by 0.0254
            /// gives per inch.
            /// </summary>
            public static double KilogramsPerMeterToPoundsPerInch(double pKgPerMtr) { return KilogramsToPounds(pKgPerMtr) * 0.0254; }
            public static double PoundsPerSquareFootToPascal(double pPSF) { return (pPSF / .020885434273); }
            public static double PascalToPoundsPerSquareFoot(double pPa) { return (pPa * .020885434273); }
            public static double KilopascalToPSI(double pKpa) { return (pKpa / 6.89475729); }
            public static double PSItoKilopascal(double pPSI) { return (pPSI * 6.89475729); }
            public static double PoundsPerCubicFootToKgM3(double pLbsFt3) { return (pLbsFt3 * 16.0185); }
            public static double KgM3toPoundsPerCubicFoot(double pLbsFt3) { return (pLbsFt3 / 16.0185); }
            /// <summary>
            /// Normalises the result to the range 0 up to but not including 360: -π/2 gives -90,
            /// which becomes 270.
            /// </summary>
            public static double RadiansToDegrees(double pRadians)
            {
                double lRad = pRadians * 180.0 / Math.PI;
                while (lRad >= 360)
                    lRad -= 360;
                while (lRad < 0)
                    lRad += 360;
                return lRad;
            }
            /// <summary>
            /// Normalises to the range 0 up to but not including 2π: 450 degrees gives 5π/2, which
            /// becomes π/2.
            /// </summary>
            public static double DegreesToRadians(double pDegrees)
            {
                double lDeg = pDegrees * Math.PI / 180.0;
                while (lDeg >= (2 * Math.PI))
                    lDeg -= (2 * Math.PI);
                while (lDeg < 0)
                    lDeg += (2 * Math.PI);
                return lDeg;
            }

            public static double PoundsPerCubicFootToPoundsPerCubicInch(double pPoundsPerCubicFoot)
            { return pPoundsPerCubicFoot / 1728.0; }
            public static double PoundsPerCubicInchToPoundsPerCubicFoot(double pPoundsPerCubicInch)
            { return pPoundsPerCubicInch * 1728.0; }

            public static double FootPoundsToNewtonMeters(double pFtLbs) { return pFtLbs * 1.35582; }
            public static double NewtonMetersToFootPounds(double pNtnMtr) { return pNtnMtr / 1.35582; }

            /// <summary>
            /// Example: 100 °C gives 212 °F, and FahrenheitToCelsius maps 212 back to 100.
            /// </summary>
            public static double CelsiusToFahrenheit(double pCelsius) { return (pCelsius * 1.8) + 32; }
            public static double FahrenheitToCelsius(double pFahrenheit) { return (pFahrenheit - 32) / 1.8; }

            public static double MilesPerHourToKilometersPerHour(double pMph) { return (pMph * 1.609344); }
            public static double KilometersPerHourMilesPerHour(double pKph) { return (pKph / 1.609344); }

            /// <summary>
            /// 2.54 to the fourth power is about 41.62, so 1 in^4 becomes about 41.62 cm^4.
            /// </summary>
            public static double IN4toCM4(double pIN4){ double lCM = InchesToCentimeters(1); return pIN4 * Math.Pow(lCM, 4); }
            public static double CM4toIN4(double pCM4){ double lCM = InchesToCentimeters(1); return pCM4 / Math.Pow(lCM, 4); }

            /// <summary>
            /// 2.54 squared is 6.4516, so 1 in^2 becomes 6.4516 cm^2.
            /// </summary>
            public static double IN2toCM2(double pIN2) { return pIN2 * (2.54*2.54); }
            public static double CM2toIN2(double pCM2) { return pCM2 / (2.54*2.54); }
        }


    }

}
