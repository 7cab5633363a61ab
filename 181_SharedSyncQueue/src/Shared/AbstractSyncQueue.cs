/*
 * Base for the sync queues: an in-memory collection guarded by one ReaderWriterLockSlim, plus a
 * persistence saver resolved per operation. Enqueue adds new items and hands them to the subclass
 * hook while a saver is open; GetNextItem dequeues into CurrentItem, after which ItemFinished
 * deletes the persisted record or ItemFailed re-inserts the item. Subclasses choose the dequeue
 * order and what saving means.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Shared.IoC;
using Shared.SyncQueue.Interfaces.Shared;

namespace Shared.SyncQueue.Shared
{
    public abstract class AbstractSyncQueue<T> : ISyncQueue<T>, IInProgressSyncQueue<T>
    {
        protected readonly ICollection<T> _queueItems;
        /// <summary>
        /// Reassigned and disposed inside each using block; subclass hooks may use it only while
        /// that block is open.
        /// </summary>
        protected IQueueSaver<T> _saver;
        public T CurrentItem { get; private set; }
        /// <summary>
        /// Default lock, which rejects recursive entry, so hooks that run under the write lock must
        /// not call locking members.
        /// </summary>
        protected ReaderWriterLockSlim _lock;

        protected AbstractSyncQueue(ICollection<T> queueItems)
        {
            _queueItems = queueItems;
            _lock = new ReaderWriterLockSlim();
        }

        public void Remove(T item)
        {
            _lock.EnterWriteLock();
            try
            {
                _queueItems.Remove(item);
                using (_saver = IoCContainer.Instance.Resolve<IQueueSaver<T>>())
                {
                    _saver.Delete(item);
                }
            }
            finally
            {
                _lock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Unlike Enqueue, this skips the duplicate check and opens no saver, so only the insert
        /// hook decides persistence.
        /// </summary>
        public void Insert(T item)
        {
            _lock.EnterWriteLock();
            try
            {
                _queueItems.Add(item);
                SatisfyQueueOnInsert(item);
            }
            finally
            {
                _lock.ExitWriteLock();
            }
        }

        public T Dequeue()
        {
            // Acquire write lock
            _lock.EnterWriteLock();
            try
            {
                // On an empty queue the default order gives default(T), which is then returned.
                var item = NextItemForDequeue();

                // In the cases where we call Dequeue from the Queue manager, we need to make certain this item is removed.
                if (_queueItems.Contains(item))
                {
                    _queueItems.Remove(item);
                }

                return item;
            }
            finally
            {
                _lock.ExitWriteLock();
            }
        }

        protected virtual T NextItemForDequeue()
        {
            return _queueItems.FirstOrDefault();
        }

        protected abstract void SatisfyQueueOnEnqueue(T item);

        public void Enqueue(T item)
        {
            // Acquire write lock
            _lock.EnterWriteLock();
            try
            {
                // Duplicates, judged by the collection's Contains, are ignored and not saved
                // again.
                if (!_queueItems.Contains(item))
                {
                    _queueItems.Add(item);

                    using (_saver = IoCContainer.Instance.Resolve<IQueueSaver<T>>())
                    {
                        SatisfyQueueOnEnqueue(item);
                    }
                }
            }
            finally
            {
                _lock.ExitWriteLock();
            }
        }

        public IEnumerator<T> GetEnumerator()
        {
            _lock.EnterReadLock();
            try
            {
                // The list copy is taken under the read lock, so callers enumerate without holding
                // it and see no later changes.
                return _queueItems.ToList().GetEnumerator();
            }
            finally
            {
                _lock.ExitReadLock();
            }
        }

        public void ClearQueue()
        {
            _lock.EnterWriteLock();
            try
            {
                // Only the in-memory items are cleared; persisted records are not deleted here.
                _queueItems.Clear();
            }
            finally
            {
                _lock.ExitWriteLock();
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        protected virtual void SatisfyQueueOnInsert(T item)
        {
        }

        public virtual T GetNextItem()
        {
            // Dequeue has already dropped the item from memory; its persisted record stays until
            // ItemFinished.
            CurrentItem = Dequeue();
            return CurrentItem;
        }

        public virtual void ItemFailed()
        {
            // Put it at the back of the queue to retry later
            Insert(CurrentItem);
            CurrentItem = default(T);
        }

        public virtual void ItemFinished()
        {
            _lock.EnterWriteLock();
            try
            {
                using (IQueueSaver<T> saver = IoCContainer.Instance.Resolve<IQueueSaver<T>>())
                {
                    // Only the persisted record is removed here, and CurrentItem is cleared after
                    // the lock is released.
                    saver.Delete(CurrentItem);
                }
            }
            finally
            {
                _lock.ExitWriteLock();
            }
            this.CurrentItem = default(T);
        }
    }
}
