/*
 * Runs the login-time sync screen. It downloads global data as eight counted steps, then hands off
 * to the profile-sync delegate, and maps each step's fraction onto one 0–100 radial progress
 * value. The global and profile downloads share the counters `_finishedSituations` and
 * `_finishedProfiles` and the cached Increment, so each download sets NumProfiles and
 * NumSituations before any progress is reported. When a step returns NoInternet or NoProfileFound,
 * ShouldRetry waits in WaitForConnectionHandler. That method polls the connection and the Retry
 * and Close commands, and can fall back to a dialog. A StopProcessMessage from the messenger hub
 * sets a flag that the global sequence checks between steps, and separate entry points cover a
 * forced-update download and instance creation.
 */
using CSharpAnalytics.Activities;
using Shared;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Input;
using TinyMessenger;
using Core.Analytics.Windows;
using Core.Analytics.Windows.AnalyticsLogging;
using Core.Analytics.Windows.AnalyticsLogging.FeatureLogging;
using Core.Analytics.Windows.AnalyticsString;
using Core.Analytics.Windows.AnalyticsString.Login;
using Core.Busi;
using Core.Data;
using Core.MP.Presenter.UI;
using Core.Sys;
using Core.Sys.Windows;
using Shared.Interfaces;
using Shared.Messages;
using Shared.Networking.Api;
using Shared.SyncData;
using static Shared.SyncData.ProfileSyncTask;
using Shared.Util;
using Shared.Xm8Operations;
using Ixrerio.Busi;
using Ixrerio.Busi.Windows.Sync;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Data.Res;
using Ixrerio.Db.Windows.Tables;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Queue;
using static Ixrerio.Data.NetworkingModels.CloudSyncData;
using Task = System.Threading.Tasks.Task;
using RelayCommand = Core.Sys.Windows.RelayCommand;

namespace Ixrerio.MP.Proj.Presenter.Login
{
    public class SyncProgressPresenter : LoginSubPresenter
    {
        #region Private Fields

        //syncing globaldata control fields
        private bool _isDownloadingUpdate;
        /// <summary>
        /// Set while WaitForConnectionHandler waits, so the view can offer Retry; it is cleared by
        /// both commands and when the wait ends.
        /// </summary>
        private bool _showRetry;
        /// <summary>
        /// Set by RetryCommand or by a detected connection; WaitForConnectionHandler polls it to
        /// end its wait early.
        /// </summary>
        private bool _attemptRetry;
        /// <summary>
        /// Set by CloseCommand; once set, WaitForConnectionHandler returns false instead of
        /// retrying.
        /// </summary>
        private bool _shouldClose;
        /// <summary>
        /// Set by ShouldRetry when a retry follows a wait; the next DownloadGlobalDataProgress call
        /// consumes it to rebase the bar on the value reached so far.
        /// </summary>
        private bool _isRetrying;
        private bool _isCreatingInstance;
        private bool _isLongRunning;

        /// <summary>
        /// Written under _lock in StopProcess; checked between global sync steps and inside the
        /// item hierarchy file loop.
        /// </summary>
        private bool _stopProcess;

        /// <summary>
        /// Longest time WaitForConnectionHandler polls before falling back to the dialog; at the
        /// 100 ms interval below that is up to about 500 checks.
        /// </summary>
        private readonly TimeSpan _connectionWaitTime = TimeSpan.FromSeconds(50);
        private readonly TimeSpan _intervalWaitTime = TimeSpan.FromMilliseconds(100);

        //progress bar fields
        private int _finishedProfiles;
        private int _finishedSituations;
        private int _numProfiles;
        private int _numSituations;
        /// <summary>
        /// Cached share of the whole bar that one situation of one profile is worth; the
        /// NumProfiles and NumSituations setters clear it so Increment recomputes it.
        /// </summary>
        private float? _situationProfilePercent;

        /// <summary>
        /// Drives the looping bar animation while an instance is created; a new timer replaces this
        /// field on each start.
        /// </summary>
        private System.Timers.Timer _indeterminateUpdateTimer;
        private readonly TinyMessageSubscriptionToken _stopProcessToken;

        // percentage value at 100 % - after each ResetProgress
        private float _partial = 100;
        /// <summary>
        /// Offset added after scaling by _partial. It starts at 0, so before any reset or retry a
        /// computed value passes through unchanged; ResetProgress sets it to 1.
        /// </summary>
        private float _origPercentage = 0;

        /// <summary>
        /// Guards only the write in StopProcess.
        /// </summary>
        private object _lock = new object();
        #endregion Private Fields

        #region Public Constructors

