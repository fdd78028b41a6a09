using System.Data;
using System.Windows.Forms;

namespace LanlaNex
{
    /// <summary>
    /// One tab of the bulk edit form: BulkEditForm fills cDataTable (one column per Data entry and
    /// the element last) and binds it to dataGridView1.
    /// </summary>
    public partial class BulkEditControl : UserControl
    {
        public DataTable cDataTable = new DataTable();

        public BulkEditControl()
        {
            InitializeComponent();
        }
    }
}
