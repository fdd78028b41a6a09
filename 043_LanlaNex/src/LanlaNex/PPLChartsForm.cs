global using OBRAVOChartsForm = LanlaNex.PPLChartsForm;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using ZedGraph;

namespace LanlaNex
{
    /// <summary>
    /// Charts of the pole's analysis along its height: bending moment against capacity, the unity
    /// check (moment over capacity), the factor of safety (capacity over moment) and the
    /// deflection. Docked in the main window it charts the loaded pole when shown; reports build
    /// one with a pole and ask it for chart images.
    /// </summary>
    public class PPLChartsForm : DockContent
    {
        // NONE closes the list: reports count and name the chart types before it.
        public enum CHART_TYPE { MOMENT, UNITY_CHECK, FACTOR_OF_SAFETY, DEFLECTION, NONE }

        public Guid cGuid;
        private PPLPole cPole;
        private PoleLoadInfo cPoleLoadInfo;
        private PPLMain cPPLMain;
        private ComboBox comboBoxChartType;
        private ZedGraphControl zedGraphControl1;

        protected override string GetPersistString()
        {
            // DockPanel stores this string in the saved layout to match this window when the
            // layout is reloaded.
            return cGuid.ToString();
        }

        /// <summary>
        /// pPole and pPoleLoadInfo are the pole to chart, or null to chart whatever pole is loaded
        /// when the window is shown. pChartIndex picks the chart first shown (-1: the first).
        /// </summary>
        public PPLChartsForm(PPLPole pPole, PoleLoadInfo pPoleLoadInfo, int pChartIndex, PPLMain pPPLMain, bool pModal)
        {
            cPole = pPole;
            cPoleLoadInfo = pPoleLoadInfo;
            cPPLMain = pPPLMain;
            InitializeComponent();
            for (CHART_TYPE t = 0; t < CHART_TYPE.NONE; t++)
                comboBoxChartType.Items.Add(t.ToString().Replace('_', ' '));
            comboBoxChartType.SelectedIndex = Math.Max(0, Math.Min(pChartIndex, (int)CHART_TYPE.NONE - 1));
            if (pModal)
                ShowHint = DockState.Float;
        }

        private PoleLoadInfo LoadInfo
        {
            get { return cPoleLoadInfo ?? (cPPLMain != null ? cPPLMain.CurrentPoleLoadInfo : null); }
        }

        public void HideCharts()
        {
            zedGraphControl1.GraphPane.CurveList.Clear();
            zedGraphControl1.GraphPane.Title.Text = "No pole";
            zedGraphControl1.Invalidate();
        }

        private void ShowChart()
        {
            PoleLoadInfo lInfo = LoadInfo;
            if (lInfo == null || comboBoxChartType.SelectedIndex < 0)
            {
                HideCharts();
                return;
            }
            try
            {
                BuildPane(zedGraphControl1.GraphPane, lInfo, lInfo.cLAC != null ? lInfo.cLAC.cEnvironment : null, (CHART_TYPE)comboBoxChartType.SelectedIndex);
                zedGraphControl1.AxisChange();
            }
            catch (Exception ex)
            {
                OBRAVOMain.LogException(ex);
                HideCharts();
            }
            zedGraphControl1.Invalidate();
        }

        /// <summary>
        /// The chart pType of the pole under pEnvironment as an 800 x 600 picture, or null with no
        /// analysis.
        /// </summary>
        public Image GetChartAsImage(PPLEnvironment pEnvironment, CHART_TYPE pType)
        {
            PoleLoadInfo lInfo = LoadInfo;
            if (lInfo == null) return null;
            GraphPane lPane = new GraphPane(new RectangleF(0, 0, 800, 600), string.Empty, string.Empty, string.Empty);
            BuildPane(lPane, lInfo, pEnvironment, pType);
            using (Bitmap lScratch = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(lScratch))
                lPane.AxisChange(g);
            return lPane.GetImage(800, 600, 96, true);
        }

