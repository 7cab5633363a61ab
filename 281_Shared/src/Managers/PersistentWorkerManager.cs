using System;
using System.Collections.Generic;
using Shared.Abstracts;
using Shared.Interfaces;

namespace Shared.Managers
{
    /// <summary>
    /// The PersistentWorkerManager supports the registration and unregistration of
    /// <see cref="PersistentWorker"/>s. The first time a <c>PersistentWorker</c> is registered, the 
    /// manager will create it and start it. On subsequent registrations, the manager will
    /// re-route the registration to the existing instance. When a <c>PersistentWorker</c> is
    /// unregistered, the manager will unregister the instance and stop it <i>only</i> if it's
    /// the last registration.
    /// </summary>
    public class PersistentWorkerManager
    {
		/// <summary>
		/// Created eagerly by the static initializer, so there is no lazy-creation race.
		/// </summary>
		public static PersistentWorkerManager Instance
		{
			get
			{
				return _instance;
			}
		}

		private static readonly PersistentWorkerManager _instance = new PersistentWorkerManager();
        private readonly object _padLock = new object();
        /// <summary>
        /// Workers still running, keyed by worker identifier.
        /// </summary>
        private readonly Dictionary<string, PersistentWorker> _workers = new Dictionary<string, PersistentWorker>();
        /// <summary>
        /// Finished workers kept only while they still have observers, so late observers can still
        /// collect the result.
        /// </summary>
        private readonly Dictionary<string, PersistentWorker> _completedWorkers = new Dictionary<string, PersistentWorker>();

        private PersistentWorkerManager() { }

        /// <summary>
        /// Reports only running workers; a completed worker still holding observers returns false.
        /// </summary>
        public bool IsWorkerRunning(string workerIdentifier)
        {
            lock (_padLock)
            {
                return _workers.ContainsKey(workerIdentifier);
            }
        }
        
        /// <summary>
        /// Joins a running or completed worker if one exists, otherwise creates and starts it; the
        /// creator is only required in that last case.
        /// </summary>
        public PersistentWorker RegisterObserver(string workerIdentifier, IPersistentWorkerObserver observer, string illBeBackKey, Func<PersistentWorker> workerCreator)
        {
            lock (_padLock)
            {
                if (_workers.ContainsKey(workerIdentifier))
                {
                    // Haven't finished yet, add registration, do not start worker.
                    var worker = _workers[workerIdentifier];
                    worker.RegisterObserver(observer, illBeBackKey);
                    return worker;
                }
                else if (_completedWorkers.ContainsKey(workerIdentifier))
                {
                    // Yep, want to finish, add the observer.  Don't need to start it.
                    var worker = _completedWorkers[workerIdentifier];
                    worker.RegisterObserver(observer, illBeBackKey);
                    return worker;
                }
                else
                {
                    // Start it.
                    if (workerCreator == null)
                    {
                        // Thrown only when a new worker is needed, so a null creator is accepted
                        // while a worker with this identifier exists.
                        throw new ArgumentNullException(nameof(workerCreator));  
                    }
                    var worker = workerCreator();
                    // Added before Start so a worker that completes at once finds itself in the
                    // running table.
                    _workers.Add(workerIdentifier, worker);
                    worker.RegisterObserver(observer, illBeBackKey);
                    // Start runs inside the lock, so a synchronous call back into the manager on
                    // another thread waits until this returns.
                    worker.Start();
                    return worker;
                }
            }
        }

        /// <summary>
        /// Like RegisterObserver but never creates a worker; returns null when no worker exists for
        /// the identifier.
        /// </summary>
        public PersistentWorker RegisterObserverIfRunning(string workerIdentifier, IPersistentWorkerObserver observer, string illBeBackKey)
        {
            lock (_padLock)
            {
                if (_workers.ContainsKey(workerIdentifier))
                {
                    // Haven't finished yet, add registration, do not start worker.
                    var worker = _workers[workerIdentifier];
                    worker.RegisterObserver(observer, illBeBackKey);
                    return worker;
                }
                else if (_completedWorkers.ContainsKey(workerIdentifier))
                {
                    // Yep, want to finish, add the observer.  Don't need to start it.
                    var worker = _completedWorkers[workerIdentifier];
                    worker.RegisterObserver(observer, illBeBackKey);
                    return worker;
                }
            }
            return null;
        }

        /// <summary>
        /// Unregisters an <see cref="IPersistentWorkerObserver"/> for an active <see cref="PersistentWorker"/>
        /// </summary>
        /// <param name="workerIdentifier">The <see cref="PersistentWorker.WorkerIdentifier"/></param>
        /// <param name="observer">The <see cref="IPersistentWorkerObserver"/> to unregister</param>
        public void UnregisterObserver(string workerIdentifier, IPersistentWorkerObserver observer)
        {
            lock (_padLock)
            {
                // A running worker is never stopped or removed here, even when its last observer
                // leaves.
                if (_workers.ContainsKey(workerIdentifier))
                {
                    // Unregister the observer. We don't shut down the worker regardless of the number of observers.
                    var worker = _workers[workerIdentifier];
                    worker.UnregisterObserver(observer);
                }
                if (_completedWorkers.ContainsKey(workerIdentifier))
                {
                    var worker = _completedWorkers[workerIdentifier];
                    worker.UnregisterObserver(observer);
                    // A completed worker is dropped once both regular and ill-be-back observers
                    // reach zero.
                    if (worker.ObserverCount == 0 && worker.IllBeBackObserverCount == 0)
                    {
                        _completedWorkers.Remove(workerIdentifier);
                    }
                }
            }
        }

        /// <summary>
        /// Manager is informed that background work has completed.  If observers remain registered,
        /// then the persistent worker, if it is still running, will stay registered for its worker
        /// identifier until the observers list is exhausted.
        /// </summary>
        /// <param name="workerIdentifier">The <see cref="PersistentWorker.WorkerIdentifier"/></param>
        public void MarkWorkerCompleted(string workerIdentifier)
        {
            lock (_padLock)
            {
                // An unknown or already completed identifier is ignored, so repeated calls do
                // nothing.
                if (_workers.ContainsKey(workerIdentifier))
                {
                    var worker = _workers[workerIdentifier];
                    _workers.Remove(workerIdentifier);
                    // Needs PreferenceFactory set; when logged out the worker is dropped with all
                    // observers instead of being kept.
                    if (!FactoryManager.PreferenceFactory.Create().IsLoggedIn)
                    {
                        worker.UnregisterAllObservers();
                        return;
                    }
                    // A worker with no observers is discarded, so a later registration will create
                    // a new one.
                    if (worker.ObserverCount > 0 || worker.IllBeBackObserverCount > 0)
                    {
                        _completedWorkers.Add(workerIdentifier, worker);                        
                    }
                }
            }
        }    
    }
}
