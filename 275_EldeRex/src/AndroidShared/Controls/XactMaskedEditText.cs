using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Core.Data;
using Java.Lang;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.AndroidShared.Utilities;
using static Android.Text.InputTypes;
using Object = Java.Lang.Object;

namespace EldeRex.AndroidShared.Controls
{
	/// <summary>
	/// Wraps a TextInputLayout and a SelectionWatcherEditText. When a mask is set, typed text is
	/// forced into the mask, the mask's fixed characters are added automatically, and the keyboard
	/// switches between number and text to suit the next slot.
	/// </summary>
	public class XactMaskedEditText : LinearLayout, ITextWatcher, View.IOnFocusChangeListener, View.IOnClickListener, TextView.IOnEditorActionListener, IErrorView, SelectionWatcherEditText.IOnSelectionChangedListener, IDataEntryType, VelroFenEditText
	{
		#region Interface

		public interface VelroFenMaskedEditTextListener
		{
			void OnFocusChange(XactMaskedEditText sender, bool hasFocus);
			void AfterTextChanged(XactMaskedEditText sender, string text);
		}

		#endregion

		#region Filter 

		private class XactMaskedInputFilter : Object, IInputFilter
		{
			private readonly XactMaskedEditText _maskedEditText;
			private bool _lastWasPreSpaceDoubleTap;
			private string _tempDelete = string.Empty;

			public XactMaskedInputFilter(XactMaskedEditText editText)
			{
				_maskedEditText = editText;
			}

			/// <summary>
			/// Returning null keeps the typed change as it is. Returning a string replaces the
			/// inserted range with only the characters the mask accepts, with any fixed characters
			/// placed in front of them.
			/// </summary>
			public ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend)
			{
				// Do nothing if there is no mask
				if (_maskedEditText.IsMaskUnused)
					return null;

				bool needsValidation = true;

				// if at the end of the input & source is deletion, don't re-validate
				// else if at the end of the input plus mask & source is deletion, don't re-validate
				// Don't call IsInsertion to test DstartDend+1 because of the extra-space
				if ((dstart == dest.Length() - 1 && source.Length() == 0) || (dstart == dest.Length() || _lastWasPreSpaceDoubleTap && source.Length() == 0 && dstart == dend - 2))
					needsValidation = false;

				if (needsValidation)
					_maskedEditText._needsValidation = true;

				// Space is only an artifact of the keyboard (double-tap), so ignore it. But record it for later (see above).
				// Note: Only works for number keyboard

				if (source.Length() == 0)
				{ // deleting, ignore sources
					// A deletion that follows the recorded space saves the last two characters, so
					// they can be put back if the keyboard then sends ". ".
					if (_lastWasPreSpaceDoubleTap)
						_tempDelete = dest.ToString().Substring(System.Math.Max(0, dest.Length() - 2));

					// A deletion with the cursor at the full mask length starts the double-tap
					// tracking.
					if (dstart == dend && dstart == _maskedEditText._regexList.Count)
						_lastWasPreSpaceDoubleTap = true;
					return null;
				}

				_lastWasPreSpaceDoubleTap = string.Equals(source.ToString(), " ", StringComparison.OrdinalIgnoreCase);

				// The keyboard's double-tap ". " is replaced by the characters saved at the
				// deletion.
				if (string.Equals(source.ToString(), ". ", StringComparison.OrdinalIgnoreCase))
				{
					source = new Java.Lang.String(new string(_tempDelete.ToArray()));
					start = 0;
					end = source.Length();
				}

				List<char> acceptedSourceChars = new List<char>();

				int newCharIndex = dstart;
				// newCharIndex moves through mask slots, not source characters. Fixed characters
				// take up slots without using any input, and non-matching input is dropped without
				// using a slot.
				for (int sourceCharIndex = start; sourceCharIndex < end; sourceCharIndex++)
				{
					// end of the mask reached, discard any other characters
					if (newCharIndex >= _maskedEditText._regexList.Count)
						break;

					List<char> insertionChars = _maskedEditText.InsertionCharsForIndex(newCharIndex);
					acceptedSourceChars.AddRange(insertionChars);
					newCharIndex += insertionChars.Count;

					// end of the mask reached, discard any other characters
					if (newCharIndex >= _maskedEditText._regexList.Count)
						break;

					var currentCharacter = source.CharAt(sourceCharIndex).ToString();

					if (Regex.IsMatch(currentCharacter, _maskedEditText._regexList[newCharIndex]))
					{
						acceptedSourceChars.Add(source.CharAt(sourceCharIndex));
						newCharIndex++;
					}
				}

				return new Java.Lang.String(new string(acceptedSourceChars.ToArray()));
			}
		}

