/*
 * Serves super-item lookups from an in-memory list that FetchSuperItems fills by deserializing a
 * JSON object and taking its "superitems" entry. Every lookup scans that list with LINQ, so
 * FetchSuperItems has to run before any lookup or _superItems is still null.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Ixrerio.Data.NetworkingModels;

namespace Shared.ItemSearch.SuperItems
{
    public class SuperItemFileRepository : ISuperItemRepository
    {
        private const string SuperItemsTextFile = "superitems.json";
        private List<SuperItem> _superItems;

        /// <summary>
        /// Expects a JSON object whose "superitems" key holds the list. If that key is missing, the
        /// dictionary indexer throws KeyNotFoundException.
        /// </summary>
        private List<SuperItem> LoadSuperItemFile()
        {
            var superItemsJson = string.Empty;
            var deserializedJson = JsonConvert.DeserializeObject<Dictionary<string, List<SuperItem>>>(superItemsJson);

            return deserializedJson["superitems"];
        }

        public Task<bool> FetchSuperItems(string countryCode)
        {
            var superItems = LoadSuperItemFile();
            _superItems = superItems;

            return Task.FromResult(true);
        }

        public SuperItem GetFrom(string priceListItemId)
        {
            return _superItems.FirstOrDefault(aSuperItem =>
                aSuperItem.Items.Any(itemItem => itemItem.ItemId.Equals(priceListItemId)));
        }

        public string GetIdFrom(string priceListItemId)
        {
            return GetFrom(priceListItemId)?.Id;
        }

        /// <summary>
        /// Picks the item with the lowest Rank, and on a tie the later item wins. For example, with
        /// ranks 3, 1, 1 the second rank-1 item is kept, because 1 &lt; 1 is false. Returns an
        /// empty string when no super item has the given id.
        /// </summary>
        public string GetPriceListItemIdFor(string superItemId)
        {
            var superItem = _superItems.FirstOrDefault(aSuperItem => aSuperItem.Id == superItemId);
            var bestItem = superItem?.Items.Aggregate((accum, item) => accum != null
                ? accum.Rank < item.Rank ? accum : item
                : item);
            return bestItem?.ItemId ?? string.Empty;
        }

        public IList<SuperItem> GetItemsWithNameContaining(string searchTerm, string cultureCode = "")
        {
            return _superItems.Where(item =>
            {
                var name = item.Name;
                if (name == null) return false;
                return name.LanguageValues[cultureCode].ToString().Contains(searchTerm);
            }).ToList();
        }

        public LanguageSpecificValues GetTranslatedNamesFrom(string superItemId)
        {
            return _superItems.FirstOrDefault(superitem => superitem.Id == superItemId).Name;
        }
    }
}
