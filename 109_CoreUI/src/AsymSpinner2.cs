using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using static Core.Sys.NumberFormats;

namespace Core.UI
{
    public class AsymSpinner2 : UserControl
    {
        public event Spinner2LostFocusEventHandler Spinner2LostFocus;
        public event Spinner2MouseUpEventHandler Spinner2MouseUp;
        public event Spinner2MouseLeaveEventHandler Spinner2MouseLeave;
        public event Spinner2ValueChangedEventHandler Spinner2ValueChanged;
        public event Spinner2KeyUpEventHandler Spinner2KeyUp;
        public event Spinner2MouseDownEventHandler Spinner2MouseDown;

        /// <summary>
        /// Stores the default decrement value for the Decrement property, which is 1.
        /// </summary>
        protected const int DEFAULT_DECREMENT_VALUE = 1;

        /// <summary>
        /// Stores the default increment value for the Increment property, which is 5.
        /// </summary>
        protected const int DEFAULT_INCREMENT_VALUE = 5;

        /// <summary>
        /// Stores the default max length value for the MaxLength property, which is 3.
        /// </summary>
        protected const int DEFAULT_MAX_LENGTH_VALUE = 3;

        /// <summary>
        /// Stores the default max value for the MaxValue property, which is 100.
        /// </summary>
        protected const int DEFAULT_MAX_VALUE = 100;

        /// <summary>
        /// Stores the default min value for the MinValue property, which is 0.
        /// </summary>
        protected const int DEFAULT_MIN_VALUE = 0;

        /// <summary>
        /// Stores the default width value for the Size property, which is 48.
        /// </summary>
        protected const int DEFAULT_WIDTH_VALUE = 48;

        private const int MAX_LENGTH_WITHOUT_A_COMMA = 3;

        /// <summary>
        /// Stores the size for the height of the AsymSpinner2 control which is 23. Because of the height restrictions
        /// that come with the Buttons the height of the AsymSpinner2 that has this height will be the only height that
        /// is supported.
        /// </summary>
        protected const int RESTRICTED_HEIGHT_VALUE = 23;

        private int _currentNumberOfCommas;
        protected bool _handled;
        protected int _minValue;
        protected bool _mouseDown;
        private int _numberOfCommasAdded;
        protected bool _showZero;
        protected Size _size;
        protected int _timerIntervalCounter;
        protected bool _upButtonPressed;
        private bool _useCommas;
        protected int _value;

        #region "Constructor"
        /// <summary>
        /// Initialize and set all necessary properties and delegates.
        /// </summary>
        public AsymSpinner2() {
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            InitializeComponent();

            _textBox.LostFocus += MyTextBoxLostFocus;
            _textBox.GotFocus += MyTextBoxGotFocus;
            _textBox.KeyDown += MyTextBoxKeyDown;
            _textBox.KeyPress += MyTextBoxKeyPress;
            _textBox.KeyUp += MyTextBoxKeyUp;
            _textBox.TextChanged += MyTextBoxTextChanged;
            _upButton.MouseDown += MyUpButtonMouseDown;
            _upButton.MouseUp += MyUpButtonMouseUp;
            _upButton.MouseLeave += MyUpButtonMouseLeave;
            _upButton.MouseMove += MyUpButtonMouseMove;
            _downButton.MouseDown += MyDownButtonMouseDown;
            _downButton.MouseUp += MyDownButtonMouseUp;
            _downButton.MouseLeave += MyDownButtonMouseLeave;
            _downButton.MouseMove += MyDownButtonMouseMove;
            _upButton.GotFocus += MyUpButtonGotFocus;
            _downButton.GotFocus += MyDownButtonGotFocus;

            _timerIntervalCounter = 0;
            Size = new Size(DEFAULT_WIDTH_VALUE, RESTRICTED_HEIGHT_VALUE);
            // Auto-repeat delays in milliseconds, in the order they are used while a button is
            // held. The last entry sets the fastest, steady rate. Changing the count or order
            // changes how quickly holding a button speeds up.
            _timerIntervals.Add(500);
            _timerIntervals.Add(400);
            _timerIntervals.Add(300);
            _timerIntervals.Add(200);
            _timerIntervals.Add(200);
            _timerIntervals.Add(10);
        }
        #endregion
        #region "Delegates and On Events"
        private void MyTextBoxLostFocus(object sender, EventArgs e) {
            OnSpinLostFocus(sender, e);
        }

        private void MyTextBoxGotFocus(object sender, EventArgs e) {
            OnSpinGotFocus(sender, e);
        }

        private void MyTextBoxKeyDown(object sender, KeyEventArgs ke) {
            OnSpinKeyDown(sender, ke);
        }

        private void MyTextBoxKeyPress(object sender, KeyPressEventArgs kpe) {
            OnSpinKeyPress(sender, kpe);
        }

        private void MyTextBoxKeyUp(object sender, KeyEventArgs ke) {
            OnSpinKeyUp(sender, ke);
        }

        private void MyTextBoxTextChanged(object sender, EventArgs e) {
            OnSpinTextChanged(sender, e);
        }

        private void MyUpButtonMouseDown(object sender, MouseEventArgs me) {
            OnSpinUpButtonMouseDown(sender, me);
        }

        private void MyUpButtonMouseUp(object sender, MouseEventArgs me) {
            OnSpinUpButtonMouseUp(sender, me);
        }

        private void MyUpButtonMouseLeave(object sender, EventArgs e) {
            OnSpinUpButtonMouseLeave(sender, e);
        }

        /// <summary>
        /// While a button is held it keeps receiving mouse moves even outside its bounds, so a move
        /// outside is treated as leaving. That stops the auto-repeat when the pointer is dragged
        /// off the button.
        /// </summary>
        private void MyUpButtonMouseMove(object sender, MouseEventArgs e) {
            if (!MouseOverUpButton(e))
                OnSpinUpButtonMouseLeave(sender, e);
        }

        /// <summary>
        /// While a button is held it keeps receiving mouse moves even outside its bounds, so a move
        /// outside is treated as leaving. That stops the auto-repeat when the pointer is dragged
        /// off the button.
        /// </summary>
        private void MyDownButtonMouseMove(object sender, MouseEventArgs e) {
            if (!MouseOverDownButton(e))
                OnSpinDownButtonMouseLeave(sender, e);
        }

        private void MyDownButtonMouseDown(object sender, MouseEventArgs me) {
            OnSpinDownButtonMouseDown(sender, me);
        }

