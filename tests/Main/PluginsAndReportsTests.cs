using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LanlaNex;
using Xunit;

namespace Tests.Main
{
    // The host joins the plug-ins and reports that the build puts beside 044's SolroNix.exe
    // (Directory.Build.targets). Under Mono PPLMain_Load, which runs the plug-in loop, cannot be
    // compiled (it names PPLClearance, whose base needs WPF), so the loop's steps are taken here.
    // WinForms and GDI+ (libgdiplus) under Mono are not thread-safe: one collection, run in turn.
    [Collection("WinForms")]
    public class PluginsAndReportsTests
    {
        static readonly string Host = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "..", "..", "..", "044_SolroNix", "bin", "Debug"));
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        static ToolStrip MainToolStrip(PPLMain pMain)
        {
            return (ToolStrip)typeof(PPLMain).GetField("toolStrip1", Any).GetValue(pMain);
        }

        // What PPLMain_Load does with each enabled plug-in of MENU_ITEM type.
        static PPLPluginInterface LoadIntoMenu(PPLMain pMain, string pFile)
        {
            PPLPluginInterface lPlugin = Activator.CreateInstanceFrom(Path.Combine(Host, "Plugins", pFile), "OCalcProPlugin.Plugin").Unwrap() as PPLPluginInterface;
            Assert.Equal(PLUGIN_TYPE.MENU_ITEM, lPlugin.Type);
            lPlugin.AddToMenu(pMain, MainToolStrip(pMain));
            return lPlugin;
        }

        [Fact]
        public void PluginFolderIsSearchedAndANewPluginStartsDisabled()
        {
            PPLMain lMain = new PPLMain();
            lMain.SetFolderPath(PPLMain.PPLFolder.PPLPlugins, Path.Combine(Host, "Plugins"));
            List<string> lFound = lMain.GetPluginsAvailable().Cast<string>().Select(Path.GetFileName).ToList();
            Assert.Contains("003_OCalcProPlugin.pplugin", lFound);
            Assert.Contains("021_OCalcProPlugin.pplugin", lFound);

            string lPath = Path.Combine(Host, "Plugins", "021_OCalcProPlugin.pplugin");
            using (PPLMain.PPLRegistry.RegistryKey lKey = PPLMain.PPLRegistry.Registry.CurrentUser.CreateSubKey(PPLMain.cRegistryBase + "Plugins"))
            {
                object lBefore = lKey.GetValue("021_OCalcProPlugin.pplugin");
                lKey.DeleteValue("021_OCalcProPlugin.pplugin", false);
                try
                {
                    // Not in the registry yet: written as "No" and not loaded.
                    Assert.False(lMain.IsPluginEnabled(lPath));
                    Assert.Equal("No", lKey.GetValue("021_OCalcProPlugin.pplugin"));
                    lMain.SetPluginEnabled(lPath, true);
                    Assert.True(lMain.IsPluginEnabled(lPath));
                }
                finally
                {
                    if (lBefore != null) lKey.SetValue("021_OCalcProPlugin.pplugin", lBefore);
                }
            }
        }

        [Fact]
        public void MenuPluginPutsItsItemOnTopOfTheToolsMenu()
        {
            PPLMain lMain = new PPLMain();
            LoadIntoMenu(lMain, "003_OCalcProPlugin.pplugin");
            // The fourth tool strip item is &Tools; the item goes first, a separator under it.
            ToolStripDropDownButton lTools = (ToolStripDropDownButton)MainToolStrip(lMain).Items[3];
            Assert.Equal("&Tools", lTools.Text);
            Assert.Equal("WorkingDataStore Demo", lTools.DropDownItems[0].Text);
            Assert.IsType<ToolStripSeparator>(lTools.DropDownItems[1]);
        }

        // 021 External Tools reads <private folder>\GalrovikPPL\ExternalTools.txt: "//" lines and
        // blank lines are skipped, a text line's next line is its command (even one starting
        // "//"); a click runs the command after PPLMain.ReplaceTokens.
        [Fact]
        public void ExternalToolsListsTheToolsFileAndFillsTheCommandTokens()
        {
            PPLMessageBox.cSuppressMessageBoxes = true;
            PPLMain lMain = new PPLMain();
            string lFolder = Path.Combine(lMain.GetFolderPath(PPLMain.PPLFolder.PRIVATE), "GalrovikPPL");
            string lFile = Path.Combine(lFolder, "ExternalTools.txt");
            bool lHadFolder = Directory.Exists(lFolder);
            string lBefore = File.Exists(lFile) ? File.ReadAllText(lFile) : null;
            Directory.CreateDirectory(lFolder);
            File.WriteAllText(lFile, "// tools\n\nCopy Pole\ncp {POLEPATH} {TEMP}{POLENAME}.bak\nOdd\n//kept as the command\n");
            try
            {
                PPLPluginInterface lPlugin = LoadIntoMenu(lMain, "021_OCalcProPlugin.pplugin");
                ToolStripMenuItem lItem = (ToolStripMenuItem)((ToolStripDropDownButton)MainToolStrip(lMain).Items[3]).DropDownItems[0];
                Assert.Equal("External Tools", lItem.Text);
                Assert.Equal(new[] { "Copy Pole", "Odd" }, lItem.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));

                Dictionary<string, string> lCommands = (Dictionary<string, string>)lPlugin.GetType().GetField("cCommands", Any).GetValue(lPlugin);
                Assert.Equal("//kept as the command", lCommands["Odd"]);
                lMain.LoadedPolePath = "/tmp/poles/P-17.pplx";
                // {POLEPATH} is the path, {TEMP} the temp folder, {POLENAME} the name without .pplx.
                Assert.Equal("cp /tmp/poles/P-17.pplx " + Path.GetTempPath() + "P-17.bak", lMain.ReplaceTokens(lCommands["Copy Pole"]));
            }
            finally
            {
                if (lBefore != null) File.WriteAllText(lFile, lBefore);
                else if (lHadFolder) File.Delete(lFile);
                else Directory.Delete(lFolder, true);
            }
        }

        // PPLReportsForm.LoadReport on the built *.pplrpt files (LoadReports looks beside the entry
        // assembly, which the test host has not).
        [Fact]
        public void ReportsAreListedByNameWithOneEntryPerSubtype()
        {
            PPLReportsForm lForm = new PPLReportsForm(new PPLMain(), null);
            lForm.cAvailableReports = new List<ReportTemplate>();
            MethodInfo lLoadReport = typeof(PPLReportsForm).GetMethod("LoadReport", Any);
            // Reports whose IsApplicable(main, null) needs no element type (those would not load under Mono).
            foreach (string lFile in new[] { "002_MisaNia.pplrpt", "020_MisaNia.pplrpt", "046_MisaNia.pplrpt" })
                lLoadReport.Invoke(lForm, new object[] { Path.Combine(Host, "Reports", lFile) });

            // 002 and 020 have no subtypes: one entry each; 046 has SubtypesCount 1: entries 0 and 1.
            Assert.Equal(new[] { "Applied Loads Summary", "QR Code", "View 3D", "View BirdsEye" }, lForm.cAvailableReports.Select(r => r.Name));
            Assert.Equal(new[] { 0, 0, 0, 1 }, lForm.cAvailableReports.Select(r => r.SubtypeIndex));
        }
    }
}
