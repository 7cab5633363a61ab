// Stand-in, written for this project: the DevExpress.XtraEditors.Controls enums that the
// project's code names, with the members it names. Not the vendor's code.
using System;

namespace DevExpress.XtraEditors.Controls {
	public enum ButtonPredefines {
		Glyph, Ellipsis, Combo, DropDown, Down, Up, Left, Right, SpinUp, SpinDown, SpinLeft, SpinRight,
		Plus, Minus, Delete, OK, Undo, Redo, Check, Radio
	}

	public enum ButtonStates { None, Normal, Hot, Hottrack, Pressed, Push, DeepPush, Disabled }

	public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }

	public enum TextEditStyles { Standard, DisableTextEditor }

	public enum ShowDropDown { SingleClick, Never }

	public enum PopupBorderStyles { Default, NoBorder, Simple, Flat, Single, Style3D, Etched }

	// PersistentCheckEdit picks glyph (int)CheckStyles * 4 + n from its strip.
	public enum CheckStyles { Standard, Radio, UserDefined, Style3D, Default }

	public enum CheckAlignStyles {
		NoText, LeftText, RightText, AlignRight, Center, CenterCenter, Far, Left, LeftCenter, MiddleLeft, Right, TopLeft
	}

	public enum CalcButtonStyle { Standard, Flat, Soft }

	public enum DateOnError { Undo, Null, Today }

	public enum DetailLevel { Minimum, Full }

	public enum FormatType { None, Numeric, DateTime }

	public enum LookUpFormatType { None, Numeric, DateTime }

	public enum InplaceType { Standalone, Bars }

	public enum ObjectType { None, Editor, Popup }

	public enum SpinStyles { Vertical, Horizontal }

	public enum StyleIndeterminate { Unchecked, Inactive, InactiveChecked, Grayed }

	public enum ProgressKind { Horizontal, Vertical }

	public enum ProgressViewStyle { Broken, Solid }

	public enum PictureSizeMode { Clip, Stretch, Zoom, StretchHorizontal, StretchVertical }

	[Flags]
	public enum BorderSide { None = 0, Left = 1, Top = 2, Right = 4, Bottom = 8, All = Left | Top | Right | Bottom }

	public enum MaskType { None, Simple, Numeric }

	public enum CellViewStyle { Flat }
}

namespace DevExpress.XtraEditors.Controls {
	// ManagedChar starts as new ItemState(), which is None.
	public enum ItemState { None, Added, Deleted }

	[Flags]
	public enum MaskDirectives { None = 0, ToLower = 1, ToUpper = 2 }
}