        public SyncProgressPresenter(Func<List<string>, Task> syncProfileData, Func<List<string>> getSelectedProfiles)
        {
            SyncProfileData = syncProfileData;
            GetSelectedProfiles = getSelectedProfiles;
            // Retry hides the button, restarts connection checking and raises _attemptRetry, which
            // WaitForConnectionHandler reads in both its polling loop and its dialog path.
            RetryCommand =
                new RelayCommand(async () =>
                {
                    ShowRetry = false;
                    InternetConnection.Current.StartChecking(); // no awaitable check in this tree: (re)starts the connection check
                    _attemptRetry = true;
                    LoginAnalyticsLogger.Instance.LogEvent(LoginNavigationPage.Syncing,
                        LoginDescription.RetrySyncClicked);
                });
            // Close only flags the request; WaitForConnectionHandler sees the flag and reports no
            // retry.
            CloseCommand = new RelayCommand(() =>
            {
                _shouldClose = true;
                ShowRetry = false;
            });

            var hub = Shared.IoC.IoCContainer.Instance.Resolve<ITinyMessengerHub>();
            // Any StopProcessMessage published on the hub sets _stopProcess through StopProcess.
            _stopProcessToken = hub.Subscribe<StopProcessMessage>(StopProcess);
            // The fallback dialog's buttons just run the two commands, so a choice in the dialog
            // sets the same flags as the on-screen buttons.
            CustomRetryDialogButtons.Add(new MessageButtonInfo(RS.CLOSE_APP, () => CloseCommand?.Execute(null), "_closeApp", true));
            CustomRetryDialogButtons.Add(new MessageButtonInfo(RS.RETRY, () => RetryCommand?.Execute(null), "_retry", true));
        }

        #endregion Public Constructors

        #region Public Properties
        
        /// <summary>
        /// Set once a forced update has downloaded, just before InstanceSyncComplete(false) is
        /// signalled.
        /// </summary>
        public bool ForcedUpdateAwaitingInstall { get; private set; }

        private Func<List<string>> GetSelectedProfiles { get; }
        public ICommand SkipUninstallSyncCommand { get; set; }
        public SyncBeforeUninstallModel SyncBeforeUninstallModel { get; set; }

        #region Syncing Global Data Region

        /// <summary>
        /// Supplied by the owner; after global data sync succeeds it is invoked with the selected
        /// profile codes.
        /// </summary>
        private Func<List<string>, Task> SyncProfileData { get;  }

        public RadialProgressPresenter ProgressPresenter { get; } = new RadialProgressPresenter();

        //progress properties
        private float Increment
        {
            // Computed lazily as 1/(NumProfiles*NumSituations). Global sync uses 1 and 8, giving
            // 0.125, or 12.5 % per step. With zero profiles the int product is 0 and the float
            // division gives Infinity, which both progress handlers test for and ignore.
            get
            {
                if (_situationProfilePercent == null)
                {
                    _situationProfilePercent = 1.0f / (NumProfiles * NumSituations);
                }

                return _situationProfilePercent.Value;
            }
        }

        public bool IsDownloadingUpdate
        {
            get { return _isDownloadingUpdate; }
            set
            {
                _isDownloadingUpdate = value;
                OnChange(nameof(IsDownloadingUpdate));
                OnChange(nameof(ShowPercent));
                OnChange(nameof(IsIndeterminate));
            }
        }

        public bool IsCreatingInstance
        {
            get { return _isCreatingInstance; }
            set
            {
                _isCreatingInstance = value;
                // Creating an instance runs the radial bar in inverse mode; the animation timer
                // also flips this at each wrap.
                ProgressPresenter.Inverse = _isCreatingInstance;
                OnChange(nameof(IsCreatingInstance));
                OnChange(nameof(ShowPercent));
                OnChange(nameof(IsIndeterminate));
            }
        }

        public bool IsLongRunning
        {
            get => _isLongRunning;
            set
            {
                _isLongRunning = value;
                OnChange(nameof(IsLongRunning));
            }
        }

        /// <summary>
        /// ShowPercent and IsIndeterminate are always opposites; the IsDownloadingUpdate and
        /// IsCreatingInstance setters raise change notices for both.
        /// </summary>
        public bool ShowPercent => !IsCreatingInstance && !IsDownloadingUpdate;

        public bool IsIndeterminate => IsCreatingInstance || IsDownloadingUpdate;

        public bool ShowRetry
        {
            get { return _showRetry; }
            set
            {
                _showRetry = value;
                OnChange(nameof(ShowRetry));
            }
        }

        public bool ShouldClose => _shouldClose;
        public Action<string, List<MessageButtonInfo>> ShowCustomDialog { get; set; }

        public ICommand RetryCommand { get; }
        public ICommand CloseCommand { get; }

        #endregion

        #endregion

        #region Private Properties
        private List<MessageButtonInfo> CustomRetryDialogButtons { get; } = new List<MessageButtonInfo>();

        /// <summary>
        /// Write-only forwards to LoginPresenter's static fields, so LoginPresenter sees the
        /// profile and situation handled last.
        /// </summary>
        private static string LastProfile { set => LoginPresenter.LastProfile = value; }

