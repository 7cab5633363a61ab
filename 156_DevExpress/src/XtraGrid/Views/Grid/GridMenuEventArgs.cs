/*
 * Carries a context menu, a point and an Allow flag. All three are settable, so a handler can swap
 * the menu, move the point or clear Allow.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
namespace DevExpress.XtraGrid.Views.Grid {
	public class GridMenuEventArgs : EventArgs {
		private ContextMenu menu;
		private Point point;
		private bool allow;
		public GridMenuEventArgs(ContextMenu menu, Point point, bool allow) {
			this.menu = menu;
			this.point = point;
			this.allow = allow;
		}
		public bool Allow { get { return allow; } set { allow = value; } }
		public ContextMenu Menu { get { return menu; } set { menu = value; } }
		public Point Point { get { return point; } set { point = value; } }
	}
}
