// Stand-in, written for this project: the grid's event argument classes and delegates that the
// project's code raises or handles, with the members it uses. Not the vendor's code.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid {
	public delegate void CustomSummaryEventHandler(object sender, CustomSummaryEventArgs e);
	public delegate void CustomSummaryExistEventHandler(object sender, CustomSummaryExistEventArgs e);
	public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);
}

namespace DevExpress.XtraGrid.Views.Base {
	public class CustomDrawEventArgs : EventArgs {
		Graphics graphics;
		Rectangle bounds;
		ViewStyle style;
		bool handled;
		public CustomDrawEventArgs(Graphics graphics, Rectangle bounds, ViewStyle style) {
			this.graphics = graphics;
			this.bounds = bounds;
			this.style = style;
		}
		public Graphics Graphics { get { return graphics; } }
		public Rectangle Bounds { get { return bounds; } }
		public ViewStyle Style { get { return style; } set { style = value; } }
		// A handler sets Handled when it has drawn the element itself.
		public bool Handled { get { return handled; } set { handled = value; } }
	}

	public class ExceptionEventArgs : EventArgs {
		Exception exception;
		string windowText;
		public ExceptionEventArgs(Exception exception, string windowText) {
			this.exception = exception;
			this.windowText = windowText;
		}
		public Exception Exception { get { return exception; } }
		public string WindowText { get { return windowText; } set { windowText = value; } }
		/// <summary>
		/// ErrorText is read-only in this stub and is always the exception's message, or "" when
		/// there is no exception. In the DevExpress grid, a handler can assign ErrorText to change
		/// the message the grid shows.
		/// </summary>
		public string ErrorText { get { return exception == null ? string.Empty : exception.Message; } }
	}

	// Raised when ValidatingEditor rejects the edited value; a handler may set IgnoreValue and a Value to
	// post instead.
	public class InvalidValueExceptionEventArgs : ExceptionEventArgs {
		public InvalidValueExceptionEventArgs(Exception exception, string windowText, object value) : base(exception, windowText) {
			Value = value;
		}
		public object Value { get; set; }
		public bool IgnoreValue { get; set; }
		// Whether the grid should show the error to the user, and whether it should throw it (Ixrerio.UI.Reporting's
		// property window sets both); this stand-in grid does neither, it only takes IgnoreValue and Value.
		public bool DisplayError { get; set; }
		public bool ThrowException { get; set; }
	}

	public class CustomRowCellEventArgs : EventArgs {
		internal int rowHandle;
		internal GridColumn column;
		public CustomRowCellEventArgs(int rowHandle, GridColumn column) {
			this.rowHandle = rowHandle;
			this.column = column;
		}
		public int RowHandle { get { return rowHandle; } }
		public GridColumn Column { get { return column; } }
	}

	public class FocusedRowChangedEventArgs : EventArgs {
		int prevFocusedRowHandle, focusedRowHandle;
		public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle) {
			this.prevFocusedRowHandle = prevFocusedRowHandle;
			this.focusedRowHandle = focusedRowHandle;
		}
		public int PrevFocusedRowHandle { get { return prevFocusedRowHandle; } }
		public int FocusedRowHandle { get { return focusedRowHandle; } }
	}

	public delegate void CustomDrawEventHandler(object sender, CustomDrawEventArgs e);
	public delegate void RowCustomDrawEventHandler(object sender, RowCustomDrawEventArgs e);
	public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);
	public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);
	public delegate void FocusedColumnChangedEventHandler(object sender, FocusedColumnChangedEventArgs e);
	public delegate void InvalidRowExceptionEventHandler(object sender, InvalidRowExceptionEventArgs e);
	public delegate void ValidatingEditorEventHandler(object sender, ValidatingEditorEventArgs e);
	public delegate void InvalidValueExceptionEventHandler(object sender, InvalidValueExceptionEventArgs e);
}

namespace DevExpress.XtraGrid.Views.Grid {
	public class CustomMasterRowEventArgs : EventArgs {
		internal int rowHandle, relationIndex;
		public CustomMasterRowEventArgs(int rowHandle, int relationIndex) {
			this.rowHandle = rowHandle;
			this.relationIndex = relationIndex;
		}
		public int RowHandle { get { return rowHandle; } }
		public int RelationIndex { get { return relationIndex; } }
	}

	public class MasterRowCanExpandEventArgs : CustomMasterRowEventArgs {
		bool allow;
		public MasterRowCanExpandEventArgs(int rowHandle, int relationIndex, bool allow) : base(rowHandle, relationIndex) {
			this.allow = allow;
		}
		public bool Allow { get { return allow; } set { allow = value; } }
	}

	public class MasterRowEmptyEventArgs : CustomMasterRowEventArgs {
		internal bool isEmpty;
		public MasterRowEmptyEventArgs(int rowHandle, int relationIndex, bool isEmpty) : base(rowHandle, relationIndex) {
			this.isEmpty = isEmpty;
		}
		public bool IsEmpty { get { return isEmpty; } set { isEmpty = value; } }
	}

