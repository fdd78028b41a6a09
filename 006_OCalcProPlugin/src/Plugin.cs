/*
 * Adds a menu command to the host application that exports the loaded pole's analysis results to a
 * CSV file. The host calls AddToMenu, which stores the main window reference, places the command
 * in a toolbar drop-down and hooks its click. A click runs DoPluginAction, which checks that a
 * pole is loaded and calculated, asks through a popup menu which of three exports to run, then
 * asks for a target file. Each export kind remembers its last folder in the current user's
 * registry. The file holds report parameters and tables, bending-moment use per wind angle and
 * height, or guy tensions per wind angle.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using LanlaNex;

namespace OCalcProPlugin
{
    public class Plugin : PPLPluginInterface
    {
        #region Private data
        /// <summary>
        /// Host main window, set only by AddToMenu; DoPluginAction reads the loaded pole and its
        /// forces through it.
        /// </summary>
        private PPLMain cPPLMain = null;
        private ToolStripMenuItem cInjectedButton = null;
        #endregion Private data
        #region Properties
        public PLUGIN_TYPE Type
        {
            get
            {
                return PLUGIN_TYPE.INJECTED;
            }
        }
        public string Name
        {
            get
            {
                return "Export Analysis Data";
            }
        }
        public string Description
        {
            get
            {
                return Name;
            }
        }
        #endregion Properties
        #region Methods
        public void AddForm(PPLMain pPPLMain)
        {
            // The plugin reports itself as INJECTED, so it supplies no docked form and this call
            // always throws.
            throw new NotImplementedException(Name + " is not a docked plugin.");
        }
        public void AddToMenu(PPLMain pPPLMain, ToolStrip pToolStrip)
        {
            cPPLMain = pPPLMain;
            cInjectedButton = new ToolStripMenuItem(Name);
            // The command goes into the toolbar item at index 3. If that item is not a drop-down
            // button, the command is created and wired but never shown. A toolbar with fewer than
            // four items makes the indexer throw.
            const int kMenuIndex = 3;
            if (pToolStrip.Items[kMenuIndex] is ToolStripDropDownButton)
            {
                var tsb = pToolStrip.Items[kMenuIndex] as ToolStripDropDownButton;
                // Inserting at index 0 puts the command at the top of the drop-down list.
                tsb.DropDownItems.Insert(0, cInjectedButton);
            }
            cInjectedButton.Click += new EventHandler(showOnGoogleEarth_Click);
        }
        private void showOnGoogleEarth_Click(object sender, EventArgs e)
        {
            try
            {
                DoPluginAction();
            }
            catch (Exception ex)
            {
                // Catches failures that happen before the export's own handler, such as registry
                // access or dialog setup, and shows only the message text.
                MessageBox.Show(ex.Message);
            }
        }
        private void tsb_DropDownOpened(object sender, EventArgs e)
        {
            bool enabled = false;
            if (cPPLMain != null && cPPLMain.GetMainStructure() != null
                && cPPLMain.CurrentPoleLoadInfo != null)
            { enabled = true; }
            cInjectedButton.Enabled = enabled;
        }
        public PPLClearance.ClearanceSagProvider GetClearanceSagProvider(PPLMain pMain)
        {
            // Returns null, so this plugin supplies no clearance sag provider.
            return null;
        }
        private void DoPluginAction()
        {
            // Both checks are needed: every export reads CurrentPoleLoadInfo, and a missing
            // structure means no calculation results exist to export.
            if (cPPLMain.CurrentPoleLoadInfo == null || cPPLMain.GetMainStructure() == null)
            {
                PPLMessageBox
                    .Show("Export is only available when pole is loaded and calculated.");
                return;
            }
            PPLPopupMenu menu = new PPLPopupMenu();
            // Menu ids double as export selectors. The branches below test 200, 300 and 400, and 0
            // means cancel.
            menu.AppendString(200, "Basic Analysis Data");
            menu.AppendString(300, "Sweep Analysis Data");
            menu.AppendString(400, "Guy Tension Data");
            menu.AppendSeparator();
            menu.AppendString(0, "&Cancel");
            Point position = Cursor.Position;
            // Returns the id of the picked item. A result of 0, as from Cancel, ends the action
            // before any dialog opens.
            Int32 choice = menu.TrackPopupMenu(position, cPPLMain);
            menu.DestroyMenu();
            if (choice == 0) { return; }
            SaveFileDialog saveDialog = new SaveFileDialog();
            saveDialog.Filter = "Data file|*.csv";
            saveDialog.Title = "Export To";
            String registryPath = PPLMain.cRegistryBase + "DataExport";
            // The value name includes the choice, so for example the sweep export reads and writes
            // "LastCSV300" and each kind keeps its own folder.
            String valueName = "LastCSV" + choice.ToString();
            PPLMain.PPLRegistry.RegistryKey key = PPLMain.PPLRegistry.Registry.CurrentUser
                .OpenSubKey(registryPath);
            if (key == null)
            {
                key = PPLMain.PPLRegistry.Registry.CurrentUser.CreateSubKey(registryPath);
            }
            // With no stored folder, the dialog starts in the user's Personal (Documents) folder.
            saveDialog.InitialDirectory = key.GetValue(valueName,
                Environment.GetFolderPath(Environment.SpecialFolder.Personal))
                .ToString();
            if (saveDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // Gets the key again through CreateSubKey before writing the chosen folder, so
                    // the folder is saved before the file is written.
                    key = PPLMain.PPLRegistry.Registry.CurrentUser.CreateSubKey(registryPath);
                    key.SetValue(valueName, Path.GetDirectoryName(saveDialog.FileName));
                    // The writer creates or overwrites the file. An early return inside a branch
                    // leaves it as the writer created it, and no completion message appears.
                    using (StreamWriter writer = new StreamWriter(saveDialog.FileName))
                    {
                        if (choice == 200)
                        {
                            ReportItems reportItems = new ReportItems(cPPLMain.CurrentPoleLoadInfo, cPPLMain
                                , String.Empty);
                            writer.WriteLine("Parameter,Value");
                            // Writes one Parameter,Value row for each public instance property of
                            // the report parameters, in reflection order.
                            foreach (var property in reportItems.cReportParameters.GetType()
                                .GetProperties(System.Reflection.BindingFlags.GetProperty
                                | System.Reflection.BindingFlags.SetProperty
                                | System.Reflection.BindingFlags.Instance
                                | System.Reflection.BindingFlags.Public))
                            {
                                var propertyName = property.Name;
                                var propertyValue = property.GetValue(reportItems.cReportParameters, null);
                                writer.Write(propertyName);
                                writer.Write(",");
                                String text = propertyValue.ToString();
                                // Values containing a comma are wrapped in double quotes so they
                                // stay in one cell; for example 1,200 is written as "1,200".
                                if (text.Contains(","))
                                {
                                    writer.Write("\"");
                                    writer.Write(text);
                                    writer.WriteLine("\"");
                                }
                                else
                                {
                                    writer.WriteLine(text);
                                }
                            }
                            writer.WriteLine();
                            writer.WriteLine("Data Tables");
                            foreach (System.Data.DataTable table in reportItems.cDataSet.Tables)
                            {
                                writer.WriteLine();
                                // Each table gets a blank line, its name, and a header that starts
                                // with a Row column followed by the column names.
                                writer.WriteLine(table.TableName);
                                writer.Write("Row");
                                foreach (System.Data.DataColumn column in table.Columns)
                                {
                                    var columnName = column.ColumnName;
                                    writer.Write(",");
                                    writer.Write(columnName);
                                }
                                writer.WriteLine();
                                // Rows are numbered from 1 in a leading column that has no
                                // counterpart in the table data.
                                int rowNumber = 1;
                                foreach (System.Data.DataRow row in table.Rows)
                                {
                                    writer.Write(rowNumber.ToString());
                                    rowNumber++;
                                    foreach (System.Data.DataColumn column in table.Columns)
                                    {
                                        writer.Write(",");
                                        var cell = row[column];
                                        writer.Write(cell.ToString());
                                    }
                                    writer.WriteLine();
                                }
                            }
                        }
                        else if (choice == 300)
                        {
                            var loadInfo = cPPLMain.CurrentPoleLoadInfo;
                            if (loadInfo == null) { return; }
                            // cForces is swapped below so the moment calculations use each wind
                            // angle's forces, so the original is saved here and put back after the
                            // loop.
                            var savedForces = loadInfo.cForces;
                            var heights = loadInfo.GetChartHeights();
                            writer.Write("Angle");
                            foreach (var height in heights)
                            {
                                writer.Write(",");
                                // Heights are rounded to whole numbers only for the header; the
                                // exact heights are used in the calculations.
                                writer.Write(Math.Round(height.cHeight).ToString());
                            }
                            writer.WriteLine();
                            foreach (KeyValuePair<Int32, ForcesAtWindAngles.BasicForces> entry in loadInfo.cForcesAtWindAngles.cBasicForcesAtWindAngles)
                            {
                                // Fine-sweep entries are skipped, so only the coarse wind angles
                                // produce rows.
                                if (entry.Value.cFineSweep) { continue; }
                                loadInfo.cForces = entry.Value;
                                // Converts the wind angle from radians to whole degrees; for
                                // example π/2 gives 90.
                                writer.Write(Math.Round(entry.Value.cWindAngle * 180 /Math.PI).ToString());
                                foreach (var height in heights)
                                {
                                    double moment = loadInfo
                                        .PoleBendingMomentAtHeight(height.cHeight)
                                        .BendingMagnitude;
                                    double capacity = loadInfo.BendingMomentCapacityAtHeight(height.cHeight);
                                    // Percent of capacity used; for example a moment of 12000
                                    // against a capacity of 48000 gives 25. It is written rounded
                                    // to two decimals.
                                    double percent = moment / capacity * 100;
                                    writer.Write(",");
                                    writer.Write(Math.Round(percent, 2).ToString());
                                }
                                writer.WriteLine();
                            }
                            // Restores the forces that were active before the sweep, so the host
                            // sees the same state it had before the export.
                            loadInfo.cForces = savedForces;
                        }
                        else if (choice == 400)
                        {
                            var loadInfo = cPPLMain.CurrentPoleLoadInfo;
                            if (loadInfo == null) { return; }
                            var pole = cPPLMain.GetPole();
                            if (pole == null) { return; }
                            // With no guy vectors, nothing is written, but the completion message
                            // still appears.
                            if (pole.GuyVectors != null)
                            {
                                writer.Write("\"Angle\"");
                                for (Int32 index = 0; index < pole.GuyVectors.Count; index++)
                                {
                                    writer.Write(",\"");
                                    // Each header cell is the guy or brace identification name,
                                    // quoted. Column order follows pole.GuyVectors.
                                    writer.Write(pole.GuyVectors[index]
                                        .cGuyInfo.cGuyBrace.DisplayedName(PPLElement.DISPLAY_NAME_MODE
                                        .IDENTIFICATION));
                                    writer.Write("\"");
                                }
                                writer.WriteLine();
                                foreach (KeyValuePair<Int32, ForcesAtWindAngles.BasicForces>
                                    entry in loadInfo.cForcesAtWindAngles
                                    .cBasicForcesAtWindAngles)
                                {
                                    if (entry.Value.cFineSweep) { continue; }
                                    var windAngle = entry.Value.cWindAngle;
                                    writer.Write(Math.Round(windAngle * 180 / Math.PI).ToString());
                                    for (Int32 index = 0; index < pole.GuyVectors.Count; index++)
                                    {
                                        writer.Write(",");
                                        // The per-angle guy vectors are read with the same index
                                        // as the pole's guy list, so both lists must have the same
                                        // count and order. The sign is dropped, so only the
                                        // tension magnitude is exported.
                                        var tension = Math.Abs(entry.Value.cGuyVectors[index]
                                            .cTensionLbs);
                                        // Tensions are stored in pounds. In metric mode they are
                                        // converted to newtons; otherwise pounds are written,
                                        // rounded to two decimals. For example -150.456 lbs
                                        // becomes 150.46.
                                        if (LanlaNex.PPLGridModel.Attribute.UnitsConvention == LanlaNex.PPLGridModel.Attribute.UNITS_CONVENTION.METRIC)
                                        {
                                            writer.Write(Math.Round(LanlaNex.PPLGridModel.Attribute.PoundsToNewtons(tension)
                                                ,2).ToString());
                                        }
                                        else
                                        {
                                            writer.Write(Math.Round(tension,2).ToString());
                                        }
                                    }
                                    writer.WriteLine();
                                }
                            }
                        }
                    }
                    PPLMessageBox.Show("Export completed.","Done");
                }
                catch (Exception ex)
                {
                    // Any failure while writing the registry or the file is reported here. Output
                    // written before the failure stays in the file.
                    PPLMessageBox.Show(ex, "Error exporting data");
                }
            }
        }

        #endregion Methods
    }
}
