using System;
using System.Windows.Forms;
using LanlaNex;

namespace Examples
{
    /// <summary>
    /// 031: the ET-Truss selector opened on a calculated wood pole. A new wood pole carries a
    /// span pulled hard to one side under a Legacy load case, so it is overloaded; the form's Load
    /// finds the height of overload, preselects a truss length and runs Auto Select.
    /// </summary>
    public static class TrussSelector
    {
        public static void Run(PPLMain pMain)
        {
            pMain.CreateNewPole(PPLMain.POLE_TYPE.WOOD);
            PPLPole lPole = pMain.GetPole();
            PPLEnvironment lEnvironment = new PPLEnvironment(pMain.cSchema);
            lEnvironment.SetValue("Method", "N/A");
            lEnvironment.SetValue("Solver", "Legacy");
            lEnvironment.SetValue("Horiz Wind Pres", 4.0);
            lEnvironment.SetValue("Radial Ice", 0.0);
            lPole.AddChild(lEnvironment);
            // A 2000 lbs span on an insulator 2 ft below the top, pulling across the wind.
            PPLInsulator lInsulator = new PPLInsulator(pMain.cSchema);
            lInsulator.SetValue("CoordinateZ", lPole.GetValueDouble("LengthInInches") - 24.0);
            lPole.AddChild(lInsulator);
            PPLSpan lSpan = new PPLSpan(pMain.cSchema);
            lSpan.SetValue("Tension Type", "Static");
            lSpan.SetValue("Tension", 2000.0);
            lInsulator.AddChild(lSpan);
            pMain.PoleCreatedOrVersioned();
            // View > Update Capacity Summary, run to the end on this thread.
            pMain.RecalculateImmediateBlocking();
            Console.WriteLine("Pole: " + lPole.LengthInInches / 12 + " ft, groundline " + pMain.CurrentPoleLoadInfo.worstPercent_GCU_WithGuys.ToString("0.0 %")
                + ", MCU " + pMain.cCapReport.poleCapacitySummary1.PercentAtMCU.Text + " at " + pMain.cCapReport.poleCapacitySummary1.HeightOfMCU.Text);

            int lMessages = PPLMessageBox.cMessages.Count;
            using (ET_Truss_Selector.ET_Truss_Selector lForm = new ET_Truss_Selector.ET_Truss_Selector(pMain))
            {
                lForm.Show();
                Application.DoEvents();
                foreach (ListViewItem lRow in ((ListView)lForm.Controls.Find("listView1", true)[0]).Items)
                {
                    Console.WriteLine("  " + lRow.Text + " " + lRow.SubItems[1].Text);
                }
                Console.WriteLine("Truss length: " + ((NumericUpDown)lForm.Controls.Find("trussLength", true)[0]).Value);
                for (int i = lMessages; i < PPLMessageBox.cMessages.Count; i++)
                {
                    Console.WriteLine("Auto Select: " + PPLMessageBox.cMessages[i]);
                }
                Program.SaveScreenPicture(lForm, "TrussSelector.png");
                Console.WriteLine("Saved to TrussSelector.png");
                lForm.Close();
            }
        }
    }
}
