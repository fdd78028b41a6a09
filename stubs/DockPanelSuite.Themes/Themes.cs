// Plain stand-ins for the four themes PPLMain sets (ThemeVS2005's VS2005Theme, ThemeVS2015's Light, Dark and
// Blue themes): each is PlainTheme in the colours of its Visual Studio original.
using System.Drawing;

namespace WeifenLuo.WinFormsUI.Docking
{
    public class VS2005Theme : PlainTheme
    {
        public override void Initialize(DockPanelColorPalette palette)
        {
            SetColors(palette, SystemColors.Control, SystemColors.ControlText, SystemColors.ActiveCaption, SystemColors.ActiveCaptionText, SystemColors.InactiveCaption, SystemColors.InactiveCaptionText);
        }
    }

    public class VS2015LightTheme : PlainTheme
    {
        public override void Initialize(DockPanelColorPalette palette)
        {
            SetColors(palette, Color.FromArgb(0xEE, 0xEE, 0xF2), Color.FromArgb(0x44, 0x44, 0x44), Color.FromArgb(0x00, 0x7A, 0xCC), Color.White, Color.FromArgb(0xCC, 0xCE, 0xDB), Color.FromArgb(0x44, 0x44, 0x44));
        }
    }

    public class VS2015DarkTheme : PlainTheme
    {
        public override void Initialize(DockPanelColorPalette palette)
        {
            SetColors(palette, Color.FromArgb(0x2D, 0x2D, 0x30), Color.FromArgb(0xF1, 0xF1, 0xF1), Color.FromArgb(0x00, 0x7A, 0xCC), Color.White, Color.FromArgb(0x3F, 0x3F, 0x46), Color.FromArgb(0xD0, 0xD0, 0xD0));
        }
    }

    public class VS2015BlueTheme : PlainTheme
    {
        public override void Initialize(DockPanelColorPalette palette)
        {
            SetColors(palette, Color.FromArgb(0x29, 0x39, 0x55), Color.White, Color.FromArgb(0xFF, 0xF2, 0x9D), Color.Black, Color.FromArgb(0x4D, 0x60, 0x82), Color.White);
        }
    }
}
