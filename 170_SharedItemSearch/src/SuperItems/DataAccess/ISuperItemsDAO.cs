/*
 * Declares data access for super items: clearing storage, adding one or many items, and lookups by
 * price-list item id, by super item id, or by a culture-filtered name search.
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
        string GetFrom(string priceListItemId);
        string GetPriceListItemIdFor(string superItemId);
        IList<SuperItem> GetSuperItemsWithNameContaining(string searchTerm, string cultureCodeFilter);
        LanguageSpecificValues GetTranslatedNamesFrom(string superItemId);
    }
}
