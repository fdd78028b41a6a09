/*
 * Handles the view, edit, help and option menus of the main pole-editing control. Most toggles
 * flip a menu item's Checked state, store it with SaveCheckedState, copy it into a static or
 * member flag, and then rebuild the affected displays. The load-case combo box is filled from the
 * main structure's environments, and every refill checks the environments for duplicate names.
 * BuildStubPole uses the loaded pole's last load results to build a new pole from a template,
 * placed at an anchor, and then saves it as a file or a version. FeetAndInches and ToFraction
 * format lengths in inches for display, and Dispose stops worker threads before it releases
 * components.
 */
using PriteNex;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.Management;

using WeifenLuo.WinFormsUI.Docking;

namespace LanlaNex
{
    public partial class PPLMain : UserControl
    {
        #region Event Handlers

        /// <summary>
        /// Ghost rendering and exaggerated deflection path can't both be on. Turning the ghost on
        /// clears and stores the exaggerated option, while turning it off leaves the other option
        /// as it is; the displays are rebuilt in both cases.
        /// </summary>
        private void renderDeflectionGhostToolStripMenuItem_Click(object sender, EventArgs e)
        {
            renderDeflectionGhostToolStripMenuItem.Checked = !renderDeflectionGhostToolStripMenuItem.Checked;
            SaveCheckedState(renderDeflectionGhostToolStripMenuItem);
            if (renderDeflectionGhostToolStripMenuItem.Checked)
            {
                if (renderDeflectionPathExageratedToolStripMenuItem.Checked)
                {
                    renderDeflectionPathExageratedToolStripMenuItem.Checked = false;
                    SaveCheckedState(renderDeflectionPathExageratedToolStripMenuItem);
                }
            }
            RebuildAllDisplays();
        }

        public void resetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            c3DView.ResetCameraPosition();
        }