        private static SituationTypes LastSituation{ set => LoginPresenter.LastSituation = value; }

        #region download data

        private int NumProfiles
        {
            get { return _numProfiles; }
            set
            {
                // Clearing the cache here is what makes Increment follow a new count; writing the
                // backing field directly would keep the old fraction.
                _numProfiles = value;
                _situationProfilePercent = null;
            }
        }

        private int NumSituations
        {
            get { return _numSituations; }
            set
            {
                _numSituations = value;
                _situationProfilePercent = null;
            }
        }

        private static bool SkipSyncIfAble
        {
            // Shared with LoginPresenter; DownloadGlobalDataAsync narrows it and, while it stays
            // true, skips the global steps.
            get => LoginPresenter.SkipSyncIfAble;
            set => LoginPresenter.SkipSyncIfAble = value;
        }

        private static DesktopSyncDataFile SyncFile => LoginPresenter.SyncFile;

        #endregion

        #endregion


        #region Private Methods

        private void StopProcess(StopProcessMessage message)
        {
            lock (_lock)
            {
                _stopProcess = true;
            }
        }
        #endregion Private Methods

        #region Internal Methods

        #region Syncing Global Data Region

        /// <summary>
        /// Runs eight progress steps in order: user record, the five situations General, Reference,
        /// ItemHierarchy, MiscFiles and Qxml, then item hierarchy files and report templates. Each
        /// step adds one to `_finishedSituations`. A failed situation has already been reported by
        /// SyncSituationAsync, so those exits just return; failures in the last two steps are
        /// reported here.
        /// </summary>
        public async Task DownloadGlobalDataAsync(int selectedInstanceId, Action isSyncing)
        {
            // Both counts are set before any progress call, and each setter clears the cached
            // Increment.
            NumSituations = 8;
            NumProfiles = 1;
            _finishedProfiles = _finishedSituations = 0;

            SysAction.RunAction(isSyncing);
            UpdateProgressLabel(RS.DATA_NO_COLON);
            AutoTimedEventActivity syncUserRecActivity = LoginAnalyticsLogger.Instance.GetAutoTimedActivity(LoginNavigationPage.Syncing, LoginDescription.SyncUserRec);
            var recResult = await DesktopLoginModel.LoginModel.SyncUserRecordAsync();
            DesktopAnalytics.EndAndLogAutoTimed(syncUserRecActivity);
            LoginAnalyticsLogger.Instance.LogEvent(LoginNavigationPage.Syncing, LoginDescription.SyncUserRec, recResult);

            // Marks the user record step as done: with `_finishedSituations` still 0 this gives
            // 1.0*0.125*100 = 12.5 before scaling.
            DownloadGlobalDataProgress(1.0f);
            _finishedSituations++;

            AutoTimedEventActivity syncHelpFileActivity = LoginAnalyticsLogger.Instance.GetAutoTimedActivity(LoginNavigationPage.Syncing, LoginDescription.SyncHelpFile);
            await SyncHelpFile();
            DesktopAnalytics.EndAndLogAutoTimed(syncHelpFileActivity);

            if (SkipSyncIfAble)
            {
                // Skipping stays allowed only if the chosen instance is available offline, the
                // last sync did not fail and an initial sync has happened on this device.
                SkipSyncIfAble = LoginSubPresenter.UserDeviceSettings.GetInstancesAvailableOffline().Count(instance => instance.ID == selectedInstanceId) > 0 &&
                                 !LoginSubPresenter.InstanceSettings.LastSyncFailed &&
                                 LoginSubPresenter.DeviceSettings.HasPerformedInitialSync;
            }

            // Simple mode signals completion right after the user record and help file, with no
            // global or profile data.
            if (LoginSubPresenter.SimpleMode)
            {
                LoginPresenter.InstanceSyncComplete?.Invoke(true);
                return;
            }

            // A skip goes straight to completion as Success, which still runs the profile-sync
            // delegate.
            if (SkipSyncIfAble)
            {
                await DownloadGlobalDataCompleteAsync(ProfileSyncResult.Success);
                LoginAnalyticsLogger.Instance.LogEvent(LoginNavigationPage.Syncing, LoginDescription.LoginSyncSkipped);
                return;
            }

            LoginSubPresenter.IsSyncingGlobalData = true;
            IsCreatingInstance = false;

            if (recResult)
            {
                LoginSubPresenter.UserDeviceSettings.LastInstanceWithUserRecSynced =
                LoginSubPresenter.InstanceSettings.InstanceId;
            }

            var model = new SyncDataModel(new DesktopSyncTableOperations(LoginSubPresenter.Xm8State),
            LoginSubPresenter.DeviceSettings, SyncFile);
            string message = string.Empty;
            var processData = DateTime.Now;
            try
            {
                var progress = new Progress<float>(DownloadGlobalDataProgress);

                SysAction.RunAction(isSyncing);
                UpdateProgressLabel(RS.DATA_NO_COLON);
                
                LoginSubPresenter.IsSyncingGlobalData = true;
                // Queued changes are processed before any situation is downloaded.
                await DesktopCrudSyncQueue.ProcessQueueAsync();
                // start s-syncing based on different situation
                var result = await SyncSituationAsync("--", model, progress, SituationTypes.General);
                // Each situation ends the sequence on a result other than Success or on a stop
                // request; no completion runs on these exits.
                if (result != ProfileSyncResult.Success || _stopProcess)
                {
                    return;
                }
                result = await SyncSituationAsync("--", model, progress, SituationTypes.Reference);
                if (result != ProfileSyncResult.Success || _stopProcess)
                {
                    return;
                }
                result = await SyncSituationAsync("--", model, progress, SituationTypes.ItemHierarchy);
                if (result != ProfileSyncResult.Success || _stopProcess)
                {
                    return;
                }
                result = await SyncSituationAsync("--", model, progress, SituationTypes.MiscFiles);
                if (result != ProfileSyncResult.Success || _stopProcess)
                {
                    return;
                }
                result = await SyncSituationAsync("--", model, progress, SituationTypes.Qxml);
                if (result != ProfileSyncResult.Success)
                {
                    return;
                }
                // end s-syncing based on different situation
                if (LoginPresenter.BackgroundSync)
                {
                    // The time since processData covers the queue and all five situations; it is
                    // logged under a different page when sync runs in the background.
                    DesktopAnalytics.LogFeatureUsed(DesktopNavigationPage.LocalProjectList,
                    DesktopNavigationPage.GlobalSync, DateTime.Now - processData);
                }
                else
                {
                    DesktopAnalytics.LogFeatureUsed(LoginNavigationPage.Syncing, DesktopNavigationPage.GlobalSync, DateTime.Now - processData);
                }

                // These two steps report their fractions through the same progress handler and
                // count as a finished step even when they fail.
                if (_stopProcess || !await SyncItemHierarchyFiles(progress) )
                {
                    await LoginPresenter.SyncFailedAsync(ProfileSyncResult.UnableToComplete);
                    return;
                }

                if (_stopProcess || !await SyncReportTemplateTablesAsync(progress))
                {
                    await LoginPresenter.SyncFailedAsync(ProfileSyncResult.UnableToComplete);
                    return;
                }

                await DownloadGlobalDataCompleteAsync(result);
            }
            catch (InvalidOperationException ex)
            {
                // Only InvalidOperationException is caught; its message is shown after the finally
                // block has cleared IsSyncingGlobalData, and other exceptions propagate.
                message = ex.Message;
            }
            finally
            {
                
                // Runs on every exit from the try, including the early returns.
                LoginSubPresenter.IsSyncingGlobalData = false;
            }

            if (!string.IsNullOrEmpty(message))
            {
                await LoginPresenter.ShowErrorAsync(string.Empty, message, MessageBoxAutoId.NeedToAutoFillRequiredInfo);
            }
        }

