using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace LanlaNex
{
    public partial class PPLMain
    {
        #region Timers

        /// <summary>
        /// The result last passed to UpdateCapacitySummaryView. timer2_Tick compares against it by
        /// reference, not by content.
        /// </summary>
        private PoleLoadInfo cShownPoleLoadInfo = null;

        /// <summary>
        /// The idle timer runs once after the user pauses: the pole is recalculated when auto
        /// summary is on, and each pause counts as one edit toward the auto save.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Stopped first, so each start of the timer gives exactly one tick.
            idleTimer.Stop();
            if (GetMainStructure() == null) return;
            if (!autoSummary.Checked)
            {
                // With auto summary off the pole is not calculated; the capacity report is only
                // told that a calculation is due.
                cCapReport.SignalRecalculationNeeded();
            }
            else if (!DuplicateLoadCases(false))
            {
                UpdateCapacitySummaryAndKillTimer();
            }
            // The countdown is five edits per step of the Auto Save choice; only a pole that has a
            // file and has changed is saved.
            if (!ViewerMode && (cAutoSaveInterval > 0) && (LoadedPolePath != String.Empty) && (cUndoList.Count > 0) && (--cAutoSaveCountdown <= 0))
            {
                // The decrement sits last in the && chain, so the countdown moves only on pauses
                // where a save could happen: not in viewer mode, not with auto save off, not for a
                // pole without a file, not for an unchanged pole. It is reset before SavePole, so
                // if the save throws, the next try still waits a full interval. With choice 3 that
                // is 15 pauses.
                cAutoSaveCountdown = cAutoSaveInterval * 5;
                SavePole(LoadedPolePath);
            }
        }

        /// <summary>
        /// The worker thread's progress and its result reach the window here, on the UI thread.
        /// </summary>
        private void timer2_Tick(object sender, EventArgs e)
        {
            // Nothing is shown before the inventory exists, and the timer keeps polling.
            if (cInventory == null) return;
            // Read once, because the worker may replace the result between the null test and the
            // comparison.
            PoleLoadInfo lInfo = CurrentPoleLoadInfo;
            if (lInfo == null)
            {
                // Cleared while there is no result, so the next result is shown even if it is the
                // same object shown before.
                cShownPoleLoadInfo = null;
                // The bar's maximum is set before its value, and a value past the maximum is not
                // passed on, so the value never leaves the bar's range.
                if (PPLPole.gBuildingPoleLoadInfoProgressVal <= PPLPole.gBuildingPoleLoadInfoProgressMax)
                {
                    cCapReport.ProgressMaximum(PPLPole.gBuildingPoleLoadInfoProgressMax);
                    cCapReport.ProgressValue(PPLPole.gBuildingPoleLoadInfoProgressVal);
                }
            }
            else if (lInfo != cShownPoleLoadInfo)
            {
                // This is a reference comparison. Each new result object refreshes the view once,
                // and later ticks with the same object do nothing.
                cShownPoleLoadInfo = lInfo;
                UpdateCapacitySummaryView();
            }
        }

        private void deferredImageLoadTimer_Tick(object sender, EventArgs e)
        {
            // One-shot: each start of the timer loads the images once.
            deferredImageLoadTimer.Stop();
            deferredImageLoadTimer.Enabled = false;
            // The pole may have been closed while the timer ran.
            PPLPole lPole = GetPole();
            if (lPole != null) LoadImagesForMeasurement(lPole);
        }

        /// <summary>
        /// Runs once after start. The version address (cVersionCheckURL) is not requested, so no
        /// run reaches the network.
        /// </summary>
        private void checkForUpdateTimer_Tick(object sender, EventArgs e)
        {
            checkForUpdateTimer.Stop();
            checkForUpdateTimer.Enabled = false;
        }

        #endregion

        #region Top level menus and tool strip

        private void toolStripDropDownButton1_DropDownOpened(object sender, EventArgs e)
        {
            // In viewer mode these items keep whatever state they already have.
            if (ViewerMode) return;
            // Save, save-as and email follow close, because all of them need a loaded structure.
            closePole.Enabled = GetMainStructure() != null;
            savePole.Enabled = closePole.Enabled;
            savePoleAs.Enabled = closePole.Enabled;
            emailPole.Enabled = closePole.Enabled;
        }

        private void toolsToolStripMenuItem_DropDownOpened(object sender, EventArgs e)
        {
            // Visible is set along with Enabled, so when the flag is off the command is also
            // hidden and Find Menu Item skips it.
            customPoleReportsToolStripMenuItem.Enabled = customPoleReportsToolStripMenuItem.Visible = gAllowExcelReports;
            bulkDataEditorToolStripMenuItem.Enabled = bulkDataEditorToolStripMenuItem.Visible = gAllowBulkEdit;
            if (!ViewerMode) loadCaseComparisonToolStripMenuItem.Enabled = toolStripComboBoxActiveLoadCase.Items.Count > 0;
        }

        private void toolStripDropDownButton2_DropDownOpened(object sender, EventArgs e)
        {
            bool lLoaded = GetMainStructure() != null;
            // The 3D save item is left alone in viewer mode; refresh and reset follow the loaded
            // structure in both modes.
            if (!ViewerMode) save3DViewToToolStripMenuItem.Enabled = lLoaded;
            refreshAllViewsToolStripMenuItem.Enabled = lLoaded;
            resetAllFiltersToolStripMenuItem.Enabled = lLoaded;
        }

        private void menuOptions_DropDownOpened(object sender, EventArgs e)
        {
            latticeStructureOptionsToolStripMenuItem.Enabled = latticeStructureOptionsToolStripMenuItem.Visible = gAllowLatticeStructures;
            // The same rule as the wind arrow handler: pressure can be chosen only while the arrow
            // is checked.
            displayWindPressureToolStripMenuItem.Enabled = displayWindDirectionArrowToolStripMenuItem.Checked;
            // The 3D view's own projection button changes the camera too.
            if (c3DView != null)
            {
                // When no 3D view exists, the camera checks keep their last state.
                perspectiveCameraToolStripMenuItem.Checked = c3DView.pole3Dview1.CameraType == Pole3Dview.CAMERA_TYPE.PERSPECTIVE;
                orthographicCameraToolStripMenuItem.Checked = !perspectiveCameraToolStripMenuItem.Checked;
            }
        }

        private void miscOptionsToolStripMenuItem_DropDownOpened(object sender, EventArgs e)
        {
            StubPoleOptionsToolStripMenuItem.Enabled = StubPoleOptionsToolStripMenuItem.Visible = gAllowStubPoleCreation;
            // The combo index is the interval itself: index 0 turns auto save off and index n
            // saves every 5n pauses. The combo therefore needs more items than the largest stored
            // interval, or setting the index throws.
            autoSaveInetrval.SelectedIndex = cAutoSaveInterval;
        }

        /// <summary>
        /// The selected load case is the one the worker calculates. Changing it drops the old
        /// result; the views follow and, with auto summary, the new case is calculated at once.
        /// </summary>
        private void toolStripComboBoxActiveLoadCase_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, and the current result is then kept.
            if (toolStripComboBoxActiveLoadCase.SelectedIndex < 0) return;
            // Dropping the result makes timer2_Tick show progress until a result for the new case
            // arrives.
            CurrentPoleLoadInfo = null;
            // While updates are locked the views are not rebuilt, but the old result is still
            // dropped.
            if (!cUpdateLocked)
            {
                RebuildAllDisplays();
                if (autoSummary.Checked && !DuplicateLoadCases(false)) UpdateCapacitySummaryAndKillTimer();
            }
        }

        private void toolStripStatusUserLevel_Click(object sender, EventArgs e)
        {
            if (ViewerMode) return;
            // The parent drop-down opens first, so the user level submenu has a menu to open from.
            toolsToolStripMenuItem.ShowDropDown();
            userLevel.ShowDropDown();
        }

        /// <summary>
        /// Lists every menu command whose text holds the words typed; choosing one runs it.
        /// </summary>
        private void findmenuItem_Click(object sender, EventArgs e)
        {
            // AskForValues trims its results, so text of only spaces counts as empty and nothing
            // is searched.
            string[] lText = AskForValues("Find Menu Item", new string[] { "Text to find:" }, new string[] { String.Empty });
            if ((lText == null) || (lText[0] == String.Empty)) return;
            ContextMenuStrip lMenu = new ContextMenuStrip();
            // Both sides are upper-cased, so the match ignores case.
            FindMenuItems(toolStrip1.Items, String.Empty, lText[0].ToUpper(), lMenu);
            if (lMenu.Items.Count == 0)
            {
                PPLMessageBox.Show("No menu item contains \"" + lText[0] + "\".", "Find Menu Item");
                return;
            }
            lMenu.Show(Cursor.Position);
        }

        private void FindMenuItems(ToolStripItemCollection pItems, string pPath, string pText, ContextMenuStrip pFound)
        {
            foreach (ToolStripItem lItem in pItems)
            {
                // The cast below never yields null, since both types let through here derive from
                // ToolStripDropDownItem. Available is false for hidden items, so commands hidden
                // by the option flags are not found.
                if (!lItem.Available || !(lItem is ToolStripMenuItem || lItem is ToolStripDropDownButton)) continue;
                // Mnemonic markers are dropped, so "&File" matches "File". The whole path is
                // matched, so typing a parent's text lists every enabled command under it.
                string lPath = pPath + lItem.Text.Replace("&", String.Empty);
                ToolStripDropDownItem lDropDown = lItem as ToolStripDropDownItem;
                // Only leaves are offered. A parent is searched through even when its own text
                // matches, and a leaf must be enabled to be listed.
                if (lDropDown.HasDropDownItems)
                {
                    FindMenuItems(lDropDown.DropDownItems, lPath + " > ", pText, pFound);
                }
                else if (lItem.Enabled && lPath.ToUpper().Contains(pText))
                {
                    // The anonymous method captures lItem, a fresh variable on each pass of
                    // foreach, so each entry clicks its own command.
                    pFound.Items.Add(lPath, lItem.Image, delegate { lItem.PerformClick(); });
                }
            }
        }

        #endregion

        #region View

        private void flatVisualStyleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Invalidate(true) repaints the child controls too, so every view picks up the new
            // style.
            gFlatStyle = ToggleOption(flatVisualStyleToolStripMenuItem);
            cCapReport.poleCapacitySummary1.SetFlatStyle(gFlatStyle, cCapReport);
            Invalidate(true);
        }

        public void clipboardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (GetPole() == null) return;
            c3DView.pole3Dview1.SaveToClipboard(GetPole().GetValueString("Pole Number"), Get3DImageSize());
        }

        public void save3DViewToFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (GetPole() == null) return;
            using (SaveFileDialog lDialog = new SaveFileDialog())
            {
                lDialog.Filter = "Png Image|*.png|JPeg Image|*.jpg|Bitmap Image|*.bmp|Gif Image|*.gif";
                lDialog.Title = "Save 3D View Image";
                lDialog.InitialDirectory = GetRegistryValueString("Poles", "3DViewImage", GetFolderPath(PPLFolder.MyDocuments));
                if (lDialog.ShowDialog() != DialogResult.OK) return;
                // The folder is stored before saving, so it is remembered even if the save fails.
                SetRegistryValue("Poles", "3DViewImage", Path.GetDirectoryName(lDialog.FileName));
                if (Save3DViewImage(lDialog.FileName))
                {
                    PPLMessageBox.Show("Saved to " + lDialog.FileName, "Saved");
                }
            }
        }

        public void print3DViewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (GetPole() == null) return;
            // A fixed temporary name, so each print overwrites the file of the one before.
            string lFileName = Path.GetTempPath() + "Print3DView.png";
            if (Save3DViewImage(lFileName))
            {
                new ImagePrinter().Print(lFileName);
            }
        }

        /// <summary>
        /// Renders the 3D view at the saved image size, labelled with the pole number; the type
        /// follows the file's extension. False (with a message) when nothing was written.
        /// </summary>
        private bool Save3DViewImage(string pFileName)
        {
            // Printing goes through here too, so the demo block covers it. A false return means no
            // file was written.
            if (cDemoPreventReportPrint)
            {
                PPLMessageBox.Show("Operation not allowed in demo version.", "Demo");
                return false;
            }
            OBRAVOViewport3DtoBitmap lBitmap = new OBRAVOViewport3DtoBitmap(c3DView.pole3Dview1.cViewport3D);
            if (lBitmap.SaveToFile(pFileName, GetPole().GetValueString("Pole Number"), Get3DImageSize(), 1)) return true;
            PPLMessageBox.Show("Unable to save the 3D view to " + pFileName, "Failed");
            return false;
        }

        private void setSavedImageSizeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Size lSize = Get3DImageSize();
            string[] lValues = AskForValues("Saved Image Size", new string[] { "Width (pixels):", "Height (pixels):" },
                new string[] { lSize.Width.ToString(), lSize.Height.ToString() });
            if (lValues == null) return;
            int lWidth, lHeight;
            // Both values must parse as whole numbers of at least 1. Input such as "0" or "12.5"
            // keeps the old size and stores nothing.
            if (!int.TryParse(lValues[0], out lWidth) || !int.TryParse(lValues[1], out lHeight) || (lWidth < 1) || (lHeight < 1))
            {
                PPLMessageBox.Show("Width and height must be whole numbers of pixels.", "Saved Image Size");
                return;
            }
            SetRegistryValue("Reporting", "ImageWidth", lWidth);
            SetRegistryValue("Reporting", "ImageHeight", lHeight);
        }

        private void updateCapacitySummaryBut_Click(object sender, EventArgs e)
        {
            if (GetMainStructure() == null) return;
            toolStripStatusLabelWorking_Click(sender, e);
        }

        private void refreshAllViewsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RebuildInventory();
            cCatalogManager.Rebuild();
            RebuildAllDisplays();
        }

        private void resetAllFiltersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            pictureBoxFilterApplied_Click(sender, e);
        }

        #endregion

        #region Options

        /// <summary>
        /// Turns a check item over and keeps its new state in the registry; returns the new state.
        /// </summary>
        private bool ToggleOption(ToolStripMenuItem pItem)
        {
            // Flipped before saving, so the registry gets the new state.
            pItem.Checked = !pItem.Checked;
            SaveCheckedState(pItem);
            return pItem.Checked;
        }

        private void autoSummary_Click(object sender, EventArgs e)
        {
            // As at start: white while the summary follows edits, orange-red while it is manual.
            toolStripStatusLabelWorking.BackColor = ToggleOption(autoSummary) ? Color.White : Color.OrangeRed;
            toolStripStatusLabelWorking.Text = GetState();
            // KickIdleTimer runs only when auto summary is turned on. Turning it off leaves any
            // running idle timer, whose tick then only signals.
            if (autoSummary.Checked) KickIdleTimer();
        }

        /// <summary>
        /// Meter, numeric and factor of safety are one choice; meter and factor of safety are
        /// kept, numeric is neither of them.
        /// </summary>
        private void SetCapacityDisplay(ToolStripMenuItem pChoice)
        {
            capacityMeterDisplayToolStripMenuItem.Checked = pChoice == capacityMeterDisplayToolStripMenuItem;
            capacityNumericDisplayToolStripMenuItem.Checked = pChoice == capacityNumericDisplayToolStripMenuItem;
            factorOfSafetyDisplayToolStripMenuItem.Checked = pChoice == factorOfSafetyDisplayToolStripMenuItem;
            SaveCheckedState(capacityMeterDisplayToolStripMenuItem);
            SaveCheckedState(factorOfSafetyDisplayToolStripMenuItem);
            cCapReport.SetCapacityDisplayStyle(capacityMeterDisplayToolStripMenuItem.Checked, factorOfSafetyDisplayToolStripMenuItem.Checked);
        }

        private void capacityMeterDisplayToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetCapacityDisplay(capacityMeterDisplayToolStripMenuItem);
        }

        private void capacityNumericDisplayToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetCapacityDisplay(capacityNumericDisplayToolStripMenuItem);
        }

        private void factorOfSafetyDisplayToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetCapacityDisplay(factorOfSafetyDisplayToolStripMenuItem);
        }

        private void SetColorScheme(ToolStripMenuItem pChoice)
        {
            redGreenBlueToolStripMenuItem.Checked = pChoice == redGreenBlueToolStripMenuItem;
            redGreenToolStripMenuItem.Checked = pChoice == redGreenToolStripMenuItem;
            fullSpectrumToolStripMenuItem.Checked = pChoice == fullSpectrumToolStripMenuItem;
            SetVisualizationColorScheme();
            RebuildAllDisplays();
        }

        private void redGreeBlueToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetColorScheme(redGreenBlueToolStripMenuItem);
        }

        private void redGreenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetColorScheme(redGreenToolStripMenuItem);
        }

        private void fullSpectrumToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetColorScheme(fullSpectrumToolStripMenuItem);
        }

        private void heatMapSegmentTipsEnabledToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToggleOption(heatMapSegmentTipsEnabledToolStripMenuItem);
        }

        private void heatMapMomentAndLoadDetailsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToggleOption(heatMapMomentAndLoadDetailsToolStripMenuItem);
        }

        private void showAllAttributesInInfoTipsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            gShowAllAttrsInInfoTip = ToggleOption(showAllAttributesInInfoTipsToolStripMenuItem);
        }

        private void expandAllCategoriesInEditToolStripMenuItem_Click(object sender, EventArgs e)
        {
            gExpandAllCategoriesInEdit = ToggleOption(expandAllCategoriesInEditToolStripMenuItem);
        }

        private void rememberAttributeFilterSettingsInDEPToolStripMenuItem_Click(object sender, EventArgs e)
        {
            gRememberCategoryInEdit = ToggleOption(rememberAttributeFilterSettingsInDEPToolStripMenuItem);
        }

        private void displayCameraPositionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            c3DView.pole3Dview1.DisplayCameraPosition = ToggleOption(displayCameraPositionToolStripMenuItem);
        }

        /// <summary>
        /// Perspective and orthographic are one choice; only perspective is kept.
        /// </summary>
        private void perspectiveCameraToolStripMenuItem_Click(object sender, EventArgs e)
        {
            perspectiveCameraToolStripMenuItem.Checked = true;
            orthographicCameraToolStripMenuItem.Checked = false;
            SaveCheckedState(perspectiveCameraToolStripMenuItem);
            c3DView.pole3Dview1.CameraType = Pole3Dview.CAMERA_TYPE.PERSPECTIVE;
        }

        private void orthographicCameraToolStripMenuItem_Click(object sender, EventArgs e)
        {
            perspectiveCameraToolStripMenuItem.Checked = false;
            orthographicCameraToolStripMenuItem.Checked = true;
            // Storing perspective as unchecked is how the orthographic choice is kept.
            SaveCheckedState(perspectiveCameraToolStripMenuItem);
            c3DView.pole3Dview1.CameraType = Pole3Dview.CAMERA_TYPE.ORTHOGRAPHIC;
        }

        private void additionalLightSourceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToggleOption(additionalLightSourceToolStripMenuItem);
            Rebuild3DDisplay();
        }

        private void showDamageAndDecayMarkersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            gShowDamageAndDecayMarkersToolStripMenuItem = ToggleOption(showDamageAndDecayMarkersToolStripMenuItem);
            RebuildAllDisplays();
        }

        private void showCompassIn3DViewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            c3DView.ShowCompass(ToggleOption(showCompassIn3DViewToolStripMenuItem));
            Rebuild3DDisplay();
        }

        private void displayWindDirectionArrowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Wind pressure is written on the arrow, so it can only be chosen while the arrow shows.
            displayWindPressureToolStripMenuItem.Enabled = ToggleOption(displayWindDirectionArrowToolStripMenuItem);
            Rebuild3DDisplay();
        }

        private void displayWindPressureToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToggleOption(displayWindPressureToolStripMenuItem);
            Rebuild3DDisplay();
        }

        private void displayHeightsRulerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToggleOption(displayHeightsRulerToolStripMenuItem);
            Rebuild3DDisplay();
        }

        private void heightFilteringToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PoleSideView.gHeightFilteringEnabled = ToggleOption(heightFilteringToolStripMenuItem);
            // The height range slider shows only while height filtering is on.
            c2DView.poleSideView1.rangeTrackBar1.Visible = PoleSideView.gHeightFilteringEnabled;
            RebuildAllDisplays();
        }

        private void angleFilteringToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PoleTopView.gAngleFilteringEnabled = ToggleOption(angleFilteringToolStripMenuItem);
            RebuildAllDisplays();
        }

        private void renderDeflectionPathExageratedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The mirror of the rule in the deflection ghost handler.
            if (ToggleOption(renderDeflectionPathExageratedToolStripMenuItem) && renderDeflectionGhostToolStripMenuItem.Checked)
            {
                // Turning the exaggerated path off leaves the ghost setting as it is.
                renderDeflectionGhostToolStripMenuItem.Checked = false;
                SaveCheckedState(renderDeflectionGhostToolStripMenuItem);
            }
            RebuildAllDisplays();
        }

        private void exagerateGhostRadiusToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToggleOption(exagerateGhostRadiusToolStripMenuItem);
            RebuildAllDisplays();
        }

        private void showCapacityUtilizationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToggleOption(showCapacityUtilizationToolStripMenuItem);
            RebuildAllDisplays();
        }

        private void renderSweepVisualizationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToggleOption(renderSweepVisualizationToolStripMenuItem);
            RebuildAllDisplays();
        }

        private void sweepVisualization3DSurfaceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToggleOption(sweepVisualization3DSurfaceToolStripMenuItem);
            RebuildAllDisplays();
        }

        private void show3DViewWhenPoleOpenedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToggleOption(show3DViewWhenPoleOpenedToolStripMenuItem);
        }

        private void warnWhenOpeningMoreRecentFilesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToggleOption(warnWhenOpeningMoreRecentFilesToolStripMenuItem);
        }

        private void divideAddMenuItemsByCategoryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToggleOption(divideAddMenuItemsByCategoryToolStripMenuItem);
        }

        private void showTextAndImagesInInventoryMenuToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToggleOption(showTextAndImagesInInventoryMenuToolStripMenuItem);
            UpdateInventoryAndCatalogMenu();
        }

        private void invertMouseWheelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            gInvertMouseWheel = ToggleOption(invertMouseWheelToolStripMenuItem);
        }

        /// <summary>
        /// The percents are kept per span type (without hyphens) under SpanTension, where
        /// PPLSpan.PercentOfSpanTension reads them.
        /// </summary>
        private void percentOfSpanTensionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (PercentSpanTensionEnter lForm = new PercentSpanTensionEnter(new PPLSpan(cSchema)))
            {
                SetToolFormPosition(lForm);
                if (lForm.ShowDialog() != DialogResult.OK) return;
                PPLRegistry.RegistryKey lKey = PPLRegistry.Registry.CurrentUser.CreateSubKey(cRegistryBase + "SpanTension");
                foreach (PPLSpan.PercentSpanTensionToApply lPercent in lForm.cData)
                {
                    // Hyphens are removed and the ends trimmed, so "A-B " is stored as "AB". Two
                    // span types that differ only by hyphens share one value, and the last one
                    // written wins.
                    lKey.SetValue(lPercent.SpanType.Replace("-", "").Trim(), lPercent.Percent.ToString());
                }
            }
        }

        private void autoSaveInetrval_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The countdown restarts in full on every change, so index 4 gives 20 pauses before
            // the first save. The index is stored, not a time.
            cAutoSaveInterval = autoSaveInetrval.SelectedIndex;
            cAutoSaveCountdown = cAutoSaveInterval * 5;
            SetRegistryValue("AutoSave", "Interval", cAutoSaveInterval);
        }

        private void idleTimerIntervalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string[] lValues = AskForValues("Idle Timer Interval", new string[] { "Milliseconds (1000-5000):" }, new string[] { cIdleTimerInterval.ToString() });
            int lInterval;
            // Cancel, or text that is not a whole number, leaves the interval unchanged.
            if ((lValues == null) || !int.TryParse(lValues[0], out lInterval)) return;
            // The same limits as at start.
            cIdleTimerInterval = Math.Min(Math.Max(1000, lInterval), 5000);
            SetRegistryValue("", "IdleTimer", cIdleTimerInterval);
        }

        private void assembliesShownInNewAndSubstToolStripMenuItem_Click(object sender, EventArgs e)
        {
            gAssembliesShownInNewAndSubstToolStrip = ToggleOption(assembliesShownInNewAndSubstToolStripMenuItem);
        }

        private void setHeightAfterAssemblyDropToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToggleOption(setHeightAfterAssemblyDropToolStripMenuItem);
        }

        private void doubleBufferImageMeasurementToolStripMenuItem_Click(object sender, EventArgs e)
        {
            cPhotoMeasure.corvusImageControl1.UseDoubleBuffering = ToggleOption(doubleBufferImageMeasurementToolStripMenuItem);
        }

        private void enable3DHardwareAccelerationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToggleOption(enable3DHardwareAccelerationToolStripMenuItem);
            Rebuild3DDisplay();
        }

        private void warnOnKeyboardDeleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToggleOption(warnOnKeyboardDeleteToolStripMenuItem);
        }

        private void automaticCopyOnItemClickToolStripMenuItem_Click(object sender, EventArgs e)
        {
            gAutomaticCopyOnItemClick = ToggleOption(automaticCopyOnItemClickToolStripMenuItem);
        }

        private void enableViewSwitchOnFunctionKeysToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToggleOption(enableViewSwitchOnFunctionKeysToolStripMenuItem);
        }

        private void qPCreateAsNewPoleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToggleOption(stubCreateAsNewPoleToolStripMenuItem);
        }

        private void qPCreateAsVersionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToggleOption(stubCreateAsVersionToolStripMenuItem);
        }

        private void qPAutoGuyStubPoleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToggleOption(stubAutoGuyStubPoleToolStripMenuItem);
        }

        private void showErrorTabAutomaticallyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToggleOption(showErrorTabAutomaticallyToolStripMenuItem);
        }

        private void movePoleSegmentsTogetherToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToggleOption(movePoleSegmentsTogetherToolStripMenuItem);
        }

        /// <summary>
        /// Each plug-in found is shown with its enabled flag; the loader reads the flags at the
        /// next start.
        /// </summary>
        private void managePluginsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Copied to a list so that rows can be matched back to paths by index after the dialog
            // closes.
            List<string> lPaths = new List<string>();
            foreach (string lPath in GetPluginsAvailable()) lPaths.Add(lPath);
            if (lPaths.Count == 0)
            {
                PPLMessageBox.Show("No plugins were found in " + GetFolderPath(PPLFolder.PPLPlugins), "Manage Plugins");
                return;
            }
            using (Form lForm = new Form())
            {
                lForm.Text = "Manage Plugins";
                lForm.ClientSize = new Size(460, 260);
                lForm.StartPosition = FormStartPosition.CenterParent;
                lForm.MinimizeBox = lForm.MaximizeBox = lForm.ShowInTaskbar = false;
                CheckedListBox lList = new CheckedListBox();
                lList.SetBounds(8, 8, 444, 208);
                lList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                lList.CheckOnClick = true;
                foreach (string lPath in lPaths)
                {
                    PPLPluginInterface lPlugin;
                    string lText = Path.GetFileName(lPath);
                    // Name and description come only from loaded plug-ins; the others show just
                    // their file name.
                    if (cLoadedPlugins.TryGetValue(lPath, out lPlugin) && (lPlugin != null)) lText = lPlugin.Name + " - " + lPlugin.Description + " (" + lText + ")";
                    lList.Items.Add(lText, IsPluginEnabled(lPath));
                }
                lForm.Controls.Add(lList);
                // 228 = 260 - 32: the 24-pixel buttons end 8 pixels above the bottom and 12 below
                // the list, whose bottom is 8 + 208 = 216.
                AddDialogButtons(lForm, 228);
                if (lForm.ShowDialog(this) != DialogResult.OK) return;
                bool lChanged = false;
                for (int i = 0; i < lPaths.Count; i++)
                {
                    // Row i of the list is lPaths[i], because rows were added in list order. Only
                    // flags that differ are written, and the restart happens only if at least one
                    // did.
                    if (lList.GetItemChecked(i) == IsPluginEnabled(lPaths[i])) continue;
                    SetPluginEnabled(lPaths[i], lList.GetItemChecked(i));
                    lChanged = true;
                }
                if (lChanged) RestartApplyChanges();
            }
        }

        #endregion

        #region Help

        /// <summary>
        /// The key is kept under the product's key name and checked at the next start.
        /// </summary>
        private void enterOrChangeProductKeyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string[] lKey = AskForValues("Enter or Change Product Key", new string[] { "Product key:" }, new string[] { String.Empty });
            // A blank or cancelled entry keeps the stored key and does not restart.
            if ((lKey == null) || (lKey[0] == String.Empty)) return;
            SetRegistryValue("", cBaseProductKey, lKey[0]);
            RestartApplyChanges();
        }

        #endregion

        /// <summary>
        /// A small modal box with one text field per label; null when cancelled.
        /// </summary>
        private string[] AskForValues(string pTitle, string[] pLabels, string[] pValues)
        {
            using (Form lForm = new Form())
            {
                lForm.Text = pTitle;
                lForm.FormBorderStyle = FormBorderStyle.FixedDialog;
                lForm.StartPosition = FormStartPosition.CenterParent;
                lForm.MinimizeBox = lForm.MaximizeBox = lForm.ShowInTaskbar = false;
                // 30 pixels per row plus 44 for the buttons. Two rows give 104, with the buttons
                // at 72 ending 8 pixels above the bottom.
                lForm.ClientSize = new Size(340, 30 * pLabels.Length + 44);
                // pValues must hold at least as many entries as pLabels.
                TextBox[] lBoxes = new TextBox[pLabels.Length];
                for (int i = 0; i < pLabels.Length; i++)
                {
                    Label lLabel = new Label();
                    lLabel.Text = pLabels[i];
                    lLabel.SetBounds(8, 13 + 30 * i, 150, 20);
                    lBoxes[i] = new TextBox();
                    lBoxes[i].Text = pValues[i];
                    lBoxes[i].SetBounds(160, 10 + 30 * i, 172, 20);
                    lForm.Controls.Add(lLabel);
                    lForm.Controls.Add(lBoxes[i]);
                }
                AddDialogButtons(lForm, 30 * pLabels.Length + 12);
                if (lForm.ShowDialog(this) != DialogResult.OK) return null;
                // Closing the box with its frame button or Esc also gives Cancel and null. The
                // text is trimmed, so callers see input of only spaces as empty.
                return Array.ConvertAll(lBoxes, b => b.Text.Trim());
            }
        }

        private static void AddDialogButtons(Form pForm, int pTop)
        {
            Button lOK = new Button();
            lOK.Text = "OK";
            lOK.DialogResult = DialogResult.OK;
            // The buttons are right-aligned: Cancel ends 8 pixels from the right edge, and OK ends
            // 10 pixels left of Cancel. In a 340-wide box, OK starts at 172 and Cancel at 257.
            lOK.SetBounds(pForm.ClientSize.Width - 168, pTop, 75, 24);
            Button lCancel = new Button();
            lCancel.Text = "Cancel";
            lCancel.DialogResult = DialogResult.Cancel;
            lCancel.SetBounds(pForm.ClientSize.Width - 83, pTop, 75, 24);
            // Anchored bottom right so they stay in the corner when a sizable form, such as the
            // plug-in list, is resized.
            lOK.Anchor = lCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            pForm.Controls.Add(lOK);
            pForm.Controls.Add(lCancel);
            // Enter presses OK and Esc presses Cancel.
            pForm.AcceptButton = lOK;
            pForm.CancelButton = lCancel;
        }
    }
}
