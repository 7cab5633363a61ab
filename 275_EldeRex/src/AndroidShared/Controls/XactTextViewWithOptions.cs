/*
 * Displays a titled text value with an options control as one clickable row, and forwards clicks
 * on the title, the text or an option to a single listener, but only while the row is enabled.
 * Initialize inflates the layout and styles the title and text from XML attributes, falling back
 * to resource defaults. It then registers the row as click listener of both text views and as
 * listener of the options control. Enabled, TextEnabled and the private SetTextColor share the
 * cached default text colour and swap it for a disabled colour. SaveProperty copies the displayed
 * text back into a bound Property and reports the change through HandleChange.
 */
using System;

using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Support.V4.Content;

using Shared;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.AndroidShared.Utilities;
using Sketch.Busi;
using View = Android.Views.View;
using Res = Shared.Res;

namespace EldeRex.AndroidShared.Controls
{
    public class XactTextViewWithOptions : XactControl, VelroFenOptionsListener, View.IOnClickListener
    {
        private TextView _title;
        private TextView _text;
        private XactOptions _options;
        private bool _enabled;
        private bool _showOptions;
        private VelroFenTextViewWithOptionsListener _listener;
        /// <summary>
        /// When set from XML, an empty or null Text is shown as the placeholder Res.RS.NONE instead
        /// of blank.
        /// </summary>
        private bool _showNoneWhenEmpty;
        /// <summary>
        /// Text colour used while enabled; read once in Initialize and restored by
        /// SetTextColor(true).
        /// </summary>
        private global::Android.Graphics.Color _defaultTextColor;

        public string Title
        {
            get { return _title.Text; }
            set { _title.Text = value; }
        }

        public string Text
        {
            // Returns what is displayed. After an empty assignment with _showNoneWhenEmpty set, it
            // yields Res.RS.NONE rather than an empty string, and SaveProperty compares against
            // that value.
            get { return _text.Text; }

            set
            {
                if (string.IsNullOrEmpty(value) && _showNoneWhenEmpty)
                {
                    _text.Text = Res.RS.NONE;
                }
                else
                {
                    _text.Text = value;
                }
            }
        }

        public bool ShowOptions
        {
            get { return _showOptions; }

            set
            {
                _showOptions = value;
                // The options control's visibility follows the flag through the SetVisibility
                // extension; Enabled does not change it.
                _options.SetVisibility(_showOptions);
            }
        }

        public bool TextEnabled
        {
            get { return _text.Enabled; }
            set
            {
                // Affects only the text view and its colour; _enabled stays as it is, so OnClick
                // still forwards clicks.
                _text.Enabled = value;
                SetTextColor(value);
            }
        }

        public override bool Enabled
        {
            get { return _enabled; }

            set
            {
                // The state lives in _enabled rather than in the base view; the getter reads it
                // back, and OnClick and the option handler test it before forwarding.
                _enabled = value;
                Enable(_enabled);
                _options.Enabled = value;
            }
        }

        public XactTextViewWithOptions(Context context)
            : base(context)
        {
        }