	public class MasterRowGetRelationNameEventArgs : CustomMasterRowEventArgs {
		string relationName;
		public MasterRowGetRelationNameEventArgs(int rowHandle, int relationIndex, string relationName) : base(rowHandle, relationIndex) {
			this.relationName = relationName;
		}
		public string RelationName { get { return relationName; } set { relationName = value; } }
	}

	public class MasterRowGetRelationCountEventArgs : CustomMasterRowEventArgs {
		int relationCount;
		public MasterRowGetRelationCountEventArgs(int rowHandle, int relationCount) : base(rowHandle, -1) {
			this.relationCount = relationCount;
		}
		public int RelationCount { get { return relationCount; } set { relationCount = value; } }
	}

	public class RowAllowEventArgs : RowEventArgs {
		bool allow;
		public RowAllowEventArgs(int rowHandle, bool allow) : base(rowHandle) {
			this.allow = allow;
		}
		public bool Allow { get { return allow; } set { allow = value; } }
	}

	public class RowHeightEventArgs : RowEventArgs {
		int rowHeight;
		public RowHeightEventArgs(int rowHandle, int rowHeight) : base(rowHandle) {
			this.rowHeight = rowHeight;
		}
		public int RowHeight { get { return rowHeight; } set { rowHeight = value; } }
	}

	public class GridMenuItemClickEventArgs : EventArgs {
		GridColumn column;
		GridSummaryItems summaryItems;
		GridSummaryItem summaryItem;
		SummaryItemType summaryType;
		string summaryFormat;
		GridMenuType menuType;
		MenuItem menuItem;
		bool handled;
		public GridMenuItemClickEventArgs(GridColumn column, GridSummaryItems summaryItems, GridSummaryItem summaryItem,
			SummaryItemType summaryType, string summaryFormat, GridMenuType menuType, MenuItem menuItem) {
			this.column = column;
			this.summaryItems = summaryItems;
			this.summaryItem = summaryItem;
			this.summaryType = summaryType;
			this.summaryFormat = summaryFormat;
			this.menuType = menuType;
			this.menuItem = menuItem;
		}
		public GridColumn Column { get { return column; } }
		public GridSummaryItems SummaryItems { get { return summaryItems; } }
		public GridSummaryItem SummaryItem { get { return summaryItem; } set { summaryItem = value; } }
		public SummaryItemType SummaryType { get { return summaryType; } set { summaryType = value; } }
		public string SummaryFormat { get { return summaryFormat; } set { summaryFormat = value; } }
		public GridMenuType MenuType { get { return menuType; } }
		public MenuItem MenuItem { get { return menuItem; } }
		public bool Handled { get { return handled; } set { handled = value; } }
	}

	public delegate void BeforeRowSelectEventHandler(object sender, BeforeRowSelectEventArgs e);
	public delegate void CalcPreviewTextEventHandler(object sender, CalcPreviewTextEventArgs e);
	public delegate void ColumnHeaderCustomDrawEventHandler(object sender, ColumnHeaderCustomDrawEventArgs e);
	public delegate void CustomFilterDialogEventHandler(object sender, CustomFilterDialogEventArgs e);
	public delegate void CustomMasterRowEventHandler(object sender, CustomMasterRowEventArgs e);
	public delegate void CustomRowCellEditEventHandler(object sender, CustomRowCellEditEventArgs e);
	public delegate void FilterPopupListBoxEventHandler(object sender, FilterPopupListBoxEventArgs e);
	public delegate void GridMenuEventHandler(object sender, GridMenuEventArgs e);
	public delegate void GridMenuItemClickEventHandler(object sender, GridMenuItemClickEventArgs e);
	public delegate void GroupLevelStyleEventHandler(object sender, GroupLevelStyleEventArgs e);
	public delegate void MasterRowCanExpandEventHandler(object sender, MasterRowCanExpandEventArgs e);
	public delegate void MasterRowEmptyEventHandler(object sender, MasterRowEmptyEventArgs e);
	public delegate void MasterRowGetChildListEventHandler(object sender, MasterRowGetChildListEventArgs e);
	public delegate void MasterRowGetLevelDefaultViewEventHandler(object sender, MasterRowGetLevelDefaultViewEventArgs e);
	public delegate void MasterRowGetRelationCountEventHandler(object sender, MasterRowGetRelationCountEventArgs e);
	public delegate void MasterRowGetRelationNameEventHandler(object sender, MasterRowGetRelationNameEventArgs e);
	public delegate void PopulateNullCellEventHandler(object sender, PopulateNullCellEventArgs e);
	public delegate void RowAllowEventHandler(object sender, RowAllowEventArgs e);
	public delegate void RowCellStyleEventHandler(object sender, RowCellStyleEventArgs e);
	public delegate void RowEventHandler(object sender, RowEventArgs e);
	public delegate void RowHeightEventHandler(object sender, RowHeightEventArgs e);
	public delegate void RowIndicatorCustomDrawEventHandler(object sender, RowIndicatorCustomDrawEventArgs e);
}

namespace DevExpress.XtraGrid.Scrolling {
	public delegate void ScrollInfoChangedHandler();
}
