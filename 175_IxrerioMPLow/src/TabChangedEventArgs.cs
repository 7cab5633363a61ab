/*
 * Carries the names of the tab that was left and the tab now shown.
 */
using System;

namespace Ixrerio.MP.Low
{
    public class TabChangedEventArgs : EventArgs
    {
        public string PreviousTab { get; set; }
        public string CurrentTab { get; set; }
    }
}
