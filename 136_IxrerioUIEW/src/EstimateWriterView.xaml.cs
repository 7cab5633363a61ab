#region Using Directives
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Core.Data;
using Core.Data.Res;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.MP.Presenter.UI;
using Core.Rpt.Data;
using Core.Sys;
using Core.Sys.Drawing;
using Core.Sys.MVVM;
using Core.UI;
using Core.UI.Extended;
using Microsoft.Win32;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.RibbonView;
using Telerik.Windows.Documents.Proofing;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.UI.EWD;
using Ixrerio.UI.EWD.AdminInfoViews;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.ClaimManager.Presenter;
using Ixrerio.MP.DataTransfer.ViewModel;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Model.XactContents.Collaboration;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.MP.EWD.Presenter.ParameterInfo;
using Ixrerio.MP.EWD.Presenter.XactContents;
using Ixrerio.MP.EWD.ViewModel;
using Ixrerio.MP.EWD.ViewModel.XactContents.Collaboration;
using Ixrerio.MP.EW;
using Ixrerio.MP.EW.Presenter;
using Ixrerio.MP.EW.Presenter.Messages;
using Ixrerio.MP.EW.ViewModel;
using Ixrerio.MP.Global.Presenter.Low;
using Ixrerio.MP.Global.ViewModel;
using Ixrerio.MP.Low;
using Ixrerio.MP.Print.Presenter;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.XactNet.Presenter;
using Ixrerio.UI.EWD.XactContents.Collaboration;
using Ixrerio.UI.Global;
using Ixrerio.UI.Low;
using Ixrerio.UI.PrintLib;
using Ixrerio.UI.Proj;
using Ixrerio.UI.Print;
using Ixrerio.UI.ThirdParty;
using Ixrerio.UI.Writer;
using MvvmLight = GalaSoft.MvvmLight;
using Point = System.Windows.Point;
using Ixrerio.UI.ClaimManager;
using Ixrerio.UI.DataTransfer;
using RS = Ixrerio.Data.Res.RS;
using Ixrerio.Busi;
using FormattedText = System.Windows.Media.FormattedText;
// The form 002's price-list view sends (the name stands in Ixrerio.UI.Global and Ixrerio.UI.DataTransfer).
using RequestPLMessage = Ixrerio.UI.Global.RequestPLMessage;
// 149's items page (the name also stands in Ixrerio.MP.EWD.Presenter).
using EstimateItemsView = Ixrerio.UI.EWD.EstimateItemsView;
#endregion

namespace Ixrerio.UI.EW
{
    /// <summary>
    /// EstimateWriterView page encapsulates the TabStrip.  Initializes 
    /// each control that runs on the individual TabStripPages; 
    /// attaches viewModels to each, hooks up events, etc.
    /// </summary>
    public partial class EstimateWriterView : ControlBase
    {
        #region Fields

        private EstimateWriterPresenter _presenter;
        private bool _loadedLocalResourceDictionary;
        private TooltipWrapper _internetConnectionTip;
        private InternetConnectionPopup _internetConnectionPopup;
        private List<SummaryMatrixStateDoc.ViewState> _estItemsSubTabs;
        private List<WindowID> _claimInfoSubTabs;

        #endregion

        #region Constructor

        public EstimateWriterView()
        {
            InitializeComponent();
            // Route every tab switch to the presenter so its CurrentTabIdentifier always tracks
            // the visible tab; the handler assumes _presenter has been assigned before the user
            // can change tabs.
            _tabs.TabChanged += OnTabChanged;
            Loaded += OnInitialLoad;

        }

        /// <summary>
        /// Attaches the window's presenter (EstimateWriterWPF calls this before the first navigation); the tab
        /// handlers and the page creators read it, and it is the view's DataContext.
        /// </summary>
        public void Initialize(EstimateWriterPresenter presenter)
        {
            DataContext = _presenter = presenter;
            InitializePresenterEvents();

            // The estimate's dialog hub (142's EstimateDialogs) answered over this view, and the pages' own
            // navigation requests.
            _dialogs = new EstimateDialogsView(presenter.ProfileCode, presenter.ProjectCode, this);
            EstimateChild.SubscribeRequest(presenter.ProfileCode, presenter.ProjectCode, OnRequestNavigate);
            _statusBar.Initialize(presenter.StatusBarPresenter);

            InitializeTabs();

            presenter.Initialized();
        }

