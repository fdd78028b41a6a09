/*
 * Keeps a list of catalog definitions, each pairing a catalog window with a folder element tree
 * read from an XML catalog file and a text file of expanded node GUIDs. At start-up
 * BuildCatalogForms reads the definitions from the current user's registry, writing a User and a
 * Master default first if the key is absent. LoadCatalogs then loads each file, on the calling
 * thread or on a new one, and DisplayCatalog fills the tree view on the UI thread. SaveCatalogs
 * writes the expansion state on each call, and writes the catalog XML only when it has changed or
 * a save is forced, through a temp file and a rotating backup folder. When the static
 * gExternalCatalogDataSource flag is set, registry access is skipped and catalog contents arrive
 * through SetExternalCatalogContents instead.
 */
using System;
using System.IO;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Threading;
using System.Text;

namespace LanlaNex
{
    public class PPLCatalogManager
    {
        /// <summary>
        /// Holds one catalog: its display name, the form that shows it and the root folder element
        /// parsed from its file. cCatalogLoaded decides whether DisplayCatalog draws the tree or an
        /// error display. DoLoadCatalog sets it false when it starts and true only after the whole
        /// load has finished; SetExternalCatalogContents also sets it true.
        /// </summary>
        public class CatalogDefinition
        {
            private PPLMain cPPLMain;
            /// <summary>
            /// Replaced by the registry value or assigned directly. It is also the text
            /// SelectAndShow matches when a menu item is clicked, so with two catalogs of the same
            /// name only the first is ever found.
            /// </summary>
            public string            cName = "Catalog";
            /// <summary>
            /// Null until LoadFromRegistry or the caller assigns a form; most members of this class
            /// dereference it without a check.
            /// </summary>
            public PPLCatalogForm    cCatalog;
            public PPLCatalogFolder  cPPLCatalogFolderElement;

            private bool cCatalogLoaded;

            public CatalogDefinition(PPLMain pPPLMain)
            {
                cPPLMain = pPPLMain;
            }

            public void UpdateButtons()
            {
                cCatalog.UpdateButtons();
            }

            public void Rebuild()
            {
                cCatalog.Rebuild();
            }

            public PPLGroundLine CurrentGroundline
            {
                set { cCatalog.CurrentGroundline = value; }
            }

            public void SaveExpansionState()
            {
                cCatalog.SaveExpansionState();
            }

            public bool Loaded()
            {
                return cCatalogLoaded;
            }

            /// <summary>
            /// Writes the four values that LoadFromRegistry reads back from the same key. Type is
            /// stored as the enum member's name so that Enum.Parse can restore it. With an external
            /// data source nothing is written.
            /// </summary>
            public void SaveToRegistry(string pRoot)
            {
                if (gExternalCatalogDataSource) return;
                PPLMain.PPLRegistry.RegistryKey lRegKey = PPLMain.PPLRegistry.Registry.CurrentUser.CreateSubKey(pRoot);
                lRegKey.SetValue("Name", cName);
                lRegKey.SetValue("CatalogPath", cCatalog.cCatalogPath);
                lRegKey.SetValue("ExpansionStatePath", cCatalog.cExpansionStatePath);
                lRegKey.SetValue("Type", cCatalog.cCatalogType.ToString());
            }

            /// <summary>
            /// Returns true when the key exists and every value parses. A missing key returns
            /// false. A missing value makes GetValue return null, whose ToString throws; the
            /// exception is logged and false is returned. With an external data source it reports
            /// success without reading the registry or creating a form.
            /// </summary>
            public bool LoadFromRegistry(string pRoot, int pIndex)
            {
                if (gExternalCatalogDataSource) return true;

                try
                {
                    PPLMain.PPLRegistry.RegistryKey lRegKey = PPLMain.PPLRegistry.Registry.CurrentUser.OpenSubKey(pRoot);
                    if (lRegKey != null)
                    {
                        cName = lRegKey.GetValue("Name").ToString();
                        // Each successful read creates a new form, replacing any earlier one held
                        // in cCatalog.
                        cCatalog = new PPLCatalogForm(cPPLMain);
                        cCatalog.cCatalogPath = lRegKey.GetValue("CatalogPath").ToString();
                        cCatalog.cExpansionStatePath = lRegKey.GetValue("ExpansionStatePath").ToString();
                        cCatalog.Name = cName;
                        cCatalog.Text = cName;
                        cCatalog.TabText = cName;
                        // Only one byte of this GUID comes from pIndex, so each catalog position
                        // yields the same GUID on every run. BuildCatalogForms passes 1, 2, 3 and
                        // so on.
                        cCatalog.cGuid = new Guid(0xfa496a7b, 0xef5d, 0x455e, (Byte)pIndex, 0x32, 0x08, 0x9a, 0x49, 0x58, 0x40, 0x3b);
                        // Enum.Parse throws on a name that is not a CATALOG_TYPE member; the catch
                        // below logs it and the method returns false.
                        cCatalog.cCatalogType = (PPLCatalogForm.CATALOG_TYPE)Enum.Parse(typeof(PPLCatalogForm.CATALOG_TYPE),lRegKey.GetValue("Type").ToString());
                        return true;
                    }
                }
                catch (Exception lException)
                {
                    PPLMain.LogException(lException);
                }
                return false;
            }