        private void MyDownButtonMouseUp(object sender, MouseEventArgs me) {
            OnSpinDownButtonMouseUp(sender, me);
        }

        private void MyDownButtonMouseLeave(object sender, EventArgs e) {
            OnSpinDownButtonMouseLeave(sender, e);
        }

        private void MyUpButtonGotFocus(object sender, EventArgs e) {
            OnSpinUpButtonGotFocus(sender, e);
        }

        private void MyDownButtonGotFocus(object sender, EventArgs e) {
            OnSpinDownButtonGotFocus(sender, e);
        }

        /// <summary>
        /// The designer attaches this handler to the timer's Tick, so the repeat logic lives in
        /// OnSpinTimerTick.
        /// </summary>
        private void _timer_Tick(object sender, EventArgs e) {
            OnSpinTimerTick(sender, e);
        }

        /// <summary>
        /// Responds to the LostFocus event. Treats the text box, and if the text is valid,
        /// it will update the Value and raises the Spinner2ValueChanged Event and continues
        /// and raises the Spinner2LostFocus Event.
        /// </summary>
        /// <param name="sender">The control instance that raised this event.</param>
        /// <param name="e">The event data.</param>
        protected virtual void OnSpinLostFocus(object sender, EventArgs e) {
            string txt = _textBox.Text;
            if (txt.Length > 0) {
                if (UseCommas)
                    txt = RemoveCommas(txt);
                int val;
                // Unparseable text, including a number too large for an int, is reset to MinValue
                // before the host is told focus was lost.
                if (!int.TryParse(txt, out val)) {
                    _textBox.Text = _minValue.ToString();
                    val = _minValue;
                }
                // If the value entered into the textbox is zero We will check to see if the control should
                // show the value of zero (the user would want to use a + - mode with this control)
                if (val == 0) {
                    // If we do not want the control to show zero then we will display nothing in the textbox.
                    if (_showZero == false)
                        _textBox.Text = "";
                }
            }

            // Focus moving to the plus or minus button is not reported as losing focus. Those
            // buttons hand focus straight back to the text box.
            if (!_downButton.Focused && !_upButton.Focused)
                OnSpinner2LostFocus();
        }

        /// <summary>
        /// Raises the Spinner2LostFocus Event.
        /// </summary>
        protected virtual void OnSpinner2LostFocus() {
            var handler = Spinner2LostFocus;
            if (handler != null)
                handler(this, new EventArgs());
        }

        /// <summary>
        /// Responds to the GotFocus event. Makes the text in the textbox highlighted.
        /// </summary>
        /// <param name="sender">The control instance that raised this event.</param>
        /// <param name="e">The event data.</param>
        protected virtual void OnSpinGotFocus(object sender, EventArgs e) {
            // Selecting all on focus makes the next digit typed replace the whole value, because
            // UpdateText removes the selection first.
            _textBox.SelectAll();
            OnGotFocus(e);
        }

        /// <summary>
        /// Responds to the KeyDown Event. Does the following key commands:
        /// Increments the value if the up key is pressed in the textbox.
        /// Decrements if the down key is pressed in the textbox.
        /// If the backspace key is pressed, this will set _handled to true.
        /// If the update key is pressed, this will set _handled to true and the handled key press
        /// will be set to true.
        /// If the right key is pressed, this will set _handled to true.
        /// If any of these keys pressed are numeric, this calls UpdateText.
        /// </summary>
        /// <param name="sender">The control instance that raised this event.</param>
        /// <param name="ke">The event data.</param>
        protected virtual void OnSpinKeyDown(object sender, KeyEventArgs ke) {
            // By default the KeyPress that follows is swallowed, so the text box never inserts a
            // character on its own. Digits are inserted by UpdateText instead, so MaxLength,
            // MaxValue and the separators are applied. Any other character key is dropped.
            _handled = true;

            switch (ke.KeyCode) {
                case Keys.Up:
                    IncrementValue();
                    break;
                case Keys.Down:
                    DecrementValue();
                    break;
                case Keys.Back:
                    // Without separators, backspace is left to the text box. With separators the
                    // KeyPress is swallowed, because the text box removes the character on the
                    // backspace KeyPress, and HandleBackSpaceForCommas does the edit and
                    // reformats.
                    _handled = false;
                    if (UseCommas) {
                        _handled = true;
                        HandleBackSpaceForCommas();
                    }
                    break;
                case Keys.Delete:
                    // Delete is processed by the text box on key down rather than on KeyPress, so
                    // with separators ke.Handled must also be set to stop the built-in delete
                    // before HandleDeleteForCommas rewrites the text.
                    _handled = false;
                    if (UseCommas) {
                        _handled = true;
                        ke.Handled = true;
                        HandleDeleteForCommas();
                    }
                    break;
                case Keys.Right:
                    break;
            }

            // If a numeric key was pressed.
            if (IsKeyNumeric(ke))
                UpdateText(ke);
        }

        /// <summary>
        /// Responds to the KeyPress Event. Sets the handled to true when the _handled
        /// variable is true.
        /// </summary>
        /// <param name="sender">The control instance that raised this event.</param>
        /// <param name="kpe">The event data.</param>
        protected virtual void OnSpinKeyPress(object sender, KeyPressEventArgs kpe) {
            if (_handled)
                kpe.Handled = true;
        }

        /// <summary>
        /// Responds to the KeyUp event. If the updated text is different from the value,
        /// it will raise the Spinner2ValueChange event.
        /// </summary>
        /// <param name="sender">The control instance that raised this event.</param>
        /// <param name="ke">The event data.</param>
        protected virtual void OnSpinKeyUp(object sender, KeyEventArgs ke) {
            if (_textBox.Text.Length > 0) {
                string txt = _textBox.Text;
                if (UseCommas)
                    txt = RemoveCommas(txt);
                int val;
                // If text can't be parsed then return.
                if (!int.TryParse(txt, out val)) {
                    _textBox.Text = _minValue.ToString();
                    return;
                }

                // If the value is different, then raise ValueChange event.
                if (Value != val)
                    OnSpinner2ValueChange();
            }

            OnSpinner2KeyUp();
        }

