/*
 * A numeric spinner control: a borderless text box over a docked background text box, with up and
 * down buttons beside it. The value in `_value` changes in four ways: button presses repeated by a
 * speeding-up timer, the arrow keys, the mouse wheel, and typed text. Typed text is parsed
 * whenever it changes, and again on Enter and on leaving the field. Key filtering happens in two
 * steps: the KeyDown handler decides and stores the result in `_handled`, and the KeyPress handler
 * that follows suppresses the character. Each route that changes the value ends in `UpdateText`,
 * which re-renders the value with the configured number of decimal places.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using DevExpress.Utils.WXPaint;
using DevExpress.XtraEditors.Controls;
using Core.Sys;
using Core.Win32;
using Core.Data.Res;

namespace Core.UI
{
    [DefaultEvent("ValueChangedEvent")]
    public class SpinnerBase : UserControl
    {
        #region ValueChangedEvent
        public event SpinnerBaseValueChangedHandler ValueChangedEvent;
        #endregion

        #region GotFocusEvent
        public event SpinnerBaseGotFocusHandler GotFocusEvent;
        #endregion

        #region Data
        /// <summary>
        /// Auto-repeat delays in milliseconds, indexed by `_timerCount`; once the count passes the
        /// end, the last interval of 10 ms stays in force.
        /// </summary>
        private static readonly int[] s_intervals = new int[]
		{
			500, 
			400,
			300, 
			200, 
			100, 
			10
		};
        private Timer _focusTimer;
        private double _value;
        private double _increment = 1;
        private double _decrement = 1;
        private double _minimum;
        private double _maximum = 100;
        /// <summary>
        /// Set in KeyDown and consumed by the KeyPress that follows it, so a rejected key never
        /// reaches the text box as a character.
        /// </summary>
        private bool _handled;
        private int _timerCount;
        /// <summary>
        /// Records which button started the current repeat, so timer ticks keep stepping in the
        /// same direction.
        /// </summary>
        private bool _upPressed;
        private int _decimalPlaces;
        private bool _outOfBoundsErrorMessageOnLeave;
        protected bool _valueExceedsMax;
        protected bool _valueLessThanMin;
        private bool _isShiftDown;
        private StringBuilder _formatString;
        // Design Time components
        protected TextBox _field;
        protected ThemableButton _btnDown;
        protected ThemableButton _btnUp;
        private System.Windows.Forms.Timer _timer;
        /// <summary>
        /// Docked to fill the whole control behind the field and buttons; it supplies the visible
        /// border and background, and `BorderStyle` reads and writes its border.
        /// </summary>
        private TextBox _textBoxBack;
        private System.ComponentModel.IContainer components;
        #endregion

        public SpinnerBase()
        {
            // The wheel handler is attached here, outside `InitializeComponent`, alongside the
            // field's other event handlers.
            InitializeComponent();
            _field.MouseWheel += new MouseEventHandler(_field_MouseWheel);
            // Adjust the height and width of the control
            if (Painter.ThemesEnabled == false)
            {
                // Without themes, the field loses a pixel of width and the up button sits one
                // pixel lower, to match the unthemed border.
                _field.Width--;
                _btnUp.Top = 2;
            }
            else
            {
                _btnUp.Top = 1;
            }
            // Both buttons are placed 2 pixels right of the field, after any width adjustment
            // above.
            _btnUp.Left = _btnDown.Left = _field.Right + 2;
            // Configure controls
            SetupControls();
        }

        /// <summary>
        /// `components` owns both timers, so disposing it also stops and releases them.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._field = new System.Windows.Forms.TextBox();
            this._btnDown = new ThemableButton();
            this._btnUp = new ThemableButton();
            this._timer = new System.Windows.Forms.Timer(this.components);
            this._focusTimer = new System.Windows.Forms.Timer( this.components );
            this._textBoxBack = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // _field
            // 
            this._field.AcceptsReturn = true;
            this._field.Anchor = (System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this._field.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._field.Location = new System.Drawing.Point(3, 3);
            this._field.MaxLength = 15;
            this._field.Multiline = true;
            this._field.Name = "_field";
            this._field.Size = new System.Drawing.Size(118, 16);
            this._field.TabIndex = 0;
            this._field.Text = "";
            this._field.KeyDown += new System.Windows.Forms.KeyEventHandler(this._field_KeyDown);
            this._field.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnTextBoxKeyPress);
            this._field.TextChanged += new System.EventHandler(this._field_TextChanged);
            this._field.Leave += new System.EventHandler(this._field_Leave);
            this._field.Enter += new System.EventHandler(this._field_Enter);
            // 
            // _btnDown
            // 
            this._btnDown.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this._btnDown.BackColor = System.Drawing.SystemColors.Control;
            this._btnDown.ButtonStyle = DevExpress.XtraEditors.Controls.ButtonPredefines.Down;
            this._btnDown.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnDown.GrayDisabled = true;
            this._btnDown.Location = new System.Drawing.Point(123, 10);
            this._btnDown.Name = "_btnDown";
            this._btnDown.Size = new System.Drawing.Size(20, 9);
            this._btnDown.TabIndex = 4;
            this._btnDown.TabStop = false;
            this._btnDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this._button_MouseUp);
            this._btnDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this._button_MouseDown);
            // 
            // _btnUp
            // 
            this._btnUp.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this._btnUp.BackColor = System.Drawing.SystemColors.Control;
            this._btnUp.ButtonStyle = DevExpress.XtraEditors.Controls.ButtonPredefines.Up;
            this._btnUp.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnUp.GrayDisabled = true;
            this._btnUp.Location = new System.Drawing.Point(123, 1);
            this._btnUp.Name = "_btnUp";
            this._btnUp.Size = new System.Drawing.Size(20, 9);
            this._btnUp.TabIndex = 3;
            this._btnUp.TabStop = false;
            this._btnUp.MouseUp += new System.Windows.Forms.MouseEventHandler(this._button_MouseUp);
            this._btnUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this._button_MouseDown);
            // 
            // _timer
            // 
            this._timer.Tick += new System.EventHandler(this._timer_Tick);
            // _focusTimer
            _focusTimer.Interval = 50;
            _focusTimer.Tick += new EventHandler( _focusTimer_Tick );
            // 
            // _textBoxBack
            // 
            this._textBoxBack.AutoSize = false;
            this._textBoxBack.Dock = System.Windows.Forms.DockStyle.Fill;
            this._textBoxBack.Location = new System.Drawing.Point(0, 0);
            this._textBoxBack.MaxLength = 0;
            this._textBoxBack.Name = "_textBoxBack";
            this._textBoxBack.Size = new System.Drawing.Size(144, 20);
            this._textBoxBack.TabIndex = 3;
            this._textBoxBack.TabStop = false;
            this._textBoxBack.Text = "";
            this._textBoxBack.Enter += new System.EventHandler(this.SpinnerBase_Enter);
            // 
            // SpinnerBase
            // 
            this.Controls.Add(this._btnDown);
            this.Controls.Add(this._btnUp);
            this.Controls.Add(this._field);
            this.Controls.Add(this._textBoxBack);
            this.Name = "SpinnerBase";
            this.Size = new System.Drawing.Size(144, 20);
            this.SizeChanged += new System.EventHandler(this.SpinnerBase_SizeChanged);
            this.Enter += new System.EventHandler(this.SpinnerBase_Enter);
            this.ResumeLayout(false);
        }
        #endregion

        #region Value

        [Category("Spinner")]
        [Description("Gets/Sets the value.")]
        [DefaultValue(0)]
        public double Value
        {
            get { return _value; }
            set
            {
                // Stored as given, with no check against `Minimum` or `Maximum`; clamping happens
                // only in `IncrementValue`, `DecrementValue` and on leave.
                _value = value;
                UpdateText(true);
            }
        }
        #endregion

        #region Increment

        [Category("Spinner")]
        [Description("Gets/Sets the increment value.")]
        [DefaultValue(1)]
        public double Increment
        {
            get { return _increment; }
            set { _increment = value; }
        }
        #endregion

        #region Decrement

        [Category("Spinner")]
        [Description("Gets/Sets the decrement value.")]
        [DefaultValue(1)]
        public double Decrement
        {
            get { return _decrement; }
            set { _decrement = value; }
        }
        #endregion

        #region Minimum

        [Category("Spinner")]
        [Description("Gets/Sets the minimum value.")]
        [DefaultValue(0)]
        public double Minimum
        {
            get { return _minimum; }
            set { _minimum = value; }
        }
        #endregion

        #region Maximum

        [Category("Spinner")]
        [Description("Gets/Sets the maximum value.")]
        [DefaultValue(100)]
        public double Maximum
        {
            get { return _maximum; }
            set { _maximum = value; }
        }
        #endregion

        #region DecimalPlaces

        [Category("Spinner")]
        [Description("Gets/Sets the number of decimal places to display.")]
        [DefaultValue(0)]
        public int DecimalPlaces
        {
            get { return _decimalPlaces; }
            set
            {
                // With 2 places, the loop builds "{0:0.00}"; the text itself is rendered by
                // `ConvertValueToText`.
                if (_decimalPlaces >= 0)
                {
                    _decimalPlaces = value;
                    // Create new format string
                    _formatString = new StringBuilder("{0:0.", 6 + _decimalPlaces);
                    for (int i = 0; i < _decimalPlaces; i++)
                        _formatString.Append(0);
                    _formatString.Append('}');
                }
            }
        }
        #endregion

        #region BorderStyle

        [Category("Appearance")]
        [Description("Indicates whether or not the spinner should have a border.")]
        [DefaultValue(BorderStyle.Fixed3D)]
        public BorderStyle BorderStyle
        {
            get { return _textBoxBack.BorderStyle; }
            set
            {
                // Changing the border changes the inner offsets, so the field and buttons are laid
                // out again.
                _textBoxBack.BorderStyle = value;
                SetupControls();
            }
        }

        #endregion

        #region OutOfBoundsErrorMessageOnLeave

        [Category("Spinner")]
        [Description("Indicates whether or not to show error message if the value is not within min and max values.")]
        [DefaultValue(false)]
        public bool OutOfBoundsErrorMessageOnLeave
        {
            get { return _outOfBoundsErrorMessageOnLeave; }
            set { _outOfBoundsErrorMessageOnLeave = value; }
        }

        #endregion

        #region IncrementValue

        protected virtual void IncrementValue()
        {
            // Steps up and clamps to `_maximum` with a warning beep. For example, with a maximum
            // of 100, a value of 99.5 and an increment of 1, the result is 100 and a beep.
            _value += _increment;
            if (_value > _maximum)
            {
                _value = _maximum;
                User32.MessageBeep( User32.MessageBeepType.Exclamation );
            }
            UpdateText(true);
        }
        #endregion

        #region DecrementValue

        protected virtual void DecrementValue()
        {
            // The lower bound is compared through `SysMath.CompareDoubles`, so a result equal to
            // `_minimum` within that comparison is not clamped and does not beep.
            _value -= _decrement;
            if (SysMath.CompareDoubles(_value, _minimum) < 0)
            {
                _value = _minimum;
                User32.MessageBeep(User32.MessageBeepType.Exclamation);
            }
            UpdateText(true);
        }
        #endregion

        #region IsValidCharacter

        /// <summary>
        /// Decides whether a key may type into the field: digits (top-row digits only without
        /// Shift), the decimal point only when `DecimalPlaces` is above zero, and minus only when
        /// `Minimum` is negative.
        /// </summary>
        protected virtual bool IsValidCharacter(Keys key)
        {
            // Number (not shift + number)
            if ((key >= Keys.D0 && key <= Keys.D9 && _isShiftDown == false) ||
                (key >= Keys.NumPad0 && key <= Keys.NumPad9))
                return true;
            else
            {
                // Decimal
                if (_decimalPlaces > 0)
                {
                    if ((key == Keys.Decimal) ||
                        (key == Keys.OemPeriod))
                        return true;
                }
                // Minus
                if (SysMath.IsNegative(_minimum))
                if ((key == Keys.OemMinus) ||
                    (key == Keys.Subtract))
                    return true;
            }
            return false;
        }
        #endregion

        #region ConvertValueToText

        protected virtual string ConvertValueToText(double val)
        {
            // Uses a fixed-point format with `_decimalPlaces` digits in the current culture. For
            // example, with 2 places, 3.14159 is shown as "3.14".
            return val.ToString("F" + _decimalPlaces);
        }
        #endregion

        #region VLC

        /// <summary>
        /// Hook for subclasses, called by `ConvertTextToValue` when parsed text differs from
        /// `_value`, before the caller stores the new value.
        /// </summary>
        protected virtual void ValueChanged()
        {
        }
        #endregion

        #region ValidateText

        protected virtual bool ValidateText(string text)
        {
            double val;
            // When parsing fails, the out-of-range flags keep their previous state; only a
            // successful parse resets or sets them.
            if (double.TryParse(text, out val ) == false)
                return false;
            // These flags tell the leave handler which bound was broken, so it can choose the
            // warning text and the value to clamp to.
            if (SysMath.CompareDoubles(val, Minimum) < 0)
            {
                _valueLessThanMin = true;
                _valueExceedsMax = false;
                return false;
            }
            if (SysMath.CompareDoubles(val, Maximum) > 0)
            {
                _valueExceedsMax = true;
                _valueLessThanMin = false;
                return false;
            }
            _valueExceedsMax = _valueLessThanMin = false;
            return true;
        }
        #endregion

        #region ConvertTextToValue

        protected virtual double ConvertTextToValue(string text)
        {
            double val;
            // Text that cannot be parsed falls back to the current value, so the caller's
            // assignment leaves `_value` unchanged.
            if (double.TryParse(text, out val ) == false )
                val = _value;
            if (val != _value)
                ValueChanged();
            return val;
        }
        #endregion

        #region UpdateText

        protected void UpdateText(bool selectAll)
        {
            // Setting the text raises `_field_TextChanged` when the text differs. That handler
            // re-parses the rendered text back into `_value` and raises `ValueChangedEvent`.
            _field.Text = ConvertValueToText(Value);
            if (selectAll)
                _field.SelectAll();
        }
        #endregion

        #region SetupControls

        private void SetupControls()
        {
            SuspendLayout();
            // Text Field position and size
            if (Painter.ThemesEnabled == false)
            {
                // Offsets depend on both theming and border. For example, without themes and with
                // a 3D border at height 20, the field gets top 3 and height 15.
                _field.Top = (BorderStyle == BorderStyle.None) ? 1 : 3;
                _field.Height = Height - ((BorderStyle == BorderStyle.None) ? 2 : 5);
            }
            else
            {
                _field.Top = (BorderStyle == BorderStyle.None) ? 2 : 3;
                _field.Height = Height - ((BorderStyle == BorderStyle.None) ? 2 : 4);
            }

            // Buttons
            int newHeight = (Height - _btnUp.Top - 1) / 2;
            // Splits the space below the up button's top evenly. For example, with height 20 and
            // the up button's top at 2: (20 - 2 - 1) / 2 = 8, so the down button starts at 10.
            _btnUp.Height = newHeight;
            _btnDown.Top = _btnUp.Top + newHeight;
            _btnDown.Height = newHeight;
            ResumeLayout();
        }
        #endregion

        #region KeyDown

        private void _field_KeyDown(object sender, KeyEventArgs e)
        {
            // Cleared on every key, so a stale rejection never suppresses the next character.
            _handled = false;
            if (e.KeyCode == Keys.Up)
            {
                // Arrow keys are forwarded to the button handles as two messages, then marked
                // handled so the caret does not move and no character follows.
                User32.SendMessage(_btnUp.Handle, 0x201, IntPtr.Zero, IntPtr.Zero);
                User32.SendMessage(_btnUp.Handle, 0x202, IntPtr.Zero, IntPtr.Zero);
                e.Handled = true;
                _handled = true;
            }
            else if (e.KeyCode == Keys.Down)
            {
                User32.SendMessage(_btnDown.Handle, 0x201, IntPtr.Zero, IntPtr.Zero);
                User32.SendMessage(_btnDown.Handle, 0x202, IntPtr.Zero, IntPtr.Zero);
                e.Handled = true;
                _handled = true;
            }
            else
            {
                // Navigation, editing, function and modifier keys pass through unfiltered; only
                // the remaining keys go on to the checks below.
                if ((e.KeyCode != Keys.Back) &&
                    (e.KeyCode != Keys.Delete) &&
                    (e.KeyCode != Keys.Tab) &&
                    (e.KeyCode != Keys.Home) &&
                    (e.KeyCode != Keys.End) &&
                    (e.KeyCode != Keys.Capital) &&
                    (e.KeyCode != Keys.CapsLock) &&
                    (e.KeyCode != Keys.F1) &&
                    (e.KeyCode != Keys.F2) &&
                    (e.KeyCode != Keys.F3) &&
                    (e.KeyCode != Keys.F4) &&
                    (e.KeyCode != Keys.F5) &&
                    (e.KeyCode != Keys.F6) &&
                    (e.KeyCode != Keys.F7) &&
                    (e.KeyCode != Keys.F8) &&
                    (e.KeyCode != Keys.F9) &&
                    (e.KeyCode != Keys.F10) &&
                    (e.KeyCode != Keys.F11) &&
                    (e.KeyCode != Keys.F12) &&
                    (e.KeyCode != Keys.Shift) &&
                    (e.KeyCode != Keys.ShiftKey) &&
                    (e.KeyCode != Keys.Control) &&
                    (e.KeyCode != Keys.ControlKey) &&
                    (e.KeyCode != Keys.Alt) &&
                    (e.KeyCode != Keys.Apps))
                {
                    // The Ctrl+V, Ctrl+X and Ctrl+C clipboard shortcuts are left alone. Pasted
                    // text is not filtered by key here; it is validated in `_field_TextChanged`.
                    if ((e.KeyCode != Keys.V || e.Control == false) &&
                    (e.KeyCode != Keys.X || e.Control == false) &&
                    (e.KeyCode != Keys.C || e.Control == false) &&
                    (e.KeyCode != Keys.None || (e.Control == false && e.Alt == false && e.Shift == false)))
                    {

                        if (e.KeyCode == Keys.Return ||
                            e.KeyCode == Keys.Return)
                        {
                            // Suppresses the Return character, which the multiline field would
                            // otherwise insert.
                            _handled = true;
                            if (ValidateText(_field.Text))
                            {
                                // Parse field
                                _value = ConvertTextToValue(_field.Text);
                            }
                            // Re-renders the value even when the text was invalid, so bad input is
                            // replaced by the last good value.
                            UpdateText(false);
                            // Is this control used in onscreen keyboard.
                            // Then press the Form's AcceptButton since there are no visible Ok button.
                            if (ParentForm != null && ParentForm.AcceptButton != null)
                            {
                                // The parent form's accept button is clicked after the value has
                                // been committed, so its handler sees the parsed value.
                                IButtonControl acceptButton = ParentForm.AcceptButton;
                                acceptButton.PerformClick();
                            }
                        }
                        else
                        {

                            // Modifier
                            _isShiftDown = e.Shift;
                            // Validate key
                            if (IsValidCharacter(e.KeyCode) == false)
                                _handled = true;
                        }
                    }
                }
            }
            // Raises the control's own KeyDown so outside subscribers see every key, including the
            // ones filtered above.
            OnKeyDown(e);
        }

        #endregion

        #region SpinnerBase_Enter

        /// <summary>
        /// Handles Enter for both the control and the background text box, so focus always ends in
        /// the editable field.
        /// </summary>
        private void SpinnerBase_Enter( object sender, EventArgs e )
        {
            _field.Focus();
            if ( GotFocusEvent != null )
                GotFocusEvent( this, e );
        }
        #endregion

        #region OnSizeChanged

        private void SpinnerBase_SizeChanged(object sender, EventArgs e)
        {
            SetupControls();
        }
        #endregion

        #region OnTextBoxKeyPress

        private void OnTextBoxKeyPress(object sender, KeyPressEventArgs e)
        {
            // Acts on the decision made in KeyDown, then clears it so the next key starts fresh.
            if (_handled)
                e.Handled = true;
            _handled = false;
            OnKeyPress(e);
        }
        #endregion

        #region _field_Enter

        private void _field_Enter(object sender, EventArgs e)
        {
            _field.SelectAll();
        }
        #endregion

        #region _button_MouseDown

        private void _button_MouseDown(object sender, MouseEventArgs e)
        {
            // The first step happens at once on press. The timer then repeats it with shrinking
            // delays: 500 ms first, then 300, 200, 100, and 10 ms from the fifth tick on. The tick
            // advances the index before reading it, so the 400 entry is passed over.
            if (sender == _btnUp)
            {
                IncrementValue();
                _upPressed = true;
            }
            else
            {
                DecrementValue();
                _upPressed = false;
            }
            // Setup time
            if (_timerCount < s_intervals.Length)
                _timer.Interval = s_intervals[_timerCount];
            // Incremented even when already past the table, which keeps the index at or beyond the
            // last entry.
            _timerCount++;
            _timer.Start();
        }
        #endregion

        #region _button_MouseUp

        private void _button_MouseUp(object sender, MouseEventArgs e)
        {
            _timer.Stop();
            // Resetting the count makes the next press start again at the slowest interval.
            _timerCount = 0;
            _field.Focus();
        }
        #endregion

        #region _timer_Tick

        private void _timer_Tick(object sender, EventArgs e)
        {
            // Each tick moves one step further through `s_intervals` before stepping the value, so
            // holding a button speeds up the stepping.
            _timerCount++;
            if (_timerCount < s_intervals.Length)
                _timer.Interval = s_intervals[_timerCount];
            if (_upPressed)
                IncrementValue();
            else
                DecrementValue();
        }
        #endregion

        #region _field_Leave

        private void _field_Leave(object sender, EventArgs e)
        {
            // Parse field
            if (ValidateText(_field.Text))
            {
                // Text within range is committed, and the final `UpdateText` re-renders it in the
                // standard format.
                _value = ConvertTextToValue(_field.Text);
            }
            else if (OutOfBoundsErrorMessageOnLeave && (_valueExceedsMax || _valueLessThanMin))
            {
                // Shows a warning naming the broken bound, then clamps to that bound through the
                // `Value` setter, which also re-renders the text.
                string b = _valueExceedsMax ? RS.CORE_UI_MAXIMUM : RS.CORE_UI_MINIMUM;
                MessageBoxOld.WarningNoParent(RS.CORE_UI_OUT_OF_RANGE(b));
                Value = _valueExceedsMax ? Maximum : Minimum;
                // Focus is restored after a 50 ms delay, once the focus change under way has
                // finished, rather than inside the Leave handler.
                _focusTimer.Start(); 
                // Returning here skips the `UpdateText` below, which the `Value` setter has
                // already done.
                return;
            }
            // Reached when the text was out of range without the warning option, or unparsable.
            // The field then shows the last stored value again.
            UpdateText(false);
        }
        #endregion

        #region _field_TextChanged

        private void _field_TextChanged( object sender, EventArgs e )
        {
            // Parse field
            if ( ValidateText( _field.Text ))
            {
                // Only text that parses and lies within range updates `_value`; other text stays
                // on screen and leaves the value as it was.
                _value = ConvertTextToValue( _field.Text );
            }
            // Raised on every text change, including changes made by `UpdateText` and edits that
            // did not change the value.
            if ( ValueChangedEvent != null )
                ValueChangedEvent( this, e );
        }
        #endregion

        private void _focusTimer_Tick(object sender, EventArgs e)
        {
            // Stopped first so the refocus runs once per start.
            _focusTimer.Stop();
            Select();
            _field.SelectAll();
        }

        private void _field_MouseWheel( object sender, MouseEventArgs e )
        {
            // Moves one step for each wheel event, whatever the size of the delta; a delta of zero
            // changes nothing.
            if ( e.Delta > 0 )
                IncrementValue(); 
            else if ( e.Delta < 0 )
                DecrementValue(); 
        }
    }
}
