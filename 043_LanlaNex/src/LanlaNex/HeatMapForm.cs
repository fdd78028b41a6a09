using System;
using System.Drawing;
using System.Windows.Forms;

using WeifenLuo.WinFormsUI.Docking;

namespace LanlaNex
{
    /// <summary>
    /// The docked heat map of the loaded pole's element analysis, with the capacity status line
    /// (and its progress while the analysis builds) under it.
    /// </summary>
    public class HeatMapForm : DockContent
    {
        public Guid cGuid;
        public PoleCapacitySummary.CapProgressBar GuyWireStatus;
        public HeatMapControl heatMapControl1;
        private PPLMain cPPLMain;

        protected override string GetPersistString()
        {
            // DockPanel stores this string in the saved layout to match this window when the
            // layout is reloaded.
            return cGuid.ToString();
        }

        public HeatMapForm(PPLMain pPPLMain)
        {
            cPPLMain = pPPLMain;
            InitializeComponent();
        }

        /// <summary>
        /// Shows the beams of an element analysis; any other analysis (or none) leaves the map
        /// empty.
        /// </summary>
        public void ShowHeatMap(PoleLoadInfo pPoleLoadInfo)
        {
            PoleLoadInfoFEM lFEM = pPoleLoadInfo as PoleLoadInfoFEM;
            heatMapControl1.cFEM = lFEM != null ? lFEM.cCurrentEngine : null;
            heatMapControl1.cLineOfLead = (lFEM != null && lFEM.cPole != null) ? lFEM.cPole.GetValueDouble("LineOfLead") : 0;
            heatMapControl1.Invalidate();
        }

        private void InitializeComponent()
        {
            this.GuyWireStatus = new PoleCapacitySummary.CapProgressBar();
            this.heatMapControl1 = new HeatMapControl(cPPLMain, null, 0, null);
            this.SuspendLayout();
            // 
            // GuyWireStatus
            // 
            this.GuyWireStatus.BackColor = SystemColors.Menu;
            this.GuyWireStatus.Dock = DockStyle.Bottom;
            this.GuyWireStatus.Name = "GuyWireStatus";
            this.GuyWireStatus.ProgressBarBlockSpace = 0;
            this.GuyWireStatus.ProgressBarBlockWidth = 4;
            this.GuyWireStatus.ProgressBarFillColor = Color.LightSteelBlue;
            this.GuyWireStatus.Size = new Size(292, 18);
            this.GuyWireStatus.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // heatMapControl1
            // 
            this.heatMapControl1.Dock = DockStyle.Fill;
            this.heatMapControl1.Name = "heatMapControl1";
            this.heatMapControl1.TabIndex = 0;
            // 
            // HeatMapForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(292, 395);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.Controls.Add(this.heatMapControl1);
            this.Controls.Add(this.GuyWireStatus);
            this.Name = "HeatMapForm";
            this.Text = "Heat Map";
            this.ResumeLayout(false);
        }
    }
}
