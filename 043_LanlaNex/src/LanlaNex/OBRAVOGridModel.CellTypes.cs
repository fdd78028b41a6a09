/*
 * Attribute grid cells for element editing: a popup pick list, column and row layout holders, an
 * abstract Cell that reads and writes one named entry of an element's Data dictionary, and string,
 * yes/no and note cell kinds. The CellValue getter turns the stored object (string, bool, double
 * or int) into display text, letting the element's AttributeDisplayModification override the text
 * or the display units. The setter parses typed text, including many prefixed shorthand forms for
 * doubles, converts displayed to stored units, writes Data and then notifies the main object.
 * Subclasses paint a background, an optional button glyph and the value text, and handle editing.
 * The static catalog-maintenance flag and gauge table are shared by every Cell instance.
 */
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Data;
using System;

namespace LanlaNex
{
    /// <summary>
    /// A popup menu of strings whose chosen entry ends up in SelectedItem; CellString fills it from
    /// an extensible enum set and places it at the cell's screen position.
    /// </summary>
    public class OBRAVOGridPickList
    {
        /// <summary>
        /// Order matters: the item at index i gets menu command ID i + 100, and ShowMenu maps the
        /// returned ID back by the same offset.
        /// </summary>
        public List<string> Items = new List<string> ();
        /// <summary>
        /// Screen coordinates passed to TrackPopupMenu, so callers convert from control coordinates
        /// first.
        /// </summary>
        public Point Location = new Point(0, 0);
        /// <summary>
        /// Written by ShowMenu: the chosen string from Items on OK, null on Cancel.
        /// </summary>
        public string SelectedItem;

        /// <summary>
        /// Builds a fresh menu, tracks it, destroys it, then maps the result back. Example: Items
        /// {"A","B"} gives IDs 100 and 101 plus Cancel as ID 0; choosing "B" returns 101, so
        /// SelectedItem = Items[1] and the result is OK.
        /// </summary>
        public DialogResult ShowMenu(Form pParent)
        {
            OBRAVOPopupMenu lMenu = new OBRAVOPopupMenu();
            int i = 0;
            foreach (string lItem in Items)
            {
                // The "&" prefix and the "Δ" to "Delta" substitution change only the menu text;
                // SelectedItem still receives the unaltered string from Items.
                lMenu.AppendString(i + 100, "&" + lItem.Replace("Δ", "Delta"));
                i++;
            }
            lMenu.AppendSeparator();
            lMenu.AppendString(0, "&Cancel");
            // ID 0 is reserved for the Cancel entry appended after the separator, which is why
            // item IDs start at 100.
            int lID = lMenu.TrackPopupMenu(Location, pParent);
            // The menu is destroyed before the ID is interpreted; only the integer result is
            // needed afterwards.
            lMenu.DestroyMenu();
            if (0 == lID)
            {
                SelectedItem = null;
                return DialogResult.Cancel;
            }
            else
            {
                // Subtracting the 100 offset recovers the item's index in Items.
                SelectedItem = Items[lID - 100];
                return DialogResult.OK;
            }
        }
    }

    // The grid's own Row, Column and Cell (reached in 043 through GlobalAliases.cs), kept apart from MigraDoc's table types of the same names.
    namespace GridControl {
    /// <summary>
    /// Layout holder for one grid column: a base width, a scale factor and a label.
    /// </summary>
    public class Column
    {
        /// <summary>
        /// The getter scales the stored width and truncates to int; the setter stores the unscaled
        /// value. Example: set 100 with cWidthMult 1.5, read back 150.
        /// </summary>
        public int ColumnWidth { get { return (int)(cColumnWidth * cWidthMult); } set { cColumnWidth = value; } } 
        /// <summary>
        /// Default factor of 1 leaves ColumnWidth equal to the stored width.
        /// </summary>
        public double cWidthMult = 1;
        private int cColumnWidth = 100;
        public string cColumnLabel = string.Empty;
    }

    /// <summary>
    /// Layout holder for one grid row: the attribute it shows, a height defaulting to 50 and its
    /// cells.
    /// </summary>
    public class Row
    {
        public OBRAVOGridModel.Attribute cAttributeDefintion;
        public int RowHeight { get { return cRowHeight; } set { cRowHeight = value; } }
        private int cRowHeight = 50;
        public List<Cell> cCells = new List<Cell>();
    }

    /// <summary>
    /// Base for grid cells bound to one attribute of one element. The constructor sets only
    /// cSimpleEdit, so cElement, cAttributeDefintion and cOBRAVOMain must be assigned before
    /// CellValue, AttrIsReadOnly or ExplainReadOnly are used, since those dereference them.
    /// </summary>
    public abstract class Cell
    {
        /// <summary>
        /// Static and shared: while true, AttrIsReadOnly returns false for every cell and the
        /// CellValue getter skips display modifications.
        /// </summary>
        public static bool gCatalogMaintenanceMode = false;
        public OBRAVOElement cElement = null;
        public OBRAVOGridModel.Attribute cAttributeDefintion = null;
        public OBRAVOMain cOBRAVOMain = null;

        /// <summary>
        /// Either selection flag makes the Draw overrides paint the text blue instead of black.
        /// </summary>
        public bool cSelectedPrimary = false;
        public bool cSelectedSlave = false;
        /// <summary>
        /// Passed negated to ValueAboutToChange and ValueHasChanged by the CellValue setter.
        /// </summary>
        public bool cSimpleEdit = false;
        /// <summary>
        /// Reset to false at the start of every CellValue get and set; only an IND angle entry in
        /// the setter leaves it true.
        /// </summary>
        public bool cValueWasIndependent = false;