            /// <summary>
            /// With pBlocking true the load has finished before this returns. Otherwise
            /// DoLoadCatalog runs on a new thread with no join, and callers learn that it has
            /// completed only through Loaded or CatalogsLoaded.
            /// </summary>
            public void LoadCatalog(bool pBlocking)
            {
                if (pBlocking)
                {
                    DoLoadCatalog();
                    return;
                }

                Thread lLoadThread;
                lLoadThread = new Thread(new ThreadStart(DoLoadCatalog));
                lLoadThread.Start();
            }

            /// <summary>
            /// Takes effect only in external mode. It marks the catalog loaded without reading any
            /// file, so the next DisplayCatalog shows the supplied folder.
            /// </summary>
            public void SetExternalCatalogContents(PPLCatalogFolder catalogFolder)
            {
                if (!gExternalCatalogDataSource) return;
                cPPLCatalogFolderElement = catalogFolder;
                cCatalogLoaded = true;
            }

            // this method only displays whatever cPPLCatalogFolderElement currently has loaded
            // which is either loaded from a local cat file, or from an external catalog source
            private void DisplayCatalog()
            {
                // When called from the loader thread, the call is posted with BeginInvoke to the
                // thread that owns the tree, and this invocation returns at once. The rebuild then
                // runs later on the UI thread.
                if (cCatalog.pplTreeBase1.InvokeRequired)
                {
                    cCatalog.pplTreeBase1.BeginInvoke(new DisplayCatalogDelegate(DisplayCatalog));
                    return;
                }
                // BeginUpdate and EndUpdate bracket the rebuild so the tree repaints once; the
                // error branch below calls EndUpdate itself before it returns early.
                cCatalog.pplTreeBase1.BeginUpdate();
                cCatalog.pplTreeBase1.Nodes.Clear();

                // On a failed load the tree turns pink and shows two text nodes. The image lists
                // are removed and the draw mode is set to Normal, so those nodes appear as plain
                // text.
                if (cCatalogLoaded == false)
                {
                    cCatalog.pplTreeBase1.BackColor = Color.Pink;
                    cCatalog.pplTreeBase1.ImageList = null;
                    cCatalog.pplTreeBase1.StateImageList = null;
                    cCatalog.pplTreeBase1.DrawMode = TreeViewDrawMode.Normal;
                    cCatalog.pplTreeBase1.Nodes.Add("** ERROR LOADING CATALOG");
                    cCatalog.pplTreeBase1.Nodes.Add("** FILE NOT ACCESSIBLE?");
                    cCatalog.pplTreeBase1.EndUpdate();
                    cCatalog.pplTreeBase1.Invalidate();
                    return;
                }

                // The nodes are built under a throwaway parent first and then moved one at a time
                // into the tree, after icons and saved expansion have been applied to each.
                TreeNode lParentNode = new TreeNode();
                cCatalog.cRootElement = (PPLElement)cPPLCatalogFolderElement;
                cPPLCatalogFolderElement.BuildTreeView(lParentNode.Nodes, PPLElement.DISPLAY_NAME_MODE.CATALOG, cPPLMain);

                foreach (TreeNode lNode in lParentNode.Nodes)
                {
                    cCatalog.SetIcons(lNode);
                    cCatalog.RestoreExpansionState(lNode);
                    cCatalog.pplTreeBase1.Nodes.Add(lNode);
                }

                cCatalog.pplTreeBase1.EndUpdate();
                cCatalog.pplTreeBase1.Invalidate();

                // Runs only after a successful display; the error branch returns before reaching
                // it.
                cCatalog.WarnCatalogSize();

            }

            public void RebuildDisplay()
            {
                DisplayCatalog();
            }

