// Stand-in, written for this project: the DevExpress.XtraGrid enums that the project's code
// names, with the members it names. Not the vendor's code.
using System;

namespace DevExpress.XtraGrid {
	public enum ColumnSortOrder { None, Ascending, Descending }

	public enum SummaryItemType { Sum, Min, Max, Count, Average, Custom, None }

	public enum FormatConditionEnum { None, Equal, NotEqual, Between, NotBetween, Less, Greater, GreaterOrEqual, LessOrEqual }
}

namespace DevExpress.XtraGrid.Columns {
	public enum ColumnFilterType { None, Value, DisplayCriteria }

	[Flags]
	public enum ColumnOptions {
		None = 0,
		CanSorted = 0x1,
		CanGrouped = 0x2,
		CanMoved = 0x4,
		CanResized = 0x8,
		CanFocused = 0x10,
		CanFiltered = 0x20,
		ShowInCustomizationForm = 0x40,
		FixedWidth = 0x80,
		ReadOnly = 0x100,
		NonEditing = 0x200,
		AllowIncrementalSearch = 0x400,
		AllowSort = 0x800,
		CanFilter = 0x1000,
		CanHorzMerge = 0x2000,
		CanShowEditor = 0x4000,
		Editable = 0x8000,
		ShowCaption = 0x10000,
		ShowInExpressionEditor = 0x20000,
		StopResizing = 0x40000,
		UseInCustomizationForm = 0x80000
	}

	public enum FormatTypeEnum { None, Numeric, DateTime, Custom, Default, TxtAlign }
}

namespace DevExpress.XtraGrid.Views.Base {
	public enum ScrollVisibility { Never, Always, Auto }

	public enum ShowButtonModeEnum { ShowAlways, ShowForFocusedRow,
		// Named by 195 (Ixrerio.UI.PLControls), which no version of the enum held; added at the end, no number moved.
		ShowOnlyInEditor,
		// Named by 074 (XV.UI's BaseGridControl), which no version of the enum held; added at the end, no number moved.
		ShowForFocusedCell }
}

namespace DevExpress.XtraGrid.Views.Grid {
	[Flags]
	public enum BehaviorOptionsFlags : long {
		None = 0,
		AllowZoomDetail = 0x1,
		UseTabKey = 0x2,
		Editable = 0x4,
		AllowFilter = 0x8,
		AllowSort = 0x10,
		AllowGroup = 0x20,
		SmartVertScrollBar = 0x40,
		EnableMasterViewMode = 0x80,
		AutoUpdateTotalSummary = 0x100,
		AllowExpandEmptyDetails = 0x200,
		AllowOnlyOneMasterRowExpanded = 0x400,
		AllowRowSizing = 0x800,
		AutoFocusNewRow = 0x1000,
		AutoMoveRowFocus = 0x2000,
		AutoSelectAllInEditor = 0x4000,
		AutoZoomDetail = 0x8000,
		EnableDetailToolTip = 0x10000,
		KeepGroupExpandedOnSorting = 0x20000,
		MultiSelect = 0x40000,
		RowAutoHeight = 0x80000,
		ShowAllTableValuesInFilterPopup = 0x100000,
		SmartDetailHeight = 0x200000,
		UseNewCustomFilterDialog = 0x400000,
		// Named by Core.UI (109).
		AllowEditorShowMode = 0x800000,
		PartialGroupEditorShowMode = 0x1000000,
		MultiColumnDragDrop = 0x2000000,
		HandleMouseWheelIfRowsVisibleCountEqualsZero = 0x4000000,
		FocusLeaveOnTab = 0x8000000,
		DragUsingLeftButton = 0x10000000,
		ColumnNameInHint = 0x20000000,
		AutoDataSource = 0x40000000,
		AllowRowExpanding = 0x80000000,
		AllowRowExpandAnimation = 0x100000000,
		AllowChangeColumnCaption = 0x200000000,
		// Named by Core.UI.WinForms (182); the stand-in's grid draws no hot-tracking or tooltips and
		// sorts its rows itself, so these change nothing.
		NoHotTrack = 0x400000000,
		NoTooltip = 0x800000000,
		UseGridSorter = 0x1000000000,
		// Named by 132 (Ixrerio.UI.ThirdParty's JobView customer list).
		ColumnFilter = 0x2000000000,
		RowSelect = 0x4000000000,
		ColumnSorting = 0x8000000000,
		ColumnMoving = 0x10000000000,
		// Named by 195 (Ixrerio.UI.PLControls' grid settings); the stand-in's grid has none of these behaviours and the
		// enum has too few bits left for them all, so each is 0 and sets nothing.
		AllowCutRows = 0,
		AllowExpandCollapse = 0,
		AllowGridCopy = 0,
		AllowKeepFocusWhenFiltered = 0,
		AllowPasteRows = 0,
		AllowSelectionSave = 0,
		BestFitMaxRowCount25 = 0,
		CanUseDragAndDrop = 0,
		CanUseKeyDown = 0,
		CopyToClipboardWithColumnHeaders = 0,
		CursorDisabled = 0,
		DisplayLastRow = 0,
		DisplayRowIndicatorsOnlyOnView = 0,
		DoNotMoveFocusedRowOnLostFocus = 0,
		DontAllowCancelUpdateOnNewRowNavigation = 0,
		DontLoseCurrentCellValueOnMove = 0,
		EditorShowOnEnter = 0,
		EditorShowOnMouseUp = 0,
		EnableKeyboard = 0,
		EnterMovesNextCell = 0,
		Enter_MovePrevMoveNextColumn = 0,
		HandleMouseEdit = 0,
		ImmediateEditor = 0,
		IntegralVScrolling = 0,
		KeepFocusedRowOnUpdate = 0,
		LeftTabAutoEdit = 0,
		LeftTabControl = 0,
		MouseRightSelectsRow = 0,
		MoveGroupDown = 0,
		NO_ITERATOR_COLUMN_SELECTED_MESSAGE = 0,
		NavigateOutOfZeroRowWhenSingleMode = 0,
		OptimizedResizing = 0,
		OptionsBehavior = 0,
		OptionsSorting = 0,
		Process_TAB = 0,
		ResizingIncludesMargin = 0,
		RightTabAutoEdit = 0,
		RightTabControl = 0,
		RightTabEditVertical = 0,
		VariableRowHeight = 0,
		WantsFocusOnHover = 0,
		// Named by 074 (XV.UI's labor burden grids); as above, the stand-in's grid has none of these, so each is 0.
		ColumnCantRemoveOnColumnChooser = 0,
		CopyToClipboardEnabled = 0,
		NavigationPrevHotTrackedColumn = 0,
		SortByColumnHeaderControlDisabled = 0,
	}

