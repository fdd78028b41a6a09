using System.Drawing;
using System.IO;

namespace PPL_CorvusImageViewer
{
    /// <summary>
    /// Loads a photo into memory and closes the file at once, so the file stays free to be
    /// edited, replaced or deleted while the picture is in use.
    /// </summary>
    public static class CorvusBitmap
    {
        public static Bitmap FromFile(string pPath)
        {
            using (FileStream lStream = File.OpenRead(pPath))
            using (Image lImage = Image.FromStream(lStream))
            {
                return new Bitmap(lImage);
            }
        }
    }
}
