// Written for the build from its callers (109 Core.UI: the editors, spinners, rich text boxes and windows
// handle these messages and set these styles): the Windows message numbers, styles, flags and hit-test
// codes they name, with the values the Windows API defines. Each class or enum holds only the members its
// callers name.
using System;

namespace Core.Win32
{
	/// <summary>Window messages (ColumnEditor).</summary>
	public enum WindowMessages
	{
		WM_NCCALCSIZE = 0x0083,
		WM_NCPAINT = 0x0085,
		WM_GETDLGCODE = 0x0087,
		WM_MOUSEMOVE = 0x0200,
		WM_LBUTTONDOWN = 0x0201,
		WM_RBUTTONDOWN = 0x0204,
		WM_MBUTTONDOWN = 0x0207,
	}

	/// <summary>Window messages (ButtonEditor, DropDownButton).</summary>
	public enum WindowsMessages
	{
		NCCALCSIZE = 0x0083,
		NCHITTEST = 0x0084,
		NCPAINT = 0x0085,
		WM_THEMECHANGED = 0x031A,
	}

	/// <summary>Window messages (MultiSelectTreeView).</summary>
	public enum Msgs
	{
		WM_ERASEBKGND = 0x0014,
	}

	/// <summary>Messages and hit-test codes as int constants (UpDownEditor).</summary>
	public static class Win32Consts
	{
		public const int WM_NCCALCSIZE = 0x0083;
		public const int WM_NCHITTEST = 0x0084;
		public const int WM_NCPAINT = 0x0085;
		public const int HTCLIENT = 1;
	}

	/// <summary>Constants of ValidatorTextBox and WaitDisplay.</summary>
	public static class Win32Constants
	{
		public const int WM_PASTE = 0x0302;
		public const int WS_EX_LAYERED = 0x00080000;
		public const byte AcSrcOver = 0x00;
		public const byte AcSrcAlpha = 0x01;
	}

	/// <summary>Rich edit messages (RtfDrawer, RichTextBoxPrintCtrl).</summary>
	public static class WindowMessageTypes
	{
		public const int EM_FORMATRANGE = 0x0439;
	}

	/// <summary>Messages of TextOnlyRTB.</summary>
	public static class NativeMethods
	{
		public const int EM_FORMATRANGE = 0x0439;
		public const int EM_SETTARGETDEVICE = 0x0448;
		public const int WM_KEYDOWN = 0x0100;
	}

	/// <summary>Window styles.</summary>
	[Flags]
	public enum WindowStyles
	{
		WS_BORDER = 0x00800000,
	}

	/// <summary>Extended window styles.</summary>
	[Flags]
	public enum WindowExStyles
	{
		WS_EX_CLIENTEDGE = 0x00000200,
	}

	/// <summary>SetWindowPos's flags.</summary>
	[Flags]
	public enum SetWindowPosFlags : uint
	{
		SWP_NOSIZE = 0x0001,
		SWP_NOMOVE = 0x0002,
		SWP_NOZORDER = 0x0004,
		SWP_NOACTIVATE = 0x0010,
		SWP_FRAMECHANGED = 0x0020,
	}

	/// <summary>GetDCEx's flags.</summary>
	[Flags]
	public enum GetDCExFlags : uint
	{
		DCX_WINDOW = 0x00000001,
		DCX_INTERSECTRGN = 0x00000080,
		DCX_USESTYLE = 0x00010000,
	}

	/// <summary>WM_NCHITTEST's results.</summary>
	public enum IntersectTestResult
	{
		HTCLIENT = 1,
		HTBORDER = 18,
	}

	/// <summary>The parts of the "button" theme class that Card draws.</summary>
	public enum GroupBoxParts
	{
		GBP_GROUPBOX = 4,
	}

	/// <summary>The group box's theme states.</summary>
	public enum GroupBoxState
	{
		GBS_NORMAL = 1,
	}

	/// <summary>Theme properties.</summary>
	public enum ThemeProperties
	{
		TMT_TITLECOLOR = 3826,
	}
}
