/*
 * Shows the span's percent-of-rated-strength list in an editable grid bound directly to cData,
 * which the caller reads back when the dialog returns OK. The grid's edits, Restore Default Values
 * and Import all change the entries of that one list in place, then rebind the grid so it shows
 * their current values. Export writes the list as a small XML file, and Import reads one back.
 * Both remember the last chosen file under a registry key.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Xml;

namespace LanlaNex {
    public partial class PercentSpanTensionEnter : Form {
        /// <summary>
        /// Span that supplies the initial list and the per-type defaults used by Restore Default
        /// Values.
        /// </summary>
        private OBRAVOSpan cReferenceSpan;
        /// <summary>
        /// Public so the caller can read the edited percentages after the dialog closes.
        /// </summary>
        public List<OBRAVOSpan.PercentSpanTensionToApply> cData;

        public PercentSpanTensionEnter(OBRAVOSpan pReferenceSpan) {
            cReferenceSpan = pReferenceSpan;
            InitializeComponent();
            textBox1.Text = "Enter the percent of a span's \"Rated Strength\" to be applied as that span's \"Tension\" when creating a span from the Master Catalog in \"Static\" ";
            // The mode wording shown to the user depends on a global flag, for example adding "or
            // Manual" only when manual tension is allowed.
            if (OBRAVOMain.gAllowManualTension)
                textBox1.Text += "or \"Manual\" ";
            textBox1.Text += "tension mode.";
            cData = cReferenceSpan.GetPercentSpanTensionToApplyList();
            dataGridView1.DataSource = cData;
            // Starts with no result so the form does not close until a button handler sets OK or
            // Cancel.
            this.DialogResult = DialogResult.None;
        }

        private void button1_Click(object sender, EventArgs e) {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void button2_Click(object sender, EventArgs e) {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void button3_Click(object sender, EventArgs e) {
            // Overwrites every entry with the default for its span type; entries keep their
            // position and type.
            foreach (OBRAVOSpan.PercentSpanTensionToApply i in cData) {
                i.Percent = cReferenceSpan.PercentOfSpanTensionDefault(i.SpanType);
            }
            // Clearing and reassigning the source makes the grid rebuild its rows from the list's
            // current values, since setting properties on the items alone is not reflected.
            dataGridView1.DataSource = null;
            dataGridView1.DataSource = cData;
            dataGridView1.Invalidate();
            // The designer gives this button DialogResult Cancel, so resetting to None keeps the
            // dialog open after the restore.
            this.DialogResult = DialogResult.None;
        }

        private void dataGridView1_DataError(object sender, DataGridViewDataErrorEventArgs e) {
            // Cancels the grid's own error handling for a bad cell value and shows the exception
            // message instead.
            e.Cancel = true;
            OBRAVOMessageBox.Show(e.Exception.Message, "Input Error");
        }

        private void saveValues_Click(object sender, EventArgs e) {
            SaveFileDialog vDialog = new SaveFileDialog();
            vDialog.Filter = "Percent of Tension Set (.ppots)|*.ppots";
            vDialog.Title = "Save Percent of Tension Set";
            // The "Last" value under this key holds the last chosen file path; when it is absent
            // the user's Personal folder is offered.
            String lKeyPath = OBRAVOMain.cRegistryBase + @"PercentTensionSetPath";
            String lValueName = "Last";
            var vKey = OBRAVOMain.PPLRegistry.Registry.CurrentUser.OpenSubKey(lKeyPath);
            if (vKey == null)
                vKey = OBRAVOMain.PPLRegistry.Registry.CurrentUser.CreateSubKey(lKeyPath);
            vDialog.InitialDirectory = vKey.GetValue(lValueName, Environment.GetFolderPath(Environment.SpecialFolder.Personal)).ToString();
            if (vDialog.ShowDialog() == DialogResult.OK) {
                vKey = null;
                GC.Collect();
                GC.WaitForPendingFinalizers();
                // Reopens the key with CreateSubKey to store the chosen file as the new "Last"
                // value.
                vKey = OBRAVOMain.PPLRegistry.Registry.CurrentUser.CreateSubKey(lKeyPath);
                vKey.SetValue(lValueName, vDialog.FileName);
                try {
                    try {
                        // An existing file is removed first; a failed delete is only logged, and
                        // the write below is still attempted.
                        OBRAVOMain.FileDelete(vDialog.FileName);
                    } catch (Exception ex) {
                        OBRAVOMain.LogException(ex);
                    }
                    using (StreamWriter vWriter = new StreamWriter(vDialog.FileName)) {
                        vWriter.WriteLine(@"<?xml version=""1.0"" encoding=""utf-8"" ?>");
                        vWriter.WriteLine(@"<PPOTS>");
                        foreach (OBRAVOSpan.PercentSpanTensionToApply i in cData) {
                            // Each entry becomes one element, for example span type "X" with
                            // Percent 12.5 gives <PST span="X" percent="12.5"/>; the percent uses
                            // the current culture's number format, which Import parses back with
                            // the same culture.
                            vWriter.WriteLine("    <PST span=\"" + i.SpanType + "\" percent=\"" + i.Percent.ToString() + "\"/>");
                        }
                        vWriter.WriteLine(@"</PPOTS>");
                        vWriter.Close();
                    }
                    OBRAVOMessageBox.Show("Tension Set Saved to: \"" + vDialog.FileName + "\"");
                } catch (Exception ex) {
                    OBRAVOMessageBox.Show("Error saving tension set : " + ex.Message);
                }
            }

        }

        private void loadValues_Click(object sender, EventArgs e) {
            OpenFileDialog vDialog = new OpenFileDialog();
            vDialog.Filter = "Percent of Tension Set (.ppots)|*.ppots";
            vDialog.Title = "Load Percent of Tension Set";
            String lKeyPath = OBRAVOMain.cRegistryBase + @"PercentTensionSetPath";
            String lValueName = "Last";
            var vKey = OBRAVOMain.PPLRegistry.Registry.CurrentUser.OpenSubKey(lKeyPath);
            if (vKey == null)
                vKey = OBRAVOMain.PPLRegistry.Registry.CurrentUser.CreateSubKey(lKeyPath);
            vDialog.InitialDirectory = vKey.GetValue(lValueName, Environment.GetFolderPath(Environment.SpecialFolder.Personal)).ToString();
            if (vDialog.ShowDialog() == DialogResult.OK) {
                vKey = null;
                GC.Collect();
                GC.WaitForPendingFinalizers();
                vKey = OBRAVOMain.PPLRegistry.Registry.CurrentUser.CreateSubKey(lKeyPath);
                vKey.SetValue(lValueName, vDialog.FileName);
                try {
                    using (XmlTextReader vReader = new XmlTextReader(vDialog.FileName)) {
                        // DTDs are refused and no resolver is set, so the reader fetches no
                        // external content.
                        vReader.DtdProcessing = DtdProcessing.Prohibit;
                        vReader.XmlResolver = null;
                        // Reads node by node until the closing PPOTS tag; reaching end of file
                        // first raises an error, caught below.
                        while (!((vReader.NodeType == XmlNodeType.EndElement) && (vReader.Name == "PPOTS"))) {
                            if ((vReader.NodeType == XmlNodeType.Element) && (vReader.Name == "PST")) {
                                // A missing span attribute makes ToString throw, while a missing
                                // percent converts to 0.
                                String lSpan = vReader.GetAttribute("span").ToString();
                                Double lPercent = Convert.ToDouble(vReader.GetAttribute("percent"));
                                Boolean lFound = false;
                                // Every entry with a matching span type is updated; a type not in
                                // the list is appended as a new row.
                                foreach (OBRAVOSpan.PercentSpanTensionToApply i in cData) {
                                    if (i.SpanType == lSpan) {
                                        lFound = true;
                                        i.Percent = lPercent;
                                    }
                                }
                                if (!lFound) {
                                    var vTemp = new OBRAVOSpan.PercentSpanTensionToApply(lSpan, lPercent);
                                    cData.Add(vTemp);
                                }
                            }
                            if (!vReader.Read()) {
                                throw new Exception("PPOTS endtag not found");
                            }
                        }
                        vReader.Close();
                    }
                    // Rebinding is needed here too so rows appended during the import appear in
                    // the grid.
                    dataGridView1.DataSource = null;
                    dataGridView1.DataSource = cData;
                    dataGridView1.Invalidate();
                    this.DialogResult = DialogResult.None;
                    OBRAVOMessageBox.Show("Tension Set Loaded From: \"" + vDialog.FileName + "\"");
                } catch (Exception ex) {
                    // Entries updated before an error stay changed in cData, because the list is
                    // edited in place while reading.
                    OBRAVOMessageBox.Show("Error loading tension set : " + ex.Message);
                }
            }
        }
    }
}