        public void birdsEyeViewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            c3DView.ToggleBirdsEye();
        }

        /// <summary>
        /// Free flight stays disabled while no main structure is loaded, and the check only runs
        /// when the item is visible.
        /// </summary>
        private void dViewToolStripMenuItem_DropDownOpened(object sender, EventArgs e)
        {
            if (freeFlightToolStripMenuItem.Visible)
            {
                freeFlightToolStripMenuItem.Enabled = GetMainStructure() != null;
            }
        }
        /// <summary>
        /// Free flight needs a perspective camera that starts from the neutral position. The flight
        /// dialog is modal, so the camera is reset only after the user closes it.
        /// </summary>
        private void freeFlightToolStripMenuItem_Click(object sender, EventArgs e)
        {
            c3DView.pole3Dview1.CameraType = Pole3Dview.CAMERA_TYPE.PERSPECTIVE;
            c3DView.NeutralCameraPosition();

            using (FlightControls f = new FlightControls(c3DView.pole3Dview1.cViewport3D))
            {
                SetToolFormPosition(f);
                f.ResetCamera();
                f.ShowDialog();
            }
            c3DView.ResetCameraPosition();
        }
        /// <summary>
        /// The highlight animation is a static flag on PPLElement, so it applies to every element.
        /// The hardware warning appears only when the option is switched on, and the displays are
        /// rebuilt so the change shows.
        /// </summary>
        private void animateSelectedObjectFlashToolStripMenuItem_Click(object sender, EventArgs e)
        {
            animateSelectedObjectFlashToolStripMenuItem.Checked = !animateSelectedObjectFlashToolStripMenuItem.Checked;
            SaveCheckedState(animateSelectedObjectFlashToolStripMenuItem);
            PPLElement.AnimateHilightMaterial = animateSelectedObjectFlashToolStripMenuItem.Checked;
            if (animateSelectedObjectFlashToolStripMenuItem.Checked) ShowGPUwarning();
            RebuildAllDisplays();
        }

        private void ShowGPUwarning()
        {
            PPLMessageBox.Show("This feature uses advanced graphics operations and may \r\n"
                + "not work on all hardware.  Additionally it requires that \r\n"
                + "the most up-to-date video device drivers be installed.\r\n\r\n"
                + "Using this feature on workstations that do not meet these \r\n"
                + "requirements may result in unhandled errors or system crashes.\r\n\r\n"
                + "If you encounter these issues after enabling this feature \r\n"
                + "please return to this menu and disable the option."
                , "Warning"
                , MessageBoxButtons.OK
                , MessageBoxIcon.Exclamation
                );
        }

        /// <summary>
        /// General info tips and component-load info tips can't both be on. Enabling this one turns
        /// off and stores the component-load option; the handler below does the same the other way
        /// round.
        /// </summary>
        private void infoTipsEnabledToolStripMenuItem_Click(object sender, EventArgs e)
        {
            infoTipsEnabledToolStripMenuItem.Checked = !infoTipsEnabledToolStripMenuItem.Checked;
            SaveCheckedState(infoTipsEnabledToolStripMenuItem);
            if (componentLoadInfoTipsEnabledToolStripMenuItem.Checked && infoTipsEnabledToolStripMenuItem.Checked)
            {
                componentLoadInfoTipsEnabledToolStripMenuItem.Checked = false;
                SaveCheckedState(componentLoadInfoTipsEnabledToolStripMenuItem);
            }
        }
        /// <summary>
        /// Invalidating the inventory tree makes it repaint, so the new TBD status setting shows at
        /// once.
        /// </summary>
        private void showTBDItemStatusToolStripMenuItem_Click(object sender, EventArgs e)
        {
            showTBDItemStatusToolStripMenuItem.Checked = !showTBDItemStatusToolStripMenuItem.Checked;
            SaveCheckedState(showTBDItemStatusToolStripMenuItem);
            cInventory.obravoTreeBase1.Invalidate();
        }

        private void componentLoadInfoTipsEnabledToolStripMenuItem_Click(object sender, EventArgs e)
        {
            componentLoadInfoTipsEnabledToolStripMenuItem.Checked = !componentLoadInfoTipsEnabledToolStripMenuItem.Checked;
            SaveCheckedState(componentLoadInfoTipsEnabledToolStripMenuItem);
            if (componentLoadInfoTipsEnabledToolStripMenuItem.Checked && infoTipsEnabledToolStripMenuItem.Checked)
            {
                infoTipsEnabledToolStripMenuItem.Checked = false;
                SaveCheckedState(infoTipsEnabledToolStripMenuItem);
            }
        }

        private void displayPoleSavedConfirmationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            displayPoleSavedConfirmationToolStripMenuItem.Checked = !displayPoleSavedConfirmationToolStripMenuItem.Checked;
            SaveCheckedState(displayPoleSavedConfirmationToolStripMenuItem);
        }

        private void savePoleHistoryArchiveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            savePoleHistoryArchiveToolStripMenuItem.Checked = !savePoleHistoryArchiveToolStripMenuItem.Checked;
            SaveCheckedState(savePoleHistoryArchiveToolStripMenuItem);
        }

        private void catalogInfoTipsEnabledToolStripMenuItem_Click(object sender, EventArgs e)
        {
            catalogInfoTipsEnabledToolStripMenuItem.Checked = !catalogInfoTipsEnabledToolStripMenuItem.Checked;
            SaveCheckedState(catalogInfoTipsEnabledToolStripMenuItem);
        }

        /// <summary>
        /// Opens the user guide PDF from the common application data help folder. If the file is
        /// missing, it first tries to download and unzip it there.
        /// </summary>
        public void oCalcHelpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string doc = GetFolderPath(PPLFolder.CommonApplicationData) + "\\GalrovikPPL\\Help\\Galrovik_O-Calc_User_Guide.pdf";
            if (!File.Exists(doc))
            {
                // A working dialog with no progress bar is shown, and DoEvents lets it paint
                // before the blocking download starts.
                using (PPLWorkingDialog w = new PPLWorkingDialog(false, this))
                {
                    w.progressBar1.Visible = false;
                    w.Show();
                    DoEvents(this);
                    string url = "https://vendor-site.example/Free/Galrovik_O-Calc_User_Guide.zip";
                    try
                    {
                        // The zip is downloaded as TempFile.zip inside the help folder, extracted
                        // in place, and then deleted. With a folder of C:\Data\Help, the zip path
                        // is C:\Data\Help\TempFile.zip.
                        string targetFolder = Path.GetDirectoryName(doc);
                        string zip = targetFolder;
                        if (!zip.EndsWith("\\"))
                        {
                            zip += "\\";
                        }
                        zip += "TempFile.zip";
                        Directory.CreateDirectory(targetFolder);

                        WebClient webClient = new WebClient();
                        webClient.DownloadFile(url, zip);
                        ZipFile.ExtractToDirectory(zip, targetFolder);
                        File.Delete(zip);
                    }
                    catch { }
                }
            }
            // Any download or extraction failure was ignored above, so this second existence check
            // is the only place it gets reported.
            if (!File.Exists(doc))
            {
                PPLMessageBox.Show("Unable to open file : " + doc);
                return;
            }

            try
            {
                Process p = new Process();
                // To open our help file PDF we use
                p.StartInfo.UseShellExecute = true;
                p.StartInfo.FileName = doc;
                p.StartInfo.Verb = "Open";
                p.Start();
            }
            catch
            {
                PPLMessageBox.Show("Unable to open file : " + doc);
            }
        }

        /// <summary>
        /// Lets the user open any PDF in the help folder with its shell-registered viewer. Failures
        /// from the dialog or the process are logged and not shown.
        /// </summary>
        private void additionalDocumentsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                using (OpenFileDialog ddd = new OpenFileDialog())
                {
                    ddd.Filter = "Help File|*.pdf";
                    ddd.Title = "Select Help File";
                    ddd.InitialDirectory = GetFolderPath(PPLFolder.CommonApplicationData) + "\\GalrovikPPL\\Help\\";
                    if (ddd.ShowDialog() == DialogResult.OK)
                    {
                        Process p = new Process();
                        // To open our help file PDF we use
                        p.StartInfo.UseShellExecute = true;
                        p.StartInfo.FileName = ddd.FileName;
                        p.StartInfo.Verb = "Open";
                        p.Start();
                    }
                }
            }
            catch (Exception x)
            {
                LogException(x);
            }
        }

        private void labelElementsIn3DViewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            labelElementsIn3DViewToolStripMenuItem.Checked = !labelElementsIn3DViewToolStripMenuItem.Checked;
            SaveCheckedState(labelElementsIn3DViewToolStripMenuItem);
            RebuildAllDisplays();
        }
        /// <summary>
        /// The measure cursor is a static flag on Pole3Dview, so no rebuild is needed here.
        /// </summary>
        private void measureCursorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            measureCursorToolStripMenuItem.Checked = !measureCursorToolStripMenuItem.Checked;
            SaveCheckedState(measureCursorToolStripMenuItem);
            Pole3Dview.gUseMeasureCursor = measureCursorToolStripMenuItem.Checked;

        }
        /// <summary>
        /// Rebuilds the active load-case list from the main structure's environments and selects
        /// the first one. With no structure loaded it returns early, leaving the list empty and
        /// skipping the duplicate check.
        /// </summary>
        public void FillEnvironmentCombo()
        {
            toolStripComboBoxActiveLoadCase.Items.Clear();
            PPLPole p = GetMainStructure();
            if (p == null) { return; }
            List<PPLEnvironment> Environments = p.GetEnvironments();
            if (Environments.Count > 0)
            {
                foreach (PPLEnvironment e in Environments)
                {
                    toolStripComboBoxActiveLoadCase.Items.Add(e);
                }
                // The first entry is only assigned when it isn't already selected.
                if (toolStripComboBoxActiveLoadCase.SelectedIndex != 0) toolStripComboBoxActiveLoadCase.SelectedIndex = 0;
            }
            else if (cCapReport.SignalNoEnvironment())
            {
                // With no environments, the load results and charts are cleared and the 3D view is
                // rebuilt, but only when the capacity report's SignalNoEnvironment returns true.
                CurrentPoleLoadInfo = null;
                if (cCharts != null) cCharts.HideCharts();
                Rebuild3DDisplay();
            }
            DuplicateLoadCases(true);
        }

        /// <summary>
        /// Returns true when two or more of the pole's environments share an inventory display
        /// name, and flags this to the capacity report. It returns false without checking when
        /// message boxes are suppressed, when there is no pole, or when there are fewer than two
        /// environments.
        /// </summary>
        private bool DuplicateLoadCases(bool pShowMessageBox)
        {
            if (PPLMessageBox.cSuppressMessageBoxes) return false;

            bool retVal = false;
            PPLPole p = GetPole();
            if (p == null) return retVal;
            List<PPLEnvironment> Environments = p.GetEnvironments();
            if (Environments.Count < 2) { return retVal; }
            // Every pair is compared once. For names A, B, A, the pair t=0 and v=2 matches; the
            // scan keeps going after a match because it only sets the flag.
            for (int t = 0; t < Environments.Count - 1; t++)
            {
                string s1 = Environments[t].DisplayedName(PPLElement.DISPLAY_NAME_MODE.INVENTORY);
                for (int v = t + 1; v < Environments.Count; v++)
                {
                    string s2 = Environments[v].DisplayedName(PPLElement.DISPLAY_NAME_MODE.INVENTORY);
                    if (s1 == s2)
                    {
                        retVal = true;
                    }
                }
            }

            if (retVal)
            {
                cCapReport.SignalDuplicateEnvironment();
                if (pShowMessageBox)
                {
                    PPLMessageBox.Show("There are multiple LoadCases with the same name.  You must correct this before loading analysis can proceed."
                        , "Duplicate LoadCase Names"
                        , MessageBoxButtons.OK
                        , MessageBoxIcon.Error
                    );
                }
            }
            return retVal;
        }

        /// <summary>
        /// Refills the combo box only when it no longer matches the environments. That happens if
        /// the counts differ, or if the items differ by position when compared with ToString, so a
        /// pure reorder also triggers a refill.
        /// </summary>
        public void VerifyEnvironmentCombo()
        {
            PPLPole p = GetMainStructure();
            if (p == null) return;
            List<PPLEnvironment> Environments = p.GetEnvironments();

            if (Environments.Count != toolStripComboBoxActiveLoadCase.Items.Count)
            {
                FillEnvironmentCombo();
                return;
            }

            for (int i = 0; i < Environments.Count; i++)
            {
                PPLEnvironment env = Environments[i];

                if (env.ToString() != toolStripComboBoxActiveLoadCase.Items[i].ToString())
                {
                    FillEnvironmentCombo();
                    break;
                }
            }
        }


        /// <summary>
        /// Updates the Edit menu each time it opens. Pole-dependent items are enabled only when a
        /// main structure is loaded.
        /// </summary>
        private void toolStripDropDownButton_Edit_DropDownOpened(object sender, EventArgs e)
        {
            PPLPole p = GetMainStructure();
            constrainAllToolStripMenuItem.Enabled = p != null;
            poleImagesToolStripMenuItem.Enabled = p != null;
            poleCoordinatesToolStripMenuItem.Enabled = p != null;
            repositionPoleToolStripMenuItem.Enabled = p != null;

            if (p == null)
            {
                // Undo and redo are forced off only when there is no pole; otherwise their current
                // state is left alone.
                undoToolStripMenuItem.Enabled = false;
                redoToolStripMenuItem.Enabled = false;
                heightToolStripMenuItem.Enabled = false;
            }
            else
            {
                heightToolStripMenuItem.Enabled = HeightEditAllowed();
            }
            newVersionToolStripMenuItem.Enabled = p != null;

            // When stub-pole creation isn't allowed, the item is hidden as well as disabled. When
            // it is allowed, the inventory decides whether the item is enabled, and this only
            // applies when a pole is loaded.
            if (gAllowStubPoleCreation)
            {
                bool stubEnabled = false;
                if (p != null)
                {
                    stubEnabled = cInventory.StubPoleMenuEnable();
                }
                StubPoleToolStripMenuItem.Enabled = stubEnabled;
            }
            else
            {
                StubPoleToolStripMenuItem.Visible = false;
                StubPoleToolStripMenuItem.Enabled = false;

            }
        }
        /// <summary>
        /// Height editing needs edit mode and at least one selected element, and every selected
        /// element must have a pole as its parent. A single selected element under any other parent
        /// blocks the edit.
        /// </summary>
        private bool HeightEditAllowed()
        {
            if (ViewerMode) return false;

            List<PPLElement> selectedElements = cInventory.GetSelectedElements();
            if (selectedElements.Count < 1) return false;

            foreach (PPLElement elem in selectedElements)
            {
                if (elem.Parent is PPLPole == false) return false;
            }
            return true;
        }

        /// <summary>
        /// Builds a new pole from pTemplatePole at the far end of pAnchor. It uses the current load
        /// results to fix guy tensions, then creates it either as a version of the loaded pole or
        /// as a new file saved beside it.
        /// </summary>
        public void BuildStubPole(PPLAnchor pAnchor, PPLPole pTemplatePole, bool pCreateAsVersion)
        {
            if (ViewerMode) return;

            // Creating a stub pole as a file replaces the loaded pole, so it first needs
            // permission and then a chance to save. A version only needs permission.
            if (pCreateAsVersion == false)
            {
                if (AllowEditOperation(EditControlEventArgs.OPERATION.STUB_POLE_AS_FILE, pAnchor) == false) return;
                if (TestAndPromptSave() == false) return;
            }
            else if (AllowEditOperation(EditControlEventArgs.OPERATION.STUB_POLE_AS_VERSION, pAnchor) == false) return;
            // The path is captured before any template loading or saving changes LoadedPolePath.
            string parentPolePath = LoadedPolePath;

            DebugAssert(pAnchor != null); DebugAssert(pTemplatePole != null); DebugAssert(cInventory.IsStubPoleCandidate(pAnchor));
            PPLPole parentPole = GetPole();
            // Guy tensions come from CurrentPoleLoadInfo, so the pole must already have been
            // computed.
            if (CurrentPoleLoadInfo == null || parentPole == null)
            {
                PPLMessageBox.Show("Unable to build a Stub Pole.  Current pole not loaded or not computed.", "Not Ready");
                return;
            }
            // Line of lead is zeroed on the copied template, and the two setting depths are read
            // to shift guy heights between the poles.
            PPLPole stubPole = pTemplatePole.ShallowCopyElement() as PPLPole;
            stubPole.SetValue("LineOfLead", 0.0);
            double parentPoleDepth = parentPole.SettingDepth;
            double stubPoleDepth = stubPole.SettingDepth;
            PPLAnchor anchorCopy = pAnchor.CopyElement() as PPLAnchor;
            DebugAssert(pAnchor.Children.Count == anchorCopy.Children.Count);
            // The anchor copy's children are matched to the originals by index, and the loop runs
            // over the shorter list. Only guys that exist on both sides are adjusted.
            for (int index = 0; index < Math.Min(pAnchor.Children.Count, anchorCopy.Children.Count); index++)
            {
                PPLElement child = pAnchor.Children[index];
                PPLElement copy = anchorCopy.Children[index];
                if (child is PPLGuyBrace)
                {
                    DebugAssert(copy is PPLGuyBrace);
                    if (copy is PPLGuyBrace)
                    {
                        // A guy attached DeltaHeight above the anchor moves up by that amount and
                        // stores the negated offset. For example, 24 raises Z by 24 and stores
                        // -24.
                        double deltaHeight = child.GetValueDouble("DeltaHeightInInches");
                        if (deltaHeight != 0)
                        {
                            double z = copy.CoordinateZ;
                            z += deltaHeight;
                            copy.CoordinateZ = z;
                            copy.SetValue("DeltaHeightInInches", -deltaHeight);
                        }
                        // The difference in setting depth shifts the guy. With a parent depth of
                        // 72 and a stub depth of 60, Z drops by 12.
                        if (parentPoleDepth != stubPoleDepth)
                        {
                            double z = copy.CoordinateZ;
                            z -= (parentPoleDepth - stubPoleDepth);
                            copy.CoordinateZ = z;
                        }
                        PPLGuyBrace.GuyBraceReportingSummary summary = CurrentPoleLoadInfo.GetGuyBraceReportingSummary(child as PPLGuyBrace);
                        DebugAssert(summary != null);
                        if (summary != null)
                        {
                            // The tension is fixed at the highest tension applied in the parent's
                            // analysis, rounded up; for example, 1234.2 becomes 1235.
                            double tension = summary.cMaxTensionApplied;
                            copy.SetValue("Tension Mode", "Manual");
                            copy.SetValue("Tension", Math.Ceiling(tension));

                        }
                    }
                }
            }
            // The copied anchor is turned half a turn so that, from the stub pole, it points back
            // toward the parent pole.
            double radians = pAnchor.GetRealWorldCoordinateA();
            anchorCopy.CoordinateA = (double)(radians + Math.PI);
            stubPole.AddChild(anchorCopy);
            bool done = false;
            // Each guy that isn't a Span/Head guy is removed. The scan starts again after every
            // removal instead of continuing the same enumeration, and ends when a full pass
            // removes nothing.
            while (done == false)
            {
                done = true;
                foreach (PPLElement child in anchorCopy.Children)
                {
                    // Span/Head guys are allowed to remain.
                    if (child is PPLGuyBrace && child.TypeString != "Span/Head")
                    {
                        anchorCopy.Children.Remove(child);
                        done = false;
                        break;
                    }
                }
            }

            // Every load case of the parent is copied onto the stub pole, so it can be analysed
            // under the same environments.
            foreach (PPLEnvironment environment in parentPole.GetEnvironments())
            {
                PPLEnvironment copy = environment.CopyElement() as PPLEnvironment;
                stubPole.AddChild(copy);
            }
            // The anchor angle is converted to degrees, rounded to one decimal, and wrapped into
            // the range 0 to under 360. For example, -π/2 gives -90.0, which becomes 270.0, so the
            // description is "Stub Pole 270.0°".
            double degrees = Math.Round((radians * 180.0) / Math.PI, 1);

            while (degrees < 0.0)
                degrees += 360.0;

            while (degrees >= 360.0)
                degrees -= 360.0;
            stubPole.cDescriptionOverride = "Stub Pole " + degrees.ToString("0.0") + "\u00B0";
            // The auto-guy option requires a default assembly made of an anchor with exactly one
            // guy. That guy is detached from the assembly and used as the model for each new down
            // guy.
            if (stubAutoGuyStubPoleToolStripMenuItem.Checked)
            {
                PPLAnchor autoGuyAnchor = GetDefaultAutoGuy();
                PPLGuyBrace autoGuyGuy = null;
                PPLAnchor templateAnchor = cCatalogManager.GetDefaultElement(PPLAnchor.SchemaKey) as PPLAnchor;
                if (autoGuyAnchor != null && autoGuyAnchor != null)
                {
                    if (autoGuyAnchor.Children.Count == 1 && autoGuyAnchor.Children[0] is PPLGuyBrace)
                    {
                        autoGuyGuy = autoGuyAnchor.Children[0] as PPLGuyBrace;
                        autoGuyAnchor.Children.Clear();
                        autoGuyGuy.Parent = null;
                    }
                }
                if (autoGuyAnchor == null || autoGuyGuy == null)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine("There is no valid default Auto-Guy assembly set.  You");
                    sb.AppendLine("will need to create the down guys manually.");
                    sb.AppendLine(string.Empty);
                    sb.AppendLine("To set the default Auto-Guy assembly right click on an");
                    sb.AppendLine("anchor or a guy that is part of an assembly in the catalog");
                    sb.AppendLine("consisting of one guy and an anchor, then select the menu");
                    sb.AppendLine("item: \"Set as the default 'Auto-Guy' assembly\"");
                    PPLMessageBox.Show(sb.ToString(), "No Default Auto-Guy", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    // The auto-guy anchor uses the original, unreversed angle at the stub's
                    // setting depth. It gets one copy of the model guy at the same height as each
                    // Span/Head guy still on the anchor copy.
                    PPLAnchor copy = autoGuyAnchor.ShallowCopyElement() as PPLAnchor;
                    copy.CoordinateA = radians;
                    copy.CoordinateZ = stubPole.SettingDepth;
                    copy.SetValue("DeltaHeight", 0.0);
                    stubPole.AddChild(copy);
                    foreach (PPLElement child in anchorCopy.Children)
                    {
                        if (child is PPLGuyBrace)
                        {
                            PPLGuyBrace guyCopy = autoGuyGuy.ShallowCopyElement() as PPLGuyBrace;
                            guyCopy.CoordinateZ = child.CoordinateZ;

                            copy.Children.Add(guyCopy);
                        }
                    }
                }
            }
            if (pCreateAsVersion)
            {
                NewVersionFromTemplate(stubPole);
            }
            else
            {
                NewPoleFromTemplate(stubPole, false);


                // The file is saved beside the parent. The last five characters, the length of
                // ".pplx", are dropped and the whole-degree angle is appended, so Pole.pplx at
                // 270.0 degrees becomes Pole_StubPole_270.pplx.
                String newPolePath = parentPolePath.Substring(0, parentPolePath.Length - 5);
                newPolePath = newPolePath + "_StubPole_" + ((int)degrees) + ".pplx";
                DebugAssert(gCurrentSaveVersion > 399);
                DoSavePole(newPolePath, gCurrentSaveVersion, false, false);
                DebugAssert(LoadedPolePath == newPolePath);
            }

        }
        /// <summary>
        /// Any loaded catalogs are saved before the manager dialog opens. Only an OK result
        /// rebuilds the catalog panels.
        /// </summary>
        private void manageCatalogsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (IsCatalogLoaded(false))
            {
                cCatalogManager.SaveCatalogs(false);
            }
            if (cCatalogManager.ManageCatalogs() == DialogResult.OK)
            {
                // The docking layout goes to a temp file, so the rebuilt catalog forms can be put
                // back in the same places before the file is deleted.
                String temp = Path.GetTempFileName();
                SaveDockingState(temp);
                // Keys of the closed catalog panels are gathered first and removed after the loop,
                // so the collection isn't changed while it is being enumerated.
                StringCollection dockedPanelsToRemove = new StringCollection();
                foreach (KeyValuePair<String, IDockContent> kvp in cDockedPanels)
                {
                    if (kvp.Value is PPLCatalogForm)
                    {
                        (kvp.Value as PPLCatalogForm).Close();
                        dockedPanelsToRemove.Add(kvp.Key);
                    }
                }
                foreach (String s in dockedPanelsToRemove)
                {
                    cDockedPanels.Remove(s);
                }
                // A new manager replaces the old one. Its catalog forms are registered under their
                // Guid and docked as documents, except in viewer mode, and they are registered
                // before the saved layout is restored.
                cCatalogManager = new PPLCatalogManager(this);
                cCatalogManager.BuildCatalogForms();

                if (!ViewerMode)
                {
                    foreach (PPLCatalogManager.CatalogDefinition cd in cCatalogManager.cCatalogs)
                    {
                        PPLCatalogForm pcf = cd.cCatalog;
                        cDockedPanels.Add(pcf.cGuid.ToString(), pcf);
                        pcf.Show(dockPanel1, DockState.Document);
                    }
                }

                RestoreDockingState(temp);

                UpdateInventoryAndCatalogMenu();

                FileDelete(temp);
                cCatalogManager.LoadCatalogs(false);
            }
        }

        public void DoCustomReports()
        {
            using (PPLExcelReportsForm f = new PPLExcelReportsForm(this))
            {
                SetToolFormPosition(f);
                f.ShowDialog();
            }
        }
        /// <summary>
        /// Stores all three color-scheme items, then sets the global spectrum type. Full spectrum
        /// wins over red-green, and RGB is used when neither of those is checked.
        /// </summary>
        void SetVisualizationColorScheme()
        {
            SaveCheckedState(redGreenBlueToolStripMenuItem);
            SaveCheckedState(redGreenToolStripMenuItem);
            SaveCheckedState(fullSpectrumToolStripMenuItem);

            if (fullSpectrumToolStripMenuItem.Checked)
            {
                Colorizer.gSpectrumType = Colorizer.SPECTRUM_TYPE.FULL;
            }
            else if (redGreenToolStripMenuItem.Checked)
            {
                Colorizer.gSpectrumType = Colorizer.SPECTRUM_TYPE.RG;
            }
            else
            {
                Colorizer.gSpectrumType = Colorizer.SPECTRUM_TYPE.RGB;
            }
        }

        /// <summary>
        /// Opens the plug-in download page in the default browser, with the running assembly's
        /// version appended to the address.
        /// </summary>
        private void downloadPluginsAndReportsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.UseShellExecute = true;
            string assemblyVersion = typeof(PPLMain).Assembly.GetName().Version.ToString();
            startInfo.FileName = "http://www.vendor-site.example/PLUGINS/" + assemblyVersion;
            Process.Start(startInfo);
        }
        /// <summary>
        /// Runs the installer that sits next to the executable, elevated through the runas verb.
        /// Its arguments are the assembly version with dots changed to underscores (for example
        /// "1_2_3_4") and the executable's folder, each in quotes.
        /// </summary>
        private void installPluginsAndReportsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            String exePath = "\"" + Path.GetDirectoryName(Application.ExecutablePath) + "\\InstallPluginsOrReports.exe\"";
            String assemblyVersion = "\"" + typeof(PPLMain).Assembly.GetName().Version.ToString().Replace(".", "_") + "\"";
            String searchPath = "\"" + Path.GetDirectoryName(Application.ExecutablePath) + "\"";
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.FileName = exePath;
            startInfo.Arguments = assemblyVersion + " " + searchPath;
            startInfo.Verb = "runas";
            Process myProcess = new Process();
            myProcess.StartInfo = startInfo;
            try
            {
                myProcess.Start();
            }
            catch (System.ComponentModel.Win32Exception)
            {
                return;
            }
            // The handler blocks until the installer exits, and only then offers a restart.
            myProcess.WaitForExit();
            RestartApplyChanges();

        }
        /// <summary>
        /// If the user agrees, the restart flag is set and the normal exit menu path is triggered.
        /// </summary>
        void RestartApplyChanges()
        {
            if (PPLMessageBox.Show("Changes will be applied next time the program is run.  Do you wish to restart now?", "Restart?", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                gRestart = true;
                exitToolStripMenuItem.PerformClick();
            }
        }

        private void viewInformationalVideosToolStripMenuItem_Click(object sender, EventArgs e)
        {
            String url = "https://videos.example/productinfo";
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.UseShellExecute = true;
            startInfo.FileName = url;
            startInfo.Verb = "Open";
            Process.Start(startInfo);
        }

        private void oCalcProWIKIToolStripMenuItem_Click(object sender, EventArgs e)
        {
            String url = "http://vendor-site.example/wiki";
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.UseShellExecute = true;
            startInfo.FileName = url;
            startInfo.Verb = "Open";
            Process.Start(startInfo);
        }
        /// <summary>
        /// One shared handler for all four themes. The clicked item becomes the only checked one,
        /// every item's state is stored, and the theme takes effect after a restart.
        /// </summary>
        private void themeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            lightToolStripMenuItem.Checked = sender == lightToolStripMenuItem;
            darkToolStripMenuItem.Checked = sender == darkToolStripMenuItem;
            blueToolStripMenuItem.Checked = sender == blueToolStripMenuItem;
            legacyToolStripMenuItem.Checked = sender == legacyToolStripMenuItem;
            SaveCheckedState(lightToolStripMenuItem);
            SaveCheckedState(darkToolStripMenuItem);
            SaveCheckedState(blueToolStripMenuItem);
            SaveCheckedState(legacyToolStripMenuItem);
            RestartApplyChanges();
        }
        private void invertMouseIn3DXToolStripMenuItem_Click(object sender, EventArgs e)
        {
            invertMouseIn3DXToolStripMenuItem.Checked = !invertMouseIn3DXToolStripMenuItem.Checked;
            SaveCheckedState(invertMouseIn3DXToolStripMenuItem);
            gInvertMouseIn3D_X = invertMouseIn3DXToolStripMenuItem.Checked;
        }
        private void invertMouseIn3DYToolStripMenuItem_Click(object sender, EventArgs e)
        {
            invertMouseIn3DYToolStripMenuItem.Checked = !invertMouseIn3DYToolStripMenuItem.Checked;
            SaveCheckedState(invertMouseIn3DYToolStripMenuItem);
            gInvertMouseIn3D_Y = invertMouseIn3DYToolStripMenuItem.Checked;
        }
        /// <summary>
        /// FeetAndInches reads gDecimalFeet, so the inventory and displays are rebuilt to format
        /// lengths the new way.
        /// </summary>
        private void decimalFeetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            decimalFeetToolStripMenuItem.Checked = !decimalFeetToolStripMenuItem.Checked;
            SaveCheckedState(decimalFeetToolStripMenuItem);
            gDecimalFeet = decimalFeetToolStripMenuItem.Checked;
            RebuildInventory();
            RebuildAllDisplays();
        }

        /// <summary>
        /// Formats a length given in inches. In decimal-feet mode, 75.25 becomes 6.27'. Otherwise
        /// it shows whole feet, whole inches and any remainder as eighths, so 75.25 becomes 6' 3
        /// 1/4".
        /// </summary>
        public static string FeetAndInches(double pInches)
        {
            if (gDecimalFeet)
            {
                double retVal = Math.Round(pInches / 12, 2);
                return retVal.ToString() + "'";
            }

            // Inches are rounded to a whole number before being split. The remainder left after
            // rounding lies between -0.5 and 0.5, and only remainders of 0.125 or more get a
            // fraction. A zero length returns an empty string.
            int inches = (int)Math.Round(pInches);
            int feet = inches / 12;
            inches -= feet * 12;
            StringBuilder sb = new StringBuilder();
            pInches = Math.Round(pInches - (inches + (double)feet * 12), 3);
            if (feet > 0)
            {
                sb.Append(feet);
                sb.Append("' ");
            }
            if (inches > 0)
            {
                sb.Append(inches);
                if (pInches >= 0.125)
                {
                    sb.Append(" ");
                    sb.Append(ToFraction(pInches));
                }
                sb.Append("\"");
            }
            else
            {
                if (pInches >= 0.125)
                {
                    sb.Append(" ");
                    sb.Append(ToFraction(pInches));
                    sb.Append("\"");
                }
            }

            return sb.ToString();
        }
        /// <summary>
        /// Writes a value as a whole part plus eighths in lowest terms. For 1.5, num is 4 out of 8,
        /// which reduces to 1/2, so the result is "1 1/2".
        /// </summary>
        public static string ToFraction(double value)
        {
            int denominator = 8;
            int wholeNumPart = (int)value;
            int num = (int)((Math.Abs(value) - Math.Abs(wholeNumPart)) * denominator + 0.5);

            // Both parts are halved while both stay even. An exact whole number has 0 eighths; the
            // denominator then reduces from 8 down to 1, and only the whole part is returned, so
            // 3.0 gives "3".
            for (; num % 2 == 0 && denominator % 2 == 0; num /= 2, denominator /= 2) ;

            if (denominator > 1)
            {
                if (wholeNumPart != 0)
                    return string.Format("{0} {1}/{2}", wholeNumPart, num, denominator);
                else if (value < 0)
                    return string.Format("-{0}/{1}", num, denominator);
                else
                    return string.Format("{0}/{1}", num, denominator);
            }
            else
                return wholeNumPart.ToString();
        }

        /// <summary>
        /// Saves an image from the clipboard as a JPEG under a name chosen in the dialog. The
        /// default name is a random Guid, and the file is then linked to the current pole's images.
        /// </summary>
        private void pasteImageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (System.Windows.Forms.Clipboard.ContainsImage())
            {
                using (SaveFileDialog ddd = new SaveFileDialog())
                {
                    ddd.Filter = "Image (.jpg)|*.jpg";
                    ddd.Title = "Paste Image to Pole";
                    ddd.OverwritePrompt = true;
                    ddd.FileName = "I_" + System.Guid.NewGuid().ToString("N") + ".jpg";
                    if (ddd.ShowDialog() == DialogResult.OK)
                    {
                        PPLPole p = GetPole();
                        string path = ddd.FileName;
                        System.Windows.Forms.Clipboard.GetImage().Save(path, ImageFormat.Jpeg);
                        StringCollection newPolePaths = new StringCollection();
                        newPolePaths.Add(path);
                        // The second argument is true when the pole already has images.
                        AssociatePoleImages(newPolePaths, p.cImages.cImages.Count > 0, true, true);
                    }
                }
            }
        }


        #endregion Event Handlers

        /// <summary>
        /// Worker threads are stopped before components and the base control are disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            KillWorkerThreads();

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


    }
}
