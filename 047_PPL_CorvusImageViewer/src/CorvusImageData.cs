using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;

namespace PPL_CorvusImageViewer
{
    /// <summary>
    /// One photo of the viewer: its file, the marks drawn on it and its calibration. The
    /// calibration is the pole top and groundline picked on the photo and the pole length above
    /// ground between them; it is kept beside the photo in a .imcl file of the same name.
    /// </summary>
    public class CorvusImageData
    {
        /// <summary>
        /// A measurement mark, in photo pixels: one point is a marker, two or more a line, with
        /// its text at the last point.
        /// </summary>
        public class Decoration
        {
            public PointF[] cPoints = new PointF[0];
            public string cText = string.Empty;
            public Color cColor = Properties.Settings.MeasurementColor;
            public double cFontSize = Properties.Settings.MeasurementFontSize;
            public string cExternalId = string.Empty;

            public Decoration()
            {
            }

            /// <summary>
            /// A copy of pSource; null gives a new mark with the default look.
            /// </summary>
            public Decoration(Decoration pSource)
            {
                if (pSource == null)
                    return;
                cPoints = (PointF[])pSource.cPoints.Clone();
                cText = pSource.cText;
                cColor = pSource.cColor;
                cFontSize = pSource.cFontSize;
                cExternalId = pSource.cExternalId;
            }
        }

        public string cImagePath = string.Empty;
        public bool cEmbeddedImage = false;
        public List<Decoration> cDecorations;

        internal PointF cCalibrationTop;
        internal PointF cCalibrationGround;
        /// <summary>
        /// Pole length in inches between the two calibration points; 0 while not calibrated.
        /// </summary>
        internal double cCalibrationLength = 0;
        internal Image cThumbnail;

        string CalibrationPath
        {
            get { return cImagePath.Substring(0, cImagePath.LastIndexOf('.')) + ".imcl"; }
        }

        /// <summary>
        /// Reads the .imcl file beside the photo; without one (or with a broken one) the photo is
        /// not calibrated.
        /// </summary>
        public void LoadCalibrationPoints()
        {
            cCalibrationLength = 0;
            try
            {
                if (!File.Exists(CalibrationPath))
                    return;
                string[] lValues = File.ReadAllText(CalibrationPath).Split(new char[] { ' ', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                float[] v = new float[5];
                for (int i = 0; i < 5; i++)
                    v[i] = float.Parse(lValues[i], CultureInfo.InvariantCulture);
                cCalibrationTop = new PointF(v[0], v[1]);
                cCalibrationGround = new PointF(v[2], v[3]);
                cCalibrationLength = v[4];
            }
            catch
            {
                cCalibrationLength = 0;
            }
        }

        internal void SaveCalibrationPoints()
        {
            File.WriteAllText(CalibrationPath, string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} {3} {4}",
                cCalibrationTop.X, cCalibrationTop.Y, cCalibrationGround.X, cCalibrationGround.Y, cCalibrationLength));
        }

        /// <summary>
        /// Inches per photo pixel; 0 while not calibrated.
        /// </summary>
        internal double Scale
        {
            get
            {
                double lPixels = Distance(cCalibrationTop, cCalibrationGround);
                return (cCalibrationLength > 0 && lPixels > 0) ? cCalibrationLength / lPixels : 0;
            }
        }

        /// <summary>
        /// Height above the groundline in inches: the point's distance along the pole axis from
        /// the groundline point towards the top point.
        /// </summary>
        internal double HeightAt(PointF p)
        {
            double lAxis = Distance(cCalibrationTop, cCalibrationGround);
            if (lAxis <= 0)
                return 0;
            double lAlong = ((p.X - cCalibrationGround.X) * (cCalibrationTop.X - cCalibrationGround.X) +
                             (p.Y - cCalibrationGround.Y) * (cCalibrationTop.Y - cCalibrationGround.Y)) / lAxis;
            return lAlong * Scale;
        }

        internal static double Distance(PointF a, PointF b)
        {
            return Math.Sqrt((a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y));
        }
    }
}
