using System.Collections.Generic;
using System.Linq;

using Shared.Interfaces;
using Shared.Managers;

namespace Shared.Abstracts
{
    /// <summary>
    /// Base class for workers that can be persistent across a device rotation. Typical usage:
    /// 
    /// 1) Choose a unique ID string for the worker instance, e.g. "ArchivingProject-<proj-id>".
    /// 2) Check PersistentWorkerManager for the worker (i.e. after an Activity revival).
    /// 3) If no existing worker is found, create a new instance as an Activity member variable and kick it off from
    ///    an async OnResume method (i.e. not the main thread). Worker implementation should use NotifyCompleted so
    ///    that it can be cleaned up appropriately.
    /// 4) Otherwise, register the Activity as an observer of the existing worker and inhibit any worker start logic.
    /// 
    /// If any worker observers are registered, all notifications will be made inside the lock so that we can guarantee
    /// that the UI has plenty of time to unregister itself and not leak. (The worker should likewise only register more
    /// observers inside the same lock, i.e. in RegisterObserver().) Workers cannot interact directly with the UI, but
    /// the UI will receive all of the progress updates and final completion randomly across threads of its choosing
    /// in sequential order.
    /// 
    /// One caveat to be aware of: any pre-existing observers will keep the old Activity instance alive (along with
    /// all of its View hierarchy) for the lifetime of the worker. This means that all e.g. DialogFragments must
    /// register to receive messages in OnAttached and unregister in OnDetached (since Attached/Detached calls are
    /// guaranteed to come before/after Create/DestroyView), and must  corresponding ignore their own callbacks
    /// i.e. when the Activity is transitioning. Likewise, the owning Activity should unregister itself in OnPause (or
    /// OnSaveInstanceState) - ideally, no Views should be leaked.
    /// </summary>
    public abstract class PersistentWorker
    {
        #region ObserverRecord

        /// <summary>
        /// An observer for a PersistentWorker. Maintains correlation between observers and their Ill Be Back keys.
        /// </summary>
        private class ObserverRecord
        {
            /// <summary>
            /// Observer of the associated PersistentWorker.
            /// </summary>
            public IPersistentWorkerObserver Observer;

