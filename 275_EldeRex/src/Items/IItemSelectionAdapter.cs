/*
 * Adapter for selecting transfer items: it signals changes for all items or by item codes, clears
 * added items, returns all items, the selected items or their indexes, and selects or deselects
 * everything.
 */
using System.Collections.Generic;
using Ixrerio.Busi.Transfer;

namespace EldeRex.Items
{
    public interface IItemSelectionAdapter
    {
        void NotifyItemsChanged();

        void NotifyItemsChangedByCodes(List<string> itemCodes);

        void ClearAddedItems(List<TransferItemDoc> items);

        List<TransferItemDoc> GetTransferItems();
        List<TransferItemDoc> GetSelectedItems();
        List<int> GetSelectedItemsIndexes();

        bool IsAnyItemSelected();

        void SelectAllItems();

        void DeselectAllItems();
    }
}
