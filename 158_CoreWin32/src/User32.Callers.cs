// Written for the build from its callers (109 Core.UI: the message boxes, editors, spinners and windows): the
// user32 calls, constants and structures they use, declared as the Windows API defines them; and 182
// Core.UI.WinForms' SelectionGrid: GetKeyState. Only the members the callers use.
using System;
using System.Runtime.InteropServices;

namespace Core.Win32
{
	public static partial class User32
	{
		/// <summary>The sounds of MessageBeep (MB_ICON* values; both spellings the callers use).</summary>
		public enum MessageBeepType : uint
		{
			/// <summary>
			/// Several names share one value (Exclamation, IconExclamation and ICONEXCLAMATION are
			/// all 0x30), so turning a value back into its name may give any of them.
			/// </summary>
			Exclamation = 0x00000030,
			IconHand = 0x00000010,
			IconQuestion = 0x00000020,
			IconExclamation = 0x00000030,
			IconAsterisk = 0x00000040,
			ICONHAND = 0x00000010,
			ICONQUESTION = 0x00000020,
			ICONEXCLAMATION = 0x00000030,
			ICONINFORMATION = 0x00000040,
		}

		/// <summary>
		/// The enum's uint base matches the UINT MessageBeep takes, so a member passes straight
		/// through.
		/// </summary>
		[DllImport("user32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool MessageBeep(MessageBeepType type);

		/// <summary>The state of a virtual key: the high bit is set while it is down.</summary>
		[DllImport("user32.dll")]
		public static extern short GetKeyState(int nVirtKey);

		/// <summary>
		/// TRANSPARENT is the mode for Gdi32.SetBkMode, so text is drawn without filling its
		/// background; ETO_CLIPPED is the ExtTextOut option that clips the text to the rectangle
		/// passed.
		/// </summary>
		public const int TRANSPARENT = 1;
		public const uint ETO_CLIPPED = 0x0004;
		/// <summary>
		/// Combined, FLASHW_ALL | FLASHW_TIMERNOFG is 0x0F: flash both the caption and the taskbar
		/// button until the window comes to the foreground.
		/// </summary>
		public const uint FLASHW_ALL = 0x00000003;
		public const uint FLASHW_TIMERNOFG = 0x0000000C;

		/// <summary>FlashWindowEx's parameters.</summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct FLASHWINFO
		{
			/// <summary>
			/// cbSize must hold Marshal.SizeOf(typeof(FLASHWINFO)) before FlashWindowEx is called.
			/// That is 20 bytes in a 32-bit process, and 32 in a 64-bit one, where hwnd is aligned
			/// to 8 and the struct is padded to a multiple of 8.
			/// </summary>
			public uint cbSize;
			public IntPtr hwnd;
			public uint dwFlags;
			public uint uCount;
			public uint dwTimeout;
		}

		/// <summary>UpdateLayeredWindow's blend function.</summary>
		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public struct Blendfunction
		{
			/// <summary>
			/// Pack = 1 keeps the four bytes at 4 bytes in total. BlendOp takes
			/// Win32Constants.AcSrcOver and AlphaFormat takes AcSrcAlpha for per-pixel alpha; a
			/// SourceConstantAlpha of 255 leaves the bitmap's own alpha unscaled.
			/// </summary>
			public byte BlendOp;
			public byte BlendFlags;
			public byte SourceConstantAlpha;
			public byte AlphaFormat;
		}

		/// <summary>
		/// Each DC obtained from GetDC, GetWindowDC or GetDCEx has to be given back with ReleaseDC
		/// on the same window. GetWindowDC's DC covers the whole window, frame included.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern IntPtr GetDC(IntPtr hWnd);

		[DllImport("user32.dll")]
		public static extern IntPtr GetWindowDC(IntPtr hWnd);

		[DllImport("user32.dll")]
		public static extern IntPtr GetDCEx(IntPtr hWnd, IntPtr hrgnClip, GetDCExFlags flags);

		[DllImport("user32.dll")]
		public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

		[DllImport("user32.dll")]
		public static extern int FillRect(IntPtr hDC, ref Structures.RECT lprc, IntPtr hbr);

		/// <summary>
		/// A caret belongs to one thread and one window. Passing IntPtr.Zero as hBitmap gives a
		/// solid block of nWidth by nHeight, and each CreateCaret needs a matching DestroyCaret.
		/// </summary>
		[DllImport("user32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool CreateCaret(IntPtr hWnd, IntPtr hBitmap, int nWidth, int nHeight);

		[DllImport("user32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool DestroyCaret();

		[DllImport("user32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool ShowCaret(IntPtr hWnd);

		[DllImport("user32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool HideCaret(IntPtr hWnd);

		[DllImport("user32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool SetCaretPos(int x, int y);

		/// <summary>
		/// HandleRef keeps the object that owns the handle alive until the call returns.
		/// </summary>
		[DllImport("user32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool GetWindowRect(HandleRef hWnd, ref Structures.RECT lpRect);

		[DllImport("user32.dll")]
		public static extern IntPtr GetSystemMenu(IntPtr hWnd, [MarshalAs(UnmanagedType.Bool)] bool bRevert);

		[DllImport("user32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool EnableMenuItem(IntPtr hMenu, int uIDEnableItem, int uEnable);

		[DllImport("user32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool UpdateLayeredWindow(IntPtr hwnd, IntPtr hdcDst, ref System.Drawing.Point pptDst, ref System.Drawing.Size psize,
			IntPtr hdcSrc, ref System.Drawing.Point pptSrc, int crKey, ref Blendfunction pblend, int dwFlags);

		[DllImport("user32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, SetWindowPosFlags uFlags);

		/// <summary>
		/// These calls pass 32-bit values, which is enough for GWL_STYLE and GWL_EXSTYLE bits. A
		/// frame change takes effect only after SetWindowPos is called with SWP_FRAMECHANGED.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "SetWindowLongW")]
		public static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

		[DllImport("user32.dll", EntryPoint = "GetWindowLongW")]
		public static extern int GetWindowLong(IntPtr hWnd, int nIndex);

		[DllImport("user32.dll")]
		public static extern IntPtr GetCursor();

		[DllImport("user32.dll")]
		public static extern IntPtr SetCursor(IntPtr hCursor);

		[DllImport("user32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool IsWindowEnabled(IntPtr hWnd);

		[DllImport("user32.dll")]
		public static extern IntPtr GetForegroundWindow();

		[DllImport("user32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool BringWindowToTop(IntPtr hWnd);

		[DllImport("user32.dll")]
		public static extern int FlashWindowEx(ref FLASHWINFO pwfi);

		[DllImport("user32.dll", CharSet = CharSet.Unicode, EntryPoint = "FindWindowExW")]
		public static extern uint FindWindowEx(uint hwndParent, uint hwndChildAfter, string lpszClass, string lpszWindow);

		// Named by 108 (the XactNet client: lets the launched timer process take the foreground).
		[DllImport("user32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool AllowSetForegroundWindow(int dwProcessId);

		// Named by 107 (Xact.SetFocusToCC: restores the minimized Control Center before focusing it).
		public const int SW_RESTORE = 9;

		/// <summary>
		/// IsIconic is true while the window is minimized; ShowWindow with SW_RESTORE brings it
		/// back to its previous size.
		/// </summary>
		[DllImport("user32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool IsIconic(IntPtr hWnd);
	}
}
