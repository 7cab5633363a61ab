using System.Collections.Generic;
using Ixrerio.Busi.Transfer;

namespace Shared.Project.ItemEntry
{
    /// <summary>
    /// Keeps the list of added items that observers are told about.
    /// </summary>
    public interface IAddedItemsManager
    {
        IEnumerable<TransferItemDoc> AddedItems { get; }

        /// <summary>
        /// Manually causes an AddedItems update to occur.
        /// </summary>
        void UpdateAddedItems();
        void UpdateAddedItem(TransferItemDoc item);
        /// <summary>
        /// Signals observers registered for finished updates.
        /// </summary>
        void DeletedItems();
    }
}
