/*
 * Lets the user pick a sales-tax jurisdiction for a price list. _taxJurisdictionList is built as a
 * "none" row followed by each jurisdiction from the price-list document. When zip-code
 * jurisdictions are known, a grouped list is also built: a zip header, the matching jurisdictions,
 * an "other" header, and the rest. UpdateView shows the grouped list when zip data exists and the
 * flat list otherwise; a search filters the flat list. Closing reports the selection through
 * WindowClosedEvent and then Cleanup nulls the lists and commands.
 */
using System.Collections.Generic;
using System.Linq;
using Ixrerio.Busi.EDPL;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Proj.Model;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.Windows;
using Core.Sys.Windows.MVVM;
using RelayCommand = Core.Sys.Windows.RelayCommand;

namespace Ixrerio.MP.Proj.ViewModel
{
    public class TaxJurisdictionViewModel : ViewModelBase<ViewModelBaseEventArgs>
    {
        public RelayCommand DoneCommand { get; private set; }
        public RelayCommand CloseWindowCommand { get; private set; }
        public RelayCommand PreviousWindowCommand { get; set; }

        private List<TaxJurisdictionGridRow> _taxJurisdictionList;
        private bool _isPlNonEnglishBased;
        private ZipCodeJurisdictions _zipJurisdictions;
        /// <summary>
        /// The jurisdiction name given at construction. It is used to preselect a row and is kept
        /// across Reinitialize calls.
        /// </summary>
        private readonly string _currentJurisdictionString;
        private List<TaxJurisdictionGridRow> _zipJurisdictionsList;

        public delegate void WindowClosedDelegate(JurisdictionList jurisdiction);
        public event WindowClosedDelegate WindowClosedEvent;

        public System.Action CloseJurisdictionWindow;
        public System.Action PreviousWindow;

        public List<TaxJurisdictionGridRow> TaxJurisdictionViewList { get; private set; }

        private string _searchText;
        private readonly TaxJurisdictionGridRow _noneJurisdiction;
        private TaxJurisdictionGridRow _selectedJurisdiction;

        public TaxJurisdictionGridRow SelectedJurisdiction
        {
            get { return _selectedJurisdiction; }
            set
            {
                _selectedJurisdiction = value;
                OnChange("SelectedJurisdiction");
                OnChange("DoneButtonEnabled");
            }
        }

        /// <summary>
        /// A selection is always set on close, falling back to the "none" row, so Done simply
        /// requires a non-null SelectedJurisdiction.
        /// </summary>
        public bool DoneButtonEnabled => SelectedJurisdiction != null;

        /// <summary>
        /// Starts as Cancel. Only DoneCommand sets Ok; CloseWindowCommand leaves Cancel but still
        /// reports the selection.
        /// </summary>
        public Result DialogResult { get; private set; }

        public string SearchText
        {
            get { return _searchText; }
            set
            {
                _searchText = value;
                // The view list is recomputed before both properties are announced.
                SearchTaxJurisdictions();
                OnChange("SearchText");
                OnChange("TaxJurisdictionViewList");
            }
        }

        public static string TaxJurisdictionNoneString
        {
            get { return Ixrerio.Data.Res.RS.NONE1; }
        }

        public TaxJurisdictionViewModel(EDPL edpl, IXm8State xm8State, string priceList, string currentJurisdiction, ZipCodeJurisdictions zipJurisdictions)
        {
            _currentJurisdictionString = currentJurisdiction;
            // A single "none" row instance is shared by the flat list, the fallback selection and
            // CloseWindow.
            _noneJurisdiction = new TaxJurisdictionGridRow(TaxJurisdictionNoneString, null, true);
            // The list starts with just the "none" row, so the view has it even when no price list
            // is given.
            _taxJurisdictionList = new List<TaxJurisdictionGridRow> { _noneJurisdiction };
            DoneCommand = new RelayCommand(() =>
            {
                DialogResult = Result.Ok;
                CloseWindow();
            });
            CloseWindowCommand = new RelayCommand(CloseWindow);
            PreviousWindowCommand = new RelayCommand(DoPreviousWindow);
            DialogResult = Result.Cancel;
            Reinitialize(edpl, xm8State, priceList, zipJurisdictions);
        }

