// Written for the build from its callers (109 Core.UI: ColumnEditor, FolderEditor, NoFlickerGroupBox and
// WaitDisplay draw text and images on device contexts; 011 Core.Rpt.Print's PRINTER reads a printer's device caps): the gdi32 calls they make, declared as the Windows
// API defines them. Only the members the callers use.
using System;
using System.Runtime.InteropServices;

namespace Core.Win32
{
	public static class Gdi32
	{
		[DllImport("gdi32.dll")]
		public static extern IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj);

		[DllImport("gdi32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool DeleteObject(IntPtr hObject);

		[DllImport("gdi32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool DeleteDC(IntPtr hdc);

		[DllImport("gdi32.dll")]
		public static extern IntPtr CreateCompatibleDC(IntPtr hdc);

		[DllImport("gdi32.dll")]
		public static extern IntPtr CreateSolidBrush(uint crColor);

		[DllImport("gdi32.dll")]
		public static extern int GetDeviceCaps(IntPtr hdc, int nIndex);

		[DllImport("gdi32.dll")]
		public static extern int SetTextColor(IntPtr hdc, int crColor);

		[DllImport("gdi32.dll")]
		public static extern int SetBkMode(IntPtr hdc, int iBkMode);

		[DllImport("gdi32.dll", CharSet = CharSet.Unicode, EntryPoint = "GetTextExtentPoint32W")]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool GetTextExtentPoint32(IntPtr hdc, string lpString, int c, [Out] Structures.SIZE lpSize);

		[DllImport("gdi32.dll", CharSet = CharSet.Unicode, EntryPoint = "ExtTextOutW")]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool ExtTextOut(IntPtr hdc, int x, int y, uint fuOptions, ref Structures.RECT lprc, string lpString, uint cbCount, int[] lpDx);
	}
}
