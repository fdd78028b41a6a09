/*
 * Lets the user build a list of O-Calc pole files (.pplx) for a batch run, either through an
 * open-file dialog or by dropping files on the list box, and then passes the form itself to
 * OBRAVOMain.DoBatchReport. The file list is held by the ReorderListBox and exposed as
 * cSelectedFiles. Each handler that changes the list then calls RefreshExportFileList, which
 * rebuilds the visible items in the same order, so an item index equals a list index. The Remove
 * and Execute buttons are kept enabled only while the list box has items. The
 * PoleReadyForBatchProcessing event hands a subscriber each pole passed to
 * FireReadyForBatchProcessingDeletage.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace LanlaNex
{
    public class BatchPoleHelper : Form
    {
        /// <summary>
        /// Owner form that supplies folder paths and the batch-report routine, which runs on this
        /// form's file list.
        /// </summary>
        private OBRAVOMain cOBRAVOMain;

        private IContainer components;
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripButtonAddPoles;
        private ToolStripButton toolStripButtonRemovePoles;
        private ToolStripButton toolStripButtonExecuteBatch;
        private ReorderListBox cListBoxBatchPolesToExport;
        public CheckBox allLoadCases;
        public CheckBox allVersions;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel toolStripStatusLabel1;

        /// <summary>
        /// When pName is given it replaces the designer caption. DialogResult starts as Cancel, so
        /// a caller that reads it after the form closes sees Cancel unless something changed it.
        /// </summary>
        public BatchPoleHelper(OBRAVOMain pOBRAVOMain, string pName = null)
        {
            this.cOBRAVOMain = pOBRAVOMain;
            InitializeComponent();
            if (pName != null)
            {
                this.Text = pName;
            }
            this.DialogResult = DialogResult.Cancel;
        }

        #region Underlying Events
        //Members
        public delegate void PoleReadyForBatchProcessingDelegate(OBRAVOPole pPole);
        /// <summary>
        /// Raised by FireReadyForBatchProcessingDeletage, which requires a subscriber to be
        /// attached before it is called.
        /// </summary>
        public event PoleReadyForBatchProcessingDelegate PoleReadyForBatchProcessing;

        //Functions
        public void FireReadyForBatchProcessingDeletage(OBRAVOPole pPole)
        {
            // A missing subscriber is treated as an error rather than a no-op, so the pole is
            // never dropped silently and an exception is thrown instead.
            if (this.PoleReadyForBatchProcessing != null)
            {
                this.PoleReadyForBatchProcessing(pPole);
                return;
            }
            throw new Exception("BatchPoleHelper.PoleReadyForBatchProcessing event not subscribed to.");
        }
        #endregion

        /// <summary>
        /// Handlers here add to and remove from the list this returns, then call
        /// RefreshExportFileList so the displayed items follow.
        /// </summary>
        public List<FileInfo> cSelectedFiles
        {
            get
            {
                return cListBoxBatchPolesToExport.cSelectedFiles;
            }
        }

        private void toolStripButtonAddPoles_Click(object sender, EventArgs e)
        {
            OpenFileDialog loOpenFileDialog1 = new OpenFileDialog();

            loOpenFileDialog1.Filter = "O-Calc® Pro Pole Files (.pplx)|*.pplx";
            loOpenFileDialog1.Title = "Select O-Calc® Pole File(s) for Batch Processing";
            loOpenFileDialog1.Multiselect = true;

            // The last folder used is kept under a per-user registry key. On first use the key is
            // created, and My Documents is the fallback start folder.
            string lcRegKey = OBRAVOMain.cRegistryBase + "BatchProcPoles";
            string lcRegValue = "Last";
            OBRAVOMain.PPLRegistry.RegistryKey lKey = OBRAVOMain.PPLRegistry.Registry.CurrentUser.OpenSubKey(lcRegKey);
            if (lKey == null)
            {
                lKey = OBRAVOMain.PPLRegistry.Registry.CurrentUser.CreateSubKey(lcRegKey);
            }
            loOpenFileDialog1.InitialDirectory = lKey.GetValue(lcRegValue, cOBRAVOMain.GetFolderPath(OBRAVOMain.PPLFolder.MyDocuments)).ToString();

            if (loOpenFileDialog1.ShowDialog() == DialogResult.OK)
            {
                System.Collections.Specialized.StringCollection lcFilePaths = new System.Collections.Specialized.StringCollection();
                foreach (string lcFullPath in loOpenFileDialog1.FileNames)
                {
                    lcFilePaths.Add(lcFullPath);
                }
                // When more than one file is chosen, the first path is moved to the end before
                // adding, so choosing A, B, C adds them in the order B, C, A.
                if (lcFilePaths.Count > 1)
                {
                    string lcTemp = lcFilePaths[0];
                    lcFilePaths.RemoveAt(0);
                    lcFilePaths.Add(lcTemp);
                }

                foreach (string lcFullPath in lcFilePaths)
                {
                    try
                    {
                        FileInfo loFileInfo = new FileInfo(lcFullPath);
                        // A file already in the list is matched by full path and skipped, so
                        // adding the same file twice keeps one entry. A path that FileInfo rejects
                        // is logged, and the remaining files are still added.
                        bool llAlreadyExists = false;
                        foreach (FileInfo loExistingFile in cSelectedFiles)
                        {
                            if (loExistingFile.FullName == loFileInfo.FullName)
                            {
                                llAlreadyExists = true;
                                break;
                            }
                        }
                        if (!llAlreadyExists)
                        {
                            cSelectedFiles.Add(loFileInfo);
                        }
                    }
                    catch (Exception loError)
                    {
                        OBRAVOMain.LogException(loError);
                    }
                }
                RefreshExportFileList();

                //Save the last opened file folder in the registry
                lKey = null;
                GC.Collect();
                GC.WaitForPendingFinalizers();
                // The key is reopened with CreateSubKey for the write, and the stored value is the
                // folder of the dialog's FileName.
                lKey = OBRAVOMain.PPLRegistry.Registry.CurrentUser.CreateSubKey(lcRegKey);
                lKey.SetValue(lcRegValue, Path.GetDirectoryName(loOpenFileDialog1.FileName));
            }
        }

        private void toolStripButtonRemovePoles_Click(object sender, EventArgs e)
        {
            int lnRemoved = 0;
            // Selected entries are first set to null and only removed afterwards, because removing
            // by index inside this loop would shift later indices. For example, selecting items 1
            // and 3 of five nulls both, then Remove(null) succeeds twice and three files remain.
            foreach (int lnSelectedIndex in cListBoxBatchPolesToExport.SelectedIndices)
            {
                cSelectedFiles[lnSelectedIndex] = null;
            }
            while (cSelectedFiles.Remove(null))
            {
                lnRemoved++;
            }
            RefreshExportFileList();
            toolStripButtonRemovePoles.Enabled = toolStripButtonExecuteBatch.Enabled = cListBoxBatchPolesToExport.Items.Count > 0;
        }

        /// <summary>
        /// Rebuilds the items from cSelectedFiles in list order, so item i always describes file i,
        /// which the MouseMove handler relies on.
        /// </summary>
        private void RefreshExportFileList()
        {
            cListBoxBatchPolesToExport.Items.Clear();

            // A name is added to the tracker once for every other file that shares it, so the
            // tracker can hold duplicates, but Contains needs only one. For example, P1.pplx found
            // in two folders shows both entries as "P1.pplx     (full path)", while a unique
            // Q.pplx shows just its name.
            System.Collections.Specialized.StringCollection lcOccurrenceTracker = new System.Collections.Specialized.StringCollection();
            foreach (FileInfo loFileInfoPrime in cSelectedFiles)
            {
                foreach (FileInfo loFileInfo in cSelectedFiles)
                {
                    if (!object.ReferenceEquals(loFileInfoPrime, loFileInfo) && loFileInfoPrime.Name == loFileInfo.Name)
                    {
                        lcOccurrenceTracker.Add(loFileInfoPrime.Name);
                    }
                }
            }

            foreach (FileInfo loFileInfo in cSelectedFiles)
            {
                if (lcOccurrenceTracker.Contains(loFileInfo.Name))
                {
                    cListBoxBatchPolesToExport.Items.Add(loFileInfo.Name + "     (" + loFileInfo.FullName + ")");
                }
                else
                {
                    cListBoxBatchPolesToExport.Items.Add(loFileInfo.Name);
                }
            }

            toolStripButtonRemovePoles.Enabled = toolStripButtonExecuteBatch.Enabled = cListBoxBatchPolesToExport.Items.Count > 0;
        }

        /// <summary>
        /// Only sets the drag effect. It is Copy when every dropped path ends in .pplx or .history
        /// (compared case-insensitively after trimming), and None otherwise, including for non-file
        /// data. An effect that is already set is left unchanged.
        /// </summary>
        private void cListBoxBatchPolesToExport_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Effect != DragDropEffects.None)
            {
                return;
            }
            bool llValidFiles = false;
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false) == true)
            {
                llValidFiles = true;
                string[] lcFilePaths = (string[])e.Data.GetData(DataFormats.FileDrop);
                foreach (var lcFilePath in lcFilePaths)
                {
                    if (lcFilePath.Trim().ToUpper().EndsWith(".PPLX") == false && lcFilePath.Trim().ToUpper().EndsWith(".HISTORY") == false)
                    {
                        llValidFiles = false;
                        break;
                    }
                }
            }
            if (llValidFiles)
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Repeats the same check while the pointer moves over the list.
        /// </summary>
        private void cListBoxBatchPolesToExport_DragOver(object sender, DragEventArgs e)
        {
            cListBoxBatchPolesToExport_DragEnter(sender, e);
        }

        /// <summary>
        /// Only .pplx paths are added. Other dropped files, .history ones included, are passed
        /// over, and duplicates by full path are skipped as in the Add Poles handler.
        /// </summary>
        private void cListBoxBatchPolesToExport_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false) == true)
            {
                string[] lcFilePaths = (string[])e.Data.GetData(DataFormats.FileDrop);
                foreach (var lcFilePath in lcFilePaths)
                {
                    try
                    {
                        if (lcFilePath.Trim().ToUpper().EndsWith(".PPLX"))
                        {
                            FileInfo loFileInfo = new FileInfo(lcFilePath);
                            bool llAlreadyExists = false;
                            foreach (FileInfo loExistingFile in cSelectedFiles)
                            {
                                if (loExistingFile.FullName == loFileInfo.FullName)
                                {
                                    llAlreadyExists = true;
                                    break;
                                }
                            }
                            if (!llAlreadyExists)
                            {
                                cSelectedFiles.Add(loFileInfo);
                            }
                        }
                    }
                    catch (Exception loError)
                    {
                        OBRAVOMain.LogException(loError);
                    }
                }
                RefreshExportFileList();
            }
            toolStripButtonRemovePoles.Enabled = toolStripButtonExecuteBatch.Enabled = cListBoxBatchPolesToExport.Items.Count > 0;
        }

        /// <summary>
        /// Shows the full path of the file under the pointer in the status bar, using the item
        /// index as an index into the file list. The label is cleared first, so it stays empty over
        /// blank space where IndexFromPoint finds no item.
        /// </summary>
        private void cListBoxBatchPolesToExport_MouseMove(object sender, MouseEventArgs e)
        {
            toolStripStatusLabel1.Text = string.Empty;
            try
            {
                Point lcMouseLoc = new Point(e.X, e.Y);
                int lnItemIndex = cListBoxBatchPolesToExport.IndexFromPoint(lcMouseLoc);
                if (lnItemIndex >= 0 && lnItemIndex < cListBoxBatchPolesToExport.Items.Count)
                {
                    toolStripStatusLabel1.Text = cListBoxBatchPolesToExport.cSelectedFiles[lnItemIndex].FullName;
                }
            }
            catch (Exception loError)
            {
                OBRAVOMain.LogException(loError);
            }
        }

        /// <summary>
        /// An empty list only shows a message. Otherwise the form passes itself to DoBatchReport.
        /// </summary>
        private void toolStripButtonExecuteBatch_Click(object sender, EventArgs e)
        {
            if (cSelectedFiles.Count < 1)
            {
                OBRAVOMessageBox.Show("No poles are selected for export.", "No Poles");
                return;
            }

            cOBRAVOMain.DoBatchReport(this);
        }

        private void cListBoxBatchPolesToExport_SelectedIndexChanged(object sender, EventArgs e)
        {
            toolStripButtonRemovePoles.Enabled = toolStripButtonExecuteBatch.Enabled = cListBoxBatchPolesToExport.Items.Count > 0;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: Remove and Execute start disabled, and the list box accepts drops and
        /// extended multi-item selection. Its drag, mouse and selection events are wired to the
        /// handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BatchPoleHelper));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddPoles = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRemovePoles = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonExecuteBatch = new System.Windows.Forms.ToolStripButton();
            this.cListBoxBatchPolesToExport = new ReorderListBox();
            this.allLoadCases = new System.Windows.Forms.CheckBox();
            this.allVersions = new System.Windows.Forms.CheckBox();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddPoles,
            this.toolStripButtonRemovePoles,
            this.toolStripButtonExecuteBatch});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(601, 25);
            this.toolStrip1.TabIndex = 3;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButtonAddPoles
            // 
            this.toolStripButtonAddPoles.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonAddPoles.Image")));
            this.toolStripButtonAddPoles.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddPoles.Name = "toolStripButtonAddPoles";
            this.toolStripButtonAddPoles.Size = new System.Drawing.Size(80, 22);
            this.toolStripButtonAddPoles.Text = "Add Poles";
            this.toolStripButtonAddPoles.Click += new System.EventHandler(this.toolStripButtonAddPoles_Click);
            // 
            // toolStripButtonRemovePoles
            // 
            this.toolStripButtonRemovePoles.Enabled = false;
            this.toolStripButtonRemovePoles.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonRemovePoles.Image")));
            this.toolStripButtonRemovePoles.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRemovePoles.Name = "toolStripButtonRemovePoles";
            this.toolStripButtonRemovePoles.Size = new System.Drawing.Size(101, 22);
            this.toolStripButtonRemovePoles.Text = "Remove Poles";
            this.toolStripButtonRemovePoles.Click += new System.EventHandler(this.toolStripButtonRemovePoles_Click);
            // 
            // toolStripButtonExecuteBatch
            // 
            this.toolStripButtonExecuteBatch.Enabled = false;
            this.toolStripButtonExecuteBatch.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonExecuteBatch.Image")));
            this.toolStripButtonExecuteBatch.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonExecuteBatch.Name = "toolStripButtonExecuteBatch";
            this.toolStripButtonExecuteBatch.Size = new System.Drawing.Size(156, 22);
            this.toolStripButtonExecuteBatch.Text = "Execute Batch Operation";
            this.toolStripButtonExecuteBatch.Click += new System.EventHandler(this.toolStripButtonExecuteBatch_Click);
            // 
            // cListBoxBatchPolesToExport
            // 
            this.cListBoxBatchPolesToExport.AllowDrop = true;
            this.cListBoxBatchPolesToExport.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cListBoxBatchPolesToExport.FormattingEnabled = true;
            this.cListBoxBatchPolesToExport.IntegralHeight = false;
            this.cListBoxBatchPolesToExport.Location = new System.Drawing.Point(0, 50);
            this.cListBoxBatchPolesToExport.Name = "cListBoxBatchPolesToExport";
            this.cListBoxBatchPolesToExport.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.cListBoxBatchPolesToExport.Size = new System.Drawing.Size(601, 421);
            this.cListBoxBatchPolesToExport.TabIndex = 9;
            this.cListBoxBatchPolesToExport.SelectedIndexChanged += new System.EventHandler(this.cListBoxBatchPolesToExport_SelectedIndexChanged);
            this.cListBoxBatchPolesToExport.DragDrop += new System.Windows.Forms.DragEventHandler(this.cListBoxBatchPolesToExport_DragDrop);
            this.cListBoxBatchPolesToExport.DragEnter += new System.Windows.Forms.DragEventHandler(this.cListBoxBatchPolesToExport_DragEnter);
            this.cListBoxBatchPolesToExport.DragOver += new System.Windows.Forms.DragEventHandler(this.cListBoxBatchPolesToExport_DragOver);
            this.cListBoxBatchPolesToExport.MouseMove += new System.Windows.Forms.MouseEventHandler(this.cListBoxBatchPolesToExport_MouseMove);
            // 
            // allLoadCases
            // 
            this.allLoadCases.AutoSize = true;
            this.allLoadCases.Location = new System.Drawing.Point(111, 28);
            this.allLoadCases.Name = "allLoadCases";
            this.allLoadCases.Size = new System.Drawing.Size(93, 17);
            this.allLoadCases.TabIndex = 10;
            this.allLoadCases.Text = "All LoadCases";
            this.allLoadCases.UseVisualStyleBackColor = true;
            // 
            // allVersions
            // 
            this.allVersions.AutoSize = true;
            this.allVersions.Location = new System.Drawing.Point(12, 28);
            this.allVersions.Name = "allVersions";
            this.allVersions.Size = new System.Drawing.Size(80, 17);
            this.allVersions.TabIndex = 11;
            this.allVersions.Text = "All Versions";
            this.allVersions.UseVisualStyleBackColor = true;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 474);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(601, 22);
            this.statusStrip1.TabIndex = 14;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(17, 17);
            this.toolStripStatusLabel1.Text = "--";
            // 
            // BatchPoleHelper
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(601, 496);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.allVersions);
            this.Controls.Add(this.allLoadCases);
            this.Controls.Add(this.cListBoxBatchPolesToExport);
            this.Controls.Add(this.toolStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BatchPoleHelper";
            this.ShowInTaskbar = false;
            this.Text = "Batch Pole Operation";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
