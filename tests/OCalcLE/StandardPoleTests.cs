using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using LoadCalc;
using LoadCase = global::LoadCalc.LoadCase;
using OCalcLE_Test;
using Tests.Elements;
using Tests.Windows;
using Xunit;

namespace Tests.OCalcLE
{
    [Collection("WinForms")]
    public class StandardPoleTests
    {
        // OCalcLE_Test.exe schema.lccfg analysis.lcanx: a standard pole, ANSI 40 ft class 4 Douglas fir
        // (MOR 8000 psi), 34 ft above groundline and 36 in around there, with only a 10 psf wind on it.
        [Fact]
        public void StandardPoleListsItsTableAndCalculates()
        {
            LoadCase lCase = new LoadCase { Name = "Wind" };
            lCase.AnalysisEnvironment["WindSpeedMPH"] = "62.5";
            lCase.AnalysisEnvironment["IceThicknessIn"] = "0";
            Schema lSchema = new Schema();
            lSchema.LoadCases.Add(lCase);
            Analysis lAnalysis = new Analysis { EnvironmentKey = "Wind", PoleKey = "ANSI,40,4,DOUGLAS FIR", ProjectID = "P1", PoniID = Guid.NewGuid(), LengthAboveGroundlineIn = 408, GroundlineCircumferenceIn = 36 };
            StartEditor(lSchema, lAnalysis, c =>
            {
                ComboBox lLength = BehindTheCheck.Field<ComboBox>(c, "lengthCombo"), lClass = BehindTheCheck.Field<ComboBox>(c, "classCombo");
                // ANSI9's lengths, 20 to 125 ft, and the classes at 40 ft in the table's order.
                Assert.Equal(22, lLength.Items.Count);
                Assert.Equal("40", lLength.Text);
                Assert.Equal(new[] { "1", "2", "3", "4", "5", "6", "H1", "H2", "H3", "H4" }, lClass.Items.Cast<string>());
                Assert.Equal("4", lClass.Text);
                TabControl lTabs = BehindTheCheck.Field<TabControl>(c, "tabControl");
                lTabs.SelectedTab = BehindTheCheck.Field<TabPage>(c, "resultsTab");
                // Capacity 8000/12 · π r³/4 with r = 36/2π in: 972000/π² ≈ 98484 ft-lbs. Wind 10 psf on
                // 36 in bands up the 34 ft, each as wide as the pole at its foot, tapering from class
                // 4's 21 in tip to 36 in: 4475.39 ft-lbs.
                Assert.Equal(4475.390 * Math.PI * Math.PI / 972000, c.cAnalysis.GroundlineCapacityUtilization, 6);
                Assert.Equal("5%", BehindTheCheck.Field<Label>(c, "gcu").Text);
                // CSA lists CSA7's rows: at 20 ft no class 9 or 10.
                lTabs.SelectedTab = BehindTheCheck.Field<TabPage>(c, "setupTab");
                BehindTheCheck.Field<ComboBox>(c, "standardCombo").SelectedIndex = 1;
                lLength.SelectedItem = "20";
                Assert.Equal(new[] { "1", "2", "3", "4", "5", "6", "7" }, lClass.Items.Cast<string>());
            });
        }

        // Writes pSchema and pAnalysis to a folder of their own and starts the editor on them, as
        // `OCalcLE_Test.exe schema.lccfg analysis.lcanx` does; pDrive drives its window, which is
        // closed afterwards.
        internal static void StartEditor(Schema pSchema, Analysis pAnalysis, Action<OCalcLE_Control> pDrive)
        {
            string lDir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            string[] lArgs = { Path.Combine(lDir, "schema.lccfg"), Path.Combine(lDir, "analysis.lcanx") };
            using (XmlTextWriter w = new XmlTextWriter(lArgs[0], Encoding.UTF8)) pSchema.Save(new SerializationWriterXml(w));
            using (XmlTextWriter w = new XmlTextWriter(lArgs[1], Encoding.UTF8)) pAnalysis.Save(new SerializationWriterXml(w));
            BehindTheCheck.OnSta(() =>
            {
                Modal.Drive<OCalcLE_Form>(f =>
                {
                    pDrive(BehindTheCheck.Field<OCalcLE_Control>(f, "oCalcLE_Control1"));
                    f.Close();
                });
                typeof(OCalcLE_Form).Assembly.GetType("OCalcLE_Test.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { lArgs });
            });
            Modal.Check();
        }
    }
}
