// Run-time stand-in of the WPF element, input and interop types the program uses (Mono has no WPF).
// Elements keep their layout size and their event handlers; no WPF input reaches them here (the hosting
// ElementHost is a plain Windows Forms control), so the handlers are not called.
using System;
using System.Windows.Input;
using System.Windows.Media;

namespace System.Windows
{
    public interface IInputElement { }

    public class RoutedEventArgs : EventArgs
    {
        public bool Handled { get; set; }
    }

    [Flags]
    public enum DragDropEffects { None = 0, Copy = 1, Move = 2, Link = 4, Scroll = unchecked((int)0x80000000), All = unchecked((int)0x80000007) }

    public sealed class DragEventArgs : RoutedEventArgs
    {
        private DragEventArgs() { }
        public DragDropEffects Effects { get; set; }
        /// <summary>
        /// This always returns (0,0) here. WPF gives the pointer position relative to the element.
        /// </summary>
        public Point GetPosition(IInputElement relativeTo) => new Point();
    }

    public delegate void DragEventHandler(object sender, DragEventArgs e);

    public enum FlowDirection { LeftToRight, RightToLeft }

    public struct Duration
    {
        public Duration(TimeSpan timeSpan) { TimeSpan = timeSpan; }
        public TimeSpan TimeSpan { get; }
    }

    public class UIElement : Visual, IInputElement
    {
        public bool AllowDrop { get; set; }
        /// <summary>The size given by the last Arrange.</summary>
        public Size RenderSize { get; set; }

        public event DragEventHandler DragEnter;
        public event DragEventHandler DragOver;
        public event DragEventHandler Drop;
        public event MouseButtonEventHandler MouseDown;
        public event MouseButtonEventHandler MouseUp;
        public event MouseEventHandler MouseEnter;
        public event MouseEventHandler MouseLeave;
        public event MouseEventHandler MouseMove;
        public event MouseWheelEventHandler MouseWheel;

        /// <summary>
        /// This always returns false and moves no focus here, whereas WPF returns true when the
        /// element takes focus.
        /// </summary>
        public bool Focus() => false;
        public void Measure(Size availableSize) { }
        public void Arrange(Rect finalRect) { RenderSize = finalRect.Size; }
        protected virtual void OnRender(DrawingContext drawingContext) { }
    }

    public abstract class PresentationSource
    {
        /// <summary>No element is presented in a window of its own here.</summary>
        public static PresentationSource FromVisual(Visual visual) => null;
    }

    public static class Clipboard
    {
        public static void SetImage(System.Windows.Media.Imaging.BitmapSource image) => System.Windows.Forms.Clipboard.SetImage(image.Bitmap);
    }
}

namespace System.Windows.Interop
{
    public enum RenderMode { Default, SoftwareOnly }

    public sealed class HwndTarget
    {
        public RenderMode RenderMode { get; set; }
    }

    public sealed class HwndSource : PresentationSource
    {
        public HwndTarget CompositionTarget { get; } = new HwndTarget();
    }
}

namespace System.Windows.Input
{
    public enum MouseButtonState { Released, Pressed }

    public class MouseEventArgs : RoutedEventArgs
    {
        internal MouseEventArgs() { }
        public MouseButtonState LeftButton { get; internal set; }
        public MouseButtonState MiddleButton { get; internal set; }
        public MouseButtonState RightButton { get; internal set; }
        public Point GetPosition(IInputElement relativeTo) => new Point();
    }

    public class MouseButtonEventArgs : MouseEventArgs { internal MouseButtonEventArgs() { } }

    public class MouseWheelEventArgs : MouseEventArgs
    {
        internal MouseWheelEventArgs() { }
        public int Delta { get; internal set; }
    }

    public delegate void MouseEventHandler(object sender, MouseEventArgs e);
    public delegate void MouseButtonEventHandler(object sender, MouseButtonEventArgs e);
    public delegate void MouseWheelEventHandler(object sender, MouseWheelEventArgs e);

    public sealed class Cursor
    {
        internal Cursor(string name) { Name = name; }
        internal string Name { get; }
    }

    public static class Cursors
    {
        /// <summary>
        /// Each read makes a new Cursor, so two reads are never the same reference. WPF hands back
        /// one shared instance per cursor.
        /// </summary>
        public static Cursor No => new Cursor("No");
        public static Cursor ScrollE => new Cursor("ScrollE");
        public static Cursor ScrollNS => new Cursor("ScrollNS");
        public static Cursor ScrollW => new Cursor("ScrollW");
        public static Cursor SizeWE => new Cursor("SizeWE");
    }

    public static class Keyboard
    {
        /// <summary>No WPF keyboard input reaches this stand-in: no key reads as down.</summary>
        public static bool IsKeyDown(Key key) => false;
    }
}
