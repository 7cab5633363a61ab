/*
 * Event-argument types and a no-op popup service used by the editor controls. ChangingEventArgs
 * carries a proposed new value that handlers can cancel. QueryXPThemeSupportEventArgs lets
 * handlers replace a theme-support setting. StandardPopupServiceControl answers every popup
 * request with nothing.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using DevExpress.Utils;
using DevExpress.Utils.Design;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Design;
using DevExpress.Utils.Text;
using DevExpress.Utils.Serializing;
namespace DevExpress.XtraEditors.Controls {
	/// <summary>
	/// Cancel comes from CancelEventArgs. The parameterless constructor gives a null NewValue that
	/// is not cancelled.
	/// </summary>
	public class ChangingEventArgs : System.ComponentModel.CancelEventArgs {
		protected object newValue;
		public object NewValue { 
			set { newValue = value; }
			get { return newValue;}
		}
		public ChangingEventArgs() : this(null) { }
		public ChangingEventArgs(object newValue) : this(newValue, false) { }
		public ChangingEventArgs(object newValue, bool cancel) : base(cancel) {
			this.NewValue = newValue;
		}
	}
	/// <summary>
	/// The setter only stores a value that differs from the current one, so handlers can overwrite
	/// the result in turn.
	/// </summary>
	public class QueryXPThemeSupportEventArgs : EventArgs {
		XPThemeSupport xpThemeSupport;
		public XPThemeSupport XPThemeSupport {
			get { return xpThemeSupport; }
			set {
				if(xpThemeSupport != value)
					xpThemeSupport = value;
			}
		}
	}
	public class EditorAddedEventArgs : EventArgs { }
	/// <summary>
	/// Both bool methods return false, the void methods do nothing, and IsDummy reports true.
	/// </summary>
	public class StandardPopupServiceControl : IPopupServiceControl {
		bool IPopupServiceControl.SetVisibleCore(IntPtr handle, bool newVisible) { return false; }
		bool IPopupServiceControl.WndProc(ref Message m) { return false; }
		bool IPopupServiceControl.IsDummy { get { return true; } }
		void IPopupServiceControl.UpdateTopMost(IntPtr handle) { }
		void IPopupServiceControl.PopupShowing(IPopupControl popup) { }
		void IPopupServiceControl.PopupClosed(IPopupControl popup) { }
	}
}
