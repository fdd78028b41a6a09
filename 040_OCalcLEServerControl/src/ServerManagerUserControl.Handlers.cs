/*
 * Runs an admin panel backed by a WCF service. Customers are fetched and bound to one grid, then
 * the selected customer's collectors and projects, then the selected project's analyses. Menu
 * handlers open dialogs or call the service for the selected record. Rebinding a grid raises its
 * SelectionChanged event, so a customer reload cascades into projects and collectors, and in
 * master mode a project reload cascades into analyses. ConnectToServer must run first: it creates
 * cServiceClient, which every rebuild and handler uses, and sets cModeKey, which decides whether
 * the customer pane appears. The cCurrent* properties define "selected" for all handlers, and the
 * analysis filter settings are saved to and restored from OBRAVORegistry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using OBRAVOWinFormsUtilities;

namespace OCalcLE_ServerControl
{
    public partial class ServerManagerUserControl : UserControl
    {
        /// <summary>
        /// cModeKey is compared against this value. Equality is master mode, which shows the
        /// customer pane, loads customers, allows customer add/edit, refreshes analyses on project
        /// change and lets AdminAllowed pass without further checks.
        /// </summary>
        private const int cMasterKey = 6063521;
        private EndpointAddress   cServiceEndPoint;
        /// <summary>
        /// Null until ConnectToServer builds it, so any Rebuild* call or service-calling handler
        /// made before connecting dereferences null. It is public, and the dialogs below are
        /// constructed with this control.
        /// </summary>
        public OCalcLE_ServerControl.OCalcLEService.OCalcLEServiceClient cServiceClient;

        /// <summary>
        /// Bounds of the collected-date filter, created in the constructor and hosted in
        /// filterToolStrip. An unchecked picker contributes no bound to the query.
        /// </summary>
        DateTimePicker cUploadedStart;
        DateTimePicker cUploadedEnd;
        /// <summary>
        /// Index 0 lists all analyses; index 1 makes RebuildAnalysesList pass newOnly as true.
        /// </summary>
        ToolStripComboBox cFilterType;

        /// <summary>
        /// Resolves in this order: cCustomerEx if set, otherwise the bound item of the grid's
        /// selected row, but only when exactly one row is selected and it is a CustomerNameWrapper.
        /// In every other case, including several selected rows, it returns null.
        /// </summary>
        public CustomerNameWrapper cCurrentCustomer
        {
            get
            {
                if (cCustomerEx != null)
                    return cCustomerEx;
                                
                if (this.customersDataGridView.SelectedRows.Count == 1)
                {
                    DataGridViewRow row = this.customersDataGridView.SelectedRows[0];

                    if (row.DataBoundItem is CustomerNameWrapper)
                    {
                        CustomerNameWrapper selectedCustomer = row.DataBoundItem as CustomerNameWrapper;

                        return selectedCustomer;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Follows the same resolution rule as cCurrentCustomer, using cCollectorEx and
        /// collectorsGridView.
        /// </summary>
        public CollectorWrapper cCurrentCollector
        {
            get
            {
                if (cCollectorEx != null)
                    return cCollectorEx;

                if (this.collectorsGridView.SelectedRows.Count == 1)
                {
                    DataGridViewRow row = this.collectorsGridView.SelectedRows[0];

                    if (row.DataBoundItem is CollectorWrapper)
                    {
                        CollectorWrapper selectedCollector = row.DataBoundItem as CollectorWrapper;

                        return selectedCollector;
                    }
                }
                return null;
            }
        }
        /// <summary>
        /// Follows the same resolution rule, using cProjectEx and projectsGridView.
        /// </summary>
        public ProjectWrapper cCurrentProject
        {
            get
            {
                if (cProjectEx != null)
                    return cProjectEx;

                if (this.projectsGridView.SelectedRows.Count == 1)
                {
                    DataGridViewRow row = this.projectsGridView.SelectedRows[0];

                    if (row.DataBoundItem is ProjectWrapper)
                    {
                        ProjectWrapper selectedProject = row.DataBoundItem as ProjectWrapper;

                        return selectedProject;
                    }
                }
                return null;
            }
        }
        /// <summary>
        /// Follows the same resolution rule, using cAnalysisEx and analysesGridView.
        /// </summary>
        public AnalysisWrapper cCurrentAnalysis
        {
            get
            {
                if (cAnalysisEx != null)
                    return cAnalysisEx;

                if (this.analysesGridView.SelectedRows.Count == 1)
                {
                    DataGridViewRow row = this.analysesGridView.SelectedRows[0];

                    if (row.DataBoundItem is AnalysisWrapper)
                    {
                        AnalysisWrapper selectedAnalysis = row.DataBoundItem as AnalysisWrapper;

                        return selectedAnalysis;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Each rebuild replaces the list object and binds the new one as the grid's DataSource, so
        /// grid rows are these wrappers. A reference to an older list does not see later rebuilds.
        /// </summary>
        public List<CustomerNameWrapper> cCustomers = new List<CustomerNameWrapper>();
        public List<CollectorWrapper> cCollectors = new List<CollectorWrapper>();
        public List<ProjectWrapper> cProjects = new List<ProjectWrapper>();
        public List<AnalysisWrapper> cAnalysis = new List<AnalysisWrapper>();
        /// <summary>
        /// These are public overrides. When one is set, its cCurrent* property returns it
        /// regardless of the grid. For example, with cCustomerEx set, AdminAllowed and every
        /// customer handler act on that customer even when no row is selected.
        /// </summary>
        public CustomerNameWrapper cCustomerEx = null;
        public CollectorWrapper cCollectorEx = null;
        public ProjectWrapper cProjectEx = null;
        public AnalysisWrapper cAnalysisEx = null;
        /// <summary>
        /// Only ConnectToServer sets this. It stays 0 until then, so master-only paths remain off.
        /// </summary>
        private int cModeKey = 0;
        /// <summary>
        /// Filled by GetSchemaAndAnalysis and kept for the control's lifetime. Nothing here removes
        /// entries, so a schema is fetched from the service at most once per Guid once it has been
        /// cached.
        /// </summary>
        private Dictionary<System.Guid, LoadCalc.Schema> cCachedSchemas = new Dictionary<Guid, LoadCalc.Schema>();

        public ServerManagerUserControl()
        {
            // The designer-built controls, including filterToolStrip, must exist before the filter
            // items are added below.
            InitializeComponent();

            cUploadedStart = new DateTimePicker();
            cUploadedStart.Name = "UploadedStart";
            cUploadedStart.ShowCheckBox = true;
            cUploadedStart.Format = DateTimePickerFormat.Short;

            cUploadedEnd = new DateTimePicker();
            cUploadedEnd.Name = "UploadedEnd";
            cUploadedEnd.ShowCheckBox = true;
            cUploadedEnd.Format = DateTimePickerFormat.Short;

            // Saved values are restored before the handlers are attached further down. Otherwise
            // setting Value, Checked or SelectedIndex would raise FilterChanged, write straight
            // back to the registry and run RebuildAnalysesList during construction.
            RestoreFilter(cUploadedStart);
            RestoreFilter(cUploadedEnd);

            cFilterType = new ToolStripComboBox();
            cFilterType.DropDownStyle = ComboBoxStyle.DropDownList;
            cFilterType.Items.Add("All Analyses");
            cFilterType.Items.Add("New Only");
            // The stored text goes through Convert.ToInt32. Non-numeric text throws
            // FormatException, and any index other than 0 or 1 is rejected by the SelectedIndex
            // setter, so construction fails either way.
            cFilterType.SelectedIndex = System.Convert.ToInt32(OBRAVORegistry.GetValueString("OCalcLE/AnalysesFilterType", "Index", "0"));

            this.filterToolStrip.Items.Add(cFilterType);
            this.filterToolStrip.Items.Add(new ToolStripSeparator());
            this.filterToolStrip.Items.Add(new ToolStripLabel("Collected:"));
            // DateTimePicker is not a ToolStripItem, so each picker is wrapped in a
            // ToolStripControlHost to sit on the strip.
            this.filterToolStrip.Items.Add(new ToolStripControlHost(cUploadedStart));
            this.filterToolStrip.Items.Add(new ToolStripControlHost(cUploadedEnd));
            this.filterToolStrip.Items.Add(new ToolStripSeparator());

            cUploadedStart.ValueChanged += FilterChanged;
            cUploadedEnd.ValueChanged += FilterChanged;
            cFilterType.SelectedIndexChanged += FilterChanged;
        }

        /// <summary>
        /// Shared by all three filter controls. The type index is saved on every change. The date
        /// and its enabled state are saved only for the picker that raised the event, under that
        /// picker's Name, which is the key RestoreFilter reads. The list is then re-queried from
        /// the service.
        /// </summary>
        void FilterChanged(object sender, System.EventArgs e)
        {
            OBRAVORegistry.SetValue("OCalcLE/AnalysesFilterType", "Index", this.cFilterType.SelectedIndex.ToString());
            if (sender is DateTimePicker)
            {
                // ToShortDateString drops the time part. The text is written in the current
                // culture's format and parsed back by DateTime.TryParse in the same culture.
                OBRAVORegistry.SetValue("OCalcLE/AnalysesFilterDate", (sender as DateTimePicker).Name, (sender as DateTimePicker).Value.ToShortDateString());
                OBRAVORegistry.SetValue("OCalcLE/AnalysesFilterEnabled", (sender as DateTimePicker).Name, (sender as DateTimePicker).Checked.ToString());
            }

            this.RebuildAnalysesList();
        }

        /// <summary>
        /// When no value is stored, the default is the current time as text. Text that fails to
        /// parse also falls back to now. A missing enabled flag means unchecked; stored text other
        /// than True or False (in any case) makes Convert.ToBoolean throw.
        /// </summary>
        void RestoreFilter(DateTimePicker pDateTimePicker)
        {
            DateTime xValue;
            if (DateTime.TryParse(OBRAVORegistry.GetValueString("OCalcLE/AnalysesFilterDate", pDateTimePicker.Name, DateTime.Now.ToString()), out xValue))
            {
                pDateTimePicker.Value = xValue;
            }
            else
            {
                pDateTimePicker.Value = DateTime.Now;
            }
            pDateTimePicker.Checked = System.Convert.ToBoolean(OBRAVORegistry.GetValueString("OCalcLE/AnalysesFilterEnabled", pDateTimePicker.Name, "False"));
        }

        /// <summary>
        /// Master mode always passes. Otherwise the current collector's Id must equal the current
        /// customer's PrimaryCollectorId or SecondaryCollectorId. A null customer or collector
        /// returns false silently; the message appears only when both exist but do not match. Every
        /// caller simply returns on false.
        /// </summary>
        private bool AdminAllowed()
        {
            if (cModeKey == cMasterKey)
                return true;

            if (this.cCurrentCustomer == null)
                return false;

            if (this.cCurrentCollector == null)
                return false;

            if (this.cCurrentCustomer.cCustomerWrapper.cCustomer.PrimaryCollectorId == this.cCurrentCollector.cCollector.Id ||
                this.cCurrentCustomer.cCustomerWrapper.cCustomer.SecondaryCollectorId == this.cCurrentCollector.cCollector.Id)
                return true;

            System.Windows.Forms.MessageBox.Show("Only the primary or secondary administrator can perform this task.");
            return false;
        }
        
        /// <summary>
        /// With the default pKey of 0, the control runs in non-master mode. The order is: store the
        /// key, build the endpoint, binding and client, show or hide the customer pane, then load
        /// customers. A WCF client contacts the server only on its first call, so a bad address
        /// first fails inside RebuildCustomerList. Any exception is shown, and the cursor is reset
        /// on both paths.
        /// </summary>
        public void ConnectToServer(int pKey = 0)
        {
            cModeKey = pKey;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            try
            {
                // The service address is a per-user registry value; by default the service on this machine.
                cServiceEndPoint = new EndpointAddress(new Uri(OBRAVORegistry.GetValueString("OCalcLE/Server", "Address", "http://127.0.0.1:8733/OCalcLEService.svc")));

                BasicHttpBinding xBindingD = new BasicHttpBinding();

                // In buffered transfer mode, BasicHttpBinding requires MaxBufferSize to equal
                // MaxReceivedMessageSize. Both are set to int.MaxValue, so large XML and image
                // replies are not rejected. 524288 is the binding's own default pool size.
                xBindingD.MaxReceivedMessageSize = 2147483647;
                xBindingD.MaxBufferPoolSize = 524288;
                xBindingD.MaxBufferSize = 2147483647;

                cServiceClient = new OCalcLEService.OCalcLEServiceClient(xBindingD, cServiceEndPoint);

                // The left pane, holding the customer tab, is shown only in master mode.
                splitContainer1.Panel1Collapsed = !(cModeKey == cMasterKey);

                this.RebuildCustomerList();

            }
            catch (Exception pException)
            {
                System.Windows.Forms.MessageBox.Show(pException.Message, "Error");
            }
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

        }
        /// <summary>
        /// Does nothing outside master mode. Rebinding the grid raises SelectionChanged, which
        /// rebuilds collectors and projects for the customer that ends up selected.
        /// </summary>
        public void RebuildCustomerList()
        {
            if (cModeKey != cMasterKey)
                return;

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            try
            {
                cCustomers = new List<CustomerNameWrapper>();
                // GetCustomers returns every customer. Each record is wrapped twice: in a
                // CustomerWrapper that also holds this control, and in the CustomerNameWrapper
                // that serves as the grid row.
                foreach (OCalcLE_ServerControl.OCalcLEService.Customer xRecord in cServiceClient.GetCustomers())
                {
                    cCustomers.Add(new CustomerNameWrapper(new CustomerWrapper(xRecord,this)));
                }

                this.customersDataGridView.DataSource = cCustomers;
            }
            catch (Exception pException)
            {
                System.Windows.Forms.MessageBox.Show(pException.Message, "Error");
            }
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Returns early unless exactly one customer resolves. Lists are rebuilt before the
        /// property grid switches to the new customer's wrapper.
        /// </summary>
        private void customersDataGridView_SelectionChanged(object sender, EventArgs e)
        {
            if (this.cCurrentCustomer == null)
                return;

            this.RebuildProjectsList();

            this.customerInfo.SelectedObject = cCurrentCustomer.cCustomerWrapper;
        }

        /// <summary>
        /// Collectors are rebuilt first because rebinding projectsGridView can trigger
        /// RebuildAnalysesList, which looks up collector names in cCollectors. There is no
        /// try/catch here, so service errors propagate to the calling handler.
        /// </summary>
        public void RebuildProjectsList()
        {
            if (this.cCurrentCustomer != null)
            {
                this.RebuildCollectorsList();

                cProjects = new List<ProjectWrapper>();
                // GetProjects returns projects for all customers, and this loop filters them on
                // the client. For example, with customer Id 5 selected, only records whose
                // CustomerId is 5 are kept.
                foreach (OCalcLE_ServerControl.OCalcLEService.Project xRecord in cServiceClient.GetProjects())
                {
                    if (xRecord.CustomerId == this.cCurrentCustomer.cCustomerWrapper.cCustomer.Id)
                    {
                        cProjects.Add(new ProjectWrapper(xRecord,this));
                    }
                }

                this.projectsGridView.DataSource = cProjects;
            }
        }

        public void RebuildCollectorsList()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            try
            {
                if (this.cCurrentCustomer != null)
                {
                    cCollectors = new List<CollectorWrapper>();
                    // Unlike projects, collectors are filtered by the service, which is given the
                    // whole customer record.
                    foreach (OCalcLE_ServerControl.OCalcLEService.Collector xRecord in cServiceClient.GetCollectorsForCustomer(this.cCurrentCustomer.cCustomerWrapper.cCustomer).ToList())
                    {
                        cCollectors.Add(new CollectorWrapper(xRecord));
                    }

                    this.collectorsGridView.DataSource = cCollectors;
                }
            }
            catch (Exception pException)
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                System.Windows.Forms.MessageBox.Show("Error getting collectors list : " + pException.Message, "Error");
            }
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Remembers the current row index, re-queries with the filter, rebinds, then restores the
        /// position clamped to the new row count. With no current project, nothing is fetched and
        /// the grid keeps its previous rows.
        /// </summary>
        public void RebuildAnalysesList()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            int lRowIndex = -1;

            if (this.analysesGridView.CurrentRow != null)
            {
                lRowIndex = this.analysesGridView.CurrentRow.Index;
            }
            try
            {
                if (this.cCurrentProject != null)
                {
                    this.cAnalysis = new List<AnalysisWrapper>();
                    bool lNewOnly = this.cFilterType.SelectedIndex == 1;

                    DateTime? lUploadedStart = default(DateTime?);
                    DateTime? lUploadedEnd = default(DateTime?);

                    // Each unchecked picker leaves its value null, which leaves that end of the
                    // date range open. For example, with only the start checked, analyses from
                    // that date on are requested with no upper bound.
                    if (this.cUploadedStart.Checked) lUploadedStart = this.cUploadedStart.Value;
                    if (this.cUploadedEnd.Checked) lUploadedEnd = this.cUploadedEnd.Value;

                    foreach (OCalcLE_ServerControl.OCalcLEService.Analysis xRecord in cServiceClient.GetAnalysisInfoForProject(this.cCurrentProject.cProject, lNewOnly, lUploadedStart, lUploadedEnd).ToList())
                    {
                        // Linear search of the loaded collectors. An analysis whose CollectorId is
                        // not among this customer's collectors gets an empty collector name.
                        string lCollectorName = string.Empty;

                        foreach (CollectorWrapper xWrapper in cCollectors)
                        {
                            if (xWrapper.cCollector.Id == xRecord.CollectorId)
                            {
                                lCollectorName = xWrapper.Collector_Name;
                                break;
                            }
                        }

                        this.cAnalysis.Add(new AnalysisWrapper(xRecord,lCollectorName));
                    }

                    this.analysesGridView.DataSource = cAnalysis;
                }
            }
            catch (Exception pException)
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                System.Windows.Forms.MessageBox.Show("Error getting analyses list : " + pException.Message, "Error");
            }

            // Worked example: row 7 was current and the new query returns 5 rows, so lRowIndex is
            // clamped to 4 and cell [0,4] becomes current. If the grid is empty or had no current
            // row, the position is left as it is.
            if (lRowIndex > -1 && this.analysesGridView.RowCount > 0)
            {
                if (lRowIndex >= this.analysesGridView.RowCount)
                    lRowIndex = this.analysesGridView.RowCount - 1;
                
                this.analysesGridView.CurrentCell = this.analysesGridView[0, lRowIndex];
            }

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        private void editCustomerToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            // The two set-user items need both a current project and a current collector. The Edit
            // Collector menu on the collectors tab is given the same enabled state.
            this.setPrimaryUserToolStripMenuItem.Enabled = this.cCurrentProject != null && this.cCurrentCollector != null;
            this.setSecondaryUserToolStripMenuItem.Enabled = this.setPrimaryUserToolStripMenuItem.Enabled;
            this.editCollectorToolStripMenuItem.Enabled = this.setPrimaryUserToolStripMenuItem.Enabled;
        }

        /// <summary>
        /// Master mode only. The second argument to NewCustomerForm is false here and true for
        /// editing. The using block disposes the dialog once it closes.
        /// </summary>
        private void addNewCustomerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (cModeKey != cMasterKey)
                return;

            using (NewCustomerForm newCustomer = new NewCustomerForm(this, false))
            {
                newCustomer.ShowDialog();
            }
        }

        private void editCustomerRecordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (cModeKey != cMasterKey)
                return;

            using (NewCustomerForm editCustomer = new NewCustomerForm(this, true))
            {
                editCustomer.ShowDialog();
            }
        }

        private void editCollectorToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            // Both collector actions need a current collector, which may come from cCollectorEx or
            // from a single selected row.
            this.updateCollectorInfoToolStripMenuItem.Enabled = this.cCurrentCollector != null;
            this.resetPasswordToolStripMenuItem.Enabled = this.cCurrentCollector != null;
        }

        /// <summary>
        /// Uses the same gate as the other collector handlers: a current customer, then
        /// AdminAllowed. The form then opens in UpdateCollector mode.
        /// </summary>
        private void updateCollectorInfoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.cCurrentCustomer == null)
                return;

            if (!AdminAllowed())
                return;

            using (NewCollectorForm xCollectorForm = new NewCollectorForm(this, OCalcLE_ServerControl.NewCollectorForm.CollectorFormMode.UpdateCollector))
            {
                xCollectorForm.ShowDialog();
            }
        }

        private void resetPasswordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.cCurrentCustomer == null)
                return;

            if (!AdminAllowed())
                return;

            using (NewCollectorForm xCollectorForm = new NewCollectorForm(this, OCalcLE_ServerControl.NewCollectorForm.CollectorFormMode.ResetPassword))
            {
                xCollectorForm.ShowDialog();
            }
        }

        private void addNewCollectorToCustomerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.cCurrentCustomer == null)
                return;

            if (!AdminAllowed())
                return;

            using (NewCollectorForm xCollectorForm = new NewCollectorForm(this, OCalcLE_ServerControl.NewCollectorForm.CollectorFormMode.AddNewCollector))
            {
                xCollectorForm.ShowDialog();
            }
        }

        /// <summary>
        /// Asks for a user name with the GetValue dialog, fetches that collector, links it to the
        /// current customer, then reloads the collectors grid.
        /// </summary>
        private void selectExitingCollectorFromAnotherCustomerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.cCurrentCustomer == null)
                return;

            if (!AdminAllowed())
                return;

            using (GetValue xValue = new GetValue())
            {
                xValue.cLabel.Text = "User Name:";
                if (xValue.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    OCalcLE_ServerControl.OCalcLEService.Collector xCollector = null;
                    // Any failure in the lookup is swallowed and reported as "Collector not
                    // found". AddCollectorToCustomer sits outside a try, so its exceptions leave
                    // this handler.
                    try
                    {
                        xCollector = cServiceClient.GetCollectorForUserName(xValue.cValue.Text);
                    }
                    catch { }

                    if (xCollector == null)
                    {
                        System.Windows.Forms.MessageBox.Show("Collector not found.");
                    }
                    else
                    {
                        cServiceClient.AddCollectorToCustomer(this.cCurrentCustomer.cCustomerWrapper.cCustomer,xCollector);

                        this.RebuildCollectorsList();
                    }
                }
            }
        }

        /// <summary>
        /// AdminAllowed runs before the project check, so in non-master mode its message can appear
        /// even when no project is selected. Collectors are reloaded after the dialog closes,
        /// whatever its result.
        /// </summary>
        private void assignCollectorsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!AdminAllowed())
                return;

            if (this.cCurrentProject == null)
                return;

            using (AssignedCollectors xAssigned = new AssignedCollectors(this))
            {
                xAssigned.ShowDialog();
                RebuildCollectorsList();
            }

        }

        /// <summary>
        /// Lets the host act on "Process Analysis". Subscribers receive the current analysis
        /// wrapper, and nothing happens when there is no subscriber or no current analysis.
        /// </summary>
        public delegate void GetAnalysisEventHandler(AnalysisWrapper pAnalysis);
        public event GetAnalysisEventHandler GetAnalysisEvent;
        private void getAnalysisToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.cCurrentAnalysis != null && GetAnalysisEvent != null)
            {
                GetAnalysisEvent(this.cCurrentAnalysis);
            }
        }

        /// <summary>
        /// Re-fetches and deserializes the analysis and its schema, then shows both in a modal
        /// OCalcLE_Form. Exceptions thrown by GetSchemaAndAnalysis end up in the message box here.
        /// </summary>
        private void collectedDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.cCurrentAnalysis != null)
                {
                    LoadCalc.Schema lSchema = null;
                    LoadCalc.Analysis lAnalysis = null;
                    GetSchemaAndAnalysis(cCurrentAnalysis.cAnalysis, out lSchema, out lAnalysis);

                    using (OCalcLE_Test.OCalcLE_Form xForm = new OCalcLE_Test.OCalcLE_Form(false))
                    {
                        xForm.InitialAnalysis = lAnalysis;
                        xForm.InitialSchema = lSchema;
                        xForm.ShowDialog();
                    }

                }
            }
            catch (Exception pException)
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                System.Windows.Forms.MessageBox.Show("Error reviewing analysis : " + pException.Message, "Error");
            }
        }

        /// <summary>
        /// Only the Id of the passed record is used. The full record is fetched again with
        /// GetAnalysis, the LoadCalc.Analysis is restored from its AnalysisXml, and the schema is
        /// resolved from cCachedSchemas or the service.
        /// </summary>
        public void GetSchemaAndAnalysis(OCalcLE_ServerControl.OCalcLEService.Analysis pAnalysisRedord, out LoadCalc.Schema pSchema, out LoadCalc.Analysis pAnalysis)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            string xId = pAnalysisRedord.Id;
            OCalcLE_ServerControl.OCalcLEService.Analysis lAnalysisRecord = cServiceClient.GetAnalysis(xId);

            pAnalysis = new LoadCalc.Analysis();
            using (System.IO.StringReader xStringReader = new System.IO.StringReader(lAnalysisRecord.AnalysisXml))
            {
                using (System.Xml.XmlReader xXmlReader = System.Xml.XmlReader.Create(xStringReader))
                {
                    LoadCalc.SerializationReaderXml xSerializationReader = new LoadCalc.SerializationReaderXml(xXmlReader);
                    pAnalysis.Restore(xSerializationReader);
                }
            }

            pSchema = null;
            // A cache hit returns the stored schema with no service call.
            if (!cCachedSchemas.TryGetValue(pAnalysis.SchemaID,out pSchema))
            {
                try
                {
                    // Resolving a schema takes two service calls: the analysis's SchemaID Guid is
                    // mapped to a schema id string, then the schema record is fetched by that
                    // string.
                    string lSchemaGiud = cServiceClient.GetSchemaIdforInternalId(pAnalysis.SchemaID.ToString());
                    if (lSchemaGiud != null)
                    {
                        OCalcLE_ServerControl.OCalcLEService.Schema lSchemaRecord = cServiceClient.GetSchema(lSchemaGiud);
                        if (lSchemaRecord != null)
                        {
                            using (System.IO.StringReader xStringReader = new System.IO.StringReader(lSchemaRecord.SchemaXml))
                            {
                                using (System.Xml.XmlReader xXmlReader = System.Xml.XmlReader.Create(xStringReader))
                                {
                                    LoadCalc.SerializationReaderXml xSerializationReader = new LoadCalc.SerializationReaderXml(xXmlReader);
                                    pSchema = new LoadCalc.Schema();
                                    pSchema.Restore(xSerializationReader);
                                    // The entry is keyed by the restored schema's own SchemaID.
                                    // The ContainsKey check keeps Add from throwing on a duplicate
                                    // key.
                                    if (!cCachedSchemas.ContainsKey(pSchema.SchemaID))
                                    {
                                        cCachedSchemas.Add(pSchema.SchemaID, pSchema);
                                    }
                                }
                            }
                        }
                    }
                }
                catch { }


                // Every fetch or restore failure above is swallowed. This indexer then throws
                // KeyNotFoundException unless an entry exists under the analysis's SchemaID, so
                // callers get an exception instead of a null schema.
                pSchema = cCachedSchemas[pAnalysis.SchemaID];
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }


        }


        private void analysisLocationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.cCurrentAnalysis != null)
                {
                    // Exceptions thrown by ShowLocation are caught there, so this catch sees few
                    // of them.
                    this.ShowLocation(this.cCurrentAnalysis.cAnalysis);
                }
            }
            catch (Exception pException)
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                System.Windows.Forms.MessageBox.Show("Error importing analysis : " + pException.Message, "Error");
            }
        }

        /// <summary>
        /// Clears attributes such as read-only first, since File.Delete fails on a read-only file.
        /// Each step has its own try, so a failure in one does not skip the other, and no exception
        /// leaves the method. A missing file is a no-op.
        /// </summary>
        private void FileDelete(string pFilePath)
        {
            try
            {
                if (File.Exists(pFilePath))
                {
                    File.SetAttributes(pFilePath, FileAttributes.Normal);
                }
            }
            catch
            {
            }

            try
            {
                if (File.Exists(pFilePath))
                {
                    File.Delete(pFilePath);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Trims the text, then replaces every character outside A-Z, a-z, 0-9, '$', '-' and space
        /// with '_'. The trimmed length is kept. Example: "OCLE_12/A.b " becomes "OCLE_12_A_b". The
        /// underscore itself is replaced by an underscore, so it is unchanged. The input must not
        /// be null.
        /// </summary>
        private string MakeLegalFileName(string pstrSource)
        {
            pstrSource = pstrSource.Trim();
            char[] badchars = pstrSource.ToCharArray();

            //throw away bad chars 
            for (int ichar = 0; ichar < pstrSource.Length; ichar++)
            {
                if (badchars[ichar] >= 'A' && badchars[ichar] <= 'Z')
                    continue;
                if (badchars[ichar] >= 'a' && badchars[ichar] <= 'z')
                    continue;
                if (badchars[ichar] >= '0' && badchars[ichar] <= '9')
                    continue;
                if (badchars[ichar] == '$')
                    continue;
                if (badchars[ichar] == '-')
                    continue;
                if (badchars[ichar] == ' ')
                    continue;

                badchars[ichar] = '_';
            }
            return new string(badchars);
        }

        /// <summary>
        /// Writes a single-placemark KML file to the temp folder, named after StructureId, and
        /// opens it through the shell's file association. The coordinates come from pAnalysis,
        /// although the guard checks cCurrentAnalysis. Every exception, including one from
        /// Process.Start, is swallowed.
        /// </summary>
        private void ShowLocation(OCalcLE_ServerControl.OCalcLEService.Analysis pAnalysis)
        {
            if (this.cCurrentAnalysis == null)
                return;

            try
            {

                string lPlacemarkerName = MakeLegalFileName("OCLE_" + pAnalysis.StructureId);
                string lFlePath = System.IO.Path.GetTempPath() + lPlacemarkerName + ".kml";

                // Writing later to an existing read-only file would throw. FileDelete clears the
                // attributes and removes the previous file for the same structure first.
                this.FileDelete(lFlePath);

                double lLatitude;
                double lLongitude;
                double lElevation = 0;

                // A latitude or longitude that does not parse in the current culture, or equals
                // exactly 0, counts as unset. The user sees a message and no file is written.
                if (!double.TryParse(pAnalysis.Latitude, out lLatitude) ||
                    !double.TryParse(pAnalysis.Longitude, out lLongitude) ||
                    lLatitude == 0 ||
                    lLongitude == 0)
                {
                    System.Windows.Forms.MessageBox.Show("GeoCoordinates are not set for this structure.");
                    return;
                }

                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(lFlePath))
                {
                    sw.WriteLine(@"<?xml version=""1.0"" encoding=""UTF-8""?>");
                    sw.WriteLine(@"<kml xmlns=""http://earth.google.com/kml/2.0"">");
                    sw.WriteLine(@"  <Document>");
                    sw.WriteLine(@"  <Placemark>");
                    sw.WriteLine(@"   <name>" + lPlacemarkerName + "</name>");
                    sw.WriteLine(@"   <Point>");
                    // KML expects longitude, latitude, altitude in that order. Elevation is always
                    // 0 here.
                    sw.WriteLine(@"     <coordinates>" + lLongitude.ToString() + "," + lLatitude.ToString() + "," + lElevation.ToString() + "</coordinates>");
                    sw.WriteLine(@"   </Point>");
                    sw.WriteLine(@"  </Placemark>");
                    sw.WriteLine(@" </Document>");
                    sw.WriteLine(@"</kml>");
                }
                System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo();
                info.UseShellExecute = true;
                info.FileName = lFlePath;
                System.Diagnostics.Process.Start(info);
            }
            catch { }
        }

        /// <summary>
        /// Creates a project for the current customer, named from the dialog, with status "Staged"
        /// and no Id set here. The projects grid is then reloaded, and service errors are not
        /// caught.
        /// </summary>
        private void addProjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.cCurrentCustomer == null)
                return;

            if (!AdminAllowed())
                return;

            using (GetValue xValue = new GetValue())
            {
                xValue.cLabel.Text = "Project Name:";
                if (xValue.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    OCalcLE_ServerControl.OCalcLEService.Project xProject = new OCalcLEService.Project();
                    xProject.CustomerId = this.cCurrentCustomer.cCustomerWrapper.cCustomer.Id;
                    xProject.ProjectName = xValue.cValue.Text;
                    xProject.ProjectStatus = "Staged";
                    cServiceClient.AddProject(xProject);
                    this.RebuildProjectsList();
                }
            }
        }

        private void schemaManagerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.cCurrentCustomer == null)
                return;

            if (this.cCurrentProject == null)
                return;

            if (!AdminAllowed())
                return;

            using (SchemaManager xForm = new SchemaManager(this))
            {
                xForm.ShowDialog();
            }
        }

        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RebuildAnalysesList();
        }

        private void refreshToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            RebuildProjectsList();
        }

        private void refreshToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            RebuildCollectorsList();
        }

        private void refreshToolStripMenuItem3_Click(object sender, EventArgs e)
        {
            RebuildCustomerList();
        }

        private void activeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.cCurrentProject != null)
            {
                // Edits the record held by the current wrapper and sends the whole record through
                // UpdateProject. The rebuild then replaces every wrapper with fresh data from the
                // server.
                this.cCurrentProject.cProject.ProjectStatus = "Active";
                this.cServiceClient.UpdateProject(this.cCurrentProject.cProject);
                RebuildProjectsList();
            }
        }

        private void inactiveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.cCurrentProject != null)
            {
                // Mirrors activeToolStripMenuItem_Click, but sets the status to "Inactive".
                this.cCurrentProject.cProject.ProjectStatus = "Inactive";
                this.cServiceClient.UpdateProject(this.cCurrentProject.cProject);
                RebuildProjectsList();
            }
        }

        /// <summary>
        /// Serializes the analysis into a DocumentationWriter, writes the resulting text to a temp
        /// file and opens it with the shell. The schema is fetched as well, but only the analysis
        /// is written.
        /// </summary>
        private void analysisContentsToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (this.cCurrentAnalysis != null)
                {
                    LoadCalc.Schema lSchema = null;
                    LoadCalc.Analysis lAnalysis = null;
                    GetSchemaAndAnalysis(cCurrentAnalysis.cAnalysis, out lSchema, out lAnalysis);

                    DocumentationWriter xWriter = new DocumentationWriter();

                    lAnalysis.Save(xWriter);

                    // GetTempFileName creates a unique empty file. The text goes to that name with
                    // ".txt" appended, a separate file whose extension selects the text handler
                    // when opened.
                    string lFileName = System.IO.Path.GetTempFileName() + ".txt";
                    System.IO.File.WriteAllText(lFileName, xWriter.GetString());

                    System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo();
                    info.UseShellExecute = true;
                    info.FileName = lFileName;
                    System.Diagnostics.Process.Start(info);
                }
            }
            catch (Exception pException)
            {
                System.Windows.Forms.MessageBox.Show(pException.Message, "Error");
            }
        }

        /// <summary>
        /// Only master mode reloads analyses when the project selection changes. In other modes the
        /// Refresh item on the analyses tab does it.
        /// </summary>
        private void projectsGridView_SelectionChanged(object sender, EventArgs e)
        {
            if (cModeKey == cMasterKey)
            {
                RebuildAnalysesList();
            }
        }

        /// <summary>
        /// For each image Id of the current analysis, fetches its blob, decodes it, writes it as a
        /// .jpg in the temp folder and opens it. The first failure stops the loop and is reported.
        /// </summary>
        private void associatedImagesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.cCurrentAnalysis != null)
                {
                    List<string> xImageIds = cServiceClient.GetImageIdsForAnalysis(this.cCurrentAnalysis.cAnalysis.Id).ToList();

                    foreach (String lImageId in xImageIds)
                    {
                        string xImageData = cServiceClient.GetImageBlob(lImageId);
                        // The file name comes from the sanitized image Id, so viewing the same
                        // image again overwrites its file. For a blob like
                        // "data:image/jpeg;base64,AAAA", only "AAAA" is decoded. With no comma,
                        // IndexOf returns -1, so the substring starts at 0 and the whole string is
                        // decoded.
                        string lFleName = Path.GetTempPath() + "OCLE_" + MakeLegalFileName(lImageId) + ".jpg";
                        // strip out the header from the blob so that it is just the image data.
                        Byte[] bytes = Convert.FromBase64String(xImageData.Substring(xImageData.IndexOf(',') + 1));
                        File.WriteAllBytes(lFleName, bytes);

                        System.Diagnostics.Process lProcess = new System.Diagnostics.Process();
                        lProcess.StartInfo.UseShellExecute = true;
                        lProcess.StartInfo.FileName = lFleName;
                        lProcess.StartInfo.Verb = "Open";
                        lProcess.Start();

                    }
                }
            }
            catch (Exception pException)
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                System.Windows.Forms.MessageBox.Show("Error importing analysis : " + pException.Message, "Error");
            }
        }
        /// <summary>
        /// Switches the right-hand pane to the Analyses tab. It is public so the host can call it.
        /// </summary>
        public void ShowAnalysisTab()
        {
            this.customerInfoTabControl.SelectedTab = this.analysesTab;
        }
    }
}
