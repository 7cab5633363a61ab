/*
 * Exposes a SmartListModel to the view layer by forwarding almost every event, property and method
 * straight to the wrapped model held in _model, so the view binds to the presenter while the model
 * owns the state and logic. Change notifications flow back through a PropertyChanged subscription
 * made in the constructor, which re-raises each property name through OnChange. Only ComboBoxWidth
 * and SmartComboBoxValueChanged are stored here rather than in the model. CleanUpMemory ends the
 * link: it unsubscribes and, for a model that is not shared, drops the reference, after which the
 * forwarding members can no longer be used.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Core.Data;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Core.MP.Model;
using Core.MP.ViewModel;
using System.Collections.ObjectModel;

namespace Core.MP.Presenter
{
  /// <summary>
  /// Wraps a SmartListModel. Event accessors attach the caller's handler directly to the matching
  /// model event, so the handler receives whatever sender and arguments the model raises with.
  /// </summary>
  public class SmartListPresenter : Presenter<SmartListModel>
  {
    #region Constructor

    /// <summary>
    /// True when the model may also be used by other owners; CleanUpMemory then keeps the model
    /// reference instead of clearing it.
    /// </summary>
    private bool _sharedModel;

#pragma warning disable 1591
    /// <summary>
    /// The model is required and is handed to the base presenter, which makes it available here as
    /// _model. sharedModel defaults to false, so by default CleanUpMemory releases the model.
    /// </summary>
    public SmartListPresenter(SmartListModel model, bool sharedModel = false)
      : base(model)
    {
      // Subscribing here is what keeps bindings on the presenter current; without it, changes made
      // inside the model would never reach the view through this object.
      _model.PropertyChanged += _model_PropertyChanged;
      // Written to the field rather than the property, so no ComboBoxWidth change notification is
      // raised during construction.
      _comboBoxWidth = 50;
      // Creates the remote-search apply command; it must exist before the view binds to
      // OnRemoteSearchApplyCommand.
      InitCommands();
      _sharedModel = sharedModel;
    }

    public override void Initialized()
    {
      TestEvents();
    }

    private static void TestEvents()
    {
      
    }
#pragma warning restore 1591

    /// <summary>
    /// Initiates Commands
    /// </summary>
    private void InitCommands()
    {
      // A RelayCommand built without a can-execute delegate, so it reports itself as always
      // executable; executing it goes through OnApplyClicked to the model's OnApplyClicked.
      OnRemoteSearchApplyCommand = new GalaSoft.MvvmLight.Command.RelayCommand(OnApplyClicked);
    }

    #endregion End of Constructor

    #region Pass Through Properties
#pragma warning disable 1591

    /// <summary>
    /// Forwards to a static event on SmartListModel, so a handler added here is shared by every
    /// smart list rather than tied to this instance, and it stays referenced by the static event
    /// until it is removed again.
    /// </summary>
    public static event SmartListModel.SmartListSaveHandler SaveSLSettings
    {
      add { SmartListModel.SaveSLSettings += value; }
      remove { SmartListModel.SaveSLSettings -= value; }
    }

    public static event SmartListModel.SmartListRestoreHandler RestoreSLSettings
    {
      add { SmartListModel.RestoreSLSettings += value; }
      remove { SmartListModel.RestoreSLSettings -= value; }
    }

    /// <summary>
    /// Instance events from here on subscribe to this presenter's own model; subscribing through
    /// two presenters that share one model attaches the handler to the same model event twice.
    /// </summary>
    public event VoidDelegate ResetSearchEvent
    {
      add { _model.ResetSearchEvent += value; }
      remove { _model.ResetSearchEvent -= value; }
    }

    public event EventHandler SelectionChanged
    {
      add { _model.SelectionChanged += value; }
      remove { _model.SelectionChanged -= value; }
    }

    public event EventHandler PrintMenuClick
    {
      add { _model.PrintMenuClick += value; }
      remove { _model.PrintMenuClick -= value; }
    }

    public event EventHandler PrintPreviewMenuClick
    {
      add { _model.PrintPreviewMenuClick += value; }
      remove { _model.PrintPreviewMenuClick -= value; }
    }

    public event EventHandler ExcelMenuClick
    {
      add { _model.ExcelMenuClick += value; }
      remove { _model.ExcelMenuClick -= value; }
    }

    public event EventHandler SaveSmartListSettings
    {
      add { _model.SaveSmartListSettings += value; }
      remove { _model.SaveSmartListSettings -= value; }
    }

    public event SmartListModel.MessageDelegate DisplayWarning
    {
      add { _model.DisplayWarning += value; }
      remove { _model.DisplayWarning -= value; }
    }

    public event SmartListModel.MessageDelegate DisplaySeriousError
    {
      add { _model.DisplaySeriousError += value; }
      remove { _model.DisplaySeriousError -= value; }
    }

    public event EventHandler InsertKeyEvent
    {
      add { _model.InsertKeyEvent += value; }
      remove { _model.InsertKeyEvent -= value; }
    }

    public event SmartListModel.SelectKeysDelegate SelectKeys
    {
      add { _model.SelectKeys += value; }
      remove { _model.SelectKeys -= value; }
    }

    public event EventHandler NoneLinkClick
    {
      add { _model.NoneLinkClick += value; }
      remove { _model.NoneLinkClick -= value; }
    }

    public event EventHandler OkButtonClick
    {
      add { _model.OkButtonClick += value; }
      remove { _model.OkButtonClick -= value; }
    }

    public event EventHandler AddButtonClick
    {
      add { _model.AddButtonClick += value; }
      remove { _model.AddButtonClick -= value; }
    }

    public event EventHandler CancelButtonClick
    {
      add { _model.CancelButtonClick += value; }
      remove { _model.CancelButtonClick -= value; }
    }

    public event SmartListModel.SelectedRowEventHandler EditButtonClick
    {
      add { _model.EditButtonClick += value; }
      remove { _model.EditButtonClick -= value; }
    }

    public event SmartListModel.SelectedRowEventHandler ViewButtonClick
    {
      add { _model.ViewButtonClick += value; }
      remove { _model.ViewButtonClick -= value; }
    }

    public event SmartListModel.SelectedRowEventHandler OpenButtonClick
    {
      add { _model.OpenButtonClick += value; }
      remove { _model.OpenButtonClick -= value; }
    }

    public event SmartListModel.SelectedRowEventHandler UpButtonClick
    {
      add { _model.UpButtonClick += value; }
      remove { _model.UpButtonClick -= value; }
    }

    public event SmartListModel.SelectedRowEventHandler DownButtonClick
    {
      add { _model.DownButtonClick += value; }
      remove { _model.DownButtonClick -= value; }
    }

    public event EventHandler CopyMenuClick
    {
      add { _model.CopyMenuClick += value; }
      remove { _model.CopyMenuClick -= value; }
    }

    public event EventHandler PasteMenuClick
    {
      add { _model.PasteMenuClick += value; }
      remove { _model.PasteMenuClick -= value; }
    }

    public event EventHandler CountMenuClick
    {
      add { _model.CountMenuClick += value; }
      remove { _model.CountMenuClick -= value; }
    }

    public event EventHandler DuplicateMenuClick
    {
      add { _model.DuplicateMenuClick += value; }
      remove { _model.DuplicateMenuClick -= value; }
    }

    public event EventHandler SelectAllMenuClick
    {
      add { _model.SelectAllMenuClick += value; }
      remove { _model.SelectAllMenuClick -= value; }
    }

    public event SmartListModel.SelectedRowEventHandler DeleteButtonClick
    {
      add { _model.DeleteButtonClick += value; }
      remove { _model.DeleteButtonClick -= value; }
    }

    /// <summary>
    /// The presenter's event name differs from the model's: this one maps to GridRowDoubleClick.
    /// </summary>
    public event EventHandler MouseDoubleClick
    {
      add { _model.GridRowDoubleClick += value; }
      remove { _model.GridRowDoubleClick -= value; }
    }

    /// <summary>
    /// Maps to the model's Grid_LeftButtonDown event, which is raised for presses on the grid as a
    /// whole, as opposed to RowMouseLeftButtonDown below.
    /// </summary>
    public event EventHandler MouseLeftButtonDown
    {
      add { _model.Grid_LeftButtonDown += value; }
      remove { _model.Grid_LeftButtonDown -= value; }
    }

    /// <summary>
    /// Maps to the model's Row_LeftButtonDown event, whose handler type also carries the selected
    /// row.
    /// </summary>
    public event SmartListModel.SelectedRowEventHandler RowMouseLeftButtonDown
    {
      add { _model.Row_LeftButtonDown += value; }
      remove { _model.Row_LeftButtonDown -= value; }
    }

    public event SmartListModel.SetButtonDockSideDelegate ButtonListDockSideChanged
    {
      add { _model.ButtonListDockSideChanged += value; }
      remove { _model.ButtonListDockSideChanged -= value; }
    }

    /// <summary>
    /// Callback-style confirmation: the handler receives a message and an Action&lt;bool&gt; to
    /// call with the user's answer, so the decision can be delivered after the handler returns.
    /// </summary>
    public event Action<string, Action<bool>> ConfirmDelete
    {
      add { _model.ConfirmDelete += value; }
      remove { _model.ConfirmDelete -= value; }
    }

    /// <summary>
    /// A Func event lets the model ask the view for its current selection. If several handlers are
    /// attached, invoking the delegate yields only the last handler's return value.
    /// </summary>
    public event Func<List<SmartListRow>> GetSelectedRows
    {
      add { _model.GetSelectedRows += value; }
      remove { _model.GetSelectedRows -= value; }
    }

    /// <summary>
    /// Lets the model ask the view to select a given row.
    /// </summary>
    public event Action<SmartListRow> SelectRow
    {
      add { _model.SelectRow += value; }
      remove { _model.SelectRow -= value; }
    }

    /// <summary>
    /// Like GetSelectedRows, a question raised by the model and answered by the view's return
    /// value; with several handlers only the last result counts.
    /// </summary>
    public event Func<string, Result> AskYesNoCancelQuestion
    {
      add { _model.AskYesNoCancelQuestion += value; }
      remove { _model.AskYesNoCancelQuestion -= value; }
    }

    public event EventHandler RestoreGridViewSettings
    {
      add { _model.RestoreGridViewSettings += value; }
      remove { _model.RestoreGridViewSettings -= value; }
    }

    public event SmartListModel.InfoMessageDelegate InfoMessage
    {
      add { _model.InfoMessage += value; }
      remove { _model.InfoMessage -= value; }
    }

    /// <summary>
    /// The properties below are plain pass-throughs: reads and writes go straight to the model, and
    /// any change notification comes back through _model_PropertyChanged.
    /// </summary>
    public bool SetFocusOnRemoteSearch
    {
      get{ return _model.SetFocusOnRemoteSearch; }
      set{ _model.SetFocusOnRemoteSearch = value; }
    }

    public object Payload
    {
      get{ return _model.Payload; }
      set{ _model.Payload = value;}
    }

    public bool IsDragInitialized
    {
      get { return _model.IsDragInitialized; }
      set { _model.IsDragInitialized = value; }
    }
    
    public object DataFiles
    {
      get { return _model.DataFiles; }
      set { _model.DataFiles = value; }
    }

    public bool IsDragStartedByMyself
    {
      get { return _model.IsDragStartedByMyself; }
      set { _model.IsDragStartedByMyself = value; }
    }
    
    public string DragActionContent
    {
      get { return _model.DragActionContent; }
      set { _model.DragActionContent = value; }
    }

    public string SelectedColumnName
    {
      get { return _model.SelectedColumnName; }
      set { _model.SelectedColumnName = value; }
    }

    public string SearchTBText
    {
      get { return _model.SearchTBText; }
      set { _model.SearchTBText = value; }
    }

    public string UniqueColumnName
    {
      get { return _model.UniqueColumnName; }
      set { _model.UniqueColumnName = value; }
    }

    public bool IsGridEnabled
    {
      get { return _model.IsGridEnabled; }
      set { _model.IsGridEnabled = value; }
    }

    public bool DragAllowed
    {
      get{ return _model.DragAllowed; }
      set{ _model.DragAllowed = value; }
    }

    public bool DropAllowed
    {
      get { return _model.DropAllowed; }
      set { _model.DropAllowed = value; }
    }

    public bool DragDropAllowedWithinList
    {
      get { return _model.DragDropAllowedWithinList; }
      set { _model.DragDropAllowedWithinList = value; }
    }

    public SmartListModel.GridLinesVisibilityEnum GridLinesVisibility
    {
      get { return _model.GridLinesVisibility; }
      set { _model.GridLinesVisibility = value; }
    }

    public bool SetAlternateRowColor
    {
      get { return _model.SetAlternateRowColor; }
      set { _model.SetAlternateRowColor = value; }
    }

    public SmartListRow CurrentItem
    {
      get { return _model.CurrentItem; }
      set { _model.CurrentItem = value; }
    }

    /// <summary>
    /// This group has getters only, so these options can be read but not changed through the
    /// presenter.
    /// </summary>
    public bool AllowOKWhenNoneSelected
    {
      get { return _model.AllowOKWhenNoneSelected; }
    }

    public bool AllowOKWhenMultipleItemSelected
    {
      get { return _model.AllowOKWhenMultipleItemSelected; }
    }

    public bool AllowEditWhenMultipleItemSelected
    {
      get { return _model.AllowEditWhenMultipleItemSelected; }
    }

    public bool OverrideExportGrid
    {
      get { return _model.OverrideExportGrid; }
    }

    public bool NoFirstItemSelect
    {
      get { return _model.NoFirstItemSelect; }
    }

    public bool SetNoSelect
    {
      get { return _model.SetNoSelect; }
    }
    
    public bool UseNoneItemLink
    {
      get { return _model.UseNoneItemLink; }
    }

    public bool ReadOnly
    {
      get { return _model.ReadOnly; }
    }

    public bool AutoExpandGroups
    {
      get { return _model.AutoExpandGroups; }
      set { _model.AutoExpandGroups = value; }
    }

    public SmartListModel.SLFlags Flags
    {
      get{ return _model.Flags; }
      set{ _model.Flags = value; }
    }
    
    public SmartListModel.Themes SmartListTheme
    {
      get{ return _model.SmartListTheme; }
      set{ _model.SmartListTheme = value; }
    }

    public bool StateSaved
    {
      get { return _model.StateSaved; }
      set { _model.StateSaved = value; }
    }

    public SmartListModel.SmartListIDEnum SmartListID
    {
      get { return _model.SmartListID; }
      set { _model.SmartListID = value; }
    }

    public ViewDoc OriginalState
    {
      get { return _model.OriginalState; }
      set { _model.OriginalState = value; }
    }

    public ViewDoc SavedState
    {
      get { return _model.SavedState; }
      set { _model.SavedState = value; }
    }
    
    public double ForcedGridHeight
    {
      get { return _model.ForcedGridHeight; }
      set { _model.ForcedGridHeight = value; }
    }

    public List<string> AlwaysExportColumns
    {
      get { return _model.AlwaysExportColumns; }
      set { _model.AlwaysExportColumns = value; }
    }

    public List<string> NeverExportColumns
    {
      get { return _model.NeverExportColumns; }
      set { _model.NeverExportColumns = value; }
    }

    public bool PrintLandscape
    {
      get { return _model.PrintLandscape; }
      set { _model.PrintLandscape = value; }
    }

    public string ShortName
    {
      get { return _model.ShortName; }
      set { _model.ShortName = value; }
    }

    public string SmartListPrintTitle
    {
      get { return _model.SmartListPrintTitle; }
      set { _model.SmartListPrintTitle = value; }
    }

    public List<object[]> SelectedKeys
    {
      get { return _model.SelectedKeys; }
      set { _model.SelectedKeys = value; }
    }

    public bool DeleteKeyEnabled
    {
      get { return _model.DeleteKeyEnabled; }
      set { _model.DeleteKeyEnabled = value; }
    }
    /// <summary>
    /// Forwards the choice between the header context menu and the other menu, with a visibility
    /// flag, to the model, which rebuilds the ContextMenu collection exposed below.
    /// </summary>
    public void SwitchContextMenu(bool toHeader, bool isVisibleHideThis)
    {
      _model.SwitchContextMenu(toHeader, isVisibleHideThis);
    }

    public ObservableCollection<ContextMenuController> ContextMenu
    {
	    get { return _model.ContextMenu; }
    }

    public bool SkipStandardDeleteValidation
    {
      get { return _model.SkipStandardDeleteValidation; }
      set { _model.SkipStandardDeleteValidation = value; }
    }

    public bool AllowMultipleSelection
    {
      get { return _model.AllowMultipleSelection; }
      set { _model.AllowMultipleSelection = value; }
    }

    public string NoneItemText
    {
      get { return _model.NoneItemText; }
      set { _model.NoneItemText = value; }
    }

    public bool ShowRowIndicator
    {
      get { return _model.ShowRowIndicator; }
      set { _model.ShowRowIndicator = value; }
    }

    public bool ShowGroupPanel
    {
      get { return _model.ShowGroupPanel; }
      set { _model.ShowGroupPanel = value; }
    }

    public bool ShowSmartComboBox
    {
      get { return _model.ShowSmartComboBox; }
      set { _model.ShowSmartComboBox = value; }
    }

    public bool ShowRemotePanel
    {
      get { return _model.ShowRemotePanel; }
      set { _model.ShowRemotePanel = value; }
    }

    public bool ShowSearchPanel
    {
      get { return _model.ShowSearchPanel; }
      set { _model.ShowSearchPanel = value; }
    }

    public bool ShowButtonsPanel
    {
      get { return _model.ShowButtonsPanel; }
      set { _model.ShowButtonsPanel = value; }
    }

    public bool ShowComboBox
    {
      get { return _model.ShowComboBox; }
      set { _model.ShowComboBox = value; }
    }

    /// <summary>
    /// The only width kept on the presenter itself rather than on the model; it starts at 50 from
    /// the constructor.
    /// </summary>
    private int _comboBoxWidth;
    public int ComboBoxWidth
    {
      get { return _comboBoxWidth; }
      set
      {
        // Notifies only on a real change: with the value at 50, setting 50 again raises nothing,
        // while setting 80 stores it and raises ComboBoxWidth.
        if (value != _comboBoxWidth)
        {
          _comboBoxWidth = value;
          OnChange("ComboBoxWidth");
        }
      }
    }

    public ObservableCollection<SmartListRow> ListData
    {
      get { return _model.ListData; }
    }

    public List<ViewFilter> FilteredViews
    {
      get { return _model.FilteredViews; }
      set { _model.FilteredViews = value; }
    }

    public ViewFilter CurrentViewFilter
    {
      get { return _model.CurrentViewFilter; }
      set { _model.CurrentViewFilter = value; }
    }
    
    public List<SmartListColumn> ColumnsList
    {
      get { return _model.ColumnsList; }
    }
    
    public SmartListModel.ButtonListDockSide ButtonListDockSide
    {
      get { return _model.ButtonListDockingSide; }
      set { _model.ButtonListDockingSide = value; }
    }
    
    public ObservableCollection<SmartItem> SmartComboBoxData
    {
      get { return _model.SmartComboBoxData; }
      set { _model.SmartComboBoxData = value; }
    }
    
    /// <summary>
    /// Writes go to the model, but the setter also records that the selection was set from outside.
    /// </summary>
    public SmartItem SmartComboBoxSelectedValue
    {
      get { return _model.SmartComboBoxSelectedValue; }
      set
      {
        _model.SmartComboBoxSelectedValue = value;
        // Set on every assignment, even when the same item is assigned again; nothing in this
        // class clears it back to false.
        SmartComboBoxValueChanged = true;
      }
    }

    /// <summary>
    /// Flag raised by the SmartComboBoxSelectedValue setter; kept on the presenter, not the model.
    /// </summary>
    public bool SmartComboBoxValueChanged { get; set; }

    public bool ShowSmartListTextInSmartComboBox
    {
      get { return _model.ShowSmartListTextInSmartComboBox; }
      set { _model.ShowSmartListTextInSmartComboBox = value; }
    }

    public string RemoteSearchText
    {
      get { return _model.RemoteSearchText; }
      set { _model.RemoteSearchText = value; }
    }

    public bool AutoSort
    {
      get { return _model.AutoSort; }
      set { _model.AutoSort = value; }
    }

    public bool IsEnabledApplyBtn
    {
      get { return _model.IsEnabledApplyBtn; }
      set { _model.IsEnabledApplyBtn = value; }
    }

    /// <summary>
    /// Add ButtonController
    /// </summary>
    public ButtonController AddButton
    {
      get { return _model.AddButton; }
    }

    /// <summary>
    /// Edit Button Controller
    /// </summary>
    public ButtonController EditButton
    {
      get { return _model.EditButton; }
    }

    /// <summary>
    /// Cancel ButtonController
    /// </summary>
    public ButtonController CancelButton
    {
      get { return _model.CancelButton; }
    }

    /// <summary>
    /// Delete ButtonController
    /// </summary>
    public ButtonController DeleteButton
    {
      get { return _model.DeleteButton; }
    }

    /// <summary>
    /// View ButtonController
    /// </summary>
    public ButtonController ViewButton
    {
      get { return _model.ViewButton; }
    }

    /// <summary>
    /// Open ButtonController
    /// </summary>
    public ButtonController OpenButton
    {
      get { return _model.OpenButton; }
    }

    /// <summary>
    /// OK ButtonController
    /// </summary>
    public ButtonController OkButton
    {
      get { return _model.OkButton; }
    }

    /// <summary>
    /// Up Button
    /// </summary>
    public ButtonController UpButton
    {
      get { return _model.UpButton; }
    }

    /// <summary>
    /// Down Button
    /// </summary>
    public ButtonController DownButton
    {
      get { return _model.DownButton; }
    }

    /// <summary>
    /// Options Button
    /// </summary>
    [NotNull]
    public ButtonDropDownController OptionsButton
    {
      get { return _model.OptionsButton; }
    }

    public ButtonListModel ButtonList
    {
      get { return _model.ButtonList; }
    }

    public bool WaitingForData
    {
      get { return _model.WaitingForData; }
    }

#pragma warning restore 1591
    #endregion // End of Pass Through Properties

    /// <summary>
    /// Relays each model property name unchanged, so a binding on a presenter property raises only
    /// when the model reports the same name.
    /// </summary>
    void _model_PropertyChanged(string propertyName)
    {
      OnChange(propertyName);
    }

    #region Delete Properties

    /// <summary>
    /// Confirmation step for AgDelete; it must be assigned before AgDelete is called, because
    /// AgDelete invokes it without a null check.
    /// </summary>
    public Func<bool> AgConfirmDelete { get; set; }

    public void AgDelete(IEnumerable<SmartListRow> toDelete)
    {
      // Rows are deleted only when the confirmation returns true; returning false leaves the list
      // untouched.
      if (AgConfirmDelete())
      {
        _model.AgDeleteRows(toDelete);
      }
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Suppress ListData update notifications.
    /// </summary>
    public void SuppressNotifications()
    {
      _model.SuppressNotifications();
    }

    /// <summary>
    /// Resume ListData update notifications.
    /// </summary>
    public void ResumeNotifications()
    {
      _model.ResumeNotifications();
    }

    /// <summary>
    /// Get the current Grid Data (ListData is the unfiltered list) as a new list.
    /// </summary>
    /// <remarks>
    /// If a smartlist is showing rows 1 to 10, this method will only give you rows 1 to 10.
    /// If you want all rows, simply access ListData directly.
    /// </remarks>
    /// <returns>A new list which contains all the objects currently in the smartlist</returns>
    [NotNull]
    public IEnumerable<T> GetDataCopy<T>() where T : SmartListRow
    {
      return _model.GetDataCopy<T>() ;
    }

    public void ClearSmartList()
    {
      _model.ClearSmartList();
    }

    /// <summary>
    /// Null data is allowed here and is passed to the model's RefreshList unchanged.
    /// </summary>
    public void RefreshList<T>([CanBeNull] IEnumerable<T> data) where T:SmartListRow
    {
      _model.RefreshList(data);
    }

    /// <summary>
    /// After this call on a non-shared model, the presenter holds no model, so every forwarding
    /// member would throw a NullReferenceException; call nothing else on the presenter afterwards.
    /// </summary>
    public void CleanUpMemory()
    {
      _model.PropertyChanged -= _model_PropertyChanged;
      // A shared model is still in use by its other owners, so only the subscription is removed
      // and the reference is kept.
      if (!_sharedModel)
      {
        _model = null;
      }
    }

    public void SetListData(IEnumerable<SmartListRow> listData)
    {
      _model.SetListData(listData);
    }

    public void SetSelectKeys()
    {
      _model.SetSelectKeys();
    }

    /// <summary>
    /// Selection is driven by keys: the key list is built first and then applied through
    /// SetSelectKeys.
    /// </summary>
    public void SelectDeSelectAll(bool select)
    {
      // ListData is the unfiltered list, so selecting takes the keys of every loaded row,
      // including rows hidden by a filter; deselecting assigns a new empty list.
      SelectedKeys = select ? GetKeys(ListData) : new List<object[]>();

      // Must follow the assignment above, because SetSelectKeys applies whatever SelectedKeys
      // holds at that moment.
      SetSelectKeys();
    }

    public SmartListColumn FindColumn(string uniqueName)
    {
      return _model.FindColumn(uniqueName);
    }

    public ContextMenuController FindContextMenu(string contextMenuName)
    {
      return _model.FindContextMenu(contextMenuName);
    }

    /// <summary>
    /// Turns rows into their key arrays through the model; SelectDeSelectAll relies on this to
    /// select every row in ListData.
    /// </summary>
    public List<object[]> GetKeys(IEnumerable<SmartListRow> rows)
    {
      return _model.GetKeys(rows);
    }

    /// <summary>
    /// Handles behaviour when delete is pressed
    /// </summary>
    public void DeleteKeyPressed()
    {
      _model.DeleteKeyPressed();
    }

    /// <summary>
    /// Handles behaviour when escape is pressed.
    /// </summary>
    public void EscKeyPressed(bool isRemoteSearchFocused)
    {
      // The flag tells the model whether the remote search box has focus, so Escape can be handled
      // for that box instead of for the list.
      _model.EscKeyPressed(isRemoteSearchFocused);
    }

    /// <summary>
    /// Handles behaviour when enter is pressed.
    /// </summary>
    public void EnterKeyPressed(bool isRemoteSearchFocused)
    {
      // Enter is forwarded with the same focus flag as Escape, so the model can act on the remote
      // search box when it has focus.
      _model.EnterKeyPressed(isRemoteSearchFocused);
    }

    public void InsertKeyPressed()
    {
      _model.InsertKeyPressed();
    }

    /// <summary>
    /// Has the EventHandler signature so it can be attached directly to a click event; the sender
    /// and arguments are not passed on to the model.
    /// </summary>
    public void NoneLinkClicked(object sender, EventArgs e)
    {
      _model.NoneLinkClicked();
    }

    public void EmptyAreaDoubleClicked()
    {
      _model.EmptyAreaDoubleClicked();
    }

    /// <summary>
    /// Handles a cell that has been edited.
    /// </summary>
    /// <param name="cell">The cell that has been edited</param>
    /// <param name="parentRow">The parent row of the cell</param>
    /// <param name="newValue">The new value of the cell</param>
    /// <param name="oldValue">The old value of the cell</param>
    /// <param name="cellName">The name of the Column</param>
    public void CellEdited(object cell, SmartListRow parentRow, object newValue, object oldValue, string cellName)
    {
      // Both old and new values are forwarded, so the model receives the edit together with the
      // value it replaces.
      _model.CellEdited(cell, parentRow, newValue, oldValue, cellName);
    }

    /// <summary>
    /// Loose formatting of a row
    /// </summary>
    public string ModifyCellEditContents(SmartListRow parentRow, string cellName, string currentText)
    {
      return _model.ModifyCellEditContents(parentRow, cellName, currentText);
    }

    /// <summary>
    /// Called for each cell as it loads, with the column name, value and owning row passed through
    /// to the model.
    /// </summary>
    public void Grid_CellLoaded(object sender, EventArgs e, string cellName, object cellValue, SmartListRow parentRow)
    {
      _model.Grid_CellLoaded(sender, e, cellName, cellValue, parentRow);
    }

    /// <summary>
    /// A row in the SmartList has been loaded
    /// </summary>
    public void Grid_RowLoaded(object sender, EventArgs e, SmartListRow row)
    {
      _model.Grid_RowLoaded(sender, e, row);
    }

    /// <summary>
    /// When SelectionChanged occurs inside the Grid, we tie it into our SelectionChanged Event.
    /// </summary>
    public void Grid_SelectionChanged()
    {
      _model.Grid_SelectionChanged();
    }

    /// <summary>
    /// When Mouse LeftButton is down on the grid.
    /// </summary>
    public void Grid_LeftButtonDown(object sender, EventArgs e)
    {
      _model.OnGrid_LeftButtonDown(sender, e);
    }

    /// <summary>
    /// When Mouse LeftButton is down on the row.
    /// </summary>
    public void Row_LeftButtonDown(object sender, EventArgs e)
    {
      _model.OnRow_LeftButtonDown(sender, e);
    }

    /// <summary>
    /// OnRowDoubleClicked
    /// </summary>
    public void OnRowDoubleClicked(object sender, EventArgs e)
    {
      _model.OnRowDoubleClicked(sender, e);
    }

    /// <summary>
    /// Enables Select All across all the Smartlists
    /// </summary>
    /// <param name="enable"></param>
    protected void EnableSelectAll(bool enable)
    {
      // Protected, so only this class and derived presenters can switch Select All on or off.
      _model.EnableSelectAll(enable);
    }

    /// <summary>
    /// Retrieve Saved State
    /// </summary>
    public void RetireveSavedState(bool overwriteCurState)
    {
      _model.RetireveSavedState(overwriteCurState);
    }

    /// <summary>
    /// Save Settings
    /// </summary>
    public void SaveSettings(ViewDoc currentView)
    {
      _model.SaveSettings(currentView);
    }

    /// <summary>
    /// Saves the SmartList saved state settings.
    /// </summary>
    public void SaveSmartListSavedStateSettings()
    {
      _model.SaveSmartListSavedStateSettings();
    }

    /// <summary>
    /// Target of OnRemoteSearchApplyCommand; forwards the apply action to the model.
    /// </summary>
    private void OnApplyClicked()
    {
      _model.OnApplyClicked();
    }

    public void SmartComboBoxSelectionChanged()
    {
      // Reads Content from the current SmartComboBoxSelectedValue, so a value must be selected
      // before this is called, otherwise the access throws. The model's RemovedItem is passed back
      // in alongside it.
      _model.SmartComboBoxSelectionChanged(SmartComboBoxSelectedValue.Content, _model.RemovedItem);
    }

    public virtual void OpenSmartList()
    {
      // Virtual, so derived presenters can change how a list is opened; by default the model opens
      // it using its own RemovedItem.
      _model.OpenSmartList(_model.RemovedItem);
    }

    public void FilterComboBoxSelectionChanged(string addedStr, string removedStr)
    {
      // Both the newly selected and the previously selected filter text are forwarded, so the
      // model can compare the two.
      _model.FilterComboBoxSelectionChanged(addedStr, removedStr);
    }

    /// <summary>
    /// Gets the Ok (A) command
    /// </summary>
    protected System.Windows.Input.ICommand OkCommand { get; private set; }

    /// <summary>
    /// Gets the Add (S) command
    /// </summary>
    protected System.Windows.Input.ICommand AddCommand { get; private set; }

    /// <summary>
    /// Gets the Cancel (X) command
    /// </summary>
    protected System.Windows.Input.ICommand CancelCommand { get; private set; }

    /// <summary>
    /// Gets the Edit (E) command
    /// </summary>
    protected System.Windows.Input.ICommand EditCommand { get; private set; }

    /// <summary>
    /// Gets the Delete (D) command
    /// </summary>
    protected System.Windows.Input.ICommand DeleteCommand { get; private set; }

    /// <summary>
    /// Gets the Options (O) command
    /// </summary>
    protected System.Windows.Input.ICommand OptionsCommand { get; private set; }

    /// <summary>
    /// Gets the Up (P) command
    /// </summary>
    protected System.Windows.Input.ICommand UpCommand { get; private set; }

    /// <summary>
    /// Gets the Down (N) command
    /// </summary>
    protected System.Windows.Input.ICommand DownCommand { get; private set; }

    /// <summary>
    /// Gets the SelectAll (Ctrl + A) command
    /// </summary>
    protected System.Windows.Input.ICommand SelecteAllCommand { get; private set; }

    #region OnRemoteSearchApplyCommand
    /// <summary>
    /// The current OnRemoteSearchApplyCommand object.
    /// </summary>
    /// <remarks>
    /// Usage: 
    /// <para>Set this property to set the current OnRemoteSearchApplyCommand object.</para>
    /// <para>Read this property to get the current OnRemoteSearchApplyCommand object.</para>
    /// </remarks>
    public System.Windows.Input.ICommand OnRemoteSearchApplyCommand { get; set; }
    #endregion

    #endregion

    #region Drag Drop

    /// <summary>
    /// Returns the model's answer on whether a drag payload was set, so the caller can decide from
    /// that result whether to go on with the drag.
    /// </summary>
    public bool SetPayload()
    {
      return _model.SetPayload();
    }

    /// <summary>
    /// Asks the model whether the current drag may drop here; the view uses the answer to accept or
    /// refuse the drop.
    /// </summary>
    public bool IsDropPossible()
    {
      return _model.IsDropPossible();
    }

    /// <summary>
    /// Called once a drop has finished, so the model can finish its side of the drop.
    /// </summary>
    public void DropComplete()
    {
      _model.DropComplete();
    }

    public void OnDropQuery()
    {
        
    }

    /// <summary>
    /// Reports the row currently under the dragged item; the next two methods report the blank area
    /// and regions where dropping is not allowed, giving the model the position for each step of
    /// the drag.
    /// </summary>
    public void DraggingOverRow(SmartListRow row)
    {
      _model.DraggingOverRow(row);
    }

    public void DraggingOverBlankArea()
    {
      _model.DraggingOverBlankArea();
    }

    public void DraggingOverNoDropRegion()
    {
      _model.DraggingOverNoDropRegion();
    }
    #endregion
  }
}
