// Plain stand-in for the themes of the DockPanelSuite theme packages (ThemeVS2005, ThemeVS2015: not served):
// the parts a DockPanel needs to lay out and show its contents (flat tab strips, captions, auto-hide strips,
// splitters, drop indicators), drawn in each theme's colours with no images.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using static WeifenLuo.WinFormsUI.Docking.DockPanelExtender;

namespace WeifenLuo.WinFormsUI.Docking
{
    public abstract class PlainTheme : ThemeBase, IPaletteFactory
    {
        protected PlainTheme()
        {
            Skin = new DockPanelSkin();
            ColorPalette = new DockPanelColorPalette(this);
            Measures.SplitterSize = 4;
            Factory f = new Factory();
            Extender.AutoHideStripFactory = f;
            Extender.AutoHideWindowFactory = f;
            Extender.DockIndicatorFactory = f;
            Extender.DockOutlineFactory = f;
            Extender.DockPaneCaptionFactory = f;
            Extender.DockPaneSplitterControlFactory = f;
            Extender.DockPaneStripFactory = f;
            Extender.DockWindowFactory = f;
            Extender.PaneIndicatorFactory = f;
            Extender.PanelIndicatorFactory = f;
            Extender.WindowSplitterControlFactory = f;
        }

        public abstract void Initialize(DockPanelColorPalette palette);

        protected static void SetColors(DockPanelColorPalette p, Color back, Color text, Color active, Color activeText, Color inactive, Color inactiveText)
        {
            p.MainWindowActive.Background = back;
            p.AutoHideStripDefault.Background = back;
            p.AutoHideStripDefault.Text = text;
            p.AutoHideStripDefault.Border = inactive;
            p.TabUnselected.Background = back;
            p.TabUnselected.Text = text;
            p.TabSelectedActive.Background = active;
            p.TabSelectedActive.Text = activeText;
            p.TabSelectedInactive.Background = inactive;
            p.TabSelectedInactive.Text = inactiveText;
            p.ToolWindowCaptionActive.Background = active;
            p.ToolWindowCaptionActive.Text = activeText;
            p.ToolWindowCaptionInactive.Background = inactive;
            p.ToolWindowCaptionInactive.Text = inactiveText;
        }

        static void DrawTab(Graphics g, Rectangle r, string text, Font font, Color back, Color fore, bool vertical)
        {
            using (SolidBrush b = new SolidBrush(back)) g.FillRectangle(b, r);
            using (Pen p = new Pen(fore)) g.DrawRectangle(p, r.X, r.Y, r.Width - 1, r.Height - 1);
            GraphicsState lState = g.Save();
            if (vertical)
            {
                g.TranslateTransform(r.Right, r.Top);
                g.RotateTransform(90);
                r = new Rectangle(0, 0, r.Height, r.Width);
            }
            using (SolidBrush b = new SolidBrush(fore))
            using (StringFormat sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter, FormatFlags = StringFormatFlags.NoWrap })
                g.DrawString(text, font, b, r, sf);
            g.Restore(lState);
        }

        class Factory : IAutoHideStripFactory, IAutoHideWindowFactory, IDockIndicatorFactory, IDockOutlineFactory, IDockPaneCaptionFactory,
            IDockPaneSplitterControlFactory, IDockPaneStripFactory, IDockWindowFactory, IPaneIndicatorFactory, IPanelIndicatorFactory, IWindowSplitterControlFactory
        {
            public AutoHideStripBase CreateAutoHideStrip(DockPanel panel) { return new AutoHideStrip(panel); }
            public DockPanel.AutoHideWindowControl CreateAutoHideWindow(DockPanel panel) { return new DockPanel.AutoHideWindowControl(panel); }
            public DockPanel.DockDragHandler.DockIndicator CreateDockIndicator(DockPanel.DockDragHandler dockDragHandler) { return new DockPanel.DockDragHandler.DockIndicator(dockDragHandler); }
            public DockOutlineBase CreateDockOutline() { return new Outline(); }
            public DockPaneCaptionBase CreateDockPaneCaption(DockPane pane) { return new Caption(pane); }
            public DockPane.SplitterControlBase CreateSplitterControl(DockPane pane) { return new DockPane.SplitterControlBase(pane); }
            public DockPaneStripBase CreateDockPaneStrip(DockPane pane) { return new PaneStrip(pane); }
            public DockWindow CreateDockWindow(DockPanel dockPanel, DockState dockState) { return new Window(dockPanel, dockState); }
            /// <summary>
            /// The theme argument is ignored here and below: indicators are plain system-colour
            /// squares. DockPanelSuite draws them from the theme's images.
            /// </summary>
            public DockPanel.IPaneIndicator CreatePaneIndicator(ThemeBase theme) { return new Indicator(DockStyle.None); }
            public DockPanel.IPanelIndicator CreatePanelIndicator(DockStyle style, ThemeBase theme) { return new Indicator(style); }
            public SplitterBase CreateSplitterControl(ISplitterHost host) { return new WindowSplitter(host); }
        }

