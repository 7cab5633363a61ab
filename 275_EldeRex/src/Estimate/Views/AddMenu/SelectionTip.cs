/*
 * Holds the tip box and two fade animations for it. The fade-in waits for the start offset and
 * makes the box visible when it starts. The fade-out has no offset and removes the box from the
 * layout when it ends. The manager starts whichever animation matches the menu state.
 */
using Android.Support.Constraints;
using Android.Views;
using Android.Views.Animations;

namespace EldeRex.Estimate.Views.AddMenu
{
    public class SelectionTip
    {
        public ConstraintLayout Tip { get; private set; }

        public AlphaAnimation ShowAnimation { get; private set; }

        public AlphaAnimation HideAnimation { get; private set; }

        public SelectionTip (
            ConstraintLayout tip,
            long startOffset,
            long animationDuration)
        {
            Tip = tip;
            // Tip must be assigned before these calls, because each listener keeps the Tip value
            // it is given.
            ShowAnimation = GetTipAnimation (startOffset, animationDuration, showingMenu: true);
            HideAnimation = GetTipAnimation (startOffset, animationDuration, showingMenu: false);
        }

        private AlphaAnimation GetTipAnimation (long startOffset, long animationDuration, bool showingMenu)
        {
            AlphaAnimation animation;
            if (showingMenu) {
                animation =  new AlphaAnimation(fromAlpha: 0, toAlpha: 1) {
                    Interpolator = new DecelerateInterpolator ()
                };
                animation.SetAnimationListener (new TipAnimationListener (Tip, showingMenu));
                // Only the fade-in is delayed; with the manager's values it starts 500 ms after
                // showing begins and lasts 200 ms.
                animation.StartOffset = startOffset;
            } else {
                animation = new AlphaAnimation (fromAlpha: 1, toAlpha: 0) {
                    Interpolator = new AccelerateInterpolator ()
                };
                animation.SetAnimationListener (new TipAnimationListener (Tip, showingMenu));
            }

            animation.Duration = animationDuration;

            return animation;
        }

        /// <summary>
        /// There is one instance per animation. The flag decides whether it acts at the start
        /// (fade-in) or at the end (fade-out).
        /// </summary>
        private class TipAnimationListener : Java.Lang.Object, Animation.IAnimationListener
        {
            private ConstraintLayout _tip;
            private bool _showingMenu;

            public TipAnimationListener (ConstraintLayout tip, bool showingMenu)
            {
                _tip = tip;
                _showingMenu = showingMenu;
            }

            public void OnAnimationEnd (Animation animation)
            {
                // Gone rather than Invisible, so the hidden box takes up no space in the layout.
                if (!_showingMenu) {
                    _tip.Visibility = ViewStates.Gone;
                }
            }

            public void OnAnimationRepeat (Animation animation)
            {
            }

            public void OnAnimationStart (Animation animation)
            {
                if (_showingMenu) {
                    _tip.Visibility = ViewStates.Visible;
                }
            }
        }
    }
}
