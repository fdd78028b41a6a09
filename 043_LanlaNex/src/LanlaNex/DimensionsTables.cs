/*
 * Builds two fixed lookup tables as DataTable subclasses that create their own schema and rows in
 * the constructor, so a new instance is ready to read or bind with no further calls. Each table
 * has two columns that are made read-only before the literal rows are loaded. Rows go in through a
 * private AddRow that logs any failure through OBRAVOMain.LogException and carries on, so
 * construction does not throw for a bad row.
 */
namespace LanlaNex
{
    using System.Data;

    public class OBRAVODimensionTables : DataTable
    {
        public OBRAVODimensionTables()
        {
            this.InitializeTableData();
        }
        /// <summary>
        /// The exception is logged and swallowed, so a row that fails to add is simply missing and
        /// the table comes out one row short.
        /// </summary>
        private void AddRow(string p1, string p2)
        {
            try
            {
                this.Rows.Add(p1, p2);
            }
            catch(System.Exception ex)
            {
                OBRAVOMain.LogException(ex);
            }
        }

        private void InitializeTableData()
        {
            this.TableName = "Dimension_Tables";

            // Columns.Add with only a name makes string columns, and no primary key is set, so a
            // repeated Table_No value would not be rejected.
            DataColumn dtCol = this.Columns.Add("Table_No");
            DataColumn dtCol2 = this.Columns.Add("Description");

            // ReadOnly stops changes to values once a row is in the table but does not stop new
            // rows being added, so the AddRow calls below still succeed.
            dtCol.ReadOnly = true;
            dtCol2.ReadOnly = true;

            // Rows are listed in text order of the key, so CSA10 to CSA13 come before CSA4; code
            // that reads rows by position sees this order.
            AddRow("ANSI3", "ANSI 05.1 Standards - Northern White Cedar Poles");
            AddRow("ANSI4", "ANSI 05.1 Standards - Engelmann Spruce Poles");
            AddRow("ANSI5", "ANSI 05.1 Standards - Western Red Cedar and Ponderosa Pine Poles");
            AddRow("ANSI6", "ANSI 05.1 Standards - Jack Pine, Lodegpole Pine, Red Pine, Redwood, Sitka Spruce, Western Fir and White Spruce Poles");
            AddRow("ANSI7", "ANSI 05.1 Standards - Alaska Yellow Cedar and Western Hemlock Poles");
            AddRow("ANSI8", "ANSI 05.1 Standards - Douglas Fir (both Types) and Southern Pine Poles");
            AddRow("ANSI9", "ANSI 05.1 Standards - Western Larch Poles");
            AddRow("CSA10", "CSA Standards - Lodgepole Pine and Yellow Cedar Poles (Fibre Stress 6600 psi)");
            AddRow("CSA11", "CSA Standards - Western Hemlock and Interior Douglas Fir Poles (Fibre Stress 6800 psi)");
            AddRow("CSA12", "CSA Standards - Southern Yellow and Scots Pine Poles (Fibre Stress 7800 psi)");
            AddRow("CSA13", "CSA Standards - Western Larch and Coastal Douglas Fir Poles (Fibre Stress 8000 psi)");
            AddRow("CSA4", "CSA Standards - Eastern White Cedar Poles (Fibre Stress 3700 psi)");
            AddRow("CSA5", "CSA Standards - Spruce and Eastern White Pine Poles (Fibre Stress 4900 psi)");
            AddRow("CSA6", "CSA Standards - Amabilis Fir Poles (Fibre Stress 5400 psi)");
            AddRow("CSA7", "CSA Standards - Western Red Cedar and Ponderosa Pine Poles (Fibre Stress 5600 psi)");
            AddRow("CSA8", "CSA Standards - Red Pine Poles (Fibre Stress 6000 psi)");
            AddRow("CSA9", "CSA Standards - Jack Pine Poles (Fibre Stress 6400 psi)");
        }
    }
    public class PPLTopCircumferenceTable : DataTable
    {
        public PPLTopCircumferenceTable()
        {
            this.InitializeTableData();
        }
        private void AddRow(string p1, double p2)
        {
            try
            {
                this.Rows.Add(p1, p2);
            }
            catch (System.Exception ex)
            {
                OBRAVOMain.LogException(ex);
            }
        }

        private void InitializeTableData()
        {
            this.TableName = "Top_Circumference";
            
            // Both columns are created by name only, so Circ_At_Top is string-typed even though
            // AddRow passes a double.
            DataColumn dtCol = this.Columns.Add("Class");
            DataColumn dtCol2 = this.Columns.Add("Circ_At_Top");

            dtCol.ReadOnly = true;
            dtCol2.ReadOnly = true;            
            
            // Keys are in text order, so "10" follows "1" and H1 to H6 come last; from 7 (15.0)
            // the value rises by 2 per step through 1 (27.0) to H6 (39.0), 9 shares 15.0 with 7,
            // and 10 has 12.0.
            AddRow("1" ,  27.0);
            AddRow("10",  12.0);
            AddRow("2" ,  25.0);
            AddRow("3" ,  23.0);
            AddRow("4" ,  21.0);
            AddRow("5" ,  19.0);
            AddRow("6" ,  17.0);
            AddRow("7" ,  15.0);
            AddRow("9" ,  15.0);
            AddRow("H1",  29.0);
            AddRow("H2",  31.0);
            AddRow("H3",  33.0);
            AddRow("H4",  35.0);
            AddRow("H5",  37.0);
            AddRow("H6",  39.0);
        }
    }
}
