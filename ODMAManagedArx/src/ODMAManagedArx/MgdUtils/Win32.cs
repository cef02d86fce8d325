using System;
using System.Runtime.InteropServices;

namespace ODMAManagedArx.MgdUtils
{
    /// <summary>
    /// user32 calls that hide a window by making it a fully transparent layered window, and show it
    /// again by making it opaque. Windows only.
    /// </summary>
    public static class Win32
    {
        private const int GWL_EXSTYLE = -20;
        private const int WS_EX_LAYERED = 0x80000;
        private const uint LWA_ALPHA = 0x2;

        [DllImport("user32.dll", SetLastError = true)]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool SetLayeredWindowAttributes(IntPtr hWnd, uint crKey, byte bAlpha, uint dwFlags);

        public static void MakeTransparent(IntPtr hWnd)
        {
            SetAlpha(hWnd, 0);
        }

        public static void MakeVisible(IntPtr hWnd)
        {
            SetAlpha(hWnd, 255);
        }

        private static void SetAlpha(IntPtr hWnd, byte alpha)
        {
            SetWindowLong(hWnd, GWL_EXSTYLE, GetWindowLong(hWnd, GWL_EXSTYLE) | WS_EX_LAYERED);
            SetLayeredWindowAttributes(hWnd, 0, alpha, LWA_ALPHA);
        }
    }
}
