/*
 * Provides a compound control that inflates a TextInputLayout around an EditText and exposes a
 * title (the floating hint), text, an initial hint, input type and error display. It relays the
 * EditText's events to one focus listener, one change listener and a list of editor-action
 * listeners. The text is mirrored in _text: OnTextChanged copies typed text into it, and setting
 * Text pushes it back through Update. AfterTextChanged calls the change listener directly or, when
 * IsDebounceEnabled is set, after two seconds without changes through a one-shot timer. Members
 * that use EditText or _textInputLayout depend on Initialize having run, and SaveProperty copies
 * the text into a bound Property.
 */
using System;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using EldeRex;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.AndroidShared.Utilities;
using Java.Lang;
using System.Collections.Generic;
using System.Timers;
using Shared;
using Sketch.Busi;
using View = Android.Views.View;

namespace EldeRex.AndroidShared.Controls
{
    public class XactEditText : XactControl, ITextWatcher, View.IOnFocusChangeListener, TextView.IOnEditorActionListener, View.IOnClickListener, IErrorView, ISavablePropertyView, VelroFenEditText
    {
        public delegate void VoidXactEditText(XactEditText view);

        /// <summary>
        /// Child 0 of the inflated layout, assigned in Initialize.
        /// </summary>
        private Android.Support.Design.Widget.TextInputLayout _textInputLayout;
        private string _title;
        /// <summary>
        /// Kept equal to the EditText's text by OnTextChanged, so reads do not go through the view.
        /// </summary>
        private string _text;
        private string _initialHint;
        private bool _isPassword;

        private VelroFenEditTextFocusListener _focusListener;
        private VelroFenEditTextChangeListener _changeListener;
        private List<VelroFenEditTextEditorActionListener> _editorActionListeners;

        private const int DebounceTimerInMilliseconds = 2000;
        private Timer _debounceTimer;

        /// <summary>
        /// Only subclasses can read the delegate; OnClick invokes it.
        /// </summary>
        public VoidXactEditText OnClickTitle
        {
            protected get;
            set;
        }

        public string Title
        {
            get => _title;
            set {
                _title = value;
                Update();
            }
        }

        public virtual string Text
        {
            get => _text; 
            set {
                _text = value;
                Update();
            }
        }

        public string InitialHint
        {
            get => _initialHint;
            set {
                _initialHint = value;
                // Passing false refreshes the hint and title without reassigning the EditText's
                // text, which would fire the text watcher again.
                Update(false);
            }
        }

        public EditText EditText { get; private set; }

        /// <summary>
        /// Enables or disables only the inner EditText, not the layout around it.
        /// </summary>
        public override bool Enabled
        {
            get => EditText.Enabled;
            set => EditText.Enabled = value;
        }

        public bool IsSingleLine
        {
            set => EditText.SetSingleLine(value);
        }

        public bool IsDebounceEnabled { get; set; }

        public IInputFilter[] InputFilters {
            set => EditText.SetFilters(value);
        }


        public InputTypes InputType
        {
            get => EditText.InputType;
            set {
                EditText.InputType = value;
                // The password check is redone on every assignment. The monospace/normal typeface
                // switching in the text watcher depends on this flag.
                _isPassword = InputTypeIsPassword (value);
                if (_isPassword) {
                    EditText.SetTypeface (Typeface.Default, TypefaceStyle.Normal);
                    // Tints the visibility toggle to match the text colours.
                    _textInputLayout.SetPasswordVisibilityToggleTintList (EditText.TextColors);
                    _textInputLayout.PasswordVisibilityToggleEnabled = true;
                }
            }
        }

        public bool IsErrorShowing => _textInputLayout.ErrorEnabled;

        public override DataEntryType DataEntryType => DataEntryType.Keyboard;

        public XactEditText(Context context) : base(context)
        {
        }

