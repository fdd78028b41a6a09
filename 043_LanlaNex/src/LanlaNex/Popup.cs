using System;
using System.Drawing;
using System.Windows.Forms;

namespace LanlaNex
{
    [Flags]
    public enum PopupAnimations
    {
        None = 0,
        Blend = 0x80000,
    }

    /// <summary>
    /// A borderless drop-down that shows one control (an info tip) over its owner. Blend fades it
    /// in and out.
    /// </summary>
    public class Popup : ToolStripDropDown
    {
        public PopupAnimations ShowingAnimation = PopupAnimations.None;
        public PopupAnimations HidingAnimation = PopupAnimations.None;
        public bool FocusOnOpen = true;

        // The callers size the popup to its content themselves, so the drop-down's own layout
        // (which would shrink it round its host) stays off whatever this says.
        public new bool AutoSize { get; set; }
        private Control cContent;
        private ToolStripControlHost cHost;
        private Timer cFade;
        private double cFadeStep;

        public Popup(Control pContent)
        {
            cContent = pContent;
            cHost = new ToolStripControlHost(pContent);
            cHost.Margin = Padding.Empty;
            cHost.Padding = Padding.Empty;
            cHost.AutoSize = false;
            Padding = Padding.Empty;
            Margin = Padding.Empty;
            DropShadowEnabled = false;
            base.AutoSize = false;
            Items.Add(cHost);
            // The host goes with the popup's items; left to its finalizer, Mono's host disposes its
            // control from the finalizer thread and fails.
            GC.SuppressFinalize(cHost);
            Size = pContent.Size;
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (cHost != null)
            {
                // The content first: the host places it by its size when its own size changes.
                cContent.Size = Size;
                cHost.Size = Size;
            }
        }

        protected override void OnOpened(EventArgs e)
        {
            base.OnOpened(e);
            // The host fills the popup, so its content starts at the corner (Mono's host centres
            // it by an older height).
            cContent.Location = Point.Empty;
            if (FocusOnOpen) cContent.Focus();
            if ((ShowingAnimation & PopupAnimations.Blend) != 0)
            {
                Opacity = 0.1;
                StartFade(0.15);
            }
        }

        protected override void OnClosing(ToolStripDropDownClosingEventArgs e)
        {
            StopFade();
            Opacity = 1.0;
            base.OnClosing(e);
        }

        private void StartFade(double pStep)
        {
            StopFade();
            cFadeStep = pStep;
            cFade = new Timer();
            cFade.Interval = 15;
            cFade.Tick += (s, a) =>
            {
                Opacity = Math.Min(1.0, Opacity + cFadeStep);
                if (Opacity >= 1.0) StopFade();
            };
            cFade.Start();
        }

        private void StopFade()
        {
            if (cFade == null) return;
            cFade.Stop();
            cFade.Dispose();
            cFade = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) StopFade();
            base.Dispose(disposing);
        }
    }
}
