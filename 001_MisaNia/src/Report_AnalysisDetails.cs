/*
 * Builds three guy-system tables for a pole report with MigraDoc: an anchor/rod load summary, a
 * nested anchor, guy and strut capacity summary, and a per-guy wire detail table. Each method
 * reads rows from a DataTable the caller passes in and returns early when there is nothing to
 * show. Otherwise each follows the same order on shared report state: CreateTable prepares
 * cCurrentTable, AddRow appends rows, borders are turned on through cCurrentRow after selected
 * rows, and padding and box edges are set before FinalizeTable. A blank paragraph is then added to
 * the last section of cDocument. The combined table computes capacity percentages as load over
 * allowable capacity times 100, and colours and names them against thresholds from the current
 * pole's environment.
 */
using System;
using System.Data;
using LanlaNex;
using static LanlaNex.ReportItems;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Fields;
using MigraDocCore.DocumentObjectModel.Shapes;
using MigraDocCore.DocumentObjectModel.Shapes.Charts;
using MigraDocCore.DocumentObjectModel.Tables;
using MigraDocCore.DocumentObjectModel.Visitors;
using PPL_CorvusImageViewer;

namespace MisaNia
{
    public partial class Report : ReportTemplate
    {

        /// <summary>
        /// Writes one row per anchor with strength, allowable, maximum and MCU loads, and the
        /// maximum required capacity percent. The table uses 13 columns: a 3-wide description plus
        /// ten single cells, in both the header and the data rows.
        /// </summary>
        private void AddGuyAnchorRodLoadSummary(DataTable pAnchor, ReportParameters RP)
        {
            // An empty anchor table adds nothing, not even the trailing blank paragraph.
            if (pAnchor.Rows.Count == 0) return;

            this.CreateTable(ReportFont.cPageWidth, 13);

            this.cCurrentTable.Borders.Visible = false;
            // Assigns a clone so the table gets its own Font object rather than the shared
            // SmallFont instance.
            this.cCurrentTable.Format.Font = this.SmallFont.Clone();

            this.AddRow(new CellDefinition[] {
                    this.Cell("Anchor/Rod Load Summary ", 3, this.White, this.JustifyLeft, this.StandardFont, this.Bold),
                    this.Cell("Owner", this.Bold, this.White, this.JustifyCenter, this.SmallFont),
                    this.Cell("Rod Length AGL\n(" + RP.Units_Len_Small_Abrev + ")", this.Bold, this.White, this.JustifyCenter, this.SmallFont),
                    this.Cell("Lead Length\n(" + RP.Units_Len_Large_Abrev + ")", this.Bold, this.White, this.JustifyCenter, this.SmallFont),
                    this.Cell("Lead Angle\n(deg)", this.Bold, this.White, this.JustifyCenter, this.SmallFont),
                    this.Cell("Strength of Assembly\n(" + RP.Units_Load_Abrev + ")", this.Bold, this.White, this.JustifyCenter, this.SmallFont),
                    this.Cell("Anchor/Rod Strength Factor", this.Bold, this.White, this.JustifyCenter, this.SmallFont),
                    this.Cell("Allowable Load\n(" + RP.Units_Load_Abrev + ")", this.Bold, this.White, this.JustifyCenter, this.SmallFont),
                    this.Cell("Max Load²\n(" + RP.Units_Load_Abrev + ")", this.Bold, this.White, this.JustifyCenter, this.SmallFont),
                    this.Cell("Load at Pole MCU³\n(" + RP.Units_Load_Abrev + ")", this.Bold, this.White, this.JustifyCenter, this.SmallFont),
                    this.Cell("Max Required Capacity² (%)", this.Bold, this.White, this.JustifyCenter, this.SmallFont),
            });

            // Runs right after the header AddRow, so it switches on borders for the header row
            // only; data rows keep the table's hidden borders.
            this.cCurrentRow.Borders.Visible = true;

            foreach (DataRow dr in pAnchor.Rows)
            {
                string sResult;

                // The "Strength of Assembly" cell shows the weaker of rod and holding strength.
                // For example, rod 16000 and holding 12000 gives "12,000". Equal values take this
                // branch, which prints the same number.
                if ((double)dr["RodStrength"] <= (double)dr["HoldingStrength"]) 
                {
                    sResult = Math.Round((double)dr["RodStrength"], 0).ToString("N0");
                }
                else 
                {
                    sResult = Math.Round((double)dr["HoldingStrength"], 0).ToString("N0");
                }

                string sOwner;

                // The comparison uses ToUpper, so "<undefined>" in any casing prints as a blank
                // owner cell. Any other owner prints as ScrubOwner returns it.
                if(ScrubOwner(dr["Owner"].ToString()).ToUpper() == "<UNDEFINED>")
                {
                    sOwner = "";
                }
                else
                {
                    sOwner = ScrubOwner(dr["Owner"].ToString());
                }


                // Percent of allowable capacity used at maximum load. For example, 4500 over 6000
                // gives 75.0. Because this is double division, a zero allowable gives Infinity or
                // NaN rather than an exception.
                double dblGuy = Math.Round(100 * (double)dr["Capacity_Consumed_Max"] / (double)dr["Capacity_Allowable"], 1);


                this.AddRow(new CellDefinition[] {
                        this.Cell(dr["Description"].ToString(), 3, this.White, this.JustifyLeft, this.SmallFont),
                        this.Cell(sOwner, this.White, this.JustifyLeft, this.SmallFont),
                        this.Cell(Math.Round((double)dr["RodLengthAGL"], 2).ToString("0.00"), this.White, this.JustifyRight, this.SmallFont),
                        this.Cell(Math.Round((double)dr["Offset"], 2).ToString("0.00"), this.White, this.JustifyRight, this.SmallFont),
                        this.Cell(Math.Round((double)dr["Angle"], 1).ToString("0.0"), this.White, this.JustifyRight, this.SmallFont),
                        this.Cell(sResult, this.White, this.JustifyRight, this.SmallFont),
                        this.Cell(Math.Round((double)dr["StrengthFactor"], 2).ToString("0.00"), this.White, this.JustifyRight, this.SmallFont),
                        this.Cell(Math.Round((double)dr["Capacity_Allowable"],0).ToString("N0"), this.White, this.JustifyRight, this.SmallFont),
                        this.Cell(Math.Round((double)dr["Capacity_Consumed_Max"],0).ToString("N0"), this.White, this.JustifyRight, this.SmallFont),
                        this.Cell(Math.Round((double)dr["Capacity_Consumed"],0).ToString("N0"), this.White, this.JustifyRight, this.SmallFont),
                        this.Cell(Math.Round(dblGuy,1).ToString("0.0"), this.White, this.JustifyRight, this.SmallFont)
                });
            }

            // Padding, the outer box and FinalizeTable are applied only after every row exists,
            // since SetEdge spans the current Rows.Count.
            this.cCurrentTable.BottomPadding = Unit.FromInch(0.03);
            this.cCurrentTable.TopPadding = Unit.FromInch(0.03);
            this.cCurrentTable.SetEdge(0, 0, this.cCurrentTable.Columns.Count, this.cCurrentTable.Rows.Count, Edge.Box, BorderStyle.Single, 1, MigraDocCore.DocumentObjectModel.Colors.Black);
            this.FinalizeTable(20);

            // Leaves vertical space after the table in the document's last section.
            this.cDocument.LastSection.AddParagraph("\n");
        }

