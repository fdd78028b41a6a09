/*
 * Builds the groundline load summary table of a pole report. MakeGroundLineLoadSummaryTable groups
 * the element rows by type, sums their loads, moments and stresses, and returns a DataSet with one
 * row per type plus a single pole-total row. AddGroundLineLoadSummary writes those sums into a
 * MigraDoc table through the shared cCurrentTable and cCurrentRow fields, which it reads right
 * after CreateTable and after each AddRow. After the body and total rows it adds a reserve
 * capacity row, built from the allowable groundline moment and stress in the report parameters,
 * and then draws the outer box and the divider lines.
 */
using System;
using System.Linq;
using LanlaNex;
using System.Drawing;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using System.Data;

namespace MisaNia
{
	public partial class Report : ReportTemplate
	{
		/// <summary>
		/// Renders the summary as a header row, a column title row, one row per element type, a
		/// Pole Load total row and a Pole Reserve Capacity row. Only the two last rows get the top
		/// rule from SetEdge, so the footer rows must stay last. The values come from
		/// MakeGroundLineLoadSummaryTable, read by column name, so the column names in both methods
		/// must match.
		/// </summary>
		private void AddGroundLineLoadSummary(DataTable pElement, LanlaNex.ReportItems.ReportParameters RP)
		{
			CreateTable(ReportFont.cPageWidth, 12);
			cCurrentTable.Borders.Visible = false;
			// Clone gives the table its own Font object, so later changes to the table format do
			// not alter the shared StandardFont.
			cCurrentTable.Format.Font = StandardFont.Clone();
			DataSet GLSummaryDataSet = MakeGroundLineLoadSummaryTable(pElement, RP);

			//Header
			string Text = "Groundline Load Summary  -  Reporting Angle Mode: " + RP.Sum_Reporting_Angle_Type.ToString() + "  -   Reporting Angle: " + RP.Sum_Reporting_Angle.ToString("0.0") + "°";
			AddRow(
				Cell(Text, 12, MigraDocCore.DocumentObjectModel.Colors.White, JustifyLeft, StandardFont, Bold));
			// Hiding all borders and then showing only the bottom one leaves a single underline
			// under the header text.
			cCurrentRow.Borders.Visible = false;
			cCurrentRow.Borders.Bottom.Visible = true;
			//First Title
			AddRow(
				Cell("", 2),
				Cell("Shear Load*\n(" + RP.Units_Load_Abrev + ")", Bold, JustifyCenter),
				Cell("Applied Load\n(%)", Bold, JustifyCenter),
				Cell("Bending Moment\n(" + RP.Units_Moment_Abrev + ")", Bold, JustifyCenter),
				Cell("Applied Moment\n(%)", Bold, JustifyCenter),
				Cell("Pole Capacity\n(%)", Bold, JustifyCenter),
				Cell("Bending Stress\n(+/- " + RP.Units_Press_Small + ")", Bold, JustifyCenter),
				Cell("Vertical Load\n(" + RP.Units_Load_Abrev + ")", Bold, JustifyCenter),
				Cell("Vertical Stress\n(" + RP.Units_Press_Small + ")", Bold, JustifyCenter),
				Cell("Total Stress\n(" + RP.Units_Press_Small + ")", Bold, JustifyCenter),
				Cell("Pole Capacity\n(%)", Bold, JustifyCenter)
				);
			cCurrentRow.Borders.Visible = false;
			cCurrentRow.Borders.Bottom.Visible = true;
			//Body
			foreach (DataRow element in GLSummaryDataSet.Tables["GLElementsSummary"].Rows)
			{
				// A group whose label comes out as "Anchors" is not shown, but
				// MakeGroundLineLoadSummaryTable still counts it in the pole totals. The Pole Load
				// row can then differ from the sum of the rows shown above it.
				if (element["ElementType"].ToString() != "Anchors")
				{
					// PercentAppliedLoadSum is stored as a fraction and scaled by 100 here, while
					// the moment and capacity percentages arrive already in percent. N0 prints
					// whole numbers with group separators, so the rounding to one place only
					// matters for the "0.0" columns.
					AddRow(
						Cell(element["ElementType"].ToString(), 2, JustifyLeft),
						Cell(Math.Round((double)element["ShearLoadSum"], 1).ToString("N0"), JustifyRight),
						Cell(Math.Round((double)element["PercentAppliedLoadSum"] * 100, 1).ToString("0.0"), JustifyRight),
						Cell(Math.Round((double)element["BendingMomentSum"], 0).ToString("N0"), Yellow, JustifyRight),
						Cell(Math.Round((double)element["PercentAppliedMomentSum"], 2).ToString("0.0"), JustifyRight),
						Cell(Math.Round((double)element["PercentOfPoleMomentCapacitySum"], 2).ToString("0.0"), Yellow, JustifyRight),
						Cell(Math.Round((double)element["BendingStressSum"], 1).ToString("N0"), Yellow, JustifyRight),
						Cell(Math.Round((double)element["VerticalLoadSum"], 0).ToString("N0"), JustifyRight),
						Cell(Math.Round((double)element["VerticalStressSum"], 0).ToString("N0"), JustifyRight),
						Cell(Math.Round((double)element["TotalStressSum"], 0).ToString("N0"), Yellow, JustifyRight),
						Cell(Math.Round((double)element["PercentOfPoleStressCapacitySum"], 1).ToString("0.0"), Yellow, JustifyRight)
						);
				}
			}

			//Footer
			DataRow total = GLSummaryDataSet.Tables["GLPoleSummary"].Rows[0];
			// Reads the only row of GLPoleSummary. The applied load fraction is again scaled by
			// 100, so with type sums of 300 and 100 the fractions 0.75 and 0.25 add to 1.0 and
			// print as 100.0.
			AddRow(
				Cell("Pole Load", 2, JustifyLeft),
				Cell(Math.Round((double)total["ShearLoadTotal"], 1).ToString("N0"), JustifyRight),
				Cell(Math.Round((double)total["PercentAppliedLoadTotal"] * 100, 2).ToString("0.0"), JustifyRight),
				Cell(Math.Round((double)total["BendingMomentTotal"], 0).ToString("N0"), Yellow, JustifyRight),
				Cell(Math.Round((double)total["PercentOfAppliedMomentTotal"], 2).ToString("0.0"), JustifyRight),
				Cell(Math.Round((double)total["PercentOfPoleMomentCapacityTotal"], 2).ToString("0.0"), Yellow, JustifyRight),
				Cell(Math.Round((double)total["BendingStressTotal"], 1).ToString("N0"), Yellow, JustifyRight),
				Cell(Math.Round((double)total["VerticalLoadTotal"], 0).ToString("N0"), JustifyRight),
				Cell(Math.Round((double)total["VerticalStressTotal"], 0).ToString("N0"), JustifyRight),
				Cell(Math.Round((double)total["TotalStressTotal"], 0).ToString("N0"), Yellow, JustifyRight),
				Cell(Math.Round((double)total["PercentOfPoleStressCapacityTotal"], 1).ToString("0.0"), Yellow, JustifyRight)
				);

			//Reserve Capacity
			double MomentReserveCapacity = (double)RP.Pole_Allowable_Moment_GL - (double)total["BendingMomentTotal"];
			// The reserve is the remainder up to 100 percent. For example, a pole at 75.0 percent
			// of moment capacity shows a reserve of 25.0. Both values go on negative once the
			// total passes the allowable value.
			double PercentMomentReserveCapacity = 100.0 - (double)total["PercentOfPoleMomentCapacityTotal"];

			double StressReserveCapacity = (double)RP.Pole_Allowable_Stress_GL - (double)total["BendingStressTotal"];
			// Total stress has its own reserve column, measured against the same allowable
			// groundline stress as bending stress.
			double TotalStressReserveCapacity = (double)RP.Pole_Allowable_Stress_GL - (double)total["TotalStressTotal"];
			double PercentStressReserveCapacity = 100.0 - (double)total["PercentOfPoleStressCapacityTotal"];

			// Empty Cell() calls keep the reserve values under their matching title columns. The
			// reserve values are formatted directly, without Math.Round.
			AddRow(
				Cell("Pole Reserve Capacity", 2, JustifyLeft),
				Cell(),
				Cell(),
				Cell(MomentReserveCapacity.ToString("N0"), Yellow, JustifyRight),
				Cell(),
				Cell(PercentMomentReserveCapacity.ToString("0.0"), Yellow, JustifyRight),
				Cell(StressReserveCapacity.ToString("N0"), Yellow, JustifyRight),
				Cell(),
				Cell(),
				Cell(TotalStressReserveCapacity.ToString("N0"), Yellow, JustifyRight),
				Cell(PercentStressReserveCapacity.ToString("0.0"), Yellow, JustifyRight)
				);

			cCurrentTable.BottomPadding = MigraDocCore.DocumentObjectModel.Unit.FromInch(0.03);
			cCurrentTable.TopPadding = MigraDocCore.DocumentObjectModel.Unit.FromInch(0.03);
			// These borders draw a vertical rule between the seventh and eighth columns. With the
			// label spanning two columns, it falls between the moment-based Pole Capacity column
			// and the Bending Stress column.
			cCurrentTable.Columns[6].Borders.Right.Visible = true;
			cCurrentTable.Columns[7].Borders.Left.Visible = true;
			cCurrentTable.SetEdge(0, 0, cCurrentTable.Columns.Count, cCurrentTable.Rows.Count, Edge.Box, BorderStyle.Single, 1, Colors.Black);
			// Draws a rule over the last two rows, the Pole Load and Pole Reserve Capacity rows,
			// to set them apart from the per-type body.
			cCurrentTable.SetEdge(0, cCurrentTable.Rows.Count - 2, cCurrentTable.Columns.Count, 2, Edge.Top, BorderStyle.Single, 1, Colors.Black);

			FinalizeTable(20);
			// The empty paragraph leaves a gap between this table and the content that follows.
			cDocument.LastSection.AddParagraph("\n");
		}

