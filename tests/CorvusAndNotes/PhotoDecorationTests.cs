using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using PPL_CorvusImageViewer;
using Xunit;

namespace Tests.CorvusAndNotes
{
    public class PhotoDecorationTests
    {
        static double Luma(Color c)
        {
            return 0.299 * c.R + 0.587 * c.G + 0.114 * c.B;
        }

        /// <summary>
        /// Report 033's way: a 200 x 100 white photo with a line mark and a point mark, put in a
        /// 700 x 800 viewer, fitted and saved. The view is 700 - 110 (thumbnails list) = 590 wide
        /// and more than 295 high, so the fit zoom is 590 / 200 = 2.95 and the JPG 590 x 295.
        /// </summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void PhotoWithDecorationsRendersToJpgAsReport033Does(bool pExportDecorations)
        {
            string lDir = Path.Combine(Path.GetTempPath(), "corvus_test_" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(lDir);
            string lPhoto = Path.Combine(lDir, "pole.png");
            using (Bitmap b = new Bitmap(200, 100))
            {
                using (Graphics g = Graphics.FromImage(b))
                    g.Clear(Color.White);
                b.Save(lPhoto, ImageFormat.Png);
            }
            string lOut = Path.Combine(lDir, "PoleImage0001.jpg");

            // as in a batch run: a failure must not wait on a message box
            CorvusImage_MessageBox.cSuppressMessageBoxes = true;
            using (CorvusImageControl cic = new CorvusImageControl())
            {
                cic.ActivateCorvusImageControl("PelteRel");
                cic.UseDoubleBuffering = false;
                cic.Visible = false;

                CorvusImageData cic_data = new CorvusImageData();
                cic_data.cDecorations = new List<CorvusImageData.Decoration>();
                CorvusImageData.Decoration lLine = new CorvusImageData.Decoration();
                lLine.cColor = Color.DarkOrange;
                lLine.cText = "";
                lLine.cPoints = new PointF[] { new PointF(20, 50), new PointF(180, 50) };
                cic_data.cDecorations.Add(lLine);
                CorvusImageData.Decoration lPoint = new CorvusImageData.Decoration();
                lPoint.cColor = Color.DarkOrange;
                lPoint.cText = "";
                lPoint.cPoints = new PointF[] { new PointF(50, 20) };
                cic_data.cDecorations.Add(lPoint);
                cic_data.cImagePath = lPhoto;
                cic_data.LoadCalibrationPoints();
                cic.Width = 700;
                cic.Height = 800;
                cic.AddImage(cic_data);
                cic.ZoomToFit();
                cic.SaveImageToFile(lOut, pExportDecorations);
            }

            using (Bitmap lJpg = CorvusBitmap.FromFile(lOut))
            {
                Assert.Equal(590, lJpg.Width);
                Assert.Equal(295, lJpg.Height);
                // photo (x, y) lands at (2.95 x, 2.95 y): line middle (100, 50) -> (295, 147.5),
                // the point mark's centre (50, 20) -> (147.5, 59), a bare spot (150, 80) -> (442, 236).
                Color lOnLine = lJpg.GetPixel(295, 147);
                Color lOnPoint = lJpg.GetPixel(147, 59);
                Assert.True(Luma(lJpg.GetPixel(442, 236)) > 240);
                if (pExportDecorations)
                {
                    // DarkOrange (255, 140, 0) has luma 158 against white's 255.
                    Assert.True(Luma(lOnLine) < 200 && lOnLine.R > lOnLine.B + 60, lOnLine.ToString());
                    Assert.True(Luma(lOnPoint) < 200 && lOnPoint.R > lOnPoint.B + 60, lOnPoint.ToString());
                }
                else
                {
                    Assert.True(Luma(lOnLine) > 240, lOnLine.ToString());
                    Assert.True(Luma(lOnPoint) > 240, lOnPoint.ToString());
                }
            }
            Directory.Delete(lDir, true);
        }
    }
}
