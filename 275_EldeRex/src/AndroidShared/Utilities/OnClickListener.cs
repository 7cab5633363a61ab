/*
 * Bridges Android view clicks to a settable delegate; while OnClickAction is null, clicks are
 * ignored.
 */
using System;
using Android.Views;

namespace EldeRex.AndroidShared.Utilities
{
    public class OnClickListener : Java.Lang.Object, View.IOnClickListener
    {
        public Action<View> OnClickAction { get; set; }

        public void OnClick(View v)
        {
            OnClickAction?.Invoke(v);
        }
    }
}
