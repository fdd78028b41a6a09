global using OBRAVOCatenaryExplorer = LanteRio.PPLCatenaryExplorer;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LanlaNex;
using Units = LanlaNex.PPLGridModel.Attribute;

namespace LanteRio
{
    /// <summary>
    /// The sag-tension explorer: the span, conductor and loading values of cCatenarySpan in text
    /// boxes, the nominal, minimum and maximum temperature states worked out by LanteRioEngine,
    /// and the three catenaries drawn side by side. Values are kept in feet, pounds, inches and
    /// degrees F and shown in the current units convention. Editing the sag works the tension out
    /// from it; editing the stringing tension works the sag out.
    /// </summary>
    public class PPLCatenaryExplorer : UserControl
    {
        private class Field
        {
            public Label cLabel, cUnits;
            public TextBox cBox;
            public Func<double> cGet;
            public Action<double> cSet;
            public Func<bool, string> cUnitText;
            public Func<double, double> cToMetric, cFromMetric;
        }

        public PPLMain cPPLMain;
        public PPLMain cOBRAVOMain { get { return cPPLMain; } set { cPPLMain = value; } }
        public SpanWrapper cCatenarySpan;
        public PPLCatenary cSpanNominal, cSpanMinTemp, cSpanMaxTemp;
        public Button buttonApply;
        public TextBox sag, stringingTension;
        public CheckBox autoScaleYaxisCatenary;

        private List<Field> cFields = new List<Field>();
        private bool cSagDriven;
        private bool cFlatStyle;
        private TextBox cWindFactorBox;
        private Label labelError;
        private Panel panelCatenary;

        public PPLCatenaryExplorer() : this(false)
        {
        }

        public PPLCatenaryExplorer(bool pFlatStyle)
        {
            InitializeComponent();
            FlatStyle = pFlatStyle;
        }

        public bool FlatStyle
        {
            get { return cFlatStyle; }
            set
            {
                cFlatStyle = value;
                foreach (Control lGroup in Controls)
                {
                    // Only direct children are restyled, which here are the groups and the Apply
                    // button.
                    if (lGroup is GroupBox) (lGroup as GroupBox).FlatStyle = value ? System.Windows.Forms.FlatStyle.Flat : System.Windows.Forms.FlatStyle.Standard;
                    if (lGroup is Button) (lGroup as Button).FlatStyle = value ? System.Windows.Forms.FlatStyle.Flat : System.Windows.Forms.FlatStyle.Standard;
                }
                // Only the value boxes change border. Labels stay as they are.
                foreach (Field f in cFields) f.cBox.BorderStyle = value ? BorderStyle.FixedSingle : BorderStyle.Fixed3D;
            }
        }

        private static bool Metric
        {
            get { return Units.UnitsConvention == Units.UNITS_CONVENTION.METRIC; }
        }

        /// <summary>
        /// Takes the span's values (its default tension when pReferenceOnly), or without a span
        /// keeps the values already shown, starting from defaults the first time.
        /// </summary>
        public void Initialize(PPLSpan pSpan, LoadAnalysisConstants pLAC, bool pReferenceOnly)
        {
            if (pSpan != null)
            {
                cCatenarySpan = new SpanWrapper(pSpan, pLAC, pReferenceOnly);
                // Only a span whose Tension Type is "Sag to Tension" starts sag-driven.
                cSagDriven = pSpan.GetValueString("Tension Type") == "Sag to Tension";
            }
            else if (cCatenarySpan == null)
            {
                // Defaults are used only the first time. Later calls without a span keep the
                // current values.
                cCatenarySpan = DefaultSpan();
            }
            // Apply is shown only when a span was given.
            buttonApply.Visible = pSpan != null;
            AdjustAllLabels();
            Calculate();
        }

        /// <summary>
        /// Starting values of the standalone calculator: the same fallbacks SpanWrapper uses for a
        /// span without data (0.5 in conductor, 0.1 lb/in, E 1.12e6, 60/0/250 F) on a 150 ft span.
        /// </summary>
        private static SpanWrapper DefaultSpan()
        {
            SpanWrapper lSpan = new SpanWrapper();
            lSpan.SpanLengthFt = 150;
            lSpan.ConductorRadiusIn = 0.25;
            lSpan.ConductorIceCircumferenceIn = 0.5 * Math.PI;
            lSpan.ConductorWindCrossSectionIn = 0.5;
            lSpan.UnitWeightLbPerFt = 1.2;
            lSpan.ModulusOfElasticity = 1.12e6;
            lSpan.NominalTemperatureF = 60;
            lSpan.MinimumTemperatureF = 0;
            lSpan.MaximumTemperatureF = 250;
            lSpan.StringingTensionLbs = lSpan.OriginalTensionLbs;
            lSpan.MinTempTensionLbs = lSpan.OriginalTensionLbs;
            return lSpan;
        }

