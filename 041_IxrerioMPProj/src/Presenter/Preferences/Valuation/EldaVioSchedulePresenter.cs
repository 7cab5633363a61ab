/*
 * Backs an editing dialog for a pricing schedule, where each row holds a beginning amount, an
 * ending amount and a percentage rate. The title is chosen from the schedule type, and a read-only
 * model hides the OK and reset buttons and turns Cancel into Close. When a row is edited or added,
 * its amounts are checked against the other rows, and a clash brings back the old values or drops
 * the new row. The row being added is tracked from collection Add events through the edit and
 * AddOperationComplete calls. OK validates the rows, sorts them, checks for gaps and may ask the
 * user before the model saves and the dialog closes. All prompts go through the ShowOkCancel
 * event.
 */
using System;
using System.Windows.Input;
using Core.MP.Model;
using static Core.MP.Model.MessageBoxModel;
using Core.Sys;
using Res = Ixrerio.Data.Res.RS;

namespace Ixrerio.MP.Proj.Presenter.Preferences.Valuation
{
  public class EldaVioSchedulePresenter : PresenterDialog<Model.Preferences.Valuation.EldaVioScheduleModel>
  {
    public event Action<string, MessageBoxDialogClosed> ShowOkCancel;
    /// <summary>
    /// Set by PricingScheduleChanged when the grid adds a row, read by AddItemCellEditEnded while
    /// that row is being typed in, and cleared by AddOperationComplete.
    /// </summary>
    Model.Preferences.Valuation.ValuationPricingScheduleWrapper _wrapperBeingAdded;

    public EldaVioSchedulePresenter([NotNull] Model.Preferences.Valuation.EldaVioScheduleModel model)
      : base(model)
    {
      // Read-only mode hides both buttons; SetupStrings below turns the cancel button into Close
      // for the same mode.
      ShowResetDefaultsButton = ShowOkButton = !_model.IsReadOnly;

      SetupStrings();
      SetupCommands();

      // Close removes this handler again, so the model's collection keeps no reference to a closed
      // dialog.
      PricingSchedule.CollectionChanged += PricingScheduleChanged;
    }

    void SetupCommands()
    {
      CancelCommand = new RelayCommand(CancelCommandHandler);
      ResetToDefaultsCommand = new RelayCommand(ResetToDefaultCommandHandler);
      OkCommand = new RelayCommand(OkCommandHandler);
    }
    void SetupStrings()
    {
      CancelButtonText = _model.IsReadOnly ? Res.CLOSE : Res.CANCEL;

      // Any other schedule type gets an empty title, and that empty title is also placed into the
      // reset prompt.
      switch (_model.EldaVioScheduleType) 
      {
        case Model.Preferences.Valuation.EldaVioScheduleType.ArchitectFees:
          Title = Res.ARCHITECTS_FEES_SCHEDULE;
          break;
        case Model.Preferences.Valuation.EldaVioScheduleType.OverheadAndProfit:
          Title = Res.PROFIT_SCHEDULE;
          break;
        case Model.Preferences.Valuation.EldaVioScheduleType.Permits:
          Title = Res.PERMITS_SCHEDULE;
          break;
        default:
          Title = string.Empty;
          break;
      } // switch
    }

    #region Handlers
    public override void Initialized()
    {
      TestEventList(ShowOkCancel);
    }
    void OkCommandHandler()
    {
      // The callback may run later, after the gaps prompt. Only a true result saves and closes, so
      // on false the dialog stays open for more edits.
      OkayToSave(ok => {
        if (ok) 
        {
          _model.SaveData();
          Close(true);
        }
      });
    }
    void CancelCommandHandler()
    {
      Close(false);
    }
    void ResetToDefaultCommandHandler()
    {
      // The dialog title is formatted into the question, and OnResetPromptClosed resets the model
      // only on Yes.
      DoShowOkCancel(Res.XM_UI_XTS_REPLACE_ALL_DATA_WITH_DEF(Title), OnResetPromptClosed);
    }
    #endregion Handlers

