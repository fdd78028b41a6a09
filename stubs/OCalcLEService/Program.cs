// Example: starts the replacement service on 127.0.0.1 (port from the first argument, else 8733), points the control's
// address setting at it, puts two customers with their collectors, projects and analyses in through the client, and
// shows ServerManagerUserControl in a form, connected to it.
using System;
using System.IO;
using System.ServiceModel;
using System.Windows.Forms;
using System.Xml;
using OCalcLE_ServerControl;
using OCalcLE_ServerControl.OCalcLEService;

namespace OCalcLEService
{
    static class Program
    {
        static string Xml(Action<LoadCalc.SerializationWriter> pSave)
        {
            StringWriter lText = new StringWriter();
            using (XmlWriter lWriter = XmlWriter.Create(lText)) pSave(new LoadCalc.SerializationWriterXml(lWriter));
            return lText.ToString();
        }

        [STAThread]
        static void Main(string[] args)
        {
            // Under Mono a client call made on a thread holding the WinForms SynchronizationContext now and then gets no reply
            // before its timeout: the control's calls run on the UI thread, so that thread holds none.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            int lPort = args.Length > 0 ? int.Parse(args[0]) : 8733;
            using (ServiceHost lHost = OCalcLEServiceStub.Open(lPort))
            {
                string lAddress = "http://127.0.0.1:" + lPort + "/OCalcLEService.svc";
                OBRAVORegistry.SetValue("OCalcLE/Server", "Address", lAddress);

                using (OCalcLEServiceClient lClient = new OCalcLEServiceClient(new BasicHttpBinding(), new EndpointAddress(lAddress)))
                {
                    LoadCalc.Schema lSchema = new LoadCalc.Schema { Name = "Example schema", SchemaID = Guid.NewGuid(), Date = DateTime.Now };
                    foreach (string lName in new[] { "Northfield Electric", "Valley Power Cooperative" })
                    {
                        Customer lCustomer = lClient.AddCustomer(new Customer { CompanyName = lName, CorporatePhone = "555-0100" });
                        Collector lCollector = lClient.AddCollector(new Collector { UserName = lName.Split(' ')[0].ToLower() + ".admin", Telephone = "555-0101" });
                        lClient.AddCollectorToCustomer(lCustomer, lCollector);
                        lCustomer.PrimaryCollectorId = lCollector.Id;
                        lClient.UpdateCustomer(lCustomer);

                        Project lProject = lClient.AddProject(new Project { CustomerId = lCustomer.Id, ProjectName = lName.Split(' ')[0] + " 2026 survey", ProjectStatus = "Active" });
                        lClient.AddCollectorToProject(lProject, lCollector, "Collector");
                        Schema lSchemaRecord = lClient.AddSchema(new Schema { ProjectId = lProject.Id, Name = "example.lccfg", Date = DateTime.Now, Status = "Active", SchemaXml = Xml(lSchema.Save) });
                        lClient.AddInternalSchemaLink(lSchemaRecord.Id, lSchema.SchemaID.ToString());
                        for (int i = 1; i <= 3; i++)
                        {
                            LoadCalc.Analysis lAnalysis = new LoadCalc.Analysis { SchemaID = lSchema.SchemaID, PoleID = "P-" + i, Latitude = 40.5 + i / 1000.0, Longitude = -105.25 };
                            lClient.AddAnalysis(new Analysis { CustomerId = lCustomer.Id, ProjectId = lProject.Id, CollectorId = lCollector.Id, StructureId = lAnalysis.PoleID,
                                Latitude = lAnalysis.Latitude.ToString(), Longitude = lAnalysis.Longitude.ToString(), AnalysisXml = Xml(lAnalysis.Save) });
                        }
                    }
                }

                Form lForm = new Form { Text = "OCalcLE Server Manager (replacement service at " + lAddress + ")", Width = 1100, Height = 700 };
                ServerManagerUserControl lControl = new ServerManagerUserControl { Dock = DockStyle.Fill };
                lForm.Controls.Add(lControl);
                // The master key opens the customer list (the administrator's view).
                lForm.Shown += (s, e) => { lControl.ConnectToServer(6063521); lControl.ShowAnalysisTab(); };
                Application.Run(lForm);
            }
        }
    }
}
