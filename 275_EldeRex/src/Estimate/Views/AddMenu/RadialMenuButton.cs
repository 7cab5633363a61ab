/*
 * Wraps one fan option view together with its type and two translate animations that are built
 * once in the constructor. The show animation slides the view from the given dp offset into its
 * laid-out place with an overshoot, after an optional delay. The hide animation slides it back out
 * and sets it to Gone when done. The manager makes the view visible and starts these animations.
 */
using System;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using EldeRex.AndroidShared.Utilities;
using AnimationInterpolator = Android.Views.Animations.IInterpolator;

namespace EldeRex.Estimate.Views.AddMenu
{
    public class RadialMenuButton
    {
        private AnimationInterpolator _overshootInterpolator = new OvershootInterpolator (1.5f);

        public TextView Button { get; private set; }

        public MenuButtonType ButtonType { get; set; }

        public TranslateAnimation ShowAnimation { get; private set; }

        public TranslateAnimation HideAnimation { get; private set; }

        /// <summary>
        /// Example: deltaX 0 and deltaY 125 give a show animation that rises from 125 dp below into
        /// place, and a hide animation that sinks back 125 dp down.
        /// </summary>
        public RadialMenuButton (
            TextView button,
            MenuButtonType buttonType,
            float deltaX,
            float deltaY,
            int showStartOffset,
            long animationDuration)
        {
            Button = button;
            ButtonType = buttonType;
            ShowAnimation = GetMenuButtonAnimation (
                button, deltaX, deltaY, showStartOffset, animationDuration, showingMenu: true);
            // The hide animation gets a start offset of 0, so all options retract together.
            HideAnimation = GetMenuButtonAnimation (
                button, deltaX, deltaY, 0, animationDuration, showingMenu: false);
        }

        private TranslateAnimation GetMenuButtonAnimation (
            TextView button,
            float deltaX,
            float deltaY,
            int startOffset,
            long animationDuration,
            bool showingMenu)
        {
            TranslateAnimation animation;
            if (showingMenu) {
                // Offsets are converted to pixels here, once, so the animations keep the values
                // computed at construction.
                animation = new TranslateAnimation (
                    UiDisplayUtil.DpToPx (deltaX), 0, UiDisplayUtil.DpToPx (deltaY), 0) {
                    Interpolator = new OvershootInterpolator(1.5f)
                };
            } else {
                animation = new TranslateAnimation (
                    0, UiDisplayUtil.DpToPx (deltaX), 0, UiDisplayUtil.DpToPx (deltaY)) {
                    Interpolator = new AccelerateDecelerateInterpolator ()
                };
                // Without this listener the view would snap back to its laid-out position when the
                // animation ends, still visible and clickable.
                animation.SetAnimationListener (
                    new HideMenuButtonAnimationListener (button));
            }

            animation.Duration = animationDuration;
            animation.StartOffset = startOffset;
            return animation;
        }

        private class HideMenuButtonAnimationListener : Java.Lang.Object, Animation.IAnimationListener
        {
            private TextView _button;
            public HideMenuButtonAnimationListener (TextView button)
            {
                _button = button;
            }

            public void OnAnimationEnd (Animation animation)
            {
                _button.Visibility = ViewStates.Gone;
            }

            public void OnAnimationRepeat (Animation animation)
            {
            }

            public void OnAnimationStart (Animation animation)
            {
            }
        }
    }
}
