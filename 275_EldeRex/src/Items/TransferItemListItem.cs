/*
 * A list row that wraps one TransferItemDoc with a selection flag. SectionId stays 0 unless the
 * three-argument constructor sets it.
 */
using Ixrerio.Busi.Transfer;

namespace EldeRex.Items
{
    public class TransferItemListItem : ListItem
    {
        public TransferItemDoc TransferItem { get; set; }
        public bool Selected { get; set; }

        public TransferItemListItem() : base()
        { 
        }

        public TransferItemListItem(TransferItemDoc transferItem, bool selected = false)
        {
            TransferItem = transferItem;
            Selected = selected;
        }

        public TransferItemListItem(int sectionId, TransferItemDoc transferItem, bool selected = false)
        {
            SectionId = sectionId;
            TransferItem = transferItem;
            Selected = selected;
        }
    }
}
