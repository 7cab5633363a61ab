/*
 * Drives a multi-pane item search for an estimate, with vendor, combined, general quote (price
 * list), matching vendor and external source panes, and leaves the add, replace and double-click
 * actions to subclasses. The constructor builds one result-list view model per pane and points
 * their menu, add, replace and double-click callbacks at this class, which forwards them to the
 * abstract methods. Refresh registers this object as the search processor responder. BeforeSearch
 * then marks the chosen panes busy, and each pane's Complete or NotSearched callback fills the
 * pane or shows empty-state text, updates the header count and clears that pane's busy flag.
 * MarkSearchFinished sends AllSearchesCompleteMessage once vendor, combined and general are all
 * idle. Property notifications from other threads are posted to the dispatcher captured at
 * construction, and CleanUpActions and Cleanup undo the wiring.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Core.Busi;
using Core.Busi.XactNet;
using Core.Data;
using Core.Data.Search;
using Core.Interface.ITables;
using Core.Sys;
using GalaSoft.MvvmLight.Messaging;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Search;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Model.Messages;
using Ixrerio.MP.EWD.Model.Search;
using Ixrerio.MP.EWD.Model.XactContents;
using Ixrerio.MP.EWD.Model.XactContents.Messages;
using Ixrerio.MP.EWD.Model.XactContents.Search;
using Ixrerio.MP.EWD.ViewModel.Search;
using Ixrerio.MP.EWD.ViewModel.XactContents.Search;

namespace Ixrerio.MP.EWD.ViewModel.XactContents
{
    public abstract class SearchableViewModelBase : GalaSoft.MvvmLight.ViewModelBase, IXCSearchProcessorResponder
    {
        /// <summary>
        /// Taken from Dispatcher.CurrentDispatcher in the constructor, so it belongs to whichever
        /// thread builds this object. ThreadSafeEnvoke, the IsSearching setters and every child
        /// view model created here use this dispatcher, not the one passed in.
        /// </summary>
        [NotNull] private readonly Dispatcher _currentDispatcher;
        /// <summary>
        /// Messenger scoped to this estimate, fetched in the constructor; it carries scroll-to-top,
        /// tab-switch and all-searches-complete messages.
        /// </summary>
        [NotNull] protected readonly Messenger _messenger;

        /// <summary>
        /// The dispatcher passed to the constructor. This class only stores it; its own
        /// notifications go through _currentDispatcher.
        /// </summary>
        protected readonly Dispatcher _dispatcher;

        #region Member Fields
        /// <summary>
        /// Header backing fields hold the full header text, the label plus " (count)", not the bare
        /// count. ResetHeaders and DisplayEmptyIndicator write them directly to show the label
        /// alone.
        /// </summary>
        [NotNull]
        protected string _vendorItems;
        [NotNull]
        protected string _combinedItems;
        [NotNull]
        protected string _generalQuoteItems;

        /// <summary>
        /// Created on first read of RefineSearchViewModel, which the constructor already does.
        /// Cleanup tests this field so it does not create an instance only to dispose it.
        /// </summary>
        [CanBeNull]
        private RefineSearchViewModel _refineSearchViewModel;

        private bool _isReadOnly;
        /// <summary>
        /// Per-pane busy flags. BeforeSearch sets them, and the matching Complete or NotSearched
        /// callback clears them.
        /// </summary>
        private bool _isSearchingVendor;
        private bool _isSearchingCombined;
        private bool _isSearchingGeneral;
        private bool _isSearchingExternal;
        /// <summary>
        /// True from the start of a matching vendor lookup until GetMatchingVendorItemsComplete
        /// receives its results.
        /// </summary>
        private bool _isGettingMatchingVendorItems;

        /// <summary>
        /// Message shown in the vendor pane when it has no rows; DisplayEmptyIndicator sets it.
        /// </summary>
        [NotNull]
        private string _emptyVendorText;

        /// <summary>
        /// Receives the out value of GetExpectedSearchMethod on each read of ShowOfflineMessage;
        /// nothing in this class reads it.
        /// </summary>
        private string _localMilDate;

        [NotNull]
        private string _emptyGeneralText;

        [NotNull]
        private string _emptyCombinedText;

        [NotNull]
        private string _emptyExternalText;

        /// <summary>
        /// True while a pane shows its empty-state text instead of rows.
        /// </summary>
        private bool _isVendorEmpty;
        private bool _isCombinedEmpty;
        private bool _isGeneralEmpty;
        private bool _isExternalEmpty;
        /// <summary>
        /// Raw flag. The IsFeedbackVisible getter also hides feedback while a vendor or general
        /// search is running.
        /// </summary>
        private bool _isFeedbackVisible;
        private SearchPane _activePane;

        /// <summary>
        /// Makes Refresh and CleanUpActions register and unregister this object as responder only
        /// once per pairing.
        /// </summary>
        protected bool _actionsAdded;
        #endregion

        #region LocalVars
        /// <summary>
        /// Backing field for ChangePaneVisibility; assigning it rebuilds the drop-down listeners.
        /// </summary>
        [CanBeNull]
        private Action<SearchType, bool> _changePaneVisibility;
        #endregion

        #region Abstract Properties

        /// <summary>
        /// Passed to the refine search initialization and to every feature comparison view model
        /// built here.
        /// </summary>
        [NotNull]
        protected abstract VelroFenContentsSelectedItemProvider SelectedItemProvider { get; }
        #endregion

        #region Abstract Methods

        /// <summary>
        /// Called when a result row that cannot be drilled into is double-clicked, and as the
        /// default action of each contents result list.
        /// </summary>
        public abstract void SearchResultItemDoubleClicked([NotNull] SearchResultItem item);
        /// <summary>
        /// Called with the row code when a price list row with a non-empty code is double-clicked.
        /// </summary>
        public abstract void PLSearchResultItemDoubleClicked([NotNull] string code);
        /// <summary>
        /// Wired as SubmitItemsToEntry on each contents result list; the list's add command hands
        /// over its chosen items.
        /// </summary>
        public abstract void AddSearchResultToEstimate([NotNull] List<SearchResultItem> item);
        /// <summary>
        /// Wired as SubmitItemForReplacment on each contents result list.
        /// </summary>
        public abstract void ReplaceSelectedItemWithSearchResult([NotNull] SearchResultItem item);
        /// <summary>
        ///     SmartListRefresh Replace Menuviewmodel has this method.
        ///     because of this we need to check the saem
        /// </summary>
        /// <returns></returns>
        public abstract bool ShouldReplaceBeEnabled();

        /// <summary>
        /// Wired as AddItems and ReplaceItem on the price list results view model.
        /// </summary>
        public abstract void AddPLItemsToEstimate([NotNull] List<string> codes);
        public abstract void ReplaceSelectedItemWithPLItem([NotNull] string code);

        /// <summary>
        /// Subscribed to AfterSetVerifyPrice on every contents result list built by
        /// CreateVendorItemResultsViewModel.
        /// </summary>
        public abstract void AfterVerifyPrice();
        #endregion

        #region ICommand

        /// <summary>
        /// Writes the backing fields rather than the setters, because the setters would append "
        /// (value)". Notifications are raised directly on the calling thread, not through
        /// ThreadSafeEnvoke.
        /// </summary>
        public void ResetHeaders()
        {
            _vendorItems        = RS.VENDOR_ITEMS;
            _combinedItems      = RS.RESULTS_COMBINED_ITEMS;
            _generalQuoteItems  = RS.GENERAL_QUOTE_ITEMS;

            OnChange( () => VendorItems );
            OnChange( () => CombinedItems );
            OnChange( () => GeneralQuoteItems );
        }
        #endregion
        #region Properties

        [NotNull]
        public string VendorItems
        {
            get { return _vendorItems; }
            set
            {
                // The setter takes only the count text: assigning "12" stores the label followed
                // by " (12)", and HideEmptyIndicator assigns "..." while a search runs. Because
                // the getter returns the composed text, writing a read value back would nest the
                // parentheses.
                _vendorItems = RS.VENDOR_ITEMS + " (" + value + ")";
                ThreadSafeEnvoke( () => OnChange( () => VendorItems ) );
            }
        }

        [NotNull]
        public string CombinedItems
        {
            get { return _combinedItems; }
            set
            {
                // Same pattern as VendorItems, using the combined-results label.
                _combinedItems = RS.RESULTS_COMBINED_ITEMS+ " (" + value + ")";;
                ThreadSafeEnvoke( () => OnChange( () => CombinedItems ) );
            }
        }

        [NotNull]
        public string GeneralQuoteItems
        {
            get { return _generalQuoteItems; }
            set
            {
                // Same pattern, using the general quote label.
                _generalQuoteItems = RS.GENERAL_QUOTE_ITEMS + " (" + value + ")";
                ThreadSafeEnvoke( () => OnChange( () => GeneralQuoteItems ) );
            }
        }


        /// <summary>
        /// The fixed labels below are read from resources on each get and never raise change
        /// notifications.
        /// </summary>
        [NotNull]
        public string ExternalItemSource
        {
            get { return RS.EXTERNAL_ITEM_SOURCE_SOURCE_VAL; }
        }


        [NotNull]
        public string Inventory
        {
            get { return RS.INVENTORY; }
        }

        [NotNull]
        public string RefineResults
        {
            get { return RS.REFINE_RESULTS; }
        }

        [NotNull]
        public string ItemDescriptionAndSearch
        {
            get { return RS.ITEM_DESCRIPTION_AND_SEARCH; }
        }
        #endregion

        [CanBeNull]
        public Action<ItemFeatureComparisonViewModel> CompareItemsAction { get; set; }

        /// <summary>
        /// Builds a comparison view model for the chosen results. With at least one item, it
        /// fetches that first item's features asynchronously for the estimate's profile code and
        /// finishes setup in the callback. With an empty list, it uses the refine view model's
        /// current feature infos at once. Either way the original item comes from the refine view
        /// model, and the result goes to CompareItemsAction.
        /// </summary>
        private void OnCompareItems( List<SearchResultItem> searchResultItems )
        {
            var viewModel = new ItemFeatureComparisonViewModel( EdPl.ED );

            var firstItem = searchResultItems.FirstOrDefault();

            if(firstItem != null )
            {
                // Use first item's feature info values?
                var searchResultItem = firstItem;
                var projProfileCode = EdPl.ED.Info.ProfileCode;
                searchResultItem.GetFeaturesAsync(projProfileCode, featureInfos =>
                {
                    // Runs in the features callback, so the view model reaches CompareItemsAction
                    // only after the fetch returns.
                    viewModel.Init( RefineSearchViewModel.OriginalItem, searchResultItems, featureInfos );
                    viewModel.SelectedItemProvider = SelectedItemProvider;
                    CompareItemsAction.RunAction(viewModel);
                } );
            }
            else
            {
                // use same as refine search viewmodel's first item?
                viewModel.Init( RefineSearchViewModel.OriginalItem, searchResultItems, RefineSearchViewModel.CurrentFeatureInfos );
                viewModel.SelectedItemProvider = SelectedItemProvider;
                CompareItemsAction.RunAction(viewModel);
            }
        }

        #region Constructor
        /// <summary>
        /// Order matters here. EdPl and _currentDispatcher must be set before RefineSearchViewModel
        /// is first read, because its lazy getter passes EdPl.ED and that dispatcher to the new
        /// instance. PrepSearchResultsViewModels runs last because it also needs both.
        /// </summary>
        protected SearchableViewModelBase( [NotNull] EDPL EdPl, [NotNull] SearchItemDescriptionViewModel sidvm, [NotNull] Dispatcher dispatcher )
        {
            _dispatcher = dispatcher;
            this.EdPl = EdPl;
            SearchItemDescriptionViewModel = sidvm;

            _currentDispatcher = Dispatcher.CurrentDispatcher;

            // This first read creates the refine view model. Its begin and complete events drive
            // the vendor pane during refine searches.
            RefineSearchViewModel.SearchBeginning += RefineSearchViewModelOnSearchBeginning;
            RefineSearchViewModel.SearchComplete += RefineSearchViewModelOnSearchComplete;

            // Puts the plain labels into the headers before anything is shown.
            ResetHeaders();

            _messenger = EstimateMessenger.GetMessenger( EdPl.ED );


            // Re-raises ShowOfflineMessage whenever connectivity changes; Cleanup removes this
            // handler.
            InternetConnection.Current.StatusChanged += CurrentConnectionStatusChanged;

            PrepSearchResultsViewModels();
        }

        /// <summary>
        /// The new connection state is not used: ShowOfflineMessage recomputes from
        /// InternetConnection.Current when read.
        /// </summary>
        private void CurrentConnectionStatusChanged( bool b )
        {
            OnChange( () => ShowOfflineMessage );
        }

        /// <summary>
        /// Subclasses call this once SelectedItemProvider can be used, since the refine search
        /// initialization needs it.
        /// </summary>
        protected void SelectedItemProviderInitialized()
        {
            RefineSearchViewModel.InitializeAsync( SelectedItemProvider, SearchItemDescriptionViewModel );
        }


        /// <summary>
        /// Three contents result lists come from the same factory and differ only in their
        /// double-click handler, plus the combined mode on one of them. The general pane is a price
        /// list view model whose selection feeds the matching vendor items lookup.
        /// </summary>
        private void PrepSearchResultsViewModels()
        {
            VendorItemsResultsViewModel = CreateVendorItemResultsViewModel();
            VendorItemsResultsViewModel.RowDoubleClicked = VendorItemsRowDoubleClick;

            GeneralQuoteMatchingVendorItemsResultsViewModel = CreateVendorItemResultsViewModel();
            GeneralQuoteMatchingVendorItemsResultsViewModel.RowDoubleClicked = GeneralQuoteMatchingVendorItemsRowDoubleDoubleClick;

            CombinedResultsViewModel = CreateVendorItemResultsViewModel();
            // Puts this list into combined-results mode, as opposed to the web item or MIL modes
            // that SetVendorResults chooses for the vendor pane.
            CombinedResultsViewModel.SetModeXactContentsCombinedResults( false );
            CombinedResultsViewModel.RowDoubleClicked = CombinedResultsRowDoubleClick;

            GeneralResultsViewModel = new SearchPriceListItemsViewModel( new SearchPriceListItemsModel( EdPl, true, false, false ), _currentDispatcher);

            var plViewModel = GeneralResultsViewModel.PriceListSearchResultsViewModel;
            // Each selection change can start a matching vendor lookup for the first selected row,
            // unless that pane is hidden.
            plViewModel.SelectedRows.CollectionChanged += GeneralQuoteItemsOnSelectionChanged;
            // The price list view calls this with a component code and a hide flag to show or hide
            // the matching vendor items pane.
            plViewModel.ShowMatchingVendorItems = ShowHideMatchingVendorItems;
            plViewModel.RowDoubleClicked += OnPriceListRowDoubleClick;
            // Replace and add options in the price list menu use the same enable rules as the
            // contents lists.
            plViewModel.ShouldReplaceMenuOptionBeEnabled = EnableReplace;
            plViewModel.ShouldAddMenuOptionBeEnabled = ShouldAddBeEnabled;
            plViewModel.AddItems = AddPLItemsToEstimate;
            plViewModel.ReplaceItem = ReplaceSelectedItemWithPLItem;

            // The external source pane gets results only through ExternalItemSourceComplete;
            // ClearSearchPane never clears it.
            ExternalItemSourceViewModel = new ExternalItemSourceViewModel( new ExternalItemSourceModel(), _currentDispatcher );
        }

        #endregion

        #region Public Properties
        [NotNull]
        public SearchItemDescriptionViewModel SearchItemDescriptionViewModel { get; set; }
        [NotNull]
        public ContentsSearchResultsViewModel VendorItemsResultsViewModel { get; private set; }
        [NotNull]
        public ContentsSearchResultsViewModel GeneralQuoteMatchingVendorItemsResultsViewModel { get; private set; }
        [NotNull]
        public ContentsSearchResultsViewModel CombinedResultsViewModel { get; private set; }

        [NotNull]
        public SearchPriceListItemsViewModel GeneralResultsViewModel { get; private set; }
        [NotNull]
        public ExternalItemSourceViewModel ExternalItemSourceViewModel { get; private set; }

        [NotNull]
        public RefineSearchViewModel RefineSearchViewModel
        {
            // Built once on first read with the estimate and the captured dispatcher; the
            // constructor's event subscription triggers that first read.
            get { return _refineSearchViewModel ?? (_refineSearchViewModel = new RefineSearchViewModel( EdPl.ED, _currentDispatcher ) ); }
        }

        [NotNull]
        public EDPL EdPl { get; private set; }

        /// <summary>
        /// Notifies only on an actual change. RefreshReadOnly runs before the notification, so the
        /// panes are already cleared or restored when listeners react.
        /// </summary>
        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            set
            {
                if ( _isReadOnly != value )
                {
                    _isReadOnly = value;
                    RefreshReadOnly();
                    OnChange( () => IsReadOnly );
                }
            }
        }


        private MatchingVendorItemsSearch _matchingVendorItemsSearch;

        /// <summary>
        /// Built on first use with the estimate's profile code at that moment, then reused.
        /// </summary>
        private MatchingVendorItemsSearch MatchingVendorItems
        {
            get
            {
                if ( _matchingVendorItemsSearch == null )
                {
                    _matchingVendorItemsSearch = new MatchingVendorItemsSearch( EdPl.ED.Info.ProfileCode );
                }
                return _matchingVendorItemsSearch;
            }
        }

        /// <summary>
        /// Notifies on every assignment, with no equality check. On the dispatcher thread it also
        /// re-raises ShowOfflineMessage; the posted branch raises only IsSearchingVendor.
        /// IsFeedbackVisible reads this field but is not re-notified here.
        /// </summary>
        public bool IsSearchingVendor
        {
            get { return _isSearchingVendor; }
            protected set
            {
                _isSearchingVendor = value;
                if ( _currentDispatcher.CheckAccess() )
                {
                    OnChange( () => IsSearchingVendor );
                    OnChange( () => ShowOfflineMessage );
                }
                else
                {
                    _currentDispatcher.BeginInvoke( new Action( () =>
                    {
                        OnChange( () => IsSearchingVendor );
                    } ) );
                }
            }
        }

        /// <summary>
        /// Same pattern as IsSearchingVendor, without the offline message.
        /// </summary>
        public bool IsSearchingCombined
        {
            get { return _isSearchingCombined; }
            protected set
            {
                _isSearchingCombined = value;
                if ( _currentDispatcher.CheckAccess() )
                {
                    OnChange( () => IsSearchingCombined );
                }
                else
                {
                    _currentDispatcher.BeginInvoke( new Action( () =>
                    {
                        OnChange( () => IsSearchingCombined );
                    } ) );
                }
            }
        }

        public bool IsSearchingGeneral
        {
            get { return _isSearchingGeneral; }
            protected set
            {
                _isSearchingGeneral = value;
                if ( _currentDispatcher.CheckAccess() )
                {
                    OnChange( () => IsSearchingGeneral );
                }
                else
                {
                    _currentDispatcher.BeginInvoke( new Action( () =>
                    {
                        OnChange( () => IsSearchingGeneral );
                    } ) );
                }
            }
        }

        public bool IsSearchingExternal
        {
            get { return _isSearchingExternal; }
            protected set
            {
                _isSearchingExternal = value;
                if ( _currentDispatcher.CheckAccess() )
                {
                    OnChange( () => IsSearchingExternal );
                }
                else
                {
                    _currentDispatcher.BeginInvoke( new Action( () =>
                    {
                        OnChange( () => IsSearchingExternal );
                    } ) );
                }
            }
        }

        /// <summary>
        /// Unlike the IsSearching properties, this one notifies only when the value changes. The
        /// notification runs at once on the dispatcher thread and is posted otherwise.
        /// </summary>
        public bool IsGettingMatchingVendorItems
        {
            get { return _isGettingMatchingVendorItems; }
            set
            {
                if ( _isGettingMatchingVendorItems != value )
                {
                    _isGettingMatchingVendorItems = value;
                    Action method = () => OnChange( () => IsGettingMatchingVendorItems );

                    if ( _currentDispatcher.CheckAccess() )
                        method();
                    else
                        _currentDispatcher.BeginInvoke( method );
                }
            }
        }

        /// <summary>
        /// SetVendorResults sets this from its allowTabSwitch argument, and MarkSearchFinished
        /// sends its message only while it is true.
        /// </summary>
        public bool ShouldSwitchTab { get; set; }

        /// <summary>
        /// The empty-text setters below notify only on change, and always through ThreadSafeEnvoke.
        /// </summary>
        [NotNull]
        public string EmptyVendorText
        {
            get { return _emptyVendorText; }
            set
            {
                if ( _emptyVendorText != value )
                {
                    _emptyVendorText = value;
                    ThreadSafeEnvoke( () => OnChange( () => EmptyVendorText ) );
                }
            }
        }


        /// <summary>
        /// Recomputed on every read: true when the expected MIL search mode is anything other than
        /// Download, or when there is no connection. It has no backing field, so the connection
        /// handler and IsSearchingVendor raise its change notification.
        /// </summary>
        public bool ShowOfflineMessage
        {
            get
            {
                var xcSearchMode = GlobalXCMILSearch.MILSearch.GetExpectedSearchMethod( out _localMilDate );
                return xcSearchMode != MILSearchManager.MILSearchMode.Download || !InternetConnection.Current.HasConnection;
            }
        }


        [NotNull]
        public string EmptyGeneralText
        {
            get { return _emptyGeneralText; }
            set
            {
                if ( _emptyGeneralText != value )
                {
                    _emptyGeneralText = value;
                    ThreadSafeEnvoke( () => OnChange( () => EmptyGeneralText ) );
                }
            }
        }

        [NotNull]
        public string EmptyCombinedText
        {
            get { return _emptyCombinedText; }
            set
            {
                if ( _emptyCombinedText != value )
                {
                    _emptyCombinedText = value;
                    ThreadSafeEnvoke( () => OnChange( () => EmptyCombinedText ) );
                }
            }
        }

        [NotNull]
        public string EmptyExternalText
        {
            get { return _emptyExternalText; }
            set
            {
                if ( _emptyExternalText != value )
                {
                    _emptyExternalText = value;
                    ThreadSafeEnvoke( () => OnChange( () => EmptyExternalText ) );
                }
            }
        }


        /// <summary>
        /// These empty flags notify on every assignment, even when the value is unchanged.
        /// </summary>
        public bool IsVendorEmpty
        {
            get { return _isVendorEmpty; }
            protected set
            {
                _isVendorEmpty = value;
                ThreadSafeEnvoke( () => OnChange( () => IsVendorEmpty ) );
            }
        }

        public bool IsCombinedEmpty
        {
            get { return _isCombinedEmpty; }
            protected set
            {
                _isCombinedEmpty = value;
                ThreadSafeEnvoke( () => OnChange( () => IsCombinedEmpty ) );
            }
        }

        public bool IsGeneralEmpty
        {
            get { return _isGeneralEmpty; }
            protected set
            {
                _isGeneralEmpty = value;
                ThreadSafeEnvoke( () => OnChange( () => IsGeneralEmpty ) );
            }
        }

        public bool IsExternalEmpty
        {
            get { return _isExternalEmpty; }
            protected set
            {
                _isExternalEmpty = value;
                ThreadSafeEnvoke( () => OnChange( () => IsExternalEmpty ) );
            }
        }

        /// <summary>
        /// Reads the busy fields directly. Feedback is visible only when it was switched on and
        /// neither a vendor nor a general search is running.
        /// </summary>
        public bool IsFeedbackVisible
        {
            get
            {
                return _isFeedbackVisible && !_isSearchingVendor && !_isSearchingGeneral;
            }
            private set
            {
                _isFeedbackVisible = value;
                ThreadSafeEnvoke( () => OnChange( () => IsFeedbackVisible ) );
            }
        }

        /// <summary>
        /// Notifies only on change, on the calling thread.
        /// </summary>
        public SearchPane ActivePane
        {
            get { return _activePane; }
            set
            {
                if( _activePane != value )
                {
                    _activePane = value;
                    OnChange(()=>ActivePane);
                }
            }
        }

        /// <summary>
        /// Starts hidden, so selection changes do no matching vendor lookups until the price list
        /// view asks to show the pane.
        /// </summary>
        private bool _isMatchingVendorItemsHidden = true;
        public bool IsMatchingVendorItemsHidden
        {
            get { return _isMatchingVendorItemsHidden; }
            set
            {
                if ( _isMatchingVendorItemsHidden != value )
                {
                    _isMatchingVendorItemsHidden = value;
                    ThreadSafeEnvoke( () => OnChange( () => IsMatchingVendorItemsHidden ) );
                }
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        ///     Do not call input gestures, this will get called after the load complete
        /// </summary>
        public virtual void Refresh()
        {
            // Only the first call after construction or CleanUpActions registers this object as
            // responder; RefineSearchViewModel.RefreshActions runs on every call.
            if ( !_actionsAdded )
            {
                _actionsAdded = true;

                SearchItemDescriptionViewModel.SearchProcessorResponder = this;
            }
            RefineSearchViewModel.RefreshActions();
        }

        /// <summary>
        /// Reverses Refresh. Assigning null still goes through the ChangePaneVisibility setter, so
        /// SetUpSearchButtonItemListeners runs again with a null callback.
        /// </summary>
        public virtual void CleanUpActions()
        {
            if ( _actionsAdded )
            {
                _actionsAdded = false;

                SearchItemDescriptionViewModel.SearchProcessorResponder = null;
            }

            ChangePaneVisibility = null;

            RefineSearchViewModel.CleanUpActions();
        }

        /// <summary>
        /// Add is allowed only when the estimate is editable and has exactly one entry in
        /// EstItemsGroupMarks. In addition, the selection must not be a single contents row whose
        /// drill-down type is Unknown, and AreRowsAddable must accept the rows. Example: one
        /// contents row of type Unknown sets enable to true and makes the result false.
        /// </summary>
        public bool ShouldAddBeEnabled( [CanBeNull] List<SmartListRow> rows )
        {
            var enable = false;
            // A null rows skips this single-row test; AreRowsAddable treats it as addable.
            if ( rows != null && rows.Count == 1 &&
                 rows[ 0 ] is ContentsSearchResultRow &&
                 ( ( rows[ 0 ] as ContentsSearchResultRow ).SearchResultItem.DrillDownType == SearchResultItem.DrillDownEnum.Unknown ) )
                enable = true;
            // "enable" being true turns the option off.
            return !IsReadOnly && EdPl.ED.EstItemsGroupMarks.Count == 1 && !enable && AreRowsAddable( rows );
        }



        /// <summary>
        ///     Updated to accommodate PL searches
        ///     - if row is a PL search row, then estimate will be created and it will be added to the EP group
        ///     - if not a pl search row then it has to be a contentsSearchRow to allow the search to happen
        /// </summary>
        /// <param name="rows"></param>
        /// <returns></returns>
        private bool AreRowsAddable(IEnumerable<SmartListRow> rows)
        {
            // A price-list row in first position makes the whole selection addable, whatever the
            // other rows are. A null rows falls through to the test below.
            if (rows != null && rows.FirstOrDefault() as PriceListSearchResultRow != null)
                return true;

            // Otherwise every row must be a contents row that cannot drill down. A non-null empty
            // list passes All and counts as addable. Example: rows of types CanNOTDrillDown and
            // CanDrillDown give false.
            return rows == null || rows.All(r => r is ContentsSearchResultRow && ((ContentsSearchResultRow) r).SearchResultItem.DrillDownType == SearchResultItem.DrillDownEnum.CanNOTDrillDown);
        }

        /// <summary>
        /// Null rows enable the option. Otherwise every row is treated as a contents row, and any
        /// row with an Unknown drill-down type disables it.
        /// </summary>
        public bool ShouldShowAllMatchingVendorItemsMenuOptionBeEnabled( [CanBeNull] List<SmartListRow> rows )
        {
            return rows == null || rows.All( r => ( ( (ContentsSearchResultRow)r ).SearchResultItem.DrillDownType != SearchResultItem.DrillDownEnum.Unknown ) );
        }

        /// <summary>
        /// Verify price follows the same rule as adding.
        /// </summary>
        public bool ShouldVerifyPriceMenuOptionBeEnabled( [CanBeNull] List<SmartListRow> rows )
        {
            return AreRowsAddable( rows );
        }

        /// <summary>
        /// Allows up to five selected rows for comparison, and zero rows also pass.
        /// </summary>
        public bool ShouldCompareFeaturesBeEnabled( [CanBeNull] List<SmartListRow> rows )
        {
            return rows.Count <= 5;
        }
        /// <summary>
        /// Defaults isSelectionChange to true.
        /// </summary>
        public void BeginSearch( [CanBeNull] List<CatSelDescription> searchTerms, [CanBeNull] InventoryGridRow selectedItem )
        {
            BeginSearch( searchTerms, selectedItem, true );
        }
        /// <summary>
        /// Ignored in a read-only estimate. The selected item is stored before either branch runs.
        /// Non-null terms run the search on a thread pool thread, so anything it triggers
        /// synchronously runs off the UI thread; the setters here check dispatcher access and post
        /// otherwise. Null terms clear the panes and show a prompt: begin-a-search when no item is
        /// selected, click-search when one is.
        /// </summary>
        public void BeginSearch( [CanBeNull] List<CatSelDescription> searchTerms, [CanBeNull] InventoryGridRow selectedItem, bool isSelectionChange )
        {
            if ( IsReadOnly )
                return;
            SearchItemDescriptionViewModel.SelectedItem = selectedItem;

            if ( searchTerms != null )
            {
                ThreadPool.QueueUserWorkItem( obj =>
                {
                    SearchItemDescriptionViewModel.RunSearch( searchTerms, isSelectionChange );
                } );
            }
            else
            {
                ClearSearchPane();

                ResetHeaders();
                DisplayEmptyIndicator( selectedItem == null ? RS.XC_SEARCH_BEGIN_A_SEARCH : RS.XC_SEARCH_CLICK_SEARCH );
            }
        }

        /// <summary>
        /// Does nothing while the matching pane is hidden. The code is split into item and set id.
        /// If the price list has that item and its "+" activity, the search uses the component of
        /// the first material assembly in place of the given code; otherwise it uses the code as
        /// passed.
        /// </summary>
        private void GetMatchingVendorItems( string componentCode )
        {
            if (!IsMatchingVendorItemsHidden)
            {
                IsGettingMatchingVendorItems = true;



                string item, setId;
                Item.ExtractCodePieces(componentCode, out item, out setId);

                Ixrerio.Data.PLDoc.ItemDoc itemDoc;
                ItemActivityDoc itemActDoc;
                if (EdPl.PL.GetItem(item, setId, out itemDoc) && itemDoc.Get("+", out itemActDoc))
                {
                    var assemblyList = new AssemblyList();
                    EdPl.PL.GetMaterialAssemblyListFromItemAct(itemActDoc, assemblyList);

                    if (assemblyList.MaterialAssemblyCount > 0)
                    {
                        componentCode = assemblyList.MatAsmList[0].contents.component;
                    }
                }


                // Runs asynchronously; GetMatchingVendorItemsComplete fills the pane and clears
                // the busy flag.
                MatchingVendorItems.GetMatchingVendorItems( componentCode, GetMatchingVendorItemsComplete );
            }
        }

        private void GetMatchingVendorItemsComplete( List<SearchResultItem> searchResultItems )
        {

            GeneralQuoteMatchingVendorItemsResultsViewModel.SetResultsRows( searchResultItems );
            IsGettingMatchingVendorItems = false;
        }

        /// <summary>
        /// The hide flag is stored first, so GetMatchingVendorItems sees the new value; hiding
        /// therefore skips the lookup.
        /// </summary>
        private void ShowHideMatchingVendorItems( string componentCode, bool hide )
        {
            IsMatchingVendorItemsHidden = hide;
            GetMatchingVendorItems( componentCode );
        }

        /// <summary>
        /// A refine search only touches the vendor pane: it hides that pane's empty text, shows
        /// "..." in its header and marks it busy.
        /// </summary>
        private void RefineSearchViewModelOnSearchBeginning( object sender, EventArgs e )
        {
            HideEmptyIndicator( SearchPane.VendorItems );
            IsSearchingVendor = true;
        }
        /// <summary>
        /// Every busy flag is assigned, so panes that are left out are set to idle. Empty
        /// indicators are hidden only for included panes, and the external pane has no header to
        /// change.
        /// </summary>
        public void BeforeSearch( bool searchVendor = true, bool searchCombined = true, bool searchGeneralQuote = true, bool searchExternalItemSource = true )
        {
            IsFeedbackVisible = false;
            IsSearchingVendor = searchVendor;
            IsSearchingCombined = searchCombined;
            IsSearchingGeneral = searchGeneralQuote;
            IsSearchingExternal = searchExternalItemSource;

            if(searchVendor)
                HideEmptyIndicator( SearchPane.VendorItems );
            if(searchCombined)
                HideEmptyIndicator( SearchPane.CombinedItems );
            if(searchGeneralQuote)
                HideEmptyIndicator( SearchPane.GeneralItems );
            if ( searchExternalItemSource )
                HideEmptyIndicator( SearchPane.ExternalItemsSource );
        }

        /// <summary>
        /// Lets callers drop stale results: true only when the current search text, after
        /// CleanSearchString, equals searchedText. A null search text counts as empty, and
        /// searchedText must already be in cleaned form to match.
        /// </summary>
        protected bool ShouldUpdateUI( [NotNull] string searchedText )
        {
            var currentSearchText = SearchItemDescriptionViewModel.SearchText ?? string.Empty;
            var cleaned = SearchProcessor.CleanSearchString( currentSearchText);

            return cleaned==searchedText ;
        }

        protected void DoSwitchTab( SearchPane pane )
        {
            _messenger.Send( new NoSearchResultsChangeTabMessage( pane ) );
        }

        /// <summary>
        /// The external pane is not considered. Each call made while vendor, combined and general
        /// are all idle and ShouldSwitchTab is true sends another message. Example: vendor finishes
        /// while combined is still busy, so nothing is sent; when combined finishes, the message
        /// goes out.
        /// </summary>
        protected void MarkSearchFinished()
        {
            if ( !IsSearchingCombined && !IsSearchingGeneral && !IsSearchingVendor && ShouldSwitchTab )
                _messenger.Send( new AllSearchesCompleteMessage() );
        }

        public void CombinedSearchComplete( SearchResultsSetSubGroup combinedResults )
        {
            // This local is the result list itself, not a count.
            var resultCount = combinedResults.XactContentsCombinedResults;
            if ( resultCount == null || resultCount.Count == 0 )
            {
                // A null or empty list shows the no-results text with the search text in quotes,
                // and the header becomes "(0)".
                DisplayEmptyIndicator( RS.XC_SEARCH_NO_COMBINED_ITEMS_FOR + "\"" + SearchItemDescriptionViewModel.SearchText + "\"", SearchPane.CombinedItems,
                    resetHeader : false, setResultsToZero : true );
            }
            else
            {
                CombinedResultsViewModel.SetResultsRows( combinedResults.XactContentsCombinedResults );
                // The header shows the total number of combined rows.
                CombinedItems = combinedResults.XactContentsCombinedResults.Count.ToString();
                IsCombinedEmpty = false;
                _messenger.Send( new ScrollToTopMessage( SearchPane.CombinedItems ) );
            }

            // The busy flag must be cleared before MarkSearchFinished, which reads it.
            IsSearchingCombined = false;
            MarkSearchFinished();
        }

        /// <summary>
        /// Shows the click-search prompt with a zero count. It does not call MarkSearchFinished.
        /// </summary>
        public void CombinedSearchNotSearched()
        {
            DisplayEmptyIndicator( RS.XC_SEARCH_CLICK_SEARCH, SearchPane.CombinedItems, resetHeader : false, setResultsToZero : true );
            IsSearchingCombined = false;
        }

        /// <summary>
        /// Wraps the refine view's results in a MIL sub group so they can go through
        /// SetVendorResults and the feedback manager like a normal vendor search. The no-op
        /// SearchCompleted handler is attached only while MILResultsCompleted runs and removed
        /// afterwards.
        /// </summary>
        private void RefineSearchViewModelOnSearchComplete( object sender, EventArgs e )
        {
            IsSearchingVendor = false;
            var searchOptions = RefineSearchViewModel.SearchOptions;
            var searchString = searchOptions.SearchString;
            var vendorResultsRows = RefineSearchViewModel.SearchResults;

            var r = new SearchResultsSetSubGroup( SearchType.MIL, searchString );
            r.SearchCompleted += RefineSearchViewModelSubGroupOnSearchCompleted;
            r.MILResultsCompleted( vendorResultsRows );
            // The refine view holds feature search options; the sub group keeps the plain search
            // options built from them (category, selector, text, profile and price range).
            var featureOptions = RefineSearchViewModel.SearchOptions;
            if (featureOptions != null)
            {
                r.SearchOptions = new SearchOptions(featureOptions.SearchCategory, featureOptions.SearchSelector, featureOptions.SearchString)
                                  {
                                      ProfileCode = featureOptions.ProfileCode
                                  };
                r.SearchOptions.AddPriceRangeFilter(featureOptions.BeginPriceRange, featureOptions.EndPriceRange);
            }

            // Passing false sets ShouldSwitchTab to false, so this path sends no all-complete
            // message.
            SetVendorResults( VendorItemsResultsViewModel, r, false );

            IsSearchingVendor = false;

            r.SearchCompleted -= RefineSearchViewModelSubGroupOnSearchCompleted;
            // Feedback is switched on only after the manager has the new group.
            EdPl.ED.SearchFeedbackManager.SetResults( r );
            IsFeedbackVisible = true;
        }

        private void RefineSearchViewModelSubGroupOnSearchCompleted( SearchResultsSetSubGroup group, string searchName, int resultCount, string xOfYResults )
        {

        }

        /// <summary>
        /// SetVendorResults sets ShouldSwitchTab to true and calls MarkSearchFinished while
        /// IsSearchingVendor is still true, so that call cannot send the message. The second
        /// MarkSearchFinished, after the flag is cleared, is the one that can send it.
        /// </summary>
        public void VendorItemsComplete( SearchResultsSetSubGroup vendorResults )
        {

            SetVendorResults( VendorItemsResultsViewModel, vendorResults );
            IsSearchingVendor = false;

            EdPl.ED.SearchFeedbackManager.SetResults( vendorResults );
            IsFeedbackVisible = true;

            MarkSearchFinished();
        }

        /// <summary>
        /// Same as CombinedSearchNotSearched, for the vendor pane.
        /// </summary>
        public void VendorItemsNotSearched()
        {
            DisplayEmptyIndicator( RS.XC_SEARCH_CLICK_SEARCH, SearchPane.VendorItems, resetHeader : false, setResultsToZero : true );
            IsSearchingVendor = false;
        }

        /// <summary>
        /// Same flow as CombinedSearchComplete for price list results, and it also passes the group
        /// to the feedback manager.
        /// </summary>
        public void GeneralQuoteItemsComplete( SearchResultsSetSubGroup generalResults )
        {

            var rows = generalResults.PLResults;

            // PLResults is read without a null check.
            if ( rows.Count == 0 )
            {
                DisplayEmptyIndicator( RS.XC_SEARCH_NO_GENERAL_ITEMD_FOR + "\"" + SearchItemDescriptionViewModel.SearchText + "\"", SearchPane.GeneralItems,
                    resetHeader : false, setResultsToZero : true );
            }
            else
            {
                GeneralResultsViewModel.SetData( rows );
                GeneralQuoteItems = rows.Count.ToString();
                IsGeneralEmpty = false;
                _messenger.Send( new ScrollToTopMessage( SearchPane.GeneralItems ) );
            }

            IsSearchingGeneral = false;
            EdPl.ED.SearchFeedbackManager.SetResults( generalResults );
            IsFeedbackVisible = true;
            MarkSearchFinished();
        }

        public void GeneralQuoteItemsNotSearched()
        {
            DisplayEmptyIndicator( RS.XC_SEARCH_CLICK_SEARCH, SearchPane.GeneralItems, resetHeader : false, setResultsToZero : true );
            IsSearchingGeneral = false;
        }

        /// <summary>
        /// Unlike the other not-searched callbacks, this keeps the default resetHeader; the
        /// external pane has no header, so only the text and flag change.
        /// </summary>
        public void ExternalItemSourceNotSearched()
        {
            DisplayEmptyIndicator( RS.XC_SEARCH_CLICK_SEARCH, SearchPane.ExternalItemsSource );
            IsSearchingExternal = false;
        }

        /// <summary>
        /// Only hands the results over and clears the busy flag; this pane has no header count,
        /// empty text or finish check.
        /// </summary>
        public void ExternalItemSourceComplete( SearchResultsSetSubGroup externalItemSourceResults )
        {
            ExternalItemSourceViewModel.SetSearchResults( externalItemSourceResults );

            IsSearchingExternal = false;
        }


        /// <summary>
        /// Hook for subclasses; the base does nothing when the whole result set arrives.
        /// </summary>
        public virtual void SearchComplete( [NotNull] SearchResultsSet resultsSet )
        {
        }

        /// <summary>
        /// Covers all four panes, including external.
        /// </summary>
        protected void HideEmptyIndicator( bool setTextToSearching = true )
        {
            HideEmptyIndicator( SearchPane.CombinedItems, setTextToSearching );
            HideEmptyIndicator( SearchPane.ExternalItemsSource, setTextToSearching );
            HideEmptyIndicator( SearchPane.GeneralItems, setTextToSearching );
            HideEmptyIndicator( SearchPane.VendorItems, setTextToSearching );
        }

        /// <summary>
        /// "..." goes through the header setters, so a header reads as its label followed by "
        /// (...)". The external pane has only its empty flag.
        /// </summary>
        protected void HideEmptyIndicator( SearchPane pane, bool setTextToSearching = true )
        {
            switch ( pane )
            {
                case SearchPane.CombinedItems:
                    IsCombinedEmpty = false;
                    if ( setTextToSearching )
                        CombinedItems = "...";
                    break;
                case SearchPane.GeneralItems:
                    IsGeneralEmpty = false;
                    if ( setTextToSearching )
                        GeneralQuoteItems = "...";
                    break;
                case SearchPane.VendorItems:
                    IsVendorEmpty = false;
                    if ( setTextToSearching )
                        VendorItems = "...";
                    break;
                case SearchPane.ExternalItemsSource:
                    IsExternalEmpty = false;
                    break;
            }
        }


        /// <summary>
        /// Shows the same text in all four panes.
        /// </summary>
        protected void DisplayEmptyIndicator( [NotNull] string text, bool resetHeader = true, bool setResultsToZero = false )
        {
            DisplayEmptyIndicator( text, SearchPane.CombinedItems, resetHeader, setResultsToZero );
            DisplayEmptyIndicator( text, SearchPane.ExternalItemsSource, resetHeader, setResultsToZero );
            DisplayEmptyIndicator( text, SearchPane.GeneralItems, resetHeader, setResultsToZero );
            DisplayEmptyIndicator( text, SearchPane.VendorItems, resetHeader, setResultsToZero );
        }

        /// <summary>
        /// resetHeader takes precedence: it restores the plain label through the backing field, and
        /// only when it is false can setResultsToZero show "(0)". Each pane's rows are cleared as
        /// well, though for the external pane ClearSearchPane does nothing.
        /// </summary>
        protected void DisplayEmptyIndicator( [NotNull] string text, SearchPane pane, bool resetHeader = true, bool setResultsToZero = false )
        {
            switch ( pane )
            {
                case SearchPane.CombinedItems:
                    EmptyCombinedText = text;
                    IsCombinedEmpty = true;

                    ClearSearchPane( SearchPane.CombinedItems );

                    if ( resetHeader )
                    {
                        _combinedItems = RS.RESULTS_COMBINED_ITEMS;
                        OnChange( () => CombinedItems );
                    }
                    else if ( setResultsToZero )
                        CombinedItems = "0";

                    break;
                case SearchPane.GeneralItems:
                    EmptyGeneralText = text;
                    IsGeneralEmpty = true;

                    ClearSearchPane( SearchPane.GeneralItems );

                    if ( resetHeader )
                    {
                        _generalQuoteItems = RS.GENERAL_QUOTE_ITEMS;
                        OnChange( () => GeneralQuoteItems );
                    }
                    else if ( setResultsToZero )
                        GeneralQuoteItems = "0";

                    break;
                case SearchPane.VendorItems:
                    EmptyVendorText = text;
                    IsVendorEmpty = true;

                    ClearSearchPane( SearchPane.VendorItems );

                    if ( resetHeader )
                    {
                        _vendorItems = RS.VENDOR_ITEMS;
                        OnChange( () => VendorItems );
                    }
                    else if ( setResultsToZero )
                        VendorItems = "0";

                    break;
                case SearchPane.ExternalItemsSource:
                    EmptyExternalText = text;
                    IsExternalEmpty = true;

                    ClearSearchPane( SearchPane.ExternalItemsSource );

                    break;
            }
        }

        /// <summary>
        /// The external pane and the matching vendor items list are not cleared here.
        /// </summary>
        protected void ClearSearchPane()
        {
            ClearSearchPane( SearchPane.VendorItems );
            ClearSearchPane( SearchPane.CombinedItems );
            ClearSearchPane( SearchPane.GeneralItems );
        }

        /// <summary>
        /// Each supported pane gets a new empty list; any other pane value is ignored.
        /// </summary>
        protected void ClearSearchPane( SearchPane pane )
        {
            switch ( pane )
            {
                case SearchPane.CombinedItems:
                    CombinedResultsViewModel.SetResultsRows( new List<SearchResultItem>() );
                    break;
                case SearchPane.GeneralItems:
                    GeneralResultsViewModel.SetData( new List<PaletteSearchResult>() );
                    break;
                case SearchPane.VendorItems:
                    VendorItemsResultsViewModel.SetResultsRows( new List<SearchResultItem>() );
                    break;
            }
        }




        /// <summary>
        /// Web item results win over MIL results, and only page 0 of web results is shown. The
        /// header still shows the full WebItemResultCount. The mode switch goes through
        /// ThreadSafeEnvoke, while the rows are set on the calling thread. When ResultCount is
        /// positive but neither web nor MIL results exist, the rows and header stay as they were.
        /// </summary>
        protected void SetVendorResults( [NotNull] ContentsSearchResultsViewModel viewModel, [NotNull] SearchResultsSetSubGroup subGroup, bool allowTabSwitch = true )
        {

            if ( subGroup.ResultCount > 0 )
            {
                if ( subGroup.WebItemResultCount > 0 )
                {
                    ThreadSafeEnvoke( () =>
                    {
                        viewModel.SetModeWebItemResults( false );
                    } );
                    viewModel.SetResultsRows( subGroup.GetWebItemResultsForPage( 0 ) );
                    VendorItems = subGroup.WebItemResultCount.ToString();
                }
                else if ( subGroup.MILResultsSet.Count > 0 )
                {
                    ThreadSafeEnvoke( () => {
                        viewModel.SetModeMILResults( false );
                        });

                    viewModel.SetResultsRows( subGroup.MILResultsSet );
                    VendorItems = subGroup.MILResultsSet.Count.ToString();
                }

                IsVendorEmpty = false;

                _messenger.Send( new ScrollToTopMessage( SearchPane.VendorItems ) );
            }
            else
                DisplayEmptyIndicator( RS.XC_SEARCH_NO_VENDOR_ITEMS_FOR + "\"" + SearchItemDescriptionViewModel.SearchText + "\"", SearchPane.VendorItems,
                    resetHeader : false, setResultsToZero : true );

            // Set after the rows, so the MarkSearchFinished call below sees the caller's choice.
            ShouldSwitchTab = allowTabSwitch;
            MarkSearchFinished();
        }

        /// <summary>
        /// All three contents lists share these callbacks, so add, replace, compare, verify-price
        /// and show-matching rules are the same in every contents pane.
        /// </summary>
        [NotNull]
        private ContentsSearchResultsViewModel CreateVendorItemResultsViewModel()
        {
            var viewModel = new ContentsSearchResultsViewModel( EdPl, _currentDispatcher, false, true );
            viewModel.SetVerifyPriceNote += SetVerifyPriceNote;
            viewModel.AfterSetVerifyPrice += AfterVerifyPrice;
            viewModel.CompareItemsAction = OnCompareItems;
            viewModel.SubmitItemsToEntry = SubmitItemForEntry;
            viewModel.SubmitItemForReplacment = SubmitItemForReplacement;
            viewModel.ShouldReplaceMenuOptionBeEnabled = EnableReplace;
            viewModel.ShouldAddMenuOptionBeEnabled = ShouldAddBeEnabled;
            viewModel.ShouldCompareFeaturesMenuOptionBeEnabled = ShouldCompareFeaturesBeEnabled;
            viewModel.ShouldVerifyPriceMenuOptionBeEnabled = ShouldVerifyPriceMenuOptionBeEnabled;
            viewModel.ShouldShowAllMatchingVendorItemsMenuOptionBeEnabled = ShouldShowAllMatchingVendorItemsMenuOptionBeEnabled;
            viewModel.DefaultSearchResultAction = FindMethodToExecute;

            return viewModel;
        }


        /// <summary>
        /// Removes only the two event subscriptions; the delegate-valued callbacks stay assigned.
        /// </summary>
        private void CleanUpSearchResultsSmartListViewModel( [NotNull] ContentsSearchResultsViewModel viewModel )
        {
            viewModel.SetVerifyPriceNote -= SetVerifyPriceNote;
            viewModel.AfterSetVerifyPrice -= AfterVerifyPrice;
        }

        private void FindMethodToExecute( SearchResultItem item )
        {
            SearchResultItemDoubleClicked(item);
        }
        /// <summary>
        /// Fetches the estimate messenger again and sends the note as a VerifyPriceNoteMessage.
        /// </summary>
        private void SetVerifyPriceNote( string note )
        {
            EstimateMessenger.GetMessenger( EdPl.ED ).Send( new VerifyPriceNoteMessage( note ) );
        }

        private void SubmitItemForEntry( [NotNull] List<SearchResultItem> doc )
        {
            AddSearchResultToEstimate( doc );
        }

        private void SubmitItemForReplacement( [NotNull] SearchResultItem doc )
        {
            ReplaceSelectedItemWithSearchResult( doc );
        }

        /// <summary>
        /// Replace needs both the subclass's permission and rows that pass the add rule.
        /// </summary>
        private bool EnableReplace( IEnumerable<SmartListRow> rows )
        {
            return ShouldReplaceBeEnabled() && AreRowsAddable( rows );
        }

        /// <summary>
        /// Only the first selected row is used, and nothing is looked up while the matching pane is
        /// hidden.
        /// </summary>
        private void GeneralQuoteItemsOnSelectionChanged( object sender, EventArgs e )
        {
            if ( !IsMatchingVendorItemsHidden )
            {
                var selectedRow = GeneralResultsViewModel.PriceListSearchResultsViewModel.SelectedRows.FirstOrDefault();

                if ( selectedRow != null )
                    GetMatchingVendorItems( selectedRow.Code );
            }
        }

        /// <summary>
        /// Rows without a code are ignored.
        /// </summary>
        private void OnPriceListRowDoubleClick( PriceListSearchResultRow row )
        {
            if ( row != null && !string.IsNullOrEmpty( row.Code ) )
                PLSearchResultItemDoubleClicked( row.Code );
        }

        /// <summary>
        /// A row that can drill down replaces this pane's rows with its children when the
        /// asynchronous fetch returns, with no error callback. Rows of type Unknown or
        /// CanNOTDrillDown go to SearchResultItemDoubleClicked.
        /// </summary>
        private void CombinedResultsRowDoubleClick( ContentsSearchResultRow row )
        {
            if ( row != null )
            {
                if ( row.SearchResultItem.DrillDownType == SearchResultItem.DrillDownEnum.CanDrillDown )
                {
                    var searchResultItem = row.SearchResultItem;
                    SearchProcessor.GetDrillDownItemsAsync( searchResultItem, ( items, returnItem ) =>
                    {
                        CombinedResultsViewModel.SetResultsRows( items );
                    } , error: null, profileCode: EdPl.ED.Info.ProfileCode);
                }
                else
                    SearchResultItemDoubleClicked( row.SearchResultItem );
            }
        }

        /// <summary>
        /// Same drill-down rule as the combined pane, applied to the vendor pane.
        /// </summary>
        private void VendorItemsRowDoubleClick( ContentsSearchResultRow row )
        {
            if ( row != null )
            {
                if ( row.SearchResultItem.DrillDownType == SearchResultItem.DrillDownEnum.CanDrillDown )
                {
                    var searchResultItem = row.SearchResultItem;
                    SearchProcessor.GetDrillDownItemsAsync( searchResultItem, ( items, returnItem ) =>
                    {
                        VendorItemsResultsViewModel.SetResultsRows( items );
                    }, error: null, profileCode: EdPl.ED.Info.ProfileCode );

                    return;
                }

                SearchResultItemDoubleClicked( row.SearchResultItem );
            }
        }

        /// <summary>
        /// Same drill-down rule, applied to the matching vendor items pane.
        /// </summary>
        private void GeneralQuoteMatchingVendorItemsRowDoubleDoubleClick( ContentsSearchResultRow row )
        {
            if ( row != null )
            {
                if ( row.SearchResultItem.DrillDownType == SearchResultItem.DrillDownEnum.CanDrillDown )
                {
                    var searchResultItem = row.SearchResultItem;
                    SearchProcessor.GetDrillDownItemsAsync( searchResultItem, ( items, returnItem ) =>
                    {
                        GeneralQuoteMatchingVendorItemsResultsViewModel.SetResultsRows( items );
                    }, error: null, profileCode: EdPl.ED.Info.ProfileCode );
                }
                else
                    SearchResultItemDoubleClicked( row.SearchResultItem );
            }
        }

        /// <summary>
        /// Headers are reset in both branches. Read-only shows the disabled text in every pane;
        /// otherwise the empty indicators are hidden without putting "..." in the headers.
        /// </summary>
        protected virtual void RefreshReadOnly()
        {
            ResetHeaders();
            if ( IsReadOnly )
            {
                DisplayEmptyIndicator( RS.SEARCHING_IS_DISABLED_IN_READONLY_ESTIMATE );
                ClearSearchPane();
            }
            else
                HideEmptyIndicator( false );
        }

        /// <summary>
        /// Every assignment, including null, re-runs SetUpSearchButtonItemListeners, which reports
        /// the current visibility of each pane and adds property listeners.
        /// </summary>
        [CanBeNull]
        public Action<SearchType, bool> ChangePaneVisibility
        {
            get { return _changePaneVisibility; }
            set
            {
                _changePaneVisibility = value;
                SetUpSearchButtonItemListeners();
            }
        }

        /// <summary>
        /// While the drop-down collection is empty, it only waits for CollectionChanged and
        /// rebuilds then. Group buttons report each child, but only VendorItems_Depricated and MIL
        /// children get a listener. Combo and PriceListItems buttons report themselves. Other
        /// button types are skipped.
        /// </summary>
        private void SetUpSearchButtonItemListeners()
        {
            var items = SearchItemDescriptionViewModel.SearchDropDownItems;
            if ( items != null )
            {
                if ( items.Count > 0 )
                {
                    foreach ( var button in items )
                    {
                        // A null Selected counts as visible here. Group children at 1221 need
                        // Selected to be exactly true, so there a null means hidden.
                        bool visible = button.Selected != false;
                        switch ( button.SearchType )
                        {
                            case SearchType.GroupButton:
                                {
                                    if ( button.SearchDropDownItems != null )
                                    {
                                        foreach ( var item in button.SearchDropDownItems )
                                        {
                                            visible = item.Selected == true;
                                            ChangePaneVisibility.RunAction( item.SearchType, visible );
                                            if ( item.SearchType == SearchType.VendorItems_Depricated )
                                                item.PropertyChanged += DropDownItem_PropertyChanged;
                                            else if ( item.SearchType == SearchType.MIL )
                                                item.PropertyChanged += DropDownItem_PropertyChanged;
                                        }
                                    }
                                    break;
                                }
                            case SearchType.ComboButton:
                                {
                                    ChangePaneVisibility.RunAction( button.SearchType, visible );
                                    button.PropertyChanged += DropDownItem_PropertyChanged;
                                    break;
                                }
                            case SearchType.PriceListItems:
                                {
                                    ChangePaneVisibility.RunAction( button.SearchType, visible );
                                    button.PropertyChanged += DropDownItem_PropertyChanged;
                                    break;
                                }
                        }
                    }
                }
                else
                    items.CollectionChanged += DropDownItems_CollectionChanged;
            }
        }

        /// <summary>
        /// Re-reports the visibility of the item that raised the event, for any property change.
        /// Here a null Selected counts as visible, even for group children.
        /// </summary>
        private void DropDownItem_PropertyChanged( object sender, PropertyChangedEventArgs e )
        {
            var searchDropDownItem = sender as SearchDropDownItem;
            if ( searchDropDownItem != null )
            {
                var visible = searchDropDownItem.Selected != false;
                var type = searchDropDownItem.SearchType;
                ChangePaneVisibility.RunAction( type, visible );
            }
        }

        /// <summary>
        /// Any change to the collection removes all listeners and builds them again from the
        /// current items.
        /// </summary>
        private void DropDownItems_CollectionChanged( object sender, NotifyCollectionChangedEventArgs e )
        {
            if ( sender is ObservableCollection<SearchDropDownItem> )
            {
                CleanUpSearchButtonItemListeners();
                SetUpSearchButtonItemListeners();
            }
        }

        /// <summary>
        /// Detaches the three contents lists and the price list list, cleans up the matching
        /// search, and cleans up the refine view only if it was created. It then removes the
        /// drop-down listeners, cleans up the description view model and unsubscribes from
        /// connection changes. The base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            CleanUpSearchResultsSmartListViewModel( VendorItemsResultsViewModel );
            VendorItemsResultsViewModel.RowDoubleClicked -= VendorItemsRowDoubleClick;

            CleanUpSearchResultsSmartListViewModel( GeneralQuoteMatchingVendorItemsResultsViewModel );
            GeneralQuoteMatchingVendorItemsResultsViewModel.RowDoubleClicked -= GeneralQuoteMatchingVendorItemsRowDoubleDoubleClick;

            CleanUpSearchResultsSmartListViewModel( CombinedResultsViewModel );
            CombinedResultsViewModel.RowDoubleClicked -= CombinedResultsRowDoubleClick;

            if ( GeneralResultsViewModel != null )
            {
                var viewModel = GeneralResultsViewModel.PriceListSearchResultsViewModel;
                viewModel.SelectedRows.CollectionChanged -= GeneralQuoteItemsOnSelectionChanged;
                viewModel.RowDoubleClicked -= OnPriceListRowDoubleClick;

                viewModel.CleanUp();
            }

            if ( _matchingVendorItemsSearch != null )
                _matchingVendorItemsSearch.CleanUp();

            VendorItemsResultsViewModel.CompareItemsAction = null;

            if ( _refineSearchViewModel != null )
            {
                RefineSearchViewModel.SearchBeginning -= RefineSearchViewModelOnSearchBeginning;
                RefineSearchViewModel.SearchComplete -= RefineSearchViewModelOnSearchComplete;
                RefineSearchViewModel.Cleanup();
            }
            

            CleanUpSearchButtonItemListeners();

            SearchItemDescriptionViewModel.Cleanup();


            InternetConnection.Current.StatusChanged -= CurrentConnectionStatusChanged;

            base.Cleanup();
        }

        /// <summary>
        /// Also clears UpdateUIDoc on every button and child, and stops watching the collection.
        /// </summary>
        private void CleanUpSearchButtonItemListeners()
        {
            var items = SearchItemDescriptionViewModel.SearchDropDownItems;
            if ( items != null )
            {
                foreach ( var button in items )
                {
                    button.PropertyChanged -= DropDownItem_PropertyChanged;
                    button.UpdateUIDoc = null;
                    if ( button.SearchDropDownItems != null )
                    {
                        foreach ( var item in button.SearchDropDownItems )
                        {
                            item.PropertyChanged -= DropDownItem_PropertyChanged;
                            item.UpdateUIDoc = null;
                        }
                    }
                }
                items.CollectionChanged -= DropDownItems_CollectionChanged;
            }
        }
        #endregion

        #region Helper Methods

        /// <summary>
        /// The expression body must be a member access: () =&gt; VendorItems raises "VendorItems".
        /// Any other body fails the cast.
        /// </summary>
        protected void OnChange<T>( [NotNull] Expression<Func<T>> exp )
        {
            var memberExpression = (MemberExpression)exp.Body;
            var propertyName = memberExpression.Member.Name;
            RaisePropertyChanged( propertyName );
        }

        /// <summary>
        /// On the dispatcher thread the action runs at once. From another thread it is posted with
        /// BeginInvoke, so it runs later and the caller does not wait for it.
        /// </summary>
        protected void ThreadSafeEnvoke( Action a )
        {
            if ( _currentDispatcher.CheckAccess() )
                a.RunAction();
            else
                _currentDispatcher.BeginInvoke( a );
        }


        #endregion

    }
}
