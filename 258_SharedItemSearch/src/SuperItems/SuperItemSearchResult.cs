/*
 * Holds one super item's id and name along with its default item, which comes from a price-list
 * item or a transfer item.
 */
using Ixrerio.Busi.Transfer;

namespace Shared.ItemSearch.SuperItems
{
    public class SuperItemSearchResult
    {
        public string SuperItemID { get; set; }

        public string SuperItemName { get; set; }

        public PLItem DefaultItem { get; set; }

        public TransferItemDoc DefaultTransferItem { get; set; }

        /// <summary>
        /// Uses the price-list item's ItemId when present, otherwise the transfer item's id. It is
        /// null when both are missing.
        /// </summary>
        public string DefaultItemId => DefaultItem?.ItemId ?? DefaultTransferItem?.PricelistEvolutionItemId;
    }
}
