namespace Core.UI {
	public enum OldNBFormat {
		Currency,
		Rate,
		Number,
	}

	public enum PicklistItemType {
		Default,
		Percent,
		Count,
		SquareFootage,
	}

	public enum SpinButton {
		Top,
		Bottom,
	}

	/// <summary>
	/// Lists the user actions that can trigger pushing an edited value to its source.
	/// </summary>
	public enum UpdateSourceFrom {
		EnterKey,
		TabKey,
		SelectionChanged,
		TextMaxReached,
		ShiftTabKey,
		// Named by 149 (Ixrerio.UI.EWD: the quick entry grid's check box, category picker and add row), which no version of the enum held; added at the end, no number moved.
		MouseClick,
		Picker,
		Maximize,
		Editor,
		Initialize,
	}

	/// <summary>
	/// Five horizontal anchors, with intermediate positions between each edge and the center.
	/// </summary>
	public enum WindowHorizontalPositionEnum {
		Left,
		LeftOfCenter,
		Center,
		RightOfCenter,
		Right,
		// Named by MessageBoxDialog for the members next to the centre.
		LeftCenter = LeftOfCenter,
		RightCenter = RightOfCenter,
	}

	public enum WindowVerticalPositionEnum {
		Top,
		AboveCenter,
		Center,
		BelowCenter,
		Bottom,
		// Named by MessageBoxDialog for the members next to the centre.
		TopCenter = AboveCenter,
		BottomCenter = BelowCenter,
	}

	/// <summary>
	/// None leaves text casing unchanged.
	/// </summary>
	public enum XactCasing {
		Upper,
		Lower,
		None,
	}

	public enum Xm8WindowState {
		Normal,
		Minimized,
		Maximized,
	}
}
