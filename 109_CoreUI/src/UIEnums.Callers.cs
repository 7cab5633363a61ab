namespace Core.UI {
	// Enums of Core.UI that the tree names but holds nowhere; their members are the ones the
	// callers (this part and the parts above it) name.

	/// <summary>How MiscUI.AlignControls lines controls up against an anchor.</summary>
	public enum AlignType {
		Left,
		Right,
		Top,
		Bottom,
		HMiddle,
		VMiddle,
		Below,
		CenterAlign
	}

	/// <summary>Which way CenterBehaviour centres the controls in their parent.</summary>
	public enum CenterType {
		Horizontal,
		Vertical
	}

	/// <summary>Which way a ButtonList lays out its buttons.</summary>
	public enum ButtonDirection {
		Horizontal,
		Vertical
	}

	/// <summary>The buttons of a list that show another text than their default (ButtonList.RenamedButtons).</summary>
	public enum ButtonNameEnum {
		AddAsImport,
		AddAsInsert,
		CancelAsClose,
		DeleteAsRemove,
		EditAsExport,
		EditAsInfo,
		EditAsInfoRename,
		EditAsView,
		OKAsMerge,
		OKAsOpen,
		Change,
		Close,
		CloseButton,
		Delete,
		Edit,
		EditButton,
		Export,
		OK,
		OkButton,
		OptionsButton,
		Properties,
		Rename,
		SelectAll
	}

	/// <summary>Whether a Card shows its contents.</summary>
	public enum CardState {
		Expanded,
		Collapsed,
		Maximized
	}

	/// <summary>How a Card sizes itself to its contents.</summary>
	public enum CardSizingMethod {
		Fast,
		MaintainMinimumSize,
		SizeToControlsHeight
	}

	/// <summary>
	/// The collective state of an editor, as bit flags; every state above NotEditable (Disabled,
	/// ReadOnly and both) draws the control-coloured background.
	/// </summary>
	[System.Flags]
	public enum EditState {
		Normal = 0,
		NotEditable = 1,
		Disabled = 2,
		ReadOnly = 4,
		DisabledAndRO = Disabled | ReadOnly
	}

	/// <summary>Where SmartEditor moves its automatic text.</summary>
	public enum AutoMoveTo {
		Top,
		Bottom,
		Prev,
		Next
	}
}
