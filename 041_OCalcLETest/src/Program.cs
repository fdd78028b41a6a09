using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using OCalcLE_Engine;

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
            FillLengthClass();
            OCalcLE_Form lForm = new OCalcLE_Form(args.Length == 0);
            if (args.Length > 0) lForm.InitialSchemaPath = args[0];
            if (args.Length > 1) lForm.InitialAnalysisPath = args[1];
            Application.Run(lForm);
        }

        /// <summary>
        /// The standard poles' tables, keyed by table number: each row of LanlaNex's
        /// PPLPoleClassDataTable (length, class, 6 ft circumference) with PoleCalc's minimum tip
        /// circumference of its class. LanlaNex references this program, so its types are found by
        /// name beside it.
        /// </summary>
        static void FillLengthClass()
        {
            Type lPoleType = Type.GetType("PoleCalc.Pole, LanlaNex", true);
            LengthClass.cPoleLengthClass = new Dictionary<string, List<LengthClass.PoleDef>>();
            foreach (DataRow lRow in ((DataTable)Activator.CreateInstance(Type.GetType("LanlaNex.PPLPoleClassDataTable, LanlaNex", true))).Rows)
            {
                string lTable = (string)lRow["Table_No"], lClass = (string)lRow["Class"];
                double lLengthFt = (double)lRow["Class_Length"];
                // PoleCalc names the numbered classes _1 to _9; one it lacks (8, 10) gets no tip.
                object lPole = Activator.CreateInstance(lPoleType, char.IsDigit(lClass[0]) ? "_" + lClass : lClass, lLengthFt);
                if (!LengthClass.cPoleLengthClass.ContainsKey(lTable)) LengthClass.cPoleLengthClass[lTable] = new List<LengthClass.PoleDef>();
                LengthClass.cPoleLengthClass[lTable].Add(new LengthClass.PoleDef((int)lLengthFt, lClass, (double)lRow["Pole6FtCirc"], (double)lPoleType.GetProperty("MinimumTipCircumference").GetValue(lPole)));
            }
        }
    }
}
