/*
 * Makes a window transparent when constructed and visible again on Dispose, so a using block hides
 * it for that scope.
 */
using System;
using System.Windows.Interop;
using System.Windows;

namespace ODMAManagedArx.MgdUtils
{
    public class WindowHider : IDisposable
    {
        private IntPtr _hWnd;

        public WindowHider(IntPtr hWnd)
        {
            _hWnd = hWnd; 
            Win32.MakeTransparent(_hWnd);
        }

        public void Dispose()
        {
            Win32.MakeVisible(_hWnd);
        }
    }
}
