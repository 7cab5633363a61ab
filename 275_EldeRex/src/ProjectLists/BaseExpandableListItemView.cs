/*
 * An abstract row view inflates a layout with a title section and a collapsible expansion section,
 * and lets subclasses fill it with rows of text and two panels of option buttons. Text rows and
 * buttons are created on demand and must be added in index order. Each button is tagged with its
 * position and panel, so the single OnClick can pass presses to OnTopOptionButton or
 * OnExpansionOptionButton. Setting DataItem snaps the expansion section to the item's IsExpanded
 * state and then calls UpdateDisplay on the UI thread. OnExpandButton animates the section open or
 * closed and writes the new state back to the data item. The context constructors run Init, which
 * fills every view field; the JNI handle constructor does not.
 */
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using System;
using Android.Graphics;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Animation;
using Android.Views.Animations;
using Java.Lang;
using Math = System.Math;
using Shared.Interfaces;
using Shared.Res;

namespace EldeRex.ProjectLists {
    public abstract class BaseExpandableListItemView : LinearLayout, View.IOnClickListener {
        /// <summary>
        /// Positions in _optionPanels, also stored in OptionButtonViewHolder.PanelIndex so a click
        /// can be traced back to its panel.
        /// </summary>
        const int TopPanelIndex = 0;
        const int ExpansionPanelIndex = 1;

        /// <summary>
        /// Stored in View.Tag, which takes a Java object, hence the Java.Lang.Object base. Index is
        /// the button's child position when it was added.
        /// </summary>
        class OptionButtonViewHolder : Java.Lang.Object {
            public int Index;
            public int PanelIndex;
            public OptionButtonViewHolder(int index, int panelIndex) {
                Index = index;
                PanelIndex = panelIndex;
            }
        }

        ProgressBar _progress;
        TextView _title;
        LinearLayout _topSection;

        ViewGroup _expansionGroup;
        ViewGroup _additionalTextPane;
        ViewGroup[] _optionPanels; // 0=top buttons 1=bottom buttons
        LinearLayout _expansionTextLeftPane;
        LinearLayout _expansionTextRightPane;

        IExpandableDataItem _dataItem; // the item this view represents

        // Animator
        ObjectAnimator _expansionAnimator;
        /// <summary>
        /// Returns the whole top button panel, not a single button.
        /// </summary>
        public View AnchorView {
            get { return _optionPanels[TopPanelIndex]; }
        }

        protected BaseExpandableListItemView(Context context) : base(context) {
            Init(context);
        }

        protected BaseExpandableListItemView(Context context, IAttributeSet attrs) : base(context, attrs) {
            Init(context);
        }

        protected BaseExpandableListItemView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) {
            Init(context);
        }

        /// <summary>
        /// Init is not called here, so the view fields stay null for views created through this
        /// path.
        /// </summary>
        protected BaseExpandableListItemView(IntPtr doNotUse, JniHandleOwnership owner) : base(doNotUse, owner) { }

        protected void Init(Context context) {
            View root = ((LayoutInflater)context.GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.base_project_list_item, this, true);

            // With attachToRoot set to true, Inflate returns the root it was given, so these
            // params apply to this view. The row fills the RecyclerView's width and wraps its
            // content's height.
            var topLevelParams = new RecyclerView.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            root.LayoutParameters = topLevelParams;

            _progress = FindViewById<ProgressBar>(Resource.Id.scopeProgress);
            _topSection = FindViewById<LinearLayout>(Resource.Id.topSection);
            _title = FindViewById<TextView>(Resource.Id.title);
            _expansionGroup = FindViewById<ViewGroup>(Resource.Id.expansionGroup);
            _additionalTextPane = FindViewById<ViewGroup>(Resource.Id.additionalTextPane);
            _expansionTextLeftPane = FindViewById<LinearLayout>(Resource.Id.expansionTextLeftPane);
            _expansionTextRightPane = FindViewById<LinearLayout>(Resource.Id.expansionTextRightPane);

            _optionPanels = new ViewGroup[2];
            _optionPanels[TopPanelIndex] = FindViewById<ViewGroup>(Resource.Id.topSectionButtonPanel);
            _optionPanels[ExpansionPanelIndex] = FindViewById<ViewGroup>(Resource.Id.expansionSectionButtonPanel);

            // Remove the dummy height assigned in the designer.
            ViewGroup.LayoutParams lp = _expansionGroup.LayoutParameters;
            // Height 0 keeps the section collapsed until QuickExpand or OnExpandButton sets it to
            // WrapContent. Visibility is left as the layout declares it.
            lp.Height = 0;
            _expansionGroup.LayoutParameters = lp;
        }

