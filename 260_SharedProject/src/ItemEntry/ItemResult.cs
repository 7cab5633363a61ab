/*
 * Carries the outcome of an item operation: the transfer item, a code, reference ids and an error
 * message whose absence marks success.
 */
using Ixrerio.Busi.Transfer;

namespace Shared.Project.ItemEntry
{
    public class ItemResult
    {
        [System.Obsolete("IsSuccessfulOperation instead")]
        public bool AddedSuccessfully => IsSuccessfulOperation;
        public bool IsSuccessfulOperation => ErrorMessage == null;
        public TransferItemDoc TransferItem { get; private set; }
        public string Code { get; private set; }
        public string ErrorMessage { get; private set; }
        public int[] RefIds { get; private set; }
        /// <summary>
        /// Gives false when there is no transfer item.
        /// </summary>
        public bool IsFlooringItem => TransferItem?.ItemDef.IsFlooring ?? false;

        public ItemResult(TransferItemDoc transferItem, string code, string errorMessage, int[] refIds)
        {
            TransferItem = transferItem;
            Code = code;
            ErrorMessage = errorMessage;
            RefIds = refIds;
        }
    }
}
