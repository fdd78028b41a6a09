using System;
using System.Windows.Forms;

namespace OCalcMeasure
{
    internal static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new OCalcMeasureForm());
        }
    }
}
