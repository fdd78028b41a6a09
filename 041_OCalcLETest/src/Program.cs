using System;
using System.Windows.Forms;

namespace OCalcLE_Test
{
    static class Program
    {
        /// <summary>
        /// OCalcLE_Test.exe [schema.xml [analysis.lcanx|.lcanb]]; with no files it reopens the last ones.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            OCalcLE_Form lForm = new OCalcLE_Form(args.Length == 0);
            if (args.Length > 0) lForm.InitialSchemaPath = args[0];
            if (args.Length > 1) lForm.InitialAnalysisPath = args[1];
            Application.Run(lForm);
        }
    }
}
