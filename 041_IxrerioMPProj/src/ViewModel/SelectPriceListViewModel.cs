/*
 * Drives a price-list picker. Price lists are loaded from the price-list table into
 * PriceListChoices, with a "none" row first. They are mirrored into FilteredPriceListChoices
 * according to SearchText. The grid's multi-selection is copied into _priceListsSelection, whose
 * changes drive the Next and Delete enabled states. Selecting raises PriceListSelected and then
 * CloseWindow. Deleting refuses any list used as a price list or checkpoint price list by an
 * estimate or by the current EDPL. Requesting a new list opens a RequestPriceListViewModel that
 * can trigger a reload.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Core.MP.ExtensionMethods;
using Ixrerio.Busi.EDPL;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.DataTransfer.ViewModel.Pricelist;
using Ixrerio.MP.Proj.Model;
using Ixrerio.Data.Res;
using Core.Sys;
using Core.Sys.Windows;
using Core.Sys.Windows.MVVM;
using Core.UI;
using RelayCommand = Core.Sys.Windows.RelayCommand;

namespace Ixrerio.MP.Proj.ViewModel
{
    public class SelectPriceListViewModel : ViewModelBase<ViewModelBaseEventArgs>
    {
        /// <summary>
        /// Holds the rows currently selected in the grid. Its CollectionChanged handler re-raises
        /// the Next and Delete notifications.
        /// </summary>
        private readonly ObservableCollection<PriceListGridRow> _priceListsSelection;
        public event Action<PriceListGridRow> PriceListSelected;
        public Action PriceListDownloaded;
        public Action CloseWindow { get; set; }
        private ObservableCollection<PriceListGridRow> _filterPriceListChoices;
        private PriceListGridRow _selectedPriceList;
        private readonly IXm8State _xm8State;
        private readonly EDPL _edpl;
        public bool UsesSnackbar = true;

        private string _searchText;
        /// <summary>
        /// A sentinel row shown first in the choices. It is recognised by reference, not by name.
        /// </summary>
        private readonly PriceListGridRow _plNone;
        public PriceListGridRow PlNone
        {
            get
            {
                return _plNone;
            }
        }

        public ObservableCollection<PriceListGridRow> PriceListChoices { get; }

        public ObservableCollection<PriceListGridRow> FilteredPriceListChoices
        {
            get
            {
                // The filtered list is created lazily as a copy of PriceListChoices. After that,
                // UpdateGridWithSearchResults edits it in place, so the bound view keeps the same
                // instance.
                return _filterPriceListChoices ??
                       (_filterPriceListChoices = new ObservableCollection<PriceListGridRow>(PriceListChoices));
            }
            set
            {
                _filterPriceListChoices = value;
                OnChange("FilteredPriceListChoices");
            }
        }

        private PriceListGridRow OriginalPriceList
        {
            get
            {
                // Without an EDPL the original has an empty name. A new row is built on each read,
                // so comparisons use Name, not reference.
                if (_edpl == null)
                {
                    return new PriceListGridRow("");
                }
                return new PriceListGridRow(_edpl.ED.PLCode);
            }
        }

        public bool OriginalPriceListReselected
        {
            // A null selection gives null on the right, which is compared against the original's
            // name.
            get { return OriginalPriceList.Name == _selectedPriceList?.Name; }
        }

        public PriceListGridRow SelectedPriceListChoice
        {
            get
            {
                return _selectedPriceList;
            }
            set
            {
                _selectedPriceList = value;
                OnChange("SelectedPriceListChoice");
                // NoNewPriceListSelected depends on the selection, so it is refreshed together
                // with it.
                OnChange("NoNewPriceListSelected");
            }
        }

        public string SearchText
        {
            get
            {
                return _searchText;
            }
            set
            {
                _searchText = value;
                // The filter is rebuilt before SearchText is announced.
                UpdateGridWithSearchResults();
                OnChange("SearchText");
            }
        }

        public bool NextButtonEnabled
        {
            get
            {
                // Next needs exactly one selected row. A multi-selection only supports Delete.
                return _priceListsSelection.Count == 1;
            }
        }

        public bool NoNewPriceListSelected
        {
            get
            {
                // True when the sentinel row is picked, or when the chosen name equals the EDPL's
                // current price-list code.
                if (SelectedPriceListChoice == _plNone ||
                    OriginalPriceListReselected)
                {
                    return true;
                }
                return false;
            }
        }
        public bool DeleteButtonEnabled
        {
            // Disabled for an empty selection or whenever the sentinel row is among the selected
            // rows, so "none" can never be sent to delete.
            get { return _priceListsSelection.Count >= 1 && !_priceListsSelection.Contains(_plNone); }
        }

        public RelayCommand DeletePriceListCommand { get; set; }
        public Core.Sys.Windows.RelayCommand<IList> SelectionChangedCommand { get; set; }
        public RelayCommand SelectPriceListCommand { get; set; }
        public RelayCommand RequestNewPriceList { get; set; }
        public Action<RequestPriceListViewModel> ShowRequestPriceListView { get; set; }

        public RequestPriceListViewModel.GetMessageBoxInfoFn GetMessageBoxInfo;

        public SelectPriceListViewModel(IXm8State xm8State, object edpl = null)
        {
            _xm8State = xm8State;
            // Anything that is not an EDPL becomes null. This empties OriginalPriceList, and
            // DeletePriceLists then adds no current-estimate codes.
            _edpl = edpl as EDPL;
            _priceListsSelection = new ObservableCollection<PriceListGridRow>();
            PriceListChoices = new ObservableCollection<PriceListGridRow>();
            // Removed again in CleanUpMemory.
            _priceListsSelection.CollectionChanged += PriceListSelectionCollectionChanged;
            DeletePriceListCommand = new RelayCommand(DeletePriceLists);
            SelectPriceListCommand = new RelayCommand(SelectPriceList);
            SelectionChangedCommand = new Core.Sys.Windows.RelayCommand<IList>(SelectionChangedHandler);
            RequestNewPriceList = new RelayCommand(RequestNewPriceListHandler);
            // The sentinel must exist before PopulatePriceLists, which inserts it as the first
            // choice.
            _plNone = new PriceListGridRow(Ixrerio.Data.Res.RS.NONE1);
            PopulatePriceLists();
        }

        public override void CleanUpMemory()
        {
            _priceListsSelection.CollectionChanged -= PriceListSelectionCollectionChanged;
        }

        public void ReinitializeTaxJurisdictionViewModel(TaxJurisdictionViewModel tjViewModel)
        {
            // Passes only the selected price-list name. Reinitialize skips data loading when that
            // name is null and then just refreshes its view.
            tjViewModel?.Reinitialize(null, _xm8State, _selectedPriceList?.Name, null);
        }

        private void SelectionChangedHandler(IList selectedPriceLists)
        {
            // The selection is replaced wholesale. The Clear and each Add also fire
            // CollectionChanged, so the enabled states are re-raised even when the argument is
            // null.
            _priceListsSelection.Clear();
            if (selectedPriceLists != null)
            {
                // The foreach casts each item to PriceListGridRow, so any other item type throws
                // InvalidCastException.
                foreach (PriceListGridRow row in selectedPriceLists)
                {
                    _priceListsSelection.Add(row);
                }
                OnChange("NextButtonEnabled");
                OnChange("DeleteButtonEnabled");
            }
        }

        private void RequestNewPriceListHandler()
        {
            var requestPriceListViewModel = new RequestPriceListViewModel(_xm8State, UsesSnackbar);
            // The reload handler is attached only for the duration of the ShowRequestPriceListView
            // call. A list added after that call returns does not reload this view.
            requestPriceListViewModel.NewPriceListAdded += PopulatePriceLists;
            ShowRequestPriceListView(requestPriceListViewModel);
            requestPriceListViewModel.NewPriceListAdded -= PopulatePriceLists;
        }

        private void UpdateGridWithSearchResults()
        {
            // The collection is cleared in place rather than replaced, so the view binding keeps
            // working without FilteredPriceListChoices being re-announced.
            FilteredPriceListChoices.Clear();
            if (!SearchText.IsNullOrEmpty())
            {
                var matchingItems = GetMatchingPriceLists();
                foreach (var matchingItem in matchingItems)
                {
                    FilteredPriceListChoices.Add(matchingItem);
                }
            }
            else
            {
                // An empty search shows every choice, including the sentinel row.
                FilteredPriceListChoices.AddRange(PriceListChoices.ToList());
            }
        }

        private IEnumerable<PriceListGridRow> GetMatchingPriceLists()
        {
            // The search is case-insensitive because both sides are uppercased. A row matches if
            // the text appears in its location or name, date text, language or type. Example:
            // "eng" matches a row whose language is "English".
            return PriceListChoices.Where(item => PriceListChoices.Any(x => item.LocationOrName.ToUpper().Contains(SearchText.ToUpper()) ||
                    item.Date.ToString().ToUpper().Contains(SearchText.ToUpper())) || item.Language.ToUpper().Contains(SearchText.ToUpper()) ||
                                                  item.Type.ToUpper().Contains(SearchText.ToUpper()));
        }

        private void DeletePriceLists()
        {
            var tempPriceLists = _xm8State.Xm8Tables.PriceList;

            List<string> plList = null;
            List<string> cpplList = null;
            IEstimate model = _xm8State.Xm8Tables.Estimate;
            // Every estimate is queried in one page: the row count from Count is used as MaxRows,
            // starting at row 1 with no search text.
            int count = model.Count(int.MaxValue);
            var @params = new EstimatePagedQueryParams()
            {
                FirstRow = 1,
                MaxRows = count,
                SearchString = "",
                FilterType = ProjFilterTypeEnum.AllProjects,
            };
            model.GetFilterSelectionItemsAsync(@params, (list, returnParams) =>
            {
                // The callback collects each estimate's price list and checkpoint price list as
                // the in-use name lists.
                plList = list.Select(t => t.PriceList).ToList();
                cpplList = list.Select(t => t.CheckPointPriceList).ToList();
            });

            if(_edpl != null)
            {
                // The open estimate's own price-list and checkpoint codes also count as in use.
                plList.Add(_edpl.ED.PLCode);
                cpplList.Add(_edpl.ED.ChkPntPLCode);
            }

            // The loop runs over a copy, so it is unaffected if _priceListsSelection changes while
            // rows are removed.
            var selectedPls = _priceListsSelection.ToList();
            foreach (var priceListGridRow in selectedPls)
            {
                // The in-use test is by name against both lists. Each blocked list shows its own
                // error, and the loop continues with the remaining selections.
                if (plList.Contains(priceListGridRow?.Name) || cpplList.Contains(priceListGridRow?.Name))
                {
                    MessageBoxNew.Show(MessageType.Error, Shared.Res.RS.ERROR_PRICE_LIST_IN_USE, GetMessageBoxInfo?.Invoke());
                    continue;
                }
                var queryFilter = new PriceListFilter(_xm8State.Instance, priceListGridRow?.Name);
                var deleted = tempPriceLists.Delete(queryFilter);
                // The rows are removed from both collections only after the table reports a
                // successful delete.
                if (deleted)
                {
                    PriceListChoices.Remove(priceListGridRow);
                    FilteredPriceListChoices.Remove(priceListGridRow);
                }
            }
        }

        private void SelectPriceList()
        {
            if (SelectedPriceListChoice == _plNone)
            {
                // The sentinel is swapped for an empty-named row, so subscribers receive an empty
                // code rather than the localized "none" text. The setter also raises its change
                // notifications.
                SelectedPriceListChoice = new PriceListGridRow("");
            }

            if (PriceListSelected != null)
            {
                // Subscribers are notified before the window is asked to close.
                SysAction.RunAction(PriceListSelected, SelectedPriceListChoice);
            }
            if (CloseWindow != null)
            {
                SysAction.RunAction(CloseWindow);
            }
        }

        private void PopulatePriceLists()
        {
            var tempPriceLists = _xm8State.Xm8Tables.PriceList;
            // Profiles and the None restriction decide which price lists the table returns.
            var profiles = _xm8State?.GetPriceListProfiles(true);
            var priceLists = tempPriceLists?.GetSelectionItems(profiles, null, PLSelectionRestriction.None);
            // If the table yields nothing, the existing choices are kept, but the filter is still
            // refreshed and PriceListDownloaded still fires.
            if (priceLists != null)
            {
                PriceListChoices.Clear();
                PriceListChoices.Add(_plNone);
                foreach (var priceList in priceLists)
                {
                    PriceListChoices.Add(new PriceListGridRow(priceList));
                }
            }
            // The current search text is reapplied to the freshly loaded choices.
            UpdateGridWithSearchResults();
            PriceListDownloaded?.Invoke();
        }

        private void PriceListSelectionCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // This fires for every Clear and Add made to the selection copy.
            OnChange("DeleteButtonEnabled");
            OnChange("NextButtonEnabled");
        }
    }
}
