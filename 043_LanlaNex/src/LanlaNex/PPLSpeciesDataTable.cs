/*
 * Builds a fixed, in-memory lookup table of wood species properties that is filled completely when
 * constructed. Each row pairs a species Type and a design Code with Modulus, Elasticity, Density
 * and Table_No values, all added as strings through AddRow. Every column is made read-only before
 * rows are added, so the contents cannot be edited afterwards. Rows are grouped by species, and
 * the same species appears under several codes with possibly different values.
 */
using System;
using System.Data;

namespace LanlaNex
{
    #region Primary Classes

    public class PPLSpeciesDataTable : DataTable
    {
        /// <summary>
        /// Columns and rows are created here, so a new instance is usable without further calls.
        /// </summary>
        public PPLSpeciesDataTable()
        {
            InitializeTableData();
        }


        /// <summary>
        /// Values map by position onto the six columns in the order InitializeTableData creates
        /// them: Type, Code, Modulus, Elasticity, Density, Table_No. An exception from Rows.Add,
        /// such as a wrong value count, is logged and that row is skipped, so the remaining rows
        /// are still added.
        /// </summary>
        private void AddRow(string p1, string p2, string p3, string p4, string p5, string p6)
        {
            try
            {
                Rows.Add(new object[] { p1, p2, p3, p4, p5, p6 });
            }
            catch (Exception ex)
            {
                PPLMain.LogException(ex);
            }
        }


