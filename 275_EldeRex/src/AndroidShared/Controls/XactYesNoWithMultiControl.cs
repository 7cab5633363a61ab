/*
 * Combines a yes/no tri-state control with a reset button and a multiple-values label, so the
 * control can show either a chosen value or a multiple-values state in which neither option is
 * checked. Initialize builds the tri-state control from the same XML attributes, appends the
 * button and label to its option row, and becomes its listener. Every state change passes through
 * UpdateAfterStateChange. Only when InitialStateIsMulti is set does it switch between starred
 * labels with the multiple-values note and plain labels with the reset button. OnChange reports
 * null for the multiple state and otherwise whether yes is selected.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Support.V4.Content;

using Shared;
using EldeRex.AndroidShared.Utilities;
using Color = Android.Graphics.Color;
using Ixrerio.Data;

namespace EldeRex.AndroidShared.Controls
{
    public class XactYesNoWithMultiControl : LinearLayout, VelroFenTriStateControlListener, IDataEntryType
    {
        private const float EnabledAlpha = 1.0f;
        private const float DisabledAlpha = 0.5f;
        private XactTriStateControl _triStateControl;
        private Button _resetButton;
        private TextView _multipleValuesTextView;
        private bool _initialStateMulti = false;
        private VelroFenYesNoWithMultiControlListener _listener;
        /// <summary>
        /// Cleared only for the duration of SetSelected, so that its programmatic change does not
        /// reach the listener.
        /// </summary>
        private bool _fireListener = true;

        public XactYesNoWithMultiControl(Context context) : base(context)
        {
            Initialize(context, null, 0);
        }

        public XactYesNoWithMultiControl(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(context, attrs, 0);
        }

        public XactYesNoWithMultiControl(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize(context, attrs, defStyle);
        }

        public void SetListener(VelroFenYesNoWithMultiControlListener listener)
        {
            _listener = listener;
        }

        public void SetSelected(bool yesSelected, bool fireListener = true)
        {
            // The tri-state control can call OnChange while YesSelected is being assigned, so the
            // flag is set before the assignment and restored after it. For example,
            // SetSelected(false, false) checks No without any listener call.
            _fireListener = fireListener;
            YesSelected = yesSelected;
            _fireListener = true;
        }

        public bool InitialStateIsMulti
        {
            get
            {
                return _initialStateMulti;
            }
            set
            {
                // Only stored here; the labels change on the next state change.
                _initialStateMulti = value;
            }
        }

        public string Title
        {
            get { return _triStateControl.Title; }
            set { _triStateControl.Title = value; }
        }

        public bool MultipleValuesExist
        {
            get
            {
                return _triStateControl.Unspecified;
            }
            set
            {
                // Assigning false leaves the buttons unchanged, yet the labels are still
                // refreshed.
                _triStateControl.Unspecified = value;
                UpdateAfterStateChange();
            }
        }

        public bool YesSelected
        {
            get
            {
                return _triStateControl.Option1Selected;
            }
            set
            {
                // False selects No through the tri-state control. OnChange may also run during
                // this call, so UpdateAfterStateChange can run twice, with the same result.
                _triStateControl.Option1Selected = value;
                UpdateAfterStateChange();
            }
        }

        public bool NoSelected
        {
            get
            {
                return _triStateControl.Option2Selected;
            }
            set
            {
                _triStateControl.Option2Selected = value;
                UpdateAfterStateChange();
            }
        }

        public override bool Enabled
        {
            get { return base.Enabled; }
            set
            {
                base.Enabled = value;
                _triStateControl.Enabled = value;
                _resetButton.Enabled = value;

                // The reset button is dimmed to half opacity while disabled.
                _resetButton.Alpha = value ? EnabledAlpha : DisabledAlpha;
            }
        }

        public DataEntryType DataEntryType
        {
            get { return DataEntryType.Touch; }
        }

        public void OnChange(XactTriStateControl sender)
        {
            UpdateAfterStateChange();

            if (_fireListener && _listener != null)
            {
                // Null when neither option is checked; otherwise true for yes and false for no.
                _listener.OnChange((MultipleValuesExist ? null : (bool?)YesSelected), this);
            }
        }

        private void Initialize(Context context, IAttributeSet attrs, int defStyle)
        {
            Orientation = Orientation.Horizontal;

            // The same attributes and style go to the tri-state control, so its title, labels,
            // starting selection and enabled state come from this element's XML.
            _triStateControl = new XactTriStateControl(context, attrs, defStyle);
            _triStateControl.SetListener(this);
            UpdateTriStateLayoutParams(attrs);

            AddView(_triStateControl);

            // One LayoutParams instance, centred vertically with a 16 dp left margin, is assigned
            // to both the reset button and the label below.
            var layoutParams = new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent)
            {
                Gravity = GravityFlags.CenterVertical,
                LeftMargin = (int)UiDisplayUtil.DpToPx(16)
            };

            _resetButton = new Button(context, attrs, defStyle)
            {
                LayoutParameters = layoutParams
            };

            // Returns to the multiple-values state by clearing both options, then runs OnChange so
            // the labels update and the listener receives null.
            _resetButton.Click += (sender, e) =>
            {
                MultipleValuesExist = true;
                OnChange(null);
            };

            _resetButton.Text = Ixrerio.Data.Res.RS.RESET_BUTTON.ToUpper();
            _resetButton.SetTextColor(Resources.GetColorStateList(Resource.Color.xactYesNoButtonColor, Context.Theme));
            // The button and the label start hidden, and UpdateAfterStateChange is the only place
            // that shows them.
            _resetButton.Visibility = ViewStates.Gone;

            _triStateControl.AppendViewAfterRadioButtons(_resetButton);

            _multipleValuesTextView = new TextView(context, attrs, defStyle)
            {
                LayoutParameters = layoutParams,
                Text = string.Format("*{0}", Shared.Res.RS.MULTIPLE_VALUES)
            };

            _multipleValuesTextView.SetTextColor(new Color(ContextCompat.GetColor(base.Context, Resource.Color.xactMultipleColor)));
            _multipleValuesTextView.SetTypeface(_multipleValuesTextView.Typeface, global::Android.Graphics.TypefaceStyle.Italic);
            _multipleValuesTextView.Visibility = ViewStates.Gone;

            _triStateControl.AppendViewAfterRadioButtons(_multipleValuesTextView);

            // The title is read from the attributes through XactUiTextUtil and passed on to the
            // tri-state control.
            Title = XactUiTextUtil.GetXactTitle(context, attrs);
        }

        private void UpdateAfterStateChange()
        {
            // Without InitialStateIsMulti nothing changes here, so the button and label stay
            // hidden and the option labels keep their values.
            if (InitialStateIsMulti)
            {
                // In the multiple state both labels get a trailing star and the note is shown;
                // once an option is picked, the plain labels return and the reset button offers
                // the way back.
                if (MultipleValuesExist)
                {
                    _triStateControl.Option1Text = string.Format("{0}*", Shared.Res.RS.YES);
                    _triStateControl.Option2Text = string.Format("{0}*", Shared.Res.RS.NO);
                    _multipleValuesTextView.Visibility = ViewStates.Visible;
                    _resetButton.Visibility = ViewStates.Gone;
                }
                else
                {
                    _triStateControl.Option1Text = Shared.Res.RS.YES;
                    _triStateControl.Option2Text = Shared.Res.RS.NO;
                    _multipleValuesTextView.Visibility = ViewStates.Gone;
                    _resetButton.Visibility = ViewStates.Visible;
                }
            }
        }

        private void UpdateTriStateLayoutParams(IAttributeSet attrs)
        {
            // Without attributes the tri-state control keeps the default layout parameters that
            // AddView gives it.
            if(attrs != null)
            {
                // Take the layout width and height from the given attributes
                int width = LinearLayout.LayoutParams.WrapContent;
                int height = LinearLayout.LayoutParams.WrapContent;
                for (int i = 0; i < attrs.AttributeCount; i++)
                {
                    if (attrs.GetAttributeNameResource(i) == global::Android.Resource.Attribute.LayoutWidth)
                    {
                        // Reads the raw integer attribute value, falling back to WrapContent.
                        width = attrs.GetAttributeIntValue(i, LinearLayout.LayoutParams.WrapContent);
                    }
                    else if (attrs.GetAttributeNameResource(i) == global::Android.Resource.Attribute.LayoutHeight)
                    {
                        height = attrs.GetAttributeIntValue(i, LinearLayout.LayoutParams.WrapContent);
                    }
                }

                _triStateControl.LayoutParameters = new ViewGroup.LayoutParams(width, height);
            }
        }
    }

    /// <summary>
    /// Adapts a delegate to the listener interface; when OnChangeAction is null, OnChange does
    /// nothing.
    /// </summary>
    public class XactYesNoWithMultiControlListener : VelroFenYesNoWithMultiControlListener
    {
        public System.Action<bool?, XactYesNoWithMultiControl> OnChangeAction { get; set; }

        public void OnChange(bool? state, XactYesNoWithMultiControl sender)
        {
            if(OnChangeAction != null)
            {
                OnChangeAction(state, sender);
            }
        }
    }
}
