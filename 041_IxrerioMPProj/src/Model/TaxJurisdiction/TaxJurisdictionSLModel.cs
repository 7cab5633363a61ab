/*
 * Drives a single-selection dialog that lists tax jurisdictions for a price list and passes the
 * chosen names to listeners. The constructor sets up columns, buttons and any preselected key,
 * then starts GetData. GetData may first fetch zip-code jurisdictions, then loads the
 * jurisdictions document asynchronously. The rows built from that document mark zip-code entries
 * and may add a placeholder for the current jurisdiction at the top. OK, Cancel and the none link
 * all end in CloseWindow, which raises the close event and, only on an OK result, passes the
 * Jurisdictions list to WindowClosedEvent.
 */
using System;
using System.Collections.Generic;

using Core.MP.Model;

using Ixrerio.Busi.EDPL;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using SalesTaxesDoc = Ixrerio.Data.ProjPLShared.SalesTaxesDoc;

namespace Ixrerio.MP.Proj.Model.TaxJurisdiction
{
    public class TaxJurisdictionSLModel : SmartListModel
    {
        #region Events

        public event EventHandler CloseJurisdictionWindow;
        public event WindowClosedDelegate WindowClosedEvent;

        #endregion//Events

        #region Privates

        /// <summary>
        /// Stays Cancel unless OnOk or NoneLinkClicked sets OK, so closing any other way reports no
        /// selection.
        /// </summary>
        private Result _dialogResult = Result.Cancel;
        private JurisdictionList _jurisdictions = new JurisdictionList();
        private readonly string _currentJurisdiction;
        /// <summary>
        /// Keeps the constructor's jurisdiction for PreviousSelection; it holds the same value as
        /// _currentJurisdiction.
        /// </summary>
        private readonly string _previousSelection;
        private readonly SalesTaxesDoc _currentSalesTaxesDoc;

        #endregion//Privates

        #region Properties

        internal EDPL EDPL { get; private set; }

        internal string PriceList { get; set; }

        internal IXm8State Xm8State { get; set; }
        public SmartListColumn NameColumn { get; private set; }
        public SmartListColumn IsZipCodeJurisdictionColumn { get; private set; }
        public ZipCodeJurisdictions ZipJurisdictions { get;  private set; }
        public JurisdictionsDoc JurisdictionsDoc { get; set; }

        #endregion //Properties

        #region Constructor

        public TaxJurisdictionSLModel() { }

        public TaxJurisdictionSLModel(EDPL edpl, IXm8State xm8State, string priceList, string currentJurisdiction,
            SalesTaxesDoc currentSalesTaxesDoc, ZipCodeJurisdictions zipJurisdictions,  SLFlags flags)
            : base(SmartListIDEnum.XM8JurisdictionID)
        {
            _previousSelection = currentJurisdiction;
            _currentJurisdiction = currentJurisdiction;
            _currentSalesTaxesDoc = currentSalesTaxesDoc;

            AllowMultipleSelection = false;

            EDPL = edpl;
            Xm8State = xm8State;
            PriceList = priceList;
            ZipJurisdictions = zipJurisdictions;

            // Columns and buttons are set up before loading starts, and the key is preselected
            // before GetData so that GetRowsFromDoc can clear it when it adds a placeholder row.
            InitSmartList( flags );

            // The key is matched against the Name column, which is the row's only key column.
            if (_currentJurisdiction != null)SelectedKeys = new List<Object[]> { new Object[] { _currentJurisdiction } };

            GetData(RefreshList);
        }

        #endregion//Constructor

        #region Public

        /// <summary>
        /// Drops references and every event subscriber; after this, Jurisdictions returns null and
        /// no listener hears a later close.
        /// </summary>
        public void CleanUpMemory()
        {
            PriceList = null;
            SelectedKeys = null;
            JurisdictionsDoc = null;
            _jurisdictions = null;

            CloseJurisdictionWindow = null;
            WindowClosedEvent = null;

            CleanUp();
        }
        public bool DisableCancel
        {
            get { return !CancelButton.IsEnabled; }
            set { CancelButton.IsEnabled = !value; }
        }
        public Result DialogResult
        {
            get { return _dialogResult; }
            private set { _dialogResult = value; }
        }
        /// <summary>
        /// Builds a new list on each read, holding the constructor's jurisdiction, or nothing when
        /// that was null or empty.
        /// </summary>
        public JurisdictionList PreviousSelection
        {
            get
            {
                return !string.IsNullOrEmpty(_previousSelection) ? 
                    new JurisdictionList(_previousSelection) : new JurisdictionList();
            }
        }
        public JurisdictionList Jurisdictions { get { return _jurisdictions; } }

