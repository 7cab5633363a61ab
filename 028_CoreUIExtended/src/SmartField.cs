/*
 * Builds one input field from a borderless validating text box and a drop button, laid over a
 * full-size background text box that supplies the border and fill, and autocompletes from a string
 * list. Typing goes from the inner box's TextChanged through DoAutoComplete, which may replace the
 * text with the first field that starts with it and select the added tail before the control's own
 * TextChanged is raised. Up and Down step _currentField through AvailableFields, and
 * GoToCurrentField writes the chosen entry. A button click, an unmodified Space key-up, or a
 * cancelled validation raises SmartListClick. Flags such as _shouldAutoComplete and
 * _doingAutoComplete carry state between the key handlers and the text change handling.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.Utils.WXPaint;


namespace Core.UI.Extended
{
	[System.ComponentModel.DefaultEvent("SmartListClick")]
    public class SmartField : System.Windows.Forms.UserControl
    {
        protected ThemableButton _smartButton;
        protected ValidatorTextBox _text;
        /// <summary>
        /// _doingAutoComplete is a reentrancy guard: DoAutoComplete sets it while it writes
        /// _text.Text, so the nested TextChanged does not autocomplete again.
        /// </summary>
        private bool _lastChangeFromAuto, _doingAutoComplete, _ctrlKeysForNavigation;
        private string[] _fields = new string[0];
        /// <summary>
        /// Index into _fields of the entry the text matches or was taken from; -1 means none.
        /// </summary>
        private int _currentField = -1;
        private TextBox _textBoxBack;
        private SmartListClickEvent SmartListEvent;
        private TextLeaveEvent TextLeaveHandler;
        private EventHandler MyTextChanged;
        /// <summary>
        /// _userWantsAutoComplete backs the AutoComplete property, while _shouldAutoComplete is a
        /// one-shot suppression set by Backspace/Delete and reset by the next DoAutoComplete call.
        /// </summary>
        private bool _shouldAutoComplete = true, _userWantsAutoComplete = true;
        private bool _textChangedEnabled = true;
		private bool _setFocusAfterClick = true;
		/// <summary>
		/// The TabStop the caller asked for, kept apart from base.TabStop so that Enabled = true
		/// can restore it after disabling forced it off.
		/// </summary>
		private bool _realTabStop = true;

		public SmartField()
		{
			InitializeComponent();
			_text.ReadOnlyChanged += _text_ReadOnlyChanged;
			_text.EnabledChanged += _text_EnabledChanged;
			// Without themes the text box is made one pixel narrower, and the button is then
			// placed two pixels right of the text box's final right edge.
			if (!Painter.ThemesEnabled)
				--_text.Width;
			_smartButton.Left = _text.Right + 2;
			SetupControls();
		}

		#region Windows
		/// <summary>
		/// Controls are added button, text, back box, so the docked back box sits lowest in z-order
		/// and shows its border and background around the borderless text box and button drawn on
		/// top of it.
		/// </summary>
		private void InitializeComponent()
		{
			this._smartButton = new ThemableButton();
			this._text = new ValidatorTextBox();
			this._textBoxBack = new TextBox();
			this.SuspendLayout();
			// 
			// _smartButton
			// 
			this._smartButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
					| System.Windows.Forms.AnchorStyles.Right)));
			this._smartButton.BackColor = System.Drawing.SystemColors.Control;
			this._smartButton.ButtonStyle = ((DevExpress.XtraEditors.Controls.ButtonPredefines)(((DevExpress.XtraEditors.Controls.ButtonPredefines.Delete
					| DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph)
					| DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)));
			this._smartButton.FlatStyle = FlatStyle.System;
			this._smartButton.GrayDisabled = true;
			this._smartButton.Location = new System.Drawing.Point(99, 2);
			this._smartButton.Name = "_smartButton";
			this._smartButton.Size = new System.Drawing.Size(20, 16);
			this._smartButton.TabIndex = 1;
			this._smartButton.TabStop = false;
			this._smartButton.Click += new System.EventHandler(this._smartButton_Click);
			this._smartButton.KeyUp += new KeyEventHandler(_smartButton_KeyUp);
			// 
			// _text
			// 
            this._text.AllowedSpecialChars = new char[0];
            this._text.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
					| System.Windows.Forms.AnchorStyles.Left)
					| System.Windows.Forms.AnchorStyles.Right)));
			this._text.AutoSize = false;
			this._text.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._text.Location = new System.Drawing.Point(3, 3);
			this._text.Name = "_text";
			this._text.Size = new System.Drawing.Size(94, 15);
			this._text.TabIndex = 0;
			this._text.Text = "";
			this._text.KeyDown += new KeyEventHandler(_text_KeyDown);
			this._text.KeyPress += new KeyPressEventHandler(_text_KeyPress);
			this._text.KeyUp += new KeyEventHandler(_text_KeyUp);
			this._text.TextChanged += new EventHandler(_text_TextChanged);
			// 
			// _textBoxBack
			// 
			this._textBoxBack.AutoSize = false;
			this._textBoxBack.Dock = System.Windows.Forms.DockStyle.Fill;
			this._textBoxBack.Location = new System.Drawing.Point(0, 0);
			this._textBoxBack.MaxLength = 0;
			this._textBoxBack.Name = "_textBoxBack";
			this._textBoxBack.Size = new System.Drawing.Size(120, 20);
			this._textBoxBack.TabIndex = 2;
			this._textBoxBack.TabStop = false;
			this._textBoxBack.Text = "";
			this._textBoxBack.Enter += new EventHandler(SmartField_Enter);
			// 
			// SmartField
			// 
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this._smartButton);
			this.Controls.Add(this._text);
			this.Controls.Add(this._textBoxBack);
			this.Name = "SmartField";
			this.Size = new System.Drawing.Size(120, 20);
			this.Enter += new EventHandler(SmartField_Enter);
			this.ResumeLayout(false);
		}
		#endregion

		#region Events

		public delegate void SmartListClickEvent(object sender);
		public event SmartListClickEvent SmartListClick
		{
			add { SmartListEvent += value; }
			remove { SmartListEvent -= value; }
		}

		public delegate bool TextLeaveEvent(object sender);
		public event TextLeaveEvent TextLeave
		{
			add { TextLeaveHandler += value; }
			remove { TextLeaveHandler -= value; }
		}

		[System.ComponentModel.Browsable(true)]
		public new event EventHandler TextChanged
		{
			add { MyTextChanged += value; }
			remove { MyTextChanged -= value; }
		}

		protected virtual void _smartButton_Click(object sender, EventArgs e)
		{
			// The text is focused before the event so handlers see it as active. Focus is set
			// again afterwards because a handler may have moved it.
			_text.Focus();
			ActivateSmartListClickEvent();
			_text.SelectAll();
			if (_text.Enabled && _setFocusAfterClick)
			{
				ActiveControl = _text;
				_text.Focus();
			}
		}

        protected virtual bool ValidateText()
        {
            return true;
        }

		protected virtual void ActivateSmartListClickEvent()
		{
			// Raised from the button click, an unmodified Space key-up and a cancelled validation.
			if (SmartListEvent != null) SmartListEvent(this);
		}
        #endregion

		#region Public Properties
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.DefaultValue(BorderStyle.Fixed3D)]
        [System.ComponentModel.Description("Indicates whether or not the SmartField should have a border.")]
        public new System.Windows.Forms.BorderStyle BorderStyle
        {
            // The back box holds the border, so reading the style from it keeps SetupControls and
            // this getter in step.
            get { return _textBoxBack.BorderStyle; }
            set
            {
                _textBoxBack.BorderStyle = value;
                SetupControls();
            }
        }

        [System.ComponentModel.DefaultValue(true), System.ComponentModel.Description("Whether to allow letters or not (A-Za-z but in any language)")]
        public bool AllowLetters
        {
            get { return _text.AllowLetters; }
            set { _text.AllowLetters = value; }
        }

        [System.ComponentModel.Description("Whether to allow numbers or not (0-9)"), System.ComponentModel.DefaultValue(true)]
        public bool AllowNumbers
        {
            get { return _text.AllowNumbers; }
            set { _text.AllowNumbers = value; }
        }

        [System.ComponentModel.DefaultValue(true), System.ComponentModel.Description("Whether to allow any special characters.  If false, set which will be allowed if any with AllowedSpecialChars property.  If true, make sure AllowedSpecialChars is null or empty first.")]
        public bool AllowAllSpecialChars
        {
            get { return _text.AllowAllSpecialChars; }
            set { _text.AllowAllSpecialChars = value; }
        }

        [System.ComponentModel.DefaultValue(new char[] { })]
        [System.ComponentModel.Description("The set of allowed special characters accepted by textfield if any.  If set to something other than null or an empty array it will set AllowAllSpecialChars to false")]
        public char[] AllowedSpecialChars
        {
            get { return _text.AllowedSpecialChars; }
            set { _text.AllowedSpecialChars = value; }
        }

        public override string Text
        {
            get { return _text.Text; }
            set { _text.Text = value; }
        }

        public ValidatorTextBox TextBox
        {
            get { return _text; }
        }

        [System.ComponentModel.DefaultValue(32767)]
        public new int MaxLength
        {
            get { return _text.MaxLength; }
            set { _text.MaxLength = value; }
        }

        [System.ComponentModel.DefaultValue(false)]
        public bool UpperOnly
        {
            // Maps to CharacterCasing: true gives Upper, false gives Normal, so a Lower casing set
            // directly on TextBox reads as false here.
            get { return _text.CharacterCasing == CharacterCasing.Upper; }
            set { _text.CharacterCasing = value ? CharacterCasing.Upper : CharacterCasing.Normal; }
        }

        [System.ComponentModel.DefaultValue(true)]
        public bool TextEnabled
        {
            get { return _text.Enabled; }
            set
            {
                _text.Enabled = value;
                _textBoxBack.Enabled = value;
            }
        }

        [System.ComponentModel.DefaultValue(false)]
        public new bool ReadOnly
        {
            get { return _text.ReadOnly; }
            set
            {
                _text.ReadOnly = value;
                _textBoxBack.ReadOnly = value;
            }
        }

        [System.ComponentModel.DefaultValue(true)]
        public bool ButtonEnabled
        {
            get { return _smartButton.Enabled; }
            set { _smartButton.Enabled = value; }
        }

        [System.ComponentModel.DefaultValue(true)]
        public new bool Enabled
        {
            get { return TextEnabled; }
            // Only the child controls and base.TabStop change here; base.Enabled is left alone,
            // and OnEnabledChanged syncs from it instead.
            set
            {
                TextEnabled = value;
                ButtonEnabled = value;
				if( value == true )
					base.TabStop = _realTabStop;
				else
					base.TabStop = false;
            }
        }

		[System.ComponentModel.DefaultValue(true)]
		public new bool TabStop
		{
			get { return _realTabStop; }
			set
			{
				// Writes base.TabStop only when the requested value differs from the stored one,
				// so a disabled control keeps base.TabStop false when the same value is set again.
				if( value != _realTabStop )
				{
					base.TabStop = value;
					_realTabStop = value;
				}
			}
		}

		[System.ComponentModel.DefaultValue(true)]
		public bool TextChangedEnabled
		{
			get { return _textChangedEnabled; }
			set { _textChangedEnabled = value; }
		}

        [System.ComponentModel.Browsable(false)]
        public bool LastChangeFromAutoComplete
		{
			get { return _lastChangeFromAuto; }
			set { _lastChangeFromAuto = value; }
		}

        #region AutoComplete
        [System.ComponentModel.Category("Data"), System.ComponentModel.DefaultValue(new string[] { }),
         System.ComponentModel.Description("The list of fields that will be autocompleted")]
        public string[] AvailableFields
        {
            get { return _fields; }
            set
            {
                _fields = value;
                // Recomputes the index as the exact match of the current text in the new list, or
                // -1.
                _currentField = GetCurrentIndex();
            }
        }

        [System.ComponentModel.Description("Whether autocomplete will occur.  Will autocomplete from strings in AvailableFields property"),
         System.ComponentModel.DefaultValue(true)]
        public bool AutoComplete
        {
            get { return _userWantsAutoComplete; }
            set { _userWantsAutoComplete = value; }
        }

		[System.ComponentModel.DefaultValue(true), System.ComponentModel.Description("Whether to set focus back to this control after a button click.")]
		public bool SetFocusAfterClick
		{
			get{ return _setFocusAfterClick; }
			set{ _setFocusAfterClick = value; }
		}

		[System.ComponentModel.DefaultValue(false), System.ComponentModel.Description("Whether to skip auto-complete change from up/down arrow keys when Control or Alt is pressed")]
		public bool ControlKeysForNavigation
		{
			get { return _ctrlKeysForNavigation; }
			set { _ctrlKeysForNavigation = value; }
		}
		#endregion
		#endregion

		#region Private Methods
		private void SetupControls()
        {
            SuspendLayout();
            // BorderStyle.Fixed3D matches no case and keeps the designer positions (3,3) for the
            // text box and (99,2) for the button.
            switch (BorderStyle)
            {
                case BorderStyle.None:
                    _text.Top = 0;
                    _smartButton.Top = 0;
                    break;
                case BorderStyle.FixedSingle:
                    _text.Top = SystemInformation.BorderSize.Height + 1;
                    _smartButton.Top = SystemInformation.BorderSize.Height;
                    break;
            }
            ResumeLayout();
        }

        private void GoToCurrentField()
        {
            if (_fields != null)
            {
                // Clamps into [0, Length-1] with no wraparound: from index 2 of 3, Down gives 3
                // and clamps back to 2. With an empty array Min(0, -1) gives -1, the range check
                // fails and the text is left unchanged.
                _currentField = Math.Max(_currentField, 0);
                _currentField = Math.Min(_currentField, _fields.Length - 1);
                if (_currentField >= 0 && _currentField < _fields.Length)
                {
                    // Set before the text is written so TextChanged subscribers can tell the
                    // change came from navigation; HandleKeyDown clears it on the next key.
                    LastChangeFromAutoComplete = true;
                    _text.Text = _fields[_currentField];
                    _text.SelectAll();
                }
            }
        }

        private bool DoAutoComplete()
        {
            if (!_userWantsAutoComplete)
                return false;

            // A Backspace or Delete skips exactly one autocomplete, so deleting the selected tail
            // does not bring it straight back.
            if (!_shouldAutoComplete)
            {
                _shouldAutoComplete = true;
                return false;
            }

            if (!_doingAutoComplete)
            {
                _doingAutoComplete = true;
                string value = _text.Text;
                if (value.Length > 0)
                {
                    // Fields are scanned in array order, and the first one that equals or starts
                    // with the text decides the outcome. Example: fields {"abc","abd"} and typed
                    // "ab" give "abc" with "c" selected. The nested TextChanged raises the
                    // control's TextChanged once for "abc", and the true return stops the outer
                    // call from raising it again.
                    for (int i = 0; i < _fields.Length; ++i)
                    {
                        string theField = _fields[i];
                        if (theField == value)
                        {
                            _doingAutoComplete = false;
                            _currentField = i;
                            return false;
                        }
                        if (theField.StartsWith(value))
                        {
                            LastChangeFromAutoComplete = true;
                            _text.Text = theField;
                            _currentField = i;
                            _text.Select(value.Length, (theField.Length - value.Length));
                            _doingAutoComplete = false;
                            return true;
                        }
                    }
                }
                _doingAutoComplete = false;
            }
            return false;
        }

        public void SetTextWhileAutoCompleteDisabled(string text)
        {
            // AutoComplete is left true afterwards whatever it was before. TextChanged is still
            // raised because DoAutoComplete returns false.
            AutoComplete = false;
            this.Text = text;
            AutoComplete = true;
        }

        public void SetTextWhileTextChangedDisabled(string text)
        {
            // Because of the && in _text_TextChanged, this skips both DoAutoComplete and the
            // TextChanged event; TextChangedEnabled is left true afterwards.
            TextChangedEnabled = false;
            this.TextBox.Text = text;
            TextChangedEnabled = true;
        }

        private int GetCurrentIndex()
        {
            string value = TextBox.Text;
            if (value.Length > 0)
            {
                for (int i = 0; i < _fields.Length; ++i)
                {
                    if (value == _fields[i])
                        return i;
                }
            }
            return -1;
        }
        #endregion

        #region Overidden Methods
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            // Passes a base enable change, for example from a parent, to the child controls and
            // tab stop through the new Enabled.
            Enabled = base.Enabled;
        }

        protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
        {
            base.OnValidating(e);
			if(!e.Cancel)
			{
				// A multicast TextLeave delegate returns only the last handler's result, so
				// earlier handlers cannot block on their own.
				e.Cancel = !ValidateText() ||
							(TextLeaveHandler != null && !TextLeaveHandler(this));
			}

			if (e.Cancel)
			{
				// Runs for any cancellation, including one set by base handlers before this
				// method's checks.
				this.ActivateSmartListClickEvent();
			}
		}
		#endregion

		#region Event Handlers
		private void SmartField_Enter(object sender, EventArgs e)
		{
			// Sends focus entering the control or the back box to the text box, or to the button
			// when the text box is disabled. When both are disabled focus stays where it landed.
			if (!_text.Enabled)
			{
				if (_smartButton.Enabled)
				{
					_smartButton.Focus();
					return;
				}
			}
			else
				_text.Focus();
		}

		void _smartButton_KeyUp(object sender, KeyEventArgs e)
		{
			HandleKeyUp(e);
		}

        private void HandleKeyDown(KeyEventArgs e)
        {
            LastChangeFromAutoComplete = false;
            switch (e.KeyCode)
            {
                case Keys.Up:
                    if (_ctrlKeysForNavigation)
                    {
                        // With ControlKeysForNavigation on, Ctrl/Alt arrows return before Handled
                        // is set and before _shouldAutoComplete is reset, so the key passes
                        // through unchanged.
                        if (e.Control) return;
                        if (e.Alt) return;
                    }
                    --_currentField;
				    GoToCurrentField();
                    // Marking the key handled lets OnKeyDown subscribers, called after this with
                    // the same args, see that the arrow was used for navigation.
                    e.Handled = true;
                    return;
                case Keys.Down:
                    if (_ctrlKeysForNavigation)
                    {
                        if (e.Control) return;
                        if (e.Alt) return;
                    }
                    ++_currentField;
				    GoToCurrentField();
                    e.Handled = true;
                    return;
                case Keys.Back:
                case Keys.Delete:
                    _shouldAutoComplete = false;
                    return;
            }
            _shouldAutoComplete = true;
        }

        private void HandleKeyUp(KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Space:
                    // Only a bare Space opens the list; Shift+Space or Ctrl+Space fall through
                    // untouched.
                    if (e.Modifiers == Keys.None)
                    {
                        ActivateSmartListClickEvent();
                        e.Handled = true;
                    }
                    break;
            }
        }

		private void _text_TextChanged(object sender, EventArgs e)
        {
            if (TextChangedEnabled && !DoAutoComplete() && MyTextChanged != null) MyTextChanged(sender, e);
        }

		private void _text_KeyDown(object sender, KeyEventArgs e)
		{
			// Navigation and autocomplete flags are skipped while read-only, but the control's
			// KeyDown is still raised.
			if (!ReadOnly) HandleKeyDown(e);
			OnKeyDown(e);
		}

		private void _text_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Backspace is also caught in KeyPress, since key repeat or other paths may deliver
			// the character without the KeyDown handling.
			if (e.KeyChar == (char)Keys.Back)
				_shouldAutoComplete = false;
			OnKeyPress(e);
		}

        protected virtual void _text_KeyUp(object sender, KeyEventArgs e)
		{
			HandleKeyUp(e);
			OnKeyUp(e);
		}

		private void _text_ReadOnlyChanged(object sender, EventArgs e)
		{
			_textBoxBack.ReadOnly = _text.ReadOnly;
		}

        private void _text_EnabledChanged(object sender, EventArgs e)
        {
            // The opposite value is written first so the back box always sees a change and
            // repaints, and it ends up matching _text.
            _textBoxBack.Enabled = !_text.Enabled;
            _textBoxBack.Enabled = _text.Enabled;
        }
		#endregion
	}
}