        /// <summary>
        /// Gauge labels mapped to the doubles AWGtoIN returns. AWGtoIN builds its menu and resolves
        /// the chosen ID by enumerating this dictionary twice in the same order, so entries must
        /// not change between those two passes.
        /// </summary>
        public static Dictionary<string, double> gAWG = new Dictionary<string, double>()
        {
            { "4/0", .46 }, { "3/0", .4096 }, {"2/0", .3648 }, { "1/0", .3249 },{ "1", .2893 },
            { "2", .2576 }, { "3", .2294 }, { "4", .2043 }, { "5", .1819 }, { "6", .162 },
            { "7", .1443 }, { "8", .1285 }, { "9", .1144 }, { "10", .1019 }, { "11", .0907 },
            { "12", .0808 }, { "13", .072 }, { "14", .0641 }, { "15", .0571 }, { "16", .0508 },
            { "17", .0453 }, { "18", .0403 }, { "19", .0359 }, { "20", .032 }, { "21", .0285 },
            { "22", .0253 }, { "23", .0226 }, { "24", .0201 }, { "25", .0179 }, { "26", .0159 },
            { "27", .0142 }, { "28", .0126 }, { "29", .0113 }, { "30", .01 }, { "31", .00893 },
            { "32", .00795 }, { "33", .00708 }, { "34", .00631 }, { "35", .00562 },
            { "36", .005 }, { "37", .00445 }, { "38", .00397 }, { "39", .00353 },
            { "40", .00315 }, { "50", .00099 }
        };

        /// <summary>
        /// Walks up the Parent chain starting at cElement itself and returns the first OBRAVOPole,
        /// or null if none; the result feeds the stored and displayed unit conversions.
        /// </summary>
        private OBRAVOPole GetPole()
        {
            for (OBRAVOElement el = cElement; null != el; el = el.Parent)
            {
                if (el is OBRAVOPole)
                    return (OBRAVOPole) el;
            }
            return null;
        }

        /// <summary>
        /// pSimpleEdit is the only state set here; see cSimpleEdit.
        /// </summary>
        public Cell(bool pSimpleEdit)
        {
            cSimpleEdit = pSimpleEdit;
        }

        /// <summary>
        /// Turns the key that started an edit into the editor's initial text. Letters A to Z,
        /// top-row digits and numpad digits map to one character; the decimal key or key value 190
        /// gives "0." and the subtract key or key value 189 gives "-"; any other key gives an empty
        /// string.
        /// </summary>
        public string KeyEventArgsToString(KeyEventArgs e)
        {
            string lKey = string.Empty;
            if (e.KeyCode >= Keys.A && e.KeyCode <= Keys.Z)
            {
                // Offset from Keys.A picks the letter. Example: Keys.C - Keys.A = 2, giving 'c'.
                int lInt = e.KeyCode - Keys.A;
                lKey += ((char)('a' + lInt)).ToString();
                if (e.Shift == true) lKey = lKey.ToUpper();
                // Caps Lock inverts the Shift result: Caps Lock alone gives "C", Caps Lock with
                // Shift gives "c".
                if ((Control.IsKeyLocked(Keys.CapsLock) == true))
                {
                    lKey = lKey.ToUpper();
                    if (e.Shift == true) lKey = lKey.ToLower();
                }
            }
            else if (e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9)
            {
                int lInt = e.KeyCode - Keys.D0;
                lKey += ((char)('0' + lInt)).ToString();
            }
            else if (e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9)
            {
                int lInt = e.KeyCode - Keys.NumPad0;
                lKey += ((char)('0' + lInt)).ToString();
            }
            else if (e.KeyCode == Keys.Decimal || e.KeyValue == 190) lKey = ("0.");
            else if (e.KeyCode == Keys.Subtract || e.KeyValue == 189) lKey = ("-");
            return lKey;
        }

        /// <summary>
        /// Precedence: catalog maintenance mode makes every attribute editable; otherwise a refusal
        /// from AllowEditOperation makes it read-only; otherwise a display modification with a
        /// definite cReadOnly decides; only then the attribute definition's own ReadOnly applies.
        /// </summary>
        public bool AttrIsReadOnly
        {
            get 
            {
                if (gCatalogMaintenanceMode)
                {
                    return false;
                }
                if (cOBRAVOMain.AllowEditOperation(OBRAVOMain.EditControlEventArgs.OPERATION.EDIT_ATTRIBUTE, cElement, cAttributeDefintion) == false)
                {
                    return true;
                }
                // ModifyAttributeDisplay may return null, in which case the definition's flag is
                // used.
                OBRAVOElement.AttributeDisplayModification pMod = cElement.ModifyAttributeDisplay(cAttributeDefintion);
                if (null != pMod && pMod.cReadOnly != OBRAVOElement.AttributeDisplayModification.OVERRIDE.INDETERMINATE)
                {
                    return (pMod.cReadOnly == OBRAVOElement.AttributeDisplayModification.OVERRIDE.TRUE);
                }
                return cAttributeDefintion.ReadOnly;
            }
        }

        /// <summary>
        /// True whenever the attribute names an extensible enum set; CellString then draws a
        /// dropdown arrow.
        /// </summary>
        public bool AttrIsExtensibleEnum
        {
            get
            {
                return cAttributeDefintion.cExtensibleEnumSet != string.Empty;
            }
        }

        /// <summary>
        /// Builds the user-facing reason text: a sealed environment element first, then a display
        /// modification forcing read-only, else the definition's own explanation.
        /// </summary>
        public string ExplainReadOnly
        {
            get
            {
                if (this.cElement is OBRAVOEnvironment)
                {
                    OBRAVOEnvironment env = (OBRAVOEnvironment)this.cElement;
                    if (env.cSealed == true)
                    {
                        return "This LoadCase is sealed.";
                    }
                }
                OBRAVOElement.AttributeDisplayModification pMod = cElement.ModifyAttributeDisplay(cAttributeDefintion);
                if (null != pMod &&
                     (pMod.cReadOnly != OBRAVOElement.AttributeDisplayModification.OVERRIDE.INDETERMINATE))
                {
                    if (pMod.cReadOnly == OBRAVOElement.AttributeDisplayModification.OVERRIDE.TRUE)
                    {
                        return "The value of other attribute(s) makes this attribute locked.";
                    }
                }
                return cAttributeDefintion.ExplainReadOnly;
            }
        }

