/*
 * Wraps a LanlaNex.PPLEnvironment object and exposes its string-keyed settings as typed C#
 * properties. Each getter reads the element through GetValueString, GetValueDouble or
 * GetValueBoolean with a fixed key, and each setter writes back through SetValue with the same
 * key. Nothing is cached, so the element stays the single source of truth. Choice-type settings
 * are stored in the element as display strings and translated to and from nested enums by a
 * private pair of switch-based converters per enum, and these throw System.Exception on any string
 * or enum value outside their lists. The Category and Description attributes label and group the
 * properties as metadata only; no shown code reads them.
 */
using System;

namespace PPL_Plugin_Helper
 {
  /// <summary>
  /// Holds no state besides the element reference, so several helpers built over the same element
  /// see each other's writes at once. Changes made to the element directly are visible too, because
  /// every property goes back to the element on each access.
  /// </summary>
  public class PPLEnvironmentHelper
   {
    /// <summary>
    /// The wrapped element that every property reads and writes. It is set once by the constructor
    /// and never reassigned; the field is not readonly, but no member of the class assigns it
    /// again.
    /// </summary>
    LanlaNex.PPLEnvironment cElement;
    /// <summary>
    /// Stores the element without checking it. A null argument is accepted here and only surfaces
    /// as a NullReferenceException on the first property access, since every accessor calls an
    /// instance method on cElement.
    /// </summary>
    public PPLEnvironmentHelper(LanlaNex.PPLEnvironment pElement)
     {
      cElement = pElement;
     }
    /// <summary>
    /// Gives callers the same element instance that was passed in, so they can reach keys this
    /// helper does not wrap. Values written that way show up on the next read of a wrapped
    /// property, because nothing is cached.
    /// </summary>
    public LanlaNex.PPLEnvironment Element
     {
      get
       {
        return cElement;
       }
     }
    /// <summary>
    /// Plain string passthrough under the key "Name". No conversion or validation happens here, so
    /// whatever GetValueString returns, including an empty string, reaches the caller unchanged.
    /// </summary>
    [System.ComponentModel.Category("Standard"),System.ComponentModel.Description("Name")]
    public String Name
     {
      get
       {
        return cElement.GetValueString("Name");
       }
      set
       {
        cElement.SetValue("Name", value);
       }
     }
    /// <summary>
    /// Enum members hold the default int values in declaration order, from NESC = 0 to N_A = 5. The
    /// Description strings match the stored strings, but the converters below use their own
    /// hand-written literals. Editing a Description therefore does not change what is read or
    /// written; the switch literals must be edited too.
    /// </summary>
    public enum Method_val
     {
      [System.ComponentModel.Description("NESC")]
      NESC,
      [System.ComponentModel.Description("GO 95")]
      GO_95,
      [System.ComponentModel.Description("ASCE")]
      ASCE,
      [System.ComponentModel.Description("CSA")]
      CSA,
      [System.ComponentModel.Description("AS/NZS 7000")]
      AS_NZS_7000,
      [System.ComponentModel.Description("N/A")]
      N_A,
     }
    /// <summary>
    /// Reads and writes the "Method" key as text. Get: the stored text "GO 95" is looked up by
    /// String_to_Method_val and yields GO_95. Set: GO_95 goes through Method_val_to_String and is
    /// stored as "GO 95".
    /// </summary>
    [System.ComponentModel.Category("Standard"),System.ComponentModel.Description("Method")]
    public Method_val Method
     {
      get
       {
        return String_to_Method_val(cElement.GetValueString("Method"));
       }
      set
       {
        cElement.SetValue("Method", Method_val_to_String(value));
       }
     }
    /// <summary>
    /// Maps stored text to the enum with an exact, case-sensitive ordinal string switch. For
    /// example, "nesc" or "NESC " (with a trailing space) matches no case. A null or empty string
    /// also falls through to default.
    /// </summary>
    private Method_val String_to_Method_val(string pKey)
     {
      switch (pKey)
       {
        case "NESC":
          return Method_val.NESC;
        case "GO 95":
          return Method_val.GO_95;
        case "ASCE":
          return Method_val.ASCE;
        case "CSA":
          return Method_val.CSA;
        case "AS/NZS 7000":
          return Method_val.AS_NZS_7000;
        case "N/A":
          return Method_val.N_A;
        // Any unlisted string makes the Method getter throw a plain System.Exception instead of
        // returning a fallback value. Code that reads settings from an unfamiliar element may need
        // to catch it.
        default:
          throw new System.Exception("string does not match enum value");
       }
     }
    /// <summary>
    /// Inverse of String_to_Method_val; each of the six members round-trips to the same member. An
    /// out-of-range value such as (Method_val)99 still compiles, because C# enums accept any int.
    /// It reaches default and throws before SetValue is called, so the element keeps its old value.
    /// </summary>
    private String Method_val_to_String(Method_val pKey)
     {
      switch (pKey)
       {
        case Method_val.NESC:
          return "NESC";
        case Method_val.GO_95:
          return "GO 95";
        case Method_val.ASCE:
          return "ASCE";
        case Method_val.CSA:
          return "CSA";
        case Method_val.AS_NZS_7000:
          return "AS/NZS 7000";
        case Method_val.N_A:
          return "N/A";
        default:
          throw new System.Exception("enum value unexpected");
       }
     }
    /// <summary>
    /// Two stored strings contain the Greek letter Δ, so the literals below only match if the
    /// element returns exactly that character. The source must also be saved in an encoding that
    /// keeps it.
    /// </summary>
    public enum Deflection_val
     {
      [System.ComponentModel.Description("Linear")]
      Linear,
      [System.ComponentModel.Description("1 Iteration P-Δ")]
      Deflection_1_Iteration_P_Delta,
      [System.ComponentModel.Description("2nd Order P-Δ")]
      Deflection_2nd_Order_P_Delta,
     }
    /// <summary>
    /// Same translation scheme as Method, under the key "Deflection". A stored "1 Iteration P-Δ"
    /// reads back as Deflection_1_Iteration_P_Delta, and writing that member stores the identical
    /// string.
    /// </summary>
    [System.ComponentModel.Category("Solver"),System.ComponentModel.Description("Deflection")]
    public Deflection_val Deflection
     {
      get
       {
        return String_to_Deflection_val(cElement.GetValueString("Deflection"));
       }
      set
       {
        cElement.SetValue("Deflection", Deflection_val_to_String(value));
       }
     }
    /// <summary>
    /// Three accepted strings, matched exactly. A spelling that differs only in the delta symbol,
    /// for example "P-Delta" written out, falls to default and throws.
    /// </summary>
    private Deflection_val String_to_Deflection_val(string pKey)
     {
      switch (pKey)
       {
        case "Linear":
          return Deflection_val.Linear;
        case "1 Iteration P-Δ":
          return Deflection_val.Deflection_1_Iteration_P_Delta;
        case "2nd Order P-Δ":
          return Deflection_val.Deflection_2nd_Order_P_Delta;
        default:
          throw new System.Exception("string does not match enum value");
       }
     }
    /// <summary>
    /// Each of the three members maps back to the literal its parser accepts, so a value read and
    /// then written unchanged leaves the stored string identical.
    /// </summary>
    private String Deflection_val_to_String(Deflection_val pKey)
     {
      switch (pKey)
       {
        case Deflection_val.Linear:
          return "Linear";
        case Deflection_val.Deflection_1_Iteration_P_Delta:
          return "1 Iteration P-Δ";
        case Deflection_val.Deflection_2nd_Order_P_Delta:
          return "2nd Order P-Δ";
        default:
          throw new System.Exception("enum value unexpected");
       }
     }
    /// <summary>
    /// The text "Fixed" also appears in ReportingAngleMode_val. Each property parses only its own
    /// list, so the same stored word yields a different enum type depending on which key it was
    /// read from.
    /// </summary>
    public enum Fixity_val
     {
      [System.ComponentModel.Description("Fixed")]
      Fixed,
      [System.ComponentModel.Description("Pinned")]
      Pinned,
     }
    /// <summary>
    /// Read and write of the "Fixity" key through the two-value converter pair below. A stored
    /// value other than "Fixed" or "Pinned" makes the getter throw.
    /// </summary>
    [System.ComponentModel.Category("Solver"),System.ComponentModel.Description("Fixity")]
    public Fixity_val Fixity
     {
      get
       {
        return String_to_Fixity_val(cElement.GetValueString("Fixity"));
       }
      set
       {
        cElement.SetValue("Fixity", Fixity_val_to_String(value));
       }
     }
    private Fixity_val String_to_Fixity_val(string pKey)
     {
      switch (pKey)
       {
        case "Fixed":
          return Fixity_val.Fixed;
        case "Pinned":
          return Fixity_val.Pinned;
        default:
          throw new System.Exception("string does not match enum value");
       }
     }
    private String Fixity_val_to_String(Fixity_val pKey)
     {
      switch (pKey)
       {
        case Fixity_val.Fixed:
          return "Fixed";
        case Fixity_val.Pinned:
          return "Pinned";
        default:
          throw new System.Exception("enum value unexpected");
       }
     }
    /// <summary>
    /// Two choices, Legacy = 0 and Advanced = 1. The conversions go by member name, not by numeric
    /// value, so reordering members would not change what is stored.
    /// </summary>
    public enum Solver_val
     {
      [System.ComponentModel.Description("Legacy")]
      Legacy,
      [System.ComponentModel.Description("Advanced")]
      Advanced,
     }
    /// <summary>
    /// Translates the "Solver" key with the same exact-match rules as the other enum properties.
    /// Setting an undefined numeric cast throws before the element is touched.
    /// </summary>
    [System.ComponentModel.Category("Solver"),System.ComponentModel.Description("Solver")]
    public Solver_val Solver
     {
      get
       {
        return String_to_Solver_val(cElement.GetValueString("Solver"));
       }
      set
       {
        cElement.SetValue("Solver", Solver_val_to_String(value));
       }
     }
    private Solver_val String_to_Solver_val(string pKey)
     {
      switch (pKey)
       {
        case "Legacy":
          return Solver_val.Legacy;
        case "Advanced":
          return Solver_val.Advanced;
        default:
          throw new System.Exception("string does not match enum value");
       }
     }
    private String Solver_val_to_String(Solver_val pKey)
     {
      switch (pKey)
       {
        case Solver_val.Legacy:
          return "Legacy";
        case Solver_val.Advanced:
          return "Advanced";
        default:
          throw new System.Exception("enum value unexpected");
       }
     }
    /// <summary>
    /// Two members whose stored forms contain spaces ("Cholesky Decomposition", "Conjugate
    /// Gradient"). The enum names replace the space with an underscore, but only the switch
    /// literals decide the stored text.
    /// </summary>
    public enum Algorithm_val
     {
      [System.ComponentModel.Description("Cholesky Decomposition")]
      Cholesky_Decomposition,
      [System.ComponentModel.Description("Conjugate Gradient")]
      Conjugate_Gradient,
     }
    /// <summary>
    /// Same get/set translation pattern under the key "Algorithm". The two converter methods below
    /// must stay in step with each other and with this enum whenever a choice is added.
    /// </summary>
    [System.ComponentModel.Category("Solver"),System.ComponentModel.Description("Algorithm")]
    public Algorithm_val Algorithm
     {
      get
       {
        return String_to_Algorithm_val(cElement.GetValueString("Algorithm"));
       }
      set
       {
        cElement.SetValue("Algorithm", Algorithm_val_to_String(value));
       }
     }
    private Algorithm_val String_to_Algorithm_val(string pKey)
     {
      switch (pKey)
       {
        case "Cholesky Decomposition":
          return Algorithm_val.Cholesky_Decomposition;
        case "Conjugate Gradient":
          return Algorithm_val.Conjugate_Gradient;
        default:
          throw new System.Exception("string does not match enum value");
       }
     }
    private String Algorithm_val_to_String(Algorithm_val pKey)
     {
      switch (pKey)
       {
        case Algorithm_val.Cholesky_Decomposition:
          return "Cholesky Decomposition";
        case Algorithm_val.Conjugate_Gradient:
          return "Conjugate Gradient";
        default:
          throw new System.Exception("enum value unexpected");
       }
     }
    /// <summary>
    /// The largest choice list here, with eleven members. Adding a member means adding a case to
    /// both converters below; otherwise reading that value throws, or writing it throws from the
    /// default branch.
    /// </summary>
    public enum District_val
     {
      [System.ComponentModel.Description("Light")]
      Light,
      [System.ComponentModel.Description("Medium")]
      Medium,
      [System.ComponentModel.Description("Medium A")]
      Medium_A,
      [System.ComponentModel.Description("Medium B")]
      Medium_B,
      [System.ComponentModel.Description("Heavy")]
      Heavy,
      [System.ComponentModel.Description("Severe")]
      Severe,
      [System.ComponentModel.Description("Manual")]
      Manual,
      [System.ComponentModel.Description("Warm Island")]
      Warm_Island,
      [System.ComponentModel.Description("Special")]
      Special,
      [System.ComponentModel.Description("Unset")]
      Unset,
      [System.ComponentModel.Description("N/A")]
      N_A,
     }
    /// <summary>
    /// Reads and writes the "District" key. For example, a stored "Warm Island" is parsed to
    /// Warm_Island, and Medium_B is written back as "Medium B".
    /// </summary>
    [System.ComponentModel.Category("Ice"),System.ComponentModel.Description("District")]
    public District_val District
     {
      get
       {
        return String_to_District_val(cElement.GetValueString("District"));
       }
      set
       {
        cElement.SetValue("District", District_val_to_String(value));
       }
     }
    /// <summary>
    /// Exact-match lookup over all eleven stored strings. Unset and N_A are ordinary members,
    /// returned like any other choice rather than being treated as missing values.
    /// </summary>
    private District_val String_to_District_val(string pKey)
     {
      switch (pKey)
       {
        case "Light":
          return District_val.Light;
        case "Medium":
          return District_val.Medium;
        case "Medium A":
          return District_val.Medium_A;
        case "Medium B":
          return District_val.Medium_B;
        case "Heavy":
          return District_val.Heavy;
        case "Severe":
          return District_val.Severe;
        case "Manual":
          return District_val.Manual;
        case "Warm Island":
          return District_val.Warm_Island;
        case "Special":
          return District_val.Special;
        case "Unset":
          return District_val.Unset;
        case "N/A":
          return District_val.N_A;
        default:
          throw new System.Exception("string does not match enum value");
       }
     }
    /// <summary>
    /// Inverse mapping for all eleven members; each one round-trips through String_to_District_val
    /// to itself.
    /// </summary>
    private String District_val_to_String(District_val pKey)
     {
      switch (pKey)
       {
        case District_val.Light:
          return "Light";
        case District_val.Medium:
          return "Medium";
        case District_val.Medium_A:
          return "Medium A";
        case District_val.Medium_B:
          return "Medium B";
        case District_val.Heavy:
          return "Heavy";
        case District_val.Severe:
          return "Severe";
        case District_val.Manual:
          return "Manual";
        case District_val.Warm_Island:
          return "Warm Island";
        case District_val.Special:
          return "Special";
        case District_val.Unset:
          return "Unset";
        case District_val.N_A:
          return "N/A";
        default:
          throw new System.Exception("enum value unexpected");
       }
     }
    /// <summary>
    /// Double passthrough under the key "Radial Ice". The wrapper does no range or unit handling,
    /// so negative, zero or NaN values are passed to SetValue unchanged.
    /// </summary>
    [System.ComponentModel.Category("Ice"),System.ComponentModel.Description("Radial Ice")]
    public double Radial_Ice
     {
      get
       {
        return cElement.GetValueDouble("Radial Ice");
       }
      set
       {
        cElement.SetValue("Radial Ice", value);
       }
     }
    /// <summary>
    /// Double passthrough for "Ice Density", with the same behaviour as Radial_Ice. The value is
    /// never checked against the District setting; any such link would have to come from the
    /// element.
    /// </summary>
    [System.ComponentModel.Category("Ice"),System.ComponentModel.Description("Ice Density")]
    public double Ice_Density
     {
      get
       {
        return cElement.GetValueDouble("Ice Density");
       }
      set
       {
        cElement.SetValue("Ice Density", value);
       }
     }
    /// <summary>
    /// Plain double under "Wind Speed". This property and Horiz_Wind_Pres below are stored under
    /// separate keys, and the wrapper keeps no relation between them.
    /// </summary>
    [System.ComponentModel.Category("Wind"),System.ComponentModel.Description("Wind Speed")]
    public double Wind_Speed
     {
      get
       {
        return cElement.GetValueDouble("Wind Speed");
       }
      set
       {
        cElement.SetValue("Wind Speed", value);
       }
     }
    /// <summary>
    /// Double passthrough for the key "Horiz Wind Pres". The key keeps its shortened spelling, and
    /// any change to it must match the element's key exactly.
    /// </summary>
    [System.ComponentModel.Category("Wind"),System.ComponentModel.Description("Horiz Wind Pres")]
    public double Horiz_Wind_Pres
     {
      get
       {
        return cElement.GetValueDouble("Horiz Wind Pres");
       }
      set
       {
        cElement.SetValue("Horiz Wind Pres", value);
       }
     }
    /// <summary>
    /// Double under the key "Temperature". The three temperature properties are independent keys;
    /// nothing here checks that TempMin is at most Temperature or TempMax.
    /// </summary>
    [System.ComponentModel.Category("Temperature"),System.ComponentModel.Description("Temperature")]
    public double Temperature
     {
      get
       {
        return cElement.GetValueDouble("Temperature");
       }
      set
       {
        cElement.SetValue("Temperature", value);
       }
     }
    /// <summary>
    /// Double passthrough under "TempMin". Like TempMax below, the key has no space, unlike most
    /// keys in this class.
    /// </summary>
    [System.ComponentModel.Category("Temperature"),System.ComponentModel.Description("TempMin")]
    public double TempMin
     {
      get
       {
        return cElement.GetValueDouble("TempMin");
       }
      set
       {
        cElement.SetValue("TempMin", value);
       }
     }
    /// <summary>
    /// Double passthrough under "TempMax"; a value lower than TempMin is stored without complaint.
    /// </summary>
    [System.ComponentModel.Category("Temperature"),System.ComponentModel.Description("TempMax")]
    public double TempMax
     {
      get
       {
        return cElement.GetValueDouble("TempMax");
       }
      set
       {
        cElement.SetValue("TempMax", value);
       }
     }
    /// <summary>
    /// The stored forms are bare four-digit strings, while the enum names carry a WindType_ prefix
    /// so they are valid identifiers. Only the literals in the converters decide the stored text.
    /// </summary>
    public enum WindType_val
     {
      [System.ComponentModel.Description("1997")]
      WindType_1997,
      [System.ComponentModel.Description("2002")]
      WindType_2002,
      [System.ComponentModel.Description("2007")]
      WindType_2007,
      [System.ComponentModel.Description("2012")]
      WindType_2012,
      [System.ComponentModel.Description("N/A")]
      N_A,
     }
    /// <summary>
    /// Translates the "WindType" key. For example, reading "2007" gives WindType_2007, and writing
    /// N_A stores "N/A".
    /// </summary>
    [System.ComponentModel.Category("Wind"),System.ComponentModel.Description("WindType")]
    public WindType_val WindType
     {
      get
       {
        return String_to_WindType_val(cElement.GetValueString("WindType"));
       }
      set
       {
        cElement.SetValue("WindType", WindType_val_to_String(value));
       }
     }
    /// <summary>
    /// Matches the four year strings and "N/A" exactly. A number stored as, say, "2007.0" or with
    /// padding falls through to default and throws.
    /// </summary>
    private WindType_val String_to_WindType_val(string pKey)
     {
      switch (pKey)
       {
        case "1997":
          return WindType_val.WindType_1997;
        case "2002":
          return WindType_val.WindType_2002;
        case "2007":
          return WindType_val.WindType_2007;
        case "2012":
          return WindType_val.WindType_2012;
        case "N/A":
          return WindType_val.N_A;
        default:
          throw new System.Exception("string does not match enum value");
       }
     }
    private String WindType_val_to_String(WindType_val pKey)
     {
      switch (pKey)
       {
        case WindType_val.WindType_1997:
          return "1997";
        case WindType_val.WindType_2002:
          return "2002";
        case WindType_val.WindType_2007:
          return "2007";
        case WindType_val.WindType_2012:
          return "2012";
        case WindType_val.N_A:
          return "N/A";
        default:
          throw new System.Exception("enum value unexpected");
       }
     }
    /// <summary>
    /// Declaration order is A, F, B, C and then the digits, so the numeric values are not
    /// alphabetical: F is 1 and B is 2. Code that compares or sorts these by number gets that
    /// order, but storage goes by member through the switches.
    /// </summary>
    public enum Construction_Grade_val
     {
      [System.ComponentModel.Description("A")]
      A,
      [System.ComponentModel.Description("F")]
      F,
      [System.ComponentModel.Description("B")]
      B,
      [System.ComponentModel.Description("C")]
      C,
      [System.ComponentModel.Description("1")]
      Construction_Grade_1,
      [System.ComponentModel.Description("2")]
      Construction_Grade_2,
      [System.ComponentModel.Description("3")]
      Construction_Grade_3,
      [System.ComponentModel.Description("N/A")]
      N_A,
     }
    /// <summary>
    /// Reads and writes the "Construction Grade" key. The digit grades are stored as "1", "2", "3"
    /// and exposed as Construction_Grade_1 through Construction_Grade_3.
    /// </summary>
    [System.ComponentModel.Category("Standard"),System.ComponentModel.Description("Construction Grade")]
    public Construction_Grade_val Construction_Grade
     {
      get
       {
        return String_to_Construction_Grade_val(cElement.GetValueString("Construction Grade"));
       }
      set
       {
        cElement.SetValue("Construction Grade", Construction_Grade_val_to_String(value));
       }
     }
    /// <summary>
    /// Single-character strings are matched exactly and case-sensitively, so a stored lowercase "b"
    /// throws. The letters "B" and "C" are also valid for Terrian_Exposure, but that is a different
    /// key and enum.
    /// </summary>
    private Construction_Grade_val String_to_Construction_Grade_val(string pKey)
     {
      switch (pKey)
       {
        case "A":
          return Construction_Grade_val.A;
        case "F":
          return Construction_Grade_val.F;
        case "B":
          return Construction_Grade_val.B;
        case "C":
          return Construction_Grade_val.C;
        case "1":
          return Construction_Grade_val.Construction_Grade_1;
        case "2":
          return Construction_Grade_val.Construction_Grade_2;
        case "3":
          return Construction_Grade_val.Construction_Grade_3;
        case "N/A":
          return Construction_Grade_val.N_A;
        default:
          throw new System.Exception("string does not match enum value");
       }
     }
    private String Construction_Grade_val_to_String(Construction_Grade_val pKey)
     {
      switch (pKey)
       {
        case Construction_Grade_val.A:
          return "A";
        case Construction_Grade_val.F:
          return "F";
        case Construction_Grade_val.B:
          return "B";
        case Construction_Grade_val.C:
          return "C";
        case Construction_Grade_val.Construction_Grade_1:
          return "1";
        case Construction_Grade_val.Construction_Grade_2:
          return "2";
        case Construction_Grade_val.Construction_Grade_3:
          return "3";
        case Construction_Grade_val.N_A:
          return "N/A";
        default:
          throw new System.Exception("enum value unexpected");
       }
     }
    /// <summary>
    /// Three choices. None here is an ordinary enum member stored as the text "None", not an
    /// absence of value.
    /// </summary>
    public enum Crossing_Conditions_val
     {
      [System.ComponentModel.Description("Unknown")]
      Unknown,
      [System.ComponentModel.Description("None")]
      None,
      [System.ComponentModel.Description("At Crossing")]
      At_Crossing,
     }
    /// <summary>
    /// Same translation pattern for "Crossing Conditions". The key contains a space and must match
    /// the element's key exactly.
    /// </summary>
    [System.ComponentModel.Category("Standard"),System.ComponentModel.Description("Crossing Conditions")]
    public Crossing_Conditions_val Crossing_Conditions
     {
      get
       {
        return String_to_Crossing_Conditions_val(cElement.GetValueString("Crossing Conditions"));
       }
      set
       {
        cElement.SetValue("Crossing Conditions", Crossing_Conditions_val_to_String(value));
       }
     }
    private Crossing_Conditions_val String_to_Crossing_Conditions_val(string pKey)
     {
      switch (pKey)
       {
        case "Unknown":
          return Crossing_Conditions_val.Unknown;
        case "None":
          return Crossing_Conditions_val.None;
        case "At Crossing":
          return Crossing_Conditions_val.At_Crossing;
        default:
          throw new System.Exception("string does not match enum value");
       }
     }
    private String Crossing_Conditions_val_to_String(Crossing_Conditions_val pKey)
     {
      switch (pKey)
       {
        case Crossing_Conditions_val.Unknown:
          return "Unknown";
        case Crossing_Conditions_val.None:
          return "None";
        case Crossing_Conditions_val.At_Crossing:
          return "At Crossing";
        default:
          throw new System.Exception("enum value unexpected");
       }
     }
    /// <summary>
    /// Two members; the converters below store them as "At Installation" and "At Replacement".
    /// </summary>
    public enum Installation_or_Replacement_val
     {
      [System.ComponentModel.Description("At Installation")]
      At_Installation,
      [System.ComponentModel.Description("At Replacement")]
      At_Replacement,
     }
    /// <summary>
    /// Get/set for "Installation or Replacement". A stored value outside the two listed strings
    /// makes the getter throw.
    /// </summary>
    [System.ComponentModel.Category("Standard"),System.ComponentModel.Description("Installation or Replacement")]
    public Installation_or_Replacement_val Installation_or_Replacement
     {
      get
       {
        return String_to_Installation_or_Replacement_val(cElement.GetValueString("Installation or Replacement"));
       }
      set
       {
        cElement.SetValue("Installation or Replacement", Installation_or_Replacement_val_to_String(value));
       }
     }
    private Installation_or_Replacement_val String_to_Installation_or_Replacement_val(string pKey)
     {
      switch (pKey)
       {
        case "At Installation":
          return Installation_or_Replacement_val.At_Installation;
        case "At Replacement":
          return Installation_or_Replacement_val.At_Replacement;
        default:
          throw new System.Exception("string does not match enum value");
       }
     }
    private String Installation_or_Replacement_val_to_String(Installation_or_Replacement_val pKey)
     {
      switch (pKey)
       {
        case Installation_or_Replacement_val.At_Installation:
          return "At Installation";
        case Installation_or_Replacement_val.At_Replacement:
          return "At Replacement";
        default:
          throw new System.Exception("enum value unexpected");
       }
     }
    /// <summary>
    /// Boolean passthrough through GetValueBoolean under "Override Wind". How the element turns its
    /// stored data into a bool is not decided here.
    /// </summary>
    [System.ComponentModel.Category("Wind"),System.ComponentModel.Description("Override Wind")]
    public bool Override_Wind
     {
      get
       {
        return cElement.GetValueBoolean("Override Wind");
       }
      set
       {
        cElement.SetValue("Override Wind", value);
       }
     }
    /// <summary>
    /// Double under the key "NomWindAngle", passed through without unit conversion or wrapping. A
    /// value such as 400 is written as is.
    /// </summary>
    [System.ComponentModel.Category("Wind"),System.ComponentModel.Description("NomWindAngle")]
    public double NomWindAngle
     {
      get
       {
        return cElement.GetValueDouble("NomWindAngle");
       }
      set
       {
        cElement.SetValue("NomWindAngle", value);
       }
     }
    /// <summary>
    /// Member names follow the stored key's spelling "Terrian". Renaming the enum or property is
    /// safe for storage, but the key string in the accessor must stay exactly as the element
    /// expects.
    /// </summary>
    public enum Terrian_Exposure_val
     {
      [System.ComponentModel.Description("B")]
      B,
      [System.ComponentModel.Description("C")]
      C,
      [System.ComponentModel.Description("D")]
      D,
      [System.ComponentModel.Description("N/A")]
      N_A,
     }
    /// <summary>
    /// Translates the "Terrian Exposure" key. "B", "C" and "D" map to same-named members, and "N/A"
    /// maps to N_A.
    /// </summary>
    [System.ComponentModel.Category("Standard"),System.ComponentModel.Description("Terrian Exposure")]
    public Terrian_Exposure_val Terrian_Exposure
     {
      get
       {
        return String_to_Terrian_Exposure_val(cElement.GetValueString("Terrian Exposure"));
       }
      set
       {
        cElement.SetValue("Terrian Exposure", Terrian_Exposure_val_to_String(value));
       }
     }
    /// <summary>
    /// Four exact matches. An unlisted letter such as "A" throws, even though
    /// Construction_Grade_val accepts "A" for its own key.
    /// </summary>
    private Terrian_Exposure_val String_to_Terrian_Exposure_val(string pKey)
     {
      switch (pKey)
       {
        case "B":
          return Terrian_Exposure_val.B;
        case "C":
          return Terrian_Exposure_val.C;
        case "D":
          return Terrian_Exposure_val.D;
        case "N/A":
          return Terrian_Exposure_val.N_A;
        default:
          throw new System.Exception("string does not match enum value");
       }
     }
    private String Terrian_Exposure_val_to_String(Terrian_Exposure_val pKey)
     {
      switch (pKey)
       {
        case Terrian_Exposure_val.B:
          return "B";
        case Terrian_Exposure_val.C:
          return "C";
        case Terrian_Exposure_val.D:
          return "D";
        case Terrian_Exposure_val.N_A:
          return "N/A";
        default:
          throw new System.Exception("enum value unexpected");
       }
     }
    /// <summary>
    /// Double passthrough for "Force Coef", with no bounds applied by the wrapper.
    /// </summary>
    [System.ComponentModel.Category("Standard"),System.ComponentModel.Description("Force Coef")]
    public double Force_Coef
     {
      get
       {
        return cElement.GetValueDouble("Force Coef");
       }
      set
       {
        cElement.SetValue("Force Coef", value);
       }
     }
    /// <summary>
    /// Boolean passthrough under "Apply FSR", grouped under the "ANSI" category attribute.
    /// </summary>
    [System.ComponentModel.Category("ANSI"),System.ComponentModel.Description("Apply FSR")]
    public bool Apply_FSR
     {
      get
       {
        return cElement.GetValueBoolean("Apply FSR");
       }
      set
       {
        cElement.SetValue("Apply FSR", value);
       }
     }
    /// <summary>
    /// Start of the six doubles grouped under the "AS/NZS 7000" category. Each is a plain
    /// passthrough of its own key, and the wrapper does not tie them to the Method setting.
    /// </summary>
    [System.ComponentModel.Category("AS/NZS 7000"),System.ComponentModel.Description("Strength Reduction Factor")]
    public double Strength_Reduction_Factor
     {
      get
       {
        return cElement.GetValueDouble("Strength Reduction Factor");
       }
      set
       {
        cElement.SetValue("Strength Reduction Factor", value);
       }
     }
    /// <summary>
    /// Double passthrough under "Load Duration Factor", with the same pattern as the other factors
    /// in this category.
    /// </summary>
    [System.ComponentModel.Category("AS/NZS 7000"),System.ComponentModel.Description("Load Duration Factor")]
    public double Load_Duration_Factor
     {
      get
       {
        return cElement.GetValueDouble("Load Duration Factor");
       }
      set
       {
        cElement.SetValue("Load Duration Factor", value);
       }
     }
    [System.ComponentModel.Category("AS/NZS 7000"),System.ComponentModel.Description("Immaturity Factor")]
    public double Immaturity_Factor
     {
      get
       {
        return cElement.GetValueDouble("Immaturity Factor");
       }
      set
       {
        cElement.SetValue("Immaturity Factor", value);
       }
     }
    /// <summary>
    /// Double passthrough for "Shaving Factor". Like the other factor keys here, it is read and
    /// written independently.
    /// </summary>
    [System.ComponentModel.Category("AS/NZS 7000"),System.ComponentModel.Description("Shaving Factor")]
    public double Shaving_Factor
     {
      get
       {
        return cElement.GetValueDouble("Shaving Factor");
       }
      set
       {
        cElement.SetValue("Shaving Factor", value);
       }
     }
    [System.ComponentModel.Category("AS/NZS 7000"),System.ComponentModel.Description("Processing Factor")]
    public double Processing_Factor
     {
      get
       {
        return cElement.GetValueDouble("Processing Factor");
       }
      set
       {
        cElement.SetValue("Processing Factor", value);
       }
     }
    /// <summary>
    /// Last plain factor in the group, passed through under "Degradation Factor".
    /// </summary>
    [System.ComponentModel.Category("AS/NZS 7000"),System.ComponentModel.Description("Degradation Factor")]
    public double Degradation_Factor
     {
      get
       {
        return cElement.GetValueDouble("Degradation Factor");
       }
      set
       {
        cElement.SetValue("Degradation Factor", value);
       }
     }
    /// <summary>
    /// Two choices stored as the plain words "Tip" and "Actual", with no separator or prefix.
    /// </summary>
    public enum Shear_Area_val
     {
      [System.ComponentModel.Description("Tip")]
      Tip,
      [System.ComponentModel.Description("Actual")]
      Actual,
     }
    /// <summary>
    /// Reads and writes the "Shear Area" key through the converter pair below, also under the
    /// "AS/NZS 7000" category.
    /// </summary>
    [System.ComponentModel.Category("AS/NZS 7000"),System.ComponentModel.Description("Shear Area")]
    public Shear_Area_val Shear_Area
     {
      get
       {
        return String_to_Shear_Area_val(cElement.GetValueString("Shear Area"));
       }
      set
       {
        cElement.SetValue("Shear Area", Shear_Area_val_to_String(value));
       }
     }
    private Shear_Area_val String_to_Shear_Area_val(string pKey)
     {
      switch (pKey)
       {
        case "Tip":
          return Shear_Area_val.Tip;
        case "Actual":
          return Shear_Area_val.Actual;
        default:
          throw new System.Exception("string does not match enum value");
       }
     }
    private String Shear_Area_val_to_String(Shear_Area_val pKey)
     {
      switch (pKey)
       {
        case Shear_Area_val.Tip:
          return "Tip";
        case Shear_Area_val.Actual:
          return "Actual";
        default:
          throw new System.Exception("enum value unexpected");
       }
     }
    /// <summary>
    /// Three-way switch stored as "Auto", "Yes" or "No". ApplyCableAllowance_val below has
    /// identical members, but it is a separate type, so values cannot be assigned across without a
    /// cast.
    /// </summary>
    public enum ApplyCrossarmAllowance_val
     {
      [System.ComponentModel.Description("Auto")]
      Auto,
      [System.ComponentModel.Description("Yes")]
      Yes,
      [System.ComponentModel.Description("No")]
      No,
     }
    /// <summary>
    /// Reads and writes "ApplyCrossarmAllowance" as one of three strings. The numeric amount is
    /// held separately in CrossarmAllowance, and no shown code links the two.
    /// </summary>
    [System.ComponentModel.Category("Allowances"),System.ComponentModel.Description("ApplyCrossarmAllowance")]
    public ApplyCrossarmAllowance_val ApplyCrossarmAllowance
     {
      get
       {
        return String_to_ApplyCrossarmAllowance_val(cElement.GetValueString("ApplyCrossarmAllowance"));
       }
      set
       {
        cElement.SetValue("ApplyCrossarmAllowance", ApplyCrossarmAllowance_val_to_String(value));
       }
     }
    /// <summary>
    /// Exact-match parse of the three strings. Boolean-style text such as "True" or "yes" in lower
    /// case is not accepted and throws.
    /// </summary>
    private ApplyCrossarmAllowance_val String_to_ApplyCrossarmAllowance_val(string pKey)
     {
      switch (pKey)
       {
        case "Auto":
          return ApplyCrossarmAllowance_val.Auto;
        case "Yes":
          return ApplyCrossarmAllowance_val.Yes;
        case "No":
          return ApplyCrossarmAllowance_val.No;
        default:
          throw new System.Exception("string does not match enum value");
       }
     }
    private String ApplyCrossarmAllowance_val_to_String(ApplyCrossarmAllowance_val pKey)
     {
      switch (pKey)
       {
        case ApplyCrossarmAllowance_val.Auto:
          return "Auto";
        case ApplyCrossarmAllowance_val.Yes:
          return "Yes";
        case ApplyCrossarmAllowance_val.No:
          return "No";
        default:
          throw new System.Exception("enum value unexpected");
       }
     }
    /// <summary>
    /// Double passthrough under "CrossarmAllowance". It is written even when ApplyCrossarmAllowance
    /// is No, because the wrapper does not consult the mode.
    /// </summary>
    [System.ComponentModel.Category("Allowances"),System.ComponentModel.Description("CrossarmAllowance")]
    public double CrossarmAllowance
     {
      get
       {
        return cElement.GetValueDouble("CrossarmAllowance");
       }
      set
       {
        cElement.SetValue("CrossarmAllowance", value);
       }
     }
    /// <summary>
    /// Same three members and stored strings as ApplyCrossarmAllowance_val, but with a distinct
    /// type and its own converters, so the two lists can diverge without affecting each other.
    /// </summary>
    public enum ApplyCableAllowance_val
     {
      [System.ComponentModel.Description("Auto")]
      Auto,
      [System.ComponentModel.Description("Yes")]
      Yes,
      [System.ComponentModel.Description("No")]
      No,
     }
    /// <summary>
    /// Translates the "ApplyCableAllowance" key with the same Auto/Yes/No rules as the crossarm
    /// variant.
    /// </summary>
    [System.ComponentModel.Category("Allowances"),System.ComponentModel.Description("ApplyCableAllowance")]
    public ApplyCableAllowance_val ApplyCableAllowance
     {
      get
       {
        return String_to_ApplyCableAllowance_val(cElement.GetValueString("ApplyCableAllowance"));
       }
      set
       {
        cElement.SetValue("ApplyCableAllowance", ApplyCableAllowance_val_to_String(value));
       }
     }
    private ApplyCableAllowance_val String_to_ApplyCableAllowance_val(string pKey)
     {
      switch (pKey)
       {
        case "Auto":
          return ApplyCableAllowance_val.Auto;
        case "Yes":
          return ApplyCableAllowance_val.Yes;
        case "No":
          return ApplyCableAllowance_val.No;
        default:
          throw new System.Exception("string does not match enum value");
       }
     }
    private String ApplyCableAllowance_val_to_String(ApplyCableAllowance_val pKey)
     {
      switch (pKey)
       {
        case ApplyCableAllowance_val.Auto:
          return "Auto";
        case ApplyCableAllowance_val.Yes:
          return "Yes";
        case ApplyCableAllowance_val.No:
          return "No";
        default:
          throw new System.Exception("enum value unexpected");
       }
     }
    /// <summary>
    /// Double passthrough under "CableAllowance", independent of the ApplyCableAllowance mode.
    /// </summary>
    [System.ComponentModel.Category("Allowances"),System.ComponentModel.Description("CableAllowance")]
    public double CableAllowance
     {
      get
       {
        return cElement.GetValueDouble("CableAllowance");
       }
      set
       {
        cElement.SetValue("CableAllowance", value);
       }
     }
    /// <summary>
    /// An identifier cannot start with a digit, so the enum and property carry an Attr_ prefix. The
    /// stored key is still "250 Rule" and the stored values all begin with "Rule ", apart from
    /// "N/A".
    /// </summary>
    public enum Attr_250_Rule_val
     {
      [System.ComponentModel.Description("Rule 250B")]
      Rule_250B,
      [System.ComponentModel.Description("Rule 250B Alternate")]
      Rule_250B_Alternate,
      [System.ComponentModel.Description("Rule 250C")]
      Rule_250C,
      [System.ComponentModel.Description("Rule 250D")]
      Rule_250D,
      [System.ComponentModel.Description("N/A")]
      N_A,
     }
    /// <summary>
    /// The property name and key differ: Attr_250_Rule reads and writes the element key "250 Rule".
    /// For example, a stored "Rule 250B Alternate" reads back as Rule_250B_Alternate.
    /// </summary>
    [System.ComponentModel.Category("NESC"),System.ComponentModel.Description("250 Rule")]
    public Attr_250_Rule_val Attr_250_Rule
     {
      get
       {
        return String_to_Attr_250_Rule_val(cElement.GetValueString("250 Rule"));
       }
      set
       {
        cElement.SetValue("250 Rule", Attr_250_Rule_val_to_String(value));
       }
     }
    /// <summary>
    /// "Rule 250B" and "Rule 250B Alternate" are separate cases. The switch compares whole strings,
    /// so the shorter one cannot match the longer by prefix.
    /// </summary>
    private Attr_250_Rule_val String_to_Attr_250_Rule_val(string pKey)
     {
      switch (pKey)
       {
        case "Rule 250B":
          return Attr_250_Rule_val.Rule_250B;
        case "Rule 250B Alternate":
          return Attr_250_Rule_val.Rule_250B_Alternate;
        case "Rule 250C":
          return Attr_250_Rule_val.Rule_250C;
        case "Rule 250D":
          return Attr_250_Rule_val.Rule_250D;
        case "N/A":
          return Attr_250_Rule_val.N_A;
        default:
          throw new System.Exception("string does not match enum value");
       }
     }
    private String Attr_250_Rule_val_to_String(Attr_250_Rule_val pKey)
     {
      switch (pKey)
       {
        case Attr_250_Rule_val.Rule_250B:
          return "Rule 250B";
        case Attr_250_Rule_val.Rule_250B_Alternate:
          return "Rule 250B Alternate";
        case Attr_250_Rule_val.Rule_250C:
          return "Rule 250C";
        case Attr_250_Rule_val.Rule_250D:
          return "Rule 250D";
        case Attr_250_Rule_val.N_A:
          return "N/A";
        default:
          throw new System.Exception("enum value unexpected");
       }
     }
    /// <summary>
    /// First of five doubles under the "Pole LFs" category, each a direct passthrough of its own
    /// key. The Guy and Anchor groups below repeat the same five names, with "Guy " or "Anchor "
    /// prefixed to the key.
    /// </summary>
    [System.ComponentModel.Category("Pole LFs"),System.ComponentModel.Description("Vertical LF")]
    public double Vertical_LF
     {
      get
       {
        return cElement.GetValueDouble("Vertical LF");
       }
      set
       {
        cElement.SetValue("Vertical LF", value);
       }
     }
    [System.ComponentModel.Category("Pole LFs"),System.ComponentModel.Description("TransWind LF")]
    public double TransWind_LF
     {
      get
       {
        return cElement.GetValueDouble("TransWind LF");
       }
      set
       {
        cElement.SetValue("TransWind LF", value);
       }
     }
    [System.ComponentModel.Category("Pole LFs"),System.ComponentModel.Description("TransTension LF")]
    public double TransTension_LF
     {
      get
       {
        return cElement.GetValueDouble("TransTension LF");
       }
      set
       {
        cElement.SetValue("TransTension LF", value);
       }
     }
    /// <summary>
    /// Double passthrough under "GeneralLongitude LF". The key has no space between its first two
    /// words, and it must be kept that way to match the element.
    /// </summary>
    [System.ComponentModel.Category("Pole LFs"),System.ComponentModel.Description("GeneralLongitude LF")]
    public double GeneralLongitude_LF
     {
      get
       {
        return cElement.GetValueDouble("GeneralLongitude LF");
       }
      set
       {
        cElement.SetValue("GeneralLongitude LF", value);
       }
     }
    [System.ComponentModel.Category("Pole LFs"),System.ComponentModel.Description("DeadendLongitude LF")]
    public double DeadendLongitude_LF
     {
      get
       {
        return cElement.GetValueDouble("DeadendLongitude LF");
       }
      set
       {
        cElement.SetValue("DeadendLongitude LF", value);
       }
     }
    /// <summary>
    /// Guy group: the same five load-factor names as the pole group, stored under keys prefixed
    /// "Guy ". Each is independent of the matching pole value.
    /// </summary>
    [System.ComponentModel.Category("Guy LFs"),System.ComponentModel.Description("Guy Vertical LF")]
    public double Guy_Vertical_LF
     {
      get
       {
        return cElement.GetValueDouble("Guy Vertical LF");
       }
      set
       {
        cElement.SetValue("Guy Vertical LF", value);
       }
     }
    [System.ComponentModel.Category("Guy LFs"),System.ComponentModel.Description("Guy TransWind LF")]
    public double Guy_TransWind_LF
     {
      get
       {
        return cElement.GetValueDouble("Guy TransWind LF");
       }
      set
       {
        cElement.SetValue("Guy TransWind LF", value);
       }
     }
    [System.ComponentModel.Category("Guy LFs"),System.ComponentModel.Description("Guy TransTension LF")]
    public double Guy_TransTension_LF
     {
      get
       {
        return cElement.GetValueDouble("Guy TransTension LF");
       }
      set
       {
        cElement.SetValue("Guy TransTension LF", value);
       }
     }
    [System.ComponentModel.Category("Guy LFs"),System.ComponentModel.Description("Guy GeneralLongitude LF")]
    public double Guy_GeneralLongitude_LF
     {
      get
       {
        return cElement.GetValueDouble("Guy GeneralLongitude LF");
       }
      set
       {
        cElement.SetValue("Guy GeneralLongitude LF", value);
       }
     }
    [System.ComponentModel.Category("Guy LFs"),System.ComponentModel.Description("Guy DeadendLongitude LF")]
    public double Guy_DeadendLongitude_LF
     {
      get
       {
        return cElement.GetValueDouble("Guy DeadendLongitude LF");
       }
      set
       {
        cElement.SetValue("Guy DeadendLongitude LF", value);
       }
     }
    /// <summary>
    /// Anchor group: the same five load-factor names again, with keys prefixed "Anchor ". All are
    /// plain double passthroughs.
    /// </summary>
    [System.ComponentModel.Category("Anchor LFs"),System.ComponentModel.Description("Anchor Vertical LF")]
    public double Anchor_Vertical_LF
     {
      get
       {
        return cElement.GetValueDouble("Anchor Vertical LF");
       }
      set
       {
        cElement.SetValue("Anchor Vertical LF", value);
       }
     }
    [System.ComponentModel.Category("Anchor LFs"),System.ComponentModel.Description("Anchor TransWind LF")]
    public double Anchor_TransWind_LF
     {
      get
       {
        return cElement.GetValueDouble("Anchor TransWind LF");
       }
      set
       {
        cElement.SetValue("Anchor TransWind LF", value);
       }
     }
    [System.ComponentModel.Category("Anchor LFs"),System.ComponentModel.Description("Anchor TransTension LF")]
    public double Anchor_TransTension_LF
     {
      get
       {
        return cElement.GetValueDouble("Anchor TransTension LF");
       }
      set
       {
        cElement.SetValue("Anchor TransTension LF", value);
       }
     }
    [System.ComponentModel.Category("Anchor LFs"),System.ComponentModel.Description("Anchor GeneralLongitude LF")]
    public double Anchor_GeneralLongitude_LF
     {
      get
       {
        return cElement.GetValueDouble("Anchor GeneralLongitude LF");
       }
      set
       {
        cElement.SetValue("Anchor GeneralLongitude LF", value);
       }
     }
    [System.ComponentModel.Category("Anchor LFs"),System.ComponentModel.Description("Anchor DeadendLongitude LF")]
    public double Anchor_DeadendLongitude_LF
     {
      get
       {
        return cElement.GetValueDouble("Anchor DeadendLongitude LF");
       }
      set
       {
        cElement.SetValue("Anchor DeadendLongitude LF", value);
       }
     }
    /// <summary>
    /// Four strength factors, for pole, crossarm, guy and anchor, each a plain double under its own
    /// key in the "Strength" category.
    /// </summary>
    [System.ComponentModel.Category("Strength"),System.ComponentModel.Description("Pole Strength Factor")]
    public double Pole_Strength_Factor
     {
      get
       {
        return cElement.GetValueDouble("Pole Strength Factor");
       }
      set
       {
        cElement.SetValue("Pole Strength Factor", value);
       }
     }
    [System.ComponentModel.Category("Strength"),System.ComponentModel.Description("Crossarm Strength Factor")]
    public double Crossarm_Strength_Factor
     {
      get
       {
        return cElement.GetValueDouble("Crossarm Strength Factor");
       }
      set
       {
        cElement.SetValue("Crossarm Strength Factor", value);
       }
     }
    [System.ComponentModel.Category("Strength"),System.ComponentModel.Description("Guy Strength Factor")]
    public double Guy_Strength_Factor
     {
      get
       {
        return cElement.GetValueDouble("Guy Strength Factor");
       }
      set
       {
        cElement.SetValue("Guy Strength Factor", value);
       }
     }
    [System.ComponentModel.Category("Strength"),System.ComponentModel.Description("Anchor Strength Factor")]
    public double Anchor_Strength_Factor
     {
      get
       {
        return cElement.GetValueDouble("Anchor Strength Factor");
       }
      set
       {
        cElement.SetValue("Anchor Strength Factor", value);
       }
     }
    /// <summary>
    /// Double under the key "PoleCapacityThreshhold", whose spelling must stay as the element
    /// stores it. The thresholds that follow are likewise unrelated keys with no ordering enforced
    /// between them.
    /// </summary>
    [System.ComponentModel.Category("Threshold"),System.ComponentModel.Description("PoleCapacityThreshhold")]
    public double PoleCapacityThreshhold
     {
      get
       {
        return cElement.GetValueDouble("PoleCapacityThreshhold");
       }
      set
       {
        cElement.SetValue("PoleCapacityThreshhold", value);
       }
     }
    /// <summary>
    /// Double passthrough under "Guy Inadequate Thresh". The wrapper does not check this against
    /// Guy_At_Cap_Thresh or Guy_Near_Cap_Thresh.
    /// </summary>
    [System.ComponentModel.Category("Threshold"),System.ComponentModel.Description("Guy Inadequate Thresh")]
    public double Guy_Inadequate_Thresh
     {
      get
       {
        return cElement.GetValueDouble("Guy Inadequate Thresh");
       }
      set
       {
        cElement.SetValue("Guy Inadequate Thresh", value);
       }
     }
    [System.ComponentModel.Category("Threshold"),System.ComponentModel.Description("Guy At Cap Thresh")]
    public double Guy_At_Cap_Thresh
     {
      get
       {
        return cElement.GetValueDouble("Guy At Cap Thresh");
       }
      set
       {
        cElement.SetValue("Guy At Cap Thresh", value);
       }
     }
    [System.ComponentModel.Category("Threshold"),System.ComponentModel.Description("Guy Near Cap Thresh")]
    public double Guy_Near_Cap_Thresh
     {
      get
       {
        return cElement.GetValueDouble("Guy Near Cap Thresh");
       }
      set
       {
        cElement.SetValue("Guy Near Cap Thresh", value);
       }
     }
    /// <summary>
    /// Double passthrough under "Span Cap Thresh", the last of the "Threshold" category.
    /// </summary>
    [System.ComponentModel.Category("Threshold"),System.ComponentModel.Description("Span Cap Thresh")]
    public double Span_Cap_Thresh
     {
      get
       {
        return cElement.GetValueDouble("Span Cap Thresh");
       }
      set
       {
        cElement.SetValue("Span Cap Thresh", value);
       }
     }
    /// <summary>
    /// Three buckling constants for unguyed, guyed and guyed deadend cases, each read and written
    /// as an independent double key.
    /// </summary>
    [System.ComponentModel.Category("Buckling"),System.ComponentModel.Description("BucklingConstUnguyed")]
    public double BucklingConstUnguyed
     {
      get
       {
        return cElement.GetValueDouble("BucklingConstUnguyed");
       }
      set
       {
        cElement.SetValue("BucklingConstUnguyed", value);
       }
     }
    [System.ComponentModel.Category("Buckling"),System.ComponentModel.Description("BucklingConstGuyed")]
    public double BucklingConstGuyed
     {
      get
       {
        return cElement.GetValueDouble("BucklingConstGuyed");
       }
      set
       {
        cElement.SetValue("BucklingConstGuyed", value);
       }
     }
    [System.ComponentModel.Category("Buckling"),System.ComponentModel.Description("BucklingConstGuyedDeadend")]
    public double BucklingConstGuyedDeadend
     {
      get
       {
        return cElement.GetValueDouble("BucklingConstGuyedDeadend");
       }
      set
       {
        cElement.SetValue("BucklingConstGuyedDeadend", value);
       }
     }
    /// <summary>
    /// Two choices, stored as "Standard" and "Percent BCH"; the second contains a space that the
    /// enum name replaces with an underscore.
    /// </summary>
    public enum SectionHeightMethod_val
     {
      [System.ComponentModel.Description("Standard")]
      Standard,
      [System.ComponentModel.Description("Percent BCH")]
      Percent_BCH,
     }
    /// <summary>
    /// Reads and writes the "SectionHeightMethod" key. BucklingSectionPercentBCH below is a
    /// separate key, and it is stored regardless of which method is selected.
    /// </summary>
    [System.ComponentModel.Category("Buckling"),System.ComponentModel.Description("SectionHeightMethod")]
    public SectionHeightMethod_val SectionHeightMethod
     {
      get
       {
        return String_to_SectionHeightMethod_val(cElement.GetValueString("SectionHeightMethod"));
       }
      set
       {
        cElement.SetValue("SectionHeightMethod", SectionHeightMethod_val_to_String(value));
       }
     }
    private SectionHeightMethod_val String_to_SectionHeightMethod_val(string pKey)
     {
      switch (pKey)
       {
        case "Standard":
          return SectionHeightMethod_val.Standard;
        case "Percent BCH":
          return SectionHeightMethod_val.Percent_BCH;
        default:
          throw new System.Exception("string does not match enum value");
       }
     }
    private String SectionHeightMethod_val_to_String(SectionHeightMethod_val pKey)
     {
      switch (pKey)
       {
        case SectionHeightMethod_val.Standard:
          return "Standard";
        case SectionHeightMethod_val.Percent_BCH:
          return "Percent BCH";
        default:
          throw new System.Exception("enum value unexpected");
       }
     }
    /// <summary>
    /// Double passthrough under "BucklingSectionPercentBCH", with no range check. A value outside
    /// the range a percentage would suggest is written unchanged.
    /// </summary>
    [System.ComponentModel.Category("Buckling"),System.ComponentModel.Description("BucklingSectionPercentBCH")]
    public double BucklingSectionPercentBCH
     {
      get
       {
        return cElement.GetValueDouble("BucklingSectionPercentBCH");
       }
      set
       {
        cElement.SetValue("BucklingSectionPercentBCH", value);
       }
     }
    /// <summary>
    /// Five choices for the reporting angle. "Fixed" also appears in Fixity_val, but the two
    /// parsers and enum types are separate.
    /// </summary>
    public enum ReportingAngleMode_val
     {
      [System.ComponentModel.Description("Tip Deflection")]
      Tip_Deflection,
      [System.ComponentModel.Description("Wind")]
      Wind,
      [System.ComponentModel.Description("Load")]
      Load,
      [System.ComponentModel.Description("Relative")]
      Relative,
      [System.ComponentModel.Description("Fixed")]
      Fixed,
     }
    /// <summary>
    /// Translates the "ReportingAngleMode" key. For example, a stored "Tip Deflection" reads as
    /// Tip_Deflection, and writing Relative stores "Relative".
    /// </summary>
    [System.ComponentModel.Category("Reporting"),System.ComponentModel.Description("ReportingAngleMode")]
    public ReportingAngleMode_val ReportingAngleMode
     {
      get
       {
        return String_to_ReportingAngleMode_val(cElement.GetValueString("ReportingAngleMode"));
       }
      set
       {
        cElement.SetValue("ReportingAngleMode", ReportingAngleMode_val_to_String(value));
       }
     }
    /// <summary>
    /// Exact-match parse of the five strings. A null or differently cased value falls to default
    /// and throws.
    /// </summary>
    private ReportingAngleMode_val String_to_ReportingAngleMode_val(string pKey)
     {
      switch (pKey)
       {
        case "Tip Deflection":
          return ReportingAngleMode_val.Tip_Deflection;
        case "Wind":
          return ReportingAngleMode_val.Wind;
        case "Load":
          return ReportingAngleMode_val.Load;
        case "Relative":
          return ReportingAngleMode_val.Relative;
        case "Fixed":
          return ReportingAngleMode_val.Fixed;
        default:
          throw new System.Exception("string does not match enum value");
       }
     }
    private String ReportingAngleMode_val_to_String(ReportingAngleMode_val pKey)
     {
      switch (pKey)
       {
        case ReportingAngleMode_val.Tip_Deflection:
          return "Tip Deflection";
        case ReportingAngleMode_val.Wind:
          return "Wind";
        case ReportingAngleMode_val.Load:
          return "Load";
        case ReportingAngleMode_val.Relative:
          return "Relative";
        case ReportingAngleMode_val.Fixed:
          return "Fixed";
        default:
          throw new System.Exception("enum value unexpected");
       }
     }
    /// <summary>
    /// Double passthrough under "ReportingAngle". It is written whatever ReportingAngleMode holds,
    /// since the wrapper does not consult the mode.
    /// </summary>
    [System.ComponentModel.Category("Reporting"),System.ComponentModel.Description("ReportingAngle")]
    public double ReportingAngle
     {
      get
       {
        return cElement.GetValueDouble("ReportingAngle");
       }
      set
       {
        cElement.SetValue("ReportingAngle", value);
       }
     }
    /// <summary>
    /// Three boolean flags for span, arm and guy, each a plain GetValueBoolean/SetValue passthrough
    /// of its own key under "Reporting".
    /// </summary>
    [System.ComponentModel.Category("Reporting"),System.ComponentModel.Description("SpanCapSignal")]
    public bool SpanCapSignal
     {
      get
       {
        return cElement.GetValueBoolean("SpanCapSignal");
       }
      set
       {
        cElement.SetValue("SpanCapSignal", value);
       }
     }
    [System.ComponentModel.Category("Reporting"),System.ComponentModel.Description("ArmCapSignal")]
    public bool ArmCapSignal
     {
      get
       {
        return cElement.GetValueBoolean("ArmCapSignal");
       }
      set
       {
        cElement.SetValue("ArmCapSignal", value);
       }
     }
    [System.ComponentModel.Category("Reporting"),System.ComponentModel.Description("GuyCapSignal")]
    public bool GuyCapSignal
     {
      get
       {
        return cElement.GetValueBoolean("GuyCapSignal");
       }
      set
       {
        cElement.SetValue("GuyCapSignal", value);
       }
     }
    /// <summary>
    /// Last boolean passthrough, under the key "CarryCapacityUp". Like every property here, a read
    /// reflects the element's current value at the moment of access.
    /// </summary>
    [System.ComponentModel.Category("Reporting"),System.ComponentModel.Description("CarryCapacityUp")]
    public bool CarryCapacityUp
     {
      get
       {
        return cElement.GetValueBoolean("CarryCapacityUp");
       }
      set
       {
        cElement.SetValue("CarryCapacityUp", value);
       }
     }
   }
 }
