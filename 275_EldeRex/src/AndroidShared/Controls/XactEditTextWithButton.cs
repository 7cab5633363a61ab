/*
 * Wraps an EditText hosted in a TextInputLayout and a trailing ImageView in a horizontal row,
 * configured from XML attributes, and relays typing, focus, taps, editor actions and errors to
 * listeners set from outside. The _text and _title fields mirror the field content and hint. The
 * setters push them into the views through Update, while the text watcher copies typed text back
 * without setting it again. Edits reach a bound Property only when SaveProperty is called, which
 * stores the current Text and raises HandleChange if the value differs. Editor-action listeners
 * are kept in a list created on first use, and the EditText is hooked only once a listener is
 * added.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.Content;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Java.Lang;
using Shared.Res;
using Sketch.Busi;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.AndroidShared.Utilities;
using static Android.Views.View;
using View = Android.Views.View;

namespace EldeRex.AndroidShared.Controls
{
    public class XactEditTextWithButton : XactControl, ITextWatcher, View.IOnFocusChangeListener, View.IOnClickListener, IErrorView, ISavablePropertyView, TextView.IOnEditorActionListener, VelroFenEditText
    {
        private const int NORMAL_VIEW = 0;
        private const int ERROR_VIEW = 1;

        private VelroFenEditTextWithButtonListener _listener;
        private VelroFenEditTextWithButtonFocusListener _focusListener;
        private List<VelroFenEditTextEditorActionListener> _editorActionListeners;
        private VelroFenEditTextWithButtonChangeListener _changeListener;
        private TextInputLayout _textInputLayout;
        private EditText _editText;
        private ImageView _imgIcon;
        /// <summary>
        /// Invoked when the TextInputLayout container itself is clicked; such a tap does not reach
        /// the icon listener.
        /// </summary>
        public VoidXactEditTextWithButton OnClickTitle { protected get; set; }

        private string _title;
        public string Title
        {
            get { return _title; }
            // Update refreshes both the hint and the EditText text, so setting Title also rewrites
            // the field from _text.
            set { _title = value; Update(); }
        }

        private string _text;
        public string Text
        {
            get { return _text; }
            // Writing the EditText text fires the text watcher. OnTextChanged writes the same
            // value back into _text and AfterTextChanged notifies the change listener, so
            // programmatic sets are reported just like typing.
            set { _text = value; Update(); }
        }
        public EditText EditText
        {
            get { return _editText; }
        }
        public Drawable Icon
        {
            set
            {
                _imgIcon.SetImageDrawable(value);
                // Uses the default color-filter mode with a fixed gray, whereas an icon from XML
                // is tinted with SrcIn and a configurable color.
                _imgIcon.SetColorFilter(new Color(ContextCompat.GetColor(Context, Resource.Color.gray_dark)));
            }

        }
        public bool TextEnabled
        {
            get { return _editText.Enabled; }
            set { _editText.Enabled = value; }
        }

        public IInputFilter[] InputFilters
        {
            set { _editText.SetFilters(value); }
        }

        public InputTypes InputType
        {
            set { _editText.InputType = value; }
        }
        /// <summary>
        /// A disabled ImageView does not perform clicks, so disabling the button stops
        /// OnButtonClick from reaching the listener.
        /// </summary>
        public bool ButtonEnabled { get { return _imgIcon.Enabled; } set { _imgIcon.Enabled = value; } }

        public GravityFlags ButtonGravity
        {
            set
            {
                // The gravity applies only when the icon sits in a LinearLayout; with any other
                // layout params the value is ignored.
                if (_imgIcon.LayoutParameters is LinearLayout.LayoutParams)
                {
                    (_imgIcon.LayoutParameters as LinearLayout.LayoutParams).Gravity = value;
                    _imgIcon.RequestLayout();
                }
            }
        }

        public override DataEntryType DataEntryType
        {
            get { return DataEntryType.Keyboard; }
        }



        /**
            |BUTTON:Button listener|
        **/
        public void SetFocusListener(VelroFenEditTextWithButtonFocusListener listener)
        {
            _focusListener = listener;
        }
        public void SetListener(VelroFenEditTextWithButtonListener listener)
        {
            _listener = listener;
        }
        public virtual void SetChangeListener(VelroFenEditTextWithButtonChangeListener listener)
        {
            _changeListener = listener;
        }

        /**
            |OVERRIDES|
        **/
        public XactEditTextWithButton(Context context) : base(context)
        {
            Initialize(context, null);
        }

        public XactEditTextWithButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(context, attrs);
        }

        public XactEditTextWithButton(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize(context, attrs);
        }
        private void Initialize(Context context, IAttributeSet attrs)
        {
            // All attributes are read before Recycle, after which the typed array must not be
            // used.
            var typedArray = context.ObtainStyledAttributes(attrs, Resource.Styleable.XactEditTextWithButton);
            var isEnabled = typedArray.GetBoolean(Resource.Styleable.XactEditTextWithButton_enabled, true);
            var inputType = (InputTypes) typedArray.GetInt(Resource.Styleable.XactEditTextWithButton_input_type, (int) InputTypes.ClassText);
            var imeActionLabel = typedArray.GetString(Resource.Styleable.XactEditTextWithButton_imeActionLabel);
            // A value of -1 marks an absent imeOptions attribute, so the EditText keeps its own
            // default; see the check below.
            var imeOptions = typedArray.GetInt(Resource.Styleable.XactEditTextWithButton_imeOptions, -1);
            var iconTint = typedArray.GetColor(Resource.Styleable.XactEditTextWithButton_icon_tint, ContextCompat.GetColor(context, Resource.Color.gray_dark));
            var paddingLeft = typedArray.GetDimensionPixelSize(Resource.Styleable.XactEditTextWithButton_paddingLeft, 0);
            var paddingRight = typedArray.GetDimensionPixelSize(Resource.Styleable.XactEditTextWithButton_paddingRight, 0);
            var paddingTop = typedArray.GetDimensionPixelSize(Resource.Styleable.XactEditTextWithButton_paddingTop, 0);
            var paddingBottom = typedArray.GetDimensionPixelSize(Resource.Styleable.XactEditTextWithButton_paddingBottom, 0);
            var iconDrawable = typedArray.GetDrawable(Resource.Styleable.XactEditTextWithButton_icon_src);
            typedArray.Recycle();

            // The out parameters write the backing fields directly and bypass the Title and Text
            // setters. Those setters call Update, which needs _editText and _textInputLayout, and
            // these are not assigned until after inflation.
            GetXactStrings(attrs, out _title, out _text);

            Orientation = Orientation.Horizontal;

            var inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            // Attaching to this view makes the layout's children direct children of this control.
            // The code below relies on the TextInputLayout being child 0 and the ImageView being
            // child 1.
            inflater.Inflate(Resource.Layout.xact_edit_text_with_button, this, true);

            _textInputLayout = (TextInputLayout)GetChildAt(0);
            _textInputLayout.SetOnClickListener(this);

            _editText = _textInputLayout.EditText;
            _editText.InputType = inputType;
            _editText.AddTextChangedListener(this);
            _editText.OnFocusChangeListener = this;
            // The imeActionLabel attribute is used as the field's content description.
            _editText.ContentDescription = imeActionLabel;
            if (imeOptions != -1)
            {
                _editText.ImeOptions = (ImeAction)imeOptions;
            }


            _imgIcon = (ImageView)GetChildAt(1);
            _imgIcon.SetOnClickListener(this);
            // Tint and padding are applied only when the icon comes from XML; an icon set later
            // through Icon gets neither the custom tint nor this padding.
            if (iconDrawable != null)
            {
                _imgIcon.SetImageDrawable(iconDrawable);
                _imgIcon.SetColorFilter(iconTint, PorterDuff.Mode.SrcIn);
                _imgIcon.SetPadding(paddingLeft, paddingTop, paddingRight, paddingBottom);
            }

            Enabled = isEnabled;

            Update();
        }

        /**
            |PRIVATE METHODS|
        **/
        private void Update(bool setText = true)
        {
            // Callers inside the text watcher pass false, because assigning the EditText text
            // there would re-enter the watcher in a loop and would also reset the caret.
            if (setText)
            {
                _editText.Text = _text;
            }
            _textInputLayout.Hint = _title;
        }

        public void AfterTextChanged(IEditable s)
        {
            _changeListener?.OnChange(this);
        }

        public void BeforeTextChanged(ICharSequence s, int start, int count, int after)
        {
            //noop
        }

        public void OnTextChanged(ICharSequence s, int start, int before, int count)
        {
            // Keeps _text in step with typing without pushing the value back into the view.
            _text = s.ToString();
            Update(false);
        }

        /**
           |ON FOCUS CHANGE LISTENER IMPLEMENTATION|
        **/
        public void OnFocusChange(View v, bool hasFocus)
        {
            // Refreshes the hint on every focus change, leaving the field text and caret as they
            // are.
            Update(false);
            if (hasFocus)
            {
                HideError();
            }
            // The listener receives this control as the sender, not the inner EditText.
            _focusListener?.OnFocusChange(this, hasFocus);
        }

        public void OnClick(View view)
        {
            if (view == _textInputLayout)
            {
                // Returns early so a title tap never falls through to the icon branch.
                OnClickTitle?.Invoke(this);
                return;
            }

            if (view == _imgIcon && _listener != null)
            {
                _listener.OnButtonClick(this);
            }
        }

        public void ShowError(string msg)
        {
            // ErrorEnabled is set first so the layout reserves the error area before the message
            // is assigned; HideError reverses the order and collapses the area again.
            _textInputLayout.ErrorEnabled = true;
            _textInputLayout.Error = msg;
        }

        public void HideError()
        {
            _textInputLayout.Error = null;
            _textInputLayout.ErrorEnabled = false;
        }


        public virtual void SaveProperty()
        {
            // Only string-valued properties are written, and only when the value differs. Example:
            // with a Value of "12" and a Text of "12" nothing happens; with a Text of "13" the
            // property stores "13" and HandleChange is raised with it.
            if (Prop != null && Prop.Value is string && !string.Equals((string)Prop.Value, Text))
            {
                Prop.Value = Text;
                HandleChange?.Invoke(Prop);
            }
        }

        public HandlePropertyChangeDelegate HandleChange { get; set; }

        public Property Prop { get; set; }

        public bool OnEditorAction(TextView v, [GeneratedEnum] ImeAction actionId, KeyEvent e)
        {
            // The list is non-null here because only AddOnEditorActionListener registers this
            // method with the EditText, and it creates the list first. Listeners run in the order
            // they were added.
            foreach (var listener in _editorActionListeners)
            {
                listener.OnEditorAction(this, actionId);
            }
            // Returning false leaves the action unconsumed, so the EditText's default IME handling
            // still runs after the listeners.
            return false;
        }

        public int GetId()
        {
            return this.Id;
        }

        public void SetImeOptions(ImeAction imeOptions)
        {
            _editText.ImeOptions = imeOptions;
        }

        public void AddOnEditorActionListener(VelroFenEditTextEditorActionListener listener)
        {
            // The list is created on first use. A null listener still causes the list to be
            // created but does not hook the EditText.
            if (_editorActionListeners == null)
            {
                _editorActionListeners = new List<VelroFenEditTextEditorActionListener>();
            }

            if (listener != null)
            {
                _editText.SetOnEditorActionListener(this);
                _editorActionListeners.Add(listener);
            }
        }

        public void RemoveOnEditorActionListener(VelroFenEditTextEditorActionListener listener)
        {
            // The EditText stays hooked after removal; with an empty list OnEditorAction simply
            // notifies no one.
            _editorActionListeners?.Remove(listener);
        }

        public delegate void VoidXactEditTextWithButton(XactEditTextWithButton view);
    }

    /// <summary>
    /// Adapts the button-click callback to an Action; the view argument is not passed on.
    /// </summary>
    public class XactEditTextWithButtonListener : VelroFenEditTextWithButtonListener
    {
        public Action OnButtonClickAction { get; set; }
        public void OnButtonClick(XactEditTextWithButton view)
        {
            OnButtonClickAction?.Invoke();
        }
    }

    /// <summary>
    /// Adapts focus changes to an Action that receives both the sender and the focus flag.
    /// </summary>
    public class XactEditTextWithButtonFocusListener : VelroFenEditTextWithButtonFocusListener
    {
        public Action<XactEditTextWithButton, bool> OnFocusChangeAction { get; set; }
        public void OnFocusChange(XactEditTextWithButton sender, bool hasFocus)
        {
            OnFocusChangeAction?.Invoke(sender, hasFocus);
        }
    }
}
