/*
 * Holds the outcome of an add operation behind IAddItemResult: the requested transfer item, a
 * success flag, the added items, the error ids and an AddedRefItemIds array.
 */
using System.Collections.Generic;
using Ixrerio.Busi.Transfer;

namespace EldeRex.Items.ItemDetails.ViewModels.Data
{
    public class AddItemResult : IAddItemResult
    {
        public TransferItemDoc TransferItemToAdd { get; set; }

        public bool AddSuccess { get; set; }

        public List<TransferItemDoc> AddedItems { get; set; }

        public List<string> ErrorIds { get; set; }

        public int[] AddedRefItemIds { get; set; }
    }
}
