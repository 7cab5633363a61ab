/*
 * Implements a vertical section that shows and hides its content: a header with a summary text and
 * a toggle label sits above a container whose content comes from a layout resource. Expand and
 * Collapse set IsExpanded and the toggle label, then either change the container at once or
 * animate its height while fading the summary text. This control receives each height frame and
 * writes it into the container's layout parameters. Clicks on the summary text or the toggle call
 * Toggle, which chooses the opposite of IsExpanded. AlwaysExpanded hides the header and toggle and
 * leaves the section open.
 */
using System;
using Android.Content;
using Android.Animation;
using Android.Util;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Shared.Res;

namespace EldeRex.AndroidShared.Controls
{
    public class XactExpandableControl : XactControl, View.IOnClickListener, Android.Animation.ValueAnimator.IAnimatorUpdateListener
    {
        private TextView _closedText;
        private TextView _toggleBtn;
        private View _header;
        private ViewGroup _container;
        private bool _alwaysExpanded;
        public Action OnOpen { get; set; }
        public Action OnClose { get; set; }

        /// <summary>
        /// Setting true expands without animation. Setting false only shows the header and toggle
        /// again and leaves the section in whatever state it was.
        /// </summary>
        public bool AlwaysExpanded
        {
            get { return _alwaysExpanded; }
            set
            {
                _alwaysExpanded = value;
                if (_alwaysExpanded)
                {
                    _toggleBtn.Visibility = ViewStates.Gone;
                    _header.Visibility = ViewStates.Gone;
                    Expand(false);
                }else
                {
                    _toggleBtn.Visibility = ViewStates.Visible;
                    _header.Visibility = ViewStates.Visible;
                }
            }
        }

		public XactExpandableControl(Context context) : base(context)
		{
            Initialize(context, null);
		}

		public XactExpandableControl(Context context, IAttributeSet attrs) : base(context, attrs)
		{
            Initialize(context, attrs);
        }

        public XactExpandableControl(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
            Initialize(context, attrs);
        }

        void Initialize(Context context, IAttributeSet attrs)
        {
            Orientation = Orientation.Vertical;
            var inflater = (LayoutInflater) GetContext().GetSystemService(Context.LayoutInflaterService);
            inflater.Inflate(Resource.Layout.xact_expandable_control, this, true);

            _closedText = FindViewById<TextView>(Resource.Id.xact_expand_control_title);
            _toggleBtn = FindViewById<TextView>(Resource.Id.xact_expand_control_btn);
            _header = FindViewById(Resource.Id.xact_expand_control_header);
            _container = FindViewById<ViewGroup>(Resource.Id.xact_expand_control_container);

            _closedText.SetOnClickListener(this);
            _toggleBtn.SetOnClickListener(this);

            var typedArray = context.ObtainStyledAttributes(attrs, Resource.Styleable.XactExpandableControl);

            // A default of 500 applies when the attribute is absent; the value is used as the
            // duration of every animation below.
            AnimDuration = typedArray.GetInt(1, 500);
            ClosedText = typedArray.GetString(Resource.Styleable.XactExpandableControl_closedText);
            // ToggleClosedText is the label shown while expanded, defaulting to LESS, and
            // ToggleOpenText is shown while collapsed, defaulting to MORE, as Expand and Collapse
            // assign them.
            ToggleClosedText = typedArray.GetString(Resource.Styleable.XactExpandableControl_toggleClosedText) ?? RS.LESS.ToUpper();
            ToggleOpenText = typedArray.GetString(Resource.Styleable.XactExpandableControl_toggleOpenText) ?? RS.MORE.ToUpper();
            var states = typedArray.GetBoolean(Resource.Styleable.XactExpandableControl_expanded, false);
            var layout = typedArray.GetResourceId(Resource.Styleable.XactExpandableControl_container_layout, 0);
            
            // The starting label is set directly because the collapsed start state never calls
            // Collapse.
            _toggleBtn.Text = states ? ToggleClosedText : ToggleOpenText;

            // A resource id of zero means no container layout was given, so nothing is inflated;
            // SetLayout can add content later.
            if (layout != 0)
            {
                inflater.Inflate(layout, _container, true);
            }

            if (states)
            {
                // Expands without animation, so the control starts open with the summary hidden.
                // OnOpen is invoked here as well, during construction.
                Expand(false);
            }
        }

