/*
 * Shows a dialog with one text field, an optional message line and positive and negative buttons,
 * with every setting kept in the fragment's Arguments bundle. Create builds that bundle through
 * GetArguments, and Initialize reads it back into the views once the layout exists. OnPause writes
 * the current text back into the bundle, so a recreated dialog shows what the user had typed. The
 * input filter, input type and empty-text rule all go through UpdateInputSettings. That method
 * does nothing until Initialize has found the edit text, so values set earlier are stored and
 * applied later.
 */
using System;
using System.Text;
using Android.OS;
using Android.Views;
using Android.Widget;
using EldeRex.AndroidShared.Controls;
using Android.Text;
using Android.Runtime;
using Android.Content;
using Android.App;
using Android.Support.V7.App;
using Android.Graphics;
using Android.Support.V4.Content;
using Android.Util;
using EldeRex.AndroidShared.InputFilters;

namespace EldeRex.AndroidShared.Dialogs
{
    public class TextInputDialog : XactDialogFragment, VelroFenEditTextChangeListener
    {
        #region Private Properties

        private const string ARG_MESSAGE_KEY = "Message";
        private const string ARG_TEXT_VALUE_KEY = "TextValue";
        private const string ARG_MIN_NUM_LINES_KEY = "MinNumLines";
        private const string ARG_TEXT_HINT_KEY = "TextHint";
        private const string ARG_SELECT_ALL_ON_FOCUS_KEY = "SelectAllOnFocus";
        private const string ARG_DISABLE_POS_BTN_ON_EMPTY_KEY = "DisableOnEmpty";

        private const int DEFAULT_NUM_MIN_LINES = 2;

        protected XactEditText _editText;

        private IInputFilter _inputFilter = null;
        /// <summary>
        /// By default the field accepts multi-line text with autocorrect, and the keyboard offers a
        /// newline key; the InputType property replaces the whole set.
        /// </summary>
        private InputTypes _inputType = Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextFlagMultiLine | Android.Text.InputTypes.TextFlagAutoCorrect | Android.Text.InputTypes.TextFlagImeMultiLine;

        #endregion

        #region Constructors
        public TextInputDialog()
        {
        }

        /// <summary>
        /// A null positiveText falls back to a shared resource string, so the positive button
        /// always has a label.
        /// </summary>
        protected TextInputDialog(string title, string positiveText, string negativeText)
            : base(Resource.Layout.Dlg_TextInput, title, positiveText ?? Shared.Res.RS.OK, negativeText)
        { }
        #endregion

        #region Static Methods

        public static TextInputDialog Create(string title, string hintText, string initialTextValue, string button1Text, string button2Text, bool autoDismiss, string message = null)
        {
            // Only the hint, the initial text and the message go into the bundle; the button texts
            // go to the base constructor instead.
            Bundle args = GetArguments(hintText, initialTextValue, message);
            return new TextInputDialog(title, button1Text, button2Text)
            {
                DismissOnPositiveButton = autoDismiss,
                DismissOnNegativeButton = autoDismiss,
                Arguments = args
            };
        }

        protected static Bundle GetArguments(string hintText, string initialTextValue, string message)
        {
            Bundle args = new Bundle();
            args.PutString(ARG_TEXT_HINT_KEY, hintText);
            args.PutString(ARG_TEXT_VALUE_KEY, initialTextValue);
            // The message key is added only when a message is given, because Initialize uses the
            // presence of the key to decide whether the message line is shown.
            if (message != null)
            {
                args.PutString(ARG_MESSAGE_KEY, message);
            }

            return args;
        }
        #endregion

        #region Overriden Methods

        public override void Initialize(Bundle savedInstanceState, View view)
        {
            Bundle args = Arguments;

            _editText = view.FindViewById<XactEditText>(Resource.Id.etInput);

            _editText.Text = args.GetString(ARG_TEXT_VALUE_KEY);
            _editText.Title = args.GetString(ARG_TEXT_HINT_KEY);

            TextView messageTextLines = view.FindViewById<TextView>(Resource.Id.lblMessage);

            if (args.ContainsKey(ARG_MESSAGE_KEY))
            {
                messageTextLines.Visibility = ViewStates.Visible;
                messageTextLines.Text = args.GetString(ARG_MESSAGE_KEY);
            }
            else
            {
                messageTextLines.Visibility = ViewStates.Gone;
            }

            // Applies any filter, input type or empty-text setting assigned before the views
            // existed.
            UpdateInputSettings();

            AdjustDialogWidth(false);

        } // End Initialize


