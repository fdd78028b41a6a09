/*
 * Adds JSON export and import commands to the host's menu and converts a pole's element tree to
 * and from a JSON text file. Export walks the tree depth-first from the main structure, writing
 * each element as a numbered top-level member through a shared stream writer and indentation
 * counter, then closes with an InfoBlock holding the groundline Guid and location. Import parses
 * the file, closes the current pole, creates a fresh groundline element, rebuilds each listed
 * element from its ElementType and attaches it to a parent found by Guid among elements already
 * created. The last chosen file path is kept in the current user's registry to start the next file
 * dialog there.
 */
using System.Windows.Forms;
using System;
using System.Collections.Generic;
using System.IO;
using System.Web.Script.Serialization;
using LanlaNex;
using System.Text;
using System.Collections;
using System.ComponentModel;

namespace OCalcProPlugin
{
    public class Plugin : PPLPluginInterface
    {
        PPLMain cPPLMain = null;
        ToolStripMenuItem cExportButton = null;
        ToolStripMenuItem cImportButton = null;
        /// <summary>
        /// Set by SaveToSPIFF for one export; both Write overloads write through it, so they only
        /// work inside that using block.
        /// </summary>
        StreamWriter cSreamWriter = null;
        /// <summary>
        /// Spaces added per nesting level; cTab is the running indent, and each Write(PPLElement)
        /// call raises and lowers it by equal amounts, leaving it unchanged on return.
        /// </summary>
        int cIndent = 4;
        int cTab = 0;
        /// <summary>
        /// Next number for a SPIFF_ELEMENT_n key; reset to 1 per export, so keys run 1, 2, 3 in the
        /// depth-first order elements are written.
        /// </summary>
        int cElementIndex = 1;

        /// <summary>
        /// Every element created during the current import, groundline first; RestoreElement
        /// searches it for a parent by Guid.
        /// </summary>
        List<PPLElement> cElements = null;

        public Plugin()
        {

        }
        #region PPLPluginInterface Members

