// Written for the build from its caller (217 Core.UI.Reporting's PrinterProperties: a printer's document
// properties dialog): the winspool call it makes, declared as the Windows API defines it. Only the members
// the callers use.
using System;
using System.Runtime.InteropServices;

namespace Core.Win32
{
	public static class WinSpool
	{
		[DllImport("winspool.drv", CharSet = CharSet.Unicode, EntryPoint = "DocumentPropertiesW", SetLastError = true)]
		public static extern int DocumentProperties(IntPtr hWnd, IntPtr hPrinter, string pDeviceName, IntPtr pDevModeOutput,
			IntPtr pDevModeInput, int fMode);
	}
}