        /// <summary>
        /// Fills the tab strip with the tabs NavigateToDestination and the presenter's View backstage name: the
        /// Project backstage, Claim Info, Sketch (index 2, HandleKeyDown), Estimate Items, XactContents (149's tab,
        /// when purchased) and Complete, each page made on first use by its LazyInit method. The pages go in the
        /// order of the backstage's View groups; pages whose views other parts leave out are not added (their
        /// LazyInit methods stand under #if false below).
        /// </summary>
        private void InitializeTabs()
        {
            const TabStripInitType lazy = TabStripInitType.LazyInitialize;

            // The claim pages the presenter's View backstage offers, under its conditions (licence, contents online),
            // each with the window it is saved as (GetDefaultClaimInfoSubTabIndex).
            _claimInfoSubTabs = new List<WindowID>();
            var claimPages = new List<TabStripPageButton>();
            void AddClaimPage(WindowID window, TabStripPageButton page)
            {
                _claimInfoSubTabs.Add(window);
                claimPages.Add(page);
            }
            AddClaimPage(WindowID.Adm, new TabStripPageButton { Text = _presenter.IsAvailable(AvailableEnum.ClientInfoInsteadOfInsuredInfo) ? RS.CLIENT_INFO : RS.INSURED_INFO, InitType = lazy, LazyInit = LazyInitClaimInfo, Leave = OnAdminInfoLeave });
            if (_presenter.IsAvailable(AvailableEnum.UPDATE126550_InsuredInformationSenttoNgage))
            {
                AddClaimPage(WindowID.AssnReferral, new TabStripPageButton { Text = RS.ASSIGNMENT_REFERRAL, InitType = lazy, LazyInit = LazyInitAssignReferral });
            }
            AddClaimPage(WindowID.CovLoss, new TabStripPageButton { Text = Shared.Res.RS.COVERAGE_LOSS, InitType = lazy, LazyInit = LazyInitCoverageLoss, Leave = LeaveCoverageLossTab, Refresh = EnterCoverageLossTab });
            AddClaimPage(WindowID.Prm, new TabStripPageButton { Text = RS.PROJ_UI_NAVIGATOR_PARAM, InitType = lazy, LazyInit = LazyInitParams, Leave = OnLeaveParameterInfo, Refresh = OnRefreshParameterInfo });
            if (!_presenter.IsXactContentsOnline && _presenter.IsAvailable(AvailableEnum.CR154_LossRecap))
            {
                AddClaimPage(WindowID.LossRecap, new TabStripPageButton { Text = RS.LOSS_RECAP, InitType = lazy, LazyInit = LazyInitLossRecap, Leave = OnLeaveLossRecapTab, Refresh = OnRefreshLossRecapTab });
            }
            if (_presenter.IsXactContentsOnline || _presenter.IsAvailable(AvailableEnum.CR11_ActivityReport))
            {
                AddClaimPage(WindowID.Activity, new TabStripPageButton { Text = RS.ACTIVITY_DIARY, InitType = lazy, LazyInit = LazyInitActivityReport });
            }
            // The previous-loss pages show only what the estimate holds (PreviousLoss takes its view model as its data context).
            if (_presenter.HasPreviousLossIxrerio)
            {
                AddClaimPage(WindowID.PrevLoss, new TabStripPageButton { Text = RS.PREV_LOSS, InitType = TabStripInitType.LazyDataContext, LazyInit = LazyInitPreviousLoss });
            }
            if (_presenter.HasPreviousLossIso)
            {
                AddClaimPage(WindowID.PrevLossISO, new TabStripPageButton { Text = RS.PREV_LOSS_ISO_CLAIM_SEARCH, InitType = TabStripInitType.LazyDataContext, LazyInit = LazyInitPreviousLossClaimSearch });
            }
            // Report management (the claim manager's documents) where the Documents menu offers it.
            if (!_presenter.IsXactContentsOnline
                && (_presenter.IsAvailable(AvailableEnum.ReportManagement) || _presenter.IsAvailable(AvailableEnum.ReportManagement_ViewSendHistory) || _presenter.IsAvailable(AvailableEnum.ReportManagement_CreateReport) || _presenter.IsAvailable(AvailableEnum.ReportManagement_ViewAllTabs)))
            {
                AddClaimPage(WindowID.Clm, new TabStripPageButton { Text = RS.REPORT_MANAGEMENT, InitType = lazy, LazyInit = LazyInitReportManagement, Leave = OnLeaveReportManagement, Refresh = OnRefreshReportManagementTab });
            }
            var tabs = new List<TabStripMainTab>
            {
                new TabStripMainTab { Text = RS.PROJECT, IsBackstage = true },
                new TabStripMainTab
                {
                    Text = RS.CLAIM_INFO,
                    GetDefaultSubTabIndex = GetDefaultClaimInfoSubTabIndex,
                    SetDefaultSubTabIndex = SetDefaultClaimInfoSubTabIndex,
                    Pages = claimPages.ToArray()
                },
            };

            // Contents online has no sketch or line items (the presenter's View backstage offers neither).
            if (!_presenter.IsXactContentsOnline)
            {
                tabs.Add(new TabStripMainTab
                {
                    Text = RS.SKETCH, InitType = lazy, LazyInit = LoadSketch, Leave = OnLeavbrimeRelTab, Refresh = OnRefreshSketchTab,
                    OverrideQuickAccess = SketchQuickAccessRelay,
                    ContextTabs = new[] { new TabStripContextTab { Text = RS.MENU_TOOLS, Command = new RelayCommand<string>(ResetSketchTabRelay), CommandParameter = RS.MENU_TOOLS } }
                });

                // Each page with the view it is saved as (GetDefaultEstimateItemsSubTabIndex).
                _estItemsSubTabs = new List<SummaryMatrixStateDoc.ViewState>();
                var itemPages = new List<TabStripPageButton>();
                void AddItemsPage(SummaryMatrixStateDoc.ViewState view, TabStripPageButton page)
                {
                    _estItemsSubTabs.Add(view);
                    itemPages.Add(page);
                }
                AddItemsPage(SummaryMatrixStateDoc.ViewState.ITEM_VIEW, new TabStripPageButton { Text = RS.EWD2_GRID_LIST_ITEMS, InitType = lazy, LazyInit = LazyInitEstimateItems, Leave = OnLeaveEstimateItemsTab, Refresh = OnRefreshEstimateWriterTab });
                AddItemsPage(SummaryMatrixStateDoc.ViewState.COMPONENT_VIEW, new TabStripPageButton { Text = RS.EWD2_GRID_LIST_COMP, InitType = lazy, LazyInit = LazyInitComponents, Refresh = OnRefreshComponents });
                // The labor cost model decides between the base service charge and the labor minimums page, as in
                // the presenter's View backstage.
                switch (_presenter.EstData.Prm.LaborCostModel)
                {
                    case Ixrerio.Data.LCMChoice.BSC:
                        AddItemsPage(SummaryMatrixStateDoc.ViewState.BSC_VIEW, new TabStripPageButton { Text = RS.EWD2_GRID_LIST_BSC, InitType = lazy, LazyInit = LazyInitBSC, Refresh = RefreshBSC });
                        break;
                    case Ixrerio.Data.LCMChoice.LaborMinimums:
                        AddItemsPage(SummaryMatrixStateDoc.ViewState.LABOR_MINIMUMS_VIEW, new TabStripPageButton { Text = RS.EWD2_GRID_LABOR_MINIMUMS, InitType = lazy, LazyInit = LazyInitLaborMinimums, Leave = LeaveLaborMinimums, Refresh = RefreshLaborMinimums });
                        break;
                }
                AddItemsPage(SummaryMatrixStateDoc.ViewState.SUP_EVENT_VIEW, new TabStripPageButton { Text = RS.EWD2_GRID_LIST_SUPP_EVENTS, InitType = lazy, LazyInit = LazyInitSupportingEvents, Leave = OnLeaveEstimateSupportingEventListView, Refresh = OnRefreshEstimateSupportingEventListView });
                AddItemsPage(SummaryMatrixStateDoc.ViewState.LAB_SUM_VIEW, new TabStripPageButton { Text = RS.EWD2_GRID_LIST_LAB_SUM, InitType = lazy, LazyInit = LazyInitLaborSummary, Refresh = RefreshLaborSummary });

                // The go-to-item box (Ctrl+G focuses it) with the model its GetModel asks for.
                _searchBox = new EstItemSearchBox();
                _searchBox.GetModel += OnGetModel;
                tabs.Add(new TabStripMainTab
                {
                    Text = RS.PROJ_UI_NAVIGATOR_EST_ITEMS,
                    GetDefaultSubTabIndex = GetDefaultEstimateItemsSubTabIndex,
                    SetDefaultSubTabIndex = SetDefaultEstimateItemsSubTabIndex,
                    Pages = itemPages.ToArray(),
                    CommandControls = new[] { new TabStripControl { UiComponent = _searchBox } }
                });
            }

            if (_presenter.PurchasedXactContents)
            {
                tabs.Add(new Ixrerio.UI.EWD.XactContents.XactContentsTab(_presenter.ContentsViewModel));
            }

            var completeCommands = new List<TabStripControl>
            {
                (WorkOrderTabStripCommandButton = new TabStripCommandButton { Text = RS.EWD2_STATWIN_WORK_ORDER, Command = _presenter.WorkOrderCommand }),
                (PaymentTrackerTabStripCommandButton = new TabStripCommandButton { Text = RS.EWD2_STATWIN_PMT_TRKR, Command = _presenter.PaymentTrackerCommand }),
            };
            if (_presenter.IsAvailable(AvailableEnum.BR121274_UnderwritingChecklist))
            {
                completeCommands.Add(new TabStripCommandButton { Text = RS.EWD2_STATWIN_UND_CHK, Command = _presenter.UnderwritingChecklistCommand });
            }
            tabs.Add(new TabStripMainTab { Text = RS.COMPLETE_NO_ELIPSIS, InitType = lazy, LazyInit = LoadComplete, CommandControls = completeCommands.ToArray() });

            _tabs.TabChanged += _presenter.UpdateLinks;
            _tabs.SelectedIndexChanged += _presenter.UpdateCurrentTab;
            _tabs.Initialize(_panel, tabs.ToArray(), new TabStripLink[0], _presenter.SetupBackstage, GetDefaultQuickAccess);

            // The tab the window had (ResetUI passes it), else the one saved with the estimate (a new estimate
            // ignores it), else Claim Info; the backstage is not a starting tab.
            int selectedTab = _presenter.CurrentTab >= 0 ? _presenter.CurrentTab
                            : _presenter.ForceIgnoreSavedTab ? 1 : _presenter.EstimateUIDoc.SelectedTabIndx;
            _tabs.SelectedIndex = selectedTab > 0 && selectedTab < tabs.Count ? selectedTab : 1;
        }

