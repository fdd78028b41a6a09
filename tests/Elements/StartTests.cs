using System;
using System.Linq;
using System.Threading;
using LanlaNex;
using Xunit;

namespace Tests.Elements
{
    public class StartTests
    {
        // 044's placeholder: not 40 characters, so BuildPPLMain compares its hash with the one
        // fixed value; a 40-character key must carry its own hash in the second half.
        const string PlaceholderKey = "LICENSE_KEY_PLACEHOLDER";

        static void OnSta(Action pAction)
        {
            Exception lError = null;
            Thread lThread = new Thread(() => { try { pAction(); } catch (Exception e) { lError = e; } });
            lThread.SetApartmentState(ApartmentState.STA);
            lThread.Start();
            lThread.Join();
            if (lError != null) throw new Exception("On the UI thread", lError);
        }

        // The program's start: PPL sets viewer mode and builds its PPLMain with the placeholder
        // key, which stops at "Not Licensed" and leaves the control unloaded.
        [Fact(Skip = "Needs WPF at run time: Mono has none (README)")]
        public void ProgramStartWithPlaceholderKeyEndsNotLicensed()
        {
            OnSta(() =>
            {
                PPLMessageBox.cSuppressMessageBoxes = true;
                PPLMessageBox.cMessages.Clear();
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
        [Theory(Skip = "Needs WPF at run time: Mono has none (README)")]
        [InlineData(PlaceholderKey)]
        [InlineData("AAAAAAAAAAAAAAAAAAAABBBBBBBBBBBBBBBBBBBB")]
        public void HeadlessBuildWithWrongKeyEndsUnloaded(string pKey)
        {
            OnSta(() =>
            {
                PPLMain lMain = new PPLMain(true);
                lMain.SetMode(7414);
                lMain.BuildPPLMain(pKey, null, "PPLV", false, true);
                Assert.False(lMain.Loaded);
            });
        }
    }
}
