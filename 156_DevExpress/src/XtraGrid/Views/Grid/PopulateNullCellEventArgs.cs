/*
 * Carries a column, a row handle and a public val field seeded from initVal. Only val is writable,
 * so it is the value a handler changes.
 */
using DevExpress.XtraGrid.Columns;
using System;
namespace DevExpress.XtraGrid.Views.Grid {
	public class PopulateNullCellEventArgs : EventArgs {
		public object val;
		private GridColumn column;
		private int rowHandle;
		public GridColumn Column { get { return column; } }
		public int RowHandle { get { return rowHandle; } }
		public PopulateNullCellEventArgs(GridColumn col, int row, object initVal) {
			column = col;
			rowHandle = row;
			val = initVal;
		}
	}
}
