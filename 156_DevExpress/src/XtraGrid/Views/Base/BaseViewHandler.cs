/*
 * Routes keyboard, mouse, click, resize and key-need queries from internal callers to protected
 * handlers. Each internal *Core method forwards to a matching protected virtual or abstract
 * method. By default the virtual handlers only re-raise the event on the owning view. Mouse
 * handlers and the Tab, Escape and Enter queries return false, and resize does nothing. Subclasses
 * must supply RequireMouse and ProcessGridKey and may override the rest.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace DevExpress.XtraGrid.Views.Base {
	#region BaseViewHandler
	/// <summary>
	/// Provides methods to handle the main events of internal any Grid class
	/// </summary>
	public abstract class BaseViewHandler {
		/// <summary>
		/// Set only by the constructor and never reassigned; every default handler reaches the view
		/// through it.
		/// </summary>
		BaseView view;
		/// <summary>
		/// Each subclass decides from the mouse arguments whether it takes the mouse;
		/// RequireMouseCore returns its answer unchanged.
		/// </summary>
		protected abstract bool RequireMouse(MouseEventArgs e);
		protected abstract bool ProcessGridKey(KeyEventArgs keys);
		public BaseViewHandler(BaseView view) {
			this.view = view;
		}
		public BaseView View { get { return view; } }
		/// <summary>
		/// These internal wrappers let callers in the assembly invoke the protected handlers, so
		/// overrides can stay protected.
		/// </summary>
		internal bool RequireMouseCore(MouseEventArgs e) { return RequireMouse(e); }
		internal void OnKeyDownCore(KeyEventArgs e) { OnKeyDown(e); }
		internal void OnKeyUpCore(KeyEventArgs e) { OnKeyUp(e); }
		internal void OnKeyPressCore(KeyPressEventArgs e) { OnKeyPress(e); }
		internal void OnClickCore(EventArgs e) { OnClick(e); }
		internal void OnDoubleClickCore(EventArgs e) { OnDoubleClick(e); }
		internal bool OnMouseDownCore(MouseEventArgs e) { return OnMouseDown(e); }
		internal bool OnMouseUpCore(MouseEventArgs e) { return OnMouseUp(e); }
		internal bool OnMouseMoveCore(MouseEventArgs e) { return OnMouseMove(e); }
		internal bool OnMouseWheelCore(MouseEventArgs e) { return OnMouseWheel(e); }
		internal void OnMouseEnterCore(EventArgs e) { OnMouseEnter(e); }
		internal void OnMouseLeaveCore(EventArgs e) { OnMouseLeave(e); }
		internal void OnResizeCore(Rectangle clientRect) { OnResize(clientRect); }
		internal bool ProcessGridKeyCore(KeyEventArgs keys) {
			return ProcessGridKey(keys);
		}
		internal bool NeedTabCore() { return NeedTab(); }
		internal bool NeedEscapeCore() { return NeedEscape(); }
		internal bool NeedEnterKeyCore() { return NeedEnterKey(); }
		/// <summary>
		/// An override that does not call the base method stops the view from raising the matching
		/// event.
		/// </summary>
		protected virtual void OnKeyDown(KeyEventArgs e) { View.RaiseKeyDown(e); }
		protected virtual void OnKeyUp(KeyEventArgs e) { View.RaiseKeyUp(e); }
		protected virtual void OnKeyPress(KeyPressEventArgs e) { View.RaiseKeyPress(e); }
		/// <summary>
		/// The default raises the view event and then returns false, whatever the view's handlers
		/// did.
		/// </summary>
		protected virtual bool OnMouseDown(MouseEventArgs e) { View.RaiseMouseDown(e); return false; }
		protected virtual bool OnMouseUp(MouseEventArgs e) { View.RaiseMouseUp(e); return false; }
		protected virtual bool OnMouseMove(MouseEventArgs e) { View.RaiseMouseMove(e); return false; }
		protected virtual bool OnMouseWheel(MouseEventArgs e) { View.RaiseMouseWheel(e); return false; }
		protected virtual void OnClick(EventArgs e) { View.RaiseClick(e); }
		protected virtual void OnDoubleClick(EventArgs e) { View.RaiseDoubleClick(e); }
		protected virtual void OnMouseEnter(EventArgs e) { View.RaiseMouseEnter(e); }
		protected virtual void OnMouseLeave(EventArgs e) { View.RaiseMouseLeave(e); }
		/// <summary>
		/// Empty by default, so a resize has no effect unless a subclass overrides this.
		/// </summary>
		protected virtual void OnResize(Rectangle clientRect) { }
		/// <summary>
		/// All three key-need queries answer false unless overridden.
		/// </summary>
		protected virtual bool NeedTab() { return false; }
		protected virtual bool NeedEscape() { return false; }
		protected virtual bool NeedEnterKey() { return false; }
	}
	#endregion
}