		#endregion

		#region Private Properties

		private const string MaskChars = "naAtTuUxXcCsShHoWmfgP";

		private SelectionWatcherEditText _editText;
		private TextInputLayout _textInputLayout;
		/// <summary>
		/// Maps a mask slot index to the fixed character that is added automatically at that slot.
		/// </summary>
		private Dictionary<int, char> _insertionCharMap = new Dictionary<int, char>();
		/// <summary>
		/// Holds one regex per slot, so its count is the maximum text length.
		/// </summary>
		private List<string> _regexList = new List<string>();
	    private string _mask;
		private string _title;
	    private bool _isPassword;
        private VelroFenMaskedEditTextListener _listener;
        private List<VelroFenEditTextEditorActionListener> _editorActionListeners;
		private IInputFilter _filter;
        private bool _needsValidation;
	    private bool _deleting;

		/// <summary>
		/// Control text
		/// </summary>
		public string Text
		{
			get { return _editText.Text; }
			set
			{
				// Set before the text changes, so OnTextChanged rebuilds the text against the
				// mask.
				_needsValidation = true;
				_editText.Text = value;
				UpdateView();
			}
		}

		/// <summary>
		/// Control title (set depending on widget type the title may be hidden)
		/// </summary>
		public string Title
		{
			get { return _title; }
			set
			{
				_title = value;
				UpdateView();
			}
		}

		/// <summary>
		/// Control text is enabled
		/// </summary>
		public override bool Enabled
		{
			get { return _editText.Enabled; }
			set { _editText.Enabled = value; }
		}

		/// <summary>
		/// check if the edit text field is focused
		/// </summary>
		public bool IsEditTextFocused => _editText.IsFocused;

		/// <summary>
		/// Optional input filters to restrict input
		/// </summary>
		public IInputFilter[] InputFilters
		{
            set
            {
                // Keeps the mask filter in the list, so caller-supplied filters cannot replace it.
                if(_filter != null)
                {
                    List<IInputFilter> inputFiltersList = new List<IInputFilter>();
                    inputFiltersList.AddRange(value);
                    if(!inputFiltersList.Contains(_filter))
                    {
                        inputFiltersList.Add(_filter);
                    }
                    _editText.SetFilters(inputFiltersList.ToArray());
                    return;
                }
                _editText.SetFilters(value);
            }
        }

		/// <summary>
		/// Input types for various entry/display formats
		/// e.g. number, text, email etc.
		/// </summary>
		public InputTypes InputType
		{
			get { return _editText.InputType; }
			set
			{
				_editText.InputType = value;
				_isPassword = InputTypeIsPassword(value);
				if (_isPassword)
				{
					_editText.SetTypeface(Typeface.Default, TypefaceStyle.Normal);
				}
			}
		}

		/// <summary>
		/// The mask being used
		/// </summary>
		public string Mask
		{
			get { return _mask; }
			set
			{
				_mask = value;
				BuildRegex(_mask);
				DisableTextSuggestions();

				// Assigning the text back runs validation again under the new mask.
				Text = _editText.Text;
			}
		}

		public DataEntryType DataEntryType => DataEntryType.Keyboard;

		#endregion Private Properties

		#region Constructors

		/// <summary>
		/// Control constructor logic
		/// </summary>
		/// <param name="context">Context</param>
		public XactMaskedEditText(Context context) : base(context)
		{
			Initialize(context, null);
		}

		public XactMaskedEditText(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Initialize(context, attrs);
		}

		public XactMaskedEditText(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
			Initialize(context, attrs);
		}

		/// <summary>
		/// Set text change listener
		/// </summary>
		/// <param name="listener"></param>
		public void SetListener(VelroFenMaskedEditTextListener listener)
		{
			_listener = listener;
		}

		public void DisableTextSuggestions()
		{
			InputType |= TextVariationVisiblePassword;
		}

		#endregion Constructors

		#region Methods