        /// <summary>
        /// Responds to the TextChanged event. Updates the Value and raises the
        /// Spinner2ValueChange event.
        /// </summary>
        /// <param name="sender">The control instance that raised this event.</param>
        /// <param name="e">The event data.</param>
        protected virtual void OnSpinTextChanged(object sender, EventArgs e) {
            // Update _value when the text is updated.
            if (_textBox.Text.Length > 0) {
                string txt = _textBox.Text;
                // Read the separator count recorded by UpdateText before this change, used to work
                // out how many separators are new.
                int numCommas = 0;
                if (UseCommas) {
                    numCommas = GetCurrentNumberOfCommas();
                    txt = RemoveCommas(txt);
                }
                int val;
                // If text can't be parsed then return.
                if (!int.TryParse(txt, out val)) {
                    // Text that is not a whole number, including one too large for an int, is
                    // replaced with MinValue. The assignment runs this handler again with the new
                    // text before the event below is raised.
                    _textBox.Text = _minValue.ToString();
                    _value = _minValue;
                    // Raise ValueChanged event.
                    OnSpinner2ValueChange();
                    return;
                }

                _value = val;

                // Only want to add commas when view model specifies to.
                if (UseCommas) {
                    // Reformatting rebuilds the digits into groups of three from the right, for
                    // example "1234567" becomes "1,234,567" with two separators added. Setting the
                    // text here runs this handler again, which then finds the text already
                    // formatted.
                    NumberOfCommasAdded = 0;
                    var currText = _textBox.Text;
                    // Text of three characters or fewer never needs a separator, so it is left as
                    // typed.
                    if (currText.Length > MAX_LENGTH_WITHOUT_A_COMMA) {
                        var newText = "";
                        currText = currText.Replace(_thousandsSep, "");
                        while (currText.Length > MAX_LENGTH_WITHOUT_A_COMMA) {
                            NumberOfCommasAdded++;
                            int len = currText.Length - MAX_LENGTH_WITHOUT_A_COMMA;
                            var temp = currText.Substring(len);
                            newText = newText.Insert(0, temp);
                            //insert comma
                            newText = newText.Insert(0, _thousandsSep);
                            currText = currText.Substring(0, currText.Length - MAX_LENGTH_WITHOUT_A_COMMA);
                        }
                        newText = newText.Insert(0, currText);
                        int commasAdded = NumberOfCommasAdded;
                        _textBox.Text = newText;
                        NumberOfCommasAdded = commasAdded;
                        // Only separators beyond those the text already had count as added, so the
                        // caret in UpdateText moves only for the new ones.
                        if (NumberOfCommasAdded > 0) {
                            if (NumberOfCommasAdded > numCommas) {
                                NumberOfCommasAdded = NumberOfCommasAdded - numCommas;
                            }
                            else {
                                NumberOfCommasAdded = 0;
                            }
                        }
                    }
                }
            }
            else if (_textBox.Text.Length == 0) {
                // An empty box counts as zero, matching what the Value setter shows for zero when
                // ShowZero is false.
                _value = 0;
            }
            OnSpinner2ValueChange();
        }

        /// <summary>
        /// Responds to the MouseDown Event. Updates the values _mouseDown,
        /// _upButtonPressed, _timerIntervalCounter, _timer.Interval, starts the _timer.
        /// </summary>
        /// <param name="sender">The control instance that raised this event.</param>
        /// <param name="me">The event data.</param>
        protected virtual void OnSpinUpButtonMouseDown(object sender, MouseEventArgs me) {
            OnSpinner2MouseDown();
            _mouseDown = true;
            _upButtonPressed = true;
            // Each press restarts the speed-up from the slowest delay, and the first step is
            // applied at once so a single click always moves the value.
            _timerIntervalCounter = 0;
            _timer.Interval = _timerIntervals[_timerIntervalCounter];
            _timerIntervalCounter++;
            IncrementValue();
            _timer.Start();
        }

        /// <summary>
        /// Responds to the MouseUp event. Stops Timer, sets _mouseDown to false, raises the 
        /// Spinner2MouseUp event.
        /// </summary>
        /// <param name="sender">The control instance that raised this event.</param>
        /// <param name="me">The event data.</param>
        protected virtual void OnSpinUpButtonMouseUp(object sender, MouseEventArgs me) {
            _mouseDown = false;
            _timer.Stop();
            OnSpinner2MouseUp();
        }

        /// <summary>
        /// Responds to the MouseLeave event. Stops Timer, sets _mouseDown to false, raises 
        /// the Spinner2MouseLeave event.
        /// </summary>
        /// <param name="sender">The control instance that raised this event.</param>
        /// <param name="e">The event data.</param>
        protected virtual void OnSpinUpButtonMouseLeave(object sender, EventArgs e) {
            _mouseDown = false;
            _timer.Stop();
            OnSpinner2MouseLeave();
        }

        /// <summary>
        /// Resonds to the MouseDown event. Updates the values _mouseDown,
        /// _upButtonPressed, _timerIntervalCounter, _timer.Interval, starts the _timer.
        /// </summary>
        /// <param name="sender">The control instance that raised this event.</param>
        /// <param name="me">The event data.</param>
        protected virtual void OnSpinDownButtonMouseDown(object sender, MouseEventArgs me) {
            OnSpinner2MouseDown();
            _mouseDown = true;
            _upButtonPressed = false;
            // Each press restarts the speed-up from the slowest delay, and the first step is
            // applied at once so a single click always moves the value.
            _timerIntervalCounter = 0;
            _timer.Interval = _timerIntervals[_timerIntervalCounter];
            _timerIntervalCounter++;
            DecrementValue();
            _timer.Start();
        }

        /// <summary>
        /// Responds to the MouseUp event. Stops the Timer, sets _mouseDown to false, and raises
        /// the Spinner2MouseUp event.
        /// </summary>
        /// <param name="sender">The control instance that raised this event.</param>
        /// <param name="me">The event data.</param>
        protected virtual void OnSpinDownButtonMouseUp(object sender, MouseEventArgs me) {
            _mouseDown = false;
            _timer.Stop();
            OnSpinner2MouseUp();
        }

        /// <summary>
        /// Responds to the MouseLeave Up event. Stops the Timer, sets _mouseDown to false, and
        /// raises the Spinner2MouseLeave event.
        /// </summary>
        /// <param name="sender">The control instance that raised this event.</param>
        /// <param name="e">The event data.</param>
        protected virtual void OnSpinDownButtonMouseLeave(object sender, EventArgs e) {
            _mouseDown = false;
            _timer.Stop();
            OnSpinner2MouseLeave();
        }

