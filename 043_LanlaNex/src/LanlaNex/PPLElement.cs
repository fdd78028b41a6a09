global using OBRAVOElement = LanlaNex.PPLElement;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Windows.Media.Media3D;

namespace LanlaNex
{
    /// <summary>
    /// The base of every element of a structure: its place in the element tree, its attribute
    /// values (keyed by the schema's attribute names), its coordinates, names, filters, rendering
    /// lists and its storage through PPLSerializer.
    /// </summary>
    public abstract partial class PPLElement
    {
        public enum DISPLAY_NAME_MODE
        {
            INVENTORY, CATALOG, DESCRIPTION, IDENTIFICATION, DISPLAY, NORMAL, REGULAR, MODEL, COUNT, DIFF, DASH_LABEL,
            DISP_NAME_SHORT, GENERAL_AND_GENERIC_TYPE, SHOW_NUMBERS_ONLY, for_SITE_REQUEST_form
        }

        public enum FORCE_SUMMARY_MODE { MAX_PRECISION, HIGH_SPEED, NORMAL, LAC_CASE_LIMITS_OPTIMIZED, Isolated }

        public enum FILTER_TYPE { ANY }

        public enum TBD_STATUS { NONE, INITIAL, COMPLETE, ACCEPTED }

        public enum IMAGE_INDEX { TreeIcon_user_folder = 1, TreeIcon_master_folder = 12 }

        public enum PPLImagesLigth { deenergized_multi_pole_structure = 87, active_version = 88, green_dot = 89 }

        /// <summary>
        /// How the grid shows one attribute of one element: a replacement text, other units, or a
        /// forced read-only state. INDETERMINATE (also written UNSET) leaves the schema's own.
        /// </summary>
        public class AttributeDisplayModification
        {
            public enum OVERRIDE { INDETERMINATE, TRUE, FALSE, UNSET = INDETERMINATE }

            public string cDisplayedValue = null;
            /// <summary>
            /// Left at this value, DisplayedValue keeps the attribute's own display units.
            /// </summary>
            public PPLGridModel.Attribute.DISPLAY_UNITS cDisplayedUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_ONE_display_as_indeterminate;
            public OVERRIDE cReadOnly = OVERRIDE.INDETERMINATE;
        }

        /// <summary>
        /// The child types an element accepts, each with the menu category it is offered under.
        /// </summary>
        public class LegalChildrenIterator : IEnumerable<Type>
        {
            public class LegalChild
            {
                public Type cType;
                public string cCategory = string.Empty;
            }

            public List<LegalChild> cLegalList = new List<LegalChild>();

            public IEnumerator<Type> GetEnumerator()
            {
                // Types come out in the order they were added.
                foreach (LegalChild lChild in cLegalList)
                    yield return lChild.cType;
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }

        public const string kOffsetInches = "OffsetInches";

        /// <summary>
        /// Static: one value is shared by every element.
        /// </summary>
        public static bool FilterAppliedToAnyElement = false;
        public static bool SimpleRendering = false;
        public static bool AnimateHilightMaterial = false;

        private PPLSchema cSchema;
        private PPLGridModel.Object cObject;
        private Dictionary<string, object> cData = new Dictionary<string, object>();
        private List<PPLElement> cChildren = new List<PPLElement>();
        private LegalChildrenIterator cLegalChildren = new LegalChildrenIterator();
        /// <summary>
        /// Keyed by child reference; filled by SaveAbsoluteChildRotations and emptied by
        /// RestoreAbsoluteChildRotations.
        /// </summary>
        private Dictionary<PPLElement, double> cSavedChildRotations = new Dictionary<PPLElement, double>();
        private bool cTreeNodeExpanded = false;

        public PPLElement Parent = null;
        public Guid Guid = Guid.NewGuid();
        public bool Highlighted = false;
        public bool FilterShow = true;
        public bool cSubstituteMode = false;
        public bool cHeightFilterApplied = false;
        public bool cAngleFilterApplied = false;
        public string cDescriptionOverride = string.Empty;
        public List<GeometryModel3D> DisplayedGeometries = new List<GeometryModel3D>();
        public List<Material> DisplayedMaterials = new List<Material>();

        /// <summary>
        /// Every attribute the schema defines for this element starts at its default value.
        /// </summary>
        protected PPLElement(PPLSchema pSchema)
        {
            cSchema = pSchema;
            // Object calls the virtual GetSchemaKey, so an override runs here before the
            // subclass's own constructor body and must not rely on fields that body sets. With no
            // schema object, cData stays empty and every getter reads 0, false or empty text.
            if (Object != null)
            {
                foreach (PPLGridModel.Attribute lAttr in Object.cAttributes)
                    cData[lAttr.cAttrName] = ToAttrType(lAttr, lAttr.cDefaultValue);
            }
        }

        #region Tree