        public void Cleanup()
        {
            _taxJurisdictionList = null;
            _zipJurisdictionsList = null;
            TaxJurisdictionViewList = null;
            DoneCommand = null;
            CloseWindowCommand = null;
            CloseJurisdictionWindow = null;
        }

        public void Reinitialize(EDPL edpl, IXm8State xm8State, string priceList, ZipCodeJurisdictions zipJurisdictions)
        {
            // The zip data is replaced even when null, which clears it before GetData may fetch
            // new data.
            _zipJurisdictions = zipJurisdictions;
            if (priceList != null)
            {
                GetData(edpl, xm8State, priceList);
            }
            // The view is refreshed even when no price list is given, showing whatever lists
            // already exist.
            UpdateView();
            OnChange("TaxJurisdictionViewList");
        }

        public bool CheckForSingleJurisdiction()
        {
            // A count of two or less means "none" plus at most one real jurisdiction. The
            // selection is cleared and WindowClosedEvent is raised with null. True lets the caller
            // skip showing the window; for example, [None, X] has count 2.
            if (_taxJurisdictionList.Count <= 2)
            {
                SelectedJurisdiction = null;
                WindowClosedEvent?.Invoke(null);
                return true;
            }
            return false;
        }

        private void GetData(EDPL edpl, IXm8State xm8State, string priceList)
        {
            if (edpl != null)
            {
                // This flag from the EDPL is overwritten below if a price-list document is found.
                _isPlNonEnglishBased = edpl.NonEnglishBasedPL();
                if (_zipJurisdictions == null)
                {
                    edpl.GetZipJurisdictionsAsync(
                        (ZipCodeJurisdictions zipJurisdictions) =>
                        {
                            // The callback stores only a non-empty result. The grouped list is
                            // built below only if _zipJurisdictions is set by the time of the zip
                            // check.
                            if (zipJurisdictions != null &&
                                zipJurisdictions.Jurisdictions.Count > 0)
                            {
                                _zipJurisdictions = zipJurisdictions;
                            }
                        });
                }
            }

            // The data comes from the EDPL's loaded PLDoc when present. Otherwise the table is
            // read with the state's culture code, then with an empty culture code. The fallback
            // lambda runs only when the left side is null.
            var priceListData = (edpl?.PL?.PLDoc as Ixrerio.Data.PLDoc.PLDoc)?.ToData(xm8State.Instance) ??
                                new System.Func<PriceListData>(() =>
                                    {
                                        PriceListData data;
                                        xm8State.Xm8Tables.PriceList.Get(new PriceListKey(xm8State.Instance, priceList, xm8State.CultureCode), out data);
                                        if (data == null)
                                        {
                                            xm8State.Xm8Tables.PriceList.Get(new PriceListKey(xm8State.Instance, priceList, ""), out data);
                                        }
                                        return data;
                                    }
                                ).Invoke();
            
            var priceListDoc = priceListData?.ToDoc();
            if (priceListDoc != null)
            {
                _isPlNonEnglishBased = priceListDoc.NonEnglishBased;
                //Getting the data allows us to see if the price list has changed jurisdictions which changes the avaiables ones in the list.
                Ixrerio.Data.PLDoc.JurisdictionsDoc jurisdictions = new Ixrerio.Data.PLDoc.JurisdictionsDoc(priceListDoc.Jurisdictions);
                GetListFromDoc(jurisdictions, xm8State);
            }

            if (_zipJurisdictions != null)
            {
                GetZipJurisdictionList();
            }
            CheckCurrentJurisdiction();
        }
            