        /// <summary>
        /// Responds to the GotFocus event. Focuses the included textbox.
        /// </summary>
        /// <param name="sender">The control instance that raised this event.</param>
        /// <param name="e">The event data.</param>
        protected virtual void OnSpinUpButtonGotFocus(object sender, EventArgs e) {
            // The buttons take no tab stop and pass focus straight to the text box, so keyboard
            // entry continues after a click.
            _textBox.Focus();
        }

        /// <summary>
        /// Responds to the Got Focus event. Focuses the included textbox.
        /// </summary>
        /// <param name="sender">The control instance that raised this event.</param>
        /// <param name="e">The event data.</param>
        protected virtual void OnSpinDownButtonGotFocus(object sender, EventArgs e) {
            _textBox.Focus();
        }

        /// <summary>
        /// Responds to the Tick event. If the upbutton is being pressed it will increment 
        /// the value, if down button is being pressed it will decrement the value.
        /// </summary>
        /// <param name="sender">The control instance that raised this event.</param>
        /// <param name="e">The event data.</param>
        protected virtual void OnSpinTimerTick(object sender, EventArgs e) {
            // The timer can still tick after a button is released, so the repeat only runs while
            // _mouseDown is true. The counter moves on before the lookup, so after the 500 ms
            // first delay the gaps are 300, 200, 200, then 10 ms for as long as the button is
            // held, because the last list entry is never replaced.
            if (_mouseDown) {
                _timerIntervalCounter++;
                if (_timerIntervalCounter < _timerIntervals.Count)
                    _timer.Interval = _timerIntervals[_timerIntervalCounter];
                if (_upButtonPressed) {
                    IncrementValue();
                }
                else {
                    DecrementValue();
                }
            }
        }

        /// <summary>
        /// Raises the Spinner2MouseUp event.
        /// </summary>
        protected virtual void OnSpinner2MouseUp() {
            var handler = Spinner2MouseUp;
            if (handler != null)
                handler(this, new EventArgs());
        }

        /// <summary>
        /// Raises the Spinner2MouseLeave event.
        /// </summary>
        protected virtual void OnSpinner2MouseLeave() {
            var handler = Spinner2MouseLeave;
            if (handler != null)
                handler(this, new EventArgs());
        }

        /// <summary>
        /// Raises the Spinner2ValueChanged event.
        /// </summary>
        protected virtual void OnSpinner2ValueChange() {
            var handler = Spinner2ValueChanged;
            if (handler != null)
                handler(this, new EventArgs());
        }

        /// <summary>
        /// Raises the Spinner2KeyUp event.
        /// </summary>
        protected virtual void OnSpinner2KeyUp() {
            var handler = Spinner2KeyUp;
            if (handler != null)
                handler(this, new EventArgs());
        }

        /// <summary>
        /// Raises the Spinner2MouseDown event.
        /// </summary>
        protected virtual void OnSpinner2MouseDown() {
            var handler = Spinner2MouseDown;
            if (handler != null)
                handler(this, new EventArgs());
        }

        /// <summary>
        /// Responds to the Leave Enter to determine if the text entered falls within 
        /// the the minimumvalue and maximum value.  If not, then we reset the control.  
        /// </summary>
        /// <param name="e">The event data.</param>
        protected override void OnLeave(EventArgs e) {
            // Only values below MinValue are corrected when focus leaves. Values above MaxValue
            // are blocked while typing and by the plus button instead.
            if (_value < MinValue)
                Value = MinValue;
            base.OnLeave(e);
        }

        #endregion

        #region "Properties"
        [System.ComponentModel.DefaultValue(DEFAULT_INCREMENT_VALUE)]
        public int Increment {
            get { return _increment; }
            set { _increment = value; }
        }

        [System.ComponentModel.DefaultValue(false)]
        public bool ShowZero {
            get { return _showZero; }
            set { _showZero = value; }
        }

        [System.ComponentModel.DefaultValue(DEFAULT_DECREMENT_VALUE)]
        public int Decrement {
            get { return _decrement; }
            set { _decrement = value; }
        }

        [System.ComponentModel.DefaultValue(DEFAULT_MAX_VALUE)]
        public int MaxValue {
            get { return _maxValue; }
            set { _maxValue = value; }
        }

        [System.ComponentModel.DefaultValue(DEFAULT_MIN_VALUE)]
        public int MinValue {
            get { return _minValue; }
            set { _minValue = value; }
        }
        private int NumberOfCommasAdded {
            get { return _numberOfCommasAdded; }
            set { _numberOfCommasAdded = value; }
        }
        [System.ComponentModel.DefaultValue(false)]
        public bool UseCommas {
            get { return _useCommas; }
            set { _useCommas = value; }
        }

        /// <summary>
        /// This will return whatever the minimum value is if the value
        /// in the textbox of the spinner is less than the minimum value.
        /// </summary>
        [System.ComponentModel.DefaultValue(DEFAULT_MIN_VALUE)]
        public int Value {
            // Values below MinValue read as MinValue, but the stored value and the displayed text
            // are left unchanged.
            get { return _value >= _minValue ? _value : _minValue; }
            set {
                // The setter does not clamp to MinValue or MaxValue. It writes plain digits, and
                // the separators are added by the TextChanged handler that follows.
                _value = value;

                // If the text is not zero display it.
                if (_value != 0)
                    _textBox.Text = _value.ToString();
                else if (_value == 0) {
                    // If the text is zero and we don't want to show it, display nothing.
                    // Otherwise, display the value regardless.
                    if (!_showZero)
                        _textBox.Text = "";
                    else
                        _textBox.Text = _value.ToString();
                }
            }
        }

        [System.ComponentModel.DefaultValue(DEFAULT_MAX_LENGTH_VALUE)]
        public int MaxLength {
            get { return _maxLength; }
            set { _maxLength = value; }
        }

        /// <summary>
        /// Overridden to set the internal _size field, and to set the Width field from the Size property.
        /// </summary>
        public new Size Size {
            get { return _size; }
            set {
                // The control supports only one height because of the button layout, so any
                // requested height is replaced by 23 and only the width is used.
                _size = value;
                Width = _size.Width;
                _size.Height = RESTRICTED_HEIGHT_VALUE;
                Height = RESTRICTED_HEIGHT_VALUE; // repeated to catch a bug that doesn't get changed otherwise
                Height = RESTRICTED_HEIGHT_VALUE; // repeated to catch a bug that doesn't get changed otherwise
            }
        }

