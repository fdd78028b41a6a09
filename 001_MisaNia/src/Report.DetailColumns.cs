/*
 * Builds the ordered list of column definitions for one report detail table, picking the set from
 * a type keyword and putting the report's unit abbreviations into the headers. One
 * DetailLoadColumn acts as a scratch template: each column's properties are assigned onto it and a
 * Clone of it is appended, so the list order is the order of the assignments below. The result
 * depends only on the keyword and on RP's unit strings; the method touches only local variables
 * and stores nothing on the Report. Keywords that match no case, and ANCHORRODLOAD, yield an empty
 * list rather than an error.
 */
using System;
using System.Collections.Generic;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using LanlaNex;
using static LanlaNex.ReportItems;
namespace MisaNia
{
    public partial class Report : ReportTemplate
    {
        /// <summary>
        /// pType is matched after ToUpper and Trim, so " comm " and "Comm" select the same set as
        /// "COMM"; a null pType throws NullReferenceException at the switch. RP supplies only unit
        /// abbreviation strings for headers, so the TOTAL and ANCHORRODLOAD cases never read it.
        /// </summary>
        private List<DetailLoadColumn> GetVisibleColumnsByType(String pType, ReportParameters RP)
        {
            // Every case only appends, so the column order in the returned list is exactly the
            // order of the Add calls in the chosen case.
            List<DetailLoadColumn> lColumns = new List<DetailLoadColumn>();
            // Shared template, overwritten for each column. Every case except TOTAL sets all five
            // properties before each Add, so values from the previous column never carry into the
            // next one.
            DetailLoadColumn DLC = new DetailLoadColumn();
            // Width multiplier for ordinary columns; every column except a leading Type column
            // gets this value.
            int n = 1;
            // Width multiplier for the leading Type column, three times n. In the 15-column COMM
            // set that is 3 against fourteen columns of 1, 17 units in all.
            int wideColMul = 3;

            switch (pType.ToUpper().Trim())
            {
                // COMM and POWER share one 15-column layout for cable attachments: identity,
                // position, cable properties, lengths and angle, tension, then four moment columns
                // ending with the sum at GL.
                case "COMM":
                case "POWER":
                    // The header is pType exactly as passed, not the normalized keyword, so a
                    // caller passing "Comm" gets a header of "Comm".
                    DLC.ColumnHeaderName = pType;
                    DLC.ColumnTableName = "Type";
                    DLC.ColumnSizeMultiplier = wideColMul;
                    // STRING is not a .NET numeric pattern; it marks this column and Owner as
                    // text, while every other column here carries a numeric format string.
                    DLC.StringFormat = "STRING";
                    DLC.ColumnAlignment = JustifyLeft;
                    lColumns.Add(DLC.Clone());

                    DLC.ColumnHeaderName = "Owner";
                    DLC.ColumnTableName = "Owner";
                    DLC.ColumnSizeMultiplier = n;
                    DLC.StringFormat = "STRING";
                    DLC.ColumnAlignment = JustifyLeft;
                    lColumns.Add(DLC.Clone());

                    // Unit abbreviations are spliced into the header when the list is built; if
                    // Units_Len_Large_Abrev were "ft" this header would read "Height (ft)".
                    DLC.ColumnHeaderName = "Height (" + RP.Units_Len_Large_Abrev + ")";
                    DLC.ColumnTableName = "AttachHeight";
                    DLC.ColumnSizeMultiplier = n;
                    DLC.StringFormat = "0.00";
                    DLC.ColumnAlignment = JustifyRight;
                    lColumns.Add(DLC.Clone());

                    // The offset uses the small length unit while heights use the large one, so
                    // two columns in the same row can show different units.
                    DLC.ColumnHeaderName = "Horiz. Offset (" + RP.Units_Len_Small_Abrev + ")";
                    DLC.ColumnTableName = "Offset";
                    DLC.ColumnSizeMultiplier = n;
                    DLC.StringFormat = "0.00";
                    DLC.ColumnAlignment = JustifyRight;
                    lColumns.Add(DLC.Clone());

                    DLC.ColumnHeaderName = "Cable Diameter (" + RP.Units_Len_Tiny_Abrev + ")";
                    DLC.ColumnTableName = "CableDiameter";
                    DLC.ColumnSizeMultiplier = n;
                    // Four fixed decimals, so 0.5 prints as "0.5000"; diameters use the tiny
                    // length unit and get more precision than the other lengths.
                    DLC.StringFormat = "0.0000";
                    DLC.ColumnAlignment = JustifyRight;
                    lColumns.Add(DLC.Clone());

                    DLC.ColumnHeaderName = "Sag at Max Temp (" + RP.Units_Len_Large_Abrev + ")";
                    DLC.ColumnTableName = "SagMaximum";
                    DLC.ColumnSizeMultiplier = n;
                    DLC.StringFormat = "0.00";
                    DLC.ColumnAlignment = JustifyRight;
                    lColumns.Add(DLC.Clone());

                    // Two unit strings are combined; with "lb" and "ft" this header would be
                    // "Cable Weight (lb/ft)".
                    DLC.ColumnHeaderName = "Cable Weight (" + RP.Units_Weight_Abrev + "/" + RP.Units_Len_Large_Abrev + ")";
                    DLC.ColumnTableName = "CableWeightPerUnitLength";
                    DLC.ColumnSizeMultiplier = n;
                    DLC.StringFormat = "0.000";
                    DLC.ColumnAlignment = JustifyRight;
                    lColumns.Add(DLC.Clone());

                    DLC.ColumnHeaderName = "Lead/Span Length (" + RP.Units_Len_Large_Abrev + ")";
                    DLC.ColumnTableName = "CableLengthLead";
                    DLC.ColumnSizeMultiplier = n;
                    DLC.StringFormat = "0.0";
                    DLC.ColumnAlignment = JustifyRight;
                    lColumns.Add(DLC.Clone());

                    DLC.ColumnHeaderName = "Span Angle (deg)";
                    DLC.ColumnTableName = "LeadAngle";
                    DLC.ColumnSizeMultiplier = n;
                    DLC.StringFormat = "0.0";
                    DLC.ColumnAlignment = JustifyRight;
                    lColumns.Add(DLC.Clone());

                    DLC.ColumnHeaderName = "Wire Length (" + RP.Units_Len_Large_Abrev + ")";
                    DLC.ColumnTableName = "CableLengthTotal";
                    DLC.ColumnSizeMultiplier = n;
                    DLC.StringFormat = "0.0";
                    DLC.ColumnAlignment = JustifyRight;
                    lColumns.Add(DLC.Clone());

                    DLC.ColumnHeaderName = "Tension (" + RP.Units_Load_Abrev + ")";
                    DLC.ColumnTableName = "Tension";
                    DLC.ColumnSizeMultiplier = n;
                    // N0 rounds to a whole number with culture group separators, e.g. 12345.6
                    // prints as "12,346" under en-US.
                    DLC.StringFormat = "N0";
                    DLC.ColumnAlignment = JustifyRight;
                    // This column and Tension Moment are the only ones in the method cloned with
                    // the argument true; every other Add uses the parameterless Clone.
                    lColumns.Add(DLC.Clone(true));

                    // The asterisk is part of the header text; the method attaches no separate
                    // note for it.
                    DLC.ColumnHeaderName = "Tension Moment* (" + RP.Units_Moment_Abrev + ")";
                    DLC.ColumnTableName = "MomentFromTension";
                    DLC.ColumnSizeMultiplier = n;
                    DLC.StringFormat = "N0";
                    DLC.ColumnAlignment = JustifyRight;
                    lColumns.Add(DLC.Clone(true));

                    DLC.ColumnHeaderName = "Offset Moment* (" + RP.Units_Moment_Abrev + ")";
                    DLC.ColumnTableName = "MomentFromOffset";
                    DLC.ColumnSizeMultiplier = n;
                    DLC.StringFormat = "N0";
                    DLC.ColumnAlignment = JustifyRight;
                    lColumns.Add(DLC.Clone());

                    DLC.ColumnHeaderName = "Wind Moment* (" + RP.Units_Moment_Abrev + ")";
                    DLC.ColumnTableName = "MomentFromWind";
                    DLC.ColumnSizeMultiplier = n;
                    DLC.StringFormat = "N0";
                    DLC.ColumnAlignment = JustifyRight;
                    lColumns.Add(DLC.Clone());

                    DLC.ColumnHeaderName = "Moment at GL* (" + RP.Units_Moment_Abrev + ")";
                    DLC.ColumnTableName = "MomentSumAtGL";
                    DLC.ColumnSizeMultiplier = n;
                    DLC.StringFormat = "N0";
                    DLC.ColumnAlignment = JustifyRight;
                    lColumns.Add(DLC.Clone());
                    break;
                // Attached equipment types share one layout: no cable or tension columns, but
                // offset and rotation angles, unit weight and unit dimensions. With the two
                // conditional blocks below, INSULATOR gets 12 columns, CROSSARM 13 and the other
                // five types 14.
                case "RISER":
                case "SPANADDITION":
                case "GENERICEQUIPMENT":
                case "POWEREQUIPMENT":
                case "CROSSARM":
                case "STREETLIGHT":
                case "INSULATOR":
                    // As in the cable set, the Type header is the caller's pType text, not the
                    // uppercased keyword.
                    DLC.ColumnHeaderName = pType;
                    DLC.ColumnTableName = "Type";
                    DLC.ColumnSizeMultiplier = wideColMul;
                    DLC.StringFormat = "STRING";
                    DLC.ColumnAlignment = JustifyLeft;
                    lColumns.Add(DLC.Clone());

                    DLC.ColumnHeaderName = "Owner";
                    DLC.ColumnTableName = "Owner";
                    DLC.ColumnSizeMultiplier = n;
                    DLC.StringFormat = "STRING";
                    DLC.ColumnAlignment = JustifyLeft;
                    lColumns.Add(DLC.Clone());

                    DLC.ColumnHeaderName = "Height (" + RP.Units_Len_Large_Abrev + ")";
                    DLC.ColumnTableName = "AttachHeight";
                    // N2 differs from the 0.00 used for the same column in the COMM/POWER set:
                    // both give two decimals, but N2 adds group separators, so 1234.5 prints as
                    // "1,234.50" instead of "1234.50" under en-US.
                    DLC.StringFormat = "N2";
                    DLC.ColumnSizeMultiplier = n;
                    DLC.ColumnAlignment = JustifyRight;
                    lColumns.Add(DLC.Clone());

                    DLC.ColumnHeaderName = "Horiz. Offset (" + RP.Units_Len_Small_Abrev + ")";
                    DLC.ColumnTableName = "Offset";
                    DLC.ColumnSizeMultiplier = n;
                    DLC.StringFormat = "0.00";
                    DLC.ColumnAlignment = JustifyRight;
                    lColumns.Add(DLC.Clone());

                    DLC.ColumnHeaderName = "Offset Angle (deg)";
                    DLC.ColumnTableName = "OffsetAngle";
                    DLC.ColumnSizeMultiplier = n;
                    DLC.StringFormat = "0.0";
                    DLC.ColumnAlignment = JustifyRight;
                    lColumns.Add(DLC.Clone());

                    DLC.ColumnHeaderName = "Rotate Angle (deg)";
                    DLC.ColumnTableName = "RotateAngle";
                    DLC.ColumnSizeMultiplier = n;
                    DLC.StringFormat = "0.0";
                    DLC.ColumnAlignment = JustifyRight;
                    lColumns.Add(DLC.Clone());

                    DLC.ColumnHeaderName = "Unit Weight (" + RP.Units_Weight_Abrev + ")";
                    DLC.ColumnTableName = "UnitWeight";
                    DLC.ColumnSizeMultiplier = n;
                    DLC.StringFormat = "0.00";
                    DLC.ColumnAlignment = JustifyRight;
                    lColumns.Add(DLC.Clone());

                    // The normalized keyword is recomputed here rather than stored. INSULATOR
                    // skips the height and depth columns, so for it Unit Diameter follows Unit
                    // Weight directly.
                    if (pType.ToUpper().Trim() != "INSULATOR")
                    {
                        DLC.ColumnHeaderName = "Unit Height (" + RP.Units_Len_Small_Abrev + ")";
                        DLC.ColumnTableName = "UnitHeight";
                        DLC.ColumnSizeMultiplier = n;
                        DLC.StringFormat = "0.00";
                        DLC.ColumnAlignment = JustifyRight;
                        lColumns.Add(DLC.Clone());

                        DLC.ColumnHeaderName = "Unit Depth (" + RP.Units_Len_Small_Abrev + ")";
                        // The header reads Unit Depth while ColumnTableName is UnitWidth; when
                        // tracing where the value comes from, search by ColumnTableName.
                        DLC.ColumnTableName = "UnitWidth";
                        DLC.ColumnSizeMultiplier = n;
                        DLC.StringFormat = "0.00";
                        DLC.ColumnAlignment = JustifyRight;
                        lColumns.Add(DLC.Clone());
                    }

                    // CROSSARM skips the diameter column. The two conditions exclude different
                    // keywords, so each of the seven types loses at most one block.
                    if (pType.ToUpper().Trim() != "CROSSARM")
                    {
                        DLC.ColumnHeaderName = "Unit Diameter (" + RP.Units_Len_Small_Abrev + ")";
                        DLC.ColumnTableName = "UnitDiameter";
                        DLC.ColumnSizeMultiplier = n;
                        DLC.StringFormat = "0.00";
                        DLC.ColumnAlignment = JustifyRight;
                        lColumns.Add(DLC.Clone());
                    }
                    // Unit Length and the three moment columns are added for every type in this
                    // group, after whichever conditional columns applied.
                    DLC.ColumnHeaderName = "Unit Length (" + RP.Units_Len_Small_Abrev + ")";
                    DLC.ColumnTableName = "UnitLength";
                    DLC.ColumnSizeMultiplier = n;
                    DLC.StringFormat = "0.00";
                    DLC.ColumnAlignment = JustifyRight;
                    lColumns.Add(DLC.Clone());

                    // Unlike the COMM/POWER set there is no Tension Moment column here; the
                    // moments begin with the offset moment.
                    DLC.ColumnHeaderName = "Offset Moment* (" + RP.Units_Moment_Abrev + ")";
                    DLC.ColumnTableName = "MomentFromOffset";
                    DLC.ColumnSizeMultiplier = n;
                    DLC.StringFormat = "N0";
                    DLC.ColumnAlignment = JustifyRight;
                    lColumns.Add(DLC.Clone());

                    DLC.ColumnHeaderName = "Wind Moment* (" + RP.Units_Moment_Abrev + ")";
                    DLC.ColumnTableName = "MomentFromWind";
                    DLC.ColumnSizeMultiplier = n;
                    DLC.StringFormat = "N0";
                    DLC.ColumnAlignment = JustifyRight;
                    lColumns.Add(DLC.Clone());

                    DLC.ColumnHeaderName = "Moment at GL* (" + RP.Units_Moment_Abrev + ")";
                    DLC.ColumnTableName = "MomentSumAtGL";
                    DLC.ColumnSizeMultiplier = n;
                    DLC.StringFormat = "N0";
                    DLC.ColumnAlignment = JustifyRight;
                    lColumns.Add(DLC.Clone());
                    break;
                // GUYBRACE uses the fixed header "Guy Wire and Brace" instead of pType and lists
                // ten columns describing the wire's geometry and properties; it has no moment
                // columns.
                case "GUYBRACE":
                    DLC.ColumnHeaderName = "Guy Wire and Brace";
                    DLC.ColumnTableName = "Type";
                    DLC.ColumnSizeMultiplier = wideColMul;
                    DLC.StringFormat = "STRING";
                    DLC.ColumnAlignment = JustifyLeft;
                    lColumns.Add(DLC.Clone());

                    DLC.ColumnHeaderName = "Owner";
                    DLC.ColumnTableName = "Owner";
                    DLC.ColumnSizeMultiplier = n;
                    DLC.StringFormat = "STRING";
                    DLC.ColumnAlignment = JustifyLeft;
                    lColumns.Add(DLC.Clone());

                    DLC.ColumnHeaderName = "Attach Height (" + RP.Units_Len_Large_Abrev + ")";
                    DLC.ColumnTableName = "AttachHeight";
                    DLC.ColumnSizeMultiplier = n;
                    DLC.StringFormat = "0.00";
                    DLC.ColumnAlignment = JustifyRight;
                    lColumns.Add(DLC.Clone());

                    DLC.ColumnHeaderName = "End Height (" + RP.Units_Len_Large_Abrev + ")";
                    // Heights at both ends of the guy, both in the large length unit, so the two
                    // can be compared directly.
                    DLC.ColumnTableName = "OtherEndHeight";
                    DLC.ColumnSizeMultiplier = n;
                    DLC.StringFormat = "0.00";
                    DLC.ColumnAlignment = JustifyRight;
                    lColumns.Add(DLC.Clone());

                    DLC.ColumnHeaderName = "Lead/Span Length (" + RP.Units_Len_Large_Abrev + ")";
                    DLC.ColumnTableName = "CableLengthLead";
                    DLC.ColumnSizeMultiplier = n;
                    // Here the lead length gets two decimals, where the COMM/POWER set uses one.
                    DLC.StringFormat = "0.00";
                    DLC.ColumnAlignment = JustifyRight;
                    lColumns.Add(DLC.Clone());

                    DLC.ColumnHeaderName = "Wire Diameter (" + RP.Units_Len_Tiny_Abrev + ")";
                    DLC.ColumnTableName = "CableDiameter";
                    DLC.ColumnSizeMultiplier = n;
                    DLC.StringFormat = "0.000";
                    DLC.ColumnAlignment = JustifyRight;
                    lColumns.Add(DLC.Clone());

                    DLC.ColumnHeaderName = "Percent Solid (%)";
                    // The Percent Solid header takes its value from ShapeFactor; search by that
                    // ColumnTableName, not the header text, when tracing the data.
                    DLC.ColumnTableName = "ShapeFactor";
                    DLC.ColumnSizeMultiplier = n;
                    DLC.StringFormat = "0.0";
                    DLC.ColumnAlignment = JustifyRight;
                    lColumns.Add(DLC.Clone());

                    DLC.ColumnHeaderName = "Lead Angle (deg)";
                    DLC.ColumnTableName = "LeadAngle";
                    DLC.ColumnSizeMultiplier = n;
                    DLC.StringFormat = "0.0";
                    DLC.ColumnAlignment = JustifyRight;
                    lColumns.Add(DLC.Clone());

                    DLC.ColumnHeaderName = "Incline Angle (deg)";
                    DLC.ColumnTableName = "InclineAngle";
                    DLC.ColumnSizeMultiplier = n;
                    DLC.StringFormat = "0.0";
                    DLC.ColumnAlignment = JustifyRight;
                    lColumns.Add(DLC.Clone());

                    DLC.ColumnHeaderName = "Wire Weight (" + RP.Units_Weight_Abrev + "/" + RP.Units_Len_Large_Abrev + ")";
                    DLC.ColumnTableName = "CableWeightPerUnitLength";
                    // 0.0## shows at least one and at most three decimals: 2 prints as "2.0", 1.25
                    // as "1.25" and 1.2346 as "1.235".
                    DLC.StringFormat = "0.0##";
                    DLC.ColumnSizeMultiplier = n;
                    DLC.ColumnAlignment = JustifyRight;
                    lColumns.Add(DLC.Clone());
                    break;
                // All nine TOTAL keywords give the same four right-aligned columns, one per moment
                // total, with no Type or Owner column; every header is the literal SUMMARYTABLE
                // rather than a caption.
                case "RISERTOTAL":
                case "SPANADDITIONTOTAL":
                case "GENERICEQUIPMENTTOTAL":
                case "COMMTOTAL":
                case "POWERTOTAL":
                case "POWEREQUIPMENTTOTAL":
                case "CROSSARMTOTAL":
                case "STREETLIGHTTOTAL":
                case "INSULATORTOTAL":
                    DLC.ColumnHeaderName = "SUMMARYTABLE";
                    // StringFormat is never assigned in this case, and DLC is created fresh in
                    // each call with only one case running, so these four columns keep whatever
                    // StringFormat a new DetailLoadColumn starts with. MomentFromTensionTotal is
                    // included even for the equipment types, whose detail set has no Tension
                    // Moment column.
                    DLC.ColumnTableName = "MomentFromTensionTotal";
                    DLC.ColumnSizeMultiplier = n;
                    DLC.ColumnAlignment = JustifyRight;
                    lColumns.Add(DLC.Clone());

                    DLC.ColumnHeaderName = "SUMMARYTABLE";
                    DLC.ColumnTableName = "MomentFromOffsetTotal";
                    DLC.ColumnSizeMultiplier = n;
                    DLC.ColumnAlignment = JustifyRight;
                    lColumns.Add(DLC.Clone());

                    DLC.ColumnHeaderName = "SUMMARYTABLE";
                    DLC.ColumnTableName = "MomentFromWindTotal";
                    DLC.ColumnSizeMultiplier = n;
                    DLC.ColumnAlignment = JustifyRight;
                    lColumns.Add(DLC.Clone());
                    
                    DLC.ColumnHeaderName = "SUMMARYTABLE";
                    DLC.ColumnTableName = "MomentSumAtGLTotal";
                    DLC.ColumnSizeMultiplier = n;
                    DLC.ColumnAlignment = JustifyRight;
                    lColumns.Add(DLC.Clone());
                    break;
                // Guy load and reaction table of 13 columns: the wide Type column, then wire
                // stiffness and strength, allowable and initial tension, required and applied
                // tension, load components and the moment at GL.
                case "GUYLOADANDREACTIONS":
                    DLC.ColumnHeaderName = "Guy Wire and Brace";
                    DLC.ColumnTableName = "Type";
                    DLC.ColumnSizeMultiplier = wideColMul;
                    DLC.StringFormat = "STRING";
                    DLC.ColumnAlignment = JustifyLeft;
                    lColumns.Add(DLC.Clone());
                    // This header uses Units_Press_Small, the only unit property in the method
                    // without the _Abrev suffix.
                    DLC.ColumnHeaderName = "Elastic Modulus (" + RP.Units_Press_Small + ")";
                    DLC.ColumnTableName = "ModulusOfElasticity";
                    DLC.ColumnSizeMultiplier = n;
                    DLC.StringFormat = "N0";
                    DLC.ColumnAlignment = JustifyRight;
                    lColumns.Add(DLC.Clone());
                    DLC.ColumnHeaderName = "Rated Tensile Strength (" + RP.Units_Load_Abrev + ")";
                    DLC.ColumnTableName = "RTSstrength";
                    DLC.ColumnSizeMultiplier = n;
                    DLC.StringFormat = "N0";
                    DLC.ColumnAlignment = JustifyRight;
                    lColumns.Add(DLC.Clone());
                    DLC.ColumnHeaderName = "Guy Strength Factor";
                    DLC.ColumnTableName = "StrengthFacor";
                    DLC.ColumnSizeMultiplier = n;
                    DLC.StringFormat = "0.00";
                    DLC.ColumnAlignment = JustifyRight;
                    lColumns.Add(DLC.Clone());
                    DLC.ColumnHeaderName = "Allowable Tension (" + RP.Units_Load_Abrev + ")";
                    DLC.ColumnTableName = "TensionAllowable";
                    DLC.ColumnSizeMultiplier = n;
                    // Allowable and initial tension use N2, two grouped decimals, while the
                    // tension and load columns after them use N0 whole numbers.
                    DLC.StringFormat = "N2";
                    DLC.ColumnAlignment = JustifyRight;
                    lColumns.Add(DLC.Clone());
                    DLC.ColumnHeaderName = "Initial Tension (" + RP.Units_Load_Abrev + ")";
                    DLC.ColumnTableName = "PreTension";
                    DLC.ColumnSizeMultiplier = n;
                    DLC.StringFormat = "N2";
                    DLC.ColumnAlignment = JustifyRight;
                    lColumns.Add(DLC.Clone());

                    // The superscripts ² and ³ belong to the header text itself; two columns share
                    // the "Required Tension" wording and differ only in that mark and in their
                    // ColumnTableName.
                    DLC.ColumnHeaderName = "Required Tension² (" + RP.Units_Load_Abrev + ")";
                    DLC.ColumnTableName = "Capacity_Consumed_Max";
                    DLC.ColumnSizeMultiplier = n;
                    DLC.StringFormat = "N0";
                    DLC.ColumnAlignment = JustifyRight;
                    lColumns.Add(DLC.Clone());

                    DLC.ColumnHeaderName = "Required Tension³ (" + RP.Units_Load_Abrev + ")";
                    DLC.ColumnTableName = "Capacity_Consumed";
                    DLC.ColumnSizeMultiplier = n;
                    DLC.StringFormat = "N0";
                    DLC.ColumnAlignment = JustifyRight;
                    lColumns.Add(DLC.Clone());

                    DLC.ColumnHeaderName = "Applied Tension³ (" + RP.Units_Load_Abrev + ")";
                    DLC.ColumnTableName = "TensionAppliedTotal";
                    DLC.ColumnSizeMultiplier = n;
                    DLC.StringFormat = "N0";
                    DLC.ColumnAlignment = JustifyRight;
                    lColumns.Add(DLC.Clone());

                    DLC.ColumnHeaderName = "Vertical Load³ (" + RP.Units_Load_Abrev + ")";
                    DLC.ColumnTableName = "TensionAppliedVertical";
                    DLC.ColumnSizeMultiplier = n;
                    DLC.StringFormat = "N0";
                    DLC.ColumnAlignment = JustifyRight;
                    lColumns.Add(DLC.Clone());

                    DLC.ColumnHeaderName = "Shear Load in Guy Dir³ (" + RP.Units_Load_Abrev + ")";
                    DLC.ColumnTableName = "TensionAppliedHorizontal";
                    DLC.ColumnSizeMultiplier = n;
                    DLC.StringFormat = "N0";
                    DLC.ColumnAlignment = JustifyRight;
                    lColumns.Add(DLC.Clone());

                    DLC.ColumnHeaderName = "Shear Load at Report Angle³ (" + RP.Units_Load_Abrev + ")";
                    // Horizontal load resolved to the report angle, listed after the load along
                    // the guy direction.
                    DLC.ColumnTableName = "TensionHorizontalResolved";
                    DLC.ColumnSizeMultiplier = n;
                    DLC.StringFormat = "N0";
                    DLC.ColumnAlignment = JustifyRight;
                    lColumns.Add(DLC.Clone());
                    DLC.ColumnHeaderName = "Moment at GL³ (" + RP.Units_Moment_Abrev + ")";
                    DLC.ColumnTableName = "MomentSumAtGL";
                    DLC.ColumnSizeMultiplier = n;
                    DLC.StringFormat = "N0";
                    DLC.ColumnAlignment = JustifyRight;
                    lColumns.Add(DLC.Clone());
                    break;

                // ANCHORRODLOAD is recognised but adds no columns, so it returns the same empty
                // list as a keyword that no case matches.
                case "ANCHORRODLOAD":
                    break;
            }
            // Never null: callers get an empty list for ANCHORRODLOAD and for any unknown keyword,
            // so they must handle a table with no columns.
            return lColumns;
        }
    }
}
