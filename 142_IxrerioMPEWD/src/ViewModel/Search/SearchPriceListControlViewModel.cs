/*
 * Backs a price list search control by wrapping a SearchControlModel and exposing its search text,
 * filter selection and read-only state as change-notifying properties. The filter selection is
 * held as one comma-joined string of filter names. LoadFilterItems fetches the available filters
 * asynchronously and rebuilds FilterItems, ticking the entries that match that string. Changes
 * from the filter dialog or from the checkboxes pass through SetSelectedFilter, which updates the
 * display text and checkbox states and re-applies the filter on the model while IsBusy is true.
 * Auto-suggest picks and searches go to subscribers through AddAutoSuggestItem and RunAutoSearch,
 * and read-only changes arrive as messages on the estimate's messenger.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Collections;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Telerik.Windows.Controls;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.EWD.Model.Messages;
using Ixrerio.MP.EWD.Model.Search;
using Ixrerio.MP.Global;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Presenter;
using Core.Data.Search;
using Core.Sys;
using Core.Sys.MVVM;
using Core.Data;
using Ixrerio.MP.Proj;
using Ixrerio.Busi.PL;
using Ixrerio.Data.Contact;
using Core.Data.Res;
using Core.Data.SollaTro;
using Core.Interface.ITables;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ProjPLShared.Presenter;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Busi.Search;
using Ixrerio.Busi.Search.PL;
using Ixrerio.Busi;

namespace Ixrerio.MP.EWD.ViewModel.Search
{
    public class SearchPriceListControlViewModel : ViewModelBase<ViewModelBaseEventArgs>
    {
        /// <summary>
        /// Backing store shared by most properties: SearchText, SelectedFilter, FilterDisplayText,
        /// IsReadOnly and FilterItems all read and write through it.
        /// </summary>
        private SearchControlModel _model;
        /// <summary>
        /// Presenter of the filter dialog that is open, kept so PriceListFilterSelected can detach
        /// its WindowClosedEvent handler once the dialog closes.
        /// </summary>
        private PriceListFilterSLPresenter _currentPriceListFilterSLPresenter;
        private PaletteItemDoc.ItemTypeEnum _itemType;

        /// <summary>
        /// Messenger for the model's estimate data; when it is null, registering and unregistering
        /// are both skipped.
        /// </summary>
        private GalaSoft.MvvmLight.Messaging.Messenger _messenger;

        private Action<Link> ShowPLResults;


        /// <summary>
        /// Delegate for the event to check if a selection matches a PLITEM.  If it does show add item to the estimate.
        /// </summary>
        public Action<string, string> AddAutoSuggestItem;

        /// <summary>
        /// Raised by FilterPressed with a newly built presenter, so that a subscriber can show the
        /// filter dialog.
        /// </summary>
        public event Action<PriceListFilterSLPresenter> ShowPriceListFilterSL;

        [NotNull]
        public ICommand FilterCommand
        {
            get;
            private set;
        }
        [NotNull]
        public PlAutoSuggest PlAutoSuggest
        {
            get;
            private set;
        }
        public ObservableCollection<SearchPricelistControlFilterItem> FilterItems
        {
            get { return _model.FilterItems; }
        }
        /// <summary>
        /// Comma-joined filter names, such as "A,B", or an empty string when none is selected; the
        /// private setter keeps changes going through the constructor or SetSelectedFilter.
        /// </summary>
        public string SelectedFilter
        {
            get
            {
                return _model.SelectedFilter;
            }
            private set
            {
                _model.SelectedFilter = value;
                OnChange(() => SelectedFilter);
            }
        }
        /// <summary>
        /// Holds a single filter name, or MULTString whenever the selection contains a comma.
        /// </summary>
        public string FilterDisplayText
        {
            get
            {
                return _model.FilterDisplayText;
            }
            set
            {
                _model.FilterDisplayText = value;
                OnChange(() => FilterDisplayText);
            }
        }

        [CanBeNull]
        public string SearchText
        {
            get
            {
                return _model.SearchText;
            }
            set
            {
                _model.SearchText = value;
                OnChange(() => SearchText);
            }
        }
        private bool _isBusy;

        public PaletteItemDoc.ItemTypeEnum ItemType
        {
            get
            {
                return _itemType;
            }
            set
            {
                _itemType = value;
            }
        }

        /// <summary>
        /// Notifies and raises IsBusyChanged only on a real change, so setting true twice fires
        /// once; it is true while ApplyFilter waits for the model.
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return _isBusy;
            }
            set
            {
                if (_isBusy != value)
                {
                    _isBusy = value;
                    OnChange(() => IsBusy);
                    SysAction.RunAction(IsBusyChanged);
                }
            }
        }

        public bool IsReadOnly
        {
            get { return _model.IsReadOnly; }
            set
            {
                _model.IsReadOnly = value;
                OnChange(() => IsReadOnly);
            }
        }

        private object _selectedSuggestResult;

        /// <summary>
        /// The setter handles two cases: a PlSuggestResult forwards its palette item's category and
        /// selector to AddItemToEstimate and then clears SearchText, while a string becomes the
        /// SearchText. A value of any other type is only stored.
        /// </summary>
        public object SelectedSuggestResult
        {
            get
            {
                return _selectedSuggestResult;
            }
            set
            {
                _selectedSuggestResult = value;

                PlSuggestResult plResult = _selectedSuggestResult as PlSuggestResult;
                if (plResult != null)
                {
                    AddItemToEstimate(plResult.PLSuggestResult.PaletteItem.Category, plResult.PLSuggestResult.PaletteItem.Selector);
                    SearchText = string.Empty;
                }

                string text = _selectedSuggestResult as string;
                if (text != null)
                {
                    SearchText = text;
                }

                OnChange(() => SelectedSuggestResult);
            }
        }
        [NotNull]
        private List<string> _history;
        [NotNull]
        public List<string> History
        {
            get
            {
                return _history;
            }
        }

        public bool PredictiveSearchCancelled { get; set; }

        [NotNull]
        public ICommand ComboBoxDropDownOpened
        {
            get;
            private set;
        }
        public event Action IsBusyChanged;
        public event Action<SearchOptions> RunAutoSearch;

        /// <summary>
        /// Order matters here: SelectedFilter is read from the project parameters before
        /// LoadFilterItems runs, because the load callback marks items by comparing them against
        /// SelectedFilter. EstData must be a ProjectDoc for the cast to succeed.
        /// </summary>
        public SearchPriceListControlViewModel(SearchControlModel model, Action<Link> onShowPLResults)
        {
            _model = model;
            _model.SearchTextChanged += SearchTextChanged;
            _messenger = EstimateMessenger.GetMessenger(model.EstData);
            RegisterForMessages();
            FilterCommand = new RelayCommand(FilterPressed);
            PlAutoSuggest = new PlAutoSuggest(_model.EDPL, false);
            PredictiveSearchCancelled = false;
            ShowPLResults = onShowPLResults;
            SelectedFilter = ((Ixrerio.Data.ProjDoc.ProjectDoc)_model.EstData).Prm.PLFilterSelection;
            ComboBoxDropDownOpened = new RelayCommand(OnComboBoxDropDownOpened);
            LoadFilterItems();
            // For example, an initial selection of "X,Y" shows MULTString, while "X" shows "X".
            FilterDisplayText = SelectedFilter.IndexOf(',') >= 0 ? Ixrerio.Data.MiscStrings.MULTString : SelectedFilter;
        }

        /// <summary>
        /// Detaches only the model's SearchTextChanged handler; the messenger registration is
        /// removed separately by UnRegisterForMessages.
        /// </summary>
        public override void CleanUpMemory()
        {
            _model.SearchTextChanged -= SearchTextChanged;
            base.CleanUpMemory();
        }

        /// <summary>
        /// Relays changes the model makes to its own search text, so bindings refresh even when
        /// this class did not set it.
        /// </summary>
        private void SearchTextChanged()
        {
            OnChange(() => SearchText);
        }

        /// <summary>
        /// Builds filter data for the current price list name, or an empty name when no price list
        /// is loaded. It seeds the dialog model with the current SelectedFilter and subscribes to
        /// WindowClosedEvent before the presenter is handed out, so the close is always observed.
        /// </summary>
        private void FilterPressed()
        {
            string plName = _model.EDPL.PL != null ? _model.EDPL.PL.PLDoc.PLInfo.Name : string.Empty;
            PLFilterData data = new Busi.PL.PLFilterData(_model.EDPL.ED.Xm8State, plName);
            PriceListFilterSLModel model = new PriceListFilterSLModel(data, SelectedFilter, null, true, _model.EDPL.ED.Xm8State);
            PriceListFilterSLPresenter presenter = new PriceListFilterSLPresenter(model);
            presenter.WindowClosedEvent += PriceListFilterSelected;
            
            SysAction.RunAction(ShowPriceListFilterSL, presenter);

            _currentPriceListFilterSLPresenter = presenter;
        }

        /// <summary>
        /// Reloads the filter items whether or not the dialog was accepted, and detaches the
        /// handler. On acceptance, NoneSelected or null selections clear the filter to an empty
        /// string and a non-empty list joins the row names. An empty, non-null list with
        /// NoneSelected false leaves the selection unchanged.
        /// </summary>
        private void PriceListFilterSelected(PriceListFilterSLModel model)
        {
            LoadFilterItems();
            if (_currentPriceListFilterSLPresenter != null)
            {
                _currentPriceListFilterSLPresenter.WindowClosedEvent -= PriceListFilterSelected;
                _currentPriceListFilterSLPresenter = null;
            }

            if (model.DialogAccepted)
            {
                IList<PriceListFilterHeaderRow> selections = model.Selections;
                if (model.NoneSelected || selections == null)
                {
                    SetSelectedFilter(null);
                }
                else if (selections.Count > 0)
                {
                    SetSelectedFilter(selections.Select(item => item.Name));
                }
            }
        }

        /// <summary>
        /// Joins the names with commas, so ["A","B"] becomes "A,B", while null or no names give "".
        /// Display text, checkbox states and the model filter are refreshed only when the string
        /// differs from the current one, so re-selecting the same filters does not re-apply them.
        /// </summary>
        private void SetSelectedFilter([CanBeNull]IEnumerable<string> filterItems)
        {
            StringBuilder sb = new StringBuilder();
            bool notFirst = false;
            if (filterItems != null)
            {
                foreach (string s in filterItems)
                {
                    if (notFirst)
                    {
                        sb.Append(',');
                    }
                    sb.Append(s);
                    notFirst = true;
                }
            }
            string selectedFilter = sb.ToString();
            if (SelectedFilter != selectedFilter)
            {
                SelectedFilter = selectedFilter;
                FilterDisplayText = selectedFilter.IndexOf(',') >= 0 ? Ixrerio.Data.MiscStrings.MULTString : selectedFilter;
                UpdateFilterItems();
                ApplyFilter();
            }
        }

        /// <summary>
        /// Picks the standard filter types from the Xm8State flags and requests the full list
        /// asynchronously; all list building happens in the callback.
        /// </summary>
        private void LoadFilterItems()
        {
            Busi.EDPL.EDPL edpl = _model.EDPL;
            EstData edData = edpl.ED;
            PriceList priceList = edpl.PL;
            IXm8State xm8State = edData.Xm8State;
            Ixrerio.Interface.ITables.Translator translator = xm8State.Translator;

            bool isNoBudgetAvailable = edData.Xm8State.IsXactContentsOnline;
            bool customBasesOnly = edData.Xm8State.IsAvailable(AvailableEnum.CustomBasesOnly);
            List<PLFilterTypeEnum> standardFilterTypeList = PLFilterData.GetStandardPLFilterTypes(isNoBudgetAvailable, customBasesOnly);

            // The SL has been changed only to show price list extensions, so we show
            // all standard items and the price lists extensions.
            PLFilterData data = new PLFilterData(xm8State, priceList == null ? null : priceList.PLDoc.PLInfo.Name);
            data.GetCustomPlFilterListAsync(standardFilterTypeList, (List<PlFilterInfo> plFilterList) =>
                {
                    List<SearchPricelistControlFilterItem> sysPLFilters = new List<SearchPricelistControlFilterItem>();
                    List<SearchPricelistControlFilterItem> customPLFilters = new List<SearchPricelistControlFilterItem>();

                    // Splitting an empty SelectedFilter yields a single empty entry, so with no
                    // selection every item is matched against "".
                    string[] selectedFilter = SelectedFilter.Split(',');

                    foreach (PlFilterInfo plFilter in plFilterList)
                    {
                        string plFilterFilterDisplay = translator.PLFilterCodeToDisplay(plFilter._plFilterName);
                        bool isSelected = false;
                        // Both the stored entry and the filter name pass through
                        // PLFilterCodeToDisplay before comparing, so a stored entry that is either
                        // a code or a display name can match.
                        foreach (string s in selectedFilter)
                        {
                            if (translator.PLFilterCodeToDisplay(s) == plFilterFilterDisplay)
                            {
                                isSelected = true;
                                break;
                            }
                        }

                        SearchPricelistControlFilterItem item =
                            new SearchPricelistControlFilterItem(plFilterFilterDisplay, isSelected);

                        if (plFilter._isSysPlFilter)
                        {
                            sysPLFilters.Add(item);
                        }
                        else
                        {
                            customPLFilters.Add(item);
                        }
                    }

                    // Cleared and refilled so that system filters come before custom ones, each
                    // group keeping the order in which the list returned it.
                    FilterItems.Clear();
                    foreach (SearchPricelistControlFilterItem item in sysPLFilters)
                    {
                        FilterItems.Add(item);
                    }

                    foreach (SearchPricelistControlFilterItem item in customPLFilters)
                    {
                        FilterItems.Add(item);
                    }

                    // Recomputes SelectedFilter from the checked items' display text. Any stored
                    // name that matched no loaded filter drops out, and the filter is re-applied
                    // only if the resulting string changed.
                    SetFilterFromFilterItems();
                });
        }

        /// <summary>
        /// Re-marks the existing items against SelectedFilter without reloading them; each item's
        /// Content is cast to string and compared as display text.
        /// </summary>
        private void UpdateFilterItems()
        {
            Ixrerio.Interface.ITables.Translator translator = _model.EDPL.ED.Xm8State.Translator;
            string[] selections = SelectedFilter.Split(',');
            foreach (SearchPricelistControlFilterItem item in FilterItems)
            {
                string displayText = (string)item.Content;
                bool isSelected = false;
                foreach (string selection in selections)
                {
                    if (translator.PLFilterCodeToDisplay(selection) == displayText)
                    {
                        isSelected = true;
                        break;
                    }
                }
                item.IsSelected = isSelected;
            }
        }



        /// <summary>
        /// Public so the view can push checkbox changes; each checked item's Content must be a
        /// string for the Cast to succeed.
        /// </summary>
        public void SetFilterFromFilterItems()
        {
            SetSelectedFilter(FilterItems
                .Where(item => item.IsSelected)
                .Select(item => item.Content)
                .Cast<string>());
        }

        /// <summary>
        /// Marks the control busy until the model's completion callback clears the flag.
        /// </summary>
        private void ApplyFilter()
        {
            IsBusy = true;
            _model.ApplyFilter(() =>
            {
                IsBusy = false;
            });
        }

        /// <summary>
        /// Does nothing for null or empty text; otherwise it raises RunAutoSearch with options
        /// holding only the search text, copying the delegate to a local first so a concurrent
        /// unsubscribe cannot null it between check and call.
        /// </summary>
        public void PerformPLSearch()
        {
            if (!string.IsNullOrEmpty(SearchText))
            {
                SearchOptions searchOptions = new SearchOptions(null, SearchText);

                Action<SearchOptions> onShowResults = RunAutoSearch;
                if (onShowResults != null)
                {
                    onShowResults(searchOptions);
                }
            }
        }

        /// <summary>
        /// Fetches the search history fresh on every drop-down open, so entries added since the
        /// last open appear.
        /// </summary>
        private void OnComboBoxDropDownOpened()
        {
            string[] searchHistory = _model.GetSearchHistory();
            _history = new List<string>(searchHistory);
            OnChange(() => History);
        }

        /// <summary>
        /// Copies the delegate before checking it; with no subscriber the call is a no-op.
        /// </summary>
        public void AddItemToEstimate([NotNull]string cat, [NotNull]string sel)
        {
            Action<string, string> addAutoSuggestHandler = AddAutoSuggestItem;
            if (addAutoSuggestHandler != null)
            {
                addAutoSuggestHandler(cat, sel);
            }

        }

        /// <summary>
        /// Registers for read-only status changes so IsReadOnly follows the estimate; it pairs with
        /// UnRegisterForMessages.
        /// </summary>
        private void RegisterForMessages()
        {
            if (_messenger != null)
            {
                _messenger.Register<ReadOnlyStatusChangeMessage>(this, OnReadOnlyStatusChange);
            }
        }

        private void OnReadOnlyStatusChange(ReadOnlyStatusChangeMessage message)
        {
            IsReadOnly = message.IsReadOnly;
        }

        /// <summary>
        /// Removes only the ReadOnlyStatusChangeMessage registration for this instance and should
        /// be called before the view model is discarded.
        /// </summary>
        public void UnRegisterForMessages()
        {
            if (_messenger != null)
            {
                _messenger.Unregister<ReadOnlyStatusChangeMessage>(this);
            }
        }
    }
}
