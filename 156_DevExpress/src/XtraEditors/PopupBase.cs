/*
 * A ButtonEdit that owns a drop-down window. The window is created on first open and torn down on
 * lost focus, localization change or disposal. Button presses, configured click counts,
 * Alt+Up/Down, the close-up key, validation and hiding all go through SwitchPopupActivityCore into
 * OpenPopup or ClosePopup. Those two raise the query events, swap AllowFocused, add or remove the
 * Return and Escape needed keys, notify the shared popup service and update the view info's popup
 * rectangle. While the popup is visible, dialog keys are swallowed and unhandled key events are
 * forwarded to it.
 */
namespace DevExpress.XtraEditors{
	using System;
	using System.Windows.Forms;
	using System.Drawing;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.Resources;
	using DevExpress.XtraEditors.Controls;
	using DevExpress.XtraEditors.ViewInfo;
	using DevExpress.XtraEditors.Persistent;
    using System.ComponentModel.Design.Serialization;

	[ToolboxItem(false)]
	public class PopupBase : ButtonEdit, IPopupControl {
		private PopupBaseControl popup;
		/// <summary>
		/// AllowFocused as it was before opening; OpenPopup forces it to false and ClosePopup
		/// restores this value.
		/// </summary>
		private bool oldAllowFocusedValue;
		/// <summary>
		/// When true, DestroyPopup stores the popup size in savedPopupSize and ProducePopup reuses
		/// it.
		/// </summary>
		protected bool savePopupSize;
		protected Size savedPopupSize;
		/// <summary>
		/// True only while ProducePopup runs, so OnLostFocus does not destroy the popup it is
		/// building.
		/// </summary>
		private bool popupCreating;
		private int opens, closes;

		public PopupBase() : this(null) {}

		/// <summary>
		/// Every instance shares the one static HookPopupController as its service.
		/// </summary>
		public PopupBase(PersistentPopup p) : base(p) {
			ServiceObject = popupServiceControl;
		}

		/// <summary>
		/// An existing popup is destroyed without a query and recreated, but not shown again; with
		/// no popup nothing happens.
		/// </summary>
		protected override void LocalizatorChanged(object sender, EventArgs e) {
			base.LocalizatorChanged (sender, e);
			if(Popup != null) {
				DestroyPopup(true);
				ProducePopup();
			}
		}

		#region Hooks 
		/// <summary>
		/// Closing from the interface uses the normal path, so QueryCloseUp and CloseUp are still
		/// raised.
		/// </summary>
		void IPopupControl.ClosePopup() {
			SwitchPopupActivity(false);
		}
		bool IPopupControl.AllowMouseClick(Control control, Point mousePosition) {
			return false;
		}
		Control IPopupControl.PopupWindow { get { return popup; }}
		#endregion

        /// <summary>
        /// These events are stored on Properties; while Properties is null, add and remove do
        /// nothing.
        /// </summary>
        public event CancelEventHandler QueryCloseUp {
            add {
                if(Properties != null) 
                    Properties.QueryCloseUp += value;
            }
            remove {
                if(Properties != null) 
                    Properties.QueryCloseUp -= value;
            }
        }

        public event CancelEventHandler QueryPopUp {
            add {
                if(Properties != null) 
                    Properties.QueryPopUp += value;
            }
            remove {
                if(Properties != null) 
                    Properties.QueryPopUp -= value;
            }
        }
        public event CloseUpEventHandler CloseUp {
            add {
                if(Properties != null) 
                    Properties.CloseUp += value;
            }remove {
                if(Properties != null) 
                    Properties.CloseUp -= value;
            }
        }

		/// <summary>
		/// The rectangle is in editor client coordinates and is empty whenever the popup is missing
		/// or hidden.
		/// </summary>
		protected virtual void RecalcPopupRect() {
			if(viewInfo is PopupViewInfo) {
				if(Popup != null && Popup.IsVisible)
					(viewInfo as PopupViewInfo).PopupRect = new Rectangle(PointToClient(Popup.Bounds.Location),	Popup.Bounds.Size);
				else (viewInfo as PopupViewInfo).PopupRect = Rectangle.Empty;
			}
		}

		protected override void SetupViewInfo() {
			base.SetupViewInfo ();
			RecalcPopupRect();
		}

		/// <summary>
		/// Close the popup window.
		/// </summary>
		/// <returns>true, if the popup window has been open and hidden; otherwise, false.</returns>
		public bool DoCloseUp() {
			// True only if the popup was open and is now hidden; false if it was already closed or
			// QueryCloseUp kept it open.
			bool wasOpen = IsPopupOpen;
			SwitchPopupActivity(false);
			return wasOpen && !IsPopupOpen;
		}
		
