/*
 * Event data for a quick-entry selection change. It carries the newly selected row IDs and the
 * previous ID, set once in the constructor, and the enumerable is stored as given.
 */
using System;
using System.Collections.Generic;

namespace Ixrerio.MP.EWD.Presenter
{
    public class QuickEntrySelectedRowsChangedEventArgs : EventArgs
    {        
        public int PreviousId { get; private set; }
        public IEnumerable<int> SelectedRowIds { get; private set; }

        public QuickEntrySelectedRowsChangedEventArgs(IEnumerable<int> selectedRowIds, int previousId)
        {
            SelectedRowIds = selectedRowIds;
            PreviousId = previousId;
        }
    }
}