    // FIELDS //////////////////////
    // FIELDS //////////////////////
    #region Text
    string _title;
    public string Title
    {
      [NotNull]get { return _title; }
      [NotNull]set { _title = value; }
    }
    string _cancelButtonText;
    public string CancelButtonText
    {
      [NotNull]get { return _cancelButtonText; }
      [NotNull]private set { _cancelButtonText = value; }
    }
    [NotNull]public global::System.Collections.ObjectModel.ObservableCollection<Model.Preferences.Valuation.ValuationPricingScheduleWrapper> PricingSchedule { get { return _model.PricingSchedule; } }
    #endregion Text
    #region Button Control
    public bool IsReadOnly { get { return _model.IsReadOnly; } }
    public bool ShowInsertRow { get { return !IsReadOnly; } }
    // These are separate for now. This gives us the flexibility, in the future, to support both on the page.
    public bool ShowOkButton { get; private set; }
    public bool ShowResetDefaultsButton { get; private set; }
    #endregion Button Control
    #region Commands
    ICommand _okCommand;
    public ICommand OkCommand
    {
      [NotNull]get { return _okCommand; }
      [NotNull]private set { _okCommand = value; }
    }
    ICommand _cancelCommand;
    public ICommand CancelCommand
    {
      [NotNull]get { return _cancelCommand; }
      [NotNull]private set { _cancelCommand = value; }
    }
    ICommand _resetToDefaultsCommand;
    public ICommand ResetToDefaultsCommand
    {
      [NotNull]get { return _resetToDefaultsCommand; }
      [NotNull]private set { _resetToDefaultsCommand = value; }
    }
    #endregion Commands