        /// <summary>
        /// Hooks the view's handlers (here and in EstimateWriterView.Presenters.cs) to 197's presenter events of
        /// their types and names, as 107's JalterelView does for its presenter. The window takes Exit, ResetViews,
        /// ShowPrintForm, ChangeLanguage, SaveWindowInfo and EstimateCopiedFromProject; the base presenter's
        /// questions, errors and save-as dialog come here too (the window is a UIWindowBase, not Core.UI's WindowBase).
        /// </summary>
        private void InitializePresenterEvents()
        {
            _presenter.NavigateToDestination += NavigateToDestination;
            _presenter.SelectSketchToolTabEvent = SelectSketchToolTab;
            _presenter.UpdatbrimeRelWindows += UpdatbrimeRelViewWindows;
            _presenter.UpdateTabStrip += OnUpdateTabStrip;
            _presenter.UpdateToolbarAfterEstimateStatusChanged += UpdateToolbarAfterEstimateStatusChanged;
            _presenter.ClearFocus += ClearFocus;
            _presenter.SendFocusToGotoItem += SendFocusToGotoItem;
            _presenter.GotDataAboutFutureChanges += DisplayDataAboutFutureChanges;
            _presenter.YesNoWithDefaultResult += OnYesNoQuestionWithDefaultResult;
            _presenter.ShowMessage += this.ShowMessage;
            _presenter.ShowOpenFileDialogEvent += ShowOpenFileDialog;
            _presenter.ShowProgressFormView = ShowProgressFormView;
            _presenter.ShowPrint += ShowPrint;
            _presenter.ShowReferralView += ShowReferralView;
            _presenter.ShowRoomMapping += OnShowRoomMapping;
            _presenter.ShowMaxLimits += OnShowMaxLimits;
            _presenter.ShowExportXml += OnShowExportXml;
            _presenter.ShowLanneraSubmitWindow += OnShowLanneraSubmit;
            _presenter.ShowCollaborationDialog += OnShowCollaborationDialog;
            _presenter.OpenCollaborationImportLog += this.OpenCollaborationLog;
            _presenter.CollaborationProvideMissingClaimRepOrCompanyHeaderYesNoQuestion += OnCollaborationProvideMissingClaimRepOrCompanyHeaderYesNoQuestion;
            _presenter.OpenInventoryExportView += PresenterOnOpenInventoryExportView;
            _presenter.OpenInspectionWriter += OnOpenInspectionWriter;
            _presenter.OpenCovLimits += OpenCovLimits;
            _presenter.OpenRequestForm += OpenRequestForm;
            _presenter.ShowScenarioSL += OpenScenarioSL;
            _presenter.DoMicrosoftProjectCommunicate += OnMicrosoftProjectCommunicate;
            _presenter.DoQuickBooksCommunicate += OnQuickBooksCommunicate;
            _presenter.DoJobViewCommunicate += OnJobViewCommunicate;
            _presenter.OpenSaveAs += this.OpenSaveAs;
            _presenter.OpenImportOptions += this.OpenImportOptions;
            _presenter.OpenPrepareEstimateReprice += this.OpenPrepareEstimateReprice;
            _presenter.OpenCopyFromProject += this.OpenCopyFromProject;
            _presenter.OpenWorkOrderSmartList += this.OpenWorkOrderSmartList;
            _presenter.OpenImageViewer += this.OpenImageViewer;
            _presenter.OpenUnderwritingCheckListView += this.OpenUnderWritingCheckListView;
            _presenter.OpenPaymentTrackerGroupByView += this.OpenPaymentTrackerGroupByView;
            _presenter.OpenPaymentTrackerView += this.OpenPaymentTrackerView;
            _presenter.ShowEmailVendorItems += this.OnShowEmailVendorItems;
            _presenter.ShowSaveSnapshotWindow += this.OnShowSaveSnapshot;
            _presenter.ShowSnapshotSmartlist += this.OnShowSnapshotSmartlist;
            _presenter.ShowEstimateSaveOptionsEvent += this.OnShowEstimateSaveOptions;
            _presenter.ShowDamageEvalAndDepr += this.OpenDamageEvalAndDepr;
            _presenter.ShowVendorInvoice += this.OpenVendorInvoice;
            _presenter.ShowResultDialog += this.OnShowRoofRequestResult;
            _presenter.ShowRoofRequestNote += this.OnShowRoofRequestNote;
            // The base presenter's (Core.Sys Presenter's) questions, warnings, errors, notices and save-as dialog.
            _presenter.Warning += SendWarning;
            _presenter.YesNoQuestion += this.ShowYesNo;
            _presenter.YesNoQuestionWithShowAgainText += this.ShowYesNoWithShowAgain;
            _presenter.ShowErrorEvent += OnShowError;
            _presenter.ShowInfoWithNoParentEvent += ShowInfoNoParent;
            _presenter.ShowSaveAsDialogEvent += this.ShowSaveAsDialog;
            // A ZIP code without a price list: the warning, then (when it is closed) the price-list choice.
            _presenter.WarningWithWaitForComplete += SendWarning;
            _presenter.ShowPLSelection += OnShowPLSelection;
            Messenger.Register<RequestPLMessage>(this, RequestPL);
            Messenger.Register<PriceListChangerMessage>(this, PriceListChangerMessageReceived);
            Messenger.Register<InternetConnectionMessage>(this, ReceiveInternetConnectionMessage);
        }

        /// <summary>
        /// Runs once: the handler unsubscribes itself, so re-adding this control to the visual tree
        /// does not call OnViewIsReady a second time.
        /// </summary>
        private void OnInitialLoad(object sender, RoutedEventArgs e)
        {
            // We need to do this, since these controls are dependent
            // on the Loaded Event.
            Loaded -= OnInitialLoad;

            // The presenter may not be attached yet when Loaded fires; in that case OnViewIsReady
            // is skipped for good, because this handler has already been removed.
            if (_presenter != null)
            {
                _presenter.OnViewIsReady();
            }

        }

        /// <summary>
        /// The window's clean-up (EstimateWriterWPF.CleanupExistingWriter): the estimate's dialog hub leaves this
        /// view (a view made again for the same estimate, ResetUI's, would otherwise answer every question twice),
        /// and the pages made so far are cleaned up.
        /// </summary>
        public override void CleanUpControl()
        {
            if (_dialogs != null)
            {
                _dialogs.CleanUp();
                _dialogs = null;
            }

            if (CleanUpView != null)
            {
                CleanUpView();
                CleanUpView = null;
            }

            base.CleanUpControl();
        }

        #endregion

        #region Event Handlers

        private void OnRequestNavigate(object sender, EstimateNavigationEventArgs e)
        {
            NavigateToDestination(e.EwDestination);
        }
         
        /// <summary>
        /// Pass the newly selected tab to the presenter.
        /// </summary>
        private void OnTabChanged(object sender, TabChangedEventArgs e)
        {
            _presenter.CurrentTabIdentifier = e.CurrentTab;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Get Messenger for the EstimateWriterView
        /// </summary>
        private MvvmLight.Messaging.Messenger Messenger
        {
            // A messenger is looked up per EstData, so messages sent here reach only listeners of
            // the same estimate. The lookup dereferences _presenter, so it must not be used before
            // the presenter is set.
            get { return EstimateMessenger.GetMessenger(_presenter.EstData); }
        }

        #region Navigation Shortcuts

        public TabStripCommandButton WorkOrderTabStripCommandButton { get; set; }
        public TabStripCommandButton PaymentTrackerTabStripCommandButton { get; set; }

        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Update completed tab button commands
        /// </summary>
        private void OnUpdateCompleteTabCommands()
        {
            // Disable if Contents online is open
            if (!_presenter.IsXactContentsOnline)
            {
                //  Verify status is complete. start button update process.
                WorkOrderTabStripCommandButton.State =
                    _presenter.ChangeStatusPresenter.WorkOrderIsVisible ? TabStripButtonState.Normal : TabStripButtonState.Hidden;
                // Setting State alone does not redraw the button; Update must follow each state
                // change.
                WorkOrderTabStripCommandButton.Update();
            }

            // Both command buttons must have been assigned before this runs, otherwise a
            // NullReferenceException is thrown.
            PaymentTrackerTabStripCommandButton.State =
                _presenter.ChangeStatusPresenter.PaymentTrackerIsVisible ? TabStripButtonState.Normal : TabStripButtonState.Hidden;
            PaymentTrackerTabStripCommandButton.Update();
        }

        /// <summary>
        /// Open the Request PL Transfer Dialog. Typically called by
        /// the price Level control in bottom of the EWD window.
        /// </summary>
        /// <param name="requestPLMessage">Request PL Message</param>
        private void RequestPL(RequestPLMessage requestPLMessage)
        {
            // The callback supplied with the message is passed on to the transfer view model so it
            // can be invoked when the price level request finishes.
            DataTransferConfigViewModel configVM =
                _presenter.GetRequestPLXferViewModel(requestPLMessage.Address,
                    requestPLMessage.Callback);

            DataTransferConfigView dialog = new DataTransferConfigView();
            dialog.Initialize(configVM);
            // The dialog is owned by the window named in the message, not by this view, so it
            // centres over and blocks whichever window asked for the price level.
            dialog.SetOwner(requestPLMessage.Owner);
            dialog.ShowDialog();
        }

        /// <summary>
        /// Open the InventoryExport Dialog.
        /// </summary>
        /// <param name="vm">Inventory Export VM</param>
        private void PresenterOnOpenInventoryExportView(InventoryExportViewModel vm)
        {
            InventoryExportView inventoryView = new InventoryExportView();

            inventoryView.Initialize(vm);
            inventoryView.SetOwner(this);
            inventoryView.ShowDialog();
        }

        /// <summary>
        /// Builds one radio button of a time-and-materials filter group. The button is checked only
        /// when its own filter equals the current one, so exactly one button in a group starts
        /// checked when all share the same currentFilter.
        /// </summary>
        private RadRibbonRadioButton CreateTimeAndMaterialsButton(string displayString, ICommand command, LabelFilters commandParameter,
            LabelFilters currentFilter)
        {
            RadRibbonRadioButton timeMaterialsButton = new RadRibbonRadioButton
            {
                Content = displayString,
                Command = command,
                CommandParameter = commandParameter,
                IsChecked = (commandParameter == currentFilter),
                Margin = new Thickness(2, 0, 2, 0),
                Padding = new Thickness(4),
                Width = Double.NaN
            };
            return timeMaterialsButton;
        }


        private void ReceiveInternetConnectionMessage(InternetConnectionMessage msg)
        {
            // The message can arrive on a background thread; the popup is touched only through the
            // dispatcher because WPF objects must be created and used on the UI thread.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                // The tooltip and popup are created once and reused. Later messages only replace
                // the popup's context, so only one connection popup is ever shown at a time.
                if (_internetConnectionTip == null)
                {
                    _internetConnectionPopup = new InternetConnectionPopup();
                    _internetConnectionTip = new TooltipWrapper
                                                 {
                                                     PlacementTarget = this,
                                                     ShowTime = TimeSpan.FromSeconds(3),
                                                     Content = _internetConnectionPopup
                                                 };
                }
                _internetConnectionPopup.SetContext(msg);
                // Shown above a point that is horizontally centred and 20 units up from the bottom
                // edge; for a 1000 x 600 view that point is (500, 580).
                _internetConnectionTip.Show(
                    System.Windows.Controls.Primitives.PlacementMode.Top,
                    new Point(ActualWidth/2, ActualHeight - 20d));
            }));
        }

        /// <summary>
        /// Public entry for keys forwarded from outside. Only the tab at index 2 (the sketch tab,
        /// per SelectedIndex) receives them, and only when no one has handled the key yet.
        /// </summary>
        public void HandleKeyDown(KeyEventArgs e)
        {
            if (e.Handled == false && _tabs != null)
            {
                if (_tabs.SelectedIndex == 2)
                {
                    // The sketch view exists only after its tab has been opened once, so keys
                    // arriving before then are dropped.
                    if (_sketchView != null)
                    {
                        _sketchView.HandleKeyDown(e);
                    }
                }

            }
        }

        #endregion

        #region Tab Creation

        /// <summary>
        /// Both previous-loss tabs show the PreviousLoss control. Only the view model differs:
        /// this one shows the Ixrerio data, the next one (a PreviousLossClaimSearch, so that the
        /// strip keeps it apart) the ISO claim search.
        /// </summary>
        private Control LazyInitPreviousLoss(TabStrip sender)
        {
            Control view = new PreviousLoss();
            sender.LazyInitPage(view, _presenter.PreviousLossViewModelIxrerio);
            // Each lazily created view is registered so CleanUpView can release it later. Every
            // LazyInit method follows this order: create the view, bind the presenter, register
            // cleanup.
            AttachControlCleanUpEvent(view);

            return view;
        }

        private Control LazyInitPreviousLossClaimSearch(TabStrip sender)
        {
            Control view = new PreviousLossClaimSearch();
            sender.LazyInitPage(view, _presenter.PreviousLossViewModelIso);
            AttachControlCleanUpEvent(view);

            return view;
        }


        /// <summary>
        /// Multicast delegate that collects the cleanup of every created tab view and every event
        /// unhook, so they can all be released in one call.
        /// </summary>
        private delegate void CleanUpDelegate();
        private CleanUpDelegate CleanUpView;
        private EstItemSearchBox _searchBox;
        private bool _initializing;

        /// <summary>
        /// A fresh search box model is built on every call; it shares the grouping model and quick
        /// entry presenter of the estimate items presenter rather than copying them.
        /// </summary>
        private EstItemSearchBoxViewModel OnGetModel()
        {
            return new EstItemSearchBoxViewModel(_presenter.EDPL)
                       {
                           GroupingControlModel = _presenter.EstimateViewPresenter.EstimateItemsGroupingControlModel,
                           QuickEntryPresenter = _presenter.EstimateViewPresenter.LinPadContainerItemPresenter.QuickEntryPresenter
                       };
        }

        private Control LazyInitClaimInfo(TabStrip sender)
        {
            Control view = new AdminInfoView();
            sender.LazyInitPage(view, _presenter.AdminInfoPresenter);
            AttachControlCleanUpEvent(view);

            return view;
        }

        private Control LazyInitCoverageLoss(TabStrip sender)
        {
            Control view = new CoverageLossView();
            sender.LazyInitPage(view, _presenter.CoverageLossPresenter);
            AttachControlCleanUpEvent(view);

            // The coverage/loss tab is selected when it is first created, so save-clear-focus is
            // switched on here as well as in EnterCoverageLossTab.
            _presenter.ShouldSaveClearFocus = true;

            return view;
        }

        private Control LazyInitParams(TabStrip sender)
        {
            Control view = new ParameterInformationView();
            sender.LazyInitPage(view, _presenter.ParameterInformationPresenter);
            AttachControlCleanUpEvent(view);

            return view;
        }

