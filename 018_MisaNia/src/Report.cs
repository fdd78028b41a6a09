/*
 * Builds a statistics report titled "Capacity Summary" into a single MigraDoc document.
 * CreateReport must run first: it keeps the main object and starts an empty Document, each AddPole
 * then has cPPLMain.cCapReport build into that same document, GetReport hands it back, and Reset
 * clears both.
 */
using System;
using System.Collections.Generic;
using System.IO;

using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Shapes;

using LanlaNex;

namespace MisaNia
{
	public class Report : LanlaNex.ReportTemplate
	{
		public override LanlaNex.ReportTemplate.REPORT_TYPE	Type { get { return ReportTemplate.REPORT_TYPE.STATISTICS; } }
		
		public override string 		Name { get { return "Capacity Summary"; } }
		
		public override string		Description { get { return "Capacity Summary"; } }
		
		public override string ToString()
		{
			return Name;
		}

		// methods
        public override bool IsApplicable(LanlaNex.PPLMain pPPLMain, LanlaNex.PPLPole pPole)
        {
            // True for every pole exactly when Filtered is false; neither argument is consulted.
            return !this.Filtered;
        }

        public override bool IsApplicableForType(PPLMain.POLE_TYPE pType)
        {
            return !this.Filtered;
        }

        public override void CreateReport(LanlaNex.PPLMain pPPLMain, List<FileInfo> pSelectedFiles)
        {
            cPPLMain = pPPLMain;
            cDocument = new Document();
        }

        public override void AddPole(LanlaNex.PPLPole pPole, string pPoleName)
        {
            // The pole and name are ignored, so each call adds content drawn from cPPLMain's state
            // to the shared document.
            cPPLMain.cCapReport.BuildCapacityReport(cDocument);
        }

		public override Document GetReport()
		{
			return cDocument;
		}

        public override void ShowReport(LanlaNex.PPLMain pPPLMain, LanlaNex.PPLPole pPole)
        {
            // Thrown on every call; output comes only from GetReport.
            throw new NotImplementedException("Report is not REPORT_TYPE.STANDALONE");
        }

        // report template members
        public override void Reset()
        {
            // After this, AddPole would throw on the null cPPLMain until CreateReport runs again.
            cPPLMain = null;
            cDocument = null;
        }
        

	}
}
