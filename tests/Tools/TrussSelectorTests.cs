using System;
using System.Linq;
using System.Windows.Forms;
using LanlaNex;
using Tests.Elements;
using Tests.Windows;
using Xunit;

namespace Tests.Tools
{
    [Collection("WinForms")]
    public class TrussSelectorTests
    {
        // The loaded pole with its span at 2000 lbs static, calculated: overloaded.
        static PPLMain OverloadedMain()
        {
            PPLMain lMain = DockedWindowsTests.LoadedMain();
            PPLElement lSpan = lMain.GetPole().Children.Find(c => c is PPLCrossArm).Children[0].Children[0];
            lSpan.SetValue("Tension Type", "Static");
            lSpan.SetValue("Tension", 2000.0);
            Assert.True(lMain.RecalculateImmediateBlocking());
            return lMain;
        }

        // The selector opened on an overloaded pole: its Load finds the highest inch where the
        // moment exceeds the capacity, preselects the first truss length from 9 ft in steps of 3 at
        // or above that height rounded up plus 1 ft, and Auto Select finds no truss (no table).
        [Fact]
        public void OverloadedPoleGetsItsHeightOfOverloadAndTrussLength() => BehindTheCheck.OnSta(() =>
        {
            PPLMain lMain = OverloadedMain();
            PPLPole lPole = lMain.GetPole();
            int lMessages = PPLMessageBox.cMessages.Count;
            using (ET_Truss_Selector.ET_Truss_Selector lForm = new ET_Truss_Selector.ET_Truss_Selector(lMain))
            {
                lForm.Show();
                Application.DoEvents();
                ListViewItem[] lRows = BehindTheCheck.Field<ListView>(lForm, "listView1").Items.Cast<ListViewItem>().ToArray();
                string Row(string pLabel) => lRows.Single(r => r.Text == pLabel).SubItems[1].Text;

                PoleLoadInfo lInfo = lMain.CurrentPoleLoadInfo;
                bool Overloaded(int pInch) => lInfo.PoleBendingMomentAtHeight(pInch).BendingMagnitude > lInfo.BendingMomentCapacityAtHeight(pInch);
                int lHeight = (int)Math.Round(double.Parse(Row("Height of Overload ft:")) * 12);
                Assert.True(Overloaded(lHeight));
                Assert.DoesNotContain(Enumerable.Range(lHeight + 1, (int)lPole.PoleLengthAboveGroundline - lHeight), Overloaded);
                int lLength = Enumerable.Range(0, 13).Select(i => 9 + 3 * i).First(i => i >= Math.Ceiling(lHeight / 12.0) + 1);
                Assert.Equal(lLength, BehindTheCheck.Field<NumericUpDown>(lForm, "trussLength").Value);
                Assert.StartsWith(double.Parse(lMain.cCapReport.poleCapacitySummary1.PercentAtMCU.Text) + "% @", Row("Original MCU"));
                Assert.Equal("None", Row("Selected Truss:"));
                Assert.Equal("No truss solution found.", PPLMessageBox.cMessages[lMessages]);
            }
            lMain.ParentForm.Dispose();
        });

        // In metric the bending is shown in newton-metres, but the overload height still compares
        // the moment with the capacity in the same (ft-lb) units, so it is the height found in feet.
        [Fact]
        public void MetricOverloadHeightComparesLikeUnits() => BehindTheCheck.OnSta(() =>
        {
            PPLMain lMain = OverloadedMain();
            PPLPole lPole = lMain.GetPole();
            PoleLoadInfo lInfo = lMain.CurrentPoleLoadInfo;
            int lHeight = Enumerable.Range(1, (int)lPole.PoleLengthAboveGroundline).Last(i => lInfo.PoleBendingMomentAtHeight(i).BendingMagnitude > lInfo.BendingMomentCapacityAtHeight(i));
            PPLGridModel.Attribute.UnitsConvention = PPLGridModel.Attribute.UNITS_CONVENTION.METRIC;
            try
            {
                using (ET_Truss_Selector.ET_Truss_Selector lForm = new ET_Truss_Selector.ET_Truss_Selector(lMain))
                {
                    lForm.Show();
                    Application.DoEvents();
                    ListViewItem lRow = BehindTheCheck.Field<ListView>(lForm, "listView1").Items.Cast<ListViewItem>().Single(r => r.Text.StartsWith("Height of Overload"));
                    Assert.Equal(Math.Round(lHeight * 0.0254, 2), double.Parse(lRow.SubItems[1].Text));
                }
            }
            finally
            {
                PPLGridModel.Attribute.UnitsConvention = PPLGridModel.Attribute.UNITS_CONVENTION.ENGLISH;
            }
            lMain.ParentForm.Dispose();
        });
    }
}