            /// <summary>
            /// Reads the catalog file into a new PPLCatalogFolder in stages: XML into a
            /// PPLSerializer, the serializer into the folder, then the saved expansion state, then
            /// master or user marking. A missing file or a failure in either of the first two
            /// stages leaves cCatalogLoaded false. Failures in the expansion and marking stages are
            /// only logged, and the catalog still counts as loaded. Each exit from the method calls
            /// DisplayCatalog.
            /// </summary>
            private void DoLoadCatalog()
            {
                cCatalogLoaded = false;

                try
                {
                    string lCatalogFilename = cCatalog.cCatalogPath;
                    string lExpStateFilename = cCatalog.cExpansionStatePath;

                    // A new empty folder is created before the file check, so a missing file
                    // leaves this empty folder in place rather than the previous contents.
                    cPPLCatalogFolderElement = new PPLCatalogFolder(cPPLMain.cSchema);
                    if (File.Exists(lCatalogFilename) == false)
                    {
                        cCatalogLoaded = false;
                        DisplayCatalog();
                        return;
                    }
                    else
                    {
                        PPLSerializer lLoadSerializer = new PPLSerializer("");
                        try
                        {
                            using (XmlTextReader lLoadsReader = new XmlTextReader(lCatalogFilename))
                            {
                                // With no resolver, the reader does not fetch external resources
                                // such as DTDs while parsing.
                                lLoadsReader.XmlResolver = null;
                                // Skips the declaration, whitespace and comments up to the first
                                // element, which must be named PPL; running out of input throws.
                                while (lLoadsReader.NodeType != XmlNodeType.Element)
                                    if (!lLoadsReader.Read())
                                        throw new Exception("Unexpected end of XML");
                                if (lLoadsReader.Name != "PPL") { throw new Exception("Expected \"PPL\" found \"" + lLoadsReader.Name + "\""); };
                                // Steps past the PPL start tag and searches again for the next
                                // element. That element's name must start with PPL and contain
                                // Catalog, as the PPLCatalog element written by CreateBlankCatalog
                                // does. The reader is left on that element for LoadFromXMLstream.
                                lLoadsReader.Read();
                                while (lLoadsReader.NodeType != XmlNodeType.Element)
                                    if (!lLoadsReader.Read())
                                        throw new Exception("Unexpected end of XML");
                                if (!lLoadsReader.Name.StartsWith("PPL") || !lLoadsReader.Name.Contains("Catalog")) { throw new Exception("Expected \"PPLCatalog\" found \"" + lLoadsReader.Name + "\""); };
                                lLoadSerializer.LoadFromXMLstream(lLoadsReader);
                                lLoadsReader.Close();
                            }
                        }
                        catch (Exception lCatalogLoadException)
                        {
                            PPLMain.DebugFail("Error loading catalog from XML:" + Environment.NewLine + lCatalogLoadException.Message + Environment.NewLine + Environment.NewLine + lCatalogFilename, "DoLoadCatalog", 196);
                            cCatalogLoaded = false;
                            DisplayCatalog();
                            return;
                        }

                        try
                        {
                            // The folder reads its contents from the loaded serializer; Clear then
                            // drops the intermediate data.
                            cPPLCatalogFolderElement.Serialize(lLoadSerializer);
                            lLoadSerializer.Clear();
                        }
                        catch (Exception lCatalogSerializeException)
                        {
                            PPLMain.DebugFail("Error restoring catalog:" + Environment.NewLine + lCatalogSerializeException.Message + Environment.NewLine + Environment.NewLine + lCatalogFilename, "DoLoadCatalog", 210);
                            cCatalogLoaded = false;
                            DisplayCatalog();
                            return;
                        }

                        // All nodes are collapsed first so that only the GUIDs listed in the
                        // expansion file end up expanded.
                        cPPLCatalogFolderElement.CollapseTreeState();

                        try
                        {
                            List<Guid> lExpandedIDs = new List<Guid>();
                            // The file holds one GUID per line, as SaveCatalog writes it. A line
                            // that is not a valid GUID is logged and skipped. A missing file
                            // leaves every node collapsed.
                            if (File.Exists(lExpStateFilename))
                            {
                                // We can live without the expansion state
                                using (StreamReader lReader = new StreamReader(lExpStateFilename))
                                {
                                    string lLine = lReader.ReadLine();
                                    while (lLine != null)
                                    {
                                        try
                                        {
                                            Guid lID = new Guid(lLine);
                                            lExpandedIDs.Add(lID);
                                        }
                                        catch (Exception lException)
                                        {
                                            PPLMain.LogException(lException);
                                        }

                                        lLine = lReader.ReadLine();
                                    }
                                    lReader.Close();
                                }
                            }
                            cPPLCatalogFolderElement.RestoreTreeState(ref lExpandedIDs);
                        }
                        catch (Exception lException)
                        {
                            PPLMain.LogException(lException);
                        }

                        try
                        {
                            // The type read from the registry decides whether the loaded tree is
                            // marked as master or as user contents.
                            if (cCatalog.cCatalogType == PPLCatalogForm.CATALOG_TYPE.MASTER)
                            {
                                cPPLCatalogFolderElement.MakeMaster();
                            }
                            else
                            {
                                cPPLCatalogFolderElement.MakeUser();
                            }
                        }
                        catch (Exception lException)
                        {
                            PPLMain.LogException(lException);

                        }
                    }

                }
                catch (Exception lException)
                {
                    PPLMain.LogException(lException);
                    cCatalogLoaded = false;
                    DisplayCatalog();
                    return;
                }

                // The collection finishes before cCatalogLoaded is set, so Loaded keeps returning
                // false until it is done.
                GC.Collect();
                GC.WaitForPendingFinalizers();

                cCatalogLoaded = true;

                DisplayCatalog();

            }

