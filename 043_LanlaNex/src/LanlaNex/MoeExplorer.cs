using System;
using System.Data;
using System.Windows.Forms;

namespace LanlaNex
{
    /// <summary>
    /// Lists the modulus of elasticity of each wood species under each strength code, from the
    /// species table, in the grid's units (psi, or kPa in metric). After OK cMOE holds the chosen
    /// row's value in those units, as the grid expects of a typed entry.
    /// </summary>
    public partial class MoeExplorer : Form
    {
        public double cMOE = 0;

        public MoeExplorer()
        {
            InitializeComponent();
            bool lMetric = PPLGridModel.Attribute.UnitsConvention != PPLGridModel.Attribute.UNITS_CONVENTION.ENGLISH;
            string lUnits = lMetric ? "kPa" : "psi";
            DataTable lTable = new DataTable();
            lTable.Columns.Add("Species");
            lTable.Columns.Add("Code");
            lTable.Columns.Add("MOE (" + lUnits + ")", typeof(double));
            lTable.Columns.Add("Fiber Stress (" + lUnits + ")", typeof(double));
            foreach (DataRow lRow in new PPLSpeciesDataTable().Rows)
            {
                double lMOE = Convert.ToDouble(lRow["Elasticity"]);
                double lFiber = Convert.ToDouble(lRow["Modulus"]);
                if (lMetric)
                {
                    lMOE = PPLGridModel.Attribute.PSItoKilopascal(lMOE);
                    lFiber = PPLGridModel.Attribute.PSItoKilopascal(lFiber);
                }
                lTable.Rows.Add(lRow["Type"], lRow["Code"], Math.Round(lMOE), Math.Round(lFiber));
            }
            dataGridView1.DataSource = lTable;
        }

        private void dataGridView1_SelectionChanged(object sender, EventArgs e)
        {
            buttonOK.Enabled = dataGridView1.CurrentRow != null;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            cMOE = Convert.ToDouble(dataGridView1.CurrentRow.Cells[2].Value);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void dataGridView1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
                buttonOK_Click(sender, e);
        }
    }
}
