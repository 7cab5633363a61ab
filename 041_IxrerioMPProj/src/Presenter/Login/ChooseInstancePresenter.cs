/*
 * Drives the login step where the user picks an instance. LoadInstanceModuleAsync either signs in
 * again with a token, when no server instance list exists yet, or builds InstanceList from offline
 * settings or from DesktopLoginModel.Instances. It then auto-selects a single entry, switches
 * state for an empty list, or hands several entries to the caller's finishLogin for a manual pick.
 * Setting SelectedInstanceItem writes the chosen id to both DesktopLoginModel.InstancesModel (when
 * present) and InstanceSettings, which HasSelectedInstance and SelectedInstance read back.
 * SyncInstanceCommand runs SelectInstanceAsync on a background task, which saves the choice and
 * then calls CheckForAnyUpdates. That check either moves to the download state or runs the
 * constructor's completion callback, downloading optional updates after it.
 */
using Core.Data;
using Core.Data.Res;
using Core.MP.ExtensionMethods;
using Core.Sys;
using Core.Sys.Windows;
using Shared.IoC;
using Shared.Models;
using Shared.Networking.Message;
using Shared.Util;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Core.Analytics.Windows.AnalyticsLogging.FeatureLogging;
using Core.Analytics.Windows.AnalyticsString;
using Core.Analytics.Windows.AnalyticsString.Login;
using TinyMessenger;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Data.Res;
using Ixrerio.Db.Windows.Tables;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Proj.Model;
using RelayCommand = Core.Sys.Windows.RelayCommand;

namespace Ixrerio.MP.Proj.Presenter.Login
{
    public class ChooseInstancePresenter: LoginSubPresenter
    {
        private InstanceItem _selectedInstanceItem;
        private ObservableCollection<InstanceItem> _observableCollection;
        /// <summary>
        /// Completion callback from the constructor, run through FinishedChooseInstance when there
        /// are no updates, when only optional updates exist, or when the offline instance list is
        /// empty.
        /// </summary>
        private readonly Func<Task> _finishedChooseInstance;

        /// <summary>
        /// Passed to Task.Factory.StartNew in SyncInstance and cancelled by Close; as with any
        /// StartNew token, cancelling only stops a task that has not started yet.
        /// </summary>
        private readonly CancellationTokenSource _selectInstanceToken = new CancellationTokenSource();

        #region Properties

        /// <summary>
        /// True only with a selection and no sync in progress; the SelectedInstanceItem setter
        /// raises a change for it so the sync button refreshes.
        /// </summary>
        public bool CanSyncInstance => HasSelectedInstance && !IsSyncingGlobalData;

        /// <summary>
        /// Prefers the instances model's own flag; only when InstancesModel is null does it fall
        /// back to a nonzero InstanceSettings id, e.g. no model and id 0 gives false.
        /// </summary>
        public bool HasSelectedInstance => DesktopLoginModel.InstancesModel?.HasInstanceBeenSet ?? InstanceSettings.InstanceId != 0;

        /// <summary>
        /// Gets and sets the instance list.
        /// </summary>
        public ObservableCollection<InstanceItem> InstanceList
        {
            // Created on first read, so callers such as BuildInstanceListAsync never see a null
            // list.
            get { return _observableCollection ?? (_observableCollection = new ObservableCollection<InstanceItem>()); }
            set
            {
                _observableCollection = value;
                OnChange(nameof(InstanceList));
            }
        }

        /// <summary>
        /// Uses the same fallback order as HasSelectedInstance, so the two always consult the same
        /// store.
        /// </summary>
        public int SelectedInstance => DesktopLoginModel.InstancesModel?.ChosenInstanceId ?? InstanceSettings.InstanceId;

        public InstanceItem SelectedInstanceItem
        {
            get { return _selectedInstanceItem; }
            set
            {
                // Assigning null clears the field but leaves both stored ids untouched; the change
                // notifications below still fire.
                _selectedInstanceItem = value;
                if (_selectedInstanceItem != null)
                {
                    // Marks the new item selected, then mirrors its id into both stores so either
                    // branch of SelectedInstance returns it.
                    _selectedInstanceItem.IsSelected = true;
                    int instanceChoice = _selectedInstanceItem.ID;
                    if (DesktopLoginModel.InstancesModel != null)
                    {
                        DesktopLoginModel.InstancesModel.ChosenInstanceId = instanceChoice;
                    }
                    InstanceSettings.InstanceId = instanceChoice;
                }

                OnChange(() => SelectedInstance);
                OnChange(() => SelectedInstanceItem);
                OnChange(() => CanSyncInstance);
            }
        }

        public ICommand ShowDontSeeInstanceCommand { get; set; }
        public ICommand SyncInstanceCommand { get; set; }

        #endregion Properties

