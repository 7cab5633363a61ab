using System;
using System.Runtime.InteropServices;

namespace Core.Win32 
{
	/// <summary>
	/// List of PInvokes relating to UXTheme DLL.
	/// </summary>
	public static partial class UXTheme 
	{    
		/// <summary>
		/// Determines if the underlying operating system contains uxTheme.dll
		/// (and therefore support theming XP support).
		/// </summary>
		public static bool OSHasUXThemeDLL() 
		{
			// Windows XP is NT 5.1, so NT 5.0 is rejected and any major version above 5 passes;
			// the 9x platforms never pass whatever their numbers.
			Version osVersion = System.Environment.OSVersion.Version;
			return System.Environment.OSVersion.Platform == PlatformID.Win32NT &&
				((osVersion.Major == 5 && osVersion.Minor >= 1) || osVersion.Major > 5);
		}

		[DllImport("uxtheme.dll", ExactSpelling = true)]
		public extern static IntPtr CloseThemeData(IntPtr hTheme);

		[DllImport("uxtheme.dll", ExactSpelling = true)]
		public extern static IntPtr DrawThemeBackground(IntPtr hTheme, IntPtr hdc, int iPartId,
			               int iStateId, ref Structures.RECT pRect, ref Structures.RECT clipRect);

		[DllImport("uxtheme.dll", ExactSpelling = true)]
		public extern static Int32 DrawThemeParentBackground(IntPtr hWnd, IntPtr hdc,
			               ref Structures.RECT pRect);

		/// <summary>
		/// The string goes to the DLL as UTF-16; passing -1 as the length draws up to the
		/// terminating null.
		/// </summary>
		[DllImport("uxtheme.dll", ExactSpelling = true, CharSet = CharSet.Unicode)]
		public extern static Int32 DrawThemeText(IntPtr hTheme, IntPtr hdc, int iPartId,
			               int iStateId, String text, int textLength, uint textFlags,
			               uint textFlags2, ref Structures.RECT pRect);

		/// <summary>
		/// Returns non-zero only while the application is being drawn with themes, which can be
		/// false even when IsThemeActive is true.
		/// </summary>
		[DllImport("uxtheme.dll", ExactSpelling = true)]
		public extern static int IsAppThemed();

		[DllImport("uxtheme.dll", ExactSpelling = true)]
		public extern static int IsThemeActive();

		/// <summary>
		/// Each non-zero handle returned here has to be released with CloseThemeData once drawing
		/// is finished, because it is a native resource that nothing frees for you.
		/// </summary>
		[DllImport("uxtheme.dll", ExactSpelling = true, CharSet = CharSet.Unicode)]
		public extern static IntPtr OpenThemeData(IntPtr hwnd, 
			[MarshalAs(UnmanagedType.LPTStr)]string pszClassList);

		/// <summary>
		/// The colour is returned as a COLORREF, with red in the low byte, so 0x000000FF is pure
		/// red, and it has to be converted before it can be used as a System.Drawing.Color.
		/// </summary>
		[DllImport("uxtheme.dll", ExactSpelling = true)]
		public extern static int GetThemeColor(IntPtr hTheme, int iPartId,
			               int iStateId, int iPropId, out uint color);

		/// <summary>
		/// These are the theme class names passed to OpenThemeData, and the part and state ids
		/// below are only valid for the class they belong to.
		/// </summary>
		public const string TEXTBOX =		"edit";
		public const string COMBOBOX =		"combobox";
		public const string SCROLLBAR =		"scrollbar";
		public const string BUTTON =		"button";
		public const string SPIN =			"spin";
		
		// from defines.h of explorer sample theme
		public const int TMT_TEXTCOLOR		= 3803;

		public enum ArrowBtnStates
		{
			ABS_UPNORMAL			= 1,
			ABS_UPHOT				= 2,
			ABS_UPPRESSED			= 3,
			ABS_UPDISABLED			= 4,
			ABS_DOWNNORMAL			= 5,
			ABS_DOWNHOT				= 6,
			ABS_DOWNPRESSED			= 7,
			ABS_DOWNDISABLED		= 8,
			ABS_LEFTNORMAL			= 9,
			ABS_LEFTHOT				= 10,
			ABS_LEFTPRESSED			= 11,
			ABS_LEFTDISABLED		= 12,
			ABS_RIGHTNORMAL			= 13,
			ABS_RIGHTHOT			= 14,
			ABS_RIGHTPRESSED		= 15,
			ABS_RIGHTDISABLED		= 16,
		}; // ArrowBtnStates

		public enum ButtonParts
		{
			BP_PUSHBUTTON		= 1,
			BP_RADIOBUTTON		= 2,
			BP_CHECKBOX			= 3,
			BP_GROUPBOX			= 4,
			BP_USERBUTTON		= 5,
		};

		public enum ComboBoxParts
		{ 
			CP_DROPDOWNBUTTON		= 1,
		}; 

		public enum DownSpinState
		{ 
			DNS_NORMAL				= 1,
			DNS_HOT					= 2,
			DNS_PRESSED				= 3,
			DNS_DISABLED			= 4,
			// Named by 109_CoreUI, which no version of the enum held; added at the end, no number moved.
			DOWNNORMAL = DNS_NORMAL,
			DOWNHOT = DNS_HOT,
			DOWNPRESSED = DNS_PRESSED,
			DOWNDISABLED = DNS_DISABLED,
		}; 

		public enum DropDownButtonStates
		{ 
			CBXS_NORMAL				= 1,
			CBXS_HOT				= 2,
			CBXS_PRESSED			= 3, 
			CBXS_DISABLED			= 4,
		}; 

		public enum EditParts
		{ 
			EP_EDITTEXT				= 1,
			EP_CARET				= 2,
		}; 

		/// <summary>
		/// The gaps in the numbering are deliberate, since the values have to match the native
		/// state ids exactly.
		/// </summary>
		public enum EditTextStates
		{
			ETS_NORMAL				= 1,
			ETS_DISABLED			= 4,
			ETS_READONLY			= 6
		}; 

		public enum PushButtonStates
		{ 
			PBS_NORMAL				= 1,
			PBS_HOT					= 2,
			PBS_PRESSED				= 3,
			PBS_DISABLED			= 4,
			PBS_DEFAULTED			= 5,
			// Named by 109_CoreUI, which no version of the enum held; added at the end, no number moved.
			Normal = PBS_NORMAL,
			Hot = PBS_HOT,
			Pressed = PBS_PRESSED,
			Disabled = PBS_DISABLED,
			Defaulted = PBS_DEFAULTED,
		}; 

		public enum ScrollbarParts
		{ 
			SBP_ARROWBTN			= 1,
		}; 

		public enum SpinParts
		{ 
			SPNP_UP					= 1,
			SPNP_DOWN				= 2,
			SPNP_UPHORZ				= 3,
			SPNP_DOWNHORZ			= 4,
		}; 

		public enum UpSpinState
		{
			UPS_NORMAL				= 1,
			UPS_HOT					= 2,
			UPS_PRESSED				= 3,
			UPS_DISABLED			= 4,
			// Named by 109_CoreUI, which no version of the enum held; added at the end, no number moved.
			UPNORMAL = UPS_NORMAL,
			UPHOT = UPS_HOT,
			UPPRESSED = UPS_PRESSED,
			UPDISABLED = UPS_DISABLED,
		}; 
	} // class UXTheme
} // namespace