		private void Initialize(Context context, IAttributeSet attrs)
		{
			TypedArray typedArray =
				context.ObtainStyledAttributes(attrs, Resource.Styleable.XactEditText);

			string contentDescription = typedArray.GetString(Resource.Styleable.XactEditText_xactContentDescription);
			bool textEnabled = typedArray.GetBoolean(Resource.Styleable.XactEditText_android_enabled, true);
			InputTypes inputType = (InputTypes)typedArray.GetInt(
				Resource.Styleable.XactEditText_android_inputType, (int)ClassText);
			int hintStyle = typedArray.GetResourceId(Resource.Styleable.XactEditText_hintTextAppearance, -1);
			// The TypedArray must be recycled only after all attributes have been read.
			typedArray.Recycle();

			Orientation = Android.Widget.Orientation.Vertical;

			// Initialize layout
			LayoutInflater layoutInflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
			layoutInflater?.Inflate(Resource.Layout.xact_text_input_layout, this);

			// The inflated layout's root is expected to be a TextInputLayout whose EditText is a
			// SelectionWatcherEditText.
			_textInputLayout = (TextInputLayout)GetChildAt(0);
            _textInputLayout.ContentDescription = ContentDescription + "_title";
            if (hintStyle != -1)
            {
                _textInputLayout.SetHintTextAppearance(hintStyle);
            }
			_editText = (SelectionWatcherEditText)_textInputLayout.EditText;
			_editText.Enabled = textEnabled;
			_editText.AddTextChangedListener(this);
			_editText.OnFocusChangeListener = this;
			_editText.OnSelectionChangedListener = this;
			_editText.ContentDescription = contentDescription;
			InputType = inputType;
			_filter = new XactMaskedInputFilter(this);
			// Filters are installed before the initial Text is set, so attribute text passes
			// through the mask as well.
			_editText.SetFilters(new IInputFilter[] { _filter });

			XactUiTextUtil.GetXactStrings(context, attrs, out string title, out string text);

			Title = title;
			Text = text;

			UpdateView();
		}

		private void UpdateView()
		{
			_textInputLayout.Hint = _title;
		}

		/// <summary>
		/// A run of digits is a repeat count for the next mask character. For example, "3" followed
		/// by a mask character adds three slots of that kind. Any other character except ':' and
		/// '\' becomes a fixed slot that matches only itself. '\' makes the next mask character a
		/// fixed character.
		/// </summary>
		private void BuildRegex(string mask)
		{
			char[] chars = (mask ?? string.Empty).ToCharArray();
			StringBuilder numbers = null;
			bool literalChar = false;
			int builtLength = 0;

			_regexList.Clear();
			_insertionCharMap.Clear();

			for (int i = 0; i < chars.Length; i++)
			{
				if (Char.IsNumber(chars[i]))
				{
					if (numbers == null)
						numbers = new StringBuilder();
					numbers.Append(chars[i]);
				}
				else if (MaskChars.Contains(chars[i].ToString()))
				{
					if (literalChar)
					{
						_insertionCharMap.Add(builtLength, chars[i]);
						_regexList.Add("[" + chars[i] + "]");
						literalChar = false;
						builtLength++;
						continue;
					}

					if (numbers != null)
					{
						int count = Convert.ToInt32(numbers.ToString());
						for (int j = 0; j < count; j++)
						{
							_regexList.Add(MaskConstants.BuildMaskSetRegEx()[MaskChars.IndexOf(chars[i])]);
							builtLength++;
						}

						numbers = null;
					}
					else
					{
						_regexList.Add(MaskConstants.BuildMaskSetRegEx()[MaskChars.IndexOf(chars[i])]);
						builtLength++;
					}
				}
				else if (chars[i] != ':')
				{
					if (chars[i] == '\\')
					{
						literalChar = true;
					}
					else
					{
						_insertionCharMap.Add(builtLength, chars[i]);
						_regexList.Add("[" + chars[i] + "]");
						builtLength++;
					}
				}
			}
		}

		#endregion Methods

		#region Private Methods

		/// <summary>
		/// Used to determine password input type
		/// </summary>
		/// <param name="inputTypes">Input types</param>
		/// <returns>True if it's one of password types</returns>
		private static bool InputTypeIsPassword(InputTypes inputTypes)
		{
			var variation = inputTypes & MaskVariation;
			return variation == TextVariationPassword ||
				   variation == TextVariationVisiblePassword ||
				   variation == TextVariationWebPassword;
		}

