/*
 * Inflates an image-above-label layout into this control and colors both parts with color
 * resources that switch between a default pair and a pressed pair. Colors come from constructor
 * arguments, where 0 means white for the default state and light blue for the pressed state, and
 * XML attributes override them when present. ToolData fills in the description, label, image and
 * default image color in one step. The label stays hidden until text is assigned.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Support.V4.Content;
using EldeRex.AndroidShared.Controls.Flyout;
using Android.Runtime;
using Android.Text;

namespace EldeRex.AndroidShared.Controls
{
    /// <summary>
    /// A custom control which contains an Image with a Label beneath it.
    /// </summary>    
    public class XactLabeledImage : XactControl
    {
        private TextView _label;
        private ImageView _image;

        /// <summary>
        /// These fields hold color resource ids, not color values. Each use resolves them through
        /// ContextCompat.GetColor, so Initialize replaces 0 with a real resource.
        /// </summary>
        private int _defaultImgColorFilter;
        private int _pressedImgColorFilter;
        private int _defaultLblColorFilter;
        private int _pressedLblColorFilter;

        private FlyoutToolData _toolData;

        /// <summary>
        /// Gets or sets the tool data.
        /// </summary>
        /// <value>The tool data.</value>
        public FlyoutToolData ToolData
        {
            get
            {
                return _toolData;
            }
            set
            {
                // Assigning null keeps the current label, image and colors; only the stored
                // reference changes.
                _toolData = value;
                if (_toolData != null)
                {
                    ContentDescription = _toolData.ToolContentDescription;
                    Label = _toolData.Label;
                    _image.SetImageResource(_toolData.ImageId);
                    // The tool's color becomes the new default, so releasing a press returns the
                    // image to this color.
                    _defaultImgColorFilter = _toolData.ControlColor;
                    _image.SetColorFilter(new Color(ContextCompat.GetColor(Context, _defaultImgColorFilter)));
                }
            }
        }

        /// <summary>
        /// Sets the text label on this view.
        /// </summary>
        /// <value>The label.</value>
        public string Label
        {
            set
            {
                _label.Text = value;
                // Any assignment, even an empty string, makes the label visible.
                _label.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// Sets the bitmap for the image on this view.
        /// </summary>
        /// <value>The image bitmap.</value>
        public Android.Graphics.Bitmap ImageBitmap
        {
            set
            {
                _image.SetImageBitmap(value);
            }
        }

        /// <summary>
        /// Sets the resource id for the image on this view.
        /// </summary>
        /// <value>The image resource.</value>
        public int ImageResource
        {
            set
            {
                _image.SetImageResource(value);
            }
        }

        /// <summary>
        /// Gets or sets the height of the image.
        /// </summary>
        /// <value>The height of the image.</value>
        public int ImageHeight
        {
            get
            {
                // Returns the measured height, which can differ from a value just set until the
                // next layout pass.
                return _image.Height;
            }
            set
            {
                _image.LayoutParameters.Height = value;
            }
        }

        /// <summary>
		/// Gets or sets the width of the image.
		/// </summary>
		/// <value>The width of the image.</value>
		public int ImageWidth
        {
            get
            {
                // Like ImageHeight, the getter reads the measured width while the setter changes
                // the requested layout width.
                return _image.Width;
            }
            set
            {
                _image.LayoutParameters.Width = value;
            }
        }

        public int NumLabelLines
        {
            set
            {
                // Switches the label to multi-line text with a fixed number of lines, ending any
                // overflow with an ellipsis.
                _label.SetSingleLine(false);
                _label.Ellipsize = TextUtils.TruncateAt.End;
                _label.SetLines(value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this XactLabeledImage is pressed.
        /// </summary>
        /// <value><c>true</c> if pressed; otherwise, <c>false</c>.</value>
        public override bool Pressed
        {
            get
            {
                return base.Pressed;
            }
            set
            {
                // Reads Pressed back after setting it, then gives the image and the label the
                // matching pair of colors.
                base.Pressed = value;
                if (Pressed)
                {
                    _image.SetColorFilter(new Color(ContextCompat.GetColor(Context, _pressedImgColorFilter)));
                    _label.SetTextColor(new Color(ContextCompat.GetColor(Context, _pressedLblColorFilter)));
                }
                else
                {
                    _image.SetColorFilter(new Color(ContextCompat.GetColor(Context, _defaultImgColorFilter)));
                    _label.SetTextColor(new Color(ContextCompat.GetColor(Context, _defaultLblColorFilter)));
                }
            }
        }

        public override DataEntryType DataEntryType => DataEntryType.None;

        /// <summary>
        /// The color arguments are resource ids; 0 selects the built-in default for that slot.
        /// </summary>
        public XactLabeledImage(Context context, int defaultImgColorFilter = 0, int pressedImgColorFilter = 0, int defaultLblColorFilter = 0, int pressedLblColorFilter = 0)
            : base(context)
        {
            Initialize(null, defaultImgColorFilter, pressedImgColorFilter, defaultLblColorFilter, pressedLblColorFilter);
        }

        public XactLabeledImage(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(attrs);
        }

        public XactLabeledImage(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize(attrs);
        }

        /// <summary>
        /// Expects the inflated layout's first child to be a container holding the image at index 0
        /// and the label at index 1; the casts throw otherwise.
        /// </summary>
        private void Initialize(IAttributeSet attrs, int defaultImgColorFilter = 0, int pressedImgColorFilter = 0, int defaultLblColorFilter = 0, int pressedLblColorFilter = 0)
        {
            ((LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.labeled_image_content, this, true);
            SetBackgroundResource(Resource.Drawable.xact_border_with_rounded_shadow);

            ViewGroup container = (ViewGroup)GetChildAt(0);
            _image = (ImageView)container.GetChildAt(0);
            _label = (TextView)container.GetChildAt(1);
            _label.Visibility = ViewStates.Gone;

            // A value of 0 falls back to white for the default state and light blue for the
            // pressed state.
            _defaultImgColorFilter = defaultImgColorFilter == 0 ? Resource.Color.xactWhite : defaultImgColorFilter;
            _pressedImgColorFilter = pressedImgColorFilter == 0 ? Resource.Color.xactLightBlue : pressedImgColorFilter;
            _defaultLblColorFilter = defaultLblColorFilter == 0 ? Resource.Color.xactWhite : defaultLblColorFilter;
            _pressedLblColorFilter = pressedLblColorFilter == 0 ? Resource.Color.xactLightBlue : pressedLblColorFilter;
            if (attrs != null)
            {
                Android.Content.Res.TypedArray a = Context.ObtainStyledAttributes(attrs, Resource.Styleable.XactLabeledImage);

                Android.Graphics.Drawables.Drawable imageDrawable = a.GetDrawable(Resource.Styleable.XactLabeledImage_imageDrawable);
                // XML attributes override the values chosen above; a missing attribute keeps that
                // value.
                _defaultImgColorFilter = a.GetResourceId(Resource.Styleable.XactLabeledImage_defaultImgColorFilter, _defaultImgColorFilter);
                _pressedImgColorFilter = a.GetResourceId(Resource.Styleable.XactLabeledImage_pressedImgColorFilter, _pressedImgColorFilter);
                _defaultLblColorFilter = a.GetResourceId(Resource.Styleable.XactLabeledImage_defaultLblColorFilter, _defaultLblColorFilter);
                _pressedLblColorFilter = a.GetResourceId(Resource.Styleable.XactLabeledImage_pressedLblColorFilter, _pressedLblColorFilter);

                _image.SetColorFilter(new Color(ContextCompat.GetColor(Context, _defaultImgColorFilter)));
                if (imageDrawable != null)
                {
                    _image.SetImageDrawable(imageDrawable);
                }

                // The content description is read before Recycle, and the label text is then taken
                // from the same attributes.
                ContentDescription = a.GetString(Resource.Styleable.XactLabeledImage_contentDescription);
                a.Recycle();
                Label = GetXactText(attrs);
            }

            // Applies the final default colors in both paths, including when no attributes were
            // given.
            _image.SetColorFilter(new Color(ContextCompat.GetColor(Context, _defaultImgColorFilter)));
            _label.SetTextColor(new Color(ContextCompat.GetColor(Context, _defaultLblColorFilter)));
        }
    }
}
