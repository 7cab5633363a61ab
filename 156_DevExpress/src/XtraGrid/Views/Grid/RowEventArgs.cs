/*
 * Carries a single row handle, read-only after construction.
 */
using System;
namespace DevExpress.XtraGrid.Views.Grid {
	public class RowEventArgs : EventArgs {
		private int rowHandle;
		public RowEventArgs(int rowHandle) {
			this.rowHandle = rowHandle;
		}
		public int RowHandle { get { return rowHandle; } }
	}
}
