/*
 * Runs the main control's toolbar and menu commands: pole preview, the save-as file version, debug
 * reports, folder opening, temp cleanup, unit switching and batch reporting. Preview stashes the
 * current groundline, its path and its undo and redo lists in the cSaved fields, then loads the
 * preview in their place. Preview ends in one of three ways: restoring the stash, discarding it,
 * or using the previewed pole as a new version of the restored one. Whether preview is active is
 * read from previewDropDownButton.Enabled, and cPreviewFilePath holds the file the preview came
 * from. The save-as choice is a combo index kept in the registry: 0 means the running version, and
 * index i picks entry i-1 of VersionsSupported.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Diagnostics;
using ZedGraph;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using MigraDocCore.Rendering;
using PdfSharpCore.Pdf;


namespace LanlaNex
{
    public partial class PPLMain : UserControl
    {
        #region PREVIEW_MODE

        /// <summary>
        /// The button's Enabled state is the only preview flag: PreviewPole sets it true, and
        /// PreviewToNewPole and PreviewRestoreSavedPole set it false.
        /// </summary>
        public bool PreviewMode               //  Whether preview mode is in effect or not.
        {
            get { return previewDropDownButton.Enabled; }
        }
        /// <summary>
        /// True only while a stashed original has a non-empty path; both preview exits clear
        /// cSavedPolePath, so this turns false once preview ends.
        /// </summary>
        public bool PreviewNewVersion         //  True if if we should repalce the version of A onto B, false if we should make totally new pole.
        {
            get { return cSavedPolePath != String.Empty; }
        }
        /// <summary>
        /// This routine loads a new pole from the indicaated file and sets the main application (and in particular this PPLForm) into "preview mode".  
        /// In this mode, the user is able to view the new pole.  The pole could be a new copy, or a new version on the first pole.
        /// </summary>
        /// <param name="pPreviewFilePath"></param>
        public void PreviewPole(String pPreviewFilePath)
        {
            // Viewer mode, a missing file and a file with no active pole all return without
            // changing anything.
            if (cViewerMode) return;

            if (System.IO.File.Exists(pPreviewFilePath) == true)
            {
                //  Read the file to look for the "PPLScene" element.
                try
                {
                    using (XmlTextReader lReader = new XmlTextReader(pPreviewFilePath))
                    {
                        // A null resolver keeps the reader from resolving external references
                        // while scanning.
                        lReader.XmlResolver = null;

                        //  Read until we find the root "PPL" tag.
                        while (lReader.NodeType != XmlNodeType.Element || lReader.Name != "PPL")
                        {
                            // Both scans move forward only, so PPLScene must come after the PPL
                            // root. Reaching the end of the file throws, which lands in the catch
                            // below.
                            if (!lReader.Read()) throw new Exception("PPL element not found");
                        }
                        DebugAssert(lReader.NodeType == XmlNodeType.Element && lReader.Name == "PPL", "Assert Fails", "PreviewPole", 1924);

                        //  Read until we find the Scene tag.
                        while (lReader.NodeType != XmlNodeType.Element || lReader.Name != "PPLScene")
                        {
                            if (!lReader.Read()) throw new Exception("PPLScene element not found");
                        }
                        // The serializer loads from the reader's current position at PPLScene, and
                        // the ground line is rebuilt from it before the reader is closed.
                        PPLSerializer lSer = new PPLSerializer("");
                        lSer.LoadFromXMLstream(lReader);
                        PPLGroundLine lGroundLine = new PPLGroundLine(cSchema);
                        lGroundLine.Serialize(lSer);
                        lReader.Close();

                        // Only the first pole marked ActiveVersion is previewed; later versions
                        // and non-pole children are ignored.
                        PPLPole lPole = null;
                        //  Now copy any poles from the Ground Line to this area.
                        foreach (PPLElement lElement in lGroundLine.Children)
                        {
                            if (lElement is PPLPole)
                            {
                                lPole = lElement as PPLPole;
                                if (lPole.ActiveVersion)
                                {
                                    // The path is assigned after the call because
                                    // PreviewPole(PPLPole) empties cPreviewFilePath on entry. In
                                    // the other order, the Open Previewed Pole item would stay
                                    // disabled.
                                    PreviewPole(lPole);
                                    cPreviewFilePath = pPreviewFilePath;
                                    break;
                                }
                            }
                        }
                    }
                }
                catch
                {                    
                    // Any read or parse failure goes to DebugFail, and no preview starts.
                    DebugFail("Failed to load pole","PreviewPole",1956);
                }
            }
        }


        /// <summary>
        /// This subroutine previews a pole that is pased into it.
        /// </summary>
        public void PreviewPole(PPLPole pTemplate)
        {

            // Cleared first so a direct call with an element never keeps the file path of an
            // earlier preview; the file overload sets it again afterwards.
            cPreviewFilePath = string.Empty;
            if (cViewerMode) return;
            //  Close the currently open groundline if it is not in preview mode.
            if (previewDropDownButton.Enabled == false)
            {
                //  Gather up and save all the information while we're previewing.
                DialogResult lResult = DialogResult.None;

                // Stashing happens only when not already previewing, so chained previews keep the
                // first real pole, not a preview, as the one to return to. When the save prompt
                // returns false or the answer is No, all stashed state is cleared and nothing is
                // previewed.
                if (!TestAndPromptSave(out lResult) || lResult == DialogResult.No)
                {
                    cSavedGroundlineElement = null;
                    cSavedPolePath = string.Empty;
                    cSavedUndoList = null;
                    cSavedRedoList = null;
                    cPreviewFilePath = string.Empty;

                    return;
                }
                // The groundline, its file path and both history lists are stashed together, so
                // PreviewRestoreSavedPole can put back the same editing state.
                cSavedGroundlineElement = cCurrentGroundlineElement;
                cSavedPolePath = LoadedPolePath;
                cSavedUndoList = cUndoList;
                cSavedRedoList = cRedoList;

                // With the current slot emptied, the original is reachable only through
                // cSavedGroundlineElement until it is restored.
                cCurrentGroundlineElement = null;

                // New empty histories keep edits made on the preview out of the original's undo
                // and redo lists.
                cUndoList = new UndoRedoList();
                cRedoList = new UndoRedoList();
            }

            //  Put the button into the state so that the 'previewing" options are displayed.
            previewDropDownButton.Visible = previewDropDownButton.Enabled = true;
            // The preview menu takes the place of toolStripDropDownButton1 while previewing; in
            // this file the two are always toggled in opposite directions.
            toolStripDropDownButton1.Visible = toolStripDropDownButton1.Enabled = false;

            // The previewed pole is built from the template only after the original has been
            // stashed and the current slot emptied.
            NewPoleFromTemplate(pTemplate, false);

            //  Because we are in preview mode, likely on a new version operation
            //  we need a real fast way to accept undos without a re-draw.
            c3DView.pole3Dview1.PreviewWarningVisible = true;

        }


        /// <summary>
        /// Preview the pole from the queue.
        /// </summary>
        private void previewPoleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A failed save prompt stops here. Otherwise the open pole is closed, and only then is
            // an already active reviewer checked for.
            if (cViewerMode) return;
            if (TestAndPromptSave() == false) return;

            //  Throw away current extraneous files & copies.
            DoClosePole();

            //  Stop if the last editor is still working.
            if (PoleReviewer.gPoleReviewerActive == true) return;

            // The reviewer opens modally in preview mode with a reference back to this control, so
            // the handler returns only after it closes.
            using (PoleReviewer lForm = new PoleReviewer())
            {
                lForm.cPPLMain = this;
                lForm.cPreviewMode = true;
                lForm.ShowDialog();
            }
            return;
        }

        /// <summary>
        /// Preview the pole from the queue in a brand new poleData00.
        /// </summary>
        private void previewToNewPoleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (cViewerMode) return;
            PreviewToNewPole();
        }
        /// <summary>
        /// Preview the pole from the queue in a brand new poleData00.
        /// </summary>
        public void PreviewToNewPole()
        {
            // Ends preview by keeping the previewed pole as the working pole. The stash is
            // discarded, so the original can no longer be restored, and cPreviewFilePath is left
            // as it was.
            if (cViewerMode) return;
            //  Get rid of the preserved original poleData00.
            cSavedGroundlineElement = null;
            cSavedPolePath = string.Empty;
            cSavedUndoList = null;
            cSavedRedoList = null;

            //  Put the button into the state so that the 'previewing" options are displayed.
            previewDropDownButton.Visible = previewDropDownButton.Enabled = false;
            toolStripDropDownButton1.Visible = toolStripDropDownButton1.Enabled = true;
            c3DView.pole3Dview1.PreviewWarningVisible = false;

        }

        /// <summary>
        /// Preview the pole from the queue in a new version of the currently open pole.
        /// </summary>
        private void previewToNewVersionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PreviewToNewVersion();
        }

        /// <summary>
        /// Preview the pole from the queue in a new version of the currently open pole.
        /// </summary>
        public void PreviewToNewVersion()
        {
            if (cViewerMode) return;

            // The preview pole is cloned first because PreviewRestoreSavedPole closes it. The
            // clone survives the close and becomes the template for the new version.
            PPLPole lQueuePole = GetPole();
            DebugAssert(lQueuePole != null, "Assert Fails", "PreviewToNewVersion", 2045);

            if (lQueuePole == null) return;
            PPLPole lClone = lQueuePole.CopyElement() as PPLPole;

            PreviewRestoreSavedPole();

            // After the restore, GetPole is expected to return the original pole, which is current
            // when NewVersionFromTemplate runs.
            lQueuePole = GetPole();
            DebugAssert(lQueuePole != null, "Assert Fails", "PreviewToNewVersion", 2056);


            NewVersionFromTemplate(lClone);
        }

        private void previewCloseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PreviewRestoreSavedPole();
        }
        /// <summary>
        /// Always leaves preview mode and closes the current pole, and brings the original back
        /// only when one was stashed. The stash is cleared either way, but cPreviewFilePath is kept
        /// so PreviewOpenPreviewedPoleFile can still load that file afterwards.
        /// </summary>
        public void PreviewRestoreSavedPole()
        {
            if (cViewerMode) return;
            //  Restore the original Element.
            previewDropDownButton.Visible = previewDropDownButton.Enabled = false;
            toolStripDropDownButton1.Visible = toolStripDropDownButton1.Enabled = true;
            c3DView.pole3Dview1.PreviewWarningVisible = false;

            DoClosePole();

            if (cSavedGroundlineElement != null)
            {
                cCurrentGroundlineElement = cSavedGroundlineElement;
                LoadedPolePath = cSavedPolePath;

                cUndoList = cSavedUndoList;
                cRedoList = cSavedRedoList;

                // The file commands follow closePole, all enabled because a pole is loaded again.
                closePole.Enabled = true;
                savePole.Enabled = closePole.Enabled;
                savePoleAs.Enabled = closePole.Enabled;
                emailPole.Enabled = closePole.Enabled;

                // Runs the same refresh used after creating or versioning a pole, now for the
                // restored groundline.
                PoleCreatedOrVersioned();
            }

            //  Get rid of the preserved original poleData00.
            cSavedPolePath = string.Empty;
            cSavedGroundlineElement = null;
            cSavedUndoList = null;
            cSavedRedoList = null;
        }

        private void previewDropDownButton_DropDownOpened(object sender, EventArgs e)
        {
            if (cViewerMode) return;

            // The texts are reset each time the menu opens, so the name suffixes added below never
            // pile up.
            toNewVersionToolStripMenuItem.Text = "Preview to New &Version";
            closeToolStripMenuItem.Text = "&Close Preview";
            openPreviewedPoleToolStripMenuItem.Text = "&Open Previewed Pole";

            // Open is offered only when the preview came from a file, and new version only when
            // there is a stashed original to version.
            openPreviewedPoleToolStripMenuItem.Enabled = cPreviewFilePath != string.Empty;
            toNewVersionToolStripMenuItem.Enabled = cSavedGroundlineElement != null;

            if (toNewVersionToolStripMenuItem.Enabled == true)
            {
                // For a stashed path whose file name is Pole12, the items read "Preview to New
                // &Version  (of: Pole12)" and "&Close Preview  (back to: Pole12)".
                if (cSavedPolePath != string.Empty)
                {
                    //  Simplify and modify the menu text to reflect the actions taken.
                    try
                    {
                        String lPoleName = System.IO.Path.GetFileNameWithoutExtension(cSavedPolePath);
                        toNewVersionToolStripMenuItem.Text += "  (of: " + lPoleName + ")";
                        closeToolStripMenuItem.Text += "  (back to: " + lPoleName + ")";
                    }
                    catch(Exception ex)
                    {
                        // A path parsing error is logged and leaves the plain texts.
                        LogException(ex);
                    }
                }
            }
        }

        private void openPreviewedPoleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PreviewOpenPreviewedPoleFile();
        }
        public void PreviewOpenPreviewedPoleFile()
        {
            // Does nothing when the preview was not loaded from a file.
            if (cPreviewFilePath != string.Empty)
            {
                // The restore runs first, so the stashed original is back and preview mode is off
                // before the file is opened normally. The path is cleared last because the restore
                // keeps it.
                PreviewRestoreSavedPole();
                LoadPoleFromFile(cPreviewFilePath, true, true);
                cPreviewFilePath = string.Empty;
            }
        }
        #endregion

        #region CONFIGURATION_AND_REPORTING
        private void backwardCompatMode_DropDownOpened(object sender, EventArgs e)
        {
            // Each time the drop-down opens, the combo shows the index stored in the registry, and
            // a new selection writes straight back to it.
            saveAsVersion.SelectedIndex = SaveAsVersionIndex;
        }

        private void saveAsVersion_SelectedIndexChanged(object sender, EventArgs e)
        {
            SaveAsVersionIndex = saveAsVersion.SelectedIndex;
        }

        /// <summary>
        /// The registry value name ends in the installation's version number, so each installed
        /// version keeps its own choice. A missing value reads as 0, the latest version.
        /// </summary>
        public int SaveAsVersionIndex
        {
            get
            {
                return GetRegistryValueInt("SaveAs", "Index" + cVersionNumberOfThisInstallation.ToString(), 0);
            }
            set
            {
                SetRegistryValue("SaveAs", "Index" + cVersionNumberOfThisInstallation.ToString(), value);
            }
        }

        /// <summary>
        /// Adds 400 to 411, then 500 up to the running version, and reverses so the newest comes
        /// first. With a running version of 502 the list is 502, 501, 500, then 411 down to 400:
        /// fifteen entries. A running version below 500 adds nothing from the second loop.
        /// </summary>
        public static List<int> VersionsSupported()
        {
            List<int> lVersions = new List<int>();
            for (int lVersion = 400; lVersion <= 411; lVersion++)
                lVersions.Add(lVersion);

            for (int lVersion = 500; lVersion <= cVersionNumberOfThisInstallation; lVersion++)
                lVersions.Add(lVersion);

            lVersions.Reverse();

            return lVersions;
        }

        /// <summary>
        /// Entry 0 is Latest Version and entry i is VersionsSupported()[i-1], the mapping
        /// SaveAsVersion reverses, so both must keep the same list order.
        /// </summary>
        void BuildVersionCombo()
        {
            //  Add the Latest Version entry.
            saveAsVersion.Items.Add("Latest Version");

            //  Add the entries for other versions.
            foreach (int lVersion in VersionsSupported())
            {
                saveAsVersion.Items.Add(PPLMain.VersionString(lVersion));
            }
        }

        //  Returns the version with which the structure and files will be saved:
        public int SaveAsVersion
        {
            get
            {
                // The getter can show a message and reset the stored index, so reading it has side
                // effects.
                int lVersion = cVersionNumberOfThisInstallation;

                int lVersionIndex = SaveAsVersionIndex;
                // An index beyond the list falls back to the running version. With running version
                // 502, index 4 gives lVersions[3], which is 411.
                if (lVersionIndex == 0)
                {
                    //  Running the current version.
                    lVersion = cVersionNumberOfThisInstallation;
                }
                else
                {
                    //  A) Get a list of version numbers we support:
                    List<int> lVersions = VersionsSupported();

                    //  B) Pick off the proper one from the list:
                    if (lVersionIndex - 1 >= 0 && lVersionIndex - 1 < lVersions.Count)
                        lVersion = lVersions[lVersionIndex - 1];
                }

                // The chosen version is checked against the structure. A wood pole flagged AS7000
                // cannot go below 411, and any other structure, including none loaded, cannot go
                // below 500. Either conflict shows a message, resets the stored index to 0 and
                // uses the running version.
                PPLPole lStruct = GetMainStructure();
                if (lStruct is PPLWoodPole)
                {
                    //  This structure is a pole.
                    //  Make sure it does not have AS 7000 elements.
                    if (lVersion < 411 && (lStruct as PPLWoodPole).AS7000)
                    {
                        PPLMessageBox.Show("This structure may not be saved as an O-Calc® Pro 4.10 or earliers pole.\r\n\r\nIt contains AS/NZS 7000 elements that are only applicable in newer versions of O-Calc® Pro.\r\n\r\nCompatibility Option Updated.");
                        SaveAsVersionIndex = 0;
                        lVersion = cVersionNumberOfThisInstallation;
                    }
                }
                else
                {
                    //  This structure is not a pole.
                    //  Make sure the version is 500 or above.
                    if (lVersion < 500)
                    {
                        PPLMessageBox.Show("This structure may not be saved as an O-Calc® Pro 4.xx pole.\r\n\r\nIt contains features or elements that are only applicable in newer versions of O-Calc® Pro.\r\n\r\nCompatibility Option Updated.");
                        SaveAsVersionIndex = 0;
                        lVersion = cVersionNumberOfThisInstallation;
                    }
                }
                return lVersion;
            }
        }
        #endregion

        #region CATALOG_ITEM_CREATION
        private void newPole_DropDownOpened(object sender, EventArgs e)
        {
            // Each pole type appears only when its global permission flag is set;
            // toolStripMenuItem19 is shown when multi-pole or lattice structures are allowed.
            compositePoleToolStripMenuItem.Enabled = compositePoleToolStripMenuItem.Visible = gAllowCompositePoles;
            steelDistributionPoleToolStripMenuItem.Enabled = steelDistributionPoleToolStripMenuItem.Visible = gAllowSteelPoles;
            concreteDistributionPoleToolStripMenuItem.Enabled = concreteDistributionPoleToolStripMenuItem.Visible = gAllowConcretePoles;
            multiPoleStructureToolStripMenuItem.Enabled = multiPoleStructureToolStripMenuItem.Visible = gAllowMultiPoleStructures;
            latticeStructureToolStripMenuItem.Enabled = latticeStructureToolStripMenuItem.Visible = gAllowLatticeStructures;
            toolStripMenuItem19.Visible = gAllowMultiPoleStructures || gAllowLatticeStructures;

        }

        private void newVersionToolStripMenuItem_DropDownOpened(object sender, EventArgs e)
        {
            // Applies the same permission flags as the new-pole menu to the new-version menu.
            compositePoleToolStripVersionMenuItem.Enabled = compositePoleToolStripVersionMenuItem.Visible = gAllowCompositePoles;
            steelDistributionPoleVersionMenuItem.Enabled = steelDistributionPoleVersionMenuItem.Visible = gAllowSteelPoles;
            concreteDistributionPoleVersionMenuItem.Enabled = concreteDistributionPoleVersionMenuItem.Visible = gAllowConcretePoles;
            multiPoleStructureToolVersionItem.Enabled = multiPoleStructureToolVersionItem.Visible = gAllowMultiPoleStructures;
            latticeStructureVersionToolStripMenuItem.Enabled = latticeStructureVersionToolStripMenuItem.Visible = gAllowLatticeStructures;
        }
        #endregion

        #region DEBUGGING
        private void elementToolStripMenuItem_Click(object sender, EventArgs e)
        {
            cInventory.DoMenuCurrentSelection();
        }

        private void dumpForcesDetailReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {

                // Stops quietly when no pole is loaded, and with a message when the pole has no
                // environments.
                PPLPole lPole = GetPole();
                if (lPole == null) return;

                List<PPLEnvironment> lEnvs = lPole.GetEnvironments();

                List<LoadAnalysisConstants> lLoadCases = new List<LoadAnalysisConstants>();
                foreach (PPLEnvironment lEnv in lEnvs)
                {
                    lLoadCases.Add(new LoadAnalysisConstants(lEnv));
                }

                if (lLoadCases.Count < 1)
                {
                    PPLMessageBox.Show("No Loadcase(s) available", "No Loadcase(s)");
                    return;
                }

                // Uses the cached cPoleLoadInfo when present; otherwise it computes load info for
                // the first load case only, which is also the only case whose forces are dumped.
                PoleLoadInfo lInfo = cPoleLoadInfo;
                if (lInfo == null)
                {
                    lInfo = lPole.GetPoleLoadInfo(lLoadCases[0], false);
                }

                // The section gets the standard report header and is turned landscape before
                // forces are added to it.
                Document lDoc = new Document();
                Section lSection = BuildStandardReportHeader(lDoc, "Forces Summary", true);

                lSection.PageSetup.Orientation = MigraDocCore.DocumentObjectModel.Orientation.Landscape;

                // The working dialog is shown and messages are pumped so it paints before the dump
                // runs; it is then handed to the report form.
                using (PPLWorkingDialog lDialog = new PPLWorkingDialog(false, this))
                {
                    lDialog.textBox1.Text = "Building forces summary";
                    lDialog.progressBar1.Visible = false;
                    lDialog.Show();
                    DoEvents(this);

                    lInfo.DumpForces(lSection, lPole, lPole, lLoadCases[0]);

                    //  Add the page for this section.

                    using (MigraDocReportForm lReportForm = new MigraDocReportForm(lDoc, "Detailed Forces", this, lDialog))
                    {
                        SetToolFormPosition(lReportForm);
                        lReportForm.ShowDialog();
                    }
                }
                // After the report closes, the document reference is dropped and a full collection
                // is forced, with finalizers awaited.
                lDoc = null;
                System.GC.Collect();
                System.GC.WaitForPendingFinalizers();
            }
            catch (Exception ex)
            {
                // Any failure while building or showing the report is shown with the exception's
                // message.
                PPLMessageBox.Show("Error displaying forces:" + ex.Message, "Error");
            }
        }

        private void dumpReportingParametersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                PPLPole lPole = GetPole();
                if (lPole == null) return;

                List<PPLEnvironment> lEnvs = lPole.GetEnvironments();
                List<LoadAnalysisConstants> lLoadCases = new List<LoadAnalysisConstants>();
                foreach (PPLEnvironment lEnv in lEnvs)
                {
                    lLoadCases.Add(new LoadAnalysisConstants(lEnv));
                }

                if (lLoadCases.Count < 1)
                {
                    PPLMessageBox.Show("No Loadcase(s) available", "No Loadcase(s)");
                    return;
                }

                String lPath = System.IO.Path.GetTempPath() + "ReportingParams.html";
                try
                {
                    FileDelete(lPath);
                }
                catch (Exception ex)
                {
                    LogException(ex);
                }


                // Load info is reused or computed for the first load case, as in the forces
                // report.
                PoleLoadInfo lInfo = cPoleLoadInfo;
                if (lInfo == null)
                {
                    lInfo = lPole.GetPoleLoadInfo(lLoadCases[0], false);
                }

                Document lDoc = new Document();
                // GetFileName cuts the path down to its file name; if it throws, the full path
                // stays as the report name.
                string lPoleName = ReportingLoadedPolePath;
                try
                {
                    lPoleName = System.IO.Path.GetFileName(lPoleName);
                }
                catch (Exception ex)
                {
                    LogException(ex);
                }

                using (PPLWorkingDialog lDialog = new PPLWorkingDialog(false, this))
                {
                    lDialog.textBox1.Text = "Building report parameters summary";
                    lDialog.progressBar1.Visible = false;
                    lDialog.Show();
                    DoEvents(this);
                    // ReportItems is given the load info, this control and the pole name, and
                    // writes its output into the document shown below.
                    ReportItems lReportItems = new ReportItems(lInfo, this, lPoleName);
                    lReportItems.Dump(lDoc);
                    using (MigraDocReportForm lReportForm = new MigraDocReportForm(lDoc, "Reporting Parameters", this, lDialog))
                    {
                        SetToolFormPosition(lReportForm);
                        lReportForm.ShowDialog();

                    }
                }
            }
            catch (Exception ex)
            {
                PPLMessageBox.Show("Error displaying reporting params:" + ex.Message, "Error");
            }
        }

        private void dumpCatalogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Every failure shows the same locked-file message, whatever the cause.
                cCatalogManager.DumpSelectedCatalog();
            }
            catch
            {
                PPLMessageBox.Show("Error performing operation.  Check that destination file is not already open in another application.", "Error");
            }
        }
        private void constrainAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PPLPole lPole = GetPole();
            if (lPole == null) return;

            // Displays are rebuilt and the idle timer kicked only when constraining reports that
            // something changed.
            if (lPole.ConstrainCoordinatesIncludingChildren() == true)
            {
                RebuildAllDisplays();
                KickIdleTimer();
            }
        }
        #endregion
        #region FOLDERS_AND_FILES
        /// <summary>
        /// Launch explorer to view the indicated path.
        /// </summary>
        public void ShowFolderInExplorer(String pPath)
        {
            // The folder is created first so there is something to open. A creation failure is
            // only logged and the open is still tried, and a failure to open is shown to the user.
            try
            {
                try
                {
                    //  We're terry tolerant and will ignore an error.
                    System.IO.Directory.CreateDirectory(pPath);
                }
                catch (Exception ex)
                {
                    LogException(ex);
                }

                Process.Start(pPath);
            }
            catch (Exception ex)
            {
                PPLMessageBox.Show(ex);
            }
        }

        private void userRootToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowFolderInExplorer(GetFolderPath(PPLFolder.ApplicationData) + "\\GalrovikPPL\\");
        }

        private void allUsersRootToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowFolderInExplorer(GetFolderPath(PPLFolder.CommonApplicationData) + "\\GalrovikPPL\\");
        }

        private void camerasAndCVTsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowFolderInExplorer(GetFolderPath(PPLFolder.CommonApplicationData) + "\\Galrovik\\");
        }

        private void reportsFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowFolderInExplorer(cReports.GetReportsFolderPath());
        }

        private void systemTempFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowFolderInExplorer(System.IO.Path.GetTempPath());
        }

        private void cleanTempFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //  If a structure is loaded then pitch a fit.
            if (GetMainStructure() != null)
            {
                // Cleaning is refused while any structure is loaded.
                PPLMessageBox.Show("Operation not available when structure is loaded.");
                return;
            }

            try
            {
                //  Deletes temporary editor images.
                String[] lFiles = System.IO.Directory.GetFiles(Path.GetTempPath(), "PPLTempImage*.*");
                // Each delete has its own try, so a file in use is logged and skipped without
                // stopping the rest. GetFiles here searches only the top level of the temp folder.
                foreach (String lFile in lFiles)
                {
                    try
                    {
                        FileDelete(lFile);
                    }
                    catch (Exception ex)
                    {
                        LogException(ex);
                    }
                }
                //  Deletes left over cruft from the imaging app.
                lFiles = System.IO.Directory.GetFiles(Path.GetTempPath(), "*.png");
                // The .png and .pdf patterns match by extension alone.
                foreach (String lFile in lFiles)
                {
                    try
                    {
                        FileDelete(lFile);
                    }
                    catch (Exception ex)
                    {
                        LogException(ex);
                    }
                }
                //  Deletes left over PDFs that may have been opened in Adobe reader.
                lFiles = System.IO.Directory.GetFiles(Path.GetTempPath(), "*.pdf");
                foreach (String lFile in lFiles)
                {
                    try
                    {
                        FileDelete(lFile);
                    }
                    catch (Exception ex)
                    {
                        LogException(ex);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // A failure to list the folder is logged, and the cleaned message below still
                // appears.
                LogException(ex);
            }

            PPLMessageBox.Show(System.IO.Path.GetTempPath() + " has been cleaned.");
        }

        private void registryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                //  Set the default key for the registry editor.
                string cLocation = @"Software\Microsoft\Windows\CurrentVersion\Applets\RegEdit";

                // Writes RegEdit's LastKey under the current user so the editor opens at this
                // application's key. When the RegEdit key is missing, that step is skipped and
                // regedit still starts.
                using (PPLRegistry.RegistryKey key = PPLRegistry.Registry.CurrentUser.OpenSubKey(cLocation, true))
                {
                    if (key != null)
                    {
                        string lData = "My Computer\\" + "HKEY_CURRENT_USER\\" + cRegistryBase;
                        // The last character of the path is dropped, so a trailing separator on
                        // cRegistryBase does not reach LastKey.
                        key.SetValue("LastKey", lData.Substring(0, lData.Length - 1));
                    }
                }
                Process.Start("regedit");
            }
            catch
            {
                // Every failure, whether the registry open is denied or the start fails, shows
                // this access message.
                PPLMessageBox.Show("Your systems administrator or current user settings do not allow access to the registry.", "Error");
            }
        }
        #endregion
        #region CONVENTIONS
        /// <summary>
        /// Switch to metric units.
        /// </summary>
        private void metricToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetConvention(PPLGridModel.Attribute.UNITS_CONVENTION.METRIC);
        }

        /// <summary>
        /// Switch to English units.
        /// </summary>
        private void englishToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetConvention(PPLGridModel.Attribute.UNITS_CONVENTION.ENGLISH);
        }

        /// <summary>
        /// Thism  TWO methods will set the units / convention in PPL.
        /// </summary>
        private void SetConvention(PPLGridModel.Attribute.UNITS_CONVENTION pConvention)
        {
            //  Set the new units convention return.
            PPLGridModel.Attribute.UnitsConvention = pConvention;
            // lMetric is read back from the setting just made and drives both the menu check marks
            // and the stored registry flag.
            bool lMetric = PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC;

            //  Reload the clearance data
            PPLClearance.gClearance.Load(PPLClearance.gClearance.cConfigPath);
            PPLClearance.ReloadClearanceGroups(cSchema.Model);

            //  Save the convention for next time.

            englishToolStripMenuItem.Checked = !lMetric;
            metricToolStripMenuItem.Checked = lMetric;
            string lLocation = cRegistryBase + @"Units";
            string lKey = "Metric";

            PPLRegistry.Registry.CurrentUser.OpenSubKey(lLocation);
            // CreateSubKey opens the key, or makes it when absent, and Metric is written as a
            // boolean.
            PPLRegistry.Registry.CurrentUser.CreateSubKey(lLocation).SetValue(lKey, lMetric);



            // Force everything to redraw.
            cInventory.ClearSelection();

            // The selection and property grid are cleared before the inventory and catalog are
            // rebuilt in the new units.
            cDEP.obravoGridPanel1.Clear();

            cInventory.Rebuild();
            cCatalogManager.Rebuild();


            // Clearance data is loaded again after the rebuilds, then every display is redrawn and
            // the idle timer kicked.
            PPLClearance.gClearance.Load(PPLClearance.gClearance.cConfigPath);
            PPLClearance.ReloadClearanceGroups(cSchema.Model);
            RebuildAllDisplays();
            KickIdleTimer();
        }
        #endregion CONVENTIONS
        #region Reporting


        // The catalog may not yet be available when the user tries to load an old file,
        // so functions are refused and the user is told to wait and try again.
        public bool IsCatalogLoaded(bool pShowMessage)
        {
            if (!CatalogsLoaded)
            {
                if (pShowMessage)
                {
                    PPLMessageBox.Show("The catalog has not finished loading.  Please wait a moment and try again.", "Catalog Not Loaded");
                }
                return false;
            }
            return true;
        }




        #region Report capacity and FOS

        public void StoreCapacitySummary(PPLSerializer pSerializer)
        {

            // Adds one Capacity group holding a single Stored serializer. Each value is stored
            // under its control's Name, so renaming a summary control changes the stored key.
            PPLSerializerGroup lGroup = pSerializer.AddChildGroup("Capacity");

            PPLSerializer lSumSer = new PPLSerializer("Stored");
            StoreReportedValue(lSumSer, cCapReport.poleCapacitySummary1.PercentAtMCU);
            StoreReportedValue(lSumSer, cCapReport.poleCapacitySummary1.HeightOfMCU);
            StoreReportedValue(lSumSer, cCapReport.poleCapacitySummary1.WindAngleOfMaxMCU);
            StoreReportedValue(lSumSer, cCapReport.poleCapacitySummary1.LoadAngleAtMCU);
            StoreReportedValue(lSumSer, cCapReport.poleCapacitySummary1.PercentAtGL);
            StoreReportedValue(lSumSer, cCapReport.poleCapacitySummary1.HeightOfMaxLoadAtGL);
            StoreReportedValue(lSumSer, cCapReport.poleCapacitySummary1.WindAngleOfMaxLoadAtGL);
            StoreReportedValue(lSumSer, cCapReport.poleCapacitySummary1.LoadAngleAtGL);
            StoreReportedValue(lSumSer, cCapReport.poleCapacitySummary1.PercentVerticalLoad);
            StoreReportedValue(lSumSer, cCapReport.poleCapacitySummary1.BucklingColumnHeight);
            StoreReportedValue(lSumSer, cCapReport.poleCapacitySummary1.WindAngleOfMaxVerticalLoad);
            StoreReportedValue(lSumSer, cCapReport.poleCapacitySummary1.LoadAngleOfMaxVerticalLoad);
            StoreReportedValue(lSumSer, cCapReport.poleCapacitySummary1.GuyWireStatus);

            StoreReportedValue(lSumSer, cCapReport.poleFactorOfSafetySummary1.AppliedGo95rule);
            // Only the pole strength factor is stored inverted.
            StoreReportedValue(lSumSer, cCapReport.poleFactorOfSafetySummary1.PoleStrengthFactor, true);
            StoreReportedValue(lSumSer, cCapReport.poleFactorOfSafetySummary1.PoleFactorOfSafety);
            StoreReportedValue(lSumSer, cCapReport.poleFactorOfSafetySummary1.BendingFactorOfSafety);
            StoreReportedValue(lSumSer, cCapReport.poleFactorOfSafetySummary1.VerticalFactorOfSafety);
            lGroup.cSubItems.Add(lSumSer);
        }
        private void StoreReportedValue(PPLSerializer pSer, Control pTextBox, bool pInvert = false)
        {
            DebugAssert(pSer.Mode == PPLSerializer.SERIALIZE_MODE.STORING, "Assert Fails", "StoreReportedValue", 345);
            String lValue = pTextBox.Text;
            // With pInvert set, text that parses as a number is replaced by its reciprocal rounded
            // to three places, so "0.65" becomes 1.538. Text that does not parse is stored exactly
            // as shown.
            if (pInvert)
            {
                double lDouble = 0.0;
                if (double.TryParse(lValue, out lDouble))
                {
                    lDouble = 1.0 / lDouble;
                    // Math.Round uses banker's rounding on exact halves, and ToString formats with
                    // the current culture.
                    lValue = Math.Round(lDouble, 3).ToString();
                }
            }
            string lName = pTextBox.Name;
            pSer.Exchange(lName, ref lValue);
        }

        private void exportBatchPoleInfoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DoEvents(this);
            if (!TestAndPromptSave())
                return;

            // The batch flag, the disabled minimize and maximize boxes and the suppressed
            // missing-image report all cover the ConfigureExportItems run. They are undone
            // afterwards in reverse order.
            cBatchReportInProgress = true;

            bool restoreMaximize = false;
            if (this.Parent is Form)
            {
                Form lForm = (Form)this.Parent;

                // The boxes are disabled, and later re-enabled, only when both were on, so a form
                // with either one off is left alone.
                if (lForm.MinimizeBox && lForm.MaximizeBox)
                {
                    lForm.MinimizeBox = lForm.MaximizeBox = false;
                    restoreMaximize = true;
                }
            }

            // The current missing-image setting is saved and switched off for the run, then put
            // back.
            bool lReportImageMissing = cPhotoMeasure.ReportImageMissing;
            cPhotoMeasure.ReportImageMissing = false;
            DoEvents(this);

            ConfigureExportItems();

            cPhotoMeasure.ReportImageMissing = lReportImageMissing;

            if (restoreMaximize)
            {
                Form lForm = (Form)this.Parent;
                lForm.MinimizeBox = lForm.MaximizeBox = true;
            }

            cBatchReportInProgress = false;
        }

        private void batchPoleReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            BatchReport();
        }

        /// <summary>
        /// Follows the same sequence as the export handler but runs ConfigureBatchReport; it is
        /// public, so it can also be started outside the menu handler.
        /// </summary>
        public void BatchReport()
        {
            DoEvents(this);
            if (!TestAndPromptSave())
                return;

            cBatchReportInProgress = true;

            bool restoreMaximize = false;
            if (this.Parent is Form)
            {
                Form lForm = (Form)this.Parent;

                if (lForm.MinimizeBox && lForm.MaximizeBox)
                {
                    lForm.MinimizeBox = lForm.MaximizeBox = false;
                    restoreMaximize = true;
                }
            }

            bool lReportImageMissing = cPhotoMeasure.ReportImageMissing;
            cPhotoMeasure.ReportImageMissing = false;
            DoEvents(this);

            ConfigureBatchReport();

            cPhotoMeasure.ReportImageMissing = lReportImageMissing;

            if (restoreMaximize)
            {
                Form lForm = (Form)this.Parent;
                lForm.MinimizeBox = lForm.MaximizeBox = true;
            }

            cBatchReportInProgress = false;
        }

        #endregion Report capacity and FOS



        #endregion
    }
}
