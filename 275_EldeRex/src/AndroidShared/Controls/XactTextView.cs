/*
 * Shows a read-only title and value pair with an underline and an error line, optionally tappable.
 * The Title and Text setters feed Update. When there is no text, Update shows the title as a grey
 * placeholder in the value slot; otherwise it shows the value, or a None string, under a visible
 * title. Title taps can count towards EasterEggHandler, other clicks go to the listener, and
 * either can clear a shown error. SaveProperty copies Text back into a bound Property and reports
 * the change.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Support.V4.Content;
using Android.Support.V4.Content.Res;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.AndroidShared.Utilities;
using Property = Sketch.Busi.Property;
using Resource = EldeRex.Resource;
using Shared.Res;

namespace EldeRex.AndroidShared.Controls
{
    public class XactTextView : XactControl, View.IOnClickListener, ISavablePropertyView, IErrorView
    {
        private const int NORMAL_VIEW = 0;
        private const int ERROR_VIEW = 1;

        private TextView _tvValue;
        private TextView _tvTitle;
        private TextView _tvError;
        private View _line;
        private string _title;
        private string _text;
        private VelroFenTextViewListener _listener;
        private Drawable _selectableBkg;
        /// <summary>
        /// Counts title taps towards EasterEggHandler and is never reset.
        /// </summary>
        private int _titleTaps;
        private bool _lineVisible;
        /// <summary>
        /// When true, empty text shows the None string instead of the placeholder.
        /// </summary>
        private bool _showNoneWhenEmpty;
        /// <summary>
        /// Value colour from the valueTextColor attribute, which Update restores while the view is
        /// enabled.
        /// </summary>
        private Color _defaultTextColor;

        /// <summary>
        /// Only this view and subclasses can read the handler; outside code can only assign it.
        /// </summary>
        public Void EasterEggHandler
        {
            protected get;
            set;
        }

        public delegate void Void();

        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                Update();
            }
        }

        public string Text
        {
            get { return _text; }
            set
            {
                _text = value;
                Update();
            }
        }

        public override bool Clickable
        {
            get { return base.Clickable; }
            set
            {
                base.Clickable = value;
                // Tappable views get the theme's selectable background for press feedback, and
                // non-tappable ones get no background at all.
                if (value)
                {
                    Background = _selectableBkg;
                }
                else
                {
                    Background = null;
                }
            }
        }

        public override bool Enabled
        {
            get { return base.Enabled; }
            set
            {
                base.Enabled = value;
                _tvTitle.Enabled = value;
                _tvValue.Enabled = value;
                // Passes false so the value colour switches without the value text being
                // rewritten; empty text still gets its placeholder or None string.
                Update(false);
            }
        }

        public Drawable RightDrawable
        {
            // Setting null removes the drawable, and there is no getter.
            set { _tvValue.SetCompoundDrawablesWithIntrinsicBounds(null, null, value, null); }
        }

        public bool LineVisible
        {
            get { return _lineVisible; }
            set
            {
                _lineVisible = value;
                _line.Visibility = _lineVisible ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        public bool ShowNoneWhenEmpty
        {
            get { return _showNoneWhenEmpty; }
            set
            {
                _showNoneWhenEmpty = value;
                Update();
            }
        }

        public bool HideErrorOnClick { get; set; } = true;

        public override DataEntryType DataEntryType
        {
            get { return DataEntryType.None; }
        }

        public void SetContentDescription(string contentDescription)
        {
            _tvValue.ContentDescription = contentDescription;
        }

        public void SetListener(VelroFenTextViewListener listener)
        {
            _listener = listener;
        }

        public void SetValueTextStyle(int resourceIdentifier)
        {
            _tvValue.SetTextAppearance(resourceIdentifier);
        }

        /// <summary>
        /// The constructors only chain to the base, and all setup is in the Initialize override.
        /// </summary>
        public XactTextView(Context context) : base(context) {}
        public XactTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public XactTextView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) {}

        protected override void Initialize(IAttributeSet attrs, int defStyle)
        {
            // Sets base.Size directly because this class's Size setter would resize _tvValue,
            // which is not inflated yet.
            base.Size = ControlSize.Default;
            // Defaults are tappable, line shown, no None string, huge title and large value fonts,
            // and a grey title and value.
            var typedArray = GetContext().ObtainStyledAttributes(attrs, Resource.Styleable.XactTextView);
            var canBeTapped = typedArray.GetBoolean(Resource.Styleable.XactTextView_canBeTapped, true);
            var contentDescription = typedArray.GetString(Resource.Styleable.XactTextView_android_contentDescription);
            Drawable rightDrawable = typedArray.GetDrawable(Resource.Styleable.XactTextView_rightDrawable);
            _lineVisible = typedArray.GetBoolean(Resource.Styleable.XactTextView_lineVisible, true);
            _showNoneWhenEmpty = typedArray.GetBoolean(Resource.Styleable.XactTextView_showNoneWhenEmpty, false);
            var titleTextSize = typedArray.GetDimension(Resource.Styleable.XactTextView_titleTextSize, Resources.GetDimension(Resource.Dimension.font_huge));
            var valueTextSize = typedArray.GetDimension(Resource.Styleable.XactTextView_valueTextSize, Resources.GetDimension(Resource.Dimension.font_large));
            var titleTextColor = typedArray.GetColor(Resource.Styleable.XactTextView_titleTextColor, ContextCompat.GetColor(Context, Resource.Color.colorGreyDarkMedium));
            _defaultTextColor = typedArray.GetColor(Resource.Styleable.XactTextView_valueTextColor, ContextCompat.GetColor(Context, Resource.Color.colorGreyDarkMedium));
            var titlePaddingTop = typedArray.GetDimension(Resource.Styleable.XactTextView_titlePaddingTop, Resources.GetDimension(Resource.Dimension.font_tiny));
            typedArray.Recycle();
            // Title and text come from the layout attributes before any child view exists, so
            // Update runs only at the end.
            GetXactStrings(attrs, out _title, out _text);
            Orientation = Orientation.Vertical;
            ((LayoutInflater) GetContext().GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.XactTextView, this, true);
            _tvTitle = (Android.Widget.TextView) GetChildAt(0);
            // The value view carries the given description, and the title view carries the same
            // text with a _title suffix.
            _tvTitle.ContentDescription = contentDescription + "_title";
            // The title has its own click listener, so taps on it reach OnClick with the title as
            // the view.
            _tvTitle.SetOnClickListener(this);
            _tvTitle.SetTextSize(ComplexUnitType.Px, titleTextSize);
            _tvTitle.SetTextColor(titleTextColor);
            // The titlePaddingTop size is applied as the title's bottom padding.
            _tvTitle.SetPadding(_tvTitle.PaddingLeft, _tvTitle.PaddingTop, _tvTitle.PaddingRight, (int)titlePaddingTop);
            _tvValue = (Android.Widget.TextView) GetChildAt(1);
            _tvValue.ContentDescription = contentDescription;
            _tvValue.SetTextSize(ComplexUnitType.Px, valueTextSize);
            _tvValue.SetTextColor(_defaultTextColor);
            _line = GetChildAt(2);
            _tvError = (Android.Widget.TextView) GetChildAt(3);
            _tvError.Visibility = ViewStates.Gone;
            int[] attributes = {Android.Resource.Attribute.SelectableItemBackground};
            var ta = Context.ObtainStyledAttributes(attributes);
            _selectableBkg = ta.GetDrawable(0);
            ta.Recycle();
            // Set only after _selectableBkg is loaded, because the Clickable setter assigns that
            // drawable as the background.
            SetOnClickListener(this);
            Clickable = canBeTapped;
            // Assigned through the property so the line's visibility matches the attribute.
            LineVisible = _lineVisible;
            RightDrawable = rightDrawable;
            Update();
        }

        private void Update(bool setText = true)
        {
            // Empty text without ShowNoneWhenEmpty becomes a placeholder: the title shows in the
            // value slot in lighter grey, and the title view is Invisible so the layout keeps its
            // height. Example: title Height with empty text shows Height in grey.
            if (string.IsNullOrEmpty(_text) && !ShowNoneWhenEmpty)
            {
                _tvValue.Text = _title;
                Color color = new Color(ResourcesCompat.GetColor(Resources, Resource.Color.colorGreyMedium, null));
                _tvValue.SetTextColor(color);
                _tvTitle.Visibility = ViewStates.Invisible;
            }
            else
            {
                // An empty text with ShowNoneWhenEmpty shows "None" as the value, titled and
                // coloured like any other value.
                if (string.IsNullOrEmpty(_text))
                {
                    _tvValue.Text = RS.NONE;
                }
                else if (setText)
                {
                    // With setText false, the value already on screen is kept.
                    _tvValue.Text = _text;
                }
                _tvTitle.Text = _title;
                // Disabled views use the disable colour instead of the configured value colour.
                _tvValue.SetTextColor(Enabled ? _defaultTextColor : new Color(ContextCompat.GetColor(Context, Resource.Color.text_disable)));
                // An empty title is collapsed rather than left as a blank line.
                var titleVisibility = string.IsNullOrEmpty(_title) ? ViewStates.Gone : ViewStates.Visible;
                _tvTitle.Visibility = titleVisibility;
            }
        }

        public override ControlSize Size
        {
            get { return base.Size; }
            set
            {
                base.Size = value;
                // Large uses font_large and every other size uses font_tiny_1, replacing the size
                // read from the valueTextSize attribute.
                var valueTextSize = Size == ControlSize.Large ? Resource.Dimension.font_large : Resource.Dimension.font_tiny_1;
                _tvValue.SetTextSize(ComplexUnitType.Px, base.Context.Resources.GetDimension(valueTextSize));
            }
        }

        public void OnClick(View view)
        {
            // While EasterEggHandler is set, title taps go to it instead of the listener: taps one
            // to four only count, and the fifth and every later tap call the handler. Without a
            // handler, title taps reach the listener like any other click.
            if (view == _tvTitle && EasterEggHandler != null)
            {
                if (_titleTaps == 4)
                {
                    EasterEggHandler();
                }
                else
                {
                    _titleTaps += 1;
                }
            }
            else if (_listener != null)
            {
                _listener.OnClick(this);
            }
            // Either kind of click clears a visible error when HideErrorOnClick is on.
            if (_tvError.Visibility == ViewStates.Visible && HideErrorOnClick)
            {
                HideError();
            }
        }

        public void SaveProperty()
        {
            // Writes only when a Property is bound, its current value is a string, and that value
            // differs from Text. Non-string values are never overwritten, and HandleChange fires
            // only on a real change.
            if (Prop != null && Prop.Value is string && !string.Equals((string) Prop.Value, Text))
            {
                Prop.Value = Text;
                HandleChange?.Invoke(Prop);
            }
        }

        /// <summary>
        /// Delegate-based listener; the clicked XactTextView is passed to the action as a View.
        /// </summary>
        public class Listener : Java.Lang.Object, VelroFenTextViewListener
        {
            public Action<View> OnClickAction { get; set; }
            public void OnClick(XactTextView view) { OnClickAction?.Invoke(view); }
        }

        public HandlePropertyChangeDelegate HandleChange { get; set; }

        public Property Prop { get; set; }

        public void ShowError(string msg)
        {
            _tvError.Visibility = ViewStates.Visible;
            _tvError.Text = msg;
            _tvTitle.SetTextColor(new Color(ContextCompat.GetColor(Context, Resource.Color.error)));
            // A SrcAtop filter lays the error colour over the underline's existing background, so
            // its shape stays.
            _line.Background.SetColorFilter(new Color(ContextCompat.GetColor(Context, Resource.Color.error)), PorterDuff.Mode.SrcAtop);
            _line.Invalidate();
        }

        public void HideError()
        {
            // Runs even with no error showing: the error line becomes Invisible and keeps its
            // space, the filter is cleared, and the title returns to the grey colour resource.
            _tvError.Visibility = ViewStates.Invisible;
            _tvTitle.SetTextColor(new Color(ContextCompat.GetColor(Context, Resource.Color.colorGreyDarkMedium)));
            _line.Background.SetColorFilter(null);
            _line.Invalidate();
        }
    }
}
