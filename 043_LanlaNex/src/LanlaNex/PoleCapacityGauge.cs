/*
 * Two WinForms controls that show how heavily a pole is loaded. The first combines a dial gauge, a
 * stacked stress diagram and a status bar. ShowPoleCapacityUtilization sets the gauge's bands and
 * needle. DisableAll and EnableAll switch between a message state and the normal display.
 * GetBitmap redraws all three children into one off-screen bitmap by calling each child's Draw
 * with computed rectangles, and SaveImage and SaveToClipboard export that bitmap, logging failures
 * instead of throwing. PoleStressDiagram paints one colored band per moment/capacity entry, using
 * the same Draw for screen and bitmap.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using static LanlaNex.PoleCapacitySummary;




namespace LanlaNex
{
    //============

    public class PoleCapacityGauge : UserControl
    {
        private System.ComponentModel.IContainer components;
        public PoleCapacitySummary.CapProgressBar GuyWireStatus;
        public PoleStressDiagram poleStressDiagram1;
        public GaugeControl gaugeControl1;

        public PoleCapacityGauge()
        {
            InitializeComponent();
        }

        public void ShowPoleCapacityUtilization(PoleLoadInfo pPoleLoadInfo, double pPercentZeroToOne)
        {
            // The threshold is a percentage turned into a fraction. For example, a threshold of
            // 100 gives AtCapacity 1.0, Adequate 0.8 and NearCapacity 0.9, the midpoint of the
            // two.
            gaugeControl1.cAtCapacity = pPoleLoadInfo.cLAC.cPoleCapacityThreshhold / 100.0;
            gaugeControl1.cAdequate = (pPoleLoadInfo.cLAC.cPoleCapacityThreshhold / 100.0) * 0.8;
            gaugeControl1.cNearCapacity = (gaugeControl1.cAtCapacity + gaugeControl1.cAdequate) / 2.0;
            // Clamps the needle to [0,1], so 1.3 shows as 1.0 and -0.2 as 0.
            gaugeControl1.Value = Math.Max(0.0, Math.Min(1.0, pPercentZeroToOne));
        }

        public void SaveImage(string pFname)
        {
            SaveImage(pFname, new Size(80, 30));
        }

        /// <summary>
        /// The file is deleted first. A failed delete is only logged and the save still goes ahead.
        /// Any other failure is logged and nothing reaches the caller.
        /// </summary>
        public void SaveImage(string pFname, Size pSize)
        {
            try
            {
                using (Bitmap bp = GetBitmap(pSize))
                {
                    try
                    {
                        OBRAVOMain.FileDelete(pFname);
                    }
                    catch (Exception exc)
                    {
                        OBRAVOMain.LogException(exc);
                    }
                    bp.Save(pFname, ImageFormat.Png);
                }
            }
            catch (Exception exc)
            {
                OBRAVOMain.LogException(exc);
            }
        }

        public void SaveToClipboard()
        {
            try
            {
                using (Bitmap bp = GetBitmap())
                {
                    System.Windows.Forms.Clipboard.SetImage(bp);
                }
            }
            catch (Exception exc)
            {
                OBRAVOMain.LogException(exc);
            }
        }

        public Bitmap GetBitmap()
        {
            return GetBitmap(new Size(80, 30));
        }

        /// <summary>
        /// The size is not the bitmap's size: its width sets the stress-diagram column and shift
        /// dw, and its height sets the two text strips. With the default 80x30, dw is 35, the
        /// bitmap is 285x240 and the gauge rectangle becomes (51,4,248,192) after inflating. The
        /// caller owns the returned bitmap.
        /// </summary>
        public Bitmap GetBitmap(Size pSize)
        {
            int w = pSize.Width;
            int h = pSize.Height;
            int dw = (int)(35.0 * pSize.Width / 80.0);
            RectangleF rImage = new RectangleF(0, 0, 320 - dw, 240);
            RectangleF rGauge = new RectangleF(w, 0, 340 - w, 230 - h);
            rGauge.X -= dw;
            RectangleF rGuyWire = new RectangleF(w, 240 - (h * 2), 340 - w, h);
            rGuyWire.X -= dw;
            RectangleF rPoleStress = new RectangleF(0, 0, w, 230 - h);
            RectangleF rNeutralStress = new RectangleF(0, 240 - h, 320, h);
            rGauge.Inflate(-6f, -4f);
            Bitmap bitmap;
            StringFormat stringFormat;
            bitmap = new Bitmap((int)rImage.Width, (int)rImage.Height);
            stringFormat = new StringFormat();
            stringFormat.Alignment = StringAlignment.Center;
            stringFormat.LineAlignment = StringAlignment.Center;
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.FillRectangle(Brushes.White, rImage);
                gaugeControl1.Draw(rGauge, g);
                // With the default size this label box becomes (95,184,160,22), centered under the
                // gauge.
                rGuyWire.Inflate(-50f, -4f);
                // Copies the gauge label's colors and text, so the image shows whatever the gauge
                // label currently holds.
                g.FillRectangle(new SolidBrush(gaugeControl1.label1.BackColor), rGuyWire);
                g.DrawRectangle(Pens.Gray, rGuyWire.X, rGuyWire.Y, rGuyWire.Width, rGuyWire.Height);
                g.DrawString(gaugeControl1.label1.Text, gaugeControl1.label1.Font, new SolidBrush(gaugeControl1.label1.ForeColor), rGuyWire, stringFormat);
                // With the default size the stress column ends up at (17,20,26,180).
                rPoleStress.Inflate(-27f, -10f);
                rPoleStress.X += 25;
                rPoleStress.Y += 10;
                rPoleStress.X -= dw;
                poleStressDiagram1.Draw(g, rPoleStress);
                // With the default size the bottom strip becomes (0,215,255,20), because X is
                // shifted left by dw-5 = 30.
                rNeutralStress.Inflate(-30, -5);
                rNeutralStress.X -= dw - 5;
                rNeutralStress.Width -= 5;
                // The bottom strip copies the status bar's current colors and text, including a
                // DisableAll message.
                g.FillRectangle(new SolidBrush(GuyWireStatus.BackColor), rNeutralStress);
                g.DrawRectangle(Pens.Gray, rNeutralStress.X, rNeutralStress.Y, rNeutralStress.Width, rNeutralStress.Height);
                g.DrawString(GuyWireStatus.Text, GuyWireStatus.Font, new SolidBrush(GuyWireStatus.ForeColor), rNeutralStress, stringFormat);
            }
            return bitmap;
        }

        /// <summary>
        /// Clearing MCU makes the stress diagram paint solid dark gray. The status bar shows the
        /// message in blue on yellow.
        /// </summary>
        public void DisableAll(string pMessage)
        {
            gaugeControl1.label1.BackColor = Color.DarkGray;
            gaugeControl1.label1.ForeColor = Color.Black;
            gaugeControl1.label1.Text = "- - - -";
            poleStressDiagram1.MCU = null;
            gaugeControl1.ShowNeedle = false;
            GuyWireStatus.BackColor = Color.Yellow;
            GuyWireStatus.ForeColor = Color.Blue;
            GuyWireStatus.Text = pMessage;
            GuyWireStatus.Enabled = true;
        }
        /// <summary>
        /// Only the needle and the status colors are restored. The gauge label and MCU stay as
        /// DisableAll left them until they are set again.
        /// </summary>
        public void EnableAll()
        {
            gaugeControl1.ShowNeedle = true;
            GuyWireStatus.BackColor = Color.White;
            GuyWireStatus.ForeColor = Color.Black;
            GuyWireStatus.Enabled = true;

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
        /// Designer layout: gauge on the right, stress diagram on the left, status bar anchored
        /// along the bottom.
        /// </summary>
        private void InitializeComponent()
        {
            this.GuyWireStatus = new PoleCapacitySummary.CapProgressBar();
            this.poleStressDiagram1 = new PoleStressDiagram();
            this.gaugeControl1 = new GaugeControl();
            this.SuspendLayout();
            // 
            // GuyWireStatus
            // 
            this.GuyWireStatus.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
            this.GuyWireStatus.BackColor = SystemColors.Menu;
            this.GuyWireStatus.Cursor = Cursors.Default;
            this.GuyWireStatus.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.GuyWireStatus.ForeColor = SystemColors.Menu;
            this.GuyWireStatus.Location = new Point(3, 160);
            this.GuyWireStatus.Name = "GuyWireStatus";
            this.GuyWireStatus.ProgressBarBlockSpace = 0;
            this.GuyWireStatus.ProgressBarBlockWidth = 4;
            this.GuyWireStatus.ProgressBarFillColor = Color.LightSteelBlue;
            this.GuyWireStatus.RightToLeft = RightToLeft.No;
            this.GuyWireStatus.Size = new Size(291, 18);
            this.GuyWireStatus.TabIndex = 23;
            this.GuyWireStatus.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // poleStressDiagram1
            // 
            this.poleStressDiagram1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left)));
            this.poleStressDiagram1.BorderStyle = BorderStyle.Fixed3D;
            this.poleStressDiagram1.Location = new Point(6, 4);
            this.poleStressDiagram1.MCU = null;
            this.poleStressDiagram1.Name = "poleStressDiagram1";
            this.poleStressDiagram1.Size = new Size(64, 152);
            this.poleStressDiagram1.TabIndex = 24;
            // 
            // gaugeControl1
            // 
            this.gaugeControl1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.gaugeControl1.BorderStyle = BorderStyle.Fixed3D;
            this.gaugeControl1.Location = new Point(76, 4);
            this.gaugeControl1.Name = "gaugeControl1";
            this.gaugeControl1.ShowNeedle = false;
            this.gaugeControl1.Size = new Size(217, 152);
            this.gaugeControl1.TabIndex = 25;
            this.gaugeControl1.Value = 0.25;
            // 
            // PoleCapacityGauge
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.gaugeControl1);
            this.Controls.Add(this.poleStressDiagram1);
            this.Controls.Add(this.GuyWireStatus);
            this.Name = "PoleCapacityGauge";
            this.Size = new Size(298, 182);
            this.ResumeLayout(false);
        }
    }
    //=================
    public class PoleStressDiagram : UserControl
    {
        /// <summary>
        /// When null, Draw paints a dark gray placeholder instead of bands.
        /// </summary>
        private PoleLoadInfo.MCULoadSummary cMCU;
        private System.ComponentModel.IContainer components;

        //==============
        public PoleStressDiagram()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fewer than two entries draws nothing at all. Band height is the target height divided by
        /// the entry count. Entries are read from last to first, so the last entry lands in the top
        /// band.
        /// </summary>
        public void Draw(Graphics pGraphics, RectangleF pTarget)
        {
            if (cMCU == null)
            {
                pGraphics.FillRectangle(Brushes.DarkGray, pTarget);
                return;
            }
            if (cMCU.cMomentCaps.Count < 2)
            {
                return;
            }
            RectangleF rTarget = new RectangleF(pTarget.X, pTarget.Y, pTarget.Width, pTarget.Height);
            rTarget.Height = pTarget.Height / cMCU.cMomentCaps.Count;
            double cc = 0.0;
            for (int ii = 0; ii < cMCU.cMomentCaps.Count; ii++)
            {
                int ss = cMCU.cMomentCaps.Count - (ii + 1);
                PoleLoadInfo.MCULoadSummary.MomentCapacity mm = cMCU.cMomentCaps[ss];
                // Each ratio is clamped to [0,1] before it is mapped to a color.
                cc = Math.Max(0, Math.Min(1, mm.cMoment / mm.cCapacity));
                // The (ii - 3) offset shifts every band up by three band heights. For example,
                // five entries in a 100-high target give 20-high bands starting at top-60 and
                // ending with the last at top+20.
                rTarget.Y = pTarget.Y + ((ii - 3) * rTarget.Height);
                pGraphics.FillRectangle(new SolidBrush(OBRAVOMain.GetColorFromPercentZeroToOne(cc)), rTarget);
            }
        }

        /// <summary>
        /// Insets the client area by 20 by 10. Any exception is reported through DebugFail rather
        /// than propagated out of painting.
        /// </summary>
        private void PoleStressDiagram_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                RectangleF r = this.ClientRectangle;
                r.Inflate(-20, -10);
                Draw(e.Graphics, r);
            }
            catch
            {
                OBRAVOMain.DebugFail("paint", "PoleStressDiagram_Paint", 50);
            }
        }

        public PoleLoadInfo.MCULoadSummary MCU
        {
            get
            {
                return cMCU;
            }
            set
            {
                cMCU = value;

                // Invalidating makes a new summary or null show on the next paint.
                this.Invalidate();
            }
        }

        /// <summary>
        /// Linear blend: p=0 gives a and p=1 gives b. For example, a=0, b=200 and p=0.25 give 50.
        /// </summary>
        private byte interpolate(byte a, byte b, double p)
        {
            return (byte)((a * (1.0 - p)) + (b * p));
        }

        /// <summary>
        /// Band sizes depend on the client size, so a resize forces a full repaint.
        /// </summary>
        private void PoleStressDiagram_SizeChanged(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // PoleStressDiagram
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.None;
            this.Name = "PoleStressDiagram";
            this.Size = new Size(150, 351);
            this.Paint += new PaintEventHandler(this.PoleStressDiagram_Paint);
            this.SizeChanged += new EventHandler(this.PoleStressDiagram_SizeChanged);
            this.ResumeLayout(false);
        }
    }
}
