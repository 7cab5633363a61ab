/*
 * Receives selection changes with the total selected count, and answers whether the item at a
 * given index is selected.
 */
using Ixrerio.Busi.Transfer;

namespace EldeRex.Items
{
    public interface IItemSelectionListener
    {
        void OnItemSelectionStateChanged(TransferItemListItem item, int totalSelected);

        bool IsItemSelected(TransferItemDoc transferItem, int itemIndex);
    }
}
