/*
 * Builds three summary tables for the pole report (per-owner loads with a totals row, notes, and
 * pole buckling) and picks which summary-table layout to use. Each builder follows the same
 * sequence on the shared cCurrentTable and cCurrentRow fields: CreateTable with a column count,
 * AddRow with Cell definitions, then padding and border edges, FinalizeTable, and a blank
 * paragraph on the document's last section. Because they share those fields, each table must be
 * fully built and finalized before the next one starts. In every row the cell spans add up to the
 * column count given to CreateTable.
 */
using System;
using System.Data;
using System.Linq;

using static LanlaNex.ReportItems;
using LanlaNex;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;

namespace MisaNia
{
    public partial class Report : ReportTemplate
    {
        /// <summary>
        /// Renders the per-owner load table from the "LoadSummaryByOwner" and
        /// "LoadSummaryByOwnerTotals" tables that MakeLoadSummaryByOwnerDatasets returns. Those
        /// column names are read directly, so a renamed or missing column fails here at run time.
        /// </summary>
        private void AddLoadSummaryByOwner(DataTable pElements, ReportParameters RP)
        {
            DataSet ds = MakeLoadSummaryByOwnerDatasets(pElements, RP);

            // Twelve columns: the owner name spans two and the ten numeric values take one each,
            // which matches the header and data rows below.
            CreateTable(ReportFont.cPageWidth, 12);

            cCurrentTable.Format.Font = StandardFont.Clone();
            cCurrentTable.Borders.Visible = false;

            String lcStr = "Load Summary by Owner  -  Reporting Angle Mode: "
                    + RP.Sum_Reporting_Angle_Type.ToString()
                    + "  -   Reporting Angle: "
                    + RP.Sum_Reporting_Angle.ToString("0.0")
                    + "°";

            AddRow(new CellDefinition[] { Cell(lcStr, 12, Colors.White, JustifyLeft, StandardFont, Bold) });

            // Hides every border of cCurrentRow except its bottom one. This runs after the title
            // row is added and before the header row.
            cCurrentRow.Borders.Visible = false;
            cCurrentRow.Borders.Bottom.Visible = true;
            AddRow(new CellDefinition[] { 
                Cell("", 2),
                Cell("Shear Load*\n(" + RP.Units_Load_Abrev+")", Bold, JustifyCenter),
                Cell("Applied Load\n(%)", Bold, JustifyCenter),
                Cell("Bending Moment\n(" + RP.Units_Moment_Abrev+")", Bold, JustifyCenter),
                Cell("Applied Moment\n(%)", Bold, JustifyCenter),
                Cell("Pole Capacity\n(%)", Bold, JustifyCenter),
                Cell("Bending Stress\n(+/- " +RP.Units_Press_Small+")", Bold, JustifyCenter),
                Cell("Vertical Load\n(" + RP.Units_Load_Abrev+")", Bold, JustifyCenter),
                Cell("Vertical Stress\n(" + RP.Units_Press_Small+")", Bold, JustifyCenter),
                Cell("Total Stress\n(" + RP.Units_Press_Small+")", Bold, JustifyCenter),
                Cell("Pole Capacity\n(%)", Bold, JustifyCenter)
            });
            // Turns borders back on for cCurrentRow after the header row is added, before any data
            // rows follow.
            cCurrentRow.Borders.Visible = true;

            // Each value is cast directly to double, so a DBNull or non-double column throws an
            // InvalidCastException. Math.Round uses banker's rounding by default before the format
            // is applied. PercentAppliedLoadSum is a fraction and is multiplied by 100, so 0.1234
            // becomes 12.34, rounds to 12.3 and shows "12.3". The other percentage columns are
            // printed as stored. A moment of 1234.56 rounds to 1235 and shows as "1,235" under
            // "N0".
            foreach (DataRow row in ds.Tables["LoadSummaryByOwner"].Rows)
            {
                AddRow(new CellDefinition[]
                {
                    Cell(row["ElementOwner"].ToString(), 2, JustifyLeft),
                    Cell(Math.Round((double)row["ShearLoadSum"],1).ToString("N0"), JustifyRight),
                    Cell(Math.Round((double)row["PercentAppliedLoadSum"] * 100,1).ToString("0.0"), JustifyRight),
                    Cell(Math.Round((double)row["BendingMomentSum"],0).ToString("N0"), Yellow, JustifyRight),
                    Cell(Math.Round((double)row["PercentAppliedMomentSum"],2).ToString("0.0"), JustifyRight),
                    Cell(Math.Round((double)row["PercentOfPoleMomentCapacitySum"],2).ToString("0.0"), Yellow, JustifyRight),
                    Cell(Math.Round((double)row["BendingStressSum"],1).ToString("N0"), Yellow, JustifyRight),
                    Cell(Math.Round((double)row["VerticalLoadSum"],0).ToString("N0"), JustifyRight),
                    Cell(Math.Round((double)row["VerticalStressSum"],0).ToString("N0"), JustifyRight),
                    Cell(Math.Round((double)row["TotalStressSum"],0).ToString("N0"), Yellow, JustifyRight),
                    Cell(Math.Round((double)row["PercentOfPoleStressCapacitySum"],1).ToString("0.0"), Yellow, JustifyRight)
                });
            }
            // Only the first totals row is read. If that table has no rows, the indexer throws
            // before the totals row is added.
            var row1 = ds.Tables["LoadSummaryByOwnerTotals"].Rows[0];

            CellDefinition[] lcCellDefinitionArray = new CellDefinition[11]
            {
                Cell("Totals:",Bold,2,JustifyLeft),
                Cell(Math.Round((double)row1["ShearLoadTotal"],1).ToString("N0"), JustifyRight),
                Cell(Math.Round((double)row1["PercentAppliedLoadTotal"] *100,2).ToString("0.0"), JustifyRight),
                Cell(Math.Round((double)row1["BendingMomentTotal"],0).ToString("N0"), Yellow, JustifyRight),
                Cell(Math.Round((double)row1["PercentOfAppliedMomentTotal"],2).ToString("0.0"), JustifyRight),
                Cell(Math.Round((double)row1["PercentOfPoleMomentCapacityTotal"],2).ToString("0.0"), Yellow, JustifyRight),
                Cell(Math.Round((double)row1["BendingStressTotal"],1).ToString("N0"), Yellow, JustifyRight),
                Cell(Math.Round((double)row1["VerticalLoadTotal"],0).ToString("N0"), JustifyRight),
                Cell(Math.Round((double)row1["VerticalStressTotal"],0).ToString("N0"), JustifyRight),
                Cell(Math.Round((double)row1["TotalStressTotal"],0).ToString("N0"), Yellow, JustifyRight),
                Cell(Math.Round((double)row1["PercentOfPoleStressCapacityTotal"],1).ToString("0.0"), Yellow, JustifyRight)};

            AddRow(lcCellDefinitionArray);

            cCurrentTable.BottomPadding = Unit.FromInch(0.03);
            cCurrentTable.TopPadding = Unit.FromInch(0.03);

            // Draws a box around the whole table, then a rule under row 0, then a rule above the
            // last row, which is the totals row because it was added last.
            cCurrentTable.SetEdge(0, 0, cCurrentTable.Columns.Count, cCurrentTable.Rows.Count,
                                    Edge.Box, BorderStyle.Single, 1, Colors.Black);
            //Header Line
            cCurrentTable.SetEdge(0, 0, cCurrentTable.Columns.Count,
                                    1, Edge.Bottom, BorderStyle.Single, 1, Colors.Black);
            //Totals Line
            cCurrentTable.SetEdge(0, cCurrentTable.Rows.Count - 1,
                                  cCurrentTable.Columns.Count, 1,
                                  Edge.Top, BorderStyle.Single, 1, Colors.Black);

            FinalizeTable(20);

            cDocument.LastSection.AddParagraph("\n");
        }

