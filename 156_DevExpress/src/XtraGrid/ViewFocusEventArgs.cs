/*
 * Event arguments pairing the view that receives focus with the view that held it before, both
 * fixed at construction.
 */
using System;

namespace DevExpress.XtraGrid {
	public class ViewFocusEventArgs : EventArgs {
		DevExpress.XtraGrid.Views.Base.BaseView previousView, view;
		public ViewFocusEventArgs(DevExpress.XtraGrid.Views.Base.BaseView previousView, DevExpress.XtraGrid.Views.Base.BaseView view) {
			this.previousView = previousView;
			this.view = view;
		}
		public DevExpress.XtraGrid.Views.Base.BaseView View { get { return view; }}
		public DevExpress.XtraGrid.Views.Base.BaseView PreviousView { get { return previousView; }}
	}
}
