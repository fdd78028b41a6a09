/*
 * Builds a landscape group summary document with MigraDoc. CreateReport starts the document,
 * writes the standard header and sets up a blue-bordered table with one header row of eight cells.
 * Each AddPole call then appends one row for a pole, and GetReport hands the finished document
 * back. CreateReport must run before any AddPole call, because it sets the document, table and
 * main object that AddPole reads; Reset clears all three. Most row values come from the main
 * object's current pole load info and its capacity summary view text, not from the pole argument.
 */
using System;
using System.Collections.Generic;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using System.IO;

namespace MisaNia
{
    public class Report : LanlaNex.ReportTemplate
    {
        private Document cDocument;
        private Table grpSumTable;
        /// <summary>
        /// Held from CreateReport so AddPole can read the current capacity summary and load info;
        /// null after Reset.
        /// </summary>
        private LanlaNex.PPLMain cPPLMain;

        public override LanlaNex.ReportTemplate.REPORT_TYPE Type { get { return LanlaNex.ReportTemplate.REPORT_TYPE.GROUP; } }
        public override String Name { get { return "Group Summary"; } }
        public override String Description { get { return "Group Summary"; } }

        public override string ToString()
        {
            return Name;
        }

        public override bool IsApplicable(LanlaNex.PPLMain pPPLMain, LanlaNex.PPLPole pPole)
        {
            // Filtered comes from the base template; while it is set, this report is offered for
            // no pole.
            if (Filtered) { return false; }

            return true;
        }

        public override bool IsApplicableForType(LanlaNex.PPLMain.POLE_TYPE pType)
        {
            // Same Filtered rule as IsApplicable; the pole type itself is not checked.
            if (Filtered) { return false; }

            return true;
        }

        public override void CreateReport(LanlaNex.PPLMain pPPLMain, List<FileInfo> pSelectedFiles)
        {
            cPPLMain = pPPLMain;
            cDocument = new Document();

            // The title falls back to Name when the list is empty; otherwise only the first file
            // counts, so a file in C:\Jobs\Route7 gives Route7. With no backslash, Idx is -1 and
            // the whole directory path is used.
            String ReportName = this.Name;
            foreach (FileInfo tFI in pSelectedFiles)
            {
                String DirName = System.IO.Path.GetDirectoryName(tFI.FullName);
                Int32 Idx = DirName.LastIndexOf('\\');
                ReportName = DirName.Substring(Idx + 1);
                break;
            }

            pPPLMain.BuildStandardGroupReportHeader(cDocument, "Group Summary Report", ReportName);
            cDocument.DefaultPageSetup.Orientation = MigraDocCore.DocumentObjectModel.Orientation.Landscape;
            // The header call leaves a section in place, so its own page setup is switched to
            // landscape as well as the document default.
            cDocument.LastSection.PageSetup.Orientation = MigraDocCore.DocumentObjectModel.Orientation.Landscape;

            Paragraph tP = cDocument.LastSection.AddParagraph("\n");
            tP.Format.Borders.Top.Color = Colors.Blue;
            tP.Format.Borders.Top.Width = new Unit(0.025, UnitType.Inch);
            tP.Format.Alignment = ParagraphAlignment.Center;

            cDocument.LastSection.AddParagraph("\n");
            

            grpSumTable = cDocument.LastSection.AddTable();
            grpSumTable.Format.Alignment = ParagraphAlignment.Center;
            grpSumTable.Borders.Color = Colors.Blue;
            


            // Eight 1.2-inch columns total 9.6 inches, one for each cell filled in every row.
            for(int i = 0; i < 8; i++)
            {
                Column tC = grpSumTable.AddColumn();
                tC.Width = new Unit(1.2, UnitType.Inch);
            }

            Row tR = grpSumTable.AddRow();

            tR[0].AddParagraph("Pole");
            tR[1].AddParagraph("Structure\nType");
            tR[2].AddParagraph("Guying\nStatus");

            // The header units follow the global units convention, and columns 3 and 4 convert the
            // foot-pound capacity and groundline moment to match.
            if (LanlaNex.PPLGridModel.Attribute.UnitsConvention == LanlaNex.PPLGridModel.Attribute.UNITS_CONVENTION.METRIC)
            {
                tR[3].AddParagraph("Bending\nMoment\nCapacity\n(N-M)");
                tR[4].AddParagraph("Bending\nMoment\nat GL\n(N-M)");
            }
            else
            {
                tR[3].AddParagraph("Bending\nMoment\nCapacity\n(lb-ft)");
                tR[4].AddParagraph("Bending\nMoment\nat GL\n(lb-ft)");
            }
            
            tR[5].AddParagraph("Pole\nGroundline\nCapacity\nUtilization");
            tR[6].AddParagraph("Pole\nMaximum\nCapacity\nUtilization");
            tR[7].AddParagraph("Vertical\nBuckling\nCapacity\nUtilization");
        }

