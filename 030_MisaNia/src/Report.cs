/*
 * Builds a dashboard-style document from side views of poles. CreateReport must run first: it
 * stores the main object and starts a new Document, which each AddPole call then passes to a pole
 * side view's BuildReport. GetReport returns that same document, and Reset drops both references,
 * so later AddPole calls need a fresh CreateReport.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using LanlaNex;

using MigraDocCore.DocumentObjectModel;

namespace MisaNia
{
    public class Report : ReportTemplate
    {
        PPLMain cPPLMain;
        private Document cDocument;

        public override REPORT_TYPE Type { get { return REPORT_TYPE.DASHBOARD; } }
        public override string Name { get { return "Schematic View"; } }
        public override string Description { get { return "Schematic View"; } }
        public override string ToString() { return Name; }

        public override bool IsApplicable(PPLMain pPPLMain, PPLPole pPole)
        {
            // A filtered report is offered for no pole; otherwise it is offered for every pole.
            if (this.Filtered) return false;

            return true;
        }

        public override bool IsApplicableForType(PPLMain.POLE_TYPE pType)
        {
            if (this.Filtered) return false;
                return true;
        }

        public override void CreateReport(PPLMain pPPLMain, List<FileInfo> pSelectedFiles)
        {
            this.cPPLMain = pPPLMain;
            this.cDocument = new Document();
        }

        public override void AddPole(PPLPole pPole, String pPoleName)
        {

			PPLPole selectedPole = pPole;
             PoleSideView lPoleView = new PoleSideView(selectedPole, cPPLMain);
			lPoleView.cDrawLegendNumbers = true;
			lPoleView.cDrawSpanButtons = false;
			
			// This dereferences cPPLMain, so calling AddPole before CreateReport or after Reset
			// throws a NullReferenceException.
			lPoleView.SceneToRender = cPPLMain.cCurrentGroundlineElement;           

			// The fit target is twice as tall as it is wide: 240 by 480.
			RectangleF lScaleRect = new RectangleF(0, 0, 240, 480);
			lPoleView.ZoomToFitRect(lScaleRect);
			
			lPoleView.BuildReport(this.cDocument);
             lPoleView = null;
        }
        
        public override Document GetReport()
        {
            return this.cDocument;
        }
       
        public override void ShowReport(PPLMain pPPLMain, PPLPole pPole)
        {
            throw new NotImplementedException("Report is not REPORT_TYPE.STANDALONE");
        }
        public override void Reset()
        {
            this.cPPLMain = null;
            this.cDocument = null;
        }
    }
}
