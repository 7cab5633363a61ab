using System;
using System.Collections.Generic;
using Shared.Abstracts;
using Shared.Interfaces;

namespace Shared.Managers
{
    public class PersistentWorkerManager
    {
        public static PersistentWorkerManager Instance
        {
            get
            {
                return _instance;
            }
        }
        /// <summary>
        /// Created eagerly when the type is first used, so no lazy locking is needed here.
        /// </summary>
        private static readonly PersistentWorkerManager _instance = new PersistentWorkerManager();
        private readonly object _padLock = new object();

        
        ///All the current workers we keep track of. These should only ever have one per project and profile combo. 
        private readonly Dictionary<string, PersistentWorker> _workers = new Dictionary<string, PersistentWorker>();
        
		///Workers that are completed but still have illBeBack observers.
		private readonly Dictionary<string, PersistentWorker> _completedWorkers = new Dictionary<string, PersistentWorker>();

        private PersistentWorkerManager()
        {
        }

		/// <summary>
		/// True only for workers still running; completed workers kept for observers do not count.
		/// </summary>
		public bool IsWorkerRunning(string workerIdentifier)
		{
			lock(_padLock)
			{
				return _workers.ContainsKey(workerIdentifier);
			}
		}

		/// <summary>
		/// Joins a running worker first, then a completed one that is still held, and only then
		/// creates and starts a new worker. The creator may be null when the caller expects an
		/// existing worker, and the throw happens only when none exists. Start is called while the
		/// lock is held.
		/// </summary>
		public PersistentWorker RegisterObserver(string workerIdentifier, IPersistentWorkerObserver observer, string illBeBackKey, Func<PersistentWorker> workerCreator)
		{
            lock (_padLock)
            {
                if (_workers.ContainsKey(workerIdentifier))
                {
                    PersistentWorker worker = _workers[workerIdentifier];
                    worker.RegisterObserver(observer, illBeBackKey);
                    return worker;
                }

				if (_completedWorkers.ContainsKey(workerIdentifier))
				{
					PersistentWorker worker = _completedWorkers[workerIdentifier];
					worker.RegisterObserver(observer, illBeBackKey);
					return worker;
				}

                if (workerCreator == null)
                {
                    throw new ArgumentNullException(nameof(workerCreator));
                }

                PersistentWorker newWorker = workerCreator();
                _workers.Add(workerIdentifier, newWorker);
                newWorker.RegisterObserver(observer, illBeBackKey);
                newWorker.Start();
                return newWorker;
            }
        }

        /// <summary>
        /// Same lookup as RegisterObserver, but it never creates a worker and returns null when
        /// there is none.
        /// </summary>
        public PersistentWorker RegisterObserverIfRunning(string workerIdentifier, IPersistentWorkerObserver observer, string illBeBackKey)
        {
            lock (_padLock)
            {
                if (_workers.ContainsKey(workerIdentifier))
                {
                    PersistentWorker worker = _workers[workerIdentifier];
                    worker.RegisterObserver(observer, illBeBackKey);
                    return worker;
                }
				if (_completedWorkers.ContainsKey(workerIdentifier))
				{
					PersistentWorker worker = _completedWorkers[workerIdentifier];
					worker.RegisterObserver(observer, illBeBackKey);
					return worker;
				}
            }

            return null;
        }

        ///When we're closing a project opened either from the ui or worker, unregister it. 
        ///This in some ways is used in combination with the MarkWorkerCompleted call.
        public void UnregisterObserver(string workerIdentifier, IPersistentWorkerObserver observer)
        {
            lock (_padLock)
            {
                if (_workers.ContainsKey(workerIdentifier))
                {
                    _workers[workerIdentifier].UnregisterObserver(observer);
                }

				if (_completedWorkers.ContainsKey(workerIdentifier))
				{
					PersistentWorker worker = _completedWorkers[workerIdentifier];
					worker.UnregisterObserver(observer);
					if (worker.ObserverCount == 0 && worker.IllBeBackObserverCount == 0)
					{
						_completedWorkers.Remove(workerIdentifier);
					}
				}
            }
        }

        ///When the worker is complete, it should now be considered for removal. We need to check if this is the only one that's running.
        ///
        ///If we're the only worker running, and the user isn't logged in, then clean up all observers since noone is coming back to
        ///process anything.
        public void MarkWorkerCompleted(string workerIdentifier)
        {
            lock(_padLock)
            {
                if(_workers.ContainsKey(workerIdentifier))
                {
                    PersistentWorker worker = _workers[workerIdentifier];
                    _workers.Remove(workerIdentifier);

					// Creates a preference object on each call; this needs the preference factory
					// to be set.
					if (!FactoryManager.PreferenceFactory.Create().IsLoggedIn)
					{
						worker.UnregisterAllObservers();
						return;
					}
					
					if (worker.ObserverCount > 0 || worker.IllBeBackObserverCount > 0)
					{
						_completedWorkers.Add(workerIdentifier, worker);
					}
				}
            }
        }
    }

}