        /**************************************************/
        /* Edit project  information                      */
        /**************************************************/

        /* Set project title */
        protected void SetTitle(string title) {
            _title.Text = title;
        }

        /* Set dynamic text on a specific row */
        protected void SetTopText(int index, string text) {
            // Top rows are shifted by one, so this method never writes child 0 of the top section.
            // SetTopTextColor uses the same offset.
            SetDynamicText(index + 1, text, _topSection);
        }

        protected void SetExpandedLeftText(int index, string text) {
            SetDynamicText(index, text, _expansionTextLeftPane);
        }
        protected void SetExpandedRightText(int index, string text) {
            SetDynamicText(index, text, _expansionTextRightPane);
        }

        /// <summary>
        /// An existing child at index is overwritten; it must be a TextView or the cast throws.
        /// Otherwise empty rows are added to fill the gap and the text is appended. Example: with 1
        /// child and index 3, empty rows go in at 1 and 2 and the text at 3.
        /// </summary>
        void SetDynamicText(int index, string text, ViewGroup parent) {
            int size = parent.ChildCount;
            if (index < size) {
                ((TextView)parent.GetChildAt(index)).Text = text;
            } else {
                for (int i = size; i < index; i++) {
                    AddDynamicText(string.Empty, parent);
                }
                AddDynamicText(text, parent);
            }
        }

        protected void SetTopTextColor(int index, Color color) {
            // Indexes with no row yet are ignored rather than created.
            int size = _topSection.ChildCount;
            // The check compares the shifted index with ChildCount, since child index + 1 is read.
            if (index + 1 < size) {
                ((TextView)_topSection.GetChildAt(index + 1)).SetTextColor(color);
            }
        }

        void AddDynamicText(string text, ViewGroup parent) {
            TextView textView = new TextView(Context, null, Resource.Style.ExpandedListItemTextView);
            textView.Text = text;

            // Each new row copies the width and height of the title's params, so it is sized like
            // the title.
            var viewParams = _title.LayoutParameters; // use the title's layout parameters for the expanded text items
            textView.LayoutParameters = new ViewGroup.LayoutParams(viewParams);

            parent.AddView(textView);
        }

        protected void ToggleExpansionView() {
            // Gives subclasses the same animated toggle as the expand action.
            OnExpandButton();
        }

        /* Set expanspansion button to display in both or/and upper or or lower button
         * |title, top button, expansion button|
         * =====================================
         * |text,  /  bottom button, /          |
         */
        protected void SetTopOption(int index, int drawableResource, ViewStates visibility, bool enabled) {
            // Resolves the resource id to a drawable and then takes the drawable path.
            Drawable drawable = ContextCompat.GetDrawable(Context, drawableResource);
            SetTopOption(index, drawable, visibility, enabled);
        }
        protected void SetTopOption(int index, Drawable drawable, ViewStates visibility, bool enabled) {
            SetOption(index, TopPanelIndex, drawable, null, visibility, enabled);
        }

        protected void SetTopOption(int index, string text, ViewStates visibility, bool enabled) {
            SetOption(index, TopPanelIndex, null, text, visibility, enabled);
        }

        protected void UpdateTopOption(int index, ViewStates visibility, bool enabled) {
            UpdateOption(index, TopPanelIndex, visibility, enabled);
        }

