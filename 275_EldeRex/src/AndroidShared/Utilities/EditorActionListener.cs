/*
 * Consumes one chosen IME action for a TextView. When the action id matches ConsumableAction, the
 * callback runs and true is returned to stop default handling; any other action returns false and
 * proceeds normally.
 */
using Android.Views.InputMethods;
using Android.Widget;
using Java.Lang;
using System;

namespace EldeRex.AndroidShared.Utilities
{
    public class EditorActionListener : Java.Lang.Object, TextView.IOnEditorActionListener
    {
        public ImeAction ConsumableAction { get; set; }

        public Action OnEditorAction { get; set; } = null;

        bool TextView.IOnEditorActionListener.OnEditorAction(TextView v, ImeAction actionId, Android.Views.KeyEvent e)
        {
            if (actionId == ConsumableAction)
            {
                OnEditorAction?.Invoke();
                return true;
            }
            return false;
        }
    }
}
