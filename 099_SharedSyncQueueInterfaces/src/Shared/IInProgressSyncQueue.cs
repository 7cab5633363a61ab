/*
 * Works through a queue one CurrentItem at a time, reporting whether each item finished or failed.
 */
using System.Collections.Generic;

namespace Shared.SyncQueue.Interfaces.Shared
{
    public interface IInProgressSyncQueue<T> : IEnumerable<T>
    {
        T CurrentItem { get;}
        T GetNextItem();
        void ItemFinished();
        void ItemFailed();
    }
}
