/*
 * Drives an estimate's contents tab. It lazily builds and wires child view models and presenters
 * (inventory grid, pricing, interview, item search, category selection review, grouping control),
 * all over one shared EDPL and the EstData it holds. Toolbar commands are created once, their
 * enabled state is recomputed by EnableOrDisableCommands, and their dialogs are shown through
 * Action delegates that the view assigns. Grid reloads go through RefreshInventoryList, which runs
 * only while _canRefresh is set (FinishRefresh sets it, DeactivateTab clears it); otherwise
 * _inventoryNeedsRefresh records the pending work. Message and UIExchange subscriptions made in
 * the constructor are removed in CleanUp, which also releases every child that was created.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using GalaSoft.MvvmLight.Messaging;
using Core.Data;
using Core.MP.Model;
using Core.Sys;
using Core.Sys.MVVM;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Search;
using Ixrerio.Busi.Search.Interfaces;
using Ixrerio.Busi.Search.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Model.Jewelry;
using Ixrerio.MP.EWD.Model.Search;
using Ixrerio.MP.EWD.Model.XactContents;
using Ixrerio.MP.EWD.Model.XactContents.CatSelReview;
using Ixrerio.MP.EWD.Model.XactContents.Messages;
using Ixrerio.MP.EWD.Model.XactContents.Search;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.MP.EWD.Presenter.Jewelry;
using Ixrerio.MP.EWD.Presenter.Macro;
using Ixrerio.MP.EWD.Presenter.XactContents.CatSelReview;
using Ixrerio.MP.EWD.ViewModel.Search;
using Ixrerio.MP.EWD.ViewModel.XactContents.Search;
using Ixrerio.MP.GlobalChanges.Presenter;
using Ixrerio.MP.Global;
using Ixrerio.Busi;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.EWD.Model.Messages;
using SearchData = Ixrerio.Busi.Search.SearchData;

namespace Ixrerio.MP.EWD.ViewModel.XactContents
{
    /// <summary>
    /// Contains data associated with the Xact Contents
    /// </summary>
    public class XactContentsViewModel : ViewModelBase<ViewModelBaseEventArgs>, IEstimateWriterTab,IBusyIndicator
    {
        #region Action

        /// <summary>
        /// event for collaboration dialog
        /// </summary>
        public event Action ShowCollaborationDialog;


        /// <summary>
        /// Dispatches ReferenceSearch use case
        /// </summary>
        public Action<SearchReferenceListControlViewModel> PresentReferenceSearch;

        /// <summary>
        /// Present Distribute Claim View
        /// </summary>
        public Action<DistributeClaimViewModel> PresentDistributeClaim;

        /// <summary>
        /// Present Claim Dashboard View
        /// </summary>
        public Action<DistributeClaimViewModel> PresentClaimDashboard;

        /// <summary>
        /// Macro Action for save
        /// </summary>
        public Action<MacroSavePresenter> OnMacroSave;
        /// <summary>
        /// Macro Action for retrieve
        /// </summary>
        public Action<MacroSLDialogPresenter> OnMacroRetrieve;

        /// <summary>
        /// Set by the view; the MacroHelper's ShowLinDupView callback forwards to it through
        /// ExecuteOnUIThread, so it runs on the dispatcher thread.
        /// </summary>
        public Action<LinDupPresenter> ShowLinDupView;

        /// <summary>
        /// Set by the view. MacroHelper forwards to it on the UI thread, and OnShowDuplicateChecker
        /// attaches its current value to a duplicate dialog for one call.
        /// </summary>
        public Action<PLAskUserPresenter> OnShowPlAskUser;

        /// <summary>
        /// Set by the view; MacroHelper forwards its variation list requests here through
        /// ExecuteOnUIThread.
        /// </summary>
        public Action<VariationSLPresenter> ShowVariationSL;

        #endregion

        #region fields

        /// <summary>
        /// The current state of the interface.
        /// </summary>
        private bool _isReadOnly;

        /// <summary>
        /// The base collection of category lists
        /// </summary>
        [NotNull]
        private readonly BatchObservableCollection<CategoryInfo> CategoryCollection = new BatchObservableCollection<CategoryInfo>();
        /// <summary>
        /// Backing field for CatSelModel, created on the first read of that property from
        /// EstDataPriceList.
        /// </summary>
        private CatSelReviewModel _catSelModel;
        /// <summary>
        /// Last grouping name returned by CurrentGroupingDisplay. UpdateGrouping and
        /// OnAfterGroupingSelectionChanged compare it with a freshly computed name and raise a
        /// change notification only when the two differ.
        /// </summary>
        private string _currentGroupingDisplay;
        /// <summary>
        /// While false, a grouping selection change hides the grouping control (see
        /// GroupingPresenterSelectionChanged). The presenter hooks set it true during adds and
        /// modifier-key or multiple selections.
        /// </summary>
        private bool _keepGroupingOpen;
        /// <summary>
        /// Bound visibility of the grouping control; GroupingPresenterSelectionChanged clears it
        /// unless KeepGroupingOpen is true.
        /// </summary>
        private bool _isGroupingShowing;
        /// <summary>
        /// Created on the first read of GroupingControlPresenter; CleanUp detaches its handlers and
        /// sets it back to null.
        /// </summary>
        private GroupingControlPresenter _groupingPresenter;
        /// <summary>
        /// Shared line item state passed to the grid and the grouping model. Its GroupMarks holds a
        /// copy of the estimate's marks as of the last grid refresh and is compared against the
        /// live marks to detect selection changes.
        /// </summary>
        private LineItemData _lineItemData;
        /// <summary>
        /// Stays null until InventoryGridViewModel is first read. Methods that must not force the
        /// grid into existence test this field instead of the property.
        /// </summary>
        [CanBeNull]
        private InventoryGridViewModel _inventoryGridViewModel;
        /// <summary>
        /// Cached provider, returned by PlSuggest only while predictive text is enabled. The cache
        /// survives while suggestions are disabled.
        /// </summary>
        [CanBeNull]
        private IPlAutoSuggest _plSuggest;
        /// <summary>
        /// Cached MILSuggest instance, handed out by the MILSuggest property only while predictive
        /// text is enabled.
        /// </summary>
        [CanBeNull]
        private MILSuggest _milSuggest;
        /// <summary>
        /// Backing field for MacroHelper, built on first use with callbacks into this view model.
        /// </summary>
        private MacroHelper _macroHelper;

        #region ViewActionHolders
        /// <summary>
        /// Boolean to indicate when there are changes that need to be shown in the grid
        /// </summary>
        private bool _inventoryNeedsRefresh;
        /// <summary>
        /// True if the model calls refresh on the viewmodel
        /// </summary>
        private bool _canRefresh;
        /// <summary>
        /// Dispatches the tag dialog
        /// </summary>
        public Action<TagPaneDialogPresenter> PresentTagDialog;
        /// <summary>
        /// Dispatches EmailVendorItemView
        /// </summary>
        public Action<EmailVendorItemsDialogPresenter> PresentEmailVendorItems;
        /// <summary>
        /// Dispatches WarningMessage
        /// </summary>
        public Action<string, MessageBoxModel.MessageBoxDialogClosed> ShowWarning; /* string = Warning message */
        /// <summary>
        /// Dispatches use case for Jewelry referral
        /// </summary>
        public Action<JewelryReferralViewModel> ShowJewelryReferral;
        /// <summary>
        /// Dispatches GlobalChanges use case
        /// </summary>
        public Action<GlobalChangesPresenter, Action, Action> ShowGlobalChangesView;        // GlobalChangesPresenter, OnComplete, onCancel
        /// <summary>
        /// Shows the GroupingControl
        /// </summary>
        public Action<GroupingControlPresenter, Action> ShowGroupingControlView;

        /// <summary>
        /// Dispatches ExcelImport use case
        /// </summary>
        public Action<ExcelImportViewModel, Action<Ixrerio.Busi.ImportStatus, int, SearchData>> ShowImportFromExcel;    // ExcelImportViewModel, OnSearch

        /// <summary>
        /// Sets the busy indicator
        /// </summary>
        public Action<bool> SetIsBusy;
        #endregion

        #endregion

        /// <summary>
        /// Do basic instantiation of view model
        /// </summary>
        /// <param name="dispatcher">The dispatcher associated with the UI thread.</param>
        /// <param name="estDataPriceList">The data associated with this estimate.</param>
        /// <param name="isReadOnly">True if view is read only.</param>
        public XactContentsViewModel([NotNull] Dispatcher dispatcher, [NotNull] EDPL estDataPriceList, bool isReadOnly = false)
        {
            // The category selection menu starts hidden. IsCatSelMenuVisible also depends on the
            // presenter, which does not exist yet.
            IsCatSelVisible = false;
            OnChange(() => IsCatSelMenuVisible);
            // Dispatcher and EstDataPriceList must be set before InitFilters and
            // InitToolBarCommands, because EstData reads EstDataPriceList.ED and both of those
            // methods use it.
            Dispatcher = dispatcher;
            _isReadOnly = isReadOnly;
            EstDataPriceList = estDataPriceList;
            // Must run before InitToolBarCommands, because SetUpViewFilterMenu passes the filter
            // objects built here into the menu items.
            InitFilters();

            // Refreshes stay deferred until the first FinishRefresh. The dirty flag makes that
            // first FinishRefresh load the grid instead of only refreshing its commands.
            _canRefresh = false;
            _inventoryNeedsRefresh = true;
            KeepGroupingOpen = true;
            // Creates the commands and runs EnableOrDisableCommands, which reads _isReadOnly and
            // EstData, so it has to follow the assignments above.
            InitToolBarCommands();
           
            // The jewelry document loads asynchronously. Until the callback runs, JewelryDataDoc
            // is null and IsJewelryReferralAvailable is false; the callback raises the change so
            // the referral button's availability updates.
            EstData.GetJewelryDataDocAsync(jewelryDataDoc =>
                                               {
                                                   JewelryDataDoc = jewelryDataDoc;
                                                   OnChange(() => IsJewelryReferralAvailable);
                                               });
            // Removed again in CleanUp; otherwise the estimate's UIExchange would keep calling
            // into this view model.
            EstData.UIExchange.EstUICommunicate += UIExchange_EstUICommunicate;
            // Uses the messenger belonging to this estimate, so only messages for this EstData
            // reach the handlers.
            RegisterForMessages();
            
        }

        #region ToolbarButtonCommands

        /// <summary>
        /// Import data into the current and package the current estimate.
        /// </summary>
        [NotNull]
        public RelayCommand ExcelImportCommand { get; private set; }

        /// <summary>
        /// Enabled by EnableOrDisableCommands only for non-utilities projects that are not
        /// read-only.
        /// </summary>
        [NotNull]
        public RelayCommand ResequenceLineNumbersCommand { get; private set; }

        /// <summary>
        /// Enabled for every project type except utilities; opens the email vendor items dialog
        /// through PresentEmailVendorItems.
        /// </summary>
        [NotNull]
        public RelayCommand EmailVendorLinksCommand { get; private set; }

        /// <summary>
        /// Enabled when the view is editable. OnAfterGroupingSelectionChanged also enables it only
        /// when exactly one grouping is marked.
        /// </summary>
        [NotNull]
        public RelayCommand ReferenceSearchCommand { get; private set; }
        /// <summary>
        /// Opens jewelry referral; its handler still checks IsJewelryReferralAvailable before
        /// showing anything.
        /// </summary>
        [NotNull]
        public RelayCommand JewelryReferralCommand { get; private set; }

        /// <summary>
        /// Opens associate view model. Starts process for claim distribution
        /// </summary>
        [NotNull]
        public RelayCommand DistributeClaimCommand { get; set; }

        /// <summary>
        /// Enabled for non-utilities projects; shows the dashboard through PresentClaimDashboard
        /// using a DistributeClaimViewModel.
        /// </summary>
        [NotNull]
        public RelayCommand ClaimDashboardCommand { get; private set; }

        /// <summary>
        /// Raises ShowCollaborationDialog; no enabled rule is applied to it in this class.
        /// </summary>
        [NotNull]
        public RelayCommand CollaborationDialogCommand { get; private set; }

        /// <summary>
        /// Reading this creates the inventory grid view model if it does not exist yet, with all
        /// its event wiring.
        /// </summary>
        [NotNull]
        public RelayCommand TagsCommand
        {
            get { return InventoryGridViewModel.TagsCommand; }
        }

        /// <summary>
        /// Delegates to the grid's own command. DisableCommands turns it off directly, but
        /// EnableOrDisableCommands does not set it, leaving that to the grid's RefreshCommands.
        /// </summary>
        [NotNull]
        public RelayCommand GlobalChangesCommand
        {
            get
            {
                return InventoryGridViewModel.GlobalChangesCommand;
            }
        }

        /// <summary>
        /// Routed by SkipPricing to the skip action of whichever contents tab is current.
        /// </summary>
        [NotNull]
        public ICommand SkipPricingCommand { get; private set; }

        /// <summary>
        /// Set only by EnableOrDisableCommands and DisableCommands, both of which raise the change
        /// notification themselves because the setter does not.
        /// </summary>
        public bool StatusIndicatorIsEnabled { get; private set; }

        /// <summary>
        /// Creates each toolbar command once, so bindings made to them later stay valid; afterwards
        /// only their IsEnabled flags change.
        /// </summary>
        private void InitToolBarCommands()
        {
            ExcelImportCommand = new RelayCommand(ImportFromExcel);
            ResequenceLineNumbersCommand = new RelayCommand(ResequenceLineNumbers);
            EmailVendorLinksCommand = new RelayCommand(EmailVendorItemLinks);
            ReferenceSearchCommand = new RelayCommand(ReferenceSearch);
            JewelryReferralCommand = new RelayCommand(JewelryReferral);
            DistributeClaimCommand = new RelayCommand(DistributeClaim);
            ClaimDashboardCommand = new RelayCommand(ClaimDashboard);
            // The collaboration command raises the ShowCollaborationDialog event through RunAction
            // when executed.
            CollaborationDialogCommand = new RelayCommand(() => ShowCollaborationDialog.RunAction());
            SkipPricingCommand = new RelayCommand(SkipPricing);
            // Builds the view filter drop-down from the filter objects created in InitFilters.
            SetUpViewFilterMenu();
            // Sets the initial enabled state from the project type, the read-only flag and whether
            // the estimate has items.
            EnableOrDisableCommands();
        }
        #endregion
        /// <summary>
        /// Set the current price list selected to display in the tab header.
        /// </summary>
        public string CurrentPriceList { get; set; }

        /// <summary>
        /// IEstimateWriterTab: Bring twaf up to data.
        /// </summary>
        public void Refresh()
        {
            // When the estimate has no price list, the user has not agreed to work without one and
            // the estimate is editable, the price list smart list opens and the refresh stops
            // here. CatSelPresenter is given FinishRefresh as its PriceListRefresh callback.
            if (string.IsNullOrEmpty(EstData.Prm.PriceList) && !EstData.UserConfirmedEmptyPL && !EstData.IsReadOnly())
            {
                this.OpenPriceListSmartList();
                return; // will refresh when tab opens back up
            }
            // All other cases complete the refresh immediately.
            FinishRefresh();
        }
        /// <summary>
        /// Forcing this to be called when Pl smartlist closes
        /// </summary>
        public void FinishRefresh()
        {
            // Grouping is brought up to date first. Then _canRefresh is set, so
            // RefreshInventoryList actually reloads instead of only marking the grid dirty again.
            UpdateGrouping();
            _canRefresh = true;
            // A pending change reloads the grid; otherwise only the grid's command states are
            // refreshed, and only if the grid already exists.
            if (_inventoryNeedsRefresh)
                RefreshInventoryList();
            else if (_inventoryGridViewModel != null)
                _inventoryGridViewModel.RefreshCommands(); 
            // Reading CatSelPresenter and InventoryGridViewModel creates them if needed. Both were
            // given this class's CategoryCollection when they were constructed.
            this.SetCurrentPriceListUpdateCategoryCollection(CatSelPresenter.CategoryCollection);
            this.SetCurrentPriceListUpdateCategoryCollection(InventoryGridViewModel.CategoryCollection);
        }

        /// <summary>
        /// Adding or removing rows can change EstData.HasAnyItems(), which decides whether
        /// DistributeClaimCommand is enabled.
        /// </summary>
        private void _inventoryGridViewModel_RowAddRemoved()
        {
            EnableOrDisableCommands();
        }

        /// <summary>
        /// If the estimate's marked groups no longer match the snapshot in LineItemData, the
        /// grouping model is flagged as modified before the presenter is told the tab changed. A
        /// grouping presenter that was never created is skipped.
        /// </summary>
        private void UpdateGrouping()
        {
            if (_groupingPresenter != null)
            {
                if (!EstData.EstItemsGroupMarks.Equals(LineItemData.GroupMarks))
                    _groupingPresenter.Model.GroupingSelectionModified = true;
                _groupingPresenter.TabChanged();
            }
            // Raises the display name change only when the computed name differs from the cached
            // one.
            if (_currentGroupingDisplay != GetCurrentGroupingName())
                OnChange(() => CurrentGroupingDisplay);
        }

        /// <summary>
        /// Tears down everything this view model created or subscribed to. Handlers are detached
        /// before each child's cleanup so no callback reaches a half-released object, and each
        /// field is nulled so a later getter call would build a fresh instance.
        /// </summary>
        public void CleanUp()
        {
            
            // Must run while EstData is still reachable, because the messenger is looked up per
            // estimate.
            UnRegisterForMessages();

            // Guards against a missing estimate or UIExchange before detaching.
            if (EstData != null && (EstData.UIExchange != null))
                EstData.UIExchange.EstUICommunicate -= UIExchange_EstUICommunicate;

            // Reverses every subscription made in the InventoryGridViewModel getter before
            // cleaning up the grid itself.
            if (_inventoryGridViewModel != null)
            {
                _inventoryGridViewModel.SaveMacro -= _inventoryGridViewModel_OnSaveMacro;
                _inventoryGridViewModel.RetrieveMacro -= _inventoryGridViewModel_RetrieveMacro;
                _inventoryGridViewModel.PresentTagDialog = null;
                _inventoryGridViewModel.ShowGlobalChangesView -= _inventoryGridViewModel_OnShowGlobalChangesView;
                _inventoryGridViewModel.ItemsReclaimed -= _inventoryGridViewModel_ItemsReclaimed;
                _inventoryGridViewModel.RowAddRemoved -= _inventoryGridViewModel_RowAddRemoved;
                _inventoryGridViewModel.Cleanup();
                _inventoryGridViewModel = null;
            }

           
            // Pricing and interview view models are released only if their getters were ever
            // called.
            if (_pricingViewModel != null)
            {
                _pricingViewModel.Cleanup();
                _pricingViewModel = null;
            }
            
            if (_interviewViewModel != null)
            {
                _interviewViewModel.Cleanup();
                _interviewViewModel = null;
            }

            // The category selection presenter gets its final cleanup and is dropped.
            if (_catSelPresenter != null)
            {
                _catSelPresenter.FinalCleanUp();
                _catSelPresenter = null;
            }

            // Detaches the grouping handlers that the GroupingControlPresenter getter attached.
            if (_groupingPresenter != null)
            {
                _groupingPresenter.Cleanup();
                _groupingPresenter.SelectionChanged -= GroupingPresenterSelectionChanged;
                _groupingPresenter.OnAfterSelectionChanged = null;
                _groupingPresenter = null;
            }

            // Detaches the duplicate checker handler before releasing the shared line item data.
            if (_lineItemData != null)
            {
                _lineItemData.ShowDuplicateChecker -= OnShowDuplicateChecker;
                _lineItemData = null;
            }

            // Clears search state for this estimate's project code, then disposes the current
            // search processor if one exists.
            if (EstData != null)
            {
                SearchProcessor.CleanUpEstimateOnExit(EstData.Info.ProjCode);
                if (SearchProcessor.Current != null)
                {
                    SearchProcessor.Current.Dispose();
                }
            }

            // Clears a static cache, which is shared by everything that uses
            // XactContentsSearchProvider and not only by this instance.
            XactContentsSearchProvider.ClearCacheStatic();
        }


        /// <summary>
        /// Opens a duplicate item dialog for a line item. The delegate held in OnShowPlAskUser at
        /// that moment is attached to the dialog's ask-user event only for the duration of
        /// OpenPLAskUserView, then removed.
        /// </summary>
        private void OnShowDuplicateChecker(EDPL edpl, EDPL.DuplicateCheckObject duplicateObj, EDPL.DuplicateCheck duplicateCheck)
        {
            var view = new Model.DuplicateItemDialog();
            view.ShowPLAskUserView += OnShowPlAskUser;
            view.OpenPLAskUserView(edpl, duplicateObj, duplicateCheck);
            view.ShowPLAskUserView -= OnShowPlAskUser;
        }

        #region Messages

        /// <summary>
        /// Register to the estimate message.
        /// </summary>
        private void RegisterForMessages()
        {
            // Registers with this estimate's messenger, keyed on this instance so
            // UnRegisterForMessages can remove exactly these three handlers.
            var messenger = EstimateMessenger.GetMessenger(EstData);
            messenger.Register<RefreshPredictiveSearchMessage>(this, EnableDisableSuggest);
            messenger.Register<GoToGroupMessage>(this, HandleGoToItemMessage);
            messenger.Register<XCRefreshMessage>(this, HandleRefreshMessage);
        }
        
        /// <summary>
        /// Un-register to the estimate message.
        /// </summary>
        private void UnRegisterForMessages()
        {
            // Mirrors RegisterForMessages with the same message types and handlers.
            GalaSoft.MvvmLight.Messaging.Messenger messenger = EstimateMessenger.GetMessenger(EstData);
            messenger.Unregister<RefreshPredictiveSearchMessage>(this, EnableDisableSuggest);
            messenger.Unregister<GoToGroupMessage>(this, HandleGoToItemMessage);
            messenger.Unregister<XCRefreshMessage>(this, HandleRefreshMessage);
        }

        #endregion
     
        /// <summary>
        /// Gets the dispatcher for the UI thread.
        /// </summary>
        [NotNull]
        public Dispatcher Dispatcher { get; private set; }

        /// <summary>
        /// True if the grid cannot be edited.
        /// </summary>
        public bool IsReadOnly
        {
            // Returns the flag set by the constructor or the setter.
            get
            {
                return _isReadOnly;
            }

            set
            {
                // Acts only on a real change. Each child view model or presenter that already
                // exists gets the new value; children created later read IsReadOnly when they are
                // constructed.
                if (_isReadOnly != value)
                {
                    _isReadOnly = value;
                    if (_inventoryGridViewModel != null)
                        _inventoryGridViewModel.IsReadOnly = _isReadOnly;
                    if (_pricingViewModel != null)
                        _pricingViewModel.IsReadOnly = _isReadOnly;
                    if (_interviewViewModel != null)
                        _interviewViewModel.IsReadOnly = _isReadOnly;
                    if (_searchItemDescriptionViewModel != null)
                        _searchItemDescriptionViewModel.IsReadOnly = _isReadOnly;
                    if (_catSelPresenter != null)
                        _catSelPresenter.IsReadOnly = _isReadOnly;
                    if (_groupingPresenter != null)
                    {
                        // The grouping presenter takes the flag through a method instead of a
                        // property.
                        _groupingPresenter.SetReadOnly(_isReadOnly);
                    }
                    // Command states depend on _isReadOnly, so they are recomputed before the
                    // property change is raised.
                    EnableOrDisableCommands();
                    OnChange(() => IsReadOnly);
                }
            }
        }

        /// <summary>
        /// Gets the data for the current estimate.
        /// </summary>
        [NotNull]
        public EDPL EstDataPriceList { get; private set; }
        
        /// <summary>
        /// Gets the data for the current estimate.
        /// </summary>
        [NotNull]
        private EstData EstData
        {
            // Shortcut to the estimate data inside the EDPL; most methods in this class read it.
            get { return EstDataPriceList.ED; }
        }

        /// <summary>
        /// The estimate's Xm8State, used for company type, profile code and the online flag.
        /// </summary>
        public IXm8State State
        {
            get { return EstDataPriceList.ED.Xm8State; }
        }

        [NotNull]
        public CatSelReviewModel CatSelModel
        {
            // Created on first read from the shared EDPL and reused afterwards.
            get { return _catSelModel ?? (_catSelModel = new CatSelReviewModel(EstDataPriceList)); }
        }

        /// <summary>
        /// Gets the grouping marks that are checked for this WindowView model.
        /// </summary>
        public GroupMarks SelectedGroupMarks
        {
            // Returns the live marks on the estimate, not the LineItemData snapshot.
            get { return EstDataPriceList.ED.EstItemsGroupMarks; }
        }

        /// <summary>
        /// Jewelry Access Data
        /// </summary>
        internal JewelryDataDoc JewelryDataDoc { get; set; }

        /// <summary>
        /// Write-only member for IBusyIndicator. It forwards to the view's SetIsBusy delegate, and
        /// global changes receive this object as their busy indicator.
        /// </summary>
        public bool IsBusy
        {
            set { SetIsBusy.RunAction( value); }
        }

        /// <summary>
        /// Get the tab that the user is currently on.
        /// </summary>
        public ContentsItemView CurrentTab { get; set; }

        /// <summary>
        /// Get the price list filter that is active now.
        /// </summary>
        public string CurrentPricelistFilter { get; set; }

        /// <summary>
        /// Depends only on the build type, not on the estimate.
        /// </summary>
        public bool IsDistributeClaimAvailable
        {
            get { return BuildType.Online == Core.Data.BuildOnlineEnum.XM8CarrierEdition; }
        }

        /// <summary>
        /// Same build type test as IsDistributeClaimAvailable.
        /// </summary>
        public bool IsClaimDashboardAvailable
        {
            get { return BuildType.Online == Core.Data.BuildOnlineEnum.XM8CarrierEdition; }
        }

        /// <summary>
        /// Is Jewelry Access enabled File->Options
        /// Is Button Visible
        /// </summary>
        public bool IsJewelryReferralAvailable
        {
            get
            {              
                // True only after the jewelry document has loaded, the company type (cast to int)
                // passes the referral helper's check, and EstData.Info.IsAsgn is set.
                return (JewelryDataDoc != null)&&
                    (JewelryReferralHelper.CanThisCompanyUseTheJewelryReferralFeature(EstData, JewelryDataDoc, (int)State.CompanyType) &&
                            EstData.Info.IsAsgn);
            }
        }
       

        #region grouping

        /// <summary>
        /// Moves the grouping selection to the group holding a given line number. A negative line
        /// ID or a missing model ignores the message, and OnComplete is not called. If the group is
        /// already marked, only OnComplete runs.
        /// </summary>
        private void HandleGoToItemMessage(GoToGroupMessage message)
        {

            var model = GroupingControlPresenter.Model;

            var linID = EstData.GetLinIDFromLineNumber(message.LineNumber);
            if (linID >=0 && model != null)
            {
                var grpDocId = EstData.GetGroupingIDForItem(linID);

                if (!EstData.EstItemsGroupMarks.IsMarked(grpDocId))
                {
                    // _canRefresh is cleared while the selection is rebuilt, so handlers reached
                    // by the selection change only mark the grid dirty. The single reload
                    // afterwards then carries OnComplete.
                    _canRefresh = false;
                    model.SelectDeselectAll(false);
                    model.SelectGroupingItem(true, grpDocId);
                    model.NotifySelectionChanged();
                    _canRefresh = true;
                    // Unlike FinishRefresh, this path does not check _inventoryNeedsRefresh; it
                    // reloads directly and runs OnComplete when the grid's refresh task finishes.
                    RefreshInventoryList(message.OnComplete);
                }
                else
                {
                    message.OnComplete.RunAction();
                }
            }
        }

        /// <summary>
        /// Each read recomputes the name and updates the cache that later change checks compare
        /// against.
        /// </summary>
        public string CurrentGroupingDisplay
        {
            get
            {
                _currentGroupingDisplay = GetCurrentGroupingName();
                return _currentGroupingDisplay;
            }
        }

        /// <summary>
        /// With no marked group, or only the root group marked, the result is the project code.
        /// With one other group marked, it is that group's description translated for display, or
        /// empty if the group cannot be found. With two or more marked, it is RS.MULT.
        /// </summary>
        private string GetCurrentGroupingName()
        {
            string result;
            var mGrpIds = EstData.EstItemsGroupMarks.GetMarkedGrpIDs();
            if (mGrpIds.Length < 2)
            {
                var showCode = mGrpIds.Length == 0 || mGrpIds[0] == EstData.RootGrpID;
                if (!showCode)
                {
                    GroupingDoc grpDoc;
                    result = EstData.Get(mGrpIds[0], out grpDoc) ? EstData.Xm8State.Translator.GrpDescToDisplay(grpDoc.Desc) : string.Empty;
                }
                else
                {
                    result = EstData.Info.ProjCode;
                }
            }
            else
            {
                result = RS.MULT;
            }
            return result;
        }

        /// <summary>
        /// Raises a change only when the value actually changes.
        /// </summary>
        public bool KeepGroupingOpen
        {
            get { return _keepGroupingOpen;}
            set
            {
                if (_keepGroupingOpen != value)
                {
                    _keepGroupingOpen = value;
                    OnChange(() => KeepGroupingOpen);
                }
            }
        }

        /// <summary>
        /// Raises a change only when the value actually changes, so repeated hides from selection
        /// events cost nothing.
        /// </summary>
        public bool IsGroupingShowing
        {
            get { return _isGroupingShowing; }
            set 
            {
                if (_isGroupingShowing != value)
                {
                    _isGroupingShowing = value;
                    OnChange(() => IsGroupingShowing);
                }            
            }
        }

        /// <summary>
        /// Built on first read over the shared LineItemData, which may itself be created here.
        /// Every hook is attached once at creation.
        /// </summary>
        public GroupingControlPresenter GroupingControlPresenter
        {
            get
            {
                if (_groupingPresenter == null)
                {
                    var model = new GroupingControlModel(Dispatcher, EstDataPriceList, LineItemData);
                    // Macro save and retrieve go through this class's MacroHelper, and the
                    // dimension feature is turned off for this grouping control.
                    _groupingPresenter = new GroupingControlPresenter(model, true)
                    {
                        SaveMacro = SaveMacro,
                        RetrieveMacro = RetrieveMacro,
                        IsDimentionAvailable = false
                    };
                    _groupingPresenter.SelectionChanged += GroupingPresenterSelectionChanged;
                    _groupingPresenter.StopKeepingOpen = StopKeepingOpen;
                    // The control stays open while a group is being added and closes normally
                    // afterwards.
                    _groupingPresenter.OnBeforeAdd = () => KeepGroupingOpen = true;
                    _groupingPresenter.OnAfterAdd = () => KeepGroupingOpen = false;
                    // Runs before a selection changes. Holding Ctrl, Command or Shift, or using
                    // multiple selection mode, keeps the control open so the user can keep picking
                    // groups.
                    _groupingPresenter.OnBeforeSelectionChanged = () =>
                        {
                            // keep the grouping open while selecting with modifier keys or in multiple selection mode
                            if (PlatformHelpers.IsControlOrCommandPressed() || Keyboard.Modifiers == ModifierKeys.Shift)
                            {
                                KeepGroupingOpen = true;
                            }
                            if (_groupingPresenter.SelectionMode == SelectionMode.Multiple)
                            {
                                KeepGroupingOpen = true;
                            }
                        };
                    // OnAfterGroupingSelectionChanged refreshes the grid and notifies the rest of
                    // the UI.
                    _groupingPresenter.OnAfterSelectionChanged = OnAfterGroupingSelectionChanged;

                }
                return _groupingPresenter;
            }
        }

        /// <summary>
        /// Hides the grouping control after a selection change unless something has asked to keep
        /// it open.
        /// </summary>
        private void GroupingPresenterSelectionChanged(object sender, EventArgs e)
        {
            if(!KeepGroupingOpen)
                IsGroupingShowing = false;            
        }

        private void StopKeepingOpen()
        {
            KeepGroupingOpen = false;
        }

        /// <summary>
        /// Resets the keep-open flag so the next plain selection closes the control. The grid
        /// reloads only when the live marks differ from the LineItemData snapshot, and other views
        /// are told through UIExchange.
        /// </summary>
        private void OnAfterGroupingSelectionChanged()
        {
            KeepGroupingOpen = false;
            // Reference search needs exactly one marked grouping: one marked enables it, two
            // marked disable it.
            ReferenceSearchCommand.IsEnabled = EstData.EstItemsGroupMarks.Count == 1;
            if (_currentGroupingDisplay != GetCurrentGroupingName())
                OnChange(() => CurrentGroupingDisplay);
            if (!EstData.EstItemsGroupMarks.Equals(LineItemData.GroupMarks))
                RefreshInventoryList();
            var uiExchange = EstData.UIExchange;
            if (uiExchange != null)
                uiExchange.Refresh(CommunicateMessage.ChangeMarkedGroupings);
        }

        #endregion

        #region CatSel
        /// <summary>
        /// Backing store for CatSelPresenter; CatSelPresenter sets it on first read, and CleanUp
        /// and IsCatSelMenuVisible read it.
        /// </summary>
        [CanBeNull]
        private CatSelReviewPresenter _catSelPresenter { get; set; }

        /// <summary>
        /// Built on first read from CatSelModel. It takes the current read-only state and this
        /// class's category collection, raises IsCatSelMenuVisible when its auto-suggest state
        /// changes, and calls FinishRefresh when the price list changes.
        /// </summary>
        [NotNull]
        public CatSelReviewPresenter CatSelPresenter
        {
            get
            {
                return
                    _catSelPresenter = _catSelPresenter ??
                                       new CatSelReviewPresenter(CatSelModel)
                                       {
                                           IsReadOnly = IsReadOnly,
                                           UpdateCatSelEnabled = () => OnChange(() => IsCatSelMenuVisible),
                                           CategoryCollection = CategoryCollection,
                                           PriceListRefresh = FinishRefresh
                                       };
            }
        }

        #endregion



        /// <summary>
        /// Built on first read. Its GroupMarks is a separate copy of the estimate's marks, which
        /// lets later code notice when the live marks move away from what the grid last showed.
        /// </summary>
        [NotNull]
        public LineItemData LineItemData
        {
            get
            {
                if (_lineItemData == null)
                {
                    _lineItemData = new LineItemData(EstDataPriceList)
                        {
                            Flags = LinFlags.NONE,
                            ItemEditMode = EditMode.Overview,
                            IsSummaryDisabled = true,
                            StartingTransferItem = TransferItemDoc.Create(),
                            GroupMarks = new GroupMarks(EstData.EstItemsGroupMarks)
                        };
                    _lineItemData.ShowDuplicateChecker += OnShowDuplicateChecker;
                    // The working TransferItem is a Clone of StartingTransferItem, not the same
                    // object.
                    _lineItemData.TransferItem = _lineItemData.StartingTransferItem.Clone();
                }
                return _lineItemData;
            }
        }

        #region Grid
        /// <summary>
        /// Built on first read over LineItemData. The events attached here are the ones CleanUp
        /// detaches, so any new subscription needs a matching removal there.
        /// </summary>
        [NotNull]
        public InventoryGridViewModel InventoryGridViewModel
        {
            get
            {
                if (_inventoryGridViewModel == null)
                {
                    _inventoryGridViewModel = new InventoryGridViewModel(LineItemData)
                        {
                            IsReadOnly = _isReadOnly,
                            PlSuggest  = PlSuggest,
                            MILSuggest = MILSuggest
                        };
                    _inventoryGridViewModel.ShowGlobalChangesView += _inventoryGridViewModel_OnShowGlobalChangesView;
                    _inventoryGridViewModel.SaveMacro += _inventoryGridViewModel_OnSaveMacro;
                    _inventoryGridViewModel.RetrieveMacro += _inventoryGridViewModel_RetrieveMacro;
                    // Copies the delegate value this view model holds at creation time; assigning
                    // PresentTagDialog here later does not reach an existing grid.
                    _inventoryGridViewModel.PresentTagDialog = PresentTagDialog;
                    _inventoryGridViewModel.ItemsReclaimed += _inventoryGridViewModel_ItemsReclaimed;
                    _inventoryGridViewModel.RowAddRemoved += _inventoryGridViewModel_RowAddRemoved;
                    // The grid shares the same category collection instance as the category
                    // selection presenter.
                    _inventoryGridViewModel.CategoryCollection = CategoryCollection;
                }
                return _inventoryGridViewModel;
            }
        }
        #endregion

        #region Pricing
        /// <summary>
        /// Backing store for PricingViewModel, set on first read and released in CleanUp.
        /// </summary>
        [CanBeNull]
        private PricingViewModel _pricingViewModel { get; set; }

        [NotNull]
        public PricingViewModel PricingViewModel
        {
            get
            {
                if (_pricingViewModel == null)
                {
                    // Reading the grid and search view models here creates them if needed, so all
                    // three share one grid and one search view model.
                    _pricingViewModel = new PricingViewModel(EstDataPriceList, InventoryGridViewModel,SearchItemDescriptionViewModel,Dispatcher);
                    _pricingViewModel.IsReadOnly = IsReadOnly;
                }
                return _pricingViewModel;
            }
        }

        #endregion

        #region Interview
        /// <summary>
        /// Backing store for InterviewViewModel, set on first read and released in CleanUp.
        /// </summary>
        [CanBeNull]
        private InterviewViewModel _interviewViewModel { get; set; }

        [NotNull]
        public InterviewViewModel InterviewViewModel
        {
            get
            {
                if (_interviewViewModel == null)
                {
                    // Built over the same grid and search view models as PricingViewModel.
                    _interviewViewModel = new InterviewViewModel(EstDataPriceList, InventoryGridViewModel, SearchItemDescriptionViewModel, Dispatcher);
                    _interviewViewModel.IsReadOnly = IsReadOnly;
                }
                return _interviewViewModel;
            }
        }
        #endregion

        #region SearchItemDescription
        /// <summary>
        /// Backing store for SearchItemDescriptionViewModel, set on first read.
        /// </summary>
        [CanBeNull]
        private SearchItemDescriptionViewModel _searchItemDescriptionViewModel { get; set; }

        /// <summary>
        /// Gets the view model to be used in the Add Item dialog.
        /// </summary>
        [NotNull]
        public SearchItemDescriptionViewModel SearchItemDescriptionViewModel
        {
            get
            {
                if (_searchItemDescriptionViewModel == null)
                {
                    // Created with the current read-only state and suggestion providers;
                    // EnableDisableSuggest replaces the providers later if the setting changes.
                    _searchItemDescriptionViewModel = new SearchItemDescriptionViewModel(EstDataPriceList)
                    {
                        IsReadOnly = IsReadOnly,
                        PlSuggest = PlSuggest,
                        MILSuggest = MILSuggest
                    };
                }

                return _searchItemDescriptionViewModel;
            }
        }
        #endregion
        
        #region PlSuggest

        /// <summary>
        /// Returns null while EstData.DisableSuggestPredictiveText is set, without touching the
        /// cache. Otherwise it creates the provider once and caches it.
        /// </summary>
        [CanBeNull]
        public IPlAutoSuggest PlSuggest
        {
            get
            {
                return EstData.DisableSuggestPredictiveText ? null : _plSuggest = _plSuggest ??
                             new PlAutoSuggest(EstDataPriceList, State.IsXactContentsOnline);
            }
        }

        /// <summary>
        /// Same rule as PlSuggest: null while predictive text is disabled, otherwise one cached
        /// instance.
        /// </summary>
        [CanBeNull]
        public MILSuggest MILSuggest
        {
            get
            {
                return EstData.DisableSuggestPredictiveText ? null : _milSuggest = _milSuggest ??
                             new MILSuggest(EstDataPriceList.ED.Xm8State, EstDataPriceList.ED.Info.ProfileCode);
            }
        }

        /// <summary>
        /// Handles a predictive search refresh by pushing the current providers, possibly null,
        /// into the grid and search view models that already exist.
        /// </summary>
        private void EnableDisableSuggest(RefreshPredictiveSearchMessage message)
        {
            if (_inventoryGridViewModel != null)
            {
                _inventoryGridViewModel.PlSuggest = PlSuggest;
                _inventoryGridViewModel.MILSuggest = MILSuggest;
            }
            if (_searchItemDescriptionViewModel != null)
            {
                _searchItemDescriptionViewModel.PlSuggest = PlSuggest;
                _searchItemDescriptionViewModel.MILSuggest = MILSuggest;
            }   
        }
        #endregion
        /// <summary>
        /// Reads the flag straight from the estimate data; no change notification is raised here.
        /// </summary>
        public bool ShowCollaborationButton
        {
            get
            {
                return EstData.ShowCollaborationButton;
            }
        }

        /// <summary>
        /// Gets the collection of checked items.
        /// </summary>
        /// <returns>A collection of checked items.</returns>
        public ICollection<int> GetCheckedItems()
        {
            return _inventoryGridViewModel.Rows
                .Cast<InventoryGridRow>()
                .Where(row => row != null && row.IsChecked)
                .Select(row => row != null ? row.Id : -1)
                .ToList();
        }

        /// <summary>
        /// Runs the action inline when already on the dispatcher thread. Otherwise it queues the
        /// action with BeginInvoke and returns without waiting for it.
        /// </summary>
        private void ExecuteOnUIThread(Action action)
        {
            if (Dispatcher.CheckAccess()) 
                    action.Invoke();
            else 
                Dispatcher.BeginInvoke(action);
        }

        /// <summary>
        /// Built on first use. Dialog requests that may arrive off the UI thread are marshalled
        /// through ExecuteOnUIThread, save and retrieve dialogs are forwarded directly, and
        /// finishing macros reloads the grid.
        /// </summary>
        [NotNull]
        public MacroHelper MacroHelper
        {
            get
            {
                return _macroHelper = _macroHelper ?? new MacroHelper(EstDataPriceList)
                                                               {
                                                                   OnMacroRetrieve = obj => OnMacroRetrieve.RunAction(obj),
                                                                   OnMacroSave = obj => OnMacroSave.RunAction(obj),
                                                                   OnShowPlAskUser = obj => 
                                                                   {
                                                                       ExecuteOnUIThread(()=>OnShowPlAskUser.RunAction(obj));                                                              
                                                                   },
                                                                   ShowLinDupView = obj =>
                                                                   {
                                                                       ExecuteOnUIThread(() => ShowLinDupView.RunAction(obj));                                                                      
                                                                   },
                                                                   ShowWarning = (str, obj) =>
                                                                   {
                                                                       ExecuteOnUIThread(() => ShowWarning.RunAction(str, obj)); 
                                                                   },
                                                                   ShowVariationSL = obj =>
                                                                   {
                                                                       ExecuteOnUIThread(()=>ShowVariationSL.RunAction(obj));                                                              
                                                                   },
                                                                   MacrosFinished = () => RefreshInventoryList()
                                                               };
            }
        }

        /// <summary>
        /// Handler for the grid's RetrieveMacro event.
        /// </summary>
        private void _inventoryGridViewModel_RetrieveMacro()
        {
            MacroHelper.RetrieveMacro();
        }

        /// <summary>
        /// Handler for the grid's SaveMacro event; saves a macro from the selected line item ids.
        /// </summary>
        private void _inventoryGridViewModel_OnSaveMacro([NotNull]List<int> selectedItems)
        {
            MacroHelper.SaveLineItemsMacro(selectedItems);
        }
        /// <summary>
        /// Hooked into the grouping presenter as its RetrieveMacro callback.
        /// </summary>
        private void RetrieveMacro()
        {
            MacroHelper.RetrieveMacro();
        }

        /// <summary>
        /// Hooked into the grouping presenter as its SaveMacro callback.
        /// </summary>
        private void SaveMacro()
        {
            MacroHelper.SaveMacro();
        }

        /// <summary>
        /// Refreshes at once only while the tab may refresh and the message does not ask to wait
        /// for the next visit. Otherwise the grid is marked dirty for the next FinishRefresh.
        /// </summary>
        private void HandleRefreshMessage(XCRefreshMessage msg)
        {
            if (msg == null)
                return;

            if (_canRefresh &&  !msg.RefreshWhenNextVisited)
            {
                // A line-item-only message refreshes just the listed items in an existing grid;
                // any other case runs a full Refresh, which may open the price list smart list.
                if (msg.OnlyLineItems && _inventoryGridViewModel != null)
                {
                    _inventoryGridViewModel.Refresh(msg.LineItemIds);
                }
                else 
                {
                    Refresh();
                }
            }
            else
            {
                _inventoryNeedsRefresh = true;
            }
        }

        /// <summary>
        /// After this, refresh requests only set _inventoryNeedsRefresh until FinishRefresh runs
        /// again.
        /// </summary>
        public void DeactivateTab()
        {
            _canRefresh = false;
        }


        /// <summary>
        /// A preference change marks the grouping structure as modified, creating the grouping
        /// presenter if needed. A price list, note or lock change reloads the grid, or defers the
        /// reload if the tab is inactive.
        /// </summary>
        private void UIExchange_EstUICommunicate(object sender, EstUICommunicateEventArgs e)
        {
            if(e.HasAnyFlagsSet(CommunicateMessage.PreferenceChange))
                GroupingControlPresenter.Model.GroupingStructureModified = true;

            if(e.HasFlagsSet(CommunicateMessage.PriceListOrNoteChangedOrChangedToLocked))
                RefreshInventoryList();
        }    

        /// <summary>
        /// Reloads the grid, or only marks it dirty when refreshing is not allowed, in which case
        /// onComplete is not run.
        /// </summary>
        private void RefreshInventoryList([CanBeNull]Action onComplete = null)
        {
            
            if (!_canRefresh)
            {
                _inventoryNeedsRefresh = true; // be sure to refresh next time we visit this tab.
                return;
            }
            _inventoryNeedsRefresh = false; // update now
            // FromCurrentSynchronizationContext throws when the calling thread has no
            // synchronization context, so this must be called on the UI thread. The continuation
            // then runs there.
            var ui = TaskScheduler.FromCurrentSynchronizationContext();

            var gridViewModel = InventoryGridViewModel;
            // The snapshot of marks is taken before the reload, so later comparisons treat these
            // marks as the ones the grid shows.
            LineItemData.GroupMarks = new GroupMarks(EstData.EstItemsGroupMarks);
            var task = gridViewModel.Refresh();
            // onComplete runs after the grid's refresh task ends, whether it succeeded or failed,
            // because no continuation options are given.
            task.ContinueWith((Action<Task>) (task1 =>
                                             onComplete.RunAction()),ui);
        }

        /// <summary>
        /// Imports items from Excel, then selects the group they were imported into and runs their searches.
        /// </summary>
        private void ImportFromExcel()
        {
            // The grid is marked dirty up front so the FinishRefresh in the callback reloads it
            // even if the import made no grouping change.
            _inventoryNeedsRefresh = true;
            var excelImportViewModel = new ExcelImportViewModel(EstDataPriceList, this);

            ShowImportFromExcel.RunAction(excelImportViewModel, (status, parentGrpID, searches) =>
            {

                // After a successful import, only the parent group that received the items is left
                // marked, and command states are recomputed.
                if (XactContentsImport.WasImportSuccessful(status))
                {
                    EstData.EstItemsGroupMarks.UnmarkAll();
                    EstData.EstItemsGroupMarks.Mark(parentGrpID);
                    EnableOrDisableCommands();
                }

                FinishRefresh();
                if (searches != null)
                {
                    // Above the search history limit, a warning is shown and the searches run from
                    // its close callback whatever the result. At or below the limit they run at
                    // once.
                    if (searches.Count > XactContentsSearchProcessor.SearchHistoryLimit)
                    {
                        ShowWarning(RS.EWD2_IMPORT_TOO_MANY_SEARCHES(XactContentsSearchProcessor.SearchHistoryLimit),
                                    (result, model) => DoImportSearches(searches));
                    }
                    else
                        DoImportSearches(searches);
                }
            });
        }

        /// <summary>
        /// Descriptions and item IDs are capped to the same limit in the same order, so they still
        /// pair by index. With a limit of 3 and 5 searches, only the first three of each are
        /// passed. The target row is the first selected row that is not distributed, or null.
        /// </summary>
        private void DoImportSearches(SearchData searches)
        {
            InventoryGridViewModel.PerformSearch(searches.Select(item => new CatSelDescription(item.Desc)).Take(XactContentsSearchProcessor.SearchHistoryLimit).ToList(), searches.Select(item=>item.ItemID).Take(XactContentsSearchProcessor.SearchHistoryLimit).ToList(), InventoryGridViewModel.SelectedRows.FirstOrDefault(row => !row.IsDistributed));
        }

        /// <summary>
        /// Picks the skip action for the tab the user is on. The interview tab moves to the next
        /// row, and any tab other than interview or pricing uses the main grid's command.
        /// </summary>
        private void SkipPricing()
        {
            if (CurrentTab == ContentsItemView.Interview)
            {
                InterviewViewModel.InventoryGridViewModel.SelectNextRow();
            }
            else if (CurrentTab == ContentsItemView.Pricing)
            {
                PricingViewModel.PricingInventoryViewModel.SkipPricing.Execute(null);
            }
            else
            {
                InventoryGridViewModel.SkipPricingCommand.Execute(null);
            }
        }

        /// <summary>
        /// Look at all the line item revised line numbers, reassign them. 
        /// Sort the lines based on ascending line numbers
        /// </summary>
        private void ResequenceLineNumbers()
        {
            // The estimate renumbers its lines, then the grid reloads, or is marked dirty if the
            // tab is inactive.
            EstData.ResequenceLineNumbers();
            RefreshInventoryList();
        }

        /// <summary>
        /// The grid is marked dirty first, so FinishRefresh, passed as the completion callback,
        /// reloads it. Cancelling runs an empty action and leaves the flag set until the next
        /// FinishRefresh.
        /// </summary>
        private void _inventoryGridViewModel_OnShowGlobalChangesView([NotNull] GlobalChangesPresenter globalChangesPresenter)
        {
            _inventoryNeedsRefresh = true;
            globalChangesPresenter.BusyIndicator = this;
            ShowGlobalChangesView.RunAction(globalChangesPresenter, FinishRefresh, () => { });
        }

        /// <summary>
        /// Builds the model and presenter for emailing vendor item links and hands the presenter to
        /// the view.
        /// </summary>
        private void EmailVendorItemLinks()
        {
            // handle email item links
            EmailVendorItemsModel sitEmailVendorItemModel = new EmailVendorItemsModel(EstData.Xm8State, EstData);
            EmailVendorItemsDialogPresenter sitEVIDialogPres = new EmailVendorItemsDialogPresenter(sitEmailVendorItemModel);
            PresentEmailVendorItems.RunAction(sitEVIDialogPres);

        }

        /// <summary>
        /// Opens a reference search for the profile code, with results routed back through
        /// AddMilItemsFromSearch.
        /// </summary>
        private void ReferenceSearch()
        {          
            var model = new SearchReferenceListControlModel(EstDataPriceList, State.ProfileCode, false);
            var viewModel = new SearchReferenceListControlViewModel(model, Dispatcher);
            viewModel.AddMILItemsFromSearch = AddMilItemsFromSearch;
            PresentReferenceSearch.RunAction(viewModel);
        }

        /// <summary>
        /// A null list is ignored. Otherwise the items are added to the grid together with the
        /// current search text from the search view model.
        /// </summary>
        private void AddMilItemsFromSearch(List<SearchResultItem> items, SearchResultItem retiredItem)
        {
            if (items != null)
            {
                InventoryGridViewModel.AddSearchResultItem(SearchItemDescriptionViewModel.SearchText,items,retiredItem,true);
            }
        }

        /// <summary>
        /// Shows the jewelry referral dialog only when the feature is available, passing the
        /// current read-only state. A missing document is loaded asynchronously first, and the
        /// dialog is shown from the load callback.
        /// </summary>
        private void JewelryReferral()
        {
            if (IsJewelryReferralAvailable)
            {
                if (JewelryDataDoc == null)
                {
                    EstData.GetJewelryDataDocAsync(jewelryDataDoc =>
                                                       {
                                                           JewelryDataDoc = jewelryDataDoc;
                                                           OnChange(() => IsJewelryReferralAvailable);
                                                           ShowJewelryReferral.RunAction(
                                                               new JewelryReferralViewModel(EstData, EstDataPriceList,JewelryDataDoc,_isReadOnly));
                                                       });
                }
                else
                {
                    ShowJewelryReferral.RunAction(new JewelryReferralViewModel(EstData, EstDataPriceList, JewelryDataDoc, _isReadOnly));
                }
                
            }
        }
            
        /// <summary>
        /// Completion of the distribution view model is routed to distributeClaimViewModel_Finished
        /// so command states catch up.
        /// </summary>
        private void DistributeClaim()
        {           
            var distributeClaimViewModel = new DistributeClaimViewModel(EstDataPriceList)
            {
                Finished = distributeClaimViewModel_Finished
            };
           PresentDistributeClaim.RunAction(distributeClaimViewModel);                 
        }

        /// <summary>
        /// Uses the same view model type and completion callback as DistributeClaim, presented
        /// through a different view delegate.
        /// </summary>
        private void ClaimDashboard()
        {
            var distributeClaimViewModel = new DistributeClaimViewModel(EstDataPriceList)
            {
                Finished = distributeClaimViewModel_Finished
            };
            PresentClaimDashboard.RunAction(distributeClaimViewModel);
        }

        /// <summary>
        /// Recomputes command states after the claim distribution or dashboard view model reports
        /// it has finished.
        /// </summary>
        void distributeClaimViewModel_Finished()
        {
            EnableOrDisableCommands();
        }

        /// <summary>
        /// Recomputes command states after the grid reports reclaimed items.
        /// </summary>
        void _inventoryGridViewModel_ItemsReclaimed()
        {
            EnableOrDisableCommands();
        }

        /// <summary>
        /// Turns off every toolbar action, including the grid's own commands if the grid exists.
        /// GlobalChangesCommand is read through InventoryGridViewModel, which creates the grid if
        /// needed.
        /// </summary>
        public void DisableCommands()
        {
            if(_inventoryGridViewModel != null)
                _inventoryGridViewModel.DisableCommands();

            EmailVendorLinksCommand.IsEnabled = false;
            ExcelImportCommand.IsEnabled = false;
            GlobalChangesCommand.IsEnabled = false;
            ReferenceSearchCommand.IsEnabled = false;
            ResequenceLineNumbersCommand.IsEnabled = false;
            JewelryReferralCommand.IsEnabled = false;
            DistributeClaimCommand.IsEnabled = false;
            ClaimDashboardCommand.IsEnabled = false;
            StatusIndicatorIsEnabled = false;
            IsViewFilterEnabled = false;
            ReferenceSearchEnabled = false;
            // While commands are disabled, the category selection menu is shown if the presenter
            // has auto-suggest enabled; reading CatSelPresenter creates the presenter.
            IsCatSelVisible = CatSelPresenter.CatSelAutoSuggestEnabled;
            
            OnChange(() => StatusIndicatorIsEnabled);
            OnChange(() => IsViewFilterEnabled);
        }

        /// <summary>
        /// Recomputes enabled states from project type, read-only flag and item count. For an
        /// editable non-utilities estimate with no items, every command here is enabled except
        /// DistributeClaimCommand.
        /// </summary>
        public void EnableOrDisableCommands()
        {

            if (_inventoryGridViewModel != null)
                _inventoryGridViewModel.RefreshCommands();
            
            var isUtilities = EstData.Info.ProjType == ProjectType.Utilities;
            // Utilities projects and read-only views both block resequencing.
            var isNonRepudiationEditable = !isUtilities && !_isReadOnly;

            EmailVendorLinksCommand.IsEnabled = !isUtilities;
            ExcelImportCommand.IsEnabled = !isUtilities && !(_isReadOnly);
            ResequenceLineNumbersCommand.IsEnabled = isNonRepudiationEditable;
            JewelryReferralCommand.IsEnabled = !_isReadOnly;
            DistributeClaimCommand.IsEnabled = !_isReadOnly && !isUtilities && EstData.HasAnyItems();
            ClaimDashboardCommand.IsEnabled = !isUtilities;
            ReferenceSearchCommand.IsEnabled = !_isReadOnly;
            StatusIndicatorIsEnabled=!_isReadOnly;
            IsViewFilterEnabled = true;
            ReferenceSearchEnabled = !_isReadOnly;
            // Normal editing hides the category selection menu; only DisableCommands can show it.
            IsCatSelVisible = false;

            OnChange(() => StatusIndicatorIsEnabled);
            OnChange(() => IsViewFilterEnabled);

        }

        #region category selection visiblity

        /// <summary>
        /// True only when visibility was requested, the category selection presenter exists, and
        /// its auto-suggest is enabled.
        /// </summary>
        public bool IsCatSelMenuVisible
        {
            get { return IsCatSelVisible && _catSelPresenter != null && _catSelPresenter.CatSelAutoSuggestEnabled; }
        }

        /// <summary>
        /// Every set raises IsCatSelMenuVisible, even when the value does not change.
        /// </summary>
        private bool IsCatSelVisible
        {
            get
            {
                return _isCatSelVisible;
            }

            set
            {
                _isCatSelVisible = value;
                OnChange(() => IsCatSelMenuVisible);
            }
        }

        private bool _isCatSelVisible;

        #endregion

        #region refreshFiltering

        /// <summary>
        /// NoFilter and CustomFilter pass every item. Each other filter has one active rule. The
        /// zero filters compare a value EqualTo 0, and the uncategorized filter matches a null
        /// category, an empty one, or MiscStrings.MILCategoryCode.
        /// </summary>
        private void InitFilters()
        {
            NoFilter = new FilterOptions(EstData)
                {
                    IsPassAllFilter = true
                };


            ZeroAgeFilter = new FilterOptions(EstData)
                {
                    Age = new List<RelationalItem> { new RelationalItem(ComparisonEnum.EqualTo, 0) }
                };

            CustomFilter = new FilterOptions(EstData)
            {
                IsPassAllFilter = true
            };

            UnPricedFilter = new FilterOptions(EstData);
            HaveBeenPricedFilter = new FilterOptions(EstData); 

            ZeroUnitCostFilter = new FilterOptions(EstData)
                {
                    TotalRCV = new List<RelationalItem> { new RelationalItem(ComparisonEnum.EqualTo, 0) }
                };

            ZeroDepreciationFilter = new FilterOptions(EstData)
                {
                    Depreciation = new List<RelationalItem> { new RelationalItem(ComparisonEnum.EqualTo, 0) }
                };


            UncategorizedItemsFilter = new FilterOptions(EstData)
                {
                    Categories = new HashSet<string>
                        {
                            null,   
                            string.Empty,
                            MiscStrings.MILCategoryCode
                        }
                };

            // The active filter flags are added after construction, which is what makes each
            // filter apply its rule.
            UnPricedFilter.ActiveFilters.Add(FilterOptions.Filter.UnPriced);
            HaveBeenPricedFilter.ActiveFilters.Add(FilterOptions.Filter.HaveBeenPricedForAnyOption);
            ZeroAgeFilter.ActiveFilters.Add(FilterOptions.Filter.ZeroAge);
            ZeroUnitCostFilter.ActiveFilters.Add(FilterOptions.Filter.ZeroUnitCost);
            ZeroDepreciationFilter.ActiveFilters.Add(FilterOptions.Filter.ZeroDepreciation);
            UncategorizedItemsFilter.ActiveFilters.Add(FilterOptions.Filter.UncategorizedItems);
            
        }

        /// <summary>
        /// Sends RefreshFilteredCountGroupingControl so the grouping control updates its filtered
        /// counts, then starts a full grid refresh if the grid exists; the returned task is not
        /// awaited.
        /// </summary>
        private void OneDayThisWillNotCallRefreshOnTheWholeGrid()
        {
            Messenger.Send(new RefreshFilteredCountGroupingControl());
            if (_inventoryGridViewModel != null)
                _inventoryGridViewModel.Refresh();
        }

        #endregion

        #region New View Filter

        /// <summary>
        /// Looked up on each access from the estimate, so it is the same messenger used by
        /// RegisterForMessages.
        /// </summary>
        public GalaSoft.MvvmLight.Messaging.Messenger Messenger {get { return EstimateMessenger.GetMessenger(EstData); }}

        /// <summary>
        /// Every set raises a change notification, and EnableOrDisableCommands and DisableCommands
        /// raise it once more afterwards.
        /// </summary>
        public bool IsViewFilterEnabled
        {
            get
            {
                return _isViewFilterEnabled;
            }

            set
            {
                _isViewFilterEnabled = value;
                OnChange(() => IsViewFilterEnabled);
            }
        }

        private bool _isViewFilterEnabled;

        /// <summary>
        /// Every set raises a change notification; the value follows the read-only flag in
        /// EnableOrDisableCommands.
        /// </summary>
        public bool ReferenceSearchEnabled
        {
            get
            {
                return _referenceSearchEnabled;
            }

            set
            {
                _referenceSearchEnabled = value;
                OnChange(() => ReferenceSearchEnabled);
            }
        }

        private bool _referenceSearchEnabled;

        /// <summary>
        /// Reads true only when filtering is enabled and at least one filter is active. Setting
        /// true with no active filters therefore still reads false.
        /// </summary>
        public bool UseViewFilter
        {
            get
            {
                return EstDataPriceList.ItemViewFilterOptions.Enabled &&
                       EstDataPriceList.ItemViewFilterOptions.ActiveFilters.Count > 0;
            }

            // The filter is recalculated and the grid refreshed on every set, even if the value is
            // unchanged.
            set
            {
                EstDataPriceList.ItemViewFilterOptions.Enabled = value;
                EstDataPriceList.ItemViewFilterOptions.RefreshFilter();
                OneDayThisWillNotCallRefreshOnTheWholeGrid();
            }
        }

        /// <summary>
        /// The setter raises no change notification; CloseViewFilterMenu raises it explicitly.
        /// </summary>
        public bool IsViewFilterMenuOpen { get; set; }

        /// <summary>
        /// The drop-down item that carries the user's custom filter; ShowViewFilters and
        /// OnViewFiltersViewClosed read and replace its Filter.
        /// </summary>
        [NotNull]
        private CustomViewFilterMenuItem CustomFilterMenuItem { get; set; }

        /// <summary>
        /// The remove-filters item at the top of the menu; ViewFilterChanged decides whether it is
        /// enabled.
        /// </summary>
        [NotNull]
        private ViewFilterMenuItem NoFilterApplied { get; set; }

        /// <summary>
        /// Set by the view to show the custom filter editor.
        /// </summary>
        [NotNull]
        public Action<ViewFiltersViewModel> PresentViewFilters { get; set; }

        [NotNull]
        public ObservableCollection<IViewFilterMenuItem> ViewFilterDropDownItems { get; set; }

        /// <summary>
        /// Clone of the filter taken before the custom filter editor opens, used to detect edits
        /// when it closes.
        /// </summary>
        [CanBeNull]
        private FilterOptions previousFilter { get; set; }

        internal FilterOptions NoFilter { get; private set; }
        internal FilterOptions ZeroAgeFilter { get; private set; }
        internal FilterOptions UnPricedFilter { get; private set; }
        internal FilterOptions ZeroUnitCostFilter { get; private set; }
        internal FilterOptions ZeroDepreciationFilter { get; private set; }
        internal FilterOptions HaveBeenPricedFilter { get; private set; }
        internal FilterOptions UncategorizedItemsFilter { get; private set; }

        /// <summary>
        /// Unlike the predefined filters, this one has a public setter within the assembly.
        /// </summary>
        internal FilterOptions CustomFilter { get; set; }

        /// <summary>
        /// Builds the drop-down with the remove-filters item first, then refresh, edit custom, the
        /// custom filter and the predefined filters. Each selectable item calls ViewFilterChanged.
        /// </summary>
        private void SetUpViewFilterMenu()
        {
            NoFilterApplied = new ViewFilterMenuItem(EstDataPriceList, NoFilter,
                                                     RS.EWD2_VIEWFILTER_REMOVE_VIEW_FILTERS,ViewFilterChanged);
    
            CustomFilterMenuItem = new CustomViewFilterMenuItem(EstDataPriceList, CustomFilter, RS.CUSTOM_FILTER, ViewFilterChanged);
           
            var unpricedFilterMenuItem = new ViewFilterMenuItem(EstDataPriceList, UnPricedFilter, RS.ITEMS_NOT_PRICED,
                                                                ViewFilterChanged);
            var alreadyPricedFilterMenuItem = new ViewFilterMenuItem(EstDataPriceList, HaveBeenPricedFilter, RS.ITEM_PRICED,
                                                                     ViewFilterChanged);
            var zeroAgeFilterMenuItem = new ViewFilterMenuItem(EstDataPriceList, ZeroAgeFilter, RS.ZERO_AGE, ViewFilterChanged);
            var zeroCostFilterMenuItem = new ViewFilterMenuItem(EstDataPriceList, ZeroUnitCostFilter,
                                                                RS.ZERO_UNIT_PRICE,
                                                                ViewFilterChanged);
            var zeroDepFilterMenuItem = new ViewFilterMenuItem(EstDataPriceList, ZeroDepreciationFilter,
                                                               RS.ZERO_DEPRECIATION, ViewFilterChanged);
            var uncategorizedItemsFilterMenuItem = new ViewFilterMenuItem(EstDataPriceList, UncategorizedItemsFilter,
                                                                          RS.ITEMS_UNCATEGORIZED,
                                                                          ViewFilterChanged);
            var customFilterMenuItem = new EditCustomViewFilterMenuItem(ShowViewFilters);
            var refreshFilteringMenuItem = new RefreshViewFilterMenuItem(ViewFilterChanged);
            // The remove option starts disabled; ViewFilterChanged enables it once some other item
            // is active.
            NoFilterApplied.IsEnabled = false;
            ViewFilterDropDownItems = new ObservableCollection<IViewFilterMenuItem>
                {
                    NoFilterApplied,
                    refreshFilteringMenuItem,
                    customFilterMenuItem,
                    CustomFilterMenuItem,
                    unpricedFilterMenuItem,
                    alreadyPricedFilterMenuItem,
                    zeroAgeFilterMenuItem,
                    zeroDepFilterMenuItem,
                    zeroCostFilterMenuItem,
                    uncategorizedItemsFilterMenuItem
                };

            
        }

        /// <summary>
        /// Makes the custom filter the live filter and snapshots a Clone of it before the editor
        /// opens. The close handler removes itself through EventHandlerReference, so it runs once
        /// per opening.
        /// </summary>
        private void ShowViewFilters()
        {
            CloseViewFilterMenu();
            EstDataPriceList.ItemViewFilterOptions = CustomFilterMenuItem.Filter;
            previousFilter = EstDataPriceList.ItemViewFilterOptions.Clone() as FilterOptions;
            var viewModel = new ViewFiltersViewModel(EstDataPriceList);
            var eventHandler = new Ixrerio.MP.EWD.Model.EventHandlerReference<ViewModelBaseEventArgs>();
            var temp = new EventHandler<ViewModelBaseEventArgs>((sender, args) =>
               {
                   OnViewFiltersViewClosed();
                   viewModel.ViewModelFinished -= eventHandler.Handler;
               });
            eventHandler.Handler = temp;
            viewModel.ViewModelFinished += eventHandler.Handler;

            PresentViewFilters.RunAction(viewModel);
        }

        /// <summary>
        /// Applies the edited filter only when it differs from the snapshot by the FilterOptions !=
        /// comparison; otherwise nothing is refreshed.
        /// </summary>
        private void OnViewFiltersViewClosed()
        {
            if (previousFilter != EstDataPriceList.ItemViewFilterOptions)
            {
                CustomFilterMenuItem.Filter = EstDataPriceList.ItemViewFilterOptions;
                ViewFilterChanged();
            }
        }

        /// <summary>
        /// Closes the menu, enables filtering exactly when some filter is active, recalculates the
        /// filter and refreshes the grid. It then updates every menu item's active state.
        /// </summary>
        private void ViewFilterChanged()
        {
            CloseViewFilterMenu();
            EstDataPriceList.ItemViewFilterOptions.Enabled = EstDataPriceList.ItemViewFilterOptions.ActiveFilters.Count > 0;
            EstDataPriceList.ItemViewFilterOptions.RefreshFilter();
            OnChange(() => UseViewFilter);
            OneDayThisWillNotCallRefreshOnTheWholeGrid();

            foreach (var menuItem in ViewFilterDropDownItems)
            {
                menuItem.UpdateActiveStatus();
            }

            // The first active item decides the remove option. If that item is the remove option
            // itself, it is disabled; if no item is active, its state is left unchanged.
            foreach (var item in ViewFilterDropDownItems)
            {
                if (item.IsActive)
                {
                    NoFilterApplied.IsEnabled = item != NoFilterApplied;
                    NoFilterApplied.UpdateActiveStatus();
                    break;
                }
            }
        }

        /// <summary>
        /// IsViewFilterMenuOpen raises nothing itself, so the change is raised here to close the
        /// bound menu.
        /// </summary>
        private void CloseViewFilterMenu()
        {
            IsViewFilterMenuOpen = false;
            OnChange(() => IsViewFilterMenuOpen);
        }

        #endregion
    }

  
}
