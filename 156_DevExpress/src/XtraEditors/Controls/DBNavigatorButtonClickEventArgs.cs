/*
 * Carries a Handled flag, false by default; when a click subscriber sets it, the navigator skips
 * its own record action.
 */
using System;
using System.Windows.Forms;
namespace DevExpress.XtraEditors.Controls {
	public class DBNavigatorButtonClickEventArgs : EventArgs {
		private bool handled;
	    public DBNavigatorButtonClickEventArgs() {
			handled = false;
		}
		public bool Handled {
			get { return handled; }
			set { handled = value; }
		}
	}
}
