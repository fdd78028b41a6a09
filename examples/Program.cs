using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using LanlaNex;

namespace Examples
{
    /// <summary>
    /// Short callers of the libraries that no part of the program calls. The argument picks one:
    /// 011 (a pole from a flat description, with 013's top view and screening form), 031 (the
    /// ET-Truss selector on an overloaded wood pole), 039 (a pole from a LoadCalc schema and
    /// analysis) or 042 (the typed view of a wood pole). Results are printed, and pictures saved
    /// in the current folder.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static int Main(string[] pArgs)
        {
            string lExample = pArgs.Length > 0 ? pArgs[0] : string.Empty;
            if (lExample != "011" && lExample != "031" && lExample != "039" && lExample != "042")
            {
                Console.WriteLine("Usage: Examples.exe 011|031|039|042");
                return 1;
            }
            PPLMain lMain = MainBehindTheCheck();
            switch (lExample)
            {
                case "011":
                    PoleFromDescription.Run(lMain);
                    break;
                case "031":
                    TrussSelector.Run(lMain);
                    break;
                case "039":
                    PoleFromSchema.Run(lMain);
                    break;
                case "042":
                    WoodPoleView.Run(lMain);
                    break;
            }
            lMain.ParentForm.Close();
            return 0;
        }

        /// <summary>
        /// Saves what the screen shows of a form (Mono draws nothing into DrawToBitmap).
        /// </summary>
        internal static void SaveScreenPicture(Form pForm, string pFileName)
        {
            using (Bitmap lShot = new Bitmap(pForm.Width, pForm.Height))
            {
                using (Graphics lGraphics = Graphics.FromImage(lShot))
                {
                    lGraphics.CopyFromScreen(pForm.Location, Point.Empty, pForm.Size);
                }
                lShot.Save(pFileName, ImageFormat.Png);
            }
        }

        /// <summary>
        /// The main window as the program builds it, with 044's placeholder key: the key check
        /// fails ("Not Licensed") and BuildPPLMain stops there. What it sets up after the check is
        /// set up here, as tests/Elements/BehindTheCheck.cs does, and the window is shown in a host
        /// form, whose Load makes the catalog list.
        /// </summary>
        static PPLMain MainBehindTheCheck()
        {
            PPLMessageBox.cSuppressMessageBoxes = true;
            PPLMain lMain = new PPLMain();
            lMain.BuildPPLMain("LICENSE_KEY_PLACEHOLDER", null, "PPLV", false);
            Console.WriteLine("Main window loaded: " + lMain.Loaded + " (" + PPLMessageBox.cMessages[0] + ")");
            // The failed check's Application.Exit posted a quit to this thread: the first message
            // loop takes it.
            Application.DoEvents();
            lMain.cSchema = new PPLSchema();
            lMain.cSchema.BuildSchema();
            lMain.c3DView.pole3Dview1.cOBRAVOMain = lMain;
            PPLClearance.gClearance = new Clearance();
            PPLClearance.gClearance.Load(lMain.GetFolderPath(PPLMain.PPLFolder.CommonApplicationData) + "\\GalrovikPPL\\ClearanceRules.xml");
            PPLClearance.ReloadClearanceGroups(lMain.cSchema.Model);
            lMain.cCurrentGroundlineElement = new PPLGroundLine(lMain.cSchema);
            Form lHost = new Form { ClientSize = new Size(1000, 700) };
            lMain.Dock = DockStyle.Fill;
            lHost.Controls.Add(lMain);
            lHost.Show();
            Application.DoEvents();
            return lMain;
        }
    }
}