        /// <summary>
        /// When sync is being skipped the stored flags are left untouched, but the profile-sync
        /// delegate still runs.
        /// </summary>
        private async Task DownloadGlobalDataCompleteAsync(ProfileSyncResult result)
        {
            LoginSubPresenter.IsSyncingGlobalData = false;

            if (result == ProfileSyncResult.Success)
            {
                if (!LoginSubPresenter.SkippingSync)
                {
                    LoginSubPresenter.InstanceSettings.GlobalDataSynced = true;
                    LoginSubPresenter.InstanceSettings.LastSyncFailed = false;
                    LoginSubPresenter.DeviceSettings.HasPerformedInitialSync = true;
                }

                // The selected profile list is fetched first and passed to SyncProfileData, which
                // chains global sync into the profile download.
                await SysFunc.RunFunc(SyncProfileData, SysFunc.RunFunc(GetSelectedProfiles));
            }
            else
            {
                await LoginPresenter.SyncFailedAsync(result);
            }
        }

        /// <summary>
        /// Maps a step's fraction to the bar as (progress + finished steps)*Increment*100, then
        /// value/100*_partial + _origPercentage, clamped at 100 and truncated. Example: with the
        /// third step half done, (0.5+2)*0.125*100 = 31.25, and with the defaults 100 and 0 the bar
        /// shows 31.
        /// </summary>
        private void DownloadGlobalDataProgress(float progress)
        {
            if (float.IsInfinity(Increment) || float.IsNaN(Increment))
            {
                return;
            }
            var currentSituationProgressValue = progress * Increment * 100;
            var totalFinishedSituationsValue = _finishedSituations * Increment * 100;
            var value = currentSituationProgressValue + totalFinishedSituationsValue;

            // The first report after a retry rebases the scale on the current bar. At 40 %,
            // _origPercentage becomes 40 and _partial 60, so a later computed 50 shows as
            // 50/100*60+40 = 70. A bar at 0 is rebased to 1, and a full bar keeps a span of 1.
            if (_isRetrying)
            {
                _origPercentage = ProgressPresenter.Value > 0 ? ProgressPresenter.Value : 1;
                _partial = 100 - ProgressPresenter.Value;
                _partial = _partial > 0 ? _partial : 1;

                _isRetrying = false;
            }

            value = ((value / 100) * _partial + _origPercentage);
            ProgressPresenter.Value = (int)(value > 100 ? 100 : value);
        }

