// Run-time stand-in of WPF's ElementHost (Mono has no WPF): a plain Windows Forms control that holds its
// WPF child and lays it out at the control's size. Nothing is drawn for the child: no scene is rendered here.
using System;
using System.Windows.Forms;

namespace System.Windows.Forms.Integration
{
    public class ElementHost : Control
    {
        private UIElement child;

        public UIElement Child
        {
            get { return child; }
            set { child = value; LayoutChild(); }
        }

        public bool BackColorTransparent { get; set; }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            LayoutChild();
        }

        private void LayoutChild()
        {
            if (child == null) return;
            child.Measure(new Size(Width, Height));
            child.Arrange(new Rect(0, 0, Width, Height));
        }
    }
}
