using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using OCalcMeasure;
using PPL_CorvusImageViewer;
using Tests.Elements;
using Xunit;

namespace Tests.Tools
{
    [Collection("WinForms")]
    public class OCalcMeasureTests
    {
        // Two JPEGs at a lower-case path dropped on the viewer open as named. On the first, the pole
        // (the form's rule: 450 in) calibrated from y 100 to 500 puts y 180 at 450 * 320 / 400 = 360 in = 30.00'.
        [Fact]
        public void DroppedPhotosOpenAndMeasure() => BehindTheCheck.OnSta(() =>
        {
            string lDir = Path.Combine(Path.GetTempPath(), "ocalcmeasure_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(lDir);
            string[] lFiles = { Path.Combine(lDir, "pole1.jpg"), Path.Combine(lDir, "pole2.jpeg") };
            foreach (string f in lFiles)
                using (Bitmap b = new Bitmap(600, 800))
                    b.Save(f, ImageFormat.Jpeg);
            // no message box waits: not the camera warning, nor one for a photo that fails to open
            CorvusImage_MessageBox.cSuppressMessageBoxes = true;
            using (OCalcMeasureForm lForm = new OCalcMeasureForm())
            {
                CorvusImageWrapper lViewer = BehindTheCheck.Field<CorvusImageWrapper>(lForm, "corvusImageWrapper1");
                BehindTheCheck.Call(lForm, "corvusImageWrapper1_DragDrop", lViewer,
                    new DragEventArgs(new DataObject(DataFormats.FileDrop, lFiles), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
                Assert.Equal(2, lViewer.GetImageCount());
                lViewer.SetCurrentImage(1);
                using (Bitmap b = Assert.IsType<Bitmap>(lViewer.GetDecoratedImage(1f)))
                    Assert.Equal(new Size(600, 800), b.Size);
                lViewer.SetCurrentImage(0);
                // the viewer starts in Calibrate: the top, the groundline, then a height, as the mouse does
                ListView lList = BehindTheCheck.Field<ListView>(lForm, "listView1");
                foreach (int y in new int[] { 100, 500, 180 })
                {
                    MouseEventArgs lAt = new MouseEventArgs(MouseButtons.Left, 1, 300, y, 0);
                    BehindTheCheck.Call(lViewer, "OnMouseDown", lAt);
                    BehindTheCheck.Call(lViewer, "OnMouseUp", lAt);
                }
                Assert.Equal("30.00'", Assert.Single(lList.Items.Cast<ListViewItem>()).SubItems[1].Text);
            }
            Directory.Delete(lDir, true);
        });
    }
}
