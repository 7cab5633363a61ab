/*
 * Drives the change-status pane of an open estimate: it works out which links and buttons the pane
 * shows, uploads the estimate in the background, and moves the estimate between statuses such as
 * Completed, InProgress, Pended and ReviewCheckedOut. A status change starts on a background STA
 * thread in ChangeStatusAsync and goes through ChangeStatus. Completion walks the eleven
 * CompletionSteps of a ChangeStatusMachine, each step re-entering CompleteEstimate through the
 * machine's OnAdvance until EstCompleteOnComplete saves or exits. Reopening runs StatusChanged,
 * which checks the check point price list, the estimate's price list, sales taxes and jurisdiction
 * through a chain of callbacks before saving. Work off the UI thread reaches the view through
 * MainDispatcher, which must first be captured on the UI thread, and a lock-guarded set of busy
 * reasons keeps IsBusy true while any upload, save or status change runs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using System.Windows.Threading;
using Ixrerio.Busi;
using Ixrerio.Busi.Collaboration;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.Busi.PL;
using Ixrerio.Data;
using static Ixrerio.Data.Access;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Model.Messages;
using Ixrerio.MP.EWD.ViewModel;
using Ixrerio.MP.EWD.ViewModel.XactContents;
using Ixrerio.MP.Proj.Model.PaymentTracker;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.Proj.ViewModel.PaymentTracker;
using Ixrerio.MP.QualityReviewWizard.ViewModel;
using Ixrerio.Rpt.DataParse;
using Ixrerio.Rpt.DataReports;
using Core.Busi.SmartObjects;
using Core.Busi.XactNet;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.MP.Presenter.UI;
using Core.MP.XactNet.Model;
using Core.MP.XactNet.Presenter;
using Core.MP.VelmeRo.Presenter;
using Core.Rpt.Data;
using Core.Rpt.Print;
using Core.Sys;
using Core.MP.XactNet;
using Core.Busi.VelmeRo;
using Core.MP.VelmeRo.Model;
using Ixrerio.MP.Proj;
using Ixrerio.MP.Proj.Model;
using Ixrerio.Data.ClaimDoc;
using SmartObjectTypeEnum = Core.Interface.ITables.SmartObjectTypeEnum;

namespace Ixrerio.MP.EWD.Presenter
{
    /// <summary>
    /// Presenter for the change-status pane; nearly every bindable property keeps its value in
    /// _model, and the view reaches dialogs and other panes only through the events and delegate
    /// fields declared below.
    /// </summary>
    public class ChangeStatusPresenter : Presenter<ChangeStatusModel>
    {
        #region declarations
        /// <summary>
        /// Keys for _busyReasons. Each names one kind of running work; the set holds a key once, so
        /// two overlapping runs of the same kind share one entry and the first to finish removes
        /// it.
        /// </summary>
        private const string BUSY_SAVE = "SaveAsync";
        private const string BUSY_UPLOAD = "Upload";
        private const string BUSY_CHANGE_STATUS = "ChangeStatusAsync";
        /// <summary>
        /// Public and mutable; CheckShouldSendToXactNet tests the XactNet address for this
        /// character while RefreshLinksImplCont tests a literal space, so the two agree only while
        /// it keeps its default.
        /// </summary>
        public static char XactNetAddressDelimiter = ' ';
        /// <summary>
        /// One machine per presenter holds the completion run: current step, flags and callbacks.
        /// ChangeStatus and SetEstimateCompletedPostPay overwrite its fields before each run, so
        /// two completions must not run at the same time.
        /// </summary>
        private readonly ChangeStatusMachine _changeStatusMachine = new ChangeStatusMachine();        
        /// <summary>
        /// Copied into the machine when ChangeStatus starts a completion;
        /// SetEstimateCompletedPostPay takes its own value as an argument instead.
        /// </summary>
        private bool _openFromCollaborateInProgress = false;
        /// <summary>
        /// Backing text for BusyContent; completion steps replace it with their progress message
        /// and RemoveBusyReason restores the default once no reason is left.
        /// </summary>
        private string _busyContent;
        /// <summary>
        /// Reasons are added and removed from the UI thread, the status worker thread and save
        /// callbacks, so every change goes through _busyReasonLockObj; IsBusy is true while the set
        /// is non-empty.
        /// </summary>
        private readonly HashSet<string> _busyReasons;
        private readonly object _busyReasonLockObj;
        /// <summary>
        /// Events that ask the hosting view to open other panes or dialogs; the presenter does not
        /// wait for them unless it hands over a continuation.
        /// </summary>
        public event Action ShowWorkOrder;
        /// <summary>
        /// Raised by Save with (closeAfterSave, skipAddIfNotExist, continuation); the handler does
        /// the real save and has to call the continuation, which refreshes the links and runs the
        /// waiting onComplete.
        /// </summary>
        public event Action<bool, bool, Action> ChangeStatusPresenterSaveAsync;
        public event Action ShowPaymentTracker;
        public event Action Exit;
        public event Action ShowUnderwritingChecklist;
        public event Action<ClaimStatusSelectorViewModel> ShowClaimStatusSelector;
        /// <summary>
        /// Raised by EstCompleteOnComplete with false and the profile and project codes, after the
        /// estimate is unlocked, when the send-on-complete conditions hold.
        /// </summary>
        public event Action<bool, string, string> ConnectXactNetAdminOnly;
        public event Action<InspSettingsEnum> ShowInspection;
        /// <summary>
        /// Raised with the upload's progress view model before its worker starts.
        /// </summary>
        public event Action<IProgressFormViewModel> ShowProgressAsync;
        public event Action ShowPrintForm;

        /// <summary>
        /// Delegate fields assigned directly by the view. CompleteYesNoQuestion, CompleteWarning
        /// and GetAccess are called without a check, so the view must set them before the pane
        /// loads or a completion starts.
        /// </summary>
        public Action<EstimateItemsView, object> PresentContent;
        public Func<AccessType> GetAccess;
        /// <summary>
        /// Shows a yes/no question and calls back with the answer; code that may run on the worker
        /// thread reaches it only through DoCompleteYesNoQuestion.
        /// </summary>
        public Action<string, Action<bool>> CompleteYesNoQuestion;
        public Action<string, Action<bool, bool>> CompleteYesNoQuestionDontAskAgain;
        /// <summary>
        /// Shows a warning and receives an Action&lt;bool, Action&gt; continuation; completion
        /// steps pass EstCompleteOnComplete so that the view decides how the run ends.
        /// </summary>
        public Action<string, Action<bool, Action>> CompleteWarning;
        public Action EstimateStatusChanged;
        public Action OnStatusChanged;
        public Action UpdateCompleteTabCommands;
        public Action ShowReferral;
        public Action<LanneraCheckPresenter, Action> ShowLanneraCheck;
        public Action<QualityReviewShellViewModel> ShowQualityReview;  
        /// <summary>
        /// Used by AssignmentRequiresCheckpointPLAsync when the check point price list cannot be
        /// loaded locally; it receives profile code, price list name and a callback (result,
        /// allDownloadedFromDb, priceList, reason).
        /// </summary>
        public Action<string, string, Action<bool, bool, string, string>> ShowPLRequest;
        /// <summary>
        /// Static, so one handler serves every presenter; RequestCheckpointPL raises it with a
        /// ready-built StandardClientPresenter that runs the connection.
        /// </summary>
        public static Action<StandardClientPresenter> SendPLQuickRequest;
        #endregion

        /// <summary>
        /// The busy set and its lock are created first because the BusyContent setter below reads
        /// MainDispatcher, whose getter captures the constructing thread's dispatcher, and because
        /// handlers use the set later.
        /// </summary>
        public ChangeStatusPresenter(ChangeStatusModel model, ProjMasterInspectDataNew inspector) : base(model)
        {
            _busyReasonLockObj = new Object();
            _busyReasons = new HashSet<string>();
            // Read once from the model; RecordOnlyIsEnabled starts as its inverse and
            // RefreshLinksImplCont recomputes it.
            IsReadOnly = _model.IsReadOnly;
            BusyContent = RS.IXRERIO_PROCESSING;
            UploadEstimateToLordeVexCommand = new RelayCommand(OnUploadEstToXactClick);
            CreateXactInfoSiteCommand = new RelayCommand(OnCreatXactInfoSiteClick);
            ChangeEstStatusCommand = new RelayCommand(OnChangeEstStatusClick);
            ChangeClaimStatusCommand = new RelayCommand(OnChangeClaimStatusClick);
            ShowRequiredInfoLinkForWarningsAndBypasses = false;
            SubmitReqInfoCommand = new RelayCommand(OnSubmitReqInfoClick);
            PrintCommand = new RelayCommand(OnPrinkClick);
            QualityReviewCommand = new RelayCommand(OnQualityReviewClick);
            WorkOrderCommand = new RelayCommand(OnWorkOrderClick);
            PaymentTrackerCommand = new RelayCommand(OnPaymentTrackerClick);
            UnderwritingChecklistCommand = new RelayCommand(OnUnderwritingChecklistClick);
            ReferralAssignmentCommand = new RelayCommand(OnReferralAssignmentClick);
            ChangePendingStatusCommand = new RelayCommand(OnChangePendingStatusClick);
            LoadedCommand = new RelayCommand(OnLoaded);
            // The label offers e-mail only when the EstimateNetLinkEmail feature is available.
            PrintOrEmail = _model.EstDataPL.ED.Xm8State.IsAvailable(AvailableEnum.EstimateNetLinkEmail) ? RS.PRINT_OR_EMAIL_REPORTS : RS.PRINT_REPORTS;
            RecordOnlyIsEnabled = !IsReadOnly;
            _inspector = inspector;
            // Record Only appears only with the OfflineManager feature, and its checked state is
            // loaded from DoNotReport only in that case; otherwise it stays at the model's
            // default.
            RecordOnlyIsVisible = _model.EstDataPL.ED.Xm8State.IsAvailable(AvailableEnum.OfflineManager);
            if (RecordOnlyIsVisible)
            {
                RecordOnlyIsChecked = _model.EstDataPL.ED.Info.DoNotReport;
            }

            // Starts the referral load without a continuation; the constructor does not wait for
            // it.
            _model.GetReferralDataAsync(null);
        }

        /// <summary>
        /// Releases the payment dialog's view model and drops the inspector and all commands. After
        /// this, RefreshLinks must not run, because SetupStatusLinks sets IsEnabled on
        /// QualityReviewCommand, WorkOrderCommand and PaymentTrackerCommand and
        /// GetInspectionStatusAsync calls the inspector.
        /// </summary>
        public void Cleanup()
        {
            if (_recordPaymentsViewModel != null)
            {
                _recordPaymentsViewModel.FinalCleanUp();
                _recordPaymentsViewModel.CloseDialog -= RecordPaymentsViewModelOnCloseDialog;
            }

            _inspector = null;
            UploadEstimateToLordeVexCommand = null;
            CreateXactInfoSiteCommand = null;
            ChangeEstStatusCommand = null;
            ChangeClaimStatusCommand = null;
            SubmitReqInfoCommand = null;
            PrintCommand = null;
            QualityReviewCommand = null;
            WorkOrderCommand = null;
            PaymentTrackerCommand = null;
            UnderwritingChecklistCommand = null;
            ReferralAssignmentCommand = null;
            ChangePendingStatusCommand = null;
            LoadedCommand = null;
        }

        #region Commands
        /// <summary>
        /// Uses the status SetupStatusLinks last stored: Completed for a valid open estimate,
        /// InProgress to reopen a completed one, or the review statuses for a QR assignment.
        /// </summary>
        private void OnChangeEstStatusClick()
        {
            ChangeStatusAsync(_model.ChangeToStatus);
        }
        

        /// <summary>
        /// Opens the claim status selector on the current ClaimStatus; the choice is applied in
        /// OnChangeClaimStatusClosed.
        /// </summary>
        private void OnChangeClaimStatusClick()
        {
            ClaimStatusSelector = new ClaimStatusSelectorViewModel(ClaimStatus);
            ClaimStatusSelector.WindowClosedEvent += OnChangeClaimStatusClosed;            
            SysAction.RunAction(ShowClaimStatusSelector, ClaimStatusSelector);
        }

        /// <summary>
        /// Unsubscribes first so the handler runs once per opened selector. Only a true
        /// DialogResult is applied (null counts as false), and assigning ClaimStatus can itself
        /// start a completion, see its setter.
        /// </summary>
        public void OnChangeClaimStatusClosed()
        {
            ClaimStatusSelector.WindowClosedEvent -= OnChangeClaimStatusClosed;
            if (ClaimStatusSelector.DialogResult.GetValueOrDefault())
            {
                ClaimStatus = ClaimStatusSelector.StatusSelection;
            }
        }

        /// <summary>
        /// PendingToStatus is Pended for an open estimate and InProgress for a pended one, as set
        /// by SetupStatusLinks.
        /// </summary>
        private void OnChangePendingStatusClick()
        {
            ChangeStatusAsync(_model.PendingToStatus);
        }

        private void OnCreatXactInfoSiteClick()
        {
        }

        private void OnPrinkClick()
        {
            SysAction.RunAction(ShowPrintForm);
        }

        private void OnReferralAssignmentClick()
        {
            if(ShowReferral != null)
            {
                ShowReferral();
            }
        }

        /// <summary>
        /// Opens the inspection in Required mode, the same mode RefreshLinks uses to decide whether
        /// the estimate may be sent.
        /// </summary>
        private void OnSubmitReqInfoClick()
        {
            SysAction.RunAction(ShowInspection, InspSettingsEnum.Required);
        }
        #endregion

        #region Upload Estimate
        /// <summary>
        /// Captures the UI dispatcher before any background work so the save callback can come back
        /// to it, then marks BUSY_UPLOAD. Both handlers are attached before RunWorkerAsync so the
        /// completed event cannot be missed, and the progress form is shown before the worker
        /// starts.
        /// </summary>
        private void OnUploadEstToXactClick()
        {
            SetMainDispatcher();
            AddBusyReason(BUSY_UPLOAD);
            BackgroundWorkerProgressFormViewModel viewModel = new BackgroundWorkerProgressFormViewModel(RS.PROGRESS_REPORT) { WorkerReportsProgress = true };
            viewModel.DoWork += UploadEstToXact_BackgroundWork;
            viewModel.RunWorkerCompleted += UploadEstToXact_WorkCompleted;

            SysAction.RunAction(ShowProgressAsync, viewModel);
            viewModel.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on the UI thread once the save after an upload finishes. Success clears Changed and
        /// shows the success message; a failure with no error text shows nothing; BUSY_SAVE is
        /// removed on every path.
        /// </summary>
        private void InternalUploadEstFinishedAndSaveFinished(bool success, [CanBeNullAttribute] string error)
        {
            EDPL edpl = _model.EstDataPL;
            if(success)
            {
                edpl.ED.Changed = false;
                ShowInfoWithNoParent(RS.IN_PROGRESS_ESTIMATE_TO_XACTNET_SUCCESS);
            }
            else if(!string.IsNullOrEmpty(error))
            {
                SendWarning(error);
            }
            RemoveBusyReason(BUSY_SAVE);
        }

        /// <summary>
        /// Invoke is synchronous, so the save callback's thread waits until the UI thread has
        /// handled the result.
        /// </summary>
        private void OnUploadEstFinishedAndSaveFinished(bool success, [CanBeNullAttribute] string error)
        {
            // MainDispatcher was captured on the UI thread when the upload started.
            if(MainDispatcher == null || MainDispatcher.CheckAccess())
            {
                InternalUploadEstFinishedAndSaveFinished(success, error);
            }
            else
            {
                MainDispatcher.Invoke(new Action(() => InternalUploadEstFinishedAndSaveFinished(success, error)));
            }
        }

        /// <summary>
        /// Detaches both handlers so a reused worker does not call them again. Only a Result of
        /// boxed true counts as success: an exception, cancellation, or a Result left unset by an
        /// early return in the background method ends the upload without saving.
        /// </summary>
        private void UploadEstToXact_WorkCompleted([CanBeNullAttribute] object sender, [NotNullAttribute] RunWorkerCompletedEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            if(worker == null)
            {
                return;
            }
            worker.RunWorkerCompleted -= UploadEstToXact_WorkCompleted;
            worker.DoWork -= UploadEstToXact_BackgroundWork;
            EDPL edpl = _model.EstDataPL;

            if(e.Error != null || e.Cancelled || !(e.Result is bool) || !(bool)e.Result)
            {
                RemoveBusyReason(BUSY_UPLOAD);
                return;
            }

            // BUSY_SAVE is added before BUSY_UPLOAD is removed, so the set never empties in
            // between and IsBusy does not briefly turn false.
            AddBusyReason(BUSY_SAVE);
            RemoveBusyReason(BUSY_UPLOAD);
            edpl.SaveAsync(OnUploadEstFinishedAndSaveFinished);
        }

        /// <summary>
        /// Runs off the UI thread. Failures are reported as warnings and stop the save in
        /// the completed handler.
        /// </summary>
        private void UploadEstToXact_BackgroundWork([NotNullAttribute] object sender, [NotNullAttribute] DoWorkEventArgs e)
        {
            // Steps run in a fixed order: registration check, packaging setup, end of session,
            // then archiving. Any failure returns without setting e.Result, which the completed
            // handler reads as failure.
            EDPL edpl = _model.EstDataPL;
            EstData estData = edpl.ED;

            // An assignment needs a registered address; without one the method warns and returns
            // before touching the estimate.
            if(estData.Info.IsAsgn && !XactNetUtils.IsRegistered(_model.Xm8State))
            {
                SendWarning(RS.EW2_NO_XNET_ADDR);
                return;
            }

            estData.SavbrimeRelInfo();
            PackageEstimate pe = new PackageEstimate(estData, edpl.CheckPointPL);
            pe.ReplaceAerialImages = EstData.ReplaceAerialImages;

            // The DoWork sender is the progress view model whose worker was started, so the cast
            // yields the provider that reports packaging progress and that both exit paths below
            // close.
            pe.ProgressProvider = sender as BackgroundWorkerProgressFormViewModel;

            estData.EndSession();

            // The EstimateData does a "Save" during end session, so we don't want a subsequent Close to trigger another Save.
            estData.SkipNextEndSession = true;

            // On failure the package's own message is preferred over the generic one, and the
            // progress form is closed before returning.
            if(!pe.ArchiveEstimateNoWaitIndicator(true))
            {
                if(!string.IsNullOrEmpty(pe.ErrorMsg))
                {
                    SendWarning(pe.ErrorMsg);
                }
                else
                {
                    SendWarning(RS.EW2_CANT_PACKAGE_EST);
                }
                pe.ProgressProvider.Close();
                return;
            }
            pe.ProgressProvider.Close();
            // The only place that marks success for UploadEstToXact_WorkCompleted.
            e.Result = true;
        }
        #endregion

        #region Quality Review
        /// <summary>
        /// Opens the quality review shell on the estimate; finishing it calls
        /// QualityReviewCompleted or MobileQualityReviewCompleted.
        /// </summary>
        private void OnQualityReviewClick()
        {
            var QRViewModel = new QualityReviewShellViewModel(_model.EstDataPL.ED);
            SysAction.RunAction(ShowQualityReview, QRViewModel);
        }

        /// <summary>
        /// Starts completion on the worker thread and raises QualityReviewIsFinished straight away,
        /// without waiting for the status change to finish.
        /// </summary>
        public void QualityReviewCompleted()
        {
            ChangeStatusAsync(ProjectStatus.Completed);
            SysAction.RunAction(QualityReviewIsFinished);
        }

        /// <summary>
        /// Same as QualityReviewCompleted but with isMobile set, so ChangeStatus installs
        /// MobileStatusAdvancer and completion runs only steps 1, 4, 7, 9, 10 and 11.
        /// </summary>
        public void MobileQualityReviewCompleted()
        {
            ChangeStatusAsync(ProjectStatus.Completed, true);
            SysAction.RunAction(QualityReviewIsFinished);
        }

        /// <summary>
        /// Named by 197's Required pane (it refreshes its statuses): raised when a quality review has finished, once the
        /// change to Completed has been started.
        /// </summary>
        public event Action QualityReviewIsFinished;

        /// <summary>
        /// Cache for ClaimStatusChoicesTask; set on first read and never cleared.
        /// </summary>
        private System.Threading.Tasks.Task<ReasonList> _claimStatusChoicesTask;

        /// <summary>
        /// Named by 197's Required pane, which offers the carrier's job-not-sold reasons as claim statuses: loaded once
        /// from the global reason codes as Shared's CompletionInfo loads them (carrier = the estimate's profile company
        /// code, 0 if it is not a number); an empty list when none load.
        /// </summary>
        public System.Threading.Tasks.Task<ReasonList> ClaimStatusChoicesTask
        {
            get
            {
                // The TaskCompletionSource is created and cached before the load starts, so reads
                // during the load share the same pending task. Since the cache is never reset, a
                // later change to the profile company code is not picked up.
                if (_claimStatusChoicesTask == null)
                {
                    EstData ed = _model.EstDataPL.ED;
                    int carrierID;
                    // For example, a code of "1234" gives carrier 1234, while "" or "A1" gives 0.
                    if (!int.TryParse(ed.XNetInfo.ProfileCompanyCode, out carrierID))
                        carrierID = 0;
                    var choices = new System.Threading.Tasks.TaskCompletionSource<ReasonList>();
                    _claimStatusChoicesTask = choices.Task;
                    ed.Xm8State.CoreTables.GlobalData.GetAsync(GlobalDataType.XAReasonCodes, bytes =>
                    {
                        var reasonCodesDoc = new ReasonCodesDoc();
                        // TrySetResult completes the task once; a second callback would be ignored
                        // rather than throw.
                        choices.TrySetResult(bytes != null && reasonCodesDoc.Load(bytes, true)
                            ? reasonCodesDoc.GetJobNotSoldReasons(carrierID, Cultures.Current) ?? new ReasonList()
                            : new ReasonList());
                    });
                }
                return _claimStatusChoicesTask;
            }
        }
        #endregion

        #region Exported Actions
        private void OnWorkOrderClick()
        {
            SysAction.RunAction(ShowWorkOrder);
        }

        private void OnPaymentTrackerClick()
        {
            SysAction.RunAction(ShowPaymentTracker);
        }

        private void OnUnderwritingChecklistClick()
        {
            // Availability is checked again at click time, so the event is not raised when the
            // feature is off.
            if (_model.Xm8State.IsAvailable(AvailableEnum.UnderwritingChecklist))
            {
                SysAction.RunAction(ShowUnderwritingChecklist);
            }
        }
        #endregion

        #region Loaded
        public override void Initialized()
        {

        }

        /// <summary>
        /// When contents coverage types are available but no item uses one, a stored
        /// contents-completed date is offered for clearing; nothing happens when the date is
        /// already empty.
        /// </summary>
        private void OnLoaded()
        {
            EstData ED = _model.EstDataPL.ED;
            if (ED.Xm8State.IsAvailable(AvailableEnum.ItemContents_CoverageType) &&
                !ED.ContentsCoverageTypeInUseByItems())
            {
                if (!ED.Adm.DateContentsCompleted.IsEmpty)
                {
                    CompleteYesNoQuestion(RS.EW2_CONTENTS_COMPLETED_DATE_PROMPT, result =>
                    {
                        XWDateTime nullDate = new XWDateTime();
                        // The date is compared again when the answer arrives, so a date already
                        // cleared in the meantime is not marked as changed a second time.
                        if (result && ED.Adm.DateContentsCompleted != nullDate)
                        {
                            ED.Adm.DateContentsCompleted = nullDate;
                            ED.Changed = true;
                            // Sends RefreshDates through the estimate's messenger so listeners can
                            // re-read the dates.
                            EstimateMessenger.GetMessenger(ED).Send(new RefreshDates());
                        }
                    });
                }
            }
        }
        #endregion

        #region Busy Handling
        /// <summary>
        /// Record a busy reason and show the busy indicator for background processing
        /// </summary>
        /// <param name="reason">A description of the background processing that is being performed</param>
        private void AddBusyReason(string reason)
        {
            // The set changes under the lock, while the IsBusy notification in ChangeIsBusy
            // happens outside it.
            lock(_busyReasonLockObj)
            {
                _busyReasons.Add(reason);
            }
            ChangeIsBusy();
        }

        /// <summary>
        /// Remove a busy reason and possibly remove the busy indicator if there are no background processes running
        /// </summary>
        /// <param name="reason">A description of the background processing that is being performed</param>
        private void RemoveBusyReason(string reason)
        {
            lock(_busyReasonLockObj)
            {
                _busyReasons.Remove(reason);
                // Resetting BusyContent when the set empties discards the last step's message, for
                // example the packaging text, so the next operation starts with the default text.
                if(_busyReasons.Count == 0) // No other busy reasons
                {
                    BusyContent = RS.IXRERIO_PROCESSING;
                }
            }
            ChangeIsBusy();
        }

        /// <summary>
        /// Raises the IsBusy change on the UI thread; off that thread BeginInvoke only queues it,
        /// so the notification may arrive after the caller has moved on.
        /// </summary>
        private void ChangeIsBusy()
        {
            if(MainDispatcher == null || MainDispatcher.CheckAccess())
            {
                OnChange(() => IsBusy);
            }
            else
            {
                MainDispatcher.BeginInvoke(new Action(() => OnChange(() => IsBusy)));
            }
        }
        #endregion

        #region UIConnector Functions
        /// <summary>
        /// Turns a status into its display text for the current kind of estimate (assignment,
        /// field, QR, collaborate, progress lock).
        /// </summary>
        private static string LinkConditionToStatusText(ProjectStatus status, LinkConditions linkParams)
        {
            return ProjInfoDoc.ProjectStatusString(status, linkParams.IsAssignment, linkParams.FieldEstimate,
                linkParams.IsQRAssignment, linkParams.IsCollaborate, linkParams.IsProgressLock);
        }


        /// <summary>
        /// Invoke blocks a worker-thread caller until RefreshLinksImpl has run on the UI thread;
        /// the inspection part still finishes later through its callback.
        /// </summary>
        public void RefreshLinks(InspSettingsEnum launchMode)
        {
            // From startup thread, use UI dispatcher.
            if(MainDispatcher != null && !MainDispatcher.CheckAccess())
            {
                MainDispatcher.Invoke(new Action(RefreshLinksImpl));
            }
            else
            {
                RefreshLinksImpl();
            }
        }

        /// <summary>
        /// Starts false and is set to true by ChangeStatusAsync when moving to InProgress; while
        /// true, RefreshLinksImplCont treats inspection warnings as blocking.
        /// </summary>
        public bool ShowRequiredInfoLinkForWarningsAndBypasses { get; set; }

        /// <summary>
        /// Collects the estimate's flags into LinkConditions, decides from the status whether the
        /// required inspection must run, and hands on to RefreshLinksImplCont.
        /// </summary>
        private void RefreshLinksImpl()
        {
            ProjInfoDoc pid = _model.EstDataPL.ED.Info;

            LinkConditions linkParams = new LinkConditions
            {
                IsAssignment = pid.IsAsgn,
                IsQRAssignment = pid.IsQRAsgn,
                FieldEstimate = (pid.IsFieldAsgn || pid.AsgnCode == "XCORESTX"),
                IsCollaborate = pid.Collaborate,
                IsProgressLock = pid.ProgressLock,
                Status = pid.Status,
                Pended = false, // Default's to OK for Status set later if assignment is pended.
                Complete = pid.ProgressLock,
                ProjectType = pid.ProjType
            };

            bool presentStatus = true;
            // Completed-like statuses set Complete and pended ones set Pended, and both skip the
            // inspection and continue as Valid. Every other status, for example InProgress or
            // Downloaded, runs the asynchronous required inspection first.
            switch(linkParams.Status)
            {
                case ProjectStatus.Completed:
                case ProjectStatus.Paid:
                case ProjectStatus.CorrectionReOpened:
                case ProjectStatus.SupplementReOpened:
                case ProjectStatus.DownloadedToInvoice:
                case ProjectStatus.ReviewCheckedOut:
                    linkParams.Complete = true;
                    presentStatus = false;
                    break;

                case ProjectStatus.Pended:
                case ProjectStatus.Unavailable:
                    linkParams.Pended = true;
                    presentStatus = false;
                    break;

                case ProjectStatus.Downloaded:
                    break;
            }

            if(presentStatus)
            {
                GetInspectionStatusAsync(inspStatus =>
                    RefreshLinksImplCont(inspStatus, linkParams));
            }
            else
            {
                RefreshLinksImplCont(ProjMasterInspectDataNew.InspStatus.Valid, linkParams);
            }
        }

        /// <summary>
        /// Sets every visibility and enabled property of the pane from the inspection status and
        /// link conditions, then lets SetupStatusLinks fill in the change-status and pend links.
        /// IsValid means the inspection allows sending and no item is still waiting to be returned.
        /// </summary>
        private void RefreshLinksImplCont(ProjMasterInspectDataNew.InspStatus inspStatus, LinkConditions linkParams)
        {
            EstData ED = _model.EstDataPL.ED;
            ProjInfoDoc ProjInfo = ED.Info;

            // Upload and quality review should not be offered while items are not returned.
            bool HasAnyItemsNotReturned = ED.Info.ProjType != ProjectType.ClaimEstimate && ED.HasAnyItemsNotReturned(ED.RootGroup);

            // Example: OkWithWarnings passes while the flag is false; after a move back to
            // InProgress the flag is true, so OkWithWarnings no longer passes and the inspection
            // link is shown instead.
            bool okToSend;
            if(!ShowRequiredInfoLinkForWarningsAndBypasses)
            {
                // Warnings are acceptable, only required information blocks sending.
                okToSend = (inspStatus == ProjMasterInspectDataNew.InspStatus.Valid) || (inspStatus == ProjMasterInspectDataNew.InspStatus.OkWithWarnings);
            }
            else
            {
                okToSend = inspStatus == ProjMasterInspectDataNew.InspStatus.Valid;
            }

            linkParams.IsValid = okToSend && !HasAnyItemsNotReturned;

            // If pended or complete, don't show the inspection link.
            if(linkParams.Pended || linkParams.Complete)
            {
                InspectionIsVisible = false;
            }
            else
            {
                // The inspection link is shown only while something blocks sending.
                InspectionIsVisible = !okToSend;
            }

            // Change Claim Status
            ChangeClaimStatusIsVisible = (linkParams.IsAssignment && linkParams.IsValid && okToSend && !linkParams.Complete);
            ClaimStatusTextIsVisible = linkParams.Complete;

            // A corrected estimate locks Record Only unless it is already checked, so a checked
            // box can still be cleared, but once cleared it cannot be set again.
            bool hasCorrections = ProjInfo.CorrectedCnt > 0 && !RecordOnlyIsChecked;
            RecordOnlyIsEnabled = !linkParams.Complete && !_model.IsReadOnly && !hasCorrections;

            InspectionIsEnabled = !_model.IsReadOnly;

            // True when the stored address contains a space; it hides the upload and info-site
            // links.
            bool emptyXnetAddr = (ProjInfo.XactnetAddr.IndexOf(' ') != -1);

            CompletionText = LinkConditionToStatusText(linkParams.Status, linkParams);

            // Upload needs both features, an open (not complete) assignment that is not a QR
            // assignment, and an address without a space.
            UploadIsVisible = _model.Xm8State.IsAvailable(AvailableEnum.XactContentsOnline) &&
                _model.Xm8State.IsAvailable(AvailableEnum.Changestatus_UploadEstimate) &&
                !linkParams.Complete &&
                linkParams.IsAssignment && !emptyXnetAddr && linkParams.IsQRAssignment == false;

            SetupStatusLinks(linkParams, inspStatus);

            // Total loss needs the CoverageLossInfo feature, a valid estimate, write access and an
            // inspection status other than Focus; its checkbox mirrors the estimate's IsTotalLoss.
            TotalLossIsVisible = _model.Xm8State.IsAvailable(AvailableEnum.CoverageLossInfo)
                && linkParams.IsValid
                && !_model.IsReadOnly
                && (inspStatus != ProjMasterInspectDataNew.InspStatus.Focus);

            TotalLossIsEnabled = !linkParams.Complete && !_model.IsReadOnly;
            TotalLossIsChecked = ED.Adm.CoverageLossInfo.IsTotalLoss;

            CreateXactInfoSiteIsVisible = linkParams.IsValid &&
                (inspStatus != ProjMasterInspectDataNew.InspStatus.Focus) &&
                _model.Xm8State.IsAvailable(AvailableEnum.RequestForInformation_SendOnline) &&
                !emptyXnetAddr;

            #region Required Information description ( label next to button )
            // Three cases: valid and not Focus, then items still out for pricing, then everything
            // else, whose text depends on whether this is a QR assignment.
            if (linkParams.IsValid && (inspStatus != ProjMasterInspectDataNew.InspStatus.Focus))
            {
                // the estimate is valid and if they click on the "Send Estimate Online" button no warnings will popup
                RequiredInfoDescription = RS.CHANGE_STATUS_REQUIRED_COMPLETED;                
            }
            else if ((inspStatus != ProjMasterInspectDataNew.InspStatus.Focus) && HasAnyItemsNotReturned)
            {
                RequiredInfoDescription = RS.CHANGE_STATUS_PRICING_TASK;
            }
            else
            {
                // the estimate either has warnings or info required red flags and when they click "Send Estimate Online",
                // then will see a popup of warnings that they can bypass
                RequiredInfoDescription = linkParams.IsQRAssignment ?
                    RS.CHANGE_TO_QR_REVIEW_STATUS : RS.CHANGE_STATUS_INFO_REQUIRED;                
            }
            #endregion

            #region Referrals 

            // Display the "Send Est. to referral" link or the referral assignment management if:
            //    1) There are referrals for the estimate.
            //    2) the est. is not read only.
            //    3) the est. is not referral qr.
            //    4) the est. has a transaction id.
            //    5) the est. can be uploaded.
            bool isReferral = _model.ReferralsExist &&
                               !_model.IsReadOnly &&
                               !linkParams.IsQRAssignment &&
                               ED.XNetInfo.TransactionID.Length != 0 &&
                               ED.CanBeUploaded();

            // The additional actions panel appears for referrals and for every completed estimate,
            // which also gets the print link.
            AdditionalActionsPanelIsVisible = isReferral || linkParams.Complete;
            SendReferralIsVisible = isReferral;
            #endregion

            // Showing Print Reports link for completed estimates
            PrintIsVisible = linkParams.Complete;
        }

        /// <summary>
        /// Works out the change-status link (complete, reopen or review) and the pend link, the
        /// statuses they lead to, and which extra commands are available. The results go into
        /// properties and into _model, where the click handlers read the statuses.
        /// </summary>
        private void SetupStatusLinks(LinkConditions linkParams, ProjMasterInspectDataNew.InspStatus inspStatus)
        {
            string statusText = string.Empty;
            string pendingStatusText = string.Empty;

            ProjectStatus pendedStatus = ProjectStatus.Unknown;
            bool _pendedAsCompleteIsVisible = false;

            ProjectStatus newStatus = ProjectStatus.Unknown;
            bool present = false;
            bool _shouldShowUChecklist = false;
            bool _shouldShowPT = false;
            bool _shouldShowWO = false;

            EstData estData = _model.EstDataPL.ED;

            // For a read-only estimate everything stays at the defaults above: empty texts, hidden
            // links, and Unknown as both target statuses.
            if (!_model.IsReadOnly)
            {
                // Retrieve payment tracker support by source only once
                // and use it in throughout the method.
                bool isPTSupported = estData.Xm8State.IsAvailable(AvailableEnum.PaymentTracker_SupportedBySource);

                ////////////////////////
                ////  COMPLETE NOW
                //
                if (linkParams.Complete ||
                    (linkParams.IsValid && (inspStatus != ProjMasterInspectDataNew.InspStatus.Focus)))
                {
                    if (linkParams.IsQRAssignment)
                    {
                        // A QR assignment toggles between ReviewCheckedOut and InProgress instead
                        // of going to Completed.
                        newStatus = linkParams.Status == ProjectStatus.ReviewCheckedOut ?
                                    ProjectStatus.InProgress : ProjectStatus.ReviewCheckedOut;
                    }
                    else
                    {
                        newStatus = linkParams.Complete ? ProjectStatus.InProgress : ProjectStatus.Completed;
                    }
                    statusText = RS.CHANGE_EST_STATUS(LinkConditionToStatusText(newStatus, linkParams));

                    // Example: a valid open estimate takes the first branch and shows the Complete
                    // link. A completed estimate that is Paid, progress-locked or a claim estimate
                    // also takes it, and present becomes false, so no reopen link appears. Other
                    // completed estimates take the else branch.
                    if ((linkParams.IsValid && (inspStatus != ProjMasterInspectDataNew.InspStatus.Focus) && (!linkParams.Complete)) ||
                        (linkParams.IsProgressLock ||
                         linkParams.Status == ProjectStatus.Paid ||
                         linkParams.Status == ProjectStatus.Unavailable ||
                         (linkParams.Status == ProjectStatus.DownloadedToInvoice && estData.XNetInfo.TransactionID.Length == 0) ||
                         linkParams.ProjectType == ProjectType.ClaimEstimate))
                    {
                        present = !linkParams.Complete;
                    }
                    else
                    {
                        // Completed estimates in this branch show the reopen link plus the extra
                        // commands.
                        present = true;
                        _shouldShowUChecklist = estData.Xm8State.IsAvailable(AvailableEnum.WorkOrder);
                        _shouldShowPT = isPTSupported;
                        _shouldShowWO = QualityReviewIsVisible;
                    }
                }

                ////////////////////////
                ////  PEND NOW
                //
                pendedStatus = linkParams.Pended ? ProjectStatus.InProgress : ProjectStatus.Pended;
                pendingStatusText = RS.CHANGE_EST_STATUS(LinkConditionToStatusText(pendedStatus, linkParams));
                

                // Don't allow to the pend an effected assignment
                _pendedAsCompleteIsVisible = linkParams.Pended || (estData.Xm8State.IsAvailable(AvailableEnum.EstimatingTableUpdatesAvailable) && !linkParams.IsAssignment && linkParams.ProjectType != ProjectType.ClaimEstimate);

                // Collaboration payment tracker updates need to be available even if the estimate is complete
                if (isPTSupported && estData.IsCollaborateInProgress())
                {
                    _shouldShowPT = true;
                }
            }

            // Set up estimate change status link for complete or pend
            ChangeStatusText = statusText;
            ChangeStatusIsVisible = present;
            // Read by OnChangeEstStatusClick; Unknown means no change-status link applies.
            _model.ChangeToStatus = newStatus;


            // The flag named _shouldShowWO enables QualityReviewCommand, while
            // _shouldShowUChecklist drives the work order link and command.
            QualityReviewCommand.IsEnabled = _shouldShowWO;
            // The work order link is also hidden when the state reports IsXactContentsOnline,
            // though its command stays enabled.
            WorkOrderIsVisible = _shouldShowUChecklist && !estData.Xm8State.IsXactContentsOnline;
            WorkOrderCommand.IsEnabled = _shouldShowUChecklist;
            ChangePaymentTrackerVisibilities(_shouldShowPT);

            // Lets the view refresh the commands of its complete tab after the flags above change.
            SysAction.RunAction(UpdateCompleteTabCommands);


            PendingStatusText = pendingStatusText;
            PendingStatusIsVisible = _pendedAsCompleteIsVisible;
            _model.PendingToStatus = pendedStatus;
        }

        /// <summary>
        /// Keeps the payment tracker command's enabled state equal to its visibility.
        /// </summary>
        private void ChangePaymentTrackerVisibilities(bool payTrackVisible)
        {
            PaymentTrackerCommand.IsEnabled = payTrackVisible;
            PaymentTrackerIsVisible = payTrackVisible;
        }
        #endregion

        #region Dispatcher and IsReadOnly
        /// <summary>
        /// The selector currently open, kept between OnChangeClaimStatusClick and
        /// OnChangeClaimStatusClosed.
        /// </summary>
        private ClaimStatusSelectorViewModel ClaimStatusSelector { get; set; }

        private Dispatcher _mainDispatcher;
        /// <summary>
        /// The getter captures the reading thread's dispatcher when none is stored, so the first
        /// reader decides. ChangeStatusAsync, OnUploadEstToXactClick and
        /// SetEstimateCompletedPostPay capture it again, so they must be called on the UI thread.
        /// </summary>
        private Dispatcher MainDispatcher { get { if(_mainDispatcher == null) SetMainDispatcher(); return _mainDispatcher; } set { _mainDispatcher = value; } }

        public bool IsReadOnly { get; private set; }
        #endregion

        #region Properties
        /// <summary>
        /// The bindable properties below store into _model and raise OnChange on the calling
        /// thread, which is why RefreshLinks moves to the UI thread before setting them.
        /// </summary>
        public bool AdditionalActionsPanelIsVisible
        {
            get { return _model.AdditionalActionsPanelIsVisible; }
            set
            {
                _model.AdditionalActionsPanelIsVisible = value;
                OnChange(() => AdditionalActionsPanelIsVisible);
            }
        }

        public bool ChangeStatusIsVisible
        {
            get { return _model.ChangeStatusIsVisible; }
            set
            {
                _model.ChangeStatusIsVisible = value;
                OnChange(() => ChangeStatusIsVisible);
            }
        }

        public string ChangeStatusText
        {
            get { return _model.ChangeStatusText; }
            set
            {
                _model.ChangeStatusText = value;
                OnChange(() => ChangeStatusText);
            }
        }

        public bool ChangeClaimStatusIsVisible
        {
            // The stored flag comes from RefreshLinksImplCont; the getter also hides the link
            // without AllModuleBasedFeatures.
            get
            {
                return _model.ChangeClaimStatusIsVisible && _model.Xm8State.IsAvailable(AvailableEnum.AllModuleBasedFeatures);
            }
            set
            {
                _model.ChangeClaimStatusIsVisible = value;
                OnChange(() => ChangeClaimStatusIsVisible);
            }
        }

        public string ClaimStatusText
        {
            get
            {
                return ClaimStatusSelectorViewModel.EnumToString(_model.ClaimStatus);
            }
        }

        /// <summary>
        /// Setting one of the five dispute-type statuses completes the estimate at once on the
        /// calling thread, not on ChangeStatusAsync's worker, under its own busy reason. Other
        /// values only update the model. ClaimStatusText is notified in every case.
        /// </summary>
        public ClaimStatusEnum ClaimStatus
        {
            get { return _model.ClaimStatus; }
            set
            {
                _model.ClaimStatus = value;

                switch (value)
                {
                    case ClaimStatusEnum.InDispute:
                    case ClaimStatusEnum.InSuit:
                    case ClaimStatusEnum.InLitigation:
                    case ClaimStatusEnum.InAppeal:
                    case ClaimStatusEnum.InAppraisal:
                        AddBusyReason("ChangeClaimStatus");
                        ProjectStatus ps = ProjectStatus.Completed;
                        ChangeStatus(ps, () => RemoveBusyReason("ChangeClaimStatus"));
                        break;
                }

                OnChange(() => ClaimStatusText);
            }
        }

        public bool ClaimStatusTextIsVisible
        {
            // Same gating as ChangeClaimStatusIsVisible: the stored flag and
            // AllModuleBasedFeatures must both be true.
            get
            {
                return _model.ClaimStatusTextIsVisible && _model.Xm8State.IsAvailable(AvailableEnum.AllModuleBasedFeatures);
            }
            set
            {
                _model.ClaimStatusTextIsVisible = value;
                OnChange(() => ClaimStatusTextIsVisible);
            }
        }

        public string CompletionText
        {
            get { return _model.CompletionText; }
            set
            {
                _model.CompletionText = value;
                OnChange(() => CompletionText);
            }
        }

        public bool CreateXactInfoSiteIsVisible
        {
            get { return _model.CreateXactInfoSiteIsVisible; }
            set
            {
                _model.CreateXactInfoSiteIsVisible = value;
                OnChange(() => CreateXactInfoSiteIsVisible);
            }
        }

        public bool InspectionIsEnabled
        {
            get { return _model.InspectionIsEnabled; }
            set
            {
                _model.InspectionIsEnabled = value;
                OnChange(() => InspectionIsEnabled);
            }
        }

        public bool InspectionIsVisible
        {
            get { return _model.InspectionIsVisible; }
            set
            {
                _model.InspectionIsVisible = value;
                OnChange(() => InspectionIsVisible);
            }
        }

        /// <summary>
        /// True while at least one busy reason is registered.
        /// </summary>
        public bool IsBusy { get { return _busyReasons.Count > 0; } }

        /// <summary>
        /// The value is stored at once, but off the UI thread the change notification is queued
        /// with BeginInvoke, since completion steps set this from the worker thread.
        /// </summary>
        public string BusyContent
        {
            get { return _busyContent; }
            set
            {
                _busyContent = value;
                if(MainDispatcher != null && !MainDispatcher.CheckAccess())
                {
                    MainDispatcher.BeginInvoke(new Action(() => OnChange(() => BusyContent)));
                }
                else
                    OnChange(() => BusyContent);
            }
        }

        public bool PaymentTrackerIsVisible
        {
            get { return _model.PaymentTrackerIsVisible; }
            set
            {
                _model.PaymentTrackerIsVisible = value;
                OnChange(() => PaymentTrackerIsVisible);
            }
        }

        /// <summary>
        /// Plain flag with no notification; ChangeStatus copies it into the machine when a
        /// completion starts.
        /// </summary>
        public bool OpenFromCollaborateInProgress
        {
            get { return _openFromCollaborateInProgress; }
            set { _openFromCollaborateInProgress = value; }
        }

        public bool PendingStatusIsVisible
        {
            get { return _model.PendingStatusIsVisible; }
            set
            {
                _model.PendingStatusIsVisible = value;
                OnChange(() => PendingStatusIsVisible);
            }
        }

        public string PendingStatusText
        {
            get { return _model.PendingStatusText; }
            set
            {
                _model.PendingStatusText = value;
                OnChange(() => PendingStatusText);
            }
        }

        public bool PrintIsVisible
        {
            get { return _model.PrintIsVisible; }
            set
            {
                _model.PrintIsVisible = value;
                OnChange(() => PrintIsVisible);
            }
        }

        public string PrintOrEmail
        {
            get { return _model.PrintOrEmail; }
            set
            {
                _model.PrintOrEmail = value;
                OnChange(() => PrintOrEmail);
            }
        }

        public bool RecordOnlyIsChecked
        {
            get { return _model.RecordOnlyIsChecked; }
            set
            {
                _model.RecordOnlyIsChecked = value;
                OnChange(() => RecordOnlyIsChecked);
            }
        }

        public bool RecordOnlyIsEnabled
        {
            get { return _model.RecordOnlyIsEnabled; }
            set
            {
                _model.RecordOnlyIsEnabled = value;
                OnChange(() => RecordOnlyIsEnabled);
            }
        }

        public bool RecordOnlyIsVisible
        {
            get { return _model.RecordOnlyIsVisible; }
            set
            {
                _model.RecordOnlyIsVisible = value;
                OnChange(() => RecordOnlyIsVisible);
            }
        }

        public string RequiredInfoDescription
        {
            get { return _model.RequiredInfoDescription; }
            set
            {
                _model.RequiredInfoDescription = value;
                OnChange(() => RequiredInfoDescription);
            }
        }

        public bool SendReferralIsVisible
        {
            get { return _model.SendReferralIsVisible; }
            set
            {
                _model.SendReferralIsVisible = value;
                OnChange(() => SendReferralIsVisible);
            }
        }

        /// <summary>
        /// Fixed label from resources.
        /// </summary>
        public string SubmitRequiredInformation { get { return RS.SUBMIT_REQUIRED_INFORMATION; } }

        public bool TotalLossIsChecked
        {
            get { return _model.TotalLossIsChecked; }
            set
            {
                _model.TotalLossIsChecked = value;
                OnChange(() => TotalLossIsChecked);
            }
        }

        public bool TotalLossIsEnabled
        {
            get
            {
                return _model.TotalLossIsEnabled;
            }
            set
            {
                _model.TotalLossIsEnabled = value;
                OnChange(() => TotalLossIsEnabled);
            }
        }

        public bool TotalLossIsVisible
        {
            get { return _model.TotalLossIsVisible; }
            set
            {
                _model.TotalLossIsVisible = value;
                OnChange(() => TotalLossIsVisible);
            }
        }

        public bool UploadIsVisible
        {
            get { return _model.UploadIsVisible; }
            set
            {
                _model.UploadIsVisible = value;
                OnChange(() => UploadIsVisible);
            }
        }

        /// <summary>
        /// Computed from the estimate on each read, with no change notification; SetupStatusLinks
        /// uses it to enable QualityReviewCommand.
        /// </summary>
        public bool QualityReviewIsVisible
        {
            get { return _model.EstDataPL.ED.Info.IsQRAsgn; }
        }

        public bool WorkOrderIsVisible
        {
            get { return _model.WorkOrderIsVisible; }
            set
            {
                _model.WorkOrderIsVisible = value;
                OnChange(() => WorkOrderIsVisible);
            }
        }

        public bool UnderwritingChecklistIsVisible
        {
            // Computed on each read from feature availability, with no notification.
            get { return _model.Xm8State.IsAvailable(AvailableEnum.UnderwritingChecklist); }
        }

        /// <summary>
        /// Only administrators see the option, and only when user tracking is available.
        /// </summary>
        public bool ShareWithAllUsersIsVisible
        {
            get
            {
                var isVisible = _model.Xm8State.IsAvailable(AvailableEnum.UserTracking) && _model.Xm8State.UserRecord.IsAdmin;
                return isVisible;
            }
        }

        /// <summary>
        /// An empty User means shared. Example: with User "U1", setting true stores "U1" and clears
        /// User, and setting false restores "U1"; if nothing was stored (null or empty),
        /// LastModifiedUser is used instead.
        /// </summary>
        public bool ShareWithAllUsers
        {
            get { return string.IsNullOrEmpty(_model.EstDataPL.ED.Info.User); }
            set
            {
                if(value == true)
                {
                    _originalUser = _model.EstDataPL.ED.Info.User;
                    _model.EstDataPL.ED.Info.User = string.Empty;
                }
                else
                {
                    _model.EstDataPL.ED.Info.User =
                        string.IsNullOrEmpty(_originalUser) ? _model.EstDataPL.ED.Info.LastModifiedUser : _originalUser;
                }
                OnChange(() => ShareWithAllUsers);
            }
        }

        /// <summary>
        /// Owner remembered by ShareWithAllUsers when sharing; null until the first share.
        /// </summary>
        private string _originalUser;

        public string CultureCode { get { return _model.EstDataPL.ED.Xm8State.CultureCode; } }
        #endregion

        #region Menu and command properties
        /// <summary>
        /// Builds a new collection with three entries on every call, so callers may keep or change
        /// it freely.
        /// </summary>
        [NotNullAttribute]
        public ObservableCollection<INavigationMenuBarItem> GetMenuItems()
        {
            return new ObservableCollection<INavigationMenuBarItem>
            {
                new ChangeStatusMenuBarItem<ChangeStatusViews>(ChangeStatusViews.WorkOrder, RS.EWD2_STATWIN_WORK_ORDER),
                new ChangeStatusMenuBarItem<ChangeStatusViews>(ChangeStatusViews.PaymentTracker, RS.EWD2_STATWIN_PMT_TRKR),
                new ChangeStatusMenuBarItem<ChangeStatusViews>(ChangeStatusViews.UnderwritingChecklist, RS.EWD2_STATWIN_UND_CHK)
            };
        }

        /// <summary>
        /// Commands are created in the constructor and set to null by Cleanup.
        /// </summary>
        public RelayCommandBase UploadEstimateToLordeVexCommand { get; private set; }

        public RelayCommandBase CreateXactInfoSiteCommand { get; private set; }

        public RelayCommandBase ChangeEstStatusCommand { get; private set; }

        public RelayCommandBase ChangeClaimStatusCommand { get; private set; }

        public RelayCommandBase SubmitReqInfoCommand { get; private set; }

        public RelayCommandBase PrintCommand { get; private set; }

        public RelayCommandBase QualityReviewCommand { get; private set; }

        public RelayCommandBase WorkOrderCommand { get; private set; }

        public RelayCommandBase PaymentTrackerCommand { get; private set; }

        [NotNullAttribute]
        public RelayCommandBase UnderwritingChecklistCommand { get; private set; }

        public RelayCommandBase ReferralAssignmentCommand { get; private set; }

        public RelayCommandBase ChangePendingStatusCommand { get; private set; }

        public RelayCommandBase LoadedCommand { get; private set; }
        #endregion

        #region ChangeEstimateStatus
        public event Action<RecordPaymentsViewModel> ShowRecordPayments;

        /// <summary>
        /// One tracker model per presenter, initialized again by every MakeAcvPayment.
        /// </summary>
        private readonly PaymentTrackerModel ptModel = new PaymentTrackerModel();
        /// <summary>
        /// Reused across payments; MakeAcvPayment adds its handlers, which are removed when the
        /// dialog closes or when no payment is due.
        /// </summary>
        private RecordPaymentsViewModel _recordPaymentsViewModel = new RecordPaymentsViewModel();
        public event PrintViewerHandler PrintPreview;
        public event Action<SuppCorrViewModel> ShowSuppCorrDialog;
        /// <summary>
        /// Set by the constructor, used by GetInspectionStatusAsync and cleared by Cleanup.
        /// </summary>
        private ProjMasterInspectDataNew _inspector;
        // This action fires to indicate that we can continue with the change status after the record payment dialog is closed.
        private Action _onRecordPaymentDialogClosed;


        /// <summary>
        /// Set by every ChangeStatusAsync and read by ChangeStatus on the worker thread; the
        /// ClaimStatus setter's path does not set it, so it keeps the last value.
        /// </summary>
        private bool _isMobile;

        /// <summary>
        /// Runs the status change on a background thread and releases BUSY_CHANGE_STATUS when
        /// ChangeStatus calls back. Must be called on the UI thread, because the dispatcher is
        /// captured here.
        /// </summary>
        private void ChangeStatusAsync(ProjectStatus status, bool isMobile = false)
        {
            _isMobile = isMobile;
            AddBusyReason(BUSY_CHANGE_STATUS);

            // success complete (no errors) so enable required info the next time around
            if (status == ProjectStatus.InProgress)
            {
                ShowRequiredInfoLinkForWarningsAndBypasses = true;
            }

            // The dispatcher is captured before the worker starts, since the worker's steps
            // marshal questions and saves through it.
            SetMainDispatcher();
            ParameterizedThreadStart pts = ChangeStatusWork;
            Thread changeStatusThread = CoreThread.Create("ChangeStatusThread", pts);
            // Apartment state must be set before Start; as a background thread it does not keep
            // the process alive.
            changeStatusThread.SetApartmentState(ApartmentState.STA);
            changeStatusThread.IsBackground = true;

            // The caller's culture travels with the status so resource texts and formatting on the
            // worker match the UI thread.
            Tuple<ProjectStatus, CultureInfo> paramTup =
                new Tuple<ProjectStatus, CultureInfo>(status, CultureInfo.CurrentCulture);
            changeStatusThread.Start(paramTup);

            // Runs on the caller's thread at the same time as the worker; Save refreshes the links
            // again once the change is saved.
            RefreshLinks(InspSettingsEnum.Required);
        }

        private void SetMainDispatcher()
        {
            // Dispatcher.CurrentDispatcher returns the calling thread's dispatcher, creating one
            // if that thread has none.
            MainDispatcher = Dispatcher.CurrentDispatcher;
        }

        /// <summary>
        /// Accepts either the (status, culture) tuple from ChangeStatusAsync or a boxed status;
        /// with the tuple, both CurrentCulture and CurrentUICulture of the worker are set.
        /// </summary>
        private void ChangeStatusWork(object param)
        {
            ProjectStatus status = ProjectStatus.InProgress;
            Tuple<ProjectStatus, CultureInfo> paramTup = param as Tuple<ProjectStatus, CultureInfo>;
            if(paramTup != null)
            {
                status = paramTup.Item1;
                Thread currentThread = Thread.CurrentThread;
                currentThread.CurrentUICulture = currentThread.CurrentCulture = paramTup.Item2;
            }
            else
            {
                status = (ProjectStatus)param;
            }

            ChangeStatus(status, () => RemoveBusyReason(BUSY_CHANGE_STATUS));
        }

        // This step only applies to estimates.
        public void SetPTChangeType(EstData estData, Action onComplete)
        {
            // Decides whether reopening needs a supplement or correction record before the status
            // goes back to InProgress. Several cases skip the dialog and go straight to
            // ChangeHappened with onComplete.
            PTInfo ptInfo = new PTInfo(estData);
            if (!ptInfo.PaymentTracker.Generated)
            {
                // If we don't have a PaymentTracker, we'll skip the SuppCorr.
                // A correction could still happen because the estimate has been resequenced.
                ChangeHappened(onComplete);
                return;
            }

            bool ptSupported = estData.Xm8State.IsAvailable(AvailableEnum.PaymentTracker_SupportedBySource);
            // If payment tracker is not supported we'll skip the SuppCorr only when the estimate hasn't change
            if (ptSupported && SysMath.CompareDoubles(estData.LastCalculatedGrandTotal, 0) == 0)
            {
                ChangeHappened(onComplete);
                return;
            }

            // If we have an estimate down load time, prior or even equal to we have generated the PT or to when the Estimate was completed, then
            // we need to update the grand totals plus
            // reset the upload time to now because that will mean that the last download didn't include our ChangStatus("complete") time.
            // Note, the download time is sometimes missing the seconds so a download at 14:55:34 will appear as 14:55:00, so we add in a second
            // when comparing (hence the >=)
            bool resetUpload = estData.Info.DateTimeUpload > XWDateTime.MinValue &&
                        (estData.Info.DateTimeUpload >= ptInfo.PaymentTracker.LastGenerated ||
                         estData.Info.DateTimeUpload >= estData.Adm.DateProjectCompleted ||
                         !estData.Info.DateTimeUpload.SavesTimeZone);

            // Depending on whether we have a download, we may or may not need to create a supplement record.
            bool resetUploadTime = false;
            bool payIfSup = false;
            bool trackSuppCorr = false;

            bool needsCorrection;
            // When the correction option is not available, the decision is made here: no tracker
            // support reopens directly, needsCorrection either reopens directly or pays if a
            // supplement is made, and otherwise tracking of the supplement/correction is turned
            // on.
            if (!ptInfo.IsCorrectionOptionAvailable(ptSupported, out needsCorrection))
            {
                if (!ptSupported)
                {
                    ChangeHappened(onComplete);
                    return;
                }

                if (needsCorrection)
                {
                    // We've decided we want to convert the current PT record into a (weak) correction because 
                    // the estimate has changed since it was created (new items, or quantities changed) but the 
                    // change hasn't been uploaded yet (resequence), and this is allowable because the estimate
                    // shouldn't have been uploaded yet, so there are no lingering data structures to deal with).
                    if (!resetUpload)
                    {
                        ChangeHappened(onComplete);
                        return;
                    }
                    payIfSup = true;
                }
                else
                {
                    trackSuppCorr = true;
                }
            }

            // The lambda given to Initialize copies the flags, forces TrackSuppCorr, shows the
            // dialog and then runs onComplete at once, so the status-change busy reason is removed
            // while the dialog is still open. The switch to InProgress itself happens later
            // through SuppCorrCallback, which ends in ChangeHappened(null).
            SuppCorrViewModel viewModel = new SuppCorrViewModel();
            viewModel.Initialize(estData, trackSuppCorr, EstChangeType.Supplement, SuppCorrCallback,
                () =>
                {
                    // Essentially a dialog afterword.
                    viewModel.PayIfSup = payIfSup;
                    viewModel.ResetUpload = resetUploadTime;
                    viewModel.TrackSuppCorr = true; // payment tracker is supported, so we need to create the supp or corr
                    SysAction.RunAction(ShowSuppCorrDialog, viewModel);

                    // Exit, but continue processing the complete estimate logic.
                    SysAction.RunAction(onComplete);

                });
        }

        /// <summary>
        /// Turns the dialog's choice into an estimate change record; a correction only flags the
        /// tracker, and a supplement may first post deferred payments.
        /// </summary>
        private void SuppCorrCallback(SuppCorrViewModel suppCorrViewModel)
        {
            EstData estData = suppCorrViewModel.EstData;
            PTInfo ptInfo = suppCorrViewModel.PTInfo;

            if (suppCorrViewModel.Type == EstChangeType.Correction)
            {
                // We need to delay creating the change until we know the user wants to go with either a Sup or Corr.
                ptInfo.NextIsCorrection = true;
                FinishSuppCorrCallback(estData, suppCorrViewModel);
                return;
            }

            // We only consider paying unpaid deferred amounts if we have determined we need to make a supplement or correction.
            if (suppCorrViewModel.PayIfSup)
            {
                ptInfo.Amounts.AccumulateAll(false);
                // Amounts are accumulated first so the used coverages are known, and the change
                // record is added only in the posting callback, after the payments are stored.
                Ixrerio.Rpt.DataParse.PaymentTracker.PTReport.PostCombinedACVRCDeferredPayments(ptInfo, ptInfo.Amounts.UsedCovs,
                    new XWDateTime(true), string.Empty, string.Empty,
                    null, () => FinishSuppCorrCallback(estData, suppCorrViewModel));
            }
            else
            {
                FinishSuppCorrCallback(estData, suppCorrViewModel);
            }
        }

        /// <summary>
        /// Records the chosen change, with the on-site flag for supplements only. A correction also
        /// replaces an existing LM payment with a new one. The estimate then goes back to
        /// InProgress, with no continuation.
        /// </summary>
        private void FinishSuppCorrCallback(EstData estData, SuppCorrViewModel viewModel)
        {
            EstChangeDoc change = new EstChangeDoc();

            change.ChangeType = viewModel.Type;
            change.Reason = viewModel.Reason;
            if (change.ChangeType == EstChangeType.Supplement)
            {
                change.IsOnsite = viewModel.OnSiteInspection;
            }
            estData.EstChanges.Add(change);
            if ( change.ChangeType == EstChangeType.Correction && estData.HasLMPayment )
            {
                estData.LMPayment = new LMPayment();
            }

            // Set the upload time if the user wants us to.
            if (viewModel.ResetUpload)
            {
                // Sets the upload time back to the completion date, so the comparisons in
                // SetPTChangeType see the upload as not newer than the completion.
                estData.Info.DateTimeUpload = estData.Adm.DateProjectCompleted;
            }
            
            ChangeHappened(null);
        }

        /// <summary>
        /// Reopens the estimate: StatusChanged runs the reopen checks, and only on success is the
        /// status set to InProgress, stamped, marked changed and saved. On failure onComplete still
        /// runs, so the busy reason is cleared.
        /// </summary>
        private void ChangeHappened(Action onComplete)
        {
            // The old status is read before any change, because StatusChanged bases the reopen
            // checks on it.
            ProjectStatus oldStatus = _model.EstDataPL.ED.Info.Status;
            StatusChanged(oldStatus, ProjectStatus.InProgress, success =>
            {
                if (success)
                {
                    // Check In
                    _model.EstDataPL.ED.Info.Status = ProjectStatus.InProgress;
                    _model.EstDataPL.ED.LastInProgressDate = new XWDateTime(true);
                    _model.EstDataPL.ED.Changed = true;

                    SetLastModifier();
                    DoSave(false, false, onComplete);
                }
                else
                {
                    if (onComplete != null)
                    {
                        SysAction.RunAction(onComplete);
                    }
                }
            });
        }

        /// <summary>
        /// Dispatches a requested status. Pended saves directly, InProgress reopens (through the
        /// supplement/correction check when payment tracking is supported), ReviewCheckedOut
        /// removes the archived estimate for assignments, and Completed starts the completion
        /// machine at Step1. Other statuses do nothing.
        /// </summary>
        public void ChangeStatus(ProjectStatus status, Action onComplete)
        {
            try
            {
                // Referrals are cleared on every status change, before the status is looked at.
                if (_model.EstDataPL.ED.Referrals != null)
                {
                    _model.EstDataPL.ED.Referrals.Clear();
                }
                switch (status)
                {
                    case ProjectStatus.Pended:

                        // Pending writes the status without the reopen checks or an audit entry
                        // from StatusChanged.
                        _model.EstDataPL.ED.Info.Status = ProjectStatus.Pended;
                        _model.EstDataPL.ED.Changed = true;

                        SetLastModifier();
                        DoSave(false, false, onComplete);
                        return;

                    case ProjectStatus.InProgress:
                        if (_model.EstDataPL.ED.Xm8State.IsAvailable(AvailableEnum.PaymentTracker_SupportedBySource))
                        {
                                SetPTChangeType(_model.EstDataPL.ED, onComplete);
                        }
                        else
                        {
                            ChangeHappened(onComplete);
                        }
                        return;
                    case ProjectStatus.ReviewCheckedOut:
                        // Only assignments are moved to ReviewCheckedOut; for other estimates the
                        // status is left as it is.
                        if (_model.EstDataPL.ED.Info.IsAsgn)
                        {
                            // An estimate reopened as a supplement counts as uploaded, so
                            // RemoveArchivedEstimateAsync raises its correction count.
                            bool wasUploaded = _model.EstDataPL.ED.Info.Status == ProjectStatus.SupplementReOpened;

                            RemoveArchivedEstimateAsync(wasUploaded, () =>
                            {
                                _model.EstDataPL.ED.Info.Status = ProjectStatus.ReviewCheckedOut;
                                _model.EstDataPL.ED.Changed = true;

                                SetLastModifier();
                                DoSave(false, false, onComplete);
                            });
                            break;
                        }
                        return;
                    case ProjectStatus.Completed:
                        {
                            // The machine is reset for a new run: Step1, sending on, callbacks
                            // pointing back into this presenter.
                            SetLastModifier();
                            _changeStatusMachine.ActiveStep = CompletionSteps.Step1;
                            _changeStatusMachine.SendToXactNet = true;
                            _changeStatusMachine.OpenFromCollaborateInProgress = OpenFromCollaborateInProgress;
                            _changeStatusMachine.OnAdvance = CompleteEstimate;
                            _changeStatusMachine.OnComplete = EstCompleteOnComplete;

                            // Mobile skips the steps it doesn't need, so only set MobileStatusAdvancer
                            // for mobile
                            if (_isMobile)
                            {
                                _changeStatusMachine.Advancer = new MobileStatusAdvancer();
                            }
                            else
                            {
                                // A null advancer makes the machine create a StandardAdvancer on
                                // its first Advance.
                                _changeStatusMachine.Advancer = null;
                            }
                            _model.EstDataPL.VerifySalesTaxExistsSetIfNeeded();
                        }
                        // Runs Step1 directly; every later step is reached through the machine's
                        // Advance.
                        CompleteEstimate(onComplete);

                        break;

                    default:
                        return;
                }
            }
            catch(Exception)
            {
                if(onComplete != null)
                {
                    onComplete();
                }
            }
        }

        
        /// <summary>
        /// Resumes a completion at Step9 with the tracker marked up to date and sending on. The
        /// Advancer is left as it is, and no onComplete is passed, so nothing runs after the final
        /// save. Must be called on the UI thread, since it captures the dispatcher.
        /// </summary>
        public void SetEstimateCompletedPostPay(bool openFromCollaborateInProgress)
        {
            SetMainDispatcher();

            _changeStatusMachine.ActiveStep = CompletionSteps.Step9;
            _changeStatusMachine.UpToDate = true;
            _changeStatusMachine.SendToXactNet = true;
            _changeStatusMachine.OpenFromCollaborateInProgress = openFromCollaborateInProgress;
            _changeStatusMachine.OnAdvance = CompleteEstimate;
            _changeStatusMachine.OnComplete = EstCompleteOnComplete;

            CompleteEstimate(null);
        }

        private void GetInspectionStatusAsync(Action<ProjMasterInspectDataNew.InspStatus> oncomplete)
        {
            EstData ED = _model.EstDataPL.ED;
            global::Sketch.CoreInterface.IDocument a = ED.SketchDocument;
            long docObjId = (long)a.ID;

            // Runs the required inspection on the whole estimate and turns its violations into one
            // status for the callback.
            _inspector.InspectAsync(_model.EstDataPL, InspSettingsEnum.Required, true,
                violations =>
                {
                    ProjMasterInspectDataNew.InspStatus inspStatus =
                        _inspector.InspectionStatus(violations, InspSettingsEnum.Required, true);
                    SysAction.RunAction(oncomplete, inspStatus);
                });
        }

        /// <summary>
        /// Invoke waits until the question has been handed to the view on the UI thread; the answer
        /// callback runs whenever the view calls it.
        /// </summary>
        private void DoCompleteYesNoQuestion(string text, Action<bool> onComplete)
        {
            if(MainDispatcher != null && !MainDispatcher.CheckAccess())
            {
                MainDispatcher.Invoke(new Action(
                    () => CompleteYesNoQuestion(text, onComplete)));
            }
            else
            {
                CompleteYesNoQuestion(text, onComplete);
            }
        }

        private void DoCompleteYesNoQuestionDontAskAgain(string text, Action<bool, bool> onComplete)
        {
            if(MainDispatcher != null && !MainDispatcher.CheckAccess())
            {
                MainDispatcher.Invoke(new Action(
                    () => CompleteYesNoQuestionDontAskAgain(text, onComplete)));
            }
            else
            {
                CompleteYesNoQuestionDontAskAgain(text, onComplete);
            }
        }

        /// <summary>
        /// Like DoCompleteYesNoQuestion, moves the save to the UI thread and waits until Save has
        /// started.
        /// </summary>
        private void DoSave(bool closeAfterSave, bool skipAddIfNotExist, Action onComplete)
        {
            if(MainDispatcher != null && !MainDispatcher.CheckAccess())
            {
                MainDispatcher.Invoke(new Action(() => Save(closeAfterSave, skipAddIfNotExist, onComplete)));
            }
            else
            {
                Save(closeAfterSave, skipAddIfNotExist, onComplete);
            }
        }

        /// <summary>
        /// Raises ChangeStatusPresenterSaveAsync. Its continuation runs the cleanup on the UI
        /// thread (queued with BeginInvoke when needed), so the caller's onComplete runs after
        /// EstimateStatusChanged, OnStatusChanged and a link refresh.
        /// </summary>
        private void Save(bool closeAfterSave, bool skipAddIfNotExist, Action onComplete)
        {
            SysAction.RunAction(ChangeStatusPresenterSaveAsync, closeAfterSave, skipAddIfNotExist, () =>
            {
                Action cleanupAction = () =>
                {
                    SysAction.RunAction(EstimateStatusChanged);

                    SysAction.RunAction(OnStatusChanged);

                    RefreshLinks(InspSettingsEnum.Required);

                    if(onComplete != null)
                    {
                        SysAction.RunAction(onComplete);
                    }
                };

                if(!MainDispatcher.CheckAccess())
                {
                    MainDispatcher.BeginInvoke(new Action(cleanupAction));
                }
                else
                {
                    cleanupAction();
                }
            });

        }

        /// <summary>
        /// Runs the checks needed before a status leaves completion or gets pended, and reports
        /// false to stop the change. Assignments leaving a completed-like status also lose their
        /// archived packages and may need their price list reloaded.
        /// </summary>
        private void StatusChanged(ProjectStatus oldStatus, ProjectStatus newStatus, Action<bool> OnComplete)
        {
            if (_model.EstDataPL.ED.Info.IsAsgn)
            {
                if (oldStatus == ProjectStatus.Completed || oldStatus == ProjectStatus.SupplementReOpened
                    || oldStatus == ProjectStatus.CorrectionReOpened || oldStatus == ProjectStatus.Paid
                    || oldStatus == ProjectStatus.ReviewCheckedOut)
                {
                    // A failed check (price list still required, or the user declined) stops the
                    // chain with false before anything is deleted.
                    SetEstimateNotCompleted(oldStatus, AuditType.StatusInProgress,
                        success =>
                        {
                            if (!success)
                            {
                                OnComplete(false);
                                return;
                            }

                            // Only SupplementReOpened counts as uploaded, which raises the
                            // correction count.
                            bool wasUploaded = oldStatus == ProjectStatus.SupplementReOpened;
                            RemoveArchivedEstimateAsync(wasUploaded, () =>
                            {
                                // Going back in progress without a loaded price list: restrict to the estimate's price list first.
                                if (newStatus == ProjectStatus.InProgress)
                                {
                                    // A reopened estimate without a loaded price list is
                                    // restricted to its own list first, and stops with false if
                                    // that list cannot be opened; without a price list code this
                                    // step is skipped.
                                    if (_model.EstDataPL.PL == null && _model.EstDataPL.ED.PLCode.Length > 0)
                                    {
                                        RestrictToPriceListAsync(_model.EstDataPL, restricted =>
                                        {
                                            if (!restricted)
                                            {
                                                OnComplete(false);
                                                return;
                                            }

                                            FinalizeRemoveArchivedEstimate(OnComplete);
                                        });
                                    }
                                    else
                                    {
                                        FinalizeRemoveArchivedEstimate(OnComplete);
                                    }
                                }
                                else
                                {
                                    FinalizeRemoveArchivedEstimate(OnComplete);
                                }
                            });
                        });
                }
                else
                {
                    // Assignments in other statuses and local estimates only get the audit entry
                    // through SetEstimateNotCompleted.
                    AuditType type = (newStatus == ProjectStatus.Pended) ? AuditType.Pended : AuditType.StatusInProgress;

                    SetEstimateNotCompleted(oldStatus, type, OnComplete);
                }
            }
            else
            {
                // Local estimate complete or unpend, with checkouts not enabled.  Just as audit trail an unpend.
                AuditType type = (newStatus == ProjectStatus.Pended) ? AuditType.Pended : AuditType.StatusInProgress;

                SetEstimateNotCompleted(oldStatus, type, OnComplete);
            }
        }

        private void FinalizeRemoveArchivedEstimate(Action<bool> OnComplete)
        {
            // Always reports true once the field-assignment flags have been adjusted.
            if (_model.EstDataPL.ED.Info.IsFieldAsgn && _model.EstDataPL.ED.Info.CorrectedCnt == 0)
            {
                _changeStatusMachine.IsFieldEstimate = false;
                _model.EstDataPL.ED.Info.AsgnCode = ""; // so change status link will show Upload rather than Download indexing
            }
            OnComplete(true);
        }

        /// <summary>
        /// Raises the correction count when the estimate was uploaded, then deletes the archived
        /// package and, for collaborate assignments, the last receipt and report objects.
        /// OnComplete runs right after the deletes are started, so the stored names are cleared
        /// only later, and only for deletes that succeed.
        /// </summary>
        private void RemoveArchivedEstimateAsync(bool wasUploaded, Action OnComplete)
        {
            EstData ED = _model.EstDataPL.ED;

            ProjInfoDoc info = ED.Info;

            if (wasUploaded)
            {
                info.CorrectedCnt++;
            }

            ISmartObject so = ED.Xm8Tables.Core.SmartObject;

            so.DeleteAsync(info.SmartObjFilename, b => { if (b) info.SmartObjFilename = ""; });

            // Remove collaborate assignment updates (reports are written to SmallObject tbl)
            bool collaborateAssignment = CollabUtils.IsCollabAssignment(ED);
            if (collaborateAssignment)
            {
                if (ED.CollabProject.LastReceiptSmartObjectName.Length > 0)
                {
                    so.DeleteAsync(ED.CollabProject.LastReceiptSmartObjectName,
                        b => { if (b) ED.CollabProject.LastReceiptSmartObjectName = ""; });
                }
                if (ED.CollabProject.LastReportSmartObjectName.Length > 0)
                {
                    so.DeleteAsync(ED.CollabProject.LastReportSmartObjectName,
                        b => { if (b) ED.CollabProject.LastReportSmartObjectName = ""; });
                }
            }

            SysAction.RunAction(OnComplete);
        }

        private static void RestrictToPriceListAsync(EDPL edpl, Action<bool> OnComplete)
        {
            // Opens the estimate's price list and makes it the loaded one even when opening fails
            // (null). Taxes and burden are filled from the list only when the estimate has no
            // burden or no sales taxes, and the callback reports whether a list is now loaded.
            edpl.BaseXactOpenPriceListAsync(edpl.ED.PLCode, false, edpl.ED.Prm.PLFilterSelection,
                (pl, reason) =>
                {
                    edpl.PL = pl;

                    edpl.ResetValidCategoriesCache();

                    if (edpl.PL != null)
                    {
                        if (!edpl.ED.Prm.BurdenAccumExists() || edpl.ED.Prm.SalesTaxes.Count == 0)
                        {
                            // Set taxes & burden from the pl in case the estimate didn't have a PL before.
                            edpl.SetTaxesFromPL(edpl.PL, true);
                        }
                    }

                    OnComplete(edpl.PL != null);
                });
        }

        /// <summary>
        /// End of every completion run, also used as the CompleteWarning continuation. With
        /// send-on-complete active for an assignment with a system ID, the estimate is unlocked and
        /// ConnectXactNetAdminOnly raised before the save, and the save then closes the estimate.
        /// </summary>
        private void EstCompleteOnComplete(bool completed, Action onComplete)
        {
            EstData ED = _model.EstDataPL.ED;
            IXm8State xm8State = ED.Xm8State;
            ProjInfoDoc info = ED.Info;

            bool forceClose = false;
            if (completed && info.IsAsgn && xm8State.IsAvailable(AvailableEnum.SendOnCompleteOption) &&
                xm8State.IsAvailable(AvailableEnum.XactContentsOnline) &&
                xm8State.InstanceSettings.SendOnComplete && info.SystemID.Length > 0)
            {
                forceClose = true;
                Action<bool, string, string> handler = ConnectXactNetAdminOnly;
                // Without a handler the unlock is skipped but forceClose stays true, so the save
                // still closes the estimate.
                if (handler != null)
                {
                    ED.Xm8Tables.Estimate.UnlockAsync(info.ProfileCode, info.ProjCode, result =>
                    {
                        SysAction.RunAction(handler, false, info.ProfileCode, info.ProjCode);
                        EstCompleteOnCompleteHelper(completed, forceClose, ED, info, onComplete);
                    });
                    return;
                }
            }

            EstCompleteOnCompleteHelper(completed, forceClose, ED, info, onComplete);
        }

        private void EstCompleteOnCompleteHelper(bool completed, bool forceClose, EstData ED, ProjInfoDoc info, Action onComplete)
        {
            if (completed)
            {
                // If you PAY from the Payment Tracker, the status becomes PAID and we then call CompleteEstimate, so the
                // estimate will have been saved.
                IEstimate estimateAdminEstimate = ED.Xm8Tables.Estimate;
                string pc = info.ProjCode;
                const bool noMessage = false;
                string pf = info.ProfileCode;

                // skipAddIfNotExist is true, and forceClose becomes closeAfterSave; if the
                // estimate record is gone, the timed backup is removed and Exit is raised instead
                // of saving.
                estimateAdminEstimate.ExistsAsync(pc, noMessage, pf, estimateExists =>
                {
                    if (estimateExists)
                    {
                        DoSave(forceClose, true, onComplete);
                    }
                    else
                    {
                        EstBackup.RemoveTimedBackup(info.ProjCode, info.ProfileCode);
                        if (MainDispatcher != null && !MainDispatcher.CheckAccess())
                        {
                            MainDispatcher.Invoke(Exit);
                        }
                        else
                        {
                            SysAction.RunAction(Exit);
                        }
                    }
                });
            }
            else
            {
                // A failed or cancelled run only runs the caller's continuation, so nothing is
                // saved.
                SysAction.RunAction(onComplete);
            }
        }

        /// <summary>
        /// Runs the machine's current step, then either advances (which calls back into this method
        /// for the next step), ends the run through EstCompleteOnComplete, or waits for a dialog
        /// whose callback does one of these. Usually entered on the status worker thread, so
        /// questions go through DoCompleteYesNoQuestion.
        /// </summary>
        public void CompleteEstimate(Action onComplete)
        {
            EstData ED = _model.EstDataPL.ED;
            ProjInfoDoc projInfo = ED.Info;

            switch (_changeStatusMachine.ActiveStep)
            {
                case CompletionSteps.Step1:
                    BusyContent = RS.COMPLETE_ESTIMATE_CHECKING_PREREQUISITES;
                    // An assignment cannot complete without a registered address; the warning's
                    // continuation ends the run.
                    if (projInfo.IsAsgn && !IsRegistered(_model.EstDataPL.ED.Xm8State))
                    {
                        SysAction.RunAction(CompleteWarning, RS.EW2_NO_XNET_ADDR, new Action<bool, Action>(EstCompleteOnComplete));
                        return;
                    }

                    _changeStatusMachine.Advance(onComplete);
                    break;

                case CompletionSteps.Step2:

                    BusyContent = RS.COMPLETE_ESTIMATE_CHECKING_PREREQUISITES;
                    // Only local estimates without payment tracking are asked whether to send; yes
                    // marks the run as a field estimate.
                    if (!projInfo.IsAsgn && ED.Xm8State.IsAvailable(AvailableEnum.Send_ChangeStatus) &&
                        !ED.Xm8State.IsAvailable(AvailableEnum.PaymentTracker_SupportedBySource))
                    {
                        string text = RS.EW2_SEND_TO_XNET;
                        DoCompleteYesNoQuestion(text, yes =>
                        {
                            _changeStatusMachine.IsFieldEstimate = yes;
                            _changeStatusMachine.Advance(onComplete);
                        });
                    }
                    else
                    {
                        _changeStatusMachine.Advance(onComplete);
                    }
                    break;

                case CompletionSteps.Step3:

                    BusyContent = RS.COMPLETE_ESTIMATE_CHECKING_PREREQUISITES;
                    bool IsFieldEstimate = _changeStatusMachine.IsFieldEstimate;
                    // Without payment tracking, a field estimate still needs a registered address;
                    // the run waits on the warning and does not advance.
                    if (!ED.Xm8State.IsAvailable(AvailableEnum.PaymentTracker_SupportedBySource))
                    {
                        if (IsFieldEstimate && !IsRegistered(_model.EstDataPL.ED.Xm8State))
                        {
                            SysAction.RunAction(CompleteWarning, RS.EW2_NO_XNET_ADDR, new Action<bool, Action>(EstCompleteOnComplete));
                            break;
                        }
                    }
                    // A field assignment is forced to a correction and given its assignment code;
                    // a field estimate then gets its own code, which wins if both apply.
                    if (projInfo.IsFieldAsgn)
                    {
                        projInfo.CorrectedCnt = 1; // Force to a correction
                        projInfo.AsgnCode = "XCORESTX";
                    }
                    if (IsFieldEstimate)
                    {
                        projInfo.AsgnCode = "XFLDESTX";
                    }
                    // A classic payment tracker on an estimate with upgrade items is replaced by a
                    // new tracker document after the user agrees; declining ends the run with
                    // false.
                    if (ED.PaymentTracker.Generated && ED.PaymentTracker.Type == PaymentTrackerType.Classic &&
                        ED.DoAnyUpgradeItemsExist())
                    {
                        DoCompleteYesNoQuestion(RS.UPGRADE_PT_WARNING, yes =>
                        {
                            if (!yes)
                            {
                                EstCompleteOnComplete(false, onComplete);
                                return;
                            }

                            ED.PaymentTracker = new PaymentTrackerDoc();
                            _changeStatusMachine.Advance(onComplete);
                        });
                    }
                    else
                    {
                        _changeStatusMachine.Advance(onComplete);
                    }
                    break;

                case CompletionSteps.Step4:

                    BusyContent = RS.COMPLETE_ESTIMATE_ATTACHING_AERIAL_SKETCH_REPORT;

                    // The completed snapshot is saved before the aerial report is attached; the
                    // attachment runs synchronously and then advances.
                    ED.SaveCompletedSnapshot();
                    AttachAerialSketchReport(() => _changeStatusMachine.Advance(onComplete));
                    break;

                case CompletionSteps.Step5:

                    BusyContent = RS.COMPLETE_ESTIMATE_CHECKING_FLOORING_REQUEST_FORMS;
                    if (ED.Xm8State.IsAvailable(AvailableEnum.LanneraCheck) && !projInfo.IsQRAsgn)
                    {
                        LanneraCheckModel icModel = new LanneraCheckModel(_model.EstDataPL.ED);
                        LanneraCheckPresenter icPresenter = new LanneraCheckPresenter(icModel);

                        // If no flooring question, no UI is needed
                        if (icPresenter.LanneraItemQuestions.Count > 0 && icPresenter.AllQuestionsCompleted == false)
                        {
                            if (MainDispatcher != null && !MainDispatcher.CheckAccess())
                            {
                                Dispatcher cptDispatcher = MainDispatcher;
                                cptDispatcher.BeginInvoke(new Action(() =>
                                {
                                    SysAction.RunAction(ShowLanneraCheck, icPresenter,
                                        () => _changeStatusMachine.Advance(onComplete));
                                }));
                            }
                            else
                            {
                                SysAction.RunAction(ShowLanneraCheck, icPresenter,
                                    () => _changeStatusMachine.Advance(onComplete));
                            }
                        }
                        else
                        {
                            _changeStatusMachine.Advance(onComplete);
                        }
                    }
                    else
                    {
                        _changeStatusMachine.Advance(onComplete);
                    }
                    break;

                case CompletionSteps.Step6:

                    BusyContent = RS.COMPLETE_ESTIMATE_PROCESSING_PREPAY_DATA;

                    // A false result ends the run through the machine's OnComplete instead of
                    // advancing.
                    SetEstimateCompletedPrePay(b =>
                    {
                        if (!b)
                        {
                            _changeStatusMachine.OnComplete(b, onComplete);
                            return;
                        }
                        _changeStatusMachine.Advance(onComplete);
                    });
                    break;

                case CompletionSteps.Step7:

                    BusyContent = RS.COMPLETE_ESTIMATE_UPDATING_PAYMENT_TRACKER;
                    // Step6 has already set Completed when payment tracking is supported, so
                    // CheckUpdatePaymentTracker's status test normally passes here; its result
                    // tells Step9 whether the tracker matches the estimate.
                    bool UpToDate = CheckUpdatePaymentTracker(ED);
                    _changeStatusMachine.UpToDate = UpToDate;
                    _changeStatusMachine.Advance(onComplete);
                    break;

                case CompletionSteps.Step8:
                    BusyContent = RS.COMPLETE_ESTIMATE_PROCESSING_ACV_PAYMENT_DATA;
                    // The payment dialog appears only when the project defaults ask for an ACV
                    // payment on complete; its close handler removes the print preview hook and
                    // advances.
                    if (_model.Xm8State.ProjDefaults.PromptPayAcvOnComplete)
                    {
                        MakeAcvPayment(() =>
                        {
                            if (_recordPaymentsViewModel != null)
                            {
                                _recordPaymentsViewModel.PrintPreview -= PrintPreview;
                            }
                            _changeStatusMachine.Advance(onComplete);
                        });
                    }
                    else
                    {
                        _changeStatusMachine.Advance(onComplete);
                    }
                    break;

                case CompletionSteps.Step9:
                            BusyContent = RS.COMPLETE_ESTIMATE_SAVING_SKETCH_INFORMATION;
                            ED.SavbrimeRelInfo(false);

                            // After the send question, sending for a field estimate or an
                            // assignment needs a registered address and, for assignments, a
                            // transaction ID; either failure sets the status back to InProgress
                            // and ends the run through the warning.
                            CheckShouldSendToXactNet(() =>
                            {
                                if (_changeStatusMachine.SendToXactNet &&
                                    (_changeStatusMachine.IsFieldEstimate || projInfo.IsAsgn))
                                {
                                    if (!IsRegistered(_model.EstDataPL.ED.Xm8State))
                                    {
                                        _changeStatusMachine.IsFieldEstimate = false;
                                        projInfo.Status = ProjectStatus.InProgress;
                                        CompleteWarning(RS.EW2_NO_XNET_ADDR, new Action<bool, Action>(EstCompleteOnComplete));
                                        return;
                                    }

                                    if (projInfo.IsAsgn && ED.XNetInfo.TransactionID.Length == 0)
                                    {
                                        projInfo.Status = ProjectStatus.InProgress;
                                        CompleteWarning(RS.EW2_NO_MFN, new Action<bool, Action>(EstCompleteOnComplete));
                                        return;
                                    }
                                }

                                _changeStatusMachine.Advance(onComplete);
                            });
                            break;
                case CompletionSteps.Step10:
                    BusyContent = RS.COMPLETE_ESTIMATE_PACKAGING_ESTIMATE;
                    EstData edata = ED;
                    string checkPointPLCode = ED.ChkPntPLCode;
                    // Reads the loaded price list directly, so a price list must be loaded by the
                    // time a completion reaches this step.
                    PLInfoDoc.LCMType lcmUsed = _model.EstDataPL.PL.PLDoc.PLInfo.LcmUsed;
                    const bool forComplete = true;
                    bool isfieldEstimate = _changeStatusMachine.IsFieldEstimate;
                    bool sendToXactnet = _changeStatusMachine.SendToXactNet;
                    bool bOpenFromCollaborateInProgress = _changeStatusMachine.OpenFromCollaborateInProgress;

                    EstCompleteService.CompleteEstimateAsync(edata, checkPointPLCode, lcmUsed, forComplete, isfieldEstimate,
                        sendToXactnet, bOpenFromCollaborateInProgress,
                        (success, info, reason) =>
                        {
                            ProjInfoDoc rProjInfo = new ProjInfoDoc();
                            // The service returns project info; only when it loads are the package
                            // names, status, assignment code and packaged flag copied back into
                            // the estimate.
                            if (rProjInfo.Load(info, true))
                            {
                                // Update estimate information
                                projInfo.SmartObjFilenameUpdate = rProjInfo.SmartObjFilenameUpdate;
                                projInfo.SmartObjFilename = rProjInfo.SmartObjFilename;
                                projInfo.SmartObjFilenameMiniUpdate = rProjInfo.SmartObjFilenameMiniUpdate;
                                projInfo.Status = rProjInfo.Status;
                                projInfo.AsgnCode = rProjInfo.AsgnCode;
                                projInfo.HasBeenPackaged = rProjInfo.HasBeenPackaged;
                            }

                            if (!success)
                            {
                                // On failure the field-estimate flag goes back to the assignment's
                                // own flag, the warning takes over the run's end, and the caller's
                                // continuation runs at once.
                                _changeStatusMachine.IsFieldEstimate = projInfo.IsFieldAsgn;
                                CompleteWarning(reason, new Action<bool, Action>(EstCompleteOnComplete));
                                if (onComplete != null)
                                {
                                    onComplete();
                                }
                            }
                            else
                            {
                                _changeStatusMachine.Advance(onComplete);
                            }
                        });
                    break;

                case CompletionSteps.Step11:

                    BusyContent = RS.COMPLETE_ESTIMATE_PACKAGING_ESTIMATE;
                    // If we stopped PPEF because PB replaced the selected item with a new item then
                    // EstCompleteService did the PPEF and updated the ProjectStatus flag...we have to
                    // revert these so we can redo them.
                    if (projInfo.Status != ProjectStatus.Completed)
                    {
                        if (projInfo.IsFieldAsgn)
                        {
                            projInfo.AsgnCode = string.Empty;
                        }
                        EstCompleteOnComplete(false, onComplete);
                        return;
                    }

                    // This advance passes the last step, so the advancer ends the run with
                    // success.
                    _changeStatusMachine.Advance(onComplete);
                    break;
            }
        }

        /// <summary>
        /// CheckUpdatePaymentTracker - update recalc total, PT record (for est) and checks if supp/corr is needed
        /// </summary>
        /// <param name="ED"></param>
        public bool CheckUpdatePaymentTracker([NotNullAttribute] EstData ED)
        {
            bool result = false;
            if (ED.Xm8State.IsAvailable(AvailableEnum.PaymentTracker_SupportedBySource))
            {
                // A read-only viewer never updates the tracker, so the result stays false.
                bool isViewer = GetAccess() == AccessType.READ_ONLY;

                // Since AvailableEnum_EstimatingPLFees isn't turned on unless an estimator is logged in, there's
                // no way the payment tracker can have been generated, so it is also generated for the
                // low volume company.
                bool shouldUpdatePt = ED.Xm8State.IsAvailable(AvailableEnum.EstimatingPLFees) ||
                    (ED.Info.ProfileCode == "72");  // Low Volume Company

                // Updates only for estimates that are no longer InProgress or whose collaboration
                // is in progress.
                if (ED.Info.Status != ProjectStatus.InProgress || ED.IsCollaborateInProgress())
                {
                    if (!isViewer)
                    {
                        result = UpdatePaymentTracker(ED, shouldUpdatePt);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// UpdatePaymentTracker - update recalc total, PT record (for est), and advance supp/corr
        /// </summary>
        /// <param name="estData"></param>
        /// <param name="create"></param>
        /// <returns></returns>
        private bool UpdatePaymentTracker([NotNullAttribute] EstData estData, bool create)
        {
            // Uses an existing tracker's type, creates an Estimate-type tracker only when create
            // is true, and otherwise returns false without generating one.
            PTInfo ptInfo = new PTInfo(estData);
            PaymentTrackerType type;
            if (ptInfo.PaymentTracker.Generated)
            {
                type = ptInfo.PaymentTracker.Type;
            }
            else if (create)
            {
                type = PaymentTrackerType.Estimate;
            }
            else // If we didn't have a PT, don't generate one.
            {
                return false;
            }

            bool estimateChanged; // Unused.
            bool bRetVal = ptInfo.GenerateDataIfNecessary(type, out estimateChanged);

            return bRetVal;
        }
        
        private void MakeAcvPayment(Action onComplete)
        {
            // Sets up the record-payments dialog for the estimate's tracker with every coverage
            // group selected. The continuation is stored and runs when the dialog closes; when
            // nothing is due it runs at once and the view model is cleaned up.
            ptModel.Initialize(_model.EstDataPL.ED, (GetAccess() == AccessType.READ_ONLY), PaymentTrackerType.Estimate, false);

            RecalcPaymentAmounts doRecalc = RecalcAmounts;
            GetReceiptNotes notes = GetRecNotes;

            // Use the default set of which checkboxes should be checked.
            const bool everything = false;
            ObservableCollection<PTUICovGroup> covs =
                new ObservableCollection<PTUICovGroup>(ptModel.PTInfo.GetCoverageGroups(ptModel.CurrentCoverageID,
                    ptModel.PTInfo.Amounts.UsedCovs));
            // Every coverage group starts selected, so the first totals cover all used coverages.
            foreach (var cov in covs)
            {
                cov.Selected = true;
            }

            // RecalcAmounts and GetRecNotes are handed over so the dialog can recompute totals and
            // notes when the selection changes.
            _recordPaymentsViewModel.Initialize(_model.Xm8State, ptModel.PTInfo, string.Empty, everything, covs,
                doRecalc, notes, null, null, MainDispatcher);
            _recordPaymentsViewModel.PrintPreview += PrintPreview;

            // Stored before the dialog can close, because RecordPaymentsViewModelOnCloseDialog
            // reads it.
            _onRecordPaymentDialogClosed = onComplete;
            _recordPaymentsViewModel.CloseDialog += RecordPaymentsViewModelOnCloseDialog;

            // Only a positive total shows the dialog; the chain then continues only when
            // CloseDialog fires.
            if (_recordPaymentsViewModel.TotalPaymentVal > 0)
            {
                if (ShowRecordPayments != null)
                {
                    if (MainDispatcher != null && !MainDispatcher.CheckAccess())
                    {
                        MainDispatcher.Invoke(new Action(() =>
                        {
                            ShowRecordPayments(_recordPaymentsViewModel);
                        }));
                    }
                    else
                    {
                        ShowRecordPayments(_recordPaymentsViewModel);
                    }
                }
            }
            else
            {
                _recordPaymentsViewModel.CloseDialog -= RecordPaymentsViewModelOnCloseDialog;
                onComplete();
                _recordPaymentsViewModel.FinalCleanUp();  // FinalCleanup frees datamodels that need to be available during statemachine..eg time zone.
            }
        }

        /// <summary>
        /// Runs the stored continuation, then unsubscribes so the handler fires once per
        /// MakeAcvPayment.
        /// </summary>
        private void RecordPaymentsViewModelOnCloseDialog()
        {
            SysAction.RunAction(_onRecordPaymentDialogClosed);
            if (_recordPaymentsViewModel != null)
            {
                _recordPaymentsViewModel.CloseDialog -= RecordPaymentsViewModelOnCloseDialog;
            }
        }

        /// <summary>
        /// Totals for the selected coverages only; for example, deselecting every group passes an
        /// empty coverage ID list.
        /// </summary>
        private void RecalcAmounts([NotNullAttribute] ObservableCollection<PTUICovGroup> covs, out double acv,
            out double rcd, out double over, out double total)
        {
            List<int> coverageIds = PTUICovGroup.GetSelectedCovIDs(new List<PTUICovGroup>(covs));
            ptModel.PTInfo.GetCombinedACVRCDeferredPaymentsAmounts(new CoverageIDList(coverageIds), out acv, out rcd, out over, out total);
        }

        [NotNullAttribute]
        private string GetRecNotes([NotNullAttribute] ObservableCollection<PTUICovGroup> covs)
        {
            List<PTUICovGroup> cgs = new List<PTUICovGroup>(covs);
            List<int> coverageIds = PTUICovGroup.GetSelectedCovIDs(cgs);
            List<int> receipts = ptModel.PTInfo.GetUpaidReceiptsForCoverages(new CoverageIDList(coverageIds));
            return ptModel.PTInfo.GetGroupReceiptNotes(receipts);
        }

        /// <summary>
        /// AttachedAerialSketchReport - only for assignments and field assignments
        /// that have an aerial sketch and aerial images
        /// </summary>
        /// <returns></returns>
        private void AttachAerialSketchReport(Action OnComplete)
        {
            // OnComplete runs synchronously on every path, after the report is attached when one
            // is made.
            if (_model.EstDataPL.ED.Info.IsAsgn || _model.EstDataPL.FieldEstimateFlag)
            {
                if (_model.EstDataPL.ED.DoesAerialSketchAndAerialImagesExist())
                {
                    AttachAerialReport();
                    OnComplete();
                }
                else
                {
                    OnComplete();
                }
            }
            else
            {
                OnComplete();
            }
        }
        
        /// <summary>
        /// Renders the aerial sketch report into a temporary PDF without letterhead and attaches it
        /// to the estimate. If the data engine or print engine fails, nothing is attached and no
        /// report transaction is added.
        /// </summary>
        public void AttachAerialReport()
        {
            // Generate into the attachments tmp directory instead of the Fendanex\temp directory
            string tempfilepath = Paths.GetTempFilename();

            string reportname = "AERIAL_SKETCH";

            ParseTemplate newTemplate;
            bool result = PrintLib.RunDataEngine(_model.EstDataPL.ED, null, null, null, true, true, reportname, null, 
                                                 false, out newTemplate, System.Globalization.CultureInfo.CurrentUICulture.Name, null);

            if (result && newTemplate != null)
            {
                SketchImageHandler sh2;
                // The template supplies two sketch image handlers, both passed to the print
                // options.
                SketchImageHandler sh1 = newTemplate.GetSketchImageHandler(out sh2);

                PrintLibOptions ipo = new PrintLibOptions(new[] { newTemplate }, _model.EstDataPL.ED.Xm8State, null)
                {
                    Format = PrintFormat.PDF,
                    LetterHead = LetterHeadEnum.None,
                    SketchImageHandler1 = sh1,
                    SketchImageHandler2 = sh2
                };

                if (PrintLib.RunPrintEngine(ipo, tempfilepath))
                {
                    // Add the aerial sketch report as a PDF attachment
                    string actualAttachedFileName;
                    int newId;
                    // The attachment is named from a resource text plus ".pdf"; the temporary file
                    // is deleted only after it has been added.
                    _model.EstDataPL.ED.AttachedDocs.Add(tempfilepath, Core.Rpt.Res.RS.RES_TOK_18913 + ".pdf", false,
                            out newId, out actualAttachedFileName);

                    SysFile.SafeDeleteFile(tempfilepath);
                    TransactionalEstimateAdmin.AddReportTransaction(_model.EstDataPL.ED);
                }
            }
        }
        #endregion

        #region setIncomeViewCommand ProcessEstimateCompleteCmd
        /// <summary>
        /// Runs PrudPay and logs rather than throws on failure, so completion goes on. After the
        /// resequence question it writes the Completed audit entry and status when payment tracking
        /// is supported, then reports true.
        /// </summary>
        private void SetEstimateCompletedPrePay(Action<bool> OnComplete)
        {
            try
            {
                PrudPay pp = new PrudPay();
                pp.Run(_model.EstDataPL.ED);
            }
            catch(Exception exception)
            {
                Log.LogException(exception);
            }

            AskToResequenceLineNumbers(true, () =>
            {
                if(_model.EstDataPL.ED.Xm8State.IsAvailable(AvailableEnum.PaymentTracker_SupportedBySource))
                {
                    _model.EstDataPL.ED.ProjectAuditTrail(AuditType.Completed,
                        String.Empty, String.Empty, String.Empty, String.Empty);

                    _model.EstDataPL.ED.Info.Status = ProjectStatus.Completed;
                }
            
                OnComplete(true);
            });
        }

        /// <summary>
        /// Decides whether the completed estimate is sent, only when payment tracking is supported.
        /// Answers change the machine's SendToXactNet and IsFieldEstimate, which Step9 and Step10
        /// read.
        /// </summary>
        private void CheckShouldSendToXactNet([NotNullAttribute] Action OnComplete)
        {
            EstData ED = _model.EstDataPL.ED;

            if (ED.Xm8State.IsAvailable(AvailableEnum.PaymentTracker_SupportedBySource))
            {
                ProjInfoDoc projInfo = ED.Info;

                bool codeIs72 = projInfo.ProfileCode == "72";
                if (codeIs72)
                {
                    // Example: an assignment with a stored address containing the delimiter counts
                    // as archived, so when the tracker is up to date no send question is asked.
                    bool archive = projInfo.IsAsgn && !(projInfo.XactnetAddr.IndexOf(XactNetAddressDelimiter) == -1);

                    // If estimate changes, ask to send estimate: This is used to make sure that online estimate is up-to-date
                    // with estimate on the desktop.
                    if (!_changeStatusMachine.UpToDate)
                    {
                        string text = RS.EW2_PT_OUT_DATED;
                        DoCompleteYesNoQuestion(text, yes =>
                        {
                            if (yes)
                            {
                                if (!projInfo.IsAsgn)
                                {
                                    _changeStatusMachine.IsFieldEstimate = true;
                                }
                            }
                            else
                            {
                                _changeStatusMachine.SendToXactNet = false;
                            }
                            OnComplete();
                        });
                    }
                    else if (!archive)
                    {
                        if (ED.Xm8State.IsAvailable(AvailableEnum.Send_ChangeStatus) || projInfo.IsAsgn)
                        {
                            string text = RS.EW2_SEND_TO_XNET;
                            DoCompleteYesNoQuestion(text, yes =>
                            {
                                if (yes)
                                {
                                    if(!projInfo.IsAsgn)
                                    {
                                        _changeStatusMachine.IsFieldEstimate = true;
                                    }
                                    
                                }
                                else
                                {
                                    _changeStatusMachine.SendToXactNet = false;
                                }
                                OnComplete();
                            });
                        }
                        else
                        {
                            OnComplete();
                        }
                    }
                    else
                    {
                        OnComplete();
                    }
                }
                else // not code 72
                {
                    // For other profiles only local estimates with Send_ChangeStatus are asked;
                    // yes makes them field estimates.
                    if (!projInfo.IsAsgn && ED.Xm8State.IsAvailable(AvailableEnum.Send_ChangeStatus))
                    {
                        string text = RS.EW2_SEND_TO_XNET;
                        DoCompleteYesNoQuestion(text, yes =>
                        {
                            if (yes)
                            {
                                _changeStatusMachine.IsFieldEstimate = true;
                            }
                            else
                            {
                                _changeStatusMachine.SendToXactNet = false;
                            }
                            OnComplete();
                        });
                    }
                    else
                    {
                        OnComplete();
                    }
                }
            }
            else
            {
                OnComplete();
            }
        }

        private void AskToResequenceLineNumbers(bool fromComplete, Action OnComplete)
        {
            SystemSettingsDoc sysSettings = _model.EstDataPL.ED.Xm8State.SystemSettings;
            // Completion and printing use separate settings; the question appears only when the
            // chosen setting is on and the line numbers are out of order, and the grid is
            // refreshed after resequencing.
            bool prompForResquencing = fromComplete ? sysSettings.ResequenceLineNumbersPrompt : sysSettings.ResequenceLineNumbersOnPrintPrompt;

            if (prompForResquencing && _model.EstDataPL.ED.LineNumbersOutOfOrder())
            {
                DoCompleteYesNoQuestion(RS.ASK_RESEQUENCE_LINE_NUMBERS, yes =>
                {
                    if (yes)
                    {
                        _model.EstDataPL.ED.ResequenceLineNumbers();
                        EstimateMessenger.GetMessenger(_model.EstDataPL.ED).Send(new RefreshGridMessage());
                    }
                    OnComplete();
                });
            }
            else
            {
                OnComplete();
            }
        }

        public static bool IsRegistered(IXm8State xm8State)
        {
            bool suppressEvent;
            // Registered means an address is stored and the lookup did not report suppressEvent.
            string address = IniFileRecord.GetXactNetAddress(xm8State.CoreTables, out suppressEvent);
            if(!suppressEvent && !string.IsNullOrEmpty(address))
            {
                return true;
            }

            return false;
        }
        #endregion

        private void SetLastModifier()
        {
            // Estimates with a read-only status keep their last modifier.
            if (!_model.EstDataPL.ED.IsReadOnlyStatus())
            {
                _model.EstDataPL.ED.Info.LastModifiedUser = _model.EstDataPL.ED.Xm8State.UserCode;
            }
        }
        #region CITOOLS

        /// <summary>
        /// Holds the state and connection results together for a quick request.
        /// </summary>
        public class QuickReqParameters
        {
            public IXm8State Xm8State { get; private set; }

            public XnetConnectResults XnetConnectResults { get; private set; }

            public QuickReqParameters(IXm8State xm8State, XnetConnectResults xnetConnectResults)
            {
                Xm8State = xm8State;
                XnetConnectResults = xnetConnectResults;
            }
        }

        /// <summary>
        /// Makes sure the estimate's price list is loaded, falling back to an alternate
        /// check point price list when it doesn't exist.
        /// </summary>
        /// <param name="edpl"></param>
        /// <param name="OnComplete">Called with (changed, requested).</param>
        public void ExtraStuffNeedRequestAsync(EDPL edpl, Action<bool,bool> OnComplete)
        {
            // The estimate's price list name comes from Prm.PriceList; when the list exists
            // locally it is loaded if needed and its stamp copied, without reporting a change.
            // Only an alternate that had to be downloaded reports (true, true).
            EstData estData = edpl.ED;

            if(estData.IsReadOnlyStatus())
            {
                OnComplete(false, false);
                return;
            }

            string pl = estData.Prm.PriceList;
            string stamp = estData.Prm.PLStamp;

            // Get EstData PL.
            if(pl.Length > 0)
            {
                estData.Xm8Tables.PriceList.ExistsAsync(null, pl, exists =>
                {
                    if(exists)
                    {
                        if(edpl.PL == null)
                        {
                            estData.Xm8Tables.PriceList.SelectDocAsync(pl, (plDoc, reason) =>
                            {
                                edpl.PL = new PriceList(plDoc);
                                estData.Prm.PLStamp = plDoc.PLInfo.AssignmentStamp;
                                OnComplete(false, false);
                            });
                        }
                        else
                        {
                            OnComplete(false, false);
                        }
                    }
                    else
                    {
                        // The estimate's PL doesn't exist, so grab the alternate if one is available.
                        GetPLFromAlternatesAsync(estData, pl, stamp, (found, reqResult) =>
                        {
                            bool changed = reqResult == CheckPointPLResultEnum.DownLoaded;
                            OnComplete(changed, changed);
                        });
                    }
                });
            }
            else
            {
                OnComplete(false, false);
            }
        }

        /// <summary>
        /// Gets a check point price list based on a var of rules.
        /// </summary>
        /// <param name="ed"></param>
        /// <param name="pl"></param>
        /// <param name="stamp"></param>
        /// <param name="OnComplete"></param>
        private void GetPLFromAlternatesAsync(EstData ed, string pl, string stamp, Action<bool, CheckPointPLResultEnum> OnComplete)
        {
            // The smart object table is tried first; a list taken from there reports (true,
            // Cancel), so callers do not count it as downloaded. Otherwise a check point request
            // is made, and DownLoaded is reported only when one was requested.
            AcceptPLFromSmartObjectTblIfMatchAsync(ed, pl, stamp,
                success =>
                {
                    if(success)
                    {
                        ed.Xm8Tables.PriceList.SelectDocAsync(pl,
                            (plDoc, reason) => OnComplete(true, CheckPointPLResultEnum.Cancel));
                    }
                    else
                    {
                        const bool isCheckpoint = true;
                        GetPLFromRemoteAsync(ed, pl, stamp, isCheckpoint,
                            (succeeded, requested) =>
                            {
                                OnComplete(succeeded, requested
                                    ? CheckPointPLResultEnum.DownLoaded
                                    : CheckPointPLResultEnum.Cancel);
                            });
                    }
                });
        }

        private static void AcceptPLFromSmartObjectTblIfMatchAsync(EstData estData, string plName, string plStamp, Action<bool> OnComplete)
        {
            ISmartObject SmartObject = estData.Xm8State.CoreTables.SmartObject;

            // Looks through price list smart object records for an accepted list with the same
            // name, the matching workstation when ProOfficeSyncStamp is on, and a stamp no older
            // than the estimate's. ProOffice companies accept the first match directly; others are
            // asked first.
            SmartObject.GetRecsAsync(null, new[] { "I" },
                new[] { SmartObjectTypeEnum.PriceList },
                (success, recs) =>
                {
                    if (!success)
                    {
                        OnComplete(false);
                        return;
                    }

                    SmartObjectRecord smartObjectRec = null;
                    foreach (SmartObjectRecord rec in recs)
                    {
                        PropertyList props = new PropertyList(rec.Properties);
                        string profileName = props[PropertyID.ChildPath].Value;
                        // The workstation is the first two characters of the child path, for
                        // example "AB123" gives "AB" and "A" stays "A".
                        string workstation = profileName.Length > 2 ? profileName.Substring(0, 2) : profileName;

                        string acceptedPL = props.GetValue(PropertyID.AcceptedPriceList);

                        if (acceptedPL.Length > 0)
                        {
                            string smartObjPlStampStr = props.GetValue(PropertyID.Stamp);

                            // smartObjPlStamp is parsed from the estimate's plStamp and recPlStamp
                            // from the record's Stamp, so the check below skips records older than
                            // the estimate's stamp; with an empty plStamp the age check is
                            // skipped.
                            XWDateTime smartObjPlStamp = XWDateTime.GetStampDateTime(plStamp);
                            XWDateTime recPlStamp = XWDateTime.GetStampDateTime(smartObjPlStampStr);

                            // Check if premium (ProOffice) profile and workstation matches
                            if (acceptedPL != plName ||
                                (estData.Xm8State.IsAvailable(AvailableEnum.ProOfficeSyncStamp) &&
                                 workstation != estData.Info.ProfileCode) ||
                                (plStamp.Length > 0 && recPlStamp < smartObjPlStamp))
                            {
                                continue;
                            }
                            // The first matching record wins.
                            smartObjectRec = rec;
                            break;
                        }
                    }

                    if (smartObjectRec != null)
                    {
                        if (estData.Xm8State.CompanyType == CompanyTypeEnum.ProOffice)
                        {
                            AcceptSmartObject(estData, smartObjectRec, OnComplete);
                            return;
                        }

                        ProjInfoDoc projInfo = estData.Info;
                        string profileCode = projInfo.ProfileCode;
                        string projCode = projInfo.ProjCode;
                        EstimateDialogs ed = EstimateDialogs.GetInstance(profileCode, projCode);
                        ed.AskYesNoQuestion(RS.IDS_MSG_CHECKPOINT_PL_FOUND_IN_SMARTTBL,
                            yes =>
                            {
                                if (yes)
                                {
                                    AcceptSmartObject(estData, smartObjectRec, OnComplete);
                                    return;
                                }

                                OnComplete(false);
                            });
                    }
                    else
                    {
                        OnComplete(false);
                    }
                });
        }

        /// <summary>
        /// Releases the lock on the estimate's current price list when it has one, then accepts and
        /// locks whether or not the unlock succeeded.
        /// </summary>
        private static void AcceptSmartObject(EstData ed, SmartObjectRecord rec, Action<bool> OnComplete)
        {
            var pl = ed.Prm.PriceList;
            if (pl.Length > 0)
            {
                ed.Xm8State.CoreTables.Locks.UnlockAsync("PL", pl, unlocked =>
                {
                    AcceptAndLock(ed, rec, pl, OnComplete);
                });
            }
            else
            {
                AcceptAndLock(ed, rec, pl, OnComplete);
            }
        }

        /// <summary>
        /// Accepts the record by its stamp, then locks the price list named by pl, the estimate's
        /// list as read before acceptance; success is reported once the lock call returns, whatever
        /// its outcome.
        /// </summary>
        private static void AcceptAndLock(EstData estData, SmartObjectRecord rec, string pl, Action<bool> OnComplete)
        {
            // Any time we accept any PL, whether or not we request a new pl through XactNet, we want
            // to save it as the Checkpoint PL.

            SmartObjectService accProps = new SmartObjectService(estData.Xm8State);
            accProps.AcceptSmartObjectsAsync(new[] { rec.Stamp },
                (success, error, errorType, errorStamp) =>
                {
                    if(success)
                    {
                        // Lock any accepted PriceList

                        estData.Xm8State.CoreTables.Locks.LockAsync("PL", pl,
                            LockTypeEnum.NoChoiceSupervisorLocked, null, (o, e) => OnComplete(true));
                    }
                    else
                    {
                        OnComplete(false);
                    }
                });
        }

        /// <summary>   A RequestPL helper method. </summary>
        /// <param name="ed">           Information describing the estimate. </param>
        /// <param name="pl">           The price list name. </param>
        /// <param name="stamp">        The stamp. </param>
        private void GetPLFromRemoteAsync(EstData ed, string pl, string stamp, bool isCheckPoint, Action<bool, bool> OnComplete)
        {
            // We do not want to request a pl if there is no stamp
            // or if the Estimate PL == Taxes PL
            if (!isCheckPoint && ed.Prm.PriceList == ed.Prm.CheckPointPriceList ||
                stamp.Length == 0)
            {
                OnComplete(false, false);
                return;
            }

            if (MainDispatcher != null && !MainDispatcher.CheckAccess())
            {
                MainDispatcher.Invoke(new Action(() => GetPLFromRemoteHelperAsync(ed, pl, stamp, isCheckPoint, OnComplete)));
            }
            else
            {
                GetPLFromRemoteHelperAsync(ed, pl, stamp, isCheckPoint, OnComplete);
            }
        }

        /// <summary>   A RequestPL helper method. </summary>
        /// <param name="ed">           Information describing the estimate. </param>
        /// <param name="pl">           The price list name. </param>
        /// <param name="stamp">        The stamp. </param>
        private void GetPLFromRemoteHelperAsync(EstData ed, string pl, string stamp, bool isCheckPoint, Action<bool,bool> OnComplete)
        {
            // The question text depends on the kind of request. An unregistered workstation gets a
            // warning and (false, false) whatever the answer; a registered one requests only on
            // yes.
            ProjInfoDoc pInfo = ed.Info;
            string profileCode = pInfo.ProfileCode;
            string projCode = pInfo.ProjCode;
            EstimateDialogs ed1 = EstimateDialogs.GetInstance(profileCode, projCode);
            ed1.AskYesNoQuestion(
                isCheckPoint
                    ? RS.IDS_MSG_CHECKPOINT_PL_REQUIRED
                    : RS.IDS_MSG_DOWNLOAD_IN_USE_PL, yes =>
                        {
                            // Holds IsRegistered's result, so it is true when an address is
                            // registered.
                            bool needToRegister = IsRegistered(ed.Xm8State);

                            if (yes || !needToRegister)
                            {
                                if (!needToRegister)
                                {
                                    ed1.SendWarning(RS.CANNOT_REQUEST_PL);
                                    OnComplete(false, false);
                                    return;
                                }

                                RequestPricelistAsync(ed, pl, stamp, OnComplete);
                            }
                            else
                            {
                                OnComplete(false, false);
                            }
                        });
        }

        /// <summary>
        /// Reports (true, true) as soon as RequestCheckpointPL returns, without waiting for the
        /// connection it may start.
        /// </summary>
        private void RequestPricelistAsync(EstData ed, string pl, string stamp, Action<bool, bool> OnComplete)
        {
            // Upon exiting this routine, the checkpoint PL for the base estimate will have been set and a new
            // Checkpoint PL will have been downloaded if it was new or would be downloaded shortly.

            XnetConnectResults xnetConnectResults = new XnetConnectResults();

            RequestCheckpointPL(pl, stamp, ed, true, xnetConnectResults);
            OnComplete(true, true);
        }
        
        public static bool RequestCheckpointPL(string plName, string stamp, EstData estData, bool launchConnection,
            XnetConnectResults xnetConnectResults)
        {
            string profileCode = estData.Info.ProfileCode;
            // The request profile is the profile code, a dash and the profile name, for example
            // "12" and "Main" give "12-Main".
            string FileName = profileCode + "-" + estData.Xm8Tables.ProfileName;

            CustomPriceListRequest request = new CustomPriceListRequest(estData.Xm8State);
            request.Name = plName;
            request.Profile = FileName;

            request.Properties.Add(new Property(PropertyID.Stamp, stamp));

            CompanyTypeEnum companyType = estData.Xm8State.CompanyType;
            if (companyType == CompanyTypeEnum.ProOffice)
            {
                // Set FromWorkstation property to identify the original workstation
                request.Properties.Add(new Property(PropertyID.FromWorkstation, "True"));
            }

            // Creates the request in the ProOffice request directory for ProOffice companies and
            // in the standard one otherwise.
            request.Create(companyType == CompanyTypeEnum.ProOffice ?
                DirectoryType.PriceListRequestProOffice :
                DirectoryType.PriceListRequest, estData.Xm8Tables.Core);

            // A connection is prepared only when contents online is available; the request stays
            // created either way, and the method returns true on every path.
            if (estData.Xm8State.IsAvailable(AvailableEnum.XactContentsOnline))
            {
                InventoryStyleEnum invType = InventoryStyleEnum.Skip;
                OutboxFlagEnum flags = OutboxFlagEnum.IncludeSmartObjs;

                // A launched ProOffice connection inventories unless running on a workstation and
                // closes when done; the default skips inventory and includes smart objects.
                if (launchConnection && companyType == CompanyTypeEnum.ProOffice)
                {
                    invType = ApplicationData.IsWorkStation ? InventoryStyleEnum.Skip : InventoryStyleEnum.Inventory;
                    flags = OutboxFlagEnum.CloseWhenCompleted;
                }

                ProtocolParams p = new ProtocolParams(LicenseStyleEnum.Skip, RegisterStyleEnum.Skip, invType,
                    UploadDownloadStyleEnum.ClearUploadOutboxDownloadSmartObjs);

                ConnectionParams cxn = new ConnectionParams(p, flags, RequestForUsersEnum.Skip,
                    SmartObjectTypeEnum.None, string.Empty);

                StandardClientModel model = new StandardClientModel(
                    ClientStyleEnum.WindowsSmallMinimizedSuppressUI, cxn, estData.Xm8State, xnetConnectResults.ConnectionResults);

                model.SurpressUI = true;

                StandardClientPresenter presenter = new StandardClientPresenter(model);
                SysAction.RunAction(SendPLQuickRequest, presenter);
            }
            return true;
        }

        /// <summary>
        /// Step1 is 0 and Step11 is 10, so Max (11) marks the end of a run for both advancers.
        /// </summary>
        private enum CompletionSteps
        {
            Step1 = 0,
            Step2,
            Step3,
            Step4,
            Step5,
            Step6,
            Step7,
            Step8,
            Step9,
            Step10,
            Step11,
            Max
        }

        /// <summary>
        /// Picks the next completion step and either runs it through the machine's OnAdvance or
        /// ends the run through its OnComplete with true.
        /// </summary>
        private interface StatusAdvancer
        {
            void Advance(Action onComplete, ChangeStatusMachine machine);
        }

        private class StandardAdvancer : StatusAdvancer
        {
            /// <summary>
            /// Moves one step at a time; for example, from Step11 the next value is 11, which
            /// equals Max, so the run ends with success.
            /// </summary>
            public void Advance(Action onComplete, ChangeStatusMachine machine)
            {
                // If we increment the step past step 11, we're done.
                int step = (int)machine.ActiveStep + 1;
                if (step >= (int)CompletionSteps.Max)
                {
                    // We're done
                    SysAction.RunAction(machine.OnComplete, true, onComplete);
                    return;
                }

                // Advance to the next step if we aren't done.
                machine.ActiveStep = (CompletionSteps)step;
                SysAction.RunAction(machine.OnAdvance, onComplete);
            }
        }

        private class MobileStatusAdvancer : StatusAdvancer
        {
            /// <summary>
            /// Runs only steps 1, 4, 7, 9, 10 and 11. Traced: Step1 goes to Step2, the loop skips
            /// Step2 and Step3 and stops at Step4; from Step11 the next value is Max, so the run
            /// ends.
            /// </summary>
            public void Advance(Action onComplete, ChangeStatusMachine machine)
            {
                int step = (int)machine.ActiveStep + 1;
                machine.ActiveStep = (CompletionSteps)step;

                // Skip ahead to step that is needed for mobile
                while (machine.ActiveStep != CompletionSteps.Step1 &&
                       machine.ActiveStep != CompletionSteps.Step4 &&
                       machine.ActiveStep != CompletionSteps.Step7 &&
                       machine.ActiveStep != CompletionSteps.Step9 &&
                       machine.ActiveStep != CompletionSteps.Step10 &&
                       machine.ActiveStep != CompletionSteps.Step11 &&
                       machine.ActiveStep != CompletionSteps.Max)
                {
                    step = (int) machine.ActiveStep + 1;
                    machine.ActiveStep = (CompletionSteps) step;
                }

                // If we increment the step past step 11, we're done.
                if (step >= (int)CompletionSteps.Max)
                {
                    // We're done
                    SysAction.RunAction(machine.OnComplete, true, onComplete);
                    return;
                }
                
                SysAction.RunAction(machine.OnAdvance, onComplete);
            }
        }

        /// <summary>
        /// Shared state of one completion run; the flags are written by steps and dialogs and read
        /// by later steps and by EstCompleteService in Step10.
        /// </summary>
        private class ChangeStatusMachine
        {
            public CompletionSteps ActiveStep { get; set; }

            public bool IsFieldEstimate { get; set; }

            public bool SendToXactNet { get; set; }

            public bool UpToDate { get; set; }

            public bool OpenFromCollaborateInProgress { get; set; }

            public StatusAdvancer Advancer { get; set; }

            /// <summary>
            /// OnAdvance runs the current step (CompleteEstimate) and OnComplete ends the run
            /// (EstCompleteOnComplete); both are set before each run starts.
            /// </summary>
            public Action<Action> OnAdvance;
            public Action<bool, Action> OnComplete;

            /// <summary>
            /// If no advancer has been set, the standard one is created and kept. Once the mobile
            /// advancer is assigned, it stays on this machine until it is replaced.
            /// </summary>
            public void Advance(Action onComplete)
            {
                if (Advancer == null)
                {
                    Advancer = new StandardAdvancer();
                }

                Advancer.Advance(onComplete, this);
            }
        }

        /// <summary>
        /// Snapshot of the estimate's flags used only while the links are computed.
        /// </summary>
        private class LinkConditions
        {
            public bool Complete { get; set; }

            public bool IsValid { get; set; }

            public bool IsQRAssignment { get; set; }

            public bool IsAssignment { get; set; }

            public bool FieldEstimate { get; set; }

            public ProjectStatus Status { get; set; }

            public bool IsCollaborate { get; set; }

            public bool IsProgressLock { get; set; }

            public bool Pended { get; set; }

            public ProjectType ProjectType { get; set; }
        }
        #endregion

        #region SetEstimateQuality

        /// <summary>
        /// SetEstimateNotCompleted - Critical to link checkout with edquality
        /// </summary>
        private void SetEstimateNotCompleted(ProjectStatus oldStatus, AuditType type, Action<bool> OnComplete)
        {
            // Only an assignment whose status is read-only is checked for a required check point
            // price list; every other estimate reports true at once.
            if(_model.EstDataPL.ED.Info.IsAsgn && _model.EstDataPL.ED.IsReadOnlyStatus())
            {
                EDPL ed = _model.EstDataPL;
                const bool checkFldAsgnCkPL = false;
                // A required check point list stops the reopen with false; otherwise the price
                // list checks follow.
                AssignmentRequiresCheckpointPLAsync(ed, checkFldAsgnCkPL,
                    (required, result) =>
                    {
                        if(required)
                        {
                            OnComplete(false);
                            return;
                        }
                        FinalizeSetEstimateNotCompleted(oldStatus, type, OnComplete);
                    });
            }
            else
            {
                OnComplete(true);
            }
        }

        /// <summary>
        /// Makes sure the estimate's price list is loaded, then checks it for updates, and for an
        /// estimate reopened from review asks whether saved QR data is removed. The audit entry of
        /// the given type is written in every path that reports true.
        /// </summary>
        private void FinalizeSetEstimateNotCompleted(ProjectStatus oldStatus, AuditType type, Action<bool> OnComplete)
        {
            ExtraStuffNeedRequestAsync(_model.EstDataPL, (extraNeeded, requested) =>
            {
                // We had to download an estimating pl, so don't define other types of damage schedules from the PL, or update the zip.
                const bool skipNTWhenDownload = false;
                const bool replacePriceList = true;
                const bool opening = false;

                if (extraNeeded)
                {
                    OnComplete(false);
                    return;
                }

                EDPL ed = _model.EstDataPL;
                // CheckUpdatedPriceListAsync receives these by position as assumeLaterEntry =
                // false, opening = true and allowPLNotExist = false.
                CheckUpdatedPriceListAsync(ed, skipNTWhenDownload, replacePriceList, opening, success =>
                {
                    if (!success)
                    {
                        OnComplete(false);
                        return;
                    }

                    if (oldStatus == ProjectStatus.ReviewCheckedOut)
                    {
                        string text = RS.REMOVE_SAVED_QR_DATA;

                        DoCompleteYesNoQuestion(text, yes =>
                        {
                            if (yes)
                            {
                                _model.EstDataPL.ED.QrData.MappedInfo.RemoveAll();
                                _model.EstDataPL.ED.QrData.Groups.RemoveAll();
                                _model.EstDataPL.ED.QrData.Totals.RemoveAll();
                            }

                            _model.EstDataPL.ED.ProjectAuditTrail(type, string.Empty, string.Empty, string.Empty,
                                string.Empty);
                            OnComplete(true);
                        });
                    }
                    else
                    {
                        _model.EstDataPL.ED.ProjectAuditTrail(type, string.Empty, string.Empty, string.Empty,
                            string.Empty);
                        OnComplete(true);
                    }
                });
            });
        }

        /// <summary>
        /// Determine if various changes in state have occurred which will result in our requesting a
        /// new PriceList and TaxPriceList.  If a ClaimEstimate we do not choose for you an PriceList or Tax.
        /// </summary>
        /// <param name="edpl"></param>
        /// <param name="assumeLaterEntry">If true, this is a pre-Gemini estimate (not using PL assoc with estimate).</param>
        /// <param name="opening"></param>
        /// <param name="allowPLNotExist"></param>
        public void CheckUpdatedPriceListAsync(EDPL edpl, bool assumeLaterEntry, bool opening,
            bool allowPLNotExist, Action<bool> OnComplete)
        {
            // Read-only and Unavailable estimates pass without any check.
            if (edpl.ED.IsReadOnly() || (edpl.ED.Info.Status == ProjectStatus.Unavailable))
            {
                OnComplete(true);
                return;
            }

            edpl.ED.Xm8Tables.PriceList.ExistsAsync(null, edpl.ED.PLCode, plExists =>
            {
                // Default/define PL for estimates without an explicit PL.
                edpl.ED.UserConfirmedEmptyPL = true;

                string pl = edpl.ED.PLCode;
                bool plNotDefined = pl.Length == 0;
                // Example: an assignment without a price list code that is not new gets false; a
                // local estimate in progress gets true even without a code.
                bool newEstOrSetPL = edpl.ED.NewProject || !plNotDefined;

                ProjectStatus oldStatus = edpl.ED.Info.Status;
                if ((!edpl.ED.Info.IsAsgn) && ((oldStatus == ProjectStatus.ShellAssignedNotStarted) || (oldStatus == ProjectStatus.InProgress) || (oldStatus == ProjectStatus.SignatureMismatch)))
                    newEstOrSetPL = true;

                // Estimates with a read-only status stop here; only when opening a new or
                // price-list-bound estimate whose list is missing is the user asked to go on
                // without it.
                if (edpl.ED.IsReadOnlyStatus())
                {
                    if (opening && newEstOrSetPL && !plExists)
                    {
                        // With User Permission, strip back some completed estimate data so that estimate can be restored.
                        if (MainDispatcher != null && !MainDispatcher.CheckAccess())
                        {
                            MainDispatcher.Invoke(new Action(() => CheckUpdatedPriceListHelperAsync(edpl, OnComplete)));
                            return;
                        }

                        CheckUpdatedPriceListHelperAsync(edpl, OnComplete);
                        return;
                    }

                    OnComplete(true);
                    return;
                }

                if (plExists)
                {
                    // A list that exists but is not loaded is loaded and restricted to; a loaded
                    // one is checked against its record for zip code switches and repricing.
                    if (edpl.PL == null)
                    {
                        edpl.ED.Xm8Tables.PriceList.SelectDocAsync(edpl.ED.PLCode, (plDoc, reason) =>
                        {
                            edpl.PL = new PriceList(plDoc);
                            RestrictToPriceListAsync(edpl, OnComplete);
                        });
                    }
                    else
                    {
                        edpl.ED.Xm8Tables.PriceList.GetAsync(edpl.ED.PLCode,
                            plRec => CheckUpdatePLHelper(edpl, plRec, assumeLaterEntry, opening, allowPLNotExist, OnComplete));
                    }
                    return;
                }

                // The missing list is taken as one added later, so the empty-list confirmation is
                // withdrawn and the check passes.
                if (assumeLaterEntry)
                {
                    // Assume the plCode is a new one added after this user configuration last added a Price List
                    // or updated with the NoPLUpdate utility.
                    edpl.ED.UserConfirmedEmptyPL = false;
                    OnComplete(true);
                    return;
                }

                // No explicit/selectable PL is specified.  Pop up a PriceList dialog.
                if (newEstOrSetPL)
                {
                    ProjInfoDoc pInfo = edpl.ED.Info;
                    string profileCode = pInfo.ProfileCode;
                    string projCode = pInfo.ProjCode;
                    EstimateDialogs ed1 = EstimateDialogs.GetInstance(profileCode, projCode);
                    ed1.SelectPriceListAsync(edpl, e => OnComplete(e.Success), null, false);
                    return;
                }

                if (allowPLNotExist)
                {
                    OnComplete(true);
                    return;
                }

                // From here the list is missing and not allowed to be: Active estimates fail,
                // others are cleared to no price list.
                if (edpl.ED.Info.Status == ProjectStatus.Active)
                {
                    OnComplete(false);
                    return;
                }

                NoPriceListAsync(edpl, OnComplete);
            });
        }

        /// <summary>
        /// Asks whether to go on without the missing list; yes clears it through NoPriceListAsync
        /// and no reports false.
        /// </summary>
        private void CheckUpdatedPriceListHelperAsync(EDPL edpl, Action<bool> OnComplete)
        {
            ProjInfoDoc pInfo = edpl.ED.Info;
            string profileCode = pInfo.ProfileCode;
            string projCode = pInfo.ProjCode;
            EstimateDialogs ed = EstimateDialogs.GetInstance(profileCode, projCode);
            ed.AskYesNoQuestion(RS.WO_UI_ITEM_LIST_PG_NOT_LOAD_PL(edpl.ED.PLCode) + ".  " + RS.EW2_EST_WO_PL,
                yes =>
                {
                    if (yes)
                    {
                        NoPriceListAsync(edpl, OnComplete);
                    }
                    else
                    {
                        OnComplete(false);
                    }
                });
        }

        private static void CheckUpdatePLHelper(EDPL edpl, PriceListRecord plRec, bool assumeLaterEntry, bool opening,
                    bool allowPLNotExist, Action<bool> OnComplete)
        {
            EstData ED = edpl.ED;
            PrmDoc prm = ED.Prm;
            ProjInfoDoc pInfo = ED.Info;
            string profileCode = pInfo.ProfileCode;
            string projCode = pInfo.ProjCode;

            // We modified the PL zip, presumably, and we want to switch to the new PL.
            if (prm.ZipCodeMatchedJurisPL.Length > 0 && prm.PriceList.Length > 0 &&
                prm.ZipCodeMatchedJurisPL != prm.PriceList && prm.ZipCodeMatchedJurisPL == prm.CheckPointPriceList)
            {
                EstimateDialogs ed1 = EstimateDialogs.GetInstance(profileCode, projCode);
                ed1.AskYesNoQuestion(RS.CHANGE_USING_ZIPCODE_MATCHED_PL, yes =>
                {
                    if (yes)
                    {
                        ED.ProjectAuditTrailFromTo(AuditType.PricelistNameChanged, prm.PriceList,
                            prm.ZipCodeMatchedJurisPL, string.Empty, string.Empty, string.Empty);

                        ED.Xm8Tables.PriceList.Unlock(prm.PriceList);
                        prm.PriceList = prm.ZipCodeMatchedJurisPL;
                        prm.PLStamp = string.Empty;

                        // Example: a filter of "A" becomes the jurisdiction, while "A|B" names
                        // several and leaves it empty.
                        prm.Jurisdiction = !prm.ZipCodeMatchedJurisFilter.Contains("|")
                                               ? prm.ZipCodeMatchedJurisFilter
                                               : string.Empty;

                        // Restrict estimate to new PL.
                        RestrictToPriceListAsync(edpl, result =>
                            {
                                // It's important to reset the sales tax before we ask to reprice, because
                                // certain operations (like move macros) will appropriately use the Sales Tax amount
                                // for 'Other', but since it hasn't been reset, it has the wrong amount of tax,
                                // and then ModifiedmiscAmounts will put up the prompt twice.
            
                                edpl.SetSalesTaxesFromPL(edpl.PL, true);
                                edpl.SetPLFeesFromPL(edpl.PL);

                                if (ED.SumItems.Count > 0)
                                {
                                    prm.AskReprice = true;
                                }

                                RepriceProcess(edpl, plRec, opening, OnComplete);
                            });
                    }
                    else
                    {
                        // Forget the link.  The user's rejecting the new PL.
                        prm.ZipCodeMatchedJurisPL = string.Empty;
                        prm.ZipCodeMatchedJurisFilter = string.Empty;
                        RepriceProcess(edpl, plRec, opening, OnComplete);
                    }
                });
            }
            else
            {
                RepriceProcess(edpl, plRec, opening, OnComplete);
            }
        }

        private static void RepriceProcess(EDPL edpl, PriceListRecord plRec, bool opening, Action<bool> OnComplete)
        {
            // Repricing is offered only for an estimate that is not new and not in a
            // completed-like status, when the price list changed after it was applied. Without
            // items only the modified date is stored.
            EstData ED = edpl.ED;

            if (!ED.NewProject
                && ModifiedPriceList(ED, plRec)
                && ED.Info.Status != ProjectStatus.Completed
                && ED.Info.Status != ProjectStatus.SupplementReOpened
                && ED.Info.Status != ProjectStatus.DownloadedToInvoice
                && ED.Info.Status != ProjectStatus.Paid)
            {
                if (ED.SumItems.Count > 0)
                {
                    UserWantsToRepriceEstimateAsync(edpl, plRec, edpl.ED.PLCode, RepriceContinuation);
                }
                else
                {
                    // We don't need to adjust taxpricelist and burden because we're not going 
                    // to reprice the default settings from the PriceList into the estimate tax and burden, 
                    // which would occur in "UserWantsToRepriceEstimateAsync.
                    ED.Prm.PriceListModified = plRec.Modified;
                    ED.Changed = true;
                    FinishCheckUpdatePL(edpl, plRec, opening, OnComplete);
                    return;
                }

                // Yes reprices through EstimateDialogs, writes both audit entries and reports true
                // without running FinishCheckUpdatePL. No stores the list's modified date so the
                // same version is not offered again, then runs the sales tax and jurisdiction
                // checks.
                void RepriceContinuation(bool result)
                {
                    if (result)
                    {
                        ED.Changed = true;

                        ED.ProjectAuditTrail(AuditType.PricelistChange111, string.Empty, string.Empty, string.Empty,
                            string.Empty);
                        ProjInfoDoc pInfo = ED.Info;
                        string profileCode = pInfo.ProfileCode;
                        string projCode = pInfo.ProjCode;
                        EstimateDialogs ed = EstimateDialogs.GetInstance(profileCode, projCode);
                        ed.RepriceProcess(edpl, false, string.Empty, numItemsRepriced =>
                        {
                            ED.ProjectAuditTrail(AuditType.Reprice, numItemsRepriced.ToString(CultureInfo.InvariantCulture),
                                string.Empty, string.Empty, string.Empty);
                            ED.Prm.AskReprice = false;
                            OnComplete(true);
                        });
                    }
                    else
                    {
                        edpl.ED.Prm.PriceListModified = plRec.Modified;
                        edpl.ED.Changed = true;

                        FinishCheckUpdatePL(edpl, plRec, opening, OnComplete);
                    }
                }
            }
            else
            {
                FinishCheckUpdatePL(edpl, plRec, opening, OnComplete);
            }
        }

        private static void FinishCheckUpdatePL(EDPL edpl, PriceListRecord plRec, bool opening, Action<bool> OnComplete)
        {
            // The sales tax result is not looked at; the jurisdiction is checked and true is
            // reported in every case.
            CheckUpdatedSalesTaxesAsync(edpl, plRec, result =>
            {
                DoJurisdiction(edpl, opening);
                OnComplete(true);
            });
        }

        private static void CheckUpdatedSalesTaxesAsync(EDPL edpl, PriceListRecord plRec, Action<bool> OnComplete)
        {
            ProjInfoDoc pInfo = edpl.ED.Info;
            string profileCode = pInfo.ProfileCode;
            string projCode = pInfo.ProjCode;
            EstimateDialogs ed = EstimateDialogs.GetInstance(profileCode, projCode);

            ProjectStatus oldStatus = edpl.ED.Info.Status;
            // Changed list sales taxes are offered to estimates that are not new, Downloaded or
            // SignatureMismatch, with a different question when the user has edited the taxes.
            if (!edpl.ED.NewProject
                && oldStatus != ProjectStatus.Downloaded
                && oldStatus != ProjectStatus.SignatureMismatch
                && edpl.ModifiedPriceListSalesTaxes())
            {
                if (!edpl.ED.Prm.SalesTaxModifiedByUser)
                {
                    ed.AskYesNoQuestion(RS.EW2_DIFFERENT_STAX,
                        yes => FinishCheckUpdatedSalesTax(edpl, plRec, yes, OnComplete));
                }
                else
                {
                    ed.AskYesNoQuestion(RS.EW2_STAX_ALTERED,
                        yes => FinishCheckUpdatedSalesTax(edpl, plRec, yes, OnComplete));
                }
            }
            else
            {
                // An estimate with a price list but no sales taxes is filled from the list through
                // RestrictToPriceListAsync.
                if (edpl.ED.Prm.PriceList.Length > 0
                    && edpl.ED.Prm.SalesTaxes.Count == 0)
                {
                    edpl.ED.Prm.PriceListModified = plRec.Modified;
                    RestrictToPriceListAsync(edpl, OnComplete);
                }
                else
                {
                    OnComplete(true);
                }
            }
        }

        private static void FinishCheckUpdatedSalesTax(EDPL edpl, PriceListRecord plRec, bool setSalesTax, Action<bool> OnComplete)
        {
            // Yes takes the list's sales taxes; no stores the list's modified date instead. Either
            // way the estimate is marked changed and true is reported.
            if (setSalesTax)
            {
                edpl.SetSalesTaxesFromPL(edpl.PL, true);
            }
            else
            {
                edpl.ED.Prm.PriceListModified = plRec.Modified;
            }

            edpl.ED.Changed = true;
            OnComplete(true);
        }

        private static void DoJurisdiction(EDPL edpl, bool opening)
        {
            // If Jurisdiction contains a Juris not contained in the PL, pick another if a choice or cancel the change
            string jur = edpl.ED.Prm.Jurisdiction;

            bool emptyJurStr = jur.Length == 0;

            // If a Jurisdiction exists, and its not "None", and the JurName isn't part of that PL.
            if (!emptyJurStr && jur != Strings.NoneString && !JurisdictionExists(edpl) && !edpl.ED.Prm.NoJurisdiction)
            {
                if (!opening)
                {
                    // If EstimateDialogs changes something within the Estimate Data, we need to mark changes before we
                    // asynchronously ask the user something.
                    edpl.ED.Changed = true;

                    if (!JurisdictionsExist(edpl))
                    {
                        ProjInfoDoc pInfo = edpl.ED.Info;
                        string profileCode = pInfo.ProfileCode;
                        string projCode = pInfo.ProjCode;
                        EstimateDialogs.GetInstance(profileCode, projCode).SendWarning(RS.EW2_PL_NO_JUR(edpl.ED.PLCode));
                        edpl.ED.Prm.Jurisdiction = string.Empty;
                        return;
                    }

                    string plJur = edpl.PL.PLDoc.Jurisdictions.PrimaryOrOnly;
                    if (!String.IsNullOrEmpty(plJur))
                    {
                        ChangeJurisdiction(edpl, plJur);
                    }
                    else
                    {
                        ChangeJurisdiction(edpl, string.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Changes the estimate's jurisdiction and resets the sales taxes from the price list
        /// </summary>
        /// <param name="edpl"></param>
        /// <param name="jur"></param>
        /// <returns></returns>
        private static bool ChangeJurisdiction(EDPL edpl, string jur)
        {
            // Always returns true. "None" only sets NoJurisdiction; a new value is written, sales
            // taxes reset when a list is loaded, and a from-to audit entry added. Example:
            // changing "A" to "B" audits A to B, while "A" to "A" writes nothing new.
            PrmDoc prm = edpl.ED.Prm;

            if (jur == Strings.NoneString)
            {
                prm.NoJurisdiction = true;
                return true;
            }

            string existingJur = prm.Jurisdiction;

            if (jur.Length > 0)
            {
                prm.NoJurisdiction = false;
            }

            if (jur == prm.Jurisdiction)
            {
                prm.Jurisdiction = jur;
                return true;
            }

            // Immediately set the Jur
            prm.Jurisdiction = jur;
            if (edpl.PL != null)
            {
                edpl.SetSalesTaxesFromPL(edpl.PL, true);
            }
            edpl.ED.Changed = true;
            edpl.ED.ProjectAuditTrailFromTo(AuditType.JurisdictionChange, existingJur, jur,
                           string.Empty, string.Empty, string.Empty);

            return true;
        }


        private static bool JurisdictionExists(EDPL edpl, string jur)
        {
            // Without a loaded list every jurisdiction counts as missing.
            if (edpl.PL != null)
            {
                JurisdictionDoc jurDoc;
                return edpl.PL.PLDoc.Jurisdictions.Get(jur, out jurDoc);
            }
            return false;
        }

        /// <summary>
        /// Does the currently referenced jurisdiction within the estimating price list exist
        /// </summary>
        /// <returns></returns>
        private static bool JurisdictionExists(EDPL edpl)
        {
            string jur = edpl.ED.Prm.Jurisdiction;

            return JurisdictionExists(edpl, jur);
        }

        private static bool JurisdictionsExist(EDPL edpl)
        {
            // False when no list is loaded or it defines no jurisdictions.
            return edpl.PL != null && edpl.PL.PLDoc.Jurisdictions.Count > 0;
        }

        /// <summary>
        /// Used for comparisons to see if a price list has changed since it was applied to the current estimate
        /// </summary>
        /// <param name="ed"></param>
        /// <param name="plRec"></param>
        /// <returns></returns>
        private static bool ModifiedPriceList(EstData ed, PriceListRecord plRec)
        {
            // True only for an estimate with a price list code, a stored modified date and a list
            // record modified later; for example, stored T1 and record T2 later than T1 give true,
            // and an empty stored date gives false.
            string pl = ed.PLCode;
            if (pl.Length > 0)
            {
                XWDateTime plModified = plRec.Modified;
                XWDateTime estPriceListModified = ed.Prm.PriceListModified;
                if (!estPriceListModified.IsEmpty
                    && plModified.DateTime > estPriceListModified.DateTime)
                {
                    return true;
                }
            }
            return false;
        }

        private static void UserWantsToRepriceEstimateAsync(EDPL edpl, PriceListRecord plRec, string pl, Action<bool> OnComplete)
        {
            // We reset the rest of the taxes to the default from the PL to facilitate automatic repricing.
            edpl.SetTaxesExceptSalesFromPL(edpl.PL);

            edpl.ED.Prm.PriceListModified = plRec.Modified;
            ProjInfoDoc pInfo = edpl.ED.Info;
            string profileCode = pInfo.ProfileCode;
            string projCode = pInfo.ProjCode;
            EstimateDialogs.GetInstance(profileCode, projCode).AskYesNoQuestion(RS.EW2_PL_MOD_REPRICE(pl), OnComplete);
        }

        private static void NoPriceListAsync(EDPL edpl, Action<bool> OnComplete)
        {
            // Clears the price list, jurisdiction and stamp while keeping a checked check point
            // list, resets sales taxes and fees from any loaded list, and writes the audit entry;
            // it reports true whether or not the restrict succeeds.
            if (edpl.IgnorePLCheck)
            {
                OnComplete(true);
                return;
            }

            NoPLCheckPointCheck(edpl, chkPl =>
                {
                    edpl.ED.Prm.CheckPointPriceList = chkPl;

                    edpl.ED.Prm.PriceList = string.Empty;
                    edpl.ED.Prm.Jurisdiction = string.Empty;
                    edpl.ED.Prm.PLStamp = string.Empty;

                    if (edpl.PL != null)
                    {
                        edpl.SetSalesTaxesFromPL(edpl.PL, true);
                        edpl.SetPLFeesFromPL(edpl.PL);
                    }

                    RestrictToPriceListAsync(edpl,
                        restricted =>
                        {
                            edpl.ED.ProjectAuditTrailFromTo(AuditType.PricelistNameChanged,
                                string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                            OnComplete(true);
                        });
                });
        }

        private static void NoPLCheckPointCheck(EDPL edpl, Action<string> OnComplete)
        {
            // Returns the check point list name to keep, cleared for local estimates when it
            // equals the price list, when no check point list is loaded, or when the loaded one no
            // longer exists; assignments keep the name in these cases.
            string chkPl = edpl.ED.Prm.CheckPointPriceList;

            // release link compare
            if (chkPl.Length > 0)
            {
                if (chkPl == edpl.ED.Prm.PriceList &&
                    !edpl.ED.Info.IsAsgn)
                {
                    // PL Based CATs miss checkPointPL falsely. Dont report error *88562* 
                    chkPl = "";
                    OnComplete(chkPl);
                    return;
                }

                if (edpl.CheckPointPL != null)
                {
                    IPriceList plManager = edpl.ED.Xm8Tables.PriceList;
                    // The existence check runs only when no price list is loaded or the loaded one
                    // differs from the check point list; otherwise the name is kept.
                    if (edpl.PL == null || edpl.PL.PLDoc.PLInfo.Name != edpl.CheckPointPL.PLDoc.PLInfo.Name)
                    {
                        if (plManager != null)
                        {
                            plManager.ExistsAsync(edpl.PriceListProfileFilter, edpl.CheckPointPL.PLDoc.PLInfo.Name,
                                pExists =>
                                {
                                    if (!pExists && !edpl.ED.Info.IsAsgn)
                                    {
                                        // Obviously the CheckPointPL should have been deleted because it no
                                        // longer exists in the SmartObjectLink.
                                        chkPl = "";
                                    }

                                    OnComplete(chkPl);
                                });
                            return;
                        }
                    }

                    OnComplete(chkPl);
                    return;
                }
                else
                {
                    // No evidence of CheckPoint PL, so clear and use Active Pl
                    if (!edpl.ED.Info.IsAsgn)
                    {
                        chkPl = "";
                        OnComplete(chkPl);
                        return;
                    }
                    OnComplete(chkPl);
                    return;
                }
            }
            OnComplete(chkPl);
            return;
        }

        private static bool IsComplete(ProjectStatus estStatus)
        {
            // Unlike RefreshLinksImpl, this also treats Pended as complete.
            return (estStatus == ProjectStatus.Completed ||
                    estStatus == ProjectStatus.Pended ||
                    estStatus == ProjectStatus.Paid ||
                    estStatus == ProjectStatus.SupplementReOpened ||
                    estStatus == ProjectStatus.CorrectionReOpened ||
                    estStatus == ProjectStatus.DownloadedToInvoice ||
                    estStatus == ProjectStatus.ReviewCheckedOut);
        }

        /// <summary>
        /// Reports (required, result). true means the reopen must stop because a check point price
        /// list is still needed. A list without Fendanex pricing is treated as missing.
        /// </summary>
        public void AssignmentRequiresCheckpointPLAsync(EDPL edpl, bool checkFldAsgnCkPL, Action<bool, CheckPointPLResultEnum> OnComplete)
        {
            // With the debug switch nothing is required. An empty check point name is required
            // only for ProOffice estimates with a system ID. A loaded list without its pricing
            // flag counts as missing and is looked for through alternates or a request.
            ProjInfoDoc pInfo = edpl.ED.Info;
            string profileCode = pInfo.ProfileCode;
            string projCode = pInfo.ProjCode;
            EstimateDialogs ed = EstimateDialogs.GetInstance(profileCode, projCode);

            var reqResult = CheckPointPLResultEnum.Cancel;

            if (DebugMode.IgnoreCheckpointPLRequired)
            {
                OnComplete(false, reqResult);
                return;
            }

            EstData ED = edpl.ED;
            string checkPointPL = ED.Prm.CheckPointPriceList;
            if (checkPointPL.Length == 0)
            {
                // Case for ProOffice claim estimates
                if (ED.Xm8State.CompanyType == CompanyTypeEnum.ProOffice && edpl.ED.Info.SystemID.Length > 0)
                {
                    ed.SendWarning(RS.IDS_ASG_CHECKPOINT_PL_EMPTY);
                    reqResult = CheckPointPLResultEnum.DownLoaded;
                    OnComplete(true, CheckPointPLResultEnum.DownLoaded);
                    return;
                }

                OnComplete(false, reqResult);
                return;
            }

            ED.Xm8Tables.PriceList.SelectDocAsync(checkPointPL,
                (plDoc, reason) =>
                {
                    // The incoming plDoc is from the savePL stored in the estimate.
                    if (plDoc != null)
                    {
                        if (!plDoc.PLInfo.FendanexPricing)
                        {
                            plDoc = null;
                        }
                    }

                    if (plDoc == null)
                    {
                        string asgnCode = ED.Info.AsgnCode;
                        // An assignment code without a transaction ID cannot be requested; it is
                        // required only when checkFldAsgnCkPL asks for it.
                        if (asgnCode.Length != 0 && string.IsNullOrEmpty(ED.XNetInfo.TransactionID))
                        {
                            if (checkFldAsgnCkPL)
                            {
                                ed.SendWarning(RS.CHECKPOINT_PL_NOT_FOUND(checkPointPL));
                                SysAction.RunAction(OnComplete, true, reqResult);   // ProductionMsg1 msg 169
                                return;
                            }

                            SysAction.RunAction(OnComplete, false, reqResult);
                        }
                        else
                        {
                            // Not found: required exactly when the estimate has a stamp, for
                            // example a stamp of "" gives false.
                            GetPLFromAlternatesAsync(ED, checkPointPL, ED.Info.Stamp, (found, result) =>
                            {
                                if (!found)
                                {
                                    OnComplete(ED.Info.Stamp.Length != 0, reqResult);
                                    return;
                                }

                                ED.Xm8Tables.PriceList.SelectDocAsync(checkPointPL,
                                    (cplDoc, creason) =>
                                    {
                                        if (cplDoc == null)
                                        {
                                            if (ShowPLRequest != null)
                                            {
                                                ShowPLRequest(_model.EstDataPL.ED.Xm8State.ProfileCode, checkPointPL,
                                                    (result2, allDownloadedFromDb, priceList, reason2) =>
                                                    {
                                                        if (result2)
                                                        {
                                                            ED.Xm8Tables.PriceList.SelectDocAsync(checkPointPL,
                                                                (cplDoc2, creason2) =>
                                                                    RequiresCheckPointPLHelper(edpl, cplDoc2, checkPointPL, OnComplete));
                                                        }
                                                        else
                                                        {
                                                            ed.SendWarning(reason);
                                                            SysAction.RunAction(OnComplete, false, CheckPointPLResultEnum.Cancel);
                                                        }
                                                    });
                                            }
                                        }
                                        else
                                        {
                                            RequiresCheckPointPLHelper(edpl, cplDoc, checkPointPL, OnComplete);
                                        }
                                    });
                            });
                        }
                    }
                    else
                    {
                        // We have a CheckPoint PL
                        string estStamp = ED.Info.Stamp;
                        string plStamp = plDoc.PLInfo.AssignmentStamp;

                        // A list without an assignment stamp is looked up again through alternates
                        // before its stamps are compared.
                        if (plStamp.Length == 0)
                        {
                            GetPLFromAlternatesAsync(ED, checkPointPL, estStamp, (found, result) =>
                            {
                                if (!found)
                                {
                                    OnComplete(ED.Info.Stamp.Length != 0, reqResult);
                                    return;
                                }

                                RequiresCheckPointPLHelper(edpl, plDoc, checkPointPL, OnComplete);
                            });
                        }
                        else
                        {
                            RequiresCheckPointPLHelper(edpl, plDoc, checkPointPL, OnComplete);
                        }
                    }
                });
        }

        private void RequiresCheckPointPLHelper(EDPL edpl, PLDoc plDoc, string checkPointPL, Action<bool, CheckPointPLResultEnum> OnComplete)
        {
            // Assignments without a transaction and estimates without a stamp are never required.
            // When no price list is loaded, the check point list is loaded into CheckPointPL
            // first.
            EstData ED = edpl.ED;
            string estStamp = ED.Info.Stamp;
            string asgnCode = ED.Info.AsgnCode;

            // Ignore assignments without a transaction and estimates without a stamp so that the estimate can still be edited
            if (asgnCode.Length != 0 && string.IsNullOrEmpty(ED.XNetInfo.TransactionID) || estStamp.Length == 0)
            {
                OnComplete(false, CheckPointPLResultEnum.Cancel);
                return;
            }

            if (edpl.PL == null)
            {
                edpl.ED.Xm8Tables.PriceList.SelectDocAsync(checkPointPL, (checkPointplDoc, reason) =>
                    {
                        if (checkPointplDoc != null)
                        {
                            edpl.CheckPointPL = new PriceList(checkPointplDoc);
                        }

                        FinishRequestCheckPointPL(edpl, plDoc, checkPointPL, OnComplete);
                    });
            }
            else
            {
                FinishRequestCheckPointPL(edpl, plDoc, checkPointPL, OnComplete);
            }
        }

        private void FinishRequestCheckPointPL(EDPL edpl, PLDoc plDoc, string checkPointPL, Action<bool, CheckPointPLResultEnum> OnComplete)
        {
            // Compares the estimate's stamp with the check point list's stored record and its
            // document's stamp; a list that is unchanged, matches or is newer is not required.
            EstData ed = edpl.ED;
            string estStamp = ed.Info.Stamp;
            string plStamp = plDoc != null ? plDoc.PLInfo.AssignmentStamp : "";

            IsPLStampChangedAsync(checkPointPL, estStamp, ed, changed =>
                {
                    if (!changed)
                    {
                        // There is no reason to request the same CheckPointPL when a match.  Don't
                        // notify that there was a change (because there wasn't).
                        OnComplete(false, CheckPointPLResultEnum.Cancel);
                        return;
                    }

                    // Example: an estimate stamp "ABCD" (under nine characters) and a list stamp
                    // "ABCDEFGH" match over the first four characters, so nothing is required.
                    if (estStamp.Length < 9 && String.Compare(plStamp, 0, estStamp, 0, estStamp.Length) == 0)
                        // Stamps match to the length of the estimate stamp
                    {
                        OnComplete(false, CheckPointPLResultEnum.Cancel);
                        return;
                    }

                    XWDateTime plStampDateTime = XWDateTime.GetStampDateTime(plStamp);
                    XWDateTime estStampDateTime = XWDateTime.GetStampDateTime(estStamp);
                    // A list at least as new as the estimate's stamp updates the estimate's stamp
                    // instead of requiring a new list.
                    if (plStampDateTime >= estStampDateTime)
                    {
                        // The semantic is that we replace the stamp when a downloaded PriceList version is the most
                        // recent or within a second of what we requested.
                        ed.Info.Stamp = plDoc.PLInfo.AssignmentStamp;
                        OnComplete(false, CheckPointPLResultEnum.Cancel);
                        return;
                    }

                    // Stamps not match and plStamp more recent than estStamp
                    OnComplete(plStamp.Length == 0, CheckPointPLResultEnum.Cancel);
                    return;
                });
        }

        public static void IsPLStampChangedAsync(string plCode, string stamp, EstData ed,
            Action<bool> OnComplete)
        {
            if (stamp.Length == 0)
            {
                // This estimate must have been created in an older edition without a stamp, so don't 
                // build up a whole burden, sales tax and pricelist, and don't mark as complete.
                OnComplete(false);
                return;
            }

            // Changed only when the stored record exists and its assignment stamp differs; a
            // missing record counts as unchanged.
            ed.Xm8Tables.PriceList.GetAsync(plCode,
                plrec => OnComplete(plrec != null && plrec.AssignmentStamp != stamp));
        }
        #endregion
    }
}