        class Window : DockWindow
        {
            public Window(DockPanel dockPanel, DockState dockState) : base(dockPanel, dockState) { }
        }

        class WindowSplitter : SplitterBase
        {
            readonly ISplitterHost cHost;
            public WindowSplitter(ISplitterHost host) { cHost = host; }
            protected override int SplitterSize { get { return cHost.DockPanel.Theme.Measures.SplitterSize; } }
            protected override void StartDrag() { cHost.DockPanel.BeginDrag(cHost, ((Control)cHost).RectangleToScreen(Bounds)); }
        }

        // No outline is drawn while a window is dragged; the indicators still show where it will dock.
        class Outline : DockOutlineBase
        {
            protected override void OnShow() { }
            protected override void OnClose() { }
        }

        // The pane indicator is a 3 x 3 grid (top, left, fill, right, bottom); a panel indicator is one square.
        class Indicator : Control, DockPanel.IPaneIndicator, DockPanel.IPanelIndicator
        {
            const int S = 24;
            readonly DockStyle cDock;
            DockStyle cStatus;

            public Indicator(DockStyle dock)
            {
                cDock = dock;
                Size = dock == DockStyle.None ? new Size(3 * S, 3 * S) : new Size(S, S);
            }

            public GraphicsPath DisplayingGraphicsPath { get { GraphicsPath p = new GraphicsPath(); p.AddRectangle(ClientRectangle); return p; } }
            public DockStyle Status { get { return cStatus; } set { cStatus = value; Invalidate(); } }

            Rectangle Zone(DockStyle d)
            {
                if (cDock != DockStyle.None) return d == cDock ? ClientRectangle : Rectangle.Empty;
                Point c = d == DockStyle.Top ? new Point(1, 0) : d == DockStyle.Left ? new Point(0, 1) : d == DockStyle.Right ? new Point(2, 1) : d == DockStyle.Bottom ? new Point(1, 2) : new Point(1, 1);
                return new Rectangle(c.X * S, c.Y * S, S, S);
            }

            public DockStyle HitTest(Point pt)
            {
                pt = PointToClient(pt);
                if (Visible)
                    foreach (DockStyle d in new[] { DockStyle.Top, DockStyle.Left, DockStyle.Fill, DockStyle.Right, DockStyle.Bottom })
                        if (Zone(d).Contains(pt)) return d;
                return DockStyle.None;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                e.Graphics.Clear(SystemColors.Control);
                foreach (DockStyle d in new[] { DockStyle.Top, DockStyle.Left, DockStyle.Fill, DockStyle.Right, DockStyle.Bottom })
                {
                    Rectangle r = Zone(d);
                    if (r.IsEmpty) continue;
                    r.Inflate(-2, -2);
                    e.Graphics.FillRectangle(d == cStatus ? SystemBrushes.Highlight : SystemBrushes.ControlDark, r);
                }
            }
        }

        class Caption : DockPaneCaptionBase
        {
            public Caption(DockPane pane) : base(pane) { SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true); }

            protected override int MeasureHeight() { return Font.Height + 6; }
            protected override void OnRefreshChanges() { Invalidate(); }

