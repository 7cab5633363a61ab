/*
 * Maps false to Gone, so a hidden view also takes no layout space.
 */
using Android.Views;

namespace EldeRex.AndroidShared.Extensions
{
    public static class ViewExtensions
    {
        public static void SetVisibility(this View view, bool isVisible)
        {
            view.Visibility = isVisible ? ViewStates.Visible : ViewStates.Gone;
        }
    }
}