        public void OnClick(View v)
        {
            Toggle();
        }

        /// <summary>
        /// Inflated views are appended to the container, and earlier content is not removed.
        /// </summary>
        public void SetLayout(int id)
        {
            var inflater = (LayoutInflater)GetContext().GetSystemService(Context.LayoutInflaterService);
            inflater.Inflate(id, _container, true);
        }


        public void Expand(bool withAnimation = true)
        {
            IsExpanded = true;
            _container.Visibility = ViewStates.Visible;
            _toggleBtn.Text = ToggleClosedText;

            if (withAnimation)
            {
                const string property = "alpha";
                var alphaDown = ObjectAnimator.OfFloat(_closedText, property, 0f);
                alphaDown.SetDuration(AnimDuration);
                alphaDown.Start();

                // Measures the content at most as wide as the header with unbounded height, which
                // gives the full height to grow to. Example: a measured height of 300 produces
                // frames from 0 up to 300 over AnimDuration.
                var widthSpec = Android.Views.View.MeasureSpec.MakeMeasureSpec(_header.Width, MeasureSpecMode.AtMost);
                var heightSpec = Android.Views.View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified);
                _container.Measure(widthSpec, heightSpec);
                var animator = ValueAnimator.OfInt(0, _container.MeasuredHeight);
                animator.AddUpdateListener(this);
                animator.SetDuration(AnimDuration);
                animator.Start();
            }
            else
            {
                // Invisible keeps the summary's space in the header. The height is reset to wrap
                // content because an earlier animation leaves a fixed pixel height behind, such as
                // 0 after an animated collapse.
                _closedText.Visibility = ViewStates.Invisible;
                _container.LayoutParameters.Height = ViewGroup.LayoutParams.WrapContent;
                _container.RequestLayout();
            }

            OnOpen?.Invoke();

        }


        public void Collapse(bool withAnimation = true)
        {
            IsExpanded = false;
            _closedText.Visibility = ViewStates.Visible;
            _toggleBtn.Text = ToggleOpenText;

            if (withAnimation)
            {
                const string property = "alpha";
                var value = 1f;
                // Fades the summary back in from fully transparent.
                var alphaUp = ObjectAnimator.OfFloat(_closedText, property, 0f, value);
                alphaUp.SetDuration(AnimDuration);
                alphaUp.Start();

                // Animates from the current laid-out height down to 0. The container stays Visible
                // with zero height, and the next animated Expand grows it from 0 again.
                var animator = ValueAnimator.OfInt(_container.Height, 0);
                animator.AddUpdateListener(this);
                animator.SetDuration(AnimDuration);
                animator.Start();

                
            }
            else
            {
                // Only hides the container and leaves its layout height as it was; a later
                // non-animated Expand resets that height to wrap content.
                _container.Visibility = ViewStates.Gone;
            }

            OnClose?.Invoke();
        }

        public void Toggle()
        {
            if (IsExpanded)
            {
                Collapse();
            }
            else
            {
                Expand();
            }
        }

        public long AnimDuration { get; set; }

        public string ClosedText
        {
            get { return _closedText.Text; }
            set { _closedText.Text = value; }
        }

        public bool IsExpanded { get; private set; }

        public string ToggleClosedText { get; set; }
        public string ToggleOpenText { get; set; }

        public override DataEntryType DataEntryType
        {
            get { return DataEntryType.Compound; }
        }

        public void OnAnimationUpdate(ValueAnimator valueAnimator)
        {
            // Each frame writes the animated value as a fixed pixel height and requests a layout,
            // so the container grows or shrinks with the animator.
            var height = (int)valueAnimator.AnimatedValue;
            _container.LayoutParameters.Height = height;
            _container.RequestLayout();
        }
    }
}