        #region "Final Assembly"


        /// <summary>
        /// Lists each anchor, then the guys attached to it indented under it, then each guy's
        /// struts indented further. Every row shows a nominal capacity percent at the MCU wind
        /// angle and a maximum-load percent with its wind angle. A final row names the worst
        /// percent across all components. The table has 11 columns.
        /// </summary>
        private void AddGuyAndAnchorTable(DataTable pAnchors, DataTable pGuys, DataTable pStruts, ReportParameters RP)
        {
            // The environment values are subtracted from 100 to get the percent limits passed to
            // the colour and name helpers. For example, a threshold value of 10 gives a limit of
            // 90.
            var defTolerance = 100 - cPPLMain.CurrentPoleLoadInfo.cLAC.cEnvironment.GetValueDouble("Guy Inadequate Thresh");
            var defAtCapacity = 100 - cPPLMain.CurrentPoleLoadInfo.cLAC.cEnvironment.GetValueDouble("Guy At Cap Thresh");
            var defNearCapacity = 100 - cPPLMain.CurrentPoleLoadInfo.cLAC.cEnvironment.GetValueDouble("Guy Near Cap Thresh");

            // The thresholds are read before this check. Guy rows are written only inside the
            // anchor loop, so guys with no anchors give only the header and a summary row built
            // from zeros.
            if (pAnchors.Rows.Count == 0 && pGuys.Rows.Count == 0) return;

            this.CreateTable(ReportFont.cPageWidth, 11);

            this.cCurrentTable.Borders.Visible = false;

            // Group header: 7 columns for the component description and geometry, then two
            // 2-column groups for the worst-wind-angle load and the individual maximum load.
            this.AddRow(new CellDefinition[] {
                    this.Cell("Guy System Component Summary", this.Bold, 7, this.JustifyLeft),
                    this.Cell("Load From Worst Wind Angle on Pole", this.Bold, 2, this.JustifyCenter),
                    this.Cell("Individual Maximum Load", this.Bold, 2, this.JustifyCenter)});
            this.cCurrentRow.Borders.Visible = true;

            this.AddRow(new CellDefinition[] {
                    this.Cell("Description", this.Bold, this.JustifyLeft, 4),
                    this.Cell("Lead Length (" + RP.Units_Len_Large_Abrev + ")",this.Bold, this.JustifyCenter),
                    this.Cell("Lead Angle (deg)", this.Bold, this.JustifyCenter),
                    this.Cell("Height\n(" + RP.Units_Len_Large_Abrev + ")", this.Bold, this.JustifyCenter),
                    this.Cell("Nominal Capacity (%)", this.Bold, this.Yellow, this.JustifyCenter),
                    this.Cell("Wind Angle (deg)", this.Bold, this.JustifyCenter),
                    this.Cell("Max Load Capacity (%)", this.Bold, this.Yellow, this.JustifyCenter),
                    this.Cell("Wind Angle (deg)", this.Bold, this.JustifyCenter)
            });

            this.cCurrentRow.Borders.Visible = true;

            // Running maxima per component kind, in both nominal and maximum-load forms. They feed
            // the System Capacity Summary row.
            double dblMaxContribution = 0, dblMaxContributionMax = 0;
            double dblMaxUsableStrutCapacity = 0, dblMaxUsableStrutCapacityMax = 0;
            double dblMaxUsableGuyCapacity = 0, dblMaxUsableGuyCapacityMax = 0;
            // Five no-break spaces indent guy rows one step and strut rows two steps under their
            // anchor.
            String strSpaces = new String('\xA0', 5);
            String strRightTriangle = "▶ ";
            String strCircle = "● ";
            String strCircle2 = "○ ";

            // Anchor, Rod and Plate.
            foreach (DataRow drAnchor in pAnchors.Rows)
            {
                double dblUsableLoad = (double)drAnchor["Capacity_Consumed"];
                double dblUsableLoadMax = (double)drAnchor["Capacity_Consumed_Max"];
                double dblUsableCapacity = (double)drAnchor["Capacity_Allowable"];
                // Nominal and maximum percent share the same allowable capacity. For example, 3000
                // and 4800 over 6000 give 50.0 and 80.0.
                double dblContribution = dblUsableLoad / dblUsableCapacity * 100;
                double dblContributionMax = dblUsableLoadMax / dblUsableCapacity * 100;

                dblMaxContribution = Math.Max(dblContribution, dblMaxContribution);
                dblMaxContributionMax = Math.Max(dblContributionMax, dblMaxContributionMax);

                //Find all the guys connected to this anchor, and get the average wind angle from them.
                string strAnchorGuid = drAnchor["Guid"].ToString();
                // The average wind angle counts guys whose GuidOfAnchor string equals this
                // anchor's Guid. The guy rows below are instead chosen by element parent or merged
                // anchor.
                int nGuyFound = 0;
                double dblAvgWindAngle = 0;

                foreach (DataRow drGuy in pGuys.Rows)
                {
                    if (drGuy["GuidOfAnchor"].ToString() != strAnchorGuid) continue;

                    dblAvgWindAngle = dblAvgWindAngle + (double)drGuy["Wind_Angle"];
                    nGuyFound++;
                }

                // Keeps the divisor at least 1, so an anchor with no matching guys shows an
                // average wind angle of 0.0 instead of dividing by zero.
                nGuyFound = Math.Max(1, nGuyFound);

                // Offset is rounded to 2 places but formatted "0.0", so one decimal is shown. The
                // Height cell is left blank for anchors.
                this.AddRow(new CellDefinition[] {
                        this.Cell(strRightTriangle + drAnchor["Description"].ToString(), 4,this.JustifyLeft),
                        this.Cell(Math.Round((double)drAnchor["Offset"], 2).ToString("0.0"),this.JustifyRight),
                        this.Cell(Convert.ToDouble(drAnchor["Angle"]).ToString("0.0"), this.JustifyRight),
                        this.Cell("", this.JustifyRight),
                        this.Cell(Math.Round(dblContribution, 2).ToString("0.0"), this.Yellow, this.JustifyRight, this.StandardFont, this.Bold,
                                  this.GetColorFromValueAndTolerance(dblContribution,defNearCapacity,defAtCapacity,defTolerance)),
                        this.Cell(RP.Sum_MCU_Wind_Angle.ToString("0.0"), this.JustifyRight),
                        this.Cell(Math.Round(dblContributionMax, 2).ToString("0.0"), this.Yellow, this.JustifyRight, this.StandardFont, this.Bold,
                                  this.GetColorFromValueAndTolerance(dblContributionMax,defNearCapacity,defAtCapacity,defTolerance)),
                        this.Cell((dblAvgWindAngle/nGuyFound).ToString("0.0"), this.JustifyRight)});

                //get the anchor element.
                PPLAnchor anchorEl = cPPLMain.FindElementByGuid(new Guid(drAnchor["Guid"].ToString()),cPPLMain.cCurrentGroundlineElement) as PPLAnchor;

                // GUY ASSEMBLY START
                foreach (DataRow drGuy in pGuys.Rows)
                {
                    // Finds the guy element by its Guid under the current groundline element and
                    // takes its parent as the anchor. Every guy row is scanned again for each
                    // anchor.
                    PPLAnchor anchorForGuy = ( cPPLMain.FindElementByGuid(new Guid(drGuy["Guid"].ToString()),cPPLMain.cCurrentGroundlineElement).Parent as PPLAnchor);
                    // A guy is listed under this anchor when its parent is this anchor or is
                    // merged with it.
                    if (anchorForGuy != anchorEl && !anchorForGuy.MergedWithAnchor(anchorEl)) continue;

                    // this guy is connected to the anchor we're currently examining.
                    double dblGuyLoad = (double)drGuy["TensionAppliedTotal"];
                    double dblGuyCapacity = (double)drGuy["Capacity_Allowable"];
                    double dblGuyLoadMax = (double)drGuy["Capacity_Consumed_Max"];
                    double dblGuyContribution = dblGuyLoad / dblGuyCapacity * 100;
                    double dblGuyContributionMax = dblGuyLoadMax / dblGuyCapacity * 100;

                    dblMaxUsableGuyCapacity = Math.Max(dblMaxUsableGuyCapacity, dblGuyContribution);
                    dblMaxUsableGuyCapacityMax = Math.Max(dblMaxUsableGuyCapacityMax, dblGuyContributionMax);

                    CellDefinition tcDataGuy = this.Cell(dblGuyContribution.ToString("0.0"), this.Yellow,  this.JustifyRight, this.StandardFont, this.Bold,
                                                         this.GetColorFromValueAndTolerance(dblGuyContribution,defNearCapacity,defAtCapacity,defTolerance));

                   // Only the maximum-load value is rounded to one place before formatting. The
                   // nominal value relies on "0.0" to round.
                   CellDefinition tcDataMaxGuy = this.Cell(Math.Round(dblGuyContributionMax,1).ToString("0.0"),this.Yellow,  this.JustifyRight, this.StandardFont, this.Bold,
                                                           this.GetColorFromValueAndTolerance(dblGuyContributionMax,defNearCapacity,defAtCapacity,defTolerance));

                    // Guy rows leave Lead Length and Lead Angle empty and fill Height. The column
                    // count stays 4 + 7 = 11.
                    this.AddRow(new CellDefinition[] {
                this.Cell(strSpaces+strCircle+drGuy["Description"].ToString()+" (" + drGuy["Type"].ToString() + ")",4,this.JustifyLeft),
                this.Cell(),
                this.Cell(),
                this.Cell(Math.Round((double)drGuy["Height"], 2).ToString("0.0"), this.JustifyRight),
                tcDataGuy,
                this.Cell(RP.Sum_MCU_Wind_Angle.ToString("0.0"), this.JustifyRight),
                tcDataMaxGuy,
                this.Cell(Math.Round((double)drGuy["Wind_Angle"], 1).ToString("0.0"), this.JustifyRight)});

                    // Check the grandchildren of strut for guy.
                    string strGuyGuid = drGuy["Guid"].ToString();
                    // Struts are matched to the guy by the GuidOfGuy string, so a strut whose guy
                    // is never listed is never shown.
                    foreach (DataRow drStrut in pStruts.Rows)
                    {
                        if (drStrut["GuidOfGuy"].ToString() != strGuyGuid) continue;

                        // this strut is connected to the guu we're currently examining.
                        double dblStrutLoad = (double)drStrut["StrutTotalAppliedLoad"];
                        double dblStrutLoadMax = (double)drStrut["StrutMaxAppliedLoad"];
                        double dblStrutCapacity = (double)drStrut["StrutCapacity"];
                        // Strut percent uses the strut's own applied and maximum loads over
                        // StrutCapacity. For example, 900 over 3000 gives 30.0.
                        double dblStrutContribution = dblStrutLoad / dblStrutCapacity * 100;
                        double dblStrutContributionMax = dblStrutLoadMax / dblStrutCapacity * 100;

                        dblMaxUsableStrutCapacity = Math.Max(dblMaxUsableStrutCapacity, dblStrutContribution);
                        dblMaxUsableStrutCapacityMax = Math.Max(dblMaxUsableStrutCapacityMax, dblStrutContributionMax);

                        // Strut rows are indented two steps with a hollow circle. The last cell
                        // repeats the parent guy's wind angle, since the strut row has none of its
                        // own.
                        this.AddRow(new CellDefinition[] {
                    this.Cell(strSpaces+strSpaces+strCircle2+"Sidewalk Strut",4,this.JustifyLeft),
                    this.Cell(Math.Round((double)drStrut["StrutLength"], 2).ToString("0.0"), this.JustifyRight),
                    this.Cell(Math.Round((double)drStrut["Angle"], 2).ToString("0.0"), this.JustifyRight),
                    this.Cell(Math.Round((double)drStrut["StrutHeight"], 2).ToString("0.0"), this.JustifyRight),
                    this.Cell(dblStrutContribution.ToString("0.0"), this.Yellow,  this.JustifyRight, this.StandardFont, this.Bold,
                        this.GetColorFromValueAndTolerance(dblStrutContribution,defNearCapacity,defAtCapacity,defTolerance)),
                    this.Cell(RP.Sum_MCU_Wind_Angle.ToString("0.0"), this.JustifyRight),
                    this.Cell(dblStrutContributionMax.ToString("0.0"), this.Yellow,  this.JustifyRight, this.StandardFont, this.Bold,
                        this.GetColorFromValueAndTolerance(dblStrutContributionMax,defNearCapacity,defAtCapacity,defTolerance)),
                    this.Cell(Math.Round((double)drGuy["Wind_Angle"], 1).ToString("0.0"), this.JustifyRight)});

                        // end of strut loop.
                    }
                    // end of guy loop
                }

                // end of anchor loop
            }

            // Worst nominal percent across anchors, guys and struts. For example, 62, 81 and 40
            // give 81, which is passed to the name and colour helpers.
            double dblMaxAll = Math.Max(Math.Max(dblMaxUsableGuyCapacity, dblMaxContribution), dblMaxUsableStrutCapacity);
            double dblMaxAllMax = Math.Max(Math.Max(dblMaxUsableGuyCapacityMax, dblMaxContributionMax), dblMaxUsableStrutCapacityMax);

            // Spans 7 + 2 + 2 = 11 columns, matching the group header.
            this.AddRow(new CellDefinition[] {
                    this.Cell("System Capacity Summary:", this.Bold, 7, this.JustifyRight),
                    this.Cell(GetNameFromValueAndTolerance(dblMaxAll,defNearCapacity,defAtCapacity,defTolerance), 2, this.Yellow, this.JustifyCenter, this.StandardFont, this.Bold,
                        this.GetColorFromValueAndTolerance(dblMaxAll,defNearCapacity,defAtCapacity,defTolerance)),
                    this.Cell(GetNameFromValueAndTolerance(dblMaxAllMax,defNearCapacity,defAtCapacity,defTolerance), 2, this.Yellow, this.JustifyCenter, this.StandardFont, this.Bold,
                        this.GetColorFromValueAndTolerance(dblMaxAllMax,defNearCapacity,defAtCapacity,defTolerance)),
            });

            this.cCurrentRow.Borders.Visible = true;

            this.cCurrentTable.BottomPadding = Unit.FromInch(0.03);
            this.cCurrentTable.TopPadding = Unit.FromInch(0.03);
            this.cCurrentTable.SetEdge(0, 0, this.cCurrentTable.Columns.Count, this.cCurrentTable.Rows.Count, Edge.Box, BorderStyle.Single, 1, MigraDocCore.DocumentObjectModel.Colors.Black);
            // Boxes the worst-wind-angle group on its own. With 11 columns it starts at column 7
            // (zero-based) and is 2 wide, covering columns 7 and 8 down all rows.
            this.cCurrentTable.SetEdge(this.cCurrentTable.Columns.Count-4, 0, 2, this.cCurrentTable.Rows.Count, Edge.Box, BorderStyle.Single, 1, MigraDocCore.DocumentObjectModel.Colors.Black);
            this.FinalizeTable(20);

            this.cDocument.LastSection.AddParagraph("\n");
        }

