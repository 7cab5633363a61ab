/*
 * Builds a vertical, bottom-right-aligned floating action menu from its inflated children: the
 * last child is the main button, and the other children, read bottom-up, are the menu buttons.
 * Tapping the main button toggles between expand and collapse. Each toggle plays a circular reveal
 * on a full-size gradient view that is inserted into the parent just before this layout, rotates
 * the main fab, slides the menu buttons in or out with staggered delays, and fades their labels.
 * Reset returns everything to the collapsed state, and the last step of that needs laid-out
 * positions, so it waits for a global layout pass when the menu is not shown yet. Ids of menu
 * buttons set to Gone are tracked so that expansion skips them.
 */
using Android.Animation;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.Content;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using View = Android.Views.View;
using ViewTreeObserver = Android.Views.ViewTreeObserver;

namespace EldeRex.AndroidShared.Controls
{
    public class XactFloatingActionMenu : LinearLayout, View.IOnClickListener,
        ViewTreeObserver.IOnGlobalLayoutListener
    {
        /// <summary>
        /// Duration in ms of every reveal, slide and fade; the main fab's rotation on expand uses
        /// half of it, 125 ms.
        /// </summary>
        private const int AnimationDurationMilliseconds = 250;
        /// <summary>
        /// Alpha factor for the gradient's first color stop: Math.Round(255 * 0.75) gives 191.
        /// </summary>
        private const float AlphaMult = 0.75f;
        /// <summary>
        /// Per-button delay step in ms; with three menu buttons the stagger is 0, 10 and 20 ms.
        /// </summary>
        private const int StartDelayInterval = 10;

        /// <summary>
        /// Base gradient color read from the XactFloatingActionButton styleable, or white when the
        /// attribute is absent.
        /// </summary>
        private Color _gradientColor;
        /// <summary>
        /// Same RGB with alpha 191, used as the first stop of the expand gradient.
        /// </summary>
        private Color _gradientAlphadColor;
        /// <summary>
        /// Same RGB with alpha 0; it becomes the gradient view's background once a collapse ends,
        /// so that view shows nothing.
        /// </summary>
        private Color _gradientRemoveColor;

        /// <summary>
        /// Filled on the first read of MainButton; that getter needs the children to exist, so it
        /// must run only after inflation.
        /// </summary>
        private XactFloatingActionButton _mainButton;
        private List<XactFloatingActionButton> _menuButtons;
        /// <summary>
        /// Reveal animators are built on first use from the sizes and positions at that moment, and
        /// are then reused.
        /// </summary>
        private Animator _expandCircularReveal;
        private Animator _collapseCircularReveal;
        /// <summary>
        /// Sibling view in the parent, drawn beneath this menu; it carries the gradient and is the
        /// target of the circular reveal.
        /// </summary>
        private View _gradientView;

        /// <summary>
        /// Ids of menu buttons whose visibility is Gone; Reset creates the list once, and
        /// ExpandFloatingMenu reads it to leave those buttons collapsed.
        /// </summary>
        private List<int> _goneMenuButtons;

        public XactFloatingActionMenu(Context context) : this(context, null)
        {
        }

        public XactFloatingActionMenu(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // The TypedArray is recycled right after the color is read, before the derived colors
            // are computed.
            TypedArray a = context.ObtainStyledAttributes(attrs, Resource.Styleable.XactFloatingActionButton);
            _gradientColor = a.GetColor(Resource.Styleable.XactFloatingActionButton_gradient_color, (int)Color.White);
            a.Recycle();
            _gradientAlphadColor = new Color(_gradientColor.R, _gradientColor.G, _gradientColor.B, (byte)(int)Math.Round(255 * AlphaMult));
            _gradientRemoveColor = new Color(_gradientColor.R, _gradientColor.G, _gradientColor.B, 0);

            // Children stack vertically against the bottom-right corner. Registering this layout
            // as its own click listener lets a tap on the empty menu area collapse the menu while
            // Clickable is true.
            Orientation = Android.Widget.Orientation.Vertical;
            SetGravity(GravityFlags.Bottom | GravityFlags.Right);
            SetOnClickListener(this);
        }

        /// <summary>
        /// True from ExpandFloatingMenu until the next CollapseFloatingMenu or Reset; OnClick and
        /// Hide branch on it.
        /// </summary>
        public bool MenuExpanded { get; private set; }

        public XactFloatingActionButton MainButton
        {
            get
            {
                if (_mainButton == null)
                {
                    // The main button must be the last child; the cast throws if that child is not
                    // an XactFloatingActionButton. Setting Menu links the button back to this
                    // menu.
                    _mainButton = (XactFloatingActionButton)GetChildAt(ChildCount - 1);
                    _mainButton.Menu = this;
                }
                return _mainButton;
            }
        }

        public List<XactFloatingActionButton> MenuButtons
        {
            get
            {
                if (_menuButtons == null)
                {
                    _menuButtons = new List<XactFloatingActionButton>();
                    // Walks the children from the one directly above the main button upward, so
                    // index 0 is the nearest button: children A, B, C, Main give the list C, B, A.
                    // Every child other than the main button must be an XactFloatingActionButton.
                    for (int childIndex = ChildCount - 2; childIndex >= 0; --childIndex)
                    {
                        XactFloatingActionButton childButton = (XactFloatingActionButton)GetChildAt(childIndex);
                        childButton.Menu = this;
                        _menuButtons.Add(childButton);
                    }
                }
                return _menuButtons;
            }
        }

        /// <summary>
        /// Built on first read and reused afterwards; CollapseFloatingMenu and ExpandFloatingMenu
        /// swap in a new one when the cached instance has already started.
        /// </summary>
        private Animator ExpandCircularRevealAnimator
        {
            get
            {
                if (_expandCircularReveal == null)
                {
                    _expandCircularReveal = GetCircularRevealAnimator(true);
                }
                return _expandCircularReveal;
            }
            set => _expandCircularReveal = value;
        }

        private Animator CollapseCircularRevealAnimator
        {
            get
            {
                if (_collapseCircularReveal == null)
                {
                    _collapseCircularReveal = GetCircularRevealAnimator(false);
                }
                return _collapseCircularReveal;
            }
            set => _collapseCircularReveal = value;
        }

        /// <summary>
        /// The first read creates the gradient view and inserts it into the parent, so any caller
        /// that touches this property needs a parent ViewGroup.
        /// </summary>
        private View GradientView
        {
            get
            {
                if (_gradientView == null)
                {
                    AddGradientViewToParent();
                }
                return _gradientView;
            }
        }
        /// <summary>
        /// Runs once the children are inflated. Reset puts the buttons in their collapsed state,
        /// and the main button's clicks are then routed to OnClick.
        /// </summary>
        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();
            Reset();
            MainButton.SetOnClickListener(this);
        }

