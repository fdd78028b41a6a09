/*
 * Wraps one segmented pole element so that a subset of its keyed attributes can be read and edited
 * as typed properties, grouped in a property grid by the Category attribute. Each accessor
 * forwards its key string to the element through its PPLElement form on every call, so the helper
 * holds no copy of any value. Structure Type is exposed as an enum, and two private switch methods
 * convert to and from the stored text, throwing on any unmatched value.
 */
using System;
using System.ComponentModel;

using LanlaNex;

namespace PPL_Plugin_Helper
{
  public class PPLSegmentedPoleHelper
  {
    /// <summary>
    /// The wrapped element, set only by the constructor and never null-checked here.
    /// </summary>
    private PPLSegmentedPole cElement;

    public PPLSegmentedPoleHelper( PPLSegmentedPole pElement )
    {
      cElement = pElement;
    }

    /// <summary>
    /// Returns the wrapped element so callers can reach attributes that have no property in this
    /// helper.
    /// </summary>
    public PPLSegmentedPole Element { get { return cElement; } }

    [CategoryAttribute("Standard"), DescriptionAttribute("Pole Number")]
    public string Pole_Number
	{ 
	  get 
	  { 
		return (( PPLElement )cElement).GetValueString( "Pole Number" );
	  }
	  set
	  { 
		(( PPLElement )cElement).SetValue( "Pole Number", value );
	  }
    }

    [CategoryAttribute("Standard"), DescriptionAttribute("Owner")]
    public string Owner
	{ 
	  get 
	  { 
		return (( PPLElement )cElement).GetValueString( "Owner" );
	  }
	  set
	  { 
		(( PPLElement )cElement).SetValue( "Owner", value );
	  }
    }

    /// <summary>
    /// The getter throws unless the stored text is exactly one of the five names, so an element
    /// with an unset or differently cased value cannot be read through this property.
    /// </summary>
    [CategoryAttribute("Standard"), DescriptionAttribute("Structure Type")]
    public Structure_Type_val Structure_Type
	{ 
	  get 
	  { 
		return String_to_Structure_Type_val((( PPLElement )cElement).GetValueString( "Structure Type" ));
	  }
	  set
	  { 
		(( PPLElement )cElement).SetValue( "Structure Type", Structure_Type_val_to_String(value) );
	  }
    }
    /// <summary>
    /// Declared separately from the composite pole helper's enum of the same name, so the two types
    /// are not interchangeable even though their members match.
    /// </summary>
    public enum Structure_Type_val
    { 
      [DescriptionAttribute( "Auto" ) ]
       Auto, 
      [DescriptionAttribute( "Tangent" ) ]
       Tangent, 
      [DescriptionAttribute( "Angle" ) ]
       Angle, 
      [DescriptionAttribute( "Deadend" ) ]
       Deadend, 
      [DescriptionAttribute( "Junction" ) ]
       Junction
    };

    /// <summary>
    /// Case-sensitive exact match: "Junction" gives Junction, while null, an empty string or
    /// "junction" falls to the default branch and throws.
    /// </summary>
    private Structure_Type_val String_to_Structure_Type_val( string pKey )
    {
      switch( pKey )
      {
        case "Auto": return Structure_Type_val.Auto;
        case "Tangent": return Structure_Type_val.Tangent;
        case "Angle": return Structure_Type_val.Angle;
        case "Deadend": return Structure_Type_val.Deadend;
        case "Junction": return Structure_Type_val.Junction;
        default: throw new Exception( "string does not match enum value" );
      }
    }

    /// <summary>
    /// Runs before SetValue in the setter, so an undeclared value such as (Structure_Type_val)9
    /// throws and nothing is written.
    /// </summary>
    private string Structure_Type_val_to_String( Structure_Type_val pKey )
    {
      switch( pKey )
      {
        case Structure_Type_val.Auto: return "Auto";
        case Structure_Type_val.Tangent: return "Tangent";
        case Structure_Type_val.Angle: return "Angle";
        case Structure_Type_val.Deadend: return "Deadend";
        case Structure_Type_val.Junction: return "Junction";
        default: throw new Exception( "enum value unexpected" );
      }
    }

    /// <summary>
    /// The only boolean property in this helper, read through GetValueBoolean and written by
    /// passing the bool straight to SetValue.
    /// </summary>
    [CategoryAttribute("Standard"), DescriptionAttribute("OverlapCombineCap")]
    public bool OverlapCombineCap
	{ 
	  get 
	  { 
		return (( PPLElement )cElement).GetValueBoolean( "OverlapCombineCap" );;
	  }
	  set
	  { 
		(( PPLElement )cElement).SetValue( "OverlapCombineCap", value);
	  }
    }