    // BEHAVIOR FUNCTIONS //////////////////////
    // BEHAVIOR FUNCTIONS //////////////////////
    public void RowWasEdited([NotNull] Model.Preferences.Valuation.ValuationPricingScheduleWrapper editedItem, [NotNull]Ixrerio.Data.ValuationPricingSchedule oldValues)
    {
      // Example: editing a row to 500–100 puts back its old amounts and warns. A row of 150–180
      // when row 1 spans 100–200 is also put back, and the warning names row 1 because the index
      // is counted from 1.
      var beginingAmount = editedItem.BeginningAmount;
      var endingAmount = editedItem.EndingAmount;
      if (beginingAmount > endingAmount) {
        editedItem.BeginningAmount = oldValues.beginningAmount;
        editedItem.EndingAmount = oldValues.endingAmount;
        SendWarning(Res.XM_UI_XTS_BEG_GREATER_THAN_END);
        return;
      }
      var indexOfContainingSchedule = GetIndexOfContainingSchedule(editedItem);
      if (indexOfContainingSchedule >= 0) {
        SendWarning(Res.XM_UI_XTS_RANGE_ALREADY_COVERED(indexOfContainingSchedule + 1));
        editedItem.BeginningAmount = oldValues.beginningAmount;
        editedItem.EndingAmount = oldValues.endingAmount;
      }
    }
    /// <summary>
    /// Clears the tracked row first. A new row whose beginning or ending falls inside another row
    /// is removed, and any other new row leads the model to re-sort the schedule.
    /// </summary>
    public void AddOperationComplete([NotNull]Model.Preferences.Valuation.ValuationPricingScheduleWrapper editedItem, bool wasCommitted)
    {
      _wrapperBeingAdded = null;
      var indexOfContainingSchedule = GetIndexOfContainingSchedule(editedItem);
      if (indexOfContainingSchedule >= 0)
        PricingSchedule.Remove(editedItem);
      else
        _model.SortData();
    }
    /// <summary>
    /// Nothing is removed until the user answers Yes. Selected items that are not schedule wrappers
    /// are skipped.
    /// </summary>
    public void DeleteRequested([NotNull] global::System.Collections.Generic.IEnumerable<object> itemsToDelete)
    {
      AskYesNoQuestion(Res.XM_UI_XTS_DEL_ROW, yes => {
        if (yes) {
          var col = PricingSchedule;
          foreach (var item in itemsToDelete) {
            var wrapper = item as Model.Preferences.Valuation.ValuationPricingScheduleWrapper;
            if (wrapper != null)
              col.Remove(wrapper);
          }
        }
      });
    }
    /// <summary>
    /// Checks the row still being typed in, before it is committed. Amounts of 0 count as not
    /// entered yet, and any amount inside another row's range is reset to 0. Example: typing 150 as
    /// the beginning when row 2 spans 100–200 sets the beginning to 0 and warns about row 2. Both
    /// amounts are read once before the loop, so later rows are compared with the values as typed.
    /// </summary>
    public void AddItemCellEditEnded()
    {
      var pricingSchedule = PricingSchedule;
      var schedCount = pricingSchedule.Count;
      var wrapperBeingAddedBeginningAmount = _wrapperBeingAdded.BeginningAmount;
      var wrapperBeingAddedEndingAmount = _wrapperBeingAdded.EndingAmount;
      for (var curIndex = 0; curIndex < schedCount; ++curIndex) {
        var sched = pricingSchedule[curIndex];
        if (sched == _wrapperBeingAdded)
          continue;
        bool resetScheduleBeingAdded = false;
        if (0 != wrapperBeingAddedBeginningAmount && ValueInScheduleRange(wrapperBeingAddedBeginningAmount, sched)) {
          _wrapperBeingAdded.BeginningAmount = 0;
          resetScheduleBeingAdded = true;
        }
        if (0 != wrapperBeingAddedEndingAmount && ValueInScheduleRange(wrapperBeingAddedEndingAmount, sched)) {
          _wrapperBeingAdded.EndingAmount = 0;
          resetScheduleBeingAdded = true;
        }
        // Stops at the first clashing row, which is named in the warning, counted from 1.
        if (resetScheduleBeingAdded == false)
          continue;
        SendWarning(Res.XM_UI_XTS_RANGE_ALREADY_COVERED(curIndex + 1));
        break;
      }
    }
    static bool ValueInScheduleRange(double value, [NotNull]Model.Preferences.Valuation.ValuationPricingScheduleWrapper scheduleWrapper)
    {
      // True when KeepInRange returns the value unchanged for the row's beginning and ending
      // bounds. A NaN value never compares equal, so it is never in range.
      return value == value.KeepInRange(scheduleWrapper.BeginningAmount, scheduleWrapper.EndingAmount);
    }

