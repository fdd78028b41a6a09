using System;
using System.Reflection;
using System.Threading;
using LanlaNex;
using Xunit;

namespace Tests.Elements
{
    // Tests begin behind BuildPPLMain's key check: they build PPLMain as the program does, with 044's
    // placeholder key (the check fails, its message suppressed and recorded), then set up what
    // BuildPPLMain sets up after the check, and call the program's own code from there.
    public static class BehindTheCheck
    {
        // 044's placeholder: not 40 characters, so BuildPPLMain compares its hash with the one
        // fixed value; a 40-character key must carry its own hash in the second half.
        public const string PlaceholderKey = "LICENSE_KEY_PLACEHOLDER";

        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        // The program's own fields and handlers, read and called as its designer code and menus do.
        public static T Field<T>(object pOwner, string pName) => (T)pOwner.GetType().GetField(pName, Any).GetValue(pOwner);

        public static object Call(object pOwner, string pName, params object[] pArgs) => pOwner.GetType().GetMethod(pName, Any).Invoke(pOwner, pArgs);

        public static PPLSchema NewSchema()
        {
            PPLSchema lSchema = new PPLSchema();
            lSchema.BuildSchema();
            return lSchema;
        }

        public static void OnSta(Action pAction)
        {
            Exception lError = null;
            Thread lThread = new Thread(() => { try { pAction(); } catch (Exception e) { lError = e; } });
            lThread.SetApartmentState(ApartmentState.STA);
            lThread.Start();
            lThread.Join();
            if (lError != null) throw new Exception("On the UI thread", lError);
        }

        // No windows: the schema, the capacity report and a groundline, as BuildPPLMain makes them.
        public static PPLMain NewHeadlessMain()
        {
            PPLMain.gHeadless = true;
            PPLMessageBox.cSuppressMessageBoxes = true;
            PPLMain lMain = new PPLMain(true);
            lMain.cSchema = NewSchema();
            lMain.cCapReport = new OBRAVOCapacityReport(lMain);
            lMain.cCurrentGroundlineElement = new PPLGroundLine(lMain.cSchema);
            return lMain;
        }

        // With its windows: BuildPPLMain makes the docked windows before the check; after it, the
        // schema, the 3D view's link to the main window and the clearance rules.
        public static PPLMain NewMain()
        {
            PPLMain.gHeadless = false;
            PPLMessageBox.cSuppressMessageBoxes = true;
            PPLMain lMain = new PPLMain();
            lMain.BuildPPLMain(PlaceholderKey, null, "PPLV", false);
            Assert.False(lMain.Loaded);
            lMain.cSchema = NewSchema();
            lMain.c3DView.pole3Dview1.cOBRAVOMain = lMain;
            PPLClearance.gClearance = new Clearance();
            PPLClearance.gClearance.Load(lMain.GetFolderPath(PPLMain.PPLFolder.CommonApplicationData) + "\\GalrovikPPL\\ClearanceRules.xml");
            PPLClearance.ReloadClearanceGroups(lMain.cSchema.Model);
            lMain.cCurrentGroundlineElement = new PPLGroundLine(lMain.cSchema);
            // The reports pane reads the Reports folder beside the entry assembly, which the test
            // host has not: it starts with no report (a test that needs them loads them).
            lMain.cReports.cAvailableReports = new System.Collections.Generic.List<ReportTemplate>();
            return lMain;
        }
    }
}
