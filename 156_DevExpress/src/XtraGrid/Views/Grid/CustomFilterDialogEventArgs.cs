/*
 * Carries a column and its filter info; Handled starts false, and both Handled and FilterInfo are
 * writable so a handler can report back.
 */
using System;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Grid {
	public class CustomFilterDialogEventArgs : EventArgs {
		ColumnFilterInfo filterInfo;
		bool handled;
		GridColumn column;
		public CustomFilterDialogEventArgs(GridColumn column, ColumnFilterInfo filterInfo) {
			this.column = column;
			handled = false;
			FilterInfo = filterInfo;
		}
		public ColumnFilterInfo FilterInfo { get { return filterInfo; } set { filterInfo = value; } }
		public bool Handled { get { return handled; } set { handled = value; } }
		public GridColumn Column { get { return column; } }
	}
}
