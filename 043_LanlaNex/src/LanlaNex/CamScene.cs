namespace LanlaNex
{
    /// <summary>
    /// The scene of the camera views; the main window hands it the provider of the loaded pole.
    /// </summary>
    public static class CamScene
    {
        public static PPLPoleInfoProvider gPoleInfoProvider = null;
    }

    /// <summary>
    /// Gives the camera views the main window whose pole they show.
    /// </summary>
    public class PPLPoleInfoProvider
    {
        public readonly PPLMain cPPLMain;

        public PPLPoleInfoProvider(PPLMain pPPLMain)
        {
            cPPLMain = pPPLMain;
        }
    }
}
