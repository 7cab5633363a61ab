/*
 * Opens the item-search, reference-item and related-item databases for a price list code; item
 * search also takes a culture.
 */
using Shared.ItemSearch;

namespace Shared.PriceListDownload
{
    public interface IPriceListDownloadFactory
    {
        IItemSearch ItemSearchDatabase(string priceListCode, string culture, bool contentsItemsOnly = false);
        IReferenceItems ReferenceItemsDatabase(string priceListCode);
        IRelatedItems RelatedItemsDatabase(string priceListCode);
    }
}
