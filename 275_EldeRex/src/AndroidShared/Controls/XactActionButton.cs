/*
 * An action button control that shows either an icon or a text label inside a background
 * container. The constructors inflate the layout. When XML attributes are given, they also apply
 * the icon, background and content description from them. Setting Text or ImageId makes that view
 * visible and hides the other, so the last one set is what shows. The tint methods multiply the
 * icon's pixels by a colour.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.Support.V4.Content;

namespace EldeRex.AndroidShared.Controls
{
    public class XactActionButton : XactControl
    {
        private ViewGroup _viewGroup;
        private TextView _text;
        private ImageView _image;
        private int _imageId, _backgroundId;

        public XactActionButton(Context context) : base(context)
        {
            Initialize(null);
        }

        public XactActionButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(attrs);
        }

        public XactActionButton(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize(attrs);
        }

        void Initialize(IAttributeSet attrs)
        {
            var view = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);
            view.Inflate(Resource.Layout.XactActionButton, this, true);

            // Depends on the layout's order: a container comes first, holding the image at index 0
            // and the text at index 1.
            _viewGroup = (ViewGroup)GetChildAt(0); //view backgrounds
            _image = (ImageView)_viewGroup.GetChildAt(0);
            _text = (TextView)_viewGroup.GetChildAt(1);

            if (attrs != null)
            {
                var typedArray = GetContext().ObtainStyledAttributes(attrs, Resource.Styleable.XactActionButton);

                // -1 marks a missing attribute, so the icon and background are applied only when
                // given, through their property setters.
                var imageId = typedArray.GetResourceId(Resource.Styleable.XactActionButton_actionButtonIcon, -1);
                if (imageId != -1)
                {
                    ImageId = imageId;
                }

                var backgroundId = typedArray.GetResourceId(Resource.Styleable.XactActionButton_actionButtonBackground, -1);
                if (backgroundId != -1)
                {
                    BackgroundId = backgroundId;
                }

                // GetString returns null when the attribute is absent.
                ContentDescription = typedArray.GetString(Resource.Styleable.XactActionButton_contentDescription);

                // Returns the TypedArray to its pool, so it must not be read after this.
                typedArray.Recycle();
            }
        }

        /// <summary>
        /// Resolves the colour resource id to a colour, then tints the icon with a multiply filter.
        /// </summary>
        public void SetImageColor(int colorId)
        {
            _image.SetColorFilter(new Color(ContextCompat.GetColor(Context, colorId)), PorterDuff.Mode.Multiply);
        }

        public void SetImageColor(Color color)
        {
            _image.SetColorFilter(color, PorterDuff.Mode.Multiply);
        }

        public string Text
        {
            get
            {
                return _text.Text;
            }
            set
            {
                _text.Text = value;
                _text.Visibility = ViewStates.Visible;
                // Invisible rather than Gone keeps the hidden view's space in the layout.
                _image.Visibility = ViewStates.Invisible;
            }
        }

        public int ImageId
        {
            get
            {
                return _imageId;
            }
            set
            {
                _imageId = value;
                // Besides storing the id, the setter shows the image and hides the text label.
                _image.SetImageResource(value);
                _image.Visibility = ViewStates.Visible;
                _text.Visibility = ViewStates.Invisible;
            }
        }

        public int BackgroundId
        {
            get
            {
                return _backgroundId;
            }
            set
            {
                _backgroundId = value;
                // The background goes on the inner container, not on this control itself.
                _viewGroup.SetBackgroundResource(value);
            }
        }

        public override DataEntryType DataEntryType
        {
            get
            {
                return EldeRex.AndroidShared.Controls.DataEntryType.Touch;
            }
        }
    }
}
