/*
 * Shows one pole's capacity results as a grid of read-only text boxes, with a status bar beneath,
 * and can export that grid as text, numbers, a PNG file or a clipboard image.
 * ShowPoleCapacityUtilization is the main entry: it restyles the controls, fills each row from the
 * PoleLoadInfo, colors each percent cell by bands around the analysis threshold, and then calls
 * the resize handler and SetHeatMapStatus. The Load handler must run first, because it records
 * each child's layout in cControls and the resize handler only scales what was recorded.
 * ClipboardText, GetCapacitySummaryData and GetBitmap all read the displayed text back rather than
 * recomputing anything. CapProgressBar is the Label subclass behind the status bar.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;
using System.Windows.Forms;

namespace LanlaNex
{
    public partial class PoleCapacitySummary : UserControl
    {
        /// <summary>
        /// Main window reference taken by the constructor; ShowPoleCapacityUtilization asks it for
        /// the main structure, and SetHeatMapStatus reads its heat map through it.
        /// </summary>
        private OBRAVOMain cOBRAVOMain;
        public const double cMaxDisplayedPercent = 2;
        public const bool cLimitMaxDisplayedPercent = false;
        /// <summary>
        /// Layout snapshot of every child control, filled once by PoleCapacitySummary_Load and used
        /// by PoleCapacitySummary_Resize as the base size for proportional scaling.
        /// </summary>
        private List<CtrlLocation> cControls = new List<CtrlLocation>();
        /// <summary>
        /// The main reference is stored before the designer builds the children, and
        /// ShowPoleCapacityUtilization dereferences it on its lattice check, so passing null fails
        /// there rather than here.
        /// </summary>
        public PoleCapacitySummary(OBRAVOMain pOBRAVOMain)
        {
            cOBRAVOMain = pOBRAVOMain;
            InitializeComponent();
        }

        /// <summary>
        /// One record per child control, holding the control and the location and size it had when
        /// the Load handler took its snapshot.
        /// </summary>
        public class CtrlLocation
        {
            public Control cCtrl;
            public PointF cPoint;
            public SizeF cSize;
        }

        /// <summary>
        /// Converts radians to degrees, rounds to one decimal place, then wraps the value into 0 to
        /// 360. For example, -π/2 gives -90.0, which becomes 270.0°. Because rounding happens
        /// before wrapping, 359.96° rounds to 360.0 and then wraps to 0.0°.
        /// </summary>
        private string FormatAngle(double pRadians)
        {
            double lAngle = Math.Round(180 * pRadians / Math.PI, 1);
            // Repeated adding and subtracting handle inputs that are several turns out of range. A
            // NaN input fails both comparisons and passes through unchanged.
            while (lAngle < 0)
                lAngle += 360;
            while (lAngle >= 360)
                lAngle -= 360;

            // The degree sign is appended here, and Numeric strips it again when the text is read
            // back.
            return lAngle.ToString("0.0") + "°";
        }

        /// <summary>
        /// Builds a plain-text report from whatever the boxes currently show, in this order:
        /// moments, the maximum row, the groundline row, the buckling row, then the status bar
        /// text. Unit suffixes and degree signs are copied exactly as displayed, so the report
        /// matches the last ShowPoleCapacityUtilization call.
        /// </summary>
        public string ClipboardText
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("Groundline Moment = "+MomentAtGL.Text);
                sb.AppendLine("Maximum Moment = "+MomentAtMCU.Text);
                sb.AppendLine("");
                sb.AppendLine("Maximum Capacity Utilization");
                // Writes a 32-character dash rule under each section heading.
                sb.AppendLine(new string('-',32));
                sb.AppendLine("Percent = " + PercentAtMCU.Text);
                sb.AppendLine("Height = " + HeightOfMCU.Text);
                sb.AppendLine("Wind Angle = " + WindAngleOfMaxMCU.Text);
                sb.AppendLine("Load Angle = " + LoadAngleAtMCU.Text);
                sb.AppendLine("");
                sb.AppendLine("Groundline");
                sb.AppendLine(new string('-',32));
                sb.AppendLine("Percent = " + PercentAtGL.Text);
                sb.AppendLine("Height = " + HeightOfMaxLoadAtGL.Text);
                sb.AppendLine("Wind Angle = " + WindAngleOfMaxLoadAtGL.Text);
                sb.AppendLine("Load Angle = " + LoadAngleAtGL.Text);
                sb.AppendLine("");
                sb.AppendLine("Buckling");
                sb.AppendLine(new string('-',32));
                sb.AppendLine("Percent = " + PercentVerticalLoad.Text);
                sb.AppendLine("Column Height = " + BucklingColumnHeight.Text);
                sb.AppendLine("Wind Angle = " + WindAngleOfMaxVerticalLoad.Text);
                // The load-angle line is written only when that box has text.
                // ShowPoleCapacityUtilization empties the box with ResetText in its non-uplift
                // branch, so that line is usually left out.
                if(LoadAngleOfMaxVerticalLoad.Text!=string.Empty)
                    sb.AppendLine("Load Angle = "+LoadAngleOfMaxVerticalLoad.Text);
                sb.AppendLine("");
                sb.AppendLine(new string('-',32));
                sb.AppendLine(GuyWireStatus.Text);
                return sb.ToString();
            }
        }

        /// <summary>
        /// Puts ClipboardText on the clipboard. Any exception from the clipboard call is logged
        /// instead of being passed to the caller.
        /// </summary>
        public void SaveDataToClipboard()
        {
            try
            {
                Clipboard.SetText(this.ClipboardText);
            }
            catch (Exception e)
            {
                OBRAVOMain.LogException(e);
            }
        }

        /// <summary>
        /// Numeric snapshot of the summary grid. Fields whose box text cannot be parsed hold NaN.
        /// PercentAllowableGuyTension is a percent rather than a fraction.
        /// </summary>
        public class CapacitySummaryData
        {
            public double MomentAtGL { get; set; }
            public double MomentAtMCU { get; set; }
            public double PercentAtMCU { get; set; }
            public double HeightOfMCU { get; set; }
            public double WindAngleOfMaxMCU { get; set; }
            public double LoadAngleAtMCU { get; set; }
            public double PercentAtGL { get; set; }
            public double HeightOfMaxLoadAtGL { get; set; }
            public double WindAngleOfMaxLoadAtGL { get; set; }
            public double LoadAngleAtGL { get; set; }
            public double PercentVerticalLoad { get; set; }
            public double BucklingColumnHeight { get; set; }
            public double WindAngleOfMaxVerticalLoad { get; set; }
            public double LoadAngleOfMaxVerticalLoad { get; set; }
            public double PercentAllowableGuyTension { get; set; }
            public string StatusSummary { get; set; }
        }

        /// <summary>
        /// Parses each displayed box back into a number with ValueOf rather than recomputing, so
        /// the values carry the display rounding, such as one decimal place on percents. Only the
        /// guy-tension figure comes directly from pPoleLoadInfo.
        /// </summary>
        public CapacitySummaryData GetCapacitySummaryData(PoleLoadInfo pPoleLoadInfo)
        {
            CapacitySummaryData oRetVal = new CapacitySummaryData();
            oRetVal.MomentAtGL = ValueOf(this.MomentAtGL.Text);
            oRetVal.MomentAtMCU = ValueOf(this.MomentAtMCU.Text);
            oRetVal.PercentAtMCU = ValueOf(this.PercentAtMCU.Text);
            oRetVal.HeightOfMCU = ValueOf(this.HeightOfMCU.Text);
            oRetVal.WindAngleOfMaxMCU = ValueOf(this.WindAngleOfMaxMCU.Text);
            oRetVal.LoadAngleAtMCU = ValueOf(this.LoadAngleAtMCU.Text);
            oRetVal.PercentAtGL = ValueOf(this.PercentAtGL.Text);
            oRetVal.HeightOfMaxLoadAtGL = ValueOf(this.HeightOfMaxLoadAtGL.Text);
            oRetVal.WindAngleOfMaxLoadAtGL = ValueOf(this.WindAngleOfMaxLoadAtGL.Text);
            oRetVal.LoadAngleAtGL = ValueOf(this.LoadAngleAtGL.Text);
            oRetVal.PercentVerticalLoad = ValueOf(this.PercentVerticalLoad.Text);
            oRetVal.BucklingColumnHeight = ValueOf(this.BucklingColumnHeight.Text);
            oRetVal.WindAngleOfMaxVerticalLoad = ValueOf(this.WindAngleOfMaxVerticalLoad.Text);
            oRetVal.LoadAngleOfMaxVerticalLoad = ValueOf(this.LoadAngleOfMaxVerticalLoad.Text);
            try
            {
                // With no load info there is no guy tension, and NaN marks it as unavailable.
                if (pPoleLoadInfo == null)
                {
                    oRetVal.PercentAllowableGuyTension = double.NaN;
                }
                else
                {
                    // The returned fraction is scaled to a percent below; for example, 0.85
                    // becomes 85.
                    oRetVal.PercentAllowableGuyTension = pPoleLoadInfo.PercentAllowableGuyTensionApplied();
                }
                // Skips the scaling for NaN. NaN times 100 would stay NaN anyway, so this check
                // only makes that case explicit.
                if (!double.IsNaN(oRetVal.PercentAllowableGuyTension))
                    oRetVal.PercentAllowableGuyTension *= 100;
            }
            catch
            {
                // Any exception from the load-info call also leaves the tension as NaN rather than
                // stopping the whole snapshot.
                oRetVal.PercentAllowableGuyTension = double.NaN;
            }
            // The status text is copied verbatim, including any "insufficient" prefix.
            oRetVal.StatusSummary = this.GuyWireStatus.Text;
            return oRetVal;
        }

        /// <summary>
        /// Keeps only digits, '.' and '-', drops trailing '-' characters, then parses what is left.
        /// For example, "1,234 ft-lb" becomes "1234-", then "1234", giving 1234. "-45.0°" gives
        /// -45.0, and "N/A" has no kept characters, so it returns NaN.
        /// </summary>
        private double ValueOf(
                string pSval)
        {
            try
            {
                // Blank or whitespace-only text counts as no value.
                pSval = pSval.Trim();
                if (pSval.Length == 0)
                    return double.NaN;

                string sUse = string.Empty;
                foreach (char c in pSval)
                {
                    // char.IsNumber accepts any Unicode numeric character, not only ASCII digits;
                    // each kept character is appended in its original order.
                    if (char.IsNumber(c))
                        sUse += c;
                    else if (c == '.')
                        sUse += c;
                    else if (c == '-')
                        sUse += c;
                }

                if (sUse.Length == 0)
                    return double.NaN;

                // Trailing dashes come from unit suffixes such as "ft-lb" and "N-m", and they
                // would make the parse fail. The length check above guarantees there is a last
                // character to test when the loop starts.
                while (sUse[sUse.Length - 1] == '-')
                    sUse = sUse.Substring(0, sUse.Length - 1);

                // TryParse uses the current culture, and any failure maps to NaN instead of
                // throwing.
                double rVal = double.NaN;
                if (!double.TryParse(sUse, out rVal))
                    return double.NaN;

                return rVal;
            }
            catch (Exception e)
            {
                OBRAVOMain.LogException(e);
            }

            return double.NaN;
        }
        /// <summary>
        /// Redraws the visible, non-empty child controls onto a new bitmap of about 320 by 210
        /// pixels, whatever size the control is on screen. Each control's bounds are stretched by
        /// separate X and Y factors. For example, at the design size of 304 by 181, X scales by
        /// about 1.053 and Y by about 1.160.
        /// </summary>
        public Bitmap GetBitmap()
        {
            float lXscale = (float)320.0 / this.ClientRectangle.Width;
            float lYscale = (float)210.0 / this.ClientRectangle.Height;
            // The rectangle is the client area times the scale factors, so it lands at the fixed
            // export size regardless of the current size.
            RectangleF lRectangle = new RectangleF(0, 0, this.ClientRectangle.Width * lXscale, this.ClientRectangle.Height * lYscale);
            // The caller owns the returned bitmap; SaveImage and SaveToClipboard dispose it with
            // using blocks.
            Bitmap oBmp = new Bitmap((int)lRectangle.Width, (int)lRectangle.Height);
            // Every control's text is drawn centered both ways, whatever alignment it has on
            // screen.
            var format = new StringFormat()
            {
                Alignment = StringAlignment.Center,
                LineAlignment = StringAlignment.Center
            };
            using (Graphics lGX = Graphics.FromImage(oBmp))
            {
                // Starts from a white page, so controls whose fill is skipped below appear white.
                lGX.FillRectangle(Brushes.White, lRectangle);
                foreach (Control c in this.Controls)
                {
                    // Empty or hidden controls are skipped. This keeps whichever of the
                    // overlapping groundline and shear boxes is hidden out of the image.
                    if (c.Text == string.Empty || !c.Visible)
                        continue;

                    RectangleF lRectSource = new RectangleF(c.Bounds.X * lXscale, c.Bounds.Y * lYscale, c.Bounds.Width * lXscale, c.Bounds.Height * lYscale);
                    // Controls sharing label5's background color, the caption color, are not
                    // filled, so only colored cells such as the threshold bands and the status bar
                    // keep a fill.
                    if (c.BackColor != this.label5.BackColor)
                        lGX.FillRectangle(new SolidBrush(c.BackColor), lRectSource);

                    // Every drawn control gets a dark-gray outline, whatever its on-screen border
                    // style.
                    lGX.DrawRectangle(Pens.DarkGray, lRectSource.X, lRectSource.Y, lRectSource.Width, lRectSource.Height);
                    // The font size is scaled by the X factor only; for example, an 8.25 point
                    // font becomes about 8.68 points at the design size.
                    Font lFont = new Font(c.Font.Name, c.Font.Size * lXscale, c.Font.Style, c.Font.Unit, c.Font.GdiCharSet, c.Font.GdiVerticalFont);
                    // Drawing follows the Controls collection order, so where bounds overlap,
                    // later controls paint over earlier ones.
                    lGX.DrawString(c.Text, lFont, new SolidBrush(c.ForeColor), lRectSource, format);
                }
            }
            return oBmp;

        }

        /// <summary>
        /// Renders the grid with GetBitmap and writes it as a PNG to pFname. A failure to delete an
        /// existing file is logged, and the save is still attempted. Any failure in rendering or
        /// saving is logged and not passed to the caller.
        /// </summary>
        public void SaveImage(
                string pFname)
        {
            try
            {
                using (Bitmap oBmp = this.GetBitmap())
                {
                    try
                    {
                        // Removes any existing file first; if this throws, the catch below only
                        // logs it.
                        OBRAVOMain.FileDelete(pFname);
                    }
                    catch (Exception e)
                    {
                        OBRAVOMain.LogException(e);
                    }
                    // The format is always PNG, whatever extension pFname has.
                    oBmp.Save(pFname, ImageFormat.Png);
                }
            }
            catch (Exception e)
            {
                OBRAVOMain.LogException(e);
            }
        }

        /// <summary>
        /// Copies the same rendered image as SaveImage to the clipboard, logging rather than
        /// passing on any failure. The local bitmap is disposed after the call returns.
        /// </summary>
        public void SaveToClipboard()
        {
            try
            {
                using (Bitmap oBmp = this.GetBitmap())
                {
                    Clipboard.SetImage(oBmp);
                }
            }
            catch (Exception e)
            {
                OBRAVOMain.LogException(e);
            }
        }

        /// <summary>
        /// Records every child's location and size once. Those stored values, not the current ones,
        /// are the base for all later resizing.
        /// </summary>
        private void PoleCapacitySummary_Load(object sender, EventArgs e)
        {
            // On any later Load, the existing snapshot is kept, so entries are not duplicated and
            // already-scaled positions do not replace the design positions.
            if (cControls.Count > 0)
                return;
            foreach (Control c in this.Controls)
            {
                CtrlLocation lLocation = new CtrlLocation();
                // The stored size comes from Width and Height, so it matches the bounds the resize
                // handler overwrites.
                lLocation.cPoint = c.Location;
                lLocation.cSize = new SizeF(c.Width, c.Height);
                lLocation.cCtrl = c;
                cControls.Add(lLocation);
            }
        }
        /// <summary>
        /// Recursively switches text boxes, labels and nested user controls between borderless flat
        /// styling and single-line borders. cStyle remembers the last flat flag; it starts at -1,
        /// so the first call always counts as a change. On a change, the whole tree under this
        /// control is restyled before pCtrl and its children are processed. CapProgressBar is a
        /// Label, so it takes the Label branch, and its FlatStyle decides whether
        /// DrawPrgressBarBorder draws.
        /// </summary>
        public void SetFlatStyle(bool pFlat, Control pCtrl)
        {
            // cStyle is updated before the nested call, so the nested call sees no change and does
            // not recurse into this block again.
            if (cStyle != (pFlat? 1:0))
            {
                cStyle = (pFlat? 1 : 0);
                SetFlatStyle(pFlat, this);
            }
            // TextBox is tested before Label and UserControl, and each control gets only the first
            // branch whose type matches.
            if (pCtrl is TextBox)
            {
                if (pFlat)
                    (pCtrl as TextBox).BorderStyle = BorderStyle.None;
                else
                    (pCtrl as TextBox).BorderStyle = BorderStyle.FixedSingle;
            }
            else if (pCtrl is Label)
            {
                if (pFlat)
                {
                    (pCtrl as Label).BorderStyle = BorderStyle.None;
                    (pCtrl as Label).FlatStyle = FlatStyle.Flat;
                }
                else
                {
                    (pCtrl as Label).BorderStyle = BorderStyle.FixedSingle;
                    (pCtrl as Label).FlatStyle = FlatStyle.Standard;
                }
            }
            else if (pCtrl is UserControl)
            {
                if (pFlat)
                    (pCtrl as UserControl).BorderStyle = BorderStyle.None;
                else
                    (pCtrl as UserControl).BorderStyle = BorderStyle.FixedSingle;
            }
            // Descends into every child after styling the current control, so nested containers
            // are covered too.
            foreach (Control c in pCtrl.Controls)
                SetFlatStyle(pFlat, c);
        }
        /// <summary>
        /// Sets the three row captions to match the analysis standard in use. The AS7000 flag gives
        /// Bending, Shear and Axial; otherwise the captions are Max, GL and Buckling. Null load
        /// info shows "--" in all three.
        /// </summary>
        public void SetLabels(PoleLoadInfo pPoleLoadInfo)
        {
            if (pPoleLoadInfo == null)
            {
                this.lblBS.Text = "--";
                this.lblGroundLine.Text = "--";
                this.lblVertical.Text = "--";
                return;
            }
            if (pPoleLoadInfo.AS7000)
            {
                this.lblBS.Text = "Bending";
                this.lblGroundLine.Text = "Shear";
                this.lblVertical.Text = "Axial";
            }
            else
            {
                this.lblBS.Text = "Max";
                this.lblGroundLine.Text = "GL";
                this.lblVertical.Text = "Buckling";
            }
        }

        /// <summary>
        /// Last flat flag applied by SetFlatStyle: 1 means flat, 0 means bordered, and -1 means not
        /// yet applied.
        /// </summary>
        private int cStyle = -1;

        /// <summary>
        /// Starts true to match the designer, where these items are visible; ItemsVisibleForLattice
        /// uses it to skip repeated calls with the same value.
        /// </summary>
        private bool cLatticeItemsVisible = true;
        /// <summary>
        /// Shows or hides every item except the maximum row's percent and wind angle, their column
        /// headers, the maximum-row caption, the status bar and the shear boxes, whose visibility
        /// is left alone. The cached flag makes a repeated call return without touching any
        /// control.
        /// </summary>
        private void ItemsVisibleForLattice(bool pVisible)
        {
            // An early return means a show request after a non-lattice run does not undo
            // visibility changes made elsewhere, such as the shear swap.
            // ShowPoleCapacityUtilization sets those boxes itself.
            if (this.cLatticeItemsVisible == pVisible)
                return;

            this.cLatticeItemsVisible = pVisible;
            label5.Visible = pVisible; // ("Groundline");
            label6.Visible = pVisible; // ("Max Cap Util");
            label3.Visible = pVisible; // ("Moment");

            this.MomentAtGL.Visible = pVisible; // ("Moment");
            this.MomentAtMCU.Visible = pVisible; // ("Moment");

            this.Label1.Visible = pVisible; // ("Height");
            this.Label4.Visible = pVisible; // (" Load Angle");
            this.HeightOfMCU.Visible = pVisible; // ("4");
            this.LoadAngleAtMCU.Visible = pVisible; // ("10");

            this.lblGroundLine.Visible = pVisible; //GL
            this.PercentAtGL.Visible = pVisible; // ("2");
            this.HeightOfMaxLoadAtGL.Visible = pVisible; // ("5");
            this.WindAngleOfMaxLoadAtGL.Visible = pVisible; // ("8");
            this.LoadAngleAtGL.Visible = pVisible; // ("11");

            this.lblVertical.Visible = pVisible; // ("Buckling");
            this.PercentVerticalLoad.Visible = pVisible; // ("3");
            this.BucklingColumnHeight.Visible = pVisible; // ("6");
            this.WindAngleOfMaxVerticalLoad.Visible = pVisible; // ("9")
            this.LoadAngleOfMaxVerticalLoad.Visible = pVisible;//("12")
        }
        /// <summary>
        /// Fills the grid from one analysis result. The lattice element-analysis case shows only
        /// the maximum percent and its wind angle. Null input disables the grid. Otherwise the
        /// steps are: status bar, maximum row, groundline row, vertical row, reconciling the
        /// groundline and maximum rows, and swapping the shear boxes in or out. It finishes by
        /// re-applying the scaled layout and mirroring the status to the heat map.
        /// </summary>
        public void ShowPoleCapacityUtilization(
                PoleLoadInfo    pPoleLoadInfo,
                bool            pFlat)
        {
            // Styling runs first on every call, including null input and the lattice case.
            SetFlatStyle(pFlat, this);
            short lLevel = 0; // 0=green, 1=yellow, 2=red, 3=pink

            // The type test also rules out null, so cLAC can be dereferenced inside this branch.
            if(pPoleLoadInfo is PoleLoadInfoFEM && cOBRAVOMain.GetMainStructure() is OBRAVOLatticeStructure)
            {
                ItemsVisibleForLattice(false);

                // In this mode the status bar shows a fixed label instead of the guy status.
                GuyWireStatus.Text = "Element Analysis";
                GuyWireStatus.BackColor = Color.SkyBlue;
                GuyWireStatus.ForeColor = Color.Black;

                // Get the percent
                if(pPoleLoadInfo.cLAC.cWindPressure==0)
                    WindAngleOfMaxMCU.Text = "N/A";
                else if (pPoleLoadInfo.cLAC.cOverrideWind)
                    WindAngleOfMaxMCU.Text = FormatAngle(pPoleLoadInfo.cLAC.cWindAngle);
                else
                    WindAngleOfMaxMCU.Text = FormatAngle(pPoleLoadInfo.worstAngle_MCU_WithGuys);

                // The text is rounded to three decimals of the fraction before scaling; for
                // example, 0.87654 becomes 0.877 and shows "87.7". The color bands below use the
                // unrounded value.
                double rLoad = pPoleLoadInfo.worstPercent_MCU_WithGuys;
                PercentAtMCU.Text = (Math.Round(rLoad,3)*100).ToString("0.0");
                // Bands are relative to the threshold percent. With a threshold of 100, values
                // above 100.05 are red, 99.95 to 100.05 is magenta, 80 up to 99.95 is yellow, and
                // anything lower is white. For example, 87.7 is yellow.
                if (rLoad * 100 > pPoleLoadInfo.cLAC.cPoleCapacityThreshhold + 0.05)
                {
                    PercentAtMCU.BackColor = Color.Red;
                    PercentAtMCU.ForeColor = Color.White;
                }
                else if (rLoad * 100 >= pPoleLoadInfo.cLAC.cPoleCapacityThreshhold - 0.05)
                {
                    PercentAtMCU.BackColor = Color.Magenta;
                    PercentAtMCU.ForeColor = Color.Black;
                }
                else if ((rLoad * 100) >= 0.8 * pPoleLoadInfo.cLAC.cPoleCapacityThreshhold)
                {
                    PercentAtMCU.BackColor = Color.Yellow;
                    PercentAtMCU.ForeColor = Color.Black;
                }
                else
                {
                    PercentAtMCU.BackColor = Color.White;
                    PercentAtMCU.ForeColor = Color.Black;
                }
                // This caption stays until a non-lattice call runs SetLabels.
                lblBS.Text = "Cap";
                // This return skips the resize and heat-map steps at the end of the method.
                return;
            }
            // Restores the items the lattice branch hid, and SetLabels replaces the "Cap" caption,
            // before the normal path fills them.
            ItemsVisibleForLattice(true);
            SetLabels(pPoleLoadInfo);
            lLevel = 0;
            lLevel = 0;

            // With no result, every box shows "- -" on light gray and is disabled. Nothing later
            // in this method re-enables them; that is done by EnableAll.
            if (pPoleLoadInfo == null)
            {
                DisableAll("- -");
                PoleCapacitySummary_Resize(this, new EventArgs());
                SetHeatMapStatus();
                return;
            }
            // Summary at the worst wind angle with guys. Its load fraction sets the "insufficient"
            // prefix on the status bar, and it may later be replaced by the groundline summary to
            // supply the maximum row's height and angle.
            PoleLoadInfo.LoadSummary lMCU_Summary = pPoleLoadInfo.MaximumCapacityUtilizationAtWindAngle(pPoleLoadInfo.worstAngle_MCU_WithGuys);
            // Set when the pole is overturned, and later forces the groundline percent red.
            bool lOverturned = false;

            // Set the GUYWIRESSTATUS
            if (pPoleLoadInfo.cLAC.Overturned(pPoleLoadInfo))
            {
                GuyWireStatus.Text = "Pole Overturned";
                GuyWireStatus.BackColor = Color.Red;
                GuyWireStatus.ForeColor = Color.White;
                lOverturned= true;
            }
            else if (pPoleLoadInfo.cLAC.PoleIsGuyed())
            {
                // Strut failure, the anchor states and the guy-wire states each get their own text
                // branch below.
                LoadAnalysisConstants.GUY_STATUS lGuyStatus = pPoleLoadInfo.cLAC.GetGuyStatus(pPoleLoadInfo);
                if (lGuyStatus == LoadAnalysisConstants.GUY_STATUS.STRUT_FAILURE)
                {
                    GuyWireStatus.Text = "Guy Strut Failure";
                    GuyWireStatus.BackColor = Color.Orange;
                    GuyWireStatus.ForeColor = Color.Black;
                }
                else if (lGuyStatus == LoadAnalysisConstants.GUY_STATUS.ANCHORS_NEAR_CAPACITY || lGuyStatus == LoadAnalysisConstants.GUY_STATUS.ANCHORS_AT_CAPACITY || lGuyStatus == LoadAnalysisConstants.GUY_STATUS.ANCHORS_INADEQUATE)
                {
                    // Load fractions are 1 at 100%, so anything above 1 means the pole is over
                    // capacity with the guys in place.
                    if (lMCU_Summary.cLoadPercent > 1)
                    {
                        GuyWireStatus.Text = "Guy sys insufficient / Anchors ";
                        GuyWireStatus.BackColor = Color.Red;
                        GuyWireStatus.ForeColor = Color.White;
                    }
                    else
                        GuyWireStatus.Text = "Anchors ";
                    // Adds a suffix to the prefix chosen above. For example, near capacity with a
                    // fraction of 1.2 gives "Guy sys insufficient / Anchors near capacity".
                    switch (lGuyStatus)
                    {
                        case LoadAnalysisConstants.GUY_STATUS.ANCHORS_INADEQUATE:
                            GuyWireStatus.Text += "inadequate";
                            GuyWireStatus.BackColor = Color.Red;
                            GuyWireStatus.ForeColor = Color.White;
                            break;
                        case LoadAnalysisConstants.GUY_STATUS.ANCHORS_NEAR_CAPACITY:
                            GuyWireStatus.Text += "near capacity";
                            GuyWireStatus.BackColor = Color.Yellow;
                            GuyWireStatus.ForeColor = Color.Black;
                            break;
                        case LoadAnalysisConstants.GUY_STATUS.ANCHORS_AT_CAPACITY:
                            GuyWireStatus.Text += "at capacity";
                            GuyWireStatus.BackColor = Color.Magenta;
                            GuyWireStatus.ForeColor = Color.Black;
                            break;
                    }
                    // The switch has just set its own colors, so the over-capacity red is applied
                    // again afterwards to win.
                    if (lMCU_Summary.cLoadPercent > 1)
                    {
                        GuyWireStatus.BackColor = Color.Red;
                        GuyWireStatus.ForeColor = Color.White;
                    }
                }
                else
                {
                    // Every guy status not handled above ends up here, and any value not named in
                    // the switch counts as adequate.
                    if (lMCU_Summary.cLoadPercent > 1)
                    {
                        GuyWireStatus.Text = "Guy system insufficient / Guys ";
                        GuyWireStatus.BackColor = Color.Red;
                        GuyWireStatus.ForeColor = Color.White;
                    }
                    else
                        GuyWireStatus.Text = "Guys are ";
                    switch (lGuyStatus)
                    {
                        case LoadAnalysisConstants.GUY_STATUS.GUY_WIRES_NEAR_CAPACITY:
                            GuyWireStatus.Text += "near capacity";
                            GuyWireStatus.BackColor = Color.Yellow;
                            GuyWireStatus.ForeColor = Color.Black;
                            break;
                        case LoadAnalysisConstants.GUY_STATUS.GUY_WIRES_AT_CAPACITY:
                            GuyWireStatus.Text += "at capacity";
                            GuyWireStatus.BackColor = Color.Magenta;
                            GuyWireStatus.ForeColor = Color.Black;
                            break;
                        case LoadAnalysisConstants.GUY_STATUS.GUY_WIRES_INADEQUATE:
                            GuyWireStatus.Text += "inadequate";
                            GuyWireStatus.BackColor = Color.Red;
                            GuyWireStatus.ForeColor = Color.White;
                            break;
                        // This case replaces the whole text instead of appending, so any
                        // "insufficient" prefix is dropped, although the red override below can
                        // still apply.
                        case LoadAnalysisConstants.GUY_STATUS.FAILED_TO_SOLVE:
                            GuyWireStatus.Text = "Failed to solve guying";
                            GuyWireStatus.BackColor = Color.Salmon;
                            GuyWireStatus.ForeColor = Color.Black;
                            break;
                        default:
                            GuyWireStatus.Text += "adequate";
                            GuyWireStatus.BackColor = Color.DarkGreen;
                            GuyWireStatus.ForeColor = Color.White;
                            break;
                    }
                    if (lMCU_Summary.cLoadPercent > 1)
                    {
                        GuyWireStatus.BackColor = Color.Red;
                        GuyWireStatus.ForeColor = Color.White;
                    }
                }
            }
            else
            {
                // Unguyed poles show plain white, whatever their utilization.
                GuyWireStatus.Text = "Unguyed";
                GuyWireStatus.BackColor = Color.White;
                GuyWireStatus.ForeColor = Color.Black;
            }

            // Zero wind pressure has no meaningful angle. An overridden wind shows the user's
            // angle, and otherwise the worst angle with guys is shown.
            if (pPoleLoadInfo.cLAC.cWindPressure == 0)
                WindAngleOfMaxMCU.Text = "N/A";
            else if (pPoleLoadInfo.cLAC.cOverrideWind)
                WindAngleOfMaxMCU.Text = FormatAngle(pPoleLoadInfo.cLAC.cWindAngle);
            else
                WindAngleOfMaxMCU.Text = FormatAngle(pPoleLoadInfo.worstAngle_MCU_WithGuys);

            // Get the percent
            double lMomentGL = pPoleLoadInfo.GLMoment(true).cFootLbs;

            // Capacity is read at a height of 0.01 instead of exactly 0, and the
            // moment-to-capacity ratio gives a groundline utilization fraction.
            double lCapacityGL = pPoleLoadInfo.BendingMomentCapacityAtHeight(0.01);
            double lCapacityUtilizationGL = lMomentGL / lCapacityGL;

            // The displayed groundline figure is the larger of the ratio above and the worst
            // groundline utilization with guys. For example, 0.72 and 0.75 give 0.75.
            double lPercentGuyed_GL = pPoleLoadInfo.worstPercent_GCU_WithGuys;
            double lPercentGuyed_MG = Math.Max(lCapacityUtilizationGL, lPercentGuyed_GL);

            // The height of maximum utilization sets where the maximum-row moment is taken.
            double lHeightMCU = pPoleLoadInfo.MaximumCapacityUtilization().cLoadHeight;

            double lMomentMCU = pPoleLoadInfo.PoleBendingMomentAtHeight(lHeightMCU, true).BendingMagnitude;
            // If the groundline total utilization is larger, it replaces the maximum-row value,
            // and its summary supplies the height and load angle shown.
            double lPercentGuyed_MCU = pPoleLoadInfo.CapacitySummaryMCU();
            PoleLoadInfo.LoadSummary lLoadSummary = pPoleLoadInfo.GroundlineTotalCapacityUtilization();
            if (lLoadSummary.cLoadPercent > lPercentGuyed_MCU)
            {
                lMCU_Summary = lLoadSummary;
                lPercentGuyed_MCU = lMCU_Summary.cLoadPercent;
            }

            // The shown percent is the larger of the groundline and maximum values, so this row
            // never shows less than the groundline figure. The colors below are chosen from
            // lPercentGuyed_MCU alone, not from this maximum.
            PercentAtMCU.Text = (Math.Round(Math.Max(lPercentGuyed_MG, lPercentGuyed_MCU), 3)*100).ToString("0.0");
            // Heights are converted from inches: 0.0254 m per inch, or divided by 12 for feet. For
            // example, 240 shows as "6.1 m" or "20.0 ft".
            if(OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.METRIC)
                HeightOfMCU.Text = (lMCU_Summary.cLoadHeight*0.0254).ToString("0.0") + " m";
            else
            {
                // Anything other than metric is expected to be English units, and the assertion
                // flags any other value before feet are used.
                OBRAVOMain.DebugAssert(OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.ENGLISH, "Assert Fails", "ShowPoleCapacityUtilization", 926);
                HeightOfMCU.Text = (lMCU_Summary.cLoadHeight/12).ToString("0.0") + " ft";
            }
            // The load angle from the chosen summary is formatted as degrees, like the wind
            // angles.
            LoadAngleAtMCU.Text = FormatAngle(lMCU_Summary.cLoadAngle);
            // Same threshold bands as the lattice branch.
            if (((lPercentGuyed_MCU) * 100) > pPoleLoadInfo.cLAC.cPoleCapacityThreshhold + 0.05)
            {
                PercentAtMCU.BackColor = Color.Red;
                PercentAtMCU.ForeColor = Color.White;
                lLevel = 2;
            }
            else if (((lPercentGuyed_MCU) * 100) >= pPoleLoadInfo.cLAC.cPoleCapacityThreshhold - 0.05)
            {
                PercentAtMCU.BackColor = Color.Magenta;
                PercentAtMCU.ForeColor = Color.Black;
                if(lLevel!=2) lLevel = 3;
            }
            else if (((lPercentGuyed_MCU) * 100) >= 0.8 * pPoleLoadInfo.cLAC.cPoleCapacityThreshhold)
            {
                PercentAtMCU.BackColor = Color.Yellow;
                PercentAtMCU.ForeColor = Color.Black;
                if(lLevel==0) lLevel = 1;
            }
            else
            {
                PercentAtMCU.BackColor = Color.White;
                PercentAtMCU.ForeColor = Color.Black;
            }

            // Moment Based Capacity
            if (Math.Abs(pPoleLoadInfo.worstAngle_GCU_WithGuys - pPoleLoadInfo.worstAngle_MCU_NoGuys) > 0.01)
            {
                // cLAC and cForces are shared by later calls on pPoleLoadInfo. They are saved here
                // and restored after the recomputation so the rest of the method sees the original
                // state.
                double ltWind = pPoleLoadInfo.cLAC.cWindAngle;
                ForcesAtWindAngles.BasicForces ltForces = pPoleLoadInfo.cForces;
                // Temporarily moves the analysis to the worst wind angle with guys, so the
                // maximum-utilization height and moment below are taken at that angle.
                pPoleLoadInfo.cLAC.cWindAngle = pPoleLoadInfo.worstAngle_MCU_WithGuys;
                // Only the exhaustive solver gets fresh forces for the new angle; other solvers
                // keep the current force list.
                if (pPoleLoadInfo.cLAC.SolverType == LoadAnalysisConstants.SOLVERTYPE.EXHAUSTIVE)
                {
                    ForcesAtWindAngles.BasicForces lForces = pPoleLoadInfo.cForcesAtWindAngles.ForceListAtWindAngleAndPressure(pPoleLoadInfo.cPole, pPoleLoadInfo.cLAC, pPoleLoadInfo.cLAC.cWindAngle, pPoleLoadInfo.cLAC.cWindPressure, false);
                    pPoleLoadInfo.cForces = lForces;
                }
                // Height and moment are recomputed under the temporary angle and forces; only the
                // moment is displayed below.
                lHeightMCU = pPoleLoadInfo.MaximumCapacityUtilization().cLoadHeight;
                lMomentMCU = pPoleLoadInfo.PoleBendingMomentAtHeight(lHeightMCU, true).BendingMagnitude;
                // Restoring both values must come after the recomputation, or later rows would use
                // the temporary angle and forces.
                pPoleLoadInfo.cLAC.cWindAngle = ltWind;
                pPoleLoadInfo.cForces = ltForces;
            }
            // The moment cells copy the colors of their percent cells, so each column pair looks
            // alike.
            MomentAtMCU.BackColor = PercentAtMCU.BackColor;
            MomentAtMCU.ForeColor = PercentAtMCU.ForeColor;
            // The "#,0" format rounds to a whole number and adds group separators; for example,
            // 12345.6 ft-lb shows as "12,346 ft-lb".
            if(OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.METRIC)
                MomentAtMCU.Text = OBRAVOGridModel.Attribute.FootPoundsToNewtonMeters(lMomentMCU).ToString("#,0") + " N-m";
            else
                MomentAtMCU.Text = lMomentMCU.ToString("#,0") + " ft-lb";

            // Fetched again because the lMCU_Summary reassignment above may refer to the earlier
            // object; only its load angle is used, since the percent is overwritten below.
            lLoadSummary = pPoleLoadInfo.GroundlineTotalCapacityUtilization();

            if (pPoleLoadInfo.cLAC.cWindPressure == 0)
                WindAngleOfMaxLoadAtGL.Text = "N/A";
            else if (pPoleLoadInfo.cLAC.cOverrideWind)
                WindAngleOfMaxLoadAtGL.Text = FormatAngle(pPoleLoadInfo.cLAC.cWindAngle);
            else
                WindAngleOfMaxLoadAtGL.Text = FormatAngle(pPoleLoadInfo.worstAngle_GCU_WithGuys);

            // The groundline percent is the combined value from above rather than this summary's
            // own percent.
            lLoadSummary.cLoadPercent = lPercentGuyed_MG;
            PercentAtGL.Text = (Math.Round(lLoadSummary.cLoadPercent, 3)*100).ToString("0.0");
            // The groundline row's height is fixed at zero; the reconciliation step below relies
            // on this.
            if (OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.METRIC)
                HeightOfMaxLoadAtGL.Text = "0.0 m";
            else
                HeightOfMaxLoadAtGL.Text = "0.0 ft";
            LoadAngleAtGL.Text = FormatAngle(lLoadSummary.cLoadAngle);
            // The non-short-circuit '|' still evaluates both sides; an overturned pole turns this
            // cell red whatever its percent.
            if (((lLoadSummary.cLoadPercent) * 100) > pPoleLoadInfo.cLAC.cPoleCapacityThreshhold+0.05 | lOverturned)
            {
                PercentAtGL.BackColor = Color.Red;
                PercentAtGL.ForeColor = Color.White;
                lLevel = 2;
            }
            else if (((lLoadSummary.cLoadPercent) * 100) >= pPoleLoadInfo.cLAC.cPoleCapacityThreshhold - 0.05)
            {
                PercentAtGL.BackColor = Color.Magenta;
                PercentAtGL.ForeColor = Color.Black;
                if (lLevel != 2) lLevel = 3;
            }
            else if ((lLoadSummary.cLoadPercent) * 100 >= 0.8 * pPoleLoadInfo.cLAC.cPoleCapacityThreshhold)
            {
                PercentAtGL.BackColor = Color.Yellow;
                PercentAtGL.ForeColor = Color.Black;
                if (lLevel == 0) lLevel = 1;
            }
            else
            {
                PercentAtGL.BackColor = Color.White;
                PercentAtGL.ForeColor = Color.Black;
            }

            // Mirrors the groundline percent cell's colors onto the groundline moment cell.
            MomentAtGL.BackColor = PercentAtGL.BackColor;
            MomentAtGL.ForeColor = PercentAtGL.ForeColor;
            if (OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.METRIC)
                MomentAtGL.Text = OBRAVOGridModel.Attribute.FootPoundsToNewtonMeters((double)lMomentGL).ToString("#,0") + " N-m";
            else
                MomentAtGL.Text = lMomentGL.ToString("#,0") + " ft-lb";


            // Vertical Load
            lLoadSummary = pPoleLoadInfo.VerticalCapacityUtilization();

            // Unlike the other rows, an overridden wind angle is not shown here; only zero
            // pressure gives "N/A".
            if (pPoleLoadInfo.cLAC.cWindPressure == 0)
                WindAngleOfMaxVerticalLoad.Text = "N/A";
            else
                WindAngleOfMaxVerticalLoad.Text = FormatAngle(pPoleLoadInfo.WorstWindAngleForVerticalLoad());
            // A negative vertical fraction means uplift. The row is captioned "Uplift" and shows
            // "N/A" on green. The height and load-angle boxes are not written in this branch, so
            // they keep their earlier text.
            if (lLoadSummary.cLoadPercent < 0)
            {
                PercentVerticalLoad.BackColor = Color.LightGreen;
                PercentVerticalLoad.ForeColor = Color.Black;
                lblVertical.Text = "Uplift";
                PercentVerticalLoad.Text = "N/A";
            }
            else
            {
                PercentVerticalLoad.BackColor = Color.White;
                PercentVerticalLoad.ForeColor = Color.Black;
                // Restores the caption in case an earlier call left it as "Uplift".
                if (pPoleLoadInfo.AS7000)
                    lblVertical.Text = "Axial";
                else
                    lblVertical.Text = "Buckling";
                // This percent is not rounded to three decimals first; the "0.0" format alone
                // rounds it, so 0.87654 shows "87.7".
                PercentVerticalLoad.Text = (lLoadSummary.cLoadPercent * 100).ToString("0.0");
                if (OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.METRIC)
                    BucklingColumnHeight.Text = (lLoadSummary.cLoadHeight*0.0254).ToString("0.0") + " m";
                else
                {
                    OBRAVOMain.DebugAssert(OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.ENGLISH, "Assert Fails", "ShowPoleCapacityUtilization", 1116);
                    BucklingColumnHeight.Text = (lLoadSummary.cLoadHeight/12).ToString("0.0") + " ft";
                }
                // Clears the load angle so ClipboardText leaves that line out.
                LoadAngleOfMaxVerticalLoad.ResetText();
                // Same threshold bands as the other rows.
                if (((lLoadSummary.cLoadPercent)*100) > pPoleLoadInfo.cLAC.cPoleCapacityThreshhold + 0.05)
                {
                    PercentVerticalLoad.BackColor = Color.Red;
                    PercentVerticalLoad.ForeColor = Color.White;
                    lLevel = 2;
                }
                else if (((lLoadSummary.cLoadPercent)*100) >= pPoleLoadInfo.cLAC.cPoleCapacityThreshhold - 0.05)
                {
                    PercentVerticalLoad.BackColor = Color.Magenta;
                    PercentVerticalLoad.ForeColor = Color.Black;
                    if (lLevel != 2) lLevel = 3;
                }
                else if (((lLoadSummary.cLoadPercent) * 100) >= 0.8 * pPoleLoadInfo.cLAC.cPoleCapacityThreshhold)
                {
                    PercentVerticalLoad.BackColor = Color.Yellow;
                    PercentVerticalLoad.ForeColor = Color.Black;
                    if (lLevel == 0) lLevel = 1;
                }
                else
                {
                    PercentVerticalLoad.BackColor = Color.White;
                    PercentVerticalLoad.ForeColor = Color.Black;
                }

            }

            // Parses the displayed texts back, with units and degree signs removed by Numeric. The
            // groundline height is always shown as zero, so this reconciliation applies when the
            // maximum height is also zero. Only the text is copied, not the colors. Parse failures
            // are logged.
            try
            {
                double rPercent_MCU = Convert.ToDouble(Numeric(PercentAtMCU.Text));
                double rPercent_GL = Convert.ToDouble(Numeric(PercentAtGL.Text));
                double rHeight_MCU = Convert.ToDouble(Numeric(HeightOfMCU.Text));
                double rHeight_GL = Convert.ToDouble(Numeric(HeightOfMaxLoadAtGL.Text));
                // Where both heights are at the groundline, show the larger percent in both places
                if (rHeight_MCU == 0 && rHeight_GL == 0)
                {
                    // Equal percents leave both texts as they are.
                    if (rPercent_MCU > rPercent_GL)
                        PercentAtGL.Text = PercentAtMCU.Text;
                    else if (rPercent_MCU < rPercent_GL)
                        PercentAtMCU.Text = PercentAtGL.Text;
                }
            }
            catch (Exception e)
            {
                OBRAVOMain.LogException(e);
            }

            // Shear Capacity
            if (pPoleLoadInfo.AS7000)
            {

                // Under AS7000, the shear row takes the place of the groundline row in the same
                // layout position, and the groundline boxes are hidden below.
                PoleLoadInfo.ShearLoadSummary lShear = pPoleLoadInfo.MaximumShearUtilization();
                // The shear wind angle is always formatted, with no zero-pressure "N/A" case.
                this.ShearWindAngle.Text = FormatAngle(lShear.cWindAngle);
                if (OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.METRIC)
                    this.ShearHeight.Text = (lShear.cLoadHeight * 0.0254).ToString("0.0") + " m";
                else
                {
                    OBRAVOMain.DebugAssert(OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.ENGLISH, "Assert Fails", "ShowPoleCapacityUtilization", 1172);
                    this.ShearHeight.Text = (lShear.cLoadHeight/12).ToString("0.0") + " ft";
                }
                this.ShearLoadAngle.Text = FormatAngle(lShear.cLoadAngle);
                // Shear shows two decimals, unlike the one decimal used in the other rows; for
                // example, 0.4567 shows "45.67".
                this.ShearPercent.Text = (lShear.cPercent * 100).ToString("0.00");
                // Same threshold bands as the other rows, applied to the shear fraction.
                if (((lShear.cPercent) * 100) > pPoleLoadInfo.cLAC.cPoleCapacityThreshhold+.05)
                {
                    this.ShearPercent.BackColor = Color.Red;
                    this.ShearPercent.ForeColor = Color.White;
                    lLevel = 2;
                }
                else if ((lShear.cPercent) * 100 >= pPoleLoadInfo.cLAC.cPoleCapacityThreshhold - .05)
                {
                    this.ShearPercent.BackColor = Color.Magenta;
                    this.ShearPercent.ForeColor = Color.Black;
                    if (lLevel != 2) lLevel = 3;
                }
                else if ((lShear.cPercent) * 100 >= 0.8 * pPoleLoadInfo.cLAC.cPoleCapacityThreshhold)
                {
                    this.ShearPercent.BackColor = Color.Yellow;
                    this.ShearPercent.ForeColor = Color.Black;
                    if (lLevel == 0) lLevel = 1;
                }
                else
                {
                    this.ShearPercent.BackColor = Color.White;
                    this.ShearPercent.ForeColor = Color.Black;
                }
                // The shear and groundline box sets share positions, so exactly one set is made
                // visible in each branch.
                this.ShearWindAngle.Visible = true;
                this.ShearHeight.Visible = true;
                this.ShearLoadAngle.Visible = true;
                this.ShearPercent.Visible = true;

                this.WindAngleOfMaxLoadAtGL.Visible = false;
                this.HeightOfMaxLoadAtGL.Visible = false;
                this.LoadAngleAtGL.Visible = false;
                this.PercentAtGL.Visible = false;

            }
            else
            {
                // Otherwise the groundline boxes return and the shear boxes are hidden.
                this.ShearWindAngle.Visible = false;
                this.ShearHeight.Visible = false;
                this.ShearLoadAngle.Visible = false;
                this.ShearPercent.Visible = false;

                this.WindAngleOfMaxLoadAtGL.Visible = true;
                this.HeightOfMaxLoadAtGL.Visible = true;
                this.LoadAngleAtGL.Visible = true;
                this.PercentAtGL.Visible = true;
            }


            // Re-applies the proportional layout from the snapshot before the status is mirrored
            // to the heat map.
            PoleCapacitySummary_Resize(this, new EventArgs());
            SetHeatMapStatus();
        }
        /// <summary>
        /// Copies the status bar's text and colors to the heat map's status bar, if the main window
        /// has one. Text and colors are copied separately, so calling this after every status
        /// change keeps the two in step.
        /// </summary>
        public void SetHeatMapStatus()
        {
            if (cOBRAVOMain.cHeatMap == null)
                return;
            cOBRAVOMain.cHeatMap.GuyWireStatus.BackColor = this.GuyWireStatus.BackColor;
            cOBRAVOMain.cHeatMap.GuyWireStatus.ForeColor = this.GuyWireStatus.ForeColor;
            cOBRAVOMain.cHeatMap.GuyWireStatus.Text = this.GuyWireStatus.Text;
        }
        /// <summary>
        /// Strips "ft", and turns '&gt;', 'm' and '°' into spaces before trimming. For example,
        /// "12.5 m" gives "12.5" and "45.0°" gives "45.0". Every 'm' in the text is removed this
        /// way, not only a unit suffix.
        /// </summary>
        private string Numeric(string pInput)
        {
            return pInput.Replace("ft", "").Replace('>', ' ').Replace('m', ' ').Replace('°', ' ').Trim();
        }
        /// <summary>
        /// Disables every child. Text boxes get "- -" on light gray whatever pMessage is, while
        /// pMessage goes only to the status bar. The status bar alone is re-enabled, and the heat
        /// map is updated to match.
        /// </summary>
        public void DisableAll(string pMessage)
        {
            foreach (Control c in this.Controls)
            {
                c.Enabled = false;
                if (c is TextBox)
                {
                    c.BackColor = Color.LightGray;
                    c.Text = "- -";
                }
            }
            this.GuyWireStatus.BackColor = Color.Yellow;
            this.GuyWireStatus.ForeColor= Color.Blue;
            this.GuyWireStatus.Text = pMessage;
            this.GuyWireStatus.Enabled = true;
            SetHeatMapStatus();
        }
        /// <summary>
        /// Re-enables every child and paints text-box backgrounds cyan, without changing their
        /// text. The status bar is reset to white and black and mirrored to the heat map.
        /// </summary>
        public void EnableAll()
        {
            foreach (Control c in this.Controls)
            {
                if (c is TextBox)
                    c.BackColor = Color.Cyan;
                c.Enabled = true;
            }
            this.GuyWireStatus.BackColor = Color.White;
            this.GuyWireStatus.ForeColor= Color.Black;
            this.GuyWireStatus.Enabled = true;
            SetHeatMapStatus();
        }

        /// <summary>
        /// Scales each recorded child by the ratio of the current size to the design size of 304 by
        /// 181 set in the designer. For example, at a width of 608, rx is 2, so a box at X 70 with
        /// width 52 moves to 140 and becomes 104 wide. Casts truncate, and fonts are not scaled.
        /// Before Load fills the snapshot, this does nothing.
        /// </summary>
        private void PoleCapacitySummary_Resize(object sender, EventArgs e)
        {
            double rx = (double)this.Width / 304;
            double ry = (double)this.Height / 181;
            foreach (CtrlLocation c in cControls)
            {
                c.cCtrl.Left = (int)(c.cPoint.X * rx);
                c.cCtrl.Top = (int)(c.cPoint.Y * ry);
                c.cCtrl.Width = (int)(c.cSize.Width * rx);
                c.cCtrl.Height = (int)(c.cSize.Height * ry);
            }
        }
    }
    public partial class PoleCapacitySummary : UserControl
    {
        /// <summary>
        /// A Label that paints fill blocks for Value out of Maximum behind its text, and draws a
        /// black border unless its FlatStyle is Flat. With Value at its default of 0, no blocks are
        /// drawn, so only the background, border and text show.
        /// </summary>
        public class CapProgressBar : Label
        {
            /// <summary>
            /// Raised from the Value setter, with the maximum and the new value, only when the
            /// stored value actually changes.
            /// </summary>
            public event ValueChanged ProgressValueChanged;
            public delegate void ValueChanged(int pMax, int pValue);

            /// <summary>
            /// Upper limits for the block width and block gap setters.
            /// </summary>
            private const int m_MaxBarWidth = 20;
            private const int m_MaxBarSpace = 10;
            private int m_Maximum = 100;
            private int m_Value = 0;
            private int m_ProgressBarBlockWidth = 6;
            private int m_ProgressBarBlockSpace = 1;
            private bool m_ProgressBarPercent = true;
            private bool m_ProgressBarMarginOffset = true;
            private SolidBrush m_ProgressBarFillBrush;
            /// <summary>
            /// Sets the base colors directly, bypassing the new BackColor and ForeColor properties
            /// and their Invalidate calls. AutoSize is kept off so the designer's fixed size holds.
            /// </summary>
            public CapProgressBar()
            {
                this.AutoSize = false;
                this.m_ProgressBarFillBrush = new SolidBrush(Color.Coral);
                base.BackColor = Color.White;
                base.ForeColor = Color.Blue;
                this.AutoSize = false;
                this.TextAlign = ContentAlignment.MiddleCenter;

            }
            /// <summary>
            /// Disposes the fill brush first; the finally block makes sure the base disposal still
            /// runs if that throws.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                try
                {
                    this.m_ProgressBarFillBrush.Dispose();
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
            /// <summary>
            /// The setter changes the existing brush's color instead of replacing the brush, and
            /// repaints only when the color differs.
            /// </summary>
            [Category("Custom")]
            [Description("Set/Get progress bar fill color.")]
            [DefaultValue(typeof(Color), "Coral")]
            public Color ProgressBarFillColor
            {
                get
                {
                    return this.m_ProgressBarFillBrush.Color;
                }
                set
                {
                    if (this.m_ProgressBarFillBrush.Color != value)
                    {
                        this.m_ProgressBarFillBrush.Color = value;
                        this.Invalidate();
                    }
                }
            }
            /// <summary>
            /// Clamps to 1 through 20; for example, 0 becomes 1 and 25 becomes 20. The comparison
            /// is against the raw value, so setting 25 again invalidates again.
            /// </summary>
            [Category("Custom")]
            [Description("Set/Get progress small bar width.")]
            [DefaultValue(6)]
            public int ProgressBarBlockWidth
            {
                get
                {
                    return this.m_ProgressBarBlockWidth;
                }
                set
                {
                    if (this.m_ProgressBarBlockWidth != value)
                    {
                        if (value < 1)
                        {
                            this.m_ProgressBarBlockWidth = 1;
                        }
                        else if (value > m_MaxBarWidth)
                        {
                            this.m_ProgressBarBlockWidth = m_MaxBarWidth;
                        }
                        else
                        {
                            this.m_ProgressBarBlockWidth = value;
                        }
                        this.Invalidate();
                    }
                }
            }
            /// <summary>
            /// Clamps the gap to 0 through 10. A gap of 0 makes the blocks touch, which gives a
            /// smooth bar.
            /// </summary>
            [Category("Custom")]
            [Description("Set/Get progress bar space width(smooth when 0).")]
            [DefaultValue(1)]
            public int ProgressBarBlockSpace
            {
                get
                {
                    return this.m_ProgressBarBlockSpace;
                }
                set
                {
                    if (this.m_ProgressBarBlockSpace != value)
                    {
                        if (value < 0)
                        {
                            this.m_ProgressBarBlockSpace = 0;
                        }
                        else if (value > m_MaxBarSpace)
                        {
                            this.m_ProgressBarBlockSpace = m_MaxBarSpace;
                        }
                        else
                        {
                            this.m_ProgressBarBlockSpace = value;
                        }
                        this.Invalidate();
                    }
                }
            }
            [Category("Custom")]
            [Description("Set/Get show percent text or not.")]
            [DefaultValue(true)]
            public bool ProgressBarPercent
            {
                get
                {
                    return this.m_ProgressBarPercent;
                }
                set
                {
                    if (this.m_ProgressBarPercent != value)
                    {
                        this.m_ProgressBarPercent = value;
                        this.Invalidate();
                    }
                }
            }
            [Category("Custom")]
            [Description("Set/Get if progress bar has margin offset.")]
            [DefaultValue(true)]
            public bool ProgressBarMarginOffset
            {
                get
                {
                    return this.m_ProgressBarMarginOffset;
                }
                set
                {
                    if (this.m_ProgressBarMarginOffset != value)
                    {
                        this.m_ProgressBarMarginOffset = value;
                        this.Invalidate();
                    }
                }
            }
            /// <summary>
            /// Hides the base property to add a repaint. Code that sets BackColor through a Control
            /// reference, such as DisableAll, uses the base property instead.
            /// </summary>
            [Category("Custom")]
            [Description("Set/Get progress bar background color.")]
            [DefaultValue(typeof(Color), "White")]
            public new Color BackColor
            {
                get
                {
                    return base.BackColor;
                }
                set
                {
                    if (base.BackColor != value)
                    {
                        base.BackColor = value;
                        this.Invalidate();
                    }
                }
            }
            [Category("Custom")]
            [Description("Set/Get progress bar text color.")]
            [DefaultValue(typeof(Color), "Blue")]
            public new Color ForeColor
            {
                get
                {
                    return base.ForeColor;
                }
                set
                {
                    if (base.ForeColor != value)
                    {
                        base.ForeColor = value;
                        this.Invalidate();
                    }
                }
            }
            /// <summary>
            /// Kept at 1 or more so the division in DrawProgressBar never divides by zero. A lower
            /// maximum pulls Value down, without raising the event or repainting.
            /// </summary>
            [Category("Custom")]
            [Description("Set/Get progress bar maximum value.")]
            [DefaultValue(100)]
            public int Maximum
            {
                get
                {
                    return this.m_Maximum;
                }
                set
                {
                    if (this.m_Maximum != value)
                    {
                        if (value < 1)
                        {
                            this.m_Maximum = 1;
                        }
                        else
                        {
                            this.m_Maximum = value;
                        }

                        if (this.m_Maximum < this.m_Value)
                        {
                            this.m_Value = this.m_Maximum;
                        }
                    }
                }
            }
            /// <summary>
            /// Clamps to 0 through Maximum; for example, 150 becomes 100 when Maximum is 100. The
            /// event is raised before the immediate repaint.
            /// </summary>
            [Category("Custom")]
            [Description("Set/Get progress bar current value.")]
            [DefaultValue(0)]
            public int Value
            {
                get
                {
                    return this.m_Value;
                }
                set
                {
                    int oldValue = this.m_Value;
                    if (value < 0)
                    {
                        this.m_Value = 0;
                    }
                    else if (value > this.m_Maximum)
                    {
                        this.m_Value = this.m_Maximum;
                    }
                    else
                    {
                        this.m_Value = value;
                    }
                    if (this.m_Value != oldValue)
                    {
                        if (ProgressValueChanged != null)
                            ProgressValueChanged(this.m_Maximum, this.m_Value);

                        this.Invalidate();
                        this.Update();
                    }
                }
            }
            /// <summary>
            /// The border and blocks are drawn first, and the base Label then draws its text over
            /// them.
            /// </summary>
            protected override void OnPaint(PaintEventArgs e)
            {
                DrawPrgressBarBorder(e.Graphics);
                DrawProgressBar(e.Graphics);
                base.OnPaint(e);
            }
            /// <summary>
            /// Both offsets are 0, but the drawing formulas still subtract them so a margin could
            /// be reserved.
            /// </summary>
            private int GetTopOffSet()
            {
                return 0;
            }
            private int GetLeftOffSet()
            {
                return 0;
            }
            /// <summary>
            /// Draws whole blocks up to the filled width, then a partial tail if the remaining edge
            /// is narrower than one block. Take a width of 291, block width 4 and gap 0, so the
            /// step is 4. At 50 of 100, the filled width is 145, which rounds down to 144, giving
            /// 36 blocks and no tail. At 100, 288 is filled by 72 blocks, and a 3-pixel tail
            /// finishes the bar.
            /// </summary>
            private void DrawProgressBar(Graphics g)
            {
                try
                {
                    decimal prog = (decimal)m_Value / (decimal)m_Maximum;
                    int width = (int)((decimal)(this.ClientRectangle.Width - this.GetLeftOffSet() * 2) * prog);
                    int space = m_ProgressBarBlockWidth + m_ProgressBarBlockSpace;
                    // Integer division rounds the filled width down to a whole number of steps.
                    int num = width / space * space;
                    // Near full, any remainder is added in whole steps; a remainder smaller than
                    // one step adds nothing.
                    if (prog > 0.99M)
                    {
                        if (this.ClientRectangle.Width - this.GetLeftOffSet() * 2 - num > 0)
                        {
                            num += (this.ClientRectangle.Width - this.GetLeftOffSet() * 2 - num) / space;
                        }
                    }
                    int x = this.ClientRectangle.Left + this.GetLeftOffSet();
                    int y = this.ClientRectangle.Top + this.GetTopOffSet();
                    int height = this.ClientRectangle.Height - this.GetTopOffSet() * 2;
                    // Each step draws one block at the current x and then moves right by the block
                    // width plus the gap.
                    for (int i = space; i <= num; i += space)
                    {
                        g.FillRectangle(this.m_ProgressBarFillBrush, x, y, this.m_ProgressBarBlockWidth, height);
                        x += space;
                    }
                    // The tail is drawn only when x ends less than one step short of the right
                    // edge, which in practice happens only when the bar is nearly full.
                    int end_width = this.ClientRectangle.Width - x - this.GetLeftOffSet();
                    if (end_width > 0 && end_width < space)
                    {
                        int w = this.ClientRectangle.Width - x - this.GetLeftOffSet();
                        if (w > 0)
                        {
                            g.FillRectangle(this.m_ProgressBarFillBrush, x, y, w, height);
                        }
                    }
                }
                catch (Exception e) { OBRAVOMain.LogException(e); }
            }
            /// <summary>
            /// SetFlatStyle sets this Label's FlatStyle to Flat in flat mode, which suppresses this
            /// border.
            /// </summary>
            private void DrawPrgressBarBorder(Graphics g)
            {
                if (this.FlatStyle != FlatStyle.Flat)
                {
                    ControlPaint.DrawBorder(g, this.ClientRectangle, Color.Black, ButtonBorderStyle.Solid);
                }
            }
        }
    }
}
