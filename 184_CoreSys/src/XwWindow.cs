/*
 * Holds a native window handle, set at construction or later through SetHandle.
 */
using System;

namespace Core.Sys {
	public class XwWindow : IWindowHandle {
		public XwWindow() {
		}
		public XwWindow(IntPtr handle) {
			Handle = handle;
		}
    public IntPtr Handle { get; private set; }
    public void SetHandle(IntPtr ptr)
    {
      Handle = ptr;
    }
	}
}
