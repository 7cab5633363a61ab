/*
 * View model for a dialog that lists price lists and lets the user pick one or more. Rows are
 * loaded asynchronously from the price list table, limited by profile restrictions and a selection
 * restriction, and the caller's current list (or else the first row) is preselected once loading
 * finishes. The Rows the view sees are narrowed twice: by the active view filter, which the
 * zip-code check can set from the client's address, and then by the search box text. Commands hand
 * the grid to the print messenger, open an info presenter for a single selection, or raise an
 * event for the request-price-list dialog, which reloads rows and reruns the zip-code check when
 * it completes.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Core.Busi.XactNet;
using Core.Data;
using Core.Data.Res;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.MP.ViewModel;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Ixrerio.Data.Res;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Model.Messages;
using static Ixrerio.MP.Global.Model.Messages.PrintServiceMessenger;
using Ixrerio.MP.Global.Presenter;
using RS = Ixrerio.Data.Res.RS;

namespace Ixrerio.MP.Proj.ViewModel
{
    public class SelectPLViewModel : DialogSmartListViewModelBase<PriceListRow>
    {
        readonly IXm8State _state;
        readonly List<string> _profileRestrictions;
        /// <summary>
        /// Holds only the first entry of the caller's current list, or null when that list is null,
        /// empty or starts with an empty name; for ["", "X"] it is null, so the first loaded row is
        /// preselected instead of "X".
        /// </summary>
        string _originalSelection;
        /// <summary>
        /// Null when the second constructor is used on its own; Address then returns null and
        /// OnNone skips setting UserConfirmedEmptyPL.
        /// </summary>
        EstData _ed;
        public event Action<PLInfoPresenter> ViewPLInfo;
        public event Action<AddressDoc, Action> OpenRequestPLDialog;

        protected PLSelectionRestriction PlSelectionRestriction { get; set; }
        public RelayCommand<object> ToPrinterCommand { get; private set; }
        public RelayCommand<object> ToPrintPreviewerCommand { get; private set; }
        public RelayCommand<object> ToExcelCommand { get; private set; }
        public RelayCommand SelectAllCommand { get; private set; }
        public RelayCommand ItemCountCommand { get; private set; }

        /// <summary>
        /// Runs the other constructor first, so the row load has already been started and ShowMsg
        /// is already set when this body reads it.
        /// </summary>
        public SelectPLViewModel(IXm8State state, EstData ed, SelectPLFlags flags, List<string> currentPriceList,
                                 List<string> profileRestrictions, PLSelectionRestriction restriction, string message = null,
                                 bool showSetDefault = false)
            : this(state, flags, currentPriceList, profileRestrictions, restriction, message, showSetDefault)
        {
            _ed = ed;
            ShowRequestPLLabels = ShowMsg && !string.IsNullOrEmpty(_ed.Prm.PLStamp);

            // Must follow the assignment of _ed: Address returns null while _ed is null, which
            // would make the zip-code check do nothing.
            ZipCodeCheck();
        }

        public SelectPLViewModel(IXm8State state, SelectPLFlags flags, List<string> currentPriceList,
                                 List<string> profileRestrictions, PLSelectionRestriction restriction, string message = null,
                                 bool showSetDefault = false)
            : base(true)
        {
            ComboBoxWidth = 150;
            // Each flag is tested by masking, so several can be combined; ShowNonLink below reads
            // CanChooseItem, so it must be set after it.
            ListIsEditable = !((flags & SelectPLFlags.READ_ONLY) == SelectPLFlags.READ_ONLY);
            CanChooseItem = !((flags & SelectPLFlags.NOT_SELECTABLE) == SelectPLFlags.NOT_SELECTABLE);
            // With flags SHOW_NONE_LINK | NOT_SELECTABLE, CanChooseItem is false and the none link
            // stays hidden.
            ShowNonLink = ((flags & SelectPLFlags.SHOW_NONE_LINK) == SelectPLFlags.SHOW_NONE_LINK) && CanChooseItem;
            Message = message;
            ShowMsg = !string.IsNullOrEmpty(message);
            PlSelectionRestriction = restriction;
            this._originalSelection = (currentPriceList == null || currentPriceList.Count == 0 || string.IsNullOrEmpty(currentPriceList[0])) ? null : currentPriceList[0];

            this._state = state;
            this._profileRestrictions = profileRestrictions;
            this.RequestPLCommand = new RelayCommand(OnRequestPLCommand);
            this.ViewCommand = new RelayCommand(OnViewPLCommand);
            this.ItemChosenCommand = new RelayCommand(OnItemChosen);
            this.ToPrinterCommand = new RelayCommand<object>(OnPrint);
            this.ToPrintPreviewerCommand = new RelayCommand<object>(OnPrintPreview);
            this.ToExcelCommand = new RelayCommand<object>(OnSendToExcel);
            this.SelectAllCommand = new RelayCommand(OnSelectAll);
            this.ItemCountCommand = new RelayCommand(OnItemCount);
            // The set-default option needs the feature to be available, the caller to ask for it,
            // and zip-code matching to be off in the project defaults.
            ShowSetDefaultOption = state.IsAvailable(AvailableEnum.PL_SHOW_DEFAULT) && showSetDefault && !state.ProjDefaults.ZipCodeMatching;
            ShowSearchPanel = true;
            // Runs after the rows arrive: the original selection is matched by exact ordinal,
            // case-sensitive name, so nothing is selected if no row matches; with no original
            // selection the first row is taken, or none when the list is empty.
            this.UpdateRowData(() =>
                   {
                       if (_originalSelection != null)
                       {
                           _selectedRows.AddRange(_rows.Where(row =>
                               {
                                   PriceListRow pRow = row;
                                   return string.CompareOrdinal(_originalSelection, pRow.Name) == 0;
                               }));
                       }
                       else
                       {
                           _selectedRows.AddRange(_rows.Take(1));
                       }
                   });
            Title = RS.PL_UI_SELECT_PL;
        }

        /// <summary>
        /// Print and preview send the same message and differ only in the third argument; IsBusy
        /// wraps the send.
        /// </summary>
        void OnPrint(object grid)
        {
            IsBusy = true;
            PrintMessenger.Send(new PrintMessage(grid, "Company Header", false, false));
            IsBusy = false;
        }

        void OnPrintPreview(object grid)
        {
            IsBusy = true;
            PrintMessenger.Send(new PrintMessage(grid, "Company Header", true, false));

            IsBusy = false;
        }

        void OnSendToExcel(object grid)
        {
            IsBusy = true;
            PrintMessenger.Send(new ToExcelMessage(grid, false));
            IsBusy = false;
        }
        public EstData ED { get { return _ed; } }

        /// <summary>
        /// The first count is every loaded row, not only the rows left after the view filter and
        /// search.
        /// </summary>
        void OnItemCount()
        {
            ShowInfoWithNoParent(RS.EWD2_ITEM_COUNT((object)_rows.Count, (object)_selectedRows.Count));
        }

        /// <summary>
        /// Selects the filtered Rows, not every loaded row, so rows hidden by the search text or
        /// view filter stay unselected.
        /// </summary>
        void OnSelectAll()
        {
            _selectedRows.SuppressNotifications();
            _selectedRows.Clear();
            _selectedRows.AddRange(Rows);
            _selectedRows.StopSuppressingNotifications();
        }
        protected override void OnOK()
        {
            IsBusy = true;
            base.OnOK();
            IsBusy = false;
        }

        public override void CleanUpMemory()
        {
            ViewPLInfo = null;
            base.CleanUpMemory();
        }

        /// <summary>
        /// The search is a case-insensitive substring test on Name or Desc, applied on top of the
        /// view filter; searching "ab" keeps a row named "XAB1".
        /// </summary>
        public override IEnumerable<PriceListRow> Rows
        {
            get
            {
                if (String.IsNullOrWhiteSpace(SearchTBText))
                    return _filteredRows ?? base.Rows;

                string text = SearchTBText.ToLower();
                return (_filteredRows ?? base.Rows).Where(
                    row => (row.Name.ToLower().Contains(text) || row.Desc.ToLower().Contains(text)));
            }
        }

        /// <summary>
        /// The item-chosen gesture confirms the dialog only when exactly one row is selected; with
        /// several selected it does nothing.
        /// </summary>
        void OnItemChosen()
        {
            if (_selectedRows.Count == 1)
                OKCommand.Execute(null);
        }

        /// <summary>
        /// Reads the first selected row; this command is enabled only while exactly one row is
        /// selected (see OnSelectionChanged).
        /// </summary>
        void OnViewPLCommand()
        {
            PLInfoModel model = new PLInfoModel((_selectedRows[0] as PriceListRow).Name, _state);
            PLInfoPresenter presenter = new PLInfoPresenter(model);
            SysAction.RunAction(ViewPLInfo, presenter);
        }

        /// <summary>
        /// Clearing the selection and marking the estimate as having confirmed no price list both
        /// happen before the base handler runs.
        /// </summary>
        protected override void OnNone()
        {
            IsBusy = true;
            _selectedRows.Clear();
            if (_ed != null)
            {
                _ed.UserConfirmedEmptyPL = true;
            }
            base.OnNone();
            IsBusy = false;
        }

        protected override void OnSelectionChanged()
        {
            if (ViewCommand != null) ViewCommand.IsEnabled = _selectedRows.Count == 1;
            IsDefaultEnabled = _selectedRows.Count == 1;

            base.OnSelectionChanged();
        }

        /// <summary>
        /// Starts the asynchronous fetch and returns at once; base.UpdateRowData is called right
        /// away, without onComplete, before the results arrive.
        /// </summary>
        protected override void UpdateRowData(Action onComplete = null)
        {
            _state.Xm8Tables.PriceList.GetSelectionItemsAsync(_profileRestrictions, null, PlSelectionRestriction,
                results =>
                {
                    // The list is rebuilt with notifications suppressed; resuming them and running
                    // onComplete happen on the dispatcher thread, directly when already on it,
                    // otherwise marshalled with BeginInvoke under a lock on _rows.
                    _rows.SuppressNotifications();
                    _rows.Clear();
                    foreach (var item in results)
                    {
                        _rows.Add(RowFromSelectionItem(item));
                    }
                    if (_currentDispathcer.CheckAccess())
                    {
                        _rows.StopSuppressingNotifications();
                        if (onComplete != null) onComplete.RunAction();
                    }
                    else
                    {
                        _currentDispathcer.BeginInvoke((Action)(() =>
                            {
                                lock (_rows)
                                {
                                    _rows.StopSuppressingNotifications();
                                    if (onComplete != null) onComplete.RunAction();

                                }
                            }));
                    }
                });
            base.UpdateRowData();
        }

        /// <summary>
        /// Build SmartListRow from item.  Override to provide custom row.
        /// </summary>
        protected virtual PriceListRow RowFromSelectionItem(PriceListSelectionItem item)
        {
            string name = item.Name;
            // The version column is always empty for these rows.
            string vers = "";
            string desc = item.Description;
            string type = GetPLType(item);
            XWDateTime created = item.Created;
            XWDateTime modified = item.Modified;
            int flags = item.Flags;

            return new PriceListRow(name, vers, desc, type, created, modified, flags);
        }

        /// <summary>
        /// Fendanex pricing rows are labelled read-only, as custom when they have a non-blank
        /// profile code and under the product company name otherwise. Other rows are read-only only
        /// when their flags protect them from modification.
        /// </summary>
        static string GetPLType(PriceListSelectionItem item)
        {
            // The Fendanex check comes first, so a Fendanex row whose flags also protect it still
            // gets the Fendanex label rather than the plain read-only one.
            if (item.FendanexPricing)
            {
                string profileCode = item.ProfileCode.Trim();
                return profileCode.Length > 0 ? RS.READ_ONLY_PL(RS.PL_UI_CUSTOM) : RS.READ_ONLY_PL(ApplicationData.GetProductCompanyName());
            }

            if (PriceListSelectionItem.IsProtectModify(item.Flags))
                return RS.PL_UI_READ_ONLY;

            return "";
        }

        /// <summary>
        /// Only a registered company can request a price list; otherwise a warning is shown and no
        /// event is raised.
        /// </summary>
        void OnRequestPLCommand()
        {
            if (XactNetUtils.IsRegistered(_state))
            {
                var action = this.OpenRequestPLDialog;
                // Address may be null here when no estimate data was given.
                var contextObject = Address;
                // Handed to the dialog as its completion callback: it reloads rows without an
                // onComplete, so the preselection step is not repeated, then reruns the zip-code
                // check.
                var parameter = new Action(() =>
                                            {
                                                UpdateRowData(null);
                                                ZipCodeCheck();
                                            });
                SysAction.RunAction(action, contextObject, parameter);
            }
            else
            {
                SendWarning(RS.COMPANY_NOT_REGISTERED);
            }
        }
        /// <summary>
        /// The choices offered in the combo box; the zip-code check fills it with an "all" view and
        /// a zip-filtered view.
        /// </summary>
        public List<ViewFilter> FilteredViews
        {
            get { return _filteredViews; }
            set
            {
                _filteredViews = value;
                OnChange("FilteredViews");
            }
        }
        List<ViewFilter> _filteredViews;
        public int ComboBoxWidth
        {
            get { return _comboBoxWidth; }
            set
            {
                _comboBoxWidth = value;
                OnChange("ComboBoxWidth");
            }
        }
        int _comboBoxWidth;

        public int FilterSelectedIndex
        {
            get { return _filterSelectedIndex; }
            set
            {
                _filterSelectedIndex = value;
                OnChange("FilterSelectedIndex");
            }
        }
        int _filterSelectedIndex;
        public string Message
        {
            get { return _message; }
            private set
            {
                _message = value;
                OnChange("Message");
            }
        }
        string _message;
        public bool ShowMsg
        {
            get { return _showMsg; }
            private set
            {
                _showMsg = value;
                OnChange("ShowMsg");
            }
        }
        bool _showMsg;

        public ViewFilter CurrentViewFilter
        {
            get { return _currentViewFilter; }
            set
            {
                // Setting null is ignored while views exist, so the combo box cannot leave the
                // dialog with no filter.
                if (value == null && _filteredViews != null && _filteredViews.Count > 0) return;
                _currentViewFilter = value;
                // A filter with no column name (the "all" view) removes filtering; otherwise the
                // filter is a deferred query over _rows, so it is re-evaluated on each read of
                // Rows and reflects later reloads.
                if (_currentViewFilter.ColumnName == null) _filteredRows = null;
                else
                    _filteredRows = _rows.Where(row => (row.GetColVal(_currentViewFilter.ColumnName) as string ?? "").StartsWith(_currentViewFilter.Value as string));
                // Raising "Rows" makes the view re-read the filtered list.
                OnChange("Rows");
                OnChange("CurrentViewFilter");
            }
        }
        ViewFilter _currentViewFilter;
        IEnumerable<PriceListRow> _filteredRows;

        public bool ChangedDefaultJurisdiction { get; private set; }

        public string Title { get; set; }
        public string PriceListNotFoundText
        {
            get { return _priceListNotFoundText; }
            set
            {
                _priceListNotFoundText = value;
                OnChange("PriceListNotFoundText");
            }
        }
        string _priceListNotFoundText;

        /// <summary>
        /// True when any named row begins with partialPLName; the name is put into a regex
        /// unescaped, so metacharacters in it act as pattern syntax. "AB" matches "ABC1" but not
        /// "XAB".
        /// </summary>
        protected bool MatchingPLExists(string partialPLName)
        {
            return _rows.Any(row => row.Name != null && Regex.IsMatch(row.Name, "^" + partialPLName));
        }

        public bool ShowSearchPanel
        {
            get { return _showSearchPanel; }
            set
            {
                _showSearchPanel = value;
                OnChange("ShowSearchPanel");
            }
        }

        public bool ShowComboBox
        {
            // The combo box shows only while the search panel is also shown.
            get { return ShowSearchPanel && _showComboBox; }
            set
            {
                _showComboBox = value;
                OnChange("ShowComboBox");
            }
        }

        /// <summary>
        /// Does nothing unless there is an address with a non-empty unformatted postal code and a
        /// zip-code record is found for it; earlier filters are then left as they were.
        /// </summary>
        void ZipCodeCheck()
        {
            AddressDoc address = Address;
            XEZipCodeRecord zipCodeRecord;
            if (address != null && address.PostalUnformatted.Length > 0 &&
                ED.Xm8State.GetZipCodeRecord(address.Country, address.PostalUnformatted, out zipCodeRecord))
            {
                ViewFilter none = new ViewFilter()
                                    {
                                        DisplayName = RS.ALL_PRICE_LISTS,
                                    };
                // Keeps rows whose Name starts with the record's price list prefix; the display
                // text uses the formatted postal code.
                ViewFilter filter = new ViewFilter()
                                      {
                                          DisplayName = RS.FILTERED_PRICE_LISTS(address.Postal),
                                          ColumnName = "Name",
                                          Value = zipCodeRecord.PriceList,
                                          Operator = ViewFilterOperator.StartsWith,
                                          CaseSensitive = true
                                      };
                FilteredViews = new List<ViewFilter> { none, filter };
                ShowComboBox = true;
                // If the record's prefix is "CAX" and a row "CAX8" is loaded, the filtered view is
                // selected and no not-found text shows; with no match the "all" view is selected
                // and the not-found text names the postal code.
                bool matchingPLExists = MatchingPLExists(zipCodeRecord.PriceList);
                CurrentViewFilter = matchingPLExists ? filter : none;
                ShowPriceListNotFoundText = !matchingPLExists;
                PriceListNotFoundText = !matchingPLExists ? RS.NO_PRICELISTS_DOWNLOADED_FOR_ZIP(address.Postal) : string.Empty;
            }
        }
        public AddressDoc Address
        {
            get
            {
                if (_ed == null) return null;
                AddressesDoc addresses = _ed.Client.Addresses;
                AddressDoc address;
                // Prefers the "Property" address and falls back to "Home" only when no property
                // address exists.
                if (!addresses.Get("Property", out address)) addresses.Get("Home", out address);
                return address;
            }
        }
        public bool ShowNonLink
        {
            get { return _showNoneLink; }
            set
            {
                _showNoneLink = value;
                OnChange("ShowNonLink");
            }
        }
        public bool IsDefaultChecked
        {
            get { return _isDefaultChecked; }
            set
            {
                _isDefaultChecked = value;
                OnChange("IsDefaultChecked");
            }
        }
        public bool IsDefaultEnabled
        {
            get { return _isDefaultEnabled; }
            set
            {
                _isDefaultEnabled = value;
                OnChange("IsDefaultEnabled");
            }
        }
        public bool ListIsEditable
        {
            get { return _listIsEditable; }
            set
            {
                _listIsEditable = value;
                OnChange("ListIsEditable");
            }
        }
        public bool CanChooseItem
        {
            get { return _canChooseItem; }
            set
            {
                _canChooseItem = value;
                OnChange("CanChooseItem");
            }
        }
        public bool ShowSetDefaultOption
        {
            get { return _showSetDefaultOption; }
            set
            {
                _showSetDefaultOption = value;
                OnChange("ShowSetDefaultOption");
            }
        }
        public bool ShowRequestPLLabels
        {
            get { return _showRequestPLLabels; }
            set
            {
                _showRequestPLLabels = value;
                OnChange("ShowRequestPLLabels");
            }
        }
        /// <summary>
        /// Shown unless the NO_AUTO_VENDOR_CONNECT availability option is on.
        /// </summary>
        public bool ShowRequestPLLink { get { return !_state.IsAvailable(AvailableEnum.NO_AUTO_VENDOR_CONNECT); } }
        public bool ShowPriceListNotFoundText
        {
            get { return _showPriceListNotFoundText; }
            set
            {
                _showPriceListNotFoundText = value;
                OnChange("ShowPriceListNotFoundText");
            }
        }
        /// <summary>
        /// Falls back to the literal "current" when there is no address.
        /// </summary>
        public string Postal { get { return Address != null ? Address.Postal : "current"; } }
        bool _showNoneLink;
        bool _isDefaultChecked;
        bool _isDefaultEnabled;
        bool _listIsEditable;
        bool _canChooseItem;
        bool _showSetDefaultOption;
        bool _showRequestPLLabels;
        bool _showPriceListNotFoundText;
        bool _showComboBox;
        bool _showSearchPanel;
        public RelayCommand RequestPLCommand { get; private set; }
        public RelayCommand ViewCommand { get; private set; }
        public RelayCommand ItemChosenCommand { get; private set; }
    }
}