        public PLUGIN_TYPE Type
        {
            get
            {
                return PLUGIN_TYPE.DATA_TRANSLATION;
            }
        }
        public string Name
        {
            get
            {
                return "Json Import Export";
            }
        }
        public string Description
        {
            get { return "Json Import Export"; }
        }
        public void AddForm(PPLMain pPPLMain)
        {
            throw new NotImplementedException("Json Import Export is not a docked plugin.");
        }
        /// <summary>
        /// Adds the import and export items to the menu
        /// </summary>
        /// <param name="pPPLMain"></param>
        /// <param name="pToolStrip"></param>
        public void AddToMenu(PPLMain pPPLMain, System.Windows.Forms.ToolStrip pToolStrip)
        {
            cPPLMain = pPPLMain;
            cExportButton = new ToolStripMenuItem("JSON Export");
            cImportButton = new ToolStripMenuItem("JSON Import");
            int kInsertionIndex = 0;
            // Only the first tool strip item is checked; if it is not a drop-down button the two
            // items are created and wired but shown nowhere.
            if (pToolStrip.Items[kInsertionIndex] is ToolStripDropDownButton)
            {
                ToolStripDropDownButton tsb = pToolStrip.Items[kInsertionIndex] as ToolStripDropDownButton;
                // Each insert goes at Count - 1, just before whatever is last, so the order
                // becomes export, import, separator, then the original last item.
                tsb.DropDownItems.Insert(tsb.DropDownItems.Count - 1, cExportButton);
                tsb.DropDownItems.Insert(tsb.DropDownItems.Count - 1, cImportButton);
                tsb.DropDownItems.Insert(tsb.DropDownItems.Count - 1, new ToolStripSeparator());
                // Enablement is recomputed each time the menu opens, since a pole may be opened or
                // closed in between.
                tsb.DropDownOpened += new EventHandler(tsb_DropDownOpened);
            }
            cExportButton.Click += new EventHandler(export_Click);
            cImportButton.Click += new EventHandler(import_Click);
        }
        private void export_Click(object sender, EventArgs e)
        {
            try
            {
                SaveToSPIFF();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        private void import_Click(object sender, EventArgs e)
        {
            // Parsing happens before the current pole is closed, so a malformed file reaches this
            // handler with the open pole untouched.
            try
            {
                LoadFromSPIFF();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        private void tsb_DropDownOpened(object sender, EventArgs e)
        {
            bool bOn = false;
            if (cPPLMain != null)
            {
                bOn = cPPLMain.GetMainStructure() != null;
            }
            // Export needs a main structure to walk; import is always offered because it replaces
            // whatever is open.
            cExportButton.Enabled = bOn;
            cImportButton.Enabled = true;
        }
        /// <summary>
        /// Does not use a provider
        /// </summary>
        /// <param name="pMain"></param>
        /// <returns></returns>
        public PPLClearance.ClearanceSagProvider GetClearanceSagProvider(PPLMain pMain)
        {
            return null;
        }
        #endregion
        private void Write(string pString)
        {
            for (int kI = 0; kI < cTab; kI++)
            {
                cSreamWriter.Write(" ");
            }
            cSreamWriter.WriteLine(pString);
        }
        /// <summary>
        /// Writes pElem as one member of the root object, then recurses into its children, so the
        /// tree is flattened into siblings in pre-order and the hierarchy survives only through
        /// each AttachedTo Guid. Every element closes with a trailing comma, which stays valid only
        /// because SaveToSPIFF writes InfoBlock after the last element.
        /// </summary>
        private void Write(PPLElement pElem)
        {
            cTab += cIndent;
            Write("\"SPIFF_ELEMENT_" + cElementIndex.ToString() + "\" : {");
            cElementIndex += 1;

            cTab += cIndent;
            Write("\"ElementType\" : \"" + pElem.GetSchemaKey() + "\",");
            Write("\"AttachedTo\" : \"" + pElem.Parent.Guid.ToString() + "\",");

            bool bShow;
            foreach (PPLGridModel.Attribute kAttr in pElem.Object.cAttributes)
            {
                bShow = true;
                PPLElement.AttributeDisplayModification kDisplay = pElem.ModifyAttributeDisplay(kAttr);
                // Attributes the element currently displays as -N/A- are left out of the file.
                if (kDisplay != null && kDisplay.cDisplayedValue == "-N/A-")
                {
                    bShow = false;
                }
                if (bShow)
                {
                    if (kAttr.cAttrType == PPLGridModel.Attribute.ATTR_TYPE.TENSION_TABLE ||
                        kAttr.cAttrType == PPLGridModel.Attribute.ATTR_TYPE.SAG_TABLE ||
                        kAttr.cAttrType == PPLGridModel.Attribute.ATTR_TYPE.MOMENT_TABLE ||
                        kAttr.cAttrType == PPLGridModel.Attribute.ATTR_TYPE.BUCKLING_TABLE ||
                        kAttr.cAttrType == PPLGridModel.Attribute.ATTR_TYPE.THICKNESS_TABLE)
                    {
                        Write("\"" + kAttr.cAttrName + "\" : [");
                        cTab += cIndent;

                        // The table string is split on semicolons: part 0 is the table type, later
                        // parts position,value pairs. The last part is never written, and the
                        // comma is dropped at index Length - 2, the last entry written. For
                        // T;0,1.5;10,2.0; there are four parts, entries 0 to 2 are written, and
                        // only the 10,2.0 entry lacks a comma.
                        string[] kParts = pElem.GetValueAndConvertToString(kAttr.cAttrName).Split(';');
                        for (int kI = 0; kI < kParts.Length - 1; kI++)
                        {
                            string s = kParts[kI];
                            if (kI == 0)
                            {
                                string sz = "{\"TableType\":\"" + s + "\"}";
                                if (kI < kParts.Length - 2)
                                {
                                    sz += ",";
                                }
                                Write(sz);
                            }
                            else
                            {
                                // Only the first two pieces are used; a part without a comma
                                // throws here.
                                string[] kValPair = s.Split(',');
                                string kTable = "{\"Position\":\"" + kValPair[0] + "\",";
                                kTable += "\"Value\":\"" + kValPair[1] + "\"}";
                                if (kI < kParts.Length - 2)
                                {
                                    kTable += ",";
                                }
                                Write(kTable);
                            }
                        }
                        cTab -= cIndent;
                        Write("],");
                    }
                    else
                    {
                        // Every other attribute is written as a quoted string; RestoreElement
                        // converts it back by the type of the value the new element already holds.
                        Write("\"" + kAttr.cAttrName + "\" : \"" + pElem.GetValueAndConvertToString(kAttr.cAttrName) + "\",");
                    }
                }
            }
            Write("\"Guid\" : \"" + pElem.Guid.ToString() + "\"");
            cTab -= cIndent;
            Write("},");
            cTab -= cIndent;

            // Children are written after the parent's closing brace at the parent's indentation,
            // since cTab has already been lowered.
            foreach (PPLElement kChild in pElem.Children)
            {
                Write(kChild);
            }
        }
        /// <summary>
        /// Shows an open or save dialog starting in the folder of the last chosen file; on OK
        /// stores and returns that path, otherwise returns Cancel with an empty pFileName.
        /// </summary>
        private DialogResult SelectFile(out string pFileName, bool pLoad)
        {
            FileDialog kDialog = null;
            if (pLoad)
                kDialog = new OpenFileDialog();
            else
                kDialog = new SaveFileDialog();

            kDialog.Filter =  "Standard Pole Interchange File Format (.json)|*.json";
            kDialog.Title = "Select pole file";
            if (!pLoad)
            {
                kDialog.Title = "Save pole to file";
                kDialog.CheckFileExists = false;
            }
            string compRegPath = PPLMain.cRegistryBase + "SPIFF ImportExport";
            string key = "LastSPIFF";
            // OpenSubKey with one argument opens read-only; the key is created if absent so
            // GetValue has something to read.
            Microsoft.Win32.RegistryKey kRegKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(compRegPath);
            if (kRegKey == null)
            {
                kRegKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(compRegPath);
            }
            kDialog.InitialDirectory = Path.GetDirectoryName(kRegKey.GetValue(key,Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)).ToString());
            if (kDialog.ShowDialog() == DialogResult.OK)
            {
                // Reopened with CreateSubKey, which gives a writable key, so SetValue can store
                // the chosen path.
                kRegKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(compRegPath);
                kRegKey.SetValue(key, kDialog.FileName);
                pFileName = kDialog.FileName;
                return DialogResult.OK;
            }
            pFileName = string.Empty;
            return DialogResult.Cancel;
        }
        /// <summary>
        /// Loads a pole from a JSON file.
        /// </summary>
        private void LoadFromSPIFF()
        {
            // Reset before any prompt so elements from an earlier import can never be picked as
            // parents.
            cElements = new List<PPLElement>();
            // A false result aborts the import with nothing changed.
            if (!cPPLMain.TestAndPromptSave())
                return;
            string sFileName;
            if (SelectFile(out sFileName, true) != DialogResult.OK)
                return;

            JavaScriptSerializer kSerializer = new JavaScriptSerializer();
            string ss = File.ReadAllText(sFileName);
            // The file is read and parsed before DoClosePole, so a missing file or bad JSON throws
            // while the current pole is still open.
            Dictionary<string, object> kObject = kSerializer.Deserialize<Dictionary<string, object>>(ss);

            cPPLMain.DoClosePole();

            // Taking the InfoBlock Guid lets elements whose AttachedTo names it find this new
            // groundline as their parent.
            cPPLMain.cCurrentGroundlineElement = new PPLGroundLine(cPPLMain.cSchema);
            cElements.Add(cPPLMain.cCurrentGroundlineElement);
            Dictionary<string, object> kInfo = kObject["InfoBlock"] as Dictionary<string, object>;
            cPPLMain.cCurrentGroundlineElement.Guid = new Guid(kInfo["Guid"].ToString());
            // Every other member is an element; it joins cElements before RestoreElement so later
            // elements can attach to it, which requires parents to precede children, as export
            // writes them.
            foreach (KeyValuePair<string, object> kPair in kObject)
            {
                if (kPair.Key == "InfoBlock")
                    continue;
                Dictionary<string, object> kElemData = kPair.Value as Dictionary<string, object>;
                PPLElement kNewElem = PPLElement.ClassFactory(kElemData["ElementType"].ToString(), cPPLMain.cSchema);
                cElements.Add(kNewElem);
                RestoreElement(kNewElem, kElemData);
            }
            cPPLMain.PoleCreatedOrVersioned();
        }
        /// <summary>
        /// Applies each string member to pElem, then attaches it to the first element in cElements
        /// whose Guid matches AttachedTo; with no AttachedTo or no match it stays unattached.
        /// </summary>
        private void RestoreElement(PPLElement pElem, Dictionary<string, object> pElemData)
        {
            Guid? kParentGuid = null;
            foreach (KeyValuePair<string, object> kPair in pElemData)
            {
                if (kPair.Value is string)
                {
                    if (kPair.Key == "ElementType")
                    {
                        // The element type is used by the caller to create the element.
                    }
                    else if (kPair.Key == "Guid")
                    {
                        pElem.Guid = new Guid(kPair.Value.ToString());
                    }
                    else if (kPair.Key == "AttachedTo")
                    {
                        kParentGuid = new Guid(kPair.Value.ToString());
                    }
                    else if (pElem.Data.ContainsKey(kPair.Key))
                    {
                        // The held value's runtime type chooses the conversion; keys absent from
                        // Data are ignored, and non-numeric text makes Convert throw.
                        Object kData = pElem.Data[kPair.Key];
                        if (kData is string)
                        {
                            pElem.SetValue(kPair.Key, kPair.Value.ToString());
                        }
                        else if (kData is double)
                        {
                            pElem.SetValue(kPair.Key, Convert.ToDouble(kPair.Value));
                        }
                        else if (kData is int)
                        {
                            pElem.SetValue(kPair.Key, Convert.ToInt32(kPair.Value));
                        }
                        else if (kData is bool)
                        {
                            // Trimmed, upper-cased text starting with N or F gives false, anything
                            // else true: no and False give false, Yes, 1 and empty text give true.
                            string sBool = kPair.Value.ToString().ToUpper().Trim();
                            bool f = !(sBool.StartsWith("N") || (sBool.StartsWith("F")));
                            pElem.SetValue(kPair.Key, f);
                        }
                        else
                        {
                            throw new Exception("Enexpected type");
                        }
                    }
                }
                else if (kPair.Value is ArrayList)
                {
                    StringBuilder kTable = new System.Text.StringBuilder();
                    ArrayList kList = kPair.Value as ArrayList;
                    foreach (Object kItem in kList)
                    {
                        Dictionary<string, object> kPosValPair = kItem as Dictionary<string, object>;
                        foreach (KeyValuePair<string, object> kPosVal in kPosValPair)
                        {
                            kTable.Append(kPosVal.Value.ToString());
                        }
                    }
                }
            }
            if (kParentGuid != null)
            {
                // Linear search; pElem's own entry is checked too, and the first match wins if
                // Guids repeat.
                foreach (PPLElement kElem in cElements)
                {
                    if (kElem.Guid == kParentGuid)
                    {
                        kElem.AddChild(pElem);
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Writes the element tree, then InfoBlock last so its lack of a trailing comma closes the
        /// root object; the writer is closed when the using block ends.
        /// </summary>
        private void SaveToSPIFF()
        {
            string sFileName;
            if (SelectFile(out sFileName, false) != DialogResult.OK)
                return;

            using (cSreamWriter = new StreamWriter(sFileName))
            {
                Write("{");
                PPLElement kGround = cPPLMain.GetMainStructure();
                cElementIndex = 1;
                Write(kGround);
                // Write(kGround) returns cTab to zero, so InfoBlock gets the same four-space
                // indent as element keys.
                cTab += cIndent;

                Write("\"InfoBlock\" : {");
                cTab += cIndent;
                // The date and numbers go through ToString, so their text follows the current
                // culture.
                Write("\"Date\" : \"" + DateTime.Now.ToString() + "\",");
                Write("\"Guid\" : \"" + cPPLMain.cCurrentGroundlineElement.Guid.ToString() + "\",");
                Write("\"Schema\" : \"" + cPPLMain.VersionNumberOfThisInstallation.ToString() + "\",");
                Write("\"Latitude\" : \"" + cPPLMain.cCurrentGroundlineElement.cPoleLocation.Latitude.ToString() + "\",");
                Write("\"Longitude\" : \"" + cPPLMain.cCurrentGroundlineElement.cPoleLocation.Longitude.ToString() + "\",");
                Write("\"ElevationMetersAboveMSL\" : \"" + cPPLMain.cCurrentGroundlineElement.cPoleLocation.Elevation.ToString() + "\"");
                cTab -= cIndent;
                Write("}");
                cTab -= cIndent;
                Write("}");
            }
            MessageBox.Show("Written to:" + sFileName);
        }
    }
}