            /// <summary>
            /// Does nothing for a catalog that has not loaded. The expansion state is written on
            /// every call, but the XML is written only when the folder reports a change or
            /// pForceSave is true. A normal save first copies the current file into a CatalogBackup
            /// subfolder; a forced save skips the backup.
            /// </summary>
            public void SaveCatalog(bool pForceSave)
            {
                if (cCatalogLoaded == false) return;

                cCatalog.SaveExpansionState();

                string lCatalogFilename = cCatalog.cCatalogPath;
                string lExpStateFilename = cCatalog.cExpansionStatePath;

                try
                {
                    List<Guid> lExpandedIDs = new List<Guid>();
                    // The expanded GUIDs are gathered first because CollapseTreeState, called
                    // next, clears the expansion flags in the folder tree.
                    cPPLCatalogFolderElement.SaveTreeState(ref lExpandedIDs);

                    cPPLCatalogFolderElement.CollapseTreeState();

                    // A failed delete is only logged; the StreamWriter below creates or overwrites
                    // the file anyway, so the whole list is written afresh on each save.
                    try { PPLMain.FileDelete(lExpStateFilename); }
                    catch (Exception lException) { PPLMain.LogException(lException); }
                    using (StreamWriter lWriter = new StreamWriter(lExpStateFilename))
                    {
                        foreach (Guid lID in lExpandedIDs)
                        {
                            lWriter.WriteLine(lID.ToString());

                        }
                        lWriter.Close();
                    }
                }
                catch (Exception lException)
                {
                    PPLMain.LogException(lException);
                }

                if ((cPPLCatalogFolderElement.HasChanged == true) || (pForceSave == true))
                {
                    try
                    {
                        // The root name PPLCatalog matches the element that DoLoadCatalog looks
                        // for inside PPL.
                        PPLSerializer lSaveSerializer = new PPLSerializer("PPLCatalog");
                        cPPLCatalogFolderElement.Serialize(lSaveSerializer);

                        if (pForceSave == false)
                        {
                            //Time to create a backup folder

                            try
                            {
                                // The backup path has the form <catalog
                                // dir>\CatalogBackup\<catalog file
                                // name>.MM_dd_yyyy_HH_mm_ss.Backup, so two saves within the same
                                // second overwrite the same backup file.
                                string lDir = Path.GetDirectoryName(lCatalogFilename);
                                string lCatBackBaseFilename = lDir + "\\CatalogBackup\\";
                                lCatBackBaseFilename += Path.GetFileName(lCatalogFilename);
                                string lBackupName = lCatBackBaseFilename + "." + DateTime.Now.ToString("MM_dd_yyyy_HH_mm_ss") + ".Backup";

                                // Backup name
                                try { Directory.CreateDirectory(Path.GetDirectoryName(lBackupName)); }
                                catch (Exception lException) { PPLMain.LogException(lException); }


                                // Copy catalogFile to backup folder
                                File.Copy(lCatalogFilename, lBackupName, true);

                                // Clean up backup folder, keep up to 10 backup files.
                                DirectoryInfo lBackupInfo = new DirectoryInfo(Path.GetDirectoryName(lCatBackBaseFilename));
                                // Every catalog stored in the same folder shares this backup
                                // directory and pattern, so the limit of 10 applies to all of them
                                // together. For example, with 13 files the 3 oldest are deleted. A
                                // delete that fails is logged without stopping the others.
                                FileInfo[] lBackups = lBackupInfo.GetFiles("*.Backup");
                                if (lBackups.Length > 10)
                                {
                                    // Ascending creation time puts the oldest files at indexes 0
                                    // through Length minus 11, which the loop below removes.
                                    Array.Sort(lBackups, (i1, i2) => i1.CreationTime.CompareTo(i2.CreationTime));
                                    for (int ii = 0; ii < (lBackups.Length - 10); ii++)
                                    {
                                        try
                                        {
                                            lBackups[ii].Delete();
                                        }
                                        catch (Exception lException)
                                        {
                                            PPLMain.LogException(lException);
                                        }
                                    }
                                }

                            }
                            catch (Exception lException)
                            {
                                PPLMain.LogException(lException);
                            }
                        }


                        // Save the original in case anything goes wrong
                        try { PPLMain.FileDelete(lCatalogFilename + ".temp"); }
                        catch (Exception lException) { PPLMain.LogException(lException); }
                        try
                        {
                            // The new XML goes to a .temp file first, and the real file is
                            // replaced only once that write has completed. An exception while
                            // writing therefore leaves the existing catalog untouched.
                            XmlTextWriter lWriter = new XmlTextWriter(lCatalogFilename + ".temp", Encoding.UTF8);
                            lWriter.Formatting = Formatting.Indented;
                            lWriter.WriteStartDocument();
                            lWriter.WriteStartElement("PPL");
                            lSaveSerializer.SaveToXMLstream(lWriter);
                            lWriter.WriteEndElement();
                            lWriter.WriteEndDocument();
                            lWriter.Close();

                            try
                            {
                                // Setting the attributes to Normal clears any read-only flag, so
                                // the copy over the file can succeed.
                                if (File.Exists(lCatalogFilename)) File.SetAttributes(lCatalogFilename, FileAttributes.Normal);
                            }
                            catch (Exception lException)
                            {
                                PPLMain.LogException(lException);
                            }
                            // A copy of the current file is kept as .orig while the temp file is
                            // copied over it. The .orig copy is deleted only after the replacement
                            // succeeds, so it stays on disk if the replacement throws.
                            File.Copy(lCatalogFilename, lCatalogFilename + ".orig", true);
                            File.Copy(lCatalogFilename + ".temp", lCatalogFilename, true);
                            PPLMain.FileDelete(lCatalogFilename + ".orig");
                        }
                        catch (Exception lException)
                        {
                            PPLMain.LogException(lException);
                        }

                        // Remove the temp file
                        try { PPLMain.FileDelete(lCatalogFilename + ".temp"); }
                        catch (Exception lException) { PPLMain.LogException(lException); }
                    }
                    catch (Exception lException)
                    {
                        PPLMain.LogException(lException);
                    }
                }
            }

