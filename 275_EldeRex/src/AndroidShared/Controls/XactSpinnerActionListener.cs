/*
 * Adapts the spinner listener interface to two settable delegates, forwarding each callback to its
 * delegate when one is set and ignoring it otherwise.
 */
using System;

namespace EldeRex.AndroidShared.Controls
{
    public class XactSpinnerActionListener : VelroFenSpinnerListener
    {
        public Action<XactSpinner, string, int> OnItemSelectedAction { get; set; }
        public Action<XactSpinner> OnDeselectedAction { get; set; }

        public void OnDeselected(XactSpinner view)
        {
            if (OnDeselectedAction != null) OnDeselectedAction(view);
        }

        public void OnItemSelected(XactSpinner view, string value, int position)
        {
            if (OnItemSelectedAction != null) OnItemSelectedAction(view, value, position);
        }
    }
}
