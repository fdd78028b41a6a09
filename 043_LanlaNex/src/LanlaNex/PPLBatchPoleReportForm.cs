/*
 * Lets the user pick pole files and reports, save and reload named report layouts as XML files,
 * and then hands those choices to the main application for batch reporting. On load the form fills
 * the bulk and per-pole report lists from the report catalogue, lists the saved layout files, and
 * shows the pole list. Poles arrive through the Add dialog, drag and drop, or ProcessPole, and are
 * kept in cSelectedFiles, whose order matches the rows of the pole list. LayoutChanged refreshes
 * the button states after each change, except while the shared cRestoring flag is set by
 * RestoreLayout. The print handler copies the selections into public fields and calls
 * DoBatchReport with this form.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Management;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using static LanlaNex.PPLMain;

namespace LanlaNex
{
    public partial class PPLBatchPoleReportForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// The pole list is stored by the batch list box and read and written through it.
        /// RefreshBatchFileList adds one row per entry in the same order, so row i always stands
        /// for cSelectedFiles[i]; the remove handler and the mouse-move tooltip both depend on
        /// that.
        /// </summary>
        public List<FileInfo> cSelectedFiles { get { return cListBoxBatch.cSelectedFiles; } set { cListBoxBatch.cSelectedFiles = value; } }
        /// <summary>
        /// When true, LayoutChanged disables both the Add Poles and Remove Poles buttons.
        /// </summary>
        public bool cDisableAddRemove;
        public string cPrinterName = string.Empty;
        /// <summary>
        /// Filled by the print handler just before DoBatchReport runs: checked bulk reports first,
        /// then checked per-pole reports in their displayed order.
        /// </summary>
        public List<ReportTemplate> cSeletedReports = new List<ReportTemplate>();
        private PPLMain cPPLMain;

        public PPLBatchPoleReportForm(PPLMain pPPLMain)
        {
            cPPLMain = pPPLMain;

            InitializeComponent();
            // Cancel stays the dialog result unless other code changes it.
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            // Both report lists draw their icons from the catalogue manager's shared image list.
            cCheckedListBoxBulkReports.cImageList = cPPLMain.cCatalogManager.ImageList;
            cCheckedListBoxReports.cImageList = cPPLMain.cCatalogManager.ImageList;
        }

        private void PPLBatchPoleReportForm_Load(object sender, EventArgs e)
        {
            // Only the per-pole list can be reordered by dragging; the bulk list keeps the
            // catalogue or layout order.
            cCheckedListBoxBulkReports.cReOrderAllowed = false;

            // Restores the checkbox states that the print handler saved through SaveCheckedState,
            // so the last run's options come back.
            cPPLMain.RestoreCheckedState(batchReportAllLoadcases);
            cPPLMain.RestoreCheckedState(batchReportAllVersions);
            cPPLMain.RestoreCheckedState(batchReportSortFiles);

            // The report lists must be filled before any named layout is restored, because
            // RestoreLayout only rearranges items that are already in the lists.
            LoadReportLists();
            NamedLayoutComboBoxLoad();

            RefreshBatchFileList();
        }

        // Reports
        private void LoadReportLists()
        {
            cCheckedListBoxReports.Items.Clear();
            cCheckedListBoxBulkReports.Items.Clear();

            // Index 1 is "File Per Pole", the default output mode whenever the lists are rebuilt.
            comboPrintToFileMode.SelectedIndex = 1;
            comboPrintToFileMode.Visible = checkBoxPrintToFile.Checked;
            printerSetup.Enabled = !checkBoxPrintToFile.Checked;
            batchReportSortFiles.Visible = checkBoxPrintToFile.Checked;

            // A new PrintDialog's settings name the current default printer. SetPrinter returns
            // early when the name already matches the default, so this call normally only records
            // the name in cPrinterName.
            using (PrintDialog lPD = new System.Windows.Forms.PrintDialog())
            {
                cPrinterName = lPD.PrinterSettings.PrinterName;
                PPLBatchPoleReportForm.SetPrinter(cPrinterName);
            }

            cPPLMain.cReports.BuildReportsList();

            // Filtered reports are skipped. Bulk summary reports always go to the upper list, and
            // any other report goes to the per-pole list only if it supports batch reporting.
            foreach (ReportTemplate lReport in cPPLMain.cReports.cAvailableReports)
            {
                if (!lReport.Filtered)
                {
                    lReport.IsApplicable(cPPLMain, null);

                    if (lReport.Type == ReportTemplate.REPORT_TYPE.BULK_SUMMARY)
                    {
                        cCheckedListBoxBulkReports.Items.Add(lReport);
                    }
                    else if (lReport.BatchReportingSupported)
                    {
                        cCheckedListBoxReports.Items.Add(lReport);
                    }
                }
            }
        }

        private void NamedLayoutComboBoxLoad()
        {
            try
            {
                // The folder is the application-data path followed by cDockingStatesPath. Each
                // *.xml file found there appears in the combo under its file name without the
                // extension.
                string lFolder = cPPLMain.GetFolderPath(PPLMain.PPLFolder.ApplicationDataDockingStates) + cDockingStatesPath;

                if (Directory.Exists(lFolder))
                {
                    string[] lFiles = Directory.GetFiles(lFolder, "*.xml");
                    foreach (string lFileName in lFiles)
                    {
                        namedReportLayoutComboBox.Items.Add(Path.GetFileNameWithoutExtension(lFileName));
                    }
                }
            }
            catch (Exception lEx)
            {
                // Any error is logged and the combo keeps whatever names were already added.
                PPLMain.LogException(lEx);
            }
        }

        private void namedReportLayoutComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A cleared selection disables Delete. There is nothing to restore in that case.
            if (namedReportLayoutComboBox.SelectedIndex < 0)
            {
                namedLayoutDeleteButton.Enabled = false;
                return;
            }
            if (namedReportLayoutComboBox.Items.Count < 1)
            {
                return;
            }

            namedLayoutDeleteButton.Enabled = true;

            // The layout is found by name: the trimmed combo text plus ".xml" in the layout
            // folder. If that file is missing, the lists are left as they are.
            string lConfigPath = cPPLMain.GetFolderPath(PPLMain.PPLFolder.ApplicationDataDockingStates) + cDockingStatesPath + namedReportLayoutComboBox.Text.Trim() + ".xml";

            try
            {
                if (File.Exists(lConfigPath))
                {
                    RestoreLayout(lConfigPath);
                }
            }
            catch (Exception lEx)
            {
                PPLMain.LogException(lEx);
            }

            // Passes false so the refresh does not clear the named-layout combo. Clearing it here
            // would blank the layout that was just chosen.
            LayoutChanged(false);

        }

        /// <summary>
        /// Runs one pole file straight to output: it forces print-to-file, turns off all versions
        /// and all load cases, and picks mode 2 (one PDF). It then calls the print handler
        /// directly, which still returns early if no report is checked in either list.
        /// </summary>
        public void ProcessPole(string pPPLXpath, string pOutPDFpath)
        {
            checkBoxPrintToFile.Checked = true;
            batchReportAllVersions.Checked = false;
            batchReportAllLoadcases.Checked = false;
            comboPrintToFileMode.SelectedIndex = 2; // 2 - One PDF

            cSelectedFiles.Add(new FileInfo(pPPLXpath));
            toolStripButtonPrintBatch_Click(this, new EventArgs());
        }

        // override to return the name of the PDF to be written.
        public virtual string DefinedOutputPath()
        {
            return null;
        }
        public virtual bool SkipPoleOpenClose()
        {
            return false;
        }

        public void RestoreLayout(string pConfigPath)
        {
            // While cRestoring is true, LayoutChanged returns at once, so the ItemCheck events
            // raised by SetItemChecked below neither clear the named-layout combo nor recompute
            // the Print button.
            cRestoring = true;

            try
            {
                // Both lists are copied out and then cleared. Items are rebuilt in the file's
                // order, and each one is matched by its ToString text to a report already in the
                // catalogue.
                List<Object> lBulkReportItems = new List<Object>();
                foreach (Object lItem in cCheckedListBoxBulkReports.Items)
                {
                    lBulkReportItems.Add(lItem);
                }
                cCheckedListBoxBulkReports.Items.Clear();

                List<Object> lReportItems = new List<Object>();
                foreach (Object lItem in cCheckedListBoxReports.Items)
                {
                    lReportItems.Add(lItem);
                }
                cCheckedListBoxReports.Items.Clear();

                XmlDocument lConfigDoc = new XmlDocument();
                lConfigDoc.Load(pConfigPath);

                // The XML declaration and any other top-level node are skipped by the name check;
                // only ReportLayout is read.
                foreach (XmlNode lNodeLayout in lConfigDoc.ChildNodes)
                {
                    if (lNodeLayout.Name == "ReportLayout")
                    {
                        // The option attributes are keyed by each checkbox's Name, the same keys
                        // SaveLayout writes. An attribute that is missing leaves that checkbox
                        // unchanged.
                        XmlAttribute lAttribute = lNodeLayout.Attributes[batchReportSortFiles.Name];
                        if (lAttribute != null)
                        {
                            batchReportSortFiles.Checked = Convert.ToBoolean(lAttribute.Value);
                        }
                        lAttribute = lNodeLayout.Attributes[batchReportAllVersions.Name];
                        if (lAttribute != null)
                        {
                            batchReportAllVersions.Checked = Convert.ToBoolean(lAttribute.Value);
                        }
                        lAttribute = lNodeLayout.Attributes[batchReportAllLoadcases.Name];
                        if (lAttribute != null)
                        {
                            batchReportAllLoadcases.Checked = Convert.ToBoolean(lAttribute.Value);
                        }

                        foreach (XmlNode lNodeList in lNodeLayout.ChildNodes)
                        {
                            if (lNodeList.Name == "BulkReports")
                            {
                                foreach (XmlNode lNode in lNodeList.ChildNodes)
                                {
                                    if (lNode.Name == "BulkReport")
                                    {
                                        XmlElement lElement = (XmlElement)lNode;
                                        string lReportName = lElement.GetAttribute("NAME").ToString();
                                        bool isChecked = Convert.ToBoolean(lElement.GetAttribute("CHECKED").ToString());

                                        // A matched item is taken out of the pool, so a name that
                                        // appears twice in the file is placed only once. A name
                                        // with no matching report is ignored.
                                        for (int i = 0; i < lBulkReportItems.Count; i++)
                                        {
                                            if (lBulkReportItems[i].ToString() == lReportName)
                                            {
                                                int lIndex = cCheckedListBoxBulkReports.Items.Add(lBulkReportItems[i]);
                                                cCheckedListBoxBulkReports.SetItemChecked(lIndex, isChecked);
                                                lBulkReportItems.RemoveAt(i);
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            else if (lNodeList.Name == "PerPoleReports")
                            {
                                foreach (XmlNode lNode in lNodeList.ChildNodes)
                                {
                                    if (lNode.Name == "PerPoleReport")
                                    {
                                        XmlElement lElement = (XmlElement)lNode;
                                        string lReportName = lElement.GetAttribute("NAME").ToString();
                                        bool isChecked = Convert.ToBoolean(lElement.GetAttribute("CHECKED").ToString());

                                        for (int i = 0; i < lReportItems.Count; i++)
                                        {
                                            if (lReportItems[i].ToString() == lReportName)
                                            {
                                                int lIndex = cCheckedListBoxReports.Items.Add(lReportItems[i]);
                                                cCheckedListBoxReports.SetItemChecked(lIndex, isChecked);
                                                lReportItems.RemoveAt(i);
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Reports not named in the file, such as ones added to the catalogue later, are
                // added to the end of each list, unchecked.
                for (int i = 0; i < lBulkReportItems.Count; i++)
                {
                    cCheckedListBoxBulkReports.Items.Add(lBulkReportItems[i]);
                }
                for (int i = 0; i < lReportItems.Count; i++)
                {
                    cCheckedListBoxReports.Items.Add(lReportItems[i]);
                }
            }
            catch
            {
                // Any failure, such as XML that will not parse or a CHECKED value that is not a
                // boolean, rebuilds both lists from the catalogue with default order and no
                // checks.
                LoadReportLists();
            }

            cRestoring = false;
        }

        private void SaveLayout(string pConfigPath)
        {
            try
            {
                // Each of the three steps has its own try block, so a failure to create the folder
                // or to delete the old file is logged and the write is still attempted.
                Directory.CreateDirectory(Path.GetDirectoryName(pConfigPath));
            }
            catch (Exception lEx)
            {
                PPLMain.LogException(lEx);
            }
            try
            {
                FileDelete(pConfigPath);
            }
            catch (Exception lEx)
            {
                PPLMain.LogException(lEx);
            }
            try
            {
                XmlDocument lConfigDoc = new XmlDocument();

                XmlNode lNodeDeclare = lConfigDoc.CreateNode(XmlNodeType.XmlDeclaration, "", "");
                lConfigDoc.AppendChild(lNodeDeclare);

                // The file looks like <ReportLayout batchReportSortFiles="True" ...> holding
                // <BulkReports> and <PerPoleReports>. Each of those has one element per list item,
                // in display order, with NAME set to the item text and CHECKED set to "True" or
                // "False".
                XmlNode lNodeLayout = lConfigDoc.CreateNode(XmlNodeType.Element, "ReportLayout", "");

                XmlAttribute lAttribute = lConfigDoc.CreateAttribute(batchReportSortFiles.Name);
                lAttribute.Value = batchReportSortFiles.Checked.ToString();
                lNodeLayout.Attributes.Append(lAttribute);
                lAttribute = lConfigDoc.CreateAttribute(batchReportAllVersions.Name);
                lAttribute.Value = batchReportAllVersions.Checked.ToString();
                lNodeLayout.Attributes.Append(lAttribute);
                lAttribute = lConfigDoc.CreateAttribute(batchReportAllLoadcases.Name);
                lAttribute.Value = batchReportAllLoadcases.Checked.ToString();
                lNodeLayout.Attributes.Append(lAttribute);

                lConfigDoc.AppendChild(lNodeLayout);

                XmlNode lNodeBulk = lConfigDoc.CreateNode(XmlNodeType.Element, "BulkReports", "");
                lNodeLayout.AppendChild(lNodeBulk);

                foreach (Object lItem in cCheckedListBoxBulkReports.Items)
                {
                    // The checked state is read through CheckedItems.Contains, so each item's own
                    // state is written whatever the current selection is.
                    bool lIschecked = cCheckedListBoxBulkReports.CheckedItems.Contains(lItem);

                    XmlNode lNodeTemp = lConfigDoc.CreateNode(XmlNodeType.Element, "BulkReport", "");
                    XmlElement lElement = (XmlElement)lNodeTemp;
                    lElement.SetAttribute("NAME", lItem.ToString());
                    lElement.SetAttribute("CHECKED", lIschecked.ToString());

                    lNodeBulk.AppendChild(lNodeTemp);
                }

                XmlNode lNodePerPole = lConfigDoc.CreateNode(XmlNodeType.Element, "PerPoleReports", "");
                lNodeLayout.AppendChild(lNodePerPole);

                foreach (Object lItem in cCheckedListBoxReports.Items)
                {
                    bool lIschecked = cCheckedListBoxReports.CheckedItems.Contains(lItem);

                    XmlNode lNodeTemp = lConfigDoc.CreateNode(XmlNodeType.Element, "PerPoleReport", "");
                    XmlElement lElement = (XmlElement)lNodeTemp;
                    lElement.SetAttribute("NAME", lItem.ToString());
                    lElement.SetAttribute("CHECKED", lIschecked.ToString());

                    lNodePerPole.AppendChild(lNodeTemp);
                }

                lConfigDoc.Save(pConfigPath);
            }
            catch (Exception lEx)
            {
                // A failed write is only logged. The caller gets no exception back.
                PPLMain.LogException(lEx);
            }
        }
        bool cRestoring;
        /// <summary>
        /// Starts and ends with a backslash, so it can be placed directly between the base folder
        /// path and a layout file name.
        /// </summary>
        private const string cDockingStatesPath = "\\GalrovikPPL\\NamedReportLayouts\\";
        private void namedReportLayoutComboBox_KeyUp(object sender, KeyEventArgs e)
        {
            // A new named layout is created only when Enter is pressed with a trimmed name that is
            // not empty and not already in the combo.
            if (e.KeyCode != Keys.Return)
            {
                return;
            }

            string lLayoutName = namedReportLayoutComboBox.Text.Trim();
            if (lLayoutName.Length < 1)
            {
                return;
            }

            if (namedReportLayoutComboBox.Items.Contains(lLayoutName))
            {
                return;
            }

            DialogResult dr = PPLMessageBox.Show("Add the current report layout to the list with the name \"" + lLayoutName + "\"?", "Add?", System.Windows.Forms.MessageBoxButtons.YesNo);
            if (dr != System.Windows.Forms.DialogResult.Yes)
            {
                return;
            }

            // Any character that is not allowed in a file name rejects the name. The characters
            // are escaped so they form one regex character class.
            string lInvalidChar = new string(Path.GetInvalidFileNameChars());
            string lPattern = "[" + Regex.Escape(lInvalidChar) + "]";
            Regex lRegex = new Regex(lPattern);
            if (lRegex.IsMatch(lLayoutName))
            {
                PPLMessageBox.Show("The selected name is illegal.  Names may not contain \"" + lInvalidChar + "\"", "Illegal name");
                return;
            }

            string lConfigPath = cPPLMain.GetFolderPath(PPLMain.PPLFolder.ApplicationDataDockingStates) + cDockingStatesPath + lLayoutName + ".xml";

            try
            {
                SaveLayout(lConfigPath);
                
                // The new name is added to the combo but not selected, so the current lists stay
                // as they are.
                namedReportLayoutComboBox.Items.Add(lLayoutName);
            }
            catch (Exception lEx)
            {
                PPLMain.LogException(lEx);
            }
        }
        /// <summary>
        /// The common refresh after most user actions. By default it also clears the named-layout
        /// combo, since an edit means the lists no longer match the saved layout.
        /// </summary>
        private void LayoutChanged(bool pClearNamedViewCombo = true)
        {
            if (cRestoring)
            {
                return;
            }

            if (pClearNamedViewCombo)
            {
                try
                {
                    namedReportLayoutComboBox.SelectedIndex = -1;

                    namedReportLayoutComboBox.Text = string.Empty;
                }
                catch (Exception lEx)
                {
                    PPLMain.LogException(lEx);
                }
            }

            comboPrintToFileMode.Visible = checkBoxPrintToFile.Checked;
            batchReportSortFiles.Visible = checkBoxPrintToFile.Checked;
            printerSetup.Enabled = !checkBoxPrintToFile.Checked;

            // Print needs at least one pole and at least one checked report in either list. Remove
            // needs a selected pole and add/remove to be allowed.
            toolStripButtonAddPoles.Enabled = !cDisableAddRemove;
            toolStripButtonRemovePoles.Enabled = (!cDisableAddRemove && cListBoxBatch.SelectedIndices.Count > 0);
            toolStripButtonPrintBatch.Enabled = (cListBoxBatch.Items.Count > 0 && (cCheckedListBoxReports.CheckedItems.Count > 0 || cCheckedListBoxBulkReports.CheckedItems.Count > 0));
        }
        private void namedLayoutDeleteButton_Click(object sender, EventArgs e)
        {
            if (namedReportLayoutComboBox.SelectedIndex < 0)
            {
                return;
            }
            // The layout is deleted only after the user confirms a warning prompt with the
            // delete-layout message ID.
            string lName = namedReportLayoutComboBox.Text;

            DialogResult dr = PPLWarningPrompt.Show("Delete named layout \"" + lName + "\"?", "Delete?", System.Windows.Forms.MessageBoxButtons.YesNo,PPLWarningPrompt.MESSAGE_ID.Delete_Reporting_Layout_Warning,DialogResult.Yes);
            if (dr != System.Windows.Forms.DialogResult.Yes)
            {
                return;
            }

            string lConfigPath = cPPLMain.GetFolderPath(PPLMain.PPLFolder.ApplicationDataDockingStates) + cDockingStatesPath + lName + ".xml";
            try
            {
                FileDelete(lConfigPath);

                namedReportLayoutComboBox.Items.Remove(lName);

                namedReportLayoutComboBox.SelectedIndex = -1;
                namedReportLayoutComboBox.Text = string.Empty;

                // Rebuilds the lists from the catalogue, which resets report order, checks, the
                // output mode (to index 1) and the printer name.
                LoadReportLists();
            }
            catch (Exception lEx)
            {
                PPLMain.LogException(lEx);
            }
        }

        /// <summary>
        /// Set the default printer
        /// </summary>
        public static void SetPrinter(string defaultPrinter)
        {
            // A new PrinterSettings names the current default printer; when it already equals the
            // requested one, nothing else happens.
            PrinterSettings lPS = new PrinterSettings();
            if (lPS.PrinterName == defaultPrinter)
            {
                return;
            }

            // Uses WMI to find the installed printer whose name matches without regard to case and
            // make it the system default. If no printer matches, nothing changes.
            using (ManagementObjectSearcher lMOS = new ManagementObjectSearcher("SELECT * FROM Win32_Printer"))
            {
                using (ManagementObjectCollection lMOC = lMOS.Get())
                {
                    foreach (ManagementObject lPrinter in lMOC)
                    {
                        string lP = lPrinter["Name"].ToString();
                        if (string.Compare(lP, defaultPrinter, true) == 0)
                        {
                            lPrinter.InvokeMethod("SetDefaultPrinter", null, null);
                        }
                    }
                }
            }
        }

        private void toolStripButtonAddPoles_Click(object sender, EventArgs e)
        {
            OpenFileDialog lOFD = new System.Windows.Forms.OpenFileDialog();
            lOFD.Filter = "O-Calc® Pro Pole Files (.pplx)|*.pplx";
            lOFD.Title = "Select O-Calc® Pole File(s) for Batch Processing";
            lOFD.Multiselect = true;
            // The folder of the last pick is stored in the "Last" value of the "Poles" registry
            // subkey and used as the starting folder next time. The key is created if it is
            // missing, and the My Documents folder is the default.
            string lKey = PPLMain.cRegistryBase + "Poles";
            string lName = "Last";
            PPLMain.PPLRegistry.RegistryKey lRegKey = PPLMain.PPLRegistry.Registry.CurrentUser.OpenSubKey(lKey);
            if (lRegKey == null)
            {
                lRegKey = PPLMain.PPLRegistry.Registry.CurrentUser.CreateSubKey(lKey);
            }
            lOFD.InitialDirectory = lRegKey.GetValue(lName, cPPLMain.GetFolderPath(PPLFolder.MyDocuments)).ToString();

            if (lOFD.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                StringCollection lSortedNames = new StringCollection();
                foreach (string lFile in lOFD.FileNames)
                {
                    lSortedNames.Add(lFile);
                }
                // put the active file last
                if (lSortedNames.Count > 1)
                {
                    string lActiveFile = lSortedNames[0];
                    lSortedNames.RemoveAt(0);
                    lSortedNames.Add(lActiveFile);
                }


                // A file already in the list with the same full path is skipped. A file that fails
                // to load is logged and the rest are still added.
                foreach (string lFileName in lSortedNames)
                {
                    try
                    {
                        FileInfo lFI = new System.IO.FileInfo(lFileName);
                        bool lFound = false;
                        foreach (FileInfo lInfo in cSelectedFiles)
                        {
                            if (lInfo.FullName == lFI.FullName)
                            {
                                lFound = true;
                                break;
                            }
                        }
                        if (!lFound)
                        {
                            cSelectedFiles.Add(lFI);
                        }
                    }
                    catch (Exception lEx)
                    {
                        PPLMain.LogException(lEx);
                    }
                }

                RefreshBatchFileList();

                lRegKey = null;
                System.GC.Collect();
                System.GC.WaitForPendingFinalizers();
                lRegKey = PPLMain.PPLRegistry.Registry.CurrentUser.CreateSubKey(lKey);
                // FileName is the first selected file, so its folder is saved for the next dialog.
                lRegKey.SetValue(lName, Path.GetDirectoryName(lOFD.FileName));
            }

            LayoutChanged();
        }
        private void RefreshBatchFileList()
        {
            cListBoxBatch.Items.Clear();

            // Compares every pair of files, for n² checks. A name shared by two entries, compared
            // with case, makes both rows show the full path too. For example, two P1.pplx files in
            // different folders each show as "P1.pplx     (folder\P1.pplx)".
            StringCollection lDuplicateNames = new StringCollection();
            foreach (FileInfo lSource in cSelectedFiles)
            {
                foreach (FileInfo lTest in cSelectedFiles)
                {
                    if (System.Object.ReferenceEquals(lSource, lTest))
                    {
                        continue;
                    }

                    if (lSource.Name == lTest.Name)
                    {
                        lDuplicateNames.Add(lSource.Name);
                    }

                }
            }
            foreach (FileInfo lFI in cSelectedFiles)
            {
                if (lDuplicateNames.Contains(lFI.Name))
                {
                    cListBoxBatch.Items.Add(lFI.Name + "     (" + lFI.FullName + ")");
                }
                else
                {
                    cListBoxBatch.Items.Add(lFI.Name);
                }

            }

            LayoutChanged();
        }
        private void toolStripButtonRemovePoles_Click(object sender, EventArgs e)
        {
            int lCt = 0;
            // Selected rows are first set to null and the nulls are removed afterwards, because
            // removing by index inside the loop would shift the later indices. For example, with
            // [a,b,c,d] and rows 1 and 3 selected, b and d become null, which leaves [a,c].
            foreach (int i in cListBoxBatch.SelectedIndices)
            {
                cSelectedFiles[i] = null;
            }

            while (cSelectedFiles.Remove(null)) lCt++;

            RefreshBatchFileList();
        }
        /// <summary>
        /// Snapshot of the form's options, filled by the print handler for DoBatchReport. The mode
        /// index is 0 for one file per report, 1 for one file per pole and 2 for a single file.
        /// </summary>
        public bool cPrintToFiles = false;
        public int cPrintToFilesMode = 0;
        public bool cAllVersions = false;
        public bool cAllLoadCases = false;
        public bool cSortFiles = false;
        private void toolStripButtonPrintBatch_Click(object sender, EventArgs e)
        {
            // Stops with a message if there are no poles or no checked report in either list.
            if (cSelectedFiles.Count < 1)
            {
                PPLMessageBox.Show("No poles are selected for batch report generation.", "No Poles");
                return;
            }

            if (cCheckedListBoxReports.CheckedItems.Count + cCheckedListBoxBulkReports.CheckedItems.Count < 1)
            {
                PPLMessageBox.Show("No reports are selected for batch report generation.", "No Reports");
                return;
            }

            // Saves the three option checkboxes so that the next form load restores them.
            cPPLMain.SaveCheckedState(batchReportAllLoadcases);
            cPPLMain.SaveCheckedState(batchReportAllVersions);
            cPPLMain.SaveCheckedState(batchReportSortFiles);

            cSeletedReports.Clear();
            // Bulk reports are added in their checked order, and per-pole reports follow in the
            // list's displayed (drag) order.
            foreach (Object lItem in cCheckedListBoxBulkReports.CheckedItems)
            {
                cSeletedReports.Add(lItem as ReportTemplate);
            }
            foreach (Object lItem in cCheckedListBoxReports.Items)
            {
                if (cCheckedListBoxReports.CheckedItems.Contains(lItem))
                {
                    cSeletedReports.Add(lItem as ReportTemplate);
                }
            }

            cPrintToFiles = checkBoxPrintToFile.Checked;
            cPrintToFilesMode = comboPrintToFileMode.SelectedIndex;
            cAllVersions = batchReportAllVersions.Checked;
            cAllLoadCases = batchReportAllLoadcases.Checked;
            cSortFiles = batchReportSortFiles.Checked;
            cPPLMain.DoBatchReport(this);
        }
        private void printerSetup_Click(object sender, EventArgs e)
        {
            using (PrintDialog lPD = new System.Windows.Forms.PrintDialog())
            {
                if (lPD.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // The default printer changes only when the user confirms the dialog with a
                    // different printer.
                    if (cPrinterName != lPD.PrinterSettings.PrinterName)
                    {
                        cPrinterName = lPD.PrinterSettings.PrinterName;
                        PPLBatchPoleReportForm.SetPrinter(cPrinterName);
                    }
                }
            }
        }
        private void cCheckedListBoxBulkReports_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // LayoutChanged still sees the old check count at this point, so the line below
            // recomputes the Print button. When cRestoring is set, both steps are skipped.
            LayoutChanged();
            if (!cRestoring)
            {
                // ItemCheck is raised before the check state changes, so the new state is counted here.
                int lChecked = cCheckedListBoxBulkReports.CheckedItems.Count + (e.NewValue == CheckState.Checked ? 1 : 0) - (e.CurrentValue == CheckState.Checked ? 1 : 0);
                toolStripButtonPrintBatch.Enabled = (cListBoxBatch.Items.Count > 0 && (cCheckedListBoxReports.CheckedItems.Count > 0 || lChecked > 0));
            }
        }
        private void cCheckedListBoxBulkReports_SelectedIndexChanged(object sender, EventArgs e)
        {
            LayoutChanged();
        }
        private void cCheckedListBoxReports_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // LayoutChanged counts checks before the change, so the Print button is set again
            // below using the pending state.
            LayoutChanged();
            if (!cRestoring)
            {
                // ItemCheck is raised before the check state changes, so the new state is counted here.
                int lChecked = cCheckedListBoxReports.CheckedItems.Count + (e.NewValue == CheckState.Checked ? 1 : 0) - (e.CurrentValue == CheckState.Checked ? 1 : 0);
                toolStripButtonPrintBatch.Enabled = (cListBoxBatch.Items.Count > 0 && (lChecked > 0 || cCheckedListBoxBulkReports.CheckedItems.Count > 0));
            }
        }
        private void cCheckedListBoxReports_SelectedIndexChanged(object sender, EventArgs e)
        {
            LayoutChanged();
        }
        private void cListBoxBatch_SelectedIndexChanged(object sender, EventArgs e)
        {
            LayoutChanged();
        }
        private void cListBoxBatch_MouseDown(object sender, MouseEventArgs e)
        {
            LayoutChanged();
        }
        private void checkBoxPrintToFile_CheckedChanged(object sender, EventArgs e)
        {
            // Repeats the visibility rules from LayoutChanged without clearing the named-layout
            // combo, so changing the output target keeps the chosen layout.
            comboPrintToFileMode.Visible = checkBoxPrintToFile.Checked;
            batchReportSortFiles.Visible = checkBoxPrintToFile.Checked;
            printerSetup.Enabled = !checkBoxPrintToFile.Checked;
        }
        private void cListBoxBatch_DragEnter(object sender, DragEventArgs e)
        {
            // If an effect is already set, it is kept; DragOver reuses this handler.
            if (e.Effect != DragDropEffects.None)
            {
                return;
            }

            bool lFlag = false;
            // The drop is accepted as a copy only when every dropped path ends, ignoring case and
            // spaces, in .PPLX or .HISTORY. One path with any other ending rejects the whole drop.
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
            {
                lFlag = true;
                string[] lFiles = (string[])(e.Data.GetData(DataFormats.FileDrop));
                foreach (string lFile in lFiles)
                {
                    if (!lFile.Trim().ToUpper().EndsWith(".PPLX") && !lFile.Trim().ToUpper().EndsWith(".HISTORY"))
                    {
                        lFlag = false;
                        break;
                    }
                }
            }
            if (lFlag)
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }
        private void cListBoxBatch_DragOver(object sender, DragEventArgs e)
        {
            cListBoxBatch_DragEnter(sender, e);
        }
        private void cListBoxBatch_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
            {
                string[] lFiles = (string[])(e.Data.GetData(DataFormats.FileDrop));
                foreach (string lFile in lFiles)
                {
                    try
                    {
                        // Only .pplx paths are added, and a file already in the list with the same
                        // full path is skipped.
                        if (lFile.Trim().ToUpper().EndsWith(".PPLX"))
                        {
                            FileInfo lFI = new System.IO.FileInfo(lFile);
                            bool lFlag = false;
                            foreach (FileInfo lTest in cSelectedFiles)
                            {
                                if (lTest.FullName == lFI.FullName)
                                {
                                    lFlag = true;
                                    break;
                                }
                            }
                            if (!lFlag)
                            {
                                cSelectedFiles.Add(lFI);
                            }

                        }
                    }
                    catch (Exception lEx)
                    {
                        PPLMain.LogException(lEx);
                    }
                }
                RefreshBatchFileList();
            }
        }
        private void cListBoxBatch_MouseMove(object sender, MouseEventArgs e)
        {
            // Cleared first, so moving over empty space below the rows leaves the status bar
            // blank.
            toolStripStatusLabel1.Text = string.Empty;

            try
            {
                Point lMouse = new Point(e.X, e.Y);
                int lIndex = cListBoxBatch.IndexFromPoint(lMouse);
                if (lIndex >= 0 && lIndex < cListBoxBatch.Items.Count)
                {
                    // The row index also indexes the file list, because the rows are built in the
                    // same order, so the status bar shows the full path of the pole under the
                    // pointer.
                    toolStripStatusLabel1.Text = cListBoxBatch.cSelectedFiles[lIndex].FullName;
                }
            }
            catch (Exception lEx)
            {
                PPLMain.LogException(lEx);
            }
        }
    }
}
