using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace ET_Truss_Selector
{
    /// <summary>
    /// "Available Trusses": one row per truss size, one column per truss property.
    /// </summary>
    public class TrussInfo : Info
    {
        /// <summary>
        /// The base is built with no values; its two columns are then cleared and replaced.
        /// </summary>
        public TrussInfo(List<TrussCalcs.Truss> pTrusses) : base(new Dictionary<string, object>())
        {
            this.Text = "Available Trusses";
            this.listView1.Columns.Clear();
            // The same array drives both the columns and the cells, so they line up whatever order
            // reflection returns.
            PropertyInfo[] lProperties = typeof(TrussCalcs.Truss).GetProperties(BindingFlags.Instance | BindingFlags.Public);
            foreach (PropertyInfo lProperty in lProperties)
            {
                // Each column is 90 px wide.
                this.listView1.Columns.Add(lProperty.Name, 90);
            }
            foreach (TrussCalcs.Truss lTruss in pTrusses)
            {
                // A truss with no public properties adds no row.
                ListViewItem lItem = null;
                foreach (PropertyInfo lProperty in lProperties)
                {
                    string lValue = Convert.ToString(lProperty.GetValue(lTruss, null));
                    // The first property becomes the row's main text and the rest become subitems.
                    // A null value shows as an empty cell.
                    if (lItem == null) lItem = this.listView1.Items.Add(lValue);
                    else lItem.SubItems.Add(lValue);
                }
            }
        }
    }

    /// <summary>
    /// Shows names and values, one per row.
    /// </summary>
    public class Info : Form
    {
        protected ListView listView1 = new ListView();
        private Button buttonOK = new Button();

        public Info(Dictionary<string, object> pValues)
        {
            this.Text = "Calculated Values";
            this.listView1.View = View.Details;
            this.listView1.FullRowSelect = true;
            this.listView1.SetBounds(8, 8, 476, 380);
            this.listView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.listView1.Columns.Add("Property", 236);
            this.listView1.Columns.Add("Value", 236);
            foreach (KeyValuePair<string, object> lPair in pValues)
            {
                // Convert.ToString formats numbers in the current culture.
                this.listView1.Items.Add(lPair.Key).SubItems.Add(Convert.ToString(lPair.Value));
            }
            this.buttonOK.Text = "OK";
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.SetBounds(409, 396, 75, 23);
            this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.AcceptButton = this.buttonOK;
            // Escape also closes the dialog with OK, since the dialog only shows values.
            this.CancelButton = this.buttonOK;
            this.ClientSize = new System.Drawing.Size(492, 427);
            this.Controls.AddRange(new Control[] { this.listView1, this.buttonOK });
            this.StartPosition = FormStartPosition.CenterParent;
        }
    }
}
