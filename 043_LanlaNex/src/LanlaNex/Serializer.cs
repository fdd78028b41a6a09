/*
 * Records named, typed values and nested groups in a tree, and writes that tree to XML or reads it
 * back. A serializer holds a name-to-item dictionary plus a list of groups, and each group holds a
 * list of child serializers, so the tree alternates between the two classes. Callers use one
 * Exchange code path for both directions: in STORING mode they add items, and in LOADING mode
 * stored values are copied back into the ref arguments. SaveToXMLstream and LoadFromXMLstream map
 * each node to an element named after it, with values kept as strings and converted only on
 * exchange.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Collections.Specialized;

namespace LanlaNex
{
    /// <summary>
    /// A widely applicable diagnostic tool for serializing any object in XML format
    /// so that it can be quickly evaluated or tested.
    /// </summary>
    public class PPLSerializerGroup
    {
        /// <summary>
        /// The name of this group
        /// </summary>
        public string cName = string.Empty;

        /// <summary>
        /// A collection of the serialized subobjects of the calculation.
        /// </summary>
        public List<OBRAVOSerializer> cSubItems = new List<OBRAVOSerializer>();

        /// <summary>
        /// Creates a new instance of the group.
        /// </summary>
        /// <param name="pName">The name of the tag</param>
        public PPLSerializerGroup(string pName)
        {
            cName = pName;
        }

        /// <summary>
        /// Clears each child serializer before dropping the list, so the whole subtree under this
        /// group is emptied recursively.
        /// </summary>
        public void Clear()
        {
            foreach (OBRAVOSerializer ser in cSubItems)
            {
                ser.Clear();
            }
            cSubItems.Clear();
        }

        /// <summary>
        /// Writes one element named after the group and nests each child serializer's element
        /// inside it, in list order.
        /// </summary>
        public void SaveToXMLstream(XmlTextWriter pWriter)
        {
            pWriter.WriteStartElement(cName);

            foreach (OBRAVOSerializer ser in cSubItems)
            {
                ser.SaveToXMLstream(pWriter);
            }
            pWriter.WriteEndElement();
        }

        /// <summary>
        /// Expects the reader on the group's start tag and reads until the matching end tag. Each
        /// child element becomes a new serializer that loads itself and returns with the reader on
        /// its own end tag, so the loop resumes after that child; text and other non-element nodes
        /// are passed over. Children are appended, so loading into a non-empty group keeps the
        /// earlier children. The group's name is not taken from the tag; the caller sets it at
        /// construction.
        /// </summary>
        public void LoadFromXMLstream(XmlTextReader pReader)
        {
            OBRAVOMain.DebugAssert(pReader.NodeType == XmlNodeType.Element);

            // Add the receiving objects as specified.
            if (pReader.NodeType != XmlNodeType.Element)
            {
                throw new Exception("Expected new element tag");
            }
            else
            {
                string calcName = pReader.Name;

                // An empty tag such as <G/> has no end tag to wait for, so nothing more is read
                // and the group gets no children.
                if (!pReader.IsEmptyElement)
                {
                    while (!(pReader.NodeType == XmlNodeType.EndElement && pReader.Name == calcName))
                    {
                        // A document that ends before the matching end tag raises an exception
                        // here rather than leaving the loop waiting for a tag that never comes.
                        if (!pReader.Read()) throw new Exception("Unexpected end of XML");
                        if (pReader.NodeType != XmlNodeType.Whitespace)
                        {
                            if (pReader.NodeType == XmlNodeType.Element)
                            {
                                OBRAVOSerializer newItem = new OBRAVOSerializer(pReader.Name);
                                cSubItems.Add(newItem);
                                newItem.LoadFromXMLstream(pReader);
                            }
                        }
                    }
                }
            }
        }

    }

    /// <summary>
    /// A widely applicable diagnostic tool for serializing any object in XML format
    /// so that it can be quickly evaluated or tested.
    /// </summary>
    public class PPLSerializer
    {
        /// <summary>
        /// Chooses whether Exchange copies ref values into items (STORING) or copies items back
        /// into ref values (LOADING).
        /// </summary>
        public enum SERIALIZE_MODE
        {
            LOADING,
            STORING
        }

        /// <summary>
        /// The class instance name for this serialized item
        /// </summary>
        private string cName = string.Empty;

        /// <summary>
        /// Values keyed by name
        /// </summary>
        private Dictionary<string, SerializedItem> cItems = new Dictionary<string, SerializedItem>();

        /// <summary>
        /// A collection of the serialized subobjects of the calculation.
        /// </summary>
        private List<OBRAVOSerializerGroup> cSubItems = new List<OBRAVOSerializerGroup>();

        /// <summary>
        /// New serializers start in STORING. LoadFromXMLstream switches to LOADING, and the Mode
        /// setter pushes a change down the tree.
        /// </summary>
        private SERIALIZE_MODE cMode = SERIALIZE_MODE.STORING;

        /// <summary>
        /// Creates a new instance of the serializer.
        /// </summary>
        /// <param name="pName">The name of the tag</param>
        public PPLSerializer(string pName)
        {
            cName = pName;
        }

        /// <summary>
        /// Gets the name of the tag used to identify this element
        /// </summary>
        public string Name
        {
            get { return cName; }
        }

        /// <summary>
        /// Releases the stored values and sub items to free memory.
        /// </summary>
        public void Clear()
        {
            // Each group in turn clears its child serializers, so one call empties the whole
            // subtree below this node.
            cItems.Clear();
            foreach (OBRAVOSerializerGroup grp in cSubItems)
            {
                grp.Clear();
            }
            cSubItems.Clear();
        }

        /// <summary>
        /// Gets the list of contained values.
        /// </summary>
        public Dictionary<string, SerializedItem> Items
        {
            get
            {
                return cItems;
            }
        }

        /// <summary>
        /// Lets a caller tell a missing value apart from one that Exchange would leave unchanged in
        /// LOADING mode.
        /// </summary>
        public bool ContainsValue(string pKey)
        {
            return cItems.ContainsKey(pKey);
        }
        /// <summary>
        /// Gets the list of contained attached objects.
        /// </summary>
        public List<OBRAVOSerializerGroup> SubItems
        {
            get
            {
                return cSubItems;
            }
        }

        /// <summary>
        /// Gets or sets the mode for Exchange(name,value) operations, either loading or storing data.
        /// </summary>
        public SERIALIZE_MODE Mode
        {
            get { return cMode; }
            set
            {
                cMode = value;
                // Set our sub items to the same mode.
                foreach (OBRAVOSerializerGroup aGroup in cSubItems)
                {
                    // Each child's own setter repeats this loop, so one assignment on the root
                    // switches every serializer reachable through the groups.
                    foreach (OBRAVOSerializer aChild in aGroup.cSubItems)
                    {
                        aChild.Mode = value;
                    }
                }
            }
        }

        /// <summary>
        /// Produces output such as &lt;Node&gt;&lt;ATTRIBUTES&gt;&lt;VALUE NAME="Len"
        /// TYPE="Double"&gt;4.5&lt;/VALUE&gt;&lt;/ATTRIBUTES&gt;&lt;Grp&gt;...&lt;/Grp&gt;&lt;/Node&gt;:
        /// the values come first inside ATTRIBUTES, then one element per group. The ATTRIBUTES
        /// wrapper is left out when there are no items.
        /// </summary>
        public void SaveToXMLstream(XmlTextWriter pWriter)
        {
            // write the class name, then the list of items
            pWriter.WriteStartElement(cName);

            if (cItems.Count > 0)
            {
                pWriter.WriteStartElement("ATTRIBUTES");
                // If there are individual items, write them now, otherwise list the sub items.
                foreach (KeyValuePair<string, SerializedItem> item in cItems)
                {
                    pWriter.WriteStartElement("VALUE");
                    pWriter.WriteAttributeString("NAME", item.Key);
                    // TYPE holds the short type name, such as Double or Int32, which is the
                    // spelling the switch in LoadFromXMLstream matches.
                    pWriter.WriteAttributeString("TYPE", item.Value.cType.Name.ToString());
                    // The value is written as element content, and the writer escapes its markup
                    // characters.
                    pWriter.WriteString(item.Value.cValue);
                    pWriter.WriteEndElement();
                }
                pWriter.WriteEndElement();
            }

            foreach (OBRAVOSerializerGroup aGroup in cSubItems)
            {
                aGroup.SaveToXMLstream(pWriter);
            }

            pWriter.WriteEndElement();
        }

        /// <summary>
        /// Replaces this serializer's items, groups and name with the element under the reader, and
        /// sets LOADING mode so later Exchange calls read the loaded values. Expects the reader on
        /// a start tag other than ATTRIBUTES. It leaves the reader on the matching end tag, or on
        /// the tag itself when the element is empty.
        /// </summary>
        public void LoadFromXMLstream(XmlTextReader pReader)
        {
            cMode = SERIALIZE_MODE.LOADING;
            cItems.Clear();
            cSubItems.Clear();

            OBRAVOMain.DebugAssert(pReader.NodeType == XmlNodeType.Element);
            OBRAVOMain.DebugAssert(pReader.Name != "ATTRIBUTES");
            if (pReader.NodeType != XmlNodeType.Element)
            {
                throw new Exception("Unexpected node type.");
            }

            cName = pReader.Name;

            if (!pReader.IsEmptyElement)
            {
                while (!(pReader.NodeType == XmlNodeType.EndElement && pReader.Name == cName))
                {
                    if (!pReader.Read()) throw new Exception("Unexpected end of XML");
                    if (pReader.NodeType != XmlNodeType.Whitespace && pReader.NodeType == XmlNodeType.Element)
                    {
                        // The ATTRIBUTES block is read by its own loop up to its end tag; any
                        // other child element is treated as a group.
                        if (pReader.Name == "ATTRIBUTES")
                        {
                            // Load the attributes.

                            while (!(pReader.NodeType == XmlNodeType.EndElement && pReader.Name == "ATTRIBUTES"))
                            {
                                if (!pReader.Read()) throw new Exception("Unexpected end of XML");
                                // Whitespace and empty VALUE tags are skipped, so an empty <VALUE
                                // .../> adds no item; closing VALUE tags are skipped by the next
                                // check.
                                if (!pReader.IsEmptyElement && pReader.NodeType != XmlNodeType.Whitespace)
                                {
                                    if (!(pReader.NodeType == XmlNodeType.EndElement && pReader.Name == "VALUE"))
                                    {
                                        if (pReader.NodeType == XmlNodeType.Element && pReader.Name == "VALUE")
                                        {
                                            SerializedItem newVal = new SerializedItem();
                                            // Attributes are read by position, so NAME must come
                                            // first and TYPE second, which is the order
                                            // SaveToXMLstream writes them.
                                            OBRAVOMain.DebugAssert(pReader.AttributeCount == 2);

                                            string anAttrName = pReader.GetAttribute(0).Trim();
                                            // Known type names map to their types and an unknown
                                            // name is recorded as String. Only the type is
                                            // recorded here; the text stays a string until an
                                            // Exchange call converts it.
                                            switch (pReader.GetAttribute(1).Trim())
                                            {
                                                case "Int16":
                                                    newVal.cType = typeof(System.Int16);
                                                    break;
                                                case "Int32":
                                                    newVal.cType = typeof(System.Int32);
                                                    break;
                                                case "Single":
                                                    newVal.cType = typeof(System.Single);
                                                    break;
                                                case "Double":
                                                    newVal.cType = typeof(System.Double);
                                                    break;
                                                case "DateTime":
                                                    newVal.cType = typeof(System.DateTime);
                                                    break;
                                                case "String":
                                                    newVal.cType = typeof(System.String);
                                                    break;
                                                case "Byte":
                                                    newVal.cType = typeof(System.Byte);
                                                    break;
                                                case "Boolean":
                                                    newVal.cType = typeof(System.Boolean);
                                                    break;
                                                default:
                                                    newVal.cType = typeof(System.String);
                                                    break;
                                            }

                                            // Moves to the VALUE content; when it is text it
                                            // becomes the trimmed value, otherwise the value stays
                                            // empty.
                                            if (!pReader.Read()) throw new Exception("Unexpected end of XML");
                                            if (pReader.NodeType == XmlNodeType.Text)
                                            {
                                                newVal.cValue = pReader.Value.Trim();
                                            }

                                            // Dictionary.Add throws on a NAME repeated within this
                                            // element, which aborts the load.
                                            cItems.Add(anAttrName, newVal);
                                        }
                                    }
                                }

                            }

                        }
                        else
                        {
                            // Add the receiving objects as specified.
                            OBRAVOSerializerGroup newChild = AddChildGroup(pReader.Name);
                            // Any element other than ATTRIBUTES becomes a named group appended to
                            // this serializer, and the group reads its own children up to its end
                            // tag.
                            newChild.LoadFromXMLstream(pReader);
                        }
                    }
                }
            }
        }

        public OBRAVOSerializerGroup AddChildGroup(string pName)
        {
            OBRAVOSerializerGroup newChild = new OBRAVOSerializerGroup(pName);
            cSubItems.Add(newChild);
            return newChild;
        }

        /// <summary>
        /// Returns the first group with a matching name. When none exists, the returned group is
        /// new and is not added to cSubItems, so it is not saved with this serializer, and a later
        /// call with the same name returns another new group.
        /// </summary>
        public OBRAVOSerializerGroup GetChildGroup(string pName)
        {
            foreach (OBRAVOSerializerGroup aGroup in cSubItems)
            {
                if (aGroup.cName == pName)
                {
                    return aGroup;
                }
            }
            return new OBRAVOSerializerGroup(pName);
        }

        /// <summary>
        /// In STORING mode the value is recorded with its runtime type and its ToString text, and
        /// each name can be stored once because Dictionary.Add throws on a repeat. In LOADING mode
        /// a missing name leaves pValue untouched, so callers can preset a default; stored text is
        /// converted back and throws if it does not parse. ToString and Convert both use the
        /// current culture. The other scalar overloads below follow the same pattern.
        /// </summary>
        public virtual void Exchange(string pName, ref float pValue)
        {
            if (cMode == SERIALIZE_MODE.STORING)
            {
                SerializedItem item = new SerializedItem();
                item.cType = pValue.GetType();
                item.cValue = pValue.ToString();
                OBRAVOMain.DebugAssert(!(cItems.ContainsKey(pName)));
                cItems.Add(pName, item);
            }
            else
            {
                SerializedItem oldItem = null;
                if (cItems.TryGetValue(pName, out oldItem))
                    pValue = Convert.ToSingle(oldItem.cValue);
            }
        }

        public virtual void Exchange(string pName, ref double pValue)
        {
            if (cMode == SERIALIZE_MODE.STORING)
            {
                SerializedItem item = new SerializedItem();
                item.cType = pValue.GetType();
                item.cValue = pValue.ToString();
                OBRAVOMain.DebugAssert(!(cItems.ContainsKey(pName)));
                cItems.Add(pName, item);
            }
            else
            {
                SerializedItem oldItem = null;
                if (cItems.TryGetValue(pName, out oldItem))
                    pValue = Convert.ToDouble(oldItem.cValue);
            }
        }

        public virtual void Exchange(string pName, ref Int16 pValue)
        {
            if (cMode == SERIALIZE_MODE.STORING)
            {
                SerializedItem item = new SerializedItem();
                item.cType = pValue.GetType();
                item.cValue = pValue.ToString();
                OBRAVOMain.DebugAssert(!(cItems.ContainsKey(pName)));
                cItems.Add(pName, item);
            }
            else
            {
                SerializedItem oldItem = null;
                if (cItems.TryGetValue(pName, out oldItem))
                    pValue = Convert.ToInt16(oldItem.cValue);
            }
        }

        public virtual void Exchange(string pName, ref Int32 pValue)
        {
            if (cMode == SERIALIZE_MODE.STORING)
            {
                SerializedItem item = new SerializedItem();
                item.cType = pValue.GetType();
                item.cValue = pValue.ToString();
                OBRAVOMain.DebugAssert(!(cItems.ContainsKey(pName)));
                cItems.Add(pName, item);
            }
            else
            {
                SerializedItem oldItem = null;
                if (cItems.TryGetValue(pName, out oldItem))
                    pValue = Convert.ToInt32(oldItem.cValue);
            }
        }

        /// <summary>
        /// Storing a null string stores an empty value. When loading, a null
        /// value becomes empty even if the key is missing.
        /// </summary>
        public virtual void Exchange(string pName, ref string pValue)
        {
            if (cMode == SERIALIZE_MODE.STORING)
            {
                SerializedItem item = new SerializedItem();
                item.cType = typeof(System.String);
                item.cValue = pValue ?? string.Empty;
                OBRAVOMain.DebugAssert(!(cItems.ContainsKey(pName)));
                cItems.Add(pName, item);
            }
            else
            {
                SerializedItem oldItem = null;
                if (pValue == null) pValue = string.Empty;
                if (cItems.TryGetValue(pName, out oldItem))
                {
                    if (pValue == null) pValue = string.Empty;
                    // A present item overwrites pValue with its stored text as it is; no
                    // conversion is needed because values are kept as strings.
                    pValue = oldItem.cValue;
                }
            }
        }

        public virtual void Exchange(string pName, ref DateTime pValue)
        {
            if (cMode == SERIALIZE_MODE.STORING)
            {
                SerializedItem item = new SerializedItem();
                item.cType = pValue.GetType();
                // The text uses the current culture's default date format, and DateTime.Parse
                // reads it back with that culture; unreadable text throws FormatException.
                item.cValue = pValue.ToString();
                OBRAVOMain.DebugAssert(!(cItems.ContainsKey(pName)));
                cItems.Add(pName, item);
            }
            else
            {
                SerializedItem oldItem = null;
                if (cItems.TryGetValue(pName, out oldItem))
                    pValue = DateTime.Parse(oldItem.cValue);
            }
        }

        public virtual void Exchange(string pName, ref byte pValue)
        {
            if (cMode == SERIALIZE_MODE.STORING)
            {
                SerializedItem item = new SerializedItem();
                item.cType = pValue.GetType();
                item.cValue = pValue.ToString();
                OBRAVOMain.DebugAssert(!(cItems.ContainsKey(pName)));
                cItems.Add(pName, item);
            }
            else
            {
                SerializedItem oldItem = null;
                if (cItems.TryGetValue(pName, out oldItem))
                    pValue = Convert.ToByte(oldItem.cValue);
            }
        }

        public virtual void Exchange(string pName, ref bool pValue)
        {
            if (cMode == SERIALIZE_MODE.STORING)
            {
                SerializedItem item = new SerializedItem();
                item.cType = pValue.GetType();
                // Booleans are stored as True or False, which Convert.ToBoolean reads back without
                // regard to case.
                item.cValue = pValue.ToString();
                OBRAVOMain.DebugAssert(!(cItems.ContainsKey(pName)));
                cItems.Add(pName, item);
            }
            else
            {
                SerializedItem oldItem = null;
                if (cItems.TryGetValue(pName, out oldItem))
                    pValue = Convert.ToBoolean(oldItem.cValue);
            }
        }

        /// <summary>
        /// A collection is flattened into scalar items. For example, name Tags holding a and b
        /// stores Tags_Count = 2, Tags_1 = a and Tags_2 = b, numbered from 1. Loading clears pValue
        /// first, then reads the count (0 if missing, which gives an empty collection) and each
        /// numbered string. pValue must be non-null in both modes.
        /// </summary>
        public virtual void Exchange(string pName, ref StringCollection pValue)
        {
            if (cMode == SERIALIZE_MODE.STORING)
            {
                int i = 0;
                int n = pValue.Count;
                string key = pName + "_Count";
                Exchange(key, ref n);

                foreach (string str in pValue)
                {
                    i += 1;
                    key = pName + "_" + i.ToString();
                    string store = str;
                    Exchange(key, ref store);
                }
            }
            else
            {
                pValue.Clear();
                int n = 0;
                string key = pName + "_Count";
                Exchange(key, ref n);

                for (int i = 0; i < n; i++)
                {
                    int j = i + 1;
                    key = pName + "_" + j.ToString();
                    string load = string.Empty;
                    // A missing numbered entry loads as an empty string, so the collection still
                    // ends up with the stored count of entries.
                    Exchange(key, ref load);
                    pValue.Add(load);
                }
            }
        }


        /// <summary>
        /// One stored value: cType supplies the TYPE attribute and cValue holds the text. The
        /// defaults describe an Int32 with empty text until Exchange or loading fills them in.
        /// </summary>
        public class SerializedItem
        {
            public Type cType = typeof(int);
            public string cValue = string.Empty;
        }

    }
}
