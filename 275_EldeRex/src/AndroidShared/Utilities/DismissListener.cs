/*
 * Runs OnDismissAction, if one is set, when the AutoCompleteTextView's dropdown is dismissed.
 */
using Android.Widget;
using Java.Lang;
using System;

namespace EldeRex.AndroidShared.Utilities
{
    public class DismissListener : Java.Lang.Object, AutoCompleteTextView.IOnDismissListener
    {
        public Action OnDismissAction { get; set; } = null;

        public void OnDismiss()
        {
            this.OnDismissAction?.Invoke();
        }
    }
}