        public ChooseInstancePresenter(Func<Task> finishedChooseInstance)
        {
            ShowDontSeeInstanceCommand = new RelayCommand(() => LoginPresenter.ChangeState(LoginViewState.DontSeeInstance));
            SyncInstanceCommand = new RelayCommand(SyncInstance);
            _finishedChooseInstance = finishedChooseInstance;
        }

        internal void Close()
        {
            _selectInstanceToken?.Cancel();
        }

        /// <summary>
        /// Clears and refills InstanceList, then selects the last-used item. When nothing was
        /// found, offline login finishes the step directly and online login runs finishBuild unless
        /// LoginMode is LocalMode.
        /// </summary>
        private async Task BuildInstanceListAsync(Action finishBuild)
        {
            // Edits to InstanceList go through CallDispatcherAsync, like the other list changes in
            // this method.
            await CallDispatcherAsync(() => InstanceList.Clear());
            InstanceItem lastInstanceItem = null;

            // Compared against server ids only in the online branch; the offline branch relies on
            // the IsLastInstance flag already set on the stored items.
            int lastInstance = UserDeviceSettings.LastInstance;
            //only offline dont have to talk to server
            if (LocalLogin)
            {
                var instanceList = UserDeviceSettings.GetInstancesAvailableOffline();
                await CallDispatcherAsync(() => InstanceList.AddRange(instanceList));
                //need to find last

                lastInstanceItem = instanceList.FirstOrDefault(item => item.IsLastInstance);
            }
            else
            {
                // Refreshed before Instances is read, so the loop works on the current server
                // response.
                DesktopLoginModel.RefreshInstancesModel();

                var newInstanceItems = new List<InstanceItem>();

                // Only InstanceMenuItem entries and status 501 entries are kept; responses with
                // any other status are skipped.
                foreach (InstanceResponse response in DesktopLoginModel.Instances)
                {
                    if (response.Status == InstanceStatus.InstanceMenuItem || (int)response.Status == 501) //501 is disabled
                    {
                        // Default suffix for usable entries; a 501 entry gets " - " plus the
                        // no-instance-found message instead.
                        string enabledMessage = Ixrerio.Data.Res.RS._LAST_INSTANCE_OPENED;
                        if ((int)response.Status == 501)
                        {
                            enabledMessage = " - " + SignInModel.GetMessageForInstancesProblem(Ixrerio.Data.NetworkingModels.LoginState.NoInstanceFound);
                        }


                        // Every 501 entry is also flagged as last instance, but it only becomes
                        // the selection if IsEnabled is true; a later match overwrites an earlier
                        // one.
                        InstanceItem newInstanceItem = new InstanceItem(response.Id, response.Name, false, response.Status.ToString(), response.Status == InstanceStatus.InstanceMenuItem, enabledMessage)
                        {
                            IsLastInstance = response.Id == lastInstance || (int)response.Status == 501
                        };

                        newInstanceItems.Add(newInstanceItem);

                        if (newInstanceItem.IsLastInstance && newInstanceItem.IsEnabled)
                        {
                            lastInstanceItem = newInstanceItem;
                        }
                    }
                }

                await CallDispatcherAsync(() => InstanceList.AddRange(newInstanceItems));
            }

            // Assigned even when null, so an online list with no enabled last instance leaves
            // nothing selected.
            SelectedInstanceItem = lastInstanceItem;

            // A non-empty list is left for LoadInstanceModuleAsync to handle; the branches below
            // run only when nothing was found.
            if (InstanceList.Count > 0)
                return;
            // With an empty list in LocalMode while not logging in locally, neither callback runs.
            if (LocalLogin)
            {
                await FinishedChooseInstance();
            }
            else if (LoginPresenter.LoginMode != LoginMode.LocalMode)
            {
                SysAction.RunAction(finishBuild);
            }
        }
        /// <summary>
        /// Entry point for the step. When online with no instance list it only signs in with the
        /// token and returns without building. Otherwise it acts on the list size after building,
        /// e.g. offline with zero instances runs the completion callback inside
        /// BuildInstanceListAsync and then also switches to CompanyInstances.
        /// </summary>
        internal async Task LoadInstanceModuleAsync(Action finishBuild, Action finishLogin)
        {
            if (!LocalLogin && DesktopLoginModel.Instances == null)
            {
                await DesktopLoginModel.SignInWithToken(false);
            }
            else
            {
                await BuildInstanceListAsync(finishBuild);
                // Exactly one instance is chosen automatically and saved, and the update check
                // runs without waiting for the user.
                if (InstanceList.Count == 1)
                {
                    SelectedInstanceItem = InstanceList.First();
                    if (DesktopLoginModel != null && !LocalLogin)
                    {
                        // Refreshed again before InstancesModel is used, so the save acts on the
                        // current model.
                        DesktopLoginModel.RefreshInstancesModel();
                        await DesktopLoginModel.InstancesModel.SaveInstanceChoiceAsync();
                    }
                    else
                    {
                        // With no login model or when logging in locally, only the common headers
                        // are updated instead of saving.
                        LoginPresenter.UpdateCommonHeaders();
                    }

                    await CheckForAnyUpdates();
                }
                else if (InstanceList.Count == 0)
                {
                    await LoginPresenter.ChangeState(LoginViewState.CompanyInstances);
                }
                else if (!LocalLogin || DesktopLoginModel.GetCanLoginOffline(new WindowsUserAssociationsTable()))
                {
                    // Replaced through the setter so the view gets a change notification for the
                    // name-sorted list.
                    InstanceList = new ObservableCollection<InstanceItem>(InstanceList.OrderBy(x => x.Name));
                    SysAction.RunAction(finishLogin);
                }
            }
        }