        /// <summary>
        /// Heights go up the vertical axis in feet (metres when metric); the value charted at each
        /// is taken from the moment and capacity sweep of the analysis.
        /// </summary>
        private static void BuildPane(GraphPane pPane, PoleLoadInfo pInfo, PPLEnvironment pEnvironment, CHART_TYPE pType)
        {
            bool lMetric = PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC;
            Func<double, double> lHeight = h => lMetric ? PPLGridModel.Attribute.InchesToMeters(h) : PPLGridModel.Attribute.InchesToFeet(h);
            pPane.CurveList.Clear();
            pPane.GraphObjList.Clear();
            string lEnvironment = pEnvironment != null ? pEnvironment.DisplayedName() : string.Empty;
            pPane.Title.Text = pType.ToString().Replace('_', ' ') + (lEnvironment != string.Empty ? " - " + lEnvironment : string.Empty);
            pPane.YAxis.Title.Text = "Height above GL (" + (lMetric ? "m" : "ft") + ")";
            pPane.XAxis.MajorGrid.IsVisible = true;
            pPane.YAxis.MajorGrid.IsVisible = true;
            pPane.Chart.Fill = new Fill(Color.White, Color.LightGoldenrodYellow, 45.0F);

            PointPairList lList = new PointPairList();
            if (pType == CHART_TYPE.DEFLECTION)
            {
                pPane.XAxis.Title.Text = "Deflection (" + (lMetric ? "cm" : "in") + ")";
                foreach (PoleLoadInfo.ChartHeight h in pInfo.GetChartHeights())
                {
                    double d = pInfo.GetNodeForDeflectionReporting(h.cHeight).MagnitudeOfDeflection;
                    lList.Add(lMetric ? d * 2.54 : d, lHeight(h.cHeight));
                }
                pPane.AddCurve("Deflection", lList, Color.Blue, SymbolType.None).Line.Width = 2;
                return;
            }
            PoleLoadInfo.MCULoadSummary lSweep = pInfo.MaximumCapacityUtilization();
            if (pType == CHART_TYPE.MOMENT)
            {
                pPane.XAxis.Title.Text = "Moment (ft-lbs)";
                PointPairList lCapacity = new PointPairList();
                foreach (PoleLoadInfo.MCULoadSummary.MomentCapacity m in lSweep.cMomentCaps)
                {
                    lList.Add(m.cMoment, lHeight(m.cHeight));
                    lCapacity.Add(m.cCapacity, lHeight(m.cHeight));
                }
                pPane.AddCurve("Moment", lList, Color.Blue, SymbolType.None).Line.Width = 2;
                pPane.AddCurve("Capacity", lCapacity, Color.Red, SymbolType.None).Line.Width = 2;
                return;
            }
            foreach (PoleLoadInfo.MCULoadSummary.MomentCapacity m in lSweep.cMomentCaps)
            {
                double v = pType == CHART_TYPE.UNITY_CHECK ? m.cMoment / m.cCapacity : m.cCapacity / m.cMoment;
                if (double.IsNaN(v) || double.IsInfinity(v)) continue;
                lList.Add(pType == CHART_TYPE.UNITY_CHECK ? v * 100.0 : v, lHeight(m.cHeight));
            }
            if (pType == CHART_TYPE.UNITY_CHECK)
            {
                pPane.XAxis.Title.Text = "Capacity used (%)";
                pPane.AddCurve("Unity Check", lList, Color.Blue, SymbolType.None).Line.Width = 2;
                pPane.XAxis.Scale.Min = 0;
            }
            else
            {
                pPane.XAxis.Title.Text = "Factor of safety";
                pPane.AddCurve("Factor of Safety", lList, Color.DarkGreen, SymbolType.None).Line.Width = 2;
                pPane.XAxis.Scale.Min = 0;
            }
        }

        private void comboBoxChartType_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowChart();
        }

        private void PPLChartsForm_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible) ShowChart();
        }

        private void InitializeComponent()
        {
            this.comboBoxChartType = new ComboBox();
            this.zedGraphControl1 = new ZedGraphControl();
            this.SuspendLayout();
            // 
            // comboBoxChartType
            // 
            this.comboBoxChartType.Dock = DockStyle.Top;
            this.comboBoxChartType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxChartType.Name = "comboBoxChartType";
            this.comboBoxChartType.TabIndex = 0;
            this.comboBoxChartType.SelectedIndexChanged += new EventHandler(this.comboBoxChartType_SelectedIndexChanged);
            // 
            // zedGraphControl1
            // 
            this.zedGraphControl1.Dock = DockStyle.Fill;
            this.zedGraphControl1.Name = "zedGraphControl1";
            this.zedGraphControl1.ScrollGrace = 0D;
            this.zedGraphControl1.TabIndex = 1;
            // 
            // PPLChartsForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(484, 461);
            this.Controls.Add(this.zedGraphControl1);
            this.Controls.Add(this.comboBoxChartType);
            this.Name = "PPLChartsForm";
            this.Text = "Charts";
            this.VisibleChanged += new EventHandler(this.PPLChartsForm_VisibleChanged);
            this.ResumeLayout(false);
        }
    }
}
