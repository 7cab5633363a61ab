using System.Collections.Generic;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;

namespace Shared.Project.ItemEntry
{
    /// <summary>
    /// An interface representing the list of items displayed to the user.
    /// </summary>
    public interface IItemsListModel
    {
        /// <summary>
        /// Gets a list of all available items based from either an originating
        /// sketch or standard grouping.
        /// </summary>
        List<TransferItemDoc> TransferItemDocs { get; }
    }
}
