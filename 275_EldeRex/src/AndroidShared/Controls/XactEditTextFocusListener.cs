/*
 * Adapts the focus-listener interface to a settable delegate, passing the sender and focus state
 * through unchanged.
 */
using System;

namespace EldeRex.AndroidShared.Controls
{
    public class XactEditTextFocusListener : VelroFenEditTextFocusListener
    {
        public Action<XactEditText, bool> OnFocusChangeAction { get; set; }

        public void OnFocusChange(XactEditText sender, bool hasFocus)
        {
            OnFocusChangeAction?.Invoke(sender, hasFocus);
        }
    }
}
