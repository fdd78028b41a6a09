using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LoadCalc;
using OCalcLE_Test;
using Tests.Elements;
using Tests.Windows;
using Xunit;

namespace Tests.OCalcLE
{
    [Collection("WinForms")]
    public class TargetsTests
    {
        // OCalcLE_Test.exe schema.lccfg analysis.lcanx with two bays: the Targets tab lists them, and
        // a distance edited, a bay added and one removed there are what Save Analysis writes.
        [Fact]
        public void TargetsTabEditsTheBaysSaveAnalysisWrites()
        {
            Analysis lAnalysis = new Analysis { EnvironmentKey = "Wind", PoleKey = "ANSI,40,4,DOUGLAS FIR", ProjectID = "P1", PoniID = Guid.NewGuid() };
            lAnalysis.Bays.Add("North", new DistanceBearingPair("North", 100, 0));
            lAnalysis.Bays.Add("East", new DistanceBearingPair("East", 150, 90));
            string lSaved = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".lcanx");
            StandardPoleTests.StartEditor(new Schema(), lAnalysis, c =>
            {
                BehindTheCheck.Field<TabControl>(c, "tabControl").SelectedTab = BehindTheCheck.Field<TabPage>(c, "baysTab");
                DataGridView g = BehindTheCheck.Field<DataGridView>(c, "baysGrid");
                // The trailing null is the grid's empty row for new entries, not a bay.
                Assert.Equal(new object[] { "North", "East", null }, g.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
                // Row 1 is East, and its distance goes from 150 to 120.
                g.Rows[1].Cells[1].Value = 120.0;
                g.Rows.Add("West", 80.0, 270.0);
                // Removing row 0 drops North, which leaves East and West in that order.
                g.Rows.RemoveAt(0);
                // The file name is queued before the click because the save dialog the click opens
                // is modal and waits for an answer.
                Modal.SaveAs("LoadCalc Analysis", lSaved);
                BehindTheCheck.Field<ToolStripMenuItem>(c, "saveTestToolStripMenuItem").PerformClick();
            });

            OCalcLE_Control lReopened = new OCalcLE_Control();
            lReopened.LoadAnalysis(lSaved);
            Assert.Equal(new[] { "East 120 90", "West 80 270" }, lReopened.cAnalysis.Bays.Values.Select(b => b.BayKey + " " + b.DistanceFt + " " + b.BearingDeg));
        }

        // A second row for a target already listed is taken without an error; the first row's
        // distance and angle stand.
        [Fact]
        public void TargetsTabKeepsTheFirstRowOfARepeatedTarget()
        {
            Analysis lAnalysis = new Analysis { EnvironmentKey = "Wind", PoleKey = "ANSI,40,4,DOUGLAS FIR", ProjectID = "P1", PoniID = Guid.NewGuid() };
            lAnalysis.Bays.Add("North", new DistanceBearingPair("North", 100, 0));
            StandardPoleTests.StartEditor(new Schema(), lAnalysis, c =>
            {
                BehindTheCheck.Field<TabControl>(c, "tabControl").SelectedTab = BehindTheCheck.Field<TabPage>(c, "baysTab");
                // After the repeated North row with 80 and 270 is added, the analysis still holds
                // one North bay at 100 and 0.
                BehindTheCheck.Field<DataGridView>(c, "baysGrid").Rows.Add("North", 80.0, 270.0);
                Assert.Equal(new[] { "North 100 0" }, c.cAnalysis.Bays.Values.Select(b => b.BayKey + " " + b.DistanceFt + " " + b.BearingDeg));
            });
        }
    }
}
