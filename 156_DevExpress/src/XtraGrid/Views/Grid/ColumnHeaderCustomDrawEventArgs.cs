/*
 * Extends the custom-draw arguments (graphics, bounds, style) with a header's column, its layout
 * info and two state flags. Column and ColumnInfo stay fixed after construction. Pressed and
 * HotTracked are settable, so a handler can overwrite them before the caller reads them back.
 */
using DevExpress.XtraGrid.Views.Base;
using DevExpress.Utils;
using System.Drawing;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid {
	public class ColumnHeaderCustomDrawEventArgs :  CustomDrawEventArgs {
		/// <summary>
		/// Internal rather than private, so code in the same assembly can reassign the column
		/// without a public setter.
		/// </summary>
		internal GridColumn column;
		private bool pressed, hotTracked;
		GridColumnInfo columnInfo;
		public ColumnHeaderCustomDrawEventArgs(Graphics graphics, Rectangle bounds, ViewStyle style, GridColumn column, GridColumnInfo columnInfo, bool pressed, bool hotTracked) : base(graphics, bounds, style) {
			this.columnInfo = columnInfo;
			this.column = column;
			this.pressed = pressed;
			this.hotTracked = hotTracked;
		}
		public GridColumnInfo ColumnInfo { get { return columnInfo; } }
		public GridColumn Column { get { return column; } }
		public bool Pressed {
			get { return pressed; }
			set { pressed = value; }
		}
		public bool HotTracked {
			get { return hotTracked; }
			set { hotTracked = value; }
		}
	}
}
