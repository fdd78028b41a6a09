/*
 * Renders detailed load tables into the MigraDoc document, one bordered table per load-type
 * DataTable in the data set built from the element and the report parameters. For each included
 * type, the visible column definitions drive a header row, one detail row per data row and an
 * optional yellow totals row read from the companion table named with a TOTAL suffix. Rows are
 * built as CellDefinition arrays and passed to AddRow, which works on the table CreateTable
 * starts. Before each detail row is added, ScrubDetails replaces fixed cell positions with
 * centered dashes for certain power-equipment and generic subtypes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.OleDb;

using LanlaNex;
using static LanlaNex.ReportItems;
using static LanlaNex.PPLGridModel;
using PPL_CorvusImageViewer;

using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Shapes;
using MigraDocCore.DocumentObjectModel.Tables;

using Attribute = LanlaNex.PPLGridModel.Attribute;

namespace MisaNia
{
    public partial class Report : ReportTemplate
    {
        ParagraphAlignment JustifyLeft;
        Document cDocument;
        LanlaNex.PPLMain cPPLMain;
        /// <summary>
        /// The table and row being built; the method reads them right after CreateTable and AddRow
        /// to set borders, padding and edges on what was just added.
        /// </summary>
        Table cCurrentTable;
        Row cCurrentRow;

        private void AddDetailedLoadTables(DataTable pElement, ReportParameters RP)
        {
            int j;
            DataSet cDataSet;
            bool IsFirstTable = true;
            // Tables are handled in data set order, and IsFirstTable gives only the first drawn
            // table the 'Detailed Load Components:' caption and the rule beneath it. An empty data
            // set adds nothing.
            cDataSet = MakeLoadDetailByTypeDataSets(pElement,RP);
            if (cDataSet.Tables.Count == 0) return;
            foreach (DataTable cTable in cDataSet.Tables)
            {
                if (IncludeTable(cTable.TableName))
                {
                    // A table with no visible columns is skipped entirely, totals included.
                    List<DetailLoadColumn> cColumns = GetVisibleColumnsByType(cTable.TableName,RP);
                    if (cColumns.Count > 0)
                    {
                        j = cColumns.Count;
                        CellDefinition[] cTitleRow = new CellDefinition[j];
                        //First process the header row
                        int i = 0;
                        int colCnt = 0;
                        foreach (DetailLoadColumn ColDetails in cColumns)
                        {
                            // The Type header spans one extra column, so colCnt + 1 matches the
                            // summed spans: with Type at multiplier 2 and two other columns at 1,
                            // the header cells span 3, 1 and 1, colCnt is 4 and the table gets 5
                            // columns.
                            if (ColDetails.ColumnTableName.ToUpper() == "TYPE")
                                cTitleRow[i] = Cell(ColDetails.ColumnHeaderName, ColDetails.ColumnSizeMultiplier + 1, White, JustifyLeft, StandardFont, Bold);
                            else
                                cTitleRow[i] = Cell(ColDetails.ColumnHeaderName, Bold, ColDetails.ColumnSizeMultiplier, White, JustifyCenter, SmallFont);
                            colCnt += ColDetails.ColumnSizeMultiplier;
                            i++;
                        }
                        CreateTable(ReportFont.cPageWidth, colCnt + 1);
                        cCurrentTable.Borders.Visible = false;
                        if (IsFirstTable)
                        {
                            AddRow(Cell("Detailed Load Components:", colCnt + 1, White, JustifyLeft, StandardFont, Bold));
                        }
                        AddRow(cTitleRow);
                        // Borders are hidden for the whole table and turned back on only for the
                        // header row; the outer box is drawn after all rows exist.
                        cCurrentRow.Borders.Visible = true;
                        // Reset for each table. Once any column header starts with 'Tension
                        // Moment', the flag stays true for the rest of the table and sets the
                        // totals layout and the width of the boxed totals area. It is only set
                        // while rows are read, so a table with no rows keeps it false.
                        bool cIsTensionMoment = false;
                        foreach (DataRow cRow in cTable.Rows)
                        {
                            j = cColumns.Count();
                            // Cells 0 and 1 always hold Subtype and Description at span 2. Visible
                            // columns other than Type and Clearance fill positions from 2 upward,
                            // and ScrubDetails addresses these same indexes.
                            CellDefinition[] cDetailRow = new CellDefinition[j + 1];
                            cDetailRow[0] = Cell(cRow["Subtype"].ToString(), 2, White, JustifyLeft, SmallFont);
                            cDetailRow[1] = Cell(cRow["Description"].ToString(), 2, White, JustifyLeft, SmallFont);
                            i = 2;
                            if (cColumns.Count != 0)
                            {
                                double cValue;
                                foreach (DetailLoadColumn ColDetails in cColumns)
                                {
                                    // The row is read before the Type/Clearance test, so every
                                    // visible column name, those two included, must exist in the
                                    // data table or the indexer throws.
                                    var IsNumber = double.TryParse(cRow[ColDetails.ColumnTableName].ToString(), out cValue);
                                    if (ColDetails.ColumnTableName.ToUpper() != "TYPE" & ColDetails.ColumnTableName.ToUpper() != "CLEARANCE")
                                    {
                                        if (ColDetails.ColumnHeaderName.StartsWith("Tension Moment"))
                                        {
                                            cIsTensionMoment = true;
                                        }

                                        // Text path: a STRING or empty format, or a value that
                                        // does not parse as a number, is shown as-is, except that
                                        // an Owner of '<Undefined>' is shown blank.
                                        if (ColDetails.StringFormat == "STRING" || !IsNumber || ColDetails.StringFormat == string.Empty)
                                        {
                                            string cString;

                                            if (ColDetails.ColumnTableName.ToUpper() == "OWNER" & cRow[ColDetails.ColumnTableName].ToString() == "<Undefined>")
                                                cString = string.Empty;
                                            else
                                                cString = cRow[ColDetails.ColumnTableName].ToString();
                                            cDetailRow[i] = Cell(cString, ColDetails.ColumnSizeMultiplier, White, ColDetails.ColumnAlignment, SmallFont);
                                        }
                                        else
                                        {
                                            String cFormatted;

                                            switch (ColDetails.ColumnTableName)
                                            {
                                                case "SagNominal":
                                                case "SagMaximum":
                                                case "SagMinimum":
                                                    // Sag values go through InchesToFeet under the
                                                    // English convention; otherwise they are scaled by
                                                    // 0.01, so 250 with format 'F2' prints 2.50.
                                                    if (LanlaNex.PPLGridModel.Attribute.UnitsConvention == LanlaNex.PPLGridModel.Attribute.UNITS_CONVENTION.ENGLISH)
                                                        cFormatted = LanlaNex.PPLGridModel.Attribute.InchesToFeet(cValue).ToString(ColDetails.StringFormat);
                                                    else
                                                        cFormatted = (cValue * .01).ToString(ColDetails.StringFormat);
                                                    break;
                                                default:
                                                    cFormatted = cValue.ToString(ColDetails.StringFormat);
                                                    break;
                                            }
                                            cDetailRow[i] = Cell(cFormatted, ColDetails.ColumnSizeMultiplier, White, ColDetails.ColumnAlignment, SmallFont);
                                            // BlankIfZero clears the text after the cell is built,
                                            // so a zero shows as an empty cell rather than, say,
                                            // '0.00'.
                                            if (ColDetails.BlankIfZero && cValue == 0)
                                            {
                                                cFormatted = "";
                                                cDetailRow[i].cText = "";
                                            }
                                        }
                                        i = i + 1;
                                    }
                                }

                                // Dashes are applied to the finished row, keyed on the upper-cased
                                // table name and the row's Subtype.
                                ScrubDetails(cTable.TableName.Trim().ToUpper(), cDetailRow);

                                AddRow(cDetailRow);
                            }
                        }
                        // Totals come from the first row of the companion table named with a TOTAL
                        // suffix, and GUYBRACE tables never get a totals row.
                        DataTable TotalTable = cDataSet.Tables[cTable.TableName + "TOTAL"];
                        DataRow TotalRow = TotalTable.Rows[0];
                        if (TotalTable != null & TotalRow != null & cTable.TableName.ToUpper() != "GUYBRACE")
                        {
                            List<DetailLoadColumn> cColumnsMini = new List<DetailLoadColumn>();
                            cColumnsMini = GetVisibleColumnsByType(cTable.TableName + "TOTAL",RP);
                            if (cColumnsMini.Count > 0)
                            {
                                j = cColumnsMini.Count();
                                CellDefinition[] cTotalRow = new CellDefinition[j + 2];
                                // The leading blank cell spans the column count minus two, which
                                // counts columns, not multipliers. With a Tension Moment column,
                                // 'Totals:' goes in cell 1. Otherwise an empty cell comes first
                                // and the totals start one position later.
                                cTotalRow[0] = Cell(" ", cColumns.Count - 2, JustifyRight);
                                if (cIsTensionMoment)
                                {
                                    cTotalRow[1] = Cell("Totals:", Bold, JustifyRight, SmallFont);
                                    i = 2;
                                }
                                else
                                {
                                    cTotalRow[1] = Cell(String.Empty, JustifyCenter);
                                    cTotalRow[2] = Cell("Totals:", Bold, JustifyRight, SmallFont);
                                    i = 3;
                                }

                                foreach (DetailLoadColumn ColDetails in cColumnsMini)
                                {
                                    // A totals column whose name contains both 'Tension' and
                                    // 'Moment' is kept only when the table showed a Tension Moment
                                    // column; every other totals column is kept.
                                    if (!ColDetails.ColumnTableName.Contains("Tension") ||
                                        !ColDetails.ColumnTableName.Contains("Moment") || cIsTensionMoment)
                                    {
                                        // Each totals value must be stored as a double for the
                                        // cast. It prints with N0, so 1234.6 shows as 1,235 under
                                        // a culture that uses comma separators.
                                        double cNumber = (double)TotalRow[ColDetails.ColumnTableName];
                                        string cNumberOut = cNumber.ToString("N0");
                                        cTotalRow[i] = Cell(cNumberOut, ColDetails.ColumnSizeMultiplier, Yellow, JustifyRight, SmallFont, Bold);
                                        i++;
                                    }
                                }
                                AddRow(cTotalRow);
                            }
                        }
                        cCurrentTable.BottomPadding = Unit.FromInch(.0125);
                        cCurrentTable.TopPadding = Unit.FromInch(.0125);
                        // Draws a box around the whole table; for the first table, a second edge
                        // underlines row 0, which there is the caption row.
                        cCurrentTable.SetEdge(0, 0, cCurrentTable.Columns.Count, cCurrentTable.Rows.Count, Edge.Box, BorderStyle.Single, 1, Colors.Black);
                        if (IsFirstTable)
                        {
                            IsFirstTable = false;
                            cCurrentTable.SetEdge(0, 0, cCurrentTable.Columns.Count, 1, Edge.Bottom, BorderStyle.Single, 1, Colors.Black);
                        }
                        if (cIsTensionMoment)
                        {
                            // Boxes the last five columns of the last row, or four without Tension
                            // Moment. That row is the totals row when one was added and otherwise
                            // the last detail row.
                            cCurrentTable.SetEdge(cCurrentTable.Columns.Count - 5, cCurrentTable.Rows.Count - 1, 5, 1, Edge.Box, BorderStyle.Single, 1, Colors.Black);
                        }
                        else
                        {
                            cCurrentTable.SetEdge(cCurrentTable.Columns.Count - 4, cCurrentTable.Rows.Count - 1, 4, 1, Edge.Box, BorderStyle.Single, 1, Colors.Black);
                        }
                        FinalizeTable(20);
                        // An empty paragraph separates consecutive load tables.
                        cDocument.LastSection.AddParagraph("\n");
                    }
                }
            }
        }
        /// <summary>
        /// Case-sensitive name filter that leaves out any table whose name contains TOTAL, NODE or
        /// BEAM, such as 'POWEREQUIPTOTAL', which is still read as a totals source above.
        /// </summary>
        private bool IncludeTable(string pTableName)
        {
            if (pTableName.Contains("TOTAL")) return false;
            if (pTableName.Contains("NODE")) return false;
            if (pTableName.Contains("BEAM")) return false;

            return true;
        }

        /// <summary>
        /// Overwrites an existing cell with a centered '--'; the slot must already hold a
        /// CellDefinition.
        /// </summary>
        void MakeDash(CellDefinition[] pDetailItems, int pIndex)
        {
            pDetailItems[pIndex].cText = "--";
            pDetailItems[pIndex].cAllignment = ParagraphAlignment.Center;
        }
        /// <summary>
        /// Matches on the table-name prefix and on the upper-cased Subtype in cell 0. The fixed
        /// indexes require at least 12 cells in POWEREQUIP and GENERIC rows. For POWEREQUIP,
        /// subtypes starting with B dash cell 10, and all others dash cells 9 and 11.
        /// </summary>
        private void ScrubDetails(string pTable, CellDefinition[] pDetailItems)
        {
            string cType = pDetailItems[0].cText.ToUpper();
            if(pTable.StartsWith("POWEREQUIP"))
            {
                if (cType.StartsWith("B"))
                {
                    MakeDash(pDetailItems, 10);
                }
                else
                {
                    MakeDash(pDetailItems, 9);
                    MakeDash(pDetailItems, 11);
                }
            }
            else if(pTable.StartsWith("GENERIC"))
            {
                // For generic subtypes, a CYL prefix dashes 9 and 11, an IMP prefix dashes 8
                // through 11, and anything else dashes 10. Tables with other prefixes are left
                // unchanged.
                if (cType.StartsWith("CYL"))
                {
                    MakeDash(pDetailItems, 9);
                    MakeDash(pDetailItems, 11);
                }
                else if (cType.StartsWith("IMP"))
                {
                    MakeDash(pDetailItems, 8);
                    MakeDash(pDetailItems, 9);
                    MakeDash(pDetailItems, 10);
                    MakeDash(pDetailItems, 11);
                }
                else
                    MakeDash(pDetailItems, 10);
            }
        }
    }
}