        #endregion

        #endregion Internal Methods

        #region Download Profile Data

        /// <summary>
        /// Profiles come from the argument if it is non-empty, else the instance's saved list, else
        /// every valid profile code. If that list is empty and profile data was never synced, the
        /// result stays UnableToComplete and the completion step reports it.
        /// </summary>
        internal async Task DownloadProfileDataAsync(List<string> selectedProfileCodes, Action<bool> setIsSyncing)
        {
            SysAction.RunAction(setIsSyncing, true);

            var result = ProfileSyncResult.UnableToComplete;
            var profileHelper = new ProfileHelper(LoginSubPresenter.DeviceSettings, LoginSubPresenter.Xm8State);
            List<string> profiles;

            if (selectedProfileCodes.Any())
            {
                profiles = selectedProfileCodes;
            }
            else
            {
                var selectedProfiles = LoginSubPresenter.InstanceSettings.ProfileList;
                profiles = selectedProfiles.Any() ? selectedProfiles : profileHelper.ValidProfileCodes.ToList();
            }

            if (LoginSubPresenter.InstanceSettings.ProfileDataSynced || profiles.Count != 0)
            {
                NumProfiles = profiles.Count;
                _finishedProfiles = 0;
                // Three situations per profile, so with 2 profiles Increment is 1/6, about 16.7 %
                // per situation.
                NumSituations = 3;
                var progress = new Progress<float>(DownloadProfileDataProgress);
                bool isRetry = false;
                var syncHelper = new ProfileSyncHelper(LoginSubPresenter.Xm8State, progress, SyncFile);
                // Each pass syncs only profiles not yet in SuccessfulProfiles, so a retry after a
                // lost connection resumes instead of starting over.
                do
                {
                    // The callbacks keep the counters that DownloadProfileDataProgress reads. The
                    // one given a profile code resets the situation count and sets the label. The
                    // parameterless one counts a finished profile, and the one given a result
                    // counts a situation.
                    result = await syncHelper.SyncProfilesAsync(
                        profiles.Where(profile => !syncHelper.SuccessfulProfiles.Contains(profile)).ToList(), profile =>
                        {
                            // On a retry the interrupted profile keeps its situation count;
                            // otherwise the count restarts at 0.
                            _finishedSituations = isRetry ? _finishedSituations : 0;
                            UpdateProgressLabel(profileHelper.GetTranslatedProfileName(profile));
                        }, () => _finishedProfiles++, res =>
                        {
                            // The first result other than NoProfileFound marks the device as
                            // having synced and raises a change for AllowChangingApiUrl.
                            if (!LoginSubPresenter.DeviceSettings.HasPerformedInitialSync &&
                            res != ProfileSyncResult.NoProfileFound)
                            {
                                LoginSubPresenter.DeviceSettings.HasPerformedInitialSync = true;
                                OnChange("AllowChangingApiUrl");
                            }

                            _finishedSituations++;
                        });
                    // Loops only while ShouldRetry saw NoInternet or NoProfileFound and the wait
                    // ended with a retry.
                    isRetry = await ShouldRetry(result);

                } while (isRetry);

                // Successful profiles are recorded even when the overall result is a failure.
                LoginSubPresenter.InstanceSettings.AddProfilesSynced(syncHelper.SuccessfulProfiles);
                LastProfile = syncHelper.LastProfile;
                LastSituation = syncHelper.LastSituation;
                if (result == ProfileSyncResult.Success)
                {
                    LoginSubPresenter.UserDeviceSettings.AddSyncedInstance(LoginSubPresenter.DeviceSettings
                        .InstanceId);

                    var winTable = new WindowsUserAssociationsTable();
                    winTable.AddOrUpdateCurrentUserRecord(LoginSubPresenter.DeviceSettings.FendanexID,
                        LoginSubPresenter.DesktopLoginModel.LoginModel.FederatedLogin);
                    MigrationNoticePresenter.LaunchMigrationTool();
                }
                else
                {
                    await LoginPresenter.SyncFailedAsync(result);
                }
            }

            await DownloadProfileDataCompleteAsync(result, setIsSyncing);
        }
       

