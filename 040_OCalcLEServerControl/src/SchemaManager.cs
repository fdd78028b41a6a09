/*
 * A tool window that lists a project's schemas from the service and lets the user upload a
 * configuration file as a new staged schema, mark one schema active, or open one as text
 * documentation. Every server call goes through the owning control's cServiceClient and uses its
 * cCurrentProject, so that control must have a current project before the form loads. The grid's
 * row selection, read through cCurrentSchema, picks the schema that Set Active and View act on.
 * After each change RebuiltSchemasList reloads cSchemas from the server and rebinds the grid, so
 * the window shows server state again.
 */
using System;
using OCalcLE_ServerControl.OCalcLEService;
using LoadCalc;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Diagnostics;

namespace OCalcLE_ServerControl
{
    public class SchemaManager : System.Windows.Forms.Form
    {
        /// <summary>
        /// Owner that supplies the service client and the current project; it is assumed non-null,
        /// since every handler uses it without a check.
        /// </summary>
        private ServerManagerUserControl cForm;
        private System.ComponentModel.IContainer components;
        private MenuStrip menuStrip1;
        private DataGridView schemaGridView;
        private ToolStripMenuItem uploadSchemaToolStripMenuItem;
        private ToolStripMenuItem setActiveSchemaToolStripMenuItem;
        private ToolStripMenuItem viewSchemaToolStripMenuItem;
        private ToolStripMenuItem refreshToolStripMenuItem;
        /// <summary>
        /// Data source of the grid, replaced on every rebuild. Set Active scans it for Active
        /// entries, so it reflects the last load rather than live server state.
        /// </summary>
        List<SchemaWrapper> cSchemas = new List<SchemaWrapper>();

        public SchemaManager(ServerManagerUserControl pForm)
        {
            cForm = pForm;
            this.InitializeComponent();
        }

        private void SchemaManager_Load(object sender, EventArgs e)
        {
            this.RebuiltSchemasList();
        }

        /// <summary>
        /// Builds a new list and assigns it to DataSource rather than editing the old one, so the
        /// grid rebinds to a fresh set of SchemaWrapper rows.
        /// </summary>
        void RebuiltSchemasList()
        {
            cSchemas = new List<SchemaWrapper>();
            foreach (var lSchema in cForm.cServiceClient.GetSchemaInfoForProject(cForm.cCurrentProject.cProject).ToList())
            {
                cSchemas.Add(new SchemaWrapper(lSchema));
            }
            schemaGridView.DataSource = cSchemas;
        }

