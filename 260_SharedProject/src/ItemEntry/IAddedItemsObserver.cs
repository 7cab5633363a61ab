/*
 * Receives the whole updated set of added items; observers are themselves disposable.
 */
using System;
using System.Collections.Generic;
using Ixrerio.Busi.Transfer;

namespace Shared.Project.ItemEntry
{
    public interface IAddedItemsObserver : IDisposable
    {
        void AddedItemsUpdated(IEnumerable<TransferItemDoc> addedItems);
    }
}
