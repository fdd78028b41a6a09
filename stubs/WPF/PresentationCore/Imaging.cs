// Run-time stand-in of the WPF bitmap types the program uses (Mono has no WPF): bitmaps are System.Drawing
// bitmaps, the encoders write them in their formats, and RenderTargetBitmap paints recorded 2D drawings
// (a 3D viewport draws nothing: no scene is rendered here).
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;

namespace System.Windows.Media.Imaging
{
    public abstract class BitmapSource : ImageSource
    {
        internal System.Drawing.Bitmap Bitmap;
        internal double DpiX = 96, DpiY = 96;
        public override double Width => Bitmap.Width * 96 / DpiX;
        public override double Height => Bitmap.Height * 96 / DpiY;
    }

    public sealed class BitmapImage : BitmapSource
    {
        public BitmapImage(Uri uriSource)
        {
            using (var file = new System.Drawing.Bitmap(uriSource.LocalPath)) Bitmap = new System.Drawing.Bitmap(file);
        }
    }

    public sealed class BitmapFrame : BitmapSource
    {
        public static BitmapFrame Create(BitmapSource source) => new BitmapFrame { Bitmap = source.Bitmap, DpiX = source.DpiX, DpiY = source.DpiY };
    }

    public sealed class RenderTargetBitmap : BitmapSource
    {
        public RenderTargetBitmap(int pixelWidth, int pixelHeight, double dpiX, double dpiY, PixelFormat pixelFormat)
        {
            Bitmap = new System.Drawing.Bitmap(pixelWidth, pixelHeight, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            DpiX = dpiX;
            DpiY = dpiY;
        }

        /// <summary>Paints a DrawingVisual's drawing over the pixels; other visuals draw nothing.</summary>
        public void Render(Visual visual)
        {
            if (!(visual is DrawingVisual drawingVisual)) return;
            using (var g = System.Drawing.Graphics.FromImage(Bitmap))
            {
                g.ScaleTransform((float)(DpiX / 96), (float)(DpiY / 96));
                foreach (var draw in drawingVisual.Drawing) draw(g);
            }
        }
    }

    public abstract class BitmapEncoder
    {
        public IList<BitmapFrame> Frames { get; } = new List<BitmapFrame>();
        internal abstract ImageFormat Format { get; }
        public void Save(Stream stream) => Frames[0].Bitmap.Save(stream, Format);
    }

    public sealed class PngBitmapEncoder : BitmapEncoder { internal override ImageFormat Format => ImageFormat.Png; }
    public sealed class BmpBitmapEncoder : BitmapEncoder { internal override ImageFormat Format => ImageFormat.Bmp; }
    public sealed class GifBitmapEncoder : BitmapEncoder { internal override ImageFormat Format => ImageFormat.Gif; }
    public sealed class JpegBitmapEncoder : BitmapEncoder { internal override ImageFormat Format => ImageFormat.Jpeg; }
}