        public override void OnPause()
        {
            base.OnPause();

            // Saving the text under the same key Initialize reads lets a rebuilt dialog restore
            // the typed text instead of the initial value.
            Arguments.PutString(ARG_TEXT_VALUE_KEY, TextValue);
        } // End OnPause
        #endregion

        #region Public Properties

        public string TextValue
        {
            get { return _editText.Text; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Expects Arguments to be set, as Create does. A CursorInputFilter is given the inner
        /// EditText before it is installed. With no filter, an empty array clears any filter set
        /// earlier.
        /// </summary>
        private void UpdateInputSettings()
        {
            if (_editText == null)
            {
                return;
            }

            if (_inputFilter != null)
            {
                CursorInputFilter cursorFilter = _inputFilter as CursorInputFilter;
                if (cursorFilter != null)
                    cursorFilter.EditText = _editText.EditText;

                _editText.InputFilters = new IInputFilter[] { _inputFilter };
            }
            else
            {
                _editText.InputFilters = new IInputFilter[0];
            }

            _editText.InputType = _inputType;
            bool disable = Arguments.GetBoolean(ARG_DISABLE_POS_BTN_ON_EMPTY_KEY, false);
            if (disable)
            {
                _editText.SetChangeListener(this);
                // Running OnChange right away sets the button state for the current text, so an
                // empty starting value begins with the button disabled.
                OnChange(this._editText);
            }
            else
            {
                _editText.SetChangeListener(null);
                // Clearing the listener and re-enabling the button undoes an earlier empty-text
                // rule.
                PositiveButtonEnabled = true;
            }
        }

        public IInputFilter InputFilter
        {
            get { return _inputFilter; }
            set
            {
                _inputFilter = value;
                UpdateInputSettings();
            }
        }

        public InputTypes InputType
        {
            get { return _inputType; }
            set
            {
                _inputType = value;
                UpdateInputSettings();
            }
        }

        public int MinNumLines
        {
            get
            {
                // Returns 2 when no value has been stored.
                return Arguments.GetInt(ARG_MIN_NUM_LINES_KEY, DEFAULT_NUM_MIN_LINES);
            }
            set
            {
                Arguments.PutInt(ARG_MIN_NUM_LINES_KEY, value);
            }
        }

        public string TextHint
        {
            get { return Arguments.GetString(ARG_TEXT_HINT_KEY, Shared.Res.RS.LBL_FIELD_HINT); }
            set
            {
                Arguments.PutString(ARG_TEXT_HINT_KEY, value);
            }
        }

        public bool SelectAllOnFocus
        {
            get { return Arguments.GetBoolean(ARG_SELECT_ALL_ON_FOCUS_KEY, false); }
            set
            {
                Arguments.PutBoolean(ARG_SELECT_ALL_ON_FOCUS_KEY, value);
            }
        }

        public bool DisablePositiveButtonIfEmptyText
        {
            get { return Arguments.GetBoolean(ARG_DISABLE_POS_BTN_ON_EMPTY_KEY, false); }
            set
            {
                Arguments.PutBoolean(ARG_DISABLE_POS_BTN_ON_EMPTY_KEY, value);
                // Reapplies the settings at once, so switching the rule on or off takes effect on
                // a dialog that is already showing.
                UpdateInputSettings();
            }
        }

        public void SetInputError(string errorText)
        {
            _editText.ShowError(errorText);
        }


        public void OnChange(XactEditText sender)
        {
            string txt = sender.Text?.Trim() ?? string.Empty;
            // Text made only of spaces counts as empty: "  " disables the button, while " a "
            // enables it.
            PositiveButtonEnabled = !string.IsNullOrWhiteSpace(txt) ;
        }
        #endregion
    }
}
