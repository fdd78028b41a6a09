using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;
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
            string lDir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            string[] lArgs = { Path.Combine(lDir, "schema.lccfg"), Path.Combine(lDir, "analysis.lcanx") };
            string lSaved = Path.Combine(lDir, "saved.lcanx");
            using (XmlTextWriter w = new XmlTextWriter(lArgs[0], Encoding.UTF8)) new Schema().Save(new SerializationWriterXml(w));
            using (XmlTextWriter w = new XmlTextWriter(lArgs[1], Encoding.UTF8)) lAnalysis.Save(new SerializationWriterXml(w));

            BehindTheCheck.OnSta(() =>
            {
                Modal.Drive<OCalcLE_Form>(f =>
                {
                    OCalcLE_Control c = BehindTheCheck.Field<OCalcLE_Control>(f, "oCalcLE_Control1");
                    BehindTheCheck.Field<TabControl>(c, "tabControl").SelectedTab = BehindTheCheck.Field<TabPage>(c, "baysTab");
                    DataGridView g = BehindTheCheck.Field<DataGridView>(c, "baysGrid");
                    Assert.Equal(new object[] { "North", "East", null }, g.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
                    g.Rows[1].Cells[1].Value = 120.0;
                    g.Rows.Add("West", 80.0, 270.0);
                    g.Rows.RemoveAt(0);
                    Modal.SaveAs("LoadCalc Analysis", lSaved);
                    BehindTheCheck.Field<ToolStripMenuItem>(c, "saveTestToolStripMenuItem").PerformClick();
                    f.Close();
                });
                typeof(OCalcLE_Form).Assembly.GetType("OCalcLE_Test.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { lArgs });
            });
            Modal.Check();

            OCalcLE_Control lReopened = new OCalcLE_Control();
            lReopened.LoadAnalysis(lSaved);
            Assert.Equal(new[] { "East 120 90", "West 80 270" }, lReopened.cAnalysis.Bays.Values.Select(b => b.BayKey + " " + b.DistanceFt + " " + b.BearingDeg));
        }
    }
}