        /// <summary>
        /// Any other result never retries. The flag set here also tells DownloadGlobalDataProgress
        /// to rebase the bar on its next call.
        /// </summary>
        private async Task<bool> ShouldRetry(ProfileSyncResult result)
        {
            _isRetrying = false;
            if (result == ProfileSyncResult.NoInternet || result == ProfileSyncResult.NoProfileFound)
            {
                _isRetrying = await WaitForConnectionHandler();
            }
            return _isRetrying;
        }

        /// <summary>
        /// Polls every 100 ms for up to 50 s. It ends early when a preferred connection appears or
        /// Retry is pressed, both of which set _attemptRetry, or when Close is pressed. It returns
        /// false at once if sync has moved to the background or login has closed.
        /// </summary>
        public async Task<bool> WaitForConnectionHandler()
        {
            ShowRetry = true;
            var oldInfo = ProgressPresenter.CurrentInfo;
            ProgressPresenter.CurrentInfo = RS.TRYING_TO_REESTABLISH_CONNECTION;
            DateTime waitUntil = DateTime.Now + _connectionWaitTime;

            while (DateTime.Now < waitUntil && !_attemptRetry && !_shouldClose)
            {
                if (InternetConnection.Current.HasPreferredConnection)
                {
                    _attemptRetry = true;
                    break;
                }

                if (LoginPresenter.BackgroundSync || LoginPresenter.LoginClosed)
                {
                    return false;
                }

                // Sleeps synchronously between checks.
                Thread.Sleep(_intervalWaitTime);
            }

            // _attemptRetry is copied to a local because both exits below clear it before
            // returning.
            var retryChosen = _attemptRetry;
            ShowRetry = false;
            // After a timeout with no choice made, the retry dialog runs on the UI dispatcher. The
            // result is whatever _attemptRetry holds once that delegate has returned, and the flag
            // is then cleared for the next wait.
            if (!retryChosen && !_shouldClose)
            {
                await
                Application.Current.Dispatcher.InvokeAsync(
                    () =>
                    {
                        ShowCustomDialog(RS.UNABLE_TO_ESTABLISH_A_CONNECTION, CustomRetryDialogButtons);
                    });
                LoginAnalyticsLogger.Instance.LogEvent(LoginNavigationPage.Syncing,
                LoginDescription.RetrySyncDialogClicked);
                retryChosen = _attemptRetry;
                ShowRetry = false;
                _attemptRetry = false;
                return retryChosen;
               
            }

            // Close returns false even when a connection was detected.
            if (_shouldClose)
            {
                return false;
            }

            _attemptRetry = false;

            // Restores the label that was shown before the wait.
            ProgressPresenter.CurrentInfo = oldInfo;

            return retryChosen;
        }

        /// <summary>
        /// On success this records profile data as synced, stores the last successful sync time and
        /// adds the instance as available. It then either switches to the migration notice, after
        /// marking it as no longer to be shown, or signals InstanceSyncComplete(true).
        /// setIsSyncing(false) runs on both outcomes.
        /// </summary>
        private static async Task DownloadProfileDataCompleteAsync(ProfileSyncResult result, Action<bool> setIsSyncing)
        {

            if (result == ProfileSyncResult.Success)
            {
                LoginSubPresenter.InstanceSettings.ProfileDataSynced = true;

                var table = new LastSyncTable();
                table.SetLastSuccessfulSyncTime(LoginSubPresenter.DeviceSettings.InstanceId,
                    LoginSubPresenter.DeviceSettings.Xid, DateTime.Now);

                LoginSubPresenter.UserDeviceSettings.AddAvailableInstance(LoginSubPresenter.InstanceSettings.InstanceId);

                if (MigrationNoticePresenter.ShouldShowMigrationNotice())
                {
                    MigrationNoticePresenter.NoLongerShowMigrationNotice();
                    await LoginPresenter.ChangeState(LoginViewState.MigrationNotice);
                }
                else
                {
                    LoginPresenter.InstanceSyncComplete(true);
                }
            }
            else
            {
                await LoginPresenter.SyncFailedAsync(result);
            }
            SysAction.RunAction(setIsSyncing, false);

        }

        /// <summary>
        /// Position is (finished profiles*NumSituations + finished situations +
        /// progress)*Increment*100, with no retry rebasing or clamping. Example: with 2 profiles,
        /// the first done, one situation of the second done and the current one at 0.5, the bar
        /// shows (3+1+0.5)/6*100 = 75.
        /// </summary>
        private void DownloadProfileDataProgress(float progress)
        {
            if (float.IsInfinity(Increment) || float.IsNaN(Increment))
            {
                return;
            }
            var currentSituationProgressValue = progress * Increment * 100;
            var totalFinishedSituationsValue = (_finishedProfiles * NumSituations + _finishedSituations) * Increment * 100;
            ProgressPresenter.Value = (int)(currentSituationProgressValue + totalFinishedSituationsValue);
        }

