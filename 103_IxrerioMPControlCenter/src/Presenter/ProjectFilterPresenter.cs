/*
 * Backs a dialog that creates, edits, copies or deletes a saved project filter. Most bound
 * properties read and write the filter model directly. The name and date setters re-run Validate,
 * which either sets the first error found in ErrorText or clears it. Save, delete and undo write
 * to the user data table asynchronously. Each dialog path except undo ends in CloseFilter, which
 * records the result on the model, raises OnCloseProjFilter with the model and closes the window.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Core.Analytics.Windows;
using Core.Sys;
using Core.Sys.Windows;
using System.Collections.ObjectModel;
using Core.Analytics.Windows.AnalyticsString;
using Core.Analytics.Windows.AnalyticsString.Estimate;
using Core.Interface.ITables;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ControlCenter.Model;

namespace Ixrerio.MP.ControlCenter.Presenter
{
  public class ProjectFilterPresenter : Core.Sys.Windows.PresenterDialog<ProjectFilterModel>
  {
    /// <summary>
    /// Backs ErrorText; an empty string means the inputs passed validation, and HasError reports
    /// whether any text is set.
    /// </summary>
    string _errorText;
    public bool HasError => !ErrorText.IsNullOrEmpty();
    public bool IsEdit => _model.IsEdit;
    public ICommand CancelCommand { get; private set; }
    public ICommand CopyCommand { get; private set; }
    public ICommand DeleteCommand { get; private set; }
    public ICommand SaveCommand { get; private set; }
    /// <summary>
    /// Names of existing filters, used by Validate for the uniqueness check; it must be assigned
    /// before the first Validate call in the constructor.
    /// </summary>
    readonly List<string> _filterNames;


    #region Properties
    public DateTime? EndDate
    {
      get => _model.EndDate;
      set
      {
        _model.EndDate = value;
        // The date and range setters validate with cleanData true, so each change may also trim
        // the stored name and cut both dates to midnight.
        this.Validate(cleanData: true);
        OnChange(() => EndDate);
      }
    }
    public DateTime? StartDate
    {
      get => _model.StartDate;
      set
      {
        _model.StartDate = value;
        this.Validate(cleanData: true);
        OnChange(() => StartDate);
      }
    }
    public bool RangeSelected
    {
      get => _model.RangeSelected;
      set
      {
        _model.RangeSelected = value;
        this.Validate(cleanData: true);
        OnChange(() => RangeSelected);
      }
    }
    /// <summary>
    /// The chip collections pass straight through to the model and trigger no validation.
    /// </summary>
    public ObservableCollection<FilterChipItem> OwnerSearchItems
    {
      get => _model.OwnerSearchItems;
      set
      {
        _model.OwnerSearchItems = value;
        OnChange(() => OwnerSearchItems);
      }
    }
    public ObservableCollection<FilterChipItem> OwnerSelectedItems
    {
      get => _model.OwnerSelectedItems;
      set
      {
        _model.OwnerSelectedItems = value;
        OnChange(() => OwnerSelectedItems);
      }
    }
    public ObservableCollection<FilterChipItem> ProfileSearchItems
    {
      get => _model.ProfileSearchItems;
      set
      {
        _model.ProfileSearchItems = value;
        OnChange(() => ProfileSearchItems);
      }
    }
    public ObservableCollection<FilterChipItem> ProfileSelectedItems
    {
      get => _model.ProfileSelectedItems;
      set
      {
        _model.ProfileSelectedItems = value;
        OnChange(() => ProfileSelectedItems);
      }
    }
    public ObservableCollection<FilterChipItem> ProjectStatusSearchItems
    {
      get => _model.ProjectStatusSearchItems;
      set
      {
        _model.ProjectStatusSearchItems = value;
        OnChange(() => ProjectStatusSearchItems);
      }
    }
    public ObservableCollection<FilterChipItem> ProjectStatusSelectedItems
    {
      get => _model.ProjectStatusSelectedItems;
      set
      {
        _model.ProjectStatusSelectedItems = value;
        OnChange(() => ProjectStatusSelectedItems);
      }
    }
    public ObservableCollection<FilterChipItem> ProjectTypeSearchItems
    {
      get => _model.ProjectTypeSearchItems;
      set
      {
        _model.ProjectTypeSearchItems = value;
        OnChange(() => ProjectTypeSearchItems);
      }
    }
    public ObservableCollection<FilterChipItem> ProjectTypeSelectedItems
    {
      get => _model.ProjectTypeSelectedItems;
      set
      {
        _model.ProjectTypeSelectedItems = value;
        OnChange(() => ProjectTypeSelectedItems);
      }
    }
    public ObservableCollection<FilterChipItem> TimePeriodSearchItems
    {
      get => _model.TimePeriodSearchItems;
      set
      {
        _model.TimePeriodSearchItems = value;
        OnChange(() => TimePeriodSearchItems);
      }
    }
    public FilterChipItem TimePeriodSelectedItem
    {
      get => _model.TimePeriodSelectedItem;
      set
      {
        _model.TimePeriodSelectedItem = value;
        OnChange(() => TimePeriodSelectedItem);
      }
    }

    public string ErrorText
    {
      get => _errorText;
      set
      {
        _errorText = value;
        OnChange(() => ErrorText);
        // HasError is computed from ErrorText, so its change is raised here as well.
        OnChange(() => HasError);
      }
    }

    public string FilterName
    {
      get => _model.FilterName;
      set
      {
        _model.FilterName = value;
        // Validation runs without cleanData so the name the user is typing is not rewritten; with
        // trimming, typing "My " would immediately lose its trailing space.
        Validate(cleanData: false);
        OnChange(() => FilterName);
      }
    }

    #endregion Properties
    public event Action<ProjectFilterModel> OnCloseProjFilter;
    IXm8State Xm8State => _model.Xm8State;
    IUserData UserData => Xm8State.CoreTables.UserData;

    public ProjectFilterPresenter(ProjectFilterModel model, List<string> filterNames) : base(model)
    {
      InitializeCommands();
      _filterNames = filterNames;
      // Checks the initial model at once so HasError is correct before any edit, and trims a
      // stored name with surrounding spaces.
      Validate(cleanData: true);
    }

    void InitializeCommands()
    {
      CancelCommand = new RelayCommand(OnCancel);
      CopyCommand = new RelayCommand(OnCopy);
      DeleteCommand = new RelayCommand(OnDelete);
      SaveCommand = new RelayCommand(OnSave);
    }

    public override void Initialized()
    {
    }

    /// <summary>
    /// Runs the checks in order, and the first failure sets ErrorText and returns, so later checks
    /// and the trimming are skipped. FilterName must not be null, because Trim is called on it
    /// directly.
    /// </summary>
    void Validate(bool cleanData = true)
    {
      #region Validate
      string trimName = FilterName.Trim();
      if (trimName.IsNullOrEmpty())
      {
        ErrorText = RS.NAME_CANNOT_BE_EMPTY;
        return;
      }

      // The limit applies to the trimmed name, so "  abc  " counts as 3 characters.
      if(trimName.Length >30)
      {
        ErrorText = RS.NAME_EXCEED_MAX_LEN;
        return;
      }

      // Dates are checked only in range mode with at least one date set; if both are null, the
      // check passes. A start date with no end date fails with PROJ_FILTER_DATE_EMPTY.
      if (RangeSelected && (StartDate != null || EndDate != null))
      {
        if(StartDate == null || EndDate == null)
        {
          ErrorText = RS.PROJ_FILTER_DATE_EMPTY;
          return;
        }
        // Writing to the model directly, not through the setters, avoids re-entering Validate.
        // Dropping the time means a range from 10:00 to 09:00 on the same day compares equal and
        // passes.
        _model.StartDate = StartDate.Value.Date;
        _model.EndDate = EndDate.Value.Date;
        if(EndDate.Value.CompareTo(StartDate.Value) < 0)
        {
          ErrorText = RS.PROJ_FILTER_DATE_TO_BEFORE_DATE_FROM;
          return;
        }
      }

      // The match is exact and case-sensitive, because List.Contains uses string equality.
      if (!IsEdit || _model.NameChanged) //only dont allow name change in edit when user tries to edit same filter
      {
        if (_filterNames.Contains(trimName)) //filter name should be unique
        {
          ErrorText = Ixrerio.Data.Res.RS.IXRERIO_ALREADY_EXISTS(RS.PROJECT_FILTER, trimName);
          return;
        }
      }

      // Trimming is written back only after every check has passed.
      if (cleanData && !FilterName.Equals(trimName))
      {
        _model.FilterName = trimName;
        OnChange(() => FilterName);
      }
      #endregion Validate
      ErrorText = string.Empty;
    }

    void OnCancel()
    {
      CloseFilter(result: false);
    }

    /// <summary>
    /// Nothing is saved here. The Duplicate flag reaches the OnCloseProjFilter handler through the
    /// model, with a false result.
    /// </summary>
    void OnCopy()
    {
      _model.Duplicate = true;
      DesktopAnalytics.LogFeatureUsed(GetNavPage(), ProjectFilterDescription.CustomFilterCopied);
      CloseFilter(result: false);
    }

    void OnDelete()
    {
      // A filter that was never stored has nothing to delete, and the dialog stays open.
      if (_model.OriginalData == null) return;

      // The snapshot is taken before the delete so the undo action can recreate the record from
      // it.
      var copyOfData = new UserDataData(_model.OriginalData);

      // The user data table here is keyed by user code, type and code (it takes no key or filter objects).
      UserData.DeleteAsync(Xm8State.UserCode, _model.OriginalData.Type, _model.OriginalData.Code, (bool deleted) =>
      {
        if (deleted)
        {
          _model.Delete = true;
          DesktopAnalytics.LogFeatureUsed(GetNavPage(), ProjectFilterDescription.CustomFilterDeleted);
          ShowSnackbarWithAction(RS.FILTER_DELETED, RS.UNDO, new Core.Sys.Windows.RelayCommand<UserDataData>(UndoDelete), copyOfData);
        }
        // The dialog closes whether or not the delete succeeded, with the outcome as its result.
        CloseFilter(deleted);
      });
    }

    /// <summary>
    /// Re-adds the deleted record and restores the model from it. It then raises the close events
    /// again with the add result, but does not close the window again.
    /// </summary>
    void UndoDelete(UserDataData data)
    {
      UserData.AddOrUpdateAsync(null, Xm8State.UserCode, data.Type, data.Code, data.Desc, data.DocBytes, result =>
      {
        _model.Initialize(data, null);
        _model.Delete = false;
        CallCloseEvents(result);
      });
    }

    void OnSave()
    {
      // Validation runs with cleanData true, so a valid name is trimmed before the model builds
      // the record.
      Validate();
      if (HasError) return;
      // When GetCurrentData fails, ErrorText is set and the dialog stays open. When the store
      // reports failure with no error, the dialog closes with false.
      PerformSave(false, result => { if (!HasError) CloseFilter(result); });
    }

    /// <summary>
    /// With silent set, errors are not shown and no snackbar or analytics call is made; onComplete
    /// still receives the outcome.
    /// </summary>
    void PerformSave(bool silent, Action<bool> onComplete)
    {
      UserDataData data;
      string error;
      if (!_model.GetCurrentData(out data, out error))
      {
        if (!silent) ErrorText = error;
        onComplete.RunAction(false);
        return;
      }

      // A renamed filter is stored under its new code and the record under the old code is removed.
      if (_model.OriginalData != null && _model.OriginalData.Code != data.Code)
        UserData.DeleteAsync(Xm8State.UserCode, _model.OriginalData.Type, _model.OriginalData.Code, deleted => { });

      UserData.AddOrUpdateAsync(null, Xm8State.UserCode, data.Type, data.Code, data.Desc, data.DocBytes, result =>
      {
        if (result && !silent)
        {
          ShowSnackbar(RS.FILTER_SAVED);
          DesktopAnalytics.LogFeatureUsed(GetNavPage(), ProjectFilterDescription.CustomFilterCreated);
        }
        onComplete.RunAction(result);
      });
    }

    DesktopNavigationPage GetNavPage()
    {
      // Analytics events are attributed to the cloud list or the local project list, depending on
      // where the filter lives.
      return _model.IsCloud ? DesktopNavigationPage.CloudList : DesktopNavigationPage.LocalProjectList;
    }

    #region Close

    void CloseFilter(bool result)
    {
      // Handlers see the final model state and result before the window closes.
      CallCloseEvents(result);
      CloseWindow();
    }

    void CallCloseEvents(bool result)
    {
      // The dialog result and the model's DialogAccepted flag always carry the same value.
      DialogResult = _model.DialogAccepted = result;
      OnCloseProjFilter?.Invoke(_model);
    }

    #endregion Close
  }
}