        private async Task FinishedChooseInstance()
        {
            await SysFunc.RunFunc(_finishedChooseInstance);
        }

        /// <summary>
        /// Returns early while a sync runs. IsSyncingGlobalData is set here and cleared only in
        /// SyncInstance's error handler, so after a successful run later calls also return early.
        /// </summary>
        internal async Task SelectInstanceAsync()
        {
            if (IsSyncingGlobalData)
            {
                return;
            }
            if (SelectedInstanceItem != null)
            {
                IsSyncingGlobalData = true;
                // Xm8State gets the id before the settings batch below writes and saves it.
                Xm8State.SetInstance(SelectedInstance);

                InstanceSettings.PerformBatchChange(async () =>
                {
                    InstanceSettings.InstanceId = SelectedInstance;
                    if (DesktopLoginModel.InstancesModel != null)
                    {
                        await DesktopLoginModel.InstancesModel.SaveInstanceChoiceAsync();
                    }
                    else
                    {
                        LoginPresenter.UpdateCommonHeaders();
                    }
                });
                // Runs after the batch change has been started, so the instance choice is in place
                // when updates are checked.
                await CheckForAnyUpdates();
            }
        }
       

        /// <summary>
        /// A mandatory update switches to the downloading state. Optional updates are downloaded
        /// after the finish callback has completed. With no updates the step finishes
        /// normally.
        /// </summary>
        internal async Task CheckForAnyUpdates()
        {
            // A null or empty result counts as no updates and finishes the step normally.
            List<VersionInformation> versionInfo = await DesktopUpdateModel.GetAvailableVersions();
            if (versionInfo != null && versionInfo.Count > 0)
            {
                // A single mandatory entry is enough; in that case the completion callback is not
                // run from here.
                if (versionInfo.Any(update => update.Mandatory))
                {
                    await LoginPresenter.ChangeState(LoginViewState.DownloadingUpdate);
                }
                else
                {
                    // The step completes first, so login continues while optional updates are
                    // downloaded, e.g. two optional updates run the callback and then download
                    // both.
                    await FinishedChooseInstance();
                    await DownloadDesktopUpdateAsync(versionInfo);
                }
            }
            else
            {
                await FinishedChooseInstance();
            }
        }
        /// <summary>
        /// Shows an error box if any download failed, otherwise publishes a DesktopUpdateMessage on
        /// the hub from the IoC container; either way it logs an analytics event whose success flag
        /// is the negation of HasFailedDownloads.
        /// </summary>
        internal async Task DownloadDesktopUpdateAsync(List<VersionInformation> versionInfo)
        {
            DownloadUpdateResult downloadUpdateResult = await DesktopUpdateModel.DownloadUpdateAsync(versionInfo);
            if (downloadUpdateResult.HasFailedDownloads)
            {
                ShowMessageBox(MessageType.Error, Ixrerio.Data.Res.RS.FAILED_TO_DOWNLOAD_UPDATE, new MessageBoxInfo { Title = Core.Data.Res.RS.ERROR });
            }
            else
            {
                IoCContainer.Instance.Resolve<ITinyMessengerHub>().Publish(new DesktopUpdateMessage(this, downloadUpdateResult, versionInfo));
            }

            LoginAnalyticsLogger.Instance.LogEvent(LoginNavigationPage.ChoosingInstance,
                                                    LoginDescription.DesktopUpdateDownloadAttempted,
                                                    !downloadUpdateResult.HasFailedDownloads);
        }


        /// <summary>
        /// Any exception from SelectInstanceAsync is caught inside the task, which clears the
        /// syncing flag so the command works again and shows the message.
        /// </summary>
        private void SyncInstance()
        {
            Task.Factory.StartNew(async () =>
            {
                try
                {
                    await SelectInstanceAsync();
                }
                catch (Exception ex)
                {
                    IsSyncingGlobalData = false;
                    ShowMessageBox(MessageType.Error, ex.Message, new MessageBoxInfo { Title = Core.Data.Res.RS.ERROR });
                }
            }, _selectInstanceToken.Token);
        }
    }
}