        public void Reset()
        {
            cCatenarySpan = DefaultSpan();
            cSagDriven = false;
            ShowValues();
            Calculate();
        }

        public void LockWindFactor()
        {
            // Both ReadOnly and Enabled are set, and ReadValues skips read-only boxes, so the wind
            // factor is then never read back.
            cWindFactorBox.ReadOnly = true;
            cWindFactorBox.Enabled = false;
        }

        public void SaveStandaloneValues(string pPath)
        {
            // Text typed but not yet validated is read first, so it is saved too.
            ReadValues();
            cCatenarySpan.Save(pPath);
        }

        public void LoadStandaloneValues(string pPath)
        {
            cCatenarySpan.Restore(pPath);
            // Restored values are treated as sag-driven, so the saved sag decides the tension.
            cSagDriven = true;
            ShowValues();
            Calculate();
        }

        /// <summary>
        /// Relabels the units and shows every value again in the current convention.
        /// </summary>
        public void AdjustAllLabels()
        {
            foreach (Field f in cFields) f.cUnits.Text = f.cUnitText(Metric);
            ShowValues();
        }

        private void ShowValues()
        {
            if (cCatenarySpan == null) return;
            foreach (Field f in cFields)
            {
                double v = f.cGet();
                if (Metric) v = f.cToMetric(v);
                // ReadValues parses this text back, so after any edit the stored values keep only
                // these seven significant digits.
                f.cBox.Text = v.ToString("G7");
            }
        }

        /// <summary>
        /// Text that does not parse leaves its value unchanged.
        /// </summary>
        private void ReadValues()
        {
            foreach (Field f in cFields)
            {
                // Output fields have no setter, and a locked wind factor is read-only, so neither
                // is ever read back.
                if (f.cSet == null || f.cBox.ReadOnly) continue;
                double v;
                if (!Double.TryParse(f.cBox.Text, out v)) continue;
                f.cSet(Metric ? f.cFromMetric(v) : v);
            }
        }

        private void Calculate()
        {
            labelError.Text = String.Empty;
            try
            {
                LanteRioEngine lEngine = new LanteRioEngine();
                lEngine.cCatenarySpan = cCatenarySpan;
                if (cSagDriven) lEngine.SagToTensionCalculation(LanteRioEngine.MODE.CLEARANCE);
                else lEngine.TensionToSagCalculation(LanteRioEngine.MODE.CLEARANCE);
                // The sag the tension gives was set by the engine; the tension a sag gives is set here.
                if (cSagDriven) cCatenarySpan.StringingTensionLbs = cCatenarySpan.NomTempTensionLbs;
                cSpanNominal = lEngine.cNominalCatenary;
                cSpanMinTemp = lEngine.cMinTempCatenary;
                cSpanMaxTemp = lEngine.cMaxTempCatenary;
            }
            catch (Exception ex)
            {
                labelError.Text = ex.Message;
                // Clearing the curves on failure makes the panel draw nothing until a calculation
                // succeeds.
                cSpanNominal = cSpanMinTemp = cSpanMaxTemp = null;
            }
            ShowValues();
            panelCatenary.Invalidate();
        }

        private void Field_Validated(object sender, EventArgs e)
        {
            // The edited box decides the direction. A sag edit works the tension out, and a
            // tension edit works the sag out. Other boxes keep the last direction.
            if (sender == sag) cSagDriven = true;
            else if (sender == stringingTension) cSagDriven = false;
            ReadValues();
            Calculate();
        }

        private void Field_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter applies the value without leaving the box.
            if (e.KeyCode == Keys.Enter) Field_Validated(sender, e);
        }

