/*
 * Pairs a DataRow with the Cancel flag inherited from CancelEventArgs, so a handler can veto an
 * action on that row.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;

namespace DevExpress.XtraGrid.Views.Grid {
	public class BeforeRowSelectEventArgs : CancelEventArgs {
		internal DataRow dataRow;
		public BeforeRowSelectEventArgs(DataRow dataRow) {
			this.dataRow = dataRow;
		}
		public DataRow DataRow { get { return dataRow; } }
	}
}
