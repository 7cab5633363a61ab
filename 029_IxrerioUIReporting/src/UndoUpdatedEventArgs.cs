/*
 * Event data carrying one integer Count for UndoUpdated; the parameterless constructor leaves
 * Count at zero.
 */
using System;

namespace Ixrerio.UI.Reporting
{
    /// <summary>
    /// Used for UndoUpdated event.
    /// </summary>
class UndoUpdatedEventArgs : EventArgs
    {
        private int _count;

        public UndoUpdatedEventArgs()
        {
        }
        public UndoUpdatedEventArgs(int c)
        {
            _count = c;
        }

        public int Count
        {
            get
            {
                return _count;
            }
        }
    }
}