    /// <summary>
    /// Like the lean values below, a double forwarded unchanged in both directions, with no angle
    /// normalisation or range check here.
    /// </summary>
    [CategoryAttribute("Standard"), DescriptionAttribute("LineOfLead")]
    public double LineOfLead
	{ 
	  get 
	  { 
		return (( PPLElement )cElement).GetValueDouble( "LineOfLead" );;
	  }
	  set
	  { 
		(( PPLElement )cElement).SetValue( "LineOfLead", value);
	  }
    }

    [CategoryAttribute("Standard"), DescriptionAttribute("LeanDirection")]
    public double LeanDirection
	{ 
	  get 
	  { 
		return (( PPLElement )cElement).GetValueDouble( "LeanDirection" );;
	  }
	  set
	  { 
		(( PPLElement )cElement).SetValue( "LeanDirection", value);
	  }
    }

    [CategoryAttribute("Standard"), DescriptionAttribute("LeanAmount")]
    public double LeanAmount
	{ 
	  get 
	  { 
		return (( PPLElement )cElement).GetValueDouble( "LeanAmount" );;
	  }
	  set
	  { 
		(( PPLElement )cElement).SetValue( "LeanAmount", value);
	  }
    }

    /// <summary>
    /// Eight free-text slots keyed "Aux Data 1" through "Aux Data 8", passed through without
    /// parsing.
    /// </summary>
    [CategoryAttribute("User Data"), DescriptionAttribute("Aux Data 1")]
    public string Aux_Data_1
	{ 
	  get 
	  { 
		return (( PPLElement )cElement).GetValueString( "Aux Data 1" );
	  }
	  set
	  { 
		(( PPLElement )cElement).SetValue( "Aux Data 1", value );
	  }
    }

    [CategoryAttribute("User Data"), DescriptionAttribute("Aux Data 2")]
    public string Aux_Data_2
	{ 
	  get 
	  { 
		return (( PPLElement )cElement).GetValueString( "Aux Data 2" );
	  }
	  set
	  { 
		(( PPLElement )cElement).SetValue( "Aux Data 2", value );
	  }
    }

    [CategoryAttribute("User Data"), DescriptionAttribute("Aux Data 3")]
    public string Aux_Data_3
	{ 
	  get 
	  { 
		return (( PPLElement )cElement).GetValueString( "Aux Data 3" );
	  }
	  set
	  { 
		(( PPLElement )cElement).SetValue( "Aux Data 3", value );
	  }
    }

    [CategoryAttribute("User Data"), DescriptionAttribute("Aux Data 4")]
    public string Aux_Data_4
	{ 
	  get 
	  { 
		return (( PPLElement )cElement).GetValueString( "Aux Data 4" );
	  }
	  set
	  { 
		(( PPLElement )cElement).SetValue( "Aux Data 4", value );
	  }
    }

    [CategoryAttribute("User Data"), DescriptionAttribute("Aux Data 5")]
    public string Aux_Data_5
	{ 
	  get 
	  { 
		return (( PPLElement )cElement).GetValueString( "Aux Data 5" );
	  }
	  set
	  { 
		(( PPLElement )cElement).SetValue( "Aux Data 5", value );
	  }
    }

    [CategoryAttribute("User Data"), DescriptionAttribute("Aux Data 6")]
    public string Aux_Data_6
	{ 
	  get 
	  { 
		return (( PPLElement )cElement).GetValueString( "Aux Data 6" );
	  }
	  set
	  { 
		(( PPLElement )cElement).SetValue( "Aux Data 6", value );
	  }
    }

    [CategoryAttribute("User Data"), DescriptionAttribute("Aux Data 7")]
    public string Aux_Data_7
	{ 
	  get 
	  { 
		return (( PPLElement )cElement).GetValueString( "Aux Data 7" );
	  }
	  set
	  { 
		(( PPLElement )cElement).SetValue( "Aux Data 7", value );
	  }
    }

    [CategoryAttribute("User Data"), DescriptionAttribute("Aux Data 8")]
    public string Aux_Data_8
	{ 
	  get 
	  { 
		return (( PPLElement )cElement).GetValueString( "Aux Data 8" );
	  }
	  set
	  { 
		(( PPLElement )cElement).SetValue( "Aux Data 8", value );
	  }
    }


  }
}