        /// <summary>
        /// The main button toggles the menu. A tap on the menu's own area arrives only while
        /// Clickable is true, which is only while the menu is expanded, and it collapses the menu.
        /// </summary>
        public void OnClick(View v)
        {
            if (v == MainButton)
            {
                if (MenuExpanded)
                {
                    CollapseFloatingMenu();
                }
                else
                {
                    ExpandFloatingMenu();
                }
            }
            else if (v == this)
            {
                CollapseFloatingMenu();
            }
        }

        /// <summary>
        /// Plays the collapse reveal, turns the main fab back to 0° over 250 ms, and slides every
        /// menu button back to its collapsed offset. The delays run in reverse so the farthest
        /// button moves first: with three buttons, index 0 waits 20 ms and index 2 does not wait.
        /// Each button's listener sets it Gone when its slide ends.
        /// </summary>
        public void CollapseFloatingMenu()
        {
            // A started animator is not restarted; it is replaced by a freshly built one computed
            // from the current sizes and positions.
            if (CollapseCircularRevealAnimator.IsStarted)
            {
                CollapseCircularRevealAnimator = GetCircularRevealAnimator(false);
            }
            CollapseCircularRevealAnimator.Start();

            MainButton.Fab.Animate()
                .SetDuration(AnimationDurationMilliseconds)
                .Rotation(0f)
                .Start();

            for (int i = 0; i < MenuButtons.Count; ++i)
            {
                XactFloatingActionButton menuButton = MenuButtons[i];
                // A button that is still translated keeps its current offset; any other button
                // gets the distance down to the main button.
                float translationY = GetMenuButtonCollapsedTranslationY(menuButton);
                int startDelay = StartDelayInterval * (MenuButtons.Count - i - 1);

                menuButton.Animate()
                    .SetDuration(AnimationDurationMilliseconds)
                    .TranslationY(translationY)
                    .SetStartDelay(startDelay)
                    .SetListener(new AnimatorListener(menuButton, null, RemoveAnimationEnd))
                    .Start();
                menuButton.Label.Animate()
                    .SetDuration(AnimationDurationMilliseconds)
                    .Alpha(0f)
                    .SetStartDelay(startDelay)
                    .Start();
            }

            // With Clickable false, taps on the empty menu area no longer reach OnClick.
            MenuExpanded = false;
            Clickable = false;
        }