        /// <summary>
        /// Overridden to get and set the text of the textbox.
        /// </summary>
        public override string Text {
            get { return _textBox.Text; }
            set { _textBox.Text = value; }
        }

        /// <summary>
        /// The horizontal alignment of the text.
        /// </summary>
        [System.ComponentModel.Description("The horizontal alignment of the text")]
        [System.ComponentModel.DefaultValue(HorizontalAlignment.Left)]
        public HorizontalAlignment TextAlign {
            get { return _textBox.TextAlign; }
            set { _textBox.TextAlign = value; }
        }
        #endregion

        /// <summary>
        /// Increments the Value property of the AsymSpinner2 control by Increment and figures out
        /// how to set the text.
        /// </summary>
        protected virtual void IncrementValue() {
            string txt = _textBox.Text;
            var val = 0;
            // An empty box counts as zero, and unparseable text restarts from MinValue before the
            // step is added.
            if (txt.Length > 0) {
                if (UseCommas)
                    txt = RemoveCommas(txt);
                if (!int.TryParse(txt, out val)) {
                    _textBox.Text = _minValue.ToString();
                    val = _minValue;
                }
            }
            else if (txt.Length == 0) {
                val = 0;
            }
            // The result is kept within MinValue and MaxValue, for example 98 with an Increment of
            // 5 and a MaxValue of 100 gives 100.
            var newVal = val + Increment;
            if (newVal > MaxValue)
                newVal = MaxValue;
            if (newVal < MinValue)
                newVal = MinValue;
            _textBox.Text = (newVal).ToString();
        }

        /// <summary>
        /// Decrements the Value property of the AsymSpinner2 control by Decrement and figures out
        /// how to set the text.
        /// </summary>
        protected virtual void DecrementValue() {
            string txt = _textBox.Text;
            var val = 0;
            if (txt.Length > 0) {
                if (UseCommas)
                    txt = RemoveCommas(txt);
                // Unparseable text is reset to MinValue and no step is taken.
                if (!int.TryParse(txt, out val)) {
                    _textBox.Text = _minValue.ToString();
                    return;
                }
            }
            else if (txt.Length == 0) {
                val = 0;
            }
            // Only the lower limit is applied here, for example 3 with a Decrement of 5 and a
            // MinValue of 0 gives 0.
            var newVal = val - Decrement;
            if (newVal < MinValue)
                newVal = MinValue;
            _textBox.Text = (newVal).ToString();
        }

        /// <summary>
        /// Returns whether or not the key pressed is numeric, according
        /// to a numeric keypad or the number keys above the alphabet keys.
        /// </summary>
        /// <param name="ke">The KeyEventArgs of the key that was pressed.</param>
        /// <returns>Whether or not the key pressed was numeric.</returns>
        protected static bool IsKeyNumeric(KeyEventArgs ke) {
            var k = ke.KeyCode;
            return k == Keys.D0 || k == Keys.D1 || k == Keys.D2 || k == Keys.D3 || k == Keys.D4 || k == Keys.D5 ||
                   k == Keys.D6 || k == Keys.D7 || k == Keys.D8 || k == Keys.D9 || k == Keys.NumPad0 || k == Keys.NumPad1 ||
                   k == Keys.NumPad2 || k == Keys.NumPad3 || k == Keys.NumPad4 || k == Keys.NumPad5 || k == Keys.NumPad6 ||
                   k == Keys.NumPad7 || k == Keys.NumPad8 || k == Keys.NumPad9;
        }

        /// <summary>
        /// Updates the text based on what is typed, substituting in the new text.
        /// </summary>
        /// <param name="ke">The KeyEventArgs of the key that was pressed.</param>
        protected virtual void UpdateText(KeyEventArgs ke) {
            // MaxLength counts the characters shown, separators included, and a value of zero or
            // less means no limit. A digit is still accepted at full length when it replaces
            // selected text.
            if (MaxLength <= 0 || _textBox.Text.Length < MaxLength || _textBox.SelectionLength > 0) {
                int storedSelectionStartIndex = _textBox.SelectionStart;
                int storedSelectionLength = _textBox.SelectionLength;
                // The selected text is removed first, so the digit replaces it. If the caret ends
                // up at the end, the digit is appended.
                _textBox.Text = _textBox.Text.Remove(storedSelectionStartIndex, storedSelectionLength);
                string storedText = _textBox.Text;
                // Only digit keys reach here, so the empty default in GetKeyText is not used from
                // this path.
                string keyText = GetKeyText(ke);
                string newText;
                if (storedSelectionStartIndex >= 0 && storedSelectionStartIndex < storedText.Length) {
                    newText = storedText.Insert(storedSelectionStartIndex, keyText);
                }
                else {
                    newText = storedText + keyText;
                }
                if (UseCommas) {
                    // Records how many separators the text needs before the new digit is added.
                    // OnSpinTextChanged compares against this to find how many new separators
                    // appear ahead of the caret.
                    SetCurrentNumberOfCommas(storedText);
                }
                // IsNewTextValid also sets Value, which rewrites the text and runs
                // OnSpinTextChanged, so the text is set again here with the typed digit in place.
                if (IsNewTextValid(newText)) {
                    _textBox.Text = newText;
                    if (!UseCommas)
                        _textBox.SelectionStart = storedSelectionStartIndex + 1;
                    else
                        _textBox.SelectionStart = storedSelectionStartIndex + 1 + NumberOfCommasAdded;
                }
                else {
                    // A rejected digit restores the text as it was after the selection was
                    // removed, so selected text is still deleted.
                    _textBox.Text = storedText;
                }
            }
        }

        /// <summary>
        /// Determines whether the new text is valid or not.
        /// </summary>
        /// <param name="text">The new text.</param>
        /// <returns>If the new text is valid or not.</returns>
        protected virtual bool IsNewTextValid(string text) {
            // Only the upper limit is checked here, so a partial entry below MinValue can be typed
            // digit by digit. OnLeave raises it to MinValue when focus leaves.
            if (UseCommas)
                text = RemoveCommas(text);
            int num;
            if (!int.TryParse(text, out num)) {
                return false;
            }
            if (num > MaxValue) {
                return false;
            }
            // Side effect: a valid entry is stored and redisplayed through the Value setter before
            // the caller sets the final text.
            Value = num;
            return true;
        }