		/// <summary>
		/// Open the popup window.
		/// </summary>
		/// <returns>true, if the popup window has been shown; otherwise, false.</returns>
		public bool DoPopup() {
			// False when CanPopupOpen refuses, the popup is already visible, QueryPopUp returns
			// true, or the popup is not visible after showing.
			return SwitchPopupActivity(true);
		}

		protected override void OnValidatingCore(CancelEventArgs e) {
			base.OnValidatingCore (e);
			// A cancelled validation leaves the popup as it is.
			if(!e.Cancel) SwitchPopupActivity(false);
		}

		protected override void OnVisibleChanged(EventArgs e) {
			if(!Visible) SwitchPopupActivity(false);
			base.OnVisibleChanged(e);
		}

		/// <summary>
		/// Indicates whether the editor or its popup window has input focus.
		/// </summary>
		[Browsable(false)] 
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override bool IsFocused { get { return (Popup != null && Popup.IsVisible && Popup.ContainsFocus) || base.IsFocused; } }

		protected override void PropertiesChanged(object sender, DevExpress.XtraEditors.Controls.PropertiesChangedEventArgs e) {
			if(Popup != null)
				Popup.SyncPopupControlsAppearance();
			base.PropertiesChanged (sender, e);
		}

		/// <summary>
		/// Gets the editor properties.
		/// </summary>
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[Browsable(true)] 
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Category("Appearance")]
		public PersistentPopup Properties { 
			get { return base.Properties as PersistentPopup; } 
            set { base.Properties = value; }
		}

		/// <summary>
		/// Undoes AddNeededKeys when the popup closes; the close-up key added at initialization
		/// stays.
		/// </summary>
		protected virtual void RemoveNeededKeys() {
			if(neededKeys != null) {
				neededKeys.Remove(Keys.Return);
				neededKeys.Remove(Keys.Escape);
			}
		}

		protected override bool ProcessDialogKey(Keys keyData) {
			bool res = false;
			// While the popup is open, no dialog key is processed and false is returned.
			if(!IsPopupOpen) res = base.ProcessDialogKey (keyData);
			return res;
		}

		/// <summary>
		/// Return and Escape are claimed only while the popup is open.
		/// </summary>
		protected virtual void AddNeededKeys() {
			if(neededKeys != null) {
				neededKeys[Keys.Return] = Keys.Return;
				neededKeys[Keys.Escape] = Keys.Escape;
			}
		}

        private void RaiseCloseUp(object val) {
            Properties.RaiseCloseUp(this, val);
        }

		/// <summary>
		/// Opens when there is no popup or it is hidden, otherwise closes.
		/// </summary>
		private bool SwitchPopupActivity() {
			return SwitchPopupActivity(Popup == null || !Popup.IsVisible);
		}
		
        protected virtual bool CanPopupOpen {
            get {
                return !Properties.ReadOnly;
            }
        }
		protected bool SwitchPopupActivity(bool mode) {
			return SwitchPopupActivityCore(mode);
		}

		/// <summary>
		/// With query false, QueryPopUp is skipped; otherwise true from RaiseQueryPopUp cancels.
		/// The service is told before ShowPopup, and opens counts only attempts that reach
		/// ShowPopup.
		/// </summary>
		protected bool OpenPopup(bool query) {
			bool res = false;
			if(Popup == null || !Popup.IsVisible) {
				if(!query || !Properties.RaiseQueryPopUp()) {
					Properties.BeginUpdate();
					if(Popup == null) ProducePopup();
					if(ServiceObject != null) ServiceObject.PopupShowing(this);
					viewInfo.AlwaysHotTrack = true;
					oldAllowFocusedValue = Properties.AllowFocused;
					Properties.AllowFocused = false;
					AddNeededKeys();
					Popup.ShowPopup();
					RecalcPopupRect();
					res = (Popup != null && Popup.IsVisible);
                    Properties.EndUpdate();
                    opens++;
				}
			}
			return res;
		}