        /// <summary>
        /// Writes one row per guy wire or brace with its geometry and wire properties. The table
        /// has 14 columns: the 3-wide title header sits over a 2-wide description and a type cell
        /// in each data row.
        /// </summary>
        private void AddGuyDetailTable(DataTable pGuy, ReportParameters RP)
        {
            // An empty guy table adds nothing, not even the trailing blank paragraph.
            if (pGuy.Rows.Count == 0) return;

            this.CreateTable(ReportFont.cPageWidth, 14);

            this.cCurrentTable.Format.Font = this.SmallFont.Clone();

            this.cCurrentTable.Borders.Visible = false;

            this.AddRow(new CellDefinition[] {
                    this.Cell("Guy Wire and Brace", 3, this.White, this.JustifyLeft, this.StandardFont, this.Bold),
                    this.Cell("Owner", this.Bold, this.White, this.JustifyCenter, this.SmallFont),
                    this.Cell("Attach Height\n(" + RP.Units_Len_Large_Abrev + ")", this.Bold, this.White, this.JustifyCenter, this.SmallFont),
                    this.Cell("End Height\n(" + RP.Units_Len_Large_Abrev + ")", this.Bold, this.White, this.JustifyCenter, this.SmallFont),
                    this.Cell("Lead/Span Length\n(" + RP.Units_Len_Large_Abrev + ")", this.Bold, this.White, this.JustifyCenter, this.SmallFont),
                    this.Cell("Wire Diameter\n(" + RP.Units_Len_Tiny_Abrev + ")", this.Bold, this.White, this.JustifyCenter, this.SmallFont),
                    this.Cell("Percent Solid\n(%)", this.Bold, this.White, this.JustifyCenter, this.SmallFont),
                    this.Cell("Lead Angle\n(deg)", this.Bold, this.White, this.JustifyCenter, this.SmallFont),
                    this.Cell("Incline Angle\n(deg)", this.Bold, this.White, this.JustifyCenter, this.SmallFont),
                    this.Cell("Wire Weight (" + RP.Units_Weight_Abrev + "/" + RP.Units_Len_Large_Abrev + ")", this.Bold, this.White, this.JustifyCenter, this.SmallFont),
                    this.Cell("Rest Length\n(" + RP.Units_Len_Large_Abrev + ")", this.Bold, this.White, this.JustifyCenter, this.SmallFont),
                    this.Cell("Stretch Length\n(" + RP.Units_Len_Small_Abrev + ")", this.Bold, this.White, this.JustifyCenter, this.SmallFont)});

            // Only the header row gets visible borders. Data rows are separated only by the edges
            // drawn below.
            this.cCurrentRow.Borders.Visible = true;

            foreach (DataRow dr in pGuy.Rows)
            {
                this.AddRow(new CellDefinition[] {
                    this.Cell(dr["Description"].ToString(), 2, this.White, this.JustifyLeft, this.SmallFont),
                    this.Cell(dr["Type"].ToString(), this.White, this.JustifyLeft, this.SmallFont),
                    this.Cell(ScrubOwner(dr["Owner"].ToString()), this.White, this.JustifyLeft, this.SmallFont),
                    this.Cell(Math.Round((double)dr["Height"], 2).ToString("0.00"), this.White, this.JustifyRight, this.SmallFont),
                    this.Cell(Math.Round((double)dr["HeightAtOtherEnd"], 2).ToString("0.00"), this.White, this.JustifyRight, this.SmallFont),
                    this.Cell(Math.Round((double)dr["LeadLength"], 2).ToString("0.00"), this.White, this.JustifyRight, this.SmallFont),
                    this.Cell(Math.Round((double)dr["Diameter"], 3).ToString("0.0##"), this.White, this.JustifyRight, this.SmallFont),
                    this.Cell(Math.Round((double)dr["PercentSolid"] * 100, 2).ToString("0.00"), this.White, this.JustifyRight, this.SmallFont),
                    this.Cell(Math.Round((double)dr["LeadAngle"], 2).ToString("0.0"), this.White, this.JustifyRight, this.SmallFont),
                    this.Cell(Math.Round((double)dr["InclineAngle"], 2).ToString("0.0"), this.White, this.JustifyRight, this.SmallFont),
                    this.Cell(Math.Round((double)dr["Weight"], 3).ToString("0.0##"), this.White, this.JustifyRight, this.SmallFont),
                    this.Cell(Math.Round((double)dr["RestingLength"], 3).ToString("0.00"), this.White, this.JustifyRight, this.SmallFont),
                    this.Cell(Math.Round((double)dr["StretchAtCurrentTension"], 3).ToString("0.00"), this.White, this.JustifyRight, this.SmallFont)});
            }

            this.cCurrentTable.BottomPadding = Unit.FromInch(0.03);
            this.cCurrentTable.TopPadding = Unit.FromInch(0.03);
            // An outer box around the whole table.
            this.cCurrentTable.SetEdge(0, 0, this.cCurrentTable.Columns.Count, this.cCurrentTable.Rows.Count, Edge.Box, BorderStyle.Single, 1, MigraDocCore.DocumentObjectModel.Colors.Black);
            // A rule under the first row only (row count 1), separating the header from the data.
            this.cCurrentTable.SetEdge(0, 0, this.cCurrentTable.Columns.Count, 1, Edge.Bottom, BorderStyle.Single, 1, MigraDocCore.DocumentObjectModel.Colors.Black);
            this.FinalizeTable(20);

            // Leaves vertical space after the table in the document's last section.
            this.cDocument.LastSection.AddParagraph("\n");
        }

        #endregion



    }
}