        /// <summary>
        /// Heights of the three curves along the span; a curve that cannot be placed is left out.
        /// </summary>
        private List<PointF[]> CurvePoints(out float pMinY, out float pMaxY)
        {
            List<PointF[]> lCurves = new List<PointF[]>();
            pMinY = float.MaxValue;
            pMaxY = float.MinValue;
            foreach (PPLCatenary c in new PPLCatenary[] { cSpanNominal, cSpanMinTemp, cSpanMaxTemp })
            {
                PointF[] lPoints = null;
                try
                {
                    PPLCatenary lCat = c.Clone();
                    lCat.ComputeXl();
                    lCat.ComputeXr();
                    lCat.ComputeDl();
                    lCat.ComputeDr();
                    // Forty equal steps give 41 points. On a 150 ft span that is one point every
                    // 3.75 ft.
                    lPoints = new PointF[41];
                    for (int i = 0; i <= 40; i++)
                    {
                        double x = lCat.S * i / 40.0;
                        lPoints[i] = new PointF((float)x, (float)lCat.YatX(x));
                        pMinY = Math.Min(pMinY, lPoints[i].Y);
                        pMaxY = Math.Max(pMaxY, lPoints[i].Y);
                    }
                }
                catch
                {
                    // A curve that throws stays in the list as null, so the indices still match
                    // the colours in the paint handler.
                    lPoints = null;
                }
                lCurves.Add(lPoints);
            }
            return lCurves;
        }

        /// <summary>
        /// Nominal blue, minimum temperature red, maximum temperature green. With auto-scale the
        /// heights fill the panel; without it they share the horizontal scale.
        /// </summary>
        private void panelCatenary_Paint(object sender, PaintEventArgs e)
        {
            if (cSpanNominal == null) return;
            float lMinY, lMaxY;
            List<PointF[]> lCurves = CurvePoints(out lMinY, out lMaxY);
            // The minimum staying above the maximum means no curve produced points.
            if (lMinY > lMaxY) return;
            Rectangle r = panelCatenary.ClientRectangle;
            r.Inflate(-20, -20);
            // A span under 1 is drawn as 1, which keeps a zero span from giving an infinite scale.
            float lSpan = (float)Math.Max(cSpanNominal.S, 1);
            float sx = r.Width / lSpan;
            // Without auto-scale, heights use the horizontal scale, so the curves keep true
            // proportions. The 0.01 floor keeps flat curves from dividing by zero.
            float sy = autoScaleYaxisCatenary.Checked ? r.Height / Math.Max(lMaxY - lMinY, 0.01f) : sx;
            // Curves shorter than the panel are centred vertically. Taller ones start at the top.
            float lTop = r.Top + Math.Max(0, (r.Height - (lMaxY - lMinY) * sy) / 2);
            Color[] lColors = { Color.Blue, Color.Red, Color.Green };
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            for (int i = 0; i < lCurves.Count; i++)
            {
                if (lCurves[i] == null) continue;
                PointF[] lScreen = new PointF[lCurves[i].Length];
                for (int j = 0; j < lScreen.Length; j++)
                {
                    // Screen Y grows downward, so heights are measured down from lMaxY, which puts
                    // the highest point at lTop.
                    lScreen[j] = new PointF(r.Left + lCurves[i][j].X * sx, lTop + (lMaxY - lCurves[i][j].Y) * sy);
                }
                using (Pen p = new Pen(lColors[i], 2)) e.Graphics.DrawLines(p, lScreen);
            }
        }

        private void autoScaleYaxisCatenary_CheckedChanged(object sender, EventArgs e)
        {
            // The check state is saved only when a PPLMain is attached.
            if (cPPLMain != null) cPPLMain.SaveCheckedState(autoScaleYaxisCatenary);
            panelCatenary.Invalidate();
        }

        private Field AddField(GroupBox pGroup, string pLabel, Func<bool, string> pUnits, Func<double> pGet, Action<double> pSet, Func<double, double> pToMetric = null, Func<double, double> pFromMetric = null)
        {
            Field f = new Field();
            // Each field adds three controls, so Count / 3 is the row index. The third field gets
            // y = 18 + 24 * 6 / 3 = 66.
            int y = 18 + 24 * pGroup.Controls.Count / 3;
            f.cLabel = new Label { Text = pLabel, Location = new Point(6, y + 3), Size = new Size(112, 16) };
            f.cBox = new TextBox { Location = new Point(120, y), Size = new Size(70, 20), ReadOnly = pSet == null, TextAlign = HorizontalAlignment.Right };
            f.cUnits = new Label { Location = new Point(194, y + 3), Size = new Size(48, 16) };
            f.cGet = pGet;
            f.cSet = pSet;
            f.cUnitText = pUnits;
            // Degrees, percentages and factors pass through unchanged in metric.
            f.cToMetric = pToMetric ?? (v => v);
            f.cFromMetric = pFromMetric ?? (v => v);
            if (pSet != null)
            {
                f.cBox.Validated += Field_Validated;
                f.cBox.KeyDown += Field_KeyDown;
            }
            pGroup.Controls.Add(f.cLabel);
            pGroup.Controls.Add(f.cBox);
            pGroup.Controls.Add(f.cUnits);
            // The group grows with every field, so the next group can be placed from its Bottom.
            pGroup.Height = y + 30;
            cFields.Add(f);
            return f;
        }

