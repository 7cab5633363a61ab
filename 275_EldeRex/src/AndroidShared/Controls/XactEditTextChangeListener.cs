/*
 * Adapts the change-listener interface to a settable delegate, doing nothing while it is null.
 */
using System;

namespace EldeRex.AndroidShared.Controls
{
    public class XactEditTextChangeListener : VelroFenEditTextChangeListener
    {
        public Action<XactEditText> OnChangeAction { get; set; }

        public void OnChange(XactEditText sender)
        {
            OnChangeAction?.Invoke(sender);
        }

    }
}