        /// <summary>
        /// Writes a notes table for rows whose Type is 'Notes'. Each note gets a header-style row
        /// with date, author and description, followed by its content.
        /// </summary>
        private void AddNotes(DataTable pElement)
        {
            string[] lcNoteLines;

            var lcNotesRows = pElement.Select("Type = 'Notes'");

            // With no notes, the method returns before CreateTable, so no empty table or blank
            // paragraph is added.
            if (lcNotesRows.Count() == 0)
                return;

            CreateTable(ReportFont.cPageWidth, 10);

            cCurrentTable.Borders.Visible = false;
            cCurrentTable.Format.Font = SmallFont.Clone();


            AddRow(new CellDefinition[] { Cell("Notes", 10, White, JustifyLeft, StandardFont, Bold) });

            // Date and Author take one column each and Description spans eight, for a total of
            // ten.
            AddRow(new CellDefinition[] { Cell("Date", Bold, White, JustifyCenter, SmallFont),
                                          Cell("Author", Bold, White, JustifyCenter, SmallFont),
                                          Cell("Description", Bold,  8, White, JustifyCenter, SmallFont)});
            cCurrentRow.Borders.Visible = true;

            foreach (var lcRow in lcNotesRows)
            {
                // Converts platform line breaks to "\n" before splitting, so Windows "\r\n" text
                // gives one entry per line. An empty note gives a single empty line.
                lcNoteLines = lcRow["NoteContents"].ToString().Replace(Environment.NewLine, "\n").Split('\n');

                AddRow(new CellDefinition[] { 
                    Cell(lcRow["NoteDate"].ToString(), White, JustifyLeft, SmallFont),
                    Cell(lcRow["NoteAuthor"].ToString(), White, JustifyLeft, SmallFont),
                    Cell(lcRow["Description"].ToString(),  8, White, JustifyLeft, SmallFont)});
                cCurrentRow.Borders.Visible = true;

                // SubType is parsed as a GUID. A non-GUID value, including the empty string from
                // DBNull, throws FormatException and falls to the catch, which prints the plain
                // text lines. Any exception from the lookup or from ToMigradoc also lands there.
                try
                {
                    var lcGuid = new Guid(lcRow["SubType"].ToString());
                    var lcNote = cPPLMain.FindElementByGuid(lcGuid, cPPLMain.cCurrentGroundlineElement) as PPLNotes;

                    // If the GUID parses but no PPLNotes element is found, neither branch runs, so
                    // only the date/author/description row appears for that note.
                    if (lcNote != null)
                    {
                        // if note was stored in db and can be retreived, use the PPLnote style (not dataset) to write to report
                        cCurrentRow = cCurrentTable.AddRow();
                        // MergeRight of 9 joins cell 0 with the nine cells to its right, so the
                        // rendered note spans all ten columns.
                        cCurrentRow[0].MergeRight = 9;
                        var lcParagraph = cCurrentRow[0].AddParagraph();
                        lcNote.ToMigradoc(lcParagraph);
                    }
                }
                catch
                {
                    // Write dataset stype note
                    foreach (var line in lcNoteLines)
                    {
                        AddRow(new CellDefinition[] { Cell(line, 10, White, JustifyLeft, SmallFont) });
                    }
                }
            }

            cCurrentTable.BottomPadding = Unit.FromInch(0.0125);
            cCurrentTable.TopPadding = Unit.FromInch(0.0125);
            // The box and the header edge are drawn only after all note rows exist, so Rows.Count
            // covers the whole table.
            cCurrentTable.SetEdge(0, 0, cCurrentTable.Columns.Count, cCurrentTable.Rows.Count,
                                    Edge.Box, BorderStyle.Single, 1, Colors.Black);
            //Header Line
            cCurrentTable.SetEdge(0, 0, cCurrentTable.Columns.Count, 1,
                                    Edge.Bottom, BorderStyle.Single, 1, Colors.Black);
            FinalizeTable(3);
            cDocument.LastSection.AddParagraph("\n");
        }

