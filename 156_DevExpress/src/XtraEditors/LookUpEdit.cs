/*
 * A drop-down editor whose edit value is a key from a list data source, while the text it shows
 * comes from a display field. Typed characters build a search string that is matched against
 * display values. A hit sets tableInfo.ValueIndex and the key through EditValueCore.
 * PropertiesChanged then brings the editor text, the located row and the popup's highlight bar
 * back in line with the key. tableInfo holds the visible column copies, a field-name-to-position
 * map and the current row, and the popup reads them too. While the popup is visible, ReadOnly is
 * forced on, and the saved value is restored when the popup closes or focus is lost.
 */
namespace DevExpress.XtraEditors {
	using System;
	using System.ComponentModel;
	using System.Collections;
	using System.Windows.Forms;
	using DevExpress.XtraEditors.ViewInfo;
	using DevExpress.XtraEditors.Controls;

	using DevExpress.XtraEditors.Persistent;

	[ToolboxItem(true)]
	[Designer("DevExpress.XtraEditors.Design.LookUpDummy, DevExpress.XtraEditors.Design", typeof(System.ComponentModel.Design.IDesigner))]
	public class LookUpEdit : PopupBase {
		/// <summary>
		/// Columns holds width-scaled copies of the visible list fields. Indexes maps data-source
		/// property names to their positions. ValueIndex is the located row, or -1 when no row is
		/// located.
		/// </summary>
		internal TableInfo tableInfo;
		/// <summary>
		/// Nesting counter raised around key changes made by a search. PropertiesChanged clears
		/// lookUpBoxText on a KeyValue change only while it is zero, so the user's typed prefix
		/// survives its own hit.
		/// </summary>
		private int lockEmptyLookUpBoxText;
		/// <summary>
		/// Whether the last search or locate found a row. SyncronizeEditValueWithTextBox only runs
		/// when this is true.
		/// </summary>
		internal bool valueFound;
		private string lookUpBoxText;
		/// <summary>
		/// ReadOnly as it was before SwitchPopupActivityCore forced it on for an open popup;
		/// written back on close or lost focus.
		/// </summary>
		private bool sreadOnly;
		public LookUpEdit() : this(null) { }
		public LookUpEdit(PersistentLookUpEdit p) : base(p) { }
		protected override void InitializeComponent() {
			base.InitializeComponent();
			tableInfo = new TableInfo();
			savePopupSize = true;
			valueFound = true;
			lookUpBoxText = string.Empty;
			lockEmptyLookUpBoxText = 0;
			if(Properties != null) {
				Properties.LookUpData.ListFields.MessageCenter.Changed += new PropertiesChangedEventHandler(ListFieldsChanged);
				sreadOnly = Properties.ReadOnly;
			}
		}
		protected override void Dispose(bool disposing) {
			base.Dispose(disposing);
			if(disposing && Properties != null) {
				// A new delegate for the same instance and method compares equal, so this removes
				// the handler added in InitializeComponent.
				Properties.LookUpData.ListFields.MessageCenter.Changed -= new PropertiesChangedEventHandler(ListFieldsChanged);
			}
		}
		protected override bool IsNeededKeyCore(KeyEventArgs e) {
			if(base.IsNeededKeyCore(e)) return true;
			// Return is claimed only when Enter has work to do, so otherwise it keeps its ordinary
			// meaning for the host.
			if(e.KeyCode == Keys.Return) return NeedsInEnterKey;
			// Navigation keys and Delete are claimed only while the popup list is visible.
			if((e.KeyCode == Keys.Down || e.KeyCode == Keys.Up || e.KeyCode == Keys.Right || e.KeyCode == Keys.Left ||
				e.KeyCode == Keys.PageUp || e.KeyCode == Keys.PageDown || e.KeyCode == Keys.Delete) && Popup != null && Popup.IsVisible)
				return true;
			return false;
		}
		protected override void AddNeededKeys() {
			base.AddNeededKeys();
			if(neededKeys != null) {
				neededKeys[Keys.Up] = Keys.Up;
				neededKeys[Keys.Down] = Keys.Down;
				neededKeys[Keys.PageUp] = Keys.PageUp;
				neededKeys[Keys.PageDown] = Keys.PageDown;
				neededKeys[Keys.Delete] = Keys.Delete;
			}
		}
		protected override void RemoveNeededKeys() {
			base.RemoveNeededKeys();
			if(neededKeys != null) {
				neededKeys.Remove(Keys.Up);
				neededKeys.Remove(Keys.Down);
				neededKeys.Remove(Keys.PageUp);
				neededKeys.Remove(Keys.PageDown);
				neededKeys.Remove(Keys.Delete);
			}
		}
		[Bindable(true), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override object EditValueCore {
			get { return editValue; }
			// Base assignment is skipped only when the current value is non-null and equals both
			// the new value and the current KeyValue. For example, current 5, new 5, KeyValue 5 is
			// skipped, but current 5, new 5, KeyValue 7 is assigned again.
			set {
				if(EditValueCore == null || EditValueCore == DBNull.Value ||
					!EditValueCore.Equals(value) || !EditValueCore.Equals(Properties.LookUpData.KeyValue))
					base.EditValueCore = value;
			}
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override string Text {
			get { return GetDisplayText(); }
			// Assigning Text does not store free text. It goes through LookUpBoxText, which runs
			// the incremental search and selects the first matching row.
			set {
				if(value == null) value = string.Empty;
				LookUpBoxText = value;
			}
		}
		[Browsable(false)]
		public virtual bool IsValueFound { get { return valueFound; } }
		[Browsable(false)]
		public virtual int CurrentRowHandle { get { return tableInfo.ValueIndex; } }
		public event GetNotInListValueEventHandler GetNotInListValue {
			// With no Properties object, the subscription is dropped without error.
			add { if(Properties != null) Properties.GetNotInListValue += value; }
			remove { if(Properties != null) Properties.GetNotInListValue -= value; }
		}
		public event ProcessNewValueEventHandler ProcessNewValue {
			add { if(Properties != null) Properties.ProcessNewValue += value; }
			remove { if(Properties != null) Properties.ProcessNewValue -= value; }
		}
		internal new LookUpPopup Popup {
			get { return base.Popup as LookUpPopup; }
			set { base.Popup = value; }
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual string LookUpBoxText {
			get { return lookUpBoxText; }
			set {
				if(value == null) value = string.Empty;
				if(LookUpBoxText == value) return;
				// The previous valueFound is kept so that, outside text-box editing, a failed
				// search does not change the found state. In that case the new text is discarded,
				// except that an empty string is still stored to clear the search.
				bool tmp = valueFound;
				DoIncrementalSearch(value);
				if(!valueFound && textBoxEditor == null) {
					valueFound = tmp;
					if(value.Length == 0) {
						lookUpBoxText = value;
						RefreshViewInfo(true);
						Invalidate();
					}
					return;
				}
				lookUpBoxText = value;
				if(textBoxEditor == null) {
					RefreshViewInfo(true);
					Invalidate();
					Update();
				}
				// With ImmediatePopup, the first accepted keystroke opens the list.
				if(Properties.ImmediatePopup && (Popup == null || !Popup.IsVisible))
					SwitchPopupActivity(true);
			}
		}
		protected override void CreatePopup() {
			Popup = new LookUpPopup(this);
		}
		protected override bool ProducePopup() {
			// Columns are rebuilt before the popup is produced, so their widths match the current
			// PopupWidth and list fields.
			InternalFillColumns(Properties.LookUpData.ListFields);
			return base.ProducePopup();
		}
		[TypeConverter(typeof(ExpandableObjectConverter)), Browsable(true),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Category("Appearance")]
		public PersistentLookUpEdit Properties {
			get { return base.Properties as PersistentLookUpEdit; }
			set { base.Properties = value; }
		}
		protected override void CreateProperties() {
			PropertiesCore = new PersistentLookUpEdit();
		}
		protected override void EndInitCore() {
			base.EndInitCore();
			OnDataSourceChanged();
		}
		protected override void SetupViewInfo() {
			base.SetupViewInfo();
			LookUpEditViewInfo view = viewInfo as LookUpEditViewInfo;
			view.PopupSizing = Popup != null && Popup.IsClientSizing;
			view.lookUpBoxText = LookUpBoxText;
		}
		protected override void OnValidatingCore(System.ComponentModel.CancelEventArgs e) {
			// A typed value is offered as a new list entry before base validation runs.
			CheckInputNewValue();
			if(Properties.TextEditStyle == TextEditStyles.DisableTextEditor)
				LookUpBoxText = string.Empty;
			base.OnValidatingCore(e);
			if(e.Cancel) return;
			SelectionStart = SelectionLength = 0;
		}
		protected virtual bool CheckInputNewValue() {
			// Without a text box there is no typed value, so this returns false.
			if(textBoxEditor == null) return false;
			object _value = textBoxEditor.EditValue;
			Type fieldType = LookUpDataAdapter.GetFieldType(Properties.DataSource, Properties.LookUpData.DisplayField);
			try {
				// The text is converted to the display field's type. If conversion throws, the raw
				// text is searched instead.
				_value = Convert.ChangeType(textBoxEditor.EditValue, fieldType);
			} catch {
			}
			object res = Properties.GetDataSourceRowByDisplayValue(_value);
			bool processed = false;
			if(res == null) {
				processed = Properties.InternalProcessNewValue(_value);
				if(processed) {
					object newVal = Properties.GetKeyValueByDisplayValue(_value);
					// The new row's key is applied, and the list refreshed, only when it differs
					// from the data source's null value.
					if(newVal != LookUpDataAdapter.Null(Properties.DataSource)) {
						Properties.LookUpData.KeyValue = newVal;
						OnDataSourceChanged();
					}
				}
			}
			if (!processed) {
				// When nothing was added, the text box reverts to the current display text and the
				// row is located again from the key.
				textBoxEditor.EditValue = Text;
				SetValueIndex();
			}
			return processed;
		}
		protected virtual void RefreshDataSourceInfo() {
			IList tmp = Properties.DataSource;
			if (tmp != null) FillData(tmp);
			SetValueIndex();
		}
		/// <summary>
		/// Clears tableInfo and rebuilds columns. When there is at least one visible column and one
		/// row, an empty KeyField or DisplayField defaults to the first visible column's field.
		/// </summary>
		void FillData(IList data) {
			tableInfo.Clear();
			InternalFillColumns(Properties.LookUpData.ListFields);
			if(tableInfo.Columns.Count == 0) return;
			if(data.Count == 0) return;
			if(Properties.LookUpData.KeyField.Length == 0)
				Properties.LookUpData.KeyField = tableInfo.Columns[0].FieldName;
			if(Properties.LookUpData.DisplayField.Length == 0)
				Properties.LookUpData.DisplayField = tableInfo.Columns[0].FieldName;
		}
		void InternalFillColumns(FieldsList fl) {
			int tmpWidth = 0;
			tableInfo.Columns.Clear();
			if(fl.Count == 0) return;
			BuildListIndexes();
			foreach(LookUpColumnInfo ci in fl) {
				if(ci.Visible) {
					LookUpColumnInfo newCi = new LookUpColumnInfo();
					newCi.Caption = ci.Caption;
					newCi.FieldName = ci.FieldName;
					newCi.Width = ci.Width;
					newCi.LeftSide = ci.LeftSide;
					newCi.FormatType = ci.FormatType;
					newCi.FormatString = ci.FormatString;
					newCi.Alignment = ci.Alignment;
					newCi.orderIndex = GetColumnIndex(newCi.FieldName);
					tableInfo.Columns.Add(newCi);
					tmpWidth += ci.Width;
				} 
			}
			if(tableInfo.Columns.Count == 0) return;
			// Widths are scaled proportionally to fill PopupWidth, and any rounding shortfall is
			// added to the first column. For example, with PopupWidth 100 and three columns of
			// width 30, pr is 1.111 and each column becomes 33, giving 99, so column 0 becomes 34.
			// Rounding up is not corrected: 200 over three columns of 100 gives 67 each.
			float pr = (float)Properties.PopupWidth / (float)tmpWidth;
			tmpWidth = 0;
			foreach(LookUpColumnInfo ci in tableInfo.Columns) {
				ci.Width = Convert.ToInt32(ci.Width * pr);
				tmpWidth += ci.Width;
			}
			if(tmpWidth < Properties.PopupWidth)
				tableInfo.Columns[0].Width += Properties.PopupWidth - tmpWidth;
		}
		/// <summary>
		/// Linear scan of Indexes that returns the first position with this name, or -1.
		/// </summary>
		internal int GetColumnIndex(string name) {
			int res = -1;
			foreach(ColumnIndex ci in tableInfo.Indexes) {
				if(ci.name == name) {
					res = ci.index;
					break;
				}
			}
			return res;
		}
		void SetValueIndex() {
			// The display column falls back to 0 when DisplayField is not among the data-source
			// properties.
			tableInfo.DisplayColumnIndex = Math.Max(0, GetColumnIndex(Properties.LookUpData.DisplayField));
			IList data = Properties.DataSource;
			tableInfo.ValueIndex = -1;
			// These early returns leave ValueIndex at -1 but do not touch valueFound.
			if(data == null || data.Count == 0) return;
			if (EditValue == null || EditValue == DBNull.Value) return;
			if (GetColumnIndex(Properties.LookUpData.KeyField) < 0) return;
			tableInfo.ValueIndex = LookUpDataAdapter.LocateValue(Properties, Properties.LookUpData.KeyField, EditValue);
			valueFound = tableInfo.ValueIndex != -1;
		}
		protected virtual void OnDataSourceChanged() {
			OnListChanged();
		}
		/// <summary>
		/// Only at design time does PopupWidth grow to the client width; it is never shrunk here.
		/// </summary>
		protected override void ResizePopup() {
			if(Properties != null)
				if(ClientSize.Width > Properties.PopupWidth && DesignMode)
					Properties.PopupWidth = ClientSize.Width;
		}
		/// <summary>
		/// Left empty so the base handling of editor value changes does not run for this editor.
		/// </summary>
		protected override void EditorValueChanging(object sender, ChangingEventArgs e) {
		}
		protected override void OnKeyDown(KeyEventArgs e) {
			// Ctrl+Delete clears the key to the data source's null value unless the editor is
			// read-only.
			if(e.KeyCode == Keys.Delete && e.Control && !Properties.ReadOnly) {
				EditValueCore = LookUpDataAdapter.Null(Properties.DataSource);
				e.Handled = true;
			}
			bool repeatSearch = CheckRepeatedSearch(e);
			// Plain Return offers a new value. Shift+Return and Ctrl+Return are consumed as
			// repeated searches instead.
			if(e.KeyCode == Keys.Return && !repeatSearch) CheckInputNewValue();
			base.OnKeyDown(e);
		}
		protected override void OnKeyPress(KeyPressEventArgs e) {
			PerformEditorKeyPress(e);
			base.OnKeyPress(e);
		}
		protected override void OnMouseWheel(MouseEventArgs e) {
			base.OnMouseWheel(e);
			if(Popup != null && Popup.IsVisible)
				Popup.PopupMouseWheel(e);
		}
		/// <summary>
		/// Shift+Return maps to '\r', a backward search from the previous row. Ctrl+Return maps to
		/// char 10, a forward search from the next row; when both modifiers are held, Ctrl wins.
		/// With the popup open, the key is forwarded to the popup. This returns true for either
		/// combination, even when nothing is found.
		/// </summary>
		protected virtual bool CheckRepeatedSearch(KeyEventArgs e) {
			char keyChar = '\0';
			if(e.KeyCode == Keys.Return && e.Shift) keyChar = '\r';
			if(e.KeyCode == Keys.Return && e.Control) keyChar = (char)10;
			if(keyChar == '\0') return false;
			if(IsPopupOpen) {
				if(textBoxEditor != null) {
					SendKeyToPopup(2, null, new KeyPressEventArgs(keyChar));
				}
			} else {
				LookUpAutoSearchCriterion cr = GetSearchCriterion(Control.ModifierKeys, tableInfo.ValueIndex, LookUpBoxText, keyChar);
				if(cr != null) {
					if(cr is LookUpAutoSearchCriterionIncrementalEntrance)
						((LookUpAutoSearchCriterionIncrementalEntrance)cr).autoComplete = true;
					int res = SearchValueForCriterion(cr);
					if(res != tableInfo.ValueIndex && res != -1) {
						lockEmptyLookUpBoxText++;
						Properties.LookUpData.KeyValue = LookUpDataAdapter.GetValueByIndex(Properties, Properties.LookUpData.KeyField, res);
						lockEmptyLookUpBoxText--;
						// The autocompleted tail is selected. For example, searching "ab" with hit
						// "abcd" gives start 2 and length 2.
						SelectionStart = cr.SearchFor.Length;
						SelectionLength = Math.Max(0, cr.SearchHit.Length - cr.SearchFor.Length);
					}
				}
			}
			return true;
		}
		protected virtual void PerformEditorKeyPress(KeyPressEventArgs e) {
			e.Handled = false;
			// When read-only or while the popup is visible, the key is left for other handling.
			if (Properties.ReadOnly) return;
			if (Popup != null && Popup.IsVisible) return; 
			string editText = GetSearchString(e.KeyChar);
			// Without AutoComplete, the search only updates valueFound; the key and the text are
			// not changed.
			if (!Properties.AutoComplete && editText != null) {
				LookUpAutoSearchCriterion cr = new LookUpAutoSearchCriterionIncrementalEntrance(editText, Properties.CaseSensitiveSearch, Properties.AutoComplete,
					0, Properties.RecordCount, 1);
				valueFound = SearchValueForCriterion(cr) != -1;
				e.Handled = true;
				return;
			}
			if (editText != null) {
				InternalEditorValueChanged(editText);
				e.Handled = true;
			}
		}
		/// <summary>
		/// Returns the search string that results after keyChar, or null for control keys other
		/// than backspace (8). With a text box, the character replaces the selection and the prefix
		/// up to the caret is returned. For example, "abcd" with start 2 and length 2 plus 'x'
		/// becomes "abx", the caret moves to 3 and "abx" is returned.
		/// </summary>
		protected virtual string GetSearchString(char keyChar) {
			int pos;
			string _Text = textBoxEditor == null ? viewInfo.DisplayText : textBoxEditor.EditValue;
			// Without a text box and without AutoComplete, the current display text is returned
			// unchanged for any key.
			if (textBoxEditor == null && !Properties.AutoComplete) return _Text;
			if (keyChar == '\r') {
				if (Properties.AutoComplete)
					return LookUpBoxText;
				return _Text;
			}
			if(char.IsControl(keyChar) && keyChar != 8) return null;
			string editText = LookUpBoxText;
			if(textBoxEditor == null) {
				if(keyChar == 8) {
					if(editText.Length > 0) editText = editText.Substring(0, editText.Length - 1);
				} else editText += keyChar.ToString();
			} else {
				if (keyChar == 8) {
					pos = SelectionStart + SelectionLength;
					if (pos == 0) {
						editText = string.Empty; SelectionStart = 0;
					}
					else if (pos == _Text.Length) {
						if (SelectionStart > 0) {
							editText = _Text.Remove(--SelectionStart, ++SelectionLength);
						}
					}
					else {
						// Backspace inside the text removes the selection and the character before
						// it from the text box, and returns the prefix up to the new caret. For
						// example, "abcd" with the caret at 2 becomes "acd" and returns "a".
						editText = string.Empty;
						if (SelectionStart > 0) 
							SelectionStart--;
						pos = SelectionStart + SelectionLength;
						if (pos <= _Text.Length) {
							textBoxEditor.EditValue = _Text.Remove(SelectionStart, SelectionLength + 1);
							editText = textBoxEditor.EditValue.Substring(0, SelectionStart);
						}
					}
				} else {
					textBoxEditor.EditValue = _Text.Substring(0, SelectionStart) + keyChar.ToString() +
						_Text.Substring(SelectionStart + SelectionLength, _Text.Length - (SelectionStart + SelectionLength));
					SelectionStart++;
					editText = textBoxEditor.EditValue.Substring(0, SelectionStart);
				}
			}
			return editText;
		}
		protected override bool DeActivateEdit() {
			// The text box text is captured before base.DeActivateEdit runs, then reapplied so the
			// search runs again in non-editing mode.
			string lastText = LookUpBoxText;
			if(textBoxEditor != null) lastText = textBoxEditor.EditValue;
			bool res = base.DeActivateEdit();
			LookUpBoxText = lastText;
			SyncEditValueToViewInfo();
			return res;
		}
		protected virtual void OnListChanged() {
			RefreshDataSourceInfo();
			UpdateEditorText();
			if(Popup != null)
				Popup.UpdateView();
		}
		/// <summary>
		/// Positions come from the data source's property descriptors. When there are none,
		/// KeyField alone is mapped to position 0.
		/// </summary>
		void BuildListIndexes() {
			tableInfo.Indexes.Clear();
			IList data = Properties.DataSource;
			if (data == null) return;
			PropertyDescriptorCollection props = LookUpDataAdapter.GetPropertyCollection(data);
			if (props != null) {
				for(int n = 0; n < props.Count; n++) {
					ColumnIndex ci = new ColumnIndex(props[n].Name, n);
					tableInfo.Indexes.Add(ci);
				}
			}
			else {
				tableInfo.Indexes.Add(new ColumnIndex(Properties.LookUpData.KeyField, 0));
			}
		}
		internal class ColumnIndex {
			internal string name;
			internal int index;
			internal ColumnIndex() {
				name = string.Empty; index = -1;
			}
			internal ColumnIndex(string n, int i) {
				name = n; index = i;
			}
		}
		protected override void OnValueChanging(ChangingEventArgs e) {
			base.OnValueChanging(e);
			// Rejects a non-null value whose type cannot be assigned to the key field's type. For
			// example, a string "5" for an int key either throws or cancels the change, depending
			// on ThrowExceptionOnInvalidLookUpEditValueType.
			if(e.NewValue != null && e.NewValue != DBNull.Value && Properties.LookUpData.KeyField.Length > 0) {
				Type type = LookUpDataAdapter.GetFieldType(Properties.DataSource, Properties.LookUpData.KeyField);
				Type valueType = e.NewValue.GetType();
				if(!type.IsAssignableFrom(valueType)) {
					if(Properties.ThrowExceptionOnInvalidLookUpEditValueType)
						throw new InvalidLookUpEditValueTypeException(valueType, type);
					else e.Cancel = true;
				}
			}
		}
		protected override void OnValueChanged() {
			valueFound = LookUpDataAdapter.PropertyIsInList(Properties.DataSource, Properties.LookUpData.DisplayField);
			// The value is pushed into KeyValue at run time before any popup exists, or while the
			// popup is visible.
			if((Popup == null && !DesignMode) || ((Popup != null && Popup.IsVisible)))
				Properties.LookUpData.KeyValue = EditValue;
			base.OnValueChanged(); 
		}
		protected virtual void InternalEditorValueChanged(string editText) {
			LookUpBoxText = editText;
			if(Popup != null) Popup.SetDrawBar(valueFound, tableInfo.ValueIndex);
		}
		protected override void SyncronizeEditValueWithTextBox() {
			if(valueFound) base.SyncronizeEditValueWithTextBox();
		}
		protected override bool SwitchPopupActivityCore(bool mode) {
			bool oldState = IsPopupOpen;
			bool res = base.SwitchPopupActivityCore(mode);
			// ReadOnly is saved and forced on only when opening actually succeeded; it is written
			// back only when closing a popup that was open.
			if(Popup != null && Popup.IsVisible && res) {
				sreadOnly = Properties.ReadOnly;
				Properties.ReadOnly = true;
			} else if(!mode && oldState) {
				Properties.ReadOnly = sreadOnly;
			}
			return res;
		}
		protected override void OnLostFocus(EventArgs e) {
			if(IsPopupOpen) {
				Properties.ReadOnly = sreadOnly;
			}
			base.OnLostFocus(e);
		}
		protected override string GetSimpleDisplayText() {
			return GetDisplayText();
		}
		protected virtual void DoIncrementalSearch(string searchFor) {
			// Scans forward over rows 0 to RecordCount. On a hit it sets the row and the key, and
			// puts the full hit into the text box under the lock so the typed text is not cleared.
			// For example, typing "ab" with hit "Abner" and AutoComplete leaves "Abner" with start
			// 2 and length 3 selected.
			valueFound = false;
			LookUpAutoSearchCriterion cr = new LookUpAutoSearchCriterionIncrementalEntrance(searchFor, Properties.CaseSensitiveSearch, Properties.AutoComplete,
				0, Properties.RecordCount, 1);
			int index = SearchValueForCriterion(cr);
			if(index != -1) {
				lockEmptyLookUpBoxText++;
				try {
					valueFound = true;
					tableInfo.ValueIndex = index;
					EditValueCore = LookUpDataAdapter.GetValueByIndex(Properties, Properties.LookUpData.KeyField, index);
					if(textBoxEditor != null) textBoxEditor.EditValue = cr.SearchHit;
				} finally {
					lockEmptyLookUpBoxText--;
				}
			} 
			if (Properties.AutoComplete && textBoxEditor != null) {
				if (searchFor.Length == 0) {
					SelectionStart = SelectionLength = 0; 
				}
				else if (valueFound) {
					SelectionStart = (int)searchFor.Length;
					SelectionLength = Math.Max(0, textBoxEditor.EditValue.Length - searchFor.Length);
				}
			}
		}
		/// <summary>
		/// Returns the first row from FirstEl, stepping by Step until reaching LastEl (exclusive),
		/// whose display text satisfies the criterion. The text is lowercased first when the search
		/// is case-insensitive. An empty search string or a null source returns -1.
		/// </summary>
		protected virtual int SearchValueForCriterion(LookUpAutoSearchCriterion cr) {
			object obj;
			if (Properties.DataSource == null) return -1;
			if (cr.SearchFor.Length == 0) return -1;
			int count = Properties.DataSource.Count;
			for (int n = cr.FirstEl; n != cr.LastEl; n += cr.Step) {
				obj = LookUpDataAdapter.GetValueByIndex(Properties, Properties.LookUpData.DisplayField, n);
				string editText = Properties.GetDisplayValueText(obj);
				string compare = Properties.CaseSensitiveSearch ? editText : editText.ToLower();
				if (cr.Satisfy(compare)) {
					cr.SearchHit = editText;
					return n;
				}
			}
			return -1;
		}
		internal LookUpAutoSearchCriterion GetSearchCriterion(Keys modifierKeys, int currIndex, string searchFor, char keyChar) {
			int firstEl = 0, lastEl = Properties.RecordCount, step = 1;
			// Null when the current row is outside 0 to RecordCount-1, so repeated searches need a
			// located row. For example, with current row 4 of 10, Ctrl+Return scans rows 5 to 9
			// and Shift+Return scans rows 3 down to 0. The modifier checks use the modifierKeys
			// argument, not the character.
			if (currIndex < firstEl || currIndex >= lastEl) return null;
			switch (keyChar) {
				case (char)8:
					if(searchFor.Length > 0) searchFor = searchFor.Substring(0, searchFor.Length - 1);
					break;
				case (char)10:
					if ((modifierKeys & Keys.Control) != 0) {
						firstEl = currIndex + 1;
						lastEl = Properties.RecordCount;
						step = 1;
					}
					if (searchFor.Length == 0) return null;
					break;
				case '\r':
					if ((modifierKeys & Keys.Shift) != 0) {
						firstEl = currIndex - 1;
						lastEl = -1;
						step = -1;
					}
					if (searchFor.Length == 0) return null;
					break;
				default:
					searchFor += keyChar.ToString();
					break;
			}
			return new LookUpAutoSearchCriterionIncrementalEntrance(searchFor, Properties.CaseSensitiveSearch, Properties.AutoComplete,
				   firstEl, lastEl, step);
		}
		/// <summary>
		/// Reacts to each named property change in turn. Any of DisplayField, KeyField or KeyValue
		/// copies the key into the edit value, refreshes the text and relocates the row. KeyValue
		/// alone also resets the search value and, unless the lock counter is raised, clears the
		/// typed text.
		/// </summary>
		protected override void PropertiesChanged(object sender, PropertiesChangedEventArgs e) {
			if(e.IsExists("DataSource")) {
				OnDataSourceChanged();
				tableInfo.SearchInfo.Reset();
				UpdateEditorText();
			}
			if (e.IsExists("PersistentLookUpEditAssign"))
				OnDataSourceChanged();
			if (e.IsExists("ListChanged")) OnListChanged();
			if(e.IsExists("DisplayField") || e.IsExists("KeyField") || e.IsExists("KeyValue")) {
				EditValueCore = Properties.LookUpData.KeyValue;
				UpdateEditorText();
				if(e.IsExists("KeyValue")) {
					tableInfo.SearchInfo.searchValue = string.Empty;
					if (lockEmptyLookUpBoxText == 0)
						lookUpBoxText = string.Empty;
				}
				SetValueIndex();
				if(Popup != null) {
					Popup.oldValueIndex = tableInfo.ValueIndex;
					Popup.SetDrawBar(valueFound, tableInfo.ValueIndex);
					Popup.Refresh();
				}
			}
			if(e.IsExists("AutoSearchColumnIndex")) {
				tableInfo.SearchInfo.columnIndex = Properties.AutoSearchColumnIndex;
				tableInfo.SearchInfo.searchValue = string.Empty;
			}
			if(e.IsExists("AutoComplete")) SelectionLength = 0;
			if(e.IsExists("PopupWidth")) InternalFillColumns(Properties.LookUpData.ListFields);
			if(e.IsExists("BestFit")) {
				InternalFillColumns(Properties.LookUpData.ListFields);
				FireChanged();
			}
			if (e.IsExists("NullString")) {
				if (EditValue == null || EditValue == DBNull.Value)
					UpdateEditorText();
			}
			base.PropertiesChanged(sender, e);
		}
		/// <summary>
		/// Standard style syncs the text box from the value; other styles sync the drawn text.
		/// </summary>
		protected virtual void UpdateEditorText() {
			if(Properties.TextEditStyle == TextEditStyles.Standard) {
				SyncronizeEditValueWithTextBox();
			}
			else SyncEditValueToViewInfo();
		}
		/// <summary>
		/// The refresh runs between BeginUpdate and CancelUpdate on the same message center that
		/// raised this event.
		/// </summary>
		void ListFieldsChanged(object sender, PropertiesChangedEventArgs e) {
			try {
				Properties.LookUpData.ListFields.MessageCenter.BeginUpdate();
				RefreshDataSourceInfo();
			} finally { Properties.LookUpData.ListFields.MessageCenter.CancelUpdate(); }
		}
		/// <summary>
		/// Only at design time: notifies the designer's change service that the component changed.
		/// </summary>
		void FireChanged() {
			if (!DesignMode) return;
			System.ComponentModel.Design.IComponentChangeService changeService = GetService(typeof(System.ComponentModel.Design.IComponentChangeService)) as System.ComponentModel.Design.IComponentChangeService;
			if (changeService != null) changeService.OnComponentChanged(this, null, null, null);
		}
		/// <summary>
		/// Enter matters only when the text editor is enabled and a ProcessNewValue handler exists.
		/// </summary>
		protected virtual bool NeedsInEnterKey {
			get {
				if (Properties.TextEditStyle == TextEditStyles.DisableTextEditor)
					return false;
				return Properties.ProcessNewValueExists;
			}
		}
	}
}