        /// <summary>
        /// Resolves a gauge label to its table value. A trimmed exact key match such as " 12 "
        /// returns the entry for "12" without any UI; otherwise a popup at the mouse cursor lists
        /// every gauge, the chosen entry's value is returned, and Cancel or an unmatched ID yields
        /// 0.5.
        /// </summary>
        public static double AWGtoIN(string pAWG, Control pFormHandle)
        {
            // pre populated with known answers
            string lTrimmedAWG = pAWG.Trim();
            // Keys are matched exactly and case-sensitively, so "4/0" matches but "4 / 0" does
            // not.
            if (gAWG.ContainsKey(lTrimmedAWG)) return gAWG[lTrimmedAWG];
            OBRAVOPopupMenu lMenu = new OBRAVOPopupMenu();
            int i = 100;
            foreach (KeyValuePair<string, double> lRow in gAWG)
            {
                lMenu.AppendString(i, "AWG = " + lRow.Key);
                i++;
            }
            lMenu.AppendSeparator();
            lMenu.AppendString(0, "&Cancel");
            // The menu opens at the current mouse position rather than at the cell.
            Point lPos = Cursor.Position;
            int lID = lMenu.TrackPopupMenu(lPos, pFormHandle);
            if (0 != lID)
            {
                // Restarting the counter at 100 and enumerating again pairs each ID with the same
                // entry it was given when the menu was built.
                i = 100;
                foreach (KeyValuePair<string, double> lRow in gAWG)
                {
                    if (i == lID) return lRow.Value;
                    i++;
                }
            }
            return .5; // gotta choose something.
        }