		/// <summary>
		/// ignoreVisible lets the dispose and destroy paths close a popup that is no longer
		/// visible. The close goes ahead when RaiseQueryCloseUp returns false or query is false.
		/// closes also counts attempts that were cancelled.
		/// </summary>
		protected bool ClosePopup(bool query, bool ignoreVisible) {
			bool res = false;
			if(Popup != null && (Popup.IsVisible || ignoreVisible)) {
				bool cancel = true;
				if(query) cancel = !Properties.RaiseQueryCloseUp();
				if(cancel) {
					Properties.BeginUpdate();
					Properties.AllowFocused = oldAllowFocusedValue;
					RemoveNeededKeys();
					Popup.HidePopup();
					if(ServiceObject != null) ServiceObject.PopupClosed(this);
					viewInfo.AlwaysHotTrack = false;
					RecalcPopupRect();
                    RaiseCloseUp(EditValue);
					// After a successful close this is normally false: callers of
					// SwitchPopupActivityCore read the result as "drop-down open".
					res = (Popup != null && Popup.IsVisible);
					Properties.EndUpdate();
				}
                closes++;
			}
			return res;
		}

		protected virtual bool SwitchPopupActivityCore(bool mode) {
			bool res = false;
			// Only an open request is checked against CanPopupOpen; closing is always attempted.
			if(mode && !CanPopupOpen) return false;
			if(!mode) res = ClosePopup(true, false); else res = OpenPopup(true);
			// After a close res is normally false, so the refresh runs mainly after an open, and
			// only when messages are pending. The flag is true just for that refresh.
			if(res) {
				blockEditorTextChangedEvent = true;
				if(Properties.MessageCenter.MessagesCount > 0) RefreshViewInfo(true);
				blockEditorTextChangedEvent = false;
			}
			return res;
		}

		private void OnButtonPressed(object sender, ButtonPressedEventArgs e) {
			// Only the configured action button toggles; other buttons are ignored here.
			if(e.Button == Properties.ActionButtonIndex)
				SwitchPopupActivity();
		}

		protected override bool IsNeededKeyCore(KeyEventArgs e) {
			if(base.IsNeededKeyCore(e) || IsCloseUpKey(e)) return true;
			return false;
		}

		/// <summary>
		/// The close-up key counts with any modifiers here, but OnKeyDown toggles on it only when
		/// no modifier is held.
		/// </summary>
		public bool IsCloseUpKey(KeyEventArgs e) {
			return e.KeyCode == Properties.CloseUpKey || (((e.KeyCode == (Keys.Down)) || (e.KeyCode == (Keys.Up))) && e.Alt);
		}

		/// <summary>
		/// The close-up key is claimed for the editor's lifetime; Dispose removes the buttonPressed
		/// handler added here.
		/// </summary>
		protected override void InitializeComponent() {
			base.InitializeComponent ();
			if(neededKeys != null) 
				neededKeys[Properties.CloseUpKey] = Properties.CloseUpKey;
			popupCreating = false;
			popup = null;
			oldAllowFocusedValue = Properties.AllowFocused;
			savePopupSize = false;
			savedPopupSize = Size.Empty;
			Properties.buttonPressed += new ButtonPressedEventHandler(OnButtonPressed);
		}

		protected override void Clicks(MouseEventArgs e) 
		{
			ObjectType oi = (viewInfo as ButtonEditViewInfo).HitTestInfo(e.X, e.Y);
			// Example: with ShowDropDown cast to 2, a double-click on the text area or empty space
			// toggles the popup and skips base.Clicks; clicks on buttons still reach the base.
			if(e.Clicks == (int)Properties.ShowDropDown && !defectiveMouse) {
				if(oi == ObjectType.None || oi == ObjectType.Editor) {
					SwitchPopupActivity();
					return;
				}
			}
			base.Clicks(e);
		}

		/// <summary>
		/// Detaches the handlers and clears Popup, so the next open builds a new one; a
		/// still-visible popup is closed without a query.
		/// </summary>
		protected void OnPopupDisposed(object sender, EventArgs e) {
			Popup.CloseUp -= new CloseUpEventHandler(OnPopupCloseUp);
			Popup.Resize -= new EventHandler(popupResize);
			Popup.Disposed -= new EventHandler(OnPopupDisposed);
			if(Popup.IsVisible) ClosePopup(false, true);
			Popup = null;
		}
		
		protected virtual void CreatePopup() {
			Popup = new PopupBaseControl(this);
		}

        protected override void CreateProperties() {
            Properties = new PersistentPopup();
        }

		public bool IsPopupOpen { 
			get { return Popup != null && Popup.IsVisible; } 
		}

		protected PopupBaseControl Popup {
			get {return popup; }
			set { popup = value; }
		}

