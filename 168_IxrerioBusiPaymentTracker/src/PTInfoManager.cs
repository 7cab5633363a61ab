/*
 * Keeps one manager per project GUID in a lock-guarded static dictionary, and each manager
 * rebuilds its PTInfo on a BackgroundWorker when PaymentTrackerMessage updates arrive on the
 * estimate's messenger. Message IDs move through three queues: waiting while a pass is pending,
 * processing once a pass starts, and finished once it publishes, with ID-less requests dropped
 * along the way. Readers get the cached copy when it is initialized and ready; otherwise they
 * build one synchronously or poll until the running pass finishes. CleanUp unhooks the worker and
 * messenger and removes the registry entry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using GalaSoft.MvvmLight.Messaging;
using Core.Sys.NoRes;
using Core.Sys.Windows;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.PaymentTracker;
using Ixrerio.Busi.EstimateData;

namespace Ixrerio.Busi.PaymentTracker
{
    /// <summary>
    ///     PTInfoManager manages the PTInfo, and will automatically update the PTInfo whenever one of the MVVM messages gets
    ///     posted
    /// </summary>
    public class PTInfoManager : NotifyPropertyChanged
    {
        #region Static Members

        [NotNull]
        private static readonly Dictionary<string, PTInfoManager> _managers =
            new Dictionary<string, PTInfoManager>();
        [NotNull]
        private static readonly object _syncRoot = new object();

        #endregion

        /// <summary>
        /// Collects the IDs whose refresh has been published; nothing in this class dequeues it.
        /// </summary>
        public readonly Queue<int> FinishedIDs = new Queue<int>();
        private readonly Queue<int> ProcessingIDs = new Queue<int>();
        private readonly Queue<int> WaitingIDs = new Queue<int>();
        private EstData _estData;
        private BackgroundWorker _bw;
        private Jalterel.Core.Project.PaymentTracker.PTInfo _ptInfo;
        /// <summary>
        /// Stands in for a message with no ID so it can still be queued and trigger a refresh.
        /// </summary>
        private const int REFRESH_WITHOUT_ID = -1;
        private Messenger _messenger;
        private bool _enabled;

        #region Instance Properties

        [CanBeNull]
        public Jalterel.Core.Project.PaymentTracker.PTInfo PTInfo
        {
            // Returns null while disabled; otherwise it may block until a rebuild finishes.
            get { return Enabled ? GetOrUpdatePTInfo() : null; }
            private set
            {
                _ptInfo = value;
                OnChange(() => PTInfo);
            }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled != value)
                {
                    _enabled = value;
                    if (_enabled)
                    {
                        // Only enabling starts a refresh; disabling leaves a running pass alone.
                        UpdatePTInfoBackground();
                    }
                }
            }
        }

        public bool IsReady { get; private set; }
        private bool IsInitialized { get; set; }

        #endregion

        #region Static Methods

        /// <summary>
        ///     Get an instance of PTInfoManager
        /// </summary>
        public static PTInfoManager GetPTInfoManager([NotNull]EstData estData)
        {
            PTInfoManager manager = null;
            // A null estData yields a null manager rather than an exception.
            if (estData != null)
            {
                var projectGuid = estData.EstimateDoc.Info.ProjectGUID;
                lock (_syncRoot)
                {
                    // Only the first call for a GUID creates a manager; later calls get that
                    // instance, still bound to the estData it was created with.
                    if (!_managers.ContainsKey(projectGuid))
                    {
                        _managers[projectGuid] = new PTInfoManager(estData);
                    }
                    manager = _managers[projectGuid];
                }
            }
            return manager;
        }

        /// <summary>
        ///     Clean up static resources
        /// </summary>
        public static void CleanUpPTInfoManager([NotNull]EstData estData)
        {
            var projectGuid = estData.EstimateDoc.Info.ProjectGUID;
            lock (_syncRoot)
            {
                _managers.Remove(projectGuid);
            }
        }

        /// <summary>
        ///     Associate the instance of PTInfoManager registered under the old GUID with the new GUID, then remove the
        ///     old entry.
        /// </summary>
        public static void SwapGuid(string oldGuid, string newGuid)
        {
            // Blank or identical GUIDs leave the registry unchanged.
            if (string.IsNullOrWhiteSpace(oldGuid) || string.IsNullOrWhiteSpace(newGuid) ||
                string.CompareOrdinal(oldGuid, newGuid) == 0)
            {
                return;
            }
            lock (_syncRoot)
            {
                // The indexer throws KeyNotFoundException if oldGuid isn't registered, and Add
                // throws if newGuid already is.
                var manager = _managers[oldGuid];
                _managers.Remove(oldGuid);
                _managers.Add(newGuid, manager);
            }
        }
        
        #endregion

        #region Constructor

        private PTInfoManager(EstData estData)
        {
            _estData = estData;
            _messenger = EstimateMessenger.GetMessenger(estData);
            _messenger.Register<PaymentTrackerMessage>(this, HandlePaymentTrackerMessage);
            IsInitialized = false;
            IsReady = false;

            _bw = new BackgroundWorker
            {
                WorkerSupportsCancellation = true
            };
            _bw.DoWork += BwOnDoWork;
            _bw.RunWorkerCompleted += BwOnComplete;
        }

        #endregion

        #region Instance Methods

        /// <summary>
        ///     Clean Up all static and instance resources
        /// </summary>
        public void CleanUp()
        {
            // Unregister handlers and messages
            if (_bw != null)
            {
                _bw.DoWork -= BwOnDoWork;
                _bw.RunWorkerCompleted -= BwOnComplete;
                // After this, the instance can't run updates, because ForcePTInfoUpdate and
                // UpdatePTInfoBackground dereference _bw.
                _bw = null;
            }

            if (_messenger != null)
            {
                _messenger.Unregister<PaymentTrackerMessage>(this, HandlePaymentTrackerMessage);
            }

            CleanUpPTInfoManager(_estData);

            _estData = null;
            _messenger = null;
        }

        /// <summary>
        ///     Gets an existing, current copy of the PTInfo, or updates if none exists. This method will block until the update
        ///     is finished.
        /// </summary>
        public Jalterel.Core.Project.PaymentTracker.PTInfo GetOrUpdatePTInfo()
        {
            // The cached copy is used only when a pass has completed and no new pass has cleared
            // IsReady since.
            return IsInitialized && IsReady ? _ptInfo : ForcePTInfoUpdate();
        }

        /// <summary>
        ///     Starts a new update. This method will block until the refresh is finished.
        /// </summary>
        public Jalterel.Core.Project.PaymentTracker.PTInfo ForcePTInfoUpdate()
        {
            if (_bw.IsBusy)
            {
                // Waits until the running background pass has published its copy, then returns
                // the current _ptInfo.
                while (!IsReady)
                {
                    // IsReady was cleared when the background pass started and is set back by
                    // UpdatePTInfo on the worker thread.
                    Thread.Sleep(100);
                }
            }
            else
            {
                UpdatePTInfo();
            }
            return _ptInfo;
        }

        private void UpdatePTInfo()
        {
            IsReady = false;
            var ptInfo = new Jalterel.Core.Project.PaymentTracker.PTInfo(_estData);
            bool updated;
            try
            {
                // Generation exceptions are caught so the queues still move and IsReady returns to
                // true; otherwise the wait loop in ForcePTInfoUpdate would never end.
                ptInfo.GenerateDataIfNecessary(true, out updated);
            }
            catch
            {
            }
            // The IDs that were moved into processing when this pass started are now finished.
            MoveItems(ProcessingIDs, FinishedIDs);
            // The flags are set before the PTInfo setter runs, so a change handler that reads
            // PTInfo gets this copy from GetOrUpdatePTInfo instead of starting another rebuild.
            _ptInfo = ptInfo;
            IsInitialized = true;
            IsReady = true;
            PTInfo = ptInfo;
        }

        private void BwOnComplete(object sender, RunWorkerCompletedEventArgs e)
        {
            // Requests that arrive during a pass stay waiting because UpdatePTInfoBackground does
            // nothing while busy. For example, an ID-less message queues -1, which counts here and
            // triggers one more pass even though MoveItems then drops it.
            if (WaitingIDs.Count > 0)
            {
                UpdatePTInfoBackground();
            }
        }

        private void BwOnDoWork(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            UpdatePTInfo();
        }

        private void UpdatePTInfoBackground()
        {
            if (!_bw.IsBusy)
            {
                // Readers are made to wait rather than receive the copy this pass will replace.
                IsReady = false;
                MoveItems(WaitingIDs, ProcessingIDs);
                _bw.RunWorkerAsync();
            }
        }

        private void HandlePaymentTrackerMessage(PaymentTrackerMessage msg)
        {
            if (Enabled)
            {
                if (PaymentTrackerMessageType.PTInfoManagerUpdate == msg.Type)
                {
                    // A null ID is queued as -1 so it still requests a refresh.
                    WaitingIDs.Enqueue(msg.ID ?? REFRESH_WITHOUT_ID);
                    UpdatePTInfoBackground();
                }
            }
        }

        /// <summary>
        ///     Move items from one queue to another, while discarding all -1 values
        /// </summary>
        private void MoveItems(Queue<int> from, Queue<int> to)
        {
            // For example, from [5, -1, 7] appends 5 then 7 to the target queue and leaves the
            // source queue empty.
            while (from.Count > 0)
            {
                var id = from.Dequeue();
                if (id != REFRESH_WITHOUT_ID)
                {
                    to.Enqueue(id);
                }
            }
        }

        #endregion
    }
}