        protected void SetExpansionOption(int index, Drawable drawable, ViewStates visibility, bool enabled) {
            SetOption(index, ExpansionPanelIndex, drawable, null, visibility, enabled);
        }

        protected void SetExpansionOption(int index, string text, ViewStates visibility, bool enabled) {
            SetOption(index, ExpansionPanelIndex, null, text, visibility, enabled);
        }

        protected void UpdateExpansionOption(int index, ViewStates visibility, bool enabled) {
            UpdateOption(index, ExpansionPanelIndex, visibility, enabled);
        }

        void SetOption(int index, int panelIndex, Drawable drawable, string text, ViewStates visibility, bool enabled) {
            // Index rules: an index below the button count updates that button in place, and the
            // button must already be the same kind (image or text). An index equal to the count
            // appends a new button. A larger index throws, so buttons must be added as 0, 1, 2 and
            // so on. Example: with 2 buttons, index 2 appends and index 3 throws.
            if (drawable == null && string.IsNullOrWhiteSpace(text)) throw new ArgumentNullException(Shared.Res.RS.ERROR_DRAWABLE_OR_TEXT_REQUIRED);

            ViewGroup panel = _optionPanels[panelIndex];

            int buttonCount = panel.ChildCount;
            if (index < buttonCount) {
                // Button with that index already exists.
                if (drawable != null) {
                    ImageButton ib = (panel.GetChildAt(index) as ImageButton);
                    if (ib == null) throw new InvalidOperationException(Shared.Res.RS.ERROR_CANT_CHANGE_BUTTON_TYPE);
                    ib.SetImageDrawable(drawable);
                    ib.Visibility = visibility;
                    ib.Enabled = enabled;
                } else {
                    // An ImageButton is not a Button, so a text update on an image slot ends up
                    // here with null and throws.
                    Button button = (panel.GetChildAt(index) as Button);
                    if (button == null) throw new InvalidOperationException(Shared.Res.RS.ERROR_CANT_CHANGE_BUTTON_TYPE);
                    button.Text = text;
                    button.Visibility = visibility;
                    button.Enabled = enabled;
                }
            } else if (index == buttonCount) {
                AddDynamicButton(panelIndex, drawable, text, visibility, enabled);
            } else {
                throw new InvalidOperationException(Shared.Res.RS.ERROR_ADD_BUTTONS_IN_ORDER);
            }
        }

        /// <summary>
        /// Only changes existing buttons, and writes a property only when its value differs.
        /// </summary>
        void UpdateOption(int index, int panelIndex, ViewStates visibility, bool enabled) {
            ViewGroup panel = _optionPanels[panelIndex];
            if (index >= panel.ChildCount || index < 0) throw new IndexOutOfRangeException();

            View option = panel.GetChildAt(index);

            if (visibility != option.Visibility)
                option.Visibility = visibility;

            if (enabled != option.Enabled)
                option.Enabled = enabled;
        }

        /// <summary>
        /// The drawable wins if both a drawable and text are given. Visibility and enabled state
        /// are set after AddView.
        /// </summary>
        void AddDynamicButton(int panelIndex, Drawable drawable, string text, ViewStates visibility, bool enabled) {
            if (drawable == null && string.IsNullOrWhiteSpace(text)) throw new ArgumentNullException(Shared.Res.RS.ERROR_DRAWABLE_OR_TEXT_REQUIRED);
            ViewGroup panel = _optionPanels[panelIndex];
            var lp = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            View button;
            if (drawable != null) {
                ImageButton ib = new ImageButton(Context);
                ib.SetImageDrawable(drawable);
                ib.SetBackgroundResource(Resource.Drawable.image_button_background);
                // SetPadding takes pixels, so the left padding becomes 30 px whatever the screen
                // density; the other sides keep their values.
                ib.SetPadding(30, ib.PaddingTop, ib.PaddingRight, ib.PaddingBottom); // add extra padding for touch handling

                button = ib;
            } else {
                button = new Button(Context) {
                    Text = text
                };
            }
            button.Focusable = false;
            button.FocusableInTouchMode = false;
            // ChildCount is read before AddView, so it equals the index the button is about to
            // take.
            button.Tag = new OptionButtonViewHolder(panel.ChildCount, panelIndex);
            button.SetOnClickListener(this);
            panel.AddView(button, lp);
            
            button.Visibility = visibility;
            button.Enabled = enabled;
        }

