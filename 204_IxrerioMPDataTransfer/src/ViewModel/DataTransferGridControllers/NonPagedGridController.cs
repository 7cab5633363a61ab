/*
 * Loads every row of one data type from the selection retriever in a single request started by the
 * constructor. Busy stays set until the callback fills Items. Items exists, empty, from the start,
 * so bindings can attach before the rows arrive.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Core.Data;
using Core.Sys;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.DataTransfer.ViewModel.DataTransferGridControllers
{
    public class NonPagedGridController<T> : DataTransferGridControllerBase where T : ISmartListRow
    {
        private readonly IDataTransferSelectionRetriever _dataRetriever;
        private readonly IXm8State _xm8State;
        private readonly int _instanceToRetrieveFrom;

        public NonPagedGridController([NotNull] IXm8State xm8State, XfrDataType type, [NotNull] IDataTransferSelectionRetriever dataRetriever, int instanceToRetrieveFrom)
            :
                base(xm8State, type)
        {
            Items = new ObservableCollection<T>();
            // Busy is set before the request, and PopulateRows clears it when the retriever calls
            // back.
            IsBusy = true;

            _dataRetriever = dataRetriever;
            _xm8State = xm8State;
            _instanceToRetrieveFrom = instanceToRetrieveFrom;
            GetRows(PopulateRows);
        }

        private void GetRows(Action<IEnumerable<T>> onComplete)
        {
            _dataRetriever.GetSmartlistRows(_instanceToRetrieveFrom, _xm8State.UserRecord.Xid, DataType, onComplete);
        }

        private void PopulateRows(IEnumerable<T> smartListRows)
        {
            IsBusy = false;
            // A null result still clears busy but leaves Items empty.
            if (smartListRows == null) return;

            foreach (T row in smartListRows)
            {
                // Rows are added one at a time, so observers of the collection get one change
                // notice per row.
                Items.Add(row);
            }
        }

        public ObservableCollection<T> Items { get; private set; }
    }
}
