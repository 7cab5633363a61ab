/*
 * Loads the two swipe animations used for onboarding demos; each call inflates a new Animation for
 * the given context.
 */
using Android.Content;
using Android.Views.Animations;

namespace EldeRex.Onboarding
{
    public static class DemonstrableAnimations
    {
        public static Animation SwipeRightToLeft(Context context)
        {
            return AnimationUtils.LoadAnimation(context, Resource.Animation.swipe_right_to_left);
        }

        public static Animation SwipeLeftToRight(Context context)
        {
            return AnimationUtils.LoadAnimation(context, Resource.Animation.swipe_left_to_right);
        }
    }
}
