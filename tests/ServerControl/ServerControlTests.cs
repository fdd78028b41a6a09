using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using OCalcLE_ServerControl;
using OCalcLE_ServerControl.OCalcLEService;
using OCalcLEService;
using Xunit;

namespace Tests.ServerControl
{
    /// <summary>
    /// The replacement service on 127.0.0.1 at a free port, the control's address setting pointed at it (the old value is
    /// put back afterwards), and a control connected in the administrator's mode.
    /// </summary>
    public sealed class Connected : IDisposable
    {
        public readonly ServiceHost cHost;
        public readonly ServerManagerUserControl cControl;
        readonly string cOldAddress;
        readonly SynchronizationContext cOldContext;

        public Connected(string pFilterIndex = "0")
        {
            // Under Mono a client call made on a thread holding the WinForms SynchronizationContext now and then gets no
            // reply before its timeout, so this thread holds none while the control runs, as in the example.
            cOldContext = SynchronizationContext.Current;
            // Without this, creating the control would install a
            // WindowsFormsSynchronizationContext on this thread again.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            SynchronizationContext.SetSynchronizationContext(null);
            // Binding port 0 lets the system pick a free port. The listener is stopped at once so
            // the service host can take that port.
            TcpListener lProbe = new TcpListener(IPAddress.Loopback, 0);
            lProbe.Start();
            int lPort = ((IPEndPoint)lProbe.LocalEndpoint).Port;
            lProbe.Stop();
            cHost = OCalcLEServiceStub.Open(lPort);
            // The current address, or "" when there is none, is kept for Dispose to put back.
            cOldAddress = OBRAVORegistry.GetValueString("OCalcLE/Server", "Address", "");
            OBRAVORegistry.SetValue("OCalcLE/Server", "Address", "http://127.0.0.1:" + lPort + "/OCalcLEService.svc");
            // "1" selects the New Only filter, and the default "0" selects no filtering by
            // download.
            OBRAVORegistry.SetValue("OCalcLE/AnalysesFilterType", "Index", pFilterIndex);
            // Both upload-date bounds are off, so no analysis is dropped by date.
            OBRAVORegistry.SetValue("OCalcLE/AnalysesFilterEnabled", "UploadedStart", "False");
            OBRAVORegistry.SetValue("OCalcLE/AnalysesFilterEnabled", "UploadedEnd", "False");
            cControl = new ServerManagerUserControl();
            cControl.ConnectToServer(6063521);
        }

        public OCalcLEServiceClient Client => cControl.cServiceClient;

        public static string Xml(Action<global::LoadCalc.SerializationWriter> pSave)
        {
            StringWriter lText = new StringWriter();
            using (XmlWriter lWriter = XmlWriter.Create(lText)) pSave(new global::LoadCalc.SerializationWriterXml(lWriter));
            return lText.ToString();
        }