        #endregion

        #region Forced Update

        /// <summary>
        /// Shows the downloading label, awaits the supplied download, then flags the pending
        /// install and ends the instance sync with false.
        /// </summary>
        internal async Task HandleForcedUpdateAsync(Func<Task> downloadUpdate)
        {
            ProgressPresenter.CurrentInfo = RS.XCMIL_APPLET_UPDATE_ACTION_DOWNLOADING;
            await SysFunc.RunFunc(downloadUpdate);
            ForcedUpdateAwaitingInstall = true;
            LoginPresenter.InstanceSyncComplete(false);
        }

        #endregion

        #region Create Instance

        /// <summary>
        /// The callback handed to createInstance stops and disposes the animation timer; until
        /// createInstance invokes it, the bar keeps cycling.
        /// </summary>
        internal async Task CreateInstanceTimerAsync(Func<Action, Task> createInstance)
        {
            ProgressPresenter.CurrentInfo = RS.CREATING_INSTANCE;
            StartTimerForIndeterminateUpdateProgress();

            await SysFunc.RunFunc(createInstance, () =>
            {
                if (_indeterminateUpdateTimer != null)
                {
                    _indeterminateUpdateTimer.Stop();
                    _indeterminateUpdateTimer.Dispose();

                }
            });
        }

        #endregion

        /// <summary>
        /// After a reset, global progress is offset by 1, so a computed 50 shows as 51.
        /// </summary>
        internal void ResetProgress()
        {
            ProgressPresenter.CurrentInfo = "";
            ProgressPresenter.Value = 0;
            _partial = 100;
            _origPercentage = 1f;
        }

        /// <summary>
        /// Every 16 ms the bar steps up by one, so a sweep from 1 to 100 takes about 1.6 s; at 100
        /// it flips Inverse and restarts at 1. Elapsed runs on a thread-pool thread.
        /// </summary>
        private void StartTimerForIndeterminateUpdateProgress()
        {
            _indeterminateUpdateTimer = new System.Timers.Timer(16);
            _indeterminateUpdateTimer.Elapsed += ((sender, args) =>
            {
                if (ProgressPresenter.Value >= 100)
                {
                    ProgressPresenter.Inverse = !ProgressPresenter.Inverse;
                    ProgressPresenter.Value = 1;
                }
                else
                {
                    ProgressPresenter.Value++;
                }
            });

            _indeterminateUpdateTimer.AutoReset = true;
            _indeterminateUpdateTimer.Enabled = true;
        }

        #region Private methods

        /// <summary>
        /// Passes the local help file's last write time in ticks, or 0 when the file is missing or
        /// unreadable, to DownloadHelpFile; read errors are logged, not thrown.
        /// </summary>
        private async Task SyncHelpFile()
        {
            long fileTicks = 0;

            try
            {
                var helpFilePath = DesktopLoginModel.HelpFilePath;
                fileTicks = File.Exists(helpFilePath)
                    ? new FileInfo(helpFilePath).LastWriteTime.Ticks
                    : 0;
            }
            catch (Exception exception)
            {
                Log.WriteLog(LogLevel.Error, $"Failed to read help file's last modified date.\n{exception.Message}");
            }

            await DesktopLoginModel.DownloadHelpFile(fileTicks, this);
        }

        /// <summary>
        /// Lists item hierarchy files from the server, fetches only those SyncFile reports as
        /// needing sync, writes each under ItemHierarchyPath and records its new modified time.
        /// Returns false on a stop request or on any exception.
        /// </summary>
        private async Task<bool> SyncItemHierarchyFiles(IProgress<float> progress)
        {
            var successful = true;
            var processData = DateTime.Now;
            try
            {
                var ihFiles =
                    (await NetworkApi.Resolve<IItemHierarchyApi>().Execute(api => api.GetItemHierarchyFileList()))
                    .Select(ihFile =>
                            new CloudSyncObject("ItemHierarchy", ihFile.Name,
                                ihFile.ModifiedData.Ticks,
                                (int) CloudSyncData.SituationTypes.ItemHierarchy, "")).ToList();
                var toBeSynced = SyncFile.GetDataNeedToBeSyncedInfo("--",
                    ihFiles, LoginSubPresenter.Xm8State.BaseInstance, true);

                var numSynced = 0;
                foreach (var ihFile in toBeSynced)
                {
                    if (_stopProcess)
                    {
                        successful = false;
                        break;
                    }
                    // Names come from the server; a name that resolves outside ItemHierarchyPath
                    // is logged and skipped, and does not count towards progress.
                    var targetPath = Path.Combine(Paths.ItemHierarchyPath, ihFile.DataTypeName);
                    if (!IsPathInsideFolder(Paths.ItemHierarchyPath, targetPath))
                    {
                        Log.WriteLog(LogLevel.Error, $"Skipped item hierarchy file with invalid name: {ihFile.DataTypeName}");
                        continue;
                    }
                    var file =
                        await
                            NetworkApi.Resolve<IItemHierarchyApi>().Execute(api => api.GetItemHierarchyFile(ihFile.DataTypeName));
                    File.WriteAllBytes(targetPath, file);

                    // The stored modified time becomes the local download time in UTC, not the
                    // server's time.
                    ihFile.LastModifiedTicks = DateTime.UtcNow.Ticks;
                    SyncFile.UpdateLastModified("--", ihFile, LoginSubPresenter.Xm8State.BaseInstance, true);
                    numSynced++;
                    // Reports numSynced/count, so the 3rd of 4 files gives 0.75.
                    progress?.Report((float) numSynced/toBeSynced.Count);
                }
            }
            catch (Exception)
            {
                // Any failure, including a network error mid-loop, marks the step as failed; files
                // already written stay, and their times are saved in finally.
                successful = false;
            }
            finally
            {
                // Counts as a finished step and saves the last-modified data whether or not the
                // loop completed.
                _finishedSituations++;
                SyncFile.SaveUpdatedLastModified("--", true, SituationTypes.ItemHierarchy);
            }

            DesktopAnalytics.LogFeatureUsed(LoginNavigationPage.Syncing, LoginNavigationPage.ItemHierarchy,
                DateTime.Now - processData);
            return successful;
        }

