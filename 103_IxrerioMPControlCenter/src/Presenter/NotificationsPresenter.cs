/*
 * Keeps the control-center notification list in step with a local notification table and a remote
 * server, and raises slide-in popups for new entries. One timer downloads remote notifications
 * into the table under a one-slot semaphore, then rereads the New records and converts them to
 * NotificationItem objects. Records that should not show in history go to background migration
 * handling, type-2001 records may queue project syncs, and the rest are merged, deduplicated and
 * sorted into the observable collection on the UI dispatcher. A second timer runs a background
 * update check whose DesktopUpdateMessage comes back through the messenger hub and adds a single
 * program-update item. Dismiss and action paths write the new status to the table, remove the item
 * from the collection and forward the change to the history presenter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Core.Busi;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.Windows;
using Shared;
using Shared.Data;
using Shared.IoC;
using Shared.Networking;
using Shared.Networking.Errors;
using TinyMessenger;
using Jalterel.Core.Project;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.ControlCenter.Menu;
using Ixrerio.MP.Proj;
using Ixrerio.MP.Proj.Model;
using Shared.Models;
using Shared.Networking.Message;
using Shared.Notifications;
using Shared.Project;
using ApplicationRegionEnum = Core.Data.ApplicationRegionEnum;
using InstanceSettings = Ixrerio.MP.Global.Model.InstanceSettings;

namespace Ixrerio.MP.ControlCenter.Presenter
{
    public class NotificationsPresenter:PresenterBase
    {
        /// <summary>
        /// Set when DownloadUpdates starts a check and cleared in the worker's finally block, so a
        /// second version-check tick returns early instead of starting an overlapping check.
        /// </summary>
        private bool _checkingForUpdates; // false

        /// <summary>
        /// Static and volatile because it is written on background threads and read by every
        /// instance. HandleUpdateMessage sets it after adding an update item.
        /// RefreshNotificationUiAsync then refreshes even when the count is unchanged, and
        /// ShowNotificationSlideIn filters the next batch of slide-ins.
        /// </summary>
        private static volatile bool _addedUpdateNotification; // false

        private bool _isOpen = false;
        public bool IsOpen
        {
            get
            {
                return _isOpen;
            }

            set
            {
                _isOpen = value;
                // Opening the panel refreshes each item's action visibilities so the shown times
                // are current. Closing only raises the change notification.
                if (_isOpen)
                {
                    // Make all notification times be correct
                    foreach (var item in this.NotificationItems)
                    {
                        item.RefreshActionVisibilities();
                    }
                }
                OnChange(() => this.IsOpen);
            }
        }

        private bool _isMuted = false;
        public bool IsMuted
        {
            get
            {
                return _isMuted;
            }

            set
            {
                _isMuted = value;
                OnChange(() => this.IsMuted);
            }
        }

        public string NotificationCountToDisplay
        {
            get
            {
                var currentCount = 0;
                lock (this.NotificationItems)
                {
                    // The count is read under the same lock that the writers take on the
                    // collection.
                    currentCount = this.NotificationItems.Count >= 0 ? this.NotificationItems.Count : 0;
                }

                // We only display up to 99 notifications, otherwise it looks weird in the app
                if (currentCount >= 100) { return "99+"; }
                // For example, 100 or more items display as "99+", 99 displays as "99" and an
                // empty list as "0".
                return currentCount.ToString();
            }
        }

        public bool HasNotifications
        {
            get
            {
                bool hasNotifications;
                lock (this.NotificationItems)
                {
                    hasNotifications = this.NotificationItems.Count > 0;
                }

                return hasNotifications;
            }
        }

        /// <summary>
        /// The view binds to this collection. Changes are made on the dispatcher thread, and
        /// readers and writers lock on the collection itself. Suppressing notifications lets a
        /// batch of adds or a re-sort raise one change instead of one per item.
        /// </summary>
        public BatchObservableCollection<NotificationItem> NotificationItems { get; } = new BatchObservableCollection<NotificationItem>();
        
        public ICommand HistoryButtonClick { get; private set; }
        public ICommand DismissAll { get; set; }
        public ICommand ToggleMuteNotifications { get; set; }
        public ControlCenterMenu.RestartJalterelDelegate RestartJalterelHandler { get; set; }

        /// <summary>
        /// One slot, so only one caller touches the notification table at a time. The timer paths
        /// use WaitOne(0) and skip the whole cycle when the table is busy. Dismiss and action paths
        /// block until the slot is free.
        /// </summary>
        private readonly Semaphore _accessTable = new Semaphore(1, 1);
        private readonly NotificationModel _model;
        private readonly System.Timers.Timer _checkVersionTimer;
       
        /// <summary>
        /// Static, so constructing a second presenter replaces the timer that the first instance's
        /// handlers refer to.
        /// </summary>
        private static System.Timers.Timer _updateTimer;
        private readonly Dispatcher _dispatcher;
        private BackgroundWorker _updateWorker;
        private DesktopUpdateModel _updateModel;
        private string _updateNotesUrl;
        private const int MillisecondsBetweenNotificationUpdateCalls = 60000; // 60 seconds
        private const int TimeBetweenVersionChecks = 21600000; // 6 hours, in milliseconds
        /// <summary>
        /// Used as the retry interval when the machine is offline or the version query returns
        /// null, so the check runs again a minute later instead of after six hours.
        /// </summary>
        private const int InitialTimeBetweenVersionChecks = 60000; // 1 minutes, in milliseconds

        private readonly TinyMessageSubscriptionToken _handleDesktopUpdateMessage;
        /// <summary>
        /// Keys of update items already shown as slide-ins, so each update notification pops up at
        /// most once for this presenter.
        /// </summary>
        private readonly List<NotificationKey> _updatesShown = new List<NotificationKey>();

        /// <summary>
        /// Set by the view. It receives the item to show, true when sound is allowed (not muted),
        /// and an optional click action.
        /// </summary>
        public Action<NotificationItem, bool, Action> ShowNotificationSlideInEvent;

        [NotNull]
        private readonly NotificationsHistoryPresenter _historyPresenter;
        [NotNull]
        private readonly Action _viewHistory;

        /// <summary>
        /// Must be constructed on the UI thread: the dispatcher captured here is the one that every
        /// collection change is posted to. Both timers start at once with a 60-second interval. The
        /// history presenter's OnActioned is routed to ActionNotificationAsync, so completing an
        /// item there also removes it here.
        /// </summary>
        public NotificationsPresenter(NotificationModel model, [NotNull]NotificationsHistoryPresenter historyPresenter, Action viewHistory)
        {
            this._dispatcher = Dispatcher.CurrentDispatcher;
            this._model = model;
            _updateTimer = new System.Timers.Timer(MillisecondsBetweenNotificationUpdateCalls);
            _updateTimer.Elapsed += HandleUpdateTimerTick;
            _updateTimer.Start();
            // Starts at one minute. DownloadUpdates later stretches it to six hours after a
            // download with no failures, or sets it back to one minute when offline or when the
            // query returns nothing.
            this._checkVersionTimer = new System.Timers.Timer(MillisecondsBetweenNotificationUpdateCalls)
            {
                AutoReset = true
            };
            this._checkVersionTimer.Elapsed += this.HandleCheckVersionTimerTick;
            this._checkVersionTimer.Start();

            this._historyPresenter = historyPresenter;
            if (_historyPresenter != null)
            {
                _historyPresenter.OnActioned += this.ActionNotificationAsync;
            }
            this._viewHistory = viewHistory;

            this.HistoryButtonClick = new RelayCommand(this.HistoryButtonClickHandler);
            this.DismissAll = new RelayCommand(this.DismissAllNotificationsAsync);
            this.ToggleMuteNotifications = new RelayCommand(this.ToggleMuteNotificationHandler);
            ITinyMessengerHub messageHub = IoCContainer.Instance.Resolve<ITinyMessengerHub>();
            this._handleDesktopUpdateMessage = messageHub.Subscribe<DesktopUpdateMessage>(this.HandleUpdateMessage);
        }

        /// <summary>
        /// Unknown, NorthAmerica and Australia share one help URL and Europe has its own. Any other
        /// region falls through the switch to the same URL as the first group.
        /// </summary>
        private string GetDefaultInstallUrl()
        {
            var applicationRegion = ApplicationRegion.GetApplicationRegion();
            switch (applicationRegion)
            {
                case ApplicationRegionEnum.Unknown:
                case ApplicationRegionEnum.NorthAmerica:
                case ApplicationRegionEnum.Australia:
                {
                    return "http://help.example/app/answers/detail/a_id/3683";
                }
                case ApplicationRegionEnum.Europe:
                {
                    return "http://help-eu.example/app/answers/detail/a_id/299";
                }
            }
            return "http://help.example/app/answers/detail/a_id/3683";
        }

        /// <summary>
        /// Runs on a thread-pool thread. GetNotificationsAsync stops this timer while it works and
        /// restarts it afterwards, so ticks do not pile up behind a slow download.
        /// </summary>
        private void HandleUpdateTimerTick(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            _updateTimer.Interval = MillisecondsBetweenNotificationUpdateCalls;
            this.GetNotificationsAsync();
        }

        /// <summary>
        /// Runs on a thread-pool thread. DownloadUpdates itself decides whether a check may start.
        /// </summary>
        private void HandleCheckVersionTimerTick(object sender, ElapsedEventArgs elapsedEventArgs)
        {
	        DownloadUpdates();
		}

        /// <summary>
        /// Splits the batch into update and non-update items. Update items are shown once each,
        /// tracked by key in _updatesShown. A single non-update item gets its own slide-in, several
        /// are folded into one summary slide-in, and the last new update item gets a separate
        /// slide-in.
        /// </summary>
        private void ShowNotificationSlideIn(List<NotificationItem> newItems)
        {
            var newUpdateItems = newItems.Where(i => i.IsUpdateItem && !_updatesShown.Any(i.KeysMatch)).ToList();
            _updatesShown.AddRange(newUpdateItems.Select(i => i.ToNotificationKey()));
            var nonUpdateItems = newItems.Where(i => !i.IsUpdateItem).ToList();

            // If we just added an update notification in AddNotifications we don't want to show it again.
            if (_addedUpdateNotification)
            {
                // The flag is cleared only if a view has attached a slide-in handler, so it
                // survives until something can show popups. Non-update items whose key differs
                // from every key the model still lists as new are dropped. For example, if
                // NewNotifications is empty, every non-update item is removed.
                _addedUpdateNotification = this.ShowNotificationSlideInEvent == null;
                nonUpdateItems.RemoveAll(other =>
                {
                    var otherKey = other.ToNotificationKey();
                    return _model.NewNotifications.All(newKey => otherKey.IsDifferent(newKey));
                });
            }
            if (nonUpdateItems.Count == 1)
            {
                // With exactly one item the index is 0. A new NotificationItem is built from it
                // for the slide-in.
                var slideInItem = new NotificationItem(nonUpdateItems[nonUpdateItems.Count -1]);
                this.ShowNotificationSlideInEvent?.Invoke(slideInItem, !this.IsMuted, HistoryButtonClickHandler);
            }
            else if (nonUpdateItems.Count > 1)
            {
                // For example, three new items give one summary whose text comes from
                // NEW_MESSAGES(3), dated from the first item. Its main action opens the history,
                // so no separate click action is passed.
                var slideInItem = new NotificationItem(false, string.Empty, new InstanceMessage { Summary = RS.NEW_MESSAGES(nonUpdateItems.Count) }, nonUpdateItems[0].DateTime, i => { HistoryButtonClickHandler(); }, NotificationItem.DefaultMainAction, new NotificationAction[0], NotificationStatus.New);
                slideInItem.NumOfNotificationsToRepresent = nonUpdateItems.Count;
                this.ShowNotificationSlideInEvent?.Invoke(slideInItem, !this.IsMuted, null);
            }
            
            if (newUpdateItems.Count > 0)
            {
                // When several new update items arrive together, only the last one in the list is
                // shown.
                var newItem = newUpdateItems[newUpdateItems.Count - 1];

                if (newItem.MessageDetails is ProgramUpdateMessage programUpdateMessage)
                {
                    // An empty URL is filled with the most recent release-notes URL, or the region
                    // default when none has been recorded yet.
                    if (programUpdateMessage.Url.IsNullOrEmpty())
                    {
                        programUpdateMessage.Url = _updateNotesUrl ?? GetDefaultInstallUrl();
                    }
                }

                this.ShowNotificationSlideInEvent?.Invoke(new NotificationItem(newItem), !this.IsMuted, HistoryButtonClickHandler);
            }
        }

        private void AddNotificationsSorted(List<NotificationItem> newItems)
        {
            // Posted asynchronously to the dispatcher, so the items appear after this method
            // returns. Callers that read the collection straight afterwards may not see them yet.
            _dispatcher.BeginInvoke((Action)(() =>
            {
                lock (NotificationItems)
                {
                    NotificationItems.SuppressNotifications();
                    foreach (NotificationItem item in newItems)
                    {
                        if (item.IsUpdateItem)
                        {
                            // We only allow one update notification in the control center.
                            if (NotificationItems.Any(i=>i.IsUpdateItem))
                            {
                                continue;
                            }
                        }

                        // Do not add an item that has already been added
                        if (!NotificationItems.Any(i => item.KeysMatch(i)))
                        {
                            NotificationItems.Add(item);
                        }
                    }

                    // Sort items whenever new ones are added
                    SortNotifications();
                    NotificationItems.StopSuppressingNotifications();
                }
            }));
        }

        /// <summary>
        /// Rebuilds the collection in sorted order inside one suppressed batch.
        /// AddNotificationsSorted calls this while already holding the lock, which Monitor allows
        /// on the same thread.
        /// </summary>
        private void SortNotifications()
        {
            lock (NotificationItems)
            {
                // Sort current collection
                var items = NotificationItems.ToList();
                items.Sort(CompareNotificationItems);

                // Clear out current collection and add sorted items back
                this.NotificationItems.SuppressNotifications();
                this.NotificationItems.Clear();
                items.ForEach(item =>
                {
                    this.NotificationItems.Add(item);
                });

                this.NotificationItems.StopSuppressingNotifications();
            }
        }

        /// <summary>
        /// Orders the list. When the types differ, a SmartObject item that is not a history item
        /// comes first. Otherwise items are newest first, then by Title descending, then by Message
        /// descending. For example, with a at 10:00 and b at 11:00, DateTime.Compare(b, a) is 1, so
        /// a sorts after b.
        /// </summary>
        internal static int CompareNotificationItems(NotificationItem a, NotificationItem b) {

            if(a.Type != b.Type)
            {
                if(!a.IsHistoryItem && a.Type == NotificationType.SmartObject)
                {
                    return -1;
                }
                if(!b.IsHistoryItem && b.Type == NotificationType.SmartObject)
                {
                    return 1;
                }
            }

            int result = DateTime.Compare(b.DateTime, a.DateTime);
            if (result == 0)
            {
                if (b.Title != a.Title)
                {
                    return b.Title.CompareTo(a.Title);
                }
                return b.Message.CompareTo(a.Message);
            }


            return result;
        }

        /// <summary>
        /// Looks up each key the model lists as new and keeps records whose Type is 2001. They are
        /// converted with the same dismiss and action callbacks as the main list. Returns whether
        /// any were found.
        /// </summary>
        private bool GetNewSmartObjectNotificationsSinceLastCheck(out List<NotificationItem> smartObjectNotifications)
        {
            var newSmartObjNotifications = new List<NotificationRecord>();
            smartObjectNotifications = new List<NotificationItem>();
            foreach (var key in _model.NewNotifications)
            {
                var record = _model.GetRecord(key.ID);
                if (record.Type == 2001)
                {
                    newSmartObjNotifications.Add(record);
                }
            }
            smartObjectNotifications = IoCContainer.Instance.Resolve<NotificationPresenterConverter>().ConvertToNotificationItemList(newSmartObjNotifications, item => DismissNotificationAsync(item), item => ActionNotificationAsync(item), false);
            return smartObjectNotifications.Any();
        }

        private async Task RefreshNotificationUiAsync()
        {
            // Does not wait. If a download or dismissal holds the table, this refresh is skipped
            // and the next timer tick tries again.
            if (this._accessTable.WaitOne(0) )
            {
                // Query the SQLite database for messages
                List<NotificationRecord> notifications = this._model.GetRecords(NotificationStatus.New);
                // Released right after the read, so the conversion and UI work below do not hold
                // up other users of the table.
                _accessTable.Release();

                int currentCount;
                lock (NotificationItems)
                {
                    currentCount = NotificationItems.Count;
                }

                // Convert messages from SQLite into Notification Item models
                var allNotifications = IoCContainer.Instance.Resolve<NotificationPresenterConverter>().ConvertToNotificationItemList(notifications, item => DismissNotificationAsync(item), item => ActionNotificationAsync(item), false);
                if (GetNewSmartObjectNotificationsSinceLastCheck(out List<NotificationItem> smartObjectNotifications))
                {
                    // Each handled notification is taken out of the model's new list, so it is not
                    // processed again on the next refresh.
                    HandleSmartObjectNotifications(smartObjectNotifications);
                }
                // Items that should not appear in history are treated as background work and
                // deleted from the table during processing. They are excluded from the visible
                // list below.
                var backgroundNotifications = allNotifications.Where(item => item != null && !item.ShouldShowInHistory).ToList();
                if (backgroundNotifications.Count > 0)
                {
                    await ProcessMigrationNotificationsAsync(backgroundNotifications);
                }
                var notificationItems = allNotifications.Where(item => !backgroundNotifications.Contains(item)).ToList();

                var newNotificationItemCount = notificationItems.Count;

                // Update the observable collection, if something changed
                if (currentCount != newNotificationItemCount || _addedUpdateNotification || _historyPresenter.NotificationItems.Count == 0)
                {
                    List<NotificationItem> items;
                    lock (NotificationItems)
                    {
                        // Only items whose key is not already in the collection are passed on, so
                        // slide-ins are raised for genuinely new entries.
                        items = notificationItems.Where(item => NotificationItems.All(i => !i.KeysMatch(item))).ToList();
                    }

                    AddNotificationsSorted(items);
                    ShowNotificationSlideIn(items);
                    UpdateDependentBindings();
                    _historyPresenter.RefreshNotifications();
                }
            }
        }

        /// <summary>
        /// Collects project IDs from the estimates returned through the callback. Each notification
        /// is removed from the model's new list, and a project sync is queued only when the project
        /// is not locked and its GUID is among those IDs.
        /// </summary>
        private void HandleSmartObjectNotifications(List<NotificationItem> smartObjectNotifications)
        {
            List<string> projectIds = new List<string>();
            EstData.GetEstimatesAsync(GlobalXm8StateWrapper.Xm8State, null, items =>
            {
                foreach (var item in items)
                {
                    projectIds.Add(item.ProjectID);
                }
            });

            // If the resolved service is not a DesktopLockedProjects, the cast yields null and the
            // lock check is skipped.
            var _lockedProjects = IoCContainer.Instance.Resolve<ILockedProjects>() as DesktopLockedProjects;
            foreach (var notification in smartObjectNotifications)
            {
                RemoveNotificationFromNewNotifications(notification);
                if (_lockedProjects == null || !_lockedProjects.IsLocked(notification.ProjectGuid))
                {
                    if (projectIds.Contains(notification.ProjectGuid))
                    {
                        Ixrerio.MP.Proj.Queue.EstimateQueue.EnqueueSyncProjectTask(notification.ProjectGuid);
                    }
                }
            }
        }

        private void RemoveNotificationFromNewNotifications(NotificationItem notificationItem)
        {
            // Matches on ID alone and removes only the first matching key.
            var oldNotification = _model.NewNotifications.FirstOrDefault(item => item.ID == notificationItem.ID);
            if (oldNotification != null)
            {
                _model.NewNotifications.Remove(oldNotification);
            }
        }

        private void DownloadUpdates()
        {
            // Skips the check if one is running, the worker is busy, or there is no preferred
            // connection.
            if (_checkingForUpdates || (_updateWorker != null && _updateWorker.IsBusy) || !InternetConnection.Current.HasPreferredConnection)
            {
	            // This is only the offline case, with nothing running. The interval drops to one
	            // minute so the check retries soon after the connection returns.
	            if (!_checkingForUpdates && !(_updateWorker != null && _updateWorker.IsBusy))
	            {
		            _checkVersionTimer.Interval = InitialTimeBetweenVersionChecks;
	            }
                return;
            }

            _checkingForUpdates = true;
            _updateWorker = new BackgroundWorker();
            // The handler is an async lambda, so the worker's DoWork returns at the first await.
            // _checkingForUpdates, reset in the finally block, is what covers the rest of the
            // check.
            _updateWorker.DoWork += async (s, e) =>
            {
                try
                {
                    // Created lazily and reused across checks. HandleUpdateMessage also reads
                    // release-notes and version details from it.
                    if (_updateModel == null)
                    {
                        _updateModel = new DesktopUpdateModel(DeviceSettings.Instance);
                    }

                    // Query the remote server for update information
                    List<VersionInformation> updateVersions = await _updateModel.GetAvailableVersions();
                    if (updateVersions == null)
                    {
                        // A null result counts as a failed query, so the check is retried in one
                        // minute.
                        _checkVersionTimer.Interval = InitialTimeBetweenVersionChecks;
                        return;
                    }

                    var downloadUpdateResult = await _updateModel.DownloadUpdateAsync(updateVersions, true);
                    // If download was OK update timer for the next download
                    if (!downloadUpdateResult.HasFailedDownloads)
                    {
                        // Six hours only when nothing failed to download. After a partial failure
                        // the interval is left as it was.
                        _checkVersionTimer.Interval = TimeBetweenVersionChecks;
                    }

                    var messengerHub = IoCContainer.Instance.Resolve<ITinyMessengerHub>();
                    // This instance's own subscription, HandleUpdateMessage, receives the
                    // published message and decides whether to show an update notification.
                    messengerHub.Publish(new DesktopUpdateMessage(this, downloadUpdateResult, updateVersions));

                    if (_updateModel.MandatoryUpdate)
                    {
                        // A mandatory update signs the user out, then broadcasts deauthentication
                        // so other parts of the app react.
                        var signOutModel = new SignOutModel(DeviceSettings.Instance);
                        await signOutModel.SignOut();

                        messengerHub.PublishAsync(new ServerDeauthenticationMessage(this));
                    }
                }
                finally
                {
                    _checkingForUpdates = false;
                }
            };
            _updateWorker.RunWorkerAsync();
        }

        private void HandleUpdateMessage(DesktopUpdateMessage message)
        {
            //Show notification only if update file has been downloaded and that did not happen in this check
            if (message.DownloadUpdateResult is DownloadUpdateResult downloadResult && downloadResult.DownloadedSomething)
            {
                // The notification is added only when every listed version's patch file is present
                // locally.
                if (message.UpdateVersions is List<VersionInformation> updateVersions && this.AreAllAvailableUpdatesDownloaded(updateVersions))
                {
                    var notificationItem = new NotificationItem(true, "Program_Update", new ProgramUpdateMessage
                    {
                        Summary = RS.NOTIFICATION_PROGRAM_UPDATE_MESSAGE,
                        Title = RS.NOTIFICATION_PROGRAM_UPDATE_TITLE,
                        Url = this._updateModel.ReleaseNotesUrl ?? GetDefaultInstallUrl(),
                        Version = this._updateModel.LatestVersionJustDownloaded
                    }, DateTime.Now);

                    // Recorded so that later update slide-ins with an empty URL can reuse it.
                    _updateNotesUrl = this._updateModel.ReleaseNotesUrl ?? GetDefaultInstallUrl();
                    AddNotificationsSorted(new List<NotificationItem>() { notificationItem });
                    ShowNotificationSlideIn(new List<NotificationItem>() { notificationItem });
                    UpdateDependentBindings();
                    _historyPresenter.RefreshNotifications();

                    // Set after ShowNotificationSlideIn, so this item's own slide-in is not
                    // filtered. The next refresh then runs even if the count has not changed.
                    _addedUpdateNotification = true;
                }
            }
        }

        /// <summary>
        /// For each version, takes the directory of its local URL and appends TargetVersion plus
        /// ".msp". For example, a directory D and target version 5.2 give D\5.2.msp. Returns false
        /// for a missing model, an empty list, any missing file or any exception.
        /// </summary>
        private bool AreAllAvailableUpdatesDownloaded(List<VersionInformation> updateVersions)
        {
            try
            {
                bool result = false;
                if (this._updateModel != null && updateVersions.Any())
                {
                    bool updateFailedWithFileCheck = false;
                    foreach (var versionInformation in updateVersions)
                    {
                        //Check if file for this version exists locally
                        if (!File.Exists(Path.Combine(Path.GetDirectoryName(this._updateModel.GetLocalUrl(versionInformation)) ?? "", $"{versionInformation.TargetVersion}.msp")))
                        {
                            updateFailedWithFileCheck = true;
                            break;
                        }
                    }
                    result = !updateFailedWithFileCheck;
                }
                return result;
            }
            catch
            {
                return false;
            }
        }

        private void ToggleMuteNotificationHandler()
        {
            this.IsMuted = !this.IsMuted;
        }

        private bool IsOldUpdateNotification(NotificationKey key)
        {
            // True only for a displayed update item whose version compares lower than the running
            // application's version.
            var notification = NotificationItems.FirstOrDefault(i => i.KeysMatch(key));
            if (notification == null || !notification.IsUpdateItem)
            {
                return false;
            }
            if (notification.MessageDetails is ProgramUpdateMessage programUpdateMessage)
            {
                return VersionData.CompareVersionsAndRevisions(programUpdateMessage.Version, ApplicationData.Version) < 0;
            }
            return false;
        }

        /// <summary>
        /// Runs on a background worker that blocks until the table is free, unlike the timer paths.
        /// It snapshots the keys of user-dismissible items, queues their removal from the UI and
        /// history, then dismisses in the table. Items that cannot be dismissed stay in the list.
        /// </summary>
        private void DismissAllNotificationsAsync()
        {
            var worker = new BackgroundWorker();
            worker.DoWork += (s, e) =>
            {
                // The worker should wait until the mutex is available before continuing.
                this._accessTable.WaitOne();
                List<NotificationKey> deletedKeys;
                lock (NotificationItems)
                {
                    deletedKeys = NotificationItems.Where(i => i.CanUserDismiss).Select(i => i.ToNotificationKey()).ToList(); 
                }

                RemoveNotifications(deletedKeys);
                // Dismiss previous notifications (that are current in the database)
                this._model.DismissAllNotifications();

                // Release the notification table semaphore.
                this._accessTable.Release();
            };

            worker.RunWorkerAsync();
        }

        private void HistoryButtonClickHandler()
        {
            // Closes the panel before opening the history view.
            this.IsOpen = false;
            this._viewHistory?.Invoke();
        }

        /// <summary>
        /// Runs synchronously despite its name. The bindings update is still posted to the
        /// dispatcher.
        /// </summary>
        private void DismissNotificationAsync(NotificationItem item)
        {

            DismissNotificationContinued(item);
            // Send a message on the main thread to update the notification icon
            UpdateDependentBindings();
        }

        private void DismissNotificationContinued(NotificationItem item)
        {
            // Remove notification from the Notification History
            if (item.State != NotificationStatus.Complete && item.State != NotificationStatus.Dismissed)
            {
                item.State = NotificationStatus.Dismissed;
                this.RemoveNotification(item);


                // Update the database
                this.DismissNotificationInTable(item.ToNotificationKey());
                UpdateItemInHistory(item);
            }

            // Closes any open slide-in for this item, whether or not its state changed above.
            item.CloseSlideIn?.Invoke();
        }

        private void DismissNotificationInTable(NotificationKey key)
        {
            // Blocks until the table is free, so a dismissal is not lost while a download holds
            // the semaphore.
            this._accessTable.WaitOne();
            this._model.ChangeNotificationStatus(key, NotificationStatus.Dismissed);
            this._accessTable.Release();
        }

        /// <summary>
        /// Also wired to the history presenter's OnActioned. History items only have their state
        /// forwarded to the history. Live items are also removed from the list and marked Complete
        /// in the table.
        /// </summary>
        private void ActionNotificationAsync(NotificationItem item)
        {
            item.State = NotificationStatus.Complete;
            if (!item.IsHistoryItem)
            {
                this.RemoveNotification(item);
                this._accessTable.WaitOne();
                this._model.ChangeNotificationStatus(item.ToNotificationKey(), NotificationStatus.Complete);
                this._accessTable.Release();
                UpdateDependentBindings();
            }
            UpdateItemInHistory(item);
        }

        private void UpdateItemInHistory(NotificationItem item)
        {
            this._historyPresenter.UpdateItem(item);
        }

        private void UpdateItemsInHistory(List<NotificationKey> items)
        {
            this._historyPresenter.UpdateItems(items);
        }

        private void UpdateDependentBindings()
        {
            // Both properties are computed from the collection and have no backing fields. Their
            // change notifications are raised on the dispatcher after pending collection edits
            // that were queued earlier.
            this._dispatcher.BeginInvoke((Action)(() =>
            {
                OnChange(() => this.NotificationCountToDisplay);
                OnChange(() => this.HasNotifications);
            }));
        }

        private void RemoveNotification(NotificationItem item)
        {
            lock (NotificationItems)
            {
                // The lock is held only while the removal is queued. The removal itself runs later
                // on the dispatcher thread.
                this._dispatcher.BeginInvoke((Action)(() =>
                {
                    // Remove item only if it is present in the notification list
                    this.NotificationItems.Remove(NotificationItems.FirstOrDefault(i => i.KeysMatch(item)));
                }));
            }

            UpdateDependentBindings();
        }

        private void RemoveNotifications(List<NotificationKey> keys)
        {
            // Uses the application's dispatcher rather than the captured one. The history and
            // bindings updates run after the removals, in the same callback.
            Application.Current.Dispatcher.BeginInvoke((Action)(() =>
            {
                lock (NotificationItems)
                {
                    foreach (var key in keys)
                    {
                        this.NotificationItems.Remove(NotificationItems.FirstOrDefault(i=>i.KeysMatch(key)));
                    }
                }
                UpdateItemsInHistory(keys);
                UpdateDependentBindings();
            }));
        }

        private async Task ProcessMigrationNotificationsAsync(List<NotificationItem> items)
        {
            // Processed one at a time, each awaited before the next starts.
            foreach (var item in items)
            {
                await ProcessSingleMigrationNotificationAsync(item);
            }
        }

        private async Task ProcessSingleMigrationNotificationAsync(NotificationItem item)
        {
            ((ICoreState)GlobalXm8StateWrapper.Xm8State).CoreTables.Notifications.Delete(new List<NotificationKey> { new NotificationKey { Local = true, ID = item.ID } });
            if ("Project Migrated Locally".Equals(item.Title))
            {
                await ProcessMigratedLocallyNotification(item);
            }
        }

        private static async Task ProcessMigratedLocallyNotification(NotificationItem item)
        {
            // The item's Message carries the profile passed to the sync calls.
            var profile = item.Message;
            if (!InstanceSettings.Instance.IsProfileSynced(profile))
            {
                var syncButtonPresenter = SyncButtonPresenter.Instance;
                // Waits at most 12 polls of 5 seconds, 60 seconds in all, for a running sync to
                // finish, blocking the thread with Thread.Sleep. It then starts its own sync
                // either way.
                var count = 12;
                while (syncButtonPresenter.SyncState.State == SyncButtonStateEnum.Syncing && count > 0)
                {
                    Thread.Sleep(new TimeSpan(0, 0, 5));
                    count--;
                }
                syncButtonPresenter.StartSyncing(SyncSource.ProfileSync);
                var result = await new ProfileSyncHelper(GlobalXm8StateWrapper.Xm8State, null).SyncProfileAsync(profile, null, null, null);
                syncButtonPresenter.StopSyncing(SyncSource.ProfileSync);
                // The profile is recorded as synced only on Success, so after a failure a later
                // notification for the same profile syncs again.
                if (result == Shared.SyncData.ProfileSyncTask.ProfileSyncResult.Success)
                {
                    InstanceSettings.Instance.AddProfilesSynced(new List<string> { profile });
                }
            }
        }

        public void DisplayFinishedMigratingNotification(Action<NotificationItem> dismissAction)
        {
            // A fresh GUID key makes each call produce a distinct item, so the deduplication in
            // AddNotificationsSorted never drops it.
            var notificationItem = new NotificationItem(true, Guid.NewGuid().ToString(), new FendanexMessage()
            {
                Title = RS.JALTEREL_DATA_MIGRATION,
                Summary = RS.DATA_MIGRATION_IS_COMPLETE,
                From = "Data Migration Tool"
            }, DateTime.Now, dismissAction, NotificationItem.DefaultMainAction, new NotificationAction[0]);

            var newList = new List<NotificationItem>() { notificationItem };
            AddNotificationsSorted(newList);
            ShowNotificationSlideIn(newList);
        }

        public void Dispose()
        {
            // Unhooks the history callback, both timer handlers and the messenger subscription.
            _historyPresenter.OnActioned -= ActionNotificationAsync;

            _updateTimer.Elapsed -= HandleUpdateTimerTick;
            _checkVersionTimer.Elapsed -= HandleCheckVersionTimerTick;
            _handleDesktopUpdateMessage?.Dispose();
        }

        // The following method uses all three links in the model:
        //   SQLite->NotificationRecord->NotificationMessage->NotificationItem
        public async void GetNotificationsAsync() // Called every MillisecondsBetweenNotificationUpdateCalls by the update timer
        {
            // Only try to update notifications when the table-accessing semaphore is free
            if (this._accessTable.WaitOne(0))
            {
                // Reached only when the semaphore was acquired. Ticks that find the table busy
                // leave the timer running.
                _updateTimer?.Stop(); // Suspend updates in the background while updating
                try
                {
                    // Query the remote server for messages and add them to the database table
                    await this._model.DownloadRemoteNotificationsAsync();
                }
                catch (NetworkTaskException) { }
                // NetworkTaskException is swallowed, so a failed download still reaches the
                // semaphore release, the refresh and the timer restart.
                this._accessTable.Release();
                
                // Called after the release because RefreshNotificationUiAsync takes the semaphore
                // itself with WaitOne(0). Still holding it here would make the refresh skip.
                await RefreshNotificationUiAsync();
                // Restarted only after the whole cycle, so the next tick comes a full interval
                // after this one finishes.
                _updateTimer?.Start(); // Resume updates in the background
            }
        }
    }
}
