/*
 * Event arguments that carry one public flag, set by the constructor, reporting a busy state.
 */
using System;

namespace Sketch.UI.Logic
{
    public class BusyIndicatorEventArgs : EventArgs
    {

        public bool IsBusy;

        public BusyIndicatorEventArgs(bool isBusy)
        {
            IsBusy = isBusy;
        }
    }
}
