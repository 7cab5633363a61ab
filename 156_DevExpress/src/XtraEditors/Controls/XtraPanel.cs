/*
 * A panel variant of XtraControl that answers IContainerControl with fixed values: activation
 * always succeeds, and the active control is always the panel itself, with assignments ignored.
 */
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Controls {
	[ToolboxItem(true)]
	public class XtraPanel : XtraControl, IContainerControl {
		private System.ComponentModel.Container components = null;

		bool IContainerControl.ActivateControl(Control control) { return true; }
		Control IContainerControl.ActiveControl {
			get { return this; }
			set { }
		}

		protected override void Dispose( bool disposing ) {
			if ( disposing ) {
				if(components != null) components.Dispose();
			}
			base.Dispose( disposing );
		}
	}
}
