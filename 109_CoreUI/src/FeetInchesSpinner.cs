/*
 * Edits a length as feet-and-inches text beside up and down buttons, storing it as a whole number
 * of inches and exposing it in feet. Keystrokes are filtered and inserted by hand, arrow keys step
 * the value, and leaving or validating the control parses the text back into Value and clamps it.
 * Assigning Value always rewrites the text box through SetTextFromValue, so parsing, stepping and
 * clamping each leave the text reformatted.
 */
namespace Core.UI
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    using Core.Sys;

    public class FeetInchesSpinner : AsymSpinner2
    {
        private const string InchMark = "\"";
        private bool _inchesOnly;
        private bool _resolveToInchesIfTextIsAmbiguous;
        private bool _zeroAllowed;

        #region Methods
        /// <summary>
        /// Reparses the text first so typed edits are not lost, then adds Increment, taken as
        /// inches and converted to feet, and clamps with the feet rule.
        /// </summary>
        protected override void IncrementValue()
        {
            SetValueFromText();
            Value += SysConvert.FeetAndInchesToFeet(
                0,
                Increment
                );
            TestBounds();
        }

        protected override void DecrementValue()
        {
            SetValueFromText();
            Value -= SysConvert.FeetAndInchesToFeet(
                0,
                Decrement
                );
            TestBounds();
        }

        private void TestBounds()
        {
            TestBounds(true);
        }

        /// <summary>
        /// Clamps Value to the range MinValue to MaxValue using SysMath.CompareDoubles. If the text
        /// had no foot marker (isFeet false) and an over-range value divided by 12 still fits, that
        /// value is read as inches instead: with MaxValue 10, a parsed 72 becomes 6, not 10.
        /// </summary>
        private void TestBounds(bool isFeet)
        {
            // Check to see if we are greater then the Max value
            if (SysMath.CompareDoubles(Value, MaxValue) > 0)
            {
                if (!isFeet && Value / 12 <= MaxValue)
                {
                    Value /= 12; // Now the input should change to feet value
                }
                else
                {
                    Value = MaxValue;
                }
            }
            else if (SysMath.CompareDoubles(Value, MinValue) < 0)
            {
                Value = MinValue;
            }
        }

        /// <summary>
        /// Accepts every candidate, so UpdateText always commits the key; real parsing waits for
        /// SetValueFromText.
        /// </summary>
        protected override bool IsNewTextValid(String text)
        {
            return (true);
        }

        /// <summary>
        /// Admits digits, space, an unshifted slash or keypad divide, period, keypad decimal, comma
        /// and the quote key with or without Shift, enough to type text like 5' 6 1/2".
        /// </summary>
        protected static bool IsValidCharacter(KeyEventArgs ke)
        {
            Keys keyCode = ke.KeyCode;
            bool isNumeric = IsKeyNumeric(ke);

            if (!isNumeric &&
                keyCode != Keys.Space &&
                !(keyCode == Keys.OemQuestion && !ke.Shift) &&
                keyCode != Keys.Divide &&
                keyCode != Keys.OemPeriod &&
                keyCode != Keys.Decimal &&
                keyCode != Keys.Oemcomma &&
                keyCode != Keys.OemQuotes
                )
                return (false);
            return (true);
        }

        /// <summary>
        /// Does the edit itself: removes any selection, inserts the key's text at the caret and
        /// moves the caret one place right. Keys are dropped once the text reaches MaxLength (10
        /// from the constructor) unless a selection is being replaced.
        /// </summary>
        protected override void UpdateText(KeyEventArgs ke)
        {
            if (_textBox.Text.Length < MaxLength || _textBox.SelectionLength > 0)
            {
                int selectStart = _textBox.SelectionStart;
                int selectLength = _textBox.SelectionLength;

                // Remove any selected text before processing the change
                _textBox.Text = _textBox.Text.Remove(selectStart, selectLength);

                string oldText = _textBox.Text;
                string keyText = GetKeyText(ke);

                string newText = oldText.Insert(selectStart, keyText);

                if (IsNewTextValid(newText))
                {
                    _textBox.Text = newText;
                    _textBox.SelectionStart = selectStart + 1;
                }
                else
                {
                    // restore the original text
                    _textBox.Text = oldText;
                }
            }
        }

        /// <summary>
        /// Digit row and keypad share a case; the quote key yields " with Shift and ' without, and
        /// unmapped keys give an empty string.
        /// </summary>
        protected override string GetKeyText(KeyEventArgs ke)
        {
            string keyText;

            Keys keyCode = ke.KeyCode;

            switch (keyCode)
            {
                case Keys.D0:
                case Keys.NumPad0:
                    keyText = "0";
                    break;
                case Keys.D1:
                case Keys.NumPad1:
                    keyText = "1";
                    break;
                case Keys.D2:
                case Keys.NumPad2:
                    keyText = "2";
                    break;
                case Keys.D3:
                case Keys.NumPad3:
                    keyText = "3";
                    break;
                case Keys.D4:
                case Keys.NumPad4:
                    keyText = "4";
                    break;
                case Keys.D5:
                case Keys.NumPad5:
                    keyText = "5";
                    break;
                case Keys.D6:
                case Keys.NumPad6:
                    keyText = "6";
                    break;
                case Keys.D7:
                case Keys.NumPad7:
                    keyText = "7";
                    break;
                case Keys.D8:
                case Keys.NumPad8:
                    keyText = "8";
                    break;
                case Keys.D9:
                case Keys.NumPad9:
                    keyText = "9";
                    break;
                case Keys.Space:
                    keyText = " ";
                    break;
                case Keys.Divide:
                case Keys.OemQuestion:
                    keyText = "/";
                    break;
                case Keys.Decimal:
                case Keys.OemPeriod:
                    keyText = ".";
                    break;
                case Keys.Oemcomma:
                    keyText = ",";
                    break;
                case Keys.OemQuotes:
                    keyText = ke.Shift ? "\"" : "'";
                    break;
                default:
                    keyText = "";
                    break;
            }
            return (keyText);
        }
        
        private void SetTextFromValue()
        {
            if (InchesOnly == true)
            {
                _textBox.Text = SysConvert.FeetToInchesOnlyString(Value);
            }
            else
            {
                _textBox.Text = SysConvert.FeetToString(Value);
            }
        }

        /// <summary>
        /// Empty text is first replaced with 0" and Value zeroed, and the parse then still runs on
        /// the reformatted text. Any parse exception sets Value to MinValue and refocuses the
        /// control.
        /// </summary>
        private void SetValueFromText()
        {
            if (_textBox.Text.Length == 0)
            {
                _textBox.Text = "0\"";
                Value = 0;
            }
            try
            {
                double value = SysConvert.StringToFeet(_textBox.Text);

                // Text with no ' or " mark is reparsed with an inch mark appended when
                // ResolveToInchesIfTextIsAmbiguous is on, but only if the first reading is within
                // MaxValue; larger bare numbers are left for TestBounds(false) to scale down.
                if (_textBox.Text.IndexOf('\'') < 0 && _textBox.Text.IndexOf('"') < 0 && ResolveToInchesIfTextIsAmbiguous == true && value <= MaxValue)
                {
                    // The user is typing 6, for example.  In that case, 6 should be interpreted as six inches.
                    string newText = _textBox.Text + "\"";
                    value = SysConvert.StringToFeet(newText);
                }

                Value = value;
            }
            catch
            {
                Value = MinValue;
                this.Focus();
            }
        }
        #endregion

        /// <summary>
        /// Hooking Leave makes tabbing out of the inner text box parse and clamp the entry.
        /// </summary>
        public FeetInchesSpinner()
            : base()
        {
            InitializeComponent();
            MaxLength = 10;

            _textBox.Leave += new EventHandler(_textBox_Leave);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// Configures the inherited text box, buttons and back box and wires Validating and
        /// SizeChanged; the resize handler recomputes these sizes whenever the control's size
        /// changes.
        /// </summary>
        private void InitializeComponent()
        {
            // 
            // _textBox
            // 
            this._textBox.Name = "_textBox";
            this._textBox.Size = new System.Drawing.Size(93, 16);
            // 
            // _upButton
            // 
            this._upButton.Location = new System.Drawing.Point(94, 2);
            this._upButton.Name = "_upButton";
            // 
            // _downButton
            // 
            this._downButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            this._downButton.Location = new System.Drawing.Point(94, 11);
            this._downButton.Name = "_downButton";
            // 
            // _backBox
            // 
            this._backBox.Name = "_backBox";
            this._backBox.Size = new System.Drawing.Size(112, 21);
            _backBox.TabStop = false;
            // 
            // FeetInchesSpinner
            // 
            this.Name = "FeetInchesSpinner";
            this.Size = new System.Drawing.Size(80, 23);
            
            this.Validating += new System.ComponentModel.CancelEventHandler(FeetInchesSpinner_Validating);
            this.SizeChanged += new System.EventHandler(FeetInchesSpinner_SizeChanged);
        }

        #region Properties
        /// <summary>
        /// Limits are kept in the base as whole inches: setting 10.04 stores 120 (10.04*12 =
        /// 120.48, rounded) and reads back as 10.0.
        /// </summary>
        public double MaxValue 
        {
            get { return base.MaxValue / 12.0; }
            set { base.MaxValue = (int)Math.Round (value * 12); }
        }

        public double MinValue 
        {
            get { return base.MinValue / 12.0; }
            set { base.MinValue = (int)Math.Round (value * 12); }
        }

        /// <summary>
        /// 1.5 ft stores 18 and 1.04 ft stores 12 (12.48 rounded), so fractions of an inch are
        /// lost. The setter also redraws the text.
        /// </summary>
        public double Value
        {
            get { return _value / 12.0; }
            set { _value = (int)Math.Round (value * 12); SetTextFromValue(); }
        }
        #endregion

        /// <summary>
        /// Raw text box contents, possibly not yet parsed.
        /// </summary>
        public override string Text
        {
            get { return _textBox.Text; }
        }

        public bool InchesOnly
        {
            get { return _inchesOnly; }
            set { _inchesOnly = value; }
        }

        public bool ZeroAllowed
        {
            get { return _zeroAllowed; }
            set { _zeroAllowed = value; }
        }

        public bool ResolveToInchesIfTextIsAmbiguous
        {
            get { return _resolveToInchesIfTextIsAmbiguous; }
            set { _resolveToInchesIfTextIsAmbiguous = value; }
        }

        #region Event Handlers
        /// <summary>
        /// Focus loss, Leave and Validating all funnel into EnsureValidate; repeated calls just
        /// reparse already formatted text.
        /// </summary>
        protected override void OnSpinLostFocus(object sender, EventArgs e)
        {
            EnsureValidate();
        }

        /// <summary>
        /// Up and Down step the value and skip character handling. _handled is cleared only for
        /// Backspace and Shift so the text box processes them; accepted characters go through
        /// UpdateText.
        /// </summary>
        protected override void OnSpinKeyDown(object sender, KeyEventArgs ke)
        {
            _handled = true; // assume we handled the key, any exceptions will be in the below if...Then...
            if (ke.KeyCode == Keys.Up)
            {
                IncrementValue();
                return;
            }
            else if (ke.KeyCode == Keys.Down)
            {
                DecrementValue();
                return;
            }
            else if (ke.KeyCode == Keys.Back)
            {
                _handled = false;	// let the textbox handle the backspace
            }
            else if (ke.KeyCode == Keys.Shift || ke.KeyCode == Keys.ShiftKey)
            {
                _handled = false;	// let the shift key go by
            }

            if (IsValidCharacter(ke) == true)
            {
                UpdateText(ke);
            }
        }

        protected override void OnSpinKeyUp(object sender, KeyEventArgs ke)
        {
        }
       
        /// <summary>
        /// Every text change, typed or from reformatting, is forwarded to OnSpinner2ValueChange.
        /// </summary>
        protected override void OnSpinTextChanged(object sender, EventArgs e)
        {
            OnSpinner2ValueChange();
        }

        private void _textBox_Leave(object sender, EventArgs e)
        {
            EnsureValidate();
        }

        /// <summary>
        /// With a 4 px margin and height 23, each button is (23-4)/2 = 9 px tall, the up button
        /// spans 2 to 11, the down button starts at 12, and the text box is 23-4-2 = 17 px high.
        /// </summary>
        private void FeetInchesSpinner_SizeChanged(object sender, EventArgs e)
        {
            SuspendLayout();

            Size size = Size;
            _backBox.Size = size;

            const int verticalMargin = 4;

            _textBox.Top = verticalMargin;    // Need to move down the up/down 
            _textBox.Width = size.Width - verticalMargin - _upButton.Width;
            _textBox.Height = size.Height - _textBox.Top - verticalMargin/2;

            _upButton.Left = size.Width - _upButton.Width - verticalMargin/2;
            _downButton.Left = size.Width - _downButton.Width - verticalMargin/2;

            int buttonHeight = (size.Height - verticalMargin) / 2;
            _upButton.Height = buttonHeight;
            _upButton.Top = verticalMargin/2;
            _downButton.Top = _upButton.Bottom + 1;
            _downButton.Height = buttonHeight;


            ResumeLayout();
        }

        /// <summary>
        /// isFeet is read before SetValueFromText because assigning Value rewrites the text. A ' or
        /// comma in what was typed marks feet, which stops TestBounds from dividing an over-range
        /// value by 12.
        /// </summary>
        private void EnsureValidate()
        {
            // added to make sure the object is validated
            char[] delimChars = {'\'', ','};
            bool isFeet = _textBox.Text.IndexOfAny(delimChars) >= 0;
            SetValueFromText();
            TestBounds(isFeet);
        }

        private void FeetInchesSpinner_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            EnsureValidate();
        }

        #endregion

    }
}
