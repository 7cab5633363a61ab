/*
 * Wraps a native window handle, given at construction, as an IWindowHandle.
 */
using Jalterel.Core.Project;

namespace Core.Sys {
    public class XwWindow : IWindowHandle {
        private System.IntPtr Handle { set { _handle = value; } }

        System.IntPtr _handle;
        public XwWindow(System.IntPtr handle) {
            Handle = handle;
        }
    }
}
