/*
 * Connects a view model's events to UI-side handlers that show dialogs and message boxes, run
 * connection, registration, update and transfer helpers, and decide whether the application must
 * shut down. The constructor subscribes every handler and DetatchEvents removes the same set, so
 * the two lists must change together. Calls that can come from other threads are run synchronously
 * on the stored Dispatcher, which lets results captured in closures be returned to the caller.
 * Backup and restore run on a BackgroundWorker and post their result windows and completion back
 * through the UI thread's Dispatcher. Several shutdown checks run after network work and stop the
 * flow early when one is flagged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;
using Core.Busi.SmartObjects;
using Core.Busi.XactNet;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.MP.XactNet.Model;
using Core.Sys;
using Core.Sys.MVVM;
using Core.UI;
using Core.UI.XactNet;
using Ixrerio.Busi;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.DataTransfer.Model;
using Ixrerio.MP.DataTransfer.Presenter;
using Ixrerio.MP.DataTransfer.ViewModel;
using Ixrerio.MP.XactNet.Presenter;
using Ixrerio.MP.XactNet.ViewModels;
using Ixrerio.UI.DataTransfer;

namespace Ixrerio.App.Helper
{
    public class XnetCommunicationViewLogic
    {
        #region Fields and consts

        /// <summary>
        /// Dictionary keys shared by the backup lambda in DataTransferBackupAsync and by
        /// DoBackupSendRetrieve, which reads the same four entries back on the worker thread.
        /// </summary>
        private const string DATA_TRANSFER_BACKUP_ENGINE = "Engine";
        private const string DATA_TRANSFER_BACKUP_DISPATCHER = "Dispatcher";
        private const string DATA_TRANSFER_BACKUP_IS_RESTORE = "IsRestore";
        private const string DATA_TRANSFER_BACKUP_COMPLETE_ACTION = "CompleteAction";

        private readonly XnetCommunicationViewModel _viewModel;
        /// <summary>
        /// Dispatcher that the connection, registration, shutdown and exit handlers use through
        /// Invoke, which blocks the caller until the action has run.
        /// </summary>
        private Dispatcher _dispatcher;
        /// <summary>
        /// Set by DataTransfer and cleared by its finished handler, which also unhooks itself from
        /// this instance.
        /// </summary>
        private DataTransferConfigViewModel _dataTransferViewModel;
        /// <summary>
        /// Completion callback kept for the DataTransfer dialog, run once when that view model
        /// finishes and then set back to null.
        /// </summary>
        private Action _dataTransferViewOnCompleteAction;
        /// <summary>
        /// At most one helper is kept, because HookUpSmartObjectManager cleans the previous one
        /// before it replaces it.
        /// </summary>
        private SmartObjectManagerViewLogic _smartObjectManagerViewLogic;
        /// <summary>
        /// Non-null only while NeedToShutdown is handling a request; calls that arrive during that
        /// time are ignored.
        /// </summary>
        private ShutdownInfo _needToShutdown;

        #endregion fields and Consts

        #region Construction

        /// <summary>
        /// With a null view model nothing is subscribed. Otherwise the view model's events keep
        /// this object reachable until DetatchEvents runs.
        /// </summary>
        public XnetCommunicationViewLogic(XnetCommunicationViewModel viewModel, Dispatcher dispatcher)
        {
            _viewModel = viewModel;
            _dispatcher = dispatcher;

            if (viewModel != null)
            {
                _viewModel.DoConnection += DoConnection;
                _viewModel.CheckForShutDownEvent += CheckForShutDown;
                _viewModel.DoRegistration += DoRegister;
                _viewModel.DoActivation += DoActivate;
                _viewModel.ShowRequestAssignmentForm += ShowRequestAssignmentForm;
                _viewModel.DoXactNetUpdatesEvent += DoXactNetUpdates;
                _viewModel.DoConfigurationEvent += DoConfiguration;
                _viewModel.InstallNewProfilesEvent += InstallNewProfiles;
                _viewModel.ManageProfileVersionsEvent += ManageProfileVersions;
                _viewModel.InvokeXactNetCommunicateExitedEvent += InvokeXactNetCommunicateExited;
                _viewModel.PostAcceptSmartObjectEvent += AfterAcceptOne;
                _viewModel.InvokeAfterConnectEvent += AfterConnect;
                _viewModel.DoAfterConnectEvent += DoAfterConnect;
                _viewModel.NeedToShutdownEvent += NeedToShutdown;

                _viewModel.ShowStandardClientEvent += ShowStandardClient;
                _viewModel.ShowCancelUploadFormEvent += ShowCancelUpload;
                _viewModel.ShowProgressEvent += ShowProgress;
                _viewModel.DeleteEstimateEvent += DeleteEstimate;
                _viewModel.CopyEstimateEvent += CopyEstimate;
                _viewModel.SendWarning += ShowWarning;
                _viewModel.AskYesNoQuestionEvent += AskYesNoQuestion;
                _viewModel.ShowDataTransfer += ShowDataTransfer;
                _viewModel.ShowDataTransferBackup += DataTransferBackupAsync;
                _viewModel.ImportFilesEvent += ImportFiles;
                _viewModel.ShowDataTransferProfileEvent += ShowDataTransferProfileView;
                _viewModel.DoTransferEvent += DoTransfer;
                _viewModel.CloseTrackerEvent += CloseTracker;
                _viewModel.ShowInfo += ShowInfo;
                _viewModel.HookUpSmartObjectManagerEvent += HookUpSmartObjectManager;
            }
        }

        #endregion Construction

        /// <summary>
        /// Owner for every dialog here. Many calls cast it to UIWindowBase, and AfterConnect reads
        /// its Dispatcher, so it must be set to a UIWindowBase before those events fire.
        /// </summary>
        public UIElement Parent { get; set; }

        #region Private Methods

        private void CloseTracker(ProfileMethods profileMethods, string retrieveDesc)
        {
            // Passes no owner and the application-wide Silent flag to the tracker helper.
            TrackerHelper.CloseTracker(null, profileMethods, ApplicationData.Silent, true, retrieveDesc);
        }

        /// <summary>
        /// Does nothing and returns step unchanged when tracker is null. Otherwise it records the
        /// transfer in the tracker list before it runs, so the entry is there even if progress
        /// stops it. It returns step + 1 once the engine has run, for example 3 becomes 4, whatever
        /// SetValue returns.
        /// </summary>
        private int DoTransfer(XfrDataType type, XfrTracker tracker, [NotNull] IXm8State xm8State, DynamicProgressDelegates dynamicProgressDelegates, string sourcePath, XfrItems xfrItems, int step)
        {
            var confictActions = new ConflictActions();
            if (tracker != null)
            {
                var xfrData = new Ixrerio.UI.DataTransfer.XfrData(type, xm8State, null, xm8State, confictActions, dynamicProgressDelegates)
                    {
                        Prog = tracker.Prog,
                        LogFunction = tracker.WriteLog,
                        Action = XfrAction.Receive,
                        Path = sourcePath,
                        DestType = XfrDestinationType.OpenProfile,
                        Items = xfrItems
                    };
                tracker.List.Add(xfrData);

                // If the progress helper refuses the current item, the transfer is skipped and
                // step is returned without being incremented.
                if (!ProgressHelpers.CurrentItem(xfrData.Prog, xfrData.DisplayName)) return step;

                // Each call builds a fresh engine that shares the XfrData's ConflictActions, so
                // conflict choices stay with this one item.
                var xfrEngine = new Ixrerio.UI.DataTransfer.XfrEngine((UIWindowBase)Parent, null, xm8State, xfrData.ConflictActions);
                xfrEngine.DoTransfer(xfrData);

                if (!ProgressHelpers.SetValue(xfrData.Prog, ++step)) return step;
            }
            return step;
        }

        private void ShowDataTransferProfileView(XfrProfilePresenter xfrProfilePresenter)
        {
            var xfrProfileView = new XfrProfileView();
            xfrProfileView.Initialize(xfrProfilePresenter);
            xfrProfileView.SetOwner(Parent);
            xfrProfileView.ShowDialog();
        }

        private int ImportFiles([NotNull] IXm8State xm8State, [NotNull] XnetConnectResults xnetConnectResults, FENSALIXAssignment fensalixAssignment, List<SmartObject> smartObjects)
        {
            // The progress window opened here is closed in the finally block even if the import
            // throws. In that case no step count is returned and the exception propagates.
            var dynamicProgress = xnetConnectResults.DynamicProgressDelegates.OnOpenDynamicProgress();
            var step = 0;
            try
            {
                var desktopSmartObjectManager = new SmartObjectManager(xm8State, dynamicProgress, null, xnetConnectResults.XfrDelegates);
                // The step count comes from the assignment's ImportFiles through its out
                // parameter.
                fensalixAssignment.ImportFiles(desktopSmartObjectManager, smartObjects, dynamicProgress, out step);
                desktopSmartObjectManager.CleanUp();
            }
            finally
            {
                xnetConnectResults.DynamicProgressDelegates.OnCloseDynamicProgress(dynamicProgress);
            }

            return step;
        }

        /// <summary>
        /// Shows the backup dialog modally. The work happens in the ViewModelFinished handler,
        /// which confirms the action, stores the chosen directory and starts a worker. onComplete
        /// runs on Cancel, when the user declines the confirmation, on worker error, or after the
        /// engine finishes. Results other than OK and Cancel return without it.
        /// </summary>
        public void DataTransferBackupAsync([NotNull] IXm8State xm8State, [NotNull] XfrDelegates xfrDelegates, Action onComplete)
        {
            var dataTransferBackupViewModel = new DataTransferBackupViewModel(xm8State);
            var dataTransferBackupView = new DataTransferBackupView();
            dataTransferBackupView.Initialize(dataTransferBackupViewModel);

            dataTransferBackupViewModel.ViewModelFinished += (sender, args) =>
                {
                    var vm = (DataTransferBackupViewModel)sender;
                    if (vm.Result != Result.OK)
                    {
                        if (vm.Result == Result.Cancel) onComplete();
                        return;
                    }
                    // The result is reset to None before the rest of the handler runs.
                    vm.Result = Result.None;

                    var directory = vm.Directory;
                    var isRestore = vm.RetrieveChecked;
                    var askOnConflict = vm.AskChecked;

                    // An empty directory keeps the stored backup path, and a new non-empty one
                    // replaces it.
                    if (directory.Length > 0 && xm8State.InstanceSettings.DataXferbackupPath != directory)
                    {
                        xm8State.InstanceSettings.DataXferbackupPath = directory;
                    }

                    Dictionary<string, object> dictionary = null;
                    if (isRestore)
                    {
                        var warningMessage = RS.DATA_TRANSFER_RESTORE_CONFIRM;
                        // When "ask" is checked the general restore confirmation is skipped and
                        // each conflict is confirmed through ShowConfirmDialog instead. When it is
                        // unchecked, the user must answer Yes here.
                        if (askOnConflict || MessageBoxNew.YesNoQuestion(Parent, warningMessage, DefaultButton.Button1) == Result.Yes)
                        {
                            XfrConfirmHandler confirmHandler = askOnConflict ? ShowConfirmDialog : null;
                            var backupEngine = new XfrBackupEngine(directory, null, xm8State, xfrDelegates, confirmHandler, false);
                            // DoBackupSendRetrieve requires the engine and a boolean restore flag,
                            // and throws without them.
                            dictionary = new Dictionary<string, object> { { DATA_TRANSFER_BACKUP_ENGINE, backupEngine }, { DATA_TRANSFER_BACKUP_IS_RESTORE, true } };
                        }
                    }
                    else
                    {
                        var warningMessage = RS.DATA_TRANSFER_BACKUP_CONFIRM;
                        if (MessageBoxNew.YesNoQuestion(Parent, warningMessage, DefaultButton.Button1) == Result.Yes)
                        {
                            var backupEngine = new XfrBackupEngine(directory, null, xm8State, xfrDelegates, null, false);
                            dictionary = new Dictionary<string, object> { { DATA_TRANSFER_BACKUP_ENGINE, backupEngine }, { DATA_TRANSFER_BACKUP_IS_RESTORE, false } };
                        }
                    }

                    if (dictionary != null)
                    {
                        // Captures the dispatcher of the thread raising ViewModelFinished, so the
                        // worker can post result windows and the completion back to it.
                        dictionary.Add(DATA_TRANSFER_BACKUP_DISPATCHER, Dispatcher.CurrentDispatcher);
                        dictionary.Add(DATA_TRANSFER_BACKUP_COMPLETE_ACTION, onComplete);

                        // Backup and restore run on a BackgroundWorker so the UI thread stays free
                        // while the engine works. BackupSendRetrieveCompleted unhooks the two static
                        // handlers when the work ends; on a worker error the lambda shows it and runs
                        // onComplete.
                        var backgroundWorker = new BackgroundWorker();
                        // Handlers run in the order they were added. When
                        // BackupSendRetrieveCompleted unsubscribes itself, the invocation already
                        // in progress is not affected, so the error lambda still runs.
                        backgroundWorker.DoWork += DoBackupSendRetrieve;
                        backgroundWorker.RunWorkerCompleted += BackupSendRetrieveCompleted;
                        backgroundWorker.RunWorkerCompleted += (s, e) =>
                            {
                                // A null Error means the worker finished normally, and onComplete
                                // has already been posted by DoBackupSendRetrieve.
                                if (e.Error == null) return;
                                ShowWarning(e.Error.Message);
                                SysAction.RunAction(onComplete);
                            };
                        backgroundWorker.RunWorkerAsync(dictionary);
                    }
                    else
                    {
                        onComplete();
                    }
                };

            dataTransferBackupView.ShowDialog();
        }

        /// <summary>
        /// Static handlers are removed so the local worker holds no references once it completes.
        /// </summary>
        private static void BackupSendRetrieveCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            var backgroundWorker = sender as BackgroundWorker;
            if (backgroundWorker != null)
            {
                backgroundWorker.DoWork -= DoBackupSendRetrieve;
                backgroundWorker.RunWorkerCompleted -= BackupSendRetrieveCompleted;
            }
        }

        /// <summary>
        /// Runs on the worker thread. The engine calls the two display delegates built below, which
        /// hand the work to the UI dispatcher with BeginInvoke and return without waiting.
        /// </summary>
        private static void DoBackupSendRetrieve(object sender, DoWorkEventArgs args)
        {
            var dictionary = args.Argument as Dictionary<string, object>;
            // A missing or wrongly typed argument ends the work silently, without posting the
            // completion action.
            if (dictionary == null) return;

            var isRestore = false;
            object obj;
            dictionary.TryGetValue(DATA_TRANSFER_BACKUP_DISPATCHER, out obj);
            var uiDispatcher = obj as Dispatcher;

            dictionary.TryGetValue(DATA_TRANSFER_BACKUP_ENGINE, out obj);
            var backupEngine = obj as XfrBackupEngine;

            dictionary.TryGetValue(DATA_TRANSFER_BACKUP_COMPLETE_ACTION, out obj);
            var completeAction = obj as Action;

            // Any exception thrown here reaches RunWorkerCompleted as e.Error. The lambda there
            // shows its message and runs onComplete.
            if (!dictionary.ContainsKey(DATA_TRANSFER_BACKUP_IS_RESTORE))
                throw new Exception("You must specify if this is a restore or not");

            obj = dictionary[DATA_TRANSFER_BACKUP_IS_RESTORE];
            if (!(obj is bool))
                throw new Exception("Boolean value expected");

            isRestore = (bool)obj;

            if (uiDispatcher == null || backupEngine == null)
                throw new Exception("Have to have engine and dispatcher");

            Action<object, ProfileMethods, List<Ixrerio.Busi.DataTransfer.XfrData>, string> showXfrResults = (owner, profMethods, xfrDatas, operationTxt) =>
                {
                    uiDispatcher.BeginInvoke((Action)(() =>
                            TrackerUIHelper.ShowXfrResults(owner, profMethods, xfrDatas, operationTxt)));
                };
            Action<object, string> showXfrInfo = (owner, infoText) =>
                    {
                        uiDispatcher.BeginInvoke((Action)(() =>
                                TrackerUIHelper.ShowXfrInfo(owner, infoText)));
                    };

            // Only a restore receives showXfrInfo. A backup send gets just the results display.
            if (isRestore)
                backupEngine.DoBackupRestore(showXfrResults, showXfrInfo);
            else
                backupEngine.DoBackupSend(showXfrResults);

            // Posted after the engine returns, so the completion runs on the UI thread after any
            // result windows that were already queued.
            if (completeAction != null)
                uiDispatcher.BeginInvoke(completeAction);
        }

        /// <summary>
        /// The callback gives the confirm dialog its owner and shows it modally. XfrEngineMethods
        /// builds the presenter and reports through sameActionFor which choice to reuse for later
        /// conflicts.
        /// </summary>
        internal XfrConfirmFlag ShowConfirmDialog([NotNull] Ixrerio.Busi.DataTransfer.XfrData xfrData, [NotNull] out ConflictSameActionForEnum sameActionFor)
        {
            return XfrEngineMethods.ShowConfirmDialog(xfrData, presenter =>
                {
                    var dialog = new XfrConfirmDialogView();
                    dialog.SetOwner(Parent);
                    dialog.ShowDialog(presenter);
                }, out sameActionFor);
        }

        private void DataTransfer([NotNull] IXm8State xm8State, [NotNull] XfrDelegates xfrDelegates, Action onComplete)
        {
            // The view model is stored in a field so the finished handler can unsubscribe from
            // this same instance.
            _dataTransferViewModel = new DataTransferConfigViewModel(xm8State, null, TransferSelectionEnum.Unknown, null, null, null, null, false);
            _dataTransferViewOnCompleteAction = onComplete;
            _dataTransferViewModel.ViewModelFinished += DataTransferMainViewModelOnViewModelFinished;

            var view = new DataTransferConfigView();
            view.Initialize(_dataTransferViewModel);
            view.SetOwner(Parent);
            view.ShowDialog();
        }

        /// <summary>
        /// Unhooks, clears the field, then runs and forgets the stored completion, so one
        /// DataTransfer call leads to at most one completion.
        /// </summary>
        private void DataTransferMainViewModelOnViewModelFinished(object sender, ViewModelBaseEventArgs viewModelBaseEventArgs)
        {
            if (_dataTransferViewModel != null)
                _dataTransferViewModel.ViewModelFinished -= DataTransferMainViewModelOnViewModelFinished;
            _dataTransferViewModel = null;

            SysAction.RunAction( _dataTransferViewOnCompleteAction );
            _dataTransferViewOnCompleteAction = null;
        }

        public void ShowDataTransfer(DataTransferConfigViewModel viewModel)
        {
            var view = new DataTransferConfigView();
            view.Initialize(viewModel);
            // If SetOwner fails, the exception is swallowed and the dialog opens without an owner.
            if (Parent != null)
            {
                try
                {
                    view.SetOwner(Parent);
                }
                catch { }
            }
            try
            {
                view.ShowDialog();
            }
            catch (Exception exception)
            {
                // Only the exception whose message equals the engine's no-license text is
                // swallowed. Any other is rethrown with its original stack.
                if (!exception.Message.Equals(Ixrerio.UI.DataTransfer.XfrEngine.NO_LICENSE_MESSAGE))
                    throw;
            }
        }

        private void ManageProfileVersions([NotNull] IXm8State xm8State, [NotNull] XfrDelegates xfrDelegates)
        {
            // After reconciling, the shutdown check uses the delegates from
            // ControlCenterSingleton, because no delegates are passed in.
            Xact.ReconcileProfiles(xm8State, true, false, false, xfrDelegates);
            CheckForShutDown();
        }

        private int InstallNewProfiles([NotNull] IXm8State xm8State, [NotNull] XnetConnectResults xnetConnectResults)
        {
            int numberInstalled;
            // A null xnetConnectResults gives null delegates here, and CheckForShutDown then falls
            // back to the singleton's delegates.
            XactNetConnect.InstallNewProfiles(null, xm8State, (UIWindowBase)Parent, out numberInstalled, xnetConnectResults == null ? null : xnetConnectResults.XfrDelegates);
            CheckForShutDown(xnetConnectResults == null ? null : xnetConnectResults.XfrDelegates);
            return numberInstalled;
        }

        private void DoConfiguration([NotNull] IXm8State xm8State)
        {
            XactNetConnect.DoConfiguration((UIWindowBase)Parent, xm8State);
        }

        public void DoXactNetUpdates([NotNull] IXm8State xm8State, [NotNull] XnetConnectResults xnetConnectResults)
        {
            XactNetConnect.DoUpdates((UIWindowBase)Parent, xm8State, true, true, xnetConnectResults);
            // Checks for shutdown right after the updates, using this connection's delegates.
            CheckForShutDown(xnetConnectResults.XfrDelegates);
        }

        private void ShowRequestAssignmentForm(RequestFormPresenter requestFormPresenter)
        {
            var view = new RequestFormView();
            view.Initialize(requestFormPresenter);
            view.SetOwner(Parent);
            view.ShowDialog();
        }

        /// <summary>
        /// This runs on the calling thread, unlike DoRegister. It returns true only when the dialog
        /// returns OK, the latch protocol succeeds, no shutdown is flagged, and Demo is no longer
        /// available. For example, a successful latch with Demo still available shows the info
        /// message and returns false.
        /// </summary>
        private bool DoActivate([NotNull] IXm8State xm8State, [NotNull] XnetConnectResults xnetConnectResults)
        {
            var retVal = false;
            using (var dlg = new ActivateDemo())
            {
                dlg.Initialize(xm8State);
                var diaRes = dlg.ShowDialog();
                if (diaRes == System.Windows.Forms.DialogResult.OK)
                {
                    // The smart-object results are reset before the latch protocol runs.
                    xnetConnectResults.SOResults.Reset();
                    retVal = Xact.DoLatchProtocol(xm8State, xnetConnectResults.ConnectionResults);
                    // A shutdown flagged during activation returns false before the Demo check or
                    // any message.
                    if (CheckForShutDown(xnetConnectResults.XfrDelegates))
                        return false;

                    if (retVal && !xm8State.IsAvailable(AvailableEnum.Demo))
                        return true;

                    MessageBoxNew.Info(Parent, RS.DEMO_ACTIVATE_INFO3);
                }
            }
            return false;
        }

        /// <summary>
        /// Runs on the stored dispatcher and blocks until done. Both checks always run, because
        /// neither test short-circuits the other, and the result is true if either reports a
        /// shutdown.
        /// </summary>
        private bool CheckForShutDown(SmartObjectResults soResults)
        {
            var retVal = false;
            // Invoke is synchronous, so retVal is set inside the lambda before it is returned
            // below.
            _dispatcher.Invoke(
                DispatcherPriority.Normal,
                new Action(() =>
                    {
                        if (XactNetConnect.CheckForShutdown((UIWindowBase)Parent, soResults))
                            retVal = true;

                        if (InvokeShuttingDownForSmallUpdates( soResults ) )
                            retVal = true;

                        // If shutting down (IXRERIO closing), don't clear the message or it won't be displayed
                        if (soResults != null && (soResults.ConnectionResults.ShutdownInfo.MessageShown))
                        {
                            soResults.ConnectionResults.ShutdownInfo.Message = null;
                            soResults.ConnectionResults.ShutdownInfo.MessageShown = false;
                        }
                    }));
            return retVal;
        }

        private void DoConnection(RequestForUsersEnum requestForUsers, [NotNull] IXm8State xm8State, [NotNull] XnetConnectResults xnetConnectResults)
        {
            // Connection parameters are built on the dispatcher thread. RequestForUsers is then
            // overridden with the caller's value.
            _dispatcher.Invoke(
                DispatcherPriority.Normal,
                new Action(() =>
                    {
                        var connectParams = ConnectParams.GetDefaults(xm8State, true);
                        connectParams.ConnectionParams.RequestForUsers = requestForUsers;
                        XactNetConnect.DoConnect((UIWindowBase)Parent, xm8State, connectParams, xnetConnectResults);
                    }));
        }

        private bool DoRegister([NotNull] IXm8State xm8State, [NotNull] XfrDelegates xfrDelegates)
        {
            var retVal = false;
            _dispatcher.Invoke(
                DispatcherPriority.Normal,
                new Action(() =>
                    {
                        // The registration result is captured in retVal, which is read only after
                        // the synchronous Invoke returns.
                        retVal = XactNetConnect.DoRegister((UIWindowBase)Parent, xm8State, xfrDelegates);
                    }));
            return retVal;
        }

        private bool ShowStandardClient([NotNull]IXm8State xm8State, ConnectionParams connectionParams, ConnectionResults connectionResults, bool isAdmin)
        {
            // The client is disposed when the block ends, whichever way the dialog closes.
            using (var standardClient = new StandardClient
                {
                    User = xm8State.UserCode,
                    SideWin = true,
                    Silent = true
                })
            {
                standardClient.Initialize(ClientStyleEnum.Normal, connectionParams, xm8State, connectionResults);
                // The client is registered as the admin client before ShowDialog runs, and the
                // dialog's boolean result is returned.
                var xfrXactNet = new XfrXactNet(xm8State);
                xfrXactNet.SetAdminClient(standardClient);
                if (!standardClient.ShowDialog(isAdmin)) return false;
            }
            return true;
        }

        private bool CopyEstimate(string profile, string name, [NotNull] IXm8State xm8State, IEstimate targetTbl, string userCode)
        {
            // The same name is passed for both name parameters, and the copy is recorded with
            // AuditType.Copied.
            return EstimateUtil.CopyEstimate(profile, name, name, xm8State, targetTbl, AuditType.Copied, false, userCode);
        }

        private void DeleteEstimate(string profile, string name, IEstimate targetTbl)
        {
            EstimateUtil.DeleteEstimate(profile, name, targetTbl);
        }

        private void ShowProgress(ArchiveProgressFormPresenter archiveProgressFormPresenter)
        {
            var view = new ArchiveProgressFormView();
            view.Initialize(archiveProgressFormPresenter);
            view.SetOwner(Parent);
            // Unlike the other views this one is modeless. Show returns at once, so the caller
            // continues while the progress window is open.
            view.Show();
        }

        private void ShowCancelUpload(CancelUploadDialogPresenter cancelUploadDialogPresenter)
        {
            var view = new CancelUploadDialogView();
            view.SetOwner(Parent);
            view.ShowDialog(cancelUploadDialogPresenter);
        }

        private void ShowInfo(string info)
        {
            MessageBoxNew.Info(Parent, info);
        }

        private void ShowWarning(string warning)
        {
            MessageBoxNew.Warning(Parent, warning);
        }

        private Result AskYesNoQuestion(string question)
        {
            return MessageBoxNew.YesNoQuestion(Parent, question);
        }

        /// <summary>
        /// With no delegates passed it uses ControlCenterSingleton's. If those are null too, it
        /// reports no shutdown.
        /// </summary>
        private bool CheckForShutDown(XfrDelegates xfrDelegates = null)
        {
            if (xfrDelegates == null)
                xfrDelegates = ControlCenterSingleton.Instance.XfrDelegates;
            if (xfrDelegates == null) return false;
            return CheckForShutDown(xfrDelegates.SOResults);
        }

        private void HookUpSmartObjectManager(DesktopSmartObjectManager manager)
        {
            // The previous helper is cleaned before it is replaced. The new one takes Parent as
            // its owner only at creation, so a later change to Parent does not reach it.
            if (_smartObjectManagerViewLogic != null)
                _smartObjectManagerViewLogic.Clean();

            _smartObjectManagerViewLogic = new SmartObjectManagerViewLogic(manager) { Owner = Parent };
        }

        private void PromptPLXNet()
        {
            // The first resource string sits on its own line. The next two follow on a second
            // line, separated by a space.
            var message = string.Format("{0}\n{1} {2}", RS.DATA_TRANS_PL_REQUEST_MSG, RS.DATA_TRANS_GO_TO_OUTBOX_MSG, RS.DATA_TRANS_GO_OR_CANCEL_MSG);
            MessageBoxNew.OKCancelQuestion(Parent, message);
        }

        private bool InvokeShuttingDownForSmallUpdates(SmartObjectResults soResults)
        {
            return ShuttingDownForSmallUpdates(soResults);
        }

        private bool ShuttingDownForSmallUpdates(SmartObjectResults soResults)
        {
            // Asks the user about small updates before reading ShuttingDown. If the results object
            // is null, nothing is shut down and the method returns false.
            Xact.AskAboutSmallUpdates(soResults);

            if (soResults != null && soResults.ShuttingDown)
            {
                // Blocks until the dispatcher reaches idle priority. It returns true even when
                // _viewModel is null and ShutDown is not called.
                _dispatcher.Invoke(DispatcherPriority.ApplicationIdle, new Action(() =>
                    {
                        if (_viewModel != null)
                        {
                            JalterelMessage.Instance().ShutDown(false);
                        }
                    }));
                return true;
            }
            return false;
        }
        #endregion Private Methods

        /// <summary>
        /// Removes the same handlers the constructor added, then cleans the smart-object helper.
        /// The helper reference itself is kept.
        /// </summary>
        public void DetatchEvents()
        {
            if (_viewModel != null)
            {
                _viewModel.DoConnection -= DoConnection;
                _viewModel.CheckForShutDownEvent -= CheckForShutDown;
                _viewModel.DoRegistration -= DoRegister;
                _viewModel.DoActivation -= DoActivate;
                _viewModel.ShowRequestAssignmentForm -= ShowRequestAssignmentForm;
                _viewModel.DoXactNetUpdatesEvent -= DoXactNetUpdates;
                _viewModel.DoConfigurationEvent -= DoConfiguration;
                _viewModel.InstallNewProfilesEvent -= InstallNewProfiles;
                _viewModel.ManageProfileVersionsEvent -= ManageProfileVersions;
                _viewModel.InvokeXactNetCommunicateExitedEvent -= InvokeXactNetCommunicateExited;
                _viewModel.PostAcceptSmartObjectEvent -= AfterAcceptOne;
                _viewModel.InvokeAfterConnectEvent -= AfterConnect;
                _viewModel.DoAfterConnectEvent -= DoAfterConnect;
                _viewModel.NeedToShutdownEvent -= NeedToShutdown;

                _viewModel.ShowStandardClientEvent -= ShowStandardClient;
                _viewModel.ShowCancelUploadFormEvent -= ShowCancelUpload;
                _viewModel.ShowProgressEvent -= ShowProgress;
                _viewModel.DeleteEstimateEvent -= DeleteEstimate;
                _viewModel.CopyEstimateEvent -= CopyEstimate;
                _viewModel.SendWarning -= ShowWarning;
                _viewModel.AskYesNoQuestionEvent -= AskYesNoQuestion;
                
                _viewModel.ImportFilesEvent -= ImportFiles;
                _viewModel.ShowDataTransferProfileEvent -= ShowDataTransferProfileView;
                _viewModel.ShowDataTransfer -= ShowDataTransfer;
                _viewModel.ShowDataTransferBackup -= DataTransferBackupAsync;
                _viewModel.DoTransferEvent -= DoTransfer;
                _viewModel.CloseTrackerEvent -= CloseTracker;
                _viewModel.ShowInfo -= ShowInfo;
                _viewModel.HookUpSmartObjectManagerEvent -= HookUpSmartObjectManager;
            }

            if (_smartObjectManagerViewLogic != null)
                _smartObjectManagerViewLogic.Clean();
        }

        private void InvokeXactNetCommunicateExited([NotNull]IXm8State xm8State, [NotNull]XnetConnectResults xnetConnectResults)
        {
            _dispatcher.Invoke(
                DispatcherPriority.Normal,
                new Action(() =>
                {
                    Xact.XactNetCommunicateExited(xm8State, xnetConnectResults);
                }));
        }

        /// <summary>
        /// reason is assigned through the out parameter inside the synchronous Invoke, so it holds
        /// the value from PostAcceptSmartObject by the time it is returned.
        /// </summary>
        private string AfterAcceptOne(PostAcceptSmartObjectArgs args)
        {
            string reason = null;
            _dispatcher.Invoke(
                DispatcherPriority.Normal,
                new Action(() => LaunchSpecial.PostAcceptSmartObject(args, out reason)));
            return reason;
        }

        private void AfterConnect([NotNull] IXm8State xm8State, [NotNull] XfrDelegates xfrDelegates, ConnectionResults connectionResults)
        {
            // Stops at once if the connection already carries a shutdown.
            if (BaseClient.CheckForShutdown((UIWindowBase)Parent, connectionResults)) return;

            var checkFlagForAdd = false;
            if (!Xact.CheckProfiles(true, xm8State, ref checkFlagForAdd, xfrDelegates))
            {
                // When the profile check fails, a NoProfiles shutdown is recorded and checked
                // again, so the shutdown that the first check passed over is now acted on.
                connectionResults.ShutdownInfo.SetShutdown(ShutdownReason.NoProfiles);
                BaseClient.CheckForShutdown((UIWindowBase)Parent, connectionResults);
                return;
            }

            // Parent's dispatcher runs the accept step. On that thread it runs inline; from
            // another thread it is queued with BeginInvoke, and AfterConnect returns before it
            // runs.
            var dispatcher = Parent.Dispatcher;
            Action method = () =>
                {
                    SmartObjectManager.AcceptSmartObjectsForceUI(xm8State, (UIWindowBase)Parent, xfrDelegates, _viewModel.MILUpdateComplete);

                    // A shutdown flagged while smart objects were accepted skips the idle-time
                    // follow-up.
                    if (CheckForShutDown(xfrDelegates)) return;
                    // The follow-up waits until the stored dispatcher reaches idle priority, so it
                    // runs after pending UI work.
                    _dispatcher.Invoke(DispatcherPriority.ApplicationIdle, new Action(() =>
                        {
                            _viewModel.ThreadIdleAfterConnect();
                        }));
                };

            if (dispatcher.CheckAccess())
            {
                method.Invoke();
            }
            else
            {
                dispatcher.BeginInvoke(DispatcherPriority.Normal, method);
            }
        }

        private bool DoAfterConnect([NotNull] IXm8State xm8State, [NotNull] XnetConnectResults xnetConnectResults)
        {
            // Shutdown is checked before and after the license and pending-update checks. A
            // shutdown flagged by then returns false and skips every refresh.
            if (CheckForShutDown(xnetConnectResults.XfrDelegates))
                return false;

            Xact.CheckForLicenseChanges(xm8State, xnetConnectResults);
            Xact.CheckForPendingUpdates(Parent, xm8State, xnetConnectResults);

            if (CheckForShutDown(xnetConnectResults.XfrDelegates))
                return false;

            // The four refreshes run only after both shutdown checks have passed. The method then
            // returns true.
            _viewModel.RefreshCurrentSmartObjectBox();
            _viewModel.RefreshProjects();
            _viewModel.RefreshPriceLists();
            _viewModel.RefreshContacts();

            return true;
        }

        private void NeedToShutdown(ShutdownInfo shutdownInfo)
        {
            // Requests that arrive while one is being handled are dropped rather than queued.
            if (_needToShutdown != null) return;
            _needToShutdown = shutdownInfo;

            // Invoke blocks until the dispatcher is idle. The field therefore stays set for the
            // whole handling, and the finally block clears it so a later request is processed.
            _dispatcher.Invoke(
                DispatcherPriority.ApplicationIdle,
                new Action(() =>
                    {
                        try
                        {
                            if (BaseClient.CheckForShutdown((UIWindowBase)Parent, _needToShutdown))
                            {
                                if (_needToShutdown.Restart)
                                {
                                    // MessageShown makes sure the restart notice is shown at most
                                    // once for this ShutdownInfo.
                                    if (!_needToShutdown.MessageShown)
                                    {
                                        _needToShutdown.MessageShown = true;
                                        MessageBoxNew.InfoNoParent(RS.MAINWIN_NEED_RESTART_IXRERIO(ApplicationData.GetApplicationForDisplay()));
                                    }
                                }

                                // Shutdown runs only when the base client's check confirms it, and
                                // it passes the Restart flag through.
                                JalterelMessage.Instance().ShutDown(_needToShutdown.Restart);
                            }
                        }
                        finally
                        {
                            _needToShutdown = null;
                        }
                    }));
        }
    }
}
