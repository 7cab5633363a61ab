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
            // Named by 172 (Ixrerio.Busi's JalterelMessage) and 103's ToolsPresenter (a refresh of the whole list), which no version of the enum held; added at the end, no number moved.
            All,
            // Named by 078 (Ixrerio.Busi.DataTransfer), which no version of the enum held; added at the end, no number moved.
            Incremental = 7,
            ProjectStatusChanged = 8,
            UpdatedSelectionItem = 9,
            // Named by 014 (Core.UI.WPF's PagedSmartList), which no version of the enum held; added at the end, no number moved.
            TriggerAdd = 10,
            TriggerUpdate = 11,
            TriggerManual = 12,
            TriggerRebindOnly = 13,
            // Named by 209 (Ixrerio.MP.Contact), which no version of the enum held; added at the end, no number moved.
            IMPORT = 14,
            Predictive = 15,
            SortOrderChanged = 16,
            SwitchTableUpdated = 17,
            THREAD = 18,
            UserInterfaceRequested = 19,
            // Named by 130 (Ixrerio.MP.Global), which no version of the enum held; added at the end, no number moved.
            Add = 20,
            AddItem = 21,
            ArchiveSL = 22,
            ClearParams = 23,
            Delete = 24,
            DeleteItem = 25,
            Filter = 26,
            List = 27,
            Modify = 28,
            NewInformation = 29,
            ProjectFilter = 30,
            RefreshButton = 31,
            RefreshReasonAdd = 32,
            RefreshReasonDelete = 33,
            RefreshReasonRefresh = 34,
            Updated = 35,
            // Named by 112 (Ixrerio.MP.XactNet), which no version of the enum held; added at the end, no number moved.
            Cancel = 36,
            Unknown = 37,
            Sync = 38,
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
