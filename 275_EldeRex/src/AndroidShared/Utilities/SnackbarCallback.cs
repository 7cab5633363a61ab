/*
 * Lets callers react to a snackbar being shown or dismissed by setting plain actions; unset
 * actions are skipped, and the dismiss code is not passed on.
 */
using System;
using Android.Support.Design.Widget;

namespace EldeRex.AndroidShared.Utilities
{
    public class SnackbarCallback : Snackbar.Callback
    {
        public Action HandleOnShown { get; set; }
        public Action HandleOnDismissed { get; set; }

        public override void OnShown(Snackbar sb)
        {
            base.OnShown(sb);
            HandleOnShown?.Invoke();
        }

        public override void OnDismissed(Snackbar transientBottomBar, int e)
        {
            base.OnDismissed(transientBottomBar, e);
            HandleOnDismissed?.Invoke();
        }
    }
}
