/*
 * Data-access contract for super items: clearing storage, adding one or many, fetching one by
 * price-list item id and culture, and filtered selections optionally ordered by rank.
 */
using System.Collections.Generic;
using Ixrerio.Data.NetworkingModels;

namespace Shared.ItemSearch.SuperItems.DataAccess
{
    public interface ISuperItemsDAO
    {
        void ClearDatabase();
        void Add(SuperItem item);
        void Add(ICollection<SuperItem> items);
        SuperItem Get(string byPriceListItemId, string cultureCodeFilter);
        List<SuperItem> GetSuperItemSelectionItems(string cultureCodeFilter, List<string> priceListItemIdsFilter, string searchTermFilter, bool orderByRank = false);
    }
}
