/*
 * Implements a masked text box: each typed character is checked against a per-position mask item,
 * and literal positions are skipped automatically. Keys and characters are intercepted in
 * IsInputKey and IsInputChar, applied to the mask items held by MaskManager, and the display is
 * then rebuilt from MaskManager.Text. Writes to Text go through OnTextChanged, which re-parses the
 * text into the items and publishes EditValue, raising EditValueChanging and then
 * EditValueChanged. The enableValueChanging and textChanged flags keep internal re-renders from
 * re-entering that path or changing the value. When MaskType is None, most of the mask logic is
 * bypassed and the control behaves like a plain TextBox.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using DevExpress.Utils;
using System.ComponentModel;
using System.ComponentModel.Design;
using DevExpress.Utils.Design;
using System.Drawing.Design;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using DevExpress.XtraEditors.Drawing;
using DevExpress.Skins;
using System.Drawing.Imaging;
using DevExpress.Data.Utils;
using DevExpress.XtraEditors.Controls;
using Microsoft.Win32;
using DevExpress.XtraEditors.Registrator;
using DevExpress.Utils.Design.Editors;
using DevExpress.Utils.Menu;
namespace DevExpress.XtraEditors.Controls {
	[DefaultProperty("EditValue"), ToolboxItem(false)]
	public class MaskBox : TextBox {
		#region events
		/// <summary>
		/// Keys into the inherited Events list, so handlers are stored only while someone
		/// subscribes.
		/// </summary>
		static readonly object EditValueChangedEvent = new object();
		static readonly object EditValueChangingEvent = new object();
		public event EventHandler EditValueChanged {
			add { Events.AddHandler(EditValueChangedEvent, value); } 
			remove { Events.RemoveHandler(EditValueChangedEvent, value); } 
		}
		void DoEditValueChanged() { 
			EventHandler handler = (EventHandler)Events[EditValueChangedEvent];
			if(handler != null) handler(this, new EventArgs()); 
		}
		public event ChangingEventHandler EditValueChanging {
			add { Events.AddHandler(EditValueChangingEvent, value); }
			remove { Events.RemoveHandler(EditValueChangingEvent, value); }
		}
		/// <summary>
		/// Returns true when a handler cancelled the change to newText.
		/// </summary>
		bool DoEditValueChanging(string newText) {
			ChangingEventArgs ev = new ChangingEventArgs(newText);
			ChangingEventHandler handler = (ChangingEventHandler)Events[EditValueChangingEvent];
			if(handler != null) handler(this, ev);
			return ev.Cancel;
		}
		#endregion
		string editValue = string.Empty;
		bool showValidatingForm = true;
		[DefaultValue(true), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool ShowValidatingForm {
			get { return showValidatingForm; }
			set { showValidatingForm = value; }
		}
		/// <summary>
		/// Cleared while the control rewrites its own text, so SetEditValue ignores those rewrites.
		/// </summary>
		bool enableValueChanging = true;
		[DefaultValue(0)]
		public override int MaxLength {
			get { return base.MaxLength; }
			set {
				// Length limits and casing only apply without a mask; ValidateProperties forces
				// them back to defaults once a mask is set.
				if(!IsEmptyMask) return;
				base.MaxLength = value;
				SetTextWithoutValue(EditValue);
			}
		}
		[DefaultValue(CharacterCasing.Normal)]
		public new CharacterCasing CharacterCasing {
			get { return base.CharacterCasing; }
			set {
				if(!IsEmptyMask) return;
				base.CharacterCasing = value;
				SetTextWithoutValue(EditValue);
			}
		}
		public MaskBox() {
			InitializeComponent();
		}
		void InitializeComponent() {
			SelectionStart = 0;
			SelectionLength = 0; 
			AutoSize = false;
			TabIndex = 0;
			BorderStyle = BorderStyle.None;
		}
		public void Reset() {
			SelectionStart = 0;
			SelectionLength = 0;
		}
		bool IsNeededKey(Keys keyData) {
			TextEdit ownerEdit = Parent as TextEdit;
			return (ownerEdit != null) && ownerEdit.IsNeededKey(new KeyEventArgs(keyData));
		}
		protected override void ScaleCore(float dx, float dy) {
		}
		/// <summary>
		/// Hides the base property, so only callers that go through this type get the range check
		/// and the one-character selection used for overwrite-style editing.
		/// </summary>
		public new int SelectionStart {
			get { return base.SelectionStart; }
			set {
				// textLength is the length cached in OnTextChanged; values past it or equal to the
				// current caret are ignored.
				if(value >= 0 && value <= textLength && value != base.SelectionStart) {
					base.SelectionStart = value;
					if(!IsEmptyMask) SetSelectionLength();
				}
			}
		}
		public void RaiseKeyPress(KeyPressEventArgs args) {
			base.OnKeyPress(args);
		}
		public void RaiseMouseDown(MouseEventArgs e) {
			OnMouseDown(e);
		}
		public void RaiseValidating(CancelEventArgs e) {
			MyValidating(e);
		}
		public void RaiseValidated(EventArgs e) {
			OnValidated(e);
		}
		/// <summary>
		/// Without a mask the character replaces the selection directly, e.g. Text "abcd", start 1,
		/// length 2, char 'x' gives "axd" with the caret at 2.
		/// </summary>
		public void RaiseInputChar(char charCode) {
			if(IsEmptyMask) {
				int index = SelectionStart;
				Text = Text.Substring(0, index) + charCode.ToString() + Text.Substring(index + SelectionLength);
				SelectionStart = index + 1;
				return;
			}
			HandleInputChar(charCode);
		}
		public void Assign(MaskData data) {
			this.MaskData = (MaskData)((ICloneable)data).Clone();
		}
		internal void ResetText(string text) {
			ResetTextCore(text);
		}
		/// <summary>
		/// Restores the selection saved in OnKeyDown, clamped to the new text, e.g. saved start 5
		/// and length 3 with a 6-character text gives start 5 and length 1.
		/// </summary>
		protected void ResetTextCore(string text) {
			SuspendLayout();
			Text = text;
			SelectionStart = Math.Min(oldSelectionStart, textLength);
			SelectionLength = Math.Min(oldSelectionLength, textLength - SelectionStart);
			ResumeLayout();
		}
		protected override void OnKeyDown(KeyEventArgs e) {
			oldSelectionStart = SelectionStart;
			oldSelectionLength = SelectionLength;
			base.OnKeyDown (e);
		}
		/// <summary>
		/// A cancelled change rebuilds the text from the old editValue, so the display returns to
		/// the last accepted value; otherwise the value is committed and EditValueChanged fires.
		/// </summary>
		void SetEditValue(string value) {
			if(enableValueChanging && editValue != value) {
				if(DoEditValueChanging(value)) {
					if(!IsEmptyMask) {
						MaskManager.Reset();
						MaskManager.SetItems(editValue);
					}
					ResetText(IsEmptyMask ? editValue : MaskManager.Text);
				}
				else {
					editValue = value;
					DoEditValueChanged();
				}
			}
		}
		/// <summary>
		/// Reapplying editValue at the end re-renders the stored value under the changed mask
		/// settings.
		/// </summary>
		void maskData_AfterChange(object sender, ChangeEventArgs e) {
			if(e.NameEquals("EditMask", "Blank", "MaskType")) ResetTextView();
			if(e.NameEquals("EditMask")) ResetSelection();
			if(e.NameEquals("MaskType")) ValidateProperties();
			EditValue = editValue;
		}
		void ValidateProperties() {
			if(!IsEmptyMask) {
				base.CharacterCasing = CharacterCasing.Normal;
				base.MaxLength = 0;
			}
		}
		string GetClipboardText() {
			System.Windows.Forms.IDataObject dataObj = System.Windows.Forms.Clipboard.GetDataObject();
			// Returns an empty string when the clipboard holds no text, so paste then parses
			// nothing.
			if(!dataObj.GetDataPresent(System.Windows.Forms.DataFormats.Text)) return string.Empty;
			return (string)dataObj.GetData(System.Windows.Forms.DataFormats.Text);
		}
		void GetFromClipboard() {
			if(ReadOnly) return;
			string cb = GetClipboardText();
			// Pasted text is parsed into the mask items starting at the caret.
			MaskManager.SetItems(cb, SelectionStart);
			RefreshText();
		}
		void ClearSelection() {
			ClearChars(SelectionStart, SelectionLength);
		}
		/// <summary>
		/// Keeps the first selected position so the typed character can overwrite it.
		/// </summary>
		void ClearExceptSelectedChar() {
			if(SelectionLength > 1)
				ClearChars(SelectionStart + 1, SelectionLength - 1);
		}
		void ClearChars(int index, int count) {
			MaskManager.SetItemsValue(string.Empty, index, count);
		}
		/// <summary>
		/// Copying works even when ReadOnly; only the clearing of the cut positions is skipped.
		/// </summary>
		void MoveToClipboard() {
			if(SelectedText.Length > 0) {
				System.Windows.Forms.Clipboard.SetDataObject(SelectedText, true);
				if(!ReadOnly) {
					ClearSelection();
					RefreshText();
				}
			}
		}
		void RefreshText() {
			if(!IsEmptyMask) SetText(MaskManager.Text);
		}
		void RefreshTextWithoutValue() {
			if(!IsEmptyMask) SetTextWithoutValue(MaskManager.Text);
		}
		/// <summary>
		/// Renders the current mask output, then writes the saved text back so OnTextChanged
		/// re-parses it into the new mask without changing EditValue; prevText is dropped so Escape
		/// cannot restore text shaped by the old mask.
		/// </summary>
		void ResetTextView() {
			string text = Text;
			RefreshTextWithoutValue();
			SetTextWithoutValue(text);
			prevText = null;
		}
		/// <summary>
		/// If the flag is already off, an outer caller owns it, so it is not switched back on here.
		/// </summary>
		void SetTextWithoutValue(string s) {
			if(!enableValueChanging) {
				SetText(s);
				return;
			}
			enableValueChanging = false;
			SetText(s);
			enableValueChanging = true;
		}
		/// <summary>
		/// Keeps the caret where it was; the SelectionStart setter drops the old index if the new
		/// text is shorter.
		/// </summary>
		void SetText(string s) {
			int oldIndex = SelectionStart;
			Text = s;
			SelectionStart = oldIndex;
		}
		/// <summary>
		/// A null item or a rejected value leaves the text untouched and returns false.
		/// </summary>
		bool SetMaskedValue(MaskedChar maskChar, string s) {
			if(maskChar != null && maskChar.SetValue(s)) {
				RefreshText();
				return true;
			}
			return false;
		}
		void SetSelectionLength() {
			if(SelectionStart < textLength)
				SelectionLength = 1;
		}
		/// <summary>
		/// Clamps a caret at or past the end onto the last character, or 0 for empty text.
		/// </summary>
		void SetSelectionStart() {
			if(SelectionStart >= textLength)
				SelectionStart = Math.Max(0, textLength - 1);
		}
		/// <summary>
		/// Steps left recursively until it lands on a non-literal; at position 0 it stops and
		/// clears the selection, even if that position is a literal.
		/// </summary>
		void InnerToLeft() {
			if(SelectionStart <= 0) {
				SelectionLength = 0;
				return;
			}
			SelectionStart--;
			if(SelectedMaskChar is LiteralChar)
				InnerToLeft();
		}
		public void MoveToLeft() {
			InnerToLeft();
		}
		/// <summary>
		/// Steps right past literals recursively, stopping at the end of the text.
		/// </summary>
		public void MoveToRight() {
			if(SelectionStart >= textLength) return;
			SelectionStart++;
			if(SelectedMaskChar is LiteralChar)
				MoveToRight();
		}
		void ResetSelection() {
			SelectionStart = 0;
			if(SelectedMaskChar is LiteralChar)
				MoveToRight();
		}
		protected bool HandleControlKey(Keys keyData) {
			bool handled = false;
			// Only the exact combinations Ctrl+V and Ctrl+X match, since any other modifier stays
			// in keyData after Control is stripped.
			if((keyData & Keys.Control) == Keys.Control)
				keyData = keyData & ~Keys.Control;
			else return handled;
			switch(keyData) {
				case Keys.V://^V
					GetFromClipboard();
					handled = true;
					break;
				case Keys.X://^X
					MoveToClipboard();
					handled = true;
					break;
			}
			return handled;
		}
		protected bool HandleShiftKey(Keys keyData) {
			bool handled = false;
			if((keyData & Keys.Shift) == Keys.Shift)
				keyData = keyData & ~Keys.Shift;
			else return handled;
			switch(keyData) { 
				case Keys.Insert:
					GetFromClipboard();
					handled = true;
					break;
				case Keys.Delete:
					MoveToClipboard();
					handled = true;
					break;
			}
			return handled;
		}
		protected bool HandleInputKey(Keys keyData) {
			keyHandled = false;
			// Keys go through mask handling only when a mask is set and the parent TextEdit
			// reports the key as needed.
			if(IsEmptyMask || !IsNeededKey(keyData)) return keyHandled;
			switch(keyData) { 
				case Keys.Back:
				case Keys.Delete:
					if(!ReadOnly) {
						// Backspace at the end first moves onto the last character; Delete at
						// position 0 with nothing selected selects the first character, so there
						// is always something to clear.
						bool isLast = (SelectionStart == Text.Length);
						if(isLast && keyData == Keys.Back)
							SelectionStart--;
						else
							if(SelectionStart == 0 && SelectionLength == 0 && keyData == Keys.Delete)
								SelectionLength = 1;
						ClearSelection();
						RefreshText();
						// Backspace elsewhere clears the selected character and then steps left,
						// e.g. caret at 3 clears position 3 and lands on 2, skipping literals.
						if(keyData == Keys.Back && !isLast) MoveToLeft();
					}
					keyHandled = true;
					break;
				case Keys.Escape:
					ResetPrevText();
					keyHandled = true;
					break;
				case Keys.Left:
				// Up and Down act as Left and Right because the box has a single line of
				// positions.
				case Keys.Up:
					MoveToLeft();
					keyHandled = true;
					break;
				case Keys.Right:
				case Keys.Down:
					MoveToRight();
					keyHandled = true;
					break;
			}
			// Keys not handled above fall through to the Shift and Control clipboard shortcuts.
			if(!keyHandled) keyHandled = HandleShiftKey(keyData);
			if(!keyHandled) keyHandled = HandleControlKey(keyData);
			return keyHandled;
		}
		void ResetPrevText() {
			if(prevText != null)
				SetText(prevText);
		}
		public event CheckInputCharEventHandler CheckInputChar;
		/// <summary>
		/// Without a mask, this is the only check on typed characters; a handler sets Cancel to
		/// reject one, and control characters never reach it.
		/// </summary>
		protected bool ParentCheckInputChar(char charCode, int selectionStart, int selectionLength, string text) {
			if(CheckInputChar != null && !char.IsControl(charCode) && charCode != (char)8) {
				CheckInputCharEventArgs e = new CheckInputCharEventArgs(charCode, selectionStart, selectionLength, text);
				CheckInputChar(e);
				return e.Cancel;
			}
			return false;
		}
		protected bool HandleInputChar(char charCode) {
			charHandled = false;
			if(ReadOnly) return charHandled;
			if(IsEmptyMask) {
				charHandled = ParentCheckInputChar(charCode, SelectionStart, SelectionLength, Text);
				return charHandled;
			}
			string s = Convert.ToString(charCode);
			// Only characters that match this pattern are processed; all others are left unhandled
			// for the base TextBox.
			bool match = Regex.IsMatch(s, "[^\\0-\\20]");
			if(match) {
				charHandled = true;
				KeyPressEventArgs args = new KeyPressEventArgs(charCode);
				// Raises KeyPress first so subscribers can consume the character before the mask
				// applies it.
				RaiseKeyPress(args);
				if(!args.Handled) {
					ClearExceptSelectedChar();
					if(SelectedMaskChar is LiteralChar)
						MoveToRight();
					// Typing the literal that follows an empty slot skips over it instead of
					// failing, e.g. typing "-" in an empty slot before a "-" literal moves past
					// that literal.
					if(SelectedMaskChar is ManagedChar && SelectedMaskChar.IsEmpty) {
						MaskedChar nextItem = MaskManager[SelectedMaskChar.Index+1];
						if(nextItem is LiteralChar && nextItem.EditValue == s) { 
							MoveToRight(); 
							return charHandled; 
						}
					}
					// An accepted character advances the caret; a rejected one beeps only when
					// BeepOnError is set.
					if(SetMaskedValue(SelectedMaskChar, s))
						MoveToRight();
					else if(MaskData.BeepOnError)
						MessageBeep(-1);
				}
			}
			return charHandled;
		}
		/// <summary>
		/// Returning false for a handled character keeps the base control from inserting it;
		/// ProcessDialogChar then consumes it using charHandled.
		/// </summary>
		protected override bool IsInputChar(char charCode) {
			if(HandleInputChar(charCode)) return false;
			return base.IsInputChar(charCode);
		}
		protected override bool IsInputKey(Keys keyData) {
			if(HandleInputKey(keyData)) return false;
			return base.IsInputKey(keyData);
		}
		/// <summary>
		/// keyHandled was set by HandleInputKey during IsInputKey; the key is reported through
		/// OnKeyDown and then consumed.
		/// </summary>
		protected override bool ProcessDialogKey(Keys keyData) {
			if(keyHandled) {
				base.OnKeyDown(new KeyEventArgs(keyData));
				return true;
			} 
			return base.ProcessDialogKey(keyData);
		}
		protected override bool ProcessDialogChar(char charCode) {
			if(charHandled) {
				KeyPressEventArgs e = new KeyPressEventArgs(charCode);
				e.Handled = true;
				base.OnKeyPress(e);
				return true;
			} 
			return base.ProcessDialogChar(charCode);
		}	
		protected override void OnTextChanged(EventArgs e) {
			// textLength is updated even on re-entrant calls so the SelectionStart range check
			// sees the new length.
			textLength = Text.Length;
			// Guards against recursion, since SetTextWithoutValue below assigns Text again.
			if(textChanged) return;
			textChanged = true;
			base.OnTextChanged(e);
			if(IsEmptyMask)
				SetEditValue(Text);
			else {
				// Parses the raw text into the items, shows the normalized mask text, and
				// publishes the value with literals kept.
				MaskManager.SetItems(Text, true);
				SetTextWithoutValue(MaskManager.Text);
				SetEditValue(MaskManager.SaveLiteralText);
			}
			textChanged = false;
		}
		MaskCharsManager maskManager;
		MaskCharsManager MaskManager {
			get {
				// Created on first use; the AfterChange hook makes mask edits re-render the
				// control.
				if(maskManager == null) {
					maskManager = new MaskCharsManager();
					maskManager.MaskData.AfterChange += new ChangeEventHandler(maskData_AfterChange);
				}
				return maskManager;
			}
		}
		bool keyHandled;
		bool charHandled;
		bool textChanged;
		int textLength;
		int oldSelectionStart;
		int oldSelectionLength;
		protected override void OnGotFocus(EventArgs e) {
			base.OnGotFocus(e);
			if(!IsEmptyMask) {
				SetTextWithoutValue(MaskManager.Text);
				SetSelectionLength();
				if(SelectedMaskChar is LiteralChar)
					MoveToRight();
			}
		}
		protected override void OnLostFocus(EventArgs e) {
			// Raised only when focus has left both the control and its children.
			if(!ContainsFocus) base.OnLostFocus(e);
		}
		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e) {
			base.OnMouseDown(e);
			if(!IsEmptyMask && e.Button == MouseButtons.Left) {
				SetSelectionLength();
				if(SelectedMaskChar is LiteralChar)
					MoveToRight();
			}
		}
		protected override void OnValidated(EventArgs e) {
			if(!IsEmptyMask) {
				// Setting textChanged makes OnTextChanged skip its parsing, so showing the smart
				// text changes neither the items nor EditValue.
				textChanged = true;
				Text = MaskManager.GetSmartText(true);
				textChanged = false;
			}
			base.OnValidated(e);
		}
		[Browsable(true), Category("Mask"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public MaskData MaskData {
			get { return MaskManager.MaskData; }
			set { 
				// The handler moves from the old MaskData to the new one, so only the current mask
				// settings trigger re-rendering.
				MaskManager.MaskData.AfterChange -= new ChangeEventHandler(maskData_AfterChange);
				MaskManager.MaskData = value;
				MaskManager.MaskData.AfterChange += new ChangeEventHandler(maskData_AfterChange);
				ResetTextView();
				ValidateProperties();
			}
		}
		[Category("Mask")]
		public string EditValue {
			get { return editValue; }
			set {
				editValue = value;
				if(IsEmptyMask) {
					SetTextWithoutValue(value);
					return;
				}
				// The items are cleared before parsing so positions not covered by the new value
				// are emptied.
				MaskManager.Reset();
				MaskManager.SetItems(value);
				SetTextWithoutValue(MaskManager.Text);
			}
		}
		string prevText = null;
		protected void MyValidating(CancelEventArgs e) {
			if(IsEmptyMask || MaskData.IgnoreMaskBlank) {
				base.OnValidating(e);
				return;
			}
			// A non-negative index marks the first position that does not match its mask.
			int errIndex = MaskManager.GetMatchedIndex();
			if(errIndex >= 0) {
				if(ShowValidatingForm) OnValidateErrorOccured(e);
				else e.Cancel = true;
				// When validation is cancelled, the caret jumps to the failing position.
				if(e.Cancel) SelectionStart = errIndex;
			}
			else prevText = Text;
		}
		protected virtual void OnValidateErrorOccured(CancelEventArgs e) {
			Form frame = FindForm();
			string header = (frame != null) ? frame.Text : string.Empty;
			string message = Localizer.Active.GetLocalizedString(StringId.MaskBoxValidateError);
			DialogResult ret = MessageBox.Show(frame, message, header,
				MessageBoxButtons.YesNoCancel, MessageBoxIcon.Error);
			// Yes keeps focus for correction, Cancel restores the last valid text, and No accepts
			// the text as it is.
			if(ret == DialogResult.Yes)
				e.Cancel = true;
			else
				if(ret == DialogResult.Cancel)
					ResetPrevText();
		}
		protected override void OnParentChanged(EventArgs e) {
			base.OnParentChanged(e);
			// Without a mask nothing is selected after reparenting; with one, the character at the
			// caret is selected.
			if(IsEmptyMask) return;
			SetSelectionLength();
		}
		MaskedChar SelectedMaskChar {
			get { return MaskManager[SelectionStart]; }
		}
		bool IsEmptyMask {
			get { 
				// Any exception while reading the mask type is treated as no mask.
				try {
					return this.MaskData.MaskType == MaskType.None; 
				}
				catch { return true; }
			}
		}
		#region DllImports
		[DllImport("USER32.dll")]
		static extern bool MessageBeep(int type);
		#endregion
	}
	/// <summary>
	/// One position of the mask; Owner is the manager list that holds it, and Index is its position
	/// there.
	/// </summary>
	abstract class MaskedChar : ICloneable {
		public MaskedChar(string mask, MaskCharsManager owner) {
			this.owner = owner;
			this.mask = mask;
		}
		protected MaskCharsManager owner;
		protected string value = string.Empty;
		protected string mask = string.Empty;
		public string Mask { get { return mask; } }
		public MaskCharsManager Owner { get { return owner; } }
		public abstract string EditValue { get; }
		public bool IsValueMatch { get { return IsMatch(value); } }
		public bool IsEmpty { get { return value.Length == 0; } }
		/// <summary>
		/// True when the shown value equals the blank placeholder, which is the case for an empty
		/// matched item.
		/// </summary>
		public bool IsBlank { get { return EditValue.Equals(owner.MaskData.Blank); } }
		public int Index { get { return owner.IndexOf(this);} }
		public abstract bool IsMatch(string s);
		public bool SetValue(char ch) {
			return SetValue(Convert.ToString(ch));
		}
		public abstract bool SetValue(string s);
		/// <summary>
		/// Inserts only if the item is not already in the owner list, and returns its resulting
		/// position.
		/// </summary>
		public int InsertInList(int index) {
			if (!Owner.Contains(this))
				Owner.Insert(index, this);
			return Owner.IndexOf(this);
		}
		#region ICloneable Members
		public abstract object Clone();
		#endregion
	}
	class LiteralChar : MaskedChar {
		public LiteralChar(string mask, MaskCharsManager owner) : base(mask, owner)
		{
			// Takes the character after an optional backslash, so an escaped mask such as "\-"
			// yields "-".
			Match m = Regex.Match(mask, "\\\\?(?<char>.)");
			if(m.Success) this.value = m.Groups["char"].Value;
		}
		public override string EditValue { get { return value; } }
		/// <summary>
		/// Literals always accept input and never change, so setting a value on them has no effect.
		/// </summary>
		public override bool SetValue(string s) {
			return true;
		}
		public override bool IsMatch(string s) {
			return true;
		}
		#region ICloneable Members
		public override object Clone() {
			return new LiteralChar(mask, owner);
		}
		#endregion
	}
	class MatchedChar : MaskedChar {
		protected MaskDirectives directives;
		public MaskDirectives Directives { get { return directives; } }
		public MatchedChar(string mask, MaskDirectives directives, MaskCharsManager owner) : base(mask, owner) {
			this.directives = directives;
		}
		public MatchedChar(MatchedChar matchChar) : base(matchChar.Mask, matchChar.Owner) { 
			this.directives = matchChar.Directives;
		}
		/// <summary>
		/// An empty item shows the Blank placeholder instead of nothing.
		/// </summary>
		public override string EditValue { get { return IsEmpty ? owner.MaskData.Blank : value; } }
		public string DirectiveValue(string s) {
			// ToLower is checked first, so it wins when both casing flags are set.
			if ((directives & MaskDirectives.ToLower) > 0)
				return s.ToLower();
			if ((directives & MaskDirectives.ToUpper) > 0)
				return s.ToUpper();
			return s;
		}
		public override bool SetValue(string s) {
			string val = DirectiveValue(s);
			// The empty string is always accepted, which is how positions get cleared.
			if(IsMatch(val) || val.Length == 0) { 
				this.value = val; 
				return true;
			}
			return false;
		}
		public override bool IsMatch(string s) {
			return Regex.IsMatch(s, mask);
		}
		#region ICloneable Members
		public override object Clone() {
			return new MatchedChar(this);
		}
		#endregion
	}
	class ManagedChar : MatchedChar {
		public ManagedChar(MatchedChar matchChar, CharsManager manager) : base(matchChar) { 
			this.manager = manager; 
		}
		public ManagedChar(string mask, MaskDirectives directives, MaskCharsManager owner, CharsManager manager) : base(mask, directives, owner) {
			this.manager = manager;
		}
		CharsManager manager;
		public CharsManager Manager { get { return manager; } }
		protected ItemState state = new ItemState();
		public ItemState State { get { return state; } set { state = value; } }
		/// <summary>
		/// Reports successful changes to the manager, which may add or remove repeating items; a
		/// rejected value still triggers a state check.
		/// </summary>
		public override bool SetValue(string s) {
			if (base.SetValue(s)) {
				if(manager != null) manager.OnChangeValue(this);
				return true;
			}
			if(manager != null) manager.CheckState();
			return false;
		}
		#region ICloneable Members
		public override object Clone() {
			return new ManagedChar(this, manager);
		}
		public override bool IsMatch(string s) {
			return Regex.IsMatch(s, mask) || s.Length == 0;
		}
		#endregion
	}
	class MaskCharCollection : ArrayList {
		/// <summary>
		/// Out-of-range indexes read as null and writes to them are ignored.
		/// </summary>
		bool IndexIsCorrected(int index) { return index >= 0 && index < Count; }
		public new MaskedChar this[int index] {
			get { return IndexIsCorrected(index) ? (MaskedChar)base[index] : null; }
			set { if(IndexIsCorrected(index)) base[index] = value; }
		}
		public override int Add(object value) {
			// Null items are not stored, and -1 is returned.
			if(value == null) return -1;
			return base.Add(value);
		}
		public MaskedChar LastItem { get { return this[Count - 1]; } }
	}
	/// <summary>
	/// Keeps a run of repeating items between minCount and maxCount; the default constructor leaves
	/// both at 0, so no items are ever added.
	/// </summary>
	class CharsManager : MaskCharCollection {
		int minCount, maxCount;
		public CharsManager() { 
		}
		public CharsManager(int minCount, int maxCount) : base() { 
			this.minCount = minCount; this.maxCount = maxCount; 
		}
		public string SmartText {
			get { 
				string s = string.Empty;
				// Blank positions are left out, so only filled characters are joined.
				foreach(MaskedChar ch in this)
					if(!ch.IsBlank) s += ch.EditValue;
				return s;
			}
		}
		public void OnChangeValue(ManagedChar manChar) {
			// An emptied item is removed while more than minCount and more than one item remain,
			// then the tail is checked.
			if(manChar.IsEmpty && CanRemove(manChar)) RemoveChar(manChar);
			CheckState();
		}
		bool CanRemove(ManagedChar manChar) {
			if(Count > minCount && Count > 1) return true;
			return false;
		}
		bool NeedAdd { get {
			// && binds tighter than ||: with minCount 1 and maxCount 3, one filled item adds a
			// blank tail, and a blank tail stops further additions.
			return Count < minCount ||
				CanAdd && (LastItem == null || !LastItem.IsBlank);
		} }
		bool CanAdd { get { return Count < maxCount; } }
		public void CheckState() {
			if(NeedAdd) AddChar();
		}
		void RemoveChar(ManagedChar manChar) {
			Remove(manChar);
			manChar.State = ItemState.Deleted;
		}
		void AddChar() {
			if(Count > 0) {
				// The new tail is a clone of the last item, sharing its manager so it reports
				// changes here too.
				ManagedChar tail = (ManagedChar)this[Count - 1];
				ManagedChar newTail = (ManagedChar)tail.Clone();
				// It is placed in the owner list right after the old tail and appended here, so
				// both lists stay in the same order.
				if(newTail.InsertInList(tail.Index + 1) >= 0) {
					Add(newTail);
					newTail.State = ItemState.Added;
				}
			}
		}
	}
}
