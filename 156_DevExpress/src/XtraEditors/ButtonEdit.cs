/*
 * ButtonEdit is a text editor with buttons that can be pressed by left mouse or by keyboard
 * shortcut, and it passes ButtonPressed, ButtonReleased and ButtonClick through its Properties
 * object, which stores their handlers and raises them. A mouse press is tracked in
 * lastPressedButton from OnMouseDown to OnMouseUp. A shortcut press is tracked in the view info's
 * ManualPressedButton from OnKeyDown to OnKeyUp. ButtonPressed fires on the press and
 * ButtonReleased on the release. ButtonClick fires on a shortcut release, or on a mouse release
 * inside the pressed button's bounds. Losing focus clears both markers.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.ComponentModel;
using System.ComponentModel.Design;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Controls;

using DevExpress.Utils;

namespace DevExpress.XtraEditors {
	[
	ToolboxItem(true), 
	Designer("DevExpress.XtraEditors.Design.ButtonEditDesigner, DevExpress.XtraEditors.Design", typeof(System.ComponentModel.Design.IDesigner))	
	]
	public class ButtonEdit : TextEdit {

		/// <summary>
		/// Index of the button pressed by the left mouse, or -1 when none. OnMouseDown records it
		/// only for an enabled button with an index in range, and OnMouseUp reads it and resets it.
		/// </summary>
		int lastPressedButton = -1;
		public ButtonEdit() : this(null) {}
		public ButtonEdit(XtraEditors.Persistent.PersistentButtonEdit p) : base(p) {}
		#region Buttons
		[Browsable(true), TypeConverter(typeof(ExpandableObjectConverter)), 
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Content), 
		 Category("Appearance")]
		public new DevExpress.XtraEditors.Persistent.PersistentButtonEdit Properties {
			// The as cast yields null if the base holds some other properties type, which is why
			// the event accessors and Raise methods check for null.
			get { return base.Properties as DevExpress.XtraEditors.Persistent.PersistentButtonEdit; }
			set { base.Properties = value; }
		}
		protected override void SetupDefaultProperties() {
			base.SetupDefaultProperties();
			Properties.ButtonsBorderStyle = BorderStyles.Default;
		}
		#region Events
		/// <summary>
		/// Handlers are kept on Properties rather than on the control, so
		/// Properties.RaiseButtonPressed reaches them; while Properties is null, adding or removing
		/// a handler silently does nothing.
		/// </summary>
		public event ButtonPressedEventHandler ButtonPressed { 
			add {
				if(Properties != null)Properties.ButtonPressed += value;	
			}
			remove {
				if(Properties != null)Properties.ButtonPressed -= value;
			}
		}
		public event ButtonClickEventHandler ButtonReleased {
			add {
				if(Properties != null)Properties.ButtonReleased += value;	
			}
			remove {
				if(Properties != null)Properties.ButtonReleased -= value;
			}
		}
		public event ButtonClickEventHandler ButtonClick {
			add {
				if(Properties != null)Properties.ButtonClick += value;	
			}
			remove {
				if(Properties != null)Properties.ButtonClick -= value;
			}
		}
		#endregion
		/// <summary>
		/// Treats a key that matches any button's shortcut as an input key, so OnKeyDown receives
		/// it. KeyData includes modifiers: Ctrl+Enter matches only a shortcut whose Key is
		/// Keys.Control | Keys.Enter, not plain Enter.
		/// </summary>
		protected override bool IsNeededKeyCore(KeyEventArgs e) {
			if(base.IsNeededKeyCore (e)) return true;
			DevExpress.XtraEditors.ViewInfo.ButtonEditViewInfo info = viewInfo as DevExpress.XtraEditors.ViewInfo.ButtonEditViewInfo;
			if(info != null && info.Buttons != null) {
				for(int i = 0; i < info.Buttons.Length; i ++) {
					if(info.Buttons[i] != null && info.Buttons[i].Shortcut.Key == e.KeyData) return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Clears both press markers without raising ButtonReleased or ButtonClick, so a press
		/// interrupted by a focus change produces no click.
		/// </summary>
		protected override void OnLostFocus(EventArgs e) {
			DevExpress.XtraEditors.ViewInfo.ButtonEditViewInfo info = viewInfo as DevExpress.XtraEditors.ViewInfo.ButtonEditViewInfo;
			if(info != null) {
				if(lastPressedButton != -1 && info.Buttons[lastPressedButton] != null) {
					lastPressedButton = -1;
				}
				if(info.ManualPressedButton != -1 && info.Buttons[info.ManualPressedButton] != null) {
					info.ManualPressedButton = -1;
				}
			}
			base.OnLostFocus (e);
		}
		/// <summary>
		/// Only the first button whose shortcut matches and that is not already pushed gets
		/// pressed; the return stops the scan. With no pointer position, the button's top-left
		/// corner is passed as the coordinates.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e) {
			base.OnKeyDown (e);
			DevExpress.XtraEditors.ViewInfo.ButtonEditViewInfo info = viewInfo as DevExpress.XtraEditors.ViewInfo.ButtonEditViewInfo;
			if(info != null && info.Buttons != null) {
				for(int i = 0; i < info.Buttons.Length; i ++) {
					EditorButton but = info.Buttons[i];
					if(but != null && but.Shortcut.Key == e.KeyData  && but.State != ButtonStates.Push) {
						info.ManualPressedButton = i;
						RaiseButtonPressed(but.RealId, but.Bounds.Left, but.Bounds.Top);
						RefreshViewInfo(true);
						return;
					}
				}
			}
		}
		/// <summary>
		/// Key up does not compare the key with any shortcut: the first button whose State is Push
		/// is released, raising ButtonReleased and then ButtonClick, and ManualPressedButton goes
		/// back to -1.
		/// </summary>
		protected override void OnKeyUp(KeyEventArgs e) {
			base.OnKeyUp (e);
			DevExpress.XtraEditors.ViewInfo.ButtonEditViewInfo info = viewInfo as DevExpress.XtraEditors.ViewInfo.ButtonEditViewInfo;
			if(info != null && info.Buttons != null) {
				for(int i = 0; i < info.Buttons.Length; i ++) {
					EditorButton but = info.Buttons[i];
					if(but != null && but.State == ButtonStates.Push) {
						info.ManualPressedButton = -1;
						RaiseButtonReleased(but.RealId, but.Bounds.Left, but.Bounds.Top);
						RaiseButtonClick(but.RealId, but.Bounds.Left, but.Bounds.Top);
						RefreshViewInfo(true);
						return;
					}
				}
			}
		}
		protected override void BeginInitCore() {
			base.BeginInitCore ();
			// Only the outermost BeginInit (count 1) empties the button list, so buttons added
			// during initialization start from an empty list, while nested BeginInit calls keep
			// them.
			if(beginInitCount == 1) Properties.Buttons.Clear();
		}
		protected override void CreateProperties() {
			this.PropertiesCore = new XtraEditors.Persistent.PersistentButtonEdit();
		}
		protected override void InitializeComponent() {
			base.InitializeComponent ();
			(viewInfo as DevExpress.XtraEditors.ViewInfo.ButtonEditViewInfo).ShowButtons = true;
		}
		/// <summary>
		/// The keyboard path passes a button's RealId here, while the mouse path passes its index
		/// in Properties.Buttons.
		/// </summary>
		protected virtual void RaiseButtonPressed(int buttonIndex, int x, int y) {
			if(Properties != null) Properties.RaiseButtonPressed(this, buttonIndex, x, y);
		}
		protected virtual void RaiseButtonReleased(int buttonIndex, int x, int y) {
			if(Properties != null) Properties.RaiseButtonReleased(this, buttonIndex, x, y);
		}
		protected virtual void RaiseButtonClick(int buttonIndex, int x, int y) {
			if(Properties != null) Properties.RaiseButtonClick(this, buttonIndex, x, y);
		}

		/// <summary>
		/// ButtonReleased is always raised for the recorded button, but ButtonClick only if the
		/// pointer is still inside that button's bounds. For example, press button 1, drag off it
		/// and release: only ButtonReleased(1) fires.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e) {
			base.OnMouseUp (e);
			if(e.Button == MouseButtons.Left) {
				if(lastPressedButton >= 0 && lastPressedButton < Properties.Buttons.Count) {
					int btn = lastPressedButton;
					RaiseButtonReleased(lastPressedButton, e.X, e.Y);
					if((viewInfo as DevExpress.XtraEditors.ViewInfo.ButtonEditViewInfo).Buttons[btn].Bounds.Contains(e.X, e.Y)) {
						RaiseButtonClick(btn, e.X, e.Y);
					}
					mouseClicks = 0;
				}
				// Reset on every left release, including when no button was pressed.
				lastPressedButton = -1;
			}
		}
		protected override void OnMouseDown(MouseEventArgs e) {
			base.OnMouseDown (e);
			if(e.Button == MouseButtons.Left) {
				DevExpress.XtraEditors.ViewInfo.ButtonEditViewInfo info = viewInfo as DevExpress.XtraEditors.ViewInfo.ButtonEditViewInfo;
				if(info == null) return;
				// ButtonPressed is raised only for an enabled button with an index in range.
				// lastPressedButton is recorded only for such a button, otherwise it is -1.
				lastPressedButton = -1;
				// A press on a disabled button, or one with an out-of-range index, records nothing
				// and raises nothing.
				if(info.PressedButtonIndex >= 0 && info.PressedButtonIndex < Properties.Buttons.Count &&
					Properties.Buttons[info.PressedButtonIndex].Enabled) {
					lastPressedButton = info.PressedButtonIndex;
					RaiseButtonPressed(info.PressedButtonIndex, e.X, e.Y);
					mouseClicks = 0;
				}
			}
		}
		#endregion
	}
}