        public List<PPLElement> Children
        {
            get { return cChildren; }
        }

        public void AddChild(PPLElement pChild)
        {
            // Only Parent is reassigned. A child still listed under another parent stays in that
            // list too, and the legal-children list is not consulted.
            cChildren.Add(pChild);
            pChild.Parent = this;
        }

        /// <summary>
        /// A type already listed (a subclass repeating its base's list) is listed once.
        /// </summary>
        public void LegalChildren_Add(Type pType)
        {
            if (LegalChildren_Contains(pType))
                return;
            LegalChildrenIterator.LegalChild lChild = new LegalChildrenIterator.LegalChild();
            lChild.cType = pType;
            cLegalChildren.cLegalList.Add(lChild);
        }

        public void LegalChildren_Clear()
        {
            cLegalChildren.cLegalList.Clear();
        }

        public bool LegalChildren_Contains(Type pType)
        {
            // Exact type match: a subclass of a listed type does not count, unlike in
            // Children_Include_Type.
            foreach (Type lType in cLegalChildren)
                if (lType == pType)
                    return true;
            return false;
        }

        public int LegalChildren_Count
        {
            get { return cLegalChildren.cLegalList.Count; }
        }

        public LegalChildrenIterator LegalChildren_Iterator
        {
            get { return cLegalChildren; }
        }

