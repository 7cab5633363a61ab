/*
 * Supplies a paged grid with transfer data of one data type. It forwards each page request to the
 * selection retriever with the instance number, the current user's Xid and an optional project
 * filter. A request first raises SetIsBusy with true. The retriever's callback, OnGetDataComplete,
 * raises GetPagedDataCompleted and then SetIsBusy with false. Changing the estimate filter
 * replaces the shared filter document and raises RefreshPagedData. SetInstance only changes where
 * later requests read from, and subclasses supply the query parameters.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Core.Busi;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.DataTransfer.ViewModel.DataTransferGridControllers
{
    public abstract class DataTransferDataHandlerBase : IPagedSmartListDataHandler
    {
        private readonly IDataTransferSelectionRetriever _dataRetriever;
        private readonly IXm8State _xm8State;
        /// <summary>
        /// Not readonly, because SetInstance changes it. Only requests made after that call use the
        /// new instance.
        /// </summary>
        private int _instanceToRetrieveFrom;
        /// <summary>
        /// Null means no project filter is passed to the retriever. SetEstimateFilter sets or
        /// clears it.
        /// </summary>
        private ProjFilterDoc _projectFilterDoc;

        protected DataTransferDataHandlerBase(XfrDataType dataType, IDataTransferSelectionRetriever dataRetriever, IXm8State xm8State, int instanceToRetrieveFrom)
        {
            DataType = dataType;
            _dataRetriever = dataRetriever;
            _xm8State = xm8State;
            _instanceToRetrieveFrom = instanceToRetrieveFrom;
        }

        /// <summary>
        /// Raised when the busy status changes
        /// </summary>
        public event EventHandler<BusyStatusEventArgs> BusyStatusChanged;

        /// <summary>
        /// Raised when data query is ready
        /// </summary>
        public event EventHandler<GetPagedDataCompletedEventArgs> GetPagedDataCompleted;

        public event EventHandler<RefreshPagedDataEventArgs> RefreshPagedData;

        /// <summary>
        /// When the data is being retrieved
        /// </summary>
        public event Action<bool> SetIsBusy;

        public XfrDataType DataType { get; private set; }

        [CanBeNull]
        public string SortColumn { get; set; }

        public void GetPagedData([NotNull] PagedQueryParams searchParams)
        {
            // Busy is signalled before the request is sent, and OnGetDataComplete clears it when
            // the rows arrive.
            SysAction.RunAction(SetIsBusy, true);
            GetPagedSmartListRows(searchParams, OnGetDataComplete);
        }

        public void Refresh(RefreshPagedDataEventArgs.RefreshReason reason)
        {
            // The event carries only the reason, with null rows, and no data is fetched here.
            RefreshPagedDataEventArgs refreshPagedDataEventArgs = new RefreshPagedDataEventArgs(reason, (IEnumerable<IPagedSmartListRow>)null);

            // The handler is copied to a local so that a listener unsubscribing between the null
            // check and the call cannot leave a null delegate to invoke.
            EventHandler<RefreshPagedDataEventArgs> handler = RefreshPagedData;
            if (handler != null)
            {
                handler(this, refreshPagedDataEventArgs);
            }
        }

        public void SetInstance(int instance)
        {
            _instanceToRetrieveFrom = instance;
        }

        public void SetEstimateFilter(string value)
        {
            // This comparison is culture-sensitive and case-sensitive, while the next branch uses
            // ordinal equality. Any value that matches neither text leaves the filter unchanged
            // and raises no refresh.
            if (string.Compare(value, RS.SHOW_ALL_TEXT) == 0)
            {
                _projectFilterDoc = null;
                Refresh(RefreshPagedDataEventArgs.RefreshReason.FilterChanged);
            }
            else if (value == RS.SHOW_CURRENT_USER_TEXT)
            {
                // A new document restricted to the current user's code replaces any earlier filter
                // object rather than altering it.
                _projectFilterDoc = new ProjFilterDoc();
                _projectFilterDoc.RestrictForRemote(_xm8State.UserCode);
                Refresh(RefreshPagedDataEventArgs.RefreshReason.FilterChanged);
            }
        }

        public abstract PagedQueryParams GetPagedQueryParams();

        private void GetPagedSmartListRows([NotNull] PagedQueryParams queryParams, [NotNull] Action<ObservableCollection<IPagedSmartListRow>, PagedQueryParams> onComplete)
        {
            // The filter reference is passed as it stands now. A later SetEstimateFilter call
            // assigns a new object, so a request already sent keeps its own filter.
            _dataRetriever.GetPagedSmartListRow(
                _instanceToRetrieveFrom,
                _xm8State.UserRecord.Xid,
                DataType,
                queryParams,
                _projectFilterDoc,
                onComplete);
        }

        protected void ChangeBusy(bool isBusy, BusyIndicatorType indicatorType)
        {
            EventHandler<BusyStatusEventArgs> handler = BusyStatusChanged;
            if (handler != null)
            {
                // The event arguments are built only when there is at least one subscriber.
                BusyStatusEventArgs e = new BusyStatusEventArgs(isBusy, indicatorType);
                handler(this, e);
            }
        }

        protected void OnGetDataComplete([NotNull] ObservableCollection<IPagedSmartListRow> returnedRows, [NotNull] PagedQueryParams queryParams)
        {
            EventHandler<GetPagedDataCompletedEventArgs> handler = GetPagedDataCompleted;
            if (handler != null)
            {
                handler(this, new GetPagedDataCompletedEventArgs(returnedRows, queryParams));
            }

            // Busy is cleared after the completed event, so listeners handling the rows still see
            // the busy state.
            SysAction.RunAction(SetIsBusy, false);
        }
    }
}