        public XactEditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public XactEditText(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        protected override void Initialize(IAttributeSet attrs, int defStyle)
        {
            TypedArray attributes = GetContext().ObtainStyledAttributes(attrs, Resource.Styleable.XactEditText);
            string contentDescription = attributes.GetString(Resource.Styleable.XactView_contentDescription);
            bool enabled = attributes.GetBoolean(Resource.Styleable.XactView_enabled, true);
            bool isSingleLine = attributes.GetBoolean(Resource.Styleable.XactEditText_singleLine, false);
            // Defaults to plain text when the attribute is missing.
            InputTypes inputType = (InputTypes) attributes.GetInt(Resource.Styleable.XactEditText_editableInputType, (int) InputTypes.ClassText);
            // -1 means the attribute was not set, and the EditText's own ImeOptions and hint style
            // are then left alone.
            int imeOptions = attributes.GetInt(Resource.Styleable.XactEditText_imeOptions, -1);
            int touchGravity = attributes.GetInt(Resource.Styleable.XactEditText_touchGravity, 0);
            int textHintStyle = attributes.GetResourceId(Resource.Styleable.XactEditText_hintTextAppearanceX, -1);
            attributes.Recycle();

            // Writes the parsed strings straight into the fields, which avoids an Update before
            // the views exist.
            GetXactStrings(attrs, out _title, out _text);

            Orientation = Android.Widget.Orientation.Vertical;
            // Inflated with attachToRoot set to true, so the layout becomes this view's first
            // child.
            GetContext().GetSystemService("layout_inflater").JavaCast<LayoutInflater>()
                .Inflate(Resource.Layout.control_edittext, this, true);
            
            _textInputLayout = (Android.Support.Design.Widget.TextInputLayout) GetChildAt(0);
            _textInputLayout.SetOnClickListener(this);
            _textInputLayout.ContentDescription = contentDescription + "_title";
            if (textHintStyle != -1)
            {
                _textInputLayout.SetHintTextAppearance(textHintStyle);    
            }
            // With AutoReset false, each Start fires Elapsed at most once.
            _debounceTimer = new Timer()
            {
                Interval = DebounceTimerInMilliseconds,
                Enabled = false,
                AutoReset = false
            };
            // Timer events run off the UI thread, so the change listener call is posted back to the
            // UI thread when debounce is on.
            _debounceTimer.Elapsed += OnDebounceEvent;

            EditText = _textInputLayout.EditText;
            EditText.Enabled = enabled;
            EditText.SetSingleLine(isSingleLine);
            // This control becomes the inner EditText's text watcher and focus listener.
            // Subclasses hook in by overriding OnFocusChange and SetChangeListener.
            EditText.AddTextChangedListener(this);
            EditText.OnFocusChangeListener = this;
            EditText.Gravity = (GravityFlags) touchGravity;
            // Assigned through the property so the password handling runs; _textInputLayout is
            // already set above.
            InputType = inputType;
            EditText.ContentDescription = contentDescription;
            if (imeOptions != -1)
            {
                EditText.ImeOptions = (ImeAction) imeOptions;
            }

            // Pushes the title and text from the attributes into the views.
            Update();
        }

        // Displays the view with its current data
        private void Update(bool setText = true)
        {
            if (setText)
            {
                // Assigning EditText.Text fires the watcher, so OnTextChanged writes the same
                // value back to _text and AfterTextChanged notifies the change listener.
                EditText.Text = _text;
            }
            
            EditText.Hint = _initialHint;
            _textInputLayout.Hint = _title;
        }

        private static bool InputTypeIsPassword(InputTypes inputTypes) {
            // The variation bits are compared as a whole, since variations share bits with each
            // other.
            var variation = (int) (inputTypes & InputTypes.MaskVariation);
            return variation == (int) InputTypes.TextVariationPassword
                || variation == (int) InputTypes.TextVariationVisiblePassword
                || variation == (int) InputTypes.TextVariationWebPassword;
        }

        public void SetFocusListener(VelroFenEditTextFocusListener listener)
        {
            _focusListener = listener;
        }

        /// <summary>
        /// Virtual so that a subclass can intercept changes before forwarding them.
        /// </summary>
        public virtual void SetChangeListener(VelroFenEditTextChangeListener listener)
        {
            _changeListener = listener;
        }

        public int GetId()
        {
            return Id;
        }

        public void SetImeOptions(ImeAction imeOptions)
        {
            EditText.ImeOptions = imeOptions;
        }

        public void AddOnEditorActionListener(VelroFenEditTextEditorActionListener listener)
        {
            // The list is created on the first call even when the listener is null.
            if (_editorActionListeners == null)
            {
                _editorActionListeners = new List<VelroFenEditTextEditorActionListener>();
            }
            if (listener != null)
            {
                // Installs this control as the EditText's action handler once a real listener
                // exists, so events fan out through OnEditorAction.
                EditText.SetOnEditorActionListener(this);
                _editorActionListeners.Add(listener);
            }
        }

        public void RemoveOnEditorActionListener(VelroFenEditTextEditorActionListener listener)
        {
            _editorActionListeners?.Remove(listener);
        }

        public void DisableTextSuggestions()
        {
            // If the current variation is plain text, the result equals the visible-password
            // variation, so the InputType setter also treats the field as a password and enables
            // the visibility toggle.
            InputType |= InputTypes.TextVariationVisiblePassword;
        }

        public void AfterTextChanged(IEditable s)
        {
            // Together with BeforeTextChanged, a password field uses monospace while it has
            // content and returns to the normal typeface once emptied.
            if (_isPassword && s.Length() == 0) {
                EditText.SetTypeface (Typeface.Default, TypefaceStyle.Normal);
            }

            if(IsDebounceEnabled)
            {
                // Each change restarts the countdown, so the listener fires two seconds after the
                // last change.
                RestartDebounceTimer();
            }
            else
            {
                _changeListener?.OnChange(this);
            }
        }

        public void BeforeTextChanged (ICharSequence s, int start, int count, int after)
        {
            if (_isPassword && s.Length () == 0 && after > 0) {
                EditText.SetTypeface (Typeface.Monospace, TypefaceStyle.Normal);
            }
        }

        public void OnTextChanged (ICharSequence s, int start, int before, int count)
        {
            // Any edit clears a visible error.
            if (_textInputLayout.ErrorEnabled) {
                HideError ();
            }
            // Refreshes the mirror and hint without writing the text back, which would re-enter
            // the watcher.
            _text = s.ToString ();
            Update (false);
        }

        private void RestartDebounceTimer()
        {
            // Stop followed by Start resets the full interval.
            _debounceTimer.Stop();
            _debounceTimer.Start();
        }

        private void OnDebounceEvent(object sender, ElapsedEventArgs e)
        {
            // The listener is read when the posted action runs, so a listener replaced in the
            // meantime receives the call.
            Post(() => _changeListener?.OnChange(this));
        }

        public virtual void OnFocusChange(View v, bool hasFocus)
        {
			// Clear off the initial hint when gaining focus
			if (!string.IsNullOrEmpty(_initialHint)) {
				// Runs whenever the hint is non-empty, on losing focus as well. The Update calls
				// below push the cleared hint.
				_initialHint = string.Empty;
			}

			// Clear off the error message when gaining focus
			if (_textInputLayout.ErrorEnabled & hasFocus) {
				HideError();
			}

			// While the flag is off, the AfterTextChanged fired by Update's text assignment
			// notifies the change listener immediately instead of restarting the timer.
			if (IsDebounceEnabled)
            {
                // Disable isDebounceEnabled so we don't recursively call this event handler
                IsDebounceEnabled = false;
                Update();
                IsDebounceEnabled = true;

                if(!hasFocus)
                {
                   // A pending debounced notification is dropped on blur, since the Update above
                   // has already notified the listener directly.
                   _debounceTimer.Stop();
                }

            } else {
				Update();
            }

            // Reassigning the text moves the cursor, so it is put back at the end.
            EditText.SetSelection(EditText.Length());
			// Send event to controller for any additional focus event 
			_focusListener?.OnFocusChange (this, hasFocus);
        }

        public bool OnEditorAction(TextView v, ImeAction actionId, KeyEvent e)
        {
            // A hardware Enter key on key down is consumed without notifying anyone. On key up the
            // event is mapped to the configured ImeOptions action.
            if (actionId == ImeAction.Unspecified)
            { // Hardware only... no software tied to this flag
                if (e != null && e.KeyCode == Keycode.Enter && e.Action == KeyEventActions.Up)
                {
                    actionId = EditText.ImeOptions;
                }
                else
                {
                    // We don't want the updates to happen on just pressing enter, only releasing
                    return true;
                }
            }

            // Every registered listener receives each action, whatever its value.
            foreach (VelroFenEditTextEditorActionListener listener in _editorActionListeners)
            {
                listener.OnEditorAction(this, actionId);
            }
            // Reports the action as handled only when at least one listener is registered.
            return _editorActionListeners?.Any() ?? false;
        }

	    public void OnClick (View view) {
		    // Only taps on the title layout, not on the EditText, invoke OnClickTitle.
		    if (view == _textInputLayout && OnClickTitle != null) {
			    OnClickTitle (this);
		    }
	    }

	    public void ShowError(string msg)
        {
            // Enabling the error area before setting the message shows it inside the
            // TextInputLayout.
            _textInputLayout.ErrorEnabled = true;
            _textInputLayout.Error = msg;
        }

        public void HideError()
        {
            _textInputLayout.ErrorEnabled = false;
            _textInputLayout.Error = null;
        }

        public virtual void SaveProperty()
        {
            // Only string-valued properties are written, and only when the text differs, so
            // HandleChange fires on real changes only. string.Equals treats two nulls as equal.
            if(Prop != null && Prop.Value is string && !string.Equals((string)Prop.Value, Text))
            {
                Prop.Value = Text;

                HandleChange?.Invoke(Prop);
            }
        }

        public HandlePropertyChangeDelegate HandleChange { get; set; }

        public Property Prop { get; set; }
    }
}
