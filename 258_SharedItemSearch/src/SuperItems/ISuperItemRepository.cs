/*
 * Repository contract that reads super items by price-list item id or by filters, and fetches them
 * for a country code, returning a bool.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;

namespace Shared.ItemSearch.SuperItems
{
    public interface ISuperItemRepository
    {
        SuperItem GetFrom(string priceListItemId);
        List<SuperItem> GetSuperItemSelectionItems(string cultureCodeFilter, List<string> priceListItemIdsFilter, string searchTermFilter, bool orderByRank = false);
        Task<bool> FetchSuperItems(string countryCode);
    }
}
