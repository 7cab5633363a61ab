using System;
using System.Collections.Generic;

using Core.Data;

namespace Core.Busi
{
    /// <summary>
    /// Carries the reason a paged list was refreshed and the rows involved.
    /// </summary>
    public class RefreshPagedDataEventArgs : EventArgs
    {
        public enum RefreshReason
        {
            ItemsAdded,
            ItemsRemoved,
            SearchChanged,
            FilterChanged,
            DataChanged,
            ItemsEdited,
        }

        public RefreshPagedDataEventArgs(RefreshReason reason, IEnumerable<IPagedSmartListRow> rowCollection)
        {
            Reason = reason;
            RowCollection = rowCollection;
        }

        public IEnumerable<IPagedSmartListRow> RowCollection { get; private set; }

        public RefreshReason Reason { get; private set; }
    }
}