		private bool IsMaskUnused => string.IsNullOrEmpty(_mask);

		/// <summary>
		/// Validates text according to the mask if possible
		/// </summary>
		/// <param name="text">Text to validate</param>
		/// <returns>Matching text</returns>
		private string ValidateText(string text)
		{
			// Null or empty text gives "" and no fixed characters.
			if (string.IsNullOrEmpty(text))
				return string.Empty;

			if (IsMaskUnused)
				return text;

			List<char> validatedCharacters = new List<char>();

			// Rebuilds the text from the start: fixed characters are added where the mask has
			// them, characters that do not match are dropped, and input stops at the mask length.
			for (int i = 0; i < text.Length; i++)
			{
				if (validatedCharacters.Count >= _regexList.Count)
					break;

				// Insert fixed characters
				List<char> insertionCharacters = InsertionCharsForIndex(validatedCharacters.Count);
				validatedCharacters.AddRange(insertionCharacters);

				if (validatedCharacters.Count >= _regexList.Count)
					break;

				// Validate character
				var currentCharacter = text[i].ToString();

				if (Regex.IsMatch(currentCharacter, _regexList[validatedCharacters.Count]))
				{
					validatedCharacters.Add(text[i]);
				}
			}

			// Insert trailing fixed characters
			List<char> trailingCharacters = InsertionCharsForIndex(validatedCharacters.Count);
			validatedCharacters.AddRange(trailingCharacters);

			return new string(validatedCharacters.ToArray());
		}

		/// <summary>
		/// Grabs the insertion characters
		/// </summary>
		/// <param name="index">Current index of the mask</param>
		/// <returns>Returns a list of characters for index of mask</returns>
		private List<char> InsertionCharsForIndex(int index)
		{
			List<char> insertionChars = new List<char>();
			bool loop = true;

			while (loop)
			{
				// Gathers the run of consecutive fixed characters that starts at index. It stops
				// at the first slot that takes user input, or at the end of the mask.
				if (index < _regexList.Count &&
					_insertionCharMap.TryGetValue(index, out char magicChar) &&
					Regex.IsMatch(magicChar.ToString(), _regexList[index]))
				{
					insertionChars.Add(magicChar);
					index++;
				}
				else
				{
					loop = false;
				}
			}

			return insertionChars;
		}

		/// <summary>
		/// Sets Numeric or alphabet keyboard input type depending on digit or character input
		/// </summary>
		private void setKeyboard()
		{
			// Works only while focused, because it depends on the cursor position.
			if (_editText.HasFocus)
			{
				int start = _editText.SelectionStart;
				int newstart = start - 1;

				// If the cursor is right after a fixed slot, a deletion removes everything from
				// that slot on, and typing puts the fixed character back in.
				bool isPrevPositionAnMagicChar = this.positionIsInsertionChar(newstart);
				if (isPrevPositionAnMagicChar)
				{
					if (_deleting)
					{
						_editText.Text = _editText.Text.Remove(newstart);
						start = newstart;
					}
					else
					{
						char magicChar = _insertionCharMap[newstart];
						Text = Text.Insert(newstart, magicChar.ToString());
					}

					_editText.SetSelection(_editText.Length());
				}

				// Skips ahead past fixed slots, so the keyboard is chosen for the next slot that
				// takes input.
				while (this.positionIsInsertionChar(start))
				{
					start++;
				}

				if (this.positionIsDigit(start))
				{ // present contet a number keyboard
					if (!InputType.HasFlag(ClassNumber))
					{
						InputType |= ClassNumber;
					}

					if (InputType.HasFlag(ClassText))
					{
						InputType &= ~ClassText;
					}
				}
				else
				{ // prsent a text keyboard
					if (!InputType.HasFlag(ClassText))
					{
						InputType |= ClassText;
					}

					if (InputType.HasFlag(ClassNumber))
					{
						InputType &= ~ClassNumber;
					}
				}
			}
		}

		/// <summary>
		/// Check if we're currenlty at a location that is configured to be digits only
		/// </summary>
		/// <param name="pos">Position to check</param>
		/// <returns>True if it is an editable digit, false for character input field</returns>
		private bool positionIsDigit(int pos)
		{
			// Only a slot whose regex is exactly "\d" counts as a digit slot. Any other pattern
			// brings up the text keyboard.
			return (pos >= 0 &&
					pos < _regexList.Count &&
					string.Equals(_regexList[pos], "\\d", StringComparison.OrdinalIgnoreCase));
		}