        /// <summary>
        /// Display text for the bound attribute. A non-null cDisplayedValue from the display
        /// modification wins outright; otherwise the stored object's runtime type selects the
        /// formatting.
        /// </summary>
        public string CellValue
        {
            get
            {
                cValueWasIndependent = false;
                // The Data entry must exist and be non-null, because GetType is called on it
                // below.
                object lObject = cElement.Data[cAttributeDefintion.cAttrName];
                OBRAVOElement.AttributeDisplayModification pMod = null;
                // Catalog maintenance mode and super attributes bypass display modifications
                // entirely, so pMod stays null for them.
                if (false == gCatalogMaintenanceMode && false == cAttributeDefintion.cSuperAttribute)
                {
                    pMod = cElement.ModifyAttributeDisplay(cAttributeDefintion);
                }

                if (pMod != null && pMod.cDisplayedValue != null)
                {
                    return pMod.cDisplayedValue;
                }

                if (lObject.GetType() == typeof(string))
                {
                    return cElement.Data[cAttributeDefintion.cAttrName].ToString();
                }
                else if (lObject.GetType() == typeof(bool))
                {
                    // bool.ToString gives "True" or "False", shown as "Yes" or "No"; the setter
                    // maps only "Yes" back to true.
                    if (cElement.Data[cAttributeDefintion.cAttrName].ToString() == "True")
                        return "Yes";
                    else
                        return "No";
                }
                else if (lObject.GetType() == typeof(double))
                {
                    // Units come from the definition unless the modification supplies a definite
                    // unit; the value is then converted with the nearest ancestor pole. Example: a
                    // cFormat of "0.00" and a converted value 3.14159 display as "3.14".
                    double lValue = (double)this.cElement.Data[cAttributeDefintion.cAttrName];
                    OBRAVOGridModel.Attribute.DISPLAY_UNITS lUnits = cAttributeDefintion.cDisplayUnits;
                    if (pMod != null && pMod.cDisplayedUnits != OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_ONE_display_as_indeterminate)
                    {
                        lUnits = pMod.cDisplayedUnits;
                    }
                    lValue = OBRAVOGridModel.Attribute.StoredToDisplayed(lUnits, GetPole(), lValue);
                    if (cAttributeDefintion.cFormat != string.Empty) return lValue.ToString(cAttributeDefintion.cFormat);
                    return lValue.ToString();
                }
                else if (lObject.GetType() == typeof(int))
                {
                    // Ints get no unit conversion, only the optional format string.
                    int lValue = (int)cElement.Data[cAttributeDefintion.cAttrName];
                    if (cAttributeDefintion.cFormat != string.Empty) return lValue.ToString(cAttributeDefintion.cFormat);
                    return lValue.ToString();
                }
                else
                {
                    // Only string, bool, double and int are supported; any other stored type
                    // throws.
                    throw new Exception("Unexpected type of \"" + cAttributeDefintion.cAttrName + "\" in \"SetValueConvertedFromString\".  Type was" + lObject.GetType().ToString());
                }
            }
            // Writes user text back to the bound attribute. ValueAboutToChange is called before
            // any parsing, so the early returns in the REF branches happen after it but skip the
            // write and ValueHasChanged. After a successful write, elements outside the catalog
            // are constrained and ValueHasChanged is raised; catalog environments are only
            // constrained.
            set 
            {
                cValueWasIndependent = false;
                cOBRAVOMain.ValueAboutToChange(cElement, cAttributeDefintion.cAttrName, !cSimpleEdit, value);
                object lObject = cElement.Data[cAttributeDefintion.cAttrName];
                // Unlike the getter, the modification is always fetched here, even in catalog
                // maintenance mode.
                OBRAVOElement.AttributeDisplayModification pMod = cElement.ModifyAttributeDisplay(cAttributeDefintion);
                if (lObject.GetType() == typeof(string))
                {
                    // Strings are stored verbatim, without trimming or case change.
                    cElement.Data[cAttributeDefintion.cAttrName] = value;
                }
                else if (lObject.GetType() == typeof(double))
                {
                    // Normalizes before prefix matching: trimmed, uppercased and with all spaces
                    // removed, so "tip - 2" becomes "TIP-2".
                    string lString = value.Trim().ToUpper().Replace(" ", string.Empty);
                    bool lBoxFTbyFT = false;
                    bool lBoxInContextOfPole = false;
                    bool lABrefChecked = false;
                    bool lABrefInd = false;
                    bool lRefOriginHeight = false;
                    bool lLGCRefInd = false;
                    bool lMOEexplorer = false;
                    bool lTopInRefOriginHeight = false;
                    bool lRoundResultUpToWire = false;
                    bool lTipHeight = false;
                    bool lBaseHeight = false;
                    // An "@" entry marks a tip height (leading T) or base height (leading B) and
                    // keeps only the text after "@". Example: "T@12" sets lTipHeight and leaves
                    // "12"; half of HeightInInches is subtracted after unit conversion.
                    if (lString.Contains('@'))
                    { 
                        if (lString.StartsWith("T"))
                        {
                            lTipHeight = true;
                        }
                        else if (lString.StartsWith("B"))
                        {
                            lBaseHeight = true;
                        }
                        lString = lString.Substring(lString.IndexOf('@')+1).Trim();
                    }

                    // "=" introduces an arithmetic expression, evaluated through a computed
                    // DataTable column. Example: "=1+2" gives "3". If evaluation or parsing
                    // throws, ExpressionEvaluationForm opens seeded with the expression, and its
                    // result is used only on OK. A lone "=" skips this branch.
                    if (lString.StartsWith("=") && lString.Length > 1)
                    {
                        lString = lString.Substring(1);
                        // expression like "=(56/32)+(64/32)+1+(3.75/12)";
                        try
                        {
                            using (DataTable dt = new DataTable())
                            {
                                string expression = lString ;
                                // The computed column is string-typed, so the evaluated row value
                                // comes back as a string for double.Parse.
                                dt.Columns.Add("expression", string.Empty.GetType(), expression);
                                DataRow row = dt.NewRow();
                                dt.Rows.Add(row);
                                double result = double.Parse((string)row["expression"]);
                                lString = result.ToString();
                            }
                        }
                        catch
                        {
                            using (ExpressionEvaluationForm pExprEval = new ExpressionEvaluationForm())
                            {
                                pExprEval.cResult = lString;
                                cOBRAVOMain.SetToolFormPosition(pExprEval);
                                if (DialogResult.OK == pExprEval.ShowDialog())
                                {
                                    lString = pExprEval.cResult;
                                }
                            }
                        }
                    }
                    else if (lString.StartsWith("T"))
                    { 
                        // T forms keep the text from the sign onward and set lBoxFTbyFT for
                        // DisplayedToStored. Example: "TIP-24" becomes "-24" and "TIP" becomes
                        // "0". A T entry with neither sign nor exactly "TIP" is left as is and
                        // later fails to parse, giving 0.
                        if (lString.Contains('-'))
                        {
                            lBoxFTbyFT = true;
                            lString = lString.Substring(lString.IndexOf('-'));
                        }
                        else if (lString.Contains('+'))
                        {
                            lBoxFTbyFT = true;
                            lString = lString.Substring(lString.IndexOf('+'));
                        }
                        else if (lString.Trim() == "TIP")
                        {
                            lBoxFTbyFT = true;
                            lString = "0";
                        }
                    }
                    else if (lString.StartsWith("AB") &&
                        (cAttributeDefintion.cDisplayUnits == OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_RADIANS_display_as_DEGREES ||
                        cAttributeDefintion.cDisplayUnits == OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_RADIANS_display_as_DEGREES_SIGNED))
                    {
                        // Only for radian/degree attributes: "AB=30" marks the angle for the
                        // parent offset subtraction further down, and an entry containing IND,
                        // such as "ABIND=30", also sets lABrefInd.
                        if (lString.Contains('='))
                        {
                            lABrefInd = lString.Contains("IND");
                            lABrefChecked = true;
                            lString = lString.Substring(lString.IndexOf('=') + 1).Trim();
                        }
                    }
                    else if (lString.StartsWith("REF"))
                    {
                        // REF on angle attributes needs PoleTopView.gReferenceAngleRad set (not
                        // NaN). "REF+x" and "REF-x" add or subtract x degrees from the reference
                        // angle; bare "REF" takes the reference itself. All set lABrefChecked, so
                        // the parent offset is subtracted later.
                        if ((cAttributeDefintion.cDisplayUnits == OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_RADIANS_display_as_DEGREES ||
                        cAttributeDefintion.cDisplayUnits == OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_RADIANS_display_as_DEGREES_SIGNED))
                        {
                            if (double.IsNaN(PoleTopView.gReferenceAngleRad))
                            {
                                OBRAVOMessageBox.Show("Reference origin angle not set.");
                                return;
                            }
                            if (lString.Contains('+'))
                            {
                                lABrefInd = lString.Contains("IND");
                                lABrefChecked = true;
                                lString = lString.Substring(lString.IndexOf('+') + 1).Trim();
                                double lCalc = OBRAVOGridModel.Attribute.RadiansToDegrees(PoleTopView.gReferenceAngleRad);
                                double lNum = 0;
                                // A failed TryParse leaves lNum at 0, so "REF+ABC" equals bare
                                // "REF".
                                double.TryParse(lString, out lNum);
                                lCalc += lNum;
                                lString = lCalc.ToString();
                            }
                            else if (lString.Contains('-'))
                            {
                                lABrefInd = lString.Contains("IND");
                                lABrefChecked = true;
                                lString = lString.Substring(lString.IndexOf('-') + 1).Trim();
                                double lCalc = OBRAVOGridModel.Attribute.RadiansToDegrees(PoleTopView.gReferenceAngleRad);
                                double lNum = 0;
                                double.TryParse(lString, out lNum);
                                lCalc -= lNum;
                                lString = lCalc.ToString();

                            }
                            else // "Ref"
                            {
                                lABrefInd = lString.Contains("IND");
                                lABrefChecked = true;
                                lString = (OBRAVOGridModel.Attribute.RadiansToDegrees(PoleTopView.gReferenceAngleRad)).ToString();
                            }
                        }
                        else if(cAttributeDefintion.cDisplayUnits == OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_HEIGHT_from_BUTT_in_INCHES_display_as_HEIGHT_FROM_GL_in_INCHES_or_CENTIMETERS ||
                           cAttributeDefintion.cDisplayUnits == OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_HEIGHT_from_BUTT_in_INCHES_display_as_HEIGHT_from_GL_in_FEET_or_METERS)
                        {
                          // REF on height attributes needs PoleSideView.gReferenceHeightIn set
                          // (not NaN). The signed offset is kept, or "REF" becomes "0", and
                          // lRefOriginHeight tells DisplayedToStored to measure from the reference
                          // height.
                          if (double.IsNaN(PoleSideView.gReferenceHeightIn))
                          {
                                OBRAVOMessageBox.Show("Reference origin height not set.");
                                return;
                          }
                          if (lString.Contains('-'))
                          {
                                lRefOriginHeight = true;
                                lString = lString.Substring(lString.IndexOf('-'));
                          }
                          else if (lString.Contains('+'))
                          {
                                lRefOriginHeight = true;
                                lString = lString.Substring(lString.IndexOf('+'));
                          }
                          else if (lString.Trim() == "REF")
                          {
                                lRefOriginHeight = true;
                                lString = "0";
                          }

                        }
                        else
                        {
                            // Any other unit type rejects REF entries and leaves the value
                            // unchanged.
                            OBRAVOMessageBox.Show("Attribute may not be set relative to reference origin.");
                            return;
                        }
               
                    }
                    else if (lString.StartsWith("IND") &&
                       (cAttributeDefintion.cDisplayUnits == OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_RADIANS_display_as_DEGREES ||
                       cAttributeDefintion.cDisplayUnits == OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_RADIANS_display_as_DEGREES_SIGNED))
                    {
                        // "IND=x" on angle attributes sets lABrefInd without lABrefChecked, so no
                        // parent offset is subtracted.
                        if (lString.Contains('='))
                        {
                            lABrefInd = true;
                            lString = lString.Substring(lString.IndexOf('=') + 1).Trim();
                        }
                    }
                    else if (lString.StartsWith("AWG"))
                    {
                        // "AWG=x" sets a flag; the parsed number is later replaced by AWGtoIN on
                        // the remaining text.
                        if (lString.Contains('='))
                        {
                            lRoundResultUpToWire = true;
                            lString = lString.Substring(lString.IndexOf('=') + 1).Trim();
                        }
                    }
                    else if (lString.StartsWith("HA"))
                    {
                        if (lString.Contains('='))
                        {
                            // "HA=" is honored only for span SpanEndHeightDelta or guy/brace
                            // DeltaHeightInInches (height relative to the element) and span
                            // MidspanDeflection (distance below the span top); for any other
                            // attribute the text is left with its prefix.
                            if (((this.cElement is OBRAVOSpan) && (this.cAttributeDefintion.cAttrName == "SpanEndHeightDelta")) ||
                            ((this.cElement is OBRAVOGuyBrace) && (this.cAttributeDefintion.cAttrName == "DeltaHeightInInches")))
                            {
                                lBoxInContextOfPole = true;
                                lString = lString.Substring(lString.IndexOf('=') + 1).Trim();
                            }
                            else if ((this.cElement is OBRAVOSpan) && (this.cAttributeDefintion.cAttrName == "MidspanDeflection"))
                            {
                                lTopInRefOriginHeight = true;
                                lString = lString.Substring(lString.IndexOf('=') + 1).Trim();
                            }
                        }
                    }
                    else if (lString.StartsWith("MOE"))
                    {
                        // "MOE=" sets a flag that opens MoeExplorer after parsing.
                        if (lString.Contains('='))
                        {
                            lMOEexplorer = true;
                            lString = lString.Substring(lString.IndexOf('=') + 1).Trim();
                        }
                    }
                    // Checked after the prefix branches, so a "~" may follow one. Example:
                    // "IND=~10" on an angle attribute reduces to "10" and later gets 180 added,
                    // giving 190.
                    if (lString.Trim().StartsWith("~"))
                    {
                        lString = lString.Trim().Substring(1).Trim();
                        lLGCRefInd = true;
                    }
                    
                    if(OBRAVOMain.IsFeetInchesYards(lString))
                    {
                        try
                        {
                            if (cAttributeDefintion.cDisplayUnits == OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS ||
                                cAttributeDefintion.cDisplayUnits == OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_MILLIMETERS)
                            {
                                double ft = Math.Round(OBRAVOMain.ParseFeetInchesYardsToInches(lString), 4);
                                lString = ft.ToString();
                            }
                            else
                            {
                                double ft = Math.Round(OBRAVOMain.ParseFeetInchesYardsToFeet(lString), 4);
                                lString = ft.ToString();
                            }

                        }
                        catch (Exception er)
                        {
                            OBRAVOMain.LogException(er);
                        }
                    }

                    bool lEntryIsCircMilRadius = false;
                    bool lEntryIsCircMilFlatToFlatDiameter = false;
                    // For attributes whose displayed name contains CIRC, "R=x" and "D=x" give a
                    // radius or diameter that is later multiplied by 2π or π. Example: "R=2"
                    // becomes 12.566.
                    if(cAttributeDefintion.DisplayedName.ToUpper().Contains("CIRC"))
                    {
                        if(lString.StartsWith("R") && lString.Contains('='))
                        {
                            lEntryIsCircMilRadius = true;
                            lString = lString.Substring(lString.IndexOf('=') + 1);
                        }
                        else if(lString.StartsWith("D") && lString.Contains('='))
                        {
                            lEntryIsCircMilFlatToFlatDiameter = true;
                            lString = lString.Substring(lString.IndexOf('=') + 1);
                        }
                    }
                    
                    double lValue = 0;
                    try
                    {
                        lValue = Convert.ToDouble(lString);
                    }
                    catch
                    {
                        lValue = 0;
                    }
                    if(lRoundResultUpToWire)
                    {
                        // The gauge lookup replaces whatever was parsed, and may show a menu at
                        // the mouse cursor.
                        lValue = AWGtoIN(lString, cOBRAVOMain);
                    }
                    if(lMOEexplorer)
                    {
                        // Only an OK result replaces the value; cancelling keeps the parsed
                        // number.
                        using (MoeExplorer lMoeForm = new MoeExplorer())
                        {
                            if(DialogResult.OK == lMoeForm.ShowDialog())
                            {
                                lValue = lMoeForm.cMOE;
                            }
                        }
                    }
                    // The entered height is in feet (English) or meters and is converted to
                    // inches. The span top is the element's ground-line height plus half its
                    // SpanEndHeightDelta; the result is top minus entered, or 0 if the entry is
                    // not below the top, converted back. Example: English, entered 20 ft = 240 in,
                    // top 300 in, giving 60 in = 5 ft. Any exception gives 0.
                    if (lTopInRefOriginHeight)
                    {
                        try
                        {
                            double lRefOriginHeightInches = 0;
                            if (OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.ENGLISH)
                            {
                                lRefOriginHeightInches = OBRAVOGridModel.Attribute.FeetToInches(Convert.ToDouble(lString));
                            }
                            else
                            {
                                lRefOriginHeightInches = OBRAVOGridModel.Attribute.MetersToInches(Convert.ToDouble(lString));
                            }
                            double lTopHeightInches = this.cElement.GetRealWorldHeightFromGL() + cElement.GetValueDouble("SpanEndHeightDelta") / 2;
                            double lValueCalcd = 0;
                            if (lRefOriginHeightInches < lTopHeightInches)
                            {
                                lValueCalcd = lTopHeightInches - lRefOriginHeightInches;
                            }
                            if (OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.ENGLISH)
                            {
                                lValue = OBRAVOGridModel.Attribute.InchesToFeet(lValueCalcd);
                            }
                            else
                            {
                                lValue = OBRAVOGridModel.Attribute.InchesToMeters(lValueCalcd);
                            }
                        }
                        catch
                        {
                            lValue = 0;
                        }
                    }

                    // The entered value minus the element's ground-line height expressed in feet
                    // (English) or meters. Example: entered 25, height 240 in = 20 ft, giving 5.
                    // Any exception gives 0.
                    if (lBoxInContextOfPole)
                    {
                        try
                        {
                            double lValueInches = Convert.ToDouble(lString);
                            double lHeight = 0;
                            if (OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.ENGLISH)
                            {
                                lHeight = OBRAVOGridModel.Attribute.InchesToFeet(this.cElement.GetRealWorldHeightFromGL());
                            }
                            else
                            {
                                lHeight = OBRAVOGridModel.Attribute.InchesToMeters(this.cElement.GetRealWorldHeightFromGL());
                            }
                            lValue = lValueInches - lHeight;
                        }
                        catch
                        {
                            lValue = 0;
                        }
                    }
                    if (lEntryIsCircMilRadius)
                    {
                        lValue = lValue * 2 * Math.PI;
                    }
                    if (lEntryIsCircMilFlatToFlatDiameter)
                    {
                        lValue = lValue * Math.PI;
                    }
                    // 180 is added before unit conversion, so it is in displayed units (degrees on
                    // angle attributes).
                    if(lLGCRefInd)
                    {
                        lValue += 180;
                    }
                    // Same unit selection rule as the getter: a definite modification unit
                    // overrides the definition's unit.
                    OBRAVOGridModel.Attribute.DISPLAY_UNITS lDisplayUnits = cAttributeDefintion.cDisplayUnits;
                    if(pMod != null && pMod.cDisplayedUnits != OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_ONE_display_as_indeterminate)
                    {
                        lDisplayUnits = pMod.cDisplayedUnits;
                    }
                    if (lDisplayUnits == OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_RADIANS_display_as_DEGREES ||
                    lDisplayUnits == OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_RADIANS_display_as_DEGREES_SIGNED)
                    {
                        // For AB and REF entries the parent's real-world coordinate A, converted
                        // from radians to degrees, is subtracted, so cElement.Parent must be
                        // non-null here.
                        if (lABrefChecked)
                        {
                            double lOffset = cElement.Parent.GetRealWorldCoordinateA() * 180 / Math.PI;
                            lValue -= lOffset;
                        }
                    }
                    // All flags gathered above are applied in this one conversion from displayed
                    // to stored units.
                    lValue = OBRAVOGridModel.Attribute.DisplayedToStored(lDisplayUnits, GetPole(),
                        lValue, lBoxFTbyFT, lRefOriginHeight);
                    // Unsigned attributes clamp negatives to 0 after conversion, so the tip and
                    // base adjustments below can still take the value negative.
                    if (cAttributeDefintion.cUnsigned && lValue < 0) lValue = 0;
                    // Child absolute rotations are saved before the new value is written and
                    // restored right after it, so children keep their absolute orientation while
                    // this element's angle changes.
                    if (lABrefInd)
                    {
                        cElement.SaveAbsoluteChildRotations();
                    }
                    // The half-height shift happens in stored units after conversion. Example:
                    // HeightInInches 10 and a stored value 100 from "T@..." gives 95; "B@..."
                    // gives 105.
                    if (lTipHeight == true)
                    {
                        lValue -= cElement.HeightInInches / 2;
                    }
                    else if (lBaseHeight == true)
                    {
                        lValue += cElement.HeightInInches / 2;
                    }

                    this.cElement.Data[cAttributeDefintion.cAttrName] = lValue;
                    if (lABrefInd == true)
                    {
                        cValueWasIndependent = true;  // one behind sets the other
                        cElement.RestoreAbsoluteChildRotations();
                    }
                }
                else if (lObject.GetType() == typeof(int))
                {
                    try
                    {
                        // Accepted only inside the inclusive tracker range; out-of-range or
                        // unparsable text leaves the old value, yet the notifications below still
                        // run.
                        int lValue = System.Convert.ToInt32(value);
                        if (lValue <= cAttributeDefintion.cTrackerRangeMax && lValue >= cAttributeDefintion.cTrackerRangeMin)
                        {
                            cElement.Data[cAttributeDefintion.cAttrName] = lValue;
                        }
                    }
                    catch
                    {
                        // no biggie
                    }
                }
                else if (lObject.GetType() == typeof(bool))
                {
                    // Only the exact text "Yes" stores true; anything else stores false.
                    cElement.Data[cAttributeDefintion.cAttrName] = value == "Yes" ? true : false;
                }
                else
                {
                    throw new Exception("Unexpected type of \"" + cAttributeDefintion.cAttrName + "\" in \"OBRAVOGrid / Cell / Value(set)\".  Type was" + lObject.GetType().ToString());
                }

                if (false == this.cElement.IsInCatalog())
                {
                    this.cElement.ConstrainCoordinates(cAttributeDefintion.cAttrName);
                    cOBRAVOMain.ValueHasChanged(cElement, !cSimpleEdit);
                }
                else if (this.cElement is OBRAVOEnvironment)
                {
                    this.cElement.ConstrainCoordinates(cAttributeDefintion.cAttrName);
                }
            }
        }

