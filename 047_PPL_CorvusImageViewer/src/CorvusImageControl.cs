using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace PPL_CorvusImageViewer
{
    /// <summary>
    /// Photo viewer: a thumbnails list of photos, the current photo fitted into the rest of the
    /// control with its measurement marks, and the measuring done with the mouse. Positions are
    /// kept in photo pixels, so marks stay in place whatever the view size.
    /// </summary>
    public partial class CorvusImageControl : UserControl
    {
        public enum MEASURE_MODE { CALIBRATE, HEIGHT, ARBITRARY, ANGLE, CONDUCTOR_DIAMETER }

        public delegate void DecorationEditEventHandler(CorvusImageData.Decoration dec);
        public delegate void GetPoleLengthByRuleDelegate(out double pLengthInInches);

        /// <summary>
        /// Raised by a right click on a mark (not in ReadOnly), for the host to edit or remove it.
        /// </summary>
        public event DecorationEditEventHandler DecorationEdit;
        /// <summary>
        /// Asked when a calibration is finished: the pole length above ground between the two
        /// points picked.
        /// </summary>
        public event GetPoleLengthByRuleDelegate GetPoleLengthByRuleEvent;
        public event EventHandler SetCurrentImageEvent;

        /// <summary>
        /// Metric shows measurements in metres, otherwise in feet and inches.
        /// </summary>
        public static bool gOffsetUnitsMetric = false;

        public MEASURE_MODE cMode = MEASURE_MODE.CALIBRATE;
        /// <summary>
        /// Result of the last height or length measured, in inches.
        /// </summary>
        public double cCurrentMeasurement = 0;
        public PointF cAngleStart;
        public PointF cAngleCenter;
        public PointF cAngleEnd;
        /// <summary>
        /// Set when the third point of an angle is placed; the next click starts a new angle.
        /// </summary>
        public bool cAngleComplete = false;
        /// <summary>
        /// A finished calibration is written to the photo's .imcl file at once.
        /// </summary>
        public bool cAutoSaveCalibration = false;
        /// <summary>
        /// Warns at calibration when the photo does not record the camera that took it.
        /// </summary>
        public bool warnCamNotFound = true;

        public bool ReadOnly { get; set; }
        public bool UseDoubleBuffering { get; set; }
        /// <summary>
        /// Draws the calibration axis and the measurement in progress.
        /// </summary>
        public bool DrawTaskDecorations { get; set; }
        public bool AllowReferenceMeasurements { get; set; }
        public bool EnableTaskNotes { get; set; }
        public bool cIsIke { get; set; }

        string cApplicationName = "Image";
        Image cImage;
        Bitmap cBuffer;
        float cZoom = 1;
        PointF cOffset;
        bool cDragging = false;
        Point cDragStart;
        Point cDragEnd;
        int cCalibrationStep = 0;
        int cAngleStep = 0;
        bool cSettingImage = false;

        public CorvusImageControl()
        {
            InitializeComponent();
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        /// <summary>
        /// Names the host, which titles the viewer's messages.
        /// </summary>
        public void ActivateCorvusImageControl(string pApplicationName)
        {
            cApplicationName = pApplicationName;
        }

        #region Images

        public void AddImage(CorvusImageData pImageData)
        {
            thumbnailsListBox.Items.Add(pImageData);
            if (cImage == null)
                SetCurrentImage(thumbnailsListBox.Items.Count - 1);
        }

        public int GetImageCount()
        {
            return thumbnailsListBox.Items.Count;
        }

        public List<CorvusImageData> GetImagesList()
        {
            List<CorvusImageData> l = new List<CorvusImageData>();
            foreach (object o in thumbnailsListBox.Items)
                l.Add((CorvusImageData)o);
            return l;
        }

        public CorvusImageData GetCurrentImageData()
        {
            return thumbnailsListBox.SelectedItem as CorvusImageData;
        }

        public string CurrentImagePath
        {
            get { return GetCurrentImageData() == null ? string.Empty : GetCurrentImageData().cImagePath; }
        }

        /// <summary>
        /// Shows photo pIndex, read from its file again even when it is already shown.
        /// </summary>
        public void SetCurrentImage(int pIndex)
        {
            if (cSettingImage)
                return;
            cSettingImage = true;
            try
            {
                thumbnailsListBox.SelectedIndex = pIndex;
                if (cImage != null)
                    cImage.Dispose();
                cImage = null;
                cCalibrationStep = cAngleStep = 0;
                cAngleComplete = false;
                CorvusImageData lData = GetCurrentImageData();
                if (lData != null)
                {
                    try
                    {
                        cImage = CorvusBitmap.FromFile(lData.cImagePath);
                    }
                    catch (Exception ex)
                    {
                        CorvusImage_MessageBox.Show("Cannot open image " + lData.cImagePath + "\n\n" + ex.Message, cApplicationName);
                    }
                }
                ZoomToFit();
            }
            finally
            {
                cSettingImage = false;
            }
            if (SetCurrentImageEvent != null)
                SetCurrentImageEvent(this, EventArgs.Empty);
        }

        /// <summary>
        /// Removes every photo.
        /// </summary>
        public void Reset()
        {
            thumbnailsListBox.Items.Clear();
            if (cImage != null)
                cImage.Dispose();
            cImage = null;
            cCalibrationStep = cAngleStep = 0;
            cAngleComplete = false;
            cCurrentMeasurement = 0;
            toolStripLabelMeasurement.Text = string.Empty;
            ReDraw();
        }

        public void RemoveDecoration(CorvusImageData.Decoration pDecoration)
        {
            CorvusImageData lData = GetCurrentImageData();
            if (lData != null && lData.cDecorations != null)
                lData.cDecorations.Remove(pDecoration);
            ReDraw();
        }

        void thumbnailsListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!cSettingImage)
                SetCurrentImage(thumbnailsListBox.SelectedIndex);
        }

        void thumbnailsListBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index < 0)
                return;
            CorvusImageData lData = (CorvusImageData)thumbnailsListBox.Items[e.Index];
            Rectangle r = Rectangle.Inflate(e.Bounds, -4, -4);
            try
            {
                if (lData.cThumbnail == null)
                {
                    using (Bitmap b = CorvusBitmap.FromFile(lData.cImagePath))
                    {
                        float s = Math.Min((float)r.Width / b.Width, (float)r.Height / b.Height);
                        lData.cThumbnail = new Bitmap(b, Math.Max(1, (int)(b.Width * s)), Math.Max(1, (int)(b.Height * s)));
                    }
                }
                e.Graphics.DrawImage(lData.cThumbnail, r.X + (r.Width - lData.cThumbnail.Width) / 2, r.Y + (r.Height - lData.cThumbnail.Height) / 2);
            }
            catch
            {
                e.Graphics.DrawString(Path.GetFileName(lData.cImagePath), Font, SystemBrushes.ControlText, r);
            }
            e.DrawFocusRectangle();
        }

        void addImagesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog od = new OpenFileDialog())
            {
                od.Filter = "Images|*.jpg;*.jpeg;*.png;*.bmp";
                od.Multiselect = true;
                if (od.ShowDialog() != DialogResult.OK)
                    return;
                foreach (string f in od.FileNames)
                {
                    CorvusImageData lData = new CorvusImageData();
                    lData.cImagePath = f;
                    lData.LoadCalibrationPoints();
                    AddImage(lData);
                }
            }
        }

        #endregion

        #region View

        Rectangle ViewRectangle
        {
            get
            {
                int lTop = panelModeButtons.Visible ? panelModeButtons.Bottom : toolStrip1.Bottom;
                return new Rectangle(thumbnailsListBox.Right, lTop, Math.Max(1, ClientSize.Width - thumbnailsListBox.Right), Math.Max(1, ClientSize.Height - lTop));
            }
        }

        /// <summary>
        /// Scales the photo to the largest size that fits the view, centred.
        /// </summary>
        public void ZoomToFit()
        {
            if (cImage != null)
            {
                Rectangle v = ViewRectangle;
                cZoom = Math.Min((float)v.Width / cImage.Width, (float)v.Height / cImage.Height);
                cOffset = new PointF(v.X + (v.Width - cImage.Width * cZoom) / 2, v.Y + (v.Height - cImage.Height * cZoom) / 2);
            }
            ReDraw();
        }

        public PointF ViewToImage(Point pViewPoint)
        {
            return new PointF((pViewPoint.X - cOffset.X) / cZoom, (pViewPoint.Y - cOffset.Y) / cZoom);
        }

        PointF ImageToView(PointF p, float pZoom, PointF pOffset)
        {
            return new PointF(p.X * pZoom + pOffset.X, p.Y * pZoom + pOffset.Y);
        }

        /// <summary>
        /// Renders the view again (into the buffer when double buffering) and shows it.
        /// </summary>
        public void ReDraw()
        {
            if (cBuffer != null)
                cBuffer.Dispose();
            cBuffer = null;
            if (UseDoubleBuffering && ClientSize.Width > 0 && ClientSize.Height > 0)
            {
                cBuffer = new Bitmap(ClientSize.Width, ClientSize.Height);
                using (Graphics g = Graphics.FromImage(cBuffer))
                {
                    g.Clear(BackColor);
                    RenderView(g);
                }
            }
            Invalidate();
        }

        /// <summary>
        /// Renders and paints the view now.
        /// </summary>
        public void Repaint()
        {
            ReDraw();
            Update();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (cBuffer != null)
                e.Graphics.DrawImageUnscaled(cBuffer, 0, 0);
            else
                RenderView(e.Graphics);
            base.OnPaint(e);
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            ZoomToFit();
        }

        void RenderView(Graphics g)
        {
            Render(g, cZoom, cOffset, 1, true, DrawTaskDecorations);
        }

        /// <summary>
        /// Draws the photo at pZoom with its top left at pOffset; marks are drawn with their
        /// lines and text scaled by pMarkScale.
        /// </summary>
        void Render(Graphics g, float pZoom, PointF pOffset, float pMarkScale, bool pDecorations, bool pTask)
        {
            if (cImage == null)
                return;
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.DrawImage(cImage, pOffset.X, pOffset.Y, cImage.Width * pZoom, cImage.Height * pZoom);
            CorvusImageData lData = GetCurrentImageData();
            if (pDecorations && lData != null && lData.cDecorations != null)
            {
                foreach (CorvusImageData.Decoration d in lData.cDecorations)
                    DrawDecoration(g, d, pZoom, pOffset, pMarkScale);
            }
            if (pTask && lData != null)
            {
                using (Pen p = new Pen(Color.Yellow, 2))
                {
                    if (lData.cCalibrationLength > 0)
                        g.DrawLine(p, ImageToView(lData.cCalibrationTop, pZoom, pOffset), ImageToView(lData.cCalibrationGround, pZoom, pOffset));
                    if (cMode == MEASURE_MODE.ANGLE && (cAngleStep == 2 || cAngleComplete))
                        g.DrawLine(p, ImageToView(cAngleStart, pZoom, pOffset), ImageToView(cAngleCenter, pZoom, pOffset));
                    if (cMode == MEASURE_MODE.ANGLE && cAngleComplete)
                        g.DrawLine(p, ImageToView(cAngleCenter, pZoom, pOffset), ImageToView(cAngleEnd, pZoom, pOffset));
                    if (cDragging && (cMode == MEASURE_MODE.ARBITRARY || cMode == MEASURE_MODE.CONDUCTOR_DIAMETER))
                        g.DrawLine(p, cDragStart, cDragEnd);
                }
            }
        }

        void DrawDecoration(Graphics g, CorvusImageData.Decoration d, float pZoom, PointF pOffset, float pMarkScale)
        {
            if (d.cPoints == null || d.cPoints.Length == 0)
                return;
            PointF[] v = new PointF[d.cPoints.Length];
            for (int i = 0; i < v.Length; i++)
                v[i] = ImageToView(d.cPoints[i], pZoom, pOffset);
            using (Pen p = new Pen(d.cColor, 2 * pMarkScale))
            using (Brush b = new SolidBrush(d.cColor))
            using (Font f = new Font(FontFamily.GenericSansSerif, (float)d.cFontSize * pMarkScale))
            {
                if (v.Length == 1)
                {
                    float s = 6 * pMarkScale;
                    g.DrawLine(p, v[0].X - s, v[0].Y, v[0].X + s, v[0].Y);
                    g.DrawLine(p, v[0].X, v[0].Y - s, v[0].X, v[0].Y + s);
                }
                else
                {
                    g.DrawLines(p, v);
                }
                g.DrawString(d.cText, f, b, LabelRectangle(g, d, v[v.Length - 1], f, pMarkScale).Location);
            }
        }

        RectangleF LabelRectangle(Graphics g, CorvusImageData.Decoration d, PointF pEnd, Font f, float pMarkScale)
        {
            SizeF s = g.MeasureString(d.cText, f);
            return new RectangleF(pEnd.X + 8 * pMarkScale, pEnd.Y - s.Height / 2, s.Width, s.Height);
        }

        /// <summary>
        /// The mark whose text or end point is under the view point pView, or null.
        /// </summary>
        CorvusImageData.Decoration DecorationAt(Point pView)
        {
            CorvusImageData lData = GetCurrentImageData();
            if (lData == null || lData.cDecorations == null)
                return null;
            using (Graphics g = CreateGraphics())
            {
                for (int i = lData.cDecorations.Count - 1; i >= 0; i--)
                {
                    CorvusImageData.Decoration d = lData.cDecorations[i];
                    if (d.cPoints == null || d.cPoints.Length == 0)
                        continue;
                    PointF lEnd = ImageToView(d.cPoints[d.cPoints.Length - 1], cZoom, cOffset);
                    using (Font f = new Font(FontFamily.GenericSansSerif, (float)d.cFontSize))
                    {
                        if (LabelRectangle(g, d, lEnd, f, 1).Contains(pView) ||
                            CorvusImageData.Distance(lEnd, pView) <= 6)
                            return d;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The whole photo at its own size with its marks, their lines and text scaled by pScale.
        /// </summary>
        public Bitmap GetDecoratedImage(float pScale)
        {
            if (cImage == null)
                return null;
            Bitmap b = new Bitmap(cImage.Width, cImage.Height);
            using (Graphics g = Graphics.FromImage(b))
                Render(g, 1, PointF.Empty, pScale, true, false);
            return b;
        }

        /// <summary>
        /// Writes the photo as the view shows it (current zoom), with or without its marks, as a
        /// JPEG.
        /// </summary>
        public void SaveImageToFile(string pPath, bool pDecorations)
        {
            if (cImage == null)
                return;
            using (Bitmap b = new Bitmap(Math.Max(1, (int)Math.Round(cImage.Width * cZoom)), Math.Max(1, (int)Math.Round(cImage.Height * cZoom))))
            {
                using (Graphics g = Graphics.FromImage(b))
                    Render(g, cZoom, PointF.Empty, 1, pDecorations, false);
                using (FileStream fs = File.Create(pPath))
                    b.Save(fs, ImageFormat.Jpeg);
            }
        }

        /// <summary>
        /// Copies the view as shown to the clipboard.
        /// </summary>
        public void CopyDBgraphicsToClipboard()
        {
            using (Bitmap b = new Bitmap(Math.Max(1, ClientSize.Width), Math.Max(1, ClientSize.Height)))
            {
                using (Graphics g = Graphics.FromImage(b))
                {
                    g.Clear(BackColor);
                    RenderView(g);
                }
                Clipboard.SetImage(b);
            }
        }

        #endregion

        #region Measuring

        void modeButton_Click(object sender, EventArgs e)
        {
            cMode = (MEASURE_MODE)((Control)sender).Tag;
            cCalibrationStep = cAngleStep = 0;
            cAngleComplete = false;
            ReDraw();
        }

        /// <summary>
        /// Whether the photo file names the camera model (EXIF tag 0x0110).
        /// </summary>
        static bool CameraRecorded(string pPath)
        {
            using (FileStream s = File.OpenRead(pPath))
            using (Image i = Image.FromStream(s, false, false))
                return Array.IndexOf(i.PropertyIdList, 0x0110) >= 0;
        }

        public double GenAngle(PointF pFrom, PointF pTo)
        {
            return Math.Atan2(pTo.Y - pFrom.Y, pTo.X - pFrom.X);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && cImage != null && !ReadOnly)
            {
                cDragging = true;
                cDragStart = cDragEnd = e.Location;
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (cDragging && DrawTaskDecorations)
            {
                cDragEnd = e.Location;
                ReDraw();
            }
            base.OnMouseMove(e);
        }

        /// <summary>
        /// The measurement is made before the host hears of the mouse-up, so the host reads its
        /// result (and the mode it leaves) in its own MouseUp handler.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            CorvusImageData lData = GetCurrentImageData();
            if (e.Button == MouseButtons.Left && cDragging && lData != null)
            {
                cDragging = false;
                Measure(lData, ViewToImage(cDragStart), ViewToImage(e.Location));
                ReDraw();
            }
            else if (e.Button == MouseButtons.Right && !ReadOnly && DecorationEdit != null)
            {
                CorvusImageData.Decoration d = DecorationAt(e.Location);
                if (d != null)
                    DecorationEdit(d);
            }
            base.OnMouseUp(e);
        }

        /// <summary>
        /// Calibration takes the pole top, then the groundline, and then goes on to heights.
        /// Heights are taken at the release point, lengths and diameters from the press point to
        /// the release point, an angle from three clicks (start, centre, end).
        /// </summary>
        void Measure(CorvusImageData pData, PointF pFrom, PointF pTo)
        {
            if (cMode == MEASURE_MODE.CALIBRATE)
            {
                if (cCalibrationStep == 0)
                {
                    pData.cCalibrationTop = pTo;
                    cCalibrationStep = 1;
                    return;
                }
                cCalibrationStep = 0;
                double lLength = 0;
                if (GetPoleLengthByRuleEvent != null)
                    GetPoleLengthByRuleEvent(out lLength);
                pData.cCalibrationGround = pTo;
                pData.cCalibrationLength = lLength;
                if (warnCamNotFound && !CameraRecorded(pData.cImagePath))
                    CorvusImage_MessageBox.Show("The photo does not record its camera; the calibration assumes an undistorted lens.", cApplicationName);
                if (cAutoSaveCalibration)
                {
                    try
                    {
                        pData.SaveCalibrationPoints();
                    }
                    catch (Exception ex)
                    {
                        CorvusImage_MessageBox.Show("Cannot save the calibration\n\n" + ex.Message, cApplicationName);
                    }
                }
                cMode = MEASURE_MODE.HEIGHT;
                return;
            }
            if (cMode == MEASURE_MODE.ANGLE)
            {
                if (cAngleStep == 0)
                {
                    cAngleStart = pTo;
                    cAngleComplete = false;
                }
                else if (cAngleStep == 1)
                    cAngleCenter = pTo;
                else
                {
                    cAngleEnd = pTo;
                    cAngleComplete = true;
                }
                cAngleStep = (cAngleStep + 1) % 3;
                return;
            }
            if (pData.Scale == 0)
                CorvusImage_MessageBox.Show("Calibrate the image first.", cApplicationName);
            if (cMode == MEASURE_MODE.HEIGHT)
                cCurrentMeasurement = pData.HeightAt(pTo);
            else
                cCurrentMeasurement = CorvusImageData.Distance(pFrom, pTo) * pData.Scale;
            toolStripLabelMeasurement.Text = gOffsetUnitsMetric ? (cCurrentMeasurement * 0.0254).ToString("0.00") + " m" :
                Math.Floor(cCurrentMeasurement / 12).ToString("0") + "' " + (cCurrentMeasurement % 12).ToString("0.0") + "\"";
        }

        #endregion
    }
}
