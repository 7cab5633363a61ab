/*
 * Exposes a raw window handle as a WinForms IWin32Window whose handle can be reassigned after
 * construction.
 */
using System;
using System.Windows.Forms;

namespace Core.UI
{
    public class WrapperIWin32Window : IWin32Window
    {
        private IntPtr _handle;

        public  IntPtr Handle
        {
            get {return _handle; }
            set { _handle = value; }
        }
        public WrapperIWin32Window(IntPtr handle)
        {
            _handle = handle;
        }
    }
}
