using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Sys;
using Core.Sys.MVVM;
using Ixrerio.Busi;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.SystemDoc;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.MP.ClaimManager.Presenter;
using Ixrerio.MP.EW.Model;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Model.AdminInfo;
using Ixrerio.MP.EWD.Model.ParameterInfo;
using Ixrerio.MP.EWD.Model.Search;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.MP.EWD.Presenter.AdminInfo;
using Ixrerio.MP.EWD.Presenter.ParameterInfo;
using Ixrerio.MP.EWD.ViewModel;
using Ixrerio.MP.EWD.ViewModel.XactContents;
using Ixrerio.MP.Proj.Model.UI;
using Ixrerio.MP.Proj.Presenter.UI;
using Ixrerio.MP.XactNet.Model;
using Ixrerio.MP.XactNet.Presenter;
using Ixrerio.Rpt.DataReports;

namespace Ixrerio.MP.EW.Presenter
{
  public partial class EstimateWriterPresenter : Presenter<EstimateWriterModel>, IDisposable
  {
    #region Private member methods

    /// <summary>
    /// Runs on a timer thread, so the backup itself is marshalled to the dispatcher passed as the
    /// timer state; a null or non-Dispatcher state skips the tick.
    /// </summary>
    private void AutoSaveCallBack([NotNull] Object state)
    {
      if (EstData == null)
      {
        return;
      }

      Dispatcher dispatcher = state as Dispatcher;

      if (dispatcher == null)
      {
        return;
      }

      // Both flags are read once so the branch below works from one consistent snapshot.
      bool changed = EstData.Changed;
      bool readOnly = EstData.IsReadOnly();

      // A backup is written only when the estimate is editable and has unsaved changes; it is
      // queued at Background priority so it yields to input and rendering.
      if (!readOnly && changed)
      {
        dispatcher.BeginInvoke(DispatcherPriority.Background, (Action)(delegate
        {
          // The backup file name is not needed here.
          string dummyFileName;
          EstBackup.WriteTimedBackup(EstData, EstData.Xm8State.ProfileCode, out dummyFileName);
        }));
      }
      else if (!readOnly || EstData.IsCompleteStatus())
      {
        // The save result is ignored; a failed statistics save does not affect the timer.
        _productivityStatistics.SaveStats(EstData.TotalLineItems, (success) =>
        {
          // Nothing to do here...
        });
      }
    }

    #endregion

    #region IDisposable implementation

    protected virtual void Dispose(bool disposing)
    {
      if (disposing)
      {
        CleanUp();
      }
    }

