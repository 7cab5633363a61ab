/*
 * Adapts Android's focus-change callback to a settable delegate, so focus handling can be assigned
 * as a lambda.
 */
using Android.Views;
using Java.Lang;
using System;

namespace EldeRex.AndroidShared.Utilities
{
	public class ViewFocusChangeListener : Java.Lang.Object, View.IOnFocusChangeListener
	{
        public Action<View, bool> OnFocusChangeAction { get; set; }

        public void OnFocusChange(View sender, bool hasFocus)
		{
            // With no action assigned, focus changes are ignored.
            OnFocusChangeAction?.Invoke(sender, hasFocus);
		}
	}
}
