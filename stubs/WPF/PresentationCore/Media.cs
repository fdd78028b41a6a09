// Run-time stand-in of the WPF 2D media types the program uses (Mono has no WPF): colours, brushes and
// their converter, pens, fonts, and drawings that DrawingVisual records and RenderTargetBitmap paints with
// System.Drawing. Animations are kept but not played, and hit tests find nothing: no scene is rendered.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Media.Animation;

namespace System.Windows.Media
{
    public struct Color
    {
        public byte A { get; set; }
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }
        public static Color FromArgb(byte a, byte r, byte g, byte b) => new Color { A = a, R = r, G = g, B = b };
        public static Color FromRgb(byte r, byte g, byte b) => FromArgb(255, r, g, b);
        internal static Color FromDrawing(System.Drawing.Color c) => FromArgb(c.A, c.R, c.G, c.B);
        internal System.Drawing.Color ToDrawing() => System.Drawing.Color.FromArgb(A, R, G, B);
    }

    /// <summary>The named colours are the same ARGB values as System.Drawing's known colours.</summary>
    public static class Colors
    {
        private static Color Named(string name) => Color.FromDrawing(System.Drawing.Color.FromName(name));
        public static Color Black => Named("Black");
        public static Color Blue => Named("Blue");
        public static Color LightCoral => Named("LightCoral");
        public static Color LightGreen => Named("LightGreen");
        public static Color Orange => Named("Orange");
        public static Color Red => Named("Red");
        public static Color Transparent => Named("Transparent");
        public static Color White => Named("White");
        public static Color Yellow => Named("Yellow");
    }

    public abstract class Brush : Animatable
    {
        public double Opacity { get; set; } = 1.0;
    }

    public sealed class SolidColorBrush : Brush
    {
        public static readonly DependencyProperty ColorProperty = DependencyProperty.Register("Color", typeof(Color), typeof(SolidColorBrush));
        public SolidColorBrush() { }
        public SolidColorBrush(Color color) { Color = color; }
        public Color Color { get; set; }
    }

    public sealed class VisualBrush : Brush
    {
        public VisualBrush() { }
        public VisualBrush(Visual visual) { Visual = visual; }
        public Visual Visual { get; set; }
    }

    public static class Brushes
    {
        /// <summary>
        /// Each access builds a new, unfrozen brush that can be changed. In WPF the Brushes
        /// properties give frozen brushes, and changing one throws an InvalidOperationException.
        /// </summary>
        private static SolidColorBrush Named(string name) => new SolidColorBrush(Color.FromDrawing(System.Drawing.Color.FromName(name)));
        public static SolidColorBrush AntiqueWhite => Named("AntiqueWhite");
        public static SolidColorBrush Aquamarine => Named("Aquamarine");
        public static SolidColorBrush Beige => Named("Beige");
        public static SolidColorBrush Black => Named("Black");
        public static SolidColorBrush Blue => Named("Blue");
        public static SolidColorBrush Brown => Named("Brown");
        public static SolidColorBrush CadetBlue => Named("CadetBlue");
        public static SolidColorBrush Coral => Named("Coral");
        public static SolidColorBrush CornflowerBlue => Named("CornflowerBlue");
        public static SolidColorBrush DarkGray => Named("DarkGray");
        public static SolidColorBrush DarkMagenta => Named("DarkMagenta");
        public static SolidColorBrush DarkOrange => Named("DarkOrange");
        public static SolidColorBrush DarkRed => Named("DarkRed");
        public static SolidColorBrush DarkSlateBlue => Named("DarkSlateBlue");
        public static SolidColorBrush DarkSlateGray => Named("DarkSlateGray");
        public static SolidColorBrush Firebrick => Named("Firebrick");
        public static SolidColorBrush ForestGreen => Named("ForestGreen");
        public static SolidColorBrush Goldenrod => Named("Goldenrod");
        public static SolidColorBrush Gray => Named("Gray");
        public static SolidColorBrush Green => Named("Green");
        public static SolidColorBrush IndianRed => Named("IndianRed");
        public static SolidColorBrush Ivory => Named("Ivory");
        public static SolidColorBrush LightBlue => Named("LightBlue");
        public static SolidColorBrush LightCyan => Named("LightCyan");
        public static SolidColorBrush LightGray => Named("LightGray");
        public static SolidColorBrush LightGreen => Named("LightGreen");
        public static SolidColorBrush MediumVioletRed => Named("MediumVioletRed");
        public static SolidColorBrush Olive => Named("Olive");
        public static SolidColorBrush Orange => Named("Orange");
        public static SolidColorBrush OrangeRed => Named("OrangeRed");
        public static SolidColorBrush Red => Named("Red");
        public static SolidColorBrush Salmon => Named("Salmon");
        public static SolidColorBrush Silver => Named("Silver");
        public static SolidColorBrush SlateBlue => Named("SlateBlue");
        public static SolidColorBrush SlateGray => Named("SlateGray");
        public static SolidColorBrush SteelBlue => Named("SteelBlue");
        public static SolidColorBrush Tan => Named("Tan");
        public static SolidColorBrush Thistle => Named("Thistle");
        public static SolidColorBrush Turquoise => Named("Turquoise");
        public static SolidColorBrush Violet => Named("Violet");
        public static SolidColorBrush Yellow => Named("Yellow");
        public static SolidColorBrush YellowGreen => Named("YellowGreen");
    }

    /// <summary>Reads a colour name ("Red"), "#RRGGBB" or "#AARRGGBB" into a SolidColorBrush.</summary>
    public sealed class BrushConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) => sourceType == typeof(string);

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = (value as string ?? throw new NotSupportedException()).Trim();
            if (text.StartsWith("#"))
            {
                uint argb = uint.Parse(text.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                // Only six or eight hex digits are read here, so "#RGB" and "#ARGB" throw a
                // FormatException in this stub. WPF's BrushConverter accepts them and expands each
                // digit.
                if (text.Length == 7) argb |= 0xFF000000;
                else if (text.Length != 9) throw new FormatException(text);
                return new SolidColorBrush(Color.FromArgb((byte)(argb >> 24), (byte)(argb >> 16), (byte)(argb >> 8), (byte)argb));
            }
            System.Drawing.Color named = System.Drawing.Color.FromName(text);
            if (!named.IsKnownColor) throw new FormatException(text);
            return new SolidColorBrush(Color.FromDrawing(named));
        }
    }

    public sealed class Pen
    {
        public Pen() { }
        public Pen(Brush brush, double thickness) { Brush = brush; Thickness = thickness; }
        public Brush Brush { get; set; }
        public double Thickness { get; set; }
    }

    public class FontFamily
    {
        public FontFamily() { }
        public FontFamily(string familyName) { Source = familyName; }
        public string Source { get; set; }
    }

    public class Typeface
    {
        public Typeface(string typefaceName) { FontFamily = new FontFamily(typefaceName); }
        public FontFamily FontFamily { get; }
    }

    public class FormattedText
    {
        public FormattedText(string textToFormat, CultureInfo culture, FlowDirection flowDirection, Typeface typeface, double emSize, Brush foreground)
        { Text = textToFormat; Typeface = typeface; EmSize = emSize; Foreground = foreground; }
        internal string Text { get; }
        internal Typeface Typeface { get; }
        internal double EmSize { get; }
        internal Brush Foreground { get; }
    }

    public abstract class Visual { }

    /// <summary>Records what is drawn into it; RenderTargetBitmap paints the record.</summary>
    public class DrawingVisual : Visual
    {
        internal List<Action<System.Drawing.Graphics>> Drawing = new List<Action<System.Drawing.Graphics>>();

        public DrawingContext RenderOpen() => new DrawingContext(this);
    }

    /// <summary>Collects drawing calls and, on Close, replaces its visual's drawing with them.</summary>
    public class DrawingContext : IDisposable
    {
        private readonly DrawingVisual visual;
        private List<Action<System.Drawing.Graphics>> drawing = new List<Action<System.Drawing.Graphics>>();

        internal DrawingContext(DrawingVisual visual) { this.visual = visual; }

        internal static System.Drawing.Color ColorOf(Brush brush) =>
            brush is SolidColorBrush solid ? System.Drawing.Color.FromArgb((int)(solid.Color.A * brush.Opacity), solid.Color.R, solid.Color.G, solid.Color.B) : System.Drawing.Color.Empty;

        public void DrawRectangle(Brush brush, Pen pen, Rect rectangle)
        {
            drawing.Add(g =>
            {
                var r = new System.Drawing.RectangleF((float)rectangle.X, (float)rectangle.Y, (float)rectangle.Width, (float)rectangle.Height);
                if (brush != null)
                    using (var b = new System.Drawing.SolidBrush(ColorOf(brush))) g.FillRectangle(b, r);
                if (pen != null && pen.Brush != null)
                    using (var p = new System.Drawing.Pen(ColorOf(pen.Brush), (float)pen.Thickness)) g.DrawRectangle(p, r.X, r.Y, r.Width, r.Height);
            });
        }

        public void DrawText(FormattedText formattedText, Point origin)
        {
            drawing.Add(g =>
            {
                using (var font = new System.Drawing.Font(formattedText.Typeface.FontFamily.Source, (float)formattedText.EmSize, System.Drawing.GraphicsUnit.Pixel))
                using (var b = new System.Drawing.SolidBrush(ColorOf(formattedText.Foreground)))
                    g.DrawString(formattedText.Text, font, b, (float)origin.X, (float)origin.Y);
            });
        }

        public void Close()
        {
            if (drawing == null) return;
            visual.Drawing = drawing;
            drawing = null;
        }

        public void Dispose() => Close();
    }

    public abstract class ImageSource
    {
        public abstract double Width { get; }
        public abstract double Height { get; }
    }

    public sealed class Int32Collection : Collection<int>
    {
        public new void Add(int value) => base.Add(value);
        public new int Count => base.Count;
        public new int this[int index] { get => base[index]; set => base[index] = value; }
    }

    public sealed class PointCollection : Collection<Point>
    {
        public new void Add(Point value) => base.Add(value);
    }

    public struct PixelFormat
    {
        internal PixelFormat(string name) { Name = name; }
        internal string Name { get; }
    }

    public static class PixelFormats
    {
        public static PixelFormat Default => new PixelFormat("Default");
    }

    public enum HitTestResultBehavior { Stop, Continue }
    public enum HitTestFilterBehavior { ContinueSkipSelfAndChildren = 0, ContinueSkipChildren = 2, ContinueSkipSelf = 4, Continue = 6, Stop = 8 }
    public delegate HitTestResultBehavior HitTestResultCallback(HitTestResult result);
    public delegate HitTestFilterBehavior HitTestFilterCallback(DependencyObject potentialHitTestTarget);

    public abstract class HitTestParameters { }

    public sealed class PointHitTestParameters : HitTestParameters
    {
        public PointHitTestParameters(Point point) { }
    }

    public abstract class HitTestResult { }

    public static class VisualTreeHelper
    {
        /// <summary>Nothing is rendered here, so nothing is hit and the callback is not called.</summary>
        public static void HitTest(Visual reference, HitTestFilterCallback filterCallback, HitTestResultCallback resultCallback, HitTestParameters hitTestParameters) { }
    }
}

namespace System.Windows.Media.Animation
{
    /// <summary>Animations begun on it are not played: no animation clock runs here.</summary>
    public abstract class Animatable
    {
        public void BeginAnimation(DependencyProperty dp, AnimationTimeline animation) { }
    }

    public abstract class Timeline
    {
        public bool AutoReverse { get; set; }
        public RepeatBehavior RepeatBehavior { get; set; }
    }

    public abstract class AnimationTimeline : Timeline { }

    public sealed class ColorAnimation : AnimationTimeline
    {
        public ColorAnimation(Color fromValue, Color toValue, Duration duration) { From = fromValue; To = toValue; Duration = duration; }
        public Color From { get; set; }
        public Color To { get; set; }
        public Duration Duration { get; set; }
    }

    public struct RepeatBehavior
    {
        public static RepeatBehavior Forever => new RepeatBehavior { IsForever = true };
        public bool IsForever { get; private set; }
    }
}