        /// <summary>
        /// Gets the key entered.
        /// </summary>
        /// <param name="ke">The KeyEventArgs of the key that was pressed.</param>
        /// <returns>The text representation of the key pressed.</returns>
        protected virtual string GetKeyText(KeyEventArgs ke) {
            switch (ke.KeyCode) {
                case Keys.D0:
                case Keys.NumPad0:
                    return "0";
                case Keys.D1:
                case Keys.NumPad1:
                    return "1";
                case Keys.D2:
                case Keys.NumPad2:
                    return "2";
                case Keys.D3:
                case Keys.NumPad3:
                    return "3";
                case Keys.D4:
                case Keys.NumPad4:
                    return "4";
                case Keys.D5:
                case Keys.NumPad5:
                    return "5";
                case Keys.D6:
                case Keys.NumPad6:
                    return "6";
                case Keys.D7:
                case Keys.NumPad7:
                    return "7";
                case Keys.D8:
                case Keys.NumPad8:
                    return "8";
                case Keys.D9:
                case Keys.NumPad9:
                    return "9";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Selects All of the text in the textbox.
        /// </summary>
        public virtual void SelectAll() {
            _textBox.SelectAll();
        }

        /// <summary>
        /// Get the number of commas from the formatted text
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private int GetCommaCount(string text) {
            //get the number of commas in the text field before the change;
            int numCommas = 0;
            var ch = _thousandsSep;
            var chArrComma = ch.ToCharArray();
            var chArrText = text.ToCharArray();
            var chArrTextLength = chArrText.Length;
            for (int i = 0; i < chArrTextLength; i++) {
                // Only the first character of the group separator is counted.
                if (chArrText[i] == chArrComma[0]) {
                    numCommas++;
                }
            }
            return numCommas;
        }

        private int GetCurrentNumberOfCommas() {
            return _currentNumberOfCommas;
        }

        /// <summary>
        /// Handles formatting the comma count after using the backspace key.
        /// </summary>
        private void HandleBackSpaceForCommas() {
            int selectionStart = _textBox.SelectionStart;
            int selectionLength = _textBox.SelectionLength;
            // nothing is highlighted
            if (selectionLength == 0) {
                // At the start of the text there is nothing to the left to remove, and the key
                // press is swallowed.
                if (_textBox.SelectionStart != 0) {
                    int selectionStartToUse = _textBox.SelectionStart;
                    selectionStartToUse--;
                    // When the caret sits just after a separator, the digit before the separator
                    // is removed instead, for example "1,234" with the caret at 2 removes the "1".
                    if (SelectionStartIsRightOfComma(_textBox.SelectionStart, _textBox.Text)) {
                        selectionStartToUse--;
                    }
                    var text = _textBox.Text;
                    var textWithBackspace = text.Remove(selectionStartToUse, 1);

                    //get the number of commas in the text field before the change;
                    int numCommas = GetCommaCount(textWithBackspace);

                    int numCommasAdded = 0;
                    //strip all commas
                    textWithBackspace = RemoveCommas(textWithBackspace);
                    //add commas in
                    var formattedNumber = "";
                    while (textWithBackspace.Length > MAX_LENGTH_WITHOUT_A_COMMA) {
                        numCommasAdded++;
                        int len = textWithBackspace.Length - MAX_LENGTH_WITHOUT_A_COMMA;
                        var temp = textWithBackspace.Substring(len);
                        formattedNumber = formattedNumber.Insert(0, temp);
                        //insert comma
                        formattedNumber = formattedNumber.Insert(0, _thousandsSep);
                        textWithBackspace = textWithBackspace.Substring(0, textWithBackspace.Length - MAX_LENGTH_WITHOUT_A_COMMA);
                    }
                    formattedNumber = formattedNumber.Insert(0, textWithBackspace);

                    //if we added commas then we need to figure out what the cursor position should be
                    if (numCommas > numCommasAdded) {
                        int numCommasDif = numCommas - numCommasAdded;
                        selectionStartToUse = selectionStartToUse - numCommasDif;
                    }

                    //check to make sure that the cursor position is not negative
                    if (selectionStartToUse < 0) {
                        selectionStartToUse = 0;
                    }

                    _textBox.Text = formattedNumber;
                    _textBox.SelectionStart = selectionStartToUse;
                }
            }
            else if (selectionLength > 0) {
                //something is highlighted
                string text = _textBox.Text;
                // The caret position is worked out from the digits left of the selection, because
                // the separators are rebuilt after the removal.
                string leftPortionOfString = _textBox.Text.Substring(0, selectionStart);
                leftPortionOfString = RemoveCommas(leftPortionOfString);
                //before handling the backspace for highlighted text, there is not anything between currentStartPosition and currentStartPosition+highlightedLength
                string textWithBackspace = text.Remove(selectionStart, selectionLength);

                //strip all commas
                textWithBackspace = RemoveCommas(textWithBackspace);

                int lengthOfLeft = leftPortionOfString.Length;
                int lengthOfTotal = textWithBackspace.Length;
                int findNumCommas = 0;
                // Counts the group boundaries that fall left of the caret, starting from the right
                // of the remaining digits. For example, with 7 digits left and 4 of them before
                // the caret, the boundaries are after digits 4 and 1. Only the one after digit 1
                // is counted, so the caret lands at 5 in "1,234|567".
                while (lengthOfTotal > 0) {
                    lengthOfTotal = lengthOfTotal - 3;
                    if (lengthOfLeft > lengthOfTotal && lengthOfTotal > 0) {
                        findNumCommas++;
                    }
                }
                lengthOfLeft = lengthOfLeft + findNumCommas;
                //add comas
                var formattedNumber = "";
                while (textWithBackspace.Length > MAX_LENGTH_WITHOUT_A_COMMA) {
                    int len = textWithBackspace.Length - MAX_LENGTH_WITHOUT_A_COMMA;
                    var temp = textWithBackspace.Substring(len);
                    formattedNumber = formattedNumber.Insert(0, temp);
                    //insert comma
                    formattedNumber = formattedNumber.Insert(0, _thousandsSep);
                    textWithBackspace = textWithBackspace.Substring(0, textWithBackspace.Length - MAX_LENGTH_WITHOUT_A_COMMA);
                }
                formattedNumber = formattedNumber.Insert(0, textWithBackspace);
                if (lengthOfLeft < 0) {
                    lengthOfLeft = 0;
                }
                _textBox.Text = formattedNumber;
                _textBox.SelectionStart = lengthOfLeft;
            }
        }

        /// <summary>
        /// Handles formatting the comma count after using the delete key.
        /// </summary>
        private void HandleDeleteForCommas() {
            int selectionStart = _textBox.SelectionStart;
            int selectionLength = _textBox.SelectionLength;
            // if nothing is highlighted
            if (selectionLength == 0) {
                // At the end of the text there is nothing to the right to delete.
                if (_textBox.SelectionStart != _textBox.Text.Length) {
                    int selectionStartToUse = _textBox.SelectionStart;
                    int deleteCharLength = 1;
                    bool isLeftOfComma = false;
                    //there will be an extra character we need to delete
                    if (SelectionStartIsLeftOfComma(_textBox.SelectionStart, _textBox.Text)) {
                        isLeftOfComma = true;
                        deleteCharLength++;
                    }
                    var text = _textBox.Text;

                    var textWithBackspace = text.Remove(selectionStartToUse, deleteCharLength);
                    //get the number of commas in the text field before the change;
                    int numCommas = GetCommaCount(text);
                    int numCommasAdded = 0;
                    //strip all commas
                    textWithBackspace = RemoveCommas(textWithBackspace);
                    //add commas in
                    var formattedNumber = "";
                    while (textWithBackspace.Length > MAX_LENGTH_WITHOUT_A_COMMA) {
                        numCommasAdded++;
                        int len = textWithBackspace.Length - MAX_LENGTH_WITHOUT_A_COMMA;
                        var temp = textWithBackspace.Substring(len);
                        formattedNumber = formattedNumber.Insert(0, temp);
                        //insert comma
                        formattedNumber = formattedNumber.Insert(0, _thousandsSep);
                        textWithBackspace = textWithBackspace.Substring(0, textWithBackspace.Length - MAX_LENGTH_WITHOUT_A_COMMA);
                    }
                    formattedNumber = formattedNumber.Insert(0, textWithBackspace);

                    //if we added commas then we need to figure out what the cursor position should be
                    if (numCommas > numCommasAdded) {
                        int numCommasDif = numCommas - numCommasAdded;
                        selectionStartToUse = selectionStartToUse - numCommasDif;
                    }
                    // Keeps the caret after the digit that was to the left of the removed
                    // separator.
                    if (isLeftOfComma) {
                        selectionStartToUse = selectionStartToUse + 1;
                    }

                    //check to make sure that the cursor position is not negative
                    if (selectionStartToUse < 0) {
                        selectionStartToUse = 0;
                    }
                    _textBox.Text = formattedNumber;
                    _textBox.SelectionStart = selectionStartToUse;
                }
            }
            else if (selectionLength > 0) {
                //something is highlighted
                string text = _textBox.Text;
                // Same caret calculation as for a selected backspace: digits left of the
                // selection, plus the group boundaries that fall before them.
                string leftPortionOfString = _textBox.Text.Substring(0, selectionStart);
                leftPortionOfString = RemoveCommas(leftPortionOfString);
                //before handling the delete for highlighted text, there is not anything between currentStartPosition and currentStartPosition+highlightedLength
                string textWithBackspace = text.Remove(selectionStart, selectionLength);

                //strip all commas
                textWithBackspace = RemoveCommas(textWithBackspace);

                int lengthOfLeft = leftPortionOfString.Length;
                int lengthOfTotal = textWithBackspace.Length;
                int findNumCommas = 0;
                while (lengthOfTotal > 0) {
                    lengthOfTotal = lengthOfTotal - 3;
                    if (lengthOfLeft > lengthOfTotal && lengthOfTotal > 0) {
                        findNumCommas++;
                    }
                }
                lengthOfLeft = lengthOfLeft + findNumCommas;
                //add comas
                var formattedNumber = "";
                while (textWithBackspace.Length > MAX_LENGTH_WITHOUT_A_COMMA) {
                    int len = textWithBackspace.Length - MAX_LENGTH_WITHOUT_A_COMMA;
                    var temp = textWithBackspace.Substring(len);
                    formattedNumber = formattedNumber.Insert(0, temp);
                    //insert comma
                    formattedNumber = formattedNumber.Insert(0, _thousandsSep);
                    textWithBackspace = textWithBackspace.Substring(0, textWithBackspace.Length - MAX_LENGTH_WITHOUT_A_COMMA);
                }
                formattedNumber = formattedNumber.Insert(0, textWithBackspace);
                if (lengthOfLeft < 0) {
                    lengthOfLeft = 0;
                }
                _textBox.Text = formattedNumber;
                _textBox.SelectionStart = lengthOfLeft;
            }
        }

        /// <summary>
        /// MouseOverDownButton checks the mouse's position when a mouse move event is called. It checks
        /// to see if the mouse is within the bounds of the down button.
        /// </summary>
        /// <param name="e">Contains the arguments for the MouseMove event</param>
        /// <returns>Returns true if mouse is within the bounds of the down button otherwise it returns false</returns>
        private bool MouseOverDownButton(MouseEventArgs e) {
            // Get the x and y position of the mouse pointer relative to the down button
            int x = e.X;
            int y = e.Y;
            int width, height;
            width = _downButton.Size.Width;
            height = _downButton.Size.Height;
            // Coordinates are relative to the button, and both edges count as inside.
            if (x >= 0 && x <= width && y >= 0 && y <= height)
                return true;
            return false;
        }

        /// <summary>
        /// MouseOverUpButton checks the mouse's position when a mouse move event is called. It checks
        /// to see if the mouse is within the bounds of the up button.
        /// </summary>
        /// <param name="e">Contains the arguments for the MouseMove event</param>
        /// <returns>Returns true if mouse is within the bounds of the up button otherwise it returns false</returns>
        private bool MouseOverUpButton(MouseEventArgs e) {
            // Get the x and y position of the mouse pointer relative to the up button
            int x = e.X;
            int y = e.Y;
            int width, height;
            width = _upButton.Size.Width;
            height = _upButton.Size.Height;
            // Coordinates are relative to the button, and both edges count as inside.
            if (x >= 0 && x <= width && y >= 0 && y <= height)
                return true;
            return false;
        }

        private string RemoveCommas(string stringWithCommas) {
            var strWithoutCommas = stringWithCommas;
            strWithoutCommas = strWithoutCommas.Replace(_thousandsSep, "");
            return strWithoutCommas;
        }

        /// <summary>
        /// True when the caret index is exactly at a separator, meaning the separator is the next
        /// character to the right.
        /// </summary>
        private bool SelectionStartIsLeftOfComma(int selectionStart, string text) {
            bool retVal = false;
            int index = text.IndexOf(_thousandsSep, 0);
            while (index > -1) {
                if (index == selectionStart) {
                    retVal = true;
                    break;
                }
                index = text.IndexOf(_thousandsSep, index + 1);
            }
            return retVal;
        }

        /// <summary>
        /// True when the separator is the character just before the caret.
        /// </summary>
        private bool SelectionStartIsRightOfComma(int selectionStart, string text) {
            bool retVal = false;
            int index = text.IndexOf(_thousandsSep, 0);
            while (index > -1) {
                if (index + 1 == selectionStart) {
                    retVal = true;
                    break;
                }
                index = text.IndexOf(_thousandsSep, index + 1);
            }
            return retVal;
        }

        private void SetCurrentNumberOfCommas(string text) {
            var temp = text;
            temp = RemoveCommas(temp);
            int commaCount = 0;
            // Number of separators the digits need, one for each full group of three beyond the
            // first, for example 7 digits need 2.
            for (int len = temp.Length; len > 3; len = len - 3) {
                commaCount++;
            }
            _currentNumberOfCommas = commaCount;
        }

        /// <summary>
        /// The background box never keeps focus, so entering it sends focus on to the visible text
        /// box.
        /// </summary>
        private void _backBox_Enter(object sender, EventArgs e) {
            _textBox.Focus();
        }

        /// <summary>
        /// Stores the IncrementBy property for the AsymSpinner2 control.
        /// </summary>
        protected int _increment = DEFAULT_INCREMENT_VALUE;

        /// <summary>
        /// Stores the DecrementBy property for the AsymSpinner2 control.
        /// </summary>
        protected int _decrement = DEFAULT_DECREMENT_VALUE;

        /// <summary>
        /// Stores the MaxLength property for the AsymSpinner2 control.
        /// </summary>
        protected int _maxLength = DEFAULT_MAX_LENGTH_VALUE;

        /// <summary>
        /// Stores the MaxValue property for the AsymSpinner2 control.
        /// </summary>
        protected int _maxValue = DEFAULT_MAX_VALUE;

        /// <summary>
        /// Stores the List<int> _timerIntervals. These Integers specify the intervals after certain
        /// amounts of time the values are incremented and decremented (because when the buttons are being
        /// held down, to have the values being incremented and decremented as fast as the cpu would do, it
        /// would be too fast).
        /// </summary>
        protected List<int> _timerIntervals = new List<int>();

        /// <summary>
        /// The separator is read once when the control is built and then used for inserting,
        /// stripping and counting.
        /// </summary>
        protected readonly string _thousandsSep = NumFmt.NumberGroupSeparator;

        #region "Component Designer Variables"
        /// <summary>
        /// The textbox that shows the text.
        /// </summary>
        protected System.Windows.Forms.TextBox _textBox;

        /// <summary>
        /// The up button
        /// </summary>
        protected ThemableButton _upButton;

        /// <summary>
        /// The down button.
        /// </summary>
        protected ThemableButton _downButton;

        /// <summary>
        /// The timer.
        /// </summary>
        protected System.Windows.Forms.Timer _timer;

        /// <summary>
        /// A textbox that is in the Control's background, so when the text of the textbox
        /// is the same as the background, you won't see it. This fixes a bug that was showing
        /// the background color of the user control when the text didn't elongate far enough.
        /// </summary>
        protected System.Windows.Forms.TextBox _backBox;

        /// <summary>
        /// Being empty, this menu replaces the text box's built-in edit menu on every part of the
        /// control.
        /// </summary>
        private System.Windows.Forms.ContextMenu _blankContextMenu;
        #endregion
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                // The timer is created in components, so it is disposed here along with it.
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this._textBox = new System.Windows.Forms.TextBox();
            this._blankContextMenu = new System.Windows.Forms.ContextMenu();
            this._upButton = new Core.UI.ThemableButton();
            this._downButton = new Core.UI.ThemableButton();
            this._timer = new System.Windows.Forms.Timer(this.components);
            this._backBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // _textBox
            // 
            this._textBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._textBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._textBox.ContextMenu = this._blankContextMenu;
            this._textBox.Location = new System.Drawing.Point(2, 3);
            this._textBox.Name = "_textBox";
            this._textBox.Size = new System.Drawing.Size(27, 17);
            this._textBox.TabIndex = 0;
            // 
            // _upButton
            // 
            this._upButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._upButton.ButtonStyle = DevExpress.XtraEditors.Controls.ButtonPredefines.Plus;
            this._upButton.ContextMenu = this._blankContextMenu;
            this._upButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._upButton.GrayDisabled = true;
            this._upButton.Location = new System.Drawing.Point(30, 2);
            this._upButton.Name = "_upButton";
            this._upButton.Size = new System.Drawing.Size(16, 8);
            this._upButton.TabIndex = 1;
            this._upButton.TabStop = false;
            // 
            // _downButton
            // 
            this._downButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._downButton.ButtonStyle = DevExpress.XtraEditors.Controls.ButtonPredefines.Minus;
            this._downButton.ContextMenu = this._blankContextMenu;
            this._downButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._downButton.GrayDisabled = true;
            this._downButton.Location = new System.Drawing.Point(30, 11);
            this._downButton.Name = "_downButton";
            this._downButton.Size = new System.Drawing.Size(16, 8);
            this._downButton.TabIndex = 2;
            this._downButton.TabStop = false;
            // 
            // _timer
            // 
            this._timer.Interval = 500;
            this._timer.Tick += new System.EventHandler(this._timer_Tick);
            // 
            // _backBox
            // 
            this._backBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._backBox.ContextMenu = this._blankContextMenu;
            this._backBox.ForeColor = System.Drawing.SystemColors.Window;
            this._backBox.Location = new System.Drawing.Point(0, 0);
            this._backBox.Name = "_backBox";
            this._backBox.Size = new System.Drawing.Size(48, 21);
            this._backBox.TabIndex = 3;
            this._backBox.TabStop = false;
            this._backBox.Enter += new System.EventHandler(this._backBox_Enter);
            // 
            // AsymSpinner2
            // 
            this.ContextMenu = this._blankContextMenu;
            this.Controls.Add(this._downButton);
            this.Controls.Add(this._upButton);
            this.Controls.Add(this._textBox);
            this.Controls.Add(this._backBox);
            this.Name = "AsymSpinner2";
            this.Size = new System.Drawing.Size(48, 21);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
