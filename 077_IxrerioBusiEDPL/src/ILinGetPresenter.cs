/*
 * Declares one factory method that returns a presenter, typed as object, picked by a LinPresenters
 * value for a line item.
 */
namespace Ixrerio.Busi.EDPL {
    using Ixrerio.Data;
    using Ixrerio.Data.ProjPLShared;
    using Ixrerio.Busi.Transfer;
    using Ixrerio.Busi.EstimateData;
    using System.Windows.Threading;
    using Core.Sys;
    using System.Collections.ObjectModel;

    public interface ILinGetPresenter {
        /// <summary>
        /// When callers omit them, unattachedID is -1 and noteCollection is null.
        /// </summary>
        object GetPresenter(LinPresenters presenter, LineItemData lineItemData, TransferItemDoc transferItemDoc, Dispatcher dispatcher, int unattachedID = -1, ObservableCollection<QuickEntryNote> noteCollection = null);
    }


}