        /// <summary>
        /// Mirror of CollapseFloatingMenu: the reveal grows from the main fab, the fab turns 45° in
        /// 125 ms, and each visible menu button slides to TranslationY 0 after a delay of 10 ms ×
        /// index, nearest button first. Buttons whose ids are in _goneMenuButtons are skipped and
        /// stay collapsed.
        /// </summary>
        public void ExpandFloatingMenu()
        {
            if (ExpandCircularRevealAnimator.IsStarted)
            {
                ExpandCircularRevealAnimator = GetCircularRevealAnimator(true);
            }
            ExpandCircularRevealAnimator.Start();

            MainButton.Fab.Animate()
                .SetDuration(AnimationDurationMilliseconds / 2)
                .Rotation(45f)
                .Start();

            for (int i = 0; i < MenuButtons.Count; ++i)
            {
                XactFloatingActionButton menuButton = MenuButtons[i];
                // Requires _goneMenuButtons to have been created by Reset. The lookup is by view
                // Id, so buttons that share an Id are skipped together.
                if (!_goneMenuButtons.Contains(menuButton.Id))
                {
                    int startDelay = StartDelayInterval * i;
                    menuButton.Animate()
                        .SetDuration(AnimationDurationMilliseconds)
                        .TranslationY(0f)
                        .SetStartDelay(startDelay)
                        .SetListener(new AnimatorListener(menuButton, AddAnimationStart, null))
                        .Start();
                    menuButton.Label.Animate()
                        .SetDuration(AnimationDurationMilliseconds)
                        .Alpha(1f)
                        .SetStartDelay(startDelay)
                        .Start();
                }
            }

            MenuExpanded = true;
            // Lets the menu's own area take taps, which OnClick turns into a collapse.
            Clickable = true;
        }

        /// <summary>
        /// Returns the menu to its collapsed starting state without animation. The gone-id list is
        /// built from the current visibilities only on the first call; later visibility changes
        /// must arrive through OnMenuButtonVisibilityChanged.
        /// </summary>
        public void Reset()
        {
            MainButton.Fab.Rotation = 0f;
            MainButton.Fab.Size = 0;

            if (_goneMenuButtons == null)
            {
                _goneMenuButtons = new List<int>();
                MenuButtons.ForEach(OnMenuButtonVisibilityChanged);
            }
            foreach (XactFloatingActionButton menuButton in MenuButtons)
            {
                menuButton.Fab.Size = 1;
                // Buttons start invisible with transparent labels; FinishInitializingMenuButtons
                // later moves them onto the main button and sets them Gone.
                menuButton.SetAnimationVisibility(ViewStates.Invisible);
                menuButton.Label.Alpha = 0f;
            }

            // Collapsed offsets come from GetY, which needs a completed layout, so when the menu
            // is not shown the work waits for the next global layout pass.
            if (IsShown)
            {
                FinishInitializingMenuButtons();
            }
            else
            {
                ViewTreeObserver.AddOnGlobalLayoutListener(this);
            }

            // Checks the field rather than the property, so Reset never creates the gradient view;
            // an existing one is cleared to transparent.
            if (_gradientView != null)
            {
                GradientView.Background = null;
                GradientView.SetBackgroundColor(_gradientRemoveColor);
            }

            MenuExpanded = false;
            Clickable = false;
        }