	[Flags]
	public enum ViewOptionsFlags {
		None = 0,
		AutoWidth = 0x1,
		ShowFilterPanel = 0x2,
		ShowGroupPanel = 0x4,
		ShowHorzLines = 0x8,
		ShowIndicator = 0x10,
		ShowVertLines = 0x20,
		ShowDetailButtons = 0x40,
		ShowColumns = 0x80,
		SingleFocusStyle = 0x100,
		AutoCalcPreviewLineCount = 0x200,
		AutoCreateColumnMode = 0x400,
		ShowFooter = 0x800,
		ShowGroupedColumns = 0x1000,
		ShowNewItemRow = 0x2000,
		ShowPreview = 0x4000,
		// Named by Core.UI (109).
		UseFixedDataSourceOnExpand = 0x8000,
		EnableGroupRowEvents = 0x10000,
		DisplayEditorInDesignMode = 0x20000,
		ColumnHeaderAutoHeight = 0x40000,
		ColumnAutoWidth = 0x80000,
		AnimationAllowResizeGrid = 0x100000,
		AllowCellMerge = 0x200000,
		// Named by 195 (Ixrerio.UI.PLControls' grid settings); the stand-in's grid has none of these behaviours and the
		// enum has too few bits left for them all, so each is 0 and sets nothing.
		AllowCopyPasteForEditingCells = 0,
		BestFitColumns = 0,
		ColumnPanelRowHeightSizeable = 0,
		DisableDisabledAppearance = 0,
		Editable = 0,
		EnableAlphaCycling = 0,
		EnableAppearanceEvenRow = 0,
		EnableAppearanceOddRow = 0,
		EnableEditingFromClick = 0,
		EnableViewContextMenu = 0,
		RowAutoHeight = 0,
		RowBorderDouble = 0,
		ShowDisabledBackColor = 0,
	}

	[Flags]
	public enum MenuOptionsFlags {
		None = 0,
		EnableColumnMenu = 0x1,
		EnableFooterMenu = 0x2,
		EnableGroupPanelMenu = 0x4
	}

	[Flags]
	public enum PrintOptionsFlags {
		None = 0,
		AutoWidth = 0x1,
		ExpandAllGroups = 0x2,
		PrintFooter = 0x4,
		PrintGroupFooter = 0x8,
		PrintHeader = 0x10,
		PrintHorzLines = 0x20,
		PrintVertLines = 0x40
	}

	[Flags]
	public enum ScrollStyleFlags {
		None = 0,
		LiveHorzScroll = 0x1,
		LiveVertScroll = 0x2
	}

	public enum ViewBorderStyle { ThinFlat, NoBorder, Style3D, HotFlat,
		// Named by 195 (Ixrerio.UI.PLControls), which no version of the enum held; added at the end, no number moved.
		Office2003 }

	public enum DrawFocusRectStyle { None, CellFocus, RowFocus }

	public enum GridState { Normal, Editing, ColumnDown, ColumnDragging, ColumnSizing, RowSizing, RowDetailSizing }

	public enum GroupFooterShowMode { Hidden, VisibleIfExpanded, VisibleAlways }

	public enum GridMenuType { Column, Group, Summary }

	public enum RowVisibleState { Hidden, Visible, Partially }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo {
	public enum GridHitTest {
		None, Column, ColumnEdge, ColumnButton, ColumnFilterButton, ColumnPanel, RowIndicator, Row, RowCell,
		RowEdge, RowDetail, RowDetailEdge, RowDetailIndicator, RowPreview, RowGroupButton, CellButton, EmptyRow,
		GroupPanel, GroupPanelColumn, GroupPanelColumnFilterButton, FilterCloseButton
	}

	public enum GridColumnInfoType { Column, DataColumn, Indicator }
}

namespace DevExpress.XtraGrid.Views.Card.ViewInfo {
	public enum CardHitTest { None, Field, FieldCaption, FieldValue, Separator, CardUpButton, CardDownButton }
}

namespace DevExpress.XtraGrid {
	public enum SummaryItemShowStyle { ShowInGroupRow, ShowInColumn }

	public enum ExpressionOperators { Equals, NotEquals, Greater, GreaterOrEqual, Less, LessOrEqual, Like, NotLike, Blanks, NonBlanks }
}
