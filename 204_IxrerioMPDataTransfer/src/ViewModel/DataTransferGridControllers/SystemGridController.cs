/*
 * Shows the system transfer items fetched from the retriever for the given instance and the
 * current user, wrapped as cached rows. The profile column is always shown.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;
using Core.Sys;

namespace Ixrerio.MP.DataTransfer.ViewModel.DataTransferGridControllers
{
    public class SystemGridController : DataTransferGridControllerBase
    {
        public SystemGridController([NotNull] IXm8State xm8State, XfrDataType type, IDataTransferSelectionRetriever retriever, int instanceToRetrieveFrom)
            : base(xm8State, type)
        {
            retriever.GetSystemXfrItems(instanceToRetrieveFrom, xm8State.UserRecord.Xid, items => SetData(items, xm8State));
        }

        private void SetData(XfrItems items, IXm8State xm8State)
        {
            // Items stays null until the retriever's callback runs, and is then replaced with a
            // new collection.
            Items = new ObservableCollection<CachedGridRow>(items.Select(item => new CachedGridRow(item, xm8State)));
        }

        public bool ShowProfile
        {
            get { return true; }
        }

        public ObservableCollection<CachedGridRow> Items { get; set; }
    }
}
