namespace Shared.Project.ItemEntry
{
    using System;
    using Ixrerio.Busi.Transfer;

    /// <summary>
    /// Information and data about an item that was either added or edited.
    /// </summary>
    public class ItemResult
    {
        /// <summary>
        /// Gets a value indicating whether [added successfully].
        /// </summary>
        /// <value><c>true</c> if [added successfully]; otherwise, <c>false</c>.</value>
        [Obsolete("IsSuccessfulOperation instead")]
        public bool AddedSuccessfully => IsSuccessfulOperation;

        /// <summary>
        ///     Gets a value indicating whether the Item was either added or edited successfully.
        /// </summary>
        public bool IsSuccessfulOperation => ErrorMessage == null;

        /// <summary>
        /// Gets the transfer item.
        /// </summary>
        public TransferItemDoc TransferItem { get; private set; }

        /// <summary>
        /// Gets the code of the comp item added.
        /// </summary>
        public string Code { get; private set; }

        /// <summary>
        /// Gets the error message if NOT added successfully.
        /// </summary>
        public string ErrorMessage { get; private set; }

        /// <summary>
        /// Gets the reference ids.
        /// </summary>
        /// <value>The reference ids.</value>
        public int[] RefIds { get; private set; }

        /// <summary>
        /// False when there is no transfer item.
        /// </summary>
        public bool IsFlooringItem => TransferItem?.ItemDef.IsFlooring ?? false;

        /// <summary>
        /// Initializes a new instance of the <see cref="ItemResult" /> class.
        /// </summary>
        /// <param name="transferItem">The transfer item.</param>
        /// <param name="code">The code.</param>
        /// <param name="errorMessage">The error message.</param>
        /// <param name="refIds">The reference ids.</param>
        public ItemResult(TransferItemDoc transferItem, string code, string errorMessage, int[] refIds)
        {
            TransferItem = transferItem;
            Code = code;
            ErrorMessage = errorMessage;
            RefIds = refIds;
        }
    }
}