        /// <summary>
        /// Default rendering is a blank white cell.
        /// </summary>
        public virtual void Draw(Graphics pG, RectangleF pRect, Font pFont)
        {
            pG.FillRectangle(Brushes.White, pRect);
        }

        /// <summary>
        /// Default edit only reports that the cell is not editable and returns false.
        /// </summary>
        public virtual bool Edit(OBRAVOGridControl pGrid, Rectangle pRect, KeyEventArgs e)
        {
            OBRAVOMessageBox.Show("Not editable");
            return false;
        }
        /// <summary>
        /// Centered horizontally and vertically, single-line, with an ellipsis when the text is too
        /// wide; a new instance is built on each call.
        /// </summary>
        public StringFormat DefaultStringFormat()
        {
            StringFormat lStrFmt = new StringFormat();
            lStrFmt.Alignment = StringAlignment.Center;
            lStrFmt.LineAlignment = StringAlignment.Center;
            lStrFmt.Trimming = StringTrimming.EllipsisCharacter;
            lStrFmt.FormatFlags = lStrFmt.FormatFlags | StringFormatFlags.NoWrap;
            return lStrFmt;
        }

        public abstract bool UsesEditButton();
    }
    }


    /// <summary>
    /// Text cell: edited through a text box, or through a pick list when the attribute has an
    /// extensible enum set.
    /// </summary>
    public class CellString : Cell
    {
        public CellString(bool pSimpleEdit) : base (pSimpleEdit) { }

