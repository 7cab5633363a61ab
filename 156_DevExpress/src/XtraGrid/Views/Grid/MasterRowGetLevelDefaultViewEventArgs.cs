/*
 * Adds a replaceable BaseView to the master-row arguments (row handle and relation index), so a
 * handler can read or substitute the default view.
 */
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Grid {
	public class MasterRowGetLevelDefaultViewEventArgs : CustomMasterRowEventArgs {
		private BaseView defaultView;
		public MasterRowGetLevelDefaultViewEventArgs(int rowHandle, int relationIndex, BaseView defaultView) : base(rowHandle, relationIndex) {
			this.defaultView = defaultView;
		}
		public BaseView DefaultView { get { return defaultView; } set { defaultView = value; } }
	}
}
