using System;
using System.IO;
using System.Reflection;
using LanlaNex;
using Xunit;
using Xunit.Abstractions;

namespace Tests.Main
{
    public class ProbeTests
    {
        readonly ITestOutputHelper o;
        public ProbeTests(ITestOutputHelper p) { o = p; }
        static string Host = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../044_SolroNix/bin/Debug"));

        void Try(string n, Action a)
        {
            try { a(); o.WriteLine(n + ": ok"); } catch (Exception e) { o.WriteLine(n + ": " + e.GetType() + ": " + e.Message + (e.InnerException != null ? " | " + e.InnerException.GetType() + ": " + e.InnerException.Message : "")); }
        }

        [Fact]
        public void Probe()
        {
            PPLMessageBox.cSuppressMessageBoxes = true;
            o.WriteLine("entry=" + (Assembly.GetEntryAssembly() == null ? "null" : Assembly.GetEntryAssembly().Location));
            o.WriteLine("host=" + Host + " " + Directory.Exists(Host));
            PPLMain m = null;
            Try("new", () => m = new PPLMain());
            Try("plugins", () => { m.SetFolderPath(PPLMain.PPLFolder.PPLPlugins, Path.Combine(Host, "Plugins")); o.WriteLine(m.GetPluginsAvailable().Count.ToString()); });
            Try("load", () => typeof(PPLMain).GetMethod("PPLMain_Load", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(m, new object[] { m, EventArgs.Empty }));
            Try("inv", () => m.cInventory = new PPLInventoryForm(m));
            Try("reports", () => { var f = new PPLReportsForm(m, null); f.BuildReportsList(); o.WriteLine(f.cAvailableReports.Count.ToString()); });
            foreach (string p in Directory.GetFiles(Path.Combine(Host, "Plugins")))
                Try(Path.GetFileName(p), () => { var pl = (PPLPluginInterface)Activator.CreateInstanceFrom(p, "OCalcProPlugin.Plugin").Unwrap(); o.WriteLine(pl.Name + " " + pl.Type); });
            foreach (string p in Directory.GetFiles(Path.Combine(Host, "Reports")))
                Try(Path.GetFileName(p), () => { var r = (ReportTemplate)Activator.CreateInstanceFrom(p, "MisaNia.Report").Unwrap(); o.WriteLine(r.Name + " " + r.SubtypesCount); });
        }
    }
}