            /// <summary>
            /// Forwards to the folder; cPPLCatalogFolderElement stays null until a load has run or
            /// SetExternalCatalogContents has been called.
            /// </summary>
            public void ResetHasChanged()
            {
                cPPLCatalogFolderElement.ResetHasChanged();
            }

            /// <summary>
            /// Used by DisplayCatalog to post itself to the tree's UI thread.
            /// </summary>
            private delegate void DisplayCatalogDelegate();


        }

        /// <summary>
        /// Static, so a single setting covers every manager and definition. When true, registry
        /// reads and writes are skipped and contents come from SetExternalCatalogContents.
        /// </summary>
        public static bool gExternalCatalogDataSource = false;

        private PPLMain cPPLMain;

        /// <summary>
        /// Position in this list matches the registry numbering Catalog1 to CatalogN that
        /// SaveCatalogDefinitions writes. It also sets the order of the menus built by
        /// LoadCatalogs.
        /// </summary>
        public List<CatalogDefinition> cCatalogs = new List<CatalogDefinition>();

        public ImageList ImageList
        {
            get { return cPPLMain.IconImageList; }
        }

        public PPLCatalogManager(PPLMain pPPLMain)
        {
            cPPLMain = pPPLMain;
        }

        public void AddCatalog(string pAddCatpath)
        {
            EditCatalogs(pAddCatpath);
        }

        public DialogResult ManageCatalogs()
        {
            return EditCatalogs(null);
        }

        /// <summary>
        /// ManageCatalogs passes null, and AddCatalog passes a path; either way the modal dialog's
        /// result is returned.
        /// </summary>
        private DialogResult EditCatalogs(String pAddCatpath)
        {
            using (CatalogMaintenanceForm lCatManager = new CatalogMaintenanceForm(pAddCatpath))
            {
                cPPLMain.SetToolFormPosition(lCatManager, true);
                return lCatManager.ShowDialog();
            }
        }

        /// <summary>
        /// Reads CatalogCount and then subkeys Catalog1 to CatalogN; the catalog number also seeds
        /// each form's GUID. A definition that fails to load is reported and skipped, so later
        /// entries move up one place in cCatalogs. The assert expects cCatalogs to be empty when
        /// this is called.
        /// </summary>
        public void BuildCatalogForms()
        {
            if (gExternalCatalogDataSource) return;

            String lRegKeyString = PPLMain.cRegistryBase + "Catalogs";
            PPLMain.PPLRegistry.RegistryKey lRegKey = PPLMain.PPLRegistry.Registry.CurrentUser.OpenSubKey(lRegKeyString);

            // Check for first time start-up, if the Catalogs key doesn't exist in registry, then use the default catalog

            if (lRegKey == null)
            {
                // On first start the defaults are written to the registry and the key is reopened.
                // CreateDefaultCatalogEntries has already cleared cCatalogs, so the loop below
                // rebuilds the list from the registry without duplicates.
                CreateDefaultCatalogEntries();
                lRegKey = PPLMain.PPLRegistry.Registry.CurrentUser.OpenSubKey(lRegKeyString);
                if (lRegKey == null)
                {
                    PPLMessageBox.Show("There was a problem creating the catalogs, please contact support.");
                    return;
                }
            }

            // If the CatalogCount value is missing, GetValue returns null and Convert.ToInt32
            // turns that into 0, so the warning is shown.
            int lCount = Convert.ToInt32(lRegKey.GetValue("CatalogCount"));
            if (lCount == 0) PPLMessageBox.Show("Warning!  No catalogs defined.");
            PPLMain.DebugAssert(cCatalogs.Count == 0, "Catalogs already loaded", "BuildCatalogForms", 477);
            for (int lLoop = 0; lLoop < lCount; lLoop++)
            {
                int lCatalogNumber = lLoop + 1;
                CatalogDefinition lCatalogDefinition = new CatalogDefinition(cPPLMain);
                if (lCatalogDefinition.LoadFromRegistry(lRegKeyString + "\\Catalog" + lCatalogNumber.ToString(), lCatalogNumber))
                {
                    cCatalogs.Add(lCatalogDefinition);
                }
                else
                {
                    PPLMessageBox.Show("Error loading catalog definition " + lCatalogNumber.ToString() + ".");
                }
            }
        }

