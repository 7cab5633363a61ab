/*
 * Event data carrying how many quick-entry rows were deleted, fixed once at construction.
 */
using System;

namespace Ixrerio.MP.EWD.Presenter
{
    public class QuickEntryRowsDeletedEventArgs : EventArgs
    {
        public int DeletedRowCount { get; private set; }

        public QuickEntryRowsDeletedEventArgs(int deletedRowCount)
        {
            DeletedRowCount = deletedRowCount;
        }
    }
}
