/*
 * Result of adding an item: the item to add, a success flag, the added items, the error ids, and
 * the added ref item ids as an array.
 */
using System.Collections.Generic;
using Ixrerio.Busi.Transfer;

namespace EldeRex.Items.ItemDetails.ViewModels.Data
{
    public interface IAddItemResult
    {
        TransferItemDoc TransferItemToAdd { get; }
        bool AddSuccess { get; }
        List<TransferItemDoc> AddedItems { get; }
        List<string> ErrorIds { get; }
        int[] AddedRefItemIds { get; }

    }
}