        private void InitializeTableData()
        {
            // The name identifies the table when it is placed in a DataSet or written out as XML.
            TableName = @"Species_Data";

            // Columns.Add with only a name creates string columns, so Modulus, Elasticity and
            // Density are stored as text and readers must parse them into numbers.
            DataColumn colSpecies = Columns.Add("Type");
            DataColumn colCode = Columns.Add("Code");
            DataColumn colModulus = Columns.Add("Modulus");
            DataColumn colElasticity = Columns.Add("Elasticity");
            DataColumn colDensity = Columns.Add("Density");
            DataColumn colTable = Columns.Add("Table_No");

            // ReadOnly is set before any rows exist. Rows.Add still fills these columns, but
            // changing a value in a row already added throws ReadOnlyException.
            colSpecies.ReadOnly = true;
            colCode.ReadOnly = true;
            colModulus.ReadOnly = true;
            colElasticity.ReadOnly = true;
            colDensity.ReadOnly = true;
            colTable.ReadOnly = true;

            //PONDEROSA PINE
            AddRow(@"PONDEROSA PINE", @"GO 95", @"6000", @"1000000", @"50", @"ANSI5");
            // Each species in this first block has four rows, one per Code (GO 95, NESC Standard,
            // NESC Alternate and Other), with identical values. The code order differs from
            // species to species, so lookups must match Type and Code together rather than rely on
            // row position.
            AddRow(@"PONDEROSA PINE", @"NESC Standard", @"6000", @"1000000", @"50", @"ANSI5");
            AddRow(@"PONDEROSA PINE", @"Other", @"6000", @"1000000", @"50", @"ANSI5");
            AddRow(@"PONDEROSA PINE", @"NESC Alternate", @"6000", @"1000000", @"50", @"ANSI5");
           

            //WESTERN RED CEDAR
            AddRow(@"WESTERN RED CEDAR", @"NESC Standard", @"6000", @"1430000", @"50", @"ANSI5");
            AddRow(@"WESTERN RED CEDAR", @"NESC Alternate", @"6000", @"1430000", @"50", @"ANSI5");
            AddRow(@"WESTERN RED CEDAR", @"GO 95", @"6000", @"1430000", @"50", @"ANSI5");
            AddRow(@"WESTERN RED CEDAR", @"Other", @"6000", @"1430000", @"50", @"ANSI5");

            //JACK PINE
            AddRow(@"JACK PINE", @"NESC Alternate", @"6600", @"1600000", @"60", @"ANSI6");
            AddRow(@"JACK PINE", @"GO 95", @"6600", @"1600000", @"60", @"ANSI6");
            AddRow(@"JACK PINE", @"NESC Standard", @"6600", @"1600000", @"60", @"ANSI6");
            AddRow(@"JACK PINE", @"Other", @"6600", @"1600000", @"60", @"ANSI6");
           
            //LODGEPOLE PINE
            AddRow(@"LODGEPOLE PINE", @"NESC Alternate", @"6600", @"1660000", @"60", @"ANSI6");
            AddRow(@"LODGEPOLE PINE", @"NESC Standard", @"6600", @"1660000", @"60", @"ANSI6");
            AddRow(@"LODGEPOLE PINE", @"Other", @"6600", @"1660000", @"60", @"ANSI6");
            AddRow(@"LODGEPOLE PINE", @"GO 95", @"6600", @"1660000", @"60", @"ANSI6");
            
            //RED PINE
            AddRow(@"RED PINE", @"GO 95", @"6600", @"1470000", @"60", @"ANSI6");
            AddRow(@"RED PINE", @"NESC Standard", @"6600", @"1470000", @"60", @"ANSI6");
            AddRow(@"RED PINE", @"NESC Alternate", @"6600", @"1470000", @"60", @"ANSI6");
            AddRow(@"RED PINE", @"Other", @"6600", @"1470000", @"60", @"ANSI6");

            //REDWOOD
            AddRow(@"REDWOOD", @"Other", @"6600", @"1600000", @"60", @"ANSI6");
            AddRow(@"REDWOOD", @"NESC Standard", @"6600", @"1600000", @"60", @"ANSI6");
            AddRow(@"REDWOOD", @"NESC Alternate", @"6600", @"1600000", @"60", @"ANSI6");
            AddRow(@"REDWOOD", @"GO 95", @"6600", @"1600000", @"60", @"ANSI6");
           

            //SITKA SPRUCE
            AddRow(@"SITKA SPRUCE", @"NESC Standard", @"6600", @"1600000", @"60", @"ANSI6");
            AddRow(@"SITKA SPRUCE", @"NESC Alternate", @"6600", @"1600000", @"60", @"ANSI6");
            AddRow(@"SITKA SPRUCE", @"Other", @"6600", @"1600000", @"60", @"ANSI6");
            AddRow(@"SITKA SPRUCE", @"GO 95", @"6600", @"1600000", @"60", @"ANSI6");
            
            //WESTERN FIR
            AddRow(@"WESTERN FIR", @"Other", @"6600", @"1670000", @"60", @"ANSI6");
            AddRow(@"WESTERN FIR", @"GO 95", @"6600", @"1670000", @"60", @"ANSI6");
            AddRow(@"WESTERN FIR", @"NESC Standard", @"6600", @"1670000", @"60", @"ANSI6");
            AddRow(@"WESTERN FIR", @"NESC Alternate", @"6600", @"1670000", @"60", @"ANSI6");

            //WHITE SPRUCE
            AddRow(@"WHITE SPRUCE", @"NESC Standard", @"6600", @"1600000", @"60", @"ANSI6");
            AddRow(@"WHITE SPRUCE", @"NESC Alternate", @"6600", @"1600000", @"60", @"ANSI6");
            AddRow(@"WHITE SPRUCE", @"Other", @"6600", @"1600000", @"60", @"ANSI6");
            AddRow(@"WHITE SPRUCE", @"GO 95", @"6600", @"1600000", @"60", @"ANSI6");

            //ALASKA YELLOW CEDAR
            AddRow(@"ALASKA YELLOW CEDAR", @"Other", @"7400", @"1600000", @"60", @"ANSI7");
            AddRow(@"ALASKA YELLOW CEDAR", @"GO 95", @"7400", @"1600000", @"60", @"ANSI7");
            AddRow(@"ALASKA YELLOW CEDAR", @"NESC Alternate", @"7400", @"1600000", @"60", @"ANSI7");
            AddRow(@"ALASKA YELLOW CEDAR", @"NESC Standard", @"7400", @"1600000", @"60", @"ANSI7");

            //DOUGLAS FIR
            AddRow(@"DOUGLAS FIR", @"NESC Standard", @"7600", @"2380000", @"60", @"ANSI8");
            AddRow(@"DOUGLAS FIR", @"GO 95", @"7600", @"2380000", @"60", @"ANSI8");
            AddRow(@"DOUGLAS FIR", @"Other", @"7600", @"2380000", @"60", @"ANSI8");
            AddRow(@"DOUGLAS FIR", @"NESC Alternate", @"7600", @"2380000", @"60", @"ANSI8");
            
            //OTHER
            AddRow(@"OTHER", @"Other", @"8000", @"1600000", @"60", @"ANSI8");
            AddRow(@"OTHER", @"GO 95", @"8000", @"1600000", @"60", @"ANSI8");
            AddRow(@"OTHER", @"NESC Alternate", @"8000", @"1600000", @"60", @"ANSI8");
            AddRow(@"OTHER", @"NESC Standard", @"8000", @"1600000", @"60", @"ANSI8");

            //SOUTHERN PINE
            AddRow(@"SOUTHERN PINE", @"NESC Alternate", @"8000", @"2130000", @"60", @"ANSI8");
            AddRow(@"SOUTHERN PINE", @"GO 95", @"8000", @"2130000", @"60", @"ANSI8");
            AddRow(@"SOUTHERN PINE", @"NESC Standard", @"8000", @"2130000", @"60", @"ANSI8");
            AddRow(@"SOUTHERN PINE", @"Other", @"8000", @"2130000", @"60", @"ANSI8");
            

            //WESTERN LARCH
            AddRow(@"WESTERN LARCH", @"Other", @"8400", @"1900000", @"60", @"ANSI9");
            AddRow(@"WESTERN LARCH", @"GO 95", @"8400", @"1900000", @"60", @"ANSI9");
            AddRow(@"WESTERN LARCH", @"NESC Alternate", @"8400", @"1900000", @"60", @"ANSI9");
            // After this last ANSI row, the remaining rows add one CSA Standards entry per
            // species, often with values unlike that species' rows above. For example, ponderosa
            // pine has 5600, 1190000, 50 and CSA7 here against 6000, 1000000, 50 and ANSI5 under
            // the other codes, so Code alone decides which set is read.
            AddRow(@"WESTERN LARCH", @"NESC Standard", @"8400", @"1900000", @"60", @"ANSI9");
            
            //LODGEPOLE PINE
            AddRow(@"LODGEPOLE PINE", @"CSA Standards", @"6600", @"1190000", @"60", @"CSA10");

            //YELLOW CEDAR
            AddRow(@"YELLOW CEDAR", @"CSA Standards", @"6600", @"1120000", @"50", @"CSA10");

            //DOUGLAS FIR (Interior)
            AddRow(@"DOUGLAS FIR (Interior)", @"CSA Standards", @"6800", @"2030000", @"60", @"CSA11");

            //WESTERN HEMLOCK
            AddRow(@"WESTERN HEMLOCK", @"CSA Standards", @"6800", @"1390000", @"60", @"CSA11");
            
            //OTHER
            AddRow(@"OTHER", @"CSA Standards", @"7800", @"1520000", @"60", @"CSA12");
            
            //SCOTS PINE
            AddRow(@"SCOTS PINE", @"CSA Standards", @"7800", @"1520000", @"60", @"CSA12");
            
            //SOUTHERN PINE
            AddRow(@"SOUTHERN PINE", @"CSA Standards", @"7800", @"1595000", @"60", @"CSA12");
            
            //DOUGLAS FIR (Coastal)
            AddRow(@"DOUGLAS FIR (Coastal)", @"CSA Standards", @"8000", @"2030000", @"60", @"CSA13");
            
            //WESTERN LARCH
            AddRow(@"WESTERN LARCH", @"CSA Standards", @"8000", @"1885000", @"60", @"CSA13");
            
            
            //EASTERN WHITE CEDAR
            AddRow(@"EASTERN WHITE CEDAR", @"CSA Standards", @"3700", @"1885000", @"50", @"CSA4");

            //EASTERN WHITE PINE
            AddRow(@"EASTERN WHITE PINE", @"CSA Standards", @"4900", @"1120000", @"50", @"CSA5");
           
            //SPRUCE
            AddRow(@"SPRUCE", @"CSA Standards", @"4900", @"1030000", @"60", @"CSA5");
           
            //AMABILIS FIR
            AddRow(@"AMABILIS FIR", @"CSA Standards", @"5400", @"1220000", @"60", @"CSA6");

            //PONDEROSA PINE
            AddRow(@"PONDEROSA PINE", @"CSA Standards", @"5600", @"1190000", @"50", @"CSA7");
            
            //WESTERN RED CEDAR
            AddRow(@"WESTERN RED CEDAR", @"CSA Standards", @"5600", @"1120000", @"50", @"CSA7");
            
            //RED PINE
            AddRow(@"RED PINE", @"CSA Standards", @"6000", @"1290000", @"60", @"CSA8");
            
            //JACK PINE
            AddRow(@"JACK PINE", @"CSA Standards", @"6400", @"1885000", @"60", @"CSA9");
        }
    }

    #endregion
}
