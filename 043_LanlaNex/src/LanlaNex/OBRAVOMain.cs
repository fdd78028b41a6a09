/*
 * Builds and configures the main control once, in either a full interactive mode or a headless
 * mode that creates no UI. It first applies shared globals, stops any earlier loader thread and
 * creates the capacity report. With a UI it also builds the docked views and copies many
 * registry-persisted switches into menu items and static fields. It then checks the key and, with
 * a UI, registration and license acceptance, exiting early on any failure. Next it builds the
 * schema, and in multi-threaded mode starts the worker threads under an en-US culture and
 * optionally loads catalogs. Viewer mode hides editing commands, and headless mode locks element
 * rebuilding and turns auto summary off.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using LanlaNex;
using LanlaNex.GridControl;
using LanteRio;
using PriteNex;
using System.Threading;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Windows.Media.Media3D;
using System.Windows;
using WeifenLuo.WinFormsUI.Docking;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using System.Management;
using PdfSharpCore.Pdf;
using MigraDocCore.Rendering;
using OCalcNotesEditor;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Drawing2D;

namespace LanlaNex
{
    /// <summary>
    /// O-CALC Pro main form. This form also serves as a general base class for common variables, methods,
    /// and classes of O-CALC Pro.
    /// </summary>
    public partial class PPLMain : UserControl
    {
        /// <summary>
        /// Builds the O-Calc Pro main form.
        /// </summary>
        /// <param name="pKey">O-Calc Pro 20-character key.</param>
        /// <param name="pSplashScreen">See 'Build' method overload documentation.</param>
        /// <param name="pProductName">See 'Build' method overload documentation.</param>
        /// <param name="pLoadCatalogs">If true, immediately begin loading catalogs.</param>
        /// <param name="pHeadless">If true, create no user interface controls.</param>
        public void BuildPPLMain(string pKey, System.Windows.Forms.Form pSplashScreen, string pProductName, bool pLoadCatalogs, bool pHeadless = false)
        {
            // Headless mode sets the headless flag, silences message boxes and turns on
            // single-threaded mode. Only the interactive branch gives the two combo boxes
            // suggest-style autocomplete from their own item lists.
            if (pHeadless)
            {
                gHeadless = true;
                OBRAVOMessageBox.cSuppressMessageBoxes = true;
                SingleThreadedMode = true;
            }
            else
            {
                namedDockingLayoutComboBox.AutoCompleteSource = AutoCompleteSource.ListItems;
                namedDockingLayoutComboBox.AutoCompleteMode = AutoCompleteMode.Suggest;
                toolStripComboBoxActiveLoadCase.AutoCompleteSource = AutoCompleteSource.ListItems;
                toolStripComboBoxActiveLoadCase.AutoCompleteMode = AutoCompleteMode.Suggest;
            }

            // Runs in both modes. The current value is passed as the default, so a missing
            // registry entry leaves the multiplier unchanged.
            LanteRio.PPLCatenary.gWindUnitLengthMult = GetRegistryValueDouble("SagTension", "WindUnitLengthMult", 
                LanteRio.PPLCatenary.gWindUnitLengthMult);

            // The static provider on CamScene is pointed back at this control, so scene code can
            // look up pole data through it.
            CamScene.gPoleInfoProvider = new OBRAVOPoleInfoProvider(this);

            if (!pHeadless)
            {
                // Exception-logging settings are read only when there is a UI. Headless callers
                // keep whatever values these globals already hold.
                gExceptionLoggingLevel = OBRAVORegistry.GetValueInt("Exceptions", "ExceptionLoggingLevel", 0);
                gAssertionLogging = OBRAVORegistry.GetValueBool("Exceptions", "LogAssertions", false);
            }
            previewDropDownButton.Enabled = false;
            previewDropDownButton.Visible = false; // Disable O-Calc Preview until it is supported.
            // The flag is set before the key and license checks, so it stays true even when the
            // build exits early further down.
            cBuildOBRAVOMainHasBeenRun = true;

            // An earlier build may have left a loader thread running. Any failure while aborting
            // it is logged, and the reference is cleared anyway so a fresh thread can be started
            // below.
            try
            {
                if (tLoadThread != null)
                {
                    tLoadThread.Abort();
                }
            }
            catch (Exception ee)
            {
                LogException(ee);
            }
            tLoadThread = null;
            tThreadRunning = false;

            // The product name is turned into a legal ID first. The product-key registry name and
            // the version-check address are both derived from that ID.
            cProductName = MakeLegalID(pProductName);
            cBaseProductKey = cProductName + "ProductKey";
            cVersionCheckURL = "http://www.updates.example/" + cProductName + "/currentversion.php";
            cSplashScreen = pSplashScreen;

            // The capacity report is created in both modes, because later code in the UI branch
            // calls into it.
            cCapReport = new OBRAVOCapacityReport(this);

            if (!pHeadless)
            {
                RestoreCheckedState(lightToolStripMenuItem);
                RestoreCheckedState(darkToolStripMenuItem);
                RestoreCheckedState(blueToolStripMenuItem);
                RestoreCheckedState(legacyToolStripMenuItem);

                // Only the first checked theme item in this order counts: legacy, then light, then
                // dark. When none of them is checked, blue is used.
                if (legacyToolStripMenuItem.Checked)
                {
                    this.dockPanel1.Theme = new VS2005Theme();
                }
                else if (lightToolStripMenuItem.Checked)
                {
                    this.dockPanel1.Theme = new VS2015LightTheme();
                }
                else if (darkToolStripMenuItem.Checked)
                {
                    this.dockPanel1.Theme = new VS2015DarkTheme();
                }
                else
                {
                    this.dockPanel1.Theme = new VS2015BlueTheme();
                }

                // The image list is built before the inventory, catalog and view forms that follow
                // are created.
                BuildImageList();

                cInventory = new OBRAVOInventoryForm(this);
                cCatalogManager = new OBRAVOCatalogManager(this);

                c3DView = new OBRAVO3DViewForm();
                c2DView = new OBRAVO2DViewForm();
                // Several views receive a back-reference to this control so they can reach shared
                // state.
                c2DView.poleSideView1.cOBRAVOMain = this;
                cOverheadView = new OBRAVOOverheadViewForm(this);
                cDEP = new OBRAVODepForm();
                cHeatMap = new HeatMapForm(this);
                cPhotoMeasure = new OBRAVOPhotoMeasure();
                cCharts = new OBRAVOChartsForm(null, null, -1, this, false);
                cCharts.CloseButton = false;
                cCharts.CloseButtonVisible = false;
                cCharts.MinimumSize = new System.Drawing.Size(0, 0);

                cReports = new OBRAVOReportsForm(this, null);

                cPhotoMeasure.cOBRAVOMain = this;
                cPhotoMeasure.corvusImageControl1.AllowDrop = true;
                cPhotoMeasure.corvusImageControl1.DragEnter += corvusImageControl1_DragEnter;
                cPhotoMeasure.corvusImageControl1.DragDrop += corvusImageControl1_DragDrop;

                c3DView.pole3Dview1.pictureBoxFilterApplied.Click += pictureBoxFilterApplied_Click;
                c3DView.pole3Dview1.PreviewWarningVisible = false;

                // The report background color is kept as four DWORD channel values under the
                // ReportBackground key.
                String vBackgroundImageRegKey = cRegistryBase + "ReportBackground";
                OBRAVORegistry.RegistryKey vRK = OBRAVORegistry.Registry.CurrentUser.OpenSubKey(vBackgroundImageRegKey);
                String vPre = "ReportImagesBackgroundColor";
                // On first run the key is missing, so it is created and the current in-memory A,
                // R, G and B defaults are written into it.
                if (vRK == null)
                {
                    vRK = OBRAVORegistry.Registry.CurrentUser.CreateSubKey(vBackgroundImageRegKey);
                    vRK.SetValue(vPre + "A", ImageBackgroundColorA, OBRAVORegistry.RegistryKey.RegistryValueKind.DWord);
                    vRK.SetValue(vPre + "R", ImageBackgroundColorR, OBRAVORegistry.RegistryKey.RegistryValueKind.DWord);
                    vRK.SetValue(vPre + "G", ImageBackgroundColorG, OBRAVORegistry.RegistryKey.RegistryValueKind.DWord);
                    vRK.SetValue(vPre + "B", ImageBackgroundColorB, OBRAVORegistry.RegistryKey.RegistryValueKind.DWord);
                }
                else
                {
                    try
                    {
                        // Stored values go through Convert.ToInt32 and an unchecked byte cast,
                        // which keeps only the low 8 bits; a stored 300 becomes 44. Any read or
                        // convert failure is logged, and the remaining channels keep their
                        // defaults.
                        ImageBackgroundColorA = (byte)Convert.ToInt32(vRK.GetValue(vPre + "A", ImageBackgroundColorA));
                        ImageBackgroundColorR = (byte)Convert.ToInt32(vRK.GetValue(vPre + "R", ImageBackgroundColorR));
                        ImageBackgroundColorG = (byte)Convert.ToInt32(vRK.GetValue(vPre + "G", ImageBackgroundColorG));
                        ImageBackgroundColorB = (byte)Convert.ToInt32(vRK.GetValue(vPre + "B", ImageBackgroundColorB));
                    }
                    catch (Exception ee)
                    {
                        LogException(ee);
                    }

                }

                // The idle interval is clamped to the range 1000 to 5000, with 2000 as the
                // default. A stored 500 becomes 1000, and a stored 8000 becomes 5000.
                cIdleTimerInterval = Math.Min(Math.Max(1000, GetRegistryValueInt("", "IdleTimer", 2000)), 5000);
                gAllowManualTension = GetRegistryValueYesNo("", "AllowManualTension", gAllowManualTension);
                // The free-flight item is shown and enabled only when AllowFreeFlight is set, and
                // it is hidden by default.
                freeFlightToolStripMenuItem.Visible = freeFlightToolStripMenuItem.Enabled = GetRegistryValueYesNo("", "AllowFreeFlight", false);
                gAllowExcelReports = GetRegistryValueYesNo("", "AllowExcelReports", gAllowExcelReports);
                gAllowBulkEdit = GetRegistryValueYesNo("", "AllowBulkEdit", gAllowBulkEdit);
                gAllowSteelPoles = GetRegistryValueYesNo("", "AllowSteelPoles", gAllowSteelPoles);
                gAllowCompositePoles = GetRegistryValueYesNo("", "AllowCompositePoles", gAllowCompositePoles);
                gAllowConcretePoles = GetRegistryValueYesNo("", "AllowConcretePoles", gAllowConcretePoles);
                gAllowSegmentedPoles = GetRegistryValueYesNo("", "AllowSegmentedPoles", gAllowSegmentedPoles);
                gAllowStubPoleCreation = GetRegistryValueYesNo("", "AllowStubPoleCreation", gAllowStubPoleCreation);
                gAllowMultiPoleStructures = GetRegistryValueYesNo("", "AllowMultiPoleStructures", gAllowMultiPoleStructures);
                gAllowLatticeStructures = GetRegistryValueYesNo("", "AllowLatticeStructures", gAllowLatticeStructures);
                // The segment length is clamped to 1 to 48 with a default of 36, so 60 becomes 48.
                // Below it, the bridge distance is clamped to 6 to 1200 with a default of 72.
                gDefaultPoleSegmentLength = Math.Min(48.0, Math.Max(1.0, Convert.ToDouble(GetRegistryValueDouble("FiniteElementModel", "DefaultPoleSegmentLength", 36.0))));
                FiniteElementBase.gMaxNodeBridgeDistance = Math.Min(1200.0, Math.Max(6.0, Convert.ToDouble(GetRegistryValueDouble("FiniteElementModel", "MaxNodeBridgeDistance", 72.0))));
                gAllowLegacy = GetRegistryValueYesNo("FiniteElementModel", "AllowLegacy", gAllowLegacy);
                // LegacyModeOnly is read after the individual Allow flags, so when it is set it
                // overrides them and forces every advanced structure type off.
                if (GetRegistryValueYesNo("FiniteElementModel", "LegacyModeOnly", false))
                {
                    // This summarizes what legacy more should do via the existing individual settings.
                    gLegacyModeOnly = true;
                    gAllowSteelPoles = false;
                    gAllowConcretePoles = false;
                    gAllowCompositePoles = false;
                    gAllowSegmentedPoles = false;
                    gAllowMultiPoleStructures = false;
                    gAllowLatticeStructures = false;
                }

                MouseWheel += new MouseEventHandler(OBRAVOMain_MouseWheel);
                MouseMove += new MouseEventHandler(OBRAVOMain_MouseMove);
                CurrentPoleLoadInfo = null;
                // Save, Save As and Email are enabled or disabled to match the Close Pole item.
                savePole.Enabled = closePole.Enabled;
                savePoleAs.Enabled = closePole.Enabled;
                emailPole.Enabled = closePole.Enabled;
            }

            // A 40-character key checks itself. The MD5 hash of its first 20 characters is
            // Base32-encoded and trimmed, and the first 20 characters of that result must equal
            // the key's last 20 characters.
            if (pKey.Length == 40)
            {
                MD5CryptoServiceProvider vMD5 = new MD5CryptoServiceProvider();
                byte[] vBytes = Encoding.UTF8.GetBytes(pKey.Substring(0, 20));
                String vMD5String = ToBase32String(vMD5.ComputeHash(vBytes)).Trim().Substring(0, 20);
                if (vMD5String != pKey.Substring(20))
                {
                    cLoaded = false;
                }
            }
            else
            {
                // Any key of another length is checked by comparing the trimmed Base32 MD5 of the
                // whole key with one fixed string. A null key fails on the Length call above.
                MD5CryptoServiceProvider vMD5 = new MD5CryptoServiceProvider();
                byte[] vBytes = Encoding.UTF8.GetBytes(pKey);
                String vMD5String = ToBase32String(vMD5.ComputeHash(vBytes)).Trim();
                if (vMD5String != "S3TLKAGRPFKPSSXMDSNZXP97WW")
                {
                    cLoaded = false;
                }
            }
            // Neither check ever sets cLoaded to true, so its earlier value still decides here. On
            // failure the splash screen is hidden and a message is shown, then an exit is
            // requested, and the return stops the rest of the setup from running.
            if (cLoaded == false)
            {
                HideSplashScreen();
                OBRAVOMessageBox.Show(
                    "This copy of O-Calc® Pro is not licensed for development of new products.", "Not Licensed");
                System.Windows.Forms.Application.Exit();

                return;
            }

            String vMRU_Path = cRegistryBase + "MRU";
            String vMRU_Depth = "PPLMRUDepth";
            int vMRUDepth = 10;
            if (!pHeadless)
            {
                // The registration check is skipped in viewer mode, but license acceptance is
                // still checked whenever registration passes or is skipped. Either failure exits
                // the same way as the key check.
                if (!ViewerMode && ProductIsRegistered(cProductName, true, true) == false)
                {
                    HideSplashScreen();
                    cLoaded = false;
                    OBRAVOMessageBox.Show("This copy of O-Calc® Pro is not currently registered."
                        + Environment.NewLine + "Please enter your product key to register O-Calc® Pro", "Not Registered");
                    System.Windows.Forms.Application.Exit();
                    return;
                }
                else if (LicenseAccepted(cProductName, true) == false)
                {
                    cLoaded = false;
                    OBRAVOMessageBox.Show("The current user of this copy of O-Calc® Pro has declined the license agreement."
                        + Environment.NewLine + "Operation of O-Calc® Pro requires that the license agreement be accepted.", "Not Accepted");
                    System.Windows.Forms.Application.Exit();
                    return;
                }
                else
                {
                    // Clearing cRunCheckForUpdateTimer first means the update timer is started at
                    // most once per flag set. The same guarded block further down then does
                    // nothing.
                    if (!ViewerMode && cRunCheckForUpdateTimer)
                    {
                        cRunCheckForUpdateTimer = false;
                        checkForUpdateTimer.Stop();
                        checkForUpdateTimer.Interval = 4000;
                        checkForUpdateTimer.Enabled = true;
                        checkForUpdateTimer.Start();
                    }

                    foldersToolStripMenuItem.Enabled = true;
                }

                // The MRU depth defaults to 10 and is written when the MRU key is first created. A
                // missing or non-numeric stored value throws inside the try, and the depth falls
                // back to 10. Values above 16 are capped at 16.
                OBRAVORegistry.RegistryKey vKey = OBRAVORegistry.Registry.CurrentUser.OpenSubKey(vMRU_Path);
                if (vKey == null)
                {
                    vKey = OBRAVORegistry.Registry.CurrentUser.CreateSubKey(vMRU_Path);
                    vKey.SetValue(vMRU_Depth, vMRUDepth);
                }
                else
                {
                    try
                    {
                        vMRUDepth = Convert.ToInt32(vKey.GetValue(vMRU_Depth).ToString());
                    }
                    catch
                    {
                        vMRUDepth = 10;
                    }
                    if (vMRUDepth < 2)
                    {
                        vMRUDepth = 1;
                    }
                    if (vMRUDepth > 16)
                    {
                        vMRUDepth = 16;
                    }
                }
            }

            // The schema is built in both modes, before the MRU list and the clearance-group
            // reload that uses cSchema.Model.
            cSchema = new OBRAVOSchema();
            cSchema.BuildSchema();

            if (!pHeadless)
            {
                cMRU = new MruStripMenuInline(toolStripDropDownButton1, recentFileMenuItem, MruItemClicked, vMRU_Path, vMRUDepth);

                c3DView.pole3Dview1.cOBRAVOMain = this;

                RestoreCheckedState(autoSummary);
                RestoreCheckedState(infoTipsEnabledToolStripMenuItem);
                RestoreCheckedState(perspectiveCameraToolStripMenuItem);
                // Orthographic is always the inverse of perspective, so exactly one camera item is
                // checked. The 3D view's camera type follows that choice.
                orthographicCameraToolStripMenuItem.Checked = !perspectiveCameraToolStripMenuItem.Checked;
                if (perspectiveCameraToolStripMenuItem.Checked)
                {
                    c3DView.pole3Dview1.CameraType = Pole3Dview.CAMERA_TYPE.PERSPECTIVE;
                }
                else
                {
                    c3DView.pole3Dview1.CameraType = Pole3Dview.CAMERA_TYPE.ORTHOGRAPHIC;
                }
                RestoreCheckedState(displayCameraPositionToolStripMenuItem);
                c3DView.pole3Dview1.DisplayCameraPosition = displayCameraPositionToolStripMenuItem.Checked;
                RestoreCheckedState(catalogInfoTipsEnabledToolStripMenuItem);
                RestoreCheckedState(heatMapSegmentTipsEnabledToolStripMenuItem);
                RestoreCheckedState(heatMapMomentAndLoadDetailsToolStripMenuItem);
                RestoreCheckedState(labelElementsIn3DViewToolStripMenuItem);
                RestoreCheckedState(measureCursorToolStripMenuItem);
                Pole3Dview.gUseMeasureCursor = measureCursorToolStripMenuItem.Checked;
                RestoreCheckedState(showCompassIn3DViewToolStripMenuItem);
                RestoreCheckedState(displayWindDirectionArrowToolStripMenuItem);
                RestoreCheckedState(renderDeflectionPathExageratedToolStripMenuItem);
                RestoreCheckedState(displayHeightsRulerToolStripMenuItem);
                RestoreCheckedState(additionalLightSourceToolStripMenuItem);
                RestoreCheckedState(renderDeflectionGhostToolStripMenuItem);
                RestoreCheckedState(showCapacityUtilizationToolStripMenuItem);
                RestoreCheckedState(showErrorTabAutomaticallyToolStripMenuItem);
                RestoreCheckedState(exagerateGhostRadiusToolStripMenuItem);
                RestoreCheckedState(componentLoadInfoTipsEnabledToolStripMenuItem);
                RestoreCheckedState(showTBDItemStatusToolStripMenuItem);
                RestoreCheckedState(animateSelectedObjectFlashToolStripMenuItem);
                RestoreCheckedState(displayPoleSavedConfirmationToolStripMenuItem);
                RestoreCheckedState(setHeightAfterAssemblyDropToolStripMenuItem);
                RestoreCheckedState(heightFilteringToolStripMenuItem);
                RestoreCheckedState(angleFilteringToolStripMenuItem);
                RestoreCheckedState(movePoleSegmentsTogetherToolStripMenuItem);
                // Menu states that other code reads as globals are copied into static fields right
                // after being restored. A later toggle of the item does not update these copies
                // here.
                RestoreCheckedState(invertMouseWheelToolStripMenuItem); gInvertMouseWheel = invertMouseWheelToolStripMenuItem.Checked;
                RestoreCheckedState(invertMouseIn3DXToolStripMenuItem); gInvertMouseIn3D_X = invertMouseIn3DXToolStripMenuItem.Checked;
                RestoreCheckedState(invertMouseIn3DYToolStripMenuItem); gInvertMouseIn3D_Y = invertMouseIn3DYToolStripMenuItem.Checked;

                RestoreCheckedState(showTextAndImagesInInventoryMenuToolStripMenuItem);
                RestoreCheckedState(factorOfSafetyDisplayToolStripMenuItem);
                // When factor of safety is selected, both capacity display items are cleared.
                // Otherwise the meter state is restored, and numeric display is set to its
                // opposite.
                if (factorOfSafetyDisplayToolStripMenuItem.Checked)
                {
                    capacityNumericDisplayToolStripMenuItem.Checked = capacityMeterDisplayToolStripMenuItem.Checked = false;
                }
                else
                {
                    RestoreCheckedState(capacityMeterDisplayToolStripMenuItem);
                    capacityNumericDisplayToolStripMenuItem.Checked = !capacityMeterDisplayToolStripMenuItem.Checked;
                }
                RestoreCheckedState(displayWindPressureToolStripMenuItem);
                RestoreCheckedState(flatVisualStyleToolStripMenuItem);

                RestoreCheckedState(doubleBufferImageMeasurementToolStripMenuItem);
                cPhotoMeasure.corvusImageControl1.UseDoubleBuffering = doubleBufferImageMeasurementToolStripMenuItem.Checked;
                RestoreCheckedState(enable3DHardwareAccelerationToolStripMenuItem);

                RestoreCheckedState(showAllAttributesInInfoTipsToolStripMenuItem);

                RestoreCheckedState(expandAllCategoriesInEditToolStripMenuItem);
                RestoreCheckedState(rememberAttributeFilterSettingsInDEPToolStripMenuItem);

                RestoreCheckedState(savePoleHistoryArchiveToolStripMenuItem);
                RestoreCheckedState(show3DViewWhenPoleOpenedToolStripMenuItem);

                RestoreCheckedState(assembliesShownInNewAndSubstToolStripMenuItem);
                gAssembliesShownInNewAndSubstToolStrip = assembliesShownInNewAndSubstToolStripMenuItem.Checked;

                RestoreCheckedState(warnOnKeyboardDeleteToolStripMenuItem);

                RestoreCheckedState(divideAddMenuItemsByCategoryToolStripMenuItem);

                RestoreCheckedState(automaticCopyOnItemClickToolStripMenuItem);
                gAutomaticCopyOnItemClick = automaticCopyOnItemClickToolStripMenuItem.Checked;

                RestoreCheckedState(enableViewSwitchOnFunctionKeysToolStripMenuItem);

                RestoreCheckedState(showDamageAndDecayMarkersToolStripMenuItem);

                RestoreCheckedState(warnWhenOpeningMoreRecentFilesToolStripMenuItem);

                RestoreCheckedState(autoCreateMeasurementLabelsToolStripMenuItem);

                RestoreCheckedState(redGreenBlueToolStripMenuItem);
                RestoreCheckedState(redGreenToolStripMenuItem);
                RestoreCheckedState(fullSpectrumToolStripMenuItem);
                // The color scheme is applied only after all three scheme items have been
                // restored.
                SetVisualizationColorScheme();

                RestoreCheckedState(renderSweepVisualizationToolStripMenuItem);
                RestoreCheckedState(sweepVisualization3DSurfaceToolStripMenuItem);

                // The stored interval is used directly as the index of the selected item, so it
                // must lie within that item list. The countdown is five times the interval, for
                // example 3 gives 15.
                cAutoSaveInterval = GetRegistryValueInt("AutoSave", "Interval", 0);
                cAutoSaveCountdown = cAutoSaveInterval * 5;
                autoSaveInetrval.SelectedIndex = cAutoSaveInterval;

                RestoreCheckedState(decimalFeetToolStripMenuItem);
                gDecimalFeet = decimalFeetToolStripMenuItem.Checked;

                // One toggle item is built for each warning-prompt enum value, with underscores
                // shown as spaces. Any value whose text starts with "Seperat" becomes a menu
                // separator instead.
                foreach (OBRAVOWarningPrompt.MESSAGE_ID vEnum in Enum.GetValues(typeof(OBRAVOWarningPrompt.MESSAGE_ID)))
                {
                    String vS = vEnum.ToString().Replace("_", " ");
                    if (vS.StartsWith("Seperat"))
                    {
                        enableDisablePromptsToolStripMenuItem.DropDownItems.Add(new ToolStripSeparator());
                    }
                    else
                    {
                        ToolStripItem vTSMI = enableDisablePromptsToolStripMenuItem.DropDownItems.Add(vS);
                        DebugAssert(vTSMI is ToolStripMenuItem);
                        if (vTSMI is ToolStripMenuItem)
                        {
                            ToolStripMenuItem vItem = vTSMI as ToolStripMenuItem;
                            vItem.Name = vEnum.ToString();
                            // Each item defaults to checked before its saved state is restored, so
                            // a prompt with no saved state starts enabled.
                            vItem.Checked = true;
                            RestoreCheckedState(vItem);
                            vItem.Click += DeletePromptItem_Click;
                            // An existing entry for this value is removed before adding, so
                            // repeated builds replace the menu item instead of adding the same key
                            // twice.
                            if (OBRAVOWarningPrompt.gDeletePrompts.ContainsKey(vEnum))
                            {
                                OBRAVOWarningPrompt.gDeletePrompts.Remove(vEnum);
                            }
                            OBRAVOWarningPrompt.gDeletePrompts.Add(vEnum, vItem);
                        }
                    }
                }

                gShowDamageAndDecayMarkersToolStripMenuItem = showDamageAndDecayMarkersToolStripMenuItem.Checked;
                gShowAllAttrsInInfoTip = showAllAttributesInInfoTipsToolStripMenuItem.Checked;
                gExpandAllCategoriesInEdit = expandAllCategoriesInEditToolStripMenuItem.Checked;
                gRememberCategoryInEdit = rememberAttributeFilterSettingsInDEPToolStripMenuItem.Checked;

                // Wind pressure display can be enabled only while the wind direction arrow is
                // shown.
                displayWindPressureToolStripMenuItem.Enabled = displayWindDirectionArrowToolStripMenuItem.Checked;
                cCapReport.poleCapacitySummary1.SetFlatStyle(flatVisualStyleToolStripMenuItem.Checked, cCapReport);

                gFlatStyle = flatVisualStyleToolStripMenuItem.Checked;

                Invalidate(true);

                RestoreCheckedState(autoLatheNode);
                // The auto-lathe globals take the restored menu states before the lattice check
                // below unchecks the menu items.
                gAutoLatheNode = autoLatheNode.Checked;
                RestoreCheckedState(autoLatheBeam);
                gAutoLatheBeam = autoLatheBeam.Checked;
                if (gAllowLatticeStructures == false)
                {
                    autoLatheNode.Checked = autoLatheBeam.Checked = false;
                }
                segmentedPoleToolStripMenuItem.Visible = gAllowSegmentedPoles;
                UpdateInventoryAndCatalogMenu();
                c2DView.poleSideView1.rangeTrackBar1.Visible = heightFilteringToolStripMenuItem.Checked;
                PoleSideView.gHeightFilteringEnabled = heightFilteringToolStripMenuItem.Checked;
                PoleTopView.gAngleFilteringEnabled = angleFilteringToolStripMenuItem.Checked;

                // A white status background means auto summary is on, and orange-red means it is
                // off.
                if (autoSummary.Checked)
                {
                    toolStripStatusLabelWorking.BackColor = System.Drawing.Color.White;
                }
                else
                {
                    toolStripStatusLabelWorking.BackColor = System.Drawing.Color.OrangeRed;
                }
                this.toolStripStatusLabelWorking.Text = GetState();

                OBRAVOElement.AnimateHilightMaterial = animateSelectedObjectFlashToolStripMenuItem.Checked;

                cCapReport.SetCapacityDisplayStyle(capacityMeterDisplayToolStripMenuItem.Checked, factorOfSafetyDisplayToolStripMenuItem.Checked);

                // The units convention starts from the region's metric setting. When the Units key
                // exists, its stored Metric value overrides that setting. If reading that value
                // fails, the failure is logged and the region default is kept.
                OBRAVOGridModel.Attribute.UnitsConvention = OBRAVOGridModel.Attribute.UNITS_CONVENTION.ENGLISH;
                String vReg_Key = cRegistryBase + "Units";
                String vReg_Val = "Metric";
                OBRAVORegistry.RegistryKey vKey = OBRAVORegistry.Registry.CurrentUser.OpenSubKey(vReg_Key);
                Boolean vMetric = System.Globalization.RegionInfo.CurrentRegion.IsMetric;
                if (vKey != null)
                {
                    try
                    {
                        vMetric = Convert.ToBoolean(vKey.GetValue(vReg_Val, vMetric));
                    }
                    catch (Exception ee)
                    {
                        LogException(ee);
                    }
                }
                if (vMetric)
                {
                    OBRAVOGridModel.Attribute.UnitsConvention = OBRAVOGridModel.Attribute.UNITS_CONVENTION.METRIC;
                }
                else
                {
                    OBRAVOGridModel.Attribute.UnitsConvention = OBRAVOGridModel.Attribute.UNITS_CONVENTION.ENGLISH;
                }
                englishToolStripMenuItem.Checked = (OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.ENGLISH);
                metricToolStripMenuItem.Checked = (OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.METRIC);

                // Clearance rules are loaded from a shared application-data file into a new global
                // Clearance object. Groups are then rebuilt against the schema model built above.
                String vFileName = GetFolderPath(PPLFolder.CommonApplicationData) + "\\GalrovikPPL\\ClearanceRules.xml";

                // Main Clearances:
                OBRAVOClearance.gClearance = new Clearance();
                OBRAVOClearance.gClearance.Load(vFileName);
                OBRAVOClearance.ReloadClearanceGroups(cSchema.Model);

                cVTConfigurationToolStripMenuItem.Enabled = cVTConfigurationToolStripMenuItem.Visible = false;
                // The dump menu items appear when the domain name contains cGalrovik or the
                // registry Dump value is true. On first run the key is created holding the
                // domain-based result.
                Boolean vGalrovik = false;
                // Domain lookup and registry access are wrapped together, so any failure is logged
                // and leaves the dump items hidden.
                try
                {
                    if (MakeLegalID(GetDomainName().ToUpper().Trim()).Contains(cGalrovik))
                    {
                        vGalrovik = true;
                        cVTConfigurationToolStripMenuItem.Enabled = cVTConfigurationToolStripMenuItem.Visible = true;
                    }
                    String vVal_Key = cRegistryBase + "Dump";
                    String vVal = "SchemaAndForces";
                    OBRAVORegistry.RegistryKey vK_Val_Key = OBRAVORegistry.Registry.CurrentUser.OpenSubKey(vVal_Key);
                    if (vK_Val_Key != null)
                    {
                        Object vObj = vK_Val_Key.GetValue(vVal, vGalrovik);
                        if (vObj != null)
                        {
                            vGalrovik = Convert.ToBoolean(vObj);
                        }
                    }
                    else
                    {
                        vK_Val_Key = OBRAVORegistry.Registry.CurrentUser.CreateSubKey(vVal_Key);
                        vK_Val_Key.SetValue(vVal, vGalrovik);
                    }
                }
                catch (Exception ee)
                {
                    LogException(ee);
                }

                if (!vGalrovik)
                {
                    dumpForcesDetailReportToolStripMenuItem.Enabled = false;
                    dumpCatalogToolStripMenuItem.Enabled = false;
                    dumpReportingParametersToolStripMenuItem.Enabled = false;
                    dumpForcesDetailReportToolStripMenuItem.Visible = false;
                    dumpCatalogToolStripMenuItem.Visible = false;
                    dumpReportingParametersToolStripMenuItem.Visible = false;
                }
            }

            threadInteractionTimer.Stop();

            // In multi-threaded mode the interaction timer restarts at 300 ms. The cleanup and
            // pole-info threads run under en-US culture with "." as the decimal separator, so
            // their number formatting does not depend on the user's locale.
            if (!cSingleThreadedMode)
            {
                threadInteractionTimer.Interval = 300;
                threadInteractionTimer.Start();
                threadInteractionTimer.Enabled = true;

                System.Globalization.CultureInfo vUS_Culture = System.Globalization.CultureInfo.CreateSpecificCulture("en-US");
                vUS_Culture.NumberFormat.NumberDecimalSeparator = ".";

                // tThreadRunning is set true before either worker thread starts.
                tThreadRunning = true;

                tCleanTempThread = new Thread(CleanTempThread);
                tCleanTempThread.CurrentCulture = vUS_Culture;
                tCleanTempThread.CurrentUICulture = vUS_Culture;
                tCleanTempThread.Start();

                tLoadThread = new Thread(CalculatePoleInfoThread);
                tLoadThread.CurrentCulture = vUS_Culture;
                tLoadThread.CurrentUICulture = vUS_Culture;
                tLoadThread.Start();

                if (pLoadCatalogs)
                {
                    LoadCatalogs();
                }
            }
            else
            {
                // Catalog loading is refused when cSingleThreadedMode is set, and passing true for
                // pLoadCatalogs throws in that case.
                if (pLoadCatalogs)
                {
                    throw new Exception("Can not specify pLoadCatalogs=true if SingleThreadedMode=true.");
                }
            }

            if (!pHeadless)
            {
                if (!ViewerMode)
                {
                    SetModeAndPermission(cProductName);
                }

                // Users who cannot become restricted lose the Folders menu and see a yellow
                // "Limited" user-level label.
                if (!cUserIsAbleToBecomeRestricted)
                {
                    foldersToolStripMenuItem.Enabled = false;
                    toolStripStatusUserLevel.Text = "User Level : Limited";
                    toolStripStatusUserLevel.BackColor = System.Drawing.Color.LightYellow;
                }

                OBRAVOGridModel.Attribute.LoadAliases(GetFolderPath(PPLFolder.ApplicationData) + "\\GalrovikOBRAVO\\AttributeAliases.xml");
                OBRAVOGridFilters.gFiltersPath = GetFolderPath(PPLFolder.ApplicationData) + "\\GalrovikOBRAVO\\DEP\\Filter_";
                try
                {
                    // "stub.txt" is appended so that GetDirectoryName returns the DEP folder
                    // holding the Filter_ files, and that folder is then created. For example,
                    // ...\DEP\Filter_stub.txt gives ...\DEP. Any failure is logged.
                    System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(OBRAVOGridFilters.gFiltersPath + "stub.txt"));
                }
                catch (Exception ee)
                {
                    LogException(ee);
                }

                if (!ViewerMode && cRunCheckForUpdateTimer)
                {
                    cRunCheckForUpdateTimer = false;
                    checkForUpdateTimer.Stop();
                    checkForUpdateTimer.Interval = 4000;
                    checkForUpdateTimer.Enabled = true;
                    checkForUpdateTimer.Start();
                }

                // Hide certain menu items if we are a viewer.
                if (ViewerMode)
                {
                    KillItem(toolStripStatusUserLevel);
                    foreach (ToolStripItem vTSI in toolStripDropDownButton_Edit.DropDownItems)
                    {
                        KillItem(vTSI);
                    }
                    KillItem(toolStripDropDownButton_Edit);
                    // In the file menu, items are hidden up to toolStripSeparator2, except Load
                    // Pole. The separator and everything after it stay visible.
                    foreach (ToolStripItem vTSI in toolStripDropDownButton1.DropDownItems)
                    {
                        if (vTSI == loadPole)
                        {
                            continue;
                        }
                        if (vTSI == toolStripSeparator2)
                        {
                            break;
                        }
                        KillItem(vTSI);
                    }
                    KillItem(strengthReductionCalculatorToolStripMenuItem);
                    KillItem(sagTensionCalculatorToolStripMenuItem);
                    KillItem(save3DViewToToolStripMenuItem);
                    KillItem(loadCaseComparisonToolStripMenuItem);
                    KillItem(catalogMaintenanceToolStripMenuItem);
                    KillItem(userLevel);
                    KillItem(miscToolStripMenuItem);
                    KillItem(catalogInfoTipsEnabledToolStripMenuItem);
                    KillItem(backwardCompatMode);
                    KillItem(displayPoleSavedConfirmationToolStripMenuItem);
                    KillItem(displayPoleSavedConfirmationToolStripMenuItem);
                    KillItem(assembliesShownInNewAndSubstToolStripMenuItem);
                    KillItem(warnOnKeyboardDeleteToolStripMenuItem);
                    KillItem(enterOrChangeProductKeyToolStripMenuItem);
                    KillItem(savePoleHistoryArchiveToolStripMenuItem);
                    KillItem(clearanceRulesToolStripMenuItem);
                    KillItem(exportClearanceRulesToolStripMenuItem);
                    KillItem(manageCatalogsToolStripMenuItem);
                    KillItem(managePluginsToolStripMenuItem);
                    KillItem(toolStripMenuItem6);
                    KillItem(toolStripMenuItem11);
                    KillItem(toolStripMenuItem28);

                    oCalcHelpToolStripMenuItem.Text = "O-Calc® Pro Viewer &Help";
                    toolStripStatusLabelFileName.Text += " Viewer";

                    // In viewer mode the image control uses the cImageControlReadOnly setting and
                    // does not warn about missing camera data.
                    cPhotoMeasure.corvusImageControl1.ReadOnly = cImageControlReadOnly;
                    cPhotoMeasure.corvusImageControl1.warnCamNotFound = false;

                }

            }

            if (pHeadless)
            {
                // If we are headless, something else needs to handle the rebuild pump.
                // In other words, the app using this in a headless will need to rebuild
                // the elements via our new BuildElementLists(...) method.
                LockUpdate(true);

                // Auto summary is not useful in headless mode, since it won't have
                // anything to present.
                AutoSummary = false;
            }
        }

        /// <summary>
        /// Flips the clicked prompt item's check state and saves it, so the choice survives the
        /// next build. There, RestoreCheckedState reads it back.
        /// </summary>
        private void DeletePromptItem_Click(object sender, EventArgs e)
        {
            DebugAssert(sender is ToolStripMenuItem);
            if (sender is ToolStripMenuItem)
            {
                ToolStripMenuItem vItem = sender as ToolStripMenuItem;
                vItem.Checked = !vItem.Checked;
                SaveCheckedState(vItem);
            }
        }

        /// <summary>
        /// Hides and disables an item together, so it cannot be clicked and cannot be reached by a
        /// shortcut while hidden.
        /// </summary>
        private void KillItem(ToolStripItem pItem)
        {
            pItem.Visible = false;
            pItem.Enabled = false;
        }


    }
}
