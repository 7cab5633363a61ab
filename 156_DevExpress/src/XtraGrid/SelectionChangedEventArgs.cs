/*
 * Event arguments for a selection change: one row handle and whether it was added to or removed
 * from the selection. AllSelectionChanged is true only for the handle -999999.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraGrid.Selection;

namespace DevExpress.XtraGrid {
	public class SelectionChangedEventArgs : EventArgs {
		int rowHandle;
		bool added;
		public SelectionChangedEventArgs(int rowHandle, bool added) {
			this.rowHandle = rowHandle;
			this.added = added;
		}
		public bool AllSelectionChanged { get { return RowHandle == -999999; } }
		public int RowHandle { get { return rowHandle;}}
		public bool Added { get { return added; }}
		public bool Deleted { get { return !Added; }}
	}
}
