using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using Core.Sys;
using Core.Data.Res;

namespace Core.UI
{
    /// <summary>
    /// A MaskedEditor with a smart list button.  This control supports auto-completion from
    /// either a preset list of options or from a callback method.
    /// </summary>
    public class SmartEditor : ButtonEditor
    {
        // The array of possible strings to be used for auto-completion if not using the call back approach.
        // We assume that this array is already in sorted order and that none of the elements have leading or
        // trailing blanks.
        private string[] _autoCompleteValues;

        // The callback used to initialize the AutoCompleteValues.  We only call this if AutoCompleteValues
        // has not been set, then we use it to initialize AutoCompleteValues.  If AutoCompleteValues is null
        // then AutoComplete is not being used.
        private AutoCompleteValuesCallbackFunction _autoCompleteValuesCallback;

        // This is set to true when auto-complete is explictly turned off.  When this is true then an instance
        // of SmartEditor does not auto-complete.
        private bool _skipAutoComplete;

        // This is used internally to determine whether we are typing in new characters and want to auto-complete.
        private bool _doingAutoComplete;

        // An optional tool tip, used to give instructions when the user passes over the button.
        private ToolTip _toolTip;
        private bool _tipOn;

        private string _autoCompleteText;

        #region Public operations

        /// <summary>
        /// Create an instance of SmartEditor.  If you plan to use user list seaching (i.e. the button shows up)
        /// then you'll want to set AutoCompleteValues exectly once after this object is created.  Otherwise
        /// it is possible to have a double search happen.
        /// </summary>
        public SmartEditor()
        {
            this.KeyDown    += new KeyEventHandler(this.SmartEditor_KeyDown);
            this.TextChanged += new EventHandler(this.SmartEditor_TextChanged);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _toolTip != null)
            {
                _toolTip.Dispose();
                _toolTip = null;
            }

            base.Dispose(disposing);
        }

        /// <summary>True if and only if AutoCompleteValues or AutoCompleteValuesCallback is not null.</summary>
        private bool AutoComplete
        {
            get { return _autoCompleteValues != null || _autoCompleteValuesCallback != null; }
        }

        /// <summary>Set the array of strings to use for auto-completion</summary>
        [DefaultValue(null)]
        public string[] AutoCompleteValues
        {
            get
            {
                // The callback is called lazily on first read and its result is cached. Setting a
                // non-null callback clears the cache, so the next read calls it again.
                if (_autoCompleteValues == null && _autoCompleteValuesCallback != null)
                    _autoCompleteValues = _autoCompleteValuesCallback(this);

                return _autoCompleteValues;
            }
            set
            {
                var a = value;

                // Make sure the list is in order.  If there is no chance for nulls we might as well make
                // sure things are sorted correctly.
                SysString.SortStringArrayWithTrim(a);

                _autoCompleteValues = a;
            }
        }

        /// <summary>
        /// Set to true if you want to ignore upper / lower case when searching for a match.  Note that if there
        /// is a match the returned value of Text will honor the case given (i.e. matched), but UnmaskedText
        /// might not actually be a match.  If you want UnmaskedTextToMatch, then you'll have to upcase that
        /// yourself or you might want to create another control.
        /// </summary>
        [Browsable(true)]
        public bool IgnoreAutoCompleteCase { get; set; }

        /// <summary>
        /// This can be set to true to make the Smart Editor behave like a normal editor when the control is
        /// showing the Smart List button.
        /// </summary>
        [Browsable(true)]
        public bool NoSpaceForSmartlist { get; set; }

        public delegate string[] AutoCompleteValuesCallbackFunction(SmartEditor sender);

        /// <summary>Set the callback that initializes AutoCompleteValues</summary>
        [DefaultValue(null)]
        public AutoCompleteValuesCallbackFunction AutoCompleteValuesCallback
        {
            set
            {
                // A new callback discards any cached list so that the values come from the
                // callback. Setting null keeps the current list.
                if (value != null)
                    _autoCompleteValues = null;

                _autoCompleteValuesCallback = value;
            }

            get { return _autoCompleteValuesCallback; }
        }

        protected override Size ButtonSize { get { return new Size(17, 16); } }

        protected override ButtonEditor.CommonButtonState ButtonState
        {
            get
            {
                switch (_state)
                {
                    case ScrollBarArrowButtonState.LeftDisabled:
                        return CommonButtonState.Disabled;

                    case ScrollBarArrowButtonState.LeftHot:
                        return CommonButtonState.Hot;

                    case ScrollBarArrowButtonState.LeftNormal:
                        return CommonButtonState.Normal;

                    case ScrollBarArrowButtonState.LeftPressed:
                        return CommonButtonState.Pressed;

                    default:
                        return CommonButtonState.Normal;
                }
            }
            set
            {
                switch (value)
                {
                    case CommonButtonState.Disabled:
                        _state = ScrollBarArrowButtonState.LeftDisabled;
                        break;

                    case CommonButtonState.Hot:
                        _state = ScrollBarArrowButtonState.LeftHot;
                        break;

                    case CommonButtonState.Normal:
                        _state = ScrollBarArrowButtonState.LeftNormal;
                        break;

                    case CommonButtonState.Pressed:
                        _state = ScrollBarArrowButtonState.LeftPressed;
                        break;

                    default:
                        _state = ScrollBarArrowButtonState.LeftNormal;
                        break;
                }
            }
        }