        /**************************************************/
        /* Changing Appearance                            */
        /**************************************************/
        public bool ProgressShowing {
            get {
                return _progress.Visibility == ViewStates.Visible;
            }
            set {
                // Hiding uses Gone, not Invisible, so the bar gives up its space.
                _progress.Visibility = value ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        // Original Data Item
        public new IExpandableDataItem DataItem {
            get { return _dataItem; }
            // Casting Context to Activity throws if the view was not created with an Activity. The
            // lambda reads _dataItem when it runs, so if the item is set twice in quick
            // succession, both queued runs use the latest item. QuickExpand is used instead of the
            // animation, so a view bound to another item shows that item's state at once.
            set {
                _dataItem = value;
                ((Activity)Context).RunOnUiThread(() => {
                    QuickExpand(_dataItem.IsExpanded);
                    UpdateDisplay();
                });
            }
        }

        // Subclass implements this to update title and text as data changes
        public virtual void UpdateDisplay() {
        }

        /* Subclass implements to the handle options click */
        protected virtual void OnTopOptionButton(int index) {
        }
        protected virtual void OnExpansionOptionButton(int index) {
        }

        /**************************************************/
        /* IOnClickListener implementing                  */
        /**************************************************/
        public void OnClick(View v) {
            // Views without an OptionButtonViewHolder tag are ignored, so other listeners that
            // point here do nothing.
            Java.Lang.Object o = v.Tag;
            if (o == null) return;

            OptionButtonViewHolder viewHolder = o as OptionButtonViewHolder;
            if (viewHolder == null) return;

            if (viewHolder.PanelIndex == TopPanelIndex) {
                OnTopOptionButton(viewHolder.Index);
                return;
            } else if (viewHolder.PanelIndex == ExpansionPanelIndex) {
                OnExpansionOptionButton(viewHolder.Index);
                return;
            }
        }

        /// <summary>
        /// Sets visibility, and when expanding also sets the height to WrapContent so the content
        /// is shown at its natural size.
        /// </summary>
        void QuickExpand(bool expand) {
            // Expanding restores the natural height. Collapsing only sets Gone and leaves the
            // height as it was.
            if (expand) {
                ViewGroup.LayoutParams lp = _expansionGroup.LayoutParameters;
                lp.Height = ViewGroup.LayoutParams.WrapContent;
                _expansionGroup.LayoutParameters = lp;
            }
            ViewStates state = expand ? ViewStates.Visible : ViewStates.Gone;
            _expansionGroup.Visibility = state;
        }

        /// <summary>
        /// Whether to open or close depends only on the section being Gone. Any earlier animator is
        /// cancelled and disposed first, so two animators never drive the height at once.
        /// </summary>
        public void OnExpandButton() {
            // If an existing animator is running, cancel it and clean up.
            if (_expansionAnimator != null) {
                if (_expansionAnimator.IsRunning) {
                    _expansionAnimator.Cancel();
                }
                _expansionAnimator.Dispose();
                _expansionAnimator = null;
            }

            // Expand the panel
            if (_expansionGroup.Visibility == ViewStates.Gone) {
                ViewGroup.LayoutParams lp = _expansionGroup.LayoutParameters;
                lp.Height = ViewGroup.LayoutParams.WrapContent;
                _expansionGroup.LayoutParameters = lp;

                // Determine the actual height of the expansion region, by measuring it.
                _expansionGroup.Measure(MeasureSpec.MakeMeasureSpec(this.MeasuredWidth, MeasureSpecMode.AtMost), MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified));
                int heightDest = _expansionGroup.MeasuredHeight;

                // With one target value, the animator starts from the section's current bottom and
                // runs to the measured height. On each frame the listener copies the animated
                // value into the layout height, and that is what grows the section.
                _expansionAnimator = ObjectAnimator.OfInt(_expansionGroup, "bottom", heightDest);
                _expansionAnimator.SetInterpolator(new DecelerateInterpolator());

                // Made visible before the animation starts, so the growth can be seen.
                _expansionGroup.Visibility = ViewStates.Visible;

                // Add a fade-in animation to the added text
                var textAnimation = AnimationUtils.LoadAnimation(this.Context, Resource.Animation.anim_expansion_text_fade_in);
                // false keeps the section visible when the animation ends.
                var animationListener = new ExpandingAnimationListener(_expansionGroup, false);
                _expansionAnimator.AddUpdateListener(animationListener);
                _expansionAnimator.AddListener(animationListener);
                _expansionAnimator.Start();
                _additionalTextPane.StartAnimation(textAnimation);
                _optionPanels[ExpansionPanelIndex].StartAnimation(textAnimation);

                // The state is stored as soon as the animation starts, not when it ends. A null
                // DataItem throws here.
                DataItem.IsExpanded = true;
            }

            // Collapse the panel.
            else {
                // Runs from the current bottom down to 0.
                _expansionAnimator = ObjectAnimator.OfInt(_expansionGroup, "bottom", 0);
                _expansionAnimator.SetInterpolator(new DecelerateInterpolator());

                // Add a fade-out animation to the added text
                var textAnimation = AnimationUtils.LoadAnimation(this.Context, Resource.Animation.anim_expansion_text_fade_out);

                // true sets the section to Gone when the animation ends. The next tap therefore
                // sees Gone and expands.
                var animationListener = new ExpandingAnimationListener(_expansionGroup, true);
                _expansionAnimator.AddUpdateListener(animationListener);
                _expansionAnimator.AddListener(animationListener);
                _expansionAnimator.Start();
                _additionalTextPane.StartAnimation(textAnimation);
                _optionPanels[ExpansionPanelIndex].StartAnimation(textAnimation);

                DataItem.IsExpanded = false;

            }
        }

        /// <summary>
        /// Holds the section's LayoutParams object captured when the listener is built, and writes
        /// the animated value into its height on every frame. It removes itself from the animator
        /// on end or cancel. Only a normal end hides the view.
        /// </summary>
        class ExpandingAnimationListener : Java.Lang.Object, Animator.IAnimatorListener, ValueAnimator.IAnimatorUpdateListener {
            private readonly View _targetView;
            private readonly ViewGroup.LayoutParams _layout;
            private bool _hideWhenDone;

            public ExpandingAnimationListener(View targetView, bool hideViewWhenDone) {
                _targetView = targetView;
                _layout = targetView.LayoutParameters;
                _hideWhenDone = hideViewWhenDone;
            }

            public void OnAnimationStart(Animator animation) {
            }

            public void OnAnimationRepeat(Animator animation) {
            }

            public void OnAnimationEnd(Animator animation) {
                if (_hideWhenDone) {
                    _targetView.Visibility = ViewStates.Gone;
                }
                ((ObjectAnimator)animation).RemoveUpdateListener(this);
                animation.RemoveListener(this);
            }

            public void OnAnimationCancel(Animator animation) {
                ((ObjectAnimator)animation).RemoveUpdateListener(this);
                animation.RemoveListener(this);
            }

            public void OnAnimationUpdate(ValueAnimator animator) {
                // AnimatedValue comes back as a boxed Java Integer, which is unwrapped into an int
                // height.
                _layout.Height = (int)(Java.Lang.Integer)animator.AnimatedValue;
                _targetView.LayoutParameters = _layout;
            }
        }


    }
}
