/*
 * Saves the open estimate and runs the commands that sit around saving. The save path runs through
 * DoSave, then the pre-save step and the estimate checks, then DoSaveHelper's estimate-record save
 * and state save. Every outcome ends in AfterSave, which refreshes the project list, may raise
 * Exit, then clears the busy state and runs the caller's callback on the dispatcher. Save As
 * either builds a separate valuation document or renames the open estimate in place and copies its
 * attachment cache. The file also opens help after resolving a help path once, drives the payment
 * tracker dialogs and status changes, and runs quick copy. Most steps are chained through
 * callbacks, so their order comes from the nesting rather than from the order of the lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Versioning;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using System.Xml.XPath;

using Core.Busi;
using Core.Busi.XactNet;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Sys;

using Ixrerio.Busi;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Busi.XssCache;
using Ixrerio.Data;
using static Ixrerio.Data.Access;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.Contact.Presenter;
using Ixrerio.MP.DataTransfer.ViewModel;
using Ixrerio.MP.EW.Model;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.MP.Global;
using Ixrerio.MP.Low;
using Ixrerio.MP.Low.Model;
using Ixrerio.MP.Low.Presenter;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Model.PaymentTracker;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.Proj.Presenter.PaymentTracker;
using Ixrerio.MP.WorkOrder.Model;
using Ixrerio.MP.WorkOrder.Presenter;
using Ixrerio.Rpt.DataParse;
using Ixrerio.Rpt.DataReports;

namespace Ixrerio.MP.EW.Presenter
{
    public partial class EstimateWriterPresenter : Presenter<EstimateWriterModel>, IDisposable
    {
        #region Saving

        /// <summary>
        /// A plain save that keeps the window open. It passes no callback, so AfterSave only
        /// refreshes the list and resets the busy state. keepFocus lets the caller leave keyboard
        /// focus where it is.
        /// </summary>
        private void OnSave(bool refreshProjectSL, bool keepFocus = false)
        {
            DoSave(false, false, refreshProjectSL, null, keepFocus);
        }
        private void OnSaveAndExit()
        {
            // Without AllowChanges nothing is written and the window simply exits through OnExit.
            // With changes allowed, IsBusy is raised here and is lowered again by AfterSave.
            if (AllowChanges)
            {
                IsBusy = true;
                // The sketch presenter is told to exit before DoSave starts, so its exit runs
                // ahead of the estimate being written.
                if (_sketchPresenter != null)
                {
                    _sketchPresenter.OnExit();
                }

                // exitAfterSave only takes effect on success. Every failure path calls AfterSave
                // with doExit false, so a failed save keeps the window open.
                bool exitAfterSave = true;
                bool skipAddIfNotExist = false;
                bool refreshProjectSL = true;
                // The callback runs from AfterSave, after Exit has already been raised on success.
                DoSave(exitAfterSave, skipAddIfNotExist, refreshProjectSL, delegate
                {
                    try
                    {
                        IsBusy = false;
                    }
                    catch
                    {
                    }
                }, false);
            }
            else
            {
                OnExit();
            }
        }

        /// <summary>
        /// Save pipeline: the Galtavex pre-save step, then integrity tests, version stamp, audit,
        /// optional auto mini-update, then the asynchronous EDPL save. Every path ends in
        /// AfterSave, which clears IsBusy and runs onComplete.
        /// </summary>
        private void DoSave(bool exitAfterSave, bool skipAddIfNotExist, bool refreshProjectSL, Action onComplete = null, bool keepFocus = false)
        {
            // ClearFocus is copied into a local before the null check. A handler removed between
            // the check and the call therefore cannot cause a null invoke.
            if (!keepFocus)
            {
                var focusNone = ClearFocus;

                if (focusNone != null)
                    focusNone();
            }
            // Setting both due time and period to Infinite stops the auto-save timer, so it cannot
            // start a second save while this one is in flight.
            if (_autoSaveTimer != null)
            {
                _autoSaveTimer.Change(Timeout.Infinite, Timeout.Infinite);
            }

            // The busy status is set synchronously, before any of the callback chain runs.
            // AfterSave clears it again.
            StatusMessage = RS.USER_INFORMATION_BUSY_SAVING;
            StateChangedHandlerAsync(delegate
                {
                    // retVal false from the pre-save step skips every later step and goes straight
                    // to AfterSave without exit. skipMiniUpdate lets the pre-save step suppress
                    // the auto mini-update below.
                    HandleGaltavexPreSaveAsync(delegate(bool retVal, bool skipMiniUpdate)
                    {
                        if (retVal)
                        {
                            RunIntegrityTests();

                            // data is the audit flag for unsaved changes: "0" when EstData.Changed
                            // is false, "1" when it is true, in which case UpdateModified also
                            // runs. SetSUVer runs either way.
                            string data = "0";
                            EstData.SetSUVer();
                            if (EstData.Changed)
                            {
                                UpdateModified();
                                data = "1";
                            }
                            // The currency comes from the price list only when the PL, its PLDoc
                            // and its PLInfo are all present. Otherwise the estimate keeps the
                            // currency it already has.
                            var pl = EDPL.PL;
                            if (pl != null && pl.PLDoc != null && pl.PLDoc.PLInfo != null)
                                EstData.Info.Currency = pl.PLDoc.PLInfo.Currency;

                            SaveMasterInfo();

                            // The audit entry records the QuickLookup total as it stands after
                            // SaveMasterInfo, before CheckGrandTotal runs.
                            EstData.ProjectAuditTrail(AuditType.UPDATE_PROJECT, data, EstData.QuickLookup.Total, string.Empty, string.Empty, string.Empty);
                            CheckGrandTotal();
                            // A mini-update is packaged from the checkpoint price list before the
                            // main save is written.
                            // EDPL.CheckForAutoUpdate (another version's) -> the same test on the estimate's
                            // auto-update snapshot (AutoUpdateData.UpdateNeeded), unless the pre-save step skips it.
                            if(!skipMiniUpdate && AutoUpdate != null && AutoUpdate.UpdateNeeded)
                            {
                                PackageEstimate me =
                                new PackageEstimate(EstData, EDPL.CheckPointPL);
                                me.CreateAutoMiniUpdate(AutoUpdate);                                                                   
                                // A new snapshot from what was sent ("build this object when the estimate is
                                // loaded or last sent").
                                AutoUpdate = new AutoUpdateData(EstData);
                                // XactNet is refreshed only when a mini-update was actually
                                // packaged.
                                JalterelMessage.Instance().RefreshXactNet();
                            }
                            // The record save starts only when the pre-save step succeeded.
                            DoSaveHelper(exitAfterSave, skipAddIfNotExist, refreshProjectSL, onComplete);
                        }
                        else
                        {
                            AfterSave(false, refreshProjectSL, onComplete);
                        }
                    });
                });
        }

        /// <summary>
        /// Saves in two stages: the estimate record first, then the state, which is attempted only
        /// after the record save succeeds. Changed is cleared as soon as the record is stored. A
        /// state-save reason only raises a warning and still leads to AfterSave with the requested
        /// exit. A record failure warns and passes doExit false.
        /// </summary>
        private void DoSaveHelper(bool exitAfterSave, bool skipAddIfNotExist, bool refreshProjectSL, Action onComplete)
        {
                // EDPL.SaveAsync(exit, skipAddIfNotExist, cb) (another version's) -> this EDPL's estimate save, closing
                // when the window exits after it; its record save updates the estimate's row (UpdateDoc), so there is no
                // add-if-missing step for skipAddIfNotExist to skip. Its failure text is the one its record save gives.
                EDPL.SaveEstimateAsync(exitAfterSave, delegate(bool retValue)
                {
                    // The error text is computed up front but is only used on the failure branch.
                    string error = retValue ? string.Empty : RS.COULD_NOT_SAVE_ESTIMATE_RECORD;
                    if (retValue)
                    {
                        EstData.Changed = false;
                        // The state's async save is IXm8StateAsync's (063's Xm8State, the model's state, holds it; 041's
                        // JalterelControlPresenter reaches it the same way).
                        ((Ixrerio.Interface.ITables.IXm8StateAsync)_model.State).SaveAsync(delegate(string reason)
                        {
                            if (!string.IsNullOrEmpty(reason))
                            {
                                _estimateDialogsInstance.SendWarning(reason);
                            }
                            AfterSave(exitAfterSave, refreshProjectSL, onComplete);
                        });
                    }
                    else
                    {
                        _estimateDialogsInstance.SendWarning(error);
                        AfterSave(false, refreshProjectSL, onComplete);
                    }
                });

        }

        /// <summary>
        /// Posts a progress line to the UI thread. For example, remaining = 3 shows "Uploading
        /// Files. 3 remaining."
        /// </summary>
        private void DisplayItemsRemaining(int remaining)
        {
            BeginInvoke(delegate
            {
                StatusMessage = string.Format("Uploading Files. {0} remaining.", remaining);
            });
        }

        /// <summary>
        /// Queuing the work on the thread pool and then marshalling it back through BeginInvoke
        /// means the finishing steps never run inline inside the save callback that called
        /// AfterSave. Exit is raised before IsBusy and the status are cleared and before onComplete
        /// runs, so onComplete sees the window already exited.
        /// </summary>
        private void AfterSave(bool doExit, bool refreshProjectSL, Action onComplete)
        {
            ThreadPool.QueueUserWorkItem(delegate
            {
                BeginInvoke(delegate
                {
                    // A full refresh is requested when asked for. Otherwise the project list is
                    // refreshed with the ProjectStatusChanged reason.
                    if (refreshProjectSL)
                    {
                        JalterelMessage.Instance().RefreshProjectSL();
                    }
                    else
                    {
                        // BroadcastPropertyChanged(CClmProject.STATUS_NAME) (another version's) -> the project list's
                        // refresh for a changed project status.
                        JalterelMessage.Instance().RefreshProjectSL(RefreshPagedDataEventArgs.RefreshReason.ProjectStatusChanged, null);
                    }

                    if (doExit)
                    {
                        if (Exit != null)
                        {
                            Exit(this);
                        }
                    }
                    IsBusy = false;
                    StatusMessage = string.Empty;
                    SysAction.RunAction(onComplete);
                });
            });
        }

        /// <summary>
        /// With no dispatcher, or when already on the dispatcher's thread, the action runs
        /// synchronously. Only calls from other threads are queued with Dispatcher.BeginInvoke.
        /// </summary>
        private void BeginInvoke(Action action)
        {
            if (_dispatcher == null)
            {
                SysAction.RunAction(action);
            }
            else
            if (_dispatcher.CheckAccess())
            {
                SysAction.RunAction(action);
            }
            else
            {
                _dispatcher.BeginInvoke(action);
            }
        }

        #region Save As

        /// <summary>
        /// Adds a new estimate built from estDoc through a transaction, and runs onSaveComplete in
        /// both outcomes. For a normal save-as, SavbrimeRelInfo(true) runs on the current estimate
        /// first; valuations skip it.
        /// </summary>
        private void SaveAsAsync([NotNull] EstimateDoc estDoc, bool isValuation, [CanBeNull] Action onSaveComplete)
        {
            if (!isValuation)
            {
                _model.EstData.SavbrimeRelInfo(true);
            }

            EstData esd = new EstData(estDoc, true, _model.State);
            // If the transactional add fails, the error status is shown while the state is saved.
            // Any state-save error is raised as a warning, then the status is cleared.
            if (TransactionalEstimateAdmin.AddEstimateWithTransaction(esd))
            {
                SysAction.RunAction(onSaveComplete);
            }
            else
            {
                StatusMessage = RS.ADD_PROJECT_ERROR;
                string error;
                if (!_model.State.Save(out error))
                {
                    SendWarning(error);
                }

                StatusMessage = string.Empty;
                SysAction.RunAction(onSaveComplete);
            }
        }
        #endregion

        #endregion

        #region Help Menu

        public void OnApplicationHelp()
        {
            // _helpPath is resolved on first use. When it is empty, SetHelpPathAsync fills it and
            // the help opens in the callback; later calls open it directly.
            if (string.IsNullOrEmpty(_helpPath))
            {
                SetHelpPathAsync(FinishApplicationHelp);
            }
            else
            {
                FinishApplicationHelp();
            }
        }
        private void FinishApplicationHelp()
        {
            // The build-product script is generated from the instance product, instance type and
            // company type before the culture-specific web help file is launched.
            var state = _model.EstData.Xm8State;
            RealTTrainBusi.GenerateBuildProductScript(_helpPath, state.InstanceProduct, state.InstanceType, state.CompanyType);
            string error;
            App.LaunchAppForFile(RealTTrainBusi.GetWebHelpFilePath(state.CultureCode), out error);
        }

        public void OnCustomHelpMenuClicked(string path)
        {
            if (string.IsNullOrEmpty(_helpPath))
            {
                // The path is captured in the closure, so the file the user clicked is the one
                // opened once the help path resolves.
                SetHelpPathAsync(delegate
                {
                    FinishCustomHelp(path);
                });
            }
            else
            {
                FinishCustomHelp(path);
            }
        }
        private void FinishCustomHelp(string path)
        {
            var state = _model.EstData.Xm8State;
            // The same product script is regenerated before the custom help file is launched.
            RealTTrainBusi.GenerateBuildProductScript(_helpPath, state.InstanceProduct, state.InstanceType, state.CompanyType);
            string error;
            App.LaunchAppForFile(path, out error);
        }

        #endregion

        /// <summary>
        /// Leaves without saving. It runs the sketch algorithm when a sketch presenter exists,
        /// unhooks the productivity statistics events, then raises Exit.
        /// </summary>
        private void OnExit()
        {
            if (_sketchPresenter != null)
                _sketchPresenter.RunAlgorithm();

            _productivityStatistics.UnhookEvents();

            if (Exit != null)
            {
                Exit(this);
            }
        }

        #region Complete Tab Commands

        /// <summary>
        /// The NotNull getters depend on SetupCompleteTabCommands having run first, because it is
        /// the only shown place that assigns these commands.
        /// </summary>
        public RelayCommand WorkOrderCommand
        {
            [NotNullAttribute]
            get;
            [NotNullAttribute]
            private set;
        }
        public RelayCommand UnderwritingChecklistCommand
        {
            [NotNullAttribute]
            get;
            [NotNullAttribute]
            private set;
        }
        public RelayCommand PaymentTrackerCommand
        {
            [NotNullAttribute]
            get;
            [NotNullAttribute]
            private set;
        }

        private void SetupCompleteTabCommands()
        {
            WorkOrderCommand              = new RelayCommand(OnWorkOrder);
            UnderwritingChecklistCommand  = new RelayCommand(OnUnderwriting);
            PaymentTrackerCommand         = new RelayCommand(OnPaymentTracker);
        }

        private void OnWorkOrder()
        {
            // The work order list is built over the price-list estimate and handed to the
            // window-opening action.
            var state = new WorkOrderSLModel(SmartListModel.SLFlags.SL_NONE, _model.EstDataPriceList);
            var presenter = new WorkOrderSLPresenter(state);
            SysAction.RunAction(_openWorkOrderSL, presenter);
        }

        private void OnUnderwriting()
        {
            // The checklist form opens read-only when the estimate's status is read-only.
            var model = new UnderwritingChecklistFormModel(_model.EstData, _model.EstData.IsReadOnlyStatus());
            var presenter = new UnderwritingChecklistFormPresenter(model);
            SysAction.RunAction(_openUnderwritingChecklist, presenter);
        }

        private void OnPaymentTracker()
        {
            // While a collaboration is in progress, the user must confirm the status change. A
            // "no" does nothing. A "yes" runs the inspection, and the tracker opens only when the
            // inspection reports all items valid.
            if (_model.EstData.IsCollaborateInProgress())
            {
                string questionString = RS.ACCESSING_PAYMENT_TRACKER_WILL_CHANGE_THE_STATUS_OF_YOUR_COLLABORATION;
                AskYesNoQuestion(questionString, delegate(bool result)
                {
                    if (result)
                    {
                        AccessPaymentTrackerMessageClosed(delegate(bool allValid)
                                                             {
                                                                 // The stored inspection callback is cleared as soon
                                                                 // as it fires, so a later inspection does not reopen
                                                                 // the tracker.
                                                                 _onInspectionComplete = null;
                                                                 if (allValid)
                                                                     ShowPayTrackAfterMessage(true);
                                                             });
                    }
                });
            }
            else
                ShowPayTrackAfterMessage(false);
        }

        private void AccessPaymentTrackerMessageClosed([NotNullAttribute] Action<bool> onComplete)
        {
            // The callback is parked in _onInspectionComplete for the inspection run with
            // RunOnComplete to invoke when it finishes.
            _onInspectionComplete = onComplete;
            ShowInspection(InspSettingsEnum.RunOnComplete);
        }

        private void ShowPayTrackAfterMessage(bool openFromCollaborateInProgress)
        {
            // OpenFromCollaborateInProgress is raised only around the InspectionComplete status
            // change and is reset straight after it.
            if (openFromCollaborateInProgress)
            {
                ChangeStatusPresenter.OpenFromCollaborateInProgress = true;
                ChangeStatusPresenter.ChangeStatus(ProjectStatus.InspectionComplete, null);
                ChangeStatusPresenter.OpenFromCollaborateInProgress = false;
            }

            PTInfo ptInfo = new PTInfo(_model.EstData);
            // If no tracker has been generated yet, there are three outcomes. A read-only estimate
            // only gets a warning. Profile "72", or an estimate with upgrade items, opens
            // FIRST_PAYMENT directly. Anything else lets the user choose the type in the group-by
            // dialog. An already generated tracker reopens with its stored type.
            if (!ptInfo.PaymentTracker.Generated)
            {
                if (_model.EstData.IsReadOnly())
                {
                    SendWarning(RS.PMT_TRACKER_RO_EST);
                }
                else if (_model.State.ProfileCode != "72"
                    && !_model.EstData.DoAnyUpgradeItemsExist())
                {
                    var model = new PaymentTrackerGroupByModel
                                    {
                                        OpenFromCollaborateInProgress = openFromCollaborateInProgress,
                                    };
                    var presenter = new PaymentTrackerGroupByPresenter(model);
                    presenter.WindowClosedEvent += OnGroupByClosed;
                    SysAction.RunAction(_openPaymentTrackerGroupBy, presenter);
                }
                else
                {
                    ShowPaymentTracker(PaymentTrackerType.FIRST_PAYMENT, openFromCollaborateInProgress);
                }
            }
            else
            {
                PaymentTrackerType type = ptInfo.PaymentTracker.Type;
                ShowPaymentTracker(type, openFromCollaborateInProgress);
            }
        }

        private void OnGroupByClosed([NotNullAttribute] PaymentTrackerGroupByModel model)
        {
            // Only a DialogResult of true opens the tracker. A null or false result leaves it
            // closed.
            if (model.DialogResult != null && model.DialogResult.Value == true)
            {
                PaymentTrackerType type = model.PaymentTrackerType;
                bool fromCollaborate = model.OpenFromCollaborateInProgress;
                ShowPaymentTracker(type, fromCollaborate);
            }
        }
        
        private void ShowPaymentTracker(PaymentTrackerType type, bool openFromCollaborateInProgress)
        {
            // IsBusy stays true until PaymentTrackerWindowClosedEvent resets it. editable is true
            // only for READ_WRITE access. The presenter is kept in a field so the close handler
            // can unhook and clean it up.
            IsBusy = true;
            bool editable = GetAccess() == AccessType.READ_WRITE;
            var model = new PaymentTrackerFormModel(_model.EstData, !editable, type, openFromCollaborateInProgress);
            _paymentTrackerFormPresenter = new PaymentTrackerFormPresenter(model);
            _paymentTrackerFormPresenter.WindowClosedEvent += PaymentTrackerWindowClosedEvent;
            _paymentTrackerFormPresenter.SaveEvent += PaymentTrackerSaveEvent;
            _paymentTrackerFormPresenter.PackageEvent += PaymentTrackerPackageEvent;
            SysAction.RunAction(_openPaymentTrackerForm, _paymentTrackerFormPresenter);
        }

        private void PaymentTrackerWindowClosedEvent([NotNullAttribute] PaymentTrackerFormModel model)
        {
            IsBusy = false;
            bool paymentTrackerAccepted = model.DialogAccepted;
            // The steps on close run in a fixed order. A rejected form is cancelled first.
            // Packaging happens if the form was accepted or saved since opening, and the profile
            // is "72" or the estimate is not an assignment and PMTTRACKPACK is available. A save
            // follows only on acceptance, then the collaboration status is updated, then the
            // handlers are removed.
            if (!paymentTrackerAccepted)
            {
                _paymentTrackerFormPresenter.CancelAndClose(false);
            }
            EstData estData = _model.EstData;
            var projInfoDoc = estData.Info;
            if (paymentTrackerAccepted || model.SavedSinceOpened)
            {
                if (projInfoDoc.ProfileCode == "72" ||
                    !projInfoDoc.IsAsgn &&
                    estData.Xm8State.IsAvailable(AvailableEnum.PMTTRACKPACK))
                {
                    // PackagePaymentTracker can set SaveAndSendAfterOpenFromCollaborate, which the
                    // status check below reads to move the project to Completed.
                    PackagePaymentTracker(model);
                }
            }

            if (model.DialogAccepted)
            {
                DoSave(false, false, true);
            }

            if (model.CancelAfterOpenFromCollaborateInProgress)
            {
                ChangeStatusPresenter.ChangeStatus(ProjectStatus.InProgress, null);
            }
            else if (model.SaveAndSendAfterOpenFromCollaborate)
            {
                ChangeStatusPresenter.ChangeStatus(ProjectStatus.Completed, null);
            }
            // All three handlers are removed and the field is nulled, so a later
            // ShowPaymentTracker starts from a fresh presenter.
            _paymentTrackerFormPresenter.WindowClosedEvent -= PaymentTrackerWindowClosedEvent;
            _paymentTrackerFormPresenter.SaveEvent -= PaymentTrackerSaveEvent;
            _paymentTrackerFormPresenter.PackageEvent -= PaymentTrackerPackageEvent;
            _paymentTrackerFormPresenter.Cleanup();
            _paymentTrackerFormPresenter = null;
        }

        private void PaymentTrackerSaveEvent(object o, EventArgs e)
        {
            // The reset-payments item is updated before the save, so it reflects the payments the
            // form has just recorded.
            UpdateResetPaymentsBackstageItem();
            DoSave(false, false, true);
        }

        public void UpdateResetPaymentsBackstageItem()
        {
            // The item is enabled only when at least one payment exists. UpdateUI is optional and
            // is called only when it is set.
            if (_resetPaymentsBackstageItem != null
                && _model != null
                && _model.EstData != null)
            {
                PTInfo ptInfo = new PTInfo(_model.EstData);
                bool enabled = ptInfo.PaymentTracker.Payments.Count > 0;
                _resetPaymentsBackstageItem.IsEnabled = enabled;
                if (_resetPaymentsBackstageItem.UpdateUI != null)
                {
                    _resetPaymentsBackstageItem.UpdateUI(RS.PT_MENU_RESET_PAYMENTS, enabled);
                }
            }
        }

        private void PaymentTrackerPackageEvent(PaymentTrackerFormModel model)
        {
            // do the package
            this.PackagePaymentTracker(model);
        }

        private void PackagePaymentTracker(PaymentTrackerFormModel model)
        {
            // For an assignment that is collaborating, the flag set here makes the close handler
            // change the status to Completed.
            ChangeStatusPresenter.SetEstimateCompletedPostPay(model.OpenFromCollaborateInProgress);
            EstData estData1 = _model.EstData;
            var projInfoDoc = estData1.Info;
            if (projInfoDoc.IsAsgn && projInfoDoc.Collaborate)
            {
                model.SaveAndSendAfterOpenFromCollaborate = true;
            }
        }

        [CanBeNull]
        public ICommand ResetXactContentsLayout
        {
            get;
            set;
        }

        #endregion

        #region Getters and Setters

        public DataTransferConfigViewModel GetRequestPLXferViewModel(AddressDoc address,
            Action onComplete)
        {
            // address must be non-null because its county display name, state and postal code are
            // read here.
            return new DataTransferConfigViewModel(_model.State, null,
                    TransferSelectionEnum.RequestPriceListUpdate, address.GetCountyDisplayName(), address.State,
                    address.Postal, onComplete);
            
        }

        public bool IsAvailable(AvailableEnum available)
        {
            // Availability is checked through the estimate's state viewed as ICoreState.
            return ((ICoreState)EstData.Xm8State).IsAvailable(available);
        }

        public bool HasPreviousLossIxrerio
        {
            get
            {
                // A null list and an empty list both count as having no previous losses.
                return _model.EstData.PreviousLossesIxrerio != null &&
                       _model.EstData.PreviousLossesIxrerio.Count > 0;
            }
        }

        public bool HasPreviousLossIso
        {
            get
            {
                return _model.EstData.PreviousLossesISO != null &&
                       _model.EstData.PreviousLossesISO.Count > 0;
            }
        }

        public bool PurchasedXactContents
        {
            get { return _model.EstData.PurchasedXactContents; }
        }

        [NotNull]
        private GalaSoft.MvvmLight.Messaging.IMessenger Messenger
        {
            // Returns the messenger for this estimate, so messages are scoped to this EstData.
            get { return EstimateMessenger.GetMessenger(EstData); }
        }

        public bool IsXactContentsOnline
        {
            get { return _model.EstData.Xm8State.IsXactContentsOnline; }
        }

        #endregion

        #region Action Help

        private void ResetOrigPrintSettings()
        {
            // Takes copies of the print settings and of the attachments without their external
            // files, so later edits can be compared against this baseline.
            _originalSettings = new ProjectSetting(EstData.Setting);
            _originalAttachments = EstData.Attachments.CreateCopyWithoutExtFiles();
        }

        #endregion

        #region Save As

        private void OnSaveAs()
        {
            // oldCode is captured before the dialog opens, because the normal branch overwrites
            // ProjCode and both branches still need the old code for the audit trail and the
            // after-save message.
            var oldCode = EstData.Info.ProjCode;
            SaveAsPresenter presenter = new SaveAsPresenter(new SaveAsModel(_model.State))
            {
                EstimateName = oldCode
            };
            presenter.WindowClosedEvent += delegate(SaveAsModel model)
            {
                // The handler acts only when the dialog result is true. A cancelled or unset
                // result changes nothing.
                if (presenter.DialogResult.GetValueOrDefault(false))
                {
                    string newCode = model.ProjectCode;
                    if (model.IsValuation)
                    {
                        #region Create Valuation

                        // A valuation is a separate document copied from the info, admin, prm,
                        // contacts and images parts. It gets a new code, a new GUID and the chosen
                        // valuation type, while the open estimate keeps its own code and GUID.
                        var estimateDoc = new EstimateDoc
                                              {
                                                  Info = new ProjInfoDoc(EstData.Info),
                                                  Adm = new AdmDoc(EstData.Adm),
                                                  Prm = new PrmDoc(EstData.Prm),
                                                  Contacts = new ContactsDoc(EstData.Contacts),
                                                  Images = new ProjImagesDoc(EstData.Images),
                                              };
                        estimateDoc.Info.ProjType = ProjectType.Valuation;
                        estimateDoc.Info.ProjCode = newCode;
                        estimateDoc.Info.ProjectGUID = Guid.NewGuid().ToString();
                        estimateDoc.Info.ValuationType = presenter.SelectedValuation;
                        var xvDoc = XVDoc.NewFromProjDoc(estimateDoc);

                        var state = EstData.Xm8State;
                        xvDoc.ProjectAuditTrailFromTo(AuditType.Saveas, oldCode, newCode, 
                            state.UserCode, state.UserRecord.UserDoc.UserName, 
                            EstData.QuickLookup.Total, string.Empty);

                        StatusMessage = RS.ESTIMATE_SAVING_AS(newCode);
                        // The new code is added to the recent projects list before the save
                        // starts, not after it completes.
                        _model.State.LastUsedProjectsDoc.UpdateRecentProjectsList(_model.State.ProfileCode, newCode);
                        SaveAsAsync(estimateDoc, true, delegate
                                                     {
                                                         StatusMessage = string.Empty;
                                                         JalterelMessage.Instance().RefreshProjectSL();
                                                     });
                    #endregion
                    }
                    else
                    {
                       
                        #region Normal Save As

                        // A normal Save As renames the open estimate in place. The XSS cache is
                        // closed, the old GUID is kept so files can be copied from the old
                        // location, and a new code and GUID are assigned. Then the cache is
                        // reopened and the files are copied.
                        EstData.CloseXSSCache();
                        var projectGUID = EstData.Info.ProjectGUID;
                        EstData.Info.ProjType = _model.EstData.Info.ProjType;
                        EstData.Info.ProjCode = newCode;
                        EstData.Info.ProjectGUID = Guid.NewGuid().ToString();

                        EstData.ProjectAuditTrailFromTo(AuditType.Saveas, oldCode, newCode);
                        StatusMessage = RS.ESTIMATE_SAVING_AS(newCode);
                        _model.State.LastUsedProjectsDoc.UpdateRecentProjectsList(_model.State.ProfileCode, newCode);

                        EstData.InitXSSCache(true);
                        EstData.CopyXSSFilesToThisEstDataAsync(_model.EstData, EstData.Info.ProfileCode, projectGUID,
                                                               delegate
                                                               {
                                                                   
                                                                   // The save waits until the file copy finishes and
                                                                   // runs on the dispatcher. ProjectAfterSaveAs then
                                                                   // reports the change from the old code to the new
                                                                   // code.
                                                                   DispatcherManager.BeginInvoke(delegate
                                                                              {
                                                                                  // save the copy under the new CliamNumber
                                                                                  SaveAsAsync(_model.EstData, false,
                                                                                      delegate
                                                                                      {
                                                                                          StatusMessage = string.Empty;
                                                                                          JalterelMessage.Instance()
                                                                                              .RefreshProjectSL();
                                                                                          JalterelMessage.Instance().
                                                                                              ProjectAfterSaveAs(
                                                                                                  oldCode, newCode);
                                                                                      });
                                                                              });
                                                               });

                        #endregion
                    }
                }
            };
            // The close handler is attached before the dialog opens, so the dialog's result is
            // always caught.
            SysAction.RunAction(_openSaveAs, presenter);
        }

        #endregion

        #region Project Setting Getters

        public string ProfileCode
        {
           get { return EstData.Info.ProfileCode; }
        }

        public string ProjectCode
        {
            get { return EstData.Info.ProjCode; }
        }
        public bool ForceIgnoreSavedTab
        {
            get; set;
        }

        #endregion

        #region Top UI

        private void UpdateTitle()
        {
            // The title is the project code followed by DefaultTitle, so a code of "ABC" gives
            // "ABC" plus that suffix.
            WindowTitle = EstData.Info.ProjCode + DefaultTitle;
        }
        #endregion

        #region QuickCopy

        private void OnQuickCopy()
        {
            IsBusy = true;
            // The whole attachment cache is cleaned before the copy is made. The copy goes ahead
            // whatever xssSuccess reports.
            _model.EstData.AttachmentCache.CacheCleanupAsync(XssCleanupType.All, delegate(bool xssSuccess)
            {
                    _model.EstDataPriceList.ED.CreateQuickCopy(delegate(string quickCopyProjectCode)
                    {
                        // The quick copy finishes off the UI thread. The busy state, the list
                        // refresh and the message naming the new and original codes are therefore
                        // marshalled to the dispatcher.
                        DispatcherManager.BeginInvoke(delegate
                        {
                            IsBusy = false;
                            JalterelMessage.Instance().RefreshProjectSL();

                            SysAction.RunAction(_showTextWithCaption,
                                                   RS.QUICKCOPY_PROJECT_CREATED(quickCopyProjectCode,
                                                                                _model.EstData.Info.ProjCode),
                                                   RS.QUICKCOPY_COMPLETE);
                        });

                    });
            }, -1);
        }

        #endregion

        #region Reprice

        private void OnReprice()
        {
            // The parameterless command entry forwards nulls for both arguments of the
            // two-argument OnReprice.
            OnReprice(null, null);
        }
        #endregion
    }
}
