/*
 * Keeps pending items and the states of items being processed, both guarded by one
 * ReaderWriterLockSlim. Dequeue hands out the first sortable item that is not already processing
 * and removes it from the pending collection. The processor then registers it with
 * QueueItemStartedProcessing. On success the item is deleted through a saver and its state
 * dropped. On failure the state is dropped and the item is re-inserted. Savers are resolved from
 * the IoC container per call and disposed afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Shared.SyncQueue.Interfaces.Data;
using Shared.SyncQueue.Interfaces.Shared;
using Shared.IoC;

namespace Shared.SyncQueue.Shared 
{
	public abstract class AbstractSyncQueue<T>
		: ISyncQueue<T>, IInProgressSyncQueue<T>
		where T : IQueueItem
	{
		protected IQueueSaver<T> _saver;
		protected readonly ICollection<T> _queueItems;
        /// <summary>
        /// Default ReaderWriterLockSlim disallows recursion, so no member may call another locking
        /// member while holding the lock.
        /// </summary>
        protected readonly ReaderWriterLockSlim _lock;
		protected readonly List<IQueueItemProcessingState<T>> _queueItemProcessingStates;

		public IEnumerable<IQueueItemProcessingState<T>> ItemProcessingStates
		{
			get {
                _lock.EnterReadLock();
				try {
					// Returns a copy, so callers enumerate it without holding the lock.
					return _queueItemProcessingStates.ToList();
				} finally {
					_lock.ExitReadLock();
				}
			}
		}

		protected AbstractSyncQueue(ICollection<T> queueItems)
		{
			_queueItems = queueItems;
            _lock = new ReaderWriterLockSlim();
			_queueItemProcessingStates = new List<IQueueItemProcessingState<T>>();
		}
        public void Remove(T item)
        {
            _lock.EnterWriteLock();
            try
            {
				// Removes the item from persistence as well as from memory, unlike ClearQueue.
				_queueItems.Remove(item);
				//Danger will robinson. Circular dependancies.
				using (_saver = IoCContainer.Instance.Resolve<IQueueSaver<T>>()) {
					_saver.Delete(item);
				}
            }
            finally
            {
                _lock.ExitWriteLock();
            }
        }

		public void Insert(T item)
		{
			_lock.EnterWriteLock();
			try
			{
				_queueItems.Add(item);
				// Unlike Enqueue, this adds without a duplicate check; the subclass hook runs
				// inside the write lock.
				SatisfyQueueOnInsert(item);
			}
			finally
			{
				_lock.ExitWriteLock();
			}
		}

		public virtual T Dequeue()
		{
			_lock.EnterWriteLock();
			try
			{
				var queueableItems = FilterQueueItems(_queueItems);
				var queueItem = SortQueueItems(queueableItems).FirstOrDefault();

				// When nothing is queueable, FirstOrDefault yields default and this check prevents
				// removing it.
				if (_queueItems.Contains(queueItem))
					_queueItems.Remove(queueItem);
				
				return queueItem; 
			}
			finally
			{
				_lock.ExitWriteLock();
			}
		}

		IEnumerable<T> FilterQueueItems(IEnumerable<T> queueItems)
		{
			// Items are matched by Identifier, so a different instance with the same identifier is
			// also excluded while one is processing.
			return queueItems.Where(x =>
				!_queueItemProcessingStates.Any(state => state.QueueItem.Identifier == x.Identifier));
		}

		protected virtual IEnumerable<T> SortQueueItems(IEnumerable<T> queueItems)
		{
			return queueItems;
		}

		public void Enqueue(T item)
		{
			_lock.EnterWriteLock();
			try
			{
				// Duplicate detection uses the collection's own equality.
				if (!_queueItems.Contains(item)) {
					_queueItems.Add(item); // might add duplicate queue items, but not duplicate bsts
					//Danger will robinson. Circular dependancies.
					using (_saver = IoCContainer.Instance.Resolve<IQueueSaver<T>>()) {
						// Subclasses can use _saver only during this call, because it is disposed
						// when the using block ends.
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
			try {
				// Enumerates a snapshot so callers don't hold the read lock.
				return _queueItems.ToList().GetEnumerator();
			} finally {
				_lock.ExitReadLock();
			}
		}

		public void ClearQueue() {
			_lock.EnterWriteLock();
			try {
				// Clears only pending items; processing states and persisted entries are
				// untouched.
				_queueItems.Clear();
			} finally {
				_lock.ExitWriteLock();
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
		protected abstract void SatisfyQueueOnEnqueue(T item);

		protected virtual void SatisfyQueueOnInsert(T item)
		{
		}

		public void QueueItemStartedProcessing(T queueItem, Task<ProcessItemResult> asyncTask)
		{
            _lock.EnterWriteLock();
			try
			{
				// Must be called after Dequeue, so FilterQueueItems keeps the item from being
				// handed out twice.
				_queueItemProcessingStates.Add(new QueueItemProcessingState<T>() { QueueItem = queueItem, AsyncTask = asyncTask });
			}
			finally
			{
				_lock.ExitWriteLock();
			}
		}

		public void QueueItemFinishedProcessing(T queueItem)
		{
			_lock.EnterWriteLock();
			try
			{
				//Danger will robinson. Circular dependancies.
				using (var saver = IoCContainer.Instance.Resolve<IQueueSaver<T>>()) {
					saver.Delete(queueItem);
				}
				// The cast to object compares references, so only this exact instance's state is
				// removed.
				_queueItemProcessingStates.RemoveAll(queueItemProcessing => (object)queueItemProcessing.QueueItem == (object)queueItem);
			}
			finally
			{
				_lock.ExitWriteLock();
			}
		}

		public void QueueItemFailedProcessing(T queueItem)
		{
			_lock.EnterWriteLock();
			
			try
			{
				_queueItemProcessingStates.RemoveAll(queueItemProcessing => (object)queueItemProcessing.QueueItem == (object)queueItem);
			}
			finally
			{
				_lock.ExitWriteLock();
			}

			// Runs after the lock is released, because Insert takes the write lock itself and
			// re-entering would throw.
			Insert(queueItem);
		}
	}
}
