/*
 * Builds one pole model in the calculation instance from a pole description and a list of
 * attachment descriptions, then optionally runs the capacity update. BuildPoleModel checks the
 * inputs and converts AS7000 metric values when asked. It then resolves unset guy zones and gets a
 * pole from the master catalog or from the built-in class, species and tip tables. After that it
 * places anchors first, then every attachment except comm spans from low location numbers upward,
 * then comm spans from high numbers downward. CreateAttachment and its helpers share the running
 * primary, secondary and comms heights, the current crossarm and the previous guy height through
 * instance fields that BuildPoleModel resets on each call. Those helpers therefore only work
 * inside a BuildPoleModel call.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;
using System.Windows.Forms;
using System.Data;
using LanlaNex;

namespace PPLforPortal
{
    /// <summary>
    /// Keeps its state in fields, so one instance builds one pole at a time. Between builds it
    /// keeps only the three data tables and the cached list of catalog poles.
    /// </summary>
    public class PoleModelBuilder
    {
        //#####################################################################
        public class PoleDefinition
        {
            /// <summary>
            /// Pole length is in feet and becomes inches (×12, so 40 becomes 480) in CreatePole and
            /// FindPoleInCatalog. Class and species are text. They are matched against catalog and
            /// table text after trimming; the species is also upper-cased, and the catalog side of
            /// the class is upper-cased. Because the default species is already upper case, it
            /// compares as written.
            /// </summary>
            public double cPoleLength = 40.0;
            public string cPoleClass = "4";
            public string cSpecies = "SOUTHERN PINE";
            public string cGrade = "C";
            /// <summary>
            /// Chooses which catalog species codes or table code rows a pole may come from. It is
            /// normally set from text through StringToCode.
            /// </summary>
            public CODE cCode = CODE.NESC; 
            /// <summary>
            /// Owner and pole number are written to the built pole as they are, so the "Unset"
            /// defaults end up on the pole when the caller leaves them alone.
            /// </summary>
            public string cOwner = "Unset";
            public string cPoleNumber = "Unset";
            /// <summary>
            /// NaN means "not given". BuildNote skips NaN values, and latitude/longitude are
            /// applied only when both are numbers. A NaN groundline circumference passes the "&lt;=
            /// 0" check in BuildPoleModel, because comparisons with NaN are false.
            /// FindPoleInCatalog then skips setting the measured radius. In this class, length
            /// above ground is read only by BuildNote.
            /// </summary>
            public double cLengthAboveGround = double.NaN;
            public double cGroundlineCircumference = double.NaN;
            public double cLatitude = double.NaN;
            public double cLongitude = double.NaN;
            
            /// <summary>
            /// Always copied to the pole's "Aux Data 1" to "Aux Data 6" attributes, even when
            /// empty. Only the note leaves empty ones out.
            /// </summary>
            public string cAuxData1 = string.Empty;
            public string cAuxData2 = string.Empty;
            public string cAuxData3 = string.Empty;
            public string cAuxData4 = string.Empty;
            public string cAuxData5 = string.Empty;
            public string cAuxData6 = string.Empty;

            /// <summary>
            /// Handed to SetPoleImagesWithoutLoad only when the collection has entries. Each entry
            /// also becomes an "Image Path" line in the note.
            /// </summary>
            public StringCollection cImagePaths = new StringCollection();

            /// <summary>
            /// When true, BuildPoleModel adds a copy of the mapped "Pole Extension" arm, and the
            /// first primary height is placed above the pole top.
            /// </summary>
            public bool cPoleExtension = false;
            //...................................................................
            public enum CODE
            {
                /// <summary>
                /// StringToCode never returns CSA. For OTHER and CSA, FindPoleInCatalog applies no
                /// species-code filter. CreatePole filters only for OTHER, NESC_ALTERNATE and GO95,
                /// and accepts every species row for the other values.
                /// </summary>
                GO95,
                NESC,
                NESC_ALTERNATE,
                OTHER,
                AS7000,
                CSA
            }            
            //...................................................................
            public static CODE StringToCode(string pCodeName)
            {
                // Upper-cases the name and removes spaces before matching parts of it. So "GO 95"
                // becomes "GO95" and "nesc alternate" becomes "NESCALTERNATE". A null name throws
                // here.
                pCodeName = pCodeName.ToUpper().Replace(" ", "").Trim();

                // The tests are substring checks in a fixed order, and the first hit wins.
                // Anything that matches none of them, an empty string included, falls through to
                // NESC.
                if (pCodeName.Contains("95"))
                {
                    return CODE.GO95;
                }
                if (pCodeName.Contains("ALTER"))
                {
                    return CODE.NESC_ALTERNATE;
                }
                if (pCodeName.Contains("OTHER"))
                {
                    return CODE.OTHER;
                }
                if (pCodeName.Contains("7000"))
                {
                    return CODE.AS7000;
                }
                return CODE.NESC;
            }
            //...................................................................
            public void BuildNote(StringBuilder pSb)
            {
                // Writes one "Label: value" line per field in a fixed order. Enum and double
                // values are written with their default ToString, so numbers follow the current
                // culture's formatting. NaN doubles and empty strings produce no line.
                AppendLineToNote(pSb, "Pole Length", cPoleLength);
                AppendLineToNote(pSb, "Pole Class", cPoleClass);
                AppendLineToNote(pSb, "Species", cSpecies);
                AppendLineToNote(pSb, "Grade", cGrade);                
                AppendLineToNote(pSb, "Code", cCode);
                AppendLineToNote(pSb, "Owner", cOwner);
                AppendLineToNote(pSb, "Pole Number", cPoleNumber);
                AppendLineToNote(pSb, "Length Above Ground", cLengthAboveGround);
                AppendLineToNote(pSb, "Groundline Circumference", cGroundlineCircumference);
                AppendLineToNote(pSb, "Latitude", cLatitude);
                AppendLineToNote(pSb, "Longitude", cLongitude);

                AppendLineToNote(pSb, "Aux Data 1", cAuxData1);
                AppendLineToNote(pSb, "Aux Data 2", cAuxData2);
                AppendLineToNote(pSb, "Aux Data 3", cAuxData3);
                AppendLineToNote(pSb, "Aux Data 4", cAuxData4);
                AppendLineToNote(pSb, "Aux Data 5", cAuxData5);
                AppendLineToNote(pSb, "Aux Data 6", cAuxData6);

                // Each image path gets its own line, in collection order.
                foreach (string pic in cImagePaths)
                {
                    AppendLineToNote(pSb, "Image Path", pic);
                }

            }
            //...................................................................
            private void AppendLineToNote(StringBuilder pSb, string pLabel, object pValue)
            {
                // The value arrives boxed, so the type tests decide whether to skip it. Only NaN
                // doubles and empty strings are dropped; zero, false and "Unset" are still
                // written. A null value would reach ToString, so callers pass non-null values.
                if (pValue is double && Double.IsNaN((double)pValue))
                {
                    return;
                }
                if (pValue is string && ((string)pValue) == string.Empty)
                {
                    return;
                }
                pSb.AppendLine(pLabel + ": " + pValue.ToString());
            }
            //...................................................................
        }
        //#####################################################################
        public class PoleAttachment
        {
            /// <summary>
            /// The catalog element that gets copied when this attachment is placed. Its runtime
            /// type picks the branch in CreateAttachment: anchor, span, guy brace, or any other
            /// pole child. BuildPoleModel throws if it is null.
            /// </summary>
            public PPLElement cElementTemplate = null;

            /// <summary>
            /// ON_POLE puts insulators straight on the pole. Every other value places them on a
            /// crossarm copied from the mapped "Cross Arm", "Alley Arm" or "Comm Arm" element.
            /// </summary>
            public CONSTRUCTION cConstruction = CONSTRUCTION.ON_POLE;

            /// <summary>
            /// Rod values are passed unchanged into FindOrCreateAnchor and stored as the anchor's
            /// rod attributes. With the AS7000 conversion, the diameter is multiplied by 0.03937
            /// and the length by 3.28084 first. NaN stays NaN.
            /// </summary>
            public double cAnchorRodDiameter = double.NaN;
            public double cAnchorRodLength = double.NaN;
            
            /// <summary>
            /// BuildPoleModel places attachments by this number: power and equipment from low to
            /// high, comm spans from high to low. Primary and secondary heights step down and comms
            /// heights step up, so in both passes a lower number ends up higher on the pole.
            /// Attachments that share a number can share one crossarm.
            /// </summary>
            public int cLocation = 1;       // bottom to top
            
            /// <summary>
            /// In feet above ground. When above 1.0, it overrides computed heights as feet × 12 +
            /// setting depth; for example, 25 ft with a 72 in setting depth gives 372 in. For
            /// anchors it becomes the anchor's delta height.
            /// </summary>
            public double cHeightAboveGround = double.NaN;

            /// <summary>
            /// The number of insulators placed per span attachment (one loop pass each), and the
            /// Qty value for transformers.
            /// </summary>
            public int cQuantity = 1;

            /// <summary>
            /// Read only in the down-guy path. Span/head is checked first, so when both flags are
            /// true the guy becomes "Span/Head".
            /// </summary>
            public bool cSidewalkGuy = false;
            public bool cSpanHeadGuy = false;
            
            /// <summary>
            /// In degrees. It is converted to radians for anchors, down guys and generic pole
            /// elements. Span attachments ignore it.
            /// </summary>
            public double cOrientation = double.NaN;
            
            public string cOwner = "Unset";
            
            /// <summary>
            /// UNSET values are replaced in BuildPoleModel before anything is placed, and span-type
            /// guys take the current zone instead. It picks which running height (primary,
            /// secondary or comms) a guy starts from and which spacing GuyDelta steps it down by.
            /// </summary>
            public GUY_ZONE cGuyZone = GUY_ZONE.UNSET;
            /// <summary>
            /// When set, the guy copies the height of the last guy placed in this build instead of
            /// searching for a free height. If no guy has been placed yet, the value is NaN and the
            /// guy keeps its template height.
            /// </summary>
            public bool cUsePreviousGuyHeight = false;

            /// <summary>
            /// Anchor distance in feet for anchors and down guys. It is converted to inches (×12)
            /// where the anchor is positioned.
            /// </summary>
            public double cLength = double.NaN;
            
            /// <summary>
            /// Strut height in feet above ground and strut length in feet. They are applied only
            /// when cSidewalkGuy is set and cSpanHeadGuy is not.
            /// </summary>
            public double cSidewalkGuyStrutHeight = double.NaN;         // used only if type = sidewalk

            public double cSidewalkGuyStrutLength = double.NaN;         // used only if type = sidewalk

            /// <summary>
            /// Applied as the guy's Diameter only when it is a number greater than zero. Otherwise
            /// the template diameter stays.
            /// </summary>
            public double cMeasuredGuyDiameter = double.NaN;

            /// <summary>
            /// AUTOMATIC lets CreateAttachment choose: pin on crossarms; spool, pin/post or bolt on
            /// the pole, depending on span kind.
            /// </summary>
            public INSULATOR cInsulatorType = INSULATOR.AUTOMATIC;

            /// <summary>
            /// Angles are in degrees and lengths in feet. For span-type guy braces they act as the
            /// two anchor bearings and distances. A back span with no fore span (fore length
            /// exactly 0) is swapped into the fore slot by BuildPoleModel.
            /// </summary>
            public double cForeSpanAngle = double.NaN;
            public double cForeSpanLength = double.NaN;
            
            public double cBackSpanAngle = double.NaN;
            public double cBackSpanLength = double.NaN;

            /// <summary>
            /// When it is a PPLSpan, the back span is copied from it instead of from
            /// cElementTemplate. Sag scaling still reads the main template.
            /// </summary>
            public PPLElement cBackSpanElementTemplate = null;

            /// <summary>
            /// SLACK produces a "Slack" span, and NORMAL produces "Static". Both give way when the
            /// template's own tension type contains "Sag".
            /// </summary>
            public TENSION_TYPE cForeSpanTension = TENSION_TYPE.NORMAL;
            public TENSION_TYPE cBackSpanTension = TENSION_TYPE.NORMAL;

            /// <summary>
            /// Added to the note as a "NOTE" line only when not empty.
            /// </summary>
            public string cNote = string.Empty;

            //...................................................................
            public enum CONSTRUCTION
            {
                /// <summary>
                /// The 1X and 2X variants set the crossarm Count to 1 or 2. ON_POLE means no arm.
                /// </summary>
                ON_POLE,
                CROSSARM_1X,
                CROSSARM_2X,
                ALLEY_ARM_1X,
                ALLEY_ARM_2X,
                COMM_ARM_1X,
                COMM_ARM_2X
            }
            //...................................................................
            public enum GUY_ZONE
            {
                /// <summary>
                /// Chooses the starting height and step size used for a guy's attachment point.
                /// </summary>
                UNSET,
                PRIMARY,
                SECONDARY,
                COMMS
            }
            //...................................................................
            public enum INSULATOR
            {
                /// <summary>
                /// Each value except AUTOMATIC maps to one interstitial key of the same kind, such
                /// as "Pin Insulator" or "J-Hook".
                /// </summary>
                PIN_INSULATOR,
                POST_INSULATOR,
                DEADEND_INSULATOR,
                UNDERHUNG_INSULATOR,
                DAVIT_INSULATOR,
                SPOOL_INSULATOR,
                BOLT,
                J_HOOK,
                AUTOMATIC
            }
            //...................................................................
            public enum TENSION_TYPE
            { 
                /// <summary>
                /// Maps to the "Static" or "Slack" span tension type.
                /// </summary>
                NORMAL,
                SLACK
            }
            //...................................................................
            public static CONSTRUCTION StringToConstruction(string pString)
            {
                // Case-insensitive substring matching. "POL" wins outright, so "On Pole" gives
                // ON_POLE. A "2" or "DOUB" selects the double forms: "Crossarm 2X" gives
                // CROSSARM_2X and "Double Alley Arm" gives ALLEY_ARM_2X.
                string lUpper = pString.ToUpper();

                if (lUpper.Contains("POL"))
                {
                    return CONSTRUCTION.ON_POLE;
                }
                else if (lUpper.Contains("2") || lUpper.Contains("DOUB"))
                {
                    // In the double branch, text that names no arm kind (no CRO, ALL or COM) does
                    // not fall back to the single forms. It reaches the throw.
                    if (lUpper.Contains("CRO"))
                    {
                        return CONSTRUCTION.CROSSARM_2X;
                    }
                    else if (lUpper.Contains("ALL"))
                    {
                        return CONSTRUCTION.ALLEY_ARM_2X;
                    }
                    else if (lUpper.Contains("COM"))
                    {
                        return CONSTRUCTION.COMM_ARM_2X;
                    }
                }
                else
                {
                    if (lUpper.Contains("CRO"))
                    {
                        return CONSTRUCTION.CROSSARM_1X;
                    }
                    else if (lUpper.Contains("ALL"))
                    {
                        return CONSTRUCTION.ALLEY_ARM_1X;
                    }
                    else if (lUpper.Contains("COM"))
                    {
                        return CONSTRUCTION.COMM_ARM_1X;
                    }
                }

                // Text that names no known construction, including an empty string, throws here.
                // Null throws earlier at ToUpper.
                throw new Exception("Unknown construction " + pString);
            }
            //...................................................................
            public static GUY_ZONE StringToGuyZone(string pString)
            {
                // Matches span-type words by substring in order. Neutral counts as primary, and
                // service counts as secondary. Telco, CATV, fiber, comm and other all mean comms;
                // for example, "Fiber Optic" gives COMMS.
                string lUpper = pString.ToUpper();

                if (lUpper.Contains("PRI"))
                {
                    return GUY_ZONE.PRIMARY;
                }
                else if (lUpper.Contains("NEU"))
                {
                    return GUY_ZONE.PRIMARY;
                }
                else if (lUpper.Contains("SEC"))
                {
                    return GUY_ZONE.SECONDARY;
                }
                else if (lUpper.Contains("SER"))
                {
                    return GUY_ZONE.SECONDARY;
                }
                else if (lUpper.Contains("TEL"))
                {
                    return GUY_ZONE.COMMS;
                }
                else if (lUpper.Contains("CAT"))
                {
                    return GUY_ZONE.COMMS;
                }
                else if (lUpper.Contains("FIB"))
                {
                    return GUY_ZONE.COMMS;
                }
                else if (lUpper.Contains("COM"))
                {
                    return GUY_ZONE.COMMS;
                }
                else if (lUpper.Contains("OTH"))
                {
                    return GUY_ZONE.COMMS;
                }

                // Unrecognized text gives UNSET instead of throwing. BuildPoleModel later infers
                // the zone from the spans at or below the attachment's location.
                return GUY_ZONE.UNSET;
            }
            //...................................................................
            public static INSULATOR StringToInsulator(string pString)
            {
                // The first matching substring wins, in the order listed. "Post" gives
                // POST_INSULATOR and "Spool" gives SPOOL_INSULATOR. AUTOMATIC is never returned,
                // so it can only come from the field default.
                string lUpper = pString.ToUpper();

                if (lUpper.Contains("PIN"))
                {
                    return INSULATOR.PIN_INSULATOR;
                }
                if (lUpper.Contains("POS"))
                {
                    return INSULATOR.POST_INSULATOR;
                }
                if (lUpper.Contains("DEA"))
                {
                    return INSULATOR.DEADEND_INSULATOR;
                }
                if (lUpper.Contains("UND"))
                {
                    return INSULATOR.UNDERHUNG_INSULATOR;
                }
                if (lUpper.Contains("DAV"))
                {
                    return INSULATOR.DAVIT_INSULATOR;
                }
                if (lUpper.Contains("SPO"))
                {
                    return INSULATOR.SPOOL_INSULATOR;
                }
                if (lUpper.Contains("BOL"))
                {
                    return INSULATOR.BOLT;
                }
                // The single letter "J" is tested last, so longer keywords elsewhere in the text
                // take priority. For example, "J-Hook" reaches this test only because it contains
                // none of the earlier substrings.
                if (lUpper.Contains("J"))
                {
                    return INSULATOR.J_HOOK;
                }
               
                // Unknown insulator text, including an empty string, throws.
                throw new Exception("Unknown insulator " + pString);
            }
            //...................................................................
            public static TENSION_TYPE StringToTension(string pString)
            {
                // "Normal" gives NORMAL and "Slack" gives SLACK. Anything containing neither
                // throws.
                string lUpper = pString.ToUpper();
                
                if (lUpper.Contains("NOR"))
                {
                    return TENSION_TYPE.NORMAL;
                }
                if (lUpper.Contains("SL"))
                {
                    return TENSION_TYPE.SLACK;
                }

                throw new Exception("Unknown tension " + pString);
            }
            //...................................................................
            public static string StringToSizeCode(string pSizeName)
            {
                // Removes spaces, then shortens the size words. "Extra Large" becomes
                // "EXTRALARGE", then "XLARGE", then "XL"; "Medium" becomes "M". Other text comes
                // back upper-cased without spaces.
                pSizeName = pSizeName.ToUpper().Replace(" ", "").Trim();
                pSizeName = pSizeName.Replace("EXTRA", "X");
                pSizeName = pSizeName.Replace("LARGE", "L");
                pSizeName = pSizeName.Replace("MEDIUM", "M");
                pSizeName = pSizeName.Replace("SMALL", "S");
                return pSizeName;
            }
            //...................................................................
            public bool IsSpan()
            {
                // These span helpers test the template's runtime type with the "is" operator, so a
                // null template gives false.
                return (cElementTemplate is PPLSpan);
            }
            //...................................................................
            public bool IsSpanBundle()
            {
                return (cElementTemplate is PPLSpanBundle);
            }
            //...................................................................
            public bool IsNotSpan()
            {
                return (!IsSpan());
            }
            //...................................................................
            public bool IsCommSpan()
            {
                // A span that is neither primary/neutral nor secondary/service counts as comms.
                // That includes Telco, CATV, Fiber, Other and any unrecognized SpanType.
                // BuildPoleModel uses this to split spans between its upward and downward passes.
                if (IsSpan())
                {
                    if (IsPrimary())
                    {
                        return false;
                    }
                    if (IsSecServ())
                    {
                        return false;
                    }
                    return true;
                }
                return false;
            }
            //...................................................................
            public bool IsPrimary()
            {
                // SpanType is compared exactly and case-sensitively. For a span bundle, only the
                // first PPLSpan child decides, and a bundle with no span children is not primary.
                // Transformers also count as primary, which puts them in the primary zone.
                if (cElementTemplate is PPLSpanBundle)
                {
                    foreach (PPLElement span in cElementTemplate.Children)
                    {
                        if (span is PPLSpan)
                        {
                            PPLSpan ppSpan = span as PPLSpan;
                            string sType = ppSpan.GetValueString("SpanType");
                            return sType == "Primary" || sType == "Neutral";
                        }
                    }
                }
                else if (cElementTemplate is PPLSpan)
                {
                    PPLSpan ppSpan = cElementTemplate as PPLSpan;
                    string sType = ppSpan.GetValueString("SpanType");
                    return sType == "Primary" || sType == "Neutral";
                }
                else if (cElementTemplate is PPLTransformer)
                {
                    return true;
                }
                return false;
            }
            //...................................................................
            public bool IsSecServ()
            {
                // Mirrors IsPrimary for "Secondary" and "Service". Streetlights and generic
                // equipment also count here, so CreateAttachment treats them as the secondary
                // zone.
                if (cElementTemplate is PPLSpanBundle)
                {
                    foreach (PPLElement span in cElementTemplate.Children)
                    {
                        if (span is PPLSpan)
                        {
                            PPLSpan ppSpan = span as PPLSpan;
                            string sType = ppSpan.GetValueString("SpanType");
                            return sType == "Secondary" || sType == "Service";
                        }
                    }
                }
                else if (cElementTemplate is PPLSpan)
                {
                    PPLSpan ppSpan = cElementTemplate as PPLSpan;
                    string sType = ppSpan.GetValueString("SpanType");
                    return sType == "Secondary" || sType == "Service";
                }
                else if (cElementTemplate is PPLStreetlight)
                {
                    return true;
                }
                else if (cElementTemplate is PPLGenericEquipment)
                {
                    return true;
                }
                return false;
            }
            //...................................................................
            public void BuildNote(StringBuilder pSb)
            {
                // A dashed header with the element's displayed name comes first. Span attachments
                // then list insulator and fore/back details; other kinds list orientation and
                // length. Enum values are converted with ToString, so they are never empty and
                // always print.
                pSb.AppendLine("--------" + cElementTemplate.DisplayedName(PPLElement.DISPLAY_NAME_MODE.NORMAL) + "--------");

                AppendLineToNote(pSb, "Location", cLocation);
                AppendLineToNote(pSb, "Height Above Ground", cHeightAboveGround);
                AppendLineToNote(pSb, "Construction", cConstruction);
                AppendLineToNote(pSb, "Quantity", cQuantity);

                // The span test uses the template type directly. A span bundle takes the
                // orientation/length branch.
                if (cElementTemplate is PPLSpan)
                {
                    AppendLineToNote(pSb, "Insulator Type", cInsulatorType.ToString());
                    AppendLineToNote(pSb, "Fore Span Angle", cForeSpanAngle);
                    AppendLineToNote(pSb, "Fore Span Length", cForeSpanLength);
                    AppendLineToNote(pSb, "Fore Span Tension", cForeSpanTension.ToString());
                    AppendLineToNote(pSb, "Back Span Angle", cBackSpanAngle);
                    AppendLineToNote(pSb, "Back Span Length", cBackSpanLength);
                    AppendLineToNote(pSb, "Back Span Tension", cBackSpanTension.ToString());
                }
                else
                {
                    AppendLineToNote(pSb, "Orientation", cOrientation);
                    AppendLineToNote(pSb, "Length", cLength);
                }

                // A non-empty note is written under the label "NOTE", after the other fields.
                if (cNote != string.Empty)
                {
                    AppendLineToNote(pSb, "NOTE", cNote);
                }
            }
            //...................................................................
            private void AppendLineToNote(StringBuilder pSb, string pLabel, object pValue)
            {
                // Same skip rules as the pole version, but each line is indented five spaces so
                // attachment lines sit under their header.
                if (pValue is double && Double.IsNaN((double)pValue))
                {
                    return;
                }
                if (pValue is string && ((string)pValue) == string.Empty)
                {
                    return;
                }
                pSb.AppendLine("     " + pLabel + ": " + pValue.ToString());
            }
            //...................................................................
        }
        //#####################################################################
        public PoleModelBuilder()
        {
        }
        
        //#####################################################################

        public bool cUpdateCapacity = true;

        /// <summary>
        /// cUpdateCapacity, just above, controls whether the blocking capacity update runs at the
        /// end of a build. When cDefaultPolesOnly is true, the catalog is skipped and every pole
        /// comes from the built-in tables through CreatePole.
        /// </summary>
        public bool cDefaultPolesOnly = false;

        /// <summary>
        /// When no pole can be found or created, this builds a bare wood pole from class, length, a
        /// computed bury depth and species instead of throwing.
        /// </summary>
        public bool cForcePoleCreation = false;
        //---------------------------------------------------------------------
        private int cCurrZone = -1;                                 
        /// <summary>
        /// BuildPoleModel sets the zone height to the pole length minus setting depth, and takes
        /// the bury depth from the pole. It sets the three spacings from its parameters. So the
        /// defaults here hold only before the first build.
        /// </summary>
        private double cCurrentZoneHeight = 999.0;
        private double cPrimaryHeightDelta = 12.0;
        private double cSecondaryHeightDelta = 12.0;
        private double cCommsHeightDelta = 6.0;
        private double cBuryDepth = 72.0;
        //---------------------------------------------------------------------
        private PPLPole cCurrentPole = null;
        /// <summary>
        /// Running heights in inches, measured from the pole butt; they include the setting depth.
        /// Primary starts near the top and steps down, secondary starts midway and steps down, and
        /// comms starts at the bottom comm height and steps up. The prior secondary height lets a
        /// one-sided secondary span reuse the level of the previous one.
        /// </summary>
        private double cCurrPrimaryHeight = 0.0;
        private double cCurrSecondaryHeight = 0.0;
        private double cPriorSecondaryHeight = 0.0;
        private double cCurrCommsHeight = 0.0;
        /// <summary>
        /// The arm most recently created and the location it was created for. CreateAttachment
        /// reuses the arm while later crossarm spans have the same location.
        /// </summary>
        private PPLElement cCurrCrossarm = null;
        private int cCurrCrossarmZone = -1;
        /// <summary>
        /// Counts primary span placements. It is reset before each build.
        /// </summary>
        private int cNumPrimaries = 0;
        /// <summary>
        /// The height given to the last guy placed. Attachments with cUsePreviousGuyHeight copy it,
        /// and it is reset to NaN at the start of each build.
        /// </summary>
        private double cPreviousGuyHeight = double.NaN;
        /// <summary>
        /// The zone of the last span or transformer processed. Span-type guy braces take this zone,
        /// so their list position relative to the spans matters.
        /// </summary>
        private PoleAttachment.GUY_ZONE cCurrentZone = PoleAttachment.GUY_ZONE.PRIMARY;
        //---------------------------------------------------------------------
        private PPLMain cPPLMain = null;
        /// <summary>
        /// Recreated on each build. Some problems, such as a missing crossarm, insulator or anchor
        /// mapping, are only recorded here and the build goes on.
        /// </summary>
        private StringCollection cErrors = null;
        /// <summary>
        /// Maps the fixed keys from InterstitialKeysList to template elements. GetElement hands out
        /// copies, so the templates themselves never join the pole tree.
        /// </summary>
        private Dictionary<string, PPLElement> cInterstitialElementList = null;
        /// <summary>
        /// Loaded on the first CreatePole call and reused by every later call on this instance.
        /// </summary>
        private PPLPoleClassDataTable cPoleClassData = null;
        private DataTable cSpeciesData = null;
        private DataTable cTipCircumData = null;
        /// <summary>
        /// Filled on the first catalog search and kept for the builder's lifetime. If no catalog
        /// was available, the result is null, the field stays null, and the next search tries
        /// again.
        /// </summary>
        private List<PPLWoodPole> cCandidatePoles = null;
        //#####################################################################
        public void BuildPoleModel(PPLMain pOCalcInstance, PoleDefinition pPoleDefinition, List<PoleAttachment> pPoleAttachments, Dictionary<string, PPLElement> pInterstitalElementList, double pPowerSpacingIn, double pServiceSpacingIn, double pBottomCommHeightFt, double pCommsSpacingIn, bool pIncludeNote, bool pCreateIfNotFound, bool pPerformUnitsConversionForAS7000)
        {
            // Runs the whole build: input checks, optional unit conversion, guy-zone resolution,
            // pole selection, and then placement in the fixed order anchors, power/equipment, comm
            // spans. Notes, load case, sorting and capacity come last. A circumference of zero or
            // less stops the build before anything changes.
            if (pPoleDefinition.cGroundlineCircumference <= 0)
            {
                throw new Exception("Illegal groundline circumference of " + pPoleDefinition.cGroundlineCircumference.ToString());
            }

            // The conversion multiplies the caller's attachment objects in place. Passing the same
            // list to a second AS7000 build with conversion on therefore converts the values
            // again. For example, a 10 m height becomes 32.81 ft, and a second pass would make it
            // 107.6.
            if (pPoleDefinition.cCode == PoleDefinition.CODE.AS7000)
            {
                if (pPerformUnitsConversionForAS7000)
                {
                    foreach (PoleAttachment pa in pPoleAttachments)
                    {
                        //-----------------------------------------------------
                        if (!double.IsNaN(pa.cHeightAboveGround))
                        {
                            try
                            {
                                // Metres to feet. For example, 6 m × 3.28084 = 19.69 ft. The NaN
                                // guard keeps "not given" heights unchanged.
                                pa.cHeightAboveGround *= 3.28084;
                            }
                            catch
                            {
                            }
                        }
                        //-----------------------------------------------------
                        try
                        {
                            // Millimetres to inches: 16 mm × 0.03937 = 0.63 in. The remaining
                            // lengths below use the metres-to-feet factor. NaN values stay NaN.
                            pa.cAnchorRodDiameter *= 0.03937;
                        }
                        catch
                        {
                        }
                        //-----------------------------------------------------
                        try
                        {
                            pa.cAnchorRodLength *= 3.28084;
                        }
                        catch
                        {
                        }
                        //-----------------------------------------------------
                        try
                        {
                            pa.cBackSpanLength *= 3.28084;
                        }
                        catch
                        {
                        }
                        //-----------------------------------------------------
                        try
                        {
                            pa.cForeSpanLength *= 3.28084;
                        }
                        catch
                        {
                        }
                        //-----------------------------------------------------
                        try
                        {
                            pa.cLength *= 3.28084;
                        }
                        catch
                        {
                        }
                        //-----------------------------------------------------
                    }
                }
            }
            //.................................................................
            // This is a special case where a foreSpan needs to become a backSpan
            //.................................................................
            foreach (PoleAttachment pa in pPoleAttachments)
            {
                // Swaps a span given only as a back span into the fore slot, because
                // CreateAttachment requires a fore length. For example, back 150 ft at 90° with
                // fore 0 becomes fore 150 ft at 90° and back 0. A NaN fore length is not equal to
                // 0, so that case is handled later in CreateAttachment instead.
                if (pa.cBackSpanLength > 0 && pa.cForeSpanLength == 0)
                {
                    double val = pa.cBackSpanLength;
                    pa.cBackSpanLength = pa.cForeSpanLength;
                    pa.cForeSpanLength = val;
                    //.............................................................
                    val = pa.cBackSpanAngle;
                    pa.cBackSpanAngle = pa.cForeSpanAngle;
                    pa.cForeSpanAngle = val;
                    //.............................................................
                    PoleAttachment.TENSION_TYPE tens = pa.cBackSpanTension;
                    pa.cBackSpanTension = pa.cForeSpanTension;
                    pa.cForeSpanTension = tens;
                }
            }
            //.................................................................
            cPreviousGuyHeight = double.NaN;
            //---------------------------------------------------------------------
            cInterstitialElementList = pInterstitalElementList;
            //---------------------------------------------------------------------
            cPPLMain = pOCalcInstance;
            // The guy-height memory, the interstitial list and the instance are set just above.
            // Any pole already open in the instance is closed here, before the new pole is built
            // from a template further down.
            cPPLMain.DoClosePole();
            //---------------------------------------------------------------------
            cErrors = new StringCollection();
            //---------------------------------------------------------------------
            if (pOCalcInstance == null)
            {
                // A null instance stops the build with this message.
                throw new Exception("O-Calc instance must be set");
            }

            // Every required interstitial key must be present and mapped to exactly the right
            // element type, or the build throws before touching the pole.
            VerifyConfig();

            // A load case must come either from the optional "Default LoadCase" mapping or from at
            // least one PPLEnvironment attachment. The same loop rejects attachments with no
            // element.
            int numEnvs = 0;
            if (cInterstitialElementList.ContainsKey("Default LoadCase"))
            {
                if (!(cInterstitialElementList["Default LoadCase"] is PPLEnvironment))
                {
                    throw new Exception("Optional \"Default LoadCase\" is not a LoadCase PPLEnvironment");
                }
                numEnvs++;
            }

            foreach (PoleAttachment pa in pPoleAttachments)
            {
                if (pa.cElementTemplate == null)
                {
                    throw new Exception("Pole attachment is not an element");
                }
                if ((pa.cElementTemplate is PPLEnvironment))
                {
                    numEnvs++;
                }
            }
            if (numEnvs < 1)
            {
                throw new Exception("No LoadCase PPLEnvironment specified, unable to create pole.");
            }
            //.................................................................
            // If any pole attachment has no guy zone set, then we search
            //  the spans at or below its location and set the pole
            //  attachment's guy zone to the type of span found.
            //.................................................................
            {
                // For each attachment with an UNSET guy zone, every span attachment at the same or
                // a lower location number sets the zone in turn, so the last such span in list
                // order decides. For example, Telco at 1 then Primary at 3, with the attachment at
                // 4, gives PRIMARY. With no span at or below, the zone stays PRIMARY.
                foreach( PoleAttachment pa in pPoleAttachments )
                {
                    if( pa.cGuyZone == PoleAttachment.GUY_ZONE.UNSET )
                    {
                        PoleAttachment.GUY_ZONE typeUsed = PoleAttachment.GUY_ZONE.PRIMARY;
                        int lowestFoundLoc = -99;
                        //.........................................................
                        foreach( PoleAttachment pa2 in pPoleAttachments )
                        {
                            if( pa2.cElementTemplate is PPLSpan )
                            {
                                if( pa2.cLocation <= pa.cLocation &&  pa2.cLocation > lowestFoundLoc  )
                                {
                                    //...........................................
                                    string spanType = pa2.cElementTemplate.GetValueAndConvertToString("SpanType");
                                    //...........................................
                                    switch( spanType )
                                    {
                                        // SpanType is read as text. Primary and neutral map to
                                        // PRIMARY; secondary, service and span bundle map to
                                        // SECONDARY. Comm types and any unlisted type map to
                                        // COMMS.
                                        case "Primary":
                                        case "Neutral":
                                            typeUsed = PoleAttachment.GUY_ZONE.PRIMARY;
                                            break;
                                        case "Secondary":
                                        case "Service":
                                        case "Span Bundle":
                                            typeUsed = PoleAttachment.GUY_ZONE.SECONDARY;
                                            break;
                                        case "Telco":
                                        case "CATV":
                                        case "Fiber":                                  
                                        case "Other":
                                            typeUsed = PoleAttachment.GUY_ZONE.COMMS;
                                            break;
                                        default:
                                            typeUsed = PoleAttachment.GUY_ZONE.COMMS;
                                            break;
                                    }
                                    //.......................................
                                }
                            }
                        }
                        //.............................................
                        pa.cGuyZone = typeUsed;
                        //.........................................................
                    }
                }
            }
            //.................................................................
            cCurrentPole = null;
            //.................................................................
            PPLWoodPole pole = null;
            //.................................................................
            {
                //.................................................................
                string noPoleReason = String.Empty;
                // The pole comes from the tables, from the catalog, or from the tables as a
                // catalog fallback when pCreateIfNotFound is set. The fallback returns a pole
                // together with a reason text, and that reason is ignored here because the pole is
                // not null.
                if (cDefaultPolesOnly)
                {
                    pole = CreatePole(pPoleDefinition);
                }
                else
                {
                    pole = FindPoleInCatalog(pPoleDefinition, out noPoleReason, pPerformUnitsConversionForAS7000, pCreateIfNotFound);
                }
                //.................................................................
                if (pole == null)
                {
                    // The forced pole uses the same bury-depth rule as CreatePole: 10% of length
                    // plus 24 in. For example, a 40 ft pole (480 in) is buried 72 in.
                    if (cForcePoleCreation)
                    {
                        pole = new PPLWoodPole(cPPLMain.cSchema);
                        //...........................................................
                        pole.SetValue("Class", pPoleDefinition.cPoleClass);
                        //...........................................................
                        double aDefaultLengthInInches = pPoleDefinition.cPoleLength * 12.0;
                        pole.SetValue("LengthInInches", aDefaultLengthInInches);
                        //...........................................................
                        double aDefaultBuryDepth = aDefaultLengthInInches * 0.10 + 24.0;
                        pole.SetValue("BuryDepthInInches", aDefaultBuryDepth);
                        //...........................................................
                        pole.SetValue("Species", pPoleDefinition.cSpecies);
                        //...........................................................
                    }
                    else
                    {
                        // Without forced creation, the build stops. The catalog's mismatch reasons
                        // go into both the error list and the exception text; a blank reason gives
                        // a generic message.
                        string err = "Pole not in catalog, ";
                        //........................................................
                        if (noPoleReason != string.Empty)
                        {
                            err += noPoleReason;
                        }
                        else
                        {
                            err += "unable to create pole.";
                        }
                        //........................................................
                        cErrors.Add(err);
                        //........................................................
                        throw new Exception(err);
                        //........................................................
                    }
                }
                //.................................................................
                cNumPrimaries = 0;
                //.................................................................
                cPPLMain.NewPoleFromTemplate(pole, false);
                // The pole created from the template is read back. Everything after this point is
                // added to that pole, not to the local template object.
                cCurrentPole = cPPLMain.GetPole();
                //.................................................................
                if (cInterstitialElementList.ContainsKey("Default LoadCase"))
                {
                    //.............................................................
                    // Remove all environments from this new pole
                    //.............................................................
                    {
                        // When a default load case is mapped, template environments are removed so
                        // that only attachment environments or a copy of the default remain.
                        // Environments are gathered into a separate list first, so Children is not
                        // changed while it is being enumerated.
                        List<PPLElement> kids = new List<PPLElement>();
                        foreach (PPLElement el in cCurrentPole.Children)
                        {
                            if (el is PPLEnvironment)
                            {
                                kids.Add(el);
                            }
                        }
                        foreach (PPLElement el in kids)
                        {
                            cCurrentPole.Children.Remove(el);
                            el.Parent = null;
                        }
                    }
                    //.............................................................
                }
                //.................................................................
                if (!double.IsNaN(pPoleDefinition.cLatitude) && !double.IsNaN(pPoleDefinition.cLongitude))
                {
                    // The location is set only when both coordinates are numbers. One missing
                    // value leaves the location as the template had it.
                    cPPLMain.cCurrentGroundlineElement.cPoleLocation.Latitude = pPoleDefinition.cLatitude;
                    cPPLMain.cCurrentGroundlineElement.cPoleLocation.Longitude = pPoleDefinition.cLongitude;
                }
                //.................................................................
                cCurrentPole.SetValue("Owner", pPoleDefinition.cOwner);
                // These writes are unconditional, so default "Unset" or empty values replace
                // whatever the template pole carried.
                cCurrentPole.SetValue("Pole Number", pPoleDefinition.cPoleNumber);
                cCurrentPole.SetValue("Aux Data 1", pPoleDefinition.cAuxData1);
                cCurrentPole.SetValue("Aux Data 2", pPoleDefinition.cAuxData2);
                cCurrentPole.SetValue("Aux Data 3", pPoleDefinition.cAuxData3);
                cCurrentPole.SetValue("Aux Data 4", pPoleDefinition.cAuxData4);
                cCurrentPole.SetValue("Aux Data 5", pPoleDefinition.cAuxData5);
                cCurrentPole.SetValue("Aux Data 6", pPoleDefinition.cAuxData6);
                //.................................................................
                int topLoc = -1;
                // The range covers every attachment except environments and anchors; -1 means none
                // has been seen yet. For example, locations 2, 5 and 3 give a range of 2 to 5, and
                // the loops also visit the empty location 4. Environment attachments are still
                // placed by the loops below, but only when their location lies inside this range.
                int botLoc = -1;
                //.................................................................
                foreach (PoleAttachment pa in pPoleAttachments)
                {
                    if ((!(pa.cElementTemplate is PPLEnvironment)) &&
                        (!(pa.cElementTemplate is PPLAnchor)))
                    {
                        if (topLoc == -1) { topLoc = pa.cLocation; botLoc = pa.cLocation; }
                        if (pa.cLocation > topLoc) { topLoc = pa.cLocation; }
                        if (pa.cLocation < botLoc) { botLoc = pa.cLocation; }
                    }
                }
                //.................................................................
                double poleLen = cCurrentPole.GetValueDouble("LengthInInches");
                // Both values are in inches. Heights in this class include the setting depth, so 0
                // is the pole butt.
                double poleBuryDepth = cCurrentPole.SettingDepth;
                //.................................................................
                cBuryDepth = poleBuryDepth;
                // The height above ground is recorded, and no location counts as current yet.
                // Primary heights then start 12 in below the top; for example, a 480 in pole gives
                // 468.
                cCurrentZoneHeight = poleLen - poleBuryDepth;
                cCurrZone = -1;
                //.................................................................
                cCurrPrimaryHeight = poleLen - 12.0;
                //.................................................................
                {
                    //.................................................................
                    if (pPoleDefinition.cPoleExtension)
                    {
                        // The extension must be mapped to a crossarm element; it is typed as a
                        // pole extension and attached to the pole.
                        PPLElement pe = GetElement("Pole Extension");
                        if (!(pe is PPLCrossArm))
                        {
                            throw new Exception("Unable to create Pole Extension");
                        }
                        pe.SetValue("Type", "Pole Extension");
                        cCurrentPole.AddChild(pe);

                        double polTopInInches = pole.GetValueDouble("LengthInInches");
                        double lenOfPE = pe.GetValueDouble("HeightInInches");
                        double bevelHeight = lenOfPE / 4;
                        // Primary starts at three quarters of the extension's height above the
                        // template pole's top, minus 6 in. For example, 480 + 48 × 0.75 − 6 = 510.
                        cCurrPrimaryHeight = (polTopInInches + lenOfPE * (3.0 / 4.0)) - 6.0;
                    }
                    //.................................................................
                    cPrimaryHeightDelta = pPowerSpacingIn;
                    // Spacings are inches taken from the parameters. The comms start is given in
                    // feet above ground and is converted to a height from the butt. For example,
                    // 18 ft with 72 in setting depth gives 216 + 72 = 288.
                    cSecondaryHeightDelta = pServiceSpacingIn;
                    cCurrCommsHeight = (pBottomCommHeightFt * 12.0) + cBuryDepth;
                    cCommsHeightDelta = pCommsSpacingIn;
                    //.................................................................
                    cCurrSecondaryHeight = ((cCurrPrimaryHeight + cCurrCommsHeight) / 2.0);
                    // Secondary starts midway between the first primary and comms heights. For
                    // example, (468 + 288) / 2 = 378. The prior secondary height starts at the
                    // same value.
                    cPriorSecondaryHeight = cCurrSecondaryHeight;
                    //.................................................................
                    cCurrCrossarm = null;
                    // Clears the arm memory so that no arm from an earlier build is reused.
                    cCurrCrossarmZone = -1;
                    //.................................................................
                    // First create the anchors ...
                    //.................................................................
                    foreach (PoleAttachment pa in pPoleAttachments)
                    {
                        // Anchors go first so that guys placed later can find them by matching
                        // position in FindOrCreateAnchor. Height, distance and orientation are in
                        // feet and degrees; FindOrCreateAnchor converts them.
                        if (pa.cElementTemplate is PPLAnchor)
                        {
                            double anchHeightFeet = pa.cHeightAboveGround;
                            double anchDistFeet = pa.cLength;
                            double anchAngleDeg = pa.cOrientation;
                            double rodLength = pa.cAnchorRodLength;
                            double rodDiameter = pa.cAnchorRodDiameter;

                            // Passing false makes description, rod description and rod strength
                            // part of the match too. Two anchor attachments that agree on all of
                            // these share one anchor.
                            FindOrCreateAnchor(anchAngleDeg, anchDistFeet, anchHeightFeet, rodLength, rodDiameter, pa.cElementTemplate as PPLAnchor, false);
                        }
                    }
                    //.................................................................
                    // Now do the rest ...
                    //.................................................................
                    for (int nextLoc = botLoc; nextLoc <= topLoc; nextLoc++)
                    {
                        // Upward pass over every location in range for everything except comm
                        // spans: power spans, equipment, guy braces and environments. Within one
                        // location, list order decides, and guys pick up whatever running heights
                        // the spans before them left.
                        foreach (PoleAttachment pa in pPoleAttachments)
                        {
                            if (pa.cElementTemplate is PPLAnchor)
                            {
                                // Anchors were created above
                            }
                            else
                            {
                                if (nextLoc == pa.cLocation)
                                {
                                    if (!pa.IsCommSpan())
                                    {
                                        // Recording the location lets CreateAttachment reuse the
                                        // crossarm for spans that share it.
                                        cCurrZone = nextLoc;
                                        CreateAttachment(pa, null);
                                    }
                                }
                            }
                        }
                    }
                    //.................................................................
                    for (int nextLoc = topLoc; nextLoc >= botLoc; nextLoc--)
                    {
                        // Downward pass for comm spans only. Comms heights step up, so walking
                        // from high to low numbers leaves lower numbers higher on the pole, as in
                        // the power pass. For example, CATV at 2 gets 288 and Telco at 1 gets 288
                        // plus the comms spacing.
                        foreach (PoleAttachment pa in pPoleAttachments)
                        {
                            if (pa.cElementTemplate is PPLAnchor)
                            {
                                // Anchors were created above
                            }
                            else
                            {
                                if (nextLoc == pa.cLocation)
                                {
                                    if (pa.IsCommSpan())
                                    {
                                        cCurrZone = nextLoc;
                                        // The next attachment in list order (not in processing
                                        // order) is handed along. CreateAttachment compares it
                                        // with the current one to decide whether the comms height
                                        // advances.
                                        int currAttchNum = pPoleAttachments.IndexOf(pa);
                                        PoleAttachment nextPa = null;
                                        currAttchNum++;
                                        if (pPoleAttachments.Count > currAttchNum)
                                        {
                                            nextPa = pPoleAttachments[currAttchNum];
                                        }
                                        CreateAttachment(pa, nextPa);
                                    }
                                }
                            }
                        }
                    }
                    //.................................................................
                    if( pPoleDefinition.cImagePaths.Count > 0 )
                    {
                        // Image paths are attached only when there are some.
                        cPPLMain.SetPoleImagesWithoutLoad(pPoleDefinition.cImagePaths);
                    }
                    //.................................................................
                    {
                        // The note lists the pole fields, then each non-anchor attachment in list
                        // order.
                        if (pIncludeNote)
                        {
                            //.............................................................
                            PPLNotes notesElem = PPLElement.ClassFactory(PPLNotes.SchemaKey, cPPLMain.cSchema) as PPLNotes;
                            //.............................................................
                            StringBuilder sb = new StringBuilder();
                            //.............................................................
                            pPoleDefinition.BuildNote(sb);
                            //.............................................................
                            foreach (PoleAttachment pa in pPoleAttachments)
                            {
                                if (!(pa.cElementTemplate is PPLAnchor))
                                {
                                    pa.BuildNote(sb);
                                }
                            }
                            //.............................................................
                            using (RichTextBox rtb = new RichTextBox())
                            {
                                // The plain text is loaded into a RichTextBox so that its Rtf
                                // property yields RTF markup, and that markup is what goes into
                                // Contents. The using block disposes the control afterwards.
                                rtb.Text = sb.ToString();
                                notesElem.SetValue("Contents", rtb.Rtf);
                                //.........................................................
                                notesElem.SetValue("Description", "Pole Data");
                                notesElem.SetValue("Author", "PoleScreeningTool");
                                // The date is the current local date in the culture's short date
                                // format.
                                string curDate = DateTime.Now.ToShortDateString();
                                notesElem.SetValue("Date", curDate);
                            }
                            //.............................................................
                            cCurrentPole.AddChild(notesElem);

                            //.............................................................
                            sb = null;
                            //.............................................................
                        }
                    }
                    //.................................................................
                    // If there are no loadcases in the pole, add
                    //  the default one, if it exists
                    //.................................................................
                    {
                        // The earlier count only showed that a load case was supplied. This checks
                        // that one actually ended up on the pole, and copies the default in if
                        // none did.
                        bool foundLoadCase = false;
                        foreach (PPLElement el in cCurrentPole.Children)
                        {
                            if (el is PPLEnvironment)
                            {
                                foundLoadCase = true;
                                break;
                            }
                        }
                        if (!foundLoadCase)
                        {
                            if (cInterstitialElementList.ContainsKey("Default LoadCase"))
                            {
                                if (cInterstitialElementList["Default LoadCase"] is PPLEnvironment)
                                {
                                    // The default is copied, so the mapped environment is not
                                    // moved out of the interstitial list.
                                    PPLEnvironment env = cInterstitialElementList["Default LoadCase"].CopyElement() as PPLEnvironment;
                                    cCurrentPole.AddChild(env);
                                    foundLoadCase = true;
                                }
                            }
                        }
                        //.............................................................
                        if (!foundLoadCase)
                        {
                            // Reached only when no environment landed on the pole and no default
                            // exists, for example when environment attachments sit outside the
                            // location range.
                            throw new Exception("No LoadCase PPLEnvironment created, unable to calculate pole load.");
                        }
                    }
                    //.................................................................
                    while (cCurrentPole.SortChildrenByHeight()) ;        // insures all anchors are sorted correctly
                    //.................................................................
                    if (cUpdateCapacity)
                    {
                        // The loop above calls SortChildrenByHeight until it returns false. The
                        // capacity update then runs, blocking the caller, only when
                        // cUpdateCapacity is set.
                        cPPLMain.UpdateCapacitySummaryBlocking();
                    }
                    //.................................................................
                }
                //.................................................................
            }
            //.................................................................
        }
        //#####################################################################
        public bool GuyCollision(double pHeight)
        {
            // Looks only at guy braces hanging from anchors that are direct children of the pole.
            foreach (PPLElement pa in cCurrentPole.Children)
            {
                if (pa is PPLAnchor)
                {
                    foreach (PPLElement el in pa.Children)
                    {
                        if (el is PPLGuyBrace)
                        {
                            double hgt = el.GetValueDouble("CoordinateZ");
                            // For example, an existing guy at 400 in blocks a candidate at 401.5
                            // but not one at 402, because the test is strictly less than.
                            if (Math.Abs(pHeight - hgt) < 2.0)          // 2 inches tolerance
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }
        //#####################################################################
        public double GuyDelta(PoleAttachment.GUY_ZONE pGuyZone)
        {
            // UNSET and COMMS both use the comms spacing. The guy placement loops subtract this
            // value until GuyCollision is false, so the spacings must be positive for those loops
            // to end.
            switch (pGuyZone)
            {
                case PoleAttachment.GUY_ZONE.PRIMARY:
                    return cPrimaryHeightDelta;
                case PoleAttachment.GUY_ZONE.SECONDARY:
                    return cSecondaryHeightDelta;
                default:
                    return cCommsHeightDelta;
            }
        }
        //#####################################################################
        public void VerifyConfig()
        {
            // Checks each required key with exact type equality, so an element of a derived type
            // is rejected. "Default LoadCase" is optional and is checked in BuildPoleModel
            // instead.
            if (cInterstitialElementList == null)
            {
                throw new Exception("Interstital list not populated");
            }

            VerifyInterstitial("Cross Arm", typeof(PPLCrossArm));
            VerifyInterstitial("Alley Arm", typeof(PPLCrossArm));
            VerifyInterstitial("Comm Arm", typeof(PPLCrossArm));
            VerifyInterstitial("Pole Extension", typeof(PPLCrossArm));
            VerifyInterstitial("Pin Insulator", typeof(PPLInsulator));
            VerifyInterstitial("Post Insulator", typeof(PPLInsulator));
            VerifyInterstitial("Deadend Insulator", typeof(PPLInsulator));
            VerifyInterstitial("Underhung Insulator", typeof(PPLInsulator));
            VerifyInterstitial("Davit Insulator", typeof(PPLInsulator));
            VerifyInterstitial("Spool Insulator", typeof(PPLInsulator));
            VerifyInterstitial("Bolt", typeof(PPLInsulator));
            VerifyInterstitial("J-Hook", typeof(PPLInsulator));
            VerifyInterstitial("Guy Anchor", typeof(PPLAnchor));
        }
        //#####################################################################
        public StringCollection InterstitialKeysList
        {
            get
            {
                // A new collection is built on each read. It holds the keys VerifyConfig requires
                // plus the optional default load case, and it has to stay in step with the keys
                // CreateAttachment requests.
                StringCollection coll = new StringCollection();
                
                coll.Add("Cross Arm");
                coll.Add("Alley Arm");
                coll.Add("Comm Arm");
                coll.Add("Pole Extension");
                coll.Add("Pin Insulator");
                coll.Add("Post Insulator");
                coll.Add("Deadend Insulator");
                coll.Add("Underhung Insulator");
                coll.Add("Davit Insulator");
                coll.Add("Spool Insulator");
                coll.Add("Bolt");
                coll.Add("J-Hook");
                coll.Add("Guy Anchor");
                coll.Add("Default LoadCase");

                return coll;
            }
        }
        //#####################################################################
        private void VerifyInterstitial(string pKey, Type pType)
        {
            // Three separate errors: key absent, key mapped to null, or key mapped to the wrong
            // element type.
            if (!cInterstitialElementList.ContainsKey(pKey))
            {
                throw new Exception("No mapping for interstitial key " + pKey);
            }
            if (cInterstitialElementList[pKey] == null)
            {
                throw new Exception("Interstitial key " + pKey + " is not mapped to an element");
            }
            if (cInterstitialElementList[pKey].GetType() != pType)
            {
                throw new Exception("Interstitial key " + pKey + " is not mapped to proper element type " + pType.ToString());
            }
        }
        //#####################################################################
        private PPLElement GetElement(string pKey)
        {
            // A missing key throws with the key name. VerifyConfig has already rejected null
            // mappings for the required keys.
            if (!cInterstitialElementList.ContainsKey(pKey))
            {
                throw new Exception("Mapping does not include required key:" + pKey);
            }
            PPLElement el = cInterstitialElementList[pKey];
            // Each request returns a fresh copy, so every placement is independent and the
            // template never joins the pole tree.
            return el.CopyElement();
        }
        //#####################################################################
        private PPLAnchor FindOrCreateAnchor(double pAnchorAngleDeg, double pAnchorDistFeet, double pAnchorHeightFeet, double pRodLength, double pRodDiameter, PPLAnchor pAnchElemTemplate, bool pMatchMappedAttrsOnly)
        {
            // Converts degrees to radians and feet to inches. For example, 45° becomes 0.7854 rad
            // and 20 ft becomes 240 in. Rod values are used as given.
            double angRad = pAnchorAngleDeg * Math.PI / 180.0;
            double ht = pAnchorHeightFeet * 12.0;
            double dist = pAnchorDistFeet * 12.0;
            double rodDiameter = pRodDiameter;
            double rodLength = pRodLength;
            //.................................................................
            foreach (PPLElement el in cCurrentPole.Children)
            {
                // An existing anchor matches only when its angle and distance equal the requested
                // values exactly. NaN never compares equal, so an anchor with no angle or distance
                // never matches and a new one is made.
                if (el is PPLAnchor)
                {
                    PPLAnchor anch = el as PPLAnchor;
                    //.............................................................
                    if (angRad != anch.GetValueDouble("CoordinateA"))
                    {
                        continue;
                    }
                    //.............................................................
                    if( double.IsNaN(dist) || dist != anch.GetValueDouble("CoordinateX"))
                    {
                        continue;
                    }
                    //.............................................................
                    if (ht != anch.GetValueDouble("DeltaHeight") && !double.IsNaN(ht))
                    {
                        // For height, rod diameter and rod length, NaN acts as a wildcard that
                        // matches any stored value.
                        continue;
                    }
                    //.............................................................
                    if (rodDiameter != anch.GetValueDouble("RodDiameterInInches") && !double.IsNaN(rodDiameter))
                    {
                        continue;
                    }
                    //.............................................................
                    if (rodLength != anch.GetValueDouble("RodLengthAboveGLInInches") && !double.IsNaN(rodLength))
                    {
                        continue;
                    }
                    //.............................................................
                    if (pMatchMappedAttrsOnly)
                    {
                        // Guy placement passes true, so the first anchor in the right place is
                        // reused whatever its description or rod.
                        return anch;
                    }

                    // For anchor attachments, the template's description, rod description and rod
                    // strength must also match. Otherwise an anchor at the same spot is still
                    // created separately.
                    string desc = pAnchElemTemplate.GetValueString("Description");
                    string rodDesc = pAnchElemTemplate.GetValueString("RodDescription");
                    double rodStrenght = pAnchElemTemplate.GetValueDouble("RodStrength");

                    if (desc != anch.GetValueString("Description"))
                    {
                        continue;
                    }
                    if (rodDesc != anch.GetValueString("RodDescription"))
                    {
                        continue;
                    }
                    if (rodStrenght != anch.GetValueDouble("RodStrength"))
                    {
                        continue;
                    }
                    //.............................................................
                    return anch;
                }
            }
            //.................................................................
            PPLAnchor newAnch = pAnchElemTemplate.CopyElement() as PPLAnchor;
            //.................................................................
            if (!Double.IsNaN(angRad))
            {
                // Only values that were given are set; the rest keep the template's values.
                newAnch.SetValue("CoordinateA", angRad);
            }
            if (!Double.IsNaN(ht))
            {
                // A given height pins the anchor at the base level, and the height itself goes
                // into DeltaHeight in inches.
                newAnch.SetValue("CoordinateZ", 0.0);
            }
            if (!Double.IsNaN(ht))
            {
                newAnch.SetValue("DeltaHeight", ht);
            }
            if (!Double.IsNaN(dist))
            {
                newAnch.SetValue("CoordinateX", dist);
            }
            if (!Double.IsNaN(pRodDiameter))
            {
                newAnch.SetValue("RodDiameterInInches", pRodDiameter);
            }
            if (!double.IsNaN(pRodLength))
            {
                newAnch.SetValue("RodLengthAboveGLInInches", pRodLength);
            }
            //.................................................................           

            cCurrentPole.AddChild(newAnch);
            // Coordinates are constrained after the anchor joins the pole, so the constraint sees
            // its parent.
            newAnch.ConstrainCoordinates(string.Empty);

            return newAnch;
        }
        //#####################################################################
        private void CreateAttachment( PoleAttachment pPoleAttachment, PoleAttachment pNextPoleAttachment)
        {
            // Dispatches on the template type. Anchors are skipped here because BuildPoleModel
            // created them earlier. Spans become insulators carrying fore and back spans. Guy
            // braces become span guys or down/sidewalk guys on anchors. Anything else is copied
            // straight onto the pole at a default or measured height.
            if (pPoleAttachment.cElementTemplate is PPLAnchor)
            {
                return;
            }
            //...................................................................
            if( pPoleAttachment.IsSpan() )
            {
                // Records the zone of this span or transformer so that span-type guy braces placed
                // later use it.
                if( pPoleAttachment.IsPrimary() )
                {
                    cCurrentZone = PoleAttachment.GUY_ZONE.PRIMARY;
                }
                else if( pPoleAttachment.IsSecServ() )
                {
                    cCurrentZone = PoleAttachment.GUY_ZONE.SECONDARY;
                }
                else
                {
                    cCurrentZone = PoleAttachment.GUY_ZONE.COMMS;
                }
            }
            else if( pPoleAttachment.cElementTemplate is PPLTransformer )
            {
                cCurrentZone = PoleAttachment.GUY_ZONE.PRIMARY;
            }
            //...................................................................
            if (pPoleAttachment.cElementTemplate is PPLSpan)
            {
                // The angle locals hold degrees at this point. Conversion to radians happens where
                // the arm, insulators and spans receive their CoordinateA.
                double fAngRad = pPoleAttachment.cForeSpanAngle;
                double bAngRad = pPoleAttachment.cBackSpanAngle;
                double fSpanLen = pPoleAttachment.cForeSpanLength;
                double bSpanLen = pPoleAttachment.cBackSpanLength;
                PoleAttachment.TENSION_TYPE fTension = pPoleAttachment.cForeSpanTension;
                //...........................................................
                if (Double.IsNaN(fAngRad) && !Double.IsNaN(bAngRad))            // Back only
                {
                    // A back-only span with no fore angle is promoted: the back values move to the
                    // fore slot and the back slot is cleared.
                    fAngRad = bAngRad;
                    fSpanLen = bSpanLen;
                    fTension = pPoleAttachment.cBackSpanTension;
                    bAngRad = double.NaN;
                    bSpanLen = double.NaN;
                }
                //...........................................................
                if( Double.IsNaN(fSpanLen)) { return; }
                //...........................................................
                if( Double.IsNaN(fAngRad)) { fAngRad = 0.0; }
                // With no fore length, the method returns before this point and places nothing.
                // Here missing angles become 0 and a missing back length becomes 0. A fore length
                // under 0.5 ft also returns, so an attachment with no usable span adds no
                // insulator.
                if( Double.IsNaN(bSpanLen)) { bSpanLen = 0.0; }
                if( Double.IsNaN(bAngRad)) { bAngRad = 0.0; }
                //...........................................................
                if( fSpanLen < 0.5 ) { return; }
                //...........................................................
                int qty = pPoleAttachment.cQuantity;
                // Stays 0 for on-pole insulators. On crossarms it becomes the arm's angle in
                // radians.
                double orient = 0.0;
                //...........................................................
                if (pPoleAttachment.cConstruction != PoleAttachment.CONSTRUCTION.ON_POLE)      // CrossArm
                {
                    // Crossarm path. Each arm-mounted primary is counted once per attachment,
                    // whatever its quantity.
                    if (pPoleAttachment.IsPrimary())
                    {
                        cNumPrimaries += 1;
                    }
                    //.........................................................
                    // Create/Reuse cross arm, add to pole
                    //.........................................................
                    PPLElement cross = cCurrCrossarm;
                    bool addToPole = false;
                    // A new arm is made when no arm exists yet or the location changed. For
                    // example, two crossarm spans at location 3 share one arm and both get
                    // insulators on it. A different construction at the same location still reuses
                    // the existing arm.
                    if( (!(cross is PPLCrossArm)) || (cCurrZone != cCurrCrossarmZone) )
                    {
                        addToPole = true;
                        // Picks the mapped arm kind and sets its Type and Count. Comm arms keep
                        // the Type from their template.
                        switch (pPoleAttachment.cConstruction)
                        {
                            case PoleAttachment.CONSTRUCTION.CROSSARM_1X:
                                cross = GetElement("Cross Arm");
                                cross.SetValue("Type", "Normal");
                                cross.SetValue("Count", 1);
                                break;
                            case PoleAttachment.CONSTRUCTION.CROSSARM_2X:
                                cross = GetElement("Cross Arm");
                                cross.SetValue("Type", "Normal");
                                cross.SetValue("Count", 2);
                                break;
                            case PoleAttachment.CONSTRUCTION.ALLEY_ARM_1X:
                                cross = GetElement("Alley Arm");
                                cross.SetValue("Type", "Offset");
                                cross.SetValue("Count", 1);
                                break;
                            case PoleAttachment.CONSTRUCTION.ALLEY_ARM_2X:
                                cross = GetElement("Alley Arm");
                                cross.SetValue("Type", "Offset");
                                cross.SetValue("Count", 2);
                                break;
                            case PoleAttachment.CONSTRUCTION.COMM_ARM_1X:
                                cross = GetElement("Comm Arm");
                                cross.SetValue("Count", 1);
                                break;
                            case PoleAttachment.CONSTRUCTION.COMM_ARM_2X:
                                cross = GetElement("Comm Arm");
                                cross.SetValue("Count", 2);
                                break;
                            default:
                                cross = GetElement("Cross Arm");
                                break;
                        }
                    }
                    // Remembered even when reused, so the next span at the same location finds it.
                    cCurrCrossarm = cross;
                    cCurrCrossarmZone = cCurrZone;
                    //.........................................................
                    if (cross is PPLCrossArm)
                    {
                        // The arm is set perpendicular to the bisector of the two span bearings.
                        // For example, fore 30° and back 210° give 120 − 90 = 30°, which is 0.5236
                        // rad. For a reused arm, this value is used only for the insulator angles.
                        orient = ((fAngRad + bAngRad) / 2.0 - 90.0) * Math.PI / 180.0;
                        //.....................................................
                        if (addToPole)
                        {
                            if (bSpanLen < 0.5)
                            {
                                // A one-sided span (back under 0.5 ft) aligns the arm with the
                                // fore bearing instead of the bisector.
                                orient = fAngRad * Math.PI / 180.0;
                            }
                            //.................................................
                            if (pPoleAttachment.IsPrimary())
                            {
                                // New arms take the zone's running height, and that height then
                                // moves by the zone spacing. For example, primary at 468 with 12
                                // in spacing leaves the next primary at 456. Comms heights move
                                // upward.
                                cross.SetValue("CoordinateZ", cCurrPrimaryHeight);
                                cCurrPrimaryHeight -= cPrimaryHeightDelta;
                            }
                            else if (pPoleAttachment.IsSecServ())
                            {
                                cross.SetValue("CoordinateZ", cCurrSecondaryHeight);
                                cCurrSecondaryHeight -= cSecondaryHeightDelta;
                            }
                            else
                            {
                                cross.SetValue("CoordinateZ", cCurrCommsHeight);
                                cCurrCommsHeight += cCommsHeightDelta;
                            }
                            //.................................................
                            cross.SetValue("CoordinateA", orient);
                            cCurrentPole.AddChild(cross);
                            cross.ConstrainCoordinates(string.Empty);
                        }
                        //.....................................................
                        for (int i = 0; i < qty; i++)
                        {
                            //.................................................
                            int numInsulators = 0;
                            // Insulators already on the arm set where the next one goes, which
                            // lets several spans and quantities share an arm.
                            foreach (PPLElement el in cross.Children)
                            {
                                if (el is PPLInsulator)
                                {
                                    numInsulators++;
                                }
                            }
                            //.................................................
                            double insulLocation;
                            if (pPoleAttachment.cConstruction == PoleAttachment.CONSTRUCTION.ALLEY_ARM_1X ||
                                pPoleAttachment.cConstruction == PoleAttachment.CONSTRUCTION.ALLEY_ARM_2X)
                            {
                                // Alley arms fill outward from 60: 60, 50, 40 and so on for 0, 1,
                                // 2 existing insulators.
                                insulLocation = 60 - (numInsulators * 10);
                            }
                            else
                            {
                                // Other arms put the first insulator at −30 and the second at +30.
                                // After that the value is −(8 + truncated n × 1.5): n = 2 gives
                                // −11, n = 3 gives −12, n = 4 gives −14.
                                insulLocation = -30.0;
                                if(numInsulators == 1 )
                                {
                                    insulLocation = 30.0;
                                }
                                else if( numInsulators > 1 )
                                {
                                    insulLocation = -(8 + (int)(numInsulators * 1.5));
                                }
                            }
                            //.................................................
                            PPLElement ins = null;
                            bool insIsPost = false;
                            //.................................................
                            string elementKey;
                            // On arms, AUTOMATIC means pin. Post and deadend insulators are
                            // flagged so that they keep angle 0 instead of turning against the
                            // arm.
                            switch (pPoleAttachment.cInsulatorType)
                            {
                                case PoleAttachment.INSULATOR.AUTOMATIC:
                                    elementKey = "Pin Insulator";
                                    break;
                                case PoleAttachment.INSULATOR.PIN_INSULATOR:
                                    elementKey = "Pin Insulator";
                                    break;
                                case PoleAttachment.INSULATOR.POST_INSULATOR:
                                    insIsPost = true;
                                    elementKey = "Post Insulator";
                                    break;
                                case PoleAttachment.INSULATOR.DEADEND_INSULATOR:
                                    insIsPost = true;
                                    elementKey = "Deadend Insulator";
                                    break;
                                case PoleAttachment.INSULATOR.UNDERHUNG_INSULATOR:
                                    elementKey = "Underhung Insulator";
                                    break;
                                case PoleAttachment.INSULATOR.DAVIT_INSULATOR:
                                    elementKey = "Davit Insulator";
                                    break;
                                case PoleAttachment.INSULATOR.SPOOL_INSULATOR:
                                    elementKey = "Spool Insulator";
                                    break;
                                case PoleAttachment.INSULATOR.BOLT:
                                    elementKey = "Bolt";
                                    break;
                                case PoleAttachment.INSULATOR.J_HOOK:
                                    elementKey = "J-Hook";
                                    break;
                                default:
                                    insIsPost = true;
                                    elementKey = "Post Insulator";
                                    break;
                            }
                            //.................................................
                            ins = GetElement(elementKey);
                            //.................................................
                            if(ins is PPLInsulator)
                            {
                                //.............................................
                                cross.AddChild(ins);
                                // The insulator joins the arm before its position is set, so that
                                // ConstrainCoordinates works within the arm. A mapping that is not
                                // a PPLInsulator is skipped without a message.
                                ins.SetValue("CoordinateX", insulLocation);
                                //.............................................
                                if (insIsPost)
                                {
                                    ins.SetValue("CoordinateA", 0.0);
                                }
                                else
                                {
                                    // Negating the arm angle leaves the insulator at world angle
                                    // 0.
                                    ins.SetValue("CoordinateA", -orient);
                                }
                                ins.SetValue("Side", "Street");
                                ins.ConstrainCoordinates(string.Empty);
                                //.............................................
                                if (fSpanLen > 0.5)
                                {
                                    // The fore span is a copy of the template. Its distance is in
                                    // inches (150 ft gives 1800 in), with a default midspan
                                    // deflection of 6 in and the attachment's owner.
                                    double anAng = fAngRad * Math.PI / 180.0;
                                    //.........................................
                                    PPLElement span = pPoleAttachment.cElementTemplate.CopyElement();
                                    ins.AddChild(span);
                                    //.........................................
                                    span.SetValue("SpanDistanceInInches", fSpanLen * 12);
                                    span.SetValue("MidspanDeflection", 6.0);
                                    span.SetValue("Owner", pPoleAttachment.cOwner);
                                    //.........................................
                                    string tensionType = pPoleAttachment.cElementTemplate.GetValueString("Tension Type");
                                    //.........................................
                                    if (tensionType.Contains("Sag"))
                                    {
                                        // Sag-type templates keep their tension type, and their
                                        // deflection scales with length. For example, a template
                                        // of 1200 in with 24 in deflection stretched to 1800 in
                                        // gives 36 in. The template's span distance must be
                                        // non-zero for this ratio.
                                        double foundOrigSag = pPoleAttachment.cElementTemplate.GetValueDouble("SpanDistanceInInches");
                                        double foundOrigMid = pPoleAttachment.cElementTemplate.GetValueDouble("MidspanDeflection");
                                        double newSpan = fSpanLen * 12;
                                        double newMid = (foundOrigMid / foundOrigSag ) * newSpan;
                                        span.SetValue("Tension Type", tensionType);
                                        span.SetValue("MidspanDeflection", newMid);
                                    }
                                    else if (fTension == PoleAttachment.TENSION_TYPE.SLACK)
                                    {
                                        span.SetValue("Tension Type", "Slack");
                                    }
                                    else
                                    {
                                        span.SetValue("Tension Type", "Static");
                                    }
                                    //.........................................
                                    span.ConstrainCoordinates(string.Empty);                      // need to update real coord A
                                    //.........................................
                                    double insAngle = ins.GetRealWorldCoordinateA();
                                    // The span angle is stored relative to the insulator. The
                                    // bearing minus the insulator's world angle keeps the span
                                    // pointing along the given bearing on a rotated arm.
                                    span.SetValue("CoordinateA", anAng - insAngle);
                                }
                                //.............................................
                                if (bSpanLen > 0.5)
                                {
                                    // The back span comes from the back template when that is a
                                    // PPLSpan, otherwise from the main template. The tension-type
                                    // test and the sag ratio below still read the main template
                                    // either way.
                                    double anAng = bAngRad * Math.PI / 180.0;
                                    //.........................................
                                    PPLElement span = null;
                                    if (pPoleAttachment.cBackSpanElementTemplate is PPLSpan)
                                    {
                                        span = pPoleAttachment.cBackSpanElementTemplate.CopyElement();
                                        span.SetValue("Owner", pPoleAttachment.cOwner);
                                    }
                                    else
                                    {
                                        span = pPoleAttachment.cElementTemplate.CopyElement();
                                        span.SetValue("Owner", pPoleAttachment.cOwner);
                                    }
                                    ins.AddChild(span);
                                    //.........................................
                                    span.SetValue("SpanDistanceInInches", bSpanLen * 12);
                                    span.SetValue("MidspanDeflection", 6.0);
                                    //.........................................
                                    string tensionType = pPoleAttachment.cElementTemplate.GetValueString("Tension Type");
                                    //.........................................
                                    if (tensionType.Contains("Sag"))
                                    {
                                        double foundOrigSag = pPoleAttachment.cElementTemplate.GetValueDouble("SpanDistanceInInches");
                                        double foundOrigMid = pPoleAttachment.cElementTemplate.GetValueDouble("MidspanDeflection");
                                        double newSpan = bSpanLen * 12;
                                        double newMid = (foundOrigMid / foundOrigSag) * newSpan;
                                        span.SetValue("Tension Type", tensionType);
                                        span.SetValue("MidspanDeflection", newMid);
                                    }
                                    else if (pPoleAttachment.cBackSpanTension == PoleAttachment.TENSION_TYPE.SLACK)
                                    {
                                        span.SetValue("Tension Type", "Slack");
                                    }
                                    else
                                    {
                                        span.SetValue("Tension Type", "Static");
                                    }
                                    //.........................................
                                    double insAngle = ins.GetRealWorldCoordinateA();
                                    span.ConstrainCoordinates(string.Empty);
                                    span.SetValue("CoordinateA", anAng - insAngle);
                                    //.........................................
                                }
                                //.............................................
                            }
                        }
                        //.....................................................
                        return;
                    }
                    else
                    {
                        // Reached only if the mapped arm is not a PPLCrossArm. The message is
                        // recorded once per build, and the span is skipped.
                        string err = "No mapping for Crossarm";
                        if (!cErrors.Contains(err))
                        {
                            cErrors.Add(err);
                        }
                        return;
                    }
                    //.......................................................
                }
                else            // On Pole
                {
                    // On-pole path: one insulator per quantity. Each takes the running height of
                    // its zone; secondary is tested before primary.
                    for (int i = 0; i < qty; i++)
                    {
                        //.....................................................
                        PPLElement ins = null;
                        string elementKey = string.Empty;
                        double height = 0;
                        //.....................................................
                        if (pPoleAttachment.IsSecServ())
                        {
                            height = cCurrSecondaryHeight;
                        }
                        else if (pPoleAttachment.IsPrimary())
                        {
                            height = cCurrPrimaryHeight;
                            cNumPrimaries++;
                        }
                        else
                        {
                            height = cCurrCommsHeight;
                        }
                        //.....................................................
                        switch (pPoleAttachment.cInsulatorType)
                        {
                            // AUTOMATIC chooses spool for secondary/service and bolt for comms.
                            // For primary it chooses pin only when the attachment is at location 1
                            // with quantity 1, and post otherwise.
                            case PoleAttachment.INSULATOR.AUTOMATIC:
                                if (pPoleAttachment.IsSecServ())
                                {
                                    elementKey = "Spool Insulator";
                                }
                                else if (pPoleAttachment.IsPrimary())
                                {
                                    if (pPoleAttachment.cLocation == 1 && pPoleAttachment.cQuantity == 1)
                                    {
                                        elementKey = "Pin Insulator";
                                    }
                                    else
                                    {
                                        elementKey = "Post Insulator";
                                    }
                                }
                                else
                                {
                                    elementKey = "Bolt";
                                }
                                break;
                            case PoleAttachment.INSULATOR.PIN_INSULATOR:
                                elementKey = "Pin Insulator";
                                break;
                            case PoleAttachment.INSULATOR.POST_INSULATOR:
                                elementKey = "Post Insulator";
                                break;
                            case PoleAttachment.INSULATOR.DAVIT_INSULATOR:
                                elementKey = "Davit Insulator";
                                break;
                            case PoleAttachment.INSULATOR.DEADEND_INSULATOR:
                                elementKey = "Deadend Insulator";
                                break;
                            case PoleAttachment.INSULATOR.UNDERHUNG_INSULATOR:
                                elementKey = "Underhung Insulator";
                                break;
                            case PoleAttachment.INSULATOR.SPOOL_INSULATOR:
                                elementKey = "Spool Insulator";
                                break;
                            case PoleAttachment.INSULATOR.BOLT:
                                elementKey = "Bolt";
                                break;
                            case PoleAttachment.INSULATOR.J_HOOK:
                                elementKey = "J-Hook";
                                break;
                            default:
                                elementKey = "Post Insulator";
                                break;
                        }
                        //.........................................................
                        if (pPoleAttachment.cConstruction == PoleAttachment.CONSTRUCTION.ON_POLE &&
                            pPoleAttachment.cInsulatorType == PoleAttachment.INSULATOR.PIN_INSULATOR)
                        {
                            // An explicit on-pole pin is placed at the very top of the pole (full
                            // length), whatever the zone. A measured height above 1 ft still
                            // overrides this below.
                            elementKey = "Pin Insulator";
                            height = cCurrentPole.GetValueDouble("LengthInInches");
                        }
                        //.........................................................
                        bool dontMoveCoord = false;
                        //.........................................................
                        ins = GetElement(elementKey);
                        //.........................................................
                        if (ins is PPLInsulator)
                        {
                            // The insulator is added before its height is set, then the measured
                            // height, when given, replaces the running one.
                            cCurrentPole.AddChild(ins);
                            ins.SetValue("CoordinateZ", height);
                            //...................................................
                            if (!double.IsNaN(pPoleAttachment.cHeightAboveGround) && pPoleAttachment.cHeightAboveGround > 1.0)        // Typically, 1 foot off the ground is the min spac
                            {
                                ins.SetValue("CoordinateZ", (pPoleAttachment.cHeightAboveGround * 12.0) + cCurrentPole.SettingDepth);
                            }
                            //...................................................
                            ins.SetValue("CoordinateA", orient);
                            //...................................................
                            if (pPoleAttachment.cInsulatorType == PoleAttachment.INSULATOR.DAVIT_INSULATOR && ((i % 2) != 0))
                            {
                                // Davit insulators alternate sides by loop index: 0 Street, 1
                                // Field, 2 Street.
                                ins.SetValue("Side", "Field");
                            }
                            else
                            {
                                ins.SetValue("Side", "Street");
                            }
                            ins.ConstrainCoordinates(string.Empty);
                            //...................................................

                            PPLElement spanForeElem = null;
                            //...................................................
                            if (fSpanLen > 0.5)
                            {
                                // On the pole, the span bearing in radians is set directly, then
                                // constrained. Tension and sag follow the same rules as on
                                // crossarms.
                                double anAng = fAngRad * Math.PI / 180.0;
                                //.................................................
                                PPLElement span = pPoleAttachment.cElementTemplate.CopyElement();
                                spanForeElem = span;
                                //.................................................
                                ins.AddChild(span);
                                //.................................................
                                span.SetValue("SpanDistanceInInches", fSpanLen * 12);
                                span.SetValue("MidspanDeflection", 6.0);
                                span.SetValue("Owner", pPoleAttachment.cOwner);
                                //.................................................
                                string tensionType = pPoleAttachment.cElementTemplate.GetValueString("Tension Type");
                                //.................................................
                                if (tensionType.Contains("Sag"))
                                {
                                    double foundOrigSag = pPoleAttachment.cElementTemplate.GetValueDouble("SpanDistanceInInches");
                                    double foundOrigMid = pPoleAttachment.cElementTemplate.GetValueDouble("MidspanDeflection");
                                    double newSpan = fSpanLen * 12;
                                    double newMid = (foundOrigMid / foundOrigSag) * newSpan;
                                    span.SetValue("Tension Type", tensionType);
                                    span.SetValue("MidspanDeflection", newMid);
                                }
                                else if (fTension == PoleAttachment.TENSION_TYPE.SLACK)
                                {
                                    span.SetValue("Tension Type", "Slack");
                                }
                                else
                                {
                                    span.SetValue("Tension Type", "Static");
                                }
                                //.................................................
                                span.SetValue("CoordinateA", anAng);
                                //.................................................
                                span.ConstrainCoordinates(string.Empty);
                            }
                            //...................................................
                            if (bSpanLen > 0.5)
                            {
                                // As on arms, the back span may come from its own template, while
                                // tension and sag come from the main template.
                                double anAng = bAngRad * Math.PI / 180.0;
                                //.............................................
                                PPLElement span = null;
                                if (pPoleAttachment.cBackSpanElementTemplate is PPLSpan)
                                {
                                    span = pPoleAttachment.cBackSpanElementTemplate.CopyElement();
                                    span.SetValue("Owner", pPoleAttachment.cOwner);
                                }
                                else
                                {
                                    span = pPoleAttachment.cElementTemplate.CopyElement();
                                    span.SetValue("Owner", pPoleAttachment.cOwner);
                                }
                                //.............................................
                                ins.AddChild(span);
                                //.............................................
                                span.SetValue("SpanDistanceInInches", bSpanLen * 12);
                                span.SetValue("MidspanDeflection", 6.0);
                                //.................................................
                                string tensionType = pPoleAttachment.cElementTemplate.GetValueString("Tension Type");
                                //.................................................
                                if (tensionType.Contains("Sag"))
                                {
                                    double foundOrigSag = pPoleAttachment.cElementTemplate.GetValueDouble("SpanDistanceInInches");
                                    double foundOrigMid = pPoleAttachment.cElementTemplate.GetValueDouble("MidspanDeflection");
                                    double newSpan = bSpanLen * 12;
                                    double newMid = (foundOrigMid / foundOrigSag) * newSpan;
                                    span.SetValue("Tension Type", tensionType);
                                    span.SetValue("MidspanDeflection", newMid);
                                }
                                else if (pPoleAttachment.cBackSpanTension == PoleAttachment.TENSION_TYPE.SLACK)
                                {
                                    span.SetValue("Tension Type", "Slack");
                                }
                                else
                                {
                                    span.SetValue("Tension Type", "Static");
                                }
                                //.................................................
                                span.SetValue("CoordinateA", anAng);
                                //.................................................
                                span.ConstrainCoordinates(string.Empty);
                            }
                            else if (spanForeElem != null)
                            {
                                // A span with only a fore side is marked so that the secondary
                                // bookkeeping below keeps it at the previous secondary level.
                                dontMoveCoord = true;
                            }
                            //...................................................
                            if (ins is PPLInsulator)
                            {
                                // BisectSpanAngles runs after both spans are attached, so it sees
                                // the finished span set of this insulator.
                                PPLInsulator insulator = ins as PPLInsulator;
                                insulator.BisectSpanAngles();
                            }
                        }
                        else
                        {
                            // A missing or wrong insulator mapping is recorded once per key. The
                            // height bookkeeping below still runs.
                            string err = elementKey + " : Element not set";
                            if (!cErrors.Contains(err))
                            {
                                cErrors.Add(err);
                            }
                        }
                        //.....................................................
                        if (pPoleAttachment.IsSecServ())
                        {
                            // Example: secondary starts at 378 with 12 in spacing. A through span
                            // stays at 378, records 378 as prior, and moves the next to 366. A
                            // following fore-only span is then placed at 378, and the running
                            // height stays at 366.
                            if (dontMoveCoord)
                            {
                                ins.SetValue("CoordinateZ", cPriorSecondaryHeight);
                            }
                            else
                            {
                                cPriorSecondaryHeight = cCurrSecondaryHeight;
                                cCurrSecondaryHeight -= cSecondaryHeightDelta;
                            }
                        }
                        else if (pPoleAttachment.IsPrimary())
                        {
                            // Primary moves down after each insulator, even when a measured height
                            // overrode its position.
                            cCurrPrimaryHeight -= cPrimaryHeightDelta;
                        }
                        else
                        {
                            // Comms insulators are set again to the running comms height, then to
                            // the measured height if one is given. The running height advances
                            // only when there is no next attachment, the next one sits at a
                            // different location, or only one of the two is a span. So consecutive
                            // comm spans at the same location share a level.
                            ins.SetValue("CoordinateZ", cCurrCommsHeight);
                            //...................................................
                            if (!double.IsNaN(pPoleAttachment.cHeightAboveGround) && pPoleAttachment.cHeightAboveGround > 1.0)        // Typically, 1 foot off the ground is the min spac
                            {
                                ins.SetValue("CoordinateZ", (pPoleAttachment.cHeightAboveGround * 12.0) + cCurrentPole.SettingDepth);
                            }
                            //...................................................

                            if (pNextPoleAttachment == null)
                            {
                                cCurrCommsHeight += cCommsHeightDelta;
                            }
                            else if (pPoleAttachment.cLocation != pNextPoleAttachment.cLocation)
                            {
                                cCurrCommsHeight += cCommsHeightDelta;
                            }
                            else if (pPoleAttachment.IsNotSpan() != pNextPoleAttachment.IsNotSpan())
                            {
                                cCurrCommsHeight += cCommsHeightDelta;
                            }
                        }
                    }
                    return;
                }
            }
            else if (pPoleAttachment.cElementTemplate is PPLGuyBrace)
            {
                // A guy type containing "SPAN" with a fore or back length over 1 ft becomes span
                // guys. Anything else falls through to the single down-guy path below.
                if (pPoleAttachment.cElementTemplate.GetValueString("Type").ToUpper().Contains("SPAN"))
                {
                    // The guy zone is taken from the last span or transformer, so this
                    // attachment's own zone setting is overwritten.
                    if (pPoleAttachment.cForeSpanLength > 1 || pPoleAttachment.cBackSpanLength > 1)
                    {
                        //.............................................................
                        pPoleAttachment.cGuyZone = cCurrentZone;
                        //.............................................................
                        for (int i = 0; i < 2; i++)
                        {
                            //.............................................................
                            PPLGuyBrace guy = pPoleAttachment.cElementTemplate.CopyElement() as PPLGuyBrace;
                            guy.SetValue("Owner", pPoleAttachment.cOwner);
                            //.........................................................
                            double fAngRad = pPoleAttachment.cForeSpanAngle;
                            // Pass 0 uses the fore bearing and length, and pass 1 the back ones.
                            // Each side needs at least 2 ft, or that side gets no guy.
                            double span = pPoleAttachment.cForeSpanLength;
                            if (i == 1)
                            {
                                fAngRad = pPoleAttachment.cBackSpanAngle;
                                span = pPoleAttachment.cBackSpanLength;
                            }
                            //.........................................................
                            if (span < 2)
                            {
                                continue;
                            }
                            //.........................................................
                            int qty = pPoleAttachment.cQuantity;
                            //.........................................................
                            double ht = pPoleAttachment.cHeightAboveGround;
                            //.........................................................
                            double dist = span;
                            // The span length doubles as the anchor distance and the span bearing
                            // as the anchor bearing. Geometry alone decides which anchor is
                            // reused, and a new one is added to the pole when none matches.
                            double angle = fAngRad;
                            double rodLength = pPoleAttachment.cAnchorRodLength;
                            double rodDiameter = pPoleAttachment.cAnchorRodDiameter;
                            //.........................................................
                            PPLElement anchEl = FindOrCreateAnchor(angle, dist, ht, rodLength, rodDiameter, GetElement("Guy Anchor") as PPLAnchor, true);
                            //.........................................................
                            if (anchEl is PPLAnchor)
                            {
                                //.....................................................
                                anchEl.AddChild(guy);
                                //.....................................................
                                double height = 0.0;
                                //.....................................................
                                if (pPoleAttachment.cGuyZone == PoleAttachment.GUY_ZONE.PRIMARY)
                                {
                                    // The guy starts from the zone's running height without
                                    // advancing it. UNSET falls back to the secondary height.
                                    height = cCurrPrimaryHeight;
                                }
                                else if (pPoleAttachment.cGuyZone == PoleAttachment.GUY_ZONE.SECONDARY)
                                {
                                    height = cCurrSecondaryHeight;
                                }
                                else if (pPoleAttachment.cGuyZone == PoleAttachment.GUY_ZONE.COMMS)
                                {
                                    height = cCurrCommsHeight;
                                }
                                else
                                {
                                    height = cCurrSecondaryHeight;
                                }
                                //.....................................................
                                if (pPoleAttachment.cUsePreviousGuyHeight)
                                {
                                    // A reused height skips the collision search and does not
                                    // update the previous-guy height.
                                    height = cPreviousGuyHeight;
                                    if (!double.IsNaN(height))
                                    {
                                        guy.SetValue("CoordinateZ", height);
                                    }
                                }
                                else
                                {
                                    //.................................................
                                    while (GuyCollision(height))
                                    {
                                        // The guy steps down by the zone spacing until no existing
                                        // guy is within 2 in. For example, primary 456 with a guy
                                        // already at 457 and 12 in spacing gives 444.
                                        height -= GuyDelta(pPoleAttachment.cGuyZone);
                                    }
                                    //.................................................
                                    guy.SetValue("CoordinateZ", height);
                                    //.................................................
                                    cPreviousGuyHeight = height;
                                }
                                //...................................................
                                if (!double.IsNaN(pPoleAttachment.cMeasuredGuyDiameter) && pPoleAttachment.cMeasuredGuyDiameter > 0.0)
                                {
                                    guy.SetValue("Diameter", pPoleAttachment.cMeasuredGuyDiameter);
                                }
                                //.....................................................
                                anchEl.ConstrainCoordinates(string.Empty);
                                // The anchor is constrained before the guy, so the guy is
                                // constrained against the anchor's settled position.
                                guy.ConstrainCoordinates(string.Empty);
                                //.....................................................
                            }
                            else
                            {
                                // Recorded once per build, and that side gets no guy.
                                string err = "Could not locate Anchor";
                                if (!cErrors.Contains(err))
                                {
                                    cErrors.Add(err);
                                }
                            }
                            //.....................................................
                        }
                        return;
                    }
                }
                //.............................................................
                PPLGuyBrace p_guy = pPoleAttachment.cElementTemplate.CopyElement() as PPLGuyBrace;
                // Down-guy path: one guy on an anchor at cOrientation degrees and cLength feet,
                // found by geometry or created.
                p_guy.SetValue("Owner", pPoleAttachment.cOwner);
                //.................................................................
                double angRad = pPoleAttachment.cOrientation;
                double anchDist = pPoleAttachment.cLength;
                int qty2 = pPoleAttachment.cQuantity;
                //.................................................................
                double ht2 = pPoleAttachment.cHeightAboveGround;
                //.................................................................
                double dist2 = pPoleAttachment.cLength;
                double angle2 = pPoleAttachment.cOrientation;
                double rodLength2 = pPoleAttachment.cAnchorRodLength;
                double rodDiameter2 = pPoleAttachment.cAnchorRodDiameter;
                //.................................................................
                PPLElement anchEl2 = FindOrCreateAnchor(angle2, dist2, ht2, rodLength2, rodDiameter2, GetElement("Guy Anchor") as PPLAnchor, true);
                //.................................................................
                if (anchEl2 is PPLAnchor)
                {
                    //.............................................................
                    if (!cCurrentPole.Children.Contains(anchEl2))
                    {
                        //.........................................................
                        cCurrentPole.AddChild(anchEl2);
                        //.........................................................
                        double ang2Rad = angRad * Math.PI / 180.0;
                        // Positions an anchor that is not yet on the pole: degrees to radians,
                        // base level, distance in inches (30 ft gives 360 in), rod values as
                        // given.
                        anchEl2.SetValue("CoordinateA", ang2Rad);
                        anchEl2.SetValue("CoordinateZ", 0.0);
                        anchDist = anchDist * 12;
                        anchEl2.SetValue("CoordinateX", anchDist);
                        anchEl2.SetValue("RodLengthAboveGLInInches", rodLength2);
                        anchEl2.SetValue("RodDiameterInInches", rodDiameter2);
                        anchEl2.ConstrainCoordinates(string.Empty);
                        //.........................................................
                    }
                    //.............................................................
                    anchEl2.AddChild(p_guy);
                    //.............................................................
                    double height2 = 0.0;
                    //.............................................................
                    if (pPoleAttachment.cGuyZone == PoleAttachment.GUY_ZONE.PRIMARY)
                    {
                        // Same height rules as the span guys: zone start height, optional reuse of
                        // the previous guy height, then a step-down search for a free spot.
                        height2 = cCurrPrimaryHeight;
                    }
                    else if (pPoleAttachment.cGuyZone == PoleAttachment.GUY_ZONE.SECONDARY)
                    {
                        height2 = cCurrSecondaryHeight;
                    }
                    else if (pPoleAttachment.cGuyZone == PoleAttachment.GUY_ZONE.COMMS)
                    {
                        height2 = cCurrCommsHeight;
                    }
                    else
                    {
                        height2 = cCurrSecondaryHeight;
                    }
                    //.............................................................
                    if (pPoleAttachment.cUsePreviousGuyHeight)
                    {
                        height2 = cPreviousGuyHeight;
                        if (!double.IsNaN(height2))
                        {
                            p_guy.SetValue("CoordinateZ", height2);
                        }
                    }
                    else
                    {
                        //.........................................................
                        while (GuyCollision(height2))
                        {
                            height2 -= GuyDelta(pPoleAttachment.cGuyZone);
                        }
                        //.........................................................
                        p_guy.SetValue("CoordinateZ", height2);
                        //.........................................................
                        cPreviousGuyHeight = height2;
                    }
                    //.............................................................
                    if (!double.IsNaN(pPoleAttachment.cMeasuredGuyDiameter) && pPoleAttachment.cMeasuredGuyDiameter > 0.0)
                    {
                        p_guy.SetValue("Diameter", pPoleAttachment.cMeasuredGuyDiameter);
                    }
                    //.............................................................
                    if (pPoleAttachment.cSpanHeadGuy)
                    {
                        // Span/head wins over sidewalk. A sidewalk strut height is converted to a
                        // height from the butt (8 ft with 72 in setting depth gives 168 in).
                        // Without a given strut length, the strut spans the full anchor distance.
                        p_guy.SetValue("Type", "Span/Head");
                    }
                    else if (pPoleAttachment.cSidewalkGuy)
                    {
                        if (!double.IsNaN(pPoleAttachment.cSidewalkGuyStrutHeight))
                        {
                            p_guy.SetValue("StrutHeightInInches", (pPoleAttachment.cSidewalkGuyStrutHeight * 12) + cCurrentPole.SettingDepth);
                        }
                        if (!Double.IsNaN(pPoleAttachment.cSidewalkGuyStrutLength))
                        {
                            p_guy.SetValue("StrutLengthInInches", (pPoleAttachment.cSidewalkGuyStrutLength * 12));
                        }
                        else
                        {
                            p_guy.SetValue("StrutLengthInInches", anchEl2.GetValueDouble("CoordinateX"));
                        }
                        p_guy.SetValue("Type", "Sidewalk");
                    }
                    else if (p_guy.GetValueString("Type") == "Sidewalk")
                    {
                        // A template typed "Sidewalk" that is not flagged as a sidewalk guy is
                        // turned into a down guy, with its strut length set to the anchor
                        // distance.
                        p_guy.SetValue("StrutLengthInInches", anchEl2.GetValueDouble("CoordinateX"));
                        p_guy.SetValue("Type", "Down");
                    }
                    //.............................................................
                    anchEl2.ConstrainCoordinates(string.Empty);
                    p_guy.ConstrainCoordinates(string.Empty);
                    //.............................................................
                }
                else
                {
                    // The message is recorded only the first time in a build.
                    string err = "No mapping for Anchor";
                    if (!cErrors.Contains(err))
                    {
                        cErrors.Add(err);
                        return;
                    }
                }
            }
            else
            {
                //.................................................................
                PPLElement el = pPoleAttachment.cElementTemplate.CopyElement();
                // Any other element is copied with the owner set. It must be a legal pole child,
                // or the build throws.
                el.SetValue("Owner", pPoleAttachment.cOwner);
                if (cCurrentPole.LegalChildren_Contains(el.GetType()))
                {
                    cCurrentPole.AddChild(el);
                    //.............................................................
                    if (!(el is PPLEnvironment))
                    {
                        //.............................................................
                        double orient = pPoleAttachment.cOrientation;               // degrees                        
                        // Orientation is in degrees and becomes radians here. Environments skip
                        // all coordinate handling.
                        orient = orient * Math.PI / 180;
                        el.SetValue("CoordinateA", orient);
                        //.............................................................
                        if (el is PPLTransformer)
                        {
                            int qty = pPoleAttachment.cQuantity;
                            // A transformer's quantity becomes its Qty attribute.
                            el.SetValue("Qty", qty);
                        }
                        //.............................................................
                        if (el is PPLStreetlight)
                        {
                            // Streetlights default to 300 in above the setting depth, which is 25
                            // ft above ground, unless a measured height over 1 ft is given.
                            double height = cCurrentPole.SettingDepth + 300.0;
                            el.SetValue("CoordinateZ", height);
                            //.........................................................
                            if (!double.IsNaN(pPoleAttachment.cHeightAboveGround) && pPoleAttachment.cHeightAboveGround > 1.0)        // Typically, 1 foot off the ground is the min spac
                            {
                                el.SetValue("CoordinateZ", (pPoleAttachment.cHeightAboveGround * 12.0) + cCurrentPole.SettingDepth);
                            }
                        }
                        else if (el is PPLTransformer)
                        {
                            string type = el.GetValueString("Type");
                            if (type == "Switch" || type == "Fuse")
                            {
                                // Switches and fuses sit at the current primary height, which does
                                // not advance afterwards.
                                el.SetValue("CoordinateZ", cCurrPrimaryHeight);
                                //.....................................................
                                if (!double.IsNaN(pPoleAttachment.cHeightAboveGround) && pPoleAttachment.cHeightAboveGround > 1.0)        // Typically, 1 foot off the ground is the min spac
                                {
                                    el.SetValue("CoordinateZ", (pPoleAttachment.cHeightAboveGround * 12.0) + cCurrentPole.SettingDepth);
                                }
                                //.....................................................
                            }
                            else if (type == "Box")
                            {
                                // Boxes default to 120 in (10 ft) above ground.
                                el.SetValue("CoordinateZ", cCurrentPole.SettingDepth + 120.0);
                                //.....................................................
                                if (!double.IsNaN(pPoleAttachment.cHeightAboveGround) && pPoleAttachment.cHeightAboveGround > 1.0)        // Typically, 1 foot off the ground is the min spac
                                {
                                    el.SetValue("CoordinateZ", (pPoleAttachment.cHeightAboveGround * 12.0) + cCurrentPole.SettingDepth);
                                }
                                //.....................................................
                            }
                            else
                            {
                                // Other transformer types default to 72 in below the pole top. For
                                // example, 480 gives 408.
                                double height = (cCurrentPole.GetValueDouble("LengthInInches") - 72.0);
                                el.SetValue("CoordinateZ", height);
                                if (!double.IsNaN(pPoleAttachment.cHeightAboveGround) && pPoleAttachment.cHeightAboveGround > 1.0)        // Typically, 1 foot off the ground is the min spac
                                {
                                    el.SetValue("CoordinateZ", (pPoleAttachment.cHeightAboveGround * 12.0) + cCurrentPole.SettingDepth);
                                }
                            }
                        }                        
                        else if (el is PPLRiser)
                        {
                            double height = cCurrentPole.GetValueDouble("LengthInInches") / 2.0;
                        }
                        else
                        {
                            // Other equipment defaults to half the pole length measured from the
                            // butt. For example, 480 gives 240.
                            double height = cCurrentPole.GetValueDouble("LengthInInches") / 2.0;
                            el.SetValue("CoordinateZ", height);
                            if (!double.IsNaN(pPoleAttachment.cHeightAboveGround) && pPoleAttachment.cHeightAboveGround > 1.0)        // Typically, 1 foot off the ground is the min spac
                            {
                                el.SetValue("CoordinateZ", (pPoleAttachment.cHeightAboveGround * 12.0) + cCurrentPole.SettingDepth);
                            }
                        }
                        //.............................................................
                    }
                    //.............................................................
                    el.ConstrainCoordinates(string.Empty);
                    //.............................................................
                    return;
                }
                else
                {
                    // The message names the element type that the pole does not accept.
                    throw new Exception(el.GetType().ToString() + " is not a valid child of a pole");
                }
                //.................................................................
            }
            //.................................................................
        }
        //#####################################################################
        private PPLWoodPole CreatePole(PoleDefinition pPole)
        {
            //...................................................................
            if (cPoleClassData == null)
            {
                // The three tables are created together, so one null check covers all of them.
                cPoleClassData = new PPLPoleClassDataTable();
                cSpeciesData = new PPLSpeciesDataTable();
                cTipCircumData = new PPLTopCircumferenceTable();
            }
            //...................................................................
            double pLen = pPole.cPoleLength * 12.0;
            // Table classes are upper-cased but the definition's class is only trimmed, so
            // lettered classes must come in upper case to match.
            string pClass = pPole.cPoleClass.Trim();
            double pGlCircum = pPole.cGroundlineCircumference;
            string pSpecies = pPole.cSpecies.Trim();
            //...................................................................
            string pSpeciesUpper = pSpecies.ToUpper();
            //...................................................................
            foreach (DataRow row in cPoleClassData.Rows)
            {
                // Class rows are scanned in table order, and the first row that meets every
                // condition produces the pole.
                string theClass = row["Class"].ToString().Trim().ToUpper();
                //.................................................................
                if (theClass == pClass)
                {
                    double theLen = Convert.ToDouble(row["Class_Length"]);
                    theLen *= 12.0;
                    // Allows up to 12 in of difference. For example, a 40 ft request accepts 39 to
                    // 41 ft rows.
                    if (Math.Abs(theLen - pLen) > 12.0)
                    {
                        continue;
                    }
                    //.................................................................
                    foreach (DataRow speciesRow in cSpeciesData.Rows)
                    {
                        // OTHER, NESC_ALTERNATE and GO95 each require their exact code text. Every
                        // other code accepts any species row.
                        string theCode = speciesRow["Code"].ToString().Trim();
                        if (pPole.cCode == PoleDefinition.CODE.OTHER)
                        {
                            if (theCode != "Other")
                            {
                                continue;
                            }
                        }
                        else if (pPole.cCode == PoleDefinition.CODE.NESC_ALTERNATE)
                        {
                            if (theCode != "NESC Alternate")
                            {
                                continue;
                            }
                        }
                        else if (pPole.cCode == PoleDefinition.CODE.GO95)
                        {
                            if (theCode != "GO 95")
                            {
                                continue;
                            }
                        }
                        else
                        {
                            // For now, assume that any other is NESC
                        }
                        //.................................................................
                        string theName = speciesRow["Type"].ToString().Trim().ToUpper();
                        //.................................................................
                        int d1 = LevenshteinDistance(theName, pSpeciesUpper);
                        // The species matches when the edit distance is under 3. Names containing
                        // " RED " are also tried without that word, and the smaller distance
                        // counts. For example, "DOUGLASS FIR" against "DOUGLAS FIR" is 1.
                        int d2 = 99999;
                        if (theName.Contains(" RED "))
                        {
                            d2 = LevenshteinDistance(theName.Replace(" RED ", " "), pSpeciesUpper);
                        }
                        int d3 = Math.Min(d1, d2);
                        if (d3 < 3)
                        {
                            //.........................................................
                            foreach (DataRow tipCircumRow in cTipCircumData.Rows)
                            {
                                // The tip circumference comes from the first row with the same
                                // class.
                                string tableClass = tipCircumRow["Class"].ToString().Trim().ToUpper();
                                //.............................................
                                if (tableClass == theClass)
                                {
                                    //...........................................
                                    PPLWoodPole pole = new PPLWoodPole(cPPLMain.cSchema);
                                    PPLGridModel.Object speciesObj = null;
                                    //...........................................
                                    if (pole.Schema.Model.cObjects.TryGetValue(pole.GetSchemaKey(), out speciesObj))
                                    {
                                        //.......................................
                                        Dictionary<string, string> fieldValues = new Dictionary<string, string>();
                                        // Values are collected as text. Only those the pole schema
                                        // defines are applied in the loop below.
                                        fieldValues.Add("Species Code", theCode);
                                        fieldValues.Add("Modulus of Rupture", speciesRow["Modulus"].ToString().Trim());
                                        fieldValues.Add("Modulus of Elasticity", speciesRow["Elasticity"].ToString().Trim());
                                        double density = Convert.ToDouble(speciesRow["Density"]);
                                        // Divides by 1728, which is 12 cubed.
                                        density = density / 1728;
                                        fieldValues.Add("Density", density.ToString().Trim());
                                        fieldValues.Add("Table No", speciesRow["Table_No"].ToString().Trim());
                                        fieldValues.Add("LengthInInches", pLen.ToString());
                                        fieldValues.Add("Class", theClass);
                                        fieldValues.Add("Circum6ft", row["Pole6FtCirc"].ToString().Trim());
                                        double tipCircum = Convert.ToDouble(tipCircumRow["Circ_At_Top"]);
                                        // Circumference divided by 2π gives the radius. For
                                        // example, 24 in gives 3.82 in.
                                        tipCircum = tipCircum / (2 * Math.PI);
                                        fieldValues.Add("RadiusAtTipInInches", tipCircum.ToString().Trim());

                                        //.......................................
                                        foreach (KeyValuePair<string, string> kvp in fieldValues)
                                        {
                                            // Only fields the pole schema defines are set. String
                                            // fields get the text, and numeric fields are parsed
                                            // as doubles; the length is one (a height tracker).
                                            PPLGridModel.Attribute attr = speciesObj.GetAttrByName(kvp.Key);
                                            //...................................
                                            if (attr != null)
                                            {
                                                switch (attr.cAttrType)
                                                {
                                                    case PPLGridModel.Attribute.ATTR_TYPE.STRING:
                                                        pole.SetValue(kvp.Key, kvp.Value);
                                                        break;
                                                    case PPLGridModel.Attribute.ATTR_TYPE.INTEGER:
                                                    case PPLGridModel.Attribute.ATTR_TYPE.FLOAT:
                                                    case PPLGridModel.Attribute.ATTR_TYPE.TRACKERZ:
                                                        pole.SetValue(kvp.Key, Convert.ToDouble(kvp.Value));
                                                        break;
                                                }
                                            }
                                        }
                                        //.......................................
                                    }
                                    //...........................................
                                    pole.SetValue("Species", pSpeciesUpper);
                                    // The measured groundline circumference becomes a radius: 37.7
                                    // in gives 6.0. Bury depth is 10% of length plus 24 in, so 480
                                    // in gives 72.
                                    pole.SetValue("GLCircumMethod", "Measured");
                                    pole.SetValue("MeasuredRadiusGL", pGlCircum / (2 * Math.PI));
                                    double buryDepth = pLen * 0.10 + 24.0;
                                    pole.SetValue("BuryDepthInInches", buryDepth);
                                    return pole;
                                }
                                //.............................................
                            }
                        }
                    }
                }
            }
            //.................................................................
            return null;
        }
        //#####################################################################
        private PPLWoodPole FindPoleInCatalog(PoleDefinition pPole, out string noPoleReason, bool pPerformUnitsConversionForAS7000, bool pCreateIfNotFound)
        {
            // Each flag is set once any candidate passes that stage, and together they explain a
            // failed search.
            bool codeFound = false;
            bool classFound = false;
            bool lengthFound = false;
            bool speciesFound = false;
            //...................................................................
            double pLen = pPole.cPoleLength * 12.0;
            //...................................................................
            string pClass = pPole.cPoleClass.Trim();
            //...................................................................
            double pGlCircum = pPole.cGroundlineCircumference;
            // For AS7000 with conversion on, the length goes from metres to inches (12 m × 39.3701
            // gives 472.4 in) and the circumference from millimetres to inches. Otherwise the
            // length is feet × 12.
            if (pPole.cCode == PoleDefinition.CODE.AS7000)
            {
                if (pPerformUnitsConversionForAS7000)
                {
                    pLen = (pPole.cPoleLength) * 39.3701;
                    pGlCircum = (pPole.cGroundlineCircumference) * .0393701;
                }
            }
            // A value of 19 or less is taken as a calliper diameter and multiplied by π. For
            // example, 15 becomes 47.1. NaN passes untouched because the comparison is false.
            if (pGlCircum <= 19)
            {
                cErrors.Add("Circum too small, assuming callipers");
                pGlCircum *= Math.PI;
            }
            string pSpeciesUpper = pPole.cSpecies.Trim().ToUpper();
            //...................................................................
            if (cCandidatePoles == null)
            {
                // Built once from the master catalogs. The null-coalescing fallback below lets an
                // empty catalog set simply find nothing.
                cCandidatePoles = GetMasterCatalogPoles();
            }
            //...................................................................
            foreach (PPLWoodPole pole in cCandidatePoles ?? new List<PPLWoodPole>())
            {
                // GO95, NESC/NESC_ALTERNATE and AS7000 filter on code substrings; both NESC
                // variants accept any code containing "NESC". OTHER and CSA accept every
                // candidate.
                string theCode = pole.GetValueString("Species Code").ToUpper();
                //...............................................................
                if (pPole.cCode == PoleDefinition.CODE.GO95)
                {
                    if (!theCode.Contains("95"))
                    {
                        continue;
                    }
                }
                else if (pPole.cCode == PoleDefinition.CODE.NESC)
                {
                    if (!theCode.Contains("NESC"))
                    {
                        continue;
                    }
                }
                else if (pPole.cCode == PoleDefinition.CODE.NESC_ALTERNATE)
                {
                    if (!theCode.Contains("NESC"))
                    {
                        continue;
                    }
                }
                else if (pPole.cCode == PoleDefinition.CODE.AS7000)
                {
                    if (!theCode.Contains("7000"))
                    {
                        continue;
                    }
                }
                //...............................................................
                codeFound = true;
                //...............................................................
                string theClass = pole.GetValueString("Class").Trim().ToUpper();
                //...............................................................
                if (pClass != "*")          // Wild card is accepted
                {
                    // A class of "*" accepts any class.
                    if (theClass != pClass)
                    {
                        continue;
                    }
                }
                //...............................................................
                classFound = true;
                //...............................................................
                double theLen = pole.GetValueDouble("PoleMfgLength");
                // Compares the manufacturing length in inches with up to 24 in of difference.
                if (Math.Abs(theLen - pLen) > 24.0)         // 2 foot tolerance
                {
                    continue;
                }
                //...............................................................
                lengthFound = true;
                //...............................................................
                string[] speciesOrCodes = pole.GetValueString("Species").Split(',');
                //...............................................................
                foreach (string val in speciesOrCodes)
                {
                    //...............................................................
                    string theName = val.Trim().ToUpper();
                    //...............................................................
                    int d1 = LevenshteinDistance(theName, pSpeciesUpper);
                    // A comma-separated species list is checked entry by entry with the same fuzzy
                    // rule as CreatePole. The first catalog pole in list order that passes every
                    // stage is returned.
                    int d2 = 99999;
                    if (theName.Contains(" RED "))
                    {
                        d2 = LevenshteinDistance(theName.Replace(" RED ", " "), pSpeciesUpper);
                    }
                    int d3 = Math.Min(d1, d2);
                    if (d3 < 3)
                    {
                        speciesFound = true;
                        //...........................................................
                        if (!double.IsNaN(pGlCircum))
                        {
                            // The measured groundline radius is written onto the matched candidate
                            // before it is returned.
                            pole.SetValue("GLCircumMethod", "Measured");
                            pole.SetValue("MeasuredRadiusGL", pGlCircum / (2 * Math.PI));
                        }
                        //...........................................................
                        noPoleReason = string.Empty;
                        return pole;
                        //...........................................................
                    }
                    //...............................................................
                }
                //...............................................................
            }
            //...................................................................
            if (pCreateIfNotFound)
            {
                // Table-based creation is tried only when asked. An exception during creation is
                // treated the same as no match.
                try
                {
                    PPLWoodPole createdPole = CreatePole(pPole);
                    if (createdPole != null)
                    {
                        noPoleReason = "Created but not matched";
                        return createdPole;
                    }
                }
                catch 
                { 
                }
            }
            //...................................................................
            noPoleReason = string.Empty;
            //...................................................................
            if (!codeFound)
            {
                // Lists every stage no candidate reached. For example, a code and class match with
                // no length match gives "Length no match. Species no match."
                noPoleReason += "Code no match. ";
            }
            if (!classFound)
            {
                noPoleReason += "Class no match. ";
            }
            if (!lengthFound)
            {
                noPoleReason += "Length no match. ";
            }
            if (!speciesFound)
            {
                noPoleReason += "Species no match. ";
            }
            //...................................................................
            return null;
        }
        //#####################################################################
        public int LevenshteinDistance(string s, string t)
        {
            // Computes the Levenshtein distance between two strings, i.e. the number of insertions, deletions, and substitutions required to transform source into target. 
            // param s is the source string
            // param t is the target string

            // degenerate cases
            if (s == "") return t.Length;
            // A null string is not handled by these checks.
            if (t == "") return s.Length;

            // create a matrix of hypothesis versus correct
            int[,] d = new int[s.Length + 1, t.Length + 1];

            // initialize cell 0 to 0
            d[0, 0] = 0;
            // Row 0 and column 0 hold the cost of building a prefix from nothing, so their values
            // equal their index.
            int i = 1;
            int j = 1;

            // initialize remainder of column 0 to 1 to n
            while (i <= s.Length) d[i, 0] = i++;

            // initialize remainder of row 0 to 1 to m
            while (j <= t.Length) d[0, j] = j++;

            // fill in the matrix
            int cost;  // no substitution required, 0, else 1

            for (i = 1; i <= s.Length; i++)
            {
                for (j = 1; j <= t.Length; j++)
                {
                    // Example: "CAT" against "CUT" costs 0, 1, 0 along the diagonal, so the result
                    // is 1.
                    if (t[j - 1] == s[i - 1])
                        cost = 0;
                    else
                        cost = 1;

                    // Each cell takes the cheapest of deletion, insertion, or substitution/keep
                    // from its neighbours. The bottom-right cell ends up holding the full
                    // distance.
                    d[i, j] = Math.Min(Math.Min(d[i - 1, j] + 1, d[i, j - 1] + 1), d[i - 1, j - 1] + cost);
                }
            }

            // return the Levenshtein distance
            return d[s.Length, t.Length];
        }
        //#####################################################################
        private List<PPLWoodPole> GetMasterCatalogPoles()
        {
            // Returns null when there is no instance or no catalog.
            if (cPPLMain == null)
            {
                return null;
            }
            //...................................................................
            if (cPPLMain.cCatalogManager.cCatalogs.Count == 0)
            {
                return null;
            }
            //...................................................................
            List<PPLWoodPole> poles = new List<PPLWoodPole>();
            //...................................................................
            foreach (PPLCatalogManager.CatalogDefinition cDef in cPPLMain.cCatalogManager.cCatalogs)
            {
                // Only MASTER catalogs contribute candidates.
                if (cDef.cCatalog.cCatalogType == PPLCatalogForm.CATALOG_TYPE.MASTER)
                {
                    //...................................................................
                    GetCatalogPoles(cDef.cCatalog.pplTreeBase1.Nodes, ref poles);
                }
            }
            //...................................................................
            foreach (PPLWoodPole pole in poles)
            {
                // The copies lose their children, so a pole built from a candidate starts without
                // elements from the catalog entry.
                pole.Children.Clear();
            }
            //...................................................................
            return poles;
        }
        //#####################################################################
        private void GetCatalogPoles(TreeNodeCollection catalogNodeCollection, ref List<PPLWoodPole> poles)
        {
            //...................................................................
            foreach (TreeNode catalogNode in catalogNodeCollection)
            {
                //...................................................................
                if (catalogNode.Tag is PPLWoodPole)
                {
                    // Walks the tree depth-first and copies every wood pole tag it finds. It also
                    // descends under pole nodes.
                    poles.Add((catalogNode.Tag as PPLElement).CopyElement() as PPLWoodPole);
                }
                //...................................................................
                GetCatalogPoles(catalogNode.Nodes, ref poles);
                //...................................................................
            }
            //...................................................................
        }
        //#####################################################################
    }
}
