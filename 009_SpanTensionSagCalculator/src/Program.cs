using System;
using System.Windows.Forms;

namespace SpanTensionSagCalculator
{
    /// <summary>
    /// WinForms needs a single-threaded apartment on the UI thread.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // Blocks until the main form closes, then the program exits.
            Application.Run(new SpanTensionSagCalculatorForm());
        }
    }
}
