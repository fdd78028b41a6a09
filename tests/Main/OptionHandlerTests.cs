using System;
using System.Windows.Forms;
using LanlaNex;
using Xunit;
using static Tests.Elements.BehindTheCheck;

namespace Tests.Main
{
    // The Options menu items of the main window: each click turns the item over and
    // keeps it in the registry under Checked\<item name> as "Yes"/"No", which the next start
    // restores; options with a program-wide switch set it too.
    // WinForms and GDI+ (libgdiplus) under Mono are not thread-safe: one collection, run in turn.
    [Collection("WinForms")]
    public class OptionHandlerTests
    {
        static ToolStripMenuItem Item(PPLMain pMain, string pName) => Field<ToolStripMenuItem>(pMain, pName);

        static string Kept(string pPath, string pName)
        {
            using (PPLMain.PPLRegistry.RegistryKey lKey = PPLMain.PPLRegistry.Registry.CurrentUser.OpenSubKey(PPLMain.cRegistryBase + pPath))
            {
                object lValue = lKey == null ? null : lKey.GetValue(pName);
                return lValue == null ? null : lValue.ToString();
            }
        }

        [Fact]
        public void ClickedOptionIsKeptAndRestoredAtTheNextStart()
        {
            PPLMain lMain = new PPLMain();
            // Checked in the designer; one click turns it off and keeps "No".
            Item(lMain, "warnOnKeyboardDeleteToolStripMenuItem").PerformClick();
            Assert.Equal("No", Kept("Checked", "warnOnKeyboardDeleteToolStripMenuItem"));

            PPLMain lNext = new PPLMain();
            lNext.RestoreCheckedState(Item(lNext, "warnOnKeyboardDeleteToolStripMenuItem"));
            Assert.False(Item(lNext, "warnOnKeyboardDeleteToolStripMenuItem").Checked);

            Item(lMain, "warnOnKeyboardDeleteToolStripMenuItem").PerformClick();
            Assert.Equal("Yes", Kept("Checked", "warnOnKeyboardDeleteToolStripMenuItem"));
        }

        [Fact]
        public void OptionWithAProgramWideSwitchSetsIt()
        {
            PPLMain lMain = new PPLMain();
            bool lBefore = PPLMain.gInvertMouseWheel;
            Item(lMain, "invertMouseWheelToolStripMenuItem").Checked = lBefore;
            Item(lMain, "invertMouseWheelToolStripMenuItem").PerformClick();
            Assert.Equal(!lBefore, PPLMain.gInvertMouseWheel);
            Assert.Equal(lBefore ? "No" : "Yes", Kept("Checked", "invertMouseWheelToolStripMenuItem"));
            Item(lMain, "invertMouseWheelToolStripMenuItem").PerformClick();
            Assert.Equal(lBefore, PPLMain.gInvertMouseWheel);
        }

        [Theory]
        // The countdown is five edits per step of the list: "Every 10 Edits" is index 2, 2 * 5 = 10.
        [InlineData(2, 10)]
        // "Never" is index 0: no countdown.
        [InlineData(0, 0)]
        public void AutoSaveChoiceKeepsItsIndexAndCountsFiveEditsPerStep(int pIndex, int pCountdown)
        {
            PPLMain lMain = new PPLMain();
            ToolStripComboBox lCombo = Field<ToolStripComboBox>(lMain, "autoSaveInetrval");
            lCombo.SelectedIndex = 5;
            lCombo.SelectedIndex = pIndex;
            Assert.Equal(pIndex.ToString(), Kept("AutoSave", "Interval"));
            Assert.Equal(pCountdown, Field<int>(lMain, "cAutoSaveCountdown"));
        }
    }
}
