// Written for the build from its callers (078 Ixrerio.Busi.DataTransfer: XfrUtils brings a running window to the
// front and sends it a message): the user32 calls they make, declared as the Windows API defines them. Only the
// members the callers use.
using System;
using System.Runtime.InteropServices;

namespace Core.Win32
{
	public static partial class User32
	{
		[DllImport("user32.dll", CharSet = CharSet.Unicode, EntryPoint = "FindWindowW")]
		public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

		[DllImport("user32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

		[DllImport("user32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool SetForegroundWindow(IntPtr hWnd);

		[DllImport("user32.dll", CharSet = CharSet.Unicode, EntryPoint = "SendMessageW")]
		public static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

		// Written for the build from its caller (143's SchedulePresenter: /kill posts the quit message to running timers).
		[DllImport("user32.dll", CharSet = CharSet.Unicode, EntryPoint = "PostMessageW")]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool PostMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

		// Written for the build from its caller (089's SmartObjectManager: a parent window for its message boxes).
		[DllImport("user32.dll")]
		public static extern IntPtr GetDesktopWindow();

		[DllImport("user32.dll")]
		public static extern IntPtr GetWindow(IntPtr hWnd, uint uCmd);
	}
}