    void PricingScheduleChanged([CanBeNull] object s, [NotNull]global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
      // Changes the model makes itself, such as sorting or resetting, must not be taken for a user
      // adding a row.
      if (_model.IsModifyingPricingSchedule)
        return;
      if (e.Action != global::System.Collections.Specialized.NotifyCollectionChangedAction.Add)
        return;
      // Only the first added item is tracked. An item that is not a schedule wrapper leaves the
      // field null.
      _wrapperBeingAdded = e.NewItems[0] as Model.Preferences.Valuation.ValuationPricingScheduleWrapper;
    }
    /// <summary>
    /// Returns the -1 if not found, the index of the one that contains values
    /// </summary>
    /// <param name="scheduleToCheck"></param>
    /// <returns></returns>
    int GetIndexOfContainingSchedule([NotNull]Model.Preferences.Valuation.ValuationPricingScheduleWrapper scheduleToCheck)
    {
      // Returns the first row, in collection order, that contains either end of the checked row.
      // The checked row itself is skipped by reference.
      var pricingSchedule = _model.PricingSchedule;
      var schedCount = pricingSchedule.Count;
      var beginningValue = scheduleToCheck.BeginningAmount;
      var endingValue = scheduleToCheck.EndingAmount;
      for (var curIndex = 0; curIndex < schedCount; ++curIndex) {
        var sched = pricingSchedule[curIndex];
        if (sched == scheduleToCheck)
          continue; // don't check the row that was just added or updated, it is already part of the collection.
        if (ValueInScheduleRange(beginningValue, sched) || ValueInScheduleRange(endingValue, sched))
          return curIndex;
      }
      return -1;
    }
    void Close(bool dialogAccepted)
    {
      // Unhooking the collection and clearing the prompt subscribers before CloseWindow stops any
      // late event from reaching this presenter. DialogAccepted is set before CloseWindow, so the
      // window's closing already sees the result.
      PricingSchedule.CollectionChanged -= PricingScheduleChanged;
      ShowOkCancel = null;
      _model.DialogAccepted = dialogAccepted;
      CloseWindow();
    }
    /// <summary>
    /// Invalid data reports false through SysAction.RunAction. Valid data is sorted first, because
    /// DoGapsExist compares rows next to each other by position. If gaps exist, the user's Yes lets
    /// the save go ahead.
    /// </summary>
    void OkayToSave([NotNull]Action<bool> Callback)
    {
      MessageBoxDialogClosed OnMessageBoxClosedCallback = null;
      if (ValidateData()) {
        _model.SortData();
        if (DoGapsExist()) {
          var message = Res.XM_UI_XTS_MISSING_VALUES;
          if (null == OnMessageBoxClosedCallback)
            OnMessageBoxClosedCallback = (result, mbmodel) => Callback(result == Result.Yes);
          DoShowOkCancel(message, OnMessageBoxClosedCallback);
          return;
        }
        Callback(true);
        return;
      }
      SysAction.RunAction(Callback, false);
    }
    void OnResetPromptClosed(Result result, [CanBeNull] MessageBoxModel mbModel)
    {
      if (result == Result.Yes)
        _model.ResetToDefaults();
    }
    bool DoGapsExist()
    {
      // An empty schedule counts as having a gap. Otherwise a gap is a first beginning above .01,
      // or a following beginning more than .01 past the previous ending by SysMath.CompareDoubles.
      // Example: 0.01–100 followed by 250–400 gives a difference of 150, which is a gap.
      bool retVal = false;
      var pricingCount = PricingSchedule.Count;
      if (pricingCount > 0) {
        //test the first one for the .01 start
        var item = PricingSchedule[0];
        if (item.BeginningAmount > .01)
          retVal = true;
        //test the right side beginning <= left side ending
        // keep index safe...
        for (int i = 0; i < pricingCount - 1; ++i) {
          var startItem = PricingSchedule[i];
          var endItem = PricingSchedule[i + 1];
          var diff = endItem.BeginningAmount - startItem.EndingAmount;
          if (SysMath.CompareDoubles(diff, .01) > 0) {
            retVal = true;
            break;
          }
        }
        return retVal;
      }
      return true;
    }
    void DoShowOkCancel([NotNull] string question, [NotNull]MessageBoxDialogClosed closedHandler)
    {
      // Copied into a local so the null check and the call see the same delegate.
      var eh = ShowOkCancel;
      if (null != eh)
        eh(question, closedHandler);
      else
        closedHandler(Result.OKCANCEL, null);
    }
    bool ValidateData()
    {
      // Only NaN in any of the three amounts fails. An empty schedule passes here, and DoGapsExist
      // flags it instead.
      var pricingSchedule = PricingSchedule;
      var count = pricingSchedule.Count;
      for (var i = 0; i < count; ++i) 
      {
        var pricinSched = pricingSchedule[i];
        if (double.IsNaN(pricinSched.BeginningAmount) ||
            double.IsNaN(pricinSched.EndingAmount) ||
            double.IsNaN(pricinSched.PercentageRate))
          return false;
      }
      return true;
    }
  } // class EldaVioSchedulePresenter
}