        private void uploadSchemaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog lDialog = new OpenFileDialog())
            {
                lDialog.Filter = "Configuration (.lccfg)|*.lccfg";
                lDialog.Title = "Save Configuration";
                // The third argument is the fallback when the registry has no value, and
                // GetValueString also writes that fallback back to the registry.
                lDialog.InitialDirectory = OBRAVORegistry.GetValueString("LoadCalcConfigPath", "Last", Path.GetTempPath());
                if (lDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // Remembers the chosen folder so the next dialog opens there.
                    OBRAVORegistry.SetValue("LoadCalcConfigPath", "Last", Path.GetDirectoryName(lDialog.FileName));
                    // Parses the file into a LoadCalc.Schema before uploading. This yields the
                    // SchemaID that the link needs, and a file that fails to parse throws here
                    // before anything reaches the server.
                    LoadCalc.Schema lSchema = new LoadCalc.Schema();
                    using (StreamReader lFile = new StreamReader(lDialog.FileName))
                    {
                        using (XmlReader lReader = XmlReader.Create(lFile))
                        {
                            LoadCalc.SerializationReader lIn = new SerializationReaderXml(lReader);
                            lSchema.Restore(lIn);
                        }
                    }

                    //Upload schema to Server
                    {
                        OCalcLEService.Schema lSchemaB = new OCalcLEService.Schema();

                        lSchemaB.Date = DateTime.Now;
                        lSchemaB.Name = Path.GetFileName(lDialog.FileName); 
                        // New uploads always start as "Staged"; only Set Active changes the status
                        // afterwards.
                        lSchemaB.Status = "Staged";
                        // Reads the file a second time and sends the raw text, not a
                        // re-serialization of the restored object.
                        lSchemaB.SchemaXml = File.ReadAllText(lDialog.FileName);
                        lSchemaB.ProjectId = cForm.cCurrentProject.cProject.Id;
                        {
                            // AddSchema must come first because its returned record carries the
                            // server Id that AddInternalSchemaLink pairs with the local SchemaID.
                            OCalcLEService.Schema lReturnSchema = cForm.cServiceClient.AddSchema(lSchemaB);
                            cForm.cServiceClient.AddInternalSchemaLink(lReturnSchema.Id, lSchema.SchemaID.ToString()); //Add link internal to OCaclLe
                            this.RebuiltSchemasList();
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Yields the bound wrapper only when exactly one row is selected. With zero or several
        /// selected rows it returns null, and the handlers then show a prompt.
        /// </summary>
        public SchemaWrapper cCurrentSchema
        {
            get
            {
                if (schemaGridView.SelectedRows.Count == 1)
                {
                    DataGridViewRow lRow = schemaGridView.SelectedRows[0];
                    if (lRow.DataBoundItem is SchemaWrapper)
                    {
                        return lRow.DataBoundItem as SchemaWrapper;
                    }
                }
                return null;
            }
        }

        private void setActiveSchemaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (cCurrentSchema == null)
            {
                MessageBox.Show("Please select schema to set as active.");
                return;
            }

            // Demotes every entry that was Active in the loaded list before promoting the
            // selection, so at most one of the loaded schemas ends up Active. SchemaXml is cleared
            // before each UpdateSchema so the status change is sent without the schema text.
            foreach (SchemaWrapper lExist in cSchemas)
            {
                if (lExist.cSchema.Status == "Active")
                {
                    lExist.cSchema.Status = "Inactive";
                    lExist.cSchema.SchemaXml = null;
                    cForm.cServiceClient.UpdateSchema(lExist.cSchema);
                }
            }

            {
                // The grid row and the cSchemas entry are the same object, so an already-Active
                // selection is first sent as Inactive in the loop and then sent again here as
                // Active.
                OCalcLEService.Schema lSchema = cCurrentSchema.cSchema;
                lSchema.SchemaXml = null;
                lSchema.Status = "Active";
                cForm.cServiceClient.UpdateSchema(lSchema);
                this.RebuiltSchemasList();
            }
        }

        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.RebuiltSchemasList();
        }

        private void viewSchemaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (cCurrentSchema == null)
            {
                MessageBox.Show("Please select schema to view.");
                return;
            }

            LoadCalc.Schema lSchema = new LoadCalc.Schema();

            // Fetches the full record by Id instead of using the grid entry, then parses its
            // SchemaXml with the same XML reader path as the upload.
            OCalcLEService.Schema lReturnSchema = cForm.cServiceClient.GetSchema(cCurrentSchema.cSchema.Id);
            using (var sr = new StringReader(lReturnSchema.SchemaXml))
            {
                using (XmlReader lReader = XmlReader.Create(sr))
                {
                    LoadCalc.SerializationReader lIn = new SerializationReaderXml(lReader);
                    lSchema.Restore(lIn);
                    var lCatalog = lSchema.cReferenceCatalog;
                    // Blanks the reference catalog before Save, so the documentation text is
                    // produced without it.
                    lSchema.cReferenceCatalog = string.Empty;

                    // GetTempFileName creates an empty file. Appending ".txt" gives a second path,
                    // which is the one written, so the shell opens it with the text-file handler.
                    var lPath = Path.GetTempFileName() + ".txt";
                    DocumentationWriter lWriter = new DocumentationWriter();
                    lSchema.Save(lWriter);
                    File.WriteAllText(lPath, lWriter.GetString());


                    ProcessStartInfo lInfo = new ProcessStartInfo();
                    // Shell execution is needed to open a document by its associated program
                    // rather than run it as an executable.
                    lInfo.UseShellExecute = true;
                    lInfo.FileName = lPath;
                    Process.Start(lInfo);
                }
            }
        }

        /// <summary>
        /// Disposes the designer's component container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the menu items are Refresh, Upload, Set Active and View in that order.
        /// The grid is read-only with full-row selection, which is what cCurrentSchema relies on.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SchemaManager));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uploadSchemaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setActiveSchemaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewSchemaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.schemaGridView = new System.Windows.Forms.DataGridView();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.schemaGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.refreshToolStripMenuItem,
            this.uploadSchemaToolStripMenuItem,
            this.setActiveSchemaToolStripMenuItem,
            this.viewSchemaToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(715, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // refreshToolStripMenuItem
            // 
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            this.refreshToolStripMenuItem.Size = new System.Drawing.Size(58, 20);
            this.refreshToolStripMenuItem.Text = "Refresh";
            this.refreshToolStripMenuItem.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
            // 
            // uploadSchemaToolStripMenuItem
            // 
            this.uploadSchemaToolStripMenuItem.Name = "uploadSchemaToolStripMenuItem";
            this.uploadSchemaToolStripMenuItem.Size = new System.Drawing.Size(102, 20);
            this.uploadSchemaToolStripMenuItem.Text = "Upload Schema";
            this.uploadSchemaToolStripMenuItem.Click += new System.EventHandler(this.uploadSchemaToolStripMenuItem_Click);
            // 
            // setActiveSchemaToolStripMenuItem
            // 
            this.setActiveSchemaToolStripMenuItem.Name = "setActiveSchemaToolStripMenuItem";
            this.setActiveSchemaToolStripMenuItem.Size = new System.Drawing.Size(116, 20);
            this.setActiveSchemaToolStripMenuItem.Text = "Set Active Schema";
            this.setActiveSchemaToolStripMenuItem.Click += new System.EventHandler(this.setActiveSchemaToolStripMenuItem_Click);
            // 
            // viewSchemaToolStripMenuItem
            // 
            this.viewSchemaToolStripMenuItem.Name = "viewSchemaToolStripMenuItem";
            this.viewSchemaToolStripMenuItem.Size = new System.Drawing.Size(89, 20);
            this.viewSchemaToolStripMenuItem.Text = "View Schema";
            this.viewSchemaToolStripMenuItem.Click += new System.EventHandler(this.viewSchemaToolStripMenuItem_Click);
            // 
            // schemaGridView
            // 
            this.schemaGridView.AllowUserToAddRows = false;
            this.schemaGridView.AllowUserToDeleteRows = false;
            this.schemaGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.schemaGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.schemaGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.schemaGridView.Location = new System.Drawing.Point(0, 24);
            this.schemaGridView.Name = "schemaGridView";
            this.schemaGridView.ReadOnly = true;
            this.schemaGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.schemaGridView.Size = new System.Drawing.Size(715, 443);
            this.schemaGridView.TabIndex = 1;
            // 
            // SchemaManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(715, 467);
            this.Controls.Add(this.schemaGridView);
            this.Controls.Add(this.menuStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "SchemaManager";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Schema Manager";
            this.Load += new System.EventHandler(this.SchemaManager_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.schemaGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }
}