        public XactTextViewWithOptions(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public XactTextViewWithOptions(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
        }

        protected override void Initialize(IAttributeSet attrs, int defStyle)
        {
            base.Initialize(attrs, defStyle);

            // Each attribute falls back to a resource value when the XML does not give it; the
            // array is recycled once all six values are read and must not be used after that.
            global::Android.Content.Res.TypedArray ta = GetContext().ObtainStyledAttributes(attrs, Resource.Styleable.XactTextViewWithOptions);
            _showNoneWhenEmpty = ta.GetBoolean(Resource.Styleable.XactTextViewWithOptions_showNoneWhenEmpty, false);
            // GetDimension yields pixels, which is why the sizes below are applied with
            // ComplexUnitType.Px rather than being scaled again.
            var titleTextSize = ta.GetDimension(Resource.Styleable.XactTextViewWithOptions_xactTitleTextSize, Resources.GetDimension(Resource.Dimension.XactTitleTextSize));
            var textSize = ta.GetDimension(Resource.Styleable.XactTextViewWithOptions_xactTextTextSize, Resources.GetDimension(Resource.Dimension.XactTextTextSize));
            var titleColor = ta.GetColor(Resource.Styleable.XactTextViewWithOptions_xactTitleTextColor, ContextCompat.GetColor(Context, Resource.Color.defaultPrimaryColor));
            _defaultTextColor = ta.GetColor(Resource.Styleable.XactTextViewWithOptions_xactTextTextColor, ContextCompat.GetColor(Context, Resource.Color.xactTextColor));
            var textBottomPadding = ta.GetDimension(Resource.Styleable.XactTextViewWithOptions_xactTextBottomPadding, Resources.GetDimension(Resource.Dimension.XactTextTextBottomPadding));

            ta.Recycle();

            // Controls start enabled; the Enabled setter is not called here, so the child views
            // keep their inflated enabled state.
            _enabled = true;

            Orientation = global::Android.Widget.Orientation.Vertical;

            var inflater = (LayoutInflater)GetContext().GetSystemService(Context.LayoutInflaterService);
            inflater.Inflate(Resource.Layout.xact_layout_text_view_with_options, this, true);

            // The inflated root group must hold the title, text and options views at child indexes
            // 0, 1 and 2; any other order makes the casts below throw.
            var view = (ViewGroup)GetChildAt(0);

            _title = (TextView)view.GetChildAt(0);
            _title.SetOnClickListener(this);
            _title.SetTextSize(ComplexUnitType.Px, titleTextSize);
            _title.SetTextColor(titleColor);
            // Only the bottom padding is replaced; the other three sides keep the values from the
            // layout.
            _title.SetPadding(_title.PaddingLeft, _title.PaddingTop, _title.PaddingRight, (int)textBottomPadding);

            _text = (TextView)view.GetChildAt(1);
            _text.SetOnClickListener(this);
            _text.SetTextSize(ComplexUnitType.Px, textSize);
            _text.SetTextColor(_defaultTextColor);

            _options = (XactOptions)view.GetChildAt(2);
            _options.SetListener(this);
        }

        public override DataEntryType DataEntryType
        {
            get { return DataEntryType.Touch; }
        }

        public bool TitleVisible
        {
            get
            {
                return _title.Visibility == ViewStates.Visible;
            }
            set
            {
                _title.Visibility = value ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        public XactOptions GetOptions()
        {
            return _options;
        }

        public void SetListener(VelroFenTextViewWithOptionsListener listener)
        {
            _listener = listener;
        }

        private void Enable(bool value)
        {
            _title.Enabled = value;
            _text.Enabled = value;
            SetTextColor(value);
        }

        /// <summary>
        /// Shared by the title and text views; the clicked view is ignored and the row itself is
        /// reported.
        /// </summary>
        public void OnClick(View view)
        {
            if (Enabled && _listener != null)
            {
                _listener.OnClick(this);
            }
        }

        private void SetTextColor(bool enabled)
        {
            // The disabled colour is looked up from resources on each call, while the enabled
            // colour is the cached attribute value.
            _text.SetTextColor(enabled ? _defaultTextColor : new global::Android.Graphics.Color(ContextCompat.GetColor(GetContext(), Resource.Color.xactTextColorDisabled)));
        }

        /// <summary>
        /// Receives option taps from the options control and forwards the option id with this row,
        /// under the same enabled and listener checks as OnClick.
        /// </summary>
        void VelroFenOptionsListener.OnClick(Controls.XactOptions view, int id)
        {
            if (Enabled && _listener != null)
            {
                _listener.OnOptionClick(this, id);
            }
        }

        public void SetContentDescription(string contentDescription)
        {
            _text.ContentDescription = contentDescription;
        }

        public void SaveProperty()
        {
            // Writes back only when a Property is bound, its current value is a string and it
            // differs from the displayed text. For example, value "abc" with Text "abd" is updated
            // and reported, while equal text or a non-string value leaves everything untouched.
            if(Prop != null && Prop.Value is string && !string.Equals((string)Prop.Value, Text))
            {
                Prop.Value = Text;

                if(HandleChange != null)
                {
                    // The handler runs after the value is stored, so it sees the new text in Prop.
                    HandleChange(Prop);
                }
            }
        }

        public HandlePropertyChangeDelegate HandleChange { get; set; }

        public global::Sketch.Busi.Property Prop { get; set; }
    }
}
