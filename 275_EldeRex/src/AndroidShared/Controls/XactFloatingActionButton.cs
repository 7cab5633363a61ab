/*
 * Builds a horizontal floating action button paired with a text label and styles both from XML
 * attributes. The icon is tinted, the button gets a background tint list and margins, and the
 * label gets a rounded card background and a text color. The label stays hidden until non-empty
 * Text is set, and its top margin is computed after layout to center it against the button.
 * Changes to Visibility are reported to an attached menu, while SetAnimationVisibility changes
 * visibility without that report.
 */
using Android.Content;
using Android.Util;
using Android.Widget;
using Android.Support.Design.Widget;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Graphics;
using Android.Views;
using static Android.Graphics.Drawables.GradientDrawable;

namespace EldeRex.AndroidShared.Controls
{
    public class XactFloatingActionButton : LinearLayout
    {
        private FloatingActionButton _fab;
        private TextView _label;


        /// <summary>
        /// Chains to the attribute constructor with null attributes, so every attribute default
        /// applies.
        /// </summary>
        public XactFloatingActionButton(Context context) : this(context, null)
		{
        
		}
		public XactFloatingActionButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var typedArray = context.ObtainStyledAttributes(attrs, Resource.Styleable.XactFloatingActionButton);
            var icon = typedArray.GetDrawable(Resource.Styleable.XactFloatingActionButton_icon_src);
            var tintColor = typedArray.GetColor(Resource.Styleable.XactFloatingActionButton_icon_tint, (int)Color.White);
            var textColor = typedArray.GetColor(Resource.Styleable.XactFloatingActionButton_labelTextColor, (int)Color.Black);
            var labelBackgroundColor = Color.White;
            // Alpha 0 makes the default card background fully transparent.
            labelBackgroundColor.A = 0; //Initializing with and A = 0 default.
            var cardBackgroundColor = typedArray.GetColor(Resource.Styleable.XactFloatingActionButton_labelCardBackgroundColor, (int)labelBackgroundColor);
            var tintList = typedArray.GetColorStateList(Resource.Styleable.XactFloatingActionButton_backgroundColor);
            var marginLeft = typedArray.GetDimensionPixelSize(Resource.Styleable.XactFloatingActionButton_marginLeft, 0);
            var marginTop = typedArray.GetDimensionPixelSize(Resource.Styleable.XactFloatingActionButton_marginTop, 0);
            var marginRight = typedArray.GetDimensionPixelSize(Resource.Styleable.XactFloatingActionButton_marginRight, 0);
            var marginBottom = typedArray.GetDimensionPixelSize(Resource.Styleable.XactFloatingActionButton_marginBottom, 0);
            typedArray.Recycle();

            Orientation = Android.Widget.Orientation.Horizontal;
            Clickable = true;

            // Inflate layout
            var inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            inflater.Inflate(Resource.Layout.xact_floating_action_button, this, true);

            _fab = FindViewById<FloatingActionButton>(Resource.Id.xact_floating_action_button_fab);

            // Assign Attributes
            var mutatedIcon = icon?.Mutate();
            // The icon is mutated first so the tint does not affect other users of the same
            // drawable. A missing icon leaves the button without an image.
            mutatedIcon?.SetTint((int)tintColor);
            _fab.SetImageDrawable(mutatedIcon);
            _fab.BackgroundTintList = tintList;

            // LayoutParams here resolves to LinearLayout.LayoutParams, so the button's parent in
            // the inflated layout must be a LinearLayout or the cast throws.
            var layoutPrams = (LayoutParams)_fab.LayoutParameters;
            layoutPrams.SetMargins(marginLeft, marginTop, marginRight, marginBottom);
            _fab.LayoutParameters = layoutPrams;

            // Label Initialization
            _label = FindViewById<TextView>(Resource.Id.xact_floating_action_button_label);
            var shape = new GradientDrawable();
            shape.SetShape(ShapeType.Rectangle);
            // The corner radius is given in pixels.
            shape.SetCornerRadius((float)8.0);
            shape.SetColor((int)cardBackgroundColor);
            _label.Background = shape;
            _label.SetTextColor(textColor);
            _label.Visibility = ViewStates.Gone;
            // Post defers this code until after layout, when the Height values are available. The
            // top margin is half the button height minus half the label height; example: heights
            // of 56 and 24 give 28 - 12 = 16. It is computed once, from the heights at that
            // moment.
            _label.Post(() =>
            {
                var labelLayoutParams = (LayoutParams)_label.LayoutParameters;
                labelLayoutParams.SetMargins(0, (_fab.Height) / 2 - (_label.Height / 2), 0, 0);
                _label.LayoutParameters = labelLayoutParams;
            });
        }

        /// <summary>
        /// Button background label text.
        /// </summary>
        public string Text
        {
            get { return _label.Text; }
            set
            {
                _label.Text = value;
                // Null or empty text hides the label so no empty card is drawn.
                _label.Visibility = string.IsNullOrEmpty(value) ? ViewStates.Gone : ViewStates.Visible;
            }
        }

        /// <summary>
        /// Floating action button
        /// </summary>
        public FloatingActionButton Fab
        {
            get { return _fab; }
        }

        /// <summary>
        /// Label
        /// </summary>
        public TextView Label
        {
            get { return _label; }
        }

        public XactFloatingActionMenu Menu { get; set; }
        public override ViewStates Visibility
        {
            get
            {
                return base.Visibility;
            }

            set
            {
                // The menu is notified after the base visibility changes, so it sees the new
                // state.
                base.Visibility = value;
                Menu?.OnMenuButtonVisibilityChanged(this);
            }
        }

        /// <summary>
        /// Set visibility of the control only without triggering events for the menu.
        /// </summary>
        /// <param name="viewState"></param>
        public void SetAnimationVisibility(ViewStates viewState)
        {
            // Sets the base property directly, which skips this class's override and therefore the
            // menu callback.
            base.Visibility = viewState;
        }
    }
}