        protected override void DrawThemedButton(Graphics g, Rectangle buttonRect)
        {
            // Only the Left* arrow states are ever stored, so the button always draws as a
            // left-pointing arrow.
            ScrollBarRenderer.DrawArrowButton(g, buttonRect, _state);
        }

        protected override void DrawNonThemedButton(Graphics g, Rectangle buttonRect)
        {
            var s = System.Windows.Forms.ButtonState.Normal;

            if (_state == ScrollBarArrowButtonState.LeftPressed)
                s = System.Windows.Forms.ButtonState.Pushed;

            if (_state == ScrollBarArrowButtonState.LeftDisabled)
                s = System.Windows.Forms.ButtonState.Inactive;

            ControlPaint.DrawScrollButton(g, buttonRect, ScrollButton.Left, s);
        }

        protected new string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                // Setting Text programmatically must not start another auto-complete round from
                // inside TextChanged. The previous flag value is restored afterwards so that a
                // pending suppression survives.
                var b = _skipAutoComplete;

                _skipAutoComplete = true;

                base.Text = value;

                _skipAutoComplete = b;
            }
        }

        public string AutoCompleteText
        {
            get
            {
                // An empty or null completion falls back to the current Text.
                if (!string.IsNullOrEmpty(_autoCompleteText))
                    return _autoCompleteText;

                return Text;
            }
            private set
            {
                _autoCompleteText = value;
            }
        }

        [NotNull]
        public new string UnmaskedText
        {
            get
            {
                return base.UnmaskedText;
            }
            set
            {
                // Same guard as the Text setter: the assignment suppresses auto-complete for its
                // own TextChanged and then restores the caller's state.
                var b = _skipAutoComplete;

                _skipAutoComplete = true;

                base.UnmaskedText = value;

                _skipAutoComplete = b;
            }
        }

        protected override void OnMouseMoveInButton(MouseEventArgs e)
        {
            base.OnMouseMoveInButton(e);

            // The tip is shown once per entry into the button area. _tipOn is reset when the mouse
            // moves outside the button or leaves the control.
            if (e.Button == MouseButtons.None && IsHandleCreated && Visible && Enabled && !_tipOn)
            {
                if (_toolTip == null)
                    _toolTip = new ToolTip();
                else
                    _toolTip.RemoveAll();

                _tipOn = true;

                // The space bar hint is offered only when the control has focus and the space key
                // is not turned off, which matches the KeyDown handling.
                string txt = this.Focused && !NoSpaceForSmartlist ? RS.SMART_ED_TT_SPACE : RS.SMART_ED_TT;

                // The tip appears at the right edge, 25 pixels down, and hides after 5000 ms.
                _toolTip.Show(txt, this, this.Width, 25, 5000);
            }
        }

        protected override void OnMouseMoveOutsideButton(MouseEventArgs e)
        {
            base.OnMouseMoveOutsideButton(e);

            if (_toolTip != null)
                _toolTip.Hide(this);

            _tipOn = false;
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            if (_toolTip != null)
                _toolTip.Hide(this);

            _tipOn = false;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            if (!_doingAutoComplete)
                base.OnTextChanged(e);
        }


        protected override void OnButtonClick(EventArgs e)
        {
            base.OnButtonClick(e);

            // If anyone else wants the event too then call it
            OnSmartListButtonClick(e);
        }

        // Fires the SmartListButtonClick event.
        private void OnSmartListButtonClick(EventArgs e)
        {
            var evt = SmartListButtonClick;

            // With no subscribers the callback refresh below is skipped as well.
            if (evt == null)
                return;

            evt(this, e);

            // In case the user wants to set the callback because we popped up modal silly dialog we call it
            // Here too.
            if (_autoCompleteValuesCallback != null)
                _autoCompleteValues = _autoCompleteValuesCallback(this);
        }

        /// <summary>Fires when the user clicks the smart list button.</summary>
        public event EventHandler SmartListButtonClick;

        private void DoAutoComplete()
        {
            // Get the current unmasked text as this is what we're going to search for
            var primer = UnmaskedText;
            // primerLen is taken from UnmaskedText but is used to cut Text, so the two strings are
            // assumed to line up character for character.
            var primerLen = primer.Length;

            // Find the location in AutoCompleteValues where it falls
            var i = FindAutoCompleteValuePos(primer, false);

            // Must have a match to be of any interest
            if (i != -1)
            {
                AutoCompleteText = AutoCompleteValues[i];
                // With IgnoreAutoCompleteCase the characters already typed keep their own case and
                // only the completed tail comes from the list. For example, typing "ne" against
                // "New York" gives "ne" + "w York". Otherwise the list value replaces the text
                // outright.
                Text = IgnoreAutoCompleteCase
                    ? (Text.Substring(0, primerLen) + AutoCompleteText.Substring(primerLen))
                    : AutoCompleteText;
                // The completed tail is left selected, so the next typed character overwrites it.
                // For "ne" and "New York" the selection starts at 2 and has length 6.
                SelectionStart  = primerLen;
                SelectionLength = AutoCompleteValues[i].Length - primerLen;
            }
            else
                AutoCompleteText = Text;
        }

        private int FindAutoCompleteValuePos(string primer, bool exactMatch)
        {
            return SysString.FindStringInSortedList(AutoCompleteValues, primer, IgnoreAutoCompleteCase, exactMatch);
        }

        private void SetAutoText(AutoMoveTo moveTo)
        {
            // Must have list to do this
            if (AutoCompleteValues == null || AutoCompleteValues.Length == 0)
                return;

            // n is the last valid index. The guard above ensures the list has at least one entry,
            // so n is never negative.
            int i = 0, n = AutoCompleteValues.Length - 1;

            switch (moveTo)
            {
                case AutoMoveTo.Top:
                    i = 0;
                    break;

                case AutoMoveTo.Bottom:
                    i = n;
                    break;

                case AutoMoveTo.Prev:
                    // Up with an empty field starts at the last value. Otherwise it steps back one
                    // from the exact match of the current text; the clamp below keeps a result of
                    // -1 or past the end inside the list.
                    if (UnmaskedText.Length == 0)
                        i = n;
                    else
                        i = FindAutoCompleteValuePos(UnmaskedText, true) - 1;
                    break;

                case AutoMoveTo.Next:
                    // Down with an empty field starts at the first value. Otherwise it steps one
                    // past the exact match of the current text.
                    if (UnmaskedText.Length == 0)
                        i = 0;
                    else
                        i = FindAutoCompleteValuePos(UnmaskedText, true) + 1;
                    break;
            }

            // Clamp so that stepping before the first value or after the last one stays on that
            // value rather than wrapping around.
            if (i < 0)
                i = 0;
            else if (i > n)
                i = n;

            Text = AutoCompleteValues[i];

            SelectAll();
        }

        #endregion

        #region Event handlers

        private void SmartEditor_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Space:
                    // Only mess with the space bar if shift not pressed
                    if (!NoSpaceForSmartlist && e.Modifiers == 0)
                    {
                        OnSmartListButtonClick(EventArgs.Empty);
                        e.Handled = true;
                    }
                    break;

                case Keys.Down:
                    if (!ReadOnly && AutoComplete)
                    {
                        SetAutoText(AutoMoveTo.Next);
                        e.Handled = true;
                    }
                    break;

                case Keys.Up:
                    if (!ReadOnly && AutoComplete)
                    {
                        SetAutoText(AutoMoveTo.Prev);
                        e.Handled = true;
                    }
                    break;

                case Keys.Home:
                    // Ctrl+Home and Ctrl+End jump to the first and last values. Plain Home and End
                    // keep moving the caret.
                    if (AutoComplete && e.Control)
                    {
                        SetAutoText(AutoMoveTo.Top);
                        e.Handled = true;
                    }
                    break;

                case Keys.End:
                    if (AutoComplete && e.Control)
                    {
                        SetAutoText(AutoMoveTo.Bottom);
                        e.Handled = true;
                    }
                    break;

                    // Turn off auto-complete while deleting chars so we don't have unexpected results because the
                    // user deleted part of what we expected them to select.
                case Keys.Back:
                case Keys.Delete:
                    // Deleting must not be undone by auto-complete filling the removed characters
                    // back in.
                    _skipAutoComplete = true;
                    AutoCompleteText  = null;
                    break;

                case Keys.V:
                case Keys.X:
                    // A ctrl-v or a ctrl-x means we should skip auto complete.  If the user then hits backspace,
                    // or a delete then we'll resume auto-complete.
                    _skipAutoComplete = e.Control;
                    if (e.Control) AutoCompleteText = null;
                    break;

                default:
                    // Give SmartEditor back its power of auto-complete if it was temporarily suppressed
                    _skipAutoComplete = false;
                    break;
            }
        }

        private void SmartEditor_TextChanged(object sender, EventArgs e)
        {
            // If we can do auto-compete then do it
            if (this.AutoComplete && !_skipAutoComplete)
            {
                // While this is set, OnTextChanged swallows the TextChanged notifications caused
                // by DoAutoComplete replacing the text, so outside listeners see only the change
                // the user made.
                _doingAutoComplete = true;
                DoAutoComplete();
            }

            _doingAutoComplete  = false;
            // Auto-complete stays suppressed until the next key press that reaches the default
            // branch of the KeyDown handler clears this flag. A second TextChanged raised without
            // an intervening key, for example from code setting base.Text, therefore does not
            // auto-complete.
            _skipAutoComplete   = true;
        }

        #endregion

        // This should remain in-sync with ButtonState.
        private ScrollBarArrowButtonState _state = ScrollBarArrowButtonState.LeftNormal;
    }
}
