/*
 * Lets a user edit a table of position/value pairs in a grid beside a line chart, then closes with
 * OK or Cancel. DataPairSet holds the pairs, turns them to and from a semicolon text form, and
 * interpolates a value at a position from the stored numbers. TableValuePair keeps stored numbers
 * in fields and exposes display-unit properties that convert through static unit settings shared
 * by every pair. The form binds the grid directly to the pair list, so grid edits change
 * cDataPairSet at once; after each add, remove, sort or import it commits the edit, sorts, rebinds
 * the grid, resizes columns and redraws the chart, in that order. CSV import and export move
 * display-unit numbers, and the last folder used is kept in the registry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ZedGraph;
using static LanlaNex.PPLGridModel.Attribute;
using static LanlaNex.TableDataPairEdit.DataPairSet;
using System.Resources;

namespace LanlaNex
{
    public class TableDataPairEdit : Form
    {
        /// <summary>
        /// Holds one labelled table of pairs; the form binds this same list to its grid, so grid
        /// edits land in it directly.
        /// </summary>
        public class DataPairSet
        {
            /// <summary>
            /// Put in order of displayed position by SortData; GetValueAtPositionInInches relies on
            /// that order.
            /// </summary>
            public List<TableValuePair> cDataValues = new List<TableValuePair>();
            /// <summary>
            /// Written as the first token by BuildTokens; the form sets it to "Table" only when it
            /// opens with no pairs.
            /// </summary>
            public string cAttrLabel = string.Empty;


            /// <summary>
            /// Reads text of the form label;position,value;position,value; as BuildTokens writes
            /// it. Numbers go straight into the stored fields, bypassing unit conversion, and are
            /// parsed with the invariant culture. Pairs are appended to what the list already holds.
            /// A malformed pair is logged and skipped without stopping the rest, and the list is
            /// sorted at the end.
            /// </summary>
            public void ParseTokens(string pTokens)
            {
                // Splitting on ';' leaves the label at index 0 and, from the final separator, a
                // trailing empty token, which the loop skips.
                string[] tTokens = pTokens.Split(';');
                OBRAVOMain.DebugAssert(tTokens.Length >= 2, "Assert Fails", "ParseTokens", 200);
                try
                {
                    cAttrLabel = tTokens[0];
                }
                catch (Exception exc) { OBRAVOMain.LogException(exc); }

                try
                {
                    for (int tCounter = 1; tCounter < tTokens.Length; tCounter++)
                    {
                        string tToken = tTokens[tCounter].Trim();
                        if (tToken == string.Empty)
                            continue;
                        try
                        {
                            // A pair with only one number throws on the second index and is
                            // skipped; fields past the second trip the debug assertion but are
                            // otherwise ignored.
                            string[] tPair = tToken.Split(',');
                            OBRAVOMain.DebugAssert(tPair.Length == 2, "Assert Fails", "ParseTokens", 215);
                            TableValuePair tTableValuePair = new TableValuePair();

                            tTableValuePair.cPosition = Convert.ToDouble(tPair[0], CultureInfo.InvariantCulture);

                            tTableValuePair.cValueAtPosition = Convert.ToDouble(tPair[1], CultureInfo.InvariantCulture);

                            cDataValues.Add(tTableValuePair);
                        }
                        catch (Exception exc) { OBRAVOMain.LogException(exc); }
                    }
                }
                catch (Exception exc) { OBRAVOMain.LogException(exc); }
                try
                {
                    SortData();
                }
                catch (Exception exc) { OBRAVOMain.LogException(exc); }
            }

            /// <summary>
            /// Writes the stored fields with the invariant culture, so the text goes back through
            /// ParseTokens unchanged whatever the current culture or unit setting. Each pair ends
            /// in ';': label T with pairs (1,100) and (2,50) gives "T;1,100;2,50;", and an empty
            /// list gives "T;".
            /// </summary>
            public string BuildTokens()
            {
                StringBuilder tStringBuilder = new StringBuilder();
                tStringBuilder.Append(cAttrLabel);
                tStringBuilder.Append(';');
                foreach (TableValuePair tTableValuePair in cDataValues)
                {
                    tStringBuilder.Append(tTableValuePair.cPosition.ToString(CultureInfo.InvariantCulture));
                    tStringBuilder.Append(',');
                    tStringBuilder.Append(tTableValuePair.cValueAtPosition.ToString(CultureInfo.InvariantCulture));
                    tStringBuilder.Append(';');
                }
                return tStringBuilder.ToString();
            }

            /// <summary>
            /// Orders by the Position property, that is the displayed value after unit conversion
            /// and rounding, not by the stored cPosition. List.Sort is not stable, so pairs whose
            /// displayed positions are equal can come out in either order.
            /// </summary>
            public void SortData()
            {
                cDataValues.Sort(delegate (TableValuePair p1, TableValuePair p2)
                {
                    return p1.Position.CompareTo(p2.Position);
                });
            }

            /// <summary>
            /// Linear interpolation on the stored fields, so pPosition and the result are in stored
            /// units. Expects the list sorted by position and holding at least one pair; with
            /// exactly one pair its value is returned whatever the position.
            /// </summary>
            public double GetValueAtPositionInInches(double pPosition)
            {
                if (cDataValues.Count < 2)
                {
                    return cDataValues[0].cValueAtPosition;
                }
                TableValuePair tMinPair = null;
                TableValuePair tMaxPair = null;
                // Walks adjacent pairs and stops at the first whose upper end reaches pPosition;
                // before the first pair it stops on the first segment, and past the last the loop
                // ends on the final segment, so out-of-range positions are extrapolated along the
                // end segments.
                for (int i = 1; i < cDataValues.Count(); i++)
                {
                    tMinPair = cDataValues[i - 1];
                    tMaxPair = cDataValues[i];

                    if (pPosition <= tMaxPair.cPosition)
                        break;
                }
                // Pairs (0,100) and (10,50) give slope (100-50)/(0-10) = -5; at position 4 the
                // result is -5*4+100 = 80, and at 30 it would be -50.
                double tSlope = (tMinPair.cValueAtPosition - tMaxPair.cValueAtPosition) /
                                (tMinPair.cPosition - tMaxPair.cPosition);
                double tValueAtPosition = tSlope * (pPosition - tMinPair.cPosition) + tMinPair.cValueAtPosition;
                // Negative results, such as the -50 from extrapolating to 30 above, are clamped to
                // 0.
                return Math.Max(0.0, tValueAtPosition);
            }

            /// <summary>
            /// One row of the table: cPosition and cValueAtPosition hold stored units, while
            /// Position and ValueAtPosition convert to and from the units shown, using the static
            /// settings below. Grid columns are generated from these two public properties, so what
            /// the user types passes through the setters.
            /// </summary>
            public class TableValuePair
            {
                /// <summary>
                /// Decimal places for displayed positions; static, so the form's constructor
                /// changes it for every pair in the process.
                /// </summary>
                public static int gPositionFormat = 2;
                public static int gValueFormat = 2;
                /// <summary>
                /// Unit kinds shared by all pairs; a kind the properties do not handle trips a
                /// debug assertion and passes numbers through unconverted.
                /// </summary>
                public static OBRAVOGridModel.Attribute.DISPLAY_UNITS gPositionUnits;
                public static OBRAVOGridModel.Attribute.DISPLAY_UNITS gValueUnits;
                /// <summary>
                /// Stored numbers; the properties below read and write these with conversion.
                /// </summary>
                public double cPosition;
                public double cValueAtPosition;

                /// <summary>
                /// Sets the stored fields directly, bypassing conversion; this form's callers then
                /// set both through the properties.
                /// </summary>
                public TableValuePair()
                {
                    cPosition = 1;
                    cValueAtPosition = 100;
                }

                /// <summary>
                /// Takes numbers in display units, since it assigns through the property setters;
                /// Form1_Load's seed pair (10, 0) is converted this way.
                /// </summary>
                public TableValuePair(double pPosition, double pValue)
                {
                    Position = pPosition;
                    ValueAtPosition = pValue;
                }

                public double Position
                {
                    get
                    {
                        // NATIVE returns the stored number as is; the inches kind converts to
                        // meters or feet according to the global units convention and rounds to
                        // gPositionFormat places.
                        switch (gPositionUnits)
                        {
                            case OBRAVOGridModel.Attribute.DISPLAY_UNITS.NATIVE:
                                return cPosition;
                            case OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_FEET_or_METERS:
                                if (OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.METRIC)
                                {
                                    return Math.Round(OBRAVOGridModel.Attribute.InchesToMeters(cPosition), gPositionFormat);
                                }
                                else
                                {
                                    return Math.Round(OBRAVOGridModel.Attribute.InchesToFeet(cPosition), gPositionFormat);
                                }
                        }
                        OBRAVOMain.DebugAssert(false, "Bad position units", "Position", 79);
                        return cPosition;
                    }
                    set
                    {
                        // Inverse of the getter for the inches kind: the typed meters or feet are
                        // converted to inches and rounded. Every other kind reaches the default
                        // branch, which asserts and stores the value as typed.
                        switch (gPositionUnits)
                        {
                            case OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_FEET_or_METERS:
                                if (OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.METRIC)
                                {
                                    cPosition = Math.Round(OBRAVOGridModel.Attribute.MetersToInches(value), gValueFormat);
                                }
                                else
                                {
                                    cPosition = Math.Round(OBRAVOGridModel.Attribute.FeetToInches(value), gValueFormat);
                                }
                                break;
                            default:
                                OBRAVOMain.DebugAssert(false, "Bad position units", "Position", 56);
                                cPosition = value;
                                break;
                        }
                    }
                }

                public double ValueAtPosition
                {
                    get
                    {
                        // Each kind converts to its metric unit only under the metric convention;
                        // rounding is 1 place for force and torque, 3 places for metric lengths
                        // and 4 for inches.
                        switch (gValueUnits)
                        {
                            case OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_POUNDS_display_as_POUNDS_or_NEWTONS:
                                if (OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.METRIC)
                                {
                                    return Math.Round(OBRAVOGridModel.Attribute.PoundsToNewtons(cValueAtPosition), 1);
                                }
                                else
                                {
                                    return Math.Round(cValueAtPosition, 1);
                                }
                            case OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_FTLBS_display_as_FTLBS_or_NEWTONMETERS:
                                if (OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.METRIC)
                                {
                                    return Math.Round(OBRAVOGridModel.Attribute.FootPoundsToNewtonMeters(cValueAtPosition), 1);
                                }
                                else
                                {
                                    return Math.Round(cValueAtPosition, 1);
                                }
                            case OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_MILLIMETERS:
                                if (OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.METRIC)
                                {
                                    return Math.Round(OBRAVOGridModel.Attribute.InchesToMillimeters(cValueAtPosition), 3);
                                }
                                else
                                {
                                    return Math.Round(cValueAtPosition, 4);
                                }
                            case OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS:
                                if (OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.METRIC)
                                {
                                    return Math.Round(OBRAVOGridModel.Attribute.InchesToCentimeters(cValueAtPosition), 3);
                                }
                                else
                                {
                                    return Math.Round(cValueAtPosition, 4);
                                }
                        }
                        OBRAVOMain.DebugAssert(false, "Bad value units", "ValueAtPosition", 186);
                        return cValueAtPosition;
                    }
                    set
                    {
                        // Stores the typed value back in pounds, foot-pounds or inches with its
                        // own rounding (1 place for force and torque, up to 5 for lengths), so a
                        // value read back through the getter, which rounds again, can differ
                        // slightly from what was typed.
                        switch (gValueUnits)
                        {
                            case OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_POUNDS_display_as_POUNDS_or_NEWTONS:
                                if (OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.METRIC)
                                {
                                    cValueAtPosition = Math.Round(OBRAVOGridModel.Attribute.NewtonsToPounds(value), 1);
                                }
                                else
                                {
                                    cValueAtPosition = Math.Round(value, 1);
                                }
                                break;
                            case OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_FTLBS_display_as_FTLBS_or_NEWTONMETERS:
                                if (OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.METRIC)
                                {
                                    cValueAtPosition = Math.Round(OBRAVOGridModel.Attribute.NewtonMetersToFootPounds(value), 1);
                                }
                                else
                                {
                                    cValueAtPosition = Math.Round(value, 1);
                                }
                                break;
                            case OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_MILLIMETERS:
                                if (OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.METRIC)
                                {
                                    cValueAtPosition = Math.Round(OBRAVOGridModel.Attribute.MillimetersToInches(value), 5);
                                }
                                else
                                {
                                    cValueAtPosition = Math.Round(value, 5);
                                }
                                break;
                            case OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS:
                                if (OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.METRIC)
                                {
                                    cValueAtPosition = Math.Round(OBRAVOGridModel.Attribute.CentimetersToInches(value), 3);
                                }
                                else
                                {
                                    cValueAtPosition = Math.Round(value, 5);
                                }
                                break;
                            default:
                                OBRAVOMain.DebugAssert(false, "Bad value units", "ValueAtPosition", 136);
                                cValueAtPosition = value;
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Window title, chart title and curve name; also quoted in the import and export messages.
        /// </summary>
        private string cLabel;
        private string cCol1label;
        private string cCol2label;
        private string cXAxisLabel;
        private string cYAxisLabel;
        /// <summary>
        /// When true the chart puts the value on X and the position on Y; the axis labels are
        /// already swapped in the constructor to match.
        /// </summary>
        private bool cSwapAxes;

        /// <summary>
        /// Public and bound to the grid, so its list holds the user's edits as they are made.
        /// </summary>
        public DataPairSet cDataPairSet;

        private IContainer components;
        private PairEditDataGridView dataGridView1;
        private SplitContainer splitContainer1;
        private ZedGraphControl zedGraphControl1;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem saveToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem cancelToolStripMenuItem;
        private ToolStripMenuItem valueToolStripMenuItem;
        private ToolStripMenuItem addToolStripMenuItem;
        private ToolStripMenuItem removeToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem importToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem3;
        private ToolStripMenuItem sortToolStripMenuItem;
        private ToolStripMenuItem exportToolStripMenuItem;

        /// <summary>
        /// Sets the static formats before any pair is displayed, which changes rounding for every
        /// TableValuePair in the process. Text is assigned after InitializeComponent, which would
        /// otherwise leave its own "Pair Edit" title.
        /// </summary>
        public TableDataPairEdit(string pLabel, string pCol1label, string pCol2label, string pXAxisLabel, string pYAxisLabel, bool pSwapAxes,
                                int pPositionFormat, int pValueFormat)
        {
            cDataPairSet = new DataPairSet();
            TableValuePair.gPositionFormat = pPositionFormat;
            TableValuePair.gValueFormat = pValueFormat;
            cLabel = pLabel;
            cCol1label = pCol1label;
            cCol2label = pCol2label;
            cSwapAxes = pSwapAxes;
            if (pSwapAxes)
            {
                cXAxisLabel = pYAxisLabel;
                cYAxisLabel = pXAxisLabel;
            }
            else
            {
                cXAxisLabel = pXAxisLabel;
                cYAxisLabel = pYAxisLabel;
            }
            InitializeComponent();
            Text = cLabel;

            // Row numbers are painted after each row so they appear in the row header, which has
            // no bound content.
            dataGridView1.RowPostPaint += new DataGridViewRowPostPaintEventHandler(dataGridView1_RowPostPaint);
        }

        /// <summary>
        /// Draws the 1-based row number centred in the header area, so row index 0 shows "1"; the
        /// header width is read from the grid, so it follows SetColumnWidths.
        /// </summary>
        private void dataGridView1_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            DataGridView grid = sender as DataGridView;
            string text = (e.RowIndex + 1).ToString();
            StringFormat stringFormat = new StringFormat()
            {
                Alignment = StringAlignment.Center,
                LineAlignment = StringAlignment.Center
            };
            Rectangle headerbounds = new Rectangle(e.RowBounds.Left, e.RowBounds.Top, grid.RowHeadersWidth, e.RowBounds.Height);
            e.Graphics.DrawString(text, Font, SystemBrushes.ControlText, headerbounds, stringFormat);
        }

        /// <summary>
        /// Sorts before binding so the grid opens in position order. An empty table is seeded with
        /// one pair at display position 10 and value 0 so there is a row to edit. The size handler
        /// is called by hand because column widths can be set only once binding has created the
        /// columns.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            cDataPairSet.SortData();
            if (cDataPairSet.cDataValues.Count == 0)
            {
                cDataPairSet.cAttrLabel = "Table";
                cDataPairSet.cDataValues.Add(new TableValuePair(10.0, 0.0));
            }
            dataGridView1.DataSource = cDataPairSet.cDataValues;
            dataGridView1_SizeChanged(sender, e);
            UpdateChart();
        }

        private void dataGridView1_SizeChanged(object sender, EventArgs e)
        {
            SetColumnWidths();
        }

        /// <summary>
        /// Splits the usable width, a quarter to the row header and three eighths to each column:
        /// 401 pixels with no scrollbar leave 400, giving 100, 150 and 150. Header texts are set
        /// here because each rebind regenerates the columns with property names as headers.
        /// </summary>
        private void SetColumnWidths()
        {
            // Before binding, or while DataSource is null during a rebind, there are no columns to
            // size.
            if (dataGridView1.Columns.Count == 0)
            {
                return;
            }
            int tTotalWidth = dataGridView1.ClientRectangle.Width;
            if (dataGridView1.VerticalScrollbarVisible)
            {
                tTotalWidth -= SystemInformation.VerticalScrollBarWidth;
            }

            tTotalWidth -= 1;

            dataGridView1.RowHeadersWidth = tTotalWidth / 4;
            dataGridView1.Columns[0].Width = (tTotalWidth * 3) / 8;
            dataGridView1.Columns[1].Width = (tTotalWidth * 3) / 8;
            dataGridView1.Columns[0].HeaderText = cCol1label;
            dataGridView1.Columns[1].HeaderText = cCol2label;
        }

        /// <summary>
        /// Rebuilds the single curve from scratch each time from the display-unit properties, so
        /// the chart shows what the grid shows.
        /// </summary>
        private void UpdateChart()
        {
            GraphPane tGraphPane = zedGraphControl1.GraphPane;

            LineItem tMyCurve = null;
            tGraphPane.CurveList.Clear();

            tGraphPane.Title.Text = cLabel;
            tGraphPane.XAxis.Title.Text = cXAxisLabel;
            tGraphPane.YAxis.Title.Text = cYAxisLabel;

            PointPairList tPointPairList = new PointPairList();

            foreach (TableValuePair tTableValuePair in cDataPairSet.cDataValues)
            {
                if (cSwapAxes)
                {
                    tPointPairList.Add(tTableValuePair.ValueAtPosition, tTableValuePair.Position);
                }
                else
                {
                    tPointPairList.Add(tTableValuePair.Position, tTableValuePair.ValueAtPosition);
                }
            }

            tMyCurve = tGraphPane.AddCurve(cLabel, tPointPairList, Color.Blue, SymbolType.Triangle);
            tMyCurve.Symbol.Fill.Color = Color.YellowGreen;
            tMyCurve.Symbol.Size = 10;
            tMyCurve.Line.Width = 2;
            // With fewer than two points only the symbol is drawn.
            if (tPointPairList.Count < 2)
            {
                tMyCurve.Line.IsVisible = false;
            }
            tGraphPane.XAxis.MajorGrid.IsVisible = true;
            tGraphPane.YAxis.MajorGrid.IsVisible = true;
            tGraphPane.XAxis.MajorGrid.Color = Color.Black;
            tGraphPane.YAxis.MajorGrid.Color = Color.Black;
            zedGraphControl1.MasterPane.IsAntiAlias = true;

            // AxisChange rescales the axes to the new points before Invalidate repaints.
            zedGraphControl1.AxisChange();
            zedGraphControl1.Invalidate();
        }

        /// <summary>
        /// Returns the row of a single selected row, or of a single selected cell; no selection or
        /// several selected cells give -1.
        /// </summary>
        private int SelectedRow()
        {
            if (dataGridView1.SelectedRows.Count == 1)
            {
                return dataGridView1.SelectedRows[0].Index;
            }
            else if (dataGridView1.SelectedCells.Count == 1)
            {
                return dataGridView1.SelectedCells[0].RowIndex;
            }
            return -1;
        }

        /// <summary>
        /// Remove is offered only when SelectedRow finds a row; Add stays enabled either way.
        /// </summary>
        private void valueToolStripMenuItem_DropDownOpened(object sender, EventArgs e)
        {
            removeToolStripMenuItem.Enabled = SelectedRow() >= 0;
        }

        /// <summary>
        /// Appends when there is no usable selection, the last row is selected, or fewer than two
        /// pairs exist; otherwise inserts halfway between the selected row and the next. All
        /// numbers here are in display units.
        /// </summary>
        private void addToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int tRow = SelectedRow();
            if (tRow < 0 || tRow >= cDataPairSet.cDataValues.Count() - 1 || cDataPairSet.cDataValues.Count() < 2)
            {
                TableValuePair tTableValuePair = new TableValuePair();
                tTableValuePair.Position = 10.0;
                tTableValuePair.ValueAtPosition = 0.0;

                // Extends by the last step: positions 10 and 20 with values 5 and 8 give a new
                // pair at 30 with value 11.
                if (cDataPairSet.cDataValues.Count > 1)
                {
                    double tPositionSpan = cDataPairSet.cDataValues[cDataPairSet.cDataValues.Count - 1].Position -
                        cDataPairSet.cDataValues[cDataPairSet.cDataValues.Count - 2].Position;
                    tTableValuePair.Position = cDataPairSet.cDataValues[cDataPairSet.cDataValues.Count - 1].Position + tPositionSpan;

                    double tValueSpan = cDataPairSet.cDataValues[cDataPairSet.cDataValues.Count - 1].ValueAtPosition -
                        cDataPairSet.cDataValues[cDataPairSet.cDataValues.Count - 2].ValueAtPosition;
                    tTableValuePair.ValueAtPosition = cDataPairSet.cDataValues[cDataPairSet.cDataValues.Count - 1].ValueAtPosition + tValueSpan;
                }
                else if (cDataPairSet.cDataValues.Count > 0)
                {
                    // With one pair the new one sits 10 further on with the same value; with none
                    // it keeps the position 10 and value 0 set above.
                    tTableValuePair.Position = cDataPairSet.cDataValues[cDataPairSet.cDataValues.Count - 1].Position + 10.0;
                    tTableValuePair.ValueAtPosition = cDataPairSet.cDataValues[cDataPairSet.cDataValues.Count - 1].ValueAtPosition;
                }

                // The pair is added at the end and sorting places it; its position is at least the
                // last one's, so it stays last.
                cDataPairSet.cDataValues.Add(tTableValuePair);
                // EndEdit commits any cell still being edited before the list is sorted and
                // rebound.
                dataGridView1.EndEdit();
                cDataPairSet.SortData();
                // A List<T> raises no change events, so the grid shows the new order only after
                // its DataSource is cleared and set again; rebinding regenerates the columns,
                // hence the SetColumnWidths call.
                dataGridView1.DataSource = null;
                dataGridView1.Refresh();
                dataGridView1.DataSource = cDataPairSet.cDataValues;
                dataGridView1.Refresh();
                SetColumnWidths();
                UpdateChart();
                dataGridView1.ClearSelection();
                // Scrolling and selecting can throw for rows the grid cannot show; a failure is
                // logged and the pair stays added.
                try
                {
                    dataGridView1.FirstDisplayedScrollingRowIndex = cDataPairSet.cDataValues.Count - 1;
                }
                catch (Exception exc) { OBRAVOMain.LogException(exc); }

                try
                {
                    dataGridView1.Rows[cDataPairSet.cDataValues.Count - 1].Selected = true;
                }
                catch (Exception exc) { OBRAVOMain.LogException(exc); }
            }
            else
            {
                TableValuePair tTableValuePair = new TableValuePair();
                tTableValuePair.Position = 10.0;
                tTableValuePair.ValueAtPosition = 0.0;

                // Midpoint of the selected row and the next: rows (10, 5) and (20, 8) give (15,
                // 6.5), which sorts to tRow + 1 and is scrolled to and selected there.
                double tPositionSpan = cDataPairSet.cDataValues[tRow + 1].Position - cDataPairSet.cDataValues[tRow].Position;
                tTableValuePair.Position = cDataPairSet.cDataValues[tRow].Position + tPositionSpan / 2.0;

                double tValueSpan = cDataPairSet.cDataValues[tRow + 1].ValueAtPosition - cDataPairSet.cDataValues[tRow].ValueAtPosition;
                tTableValuePair.ValueAtPosition = cDataPairSet.cDataValues[tRow].ValueAtPosition + tValueSpan / 2.0;



                cDataPairSet.cDataValues.Add(tTableValuePair);
                dataGridView1.EndEdit();
                cDataPairSet.SortData();
                dataGridView1.DataSource = null;
                dataGridView1.Refresh();
                dataGridView1.DataSource = cDataPairSet.cDataValues;
                dataGridView1.Refresh();
                SetColumnWidths();
                UpdateChart();
                dataGridView1.ClearSelection();
                try
                {
                    dataGridView1.FirstDisplayedScrollingRowIndex = tRow + 1;
                }
                catch (Exception exc) { OBRAVOMain.LogException(exc); }

                try
                {
                    dataGridView1.Rows[tRow + 1].Selected = true;
                }
                catch (Exception exc) { OBRAVOMain.LogException(exc); }

            }
        }

        /// <summary>
        /// Commit, sort, rebind, resize and redraw; remove and import reuse this to refresh after
        /// changing the list.
        /// </summary>
        private void sortToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataGridView1.EndEdit();
            cDataPairSet.SortData();
            dataGridView1.DataSource = null;
            dataGridView1.Refresh();
            dataGridView1.DataSource = cDataPairSet.cDataValues;
            dataGridView1.Refresh();
            SetColumnWidths();
            UpdateChart();
        }

        private void dataGridView1_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            try
            {
                Convert.ToDouble(e.FormattedValue);
            }
            catch
            {
                dataGridView1.Rows[e.RowIndex].ErrorText = "Enter Numeric Value";
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Clears the error left by a rejected entry and redraws; the list is not re-sorted here,
        /// so an edited position can leave rows out of order until Sort, Add, Remove or Import
        /// runs.
        /// </summary>
        private void dataGridView1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            dataGridView1.Rows[e.RowIndex].ErrorText = string.Empty;
            UpdateChart();
        }

        /// <summary>
        /// A row outside the list is ignored; the refresh runs either way.
        /// </summary>
        private void removeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int tRow = SelectedRow();
            if (tRow >= 0 && tRow < cDataPairSet.cDataValues.Count)
            {
                cDataPairSet.cDataValues.RemoveAt(tRow);
            }
            sortToolStripMenuItem_Click(sender, e);
        }

        /// <summary>
        /// Edits are already in cDataPairSet; Save and Cancel only set the result the form returns
        /// and close it.
        /// </summary>
        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void cancelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Reads lines of exactly two invariant-culture numbers as display-unit position and value;
        /// other lines, such as a header, are skipped, and an empty file leaves an empty table. The
        /// folder is shared with export under the same registry value and starts in the user's
        /// documents folder.
        /// </summary>
        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog tOpenFileDialog = new OpenFileDialog();
            tOpenFileDialog.Filter = "Data source|*.csv";
            tOpenFileDialog.Title = "Select Data Sourse";

            string tRegistryKeyLocation = OBRAVOMain.cRegistryBase + @"DataTables";
            string tRegistryValueName = @"LastCSV";
            OBRAVOMain.PPLRegistry.RegistryKey tRegistryKey = OBRAVOMain.PPLRegistry.Registry.CurrentUser.OpenSubKey(tRegistryKeyLocation);
            if (tRegistryKey == null)
                tRegistryKey = OBRAVOMain.PPLRegistry.Registry.CurrentUser.CreateSubKey(tRegistryKeyLocation);
            tOpenFileDialog.InitialDirectory = tRegistryKey.GetValue(tRegistryValueName, Environment.GetFolderPath(Environment.SpecialFolder.Personal)).ToString();

            if (tOpenFileDialog.ShowDialog() == DialogResult.OK)
            {
                // Copy of the current rows, put back if reading throws.
                List<TableValuePair> tOldValues = new List<TableValuePair>(cDataPairSet.cDataValues);
                try
                {
                    // The table is cleared before reading; a read that throws puts back the rows
                    // held before and tells the user.
                    cDataPairSet.cDataValues.Clear();
                    using (StreamReader tStreamReader = new StreamReader(tOpenFileDialog.FileName))
                    {
                        string tRead = tStreamReader.ReadLine();
                        while (tRead != null)
                        {
                            string[] tTextValues = tRead.Split(',');
                            double tXValue, tYValue;
                            // A comma decimal separator would split a line into more than two
                            // fields, so such lines are skipped rather than misread.
                            if (tTextValues.Length == 2 &&
                                double.TryParse(tTextValues[0], NumberStyles.Float, CultureInfo.InvariantCulture, out tXValue) &&
                                double.TryParse(tTextValues[1], NumberStyles.Float, CultureInfo.InvariantCulture, out tYValue))
                            {
                                TableValuePair tTableValuePair = new TableValuePair();
                                // Set through the properties, so the file is read in the units the
                                // grid shows, matching what export writes.
                                tTableValuePair.Position = tXValue;
                                tTableValuePair.ValueAtPosition = tYValue;
                                cDataPairSet.cDataValues.Add(tTableValuePair);
                            }
                            tRead = tStreamReader.ReadLine();
                        }
                    }
                }
                catch (Exception exc)
                {
                    cDataPairSet.cDataValues.Clear();
                    cDataPairSet.cDataValues.AddRange(tOldValues);
                    OBRAVOMessageBox.Show("Error importing table \"" + cLabel + "\" from \"" + tOpenFileDialog.FileName + "\".  " + exc.Message);
                }
                // The folder of the chosen file is stored even when the import failed.
                tRegistryKey = null;
                GC.Collect();
                GC.WaitForPendingFinalizers();
                tRegistryKey = OBRAVOMain.PPLRegistry.Registry.CurrentUser.CreateSubKey(tRegistryKeyLocation);
                tRegistryKey.SetValue(tRegistryValueName, Path.GetDirectoryName(tOpenFileDialog.FileName));
            }
            // Runs even when the dialog was cancelled, re-sorting and redrawing the unchanged
            // table.
            sortToolStripMenuItem_Click(sender, e);
        }

        /// <summary>
        /// Writes one "position,value" line per pair in display units and the invariant culture,
        /// with no header, so Import can read the file back. The folder is remembered whether or
        /// not the write succeeded.
        /// </summary>
        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog tSaveFileDialog = new SaveFileDialog();
            tSaveFileDialog.Filter = "Data source|*.csv";
            tSaveFileDialog.Title = "Export To";

            string tRegistryKeyLocation = OBRAVOMain.cRegistryBase + @"DataTables";
            string tRegistryValueName = @"LastCSV";
            OBRAVOMain.PPLRegistry.RegistryKey tRegistryKey = OBRAVOMain.PPLRegistry.Registry.CurrentUser.OpenSubKey(tRegistryKeyLocation);
            if (tRegistryKey == null)
                tRegistryKey = OBRAVOMain.PPLRegistry.Registry.CurrentUser.CreateSubKey(tRegistryKeyLocation);
            tSaveFileDialog.InitialDirectory = tRegistryKey.GetValue(tRegistryValueName, Environment.GetFolderPath(Environment.SpecialFolder.Personal)).ToString();

            if (tSaveFileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    using (StreamWriter tStreamWriter = new StreamWriter(tSaveFileDialog.FileName))
                    {
                        foreach (TableValuePair tTableValuePair in cDataPairSet.cDataValues)
                        {
                            tStreamWriter.WriteLine(tTableValuePair.Position.ToString(CultureInfo.InvariantCulture) + "," + tTableValuePair.ValueAtPosition.ToString(CultureInfo.InvariantCulture));
                        }
                        tStreamWriter.Flush();
                    }
                    OBRAVOMessageBox.Show("Table \"" + cLabel + "\" exported to \"" + tSaveFileDialog.FileName + "\"");
                }
                catch (Exception exc)
                {
                    OBRAVOMessageBox.Show("Error exporting table \"" + cLabel + "\" to \"" + tSaveFileDialog.FileName + "\".  " + exc.Message);
                }

                tRegistryKey = null;
                GC.Collect();
                GC.WaitForPendingFinalizers();
                tRegistryKey = OBRAVOMain.PPLRegistry.Registry.CurrentUser.CreateSubKey(tRegistryKeyLocation);
                tRegistryKey.SetValue(tRegistryValueName, Path.GetDirectoryName(tSaveFileDialog.FileName));
            }

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: the grid, with the File and Value menus above it, in the left panel
        /// of a split container, and the chart in the right. The grid's validation, end-edit and
        /// resize handlers and the form's Load handler are wired here; RowPostPaint is wired in the
        /// constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TableDataPairEdit));
            this.splitContainer1 = new SplitContainer();
            this.dataGridView1 = new PairEditDataGridView();
            this.menuStrip1 = new MenuStrip();
            this.fileToolStripMenuItem = new ToolStripMenuItem();
            this.saveToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem1 = new ToolStripSeparator();
            this.cancelToolStripMenuItem = new ToolStripMenuItem();
            this.valueToolStripMenuItem = new ToolStripMenuItem();
            this.addToolStripMenuItem = new ToolStripMenuItem();
            this.removeToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem3 = new ToolStripSeparator();
            this.sortToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem2 = new ToolStripSeparator();
            this.importToolStripMenuItem = new ToolStripMenuItem();
            this.exportToolStripMenuItem = new ToolStripMenuItem();
            this.zedGraphControl1 = new ZedGraphControl();
            ((ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Location = new Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.dataGridView1);
            this.splitContainer1.Panel1.Controls.Add(this.menuStrip1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.zedGraphControl1);
            this.splitContainer1.Size = new Size(795, 429);
            this.splitContainer1.SplitterDistance = 263;
            this.splitContainer1.TabIndex = 1;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Dock = DockStyle.Fill;
            this.dataGridView1.Location = new Point(0, 24);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new Size(263, 405);
            this.dataGridView1.TabIndex = 0;
            this.dataGridView1.CellEndEdit += new DataGridViewCellEventHandler(this.dataGridView1_CellEndEdit);
            this.dataGridView1.CellValidating += new DataGridViewCellValidatingEventHandler(this.dataGridView1_CellValidating);
            this.dataGridView1.SizeChanged += new EventHandler(this.dataGridView1_SizeChanged);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.valueToolStripMenuItem});
            this.menuStrip1.Location = new Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new Size(263, 24);
            this.menuStrip1.TabIndex = 1;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.saveToolStripMenuItem,
            this.toolStripMenuItem1,
            this.cancelToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new Size(37, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Size = new Size(110, 22);
            this.saveToolStripMenuItem.Text = "Save";
            this.saveToolStripMenuItem.Click += new EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new Size(107, 6);
            // 
            // cancelToolStripMenuItem
            // 
            this.cancelToolStripMenuItem.Name = "cancelToolStripMenuItem";
            this.cancelToolStripMenuItem.Size = new Size(110, 22);
            this.cancelToolStripMenuItem.Text = "Cancel";
            this.cancelToolStripMenuItem.Click += new EventHandler(this.cancelToolStripMenuItem_Click);
            // 
            // valueToolStripMenuItem
            // 
            this.valueToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.addToolStripMenuItem,
            this.removeToolStripMenuItem,
            this.toolStripMenuItem3,
            this.sortToolStripMenuItem,
            this.toolStripMenuItem2,
            this.importToolStripMenuItem,
            this.exportToolStripMenuItem});
            this.valueToolStripMenuItem.Name = "valueToolStripMenuItem";
            this.valueToolStripMenuItem.Size = new Size(48, 20);
            this.valueToolStripMenuItem.Text = "&Value";
            this.valueToolStripMenuItem.DropDownOpened += new EventHandler(this.valueToolStripMenuItem_DropDownOpened);
            // 
            // addToolStripMenuItem
            // 
            this.addToolStripMenuItem.Name = "addToolStripMenuItem";
            this.addToolStripMenuItem.Size = new Size(117, 22);
            this.addToolStripMenuItem.Text = "&Add";
            this.addToolStripMenuItem.Click += new EventHandler(this.addToolStripMenuItem_Click);
            // 
            // removeToolStripMenuItem
            // 
            this.removeToolStripMenuItem.Name = "removeToolStripMenuItem";
            this.removeToolStripMenuItem.Size = new Size(117, 22);
            this.removeToolStripMenuItem.Text = "&Remove";
            this.removeToolStripMenuItem.Click += new EventHandler(this.removeToolStripMenuItem_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new Size(114, 6);
            // 
            // sortToolStripMenuItem
            // 
            this.sortToolStripMenuItem.Name = "sortToolStripMenuItem";
            this.sortToolStripMenuItem.Size = new Size(117, 22);
            this.sortToolStripMenuItem.Text = "&Sort";
            this.sortToolStripMenuItem.Click += new EventHandler(this.sortToolStripMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new Size(114, 6);
            // 
            // importToolStripMenuItem
            // 
            this.importToolStripMenuItem.Name = "importToolStripMenuItem";
            this.importToolStripMenuItem.Size = new Size(117, 22);
            this.importToolStripMenuItem.Text = "&Import";
            this.importToolStripMenuItem.Click += new EventHandler(this.importToolStripMenuItem_Click);
            // 
            // exportToolStripMenuItem
            // 
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            this.exportToolStripMenuItem.Size = new Size(117, 22);
            this.exportToolStripMenuItem.Text = "E&xport";
            this.exportToolStripMenuItem.Click += new EventHandler(this.exportToolStripMenuItem_Click);
            // 
            // zedGraphControl1
            // 
            this.zedGraphControl1.Dock = DockStyle.Fill;
            this.zedGraphControl1.Location = new Point(0, 0);
            this.zedGraphControl1.Name = "zedGraphControl1";
            this.zedGraphControl1.ScrollGrace = 0D;
            this.zedGraphControl1.ScrollMaxX = 0D;
            this.zedGraphControl1.ScrollMaxY = 0D;
            this.zedGraphControl1.ScrollMaxY2 = 0D;
            this.zedGraphControl1.ScrollMinX = 0D;
            this.zedGraphControl1.ScrollMinY = 0D;
            this.zedGraphControl1.ScrollMinY2 = 0D;
            this.zedGraphControl1.Size = new Size(528, 429);
            this.zedGraphControl1.TabIndex = 0;
            // 
            // TableDataPairEdit
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(795, 429);
            this.Controls.Add(this.splitContainer1);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TableDataPairEdit";
            this.ShowInTaskbar = false;
            this.Text = "Pair Edit";
            this.Load += new EventHandler(this.Form1_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((ISupportInitialize)(this.dataGridView1)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
