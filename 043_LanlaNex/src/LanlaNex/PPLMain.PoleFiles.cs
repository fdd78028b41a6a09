/*
 * Handles the pole-file side of the main control. Menu handlers open .pplx poles or archived
 * snapshots, close the current pole and save it, and each raises BeforeEvent first so a host can
 * veto the action. Loading goes through LoadPoleFromFile into LoadPoleFromXml, which replaces
 * cCurrentGroundlineElement with a fresh PPLGroundLine, fills it from the PPLScene element, checks
 * the stored PPLVersion and rebuilds the views. Saving goes through DoSave into DoSavePole, which
 * serializes the groundline under a lock, writes the PPL XML wrapper, can keep a .bak copy and
 * appends a compressed snapshot to the history file that the archive loader reads back. The folder
 * last used for opening or saving is kept in the registry value "Last" under the Poles subkey, and
 * catalog and default-environment storage are thin wrappers around the catalog manager and
 * serializer.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Data;
using ZedGraph;
using System.Xml;
using System.IO;
using System.IO.Compression;
using System.Drawing;
using System.Net.Mail;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.IO.Packaging;

namespace LanlaNex
{
    public partial class PPLMain : UserControl
    {

        #region catalog menu tree routines

        //load a pole from the currently loaded template

        void currentlyLoadedPoleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // GetPole returns null when no pole is loaded, and the menu item then does nothing.
            PPLPole pole = GetPole();
            if (pole != null)
                NewPoleFromTemplate(pole);
        }

        //they don't have a pole loaded and want to make a new pole from scratch

        void selectFromCatalogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Stops here when no catalog is loaded; the true argument is passed through to
            // IsCatalogLoaded.
            if (!IsCatalogLoaded(true))
                return;

            // cTemplate is read while the dialog is still alive, and a pole is built only when OK
            // was pressed and a template was actually chosen.
            using (PoleTemplateSelect sel = new PoleTemplateSelect(this))
            {
                SetToolFormPosition(sel);
                if ((sel.ShowDialog() == DialogResult.OK) && (sel.cTemplate != null))
                    NewPoleFromTemplate(sel.cTemplate);
            }
        }


        #endregion


        #region pole menu routines


        //open a pole that be a template

        void useExistingFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Passing true makes OpenPoleFromFile turn the loaded file into a new pole from
            // template after loading it.
            OpenPoleFromFile(true);
        }

        //open a pole that is a pole
        void loadPole_Click(object sender, EventArgs e)
        {
            // A host subscribed to BeforeEvent can set the abort flag to cancel the load before
            // any save prompt or file dialog appears.
            if (BeforeEvent != null)
            {
                bool bAbortEvent = false;
                BeforeEvent(this, EVENT_TYPE.LOAD_POLE_MENU, ref bAbortEvent);
                if (bAbortEvent)
                    return;
            }

            OpenPoleFromFile(false);
        }

        /// <summary>
        /// Shared by the "open pole" and "use existing file as template" menu items; pAsTemplate
        /// only changes what happens after the file dialog closes.
        /// </summary>
        void OpenPoleFromFile(bool pAsTemplate)
        {
            // When TestAndPromptSave returns false, nothing is opened and the current pole stays
            // as it is.
            if (!TestAndPromptSave())
                return;

            using (OpenFileDialog openfiledlg = new OpenFileDialog())
            {
                openfiledlg.Filter = "O-Calc® Pro Pole (.pplx)|*.pplx";
                openfiledlg.Title = "Load Pole";

                // The same subkey and value name are used by the history loader and DoSave, so all
                // three dialogs start in the last folder used by any of them.
                string subKey = cRegistryBase + "Poles";
                string item = "Last";
                PPLRegistry.RegistryKey writeKey = PPLRegistry.Registry.CurrentUser.OpenSubKey(subKey);
                // OpenSubKey returns null when the subkey does not exist yet, so it is created
                // before the stored folder is read.
                if (writeKey == null)
                {
                    writeKey = PPLRegistry.Registry.CurrentUser.CreateSubKey(subKey);
                }
                // Falls back to My Documents when no folder has been stored.
                openfiledlg.InitialDirectory = writeKey.GetValue(item, GetFolderPath(PPLFolder.MyDocuments)).ToString();

                if (openfiledlg.ShowDialog() == DialogResult.OK)
                {
                    // CreateSubKey also opens an existing key, and the key is reopened this way
                    // before the chosen folder is stored.
                    writeKey = PPLRegistry.Registry.CurrentUser.CreateSubKey(subKey);
                    writeKey.SetValue(item, Path.GetDirectoryName(openfiledlg.FileName));

                    // Loads with the recent path set and a capacity calculation scheduled.
                    LoadPoleFromFile(openfiledlg.FileName, true, true);
                }
            }
            // This runs whether or not a file was chosen, so after a cancelled dialog the pole
            // that was already loaded becomes the template.
            if (pAsTemplate)
            {
                PPLPole pole = GetPole();
                if (pole != null)
                {
                    NewPoleFromTemplate(pole);
                }
            }
        }
        #region load archived pole
        /// <summary>
        /// Lets the user pick a .history file, choose one stored snapshot from it, then decompress
        /// that snapshot and load it like a pole file.
        /// </summary>
        void loadArchivedPoleFromHistory_Click(object sender, EventArgs e)
        {
            if (!TestAndPromptSave())
                return;

            using (OpenFileDialog openfiledlg = new OpenFileDialog())
            {
                openfiledlg.Filter = "O-Calc® Pro Pole Archive (.history)|*.history";
                openfiledlg.Title = "Load Archived Pole";

                string subKey = cRegistryBase + "Poles";
                string item = "Last";
                PPLRegistry.RegistryKey writeKey = PPLRegistry.Registry.CurrentUser.OpenSubKey(subKey);
                if (writeKey == null)
                {
                    writeKey = PPLRegistry.Registry.CurrentUser.CreateSubKey(subKey);
                }
                openfiledlg.InitialDirectory = writeKey.GetValue(item, GetFolderPath(PPLFolder.MyDocuments)).ToString();

                if (openfiledlg.ShowDialog() == DialogResult.OK)
                {
                    writeKey = PPLRegistry.Registry.CurrentUser.CreateSubKey(subKey);
                    writeKey.SetValue(item, Path.GetDirectoryName(openfiledlg.FileName));

                    using (ArchivedPoleSelect archivePoleSelection = new ArchivedPoleSelect())
                    {
                        SetToolFormPosition(archivePoleSelection);
                        archivePoleSelection.BuildList(openfiledlg.FileName);

                        // cArchivedXmlIndex is the zero-based position of the chosen snapshot in
                        // the file; -1 means nothing was chosen.
                        if ((archivePoleSelection.ShowDialog() == DialogResult.OK) && (archivePoleSelection.cArchivedXmlIndex > -1))
                        {
                            try
                            {
                                try
                                {
                                    // A failure to raise the parent window is logged and does not
                                    // stop the load.
                                    Parent.BringToFront();
                                }
                                catch (Exception ex)
                                {
                                    LogException(ex);
                                }

                                using (FileStream filestream = new FileStream(openfiledlg.FileName, FileMode.Open))
                                {
                                    // Each record is two 4-byte integers followed by gzip data.
                                    // The loop reads the headers of records 0 through the chosen
                                    // index and skips the body of every earlier record, so the
                                    // stream is left just after the chosen record's header.
                                    // Example: index 2 reads three headers and skips two bodies.
                                    for (int i = 0; i <= archivePoleSelection.cArchivedXmlIndex; i++)
                                    {
                                        byte[] lenbuffer = new byte[4];
                                        if (filestream.Read(lenbuffer, 0, lenbuffer.Length) != lenbuffer.Length)
                                            break;
                                        // This value is not used afterwards; SaveRevisionHistory
                                        // writes the uncompressed file size in this first field.
                                        Int32 compressedLen = BitConverter.ToInt32(lenbuffer, 0);

                                        byte[] buffer = new byte[4];
                                        if (filestream.Read(buffer, 0, buffer.Length) != buffer.Length)
                                            break;

                                        // SaveRevisionHistory writes the gzip byte count in this
                                        // second field, so adding it to the position just after
                                        // the header skips exactly one record body.
                                        Int32 expandedLen = BitConverter.ToInt32(buffer, 0);

                                        Int64 rootPosition = filestream.Position;

                                        if (i < archivePoleSelection.cArchivedXmlIndex)
                                            filestream.Position = rootPosition + expandedLen;
                                    }

                                    // leaveOpen is true, so disposing the gzip stream leaves the
                                    // FileStream to its own using block.
                                    using (GZipStream zippedStream = new GZipStream(filestream, CompressionMode.Decompress, true))
                                    {
                                        using (XmlTextReader xmlreader = new XmlTextReader(zippedStream))
                                        {
                                            xmlreader.XmlResolver = null;
                                            // Skips the XML declaration and anything else before
                                            // the root PPL element; running out of data throws,
                                            // and the catch below reports it.
                                            while ((xmlreader.NodeType != XmlNodeType.Element) || (xmlreader.Name != "PPL"))
                                            {
                                                if (!xmlreader.Read())
                                                    throw new Exception("Could not locate archive data");
                                            }
                                            // The pole takes the path supplied by the selection
                                            // dialog rather than the .history file name, with the
                                            // recent path and capacity updated, prompts shown and
                                            // images loaded.
                                            LoadPoleFromXml(xmlreader, archivePoleSelection.cArchivePath, true, true, false, true);
                                        }
                                    }
                                }
                            }
                            catch (Exception archEx)
                            {
                                // Any exception from seeking, decompressing or parsing ends up in
                                // this one message.
                                PPLMessageBox.Show("Error loading archived version of pole." + System.Environment.NewLine + archEx.Message, "Please contact O-Calc Pro Support");
                            }
                        }
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// The host may veto with CLOSE_POLE_MENU; after that the user is asked about unsaved
        /// changes, and the pole is closed only if both allow it.
        /// </summary>
        void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (BeforeEvent != null)
            {
                bool bAbortEvent = false;
                BeforeEvent(this, EVENT_TYPE.CLOSE_POLE_MENU, ref bAbortEvent);
                if (bAbortEvent)
                    return;
            }

            if (!TestAndPromptSave())
                return;

            DoClosePole();
        }

        /// <summary>
        /// Closes the current pole.
        /// Calls DoClosePolePrivate
        /// </summary>
        public void DoClosePole()
        {
            // In headless mode only the path, load info and groundline are cleared, with the
            // groundline left null, and no UI is touched.
            if (Headless)
            {
                LoadedPolePath = String.Empty;
                CurrentPoleLoadInfo = null;
                cCurrentGroundlineElement = null;
                return;
            }

            // With no groundline there is no object to lock on, so the private close runs
            // unlocked.
            if (cCurrentGroundlineElement == null)
            {
                DoClosePolePrivate();
                return;
            }

            // The lock is taken on the groundline that is current at entry; DoClosePolePrivate
            // replaces the field with a new PPLGroundLine while that lock is held.
            lock(cCurrentGroundlineElement)
            {
                DoClosePolePrivate();
            }
        }

        /// <summary>
        /// Normal DoClosePole mode.  Caller should also
        /// lock(cCurrentGroundlineElement) to prevent interference from other threads
        /// </summary>
        void DoClosePolePrivate()
        {
            // Unlike the menu handlers, an abort here throws, so callers such as LoadPoleFromXml,
            // which calls DoClosePole after a version refusal, receive the exception.
            if (BeforeEvent != null)
            {
                bool bAbortEvent = false;
                BeforeEvent(this, EVENT_TYPE.CLOSE, ref bAbortEvent);
                if (bAbortEvent)
                    throw new Exception("Abort flag set in CLOSE mode");
            }

            // Filters are cleared and the reference height and angle are set to NaN, which stands
            // for "no reference", so the next pole starts unfiltered.
            cInventory.Filtered = false;
            c2DView.poleSideView1.ResetFilter();
            cOverheadView.poleTopView1.ResetFilter();
            PoleSideView.gReferenceHeightIn = Double.NaN;
            PoleTopView.gReferenceAngleRad = Double.NaN;

            // Stopping idleTimer keeps the post-load capacity calculation from running after the
            // pole is closed.
            idleTimer.Stop();

            // Save, Save As and e-mail are disabled together with Close.
            closePole.Enabled = false;
            savePole.Enabled = closePole.Enabled;
            savePoleAs.Enabled = closePole.Enabled;
            emailPole.Enabled = closePole.Enabled;   // issuu126

            LoadedPolePath = String.Empty;
            // A new empty groundline is used instead of null, so after a non-headless close
            // cCurrentGroundlineElement still refers to a pole structure.
            cCurrentGroundlineElement = new PPLGroundLine(cSchema);
            cInventory.obravoTreeBase1.Nodes.Clear();
            cInventory.ClearSelection();
            CurrentPoleLoadInfo = null;
            cCapReport.SignalNoPole();
            cReports.SetAvailableReports(null);
            // The displays are rebuilt from the empty groundline, and then the 3D meshes, side
            // view and photo measurement state are cleared.
            RebuildAllDisplays();
            c3DView.pole3Dview1.ClearMeshes();
            c2DView.poleSideView1.Clear();
            cPhotoMeasure.Reset();
        }

        public void LoadPoleFromFile(string pFilePath, bool pUpdateMRU, bool pUpdateCapacity)
        {
            // Convenience overload that always shows prompts (pSilent false).
            LoadPoleFromFile(pFilePath, pUpdateMRU, pUpdateCapacity, false);
        }

        //open pole file
        public void LoadPoleFromFile(string pFilePath, bool pUpdateMRU, bool pUpdateCapacity, bool pSilent)
        {
            // The data-entry panel is cleared before anything is read.
            if (cDEP != null)
                cDEP.Clear();

            try
            {
                using (XmlTextReader xmlreader = new XmlTextReader(pFilePath))
                {
                    // With no resolver, external resources referenced by the document are not
                    // fetched.
                    xmlreader.XmlResolver = null;
                    // Advances to the root PPL element; LoadPoleFromXml continues from there down
                    // to PPLScene.
                    while ((xmlreader.NodeType != XmlNodeType.Element) || (xmlreader.Name != "PPL"))
                    {
                        if (!xmlreader.Read())
                            throw new Exception("PPL element not found");
                    }

                    // Images are always requested on this path.
                    LoadPoleFromXml(xmlreader, pFilePath, pUpdateMRU, pUpdateCapacity, pSilent, true);
                    xmlreader.Close();
                }
            }
            catch
            {
                DebugFail("Failed to load pole, making an empty pole instead");
                // On any read failure an empty pole is loaded in place of the file, without
                // binding it to the file's path.
                LoadPoleFromXml(null, String.Empty, false, pUpdateCapacity, pSilent, true);
                LoadedPolePath = String.Empty;
                // The error box is suppressed in silent mode and while a batch report runs.
                if (!pSilent && !cBatchReportInProgress)
                    PPLMessageBox.Show("Error loading pole." + Environment.NewLine + pFilePath, "Error Loading Pole");
            }
        }
        /// <summary>
        /// The central loader, used for files, archive snapshots and empty poles; a null reader
        /// produces an empty pole. It resets the UI, replaces the groundline, deserializes, checks
        /// the version, rebuilds the displays, restores the load case and finally schedules the
        /// capacity and image timers. When cInventory is null, the tree, display rebuild, version
        /// check, capacity timer and image loading are all skipped.
        /// </summary>
        public void LoadPoleFromXml(XmlTextReader pReader, string pFilePath, bool pUpdateMRU, bool pUpdateCapacity, bool pSilent, bool pLoadImages)
        {
            if (c2DView != null)
                c2DView.poleSideView1.ResetFilter();

            if (cOverheadView != null)
                cOverheadView.poleTopView1.ResetFilter();

            if (cInventory != null)
            {
                cInventory.toolStripButtonFilter.Checked = false;
                cInventory.ResetScrolPosition();
            }
            PoleSideView.gReferenceHeightIn = Double.NaN;
            PoleTopView.gReferenceAngleRad = Double.NaN;

            // Forces a full collection and waits for pending finalizers before the new pole is
            // created.
            GC.Collect();
            GC.WaitForPendingFinalizers();

            // ReportingLoadedPolePath always takes the given path, while LoadedPolePath does so
            // only when pUpdateMRU is true; the empty-pole fallback passes an empty string.
            ReportingLoadedPolePath = pFilePath;
            CurrentPoleLoadInfo = null;
            // Undo history belongs to the previous pole, so it is cleared and the menu state
            // refreshed.
            cUndoList.Clear();
            SetUndoRedoMenuEnabled();

            // The file commands are enabled even when an empty pole results.
            closePole.Enabled = true;
            savePole.Enabled = closePole.Enabled;
            savePoleAs.Enabled = closePole.Enabled;
            emailPole.Enabled = closePole.Enabled;

            if (cDEP != null)
                cDEP.obravoGridPanel1.Clear();

            // Passing null clears the capacity summary until a new calculation runs.
            cCapReport.poleCapacitySummary1.ShowPoleCapacityUtilization(null, flatVisualStyleToolStripMenuItem.Checked);

            if (pUpdateMRU)
                LoadedPolePath = pFilePath;

            if (cPhotoMeasure != null)
                cPhotoMeasure.Reset();

            //create a new pole structure so substitute the elements.  this make many more fields available to the xml loader
            // and avoids the problem of have the pole model not exist as misinit'd poles would crash the xml parser
            cCurrentGroundlineElement = new PPLGroundLine(cSchema);  //must have a pole structure build before trying to read
            // The inventory and catalog manager keep their own reference to the groundline, so
            // they must be repointed every time the field is replaced, here and in both fallbacks
            // below.
            if (cInventory != null)
            {
                cInventory.CurrentGroundline = cCurrentGroundlineElement;
                cCatalogManager.CurrentGroundline = cCurrentGroundlineElement;
            }
            if (pReader != null)
            {
                try
                {
                    //advance to PPLScene node
                    while ((pReader.NodeType != XmlNodeType.Element) || (pReader.Name != "PPLScene"))
                    {
                        if (!pReader.Read())
                            throw new Exception("PPLScene element not found");
                    }

                    // LoadFromXMLstream reads the PPLScene subtree from the reader's current
                    // position, and the groundline then pulls its values from the serializer.
                    PPLSerializer serializer = new PPLSerializer("");
                    serializer.LoadFromXMLstream(pReader);

                    cCurrentGroundlineElement.Serialize(serializer);
                }
                catch
                {
                    // On a parse failure the partly filled groundline is replaced by an empty one,
                    // but only when cInventory exists; otherwise the partly filled one stays.
                    if (cInventory != null)
                    {
                        DebugFail("Error loading pole form XML");
                        cCurrentGroundlineElement = new PPLGroundLine(cSchema);
                        cInventory.CurrentGroundline = cCurrentGroundlineElement;
                        cCatalogManager.CurrentGroundline = cCurrentGroundlineElement;
                    }

                }
            }
            else
            {
                // Null reader: the result is an empty pole.
                cCurrentGroundlineElement = new PPLGroundLine(cSchema);
                if (cInventory != null)
                {
                    cInventory.CurrentGroundline = cCurrentGroundlineElement;
                    cCatalogManager.CurrentGroundline = cCurrentGroundlineElement;
                }
            }

            // The version check is skipped during batch reports and when there is no inventory
            // panel.
            if ((cCurrentGroundlineElement != null) && !cBatchReportInProgress && (cInventory != null))
            {
                // PPLVersion holds major*100+minor, as VersionString decodes it; for example 512
                // is shown as 5.12.
                int loadedVersion = cCurrentGroundlineElement.GetValueInt("PPLVersion");
                // Legacy-only mode refuses any file stored at version 500 or above and closes the
                // pole instead of loading it.
                if ((loadedVersion > 499) && gLegacyModeOnly)
                {
                    StringBuilder sbMsg = new StringBuilder();
                    sbMsg.AppendLine("The pole you are loading was created or edited by a");
                    sbMsg.AppendLine("newer version of O-Calc® Pro (" + VersionString(loadedVersion) + ").");
                    sbMsg.AppendLine();
                    sbMsg.AppendLine("You are currently running in Legacy Only mode.");
                    sbMsg.AppendLine();
                    sbMsg.AppendLine("Pole cannot be opened.");
                    PPLMessageBox.Show(sbMsg.ToString(), "Legacy Version Missmatch");
                    DoClosePole();
                    return;
                }
                else if ((loadedVersion > cVersionNumberOfThisInstallation) && warnWhenOpeningMoreRecentFilesToolStripMenuItem.Checked)
                {
                    //version mismatch warning
                    StringBuilder sbMsg = new StringBuilder();
                    sbMsg.AppendLine("The pole you are loading was created or edited by a");
                    sbMsg.AppendLine("newer version of O-Calc® Pro (" + VersionString(loadedVersion) + ").");
                    sbMsg.AppendLine();
                    sbMsg.AppendLine("You are currently using version " + VersionString(cVersionNumberOfThisInstallation) + " of O-Calc® Pro.");
                    sbMsg.AppendLine();
                    sbMsg.AppendLine("If you continue you may lose some data that is only");
                    sbMsg.AppendLine("supported by the newer version of O-Calc® Pro.");
                    sbMsg.AppendLine("");
                    sbMsg.AppendLine("Do you still wish to load this pole?");

                    // Yes continues loading and No closes the pole; DialogResult.Yes is passed as
                    // the prompt's default result, and the whole prompt can be turned off through
                    // its menu option.
                    if (PPLWarningPrompt.Show(sbMsg.ToString(), "Version Mismatch",
                                                   MessageBoxButtons.YesNo, PPLWarningPrompt.MESSAGE_ID.Newer_File_Version_Warning,
                                                   DialogResult.Yes) == DialogResult.No)
                    {
                        DoClosePole();
                        return;
                    }
                }
                // Once the check passes, the in-memory version is set to this installation's
                // number; DoSavePole sets it again to the chosen save version.
                cCurrentGroundlineElement.SetValue("PPLVersion", cVersionNumberOfThisInstallation);

            }

            // GetPole can return null for an empty groundline, and the default environment is
            // applied only to a real pole.
            PPLPole pole = GetPole();

            if (pole != null)
            {
                ApplyDefaultEnvironmentIfRequired(pole);
            }

            if (cInventory != null)
            {
                // After the displays and camera are reset, the inventory tree is rebuilt from
                // scratch and its saved expansion state is restored.
                RebuildAllDisplays();
                c3DView.ResetCameraPosition();

                cInventory.obravoTreeBase1.Nodes.Clear();
                cCurrentGroundlineElement.BuildTreeView(cInventory.obravoTreeBase1.Nodes, PPLElement.DISPLAY_NAME_MODE.INVENTORY, this);
                cDEP.obravoGridPanel1.cModel = cSchema.Model; //hack hacj hack
                cInventory.RestoreExpansionState();
            }


            FillEnvironmentCombo();
            try
            {
                // The saves store SelectedLoadCase as the combo index. It is restored only after
                // FillEnvironmentCombo has filled the list, and only when it is in range and
                // differs from the current selection; for example, index 3 with two items is
                // ignored.
                int loadcaseIndex = cCurrentGroundlineElement.GetValueInt("SelectedLoadCase");
                if ((loadcaseIndex > -1) &&
                    (loadcaseIndex < toolStripComboBoxActiveLoadCase.Items.Count) &&
                    (toolStripComboBoxActiveLoadCase.SelectedIndex != loadcaseIndex))
                {
                    toolStripComboBoxActiveLoadCase.SelectedIndex = loadcaseIndex;
                }
            }
            catch (Exception ex) 
            {
                // A failure here is logged and does not stop the load.
                LogException(ex);
            }

            if (pUpdateCapacity && (cInventory != null))
            {
                //timer to trigger background full calc after load
                idleTimer.Stop();
                // Capacity recalculation starts one second after the load, through the idle timer.
                idleTimer.Interval = 1000;
                idleTimer.Start();
                idleTimer.Enabled = true;
            }
            // The 3D view is brought up only when not silent, the option is checked and the view
            // has a known dock state.
            if (!pSilent && show3DViewWhenPoleOpenedToolStripMenuItem.Checked && (c3DView != null) && (c3DView.DockState!= WeifenLuo.WinFormsUI.Docking.DockState.Unknown))
            {
                c3DView.Show();
                c3DView.ResetCameraPosition();
            }
            if (pLoadImages && (cInventory != null))
            {
                // With deferred loading, images are loaded when a 1.2 second timer fires;
                // otherwise they are loaded now for the pole, if there is one.
                if (cDeferredImageLoading)
                {
                    deferredImageLoadTimer.Stop();
                    deferredImageLoadTimer.Interval = 1200;
                    deferredImageLoadTimer.Enabled = true;
                    deferredImageLoadTimer.Start();
                }
                else if (pole != null)
                {
                    LoadImagesForMeasurement(pole);  //may run synchronusly depnding upon user setttings
                }
            }
            else
            {
                // Stopping the timer when images are not wanted keeps a deferred load pending from
                // an earlier pole from firing.
                deferredImageLoadTimer.Stop();
                deferredImageLoadTimer.Enabled = false;
            }
        }
        /// <summary>
        /// Splits the version into hundreds and remainder, padding the minor part to two digits:
        /// 411 gives "4.11" and 500 gives "5.00".
        /// </summary>
        public static string VersionString(int pVersion)
        {
            try
            {
                int part1 = pVersion / 100;
                int part2 = pVersion - (part1 * 100);
                return (part1.ToString() + "." + part2.ToString("00"));
            }
            catch
            {
                return ("UNKNOWN");
            }

        }

        #endregion

        //set default file name
        void setDefaultFileNameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The dialog edits the default file name that DoSave proposes for Save As or for a
            // pole not yet saved.
            using (DefaultFileName fileNameDlg = new DefaultFileName(this))
            {
                SetToolFormPosition(fileNameDlg);
                fileNameDlg.ShowDialog();
            }
        }


        #region save routines

        //regular save
        void savePole_Click(object sender, EventArgs e)
        {
            if (BeforeEvent != null)
            {
                bool bAbortEvent = false;
                BeforeEvent(this, EVENT_TYPE.SAVE_POLE_MENU, ref bAbortEvent);
                if (bAbortEvent)
                    return;
            }
            // The host may veto with SAVE_POLE_MENU before SavePole runs.
            SavePole(String.Empty);
        }

        /// <summary>
        /// Walks the whole element tree depth-first and returns false as soon as any element is a
        /// pole other than a wood pole, a node or a material; a tree without these returns true.
        /// DoSave uses it to block saving to a format below 500.
        /// </summary>
        public bool CanSaveAsNonFEM(PPLElement pElem)
        {
            if ((pElem is PPLPole) && !(pElem is PPLWoodPole))
                return (false);
            if (pElem is PPLNode)
                return (false);
            if (pElem is PPLMaterial)
                return (false);
            foreach (PPLElement child in pElem.Children)
            {
                if (!CanSaveAsNonFEM(child))
                    return (false);
            }
            return (true);

        }

        //save as
        void savePoleAs_Click(object sender, EventArgs e)
        {
            if (BeforeEvent != null)
            {
                bool bAbortEvent = false;
                BeforeEvent(this, EVENT_TYPE.SAVE_POLE_AS_MENU, ref bAbortEvent);
                if (bAbortEvent)
                    return;
            }
            // Always a Save As with prompts shown.
            DoSave(true, false);
        }

        /// <summary>
        /// public method to save a pole.  pops a save box
        /// </summary>
        /// <param name="pSaveAs">if true the box is a save as and a default file name is proposed.</param>
        public void DoSave(bool pSaveAs, bool pSilent)
        {
            // Viewer mode never saves, and the catalog expansion state is stored even when there
            // is no pole to save.
            if (ViewerMode)
                return;

            cCatalogManager.SaveExpansionState();
            if (cCurrentGroundlineElement == null)
                return;

            // The SAVE_AS event is raised only for Save As calls; the non-short-circuit &
            // evaluates both sides but gives the same result as &&.
            if (BeforeEvent != null & pSaveAs)
            {
                bool bAbort = false;
                BeforeEvent(this, EVENT_TYPE.SAVE_AS, ref bAbort);
                if (bAbort)
                    return;
            }

            // Demo mode blocks saving before any dialog is shown.
            if (cDemoPreventPoleSave)
            {
                if (!pSilent)
                    PPLMessageBox.Show("O-Calc® Pro cannot save a pole in demonstration mode.", "Demo");
                return;
            }


            SaveFileDialogWithImageEmbedding dlg = new SaveFileDialogWithImageEmbedding();
            dlg.Filter = "O-Calc® Pro Pole (.pplx)|*.pplx";
            dlg.Title = "Save Pole";

            if (pSaveAs)
                dlg.Title += " As";

            // When the pole already carries embedded images, the dialog defaults to keeping them
            // embedded as base64.
            if (cCurrentGroundlineElement.ContainsEmbeddedImages)
                dlg.EncodingType = SaveFileDialogWithImageEmbedding.IMAGE_EMBEDDING_OPTION.EMBEDDED_AS_BASE64;

            string subKey = cRegistryBase + "Poles";
            string item = "Last";
            PPLRegistry.RegistryKey writeKey = PPLRegistry.Registry.CurrentUser.OpenSubKey(subKey);
            if (writeKey == null)
            {
                writeKey = PPLRegistry.Registry.CurrentUser.CreateSubKey(subKey);
            }
            dlg.InitialDirectory = writeKey.GetValue(item, GetFolderPath(PPLFolder.MyDocuments)).ToString();

            if (pSaveAs || LoadedPolePath == String.Empty)
            {
                using (DefaultFileName fileName = new DefaultFileName(this))
                {
                    // The default name is used only when it is 4 to 63 characters long, and it is
                    // made legal for the file system first; a 3-character name is ignored.
                    if (fileName.DefautlFileName.Length > 3 && fileName.DefautlFileName.Length < 64)
                    {
                        dlg.FileName = MakeLegalFileName(fileName.DefautlFileName);
                    }
                }
            }
            if (dlg.ShowDialog() == DialogResult.OK)
            {

                writeKey = PPLRegistry.Registry.CurrentUser.CreateSubKey(subKey);
                writeKey.SetValue(item, Path.GetDirectoryName(dlg.FileName));

                // The dialog's encoding choice decides whether images are embedded in the written
                // file.
                bool embedImages = dlg.EncodingType == SaveFileDialogWithImageEmbedding.IMAGE_EMBEDDING_OPTION.EMBEDDED_AS_BASE64;

                if (cCurrentGroundlineElement.ContainsEmbeddedImages && !embedImages)
                {
                    // Choosing external links for a pole with embedded images needs confirmation;
                    // No leaves without saving.
                    DialogResult res = PPLMessageBox.Show("This pole contains embedded image data.  You have selected the option to save using external image links.  Image links will be lost.\r\n\r\nDo you wish to continue?", "Image links will be lost!", MessageBoxButtons.YesNo);
                    if (res == DialogResult.No)
                    { return; }
                }

                

                // This check runs before DoSavePole writes the file.
                if ((SaveAsVersion != cVersionNumberOfThisInstallation) && (cVersionNumberOfThisInstallation >= 500) && (SaveAsVersion < 500) && (!CanSaveAsNonFEM(cCurrentGroundlineElement)))
                {
                    // Example: an installation at 512 saving as 411 a structure that contains a
                    // non-wood pole stops here, while one with only wood poles and none of the
                    // other listed elements goes on.
                    PPLMessageBox.Show("This structure may not be saved as an O-Calc® Pro 4.xx pole.\r\n\r\nIt contains feature or structures that are only applicable in newer versions of O-Calc® Pro.\r\n\r\nOperation Aborted.");
                    return;
                }

                // DoSavePole sets LoadedPolePath to the chosen name, and the confirmation message
                // reads it from there.
                bool success = DoSavePole(dlg.FileName, SaveAsVersion, embedImages, false);
                if ((displayPoleSavedConfirmationToolStripMenuItem.Checked) && success && !pSilent)
                {
                    string msg = "Pole saved as " + LoadedPolePath + ".";
                    if (SaveAsVersion != cVersionNumberOfThisInstallation)
                    {
                         
                        msg += Environment.NewLine;
                        // The format name is the text of the saveAsVersion combo item at
                        // SaveAsVersionIndex.
                        msg += "Using the " + saveAsVersion.Items[SaveAsVersionIndex].ToString() + " file format.";
                    }
                    PPLMessageBox.Show(msg, "Saved As");
                }
            }
        }
        #endregion

        //Event sent in case other UI controls need to do thing just before the Load, Modify, Save Pole etc functions start
        public event BeforeEventHandler BeforeEvent;

        //Event sent in case other UI controls need to do thing just when the app see's somethign in the Qr Code known to be a URI
        public event ParseUriHandler ParseURI;

        /// <summary>
        /// The abort flag is reset to false, so only a ParseURI handler can set it; with no handler
        /// the caller always continues.
        /// </summary>
        public void DoParseURI(URI_TYPE pEventType, string pURI, ref bool pAbortEvent)
        {
            pAbortEvent = false;
            if (ParseURI != null)
            {
                ParseURI(pEventType, pURI, ref pAbortEvent);
            }
        }

        public void DoBeforeEvent(EVENT_TYPE pEventType, ref bool pAbortEvent)
        {
            // Same pattern as the menu handlers, for callers outside this control.
            pAbortEvent = false;
            if (BeforeEvent != null)
            {
                BeforeEvent(this, pEventType, ref pAbortEvent);
            }
        }

        public void DoBeforeEvent(EVENT_TYPE pEventType, object pBeforeEventParams, ref bool pAbortEvent)
        {
            // The parameters are stored in cBeforeEventParams before the event is raised and are
            // left there afterwards.
            cBeforeEventParams = pBeforeEventParams;
            DoBeforeEvent(pEventType, ref pAbortEvent);
        }

        //Event sent when a pole is saved
        public event SavePoleEventHandler PoleSaved;

        //subroutine for serial and remoting access to a pole file
        public void SavePoleToStream(System.IO.Stream pStream)
        {
            // Writes the same PPL wrapper as a file save but without changing PPLVersion or image
            // embedding, and includes the selected load case and capacity summary. The writer is
            // only flushed, not closed, so the caller's stream stays open, and it is rewound to
            // the start for reading, which needs a seekable stream.
            PPLSerializer serializer = new PPLSerializer("PPLScene");
            cCurrentGroundlineElement.SetValue("SelectedLoadCase", toolStripComboBoxActiveLoadCase.SelectedIndex);
            cCurrentGroundlineElement.Serialize(serializer);
            StoreCapacitySummary(serializer);

            try
            {
                XmlTextWriter xmlwriter = new XmlTextWriter(pStream, System.Text.Encoding.UTF8);
                xmlwriter.Formatting = Formatting.Indented;

                xmlwriter.WriteStartDocument();
                xmlwriter.WriteStartElement("PPL");
                try
                {
                    // DATE, USER and WORKSTATION attributes are added; a failure reading them is
                    // logged and the pole is still written.
                    xmlwriter.WriteAttributeString("DATE", DateTime.Now.ToString());
                    xmlwriter.WriteAttributeString("USER", Environment.UserName.ToString());
                    xmlwriter.WriteAttributeString("WORKSTATION", Environment.MachineName.ToString());
                }
                catch (Exception ex)
                {
                    LogException(ex);
                }

                serializer.SaveToXMLstream(xmlwriter);

                xmlwriter.WriteEndElement();
                xmlwriter.WriteEndDocument();
                xmlwriter.Flush();
            }
            catch (Exception ex)
            {
                // Write errors are reported only through DebugAssert, and the stream is rewound
                // either way.
                DebugAssert(false, ex.Message);
            }
            pStream.Seek(0, SeekOrigin.Begin);
        }

        /// <summary>
        /// Serializes the current pole to pFileName in the requested format version and returns
        /// true when the file was written. Temp-file saves leave the loaded path, history, undo
        /// lists and PoleSaved untouched, and they skip the embedding prompts.
        /// </summary>
        public bool DoSavePole(string pFileName, int pVersionNumber, bool pEmbedImages, bool pTempFile)
        {
            if (cCurrentGroundlineElement == null)
                return false;

            DialogResult res;

            // The lock holds the groundline through serialization and writing, so other code
            // locking on the same object cannot interleave with the save.
            lock (cCurrentGroundlineElement)
            {

                // The embedding prompts apply only to normal saves that were not already set to
                // embed.
                if (!pEmbedImages && !pTempFile)
                {
                    if (cCurrentGroundlineElement.ContainsEmbeddedImages)
                    {
                        // When the Images/FixEmbedding registry flag is true, images stay embedded
                        // without asking; the flag's default depends on whether cCurrentKey
                        // contains a fixed string.
                        if (GetRegistryValueBool("Images", "FixEmbedding", cCurrentKey.Contains("Galrovik")))
                        {
                            pEmbedImages = true;
                        }
                        else
                        {

                            res = PPLMessageBox.Show("About to un-embed previously embedded images!  Do you wish to continue?", "Un-Embed?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                            // Cancel returns false (not saved) without writing anything. No keeps the
                            // images embedded and goes on with the save.
                            if (res == DialogResult.Cancel)
                                return (false);
                            if (res == DialogResult.No)
                                pEmbedImages = true;
                        }
                    }
                    else if (cCurrentGroundlineElement.ContainsTempImages)
                    {
                        // Same handling for temporary images, through the EmbedTempImages flag.
                        if (GetRegistryValueBool("Images", "EmbedTempImages", cCurrentKey.Contains("Galrovik")))
                        {
                            pEmbedImages = true;
                        }
                        else
                        {

                            res = PPLMessageBox.Show("About to not-embed temp images!  Do you wish to continue?", "Not-Embed Temp?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                            if (res == DialogResult.Cancel)
                                return (false);
                            if (res == DialogResult.No)
                                pEmbedImages = true;
                        }
                    }
                }

                // In legacy-only mode any version of 500 or above is saved as 411; for example,
                // 512 becomes 411. gCurrentSaveVersion records the version in effect while
                // serializing.
                if (gLegacyModeOnly && pVersionNumber > 499)
                    pVersionNumber = 411;
                gCurrentSaveVersion = pVersionNumber;

                // A temp save keeps the loaded path pointing at the real file.
                if (!pTempFile)
                    LoadedPolePath = pFileName;

                //serialize the current pole into a PPLSerializer instance
                PPLSerializer serializer = new PPLSerializer("PPLScene");
                // Version, embedding and load case are set before Serialize so that they appear in
                // the output.
                cCurrentGroundlineElement.SetValue("PPLVersion", pVersionNumber);
                cCurrentGroundlineElement.SetEmbedding(pEmbedImages);
                cCurrentGroundlineElement.SetValue("SelectedLoadCase", toolStripComboBoxActiveLoadCase.SelectedIndex);
                cCurrentGroundlineElement.Serialize(serializer);
                StoreCapacitySummary(serializer);

                //clear readonly flag if there is one
                try
                {
                    // Clearing a read-only attribute lets the writer overwrite an existing file;
                    // failures are logged and the write is still attempted.
                    if (File.Exists(pFileName))
                        File.SetAttributes(pFileName, FileAttributes.Normal);

                }
                catch (Exception ex)
                {
                    LogException(ex);
                }


                // When KeepBackups is set, the old file is copied first to a name such as
                // "Pole1.pplx.<timestamp>.bak", with the timestamp made legal for a file name.
                if (!Headless && GetRegistryValueBool("Backups", "KeepBackups", false))
                {
                    try
                    {
                        if (File.Exists(pFileName))
                            File.Copy(pFileName, pFileName + "." + MakeLegalFileName(DateTime.Now.ToString("G")) + ".bak");
                    }
                    catch (Exception ex)
                    {
                        LogException(ex);
                    }
                }

                //Create a new xml file and save the serializer contents in it
                bool success = false;
                // success is set true only inside the catch, so it marks a failed write; both the
                // return value and the PoleSaved test use its negation.
                try
                {
                    using (XmlTextWriter xmlwriter = new XmlTextWriter(pFileName, System.Text.Encoding.UTF8))
                    {
                        xmlwriter.Formatting = Formatting.Indented;

                        xmlwriter.WriteStartDocument();
                        xmlwriter.WriteStartElement("PPL");
                        try
                        {
                            xmlwriter.WriteAttributeString("DATE", DateTime.Now.ToString());
                            xmlwriter.WriteAttributeString("USER", Environment.UserName.ToString());
                            xmlwriter.WriteAttributeString("WORKSTATION", Environment.MachineName.ToString());
                        }
                        catch (Exception ex)
                        {
                            LogException(ex);
                        }

                        serializer.SaveToXMLstream(xmlwriter);

                        xmlwriter.WriteEndElement();
                        xmlwriter.WriteEndDocument();
                        xmlwriter.Close();
                    }
                }

                catch (Exception ex)
                {
                    success = true;
                    // The error box is not shown for temp files or in headless mode.
                    if (!pTempFile && !Headless)
                        PPLMessageBox.Show("There was a problem saving the file:" + Environment.NewLine + pFileName + Environment.NewLine + Environment.NewLine +
                               "The error was:" + ex.Message + Environment.NewLine + Environment.NewLine + "The file may not have been saved." + Environment.NewLine +
                               "Please check the location and try again and if the problem persists contact computer support.", "Error During Save");
                }

                if (!pTempFile && !Headless)
                {
                    try
                    {
                        // The history snapshot is read back from LoadedPolePath, which equals
                        // pFileName here because this branch excludes temp files.
                        SaveRevisionHistory(serializer, LoadedPolePath);
                    }
                    catch (Exception ex)
                    {
                        LogException(ex);
                    }
                    // Undo and redo lists are cleared after every normal save.
                    cUndoList.Clear();
                    cRedoList.Clear();
                }
                // PoleSaved is raised only for non-temp saves whose write did not throw.
                if (!success && (PoleSaved != null) && !pTempFile)
                {
                    PoleSaved(this, new SavePoleEventArgs(pFileName, pVersionNumber, pEmbedImages, pTempFile));
                }
                return (!success);
            }
        }

        /// <summary>
        /// When history archiving is enabled, gzips the file just written and appends it to a
        /// sibling history file as a record: a 4-byte file size, a 4-byte compressed size, then the
        /// gzip bytes. The archive loader relies on this layout, so the field order must not
        /// change.
        /// </summary>
        private void SaveRevisionHistory(PPLSerializer pSerializedPole, string pPath)
        {
            if (savePoleHistoryArchiveToolStripMenuItem.Checked)
            {
                // Replaces the last four characters with "History": "C:\p\Pole1.pplx" becomes
                // "C:\p\Pole1.History".
                string path = pPath.Substring(0, pPath.Length - 4) + "History";
                try
                {
                    using (FileStream filestream = new FileStream(pPath, FileMode.Open))
                    {
                        // The uncompressed size is the file length, cast to Int32.
                        Int32 uncompressedLen = (Int32)filestream.Length;

                        using (FileStream historyfile = new FileStream(path, FileMode.Append))
                        {
                            using (MemoryStream memstream = new MemoryStream())
                            {
                                //temp clause ensures rhat all compresed data will be flushed when temp is disposed or closed
                                using (GZipStream zippedStream = new GZipStream(memstream, CompressionMode.Compress, true))
                                {
                                    // The file is copied into the gzip stream in 1 KB chunks.
                                    byte[] tmpbuff = new byte[1024];

                                    Int64 byteCount = filestream.Read(tmpbuff, 0, tmpbuff.Length);
                                    while (byteCount > 0)
                                    {
                                        zippedStream.Write(tmpbuff, 0, (Int32)byteCount);
                                        byteCount = filestream.Read(tmpbuff, 0, tmpbuff.Length);
                                    }
                                    // Closing the gzip stream writes its final block, and
                                    // leaveOpen keeps memstream usable for reading its length.
                                    zippedStream.Close();
                                }

                                // Header order: uncompressed size first, then compressed size.
                                Byte[] convertbuff = BitConverter.GetBytes(uncompressedLen);
                                historyfile.Write(convertbuff, 0, convertbuff.Length);

                                Int32 cmpLen = (Int32)memstream.Length;
                                convertbuff = BitConverter.GetBytes(cmpLen);
                                historyfile.Write(convertbuff, 0, convertbuff.Length);

                                // GetBuffer can be longer than the data it holds, so only cmpLen
                                // bytes are written.
                                historyfile.Write(memstream.GetBuffer(), 0, cmpLen);
                                memstream.Close();
                            }

                            historyfile.Close();
                        }
                        filestream.Close();

                    }
                }
                catch (Exception ex)
                {
                    // History failures are logged and do not affect the saved pole.
                    LogException(ex);
                }
            }
        }

        #region save/load catalogs to/from disk
        public void SaveCatalogs()
        {
            // Saves only changed catalogs, without forcing.
            SaveCatalogs(false);
        }

        public bool CatalogsLoaded
        {
            get
            {
                // Delegates to the catalog manager.
                return cCatalogManager.CatalogsLoaded();
            }
        }

        /// <summary>
        /// save catalogs to the users private user directory
        /// </summary>
        public void SaveCatalogs(bool pForceSave)
        {
            // Nothing is saved in viewer mode, when no catalogs are loaded or before cLoaded is
            // set.
            if (ViewerMode)
                return;

            if (!CatalogsLoaded)
                return;

            if (!cLoaded)
                return;

            // gSavingCatalog is true only for the duration of the catalog manager's save.
            gSavingCatalog = true;
            cCatalogManager.SaveCatalogs(pForceSave);
            gSavingCatalog = false;
        }
        
        /// <summary>
        /// load catalogs from disk
        /// </summary>
        public void LoadCatalogs()
        {
            if (ViewerMode)
                return;

            // The catalog manager shows prompts only in single-threaded mode.
            bool showPrompts = cSingleThreadedMode;
            cCatalogManager.LoadCatalogs(showPrompts);
        }
        #endregion

      
        #region Unrelated functions      
        /// <summary>
        /// Stores an environment as the default for a schema key, in an XML file under the
        /// application-data folder, and tells the user whether this worked.
        /// </summary>
        public void SetDefaultEnvironment(PPLEnvironment pEnvironment, string pSchemaKey)
        {
            DebugAssert(pEnvironment != null);
            DebugAssert(pEnvironment != null);

            string path = GetFolderPath(PPLFolder.ApplicationData) + cDefaultEnvironmentRootPath;
            try
            {
                // CreateDirectory does nothing when the folder already exists; other failures are
                // logged and the write is still attempted.
                Directory.CreateDirectory(path);
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            // The key is trimmed, upper-cased and stripped of spaces, so " Gen Def " becomes
            // "GENDEF.xml".
            path += pSchemaKey.Trim().ToUpper().Replace(" ", "") + ".xml";


            PPLSerializer serializer = new PPLSerializer("DefaultEnvironment");

            pEnvironment.Serialize(serializer);

            try
            {
                // Any previous file is deleted first, so the writer creates a fresh one; a delete
                // failure is logged.
                FileDelete(path);
            }
            catch (Exception ex)
            {
                LogException(ex);
            }

            try
            {
                using (XmlTextWriter xmlwriter = new XmlTextWriter(path, System.Text.Encoding.UTF8))
                {
                    xmlwriter.Formatting = Formatting.Indented;
                    xmlwriter.WriteStartDocument();
                    // The root PPLDEFENV wraps the serializer's DefaultEnvironment content.
                    xmlwriter.WriteStartElement("PPLDEFENV");

                    serializer.SaveToXMLstream(xmlwriter);

                    xmlwriter.WriteEndElement();
                    xmlwriter.WriteEndDocument();
                    xmlwriter.Close();
                }
            }

            catch
            {
                // On a write failure only the error box is shown, and the method returns before
                // the success message.
                PPLMessageBox.Show("Error setting LoadCase \"" + pEnvironment.DisplayedName(PPLElement.DISPLAY_NAME_MODE.CATALOG) + "\" set as the default LoadCase.", "Error: Default LoadCase Not Set");
                return;
            }
            PPLMessageBox.Show("LoadCase \"" + pEnvironment.DisplayedName(PPLElement.DISPLAY_NAME_MODE.CATALOG) + "\" set as the default LoadCase for " + pSchemaKey + ".", "Default LoadCase Set");
        }
        #endregion
    }

}
