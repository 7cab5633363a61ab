/*
 * Pairs a transfer item with the error message from its lookup; Success is true only when the
 * message is null, so an empty string counts as failure.
 */
using Ixrerio.Busi.Transfer;

namespace Shared.Project.ItemEntry
{
    public class PLTransferItemResult
    {
        public TransferItemDoc TransferItem { get; private set; }

        public string ErrorMessage { get; private set; }

        public bool Success { get { return ErrorMessage == null; } }

        public PLTransferItemResult(TransferItemDoc transferItem, string errorMessage = null)
        {
            TransferItem = transferItem;
            ErrorMessage = errorMessage;
        }
    }
}
