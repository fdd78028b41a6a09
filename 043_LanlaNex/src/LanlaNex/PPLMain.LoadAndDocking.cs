/*
 * Sets up the main control when it loads: it names and tags each dockable panel with a fixed Guid,
 * registers the panels in cDockedPanels keyed by the Guid string, loads enabled plugins from
 * *.pplugin files, and fills the named-layout list. Docking layouts are saved to and restored from
 * XML through dockPanel1, and FormFactory maps each stored persist string back to a panel in
 * cDockedPanels, so panels must be registered before any restore. Tool dialogs are positioned
 * through SetToolFormPosition, which records the form in shared fields that its VisibleChanged and
 * FormClosing handlers read later. Plugin switches, checked states and some paths are kept as
 * per-user registry values under cRegistryBase.
 */
#region Using directives

using System;
using System.Collections.Specialized;
using System.IO;
using System.Windows.Forms;
using System.Management;
using System.Drawing;
using WeifenLuo.WinFormsUI.Docking;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Win32;
using System.Text;
using System.Resources;

#endregion

namespace LanlaNex
{
    public partial class PPLMain : UserControl

    {
        #region PPLMain Building/Initialization

        #region Control Event Definitions

        /// <summary>
        /// When gPreventDoubleLoad is set, this runs only once per control. The designer-mode exit
        /// comes before cFormLoaded is set, so a design-time load never marks the control as
        /// loaded. Without cInventory nothing else is set up, including the panel dictionary, so
        /// later layout restores through FormFactory would find no panels.
        /// </summary>
        private void PPLMain_Load(object sender, EventArgs e)
        {
            if (PPLMain.gPreventDoubleLoad && cFormLoaded) return;
            if (this.DesignMode) return;
            cFormLoaded = true;

            if (cInventory == null) return;
            cInventory.cOBRAVOMain = this;
            cInventory.Text = "Inventory";
            cInventory.TabText = "Inventory";
            // Each panel gets a fixed Guid, and its string becomes the panel's key in
            // cDockedPanels below. If a value is changed, layouts stored with the old string no
            // longer resolve to this panel through FormFactory.
            cInventory.cGuid = new Guid(0xfa496a7bU, 0xEF5D, 0x455E, 0xba, 0x32, 0x8, 0x9a, 0x49, 0x58, 0x40, 0x3b); //put Guid on form
            cInventory.obravoTreeBase1.AfterSelect += new TreeViewEventHandler(this.cInventory_AfterSelect);

            //Catalogs........
            cCatalogManager.BuildCatalogForms();

            //3D View control
            c3DView.Text = "3D View"; //put string on form
            c3DView.TabText = "3D View";
            c3DView.cGuid = new Guid(0xfa496a7bU, 0xEF5D, 0x455E, 0xba, 0x32, 0x8, 0x9a, 0x49, 0x58, 0x42, 0x5d);
            c3DView.ShowCompass(this.showCompassIn3DViewToolStripMenuItem.Checked);

            //2D View control
            c2DView.Text = "Schematic"; //put string on form
            c2DView.TabText = "Schematic";
            c2DView.cGuid = new Guid(0xfa496a7bU, 0xEF5D, 0x455E, 0xba, 0x32, 0x8, 0x9a, 0x49, 0x58, 0x43, 0x6e);

            //Data Entry Panel
            cDEP.obravoGridPanel1.cOBRAVOMain = this;
            cDEP.Text = "Data Entry"; //put string on form
            cDEP.TabText = "Data Entry";
            cDEP.cGuid = new Guid(0xfa496a7bU, 0xEF5D, 0x455E, 0xba, 0x32, 0x8, 0x9a, 0x49, 0x58, 0x44, 0x7f);

            //Charts Editor
            cCharts.Text = "Charts";
            cCharts.TabText = "Charts";
            cCharts.cGuid = new Guid(0xfa496a7bU, 0xEF5D, 0x455E, 0xba, 0x32, 0x8, 0x9a, 0x49, 0x58, 0xF2, 0xf3); //Make sure this matches the number in designer

            //Reports Editor/Viewer
            cReports.Text = "Reports"; //put string on form
            cReports.TabText = "Reports";
            cReports.cGuid = new Guid(0xfa49622bU, 0xEF2A, 0x475E, 0xba, 0x32, 8, 0x9a, 0x49, 0x58, 0xF2, 0xf3);

            //Overhead view control
            cOverheadView.Text = "Top View"; //put string on form
            cOverheadView.TabText = "Top View";
            cOverheadView.cGuid = new Guid(0xfa496a7bU, 0xEF5D, 0x455E, 0xba, 0x32, 0x8, 0x9a, 0x49, 0x58, 0x45, 0x80);

            //Capacity Report
            cCapReport.Text = "Capacity"; //put string on form
            cCapReport.TabText = "Capacity";
            cCapReport.cGuid = new Guid(0xfa496a7bU, 0xEF5D, 0x455E, 0xba, 0x32, 0x8, 0x9a, 0x49, 0x58, 0x46, 0x81);
            cCapReport.SignalNoPole();

            //HeatMap
            cHeatMap.Text = "Heat Map";
            cHeatMap.TabText = "HeatMap";
            cHeatMap.cGuid = new Guid(0xfa496a7bU, 0xEF5D, 0x455E, 0xbc, 0x32, 0x8, 0x9b, 0x49, 0x58, 0x46, 0x82);

            //Photo Measure
            cPhotoMeasure.cPPLMain = this;
            cPhotoMeasure.Text = "Measure"; //put string on form
            cPhotoMeasure.TabText = "Measure";
            cPhotoMeasure.cGuid = new Guid(0xfa496a7bU, 0xEF5D, 0x455E, 0xba, 0x32, 0x8, 0x9a, 0x49, 0x58, 0x47, 0x82);
            // The photo measure toolbar is enabled only when images are not read-only.
            cPhotoMeasure.EnableToolStrip(!this.cImageControlReadOnly);

            //Fill in the docked panels dictionary using the cGuid strings as keys
            cDockedPanels.Add(cInventory.cGuid.ToString(), cInventory); //add inventory
            // Catalog panels are registered only outside viewer mode. In viewer mode, FormFactory
            // returns null for any catalog entries in a saved layout.
            if (!this.ViewerMode)
            {
                //add all the catalogs (type, description, size, and number defined in configuration file)
                foreach (PPLCatalogManager.CatalogDefinition pCatalogDef in cCatalogManager.cCatalogs)
                {
                    PPLCatalogForm localControl = pCatalogDef.cCatalog;
                    cDockedPanels.Add(localControl.cGuid.ToString(), localControl);
                }
            }
            cDockedPanels.Add(c3DView.cGuid.ToString(), c3DView); //add 3D View
            cDockedPanels.Add(c2DView.cGuid.ToString(), c2DView); //add 2D View
            cDockedPanels.Add(cOverheadView.cGuid.ToString(), cOverheadView); //add Overhead View
            cDockedPanels.Add(cDEP.cGuid.ToString(), cDEP); //add Data Entry Panel
            cDockedPanels.Add(cCapReport.cGuid.ToString(), cCapReport); //add capacity report
            cDockedPanels.Add(cHeatMap.cGuid.ToString(), cHeatMap); //add heat map
            cDockedPanels.Add(cPhotoMeasure.cGuid.ToString(), cPhotoMeasure);

            cDockedPanels.Add(cCharts.cGuid.ToString(), cCharts);
            cCharts.HideCharts();
            cDockedPanels.Add(cReports.cGuid.ToString(), cReports);

            // A failure outside a single plugin, such as in listing plugin files or reading the
            // enable flags, ends plugin loading and is shown once as a message; the rest of the
            // load still runs.
            try
            {
                //Plugins
                foreach (string pAssemblyPath in this.GetPluginsAvailable())
                {
                    if (this.IsPluginEnabled(pAssemblyPath))
                    {
                        try
                        {
                            // Creates the type named here from each enabled file. If the created
                            // object does not implement PPLPluginInterface, the cast yields null,
                            // that null is still passed to cLoadedPlugins.Add, and reading Type
                            // then throws into the per-plugin catch below, which disables the
                            // file. The entry is added before the switch, so a plugin that throws
                            // while adding its menu or form stays in cLoadedPlugins.
                            PPLPluginInterface localPlugin = Activator.CreateInstanceFrom(pAssemblyPath, "OCalcProPlugin.Plugin").Unwrap() as PPLPluginInterface;
                            this.cLoadedPlugins.Add(pAssemblyPath, localPlugin);
                            // The plugin's Type decides where it attaches: the toolbar menu, a
                            // docked form, both of these, or the global clearance-sag provider in
                            // PPLClearance.
                            switch (localPlugin.Type)
                            {
                                case PLUGIN_TYPE.MENU_ITEM:
                                    localPlugin.AddToMenu(this, this.toolStrip1);
                                    break;
                                case PLUGIN_TYPE.DOCKED_TAB:
                                    localPlugin.AddForm(this);
                                    break;
                                case PLUGIN_TYPE.BOTH_DOCKED_AND_MENU:
                                    localPlugin.AddForm(this);
                                    localPlugin.AddToMenu(this, this.toolStrip1);
                                    break;
                                case PLUGIN_TYPE.CLEARANCE_SAG_PROVIDER:
                                    // This replaces the global provider, so with several such
                                    // plugins the last one loaded wins.
                                    PPLClearance.gClearanceSagProvider = localPlugin.GetClearanceSagProvider(this);
                                    break;
                                default:
                                    DebugFail("Unexpected plugin type.");
                                    break;
                            }
                        }
                        catch (Exception exc)
                        {
                            // A load error whose message carries this code and the words "not
                            // supported" gets step-by-step unblock instructions; every other error
                            // shows its own message. Both paths switch the plugin off in the
                            // registry, so it is skipped on the next load until re-enabled.
                            if (exc.Message.Contains("0x80131515") && exc.Message.Contains("not supported"))
                            {
                                StringBuilder localBuilder = new StringBuilder();
                                localBuilder.Append("O-Calc® Pro was not able to load plugin \"");
                                localBuilder.AppendLine(Path.GetFileName(pAssemblyPath));
                                localBuilder.AppendLine("\".");
                                localBuilder.AppendLine("Your system security settings are preventing it from loading.");
                                localBuilder.AppendLine();
                                localBuilder.AppendLine("(1) Open file explorer.");
                                localBuilder.Append("(2) Navigate to \"");
                                localBuilder.Append(Path.GetPathRoot(pAssemblyPath));
                                localBuilder.AppendLine("\".");
                                localBuilder.Append("(3) Right-click on \"");
                                localBuilder.Append(Path.GetFileName(pAssemblyPath));
                                localBuilder.AppendLine("\".");
                                localBuilder.AppendLine("(4) Select \"Properties\" from the menu.");
                                localBuilder.AppendLine("(5) At the bottom of the \"General\" tab click \"Unblock\".");
                                localBuilder.AppendLine();
                                localBuilder.AppendLine("If you continue to have problems please contact Galrovik techincal support.");
                                PPLMessageBox.Show(localBuilder.ToString(), "Plugin load error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                this.SetPluginEnabled(pAssemblyPath, false);

                            }
                            else
                            {
                                StringBuilder localBuilder = new StringBuilder();
                                localBuilder.Append("O-Calc® Pro was not able to load plugin \"");
                                localBuilder.AppendLine(Path.GetFileName(pAssemblyPath));
                                localBuilder.AppendLine("\".");
                                localBuilder.AppendLine("Possibly this plugin is for a different version of O-Calc Pro or it is missing a .DLL or other component that it requires.");
                                localBuilder.AppendLine();
                                localBuilder.AppendLine("The specific error was:");
                                localBuilder.AppendLine(exc.Message);
                                localBuilder.AppendLine();
                                localBuilder.AppendLine("If you continue to have problems please contact Galrovik techincal support.");
                                PPLMessageBox.Show(localBuilder.ToString(), "Plugin load error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                this.SetPluginEnabled(pAssemblyPath, false);
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                PPLMessageBox.Show(exc, "Loading plugins");
            }

            // This only lists the saved layout names; no layout is applied here.
            NamedDockingLayoutComboBoxLoad();

            this.undoToolStripMenuItem.Enabled = false;
            this.redoToolStripMenuItem.Enabled = false;

            // Lays out dockPanel1 between the toolbar and status strip once at load, using the
            // same sizing as a real resize.
            this.PPLMain_Resize(this, new EventArgs());
        }

        /// <summary>
        /// Builds the list of plugin files from either the folder given by
        /// GetFolderPath(PPLPlugins) or, when the registry flag PathsUseAlternate is true, a
        /// semicolon-separated list stored in Plugins\Paths. For example "C:\A;;D:\B" yields the
        /// folders C:\A and D:\B, with the empty piece dropped. Missing folders are skipped, and an
        /// error on one folder is logged without stopping the others. The result holds the full
        /// paths of every *.pplugin file found and may be empty.
        /// </summary>
        public StringCollection GetPluginsAvailable()
        {
            var result = new StringCollection();
            var pathCollection = new StringCollection();
            try
            {
                string paths = this.GetFolderPath(PPLFolder.PPLPlugins);
                if (this.GetRegistryValueBool("Plugins", "PathsUseAlternate", false))
                {
                    paths = this.GetRegistryValueString("Plugins", "Paths", this.GetFolderPath(PPLFolder.PPLPlugins));
                }
                foreach (var path in paths.Split(';'))
                {
                    if (!String.IsNullOrEmpty(path))
                    {
                        pathCollection.Add(path);
                    }
                }
            }
            catch (Exception exc)
            {
                LogException(exc);
            }
            foreach (string pluginsPath in pathCollection)
            {
                try
                {
                    if (!String.IsNullOrEmpty(pluginsPath))
                    {
                        if (Directory.Exists(pluginsPath))
                        {
                            foreach (var item in Directory.GetFiles(pluginsPath, "*.pplugin"))
                            {
                                result.Add(item);
                            }
                        }
                    }
                }
                catch (Exception exc)
                {
                    LogException(exc);
                }
            }

            return result;
        }
        /// <summary>
        /// Reads the switch from the Plugins key by file name only, so files with the same name in
        /// different folders share one setting. Only the exact string "Yes" enables a plugin. When
        /// the key or value is absent, "No" is written, so a newly found plugin starts disabled and
        /// appears as off in the registry.
        /// </summary>
        public bool IsPluginEnabled(string pPluginFilename)
        {
            string cKEY = cRegistryBase + @"Plugins";
            var pluginName = Path.GetFileName(pPluginFilename);

            var registryKey = PPLRegistry.Registry.CurrentUser.OpenSubKey(cKEY);

            if (registryKey != null)
            {
                object localValue = registryKey.GetValue(pluginName);
                if (localValue != null)
                {
                    return (localValue.ToString() == "Yes");
                }
            }

            this.SetPluginEnabled(pPluginFilename, false);
            return false;
        }
        /// <summary>
        /// Creates the Plugins key if needed and stores "Yes" or "No" under the plugin's file name,
        /// which is the same name IsPluginEnabled reads.
        /// </summary>
        public void SetPluginEnabled(string pPluginPath, bool pEnabled)
        {
            string cKEY = cRegistryBase + @"Plugins";
            var pluginName = Path.GetFileName(pPluginPath);

            var registryKey = PPLRegistry.Registry.CurrentUser.CreateSubKey(cKEY);

            if (pEnabled) registryKey.SetValue(pluginName, "Yes");
            else registryKey.SetValue(pluginName, "No");
        }
        /// <summary>
        /// Raised from SetToolFormPosition with the form and its persist-size flag, before the
        /// positioning handlers are attached to the form.
        /// </summary>
        public delegate void SetToolFormPositionEventHandler(Form pToolForm, bool pPersistSize);
        public event SetToolFormPositionEventHandler SetToolFormPositionEvent;
        /// <summary>
        /// Derives the persist-size flag from the border style: any fixed style (Fixed3D,
        /// FixedDialog, FixedSingle, FixedToolWindow) means the size is not persisted, while
        /// Sizable or None forms keep their size. Does nothing until cInventory exists.
        /// </summary>
        public void SetToolFormPosition(Form pToolForm)
        {
            if (this.cInventory == null) return;

            bool localPersistSize = ((pToolForm.FormBorderStyle != FormBorderStyle.Fixed3D) &&
                                     (pToolForm.FormBorderStyle != FormBorderStyle.FixedDialog) &&
                                     (pToolForm.FormBorderStyle != FormBorderStyle.FixedSingle) &&
                                     (pToolForm.FormBorderStyle != FormBorderStyle.FixedToolWindow));

            this.SetToolFormPosition(pToolForm, localPersistSize);
        }
        /// <summary>
        /// Prepares a tool form before it is shown and records it in cCurrentToolForm and
        /// cPersistToolFormSize, which the VisibleChanged and FormClosing handlers read. As a
        /// result, only the most recently prepared form is positioned and saved by them. Call it
        /// before ShowDialog, as PopulateWindIce does.
        /// </summary>
        public void SetToolFormPosition(Form pToolForm, bool pPersistSize)
        {
            if (this.cInventory == null) return;

            // Fixed3D, FixedDialog and FixedToolWindow are all rewritten to FixedSingle with no
            // minimize or maximize boxes, taking the parent form's icon when the parent is a form.
            if (((pToolForm.FormBorderStyle == FormBorderStyle.Fixed3D) ||
               (pToolForm.FormBorderStyle == FormBorderStyle.FixedDialog) ||
               (pToolForm.FormBorderStyle == FormBorderStyle.FixedToolWindow)))
            {
                //Hopefully they designed the form with these settings so that it renders correctly:

                pToolForm.FormBorderStyle = FormBorderStyle.FixedSingle;
                pToolForm.MinimizeBox = false;
                pToolForm.MaximizeBox = false;
                if (this.Parent is Form)
                {
                    pToolForm.ShowIcon = true;
                    pToolForm.Icon = (this.Parent as Form).Icon;
                }
                else
                {
                    pToolForm.ShowIcon = false;
                }

                //This makes it look just like System.Windows.Forms.MessageBox
            }

            // A manual start position lets the VisibleChanged handler set the location itself.
            pToolForm.StartPosition = FormStartPosition.Manual;
            pToolForm.SizeGripStyle = SizeGripStyle.Hide;
            pToolForm.ShowInTaskbar = false;

            cCurrentToolForm = pToolForm;
            cPersistToolFormSize = pPersistSize;

            SetToolFormPositionEventFire(pToolForm, pPersistSize);
            pToolForm.VisibleChanged += new EventHandler(pToolForm_VisibleChanged);
            pToolForm.FormClosing += new FormClosingEventHandler(pToolForm_FormClosing);
        }
        /// <summary>
        /// Works on the stored current tool form, not the sender. When the form is shown, it is
        /// placed so the cursor sits a third of the way in; for example, a 300-wide form with the
        /// cursor at X 500 gets Left 400. A saved location from PersistFormLocation may then
        /// replace that, and the result is clamped to this control's screen rectangle.
        /// </summary>
        private void pToolForm_VisibleChanged(object sender, EventArgs e)
        {
            Form localForm = cCurrentToolForm;
            bool localPersist = cPersistToolFormSize;

            if (localForm.Visible)
            {
                localForm.Left = Cursor.Position.X - localForm.Width / 3;
                localForm.Top = Cursor.Position.Y - localForm.Height / 3;
                Rectangle localParentRectangle = this.RectangleToScreen(new Rectangle(this.ClientRectangle.Location, this.ClientRectangle.Size));

                PersistFormLocation localLocation = new PersistFormLocation(localForm, localPersist);
                localLocation.LoadFormLocation();

                // Right and bottom are pulled in first and left and top last. A form larger than
                // the control therefore ends up 15 pixels inside the top-left corner rather than
                // off it.
                if (localForm.Right > localParentRectangle.Right) { localForm.Left = localParentRectangle.Right - localForm.Width; }
                if (localForm.Bottom > localParentRectangle.Bottom) { localForm.Top = localParentRectangle.Bottom - localForm.Height; }
                if (localForm.Left < localParentRectangle.Left) localForm.Left = localParentRectangle.Left + 15;
                if (localForm.Top < localParentRectangle.Top) localForm.Top = localParentRectangle.Top + 15;

            }
        }
        public void SetToolFormPositionEventFire(Form pToolForm, bool pPersistSize)
        {
            if (SetToolFormPositionEvent != null) SetToolFormPositionEvent(pToolForm, pPersistSize);
        }

        /// <summary>
        /// Saves the location only for the form recorded as current; closing any other form that
        /// still has this handler saves nothing.
        /// </summary>
        private void pToolForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (sender is Form)
            {
                if (cCurrentToolForm == (sender as Form))
                {
                    PersistFormLocation localLocation = new PersistFormLocation(cCurrentToolForm);
                    localLocation.SaveFormLocation();
                }
            }
        }
        /// <summary>
        /// On an environment element, a negative Wind Speed, Horiz Wind Pres or Radial Ice value
        /// marks that value as not yet entered. Each such case opens a dialog and loops until a
        /// valid non-negative number is given, then ConstrainCoordinates screens the stored value.
        /// Elements that are not PPLEnvironment are left untouched.
        /// </summary>
        public void PopulateWindIce(PPLElement pElement)
        {
            if (pElement is PPLEnvironment)
            {
                string localWindText = "Wind Speed";
                string localPressureText = "Horiz Wind Pres";
                string localIceText = "Radial Ice";

                if (pElement.GetValueDouble(localWindText) < 0 || pElement.GetValueDouble(localPressureText) < 0)
                {//if either the wind speed or pressure is negative, populate the wind info (both with the currently selected)
                    using (WindEnter localWindEnter = new WindEnter((PPLEnvironment)pElement))
                    {
                        this.SetToolFormPosition(localWindEnter);

                        bool pass = false;
                        while (!pass)
                        {
                            pass = true;
                            localWindEnter.ShowDialog();
                            double localWind = 0.0;
                            try
                            {
                                localWind = System.Convert.ToDouble(localWindEnter.textBox1.Text);
                            }
                            catch
                            {
                                pass = false;
                            }
                            if (pass)
                            {
                                // Combo text containing SPEED means the number is a speed, and
                                // anything else is read as a pressure. Both values are always
                                // written together so they stay consistent with each other.
                                if (localWindEnter.comboBox1.Text.ToUpper().Contains("SPEED"))
                                {//if the speed was selected we are entering wind speed so fill in the speed
                                    double localWindSpeed = localWind; //metric or not
                                    if (PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC) localWindSpeed = PPLGridModel.Attribute.KilometersPerHourMilesPerHour(localWind);
                                    // Pressure in pounds per square foot comes from speed in miles
                                    // per hour as 0.00256·V², so 100 mph gives 25.6. Metric input
                                    // is first passed through KilometersPerHourMilesPerHour.
                                    double localPressure = (Math.Pow(localWindSpeed, 2) * .00256); //Project BOM +5
                                    if (localWindSpeed < 0 || localPressure < 0 || Double.IsNaN(localWindSpeed) || Double.IsNaN(localPressure))
                                    { //Make sure speed and Pressure are both >= 0
                                        pass = false;
                                    }
                                    else
                                    {
                                        pElement.SetValue(localWindText, localWindSpeed);
                                        pElement.SetValue(localPressureText, localPressure);
                                    }
                                }
                                else
                                { //if the speed was not selected we must be entering pressure so fill in the pressure
                                    double localPressure = localWind;
                                    if (PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC) localPressure = PPLGridModel.Attribute.PascalToPoundsPerSquareFoot(localWind);
                                    // This is the inverse of the speed formula: 25.6 psf gives
                                    // sqrt(25.6 / 0.00256) = 100 mph. A negative pressure makes
                                    // Sqrt return NaN, which the check below rejects.
                                    double localWindSpeed = Math.Sqrt(localPressure / .00256); //Project BOM +5
                                    if (localWindSpeed < 0 || localPressure < 0 || Double.IsNaN(localWindSpeed) || Double.IsNaN(localPressure))
                                    { //Make sure speed and Pressure are both >= 0
                                        pass = false;
                                    }
                                    else
                                    {
                                        pElement.SetValue(localWindText, localWindSpeed);
                                        pElement.SetValue(localPressureText, localPressure);
                                    }
                                }
                            }
                            if (!pass) { PPLMessageBox.Show("Invalid wind or pressure value.  Negative values not allowed.", "Bad Value"); }
                        } //invalid wind entry
                    }
                    // Runs after the dialog loop, on the stored wind speed only.
                    pElement.ConstrainCoordinates(localWindText); //screen for too-big values

                } //wind speed is negative
                if ((pElement.GetValueDouble(localIceText) < 0))
                {
                    using (IceEnter localIceEnter = new IceEnter((PPLEnvironment)pElement))
                    {
                        this.SetToolFormPosition(localIceEnter);

                        bool pass = false;
                        while (!pass)
                        {
                            pass = true;
                            localIceEnter.ShowDialog();
                            double localIce = 0.0;
                            try
                            {
                                localIce = System.Convert.ToDouble(localIceEnter.textBox1.Text);
                                // Metric entries are in millimetres and are converted to inches
                                // before the range check, so the stored value is in inches.
                                if (PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC)
                                { //metric user entered mm so we need convert back to inches
                                    localIce = PPLGridModel.Attribute.MillimetersToInches(localIce);
                                }

                            }
                            catch
                            {
                                pass = false;
                            }
                            // A parse failure leaves localIce at 0, so that case is caught only by
                            // the flag set in the catch.
                            if ((localIce < 0) || Double.IsNaN(localIce)) pass = false;
                            if (pass)
                            {//we have the ice
                                pElement.SetValue(localIceText, localIce);
                            }
                            if (!pass) { PPLMessageBox.Show("Invalid ice thickness value.  Negative values not allowed.", "Bad Value"); }
                        }
                    }
                    pElement.ConstrainCoordinates(localIceText);//screen for too-big values
                }
            }
        }
        /// <summary>
        /// True when the cursor is left of the line three quarters of the way across this control
        /// on screen. With Left 100 and Width 800 the line is at 100 + 600 = 700, so X 650 counts
        /// as left. Width*3/4 uses integer division.
        /// </summary>
        public bool CursorOnLeft()
        {
            Rectangle localScreenRec = this.RectangleToScreen(this.ClientRectangle);
            return (Cursor.Position.X < (localScreenRec.Left + (localScreenRec.Width * 3 / 4))); //if it's in the leftmost 3/4 of the screen

        }
        /// <summary>
        /// The same test vertically: with Top 50 and Height 401, the line is at 50 + 300 = 350
        /// (1203/4 truncated).
        /// </summary>
        public bool CursorOnTop()
        {
            Rectangle localScreenRec = this.RectangleToScreen(this.ClientRectangle);

            return (Cursor.Position.Y < (localScreenRec.Top + (localScreenRec.Height * 3 / 4))); //if it's in the topmost 3/4 of the screen
        }
        /// <summary>
        /// Reads the value stored under the item's Name in the Checked key. Only "Yes" checks the
        /// item, any other stored value unchecks it, and a missing key or value leaves Checked
        /// unchanged. Items that share a Name share one value. The CheckBox and ToolStripButton
        /// overloads below work the same way.
        /// </summary>
        public void RestoreCheckedState(ToolStripMenuItem pMenu)
        {
            string cKEY = cRegistryBase + @"Checked";
            var checkBoxName = pMenu.Name;

            var registryKey = PPLRegistry.Registry.CurrentUser.OpenSubKey(cKEY);
            if (registryKey != null)
            {
                object localValue = registryKey.GetValue(checkBoxName);
                if (localValue != null)
                {
                    pMenu.Checked = (localValue.ToString() == "Yes");
                }
            }
        }
        public void RestoreCheckedState(CheckBox pCheckBox)
        {
            string cKEY = cRegistryBase + @"Checked";
            var checkBoxName = pCheckBox.Name;

            var registryKey = PPLRegistry.Registry.CurrentUser.OpenSubKey(cKEY);
            if (registryKey != null)
            {
                object localValue = registryKey.GetValue(checkBoxName);
                if (localValue != null)
                {
                    pCheckBox.Checked = (localValue.ToString() == "Yes");
                }
            }
        }
        public void RestoreCheckedState(ToolStripButton pCheckBox)
        {
            string cKEY = cRegistryBase + @"Checked";
            var checkBoxName = pCheckBox.Name;

            var registryKey = PPLRegistry.Registry.CurrentUser.OpenSubKey(cKEY);
            if (registryKey != null)
            {
                object localValue = registryKey.GetValue(checkBoxName);
                if (localValue != null)
                {
                    pCheckBox.Checked = (localValue.ToString() == "Yes");
                }
            }
        }
        /// <summary>
        /// Writes "Yes" or "No" under the item's Name in the Checked key, creating the key if
        /// needed; RestoreCheckedState reads it back. The two overloads below do the same for
        /// CheckBox and ToolStripButton.
        /// </summary>
        public void SaveCheckedState(ToolStripMenuItem pMenu)
        {
            string cKEY = cRegistryBase + @"Checked";
            var checkBoxName = pMenu.Name;

            var registryKey = PPLRegistry.Registry.CurrentUser.CreateSubKey(cKEY);
            if (registryKey != null)
            {
                if (pMenu.Checked) registryKey.SetValue(checkBoxName, "Yes");
                else registryKey.SetValue(checkBoxName, "No");
            }
        }
        public void SaveCheckedState(CheckBox pCheckBox)
        {
            string cKEY = cRegistryBase + @"Checked";
            var checkBoxName = pCheckBox.Name;

            var registryKey = PPLRegistry.Registry.CurrentUser.CreateSubKey(cKEY);
            if (registryKey != null)
            {
                if (pCheckBox.Checked) registryKey.SetValue(checkBoxName, "Yes");
                else registryKey.SetValue(checkBoxName, "No");
            }
        }
        public void SaveCheckedState(ToolStripButton pCheckBox)
        {
            string cKEY = cRegistryBase + @"Checked";
            var checkBoxName = pCheckBox.Name;

            var registryKey = PPLRegistry.Registry.CurrentUser.CreateSubKey(cKEY);
            if (registryKey != null)
            {
                if (pCheckBox.Checked) registryKey.SetValue(checkBoxName, "Yes");
                else registryKey.SetValue(checkBoxName, "No");
            }
        }

        #endregion Control Event Definitions

        #region Paths / DockingState

        /// <summary>
        /// Overrides a folder used by GetFolderPath. Only ApplicationData, CommonApplicationData
        /// and PPLPlugins can be set, and setting an empty string makes GetFolderPath use the
        /// default again.
        /// </summary>
        public void SetFolderPath(PPLFolder pFolder, string pPath)
        {
            switch (pFolder)
            {
                case PPLFolder.ApplicationData: cApplicationDataPath = pPath; break;
                case PPLFolder.CommonApplicationData: cCommonApplicationDataPath = pPath; break;
                case PPLFolder.PPLPlugins: cPluginsPath = pPath; break;
                case PPLFolder.ApplicationDataDockingStates: DebugAssert(false, "This path is fixed.  Unexpected path enum in \"SetFolderPath\""); break;
                default: DebugAssert(false, "Unexpected path enum in \"SetFolderPath\""); break;
            }
        }
        /// <summary>
        /// Each overridable folder starts from its system or executable-relative default and is
        /// replaced when its stored override is not empty. The plugins default is the Plugins
        /// folder beside the executable. ApplicationDataDockingStates, MyDocuments and ProgramFiles
        /// are never overridden, and an unknown value falls back to the personal documents folder.
        /// </summary>
        public string GetFolderPath(PPLFolder pFolder)
        {
            string result = String.Empty;
            switch (pFolder)
            {
                case PPLFolder.ApplicationData:
                    result = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                    if (cApplicationDataPath != String.Empty) { result = cApplicationDataPath; }
                    break;
                case PPLFolder.ApplicationDataDockingStates:
                    // The Docking State folder must always be local
                    result = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                    break;
                case PPLFolder.CommonApplicationData:
                    result = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                    if (cCommonApplicationDataPath != String.Empty) { result = cCommonApplicationDataPath; }
                    break;
                case PPLFolder.PPLPlugins:
                    result = Path.GetDirectoryName(Application.ExecutablePath) + "\\Plugins";
                    if (cPluginsPath != String.Empty) { result = cPluginsPath; }
                    break;
                case PPLFolder.MyDocuments:
                    result = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    break;
                case PPLFolder.ProgramFiles:
                    result = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
                    break;

                default:
                    result = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    DebugFail("Unknown path enum");
                    break;
            }
            return result;
        }

        /// <summary>
        /// Returns the ReportsPath value from the Reporting registry key when that key exists. The
        /// default folder under application data is used when the key or the value is missing.
        /// </summary>
        public string UserReportsPath()
        {
            // This is the default path.
            var itemValue = GetFolderPath(PPLFolder.ApplicationData) + @"\OsmosePPL\Reports\";

            // The item path may be overridden in the registry.
            string cKEY = cRegistryBase + @"Reporting";
            var itemName = "ReportsPath";

            var registryKey = PPLRegistry.Registry.CurrentUser.OpenSubKey(cKEY);
            if (registryKey != null)
            {
                return registryKey.GetValue(itemName, itemValue).ToString();
            }

            // Return the default path.
            return itemValue;

        }


        //Docking panel of the form
        public DockPanel DockPanel
        {
            get { return dockPanel1; }
        }
        //Docking panel states

        private string cDockingStateSerializeFile
        {
            // A relative file name appended to the application data folder. Viewer mode and full
            // mode use separate folders, so their layouts never overwrite each other.
            get
            {
                if (this.ViewerMode)
                {
                    return @"\OsmosePPLV\PPLVDockingState.xml";
                }
                else
                {
                    return @"\OsmosePPL\PPLDockingState.xml";
                }

            }
        }

        /// <summary>
        /// The folder, relative to application data, that holds one XML file per named layout; the
        /// combo box shows these file names without their extension.
        /// </summary>
        private string cDockingStatesPath
        {
            get
            {
                if (this.ViewerMode)
                {
                    return @"\OsmosePPLV\NamedDockingStates\";
                }
                else
                {
                    return @"\OsmosePPL\NamedDockingStates\";
                }

            }
        }
        /// <summary>
        /// Restores the default layout file from the application data folder, which may be
        /// overridden.
        /// </summary>
        public void RestoreDockingState()
        {
            string target = GetFolderPath(PPLFolder.ApplicationData) + cDockingStateSerializeFile;
            this.RestoreDockingState(target);
        }
        public void RestoreDockingState(string configFile)
        {
            // Guards against re-entry, such as a restore triggered while one is already running;
            // SaveDockingState also skips while this flag is set.
            if (this.cUpdatingDockingState) { return; }
            this.cUpdatingDockingState = true;
            dockPanel1.SuspendLayout(true);
            DeserializeDockContent localDeserializer = new DeserializeDockContent(this.FormFactory);
            // Detaching every panel first lets LoadFromXml place each one afresh, asking
            // FormFactory for panels by persist string.
            foreach (KeyValuePair<string, IDockContent> localKVP in this.cDockedPanels) //make sure they are all undocked so when we load they don't lock
            {
                DebugAssert(localKVP.Value is DockContent, "Assert Fails");
                (localKVP.Value as DockContent).DockPanel = null;
            }
            try
            {
                if (File.Exists(configFile))
                {
                    // When no saved file exists, the layout embedded in the assembly is used. A
                    // load error is only logged, so the steps after still run and the flag is
                    // cleared.
                    dockPanel1.LoadFromXml(configFile, localDeserializer);
                }
                else
                {
                    var localStream = this.GetType().Assembly.GetManifestResourceStream("LanlaNex.Resources.PPLDockingState.xml");
                    dockPanel1.LoadFromXml(localStream, localDeserializer);
                }

            }
            catch (Exception exc) { LogException(exc); }

            // Any panel the layout did not place, still without a DockPanel, is shown as a
            // document tab, so no registered panel is left invisible.
            foreach (KeyValuePair<string, IDockContent> localKVP in this.cDockedPanels) //show them if they where not saved as docked.. we just locked and laoded them... they will not show up if they're already locked.
            {
                DebugAssert(localKVP.Value is DockContent, "Assert Fails");
                DockContent localDock = localKVP.Value as DockContent;
                if (localDock.DockPanel == null) localDock.Show(dockPanel1, DockState.Document);

            }
            dockPanel1.ResumeLayout(true, true);
            this.cUpdatingDockingState = false;
        }
        /// <summary>
        /// Saves to the same default file that the parameterless RestoreDockingState reads.
        /// </summary>
        public void SaveDockingState()
        {
            string target = GetFolderPath(PPLFolder.ApplicationData) + cDockingStateSerializeFile;
            this.SaveDockingState(target);
        }
        /// <summary>
        /// Skips saving during a restore and whenever any registered panel is Hidden, leaving the
        /// previous file in place. Otherwise it creates the folder, deletes the old file and writes
        /// the layout. Failures in the first two steps are only logged, while an error from
        /// SaveAsXml reaches the caller.
        /// </summary>
        public void SaveDockingState(string configFile)
        {
            if (this.cUpdatingDockingState) { return; }

            foreach (KeyValuePair<string, IDockContent> localKVP in this.cDockedPanels)
            {
                DockContent localDock = localKVP.Value as DockContent;
                if (localDock != null)
                {
                    if (localDock.DockState == DockState.Hidden) return; //one hidden so don't save
                }
            }

            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(configFile));
            }
            catch (Exception exc) { LogException(exc); }

            try
            {
                FileDelete(configFile);
            }
            catch (Exception exc) { LogException(exc); }

            dockPanel1.SaveAsXml(configFile);
        }
        /// <summary>
        /// Returns the registered panel whose Guid string equals the persist string, or null for
        /// unknown strings so that entry is not loaded.
        /// </summary>
        private IDockContent FormFactory(string persistString)
        {
            if (cDockedPanels.ContainsKey(persistString))
            {
                return cDockedPanels[persistString];
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Fits dockPanel1 between the visible toolbar and status strip. With a 600-high client
        /// area, a 25-high toolbar and a 22-high status strip, it gets Top 25 and Height 600 - 47 =
        /// 553.
        /// </summary>
        public void PPLMain_Resize(object sender, EventArgs e)
        {
            dockPanel1.Left = this.ClientRectangle.X;
            int localToolOffset = 0;
            if (this.toolStrip1.Visible) { localToolOffset = this.toolStrip1.Height; }
            int localStatusOffset = 0;
            if (this.statusStrip1.Visible) { localStatusOffset = this.statusStrip1.Height; }
            dockPanel1.Top = this.ClientRectangle.Y + localToolOffset;
            dockPanel1.Width = this.ClientRectangle.Width;
            dockPanel1.Height = this.ClientRectangle.Height - (localToolOffset + localStatusOffset);
        }
        /// <summary>
        /// Appends one entry per *.xml file in the named-layouts folder, without clearing the list
        /// first. A missing folder throws, is logged, and leaves the list unchanged.
        /// </summary>
        void NamedDockingLayoutComboBoxLoad()
        {
            try
            {
                //Cache items from file system
                foreach (var item in Directory.GetFiles(GetFolderPath(PPLFolder.ApplicationData) + cDockingStatesPath, "*.xml"))
                {
                    this.namedDockingLayoutComboBox.Items.Add(Path.GetFileNameWithoutExtension(item));
                }
            }
            catch (Exception exc)
            {
                LogException(exc);
            }
        }
        /// <summary>
        /// Selecting a name applies the layout file of that name, built from the trimmed combo text
        /// plus ".xml", and clearing the selection disables the delete button. A name whose file no
        /// longer exists is ignored.
        /// </summary>
        private void namedDockingLayoutComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.namedDockingLayoutComboBox.SelectedIndex < 0)
            {
                this.namedLayoutDeleteButton.Enabled = false;
                return;
            }
            if (this.namedDockingLayoutComboBox.Items.Count < 1) return;
            this.namedLayoutDeleteButton.Enabled = true;
            var localFile = GetFolderPath(PPLFolder.ApplicationData) + cDockingStatesPath + this.namedDockingLayoutComboBox.Text.Trim() + ".xml";
            try
            {
                if (File.Exists(localFile))
                {
                    RestoreDockingState(localFile);
                }
            }
            catch (Exception exc)
            {
                LogException(exc);
            }
        }
        #endregion Paths / DockingState

        #endregion PPLMain Building/Initialization
    }
}
