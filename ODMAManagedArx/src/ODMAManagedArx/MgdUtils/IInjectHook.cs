/*
 * Declares contracts for handling a window handle with attached hook state, and for receiving an
 * unhook callback.
 */
using System;

namespace ODMAManagedArx.MgdUtils
{
    public interface IHook
    {
        void ProcessWindow(IntPtr hwnd);
        WinHooks WinHook { get; set; }

    }

    public interface IUnhookHandler
    {
        void OnUnhook();
    }

}