        /// <summary>
        /// The User catalog file goes under per-user application data and is created blank if it is
        /// missing. The Master catalog goes under common application data and is not created here.
        /// Both expansion-state files go under per-user data. The definitions are saved to the
        /// registry, and the list is then cleared unless an external source is in use.
        /// </summary>
        public void CreateDefaultCatalogEntries()
        {
            CatalogDefinition lUserCatalogDef = new CatalogDefinition(cPPLMain);
            lUserCatalogDef.cName = "User";
            lUserCatalogDef.cCatalog = new PPLCatalogForm(cPPLMain);
            lUserCatalogDef.cCatalog.cCatalogPath = cPPLMain.GetFolderPath(PPLMain.PPLFolder.ApplicationData) + "\\GalrovikPPL\\UserCatalog.pplc";
            lUserCatalogDef.cCatalog.cExpansionStatePath = cPPLMain.GetFolderPath(PPLMain.PPLFolder.ApplicationData) + "\\GalrovikPPL\\UserCatalog.pexp";
            lUserCatalogDef.cCatalog.cCatalogType = PPLCatalogForm.CATALOG_TYPE.USER;
            cCatalogs.Add(lUserCatalogDef);

            if (!File.Exists(lUserCatalogDef.cCatalog.cCatalogPath)) CreateBlankCatalog(lUserCatalogDef.cCatalog.cCatalogPath);

            CatalogDefinition lMasterCatalogDef = new CatalogDefinition(cPPLMain);
            lMasterCatalogDef.cName = "Master";
            lMasterCatalogDef.cCatalog = new PPLCatalogForm(cPPLMain);
            lMasterCatalogDef.cCatalog.cCatalogPath = cPPLMain.GetFolderPath(PPLMain.PPLFolder.CommonApplicationData) + "\\GalrovikPPL\\MasterCatalog.pplc";
            lMasterCatalogDef.cCatalog.cExpansionStatePath = cPPLMain.GetFolderPath(PPLMain.PPLFolder.ApplicationData) + "\\GalrovikPPL\\MasterCatalog.pexp";
            lMasterCatalogDef.cCatalog.cCatalogType = PPLCatalogForm.CATALOG_TYPE.MASTER;
            cCatalogs.Add(lMasterCatalogDef);

            SaveCatalogDefinitions();

            // Force load of the master catalogs if they were missing, can't clear if external source, would lose out registered stuff...
            if (!gExternalCatalogDataSource)
            {
                // BuildCatalogForms reloads the list from the registry after this returns; in
                // external mode the entries are kept, because they cannot be reloaded that way.
                cCatalogs.Clear();
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }

        /// <summary>
        /// Writes a minimal catalog in the layout DoLoadCatalog accepts: a PPL root with a
        /// PPLCatalog child. That child holds a folder name taken from the file name without its
        /// extension, image index 1, a newly generated GUID and an empty child list. For example, a
        /// path ending in UserCatalog.pplc gets the folder name UserCatalog.
        /// </summary>
        public static void CreateBlankCatalog(String pPath)
        {
            // On a first run the catalog folder is not there yet.
            Directory.CreateDirectory(Path.GetDirectoryName(pPath.Replace('\\', Path.DirectorySeparatorChar)));
            using (StreamWriter lWriter = new StreamWriter(pPath))
            {
                lWriter.Write("<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n" +
                              "<PPL>\r\n" +
                              "  <PPLCatalog>\r\n" +
                              "    <ATTRIBUTES>\r\n" +
                              "      <VALUE NAME=\"CatalogFolderName\" TYPE=\"String\">");
                lWriter.Write(Path.GetFileNameWithoutExtension(pPath));
                lWriter.Write("</VALUE>\r\n" +
                              "      <VALUE NAME=\"CatalogImageIndex\" TYPE=\"Int32\">1</VALUE>\r\n" +
                              "      <VALUE NAME=\"Guid\" TYPE=\"String\">");
                Guid lGuid = Guid.NewGuid();
                lWriter.Write(lGuid.ToString());
                lWriter.WriteLine("</VALUE>\r\n" +
                              "      <VALUE NAME=\"TreeNodeExpanded\" TYPE=\"Boolean\">True</VALUE>\r\n" +
                              "    </ATTRIBUTES>\r\n" +
                              "    <PPLChildElements>\r\n" +
                              "    </PPLChildElements>\r\n" +
                              "  </PPLCatalog>\r\n" +
                              "</PPL>");
            }
        }

        /// <summary>
        /// Writes the count first and then each definition to Catalog1 through CatalogN in list
        /// order. Subkeys numbered above the new count are left in place, but BuildCatalogForms
        /// reads only up to CatalogCount.
        /// </summary>
        public void SaveCatalogDefinitions()
        {
            if (gExternalCatalogDataSource) return;

            String lRegKeyString = PPLMain.cRegistryBase + "Catalogs";
            PPLMain.PPLRegistry.RegistryKey lRegKey = PPLMain.PPLRegistry.Registry.CurrentUser.CreateSubKey(lRegKeyString);
            lRegKey.SetValue("CatalogCount", cCatalogs.Count);
            int lIndex = 1;

            foreach (CatalogDefinition lCatalogDefinition in cCatalogs)
            {
                lCatalogDefinition.SaveToRegistry(lRegKeyString + "\\Catalog" + lIndex.ToString());
                lIndex++;
            }
        }

        /// <summary>
        /// Empties each tree view only; the folder elements and the loaded flags are left as they
        /// are.
        /// </summary>
        public void ClearNodes()
        {
            foreach (CatalogDefinition lCatalogDefinition in cCatalogs)
            {
                lCatalogDefinition.cCatalog.pplTreeBase1.Nodes.Clear();
            }
        }

        /// <summary>
        /// Collects the top-level nodes of every catalog of the given type, in list order. These
        /// are the nodes currently displayed in the tree views, so the result is empty before
        /// DisplayCatalog has run.
        /// </summary>
        public List<TreeNode> GetNodes(PPLCatalogForm.CATALOG_TYPE pType)
        {
            List<TreeNode> lNodes = new List<TreeNode>();
            foreach (CatalogDefinition lCatalogDefinition in cCatalogs)
            {
                if (lCatalogDefinition.cCatalog.cCatalogType == pType)
                {
                    foreach (TreeNode lTopNode in lCatalogDefinition.cCatalog.pplTreeBase1.Nodes)
                    {
                        lNodes.Add(lTopNode);
                    }
                }
            }
            return lNodes;
        }

        /// <summary>
        /// Master nodes come first and user nodes after them. GetNodes builds a new list on each
        /// call, so AddRange here does not change what later calls return.
        /// </summary>
        public List<TreeNode> RootNodes
        {
            get
            {
                List<TreeNode> lNodes = MasterNodes;
                lNodes.AddRange(UserNodes);
                return lNodes;
            }
        }

        public List<TreeNode> MasterNodes
        {
            get
            {
                return GetNodes(PPLCatalogForm.CATALOG_TYPE.MASTER);
            }
        }

        public List<TreeNode> UserNodes
        {
            get
            {
                return GetNodes(PPLCatalogForm.CATALOG_TYPE.USER);
            }
        }

        /// <summary>
        /// Returns the first non-null match in list order, so when several catalogs define the key,
        /// the earliest one wins.
        /// </summary>
        public PPLElement GetDefaultElement(string pSchemaKey)
        {
            foreach (CatalogDefinition lCatalogDefinition in cCatalogs)
            {
                PPLElement lDefaultElement = lCatalogDefinition.cCatalog.GetDefaultElement(pSchemaKey);
                if (lDefaultElement != null) return lDefaultElement;
            }

            return null;
        }

        public void Show()
        {
            PPLMain.DebugAssert(false, "Not implemented", "Show", 637);
        }


        public void RebuildDisplay()
        {
            foreach (CatalogDefinition lCatalogDefinition in cCatalogs)
            {
                lCatalogDefinition.RebuildDisplay();
            }
        }

        public void UpdateButtons()
        {
            foreach (CatalogDefinition lCatalogDefinition in cCatalogs)
            {
                lCatalogDefinition.UpdateButtons();
            }
        }

        public void Rebuild()
        {
            foreach (CatalogDefinition lCatalogDefinition in cCatalogs)
            {
                lCatalogDefinition.Rebuild();
            }
        }

        public PPLGroundLine CurrentGroundline
        {
            set
            {
                foreach (CatalogDefinition lCatalogDefinition in cCatalogs)
                {
                    lCatalogDefinition.CurrentGroundline = value;
                }
            }
        }

        public void SaveExpansionState()
        {
            foreach (CatalogDefinition lCatalogDefinition in cCatalogs)
            {
                lCatalogDefinition.SaveExpansionState();
            }
        }

        /// <summary>
        /// Menu ids are offset by 200, so catalog index i has id 200+i, and Cancel has id 0, which
        /// fails the test below. For example, picking the third catalog returns 202 and dumps
        /// cCatalogs[2].
        /// </summary>
        public void DumpSelectedCatalog()
        {
            PPLPopupMenu lMenu = new PPLPopupMenu();
            Point currentPos;
            int lResult;
            for (int lCatalog = 0; lCatalog < cCatalogs.Count; lCatalog++)
            {
                lMenu.AppendString(200 + lCatalog, "&" + cCatalogs[lCatalog].cName);
            }
            lMenu.AppendSeparator();
            lMenu.AppendString(0, "&Cancel");
            currentPos = Cursor.Position;
            lResult = lMenu.TrackPopupMenu(currentPos, cPPLMain);
            lMenu.DestroyMenu();
            if (lResult >= 200)
            {
                cCatalogs[lResult - 200].cCatalog.DumpCatalog();
                PPLMessageBox.Show("Catalog has been dumped to " + Path.GetTempPath() + "<object name>.csv", "Done");
            }
        }

        /// <summary>
        /// Returns true for an empty list. With non-blocking loads it stays false until every
        /// loader thread has set its flag.
        /// </summary>
        public bool CatalogsLoaded()
        {
            foreach (CatalogDefinition lCatalogDefinition in cCatalogs)
            {
                if (!lCatalogDefinition.Loaded()) return false;
            }
            return true;
        }

        /// <summary>
        /// Both menus are cleared and rebuilt on each call, with one item per catalog labelled with
        /// cName in each menu. With pBlocking false, the items are added while the loads may still
        /// be running.
        /// </summary>
        public void LoadCatalogs(bool pBlocking)
        {
            cPPLMain.catalogsToolStripMenuItem.DropDownItems.Clear();
            cPPLMain.expansionStateToolStripMenuItem.DropDownItems.Clear();


            foreach (CatalogDefinition lCatalogDefinition in cCatalogs)
            {
                lCatalogDefinition.LoadCatalog(pBlocking);
                ToolStripMenuItem lCatMenuItem = new ToolStripMenuItem(lCatalogDefinition.cName);
                lCatMenuItem.Enabled = true;
                lCatMenuItem.Click += new EventHandler(catMenu_Click);
                cPPLMain.catalogsToolStripMenuItem.DropDownItems.Add(lCatMenuItem);

                ToolStripMenuItem lExpMenuItem = new ToolStripMenuItem(lCatalogDefinition.cName);
                lExpMenuItem.Enabled = true;
                lExpMenuItem.Click += new EventHandler(expMenu_Click);
                cPPLMain.expansionStateToolStripMenuItem.DropDownItems.Add(lExpMenuItem);

            }
        }

        private void catMenu_Click(object sender, EventArgs e)
        {
            if (sender is ToolStripMenuItem)
            {
                ToolStripMenuItem lMenuItem = sender as ToolStripMenuItem;
                SelectAndShow(lMenuItem.Text, true);
                return;
            }
        }

        private void expMenu_Click(object sender, EventArgs e)
        {
            if (sender is ToolStripMenuItem)
            {
                ToolStripMenuItem lMenuItem = sender as ToolStripMenuItem;
                SelectAndShow(lMenuItem.Text, false);
                return;
            }
        }

        /// <summary>
        /// Matches on the menu text and acts on the first catalog with that name. pCatOrExpansion
        /// true picks the catalog file, and false picks the expansion-state file. If the file
        /// exists, Explorer opens with it selected; otherwise the containing folder is shown.
        /// </summary>
        private void SelectAndShow(String pName, bool pCatOrExpansion)
        {
            foreach (CatalogDefinition lCatalogDefinition in cCatalogs)
            {
                if (pName == lCatalogDefinition.cName)
                {
                    String lFilename = lCatalogDefinition.cCatalog.cCatalogPath;
                    if (!pCatOrExpansion) lFilename = lCatalogDefinition.cCatalog.cExpansionStatePath;
                    if (File.Exists(lFilename))
                    {
                        // Quotes are stripped from the path so it cannot end the quoted argument
                        // early; a path such as C:\x\User.pplc becomes the argument /select,
                        // "C:\x\User.pplc".
                        string lSelectFile = "/select, \"" + lFilename.Replace("\"", "") + "\"";
                        System.Diagnostics.Process.Start("explorer.exe", lSelectFile);
                    }
                    else
                    {
                        cPPLMain.ShowFolderInExplorer(Path.GetDirectoryName(lFilename));
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// Each definition decides for itself whether to write: unloaded catalogs are skipped, and
        /// unchanged ones write only their expansion state unless pForceSave is true.
        /// </summary>
        public void SaveCatalogs(bool pForceSave)
        {
            foreach (CatalogDefinition lCatalogDefinition in cCatalogs)
            {
                lCatalogDefinition.SaveCatalog(pForceSave);
            }
        }

        /// <summary>
        /// Reaches each catalog's folder element, which is null for a definition that has never
        /// been loaded.
        /// </summary>
        public void ResetHasChanged()
        {
            foreach (CatalogDefinition lCatalogDefinition in cCatalogs)
            {
                lCatalogDefinition.ResetHasChanged();
            }
        }

    }
}
