using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ixrerio.Busi.Transfer;
using Shared.ItemSearch;
using Xm8Operations;
using Jalterel.Core.Pricelist.Extensions;

namespace Shared.Project.ItemEntry
{
    /// <summary>
    /// This model handles getting plsearch/similar items using query and filters.
    /// </summary>
    public class SimilarItemsModel : IItemsListModel
    {
        #region Constants
        /// <summary>
        /// At most this many transfer items are built per GetNextTransferItems call.
        /// </summary>
        private const int PageLength = 50;
        #endregion Constants

        #region Properties
        public List<TransferItemDoc> TransferItemDocs { get; } = new List<TransferItemDoc>();
        /// <summary>
        /// True until every search result has been converted, because pages are appended in result
        /// order.
        /// </summary>
        public bool HasMoreItems => TransferItemDocs.Count < _plSearchResults.Count;
        public bool IsGettingMoreItems { get; private set; } = false;
        public int NumberOfNewItemDocs { get; private set; } = 0;

        #endregion Properties

        private List<PLItem> _plSearchResults;

        /// <summary>
        /// The methods contained in the IXm8ItemEntryOperations for this class are expected to be written with the
        /// latest active partial estimate in mind. If the design is changed to allow for the dlg to stay open whilst
        /// a partial estimate is toggled outside of the dlg, then any IXm8ItemEntryOp must be from the spec of the
        /// correct partial estimate.
        /// </summary>
        private IXm8ItemEntryOperations _xm8ItemEntryOps;

        public SimilarItemsModel(IEnumerable<PLItem> plSearchResults, IXm8ItemEntryOperations xm8ItemEntryOps)
        {
            // The results are copied, so later changes to the caller's sequence do not affect
            // paging.
            _plSearchResults = new List<PLItem>(plSearchResults);
            _xm8ItemEntryOps = xm8ItemEntryOps;
        }

        public async Task GetNextTransferItems()
        {
            List<TransferItemDoc> itemsToAdd = new List<TransferItemDoc>();
            IsGettingMoreItems = true;
            await Task.Run(() =>
            {
                NumberOfNewItemDocs = 0;

                // The next page starts where the last one ended; with 120 results and 100 already
                // loaded, it converts indexes 100 to 119.
                int startingIndex = TransferItemDocs.Count;

                for (int i = startingIndex; i < Math.Min(_plSearchResults.Count, startingIndex + PageLength); ++i)
                {
                    var item = GetTransferItem(_plSearchResults[i]);
                    itemsToAdd.Add(item);
                    ++NumberOfNewItemDocs;
                }
            });
            // Items are appended after the background work ends, so TransferItemDocs is not
            // changed from the worker thread.
            IsGettingMoreItems = false;
            TransferItemDocs.AddRange(itemsToAdd);
        }

        private TransferItemDoc GetTransferItem(PLItem item)
        {
            string catSel, pricingVersion, ruleId;
            ItemActivityDocHelpers.ExtractCodePieces(item.TransCatSel, out catSel, out pricingVersion, out ruleId);
            // An empty rule id is turned into null before it is passed on.
            if (string.IsNullOrEmpty(ruleId))
                ruleId = null;
            string errorMessage;
            // Any error message is discarded here, and the returned item is added to the list
            // whatever it holds.
            return _xm8ItemEntryOps.GetTransferItemFromCatSel(catSel, pricingVersion, ruleId, out errorMessage);
        }
    }
}
