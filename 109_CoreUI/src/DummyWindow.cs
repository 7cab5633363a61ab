/*
 * Wraps a native window handle so it can be passed wherever either the WinForms or the WPF
 * IWin32Window is expected. The handle comes from a raw pointer, from a WPF Window through
 * WindowInteropHelper, or from another WPF wrapper, and Clear resets it to zero.
 */
using System;
using System.Windows.Forms;

namespace Core.UI
{
    internal class DummyWindow : IWin32Window, System.Windows.Interop.IWin32Window
    {
        public DummyWindow(IntPtr handle)
        {
            Handle = handle;
        }

        public DummyWindow(System.Windows.Window window)
        {
            Handle = new System.Windows.Interop.WindowInteropHelper(window).Handle;
        }

        public DummyWindow(System.Windows.Interop.IWin32Window win)
        {
            Handle = win.Handle;
        }

        public void Clear()
        {
            Handle = IntPtr.Zero;
        }

        #region IWin32Window Members

        public IntPtr Handle
        {
            get;
            private set;
        }

        #endregion
    }
}
