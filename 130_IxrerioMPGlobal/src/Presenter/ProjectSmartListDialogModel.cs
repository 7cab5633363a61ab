/*
 * Adds dialog behaviour on top of the project smart list view model. It provides OK, Cancel, Open
 * and Add commands, stores which one closed the dialog in DialogResult, and raises CloseWindow so
 * the owner can shut the window. The Open, Add and PDF controls are shown or hidden from
 * constructor flags and from whether valuation lists are available. Callers pass project filters
 * through AddFilter or AddFilters; each key becomes a menu entry, and choosing an entry stores
 * that filter on the estimate table and refreshes the list. The constructor subscribes to
 * SelectedRowsChanged to keep OpenEnabled current, and CleanUp removes that subscription.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Core.Busi;
using Core.Data;
using Core.Data.Res;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.Global.ViewModel;
using static Ixrerio.Busi.MioPtrXeoptr;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Global.Presenter {
    /// <summary>
    /// Show project smart list table in a uniform modal dialog box with the header and butttons we use throughout PL
    /// </summary>
    public class ProjectSmartListDialogModel: ProjectSmartListViewModel, IModel {
        #region Event Handling
        public event EventHandler CloseWindow;
        #endregion

        #region ICommands
        public RelayCommand OKCommand { get; private set; }
        public RelayCommand CancelCommand { get; private set; }
        public RelayCommand OpenCommand { get; private set; }
        public RelayCommand AddCommand { get; private set; }
        #endregion

        #region Field properties

        // This means add and open buttons are exposed or not.
        readonly bool _showAddOpen;

        // This means the Add Valuations Button is exposed or not.        
        readonly bool _hasValuations;

        /// <summary>
        ///     Since the PDF merger will only accept estimates based on a single estimate, wrapping the the variables and function/logic
        ///     to exclude from multiple projects selection.
        /// </summary>
        bool _addPdf;
        readonly EstData _estData;
        #endregion

        #region Filters

        #region Field properties

        /// <summary>
        /// Each key is both the menu label and the value passed back to ChooseFilter. AddFilters
        /// either replaces this dictionary or adds to it.
        /// </summary>
        Dictionary<string, ProjFilterDoc> Filters = new Dictionary<string, ProjFilterDoc>();
        #endregion

        #region Field properties

        public int FilterWidth {
            get {
                return 150;
            }
        }

        /// <summary>
        /// True only with two or more filters, so a single filter can be applied without offering a
        /// choice menu.
        /// </summary>
        public bool FilterVisible {
            get {
                return Filters.Count > 1;
            }
        }
        #endregion

        #endregion

        #region Properties

        public bool OpenVisible {
            get {
                return _showAddOpen;
            }
        }

        /// <summary>
        /// Add needs both the caller's request for Add/Open buttons and valuation lists being
        /// available.
        /// </summary>
        public bool AddVisible {
            get {
                return _showAddOpen && _hasValuations;
            }
        }

        public bool PdfVisible {
            get {
                return _showAddOpen;
            }
        }

        public bool OpenEnabled { get; private set; }

        public bool AddPdf {
            get {
                return _addPdf;
            }
            set {
                _addPdf = value;
                OnChange("AddPdf");
            }
        }

        public Result DialogResult { get; set; }
        #endregion

        #region Constructor & Destructor

        public ProjectSmartListDialogModel(IXm8State xm8State)
            : this(xm8State, ProjectSmartListViewType.SelectProject, false, null) {
        }

        public ProjectSmartListDialogModel(IXm8State xm8State, ProjectSmartListViewType viewType)
            : this(xm8State, viewType, false, null) {
        }

        public ProjectSmartListDialogModel(IXm8State xm8State, Boolean showAddOpen)
            : this(xm8State, ProjectSmartListViewType.SelectProject, showAddOpen, null) {
        }

        public ProjectSmartListDialogModel(IXm8State xm8State, EstData estData)
            : this(xm8State, ProjectSmartListViewType.SelectProject, false, estData) {
        }

        public ProjectSmartListDialogModel(IXm8State xm8State, ProjectSmartListViewType viewType, EstData estData)
            : this(xm8State, viewType, false, estData) {
        }

        public ProjectSmartListDialogModel(IXm8State xm8State, Boolean showAddOpen, EstData estData)
            : this(xm8State, ProjectSmartListViewType.SelectProject, showAddOpen, estData) {
        }
        /// <summary>
        /// Every other constructor calls this one, filling in SelectProject, no Add/Open buttons or
        /// null estimate data for the arguments they omit. DialogResult starts at No, so a dialog
        /// that never reaches CloseDialog reports No.
        /// </summary>
        public ProjectSmartListDialogModel(IXm8State xm8State, ProjectSmartListViewType viewType, Boolean showAddOpen, EstData estData)
            : base(xm8State, viewType) {
            _showAddOpen = showAddOpen;
            _estData = estData;
            _hasValuations = xm8State.IsAvailable(AvailableEnum.IsValList);
            DialogResult = Result.No;

            SetupCommands();
        }
        #endregion

        #region ICommand handlers

        private void DialogOnOK() {
            CloseDialog(Result.OK);
        }

        private void DialogOnCancel() {
            CloseDialog(Result.No);
        }

        /// <summary>
        /// Open does nothing while no rows are selected.
        /// </summary>
        private void DialogOnOpen() {
            if (SelectedRows != null && SelectedRows.Count > 0)
                OnOpen(true);
        }

        /// <summary>
        /// Passes the estimate data given at construction, which is null for the constructors that
        /// take none.
        /// </summary>
        private void DialogOnAdd() {
            OnAdd(true, true, _estData);
        }
        #endregion

        #region Helper functions
        /// <summary>
        /// DialogResult is set before CloseWindow is raised, so handlers such as the presenter's
        /// already see the final result.
        /// </summary>
        void CloseDialog(Result result) {
            DialogResult = result;
            if (CloseWindow != null) {
                CloseWindow(this, EventArgs.Empty);
            }
        }
        #endregion

        #region Filters
        /// <summary>
        /// The menu collection is rebuilt from scratch each time, so entries for replaced filters
        /// do not remain. FilterVisible is re-announced because the filter count may have changed.
        /// </summary>
        void InitializeFilters() {
            FilterCodes = new ObservableCollection<ContextMenuController>();
            foreach (string key in Filters.Select(kvp => kvp.Key)) {
                FilterCodes.Add(new ContextMenuController(key, key, new Action<object>(ChooseFilter), key));
            }
            OnChange("FilterVisible");
        }

        private void ChooseFilter(object selectedFilter) {
            var filterCode = selectedFilter as string;
            SelectedFilterCode = filterCode;
            ApplyFilter(filterCode);
        }
        /// <summary>
        /// A code that is not a key in Filters changes nothing here. ChooseFilter has already
        /// stored it as SelectedFilterCode by then.
        /// </summary>
        private void ApplyFilter(string filterCode) {
            if (Filters.ContainsKey(filterCode)) {
                SelectedFilterCode = filterCode;
                // The chosen filter document goes onto the estimate table held by Xm8State. The
                // refresh then uses the ProjectFilter reason.
                Xm8State.Xm8Tables.Estimate.FilterDoc = Filters[filterCode];
                RefreshLocalList(RefreshPagedDataEventArgs.RefreshReason.ProjectFilter);
            }
        }
        #endregion

        void SetupCommands() {
            OKCommand = new RelayCommand(DialogOnOK);
            CancelCommand = new RelayCommand(DialogOnCancel);
            OpenCommand = new RelayCommand(DialogOnOpen);
            AddCommand = new RelayCommand(DialogOnAdd);

            // This subscription is removed again in CleanUp.
            SelectedRowsChanged += UpdateOpenButton;
        }

        void UpdateOpenButton() {
            OpenEnabled = SelectedRows.Count > 0;
            OnChange("OpenEnabled");
        }

        #region Filters

        /// <summary>
        /// With set true the key is filter.ToString(true), and that filter is applied at once. With
        /// set false the key is the empty string, which is also passed as toApply, so
        /// ApplyFilter("") finds this same entry.
        /// </summary>
        public void AddFilter(ProjFilterDoc filter, Boolean replace, Boolean set) {
            var toApply = set ? filter.ToString(true) : "";
            var filters = new Dictionary<string, ProjFilterDoc> { { toApply, filter } };
            AddFilters(filters, replace, toApply);
        }

        public void AddFilters(Dictionary<string, ProjFilterDoc> filters, Boolean replace) {
            AddFilters(filters, replace, "");
        }

        /// <summary>
        /// With replace true the caller's dictionary object itself becomes Filters, not a copy.
        /// With replace false Dictionary.Add throws if a key is already present.
        /// </summary>
        public void AddFilters(Dictionary<string, ProjFilterDoc> filters, Boolean replace, string toApply) {
            if (replace)
                Filters = filters;
            else {
                foreach (KeyValuePair<string, ProjFilterDoc> filter in filters) {
                    Filters.Add(filter.Key, filter.Value);
                }
            }

            InitializeFilters();

            // Runs after the menu is rebuilt. An empty or unknown toApply leaves the current
            // filter and list unchanged.
            ApplyFilter(toApply);
        }
        #endregion

        public void CleanUp() {
            SelectedRowsChanged -= UpdateOpenButton;
            base.CleanUp();
        }
    }
}
