/*
 * Bundles a column with a Windows Forms ListBox, both read-only after construction, so a handler
 * can inspect or fill that list box.
 */
using DevExpress.XtraGrid.Columns;
using System.Windows.Forms;
using System;
namespace DevExpress.XtraGrid.Views.Grid {
	public class FilterPopupListBoxEventArgs : EventArgs {
		private GridColumn column;
		private ListBox listBox;
		public FilterPopupListBoxEventArgs(GridColumn column, ListBox listBox) {
			this.column = column;
			this.listBox = listBox;
		}
		public GridColumn Column { get { return column; } }
		public ListBox ListBox { get { return listBox; } }
	}
}