        /// <summary>
        /// The extensible-enum arrow is drawn inside the cell by Draw, not as a separate edit
        /// button.
        /// </summary>
        public override bool UsesEditButton() { return false; }
        /// <summary>
        /// Grey background when read-only, white otherwise; an extensible enum adds a square
        /// dropdown button at the right; the value text is blue when selected.
        /// </summary>
        public override void Draw(Graphics pG, RectangleF pRect, Font pFont)
        {
            if (AttrIsReadOnly)
            {
                pG.FillRectangle(Brushes.LightGray, pRect);
            }
            else
            {
                pG.FillRectangle(Brushes.White, pRect);
            }
            // now investigate extensible enums
            if (AttrIsExtensibleEnum == true)
            {
                Rectangle lRect = new Rectangle((int)(pRect.X),
                    (int)(pRect.Y),
                    (int)(pRect.Width),
                    (int)(pRect.Height));
                // Narrowing by the height keeps the text clear of the square button. Example: a
                // 120×20 cell at x 0 leaves 100 for text and puts a 17×17 button at x 101, y + 2.
                pRect.Width -= pRect.Height;
                lRect.X = (int)(pRect.Right);
                lRect.Y++;
                lRect.Height--;
                lRect.Width = lRect.Height;
                lRect.X += 1;
                lRect.Y += 1;
                lRect.Width -= 2;
                lRect.Height -= 2;
                using (Pen lBlue = new Pen(Brushes.Blue, (float)(1.0)))
                {
                    Corvus3DButton.Draw3DButton(lRect, string.Empty, pG, false, Color.White, Color.Gray, Color.Blue, 5, false, false, false, false);
                    Point[] lPoints = new Point[3];
                    int lOffset = 4;
                    lPoints[0] = new Point(lRect.X + lOffset, lRect.Y + lOffset);
                    lPoints[1] = new Point(lRect.Right - (lOffset + 1), lRect.Y + lOffset);
                    // The top two points are inset 4 from the button's upper corners and the third
                    // is centered near the bottom, giving a downward-pointing triangle.
                    lPoints[2] = new Point((lRect.Left + (lRect.Right - 1)) / 2, lRect.Bottom - lOffset);
                    pG.FillPolygon(Brushes.DarkCyan, lPoints);
                }
            }
            if (cSelectedPrimary == true || cSelectedSlave == true)
            {
                pG.DrawString(this.CellValue, pFont, Brushes.Blue, pRect, DefaultStringFormat());
            }
            else
            {
                pG.DrawString(this.CellValue, pFont, Brushes.Black, pRect, DefaultStringFormat());
            }
        }

