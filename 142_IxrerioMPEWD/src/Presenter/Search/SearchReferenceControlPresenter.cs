/*
 * Drives a reference search dialog in which the user points at a reference image, picks a region
 * and inserts matching price list or MIL items into the estimate. Mouse moves hit-test the image's
 * hot spots and show a tooltip. A click fills a tree of header docs for that hot spot. Picking a
 * node fills the price list grid, and picking a price list row fills the MIL grid for a component
 * taken from that item's activity. Which grid was last pressed is kept in _selectedFromMIL, and
 * Insert uses it to choose between adding price list items directly or handing MIL items to the
 * AddMILItemsFromSearch delegate. Closing the dialog unhooks the grid and dialog events.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Core.Busi;
using Core.Busi.XactNet;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Data.PLDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Model.Search;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Model.XactContents.Messages;
using Ixrerio.MP.EWD.ViewModel.Search;

namespace Ixrerio.MP.EWD.Presenter.Search
{
    /// <summary>
    /// Holds little state of its own: most properties read or write SearchReferenceControlModel and
    /// then raise a change notification by name, so the bound view refreshes.
    /// </summary>
    public class SearchReferenceControlPresenter : PresenterDialog<SearchReferenceControlModel>
    {
        // Locals
        const string INFO_CONTEXT_MENU_CONTROLLER_NAME = "Info";
        /// <summary>
        /// Taken from model.EDPL.Translator in the constructor and used by the insert path to turn
        /// a row's display code into an item code before the price list lookup.
        /// </summary>
        private Ixrerio.Interface.ITables.Translator _translator;
        /// <summary>
        /// Created again on each Insert and kept in a field so that CleanupEvents can detach its
        /// ShowDuplicateChecker handler.
        /// </summary>
        private LineItemData _lineItemData;
        private DuplicateItemDialog _duplicateItemDialog;
        /// <summary>
        /// Set true by a mouse-down on the MIL grid and false by one on the price list grid. It
        /// starts false, so Insert takes the price list path until a MIL row is pressed.
        /// </summary>
        private bool _selectedFromMIL;

        // Properties
        public bool IsStructuralVisible => !_model.EDPL.ED.Xm8State.IsXactContentsOnline;
        public bool IsContentsVisible => _model.EDPL.ED.PurchasedXactContents;

        public string StructuralLabel => RS.STRUCTURAL;
        public string ContentsLabel => RS.CONTENTS;

        /// <summary>
        /// Needs both a view for that mode and the model's enabled flag, so a mode without a view
        /// stays disabled even if its flag is set.
        /// </summary>
        public bool IsStructuralEnabled => _model.HasStructuralView && _model.IsStructuralEnabled;
        public bool IsContentsEnabled => _model.HasContentsView && _model.IsContentsEnabled;
        
        public ICommand SwitchToStructural { get; private set; }
        public ICommand SwitchToContents { get; private set; }


        public IHImageDoc ImageDoc =>_model.ImageDoc;
        public byte[] Image => _model.Image;

        // HotSpot
        private const string PROPERTY_NAME_TOOL_TIP_TEXT = "ToolTipText";
        /// <summary>
        /// The setter also announces IsToolTipVisible, because that read-only property reads the
        /// model and has no setter of its own to raise the change.
        /// </summary>
        public string ToolTipText
        {
            get => _model.ToolTipText;
            set
            {
                _model.ToolTipText = value;
                OnChange(PROPERTY_NAME_TOOL_TIP_TEXT);
                OnChange(PROPERTY_NAME_IS_TOOL_TIP_VISIBLE);
            }
        }

        private const string PROPERTY_NAME_IS_TOOL_TIP_VISIBLE = "IsToolTipVisible";
        public bool IsToolTipVisible => _model.IsToolTipVisible;

        private const string PROPERTY_NAME_HOT_SPOT = "HotSpot";
        /// <summary>
        /// Rectangle of the hot spot under the pointer, or an empty Rect when the pointer is over
        /// none; FindHotSpot sets it together with HotSpotDoc.
        /// </summary>
        public Rect HotSpot
        {
            get => _model.HotSpot;
            set
            {
                _model.HotSpot = value;
                OnChange(PROPERTY_NAME_HOT_SPOT);
            }
        }

        private const string PROPERTY_NAME_HOT_SPOT_DOC = "HotSpotDoc";
        public IHHotSpotDoc HotSpotDoc
        {
            get => _model.HotSpotDoc;
            set
            {
                _model.HotSpotDoc = value;
                OnChange(PROPERTY_NAME_HOT_SPOT_DOC);
            }
        }

        private const string PROPERTY_NAME_IS_HOT_SPOT_VISIBLE = "IsHotSpotVisible";
        /// <summary>
        /// Controls the hot spot highlight. It is set on mouse-down only when a hot spot is under
        /// the pointer, and cleared on every mouse-up.
        /// </summary>
        public bool IsHotSpotVisible
        {
            get => _model.IsHotSpotVisible;
            set
            {
                _model.IsHotSpotVisible = value;
                OnChange(PROPERTY_NAME_IS_HOT_SPOT_VISIBLE);
            }
        }

        // Compact Mode
        public bool IsCompactMode
        {
            get => _model.IsCompactMode;
            // Raises CompactModeChanged instead of a property notification, so whatever listens to
            // that event must react to the change in layout.
            set
            {
                _model.IsCompactMode = value;
                OnCompactModeChanged();
            }
        }
        public event Action CompactModeChanged;

        // Tree View
        public ObservableCollection<SearchReferenceTreeViewNode> TreeViewNodes => _model.TreeViewNodes;

        public SearchReferenceTreeViewNode SelectedTreeViewNode
        {
            get => _model.SelectedTreeViewNode;
            // Stores the node, announces it, then fills the price list grid from the node's
            // HeaderDoc. A null value, such as when the tree is cleared, leaves the grid as it
            // was.
            set
            {
                _model.SelectedTreeViewNode = value;
                OnChange(PROPERTY_NAME_SELECTED_TREE_VIEW_NODE);
                if (value != null)
                {
                    PopulateResultsSmartList(value.HeaderDoc);
                }
            }
        }

        private const string PROPERTY_NAME_SELECTED_TREE_VIEW_NODE = "SelectedTreeViewNode";

        // Results
        public PriceListSearchResultsViewModel PriceListSearchResultsViewModel { get; private set; }
        public ReferenceSearchMILResultsViewModel MILResultsViewModel { get; private set; }
        public Action<IEnumerable<PriceListSearchResultRow>> SelectionChanged;
        /// <summary>
        /// Invoked through SysAction.RunAction whenever a price list row gets a left mouse-down.
        /// </summary>
        public Action<PriceListSearchResultRow> ItemClicked;

        //Busy Indicator
        private const string PROPERTY_NAME_IS_BUSY = "IsBusy";

        public bool IsBusy
        {
            get => _model.IsBusy;
            set
            {
                _model.IsBusy = value;
                OnChange(PROPERTY_NAME_IS_BUSY);
            }
        }

        /// <summary>
        /// The setter is private and called only from ShowHideMatchingVendorItems. It announces
        /// ShowMatchingVendorItems because that property is computed from this flag.
        /// </summary>
        public bool IsMatchingVendorItemsHidden
        {
            get => _model.IsMatchingVendorItemsHidden;
            private set
            {
                _model.IsMatchingVendorItemsHidden = value;
                OnChange(nameof(ShowMatchingVendorItems));
            }
        }

        public bool IsContents => _model.IsContents;


        /// <summary>
        /// True only in contents mode with the matching rows not hidden; for example, IsContents
        /// true and hidden false gives true, and hidden true gives false.
        /// </summary>
        public bool ShowMatchingVendorItems => IsContents && !IsMatchingVendorItemsHidden;



        public string WindowTitle
        {
            get
            {
                // The model's translated reference name is formatted into the localized title
                // string.
                return RS.REFERENCE_SEARCH_FOR(_model.TranslatedReferenceName);
            }
        }

        // Commands
        public ICommand ToggleCompactModeCommand { get; private set; }
        public ICommand InsertCommand { get; private set; }
        public ICommand CloseCommand { get; private set; }

        #region Constructor and SetUp
        /// <summary>
        /// Both grid view models are built and wired here with the same dispatcher before the
        /// commands exist. The data itself is not loaded until Initialized runs.
        /// </summary>
        public SearchReferenceControlPresenter(SearchReferenceControlModel model, Dispatcher dispatcher) : base(model)
        {


            SetUpItemResultsSmartListPresenter(dispatcher);
            SetUpMILResultsSmartListViewModel(dispatcher);

            this.ToggleCompactModeCommand = new RelayCommand(this.OnToggleCompactModeCommand);
            this.InsertCommand = new RelayCommand(this.OnInsertCommand);
            this.CloseCommand = new RelayCommand(this.OnCloseCommand);
            SwitchToStructural = new RelayCommand(SwitchToStructuralView);
            SwitchToContents = new RelayCommand(SwitchToContentsView);
            _translator = model.EDPL.Translator;

        }
        #endregion

        private void SwitchToStructuralView()
        {
            // The model changes mode first, so the image properties announced below already refer
            // to the new view. Both grids are cleared because their rows belong to the previous
            // view.
            _model.SwitchToStructuralView();
            PriceListSearchResultsViewModel.ClearRows();
            MILResultsViewModel.ClearRows();
            // Called with an empty component code to refresh the MIL grid against the new mode.
            PopulateMILResultsSmartListData(string.Empty);

            OnChange(() => ImageDoc);
            OnChange(() => Image);
            OnChange(() => IsStructuralEnabled);
            OnChange(() => IsContentsEnabled);
        }
        private void SwitchToContentsView()
        {
            // Mirror of SwitchToStructuralView for contents mode: switch the model, clear both
            // grids, refresh the MIL grid with an empty code, then announce the image and enabled
            // flags.
            _model.SwitchToContentsView();
            PriceListSearchResultsViewModel.ClearRows();
            MILResultsViewModel.ClearRows();
            PopulateMILResultsSmartListData(string.Empty);

            OnChange(() => ImageDoc);
            OnChange(() => Image);
            OnChange(() => IsStructuralEnabled);
            OnChange(() => IsContentsEnabled);
        }

        public IXm8State XM8State => this._model.EDPL.ED.Xm8State;

        private void OnCompactModeChanged()
        {
            CompactModeChanged?.Invoke();
        }

        #region Search Actions
        private void OnToggleCompactModeCommand()
        {
            ToggleCompactMode();
        }

        /// <summary>
        /// Both double-click overloads ignore the row passed in. Insert works from the grids'
        /// current selections and from _selectedFromMIL.
        /// </summary>
        private void OnDoubleClickCommand(ReferenceSearchMILResultRow row)
        {
            this.OnInsertCommand();
        }

        private void OnDoubleClickCommand(PriceListSearchResultRow row)
        {
            this.OnInsertCommand();
        }

        /// <summary>
        /// Adds the selected rows of whichever grid was pressed last. A new LineItemData is hooked
        /// to the duplicate checker before any item is accepted, so duplicate prompts raised during
        /// acceptance reach this presenter.
        /// </summary>
        private void OnInsertCommand()
        {


            _lineItemData = new LineItemData(_model.EDPL);
            _lineItemData.ShowDuplicateChecker += OnShowDuplicateChecker;

            var groupMarks = this._model.EDPL.ED.EstItemsGroupMarks;


            if (!_selectedFromMIL)
            {
                var codesAdded = new List<int>();

                // Searching in price list
                foreach (var item in PriceListSearchResultsViewModel.SelectedRows)
                {
                    int location;
                    // For each row, the location of the last item in the first group mark is
                    // looked up and an empty transfer item is inserted there. That item is then
                    // filled from the price list and accepted, so every pass appends after the
                    // item added by the previous one.
                    this._model.EDPL.ED.GetLastItemInGrp(groupMarks[0], out location);
                    _lineItemData.InsertItem(groupMarks, location, TransferItemDoc.Create());
                    // The grid shows display codes, which must be translated into item codes
                    // before the price list lookup.
                    var itemCode = this._translator.ItemCodeFromDisplay(item.DisplayCode);
                    var doc = this._model.EDPL.PL.GetItem(itemCode);
                    var transferItem = _lineItemData.TransferItem;
                    transferItem.GetFromPLAsUsedInEstimate(
                        this._model.EDPL.ED.Xm8State, this._model.EDPL.ED, this._model.EDPL.PL, 
                        this._model.EDPL.ED.EstItemsGroupMarks[0], doc,  this._model.EDPL.GetDefaultActivity(doc),
                        ItemFlags.IF_PlEntry | ItemFlags.IF_PlDlg | ItemFlags.IF_CompInit | ItemFlags.IF_SkipCorrel | ItemFlags.IF_BrowseUsed);
                    _lineItemData.GroupMarks = groupMarks;
                    _lineItemData.AcceptItemUsingUIExchange(true);
                    codesAdded.Add(transferItem.RefItemID);
                }
                // One refresh message is sent after the loop with every RefItemID added. It is
                // still sent, with an empty list, when no rows are selected.
                EstimateMessenger.GetMessenger(_model.EDPL.ED).Send(new XCRefreshMessage(true, codesAdded));
            }
            else
            {
                // Searching in MIL
                var foundModel =
                    MILResultsViewModel.SelectedRows.Select(item => item.SearchResultItem).ToList();
                // MIL items are not inserted here. The selected SearchResultItems are passed to
                // the AddMILItemsFromSearch delegate, with null as its second argument.
                SysAction.RunAction(this.AddMILItemsFromSearch, foundModel, null);
            }            
        }

        private void OnShowDuplicateChecker(EDPL edpl, EDPL.DuplicateCheckObject duplicateObj,
            EDPL.DuplicateCheck duplicateCheck)
        {
            // A new dialog is made for each duplicate check. Its PL ask-user request is forwarded
            // to ShowPlAskUserAction, using the subscribers that event has at this moment.
            _duplicateItemDialog = new DuplicateItemDialog();
            _duplicateItemDialog.ShowPLAskUserView += ShowPlAskUserAction;
            _duplicateItemDialog.OpenPLAskUserView(edpl, duplicateObj, duplicateCheck);
        }

        public event Action<PLAskUserPresenter> ShowPlAskUserAction;
        private void OnCloseCommand()
        {
            this.Cancel();
        }

        public event Action<EstimateItemInfoDialogPresenter> OpenItemInfo;

        private void OnInfoCommand()
        {
            // Only the first selected row is used, and its Code is passed to GetItem as it is.
            // With no selection, the info dialog gets an empty TransferItemDoc.
            var coll = PriceListSearchResultsViewModel.SelectedRows;

            var openInfoDoc = TransferItemDoc.Create();

            if (coll != null && coll.Count > 0)
            {
                var itemDoc= _model.EDPL.PL.GetItem(coll[0].Code);
                // Same group mark, default activity and flags as the insert path, so the info
                // dialog shows the item as it would be added to the estimate.
                openInfoDoc.GetFromPLAsUsedInEstimate(
                    this._model.EDPL.ED.Xm8State, this._model.EDPL.ED, this._model.EDPL.PL, 
                    this._model.EDPL.ED.EstItemsGroupMarks[0], itemDoc, this._model.EDPL.GetDefaultActivity(itemDoc),
                    ItemFlags.IF_PlEntry | ItemFlags.IF_PlDlg | ItemFlags.IF_CompInit | ItemFlags.IF_SkipCorrel | ItemFlags.IF_BrowseUsed);
            }
            
            var model = new EstimateItemInfoDialogModel(openInfoDoc, _model.EDPL);

            var presenter = new EstimateItemInfoDialogPresenter(model);

            // The presenter is handed to OpenItemInfo subscribers through SysAction.RunAction;
            // this class does not show the dialog itself.
            SysAction.RunAction(this.OpenItemInfo, presenter);
        }
        #endregion

        #region Load Data

        public override void Initialized()
        {
            this.LoadData();
        }

        private void SetUpItemResultsSmartListPresenter(Dispatcher dispatcher)
        {
            // The price list grid shows only the Info context menu, and Info requests are routed
            // to OnInfoCommand.
            this.PriceListSearchResultsViewModel = new PriceListSearchResultsViewModel(dispatcher, true,
                this._model.SketchMode, this._model.EDPL);
            this.PriceListSearchResultsViewModel.ShowMatchingVendorItems += this.ShowHideMatchingVendorItems;
            // Selection changes refresh the MIL grid, mouse-downs mark the price list as the
            // insert source, and double-clicks insert.
            this.PriceListSearchResultsViewModel.SelectedRows.CollectionChanged += this.ItemResultsOnSelectionChanged;
            this.PriceListSearchResultsViewModel.RowMouseLeftButtonDown += this.ItemResultsOnMouseDown;
            this.PriceListSearchResultsViewModel.RowDoubleClicked += this.OnDoubleClickCommand;
            this.PriceListSearchResultsViewModel.ShowOnlyInfoMenu = true;
            this.PriceListSearchResultsViewModel.ShowInfo += this.OnInfoCommand;
        }

        private void SetUpMILResultsSmartListViewModel(Dispatcher dispatcher)
        {
            // The MIL grid is wired only for mouse-down, which marks MIL as the insert source, and
            // for double-click, which inserts.
            this.MILResultsViewModel = new ReferenceSearchMILResultsViewModel(dispatcher);
            this.MILResultsViewModel.RowMouseLeftButtonDown += this.MILResultsOnMouseDown;
            this.MILResultsViewModel.RowDoubleClicked += this.OnDoubleClickCommand;
        }

        private void LoadData()
        {
            // Busy is shown until the model's callback runs. The callback then announces an empty
            // property name, which WPF bindings treat as every property changed, and only after
            // that clears busy.
            IsBusy = true;
            _model.LoadData(() =>
            {
                OnChange("");
                IsBusy = false;                
            });
        }

        #endregion

        public void CleanupEvents()
        {
            // Null checks let CleanupEvents run even when setup did not finish, or when Insert or
            // the duplicate dialog never ran.
            if (PriceListSearchResultsViewModel != null)
            {
                PriceListSearchResultsViewModel.SelectedRows.CollectionChanged -=
                    this.ItemResultsOnSelectionChanged;
                PriceListSearchResultsViewModel.RowMouseLeftButtonDown -= this.ItemResultsOnMouseDown;
                PriceListSearchResultsViewModel.RowDoubleClicked -= this.OnDoubleClickCommand;
            }

            if (this.MILResultsViewModel != null)
            {
                this.MILResultsViewModel.RowMouseLeftButtonDown -= this.MILResultsOnMouseDown;
                this.MILResultsViewModel.RowDoubleClicked -= this.OnDoubleClickCommand;
            }

            if (_lineItemData != null)
            {
                _lineItemData.ShowDuplicateChecker -= OnShowDuplicateChecker;
            }

            if (_duplicateItemDialog != null)
            {
                _duplicateItemDialog.ShowPLAskUserView -= ShowPlAskUserAction;
            }
        }

        public void OnMouseLeftButtonDown()
        {
            // In full mode the highlight is shown only when the last mouse move found a hot spot.
            // In compact mode a press shows nothing.
            if (!this.IsCompactMode)
            {
                this.IsHotSpotVisible = HotSpotDoc != null;
            }
        }

        public void OnMouseLeftButtonUp()
        {
            // The highlight is always hidden on release. In full mode the release loads the hot
            // spot's tree, and in compact mode any click just expands the view again.
            this.IsHotSpotVisible = false;
            if (!this.IsCompactMode)
            {
                this.LoadDataFromHotSpot();
            }
            else
            {
                this.ToggleCompactMode();
            }
        }

        public void OnMouseMove(Point position)
        {
            // Stays null in compact mode, or when the pointer is over no hot spot or the hot spot
            // names no header doc, so the tooltip is cleared.
            string newText = null;
            if (!IsCompactMode)
            {
                this.FindHotSpot(position);
                var hotSpotDoc = this.HotSpotDoc;
                if (hotSpotDoc != null)
                {
                    var childDocName = hotSpotDoc.AssociatedHeader;
                    // A hot spot refers to its header doc by name through AssociatedHeader, which
                    // is resolved against the model's main reference doc.
                    var childDoc = _model.MainReferenceDoc.FindChild(childDocName) as IHHeaderDoc;
                    if (childDoc != null)
                    {
                        newText = _model.EDPL.ED.Translator.ReferenceSearchDescToDisplay(childDoc.DisplayString);
                    }
                }
            }

            this.ToolTipText = newText;
        }

        #region Intenal Methods

        /// <summary>
        /// Walks the image doc's children in order and stops at the first hot spot whose rectangle
        /// contains the point, so the earlier child wins where hot spots overlap. For example, Left
        /// 10, Top 20, Width 50, Height 30 covers x from 10 to 60 and y from 20 to 50, so the point
        /// (30, 40) hits it.
        /// </summary>
        private void FindHotSpot(Point position)
        {
            var imageDoc = this.ImageDoc;
            IHHotSpotDoc hotSpot = null;
            var rect = default(Rect);
            var found = false;
            if (imageDoc.GetFirst(out var baseDoc))
            {
                do 
                {
                    hotSpot = baseDoc as IHHotSpotDoc;
                    if (hotSpot != null)
                    {
                        rect = new Rect(hotSpot.Left, hotSpot.Top, hotSpot.Width, hotSpot.Height);
                        if (rect.Contains(position))
                        {
                            found = true;
                            break;
                        }
                    }
                }
                while (imageDoc.GetNext(ref baseDoc));
            }

            // The found flag is needed because hotSpot may still hold the last hot spot tested
            // even when none matched.
            this.HotSpotDoc = found ? hotSpot : null;
            this.HotSpot = found ? rect : default(Rect);
        }

        private void LoadDataFromHotSpot()
        {
            var hotSpotDoc = this.HotSpotDoc;
            // Nothing is loaded without a hot spot under the pointer or without a price list on
            // the EDPL.
            if ((hotSpotDoc != null) && (_model.EDPL.PL != null))
            {
                this.FillTreeView(hotSpotDoc);
            }
        }

        /// <summary>
        /// If the named header doc is missing, the existing tree is left untouched. Otherwise the
        /// tree is rebuilt with one root per child header.
        /// </summary>
        private void FillTreeView([NotNull] IHHotSpotDoc hotSpotDoc)
        {
            var childDocName = hotSpotDoc.AssociatedHeader;
            var parentDoc = _model.MainReferenceDoc.FindChild(childDocName) as IHHeaderDoc;
            if (parentDoc == null)
            {
                return;
            }

            var treeViewNodes = this.TreeViewNodes;
            treeViewNodes.Clear();
            if (parentDoc.GetFirst(out var baseDoc))
            {
                do
                {
                    if (baseDoc is IHHeaderDoc)
                    {
                        treeViewNodes.Add(this.BuildSubTree((IHHeaderDoc)baseDoc));
                    }
                }
                while (parentDoc.GetNext(ref baseDoc));
            }

            // Selecting the first root fills the price list grid through the SelectedTreeViewNode
            // setter. A header with no child headers fills the grid from itself directly.
            if (treeViewNodes.Count > 0)
            {
                this.SelectedTreeViewNode = treeViewNodes[0];
            }
            else
            {
                this.PopulateResultsSmartList(parentDoc);
            }
        }

        /// <summary>
        /// Builds the subtree depth first by recursion. Node text goes through the translator, and
        /// children that are not header docs are skipped.
        /// </summary>
        [NotNull]
        private SearchReferenceTreeViewNode BuildSubTree([NotNull] IHHeaderDoc parentDoc)
        {
            var displayString = _model.EDPL.ED.Translator.ReferenceSearchDescToDisplay(parentDoc.DisplayString);
            var node = new SearchReferenceTreeViewNode(displayString, parentDoc);
            if (parentDoc.GetFirst(out var baseDoc))
            {
                var childNodes = node.Nodes;
                do
                {
                    if (baseDoc is IHHeaderDoc)
                    {
                        childNodes.Add(this.BuildSubTree((IHHeaderDoc)baseDoc));
                    }
                }
                while (parentDoc.GetNext(ref baseDoc));
            }

            return node;
        }

        private void PopulateResultsSmartList([NotNull] IHHeaderDoc parentDoc)
        {
            this.PopulateItemResultsSmartListData(parentDoc);
        }

        #endregion

        public void ToggleCompactMode()
        {
            this.IsCompactMode = !this.IsCompactMode;
        }

        public void Cancel()
        {
            this.Close(false);
        }

        /// <summary>
        /// DialogResult is set before the window closes, and events are unhooked first, so no
        /// handler fires on a closing dialog.
        /// </summary>
        private void Close(bool? dialogResult)
        {
            DialogResult = dialogResult;
            this.CleanupEvents();
            this.CloseWindow();
        }

        #region Private Methods

        public void PopulateItemResultsSmartListData([NotNull] IHHeaderDoc parentDoc)
        {
            // Hands SetRows a lazy sequence; the header walk and price list lookups run only as
            // SetRows enumerates it.
            this.PriceListSearchResultsViewModel.SetRows(this.GetItemResultsSmartListRows(parentDoc));
        }

        private void ShowHideMatchingVendorItems(string componentCode, bool hide)
        {
            // When the rows are hidden the MIL grid keeps its rows. When they are shown again it
            // is refreshed for the given component code.
            this.IsMatchingVendorItemsHidden = hide;

            if (!this.IsMatchingVendorItemsHidden)
            {
                this.PopulateMILResultsSmartListData(componentCode);
            }
        }

        private void ItemResultsOnSelectionChanged(object sender, EventArgs e)
        {
            if (!this.IsMatchingVendorItemsHidden)
            {
                // Only the first selected row drives the MIL grid. An empty selection, or hidden
                // matching rows, leaves the grid unchanged.
                var firstRow = this.PriceListSearchResultsViewModel.SelectedRows.FirstOrDefault();
                if (firstRow != null)
                {
                    this.PopulateMILResultsSmartListData(firstRow.Code);
                }
            }
        }

        private void ItemResultsOnMouseDown(PriceListSearchResultRow row)
        {
             // Marks the price list as the source for the next Insert before notifying ItemClicked
             // subscribers.
             this._selectedFromMIL = false;
            SysAction.RunAction(this.ItemClicked, row);
        }

        /// <summary>
        /// Marks the MIL grid as the source for the next Insert; no other action is taken on a MIL
        /// row press.
        /// </summary>
        private void MILResultsOnMouseDown(ReferenceSearchMILResultRow row)
        {
            this._selectedFromMIL = true;
        }

        /// <summary>
        /// Finds the first component of division "M" in the item's activity assemblies and lists
        /// vendor items for it; if no such component is found, the grid is cleared.
        /// </summary>
        private void PopulateMILResultsSmartListData(string componentCode)
        {
            // The global MIL search is initialized once with the estimate's Xm8State before its
            // first use.
            if(!GlobalXCMILSearch.IsInitialized) 
                GlobalXCMILSearch.Initialize(_model.EDPL.ED.Xm8State);
            string actDivCompCode = null;

            // The component code is split into category and selection parts, which are translated
            // below from display form. The category is translated first because the selection
            // translation takes the translated category.
            Item.ExtractCodePieces(componentCode, out var catCode, out var selCode);

            var pl = this._model.EDPL.PL;

            // If the translator is null, or the item cannot be read, no component code is found
            // and the MIL grid is cleared below.
            var translator = _model.EDPL.ED.Xm8State.Translator;

            if (translator != null)
            {
                catCode = translator.CatCodeFromDisplay(catCode);
                selCode = translator.SelCodeFromDisplay(catCode, selCode);

                // find first M division of activities
                var doc = TransferItemDoc.Create();

                // The status is checked instead of relying on an exception, so a code missing from
                // the price list just clears the grid.
                var status = doc.GetFromPriceList(pl, catCode, selCode, null,
                    ItemFlags.IF_NoThrow | ItemFlags.IF_PlReferenceSrchDlg | ItemFlags.IF_PlEntry,
                    _model.EDPL.ED.Prm.LaborEfficienciesTypeValue);

                if (status == ErrorStatus.Success)
                {
                    // find Act that matches given Act - (&) is used for cat/sel/no act
                    if (doc.ItemActivities.Get(doc.Act == "&" ? "+" : doc.Act, out var acts))
                    {
                        // look for the first M division
                        if (acts.ItemAssemblies.GetFirst(out var empties))
                        {
                            do
                            {
                                if (empties.Component.Div == "M")
                                {
                                    actDivCompCode = empties.Component.Code;
                                    break;
                                }
                            }
                            while (acts.ItemAssemblies.GetNext(ref empties));
                        }
                    }
                }
            }

            if (!string.IsNullOrEmpty(actDivCompCode))
            {
                // The lookup is asynchronous, and its callback replaces the MIL rows when the data
                // arrives. The estimate's profile code is passed with the component code.
                GlobalXCMILSearch.MILSearch
                    .GetItemsByComponentCodeAsync(actDivCompCode, "*", _model.EDPL.ED.Info.ProfileCode, data =>
                    {
                        this.MILResultsViewModel.SetRows(this.GetMILResultsRows(data));
                    });
            }
            else
            {
                this.MILResultsViewModel.ClearRows();
            }
        }

        /// <summary>
        /// Yields the rows of every descendant header first, depth first, then the header's own
        /// items. For a header A with a child header B, B's rows come before A's.
        /// </summary>
        [NotNull]
        private IEnumerable<PriceListSearchResultRow> GetItemResultsSmartListRows(
            [NotNull] IHHeaderDoc headerDoc)
        {
            if (headerDoc.GetFirst(out var baseDoc))
            {
                do
                {
                    var childHeaderDoc = baseDoc as IHHeaderDoc;
                    if (childHeaderDoc != null)
                    {
                        foreach (var row in this.GetItemResultsSmartListRows(childHeaderDoc))
                        {
                            yield return row;
                        }
                    }
                }
                while (headerDoc.GetNext(ref baseDoc));
            }

            var edpl = _model.EDPL;
            var pl = edpl.PL;
            this.GetGroupIdForDefaultCoverage();
            var description = headerDoc.Description;
            if (!string.IsNullOrEmpty(description))
            {
                // The header's Description is used as a topic for the price list lookup. A missing
                // topic yields no rows, and empty codes or codes that CreateRowFromCode cannot
                // turn into a row are skipped.
                var itemsInPl = pl.GetReferenceItemsFromTopics(new List<string> {description});
                if (itemsInPl.TryGetValue(description, out var results))
                {
                    foreach (var result in results)
                    {
                        if (string.IsNullOrEmpty(result))
                        {
                            continue;
                        }

                        var row = PriceListSearchResultRow.CreateRowFromCode(result, edpl);
                        if (row == null)
                        {
                            continue;
                        }

                        yield return row;
                    }
                }
            }
        }

        /// <summary>
        /// Null entries in the search data are skipped, so the grid gets one row per non-null
        /// SearchResultItem.
        /// </summary>
        [NotNull]
        private IEnumerable<ReferenceSearchMILResultRow> GetMILResultsRows(List<SearchResultItem> items)
        {
            foreach (var item in items)
            {
                if (item != null)
                {
                    yield return new ReferenceSearchMILResultRow(item);
                }
            }
        }
        
        private int GetGroupIdForDefaultCoverage()
        {
            return 0;
        }

        #endregion

        /// <summary>
        /// Set by the owner of the presenter. The insert path calls it with the selected MIL items
        /// and null as the second argument.
        /// </summary>
        public Action<List<SearchResultItem>, SearchResultItem> AddMILItemsFromSearch;
    }
}
