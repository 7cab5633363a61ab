/*
 * Splits the hits of an inner item search into super item groups and plain items. UpdateSearch
 * runs the inner search and turns its sorted hits into one result per super item that has a name
 * in the culture. It keeps as plain items only the hits not covered by such a result. Finally it
 * puts in front the super items whose names match the search text but had no hit. A shared id set
 * carries which super items were already emitted from each step to the next.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.NetworkingModels;

namespace Shared.ItemSearch.SuperItems
{
    public class SuperItemSearch : ISuperItemSearch
    {
        private IItemSearch _itemSearch;
        private ISuperItemRepository _superItems;
        private ITransferItemRetriever _searchItemRetriever;

        /// <summary>
        /// Holds the super item ids already emitted in the current search. UpdateSearch clears it
        /// first, and the later steps read it to skip duplicates.
        /// </summary>
        private readonly HashSet<string> _superItemSearchResultIds = new HashSet<string>();
        private readonly string _culture;

        public List<SuperItemSearchResult> SuperItemSearchResults { get; private set; } = new List<SuperItemSearchResult>();
        public List<PLItem> ItemSearchResults { get; private set; } = new List<PLItem>();

        public SuperItemSearch(IItemSearch itemSearch, ISuperItemRepository superItems, string culture, ITransferItemRetriever searchItemRetriever)
        {
            _itemSearch = itemSearch;
            _superItems = superItems;
            // Upper-cased once so every LanguageValues lookup uses the same key form; for example,
            // "en" becomes "EN". A null culture throws here.
            _culture = culture.ToUpper();
            _searchItemRetriever = searchItemRetriever;
        }

        public void UpdateSearch(string searchText, CancellationToken token, int searchQueryCount = int.MaxValue)
        {
            _itemSearch.UpdateSearch(searchText, token, searchQueryCount);
            _superItemSearchResultIds.Clear();
            SuperItemSearchResults.Clear();
            ItemSearchResults.Clear();

            // Folds the sorted hits in order, so the first item found for a super item becomes its
            // DefaultItem: items A then B, both under S1, give one result for S1 with DefaultItem
            // A. Items with no super item id, or whose super item has no name in the culture, add
            // nothing.
            SuperItemSearchResults = _itemSearch.CurrentItemsSortedWithoutUsageWeight.Aggregate<PLItem, IEnumerable<SuperItemSearchResult>>(new List<SuperItemSearchResult>(), (accum, item) =>
            {
                string superItemId = _superItems.GetIdFrom(item.ItemId);
                if (string.IsNullOrEmpty(superItemId) || _superItemSearchResultIds.Contains(superItemId))
                {
                    return accum;
                }

                LanguageSpecificValues names = _superItems.GetTranslatedNamesFrom(superItemId);
                if (names == null || !names.LanguageValues.ContainsKey(_culture))
                {
                    return accum;
                }

                var superItem = new SuperItemSearchResult
                {
                    SuperItemID = superItemId,
                    SuperItemName = (string)names.LanguageValues[_culture],
                    DefaultItem = item
                };
                _superItemSearchResultIds.Add(superItemId);

                return accum.Concat(new[] { superItem });
            }).ToList();

            // Must run after the fold, because it reads the filled id set. An item is kept when it
            // has no super item or its super item lacks a name in the culture, and dropped when
            // that super item was emitted.
            ItemSearchResults = _itemSearch.CurrentSearchItems.Where(item =>
            {
                string superItemId = _superItems.GetIdFrom(item.ItemId);
                if (string.IsNullOrEmpty(superItemId))
                {
                    return true;
                }

                if (_superItemSearchResultIds.Contains(superItemId))
                {
                    return false;
                }

                LanguageSpecificValues names = _superItems.GetTranslatedNamesFrom(superItemId);
                return names == null || !names.LanguageValues.ContainsKey(_culture);
            }).ToList();

            IEnumerable<SuperItemSearchResult> additionalSuperItems = SearchForAdditionalSuperItems(searchText, token);
            // Name matches found only by the database go first in the final list. The deferred
            // query from SearchForAdditionalSuperItems actually runs during this ToList, including
            // the transfer item retrieval.
            SuperItemSearchResults = additionalSuperItems.Concat(SuperItemSearchResults).ToList();
        }

        private IEnumerable<SuperItemSearchResult> SearchForAdditionalSuperItems(string searchText, CancellationToken token)
        {
            IList<SuperItem> matchingSuperItems = _superItems.GetItemsWithNameContaining(searchText, _culture);
            // Cancellation is checked once, after the name query; the deferred retrieval that
            // follows is not checked.
            token.ThrowIfCancellationRequested();
            return matchingSuperItems.Where(superItem => !_superItemSearchResultIds.Contains(superItem.Id))
                .Select(superItem =>
                {
                    string priceListItemId = _superItems.GetPriceListItemIdFor(superItem.Id);
                    return new { SuperItem = superItem, PriceListItemId = priceListItemId };
                })
                .Select(info =>
                    {
                        string errorMsg;
                        TransferItemDoc transferItem = _searchItemRetriever.GetTransferItemFromItemId(info.PriceListItemId, out errorMsg);
                        if (transferItem == null)
                        {
                            return null;
                        }
                        // The price-list id is written onto the document so that DefaultItemId
                        // returns it for these results.
                        transferItem.ItemId = info.PriceListItemId;

                        var superItem = info.SuperItem;
                        LanguageSpecificValues names = _superItems.GetTranslatedNamesFrom(superItem.Id);
                        return new SuperItemSearchResult
                        {
                            SuperItemID = superItem.Id,
                            SuperItemName = (string)names.LanguageValues[_culture],
                            DefaultTransferItem = transferItem
                        };
                    })
                .Where(result => result != null);
        }

        public async Task UpdateSearchAsync(string searchText, CancellationToken token, int searchQueryCount = int.MaxValue)
        {
            // Runs the synchronous search on a thread-pool thread; the token is observed only
            // inside UpdateSearch.
            await Task.Run(() =>
            {
                UpdateSearch(searchText, token, searchQueryCount);
            });
        }

        public interface ITransferItemRetriever
        {
            TransferItemDoc GetTransferItemFromItemId(string itemId, out string errorMsg);
        }
    }
}
