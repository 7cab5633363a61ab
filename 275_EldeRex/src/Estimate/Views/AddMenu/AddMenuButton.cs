/*
 * Builds the animations for a pop-up add menu: a rotating icon on the trigger button and a
 * circular reveal of a mask view. The button's show and hide animators are built once in the
 * constructor. Mask animators are built again on every call, because they read the current
 * guideline positions and parent size. The reveal is centred where the vertical and horizontal
 * guidelines cross, and a nested listener sets the mask's visibility at the right moment for each
 * direction.
 */
using System;
using Android.Animation;
using Android.Graphics.Drawables;
using Android.Support.Constraints;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;

namespace EldeRex.Estimate.Views.AddMenu
{
    public class AddMenuButton
    {
        public TextView Button { get; private set; }

        public View MenuMask { get; private set; }

        public ObjectAnimator ButtonShowAnimator { get; private set; }

        public ObjectAnimator ButtonHideAnimator { get; private set; }

        private int _animationDuration;
        private Guideline _horizontalGuideline;
        private Guideline _verticalGuideline;

        public AddMenuButton(TextView button, View menuMask, Guideline horizontalGuideline, Guideline verticalGuideline, int animationDuration)
        {
            // The duration must be stored before the button animators are built, because
            // GetButtonAnimator reads it; assigned later, those animators would keep a zero
            // duration.
            _animationDuration = animationDuration;
            Button = button;
            MenuMask = menuMask;
            ButtonShowAnimator = GetButtonAnimator(true);
            ButtonHideAnimator = GetButtonAnimator(false);
            _horizontalGuideline = horizontalGuideline;
            _verticalGuideline = verticalGuideline;
        }

        public Animator GetMaskShowAnimator()
        {
            return GetMaskAnimator(true);
        }

        public Animator GetMaskHideAnimator()
        {
            return GetMaskAnimator(false);
        }

        private ObjectAnimator GetButtonAnimator(bool showingMenu)
        {
            // Compound drawables come back in the order left, top, right, bottom, so index 1 is
            // the top icon, and it must be a RotateDrawable or the cast throws. Animating its
            // level from 0 to 10000 sweeps it through the whole rotation range it declares, and
            // the hide animator plays the same sweep in reverse.
            var buttonIcon = (RotateDrawable)Button.GetCompoundDrawables()[1];
            var animator = showingMenu
                ? ObjectAnimator.OfInt(buttonIcon, "level", 0, 10000)
                : ObjectAnimator.OfInt(buttonIcon, "level", 10000, 0);
            animator.SetDuration(_animationDuration);
            return animator;
        }

        private Animator GetMaskAnimator(bool showingMenu)
        {
            var animationStartCenterX = (int)_verticalGuideline.GetX();
            var animationStartCenterY = (int)_horizontalGuideline.GetY();
            var parentView = (ConstraintLayout)MenuMask.Parent;
            var parentViewHeight = parentView.Height;
            var parentViewWidth = parentView.Width;
            // The radius is the parent's diagonal, so the circle covers the whole parent from any
            // centre inside it; for a 1080×1920 parent, √(1080² + 1920²) ≈ 2202.9, which truncates
            // to 2202. The mask's parent must be a ConstraintLayout or the cast throws.
            var animationThingRadius = (int)Math.Sqrt(parentViewHeight * parentViewHeight + parentViewWidth * parentViewWidth);

            var animator = showingMenu
                ? ViewAnimationUtils.CreateCircularReveal(MenuMask, animationStartCenterX, animationStartCenterY, 0, animationThingRadius)
                : ViewAnimationUtils.CreateCircularReveal(MenuMask, animationStartCenterX, animationStartCenterY, animationThingRadius, 0);
            animator.SetDuration(_animationDuration);
            animator.SetInterpolator(new AccelerateInterpolator());
            animator.AddListener(new MenuMaskAnimationListener(MenuMask, showingMenu));

            return animator;
        }

        /// <summary>
        /// Shows the mask when a reveal starts, so the growing circle is visible. Hides it only
        /// when a collapse ends, so the shrinking circle stays visible. On cancel it jumps straight
        /// to the final state of the cut-short direction.
        /// </summary>
        private class MenuMaskAnimationListener : Java.Lang.Object, Animator.IAnimatorListener
        {
            private View _mask;
            private bool _showingMenu;

            public MenuMaskAnimationListener(View mask, bool showingMenu)
            {
                _mask = mask;
                _showingMenu = showingMenu;
            }

            public void OnAnimationCancel(Animator animation)
            {
                _mask.Visibility = _showingMenu ? ViewStates.Visible : ViewStates.Gone;
            }

            public void OnAnimationEnd(Animator animation)
            {
                if (!_showingMenu)
                {
                    _mask.Visibility = ViewStates.Gone;
                }
            }

            public void OnAnimationRepeat(Animator animation) { }

            public void OnAnimationStart(Animator animation)
            {
                if (_showingMenu)
                {
                    _mask.Visibility = ViewStates.Visible;
                }
            }
        }
    }
}