        #endregion //Public

        #region Private / Protected

        private void InitSmartList(SLFlags flags)
        {
            InitColumns();

            ShowGroupPanel   = false;
            ShowSearchPanel  = true;

            Flags = flags | SLFlags.SL_NONE; // Zip_Jurisdiction: no SLFlags member of that meaning, and nothing reads it

            InitButtonsAndOptions();
        }
        private void InitColumns()
        {
            // The second column carries the Yes text that the zip filter tests.
            ColumnsList.Add(new SmartListColumn( TaxJurisdictionRow.NAME_COL, RS.PROJ_UI_JURIS_NAME,
                typeof(string), false, false, false, true, true, true) { FillWidthProportion = 257, AutoWidth = true });

            ColumnsList.Add(new SmartListColumn( TaxJurisdictionRow.IS_ZIPCODE_JURIS_COL, "IsZipCodeJurisdiction",
                typeof(string), false, false, false, true, false, true));
        }

        private void InitButtonsAndOptions()
        {
            ShowButtonsPanel = true;

            // The list is only for choosing, so the buttons and context menu items that add, open,
            // delete, edit, copy or paste rows are removed.
            var flagRemoveButtons = new List<Core.Sys.ButtonControllers.ButtonController>
                                        {
                                            AddButton, OpenButton, DeleteButton, EditButton
                                        };
            RemoveButtons(flagRemoveButtons);

            var flagRemoveOptions = new List<Core.Sys.ContextMenuController>
                                        {
                                            CopyMni, CutMni, PasteMni, DuplicateMni, SelectAllMni
                                        };
            RemoveOptions(flagRemoveOptions);
        }

        private void CreateFilters()
        {
            // Without zip data no view selector is shown. With zip data, the zip-only view becomes
            // the starting view, and the "all" view has no condition.
            if (ZipJurisdictions != null)
            {
                var filterAll = new ViewFilter { DisplayName = RS.ALL_JURISDICTIONS};
                var filterZipCode = new ViewFilter
                {
                    DisplayName = RS.ZIP_JURISDICTIONS(ZipJurisdictions.ZipCode),
                    CaseSensitive = true,
                    ColumnName = TaxJurisdictionRow.IS_ZIPCODE_JURIS_COL,
                    Operator = ViewFilterOperator.IsEqualTo,
                    Value = "Yes"
                };

                FilteredViews = new List<ViewFilter> { filterAll, filterZipCode };
                ShowComboBox = true;
                CurrentViewFilter = filterZipCode; 
            }
        }

        protected override sealed void GetData(Action<IEnumerable<Core.Data.SmartListRow>> OnGetDataComplete)
        {
            // WaitingForData stays true until the jurisdictions callback runs, whether that call
            // succeeds or fails.
            WaitingForData = true;

            var onGetJurisdictionsComplete = new Action<JurisdictionsDoc, string>((doc, reason) =>
                {
                    // An empty reason means success. Any other reason yields an empty list, and
                    // JurisdictionsDoc and the filters keep their earlier state.
                    if (string.IsNullOrEmpty(reason))
                    {
                        JurisdictionsDoc = doc;
                        CreateFilters();
                        OnGetDataComplete(GetRowsFromDoc(doc));
                    }
                    else
                    {
                        OnGetDataComplete(new List<Core.Data.SmartListRow>());
                    }
                    WaitingForData = false;
                });

            // Zip data is fetched first only when EDPL exists and none was passed in. The
            // jurisdictions request always follows it, so the filters and zip flags see the
            // result.
            if (EDPL != null && ZipJurisdictions == null)
            {
                //Get the Zip code jurisdictions
                EDPL.GetZipJurisdictionsAsync((zipJurisdictions) =>
                    {
                        // A null or empty answer leaves ZipJurisdictions null, which later skips
                        // both the zip filter and the zip flags.
                        if (zipJurisdictions != null && zipJurisdictions.Jurisdictions.Count > 0)
                        { ZipJurisdictions = zipJurisdictions; }

                        Xm8State.Xm8Tables.PriceList.GetJurisdictionsAsync(PriceList, onGetJurisdictionsComplete);
                    });
            }
            else
            {
                //Get the jurisdictions
                Xm8State.Xm8Tables.PriceList.GetJurisdictionsAsync(PriceList, onGetJurisdictionsComplete);
            }
        }