        public static object Call(object pTarget, string pMethod) =>
            pTarget.GetType().GetMethod(pMethod, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(pTarget, pMethod.EndsWith("_Click") ? new object[] { null, EventArgs.Empty } : null);

        public static T Field<T>(object pTarget, string pName) =>
            (T)pTarget.GetType().GetField(pName, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(pTarget);

        public void Dispose()
        {
            // The control's connection goes before the host does, and then the settings are put
            // back. The filter index always returns to "0", whatever it held before.
            cControl.Dispose();
            cHost.Close();
            OBRAVORegistry.SetValue("OCalcLE/Server", "Address", cOldAddress);
            OBRAVORegistry.SetValue("OCalcLE/AnalysesFilterType", "Index", "0");
            // Restores automatic context installation and the context this thread had on entry.
            WindowsFormsSynchronizationContext.AutoInstall = true;
            SynchronizationContext.SetSynchronizationContext(cOldContext);
        }
    }

    public class ServerManagerTests
    {
        // Two customers, each with a collector and a project; three analyses in the first project. The control lists the
        // customers, then for the chosen customer only its projects and collectors, then the project's analyses with the
        // collector's name looked up in its collector list.
        [Fact]
        public void CustomersProjectsAndAnalysesComeBackThroughTheControl()
        {
            using (Connected c = new Connected())
            {
                Customer[] lCustomers = { c.Client.AddCustomer(new Customer { CompanyName = "Northfield", CorporatePhone = "555-0100" }), c.Client.AddCustomer(new Customer { CompanyName = "Valley" }) };
                Collector lAnn = c.Client.AddCollector(new Collector { UserName = "ann", Telephone = "555-0101", Password = "x" });
                Collector lBob = c.Client.AddCollector(new Collector { UserName = "bob" });
                c.Client.AddCollectorToCustomer(lCustomers[0], lAnn);
                c.Client.AddCollectorToCustomer(lCustomers[1], lBob);
                // ann is made primary after she is linked to the customer, and UpdateCustomer
                // sends the change.
                lCustomers[0].PrimaryCollectorId = lAnn.Id;
                c.Client.UpdateCustomer(lCustomers[0]);
                Project lProject = c.Client.AddProject(new Project { CustomerId = lCustomers[0].Id, ProjectName = "North 2026", ProjectStatus = "Staged" });
                c.Client.AddProject(new Project { CustomerId = lCustomers[1].Id, ProjectName = "Valley 2026" });
                for (int i = 1; i <= 3; i++)
                    c.Client.AddAnalysis(new Analysis { ProjectId = lProject.Id, CollectorId = lAnn.Id, StructureId = "P-" + i, Latitude = "40.5", Longitude = "-105.25" });

                c.cControl.RebuildCustomerList();
                Assert.Equal(new[] { "Northfield", "Valley" }, c.cControl.cCustomers.Select(x => x.Customer_Name));

                // Choosing a customer narrows the projects and collectors to that customer, so
                // Valley's project and bob are left out.
                c.cControl.cCustomerEx = c.cControl.cCustomers[0];
                c.cControl.RebuildProjectsList();
                Assert.Equal(new[] { "North 2026" }, c.cControl.cProjects.Select(x => x.Project_Name));
                Assert.Equal(new[] { "ann|555-0101" }, c.cControl.cCollectors.Select(x => x.Collector_Name + "|" + x.Telephone_Number));
                CustomerWrapper lNorth = c.cControl.cCustomerEx.cCustomerWrapper;
                // No secondary contact is set, and the wrapper shows that as "Unset".
                Assert.Equal(new[] { "555-0100", "ann", "Unset" }, new[] { lNorth.Phone_Number, lNorth.Primary_Contact, lNorth.Secondary_Contact });

                c.cControl.cProjectEx = c.cControl.cProjects[0];
                c.cControl.RebuildAnalysesList();
                Assert.Equal(new[] { "P-1 ann", "P-2 ann", "P-3 ann" }, c.cControl.cAnalysis.Select(x => x.Structure_ID + " " + x.Collected_By));
                // The analysis has not been downloaded yet, so the date is empty.
                Assert.Equal("", c.cControl.cAnalysis[0].Downloaded_Date);

                // Project > Active / Inactive send the status to the server.
                Connected.Call(c.cControl, "activeToolStripMenuItem_Click");
                Assert.Equal("Active", c.Client.GetProjects().Single(p => p.Id == lProject.Id).ProjectStatus);
                c.cControl.cProjectEx = c.cControl.cProjects[0];
                Connected.Call(c.cControl, "inactiveToolStripMenuItem_Click");
                Assert.Equal("Inactive", c.Client.GetProjects().Single(p => p.Id == lProject.Id).ProjectStatus);
            }
        }

        // An analysis is read back as LoadCalc data with the schema it names: the server's schema record is found through
        // the internal SchemaID link. The first download stamps the record, so the "New Only" filter (index 1) drops it.
        [Fact]
        public void AnalysisComesBackWithItsSchemaAndLeavesTheNewOnlyList()
        {
            using (Connected c = new Connected("1"))
            {
                global::LoadCalc.Schema lSchema = new global::LoadCalc.Schema { Name = "Example", SchemaID = Guid.NewGuid() };
                Project lProject = c.Client.AddProject(new Project { ProjectName = "P" });
                Schema lRecord = c.Client.AddSchema(new Schema { ProjectId = lProject.Id, Name = "a.lccfg", SchemaXml = Connected.Xml(lSchema.Save) });
                // This link from the LoadCalc SchemaID to the record's Id is how the schema record
                // is found for an analysis that names that SchemaID.
                c.Client.AddInternalSchemaLink(lRecord.Id, lSchema.SchemaID.ToString());
                foreach (string lPole in new[] { "P-17", "P-18" })
                    c.Client.AddAnalysis(new Analysis { ProjectId = lProject.Id, StructureId = lPole, AnalysisXml = Connected.Xml(new global::LoadCalc.Analysis { SchemaID = lSchema.SchemaID, PoleID = lPole }.Save) });

                c.cControl.cProjectEx = new ProjectWrapper(lProject, c.cControl);
                c.cControl.RebuildAnalysesList();
                Assert.Equal(2, c.cControl.cAnalysis.Count);

                // Reading the analysis stamps it as downloaded.
                c.cControl.GetSchemaAndAnalysis(c.cControl.cAnalysis[0].cAnalysis, out global::LoadCalc.Schema lGotSchema, out global::LoadCalc.Analysis lGot);
                Assert.Equal(new object[] { "P-17", "Example", lSchema.SchemaID }, new object[] { lGot.PoleID, lGotSchema.Name, lGotSchema.SchemaID });

                c.cControl.RebuildAnalysesList();
                // Under filter 1, New Only, the downloaded P-17 drops out and only P-18 remains.
                Assert.Equal(new[] { "P-18" }, c.cControl.cAnalysis.Select(x => x.Structure_ID));
            }
        }

        // Set Active Schema demotes every Active schema of the project and makes the chosen one Active; the updates go
        // without the XML, and the server keeps the stored XML.
        [Fact]
        public void SchemaManagerKeepsOneActiveSchema()
        {
            using (Connected c = new Connected())
            {
                Project lProject = c.Client.AddProject(new Project { ProjectName = "P" });
                // The ids keep the order s0 Active, s1 Staged, s2 Staged.
                string[] lIds = new[] { "Active", "Staged", "Staged" }.Select((s, i) => c.Client.AddSchema(new Schema { ProjectId = lProject.Id, Name = "s" + i, Status = s, SchemaXml = "<x" + i + "/>" }).Id).ToArray();
                c.cControl.cProjectEx = new ProjectWrapper(lProject, c.cControl);

                using (SchemaManager lForm = new SchemaManager(c.cControl))
                {
                    lForm.Show();
                    // Lets the form finish loading and bind its grid before the rows are read.
                    Application.DoEvents();
                    DataGridView lGrid = Connected.Field<DataGridView>(lForm, "schemaGridView");
                    Assert.Equal(new[] { "s0", "s1", "s2" }, lGrid.Rows.Cast<DataGridViewRow>().Select(r => ((SchemaWrapper)r.DataBoundItem).Schema_Name));
                    // The grid may select a row of its own on load, so clearing it leaves row 2 as
                    // the only choice.
                    lGrid.ClearSelection();
                    lGrid.Rows[2].Selected = true;
                    Connected.Call(lForm, "setActiveSchemaToolStripMenuItem_Click");
                }
                // s0 was the only Active schema and is demoted, while s1 stays Staged.
                Assert.Equal(new[] { "Inactive", "Staged", "Active" }, lIds.Select(id => c.Client.GetSchema(id).Status));
                Assert.Equal(new[] { "<x0/>", "<x1/>", "<x2/>" }, lIds.Select(id => c.Client.GetSchema(id).SchemaXml));
            }
        }

        // Assign Collectors sends only the moves: a customer's collector moved to the project is added, one moved back is
        // removed, one left in place causes no call.
        [Fact]
        public void AssignedCollectorsSendsOnlyTheMoves()
        {
            using (Connected c = new Connected())
            {
                Customer lCustomer = c.Client.AddCustomer(new Customer { CompanyName = "C" });
                Project lProject = c.Client.AddProject(new Project { CustomerId = lCustomer.Id, ProjectName = "P" });
                foreach (string lName in new[] { "ann", "bob", "cy" })
                    c.Client.AddCollectorToCustomer(lCustomer, c.Client.AddCollector(new Collector { UserName = lName }));
                // bob and cy are already on the project, so only ann is offered as available.
                c.Client.AddCollectorToProject(lProject, c.Client.GetCollectorForUserName("bob"), "Collector");
                c.Client.AddCollectorToProject(lProject, c.Client.GetCollectorForUserName("cy"), "Collector");
                c.cControl.cCustomerEx = new CustomerNameWrapper(new CustomerWrapper(lCustomer, c.cControl));
                c.cControl.cProjectEx = new ProjectWrapper(lProject, c.cControl);

                using (AssignedCollectors lForm = new AssignedCollectors(c.cControl))
                {
                    lForm.Show();
                    ListBox lAvailable = Connected.Field<ListBox>(lForm, "availableCollectorsListBox");
                    ListBox lAssigned = Connected.Field<ListBox>(lForm, "collectorsAssignedToProjectListBox");
                    Assert.Equal(new[] { "ann" }, lAvailable.Items.Cast<string>());
                    lAvailable.SelectedItem = "ann";
                    Connected.Call(lForm, "assign_Click");
                    // ann, just moved in, may still be selected. Clearing the selection leaves bob
                    // as the only one moved back.
                    lAssigned.ClearSelected();
                    lAssigned.SelectedItem = "bob";
                    Connected.Call(lForm, "unassign_Click");
                    // button1 sends the moves to the server.
                    Connected.Call(lForm, "button1_Click");
                }
                // The names are sorted because the server's order is not part of the check.
                Assert.Equal(new[] { "ann", "cy" }, c.Client.GetCollectorsForProject(lProject).Select(x => x.UserName).OrderBy(x => x));
            }
        }
    }
}