        /// <summary>
        /// The text box starts with the current value, or with the text of the key that started the
        /// edit and the caret at its end. It sits 4 pixels up and left of the cell on screen, and
        /// only OK writes through the CellValue setter. Always returns true.
        /// </summary>
        public override bool Edit(OBRAVOGridControl pGrid, Rectangle pRect, KeyEventArgs e)
        {
            // you would want to show the editbox and then edit value.CellValue.
            using (OBRAVOGridTextEdit lEdit = new OBRAVOGridTextEdit(OBRAVOGridTextEdit.MODE.STRING, this.cOBRAVOMain))
            {
                lEdit.textBoxString.Text = this.CellValue;
                if (e != null)
                {
                    lEdit.textBoxString.Text = KeyEventArgsToString(e);
                    lEdit.SetCaretToEnd();
                }
                Rectangle lRect = pGrid.RectangleToScreen(pRect);
                lEdit.Location = new Point(lRect.X - 4, lRect.Y - 4);
                if (lEdit.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    this.CellValue = lEdit.textBoxString.Text;
                }
            }
            return true;
        }

        /// <summary>
        /// Lists the element's candidate values for the attribute's set, leaving out those
        /// FilterEnumValue rejects, and writes the chosen one through the CellValue setter.
        /// Exceptions from that write are logged and still return true; exceptions while building
        /// or showing the list return false.
        /// </summary>
        public bool PickFromExtensibleList(OBRAVOGridControl pGrid, Rectangle pRect)
        {
            try
            {
                OBRAVOGridPickList lPick = new OBRAVOGridPickList();
                List<string> lList = this.cElement.GetCandidateValuesForExtensibleSet(cAttributeDefintion.cExtensibleEnumSet);
                foreach (string lString in lList)
                {
                    if (this.cElement.FilterEnumValue(cAttributeDefintion, lString) == false)
                    {
                        lPick.Items.Add(lString);
                    }
                }
                Rectangle lRect = pGrid.RectangleToScreen(pRect);
                lPick.Location = new Point(lRect.X - 5, lRect.Y - 5);
                if (lPick.ShowMenu(pGrid) == System.Windows.Forms.DialogResult.OK)
                {
                    try
                    {
                        string lAnswer = lPick.SelectedItem;
                        if (lAnswer != null)
                        {
                            this.CellValue = lAnswer;
                        }
                    }
                    catch (Exception e2)
                    {
                        OBRAVOMain.LogException(e2);
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

    }

    /// <summary>
    /// Yes/no cell: a button marked with a blue dot when editable; editing toggles the value.
    /// </summary>
    public class CellYesNo : Cell
    {
        public CellYesNo(bool pSimpleEdit) : base(pSimpleEdit) { }
        public override bool UsesEditButton() { return true; }

       /// <summary>
       /// The dot button is drawn only when the attribute is editable; the text area is narrowed
       /// only in that case.
       /// </summary>
       public override void Draw(Graphics pG, RectangleF pRect, Font pFont)
        {
            bool lIsReadOnly = this.AttrIsReadOnly;
            if (lIsReadOnly)
            {
                pG.FillRectangle(Brushes.LightGray, pRect);
            }
            else
            {
                pG.FillRectangle(Brushes.White, pRect);
            }
            using (Pen lBlue = new Pen(Brushes.Blue, (float)(1.0)))
            {
                if (lIsReadOnly == false)
                {
                    Rectangle lRect = new Rectangle((int)(pRect.X),
                        (int)(pRect.Y),
                        (int)(pRect.Width),
                        (int)(pRect.Height));
                    pRect.Width -= pRect.Height;
                    lRect.X = (int)(pRect.Right);
                    lRect.Y++;
                    lRect.Height--;
                    lRect.Width = lRect.Height;
                    lRect.X += 1;
                    lRect.Y += 1;
                    lRect.Width -= 2;
                    lRect.Height -= 2;
                    Corvus3DButton.Draw3DButton(lRect, string.Empty, pG, false, Color.White, Color.Gray, Color.Blue, 5, false, false, false, false);
                    // Shrinking by 5 on each side leaves the dot inset inside the button face.
                    lRect.Inflate(-5, -5);
                    pG.FillEllipse(Brushes.Blue, lRect);
                }
                if (cSelectedPrimary == true || cSelectedSlave == true)
                {
                    pG.DrawString(this.CellValue, pFont, Brushes.Blue, pRect, DefaultStringFormat());
                }
                else
                {
                    pG.DrawString(this.CellValue, pFont, Brushes.Black, pRect, DefaultStringFormat());
                }

            }
        }

       /// <summary>
       /// Any text other than "No", including overridden display text, toggles to "No". The write
       /// goes through the setter, so change notifications fire. Always returns true.
       /// </summary>
       public override bool Edit(OBRAVOGridControl pGrid, Rectangle pRect, KeyEventArgs e)
       {
           // you would want to flip the value of this.CellValue, i.e. toggle Yes and No values.
           if (this.CellValue == "No") this.CellValue = "Yes";
           else this.CellValue = "No";
           return true;
       }
    }

    /// <summary>
    /// Notes cell: always a grey background and a fixed prompt in place of the value, with a
    /// red-dot button when editable.
    /// </summary>
    public class CellNote : Cell
    {
        public CellNote(bool pSimpleEdit) : base(pSimpleEdit) { }

        public override Boolean UsesEditButton() { return true; }

        public override void Draw(Graphics pG, RectangleF pRect, Font pFont)
        {
            pG.FillRectangle(Brushes.LightGray, pRect);
            using (Pen lBlue = new Pen(Brushes.Blue, (float)(1.0)))
            {
                if (this.AttrIsReadOnly == false)
                {
                    Rectangle lRect = new Rectangle((int)(pRect.X),
                        (int)(pRect.Y),
                        (int)(pRect.Width),
                        (int)(pRect.Height));
                    pRect.Width -= pRect.Height;
                    lRect.X = (int)(pRect.Right);
                    lRect.Y++;
                    lRect.Height--;
                    lRect.Width = lRect.Height;
                    lRect.X += 1;
                    lRect.Y += 1;
                    lRect.Width -= 2;
                    lRect.Height -= 2;
                    Corvus3DButton.Draw3DButton(lRect, string.Empty, pG, false, Color.White, Color.Gray, Color.Blue, 5, false, false, false, false);
                    lRect.Inflate(-5, -5);
                    pG.FillEllipse(Brushes.Red, lRect);
                }
                string lValue = "Press to View >>";
                if (cSelectedPrimary == true || cSelectedSlave == true)
                {
                    pG.DrawString(lValue, pFont, Brushes.Blue, pRect, DefaultStringFormat());
                }
                else
                {
                    pG.DrawString(lValue, pFont, Brushes.Black, pRect, DefaultStringFormat());
                }

            }
        }

        /// <summary>
        /// Outside the catalog, an undo snapshot is taken before the notes dialog opens. On OK the
        /// inventory display is refreshed and true is returned; otherwise UndoSkipRedo pairs with
        /// that snapshot. A non-notes element returns false without a dialog.
        /// </summary>
        public override bool Edit(OBRAVOGridControl pGrid, Rectangle pRect, KeyEventArgs e)
        {
            OBRAVOMain.DebugAssert(this.cElement is OBRAVONotes);
            if (this.cElement is OBRAVONotes)
            {
                if (false == this.cElement.IsInCatalog())
                {
                    this.cOBRAVOMain.SnapForUndo("Notes", this.cElement);
                }
                if (DialogResult.OK == ((OBRAVONotes)this.cElement).Edit(this.cOBRAVOMain))
                {
                    if (false == this.cElement.IsInCatalog())
                    {
                        this.cOBRAVOMain.cInventory.UpdateDisplayForElement(this.cElement);
                    }
                    return true;
                }
                if (false == this.cElement.IsInCatalog())
                {
                    this.cOBRAVOMain.UndoSkipRedo();
                }
            }
            return false;
        }
    }
}
