/*
 * Defines the load case element: a set of named design attributes (code, wind, ice, temperature,
 * load factors, strength factors, thresholds and reporting options) that BuildSchema declares
 * once, that is stored in Data, and that is read back through the GetValue calls. Serialize loads
 * and saves those values and upgrades older records, while ConstrainCoordinates keeps linked
 * values consistent, such as wind speed against wind pressure and the 250C transverse wind factor.
 * The grid asks ModifyAttributeDisplay, FilterEnumValue and HideGridAttribute how to show each
 * attribute, mostly by reading the selected Method. A seal flag, which a registry setting can
 * override globally, makes most attributes read-only and switches on a synthesized display name
 * and a sealed icon. Two statics shared by all instances, the unsealed-attribute set and the
 * custom-district flag, are filled by BuildSchema, so it must run before the grid hooks consult
 * them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Media.Media3D;
using PriteNex;
using static LanlaNex.ReportItems;

namespace LanlaNex
{
    /// <summary>
    /// A load case has no geometry, weight or wind area of its own. Other code uses it through its
    /// attribute values and through derived properties such as ApplyGO95CrossarmAllowance,
    /// ApplyGO95CableAllowance and Algorithm.
    /// </summary>
    public class PPLEnvironment : PPLElement
    {
        /// <summary>
        /// BuildSchema registers the grid object under this key, and GetSchemaKey returns it. Every
        /// attribute name looked up in this class must exist under this object, or the lookups will
        /// not find it.
        /// </summary>
        public static string SchemaKey = "LoadCase";
        public static string AlternateSchemaKey = "Environment";
        //****************************************************
        // Constructors used to create or copy PPLEnvironment
        //****************************************************
        public PPLEnvironment(PPLSchema pSchema) : base(pSchema)
        {
            // Specificy the children allowed for this parent
            LegalChildren_Add(typeof(PPLNotes));
            // Notes and linked URIs are the only child types registered here, so no structural
            // element can be nested under a load case through this list.
            LegalChildren_Add(typeof(PPLLinkedURI));
        }
        //*************************************************************
        // Fetchs the coresponding grid key mnemonic
        //*************************************************************
        public override string GetSchemaKey()
        {
            return SchemaKey;
        }
        /// <summary>
        /// Caches the registry seal mode for this instance. A value of -1 means it has not been
        /// read yet, 1 means load cases are unsealed globally, and any other value leaves the
        /// decision to cIsSealed. In headless runs it is never read, so it stays at -1.
        /// </summary>
        private int cSealMode = -1;
        /// <summary>
        /// Holds the per-element seal flag, which Serialize exchanges as "Sealed". It starts true,
        /// so a new load case is sealed until a stored value or a caller clears it.
        /// </summary>
        private bool cIsSealed = true;
        /// <summary>
        /// Gives the effective seal state. Headless runs return the stored flag directly.
        /// Otherwise, registry mode 1 forces false no matter what the stored flag says. Because the
        /// getter also fills the cSealMode cache, callers that read cSealed before testing
        /// cSealMode see the cached mode.
        /// </summary>
        public bool cSealed
        {
            get
            {
                if (PPLMain.Headless)
                {
                    return cIsSealed;
                }
                if (cSealMode < 0)
                {
                    // The registry is read only on the first non-headless access. A missing entry
                    // defaults to 0, which means each element keeps its own flag. A later change
                    // to the registry value is not seen by an instance that has already cached it.
                    cSealMode = PPLMain.PPLRegistry.GetValueInt("Control", "LoadCaseSealMode", 0);
                }
                if (cSealMode == 1)
                {
                    // Unsealed globally
                    return false;
                }
                // Element specific
                return cIsSealed;
            }
            set
            {
                // The setter writes only the stored flag. Under global mode 1, setting true has no
                // visible effect until the mode changes.
                cIsSealed = value;
            }
        }
        /// <summary>
        /// Chooses the tree icon. The inventory variants are used only for the current load case in
        /// inventory mode. Evaluating cSealed first fills cSealMode, so the `cSealMode == 1` test
        /// that follows sees the real mode. Under global mode 1 the getter returns false, but the
        /// mode test still selects the sealed icons.
        /// </summary>
        public override int ImageIndex(PPLMain pPPLMain, PPLElement.DISPLAY_NAME_MODE pMode)
        {
            if (pMode == DISPLAY_NAME_MODE.INVENTORY && pPPLMain.IsCurrentLoadCase(this))
            {
                if (cSealed || cSealMode == 1)
                {
                    return (int) PPL_IMAGE_INDEX.LOAD_CASE_SEALED_INVENTORY;
                }
                else
                {
                    return (int) PPL_IMAGE_INDEX.LOAD_CASE_INVENTORY;
                }

            }
            if (cSealed || cSealMode == 1)
            {
                return (int) PPL_IMAGE_INDEX.LOAD_CASE_SEALED;
            }
            else
            {
                return (int) PPL_IMAGE_INDEX.LOAD_CASE;
            }
        }
        /// <summary>
        /// Names of attributes that stay editable on a sealed load case. BuildSchema fills this
        /// set, and ModifyAttributeDisplay reads it. Because it is a static HashSet, running
        /// BuildSchema again adds nothing new, and every instance shares the same list.
        /// </summary>
        public static HashSet<string> cNotSealedAttributes = new HashSet<string>();
        /// <summary>
        /// "Auto" follows the design code and applies the crossarm allowance only when Method is
        /// exactly "GO 95". "Yes" applies it. "No" or any other stored text does not.
        /// ModifyAttributeDisplay uses the result to mark CrossarmAllowance as not applicable.
        /// </summary>
        public bool ApplyGO95CrossarmAllowance
        {
            get
            {
                string sValue = GetValueString("ApplyCrossarmAllowance");
                if (sValue == "Auto")
                {
                    return GetValueString("Method") == "GO 95";
                }
                else
                {
                    return sValue == "Yes";
                }
            }
        }
        /// <summary>
        /// Same rule as the crossarm allowance, read from ApplyCableAllowance. For example, "Auto"
        /// with Method "NESC" gives false, so CableAllowance is shown as N/A.
        /// </summary>
        public bool ApplyGO95CableAllowance
        {
            get
            {
                string sValue = GetValueString("ApplyCableAllowance");
                if (sValue == "Auto")
                {
                    return GetValueString("Method") == "GO 95";
                }
                else
                {
                    return sValue == "Yes";
                }
            }
        }
        //*************************************************************
        // The Operator instance calls this to potentially modify
        // an existing attribute's displayed view.
        //*************************************************************
        public override AttributeDisplayModification ModifyAttributeDisplay(PPLGridModel.Attribute pAttribute)
        {
            // Each case below returns the N/A modification as soon as the attribute does not apply
            // under the current settings. That early return takes priority over the read-only
            // override applied for sealed load cases further down. A case that breaks out falls
            // through to the seal check.
            switch (pAttribute.cAttrName)
            {
                case "CrossarmAllowance":
                    if (!ApplyGO95CrossarmAllowance)
                    {
                        return AttrModNA();
                    }
                    break;
                case "CableAllowance":
                    if (!ApplyGO95CableAllowance)
                    {
                        return AttrModNA();
                    }
                    break;
                case "Solver":
                    // In legacy-only mode, displaying the Solver attribute also writes "Legacy"
                    // into the data, so merely showing the grid changes the stored value.
                    if (PPLMain.gLegacyModeOnly)
                    {
                        SetValue("Solver", "Legacy");
                        return AttrModNA();
                    }
                    break;
                case "Algorithm":
                    // Algorithm applies only to the advanced solver. Any other Solver text,
                    // including "Legacy", hides it as N/A.
                    if (GetValueString("Solver") != "Advanced")
                    {
                        return AttrModNA();
                    }
                    break;
                case "Pole Strength Factor":
                    // Steel poles do not use the generic pole strength factor, so it is N/A there.
                    // Every other parent type, and a null parent, keeps it.
                    if (Parent is PPLSteelPole)
                    {
                        return AttrModNA();
                    }
                    break;
                case "Strength Reduction Factor":
                case "Load Duration Factor":
                case "Immaturity Factor":
                case "Shaving Factor":
                case "Processing Factor":
                case "Degradation Factor":
                    // The six AS/NZS timber factors apply only when Method matches "AS/NZS 7000"
                    // exactly. Shear Area shares their group in the schema but is not listed here,
                    // so it stays applicable under every code.
                    if (GetValueString("Method") != "AS/NZS 7000")
                    {
                        return AttrModNA();
                    }
                    break;
                case "BucklingSectionPercentBCH":
                    // The percent-BCH value matters only when the section method is not
                    // "Standard". For example, "Percent BCH" leaves it editable.
                    if (GetValueString("SectionHeightMethod") == "Standard")
                    {
                        return AttrModNA();
                    }
                    break;
                case "NomWindAngle":
                    // The nominal wind angle is used only when the "Override Wind" boolean is set.
                    // Otherwise it is N/A.
                    if (!GetValueBoolean("Override Wind"))
                    {
                        return AttrModNA();
                    }
                    break;
                case "WindType":
                case "250 Rule":
                    // This uses a substring test, so any Method containing "NESC" keeps WindType
                    // and the 250 rule applicable. "GO 95", "CSA", "ASCE", "AS/NZS 7000" and "N/A"
                    // hide them.
                    if (!GetValueString("Method").Contains("NESC"))
                    {
                        return AttrModNA();
                    }
                    break;
                case "Installation or Replacement":
                    // The installation/replacement choice applies only when Method is exactly "GO
                    // 95". SynthDisplayedName adds it to the label only for that code as well.
                    if (GetValueString("Method") != "GO 95")
                    {
                        return AttrModNA();
                    }
                    break;
                case "ReportingAngle":
                    {
                        string sReportingMode = GetValueString("ReportingAngleMode");
                        // A reporting angle value is needed only for the "Fixed" and "Relative"
                        // modes. "Tip Deflection", "Wind" and "Load" derive the angle elsewhere,
                        // so the value is shown as N/A.
                        if ((sReportingMode != "Fixed") && (sReportingMode != "Relative"))
                        {
                            return AttrModNA();
                        }
                        break;
                    }
            }
            // A sealed load case makes every attribute read-only except those collected in
            // cNotSealedAttributes. A null return leaves the grid's default display unchanged.
            if (cSealed && !cNotSealedAttributes.Contains(pAttribute.cAttrName))
            {
                AttributeDisplayModification lMod = new AttributeDisplayModification();
                lMod.cReadOnly = AttributeDisplayModification.OVERRIDE.TRUE;
                return lMod;
            }
            return null;
        }
        //**********************************************************
        // Copy the Data from this instance into the target instance
        //**********************************************************
        public override PPLElement CopyElement()
        {
            // The base copies the attribute data, and the seal state is copied separately. Because
            // the effective property is copied, a copy made under global mode 1 receives false
            // rather than the source's stored flag.
            PPLElement nCopy = base.CopyElement();
            ((PPLEnvironment) nCopy).cSealed = cSealed;
            return nCopy;
        }


        //*************************************************************
        // Any Guid links in an PPLIssue instance that have a Guid which
        // matches pElementToSubstituteForThisElement should
        // have their link substituted with a link to this
        // instance. The Database instance can call this to do a massive 
        // substitution pass which is typically needed when the user
        // does something like delete a whole diductive set of Issue elements.
        //*************************************************************
        public override void Substitute(PPLElement pElementToSubstituteForThisElement, PPLMain pPPLMain)
        {
            base.Substitute(pElementToSubstituteForThisElement, pPPLMain);
            // Takes over the raw stored flag of the substitute, not its effective state. The cast
            // requires the substitute to be a PPLEnvironment and throws InvalidCastException for
            // any other element type.
            cSealed = ((PPLEnvironment) pElementToSubstituteForThisElement).cIsSealed;
        }
        //*************************************************************
        // Add 3D representation to the passed group.
        // The output model space is right hand with a Z-up datum 
        // centered at the pole tip.
        //*************************************************************
        public override void AddMesh3D(Model3DGroup pGroup, double pPoleTiltDirection, double pPoleTiltAmountInRadians, double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth)
        {
            // No geometry.
            return;
        }
        //*************************************************************
        // Add 3D representation to the passed group.
        // The output model space is right hand with a Z-up datum 
        // centered at the pole tip.
        //*************************************************************
        public override void AddLabels3D(Model3DGroup pGroup, double pPoleTiltDirection, double pPoleTiltAmountInRadians, double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth)
        {
            // No geometry.
            return;
        }
        //*************************************************************
        // Returns height above butt in inches. If the true vertical height
        // is not well defined for the object, -1 is returned.
        // Derived classes can override this to refine the behavior.
        //*************************************************************
        public override double GetRealWorldHeightFromButt()
        {
            return -1;
        }


        //**********************************************************
        // Returns the projected wind area as viewed by the wind
        // pressure in SQUARE INCHES
        //**********************************************************
        public override double ProjectedWindArea(LoadAnalysisConstants pLAC, bool pIncludeChildren)
        {
            // A load case adds no wind area and no weight, whatever pIncludeChildren says. The
            // same holds for ElementWeightInLbs below.
            return 0;
        }
        //**********************************************************
        // Returns the the element weight in POUNDS
        //**********************************************************
        public override double ElementWeightInLbs(LoadAnalysisConstants pLAC, bool pIncludeChildren)
        {
            return 0.0;
        }
        //**********************************************************
        // Call the appropriate dialog to build a derived class
        // from scratch or let the user substitute for this element.
        // THIS METHOD IS FOR IMPORTING ONLY!!!
        // This is called when a new instance is added to the PPLDataBaseForm.
        // if the derived class can build a new instance from scratch
        // the pCreate arguement is true and COK or 
        // CRET is returned if the user successfully builds a derived
        // thats ok. If the user cancels out a CCANCEL should be returned.
        // If the Module cannot be built from scratch, pCreate is false
        // and the user is expected to substitute for this Module.
        // A modal dialog allowing the user to pick from the catalog
        // should be used and a return of COK if the substitute is 
        // successful or CANCEL if the user decides to cancel out.
        //***********************************************************
        public override DialogResult CreateNewElementFromScratchOrSubstitute(PPLMain pParentWindow, bool pCreate)
        {
            // pCreate is not consulted. A load case is always obtained by choosing an existing
            // PPLEnvironment from the catalog filtered to this type. The using block disposes the
            // dialog on both the OK and the cancel path.
            using (PPLFilteredCatalogDialog lPPLCWSDialog = new PPLFilteredCatalogDialog(pParentWindow, typeof(PPLEnvironment)))
            {
                pParentWindow.SetToolFormPosition(lPPLCWSDialog);
                lPPLCWSDialog.Text = "Select " + "LoadCase";
                if (lPPLCWSDialog.ShowDialog() == DialogResult.OK)
                {
                    TreeNodeExpanded = lPPLCWSDialog.cSelectedElement.TreeNodeExpanded;
                    // Copies only the attributes declared on the selected element's schema object,
                    // overwriting this instance's values key by key. The seal flag is not part of
                    // Data, so it is not taken from the selection.
                    foreach (PPLGridModel.Attribute lAttribute in lPPLCWSDialog.cSelectedElement.Object.cAttributes)
                    {
                        Data[lAttribute.cAttrName] = lPPLCWSDialog.cSelectedElement.Data[lAttribute.cAttrName];
                    }
                    return DialogResult.OK;
                }
                return DialogResult.Cancel;
            }
        }
        //*************************************************************
        // All derived classes must implement this
        // Should populate Data from the DB if pSerializer is OUT,
        // populate the DB from Data if pSerializer is IN and Database
        // from Data if pSerializer is OUT_CLIPBOARD
        //*************************************************************
        public override void Serialize(PPLSerializer pSerializer)
        {
            // Older records may have no Solver value. Before the base load, the loader exchanges
            // Solver into a sentinel, and a sentinel that comes back unchanged is treated as
            // "stored record had no Solver". When saving, lAlreadySet stays true and none of the
            // defaulting below runs.
            bool lAlreadySet = true;
            if (pSerializer.Mode == PPLSerializer.SERIALIZE_MODE.LOADING)
            {
                string lTest = "unset";
                pSerializer.Exchange("Solver", ref lTest);
                if (lTest == "unset")
                {
                    lAlreadySet = false;
                }
            }

            // The base load must come first, because the defaults and migrations below overwrite
            // values that it has just filled in.
            base.Serialize(pSerializer);

            if (!lAlreadySet)
            {
                // A record without Solver becomes "Advanced" when it sits in the catalog or has no
                // parent. A load case already attached to a structure falls back to "Legacy".
                if (IsInCatalog() || (Parent == null))
                {
                    SetValue("Solver", "Advanced");
                }
                else
                {
                    // The loadcase may be locked down with PoleCAD which only supports the legacy solver
                    SetValue("Solver", "Legacy");
                }
            }
            // Legacy-only mode forces the Legacy solver on every pass, saving as well as loading,
            // after any default above.
            if (PPLMain.gLegacyModeOnly)
            {
                SetValue("Solver", "Legacy");
            }
            // Exchanges the raw field rather than the cSealed property, so the global registry
            // mode is never written into files. The field is also what gets filled on load.
            pSerializer.Exchange("Sealed", ref cIsSealed);
            if (pSerializer.Mode == PPLSerializer.SERIALIZE_MODE.LOADING)
            {
                // When either wind value is non-negative, pressure is taken as the source and Wind
                // Speed is recomputed from it. For example, a stored 4 psf rewrites the speed to
                // about 39.53 mph, overriding whatever speed was saved.
                if ((GetValueDouble("Horiz Wind Pres") >= 0) || (GetValueDouble("Wind Speed") >= 0))
                {
                    ConstrainCoordinates("Horiz Wind Pres");

                }

                // Clamps each stored threshold into 0..100 on load. For example, a saved 120
                // becomes 100 and a saved -5 becomes 0.
                ConstrainCoordinates("Guy Inadequate Thresh");
                ConstrainCoordinates("Guy At Cap Thresh");
                ConstrainCoordinates("Guy Near Cap Thresh");
                ConstrainCoordinates("PoleCapacityThreshhold");
                ConstrainCoordinates("Span Cap Thresh");

                string cDeflectionKey = "Deflection";
                string mString = GetValueString(cDeflectionKey);
                // The retired analysis names "No P-Delta" and "Standard" both map to "Linear", the
                // only linear entry in the current Deflection list. Any other stored text is left
                // as it is.
                if (mString == "No P-Delta" || mString == "Standard")
                {
                    SetValue(cDeflectionKey, "Linear");
                }


                string lTempChangeKey = "TempChangeFromCurrent";
                // Older files stored a temperature offset instead of TempMin. The offset is turned
                // into an absolute minimum and the old key is removed so that it is not migrated
                // again. For example, Temperature 65 and offset -33 give TempMin 32.
                if (Data.ContainsKey(lTempChangeKey))
                {
                    double lDeltaTemp = (double)Data[lTempChangeKey];
                    Data.Remove(lTempChangeKey);
                    double lTemperature = GetValueDouble("Temperature");
                    SetValue("TempMin", lTemperature + lDeltaTemp);
                }

                // When the file had no Span Cap Thresh, a code-dependent default replaces the
                // schema default of 10. The test reads the serializer's items rather than Data,
                // which the base load has already filled with defaults.
                if (!pSerializer.Items.ContainsKey("Span Cap Thresh"))
                {
                    // The match is exact, so only Method "NESC" reaches the 250 rule test. With
                    // "NESC", any rule containing "250B", including "Rule 250B Alternate", gives
                    // 40 and other rules give 20. "GO 95" gives 50, and every other code gives 40.
                    // All of these values lie inside the 0..100 range enforced by
                    // ConstrainCoordinates.
                    switch (GetValueString("Method"))
                    {
                        case "NESC":
                            {
                                if (GetValueString("250 Rule").Contains("250B"))
                                {
                                    SetValue("Span Cap Thresh", 40.0);
                                }
                                else
                                {
                                    SetValue("Span Cap Thresh", 20.0);
                                }
                            }
                            break;
                        case "GO 95":
                            SetValue("Span Cap Thresh", 50.0);
                            break;
                        default:
                            SetValue("Span Cap Thresh", 40.0);
                            break;
                    }
                }

            }
        }

        public FiniteElementBase.Algorithm Algorithm
        {
            get
            {
                // Any Algorithm text containing "Chol" selects Cholesky decomposition. Everything
                // else, including an empty or unknown value, selects conjugate gradient.
                if (GetValueString("Algorithm").Contains("Chol"))
                {
                    return FiniteElementBase.Algorithm.CholeskyDecomposition;
                }
                return FiniteElementBase.Algorithm.ConjugateGradient;
            }
        }
        //*************************************************************
        // Allow the object to cook, normalize or constrain various
        // attribute values when other attribute values change.
        // return true if local data structures were modified
        // return false if nothing changed
        //*************************************************************
        public override bool ConstrainCoordinates(string pPrimaryAttribute)
        {
            try
            {
                bool lRetVal = false;
                if (pPrimaryAttribute == "Wind Speed")
                {
                    // Pressure is speed squared times 1/390.625, which equals 0.00256, the same
                    // constant used for the reverse conversion below, so the two conversions are
                    // exact inverses. For example, 39.53 mph gives 1562.62 / 390.625 ≈ 4.00 psf,
                    // which matches the schema defaults.
                    double lPsf = Math.Pow(GetValueDouble(pPrimaryAttribute), 2) * (1.0 / 390.625);
                    SetValue("Horiz Wind Pres", lPsf);
                    lRetVal = true;
                }
                else if (pPrimaryAttribute == "Horiz Wind Pres")
                {
                    // This is the inverse of the speed conversion. For example, 4 psf gives √(4 /
                    // 0.00256) = √1562.5 ≈ 39.53 mph. The code does not guard against a negative
                    // pressure before taking the square root.
                    double lWindSpeed = Math.Sqrt(GetValueDouble(pPrimaryAttribute) / 0.00256);
                    SetValue("Wind Speed", lWindSpeed);
                    lRetVal = true;
                }
                else if ((pPrimaryAttribute == "Guy Inadequate Thresh") || 
                    (pPrimaryAttribute == "Guy At Cap Thresh") || 
                    (pPrimaryAttribute == "Guy Near Cap Thresh") ||
                    (pPrimaryAttribute == "PoleCapacityThreshhold") ||
                    (pPrimaryAttribute == "Span Cap Thresh"))
                {
                    // The five threshold attributes are percentages limited to 0..100. A value
                    // already inside the range is not rewritten, and clamping does not change
                    // lRetVal.
                    double lThreshold = GetValueDouble(pPrimaryAttribute);
                    if (lThreshold < 0)
                    {
                        lThreshold = 0.0;
                        SetValue(pPrimaryAttribute, lThreshold);
                    }
                    else if (lThreshold > 100)
                    {
                        lThreshold = 100.0;
                        SetValue(pPrimaryAttribute, lThreshold);
                    }
                }
                // This check runs on every call, whatever attribute triggered it, so any edit
                // re-evaluates the transverse wind load factor for Grade C under a 250C rule. For
                // example, a Wind Speed of 110 sets 0.75 and a Wind Speed of 90 sets 0.87.
                if ((GetValueString("Construction Grade") == "C") && GetValueString("250 Rule").Contains("250C"))
                {
                    // special case as defined in 250C 3) when transient wind speed is >= 100 mph
                    // and skip checking the small stuff since its only .001 off
                    string lTransWindLF = "TransWind LF";
                    if (this.GetValueDouble("Wind Speed") >= 100.0)
                    {
                        // Because the compare is exact, the value is written and a change is
                        // reported only when the factor actually differs, so a repeated call
                        // returns false.
                        if (GetValueDouble(lTransWindLF) != 0.75)
                        {
                            SetValue(lTransWindLF, 0.75);
                            lRetVal = true;
                        }
                    }
                    else
                    {
                        if (GetValueDouble(lTransWindLF) != 0.87)
                        {
                            SetValue(lTransWindLF, 0.87);
                            lRetVal = true;
                        }
                    }
                }

                return lRetVal;
            }
            catch
            {
                // Any exception during the adjustments is swallowed and reported as "nothing
                // changed", even if some values were already written before the failure.
                return false;
            }
        }


        //*************************************************************
        // The user has selected the element prior to editing it
        // return the corresponding grid key mnemonic
        //*************************************************************
        public override string GetGridKey()
        {
            // Lattice and multipole structures use their own grid layouts for load cases. Every
            // other parent, including none, uses the base key.
            if (Parent is PPLLatticeStructure)
            {
                return "Lattice LoadCase";
            }
            if (Parent is PPLMultiPoleStructure)
            {
                return "Multipole LoadCase";
            }
            return base.GetGridKey();
        }
        //*************************************************************
        // Hide the attribute in the grid
        //*************************************************************
        public override bool HideGridAttribute(string pAttrName)
        {
            // Solver is hidden under lattice, multipole, segmented and steel parents, and
            // Deflection only under lattice and multipole. All other attributes stay visible under
            // every parent, as far as this override is concerned.
            if ((pAttrName == "Solver") && ((Parent is PPLLatticeStructure) || 
                (Parent is PPLMultiPoleStructure) || 
                (Parent is PPLSegmentedPole) || 
                (Parent is PPLSteelPole)))
            {
                return true;
            }
            if ((pAttrName == "Deflection") && ((Parent is PPLLatticeStructure) || (Parent is PPLMultiPoleStructure)))
            {
                return true;
            }
            return false;
        }
        //************************************************************
        // Add a new instance of this derived class to the catalog
        // The schema for this elemet should be added to the
        // pGrid.
        //************************************************************
        public static void BuildSchema(PPLGridModel pModel)
        {
            // Element label
            PPLGridModel.Object lObject = new PPLGridModel.Object();
            // Builds the grid schema for a load case. The attribute names, enum texts and default
            // strings declared here are the keys that Serialize, ConstrainCoordinates, the display
            // hooks and SynthDisplayedName look up. Renaming one here requires the matching change
            // in those methods. Calls to cNotSealedAttributes.Add choose which attributes stay
            // editable on sealed load cases.
            PPLGridModel.Attribute a = null;
            // Define the schema here
            lObject.cObjectName = SchemaKey;
            lObject.cLabelColor = Color.Blue;

            a = lObject.AddAttrDef("Name", "LoadCase name", PPLGridModel.Attribute.ATTR_TYPE.STRING, 10);
            a.cDefaultValue = "";
            // The Method enum values are compared literally elsewhere: exact "GO 95", "CSA" and
            // "AS/NZS 7000" matches, and substring or prefix matches for "NESC".
            a = lObject.AddAttrDef("Method", "Calculation Method", PPLGridModel.Attribute.ATTR_TYPE.ENUMERATED, 10);
            a.DisplayedName = "Code";
            a.AddEnumValue("NESC", "National Electrical Safety Code");
            a.AddEnumValue("GO 95", "GO 95");
            a.AddEnumValue("ASCE", "Americal Society of Civil Engineers");
            a.AddEnumValue("CSA", "Canadian Standards Association");
            a.AddEnumValue("AS/NZS 7000", "AS/NZS 7000");
            a.AddEnumValue("N/A", "No special calculations");
            a.cDefaultValue = "NESC";
            string cSolverGroup = "Solver";
            // Serialize rewrites the retired values "No P-Delta" and "Standard" to "Linear", so
            // only the three values below ever reach the grid.
            a = lObject.AddAttrDef("Deflection", "Solution method to use", PPLGridModel.Attribute.ATTR_TYPE.ENUMERATED, 10);
            a.DisplayedName = "Analysis Method";
            a.AddEnumValue("Linear", "Static No P-Delta iterations performed");
            a.AddEnumValue("1 Iteration P-Δ", "Single iteration P-Delta");
            a.AddEnumValue("2nd Order P-Δ", "Fully Converged P-Delta");
            a.cDefaultValue = "Linear";
            a.cGroup = cSolverGroup;
            cNotSealedAttributes.Add(a.cAttrName);

            // New V5 setting fo continuous pole vs segmented behavior
            a = lObject.AddAttrDef("Fixity", "Groundline fixity mode", PPLGridModel.Attribute.ATTR_TYPE.ENUMERATED, 10);
            a.DisplayedName = "Groundline Fixity";
            a.AddEnumValue("Fixed", "Pole is fixed at groundline for guy analysis");
            a.AddEnumValue("Pinned", "Pole is gimbaled at groundline for guy analysis");
            a.cDefaultValue = "Fixed";
            a.cGroup = cSolverGroup;
            cNotSealedAttributes.Add(a.cAttrName);


            
            // FilterEnumValue removes "Legacy" from this list unless legacy solving is allowed,
            // while Serialize and ModifyAttributeDisplay can still write "Legacy" directly.
            a = lObject.AddAttrDef("Solver", "Solver to use", PPLGridModel.Attribute.ATTR_TYPE.ENUMERATED, 100);
            a.DisplayedName = "Solver";
            a.AddEnumValue("Legacy");
            a.AddEnumValue("Advanced");
            a.cDefaultValue = "Advanced";
            a.cGroup = cSolverGroup;
            cNotSealedAttributes.Add(a.cAttrName);

            // The enum texts must keep "Chol" in the Cholesky name, because the Algorithm property
            // maps values by that substring.
            a = lObject.AddAttrDef("Algorithm", "Algorithm to use", PPLGridModel.Attribute.ATTR_TYPE.ENUMERATED, 100);
            a.DisplayedName = "Algorithm";
            a.AddEnumValue("Cholesky Decomposition");
            a.AddEnumValue("Conjugate Gradient");
            a.cDefaultValue = "Cholesky Decomposition";
            a.cGroup = cSolverGroup;
            cNotSealedAttributes.Add(a.cAttrName);

            // Localized load districts
            a = lObject.AddAttrDef("District", "District", PPLGridModel.Attribute.ATTR_TYPE.ENUMERATED, 10);
            // If these are changed they need to match values in LoadingDistrict

            bool lUserDistrictsLoaded = false;
            // An optional text file of custom district names is read from the machine-wide
            // application data folder. Each non-blank line, trimmed, becomes one enum value.
            string lDistrictsPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\GalrovikPPL\\CustomLoadingDistricts.txt";
            try
            {
                if (File.Exists(lDistrictsPath))
                {
                    using (StreamReader lSettingsreader = new StreamReader(lDistrictsPath))
                    {
                        // The default is replaced as soon as the file opens. If the file turns out
                        // to have no non-blank line, the built-in list below replaces the default
                        // again with "Medium".
                        a.cDefaultValue = "<unset>";
                        string lCSVString = lSettingsreader.ReadLine();
                        while (lCSVString != null)
                        {
                            if (lCSVString.Trim() != string.Empty)
                            {
                                lUserDistrictsLoaded = true;
                                // This static flag switches off code-based district filtering in
                                // FilterEnumValue for every instance. The code shown only ever
                                // sets it to true.
                                gUserDistricts = true;
                                a.AddEnumValue(lCSVString.Trim());
                            }
                            lCSVString = lSettingsreader.ReadLine();
                        }
                        lSettingsreader.Close();
                    }
                }
            }
            catch (Exception lException)
            {
                // A read failure is logged and not rethrown. If it happens after some lines were
                // added, those custom values stay and the built-in list is skipped.
                PPLMain.LogException(lException);
            }

            // These names must match the sets in FilterEnumValue. Values in none of those sets,
            // such as "Manual" and "Warm Island", are kept for every code.
            if (!lUserDistrictsLoaded)
            {
                a.AddEnumValue("Light");
                a.AddEnumValue("Medium");
                a.AddEnumValue("Medium A");
                a.AddEnumValue("Medium B");
                a.AddEnumValue("Heavy");
                a.AddEnumValue("Severe");
                a.AddEnumValue("Manual");
                a.AddEnumValue("Warm Island");
                a.AddEnumValue("Special");
                a.AddEnumValue("Unset");
                a.cDefaultValue = "Medium";
            }
            // "N/A" is appended to both the custom list and the built-in list.
            a.AddEnumValue("N/A");
            string cGroupIceKey = "Ice";
            a.cGroup = cGroupIceKey;

            a = lObject.AddAttrDef("Radial Ice", "Radial Thickness of Ice", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            a.DisplayedName = "Radial Ice (in)";
            a.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_MILLIMETERS;
            a.cFormat = "0.00";
            a.cDefaultValue = "0.25";
            a.cGroup = cGroupIceKey;

            a = lObject.AddAttrDef("Ice Density", "Ice Density in lbs per cubic inch", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            a.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_POUNDS_PER_CUBIC_INCH_display_as_POUNDS_PER_CUBIC_FOOT_or_KILOGRAMS_PER_CUBIC_METER;
            a.DisplayedName = "Ice Density (lb/ft^3)";
            // The value is stored per cubic inch and displayed per cubic foot. For example,
            // 0.032986 lb/in³ × 1728 ≈ 57.0 lb/ft³.
            a.cDefaultValue = "0.032986";
            a.cFormat = "0.00";
            a.cGroup = cGroupIceKey;

            string cGroupWind = "Wind";
            a = lObject.AddAttrDef("Wind Speed", "NESC Basic Wind Speed at 33 Feet / ASCE Fastest Wind", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            a.DisplayedName = "Wind Speed (mph)";
            a.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_MILES_PER_HOUR_display_as_MILES_PER_HOUR_or_KILOMETERS_PER_HOUR;
            // The default speed and the default pressure of 4 below agree under the conversion in
            // ConstrainCoordinates, so the loader's recompute leaves the default pair unchanged.
            a.cDefaultValue = "39.53";
            a.cFormat = "0.00";
            a.cGroup = cGroupWind;

            a = lObject.AddAttrDef("Horiz Wind Pres", "Horizontal Wind Pressure in lbs per square foot", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            a.DisplayedName = "Wind Pressure (lb/ft^2)";
            a.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_PSF_display_as_PSF_or_PASCAL;
            a.cDefaultValue = "4";
            a.cFormat = "0.00";
            a.cGroup = cGroupWind;
            string cGroupTemp = "Temperature";
            a = lObject.AddAttrDef("Temperature", "Temperature", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            a.DisplayedName = "Temperature (°f)";
            a.cDefaultValue = "65";
            a.cFormat = "0.0";
            a.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_FAHRENHEIT_display_as_FAHRENHEIT_or_CELSIUS;
            a.cGroup = cGroupTemp;

            a = lObject.AddAttrDef("TempMin", "Minimum Temperature", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            a.DisplayedName = "Temp Min (°f)";
            a.cDefaultValue = "32";
            a.cFormat = "0.0";
            a.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_FAHRENHEIT_display_as_FAHRENHEIT_or_CELSIUS;
            a.cGroup = cGroupTemp;

            a = lObject.AddAttrDef("TempMax", "Maximum Temperature", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            a.DisplayedName = "Temp Max (°f)";
            a.cDefaultValue = "212";
            a.cFormat = "0.0";
            a.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_FAHRENHEIT_display_as_FAHRENHEIT_or_CELSIUS;
            a.cGroup = cGroupTemp;

            // SynthDisplayedName strips the first two characters of this value. "2007" shows as
            // "07", and "N/A" shows as "A".
            a = lObject.AddAttrDef("WindType", "Wind calculation type", PPLGridModel.Attribute.ATTR_TYPE.ENUMERATED, 10);
            a.AddEnumValue("1997");
            a.AddEnumValue("2002");
            a.AddEnumValue("2007");
            a.AddEnumValue("2012");
            a.AddEnumValue("2017");
            a.AddEnumValue("N/A");
            a.cDefaultValue = "2007";
            a.DisplayedName = "NESC Standard";
            a.cGroup = cGroupWind;


            // The list holds every grade for every code. FilterEnumValue narrows what each code
            // offers: NESC gets B and C, GO 95 gets A, F, B and C, and CSA gets 1, 2 and 3, with
            // "N/A" kept for all.
            a = lObject.AddAttrDef("Construction Grade", "Construction Grade", PPLGridModel.Attribute.ATTR_TYPE.ENUMERATED, 10);
            a.AddEnumValue("A");
            a.AddEnumValue("F");
            a.AddEnumValue("B");
            a.AddEnumValue("C");
            a.AddEnumValue("1");  // 250C
            a.AddEnumValue("2");  // 250C
            a.AddEnumValue("3");  // 250C
            a.AddEnumValue("N/A");
            a.cDefaultValue = "B";
            a.DisplayedName = "Construction Grade";

            a = lObject.AddAttrDef("Crossing Conditions", "Describes the crossings conditions of the site", PPLGridModel.Attribute.ATTR_TYPE.ENUMERATED, 10);
            a.AddEnumValue("Unknown");
            a.AddEnumValue("None");
            a.AddEnumValue("At Crossing");
            a.cDefaultValue = "Unknown";
            a.DisplayedName = "Crossing Conditions";

            // Only meaningful for GO 95. ModifyAttributeDisplay hides it for other codes, and the
            // GO 95 label adds the chosen value.
            a = lObject.AddAttrDef("Installation or Replacement", "Use load factors at installation or load factors at replacement", PPLGridModel.Attribute.ATTR_TYPE.ENUMERATED, 10);
            a.AddEnumValue("At Installation", "New");
            a.AddEnumValue("At Replacement", "Existing");
            a.cDefaultValue = "At Installation";
            cNotSealedAttributes.Add(a.cAttrName);

            a = lObject.AddAttrDef("Override Wind", "Apply fixed wind angle", PPLGridModel.Attribute.ATTR_TYPE.BOOLEAN, 10);
            a.cGroup = cGroupWind;
            cNotSealedAttributes.Add(a.cAttrName);

            // Stored in radians and shown in degrees. It applies only when Override Wind is set.
            a = lObject.AddAttrDef("NomWindAngle", "Nominal wind angle", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            a.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_RADIANS_display_as_DEGREES;
            a.cDefaultValue = "0";
            a.cFormat = "0.00";
            a.DisplayedName = "Override Wind Angle (°)";
            a.cGroup = cGroupWind;
            cNotSealedAttributes.Add(a.cAttrName);

            // Terrain Exposure and Force Coef below are declared but not visible in the grid.
            a = lObject.AddAttrDef("Terrian Exposure", "ASCE Terrian Exposure Code", PPLGridModel.Attribute.ATTR_TYPE.ENUMERATED, 10);
            a.AddEnumValue("B");
            a.AddEnumValue("C");
            a.AddEnumValue("D");
            a.AddEnumValue("N/A");
            a.cDefaultValue = "N/A";
            a.DisplayedName = "Terrain Exposure";
            a.cVisible = false;

            a = lObject.AddAttrDef("Force Coef", "ASCE Force Coefficient", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            a.cDefaultValue = "0.0";
            a.cFormat = "0.00";
            a.DisplayedName = "Force Coef";
            a.cVisible = false;

            string cTimberDesignGroup = "ANSI";
            a = lObject.AddAttrDef("Apply FSR", "Apply ANSI O5.1.2008 Fiber Strength Reduction calculations for wood poles >= 60 feet in length", PPLGridModel.Attribute.ATTR_TYPE.BOOLEAN, 10);
            a.cDefaultValue = "No";
            a.cGroup = cTimberDesignGroup;

            string cTimberDesignASNZ7000Key = "AS/NZS 7000";
            // The six AS/NZS factors default to 1.0 and are unsigned. ModifyAttributeDisplay shows
            // them only when Method is "AS/NZS 7000".
            a = lObject.AddAttrDef("Strength Reduction Factor", "Strength Reduction Factor", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            a.DisplayedName = "Φ " + a.cAttrName;
            a.cDefaultValue = "1.0";
            a.cUnsigned = true;
            a.cFormat = "0.0##";
            a.cGroup = cTimberDesignASNZ7000Key;

            a = lObject.AddAttrDef("Load Duration Factor", "Load Duration Factor", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            a.DisplayedName = "K1 " + a.cAttrName;
            a.cDefaultValue = "1.0";
            a.cUnsigned = true;
            a.cFormat = "0.0##";
            a.cGroup = cTimberDesignASNZ7000Key;

            a = lObject.AddAttrDef("Immaturity Factor", "Immaturity Factor", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            a.DisplayedName = "K20 " + a.cAttrName;
            a.cDefaultValue = "1.0";
            a.cUnsigned = true;
            a.cFormat = "0.0##";
            a.cGroup = cTimberDesignASNZ7000Key;

            a = lObject.AddAttrDef("Shaving Factor", "Shaving Factor", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            a.DisplayedName = "K21 " + a.cAttrName;
            a.cDefaultValue = "1.0";
            a.cUnsigned = true;
            a.cFormat = "0.0##";
            a.cGroup = cTimberDesignASNZ7000Key;

            a = lObject.AddAttrDef("Processing Factor", "Processing Factor", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            a.DisplayedName = "K22 " + a.cAttrName;
            a.cDefaultValue = "1.0";
            a.cUnsigned = true;
            a.cFormat = "0.0##";
            a.cGroup = cTimberDesignASNZ7000Key;

            a = lObject.AddAttrDef("Degradation Factor", "Degradation Factor", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            a.DisplayedName = "Kd " + a.cAttrName;
            a.cDefaultValue = "1.0";
            a.cUnsigned = true;
            a.cFormat = "0.0##";
            a.cGroup = cTimberDesignASNZ7000Key;

            a = lObject.AddAttrDef("Shear Area", "Shear Area", PPLGridModel.Attribute.ATTR_TYPE.ENUMERATED, 10);
            a.DisplayedName = "Shear Area";
            a.cDefaultValue = "Tip";
            a.AddEnumValue("Tip");
            a.AddEnumValue("Actual");
            a.cGroup = cTimberDesignASNZ7000Key;

            string cAllowances = "Allowances";
            // Cable chair crossarm allowance
            a = lObject.AddAttrDef("ApplyCrossarmAllowance", "Cable chair allowance on crossarm mode", PPLGridModel.Attribute.ATTR_TYPE.ENUMERATED, 50);
            a.DisplayedName = "Apply Crossarm Allowance";
            a.AddEnumValue("Auto");
            a.AddEnumValue("Yes");
            a.AddEnumValue("No");
            a.cDefaultValue = "Auto";
            cNotSealedAttributes.Add(a.cAttrName);
            a.cGroup = cAllowances;

            a = lObject.AddAttrDef("CrossarmAllowance", "Allowance for cable chair on crossarm", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            a.DisplayedName = "Cable chair on Arm (lbs)";
            a.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_POUNDS_display_as_POUNDS_or_KILOGRAMS;
            a.cUnsigned = true;
            a.cDefaultValue = "300";
            a.cGroup = cAllowances;

            a = lObject.AddAttrDef("ApplyCableAllowance", "Ladder or Chair", PPLGridModel.Attribute.ATTR_TYPE.ENUMERATED, 50);
            a.DisplayedName = "Apply Cable Allowance";
            a.AddEnumValue("Auto");
            a.AddEnumValue("Yes");
            a.AddEnumValue("No");
            a.cDefaultValue = "Auto";
            cNotSealedAttributes.Add(a.cAttrName);
            a.cGroup = cAllowances;

            a = lObject.AddAttrDef("CableAllowance", "Cable tension allowance for chair or ladder", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            a.DisplayedName = "Cable allowance (lbs)";
            a.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_POUNDS_display_as_POUNDS_or_KILOGRAMS;
            a.cUnsigned = true;
            a.cDefaultValue = "300";
            a.cGroup = cAllowances;

            string cNESCLFGroup = "NESC";
            // The "250B", "250C" and "250D" substrings in these values drive ConstrainCoordinates,
            // SynthDisplayedName and the Span Cap Thresh defaults in Serialize. SynthDisplayedName
            // strips the "Rule " prefix to build labels.
            a = lObject.AddAttrDef("250 Rule", "Rule applied from NESC 250 when calculating the loads", PPLGridModel.Attribute.ATTR_TYPE.ENUMERATED, 10);
            a.AddEnumValue("Rule 250B"); // matches LDRG list.
            a.AddEnumValue("Rule 250B Alternate"); // 2012 uses 250B with NESC wind 
            a.AddEnumValue("Rule 250C");
            a.AddEnumValue("Rule 250D");
            a.AddEnumValue("N/A");
            a.cDefaultValue = "Rule 250B";
            a.cGroup = cNESCLFGroup;
            string cPoleLFsKey = "Pole LFs";
            // The pole, guy and anchor factor groups use the same default factors: 1.5 vertical,
            // 2.5 transverse wind, 1.65 transverse tension, 1.10 general longitudinal and 1.65
            // deadend longitudinal.
            a = lObject.AddAttrDef("Vertical LF", "NESC Vertical Load Factor for applied 250 rule calculations for the selected Construction Grade", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            a.cDefaultValue = "1.5";
            a.cFormat = "0.00##";
            a.DisplayedName = "Vertical Pole LF";
            a.cGroup = cPoleLFsKey;

            // ConstrainCoordinates overwrites this factor with 0.75 or 0.87 for Grade C under a
            // 250C rule, so a user edit holds only outside that case.
            a = lObject.AddAttrDef("TransWind LF", "NESC Transverse Wind Load Factor for applied 250 rule calculations for the selected Construction Grade", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            a.cDefaultValue = "2.5";
            a.cFormat = "0.00##";
            a.DisplayedName = "Transverse Wind Pole LF";
            a.cGroup = cPoleLFsKey;

            a = lObject.AddAttrDef("TransTension LF", "NESC Transverse Wire Tesnion Load Factor for applied 250 rule calculations for the selected Construction Grade", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            a.cDefaultValue = "1.65";
            a.cFormat = "0.00##";
            a.DisplayedName = "Wire Tension (Guyed, Junction, Angle) Pole LF";
            a.cGroup = cPoleLFsKey;

            a = lObject.AddAttrDef("GeneralLongitude LF", "NESC General Non-Deadend Longitudinal Load Factor for applied 250 rule calculations for the selected Construction Grade", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            a.cDefaultValue = "1.10";
            a.cFormat = "0.00##";
            a.DisplayedName = "Wire Tension (Unguyed Tangent) Pole LF";
            a.cGroup = cPoleLFsKey;

            a = lObject.AddAttrDef("DeadendLongitude LF", "NESC Deadend Longitudinal Load Factor for applied 250 rule calculations for the selected Construction Grade", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            a.cDefaultValue = "1.65";
            a.cFormat = "0.00##";
            a.DisplayedName = "Wire Tension (Deadend) Pole LF";
            a.cGroup = cPoleLFsKey;

            string cGuyLFsKey = "Guy LFs";
            a = lObject.AddAttrDef("Guy Vertical LF", "NESC Vertical Load Factor for applied 250 rule calculations for the selected Construction Grade", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            a.cDefaultValue = "1.5";
            a.cFormat = "0.00##";
            a.DisplayedName = "Vertical Guy LF";
            a.cGroup = cGuyLFsKey;

            a = lObject.AddAttrDef("Guy TransWind LF", "NESC Transverse Wind Load Factor for applied 250 rule calculations for the selected Construction Grade", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            a.cDefaultValue = "2.5";
            a.cFormat = "0.00##";
            a.DisplayedName = "Transverse Wind Guy LF";
            a.cGroup = cGuyLFsKey;

            a = lObject.AddAttrDef("Guy TransTension LF", "NESC Transverse Wire Tesnion Load Factor for applied 250 rule calculations for the selected Construction Grade", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            a.cDefaultValue = "1.65";
            a.cFormat = "0.00##";
            a.DisplayedName = "Guy Tension (Guyed, Junction, Angle) Guy LF";
            a.cGroup = cGuyLFsKey;

            a = lObject.AddAttrDef("Guy GeneralLongitude LF", "NESC General Non-Deadend Longitudinal Load Factor for applied 250 rule calculations for the selected Construction Grade", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            a.cDefaultValue = "1.10";
            a.cFormat = "0.00##";
            a.DisplayedName = "Guy Tension (Unguyed Tangent) Guy LF";
            a.cGroup = cGuyLFsKey;

            a = lObject.AddAttrDef("Guy DeadendLongitude LF", "NESC Deadend Longitudinal Load Factor for applied 250 rule calculations for the selected Construction Grade", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            a.cDefaultValue = "1.65";
            a.cFormat = "0.00##";
            a.DisplayedName = "Guy Tension (Deadend) Guy LF";
            a.cGroup = cGuyLFsKey;

            string cAnchorLFsKey = "Anchor LFs";
            a = lObject.AddAttrDef("Anchor Vertical LF", "NESC Vertical Load Factor for applied 250 rule calculations for the selected Construction Grade", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            a.cDefaultValue = "1.5";
            a.cFormat = "0.00##";
            a.DisplayedName = "Anchor Vertical Anchor LF";
            a.cGroup = cAnchorLFsKey;

            a = lObject.AddAttrDef("Anchor TransWind LF", "NESC Transverse Wind Load Factor for applied 250 rule calculations for the selected Construction Grade", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            a.cDefaultValue = "2.5";
            a.cFormat = "0.00##";
            a.DisplayedName = "Anchor Transverse Wind Anchor LF";
            a.cGroup = cAnchorLFsKey;

            a = lObject.AddAttrDef("Anchor TransTension LF", "NESC Transverse Wire Tesnion Load Factor for applied 250 rule calculations for the selected Construction Grade", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            a.cDefaultValue = "1.65";
            a.cFormat = "0.00##";
            a.DisplayedName = "Anchor Tension (Guyed, Junction, Angle) Anchor LF";
            a.cGroup = cAnchorLFsKey;

            a = lObject.AddAttrDef("Anchor GeneralLongitude LF", "NESC General Non-Deadend Longitudinal Load Factor for applied 250 rule calculations for the selected Construction Grade", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            a.cDefaultValue = "1.10";
            a.cFormat = "0.00##";
            a.DisplayedName = "Anchor Tension (Unguyed Tangent) Anchor LF";
            a.cGroup = cAnchorLFsKey;

            a = lObject.AddAttrDef("Anchor DeadendLongitude LF", "NESC Deadend Longitudinal Load Factor for applied 250 rule calculations for the selected Construction Grade", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            a.cDefaultValue = "1.65";
            a.cFormat = "0.00##";
            a.DisplayedName = "Anchor Tension (Deadend) Anchor LF";
            a.cGroup = cAnchorLFsKey;

            string cStrengthKey = "Strength";
            // Declared without a group. ModifyAttributeDisplay marks it N/A when the parent is a
            // steel pole.
            a = lObject.AddAttrDef("Pole Strength Factor", "Pole Strength Factor value", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            a.cDefaultValue = "0.85";
            a.cFormat = "0.00##";

            a = lObject.AddAttrDef("Manufactured Pole Strength Factor", "Pole Strength Factor value", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            a.DisplayedName = "Mfg Pole Str Factor";
            a.cDefaultValue = "1.0";
            a.cFormat = "0.00##";
            a.cGroup = cStrengthKey;

            a = lObject.AddAttrDef("Crossarm Strength Factor", "Crosarm Strength Factor value", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            a.cDefaultValue = "0.50";
            a.cFormat = "0.00##";
            a.cGroup = cStrengthKey;

            a = lObject.AddAttrDef("Guy Strength Factor", "Guy Strength Factor value", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            a.cDefaultValue = "0.9";
            a.cFormat = "0.00##";
            a.cGroup = cStrengthKey;

            a = lObject.AddAttrDef("Anchor Strength Factor", "Anchor Strength Factor value", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            a.cDefaultValue = "1.0";
            a.cFormat = "0.00##";
            a.cGroup = cStrengthKey;

            string cThreshholdKey = "Threshold";
            // The name is spelled "Threshhold", and Serialize and ConstrainCoordinates use that
            // same spelling. It stays editable on sealed load cases.
            a = lObject.AddAttrDef("PoleCapacityThreshhold", "PoleCapacityThreshhold", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            a.DisplayedName = "Capacity Threshold %";
            a.cDefaultValue = "75";
            a.cTrackerRangeMax = 100;
            a.cUnsigned = true;
            a.cFormat = "0.0";
            a.cGroup = cThreshholdKey;
            cNotSealedAttributes.Add(a.cAttrName);

            a = lObject.AddAttrDef("Guy Inadequate Thresh", "", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            // The guy and span thresholds are stored as percentages from 0 to 100 and displayed
            // inverted. ConstrainCoordinates clamps them on load and on edit.
            a.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_PERCENT_0_TO_100_display_as_INVERSE_PERCENT_0_TO_100;
            a.cDefaultValue = "0.5";
            a.DisplayedName = "Guy/Anch Inadequate %";
            a.cFormat = "0.0";
            a.cTrackerRangeMax = 100;
            a.cUnsigned = true;
            a.cGroup = cThreshholdKey;

            a = lObject.AddAttrDef("Guy At Cap Thresh", "", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            a.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_PERCENT_0_TO_100_display_as_INVERSE_PERCENT_0_TO_100;
            a.cDefaultValue = "2";
            a.DisplayedName = "Guy/Anch At Cap %";
            a.cFormat = "0.0";
            a.cTrackerRangeMax = 100;
            a.cUnsigned = true;
            a.cGroup = cThreshholdKey;

            a = lObject.AddAttrDef("Guy Near Cap Thresh", "", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            a.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_PERCENT_0_TO_100_display_as_INVERSE_PERCENT_0_TO_100;
            a.cDefaultValue = "10";
            a.DisplayedName = "Guy/Anch Near Cap %";
            a.cFormat = "0.0";
            a.cTrackerRangeMax = 100;
            a.cUnsigned = true;
            a.cGroup = cThreshholdKey;

            // This default of 10 applies only to new records. Files that lack the attribute get
            // 20, 40 or 50 from Serialize, depending on the code and the 250 rule.
            a = lObject.AddAttrDef("Span Cap Thresh", "", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            a.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_PERCENT_0_TO_100_display_as_INVERSE_PERCENT_0_TO_100;
            a.cDefaultValue = "10";
            a.DisplayedName = "Span Load Thresh %";
            a.cFormat = "0.0";
            a.cTrackerRangeMax = 100;
            a.cUnsigned = true;
            a.cGroup = cThreshholdKey;

            string cBuckling = "Buckling";
            a = lObject.AddAttrDef("BucklingConstUnguyed", "Buckling constant unguyed", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            a.DisplayedName = "Unguyed Constant";
            a.cDefaultValue = "2";
            a.cFormat = "0.00";
            a.cGroup = cBuckling;

            a = lObject.AddAttrDef("BucklingConstGuyed", "Buckling constant guyed", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            a.DisplayedName = "Guyed Constant";
            a.cDefaultValue = "0.707106781186548";
            a.cFormat = "0.00##";
            a.cGroup = cBuckling;

            a = lObject.AddAttrDef("BucklingConstGuyedDeadend", "Buckling constant guyed deadend", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            a.DisplayedName = "Guyed Deadend Const";
            a.cDefaultValue = "0.707106781186548";
            a.cFormat = "0.00##";
            a.cGroup = cBuckling;

            // Section Method and Percent BCH are hidden. With "Standard", ModifyAttributeDisplay
            // also marks Percent BCH as N/A.
            a = lObject.AddAttrDef("SectionHeightMethod", "Buckling method", PPLGridModel.Attribute.ATTR_TYPE.ENUMERATED, 10);
            a.DisplayedName = "Section Method";
            a.cDefaultValue = "Standard";
            a.AddEnumValue("Standard");
            a.AddEnumValue("Percent BCH");
            a.cVisible = false;
            a.cGroup = cBuckling;

            a = lObject.AddAttrDef("BucklingSectionPercentBCH", "Percent of Buckling Column Height to use as Buckling Section", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            // Stored as a fraction and displayed as a percent. For example, 0.33333333 displays as
            // 33.33.
            a.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_PERCENT_0_TO_1_display_as_PERCENT_0_TO_100;
            a.DisplayedName = "Percent BCH";
            a.cDefaultValue = "0.33333333";
            a.cFormat = "0.00";
            a.cVisible = false;
            a.cGroup = cBuckling;

            string cReportingKey = "Reporting";
            // Only "Fixed" and "Relative" make ReportingAngle applicable, and
            // ModifyAttributeDisplay depends on those exact texts.
            a = lObject.AddAttrDef("ReportingAngleMode", "Reporting Angle Mode", PPLGridModel.Attribute.ATTR_TYPE.ENUMERATED, 10);
            a.DisplayedName = "Report Angle Mode";
            a.AddEnumValue("Tip Deflection");
            a.AddEnumValue("Wind");
            a.AddEnumValue("Load");
            a.AddEnumValue("Relative");
            a.AddEnumValue("Fixed");
            a.cDefaultValue = "Load";
            cNotSealedAttributes.Add(a.cAttrName);
            a.cGroup = cReportingKey;

            a = lObject.AddAttrDef("ReportingAngle", "Reporting angle", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            a.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_RADIANS_display_as_DEGREES;
            // π/2 radians is stored as text and displays as 90.00°. The group is assigned twice
            // below, and the later assignment, Reporting, is the one that holds.
            a.cDefaultValue = (Math.PI / 2) + "";
            a.cFormat = "0.00";
            a.DisplayedName = "Reporting Angle (°)";
            a.cGroup = cGroupWind;
            cNotSealedAttributes.Add(a.cAttrName);
            a.cGroup = cReportingKey;

            // The over-capacity signal flags and Simplified Rendering stay editable on sealed load
            // cases. Carry Cap Up is not added to the unsealed set, so sealing makes it read-only.
            a = lObject.AddAttrDef("SpanCapSignal", "", PPLGridModel.Attribute.ATTR_TYPE.BOOLEAN, 50);
            cNotSealedAttributes.Add(a.cAttrName);
            a.cDefaultValue = "Yes";
            a.DisplayedName = "Signal Span Over Cap";
            a.cGroup = cReportingKey;

            a = lObject.AddAttrDef("ArmCapSignal", "", PPLGridModel.Attribute.ATTR_TYPE.BOOLEAN, 50);
            cNotSealedAttributes.Add(a.cAttrName);
            a.cDefaultValue = "Yes";
            a.DisplayedName = "Signal Crossarm Over Cap";
            a.cGroup = cReportingKey;

            a = lObject.AddAttrDef("GuyCapSignal", "", PPLGridModel.Attribute.ATTR_TYPE.BOOLEAN, 50);
            cNotSealedAttributes.Add(a.cAttrName);
            a.cDefaultValue = "Yes";
            a.DisplayedName = "Signal Guy Over Cap";
            a.cGroup = cReportingKey;

            a = lObject.AddAttrDef("AnchorCapSignal", "", PPLGridModel.Attribute.ATTR_TYPE.BOOLEAN, 50);
            cNotSealedAttributes.Add(a.cAttrName);
            a.cDefaultValue = "Yes";
            a.DisplayedName = "Signal Anchor Over Cap";
            a.cGroup = cReportingKey;

            a = lObject.AddAttrDef("SimpleRendering", "", PPLGridModel.Attribute.ATTR_TYPE.BOOLEAN, 50);
            cNotSealedAttributes.Add(a.cAttrName);
            a.cDefaultValue = "No";
            a.DisplayedName = "Simplified Rendering";
            a.cGroup = cReportingKey;

            a = lObject.AddAttrDef("CarryCapacityUp", "Carry moment capacy upwards", PPLGridModel.Attribute.ATTR_TYPE.BOOLEAN, 10);
            a.DisplayedName = "Carry Cap Up";
            a.cDefaultValue = "No";
            a.cGroup = cReportingKey;

            // Registers the finished object under SchemaKey, which is the same key GetSchemaKey
            // returns for instances.
            pModel.cObjects.Add(SchemaKey, lObject);
        }
        //************************************************************
        // Return a synthetic name
        //************************************************************
        public override string SynthDisplayedName(DISPLAY_NAME_MODE pMode)
        {
            // A non-blank Name always wins. A synthesized label is built only when the load case
            // is sealed, or the global unseal mode is on, and the Name is blank. An unsealed load
            // case with a blank Name returns an empty string.
            string lSuffix = GetValueString("Name").Trim();
            if (cSealed || (cSealMode == 1))
            {
                if (lSuffix == string.Empty)
                {
                    string lOpx = string.Empty;
                    // "At Crossing" adds an "X" marker, which only the 250B label uses.
                    if (GetValueString("Crossing Conditions") == "At Crossing")
                    {
                        lOpx = "X";
                    }
                    string lMethod;
                    lMethod = GetValueString("Method");
                    if (lMethod.Contains("NESC"))
                    {
                        // Stripping "Rule " leaves "250B", "250B Alternate", "250C", "250D" or
                        // "N/A". The StartsWith tests below choose the label form from that text.
                        string l250RuleVal = GetValueString("250 Rule").Replace("Rule ", string.Empty);
                        // Format will have WindType + 250 rule
                        string l250RuleDisplay = string.Empty;
                        if (l250RuleVal.StartsWith("250B"))
                        {
                            if (lMethod.Contains("NESC"))
                            {
                                // The WindType year is padded with spaces, and a value longer than
                                // two characters loses its first two. For example, "2017" shows as
                                // " 17 ".
                                l250RuleDisplay = string.Format(" {0} ", GetValueString("WindType"));
                                if (l250RuleDisplay.Trim().Length > 2)
                                {
                                    // remove the 19 or 20 to make the spacing cleaner -- this will display 97 98 2 07 12 or 17
                                    l250RuleDisplay = string.Format(" {0} ", l250RuleDisplay.Trim().Substring(2));
                                }
                            }
                        }
                        else
                        {
                            if (l250RuleVal.StartsWith("250C"))
                            {
                                l250RuleDisplay = " Ext Wind ";
                            }
                            else if (l250RuleVal.StartsWith("250D"))
                            {
                                l250RuleDisplay = " Ext Wind & Ice ";
                            }
                        }
                        // The format places two spaces after the code when the rule display is
                        // padded. For example, NESC with 250B and WindType 2007 gives "NESC  07
                        // (250B)". A "N/A" rule gives "NESC  (N/A)".
                        string lMiniLabel = string.Format("{0} {1}({2})", lMethod, l250RuleDisplay, l250RuleVal);
                        if (l250RuleVal.StartsWith("250C"))
                        {
                            // The 250C label adds only the grade. For example, "NESC  Ext Wind
                            // (250C) Grade C". District, ice and wind are left out.
                            lMiniLabel = lMiniLabel + " Grade " + GetValueString("Construction Grade");
                            lSuffix = lMiniLabel;
                        }
                        else if (l250RuleVal.StartsWith("250B"))
                        {
                            double lHorizPressure = GetValueDouble("Horiz Wind Pres");
                            double lRadialIce = GetValueDouble("Radial Ice");
                            // With the defaults, this builds "NESC  07 (250B) Grade B , Medium",
                            // followed by the ice and wind part. The space before the comma is
                            // present even when lOpx is empty.
                            lSuffix = lMiniLabel + " Grade ";
                            lSuffix = lSuffix + GetValueString("Construction Grade") + " ";
                            lSuffix = lSuffix + lOpx + ", ";
                            lSuffix = lSuffix + GetValueString("District");
                            // The ice and wind part is added only when at least one of the two is
                            // non-zero, and each entry appears only when its own value is
                            // non-zero. Ice alone ends as "(I:0.25in )", with a space before the
                            // closing parenthesis.
                            if (lRadialIce != 0.0 || lHorizPressure != 0.0)
                            {
                                lSuffix += " (";
                                if (lRadialIce != 0.0)
                                {
                                    lSuffix += "I:";
                                    // The number is formatted with up to two decimals after unit
                                    // conversion, and the unit text follows the global metric or
                                    // imperial setting, so the label changes when the user
                                    // switches units.
                                    lSuffix += ReportingUnitsConversion.InchesOrMillimeters(lRadialIce).ToString("0.##");
                                    if (PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC)
                                    {
                                        lSuffix += "mm";
                                    }
                                    else
                                    {
                                        lSuffix += "in";
                                    }
                                    lSuffix += " ";
                                }
                                if (lHorizPressure != 0.0)
                                {
                                    lSuffix = lSuffix + "W:" + ReportingUnitsConversion.PsfOrPascal(lHorizPressure).ToString("0.#");
                                    if (PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC)
                                    {
                                        lSuffix += "Pa";
                                    }
                                    else
                                    {
                                        lSuffix += "psf";
                                    }
                                }
                                lSuffix += ")";
                            }
                        }
                        else
                        {
                            // This branch covers 250D and the "N/A" rule, so the label carries no
                            // grade, district or loads. For example, "NESC  Ext Wind & Ice
                            // (250D)".
                            lSuffix = lMiniLabel;
                        }

                    }
                    else if ((lMethod == "GO 95") || (lMethod == "CSA"))
                    {
                        double lHorizPressure = GetValueDouble("Horiz Wind Pres");
                        double lRadialIce = GetValueDouble("Radial Ice");
                        // GO 95 and CSA put the district before the grade. For example, with the
                        // defaults and GO 95 this gives "GO 95 Medium Grade B At Installation
                        // (I:0.25in W:4psf)", provided the conversions leave imperial values
                        // unchanged.
                        lSuffix = lMethod + " " + GetValueString("District") + " Grade ";
                        lSuffix = lSuffix + GetValueString("Construction Grade");
                        if (lMethod == "GO 95")
                        {
                            lSuffix = lSuffix + " " + GetValueString("Installation or Replacement");
                        }
                        if (lRadialIce != 0.0 || lHorizPressure != 0.0)
                        {
                            lSuffix += " (";
                            if (lRadialIce != 0.0)
                            {
                                lSuffix += "I:";
                                lSuffix += ReportingUnitsConversion.InchesOrMillimeters(lRadialIce).ToString("0.##");
                                if (PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC)
                                {
                                    lSuffix += "mm";
                                }
                                else
                                {
                                    lSuffix += "in";
                                }
                                lSuffix += " ";
                            }
                            if (lHorizPressure != 0.0)
                            {

                                lSuffix = lSuffix + "W:" + ReportingUnitsConversion.PsfOrPascal(lHorizPressure).ToString("0.#");
                                if (PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC)
                                {
                                    lSuffix += "Pa";
                                }
                                else
                                {
                                    lSuffix += "psf";
                                }
                            }
                            lSuffix += ")";
                        }

                    }
                    else
                    {
                        // Every other code, such as ASCE, AS/NZS 7000 or N/A, is labeled with just
                        // the Method text.
                        return GetValueString("Method");
                    }
                }
            }
            return lSuffix;
        }
        //*************************************************************
        // return true if the value in pValue should be removed from the 
        // list in the associated grid cell
        //*************************************************************
        public override bool FilterEnumValue(PPLGridModel.Attribute pAttribute, string pValue)
        {
            switch (pAttribute.cAttrName)
            {
                case "Solver":
                    {
                        // When legacy is allowed, no solver choice is filtered. Otherwise "Legacy"
                        // and "OCP" are removed from the list offered.
                        if (PPLMain.gAllowLegacy)
                        {
                            return false;
                        }
                        else
                        {
                            return ((pValue == "OCP") || (pValue == "Legacy"));
                        }
                    }
                case "Construction Grade":
                    {
                        string tMethod = GetValueString("Method");
                        // A value may belong to more than one set. For example, "B" is valid for
                        // NESC and for GO 95, and "N/A" is valid for every code. A value is
                        // removed when it is not in the set for the current code.
                        bool t250CGrade = (pValue == "1") || (pValue == "2") || (pValue == "3") || (pValue == "N/A");
                        bool tGO95Grade = (pValue == "A") || (pValue == "B") || (pValue == "C") || (pValue == "F") || (pValue == "N/A");
                        bool tNESCGrade = (pValue == "B") || (pValue == "C") || (pValue == "N/A");
                        // Codes other than CSA, GO 95 and those starting with "NESC", such as
                        // ASCE, fall back to the NESC grade set.
                        if (tMethod == "CSA")
                        {
                            return !t250CGrade;
                        }
                        else if (tMethod.StartsWith("NESC"))
                        {
                            return !tNESCGrade;
                        }
                        else if (tMethod == "GO 95")
                        {
                            return !tGO95Grade;
                        }
                        else
                        {
                            // default to NESC 
                            return !tNESCGrade;
                        }
                    }

                case "District":
                    {
                        // special filtering based on use of custom districts
                        if (gUserDistricts)
                        {
                            // Custom districts come from the shared schema file and carry no code
                            // tags, so none of them is removed.
                            return false;
                        }
                        string tMethod = GetValueString("Method");
                        // The three sets overlap. "Heavy" belongs to all of them, and "Light" to
                        // GO 95 and NESC. "Other" is tested for but is not among the built-in
                        // names.
                        bool tGo95Grade = (pValue == "Light") || (pValue == "Heavy") || (pValue == "Other");
                        bool tCsaGrade = (pValue == "Heavy") || (pValue == "Medium A") || (pValue == "Medium B") || (pValue == "Other");
                        bool tNescGrade = (pValue == "Light") || (pValue == "Medium") || (pValue == "Heavy") || (pValue == "Severe") || (pValue == "Unset")|| (pValue == "Special");
                        // Values outside all three sets, such as "Manual", "Warm Island", "Medium"
                        // under NESC being allowed, "Special" and "N/A", pass or fail only through
                        // the code set. Names in no set, such as "Manual", "Warm Island" and
                        // "N/A", are kept for every code.
                        if (!tGo95Grade && !tCsaGrade && !tNescGrade)
                        {
                            // keep all values that belong to no code specific list
                            return false;
                        }
                        // For example, under GO 95 the value "Medium" is in the NESC set only, so
                        // it is removed, while "Manual" is kept.
                        if (tMethod == "CSA")
                        {
                            return !tCsaGrade;
                        }
                        else if (tMethod.StartsWith("NESC"))
                        {
                            return !tNescGrade;
                        }
                        else if (tMethod == "GO 95")
                        {
                            return !tGo95Grade;
                        }
                        else
                        {
                            // default to NESC 
                            return !tNescGrade;
                        }
                    }
            }
            return false;
        }
        //**********************************************************
        // Fill out pElementInfo
        // pPoleLoadInfo may be null or it may be a live record
        // The caller of this method must not modify pElementInfo
        // The caller of this method must not save a reference to pDataSource
        // or pElementInfo
        //**********************************************************
        public override bool FillElementInfo(ElementInfo pElementInfo, PoleLoadInfo pPoleLoadInfo)
        {
            // Both arguments are required. A null pole-load record also returns false, although
            // only the element info is written.
            if ((pElementInfo == null) || (pPoleLoadInfo == null))
            {
                return false;
            }

            pElementInfo.Description = DescriptionString;
            pElementInfo.Type = GetSchemaKey();
            return true;
        }
        /// <summary>
        /// Shared by every instance and set by BuildSchema when at least one custom district was
        /// read. FilterEnumValue then stops filtering districts by code.
        /// </summary>
        public static bool gUserDistricts = false;

    }

}
