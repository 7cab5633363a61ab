using Ixrerio.Busi.Transfer;

namespace Shared.Project.ItemEntry
{
    /// <summary>
    /// Represents a TransferItemDoc and potential errors resulting from fetching the doc.
    /// </summary>
    public class PLTransferItemResult
    {
        public TransferItemDoc TransferItem { get; private set; }

        public string ErrorMessage { get; private set; }

        /// <summary>
        /// Any non-null message, even an empty one, counts as failure.
        /// </summary>
        public bool Success { get { return ErrorMessage == null; } }

        public PLTransferItemResult(TransferItemDoc transferItem, string errorMessage = null)
        {
            TransferItem = transferItem;
            ErrorMessage = errorMessage;
        }

    }
}
