/*
 * A single process-wide message hub through which components exchange notifications. Callers raise
 * an event by calling its matching method, which skips the call when nobody subscribed. Project
 * smart list refresh handlers are kept with the dispatcher of the thread that subscribed them.
 * Each handler then runs on its own thread, directly or queued. Two plain Action fields are run
 * through SysAction.RunAction.
 */
using System;
using System.Collections.Generic;
using System.Windows.Threading;
using Core.Busi;
using Core.Data;
using Core.Sys;

namespace Ixrerio.Busi {

    public class JalterelMessage {

        /// <summary>
        /// Public fields, not events: assigning either one replaces any earlier handler, and any
        /// code can invoke or clear it.
        /// </summary>
        public Action PurchaseEstimateAction;
        public Action<int> UpdateEstimatesRemainingAction;

        /// <summary>
        /// Created when the type initializes; the private constructor leaves Instance as the only
        /// way to reach it.
        /// </summary>
        private static readonly JalterelMessage _jalterelMessage = new JalterelMessage();
        /// <summary>
        /// Refresh handlers keyed by an ever-increasing counter, each paired with its subscriber's
        /// dispatcher; the same handler may appear under several keys if added more than once.
        /// </summary>
        private readonly Dictionary<int, Tuple<RefreshProjectSLDelegate, Dispatcher>> _dispatchers = new Dictionary<int, Tuple<RefreshProjectSLDelegate, Dispatcher>>();
        private int _nextDispatcherKey;

        private JalterelMessage() {}

        public static JalterelMessage Instance() {
            return _jalterelMessage;
        }

        public event Action<string, string, bool> UpdateProjectSLEvent;
        public event Action RefreshXactNetEvent;
        public event Action RefreshPriceListEvent;
        public event Action RefreshContactManagerListEvent;
        public event Action RefreshCurrentSmartObjectBoxEvent;
        public event Action SetTitleTextEvent;
        public event Action<string, string> ProjectRenamedEvent;
        public event Action<string, string> ProjectAfterSaveAsEvent;

        public void SetTitleText() {
            // Invoking an event with no subscribers would throw, so each raise method checks for
            // null first.
            if (SetTitleTextEvent != null) {
                SetTitleTextEvent();
            }
        }

        public event Action<bool> ShutDownEvent;

        public void ShutDown(bool restart) {
            if (ShutDownEvent != null) {
                ShutDownEvent(restart);
            }
        }

        public void UpdateProjectSL(string profileCode, string projCode, bool canBeCurrent) {
            if (UpdateProjectSLEvent != null) {
                UpdateProjectSLEvent(profileCode, projCode, canBeCurrent);
            }
        }

        public void RefreshProjectSL() {
            // Passes reason All and a null row list.
            RefreshProjectSL(RefreshPagedDataEventArgs.RefreshReason.All, null);
        }

        /// <summary>
        /// For each pair, if the calling thread owns the dispatcher the handler runs at once;
        /// otherwise BeginInvoke queues it on the subscriber's thread and this method returns
        /// without waiting. A background caller with a UI-thread subscriber therefore gets a queued
        /// call.
        /// </summary>
        public void RefreshProjectSL(RefreshPagedDataEventArgs.RefreshReason reason, [CanBeNull] List<IPagedSmartListRow> relevantRowData) {
            if (_dispatchers != null) {
                foreach (var tuple in _dispatchers.Values) {
                    var handler = tuple.Item1;
                    var dispatcher = tuple.Item2;
                    if (handler != null && dispatcher != null) {
                        if (dispatcher.CheckAccess()) {
                            handler(reason, relevantRowData);
                        } else {
                            dispatcher.BeginInvoke(handler, reason, relevantRowData);
                        }
                    }
                }
            }
        }
        public delegate void RefreshProjectSLDelegate(RefreshPagedDataEventArgs.RefreshReason reason, [CanBeNull] List<IPagedSmartListRow> relevantRowData);

        public event RefreshProjectSLDelegate RefreshProjectSLEvent
        {
            [NotNull]
            add {
                // Dispatcher.CurrentDispatcher belongs to the subscribing thread and is created
                // for it if that thread has none yet.
                _dispatchers.Add(_nextDispatcherKey++, new Tuple<RefreshProjectSLDelegate, Dispatcher>(value, Dispatcher.CurrentDispatcher));
            }
            remove {
                // Removes only the first entry with this handler whose dispatcher belongs to the
                // calling thread, so a copy added from another thread stays. The break stops
                // enumeration right after Remove, since continuing over a changed dictionary would
                // throw.
                if (value != null) {
                    foreach (var item in _dispatchers) {
                        if ((item.Value.Item1 == value) && item.Value.Item2.CheckAccess()) {
                            _dispatchers.Remove(item.Key);
                            break;
                        }
                    }
                }
            }
        }

        public void RefreshXactNet() {
            if (RefreshXactNetEvent != null) {
                RefreshXactNetEvent();
            }
        }

        public void RefreshCurrentSmartObjectBox() {
            if (RefreshCurrentSmartObjectBoxEvent != null) {
                RefreshCurrentSmartObjectBoxEvent();
            }
        }

        public void RefreshPriceList() {
            if (RefreshPriceListEvent != null) {
                RefreshPriceListEvent();
            }
        }

        public void RefreshContactManagerList() {
            if (RefreshContactManagerListEvent != null) {
                RefreshContactManagerListEvent();
            }
        }
        
        public void PurchaseEstimate() {
            SysAction.RunAction(PurchaseEstimateAction);
        }

        public void UpdateEstimatesRemaining(int num) {
            SysAction.RunAction(UpdateEstimatesRemainingAction,num);
        }
        
        public void ProjectRenamed(string oldProjectName, string newProjectName) {
            if (ProjectRenamedEvent != null) {
                ProjectRenamedEvent(oldProjectName, newProjectName);
            }
        }

        public void ProjectAfterSaveAs(string oldProjectName, string newProjectName) {
            if (ProjectAfterSaveAsEvent != null) {
                ProjectAfterSaveAsEvent(oldProjectName, newProjectName);
            }
        }
    }

}