        protected override void OnOk()
        {
            var row = CurrentItem as TaxJurisdictionRow;

            Jurisdictions.Clear();

            // The placeholder row's name comes from RS.EXISTING_JURISDICTION, so the plain current
            // jurisdiction is returned instead. Example: choosing the placeholder built from "A"
            // returns "A".
            if (row != null && row.Name == RS.EXISTING_JURISDICTION(_currentJurisdiction))
            {
                Jurisdictions.Add( _currentJurisdiction );
                DialogResult = Result.OK;
                CloseWindow();
                return;
            }

            // Otherwise the names of the selected rows are returned; with nothing selected the
            // list stays empty, but the result is still OK.
            foreach (TaxJurisdictionRow selectedRow in GetSelectedRows())
            {
                Jurisdictions.Add(selectedRow.Name);
            }

            DialogResult = Result.OK;

            CloseWindow();
        }

        protected override void OnCancel()
        {
            DialogResult = Result.Cancel;
            CloseWindow();
        }

        private IEnumerable<Core.Data.SmartListRow> GetRowsFromDoc(JurisdictionsDoc doc)
        {
            // addExisting true means no placeholder row is needed. That holds when there is no
            // current taxes document, when the current jurisdiction is null, empty or equal to
            // RS.GLOBAL_NONE, or when the loop below finds a row with the same name and equal
            // sales taxes.
            var addExisting = _currentSalesTaxesDoc == null || string.IsNullOrEmpty(_currentJurisdiction)
                || String.Compare( _currentJurisdiction, RS.GLOBAL_NONE ) == 0;
            var rowsList = new List<Core.Data.SmartListRow>();

            JurisdictionDoc juris;
            if (doc != null && doc.GetFirst(out juris))
            {
                do
                {
                    //Add existing sales tax
                    if (!addExisting && String.Compare(juris.Name, _currentJurisdiction) == 0
                        && ((SalesTaxesDoc)juris.SalesTaxes).Equals(_currentSalesTaxesDoc, true))
                    {
                        addExisting = true;
                    }

                    var zipCode = false;

                    // Rows are flagged by whether their name is in the zip list, which sets the
                    // Yes text the zip filter matches.
                    if (ZipJurisdictions != null && ZipJurisdictions.Jurisdictions.Count > 0 
                        && ZipJurisdictions.Jurisdictions.Contains(juris.Name))
                    { zipCode = true; }

                    rowsList.Add(new TaxJurisdictionRow(juris.Name, zipCode));
                } while (doc.GetNext(ref juris));
            }

            // Example: a current "A" whose sales taxes differ from the loaded "A" gets a
            // placeholder row at index 0 alongside the ordinary "A" row, and the preset selection
            // is cleared.
            if (!addExisting)
            {
                var zipCode = false;

                if (ZipJurisdictions != null && ZipJurisdictions.Jurisdictions.Count > 0
                    && ZipJurisdictions.Jurisdictions.Contains(_currentJurisdiction))
                { zipCode = true; }

                rowsList.Insert(0,
                    new TaxJurisdictionRow(RS.EXISTING_JURISDICTION(_currentJurisdiction), zipCode));
                ((List<Object[]>)SelectedKeys).Clear();
            }
            return rowsList;
        }

        private void CloseWindow()
        {
            // Listeners for the close event run first, then WindowClosed reports the result and
            // drops the loaded document.
            var closeEvent = CloseJurisdictionWindow;
            if (closeEvent != null)
            { closeEvent(this, EventArgs.Empty); }
            WindowClosed();
        }
        
        #endregion //Private

        #region Internal

        public delegate void WindowClosedDelegate(JurisdictionList jurisdictionList);
        
        internal void WindowClosed()
        {
            // A Cancel result raises nothing, so listeners only receive a completed selection.
            if (DialogResult == Result.OK)
            {
                var del = WindowClosedEvent;

                if (del != null)
                {
                    del(Jurisdictions);
                }
            }

            JurisdictionsDoc = null;
        }
        
        internal void NoneLinkClicked()
        {
            // Choosing none is an OK result with an empty list, so listeners can tell it apart
            // from Cancel, which raises no WindowClosedEvent.
            Jurisdictions.Clear();
            DialogResult = Result.OK;
            CloseWindow();
        }

        #endregion //Internal
    }
}