        /// <summary>
        /// Both paths are made absolute, and the base gets a trailing separator so that a sibling
        /// such as "IHother" does not match "IH". The comparison ignores case. Example: with base
        /// "C:\Data\IH", the name "..\x.bin" resolves to "C:\Data\x.bin" and fails. An empty base
        /// means the current directory.
        /// </summary>
        private static bool IsPathInsideFolder(string baseFolder, string path)
        {
            var basePath = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()) &&
                !basePath.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
            {
                basePath += Path.DirectorySeparatorChar;
            }
            var fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Forwards the report sync's completion events to the shared progress and unsubscribes in
        /// finally. An exception yields false, and the step is counted either way.
        /// </summary>
        private async Task<bool> SyncReportTemplateTablesAsync(IProgress<float> progress)
        {
            var rptSync = new ReportSync(LoginSubPresenter.Xm8State);
            void ReportSyncCompletionProgress(float completionValue)
            {
                progress?.Report(completionValue);
            }

            try
            {
                rptSync.ReportCompletionProgress += ReportSyncCompletionProgress;
                return await rptSync.SyncReportTemplatesAsync();
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                rptSync.ReportCompletionProgress -= ReportSyncCompletionProgress;
                _finishedSituations++;
            }
        }

        /// <summary>
        /// Syncs one situation for one profile and records it as last handled, retrying while
        /// ShouldRetry allows. A failure is reported through LoginPresenter.SyncFailedAsync here,
        /// so callers only stop the sequence.
        /// </summary>
        private async Task<ProfileSyncResult> SyncSituationAsync(string profile, SyncDataModel model,
            Progress<float> progress,
            SituationTypes situation)
        {
            LastProfile = profile;
            LastSituation = situation;
            DateTime processData = DateTime.Now;
            // Adapts the sync task's progress objects to the float progress, so the handler
            // receives the situation's fraction.
            var result = await model.SyncProfileAsync(profile, new Progress<Shared.SyncData.ProfileSyncTask.ProfileSyncTaskProgress>(p => ((IProgress<float>)progress)?.Report(p.Progress)), situation);
            while (
                await ShouldRetry(result))
            {
                result = await model.SyncProfileAsync(profile, new Progress<Shared.SyncData.ProfileSyncTask.ProfileSyncTaskProgress>(p => ((IProgress<float>)progress)?.Report(p.Progress)), situation);
            }
            DesktopAnalytics.LogFeatureUsed(DesktopNavigationPage.ProfileSync, new BaseDescription($"Profile: {profile} Situation: {situation}"), DateTime.Now - processData);
           
            // The first result other than NoProfileFound marks the device as having performed its
            // initial sync.
            if (!LoginSubPresenter.DeviceSettings.HasPerformedInitialSync &&
                result !=
                ProfileSyncResult.NoProfileFound)
            {
                LoginSubPresenter.DeviceSettings.HasPerformedInitialSync = true;
                base.OnChange("AllowChangingApiUrl");
            }

            if (result != ProfileSyncResult.Success)
            {
                await LoginPresenter.SyncFailedAsync(result);
            }

            // Counted even when the result is a failure, so the next step's progress starts after
            // this one.
            _finishedSituations = _finishedSituations + 1;
            return result;
        }

        private void UpdateProgressLabel(string label)
        {
            // The label passes through RS.SYNCING, so callers supply only the subject being
            // synced.
            ProgressPresenter.CurrentInfo = RS.SYNCING(label);
        }
        #endregion
    }
}
