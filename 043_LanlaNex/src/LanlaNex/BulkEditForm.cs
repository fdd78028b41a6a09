/*
 * Shows a tree of OBRAVO elements as editable tables, one tab per schema key, and writes cell
 * edits back to the elements. AddElement walks an element and its children recursively. It creates
 * a tab holding a BulkEditControl the first time a key is met and appends one row per element,
 * with the last column, ElementHandle, holding the element itself. The constructor binds each grid
 * to its table only after all rows exist. When a cell edit ends, the new value is set on that
 * row's element and copied to every other selected cell and its element.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace LanlaNex
{
    public class BulkEditForm : Form
    {
        private OBRAVOMain cOBRAVOMain;
        private OBRAVOElement cElement;
        private IContainer components;
        private TabControl tabControl1;
        /// <summary>
        /// Maps a schema key to its tab, so every element that shares a key lands in the same
        /// table.
        /// </summary>
        private Dictionary<string, TabPage> cTabs = new Dictionary<string, TabPage>();

        /// <summary>
        /// Builds an empty form; no element is added, so it has no tabs.
        /// </summary>
        public BulkEditForm()
        {
            InitializeComponent();
        }

        public BulkEditForm(OBRAVOMain pOBRAVOMain, OBRAVOElement pElement)
        {
            this.cOBRAVOMain = pOBRAVOMain;
            this.cElement = pElement;
            InitializeComponent();
            // A null element leaves the form without tabs.
            if (this.cElement != null)
            {
                this.AddElement(this.cElement);
            }
            // Each grid is bound here, after AddElement has filled every table.
            foreach (TabPage loPage in this.tabControl1.TabPages)
            {
                OBRAVOMain.DebugAssert(loPage != null, "Assert Fails", ".ctor", 35);
                OBRAVOMain.DebugAssert(loPage.Controls[0] is BulkEditControl, "Assert Fails", ".ctor", 36);
                BulkEditControl loBEC = loPage.Controls[0] as BulkEditControl;
                loBEC.dataGridView1.DataSource = loBEC.cDataTable;
            }
        }

        private void AddElement(OBRAVOElement pElement)
        {
            string lcSchemaKey = pElement.GetSchemaKey();
            // A span whose parent is a span bundle is grouped under BundleMember instead of its
            // own schema key.
            if (pElement is OBRAVOSpan && pElement.Parent is OBRAVOSpanBundle)
            {
                lcSchemaKey = "BundleMember";
            }

            TabPage loPage = null;
            if (!this.cTabs.TryGetValue(lcSchemaKey, out loPage))
            {
                loPage = new TabPage(lcSchemaKey);
                loPage.Name = lcSchemaKey;
                BulkEditControl loBEC = new BulkEditControl();
                loBEC.Dock = DockStyle.Fill;
                loBEC.dataGridView1.CellEndEdit += this.dataGridView1_CellEndEdit;
                // Column names and types come from the first element seen with this key.
                // ElementHandle is added last, and the edit handler relies on that when it reads
                // the final cell.
                foreach (var lcPair in pElement.Data)
                {
                    loBEC.cDataTable.Columns.Add(lcPair.Key, lcPair.Value.GetType());
                }
                loBEC.cDataTable.Columns.Add("ElementHandle", typeof(OBRAVOElement));
                loPage.Controls.Add(loBEC);
                this.tabControl1.TabPages.Add(loPage);
                this.cTabs.Add(lcSchemaKey, loPage);
            }

            OBRAVOMain.DebugAssert(loPage != null, "Assert Fails", "AddElement", 68);
            OBRAVOMain.DebugAssert(loPage.Controls[0] is BulkEditControl, "Assert Fails", "AddElement", 69);
            BulkEditControl lBEC = loPage.Controls[0] as BulkEditControl;

            // Rows.Add places values by position, so every element under one key must enumerate
            // Data with the same keys, in the same order and with compatible types.
            List<object> loFields = new List<object>();
            foreach (var lcPair in pElement.Data)
            {
                loFields.Add(lcPair.Value);
            }
            loFields.Add(pElement);
            lBEC.cDataTable.Rows.Add(loFields.ToArray());
            // Children are added depth-first after their parent, each into the tab for its own
            // key.
            foreach (OBRAVOElement loChild in pElement.Children)
            {
                this.AddElement(loChild);
            }
        }

        /// <summary>
        /// Only string, bool, int and double values are passed to SetValue. A cell holding any
        /// other type changes the grid but not the element.
        /// </summary>
        private void dataGridView1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (sender is DataGridView)
            {
                DataGridView dgv = sender as DataGridView;
                DataGridViewRow loRow = dgv.Rows[e.RowIndex];
                DataGridViewCell loCell = loRow.Cells[e.ColumnIndex];
                OBRAVOMain.DebugAssert(loRow.Cells[loRow.Cells.Count - 1].Value is OBRAVOElement, "Assert Fails", "dataGridView1_CellEndEdit", 93);
                // The element is read from the row's last cell, which is the ElementHandle column.
                OBRAVOElement loElement = loRow.Cells[loRow.Cells.Count - 1].Value as OBRAVOElement;
                if (loCell.Value is string)
                {
                    loElement.SetValue(loCell.OwningColumn.Name, (string)loCell.Value);
                }
                else if (loCell.Value is bool)
                {
                    loElement.SetValue(loCell.OwningColumn.Name, (bool)loCell.Value);
                }
                else if (loCell.Value is int)
                {
                    loElement.SetValue(loCell.OwningColumn.Name, (int)loCell.Value);
                }
                else if (loCell.Value is double)
                {
                    loElement.SetValue(loCell.OwningColumn.Name, (double)loCell.Value);
                }
                // Each other selected cell receives the edited value, and its row's element is set
                // under the edited cell's column name. For example, selecting three rows in column
                // X and editing one to 40 calls SetValue on all three elements with 40.
                foreach (DataGridViewCell loLoopCell in dgv.SelectedCells)
                {
                    if (!object.ReferenceEquals(loLoopCell, loCell))
                    {
                        loRow = loLoopCell.OwningRow;
                        OBRAVOMain.DebugAssert(loRow.Cells[loRow.Cells.Count - 1].Value is OBRAVOElement, "Assert Fails", "dataGridView1_CellEndEdit", 109);
                        loElement = loRow.Cells[loRow.Cells.Count - 1].Value as OBRAVOElement;
                        loLoopCell.Value = loCell.Value;
                        if (loCell.Value is string)
                        {
                            loElement.SetValue(loCell.OwningColumn.Name, (string)loCell.Value);
                        }
                        else if (loCell.Value is bool)
                        {
                            loElement.SetValue(loCell.OwningColumn.Name, (bool)loCell.Value);
                        }
                        else if (loCell.Value is int)
                        {
                            loElement.SetValue(loCell.OwningColumn.Name, (int)loCell.Value);
                        }
                        else if (loCell.Value is double)
                        {
                            loElement.SetValue(loCell.OwningColumn.Name, (double)loCell.Value);
                        }
                    }
                }

                // Redraws the grid so the copied values appear at once.
                dgv.Refresh();
            }
            return;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BulkEditForm));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(845, 605);
            this.tabControl1.TabIndex = 0;
            // 
            // BulkEditForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(845, 605);
            this.Controls.Add(this.tabControl1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(610, 434);
            this.Name = "BulkEditForm";
            this.Text = "Raw Values Bulk Edit";
            this.ResumeLayout(false);
        }
    }
}