        private GroupBox AddGroup(string pText, int pX, int pY)
        {
            GroupBox g = new GroupBox { Text = pText, Location = new Point(pX, pY), Width = 248 };
            Controls.Add(g);
            return g;
        }

        /// <summary>
        /// Groups are placed from the Bottom of the one above, so each group gets all its fields
        /// before the next is added. The state groups start below the taller column, taken from
        /// Controls[1], the Conductor group.
        /// </summary>
        private void InitializeComponent()
        {
            Func<bool, string> ft = m => m ? "m" : "ft", lbs = m => m ? "N" : "lbs", deg = m => "deg", none = m => "", temp = m => m ? "C" : "F";
            Func<double, double> toM = Units.FeetToMeters, fromM = Units.MetersToFeet, toN = Units.PoundsToNewtons, fromN = Units.NewtonsToPounds;
            Func<double, double> toC = Units.FahrenheitToCelsius, fromC = Units.CelsiusToFahrenheit;
            Func<SpanWrapper> S = () => cCatenarySpan;

            this.SuspendLayout();
            GroupBox g = AddGroup("Span", 4, 4);
            AddField(g, "Span Length", ft, () => S().SpanLengthFt, v => S().SpanLengthFt = v, toM, fromM);
            AddField(g, "Height Difference", ft, () => S().DeltaHeightFt, v => S().DeltaHeightFt = v, toM, fromM);
            AddField(g, "Span Angle", deg, () => S().SpanAngleDegrees, v => S().SpanAngleDegrees = v);
            g = AddGroup("Conductor", 4, g.Bottom + 4);
            AddField(g, "Unit Weight", m => m ? "kg/m" : "lbs/ft", () => S().UnitWeightLbPerFt, v => S().UnitWeightLbPerFt = v, v => Units.PoundsPerInchToKilogramsPerMeter(v / 12), v => Units.KilogramsPerMeterToPoundsPerInch(v) * 12);
            AddField(g, "Diameter", m => m ? "cm" : "in", () => S().ConductorRadiusIn * 2, v => S().ConductorRadiusIn = v / 2, Units.InchesToCentimeters, Units.CentimetersToInches);
            AddField(g, "Modulus of Elast.", m => m ? "kPa" : "psi", () => S().ModulusOfElasticity, v => S().ModulusOfElasticity = v, v => v / Units.KilopascalToPSI(1), Units.KilopascalToPSI);
            AddField(g, "Percent Solid", m => "%", () => S().PercentSolid, v => S().PercentSolid = v);
            AddField(g, "Thermal Coeff.", m => "/F", () => S().ThermalCoefficient, v => S().ThermalCoefficient = v);
            AddField(g, "Creep Coeff.", none, () => S().CreepCoefficient, v => S().CreepCoefficient = v);
            AddField(g, "Rated Strength", lbs, () => S().RatedStrength, v => S().RatedStrength = v, toN, fromN);
            g = AddGroup("Loading", 256, 4);
            AddField(g, "Nominal Temp.", temp, () => S().NominalTemperatureF, v => S().NominalTemperatureF = v, toC, fromC);
            AddField(g, "Minimum Temp.", temp, () => S().MinimumTemperatureF, v => S().MinimumTemperatureF = v, toC, fromC);
            AddField(g, "Maximum Temp.", temp, () => S().MaximumTemperatureF, v => S().MaximumTemperatureF = v, toC, fromC);
            AddField(g, "Ice Thickness", m => m ? "mm" : "in", () => S().IceThicknessIn, v => S().IceThicknessIn = v, Units.InchesToMillimeters, Units.MillimetersToInches);
            AddField(g, "Ice Density", m => m ? "kg/m3" : "lbs/ft3", () => S().IceDensityLbPerFt3, v => S().IceDensityLbPerFt3 = v, Units.PoundsPerCubicFootToKgM3, v => v / Units.PoundsPerCubicFootToKgM3(1));
            AddField(g, "Wind Pressure", m => m ? "Pa" : "psf", () => S().WindPressurePSI * 144, v => S().WindPressurePSI = v / 144, Units.PoundsPerSquareFootToPascal, Units.PascalToPoundsPerSquareFoot);
            AddField(g, "Wind Angle", deg, () => S().WindAngleDeg, v => S().WindAngleDeg = v);
            AddField(g, "Ice Factor", none, () => S().IceFactor, v => S().IceFactor = v);
            cWindFactorBox = AddField(g, "Wind Factor", none, () => S().WindFactor, v => S().WindFactor = v).cBox;
            g = AddGroup("Stringing", 256, g.Bottom + 4);
            sag = AddField(g, "Sag", ft, () => S().InitialSagFt, v => S().InitialSagFt = v, toM, fromM).cBox;
            sag.Name = "sag";
            stringingTension = AddField(g, "Stringing Tension", lbs, () => S().StringingTensionLbs, v => S().StringingTensionLbs = v, toN, fromN).cBox;
            stringingTension.Name = "stringingTension";
            int lTop = Math.Max(g.Bottom, Controls[1].Bottom) + 4;
            foreach (string lState in new string[] { "Nominal", "Minimum Temperature", "Maximum Temperature" })
            {
                g = AddGroup(lState, 4 + 252 * (lState == "Nominal" ? 0 : lState.StartsWith("Min") ? 1 : 2), lTop);
                string n = lState;
                Func<double> lTension = () => n == "Nominal" ? S().NomTempTensionLbs : n.StartsWith("Min") ? S().MinTempTensionLbs : S().MaxTempTensionLbs;
                AddField(g, "Tension", lbs, lTension, null, toN);
                AddField(g, "Sag", ft, () => n == "Nominal" ? S().NomTempMidspanSagFt : n.StartsWith("Min") ? S().MinTempMidspanSagFt : S().MaxTempMidspanSagFt, null, toM);
                AddField(g, "Cable Length", ft, () => n == "Nominal" ? S().NomTempCableLengthFt : n.StartsWith("Min") ? S().MinTempCableLengthFt : S().MaxTempCableLengthFt, null, toM);
                AddField(g, "Rated Strength", m => "%", () => S().RatedStrength > 0 ? 100 * lTension() / S().RatedStrength : 0, null);
            }

            this.panelCatenary = new Panel();
            this.panelCatenary.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.panelCatenary.BackColor = Color.White;
            this.panelCatenary.BorderStyle = BorderStyle.FixedSingle;
            this.panelCatenary.Location = new Point(508, 10);
            this.panelCatenary.Name = "panelCatenary";
            this.panelCatenary.Size = new Size(310, lTop - 44);
            this.panelCatenary.Paint += new PaintEventHandler(this.panelCatenary_Paint);
            this.panelCatenary.Resize += (o, e) => this.panelCatenary.Invalidate();

            this.autoScaleYaxisCatenary = new CheckBox();
            this.autoScaleYaxisCatenary.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            this.autoScaleYaxisCatenary.AutoSize = true;
            this.autoScaleYaxisCatenary.Location = new Point(508, lTop - 28);
            this.autoScaleYaxisCatenary.Name = "autoScaleYaxisCatenary";
            this.autoScaleYaxisCatenary.Text = "Auto-scale Y axis";
            this.autoScaleYaxisCatenary.CheckedChanged += new EventHandler(this.autoScaleYaxisCatenary_CheckedChanged);

            this.buttonApply = new Button();
            this.buttonApply.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonApply.Location = new Point(738, lTop - 28);
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Size = new Size(80, 24);
            this.buttonApply.Text = "Apply";
            this.buttonApply.UseVisualStyleBackColor = true;

            this.labelError = new Label();
            this.labelError.AutoSize = true;
            this.labelError.ForeColor = Color.Red;
            this.labelError.Location = new Point(4, g.Bottom + 4);
            this.labelError.Name = "labelError";

            this.Controls.Add(this.panelCatenary);
            this.Controls.Add(this.autoScaleYaxisCatenary);
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.labelError);
            this.AutoScaleMode = AutoScaleMode.None;
            this.Name = "PPLCatenaryExplorer";
            this.Size = new Size(823, g.Bottom + 24);
            this.ResumeLayout(false);
        }
    }
}
