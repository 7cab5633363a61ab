/*
 * Presents a titled pair of radio buttons that can also be left with neither checked, giving three
 * states: option one, option two or unspecified. The private Initialize, called from every
 * constructor, inflates the layout and applies labels, enabled state and starting selection from
 * XML attributes. Only after that does it register the control as the radio group's listener. The
 * selection setters keep the pair consistent: clearing one option checks the other, and
 * Unspecified is the only way to uncheck both. Any checked change hides the error text and
 * notifies the listener.
 */
using Android.Content;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;

using Shared;
using EldeRex.AndroidShared.Interfaces;
using Sketch.Busi;
using View = Android.Views.View;
using Res = Shared.Res;

namespace EldeRex.AndroidShared.Controls
{
    public class XactTriStateControl : XactControl, RadioGroup.IOnCheckedChangeListener, IErrorView
    {
        const float EnabledAlpha = 1.0f;
        const float DisabledAlpha = 0.5f;

        private TextView _titleTextView;
        private TextView _errorTextView;
        private RadioGroup _radioGroup;
        private RadioButton _button1;
        private RadioButton _button2;
        private LinearLayout _controlsLayout;

        private VelroFenTriStateControlListener _listener;

        public XactTriStateControl(Context context) : base(context)
        {
            Initialize(context, null);
        }

        public XactTriStateControl(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(context, attrs);
        }

        public XactTriStateControl(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize(context, attrs);
        }

        public void SetListener(VelroFenTriStateControlListener listener)
        {
            _listener = listener;
        }

        /// <summary>
        /// Adds the view to the row holding the radio group, after the group and after any views
        /// added earlier.
        /// </summary>
        public void AppendViewAfterRadioButtons(View view)
        {
            _controlsLayout.AddView(view);
        }

        private void Initialize(Context context, IAttributeSet attrs)
        {
            // The attributes are read and the array recycled before inflation; the title comes
            // separately through GetXactTitle.
            global::Android.Content.Res.TypedArray ta = context.ObtainStyledAttributes(attrs, Resource.Styleable.XactTriStateControl);

            var title = GetXactTitle(attrs);

            var button1Text = ta.GetString(Resource.Styleable.XactTriStateControl_optionOneText);
            var button2Text = ta.GetString(Resource.Styleable.XactTriStateControl_optionTwoText);
            // 0 clears both buttons, and 1 or 2 picks an option; any other value leaves the
            // buttons as inflated.
            var startingSelection = ta.GetInt(Resource.Styleable.XactTriStateControl_startingSelection, 0);
            var enabled = ta.GetBoolean(Resource.Styleable.XactTriStateControl_controlEnabled, true);

            ta.Recycle();

            Orientation = global::Android.Widget.Orientation.Vertical;

            var inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            inflater.Inflate(Resource.Layout.xact_layout_tri_state, this, true);

            // The layout must hold the title, the controls row and the error text as children 0 to
            // 2, with the radio group first in the controls row and the two buttons first in the
            // group; otherwise these casts throw.
            _titleTextView = (TextView)GetChildAt(0);
            _controlsLayout = (LinearLayout)GetChildAt(1);
            _radioGroup = (RadioGroup)_controlsLayout.GetChildAt(0);
            _button1 = (RadioButton)_radioGroup.GetChildAt(0);
            _button2 = (RadioButton)_radioGroup.GetChildAt(1);
            _errorTextView = (TextView)GetChildAt(2);
            _errorTextView.Visibility = ViewStates.Gone;

            if (title != null)
            {
                Title = title;
            }

            // Labels missing from the XML fall back to the shared yes and no strings.
            Option1Text = button1Text ?? Res.RS.YES;
            Option2Text = button2Text ?? Res.RS.NO;
            Enabled = enabled;

            switch (startingSelection)
            {
                case 0:
                    Unspecified = true;
                    break;

                case 1:
                    // With enabled false nothing is checked: a false value in either option setter
                    // would select the other option.
                    if (enabled)
                    {
                        Option1Selected = true;
                    }
                    break;

                case 2:
                    if (enabled)
                    {
                        Option2Selected = true;
                    }
                    break;
            }

            // Registered last so that the starting selection above does not reach
            // OnCheckedChanged.
            _radioGroup.SetOnCheckedChangeListener(this);
        }

        public string Title
        {
            get { return _titleTextView.Text; }
            set { _titleTextView.Text = value; }
        }

        public bool Unspecified
        {
            // Unspecified means neither button is checked, which is also the state after
            // ClearCheck.
            get { return !_button1.Checked && !_button2.Checked; }

            set
            {
                // Assigning false does nothing; leaving the unspecified state requires selecting
                // an option.
                if (value)
                {
                    _radioGroup.ClearCheck();
                }
            }
        }

        public bool Option1Selected
        {
            get { return _button1.Checked; }

            set
            {
                if (value)
                {
                    _radioGroup.Check(_button1.Id);
                }
                else
                {
                    // Clearing option one checks option two instead; the nested call receives
                    // true, so it does not recurse back here.
                    Option2Selected = true;
                }

                // Runs on every assignment, so a programmatic selection also removes an error that
                // is shown.
                HideError();
            }
        }

        public bool Option2Selected
        {
            get { return _button2.Checked; }

            set
            {
                if (value)
                {
                    _radioGroup.Check(_button2.Id);
                }
                else
                {
                    Option1Selected = true;
                }

                HideError();
            }
        }

        public string Option1Text
        {
            get { return _button1.Text; }
            set { _button1.Text = value; }
        }

        public string Option2Text
        {
            get { return _button2.Text; }
            set { _button2.Text = value; }
        }

        public override bool Enabled
        {
            get { return base.Enabled; }
            set
            {
                // Both buttons follow the control's enabled state, so neither can be toggled while
                // it is disabled.
                base.Enabled = value;
                _button1.Enabled = value;
                _button2.Enabled = value;
            }
        }

        public override DataEntryType DataEntryType
        {
            get { return DataEntryType.Touch; }
        }

        public void ShowError(string msg)
        {
            _errorTextView.Visibility = ViewStates.Visible;
            _errorTextView.Text = msg;
        }

        public void HideError()
        {
            if(_errorTextView.Visibility == ViewStates.Visible)
            {
                _errorTextView.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Called for user taps and for any Check or ClearCheck made after registration; the error
        /// is hidden before the listener is told.
        /// </summary>
        public void OnCheckedChanged(RadioGroup group, int checkedId)
        {
            HideError();

            if (_listener != null)
            {
                _listener.OnChange(this);
            }
        }
    }
}
