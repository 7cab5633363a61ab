// Stand-in, written for this project: the DevExpress.Utils enums that the project's code names,
// with the members it names. Not the vendor's code.
using System;

namespace DevExpress.Utils {
	// ViewStyle indexes its alignment tables by these values: Default = 0, Near = 1, Center = 2, Far = 3.
	public enum HorzAlignment { Default, Near, Center, Far }

	// Indexed the same way: Default = 0, Top = 1, Center = 2, Bottom = 3.
	public enum VertAlignment { Default, Top, Center, Bottom }

	[Flags]
	public enum StyleOptions {
		None = 0,
		StyleEnabled = 0x1,
		UseBackColor = 0x2,
		UseDrawEndEllipsis = 0x4,
		UseDrawFocusRect = 0x8,
		UseFont = 0x10,
		UseForeColor = 0x20,
		UseHorzAlignment = 0x40,
		UseImage = 0x80,
		UseWordWrap = 0x100,
		UseVertAlignment = 0x200,
		UseBackColor2 = 0x400,
		Clickable = 0x800,
		HideSelection = 0x1000,
		StyleMandatory = 0x2000,
		StyleMergeAll = 0x4000,
		UseBorderColor = 0x8000,
		UseBorderSides = 0x10000,
		UseBorderStyle = 0x20000,
		UseDrawFocusRectangle = 0x40000,
		UseStringFormat = 0x80000,
		UseAll = 0xFFFFF
	}

	public enum XPThemeSupport {
		Default, Never, Always, Disabled, Enable, HotOnly, Interactive, Native, Optimized, Override,
		PaintBorderOnly, Runtime, Select, System, Themed_WinForms, Toolbar, Visible, XPTemplated
	}
}
