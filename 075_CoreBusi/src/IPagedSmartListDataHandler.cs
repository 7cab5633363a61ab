/*
 * Pages smart list data: GetPagedData takes PagedQueryParams, such as those from
 * GetPagedQueryParams, and results come back through the GetPagedDataCompleted event rather than a
 * return value.
 */
using System;
using Core.Interface.ITables;

namespace Core.Busi
{
    public interface IPagedSmartListDataHandler
    {
        event EventHandler<GetPagedDataCompletedEventArgs> GetPagedDataCompleted;
        event EventHandler<RefreshPagedDataEventArgs> RefreshPagedData;
        event EventHandler<BusyStatusEventArgs> BusyStatusChanged;

        PagedQueryParams GetPagedQueryParams();
        void GetPagedData(PagedQueryParams searchParams);
        string SortColumn { get; set; }
    }
}
