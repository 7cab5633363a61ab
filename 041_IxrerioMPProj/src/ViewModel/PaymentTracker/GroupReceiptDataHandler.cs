/*
 * Builds the rows of a paged smart list from a group receipts document, one row per group taken
 * from that group's last receipt, and hands results out through events rather than return values.
 * Refresh rebuilds the row list and raises RefreshPagedData, while GetPagedData filters the rows
 * by search string and raises GetPagedDataCompleted. DeleteRows only records receipt numbers in
 * DeletedRowIDs, and both event paths hide those rows, so the receipts document itself is left
 * unchanged. PTGroupRecRow carries the displayed values and orders rows by Num.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;

using Core.Busi;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.Search;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.MP.Proj.ViewModel.PaymentTracker
{
    public class GroupReceiptDataHandler : IPagedSmartListDataHandler
    {
        #region Constructors 

        /// <summary>
        /// Initializes a new instance of the <see cref="GroupReceiptDataHandler"/> class.
        /// </summary>
        public GroupReceiptDataHandler(PTGroupReceiptsDoc receipts)
        {
            _receipts = receipts;
            // Created before Refresh, because every later filter tests rows against this
            // collection.
            DeletedRowIDs = new ObservableCollection<int>();

            SortColumn = "Number";
            // Inside the constructor no handler can be attached yet, so this only fills the row
            // list; the event fires on later refreshes.
            Refresh();
        }

        #endregion Constructors

        #region IPagedSmartListDataSource Members 

        /// <summary>
        /// Gets the paged query params.
        /// </summary>
        public PagedQueryParams GetPagedQueryParams()
        {
            return new ReceiptQueryParams();
        }

        /// <summary>
        /// Gets the paged data.
        /// </summary>
        /// <param name="searchParams">The search params.</param>
        public void GetPagedData(PagedQueryParams searchParams)
        {
            // With no listener nothing is computed, since the result exists only as the event
            // argument.
            if (GetPagedDataCompleted != null)
            {
                //notify result fetched
                var items = from item in data
                            let rcvrItem = item as PTGroupRecRow
                            where rcvrItem != null && !DeletedRowIDs.Contains(rcvrItem.Num)
                            where rcvrItem.Name.Contains(searchParams.SearchString)
                            select item;

                ObservableCollection<IPagedSmartListRow> page = new ObservableCollection<IPagedSmartListRow>(items);

                // All matching rows go into a single page, so the count reported equals the page
                // size whatever paging the parameters ask for.
                GetPagedDataCompleted(this, new GetPagedDataCompletedEventArgs(page, new ReceiptQueryParams(searchParams, page.Count)));
            }
        }

        /// <summary>
        /// The value is only stored here; this handler does no sorting by it.
        /// </summary>
        public string SortColumn
        {
            get
            {
                return _sortColumn;
            }
            set
            {
                _sortColumn = value;
            }
        }

        /// <summary>
        /// Deletes the rows.
        /// </summary>
        /// <param name="items">The items.</param>
        public void DeleteRows([CanBeNull] ObservableCollection<IPagedSmartListRow> items)
        {
            // A null collection is ignored, and entries that are not PTGroupRecRow are skipped.
            // Nothing is refreshed here, so the caller must call Refresh to update the view.
            if (items != null)
            {
                foreach (IPagedSmartListRow item in items)
                {
                    PTGroupRecRow row = item as PTGroupRecRow;
                    if ((item != null) && (row != null))
                    {
                        DeletedRowIDs.Add(row.Num);
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes this the group receipt data
        /// </summary>
        public void Refresh()
        {
            // The list is rebuilt from scratch on each call, and deleted rows stay hidden because
            // their numbers are kept separately in DeletedRowIDs.
            data = new ObservableCollection<IPagedSmartListRow>();
            //loop thru and build list to use with the smartlist
            foreach (PTGroupReceiptGroupDoc gp in _receipts)
            {
                //get the last one in each group
                PTGroupReceiptDoc rec;
                // A group whose GetLast fails yields no row.
                if (gp.GetLast(out rec))
                {
                    // The row number is the receipt ID and the time of day is dropped. A
                    // PaidOnCheck of 0 or more counts as paid, so -1 gives an unpaid row and 0 a
                    // paid one.
                    data.Add(new PTGroupRecRow(rec.ID, gp.Name, rec.Date.Date, rec.Total, rec.PaidOnCheck >= 0));
                }
            }
            OnRefreshPagedData();
        }

        [NotNull]
        public ObservableCollection<int> DeletedRowIDs { get; private set; }

        public event EventHandler<GetPagedDataCompletedEventArgs> GetPagedDataCompleted;
        public event EventHandler<RefreshPagedDataEventArgs> RefreshPagedData;
        public event EventHandler<BusyStatusEventArgs> BusyStatusChanged;

        private void OnRefreshPagedData()
        {
            if (RefreshPagedData != null)
            {
                var items = from item in data
                            let rcvrItem = item as PTGroupRecRow
                            where rcvrItem != null && !DeletedRowIDs.Contains(rcvrItem.Num)
                            select item;
                // The items are a deferred query over data, so they are evaluated when the
                // listener enumerates them and reflect DeletedRowIDs at that moment.
                RefreshPagedData(this, new RefreshPagedDataEventArgs(RefreshPagedDataEventArgs.RefreshReason.DataChanged, items));
            }
        }

        private void OnBusyStatusChanged()
        {
            if (BusyStatusChanged != null)
            {
                // The status is always reported as not busy.
                BusyStatusChanged(this, new BusyStatusEventArgs(false));
            }
        }
        #endregion IPagedSmartListDataSource Memebers

        #region Fields

        private PTGroupReceiptsDoc _receipts;
        private string _sortColumn;

        private ObservableCollection<IPagedSmartListRow> data;

        #endregion Fields
    }

    public class PTGroupRecRow : IPagedSmartListRow, ISmartListRow
    {
        #region Constructors 

        public PTGroupRecRow(int num, string name, DateTime date, double total, bool paid)
        {
            Num   = num;
            Name  = name;
            _date = date;
            Total = total;
            WasPaid = paid;
        }

        #endregion Constructors

        #region Properties 

        public int    Num   { get; private set; }
        public string Name  { get; private set; }
        /// <summary>
        /// Formatted with the current culture's short date pattern.
        /// </summary>
        public string Date  { get { return String.Format("{0:d}", _date); } }
        public double Total { get; private set; }
        public bool WasPaid { get; set; }
        public string Paid
        {
            get
            {
                // The Paid column shows "X" for a paid receipt and stays blank otherwise.
                return (this.WasPaid) ? "X" : String.Empty;
            }
        }

        private DateTime _date;

        #endregion Properties

        #region ISmartListRow Members 

        /// <summary>
        /// Rows order by Num ascending, and null or non-row objects compare as less. Example: Num 3
        /// against Num 5 gives -1, and 5 against 5 gives 0.
        /// </summary>
        public int CompareTo(Object obj)
        {
            PTGroupRecRow gp = obj as PTGroupRecRow;
            if ((gp == null) || (this.Num < gp.Num))
            {
                return -1;
            }
            else if (this.Num == gp.Num)
            {
                return 0;
            }
            else
            {
                return 1;
            }
        }

        #endregion ISmartListRow Members
    }
}