        public bool Children_Include_Type(Type pType, bool pRecursive)
        {
            foreach (PPLElement lChild in cChildren)
            {
                // IsInstanceOfType also matches subclasses. This element itself is not tested,
                // only its descendants.
                if (pType.IsInstanceOfType(lChild))
                    return true;
                if (pRecursive && lChild.Children_Include_Type(pType, true))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// This element and everything below it.
        /// </summary>
        public PPLElementCollection GetElementList()
        {
            PPLElementCollection lList = new PPLElementCollection();
            AddToElementList(lList);
            return lList;
        }

        private void AddToElementList(PPLElementCollection pList)
        {
            // Pre-order: each element precedes its children, which follow in list order.
            pList.Add(this);
            foreach (PPLElement lChild in cChildren)
                lChild.AddToElementList(pList);
        }

        /// <summary>
        /// One pass that puts the children in order from the highest to the lowest; returns
        /// whether anything moved, so callers repeat it until it returns false.
        /// </summary>
        public bool SortChildrenByHeight()
        {
            // Adjacent children swap only when the lower-index one is strictly lower, so equal
            // heights keep their order. Up to Count - 1 passes may be needed; with fewer than two
            // children it returns false at once.
            bool lMoved = false;
            for (int i = 1; i < cChildren.Count; i++)
            {
                if (cChildren[i - 1].GetRealWorldHeightFromButt() < cChildren[i].GetRealWorldHeightFromButt())
                {
                    PPLElement lElem = cChildren[i];
                    cChildren[i] = cChildren[i - 1];
                    cChildren[i - 1] = lElem;
                    lMoved = true;
                }
            }
            return lMoved;
        }

        public PPLPole GetPole()
        {
            for (PPLElement lElem = this; lElem != null; lElem = lElem.Parent)
                if (lElem is PPLPole)
                    return lElem as PPLPole;
            return null;
        }

        /// <summary>
        /// The outermost structure above this element (a multi-pole structure rather than its legs).
        /// </summary>
        public PPLPole GetMainStructure()
        {
            PPLPole lMain = null;
            for (PPLElement lElem = this; lElem != null; lElem = lElem.Parent)
                if (lElem is PPLPole)
                    lMain = lElem as PPLPole;
            return lMain;
        }

        public bool IsMultiPoleMember()
        {
            // Starts at Parent, so a multi-pole structure is not a member of itself.
            for (PPLElement lElem = Parent; lElem != null; lElem = lElem.Parent)
                if (lElem is PPLMultiPoleStructure)
                    return true;
            return false;
        }

        public virtual bool IsStructure()
        {
            return false;
        }

        public bool IsInCatalog()
        {
            // Starts at Parent, so a catalog folder is not itself in a catalog.
            for (PPLElement lElem = Parent; lElem != null; lElem = lElem.Parent)
                if (lElem is PPLCatalogFolder)
                    return true;
            return false;
        }

        public bool IsInMasterCatalog()
        {
            // Starts at this element and stops at the nearest folder, so a user folder nested in a
            // master folder gives false, as do the elements inside it.
            for (PPLElement lElem = this; lElem != null; lElem = lElem.Parent)
                if (lElem is PPLCatalogFolder)
                    return (lElem as PPLCatalogFolder).cImageIndex == (int)IMAGE_INDEX.TreeIcon_master_folder;
            return false;
        }

        #endregion

        #region Schema and attributes

        public PPLSchema Schema
        {
            get { return cSchema; }
        }

        public PPLGridModel.Object Object
        {
            get
            {
                // Cached once found. A key the model lacks leaves cObject null, so the lookup
                // repeats on each call.
                if (cObject == null && cSchema != null)
                    cSchema.Model.cObjects.TryGetValue(GetSchemaKey(), out cObject);
                return cObject;
            }
        }

        public Dictionary<string, object> Data
        {
            get { return cData; }
        }

        public virtual string GetSchemaKey()
        {
            return SchemaNameOf(GetType());
        }

        public virtual string GetGridKey()
        {
            return GetSchemaKey();
        }

        /// <summary>
        /// The schema key a class publishes in its static SchemaKey... string (its own, else the
        /// one it inherits).
        /// </summary>
        public static string SchemaNameOf(Type pType)
        {
            // A key declared on the class itself wins over one inherited from a base; with
            // neither, the class name is the key. GetFields returns fields in no set order, so a
            // class should declare only one SchemaKey... field.
            return DeclaredSchemaKey(pType, BindingFlags.DeclaredOnly) ?? DeclaredSchemaKey(pType, BindingFlags.FlattenHierarchy) ?? pType.Name;
        }

        private static string DeclaredSchemaKey(Type pType, BindingFlags pScope)
        {
            foreach (FieldInfo lField in pType.GetFields(BindingFlags.Public | BindingFlags.Static | pScope))
                if (lField.Name.StartsWith("SchemaKey") && lField.FieldType == typeof(string))
                    return (string)lField.GetValue(null);
            return null;
        }

        private static Dictionary<string, Type> gClassesBySchemaKey;

        /// <summary>
        /// Creates the element class whose schema key is pSchemaKey; null if none has it.
        /// </summary>
        public static PPLElement ClassFactory(string pSchemaKey, PPLSchema pSchema)
        {
            // The map is built once, on the first call, and never refreshed.
            if (gClassesBySchemaKey == null)
            {
                Dictionary<string, Type> lClasses = new Dictionary<string, Type>();
                foreach (Type lType in typeof(PPLElement).Assembly.GetTypes())
                    if (!lType.IsAbstract && typeof(PPLElement).IsAssignableFrom(lType) && lType.GetConstructor(new[] { typeof(PPLSchema) }) != null && DeclaredSchemaKey(lType, BindingFlags.DeclaredOnly) != null)
                        lClasses[DeclaredSchemaKey(lType, BindingFlags.DeclaredOnly)] = lType;
                gClassesBySchemaKey = lClasses;
            }
            Type lFound;
            // A null pSchemaKey throws ArgumentNullException from the dictionary rather than
            // returning null.
            if (!gClassesBySchemaKey.TryGetValue(pSchemaKey, out lFound))
                return null;
            return (PPLElement)Activator.CreateInstance(lFound, pSchema);
        }

        /// <summary>
        /// Values are kept as the attribute's CLR type; text such as a schema default is read as
        /// the grid writes it ("Yes"/"No" for flags, invariant numbers).
        /// </summary>
        private static object ToAttrType(PPLGridModel.Attribute pAttr, object pValue)
        {
            Type lType = pAttr.GetAttrType();
            if (pValue == null || pValue.GetType() == lType)
                return pValue;
            string lText = pValue as string;
            if (lText != null)
            {
                lText = lText.Trim();
                if (lType == typeof(bool))
                    return lText == "Yes" || lText.Equals("True", StringComparison.OrdinalIgnoreCase);
                double lNumber;
                if (lType == typeof(double))
                    return double.TryParse(lText, NumberStyles.Float, CultureInfo.InvariantCulture, out lNumber) ? lNumber : 0.0;
                if (lType == typeof(int))
                    return double.TryParse(lText, NumberStyles.Float, CultureInfo.InvariantCulture, out lNumber) ? (int)lNumber : 0;
            }
            // Anything else, including text for a type other than bool, double or int, goes
            // through Convert.ChangeType, which throws when the value cannot be converted.
            if (pValue is IConvertible)
                return Convert.ChangeType(pValue, lType, CultureInfo.InvariantCulture);
            return pValue;
        }

        public void SetValue(string pName, object pValue)
        {
            PPLGridModel.Attribute lAttr = Object != null ? Object.GetAttrByName(pName) : null;
            // A name the schema lacks is stored unconverted. From then on it counts as present for
            // the ...IfApplicable getters and TryGetValueBoolean.
            cData[pName] = lAttr != null ? ToAttrType(lAttr, pValue) : pValue;
        }

        /// <summary>
        /// An attribute this element's schema lacks reads as null: 0, false or "" to the getters.
        /// </summary>
        private object ValueOf(string pName)
        {
            object lValue;
            cData.TryGetValue(pName, out lValue);
            return lValue;
        }

        public double GetValueDouble(string pName)
        {
            return Convert.ToDouble(ValueOf(pName), CultureInfo.InvariantCulture);
        }

        public int GetValueInt(string pName)
        {
            // Convert.ToInt32 rounds a stored double to the nearest integer, with halves going to
            // even: 2.5 gives 2 and 3.5 gives 4. ToAttrType truncates instead.
            return Convert.ToInt32(ValueOf(pName), CultureInfo.InvariantCulture);
        }

        public bool GetValueBoolean(string pName)
        {
            // Convert.ToBoolean accepts only "True"/"False" text, so a raw "Yes" stored under a
            // name the schema lacks throws FormatException here.
            return Convert.ToBoolean(ValueOf(pName), CultureInfo.InvariantCulture);
        }

        public string GetValueString(string pName)
        {
            return Convert.ToString(ValueOf(pName));
        }

        public string GetValueAndConvertToString(string pName)
        {
            return Convert.ToString(ValueOf(pName));
        }

        public bool TryGetValueBoolean(string pName, out bool pValue)
        {
            pValue = false;
            // ContainsKey separates an attribute the schema lacks (false is returned) from one
            // stored as false.
            if (!cData.ContainsKey(pName))
                return false;
            pValue = GetValueBoolean(pName);
            return true;
        }

        public double GetValueDoubleIfApplicable(string pName)
        {
            // NaN rather than 0 marks an attribute the schema lacks, so a caller can tell it apart
            // from a stored zero.
            return cData.ContainsKey(pName) ? GetValueDouble(pName) : double.NaN;
        }

        public string GetValueStringIfApplicable(string pName)
        {
            return cData.ContainsKey(pName) ? GetValueString(pName) : string.Empty;
        }

        public bool GetValueBooleanIfApplicable(string pName)
        {
            return cData.ContainsKey(pName) && GetValueBoolean(pName);
        }

        private double AttrDouble(string pName)
        {
            return cData.ContainsKey(pName) ? GetValueDouble(pName) : 0.0;
        }

        /// <summary>
        /// The label the schema (or the user's alias) gives an attribute, e.g. "Aux Data 1".
        /// </summary>
        public string GetDisplayedLabel(string pAttrName)
        {
            PPLGridModel.Attribute lAttr = Object != null ? Object.GetAttrByName(pAttrName) : null;
            return lAttr != null ? lAttr.DisplayedName : pAttrName;
        }

        /// <summary>
        /// The values of every attribute in this structure that belongs to the named extensible
        /// set (e.g. "Owners"), each once, so the grid can offer them in its drop-down.
        /// </summary>
        public List<string> GetCandidateValuesForExtensibleSet(string pSetName)
        {
            List<string> lValues = new List<string>();
            PPLElement lRoot = this;
            // Climbs to the root so values from the whole tree are offered, not only those from
            // this subtree.
            while (lRoot.Parent != null)
                lRoot = lRoot.Parent;
            foreach (PPLElement lElem in lRoot.GetElementList())
            {
                if (lElem.Object == null)
                    continue;
                foreach (PPLGridModel.Attribute lAttr in lElem.Object.cAttributes)
                {
                    if (lAttr.cExtensibleEnumSet == pSetName && lElem.cData.ContainsKey(lAttr.cAttrName))
                    {
                        string lValue = lElem.GetValueString(lAttr.cAttrName);
                        // The comparison is ordinal, so "ABC" and "abc" are listed separately. The
                        // list keeps the order first seen in pre-order.
                        if (lValue != string.Empty && !lValues.Contains(lValue))
                            lValues.Add(lValue);
                    }
                }
            }
            return lValues;
        }

        /// <summary>
        /// The text the grid shows for the attribute: the display modification's text if any,
        /// Yes/No for flags, numbers in display units and the attribute's format.
        /// </summary>
        public string DisplayedValue(PPLGridModel.Attribute pAttribute)
        {
            // The indexer throws KeyNotFoundException when this element holds no value for the
            // attribute, so pAttribute must come from this element's own schema object.
            object lValue = cData[pAttribute.cAttrName];
            AttributeDisplayModification lMod = ModifyAttributeDisplay(pAttribute);
            if (lMod != null && lMod.cDisplayedValue != null)
                return lMod.cDisplayedValue;
            if (lValue is bool)
                return (bool)lValue ? "Yes" : "No";
            if (lValue is double)
            {
                PPLGridModel.Attribute.DISPLAY_UNITS lUnits = pAttribute.cDisplayUnits;
                if (lMod != null && lMod.cDisplayedUnits != PPLGridModel.Attribute.DISPLAY_UNITS.store_as_ONE_display_as_indeterminate)
                    lUnits = lMod.cDisplayedUnits;
                double lDisplayed = PPLGridModel.Attribute.StoredToDisplayed(lUnits, GetPole(), (double)lValue);
                // Formatting uses the current culture, while ToAttrType reads text as invariant,
                // so this text is for display and not for passing to SetValue.
                return pAttribute.cFormat != string.Empty ? lDisplayed.ToString(pAttribute.cFormat) : lDisplayed.ToString();
            }
            if (lValue is int && pAttribute.cFormat != string.Empty)
                return ((int)lValue).ToString(pAttribute.cFormat);
            // Strings, and ints without a format, end up here; a null value shows as empty text.
            return Convert.ToString(lValue);
        }

        public virtual AttributeDisplayModification ModifyAttributeDisplay(PPLGridModel.Attribute pAttribute)
        {
            return null;
        }

        public virtual string ModifyAttributeName(PPLGridModel.Attribute pAttribute)
        {
            return pAttribute.DisplayedName;
        }

        public virtual bool HideGridAttribute(string pAttrName)
        {
            return false;
        }

        public virtual bool FilterEnumValue(PPLGridModel.Attribute pAttribute, string pValue)
        {
            return true;
        }

        /// <summary>
        /// Called after the grid has changed pAttribute; returns whether the element changed more.
        /// </summary>
        public virtual bool EditComplete(PPLGridModel.Attribute pAttribute, PPLMain pPPLMain)
        {
            return false;
        }

        public virtual PPLGridModel.Attribute.PHOTO_MEASURE_TASK_TYPE PhotoMeasureTask(PPLGridModel.Attribute pAttribute)
        {
            return pAttribute.cPhotoMeasureTaskType;
        }

        /// <summary>
        /// Not applicable: shown as "-N/A-" and read-only.
        /// </summary>
        public AttributeDisplayModification AttrModNA(string pDisplayedValue = null)
        {
            AttributeDisplayModification lMod = new AttributeDisplayModification();
            // Only null gets "-N/A-"; an explicit empty string shows as blank.
            lMod.cDisplayedValue = pDisplayedValue ?? "-N/A-";
            lMod.cReadOnly = AttributeDisplayModification.OVERRIDE.TRUE;
            return lMod;
        }

        public AttributeDisplayModification AttrModRO()
        {
            AttributeDisplayModification lMod = new AttributeDisplayModification();
            lMod.cReadOnly = AttributeDisplayModification.OVERRIDE.TRUE;
            return lMod;
        }

        /// <summary>
        /// Shows "Auto" for a wind drag coefficient left at 0, which means the shape default applies.
        /// </summary>
        public AttributeDisplayModification WindDragCoefficientAttrMod(PPLGridModel.Attribute pAttribute)
        {
            if (pAttribute.cAttrName == "WindDragCoef" && !WindDragCoefficientSet())
                return new AttributeDisplayModification() { cDisplayedValue = "Auto" };
            return null;
        }

        public string ReadWorkingDataStore(string pKey)
        {
            string lValue;
            // The whole store is parsed again on each read; a missing key reads as empty text.
            return ParseWorkingDataStore().TryGetValue(pKey, out lValue) ? lValue : string.Empty;
        }

        /// <summary>
        /// The working data store is one string attribute holding key=value pairs joined by '&amp;',
        /// each part URI-escaped.
        /// </summary>
        public void WriteWorkingDataStore(string pKey, string pValue)
        {
            Dictionary<string, string> lPairs = ParseWorkingDataStore();
            lPairs[pKey] = pValue;
            StringBuilder lBuilder = new StringBuilder();
            foreach (KeyValuePair<string, string> lPair in lPairs)
            {
                if (lBuilder.Length > 0)
                    lBuilder.Append('&');
                // Escaping keeps '&' and '=' inside keys and values from splitting a pair: key
                // "a=b" with value "x&y" is written "a%3Db=x%26y". A null value is written empty,
                // which reads back the same as an absent key.
                lBuilder.Append(Uri.EscapeDataString(lPair.Key)).Append('=').Append(Uri.EscapeDataString(lPair.Value ?? string.Empty));
            }
            // On an element whose schema has no WorkingDataStore attribute, this stores the text
            // unconverted, and from then on it is readable.
            SetValue("WorkingDataStore", lBuilder.ToString());
        }

        private Dictionary<string, string> ParseWorkingDataStore()
        {
            Dictionary<string, string> lPairs = new Dictionary<string, string>();
            // RemoveEmptyEntries skips the empty parts left by "&&" or a trailing '&'.
            foreach (string lPart in GetValueStringIfApplicable("WorkingDataStore").Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int lPos = lPart.IndexOf('=');
                // A part with no '=' or with an empty key is dropped. Only the first '=' splits,
                // so a value may contain more; a repeated key keeps its last value.
                if (lPos > 0)
                    lPairs[Uri.UnescapeDataString(lPart.Substring(0, lPos))] = Uri.UnescapeDataString(lPart.Substring(lPos + 1));
            }
            return lPairs;
        }

        #endregion

        #region Names

        public string DescriptionString
        {
            get { return cData.ContainsKey("Description") ? GetValueString("Description") : GetSchemaKey(); }
            set { SetValue("Description", value); }
        }

        public string TypeString
        {
            get { return GetValueStringIfApplicable("Type"); }
            set { SetValue("Type", value); }
        }

        public virtual string ReportedType
        {
            get { return GetSchemaKey(); }
        }

        public string DisplayedName(DISPLAY_NAME_MODE pMode = DISPLAY_NAME_MODE.INVENTORY)
        {
            // A non-empty override wins in every mode.
            if (cDescriptionOverride != string.Empty)
                return cDescriptionOverride;
            return SynthDisplayedName(pMode);
        }

        public virtual string SynthDisplayedName(DISPLAY_NAME_MODE pMode)
        {
            return DescriptionString;
        }

        // Lists that hold elements (the active load case combo) show and compare them by name.
        public override string ToString()
        {
            return DisplayedName();
        }

        public virtual int ImageIndex(PPLMain pPPLMain, DISPLAY_NAME_MODE pMode)
        {
            return 0;
        }

        public string ClipboardText()
        {
            return GetSchemaKey() + "\t" + DisplayedName(DISPLAY_NAME_MODE.INVENTORY);
        }

        public static string LabelFtOrM
        {
            get { return PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC ? "m" : "ft"; }
        }

        public static string LabelInOrMm
        {
            get { return PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC ? "mm" : "in"; }
        }

        public static string LabelInOrCm
        {
            get { return PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC ? "cm" : "in"; }
        }

        /// <summary>
        /// Asks for a new description; on OK the description is set and the label override cleared.
        /// </summary>
        public DialogResult SetDescription(PPLMain pPPLMain, DISPLAY_NAME_MODE pMode)
        {
            using (Form lForm = new Form())
            using (TextBox lText = new TextBox())
            using (Button lOK = new Button())
            using (Button lCancel = new Button())
            {
                lForm.Text = "Description";
                lForm.FormBorderStyle = FormBorderStyle.FixedDialog;
                lForm.StartPosition = FormStartPosition.CenterParent;
                lForm.ClientSize = new System.Drawing.Size(320, 70);
                lText.SetBounds(10, 10, 300, 20);
                lText.Text = DisplayedName(pMode);
                lOK.SetBounds(154, 40, 75, 23);
                lOK.Text = "OK";
                lOK.DialogResult = DialogResult.OK;
                lCancel.SetBounds(235, 40, 75, 23);
                lCancel.Text = "Cancel";
                lCancel.DialogResult = DialogResult.Cancel;
                lForm.Controls.AddRange(new Control[] { lText, lOK, lCancel });
                lForm.AcceptButton = lOK;
                lForm.CancelButton = lCancel;
                DialogResult lResult = lForm.ShowDialog(pPPLMain);
                if (lResult == DialogResult.OK)
                {
                    // Cleared first because DisplayedName prefers the override, which would
                    // otherwise hide the new description.
                    cDescriptionOverride = string.Empty;
                    // Blank input sets an empty description, which then shows as empty rather than
                    // as the schema key.
                    DescriptionString = lText.Text.Trim();
                }
                return lResult;
            }
        }

        /// <summary>
        /// The review state the element's TBD notes give it: any open note makes it INITIAL, then
        /// COMPLETE, then ACCEPTED.
        /// </summary>
        public TBD_STATUS TBDstatus
        {
            get
            {
                // Only direct PPLNotes children count, matched by exact, case-sensitive Type text.
                // An initial note ends the search. A complete note outranks an accepted one in
                // either order, so accepted then complete gives COMPLETE.
                TBD_STATUS lStatus = TBD_STATUS.NONE;
                foreach (PPLElement lChild in cChildren)
                {
                    if (!(lChild is PPLNotes))
                        continue;
                    switch (lChild.TypeString)
                    {
                        case "TBD Initial": return TBD_STATUS.INITIAL;
                        case "TBD Complete": lStatus = TBD_STATUS.COMPLETE; break;
                        case "TBD Accepted": if (lStatus == TBD_STATUS.NONE) lStatus = TBD_STATUS.ACCEPTED; break;
                    }
                }
                return lStatus;
            }
        }

        #endregion

        #region Coordinates and dimensions

        public double CoordinateX
        {
            get { return AttrDouble("CoordinateX"); }
            set { SetValue("CoordinateX", value); }
        }

        public double CoordinateY
        {
            get { return AttrDouble("CoordinateY"); }
            set { SetValue("CoordinateY", value); }
        }

        public double CoordinateZ
        {
            get { return AttrDouble("CoordinateZ"); }
            set { SetValue("CoordinateZ", value); }
        }

        public virtual double CoordinateA
        {
            get { return AttrDouble("CoordinateA"); }
            set { SetValue("CoordinateA", value); }
        }

        public virtual double LengthInInches
        {
            get { return AttrDouble("LengthInInches"); }
            set { SetValue("LengthInInches", value); }
        }

        public double HeightInInches
        {
            get { return AttrDouble("HeightInInches"); }
            set { SetValue("HeightInInches", value); }
        }

        public double WidthInInches
        {
            get { return AttrDouble("WidthInInches"); }
            set { SetValue("WidthInInches", value); }
        }

        public double DepthInInches
        {
            get { return AttrDouble("DepthInInches"); }
            set { SetValue("DepthInInches", value); }
        }

        public double ThermalCoefficient
        {
            get { return AttrDouble("ThermalCoefficient"); }
        }

        public double PoissonsRatio
        {
            get { return AttrDouble("PoissonsRatio"); }
        }

        /// <summary>
        /// The setting depth of the pole this element is on.
        /// </summary>
        public double BuryDepth
        {
            get
            {
                PPLPole lPole = GetPole();
                return lPole != null ? lPole.SettingDepth : 0.0;
            }
        }

        /// <summary>
        /// An element with a CoordinateZ sits at that height from the butt; one without sits where
        /// its parent does.
        /// </summary>
        public virtual double GetRealWorldHeightFromButt()
        {
            // ContainsKey decides, not the value: a CoordinateZ of 0 puts the element at the butt
            // rather than at its parent's height. A root without one sits at 0.
            if (cData.ContainsKey("CoordinateZ"))
                return CoordinateZ;
            return Parent != null ? Parent.GetRealWorldHeightFromButt() : 0.0;
        }

        public virtual double GetRealWorldHeightFromGL()
        {
            // Example: 480 in from the butt with a 72 in setting depth is 408 in above ground.
            return GetRealWorldHeightFromButt() - BuryDepth;
        }

        public virtual double GetForceHeightFromButt()
        {
            return GetRealWorldHeightFromButt();
        }

        /// <summary>
        /// CoordinateA is relative to the parent, so the real-world angle adds the parent's.
        /// </summary>
        public virtual double GetRealWorldCoordinateA()
        {
            // Example: a parent at 0.5 rad under a root at 0, with a child whose CoordinateA is
            // 0.25, gives the child 0.75 rad.
            double lParentAngle = Parent != null ? Parent.GetRealWorldCoordinateA() : 0.0;
            return CoordinateA + lParentAngle;
        }

        public virtual void SetRealWorldCoordinateA(double pAngleInRadians)
        {
            // Inverse of GetRealWorldCoordinateA: setting 0.75 under a parent at 0.5 stores 0.25.
            CoordinateA = pAngleInRadians - (Parent != null ? Parent.GetRealWorldCoordinateA() : 0.0);
        }

        /// <summary>
        /// With Restore after a change of this element's angle, the children keep their real-world
        /// angles instead of turning with it.
        /// </summary>
        public void SaveAbsoluteChildRotations()
        {
            // Call this before changing this element's angle and RestoreAbsoluteChildRotations
            // after; children added in between are not restored.
            cSavedChildRotations.Clear();
            foreach (PPLElement lChild in cChildren)
                cSavedChildRotations[lChild] = lChild.GetRealWorldCoordinateA();
        }

        public void RestoreAbsoluteChildRotations()
        {
            foreach (KeyValuePair<PPLElement, double> lSaved in cSavedChildRotations)
                lSaved.Key.SetRealWorldCoordinateA(lSaved.Value);
            // Cleared so that a second Restore without a new Save does nothing.
            cSavedChildRotations.Clear();
        }

        public virtual bool ConstrainCoordinates(string pPrimaryAttribute)
        {
            return false;
        }

        public bool ConstrainCoordinatesIncludingChildren()
        {
            // The parent is constrained before its children, so they see its adjusted coordinates.
            // |= does not short-circuit, so every child still runs after a change.
            bool lChanged = ConstrainCoordinates(string.Empty);
            foreach (PPLElement lChild in cChildren)
                lChanged |= lChild.ConstrainCoordinatesIncludingChildren();
            return lChanged;
        }

        /// <summary>
        /// Real-world points are Y-up; the finite element model is Z-up.
        /// </summary>
        public static Point3D RealWorldCoordToFEM(Point3D pPoint)
        {
            // Swaps Y and Z: (1, 2, 3) becomes (1, 3, 2). Swapping two axes also mirrors the
            // frame's handedness.
            return new Point3D(pPoint.X, pPoint.Z, pPoint.Y);
        }

        #endregion

        #region Loads

        public virtual double ProjectedWindArea(LoadAnalysisConstants pLAC, bool pIncludeChildren)
        {
            // The base element has no area or weight of its own; children count only when
            // pIncludeChildren is set.
            double lArea = 0.0;
            if (pIncludeChildren)
                foreach (PPLElement lChild in cChildren)
                    lArea += lChild.ProjectedWindArea(pLAC, true);
            return lArea;
        }

        public virtual double ElementWeightInLbs(LoadAnalysisConstants pLAC, bool pIncludeChildren = false)
        {
            double lWeight = 0.0;
            if (pIncludeChildren)
                foreach (PPLElement lChild in cChildren)
                    lWeight += lChild.ElementWeightInLbs(pLAC, true);
            return lWeight;
        }

        public virtual double VerticalLoadHeightInInches(LoadAnalysisConstants pLAC, bool pIncludeChildren = false)
        {
            return GetForceHeightFromButt() - BuryDepth;
        }

        public virtual double WindHeightInInches(LoadAnalysisConstants pLAC, bool pIncludeChildren)
        {
            return GetForceHeightFromButt() - BuryDepth;
        }

        /// <summary>
        /// The base summary names the element and where its forces act; each element adds its loads.
        /// </summary>
        public virtual OCalcLE_Engine.ForceSummary BuildForceSummary(LoadAnalysisConstants pLAC, FORCE_SUMMARY_MODE pMode)
        {
            OCalcLE_Engine.ForceSummary lSummary = new OCalcLE_Engine.ForceSummary();
            lSummary.cElement = this;
            // The height where the force is applied (GetForceHeightFromButt, which can be
            // overridden) may differ from where the element actually sits; both are measured above
            // ground level.
            lSummary.cHeightOfForceApplicationAboveGLinInches = GetForceHeightFromButt() - BuryDepth;
            lSummary.cHeightOfActualForceAboveGLinInches = GetRealWorldHeightFromButt() - BuryDepth;
            return lSummary;
        }

        public virtual OCalcLE_Engine.ForceSummary BuildForceSummaryIncludingChildren(LoadAnalysisConstants pLAC, FORCE_SUMMARY_MODE pMode)
        {
            OCalcLE_Engine.ForceSummary lSummary = BuildForceSummary(pLAC, pMode);
            // Each child adds the summary of its whole subtree, so the result covers everything
            // below this element.
            foreach (PPLElement lChild in cChildren)
                lSummary.Combine(lChild.BuildForceSummaryIncludingChildren(pLAC, pMode));
            return lSummary;
        }

        /// <summary>
        /// Velocity pressure exposure coefficient at a height (2/9.5 power law over 900 ft).
        /// </summary>
        public virtual double Kz(double pHeightAboveGLinInches)
        {
            // Heights arrive in inches and the law works in feet. Worked: 33 ft gives 2.01 ×
            // (33/900)^(2/9.5) ≈ 1.00. Below about 15 ft the 0.85 floor applies, and at 900 ft the
            // law reaches 2.01, which holds above. A negative height makes Math.Pow return NaN,
            // which Math.Max passes through.
            double lHeightInFeet = pHeightAboveGLinInches / 12.0;
            if (lHeightInFeet > 900.0)
                return 2.01;
            return Math.Max(0.85, 2.01 * Math.Pow(lHeightInFeet / 900.0, 2.0 / 9.5));
        }

        /// <summary>
        /// Gust response factor of equipment at a height, for a 33 ft structure.
        /// </summary>
        public virtual double Grf(double pHeightAboveGLinInches)
        {
            double lHeightInFeet = pHeightAboveGLinInches / 12.0;
            // The height must be above ground: at 0 the division makes E infinite. Worked: 33 ft
            // gives E ≈ 0.366, B ≈ 0.947 and a factor of ≈ 0.96.
            double lE = 0.346 * Math.Pow(33.0 / (0.67 * lHeightInFeet), 1.0 / 7.0);
            double lB = 1.0 / (1.0 + 0.56 * (0.67 * lHeightInFeet) / 220.0);
            return (1.0 + 2.7 * lE * Math.Pow(lB, 0.5)) / Math.Pow(1.43, 2.0);
        }

        public double WindDragCoefficient
        {
            get { return AttrDouble("WindDragCoef"); }
        }

        public bool WindDragCoefficientSet()
        {
            // A negative coefficient counts as unset, the same as 0, and falls back to the shape
            // default of 1.0 and the "Auto" display.
            return WindDragCoefficient > 0.0;
        }

        public virtual double WindDragCoefficient_or_NESCShapeFactor()
        {
            return WindDragCoefficientSet() ? WindDragCoefficient : 1.0;
        }

        /// <summary>
        /// The AS/NZS 7000 drag coefficient entered for the element (0 when none is set).
        /// </summary>
        public void SetAS7000info(ReportItems.ElementInfo pElementInfo)
        {
            pElementInfo.WindDragCoef = WindDragCoefficient;
        }

        public virtual bool FillElementInfo(ReportItems.ElementInfo pElementInfo, PoleLoadInfo pPoleLoadInfo)
        {
            return false;
        }

        public virtual void ClearCachedValues()
        {
        }

        #endregion
    }
}