        private void GetListFromDoc(Ixrerio.Data.PLDoc.JurisdictionsDoc doc, IXm8State xm8State)
        {
            _taxJurisdictionList = new List<TaxJurisdictionGridRow> { _noneJurisdiction };
            Ixrerio.Data.PLDoc.JurisdictionDoc jurisdictionDoc;
            // GetFirst already yields the first item, hence the do-while. GetNext advances the
            // same variable.
            if (doc != null && doc.GetFirst(out jurisdictionDoc))
            {
                do
                {
                    // Names from non-English price lists are shown raw. Other names are converted
                    // for display by the translator.
                    _taxJurisdictionList.Add(new TaxJurisdictionGridRow(_isPlNonEnglishBased ? jurisdictionDoc.Name : xm8State.Translator.SalesTaxDescToDisplay(jurisdictionDoc.Name), jurisdictionDoc.PLId));
                } while (doc.GetNext(ref jurisdictionDoc));
            }
        }

        private void GetZipJurisdictionList()
        {
            // Example: zip "12345" with jurisdictions {A} and a flat list [None, A, B] gives
            // [12345 header, A, Other header, None, B]. Membership is by exact name, so the "none"
            // row lands in the other group.
            var tempZipJurisList = _zipJurisdictions.Jurisdictions.ToArray().ToList();
            _zipJurisdictionsList = new List<TaxJurisdictionGridRow>();
            _zipJurisdictionsList.Add(new TaxJurisdictionGridRow(_zipJurisdictions.ZipCode, null, false));
            _zipJurisdictionsList.AddRange(_taxJurisdictionList.Where(t => tempZipJurisList.Contains(t.Name)).ToList());

            _zipJurisdictionsList.Add(new TaxJurisdictionGridRow(Core.Data.Res.RS.TOL_GROUP_OTHER, null, false));
            _zipJurisdictionsList.AddRange(_taxJurisdictionList.Where(t => !tempZipJurisList.Contains(t.Name)).ToList());
        }

        private void UpdateView()
        {
            // The zip data alone chooses between the grouped and flat lists, whatever the search
            // text.
            if (_zipJurisdictions != null)
            {
                TaxJurisdictionViewList = _zipJurisdictionsList;
                OnChange("TaxJurisdictionViewList");
            }
            else
            {
                TaxJurisdictionViewList = _taxJurisdictionList;
                OnChange("TaxJurisdictionViewList");
            }

        }

        private void CheckCurrentJurisdiction()
        {
            // With no current jurisdiction, the "none" text is searched, which selects the "none"
            // row.
            string currJurisString = _currentJurisdictionString ?? TaxJurisdictionNoneString;
            // The match is a substring test, and the first row whose name contains the current
            // string wins. For example, "North" selects the first name containing "North". No
            // match falls back to "none".
            var taxJuris = _taxJurisdictionList?.Where(t => t.Name.Contains(currJurisString)).FirstOrDefault();
            if (taxJuris == null)
            {
                SelectedJurisdiction = _noneJurisdiction;
                return;
            }
            SelectedJurisdiction = taxJuris;
        }

        private void SearchTaxJurisdictions()
        {
            // An empty search restores the grouped or flat view.
            if (SearchText.IsNullOrEmpty())
            {
                UpdateView();
                return;
            }
            // A search filters only the flat list with case-sensitive Contains, so the zip headers
            // and grouping disappear from the results.
            TaxJurisdictionViewList = _taxJurisdictionList
                .Where(s => s.Name.Contains(SearchText)).ToList();
        }

        private void DoPreviousWindow()
        {
            PreviousWindow?.Invoke();
        }

        private void CloseWindow()
        {
            // The window-close callback runs first. The selection then defaults to "none" so the
            // event always carries a row's Jurisdiction. Cleanup runs last and leaves the commands
            // null.
            CloseJurisdictionWindow?.Invoke();
            if (SelectedJurisdiction == null)
            {
                SelectedJurisdiction = _noneJurisdiction;
            }
            WindowClosedEvent?.Invoke(SelectedJurisdiction.Jurisdiction);
            Cleanup();
        }
    }
}
