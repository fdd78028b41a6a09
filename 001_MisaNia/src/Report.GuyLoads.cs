/*
 * Builds the guy wire and brace loads table for the report from a DataTable with one row per guy.
 * The method creates a 15-column table, adds a bold header row whose unit labels come from the
 * ReportParameters, then adds one formatted row per guy and a totals row. The totals row comes
 * from DataTable.Compute sums of four load columns. The table is then boxed and finalized through
 * the shared cCurrentTable and cCurrentRow state, which CreateTable and AddRow set, so the calls
 * must run in this order.
 */
#region Using

using System;
using System.Linq;
using System.Data;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Shapes;
using MigraDocCore.DocumentObjectModel.Tables;
using static LanlaNex.ReportItems;
using PPL_CorvusImageViewer;

#endregion

namespace MisaNia
{
    public partial class Report : LanlaNex.ReportTemplate
    {
        #region Methods

        private void AddGuyLoadAndReactions(DataTable pGuy, ReportParameters RP)
        {
            // An empty guy table adds nothing to the document, not even a header. This return also
            // keeps the SUM computations below from running on no rows.
            if (pGuy.Rows.Count == 0) return;

            // The leading numbers passed to Cell (3, 2 and 10) act as spans: every row adds up to
            // these 15 columns. Header: 3+12; guy row: 2+1+12; totals: 10+1+4.
            CreateTable(ReportFont.cPageWidth, 15);
            cCurrentTable.Borders.Visible = false;
            cCurrentTable.Format.Font = SmallFont.Clone();

            AddRow(new CellDefinition[] {
                Cell("Guy Wire and Brace\n(Loads and Reactions)", 3, White, JustifyLeft, StandardFont, Bold),
                Cell("Elastic Modulus\n(" + RP.Units_Press_Small + ")", Bold, White, JustifyCenter, SmallFont),
                Cell("Rated Tensile Strength\n(" + RP.Units_Load_Abrev + ")", Bold, White, JustifyCenter, SmallFont),
                Cell("Guy Strength Factor", Bold, White, JustifyCenter, SmallFont),
                Cell("Allowable Tension\n(" + RP.Units_Load_Abrev + ")", Bold, White, JustifyCenter, SmallFont),
                Cell("Initial Tension\n(" + RP.Units_Load_Abrev + ")", Bold, White, JustifyCenter, SmallFont),
                Cell("Required Tension²\n(" + RP.Units_Load_Abrev + ")", Bold, White, JustifyCenter, SmallFont),
                Cell("Required Tension*² Applied\n(" + RP.Units_Load_Abrev + ")", Bold, White, JustifyCenter, SmallFont),
                Cell("Applied Tension³\n(" + RP.Units_Load_Abrev + ")", Bold, White, JustifyCenter, SmallFont),
                Cell("Vertical Load\n(" + RP.Units_Load_Abrev + ")", Bold, White, JustifyCenter, SmallFont),
                Cell("Shear Load In Guy Dir\n(" + RP.Units_Load_Abrev + ")", Bold, White, JustifyCenter, SmallFont),
                Cell("Shear Load At Report Angle\n(" + RP.Units_Load_Abrev + ")", Bold, White, JustifyCenter, SmallFont),
                Cell("Moment at GL³\n(" + RP.Units_Moment_Abrev + ")", Bold, White, JustifyCenter, SmallFont)
            });

            // cCurrentRow is the header row just added, so it gets visible borders even though
            // borders were turned off for the table above.
            cCurrentRow.Borders.Visible = true;

            foreach (DataRow nr in pGuy.Rows)
            {
                // Each field is unboxed with (double), so the column must hold a double; DBNull or
                // another numeric type throws InvalidCastException. Rounding to 2 places before N0
                // still shows whole numbers: 1234.567 becomes 1234.57, then "1,235". The strength
                // factor is rounded to 3 places and shown with 2: 0.6667 becomes 0.667, then
                // "0.67".
                AddRow(new CellDefinition[] {
                    Cell(nr["Description"].ToString(), 2, White, JustifyLeft, SmallFont),
                    Cell(nr["Type"].ToString(), White, JustifyLeft, SmallFont),
                    Cell(Math.Round((double)nr["ModulusOfElasticity"]).ToString("N0"), White, JustifyRight, SmallFont),
                    Cell(Math.Round((double)nr["RTSstrength"],2).ToString("N0"), White, JustifyRight, SmallFont),
                    Cell(Math.Round((double)nr["StrengthFacor"], 3).ToString("N2"), White, JustifyRight, SmallFont),
                    Cell(Math.Round((double)nr["TensionAllowable"], 2).ToString("N0"), White, JustifyRight, SmallFont),
                    Cell(Math.Round((double)nr["PreTension"], 2).ToString("N0"), White, JustifyRight, SmallFont),
                    Cell(Math.Round((double)nr["Capacity_Consumed_Max"], 2).ToString("N0"), White, JustifyRight, SmallFont),
                    Cell(Math.Round((double)nr["Capacity_Consumed"], 2).ToString("N0"), White, JustifyRight, SmallFont),
                    Cell(Math.Round((double)nr["TensionAppliedTotal"], 2).ToString("N0"), White, JustifyRight, SmallFont),
                    Cell(Math.Round((double)nr["TensionAppliedVertical"], 2).ToString("N0"), White, JustifyRight, SmallFont),
                    Cell(Math.Round((double)nr["TensionAppliedHorizontal"], 2).ToString("N0"), White, JustifyRight, SmallFont),
                    Cell(Math.Round((double)nr["TensionHorizontalResolved"], 2).ToString("N0"), White, JustifyRight, SmallFont),
                    Cell(Math.Round((double)nr["MomentSumAtGL"], 2).ToString("N0"), White, JustifyRight, SmallFont)
                });
            }

            // Compute returns an object. If every value in a column is null, the result is DBNull
            // and the cast fails.
            double totalVertical = (double)pGuy.Compute("SUM(TensionAppliedVertical)", "");
            double totalHorizontal = (double)pGuy.Compute("SUM(TensionAppliedHorizontal)", "");
            double totalResolved = (double)pGuy.Compute("SUM(TensionHorizontalResolved)", "");
            double totalMoment = (double)pGuy.Compute("SUM(MomentSumAtGL)", "");
            // The 10-column blank plus the "Totals:" cell puts the four sums under the vertical,
            // guy-direction shear, report-angle shear and moment columns.
            AddRow(new CellDefinition[] {
                Cell(string.Empty, 10, White, JustifyRight),
                Cell("Totals:", Bold, White, JustifyRight, SmallFont),
                Cell(Math.Round(totalVertical, 0).ToString("N0"), Yellow, JustifyRight, SmallFont),
                Cell(Math.Round(totalHorizontal,0).ToString("N0"), Yellow, JustifyRight, SmallFont),
                Cell(Math.Round(totalResolved,0).ToString("N0"), Yellow, JustifyRight, SmallFont),
                Cell(Math.Round(totalMoment, 0).ToString("N0"), Yellow, JustifyRight, SmallFont)
            });

            cCurrentTable.BottomPadding = Unit.FromInch(0.03);
            cCurrentTable.TopPadding = Unit.FromInch(0.03);
            cCurrentTable.SetEdge(0, 0, cCurrentTable.Columns.Count, cCurrentTable.Rows.Count, Edge.Box, BorderStyle.Single, (Unit)1, Colors.Black);
            // This draws a box around the last 5 cells of the last row. With 15 columns, that
            // covers columns 10 to 14: the "Totals:" label and the four yellow sums.
            cCurrentTable.SetEdge(cCurrentTable.Columns.Count - 5, cCurrentTable.Rows.Count - 1, 5, 1, Edge.Box, BorderStyle.Single, (Unit)1, Colors.Black);

            FinalizeTable(20);
            // The blank paragraph leaves space between this table and the content that follows.
            cDocument.LastSection.AddParagraph("\n");
        }
        #endregion Methods
    }
}
