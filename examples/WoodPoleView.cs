using System;
using LanlaNex;
using PPL_Plugin_Helper;

namespace Examples
{
    /// <summary>
    /// 042: the typed view a plug-in author takes of a pole's element. It reads the new wood
    /// pole's class, species, length and setting depth, and changes the length through the view.
    /// </summary>
    public static class WoodPoleView
    {
        public static void Run(PPLMain pMain)
        {
            pMain.CreateNewPole(PPLMain.POLE_TYPE.WOOD);
            PPLPole lPole = pMain.GetPole();
            PPLWoodPoleHelper lView = Helper.GetHelper(lPole) as PPLWoodPoleHelper;
            Console.WriteLine("Wood pole through its view: class " + lView.Class + ", " + lView.Species
                + ", " + lView.LengthInInches + " in long, set " + lView.BuryDepthInInches + " in deep");

            lView.LengthInInches = 50 * 12;
            Console.WriteLine("Length set to 600 in through the view; on the pole: " + lPole.LengthInInches
                + " in long, " + (lPole.LengthInInches - lPole.SettingDepth) + " in above ground");
        }
    }
}
