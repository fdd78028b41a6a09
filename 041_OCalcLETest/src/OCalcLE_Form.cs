/*
 * Hosts one docked editor control and fills it when the form loads, either from in-memory schema
 * and analysis objects or from file paths. Callers must set the public fields before the form is
 * shown, because the Load handler reads them only once. The control's path event keeps the title
 * bar in step with the loaded schema.
 */
using LoadCalc;
using System;
using System.Windows.Forms;

namespace OCalcLE_Test
{
    public partial class OCalcLE_Form : Form
    {
        public Schema InitialSchema;
        public Analysis InitialAnalysis;
        public string InitialSchemaPath = string.Empty;
        public string InitialAnalysisPath = string.Empty;

        public OCalcLE_Form(bool pLoadDefault = false)
        {
            InitializeComponent();
            // The flag is passed to the control before any Load handler runs.
            this.oCalcLE_Control1.cLoadDefault = pLoadDefault;
            this.oCalcLE_Control1.SchamaPathChanged += new OCalcLE_Control.SchamaPathChangedEventHandler(oCalcLE_Control1_SchamaPathChanged);
        }

        void oCalcLE_Control1_SchamaPathChanged(string pPath)
        {
            this.Text = "OCalcLE Analysis Editor";
            // An empty path restores the bare title, while "a.xml" gives "OCalcLE Analysis Editor
            // ( a.xml )".
            if (pPath != string.Empty)
            {
                this.Text += "  ( " + pPath + " )";
            }
        }

        private void OCalcLE_Form_Load(object sender, EventArgs e)
        {
            // Both objects must be set for them to be used; if either is null, the file paths are
            // tried instead.
            if (InitialAnalysis != null && InitialSchema != null)
            {
                oCalcLE_Control1.LoadDirect(InitialSchema, InitialAnalysis);
                return;
            }
            if (InitialSchemaPath != string.Empty)
            {
                if (System.IO.File.Exists(InitialSchemaPath))
                {
                    oCalcLE_Control1.LoadSchema(InitialSchemaPath);
                }
                // The analysis path is only checked when a schema path is given, and it still
                // loads if the schema file was missing.
                if (InitialAnalysisPath != string.Empty)
                {
                    if (System.IO.File.Exists(InitialAnalysisPath))
                    {
                        oCalcLE_Control1.LoadAnalysis(InitialAnalysisPath);
                    }
                }
            }
        }
    }
}
