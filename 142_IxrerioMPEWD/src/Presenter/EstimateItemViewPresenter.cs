/*
 * Runs the estimate items tab. Most child presenters are built the first time they are read: the
 * line-item pad, two grouping trees, two macro lists, the component list, supporting events, base
 * service charge and labor minimums. They share the category and transfer-item collections and the
 * dispatcher captured at construction. Estimate-wide notifications arrive through
 * EstData.UIExchange and are moved onto that dispatcher. There they flag grouping changes and,
 * unless the tab is suppressed, refresh the current group and subtotals. Search-pad picks become
 * transfer items that are appended, inserted or swapped into the selected row while UIExchange is
 * detached. CleanUp removes the handlers that the constructor and the lazy getters attach.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Core.Data;
using Core.Data.Search;
using Core.Interface.ITables;
using Core.MP.Model;
using static Core.MP.Model.MessageBoxModel;
using static Core.MP.Model.SmartListModel;
using Core.Sys;
using Ixrerio.Busi.Dim;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Model.LinHelpers;
using Ixrerio.MP.EWD.Model.Macro;
using Ixrerio.MP.EWD.Model.Search;
using Ixrerio.MP.EWD.Presenter.Macro;
using Ixrerio.MP.EWD.ViewModel.Search;
using Ixrerio.MP.EWD.ViewModel.XactContents;

namespace Ixrerio.MP.EWD.Presenter
{
    /// <summary>
    /// Implements IEstimateWriterTab. Refresh re-enables UI exchange handling and then either opens
    /// the price list picker or runs FinishRefresh. DeactivateTab suppresses UI exchange handling
    /// again until the next Refresh.
    /// </summary>
    public class EstimateItemViewPresenter : Presenter<EstimateItemViewModel>, IEstimateWriterTab
    {
        #region Constants
        /// <summary>
        /// Property name raised through OnChange after OnChangeFilterType switches the label
        /// filter, so bindings re-read the current filter.
        /// </summary>
        public const string PROPERTY_CURRENT_FILTER = "CurrentFilter";
        public const string PROPERTY_IS_FILTER_AVAILABLE = "IsFilterAvailable";
        #endregion

        #region Fields
        /// <summary>
        /// True only while the items page is the current page. EstimateItemIndex sets it, and
        /// IsFiltersAvailable reads it.
        /// </summary>
        private bool bShowFilters = false;
        /// <summary>
        /// One collection instance shared with LinPadContainerModel. It is cleared and refilled in
        /// place so the pad's binding keeps the same reference.
        /// </summary>
        readonly BatchObservableCollection<CategoryInfo> _categoryCollection;
        /// <summary>
        /// Handed to LinPadContainerModel when the container is built and also exposed read-only
        /// through TransferItemCollection.
        /// </summary>
        readonly BatchObservableCollection<IQuickEntryRow> _transferItemCollection;
        /// <summary>
        /// Dispatcher of the thread that constructed the presenter. UIExchange callbacks are
        /// marshalled to it, and it is passed to child presenters.
        /// </summary>
        readonly Dispatcher _dispatcher;
        /// <summary>
        /// Set true by the constructor and by DeactivateTab, and false by Refresh. While true,
        /// HandleUIExchangeForEstimateItemView still records grouping flags but skips the
        /// current-group refresh and the subtotal updates.
        /// </summary>
        bool _suppressUiExchange;
        /// <summary>
        /// Holds only the most recent duplicate dialog. Each OnShowDuplicateChecker call replaces
        /// it, so CleanUp unhooks just that one.
        /// </summary>
        DuplicateItemDialog _duplicateItemDialog;
        /// <summary>
        /// Stays null until the asynchronous callback started in the constructor delivers the text.
        /// ReplaceSelectedItem falls back to RS.VENDOR_ITEMS while it is null.
        /// </summary>
        [CanBeNull] string _genericMILText;
        #endregion

        #region Events

        /// <summary>
        /// Forwarded into each DuplicateItemDialog's ShowPLAskUserView, so whoever subscribes here
        /// receives that dialog's requests.
        /// </summary>
        public event Action<PLAskUserPresenter> ShowPlAskUserAction;
        /// <summary>
        /// The host assigns these actions to show dialogs and views. The presenter invokes them
        /// with null-conditional calls or through SysAction.RunAction, and MacroHelper reads them
        /// again at each call.
        /// </summary>
        public Action<MacroSavePresenter> OnMacroSave;
        public Action<MacroSLDialogPresenter> OnMacroRetrieve;
        public Action<LinDupPresenter> ShowLinDupView;
        public Action<PLAskUserPresenter> OnShowPlAskUser;
        public Action<string, MessageBoxDialogClosed> ShowWarning;
        public Action RecalculateGrandTotals;
        public Action<EstimateItemsView,Object> PresentContent;
        public Action LaborSummaryToExcel;
        public Action<ItemFeatureComparisonViewModel> CompareItemsAction;
        public Action<VariationSLPresenter> ShowVariationSL;
        public Action<EstimateUIDoc> ResetLayout;
        public Action<EstimateUIDoc> SetLowResLayout;
        #endregion

        #region Properties
        /// <summary>
        /// Reading this creates the LinPad container presenter if it does not exist yet.
        /// </summary>
        public string LinPadHeader => LinPadContainerItemPresenter.LinPadHeader;
        public bool IsFiltersAvailable
        {
            get
            {
                // All three conditions must hold: the line item data is not a summary, the model
                // allows component filters, and the items page is selected.
                return !LineItemData.IsSummary && _model.IsCompontentsFiltersAvailable && bShowFilters;
            }
        }
        /// <summary>
        /// Rebuilds the categories for the current LINLabelFilter on the calling thread. The caller
        /// must set the filter first.
        /// </summary>
        private void ResetCategoryCollection()
        {
            _categoryCollection.Clear();
            // Items are added one by one into the existing shared collection instead of replacing
            // it.
            EstDataPriceList.GetValidCategoriesList(EstData.UI.LINLabelFilter).ForEach(i=> _categoryCollection.Add(i));
        }
        bool _isGroupingVisible;
        public bool IsGroupingVisible
        {
            get { return _isGroupingVisible; }
            set
            {
                _isGroupingVisible = value;
                OnChange(() => IsGroupingVisible);
            }
        }
        bool _isSearchPaneVisible;
        public bool IsSearchPaneVisible
        {
            get { return _isSearchPaneVisible; }
            set
            {
                _isSearchPaneVisible = value;
                OnChange(() => IsSearchPaneVisible);
            }
        }
        bool _isMacrosPaneVisible;
        public bool IsMacrosPaneVisible
        {
            get { return _isMacrosPaneVisible; }
            set
            {
                _isMacrosPaneVisible = value;
                OnChange(() => IsMacrosPaneVisible);
            }
        }
        /// <summary>
        /// Maps the selected page to and from the EstItemViewPage enum by its integer value.
        /// </summary>
        public int EstimateItemIndex
        {
            get { return (int)_model.EstimateCurrentTabView; }
            set
            {
                _model.EstimateCurrentTabView = (EstimateItemViewModel.EstItemViewPage)value;
                if(_model.EstimateCurrentTabView == EstimateItemViewModel.EstItemViewPage.BASE_SERVICE_CHARGE_VIEW)
                {
                    // Base service charge data is reloaded each time that page is selected.
                    _model.EstimateBaseServiceChargeModel.RefreshData();
                }
                // Filters are offered only on the items page. Both notifications follow so the
                // filter bar and the page binding update together.
                bShowFilters = _model.EstimateCurrentTabView == EstimateItemViewModel.EstItemViewPage.ITEMS_VIEW;
                OnChange(nameof(IsFiltersAvailable));
                OnChange(nameof(EstimateItemIndex));
            }
        }
        bool _isFilteredViewTextVisible;
        public bool IsFilteredViewTextVisible
        {
            get { return _isFilteredViewTextVisible; }
            set
            {
                _isFilteredViewTextVisible = value;
                OnChange(() => IsFilteredViewTextVisible);
            }
        }

        /// <summary>
        /// Lazily built children capture this value when they are created. Later changes reach them
        /// only through SetReadOnly.
        /// </summary>
        bool IsReadOnly => _model.IsReadOnly;
     
        public EDPL EstDataPriceList => _model.EstDataPriceList;
        EstData EstData => _model.EstData;
        public LineItemData LineItemData => _model.LineItemData;

        /// <summary>
        /// Assigned to _model.ReloadCategories. It clears the shared collection and hands the
        /// refill to SetCurrentPriceListUpdateCategoryCollection.
        /// </summary>
        private void ResetCategoryCollectionAsync()
        {
            _categoryCollection.Clear();
            this.SetCurrentPriceListUpdateCategoryCollection(_categoryCollection);
        }

        /// <summary>
        /// Order matters here. The dispatcher and both collections must exist before anything can
        /// build the LinPad container. Selecting page 0 runs the EstimateItemIndex setter. UI
        /// exchange handling then stays suppressed until the first Refresh.
        /// </summary>
        public EstimateItemViewPresenter(EstimateItemViewModel model) : base(model)
        {
            // Lets the model trigger a category reload without holding a reference to the
            // presenter.
            _model.ReloadCategories = ResetCategoryCollectionAsync;
            _dispatcher = GetDispatcher();
            _categoryCollection = new BatchObservableCollection<CategoryInfo>();
            this.SetCurrentPriceListUpdateCategoryCollection(_categoryCollection);
            _transferItemCollection = new BatchObservableCollection<IQuickEntryRow>();
            // Estimate-wide notifications start arriving from here on. CleanUp removes this
            // handler.
            EstData.UIExchange.EstUICommunicate += HandleUIExchangeForEstimateItemView;
            InitializeVisibilities();
            // Goes through the setter, so bShowFilters and the change notifications are computed
            // for page 0.
            EstimateItemIndex = 0;
            // Notifications received before the tab's first Refresh only mark grouping changes and
            // do not refresh the view.
            _suppressUiExchange = true;
            LineItemData.Warning += ShowLineDataItemWarning;
            LineItemData.ShowDuplicateChecker += OnShowDuplicateChecker;
            _model.EstDataPriceList.OnFiltersChanged += FiltersChanged;
            RefreshViewFiltersCommand = new RelayCommand(OnRefreshViewFilters);
            ChangeFilterTypeCommand = new RelayCommand<LabelFilters>(OnChangeFilterType);
            CurrentPriceList = string.Empty;
            // The callback stores the text whenever it arrives. Until then _genericMILText stays
            // null.
            EstData.Xm8State.GenericMILTextAsync(s => _genericMILText = s);
            // Other code can send GetQuickEntryPresenterMessage to obtain the quick entry
            // presenter. Unregistered in CleanUp.
            EstimateMessenger.GetMessenger(EstData).Register<GetQuickEntryPresenterMessage>(this, ReturnQuickEntyPresenterMessage);
        }

        /// <summary>
        /// Fills the message in place. Reading LinPadContainerItemPresenter here builds the
        /// container if it does not exist yet.
        /// </summary>
        private void ReturnQuickEntyPresenterMessage(GetQuickEntryPresenterMessage getQuickEntryPresenterMessage)
        {
            getQuickEntryPresenterMessage.QuickEntryPresenter = LinPadContainerItemPresenter.QuickEntryPresenter;
        }

        /// <summary>
        /// Dispatcher.CurrentDispatcher belongs to the calling thread, so all marshalling targets
        /// the thread that constructs this presenter.
        /// </summary>
        [NotNull]
        private static Dispatcher GetDispatcher()
        {
            return Dispatcher.CurrentDispatcher;
        }

        /// <summary>
        /// Reverses the constructor and getter subscriptions. The checks test the backing fields,
        /// not the lazy properties, so cleanup never creates a child presenter just to tear it
        /// down.
        /// </summary>
        public void CleanUp()
        {
            if (_model != null)
            {
                // Clearing the delegate stops the model from calling back into this presenter
                // after cleanup.
                _model.ReloadCategories = null;
            }

            EstimateMessenger.GetMessenger(EstData).Unregister<GetQuickEntryPresenterMessage>(this);

            if (EstData != null)
            {
                EstData.UIExchange.EstUICommunicate -= HandleUIExchangeForEstimateItemView;
            }

            LineItemData.Warning -= ShowLineDataItemWarning;
            LineItemData.ShowDuplicateChecker -= OnShowDuplicateChecker;

            if (_linPadContainerItemPresenter != null)
            {
                _linPadContainerItemPresenter.RetrieveMacro -= RetrieveMacro;
                _linPadContainerItemPresenter.Search -= Search;

                if (_linPadContainerItemPresenter.QuickEntryPresenter != null)
                {
                    // Must be the same grouping presenter instance that was hooked when the
                    // container was built, or the handler stays attached.
                    _linPadContainerItemPresenter.QuickEntryPresenter.MarkFromSumItem -= EstimateItemsGroupingControlPresenter.MarkFromInfo;
                }
                _linPadContainerItemPresenter.UnHookSearchCompletedHandler -= UnHookSearchCompletedHandler;

                var quickEntryPresenter = _linPadContainerItemPresenter.QuickEntryPresenter;
                quickEntryPresenter.SelectedRowsChanged -= SelectedRowsChanged;
                quickEntryPresenter.RowsDeleted -= QuickEntryRowsDeleted;
                quickEntryPresenter.SaveLineItemsMacro -= SaveLineItemsMacro;

                // The container is unhooked from this presenter first and then told to release its
                // own resources.
                _linPadContainerItemPresenter.CleanUp();
            }

            if (_estimateItemsGroupingControlPresenter != null)
            {
                _estimateItemsGroupingControlPresenter.SaveMacro = null;
                _estimateItemsGroupingControlPresenter.RetrieveMacro = null;
                _estimateItemsGroupingControlPresenter.SelectionChanged -= GroupingSelectionChanged;
                _estimateItemsGroupingControlPresenter.Cleanup();
            }

            if (_componentsGroupingControlPresenter != null)
            {
                _componentsGroupingControlPresenter.SaveMacro = null;
                _componentsGroupingControlPresenter.RetrieveMacro = null;
                _componentsGroupingControlPresenter.SelectionChanged -= GroupingSelectionChanged;
            }

            if (_linPadMacroSLPresenter != null)
            {
                _linPadMacroSLPresenter.RunMacros -= RunMacros;
            }

            if (_componentsMacroSLPresenter != null)
            {
                _componentsMacroSLPresenter.RunMacros -= RunMacros;
            }

            if (_macroHelper != null)
            {
                _macroHelper.RefreshMacroList -= RefreshMacroLists;
            }

            if (SearchPadViewModel != null)
            {
                SearchPadViewModel.AddItemFromSearch -= AddItemFromSearch;
                SearchPadViewModel.AddItemFromLANNERA -= AddItemFromLANNERA;
                SearchPadViewModel.AddMILItemsFromSearch -= AddMilItemsFromSearch;
                SearchPadViewModel.SearchPriceListControlViewModel.AddAutoSuggestItem -= AddItemFromSearch;
                SearchPadViewModel.SetVerifyPriceNote -= AttachNoteToSelectedQuickEntryItem;
                SearchPadViewModel.AttachNoteToItem -= AttachNoteToItem;
                SearchPadViewModel.SubmitItemsToEntry -= AddSearchResultItemsToEstimate;
                SearchPadViewModel.SubmitItemForReplacement -= ReplaceSelectedItemWithSearchResult;
                SearchPadViewModel.SubmitPriceListItemsForEntry = null;
                SearchPadViewModel.SubmitPriceListItemForReplacement = null;
                SearchPadViewModel.CompareItemsAction = null;
                SearchPadViewModel.CleanUpViewModel();
                // With the view model gone, Search, SelectedRowsChanged and SetReadOnly treat the
                // search pad as absent.
                SearchPadViewModel = null;
            }

            if (_duplicateItemDialog != null)
            {
                _duplicateItemDialog.ShowPLAskUserView -= ShowPlAskUserAction;
            }

            _model.EstDataPriceList.OnFiltersChanged -= FiltersChanged;
        }

        #region Estimate Items Grouping
        /// <summary>
        /// Built on first read of EstimateItemsGroupingControlPresenter. Grouping notifications and
        /// building the LinPad container can both trigger that read.
        /// </summary>
        GroupingControlPresenter _estimateItemsGroupingControlPresenter;

        #endregion Estimate Items Grouping

        #region Components Grouping
        GroupingControlPresenter _componentsGroupingControlPresenter;
        #endregion Components Grouping

        #region LinPad Macros
        /// <summary>
        /// Null until LinPadMacroSLPresenter is first read. RefreshMacroLists and SetReadOnly skip
        /// it until then.
        /// </summary>
        [CanBeNull] MacroSLPresenter _linPadMacroSLPresenter;

        [NotNull]
        public MacroSLPresenter LinPadMacroSLPresenter
        {
            get
            {
                if (_linPadMacroSLPresenter == null)
                {
                    // The model is stored on _model so the view can bind to it. The read-only flag
                    // is fixed at creation time.
                    _model.LinPadMacroSLModel = new MacroSLModel(_model.State, _model.EstDataPriceList, "" , SLFlags.SL_NONE, IsReadOnly, false);

                    _linPadMacroSLPresenter = new MacroSLPresenter(_model.LinPadMacroSLModel);
                    // Macros chosen in this list run through the shared RunMacros handler.
                    _linPadMacroSLPresenter.RunMacros += RunMacros;
                }
                return _linPadMacroSLPresenter;
            }
        }
        #endregion LinPad Macros

        #region Components Macro
        /// <summary>
        /// Null until ComponentsMacroSLPresenter is first read. RefreshMacroLists skips it until
        /// then.
        /// </summary>
        [CanBeNull] MacroSLPresenter _componentsMacroSLPresenter;

        [NotNull]
        public MacroSLPresenter ComponentsMacroSLPresenter
        {
            get
            {
                if (_componentsMacroSLPresenter == null)
                {
                    // Same arguments as the LinPad macro list. The two lists differ only in which
                    // model property they fill.
                    _model.ComponentsMacroSLModel = new MacroSLModel(_model.State, _model.EstDataPriceList, "", SLFlags.SL_NONE, IsReadOnly, false);

                    _componentsMacroSLPresenter = new MacroSLPresenter(_model.ComponentsMacroSLModel);
                    _componentsMacroSLPresenter.RunMacros += RunMacros;
                }

                return _componentsMacroSLPresenter;
            }
        }
        #endregion Components Macro

        #region Supporting Event List

        /// <summary>
        /// Built on first read of EstimateSupportingListPresenter.
        /// </summary>
        [CanBeNull]
        EstimateSupportingEventListPresenter _estimateSupportingListPresenter;

        [NotNull]
        public EstimateSupportingEventListPresenter EstimateSupportingListPresenter
        {
            get
            {
                if (_estimateSupportingListPresenter == null)
                {
                    // Receives ReflectChangesInPriceListAsync so edits made in the list can be
                    // pushed back to the price list.
                    _model.EstimateSupportingListModel = new EstimateSupportingEventListModel(EstData,EstDataPriceList, IsReadOnly, EstDataPriceList.ReflectChangesInPriceListAsync);
                                   
                    _estimateSupportingListPresenter = new EstimateSupportingEventListPresenter(_model.EstimateSupportingListModel);
                }

                return _estimateSupportingListPresenter;
            }
        }

        #endregion Supporting Event List

        #region Component List

        /// <summary>
        /// Built either on first read of ComponentListPresenter or, with group marks already
        /// applied, by the idle-priority action in RefreshForCurrentGroup.
        /// </summary>
        [CanBeNull]
        ComponentListPresenter _componentListPresenter;

        [NotNull]
        public ComponentListPresenter ComponentListPresenter
        {
            get
            {
                if (_componentListPresenter == null)
                {
                    // The price-list reflect callback is the first argument here, unlike the
                    // supporting list model, which takes it last.
                    _model.ComponentListModel = new ComponentListModel(EstDataPriceList.ReflectChangesInPriceListAsync, EstData, EstDataPriceList);
                    
                    _componentListPresenter = new ComponentListPresenter(_model.ComponentListModel) {ReadOnly = IsReadOnly};
                }

                return _componentListPresenter;
            }
        }

        #endregion Component List

        #region Quick Entry Items
        /// <summary>
        /// Null until LinPadContainerItemPresenter is read, which many operations do implicitly,
        /// such as tag updates, replacement and message replies.
        /// </summary>
        [CanBeNull]
        LinPadContainerPresenter _linPadContainerItemPresenter;

        [NotNull]
        public LinPadContainerPresenter LinPadContainerItemPresenter
        {
            get
            {
                if (_linPadContainerItemPresenter == null)
                {
                    // Shares _transferItemCollection and _categoryCollection, so later in-place
                    // refills show up in the pad.
                    _model.LinPadContainerItemModel = new LinPadContainerModel(LineItemData, _transferItemCollection, _categoryCollection, _model.UseExpressView);

                    _linPadContainerItemPresenter = new LinPadContainerPresenter(_dispatcher, _model.LinPadContainerItemModel);
                    _linPadContainerItemPresenter.RetrieveMacro += RetrieveMacro;
                    _linPadContainerItemPresenter.Search += Search;

                    if (_linPadContainerItemPresenter.QuickEntryPresenter != null)
                    {
                        // Reading EstimateItemsGroupingControlPresenter here builds the items
                        // grouping presenter as a side effect if it does not exist yet.
                        _linPadContainerItemPresenter.QuickEntryPresenter.MarkFromSumItem += EstimateItemsGroupingControlPresenter.MarkFromInfo;
                    }
                    _linPadContainerItemPresenter.UnHookSearchCompletedHandler += UnHookSearchCompletedHandler;

                    var quickEntryPresenter = _linPadContainerItemPresenter.QuickEntryPresenter;
                    quickEntryPresenter.SelectedRowsChanged += SelectedRowsChanged;
                    quickEntryPresenter.SaveLineItemsMacro += SaveLineItemsMacro;
                    quickEntryPresenter.RowsDeleted += QuickEntryRowsDeleted;

                    // Runs after the field is assigned, so SetReadOnly reaches the new container
                    // as well as any children that already exist.
                    SetReadOnly(EstData.IsReadOnlyStatus());
                }

                return _linPadContainerItemPresenter;
            }
        }
        #endregion
        #region Base Service Charge
        /// <summary>
        /// Built on first read. The EstimateItemIndex setter calls RefreshData on its model when
        /// the base service charge page is selected.
        /// </summary>
        [CanBeNull]
        EstimateBaseServiceChargeListPresenter _estimateBaseServiceChargePresenter;

        [NotNull]
        public EstimateBaseServiceChargeListPresenter EstimateBaseServiceChargePresenter
        {
            get
            {
                if(_estimateBaseServiceChargePresenter == null)
                {
                    // Receives both the EDPL wrapper and its PL, plus the reflect-changes
                    // callback.
                    _model.EstimateBaseServiceChargeModel = new EstimateBaseServiceChargeListModel(IsReadOnly
                                                                                                    , EstData
                                                                                                    , EstDataPriceList
                                                                                                    , _model.EstDataPriceList.PL
                                                                                                    , EstDataPriceList.ReflectChangesInPriceListAsync);
                    _estimateBaseServiceChargePresenter = new EstimateBaseServiceChargeListPresenter(_model.EstimateBaseServiceChargeModel);
                }
                return _estimateBaseServiceChargePresenter;
            }
        }
        #endregion

        #region Search
        public SearchPadViewModel SearchPadViewModel { get; private set; }
        #endregion
        #region Labor Minimums
        /// <summary>
        /// Built on first read and shares this presenter's dispatcher.
        /// </summary>
        [CanBeNull]
        private LaborMinimumsPresenter _laborMinimumsPresenter;

        [NotNull]
        public LaborMinimumsPresenter LaborMinimumsPresenter
        {
            get
            {
                if(_laborMinimumsPresenter == null)
                {
                    _model.LaborMinimumsModel = new LaborMinimumsModel(_model.EstDataPriceList);
                    _laborMinimumsPresenter = new LaborMinimumsPresenter(_model.LaborMinimumsModel,_dispatcher);
                }
                return _laborMinimumsPresenter;
            }
        }
        #endregion
        #endregion
        #region Filters

        /// <summary>
        /// Hooked to EstDataPriceList.OnFiltersChanged so the view re-reads ViewFiltersEnabled.
        /// </summary>
        private void FiltersChanged()
        {
            OnChange(nameof(ViewFiltersEnabled));
        }

        public bool ViewFiltersEnabled
        {
            // False when no filter options object exists, so the filter controls stay disabled
            // instead of failing.
            get { return _model.EstDataPriceList.ItemViewFilterOptions != null && _model.EstDataPriceList.ItemViewFilterOptions.Enabled; }
        }

        [NotNull]
        public ICommand RefreshViewFiltersCommand { get; private set; }

        public ICommand ChangeFilterTypeCommand { get; private set; }

        /// <summary>
        /// Does nothing until the container and its quick entry presenter exist. Then it refreshes
        /// the filter, redraws the rows and raises OnFiltersChanged, which reaches FiltersChanged
        /// here.
        /// </summary>
        private void OnRefreshViewFilters()
        {
            if (_linPadContainerItemPresenter != null && _linPadContainerItemPresenter.QuickEntryPresenter != null)
            {
                EstDataPriceList.ItemViewFilterOptions.RefreshFilter();
                _linPadContainerItemPresenter.QuickEntryPresenter.RefreshQuickEntry();
                EstDataPriceList.OnFiltersChanged?.Invoke();
            }
        }

        /// <summary>
        /// Label filter switching applies only to IsTAM estimates. For all others the command is
        /// ignored.
        /// </summary>
        void OnChangeFilterType(LabelFilters filterType)
        {
            if(!EstData.IsTAM)
            {
                return;
            }
            // Must come before ResetCategoryCollection, which reads this filter to choose the
            // categories.
            EstData.UI.LINLabelFilter = filterType;
            ResetCategoryCollection();
            LinPadContainerItemPresenter.QuickEntryPresenter.RefreshQuickEntry();
            // The macro lists are refreshed too, after the categories and rows.
            RefreshMacroLists();
            OnChange(PROPERTY_CURRENT_FILTER);
        }

        /// <summary>
        /// Does nothing until the component list model has been built.
        /// </summary>
        public void RefreshComponents()
        {
            if (_model.ComponentListModel != null)
            {
                _model.ComponentListModel.RefreshData();
            }
        }

        /// <summary>
        /// Refreshes only the macro lists that already exist.
        /// </summary>
        public void RefreshMacroLists()
        {
            if (_linPadMacroSLPresenter != null)
            {
                _linPadMacroSLPresenter.RefreshMacro();
            }
            if (_componentsMacroSLPresenter != null)
            {
                _componentsMacroSLPresenter.RefreshMacro();
            }
        }

        public void SendToExcel()
        {
            // Export failures come back through sError instead of an exception, and only a
            // non-empty message is shown.
            Busi.ExcelUtil.SendQuickEntryToExcel(_model.EstDataPriceList.ED, out string sError);

            if (!string.IsNullOrEmpty(sError))
            {
                ShowError(sError);
            }
        }

        /// <summary>
        /// Sets the model flag, sets or clears the READONLY bit in LineItemData.Flags, then passes
        /// the state to each listed child presenter and the search pad that already exist.
        /// </summary>
        public void SetReadOnly(bool isReadOnly)
        {
            _model.IsReadOnly = isReadOnly;

            if (isReadOnly)
            {
                // Example: with Flags holding other bits, |= adds READONLY and &= ~ removes only
                // that bit, leaving the others unchanged.
                LineItemData.Flags |= LinFlags.READONLY;
            }
            else
            {
                LineItemData.Flags &= ~LinFlags.READONLY;
            }

            if (_estimateItemsGroupingControlPresenter != null)
            {
                _estimateItemsGroupingControlPresenter.SetReadOnly(isReadOnly);
            }

            if (_componentsGroupingControlPresenter != null)
            {
                _componentsGroupingControlPresenter.SetReadOnly(isReadOnly);
            }

            if (_componentListPresenter != null)
            {
                _componentListPresenter.ReadOnly = isReadOnly;
            }

            if (_linPadContainerItemPresenter != null)
            {
                _linPadContainerItemPresenter.SetReadOnly(isReadOnly);
            }

            if (_linPadMacroSLPresenter != null)
            {
                _linPadMacroSLPresenter.SetReadOnly(isReadOnly);
            }

            if (SearchPadViewModel != null)
            {
                SearchPadViewModel.IsReadOnly = isReadOnly;
            }
        }

        public void DeactivateTab()
        {
            _suppressUiExchange = true;
        }

        /// <summary>
        /// All three panes start visible. Each setter raises its own change notification.
        /// </summary>
        private void InitializeVisibilities()
        {
            IsGroupingVisible = true;
            IsSearchPaneVisible = true;
            IsMacrosPaneVisible = true;
        }
        #endregion

        #region event handlers
        //Source of last selected estimate item view command. Preferably one of the 
        //menu items of the master view.
        INavigationMenuBarItem _lastSelection;

        /// <summary>
        /// The sender is the grouping model, not the presenter. Its selected IDs are applied to
        /// whichever of the two grouping models it matches. The current group is refreshed even
        /// when the sender matches neither.
        /// </summary>
        void GroupingSelectionChanged(object sender, EventArgs e)
        {
            var gcm = sender as GroupingControlModel;
            if (gcm != null)
            {
                var gm = gcm.GetSelectedIDs();
                if (EstimateItemsGroupingControlModel != null && gcm.Equals(EstimateItemsGroupingControlModel))
                {
                    EstimateItemsGroupingControlModel.MarkAllSelections(gm);
                }
				else if (ComponentsGroupingControlModel != null && gcm.Equals(ComponentsGroupingControlModel))
				{
					ComponentsGroupingControlModel.MarkAllSelections(gm);	
				}
			}

            RefreshForCurrentGroup(); 
        }

        /// <summary>
        /// Forwards line item warnings to the host's ShowWarning action with no close callback.
        /// </summary>
        private void ShowLineDataItemWarning(string message)
        {
            SysAction.RunAction(ShowWarning, message, null);
        }

        /// <summary>
        /// Creates a new dialog on each call, points it at ShowPlAskUserAction and opens it with
        /// the duplicate check data from the price list.
        /// </summary>
        private void OnShowDuplicateChecker(EDPL edpl, EDPL.DuplicateCheckObject duplicateObj, EDPL.DuplicateCheck duplicateCheck)
        {
            _duplicateItemDialog = new DuplicateItemDialog();
            _duplicateItemDialog.ShowPLAskUserView += ShowPlAskUserAction;
            _duplicateItemDialog.OpenPLAskUserView(edpl, duplicateObj, duplicateCheck);
        }

        void QuickEntryRowsDeleted(object sender, QuickEntryRowsDeletedEventArgs e)
        {
        }
        /// <summary>
        /// May be raised on any thread. The work is wrapped in runner, which runs inline when
        /// already on the captured dispatcher and is otherwise queued with BeginInvoke, so every UI
        /// update happens on that thread.
        /// </summary>
        void HandleUIExchangeForEstimateItemView(object sender, EstUICommunicateEventArgs e)
        {
            Action runner = () =>
            {
                // These two flag blocks run even while _suppressUiExchange is set, so a
                // deactivated tab still knows to rebuild its grouping when it is shown again.
                if (e.HasAnyFlagsSet(CommunicateMessage.RefreshGrouping | CommunicateMessage.GRPLISTSETUP | CommunicateMessage.RefreshGrouping | CommunicateMessage.CHAR_GROUP_CHANGED))
                {
                    // Reading these properties builds both grouping presenters if they do not
                    // exist yet.
                    EstimateItemsGroupingControlPresenter.Model.GroupingStructureModified = true;
                    ComponentsGroupingControlPresenter.Model.GroupingStructureModified = true;
                }

                if (e.HasAnyFlagsSet(CommunicateMessage.GRPSETUP_CURR_PROJ_SHEET | CommunicateMessage.LIN_CURRENT_GROUP_CAT_SELECTION_CHANGED))
                {
                    EstimateItemsGroupingControlPresenter.Model.GroupingSelectionModified = true;
                    ComponentsGroupingControlPresenter.Model.GroupingSelectionModified = true;
                }

                // Example: while the tab is deactivated, LIN_CURRENT_GROUP_CHANGED marks nothing
                // and refreshes nothing. After Refresh clears the flag, the same message runs
                // RefreshForCurrentGroup.
                if (!_suppressUiExchange)
                {
                    if (e.HasAnyFlagsSet(CommunicateMessage.GRPSETUP_CURR_PROJ_SHEET | CommunicateMessage.LIN_CURRENT_GROUP_CHANGED))
                    {
                        RefreshForCurrentGroup();
                    }

                    if (e.HasAnyFlagsSet(CommunicateMessage.GRPSETUP_CURR_PROJ_SHEET | CommunicateMessage.EST_GROUP_SELECTION_CHANGED))
                    {
                        // Both grouping trees get subtotals from the same EstItemsGroupMarks.
                        EstimateItemsGroupingControlPresenter.Model.UpdateGroupSubtotal(EstData.EstItemsGroupMarks);
                        ComponentsGroupingControlPresenter.Model.UpdateGroupSubtotal(EstData.EstItemsGroupMarks);
                    }
                }


                if (e.HasAnyFlagsSet(CommunicateMessage.RefreshMacros))
                {
                    RefreshMacroLists();
                }
                if (e.HasAnyFlagsSet(CommunicateMessage.TagsModified))
                {
                    // The first element of the object[] payload is taken as the tag list. A null
                    // payload, an empty array, or a first element that is not a List<Tag> all give
                    // null.
                    var tags = e.Data == null || ((object[])e.Data).Any() == false ? null :  ((object[])e.Data)[0] as List<Tag>;
                    LinPadContainerItemPresenter.QuickEntryPresenter.UpdateTags(tags);
                }
            };
            if (_dispatcher.CheckAccess())
            {
                runner();
            }
            else
            {
                _dispatcher.BeginInvoke(runner);
            }
        }
        /// <summary>
        /// Waits until the pad has dealt with any pending edit to the previous item. It then
        /// applies the estimate's group marks to the line item data, refreshes the summary and the
        /// rows, and pushes the marks to the component list.
        /// </summary>
        void RefreshForCurrentGroup()
        {
            LinPadContainerItemPresenter.LineItemPadPresenter.CheckForSavePreviousItemAsync(() =>
                                    {
                                        // Must come before the summary and quick entry refreshes,
                                        // which show the items of the marked groups.
                                        LineItemData.GroupMarks = EstData.EstItemsGroupMarks;
                                        LinPadContainerItemPresenter.RefreshSummary();

                                        LinPadContainerItemPresenter.QuickEntryPresenter.RefreshQuickEntry();
                                        // If the component list does not exist yet, it is built at
                                        // ApplicationIdle priority with the marks already set, so
                                        // the current refresh is not delayed.
                                        if (_componentListPresenter == null)
                                        {
                                           
                                            Action action = 
                                                () =>
                                                {
                                                    _model.ComponentListModel = new ComponentListModel(EstDataPriceList.ReflectChangesInPriceListAsync, EstData, EstDataPriceList);
                                                    _componentListPresenter = new ComponentListPresenter(_model.ComponentListModel) {ReadOnly = IsReadOnly, GroupMarks = EstData.EstItemsGroupMarks}
                                                    ;
                                                };
                                            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, action);
                                                
                                        }
                                        else
                                        {
                                            _componentListPresenter.GroupMarks = EstData.EstItemsGroupMarks;
                                        }
                                    });
        }

        /// <summary>
        /// Example: selecting only row 5 loads item 5 as the search pad's current transfer item.
        /// Selecting rows 5 and 7, or a non-positive ID, or an ID EstData cannot find, sets it to
        /// null.
        /// </summary>
        void SelectedRowsChanged(object sender, QuickEntrySelectedRowsChangedEventArgs e)
        {
            var rowIDs = e.SelectedRowIds;
            if (SearchPadViewModel != null && rowIDs != null)
            {
                List<int> quickEntryRowIdList = rowIDs.ToList();
                TransferItemDoc tid = null;
                ItemDoc item;
                if (quickEntryRowIdList.Count == 1 && quickEntryRowIdList[0] > 0 && EstData.Get(quickEntryRowIdList[0], out item))
                {
                    tid = EstData.GetDisplayLinItemCheckForError(item);
                }
                SearchPadViewModel.CurrentTransferItem = tid;
            }
        }
        #endregion

        /// <summary>
        /// Restores the last menu view before refreshing, so the host shows the same page again.
        /// </summary>
        public override void Initialized()
        {
            if (_lastSelection != null)
            {
                SelectionChanged(_lastSelection);
            }

            Refresh();
        }

        #region Labor Summary

        /// <summary>
        /// A new collection is built from EstData on every read, so callers get current figures but
        /// no shared instance.
        /// </summary>
        public ObservableCollection<LaborSummaryComponent> LaborSummaryCollection
        {
            get
            {
                return new ObservableCollection<LaborSummaryComponent>(EstData.GetLaborSummary());
            }
        }

        public bool ShowBaseServiceCharge
        {
            // True only when the effective labor cost model is LCMChoice.BSC.
            get { return EstData.GetEffectiveLaborCostModel() == LCMChoice.BSC; }
        }

        public SmartListDoc LaborSummaryGridSettings
        {
            get
            {
                var matrixState = EstData.UI.SummaryMatrixStateDoc;
                SmartListDoc smartList;
                // Uses the smart list stored under ID 106 in the summary matrix state. Returns
                // null when the state is new or holds no list with that ID.
                if (!matrixState.IsNew && matrixState.SmartListsDoc.GetFromID(106, out smartList))
                {
                    return smartList;
                }
                else
                {
                    return null;
                }
            }
        }
        #endregion

        #region Grouping Control
        /// <summary>
        /// Reads the model stored by the grouping presenter getter. It is null until that getter
        /// has run.
        /// </summary>
        public GroupingControlModel EstimateItemsGroupingControlModel => _model.EstimateItemsGroupingControlModel;

        [NotNull]
        public GroupingControlPresenter EstimateItemsGroupingControlPresenter
        {
            get
            {
                if (_estimateItemsGroupingControlPresenter == null)
                {
                    //Generally IDs are only loaded at Open. If a client creates the estimate in an "unknown" generation,
                    //set things to a big negative number.
                    _model.EstimateItemsGroupingControlModel = new GroupingControlModel(_dispatcher, EstDataPriceList, LineItemData, false, Int32.MinValue, _model.UseExpressView);
                    _estimateItemsGroupingControlPresenter = new GroupingControlPresenter(_model.EstimateItemsGroupingControlModel, true);
                    _estimateItemsGroupingControlPresenter.SaveMacro += SaveMacro;
                    _estimateItemsGroupingControlPresenter.RetrieveMacro += RetrieveMacro;
                    _estimateItemsGroupingControlPresenter.SelectionChanged += GroupingSelectionChanged;
                }

                return _estimateItemsGroupingControlPresenter;
            }
        }

        /// <summary>
        /// Null until ComponentsGroupingControlPresenter has been read.
        /// </summary>
        public GroupingControlModel ComponentsGroupingControlModel => _model.ComponentsGroupingControlModel;

        [NotNull]
        public GroupingControlPresenter ComponentsGroupingControlPresenter
        {
            get
            {
                if (_componentsGroupingControlPresenter == null)
                {
                    //Generally IDs are only loaded at Open. If a client creates the estimate in an "unknown" generation,
                    //set things to a big negative number.
                    _model.ComponentsGroupingControlModel = new GroupingControlModel(_dispatcher, EstDataPriceList, LineItemData, false, Int32.MinValue, _model.UseExpressView);
                    // Both grouping presenters share the macro and selection handlers.
                    // GroupingSelectionChanged tells them apart by comparing the sender with each
                    // model.
                    _componentsGroupingControlPresenter = new GroupingControlPresenter(_model.ComponentsGroupingControlModel, true);
                    _componentsGroupingControlPresenter.SaveMacro += SaveMacro;
                    _componentsGroupingControlPresenter.RetrieveMacro += RetrieveMacro;
                    _componentsGroupingControlPresenter.SelectionChanged += GroupingSelectionChanged;
                }

                return _componentsGroupingControlPresenter;
            }
        }
        #endregion

        #region Macro Helpers
        /// <summary>
        /// Built on first read of MacroHelper and reached by every macro run, save and retrieve
        /// path.
        /// </summary>
        [CanBeNull] MacroHelper _macroHelper;

        [NotNull]
        public MacroHelper MacroHelper
        {
            get
            {
                if (_macroHelper == null)
                {
                    // Each callback is a lambda that reads this presenter's action field at call
                    // time, so handlers the host assigns after creation are still used.
                    _macroHelper = new MacroHelper(_model.EstDataPriceList) { OnMacroRetrieve = obj => OnMacroRetrieve?.Invoke(obj), OnMacroSave = obj => OnMacroSave?.Invoke(obj), OnShowPlAskUser = obj => OnShowPlAskUser?.Invoke(obj), ShowLinDupView = obj => ShowLinDupView?.Invoke(obj), ShowWarning = (str, obj) => ShowWarning?.Invoke(str, obj), ShowVariationSL = obj => ShowVariationSL?.Invoke(obj) };
                    // When the helper reports changed macros, both macro lists are refreshed.
                    _macroHelper.RefreshMacroList += RefreshMacroLists;
                }

                return _macroHelper;
            }
        }

        /// <summary>
        /// Shared handler for both macro list presenters. Reading MacroHelper builds the helper if
        /// needed.
        /// </summary>
        void RunMacros([NotNull] List<string> macroNames)
        {
            MacroHelper.ShowLinDupView = MacroHelper?.ShowLinDupView ?? ShowLinDupView;
            MacroHelper.RunMacros(macroNames);
        }

        void RetrieveMacro()
        {
            MacroHelper.RetrieveMacro();
        }
        public void SaveMacro()
        {
            MacroHelper.SaveMacro();
        }
        /// <summary>
        /// Macros are saved by item ID. The rows are reduced to their IDs in selection order.
        /// </summary>
        void SaveLineItemsMacro(ObservableCollection<IQuickEntryRow> selectedItems)
        {
            var selectedItemIDs = selectedItems.Select(item => item.ID).ToList();
            MacroHelper.SaveLineItemsMacro(selectedItemIDs);
        }


        #endregion
        #region Pricelist
        public string CurrentPriceList { get; set; }
        public string CurrentPricelistFilter { get; set; }
        #endregion
        /// <summary>
        /// Clears suppression first so notifications are handled again. The picker opens only when
        /// the estimate has no price list, the user has not accepted an empty one, and the estimate
        /// is not read-only. Otherwise the refresh finishes right away.
        /// </summary>
        public void Refresh()
        {
			_suppressUiExchange = false;

            if (_estimateItemsGroupingControlPresenter != null)
            {
                // Only grouping presenters that already exist are notified of the tab change.
                _estimateItemsGroupingControlPresenter.TabChanged();
            }

            if (_componentsGroupingControlPresenter != null)
            {
                _componentsGroupingControlPresenter.TabChanged();
            }

            if (string.IsNullOrEmpty(_model.EstData.Prm.PriceList) && !_model.EstData.UserConfirmedEmptyPL && !_model.EstData.IsReadOnly())
            {
                this.OpenPriceListSmartList();
            }
            else
            {
                ((IEstimateWriterTab)this).FinishRefresh();
            }
        }

        /// <summary>
        /// The search pad shows the price list name only when it is loaded, otherwise an empty
        /// string. The current group is then refreshed and the shared categories refilled.
        /// </summary>
        void IEstimateWriterTab.FinishRefresh()
        {
            if(SearchPadViewModel != null)
            {
                SearchPadViewModel.SearchPadHomeViewModel.SetCurrentPriceList(_model.EstDataPriceList.PriceListLoaded ? _model.EstData.Prm.PriceList : "");
            }
            RefreshForCurrentGroup();

            this.SetCurrentPriceListUpdateCategoryCollection(_categoryCollection);
        }

        #region quick entry

        /// <summary>
        /// Sends statistics for an added item only when core tables exist and ADDITEM_STATS is
        /// available. The search pad's text is included when present.
        /// </summary>
        private void DoItemAddedStatsForMILItem([NotNull] SearchResultItem itemInfo, [CanBeNull] SearchResultItem retiredInfo)
        {
            if (EstData.Xm8State.CoreTables != null && EstData.Xm8State.IsAvailable(AvailableEnum.ADDITEM_STATS))
            {
                var stats = new AddedItemStatDoc();

                if (SearchPadViewModel != null && SearchPadViewModel.SearchHomeControlViewModel != null)
                {
                    stats.SearchedText = SearchPadViewModel.SearchHomeControlViewModel.SearchText;
                }

                stats.CopyFromSearchResultItems(itemInfo, retiredInfo);

                // Replacement is detected by comparing the names of the current and Replace
                // activation types as strings.
                if (ItemActivationType.CurrentAction.ToString() == ItemActivationType.Replace.ToString())
                {
                    stats.IsReplacement = true;
                    //add stat info for the replaced item
                    TransferItemDoc previousItem = TransferItemDoc.Create();
                    // Stats are sent only when the replaced item loads and its SketchAlgorithmType
                    // is 0. Otherwise the method returns and sends nothing at all for this item.
                    if (previousItem.GetFromLinObj(EstData, LineItemData.PreviousItemID) != Busi.Transfer.ErrorStatus.Success
                        || previousItem.SketchAlgorithmType != 0) //only include for ordinary item
                    {
                        return;
                    }

                    stats.ReplacedItemCat = previousItem.Cat;
                    stats.ReplacedItemDesc = previousItem.Desc;
                    // The replaced item's unit price for its activity uses the estimate's unit
                    // price decimal places and is converted to decimal.
                    stats.ReplacedItemPrice = (decimal) previousItem.GetUnitPrice(previousItem.Act, EstData.QuickLookup.UnitPriceDecPlaces);
                    stats.ReplacedItemSel = previousItem.Sel;
                    stats.ReplacedItemSource = previousItem.Source;
                }

                Busi.Search.SearchProcessor.SendItemAddedStats(stats);
            }
        }

        /// <summary>
        /// Reading the container property builds it if needed before the rows are redrawn.
        /// </summary>
        public void UpdateLineItems()
        {
            LinPadContainerItemPresenter.QuickEntryPresenter.RefreshQuickEntry();
        }

        public BatchObservableCollection<IQuickEntryRow> TransferItemCollection
        {
            get
            {
                return _transferItemCollection;
            }
        }

        #endregion

        #region Search Functions

        [Core.Sys.NotNull]
        public ObservableCollection<INavigationMenuBarItem> GetMenuItems()
        {
            // The Items entry is always first. Later entries depend on express view, the state's
            // availability flags and the labor cost model.
            var menuItems = new ObservableCollection<INavigationMenuBarItem>
                {
                    new EstimateItemsMenuBarItem<EstimateItemsView>(EstimateItemsView.Items, RS.EWD2_GRID_LIST_ITEMS),
                };

            //Items is always available and at the top of the list; the others are only shown when not using express view
            if (!_model.UseExpressView)
            {
                menuItems.Add(new EstimateItemsMenuBarItem<EstimateItemsView>(EstimateItemsView.Components, RS.EWD2_GRID_LIST_COMP));
                menuItems.Add(new EstimateItemsMenuBarItem<EstimateItemsView>(EstimateItemsView.SupportingEvents, RS.EWD2_GRID_LIST_SUPP_EVENTS));

                if(_model.State.IsAvailable(AvailableEnum.LaborSummary))
                {
                    menuItems.Add(new EstimateItemsMenuBarItem<EstimateItemsView>(EstimateItemsView.LaborSummary, RS.EWD2_GRID_LIST_LAB_SUM));
                }
                if (_model.State.IsAvailable(AvailableEnum.PRICE_ADJUSTMENT))
                {
                    menuItems.Add(new EstimateItemsMenuBarItem<EstimateItemsView>(EstimateItemsView.PriceAdjustments, RS.EWD2_GRID_LIST_MARKUP));
                }
            }

            // Show the base service charge view or the labor minimums view depending on the labor cost model,
            // or no view at all if the labor cost model is scope base itemized.
            switch (((ProjectDoc)EstData).Prm.LaborCostModel)
            {
                case LCMChoice.BSC:
                    menuItems.Add(new EstimateItemsMenuBarItem<EstimateItemsView>(EstimateItemsView.BaseServiceCharge, RS.EWD2_GRID_LIST_BSC));
                    break;
                case LCMChoice.LaborMinimums:
                    if(!_model.UseExpressView)
                    {
                        menuItems.Add(new EstimateItemsMenuBarItem<EstimateItemsView>(EstimateItemsView.LaborMinimums, RS.EWD2_GRID_LABOR_MINIMUMS));
                    }
                    break;
                case LCMChoice.ScopeBaseItemized:
                    break;
            }

            return menuItems;
        }

        /// <summary>
        /// Remembers the item so Initialized can replay it. It takes the view type from the item's
        /// ITypeProvider and asks the host to present it.
        /// </summary>
        public void SelectionChanged([Core.Sys.NotNull] INavigationMenuBarItem item)
        {
            _lastSelection = item;
            EstimateItemsView estimateItemsView = (item as ITypeProvider<EstimateItemsView>).Type;
            SysAction.RunAction(PresentContent, estimateItemsView, this);
        }

        #endregion

        /// <summary>
        /// Used by the LinPad container's auto search. Does nothing until the search pad exists.
        /// The search is scoped to the estimate's profile code.
        /// </summary>
        void Search(string searchText, [Core.Sys.NotNull] SearchCompletedHandler SearchSetCompleted, [Core.Sys.NotNull] Action<string> SearchIDDelegate)
        {
            if (SearchPadViewModel != null)
            {
                var searchOptions = new SearchOptions(null, searchText) { ProfileCode = EstData.Info.ProfileCode }; 
                SearchPadViewModel.AutoSearchResultsViewModel.RunSearch(searchOptions, SearchSetCompleted, SearchIDDelegate, SearchPath.AutoSearchResults);
            }
        }
        /// <summary>
        /// Detaches the container's completion handler from the auto search results when they
        /// exist.
        /// </summary>
        void UnHookSearchCompletedHandler([Core.Sys.NotNull] SearchCompletedHandler SearchSetCompleted)
        {
            if (SearchPadViewModel != null && SearchPadViewModel.AutoSearchResultsViewModel != null)
            {
                SearchPadViewModel.AutoSearchResultsViewModel.UnHookSearchCompletedHandler(SearchSetCompleted);
            }
        }

        #region Search Pad
        /// <summary>
        /// Initialize SearchPad Presenter and Model
        /// </summary>
        public void InitializeSearchPadPresenter([Core.Sys.NotNull] Action SearchPadPresenterInitialized)
        {
            // The search pad uses the shared dispatcher. Each handler attached here is detached
            // again in CleanUp.
            SearchPadViewModel = new SearchPadViewModel(new SearchPadModel(EstData.Xm8State,  _model.EstDataPriceList, false), _dispatcher);
            SearchPadViewModel.AddItemFromSearch += AddItemFromSearch;
            SearchPadViewModel.AddItemFromLANNERA += AddItemFromLANNERA;
            SearchPadViewModel.AddMILItemsFromSearch += AddMilItemsFromSearch;
            SearchPadViewModel.SearchPriceListControlViewModel.AddAutoSuggestItem += AddItemFromSearch;
            SearchPadViewModel.SetVerifyPriceNote += AttachNoteToSelectedQuickEntryItem;
            SearchPadViewModel.AttachNoteToItem += AttachNoteToItem;

            SearchPadViewModel.SubmitItemsToEntry += AddSearchResultItemsToEstimate;
            SearchPadViewModel.SubmitItemForReplacement += ReplaceSelectedItemWithSearchResult;
            // These are plain assignments, not events. CleanUp sets them back to null.
            SearchPadViewModel.SubmitPriceListItemsForEntry = SubmitPriceListItemsForEntry;
	        SearchPadViewModel.SubmitPriceListItemForReplacement = SubmitPriceListItemForReplacement;
            SearchPadViewModel.CompareItemsAction = OnCompareItems;

            //Search Pad Replace Menu Item should only be displayed when a single item is selected.
            if (_linPadContainerItemPresenter != null)
            {
                // The predicate ignores its argument and checks the quick entry's current
                // selection each time it runs. It is installed only if the LinPad container
                // already exists when the pad is initialized.
                SearchPadViewModel.ShouldReplaceMenuOptionBeEnabled = (rows) => (_linPadContainerItemPresenter.QuickEntryPresenter.SelectedTransferItemRows.Count == 1
                                            && _linPadContainerItemPresenter.QuickEntryPresenter.SelectedTransferItemRows[0] is IQuickEntryModifyRow);
            }

            // The caller's callback runs after wiring is complete and before the pad shows its
            // reference page.
            SearchPadPresenterInitialized();
            SearchPadViewModel.Show(new Link() { SearchPath = SearchPath.Reference });
        }

        void OnCompareItems(ItemFeatureComparisonViewModel viewModel)
        {
            SysAction.RunAction(CompareItemsAction, viewModel);
        }

        /// <summary>
        /// Adds the container's items through LinUtil, with duplicate checking and with the edit
        /// pad moved to the last item.
        /// </summary>
        public void AddItemsHandlingDuplicates([NotNull] TransferContainerDoc items, [CanBeNull] SearchResultItem retiredItem = null, bool placeAtBottom = true, int previousId = -1)
        {
            LinDuplicateCheck pLinDupChk = new LinDuplicateCheck(IntPtr.Zero, EstDataPriceList, Options.LIN_DC_LIN_OPTIONS) { ShowLinDupView = ShowLinDupView };
            GroupMarks groupMarks = EstData.EstItemsGroupMarks;
            var insData = new LinUtilInsertData
            {
                Container = items,
                Edpl = EstDataPriceList,
                InsertSource = LinInsertSource.QuickEntry,
                ParentWin = IntPtr.Zero,
                PLinDupChk = pLinDupChk,
                PreceedingItemID = previousId,
                SetEditPadToLast = true,
            };

            // UIExchange is detached so the insertion sends no notifications of its own. The
            // completion callback sends one RefreshLineItems with the new IDs and then reattaches
            // it. If UIExchange was already null, it stays null.
            CSEstUIExchange exch = EstData.UIExchange;
            EstData.UIExchange = null;
            Action<TransferContainerDoc, IDRefList> insDoneNotifier = (c, newItems) =>
            {
                if (exch != null)
                {
                    // A batch that inserts nothing still reattaches UIExchange but sends no
                    // refresh.
                    if (newItems.Count > 0)
                    {
                        exch.Refresh(CommunicateMessage.RefreshLineItems, new object[] { newItems.ToList() });
                    }
                    EstData.UIExchange = exch;
                }
            };

            // Setup the callback here that is supplied by the WPF so that it can show its dialog.
            LinUtil.ShowLinPadDialog = (trDoc, mode, OnSave) => LinPadContainerItemPresenter.LineItemPadPresenter.ShowLineItemDialogView(trDoc, mode, OnSave);

            // Example: placeAtBottom false with previousId 12 inserts after item 12. The defaults,
            // or previousId -1, append instead.
            if (!placeAtBottom && previousId >= 0)
            {
                LinUtil.InsertTransferableItemsAsync(groupMarks, insData, insDoneNotifier);
            }
            else
            {
                LinUtil.AppendTransferableItemsAsync(groupMarks, insData, insDoneNotifier);
            }
        }

        /// <summary>
        /// Waits for EnsureDeprListAsync, then builds and adds the container on the dispatcher
        /// thread. Null entries are skipped, and statistics are sent for each item added.
        /// </summary>
        void AddMilItemsFromSearch([NotNull] List<SearchResultItem> items, [CanBeNull] SearchResultItem retiredItem)
        {
            EstData.EnsureDeprListAsync(()=>
                                            _dispatcher.BeginInvoke((Action) delegate()
                                                                             {
                                                var container = new TransferContainerDoc {LaborCostModel = EstData.Prm.LaborCostModel};

                                                foreach (SearchResultItem itemInfo in items)
                                                {
                                                    if (itemInfo != null)
                                                    {
                                                        container.AddItem(itemInfo.ToTransferItemDoc(EstData));
                                                        DoItemAddedStatsForMILItem(itemInfo, retiredItem);
                                                    }
                                                }
                                                AddItemsHandlingDuplicates(container, retiredItem);
                                            }));
        }

        /// <summary>
        /// Every search result becomes a transfer item, and the batch carries the estimate's labor
        /// cost model.
        /// </summary>
        void AddSearchResultItemsToEstimate(List<SearchResultItem> items)
        {
            var container = new TransferContainerDoc {LaborCostModel = EstData.Prm.LaborCostModel};

            foreach (SearchResultItem itemInfo in items)
            {
                var transferItem = itemInfo.ToTransferItemDoc(EstData);

                container.AddItem(transferItem);

                DoItemAddedStatsForMILItem(itemInfo, null);
            }
            AddItemsHandlingDuplicates(container);
        }

        /// <summary>
        /// Each code is split into category and selector. Codes with no default variation in the
        /// price list are dropped. After the add call returns, the host is asked to recalculate
        /// grand totals.
        /// </summary>
        void SubmitPriceListItemsForEntry(List<string> codes)
        { 
            var container = new TransferContainerDoc();

            var priceList = EstDataPriceList;

	        foreach (var code in codes)
	        {
                string category, selector;
                Item.ExtractCodePieces(code, out category, out selector);
		        var transferItemDoc = GetTransferItemDocFromPL(priceList, category, selector);
        		
                if (transferItemDoc != null)
		        {
			        container.AddItem(transferItemDoc);
		        }
	        }
			AddItemsHandlingDuplicates(container);
			SysAction.RunAction(RecalculateGrandTotals);
        }

        /// <summary>
        /// Looks up the code's default variation in the price list and replaces the selected row
        /// with it as a price list item.
        /// </summary>
        void SubmitPriceListItemForReplacement(string code)
        {
            string category, selector;
            Item.ExtractCodePieces(code, out category, out selector);
            var transferItemDoc = GetTransferItemDocFromPL(EstDataPriceList, category, selector);
            ReplaceSelectedItem(transferItemDoc, true);
        }

        void ReplaceSelectedItemWithSearchResult([NotNull] SearchResultItem searchResult)
        {
            TransferItemDoc itemDoc = searchResult.ToTransferItemDoc(EstData);
            ReplaceSelectedItem(itemDoc, false);
        }

        /// <summary>
        /// Replaces the first selected row in place: the item keeps its ID and takes the new
        /// category and selector. One restore point is saved first, and UIExchange is detached
        /// while the edit is applied.
        /// </summary>
        void ReplaceSelectedItem([NotNull] TransferItemDoc itemDoc, bool isPriceListItem)
        {
            var estimateData = EstData;
            var selectedItemRow = LinPadContainerItemPresenter.QuickEntryPresenter.SelectedTransferItemRows[0];

            // Loading the row into LineItemData first lets fromLin hold the old item's attributes
            // and RefItemID for the copy and refresh below.
            LineItemData.ModifyItem(selectedItemRow.ID);
            TransferItemDoc fromLin = LineItemData.TransferItem;

            if (estimateData.Get(selectedItemRow.ID, out ItemDoc item))
            {
                LineItemData.CheckCatSelBeforeReplace(ref itemDoc);

                CSEstUIExchange UIexch = estimateData.UIExchange;
                if (UIexch != null)
                {
                    // The undo label names either the price list or the vendor text, with
                    // RS.VENDOR_ITEMS used until the generic text has arrived.
                    string commitMessage = isPriceListItem ? RS.EWD2_REPLACE_PL : RS.EWD2_REPLACE_MIL(_genericMILText ?? RS.VENDOR_ITEMS);
                    UIexch.EDCommSaveRestorePoint(commitMessage);
                    estimateData.UIExchange = null;
                }

                //delete attached notes for ordinary item
                estimateData.LIN_DeleteAttachedNote(item, ItemAutoCreatedType.AttachedNote);
                estimateData.LIN_DeleteAttachedNote(item, ItemAutoCreatedType.Comment);
                estimateData.LIN_DeleteAttachedNote(item, ItemAutoCreatedType.VerifyPrice);
                estimateData.LIN_DeleteAttachedNote(item, ItemAutoCreatedType.PriceLock);

                // Copies the old item's attributes onto the new transfer item before the modify
                // call writes it to the same ID.
                EstDataPriceList.CopyItemAttributes(fromLin, itemDoc, true);

                EstDataPriceList.LIN_ModifyItemIgnoreSplit(item.ID, itemDoc, true);

                // Row refresh, moving the selection and the broadcast happen only when an exchange
                // was attached. It is then restored.
                if (UIexch != null)
                {
                    var qe = LinPadContainerItemPresenter.QuickEntryPresenter;
                    qe.ItemsUpdated(new List<int> { item.ID },new List<int>() { fromLin.RefItemID });
                    SelectNextItem();
                    UIexch.Refresh(CommunicateMessage.LIN_CAT_SEL_CHANGED);
                    estimateData.UIExchange = UIexch;
                }
            }
        }

        private void SelectNextItem()
        {
            //replaced item should be selected after replacement. new replaced item has same id.
            var qe = LinPadContainerItemPresenter.QuickEntryPresenter;
            // Example: with the first selected row at index 3, the selection becomes the row at
            // index 4. If the row is the last one, ElementAtOrDefault gives null, and that null
            // becomes the only entry.
            var selectedRow = qe.SelectedTransferItemRows.FirstOrDefault();
            if (selectedRow != null)
            {
                var index = qe.TransferItemCollection.IndexOf(selectedRow);
                qe.SelectedTransferItemRows = new ObservableCollection<IQuickEntryRow>() { qe.TransferItemCollection.ElementAtOrDefault(index + 1) };
            }
        }


        /// <summary>
        /// The price list's default variation of the category and selector as a new transfer item, or null
        /// when the price list holds none.
        /// </summary>
        private static TransferItemDoc GetTransferItemDocFromPL(EDPL priceList, string category, string selector)
        {
            TransferItemDoc transferItemDoc = TransferItemDoc.Create();
            // A new empty transfer item is filled in place by GetDefaultVariation. Its boolean
            // result decides whether the item or null is returned.
            return priceList.GetDefaultVariation(transferItemDoc, 0, category, selector, 0) ? transferItemDoc : null;
        }

        /// <summary>
        /// Codes with no default variation are ignored silently. Otherwise the item is inserted at
        /// the quick entry's insertion index.
        /// </summary>
        void AddItemFromSearch(string category, string selector)
        {
            TransferItemDoc transferItemDoc = GetTransferItemDocFromPL(EstDataPriceList, category, selector);

            if (transferItemDoc == null)
            {
                return;
            }
            InsertItem(transferItemDoc);
        }

        void AddItemFromLANNERA(CustomItemDoc customItem)
        {
            EDPL priceList = EstDataPriceList;
            var trItem = TransferItemDoc.Create();
            string cat = customItem.Cat;
            string sel = customItem.Sel;
            // The custom item is built with the category and selector's default activity and the
            // group used for coverage defaults. On failure nothing is inserted.
            string defaultAct = priceList.GetDefaultActivity(cat, sel);
            ErrorStatus res = trItem.GetFromCustomItem(priceList.ED.Xm8State, priceList.ED, priceList.PL, LineItemData.GetGroupIDForCoverageDefault(),
                customItem.Cat, customItem.Sel, defaultAct, priceList.ED.FindCustomItemID(customItem));

            if (res != ErrorStatus.Success)
            {
                return;
            }
            InsertItem(trItem);

            // After insertion, the Calc of LineItemData's current transfer item is copied onto the
            // new item, which is then written to LineItemData.ItemID.
            trItem.Calc = LineItemData.TransferItem.Calc;
            priceList.LIN_ModifyItemIgnoreSplit(LineItemData.ItemID, trItem);
        }

        /// <summary>
        /// Inserts at the quick entry's current insertion index within the estimate's group marks.
        /// Accepting the item calls ItemsUpdated so the pad redraws the affected rows.
        /// </summary>
        void InsertItem([NotNull] TransferItemDoc trItem)
        {
            var curPos = LinPadContainerItemPresenter.QuickEntryPresenter.InsertionIndex;

            LineItemData.InsertItem(EstData.EstItemsGroupMarks, curPos, trItem);

            // setup a delegate to refresh the pad after the LineItemData item is accepted
            Action<List<int>> rowsUpdateiListDelegate = LinPadContainerItemPresenter.QuickEntryPresenter.ItemsUpdated;

            LineItemData.AcceptItem(false, rowsUpdateiListDelegate);
        }
        #endregion

        /// <summary>
        /// Attaches the note to the selected modify row. Nothing happens when no such row is
        /// selected.
        /// </summary>
        void AttachNoteToSelectedQuickEntryItem(string noteText)
        {
            IQuickEntryRow item = LinPadContainerItemPresenter.QuickEntryPresenter.SelectedQuickEntryModifyRow;
            if (item != null)
            {
                AttachNoteToItem(noteText, item.TransferItemDoc.RefItemID);
            }
        }

        /// <summary>
        /// Gets a note prepared for the given item, marks it attached with the given text, saves
        /// it, and broadcasts NOTE_CHANGED through the estimate's UIExchange.
        /// </summary>
        void AttachNoteToItem(string noteText, int transferItemRefItemID)
        {
            Note note = _model.LineItemData.GetNoteForInsertion(transferItemRefItemID);
            note.RtfDescription = noteText;
            note.IsAttached = true;
            _model.LineItemData.PrepareForNoteInsertAndSave(note);
            EstData.UIExchange.Refresh(CommunicateMessage.NOTE_CHANGED, null);
        }
    }
}