        public override void AddPole(LanlaNex.PPLPole pPole, String pPoleName)
        {
            // Waits while the guy wire status still ends in an ellipsis, sleeping 500 ms and
            // refreshing the view each time, so the row picks up finished values rather than
            // in-progress text.
            while (cPPLMain.cCapReport.poleCapacitySummary1.GuyWireStatus.Text.EndsWith("..."))  
            { 
                System.Threading.Thread.Sleep(500); cPPLMain.UpdateCapacitySummaryView(); 
            }

            Row tR = grpSumTable.AddRow();

            tR[0].AddParagraph(cPPLMain.WrapString(pPole.GetValueAndConvertToString("Pole Number"), 12));
            // Underscores become line breaks so long type names fit the narrow column.
            tR[1].AddParagraph(pPole.StructureType.ToString().Replace("_", "\n"));
            tR[2].AddParagraph(cPPLMain.cCapReport.poleCapacitySummary1.GuyWireStatus.Text.Replace(" / ", "\n"));
            // The metric branch multiplies the foot-pound value, so 1000 lb-ft prints as 1355.8;
            // "0.0" keeps one decimal in either unit.
            tR[3].AddParagraph((LanlaNex.PPLGridModel.Attribute.UnitsConvention == LanlaNex.PPLGridModel.Attribute.UNITS_CONVENTION.METRIC
                ? cPPLMain.CurrentPoleLoadInfo.BendingMomentCapacityAtHeight(0) * 1.3558179483314004
                : cPPLMain.CurrentPoleLoadInfo.BendingMomentCapacityAtHeight(0)).ToString("0.0"));
            tR[4].AddParagraph((LanlaNex.PPLGridModel.Attribute.UnitsConvention == LanlaNex.PPLGridModel.Attribute.UNITS_CONVENTION.METRIC
                ? cPPLMain.CurrentPoleLoadInfo.GLMoment(true).cFootLbs * 1.3558179483314004
                : cPPLMain.CurrentPoleLoadInfo.GLMoment(true).cFootLbs).ToString("0.0"));
            // The percent columns copy the summary view's text as shown and append a percent sign.
            tR[5].AddParagraph(cPPLMain.cCapReport.poleCapacitySummary1.PercentAtGL.Text + "%");
            tR[6].AddParagraph(cPPLMain.cCapReport.poleCapacitySummary1.PercentAtMCU.Text + "%");
            tR[7].AddParagraph(cPPLMain.cCapReport.poleCapacitySummary1.PercentVerticalLoad.Text + "%");
            
        }

        public override Document GetReport()
        {
            return cDocument;
        }

        public override void ShowReport(LanlaNex.PPLMain pPPLMain, LanlaNex.PPLPole pPole)
        {
            // This type reports REPORT_TYPE.GROUP, so it is built through CreateReport and AddPole
            // instead.
            throw new NotImplementedException("Report is not REPORT_TYPE.STANDALONE");
        }

        public override void Reset()
        {
            // After Reset, AddPole fails on the null table and GetReport returns null until
            // CreateReport runs again.
            cPPLMain = null;
            cDocument = null;
            grpSumTable = null;
        }
    }
}
