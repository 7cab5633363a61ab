/*
 * Defines four WinForms editor controls: a calculator-backed decimal editor, a check box that can
 * act as a radio button, a color picker and a date picker. Each one builds its own persistent
 * properties object in CreateProperties and exposes it through a retyped Properties member, and
 * the popup editors also build their own popup in CreatePopup. Property changes arrive in
 * PropertiesChanged as named messages that each editor inspects before calling the base. Edit
 * values are normalized in EditValueCore setters. The popup editors force the text editor into a
 * disabled, locked style while the popup is active and restore it on close.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;

using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.ViewInfo;

using System.Drawing.Drawing2D;
#endregion
namespace DevExpress.XtraEditors {
#pragma warning disable 1591
    [ToolboxItem(true)]
    public class CalcEdit : PopupBase {
        /// <summary>
        /// Returns the first character of the current culture's decimal separator, for example '.'
        /// under the invariant culture or ',' under de-DE. The culture is read again on each call.
        /// </summary>
        static internal char CharSeparator {
            get {
                return NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0];
            }
        }
        public CalcEdit() : this(null) { }
        /// <summary>
        /// The value -1 is not a named TextEditStyles member and means no style has been saved yet.
        /// It gets a real value on the first popup activation and is never set back to -1.
        /// </summary>
        TextEditStyles textEditStyleSaved = (TextEditStyles)(-1);
        public CalcEdit(DevExpress.XtraEditors.Persistent.PersistentCalcEdit p) : base(p) {
        }
        /// <summary>
        /// The base result says whether the popup is now active. While it is active the user's
        /// style is saved and replaced by DisableTextEditor, and the lock is set so the style stays
        /// put. On close the lock is released before the saved style is written back. Because the
        /// saved style is never cleared, each later close restores that same style again.
        /// </summary>
        protected override bool SwitchPopupActivityCore(bool mode) {
            bool checkFocus = base.SwitchPopupActivityCore(mode);
            if (checkFocus) {
                textEditStyleSaved = Properties.TextEditStyle;
                Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
                Properties.LockTextEditStyle = true;
            } else {
                Properties.LockTextEditStyle = false;
                if (textEditStyleSaved != (TextEditStyles)(-1)) 
                    Properties.TextEditStyle = textEditStyleSaved;
            }
            return checkFocus;
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(0d)]
        [Browsable(false)]
        public override object EditValueCore {
            get {
                return base.EditValueCore;
            }
            // Any non-null, non-DBNull value is turned into a decimal by passing its ToString()
            // form through the shared DConverter. For example, an int 5 becomes "5" and then 5m.
            // Text that cannot be parsed, such as "abc", is stored as 0.0m and no exception
            // escapes. Both null and DBNull store null.
            set {
                if (value != null && value != System.DBNull.Value) {
                    try {
                        decimal edValue = (decimal)DConverter.ConvertFromString(value.ToString());
                        base.EditValueCore = edValue;
                    }
                    catch {
                        base.EditValueCore = 0.0m;
                    }
                }
                else {
                    base.EditValueCore = null;
                }
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override string Text {
            // Only a getter is overridden, and the property is hidden from the designer and from
            // serialization.
            get { return base.Text; }
        }
        internal new CalcPopup Popup {
            // The `as` cast yields null when no popup has been created yet or the base popup is of
            // another type. This is why callers check Popup for null.
            get { return base.Popup as CalcPopup; }
            set { base.Popup = value; }
        }
        protected override void CreatePopup() {
            Popup = new CalcPopup(this);
        }
        [
#pragma warning disable DX0025
        TypeConverter(typeof(ExpandableObjectConverter)),
#pragma warning restore DX0025
        Browsable(true),
#pragma warning disable DX0025
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Category("Appearance")
#pragma warning restore DX0025
]
        new public DevExpress.XtraEditors.Persistent.PersistentCalcEdit Properties {
                    get { return base.Properties as DevExpress.XtraEditors.Persistent.PersistentCalcEdit; }
                    set { base.Properties = value; }
        }
        protected override void CreateProperties() {
            PropertiesCore = new DevExpress.XtraEditors.Persistent.PersistentCalcEdit();
        }
        /// <summary>
        /// Returns true to reject the text. Length is checked first, counting every character
        /// including sign and separator, so with Precision 6 the text "1234567" is rejected at
        /// once. Otherwise the text is compared with CalcDecorator.GetRightStrDigit's form of it.
        /// Text that matches is accepted. Text that differs is accepted only if DConverter can
        /// still parse it, because the catch leaves exit set to true.
        /// </summary>
        protected bool IsIncorrectValue(string newVal) {
            if (newVal.Length > Properties.Precision)
                return true;
            ConvertDisplayTextToEditValue(newVal);
            string rightVal = CalcDecorator.GetRightStrDigit(newVal);
            bool exit = false;
            if (newVal != rightVal) {
                exit = true;
                try {
                    DConverter.ConvertFromString(newVal);
                    exit = false;
                }
                catch {  }
            }
            return exit;
        }
        protected override void EditorCheckInputChar(CheckInputCharEventArgs e) {
            // Each keystroke is cancelled when the text it would produce fails IsIncorrectValue.
            e.Cancel = IsIncorrectValue(e.NewText);
        }
        protected override void EditorValueChanging(object sender, ChangingEventArgs e) {
            // The base runs first, so a cancel it sets is kept and the precision check is skipped.
            // A null new value is checked as an empty string, which has length 0 and passes the
            // length test.
            base.EditorValueChanging(sender, e);
            if (!e.Cancel)
                e.Cancel = IsIncorrectValue(e.NewValue == null ? string.Empty : e.NewValue.ToString());
        }
        protected override string GetSimpleDisplayText() {
            // Builds the raw, unformatted ToString() of the value. It is used while the popup is
            // visible, or while the control has focus and the saved style is not
            // DisableTextEditor. The -1 sentinel also satisfies that inequality, so before any
            // popup activation a focused editor shows raw text. In every other case the formatted
            // GetDisplayText result is returned.
            string dispText = this.EditValue == null || this.EditValue == DBNull.Value ? string.Empty : this.EditValue.ToString();
            if (Popup != null && Popup.IsVisible) 
                return dispText;
            if (textEditStyleSaved != TextEditStyles.DisableTextEditor && ContainsFocus) 
                return dispText;

            return GetDisplayText();
        }
        protected override void SetupViewInfo() {
            // After the base setup, the view info is cast to CalcEditViewInfo, given the
            // popup-open flag and then given the display text chosen by GetSimpleDisplayText.
            base.SetupViewInfo();
            ((CalcEditViewInfo)viewInfo).isPopupOpen = IsPopupOpen;
            viewInfo.SetDisplayText(GetSimpleDisplayText());
        }
        /// <summary>
        /// A single static converter is shared by every CalcEdit instance for both value
        /// normalization and input checking.
        /// </summary>
        static internal DecimalConverter DConverter = new DecimalConverter();
    }
    [ToolboxItem(true)]
    public class CheckEdit : BaseEdit {
        /// <summary>
        /// Holds the pressed look between a mouse or key press and its release. It is separate from
        /// the check state, which lives in EditValue.
        /// </summary>
        bool checkPushed;
        /// <summary>
        /// Set on a sibling while SetRadioChecked unchecks it, so the sibling's CheckState setter
        /// skips radio coercion. Without it, unchecking would be turned back into Checked and would
        /// recurse through the group.
        /// </summary>
        internal bool checkUpdate = false;
        public CheckEdit() : this(null) { }
        public CheckEdit(DevExpress.XtraEditors.Persistent.PersistentCheckEdit p) : base(p) {
        }
        new public event QueryCheckStateByValueEventHandler QueryCheckStateByValue {
            // Handlers are forwarded to Properties. When Properties is null, add and remove do
            // nothing and the handler is dropped.
            add { if(Properties != null) Properties.QueryCheckStateByValue += value; }
            remove { if(Properties != null) Properties.QueryCheckStateByValue -= value; }
        }
        new public event QueryValueByCheckStateEventHandler QueryValueByCheckState{
            add { if(Properties != null) Properties.QueryValueByCheckState += value; }
            remove { if(Properties != null) Properties.QueryValueByCheckState -= value; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override string Text {
            get { return base.Text; }
        }
        protected override void PropertiesChanged(object sender, PropertiesChangedEventArgs e) {
            // Every CheckPushed and CheckState message, including duplicates, is removed so the
            // base handler never sees them. These two messages are raised by Pushing and by the
            // CheckState setter.
            int deleteIndex;
            while((deleteIndex = e.Messages.IndexOf("CheckPushed")) != -1) e.Messages.RemoveAt(deleteIndex);
            while((deleteIndex = e.Messages.IndexOf("CheckState")) != -1) e.Messages.RemoveAt(deleteIndex);

            // The caption width is recomputed on caption, style or end-of-update changes.
            if(e.IsExists("Caption") || e.IsExists("Style") || e.IsExists("EndUpdate")) Properties.CaptionWidthCalc();
            
            // An AutoHeight message is added when the check style changes, or when a glyph picture
            // changes while the style is UserDefined. Only in that style do the pictures affect
            // the glyph.
            if(e.IsExists("CheckStyle") || ((e.IsExists("PictureGrayed") || e.IsExists("PictureUnchecked") || e.IsExists("PictureChecked")) && Properties.CheckStyle == CheckStyles.UserDefined)) {
               e.Messages.Add(new ChangeMessage(sender, "AutoHeight"));
            }
            
            base.PropertiesChanged(sender, e);
        }

        /// <summary>
        /// Does nothing when the editor is read-only. A CheckPushed message is raised only when the
        /// pressed flag actually changes, so repeated calls with the same value raise nothing.
        /// </summary>
        internal void Pushing(bool v) {
            if(Properties.ReadOnly) return;
            if(checkPushed != v) {
                checkPushed = v;
                if(Properties != null) Properties.MessageCenter.RaiseChanged(this, "CheckPushed");
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool CheckPushed { get { return checkPushed; } }
        
        protected override void SetupViewInfo() {
            // Copies the pressed flag into the view info so drawing can show the pushed state.
            base.SetupViewInfo();
            (viewInfo as CheckEditViewInfo).CheckPushed = CheckPushed;
        }

        /// <summary>
        /// True for any CheckEdit under the same parent whose RadioGroupIndex equals this one's,
        /// including this control itself and controls in group -1.
        /// </summary>
        bool IsGroup(Control c) {
            return (c is CheckEdit && ((CheckEdit)c).Properties.RadioGroupIndex == Properties.RadioGroupIndex);
        }

        /// <summary>
        /// Up and Left move focus backward through the parent's tab-stop controls, and Down and
        /// Right move it forward, with nesting and wrap-around. If focus moved, the sibling in this
        /// group that now has focus is checked, but only when this control's group is not -1. If
        /// focus lands outside the group, nothing changes.
        /// </summary>
        void SetFocus(Keys key) {
            if(Parent == null) return;
            bool control = false;
            if(key == Keys.Up || key == Keys.Left) control = Parent.SelectNextControl(this, false, true, true, true);
            if(key == Keys.Down || key == Keys.Right) control = Parent.SelectNextControl(this, true, true, true, true);

            if(control) {
                foreach(Control c in Parent.Controls) {
                    if(IsGroup(c) && c.Focused && Properties.RadioGroupIndex != -1) ((CheckEdit)c).CheckState = CheckState.Checked;
                }
            }
        }  

        /// <summary>
        /// Unchecks every other member of this control's group. Each sibling's checkUpdate flag is
        /// raised around the assignment so that its setter takes the value as given.
        /// </summary>
        void SetRadioChecked() {
            if(Parent == null) return;
            foreach(Control c in Parent.Controls) {
                if(IsGroup(c) && !c.Equals(this)) {
                    (c as CheckEdit).checkUpdate = true;
                    (c as CheckEdit).CheckState = CheckState.Unchecked;
                    (c as CheckEdit).checkUpdate = false;
                }
            }
        }

        /// <summary>
        /// For ungrouped editors (index -1) the requested state passes through unchanged. In a
        /// group every request becomes Checked and all other members are unchecked. For example, in
        /// group 2, setting Unchecked on a member leaves it Checked and clears the rest of group 2.
        /// SetRadioChecked runs even when this control is already checked.
        /// </summary>
        CheckState RadioChecked(CheckState state) {
            if(Properties.RadioGroupIndex == -1) return state;
            if(state != CheckState.Checked) 
                state = CheckState.Checked;
            SetRadioChecked();
            return state;
        }
        [DefaultValue(CheckState.Indeterminate), Localizable(true)]
        public CheckState CheckState {
            get {
                // The state is not stored. It is derived from EditValue on every read through
                // Properties.GetCheckState.
                return Properties.GetCheckState(EditValue);
            }
            set {
#pragma warning disable 0612, 0618
                // Radio coercion applies unless this control is being cleared by a sibling.
                // EditValueCore is written, and a CheckState message raised, only when the
                // resulting state differs from the current one.
                CheckState state = value;
                if(!checkUpdate)
                    state = RadioChecked(value);
                if(CheckState != state) {
                    EditValueCore = Properties.SetCheckState(state);
                    Properties.MessageCenter.RaiseChanged(this, "CheckState");
                } 
#pragma warning restore 0612, 0618
            }
        }

        protected override void SetupDefaultProperties() {
            base.SetupDefaultProperties();
            // New check editors default to RightText alignment.
            this.Properties.CheckAlign = CheckAlignStyles.RightText;
        }
        /// <summary>
        /// Space is registered in neededKeys so the control receives it for pressing and toggling.
        /// </summary>
        protected override void InitializeComponent() {
            base.InitializeComponent();
            checkPushed = false;
            neededKeys[Keys.Space] = Keys.Space;
        }


        protected override void CreateProperties() {
            PropertiesCore = new DevExpress.XtraEditors.Persistent.PersistentCheckEdit();
        }

        /// <summary>
        /// With AllowGrayed the order is Unchecked, then Indeterminate, then Checked, then
        /// Unchecked. Without it, both Unchecked and Indeterminate go to Checked. In a radio group
        /// the setter turns every step into Checked.
        /// </summary>
        protected virtual void ChangeCheckState() {
            if(Properties.ReadOnly) return;
            if(CheckState == CheckState.Checked) CheckState = CheckState.Unchecked;
            else if(Properties.AllowGrayed &&  CheckState == CheckState.Unchecked) CheckState = CheckState.Indeterminate;
            else CheckState = CheckState.Checked;
        }

        protected override void OnMouseUp(MouseEventArgs e) {
            // Only in-place editors, focused standalone editors or controls with defectiveMouse
            // set react. The toggle happens only if the left button is released inside
            // viewInfo.Bounds, so dragging out before release clears the push without toggling.
            if(InplaceType != InplaceType.Standalone || IsFocused || defectiveMouse) {
                if(e.Button == MouseButtons.Left) {
                    Pushing(false);
                    if(viewInfo.Bounds.Contains(e.X, e.Y)) ChangeCheckState();
                }
            }
            base.OnMouseUp(e);
        }

        protected override void OnMouseDown(MouseEventArgs e) {
            base.OnMouseDown(e);
            if(InplaceType != InplaceType.Standalone || IsFocused || defectiveMouse) {
                // The base runs first, and then only single left clicks set the pushed look. A
                // double click does not push, although its release still reaches the toggle in
                // OnMouseUp.
                if(e.Clicks < 2 && e.Button == MouseButtons.Left) Pushing(true);
            }
        }
        protected override void OnKeyDown(KeyEventArgs e) {
            // Arrow keys go through radio navigation first. Escape cancels the current edit on the
            // binding manager. Space only sets the pushed look here, and the toggle waits for key
            // up.
            SetFocus(e.KeyCode);
            if(e.KeyCode == Keys.Escape && BindingManager != null) {
                BindingManager.CancelCurrentEdit();
                e.Handled = true;
            }
            if(IsNecessaryKey(e.KeyData)) {
                Pushing(true);
                e.Handled = true;
            }
            base.OnKeyDown(e); 
        }

        protected override void OnKeyUp(KeyEventArgs e) {
            // The state toggles first and the push is released afterwards, so the pressed look
            // lasts until the new state is set.
            if(IsNecessaryKey(e.KeyData)) {
                ChangeCheckState();
                Pushing(false);
                e.Handled = true;
            }
            base.OnKeyUp(e);
        }

        
        protected virtual bool IsNecessaryKey(Keys keyData) {
            // KeyData is compared exactly, so Space pressed with Shift, Ctrl or Alt does not
            // count.
            if(keyData == Keys.Space) return true;
            return false;            
        }


        [
#pragma warning disable DX0025
        TypeConverter(typeof(ExpandableObjectConverter)),
#pragma warning restore DX0025
        Browsable(true),
#pragma warning disable DX0025
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Category("Appearance")
#pragma warning restore DX0025
]
        new public DevExpress.XtraEditors.Persistent.PersistentCheckEdit Properties {
                get { return base.Properties as DevExpress.XtraEditors.Persistent.PersistentCheckEdit; }
                set { base.Properties = value; }
        }
    }
    [ToolboxItem(true)]
    public class ColorEdit : PopupBase {
        public ColorEdit() : this(null) { }
        public ColorEdit(DevExpress.XtraEditors.Persistent.PersistentColorEdit p) : base(p) {
        }
        protected override void PropertiesChanged(object sender, PropertiesChangedEventArgs e) {
            // When the IsIntValue setting changes, the value stored in the editValue field is
            // converted in place, bypassing the EditValueCore setter. Switching to int mode turns
            // a Color into its ARGB int, for example Color.Red into -65536. A value that is not a
            // Color makes the cast throw, and the value is left as it was. Switching back turns an
            // int into Color.FromArgb of it.
            if(e.IsExists("IsIntValue")) {
                if(Properties.isIntValue) {
                    try {
                        Int32 int32value = ((Color)editValue).ToArgb();
                        editValue = int32value;
                    }
                    catch { }
                }
                else if(editValue is int) {
                    Color colorValue = Color.FromArgb((int)editValue);
                    editValue = colorValue;
                }
            }
            // An open or created popup reloads its custom colors when they change.
            if(e.IsExists("CustomColors") && Popup != null) Popup.RefreshCustomColors();
            base.PropertiesChanged(sender, e);
        }
        protected override bool SkipArrowsCheck() {
            // Returns true while the popup is visible, without asking the base.
            if(Popup != null && Popup.IsVisible) return true;
            return base.SkipArrowsCheck();
        }
        public virtual Color Color {
            get { 
                // In int mode the stored int is rebuilt into a Color, and null gives Color.Empty.
                // If the cast fails, the code falls through to the Color check below. Any value
                // that is neither form yields Color.Empty.
                if(Properties.isIntValue) {
                    try {
                        return EditValue == null ? Color.Empty : Color.FromArgb((int)EditValue);
                    }
                    catch { }
                }
                if(EditValue != null && EditValue is Color)
                    return (Color)EditValue;
                return Color.Empty;
            }
            set {
                // In int mode the new color is compared with the color rebuilt from the stored
                // int. The Color itself is then passed on, and the EditValueCore setter stores it
                // as ARGB.
                if(Properties.isIntValue) {
                    if(!value.Equals(Color.FromArgb((int)EditValue)))
                        EditValueCore = value;
                }
                else {
                    if(!(EditValue is Color) || value != (Color)EditValue)
                        EditValueCore = value;
                }

            }
        }
        public override object EditValueCore {
            get {
                if(Properties.isIntValue) {
                    try {
                        // In int mode, null and DBNull read as Color.Transparent's ARGB value
                        // instead of null. If the cast fails, the raw stored value is returned.
                        return (editValue == null || editValue == System.DBNull.Value) ? Color.Transparent.ToArgb() : (Int32)editValue;
                    }
                    catch { }
                }
                return editValue;
            }
            set {
                // In int mode any incoming Color is stored as its ARGB int, and other values are
                // stored as given. In both modes the base is written only when the current value
                // is empty or not equal to the new one.
                if(Properties.isIntValue) {
                    if(EditValue == null || EditValue == System.DBNull.Value || !EditValue.Equals(value)) {
                        if(value is Color)
                            base.EditValueCore = ((Color)value).ToArgb();
                        else
                            base.EditValueCore = value;
                    }
                }
                else {
                    if(EditValue == null || !EditValue.Equals(value))
                        base.EditValueCore = value;
                }
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override string Text {
            // Returns the formatted display text, not the raw base text.
            get { return GetDisplayText(); }
        }
        /// <summary>
        /// New color editors start with Color.Black.
        /// </summary>
        protected override void InitializeComponent() {
            base.InitializeComponent();
            EditValueCore = Color.Black;
        }
        protected override bool SwitchPopupActivityCore(bool mode) {
            bool ret = base.SwitchPopupActivityCore(mode);
            // While the popup is active, Tab and the arrow keys are registered so they reach the
            // control, and they are removed when it closes. The choice follows the requested mode,
            // not the base's result.
            if(mode) {
                neededKeys[Keys.Tab] = Keys.Tab;
                neededKeys[Keys.Up] = Keys.Up;
                neededKeys[Keys.Down] = Keys.Down;
                neededKeys[Keys.Left] = Keys.Left;
                neededKeys[Keys.Right] = Keys.Right;
            } else {
                neededKeys.Remove(Keys.Tab);
                neededKeys.Remove(Keys.Up);
                neededKeys.Remove(Keys.Down);
                neededKeys.Remove(Keys.Left);
                neededKeys.Remove(Keys.Right);
            }
            return ret;
        }
        internal new ColorPopup Popup {
            get { return base.Popup as ColorPopup; }
            set { base.Popup = value; }
        }
        protected override void CreatePopup() {
            Popup = new ColorPopup(this);
        }
        [
#pragma warning disable DX0025
        TypeConverter(typeof(ExpandableObjectConverter)),
#pragma warning restore DX0025
        Browsable(true),
#pragma warning disable DX0025
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Category("Appearance")
#pragma warning restore DX0025
]
        new public DevExpress.XtraEditors.Persistent.PersistentColorEdit Properties {
                    get { return base.Properties as DevExpress.XtraEditors.Persistent.PersistentColorEdit; }
                    set { base.Properties = value; }
        }
        protected override void CreateProperties() {
            PropertiesCore = new DevExpress.XtraEditors.Persistent.PersistentColorEdit();
        }
    }
    /// <summary>
    /// Allows an application end-user to pick up a date.
    /// </summary>
    [ToolboxItem(true)]
    public class DateEdit : PopupBase {
        /// <summary>
        /// Initializes a new instance of DateEdit class with all parameters set to their default values.
        /// </summary>
        public DateEdit() : this(null) { }
        /// <summary>
        /// Text measurements for the editor's style, recalculated with a temporary Graphics
        /// whenever the Style changes.
        /// </summary>
        internal DevExpress.XtraEditors.Controls.DateTextSizes textSizes;
        /// <summary>
        /// True after any edit-value change and cleared by UpdateEditValue. Losing focus converts
        /// the typed text only while this is set.
        /// </summary>
        bool needsConvertEditText;
        /// <summary>
        /// Initializes a new instance of DateEdit class with the specified repository item.
        /// </summary>
        /// <param name="p">The RepositoryItem which provides properties to be assigned to this instance.</param>
        public DateEdit(DevExpress.XtraEditors.Persistent.PersistentDateEdit p) : base(p) {
        }
        /// <summary>
        /// Initializes the internal variables.
        /// </summary>
        protected override void InitializeComponent() {
            base.InitializeComponent();
            textSizes = new DevExpress.XtraEditors.Controls.DateTextSizes();
            needsConvertEditText = false;
        }
        /// <summary>
        /// Marks the entered text as needing conversion to the edit value.
        /// </summary>
        /// <param name="sender">An object that raised the Changed event.</param>
        /// <param name="e">An EventArgs object that contains the event data.</param>
        protected override void EditorValueChanged(object sender, EventArgs e) {
            // Changes raised by this control go through the base. Changes from the inner editor
            // only mark the control modified, so typed text is not parsed on each keystroke.
            if(sender == this) base.EditorValueChanged(sender, e);
            else IsModified = true;
            needsConvertEditText = true;
        }

        /// <summary>
        /// Raises on changing the properties of this instance.
        /// </summary>
        /// <param name="sender">An object that raised the Changed event.</param>
        /// <param name="e">An EventArgs object that contains the event data.</param>
        protected override void PropertiesChanged(object sender, PropertiesChangedEventArgs e) {
            if(e.IsExists("Style")) {
                // The Graphics is disposed by the using block once the sizes are measured.
                using(Graphics g = CreateGraphics()) {
                    textSizes.Recalc(g, Properties.Style);
                }
            }
            if(e.IsExists("FormatString")) {
                // The view info gets the new format and the current value before the text box is
                // resynchronized, so the text shows the value under the new format.
                viewInfo.FormatString = Properties.FormatString;
                viewInfo.EditValue = EditValue;
                SyncronizeEditValueWithTextBox();
            }
            base.PropertiesChanged(sender, e);
        }

        /// <summary>
        /// Raises the Validating event.
        /// </summary>
        /// <param name="e">A CancelEventArgs object that contains the event data.</param>
        protected override void OnValidatingCore(System.ComponentModel.CancelEventArgs e) {
            // Typed text is committed before validation so that validation sees the parsed date.
            // The text box is then resynchronized to show the committed value in its formatted
            // form.
            UpdateEditValue();
            base.OnValidatingCore(e);
            SyncronizeEditValueWithTextBox();
        }

        TextEditStyles textEditStyleSaved = (TextEditStyles)(-1);
        /// <summary>
        /// Changes the visibility of the popup editor.
        /// </summary>
        /// <param name="mode">true to show the popup editor; otherwise, false to close it and return to the control.</param>
        /// <returns>true if the popup editor is open; otherwise, false.</returns>
        protected override bool SwitchPopupActivityCore(bool mode) {
            // Pending typed text is committed before opening so the popup starts from what the
            // user typed.
            if(mode) UpdateEditValue();
            bool checkFocus = base.SwitchPopupActivityCore(mode);
            if(checkFocus) {
                textEditStyleSaved = Properties.TextEditStyle;
                Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
                Properties.LockTextEditStyle = true;
            } else {
                Properties.LockTextEditStyle = false;
                // Restore only when a style was actually saved, so closing before any open keeps
                // the configured style.
                if(textEditStyleSaved != (TextEditStyles)(-1))
                    Properties.TextEditStyle = textEditStyleSaved;
            }
            return checkFocus;
        }

        /// <summary>
        /// Determines whether the specified key should be handled in the regular manner.
        /// </summary>
        /// <param name="e">A KeyEventArgs object that contains the event data.</param>
        /// <returns>true if the specified key should be handled in the regular manner; otherwise, false.</returns>
        protected override bool IsNeededKeyCore(KeyEventArgs e) {
            // Arrow keys and Return are claimed only while the popup is visible, and keys the base
            // claims are always kept.
            if(base.IsNeededKeyCore(e)) return true;
            if(e.KeyCode == Keys.Down || e.KeyCode == Keys.Up || e.KeyCode == Keys.Right || e.KeyCode == Keys.Left || e.KeyCode == Keys.Return) {
                if(Popup != null && Popup.IsVisible) return true;
            }
            return false;
        }
        protected override void RemoveNeededKeys() {
            base.RemoveNeededKeys();
            if(neededKeys != null) {
                // The same five keys are removed here that AddNeededKeys adds: Home, End, Page Up
                // (Prior), Page Down (Next) and Return.
                neededKeys.Remove(Keys.Home);
                neededKeys.Remove(Keys.End);
                neededKeys.Remove(Keys.Prior);
                neededKeys.Remove(Keys.Next);
                neededKeys.Remove(Keys.Return);
            }
        }
       
        protected override void AddNeededKeys() {
            base.AddNeededKeys();
            if(neededKeys != null) {
                neededKeys[Keys.Home] = Keys.Home;
                neededKeys[Keys.End] = Keys.End;
                neededKeys[Keys.Prior] = Keys.Prior;
                neededKeys[Keys.Next] = Keys.Next;
                neededKeys[Keys.Return] = Keys.Return;
            }
        }
        /// <summary>
        /// Gets or sets the data.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false), Bindable(true)]
        public override object EditValueCore {
            get { 
                return base.EditValueCore; 
            }
            set {
                base.EditValueCore = value;
            }
        }

        /// <summary>
        /// Converts the entered string to the DateTime format.
        /// </summary>
        /// <param name="str">A string to be converted.</param>
        /// <returns>A converted value represented as System.DateTime.</returns>
        protected override object ConvertDisplayTextToEditValue(string str) {
            // Empty or null text clears the value. A non-empty FormatString makes ParseExact
            // require text that matches that pattern exactly. Without one, DateTime.Parse accepts
            // any form the provider recognizes. When no Format is set, DefaultFormat supplies the
            // provider.
            if(str == null || str.Length == 0) return null;
            DateTime value = DateTime.MinValue;
            try {
                IFormatProvider format = Properties.Format;
                if(format == null) format = Properties.DefaultFormat;
                string fs = Properties.FormatString;
                if(fs != null && fs.Length > 0) {
                    value = DateTime.ParseExact(str, fs, format);
                } else {
                    value = DateTime.Parse(str, format);
                }
            } catch {
                // On a parse error DateOnError.Null clears the value; every other setting gives
                // today.
                switch (Properties.DateOnError) {
                    case DateOnError.Null: return null;
                    case DateOnError.Today: return DateTime.Today;
                }
                return DateTime.Today;
            }
            return value;
        }

        /// <summary>
        /// Raises the LostFocus event.
        /// </summary>
        /// <param name="e">An EventArgs object that contains the event data.</param>
        protected override void OnLostFocus(EventArgs e) {
            // Converts on focus loss only if text changed since the last commit.
            if(needsConvertEditText) {
                UpdateEditValue();
            }
            base.OnLostFocus(e);
        }

        /// <summary>
        /// Updates the edit value from the text entered in the edit box.
        /// </summary>
        protected virtual void UpdateEditValue() {
            // When there is no inner text box nothing is converted and needsConvertEditText stays
            // set.
            if(textBoxEditor != null) {
                EditValueCore = ConvertDisplayTextToEditValue(textBoxEditor.EditValue); 
                needsConvertEditText = false;
            }
        }

        /// <summary>
        /// Returns a formatted value of the current date.
        /// </summary>
        /// <returns>A formatted data.</returns>
        protected override string GetSimpleDisplayText() {
            // Values that are not DateTime show as empty. With no FormatString, the "d" short-date
            // pattern of the current culture is used.
            if(EditValue == null || EditValue is DBNull || !(EditValue is DateTime)) return String.Empty;
            string fs;
            if(Properties.FormatString == null || Properties.FormatString.Length == 0) {
                fs = "d";
            } else {
                fs = Properties.FormatString;
            }
            return ((DateTime)EditValue).ToString(fs);
        }
        internal new DatePopup Popup {
            get { return base.Popup as DatePopup; }
            set { base.Popup = value; }
        }

        internal DateTime GetPopupDateValue() {
            // If the user has modified the text, the typed text is parsed so the popup opens on
            // it. A result that is not a date, such as null under DateOnError.Null, leaves
            // DateTime.MinValue. Otherwise the current DateTime property is used, which is also
            // MinValue when the editor is empty.
            DateTime date = DateTime.MinValue;
            if(IsModified && textBoxEditor != null) {
                object ED = ConvertDisplayTextToEditValue(textBoxEditor.EditValue);
                if(ED is DateTime) date = (DateTime)ED;
            } else
                date = DateTime;
            return date;

        }

        protected override void CreateProperties() {
            PropertiesCore = new DevExpress.XtraEditors.Persistent.PersistentDateEdit();
        }
        protected override void OnKeyDown(KeyEventArgs e) {
            // Return commits the typed text and is marked handled before the base sees the key.
            if(e.KeyData == Keys.Return && textBoxEditor != null) {
                EditValueCore = ConvertDisplayTextToEditValue(textBoxEditor.EditValue);
                e.Handled = true;
            }
            base.OnKeyDown(e);
        }
        [Localizable(true)]
        public virtual DateTime DateTime {
            get {
                // Null, DBNull and any value that is not a date read as DateTime.MinValue.
                if(EditValue == null || EditValue == System.DBNull.Value || !(EditValue is DateTime))
                    return DateTime.MinValue;
                return (DateTime)EditValue;
            }
            set {
                // MinValue is stored as null, matching the getter, which reads null back as
                // MinValue. Nothing is written when the stored date already equals the new value.
                if(!(EditValue is DateTime) || value != (DateTime)EditValue) {
                    if(value == DateTime.MinValue)
                        EditValueCore = null;
                    else
                        EditValueCore = value;
                }
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override string Text {
            // Returns the formatted display text from GetDisplayText.
            get { return GetDisplayText(); }
        }
        [
#pragma warning disable DX0025
        TypeConverter(typeof(ExpandableObjectConverter)),
#pragma warning restore DX0025
        Browsable(true),
#pragma warning disable DX0025
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Category("Appearance")
#pragma warning restore DX0025
]
        new public DevExpress.XtraEditors.Persistent.PersistentDateEdit Properties {
                    get { return base.Properties as DevExpress.XtraEditors.Persistent.PersistentDateEdit; } 
                    set { base.Properties = value; }
        }
        protected override void CreatePopup() {
            // Each DateEdit gets its own DatePopup, reached through the retyped Popup property.
            Popup = new DatePopup(this);
        }
    }
#pragma warning restore 1591
}
