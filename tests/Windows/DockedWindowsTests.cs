using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using LanlaNex;
using Tests.Elements;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace Tests.Windows
{
    [Collection("WinForms")]
    public class DockedWindowsTests
    {
        // The main window shown (its form is lMain.ParentForm), then a wood pole with a crossarm, an
        // insulator and a span, added as the inventory adds them.
        internal static PPLMain LoadedMain(string pSolver = "Legacy")
        {
            PPLMain lMain = BehindTheCheck.NewMain();
            // The failed key check's Application.Exit posted a quit to this thread: the first
            // message loop takes it (else the next ShowDialog ends at once).
            Application.DoEvents();
            Form lHost = new Form { ClientSize = new Size(1000, 700) };
            lMain.Dock = DockStyle.Fill;
            lHost.Controls.Add(lMain);
            lHost.Show();
            Application.DoEvents();
            lMain.CreateNewPole(PPLMain.POLE_TYPE.WOOD);
            PPLPole lPole = lMain.GetPole();
            PPLCrossArm lArm = new PPLCrossArm(lMain.cSchema);
            lArm.SetValue("CoordinateZ", lPole.GetValueDouble("LengthInInches") - 12.0);
            lPole.AddChild(lArm);
            PPLInsulator lInsulator = new PPLInsulator(lMain.cSchema);
            lArm.AddChild(lInsulator);
            PPLSpan lSpan = new PPLSpan(lMain.cSchema);
            lInsulator.AddChild(lSpan);
            // No default load case file here: one is added as from the catalog.
            PPLEnvironment lEnvironment = new PPLEnvironment(lMain.cSchema);
            lEnvironment.SetValue("Method", "N/A");
            lEnvironment.SetValue("Solver", pSolver);
            lEnvironment.SetValue("Horiz Wind Pres", 4.0);
            lEnvironment.SetValue("Radial Ice", 0.0);
            lPole.AddChild(lEnvironment);
            lMain.PoleCreatedOrVersioned();
            Assert.True(lMain.RecalculateImmediateBlocking());
            Assert.NotNull(lMain.CurrentPoleLoadInfo);
            return lMain;
        }

        // The main window's docked windows show the loaded pole, and hand reports their pictures.
        [Fact]
        public void DockedWindowsShowTheLoadedPole() => BehindTheCheck.OnSta(() =>
        {
            PPLMain lMain = LoadedMain();
            using (Form lHost = lMain.ParentForm)
            {
                PPLPole lPole = lMain.GetPole();
                foreach (DockContent lWindow in new DockContent[] { lMain.c3DView, lMain.c2DView, lMain.cOverheadView, lMain.cPhotoMeasure, lMain.cCharts, lMain.cHeatMap, lMain.cInventory, lMain.cCapReport, lMain.cDEP })
                {
                    lWindow.Show(lMain.DockPanel, DockState.Document);
                    Application.DoEvents();
                    Assert.True(lWindow.Visible, lWindow.Text);
                }
                // The inventory tree holds the pole's crossarm.
                Assert.NotNull(Find(lMain.cInventory.obravoTreeBase1.Nodes[0], lPole.Children.Find(c => c is PPLCrossArm)));

                string lFile = Path.Combine(Path.GetTempPath(), "h4_3d.png");
                File.Delete(lFile);
                Assert.True(lMain.c3DView.SaveToFileForPrinting(lPole, lFile, "P1", new Size(480, 480), false, false));
                Assert.True(File.Exists(lFile));

                // Reports 022 and 024 chart the loaded pole's analysis.
                using (Image lChart = lMain.cCharts.GetChartAsImage(lMain.CurrentPoleLoadInfo.cLAC.cEnvironment, PPLChartsForm.CHART_TYPE.UNITY_CHECK))
                    Assert.Equal(new Size(800, 600), lChart.Size);
                using (PPLChartsForm lForm = new PPLChartsForm(lPole, lMain.CurrentPoleLoadInfo, 0, lMain, false))
                using (Image lChart = lForm.GetChartAsImage(lMain.CurrentPoleLoadInfo.cLAC.cEnvironment, PPLChartsForm.CHART_TYPE.FACTOR_OF_SAFETY))
                    Assert.NotNull(lChart);
                lHost.Close();
            }
        });

        // Reports 023 and 032 draw the heat map of an element model of the pole. The pole's own
        // Advanced solver, and Solve, stop at the element library's key check (a placeholder key),
        // so the model is built unkeyed, as the node-beam command builds it, and drawn unsolved.
        [Fact]
        public void HeatMapDrawsTheElementModel() => BehindTheCheck.OnSta(() =>
        {
            PPLMain lMain = LoadedMain();
            PPLPole lPole = lMain.GetPole();
            PPLEnvironment lEnvironment = lPole.GetEnvironments()[0];
            LoadAnalysisConstants lLAC = new LoadAnalysisConstants(lEnvironment);
            global::PriteNex.PPLFEM_GEN2 lFEM = new global::PriteNex.PPLFEM_GEN2("UNKEYED");
            System.Collections.Specialized.StringCollection lErrors = new System.Collections.Specialized.StringCollection();
            Assert.True(lPole.BuildFiniteElementModel(lFEM, ref lEnvironment, ref lLAC, lErrors, true, null), string.Join("; ", System.Linq.Enumerable.Cast<string>(lErrors)));
            string lFile = Path.Combine(Path.GetTempPath(), "h4_heat.png");
            using (HeatMapControl lControl = new HeatMapControl(lMain, lFEM, lPole.GetValueDouble("LineOfLead"), null))
                lControl.DrawToFile(lFile, 300, 300, Color.White);
            using (Bitmap lMap = new Bitmap(lFile))
            {
                // Some beam is drawn in a colour of the spectrum left of the legend strip.
                bool lColoured = false;
                for (int x = 10; x < 250 && !lColoured; x++)
                    for (int y = 10; y < 290 && !lColoured; y++)
                        lColoured = lMap.GetPixel(x, y).GetSaturation() > 0.5;
                Assert.True(lColoured, "colour");
            }
            lMain.ParentForm.Dispose();
        });
        // The 3D view's picture commands: saved to a file, and offered to the printer
        // (the print dialog is cancelled); bird's-eye view hides the compass.
        [Fact]
        public void ThreeDViewSavesAndPrintsItsPicture() => BehindTheCheck.OnSta(() =>
        {
            PPLMain lMain = LoadedMain();
            lMain.c3DView.Show(lMain.DockPanel, DockState.Document);
            lMain.c3DView.Activate();
            Application.DoEvents();
            lMain.c3DView.ToggleBirdsEye();
            lMain.c3DView.ShowCompass(true);
            Assert.False(lMain.c3DView.pole3Dview1.compass1.Visible);
            lMain.c3DView.ToggleBirdsEye();
            lMain.c3DView.ShowCompass(true);
            Assert.True(lMain.c3DView.pole3Dview1.compass1.Visible);

            // The dialog opens in the folder the program remembers, here an empty one: Mono's file
            // dialog makes thumbnails of the images it lists on a thread that holds its lock while
            // it waits for the window's thread, so Save clicked meanwhile never returns.
            string lFolder = Path.Combine(Path.GetTempPath(), "h4_3dview");
            if (Directory.Exists(lFolder)) Directory.Delete(lFolder, true);
            Directory.CreateDirectory(lFolder);
            lMain.SetRegistryValue("Poles", "3DViewImage", lFolder);
            string lFile = Path.Combine(lFolder, "h4_3dview.png");
            Modal.SaveAs("Save 3D View Image", lFile);
            lMain.save3DViewToFileToolStripMenuItem_Click(null, EventArgs.Empty);
            Modal.Check();
            // A view laid out on screen is pictured at its own size (the set size is for one that is not).
            object lViewport = BehindTheCheck.Field<object>(lMain.c3DView.pole3Dview1, "cViewport3D");
            Func<string, int> lActual = n => (int)(double)lViewport.GetType().GetProperty(n).GetValue(lViewport);
            using (Image lImage = Image.FromFile(lFile))
                Assert.Equal(new Size(lActual("ActualWidth"), lActual("ActualHeight")), lImage.Size);

            bool lAsked = false;
            Modal.Drive<Form>(f => { lAsked = true; f.DialogResult = DialogResult.Cancel; }, f => f.Modal);
            lMain.print3DViewToolStripMenuItem_Click(null, EventArgs.Empty);
            Modal.Check();
            Assert.True(lAsked);
            lMain.ParentForm.Dispose();
        });
        // Over an element's icon in the inventory the info tip pops up with that element's
        // attributes (the info tips option on).
        [Fact]
        public void InventoryInfoTipShowsTheElementUnderTheIcon() => BehindTheCheck.OnSta(() =>
        {
            PPLMain lMain = LoadedMain();
            lMain.cInventory.Show(lMain.DockPanel, DockState.DockLeft);
            lMain.infoTipsEnabledToolStripMenuItem.Checked = true;
            lMain.componentLoadInfoTipsEnabledToolStripMenuItem.Checked = false;
            PPLElement lArm = lMain.GetPole().Children.Find(c => c is PPLCrossArm);
            TreeView lTree = lMain.cInventory.obravoTreeBase1;
            lTree.ExpandAll();
            Application.DoEvents();
            TreeNode lNode = null;
            foreach (TreeNode n in lTree.Nodes) lNode = lNode ?? Find(n, lArm);
            Rectangle lBounds = lNode.Bounds;
            Point lIcon = new Point(lBounds.X - lBounds.Height / 2, lBounds.Y + lBounds.Height / 2);
            BehindTheCheck.Call(lMain.cInventory, "obravoTreeBase1_MouseMove", lTree, new MouseEventArgs(MouseButtons.None, 0, lIcon.X, lIcon.Y, 0));
            Application.DoEvents();
            InfoTipControl lTip = BehindTheCheck.Field<InfoTipControl>(lMain.cInventory, "cInfoTip");
            Assert.Same(lArm, lTip.DisplayedElement);
            Assert.True(BehindTheCheck.Field<Popup>(lMain.cInventory, "cInfoTipPopup").Visible);
            BehindTheCheck.Call(lMain.cInventory, "obravoTreeBase1_MouseLeave", lTree, EventArgs.Empty);
            Assert.Null(lTip.DisplayedElement);
            lMain.ParentForm.Dispose();
        });

        static TreeNode Find(TreeNode pNode, object pTag)
        {
            if (pNode.Tag == pTag) return pNode;
            foreach (TreeNode n in pNode.Nodes) { TreeNode f = Find(n, pTag); if (f != null) return f; }
            return null;
        }
    }
}
