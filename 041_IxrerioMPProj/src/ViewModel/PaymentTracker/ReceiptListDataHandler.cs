/*
 * Keeps receipt rows in one in-memory observable collection and serves them to a paged smart list
 * through events, not return values. Callers add, remove or clear rows directly. GetPagedData
 * filters that collection by search text and raises GetPagedDataCompleted with a new result
 * collection and query params whose TotalRows is the match count. OnRefreshPagedData instead hands
 * subscribers the live collection itself.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Core.Busi;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Telerik.Windows.Controls;
using Ixrerio.Busi.PaymentTracker;
namespace Ixrerio.MP.Proj.ViewModel.PaymentTracker {
  #region Data Handler
  public class ReceiptListDataHandler : IPagedSmartListDataHandler {
    private readonly ObservableCollection<IPagedSmartListRow> _receipts;
    public ReceiptListDataHandler([CanBeNull]ObservableCollection<IPagedSmartListRow> initial = null) {
      // A passed collection is used as is, so the caller and this handler share one set of rows.
      _receipts = initial ?? new ObservableCollection<IPagedSmartListRow>();
    }
    #region IPagedSmartListDataHandler  

    [NotNull]
    public PagedQueryParams GetPagedQueryParams() {
      return new ReceiptQueryParams();
    }

    [NotNull]
    public void GetPagedData([CanBeNull] PagedQueryParams searchParams) {
      // With no subscriber the filter never runs, since the result is delivered only through the
      // event.
      if (GetPagedDataCompleted != null) {
        // A null params object or null search string keeps every row; otherwise a row stays only
        // if its Desc contains the text case-sensitively, so "rent" matches "rent deposit" but not
        // "Rent Jan".
        var filtered = _receipts.Where(item => {
          if (searchParams == null || searchParams.SearchString == null)
            return true;
          var rec = item as RecRow;
          if (rec.Desc.Contains(searchParams.SearchString))
            return true;
          return false;
        }).ToList();
        var list = new ObservableCollection<IPagedSmartListRow>(filtered);
        // TotalRows takes the filtered count, so 2 matches out of 5 rows gives 2.
        GetPagedDataCompleted(this,
          new GetPagedDataCompletedEventArgs(list, new ReceiptQueryParams(searchParams, list.Count)));
      }
    }

    [CanBeNull]
    public string SortColumn { get; set; }

    public event EventHandler<GetPagedDataCompletedEventArgs> GetPagedDataCompleted;

    public event EventHandler<RefreshPagedDataEventArgs> RefreshPagedData;

    public event EventHandler<BusyStatusEventArgs> BusyStatusChanged;

    public void OnRefreshPagedData() {
      if (RefreshPagedData != null) {
        // Subscribers get the live collection, so later Add or Clear calls change what they hold.
        RefreshPagedData(this,
          new RefreshPagedDataEventArgs(RefreshPagedDataEventArgs.RefreshReason.All, _receipts));
      }
    }

    private void OnBusyStatusChanged() {
      if (BusyStatusChanged != null) {
        BusyStatusChanged(this, new BusyStatusEventArgs(false));
      }
    }

    public void Add([NotNull] IPagedSmartListRow item) {
      _receipts.Add(item);
    }

    public void Clear() {
      _receipts.Clear();
    }

    public bool Remove([NotNull] IPagedSmartListRow item) {
      return _receipts.Remove(item);
    }

    public int Count {
      get { return _receipts.Count; }
    }

    [NotNull]
    public ObservableCollection<IPagedSmartListRow> GetAll() {
      // Returns the backing collection, not a copy.
      return _receipts;
    }

    public bool IsReadOnly {
      get {
        return false;
      }
    }

    #endregion IPagedSmartListDataHandler
  }

  public class ReceiptQueryParams : PagedQueryParams {

    /// <summary>
    /// base constructor
    /// </summary>
    public ReceiptQueryParams() {
    }

    public ReceiptQueryParams(PagedQueryParams copyFrom, int count)
      : base(copyFrom) {
      TotalRows = count;
    }

    protected override int OnCompareTo(PagedQueryParams other) {
      // Any two ReceiptQueryParams compare as equal, whatever their search strings.
      return 0;
    }
  }

  #endregion Data Handler

}