		/// <summary>
		/// Checks if a position is filled with itemized data
		/// </summary>
		/// <param name="pos">Position to check</param>
		/// <returns>True if the position is itemized</returns>
		private bool positionIsInsertionChar(int pos)
		{
			return _insertionCharMap.ContainsKey(pos);
		}

		#endregion Private Methods

		#region Overridden Methods

		public void AfterTextChanged(IEditable s)
		{
			if (_isPassword && s.Length() == 0)
			{
				_editText.SetTypeface(Typeface.Default, TypefaceStyle.Normal);
			}

            _listener?.AfterTextChanged(this, s.ToString());
		}


		public void BeforeTextChanged(ICharSequence s, int start, int count, int after)
		{
			// Password text switches to monospace once the first character is typed.
			// AfterTextChanged switches it back to the default typeface when the field is emptied.
			if (_isPassword && s.Length() == 0 && after > 0)
			{
				_editText.SetTypeface(Typeface.Monospace, TypefaceStyle.Normal);
			}
		}


		public void OnTextChanged(ICharSequence s, int start, int before, int count)
		{
			if(_textInputLayout.ErrorEnabled)
			{
				HideError();
			}

			_deleting = before > 0;

			if (_needsValidation)
			{
				string textString = s.ToString();
				string validatedText = this.ValidateText(textString);
				// Cleared before the text is replaced, because setting _editText.Text calls
				// OnTextChanged again and must not validate a second time.
				_needsValidation = false;

				int selection = _editText.SelectionStart;
				_editText.Text = validatedText;
				_editText.SetSelection(selection);
			}

			if (!IsMaskUnused)
				setKeyboard();

			UpdateView();
		}

		public void OnFocusChange(View v, bool hasFocus)
		{
			if (hasFocus)
			{
				if (_textInputLayout.ErrorEnabled)
				{
					HideError();
				}

				// On focus the cursor moves to the end, which is where setKeyboard reads the next
				// slot.
				_editText.SetSelection(_editText.Length());
				setKeyboard();

				var inputMethodManager = (InputMethodManager)Context.GetSystemService(Context.InputMethodService);
				inputMethodManager.ToggleSoftInput(ShowFlags.Implicit, HideSoftInputFlags.ImplicitOnly);
			}

            if (_listener != null)
            {
                _listener.OnFocusChange(this, hasFocus);
            }

            UpdateView();
		}



		public void OnSelectionChanged(SelectionWatcherEditText sender, int start, int end)
		{
			if (!IsMaskUnused)
				setKeyboard();
		}


		public void OnClick(View view)
		{
			HideError();
		}

		public void ShowError(string msg)
		{
			_textInputLayout.ErrorEnabled = true;
			_textInputLayout.Error = msg;
		}

		public void HideError()
		{
			_textInputLayout.ErrorEnabled = false;
			_textInputLayout.Error = null;
		}

        public bool OnEditorAction(TextView v, [GeneratedEnum] ImeAction actionId, KeyEvent e)
		{
            // Due to lower Android version the Action ID is No longer active on Hard pushed keys
            // Additionally the hard push keys will be OnAction: True because there is a hardkey event
            // When this happens the phone will think the event has already been handled

            // We then manually search the listener list to find if the reception listener was attached
            // and execute our protocol

            foreach (var callback in _editorActionListeners)
            {
                callback.OnEditorAction(this, actionId);
            }

            // Returning false lets the platform's default action handling still run after the
            // listeners are called.
            return false;
        }

        public int GetId()
        {
            return Id;
        }

        public void SetImeOptions(ImeAction imeOptions)
        {
            _editText.ImeOptions = imeOptions;
        }

        public void AddOnEditorActionListener(VelroFenEditTextEditorActionListener listener)
        {
            if (_editorActionListeners == null)
            {
                _editorActionListeners = new List<VelroFenEditTextEditorActionListener>();
            }

            if (listener != null)
            {
                // The edit text's action listener is only attached once a listener is added.
                _editText.SetOnEditorActionListener(this);
                _editorActionListeners.Add(listener);
            }
        }

        public void RemoveOnEditorActionListener(VelroFenEditTextEditorActionListener listener)
        {
            _editorActionListeners?.Remove(listener);
        }

		#endregion Overridden Methods
	}
}
