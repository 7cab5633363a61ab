/*
 * Shows contents search results as rows and turns actions on them into calls to delegates and
 * events that the host assigns. Those actions include adding items to an estimate, replacing an
 * item, comparing items, writing price notes and showing item info. Results come in through
 * LoadData, which starts an async search chosen by the filter properties, or through the
 * SetResultsRows overloads. Either way they become ContentsSearchResultRow objects passed to the
 * base SetRows. The mode setters choose which of the source and best-price columns show, copy that
 * to each row and then call ModeSet. The constructor hooks selection changes to refresh
 * ShowCompareFeaturesLink, and CleanUp unhooks them.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

using Core.Busi;
using Core.Busi.XactNet;
using Core.Data;
using Core.Data.Search;

using Core.Sys;

using Ixrerio.Busi;
using Ixrerio.Busi.Dim;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Monetary;

using Ixrerio.Busi.Search;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Model.Search;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;

namespace Ixrerio.MP.EWD.ViewModel.Search
{
    /// <summary>
    /// A delegate left null makes its action do nothing, except DefaultSearchResultAction, whose
    /// absence falls back to adding the item to the estimate.
    /// </summary>
    public class ContentsSearchResultsViewModel : SearchResultsBaseViewModel<ContentsSearchResultRow>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ContentsSearchResultsViewModel"/> class.
        /// </summary>
        /// <param name="edpl">The edpl.</param>
        /// <param name="dispatcher">The dispatcher.</param>
        public ContentsSearchResultsViewModel([NotNull] EDPL edpl, Dispatcher dispatcher, bool addIsDefault = true, bool showFullContextMenu = true)
            : base(dispatcher)
        {
            EDPL = edpl;
            AddIsDefault = addIsDefault;
            ShowFullContextMenu = showFullContextMenu;

            AllowDrag = true;

            // -1 marks a filter as unset, because LoadData treats any negative Type, Brand or
            // RetiredItemID as absent.
            Type = new decimal(-1);
            Brand = new decimal(-1);
            RetiredItemID = new decimal(-1);
            // With ComponentCodes null as well, LoadData returns without searching until a caller
            // sets a filter.
            ComponentCodes = null;

            IsSourceColumnVisible = true;
            IsBestPriceColumnVisible = true;

            // Keeps ShowCompareFeaturesLink current as the selection changes; CleanUp removes this
            // handler.
            SelectedRows.CollectionChanged += SelectedRows_CollectionChanged;

            // Every command is created here, so the command properties are non-null once the
            // constructor returns.
            SetUpCommandMethods();
        }

        public EDPL EDPL
        {
            get;
            private set;
        }

        public bool AddIsDefault
        {
            get;
            private set;
        }

        public bool ShowFullContextMenu
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        public decimal Type
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the brand.
        /// </summary>
        /// <value>The brand.</value>
        public decimal Brand
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the retired item ID.
        /// </summary>
        /// <value>The retired item ID.</value>
        public decimal RetiredItemID
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the component codes.
        /// </summary>
        /// <value>The component codes.</value>
        public List<string> ComponentCodes
        {
            get;
            set;
        }

        public bool IsSourceColumnVisible
        {
            get;
            private set;
        }

        public bool IsBestPriceColumnVisible
        {
            get;
            private set;
        }

        /// <summary>
        /// Each predicate receives the selected rows; this class itself calls only
        /// ShouldCompareFeaturesMenuOptionBeEnabled, in ShowCompareFeaturesLink.
        /// </summary>
        public Func<List<SmartListRow>, bool> ShouldAddMenuOptionBeEnabled { get; set; }
        public Func<List<SmartListRow>, bool> ShouldReplaceMenuOptionBeEnabled { get; set; }
        public Func<List<SmartListRow>, bool> ShouldVerifyPriceMenuOptionBeEnabled { get; set; }
        public Func<List<SmartListRow>, bool> ShouldCompareFeaturesMenuOptionBeEnabled { get; set; }
        public Func<List<SmartListRow>, bool> ShouldShowAllMatchingVendorItemsMenuOptionBeEnabled { get; set; }

        /// <summary>
        /// Gets a value indicating whether [show compare features].
        /// </summary>
        /// <value>
        /// <c>true</c> if [show compare features]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowCompareFeaturesLink
        {
            get
            {
                // This is false with no predicate or an empty selection, so the predicate is never
                // called with an empty list; otherwise it gets a new list of the selected rows.
                return ShouldCompareFeaturesMenuOptionBeEnabled != null && SelectedRows.Count > 0 &&
                    ShouldCompareFeaturesMenuOptionBeEnabled(SelectedRows.Cast<SmartListRow>().ToList());
            }
        }

        public bool IsPrintEnabled
        {
            get
            {
                return true;
            }
        }

        public bool ExcelExists
        {
            get
            {
                // Reads ExcelUtils.ExcelExists on every access; no change notification is raised
                // for it.
                return ExcelUtils.ExcelExists;
            }
        }

        #region Command Properties
        public ICommand AddItemCommand { get; private set; }

        public ICommand ReplaceItemCommand { get; private set; }

        public ICommand VerifyPriceCommand { get; private set; }

        public ICommand ShowMatchingCommand { get; private set; }

        public ICommand CompareFeaturesCommand { get; private set; }

        public ICommand ItemInfoCommand { get; private set; }

        public RelayCommand<ContentsSearchResultRow> VendorLinkCommand { get; private set; }
        #endregion

        #region Navigation Action Properties
        public Action<string> ShowWebBrowser { get; set; }

        public Action<string, int> AttachNoteToItem { get; set; }


        public event Action<string> SetVerifyPriceNote;

        public event Action AfterSetVerifyPrice;

        public Action<VendorItemSelectionViewModel> ShowMatchingVendorItems { get; set; }

        public Action ModeSet { get; set; }
        #endregion

        #region Implementation Action Properties
        /// <summary>
        /// These are public fields rather than properties; OnShowMatching copies them into the
        /// nested view model it builds.
        /// </summary>
        public Action<List<SearchResultItem>> SubmitItemsToEntry;

        public Action<SearchResultItem> SubmitItemForReplacment;

        public Action<List<SearchResultItem>> CompareItemsAction;

        public Action<ItemDefGraphicFormPresenter> DisplayItemInformation;

        public Action<SearchResultItem> DefaultSearchResultAction;

        public RelayCommand CompareItemsCommand { get; private set; }

        #endregion Implementation Command Properties
        #region Set Results Rows for ViewModel

        /// <summary>
        /// A null sequence leaves the current rows untouched rather than clearing them, and null
        /// items are skipped. The rows are built here on the calling thread and handed to SetRows,
        /// which applies them through the dispatcher.
        /// </summary>
        public void SetResultsRows(IEnumerable<SearchResultItem> results)
        {
            if (null != results)
            {
                List<ContentsSearchResultRow> rows = new List<ContentsSearchResultRow>();

                foreach (SearchResultItem item in results)
                {
                    if (null != item)
                    {
                        rows.Add(new ContentsSearchResultRow(item));
                    }
                }

                SetRows(rows);
            }
        }

        public void SetResultsRows([CanBeNull] WebItemResultSet webItems)
        {
            if (null == webItems)
            {
                return;
            }
            
            // Walks the result set with its GetFirst/GetNext cursor into a list, then reuses the
            // IEnumerable overload; an empty set gives an empty list, which clears the rows.
            SearchResultItems searchResultItems = webItems.Results;
            List<SearchResultItem> items = new List<SearchResultItem>(searchResultItems.Count);

            SearchResultItem item;
            if (searchResultItems.GetFirst(out item))
            {
                do
                {
                    items.Add(item);
                }
                while (searchResultItems.GetNext(ref item));
            }
            
            SetResultsRows(items);
        }

        /// <summary>
        /// Same cursor walk as the WebItemResultSet overload, but over a bare SearchResultItems;
        /// null leaves the rows as they are.
        /// </summary>
        public void SetResultsRows([CanBeNull] SearchResultItems searchResultItems)
        {
            if (null == searchResultItems)
            {
                return;
            }

            List<SearchResultItem> items = new List<SearchResultItem>(searchResultItems.Count);
            
            SearchResultItem item;
            if (searchResultItems.GetFirst(out item))
            {
                do
                {
                    items.Add(item);
                }
                while (searchResultItems.GetNext(ref item));
            }

            SetResultsRows(items);
        }

        /// <summary>
        /// Unwraps rows back to their SearchResultItem in the same order; null rows give an empty
        /// list.
        /// </summary>
        List<SearchResultItem> ContentsRowsToSearchResultItems(IEnumerable<ContentsSearchResultRow> rows)
        {
            List<SearchResultItem> resultList = new List<SearchResultItem>();
            if (null != rows)
            {
                foreach (var row in rows)
                {
                    resultList.Add(row.SearchResultItem);
                }
            }
            return resultList;
        }

        #endregion Set Search Results

        /// <summary>
        /// Uses DefaultSearchResultAction when it is assigned, otherwise falls back to adding the
        /// single item to the estimate.
        /// </summary>
        public void OnDefaultSearchresultAction([NotNull] SearchResultItem item)
        {
            Action<SearchResultItem> action = DefaultSearchResultAction;
            if (null != action)
            {
                action(item);
            }
            else
            {
                OnAddSearchResultToEstimate(item);
            }

        }

        public void OnAddSearchResultToEstimate(SearchResultItem item)
        {
            // Wraps the single item in a one-element list for the list overload.
            OnAddSearchResultToEstimate(new List<SearchResultItem>() { item });
        }

        public void OnAddSearchResultToEstimate(List<SearchResultItem> items)
        {
            Action<List<SearchResultItem>> action = SubmitItemsToEntry;
            // Nothing is sent when SubmitItemsToEntry is unassigned or the list is null or empty.
            if (null != action && null != items && items.Count > 0)
            {
                SysAction.RunAction(action, items);
            }

        }

        /// <summary>
        /// Starts searches for one kind of filter per call: RetiredItemID takes precedence, then
        /// Type and Brand together, then ComponentCodes. The guard returns early only when no
        /// retired ID is set, Type or Brand is unset, and ComponentCodes is null. For example, Type
        /// 5 with Brand -1 and no codes returns, while the same values with codes search by code.
        /// An empty code list starts no searches and leaves the rows as they are.
        /// </summary>
        public void LoadData()
        {
            if (RetiredItemID < 0 &&
                (Type < 0 || Brand < 0))
            {
                if (ComponentCodes == null) 
                {
                    return;
                }
            }

            // This is used for adding from the Full Specs Window.
            if (!GlobalXCMILSearch.IsInitialized)
            {
                // Initializes the shared search once with the estimate's Xm8State before the
                // searches below use GlobalXCMILSearch.MILSearch.
                GlobalXCMILSearch.Initialize(EDPL.ED.Xm8State);
            }

            if (RetiredItemID >= 0)
            {
                // Results arrive later through the SetResultsRows callback, not before this method
                // returns.
                GlobalXCMILSearch.MILSearch.GetReplacementItemsAsync(RetiredItemID, "*", EDPL.ED.Info.ProfileCode, SetResultsRows);
            }
            else if (Type >= 0 && Brand >= 0)
            {
                // Runs only when both Type and Brand are zero or greater.
                GlobalXCMILSearch.MILSearch.GetItemsByTypeAndBrandAsync(Type, Brand, "*", EDPL.ED.Info.ProfileCode, SetResultsRows);
            }
            else
            {
                // Each component code starts its own async search. Each callback adds its rows to
                // those already found, so the results of all codes stay shown.
                List<SearchResultItem> componentItems = new List<SearchResultItem>();
                foreach (string componentCode in ComponentCodes)
                {
                    GlobalXCMILSearch.MILSearch.GetItemsByComponentCodeAsync(componentCode, "*", EDPL.ED.Info.ProfileCode, results =>
                    {
                        if (null == results)
                        {
                            return;
                        }

                        // SetResultsRows enumerates componentItems while building rows. The lock
                        // keeps that enumeration and another callback's AddRange from overlapping
                        // if callbacks arrive on different threads. Each call replaces the shown
                        // rows with everything gathered so far.
                        lock (componentItems)
                        {
                            componentItems.AddRange(results);
                            SetResultsRows(componentItems);
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Unhooks the selection handler added in the constructor before the base cleanup runs.
        /// </summary>
        public override void CleanUp()
        {
            SelectedRows.CollectionChanged -= SelectedRows_CollectionChanged;
            base.CleanUp();
        }

        // the following is the CanExecute/Execute logic that all derived view models will give the buttons 

        void SetUpCommandMethods()
        {
            AddItemCommand = new RelayCommand(OnAddItem);
            ReplaceItemCommand = new RelayCommand(OnReplaceItem);
            VerifyPriceCommand = new RelayCommand(OnVerifyPrice);
            ShowMatchingCommand = new RelayCommand(OnShowMatching);
            CompareFeaturesCommand = new RelayCommand(OnCompareFeatures);
            ItemInfoCommand = new RelayCommand(OnItemInfo);
            VendorLinkCommand = new RelayCommand<ContentsSearchResultRow>(VendorLinkCommandHandler);
            // Both this command and CompareFeaturesCommand run OnCompareFeatures.
            CompareItemsCommand = new RelayCommand(OnCompareFeatures);
        }

        // the following is the default functionality for mouse click behavior

        void OnAddItem()
        {
            if (SelectedRows.Count > 0)
            {
                // Sends the item of every selected row, in selection order, as one list.
                OnAddSearchResultToEstimate(ContentsRowsToSearchResultItems(SelectedRows));
            }
        }

        void OnReplaceItem()
        {
            Action<SearchResultItem> action = SubmitItemForReplacment;
            if (null != action && SelectedRows.Count > 0)
            {
                // Only the first selected row is submitted, even when several are selected.
                SysAction.RunAction(action, SelectedRows[0].SearchResultItem);
            }
        }

        /// <summary>
        /// Raises SetVerifyPriceNote once per selected row that has an item, then raises
        /// AfterSetVerifyPrice once, even when nothing was selected.
        /// </summary>
        void OnVerifyPrice()
        {
            foreach (var row in SelectedRows)
            {
                if (row != null)
                {
                    var item = row.SearchResultItem;
                    if (item != null)
                    {
                        string model = item.Model;
                        string description = item.Description;
                        double price = item.Price;
                        string vendor = item.Vendor;
                        XWDateTime priceDateXWD = item.PriceDate;
                        string resultText = string.Empty;
                        // A missing price date becomes an empty string in the note.
                        string priceDate = priceDateXWD != null ? priceDateXWD.ToShortDateString() : string.Empty;
                        description = description.Trim();
                        model = model.Trim();
                        vendor = vendor.Trim();
                        // Uses currency format with two decimals in the current culture, so 1234.5
                        // becomes "$1,234.50" under en-US.
                        string priceStr = price.ToString("c2");

                        // The template depends on which trimmed fields are empty. All three
                        // present uses the five-argument note, and an empty model drops the model.
                        // Otherwise an empty vendor puts the model in the vendor slot. If only the
                        // description is empty, no branch matches and resultText stays empty.
                        if (!string.IsNullOrEmpty(description) && !string.IsNullOrEmpty(model) && !string.IsNullOrEmpty(vendor))
                        {
                            resultText = RS.VERIFY_PRICE_NOTE(description, model, vendor, priceStr, priceDate);
                        }
                        else if (string.IsNullOrEmpty(model))
                        {
                            resultText = RS.VERIFY_PRICE_NOTE_FOUR_ARG(description, vendor, priceStr, priceDate);
                        }
                        else if (string.IsNullOrEmpty(vendor))
                        {
                            resultText = RS.VERIFY_PRICE_NOTE_FOUR_ARG(description, model, priceStr, priceDate);
                        }
                        // The note is raised even when resultText is empty.
                        SysAction.RunAction(SetVerifyPriceNote, resultText);
                    }
                }
            }
            SysAction.RunAction(AfterSetVerifyPrice);
        }

        void OnShowMatching()
        {
            // Only the first selected row is used.
            ContentsSearchResultRow row = SelectedRows.FirstOrDefault();
            if (null != row && null != row.SearchResultItem)
            {
                Action<VendorItemSelectionViewModel> action = ShowMatchingVendorItems;
                if (null != action)
                {
                    VendorItemSelectionModel model = new VendorItemSelectionModel(EDPL);

                    // Builds a nested vendor item search for this item's ID and component code,
                    // passing the same "*" argument as the searches in LoadData.
                    var vendorItemSelectionViewModel = new VendorItemSelectionViewModel(model, row.SearchResultItem.ItemID, "*", row.SearchResultItem.ComponentCode, Dispatcher);
                    // The nested list gets this instance's delegates, so actions taken there reach
                    // the same handlers as actions taken here.
                    vendorItemSelectionViewModel.ContentsViewModel.ShowWebBrowser = ShowWebBrowser;
                    vendorItemSelectionViewModel.ContentsViewModel.AttachNoteToItem = AttachNoteToItem;
                    vendorItemSelectionViewModel.ContentsViewModel.SubmitItemsToEntry = SubmitItemsToEntry;
                    vendorItemSelectionViewModel.ContentsViewModel.SubmitItemForReplacment = SubmitItemForReplacment;
                    vendorItemSelectionViewModel.ContentsViewModel.CompareItemsAction = CompareItemsAction;
                    vendorItemSelectionViewModel.ContentsViewModel.DisplayItemInformation = DisplayItemInformation;
                    // Items chosen in the nested view go through OnDefaultSearchresultAction. This
                    // instance's DefaultSearchResultAction, or its add-to-estimate fallback, then
                    // handles them.
                    vendorItemSelectionViewModel.ProcessSearchResult = OnDefaultSearchresultAction;

                    SysAction.RunAction(action, vendorItemSelectionViewModel);
                }
            }
        }

        void OnCompareFeatures()
        {
            Action<List<SearchResultItem>> action = CompareItemsAction;
            if (null != action && SelectedRows.Count > 0)
            {
                SysAction.RunAction(action, ContentsRowsToSearchResultItems(SelectedRows));
            }
        }

        void OnItemInfo()
        {
            // Uses CurrentItem, not the selection, so the info shown is for the focused row.
            ContentsSearchResultRow row = CurrentItem;
            if (null != row && null != row.SearchResultItem)
            {
                // The transfer document and presenter are built even when DisplayItemInformation
                // is unassigned, in which case they are discarded.
                TransferItemDoc transferItem = TransferItemDoc.Create();
                transferItem.GetFromSearchResultItem(EDPL.ED.Xm8State, EDPL.ED, 0, row.SearchResultItem);
                ItemDefGraphicFormModel model = new ItemDefGraphicFormModel(EDPL.ED.Xm8State, EDPL, transferItem);
                var presenter = new ItemDefGraphicFormPresenter(model);

                Action<ItemDefGraphicFormPresenter> action = DisplayItemInformation;
                if (null != action)
                {
                    SysAction.RunAction(action, presenter);
                }
            }
        }

        void VendorLinkCommandHandler(ContentsSearchResultRow row)
        {
            // The row comes from the command parameter, not from the selection.
            SysAction.RunAction(ShowWebBrowser, row.VendorLink);
        }

        void SelectedRows_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The string must match the property name for the bound view to refresh.
            OnChange("ShowCompareFeaturesLink");
        }

        /// <summary>
        /// A row matches when the search text occurs, ignoring case, in its Description, Vendor or
        /// Brand. It also matches when the text parses as a number inside its PriceRange, with both
        /// ends included. For example, "250" matches a row priced 200 to 300, and also a row whose
        /// description contains "250". A row that is not a ContentsSearchResultRow never matches.
        /// </summary>
        protected override bool RowMatchEvaluator(string searchString, object row)
        {
            ContentsSearchResultRow cgRow = row as ContentsSearchResultRow;

            // numeric search
            double searchValue = 0;
            // Parsing follows the current culture's number format.
            bool isNumericSearch = double.TryParse(searchString, out searchValue);

            if (null != cgRow)
            {
                if (StringHasMatch(searchString, cgRow.Description) ||
                    StringHasMatch(searchString, cgRow.Vendor) ||
                    StringHasMatch(searchString, cgRow.Brand) ||
                    (isNumericSearch && searchValue <= cgRow.PriceRange.High && searchValue >= cgRow.PriceRange.Low))
                {
                    return true;
                }
            }
            return false;

        }

        /// <summary>
        /// A null field never matches.
        /// </summary>
        bool StringHasMatch([NotNull] string searchString, [CanBeNull] string stringToCompare)
        {
            //Don't use location comparison, the characters should match as they are entered in a find window.
            return stringToCompare != null && stringToCompare.IndexOf(searchString, StringComparison.CurrentCultureIgnoreCase) != -1;
        }

        /// <summary>
        /// The four mode setters differ only in the flags. Default shows source and best price,
        /// XactContentsCombinedResults shows only source, WebItemResults shows neither, and
        /// MILResults shows only best price. The flags raise no property change, so ModeSet is the
        /// only signal to the view. Passing false for updateRows leaves the tooltip flags of
        /// existing rows unchanged.
        /// </summary>
        public void SetModeDefault(bool updateRows = true)
        {
            IsSourceColumnVisible = true;
            IsBestPriceColumnVisible = true;

            if (updateRows)
            {
                UpdateSmartListRows();
            }

            RunAction(ModeSet);
        }

        public void SetModeXactContentsCombinedResults(bool updateRows = true)
        {
            IsSourceColumnVisible = true;
            IsBestPriceColumnVisible = false;

            if (updateRows)
            {
                UpdateSmartListRows();
            }

            RunAction(ModeSet);
        }

        public void SetModeWebItemResults(bool updateRows = true)
        {
            IsSourceColumnVisible = false;
            IsBestPriceColumnVisible = false;

            if (updateRows)
            {
                UpdateSmartListRows();
            }

            RunAction(ModeSet);
        }

        public void SetModeMILResults(bool updateRows = true)
        {
            IsSourceColumnVisible = false;
            IsBestPriceColumnVisible = true;

            if (updateRows)
            {
                UpdateSmartListRows();
            }

            RunAction(ModeSet);
        }

        /// <summary>
        /// Copies the current flags onto the rows already in Rows; rows set afterwards are not
        /// touched by this pass.
        /// </summary>
        private void UpdateSmartListRows()
        {
            bool sourceVisible = IsSourceColumnVisible;
            bool bestPriceVisible = IsBestPriceColumnVisible;

            foreach (ContentsSearchResultRow row in Rows)
            {
                row.SourceToolTipIsVisible = sourceVisible;
                row.IsBestPriceToolTipIsVisible = bestPriceVisible;
            }
        }
    }
}
