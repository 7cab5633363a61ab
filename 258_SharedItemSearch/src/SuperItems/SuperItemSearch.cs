/*
 * Combines item search hits with super items. UpdateSearch cleans the text, runs the item search
 * and looks up the super items linked to the hit ids. Each becomes a result whose default item is
 * the hit for its first item, and hits belonging to those super items are dropped from
 * ItemSearchResults. SearchForAdditionalSuperItems adds super items matched by the search term
 * that were not found through ids, loading their first item. Both result properties are replaced
 * on each UpdateSearch call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;

namespace Shared.ItemSearch.SuperItems
{
    public class SuperItemSearch : ISuperItemSearch
    {
        private IItemSearch _itemSearch;
        private ISuperItemRepository _superItems;
        private readonly string _culture;

        public IEnumerable<SuperItemSearchResult> SuperItemSearchResults { get; private set; } = new List<SuperItemSearchResult>();
        public IEnumerable<PLItem> ItemSearchResults { get; private set; } = new List<PLItem>();

        public SuperItemSearch(IItemSearch itemSearch, ISuperItemRepository superItems, string culture)
        {
            _itemSearch = itemSearch;
            _superItems = superItems;
            // Upper-cased once here and used both as the culture filter and as the key into each
            // name's LanguageValues.
            _culture = culture.ToUpper();
        }

        public void UpdateSearch(string searchText, CancellationToken token, int searchQueryCount = Int32.MaxValue)
        {
            searchText = SearchStringCleaner.CleanSearchString(searchText);
            _itemSearch.UpdateSearch(searchText, token, searchQueryCount);

            // Hits without an ItemId are skipped; two hits with the same ItemId would make
            // ToDictionary throw.
            var luceneSearchResultIdToPLItem = _itemSearch.CurrentItemsSortedWithoutUsageWeight
                .Where(plItem => !string.IsNullOrWhiteSpace(plItem.ItemId))
                .ToDictionary(plItem => plItem.ItemId);

            var luceneSuperItems = new List<SuperItem>();
            var luceneSearchResultIds = luceneSearchResultIdToPLItem.Keys.ToList();
            if (luceneSearchResultIds.Any())
            {
                luceneSuperItems = _superItems.GetSuperItemSelectionItems(_culture, luceneSearchResultIds, searchTermFilter: null);
            }

            // Deferred: this projection runs only when SuperItemSearchResults is enumerated. For
            // example, hits A, B and C plus a super item with items [B, D] give one result whose
            // DefaultItem is hit B.
            var superItemSearchResults = luceneSuperItems
                .Select(superItem => new SuperItemSearchResult
                {
                    SuperItemID = superItem.Id,
                    SuperItemName = (string)superItem.Name.LanguageValues[_culture],
                    DefaultItem = luceneSearchResultIdToPLItem[superItem.Items.First().ItemId]
                });

            // Every item of the matched super items is excluded, not just the first, so in the
            // example both B and D are removed from the plain results.
            var allSuperItemItemIds = new HashSet<string>(luceneSuperItems.SelectMany(superItem => superItem.Items.Select(item => item.ItemId)));

            // A null CurrentSearchItems gives an empty list. This is set before the term search,
            // so a cancellation there leaves it updated while SuperItemSearchResults keeps its old
            // value.
            ItemSearchResults = _itemSearch.CurrentSearchItems?.Where(item => !allSuperItemItemIds.Contains(item.ItemId)).ToList() ?? new List<PLItem>();

            IEnumerable<SuperItemSearchResult> additionalSuperItems = SearchForAdditionalSuperItems(searchText, token, luceneSuperItems);

            SuperItemSearchResults = superItemSearchResults.Concat(additionalSuperItems);
        }

        private IEnumerable<SuperItemSearchResult> SearchForAdditionalSuperItems(string searchText, CancellationToken token, List<SuperItem> luceneSuperItems)
        {
            // Queries by term alone, with no id filter; cancellation is checked only after this
            // query returns.
            var searchSuperItems = _superItems.GetSuperItemSelectionItems(_culture, priceListItemIdsFilter: null, searchTermFilter: searchText);
            token.ThrowIfCancellationRequested();

            var luceneSuperItemIds = new HashSet<string>(luceneSuperItems.Select(superItem => superItem.Id));

            var unsearchedSuperItems = searchSuperItems
                .Where(superItem => !luceneSuperItemIds.Contains(superItem.Id))
                .ToList();

            var unsearchedPlItemIds = unsearchedSuperItems
                .Select(superItem => superItem.Items.First().ItemId)
                .Where(itemId => !string.IsNullOrWhiteSpace(itemId))
                .ToList();

            // GetItems is skipped for an empty id list.
            var unsearchedPLItems = unsearchedPlItemIds.Any()
                ? _itemSearch.GetItems(unsearchedPlItemIds)
                : new List<PLItem>();

            var unsearchedIdToPLItem = unsearchedPLItems.ToDictionary(plItem => plItem.ItemId);
            // A super item is kept only if its first item id is a key among the items GetItems
            // returned.
            var additionalSuperItems = unsearchedSuperItems
                .Where(superItem => unsearchedIdToPLItem.ContainsKey(superItem.Items.First().ItemId))
                .Select(superItem => new SuperItemSearchResult
                {
                    SuperItemID = superItem.Id,
                    SuperItemName = (string) superItem.Name.LanguageValues[_culture],
                    DefaultItem = unsearchedIdToPLItem[superItem.Items.First().ItemId]
                });
            return additionalSuperItems;
        }

        public async Task UpdateSearchAsync(string searchText, CancellationToken token, int searchQueryCount = Int32.MaxValue)
        {
            await Task.Run(() => UpdateSearch(searchText, token, searchQueryCount));
        }
    }
}
