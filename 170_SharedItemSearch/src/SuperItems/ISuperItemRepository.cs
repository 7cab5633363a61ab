/*
 * Declares lookups between price-list item ids and super items, a name search with an optional
 * culture code, translated names, and an async FetchSuperItems for a country code.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;

namespace Shared.ItemSearch.SuperItems
{
	public interface ISuperItemRepository 
    {
        SuperItem GetFrom(string priceListItemId);
        string GetIdFrom(string priceListItemId);
        string GetPriceListItemIdFor(string superItemId);
        IList<SuperItem> GetItemsWithNameContaining(string searchTerm, string cultureCode = "");
        LanguageSpecificValues GetTranslatedNamesFrom(string superItemId);
        Task<bool> FetchSuperItems(string countryCode);
    }
}
