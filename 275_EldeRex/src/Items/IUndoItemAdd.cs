/*
 * Undoes the addition of the given list of TransferItemDoc items.
 */
using System.Collections.Generic;
using Ixrerio.Busi.Transfer;

namespace EldeRex.Items
{
    public interface IUndoItemAdd
    {
        void UndoItemsAdded(List<TransferItemDoc> addedItems);
    }
}
