using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LanlaNex
{
    /// <summary>
    /// Manage Available Reports: one check box per report name; a cleared box sets the report's
    /// Filtered flag, which keeps it out of batch reporting. Reports sharing a name share the flag
    /// (it is stored by name), so each name is listed once and OK sets every report of that name.
    /// </summary>
    public partial class FilterReports : Form
    {
        private PPLMain cPPLMain;
        private Dictionary<string, List<ReportTemplate>> cReportsByName = new Dictionary<string, List<ReportTemplate>>();

        public FilterReports(PPLMain pPPLMain)
        {
            cPPLMain = pPPLMain;
            InitializeComponent();
        }

        private void FilterReports_Load(object sender, EventArgs e)
        {
            if (cPPLMain.cReports == null)
                return;
            cPPLMain.cReports.BuildReportsList();
            foreach (ReportTemplate lReport in cPPLMain.cReports.cAvailableReports)
            {
                List<ReportTemplate> lList;
                if (!cReportsByName.TryGetValue(lReport.Name, out lList))
                {
                    cReportsByName.Add(lReport.Name, lList = new List<ReportTemplate>());
                    checkedListBoxReports.Items.Add(lReport.Name, !lReport.Filtered);
                }
                lList.Add(lReport);
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < checkedListBoxReports.Items.Count; i++)
            {
                bool lFiltered = !checkedListBoxReports.GetItemChecked(i);
                foreach (ReportTemplate lReport in cReportsByName[(string)checkedListBoxReports.Items[i]])
                {
                    if (lReport.Filtered != lFiltered)
                        lReport.Filtered = lFiltered;
                }
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
