/*
 * Adds a cell ViewStyle to the row-and-column arguments. The CellStyle setter ignores null, so the
 * style keeps its last non-null value.
 */
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Columns;
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Views.Grid {
	public class RowCellStyleEventArgs : CustomRowCellEventArgs {
		private ViewStyle cellStyle;
		public RowCellStyleEventArgs(int rowHandle, GridColumn column, ViewStyle style) : base(rowHandle, column) {
			cellStyle = style;
		}
		public ViewStyle CellStyle { 
			get { return cellStyle; } 
			set { 
				if(value == null) return;
				cellStyle = value; 
			}
		}
	}
}
