/*
 * Adds a replaceable child IList to the master-row arguments (row handle and relation index),
 * letting a handler supply or swap the list.
 */
using System.Collections;

namespace DevExpress.XtraGrid.Views.Grid {
	public class MasterRowGetChildListEventArgs : CustomMasterRowEventArgs {
		private IList childList;
		public MasterRowGetChildListEventArgs(int rowHandle, int relationIndex, IList childList) : base(rowHandle, relationIndex) {
			this.childList = childList;
		}
		public IList ChildList { get { return childList; } set { childList = value; } }
	}
}
