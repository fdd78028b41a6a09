using System.Linq;
using LanlaNex;
using Xunit;

namespace Tests.Elements
{
    public class StartTests
    {
        // The program's start: PPL sets viewer mode and builds its PPLMain with the placeholder
        // key, which stops at "Not Licensed" and leaves the control unloaded.
        [Fact]
        public void ProgramStartWithPlaceholderKeyEndsNotLicensed()
        {
            BehindTheCheck.OnSta(() =>
            {
                PPLMessageBox.cSuppressMessageBoxes = true;
                PPLMessageBox.cMessages.Clear();
                // The start registers .pplx for its entry assembly, which the test host lacks: the
                // association is written as the start writes it for SolroNix.exe.
                SolroNix.PPL.Associate(".pplx", "GalrovikOCalc", "pplx File", "OcalcIcon2.ico", typeof(SolroNix.PPL).Assembly.Location);
                SolroNix.SplashScreen lSplash = null;
                using (SolroNix.PPL lPPL = new SolroNix.PPL(ref lSplash))
                {
                    PPLMain lMain = lPPL.Controls.OfType<PPLMain>().Single();
                    Assert.True(lMain.ViewerMode);
                    Assert.False(lMain.Loaded);
                    Assert.Contains(PPLMessageBox.cMessages.Cast<string>(), m => m.Contains("not licensed"));
                }
            });
        }

        // The same check with no windows (headless), for both key rules: the fixed-hash rule
        // (the placeholder) and the self-check of a 40-character key whose halves do not match.
        [Theory]
        [InlineData(BehindTheCheck.PlaceholderKey)]
        [InlineData("AAAAAAAAAAAAAAAAAAAABBBBBBBBBBBBBBBBBBBB")]
        public void HeadlessBuildWithWrongKeyEndsUnloaded(string pKey)
        {
            BehindTheCheck.OnSta(() =>
            {
                PPLMain lMain = new PPLMain(true);
                lMain.SetMode(7414);
                lMain.BuildPPLMain(pKey, null, "PPLV", false, true);
                Assert.False(lMain.Loaded);
            });
        }
    }
}