        /// <summary>
        /// Builds a one-row, fourteen-column buckling table from scalar values in ReportParameters
        /// rather than from a DataTable.
        /// </summary>
        private void AddPoleBuckling(ReportParameters RP)
        {

            CreateTable(ReportFont.cPageWidth, 14);
            cCurrentTable.Borders.Visible = false;
            cCurrentTable.Format.Font = SmallFont.Clone();

            AddRow(new CellDefinition[] { Cell("Pole Buckling", 14, White, JustifyLeft, StandardFont, Bold) });

            AddRow(new CellDefinition[] { 
                Cell("Buckling Constant", Bold, White, JustifyCenter, SmallFont),
                Cell("Buckling Column Height*\n(" + RP.Units_Len_Large_Abrev + ")", Bold, White, JustifyCenter, SmallFont),
                Cell("Buckling Section Height\n(% Buckling Col. Hgt.)", Bold, White, JustifyCenter, SmallFont),
                Cell("Buckling Section Diameter\n(" + RP.Units_Len_Small_Abrev + ")", Bold, White, JustifyCenter, SmallFont),
                Cell("Minimum Buckling Diameter at GL\n(" + RP.Units_Len_Small_Abrev + ")", Bold, White, JustifyCenter, SmallFont),
                Cell("Diameter at Tip\n(" + RP.Units_Len_Small_Abrev + ")", Bold, White, JustifyCenter, SmallFont),
                Cell("Diameter at GL\n(" + RP.Units_Len_Small_Abrev + ")", Bold, White, JustifyCenter, SmallFont),
                Cell("Modulus of Elasticity\n(" + RP.Units_Press_Small + ")", Bold, White, JustifyCenter, SmallFont),
                Cell("Pole Density\n(" + RP.Units_Density_Large_Abrev + ")", Bold, White, JustifyCenter, SmallFont),
                Cell("Ice Density\n(" + RP.Units_Density_Large_Abrev + ")", Bold, White, JustifyCenter, SmallFont),
                Cell("Pole Tip Height\n("  + RP.Units_Len_Large_Abrev + ")"  , Bold, White, JustifyCenter, SmallFont),
                Cell("Buckling Load Capacity at Height\n(" + RP.Units_Load_Abrev + ")", Bold, White, JustifyCenter, SmallFont),
                Cell("Buckling Load Applied at Height\n(" + RP.Units_Load_Abrev + ")", Bold, White, JustifyCenter, SmallFont),
                Cell("Buckling Load Factor of Safety", Bold, White, JustifyCenter, SmallFont)});
            cCurrentRow.Borders.Visible = true;

            string lcBucklingLoadAppliedAtHeight;
            string lcSafetyFactor;

            // A value of exactly zero is shown as "N/A" instead of "0". The safety factor below
            // follows the same rule.
            if (RP.Sum_Vertical_Buckling_Load != 0)
            {
                lcBucklingLoadAppliedAtHeight = (RP.Sum_Vertical_Buckling_Load).ToString("N0");
            }
            else
            {
                lcBucklingLoadAppliedAtHeight = "N/A";
            }

            if (RP.Sum_Vertical_Buckling_Margin_Of_Safety != 0)
            {
                lcSafetyFactor = (RP.Sum_Vertical_Buckling_Margin_Of_Safety).ToString("0.00");
            }
            else
            {
                lcSafetyFactor = "N/A";
            }

            // The fourteen cells line up with the fourteen header cells above. Only the
            // applied-load and safety-factor cells are highlighted and use StandardFont.
            CellDefinition[] cellDefs = new CellDefinition[14] 
            { 
                Cell((RP.Sum_Vertical_Buckling_Constant).ToString("0.00"), White, JustifyRight, SmallFont),
                Cell((RP.Sum_Vertical_Buckling_Column_Height).ToString("0.00"), White, JustifyRight, SmallFont),
                Cell((RP.Sum_Vertical_Buckling_Section_Pct_Column_Height).ToString("0.00"), White, JustifyRight, SmallFont),
                Cell((RP.Sum_Vertical_Buckling_Section_Diameter).ToString("0.00"), White, JustifyRight, SmallFont),
                Cell((RP.Sum_Vertical_Buckling_Min_GL_Diameter).ToString("0.00"), White, JustifyRight, SmallFont),
                Cell((RP.Pole_Circum_Tip / 3.14).ToString("0.00"), White, JustifyRight, SmallFont),
                Cell((RP.Pole_Effective_GL_Circumference / 3.14).ToString("0.00"), White, JustifyRight, SmallFont),
                Cell(RP.Pole_Modulus_Of_Elasticity.ToString("N0"), White, JustifyRight, SmallFont),
                Cell(RP.Pole_Density.ToString("0.00"), White, JustifyRight, SmallFont),
                Cell(RP.Pole_Ice_Density.ToString("0.00"), White, JustifyRight, SmallFont),
                Cell((RP.Pole_Actual_length - RP.Pole_SettingDepth).ToString("00.00"), White, JustifyRight, SmallFont),
                Cell(RP.Sum_Vertical_Buckling_Capacity.ToString("N0"), White, JustifyRight, SmallFont),
                Cell(lcBucklingLoadAppliedAtHeight, Yellow, JustifyRight, StandardFont),
                Cell(lcSafetyFactor, Yellow, JustifyRight, StandardFont)
            };
            AddRow(cellDefs);
            cCurrentTable.BottomPadding = Unit.FromInch(0.03);
            cCurrentTable.TopPadding = Unit.FromInch(0.03);
            cCurrentTable.SetEdge(0, 0, cCurrentTable.Columns.Count, cCurrentTable.Rows.Count,
                                    Edge.Box, BorderStyle.Single, 1, Colors.Black);

            FinalizeTable(20);
            cDocument.LastSection.AddParagraph("\n");
        }

        /// <summary>
        /// Chooses the summary layout from SubtypeIndex. Any value below 2, including negative
        /// values, uses the standard table, and 2 or higher uses the GO95 table.
        /// </summary>
        private void AddSummaryTable(ReportParameters ReportParameters,PPLPole pPole)
        {
            if (SubtypeIndex < 2)
            {
                StandardSummaryTable(ReportParameters, pPole);
            }
            else
            {
                GO95summaryTable(ReportParameters, pPole);
            }
        }
    }
}
