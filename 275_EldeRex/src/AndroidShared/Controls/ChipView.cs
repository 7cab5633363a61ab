/*
 * Draws one chip: a text label with a close icon after it, on a rounded background of solid color.
 * A click on the icon is reported to an IChipViewListener. The constructor first converts the dp
 * constants to pixels. It then takes the background from the theme's primary color and the text
 * and icon color from the theme's text color, lets XML attributes override those, and only then
 * builds the child views. The text, color and icon setters update the built views directly, so
 * they rely on BuildView having run.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Android.Widget;
using Java.Lang;

using Color = Android.Graphics.Color;

namespace EldeRex.AndroidShared.Controls
{
    public class ChipView : RelativeLayout, View.IOnClickListener
    {
        /// <summary>
        /// Id for the label, so the close icon can be placed after it with a RelativeLayout rule.
        /// The rule is resolved among this chip's own children.
        /// </summary>
        private const int ChipTextID = 364824;

        /// <summary>
        /// Sizes in dp, turned into pixels by ScaleConstsToDpi and kept in the matching underscore
        /// fields.
        /// </summary>
        private const int TextViewMarginLeft = 20;
        private const int TextViewMarginTop = 18;
        private const int TextViewMarginRight = 4;
        private const int TextViewMarginBottom = 20;
        private const int CloseIconSize = 32;

        private TextView _chipTextView;
        private string _text;
        private ImageView _closeIcon;
        private Drawable _closeIconDrawable;
        private Color _backgroundColor;
        private Color _textColor;
        private Color _closeColor;
        private int _textViewMarginLeft;
        private int _textViewMarginTop;
        private int _textViewMarginRight;
        private int _textViewMarginBottom;
        private int _closeIconSize;

        public string Text
        {
            get => _text;
            set => UpdateText(value);
        }

        public Drawable CloseIcon
        {
            private get => _closeIconDrawable;
            set => UpdateCloseIcon(value);
        }

        public Color BackgroundColor
        {
            get => _backgroundColor;
            set => UpdateBackgroundColor(value);
        }

        public Color TextColor
        {
            get => _textColor;
            set => UpdateTextColor(value);
        }

        public Color CloseColor
        {
            get => _closeColor;
            set => UpdateCloseColor(value);
        }

        public IChipViewListener Listener { private get; set; }

        public ChipView(Context context) : this(context, null, 0) { }

        public ChipView(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }

        public ChipView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            // Runs first because the corner radius and the child layouts use the pixel values.
            ScaleConstsToDpi();
            SetDefaultBackgroundColor();
            SetDefaultTextAndCloseColor();

            // Each attribute color falls back to the theme value just set, so a missing attribute
            // keeps the default.
            InitTypedArray(attrs);

            BuildView();
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);

            var lp = LayoutParameters;
            // Forces the chip to wrap its content, whatever layout params the parent gave; the
            // params are only reassigned when they differ.
            if (lp.Width != LayoutParams.WrapContent || lp.Height != LayoutParams.WrapContent)
            {
                lp.Width = LayoutParams.WrapContent;
                lp.Height = LayoutParams.WrapContent;
                LayoutParameters = lp;
            }
        }

        protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
            base.OnSizeChanged(w, h, oldw, oldh);

            // Rebuilds the background on each size change; the text and icon views are kept.
            InitBackgroundColor();
        }

        /// <summary>
        /// Returns the close-icon size in pixels, which ChipInputView uses as the chip height.
        /// </summary>
        public int GetSize()
        {
            return _closeIconSize;
        }

        public void BuildView()
        {
            Id = Resource.Id.chipView;
            InitBackgroundColor();
            InitTextView();
            InitCloseIcon();
        }

        private void InitBackgroundColor()
        {
            // A two-stop gradient with the same color at both ends paints a solid fill.
            GradientDrawable drawable = new GradientDrawable(GradientDrawable.Orientation.TopBottom, new int[] { BackgroundColor, BackgroundColor });
            // The radius is half the expected chip height: top margin plus bottom margin plus icon
            // size. At density 1 that is (18 + 20 + 32) / 2 = 35 pixels. The sum is divided as an
            // int, so an odd sum drops the half.
            drawable.SetCornerRadius((_textViewMarginTop + _textViewMarginBottom + _closeIconSize) / 2);

            Background = drawable;
        }

        private void InitTextView()
        {
            _chipTextView = new TextView(Context);

            LayoutParams layoutParams = new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
            layoutParams.AddRule(LayoutRules.AlignParentStart);
            layoutParams.AddRule(LayoutRules.CenterVertical);
            // The margins are the scaled pixel values, not the dp constants.
            layoutParams.SetMargins(_textViewMarginLeft, _textViewMarginTop, _textViewMarginRight, _textViewMarginBottom);
            _chipTextView.LayoutParameters = layoutParams;

            _chipTextView.SetTextColor(TextColor);
            _chipTextView.Text = _text;
            _chipTextView.Id = ChipTextID;

            AddView(_chipTextView);
        }

        private void InitCloseIcon()
        {
            _closeIcon = new ImageView(Context);

            // A square of the scaled icon size, placed after the label and centred vertically.
            // ScaleType.Center draws the drawable at its own size without scaling it.
            LayoutParams layoutParams = new LayoutParams(_closeIconSize, _closeIconSize);
            layoutParams.AddRule(LayoutRules.EndOf, ChipTextID);
            layoutParams.AddRule(LayoutRules.CenterVertical);
            _closeIcon.LayoutParameters = layoutParams;

            _closeIcon.SetScaleType(ImageView.ScaleType.Center);
            _closeIcon.SetImageDrawable(_closeIconDrawable);
            // The tint is applied after the drawable is set, so a drawable read from XML is
            // colored from the start.
            SetIconColor(CloseColor);
            _closeIcon.Clickable = true;
            _closeIcon.Id = Resource.Id.closeIcon;
            // A click on the icon reaches OnClick, which passes this chip to the listener.
            _closeIcon.SetOnClickListener(this);

            AddView(_closeIcon);
        }

        private void InitTypedArray(IAttributeSet attrs)
        {
            if (attrs == null) return;

            var typedArray = Context.Theme.ObtainStyledAttributes(attrs, Resource.Styleable.ChipView, 0, 0);
            _text = typedArray.GetString(Resource.Styleable.ChipView_chipText);
            _backgroundColor = typedArray.GetColor(Resource.Styleable.ChipView_chipBackgroundColor, _backgroundColor);
            _textColor = typedArray.GetColor(Resource.Styleable.ChipView_chipTextColor, _textColor);
            _closeColor = typedArray.GetColor(Resource.Styleable.ChipView_closeColor, _closeColor);
            // This is null when the attribute is absent, and the icon then stays empty until
            // CloseIcon is set.
            _closeIconDrawable = typedArray.GetDrawable(Resource.Styleable.ChipView_closeIconSrc);
            typedArray.Recycle();
        }

        private void SetIconColor(Color color)
        {
            var oldDrawable = _closeIcon.Drawable;

            // SrcAtop paints the color only over the drawable's drawn pixels and keeps its
            // transparent areas, so the icon keeps its shape in the new color.
            _closeIcon.SetColorFilter(new PorterDuffColorFilter(color, PorterDuff.Mode.SrcAtop));
            _closeIcon.SetImageDrawable(oldDrawable);
        }

        private void UpdateText(string text)
        {
            _text = text;
            _chipTextView.Text = _text;
        }

        private void UpdateBackgroundColor(Color color)
        {
            _backgroundColor = color;
            // The background drawable is rebuilt because the color is baked into it.
            InitBackgroundColor();
        }

        private void UpdateTextColor(Color color)
        {
            _textColor = color;
            _chipTextView.SetTextColor(color);
        }

        private void UpdateCloseColor(Color color)
        {
            _closeColor = color;
            SetIconColor(color);
        }

        private void UpdateCloseIcon(Drawable iconDrawable)
        {
            _closeIconDrawable = iconDrawable;
            _closeIcon.SetImageDrawable(iconDrawable);
            // Reapplies the stored close color to the new drawable.
            SetIconColor(_closeColor);
        }

        private void SetDefaultBackgroundColor()
        {
            TypedValue typedValue = new TypedValue();
            // Resolves the theme's primary color. Passing true follows references to the final
            // value.
            Context.Theme.ResolveAttribute(Android.Resource.Attribute.ColorPrimary, typedValue, true);
            _backgroundColor = GetOpaqueRGBColor(typedValue.Data);
        }

        private void SetDefaultTextAndCloseColor()
        {
            TypedValue typedValue = new TypedValue();
            Context.Theme.ResolveAttribute(Android.Resource.Attribute.TextColor, typedValue, true);
            var opaqueRGB = GetOpaqueRGBColor(typedValue.Data);
            _textColor = opaqueRGB;
            _closeColor = opaqueRGB;
        }

        /// <summary>
        /// Keeps red, green and blue and forces alpha to 255. For example, alpha 128 with red 255
        /// gives opaque red.
        /// </summary>
        private Color GetOpaqueRGBColor(int color)
        {
            return new Color(Color.GetRedComponent(color), Color.GetGreenComponent(color), Color.GetBlueComponent(color), 255);
        }

        private void ScaleConstsToDpi()
        {
            // Multiplies each dp constant by the screen density and rounds the result. At density
            // 1.5 the top margin of 18 becomes 27 pixels and the icon size of 32 becomes 48.
            float density = Resources.DisplayMetrics.Density;
            _textViewMarginLeft = ToDpi(TextViewMarginLeft, density);
            _textViewMarginTop = ToDpi(TextViewMarginTop, density);
            _textViewMarginRight = ToDpi(TextViewMarginRight, density);
            _textViewMarginBottom = ToDpi(TextViewMarginBottom, density);
            _closeIconSize = ToDpi(CloseIconSize, density);
        }

        private int ToDpi(int val, float density)  
        {
            // Java.Lang.Math.Round of a float returns an int.
            return Math.Round(val * density);
        }

        public void OnClick(View view)
        {
            Listener?.OnClose(this);
        }
    }
}
