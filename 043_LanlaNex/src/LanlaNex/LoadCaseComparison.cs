/*
 * Builds a report section comparing every load case listed in the main form's active-load-case
 * combo box. For each entry it selects the case, forces a fresh capacity calculation, waits for
 * the result, appends that case's capacity summary, and tracks the highest percentage shown in the
 * summary view. It then writes the worst case's name and restores the user's selection.
 */
using System;
using System.Drawing;
using MigraDocCore.DocumentObjectModel;

namespace LanlaNex
{
    class LoadCaseComparison
    {
        public void CompareLoadCases(OBRAVOMain pOBRAVOMain, OBRAVOWorkingDialog pWorking, MigraDocCore.DocumentObjectModel.Document pDocument)
        {
            MigraDocCore.DocumentObjectModel.Section section = pOBRAVOMain.BuildStandardReportHeader(pDocument, "LoadCase Comparison", true);

            // separator paragraph with a blue top border
            MigraDocCore.DocumentObjectModel.Paragraph paragraph=null;
            paragraph = section.AddParagraph("\n");
            paragraph.Format.Borders.Top.Color = MigraDocCore.DocumentObjectModel.Colors.Blue;
            paragraph.Format.Borders.Top.Width = new MigraDocCore.DocumentObjectModel.Unit(0.025, MigraDocCore.DocumentObjectModel.UnitType.Inch);
            paragraph.Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Center;

            // final outcome remember selected item
            int resetValue = pOBRAVOMain.toolStripComboBoxActiveLoadCase.SelectedIndex;
            string strWorstLoadCase = string.Empty;
            // Starting at zero means a case is only reported as worst if its percentage is above
            // zero; otherwise the name stays empty.
            double dblWorstPercentage = 0.0;

            for (int i = 0; i < pOBRAVOMain.toolStripComboBoxActiveLoadCase.Items.Count; i++)
            {
                pWorking.progressBar1.Value++;
                OBRAVOMain.DoEvents(this);
                pOBRAVOMain.toolStripComboBoxActiveLoadCase.SelectedIndex = i;

                // necessary to run UpdateCapacitySummary() not just UpdateCapacitySummaryView()
                pOBRAVOMain.CurrentPoleLoadInfo = null;
                pOBRAVOMain.UpdateCapacitySummary();
                // Clearing CurrentPoleLoadInfo beforehand is what lets this loop see the new
                // result; it polls every 500 ms, pumping events, and has no timeout.
                while (pOBRAVOMain.CurrentPoleLoadInfo == null)
                {
                    OBRAVOMain.DoEvents(this);
                    System.Threading.Thread.Sleep(500);
                }
                pOBRAVOMain.UpdateCapacitySummaryView();

                double dblCurrentPercentage = 0.0f;
                try
                {
                    // Text that fails to convert is logged, and that case counts as 0.
                    dblCurrentPercentage = Convert.ToDouble(pOBRAVOMain.cCapReport.poleCapacitySummary1.PercentAtMCU.Text);
                }
                catch (Exception ex)
                {
                    OBRAVOMain.LogException(ex);
                }
                // The comparison is strict, so ties keep the earlier case: for percentages 40, 75,
                // 75 the second case is reported.
                if (dblCurrentPercentage > dblWorstPercentage)
                {
                    dblWorstPercentage = dblCurrentPercentage;
                    strWorstLoadCase = pOBRAVOMain.toolStripComboBoxActiveLoadCase.Text;
                }
                section.AddParagraph("\n");
                pOBRAVOMain.CapacitySummaryViewToMigraDoc(section, pOBRAVOMain.toolStripComboBoxActiveLoadCase.Text, "LoadCase ");


            }

            MigraDocCore.DocumentObjectModel.Paragraph resultParagraph = section.AddParagraph("\n");
            MigraDocCore.DocumentObjectModel.FormattedText formattedText =  resultParagraph.AddFormattedText("Worst LoadCase:" + strWorstLoadCase);
            formattedText.Font.Size = 14;
            formattedText.Color = MigraDocCore.DocumentObjectModel.Colors.Blue;

            pOBRAVOMain.toolStripComboBoxActiveLoadCase.SelectedIndex = resetValue;
            pOBRAVOMain.KickIdleTimer(true);

        }
    }
}
