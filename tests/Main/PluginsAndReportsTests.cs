using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LanlaNex;
using MigraDocCore.DocumentObjectModel;
using Tests.Elements;
using Xunit;

namespace Tests.Main
{
    // The host joins the plug-ins and reports that the build puts beside 044's SolroNix.exe
    // (Directory.Build.targets): PPLMain_Load's plug-in loop, or its steps, and PPLReportsForm.LoadReport.
    // WinForms and GDI+ (libgdiplus) under Mono are not thread-safe: one collection, run in turn.
    [Collection("WinForms")]
    public class PluginsAndReportsTests
    {
        static readonly string Host = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "..", "..", "..", "044_SolroNix", "bin", "Debug"));
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        // The parts find the libraries they use (zxing ...) beside SolroNix.exe, the program's base.
        static PluginsAndReportsTests()
        {
            AppDomain.CurrentDomain.AssemblyResolve += (s, e) =>
            {
                string lPath = Path.Combine(Host, new AssemblyName(e.Name).Name + ".dll");
                return File.Exists(lPath) ? Assembly.LoadFrom(lPath) : null;
            };
        }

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
        // assembly, which the test host has not). Every report part now loads (the WPF stand-in
        // lets IsApplicable reach the element types); each gives 1 + SubtypesCount entries:
        // 001 has 3 subtypes, 024 has 4 (CHART_TYPE's 5 names less one), 032/033/034/045/046 one.
        [Fact]
        public void EveryReportLoadsWithOneEntryPerSubtype() => BehindTheCheck.OnSta(() =>
        {
            PPLReportsForm lForm = new PPLReportsForm(BehindTheCheck.NewMain(), null);
            lForm.cAvailableReports = new List<ReportTemplate>();
            MethodInfo lLoadReport = typeof(PPLReportsForm).GetMethod("LoadReport", Any);
            Dictionary<string, int> lEntries = new Dictionary<string, int>();
            foreach (string lFile in Directory.GetFiles(Path.Combine(Host, "Reports"), "*.pplrpt"))
            {
                int lBefore = lForm.cAvailableReports.Count;
                lLoadReport.Invoke(lForm, new object[] { lFile });
                lEntries[Path.GetFileNameWithoutExtension(lFile)] = lForm.cAvailableReports.Count - lBefore;
            }
            Dictionary<string, int> lExpected = new[] { "001_MisaNia:4", "002_MisaNia:1", "015_MisaNia:1", "018_MisaNia:1", "019_MisaNia:1",
                "020_MisaNia:1", "022_DamageDecayReport:1", "023_MisaNia:1", "024_MisaNia:5", "025_MisaNia:1", "028_CrossarmSummary:1",
                "030_MisaNia:1", "032_MisaNia:2", "033_MisaNia:2", "034_CrossarmAnalysis:2", "035_MisaNia:1", "036_MisaNia:1",
                "045_MisaNia:2", "046_MisaNia:2" }.ToDictionary(e => e.Split(':')[0], e => int.Parse(e.Split(':')[1]));
            Assert.Equal(lExpected.OrderBy(e => e.Key), lEntries.OrderBy(e => e.Key));
            // 001's entries are its four subtypes in order, 046's the 3D and the bird's-eye view.
            Assert.Equal(new[] { "Analysis Summary", "Analysis Report", "GO95 Analysis Summary", "GO95 Analysis Report" },
                lForm.cAvailableReports.Where(r => r.GetType().Assembly.GetName().Name == "001_MisaNia").Select(r => r.Name));
            Assert.Equal(new[] { "View 3D", "View BirdsEye" }, lForm.cAvailableReports.Where(r => r.GetType().Assembly.GetName().Name == "046_MisaNia").Select(r => r.Name));
        });

        // PPLMain_Load's plug-in loop over the built *.pplugin files, those pEnabled names switched on
        // in the registry and the others off, as the Plugins dialog leaves them; the registry is put
        // back afterwards. Gives the loop's loaded plug-ins.
        static Dictionary<string, PPLPluginInterface> LoadPlugins(PPLMain pMain, Func<string, bool> pEnabled)
        {
            pMain.SetFolderPath(PPLMain.PPLFolder.PPLPlugins, Path.Combine(Host, "Plugins"));
            Directory.CreateDirectory(Path.Combine(pMain.GetFolderPath(PPLMain.PPLFolder.PRIVATE), "GalrovikPPL"));
            Dictionary<string, object> lBefore = new Dictionary<string, object>();
            using (PPLMain.PPLRegistry.RegistryKey lKey = PPLMain.PPLRegistry.Registry.CurrentUser.CreateSubKey(PPLMain.cRegistryBase + "Plugins"))
            {
                foreach (string lFile in pMain.GetPluginsAvailable().Cast<string>().Select(Path.GetFileName))
                {
                    lBefore[lFile] = lKey.GetValue(lFile);
                    lKey.SetValue(lFile, pEnabled(lFile) ? "Yes" : "No");
                }
                try
                {
                    PPLMessageBox.cMessages.Clear();
                    BehindTheCheck.Call(pMain, "PPLMain_Load", pMain, EventArgs.Empty);
                    return BehindTheCheck.Field<Dictionary<string, PPLPluginInterface>>(pMain, "cLoadedPlugins");
                }
                finally
                {
                    foreach (KeyValuePair<string, object> lPair in lBefore)
                    {
                        if (lPair.Value == null) lKey.DeleteValue(lPair.Key, false);
                        else lKey.SetValue(lPair.Key, lPair.Value);
                    }
                }
            }
        }

        // All enabled: each loads and joins its menu, 012 and 014 on the run-time stand-ins of the
        // location sensor and the speech engine (stubs/System.Device, stubs/System.Speech).
        [Fact]
        public void TheMainWindowLoadsEveryPlugin() => BehindTheCheck.OnSta(() =>
        {
            Dictionary<string, PPLPluginInterface> lLoaded = LoadPlugins(BehindTheCheck.NewMain(), f => true);
            Assert.Equal(new[] { "Export Analysis Data", "Export to STL", "External Tools", "FEM Model Export", "GPS_Plugin", "Json Import Export",
                "Location_Services_Plugin", "Open from QR code", "Photo Edit", "Speech Recognition", "Whole Inventory Edit", "WorkingDataStore Demo" },
                lLoaded.Values.Select(p => p.Name).OrderBy(n => n, StringComparer.Ordinal));
            Assert.DoesNotContain(PPLMessageBox.cMessages.Cast<string>(), m => m.Contains("not able to load plugin"));
        });

        // 012 looks for a location sensor and finds none: asked for the position in the field, it
        // tells the main window not to use one, and the coordinates asked for stay as they were.
        [Fact]
        public void LocationServicesGivesNoFieldPositionWithoutASensor() => BehindTheCheck.OnSta(() =>
        {
            PPLMain lMain = BehindTheCheck.NewMain();
            Assert.Equal("Location_Services_Plugin", LoadPlugins(lMain, f => f == "012_OCalcProPlugin.pplugin").Values.Single().Name);
            Assert.NotNull(BehindTheCheck.Field<Delegate>(lMain, "GeoLocationProvider"));
            LandbaseCoordinate lLocation = new LandbaseCoordinate { Latitude = 45.5, Longitude = -122.6 };
            Assert.False((bool)BehindTheCheck.Call(lMain, "AskGeoLocationProvider", PPLMain.GEO_LOCATION_MODE.FIELD, lLocation));
            Assert.Equal(45.5, lLocation.Latitude);
            Assert.Equal(-122.6, lLocation.Longitude);
        });

        // 008 and 012 both answer the main window's question for the position (012, with no sensor,
        // says no): a new pole keeps its coordinates until 008 has a fix, a GGA fed through 008's own
        // NMEA handling, and then takes 008's position.
        [Fact]
        public void NewPoleTakesThePositionOfTheGpsWithAFix() => BehindTheCheck.OnSta(() =>
        {
            PPLMain lMain = BehindTheCheck.NewMain();
            PPLPluginInterface lGps = LoadPlugins(lMain, f => f == "008_GPS.pplugin" || f == "012_OCalcProPlugin.pplugin").Values.Single(p => p.Name == "GPS_Plugin");
            CommandsTests.Answering(CommandsTests.Ok, () => CommandsTests.Click(lMain, "woodDistributionPoleToolStripMenuItem"));
            Assert.Equal(0, lMain.cCurrentGroundlineElement.cPoleLocation.Latitude);
            foreach (char c in "$GPGGA,123519,4807.038,N,01131.000,E,1,08,0.9,545.4,M,46.9,M,,*47\r\n")
                BehindTheCheck.Field<System.Collections.Concurrent.ConcurrentQueue<char>>(lGps, "cBuffer").Enqueue(c);
            BehindTheCheck.Call(lGps, "cTimer_Tick", null, EventArgs.Empty);
            CommandsTests.Answering(CommandsTests.Ok, () => CommandsTests.Click(lMain, "woodDistributionPoleToolStripMenuItem"));
            LandbaseCoordinate lLocation = lMain.cCurrentGroundlineElement.cPoleLocation;
            Assert.Equal(48.1173, lLocation.Latitude, 4);
            Assert.Equal(11.516667, lLocation.Longitude, 6);
            Assert.Equal(545.4, lLocation.Elevation, 1);
        });

        // 014 puts "Speech Enable" and a separator above the first menu's last item. A click builds
        // the grammar (with the docked windows' names), starts the recognizer listening (no
        // microphone here: it hears nothing) and checks the item; the next click unchecks it.
        [Fact]
        public void SpeechEnableStartsListeningAndSwitchesOnAndOff() => BehindTheCheck.OnSta(() =>
        {
            PPLMain lMain = BehindTheCheck.NewMain();
            PPLPluginInterface lPlugin = LoadPlugins(lMain, f => f == "014_OCalcProPlugin.pplugin").Values.Single();
            ToolStripItemCollection lItems = ((ToolStripDropDownButton)MainToolStrip(lMain).Items[0]).DropDownItems;
            ToolStripMenuItem lSpeech = (ToolStripMenuItem)lItems[lItems.Count - 3];
            Assert.Equal("Speech Enable", lSpeech.Text);
            Assert.IsType<ToolStripSeparator>(lItems[lItems.Count - 2]);
            lSpeech.PerformClick();
            Assert.NotNull(BehindTheCheck.Field<object>(lPlugin, "cSpeechRecognizer"));
            Assert.True(lSpeech.Checked);
            lSpeech.PerformClick();
            Assert.False(lSpeech.Checked);
        });

        // 029's Frame3DD control file in metric units, on one beam whose top node (radius 2 in) takes a
        // 1000 lb-in moment and whose section is 180 F warmer on one side: the moment is written as
        // 1000 * 4.448 N * 25.4 mm = 112984.8 N_mm, the difference as 180 / 1.8 = 100 C, the radius as 50.8 mm.
        [Fact]
        public void FemExportWritesMetricMomentTemperatureDifferenceAndNodeRadius()
        {
            global::PriteNex.FiniteElementBase lFem = (global::PriteNex.FiniteElementBase)Activator.CreateInstanceFrom(Path.Combine(Host, "Plugins", "029_OCalcProPlugin.pplugin"), "OCalcProPlugin.Plugin+Frame3DD").Unwrap();
            FieldInfo lUnits = lFem.GetType().GetField("cUnitsConvention");
            lUnits.SetValue(lFem, Enum.Parse(lUnits.FieldType, "METRIC"));
            global::PriteNex.Node lBase = lFem.AddNode();
            lBase.cCoordinateX = lBase.cCoordinateY = lBase.cCoordinateZ = 0;
            global::PriteNex.Node lTop = lFem.AddNode();
            lTop.cCoordinateX = lTop.cCoordinateY = 0; lTop.cCoordinateZ = 480;
            lTop.cNodeRadius = 2; lTop.cNodeName = "top";
            global::PriteNex.Beam lBeam = lFem.AddBeam(lBase, lTop, lFem.AddMaterial());
            global::PriteNex.LoadCase.NodeLoad lLoad = lFem.cLoadCase.FindOrAddNodeLoad(lTop);
            lLoad.cMomentX = 1000; lLoad.cNodeLoadName = "tip";
            global::PriteNex.LoadCase.BeamThermalLoad lHeat = lFem.cLoadCase.AddBeamThermalLoad();
            lHeat.cBeam = lBeam; lHeat.cTPy = 180; lHeat.cBeamThermalLoadName = "heat";
            string lPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".f3dd");
            try
            {
                using (StreamWriter lSw = new StreamWriter(lPath)) lFem.GetType().GetMethod("WriteControlFile").Invoke(lFem, new object[] { lSw });
                string[] lLines = File.ReadAllLines(lPath);
                Func<string, double> lFifth = c => double.Parse(lLines.Single(l => l.TrimEnd().EndsWith("# " + c)).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)[4], System.Globalization.CultureInfo.InvariantCulture);
                Assert.Equal(50.8, lFifth("top"), 6);
                Assert.Equal(112984.8, lFifth("tip"), 1);
                Assert.Equal(100, lFifth("heat"), 6);
            }
            finally { File.Delete(lPath); }
        }

        // A wood pole as the program makes it, with an arm 450 in from the butt, an insulator
        // 40 in out on it and a 150 ft span, and a load case, calculated as before a report. The
        // classic solver: the finite-element one needs its licence key (PPLPole's is a placeholder).
        static PPLMain LoadedPole()
        {
            PPLMain lMain = BehindTheCheck.NewMain();
            lMain.CreateNewPole(PPLMain.POLE_TYPE.WOOD);
            PPLPole lPole = lMain.GetPole();
            PPLEnvironment lEnv = new PPLEnvironment(lMain.cSchema);
            lPole.AddChild(lEnv);
            lEnv.SetValue("Solver", "Legacy");
            PPLCrossArm lArm = new PPLCrossArm(lMain.cSchema);
            lPole.AddChild(lArm);
            lArm.CoordinateZ = 450.0;
            PPLInsulator lInsulator = new PPLInsulator(lMain.cSchema);
            lArm.AddChild(lInsulator);
            lInsulator.CoordinateX = 40.0;
            PPLSpan lSpan = new PPLSpan(lMain.cSchema);
            lInsulator.AddChild(lSpan);
            lSpan.SetValue("SpanDistanceInInches", 1800.0);
            lMain.cCurrentGroundlineElement.ConstrainCoordinatesIncludingChildren();
            lMain.FillEnvironmentCombo();
            Assert.True(lMain.RecalculateImmediateBlocking());
            Assert.NotNull(lMain.CurrentPoleLoadInfo);
            return lMain;
        }

        static ReportTemplate Report(string pFile, int pSubtype)
        {
            ReportTemplate lReport = (ReportTemplate)Activator.CreateInstanceFrom(Path.Combine(Host, "Reports", pFile), "MisaNia.Report").Unwrap();
            lReport.SubtypeIndex = pSubtype;
            return lReport;
        }

        static IEnumerable<string> Texts(DocumentObjectCollection pElements)
        {
            foreach (DocumentObject o in pElements)
            {
                if (o is Paragraph) yield return string.Concat(((Paragraph)o).Elements.OfType<Text>().Select(t => t.Content));
                else if (o is MigraDocCore.DocumentObjectModel.Tables.Table)
                    foreach (MigraDocCore.DocumentObjectModel.Tables.Row r in ((MigraDocCore.DocumentObjectModel.Tables.Table)o).Rows)
                        foreach (MigraDocCore.DocumentObjectModel.Tables.Cell c in r.Cells)
                            foreach (string t in Texts(c.Elements)) yield return t;
            }
        }

        // As the batch report does for each report that applies to the pole: CreateReport, AddPole,
        // then SaveMigraDocToPDF (which returns "" when rendering fails).
        [Fact]
        public void EveryReportThatAppliesToALoadedPoleSavesItsPdf() => BehindTheCheck.OnSta(() =>
        {
            PPLMain lMain = LoadedPole();
            List<string> lBuilt = new List<string>();
            foreach (string lFile in Directory.GetFiles(Path.Combine(Host, "Reports"), "*.pplrpt").Select(Path.GetFileName).OrderBy(f => f))
            {
                for (int i = 0; i <= Math.Max(0, Report(lFile, 0).SubtypesCount); i++)
                {
                    ReportTemplate lReport = Report(lFile, i);
                    if (!lReport.IsApplicable(lMain, lMain.GetPole())) continue;
                    lReport.CreateReport(lMain, lReport.Type == ReportTemplate.REPORT_TYPE.BULK_SUMMARY ? new List<FileInfo>() : null);
                    lReport.AddPole(lMain.GetPole(), "P-1");
                    string lPdf = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pdf");
                    Assert.True(lMain.SaveMigraDocToPDF(lReport.GetReport(), lPdf) == lPdf, lReport.Name);
                    Assert.True(new FileInfo(lPdf).Length > 0);
                    File.Delete(lPdf);
                    lBuilt.Add(lReport.Name);
                }
            }
            // Those needing the finite-element solver (015, 023, 032), photos (033), clearance
            // elements (035), damage (022), two versions (025) or a selection (045's first) do not apply.
            Assert.Contains("Analysis Report", lBuilt);
            Assert.Contains("Crossarm Summary", lBuilt);
            Assert.Contains("Span Info (All Spans on Pole)", lBuilt);
            Assert.DoesNotContain("Heat Map", lBuilt);
        });

        // 028 lists the arm at (450 - 72 bury) / 12 = 31.50 ft above ground, its insulator 40.0 in out.
        [Fact]
        public void CrossarmSummaryListsTheArmAtItsHeightAboveGround() => BehindTheCheck.OnSta(() =>
        {
            PPLMain lMain = LoadedPole();
            ReportTemplate lReport = Report("028_CrossarmSummary.pplrpt", 0);
            lReport.CreateReport(lMain, null);
            lReport.AddPole(lMain.GetPole(), "P-1");
            List<string> lTexts = lReport.GetReport().Sections.Cast<Section>().SelectMany(s => Texts(s.Elements)).ToList();
            Assert.Contains(" Height(feet): 31.50", lTexts);
            Assert.Equal("40.0", lTexts[lTexts.FindIndex(t => t.StartsWith("Pin")) + 1]);
        });

        // 025 compares the pole's two versions. A file's second version can keep the Guids of the
        // first's elements: with its insulator moved from 40 to 30 in, the arm and insulator pair with
        // their counterparts and the insulator shows as changed, nothing as removed or added.
        [Fact]
        public void MakeReadyReportPairsElementsThatKeepTheirGuidInTheNewVersion() => BehindTheCheck.OnSta(() =>
        {
            PPLMain lMain = LoadedPole();
            PPLPole lOld = lMain.GetPole();
            lMain.NewVersionFromTemplate(lOld);
            PPLPole lNew = lMain.cCurrentGroundlineElement.Children.OfType<PPLPole>().Last();
            Action<PPLElement, PPLElement> lKeepGuids = null;
            lKeepGuids = (o, n) => { n.Guid = o.Guid; for (int i = 0; i < o.Children.Count; i++) lKeepGuids(o.Children[i], n.Children[i]); };
            lKeepGuids(lOld, lNew);
            lNew.Children.OfType<PPLCrossArm>().Single().Children[0].CoordinateX = 30.0;
            ReportTemplate lReport = Report("025_MisaNia.pplrpt", 0);
            Assert.True(lReport.IsApplicable(lMain, lNew));
            lReport.CreateReport(lMain, null);
            lReport.AddPole(lNew, "P-1");
            string lText = string.Join("\n", lReport.GetReport().Sections.Cast<Section>().SelectMany(s => Texts(s.Elements)));
            Assert.Contains("Change Element : " + lNew.Children.OfType<PPLCrossArm>().Single().Children[0].DisplayedName(PPLElement.DISPLAY_NAME_MODE.DISPLAY), lText);
            Assert.DoesNotContain("Remove Element", lText);
            Assert.DoesNotContain("Add Element", lText);
        });

        // 003 writes its two strings into every element of the current structure and reads them back.
        [Fact]
        public void WorkingDataStoreDemoWritesEveryElementOfThePole() => BehindTheCheck.OnSta(() =>
        {
            PPLMain lMain = LoadedPole();
            object lHandler = Activator.CreateInstanceFrom(Path.Combine(Host, "Plugins", "003_OCalcProPlugin.pplugin"), "OCalcProPlugin.MenuItemClickHandler").Unwrap();
            lHandler.GetType().GetField("cPPLMain").SetValue(lHandler, lMain);
            PPLElement lPole = lMain.GetMainStructure();
            Assert.False((bool)lHandler.GetType().GetMethod("TestWorkingStore", Any).Invoke(lHandler, new object[] { lPole }));
            lHandler.GetType().GetMethod("SetWorkingStore", Any).Invoke(lHandler, new object[] { lPole });
            Assert.True((bool)lHandler.GetType().GetMethod("TestWorkingStore", Any).Invoke(lHandler, new object[] { lPole }));
            PPLElement lSpan = lPole.Children.OfType<PPLCrossArm>().Single().Children[0].Children[0];
            Assert.Equal("This is the beta data", lSpan.ReadWorkingDataStore("Beta"));
        });

        // The reports pane follows the pole's result, as UpdateCapacitySummaryView hands it over:
        // a calculated pole lists the reports that apply and a chosen one shows its document;
        // another load case's result lists them again (with two load cases the worst-case
        // crossarm analysis applies too) and, with Auto on, builds that report again; closing
        // the pole empties the list. The 50 ft span's 0.5 in wire puts 4 psf * 0.5/12 ft * 25 ft
        // * 2.5 = 10.4 lbs on the pin, and with 0.5 in of ice at 9 psf, 9 * 1.5/12 * 25 * 2.5 = 70.3.
        [Fact]
        public void ReportsPaneListsAndBuildsTheReportsOfEachResult() => BehindTheCheck.OnSta(() =>
        {
            PPLMain lMain = Tests.Windows.DockedWindowsTests.LoadedMain();
            PPLReportsForm lPane = lMain.cReports;
            lPane.cAvailableReports.AddRange(Directory.GetFiles(Path.Combine(Host, "Reports"), "*.pplrpt").Select(f => Report(Path.GetFileName(f), 0)));
            lPane.Show(lMain.DockPanel, WeifenLuo.WinFormsUI.Docking.DockState.Document);
            ToolStripComboBox lList = BehindTheCheck.Field<ToolStripComboBox>(lPane, "reportsComboBox");
            ToolStripButton lAuto = BehindTheCheck.Field<ToolStripButton>(lPane, "autoLoadReport");
            RichTextBox lView = BehindTheCheck.Field<RichTextBox>(BehindTheCheck.Field<MigraDocReportControl>(lPane, "migraDocReportControl1"), "richTextBoxPreview");
            lAuto.Checked = false;
            Assert.True(lMain.RecalculateImmediateBlocking());
            Assert.True(lList.Enabled);
            Assert.Equal(new[] { "Analysis Summary", "Applied Loads Summary", "Capacity Summary", "Crossarm Summary", "QR Code", "Schematic View", "View 3D" },
                lList.Items.Cast<object>().Select(r => r.ToString()));
            lList.SelectedItem = lList.Items.Cast<object>().Single(r => r.ToString() == "Crossarm Summary");
            Assert.Contains("Pin 8\"\t0.0\t10.4\t", lView.Text);

            lAuto.Checked = true;
            PPLEnvironment lHeavy = new PPLEnvironment(lMain.cSchema);
            lHeavy.SetValue("Solver", "Legacy");
            lHeavy.SetValue("Horiz Wind Pres", 9.0);
            lHeavy.SetValue("Radial Ice", 0.5);
            lMain.GetPole().AddChild(lHeavy);
            lMain.FillEnvironmentCombo();
            lMain.toolStripComboBoxActiveLoadCase.SelectedIndex = 1;
            Assert.True(lMain.RecalculateImmediateBlocking());
            Assert.Contains("Crossarm Analysis (Worst LoadCase)", lList.Items.Cast<object>().Select(r => r.ToString()));
            Assert.Equal("Crossarm Summary", lList.SelectedItem.ToString());
            Assert.Contains("Pin 8\"\t0.0\t70.3\t", lView.Text);

            lMain.DoClosePole();
            Assert.Empty(lList.Items);
            Assert.False(lList.Enabled);
            Assert.Equal("", lView.Text);
            lMain.ParentForm.Dispose();
        });

        // 034's worst-load-case crossarm analysis takes the heavier of two load cases whichever one
        // is selected, so its loads at the insulator base, the span's included, come out the same
        // with the lighter case selected (80.2 lbs down with the iced span, not 36.5).
        [Fact]
        public void CrossarmAnalysisOfTheWorstLoadCaseDoesNotFollowTheSelectedCase() => BehindTheCheck.OnSta(() =>
        {
            PPLMain lMain = LoadedPole();
            PPLEnvironment lHeavy = new PPLEnvironment(lMain.cSchema);
            lHeavy.SetValue("Solver", "Legacy");
            lHeavy.SetValue("Horiz Wind Pres", 9.0);
            lHeavy.SetValue("Radial Ice", 0.5);
            lMain.GetPole().AddChild(lHeavy);
            lMain.FillEnvironmentCombo();
            Func<int, string> lInsulatorBase = i =>
            {
                lMain.toolStripComboBoxActiveLoadCase.SelectedIndex = i;
                Assert.True(lMain.RecalculateImmediateBlocking());
                ReportTemplate lReport = Report("034_CrossarmAnalysis.pplrpt", 0);
                Assert.True(lReport.IsApplicable(lMain, lMain.GetPole()));
                lReport.CreateReport(lMain, null);
                lReport.AddPole(lMain.GetPole(), "P-1");
                List<string> lTexts = lReport.GetReport().Sections.Cast<Section>().SelectMany(s => Texts(s.Elements)).ToList();
                return string.Join(" ", lTexts.Skip(lTexts.IndexOf("Load at Insulator Base:")).Take(4));
            };
            string lSelectedHeavy = lInsulatorBase(1);
            Assert.StartsWith("Load at Insulator Base: ", lSelectedHeavy);
            Assert.Equal(lSelectedHeavy, lInsulatorBase(0));
        });

        // 010's JSON import closes the pole first; the inventory's selection goes with it (the
        // selected node is removed from the tree, which Mono does without AfterSelect).
        [Fact]
        public void ClosingThePoleLeavesNothingSelected() => BehindTheCheck.OnSta(() =>
        {
            PPLMain lMain = LoadedPole();
            lMain.DoClosePole();
            Assert.Empty(lMain.cInventory.obravoTreeBase1.SelectedNodes);
            Assert.Null(lMain.GetMainStructure());
        });

        // 004's form shows one grid panel per element under the groundline: pole, load case, arm,
        // insulator, span.
        [Fact]
        public void WholeInventoryEditShowsAGridForEveryElement() => BehindTheCheck.OnSta(() =>
        {
            PPLMain lMain = LoadedPole();
            using (Form lForm = (Form)Activator.CreateInstanceFrom(Path.Combine(Host, "Plugins", "004_InventoryEdit.pplugin"), "InventoryEdit.InventoryEditForm",
                false, Any, null, new object[] { lMain }, null, null).Unwrap())
            {
                lForm.Show();
                Control lFlow = (Control)lForm.GetType().GetField("flowLayoutPanel1", Any).GetValue(lForm);
                Assert.Equal(5, lFlow.Controls.OfType<PPLGridPanel>().Count());
                lForm.Close();
            }
        });
    }
}
