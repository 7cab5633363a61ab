/*
 * Edits a value chosen from a list of items, with a drop-down popup for picking. SelectedIndex is
 * not stored: it is looked up from EditValue, and SelectedItem and the popup's highlight both
 * follow from it. The arrow keys step through the items, and a double click can cycle through
 * them. Typed characters build findString, which is matched against the item texts to pick an
 * item. The index is captured before each value change and compared afterwards, and the selection
 * events are raised only when it differs.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Persistent;

namespace DevExpress.XtraEditors {
	[ToolboxItem(true)]
	public class ComboBox : DevExpress.XtraEditors.PopupBase {
		public ComboBox() : this(null) {}

		public ComboBox(PersistentComboBox p) : base(p) { }
		
		/// <summary>
		/// UseCtrlScroll is off by default, so plain Up and Down step through the items without
		/// Ctrl being held; IsNeededKeyCore and OnKeyDown both read this flag.
		/// </summary>
		protected override void SetupDefaultProperties() {
			base.SetupDefaultProperties();
			Properties.UseCtrlScroll = false;
		}
		/// <summary>
		/// The accepted item's value is committed before the base handler runs, so the base
		/// close-up logic already sees the new edit value.
		/// </summary>
		protected override void OnPopupCloseUp(object sender, DevExpress.XtraEditors.Controls.CloseUpEventArgs e) {
			if(Popup != null && e.AcceptValue && SelectedItem != null) {
				this.EditValueCore = SelectedItem.Value;
			}
			base.OnPopupCloseUp(sender, e);
		}
		/// <summary>
		/// On opening, the list highlight is synced to the current item, and with AutoComplete all
		/// the text is selected so the next keystroke replaces it. On closing, the caret is
		/// collapsed, the typed search is discarded and the view is redrawn.
		/// </summary>
		protected override bool SwitchPopupActivityCore(bool mode) {
			bool res = base.SwitchPopupActivityCore(mode);
			if(Popup != null && Popup.control != null) {
				if(res) {
					Popup.control.RefreshSelection();
					if(textBoxEditor != null && Properties.AutoComplete)
						textBoxEditor.SelectAll();
				} else {
					if(textBoxEditor != null) textBoxEditor.Select(0, 0);
					findString = string.Empty;
					RefreshViewInfo();
				}
			}
			return res;
		}
		/// <summary>
		/// While the popup is open, Up and Down are always claimed. When it is closed they are
		/// claimed unless UseCtrlScroll is on and Ctrl is not held, which is the same rule
		/// OnKeyDown applies.
		/// </summary>
		protected override bool IsNeededKeyCore(KeyEventArgs e) {
			if(base.IsNeededKeyCore(e)) return true;
			if(e.KeyCode == Keys.Down || e.KeyCode == Keys.Up) {
				if(IsPopupOpen) return true;
				if(!Properties.UseCtrlScroll || e.Control) return true;
			}
			return false;
		}
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), TypeConverter(typeof(ExpandableObjectConverter)), Category("Appearance")]
		public new PersistentComboBox Properties {
			get { return base.Properties as PersistentComboBox; }
			set { base.Properties = value; }
		}
		/// <summary>
		/// Handlers are stored on the Properties object, so an add or remove made while Properties
		/// is null has no effect.
		/// </summary>
		public event EventHandler SelectedIndexChanged {
			add {
				if(Properties != null) Properties.SelectedIndexChanged += value;
			}
			remove {
				if(Properties != null) Properties.SelectedIndexChanged -= value;
			}
		}
		protected void RaiseSelectedIndexChanged() {
			if(Properties != null) Properties.RaiseSelectedIndexChanged(this, EventArgs.Empty);
		}
		protected void RaiseSelectedItemChanged() {
			if(Properties != null) Properties.RaiseSelectedItemChanged(this, EventArgs.Empty);
		}
		public event EventHandler SelectedItemChanged {
			add {
				if(Properties != null) Properties.SelectedItemChanged += value;
			}
			remove {
				if(Properties != null) Properties.SelectedItemChanged -= value;
			}
		}
		/// <summary>
		/// Holds the index from just before the latest value change; OnValueChanged compares it
		/// with the new index.
		/// </summary>
		protected int selInd = -2;
		protected override void OnValueChanging(ChangingEventArgs e) {
			base.OnValueChanging(e);
			selInd = SelectedIndex;
		}
		protected override void OnValueChanged() {
			base.OnValueChanged();
			// A value change that leaves the index where it was, for example switching between two
			// values that resolve to the same item, raises neither event.
			if(selInd != SelectedIndex) {
				RaiseSelectedIndexChanged();
				RaiseSelectedItemChanged();
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int SelectedIndex {
			// Derived on every read through IndexByValue, so it always reflects the current
			// EditValue rather than a cached position.
			get { return Properties.Items.IndexByValue(EditValue); }
			set {
				// Setting the current index again does nothing. When the indexer yields no item,
				// the edit value is cleared instead. Either way the search text is reset and the
				// text box contents are selected.
				if(SelectedIndex == value) return;
				ComboBoxItem item = Properties.Items[value];
				findString = string.Empty;
				if(item != null) {
					this.EditValueCore = item.Value;
				} else {
					this.EditValueCore = null;
				}
				if(textBoxEditor != null) textBoxEditor.SelectAll();
			}
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ComboBoxItem SelectedItem {
			get {
				// A negative index means EditValue matches no item.
				if(SelectedIndex < 0) return null;
				return Properties.Items[SelectedIndex];
			}
			set {
				// The item is mapped back to its position and the SelectedIndex setter does the
				// work, so an item not in the list takes that setter's no-item path.
				int index = Properties.Items.IndexOf(value);
				SelectedIndex = index;
			}
		}
		protected override void CreateProperties() {
			this.Properties = new PersistentComboBox();
		}
		internal new DevExpress.XtraEditors.Controls.PopupComboBox Popup {
			get { return base.Popup as DevExpress.XtraEditors.Controls.PopupComboBox; }
			set { base.Popup = value; }
		}
		protected override void CreatePopup() {
			this.Popup = new DevExpress.XtraEditors.Controls.PopupComboBox(this);
		}
		/// <summary>
		/// Returns the index delta steps away from the current one, and 0 for an empty list.
		/// Without cycling the result is clamped: with 5 items, index 4 plus 1 stays 4, and index
		/// -1 plus 1 gives 0. With cycling the remainder wraps: with 3 items, index 2 plus 1 gives
		/// 3 % 3 = 0.
		/// </summary>
		protected virtual int StepItem(int delta, bool cycle) {
			if(Properties.Items.Count <= 0) return 0;
			int newInd = SelectedIndex;
			newInd += delta;
			if(cycle) newInd = newInd % Properties.Items.Count;
			else {
				if(newInd >= Properties.Items.Count) newInd = Properties.Items.Count - 1;
				if(newInd < 0) newInd = 0;
			}
			return newInd;
		}
		protected override void OnKeyDown(KeyEventArgs e) {
			base.OnKeyDown(e);
			if(e.Handled || e.Alt) return;
			// While the popup is showing it handles the arrow keys itself, so nothing is stepped
			// here.
			if(Popup != null && Popup.IsVisible)  return;
			int delta = 0;
			switch(e.KeyCode) {
				case Keys.Up:
					if(Properties.UseCtrlScroll && !e.Control) return;
					delta = -1; break;
				case Keys.Down:
					if(Properties.UseCtrlScroll && !e.Control) return;
					delta = 1; break;
				default : return;
			}
			int newInd = StepItem(delta, false);
			SelectedIndex = newInd;
			e.Handled = true;
		}
		/// <summary>
		/// With the drop-down disabled, a writable editor and CycleOnDblClick on, a double click
		/// advances to the next item, wrapping after the last, and skips the base click handling.
		/// </summary>
		protected override void Clicks(MouseEventArgs e) {
			if(Properties.ShowDropDown == ShowDropDown.Never && e.Clicks == 2 && !Properties.ReadOnly && Properties.CycleOnDblClick) {
				if(Popup == null || !Popup.IsVisible) {
					int newInd = StepItem(1, true);
					SelectedIndex = newInd;
					return;
				}
			}
			base.Clicks (e);
		}
		/// <summary>
		/// Scans the items in order and returns the first match. A partial search compares str with
		/// the item text cut to str's length: typing "ap" matches "Apple" when the search ignores
		/// case. An item shorter than str is compared whole, so "apples" does not match "Apple". An
		/// empty search string matches nothing.
		/// </summary>
		protected ComboBoxItem FindItem(string str, bool partialSearch, bool caseSensitive) {
			if(str.Length == 0) return null;
			if(!caseSensitive) str = str.ToLower();
			for(int n = 0; n < Properties.Items.Count; n++) {
				ComboBoxItem item = Properties.Items[n];
				string itemStr = item.ToString();
				if(itemStr == null) continue;
				if(!caseSensitive) itemStr = itemStr.ToLower();
				if(partialSearch) {
					if(str == itemStr.Substring(0, Math.Min(itemStr.Length, str.Length))) 
						return item;
				}
				else if(str == itemStr) 
					return item;
			}
			return null;
		}
		
		/// <summary>
		/// Text typed so far for item lookup. It is cleared on focus changes, when the popup closes
		/// and when SelectedIndex is set.
		/// </summary>
		protected string findString = string.Empty;

		protected override void OnLostFocus(EventArgs e) {
			findString = string.Empty;
			base.OnLostFocus(e);
		}
		protected override void OnGotFocus(EventArgs e) {
			findString = string.Empty;
			base.OnGotFocus(e);
		}
		/// <summary>
		/// Returns true when the character was consumed. The do/while body runs at most once, and
		/// its only break, taken for control characters other than backspace (8), leads to the
		/// final return false.
		/// </summary>
		protected virtual bool ProcessComboBoxKey(char charCode) {
			if(Properties.ReadOnly)  return false;
			if(charCode > 255)  return false;
			char ch = (char)((uint)charCode & 0xFF);
			string str = null;
			int pos = -1;
			ComboBoxItem item = null;
			do {
				if(char.IsControl(ch) && (ch != 8))  break;
				// With a text box, the candidate string is built from the box's text and
				// selection. Without one, only findString itself is edited.
				if(textBoxEditor != null) {
					str = Text;
					if(ch == 8) {
						// Backspace with a selection that covers the whole text clears it.
						// Otherwise it removes from one character before the selection through its
						// end: in "Apple" with start 2 and length 3, pos is 1 and Remove(1, 4)
						// leaves "A".
						if(SelectionLength > 0) {
							if(SelectionLength >= str.Length) {
								str = string.Empty;
								pos = 0;
							}
							else {
								pos = Math.Max(0, SelectionStart - 1);
								str = str.Remove(pos, SelectionStart + SelectionLength - pos);
							}
						} else if(str.Length > 0 && SelectionStart > 0) {
							str = str.Remove(SelectionStart - 1, 1);
							pos = SelectionStart - 1;
						}
					} 
					else if(Properties.MaxLength <= 0 || findString.Length < Properties.MaxLength) {
						str = str.Substring(0, SelectionStart) + charCode.ToString() + str.Substring(SelectionStart + SelectionLength, str.Length - (SelectionStart + SelectionLength));
						pos = SelectionStart + 1;
					}
					findString = str;
				} else {
					if(ch == 8)
						findString = findString.Substring(0, Math.Max(0, findString.Length - 1));
					else {
						if(!char.IsControl(charCode)) {
							if(Properties.MaxLength <= 0 || findString.Length < Properties.MaxLength)
								findString += charCode.ToString();
						}
					}
				}
				// When an item matches, its full text is shown and everything after pos is
				// selected, so further typing overwrites the completed tail. Typing "Ap" against
				// "Apple" selects "ple".
				item = FindItem(findString, Properties.AutoComplete, Properties.CaseSensitive);
				if(item != null) {
					this.Text = item.ToString();
					if(textBoxEditor != null) {
						SelectionStart = Math.Max(0, pos);
						SelectionLength = Text.Length - Math.Max(0, pos);
					}
				} else {
					// When nothing matches, an editable editor shows the raw search text with the
					// caret at pos. With DisableTextEditor, the last character is dropped from
					// findString instead.
					if(Properties.TextEditStyle != TextEditStyles.DisableTextEditor) {
						this.Text = findString;
						if(textBoxEditor != null) {
							SelectionStart = Math.Max(0, pos);
							SelectionLength = 0;
						}
					} else if(findString.Length > 1) findString = findString.Substring(0, findString.Length - 1);
					else findString = string.Empty;
				}
				if(Properties.ImmediatePopup) {
					if(Popup == null || !Popup.IsVisible) 
						SwitchPopupActivity(true);
				}
				// The popup list is synced by a second search. With no text box and no match, its
				// selection is left alone.
				if(Popup != null) {
					item = FindItem(findString, Properties.AutoComplete, Properties.CaseSensitive);
					if(item != null || textBoxEditor != null) 
						Popup.control.SelectedIndex = Properties.Items.IndexOf(item);
				}
				RefreshViewInfo(true);
				return true;
			} while(true);
			return false;
		}
		/// <summary>
		/// The search text is drawn by the view only when there is no text box; otherwise the text
		/// box shows the typed text itself.
		/// </summary>
		protected override void SetupViewInfo() {
			base.SetupViewInfo ();
			if(textBoxEditor == null)
				(viewInfo as ComboBoxViewInfo).FindString = findString;
			else (viewInfo as ComboBoxViewInfo).FindString = string.Empty;
		}
		/// <summary>
		/// Only characters the base handler left unhandled reach the incremental search.
		/// </summary>
		protected override void OnKeyPress(KeyPressEventArgs e) {
			base.OnKeyPress (e);
			if( !e.Handled )
				e.Handled = ProcessComboBoxKey(e.KeyChar);
		}
	}
}
