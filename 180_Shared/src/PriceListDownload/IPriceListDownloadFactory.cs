/*
 * Opens the item-search, reference-items and related-items databases for one price list code. Only
 * item search also takes a culture and an optional contents-only flag that defaults to false.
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