		/// <summary>
		/// Returns true only when a popup was created. It takes the saved size if there is one,
		/// else the editor's width, and focuses the editor when the service is null or a dummy.
		/// </summary>
		protected virtual bool ProducePopup() {
			if(Popup == null) {
				popupCreating = true;
				CreatePopup();
				if(savePopupSize && !savedPopupSize.IsEmpty)
					Popup.Size = savedPopupSize; else Popup.Width = Width;
				Popup.Disposed += new EventHandler(OnPopupDisposed);
				Popup.CloseUp += new CloseUpEventHandler(OnPopupCloseUp);
				Popup.Resize += new EventHandler(popupResize);
				if(ServiceObject == null || ServiceObject.IsDummy) Focus();
				popupCreating = false;
				return true;
			}
			return false;
		}

		/// <summary>
		/// The popup is destroyed whatever the focus state.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(disposing) {
				if(Properties != null) {
					Properties.buttonPressed -= new ButtonPressedEventHandler(OnButtonPressed);
				}
				DestroyPopup(true);
			}
			base.Dispose(disposing);
		}

		private void popupResize(object sender, EventArgs e) {
			RecalcPopupRect();
		}

		/// <summary>
		/// With ignoreFocusState false, nothing happens while the editor or the popup holds focus.
		/// Otherwise the size is saved, a visible popup is closed without a query, and the popup is
		/// disposed.
		/// </summary>
		protected virtual bool DestroyPopup(bool ignoreFocusState) {
			if(ignoreFocusState || !ContainsFocus) {
				if(Popup != null) {
					if(ignoreFocusState || !Popup.ContainsFocus) {
						if(savePopupSize) {
							savedPopupSize = Popup.Size;
						}
						if(Popup.IsVisible) {
							ClosePopup(false, true);
							Popup.Visible = false;
						}
						Popup.Dispose();
						Popup = null;
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// The popup's own CloseUp goes through the queried close path.
		/// </summary>
		protected virtual void OnPopupCloseUp(object sender, CloseUpEventArgs e) {
			SwitchPopupActivity(false);
		}

		protected override void OnResize(EventArgs e) {
			base.OnResize(e);
			ResizePopup();
		}

		/// <summary>
		/// Only the width follows the editor, even if the popup was created with a saved size.
		/// </summary>
		protected virtual void ResizePopup() {
			if(Popup != null) 
				Popup.Width = Width;
		}

		protected override void OnGotFocus(EventArgs e) {
			base.OnGotFocus (e);
		}

		protected override void OnLostFocus(EventArgs e) {
			// Skipped while ProducePopup runs, because its Focus call could otherwise destroy the
			// popup being built.
			if(!popupCreating) DestroyPopup(false);
			base.OnLostFocus (e);
		}
		
		protected virtual bool AlwaysSendKeysToPopup { get { return false; } }

		/// <summary>
		/// type 0 is KeyDown, 1 is KeyUp and 2 is KeyPress. The result is true whenever the popup
		/// is visible or AlwaysSendKeysToPopup holds, even for another type value.
		/// </summary>
		protected virtual bool SendKeyToPopup(int type, KeyEventArgs e1, KeyPressEventArgs e2) {
			if(Popup != null && (Popup.IsVisible || AlwaysSendKeysToPopup)) {
				switch(type) {
					case 0:
						Popup.RaiseKeyDown(e1);
						break;
					case 1:
						Popup.RaiseKeyUp(e1);
						break;
					case 2:
						Popup.RaiseKeyPress(e2);
						break;
				}
				return true;
			}
			return false;
		}

		protected override void OnKeyUp(KeyEventArgs e) {
			base.OnKeyUp (e);
			if(e.Handled) return;
			SendKeyToPopup(1, e, null);
		}

		protected override void OnKeyPress(KeyPressEventArgs e) {
			base.OnKeyPress (e);
			if(e.Handled) return;
			SendKeyToPopup(2, null, e);
		}

		protected override void OnKeyDown(KeyEventArgs e) {
			base.OnKeyDown (e);
			if(e.Handled) return;
			// Alt+Up/Down, or the close-up key with no Alt, Ctrl or Shift, toggles the popup; any
			// other unhandled key goes to a visible popup.
			if(((e.KeyCode == Keys.Up) || (e.KeyCode == Keys.Down)) && e.Alt || (e.KeyCode == Properties.CloseUpKey && !e.Alt && !e.Control && !e.Shift)) {
				SwitchPopupActivity();
				e.Handled = true;
				return;
			}
			SendKeyToPopup(0, e, null);
		}

		/// <summary>
		/// A single static controller shared by all instances, assigned as ServiceObject in the
		/// constructor.
		/// </summary>
		static IPopupServiceControl popupServiceControl = new HookPopupController();
	}
}
