/*
 * Holds one super item hit whose default is either a search PLItem or a transfer document;
 * DefaultItemId prefers the PLItem's id.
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

        public string DefaultItemId => DefaultItem?.ItemId ?? DefaultTransferItem?.ItemId;
    }
}