    /// <summary>
    /// Cleanup runs through CleanUp(); no finalizer work is needed, so finalization is suppressed.
    /// </summary>
    public void Dispose()
    {
      // Do NOT use the C# Programming guide code for handling "Dispose" because internal processing is handled in CleanUp() method.
      // If disposing is needed in the future, use CleanUp().
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    #endregion

    #region private methods

    private void SetupVisibilities()
    {
      IsStatusBarVisible = true;
    }

    private void SetupSearchCriteriaCache()
    {
      _model.EstData.InitializeSearchCriteriaCache(SearchUtilities.PopulateDropDownItemsList);
    }

    #endregion

    #region public methods

    public override void Initialized()
    {
      SetAutoSaveTimespan();

    }

    /// <summary>
    /// Limits are checked in the background; the future-changes prompt is deferred until the
    /// dispatcher is idle so the view finishes loading first.
    /// </summary>
    public void OnViewIsReady()
    {
      CheckForCoverageLimitExceeded();

      // Now check for any future changes that affect prices 
      Action future = (Action)(() =>
      {
        ProjInfoDoc info = EstData.Info;

        if (info.ShowFutureChangesToUserUponOpening(_model.State.UserCode))
        {
          object parms = GetFutureChangesData();

          if (parms != null && GotDataAboutFutureChanges != null)
          {
            GotDataAboutFutureChanges(parms);
          }
        }
      });

      Dispatcher.CurrentDispatcher.BeginInvoke
      (
        future,
        DispatcherPriority.ApplicationIdle
      );
    }

    private object GetFutureChangesData()
    {
      // Get all estimate total changers between Core's SU and Profile's SU
      object retval = null;
      // Changes are only looked up when the latest edited SU is above 11, and are reported from 11
      // up to that SU.
      if (11 < EstData.Info.LatestSUWithEdits)
      {
        ProjInfoDoc info = EstData.Info;

        if (info.DataForChangesThatAffectEstimateTotal.Length > 0)
        {
          ChangesEstimateTotalCollectionDoc estimateTotalChangersDoc = _model.State.ChangesEstimateTotalCollection;

          if (estimateTotalChangersDoc != null)
          {
            retval =
              estimateTotalChangersDoc.GetDescriptionsAndAmountsForEstimateTotalChangers
              (
                11,
                info.LatestSUWithEdits,
                info.DataForChangesThatAffectEstimateTotal
              );
          }
        }
      }

      return retval;
    }

    private void CheckForCoverageLimitExceeded()
    {
      BackgroundWorker worker = new BackgroundWorker();
      worker.DoWork += new DoWorkEventHandler(CheckForCoverageLimitExceeded_Work);
      worker.RunWorkerAsync();
    }

    /// <summary>
    /// The handler unsubscribes itself so the one-shot worker holds no reference back to this
    /// presenter.
    /// </summary>
    private void CheckForCoverageLimitExceeded_Work(object sender, DoWorkEventArgs e)
    {
      try
      {
        BackgroundWorker bg = sender as BackgroundWorker;

        if (bg != null)
        {
          bg.DoWork -= new DoWorkEventHandler(CheckForCoverageLimitExceeded_Work);
        }

        // Determine if limit is exceeded and raise an event if they are
        bool coverageLimitExceeded = ProjectUtils.DetermineIfCoverageLimitExceeded(EstData);

        // The warning is posted to the UI dispatcher because this runs on a worker thread; it
        // shows for 5000 ms.
        if (coverageLimitExceeded)
        {
          // Let things calm down before raising the event, see XMPREP-2058
          _dispatcher.BeginInvoke(
            (Action)(
            delegate
            {
              DisplayLimitExceededWarning(5000);
            }));
        }
      }
      catch
      {
        // Don't fail the application if this fails.
      }
    }

    private void SetAutoSaveTimespan()
    {
      // checked makes an overflowing BackupInterval * MILLISECONDS_PER_MINUTE throw instead of
      // wrapping; an interval of 10 minutes gives 10 * MILLISECONDS_PER_MINUTE for both the due
      // time and the period.
      int timespan = checked(_model.State.ProjDefaults.BackupInterval * MILLISECONDS_PER_MINUTE);
      // Zero or negative intervals become -1, which System.Threading.Timer.Change treats as
      // infinite, so the timer stops firing rather than firing at once.
      timespan = timespan > 0 ? timespan : -1;

      // Only an existing timer is rescheduled; this method never creates one.
      if (_autoSaveTimer != null)
      {
        _autoSaveTimer.Change(timespan, timespan);
      }
    }

    public PreviousLossViewModel PreviousLossViewModelIxrerio
    {
      get
      {
        return _previousLossViewModelIxrerio ??
          (_previousLossViewModelIxrerio = new PreviousLossViewModel(_model.EstData, PreviousLossType.Ixrerio));
      }
    }

    public PreviousLossViewModel PreviousLossViewModelIso
    {
      get
      {
        return _previousLossViewModelIso ??
          (_previousLossViewModelIso = new PreviousLossViewModel(_model.EstData, PreviousLossType.Iso));
      }
    }

    [NotNull]
    public AdminInfoPresenter AdminInfoPresenter
    {
      get
      {
        if (_adminInfoPresenter == null)
        {
          AdminInfoModel model = new AdminInfoModel(_model.EstDataPriceList, null);

          _adminInfoPresenter = new AdminInfoPresenter(model);
        }

        return _adminInfoPresenter;
      }
    }

    [NotNull]
    public CoverageLossPresenter CoverageLossPresenter
    {
      get
      {
        if (_coverageLossPresenter == null)
        {
          CoverageLossModel model = new CoverageLossModel(_model.EstData);

          _coverageLossPresenter = new CoverageLossPresenter(model, false);

          _coverageLossPresenter.ApplyLimitsChanged += ClaimInfoApplyLimitsChanged;
          _coverageLossPresenter.CovLimitsChanged += ClaimInfoCovLimitsChanged;

        }
        return _coverageLossPresenter;
      }
    }

    [NotNull]
    public ParameterInformationPresenter ParameterInformationPresenter
    {
      get
      {
        if (_parameterInformationPresenter == null)
        {
          ParameterInformationModel model = new ParameterInformationModel(_model.EstDataPriceList);

          _parameterInformationPresenter = new ParameterInformationPresenter(model);

          _parameterInformationPresenter.ValueChanged += PramInfoValueChanged;
          _parameterInformationPresenter.RefreshAfterPLChange = RefreshAfterPLChange;
          _parameterInformationPresenter.UpdateResetPaymentsBackstageItem = UpdateResetPaymentsBackstageItem;
        }
        return _parameterInformationPresenter;
      }
    }

    [NotNull]
    public PropertyInsightPresenter PropertyInsightPresenter
    {
      get
      {
        if (_propertyInsightPresenter == null)
        {
          PropertyInsightModel model = new PropertyInsightModel(_model.EstData);
          _propertyInsightPresenter = new PropertyInsightPresenter(model);
        }
        return _propertyInsightPresenter;
      }
    }

    public void PramInfoValueChanged()
    {
      // The estimate is marked changed only once the add-ons presenter exists.
      if (_parameterInformationPresenter.AddOnsPresenter != null)
      {
        EstData.Changed = true;
      }
    }

    public void RefreshAfterPLChange()
    {
      if (_estimateViewPresenter != null)
      {
        _estimateViewPresenter.Refresh();
      }

      if (_sketchPresenter != null)
      {
        _sketchPresenter.Refresh();
      }
    }

    [NotNull]
    public LossRecapPresenter LossRecapPresenter
    {
      // Goes through ReportManagementPresenter so its lazy creation and subscriptions happen
      // first.
      get { return ReportManagementPresenter.LossRecapPresenter; }
    }

    [NotNull]
    public AssignReferralPresenter AssignReferralPresenter
    {
      get
      {
        if (_assignReferralPresenter == null)
        {
          AssignReferralModel model = new AssignReferralModel(_model.EstData);
          _assignReferralPresenter = new AssignReferralPresenter(model);
        }
        return _assignReferralPresenter;
      }
    }

    [NotNull]
    public ReportManagementPresenter ReportManagementPresenter
    {
      get
      {
        if (_reportManagementPresenter == null)
        {
          ReportManagementModel model = new ReportManagementModel(_model.EstDataPriceList);

          _reportManagementPresenter = new ReportManagementPresenter(model);

          // Subscribe to events from Report Management
          _reportManagementPresenter.ShowInspection += ShowInspectionWithComplete;
          _reportManagementPresenter.UpdateResetPaymentsBackstageItem = UpdateResetPaymentsBackstageItem;
        }
        return _reportManagementPresenter;
      }
    }

    [NotNull]
    public EstimateItemViewPresenter EstimateViewPresenter
    {
      get
      {
        if (_estimateViewPresenter == null)
        {
          // Read-only state and express view are captured at creation; later changes do not reach
          // this lazily built presenter.
          EstimateItemViewModel estimateViewModel = new EstimateItemViewModel(_model.EstDataPriceList, _model.EstData.IsReadOnly(), IsExpressView);

          _estimateViewPresenter = new EstimateItemViewPresenter(estimateViewModel);

          _estimateViewPresenter.ShowWarning += ShowWarning;
          _estimateViewPresenter.RecalculateGrandTotals = CalculateTotalOverage;

          LineItemData lineItemData = _estimateViewPresenter.LineItemData;

          if (lineItemData != null)
          {
            lineItemData.CheckItemInPriceListAsync += HandleCheckItemInPriceListAsync;
          }
        }

        return _estimateViewPresenter;
      }
    }

    [CanBeNull]
    public XactContentsViewModel ContentsViewModel
    {
      get
      {
        if (_contentsViewModel == null)
        {
          // Contents are opened read-only when changes are not allowed.
          _contentsViewModel = new XactContentsViewModel(_dispatcher, _model.EstDataPriceList, !AllowChanges);
          _contentsViewModel.ShowWarning = ShowWarning;
          _contentsViewModel.YesNoQuestion += AskYesNoQuestion;
          _contentsViewModel.SetIsBusy = (isBusy) => { IsBusy = isBusy; };
          _contentsViewModel.ShowCollaborationDialog += ExecuteShowCollaborationDialogCommand;

          LineItemData lineItemData = _contentsViewModel.LineItemData;

          if (lineItemData != null)
          {
            lineItemData.CheckItemInPriceListAsync += HandleCheckItemInPriceListAsync;
            lineItemData.GetRetainingDescriptionAsync += HandleGetRetainDescriptionPriceAsync;
          }
        }
        return _contentsViewModel;
      }
    }

    [NotNull]
    public EstimateStatusBarPresenter StatusBarPresenter
    {
      get
      {
        if (_statusBarPresenter == null)
        {
          // The inspector must exist before the status bar model, which takes it as a dependency.
          InitInspector();

          _statusModel = new EstimateStatusBarModel(_model.EstDataPriceList, _model.EstData.Xm8State, _productivityStatistics, _inspector);
          _statusBarPresenter = new EstimateStatusBarPresenter(_statusModel);

          _statusBarPresenter.RunCoverageLimitsEvent += RunCoverageLimits;
          _statusBarPresenter.ShowInspectionFromLinkEvent += RunInspectionFromLink;
          _statusBarPresenter.ShowMaximumsDialog += ShowMaximumsDialog;
          _statusModel.PrintStarted += statusBarPrintStarted;
          _statusModel.PrintEnded += statusBarPrintEnded;
        }
        return _statusBarPresenter;
      }
    }

    /// <summary>
    /// The change-status presenter, made on first use like the status bar's (written from its callers here and in
    /// RequiredMenuItem; dropping _changeStatusPresenter makes the next use build a fresh one). It shares the
    /// status bar's inspector; the field-estimate flag is the one ChangeStatusPresenter's own links use. Its save,
    /// work order, payment tracker, underwriting, inspection, exit, access, status-changed and referral hooks go to
    /// this presenter's members of those names; its print link opens the print window as the backstage's Print does.
    /// </summary>
    [NotNull]
    public ChangeStatusPresenter ChangeStatusPresenter
    {
      get
      {
        if (_changeStatusPresenter == null)
        {
          InitInspector();
          ProjInfoDoc info = _model.EstData.Info;
          var model = new ChangeStatusModel(_model.EstDataPriceList, _model.EstDataPriceList.ReflectChangesInPriceListAsync, info.IsFieldAsgn || info.AsgnCode == "XCORESTX");
          _changeStatusPresenter = new ChangeStatusPresenter(model, _inspector);
          _changeStatusPresenter.ChangeStatusPresenterSaveAsync += SaveAsync;
          _changeStatusPresenter.ShowWorkOrder += OnWorkOrder;
          _changeStatusPresenter.ShowPaymentTracker += OnPaymentTracker;
          _changeStatusPresenter.ShowUnderwritingChecklist += OnUnderwriting;
          _changeStatusPresenter.ShowInspection += ShowInspection;
          _changeStatusPresenter.Exit += OnExit;
          _changeStatusPresenter.GetAccess = GetAccess;
          _changeStatusPresenter.EstimateStatusChanged = EstimateStatusChanged;
          _changeStatusPresenter.ShowReferral = ShowReferral;
          _changeStatusPresenter.ShowPrintForm += OpenPrintWindow;
        }
        return _changeStatusPresenter;
      }
    }

    // Named by 136 (Ixrerio.UI.EW's menu pages, which refresh these on leaving a page): the presenter if it has been made,
    // else null; reading them does not make one.
    public SketchPresenter NonLazySketchPresenter { get { return _sketchPresenter; } }
    public EstimateItemViewPresenter NonLazyEstimateViewPresenter { get { return _estimateViewPresenter; } }
    public ReportManagementPresenter NonLazyReportManagementPresenter { get { return _reportManagementPresenter; } }

    [NotNull]
    public SketchPresenter SketchPresenter
    {
      get
      {
        if (_sketchPresenter == null)
        {
          SketchModel model = new SketchModel(_model.EstData.SketchDocument, _model.EstDataPriceList, IsExpressView);

          _sketchPresenter = new SketchPresenter(_dispatcher, model);
          _sketchPresenter.UpdatbrimeRelViewWindows += UpdatbrimeRelViewWindows;
          _sketchPresenter.SetBusyEstimateEvent += SetBusyEstimate;
          _sketchPresenter.SaveEstimateEvent += SaveEstimate;
          _sketchPresenter.RefreshMacrosList += RefreshMacrosList;

          LineItemData lineItemData = _sketchPresenter.QuickEntryModel.LineItemData;

          if (lineItemData != null)
          {
            _sketchPresenter.QuickEntryModel.LineItemData.CheckItemInPriceListAsync += HandleCheckItemInPriceListAsync;
          }
        }

        return _sketchPresenter;
      }
    }

    [NotNull]
    public ActivityDiaryPresenter ActivityDiaryPresenter
    {
      get
      {
        return _activityDiaryPresenter ??
          (_activityDiaryPresenter = new ActivityDiaryPresenter(new ActivityDiaryModel(_model.EstData)));
      }
    }

    private void SetBusyEstimate(bool isBusy)
    {
      IsBusy = isBusy;
    }

    private void SaveEstimate()
    {
      // Respects the command's enabled state, so sketch saves do nothing for read-only estimates.
      if (SaveCommand.CanExecute(null))
      {
        SaveCommand.Execute(null);
      }
    }

    private void statusBarPrintStarted([CanBeNull] Object sender, [CanBeNull] EventArgs e)
    {
      _showStatusBar.Invoke(StatusBarPresenter);
    }

    private void statusBarPrintEnded([CanBeNull] Object sender, [CanBeNull] EventArgs e)
    {
      _hideStatusBar.Invoke(StatusBarPresenter);
    }

    private void RunCoverageLimits()
    {
      DoLimitsClicked();
    }

    private void ShowMaximumsDialog(List<CompMaxInfo> maxInfosToShow)
    {
      Action openWindow = () =>
      {
        MaximumLimitsViewModel viewModel = new MaximumLimitsViewModel(maxInfosToShow, EDPL);

        SysAction.RunAction(ShowMaxLimits, viewModel);
      };

      // The dialog must open on the UI thread; calls from other threads are posted there.
      if (!_dispatcher.CheckAccess())
      {
        _dispatcher.BeginInvoke(openWindow);
      }
      else
      {
        openWindow();
      }
    }

    private void RunInspectionFromLink()
    {
      // The status bar's inspection link, shown only while real-time inspection is on
      // (EstimateStatusBarModel.ShowInspectionLink), runs the inspection in the real-time launch mode.
      ShowInspection(InspSettingsEnum.RunRealTime);
    }

    private void ShowViolationsIncreasedPopup()
    {
      if (_statusBarPresenter != null)
      {
        SysAction.RunAction(_showText, _statusBarPresenter.ToolTipText);
      }
    }

    private void InitInspector()
    {
      if (_inspector == null)
      {
        _inspector = new ProjMasterInspectDataNew();
        _inspector.Init(_model.EstDataPriceList, false, PurchasedXactContents);
      }
    }

    public InspectionWriterPresenter InspectionWriterPresenter { get; private set; }

    // internal: RequiredPresenter (this assembly) runs the required-info inspection through it.
    internal void ShowInspectionWithComplete(InspSettingsEnum launchMode, bool hideWarning, Action onComplete)
    {
      // The callback clears itself on first use so a later inspection does not run an earlier
      // caller's completion action; the action runs only on a clean result.
      _onInspectionComplete = (result) =>
      {
        _onInspectionComplete = null;
        Action action = onComplete;

        if (result && action != null)
        {
          action();
        }
      };
      ShowInspection(launchMode, hideWarning);
    }

    private void ShowInspection(InspSettingsEnum launchMode)
    {
      ShowInspection(launchMode, false);
    }

    private void ShowInspection(InspSettingsEnum launchMode, bool hideWarning)
    {
      // Inspections never run when changes are not allowed, and no completion callback fires in
      // that case.
      if (!AllowChanges)
      {
        return;
      }

      InspectionWriterModel model = new InspectionWriterModel(PurchasedXactContents, launchMode);

      InitInspector();

      EDPL edpl = _model.EstDataPriceList;
      // The dialog is built in the completion callback, after violations are known; the model is
      // created before the async call so the callback fills in the same instance.
      _inspector.InspectAsync(edpl, launchMode, true, (violations) =>
      {
        model.Initialize(edpl, edpl.ReflectChangesInPriceListAsync, launchMode, _inspector, violations);
#if false // 142's InspectionWriterModel/Presenter hold no HideWarning, ScrollToDiscrepancy or bypass-code prompt.
        model.HideWarning = hideWarning;
#endif
        InspectionWriterPresenter = new InspectionWriterPresenter(model);
        InspectionWriterPresenter.ShowSublimitEditor += ShowSubLimitEditor;

#if false // as above
        InspectionWriterPresenter.ScrollToDiscrepancy = true;

        InspectionWriterPresenter.PromptForBypassOverrideCode = PromptForBypassOverrideCode;
#endif

        ((PresenterDialog<InspectionWriterModel>)InspectionWriterPresenter).WindowClosedEvent += InspectionWriterClosed;
        SysAction.RunAction(_openInspectionWriter, InspectionWriterPresenter);
      });
    }

    /// <summary>
    /// Handlers are removed first so a closed dialog does not keep this presenter attached to it.
    /// </summary>
    private void InspectionWriterClosed([NotNull] InspectionWriterModel model)
    {
      InspectionWriterPresenter.ShowSublimitEditor -= ShowSubLimitEditor;
      ((PresenterDialog<InspectionWriterModel>)InspectionWriterPresenter).WindowClosedEvent -= InspectionWriterClosed;

      if (ChangeStatusPresenter.ShowRequiredInfoLinkForWarningsAndBypasses)
      {
        ChangeStatusPresenter.ShowRequiredInfoLinkForWarningsAndBypasses = false;
      }

      bool dataChanged = model.DataWasChanged;
      bool runAdminDel = InspectionWriterPresenter.ShouldRunAdminDel;

      // Edits made inside the inspection recalculate totals and mark the estimate dirty so they
      // are saved and backed up.
      if (dataChanged)
      {
        CalculateTotalOverage();
        _model.EstData.Changed = true;
      }

      ChangeStatusPresenter.RefreshLinks(model.LaunchMode);

      // Takes precedence over the completion callback: the estimate is saved and exited and the
      // callback is not invoked.
      if (runAdminDel)
      {
        DoECSDownload = true;
        OnSaveAndExit();
      }
      else if (_onInspectionComplete != null)
      {
        model.GetInspectionStatusLevelAsync(true, (inspectionStatus) =>
        {
          // Pay attention whether this is this a clean inspection or not.
          SysAction.RunAction(_onInspectionComplete,
            (inspectionStatus != ProjMasterInspectDataNew.InspStatus.Invalid));
          DoOtherStuffForBeforeClosing(DoECSDownload, dataChanged);
        });
      }
      else
      {
        DoOtherStuffForBeforeClosing(DoECSDownload, dataChanged);
      }
    }

    private void DoOtherStuffForBeforeClosing(bool doEcsDownload, bool dataWasChanged)
    {

    }

    public void ClearExternEvents()
    {
      Core.Busi.InternetConnection.Current.StatusChanged -= InternetConnectionStatusChanged;
    }

    public void DropReferencesToInspectionWriterPresenter()
    {
      if (InspectionWriterPresenter != null)
      {
        InspectionWriterPresenter.ShowSublimitEditor -= ShowSubLimitEditor;
        ((PresenterDialog<InspectionWriterModel>)InspectionWriterPresenter).WindowClosedEvent -= InspectionWriterClosed;

        InspectionWriterPresenter = null;
      }
    }

    private void ShowSubLimitEditor()
    {
      DoLimitsClicked();
    }

    private void ClaimInfoApplyLimitsChanged(bool obj)
    {
      if (_statusBarPresenter != null)
      {
        _statusBarPresenter.NotifyApplyLimitsChanged();
      }
    }

    private void ClaimInfoCovLimitsChanged()
    {
      if (_statusBarPresenter != null)
      {
        _statusBarPresenter.NotifyCovLimitsChanged();
      }
    }

    private void EstimateStatusChanged()
    {
      if (_statusBarPresenter != null)
      {
        _statusBarPresenter.NotifyStatusChanged();
      }

      if (UpdateToolbarAfterEstimateStatusChanged != null)
      {
        UpdateToolbarAfterEstimateStatusChanged();
      }
    }

    #endregion public methods

    #region Commands

    [NotNull]
    public RelayCommandBase PrintCommand { get; private set; }
    [NotNull]
    public RelayCommandBase InspectCommand { get; private set; }

    private void DoSaveIteration()
    {
      Ixrerio.Interface.ITables.IEstimate estTable = this.EstData.Xm8Tables.Estimate;
      string profileId = estTable.Profile;
      string oldCode = _model.EstDataPriceList.ED.Info.ProjCode;
      string projectId = oldCode;
      string[] diskWasBad = null;

      // Keeps incrementing the code until one is found that no estimate uses and that can be
      // locked as new, so two users cannot claim the same iteration code; this loop does not end
      // until both conditions pass.
      do
      {
        // The second argument caps the code length at 20 characters.
        SysString.IncrementCode(ref projectId, 20);
      }
      while (estTable.Exists(profileId, projectId) ||
        !estTable.Lock(profileId, projectId, LockTypeEnum.New, null, out diskWasBad));

      // The estimate takes the new code before saving, so the save writes the new iteration.
      this.EstData.Info.ProjCode = projectId;

      if (this.AllowChanges)
      {
        // The lock on the old code is released only in the completion callback of the save, so the
        // old iteration stays locked while the save runs.
        this.DoSave(false, false, true, () => estTable.Unlock(profileId, oldCode), false);
      }
    }

    [NotNull]
    public RelayCommandBase ImagesCommand { get; private set; }
    [NotNull]
    public RelayCommandBase SaveCommand { get; private set; }
    [NotNull]
    public RelayCommandBase SaveAndExitCommand { get; private set; }
    [NotNull]
    public RelayCommandBase ExitCommand { get; private set; }
    [NotNull]
    public RelayCommandBase HelpCommand { get; private set; }

    /// <summary>
    /// The warning hides itself after the given duration; the timer stops on its first tick so it
    /// fires once.
    /// </summary>
    public void DisplayLimitExceededWarning(int durationInMilliseconds)
    {
      IsCoverageLimitWarningVisible = true;

      EventHandler OnTick = new EventHandler((object o, EventArgs e) =>
      {
        IsCoverageLimitWarningVisible = false;

        DispatcherTimer timer = (DispatcherTimer)o;

        timer.Stop();
      });

      DispatcherTimer displayTimer = new DispatcherTimer();

      displayTimer.Interval = new TimeSpan(0, 0, 0, 0, durationInMilliseconds);
      displayTimer.Tick += OnTick;
      displayTimer.Start();

      // Detaching on cleanup keeps a still-pending timer from touching this presenter after
      // teardown.
      this.CleanUpEvent += () => displayTimer.Tick -= OnTick;
    }

    private void SetupGeneralCommands()
    {
      bool hasWriteAccess = !_model.EstData.IsReadOnlyStatus();

      LoadedCommand = new GalaSoft.MvvmLight.Command.RelayCommand(ExecuteLoadedCommand);
      PrintCommand = new RelayCommand(OnPrint) { IsEnabled = (EstData.Info.ProjType != ProjectType.E) };
      InspectCommand = new RelayCommand(OnInspect) { IsEnabled = hasWriteAccess };
      ImagesCommand = new RelayCommand(OnImages) { IsEnabled = (EstData.Info.ProjType != ProjectType.E) };
      SaveCommand = new RelayCommand(OnSave) { IsEnabled = hasWriteAccess };
      SaveAndExitCommand = new RelayCommand(OnSaveAndExit);
      ExitCommand = new RelayCommand(OnExit);
      HelpCommand = new RelayCommand(OnApplicationHelp);

      if (PurchasedXactContents)
      {
        ShowCollaborationDialogCommand = new GalaSoft.MvvmLight.Command.RelayCommand(ExecuteShowCollaborationDialogCommand);
      }
    }

    private void SetupProductivityStatistics()
    {
      _productivityStatistics = ProductivityStatistics.CreateNew(this.EstData);
    }

    #endregion Commands

    #region Executors

    private void OnPrint()
    {
      OpenPrintWindow();
    }

    private void OnNavigateToViewCommand(EWDestination destination)
    {
      if(NavigateToDestination != null)
      {
        NavigateToDestination(destination);
      }
    }

    private void OpenPrintWindow()
    {
      // Resequencing is offered first; the window opens only if no later step was cancelled.
      AskToResequenceLineNumbers(false);

      RunBeforePrintXpert(result =>
      {
        // Only open if the user has not canceled at some point above.
        if (result)
        {
          IReportTemplate reportTemplateTable = EstData.Xm8Tables.Core.ReportTemplate;
          reportTemplateTable.Profile = EstData.Info.ProfileCode;

          if (GrandTotalNeedsToBeUpdate)
          {
            // Totals are refreshed before printing so the report shows current amounts.
            CalculateGrandTotalProcess(true);
          }

          _model.EstDataPriceList.VerifySalesTaxExistsSetIfNeeded();

          if (this.ShowPrintForm != null)
          {
            this.ShowPrintForm(_model.EstData, reportTemplateTable);
          }
        }
      });
    }

    private void RefreshLineItems()
    {
      // Undo might have caused line items to be removed, so refresh line items.
      // And don't forget to refresh Quick Entry.
      if (_estimateViewPresenter != null)
      {
        _estimateViewPresenter.LinPadContainerItemPresenter.QuickEntryPresenter.RefreshQuickEntry();
        _estimateViewPresenter.LaborMinimumsPresenter.UpdateLaborMinimums();
      }

      TellXactContentsToRefreshWhenNextVisited();
    }

    private void OnInspect()
    {
      ShowInspection(InspSettingsEnum.RunOnMenuClick);
    }

    private void OnImages()
    {
      ImageViewerControlModel model = new ImageViewerControlModel(_model.EstData, _model.EstData.Info.ProjCode);
      ImageViewerControlPresenter presenter = new ImageViewerControlPresenter(model);
      ((PresenterDialog<ImageViewerControlModel>)presenter).WindowClosedEvent += (modelArg) =>
      {
        // These getters create the presenters on demand, so both are built if absent when the
        // viewer closes.
        if (SketchPresenter != null)
          SketchPresenter.RefreshImages();
        if (ReportManagementPresenter != null)
          ReportManagementPresenter.RefreshPhotosInMergeLists();
      };

      SysAction.RunAction(_openImageViewer, presenter);
    }

    public void SaveAsync([CanBeNull] Action onComplete)
    {
      SaveAsync(false, false, onComplete);
    }

    public void SaveAsync(bool exitAfterSave, bool skipAddIfNotExist, [CanBeNull] Action onComplete)
    {
      DoSave(exitAfterSave, skipAddIfNotExist, true, onComplete, false);
    }

    public void SaveProfileLastUsedAsync([CanBeNull] Action<string> onComplete)
    {
      // EstData.SaveProfileLastUsed (another version's) -> the user state's save, which writes the profile's
      // last-used document among the state's changed documents; the callback gets its failure reason (null if none).
      string reason;
      EstData.Xm8State.Save(out reason);
      SysAction.RunAction(onComplete, reason);
    }

    private void OnSave()
    {
      OnSave(true, !ShouldSaveClearFocus);
    }


    #endregion Executors
  }
}
