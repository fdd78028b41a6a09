using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace PPL_CorvusImageViewer
{
    /// <summary>
    /// Loads a photo into memory and closes the file at once, so the file stays free to be
    /// edited, replaced or deleted while the picture is in use. The photo's own data (camera,
    /// date) comes along.
    /// </summary>
    public static class CorvusBitmap
    {
        public static Bitmap FromFile(string pPath)
        {
            using (FileStream lStream = File.OpenRead(pPath))
            using (Image lImage = Image.FromStream(lStream))
            {
                Bitmap lBitmap = new Bitmap(lImage);
                foreach (PropertyItem p in lImage.PropertyItems)
                    lBitmap.SetPropertyItem(p);
                return lBitmap;
            }
        }
    }
}
