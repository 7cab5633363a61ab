/*
 * Event arguments carrying one view, set once through a constructor that is internal to the
 * assembly.
 */
using System;

namespace DevExpress.XtraGrid {
	public class ViewOperationEventArgs : EventArgs {
		DevExpress.XtraGrid.Views.Base.BaseView view;
		internal ViewOperationEventArgs(DevExpress.XtraGrid.Views.Base.BaseView view) {
			this.view = view;
		}
		public DevExpress.XtraGrid.Views.Base.BaseView View { get { return view; } }
	}

}
