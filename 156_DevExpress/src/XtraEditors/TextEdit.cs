/*
 * Wraps a MaskBox child control as the live text-editing surface and keeps it in step with the
 * editor's value, style and events. ActivateEdit creates the box only when not in design mode and
 * the style is Standard and enabled, wires every box event to a forwarding handler, and hands the
 * tab stop to it; DeActivateEdit commits pending text, unhooks the same handlers and disposes the
 * box. Values flow outward through SyncronizeEditValueWithTextBox and back through
 * EditorValueChanged, and the shared blockEditorTextChangedEvent flag stops each direction from
 * echoing into the other. The repository classes create the matching Persistent* properties object
 * and forward their events to it.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.ViewInfo;
using System.ComponentModel.Design.Serialization;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Persistent;
using DevExpress.XtraEditors.Controls;
using System.Drawing.Drawing2D;
namespace DevExpress.XtraEditors {
	[ToolboxItem(true)]
	public class TextEdit : BaseEdit {
		/// <summary>
		/// Backing field for IsMouseIn, so enter and leave are raised once per transition rather
		/// than once per child or parent notification.
		/// </summary>
		bool isMouseInCore;
		/// <summary>
		/// Null whenever the inner editor is inactive, so every member checks it before use.
		/// </summary>
		protected MaskBox textBoxEditor;
		/// <summary>
		/// Set during programmatic writes to the box so EditorValueChanged and
		/// SyncronizeEditValueWithTextBox ignore the resulting echo.
		/// </summary>
		protected bool blockEditorTextChangedEvent;
		/// <summary>
		/// Raised from EditorMouseDownEv before the outer OnMouseDown, and cleared again in
		/// InitializeComponent.
		/// </summary>
		protected event MouseEventHandler EditorMouseDown;
		public TextEdit() : this(null) {
		}
		public TextEdit(PersistentTextEdit p) : base(p) {
		}
		protected override void CreateProperties() {
			PropertiesCore = new PersistentTextEdit();
		}
		/// <summary>
		/// Requested tab stop; while the box exists the outer control's base.TabStop is false and
		/// this value is copied to the box instead.
		/// </summary>
		bool tabStop = true;
		[DefaultValue(true), Localizable(true)]
		public bool TabStop {
			get {
				if(textBoxEditor != null) return textBoxEditor.TabStop;
				return tabStop;
			}
			// With a box, UpdateTextBox copies the value into it and the change event is raised
			// here; without one, the base property takes it directly.
			set {
				if(tabStop == value) return;
				tabStop = value;
				if(textBoxEditor != null) {
					UpdateTextBox();
					OnTabStopChanged(EventArgs.Empty);
				}
				else
					base.TabStop = tabStop;
			}
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override bool IsNeedFocus { get { return Properties.TextEditStyle == TextEditStyles.DisableTextEditor ? false : true; } }
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override ContextMenu ContextMenu {
			get { return base.ContextMenu; }
			set {
				base.ContextMenu = value;
				// Re-applies the box settings after the menu changes.
				UpdateTextBox();
			}
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override ContextMenuStrip ContextMenuStrip {
			get { return base.ContextMenuStrip; }
			set { 
				base.ContextMenuStrip = value;
				UpdateTextBox();
			}
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int SelectionStart {
			// With no box the selection reads as 0, 0 and null, and setters do nothing.
			get { return textBoxEditor == null ? 0 : textBoxEditor.SelectionStart; }
			set { if(textBoxEditor != null) textBoxEditor.SelectionStart = value; }
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int SelectionLength {
			get { return textBoxEditor == null ? 0 : textBoxEditor.SelectionLength; }
			set { if(textBoxEditor != null) textBoxEditor.SelectionLength = value; }
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string SelectedText {
			get { return textBoxEditor == null ? null : textBoxEditor.SelectedText; }
			set { if(textBoxEditor != null) textBoxEditor.SelectedText = value; }
		}
		/// <summary>
		/// Subclasses return true to skip the Left/Right edge rules below.
		/// </summary>
		protected virtual bool SkipArrowsCheck() { return false; }
		protected override bool IsNeededKeyCore(KeyEventArgs e) {
			if(!SkipArrowsCheck()) {
				// Left with the caret at 0 and nothing selected, or with no box, is reported as
				// not needed; caret at 3 falls through to the base rule.
				if(e.KeyData == Keys.Left && (textBoxEditor == null || (textBoxEditor.SelectionStart == 0 && textBoxEditor.SelectionLength == 0))) return false;
				// Right at the end is not needed either: for text "abc" with SelectionStart 3 and
				// SelectionLength 0 this returns false.
				if(e.KeyData == Keys.Right && (textBoxEditor == null || (textBoxEditor.SelectionStart == textBoxEditor.Text.Length && textBoxEditor.SelectionLength == 0))) return false;
			}
			return base.IsNeededKeyCore(e);
		}
		public void Copy() { if(textBoxEditor != null) textBoxEditor.Copy(); }
		public void Paste() { if(textBoxEditor != null) textBoxEditor.Paste(); }
		public void Cut() { if(textBoxEditor != null) textBoxEditor.Cut(); }
		public void Undo() { if(textBoxEditor != null) textBoxEditor.Undo(); }
		public void ScrollToCaret() { if(textBoxEditor != null) textBoxEditor.ScrollToCaret(); }
		/// <summary>
		/// The base resets first, then the box is given the resulting display text before its own
		/// Reset.
		/// </summary>
		public override void Reset() {
			base.Reset();
			if(textBoxEditor != null) {
				SyncronizeEditValueWithTextBox();
				textBoxEditor.Reset();
			}
		}
		public override void SelectAll() { if(textBoxEditor != null) textBoxEditor.SelectAll(); }
		[TypeConverter(typeof(ExpandableObjectConverter)), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Category("Appearance")]
		public new PersistentTextEdit Properties { get { return base.Properties as PersistentTextEdit; } set { base.Properties = value; } }
		protected override void PropertiesChanged(object sender, PropertiesChangedEventArgs e) {
			// Activation is re-evaluated only for these change keys: Standard style and Enabled
			// create the box, anything else disposes it.
			if(e.IsExists("EndUpdate") || e.IsExists("Enabled") || e.IsExists("TextEditStyle")) {
				if(Properties.TextEditStyle == TextEditStyles.Standard && Properties.Enabled) ActivateEdit();
				else DeActivateEdit();
			}
			if(e.IsExists("CharacterCasing")) SyncEditValueToViewInfo();
			base.PropertiesChanged(sender, e);
			// Runs after the base so the box picks up the updated style.
			UpdateTextBox();
		}
		/// <summary>
		/// Copies the base tab stop into tabStop, registers each listed key in neededKeys mapped to
		/// itself, clears any mouse-down subscribers and box reference, then activates the box.
		/// </summary>
		protected override void InitializeComponent() {
			base.InitializeComponent();
			this.tabStop = base.TabStop;
			if(neededKeys != null) {
				Keys[] keys = new Keys[] { Keys.A, Keys.Add, Keys.B, Keys.Back,
					Keys.C, Keys.Clear, Keys.D, Keys.D0, Keys.D1, Keys.D2, Keys.D3,
					Keys.D4, Keys.D5, Keys.D6, Keys.D7, Keys.D8, Keys.D9, Keys.Decimal,
					Keys.Delete, Keys.Divide, Keys.E, Keys.End, Keys.F, Keys.F20, Keys.G,
					Keys.H, Keys.Home, Keys.I, Keys.Insert, Keys.J, Keys.K, Keys.L, Keys.Left,
					Keys.M, Keys.Multiply, Keys.N, Keys.NumPad0, Keys.NumPad1, Keys.NumPad2,
					Keys.NumPad3, Keys.NumPad4, Keys.NumPad5, Keys.NumPad6, Keys.NumPad7,
					Keys.NumPad8, Keys.NumPad9, Keys.O, Keys.OemBackslash, Keys.OemCloseBrackets,
					Keys.Oemcomma, Keys.OemMinus, Keys.OemOpenBrackets, Keys.OemPeriod,
					Keys.OemPipe, Keys.Oemplus, Keys.OemQuestion, Keys.OemQuotes, Keys.OemSemicolon,
					Keys.Oemtilde, Keys.P, Keys.Q, Keys.R, Keys.Right, Keys.S, Keys.Space,
					Keys.Subtract, Keys.T, Keys.U, Keys.V, Keys.W, Keys.X, Keys.Y, Keys.Z };
				for(int i = 0; i < keys.Length; i++) neededKeys[keys[i]] = keys[i];
			}
			this.EditorMouseDown = null;
			textBoxEditor = null;
			ActivateEdit();
		}
		protected virtual void EditorKeyDown(object sender, KeyEventArgs e) {
			// Escape cancels the current binding edit before the key is forwarded.
			if(e.KeyCode == Keys.Escape && BindingManager != null) BindingManager.CancelCurrentEdit();
			OnKeyDown(e);
		}
		protected virtual void EditorKeyUp(object sender, KeyEventArgs e) {
			OnKeyUp(e);
		}
		protected virtual void EditorKeyPress(object sender, KeyPressEventArgs e) {
			// Escape, CR, LF and Tab are marked handled so the box does not insert them, and they
			// are not forwarded to OnKeyPress.
			if(e.KeyChar == (char)27 || e.KeyChar == '\r' || e.KeyChar == '\n' || e.KeyChar == '\t') {
				e.Handled = true;
				return;
			}
			OnKeyPress(e);
		}
		protected virtual void EditorGotFocus(object sender, EventArgs e) {
			OnGotFocus(e);
		}
		protected virtual void EditorLostFocus(object sender, EventArgs e) {
			OnLostFocus(e);
		}
		protected virtual void EditorMouseLeave(object sender, EventArgs e) {
			// Forwarded only when Control.MousePosition is outside Bounds; OnMouseLeave then
			// re-tests through TestMouseBounds.
			if(!Bounds.Contains(Control.MousePosition)) OnMouseLeave(e);
		}
		protected virtual void EditorClick(object sender, EventArgs e) {
			OnClick(e);
		}
		protected virtual void EditorDoubleClick(object sender, EventArgs e) {
			OnDoubleClick(e);
		}
		protected virtual void EditorMouseEnter(object sender, EventArgs e) {
			OnMouseEnter(e);
		}
		protected virtual void EditorValueChanging(object sender, ChangingEventArgs e) {
			RaiseValueChanging(e);
		}
		protected virtual void EditorValueChanged(object sender, EventArgs e) {
			// When the box text differs from the current display text, it is converted and stored
			// as the edit value; the flag keeps OnValueChanged from writing it straight back into
			// the box.
			if(!blockEditorTextChangedEvent && textBoxEditor != null && textBoxEditor.EditValue != GetCurrentDisplayText()) {
				blockEditorTextChangedEvent = true;
				SetEditValueCore(ConvertDisplayTextToEditValue(textBoxEditor.EditValue), true);
				blockEditorTextChangedEvent = false;
			}
		}
		protected virtual void EditorTextChanged(object sender, EventArgs e) {
			OnTextChanged(e);
		}
		/// <summary>
		/// Pushes the new value into the box; this does nothing while the flag is set.
		/// </summary>
		protected override void OnValueChanged() {
			base.OnValueChanged();
			SyncronizeEditValueWithTextBox();
		}
		/// <summary>
		/// After validation the box is resynchronised, and without focus GetCurrentDisplayText
		/// supplies the formatted text.
		/// </summary>
		protected override void OnValidated(EventArgs e) {
			base.OnValidated(e);
			if(this.textBoxEditor != null) textBoxEditor.RaiseValidated(e);
			SyncronizeEditValueWithTextBox();
		}
		protected virtual void EditorMouseUp(object sender, MouseEventArgs e) {
			// Box-relative coordinates are shifted by the box location into outer client space:
			// box at (3,2), point (10,5) becomes (13,7).
			OnMouseUp(new MouseEventArgs(e.Button, e.Clicks, e.X + this.textBoxEditor.Location.X, e.Y + this.textBoxEditor.Location.Y, e.Delta));
		}
		protected virtual void EditorMouseDownEv(object sender, MouseEventArgs e) {
			// With defectiveMouse set, box mouse-downs are dropped here and OnMouseDown routes
			// them instead; noMouseCapture is true only for the forwarded call.
			if(!defectiveMouse) {
				if(EditorMouseDown != null) EditorMouseDown(sender, e);
				this.noMouseCapture = true;
				OnMouseDown(new MouseEventArgs(e.Button, e.Clicks, e.X + this.textBoxEditor.Left, e.Y + this.textBoxEditor.Top, e.Delta));
				this.noMouseCapture = false;
			}
		}
		protected virtual void EditorMouseMove(object sender, MouseEventArgs e) {
			OnMouseMove(new MouseEventArgs(e.Button, e.Clicks, e.X + this.textBoxEditor.Location.X, e.Y + this.textBoxEditor.Location.Y, e.Delta));
		}
		protected override void OnValidatingCore(System.ComponentModel.CancelEventArgs e) {
			base.OnValidatingCore(e);
			if(this.textBoxEditor != null) textBoxEditor.RaiseValidating(e);
			// A validation that was not cancelled commits the box text into the edit value.
			if (!e.Cancel)
				EditorValueChanged(this, EventArgs.Empty);
		}
		protected override void OnResize(EventArgs e) {
			base.OnResize(e);
			UpdateTextBox();
		}
		/// <summary>
		/// Raises the base enter or leave event only when the value actually changes.
		/// </summary>
		protected bool IsMouseIn {
			get { return isMouseInCore; }
			set {
				if(isMouseInCore != value) {
					isMouseInCore = value;
					if( isMouseInCore ) base.OnMouseEnter(EventArgs.Empty);
					else base.OnMouseLeave(EventArgs.Empty);
				}
			}
		}
		/// <summary>
		/// Converts the screen mouse position to client coordinates and tests it against
		/// viewInfo.Bounds.
		/// </summary>
		protected void TestMouseBounds() {
			Point pt = PointToClient(Control.MousePosition);
			IsMouseIn = viewInfo.Bounds.Contains(pt);
		}
		/// <summary>
		/// Enter and leave from both this control and the box end here, so only a real crossing of
		/// the view bounds raises an event.
		/// </summary>
		protected override void OnMouseEnter(EventArgs e) {
			TestMouseBounds();
		}
		protected override void OnMouseLeave(EventArgs e) {
			TestMouseBounds();
		}
		protected override void OnMouseDown(MouseEventArgs e) {
			// With defectiveMouse, a press inside the box bounds is passed to the box's
			// RaiseMouseDown and not to the base.
			if(defectiveMouse && this.textBoxEditor != null) {
				if(textBoxEditor.Bounds.Contains(e.X, e.Y)) {
					textBoxEditor.RaiseMouseDown(e);
					return;
				}
			}
			base.OnMouseDown(e);
		}
		public override void SendKey(KeyPressEventArgs e) {
			base.SendKey(e);
			// Applies the key to the box only when it exists, the editor is writable and the base
			// left the key unhandled.
			if(textBoxEditor != null && !Properties.ReadOnly && !e.Handled)
				switch(e.KeyChar) {
					case '\b':
						// Removes the current selection: "hello" with SelectionStart 1 and
						// SelectionLength 3 becomes "ho"; with length 0 nothing is removed.
						if(textBoxEditor.Text.Length > 0) {
							textBoxEditor.Text = textBoxEditor.Text.Remove(SelectionStart, SelectionLength);
						}
						break;
					// Char 22 triggers Paste.
					case (char)22:
						this.Paste();
						break;
					default:
						// Other non-control characters go through the box's input pipeline;
						// remaining control characters are ignored.
						if(!char.IsControl(e.KeyChar)) {
							textBoxEditor.RaiseInputChar(e.KeyChar);
						}
						break;
				}
		}
		protected override void OnGotFocus(EventArgs e) {
			base.OnGotFocus(e);
			// Creates the box if needed and moves focus into it.
			ActivateEdit();
		}
		protected override void OnLostFocus(EventArgs e) {
			base.OnLostFocus(e);
			// Without focus the box switches from the raw text to the formatted display text.
			SyncronizeEditValueWithTextBox();
		}
		protected override void SetupViewInfo() {
			base.SetupViewInfo();
			if(viewInfo != null) {
				((viewInfo as TextEditViewInfo)).IsTextBoxActive = textBoxEditor != null;
				if(((viewInfo as TextEditViewInfo)).IsTextBoxActive && viewInfo.Focused) viewInfo.DrawFocusRect = false;
			}
		}
		protected virtual void CalcTextboxSize() {
			if(textBoxEditor == null) return;
			int fontHeight = Properties.Style.Font.Height;
			TextEditViewInfo vi = viewInfo as TextEditViewInfo;
			// Centers a font-high box vertically in EditRect: height 20 and font 13 give dt = 3
			// and box height 14; a font taller than the rect gives dt = 0.
			int dt = (vi.EditRect.Height - Math.Min(fontHeight, vi.EditRect.Height)) / 2;
			// One pixel of inset on each side horizontally.
			Rectangle r = new Rectangle(vi.EditRect.X + 1, vi.EditRect.Y + dt, vi.EditRect.Width - 2, vi.EditRect.Height - dt * 2);
			// Bounds are assigned only when they change.
			if(r != textBoxEditor.Bounds) textBoxEditor.Bounds = r;
		}
		void UpdateTextBox() {
			UpdateTextBox(false);
		}
		/// <summary>
		/// Resizes the box and copies settings inside a layout suspension, with the flag set so
		/// text changes caused by the copy are ignored.
		/// </summary>
		protected virtual void UpdateTextBox(bool always) {
			if(textBoxEditor == null || Properties == null) return;
			blockEditorTextChangedEvent = true;
			textBoxEditor.SuspendLayout();
			CalcTextboxSize();
			UpdateTextBoxProperties(always);
			textBoxEditor.ResumeLayout();
			blockEditorTextChangedEvent = false;
			// The validating form is shown only for a standalone editor, and mask data is copied
			// only when it differs.
			if(Properties.UseMaskBox) textBoxEditor.ShowValidatingForm = InplaceType == InplaceType.Standalone;
			if(Properties.UseMaskBox && !textBoxEditor.MaskData.Compare(Properties.MaskData)) textBoxEditor.MaskData.Assign(Properties.MaskData);
		}
		protected virtual void UpdateTextBoxProperties(bool always) {
			// Far maps to Right and Center to Center; Near and any other value map to Left.
			HorizontalAlignment align = HorizontalAlignment.Left;
			switch(Properties.Style.HAlignment) {
				case HorzAlignment.Center : align = HorizontalAlignment.Center; break;
				case HorzAlignment.Far : align = HorizontalAlignment.Right; break;
				case HorzAlignment.Near: align = HorizontalAlignment.Left; break;
				default : align = HorizontalAlignment.Left; break;
			}
			// Each setting is assigned only when it differs, unless always is true, as in the full
			// copy made by ActivateEdit.
			if(this.textBoxEditor.TabStop != this.tabStop || always) this.textBoxEditor.TabStop = this.tabStop;
			if(this.textBoxEditor.ReadOnly != this.Properties.ReadOnly || always) this.textBoxEditor.ReadOnly = this.Properties.ReadOnly;
			if(this.textBoxEditor.TextAlign != align || always) this.textBoxEditor.TextAlign = align;
			if(this.textBoxEditor.ForeColor != this.Properties.Style.ForeColor || always) this.textBoxEditor.ForeColor = this.Properties.Style.ForeColor;
			if(this.textBoxEditor.BackColor != this.Properties.Style.BackColor || always) this.textBoxEditor.BackColor = this.Properties.Style.BackColor;
			if(this.textBoxEditor.Font != this.Properties.Style.Font || always) this.textBoxEditor.Font = this.Properties.Style.Font;
			if(this.textBoxEditor.HideSelection != Properties.HideSelection || always)
				this.textBoxEditor.HideSelection = Properties.HideSelection;
			// The box's TabIndex is always 0.
			if(this.textBoxEditor.TabIndex != 0 || always) this.textBoxEditor.TabIndex = 0;
			if(this.textBoxEditor.CharacterCasing != Properties.CharacterCasing || always) this.textBoxEditor.CharacterCasing = Properties.CharacterCasing;
			if(textBoxEditor.MaxLength != Properties.MaxLength || always) this.textBoxEditor.MaxLength = Properties.MaxLength;
			if(this.textBoxEditor.PasswordChar != Properties.PasswordChar || always) this.textBoxEditor.PasswordChar = Properties.PasswordChar;
			if(this.textBoxEditor.ContextMenu != Properties.ContextMenu || always) this.textBoxEditor.ContextMenu = Properties.ContextMenu;
			if(this.textBoxEditor.ContextMenuStrip != Properties.ContextMenuStrip || always) this.textBoxEditor.ContextMenuStrip = Properties.ContextMenuStrip;
		}
		/// <summary>
		/// Does nothing while the flag is set or the box is absent.
		/// </summary>
		protected virtual void SyncronizeEditValueWithTextBox() {
			if(blockEditorTextChangedEvent || textBoxEditor == null) return;
			// Writes when the text differs or the edit value is null.
			if(this.textBoxEditor.EditValue != GetCurrentDisplayText() || this.EditValue == null) {
				blockEditorTextChangedEvent = true;
				// The selection is saved and restored so rewriting the text does not move the
				// caret.
				int ss = this.textBoxEditor.SelectionStart;
				int sl = this.textBoxEditor.SelectionLength;
				this.textBoxEditor.EditValue = GetCurrentDisplayText();
				this.textBoxEditor.SelectionStart = ss;
				this.textBoxEditor.SelectionLength = sl;
				blockEditorTextChangedEvent = false;
			}
		}
		/// <summary>
		/// Empty hook for subclasses, wired to the box's CheckInputChar.
		/// </summary>
		protected virtual void EditorCheckInputChar(CheckInputCharEventArgs e) {
		}
		/// <summary>
		/// Empty hook for subclasses, wired to the box's Validated event.
		/// </summary>
		protected virtual void EditorTextValidated(object sender, EventArgs e) {
		}
		protected virtual bool ActivateEdit() {
			// Returns false in design mode, for a non-Standard style, or when disabled.
			if(this.DesignMode || Properties.TextEditStyle != TextEditStyles.Standard || !Properties.Enabled ) return false;
			if(textBoxEditor == null) {
				textBoxEditor = new MaskBox();
				if(textBoxEditor != null) {
					// A full property copy, SelectAll and sync run before the handlers are
					// attached; DeActivateEdit detaches the same set.
					UpdateTextBox(true);
					SelectAll();
					SyncronizeEditValueWithTextBox();
					textBoxEditor.KeyDown += new KeyEventHandler(EditorKeyDown);
					textBoxEditor.KeyUp += new KeyEventHandler(EditorKeyUp);
					textBoxEditor.KeyPress += new KeyPressEventHandler(EditorKeyPress);
					textBoxEditor.GotFocus += new EventHandler(EditorGotFocus);
					textBoxEditor.LostFocus += new EventHandler(EditorLostFocus);
					textBoxEditor.MouseEnter += new EventHandler(EditorMouseEnter);
					textBoxEditor.MouseLeave += new EventHandler(EditorMouseLeave);
					textBoxEditor.MouseDown += new MouseEventHandler(EditorMouseDownEv);
					textBoxEditor.MouseUp += new MouseEventHandler(EditorMouseUp);
					textBoxEditor.MouseMove += new MouseEventHandler(EditorMouseMove);
					textBoxEditor.DoubleClick += new EventHandler(EditorDoubleClick);
					textBoxEditor.Click += new EventHandler(EditorClick);
					textBoxEditor.Validated += new EventHandler(EditorTextValidated);
					textBoxEditor.EditValueChanged += new EventHandler(EditorValueChanged);
					textBoxEditor.EditValueChanging += new ChangingEventHandler(EditorValueChanging);
					textBoxEditor.TextChanged += new EventHandler(EditorTextChanged);
					textBoxEditor.CheckInputChar += new CheckInputCharEventHandler(EditorCheckInputChar);
					Controls.Add(textBoxEditor);
					// The outer control drops out of the tab order so tabbing lands on the box.
					base.TabStop = false;
				}
			}
			// Moves focus into the box when the outer control holds focus but the box does not.
			if(!textBoxEditor.ContainsFocus && ContainsFocus) textBoxEditor.Focus();
			SyncronizeEditValueWithTextBox();
			return textBoxEditor != null;
		}
		/// <summary>
		/// Null or DBNull gives an empty string; anything else gives its ToString result.
		/// </summary>
		protected virtual string GetSimpleDisplayText() {
			if(EditValue != null && !(EditValue is DBNull)) 
				return EditValue.ToString();
			return string.Empty;
		}
		/// <summary>
		/// While the box has focus the raw ToString text is shown for editing; otherwise the
		/// formatted GetDisplayText is shown.
		/// </summary>
		protected string GetCurrentDisplayText() {
			if(textBoxEditor != null && textBoxEditor.ContainsFocus) return GetSimpleDisplayText();
			return GetDisplayText();
		}
		protected virtual bool DeActivateEdit() {
			if(textBoxEditor != null) {
				// Text that differs from the box is committed before the box goes away.
				if(this.Text != this.textBoxEditor.EditValue) EditorValueChanged(this, EventArgs.Empty);
				textBoxEditor.CheckInputChar -= new CheckInputCharEventHandler(EditorCheckInputChar);
				textBoxEditor.TextChanged -= new EventHandler(EditorTextChanged);
				textBoxEditor.EditValueChanging -= new ChangingEventHandler(EditorValueChanging);
				textBoxEditor.EditValueChanged -= new EventHandler(EditorValueChanged);
				textBoxEditor.DoubleClick -= new EventHandler(EditorDoubleClick);
				textBoxEditor.Click -= new EventHandler(EditorClick);
				textBoxEditor.MouseEnter -= new EventHandler(EditorMouseEnter);
				textBoxEditor.MouseUp -= new MouseEventHandler(EditorMouseUp);
				textBoxEditor.MouseLeave -= new EventHandler(EditorMouseLeave);
				textBoxEditor.MouseMove -= new MouseEventHandler(EditorMouseMove);
				textBoxEditor.MouseDown -= new MouseEventHandler(EditorMouseDownEv);
				textBoxEditor.LostFocus -= new EventHandler(EditorLostFocus);
				textBoxEditor.GotFocus -= new EventHandler(EditorGotFocus);
				textBoxEditor.KeyDown -= new KeyEventHandler(EditorKeyDown);
				textBoxEditor.KeyUp -= new KeyEventHandler(EditorKeyUp);
				textBoxEditor.KeyPress -= new KeyPressEventHandler(EditorKeyPress);
				textBoxEditor.Validated -= new EventHandler(EditorTextValidated);
				Controls.Remove(textBoxEditor);
				// Restores the requested tab stop on the outer control.
				base.TabStop = tabStop;
				textBoxEditor.Dispose();
				textBoxEditor = null;
			}
			// The box is null at this point on both paths, so this returns false.
			return textBoxEditor != null;
		}
		public override string Text {
			get {
				// While the box is active, Text reads the box's live text; the setter still goes
				// to the base.
				if(textBoxEditor != null) return textBoxEditor.Text;
				return base.Text;
			}
			set {
				base.Text = value;
			}
		}
	}
}

namespace DevExpress.XtraEditors.Repository {
	/// <summary>
	/// Repository item whose properties object is a PersistentTextEdit.
	/// </summary>
	public class RepositoryItemTextEdit : RepositoryItem {
		public RepositoryItemTextEdit() : base() {
		}
		public RepositoryItemTextEdit(PersistentTextEdit p) : base(p) {
		}
		protected override void CreatePropertiesCore() {
			PropertiesCore = new PersistentTextEdit();
		}
		[TypeConverter(typeof(ExpandableObjectConverter)), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Category("Appearance")]
		public new PersistentTextEdit Properties { get { return base.Properties as PersistentTextEdit; } }	
	}
	/// <summary>
	/// Repository item whose properties object is a PersistentButtonEdit; its events are forwarded
	/// to that object.
	/// </summary>
	public class RepositoryItemButtonEdit : RepositoryItemTextEdit {
		public RepositoryItemButtonEdit() : base() {
		}
		public RepositoryItemButtonEdit(PersistentButtonEdit p) : base(p) {
		}
		protected override void BeginInitCore() {
			// Buttons present when initialization begins are cleared, so afterwards only buttons
			// added from BeginInit on remain.
			this.Properties.Buttons.Clear();
		}
		public event ButtonClickEventHandler ButtonClick {
			// With Properties null, subscriptions and removals are silently dropped.
			add { if(Properties != null) Properties.ButtonClick += value; }
			remove { if(Properties != null) Properties.ButtonClick -= value; }
		}
		public event ButtonPressedEventHandler ButtonPressed {
			add { if(Properties != null) Properties.ButtonPressed += value; }
			remove { if(Properties != null) Properties.ButtonPressed -= value; }
		}
 
		protected override void CreatePropertiesCore() {
			PropertiesCore = new PersistentButtonEdit();
		}
		[TypeConverter(typeof(ExpandableObjectConverter)), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Category("Appearance")]
		public new PersistentButtonEdit Properties { get { return base.Properties as PersistentButtonEdit; } }
	}
	/// <summary>
	/// Repository item whose properties object is a PersistentCheckEdit, with its check-state query
	/// events forwarded to it.
	/// </summary>
	public class RepositoryItemCheckEdit : RepositoryItem {
		public RepositoryItemCheckEdit() : base() {
		}
		public RepositoryItemCheckEdit(PersistentCheckEdit p) : base(p) {
		}
		protected override void CreatePropertiesCore() {
			PropertiesCore = new PersistentCheckEdit();
		}
		[TypeConverter(typeof(ExpandableObjectConverter)), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Category("Appearance")]
		public new PersistentCheckEdit Properties { get { return base.Properties as PersistentCheckEdit; } }	
		public event QueryCheckStateByValueEventHandler QueryCheckStateByValue {
			// Like the button events, these do nothing when Properties is null.
			add { if(Properties != null) Properties.QueryCheckStateByValue += value; }
			remove { if(Properties != null) Properties.QueryCheckStateByValue -= value; }
		}
		public event QueryValueByCheckStateEventHandler QueryValueByCheckState {
			add { if(Properties != null) Properties.QueryValueByCheckState += value; }
			remove { if(Properties != null) Properties.QueryValueByCheckState -= value; }
		}
	}
}
