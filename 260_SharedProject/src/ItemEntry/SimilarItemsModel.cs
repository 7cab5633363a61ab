using Shared.ItemSearch;
using System;
using System.Collections.Generic;
using Jalterel.Core.Pricelist.Extensions;
using Ixrerio.Busi.Transfer;
using Xm8Operations;
using System.Threading.Tasks;

namespace Shared.Project.ItemEntry
{
    /// <summary>
    /// Model that holds search result items from a search. This model is used for paging
    /// the transfer item docs and adding new transfer items as the user scrolls through the search
    /// results.
    /// </summary>
    public class SimilarItemsModel : IItemsListModel
    {
        /// <summary>
        /// How many search results are converted to transfer item docs per page.
        /// </summary>
        private const int PageLength = 50;

        private IXm8ItemEntryOperations _xm8ItemEntryOps;

        /// <summary>
        /// The PLItem search results used by the table view to grab new transfer item
        /// documents.
        /// </summary>
        private List<PLItem> _plSearchResults;

        /// <summary>
        /// List of transfer item documents that are displayed.
        /// </summary>
        public List<TransferItemDoc> TransferItemDocs { get; } = new List<TransferItemDoc>();

        /// <summary>
        /// True while fewer docs are shown than there are search results.
        /// </summary>
        public bool HasMoreItems { get { return TransferItemDocs.Count < _plSearchResults.Count; } }

        public bool IsGettingMoreItems { get; private set; }

        /// <summary>
        /// Number of new item docs to add if we need to add more
        /// </summary>
        public int NumberOfNewItemDocs { get; private set; }

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="plSearchResults">Results of base price list search</param>
        /// <param name="xm8ItemEntryOps">Item and Activity operations wrappers</param>
        public SimilarItemsModel(IEnumerable<PLItem> plSearchResults, 
            IXm8ItemEntryOperations xm8ItemEntryOps)
        {
            _plSearchResults = new List<PLItem>(plSearchResults);
            _xm8ItemEntryOps = xm8ItemEntryOps;
        }

        /// <summary>
        /// Gets the next transfer items based on how far along we are in the search
        /// results returned from the search. This converts the next page of PLItems as needed.
        /// </summary>
        public async Task GetNextTransferItems()
        {
            List<TransferItemDoc> itemsToAdd = new List<TransferItemDoc>();

            IsGettingMoreItems = true;

            await Task.Run(() =>
            {
                // Counts only this page, so after completion it tells the view how many rows were
                // appended.
                NumberOfNewItemDocs = 0;
                // Gets the starting index
                int currentDocCount = TransferItemDocs.Count;

                // Fill items from search results
                for (int i = currentDocCount; i < Math.Min(_plSearchResults.Count, currentDocCount + PageLength); ++i)
                {
                    TransferItemDoc transferItem = GetTransferItem(_plSearchResults[i]);

                    itemsToAdd.Add(transferItem);

                    NumberOfNewItemDocs++;
                }
            });

            // Docs are appended on the calling context after the background work, so the list is
            // never modified from the worker thread.
            IsGettingMoreItems = false;
            TransferItemDocs.AddRange(itemsToAdd);
        }

        private TransferItemDoc GetTransferItem(PLItem item)
        {
            string cat;
            string sel;
            string act;
            item.TransCatSel.ExtractCodePieces(out cat, out sel, out act);

            if (String.IsNullOrEmpty(act))
            {
                act = null;
            }

            string errorMessage;
            // Any error message is discarded; the returned doc is added as is.
            TransferItemDoc transferItemDoc = _xm8ItemEntryOps.GetTransferItemFromCatSel(cat, sel, act, out errorMessage);

            return transferItemDoc;
        }
    }
}
