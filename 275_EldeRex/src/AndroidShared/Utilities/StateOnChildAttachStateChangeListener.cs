/*
 * When a recycler view detaches a child that holds focus, the soft keyboard is hidden; attaching a
 * child does nothing.
 */
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Object = Java.Lang.Object;

namespace EldeRex.AndroidShared.Utilities
{
    public class StateOnChildAttachStateChangeListener : Object,
        RecyclerView.IOnChildAttachStateChangeListener
    {
        public void OnChildViewAttachedToWindow(View view) {}

        public void OnChildViewDetachedFromWindow(View view)
        {
            if (view.HasFocus)
                UiDisplayUtil.CloseSoftKeyboard(view.Context, view.RootView);
        }
    }
}