		/// <summary>
		/// Returns a DataSet with two tables. GLElementsSummary holds one row per element type, and
		/// GLPoleSummary holds exactly one row of totals across all kept types. The query is a
		/// deferred LINQ expression, so each Select(...).Sum() and the final foreach regroup
		/// pElement again.
		/// </summary>
		private DataSet MakeGroundLineLoadSummaryTable(DataTable pElement, LanlaNex.ReportItems.ReportParameters RP)
		{
			DataSet GLSummaryDataSet = new DataSet();
			DataTable GLSummaryTable = GLSummaryDataSet.Tables.Add("GLElementsSummary");
			DataTable PoleSummaryTable = GLSummaryDataSet.Tables.Add("GLPoleSummary");

			GLSummaryTable.Columns.Add("ElementType", typeof(string));
			GLSummaryTable.Columns.Add("ShearLoadSum", typeof(double));
			GLSummaryTable.Columns.Add("PercentAppliedLoadSum", typeof(double));
			GLSummaryTable.Columns.Add("BendingMomentSum", typeof(double));
			GLSummaryTable.Columns.Add("PercentAppliedMomentSum", typeof(double));
			GLSummaryTable.Columns.Add("PercentOfPoleMomentCapacitySum", typeof(double));
			GLSummaryTable.Columns.Add("BendingStressSum", typeof(double));
			GLSummaryTable.Columns.Add("VerticalLoadSum", typeof(double));
			GLSummaryTable.Columns.Add("VerticalStressSum", typeof(double));
			GLSummaryTable.Columns.Add("TotalStressSum", typeof(double));
			GLSummaryTable.Columns.Add("PercentOfPoleStressCapacitySum", typeof(double));

			PoleSummaryTable.Columns.Add("ShearLoadTotal", typeof(double));
			PoleSummaryTable.Columns.Add("PercentAppliedLoadTotal", typeof(double));
			PoleSummaryTable.Columns.Add("BendingMomentTotal", typeof(double));
			PoleSummaryTable.Columns.Add("PercentOfAppliedMomentTotal", typeof(double));
			PoleSummaryTable.Columns.Add("PercentOfPoleMomentCapacityTotal", typeof(double));
			PoleSummaryTable.Columns.Add("BendingStressTotal", typeof(double));
			PoleSummaryTable.Columns.Add("VerticalLoadTotal", typeof(double));
			PoleSummaryTable.Columns.Add("VerticalStressTotal", typeof(double));
			PoleSummaryTable.Columns.Add("TotalStressTotal", typeof(double));
			PoleSummaryTable.Columns.Add("PercentOfPoleStressCapacityTotal", typeof(double));

			// Unset, Notes, NodeJunction, Beam and Node rows are dropped before grouping.
			// Field<double> does not accept DBNull, so each kept row needs numbers in all the
			// summed columns.
			var query = from element in pElement.AsEnumerable()
									where element.Field<string>("Type") != "Unset" &&
												element.Field<string>("Type") != "Notes" &&
												element.Field<string>("Type") != "NodeJunction" &&
												element.Field<string>("Type") != "Beam" &&
												element.Field<string>("Type") != "Node"
									group element by element.Field<string>("Type") into g
									select new
									{
										Type = g.Key,
										ShearLoadSum = g.Sum(element => element.Field<double>("ShearLoad")),
										BendingMomentSum = g.Sum(element => element.Field<double>("MomentSumAtGL")),
										PercentOfPoleMomentCapacitySum = g.Sum(element => element.Field<double>("PercentPoleMomentCapacity")),
										BendingStressSum = g.Sum(element => element.Field<double>("BendingStress")),
										VerticalLoadSum = g.Sum(element => element.Field<double>("VerticalLoad")),
										VerticalStressSum = g.Sum(element => element.Field<double>("VerticalStress")),
										TotalStressSum = g.Sum(element => element.Field<double>("TotalStress")),
										PercentOfPoleStressCapacitySum = g.Sum(element => element.Field<double>("PercentPoleStressCapacity"))
									};

			double PoleShearLoadTotal = query.Select(sum => sum.ShearLoadSum).Sum();
			// Each group's share of the total shear. With sums of 300 and 100, this gives 0.75 +
			// 0.25 = 1.0, and 0/0 gives NaN when the total shear is zero.
			double PercentShearLoadTotal = query.Select(sum => sum.ShearLoadSum / PoleShearLoadTotal).Sum();
			double PoleMomentTotal = query.Select(sum => sum.BendingMomentSum).Sum();
			double PercentOfPoleMomentCapacityTotal = query.Select(sum => sum.PercentOfPoleMomentCapacitySum).Sum();
			// This repeats the sum in PoleMomentTotal, so the two values are always equal.
			double PoleGrandMomentTotal = query.Select(sum => sum.BendingMomentSum).Sum();
			double PoleBendingStressTotal = query.Select(sum => sum.BendingStressSum).Sum();
			double PoleVerticalLoadTotal = query.Select(sum => sum.VerticalLoadSum).Sum();
			double PoleVerticalStressTotal = query.Select(sum => sum.VerticalStressSum).Sum();
			double PoleTotalStressTotal = query.Select(sum => sum.TotalStressSum).Sum();
			double PercentOfPoleStressCapacityTotal = query.Select(sum => sum.PercentOfPoleStressCapacitySum).Sum();

			DataRow dr = PoleSummaryTable.Rows.Add();
			dr["ShearLoadTotal"] = PoleShearLoadTotal;
			dr["PercentAppliedLoadTotal"] = PercentShearLoadTotal;
			dr["BendingMomentTotal"] = PoleMomentTotal;
			// Because PoleMomentTotal equals PoleGrandMomentTotal, this stores 100 for any nonzero
			// moment total and NaN when the total is 0.
			dr["PercentOfAppliedMomentTotal"] = (PoleMomentTotal / PoleGrandMomentTotal) * 100;
			dr["PercentOfPoleMomentCapacityTotal"] = PercentOfPoleMomentCapacityTotal;
			dr["BendingStressTotal"] = PoleBendingStressTotal;
			dr["VerticalLoadTotal"] = PoleVerticalLoadTotal;
			dr["VerticalStressTotal"] = PoleVerticalStressTotal;
			dr["TotalStressTotal"] = PoleTotalStressTotal;
			dr["PercentOfPoleStressCapacityTotal"] = PercentOfPoleStressCapacityTotal;

			// Element rows are added in the order the groups first appear in pElement, and that
			// order is the order the report prints them.
			foreach (var sum in query)
			{
				DataRow d = GLSummaryTable.Rows.Add();
				string ElementType = "";
				// The match is case-insensitive, so "WoodPole" becomes "Pole". Any other type gets
				// an "s" appended, so "Guy" becomes "Guys" and "Anchor" becomes the "Anchors"
				// label that the renderer skips.
				switch (sum.Type.ToUpper())
				{
					case "WOODPOLE":
						ElementType = "Pole";
						break;
					default:
						ElementType = sum.Type + "s";
						break;
				}

				d["ElementType"] = ElementType;
				d["ShearLoadSum"] = sum.ShearLoadSum;
				d["PercentAppliedLoadSum"] = sum.ShearLoadSum / PoleShearLoadTotal;
				d["BendingMomentSum"] = sum.BendingMomentSum;
				// Unlike PercentAppliedLoadSum, this share is multiplied by 100 here. For example,
				// a type with 200 of a 1000 total moment stores 20.
				d["PercentAppliedMomentSum"] = sum.BendingMomentSum / PoleGrandMomentTotal * 100;
				d["PercentOfPoleMomentCapacitySum"] = sum.PercentOfPoleMomentCapacitySum;
				d["BendingStressSum"] = sum.BendingStressSum;
				d["VerticalLoadSum"] = sum.VerticalLoadSum;
				d["VerticalStressSum"] = sum.VerticalStressSum;
				d["TotalStressSum"] = sum.TotalStressSum;
				d["PercentOfPoleStressCapacitySum"] = sum.PercentOfPoleStressCapacitySum;
			}

			return GLSummaryDataSet;
		}
	}
}