            /// <summary>
            /// Ill-Be-Back key for the subscribed Activity, if any. (Null or empty if the Activity is not subscribed.)
            /// </summary>
            public string IllBeBackKey;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Constructs a worker with the given identifier.
        /// </summary>
        public PersistentWorker(string identifier)
        {
            Identifier = identifier;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Register an observer.
        /// </summary>
        /// <param name="observer">Object observing all workflow events.</param>
        /// <param name="illBeBackKey">Key subscription, if any.</param>
        public void RegisterObserver(IPersistentWorkerObserver observer, string illBeBackKey)
        {
            // All observer bookkeeping and notifications happen under this lock. An observer
            // registered after progress or completion is sent the latest state straight away, so
            // it never misses the result.
            lock (_padLock)
            {
                // Only add the observer once.
                bool alreadySubscribed = _observers.Any(rec => rec.Observer == observer);
                // Registering the same observer twice is ignored, including its key.
                if (!alreadySubscribed)
                {
                    var record = new ObserverRecord
                    {
                        Observer = observer,
                        IllBeBackKey = illBeBackKey
                    };
                    _observers.Add(record);

                    // What does this observer want to know about Ill Be Backs?
                    if (!string.IsNullOrEmpty(illBeBackKey) && !_illBeBackKeys.Contains(illBeBackKey))
                    {
                        _illBeBackKeys.Add(illBeBackKey);
                    }

                    // If a progress update has already been reported during the worker's lifetime, fire it now.
                    if (_progressReported)
                    {
                        observer.WorkerProgressChanged(Identifier, _lastProgressPercentage, _lastProgressStateData);
                    }

                    // If NotifyCompleted() has already been called, we *must* call the completion routine right now,
                    // to honor the contract.
                    if (_completed)
                    {
                        if (!string.IsNullOrEmpty(illBeBackKey))
                        {
                            // Completed workers drop the observer's key straight away, matching
                            // what NotifyCompleted does for observers already present.
                            _illBeBackKeys.Remove(illBeBackKey);
                        }

                        observer.WorkerCompleted(Identifier, _completedResult);
                    }
                }
            }
        }

        /// <summary>
        /// Remove an observer.
        /// </summary>
        /// <param name="observer">Object observing all workflow events.</param>
        public void UnregisterObserver(IPersistentWorkerObserver observer)
        {
            lock (_padLock)
            {
                for (int index = 0; index < _observers.Count; ++index)
                {
                    if (_observers[index].Observer == observer)
                    {
                        _observers.RemoveAt(index);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Remove all observers. Typically done if an Activity-related worker is about to be neutered due to
        /// user inputs i.e. calling "Close Project", so we cannot hold onto our observers past that point.
        /// </summary>
        public void UnregisterAllObservers()
        {
            lock (_padLock)
            {
                _observers.RemoveAll(rec => true);
            }
        }

        /// <summary>
        /// Notify observers about a generic progress update.
        /// </summary>
        /// <param name="progressPercentage">A percentage, if applicable. Otherwise use some other meaningful arbitrary
        /// integer of your choice.</param>
        /// <param name="stateData">Optional payload of data, e.g. extra info for an enclosing dialog.</param>
        public void NotifyProgressChanged(int progressPercentage, object stateData)
        {
            // The last progress is stored so observers that register later are replayed it.
            lock (_padLock)
            {
                _progressReported = true;
                _lastProgressPercentage = progressPercentage;
                _lastProgressStateData = stateData;

                foreach (var record in _observers)
                {
                    record.Observer.WorkerProgressChanged(Identifier, progressPercentage, stateData);
                }
            }
        }

        /// <summary>
        /// Notify observers that the worker is done, possibly with a payload. The worker will then be subject to cleanup
        /// after notification is complete.
        /// </summary>
        /// <param name="stateData">Model to compute post-operation UI from.</param>
        public void NotifyCompleted(object stateData)
        {
            lock (_padLock)
            {
                // The result is stored before the worker is marked completed, so later
                // registrations receive it.
                _completedResult = stateData;
                _completed = true;

                PersistentWorkerManager.Instance.MarkWorkerCompleted(Identifier);

                // Copy the list now, in case an observer is notified and they (indirectly) go kill *this*.
                var copyOfObservers = new ObserverRecord[_observers.Count];
                _observers.CopyTo(copyOfObservers, 0);

                for (int index = 0; index < copyOfObservers.Length; ++index)
                {
                    var record = copyOfObservers[index];

                    if (!string.IsNullOrEmpty(record.IllBeBackKey))
                    {
                        _illBeBackKeys.Remove(record.IllBeBackKey);
                    }

                    record.Observer.WorkerCompleted(Identifier, stateData);
                }
            }
        }

        /// <summary>
        /// The start method encapsulates initialization and kickoff. This allows a worker to start up differently based
        /// on the operation. e.g. the UploadOpenProjectWorker can label itself geocodable or not, which depends on the data
        /// being geocodable. The worker sits in the queue until the data is geocoded, and then geocoding triggers Start().
        /// In the event that Start is never called, the worker is removed from the PersistentWorkerManager's worker list.
        /// </summary>
        public abstract void Start();

        #endregion

        #region private member variables

        public string Identifier { get; private set; }

        /// <summary>
        /// How many observers are currently registered?
        /// </summary>
        public int ObserverCount
        {
            get
            {
                lock (_padLock)
                {
                    return _observers.Count;
                }
            }
        }

        /// <summary>
        /// How many Activities have subscribed with an Ill-Be-Back key?
        /// </summary>
        public int IllBeBackObserverCount
        {
            get
            {
                lock (_padLock)
                {
                    return _illBeBackKeys.Count;
                }
            }
        }

        /// <summary>
        /// Has NotifyCompleted() been called? i.e. is this worker dead?
        /// </summary>
        public bool IsCompleted
        {
            get
            {
                lock (_padLock)
                {
                    return _completed;
                }
            }
        }

        readonly object _padLock = new object();
        readonly List<ObserverRecord> _observers = new List<ObserverRecord>();
        readonly List<string> _illBeBackKeys = new List<string>();

        bool _completed;
        bool _progressReported;
        int _lastProgressPercentage;
        object _lastProgressStateData;
        object _completedResult;

        #endregion
    }
}