        /// <summary>
        /// Collapses first when expanded, so no menu button stays out, then hides the main fab and
        /// its label.
        /// </summary>
        public void Hide()
        {
            if (MenuExpanded)
            {
                CollapseFloatingMenu();
            }
            MainButton.Fab.Hide();
            MainButton.Label.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Reset runs before showing, so the menu always reappears collapsed.
        /// </summary>
        public void Show()
        {
            Reset();
            MainButton.Fab.Show();
            MainButton.Label.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Keeps _goneMenuButtons in step with one button: Visible removes its id, Gone adds it
        /// only if absent, and Invisible leaves the list unchanged. Calling this before Reset has
        /// created the list throws.
        /// </summary>
        public void OnMenuButtonVisibilityChanged(XactFloatingActionButton menuButton)
        {
            if (menuButton.Visibility == ViewStates.Visible && _goneMenuButtons.Contains(menuButton.Id))
            {
                _goneMenuButtons.Remove(menuButton.Id);
            }
            else if (menuButton.Visibility == ViewStates.Gone && !_goneMenuButtons.Contains(menuButton.Id))
            {
                _goneMenuButtons.Add(menuButton.Id);
            }
        }

        /// <summary>
        /// Used as an animation start callback. An XactFloatingActionButton changes visibility
        /// through SetAnimationVisibility, while any other view has Visibility set directly.
        /// </summary>
        private void AddAnimationStart(View view)
        {
            XactFloatingActionButton fab;
            if ((fab = view as XactFloatingActionButton) != null)
            {
                fab.SetAnimationVisibility(ViewStates.Visible);
            }
            else
            {
                view.Visibility = ViewStates.Visible;
            }
        }

        private void RemoveAnimationEnd(View view)
        {
            XactFloatingActionButton fab;
            if ((fab = view as XactFloatingActionButton) != null)
            {
                fab.SetAnimationVisibility(ViewStates.Gone);
            }
            else
            {
                view.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// When expansion starts, gives the gradient view a top-left to bottom-right gradient
        /// running from the alpha-191 color to the full color. This is skipped while a collapse
        /// reveal is still running.
        /// </summary>
        private void BackgroundExpandCircularRevealStart(View view)
        {
            if (CollapseCircularRevealAnimator.IsRunning)
            {
                return;
            }
            view.Background = new GradientDrawable(GradientDrawable.Orientation.TlBr, new int[] { _gradientAlphadColor.ToArgb(), _gradientColor.ToArgb(), _gradientColor.ToArgb() });
        }

        /// <summary>
        /// Clears the background to transparent when the collapse reveal ends, unless an expand
        /// reveal is running by then, so a quick re-expand keeps its gradient.
        /// </summary>
        private void BackgroundCollapseCircularRevealEnd(View view)
        {
            if (ExpandCircularRevealAnimator.IsRunning)
            {
                return;
            }
            view.Background = null;
            view.SetBackgroundColor(_gradientRemoveColor);
        }

        /// <summary>
        /// Creates a full-size view and inserts it into the parent at this menu's current index,
        /// which puts it just before this menu in drawing order. The parent must be a ViewGroup.
        /// </summary>
        private void AddGradientViewToParent()
        {
            RemoveGradientViewFromParent();

            _gradientView = new View(Context);
            _gradientView.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            _gradientView.ContentDescription = "gradient_view";
            _gradientView.Id = View.GenerateViewId();

            GetParent().AddView(_gradientView, GetParent().IndexOfChild(this));
        }

        /// <summary>
        /// Looks up the stored view by its generated id in the current parent and removes it if
        /// found; the field becomes null when there is no parent or no match.
        /// </summary>
        private void RemoveGradientViewFromParent()
        {
            if (_gradientView == null)
            {
                return;
            }

            ViewGroup parent = GetParent();
            _gradientView = parent?.FindViewById<View>(_gradientView.Id);
            if (_gradientView != null)
            {
                parent.RemoveView(_gradientView);
            }
        }

        private ViewGroup GetParent()
        {
            return (ViewGroup)Parent;
        }

        /// <summary>
        /// Builds a reveal centred on the main fab, with a radius equal to this layout's diagonal:
        /// a 300 × 400 layout gives 500. Expand grows from 0 to that radius and collapse shrinks
        /// back to 0, and the attached listener sets or clears the gradient.
        /// </summary>
        private Animator GetCircularRevealAnimator(bool forExpand)
        {
            int centerX = (int) MainButton.GetX() + MainButton.Fab.Width / 2;
            int centerY = (int) MainButton.GetY() + MainButton.Fab.Height / 2;
            int radius = (int) Math.Sqrt(this.Height * this.Height + this.Width * this.Width);
            int min = 0;
            int startRadius;
            int endRadius;
            if (forExpand)
            {
                startRadius = min;
                endRadius = radius;
            }
            else
            {
                startRadius = radius;
                endRadius = min;
            }

            Animator animator = ViewAnimationUtils.CreateCircularReveal(GradientView, centerX, centerY, startRadius, endRadius);
            animator.SetDuration(AnimationDurationMilliseconds);
            animator.AddListener(forExpand ?
                new AnimatorListener(GradientView, BackgroundExpandCircularRevealStart, null) :
                new AnimatorListener(GradientView, null, BackgroundCollapseCircularRevealEnd));
            return animator;
        }

        /// <summary>
        /// A positive TranslationY means the button is already pushed down, so that offset is kept.
        /// Otherwise the offset is the gap to the main button: a main button at Y 600 and a menu
        /// button at Y 450 give 150.
        /// </summary>
        private float GetMenuButtonCollapsedTranslationY(XactFloatingActionButton menuButton)
        {
            if (menuButton.TranslationY > 0)
            {
                return menuButton.TranslationY;
            }
            return MainButton.GetY() - menuButton.GetY();
        }

        /// <summary>
        /// Moves every menu button onto the main button and sets it Gone. The right padding centres
        /// a narrower fab over the main one: widths 56 and 40 give (56 − 40) / 2 = 8.
        /// </summary>
        private void FinishInitializingMenuButtons()
        {
            foreach (XactFloatingActionButton menuButton in MenuButtons)
            {
                menuButton.TranslationY = GetMenuButtonCollapsedTranslationY(menuButton);
                menuButton.SetPadding(menuButton.PaddingLeft, menuButton.PaddingTop, (MainButton.Fab.Width - menuButton.Fab.Width) / 2, menuButton.PaddingBottom);
                menuButton.SetAnimationVisibility(ViewStates.Gone);
            }
        }

        /// <summary>
        /// The listener removes itself before positioning the buttons, because a global layout
        /// callback fires again on every later layout pass.
        /// </summary>
        public void OnGlobalLayout()
        {
            ViewTreeObserver.RemoveOnGlobalLayoutListener(this);
            FinishInitializingMenuButtons();
        }

        /// <summary>
        /// Adapts two optional View callbacks to Animator.IAnimatorListener. The view is bound at
        /// construction and passed to whichever callback fires, and cancel and repeat do nothing.
        /// </summary>
        private class AnimatorListener : Java.Lang.Object, Animator.IAnimatorListener
        {
            private View _view;
            private Action<View> _onAnimationStart, _onAnimationEnd;

            public AnimatorListener(View view, Action<View> onAnimationStart, Action<View> onAnimationEnd)
            {
                _view = view;
                _onAnimationStart = onAnimationStart;
                _onAnimationEnd = onAnimationEnd;
            }

            public void OnAnimationCancel(Animator animation)
            {
            }

            public void OnAnimationEnd(Animator animation)
            {
                _onAnimationEnd?.Invoke(_view);
            }

            public void OnAnimationRepeat(Animator animation)
            {
            }

            public void OnAnimationStart(Animator animation)
            {
                _onAnimationStart?.Invoke(_view);
            }
        }
    }
}
