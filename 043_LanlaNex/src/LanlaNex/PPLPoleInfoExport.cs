using System.Collections.Specialized;
using System.Reflection;
using System.Windows.Forms;

namespace LanlaNex
{
    /// <summary>
    /// The batch dialog of the pole info export: the poles and options of BatchPoleHelper, plus
    /// the reporting parameters checked for export, which are the columns of the CSV file that
    /// PPLMain.DoBatchExecuteOrExport writes.
    /// </summary>
    public class PPLPoleInfoExport : BatchPoleHelper
    {
        private CheckedListBox cListBoxExportItems = new CheckedListBox();

        public PPLPoleInfoExport(PPLMain pPPLMain) : base(pPPLMain, "Export Batch Pole Info")
        {
            // The same properties DoBatchExecuteOrExport looks the checked names up in.
            foreach (PropertyInfo lInfo in typeof(ReportItems.ReportParameters).GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty | BindingFlags.SetProperty))
            {
                cListBoxExportItems.Items.Add(lInfo.Name);
            }
            cListBoxExportItems.CheckOnClick = true;
            cListBoxExportItems.IntegralHeight = false;

            // The pole list gives up its right part to the list of items.
            Control lPoleList = Controls["cListBoxBatchPolesToExport"];
            lPoleList.Width /= 2;
            cListBoxExportItems.SetBounds(lPoleList.Right, lPoleList.Top, ClientSize.Width - lPoleList.Right, lPoleList.Height);
            cListBoxExportItems.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            lPoleList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            Controls.Add(cListBoxExportItems);
        }

        public StringCollection cItemsToExport
        {
            get
            {
                StringCollection lItems = new StringCollection();
                foreach (object lItem in cListBoxExportItems.CheckedItems)
                {
                    lItems.Add(lItem.ToString());
                }
                return lItems;
            }
        }
    }
}
