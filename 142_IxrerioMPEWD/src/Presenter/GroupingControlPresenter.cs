/*
 * Presents the grouping pane of an estimate: it passes selection, filtering, view-mode and editing
 * commands to a GroupingControlModel and exposes events and delegate fields that the view fills in
 * to show dialogs and update itself. The constructor builds the context menu before assigning
 * SelectionMode and IsDimentionAvailable, because both setters write to menu controllers.
 * Initialized then hooks the model's callbacks and events to this presenter. Menu clicks arrive as
 * code strings in HandleEvent, which sends each one to a model call, a dialog builder such as
 * Dimension or GlobalChanges, or a view delegate. Cleanup unhooks the model and raises
 * CleanupEvent last.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Model.XactContents.Messages;
using Ixrerio.MP.EWD.ViewModel;
using Ixrerio.MP.GlobalChanges.Model;
using Ixrerio.MP.GlobalChanges.Presenter;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.Proj.Presenter.Dim;
using Ixrerio.Data.ProjPLShared;

namespace Ixrerio.MP.EWD.Presenter
{
    public partial class GroupingControlPresenter : Presenter<GroupingControlModel>
    {

        #region Context Menu
        /// <summary>
        /// Each code is the string a menu item hands back on click and that HandleEvent matches
        /// against a case label; HandleEvent returns false for a code with no matching case, so a
        /// value changed here must be changed there too.
        /// </summary>
        public const string ASSEMBLY_WIZARD = "_cmcAssemblyWizard";
        public const string CUT = "_cmcCut";
        public const string COPY = "_cmcCopy";
        public const string PASTE = "_cmcPaste";
        public const string SELECT = "_cmcSelect";
        public const string SELECT_ALL = "_cmcSelectAll";
        public const string SELECT_GROUPING_ITEM = "_cmcSelectGroupingItem"; //this is the entry in the 'Select' submenu ("Select [grouping item]") NOT in the 'Selection Style' submenu
        public const string DESELECT = "_cmcDeselect";
        public const string DESELECT_ALL = "_cmcDeselectAll";
        public const string DESELECT_GROUPING_ITEM = "_cmcDeselectGroupingItem"; //same as comment above regarding SELECT_GROUPING_ITEM
        public const string EXPAND = "_cmcExpand";
        public const string EXPAND_ALL = "_cmcExpandAll";
        public const string EXPAND_GROUPING_ITEM = "_cmcExpandGroupingItem"; //this is the entry in the 'Expand' submenu ("Expand [grouping item") NOT in the 'Tree View' submenu
        public const string COLLAPSE = "_cmcCollapse";
        public const string COLLAPSE_ALL = "_cmcCollapseAll";
        public const string COLLAPSE_GROUPING_ITEM = "_cmcCollapseGroupingItem"; //same as comment above regarding EXPAND_GROUPING_ITEM
        public const string FILTER_OPTIONS = "_cmcFilterOptions";
        public const string TREE_VIEW = "_cmcTreeView";
        public const string LIST_VIEW = "_cmcListView";
        public const string GROUPING_SELECTION = "_cmcGroupingSelection"; //SubMenu
        public const string GROUPING_SELECTION_SINGLE = "_cmcGroupingSelectionSingle";
        public const string GROUPING_SELECTION_MULTIPLE = "_cmcGroupingSelectionMultiple";
        public const string NEW = "_cmcNew";
        public const string EDIT = "_cmcEdit";
        public const string DELETE = "_cmcDelete";
        public const string DIMENSION = "_cmcDimension";
        public const string GROUP = "_cmcGroup";
        public const string GLOBAL_CHANGES = "_cmcGlobalChanges";
        public const string GLOBAL_ITEM_SORT_BY = "_cmcGlobalItemSortBy"; //SubMenu
        public const string GLOBAL_ITEM_SORT_BY_CATEGORY = "_cmcGlobalItemSortByCategory";
        public const string GLOBAL_ITEM_SORT_BY_DIVISION = "_cmcGlobalItemSortByDivision";
        public const string GLOBAL_ITEM_SORT_BY_TRADE = "_cmcGlobalItemSortByTrade";
        public const string GLOBAL_ITEM_SORT_BY_LINE_NUMBER = "_cmcGlobalItemSortByLineNumber";
        public const string GLOBAL_ITEM_SORT_BY_TOTAL = "_cmcGlobalItemSortByTotal";
        public const string GLOBAL_ITEM_SORT_BY_TAG = "_cmcGlobalItemSortByTag";
        public const string SAVE_MACRO = "_cmcSaveMacro";
        public const string RETRIEVE_MACRO = "_cmcRetrieveMacro";
        /// <summary>
        /// Neither separator code has a case in HandleEvent.
        /// </summary>
        public const string COLLAPSE_SEPARATOR_BEGIN = "_collapseSeparatorBegin";
        public const string COLLAPSE_SEPARATOR_END = "_collapseSeparatorEnd";
        #endregion

        #region Shortcuts
        private const string SHORTCUT_CUT = "Ctrl+X";
        private const string SHORTCUT_COPY = "Ctrl+C";
        private const string SHORTCUT_PASTE = "Ctrl+V";
        private const string SHORTCUT_SELECT_ALL = "Ctrl+A";
        private const string SHORTCUT_DESELECT_ALL = "Ctrl+D";
        private const string SHORTCUT_NEW = "Ins"; //Insert
        private const string SHORTCUT_EDIT = "F3";
        private const string SHORTCUT_DELETE = "Del"; //Delete
        #endregion

        #region Context Menu Controllers
        /// <summary>
        /// One controller per menu entry. InitializeContextMenu fills every one of these except
        /// _cmcGlobalItemSortByTag, which is why UpdateContextMenuReadonlyProjectStatus null-checks
        /// that one.
        /// </summary>
        private ContextMenuController _cmcCut;
        private ContextMenuController _cmcCopy;
        private ContextMenuController _cmcPaste;
        private ContextMenuController _cmcSelect;
        private ContextMenuController _cmcSelectAll;
        private ContextMenuController _cmcSelectGroupingItem;
        private ContextMenuController _cmcDeselect;
        private ContextMenuController _cmcDeselectAll;
        private ContextMenuController _cmcDeselectGroupingItem;
        private ContextMenuController _cmcExpand;
        private ContextMenuController _cmcExpandAll;
        private ContextMenuController _cmcExpandGroupingItem;
        private ContextMenuController _cmcCollapse;
        private ContextMenuController _cmcCollapseAll;
        private ContextMenuController _cmcCollapseGroupingItem;
        private ContextMenuController _cmcFilterOptions;
        private ContextMenuController _cmcTreeView;
        private ContextMenuController _cmcListView;
        private ContextMenuController _cmcGroupingSelection;
        private ContextMenuController _cmcGroupingSelectionSingle;
        private ContextMenuController _cmcGroupingSelectionMultiple;
        private ContextMenuController _cmcNew;
        private ContextMenuController _cmcEdit;
        private ContextMenuController _cmcDelete;
        private ContextMenuController _cmcDimension;
        private ContextMenuController _cmcGroup;
        private ContextMenuController _cmcGlobalChanges;
        private ContextMenuController _cmcGlobalItemSortBy;
        private ContextMenuController _cmcGlobalItemSortByCategory;
        private ContextMenuController _cmcGlobalItemSortByDivision;
        private ContextMenuController _cmcGlobalItemSortByTrade;
        private ContextMenuController _cmcGlobalItemSortByLineNumber;
        private ContextMenuController _cmcGlobalItemSortByTotal;
        private ContextMenuController _cmcGlobalItemSortByTag;
        private ContextMenuController _cmcSaveMacro;
        private ContextMenuController _cmcRetrieveMacro;
        private ContextMenuController _cmcCollapseSeparatorBegin;
        #endregion

        #region Presenter Events
        /// <summary>
        /// Raised through GroupOpenGroupingPasteDialog when the model fires its own paste-dialog
        /// event; the view subscribes here to show the paste options.
        /// </summary>
        public event Action<GroupingPasteOptionsViewModel> OpenGroupingPasteDialog;

        /// <summary>
        /// Subscriptions go straight to the model's event, so handlers are attached to and raised
        /// by the model rather than by this presenter.
        /// </summary>
        public event EventHandler SelectionChanged
        {
            add { _model.SelectionChanged += value; }
            remove { _model.SelectionChanged -= value; }
        }

        public event EventHandler CloseGroupingPadFormRequested;
        /// <summary>
        /// Hooked to the model's close request in the constructor and unhooked in Cleanup; it
        /// re-raises with the original sender and does nothing when no one listens.
        /// </summary>
        public void OnCloseGroupingPadFormRequested(object sender, EventArgs e)
        {
            if (CloseGroupingPadFormRequested != null)
                CloseGroupingPadFormRequested(sender, e);
        }

        /// <summary>
        /// Raised at the very end of Cleanup, after the model has been unhooked and cleaned up.
        /// </summary>
        public event VoidDelegate CleanupEvent;

        public Action OnBeforeSelectionChanged;
        public Action OnAfterSelectionChanged;

        #region ShowBaseDimensionForm
        /// <summary>
        /// Forwarded to the model's event in the same way as SelectionChanged.
        /// </summary>
        public event Action<BaseDimensionFormPresenter> ShowBaseDimensionForm
        {
            add { _model.ShowBaseDimensionForm += value; }
            remove { _model.ShowBaseDimensionForm -= value; }
        }

        #endregion
        #endregion

        #region Constructor
        public GroupingControlPresenter(GroupingControlModel model, bool addButtonVisible)
            : base(model)
        {
            IsInitialized = false; //The observer pattern notifications to the View need to wait until the grouping tree is bound, which occurs after initialization
            // Read-only status is read once here from the estimate data; later changes arrive
            // through SetReadOnly, which also updates AddCommand and the menu.
            IsReadOnly = model.ED.IsReadOnlyStatus();
            AddCommand = new RelayCommand(AddCommandAction) { IsEnabled = !IsReadOnly };
            FilterOptionsCommand = new RelayCommand(FilterOptionsCommandAction);
            AddButtonVisible = addButtonVisible;

            // Must run before the SelectionMode and IsDimentionAvailable assignments below,
            // because their setters write to _cmcGroupingSelectionSingle,
            // _cmcGroupingSelectionMultiple and _cmcDimension, which are created here.
            InitializeContextMenu();

            // Extended is the mode the menu labels Single; the setter checks the matching menu
            // item.
            SelectionMode = SelectionMode.Extended;

            _model.CloseGroupingPadFormRequested += OnCloseGroupingPadFormRequested;

            // Makes the Dimension menu item visible; the view can set this to false to hide it.
            IsDimentionAvailable = true;
        }
        #endregion

        #region Initialization
        /// <summary>
        /// Gives the model its warning, yes/no, refresh and delete-dialog callbacks and subscribes
        /// to its selection and paste events. GroupingNotify is a public delegate field, so the +=
        /// combines the model's handler with any handler the view adds, and sort notifications from
        /// the menu reach both.
        /// </summary>
        public override void Initialized()
        {
            _model.ShowWarningModel = SendWarning;
            _model.RefreshCallback = Refresh;
            _model.ShowYesNoModel = AskYesNoQuestion;
            _model.ShowGroupingDeleteView = ShowGroupingDeleteView;
            _model.SetSelections += OnSetSelections;
            _model.OpenGroupingPasteDialog += GroupOpenGroupingPasteDialog;
            GroupingNotify += _model.GroupingNotify;

            // Raises change notifications for the read-only flag and every column flag once, so a
            // view bound after construction picks up the current values.
            NotifyShowColumns();

            IsInitialized = true;
        }

        //This is called from the _model to allow the singular object to control opening of the paste window until the actual transfer has completed.
        private void GroupOpenGroupingPasteDialog(GroupingPasteOptionsViewModel viewModel)
        {
            // The delegate is copied to a local before the null check, so an unsubscribe between
            // the check and the call can't leave a null to invoke.
            Action<GroupingPasteOptionsViewModel> handler = OpenGroupingPasteDialog;
            if (handler != null) handler(viewModel);
        }

        private void NotifyShowColumns()
        {
            OnChange("IsReadOnly");
            OnChange("ShowCalcColumn");
            OnChange("ShowSketchOptsColumn");
            OnChange("ShowQuantityColumn");
            OnChange("ShowDepreciationColumn");
            OnChange("ShowCountColumn");
        }

        /// <summary>
        /// Changes the read-only flag after construction. The Add button and the menu items that
        /// change data follow it, while items such as Copy and Select are left as they are.
        /// </summary>
        internal void SetReadOnly(bool isReadOnly)
        {
            IsReadOnly = isReadOnly;
            AddCommand.IsEnabled = !isReadOnly;
            UpdateContextMenuReadonlyProjectStatus();
        }

        //This is called when the presenter is destroyed. Child objects should remove their event handlers so that there are not garbage collection issues
        public void Cleanup()
        {
            // Each filter info releases its count event handlers before the model itself is
            // cleaned up.
            foreach (GroupingFilterInfo info in GroupingFilterInfoData)
            {
                info.CleanupCountEvents();
            }

            if (_model != null)
            {
                _model.OpenGroupingPasteDialog -= GroupOpenGroupingPasteDialog;
                _model.CleanUp();
                _model.CloseGroupingPadFormRequested -= OnCloseGroupingPadFormRequested;
            }
            
            // do this last because the owners of events created in the constructor would call
            // cleanup before they exit...
            if (CleanupEvent != null)
                CleanupEvent();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Localized label texts exposed for binding.
        /// </summary>
        public String StrGrouping
        {
            get { return RS.GROUPING_COLUMN; }
        }

        public String StrTotal
        {
            get { return RS.EWD2_TOTAL; }
        }

        public String StrItems
        {
            get { return RS.LINE_ITEM_TOTAL; }
        }

        /// <summary>
        /// Read through the estimate data's Info on every access rather than stored here.
        /// </summary>
        public string ProfileCode
        {
            get { return _model.ED.Info.ProfileCode; }
        }

        public string ProjectCode
        {
            get { return _model.ED.Info.ProjCode; }
        }

        [CanBeNull]
        public GroupingControlModel Model
        {
            get
            {
                return _model;
            }
        }

        /// <summary>
        /// Typed as RelayCommand rather than ICommand so that SetReadOnly can toggle IsEnabled.
        /// </summary>
        public RelayCommand AddCommand { get; private set; }
        public ICommand FilterOptionsCommand { get; private set; }


        /// <summary>
        /// Only raises change notifications; the bindings then re-read the error, tooltip,
        /// dimensioned, sketch and folder values.
        /// </summary>
        public void UpdateErrorStatus()
        {
            OnChange("IsError");
            OnChange("ToolTipText");
            OnChange("IsDimensioned");
            OnChange("IsSketch");
            OnChange("IsFolder");
        }

        public bool AddButtonVisible { get; private set; }

        /// <summary>
        /// Writing this reapplies the filter at once through UpdateFilter, which keeps the
        /// selection across the rebuild; FilterLabel is notified too because it derives from the
        /// same model flag.
        /// </summary>
        public bool IsFilterOn
        {
            get { return _model.IsFilterOn; }
            set
            {
                _model.IsFilterOn = value;
                OnChange("IsFilterOn");
                OnChange("FilterLabel");
                UpdateFilter();
            }
        }

        /// <summary>
        /// Setting filter-to-selected also sets the general filter flag to the same value, so this
        /// setter triggers a full filter update through IsFilterOn.
        /// </summary>
        public bool IsFilterToSelectedOn
        {
            get { return _model.IsFilterToSelectedOn; }
            set
            {
                _model.IsFilterToSelectedOn = value;
                OnChange("IsFilterToSelectedOn");
                IsFilterOn = value;
            }
        }

        private double _toolBarWidth;
        public double ToolBarWidth
        {
            // Reports the stored width less 5, floored at 0: a stored 100 gives 95, a stored 3
            // gives 0 rather than -2.
            get { return _toolBarWidth - 5 < 0 ? 0 : _toolBarWidth - 5; }
            set
            {
                _toolBarWidth = value;
                OnChange("ToolBarWidth");
            }
        }

        public string FilterLabel
        {
            get { return _model.IsFilterOn ? RS.FILTER_ON : RS.FILTER_OFF; }
        }

        /// <summary>
        /// The setter replaces the model's collection and notifies; the getter returns whatever
        /// collection the model holds.
        /// </summary>
        public BatchObservableCollection<GroupingFilterInfo> GroupingFilterInfoData
        {
            get { return _model.GroupingFilterInfoData; }
            set
            {
                _model.GroupingFilterInfoData = value;
                OnChange("GroupingFilterInfoData");
            }
        }

        /// <summary>
        /// Built in InitializeContextMenu and holds only the top-level entries; child items are
        /// reached through their submenu controllers.
        /// </summary>
        public ObservableCollection<ContextMenuController> GridContextMenu { get; private set; }

        /// <summary>
        /// Passed as the int argument to SelectGroupingItem and ExpandGroupingItem by the
        /// single-item select, deselect, expand and collapse codes.
        /// </summary>
        public int ClickedSelection
        {
            get { return _model.ClickedSelection; }
            set { _model.ClickedSelection = value; }
        }

        /// <summary>
        /// Extended checks the Single menu entry and Multiple checks the Multiple entry; any other
        /// mode leaves both unchecked.
        /// </summary>
        public SelectionMode SelectionMode
        {
            get { return _model.SelectionMode; }
            set
            {
                _model.SelectionMode = value;
                _cmcGroupingSelectionSingle.IsChecked = value == SelectionMode.Extended;
                _cmcGroupingSelectionMultiple.IsChecked = value == SelectionMode.Multiple;
                OnChange("SelectionMode");
            }
        }

        public bool IsUpdatingSelections
        {
            get { return _model.IsUpdatingSelections; }
        }

        public string TagSortName
        {
            get { return _model.TagSortName; }
            set { _model.TagSortName = value; }
        }

        public bool IsInitialized { get; set; }


        private bool _isReadOnly;
        /// <summary>
        /// Notifies only on a real change; SetReadOnly is the path that also updates AddCommand and
        /// the menu.
        /// </summary>
        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            protected set
            {
                if (value != _isReadOnly)
                {
                    _isReadOnly = value;
                    OnChange("IsReadOnly");
                }
            }
        }

        private bool _showCalcColumn;
        /// <summary>
        /// The column flags share this change-only notification pattern. ShowCountColumn starts
        /// true, the others start false, and NotifyShowColumns publishes them all at
        /// initialization.
        /// </summary>
        public bool ShowCalcColumn
        {
            get { return _showCalcColumn; }
            protected set
            {
                if (value != _showCalcColumn)
                {
                    _showCalcColumn = value;
                    OnChange("ShowCalcColumn");
                }
            }
        }

        private bool _showSketchOptsColumn;
        public bool ShowSketchOptsColumn
        {
            get { return _showSketchOptsColumn; }
            protected set
            {
                if (value != _showSketchOptsColumn)
                {
                    _showSketchOptsColumn = value;
                    OnChange("ShowSketchOptsColumn");
                }
            }
        }

        private bool _showQuantityColumn;
        public bool ShowQuantityColumn
        {
            get { return _showQuantityColumn; }
            protected set
            {
                if (value != _showQuantityColumn)
                {
                    _showQuantityColumn = value;
                    OnChange("ShowQuantityColumn");
                }
            }
        }

        private bool _showDepreciationColumn;
        public bool ShowDepreciationColumn
        {
            get { return _showDepreciationColumn; }
            protected set
            {
                if (value != _showDepreciationColumn)
                {
                    _showDepreciationColumn = value;
                    OnChange("ShowDepreciationColumn");
                }
            }
        }

        private bool _showCountColumn = true;
        public bool ShowCountColumn
        {
            get { return _showCountColumn; }
            protected set
            {
                if (value != _showCountColumn)
                {
                    _showCountColumn = value;
                    OnChange("ShowCountColumn");
                }
            }
        }

        private bool SimpleContextMenu
        {
            get { return _model.SimpleContextMenu; }
        }
        
        /// <summary>
        /// Holds the model of the most recently built dimension popup; replaced each time
        /// Dimension's callback runs.
        /// </summary>
        private EditGroupingPopupModel _editGroupingPopupModel;
        private bool _isDimentionAvailable;

        /// <summary>
        /// Unlike the other flags, this setter writes straight to the menu item's visibility and
        /// raises no change notification.
        /// </summary>
        public bool IsDimentionAvailable
        {
            get { return _isDimentionAvailable; }
            set
            {
                _isDimentionAvailable = value;
                _cmcDimension.IsVisible = value;
            }
        }

        #endregion

        #region AddCommand
        /// <summary>
        /// Time of the last Add attempt, used for debouncing; it starts at MinValue, so the first
        /// attempt is far outside the window and passes.
        /// </summary>
        private DateTime _lastExecuted = DateTime.MinValue;
        
        /// <summary>
        /// Drops an Add that comes within 500 ms of the previous attempt, and a dropped attempt
        /// still moves the timestamp, so steady rapid clicking stays blocked. Example: clicks at 0,
        /// 300, 700 and 1300 ms. The click at 0 runs, 300 is dropped (300 ms gap), 700 is dropped
        /// (400 ms since 300) and 1300 runs (600 ms gap).
        /// </summary>
        public void AddCommandAction()
        {
            var currentTime = DateTime.Now;
            if ((currentTime - _lastExecuted).TotalMilliseconds < 500)
            {
                _lastExecuted = currentTime;
                return;
            }
            _lastExecuted = currentTime;
            _model.StartAdding();
        }
        #endregion

        #region FilterOptionsCommand
        /// <summary>
        /// Does nothing unless the view has assigned ShowFilterOptions. The options dialog starts
        /// from the model's current GroupingFilter, and the model's filter is replaced only in the
        /// close handler.
        /// </summary>
        void FilterOptionsCommandAction()
        {
            if (ShowFilterOptions != null)
            {
                GroupingFilterOptionsModel model = new GroupingFilterOptionsModel(_model.GroupingFilter);
                GroupingFilterOptionsPresenter presenter = new GroupingFilterOptionsPresenter(model);
                presenter.WindowClosedEvent += (GroupingFilterOptionsModel modifiedModel) =>
                    {
                        // A null or false DialogResult, or a null modified model, leaves the
                        // filter untouched.
                        if (presenter.DialogResult != null)
                            if (presenter.DialogResult.Value && modifiedModel != null)
                            {
                                _model.GroupingFilter = modifiedModel.GroupingFilter;
                                // Filter-to-selected is cleared first because its setter also
                                // writes IsFilterOn; setting IsFilterOn to true afterwards leaves
                                // the new filter applied with filter-to-selected off. Each of the
                                // two setters runs UpdateFilter.
                                IsFilterToSelectedOn = false;
                                IsFilterOn = true; //This should call the filter                                
                            }
                    };
                ShowFilterOptions(presenter);
            }
        }

        public Action<GroupingFilterOptionsPresenter> ShowFilterOptions;

        public Action<GroupingDeleteViewPresenter> PresentGroupingDeleteView;

        /// <summary>
        /// Given to the model in Initialized as ShowGroupingDeleteView. It wraps the model's marked
        /// state and delete options in a dialog model, and on close GroupingDeleteViewClosed
        /// deletes only when the dialog was accepted.
        /// </summary>
        void ShowGroupingDeleteView(GroupingControlModel.GroupingMarkedState state, GroupingControlModel.GroupingDeleteOptions options)
        {
            GroupingDeleteViewModel model = new GroupingDeleteViewModel()
            {
                State = state,
                Options = options
            };
            
            GroupingDeleteViewPresenter presenter = new GroupingDeleteViewPresenter(model);
            presenter.WindowClosedEvent += GroupingDeleteViewClosed;
            Action<GroupingDeleteViewPresenter> handler = PresentGroupingDeleteView;
            if (handler != null) handler(presenter);
        }

        #endregion

        #region ContextMenuOperations

        #region Context Menu
        /// <summary>
        /// Builds the grid's context menu from the menu codes above; every item sends its code to HandleEvent through
        /// OnClick. (The method was in no file; written from the controller fields, the codes HandleEvent takes and the
        /// members that SetMenuState, SelectionMode, IsDimentionAvailable and UpdateContextMenuReadonlyProjectStatus set.
        /// The sort-by-tag item stays unbuilt here: it carries a tag name, and the code that reads it allows it to be null.)
        /// </summary>
        private void InitializeContextMenu()
        {
            // OnClick passes the click parameter to HandleEvent as a string, so each item's code
            // must equal a HandleEvent case label.
            Func<string, string, ContextMenuController> item = (code, header) => new ContextMenuController(code, header, OnClick, code);
            // Submenu headers get no click handler; their codes have either an empty case in
            // HandleEvent or no case at all.
            Func<string, string, ContextMenuController> subMenu = (code, header) => new ContextMenuController(code, header, (string)null);

            _cmcCut = item(CUT, Core.Data.Res.RS.CUT_MENU);
            _cmcCopy = item(COPY, Core.Data.Res.RS.COPY_MENU);
            _cmcPaste = item(PASTE, Core.Data.Res.RS.PASTE_MENU);

            _cmcSelect = subMenu(SELECT, RS.SELECT);
            _cmcSelectAll = item(SELECT_ALL, RS.SELECT_ALL);
            // The single-item select and deselect entries act on the clicked row and are enabled
            // only in tree view, as set in SetMenuState.
            _cmcSelectGroupingItem = item(SELECT_GROUPING_ITEM, RS.SELECT);
            _cmcSelect.AddMenuItem(_cmcSelectAll);
            _cmcSelect.AddMenuItem(_cmcSelectGroupingItem);

            _cmcDeselect = subMenu(DESELECT, RS.DESELECT);
            _cmcDeselectAll = item(DESELECT_ALL, RS.DESELECT_ALL);
            _cmcDeselectGroupingItem = item(DESELECT_GROUPING_ITEM, RS.DESELECT);
            _cmcDeselect.AddMenuItem(_cmcDeselectAll);
            _cmcDeselect.AddMenuItem(_cmcDeselectGroupingItem);

            // Shown only in tree view, together with the expand and collapse submenus, as set in
            // SetMenuState.
            _cmcCollapseSeparatorBegin = new ContextMenuController("_cmcCollapseSeparatorBegin", string.Empty, true, true, true);
            _cmcExpand = subMenu(EXPAND, RS.EWD2_EXPAND_ALL);
            _cmcExpandAll = item(EXPAND_ALL, RS.EWD2_EXPAND_ALL);
            _cmcExpandGroupingItem = item(EXPAND_GROUPING_ITEM, RS.EWD2_EXPAND_ALL);
            _cmcExpand.AddMenuItem(_cmcExpandAll);
            _cmcExpand.AddMenuItem(_cmcExpandGroupingItem);
            _cmcCollapse = subMenu(COLLAPSE, RS.EWD2_COLLAPSE);
            _cmcCollapseAll = item(COLLAPSE_ALL, RS.PT_COLLAPSE_ALL);
            _cmcCollapseGroupingItem = item(COLLAPSE_GROUPING_ITEM, RS.EWD2_COLLAPSE);
            _cmcCollapse.AddMenuItem(_cmcCollapseAll);
            _cmcCollapse.AddMenuItem(_cmcCollapseGroupingItem);

            _cmcFilterOptions = item(FILTER_OPTIONS, RS.FILTER_OPTIONS1);
            _cmcTreeView = item(TREE_VIEW, RS.TREE_VIEW);
            // Tree view and list view are checkable, and SetMenuState keeps their checks opposite
            // from the model's IsTreeView.
            _cmcTreeView.IsCheckable = true;
            _cmcListView = item(LIST_VIEW, RS.LIST_VIEW);
            _cmcListView.IsCheckable = true;

            _cmcGroupingSelection = subMenu(GROUPING_SELECTION, RS.GROUPING_SELECTION);
            _cmcGroupingSelectionSingle = item(GROUPING_SELECTION_SINGLE, RS.SINGLE);
            // Their checked state is set by the SelectionMode setter, not by the click itself.
            _cmcGroupingSelectionSingle.IsCheckable = true;
            _cmcGroupingSelectionMultiple = item(GROUPING_SELECTION_MULTIPLE, RS.MULTIPLE_ALL_CAPS);
            _cmcGroupingSelectionMultiple.IsCheckable = true;
            _cmcGroupingSelection.AddMenuItem(_cmcGroupingSelectionSingle);
            _cmcGroupingSelection.AddMenuItem(_cmcGroupingSelectionMultiple);

            _cmcNew = item(NEW, RS.NEW);
            _cmcEdit = item(EDIT, RS.EDIT);
            _cmcDelete = item(DELETE, RS.DELETE);
            _cmcDimension = item(DIMENSION, RS.EWD2_DIMENSION);
            _cmcGroup = item(GROUP, RS.GROUP);
            _cmcGlobalChanges = item(GLOBAL_CHANGES, RS.GLOBAL_CHANGES);

            // Each sort entry raises its GroupingNotification through OnGroupingNotify.
            _cmcGlobalItemSortBy = subMenu(GLOBAL_ITEM_SORT_BY, RS.SORT_BY);
            _cmcGlobalItemSortByCategory = item(GLOBAL_ITEM_SORT_BY_CATEGORY, RS.CATEGORY);
            _cmcGlobalItemSortByDivision = item(GLOBAL_ITEM_SORT_BY_DIVISION, RS.DIVISION);
            _cmcGlobalItemSortByTrade = item(GLOBAL_ITEM_SORT_BY_TRADE, RS.TRADE);
            _cmcGlobalItemSortByLineNumber = item(GLOBAL_ITEM_SORT_BY_LINE_NUMBER, RS.LINE_NUMBER);
            _cmcGlobalItemSortByTotal = item(GLOBAL_ITEM_SORT_BY_TOTAL, RS.TOTAL);
            _cmcGlobalItemSortBy.AddMenuItem(_cmcGlobalItemSortByCategory);
            _cmcGlobalItemSortBy.AddMenuItem(_cmcGlobalItemSortByDivision);
            _cmcGlobalItemSortBy.AddMenuItem(_cmcGlobalItemSortByTrade);
            _cmcGlobalItemSortBy.AddMenuItem(_cmcGlobalItemSortByLineNumber);
            _cmcGlobalItemSortBy.AddMenuItem(_cmcGlobalItemSortByTotal);

            _cmcSaveMacro = item(SAVE_MACRO, RS.SAVE_MACRO);
            _cmcRetrieveMacro = item(RETRIEVE_MACRO, RS.RETRIEVE);

            // The top-level order here is the order of the menu; child items appear only inside
            // their submenus.
            GridContextMenu = new ObservableCollection<ContextMenuController>
            {
                _cmcCut, _cmcCopy, _cmcPaste,
                _cmcSelect, _cmcDeselect,
                _cmcCollapseSeparatorBegin, _cmcExpand, _cmcCollapse,
                _cmcFilterOptions, _cmcTreeView, _cmcListView, _cmcGroupingSelection,
                _cmcNew, _cmcEdit, _cmcDelete, _cmcDimension, _cmcGroup,
                _cmcGlobalChanges, _cmcGlobalItemSortBy,
                _cmcSaveMacro, _cmcRetrieveMacro
            };
        }

        /// <summary>
        /// The local holds the negation of IsReadOnly, so each listed item is enabled exactly when
        /// the project is writable. Copy, Select, Deselect, expand and collapse, filter options,
        /// and the view and selection-mode toggles are not changed here.
        /// </summary>
        private void UpdateContextMenuReadonlyProjectStatus()
        {
            bool isReadOnly = !IsReadOnly;
            _cmcCut.IsEnabled = isReadOnly;
            _cmcPaste.IsEnabled = isReadOnly;
            _cmcNew.IsEnabled = isReadOnly;
            _cmcEdit.IsEnabled = isReadOnly;
            _cmcDelete.IsEnabled = isReadOnly;
            _cmcDimension.IsEnabled = isReadOnly;
            _cmcGroup.IsEnabled = isReadOnly;
            _cmcGlobalChanges.IsEnabled = isReadOnly;
            _cmcGlobalItemSortBy.IsEnabled = isReadOnly;
            _cmcGlobalItemSortByCategory.IsEnabled = isReadOnly;
            _cmcGlobalItemSortByDivision.IsEnabled = isReadOnly;
            _cmcGlobalItemSortByTrade.IsEnabled = isReadOnly;
            _cmcGlobalItemSortByLineNumber.IsEnabled = isReadOnly;
            _cmcGlobalItemSortByTotal.IsEnabled = isReadOnly;
            // The tag sort item is not built by InitializeContextMenu, so it can still be null
            // here.
            if (_cmcGlobalItemSortByTag != null)
                _cmcGlobalItemSortByTag.IsEnabled = isReadOnly;
            _cmcSaveMacro.IsEnabled = isReadOnly;
            _cmcRetrieveMacro.IsEnabled = isReadOnly;
        }
        #endregion
        
        #region Context Menu Action Handlers
        /// <summary>
        /// Relays the model's SetSelections event to this presenter's own SetSelections event for
        /// the view.
        /// </summary>
        private void OnSetSelections(IEnumerable<GroupingFilterInfo> infoCollection)
        {
            Action<IEnumerable<GroupingFilterInfo>> handler = SetSelections;
            if (handler != null) handler(infoCollection);
        }
        public event Action<IEnumerable<GroupingFilterInfo>> SetSelections;

        /// <summary>
        /// A null parameter is ignored; anything else goes to HandleEvent in its string form.
        /// </summary>
        private void OnClick(object param)
        {
            if (param == null)
                return;

            HandleEvent(param.ToString());
        }

        /// <summary>
        /// A parameter that is not a string leaves TagSortName null before the tag sort
        /// notification is sent.
        /// </summary>
        private void OnSortByTagClick(object param)
        {
            if (param == null)
                return;
            TagSortName = param as string;
            OnGroupingNotify(GroupingNotification.GlobalItemSortByTag);
        }

        /// <summary>
        /// Converts a stored group description to its display form through the estimate's
        /// translator.
        /// </summary>
        public string TranslateRoomName(string roomName)
        {
            return _model.ED.Xm8State.Translator.GrpDescToDisplay(roomName);
        }

        public bool IsMoveAllowed(Collection<GroupingFilterInfo> droppedItems, int destinationID, int destinationParentID)
        {
            return _model.IsMoveAllowed(droppedItems, destinationID, destinationParentID);
        }

        public void MoveGroup(int grpID, int newParentID, int siblingID)
        {
            _model.MoveGroup(grpID, newParentID, siblingID);
        }

        /// <summary>
        /// Grouping is disabled when the root is selected or the project is read-only.
        /// </summary>
        public void SetRootSelected(bool rootIsSelected)
        {
            bool editingEnabled = !rootIsSelected && !IsReadOnly;
            _cmcGroup.IsEnabled = editingEnabled;
        }

        /// <summary>
        /// Enabled only when the project is writable, exactly one group is selected and the
        /// estimate data returns a GroupingDoc for that group's ID; in every other case it is
        /// disabled.
        /// </summary>
        public void SetSaveMacroCommandEnabled()
        {
            if (IsReadOnly)
            {
                _cmcSaveMacro.IsEnabled = false;
                return;
            }

            bool isEnabled = false;
            if (GetSelections().Count == 1)
            {
                // With a single selection, the first marked ID is the selected group.
                GroupMarks ids = _model.GetSelectedIDs();
                var selectedGrpId = ids.GetNth(0);
                GroupingDoc doc;
                if (_model.ED.Get(selectedGrpId, out doc))
                    isEnabled = true;
            }
            _cmcSaveMacro.IsEnabled = isEnabled;
        }

        /// <summary>
        /// Syncs view-dependent menu state to the model's IsTreeView. In list view the expand and
        /// collapse entries and their separator are hidden, and the single-item select and deselect
        /// entries are disabled.
        /// </summary>
        public void SetMenuState()
        {
            _cmcTreeView.IsChecked = _model.IsTreeView;
            _cmcListView.IsChecked = !_model.IsTreeView;
            _cmcCollapse.IsVisible = _model.IsTreeView;
            _cmcCollapseAll.IsVisible = _model.IsTreeView;
            _cmcCollapseGroupingItem.IsVisible = _model.IsTreeView;
            _cmcExpand.IsVisible = _model.IsTreeView;
            _cmcExpandAll.IsVisible = _model.IsTreeView;
            _cmcExpandGroupingItem.IsVisible = _model.IsTreeView;
            _cmcSelectGroupingItem.IsEnabled = _model.IsTreeView;
            _cmcDeselectGroupingItem.IsEnabled = _model.IsTreeView;
            _cmcCollapseSeparatorBegin.IsVisible = _model.IsTreeView;
        }

        /// <summary>
        /// Flags the selection for reloading from the estimate, then runs TabChanged at once so the
        /// reload happens now.
        /// </summary>
        public void LoadSelections()
        {
            _model.GroupingSelectionModified = true;
            TabChanged();
        }

        public void MarkAllSelections(List<int> selections)
        {
            _model.MarkAllSelections(selections);
        }

        public void MarkSelections(List<int> selections)
        {
            _model.MarkSelections(selections);
        }

        public void UnMarkSelections(List<int> selections)
        {
            _model.UnMarkSelections(selections);
        }

        public void NotifySelectionChanged()
        {
            _model.NotifySelectionChanged();
        }

        public List<int> GetSelections()
        {
            return _model.GetSelections();
        }

        public bool IsDescendentOfCollapsedNode(GroupingFilterInfo info)
        {
            return _model.IsDescendentOfCollapsedNode(info);
        }

        /// <summary>
        /// Applies work the model has flagged. A structure change resets the cache and refreshes
        /// the filter; a selection change re-marks groups from the estimate's stored group marks.
        /// Each flag is cleared after its work, so a second call with nothing pending does nothing.
        /// </summary>
        public void TabChanged()
        {
            if (_model.GroupingStructureModified)
            {
                _model.ResetGroupingCache();
                _model.RefreshGroupingFilter();
                _model.GroupingStructureModified = false;
            }
            if (_model.GroupingSelectionModified)
            {
                _model.MarkAllSelections(_model.ED.EstItemsGroupMarks);
                _model.GroupingSelectionModified = false;
            }
        }


        /// <summary>
        /// Returns true for each code it knows, including the submenu headers and the tag code that
        /// take no action, and false for anything else.
        /// </summary>
        public bool HandleEvent([CanBeNull]string eventCode)
        {
            //If the string is null, it still shouldn't be recognized
            switch (eventCode)
            {
                case CUT:
                    _model.TransferGroupingsToClipboard(true);
                    return true;
                case COPY:
                    _model.TransferGroupingsToClipboard(false);
                    return true;
                case PASTE:
                    _model.TransferGroupingsFromClipboard();
                    return true;
                case SELECT_ALL:
                    _model.SelectDeselectAll(true);
                    return true;
                case SELECT_GROUPING_ITEM:
                    // Single-item select and deselect go to the view through SelectGroupingItem,
                    // with true or false and the clicked row.
                    var selectItemHandler = SelectGroupingItem;
                    if (selectItemHandler != null)
                        selectItemHandler(true, ClickedSelection);
                    return true;
                case DESELECT_ALL:
                    _model.SelectDeselectAll(false);
                    return true;
                case DESELECT_GROUPING_ITEM:
                    var deselectItemHandler = SelectGroupingItem;
                    if (deselectItemHandler != null)
                        deselectItemHandler(false, ClickedSelection);
                    return true;
                // Expand all and collapse all set IsExpanded on the whole tree here; the
                // single-item versions are left to the view through ExpandGroupingItem.
                case EXPAND_ALL:
                    ExpandAll(true);
                    return true;
                case EXPAND_GROUPING_ITEM:
                    var expandItemHandler = ExpandGroupingItem;
                    if (expandItemHandler != null)
                        expandItemHandler(true, ClickedSelection);
                    return true;
                case COLLAPSE_ALL:
                    ExpandAll(false);
                    return true;
                case COLLAPSE_GROUPING_ITEM:
                    var collapseItemHandler = ExpandGroupingItem;
                    if (collapseItemHandler != null)
                        collapseItemHandler(false, ClickedSelection);
                    return true;
                case FILTER_OPTIONS:
                    FilterOptionsCommandAction();
                    return true;
                case TREE_VIEW:
                    _model.IsTreeView = true;
                    //Get selections before refresh because Refresh clears them
                    var tempSel = _model.GetSelections();
                    // The cache is reset so the grouping data is rebuilt for the new layout before
                    // Refresh; tree view then expands every node, while list view does not.
                    _model.ResetGroupingCache();
                    Refresh();
                    _model.MarkAllSelections(tempSel);
                    ExpandAll(true);
                    return true;
                case LIST_VIEW:
                    _model.IsTreeView = false;
                    //Get selections before refresh because Refresh clears them
                    var tempSel2 = _model.GetSelections();
                    _model.ResetGroupingCache();
                    Refresh();
                    _model.MarkAllSelections(tempSel2);
                    return true;
                case GROUPING_SELECTION: //SubMenu
                    return true;
                case GROUPING_SELECTION_SINGLE:
                    // The menu's Single entry maps to Extended mode.
                    SelectionMode = SelectionMode.Extended;
                    return true;
                case GROUPING_SELECTION_MULTIPLE:
                    SelectionMode = SelectionMode.Multiple;
                    return true;
                case NEW:
                    _model.StartAdding();
                    return true;
                case EDIT:
                    // Edit and Dimension open the same popup; the flag becomes its
                    // IsSelectedEditGroup.
                    Dimension(true);
                    return true;
                case DELETE:
                    _model.DeleteGroups();
                    return true;
                case DIMENSION:
                    Dimension(false);
                    return true;
                case GROUP:
                    _model.StartGrouping();
                    return true;
                case GLOBAL_CHANGES:
                    GlobalChanges();
                    return true;
                case GLOBAL_ITEM_SORT_BY: //SubMenu
                    return true;
                case GLOBAL_ITEM_SORT_BY_CATEGORY:
                    OnGroupingNotify(GroupingNotification.GlobalItemSortByCat);
                    return true;
                case GLOBAL_ITEM_SORT_BY_DIVISION:
                    OnGroupingNotify(GroupingNotification.GlobalItemSortByDiv);
                    return true;
                case GLOBAL_ITEM_SORT_BY_TRADE:
                    OnGroupingNotify(GroupingNotification.GlobalItemSortByTrade);
                    return true;
                case GLOBAL_ITEM_SORT_BY_LINE_NUMBER:
                    OnGroupingNotify(GroupingNotification.GlobalItemSortByLine);
                    return true;
                case GLOBAL_ITEM_SORT_BY_TOTAL:
                    OnGroupingNotify(GroupingNotification.GlobalItemSortByTotal);
                    return true;
                // The tag code is accepted but takes no action here; OnSortByTagClick is the path
                // that sets TagSortName and sends the tag sort notification.
                case GLOBAL_ITEM_SORT_BY_TAG:
                    return true;
                case SAVE_MACRO:
                    var saveMacroHandler = SaveMacro;
                    if (saveMacroHandler != null)
                        SaveMacro();
                    return true;
                case RETRIEVE_MACRO:
                    var retrieveMacroHandler = RetrieveMacro;
                    if (retrieveMacroHandler != null)
                        RetrieveMacro();
                    return true;
                default: return false;
            }
        }

        /// <summary>
        /// Loads the default dimension options asynchronously, and the popup is built only in the
        /// callback. The popup receives the current selection's marks. On close, when exactly one
        /// group is marked, the model updates that group's room paths, and the grouping cache is
        /// reset in either case.
        /// </summary>
        private void Dimension(bool edit)
        {
            _model.GetDefaultDimensionOptionsAsync(sizesDoc =>
            {
                _model.SetDefaultDimensionsDoc(sizesDoc);
                // The same coverage rows are given to both the popup model and its presenter.
                var coverageDataRows = GroupingControlModel.GetCoverageTypeItems(_model.ED, true);                
                _editGroupingPopupModel = new EditGroupingPopupModel(_model.EdPL, _model.ED.IsReadOnlyStatus(), coverageDataRows, GoToSketch, sizesDoc, _model.IsExpressView);
                var editGroupingPopupPresenter = new EditGroupingPopupPresenter(_editGroupingPopupModel, coverageDataRows, Model)
                {
                    Marks = _model.GetSelectedIDs(),
                    IsSelectedEditGroup = edit
                };

                editGroupingPopupPresenter.WindowClosedEvent += editGroupingModel =>
                {
                    // UpdateRoomPaths takes the marks by ref, so it can change the variable passed
                    // in.
                    var roommarks = editGroupingModel.Marks.GetMarkedGrpIDs();
                    var marks = editGroupingModel.Marks;
                    if(roommarks.Length == 1)
                        _model.UpdateRoomPaths(roommarks[0],ref marks);
                    _model.ResetGroupingCache();
                };
                
                // The presenter is handed to the view's OnDimension delegate through
                // SysAction.RunAction.
                SysAction.RunAction(OnDimension, editGroupingPopupPresenter);
            });
        }

        /// <summary>
        /// These delegates are stored on the model; the presenter exposes them so the view can
        /// assign them.
        /// </summary>
        public Action<GroupingPadFormPresenter> OnGroup
        {
            get { return _model.OnGroup; }
            set { _model.OnGroup = value; }
        }

        public Action OnBeforeAdd
        {
            get { return _model.OnBeforeAdd; }
            set { _model.OnBeforeAdd = value; }
        }

        public Action OnAfterAdd
        {
            get { return _model.OnAfterAdd; }
            set { _model.OnAfterAdd = value; }
        }

        public Action<GroupingPadFormPresenter> OnAdd
        {
            get { return _model.OnAdd; }
            set { _model.OnAdd = value; }
        }

        public Action<EditGroupingPopupPresenter> OnDimension
        {
            get { return _model.OnDimension; }
            set { _model.OnDimension = value; }
        }

        /// <summary>
        /// Acts only when the view has set NavigateToSketch: it navigates first, then zooms to the
        /// group if the sketch workspace exists.
        /// </summary>
        public void GoToSketch(int id, string sketch, bool toExtents)
        {
            if (NavigateToSketch != null)
            {
                NavigateToSketch();
                if (_model.ED.SketchHost.Workspace != null)
                    _model.ED.SketchHost.Workspace.ZoomToGroup(id, sketch, toExtents);
            }
        }

        public Action NavigateToSketch;

        /// <summary>
        /// Flips one group's mark by its ID; a null info is ignored.
        /// </summary>
        public void ToggleGroupSelect([CanBeNull] GroupingFilterInfo grpInfo)
        {
            if (grpInfo != null)
            {
                if (!grpInfo.IsSelected)
                {
                    MarkSelections(new List<int> { grpInfo.ID });
                }
                else
                {
                    UnMarkSelections(new List<int> { grpInfo.ID });
                }
            }
        }        
        
        /// <summary>
        /// Sets every node and sub-node, then asks the view to reapply expansion if it supplied
        /// RestoreExpandedState.
        /// </summary>
        private void ExpandAll(bool expand)
        {
            SetExpandedState(expand, GroupingFilterInfoData);
            if (RestoreExpandedState != null)
                RestoreExpandedState();
        }

        /// <summary>
        /// Recurses into each node's SubGroups, so the whole subtree below each top-level item gets
        /// the same state.
        /// </summary>
        private void SetExpandedState(bool expand, ObservableCollection<GroupingFilterInfo> data)
        {
            foreach (var grp in data)
            {
                grp.IsExpanded = expand;
                SetExpandedState(expand, grp.SubGroups);
            }
        }

        public Action RestoreExpandedState;
        /// <summary>
        /// View-supplied actions: the bool is true for expand or select and false for collapse or
        /// deselect, and the int is ClickedSelection.
        /// </summary>
        public Action<bool, int> ExpandGroupingItem;
        public Action<bool, int> SelectGroupingItem;
        /// <summary>
        /// Refresh here means reapplying the view's expansion state; it expects the view to have
        /// assigned RestoreExpandedState before the tree/list switch or a filter update reaches it.
        /// </summary>
        private void Refresh()
        {
            RestoreExpandedState();
        }

        /// <summary>
        /// Deletes only when the dialog was accepted; cancelling changes nothing.
        /// </summary>
        private void GroupingDeleteViewClosed(GroupingDeleteViewModel model)
        {
            if (model.DialogAccepted)
            {
                _model.DeleteGrouping(model);
            }
        }

        /// <summary>
        /// Keeps the selection across a filter rebuild: it saves the marked IDs, lets the model
        /// refilter, re-marks the saved IDs and then refreshes the view.
        /// </summary>
        private void UpdateFilter()
        {
            List<int> tempSel = _model.GetSelections();
            _model.UpdateFilter();            
            _model.MarkAllSelections(tempSel);
            Refresh();
        }

        public Action StopKeepingOpen;

        public Action<EstGroupSLPresenter> PresentEstGroupSLView;

        /// <summary>
        /// Pass-through to a delegate stored on the model, like OnGroup.
        /// </summary>
        public Action<LinDupPresenter> ShowLinDupView
        {
            get { return _model.ShowLinDupView; }
            set { _model.ShowLinDupView = value; }
        }

        public Action<LineItemPadDialogPresenter> ShowLineItemPadDialogView
        {
            get { return _model.ShowLineItemPadDialogView; }
            set { _model.ShowLineItemPadDialogView = value; }
        }

        /// <summary>
        /// Invokes each handler combined into GroupingNotify, including the model's handler added
        /// in Initialized.
        /// </summary>
        private void OnGroupingNotify(GroupingNotification notification)
        {
            Action<GroupingNotification> handler = GroupingNotify;
            if (handler != null) handler(notification);
        }
        public Action<GroupingNotification> GroupingNotify;

        #region GlobalChanges
        public Action<GlobalChangesPresenter> PresentGlobalChanges;

        /// <summary>
        /// Builds a global-changes model for the selected groups and the line item IDs gathered
        /// from them. The presenter is created only after the model's asynchronous init completes,
        /// and is then handed to PresentGlobalChanges.
        /// </summary>
        public void GlobalChanges()
        {
            GroupMarks ids = _model.GetSelectedIDs();
            IDRefList linIds = _model.ED.GetLINIdsForMarkedGroups(ids);
            GlobalChangesModel model = new GlobalChangesModel(
                _model.EdPL,
                new GlobalEstChangesReturn(),
                linIds, ids, false, true);

            model.InitAsync(() =>
            {                
                GlobalChangesPresenter p = new GlobalChangesPresenter(model);
                Core.Sys.SysAction.RunAction(PresentGlobalChanges, p);
            });
        }

        /// <summary>
        /// Runs after global changes finish: applies any pending grouping work through TabChanged,
        /// then sends a refresh message on the estimate's messenger.
        /// </summary>
        public void GlobalChangesFinished()
        {
            TabChanged();
            EstimateMessenger.GetMessenger(_model.ED)
                .Send(new XCRefreshMessage(true));
        }
        #endregion

        /// <summary>
        /// Marking by category and selector info is delegated to the model.
        /// </summary>
        public void MarkFromInfo(object sender, CategoryInfo cat, SelectorInfo sel)
        {
            _model.MarkFromInfo(cat, sel);
        }

        /// <summary>
        /// Invoked by the SAVE_MACRO and RETRIEVE_MACRO codes in HandleEvent when assigned.
        /// </summary>
        public Action SaveMacro;
        public Action RetrieveMacro;
        #endregion
        #endregion
    }

}
