/*
 * Handles named docking layouts for the main form, dragging PPL elements into and out of the
 * window as XML, the finite-element menu commands, and rebuilding and highlighting of the element
 * displays. Outgoing drags serialize an element with SaveElementToStream and record the temporary
 * file name in gDraggingElementSource. Incoming drags check the name with
 * CanRestoreElementFromFile and parse it with RestoreElementFromStream into gDraggingElement,
 * skipping a source that is already recorded. The finite-element commands share FEA_BuildEngine,
 * which takes the load case from the toolbar combo and returns a solved engine or null. The
 * display methods work on cCurrentGroundlineElement and the cDEP grid panel, suspending layout
 * while the panel is refilled.
 */
namespace LanlaNex
{
    #region Using Directives

    using MigraDocCore.DocumentObjectModel;
    using MigraDocCore.DocumentObjectModel.Tables;
    using PPL_CorvusImageViewer;
    using PriteNex;
    using LanlaNex.FemUtilities;
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
    using System.Management;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    using System.Windows.Media;
    using System.Windows.Media.Media3D;
    using System.Xml;
    using System.Xml.Serialization;
    using Color = System.Drawing.Color;
    using Cursors = System.Windows.Forms.Cursors;
    using Formatting = System.Xml.Formatting;
    #endregion Using Directives