            /// <summary>
            /// Only the caption text is drawn here. DockPanelSuite's captions also carry close and
            /// auto-hide buttons.
            /// </summary>
            protected override void OnPaint(PaintEventArgs e)
            {
                ToolWindowCaptionPalette p = DockPane.IsActivated ? DockPane.DockPanel.Theme.ColorPalette.ToolWindowCaptionActive : DockPane.DockPanel.Theme.ColorPalette.ToolWindowCaptionInactive;
                e.Graphics.Clear(p.Background);
                TextRenderer.DrawText(e.Graphics, DockPane.CaptionText, Font, new Rectangle(4, 0, Width - 8, Height), p.Text, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
        }

        class PaneStrip : DockPaneStripBase
        {
            public PaneStrip(DockPane pane) : base(pane) { SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true); }

            protected override int MeasureHeight()
            {
                return Appearance == DockPane.AppearanceStyle.ToolWindow && Tabs.Count <= 1 ? 0 : Font.Height + 8;
            }

            protected override Rectangle GetTabBounds(Tab tab)
            {
                // Every tab gets the same width, at most 160 pixels, so 5 tabs in a 600-pixel
                // strip are 120 each. DockPanelSuite's strips size each tab by its text.
                int w = Math.Min(160, Width / Math.Max(1, Tabs.Count));
                return new Rectangle(Tabs.IndexOf(tab) * w, 0, w, Height);
            }

            protected override int HitTest(Point point)
            {
                for (int i = 0; i < Tabs.Count; i++)
                    if (GetTabBounds(Tabs[i]).Contains(point)) return i;
                return -1;
            }

            /// <summary>
            /// This does nothing, because every tab is squeezed into the strip's width.
            /// DockPanelSuite's document strips instead scroll the chosen tab into view.
            /// </summary>
            protected override void EnsureTabVisible(IDockContent content) { }
            protected override void OnRefreshChanges() { Invalidate(); }

            public override GraphicsPath GetOutline(int index)
            {
                GraphicsPath p = new GraphicsPath();
                p.AddRectangle(DockPane.RectangleToClient(RectangleToScreen(GetTabBounds(Tabs[index]))));
                return p;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                DockPanelColorPalette p = DockPane.DockPanel.Theme.ColorPalette;
                e.Graphics.Clear(p.MainWindowActive.Background);
                foreach (Tab t in Tabs)
                {
                    bool lSelected = t.Content == DockPane.ActiveContent;
                    TabPalette s = DockPane.IsActivated ? p.TabSelectedActive : p.TabSelectedInactive;
                    DrawTab(e.Graphics, GetTabBounds(t), t.Content.DockHandler.TabText, Font, lSelected ? s.Background : p.TabUnselected.Background, lSelected ? s.Text : p.TabUnselected.Text, false);
                }
            }
        }

        // The strip covers the whole DockPanel and Mono ignores the Region that cuts it down to the edges,
        // so it keeps behind the dock windows, which leave the edges free for it.
        class AutoHideStrip : AutoHideStripBase
        {
            public AutoHideStrip(DockPanel panel) : base(panel)
            {
                SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
                panel.Layout += (s, e) => { if (Parent == panel && panel.Controls.GetChildIndex(this) != panel.Controls.Count - 1) SendToBack(); };
            }

            protected override int MeasureHeight() { return Font.Height + 6; }
            protected override void OnRefreshChanges() { Invalidate(); }

            IEnumerable<KeyValuePair<Tab, Rectangle>> Layout()
            {
                foreach (DockState s in new[] { DockState.DockLeftAutoHide, DockState.DockRightAutoHide, DockState.DockTopAutoHide, DockState.DockBottomAutoHide })
                {
                    Rectangle strip = GetTabStripRectangle(s);
                    bool vertical = s == DockState.DockLeftAutoHide || s == DockState.DockRightAutoHide;
                    int pos = 0;
                    foreach (Pane pane in GetPanes(s))
                        foreach (Tab tab in pane.AutoHideTabs)
                        {
                            int len = TextRenderer.MeasureText(tab.Content.DockHandler.TabText, Font).Width + 12;
                            yield return new KeyValuePair<Tab, Rectangle>(tab, vertical ? new Rectangle(strip.X, strip.Y + pos, strip.Width, len) : new Rectangle(strip.X + pos, strip.Y, len, strip.Height));
                            pos += len + 2;
                        }
                }
            }

            protected override Rectangle GetTabBounds(Tab tab)
            {
                foreach (KeyValuePair<Tab, Rectangle> t in Layout())
                    if (t.Key == tab) return t.Value;
                return Rectangle.Empty;
            }

            protected override IDockContent HitTest(Point point)
            {
                foreach (KeyValuePair<Tab, Rectangle> t in Layout())
                    if (t.Value.Contains(point)) return t.Key.Content;
                return null;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                AutoHideStripPalette p = DockPanel.Theme.ColorPalette.AutoHideStripDefault;
                e.Graphics.Clear(p.Background);
                foreach (KeyValuePair<Tab, Rectangle> t in Layout())
                    DrawTab(e.Graphics, t.Value, t.Key.Content.DockHandler.TabText, Font, p.Background, p.Text, t.Value.Height > t.Value.Width);
            }
        }
    }
}
