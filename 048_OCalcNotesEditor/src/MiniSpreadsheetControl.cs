using System;
using System.Text;
using System.Windows.Forms;

namespace OCalcNotesEditor
{
    /// <summary>
    /// The grid of a note. It is stored as one string of cells separated by backticks: the row
    /// count, the column count, then the cells row by row. A cell "&lt;token&gt;" takes its value
    /// from the note's data source into the cell after it.
    /// </summary>
    public class MiniSpreadsheetControl : UserControl
    {
        public DataGridView dataGridView1;

        public MiniSpreadsheetControl()
        {
            dataGridView1 = new DataGridView();
            dataGridView1.Dock = DockStyle.Fill;
            dataGridView1.AllowUserToAddRows = false;
            dataGridView1.AllowUserToDeleteRows = false;
            Controls.Add(dataGridView1);
            SetSize(16, 8);
        }

        void SetSize(int pRows, int pColumns)
        {
            dataGridView1.Rows.Clear();
            dataGridView1.Columns.Clear();
            for (int c = 0; c < pColumns; c++)
                dataGridView1.Columns.Add("C" + c, ((char)('A' + c % 26)).ToString());
            for (int r = 0; r < pRows; r++)
            {
                dataGridView1.Rows.Add();
                dataGridView1.Rows[r].HeaderCell.Value = (r + 1).ToString();
                for (int c = 0; c < pColumns; c++)
                    dataGridView1.Rows[r].Cells[c].Value = string.Empty;
            }
        }

        string Cell(int pIndex)
        {
            object v = dataGridView1.Rows[pIndex / dataGridView1.Columns.Count].Cells[pIndex % dataGridView1.Columns.Count].Value;
            return v == null ? string.Empty : v.ToString();
        }

        /// <summary>
        /// An empty or unreadable string gives the empty default grid.
        /// </summary>
        public void LoadData(string pData)
        {
            string[] lCells = pData.Split('`');
            int lRows, lColumns;
            if (lCells.Length < 2 || !int.TryParse(lCells[0], out lRows) || !int.TryParse(lCells[1], out lColumns) || lRows < 1 || lColumns < 1)
            {
                SetSize(16, 8);
                return;
            }
            SetSize(lRows, lColumns);
            for (int i = 0; i < lRows * lColumns && i + 2 < lCells.Length; i++)
                dataGridView1.Rows[i / lColumns].Cells[i % lColumns].Value = lCells[i + 2];
        }

        public string GetData()
        {
            int n = dataGridView1.Rows.Count * dataGridView1.Columns.Count;
            StringBuilder sb = new StringBuilder();
            sb.Append(dataGridView1.Rows.Count).Append('`').Append(dataGridView1.Columns.Count);
            for (int i = 0; i < n; i++)
                sb.Append('`').Append(Cell(i));
            return sb.ToString();
        }

        /// <summary>
        /// Puts the current value of every token into the cell after it; a token the data source
        /// cannot give (null) leaves that cell as it is. Without a data source nothing changes.
        /// </summary>
        public void Recalculate()
        {
            NotesForm.ExternalDataSource lSource = NotesForm.cExternalDataSource;
            if (lSource == null)
                return;
            int n = dataGridView1.Rows.Count * dataGridView1.Columns.Count;
            for (int i = 0; i < n - 1; i++)
            {
                string lCell = Cell(i);
                if (lCell.Length > 2 && lCell.StartsWith("<") && lCell.EndsWith(">"))
                {
                    string lValue = lSource.ParseToken(lCell.Substring(1, lCell.Length - 2));
                    if (lValue != null)
                        dataGridView1.Rows[(i + 1) / dataGridView1.Columns.Count].Cells[(i + 1) % dataGridView1.Columns.Count].Value = lValue;
                }
            }
        }

        public bool ContainsData()
        {
            for (int r = 0; r < dataGridView1.Rows.Count; r++)
                if (RowContainsData(r))
                    return true;
            return false;
        }

        public bool RowContainsData(int pRow)
        {
            for (int c = 0; c < dataGridView1.Columns.Count; c++)
                if (Cell(pRow * dataGridView1.Columns.Count + c) != string.Empty)
                    return true;
            return false;
        }

        public bool ColumnContainsData(int pColumn)
        {
            for (int r = 0; r < dataGridView1.Rows.Count; r++)
                if (Cell(r * dataGridView1.Columns.Count + pColumn) != string.Empty)
                    return true;
            return false;
        }
    }
}
