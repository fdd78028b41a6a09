using System.Windows.Forms;

namespace LanlaNex
{
    /// <summary>
    /// The grid of value pairs in TableDataPairEdit: a DataGridView that tells whether its vertical
    /// scroll bar shows, so the columns can share the width left beside it.
    /// </summary>
    public class PairEditDataGridView : DataGridView
    {
        public bool VerticalScrollbarVisible
        {
            get { return VerticalScrollBar.Visible; }
        }
    }
}
