/*
 * Backs a search box and an item-detail editor. Typed text, category/selector pairs, or a
 * price-refined request become SearchOptions that are handed to an XactContentsSearchProcessor
 * built over the same EDPL. Choosing an inventory row copies its values into editable properties.
 * Edits raise ItemUpdated, and UpdateTransferItem pushes all six values through the UpdateItem
 * callback. The constructor registers for KickOffSearchOnDescription messages on the estimate's
 * messenger, and Cleanup must be called to unregister that handler.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using Core.Data.Search;
using Core.Sys;
using GalaSoft.MvvmLight.Command;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Search;
using Ixrerio.Busi.Search.Interfaces;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.MP.EWD.ViewModel.Search;
using Ixrerio.MP.EWD.Model.Messages;
using Ixrerio.MP.EWD.Model.XactContents;
using Ixrerio.MP.EWD.Model.XactContents.Search;
using GalaSoft.MvvmLight;
using RelayCommand = GalaSoft.MvvmLight.Command.RelayCommand;

namespace Ixrerio.MP.EWD.ViewModel.XactContents.Search
{
    public class SearchItemDescriptionViewModel : ViewModelBase, ISearchTextProvider
    {
        #region Constants

        /// <summary>
        /// Name of the SearchText property.
        /// </summary>
        private const string PROPERTY_NAME_SEARCH_TEXT = "SearchText";

        /// <summary>
        /// Name of the Description property.
        /// </summary>
        private const string PROPERTY_NAME_DESCRIPTION = "Description";

        /// <summary>
        /// Name of the ReportedCost property.
        /// </summary>
        private const string PROPERTY_NAME_REPORTED_COST = "ReportedCost";

        /// <summary>
        /// Name of the UnitPrice property.
        /// </summary>
        private const string PROPERTY_NAME_UNIT_PRICE = "UnitPrice";

        /// <summary>
        /// Name of the Coverage property.
        /// </summary>
        private const string PROPERTY_NAME_COVERAGE = "Coverage";

        /// <summary>
        /// Name of the Quantity property.
        /// </summary>
        private const string PROPERTY_NAME_QUANTITY = "Quantity";

        /// <summary>
        /// Name of the Age property.
        /// </summary>
        private const string PROPERTY_NAME_AGE = "Age";

        /// <summary>
        /// Name of the IsDescriptionVisible property.
        /// </summary>
        private const string PROPERTY_NAME_IS_DESCRIPTION_VISIBLE = "IsDescriptionVisible";

        /// <summary>
        /// Name of the RecentSearches property.
        /// </summary>
        private const string PROPERTY_NAME_RECENT_SEARCHES = "RecentSearches";

        /// <summary>
        /// Name of the IsReadOnly property.
        /// </summary>
        private const string PROPERTY_NAME_IS_READONLY = "IsReadOnly";

        /// <summary>
        /// Name of the CoverageCollection property.
        /// </summary>
        private const string PROPERTY_NAME_COVERAGE_COLLECTION = "CoverageCollection";

        #endregion

        #region Fields

        [NotNull]
        private readonly XactContentsSearchProcessor _xcSearchProcessor;

        [NotNull]
        private readonly EDPL edpl;

        /// <summary>
        /// Obtained once from the estimate in the constructor; the drop-down items are read
        /// straight from it, so they are shared with whatever else uses the cache.
        /// </summary>
        [NotNull]
        private readonly SearchCriteriaCache _searchCriteria;

        /// <summary>
        /// Backing delegate for the ShowSearchFeedback event; its add and remove accessors swap it
        /// atomically.
        /// </summary>
        private Action<SearchFeedbackViewModel> _showSearchFeedback;

        private Action _showSearchFeedbackThankyou;

        [CanBeNull]
        private IPlAutoSuggest _plSuggest;

        [CanBeNull]
        private MILSuggest _milSuggest;

        /// <summary>
        /// Source row for the editable values below; the SelectedItem setter copies it into these
        /// fields.
        /// </summary>
        [CanBeNull]
        private InventoryGridRow _selectedItem;

        [CanBeNull]
        private string _searchText;

        [CanBeNull]
        private string _description;

        private double _reportedCost;
        private double _unitPrice;
        private double _quantity;
        private double _age;
        private bool _isDescriptionVisible;
        private bool _isReadOnly;
        /// <summary>
        /// Holds the coverage shown for the selected row; the Coverage setter writes here and
        /// immediately pushes the edit.
        /// </summary>
        private CoverageDataRow _coverage;

        #endregion

        #region Constructor

        public SearchItemDescriptionViewModel([NotNull]EDPL edpl)
        {
            // The field must be assigned before the processor is created, because the processor is
            // built from this.edpl and the parameter shadows the field.
            this.edpl = edpl;
            _searchCriteria = edpl.ED.GetSearchCriteriaCache();
            // The setter only raises a change when the value differs, so with the default already
            // false this raises nothing.
            IsDescriptionVisible = false;
            _xcSearchProcessor = new XactContentsSearchProcessor(this.edpl);

            SearchCommand = new RelayCommand(OnSearchCommand);
            ComboBoxDropDownOpened = new RelayCommand(OnComboBoxDropDownOpened);
            ShowSearchFeedbackCommand = new RelayCommand(OnShowSearchFeedback);

            // The handler stays registered until Cleanup unregisters the same method, so the
            // messenger keeps this instance reachable until then.
            EstimateMessenger.GetMessenger(edpl.ED).Register<KickOffSearchOnDescription>(this, RecieveKickOffSearchOnDescription);
        }

        #endregion

        #region Exposed Bindable Properties

        [NotNull]
        public ObservableCollection<SearchDropDownItem> SearchDropDownItems
        {
            // Returns the cache's own collection rather than a copy, so changes made through the
            // cache show up in bound controls.
            get { return _searchCriteria.XCDropDownItems; }
        }

        /// <summary>
        /// Assigned only in OnComboBoxDropDownOpened, which also raises its change notification,
        /// since this auto-property does not raise one itself.
        /// </summary>
        [NotNull]
        public IList<string> RecentSearches { get; private set; }

        [NotNull]
        public ICommand SearchCommand { get; private set; }

        [NotNull]
        public ICommand ComboBoxDropDownOpened { get; private set; }

        [NotNull]
        public ICommand ShowSearchFeedbackCommand { get; private set; }

        [CanBeNull]
        public ICommand DidYouMeanCommand { get; set; }

        #endregion

        #region Interfaces, Events and Actions

        /// <summary>
        /// Gets or sets the set price range action.
        /// </summary>
        /// <value>The set price range action.</value>
        public event Func<PriceRangeViewModel> GetPriceRange
        {
            // Handlers are attached directly to the processor's event, so the processor invokes
            // them and this class never stores them.
            add
            {
                _xcSearchProcessor.GetPriceRange += value;
            }
            remove
            {
                _xcSearchProcessor.GetPriceRange -= value;
            }
        }

        public event Action<SearchFeedbackViewModel> ShowSearchFeedback
        {
            add
            {
                // Lock-free add: take a snapshot, build the combined delegate, and store it only
                // if the field still holds the snapshot. If another thread changed the field
                // meanwhile, CompareExchange returns that newer value and the loop retries from
                // it.
                Action<SearchFeedbackViewModel> currentHandler = _showSearchFeedback;
                Action<SearchFeedbackViewModel> tempEventHandler;
                do
                {
                    tempEventHandler = currentHandler;
                    var comparand = (Action<SearchFeedbackViewModel>) Delegate.Combine(tempEventHandler, value);
                    currentHandler = Interlocked.CompareExchange(ref _showSearchFeedback, comparand,
                                                                 tempEventHandler);
                } while (!ReferenceEquals(currentHandler, tempEventHandler));
            }
            remove
            {
                // Same compare-and-retry loop as add, using Delegate.Remove; removing a handler
                // that is not subscribed leaves the delegate unchanged.
                Action<SearchFeedbackViewModel> currentHandler = _showSearchFeedback;
                Action<SearchFeedbackViewModel> tempEventHandler;
                do
                {
                    tempEventHandler = currentHandler;
                    var comparand = (Action<SearchFeedbackViewModel>) Delegate.Remove(tempEventHandler, value);
                    currentHandler = Interlocked.CompareExchange(ref _showSearchFeedback, comparand,
                                                                 tempEventHandler);
                } while (!ReferenceEquals(currentHandler, tempEventHandler));
            }
        }

        public event Action ShowSearchFeedbackThankyou
        {
            add
            {
                // Same lock-free pattern as ShowSearchFeedback, applied to the parameterless
                // thank-you delegate.
                Action currentHandler = _showSearchFeedbackThankyou;
                Action tempEventHandler;
                do
                {
                    tempEventHandler = currentHandler;
                    var comparand = (Action)Delegate.Combine(tempEventHandler, value);
                    currentHandler = Interlocked.CompareExchange(ref _showSearchFeedbackThankyou, comparand,
                                                                 tempEventHandler);
                } while (!ReferenceEquals(currentHandler, tempEventHandler));
            }
            remove
            {
                Action currentHandler = _showSearchFeedbackThankyou;
                Action tempEventHandler;
                do
                {
                    tempEventHandler = currentHandler;
                    var comparand = (Action)Delegate.Remove(tempEventHandler, value);
                    currentHandler = Interlocked.CompareExchange(ref _showSearchFeedbackThankyou, comparand,
                                                                 tempEventHandler);
                } while (!ReferenceEquals(currentHandler, tempEventHandler));
            }
        }

        /// <summary>
        /// Gets or sets a callback that will be invoked after ever transfer item has been processed.
        /// </summary>
        /// <value>
        /// The search result callback.
        /// </value>
        public IXCSearchProcessorResponder SearchProcessorResponder
        {
            // Write-only pass-through; the value is stored on the processor, not on this view
            // model.
            set { _xcSearchProcessor.SearchProcessorResponder = value; }
        }

        [CanBeNull]
        public IPlAutoSuggest PlSuggest
        {
            get { return _plSuggest; }
            // Raises a change on every assignment, even when the same instance is assigned again.
            set
            {
                _plSuggest = value;
                RaisePropertyChanged("PlSuggest");
            }
        }

        [CanBeNull]
        public MILSuggest MILSuggest
        {
            get { return _milSuggest; }
            set
            {
                _milSuggest = value;
                RaisePropertyChanged("MILSuggest");
            }
        }

        #endregion

        #region Bindable Property Accessors

        [CanBeNull]
        public InventoryGridRow SelectedItem
        {
            get { return _selectedItem; }
            // Writes the backing fields directly instead of going through the property setters.
            // This keeps each setter from flagging ItemUpdated, and it keeps the Coverage setter
            // from pushing a transfer update. IsDescriptionVisible and IsReadOnly are left as they
            // are.
            set
            {
                _selectedItem = value;
                if (value != null)
                {
                    _searchText = value.Description;
                    _description = value.Description;
                    _reportedCost = value.ReportedCost;
                    _unitPrice = value.UnitCost;
                    _quantity = value.Qty;
                    _age = value.Age;
                    _coverage = value.Coverage;
                }
                else
                {
                    // Clearing the selection resets the text fields to empty strings, the numbers
                    // to 0 and the coverage to null, rather than keeping the previous row's
                    // values.
                    _searchText = string.Empty;
                    _description = string.Empty;
                    _reportedCost = 0;
                    _unitPrice = 0;
                    _quantity = 0;
                    _age = 0;
                    _coverage = null;
                }

                RaisePropertyChanged(PROPERTY_NAME_SEARCH_TEXT);
                RaisePropertyChanged(PROPERTY_NAME_DESCRIPTION);
                RaisePropertyChanged(PROPERTY_NAME_REPORTED_COST);
                RaisePropertyChanged(PROPERTY_NAME_QUANTITY);
                RaisePropertyChanged(PROPERTY_NAME_AGE);
                RaisePropertyChanged(PROPERTY_NAME_UNIT_PRICE);
                // CoverageCollection is computed from SelectedItem, so it is notified here even
                // though it has no backing field.
                RaisePropertyChanged(PROPERTY_NAME_COVERAGE_COLLECTION);
                RaisePropertyChanged(PROPERTY_NAME_COVERAGE);

                // The copy came from the row itself, so it is not a pending edit; any flag left
                // over from the previous row is dropped.
                ItemUpdated = false;
            }
        }

        [CanBeNull]
        public string SearchText
        {
            get
            {
                return _searchText;
            }
            set
            {
                // Only changes the text; unlike the editable value properties, it does not flag
                // ItemUpdated.
                if (_searchText != value)
                {
                    _searchText = value;
                    RaisePropertyChanged(PROPERTY_NAME_SEARCH_TEXT);
                }
            }
        }

        [CanBeNull]
        public string Description
        {
            get { return _description; }
            set
            {
                // Flags a pending edit but does not push it; the edit is sent only when
                // UpdateTransferItem runs, for example from the Coverage setter.
                if (_description != value)
                {
                    _description = value;
                    ItemUpdated = true;
                    RaisePropertyChanged(PROPERTY_NAME_DESCRIPTION);
                }
            }
        }

        public double ReportedCost
        {
            get { return _reportedCost; }
            set
            {
                // Exact double comparison. For example, changing 10.0 to 10.5 flags an edit, while
                // assigning 10.0 again does nothing. NaN never equals itself, so assigning NaN
                // always flags and notifies.
                if (_reportedCost != value)
                {
                    _reportedCost = value;
                    ItemUpdated = true;
                    RaisePropertyChanged(PROPERTY_NAME_REPORTED_COST);
                }
            }
        }

        public double UnitPrice
        {
            get { return _unitPrice; }
            set
            {
                if (_unitPrice != value)
                {
                    _unitPrice = value;
                    ItemUpdated = true;
                    RaisePropertyChanged(PROPERTY_NAME_UNIT_PRICE);
                }
            }
        }

        public double Quantity
        {
            get { return _quantity; }
            set
            {
                if (_quantity != value)
                {
                    _quantity = value;
                    ItemUpdated = true;
                    RaisePropertyChanged(PROPERTY_NAME_QUANTITY);
                }
            }
        }

        public double Age
        {
            get { return _age; }
            set
            {
                if (_age != value)
                {
                    _age = value;
                    ItemUpdated = true;
                    RaisePropertyChanged(PROPERTY_NAME_AGE);
                }
            }
        }

        public bool IsDescriptionVisible
        {
            get { return _isDescriptionVisible; }
            set
            {
                if (_isDescriptionVisible != value)
                {
                    _isDescriptionVisible = value;
                    RaisePropertyChanged(PROPERTY_NAME_IS_DESCRIPTION_VISIBLE);
                }
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return _isReadOnly;
            }
            set
            {
                if (_isReadOnly != value)
                {
                    _isReadOnly = value;
                    RaisePropertyChanged(PROPERTY_NAME_IS_READONLY);
                }
            }
        }

        [NotNull]
        public List<CoverageDataRow> CoverageCollection
        {
            get
            {
                // Without a selection there is no transfer item to read availability from, so no
                // list is built.
                if (SelectedItem == null)
                    return null;

                TransferItemDoc transfer = SelectedItem.TransferItem;
                // Built anew on every read from the transfer item's availability, with the third
                // argument being the negation of its CreditItem flag.
                return LinActions.GetCoverages(edpl.ED, transfer.Availability, !transfer.CreditItem);
            }
        }

        public CoverageDataRow Coverage
        {
            get { return _coverage; }
            // Unlike the other editable values, this has no equality check. Every assignment flags
            // an edit and immediately pushes all six current values through UpdateTransferItem.
            // For example, after Quantity changes from 2 to 3, picking a coverage sends Quantity 3
            // together with the new coverage.
            set
            {
                _coverage = value;
                ItemUpdated = true;
                UpdateTransferItem();
                RaisePropertyChanged(PROPERTY_NAME_COVERAGE);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Runs the price refined search.
        /// </summary>
        /// <param name="featureSearchOptions">The feature search options.</param>
        public void RunPriceRefinedSearch([NotNull]FeatureSearchOptions featureSearchOptions)
        {
            // Profile code and search string come from the feature options, not from the estimate
            // info as in GetSearchOptions, and the string is passed through uncleaned.
            var searchOptions = new SearchOptions(featureSearchOptions.SearchCategory,
                                                  featureSearchOptions.SearchSelector,
                                                  featureSearchOptions.SearchString)
                                    {
                                        ProfileCode = featureSearchOptions.ProfileCode,
                                    };
            // The filter type follows from the range: zero at both ends means no price filter.
            searchOptions.AddPriceRangeFilter(featureSearchOptions.BeginPriceRange, featureSearchOptions.EndPriceRange);

            // Passes false in the position where RunSearch passes its isSelectionChange flag.
            _xcSearchProcessor.RunSearches(new SearchOptions[] { searchOptions }, searchOptions.SearchString, false);
        }

        /// <summary>
        /// Called when [perform search].
        /// </summary>
        public void RunSearch([NotNull]IEnumerable<CatSelDescription> searchItems, bool isSelectionChange)
        {
            // Materialized once, because the list is read twice: lazily by GetSearchOptions and
            // again by FirstOrDefault.
            var searchItemsList = searchItems.ToList();
            IEnumerable<SearchOptions> searchOptions = GetSearchOptions(searchItemsList);
            CatSelDescription first = searchItemsList.FirstOrDefault();
            // The search string is the first item's raw description, taken even when
            // GetSearchOptions skips that item. An empty list, or a null first element, gives
            // null.
            string searchString = first != null ? first.Description : null;

            // GetSearchOptions is an iterator, so the options are created only when the processor
            // enumerates them.
            _xcSearchProcessor.RunSearches(searchOptions, searchString, isSelectionChange);
        }

        #endregion

        #region Event Handlers

        private void OnShowSearchFeedback()
        {
            // SubmitCallback is handed to the feedback view model, which calls it when the
            // feedback is submitted.
            var searchFeedbackViewModel = new SearchFeedbackViewModel(edpl.ED.SearchFeedbackManager, SubmitCallback);
            _showSearchFeedback.RunAction(searchFeedbackViewModel);
        }

        private void SubmitCallback(SearchFeedbackViewModel searchFeedbackViewModel)
        {
            // The collected feedback is transmitted first, and the thank-you subscribers are
            // notified afterwards.
            edpl.ED.SearchFeedbackManager.TransmitData();
            _showSearchFeedbackThankyou.RunAction();
        }

        private void RecieveKickOffSearchOnDescription(KickOffSearchOnDescription msg)
        {
            // Goes through the SearchText setter so bound controls show the text. It then takes
            // the same path as the search command, so the empty-text and read-only checks still
            // apply.
            SearchText = msg.Description;
            OnSearchCommand();
        }

        private void OnSearchCommand()
        {
            // Read once into a local, so the check and the search use the same value.
            var searchText = SearchText;
            // Nothing is searched while the view is read-only or the box is empty; the text is
            // wrapped as a single description with isSelectionChange false.
            if (!string.IsNullOrEmpty(searchText) && !IsReadOnly)
                RunSearch(new[] { new CatSelDescription(searchText) }, false);
        }

        [CanBeNull]
        private IEnumerable<SearchOptions> GetSearchOptions([NotNull]IEnumerable<CatSelDescription> searchItems)
        {
            foreach (CatSelDescription catSel in searchItems)
            {
                // Null entries and entries with empty descriptions are skipped. For example, an
                // input of three items, one with an empty description, yields two options.
                if (catSel != null && !string.IsNullOrEmpty(catSel.Description))
                {
                    // The description is cleaned by SearchProcessor before it becomes the search
                    // string, and every option carries the estimate's profile code.
                    yield return new SearchOptions(catSel.Category, catSel.Selector, SearchProcessor.CleanSearchString(catSel.Description))
                                     {
                                         ProfileCode = edpl.ED.Info.ProfileCode
                                     };
                }
            }
        }

        private void OnComboBoxDropDownOpened()
        {
            // Starts empty so the history is read only when the estimate reports at least one
            // recent result.
            string[] recentSearches = new string[0];
            if(edpl.ED.RecentSearchResultsCount > 0)
            {
                recentSearches = edpl.ED.GetSearchResultsHistory();
            }
            // A new list is assigned on each opening, so the raised notification makes bindings
            // pick up the fresh history.
            RecentSearches = new List<string>(recentSearches);
            RaisePropertyChanged(PROPERTY_NAME_RECENT_SEARCHES);
        }

        #endregion

        #region Transfer Item Element Values

        /// <summary>
        /// Receives description, coverage, reported cost, unit price, quantity and age, in that
        /// order, from UpdateTransferItem.
        /// </summary>
        [CanBeNull]
        public UpdateSelectedItemHandler UpdateItem { get; set; }

        public void UpdateTransferItem()
        {
            // Runs only when an edit is pending. The flag is cleared before the handler is
            // checked, so with no handler set the pending edit is dropped and will not be sent by
            // a later call.
            if (ItemUpdated)
            {
                ItemUpdated = false;
                // Copied to a local so the null check and the call use the same delegate.
                var handler = UpdateItem;
                if (handler != null)
                {
                    handler(Description, Coverage, ReportedCost, UnitPrice, Quantity, Age);
                }
            }
        }

        /// <summary>
        /// Set by the value setters, and cleared by SelectedItem and UpdateTransferItem.
        /// </summary>
        public bool ItemUpdated { get; set; }

        #endregion

        #region Object Clean-up

        public override void Cleanup()
        {
            // Unregisters the same handler that the constructor registered before the base cleanup
            // runs.
            EstimateMessenger.GetMessenger(edpl.ED).Unregister<KickOffSearchOnDescription>(this, RecieveKickOffSearchOnDescription);
            base.Cleanup();
        }

        #endregion
    }
}