    public partial class PPLMain
    {
        /// <summary>
        /// On Enter, saves the current docking arrangement as an XML file in the application-data
        /// docking-states folder, named after the typed text, and adds that name to the combo.
        /// Blank names and names already in the list are ignored without a prompt.
        /// </summary>
        private void namedDockingLayoutComboBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode ==  Keys.Return)
            {
                string dockingLayoutName = this.namedDockingLayoutComboBox.Text.Trim();

                if ((dockingLayoutName.Length > 0) && (!this.namedDockingLayoutComboBox.Items.Contains(dockingLayoutName)))
                {
                    if (PPLMessageBox.Show("Add the current docking layout to the list with the name \"" + dockingLayoutName + "\"?", "Add?", System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                    {
                        // The name becomes part of a file name, so any character the file system
                        // forbids in file names is rejected before anything is written. The regex
                        // is a single character class built from those characters.
                        string invalidChars = new string(Path.GetInvalidFileNameChars());
                        Regex containsABadCharacter = new Regex("[" + Regex.Escape(invalidChars) + "]");
                        if (containsABadCharacter.IsMatch(dockingLayoutName))
                        {
                            PPLMessageBox.Show("The selected name is illegal.  Names may not contain \"" + invalidChars + "\"", "Illegal name");
                            return;
                        }

                        // For the name "Wide", the path is the application-data folder, then
                        // cDockingStatesPath, then "Wide.xml". The pieces are joined by plain
                        // concatenation, and no separator is added here.
                        string path = this.GetFolderPath(PPLFolder.ApplicationData) + cDockingStatesPath + dockingLayoutName + ".xml";
                        try
                        {
                            this.SaveDockingState(path);
                            // The name is listed only after SaveDockingState returns without
                            // throwing. A failed save leaves the list unchanged and is only
                            // logged.
                            this.namedDockingLayoutComboBox.Items.Add(dockingLayoutName);
                        }
                        catch (Exception error)
                        {
                            LogException(error);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Tracks whether cDEP has just become the active document and, on that change, makes sure
        /// its grids are laid out. It also clears the named-layout selection when the active item
        /// changes.
        /// </summary>
        private void dockPanel1_ActiveItemChanged(object sender, EventArgs e)
        {
            try
            {
                //if this is the first time activating, and user had selected a grid as active, no ActiveDocumentChanged Event is generated.
                if (this.dockPanel1.ActiveDocument == this.cDEP)
                {
                    // cDEPactive limits the layout check to one run per activation. It is set true
                    // here and reset to false whenever another document is active, so switching
                    // away and back repeats the check.
                    if (!this.cDEPactive)
                    {
                        // No recorded grid rectangles means a full layout is done. Otherwise a
                        // single layout is done as soon as any grid reports LayoutComplete as
                        // false, and the loop stops there.
                        if (this.cDEP.obravoGridPanel1.cGridRects.Count < 1)
                        {
                            this.cDEP.obravoGridPanel1.LayoutGrids();
                        }
                        else
                        {
                            for (int i = 0; i < this.cDEP.obravoGridPanel1.cGrids.Count; i++)
                            {
                                PPLGridControl grid = this.cDEP.obravoGridPanel1.cGrids[i];
                                Rectangle boundingBox = this.cDEP.obravoGridPanel1.cGridRects[i];
                                if (!grid.LayoutComplete)
                                {
                                    this.cDEP.obravoGridPanel1.LayoutGrids();
                                    break;
                                }
                            }
                        }
                        this.cDEPactive = true;
                    }
                }
                else
                {
                    this.cDEPactive = false;
                }

                // While cUpdatingDockingState is false, any change of active item clears the
                // combo's selection and text, so no saved layout name stays shown. While it is
                // true, the selection is left alone.
                if (!this.cUpdatingDockingState)
                {
                    // The selection is touched only while the inner ComboBox exists and the combo
                    // item is not disposed.
                    if ((this.namedDockingLayoutComboBox.ComboBox != null) && (!this.namedDockingLayoutComboBox.IsDisposed))
                    {
                        if (this.namedDockingLayoutComboBox.SelectedIndex != -1)
                        {
                            this.namedDockingLayoutComboBox.SelectedIndex = -1;
                            this.namedDockingLayoutComboBox.Text = string.Empty;
                        }
                    }
                }
            }
            catch (Exception error)
            {
                LogException(error);
            }
        }

        /// <summary>
        /// After a confirmation tied to a warning-prompt ID, deletes the selected layout's XML file
        /// and removes its name from the list. Nothing happens when no item is selected. The path
        /// is built exactly as when saving, so the name maps to the same file.
        /// </summary>
        private void namedLayoutDeleteButton_Click(object sender, EventArgs e)
        {
            if (this.namedDockingLayoutComboBox.SelectedIndex >= 0)
            {
                string savedName = this.namedDockingLayoutComboBox.Text;

                if (PPLWarningPrompt.Show("Delete named view \"" + savedName + "\"?", "Delete?", System.Windows.Forms.MessageBoxButtons.YesNo, PPLWarningPrompt.MESSAGE_ID.Delete_Docking_Layout_Warning, System.Windows.Forms.DialogResult.Yes) == System.Windows.Forms.DialogResult.Yes)
                {
                    string path = this.GetFolderPath(PPLFolder.ApplicationData) + cDockingStatesPath + savedName + ".xml";
                    try
                    {
                        // If FileDelete throws, the name stays in the list and the error is only
                        // logged.
                        FileDelete(path);
                        this.namedDockingLayoutComboBox.Items.Remove(savedName);
                        this.namedDockingLayoutComboBox.SelectedIndex = -1;
                        this.namedDockingLayoutComboBox.Text = string.Empty;
                    }
                    catch (Exception error)
                    {
                        LogException(error);
                    }
                }
            }
        }

        /// <summary>
        /// Restores the state stored under the key "dflt", then clears the combo so no named layout
        /// appears selected.
        /// </summary>
        private void defaultDockingLayoutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.RestoreDockingState("dflt");
            this.namedDockingLayoutComboBox.SelectedIndex = -1;
            this.namedDockingLayoutComboBox.Text = string.Empty;
        }

        /// <summary>
        /// Returns the drop effect for data dragged over the window. As a side effect, it restores
        /// the dragged element into gDraggingElement. The checks run in order: viewer mode, the
        /// ElementDropMode registry value, user level, then the data format.
        /// </summary>
        public System.Windows.Forms.DragDropEffects DoDragEnterElementOrFolder(System.Windows.Forms.DragEventArgs e)
        {
            if (cViewerMode)
            {
                return System.Windows.Forms.DragDropEffects.None;
            }

            string elementDropMode = "Shell";
            string regPath = cRegistryBase + @"Control";
            string regKey = "ElementDropMode";
            PPLRegistry.RegistryKey keyCurrentUser = PPLRegistry.Registry.CurrentUser.OpenSubKey(regPath);

            bool valueFound = false;
            if (keyCurrentUser != null)
            {
                object value = keyCurrentUser.GetValue(regKey);
                if (value != null)
                {
                    elementDropMode = value.ToString();
                    valueFound = true;
                }
            }

            // When ElementDropMode is missing, "Shell" is written to the current-user key so the
            // setting exists from then on. Any stored value except "FALSE" (case-insensitive) lets
            // drops through, whatever its text.
            if (!valueFound)
            {
                elementDropMode = "Shell";//default is "Shell"
                keyCurrentUser = PPLRegistry.Registry.CurrentUser.CreateSubKey(regPath);
                keyCurrentUser.SetValue(regKey, elementDropMode);
            }

            if (elementDropMode.ToUpper() == "FALSE")
            {
                return System.Windows.Forms.DragDropEffects.None;
            }

            // Users at level 10 or below get no drop. For example, level 10 returns None and level
            // 11 goes on.
            if (PPLGridPanel.cUserLevelCurrent <= 10)
            {
                return System.Windows.Forms.DragDropEffects.None;
            }

            // A plain file drop must carry exactly one path; two or more files give None.
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
            {
                string[] dragFiles = (string[])e.Data.GetData(DataFormats.FileDrop);
                if (dragFiles.Length == 1)
                {
                    string fileName = dragFiles[0].Trim();
                    if (this.CanRestoreElementFromFile(fileName))
                    {
                        // When the path equals gDraggingElementSource, the element is already
                        // held, so nothing is restored and the method ends with None.
                        // DragElementAsDataItem records its own temporary file name there, so an
                        // element dragged out of this window is not restored again when the drag
                        // passes back over it.
                        if (gDraggingElementSource != fileName)
                        { 
                            gDraggingElement = this.RestoreElementFromFile(fileName);
                            gDraggingElementSource = fileName;
                            return System.Windows.Forms.DragDropEffects.Copy;
                        }
                    }
                }
            }
            else if (e.Data.GetDataPresent("FileGroupDescriptor"))
            {
                // Without a real path, a name is rebuilt as the temp folder plus the described
                // file name. That lets the same extension check and source comparison apply, while
                // the element itself is read from the file-contents data.
                string fileName = this.FileGroupDescriptorFileName(e);
                if (this.CanRestoreElementFromFile(fileName))
                {
                    if (gDraggingElementSource != fileName)
                    { 
                        gDraggingElement = this.RestoreElementFromFileGroupDescriptor(e);
                        gDraggingElementSource = fileName;
                        return System.Windows.Forms.DragDropEffects.Copy;
                    }
                }
            }

            return System.Windows.Forms.DragDropEffects.None;
        }

        /// <summary>
        /// Reads the first 512 bytes of the FileGroupDescriptor stream and collects bytes from
        /// offset 76 up to the first zero byte, each byte becoming one char. The result is appended
        /// to the temp folder path. On any exception the error is logged and an empty string is
        /// returned; CanRestoreElementFromFile rejects that because its extension is empty.
        /// </summary>
        private string FileGroupDescriptorFileName(System.Windows.Forms.DragEventArgs e)
        {
            try
            {
                DebugAssert(e.Data.GetDataPresent("FileGroupDescriptor"), "FileGroupDescriptor not found", "FileGroupDescriptorFileName", 95);
                //The FileGroupDescriptor is the correct data format when dropping from email
                System.IO.Stream data = (System.IO.Stream)e.Data.GetData("FileGroupDescriptor");
                byte[] fileGroupDescriptor = new byte[512];
                data.Read(fileGroupDescriptor, 0, 512);

                StringBuilder fileName = new StringBuilder("");
                for (int i = 76; fileGroupDescriptor[i] != 0; i++)
                {
                    fileName.Append(Convert.ToChar(fileGroupDescriptor[i]));
                }

                data.Close();
                return (System.IO.Path.GetTempPath() + fileName.ToString());
            }
            catch (Exception error)
            {
                LogException(error);
            }
            return String.Empty;
        }

        /// <summary>
        /// Parses the descriptor the same way as FileGroupDescriptorFileName. It then takes the
        /// CFSTR_FILECONTENTS data as a MemoryStream and hands it to RestoreElementFromStream. Any
        /// exception, including a failed cast of that data, is logged and gives null.
        /// </summary>
        private PPLElement RestoreElementFromFileGroupDescriptor(System.Windows.Forms.DragEventArgs e)
        {
            try
            {
                DebugAssert(e.Data.GetDataPresent("FileGroupDescriptor"), "FileGroupDescriptor not found", "RestoreElementFromFileGroupDescriptor", 126);
                //The FileGroupDescriptor is the correct data format when dropping from email
                System.IO.Stream data = (System.IO.Stream)e.Data.GetData("FileGroupDescriptor");
                byte[] fileGroupDescriptor = new byte[512];
                data.Read(fileGroupDescriptor, 0, 512);

                StringBuilder fileName = new StringBuilder("");
                for (int i = 76; fileGroupDescriptor[i] != 0; i++)
                {
                    fileName.Append(Convert.ToChar(fileGroupDescriptor[i]));
                }

                data.Close();

                string tempFile = System.IO.Path.GetTempPath() + fileName.ToString();

                System.IO.MemoryStream data2 = (System.IO.MemoryStream)e.Data.GetData(CFSTR_FILECONTENTS, true);
                return RestoreElementFromStream(data2);
            }
            catch (Exception error)
            {
                LogException(error);
            }
            return null;
        }

        /// <summary>
        /// Accepts a path only outside viewer mode, and only when its trimmed, upper-cased
        /// extension is exactly five characters: ".PPL" plus U, M, E or I. For example, "a.pple"
        /// becomes ".PPLE" and passes. "a.ppl" fails the length test, "a.pplx" fails the letter
        /// test and "a.pplex" fails the length test.
        /// </summary>
        private bool CanRestoreElementFromFile(string pFileName)
        {
            if (cViewerMode)
            {
                return false;
            }

            string fileExtention = Path.GetExtension(pFileName).Trim().ToUpper();
            if (!fileExtention.StartsWith(".PPL"))
            {
                return false;
            }

            if (fileExtention.Length != 5)
            {
                return false;
            }

            char fileType = fileExtention[4];
            if (
                (fileType != 'U') &&
                (fileType != 'M') &&
                (fileType != 'E') &&
                (fileType != 'I')
                )
            {
                return false;
            }

            // U and M are the extensions DragElementAsDataItem gives catalog folders. Dropping
            // them also needs the DROP_CATALOG edit permission.
            if ((fileType == 'U') || (fileType == 'M'))
            {
                if (!AllowEditOperation(EditControlEventArgs.OPERATION.DROP_CATALOG))
                {
                    return false;
                }
            }

            //by experimentation, it has been determined that the file name is
            //available when "OnDragEnter" is generated, but values from SaveElementToStream are not available
            //until "OnDragOver" is generated
            return true;
        }

        /// <summary>
        /// Starts an outgoing drag from pForm. It reads ElementDragMode from the registry (default
        /// "File", written back if missing) and picks a file name and extension. It then serializes
        /// pElement and calls DoDragDrop with either virtual-file data (Shell) or a real temp file
        /// (File). The name and extension come from gDraggingElement, while the written content
        /// comes from pElement.
        /// </summary>
        public void DragElementAsDataItem(System.Windows.Forms.Form pForm, PPLElement pElement)
        {
            if (pForm == null)
            {
                return;
            }

            if (pElement == null)
            {
                return;
            }

            if (cViewerMode)
            {
                return;
            }

            string elementDragMode = "File";
            string regPath = cRegistryBase + @"Control";
            string regKey = "ElementDragMode";
            PPLRegistry.RegistryKey keyCurrentUser = PPLRegistry.Registry.CurrentUser.OpenSubKey(regPath);

            bool valueFound = false;
            if (keyCurrentUser != null)
            {
                object value = keyCurrentUser.GetValue(regKey);
                if (value != null)
                {
                    elementDragMode = value.ToString();
                    valueFound = true;
                }
            }

            if (!valueFound)
            {
                elementDragMode = "File";//default is "File"
                keyCurrentUser = PPLRegistry.Registry.CurrentUser.CreateSubKey(regPath);
                keyCurrentUser.SetValue(regKey, elementDragMode);
            }

            // Upper-casing makes "off", "Off" and "OFF" all match. Only OFF stops here, and
            // returns inside the switch skip the cleanup after it.
            elementDragMode = elementDragMode.ToUpper();

            switch (elementDragMode)
            {
                case "OFF":
                    {
                        return;
                    }

                // Every value other than OFF lands here: "SHELL" takes the virtual-file branch and
                // anything else takes the temp-file branch.
                default://FILE
                    {
                        string extension = ".pple";
                        PPLElement.DISPLAY_NAME_MODE nameMode = PPLElement.DISPLAY_NAME_MODE.CATALOG;
                        bool dragInventoryAsPolx = false;
                        // The extension defaults to ".pple" with catalog names. Dragging from the
                        // inventory form switches to inventory names and ".ppli". It uses ".pplx"
                        // when the element is a pole whose parent is not a multi-pole structure. A
                        // catalog folder, from any form, then overrides this with ".pplm" or
                        // ".pplu".
                        if (pForm is PPLInventoryForm)
                        {
                            nameMode = PPLElement.DISPLAY_NAME_MODE.INVENTORY;
                            extension = ".ppli";
                            if (gDraggingElement is PPLPole)
                            {
                                if (!(gDraggingElement.Parent is PPLMultiPoleStructure))
                                {
                                    // Set InventoryForm Drops as .pplx if its single pole
                                    extension = ".pplx";
                                    dragInventoryAsPolx = true;
                                }
                            }
                        }
                        if (gDraggingElement is PPLCatalogFolder)
                        {
                            // Dragging a catalog folder needs the DRAG_CATALOG edit permission;
                            // without it no drag starts.
                            if (!AllowEditOperation(EditControlEventArgs.OPERATION.DRAG_CATALOG))
                            {
                                return;
                            }

                            if (gDraggingElement.IsInMasterCatalog())
                            {
                                extension = ".pplm";
                            }
                            else
                            {
                                extension = ".pplu";
                            }
                        }

                        //the option to drag to the file system is being turned off for
                        //the purpose of not creating too many unnecessary files in the file system.
                        if (cDemoPreventPoleSave)
                        {
                            // Here the element object itself is the drag data, so no file is made
                            // and gDraggingElementSource keeps its previous value.
                            pForm.DoDragDrop(gDraggingElement, System.Windows.Forms.DragDropEffects.Copy | System.Windows.Forms.DragDropEffects.Move | System.Windows.Forms.DragDropEffects.Link);
                            return;
                        }

                        // For example, a catalog element shown as "Pole A" becomes the temp folder
                        // plus MakeLegalFileName("Pole A") plus ".pple". The name is stored in
                        // gDraggingElementSource before the drag, so DoDragEnterElementOrFolder
                        // can recognise it if the drag comes back over this window.
                        string fileName = System.IO.Path.GetTempPath() + MakeLegalFileName(gDraggingElement.DisplayedName(nameMode)) + extension;
                        gDraggingElementSource = fileName;
                        if (elementDragMode == "SHELL")
                        {
                            // Shell mode builds the file in memory. The serialized content goes
                            // under CFSTR_FILECONTENTS and a one-entry descriptor under
                            // CFSTR_FILEDESCRIPTORW, so the drop target creates the file and
                            // nothing is written to disk here.
                            using (System.IO.MemoryStream outStream = new System.IO.MemoryStream())
                            {
                                // This is included to discriminate between .pplx and .pple 
                                if (dragInventoryAsPolx)
                                {
                                    // The .pplx case writes through SavePoleToStream, which takes
                                    // no element argument, instead of serializing pElement.
                                    this.SavePoleToStream(outStream);
                                }
                                else
                                {
                                    SaveElementToStream(pElement, outStream);
                                }

                                // The stream is rewound before its Length is read, and rewound
                                // again before being handed over, so the target reads from the
                                // start.
                                outStream.Seek(0, System.IO.SeekOrigin.Begin);

                                DragFileInfo fileInfo = new DragFileInfo(fileName, outStream.Length);
                                using (System.IO.MemoryStream fileDescriptor = this.GetFileDescriptor(fileInfo))
                                {
                                    outStream.Seek(0, System.IO.SeekOrigin.Begin);

                                    System.Windows.Forms.DataObject dataObject = new System.Windows.Forms.DataObject();
                                    dataObject.SetData(CFSTR_FILEDESCRIPTORW, fileDescriptor);
                                    dataObject.SetData(CFSTR_FILECONTENTS, outStream);
                                    dataObject.SetData(CFSTR_PERFORMEDDROPEFFECT, null);
                                    pForm.DoDragDrop(dataObject, System.Windows.Forms.DragDropEffects.Copy | System.Windows.Forms.DragDropEffects.Move | System.Windows.Forms.DragDropEffects.Link);
                                }
                            }
                        }
                        else
                        {
                            // In File mode, any earlier file with the same name is deleted first.
                            // A failed delete is logged and the save still goes ahead.
                            DebugAssert(elementDragMode == "FILE", "Assert Fails", "DragElementAsDataItem", 330);
                            try
                            {
                                FileDelete(fileName);
                            }
                            catch (Exception error)
                            {
                                LogException(error);
                            }

                            // This is included to discriminate between .pplx and .pple 
                            if (dragInventoryAsPolx)
                            {
                                // DoSavePole writes the .pplx straight to fileName; other elements
                                // are serialized through the file stream below.
                                this.DoSavePole(fileName, cVersionNumberOfThisInstallation, false, true);
                            }
                            else
                            {
                                using (StreamWriter outStream = new StreamWriter(fileName))
                                {
                                    this.SaveElementToStream(pElement, outStream.BaseStream);
                                }
                            }

                            // The drag data is a standard FileDrop list holding this single path.
                            string[] fileData = new string[1];
                            fileData[0] = fileName;
                            pForm.DoDragDrop(new System.Windows.Forms.DataObject(System.Windows.Forms.DataFormats.FileDrop, fileData), System.Windows.Forms.DragDropEffects.Copy | System.Windows.Forms.DragDropEffects.Move | System.Windows.Forms.DragDropEffects.Link);
                        }
                    }
                    break;
            }
            // Reached after either file branch. It forces a collection and clears
            // gDraggingElementSource, so a later drag-enter with the same name is treated as a new
            // source.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            gDraggingElementSource = string.Empty;
        }

        /// <summary>
        /// Gets memory stream of file descriptor
        /// </summary>
        /// <param name="fileInfo">DragFileInfo Object</param>
        private MemoryStream GetFileDescriptor(DragFileInfo fileInfo)
        {
            // Builds the descriptor bytes for one file: a 4-byte count of 1, then the
            // FILEDESCRIPTOR struct in its native layout. The stream is returned positioned after
            // the last byte written.
            MemoryStream memoryStream = new MemoryStream();

            // 4 - UINT AND 4 bytes of Padding
            memoryStream.Write(BitConverter.GetBytes(1), 0, 4);

            FILEDESCRIPTOR fileDescriptor = new FILEDESCRIPTOR();
            fileDescriptor.cFileName = fileInfo.FileName;

            // The 64-bit UTC file time is split into high and low 32-bit halves, and the size is
            // split the same way. For example, a size of 0x1_0000_0010 gives nFileSizeHigh 1 and
            // nFileSizeLow 0x10.
            long writeTime = fileInfo.WriteTime.ToFileTimeUtc();
            fileDescriptor.ftLastWriteTime.dwHighDateTime = (int)(writeTime >> 32);
            fileDescriptor.ftLastWriteTime.dwLowDateTime = (int)(writeTime & uint.MaxValue);

            fileDescriptor.nFileSizeHigh = (uint)(fileInfo.FileSize >> 32);
            fileDescriptor.nFileSizeLow = (uint)(fileInfo.FileSize & uint.MaxValue);

            // write time, file size and progress UI flags
            fileDescriptor.dwFlags = 0x4060u;

            // The struct is copied through unmanaged memory to get its exact native bytes. The
            // block is freed in finally even if marshaling throws.
            int size = Marshal.SizeOf(fileDescriptor);
            IntPtr intPtrDescriptor = Marshal.AllocHGlobal(size);
            byte[] byteArrayDescriptor = new byte[size];

            try
            {
                Marshal.StructureToPtr(fileDescriptor, intPtrDescriptor, true);
                Marshal.Copy(intPtrDescriptor, byteArrayDescriptor, 0, size);
            }
            finally
            {
                Marshal.FreeHGlobal(intPtrDescriptor);
            }

            memoryStream.Write(byteArrayDescriptor, 0, byteArrayDescriptor.Length);
            return memoryStream;
        }

        /// <summary>
        /// builds element from file
        /// </summary>
        /// <param name="pFileName">filename of xml file</param>
        private PPLElement RestoreElementFromFile(string pFileName)
        {
            // Repeats the extension checks, then opens the file and parses it with
            // RestoreElementFromStream. Disallowed paths give null. Errors while opening are
            // logged, while parse failures come back as null from RestoreElementFromStream without
            // a log entry.
            try
            {
                if (!CanRestoreElementFromFile(pFileName))
                {
                    return null;
                }
                using (System.IO.StreamReader inStream = new StreamReader(pFileName))
                {
                    return RestoreElementFromStream(inStream.BaseStream);
                }
            }
            catch (Exception error)
            {
                LogException(error);
            }
            return null;
        }

        private PPLElement RestoreElementFromStream(Stream pStream)
        {
            // Reads the format that SaveElementToStream writes. It skips to the first <PPL>
            // element, then to its first child element, whose tag names the element type. Catalog
            // branch tags build a PPLCatalogFolder and any other tag goes to
            // PPLElement.ClassFactory. The result returned is a CopyElement of the deserialized
            // object, and any exception returns null without logging.
            try
            {
                using (XmlTextReader InXml = new XmlTextReader(pStream))
                {
                    // With XmlResolver set to null, external DTDs and entities named in the file
                    // are not fetched.
                    InXml.XmlResolver = null;
                    // Reading stops once the reader sits on <PPL>. Running out of input throws,
                    // and the catch turns that into null.
                    while ((InXml.NodeType != XmlNodeType.Element) || (InXml.Name != "PPL"))
                    {
                        if (!InXml.Read())
                        {
                            throw (new Exception("PPL tag not found"));
                        }
                    }
                    // Steps past <PPL> itself, then skips text and whitespace until the first
                    // child element.
                    InXml.Read();
                    while (InXml.NodeType != XmlNodeType.Element)
                    {
                        if (!InXml.Read())
                        {
                            throw (new Exception("Element type tag not found"));
                        }
                    }
                    if ((InXml.Name == "PPLMasterCatalogBranch") || (InXml.Name == "PPLUserCatalogBranch"))
                    {
                        PPLCatalogFolder InCatalog = new PPLCatalogFolder(cSchema);
                        {
                            PPLSerializer InTreeNode = new PPLSerializer(string.Empty);
                            InTreeNode.LoadFromXMLstream(InXml);
                            InCatalog.Serialize(InTreeNode);
                        }
                        return InCatalog.CopyElement();
                    }

                    {
                        PPLElement NewElem = PPLElement.ClassFactory(InXml.Name, cSchema);
                        {
                            PPLSerializer InTreeNode = new PPLSerializer(string.Empty);
                            InTreeNode.LoadFromXMLstream(InXml);
                            NewElem.Serialize(InTreeNode);
                        }
                        return NewElem.CopyElement();
                    }
                }
            }
            catch 
            {
                return null;
            }
        }

        /// <summary>
        /// Writes pElement as indented UTF-8 XML: a &lt;PPL&gt; root wrapping the serializer output
        /// under the element's schema key. Catalog folders use a branch tag instead, the same tags
        /// RestoreElementFromStream checks, so a folder reads back as a PPLCatalogFolder. The
        /// stream must be seekable because it is rewound to 0 at the end. The writer is flushed but
        /// not closed, so the stream stays open for the caller.
        /// </summary>
        public void SaveElementToStream(PPLElement pElement, Stream pStream)
        {
            string schemaKey = pElement.GetSchemaKey();
            if (pElement is PPLCatalogFolder)
            {
                if (pElement.IsInMasterCatalog())
                {
                    schemaKey = "PPLMasterCatalogBranch";
                }
                else
                {
                    schemaKey = "PPLUserCatalogBranch";
                }
            }
            PPLSerializer OutTreeNode = new PPLSerializer(schemaKey);
            pElement.Serialize(OutTreeNode);
            XmlTextWriter OutXML = new XmlTextWriter(pStream, Encoding.UTF8);
            OutXML.Formatting = Formatting.Indented;
            OutXML.WriteStartDocument();
            OutXML.WriteStartElement(@"PPL");
            OutTreeNode.SaveToXMLstream(OutXML);

            OutXML.WriteEndElement();
            OutXML.WriteEndDocument();

            OutXML.Flush();
            pStream.Seek(0, SeekOrigin.Begin);
        }

        private void finiteElementModelToolStripMenuItem_DropDownOpened(object sender, EventArgs e)
        {
            // These items are enabled from current state each time the menu opens. Mesh view and
            // the node/beam summary need the current load info to be PoleLoadInfoFEM. Creating a
            // node-beam model needs a main structure that is not already a PPLLatticeStructure.
            this.viewMeshToolStripMenuItem.Enabled = this.CurrentPoleLoadInfo as PoleLoadInfoFEM != null;
            this.nodeBeamSummaryToolStripMenuItem.Enabled = this.CurrentPoleLoadInfo as PoleLoadInfoFEM != null;
            
            PPLPole ppl = this.GetMainStructure();
            this.createNodeBeamModelToolStripMenuItem.Enabled = !(ppl as PPLLatticeStructure != null) && ppl != null;
        }

        private void viewMeshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.FEA_Analysis();
        }

        private void nodeBeamSummaryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Builds and solves through FEA_BuildEngine, then writes the report to a fixed file in
            // the temp folder, replacing any earlier report. Process.Start opens it with the
            // shell's association for .txt files. A null engine means the user has already seen a
            // message.
            FiniteElementBase FEAengine = this.FEA_BuildEngine();
            if (FEAengine != null)
            {
                try
                {
                    string filePath = Path.GetTempPath() + "OCP_FEA_DetailReport.txt";
                    using (StreamWriter streamWriter = new StreamWriter(filePath))
                    {
                        FEAengine.WriteReport(streamWriter);
                        streamWriter.Flush();
                        streamWriter.Close();
                    }
                    Process.Start(filePath);
                }
                catch (Exception ex)
                {
                    LogException(ex);
                }
            }
        }

        private void createNodeBeamModelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Turns the main structure into a lattice via FemToLattice. Unsaved work is offered
            // for saving first, and a cancel stops here. Unlike FEA_BuildEngine, this uses the
            // Generic engine and never calls Solve.
            PPLPole ppl = this.GetMainStructure();
            if (ppl as PPLLatticeStructure != null)
            {
                PPLMessageBox.Show("Structure is already a Lattice");
            }
            else if (ppl != null)
            {
                if (this.TestAndPromptSave() == false)
                {
                    return;
                }

                Generic FEAengine = new Generic(this.femAuthKey);
                StringCollection errors = new StringCollection();
                
                PPLEnvironment env = null;
                LoadAnalysisConstants loadAnalysisCs = null;

                // The load case is picked by the toolbar combo's SelectedIndex, so that index must
                // follow the order of GetEnvironments. A structure with no environments goes on
                // only if it is a PPLMultiPoleStructure, and env and the constants then stay null
                // going into BuildFiniteElementModel by ref.
                List<PPLEnvironment> environments = ppl.GetEnvironments();
                if (environments.Count > 0)
                {
                    env = environments[this.toolStripComboBoxActiveLoadCase.SelectedIndex];
                    loadAnalysisCs = new LoadAnalysisConstants(env);
                }
                else
                {
                    if (!(ppl as PPLMultiPoleStructure != null))
                    {
                        PPLMessageBox.Show("No LoadCase available.");
                        return;
                    }
                }

                if (ppl.BuildFiniteElementModel(FEAengine, ref env, ref loadAnalysisCs, errors, true, null))
                {
                    // After the build, the constants must exist and name the FEM solver; otherwise
                    // no capacities are set and no lattice is created.
                    if (loadAnalysisCs == null || loadAnalysisCs.SolverType != LoadAnalysisConstants.SOLVER.FEM)
                    {
                        PPLMessageBox.Show("Structure is not using a FEM solver.");
                        return;
                    }

                    // A multi-pole structure sets capacities on each direct child that is a
                    // PPLPole; a single pole sets its own.
                    if (ppl as PPLMultiPoleStructure != null)
                    {
                        foreach (PPLElement ele in ppl.Children)
                        {
                            if (ele as PPLPole != null)
                            {
                                PPLPole pole = ele as PPLPole;
                                PoleLoadInfo currentLoad = pole.GetPoleLoadInfo(loadAnalysisCs, true);

                                DebugAssert(currentLoad as PoleLoadInfoFEM != null, "Assert Fails", "createNodeBeamModelToolStripMenuItem_Click", 103);
                                pole.SetFiniteElementCapacities(FEAengine, currentLoad as PoleLoadInfoFEM);
                            }
                        }
                    }
                    else
                    {
                        PPLPole pole = ppl;
                        PoleLoadInfo currentLoad = pole.GetPoleLoadInfo(loadAnalysisCs, true);

                        DebugAssert(currentLoad as PoleLoadInfoFEM != null, "Assert Fails", "createNodeBeamModelToolStripMenuItem_Click", 112);
                        pole.SetFiniteElementCapacities(FEAengine, currentLoad as PoleLoadInfoFEM);
                    }

                    FemToLattice femToLattice = new FemToLattice(FEAengine, env);
                    femToLattice.CreateLattice(this);
                }
            }
            else
            {
                PPLMessageBox.Show("No FEM capable structure");
            }
        }

        private FiniteElementBase FEA_BuildEngine()
        {
            // Builds a PPLFEM_GEN2 model of the main structure and solves it. Only lattice, wood,
            // multi-pole, steel and segmented structures qualify. Every failure path shows a
            // message and returns null, so callers test only for null.
            PPLPole ppl = this.GetMainStructure();
            if (ppl as PPLLatticeStructure != null
                || ppl as PPLWoodPole != null
                || ppl as PPLMultiPoleStructure != null
                || ppl as PPLSteelPole != null
                || ppl as PPLSegmentedPole != null)
            {
                PPLEnvironment env = null;
                LoadAnalysisConstants loadAnalysisCs = null;

                
                List<PPLEnvironment> environments = ppl.GetEnvironments();
                if (environments.Count > 0)
                {
                    env = environments[this.toolStripComboBoxActiveLoadCase.SelectedIndex];
                    loadAnalysisCs = new LoadAnalysisConstants(env);
                }
                else
                {
                    if (!(ppl as PPLMultiPoleStructure != null))
                    {
                        PPLMessageBox.Show("No LoadCase available.");
                        return null;
                    }
                }
                FiniteElementBase FEAengine = null;
                FEAengine = new PPLFEM_GEN2(this.femAuthKey);

                StringCollection errors = new StringCollection();

                if (ppl.BuildFiniteElementModel(FEAengine, ref env, ref loadAnalysisCs, errors, true, null))
                {
                    // Even when BuildFiniteElementModel succeeds, any collected message stops the
                    // run before solving. All messages are shown in one box, one per line.
                    if (errors.Count > 0)
                    {
                        StringBuilder stringBuilder = new StringBuilder();
                        foreach (string message in errors)
                        {
                            stringBuilder.AppendLine(message);
                        }
                        PPLMessageBox.Show(stringBuilder.ToString(), "FEM Solver");
                        return null;
                    }

                    try
                    {
                        // Lattice structures skip capacity setup. Every other accepted type,
                        // multi-pole included, calls GetPoleLoadInfo on the structure itself and
                        // must get a PoleLoadInfoFEM back.
                        if (ppl as PPLLatticeStructure == null)
                        {
                            PPLPole pole = ppl;
                            PoleLoadInfo currentLoad = pole.GetPoleLoadInfo(loadAnalysisCs, true);
                            if (currentLoad as PoleLoadInfoFEM != null)
                            {
                                pole.SetFiniteElementCapacities(FEAengine, currentLoad as PoleLoadInfoFEM);
                            }
                            else
                            {
                                PPLMessageBox.Show("Pole is not FEM capable.");
                                return null;
                            }
                            
                        }
                    }
                    catch (Exception innerErr)
                    {
                        // Any exception from capacity setup becomes this single generic message
                        // and a null result.
                        PPLMessageBox.Show("Unable to set pole capacities.");
                        return null;
                    }

                    // env here is whatever BuildFiniteElementModel left in its ref argument; its
                    // Algorithm selects how Solve runs.
                    if (!FEAengine.Solve(env.Algorithm))
                    {
                        PPLMessageBox.Show("FEM \".Solve()\" operation failed", "FEM Solver");
                        return null;
                    }

                    return FEAengine;
                }
                else
                {
                    StringBuilder stringBuilder = new StringBuilder();
                    foreach (string message in errors)
                    {
                        stringBuilder.AppendLine(message);
                    }
                    PPLMessageBox.Show(stringBuilder.ToString(), "FEM Errors");
                }
            }
            else
            {
                PPLMessageBox.Show("No FEM capable structure");
            }
            return null;
        }

        private void FEA_Analysis()
        {
            // Shows the solved mesh in a modal MeshViewer placed by SetToolFormPosition; the
            // viewer is disposed when it closes.
            FiniteElementBase FEAengine = this.FEA_BuildEngine();
            if (FEAengine != null)
            {
                using (MeshViewer viewer = new MeshViewer(FEAengine))
                {
                    this.SetToolFormPosition(viewer);
                    viewer.ShowDialog();
                }
            }
        }

        private void autoLatheNode_Click(object sender, EventArgs e)
        {
            // Flips the menu check, copies it into gAutoLatheNode and persists it with
            // SaveCheckedState. The beam handler below does the same with gAutoLatheBeam.
            this.autoLatheNode.Checked = !this.autoLatheNode.Checked;
            gAutoLatheNode = this.autoLatheNode.Checked;
            this.SaveCheckedState(this.autoLatheNode);
        }

        private void autoLatheBeam_Click(object sender, EventArgs e)
        {
            this.autoLatheBeam.Checked = !this.autoLatheBeam.Checked;
            gAutoLatheBeam = this.autoLatheBeam.Checked;
            this.SaveCheckedState(this.autoLatheBeam);
        }

        /// <summary>
        /// Performs all the lengthy task, before executing any
        /// displays where results would be needed.
        /// </summary>
        public bool RecalculateImmediateBlocking()
        {
            // Runs the capacity update synchronously. Single-threaded mode is forced and the idle
            // timer stopped for the duration, and both are put back on each exit. A pending
            // tRequestPoleInfoUpdate is cleared and not restored.
            bool savedSingle = cSingleThreadedMode;
            cSingleThreadedMode = true;
            tRequestPoleInfoUpdate = false;

            bool savedTimerState = idleTimer.Enabled;
            idleTimer.Stop();
            bool savedTimerLock = cIdleTimerLocked;

            // If DuplicateLoadCases(false) reports duplicates, the method returns false without
            // updating. The timer lock has not been touched yet, so it needs no restore.
            if (this.DuplicateLoadCases(false))
            {
                //no reason to update everything just to pop-up warning message
                idleTimer.Enabled = savedTimerState;
                cSingleThreadedMode = savedSingle;
                return false;
            }

            // cIdleTimerLocked stays true during UpdateCapacitySummaryBlocking. It is then reset
            // to its earlier value rather than to false, so a lock held by an outer caller
            // survives.
            cIdleTimerLocked = true;
            UpdateCapacitySummaryBlocking();
            cIdleTimerLocked = savedTimerLock;
            idleTimer.Enabled = savedTimerState;

            cSingleThreadedMode = savedSingle;
            return true;
        }

        private TreeNode FindTreeNode(PPLElement pElem, TreeNodeCollection pNodes)
        {
            // Depth-first search for the node whose Tag equals pElem by ==, checking each node
            // before its subtree. It returns null when there is no match. Each Tag is cast to
            // PPLElement, so any tag of another type throws InvalidCastException.
            foreach (TreeNode node in pNodes)
            {
                if ((PPLElement)node.Tag == pElem)
                {
                    return node;
                }
                TreeNode retVal = FindTreeNode(pElem, node.Nodes);
                if (retVal != null)
                {
                    return retVal;
                }
            }
            return null;
        }

        public PPLElement FindElementContainingHitGeometry(PPLElement pElement, GeometryModel3D pHitGeometry)
        {
            // Finds the element whose DisplayedGeometries holds the hit 3D geometry, searching
            // pre-order from pElement. An element is checked before its children and the first
            // match wins. A null element or geometry gives null.
            if (pElement == null)
            {
                return null;
            }

            if (pHitGeometry == null)
            {
                return null;
            }

            if (pElement.DisplayedGeometries.Contains(pHitGeometry))
            {
                return pElement;
            }

            foreach (PPLElement child in pElement.Children)
            {
                PPLElement node = this.FindElementContainingHitGeometry(child, pHitGeometry);
                if (node != null)
                {
                    return node;
                }
            }
            return null;
        }

        public PPLElement FindElementByGuid(Guid pGuid, PPLElement pElement)
        {
            // The same pre-order search, matching by Guid; the first match in tree order is
            // returned.
            if (pElement == null)
            {
                return null;
            }

            if (pElement.Guid == pGuid)
            {
                return pElement;
            }

            foreach (PPLElement child in pElement.Children)
            {
                PPLElement node = this.FindElementByGuid(pGuid, child);
                if (node != null)
                {
                    return node;
                }
            }
            return null;
        }

        private void cInventory_AfterSelect(object sender, TreeViewEventArgs e)
        {
            this.HilightSelection();
        }

        public void HilightSelection()
        {
            // Mirrors the inventory tree selection into the cDEP grid panel and the element
            // highlights. Nothing happens without a ground line. With no selection, only the
            // ground line highlight is cleared.
            if (this.cInventory == null)
            {
                return;
            }

            try
            {
                if (cCurrentGroundlineElement == null)
                {
                    return;
                }

                if (this.cInventory.obravoTreeBase1.SelectedNodes == null)
                {
                    cCurrentGroundlineElement.HighlightElement(false, true);
                    return;
                }

                PPLElementCollection elements = new PPLElementCollection();
                foreach (System.Windows.Forms.TreeNode node in this.cInventory.obravoTreeBase1.SelectedNodes)
                {
                    if (node.Tag != null && node.Tag is PPLElement)
                    {
                        PPLElement elem = (PPLElement)node.Tag;
                        elements.Add(elem);
                    }
                }

                // When the panel already shows exactly the selected elements (same count, each one
                // contained), the method returns without clearing or laying anything out again.
                if (this.cDEP.obravoGridPanel1.cElements.Count == elements.Count)
                {
                    bool lAllElementsAlreadyDisplayed = true;
                    foreach (PPLElement elem in elements)
                    {
                        if (!this.cDEP.obravoGridPanel1.cElements.Contains(elem))
                        {
                            lAllElementsAlreadyDisplayed = false;
                            break;
                        }
                    }
                    if (lAllElementsAlreadyDisplayed)
                    {
                        return;
                    }
                }

                // The ground line's highlight is switched off before the selected elements are
                // switched on, and the panel is emptied before they are added back. Elements no
                // longer selected therefore lose both their highlight and their grid.
                cCurrentGroundlineElement.HighlightElement(false, true);

                this.cDEP.SuspendLayout();
                this.cDEP.obravoGridPanel1.SuspendLayout();
                this.cDEP.obravoGridPanel1.Clear();

                foreach (PPLElement elem in elements)
                {
                    elem.HighlightElement(true, false);
                    // cModel is set before each AddToDEP call, so every element is added against
                    // the current schema model.
                    this.cDEP.obravoGridPanel1.cModel = cSchema.Model;
                    elem.AddToDEP(this.cDEP.obravoGridPanel1, false);
                }

                this.cInventory.obravoTreeBase1.Invalidate();
                this.cInventory.obravoTreeBase1.Update();
                // Grids are laid out and the 2D displays rebuilt while layout is still suspended;
                // both Resume calls then run in reverse order of the Suspend calls.
                this.cDEP.obravoGridPanel1.LayoutGrids();
                this.Rebuild2DDisplays();
                this.cDEP.obravoGridPanel1.ResumeLayout();
                this.cDEP.ResumeLayout();
            }
            catch (Exception error)
            {
                LogException(error);
            }
        }

        public void ForceReloadDEP()
        {
            // Like HilightSelection, but it always rebuilds. In catalog maintenance mode it takes
            // the selection from the first catalog tree with a selected node. Catalog folders are
            // left out of the panel. For a catalog source the ground line highlight is kept and
            // the 2D displays are not rebuilt. There is no catch here, so exceptions reach the
            // caller.
            if (this.cInventory == null)
            {
                return;
            }

            PPLTreeBase plplTreeBase = null;
            bool lFromCatalogManager = false;
            if (this.catalogMaintenanceModeToolStripMenuItem.Checked)
            {
                foreach (PPLCatalogManager.CatalogDefinition cat in this.cCatalogManager.cCatalogs)
                {
                    if (cat.cCatalog.pplTreeBase1.SelectedNode != null)
                    {
                        plplTreeBase = cat.cCatalog.pplTreeBase1;
                        lFromCatalogManager = true;
                        break;
                    }
                }
                // In maintenance mode with no catalog selection, the panel is left as it is.
                if (plplTreeBase == null)
                {
                    return;
                }
            }
            else
            {
                if (cCurrentGroundlineElement == null)
                {
                    return;
                }

                // With no inventory selection, only the ground line highlight is cleared and the
                // panel keeps its contents.
                if (this.cInventory.obravoTreeBase1.SelectedNodes == null)
                {
                    cCurrentGroundlineElement.HighlightElement(false, true);
                    return;
                }
                plplTreeBase = this.cInventory.obravoTreeBase1;
            }

            PPLElementCollection elements = new PPLElementCollection();
            foreach (System.Windows.Forms.TreeNode node in plplTreeBase.SelectedNodes)
            {
                if (node.Tag != null && node.Tag is PPLElement && !(node.Tag is PPLCatalogFolder)) // Do not display PPLCatalogFolders in DataExchangePane
                {
                    PPLElement elem = (PPLElement)node.Tag;
                    elements.Add(elem);
                }
            }

            if (!lFromCatalogManager)
            {
                cCurrentGroundlineElement.HighlightElement(false, true);
            }

            this.cDEP.SuspendLayout();
            this.cDEP.obravoGridPanel1.SuspendLayout();
            this.cDEP.obravoGridPanel1.Clear();

            foreach (PPLElement elem in elements)
            {
                elem.HighlightElement(true, false);
                this.cDEP.obravoGridPanel1.cModel = cSchema.Model;
                elem.AddToDEP(this.cDEP.obravoGridPanel1, false);
            }

            plplTreeBase.Invalidate();
            plplTreeBase.Update();
            this.cDEP.obravoGridPanel1.LayoutGrids();

            if (!lFromCatalogManager)
            {
                this.Rebuild2DDisplays();
            }
            
            this.cDEP.obravoGridPanel1.ResumeLayout();
            this.cDEP.ResumeLayout();
        }

        public void RebuildAllDisplays()
        {
            // Full refresh. It empties the ground line's element list, rebuilds the inventory
            // tree, then the 3D scene and the 2D displays, forcing collections before and after.
            // The inventory comes first because Rebuild3DDisplay reads its filter button.
            if (this.cInventory == null)
            {
                return;
            }

            try
            {
                if (cCurrentGroundlineElement != null)
                {
                    // A failure while clearing the list is logged and the rebuild still goes on.
                    cCurrentGroundlineElement.GetElementList().Clear();
                }
            }
            catch (Exception error)
            {
                LogException(error);
            }
            GC.Collect();
            GC.WaitForPendingFinalizers();

            this.cInventory.Rebuild();

            this.Rebuild3DDisplay();
            this.DoRebuildDisplays();
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        public void Rebuild3DDisplay()
        {
            // Points the 3D view at the current ground line while holding a lock on that object,
            // so other code locking the same ground line waits until it is done.
            if (this.cInventory == null)
            {
                return;
            }

            if (cCurrentGroundlineElement != null)
            {
                lock (cCurrentGroundlineElement)
                {
                    try
                    {
                        GC.Collect();
                        GC.WaitForPendingFinalizers();

                        // The filter flag is reset and the filter reapplied from the toolbar
                        // button before the scene is set; SignalFilter is sent after the scene is
                        // assigned.
                        PPLElement.FilterAppliedToAnyElement = false;

                        this.cInventory.SetFilter(this.cInventory.toolStripButtonFilter.Checked);
                        this.c3DView.pole3Dview1.SceneToRender = cCurrentGroundlineElement;

                        this.cInventory.SignalFilter();
                        GC.Collect();
                        GC.WaitForPendingFinalizers();
                    }
                    catch (Exception error)
                    {
                        LogException(error);
                    }
                }
            }
        }

        public void ClearAllDisplays()
        {
            // Swaps in a new empty PPLGroundLine, rebuilds everything so the displays show
            // nothing, then puts the original reference back. The model is kept, but the displays
            // stay empty until the next rebuild.
            if (this.cInventory == null)
            {
                return;
            }
            GC.Collect();
            GC.WaitForPendingFinalizers();

            PPLGroundLine grndLn = cCurrentGroundlineElement;

            cCurrentGroundlineElement = new PPLGroundLine(cSchema);
            this.RebuildAllDisplays();

            cCurrentGroundlineElement = grndLn;
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        public void Rebuild2DDisplays()
        {
            // A 2D-only refresh through DoRebuildDisplays, skipped when no inventory exists.
            if (this.cInventory == null)
            {
                return;
            }
            this.DoRebuildDisplays();
        }
    }
}
