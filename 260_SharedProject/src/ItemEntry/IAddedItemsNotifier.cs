/*
 * Publishes the current added items and registers observers for updates and deletions, with each
 * registration returning an IDisposable handle.
 */
using System;
using System.Collections.Generic;
using Ixrerio.Busi.Transfer;

namespace Shared.Project.ItemEntry
{
    public interface IAddedItemsNotifier
    {
        IEnumerable<TransferItemDoc> AddedItems { get; }
        IDisposable RegisterAddedItemsObserver(IAddedItemsObserver observer);
        IDisposable RegisterFinishedUpdatingItemsObserver(IDeletedItemsObserver observer);
    }
}
