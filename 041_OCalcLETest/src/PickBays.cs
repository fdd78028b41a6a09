using System.Collections.Generic;
using System.Windows.Forms;
using LoadCalc;

namespace OCalcLE_Test
{
    /// <summary>
    /// Picks which of the analysis targets (Bays) a span runs to; OK hands back the checked ones.
    /// </summary>
    public class PickBays : Form
    {
        private CheckedListBox cList = new CheckedListBox();
        public List<DistanceBearingPair> SelectedBays = new List<DistanceBearingPair>();

        public PickBays(Analysis pAnalysis)
        {
            Text = "Pick Bays";
            StartPosition = FormStartPosition.CenterParent;
            cList.Dock = DockStyle.Fill;
            cList.CheckOnClick = true;
            foreach (DistanceBearingPair lPair in pAnalysis.Bays.Values) cList.Items.Add(lPair);
            Button lOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(cList);
            Controls.Add(lOk);
            AcceptButton = lOk;
            // Runs on every close, not only OK, so callers must check DialogResult; checked items
            // are appended to whatever SelectedBays already holds.
            FormClosing += (s, e) => { foreach (DistanceBearingPair lPair in cList.CheckedItems) SelectedBays.Add(lPair); };
        }
    }
}