#if false // Nothing calls it, and its view stays out (058: PropertyInsightView).
        private Control LazyInitPropertyInsight(TabStrip sender)
        {
            Control view = new PropertyInsightView();
            sender.LazyInitPage(view, _presenter.PropertyInsightPresenter);
            AttachControlCleanUpEvent(view);

            return view;
        }
#endif

        private Control LazyInitLossRecap(TabStrip sender)
        {
            Control view = new LossRecapView();
            sender.LazyInitPage(view, _presenter.LossRecapPresenter);
            AttachControlCleanUpEvent(view);

            return view;
        }

        private Control LazyInitAssignReferral(TabStrip sender)
        {
            Control view = new AssignReferralView();
            sender.LazyInitPage(view, _presenter.AssignReferralPresenter);
            AttachControlCleanUpEvent(view);

            return view;
        }

        private Control LazyInitReportManagement(TabStrip sender)
        {
            var presenter = _presenter.ReportManagementPresenter;

            /* 
             * Bug 12294: In a newly created claim, the report management 
             * "Auto generate pinned loss recap" must default to ON. 
             * 
             * If initializing a new claim, clear the InitialLRPinned so it won't 
             * interfere.
             */
            if (_initializing || presenter.LossRecapPinned)
            {
                presenter.InitialLRPinned = null;
            }

            Control view = new ReportManagementView();
            sender.LazyInitPage(view, presenter);
            AttachControlCleanUpEvent(view);

            return view;
        }

        private Control LazyInitEstimateItems(TabStrip sender)
        {

            // The estimate items grid and the components and labor summary tabs all bind to the
            // same EstimateViewPresenter.
            Control view = new EstimateItemsView();
            sender.LazyInitPage(view, _presenter.EstimateViewPresenter);
            AttachControlCleanUpEvent(view);

            // Adding or editing items can change contents data, so the contents tab is marked to
            // reload on its next visit.
            _presenter.TellXactContentsToRefreshWhenNextVisited();

            var gridHost = view as EstimateItemsView;
            if (gridHost != null)
            {
                gridHost.RefSearchWindowClosing += OnRefSearchWindowClosing;
                // The unhook is queued on CleanUpView, so the grid's event does not keep this view
                // alive after cleanup.
                CleanUpView += () => gridHost.RefSearchWindowClosing -= OnRefSearchWindowClosing;
            }

            // Tag marker read by the tab strip: this view is hidden when its tab is left, never
            // removed, so the grid keeps its state.
            view.Tag = "DoNotRemove_HideOnly";

            return view;

        }
        private Control LazyInitActivityReport(TabStrip sender)
        {
            Control view = new ActivityDiaryView();
            sender.LazyInitPage(view, _presenter.ActivityDiaryPresenter);
            AttachControlCleanUpEvent(view);

            return view;
        }

        /// <summary>
        /// Re-raised for outside listeners whenever the estimate items grid or the sketch view
        /// reports that its reference search window is closing.
        /// </summary>
        public event EventHandler RefSearchWindowClosing;

        public void OnRefSearchWindowClosing(object sender, EventArgs e)
        {
            // The handler is copied to a local first so a concurrent unsubscribe cannot null it
            // between the check and the call.
            var handler = RefSearchWindowClosing;

            if (handler != null) handler(sender, e);
        }


        private Control LazyInitComponents(TabStrip sender)
        {
            Control view = new ComponentsTabView();
            sender.LazyInitPage(view, _presenter.EstimateViewPresenter);
            AttachControlCleanUpEvent(view);

            return view;
        }
        private Control LazyInitSupportingEvents(TabStrip sender)
        {

            Control view = new EstimateSupportingEventListView();
            sender.LazyInitPage(view, _presenter.EstimateViewPresenter.EstimateSupportingListPresenter);
            AttachControlCleanUpEvent(view);

            return view;

        }
        private Control LazyInitBSC(TabStrip sender)
        {

            Control view = new EstimateBaseServiceChargeList();
            sender.LazyInitPage(view, _presenter.EstimateViewPresenter.EstimateBaseServiceChargePresenter);
            AttachControlCleanUpEvent(view);

            return view;
        }
        private Control LazyInitLaborMinimums(TabStrip sender)
        {

            Control view = new LaborMinimumsView();
            sender.LazyInitPage(view, _presenter.EstimateViewPresenter.LaborMinimumsPresenter);
            AttachControlCleanUpEvent(view);

            return view;
        }
        private Control LazyInitLaborSummary(TabStrip sender)
        {

            Control view = new LaborSummaryListView();
            sender.LazyInitPage(view, _presenter.EstimateViewPresenter);
            AttachControlCleanUpEvent(view);

            return view;
        }

        #endregion

        #region Event Handler Methods
        /// <summary>
        /// Notify the Estimate Items presenter and Notes presenter that we are leaving the gridlist.
        /// </summary>
        private void OnLeaveEstimateItemsTab(object sender, EventArgs e)
        {
            // Notify the Estimate Items to compact title bars etc.
            _presenter.EstimateViewPresenter.DeactivateTab();
        }

        /// <summary>
        /// Notify Loss Recap presenter that We are leaving that tab.
        /// </summary>
        private void OnLeaveLossRecapTab(object sender, EventArgs e)
        {
            // Leave handlers receive the tab page button as sender, so the presenter is read from
            // its DataContext; refresh handlers receive the view itself.
            TabStripPageButton tab = sender as TabStripPageButton;

            if (tab != null)
            {
                LossRecapPresenter lrp = tab.DataContext as LossRecapPresenter;

                if (lrp != null)
                {
                    lrp.LeavingLossRecap();
                }
            }
        }

        /// <summary>
        /// Notify the Report Managment tab that we are leaving the loss recap tab
        /// </summary>
        private void OnLeaveReportManagement(object sender, EventArgs e)
        {
            // This is the leave handler of the report management tab, but it calls the loss recap
            // leave hook because report management shows the loss recap.
            _presenter.ReportManagementPresenter.OnLeavingLossRecap();
        }

        /// <summary>
        /// Pass Flag for estimate why we are leaving the page
        /// </summary>
        private void OnLeavbrimeRelTab(object sender, EventArgs e)
        {
            _presenter.SketchPresenter.OnLeavbrimeRelTab();
        }
        private void OnRefreshSketchTab(object sender, EventArgs e)
        {
            SketchWrapperView sketchWrapperView = sender as SketchWrapperView;
            if (sketchWrapperView != null)
            {
                // Refreshes the sketch's inner tab and not the wrapper. Contents is then flagged
                // to reload even when the sender is not a sketch wrapper.
                RefreshEstimateWriterTab(sketchWrapperView.GetSketchViewIEstimateWriterTab());
            }
            _presenter.TellXactContentsToRefreshWhenNextVisited();
        }

        /// <summary>
        /// Refresh the Loss Recap Tab
        /// </summary>
        private void OnRefreshLossRecapTab(object sender, EventArgs e)
        {
            LossRecapView lrpView = sender as LossRecapView;
            if (lrpView != null)
            {
                lrpView.Refresh();
            }
        }

        /// <summary>
        /// Refresh the Parameter Info tab
        /// </summary>
        private void OnRefreshParameterInfo(object sender, EventArgs e)
        {
            ParameterInformationView piView = sender as ParameterInformationView;
            ParameterInformationPresenter piPresenter = piView == null ? null : piView.DataContext as ParameterInformationPresenter;

            if (piPresenter != null)
            {
                piPresenter.OnEnteringParameterInfo();
            }
        }

        /// <summary>
        /// Leave Parameter Information handler. Passes event to presenter
        /// </summary>
        private void OnLeaveParameterInfo(object sender, EventArgs e)
        {
            TabStripPageButton tab = sender as TabStripPageButton;

            ParameterInformationPresenter piPresenter = tab == null ? null : tab.DataContext as ParameterInformationPresenter;

            if (piPresenter != null)
            {
                piPresenter.OnLeavingParameterInfo();
            }

        }
        /// <summary>
        /// Enter the property insight
        /// </summary>
        private void OnRefreshPropertyInsight(object sender, EventArgs e)
        {
            if ((_presenter != null) && (_presenter.EstData != null) && _presenter.EstData.SketchHost != null)
            {
                // Entering property insight puts the shared sketch host into PropertyInsight mode;
                // OnLeavePropertyInsight sets it back to Normal. Every reference along the way may
                // be null while the estimate loads.
                _presenter.EstData.SketchHost.SkMode = Sketch.Interface.SketchMode.PIMode;
            }

        }

        /// <summary>
        /// Leave Property Insight handler. Passes event to presenter
        /// </summary>
        private void OnLeavePropertyInsight(object sender, EventArgs e)
        {
            if ((_presenter != null) && (_presenter.PropertyInsightPresenter != null))
            {
                // The animation is stopped before the sketch mode is reset, and each step is
                // guarded separately, so one missing part does not stop the other.
                _presenter.PropertyInsightPresenter.StopAnimation();
            }

            // sketch should not be in property insight mode.
            if ((_presenter != null) && (_presenter.EstData != null) && _presenter.EstData.SketchHost != null)
            {
                _presenter.EstData.SketchHost.SkMode = Sketch.Interface.SketchMode.IXRERIO;
            }
        }

        /// <summary>
        /// Refresh the Report Management tab
        /// </summary>
        private void OnRefreshReportManagementTab(object sender, EventArgs e)
        {
            ReportManagementView rmView = sender as ReportManagementView;

            if (rmView != null)
            {
                ReportManagementPresenter rmPresenter = rmView.DataContext as ReportManagementPresenter;

                if (rmPresenter != null)
                {
                    var currentPresenter = rmPresenter.CurrentPresenter;

                    if (currentPresenter != null)
                    {
                        currentPresenter.Refresh();
                    }
                }

                // The loss recap is refreshed even when there is no presenter or current
                // sub-presenter.
                rmView.RefreshLossRecap();
            }
        }

        /// <summary>
        /// Refresh the components tab
        /// </summary>
        private void OnRefreshComponents(object sender, EventArgs e)
        {
            _presenter.RefreshComponents();
        }
        private void OnRefreshEstimateWriterTab(object sender, EventArgs e)
        {
            Control control = sender as Control;
            if (control != null)
            {
                // Senders whose DataContext does not implement IEstimateWriterTab are ignored;
                // contents is still flagged for refresh.
                RefreshEstimateWriterTab(control.DataContext as IEstimateWriterTab);
            }
            _presenter.TellXactContentsToRefreshWhenNextVisited();
        }

        private void OnLeaveEstimateSupportingEventListView(object sender, EventArgs e)
        {
            TabStripPageButton tab = sender as TabStripPageButton;
            if (tab != null)
            {
                var presenter = tab.DataContext as EstimateSupportingEventListPresenter;
                if (presenter != null)
                {
                    presenter.LeavingSupportingEvent();
                }
            }
        }

        private void OnRefreshEstimateSupportingEventListView(object sender, EventArgs e)
        {
            var view = sender as EstimateSupportingEventListView;
            if (view != null)
            {
                var presenter = view.DataContext as EstimateSupportingEventListPresenter;
                if (presenter != null)
                {
                    presenter.RefreshData();
                }
            }

        }


        #endregion

        #region Key Handling

        private void OnKeyUp(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Only KeyDown is forwarded to the presenter; OnKeyUp is an empty handler.
        /// </summary>
        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            _presenter.OnKeyUpDown(sender, e);
        }

        #endregion

        #region Event/Message Subscription handlers

        private void OnShowCollaborationDialog(CollaborationViewModel collaborationViewModel)
        {
            var view = new CollaborationView();
            view.SetOwnerControl(this);
            view.ShowDialog(collaborationViewModel);
        }

        private void OnChangeLanguage(CultureItem cultureItem)
        {
            // Update the spellcheck resource to point to the new spell check culture.
            DocumentSpellChecker dsc = (DocumentSpellChecker)Resources["SpellChecker"];
            if (dsc != null)
            {
                dsc.SpellCheckingCulture = cultureItem.CultureInfo;
            }
        }

        private void OnCollaborationProvideMissingClaimRepOrCompanyHeaderYesNoQuestion(Action<bool> onComplete)
        {
            // No default button is given, so the user has to choose Yes or No on purpose. Any
            // answer other than Yes, including closing the box, counts as false.
            MessageBoxNew.YesNoQuestion(this,
                                        _presenter.CompanyHeaderAndOrClaimRepHasNotBeenSelectedText,
                                        DefaultButton.None,
                                        (result, model) =>
                                        {
                                            bool answeredYes = result == Result.Yes;
                                            onComplete.RunAction(answeredYes);
                                        });
        }

        private void OnYesNoQuestionWithDefaultResult(string question, Result defaultResult, Action<bool> onComplete)
        {
            MessageBoxNew.YesNoQuestion(this,
                                        question,
                                        defaultResult == Result.Yes ? DefaultButton.Button1 : DefaultButton.No,
                                        (result, model) =>
                                        {
                                            bool answeredYes = result == Result.Yes;
                                            onComplete.RunAction(answeredYes);
                                        });
        }

        private void OnShowPLSelection(Ixrerio.MP.Proj.ViewModel.SelectPLViewModel viewModel)
        {
            SelectPLView view = new SelectPLView();
            view.Initialize(viewModel);
            view.SetOwnerControl(this);
            view.ShowDialog();
        }

        private void OnShowError(string error)
        {
            MessageBoxNew.SeriousError(this, error, (result, model) => { });
        }

        private void OnUpdateTabStrip()
        {
            if (_tabs != null)
            {
                _tabs.RegenerateBackstageView();
            }
        }

        private void PriceListChangerMessageReceived(PriceListChangerMessage msg)
        {
            if (_presenter != null)
            {
                // The busy indicator stays on for as long as the price list is loading.
                _presenter.IsBusy = msg.LoadingPriceList;
            }
        }

        /// <summary>
        /// Centralized mechanism to call refresh of tabs.
        /// </summary>
        /// <param name="tab">WHich tab was selected.</param>
        private void RefreshEstimateWriterTab(IEstimateWriterTab tab)
        {
            if (tab != null)
            {
                tab.Refresh();
            }
        }

        private void RefreshBSC(object sender, EventArgs eventArs)
        {
            EstimateBaseServiceChargeList eBscList = sender as EstimateBaseServiceChargeList;
            if (eBscList != null)
            {
                eBscList.RefreshBSC();
            }
        }

        #region CoverageLoss
        private void LeaveCoverageLossTab(object sender, EventArgs eventArgs)
        {
            // Save-clear-focus is on only while the coverage/loss tab is active.
            _presenter.ShouldSaveClearFocus = false;
        }

        private void EnterCoverageLossTab(object sender, EventArgs eventArgs)
        {
            // we should be selecting tab being saved.
            _presenter.ShouldSaveClearFocus = true;

            _presenter.CoverageLossPresenter.Refresh();

        }
        #endregion

        private void RefreshLaborMinimums(object sender, EventArgs eventArgs)
        {
            LaborMinimumsView eLabMin = sender as LaborMinimumsView;
            if (eLabMin != null)
            {
                eLabMin.UpdateLaborMinimums();
            }
        }

        private void LeaveLaborMinimums(object sender, EventArgs eventArgs)
        {
            TabStripPageButton tabPageButton = sender as TabStripPageButton;
            if (tabPageButton != null)
            {
                LaborMinimumsPresenter pres = tabPageButton.DataContext as LaborMinimumsPresenter;
                if (pres != null)
                {
                    pres.LeavingLaborMinimumsTab();
                }
            }
        }

        private void RefreshLaborSummary(object sender, EventArgs args)
        {
            // Raises a property change for LaborSummaryCollection so its binding reloads; the data
            // is not rebuilt here.
            _presenter.EstimateViewPresenter.OnChange(() => _presenter.EstimateViewPresenter.LaborSummaryCollection);
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Used to navigate to Sketch Tab where there are merge conflicts
        /// </summary>
        public void SelectSketchToolTab()
        {
            NavigateToDestination(EWDestination.Sketch);
        }

        public void SaveLayoutAsync(Action<bool> onComplete)
        {
            var tabStrip = _tabs;

            // Tab layouts are written into the UI document before it is saved, otherwise the saved
            // document would contain the previous layout.
            if (tabStrip != null)
                tabStrip.SaveLayouts(_presenter.EstimateUIDoc);

            _presenter.SaveEstimateUIDocAsync(onComplete);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Attach a control to the event raised by Clean Up view.
        /// </summary>
        /// <param name="control">Control to attach</param>
        private void AttachControlCleanUpEvent(Control control)
        {
            ControlBase cleanup = control as ControlBase;
            // Controls that do not derive from ControlBase have no cleanup and are skipped.
            if (cleanup != null)
            {
                // Register the cleanup delegate to the local handler.
                CleanUpView += cleanup.CleanUpControl;
            }
        }

        private SketchWrapperView _sketchView;
        private EstimateDialogsView _dialogs;

        private Control LoadSketch(TabStrip sender)
        {
            // Create the Sketch View & GIVE IT THE TOOLBAR FOR QUICK ACCESS
            _sketchView = new SketchWrapperView();

            // The sketch binds to the main presenter, not to a tab presenter. The quick access bar
            // can only be handed over after the page has been initialised.
            sender.LazyInitPage(_sketchView, _presenter);

            _sketchView.GivbrimeRelQuickAccessPannel(_tabs.TabSpecificQuickAccessToolBar);
            RefreshEstimateWriterTab(_sketchView.GetSketchViewIEstimateWriterTab());
            _presenter.TellXactContentsToRefreshWhenNextVisited();

            #region Hook up events

            // This subscription is not added to CleanUpView, unlike the one for the estimate items
            // grid.
            _sketchView.RefSearchWindowClosing += OnRefSearchWindowClosing;
            #endregion

            return _sketchView;
        }

        private Control LoadComplete(TabStrip sender)
        {
            Control view = new ChangeStatusView();

            // Here cleanup is registered before the page is bound, unlike the other tabs.
            // Change-status links are refreshed once the presenter is attached.
            AttachControlCleanUpEvent(view);

            // The page's presenter shows or hides the tab's work-order and payment-tracker commands.
            _presenter.ChangeStatusPresenter.UpdateCompleteTabCommands = OnUpdateCompleteTabCommands;
            sender.LazyInitPage(view, _presenter.ChangeStatusPresenter);
            _presenter.RefreshChangeStatusLinks();

            return view;
        }
        private void OnAdminInfoLeave(object sender, System.EventArgs e)
        {
            // Postal changes must be handled before the state-changed handler runs, so the second
            // call is passed in as the continuation of the first.
            _presenter.DealWithPostalChangesAsync(
                () => _presenter.StateChangedHandlerAsync(null));
        }
        private void ResetSketchTabRelay(string tab)
        {
            // These relays use _sketchView and assume the sketch tab has already been created.
            _sketchView.ResetSketchTab(tab);
        }

        private void SketchQuickAccessRelay(Panel tb)
        {
            _sketchView.SetupSketchQuickAccessBar(tb);
        }

        private void GetDefaultQuickAccess(Panel quickAccessPanel)
        {
            quickAccessPanel.Children.Add(CreateQuickAccessButton(
                _presenter.InspectCommand, GetCoreResourceImage("_16.Inspect.png"), RS.INSPECT));

            quickAccessPanel.Children.Add(CreateQuickAccessButton(
                _presenter.ImagesCommand, GetCoreResourceImage("_16.Images.png"), RS.PRINT_UI_IMAGES));

            quickAccessPanel.Children.Add(CreateQuickAccessButton(
                _presenter.SaveCommand, GetCoreResourceImage("_16.SaveT.png"), RS.XC_SAVE));
        }

        private ImageSource GetCoreResourceImage(string resourceName)
        {
            return XImage.GetBitmapImageFromByteArray(Core.Data.Res.RC.GetImageResource(resourceName));
        }
        private static ImageSource LoadImageResource(string uri)
        {
            var bitmap = new BitmapImage();

            bitmap.BeginInit();
            bitmap.UriSource = new Uri(uri, UriKind.Relative);
            bitmap.EndInit();

            return bitmap;
        }


        /// <summary>
        /// The transparent background lets the button blend into the toolbar it is placed in.
        /// </summary>
        private Control CreateQuickAccessButton(ICommand command, ImageSource image, string toolTip)
        {
            RadRibbonButton button = new RadRibbonButton();
            ToolTipService.SetToolTip(button, toolTip);
            button.SmallImage = image;
            button.Command = command;
            button.Background = new SolidColorBrush(Colors.Transparent);

            return button;
        }

        /// <summary>
        /// Show OpenFile Dialog
        /// </summary>
        /// <param name="args">FileDialogArgs</param>
        /// <param name="Callback">Action to call</param>
        private static void ShowOpenFileDialog([NotNull] FileDialogArgs args, [NotNull]Action<FileDialogArgs> Callback)
        {

            OpenFileDialog dlg = new OpenFileDialog
                                     {
                                         Title = args.DialogTitle,
                                         CheckFileExists = true
                                     };

            dlg.Filter = args.Filter;
            dlg.FilterIndex = 1;
            dlg.Multiselect = false;

            bool? dialogResult = dlg.ShowDialog();

            // Clear out any previously selected file(s)
            args.FileInfos.Clear();

            if (dialogResult == true)
            {
                args.FileInfos.Add(new FileInfo(dlg.FileName));
            }

            // Either Result =  true/false we still need to call back. So no condition statement.
            Callback(args);

        }

        public void OnShowRoomMapping([NotNull] RoomMappingViewModel viewModel, Action onWindowClose)
        {
            RoomMappingView view = new RoomMappingView();
            view.SetOwnerControl(this);
            view.Initialize(viewModel);
            view.OnWindowClose = onWindowClose;
            view.ShowDialog();
        }
        public void DisplayDataAboutFutureChanges(object data)
        {
            // ChangeData is null unless data is a Dictionary of string to string.
            FutureChangesViewModel vm = new FutureChangesViewModel
                                            {
                                                ChangeData = data as Dictionary<string, string>
                                            };
            UIWindowBase window = new UIWindowBase
                                      {
                                          Title = RS.ABOUT_FUTURE_VERSIONS_OF_JALTEREL,
                                          CanMaximize = true,
                                          CanMinimize = true,
                                          Content = vm,
                                          MinWidth = 400,
                                          MinHeight = 200
                                      };

            window.SetOwnerControl(this);

            // OK closes the window. The dictionary is merged in so the content view model can find
            // its data template.
            vm.OKEvent += window.Close;

            ResourceDictionary dictionary = Application.LoadComponent(new Uri("/Ixrerio.UI.EW;component/ResourceDictionary.xaml", UriKind.Relative)) as ResourceDictionary;
            window.Resources.MergedDictionaries.Add(dictionary);

            // Modeless: the window does not block the estimate.
            window.Show();
        }
        public void OnOpenInspectionWriter([NotNull] InspectionWriterPresenter presenter)
        {
#if false // 149 leaves InspectionWriterView out (written against another version's inspection pages).
            InspectionWriterView view = new InspectionWriterView();
            view.SetOwnerControl(this);
            // The Closed handler refreshes the pages and then releases the view and presenter. It
            // removes itself, so the view holds no reference back to this control.
            view.Closed += OnInspectionWriterClosed;
            view.ShowDialog(presenter);
#endif
        }

#if false // 149 leaves InspectionWriterView out (written against another version's inspection pages); only its opener (above, #if false) hooks this.
        private void OnInspectionWriterClosed(object sender, EventArgs eventArgs)
        {
            InspectionWriterView view = sender as InspectionWriterView;

            if (view != null)
            {
                InspectionWriterPresenter presenter = _presenter.InspectionWriterPresenter;
                if (presenter != null && presenter.DataWasChanged)
                {
                    // Pages are reloaded only when the inspection actually changed data.
                    _tabs.RefreshPages();
                }

                view.Closed -= OnInspectionWriterClosed;
                view.CleanUpView();

                if (presenter != null)
                {
                    // Cleanup is called before the presenter drops its reference, because after
                    // that the inspection presenter can no longer be reached through _presenter.
                    presenter.Cleanup();

                    _presenter.DropReferencesToInspectionWriterPresenter();
                }

            }
        }
#endif

        private void ShowReferralView()
        {
            ReferralAssignmentView raView = new ReferralAssignmentView();
            raView.Initialize(_presenter.CreateReferralPresenter());
            raView.SetOwnerControl(this);
            raView.Show();
        }
        private void UpdatbrimeRelViewWindows([NotNull] SketchPresenter presenter)
        {
            _sketchView.UpdatbrimeRelViewWindows(presenter);
        }
        /// <summary>
        /// Show information dialog with no parent specified.
        /// </summary>
        /// <param name="info">Class instance that will provide the informative message.</param>
        private static void ShowInfoNoParent([NotNull]string info)
        {
            MessageBoxNew.InfoNoParent(info);
        }
        private void OpenRequestForm([NotNull] RequestFormPresenter requestFormPresenter)
        {
            RequestFormView requestFormView = new RequestFormView();
            requestFormView.Initialize(requestFormPresenter);
            requestFormView.SetOwnerControl(this);
            requestFormView.ShowDialog();
        }
        private void OnShowLanneraSubmit([NotNull]LanneraSubmitViewModel viewModel)
        {
            LanneraSubmitView lanneraView = new LanneraSubmitView();
            lanneraView.SetOwnerControl(this);
            lanneraView.Initialize(viewModel);
            lanneraView.ShowDialog();
        }
        private static void OpenScenarioSL(ScenarioSLPresenter pres)
        {
            ScenarioSLView view = new ScenarioSLView();
            view.Initialize(pres);
            view.ShowDialog();
        }
        #region OpenCovLimits
        /// <summary>
        /// We need this method so we can "properly" retrieve the updated estimate status Bug 10652.
        /// </summary>
        private void UpdateToolbarAfterEstimateStatusChanged()
        {
            if (_presenter != null)
            {
                _presenter.SketchPresenter.EstimateStatusChanged();
            }
        }

        private void OpenCovLimits(CoverageLimitsPresenter pres)
        {
            CoverageLimitsView view = new CoverageLimitsView();
            view.Initialize(pres);
            view.SetOwnerControl(this);
            view.ShowDialog();
        }
        #endregion
        private void ShowProgressFormView(ProgressFormPresenter presenter)
        {
            ProgressFormView ptDialog = new ProgressFormView();
            ptDialog.Initialize(presenter);
            ptDialog.SetOwnerControl(this);
            // Shown without a window frame and modeless, so the caller keeps running while
            // progress is reported.
            ptDialog.WindowStyle = WindowStyle.None;
            ptDialog.Show();
        }

        #region Focus

        private void SendFocusToGotoItem()
        {
            // Contents online has no go-to box.
            _searchBox?.Focus();
        }

        private void ClearFocus()
        {
            // This is a dirty way of getting out of the Gridlist. By clicking on this control. 
            Focus();
        }
        #endregion

        private void OnShowMaxLimits(MaximumLimitsViewModel vm)
        {
            MaximumLimitsView view = new MaximumLimitsView();
            view.Initialize(vm);
            view.SetOwnerControl(this);
            view.ShowDialog();
        }
        private void ShowPrint(EstData estData, string reportName)
        {
            // The report is produced as a PDF in the current UI culture, with this view's Win32
            // window as the owner.
            PrintLibUI.GenerateReport(estData, reportName, null, true, false, PrintFormat.PDF, Win32Window, null, false,
                System.Threading.Thread.CurrentThread.CurrentUICulture.ToString(), null);
        }
        private static void OnJobViewCommunicate([NotNull]EstData estData)
        {
            // WinForms dialogs are disposed with using blocks once ShowDialog returns.
            using (JobViewExportForm jvForm = new JobViewExportForm())
            {
                jvForm.Initialize(estData);
                jvForm.ShowDialog();
            }
        }

        private static void OnMicrosoftProjectCommunicate([NotNull]EstData estData)
        {
            //the dialog will determine whether to use the 
            //standard export format(which uses Core Fields) or
            //one is found within the feature keys
            System.Windows.Forms.DialogResult dr;//first show an OLE dialog to allow the user to decide what to export
            // The project export runs only when the selection form returns OK; the first form is
            // disposed before the second is opened.
            using (ProjectViewForm pvDialog = new ProjectViewForm())
            {
                pvDialog.Initialize(estData, false);
                dr = pvDialog.ShowDialog();
            }
            //export the file, showing the confirm dialog only if DR1 is true
            if (dr == System.Windows.Forms.DialogResult.OK)
            {
                using (MSProjectForm msDialog = new MSProjectForm())
                {
                    msDialog.Initialize(estData);
                    msDialog.ShowDialog();
                }
            }

        }
        private static void OnQuickBooksCommunicate([NotNull]EstData estData, bool dontShowWarning)
        {
            using (QBExportForm qbDialog = new QBExportForm())
            {
                qbDialog.Initialize(estData);
                qbDialog.DontShowMapWarningAgain = dontShowWarning;
                qbDialog.ShowDialog();
            }
        }

        private void OnShowExportXml(ExportXmlPresenter presenter)
        {
            ExportXmlView view = new ExportXmlView();
            view.Initialize(presenter);
            view.SetOwnerControl(this);
            view.ShowDialog();
        }

        public void NavigateToDestination(EWDestination ewDestination)
        {
            // Each destination either runs a command or selects a page and sub-page by their
            // resource names. Any value without a case throws, and None does nothing.
            switch (ewDestination)
            {
                case EWDestination.QuickBooks:
                    _presenter.QuickBooksCommunicate();
                    break;
                case EWDestination.Sketch:
                case EWDestination.SketchGrid:
                    NavigateChild(RS.SKETCH, RS.MENU_TOOLS, ewDestination);
                    break;

                case EWDestination.EstItems:
#if false // 078's EWDestination has one destination for the items list (EstItems, above).
                case EWDestination.ListGrid:
#endif
                case EWDestination.Summary:
                    NavigateChild(RS.PROJ_UI_NAVIGATOR_EST_ITEMS, RS.EWD2_GRID_LIST_ITEMS, ewDestination);
                    break;

                case EWDestination.Components:
                case EWDestination.MergeComponents:
                    NavigateChild(RS.PROJ_UI_NAVIGATOR_EST_ITEMS, RS.EWD2_GRID_LIST_COMP, ewDestination);
                    break;

                case EWDestination.SupportingEvents:
                    NavigateChild(RS.PROJ_UI_NAVIGATOR_EST_ITEMS, RS.EWD2_GRID_LIST_SUPP_EVENTS, ewDestination);
                    break;

                case EWDestination.BaseServiceCharge:
                case EWDestination.LaborCostsMaterials:
                    NavigateChild(RS.PROJ_UI_NAVIGATOR_EST_ITEMS, RS.EWD2_GRID_LIST_BSC, ewDestination);
                    break;

                case EWDestination.LaborSummary:
                    NavigateChild(RS.PROJ_UI_NAVIGATOR_EST_ITEMS, RS.EWD2_GRID_LIST_LAB_SUM, ewDestination);
                    break;

                case EWDestination.LaborMinimums:
                    NavigateChild(RS.PROJ_UI_NAVIGATOR_EST_ITEMS, RS.EWD2_GRID_LABOR_MINIMUMS, ewDestination);
                    break;

                case EWDestination.MarginAndMarkup:
                    NavigateChild(RS.PROJ_UI_NAVIGATOR_EST_ITEMS, RS.EWD2_GRID_LIST_MARKUP, ewDestination);
                    break;

                case EWDestination.Inventory:
                    NavigateChild(RS.XACTCONTENTS, RS.INVENTORY, ewDestination);
                    break;

                case EWDestination.Pricing:
                    NavigateChild(RS.XACTCONTENTS, RS.PRICING, ewDestination);
                    break;

                case EWDestination.Interview:
                    NavigateChild(RS.XACTCONTENTS, RS.INTERVIEW, ewDestination);
                    break;

                case EWDestination.CatSelReview:
                    NavigateChild(RS.XACTCONTENTS, RS.CAT_SEL_REVIEW, ewDestination);
                    break;

                case EWDestination.ReportManagement:
                    NavigateChild(RS.CLAIM_INFO, RS.REPORT_MANAGEMENT, ewDestination);
                    break;

                case EWDestination.Admin:
                case EWDestination.InsuredInformation:
                    {
                        // The sub-page depends on whether the client contact tab is available:
                        // client info when it is, insured info when it is not.
                        string subPage = _presenter.IsAvailable(AvailableEnum.ClientInfoInsteadOfInsuredInfo)
                                             ? RS.CLIENT_INFO
                                             : RS.INSURED_INFO;

                        NavigateChild(RS.CLAIM_INFO, subPage, ewDestination);
                        break;
                    }

                case EWDestination.Params:
                case EWDestination.CompanyHeader:
                    NavigateChild(RS.CLAIM_INFO, RS.PROJ_UI_NAVIGATOR_PARAM, ewDestination);
                    break;

                case EWDestination.CoverageLoss:
                    NavigateChild(RS.CLAIM_INFO, Shared.Res.RS.COVERAGE_LOSS, ewDestination);
                    break;

                case EWDestination.ProjectParameterInformation:
                    NavigateChild(RS.CLAIM_INFO, RS.PROJ_UI_NAVIGATOR_PARAM, ewDestination);
                    break;

                case EWDestination.LossRecap:
                    NavigateChild(RS.CLAIM_INFO, RS.LOSS_RECAP, ewDestination);
                    break;

                case EWDestination.AssignmentReferral:
                case EWDestination.NgageSchedule:
                    NavigateChild(RS.CLAIM_INFO, RS.ASSIGNMENT_REFERRAL, ewDestination);
                    break;

                case EWDestination.XCActivityDiary:
                case EWDestination.Activity:
                case EWDestination.XactContentsActivityReport:
                    NavigateChild(RS.CLAIM_INFO, RS.ACTIVITY_DIARY, ewDestination);
                    break;

                case EWDestination.Complete:
                case EWDestination.CompleteTransfer:
                case EWDestination.CompleteEmail:
                case EWDestination.CompleteFax:
                case EWDestination.CompletePrint:
                // The complete page (149's ChangeStatusView) runs these three as its own commands.
                case EWDestination.PaymentTracker:
                case EWDestination.UWChecklist:
                case EWDestination.WorkOrder:
                case EWDestination.ChangeStatus:
                    // Complete pages have no sub-page; the child view works out the complete
                    // action from the destination.
                    NavigateChild(RS.COMPLETE_NO_ELIPSIS, string.Empty, ewDestination);
                    break;

                case EWDestination.JobView:
                    _presenter.JobViewCommunicate();
                    break;

                case EWDestination.Print:
                    _presenter.PrintCommand.Execute(null);
                    break;

                case EWDestination.Options:
                    // The constant is passed instead of the parameter; in this case the two hold
                    // the same value.
                    NavigateChild(RS.PROJECT, RS.OPTIONS, EWDestination.Options);
                    break;

                default:
                    throw new ArgumentOutOfRangeException("ewDestination", "Enumeration must be a valid value for EWDestination Enumerations");

                case EWDestination.None:
                // Opened from the docking command (041) or an XactNet transfer (089): no place in the estimate.
                case EWDestination.Docking:
                case EWDestination.Xactnet:
                // Ctrl+E, Ctrl+O and Ctrl+L: no page of this window shows the change log or the comments for the
                // insured, and the property insight's page (LazyInitPropertyInsight) is not in the strip yet.
                case EWDestination.EstimateChangeLog:
                case EWDestination.CommentsForInsured:
                case EWDestination.PropertyInsight:
                    // Do Nothing
                    break;
            }
        }

        /// <summary>
        /// Returns false only when the selected child asks to keep the quick access popup open. If
        /// no EstimateChild matches, navigation still selects the page and returns true.
        /// </summary>
        private bool NavigateChild(string page, string subpage, EWDestination destination)
        {
            bool canDismissPopup = true;

            EstimateChild child = _tabs.SelectPageByName(page, subpage) as EstimateChild;

            if (child != null)
            {
                canDismissPopup = child.NavigateToDestination(destination);
            }

            // Force refresh of the tabstrip.
            _tabs.InvalidateArrange();

            // Return whether or not we can Dismiss the popup quick access menu.
            return canDismissPopup;
        }

        private void OpenMasterBuilder()
        {
        }

        private void OpenProjectViewForm()
        {
        }

        private void OpenJobViewExportForm()
        {
            using (JobViewExportForm jvForm = new JobViewExportForm())
            {
                jvForm.Initialize(_presenter.EstData);
                jvForm.ShowDialog();
            }
        }

        private void OpenQuickBooks()
        {
            ThirdPartyDoc tpd = _presenter.EstData.Xm8State.ThirdParty;
            // The flag is read before the form opens, so a change made during the form's first
            // load is not taken as the user's choice.
            bool dontShowWarning = tpd.QBDontShowMappingWarning;//first load can lead to unsafe changes, so save the setting

            //second form - show the export selection\mapping form
            using (QBExportForm qbDialog = new QBExportForm())
            {
                qbDialog.Initialize(_presenter.EstData, tpd.QBCompany);
                qbDialog.DontShowMapWarningAgain = dontShowWarning;
                qbDialog.ShowDialog();

                //save whether or not to show the warning again
                if (dontShowWarning == false && qbDialog.DontShowMapWarningAgain)
                {
                    tpd.QBDontShowMappingWarning = true;
                    //the feature key should be stored to the estimate when it is saved
                }
            }
        }

        #region Get Default Tab Index's
        private int? GetDefaultClaimInfoSubTabIndex()
        {
            int subTabIndex = -1;
            // Looks up the last active window in the claim info sub-tab list. An unknown id, or a
            // list that was never built, falls back to index 0, so null is never returned.
            if (_claimInfoSubTabs != null)
            {
                //what is the current map index of the tab that is currently selected?
                WindowID id = (WindowID)_presenter.EstimateUIDoc.LastActiveWin;
                subTabIndex = _claimInfoSubTabs.IndexOf(id);
            }
            //if it doesn't exist in the list, just return the first tab's index
            return subTabIndex >= 0 ? subTabIndex : 0;
        }

        private void SetDefaultClaimInfoSubTabIndex(int subTabIndex)
        {
            // Negative indexes are not rejected here; a negative value would throw when the list
            // is indexed.
            if (_claimInfoSubTabs != null && subTabIndex < _claimInfoSubTabs.Count)
            {
                _presenter.EstimateUIDoc.LastActiveWin = (int)_claimInfoSubTabs[subTabIndex];
            }
        }

        private int? GetDefaultEstimateItemsSubTabIndex()
        {
            int subTabIndex = -1;
            if (_estItemsSubTabs != null)
            {
                //what is the current map index of the tab that is currently selected?
                SummaryMatrixStateDoc.ViewState id = _presenter.EstimateUIDoc.SummaryMatrixStateDoc.CurrentViewEnum;
                subTabIndex = _estItemsSubTabs.IndexOf(id);
            }
            //if it doesn't exist in the list, just return the first tab's index
            return subTabIndex >= 0 ? subTabIndex : 0;
        }

        private void SetDefaultEstimateItemsSubTabIndex(int subTabIndex)
        {
            if (_estItemsSubTabs != null && subTabIndex < _estItemsSubTabs.Count)
            {
                _presenter.EstimateUIDoc.SummaryMatrixStateDoc.CurrentViewEnum = _estItemsSubTabs[subTabIndex];
            }
        }

        //the values returned must be the index for cov loss and the mr
        private class DestinationIndex
        {
            /// <summary>
            /// Holds a tab index and a sub-tab index together as one pair.
            /// </summary>
            public DestinationIndex(int i, int s)
            {
                this.Index = i;
                this.SubIndex = s;
            }

            public int Index { get; set; }
            public int SubIndex { get; set; }
        }
        #endregion
        #endregion
    }
}
