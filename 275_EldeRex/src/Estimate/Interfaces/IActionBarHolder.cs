/*
 * Action bar control surface for the title, back indicator and menu invalidation, plus Android
 * click handling inherited from View.IOnClickListener.
 */
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Util;

namespace EldeRex.Estimate.Interfaces
{
    public interface IActionBarHolder : Android.Views.View.IOnClickListener
    {
        void SetActionbarTitle(string title);
        void SetBackIndicator(bool backShowing);
        void InvalidateOptionsMenu();
    }
}
