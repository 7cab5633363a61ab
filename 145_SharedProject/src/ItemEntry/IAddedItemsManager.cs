using System.Collections.Generic;
using Shared.Data;
using Ixrerio.Busi.Transfer;

namespace Shared.Project.ItemEntry
{
    /// <summary>
    /// Keeps the added items list up to date and signals updates and deletions.
    /// </summary>
    public interface IAddedItemsManager
    {
        IEnumerable<TransferItemDoc> AddedItems { get; }

        /// <summary>
        /// Notifies itself that the added items list should be updated.
        /// </summary>
        void UpdateAddedItems();

        /// <summary>
        /// Notifies itself that a new added item list trigger should be done.
        /// </summary>
        void UpdateAddedItem(TransferItemDoc item);

        /// <summary>
        /// Notifies itself that a item list trigger should be done.
        /// </summary>
        void DeletedItems();

    }

    /// <summary>
    /// Lets observers hear of added item changes and of finished deletions; each returned handle
    /// ends its registration when disposed.
    /// </summary>
    public interface IAddedItemsNotifier
    {
        IEnumerable<TransferItemDoc> AddedItems { get; }
        System.IDisposable RegisterAddedItemsObserver(IAddedItemsObserver observer);
        System.IDisposable RegisterFinishedUpdatingItemsObserver(IDeletedItemsObserver observer);
    }

    /// <summary>
    /// Receives the full current set of added items on every update.
    /// </summary>
    public interface IAddedItemsObserver : System.IDisposable
    {
        void AddedItemsUpdated(IEnumerable<TransferItemDoc> addedItems);
    }

    /// <summary>
    /// Called when items have been deleted.
    /// </summary>
    public interface IDeletedItemsObserver : System.IDisposable
    {
        void DeletedItems();
    }
}
