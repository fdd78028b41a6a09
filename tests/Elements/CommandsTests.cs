using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LanlaNex;
using Xunit;
using static Tests.Elements.BehindTheCheck;

namespace Tests.Elements
{
    // The main window's commands, run as the menu runs them (PerformClick on the designer's item)
    // behind the key check, on a main window hosted in a shown form as 044 hosts it. Each modal
    // dialog a command opens is handed to an answer that fills it in and closes it.
    public class CommandsTests
    {
        internal static void Click(PPLMain pMain, string pItem) => Field<ToolStripItem>(pMain, pItem).PerformClick();

        static void OnShownMain(Action<PPLMain> pTest) => BehindTheCheck.OnSta(() =>
        {
            PPLMain lMain = BehindTheCheck.NewMain();
            using (Form lHost = new Form())
            {
                lMain.Dock = DockStyle.Fill;
                lHost.Controls.Add(lMain);
                lHost.Show();
                Application.DoEvents();
                PPLMessageBox.Reset();
                pTest(lMain);
            }
        });

        // Runs pAct; each modal form shown meanwhile goes once to pAnswer (its title is recorded),
        // and is cancelled if it is still open on the next tick.
        internal static List<string> Answering(Action<Form> pAnswer, Action pAct)
        {
            List<string> lSeen = new List<string>();
            HashSet<Form> lAnswered = new HashSet<Form>();
            Exception lThreadError = null;
            System.Threading.ThreadExceptionEventHandler lHandler = (s, e) => lThreadError = lThreadError ?? e.Exception;
            Application.ThreadException += lHandler;
            using (Timer lTimer = new Timer { Interval = 150 })
            {
                lTimer.Tick += delegate
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToArray())
                    {
                        if (!lAnswered.Add(f)) { f.DialogResult = DialogResult.Cancel; continue; }
                        lSeen.Add(f.Text);
                        pAnswer(f);
                    }
                };
                lTimer.Start();
                try { pAct(); }
                finally { Application.ThreadException -= lHandler; }
            }
            if (lThreadError != null) throw new Exception("On the UI thread", lThreadError);
            return lSeen;
        }

        internal static void Ok(Form f)
        {
            if (f.AcceptButton is Button) ((Button)f.AcceptButton).PerformClick();
            else f.DialogResult = DialogResult.OK;
        }

        static Action<Form> Typing(params string[] pValues) => f =>
        {
            TextBox[] lBoxes = f.Controls.OfType<TextBox>().OrderBy(b => b.Top).ToArray();
            for (int i = 0; i < pValues.Length; i++) lBoxes[i].Text = pValues[i];
            Ok(f);
        };

        // File > New Pole: each structure type's item makes a structure of that type in place of
        // the one loaded (its creation dialog accepted as it comes).
        [Theory]
        [InlineData("woodDistributionPoleToolStripMenuItem", typeof(PPLWoodPole))]
        [InlineData("steelDistributionPoleToolStripMenuItem", typeof(PPLSteelPole))]
        [InlineData("concreteDistributionPoleToolStripMenuItem", typeof(PPLConcretePole))]
        [InlineData("compositePoleToolStripMenuItem", typeof(PPLCompositePole))]
        [InlineData("segmentedPoleToolStripMenuItem", typeof(PPLSegmentedPole))]
        [InlineData("multiPoleStructureToolStripMenuItem", typeof(PPLMultiPoleStructure))]
        [InlineData("latticeStructureToolStripMenuItem", typeof(PPLLatticeStructure))]
        public void NewPoleMakesItsStructureType(string pItem, Type pType) => OnShownMain(lMain =>
        {
            lMain.CreateNewPole(PPLMain.POLE_TYPE.WOOD);
            Answering(Ok, () => Click(lMain, pItem));
            Assert.IsType(pType, lMain.GetMainStructure());
            Assert.Single(lMain.cCurrentGroundlineElement.Children.OfType<PPLPole>());
        });

        // Edit > New Version: the new structure becomes the active version beside the old one.
        [Fact]
        public void NewVersionKeepsTheOldVersionInactive() => OnShownMain(lMain =>
        {
            lMain.CreateNewPole(PPLMain.POLE_TYPE.WOOD);
            PPLPole lWood = lMain.GetPole();
            Answering(Ok, () => Click(lMain, "steelDistributionPoleVersionMenuItem"));
            Assert.IsType<PPLSteelPole>(lMain.GetMainStructure());
            Assert.Equal(2, lMain.cCurrentGroundlineElement.Children.OfType<PPLPole>().Count());
            Assert.False(lWood.ActiveVersion);
        });

        // In a multi-pole structure the pole edited is its active leg, else its first; an empty
        // structure has none.
        [Fact]
        public void ThePoleOfAMultiPoleStructureIsItsActiveLeg() => BehindTheCheck.OnSta(() =>
        {
            PPLMain lMain = BehindTheCheck.NewHeadlessMain();
            PPLMultiPoleStructure lMulti = new PPLMultiPoleStructure(lMain.cSchema);
            lMain.cCurrentGroundlineElement.AddChild(lMulti);
            Assert.Same(lMulti, lMain.GetMainStructure());
            Assert.Null(lMain.GetPole());

            PPLWoodPole lFirst = new PPLWoodPole(lMain.cSchema), lSecond = new PPLWoodPole(lMain.cSchema);
            lMulti.AddChild(lFirst);
            lMulti.AddChild(lSecond);
            lFirst.ActiveVersion = false;
            Assert.Same(lSecond, lMain.GetPole());
            lSecond.ActiveVersion = false;
            Assert.Same(lFirst, lMain.GetPole());
        });

        // Edit > Pole Coordinates sets where the pole stands; Edit > Undo and Redo take the edit
        // back and again.
        [Fact]
        public void PoleCoordinatesThenUndoAndRedoFromTheEditMenu() => OnShownMain(lMain =>
        {
            lMain.CreateNewPole(PPLMain.POLE_TYPE.WOOD);
            Assert.Equal(new[] { "Location" }, Answering(Typing("45.5", "-122.25", "0"), () => Click(lMain, "poleCoordinatesToolStripMenuItem")));
            Assert.Equal(45.5, lMain.cCurrentGroundlineElement.cPoleLocation.Latitude);

            Call(lMain, "toolStripDropDownButton_Edit_DropDownOpened", null, EventArgs.Empty);
            Click(lMain, "undoToolStripMenuItem");
            Assert.Equal(0.0, lMain.cCurrentGroundlineElement.cPoleLocation.Latitude);
            Call(lMain, "toolStripDropDownButton_Edit_DropDownOpened", null, EventArgs.Empty);
            Click(lMain, "redoToolStripMenuItem");
            Assert.Equal(-122.25, lMain.cCurrentGroundlineElement.cPoleLocation.Longitude);
        });

        // Edit > Pole Images works on the photo shown in the measuring window: it becomes the
        // primary (first) one, or is removed; Edit > Undo brings the photos back.
        [Fact]
        public void PoleImagesCommandsWorkOnThePhotoShown() => OnShownMain(lMain =>
        {
            lMain.CreateNewPole(PPLMain.POLE_TYPE.WOOD);
            System.Collections.Specialized.StringCollection lPaths = new System.Collections.Specialized.StringCollection();
            foreach (string lName in new[] { "A", "B", "C" })
            {
                string lPath = Path.Combine(Path.GetTempPath(), "h3Photo" + lName + ".jpg");
                using (Bitmap lPhoto = new Bitmap(64, 48)) lPhoto.Save(lPath, System.Drawing.Imaging.ImageFormat.Jpeg);
                lPaths.Add(lPath);
            }
            Func<string> lNames = () => String.Join("", lMain.GetPole().cImages.cImages.Select(i => Path.GetFileNameWithoutExtension(i.cImagePath).Substring(7)));
            try
            {
                lMain.AssociatePoleImages(lPaths, false, true, false);
                lMain.cPhotoMeasure.corvusImageControl1.SetCurrentImage(1);
                Call(lMain, "poleImagesToolStripMenuItem_DropDownOpened", null, EventArgs.Empty);
                Click(lMain, "currentImageAsPrimaryToolStripMenuItem");
                Assert.Equal("BAC", lNames());

                lMain.cPhotoMeasure.corvusImageControl1.SetCurrentImage(2);
                Click(lMain, "removeCurrentImageToolStripMenuItem");
                Assert.Equal("BA", lNames());

                Call(lMain, "toolStripDropDownButton_Edit_DropDownOpened", null, EventArgs.Empty);
                Click(lMain, "undoToolStripMenuItem");
                Assert.Equal("ABC", lNames());
            }
            finally { foreach (string lPath in lPaths) File.Delete(lPath); }
        });

        // Edit > Reference Origin takes the elevation from the one element selected (none: a
        // message and no change); Clear Reference Origin clears angle and elevation.
        [Fact]
        public void ReferenceOriginComesFromTheSelectedElement() => OnShownMain(lMain =>
        {
            lMain.CreateNewPole(PPLMain.POLE_TYPE.WOOD);
            try
            {
                Click(lMain, "clearAllReferencesToolStripMenuItem");
                Click(lMain, "setElevationReferenceToolStripMenuItem");
                Assert.True(double.IsNaN(PoleSideView.gReferenceHeightIn));
                Assert.Contains("Select one element to take the reference origin from.", PPLMessageBox.cMessages.Cast<string>());

                lMain.cInventory.SelectElement(lMain.GetPole(), false);
                Click(lMain, "setElevationReferenceToolStripMenuItem");
                Assert.Equal(lMain.GetPole().GetRealWorldHeightFromGL(), PoleSideView.gReferenceHeightIn);
                Click(lMain, "setAngleReferenceToolStripMenuItem");
                Assert.False(double.IsNaN(PoleTopView.gReferenceAngleRad));
            }
            finally
            {
                Click(lMain, "clearAllReferencesToolStripMenuItem");
            }
            Assert.True(double.IsNaN(PoleSideView.gReferenceHeightIn) && double.IsNaN(PoleTopView.gReferenceAngleRad));
        });

        // File > Save writes the pole to its file, Close leaves nothing loaded, and the file
        // opens again as the same pole.
        [Fact]
        public void SaveCloseAndOpenAgain() => OnShownMain(lMain =>
        {
            lMain.CreateNewPole(PPLMain.POLE_TYPE.WOOD);
            double lLength = lMain.GetPole().GetValueDouble("LengthInInches");
            string lPath = Path.Combine(Path.GetTempPath(), "h3Save" + Guid.NewGuid().ToString("N") + ".pplx");
            try
            {
                lMain.LoadedPolePath = lPath;
                Answering(Ok, () => Click(lMain, "savePole"));
                Assert.True(File.Exists(lPath));

                Answering(Ok, () => Click(lMain, "closePole"));
                Assert.Null(lMain.GetMainStructure());

                lMain.LoadPoleFromFile(lPath, false, false);
                Assert.IsType<PPLWoodPole>(lMain.GetPole());
                Assert.Equal(lLength, lMain.GetPole().GetValueDouble("LengthInInches"));
            }
            finally { File.Delete(lPath); }
        });

        // The idle timer counts one edit per pause; with Auto Save every 5 edits the pole's file
        // is written on the fifth (interval 1 x 5) and the count starts again.
        [Fact]
        public void AutoSaveWritesOnTheFifthIdleTick() => OnShownMain(lMain =>
        {
            lMain.CreateNewPole(PPLMain.POLE_TYPE.WOOD);
            ToolStripComboBox lInterval = Field<ToolStripComboBox>(lMain, "autoSaveInetrval");
            int lWas = lInterval.SelectedIndex;
            string lPath = Path.Combine(Path.GetTempPath(), "h3Auto" + Guid.NewGuid().ToString("N") + ".pplx");
            try
            {
                lInterval.SelectedIndex = 1;
                lMain.LoadedPolePath = lPath;
                lMain.SnapForUndo("Length", lMain.GetPole());
                for (int i = 0; i < 4; i++) Call(lMain, "timer1_Tick", null, EventArgs.Empty);
                Assert.False(File.Exists(lPath));
                Call(lMain, "timer1_Tick", null, EventArgs.Empty);
                Assert.True(File.Exists(lPath));
                Assert.Equal(5, Field<int>(lMain, "cAutoSaveCountdown"));
            }
            finally
            {
                lInterval.SelectedIndex = Math.Max(lWas, 0);
                File.Delete(lPath);
            }
        });

        // A blocking recalculation, as a plug-in asks for one, leaves the idle timer running and
        // the threading mode as it found them, also when it stops on two load cases of one name
        // (a check that stands down while messages are suppressed).
        [Fact]
        public void BlockingRecalculationKeepsTheIdleTimerRunning() => OnShownMain(lMain =>
        {
            lMain.CreateNewPole(PPLMain.POLE_TYPE.WOOD);
            lMain.KickIdleTimer();
            Assert.True(lMain.RecalculateImmediateBlocking());
            Assert.True(Field<Timer>(lMain, "idleTimer").Enabled);

            lMain.GetPole().AddChild(new PPLEnvironment(lMain.cSchema));
            lMain.GetPole().AddChild(new PPLEnvironment(lMain.cSchema));
            PPLMessageBox.cSuppressMessageBoxes = false;
            try { Assert.False(lMain.RecalculateImmediateBlocking()); }
            finally { PPLMessageBox.cSuppressMessageBoxes = true; }
            Assert.True(Field<Timer>(lMain, "idleTimer").Enabled);
            Assert.False(lMain.SingleThreadedMode);
        });

        // The side view labels a sidewalk guy's strut with its height above ground, as it draws it
        // (the strut height is kept from the butt): 96 in above ground is 8'.
        [Fact]
        public void SideViewLabelsTheStrutAboveGround() => OnShownMain(lMain =>
        {
            lMain.CreateNewPole(PPLMain.POLE_TYPE.WOOD);
            PPLPole lPole = lMain.GetPole();
            PPLAnchor lAnchor = new PPLAnchor(lMain.cSchema);
            lAnchor.SetValue("CoordinateX", 300.0);
            lPole.AddChild(lAnchor);
            PPLGuyBrace lGuy = new PPLGuyBrace(lMain.cSchema);
            lGuy.SetValue("Type", "Sidewalk");
            lGuy.SetValue("CoordinateZ", 400.0);
            lGuy.SetValue("StrutHeightInInches", lPole.SettingDepth + 96.0);
            lAnchor.AddChild(lGuy);
            lMain.c2DView.Show(lMain.DockPanel, WeifenLuo.WinFormsUI.Docking.DockState.Document);
            PoleSideView lView = lMain.c2DView.poleSideView1;
            lView.RebuildScene();
            lView.Refresh();
            PoleSideView.GroupGuyDisplay lGroup = lView.cGroupDisplays.OfType<PoleSideView.GroupGuyDisplay>().Single();
            Assert.StartsWith(PPLMain.FeetAndInches(96.0), lGroup.cStrutLabel.cLabelText);
        });

        // Options > Idle Timer Interval keeps the value between 1000 and 5000 ms.
        [Theory]
        [InlineData("9000", 5000)]
        [InlineData("200", 1000)]
        [InlineData("2500", 2500)]
        public void IdleTimerIntervalIsKeptBetweenOneAndFiveSeconds(string pTyped, int pKept) => OnShownMain(lMain =>
        {
            string lWas = Field<int>(lMain, "cIdleTimerInterval").ToString();
            try
            {
                Answering(Typing(pTyped), () => Click(lMain, "idleTimerIntervalToolStripMenuItem"));
                Assert.Equal(pKept, Field<int>(lMain, "cIdleTimerInterval"));
            }
            finally { Answering(Typing(lWas), () => Click(lMain, "idleTimerIntervalToolStripMenuItem")); }
        });

        // Tools > User Level: Limited is 10, Normal 50, Administrative 100; the status strip says
        // which.
        [Fact]
        public void UserLevelSetsTheGridLevelAndTheStatus() => OnShownMain(lMain =>
        {
            int lWas = PPLGridPanel.cUserLevelCurrent;
            try
            {
                Click(lMain, "generalUserLevel");
                Assert.Equal(10, PPLGridPanel.cUserLevelCurrent);
                Assert.Equal("User Level : Limited", Field<ToolStripItem>(lMain, "toolStripStatusUserLevel").Text);
                Click(lMain, "administrativeUserLevel");
                Assert.Equal(100, PPLGridPanel.cUserLevelCurrent);
                Click(lMain, "restrictedUserLevel");
                Assert.Equal(50, PPLGridPanel.cUserLevelCurrent);
                Assert.Equal("User Level : Normal", Field<ToolStripItem>(lMain, "toolStripStatusUserLevel").Text);
            }
            finally { lMain.SetUserLevel(lWas); }
        });

        // Tools > Misc: AWG sizes in inches, or in millimetres under the metric convention
        // (4/0 = 0.46 in = 11.684 mm); the soil classes without "Unset".
        [Theory]
        [InlineData(false, "AWG 4/0\t0.4600 in")]
        [InlineData(true, "AWG 4/0\t11.68 mm")]
        public void AwgTableFollowsTheUnitsConvention(bool pMetric, string pFirstRow) => OnShownMain(lMain =>
        {
            var lWas = PPLGridModel.Attribute.UnitsConvention;
            try
            {
                PPLGridModel.Attribute.UnitsConvention = pMetric ? PPLGridModel.Attribute.UNITS_CONVENTION.METRIC : PPLGridModel.Attribute.UNITS_CONVENTION.ENGLISH;
                Click(lMain, "aWGReferenceToolStripMenuItem");
                Assert.StartsWith(pFirstRow + Environment.NewLine, PPLMessageBox.cMessages[0]);
            }
            finally { PPLGridModel.Attribute.UnitsConvention = lWas; }
        });

        [Fact]
        public void MiscListsAndToolsOpenAndClose() => OnShownMain(lMain =>
        {
            lMain.CreateNewPole(PPLMain.POLE_TYPE.WOOD);
            PPLMessageBox.Reset();
            Click(lMain, "soilClassListToolStripMenuItem");
            Assert.StartsWith("Class 0:", PPLMessageBox.cMessages[0]);
            Assert.DoesNotContain("Unset", PPLMessageBox.cMessages[0]);

            List<string> lSeen = Answering(f => f.DialogResult = DialogResult.Cancel, () =>
            {
                foreach (string lItem in new[] { "viewColorLegendToolStripMenuItem", "calculatorToolStripMenuItem", "modulusOfElasticityCalculatorToolStripMenuItem", "concretePoleClassToolStripMenuItem", "showClearanceRulesToolStripMenuItem" })
                    Click(lMain, lItem);
            });
            Assert.Equal(5, lSeen.Count);
            Assert.Contains("Color Legend", lSeen);
            Assert.Contains("Clearance Rules", lSeen);

            // A plain pole has no clearance elements and no damage to evaluate.
            PPLMessageBox.Reset();
            Click(lMain, "ClearancesAndViolationsEditor");
            Click(lMain, "poleSectionEvaluationToolStripMenuItem");
            Assert.Equal(new[] { "No Clearance Elements are present on pole.", "The pole section is evaluated for a wood pole with damage or decay." }, PPLMessageBox.cMessages.Cast<string>());
        });

        // View > Save 3D View: after the file dialog, the view is written at its laid-out size
        // (the saved image size only while it has none) as the type the extension names.
        [Fact]
        public void Save3DViewWritesAReadableImage() => OnShownMain(lMain =>
        {
            lMain.CreateNewPole(PPLMain.POLE_TYPE.WOOD);
            string lPath = Path.Combine(Path.GetTempPath(), "h3View" + Guid.NewGuid().ToString("N") + ".png");
            try
            {
                Assert.True((bool)Call(lMain, "Save3DViewImage", lPath));
                using (Image lImage = Image.FromFile(lPath))
                {
                    object lView = Field<object>(lMain.c3DView.pole3Dview1, "cViewport3D");
                    int lWidth = (int)(double)lView.GetType().GetProperty("ActualWidth").GetValue(lView), lHeight = (int)(double)lView.GetType().GetProperty("ActualHeight").GetValue(lView);
                    Assert.Equal(lWidth < 10 || lHeight < 10 ? lMain.Get3DImageSize() : new Size(lWidth, lHeight), lImage.Size);
                    Assert.Equal(System.Drawing.Imaging.ImageFormat.Png.Guid, lImage.RawFormat.Guid);
                }
            }
            finally { File.Delete(lPath); }
        });

        // View > Refresh All Views, Reset All Filters and Update Capacity Summary run on a loaded
        // pole; the Options check items keep one capacity display and turn a flag over and back.
        [Fact]
        public void ViewAndOptionsCommandsRun() => OnShownMain(lMain =>
        {
            lMain.CreateNewPole(PPLMain.POLE_TYPE.WOOD);
            Answering(Ok, () =>
            {
                foreach (string lItem in new[] { "refreshAllViewsToolStripMenuItem", "resetAllFiltersToolStripMenuItem", "updateCapacitySummaryBut" })
                    Click(lMain, lItem);
            });

            string[] lDisplays = { "capacityMeterDisplayToolStripMenuItem", "capacityNumericDisplayToolStripMenuItem", "factorOfSafetyDisplayToolStripMenuItem" };
            string lWas = lDisplays.FirstOrDefault(d => Field<ToolStripMenuItem>(lMain, d).Checked) ?? lDisplays[0];
            try
            {
                Click(lMain, "factorOfSafetyDisplayToolStripMenuItem");
                Assert.Equal(new[] { false, false, true }, lDisplays.Select(d => Field<ToolStripMenuItem>(lMain, d).Checked));
            }
            finally { Click(lMain, lWas); }

            bool lInvert = PPLMain.gInvertMouseWheel;
            Click(lMain, "invertMouseWheelToolStripMenuItem");
            Assert.Equal(!lInvert, PPLMain.gInvertMouseWheel);
            Click(lMain, "invertMouseWheelToolStripMenuItem");
            Assert.Equal(lInvert, PPLMain.gInvertMouseWheel);
        });

        // Find lists the enabled commands whose path holds the text, as "Menu > Item".
        [Fact]
        public void FindListsCommandsByTheirPath() => OnShownMain(lMain =>
        {
            using (ContextMenuStrip lFound = new ContextMenuStrip())
            {
                Call(lMain, "FindMenuItems", Field<ToolStrip>(lMain, "toolStrip1").Items, String.Empty, "SOIL CLASS", lFound);
                Assert.Equal(new[] { "Tools > Misc... > Soil Class List" }, lFound.Items.Cast<ToolStripItem>().Select(i => i.Text));
            }
        });
    }
}
