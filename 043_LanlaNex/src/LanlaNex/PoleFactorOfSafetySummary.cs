using System;
using System.Drawing;
using System.Windows.Forms;

namespace LanlaNex
{
    /// <summary>
    /// The capacity panel in factor-of-safety form (GO 95): the rule applied, the pole strength
    /// factor and the pole, bending and vertical factors of safety of the current analysis.
    /// </summary>
    public class PoleFactorOfSafetySummary : UserControl
    {
        public TextBox AppliedGo95rule = new TextBox() { Name = "AppliedGo95rule" };
        public TextBox PoleStrengthFactor = new TextBox() { Name = "PoleStrengthFactor" };
        public TextBox PoleFactorOfSafety = new TextBox() { Name = "PoleFactorOfSafety" };
        public TextBox BendingFactorOfSafety = new TextBox() { Name = "BendingFactorOfSafety" };
        public TextBox VerticalFactorOfSafety = new TextBox() { Name = "VerticalFactorOfSafety" };
        public PoleCapacitySummary.CapProgressBar GuyWireStatus = new PoleCapacitySummary.CapProgressBar() { Name = "GuyWireStatus" };

        public PoleFactorOfSafetySummary()
        {
            // Labels and controls are matched by index. Both arrays must keep the same length and
            // order.
            string[] lLabels = { "GO 95 Rule", "Pole Strength Factor", "Pole FoS", "Bending FoS", "Vertical FoS", "Guy Wires" };
            Control[] lBoxes = { AppliedGo95rule, PoleStrengthFactor, PoleFactorOfSafety, BendingFactorOfSafety, VerticalFactorOfSafety, GuyWireStatus };
            for (int i = 0; i < lBoxes.Length; i++)
            {
                Controls.Add(new Label() { Text = lLabels[i], Location = new Point(4, 6 + i * 26), Size = new Size(130, 20) });
                lBoxes[i].Location = new Point(140, 4 + i * 26);
                lBoxes[i].Size = new Size(180, 20);
                // Only the text boxes become read-only; the guy status bar is not a TextBox.
                if (lBoxes[i] is TextBox)
                    (lBoxes[i] as TextBox).ReadOnly = true;
                Controls.Add(lBoxes[i]);
            }
        }

        public void ShowPoleFactorOfSafety(PPLMain pPPLMain, PPLPole pPole, bool pFlatVisualStyle)
        {
            PoleLoadInfo lInfo = pPPLMain.CurrentPoleLoadInfo;
            AppliedGo95rule.Text = lInfo.cLAC.cEnvironment.GetValueString("Installation or Replacement");
            PoleStrengthFactor.Text = lInfo.cLAC.GetPoleSF(pPole).ToString("0.00");
            PoleFactorOfSafety.Text = lInfo.PoleFactorOfSafety(pPole).ToString("0.00");
            BendingFactorOfSafety.Text = lInfo.PoleBendingFactorOfSafety(pPPLMain, pPole).ToString("0.00");
            VerticalFactorOfSafety.Text = lInfo.PoleVerticalFactorOfSafety(pPPLMain, pPole).ToString("0.00");
            // A factor of safety below 1.0 turns red. Text that does not parse as a number keeps
            // the normal color. Both ToString and TryParse use the current culture.
            foreach (TextBox lBox in new TextBox[] { PoleFactorOfSafety, BendingFactorOfSafety, VerticalFactorOfSafety })
                lBox.BackColor = (double.TryParse(lBox.Text, out double lValue) && lValue < 1.0) ? Color.Red : (pFlatVisualStyle ? Color.White : Color.Cyan);
        }

        public void DisableAll(string pMessage)
        {
            // This disables the labels as well. Only GuyWireStatus is re-enabled below, to show
            // the message.
            foreach (Control c in Controls)
            {
                c.Enabled = false;
                if (c is TextBox)
                {
                    c.BackColor = Color.LightGray;
                    c.Text = "- -";
                }
            }
            GuyWireStatus.BackColor = Color.Yellow;
            GuyWireStatus.ForeColor = Color.Blue;
            GuyWireStatus.Text = pMessage;
            GuyWireStatus.Enabled = true;
        }

        public void EnableAll()
        {
            foreach (Control c in Controls)
            {
                if (c is TextBox)
                    c.BackColor = Color.Cyan;
                c.Enabled = true;
            }
            GuyWireStatus.BackColor = Color.White;
            GuyWireStatus.ForeColor = Color.Black;
        }

        string ClipboardText
        {
            get
            {
                // Tab-separated name and value pairs, one per line, so a paste into a spreadsheet
                // fills two columns.
                return "GO 95 Rule\t" + AppliedGo95rule.Text + "\r\nPole Strength Factor\t" + PoleStrengthFactor.Text + "\r\nPole FoS\t" + PoleFactorOfSafety.Text
                    + "\r\nBending FoS\t" + BendingFactorOfSafety.Text + "\r\nVertical FoS\t" + VerticalFactorOfSafety.Text + "\r\nGuy Wires\t" + GuyWireStatus.Text;
            }
        }

        public void SaveDataToClipboard()
        {
            // Clipboard failures are logged, not thrown, so a copy never stops the caller.
            try
            {
                Clipboard.SetText(ClipboardText);
            }
            catch (Exception e)
            {
                PPLMain.LogException(e);
            }
        }

        public void SaveToClipboard()
        {
            try
            {
                // The image is the control's full size. The bitmap is disposed once SetImage
                // returns.
                using (Bitmap lBmp = new Bitmap(Width, Height))
                {
                    DrawToBitmap(lBmp, new Rectangle(0, 0, Width, Height));
                    Clipboard.SetImage(lBmp);
                }
            }
            catch (Exception e)
            {
                PPLMain.LogException(e);
            }
        }
    }
}
