/*
 * Event arguments for converting between an editor value and a check state. One kind lets a
 * handler set the state for a given value; the other lets it set the value for a given state.
 * Handled records that the handler answered.
 */
namespace DevExpress.XtraEditors.Controls {
	using System;
	using System.Windows.Forms;
	public class QueryCheckStatesEventArgs : EventArgs {
		protected object val;
		protected CheckState checkState = CheckState.Indeterminate;
		protected bool handled;
		public QueryCheckStatesEventArgs() {
			val = null;
			checkState = CheckState.Indeterminate;
			handled = false;
		}
		public bool Handled {
			get { return handled; }
			set { handled = value; }
		}
	}
	public class QueryCheckStateByValueEventArgs : QueryCheckStatesEventArgs {
		public CheckState CheckState {
			get { return checkState; }
			set { checkState = value; }
		}
		public object Value {
			get { return val; }
		}
		public QueryCheckStateByValueEventArgs(object val) {
			this.val = val;
			checkState = CheckState.Indeterminate;
			handled = false;
		}
	}
	public class QueryValueByCheckStateEventArgs : QueryCheckStatesEventArgs {
		public CheckState CheckState {
			get { return checkState; }
		}
		public object Value {
			get { return val; }
			set { val = value; }
		}
		public QueryValueByCheckStateEventArgs(CheckState state) {
			val = null;
			checkState = state;
		}
	}
}
