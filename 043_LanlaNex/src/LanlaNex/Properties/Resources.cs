using System.Drawing;

namespace LanlaNex.Properties
{
    /// <summary>
    /// The library's images. The art is not shipped: each is a blank 16x16 image.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap Span
        {
            get { return new Bitmap(16, 16); }
        }
    }
}
