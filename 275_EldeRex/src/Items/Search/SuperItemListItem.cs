/*
 * Wraps a super item search result as a list row whose default item is the base row's transfer
 * item, with the super item name and id kept beside it. One constructor also sets the section id
 * and takes the default item as an argument; the other takes it from the search result.
 */
using Shared.Project.ItemEntry;
using Shared.ItemSearch.SuperItems;
using Ixrerio.Busi.Transfer;

namespace EldeRex.Items.Search
{
    public class SuperItemListItem: TransferItemListItem
    {
        /// <summary>
        /// Another name for TransferItem; reading or writing either one uses the same value.
        /// </summary>
        public TransferItemDoc DefaultItem
        {
            get => TransferItem;
            set => TransferItem = value;
        }

        public string SuperItemName { get; set; }
        public string SuperItemId { get; set; }

        public SuperItemListItem(int sectionId, SuperItemSearchResult searchResult, TransferItemDoc defaultItem) 
        {
            SectionId = sectionId;
            DefaultItem = defaultItem;
            SuperItemName = searchResult.SuperItemName;
            SuperItemId = searchResult.SuperItemID;
        }

        public SuperItemListItem(SuperItemSearchResult searchResult)
        {
            DefaultItem = searchResult.DefaultTransferItem;
            SuperItemName = searchResult.SuperItemName;
            SuperItemId = searchResult.SuperItemID;
        }
    }
}
