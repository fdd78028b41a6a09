using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace LanlaNex
{
    /// <summary>
    /// The user32 calls of the grids and trees. Mono's user32 has no scroll or capture calls:
    /// there capture goes through Control.Capture, and the scroll position reads 0 and is left
    /// as the control has it.
    /// </summary>
    public static class WinFuncs
    {
        public const int SB_IHORZ = 0;
        public const int SB_IVERT = 1;
        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int HT_CAPTION = 0x2;

        /// <summary>
        /// Any other platform takes the fallbacks below instead of calling user32.
        /// </summary>
        private static readonly bool cWin32 = Environment.OSVersion.Platform == PlatformID.Win32NT;
        /// <summary>
        /// Only one control is remembered; a second SetCapture replaces it.
        /// </summary>
        private static Control cCaptured = null;

        [DllImport("user32.dll", EntryPoint = "GetScrollPos")]
        private static extern int NativeGetScrollPos(IntPtr hWnd, int nBar);

        [DllImport("user32.dll", EntryPoint = "SetScrollPos")]
        private static extern int NativeSetScrollPos(IntPtr hWnd, int nBar, int nPos, bool bRedraw);

        [DllImport("user32.dll", EntryPoint = "SetCapture")]
        private static extern IntPtr NativeSetCapture(IntPtr hWnd);

        [DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
        private static extern bool NativeReleaseCapture();

        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        public static int GetScrollPos(int hWnd, int nBar)
        {
            // Without user32 the position reads as 0.
            return cWin32 ? NativeGetScrollPos((IntPtr)hWnd, nBar) : 0;
        }

        public static int SetScrollPos(IntPtr hWnd, int nBar, int nPos, bool bRedraw)
        {
            return cWin32 ? NativeSetScrollPos(hWnd, nBar, nPos, bRedraw) : 0;
        }

        public static IntPtr SetCapture(IntPtr hWnd)
        {
            if (cWin32) return NativeSetCapture(hWnd);
            // A handle that belongs to no control captures nothing.
            cCaptured = Control.FromHandle(hWnd);
            if (cCaptured != null) cCaptured.Capture = true;
            // No previous capture handle is known off Win32, so zero is returned.
            return IntPtr.Zero;
        }

        public static bool ReleaseCapture()
        {
            if (cWin32) return NativeReleaseCapture();
            if (cCaptured != null) cCaptured.Capture = false;
            // Cleared, so a second release does nothing.
            cCaptured = null;
            return true;
        }
    }
}
