/*
 * Backs a paged list of price lists with commands that act on the current selection: add, open,
 * delete, duplicate, protect, compare and merge, audit, factor, print, data transfer and
 * frequently used items. Setting SelectedItems recomputes the enable flags that bind the context
 * menu. Commands that read or modify a list first request a shared or modify lock from the
 * price-list table, read the document once the lock is granted, and release the lock in a finally
 * block when the work ends. Results go back to the grid through PricelistDataHandler.Refresh, with
 * a reason and sometimes the affected rows. OpenPLData and TransferSingleFile may switch the
 * active profile and switch it back afterwards. Drag support exports the selected lists to
 * temporary files and hands the file paths to the drag payload.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using Core.Busi;
using Core.Data;
using Core.MP.Model;
using Core.MP.ViewModel;
using Core.Sys;
using Core.Interface.ITables;
using Ixrerio.Busi;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.PLData;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Presenter;

namespace Ixrerio.MP.Global.ViewModel
{
  /// <summary>
  /// Rows in SelectedItems are cast to PriceListPagedSlRow throughout, so every selected row must
  /// be of that type or the cast throws.
  /// </summary>
  public class PriceListPagedSlViewModel : PagedSmartListViewModel
  {
    #region Fields

    /// <summary>
    /// State for objects
    /// Technically, could be building-level (State._State), or could be project-level (State._ProjectState)
    /// </summary>
    protected IXm8State _state;

    /// <summary>
    /// Set while OnAdd or OnOpen runs. Only OnAdd checks it, and it returns early when the flag is
    /// already set.
    /// </summary>
    private bool _opening;

    /// <summary>
    /// Document loaded by LoadPLDoc for OpenPLData. It is set back to null when the load fails.
    /// </summary>
    private PLDoc _plDoc;
    /// <summary>
    /// Name of the list that OpenPLData is opening. Later lock checks and warnings use it.
    /// </summary>
    private string _plCode;
    /// <summary>
    /// Profile that was active before OpenPLData switched profiles. ChangeProfile switches back to
    /// it.
    /// </summary>
    private string _origProfileCode;

    /// <summary>
    /// Guard that keeps a second delete from starting while an asynchronous delete is still
    /// pending.
    /// </summary>
    private bool _deleting;
    /// <summary>
    /// Kept so that CleanUpMemory can unsubscribe OnDuplicateClosed from the dialog's close event.
    /// </summary>
    private DuplicatePLDlgPresenter _duplicatePlDlgPresenter;

    private RelayCommand _addCommand;
    private RelayCommand _openCommand;
    private RelayCommand _deleteCommand;
    
    private RelayCommand _duplicateCommand;
    private RelayCommand _pricelistProtectionCommand;
    private RelayCommand _compareMergeCommand;
    private RelayCommand _priceListAuditCommand;
    private RelayCommand _factorUnitPricesCommand;
    private RelayCommand _factorComponentPricesCommand;
    private RelayCommand _printPricelistCommand;
    private RelayCommand _pricelistDataTransferCommand;
    private RelayCommand _frequentlyUsedItemsCommand;

    /// <summary>
    /// Raised by DoDropFiles with the array of dropped file paths.
    /// </summary>
    public event SmartListModel.DropDraggedFilesDelegate DropDraggedFile;

    /// <summary>
    /// Supplied by the view. GeneratePriceListAuditReport calls it without a null check, so it must
    /// be set before an audit is requested.
    /// </summary>
    public Func<object> GetIWin32Window;

    #endregion

    #region  Public Commands

    [NotNull]
    public RelayCommand AddCommand
    {
      get
      {
        // Each command is created on first access and cached, so every binding gets the same
        // instance.
        return _addCommand ?? (_addCommand = new RelayCommand(OnAdd));
      }
    }

    [NotNull]
    public RelayCommand OpenCommand
    {
      get
      {
        return _openCommand ?? (_openCommand = new RelayCommand(OnOpen));
      }
    }

    [NotNull]
    public RelayCommand DeleteCommand
    {
      get
      {
        return _deleteCommand ?? (_deleteCommand = new RelayCommand(OnDelete));
      }
    }

    [NotNull]
    public RelayCommand DuplicateCommand
    {
      get
      {
        return _duplicateCommand ?? (_duplicateCommand = new RelayCommand(OnDuplicate));
      }
    }

    [NotNull]
    public RelayCommand PriceListProtectionCommand
    {
      get
      {
        return _pricelistProtectionCommand ?? (_pricelistProtectionCommand = new RelayCommand(OnPriceListProtection));
      }
    }

    [NotNull]
    public RelayCommand CompareMergeCommand
    {
      get
      {
        return _compareMergeCommand ?? (_compareMergeCommand = new RelayCommand(OnCompareMerge));
      }
    }

    [NotNull]
    public RelayCommand PriceListAuditCommand
    {
      get
      {
        return _priceListAuditCommand ?? (_priceListAuditCommand = new RelayCommand(OnPriceListAudit));
      }
    }

    [NotNull]
    public RelayCommand FactorUnitPricesCommand
    {
      get
      {
        return _factorUnitPricesCommand ?? (_factorUnitPricesCommand = new RelayCommand(OnFactorUnitPrices));
      }
    }

    [NotNull]
    public RelayCommand FactorComponentPricesCommand
    {
      get
      {
        return _factorComponentPricesCommand ?? (_factorComponentPricesCommand = new RelayCommand(OnFactorComponentPrices));
      }
    }

    [NotNull]
    public RelayCommand PrintPriceListCommand
    {
      get
      {
        return _printPricelistCommand ?? (_printPricelistCommand = new RelayCommand(OnPrintPricelist));
      }
    }

    [NotNull]
    public RelayCommand PriceListDataTransferCommand
    {
      get
      {
        return _pricelistDataTransferCommand ?? (_pricelistDataTransferCommand = new RelayCommand(OnPriceListDataTransfer));
      }
    }

    [NotNull]
    public RelayCommand FrequentlyUsedItemsCommand
    {
      get
      {
        return _frequentlyUsedItemsCommand ?? (_frequentlyUsedItemsCommand = new RelayCommand(OnFrequentlyUsedItems));
      }
    }

    #endregion

    #region Properties

    [NotNull]
    public ObservableCollection<IPagedSmartListRow> SelectedItems
    {
      get
      {
        // While no collection is set, each read returns a new empty collection that is not stored.
        // Callers can therefore read Count without a null check.
        return _selectedItems ?? new ObservableCollection<IPagedSmartListRow>();
      }
      set
      {
        _selectedItems = value;
        // The menu flags are recomputed before change notification is raised, so bindings read
        // updated values.
        EnableDisableContextMenu();
        OnChange(() => SelectedItems);
      }
    }

    public bool CanDuplicateBool
    {
      get
      {
        // IsDesktopCode always returns true, so this value depends only on the duplicate feature
        // being available.
        return _state.IsAvailable(AvailableEnum.SE_FUNCT_DUPLICATE_PL) && IsDesktopCode;
      }
    }

    public bool PriceListProtectionVisible
    {
      get
      {
        return IsDesktopCode;
      }
    }

    public bool PriceListProtectionEnabled
    {
      get { return _priceListProtectionEnabled; }
      set
      {
        _priceListProtectionEnabled = value;
        OnChange(() => PriceListProtectionEnabled);
      }
    }

    public bool DataTransferVisible
    {
      get
      {
        return _state.IsAvailable(AvailableEnum.SE_FUNCT_DATA_TRANSFER);
      }
    }

    public bool CompareMergeVisible
    {
      get
      {
        return _state.IsAvailable(AvailableEnum.SE_FUNCT_MERGE_PRICELIST) && IsDesktopCode;
      }
    }

    public bool MergeEnabled
    {
      get { return _mergeEnabled; }
      set
      {
        _mergeEnabled = value;
        OnChange(() => MergeEnabled);
      }
    }

    public bool PriceListAuditVisible
    {
      get
      {
        return IsDesktopCode;
      }
    }

    public bool FactorVisible
    {
      get
      {
        return _state.IsAvailable(AvailableEnum.SE_FUNCT_FACTOR_PL) && IsDesktopCode;
      }
    }

    /// <summary>
    /// Backed by a field that starts as true. When it is false, add and open do not start the
    /// writer. Setting it raises no change notification.
    /// </summary>
    public bool CanOpenInternalWriter
    {
      get
      {
        return _canOpenInternalWriter;
      }
      set
      {
        _canOpenInternalWriter = value;
      }
    }

    public bool PrintVisible
    {
      get
      {
        return IsDesktopCode;
      }
    }

    public bool OneItemSelectedBinding
    {
      get { return _oneItemSelectedBinding1; }
      set
      {
        _oneItemSelectedBinding1 = value;
        OnChange(() => OneItemSelectedBinding);
      }
    }

    /// <summary>
    /// When true, OnAdd skips the grid refresh after a list is added.
    /// </summary>
    public bool CloseOnAdd { get; set; }

    public bool CloseOnOpen { get; set; }

    public bool IsDesktopCode
    {
      get
      {
        // This is a constant, so each flag combined with it with && reduces to its other term.
        return true;
      }
    }

    /// <summary>
    /// Fixed at 50 by the constructor.
    /// </summary>
    public int MaxRowsPerPage { get; private set; }

    [NotNull]
    public PricelistDataHandler PricelistDataHandler { get; private set; }

    [NotNull]
    public RelayCommand<SetPayloadEventArgs> SetPayloadCommand { get; private set; }
    [NotNull]
    public RelayCommand<DoDropFilesEventArgs> DoDropFilesCommand { get; private set; }
    [NotNull]
    public RelayCommand<IfDropIsPossibleEventArgs> IfDropIsPossibleCommand { get; private set; }

    /// <summary>
    /// SetPayload sets this to the list of name and profile containers for the drag.
    /// </summary>
    [CanBeNull]
    public object Payload
    {
      get { return _payload; }
      set
      {
        _payload = value;
        OnChange(() => Payload);
      }
    }

    /// <summary>
    /// Paths of the files exported for a drag. OnIfDropIsPossible accepts a drop only while this is
    /// non-null.
    /// </summary>
    [CanBeNull]
    public object DataFiles
    {
      get { return _dataFiles; }
      set
      {
        _dataFiles = value;
        OnChange(() => DataFiles);
      }
    }
    #endregion

    #region Events

    /// <summary>
    /// Raised with the new presenter so that the view can build and show the duplicate dialog.
    /// </summary>
    public event Action<DuplicatePLDlgPresenter> MakeDuplicateView;
    /// <summary>
    /// Raised with the list name and its loaded data when the protection dialog should open.
    /// </summary>
    public event Action<string, PL_Data2> OpenProtectionDialog;

    #endregion

    #region Private Methods

    /// <summary>
    /// Subscribes to the manager's refresh event, which holds this instance until CleanUpMemory
    /// unsubscribes. It also creates the drag and drop commands.
    /// </summary>
    public PriceListPagedSlViewModel([NotNull] IXm8State state, [CanBeNull] List<string> profileRestrictions)
    {
      _state = state;
      PricelistDataHandler = new PricelistDataHandler(state, profileRestrictions);
      MaxRowsPerPage = 50;
      ControlCenterSingleton.Instance.PriceListManager.RefreshPriceListEvent += OnRefresh;
      SetPayloadCommand = new RelayCommand<SetPayloadEventArgs>(SetPayload);
      DoDropFilesCommand = new RelayCommand<DoDropFilesEventArgs>(DoDropFiles);
      IfDropIsPossibleCommand = new RelayCommand<IfDropIsPossibleEventArgs>(OnIfDropIsPossible);
    }

    /// <summary>
    /// Runs when the manager signals a refresh and reloads the paged data with the Refresh reason.
    /// </summary>
    private void OnRefresh()
    {
      if (PricelistDataHandler != null)
      {
        PricelistDataHandler.Refresh(RefreshPagedDataEventArgs.RefreshReason.RefreshReasonRefresh, null);
      }
    }

    /// <summary>
    /// AddPriceList returns the new list's name through its out parameter. That name is used to
    /// open the writer. The grid is refreshed with the Add reason unless CloseOnAdd is set. The
    /// guard is cleared on both outcomes.
    /// </summary>
    private void OnAdd()
    {
      if (_opening)
      {
        return;
      }

      _opening = true;

      string priceListName;
      if (ControlCenterSingleton.Instance.PriceListManager.AddPriceList(out priceListName))
      {
        if (CanOpenInternalWriter)
        {
          ControlCenterSingleton.Instance.PriceListManager.OpenWriter(priceListName);
        }

        if (!CloseOnAdd)
        {
          PricelistDataHandler.Refresh(RefreshPagedDataEventArgs.RefreshReason.RefreshReasonAdd);
        }
      }
      _opening = false;
    }

    /// <summary>
    /// Requires exactly one selected row. With two rows, for example, ValidateSelection warns that
    /// only one list is allowed and the method returns. The finally block still clears _opening,
    /// and the wait indicator is disposed.
    /// </summary>
    private void OnOpen()
    {
      _opening = true;
      using (new WaitIndicator())
      {
        try
        {
          //Validate the selections.
          if (!ValidateSelection(false, false, SelectedItems.Count))
          {
            return;
          }

          if (CanOpenInternalWriter)
          {
            // Validation has already limited the selection to a single row, so this loop opens one
            // writer.
            foreach (PriceListPagedSlRow x in SelectedItems)
            {
              string plName = x.Name;
              if (ControlCenterSingleton.Instance.PriceListManager != null)
              {
                ControlCenterSingleton.Instance.PriceListManager.OpenWriter(plName);
              }
            }
          }
        }
        finally
        {
          _opening = false;
        }
      }
    }

    /// <summary>
    /// Picks the plural or the singular question from the selection count. Deletion runs only if
    /// the user answers yes.
    /// </summary>
    public void OnDelete()
    {
      string question = (SelectedItems.Count > 1) ? Core.Data.Res.RS.ARE_YOU_SURE_YOU_WANT_TO_DELETE_THE_SELECTED_ITEMS : Core.Data.Res.RS.ARE_YOU_SURE_YOU_WANT_TO_DELETE_THE_SELECTED_ITEM;

      AskYesNoQuestion(question, (performDelete) =>
      {
        if (performDelete)
        {
          ContinueDeletion();
        }
      });
    }

    private void ContinueDeletion()
    {
      // This guard stops overlapping deletes. It is cleared in DeleteRowsComplete, when nothing
      // is deleted, and on the early returns for an empty selection.
      if (_deleting)
      {
        return;
      }
      _deleting = true;
      if (SelectedItems == null)
      {
        _deleting = false;
        return;
      }

      ObservableCollection<string> toDelete = new ObservableCollection<string>();

      // Multiple rows are allowed here, but an empty selection is not.
      if (!ValidateSelection(false, true, SelectedItems.Count()))
      {
        _deleting = false;
        return;
      }

      bool protectedFound = false;

      // Lists whose flags mark them as delete-protected are skipped. For example, with 3 rows
      // selected and 1 protected, a warning is shown and 2 names are passed to the delete.
      foreach (var row in SelectedItems.OfType<PriceListPagedSlRow>())
      {
        var plName = row.Name;
        var plFlags = row.Flags;


        if (PriceListSelectionItem.IsProtectDelete(plFlags))
        {
          protectedFound = true;
        }
        else
        {
          toDelete.Add(plName);
        }
      }

      if (protectedFound)
      {
        SendWarning(RS.PL_UI_EXT_BLOCK_DELETE);
      }

      if (toDelete.Count > 0)
      {
        // The delete runs asynchronously. DeleteRowsComplete clears _deleting when it finishes.
        _state.Xm8Tables.PriceList.DeleteCodesAsync(toDelete, DeleteRowsComplete);
      }
      else
      {
        _deleting = false;
      }

    }

    /// <summary>
    /// Raised after an asynchronous delete completes, with the codes that were deleted.
    /// </summary>
    public event EventHandler<PriceListsDeletedEventArgs> PriceListsDeleted;

    /// <summary>
    /// Notifies subscribers, then refreshes from the database. The selected rows are passed to the
    /// refresh only when every one of them was deleted. With 3 selected and 2 deleted, for example,
    /// null is passed.
    /// </summary>
    private void DeleteRowsComplete([NotNull] ObservableCollection<string> deletedCodes)
    {
      EventHandler<PriceListsDeletedEventArgs> tmp = PriceListsDeleted;
      if (tmp != null)
      {
        tmp(this, new PriceListsDeletedEventArgs { PriceListsDeleted = deletedCodes.ToArray() });
      }

      // New Pager - Refresh data from the DB
      PricelistDataHandler.Refresh(RefreshPagedDataEventArgs.RefreshReason.RefreshReasonDelete, SelectedItems.Count == deletedCodes.Count() ? SelectedItems : null);

      _deleting = false;
    }

    /// <summary>
    /// Works on a single selected row. Its flags come from the row, so a list marked
    /// duplicate-protected is refused before any dialog is built.
    /// </summary>
    private void OnDuplicate()
    {
      if (!ValidateSelection(false, false, SelectedItems.Count))
      {
        return;
      }

      int flags;
      string profileCode;
      string plSource = GetSelectedPlName(SelectedItems, out profileCode, out flags);

      if (PriceListSelectionItem.IsProtectDuplicate(flags))
      {
        SendWarning(RS.PL_UI_EXT_BLOCK_DUPLICATE);
        return;  //can't duplicate
      }

      var model = new DuplicatePLDlgModel(plSource, _state);
      _duplicatePlDlgPresenter = new DuplicatePLDlgPresenter(model);
      // The presenter is kept in a field so that its close handler can be removed in
      // CleanUpMemory.
      _duplicatePlDlgPresenter.WindowClosedEvent += OnDuplicateClosed;

      SysAction.RunAction(MakeDuplicateView, _duplicatePlDlgPresenter);
    }

    /// <summary>
    /// A null NewPlDoc means the dialog created nothing. Otherwise a single grid row is built from
    /// the new document's info and passed with the Add reason. The profile column is left empty
    /// when no specific profile was chosen.
    /// </summary>
    private void OnDuplicateClosed([NotNull] DuplicatePLDlgModel model)
    {
      if (model.NewPlDoc != null)
      {
        PLInfoDoc plInfo = model.NewPlDoc.PLInfo;
        string profileName = string.Empty;
        if (model.SpecificProfileName != RS.NO_SPECIFIC_PROFILE)
        {
          profileName = model.SpecificProfileName;
        }

        var items = new ObservableCollection<PriceListPagedSlRow>
        {
          new PriceListPagedSlRow
          {
            Name = plInfo.Name,
            Profile = profileName,
            Desc = plInfo.Desc,
            DateCreated = plInfo.Created,
            DateModified = plInfo.Modified,
            Flags = plInfo.Flags
          }
        };
        PricelistDataHandler.Refresh(RefreshPagedDataEventArgs.RefreshReason.RefreshReasonAdd, items);
      }
    }

    /// <summary>
    /// Removes this instance's handlers from the manager and from the duplicate presenter before
    /// the base cleanup runs.
    /// </summary>
    public override void CleanUpMemory()
    {
      ControlCenterSingleton.Instance.PriceListManager.RefreshPriceListEvent -= OnRefresh;

      if (_duplicatePlDlgPresenter != null)
      {
        _duplicatePlDlgPresenter.WindowClosedEvent -= OnDuplicateClosed;
      }

      base.CleanUpMemory();
    }

    /// <summary>
    /// The first selected row is the source and the second is the target. MergeEnabled allows 0 to
    /// 2 rows, so with one row the target name and profile are null, and with none both names are
    /// null.
    /// </summary>
    private void OnCompareMerge()
    {
      ObservableCollection<PriceListPagedSlRow> selectedRows = new ObservableCollection<PriceListPagedSlRow>(SelectedItems.Cast<PriceListPagedSlRow>());
      string profileCodeFirst;
      string sourceName = GetSourcePLName(selectedRows, out profileCodeFirst);

      string profileCodeSecond;
      string targetName = GetTargetPLName(selectedRows, out profileCodeSecond);

      ControlCenterSingleton.Instance.PriceListManager.CompareMergePriceListAsync(sourceName, profileCodeFirst, targetName,
          profileCodeSecond, OnCompareMergeComplete);
    }

    /// <summary>
    /// The grid is refreshed only when the merge reports success.
    /// </summary>
    private void OnCompareMergeComplete(bool result, [NotNull] string plCode)
    {
      if (result)
      {
        PricelistDataHandler.Refresh(RefreshPagedDataEventArgs.RefreshReason.RefreshReasonRefresh);
      }
    }

    /// <summary>
    /// Returns null, with a null profile, when there are no rows. Returns an empty name and an
    /// empty profile when the first entry is null. Otherwise returns the first row's name and
    /// profile.
    /// </summary>
    [CanBeNull]
    private string GetSourcePLName(
      [CanBeNull] ObservableCollection<PriceListPagedSlRow> selectedRows,
      [NotNull] out string profileCode)
    {
      profileCode = null;
      if (selectedRows == null || selectedRows.Count < 1)
      {
        return null;
      }

      PriceListPagedSlRow firstRow = selectedRows[0];
      profileCode = string.Empty;
      if (firstRow != null)
      {
        profileCode = firstRow.Profile;
        return firstRow.Name;
      }
      return string.Empty;
    }

    /// <summary>
    /// Works like GetSourcePLName but reads the second row, so it needs at least two rows.
    /// </summary>
    [CanBeNull]
    private string GetTargetPLName(
      [NotNull] ObservableCollection<PriceListPagedSlRow> selectedRows,
      [CanBeNull] out string profileCode)
    {
      profileCode = null;
      if (selectedRows == null || selectedRows.Count < 2)
      {
        return null;
      }

      PriceListPagedSlRow secondRow = selectedRows[1];
      profileCode = string.Empty;
      if (secondRow != null)
      {
        profileCode = secondRow.Profile;
        return secondRow.Name;
      }
      return string.Empty;
    }

    /// <summary>
    /// Reads the single selected list under a shared lock. A null list produces a warning that
    /// includes the reason. Otherwise the report is shown and the lock is released in the finally
    /// block.
    /// </summary>
    private void OnPriceListAudit()
    {
      using (new WaitIndicator())
      {
        GetSelectedPLForReading((targetName, reason, priceList) =>
        {
          if (priceList == null)
          {
            SendWarning(RS.PL_UI_EXT_CANT_OPEN_PRINT_PL_REASON(targetName, reason));
            return;
          }
          try
          {
            GeneratePriceListAuditReport(priceList, ControlCenterSingleton.Instance.PriceListManager.PrintServices);
          }
          finally
          {
            UnlockAsync(targetName, (wasUnlocked) => { });
          }
        });
      }
    }

    /// <summary>
    /// Does nothing when no print services are available. The owner window comes from
    /// GetIWin32Window.
    /// </summary>
    private void GeneratePriceListAuditReport(
      [CanBeNull] PriceList pl,
      [CanBeNull] IPrintServices printServices)
    {
      object win = GetIWin32Window();

      if (printServices != null)
      {
        printServices.DisplayPLAuditReport(win, pl);
      }
    }

    /// <summary>
    /// For an invalid selection, the callback gets all nulls after ValidateSelection has already
    /// warned. Otherwise the selected name is locked and read, and the callback receives that name
    /// together with the result.
    /// </summary>
    private void GetSelectedPLForReading([NotNull] Action<string, string, PriceList> onRetrievePl)
    {

      if (!ValidateSelection(false, false, SelectedItems.Count))
      {
        onRetrievePl(null, null, null);
        return;
      }

      int flags;
      string profileCode;
      string name = GetSelectedPlName(SelectedItems, out profileCode, out flags);
      GetPLForReading(name, (pricelist, reason) =>
      {
        onRetrievePl(name, reason, pricelist);
      });
    }

    /// <summary>
    /// The manager's HasActiveTask flag is set while the list data is opened, and the dialog is
    /// raised only when the data loaded. Only the first row is used, because
    /// EnableDisableContextMenu enables this command only for a single row that is not read-only.
    /// </summary>
    private void OnPriceListProtection()
    {
      if (SelectedItems.Count == 0)
      {//nothing selected
        return;
      }
      ControlCenterSingleton.Instance.PriceListManager.HasActiveTask = true;
      PriceListPagedSlRow row = (PriceListPagedSlRow)SelectedItems[0]; //Single Selection Only!
      string name = row.Name;
      PL_Data2 data = OpenPLData(name);
      if (data != null)
      {
        SysAction.RunAction(OpenProtectionDialog, name, data);
      }
      ControlCenterSingleton.Instance.PriceListManager.HasActiveTask = false;
    }

    /// <summary>
    /// true selects unit-price factoring in FactorPrices.
    /// </summary>
    private void OnFactorUnitPrices()
    {
      FactorPrices(true);
    }

    /// <summary>
    /// false selects component-price factoring in FactorPrices.
    /// </summary>
    private void OnFactorComponentPrices()
    {
      FactorPrices(false);
    }

    /// <summary>
    /// Unlike the audit, this warns only when both the name and the reason are non-empty. After an
    /// invalid selection, both are null, so ValidateSelection's warning is the only one shown.
    /// Before printing, the report template's profile is set to the current profile.
    /// </summary>
    private void OnPrintPricelist()
    {
      GetSelectedPLForReading((name, reason, priceList) =>
      {
        if (priceList == null)
        {
          if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(reason))
          {
            SendWarning(RS.PL_UI_EXT_CANT_OPEN_PRINT_PL_REASON(name, reason));
          }
        }
        else
        {
          try
          {
            _state.CoreTables.ReportTemplate.Profile = _state.ProfileCode;
            ControlCenterSingleton.Instance.PriceListManager.PrintPriceList(priceList);
          }
          finally
          {
            UnlockAsync(name, (wasUnlocked) => { });
          }
        }
      });
    }

    /// <summary>
    /// The selection is copied into a list of the base row type, in any count, and passed to the
    /// manager.
    /// </summary>
    private void OnPriceListDataTransfer()
    {
      List<ISmartListRow> selectedPricelists = new List<ISmartListRow>(SelectedItems);
      ControlCenterSingleton.Instance.PriceListManager.DataTransferPriceList(selectedPricelists);
    }

    /// <summary>
    /// Passes the first row's name, or null when nothing is selected. The completion callback is
    /// empty.
    /// </summary>
    private void OnFrequentlyUsedItems()
    {
      // Even if they don't have anything selected we won't do anything on the callback
      string pl = SelectedItems.Count > 0 && SelectedItems[0] != null ? ((PriceListPagedSlRow)SelectedItems[0]).Name : null;

      ControlCenterSingleton.Instance.PriceListManager.FrequentlyUsedPriceListAsync(pl, () => { });
    }
    #endregion

    #region Selection Helpers

    /// <summary>
    /// Makes sure the selection is valid.  If not, the alert is sent.
    /// </summary>
    /// <param name="allowNone">Whether empty selections are allows.</param>
    /// <param name="allowMultiple">Whether multiple selections are allowed.</param>
    /// <returns>Whether the selection is valid.</returns>
    private bool ValidateSelection(bool allowNone, bool allowMultiple, int selectedRowsCount)
    {
      // For example, (false, true, 3) returns true, while (false, false, 2) warns that only one
      // list is allowed and returns false. Zero rows are checked before multiple rows.
      if (selectedRowsCount == 0 && !allowNone)
      {
        SendWarning(RS.PL_UI_EXT_NO_PL_SELECTED);
        return false;
      }

      if (selectedRowsCount > 1 && !allowMultiple)
      {
        SendWarning(RS.PL_UI_EXT_ONLY_1_PL_ALLOWED);
        return false;
      }
      return true;
    }

    /// <summary>
    /// Succeeds only for exactly one row. Any other count gives a null name, a null profile and
    /// flags of 0.
    /// </summary>
    [CanBeNull]
    private string GetSelectedPlName(
        [NotNull] ObservableCollection<IPagedSmartListRow> selectedRows,
        [CanBeNull] out string profileCode,
        out int flags)
    {
      if (selectedRows == null || selectedRows.Count != 1)
      {//only allow 1
        profileCode = null;
        flags = 0;
        return null;
      }

      PriceListPagedSlRow row = (PriceListPagedSlRow)selectedRows[0];
      profileCode = row.Profile;
      flags = row.Flags;
      return row.Name;
    }

    [CanBeNull]
    private PL_Data2 OpenPLData([NotNull] string name)
    {
      // Stored first, because the loading, locking and warnings below all use _plCode.
      _plCode = name;

      //OK, we get the PL Doc without switching the profile
      //If the profile is available, we'll switch over.  If we don't, the profile will
      //remain unchanged and the user will be unable to view the PriceList

      if (false == LoadPLDoc(_plCode))
      {
        return null;
      }

      IPriceList pl = _state.Xm8Tables.PriceList;

      // LoadPLDoc has succeeded at this point, so _plDoc holds the loaded document when the
      // wrapper is built.
      PriceList plObj = new PriceList(_plDoc);

      PL_Data2 plData = null;
      if (_plDoc != null)
      {

        // The current profile is saved before any switch so ChangeProfile can restore it on every
        // path.
        _origProfileCode = _state.ProfileCode;

        // The profile is switched only when the list names a profile and that profile differs from
        // the current one.
        if (!PriceListSelectionItem.IsNoProfile(_plDoc.PLInfo.ProfileCode) &&
            _plDoc.PLInfo.ProfileCode != _state.ProfileCode)
        {
          string status;
          _state.ChangeProfile(_plDoc.PLInfo.ProfileCode, out status);
        }

        // Data is loaded only when no shared lock is reported. When a shared lock is reported but
        // no modify lock, null is returned without a warning.
        if (!pl.IsLocked(_plCode, LockTypeEnum.Shared))
        {
          plData = GetPlData(_plCode, plObj);
          // The original copy is recorded once. Data that already contains one keeps it.
          if (plData != null && !plData.PL.PLDoc.PLInfo.ContainsOriginalCopy)
          {
            plData.PL.PLDoc.PLInfo.SetOriginalCopy(_plDoc);
          }
        }
        else if (pl.IsLocked(_plCode, LockTypeEnum.Modify))
        {
          // plData is still null on this path, so null is returned after the warning.
          string reason = RS.PL_UI_EXT_PL_BEING_MODIFIED(_plCode);
          SendWarning(RS.PL_UI_EXT_CANT_OPEN_PL_REASON(_plCode, reason));
        }
        // The original profile is restored on every path before returning.
        ChangeProfile();
      }
      return plData;
    }

    /// <summary>
    /// SelectDoc fills _plDoc through its out parameter. On failure, the reason is shown in a
    /// warning.
    /// </summary>
    private bool LoadPLDoc([NotNull] string name)
    {
      string reason;
      IPriceList pl = _state.Xm8Tables.PriceList;
      if (false == pl.SelectDoc(name, out _plDoc, out reason))
      {
        SendWarning(RS.PL_UI_EXT_CANT_LOAD_PL_REASON(reason));
        _plDoc = null;
        return false;
      }
      return true;
    }

    /// <summary>
    /// Runs two steps in order: bind the state, then load the list. The reason is reset between
    /// them. If either step fails, a warning is shown and null is returned.
    /// </summary>
    [CanBeNull]
    private PL_Data2 GetPlData([NotNull] string name, [CanBeNull] PriceList pl)
    {
      string reason = string.Empty;
      PL_Data2 plDataTemp = new PL_Data2();
      if (false == plDataTemp.SetXm8State(_state, ref reason))
      {
        SendWarning(RS.PL_UI_EXT_UNABLE_TO_OPEN_PL(name, reason));
        plDataTemp = null;
      }
      else
      {
        reason = string.Empty;
        if (false == plDataTemp.LoadPL(pl, false, ref reason))
        {
          SendWarning(RS.PL_UI_EXT_UNABLE_TO_OPEN_PL(name, reason));
          plDataTemp = null;
        }
      }
      return plDataTemp;
    }

    /// <summary>
    /// Switches back only when the current profile differs from the saved one.
    /// </summary>
    private void ChangeProfile()
    {
      if (_state.ProfileCode != _origProfileCode)
      {
        string status;
        _state.ChangeProfile(_origProfileCode, out status);
      }
    }

    public void SavePL([NotNull] PL_Data2 plData)
    {
      string reason = "";
      plData.Save(ref reason);
    }

    /// <summary>
    /// A failed lock passes a null list and the lock's reason to the callback. A granted lock reads
    /// the document through GetPL, which releases the lock itself if the read fails.
    /// </summary>
    private void GetPLForReading([CanBeNull] string name, [CanBeNull] Action<PriceList, string> onRetrievePl)
    {
      CanViewPL(name, (wasLocked, reason) =>
                        {
                          if (!wasLocked)
                          {
                            SysAction.RunAction(onRetrievePl, null, reason);

                          }
                          else
                          {
                            PriceList priceList = GetPL(name);
                            SysAction.RunAction(onRetrievePl, priceList, reason);
                          }
                        });
    }

    /// <summary>
    /// Reads the price list document. Both callers hold a lock on the list; when the document
    /// cannot be read, a warning is shown, the lock is released and null is returned.
    /// </summary>
    [CanBeNull]
    private PriceList GetPL([CanBeNull] string name)
    {
      IPriceList pl = _state.Xm8Tables.PriceList;
      string reason;
      PLDoc doc;
      if (false == pl.SelectDoc(name, out doc, out reason))
      {
        string msg = RS.PL_UI_EXT_CANT_LOAD_PL_REASON(reason);
        SendWarning(msg);
        UnlockAsync(name, (wasUnlocked) => { });
        return null;
      }
      return new PriceList(doc);
    }

    /// <summary>
    /// Viewing needs a shared lock.
    /// </summary>
    private void CanViewPL([CanBeNull] string name, [CanBeNull] Action<bool, string> onLockComplete)
    {
      LockAsync(name, LockTypeEnum.Shared, onLockComplete);
    }

    /// <summary>
    /// Releases a lock taken by LockAsync. Callers here pass empty completion callbacks.
    /// </summary>
    private void UnlockAsync([NotNull] string name, [CanBeNull] Action<bool> onUnlockFinished)
    {
      _state.Xm8Tables.PriceList.UnlockAsync(name, onUnlockFinished);
    }

    private void LockAsync([CanBeNull] string name,
        LockTypeEnum lockNeeded,
        [CanBeNull] Action<bool, string> onLockComplete)
    {
      // The table reports whether the lock was granted and who holds it. The reason stays empty on
      // success.
      _state.Xm8Tables.PriceList.LockAsync(name, lockNeeded, null, (result, lockedBy) =>
                                                                      {
                                                                        if (lockedBy == null)
                                                                        {//shouldn't happen
                                                                          return;
                                                                        }

                                                                        var reason = string.Empty;

                                                                        if (result == false)
                                                                        {
                                                                          // On failure, the holders are joined with ", " into
                                                                          // the message, and trailing commas and spaces are
                                                                          // trimmed from the result.
                                                                          StringBuilder sb = new StringBuilder();
                                                                          sb.Append(RS.PL_UI_EXT_CANT_LOCK_PL(name, string.Join(", ", lockedBy)));
                                                                          reason = sb.ToString().TrimEnd(new[] { ',', ' ' });
                                                                        }
                                                                        SysAction.RunAction(onLockComplete, result, reason);
                                                                      });
    }
    #endregion

    #region Factoring Helpers

    /// <summary>
    /// Takes a modify lock on the single selected list. When the list is null, a warning is shown
    /// only if there is a name, because an invalid selection passes an empty name. A list flagged
    /// duplicate-protected is refused. In every case where a list was retrieved, the finally block
    /// releases the lock. The grid refreshes only when factoring reports success.
    /// </summary>
    private void FactorPrices(bool isUnitPriceFactoring)
    {
      GetSelectedPLForEditing((priceList, name, reason, flags) =>
      {
        if (priceList == null)
        {
          if (name.Length > 0)
          {
            SendWarning(RS.PL_UI_EXT_CANT_MOD_PL(name, reason));
            return;
          }
        }
        else
        {
          try
          {
            if (PriceListSelectionItem.IsProtectDuplicate(flags))
            {
              SendWarning(RS.PL_UI_EXT_BLOCK_MODIFY);
              return;
            }
            if (ControlCenterSingleton.Instance.PriceListManager.FactorPriceList(priceList, name, isUnitPriceFactoring))
            {
              PricelistDataHandler.Refresh(RefreshPagedDataEventArgs.RefreshReason.RefreshReasonRefresh);
            }
          }
          finally
          {
            UnlockAsync(name, (wasLocked) => { });
          }
        }
      });
    }

    /// <summary>
    /// An invalid selection calls back at once with a null list, an empty name and flags of 0.
    /// Otherwise the row's flags are captured and passed through to the callback together with the
    /// locked list.
    /// </summary>
    private void GetSelectedPLForEditing(
      [CanBeNull] Action<PriceList, string, string, int> priceListNameReasonFlagsAction)
    {

      string name = string.Empty;
      int flags = 0;
      if (!ValidateSelection(false, false, SelectedItems.Count))
      {
        priceListNameReasonFlagsAction(null, name, string.Empty, flags);
        return;
      }

      string profileCode;
      name = GetSelectedPlName(SelectedItems, out profileCode, out flags);
      GetPLForEditing(name, (priceList, reason) =>
      {
        SysAction.RunAction(priceListNameReasonFlagsAction, priceList, name, reason, flags);
      });
    }

    /// <summary>
    /// Produces the list only when CanEditPL grants a modify lock. Otherwise it passes null
    /// together with the refusal reason.
    /// </summary>
    private void GetPLForEditing([CanBeNull] string name, [CanBeNull] Action<PriceList, string> priceListAndReasonCompleteAction)
    {
      CanEditPL(name, (retrieved, reasonForNotRetrieval) =>
      {
        if (retrieved)
        {
          // The document is read only after the writer lock is granted. If GetPL then fails, it
          // unlocks the list itself.
          PriceList priceList = GetPL(name);
          SysAction.RunAction(priceListAndReasonCompleteAction, priceList, reasonForNotRetrieval);
        }
        else
        {
          SysAction.RunAction(priceListAndReasonCompleteAction, null, reasonForNotRetrieval);
        }
      });
    }

    /// <summary>
    /// For Fendanex pricing, the callback runs synchronously with a read-only reason. Any other
    /// list goes through an asynchronous modify lock.
    /// </summary>
    private void CanEditPL([CanBeNull] string name, [CanBeNull] Action<bool, string> onCanEditComplete)
    {
      // Fendanex prices cannot be edited
      if (_state.Xm8Tables.PriceList.IsFendanexPricing(name))
      {
        onCanEditComplete(false, RS.PL_UI_EXT_PL_RO);
        return;
      }

      //Attempts to lock for writing, one at a time
      LockAsync(name, LockTypeEnum.Modify, onCanEditComplete);
    }

    private void EnableDisableContextMenu()
    {
      // With 0 rows, protection and single-row are both false and merge is true. The &&
      // short-circuits before the row is indexed. With 1 row, protection depends on the row's type
      // not containing the read-only text. With 3 rows, merge is false.
      int count = SelectedItems.Count;
      PriceListProtectionEnabled = count == 1 && !(SelectedItems[0] as PriceListPagedSlRow).Type.Contains(RS.PL_UI_READ_ONLY);
      MergeEnabled = count <= 2;
      OneItemSelectedBinding = count == 1;
    }
    #endregion

    #region Drag&Drop

    /// <summary>
    /// Name and profile pairs for the current drag. SetPayload assigns this list to Payload.
    /// </summary>
    private List<ProjectsDragContainer> _dragContainer;
    private bool _canOpenInternalWriter = true;
    private bool _priceListProtectionEnabled;
    private bool _mergeEnabled;
    private bool _oneItemSelectedBinding1;
    private object _payload;
    private object _dataFiles;

    /// <summary>
    /// Builds a container for each selected row and exports each row to a file. DataFiles is
    /// assigned only when at least one file was produced. With no selection and a callback present,
    /// it reports false and stops. Otherwise it reports true after setting Payload.
    /// </summary>
    private void SetPayload([NotNull] SetPayloadEventArgs setPayloadEventArgs)
    {
      //this is called to setup drag data
      var callback = setPayloadEventArgs.Callback;
      var all = new List<string>();

      if (SelectedItems != null && SelectedItems.Count > 0)
      {//items already selected, pass them along
        _dragContainer = new List<ProjectsDragContainer>(SelectedItems.Count);
        foreach (var row in SelectedItems.Cast<PriceListPagedSlRow>())
        {
          _dragContainer.Add(new ProjectsDragContainer(row.Name, row.Profile));

          TransferSingleFile(row.Name, row.Profile, ref all);
        }

        if (all.Count != 0)
        {
          DataFiles = all;
        }
      }
      else if (callback != null)
      {
        callback(false);
        return;
      }

      Payload = _dragContainer;
      //Pass the good news
      if (callback != null)
      {
        callback(true);
      }
    }
    /// <summary>
    /// Expose a single PriceList as XmlPriceList, Xxml to an external app
    /// </summary>
    /// <param name="code">Price List Code</param>
    /// <param name="profileCode">Profile/Database Code</param>
    /// <param name="allFiles">List of all files that were exported</param>
    private void TransferSingleFile([NotNull] string code, [NotNull] string profileCode, [NotNull] ref List<string> allFiles)
    {
      // Without the drag-and-drop transfer feature, nothing is exported and no path is added.
      if (!_state.IsAvailable(AvailableEnum.SE_FUNCT_DRAG_DROP_TRANSFER))
      {
        return;
      }

      // Every export goes to an "Xfer" folder under the temp path, which is created if it is
      // missing.
      string tempPath = Path.Combine(Paths.TempPath, "Xfer");
      if (!Directory.Exists(tempPath))
      {
        Directory.CreateDirectory(tempPath);
      }

      string oldProfile = _state.ProfileCode;
      // The row's own profile is made active for the export. The finally block switches back to
      // the profile that was active before.
      ProfileUtils.SwitchProfile(profileCode, _state);

      ConflictActions cActions = new ConflictActions();
      XfrData data = new XfrData(Ixrerio.Data.XfrDataType.PL,
                                    _state, _state, null, cActions, null, null)
      {
        Action = XfrAction.Export,
        Path = tempPath,
        Items = new XfrItems()
      };

      var item = new XfrItem(Ixrerio.Data.XfrDataType.PL, profileCode, code, null); // No Desc (use List comparison)
      try
      {
        // ReSharper disable SuspiciousTypeConversion.Global
        IPriceList pricelistTbl = data.SourceObjTbl as IPriceList;

        if (pricelistTbl != null)
        {
          // ReSharper restore SuspiciousTypeConversion.Global
          PriceListRecord priceList;
          // A file is written only when the record exists and its document loads. Otherwise the
          // item is never added and nothing is exported.
          if (pricelistTbl.Get(code, out priceList))
          {
            if (priceList != null)
            {
              string reason;
              PLDoc doc;
              if (pricelistTbl.SelectDoc(priceList.Name, out doc, out reason))
              {
                item.Code = code;
                item.Desc = priceList.Description;
                item.Doc = doc;
                data.Items.Add(item);

                // Do the transfer for this profile and item.
                XfrEngine engine = new XfrEngine(data.SourceXm8State, data.TargetXm8State, cActions);
                // The file path is recorded only when the transfer reports Success.
                if (engine.DoTransfer(data) == XfrStatus.Success)
                {
                  var filename = item.GetFilename(data.Path);
                  allFiles.Add(filename);
                }
              }
            }
          }
        }
      }
      catch (Exception ex)
      {
        // Exceptions are logged and not rethrown, so in SetPayload's loop one failing list does
        // not stop the export of the rest.
        Log.LogException(ex);
      }
      finally
      {
        ProfileUtils.SwitchProfile(oldProfile, _state);
      }
    }


    /// <summary>
    /// Reads the file-drop format from the dropped data and hands the array to DropDraggedFile
    /// subscribers. Drops without a file list are ignored.
    /// </summary>
    protected virtual void DoDropFiles([NotNull] DoDropFilesEventArgs dropFilesEventArgs)
    {

      DataObject file = dropFilesEventArgs.Data;
      var fileList = (Array)file.GetData(DataFormats.FileDrop);
      if (fileList != null)
      {
        //Tell the model to do the work.
        SmartListModel.DropDraggedFilesDelegate tmp = DropDraggedFile;
        if (tmp != null)
        {
          tmp(fileList);
        }
      }
    }

    /// <summary>
    /// A drop is refused when the drag began in this list or when no exported files are set. For
    /// example, dragging from this grid back onto itself reports false.
    /// </summary>
    private void OnIfDropIsPossible([NotNull] IfDropIsPossibleEventArgs args)
    {
      //the object the drag is ending on allows drops. see if the drop received is ok.
      bool ok = !args.DragStartedByMyself && DataFiles != null;
      var callback = args.Callback;
      if (callback != null)
      {
        callback(ok);
      }
    }

    #endregion

  }
}
