/*
 * Builds a grouped capacity summary as a MigraDoc document. CreateReport must run first: it keeps
 * the PPLMain instance and creates the document with a standard group header and a blue
 * top-bordered paragraph. Each AddPole call then appends one pole's capacity summary to the last
 * section. GetReport hands back the document until Reset clears both fields.
 */
using System;
using System.Collections.Generic;
using LanlaNex;
using System.Windows.Forms;
using System.IO;
using MigraDocCore.DocumentObjectModel;
using System.Threading;

namespace MisaNia
{
    public class Report : LanlaNex.ReportTemplate
    {
        private MigraDocCore.DocumentObjectModel.Document cDocument;
        private PPLMain cPPLMain;

        public override REPORT_TYPE Type { get { return REPORT_TYPE.GROUP; } }
        public override String Name { get { return "Capacity Summary"; } }
        public override String Description { get { return "Capacity Summary"; } }
        public override string ToString() { return Name; }

        public override bool IsApplicable(PPLMain pPPLMain, PPLPole pPole)
        {
            return true;
        }

        public override bool IsApplicableForType(PPLMain.POLE_TYPE pType)
        {
            return true;
        }

        public override void CreateReport(PPLMain pPPLMain, List<FileInfo> pSelectedFiles)
        {
            cPPLMain = pPPLMain;

            // Falls back to the report name when no files are selected. Otherwise only the first
            // file's parent folder name is used, split on backslash, so C:\Jobs\Area7\a.pplx gives
            // Area7.
            String    tWorkingDirectory = Name;
            foreach (FileInfo tFile in pSelectedFiles)
            {
                String tFileDirectory = System.IO.Path.GetDirectoryName(tFile.FullName);
                Int32  tDirSepIndex   = tFileDirectory.LastIndexOf('\\');
                tWorkingDirectory     = tFileDirectory.Substring(tDirSepIndex + 1);
                break;
            }
            cDocument = new MigraDocCore.DocumentObjectModel.Document();

            cPPLMain.BuildStandardGroupReportHeader(cDocument, "Capacity Summary" +
                                                               " Report",
                                                    tWorkingDirectory);

            MigraDocCore.DocumentObjectModel.Paragraph tParagraph = cDocument.LastSection.AddParagraph("\n");
            tParagraph.Format.Borders.Top.Color = MigraDocCore.DocumentObjectModel.Colors.Blue;
            tParagraph.Format.Borders.Top.Width = new Unit(.025, UnitType.Inch);
            tParagraph.Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Center;
        }

        public override void AddPole(PPLPole pPole, String pPoleName)
        {
            // Polls every half second, refreshing the view, while the guy wire status text still
            // ends in an ellipsis. The summary is therefore copied only after that status stops
            // updating, and the wait has no time limit.
            while (cPPLMain.cCapReport.poleCapacitySummary1.GuyWireStatus.Text.EndsWith("..."))
            {
                Thread.Sleep(500);
                cPPLMain.UpdateCapacitySummaryView();
            }
            String   tPoleName;
            // A null, empty or whitespace-only name falls back to the pole's Pole Number value,
            // prefixed with a space.
            if ((pPoleName == null) || pPoleName.Trim().Equals(String.Empty))
                 tPoleName = " " + pPole.GetValueAndConvertToString("Pole Number");
            else tPoleName = pPoleName;
            cPPLMain.CapacitySummaryViewToMigraDoc(cDocument.LastSection, tPoleName, "Summary of ");
            // A blank paragraph separates consecutive pole summaries.
            cDocument.LastSection.AddParagraph("\n");
        }
          
        public override MigraDocCore.DocumentObjectModel.Document GetReport()
        {
            return cDocument;
        }

        public override void ShowReport(PPLMain pPPLMain, PPLPole pPole)
        {
            // This report is built only through CreateReport, AddPole and GetReport.
            throw new NotImplementedException("Report is not REPORT_TYPE.STANDALONE");
        }

        public override void Reset()
        {
            cPPLMain = null;
            cDocument = null;
        }
    }
}
