/*
 * Lets the user choose, size and apply a truss restoration to the current wood pole, then report
 * on it. On load it reads the pole and its load results from the host and finds the highest
 * overloaded height. It presets a truss length from that height and runs the automatic search,
 * which walks the truss catalogue held by TrussCalcs testing strength, stiffness and the
 * ground-line and top fit angles. Every change of size, length, count or fit limit goes through
 * ShowTrussInfo, which refreshes the property list and redraws the moment-versus-height chart. The
 * cProcChanges flag is shared by all handlers, so values set from code do not retrigger them.
 * Applying writes one or two restoration elements carrying a moment capacity table onto the pole,
 * and the report builds a MigraDoc document from small table helpers plus a snapshot of the chart.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ZedGraph;
using LanlaNex;
using MigraDoc;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using MigraDocCore.DocumentObjectModel.Shapes;
using System.IO;
using Color = System.Drawing.Color;
using BendingComponent = OCalcLE_Engine.BendingComponent;

namespace ET_Truss_Selector
{
    public partial class ET_Truss_Selector : Form
    {

        /// <summary>
        /// Holds everything AddRow needs to write one report table cell: its text, how many grid
        /// columns it spans, font, text and background colours, style flags and alignment. By
        /// default it spans one column in 10 pt Arial, black on white.
        /// </summary>
        private class CellDefinition
        {
            public string cText = (string.Empty);

            /// <summary>
            /// Number of grid columns the cell covers. AddRow merges the extra columns to the right
            /// and moves its cursor past them.
            /// </summary>
            public int cWidthInCells = 1;
            public MigraDocCore.DocumentObjectModel.Font cFont = new MigraDocCore.DocumentObjectModel.Font("Arial", Unit.FromPoint(10));
            public MigraDocCore.DocumentObjectModel.Color cTextColor = Colors.Black;
            public MigraDocCore.DocumentObjectModel.Color cBackgroundColor = Colors.White;
            public bool cFontBold;
            public bool cFontUnderline;
            public bool cFontItalic;

            public ParagraphAlignment cAllignment;

            /// <summary>
            /// Only the span is set here; MakeCell fills in the other fields from its parameter
            /// list.
            /// </summary>
            public CellDefinition(int pWidthInCells)
            {
                this.cWidthInCells = pWidthInCells;
            }
        }
        /// <summary>
        /// Passed to Cell or CellStrictString to switch on bold, underline or italic for one cell.
        /// MakeCell recognises it by its type.
        /// </summary>
        private class FontModifier
        {
            public bool cFontBold;
            public bool cFontUnderline;
            public bool cFontItalic;

            public FontModifier(bool pFontBold, bool pFontUnderline, bool pFontItalic)
            {
                this.cFontBold = pFontBold;
                this.cFontUnderline = pFontUnderline;
                this.cFontItalic = pFontItalic;
            }
        }

        /// <summary>
        /// Wraps a text colour so that MakeCell can tell it apart from a bare Color argument, which
        /// it treats as the cell background instead.
        /// </summary>
        private class TextColor
        {
            public MigraDocCore.DocumentObjectModel.Color cColor = Colors.Black;

            public TextColor(MigraDocCore.DocumentObjectModel.Color pColor)
            {
                this.cColor = pColor;
            }
        }




        /// <summary>
        /// Short aliases so the report row definitions read as justify-left and justify-right.
        /// </summary>
        private const ParagraphAlignment JustifyRight = ParagraphAlignment.Right;
        private const ParagraphAlignment JustifyLeft = ParagraphAlignment.Left;
        private const ParagraphAlignment JustifyCenter = ParagraphAlignment.Center;
        
        private PPLMain cPPLMain;
        /// <summary>
        /// The host's current pole cast to a wood pole in Load. Every calculation here reads its
        /// radius, length, setting depth and children.
        /// </summary>
        private PPLWoodPole cPole;
        /// <summary>
        /// Holds the truss catalogue, the selected truss, the target length in feet and the
        /// required-capacity figures that the search, the chart and the report read.
        /// </summary>
        private TrussCalcs cTrussCalcs;

        /// <summary>
        /// Larger of the ground-line and top fit angles, in whole degrees. CalcTrussFitAngle writes
        /// it; ShowTrussInfo and the report read it.
        /// </summary>
        private double cTrussFitAngleDeg;

        /// <summary>
        /// Highest height above the ground line, in inches, at which bending exceeds capacity. It
        /// stays NaN when nothing is overloaded, and the automatic search then selects no truss.
        /// </summary>
        private double cHeightOfOverload = double.NaN;
        private double cTransWindLF = 1;

        /// <summary>
        /// Guard shared by every value-changed handler. While it is false they return at once, so
        /// values set from code do not recurse into ShowTrussInfo or reset other controls.
        /// </summary>
        private bool cProcChanges = true;
      
        /// <summary>
        /// Report cell shading. AddRow also bolds the text of any cell whose background is not
        /// white.
        /// </summary>
        private MigraDocCore.DocumentObjectModel.Color Yellow = Colors.LightYellow;
        private MigraDocCore.DocumentObjectModel.Color White = Colors.White;

        /// <summary>
        /// Report fonts. SmallFont is cloned as the default font of the main table.
        /// </summary>
        private MigraDocCore.DocumentObjectModel.Font SmallFont = new MigraDocCore.DocumentObjectModel.Font("Arial", Unit.FromPoint(7.85));
        private MigraDocCore.DocumentObjectModel.Font StandardFont = new MigraDocCore.DocumentObjectModel.Font("Arial", Unit.FromPoint(9.75));

        /// <summary>
        /// Report-building state, used only while CreateReport runs. CreateReport clears all four
        /// before it returns the document.
        /// </summary>
        Document cDocument;
        Section cSection;
        Table cCurrentTable;
        Row cCurrentRow;

        /// <summary>
        /// Catalogue poles with the same species, species code and manufactured length but a
        /// lower-sorting class. They are keyed by class text, kept sorted, and filled once by the
        /// class drop-down.
        /// </summary>
        SortedDictionary<String, PPLPoleClassSolver.SolverPoleData> similarPoles = new SortedDictionary<string, PPLPoleClassSolver.SolverPoleData>();



        /// <summary>
        /// RestoreCheckedState must follow InitializeComponent, because the check box it restores
        /// exists only after that call.
        /// </summary>
        public ET_Truss_Selector(PPLMain pPPLMain)
        {
            cPPLMain = pPPLMain;
            InitializeComponent();
            cPPLMain.RestoreCheckedState(allowDoubleTrusses);

        }





        /// <summary>
        /// True only when the Windows domain, upper-cased and trimmed, equals one fixed name. Any
        /// exception while reading the domain falls back to a value that never matches. It decides
        /// whether the diagnostic buttons and the rigidity row appear.
        /// </summary>
        private bool ShowCalculations
        {
            get
            {
                String domain;
                try
                {
                    domain = Environment.UserDomainName.ToString().ToUpper().Trim();
                }
                catch
                {
                    domain = "DomainNA";
                }
                return (domain == "GALROVIK");
            }
        }



        /// <summary>
        /// Prepares the form in a fixed order: control ranges and lists first, then the early exit
        /// for an existing restoration, then the property rows, the overload-based length preset
        /// and finally the automatic search.
        /// </summary>
        private void ET_Truss_Selector_Load(object sender, EventArgs e)
        {

            // The effective-class selector is hidden in every case. Its handlers still run when
            // code changes its index.
            label6.Visible = false;
            effectivePoleClass.Visible = false;
            if (!this.ShowCalculations)
            {
                this.trussInfo.Visible = false;
                this.calculatedValues.Visible = false;
                this.trussInfo.Enabled = false;
                this.calculatedValues.Enabled = false;
            }

            // The steps below set control values whose handlers would otherwise run before
            // cTrussCalcs and the list rows exist. Processing stays suspended until just before
            // the automatic search.
            cProcChanges = false;

            // Lengths are held in feet internally. In metric mode the 9 to 45 ft range, the 3 ft
            // step and the 18 ft default are converted, so 18 ft shows as about 5.486 m.
            if (PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC)
            {
                this.label4.Text = "Meters";

                this.trussLength.Minimum = (decimal)PPLGridModel.Attribute.FeetToMeters(9);
                this.trussLength.Maximum = (decimal)PPLGridModel.Attribute.FeetToMeters(45);
                this.trussLength.Increment = (decimal)PPLGridModel.Attribute.FeetToMeters(3);
                this.trussLength.Value = (decimal)PPLGridModel.Attribute.FeetToMeters(18);
            }
            else
            {
                this.trussLength.Minimum = 9;
                this.trussLength.Maximum = 45;
                this.trussLength.Increment = 3;
                this.trussLength.Value = 18;
            }

            // "Not set" is index 0. The drop-down handler treats a list holding only this item as
            // not yet populated.
            effectivePoleClass.Items.Add("Not set");
            this.effectivePoleClass.SelectedIndex = 0;


            cPole = cPPLMain.GetPole() as PPLWoodPole;

            cTrussCalcs = new TrussCalcs(cPPLMain, cPole, this);


            // Index 0 is "None", so catalogue truss i sits at combo index i + 1. Every lookup
            // elsewhere subtracts one.
            this.selectedTruss.Sorted = false;
            this.selectedTruss.Items.Add("None");
            foreach (TrussCalcs.Truss lTruss in cTrussCalcs.cTrusses)
            {
                this.selectedTruss.Items.Add(lTruss.Size);
            }

            // A pole that already carries any restoration is refused. The message names the first
            // restoration found, and the form closes before any rows or chart are built.
            foreach (PPLElement lChild in cPole.Children)
            {
                if (lChild is PPLRestoration)
                {
                    PPLMessageBox.Show("Pole already has a restoration applied.  " + lChild.DisplayedName((PPLElement.DISPLAY_NAME_MODE)1));
                    this.Close();
                    return;
                }
            }


            // Add the columns to our ListView.
            listView1.Columns.Add("Property", listView1.ClientRectangle.Width / 2 - 2);
            // Both columns take half the client width less 2 pixels; listView1_SizeChanged keeps
            // them at that width later.
            listView1.Columns.Add("Value", listView1.ClientRectangle.Width / 2 - 2);

            // The report helper is given only the bare file name. If extracting it throws, the
            // full path is kept.
            string lFileName = cPPLMain.LoadedPolePath;
            try
            {
                lFileName = Path.GetFileName(lFileName);
            }
            catch
            {
            }

            PoleLoadInfo lPoleLoadInfo = cPPLMain.CurrentPoleLoadInfo;
            // Supplies the pole properties, unit abbreviations and capacity-use figures shown in
            // the rows below.
            ReportItems lReportItems = new ReportItems(lPoleLoadInfo, cPPLMain, lFileName);
            ReportItems.ReportParameters lReportParameters = lReportItems.cReportParameters;

            // No truss is selected yet and the list has no rows, so the UpdateInfo calls inside
            // match nothing. The lasting effect here is the first drawing of the chart.
            this.ShowTrussInfo();

            // Must run before the overload row and the length preset below, because both read
            // cHeightOfOverload.
            this.FindOverloadHeight();


            // Rows are added in display order. Their label text is the key UpdateInfo matches
            // later, unit abbreviation included.
            ShowInfo("Length " + lReportParameters.Units_Len_Large_Abrev + ":", Math.Round(lReportParameters.Pole_Actual_length, 2).ToString("0.##"));
            ShowInfo("Class:", lReportParameters.Pole_Class);
            ShowInfo("Species:", lReportParameters.Pole_Species);
            ShowInfo("Code:", lReportParameters.Pole_Code);
            ShowInfo("Rule:", lReportParameters.Pole_NESC_Rule);
            ShowInfo("Load District:", lReportParameters.Pole_Loading_District);
            ShowInfo("Structure Type:", lReportParameters.Pole_Structure_Type);
            ShowInfo("Setting Depth " + lReportParameters.Units_Len_Large_Abrev + ":", Math.Round(lReportParameters.Pole_SettingDepth, 2).ToString("0.##"));
            ShowInfo("Const. Grade:", lReportParameters.Pole_Construction_Grade);

            ShowInfo("G/L Circum " + lReportParameters.Units_Len_Small_Abrev + ":", Math.Round(lReportParameters.Pole_Circum_GL_Applied, 2).ToString("0.##"));

            // Placeholder rows that ShowTrussInfo fills once a truss is chosen, matched by these
            // exact labels.
            ShowInfo("Selected Truss:", "None");
            ShowInfo("Truss Count:", "1");
            ShowInfo("Fit Angle:", "N/A");
            if (this.ShowCalculations)
            {
                if (PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC)
                {
                    // Metric rigidity: pounds are converted to newtons and square inches to square
                    // centimetres, then shown in scientific notation.
                    this.ShowInfo("Rigidity N-cm^2:", PPLGridModel.Attribute.IN2toCM2(PPLGridModel.Attribute.PoundsToNewtons(cTrussCalcs.cPoleRigidity_C43)).ToString("0.00###E+0"));
                }
                else
                {
                    // Shown in millions, so 123456789 lb-in² becomes "123.46E+6".
                    this.ShowInfo("Rigidity lb-in^2:", Math.Round(cTrussCalcs.cPoleRigidity_C43 / 1000000.0, 2).ToString("0.##") + "E+6");
                }
            }

            ShowInfo("Height of Overload " + lReportParameters.Units_Len_Large_Abrev + ":", this.HeightOfOverloadString());






            // Shows the pole's maximum capacity use and the height where it occurs, as "percent%
            // @height".
            ShowInfo("Original MCU", Math.Round(lReportParameters.Sum_MCU, 1).ToString() + "% @" + lReportParameters.Sum_MCU_Height.ToString());

            BendingComponent lBendingComponent = cPPLMain.CurrentPoleLoadInfo.PoleBendingMomentAtHeight(0);
            double lBending = lBendingComponent.BendingMagnitude;
            // Ground-line bending divided by the rated capacity of the pole with truss, as a
            // percentage. For example, 45000 / 60000 shows "75%".
            ShowInfo("Restored GCU", Math.Round((lBending / cTrussCalcs.cStructureMaxRatedCapacity_C84) * 100, 1).ToString() + "%");

            // With cProcChanges still false, selecting "None" here changes nothing else.
            this.selectedTruss.SelectedIndex = 0;
            this.selectedTruss.BackColor = Color.LightGray;


            if (!(double.IsNaN(cHeightOfOverload)))
            {
                bool lFound = false;
                // Converts the overload height from inches to whole feet and adds one foot. For
                // 100 in this gives ceil(8.33) + 1 = 10 ft, and the first 3 ft step at or above
                // that is 12 ft.
                double lHeightOverLoadFeet = Math.Ceiling(cHeightOfOverload / 12) + 1;
                for (int i = 9; i <= 45; i += 3)
                {
                    if (i >= lHeightOverLoadFeet)
                    {
                        this.cTrussCalcs.cLengthFt = i;
                        lFound = true;
                        if (PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC)
                        {
                            this.trussLength.Value = (decimal)PPLGridModel.Attribute.FeetToMeters(i);
                        }
                        else
                        {
                            this.trussLength.Value = i;
                        }
                        break;
                    }
                }
                // Reached only when the needed length exceeds 45 ft, so the longest available
                // length is used.
                if (!lFound)
                {
                    // We are probably too tall, so just use the largest.
                    this.trussLength.Value = this.trussLength.Maximum;
                    this.cTrussCalcs.cLengthFt = (int)this.trussLength.Maximum;
                }

            }

            cProcChanges = true;
            // Runs the search once on opening. The form starts with a proposed truss, or with
            // "None" when nothing is overloaded.
            autoSelectTruss_Click(this, new EventArgs());

            // Apply and report both need a real truss, not "None".
            this.applyToPole.Enabled = (this.selectedTruss.SelectedIndex > 0);
            this.runReport.Enabled = (this.selectedTruss.SelectedIndex > 0);



        }

        /// <summary>
        /// Appends a two-column row: the label in the item text and the value as its only subitem.
        /// </summary>
        private void ShowInfo(string pLabel, string pValue)
        {
            ListViewItem lItem = listView1.Items.Add(pLabel);
            lItem.SubItems.Add(pValue);
        }

        /// <summary>
        /// Updates every row whose label equals pLabel exactly. A label that matches no row changes
        /// nothing.
        /// </summary>
        private void UpdateInfo(string pLabel, string pValue, bool pAlert)
        {
            // Loop through and set all our .Text properties
            // to the correct value.
            foreach (ListViewItem item in listView1.Items)
            {
                // Each ListViewItem has a SubItems property, which contains an
                // indexable collection of strings that correspond to the values of the subitems.
                if (item.Text == pLabel)
                {
                    // Index 1 is the value subitem that ShowInfo added; index 0 is the label
                    // itself.
                    item.SubItems[1].Text = pValue;
                    if (pAlert)
                    {
                        // Pink marks a value outside its limit. Otherwise the row goes back to the
                        // list's own background, which clears any earlier alert.
                        item.BackColor = Color.Pink;
                    }
                    else
                    {
                        item.BackColor = listView1.BackColor;
                    }
                }
            }
        }


        /// <summary>
        /// Steps one inch at a time from 1 up to the above-ground length and overwrites
        /// cHeightOfOverload at each overloaded inch. It therefore ends with the highest overloaded
        /// height, not the lowest. Heights with no overload leave the field as it was.
        /// </summary>
        private void FindOverloadHeight()
        {
            PoleLoadInfo lPoleLoadInfo = cPPLMain.CurrentPoleLoadInfo;
            for (int lHeight = 1; lHeight <= cPole.PoleLengthAboveGroundline; lHeight++)
            {
                BendingComponent lBendingMomentAtHeight = lPoleLoadInfo.PoleBendingMomentAtHeight(lHeight);
                double lBendingMomentAtHeightMagnitude = lBendingMomentAtHeight.BendingMagnitude;
                double lCapacityMomentAtHeightMagnitude = lPoleLoadInfo.BendingMomentCapacityAtHeight(lHeight);
                if (lBendingMomentAtHeightMagnitude > lCapacityMomentAtHeightMagnitude)
                {
                    this.cHeightOfOverload = lHeight;
                }
            }
        }

        /// <summary>
        /// Returns "Not Overloaded" for NaN. Otherwise it converts the inch value to feet or metres
        /// and rounds it to two decimals.
        /// </summary>
        private String HeightOfOverloadString()
        {
            double lHeightOverload = this.cHeightOfOverload;
            if (double.IsNaN(lHeightOverload))
            {
                return ("Not Overloaded");
            }
            return (Math.Round(ReportItems.ReportingUnitsConversion.InchesAsFeetOrMeters(lHeightOverload), 2).ToString("0.##"));
        }

        /// <summary>
        /// Fit angle is the arc of pole that the truss's inside opening spans, 2·asin(half width /
        /// radius). An inside width of 10 on a radius of 6 gives 2·asin(0.833) ≈ 1.970 rad ≈ 113°.
        /// When the half width reaches the radius, the angle is set to 180.
        /// </summary>
        private void CalcTrussFitAngle()
        {
            if (this.selectedTruss.SelectedIndex > 0)
            {
                TrussCalcs.Truss lTruss = cTrussCalcs.cTrusses[this.selectedTruss.SelectedIndex - 1];


                double lTruss1GLWidth = lTruss.BaseGLInsideWidth;
                double lGLRadius = cPole.RadiusGL;

                if ((lTruss1GLWidth / 2.0) >= lGLRadius)
                {
                    cTrussFitAngleDeg = 180;
                }
                else
                {
                    double lRadians = (Math.Asin((lTruss1GLWidth / 2.0) / lGLRadius) * 2);
                    cTrussFitAngleDeg = Math.Round(PPLGridModel.Attribute.RadiansToDegrees(Math.Abs(lRadians)));
                }

                // The top opening is the top width narrowed by Taper for each foot of length. It
                // is compared with the pole radius at the truss top, and the length is converted
                // to inches for that lookup.
                lTruss1GLWidth = lTruss.TopGLInsideWidth - (cTrussCalcs.cLengthFt * lTruss.Taper);
                lGLRadius = cPole.RadiusAtHeight(cTrussCalcs.cLengthFt * 12);
                if ((lTruss1GLWidth / 2.0) >= lGLRadius)
                {
                    cTrussFitAngleDeg = 180;
                }
                else
                {
                    double lRadians = Math.Asin((lTruss1GLWidth / 2.0) / lGLRadius) * 2;
                    double lTruss2FitAngle = Math.Round(PPLGridModel.Attribute.RadiansToDegrees(Math.Abs(lRadians)));

                    // The larger of the two angles is kept. A top result of 180 always replaces
                    // the base angle.
                    if (lTruss2FitAngle > cTrussFitAngleDeg)
                    {
                        cTrussFitAngleDeg = lTruss2FitAngle;
                    }
                }


            }
        }

        /// <summary>
        /// Central refresh used by almost every handler. It syncs the selected truss, updates the
        /// truss rows and clears any alerts on them, then rebuilds all chart curves from the
        /// current length, count and selection.
        /// </summary>
        private void ShowTrussInfo()
        {

            if (this.selectedTruss.SelectedIndex > 0)
            {
                if (this.selectedTruss.SelectedIndex > 0)
                {
                    // Makes TrussCalcs work on the truss shown in the combo before the fit angle
                    // and the capacity figures are read.
                    cTrussCalcs.cSelectedTruss = cTrussCalcs.cTrusses[this.selectedTruss.SelectedIndex - 1];
                }


                this.CalcTrussFitAngle();

                this.UpdateInfo("Selected Truss:", this.selectedTruss.Text, false);
                this.UpdateInfo("Truss Count:", this.trussCount.Text, false);
                // The fit angle row turns pink when it exceeds the user's maximum fit angle.
                this.UpdateInfo("Fit Angle:", this.cTrussFitAngleDeg.ToString("0.##"), this.cTrussFitAngleDeg > (double)this.maxFitAngle.Value);
                if (this.ShowCalculations)
                {
                    if (PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC)
                    {
                        this.UpdateInfo("Rigidity N-cm^2:", PPLGridModel.Attribute.IN2toCM2(PPLGridModel.Attribute.PoundsToNewtons(cTrussCalcs.cPoleRigidity_C43)).ToString("0.00###E+0"), false);
                    }
                    else
                    {
                        this.UpdateInfo("Rigidity lb-in^2:", Math.Round(cTrussCalcs.cPoleRigidity_C43 / 1000000.0, 2).ToString("0.##") + "E+6", false);
                    }
                }

                string lFileName = cPPLMain.LoadedPolePath;
                try
                {
                    lFileName = Path.GetFileName(lFileName);
                }
                catch
                {
                }

                // Recomputed here so the overload and MCU rows reflect the host's current load
                // results.
                ReportItems lReportItems = new ReportItems(cPPLMain.CurrentPoleLoadInfo, cPPLMain, lFileName);
                ReportItems.ReportParameters lReportParameters = lReportItems.cReportParameters;


                this.UpdateInfo("Height of Overload " + lReportParameters.Units_Len_Large_Abrev + ":", this.HeightOfOverloadString(), false);
                this.UpdateInfo("Original MCU", Math.Round(lReportParameters.Sum_MCU, 1).ToString() + "% @" + lReportParameters.Sum_MCU_Height.ToString(), false);

                BendingComponent lBendingComponent = cPPLMain.CurrentPoleLoadInfo.PoleBendingMomentAtHeight(0);
                double lBending = lBendingComponent.BendingMagnitude;
                UpdateInfo("Restored GCU", Math.Round((lBending / cTrussCalcs.cStructureMaxRatedCapacity_C84) * 100, 1).ToString() + "%", false);
            }
            else
            {
                this.UpdateInfo("Selected Truss:", this.selectedTruss.Text, false);
                this.UpdateInfo("Truss Count:", this.trussCount.Text, false);
                this.UpdateInfo("Fit Angle:", "N/A", false);
            }

            if (this.selectedTruss.SelectedIndex > 0)
            {
                cTrussCalcs.cSelectedTruss = cTrussCalcs.cTrusses[this.selectedTruss.SelectedIndex - 1];
            }

            // The chart is rebuilt from scratch on every call, so earlier curves never stack up.
            GraphPane myPane = zedGraphControl1.GraphPane;
            LineItem myCurve = null;
            myPane.CurveList.Clear();

            PoleLoadInfo lPoleLoadInfo = cPPLMain.CurrentPoleLoadInfo;

            Color poleCapacityColor = Color.Turquoise;
            Color polePlotColor = Color.Red;
            Color truss1Color = Color.Blue;
            Color truss2Color = Color.Green;

            string poleCurveTitle = "Bending Load";
            myPane.Title.Text = "Bending Moment vs Height";
            // Height of the truss top in inches, taken from the length control in its display
            // units.
            double restorationHeight = 0;
            if (PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC)
            {
                myPane.XAxis.Title.Text = "Moment in Newton-Meters";
                myPane.YAxis.Title.Text = "Height in Meters";
                restorationHeight = PPLGridModel.Attribute.MetersToInches((double)this.trussLength.Value);
            }
            else
            {
                myPane.XAxis.Title.Text = "Moment in ft-lbs";
                myPane.YAxis.Title.Text = "Height in Feet";
                restorationHeight = PPLGridModel.Attribute.FeetToInches((double)this.trussLength.Value);
            }


            // Resets zoom and axis scaling before the curves are added.
            SetupAxis();

            /////////////////////
            //First Get Pole Info
            /////////////////////

            // Generate values for Y axis for Pole Bending
            PointPairList polePointPairList = new PointPairList();



            // The truss top height is added to the chart heights and the list is re-sorted, so the
            // curves get a vertex exactly where reinforcement ends. Indices are renumbered after
            // the sort.
            List<PoleLoadInfo.ChartHeight> lChartValues = lPoleLoadInfo.GetChartHeights();
            lChartValues.Add(new PoleLoadInfo.ChartHeight() { cHeight = restorationHeight });
            lChartValues.Sort();
            for (int i = 0; i < lChartValues.Count; i++)
            {
                lChartValues[i].cIndex = i;
            }



            PointPairList poleRatingPointPairList = new PointPairList();
            PointPairList poleRatingPlusTruss1RatingPointPairList = new PointPairList();
            PointPairList poleRatingPlusTruss2RatingPointPairList = new PointPairList();

            double lBendingMomentCapacityDelta = 0;
            double lRatioCapacity = 1;

            if (this.selectedTruss.SelectedIndex > 0)
            {
                // Capacity each truss adds at the ground line: (structure capacity − pole capacity
                // at GL) / truss count. For example, (100000 − 60000) / 2 = 20000. With "None" it
                // stays 0, and only the original curve gets points.
                lBendingMomentCapacityDelta = cTrussCalcs.cStructureMaxRatedCapacity_C84 - lPoleLoadInfo.BendingMomentCapacityAtHeight(0);
                lBendingMomentCapacityDelta /= cTrussCalcs.cNumTrusses_C19;
            }

            foreach (PoleLoadInfo.ChartHeight lChartHeight in lChartValues)
            {

                // Fraction of the per-truss gain still available at this height, taken from the
                // selected truss.
                lRatioCapacity = cTrussCalcs.cSelectedTruss.CapacityPercentAtHeight(lChartHeight.cHeight);


                // At the first chart height above the truss top, each truss curve gets one closing
                // point at the previous height. The one-truss curve drops to the pole's own
                // capacity and the two-truss curve to the one-truss level. The delta is then
                // zeroed, so no truss points are added above.
                if ((lChartHeight.cHeight > restorationHeight) && (lBendingMomentCapacityDelta != 0))
                {
                    int lCurrentIndex = lChartValues.IndexOf(lChartHeight);
                    if (lCurrentIndex > 0)
                    {
                        double lPriorHeight = lChartValues[lCurrentIndex - 1].cHeight;
                        double lPriorCapacity = lPoleLoadInfo.BendingMomentCapacityAtHeight(lPriorHeight);

                        poleRatingPlusTruss1RatingPointPairList.Add(this.DisplayBending(lPriorCapacity), DisplayHeight(lPriorHeight / 12));
                        poleRatingPlusTruss2RatingPointPairList.Add(this.DisplayBending(lPriorCapacity + lBendingMomentCapacityDelta * lRatioCapacity), DisplayHeight(lPriorHeight / 12));
                        lBendingMomentCapacityDelta = 0;
                    }

                }

                double lBendingMomentCapacity = lPoleLoadInfo.BendingMomentCapacityAtHeight(lChartHeight.cHeight);

                // The original capacity curve gets a point at every chart height. Heights are
                // divided by 12 to give feet before display conversion.
                poleRatingPointPairList.Add(this.DisplayBending(lBendingMomentCapacity), DisplayHeight(lChartHeight.cHeight / 12));
                if (lBendingMomentCapacityDelta != 0)
                {
                    poleRatingPlusTruss1RatingPointPairList.Add(this.DisplayBending(lBendingMomentCapacity + lBendingMomentCapacityDelta * lRatioCapacity), DisplayHeight(lChartHeight.cHeight / 12));
                    // The second-truss curve adds twice the per-truss gain at the same ratio.
                    poleRatingPlusTruss2RatingPointPairList.Add(this.DisplayBending(lBendingMomentCapacity + (lBendingMomentCapacityDelta * lRatioCapacity * 2)), DisplayHeight(lChartHeight.cHeight / 12));
                }
            }

            if (this.selectedTruss.SelectedIndex > 0)
            {
                // Truss curves are added only when a truss is selected, and the second only when
                // the count is above one.
                myCurve = myPane.AddCurve("Capacity (with truss)", poleRatingPlusTruss1RatingPointPairList, truss1Color, SymbolType.None);
                myCurve.Line.Width = 4f;
                if (this.trussCount.Value > 1)
                {
                    myCurve = myPane.AddCurve("Capacity (2nd truss)", poleRatingPlusTruss2RatingPointPairList, truss2Color, SymbolType.None);
                    myCurve.Line.Width = 4f;
                }
            }
            myCurve = myPane.AddCurve("Capacity (original)", poleRatingPointPairList, poleCapacityColor, SymbolType.None);
            myCurve.Line.Width = 4f;


            double lHeightAboveGL = lPoleLoadInfo.cPole.PoleLengthAboveGroundline;
            double lMinHeight = 0;

            foreach (PoleLoadInfo.ChartHeight lChartHeight in lChartValues)
            {
                BendingComponent lBendingMomentAtHeight = lPoleLoadInfo.PoleBendingMomentAtHeight(lChartHeight.cHeight);

                double lBendingMomentAtHeightMagnitude = DisplayBending(lBendingMomentAtHeight.BendingMagnitude);

                // Heights beyond the above-ground length are clipped to it. lMinHeight records the
                // largest clipped height reached.
                double lMaxHeight = Math.Min(lHeightAboveGL, lChartHeight.cHeight);

                if (lMaxHeight > lMinHeight)
                {
                    lMinHeight = lMaxHeight;
                }

                polePointPairList.Add(lBendingMomentAtHeightMagnitude, DisplayHeight(lMaxHeight / 12));
            }

            // Two zero-moment points close the bending curve: one at the highest plotted height
            // and one at the pole top.
            polePointPairList.Add(0, DisplayHeight(lMinHeight / 12));

            polePointPairList.Add(0, DisplayHeight(lHeightAboveGL / 12));

            myCurve = myPane.AddCurve(poleCurveTitle, polePointPairList, polePlotColor, SymbolType.None);
            myCurve.Line.Width = 2;


            // The grid and axis settings after this call are assigned later, so they take effect
            // over anything the host style sets for them.
            cPPLMain.SetChartStyle(myPane);

            //turn on the x and y axis major gridlines
            myPane.XAxis.MajorGrid.IsVisible = true;
            myPane.YAxis.MajorGrid.IsVisible = true;

            // Set the Grid colors
            myPane.XAxis.MajorGrid.Color = Color.Black;
            myPane.YAxis.MajorGrid.Color = Color.Black;


            // Start Y Axis at 0
            myPane.YAxis.Scale.Min = 0;
            myPane.YAxis.Scale.MinAuto = false;

            zedGraphControl1.MasterPane.IsAntiAlias = true;
            // AxisChange recomputes the scales from the new curves, and Invalidate repaints the
            // control.
            zedGraphControl1.AxisChange();
            zedGraphControl1.Invalidate();
        }

        /// <summary>
        /// Resets any zoom and forces plain linear axes with no power-of-ten factor, so tick labels
        /// show full values in display units.
        /// </summary>
        private void SetupAxis()
        {
            GraphPane myPane = zedGraphControl1.GraphPane;
            zedGraphControl1.RestoreScale(myPane);
            myPane.YAxis.Type = ZedGraph.AxisType.Linear;
            myPane.YAxis.Scale.Mag = 0;
            myPane.YAxis.Scale.MagAuto = false;
            myPane.YAxis.Scale.IsUseTenPower = false;

            myPane.XAxis.Type = ZedGraph.AxisType.Linear;
            myPane.XAxis.Scale.Mag = 0;
            myPane.XAxis.Scale.MagAuto = false;
            myPane.XAxis.Scale.IsUseTenPower = false;


            myPane.XAxis.MinorGrid.IsVisible = false;
            myPane.YAxis.MinorGrid.IsVisible = false;

        }

        /// <summary>
        /// Takes feet and returns metres in metric mode, or the same feet otherwise.
        /// </summary>
        private double DisplayHeight(double pFeet)
        {
            if (PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC)
            {
                return (PPLGridModel.Attribute.FeetToMeters(pFeet));
            }
            else
            {
                return (pFeet);
            }
        }

        /// <summary>
        /// Takes foot-pounds and returns newton-metres in metric mode, or the same value otherwise.
        /// </summary>
        private double DisplayBending(double pFtLbs)
        {
            if (PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC)
            {
                return (PPLGridModel.Attribute.FootPoundsToNewtonMeters(pFtLbs));
            }
            else
            {
                return (pFtLbs);
            }
        }

        /// <summary>
        /// Load adds the two columns; Mono's auto-scale in InitializeComponent resizes the list
        /// before that, when it has none.
        /// </summary>
        private void listView1_SizeChanged(object sender, EventArgs e)
        {
            // Keeps each column at half the client width less 2 pixels; a 300 pixel client gives
            // 148 per column.
            foreach (ColumnHeader lColumn in this.listView1.Columns)
            {
                lColumn.Width = this.listView1.ClientRectangle.Width / 2 - 2;
            }
        }

        /// <summary>
        /// A new size resets the effective class to "Not set" under the guard, so that class
        /// handler cannot force the truss back to "None".
        /// </summary>
        private void selectedTruss_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!this.cProcChanges)
            {
                return;
            }
            this.cProcChanges = false;

            if (this.effectivePoleClass.Items.Count > 0)
            {
                this.effectivePoleClass.SelectedIndex = 0;
                // Apply and report are enabled only while a real truss is chosen.
                this.applyToPole.Enabled = (this.selectedTruss.SelectedIndex > 0);
                this.runReport.Enabled = (this.selectedTruss.SelectedIndex > 0);

                this.ShowTrussInfo();
            }

            this.cProcChanges = true;
        }

        /// <summary>
        /// Choosing a class sets the truss back to "None" under the guard. Choosing "Not set" then
        /// redraws through ShowTrussInfo. A class found in similarPoles runs the section
        /// calculations below instead.
        /// </summary>
        private void effectivePoleClass_SelectedIndexChanged(object sender, EventArgs e)
        {

            if (!this.cProcChanges)
            {
                return;
            }
            this.cProcChanges = false;

            if (this.selectedTruss.Items.Count > 0)
            {
                this.selectedTruss.SelectedIndex = 0;

                if (this.effectivePoleClass.SelectedIndex > 0)
                {
                    if (similarPoles.ContainsKey(effectivePoleClass.Text))
                    {
                        PPLPoleClassSolver.SolverPoleData lPoleData = similarPoles[effectivePoleClass.Text];

                        double lRadiusAtSettingDepth = RadiusAtDistanceFromButt(lPoleData, this.cPole.SettingDepth);
                        // Moment of inertia of a solid circular section, πr⁴/4. A radius of 5
                        // gives about 490.9.
                        double lMomentOfInertia = Math.PI * Math.Pow(lRadiusAtSettingDepth, 4) / 4.0;
                        double lElastic = this.cPole.ModulusOfElasticity;

                        double lMOR = this.cPPLMain.CurrentPoleLoadInfo.GetAppliedModulusOfRuptureAtHeight(0);

                        double lMinimumTotalTrussMomentOfInertiaRequiredSet2 =
                            this.cPPLMain.CurrentPoleLoadInfo.cLAC.StructureSF * (lMOR / 12) *
                            Math.PI * Math.Pow(lRadiusAtSettingDepth, 3) / 4;
                    }


                }
                else
                {
                    this.ShowTrussInfo();
                }

            }

            this.cProcChanges = true;

        }

        /// <summary>
        /// Models the pole as a straight taper between the tip radius at the top and the six-foot
        /// radius 72 in above the butt, with circumferences converted to radii by dividing by 2π.
        /// It then reads off the radius at the given distance from the butt.
        /// </summary>
        public double RadiusAtDistanceFromButt(PPLPoleClassSolver.SolverPoleData pPole, double pDistanceToButt)
        {
            double lTipRadius = pPole.TipCircum / (Math.PI * 2);
            double lSixFooRadius = pPole.SixFtCircum / (Math.PI * 2);
            double lSixfeet = 72;
            double lPoleLengthInches = this.cPole.LengthInInches;
            double lSlopePerFoot = (lSixFooRadius - lTipRadius) / (lPoleLengthInches - lSixfeet);
            // Converts the distance from the butt into a distance from the tip. With tip radius 1,
            // six-foot radius 10 and a 480 in pole, the slope is 9/408, so 72 in from the butt
            // gives 1 + 408·9/408 = 10.
            double lRadiusAtSettingDepth = (lPoleLengthInches - pDistanceToButt);
            double lRadius = lTipRadius + lRadiusAtSettingDepth * lSlopePerFoot;
            return (lRadius);

        }




        /// <summary>
        /// Stores the new length in whole feet on TrussCalcs. The search, the fit angles and the
        /// report all read that field.
        /// </summary>
        private void trussLength_ValueChanged(object sender, EventArgs e)
        {
            if (!this.cProcChanges)
            {
                return;
            }

            if (PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC)
            {
                // Metric values go through inches and are rounded to feet, so 5.4864 m becomes 216
                // in and then 18 ft.
                this.cTrussCalcs.cLengthFt = (int)Math.Round(PPLGridModel.Attribute.MetersToInches((double)this.trussLength.Value) / 12.0);
            }
            else
            {
                this.cTrussCalcs.cLengthFt = (int)Math.Round((double)this.trussLength.Value);
            }

            // The chart is redrawn only with a truss selected. Otherwise the length is simply kept
            // for the next selection.
            if (this.selectedTruss.SelectedIndex > 0)
            {
                this.ShowTrussInfo();
            }

        }

        /// <summary>
        /// Replaces any restorations on the pole with one or two new truss elements built from the
        /// current selection, length and count, then asks the host to rebuild its views.
        /// </summary>
        private void applyToPole_Click(object sender, EventArgs e)
        {
            // Existing restorations are removed first, so with "None" selected this button clears
            // the pole before reporting that no truss is chosen.
            List<PPLElement> lRemoveElements = new List<PPLElement>();
            foreach (PPLElement lChild in cPole.Children)
            {
                if (lChild is PPLRestoration)
                {
                    lRemoveElements.Add(lChild);
                }
            }

            if (lRemoveElements.Count > 0)
            {
                foreach (PPLElement lElement in lRemoveElements)
                {
                    cPole.Children.Remove(lElement);
                }
            }


            if (this.selectedTruss.SelectedIndex <= 0)
            {
                PPLMessageBox.Show("No ET-Truss is selected.");
                return;
            }

            // The undo snapshot is taken after the first removal pass. The second pass below then
            // repeats the removal inside the undoable change.
            cPPLMain.SnapForUndo("Add ET-Truss", cPole);

            List<PPLElement> lRemoveElements2 = new List<PPLElement>();
            foreach (PPLElement lChild in cPole.Children)
            {
                if (lChild is PPLRestoration)
                {
                    lRemoveElements2.Add(lChild);
                }
            }

            foreach (PPLElement lElement in lRemoveElements2)
            {
                cPole.Children.Remove(lElement);
            }


            // The restoration is typed "ET" and described by the truss size string.
            PPLRestoration lRestoration = new PPLRestoration(cPPLMain.cSchema);
            lRestoration.SetValue("Type", "ET");
            lRestoration.SetValue("Description", this.cTrussCalcs.cSelectedTruss.Size);

            double lTrussLenInch = 0;
            if (PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC)
            {
                // Truss length is rounded to whole inches, whichever display units are in use.
                lTrussLenInch = Math.Round(PPLGridModel.Attribute.MetersToInches((double)this.trussLength.Value));
            }
            else
            {
                lTrussLenInch = Math.Round(PPLGridModel.Attribute.FeetToInches((double)this.trussLength.Value));
            }

            double lBendingMomentCapacityDelta = 0;
            if (this.selectedTruss.SelectedIndex > 0)
            {
                // Same per-truss ground-line gain that the chart uses: the capacity difference
                // divided by the truss count.
                lBendingMomentCapacityDelta =(this.cTrussCalcs.cStructureMaxRatedCapacity_C84 - cPPLMain.CurrentPoleLoadInfo.BendingMomentCapacityAtHeight(0)) / cTrussCalcs.cNumTrusses_C19;
            }
            double lCapacityRatio = 1.0;

            lRestoration.SetValue("LengthInInches", lTrussLenInch + 0.5);
            lRestoration.CoordinateZ = lTrussLenInch;
            StringBuilder sb = new StringBuilder();
            sb.Append("Moment;");
            // Builds "Moment;h,m;h,m;…" with 60 pairs, one per foot from 0 to 708 in. Each moment
            // is the per-truss gain times the truss's capacity fraction at that height, rounded; a
            // gain of 20000 at a ratio of 0.5 at 120 in adds "120,10000;".
            for (int i = 0; i < 60; i++)
            {
                lCapacityRatio = this.cTrussCalcs.cSelectedTruss.CapacityPercentAtHeight(i * 12);
                sb.Append((i * 12).ToString());
                sb.Append(",");
                sb.Append(Math.Round(lBendingMomentCapacityDelta * lCapacityRatio).ToString());
                sb.Append(";");
            }

            lRestoration.SetValue("MomentCapacityTable", sb.ToString());


            // The stored CoordinateZ value adds the setting depth to the truss length and takes
            // off half an inch.
            lRestoration.SetValue("CoordinateZ", lTrussLenInch + cPole.SettingDepth - 0.5);
            // The first truss is placed 90° before the load case's wind angle.
            lRestoration.SetRealWorldCoordinateA(cPPLMain.CurrentPoleLoadInfo.cLAC.cWindAngle - Math.PI / 2.0);
            cPole.AddChild(lRestoration);

            if (trussCount.Value > 1)
            {
                // A second truss is a copy of the first turned to 90° after the wind angle, so the
                // pair sits 180° apart.
                lRestoration = lRestoration.CopyElement() as PPLRestoration;
                lRestoration.SetRealWorldCoordinateA(cPPLMain.CurrentPoleLoadInfo.cLAC.cWindAngle + (Math.PI / 2.0));
                cPole.AddChild(lRestoration);
            }


            // The pole's children have changed, so the host's inventory and all its displays are
            // rebuilt.
            cPPLMain.RebuildInventory();
            cPPLMain.RebuildAllDisplays();

        }

        private void runReport_Click(object sender, EventArgs e)
        {

            // CreateReport builds a new document on every click. The modal viewer is disposed when
            // it closes.
            using (MigraDocReportForm lReportForm = new MigraDocReportForm(CreateReport(), "ET-Truss Report", cPPLMain, null))
            {
                cPPLMain.SetToolFormPosition(lReportForm);
                lReportForm.ShowDialog();
            }
        }




        /// <summary>
        /// Clears the selection when nothing is overloaded; otherwise it hands over to FindTruss.
        /// The guard is held false for the whole operation and set true again at the end.
        /// </summary>
        private void autoSelectTruss_Click(object sender, EventArgs e)
        {
            this.cProcChanges = false;
            // Select truss.
            // Min Bending at GL.
            // Min Bending at Truss.
            // Min Fit angle.
            // Min Gravity Working Moment
            if (double.IsNaN(cHeightOfOverload))
            {
                this.selectedTruss.SelectedIndex = 0;
                effectivePoleClass.SelectedIndex = 0;
                this.trussCount.Value = 1;
                this.ShowTrussInfo();
            }
            else
            {
                this.effectivePoleClass.SelectedIndex = 0;
                this.FindTruss();
            }
            this.cProcChanges = true;
        }


        /// <summary>
        /// Alias for TrussCalcs' length in feet, so the search reads and writes the same value the
        /// fit angle and report use.
        /// </summary>
        private int cTargetLengthFt
        {
            get
            {
                return (this.cTrussCalcs.cLengthFt);
            }
            set
            {
                this.cTrussCalcs.cLengthFt = value;
            }
        }



        /// <summary>
        /// Searches the catalogue for the first truss that meets every limit, trying single trusses
        /// before pairs. On success it selects that truss and count and redraws; on failure it
        /// leaves "None" selected.
        /// </summary>
        private void FindTruss()
        {
            this.cProcChanges = false;
            this.selectedTruss.SelectedIndex = 0;

            // Caculate Ground line radius.
            double lGLRadius = cPole.RadiusGL;

            int lFoundIndex = -1;

            this.trussCount.Value = 1;

            // Target length in whole feet, one foot above the overload height rounded up. If it
            // exceeds 45 ft, the loop below never matches, and both the target and the length
            // control keep their values.
            this.cTargetLengthFt = (int)(Math.Ceiling(cHeightOfOverload / 12) + 1);

            for (int i = 9; i <= 45; i += 3)
            {

                if (i >= cTargetLengthFt)
                {

                    this.cTargetLengthFt = i;

                    if (PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC)
                    {
                        this.trussLength.Value = (decimal)PPLGridModel.Attribute.FeetToMeters(i);
                    }
                    else
                    {
                        this.trussLength.Value = i;
                    }
                    break;

                }
            }

            int lMaxTrusses = 1;
            if (this.allowDoubleTrusses.Checked)
            {
                lMaxTrusses = 2;
            }
            // Pairs are tried only when "Allow 2X" is checked. Within each count the catalogue is
            // scanned in order and the first truss that passes wins, so catalogue order sets the
            // preference.
            for (int j = 1; j <= lMaxTrusses; j++)
            {
                this.trussCount.Value = j;


                for (int i = 0; i < cTrussCalcs.cTrusses.Count; i++)
                {
                    cTrussCalcs.cSelectedTruss = cTrussCalcs.cTrusses[i];
                    // The truss must be at least as long as the target length.
                    if (cTrussCalcs.cSelectedTruss.MaxLengthFt >= cTargetLengthFt)
                    {
                        // Combined working moment must be strictly greater than the minimum
                        // working capacity required.
                        if ((cTrussCalcs.cSelectedTruss.WorkingMoment * j) > this.cTrussCalcs.cMinTrussWorkingCapacityRequired_C39)
                        {

                            double lBaseGLInsideWidth = cTrussCalcs.cSelectedTruss.BaseGLInsideWidth;
                            // A base opening as wide as the pole or wider is rejected here,
                            // whereas CalcTrussFitAngle shows it as 180°.
                            if ((lBaseGLInsideWidth / 2.0) < lGLRadius)
                            {
                                double lAngleRad = Math.Asin((lBaseGLInsideWidth / 2.0) / lGLRadius) * 2;
                                decimal lAngle = (decimal)Math.Round(PPLGridModel.Attribute.RadiansToDegrees(Math.Abs(lAngleRad)));

                                if (lAngle <= maxFitAngle.Value)
                                {
                                    // Applies the same top-of-truss fit test as CalcTrussFitAngle,
                                    // using the tapered top width and the pole radius at the
                                    // target height.
                                    lBaseGLInsideWidth = cTrussCalcs.cSelectedTruss.TopGLInsideWidth - (cTrussCalcs.cLengthFt * cTrussCalcs.cSelectedTruss.Taper);
                                    double lTopRadius = cPole.RadiusAtHeight(cTrussCalcs.cLengthFt * 12);
                                    if ((lBaseGLInsideWidth / 2.0) < lTopRadius)
                                    {
                                        lAngleRad = Math.Asin((lBaseGLInsideWidth / 2.0) / lTopRadius) * 2;
                                        lAngle = (decimal)Math.Round(PPLGridModel.Attribute.RadiansToDegrees(Math.Abs(lAngleRad)));

                                        if (lAngle <= maxFitAngle.Value)
                                        {
                                            // Combined ultimate capacity must meet the minimum
                                            // required, equality included.
                                            if (cTrussCalcs.cSelectedTruss.UltimateCapacity * j >= this.cTrussCalcs.cMinTrussUltimateCapacityRequired_C40)
                                            {
                                                // Combined moment of inertia must meet the required
                                                // total.
                                                if ((cTrussCalcs.cSelectedTruss.MOI * j) >= this.cTrussCalcs.cMinimumTotalTrussMomentOfInertiaRequired_C45)
                                                {

                                                    double lBendingMomentCapacityAtGL = cTrussCalcs.cStructureMaxRatedCapacity_C84;

                                                    // Finally, the structure's rated capacity must
                                                    // exceed the actual bending moment at the ground
                                                    // line.
                                                    if (lBendingMomentCapacityAtGL > cPPLMain.CurrentPoleLoadInfo.PoleBendingMomentAtHeight(0).BendingMagnitude)
                                                    {
                                                        lFoundIndex = i;
                                                        break;
                                                    }

                                                }

                                            }
                                        }

                                    }

                                }
                            }


                        }
                    }





                }

                if (lFoundIndex >= 0)
                {
                    // Count and index are set while the guard is still false, so their handlers do
                    // not fire; ShowTrussInfo then refreshes once.
                    this.trussCount.Value = j;
                    this.selectedTruss.SelectedIndex = lFoundIndex + 1;
                    this.cProcChanges = true;
                    ShowTrussInfo();
                    return;
                }
            }

            //No truss found, so force update.
            PPLMessageBox.Show("No truss solution found.");
            // No combination passed, so the selection stays "None" and the view is refreshed to
            // match.
            this.cProcChanges = true;
            ShowTrussInfo();
        }


        private void trussesInfo_Click(object sender, EventArgs e)
        {



            // Opens a modal dialog listing the catalogue; it is reached only when the diagnostic
            // buttons are visible.
            using (TrussInfo lTrussInfoDlg = new TrussInfo(cTrussCalcs.cTrusses))
            {
                this.cPPLMain.SetToolFormPosition(lTrussInfoDlg);
                lTrussInfoDlg.ShowDialog();
            }



        }






        #region Truss Report
        /// <summary>
        /// Builds a cell from loosely typed arguments in any order. Long numeric strings may be
        /// reformatted in scientific notation.
        /// </summary>
        private CellDefinition Cell(params Object[] pParams)
        {
            return (this.MakeCell(pParams, false));
        }

        /// <summary>
        /// Same as Cell but keeps the text exactly as given. Used for IDs, class names and sizes
        /// that may look numeric.
        /// </summary>
        private CellDefinition CellStrictString(params Object[] pParams)
        {
            return (this.MakeCell(pParams, true));
        }

        /// <summary>
        /// Sorts each argument by its runtime type: an int sets the span, a string the text, a
        /// Color the background, an alignment, a Font, a FontModifier or a TextColor their fields.
        /// If several arguments share a type, the last one wins, and unrecognised types are
        /// ignored.
        /// </summary>
        private CellDefinition MakeCell(Object[] pParams, bool pStrictString)
        {
            CellDefinition lCell = new CellDefinition(1);
            string lText = String.Empty;
            foreach (Object lParam in pParams)
            {
                if (lParam is Int32)
                {
                    lCell.cWidthInCells = ((int)(lParam));
                }
                else if (lParam is String)
                {
                    double lValue = 0;
                    lText = (string)lParam;
                    // Only strings longer than 8 characters that parse as numbers are shortened:
                    // "123456.789" becomes "1.23e+5", and negative values get one decimal fewer.
                    if ((lText.Length > 8) && (!pStrictString) && Double.TryParse(lText, out lValue))
                    {
                        if (lValue < 0)
                        {
                            lText = lValue.ToString("0.0e+0");
                        }
                        else
                        {
                            lText = lValue.ToString("0.00e+0");
                        }
                    }
                    lCell.cText = (lText);
                }
                else if (lParam is MigraDocCore.DocumentObjectModel.Color)
                {
                    lCell.cBackgroundColor = ((MigraDocCore.DocumentObjectModel.Color)lParam);
                }
                else if (lParam is MigraDocCore.DocumentObjectModel.ParagraphAlignment)
                {
                    lCell.cAllignment = ((MigraDocCore.DocumentObjectModel.ParagraphAlignment)lParam);
                }
                else if (lParam is MigraDocCore.DocumentObjectModel.Font)
                {
                    lCell.cFont = ((MigraDocCore.DocumentObjectModel.Font)lParam);
                }
                else if (lParam is FontModifier)
                {
                    FontModifier lFontModifier = (FontModifier)lParam;
                    lCell.cFontBold = (lFontModifier.cFontBold);
                    lCell.cFontUnderline = (lFontModifier.cFontUnderline);
                    lCell.cFontItalic = (lFontModifier.cFontUnderline);
                }
                else if (lParam is TextColor)
                {
                    lCell.cTextColor = ((TextColor)lParam).cColor;
                }

            }
            return (lCell);
        }


        /// <summary>
        /// Adds a table to the last section with pColumns equal columns that share pWidth inches.
        /// </summary>
        private void CreateTable(double pWidth, int pColumns)
        {
            this.cCurrentTable = this.cDocument.LastSection.AddTable();

            for (int lIndex = 0; lIndex < pColumns; lIndex++)
            {
                this.cCurrentTable.AddColumn(new Unit(pWidth / pColumns, UnitType.Inch));
            }
        }

        private void FinalizeTable(int pKeepWith = 20)
        {

            // Keeps the first row with up to pKeepWith following rows on one page, capped by the
            // table's size: an 18-row table gives min(20, 17) = 17.
            this.cCurrentTable.Rows[0].KeepWith = Math.Min(pKeepWith, this.cCurrentTable.Rows.Count - 1);
            cCurrentTable = null;
        }

        /// <summary>
        /// Appends a row to cCurrentTable, which must have been created first. Each cell starts at
        /// the running column index and merges rightwards over its span.
        /// </summary>
        private MigraDocCore.DocumentObjectModel.Tables.Table AddRow(params CellDefinition[] pItems)
        {
            int lTotalWideth = 0;
            foreach (CellDefinition lCellDefinition in pItems)
            {
                lTotalWideth += lCellDefinition.cWidthInCells;
            }
            cCurrentRow = cCurrentTable.AddRow();

            int lCurrentCell = 0;
            foreach (CellDefinition lItem in pItems)
            {

                if (lItem.cWidthInCells > 1)
                {
                    // A span of 3 merges the cell with the next two columns.
                    this.cCurrentRow[lCurrentCell].MergeRight = (lItem.cWidthInCells - 1);
                }
                MigraDocCore.DocumentObjectModel.Paragraph lParagraph = this.cCurrentRow[lCurrentCell].AddParagraph();
                FormattedText lFormattedText = lParagraph.AddFormattedText(lItem.cText);
                lFormattedText.Bold = lItem.cFontBold;
                lFormattedText.Italic = lItem.cFontItalic;
                if (lItem.cFontUnderline)
                {
                    lFormattedText.Underline = Underline.Single;
                }
                lFormattedText.Font.Size = lItem.cFont.Size;
                lFormattedText.Font.Name = lItem.cFont.Name;
                // Shaded cells are always bold, overriding a bold flag of false.
                if (lItem.cBackgroundColor != Colors.White)
                {
                    this.cCurrentRow[lCurrentCell].Shading.Color = lItem.cBackgroundColor;
                    lFormattedText.Bold = true;
                }
                if (lItem.cFontUnderline)
                {
                    lFormattedText.Underline = Underline.Single;
                }
                else
                {
                    lFormattedText.Underline = Underline.None;
                }
                lFormattedText.Color = lItem.cTextColor;
                this.cCurrentRow[lCurrentCell].Format.Alignment = lItem.cAllignment;
                // Advances past the merged columns. With spans 6, 3, 6, 3, cells start at columns
                // 0, 6, 9 and 15 of the 18.
                lCurrentCell += lItem.cWidthInCells;
            }

            return (this.cCurrentTable);
        }


        /// <summary>
        /// Builds a portrait report with one bordered table of pole, truss and capacity figures
        /// followed by a picture of the current chart. The shared report fields are reset before
        /// the document is returned.
        /// </summary>
        private Document CreateReport()
        {
            // Every span is a multiple of three, so row spans always total 18 columns.
            const int lCellMultiplier = 3;


            double lTotalWideth = 6.75;

            this.cDocument = new Document();
            this.cSection = cPPLMain.BuildStandardReportHeader(cDocument, this.Name, true);


            // The default page setup is landscape, but the section that holds this report is set
            // to portrait.
            this.cDocument.DefaultPageSetup.Orientation = MigraDocCore.DocumentObjectModel.Orientation.Landscape;
            this.cDocument.LastSection.PageSetup.Orientation = MigraDocCore.DocumentObjectModel.Orientation.Portrait;




            // Setup some variables from our collections.
            string lFileName = cPPLMain.LoadedPolePath;
            try
            {
                lFileName = Path.GetFileName(lFileName);
            }
            catch
            {
            }
            PoleLoadInfo lPoleLoadInfo = cPPLMain.CurrentPoleLoadInfo;
            ReportItems lReportItems = new ReportItems(lPoleLoadInfo, cPPLMain, lFileName);
            ReportItems.ReportParameters lReportParameters = lReportItems.cReportParameters;

            // Eighteen columns across 6.75 inches, 0.375 in each.
            this.CreateTable(lTotalWideth, lCellMultiplier * 6);

            this.cCurrentTable.Format.Font = SmallFont.Clone();

            // Original Construction
            CellDefinition[] lColumnDefinitions =
            {
                Cell("Original Line Construction", lCellMultiplier * 3, Yellow, ParagraphAlignment.Center),
                Cell("Pole Data", lCellMultiplier * 3, Yellow, ParagraphAlignment.Center),
            };
            // Header row made of two 9-column shaded titles, which AddRow also bolds.
            this.AddRow(lColumnDefinitions);

            //Results Summary
            CellDefinition[] lPoleInfoTable =
            {
                this.Cell("Structure ID: ", lCellMultiplier * 2,                              JustifyLeft),
                this.CellStrictString(lReportParameters.Pole_ID, lCellMultiplier, JustifyRight),

                this.Cell("Pole Length:", lCellMultiplier * 2,                          JustifyLeft),
                this.Cell(lReportParameters.Pole_Actual_length.ToString(), lCellMultiplier, JustifyRight),
            };
            // Spans 6, 3, 6 and 3: label, value, label, value.
            this.AddRow(lPoleInfoTable);

            //Results Summary
            CellDefinition[] lTable1 =
            {
                this.Cell("Latitude:", lCellMultiplier * 2,                                 JustifyLeft),
                this.Cell(lReportParameters.Pole_Latitude.ToString(), lCellMultiplier, JustifyRight),
                this.Cell("Pole Class:", lCellMultiplier * 2,                               JustifyLeft),
                this.CellStrictString(lReportParameters.Pole_Class, lCellMultiplier, JustifyRight),
            };
            this.AddRow(lTable1);

            lTable1 = new CellDefinition[]
            {
                this.Cell("Longitude:", lCellMultiplier * 2,                            JustifyLeft),
                this.Cell(lReportParameters.Pole_Longitude.ToString(), lCellMultiplier, JustifyRight),
                this.Cell("Species:", lCellMultiplier, JustifyLeft),
                this.Cell(lReportParameters.Pole_Species, lCellMultiplier * 2, JustifyRight),
            };
            // Spans 6, 3, 3 and 6 still total 18 while giving the species value more room.
            this.AddRow(lTable1);

            lTable1 = new CellDefinition[]
             {
                this.Cell("Code:", lCellMultiplier, JustifyLeft),
                this.Cell(lReportParameters.Pole_Code, lCellMultiplier * 2,        JustifyRight),
                this.Cell("GL Circum:", lCellMultiplier * 2, JustifyLeft),
                this.Cell(lReportParameters.Pole_Circum_GL_Applied.ToString(), lCellMultiplier, JustifyRight),
             };
            this.AddRow(lTable1);

            lTable1 = new CellDefinition[]
            {
                this.Cell("Rule:",lCellMultiplier * 2, JustifyLeft),
                this.Cell(lReportParameters.Pole_NESC_Rule, lCellMultiplier, Yellow,JustifyRight),
                this.Cell("Truss Data", lCellMultiplier * 3, Yellow, ParagraphAlignment.Center),
            };
            // The rule value is shaded, and a 9-column "Truss Data" heading opens the right half.
            this.AddRow(lTable1);

            lTable1 = new CellDefinition[]
            {
                this.Cell("Loading District:",lCellMultiplier * 2, JustifyLeft),
                this.Cell(lReportParameters.Pole_Loading_District, lCellMultiplier, JustifyRight),
                this.Cell("Truss Count:", lCellMultiplier * 2, JustifyLeft),
                this.Cell(cTrussCalcs.cNumTrusses_C19.ToString(), lCellMultiplier, JustifyRight),
            };
            this.AddRow(lTable1);

            lTable1 = new CellDefinition[]
            {
                this.Cell("Const. Grade:", lCellMultiplier * 2, JustifyLeft),
                this.Cell(lReportParameters.Pole_Construction_Grade, lCellMultiplier, JustifyRight),
                this.Cell("ET Truss Size:", lCellMultiplier * 2,JustifyLeft),
                this.CellStrictString(cTrussCalcs.cSelectedTruss.Size, lCellMultiplier, JustifyRight),
            };
            this.AddRow(lTable1);

            lTable1 = new CellDefinition[]
            {
                this.Cell("Struc Type:", lCellMultiplier, JustifyLeft),
                this.Cell(lReportParameters.Pole_Structure_Type, lCellMultiplier * 2, JustifyRight),
                this.Cell("ET Truss Len:", lCellMultiplier, JustifyLeft),
                this.Cell(cTrussCalcs.cLengthFt.ToString(), lCellMultiplier * 2, JustifyRight),
            };
            this.AddRow(lTable1);


            // Moment values are rounded to whole numbers, and CellStrictString keeps them from
            // being reformatted in scientific notation.
            double lMomentAppliedAtGL = Math.Round(cTrussCalcs.cMomentAppliedAtGL_C31);
            double lTrussMomentRequired = cTrussCalcs.cMinTrussWorkingCapacityRequired_C39;
            double lPOleMomentCapacityAtGL = Math.Round(cPPLMain.CurrentPoleLoadInfo.BendingMomentCapacityAtHeight(0));

            //Structure Data
            lTable1 = new CellDefinition[]
            {
                this.Cell("Pole Load at GL:", lCellMultiplier * 2, JustifyLeft),
                this.CellStrictString(lMomentAppliedAtGL.ToString(), lCellMultiplier, JustifyRight),
                Cell("Engineered Structure Data", lCellMultiplier * 3,  Yellow, ParagraphAlignment.Center),
            };
            this.AddRow(lTable1);

            lTable1 = new CellDefinition[]
            {
                this.Cell("Overload Height:", lCellMultiplier * 2, JustifyLeft),
                this.Cell(this.HeightOfOverloadString(), lCellMultiplier, JustifyRight),
                this.Cell("Fit Angle:", lCellMultiplier * 2, JustifyLeft),
                this.Cell(Math.Round(cTrussFitAngleDeg).ToString(), lCellMultiplier, JustifyRight),
            };
            this.AddRow(lTable1);


            double lStructureMaxRatedCapacity = Math.Round(cTrussCalcs.cStructureMaxRatedCapacity_C84);
            double lPoleMaxRatedCapacity = Math.Round(cTrussCalcs.cBoleBendingMomentCapacityAtGL_C29);

            lTable1 = new CellDefinition[]
            {
                this.Cell("Pole Capacity at GL:", lCellMultiplier * 2, JustifyLeft),
                this.CellStrictString(lPoleMaxRatedCapacity.ToString(), lCellMultiplier, JustifyRight),

                this.Cell("Structure Cap at GL:", lCellMultiplier * 2, JustifyLeft),
                this.CellStrictString(lStructureMaxRatedCapacity.ToString(), lCellMultiplier, JustifyRight),
            };
            this.AddRow(lTable1);

            BendingComponent lBendingComponent = cPPLMain.CurrentPoleLoadInfo.PoleBendingMomentAtHeight(0);
            double lBending = lBendingComponent.BendingMagnitude;

            lTable1 = new CellDefinition[]
            {
                this.Cell("Original MCU %:", lCellMultiplier * 2, JustifyLeft),
                this.Cell(lReportParameters.Sum_MCU.ToString(), lCellMultiplier, JustifyRight),

                this.Cell("Structure GCU %:", lCellMultiplier * 2, JustifyLeft),
                this.Cell(Math.Round((lBending / cTrussCalcs.cStructureMaxRatedCapacity_C84) * 100, 1).ToString(), lCellMultiplier, JustifyRight),
            };


            this.AddRow(lTable1);


            this.cCurrentTable.Borders.Visible = false;

            // The inner borders are turned off and a single black box is drawn around the whole
            // table.
            this.cCurrentTable.SetEdge(0, 0, this.cCurrentTable.Columns.Count, this.cCurrentTable.Rows.Count, Edge.Box, MigraDocCore.DocumentObjectModel.BorderStyle.Single, 1, Colors.Black);

            this.cCurrentTable.BottomPadding = Unit.FromInch(0.03);
            this.cCurrentTable.TopPadding = Unit.FromInch(0.03);

            this.FinalizeTable();

            // The chart as currently drawn is saved as a JPEG in a new temporary file, because
            // MigraDoc adds images by path.
            System.Drawing.Image lImage = this.zedGraphControl1.GetImage();
            string lFilenameString = System.IO.Path.GetTempFileName() + ".jpg";
            lImage.Save(lFilenameString);

            int lImageWidth = 0;
            int lImageHeight = 0;


            // Any failure while reading or placing the image is swallowed, and the report is then
            // returned without the chart.
            try
            {
                using (System.Drawing.Image corvusBitmap = PPL_CorvusImageViewer.CorvusBitmap.FromFile(lFilenameString))
                {
                    lImageWidth = corvusBitmap.Width;
                    lImageHeight = corvusBitmap.Height;
                }

                Section lSection = this.cDocument.LastSection;
                MigraDocCore.DocumentObjectModel.Paragraph lParagraph = lSection.AddParagraph();

                double lMaxWidth = lTotalWideth;
                // The image is fixed at three quarters of the table width in height: 6.75 × 3/4 =
                // 5.0625 in.
                double lMaxHeight = lMaxWidth * 3.0 / 4.0;
                MigraDocCore.DocumentObjectModel.Shapes.Image lShapeImage = lParagraph.AddImage(lFilenameString);
                lParagraph.Format.Alignment = ParagraphAlignment.Center;
                double lWidthRatio = lMaxWidth / (double)lImageWidth;
                double lHeightRatio = lMaxHeight / (double)lImageHeight;
                lShapeImage.Height = new Unit(lMaxHeight, UnitType.Inch);
            }
            catch
            {
            }




            // The shared fields are cleared so that a later report starts fresh. The caller keeps
            // only the returned reference.
            Document lTempDocument = this.cDocument;

            this.cSection = null;
            this.cCurrentTable = null;
            this.cCurrentRow = null;
            this.cDocument = null;


            return (lTempDocument);
        }

        #endregion Truss Report

        /// <summary>
        /// Fills the class list the first time it opens, while only "Not set" is present. Later
        /// openings reuse that list.
        /// </summary>
        private void effectivePoleClass_DropDown(object sender, EventArgs e)
        {
            if (this.effectivePoleClass.Items.Count == 1)
            {
                using (PPLNewWoodPoleForm lNewPole = new PPLNewWoodPoleForm(cPPLMain, cPole, false))
                {
                    PPLPoleClassSolver lSolver = new PPLPoleClassSolver(lNewPole.GetMasterCatalogPoles(), cPole, cPPLMain.CurrentPoleLoadInfo);


                    foreach (PPLPoleClassSolver.SolverPoleData lData in lSolver.CandidatePoleData)
                    {
                        // Keeps catalogue candidates that match the pole's species, species code
                        // and manufactured length and whose class string sorts before the pole's
                        // class. The first candidate for each class is kept.
                        if (lData.PPLPole.GetValueString("Species") == cPole.GetValueString("Species") &&
                            lData.PPLPole.GetValueString("Species Code") == cPole.GetValueString("Species Code") &&
                            lData.PPLPole.GetValueDouble("PoleMfgLength") == cPole.GetValueDouble("PoleMfgLength") &&
                            lData.PPLPole.GetValueString("Class").CompareTo(cPole.GetValueString("Class")) < 0)
                        {
                            string lClass = lData.PPLPole.GetValueString("Class");
                            if (!this.similarPoles.ContainsKey(lClass))
                            {
                                similarPoles.Add(lClass, lData);
                            }
                        }
                    }

                    // similarPoles is a sorted dictionary, so the classes appear in string order
                    // after "Not set".
                    foreach (KeyValuePair<String, PPLPoleClassSolver.SolverPoleData> lKeyPair in this.similarPoles)
                    {
                        this.effectivePoleClass.Items.Add(lKeyPair.Key);
                    }



                }
            }
        }

        /// <summary>
        /// Collects the list rows, the overload height and the public properties of TrussCalcs and
        /// the selected truss. It then offers to show them in a dialog or open them as a text file.
        /// </summary>
        private void calculatedValues_Click(object sender, EventArgs e)
        {
            Dictionary<String, Object> lDictionary = new Dictionary<string, object>();

            // Show the non truss dependent properties of Tools
            foreach (ListViewItem lItem in this.listView1.Items)
            {
                // Dictionary.Add throws on duplicate keys, so list labels must stay unique and
                // distinct from the property names added below.
                lDictionary.Add(lItem.Text, lItem.SubItems[1].Text);
            }


            lDictionary.Add("HeightOfOverload", cHeightOfOverload);


            // Place all TrusCalc properites in dictionary using reflection.
            foreach (System.Reflection.PropertyInfo lPropertyInfo1 in this.cTrussCalcs.GetType().GetProperties(
                                                                        System.Reflection.BindingFlags.Instance |
                                                                        System.Reflection.BindingFlags.Public |
                                                                        System.Reflection.BindingFlags.GetProperty |
                                                                        System.Reflection.BindingFlags.SetProperty))
            {
                string lName = lPropertyInfo1.Name;
                object lValue = lPropertyInfo1.GetValue(this.cTrussCalcs, null);
                // The first character of each TrussCalcs property name is dropped from the key.
                lDictionary.Add(lName.Substring(1), lValue);
            }


            // If a truss is selected
            if (this.selectedTruss.SelectedIndex > 0)
            {
                TrussCalcs.Truss lTruss = this.cTrussCalcs.cTrusses[selectedTruss.SelectedIndex - 1];
                // Extract those properties too.
                foreach (System.Reflection.PropertyInfo lPropertyInfo1 in lTruss.GetType().GetProperties(
                                                                            System.Reflection.BindingFlags.Instance |
                                                                            System.Reflection.BindingFlags.Public |
                                                                            System.Reflection.BindingFlags.GetProperty |
                                                                            System.Reflection.BindingFlags.SetProperty))
                {
                    string lName = (lPropertyInfo1.Name);
                    object lValue = lPropertyInfo1.GetValue(lTruss, null);
                    lDictionary.Add(lName, lValue);
                }
            }


            PPLPopupMenu pPopup = new PPLPopupMenu();

            pPopup.AppendString(200, "Show Values");
            pPopup.AppendString(300, "Open for Printing");
            pPopup.AppendSeparator();
            pPopup.AppendString(0, "&Cancel");


            Point point = Cursor.Position;

            // Returns the id of the chosen entry: 200 shows, 300 prints, and cancel returns 0.
            int lCommand = pPopup.TrackPopupMenu(point, this);

            pPopup.DestroyMenu();

            if (lCommand == 200)
            {
                using (Info lForm = new Info(lDictionary))
                {
                    lForm.ShowDialog();
                }
            }
            else if (lCommand == 300)
            {
                try
                {
                    // Writes "key  :  value" lines to a temporary text file and opens it with the
                    // shell's default handler. Any failure is ignored silently.
                    string lFilename = Path.GetTempFileName() + ".txt";
                    using (StreamWriter lOut = new StreamWriter(lFilename))
                    {
                        foreach (KeyValuePair<string, Object> lPair in lDictionary)
                        {
                            lOut.Write(lPair.Key);
                            lOut.Write("  :  ");
                            lOut.WriteLine(lPair.Value.ToString());
                        }

                    }
                    System.Diagnostics.ProcessStartInfo lProcessStart = new System.Diagnostics.ProcessStartInfo();
                    lProcessStart.UseShellExecute = true;
                    lProcessStart.FileName = lFilename;
                    System.Diagnostics.Process.Start(lProcessStart);


                }
                catch
                {

                }
            }

        }





        private void trussCount_ValueChanged(object sender, EventArgs e)
        {

            // Ignored while code sets the count, as FindTruss does during its search.
            if (!this.cProcChanges)
            {
                return;
            }

            this.ShowTrussInfo();

        }

        private void maxFitAngle_ValueChanged(object sender, EventArgs e)
        {
            if (!this.cProcChanges)
            {
                return;
            }
            // A new limit redraws so that the fit angle alert is re-evaluated.
            this.ShowTrussInfo();
        }

        private void allowDoubleTrusses_CheckedChanged(object sender, EventArgs e)
        {
            // Saves the check box state to the host, so the constructor can restore it the next
            // time the form opens.
            cPPLMain.SaveCheckedState(sender as CheckBox);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Sends the pole by email only when the save prompt succeeds.
            if (cPPLMain.TestAndPromptSave())
            {
                cPPLMain.EmailPole("pole.review@analysis.example");
            }
        }

        private void ET_Truss_Selector_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Tells the host to restart its idle timer once the form has closed.
            cPPLMain.KickIdleTimer();
        }
    }
}
