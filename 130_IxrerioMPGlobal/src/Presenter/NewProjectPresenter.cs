/*
 * Backs the dialog that creates a new project, or duplicates one when both an original project
 * code and profile code are given. The constructor wires commands and model events, defaults the
 * model result to Cancel and starts asynchronous loading; when loading finishes,
 * FinishDataInitialize sets _isInitialized and raises a blank property change, which
 * PropertyChangedHandler turns into a refresh of the mask and the chained company, project and
 * valuation type visibilities. A new SelectedProfile flows through OnChangedProfile and
 * OnSelectedProfileChanged into ChangeProfile, which switches the profile in State only after
 * loading and then recomputes those visibilities. OK runs the synchronous selection checks, then
 * the asynchronous name check, records last-used choices and closes with OK.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using Core.Data;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi.PL;
using Ixrerio.MP.Global.Model;
using Core.Interface.ITables;

namespace Ixrerio.MP.Global.Presenter
{
  public class NewProjectPresenter : PresenterDialog<NewProjectModel>
  {
    #region private const

    private const string PROPERTY_NAME_PROJECT = "Project";
    private const string PROPERTY_NAME_PROJECT_MASK = "ProjectMask";
    private const string PROPERTY_NAME_PROFILES = "Profiles";
    private const string PROPERTY_NAME_SELECTED_PROFILE = "SelectedProfile";
    private const string PROPERTY_NAME_COMPANY_TYPES = "CompanyTypes";
    private const string PROPERTY_NAME_COMPANY_TYPES_VISIBILITY = "CompanyTypesVisibility";
    private const string PROPERTY_NAME_SELECTED_COMPANY_TYPE = "SelectedCompanyType";
    private const string PROPERTY_NAME_PROJECT_TYPES_VISIBILITY = "ProjectTypesVisibility";
    private const string PROPERTY_NAME_SELECTED_PROJECT_TYPE = "SelectedProjectType";
    private const string PROPERTY_NAME_VALUATION_TYPES = "ValuationTypes";
    private const string PROPERTY_NAME_VALUATION_TYPES_VISIBILITY = "ValuationTypesVisibility";
    private const string PROPERTY_NAME_SELECTED_VALUATION_TYPE = "SelectedValuationType";
    private const string PROPERTY_NAME_LABEL_COLORS = "LabelColors";
    private const string PROPERTY_NAME_SELECTED_LABEL_COLOR = "SelectedLabelColor";

    #endregion

    #region Local Fields



    /// <summary>
    /// Identity keys for the busy coordinator, so each loading or saving step can be added and
    /// completed separately.
    /// </summary>
    private readonly object _initializeTask = new object();
    private readonly object _initializeDuplicateTask = new object();
    private readonly object _saveTask = new object();

    private readonly BusyIndicatorCoordinator _busy;
    private Visibility _projectTypesVisibility = Visibility.Collapsed;
    private Visibility _companyTypesVisibility = Visibility.Collapsed;
    private Visibility _valuationTypesVisibility = Visibility.Collapsed;
    private bool _isProfileSelectorVisible;
    /// <summary>
    /// Profile for which OnSelectedProfileChanged last ran; OnChangedProfile compares against it by
    /// reference to skip repeat runs.
    /// </summary>
    private ProfileItem _lastValidatedProfile;
    /// <summary>
    /// Set only by FinishDataInitialize; until then a profile change validates and notifies but
    /// does not call ChangeProfile.
    /// </summary>
    private bool _isInitialized;

    public ICommand ProfileLostFocus;

    #endregion

    /// <summary>
    /// Event for when the Project Name needs to be formatted, typically when the window is closed.
    /// </summary>
    public event Func<string> GetFormattedText;

    #region Local Commands

    public ICommand CommandOk { get; private set; }
    public ICommand CommandCancel { get; private set; }
    public ICommand CommandHelp { get; private set; }


    #endregion

    #region Properties

    [NotNull]
    public IXm8State State { get { return _model.State; } }

    [NotNull]
    public string Project
    {
      get { return _model.Project; }
      set
      {
        _model.Project = value;

        OnChange(PROPERTY_NAME_PROJECT);
      }
    }

    [NotNull]
    public string ProjectMask
    {
      get { return _model.ProjectMask; }

      set
      {
        _model.ProjectMask = value;

        OnChange(PROPERTY_NAME_PROJECT_MASK);
      }
    }

    [NotNull]
    public ObservableCollection<ProfileItem> Profiles
    {
      get { return _model.Profiles; }

      set
      {
        _model.Profiles = value;

        // ValidateSelectedProfile has side effects: it warns if no profile is selected, otherwise
        // writes the selected profile code into UserLastUsed.
        ValidateSelectedProfile();

        OnChange(PROPERTY_NAME_PROFILES);
      }
    }

    [NotNull]
    public ProfileItem SelectedProfile
    {
      get { return _model.SelectedProfile; }
      set
      {
        // Assigning the same instance again does nothing, so bindings that echo the value back do
        // not re-trigger the profile change chain.
        if (!ReferenceEquals(value, _model.SelectedProfile))
        {
          _model.SelectedProfile = value;
          OnChange(() => SelectedProfile);
          OnChangedProfile();
        }
      }
    }

    [NotNull]
    public ObservableCollection<CompanyTypeItem> CompanyTypes
    {
      get { return _model.CompanyTypes; }
      set
      {
        _model.CompanyTypes = value;

        ValidateSelectedCompanyType();

        OnChange(PROPERTY_NAME_COMPANY_TYPES);
        OnChange(PROPERTY_NAME_COMPANY_TYPES_VISIBILITY);
      }
    }

    public Visibility CompanyTypesVisibility
    {
      get { return _companyTypesVisibility; }
      set
      {
        _companyTypesVisibility = value;

        ValidateSelectedCompanyType();

        OnChange(PROPERTY_NAME_COMPANY_TYPES_VISIBILITY);
      }
    }

    [NotNull]
    public CompanyTypeItem SelectedCompanyType
    {
      get { return _model.SelectedCompanyType; }

      set
      {
        _model.SelectedCompanyType = value;

        ValidateSelectedCompanyType();

        OnChange(PROPERTY_NAME_SELECTED_COMPANY_TYPE);
      }
    }

    [NotNull]
    public ObservableCollection<ProjectTypeItem> ProjectTypes
    {
      get
      {
        return _model.ProjectTypes;
      }
    }

    public Visibility ProjectTypesVisibility
    {
      get { return _projectTypesVisibility; }
      set
      {
        _projectTypesVisibility = value;

        ValidateSelectedProjectType();

        OnChange(PROPERTY_NAME_PROJECT_TYPES_VISIBILITY);
      }
    }

    [NotNull]
    public ProjectTypeItem SelectedProjectType
    {
      get { return _model.SelectedProjectType; }

      set
      {
        _model.SelectedProjectType = value;

        // Order matters: the mask follows the new project type, and valuation visibility must be
        // recomputed because it depends on SelectedProjectType.
        UpdateProjectMask();
        UpdateValuationTypesVisibility();
        ValidateSelectedProjectType();

        OnChange(PROPERTY_NAME_SELECTED_PROJECT_TYPE);
      }
    }

    [NotNull]
    public ObservableCollection<ValuationTypeItem> ValuationTypes
    {
      get { return _model.ValuationTypes; }

      set
      {
        _model.ValuationTypes = value;

        ValidateSelectedValuationType();

        OnChange(PROPERTY_NAME_VALUATION_TYPES);
      }
    }

    public bool IsProfileSelectorVisible
    {
      get { return _isProfileSelectorVisible; }
      set
      {
        _isProfileSelectorVisible = value;
        OnChange("IsProfileSelectorVisible");
      }
    }

    public Visibility ValuationTypesVisibility
    {
      get { return _valuationTypesVisibility; }
      set
      {
        _valuationTypesVisibility = value;

        ValidateSelectedValuationType();

        OnChange(PROPERTY_NAME_VALUATION_TYPES_VISIBILITY);
      }
    }

    [NotNull]
    public ValuationTypeItem SelectedValuationType
    {
      get { return _model.SelectedValuationType; }

      set
      {
        _model.SelectedValuationType = value;

        ValidateSelectedValuationType();

        OnChange(PROPERTY_NAME_SELECTED_VALUATION_TYPE);
      }
    }

    [NotNull]
    public ObservableCollection<LabelColor.ColorEnum> LabelColors
    {
      get
      {
        return _model.LabelColors;
      }

      set
      {
        _model.LabelColors = value;
        OnChange(PROPERTY_NAME_LABEL_COLORS);
      }
    }

    public LabelColor.ColorEnum SelectedLabelColor
    {
      get { return _model.SelectedLabelColor; }
      set
      {
        _model.SelectedLabelColor = value;
        OnChange(PROPERTY_NAME_SELECTED_LABEL_COLOR);
      }
    }

    public bool AreProfileAndProjTypeEnabled
    {
      // Profile and project type pickers are disabled when the model is in valuations-only mode.
      get { return !_model.ValuationsOnly; }
    }

    #region Busy Stuff

    public bool IsBusy { get { return _busy.IsBusy; } }

    [NotNull]
    public object BusyContent { get { return _busy.BusyContent; } }

    #endregion

    #endregion


    /// <summary>
    /// Passes null codes, so DoInitialize treats this as a plain new project, not a duplicate.
    /// </summary>
    public NewProjectPresenter([NotNull] NewProjectModel model) : this(model, null, null) { }


    public NewProjectPresenter([NotNull] NewProjectModel model, [CanBeNull] string originalProjectCode, [CanBeNull] string originalProfileCode) : base(model)
    {
      _busy = new BusyIndicatorCoordinator(this);
      PropertyChanged += PropertyChangedHandler;

      CommandOk = new RelayCommand(OnCommandOk);
      CommandCancel = new RelayCommand(OnCommandCancel);
      CommandHelp = new RelayCommand(OnCommandHelp);

      //Go to OnModelProfilesPopulated
      model.ProfilesPopulated += OnModelProfilesPopulated;
      model.ModelPropertyChanged += OnModelPropertyChanged;

      // Cancel is the default, so any close that does not go through a successful SubmitOk reports
      // Cancel; only SubmitOk sets OK.
      _model.DialogResult = Result.Cancel;

      //loading
      DoInitialize(originalProjectCode, originalProfileCode);
    }

    private void OnModelProfilesPopulated()
    {
      // The profile picker is shown only when there is a choice, that is two or more profiles.
      if (_model.Profiles.Count > 1)
      {
        IsProfileSelectorVisible = true;
      }

      // Unsubscribes itself, so the visibility decision is made once, on the first population.
      _model.ProfilesPopulated -= OnModelProfilesPopulated;
    }

    /// <summary>
    /// Forwards model property names unchanged so views bound to the presenter see model-side
    /// changes.
    /// </summary>
    private void OnModelPropertyChanged(string property)
    {
      OnChange(property);
    }

    private void OnCommandOk()
    {
      // With no profile the OK command behaves like Cancel rather than showing a validation
      // warning.
      if (SelectedProfile == null)
      {
        OnCommandCancel();
      }
      else
      {
        SubmitOk();
      }
    }

    private void OnCommandCancel()
    {
      _model.DialogResult = Result.Cancel;
      Cancel();
    }

    private void OnCommandHelp()
    {
      ShowHelp();
    }



    /// <summary>
    /// Load up some asynchronous data
    /// </summary>
    private void DoInitialize([CanBeNull] string originalProjectCode, [CanBeNull] string originalProfileCode)
    {
      // A duplicate needs both codes; if either is null the dialog opens as a plain new project.
      var isDuplicate = originalProfileCode != null && originalProjectCode != null;
      _busy.AddTask(_initializeTask, Core.Data.Res.RS.LOADING);

      // _initializeTask completes once the outer callback returns, but in the duplicate case
      // _initializeDuplicateTask stays registered until InitializeDuplicate calls back, so
      // FinishDataInitialize runs only after the duplicate data is loaded.
      _model.Initialize(true, () =>
                              {
                                if (isDuplicate)
                                {
                                  _busy.AddTask(_initializeDuplicateTask, Core.Data.Res.RS.LOADING);
                                  _model.InitializeDuplicate(originalProjectCode, originalProfileCode, () =>
                                                                                                        {
                                                                                                          // Fills the name box with the original code after
                                                                                                          // StripMask, before the blank change notification in
                                                                                                          // FinishDataInitialize.
                                                                                                          Project = _model.StripMask(originalProjectCode);
                                                                                                          _busy.CompleteTask(_initializeDuplicateTask);
                                                                                                          FinishDataInitialize();
                                                                                                        });
                                }
                                else
                                {
                                  FinishDataInitialize();
                                }

                                _busy.CompleteTask(_initializeTask);
                              });
    }

    private void FinishDataInitialize()
    {
      _isInitialized = true;
      // An empty property name is the standard signal that all properties changed;
      // PropertyChangedHandler also reacts to it by refreshing mask and visibilities.
      OnChange(string.Empty);
    }


    public override void Initialized()
    {
    }


    private void UpdateProjectMask()
    {
      // The model derives the mask; the change is raised here because the model call alone does
      // not notify bindings.
      _model.UpdateProjectMask();
      OnChange(PROPERTY_NAME_PROJECT_MASK);
    }



    public void OnChangedProfile()
    {
      // We don't want to fire the event if it is not necessary. Doing so can cause loops, for example when setting _model.Profiles (which sets Selected Profile).
      if (!ReferenceEquals(_lastValidatedProfile, SelectedProfile))
      {
        _lastValidatedProfile = SelectedProfile;
        OnSelectedProfileChanged();
      }
    }

    private void OnSelectedProfileChanged()
    {
      ValidateSelectedProfile();
      OnChange(PROPERTY_NAME_SELECTED_PROFILE);

      // This will handle things like updating visibilities based on what is available
      if (_isInitialized)
      {
        ChangeProfile();
      }
    }

    /// <summary>
    /// After State switches profile asynchronously, the mask and visibility chain are recomputed
    /// for the new profile; when LimitedCompanyType is available, the model is re-initialized with
    /// false and project type visibility is recomputed once that finishes.
    /// </summary>
    private void ChangeProfile()
    {
      if (SelectedProfile == null)
      {
        return;
      }

      State.ChangeProfileAsync(SelectedProfile.ProfileCode, delegate(string result)
                                                            {
                                                              UpdateProjectMask();
                                                              UpdateCompanyTypesVisibility();

                                                              if (State.IsAvailable(AvailableEnum.LimitedCompanyType))
                                                              {
                                                                _model.Initialize(false, UpdateProjectTypesVisibility);
                                                              }
                                                            }
                         );
    }

    private void UpdateCompanyTypesVisibility()
    {
      // Company types are shown only when State reports LimitedCompanyType; the call then cascades
      // to project types and from there to valuation types.
      CompanyTypesVisibility = State.IsAvailable(AvailableEnum.LimitedCompanyType) ? Visibility.Visible : Visibility.Collapsed;
      UpdateProjectTypesVisibility();
    }

    /// <summary>
    /// Used to show/hide the project type combo box on the create new project window
    /// </summary>
    private void UpdateProjectTypesVisibility()
    {
      // Duplicates always collapse the picker. Otherwise, for example, an empty ProjectTypes list
      // with company types visible still gives Visible, while an empty list with company types
      // collapsed gives Collapsed.
      ProjectTypesVisibility = !_model.IsDuplicate && (ProjectTypes.Count > 0 || CompanyTypesVisibility == Visibility.Visible) ? Visibility.Visible : Visibility.Collapsed;
      UpdateValuationTypesVisibility();
    }

    private void UpdateValuationTypesVisibility()
    {
      // Valuation types are shown only for the Valuation and Valuation360 project types.
      ValuationTypesVisibility = SelectedProjectType != null && (SelectedProjectType.Type == ProjectType.Valuation || SelectedProjectType.Type == ProjectType.Valuation360)
                                   ? Visibility.Visible
                                   : Visibility.Collapsed;
    }

    public void SubmitOk()
    {
      // Synchronous checks run first; on failure the method returns before any busy task is added.
      if (!ValidateAllExceptProjectName())
      {
        //fields not valid, exit
        return;
      }

      // _saveTask is completed at the end of the callback whether or not the name was valid, so
      // the indicator always clears.
      _busy.AddTask(_saveTask, Core.Data.Res.RS.PLEASE_WAIT);

      ValidateProjectName(isValid =>
                          {
                            if (isValid)
                            {
                              var lastUsed = State.ProfileLastUsed;
                              if (SelectedProjectType != null)
                              {
                                // Last-used project type is stored as the enum's integer value.
                                lastUsed.ProjectType = (int) SelectedProjectType.Type;

                                if (SelectedProjectType.Type == ProjectType.Valuation || SelectedProjectType.Type == ProjectType.Valuation360)
                                {
                                  // SelectedValuationType is non-null here because
                                  // ValidateSelectedValuationType requires it whenever the
                                  // valuation picker is visible, and visibility uses this same
                                  // type condition.
                                  lastUsed.ValuationType = (int) SelectedValuationType.Type;
                                }
                              }

                              // A company is recorded only when the feature is available and a
                              // non-empty code is selected.
                              if (State.IsAvailable(AvailableEnum.LimitedCompanyType) && SelectedCompanyType != null && !string.IsNullOrEmpty(SelectedCompanyType.Code))
                              {
                                lastUsed.ProfileCompany = SelectedCompanyType.Code;
                              }

                              // This solves the problem where the window is closed through the top Windows X, but the textbox has unsaved changes.
                              _model.Project = SysFunc.RunFunc(GetFormattedText, null);
                              _model.DialogResult = Result.OK;
                              // The model result must be OK before closing, because the
                              // constructor left it at Cancel.
                              Close(true);
                            }

                            _busy.CompleteTask(_saveTask);
                          });
    }

    public void Cancel()
    {
      Close(false);
    }

    private void Close(bool? dialogResult)
    {
      // Sets the presenter's own DialogResult, which is separate from _model.DialogResult set by
      // the command handlers.
      DialogResult = dialogResult;
      CloseWindow();
    }

    private void PropertyChangedHandler(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      if (e == null) return;

      // Only blank names, as raised by FinishDataInitialize, trigger the full refresh; named
      // changes are ignored here.
      if (string.IsNullOrEmpty(e.PropertyName)) //or OnChange();
      {
        UpdateProjectMask();
        UpdateCompanyTypesVisibility();
      }
    }

    /// <summary>
    /// Only ModelPropertyChanged is detached here; ProfilesPopulated detaches itself after its
    /// first call.
    /// </summary>
    public void CleanUp()
    {
      if (_model != null)
      {
        _model.ModelPropertyChanged -= OnModelPropertyChanged;
      }
    }


    #region Validation

    public bool ValidateAllExceptProjectName()
    {
      // The profile check has side effects, a warning and a last-used write.
      return ValidateSelectedProfile() && ValidateSelectedProjectType() && ValidateSelectedCompanyType() && ValidateSelectedValuationType();
    }

    /// <summary>
    /// Precondition: SelectedProfile and SelectedProjectType must be non-null, as
    /// ValidateAllExceptProjectName checks first in SubmitOk. An empty formatted name warns and
    /// reports false; otherwise a non-Ok status shows the returned reason as a warning and reports
    /// false.
    /// </summary>
    public void ValidateProjectName([NotNull] Action<bool> onComplete)
    {
      // VALIDATE NAME
      // Store these to avoid threading issues with the UI bindings returning null.
      // This shouldn't be a problem anywhere since it is just validation and we don't mind slightly outdated data.
      var project = SysFunc.RunFunc(GetFormattedText, null);

      if (string.IsNullOrEmpty(project))
      {
        SendWarning(RS.NEW_PROJECT_PROJECT_EMPTY, () => SysAction.RunAction(onComplete, false));
      }
      else
      {
        // Valuation mode is passed only for Valuation, not for Valuation360.
        ProjectNameValidation.ValidateProjectNameAsync(SelectedProjectType.Type == ProjectType.Valuation,
                                                       project,
                                                       SelectedProfile.ProfileCode,
                                                       State,
                                                       (status, newProject, reason) =>
                                                       {
                                                         if (status == ProjectNameStatusEnum.Ok)
                                                         {
                                                           onComplete(true);
                                                         }
                                                         else
                                                         {
                                                           SendWarning(reason, () => onComplete(false));
                                                         }
                                                       });
      }
    }

    /// <summary>
    /// Static form for callers without a presenter: it maps the async status to a bool and passes
    /// through the returned project code and reason; a null onComplete drops the result.
    /// </summary>
    public static void ValidateProjectName(bool isValuation, string unmaskedText, string formattedText, int maxEnterableChars, string profile, IXm8State xm8State, Action<bool, string, string> onComplete)
    {
      ProjectNameValidation.ValidateProjectNameAsync(
        isValuation,
        formattedText,
        profile,
        xm8State,
        (status,projCode,reason) =>
        {
          if (onComplete != null)
          {
            if (status == ProjectNameStatusEnum.Ok)
            {
              onComplete(true, projCode, reason);
            }
            else
            {
              onComplete(false, projCode, reason);
            }
          }
        });
    }

    public bool ValidateSelectedProfile()
    {
      if (SelectedProfile == null)
      {
        SendWarning(RS.NEW_PROJECT_SELECTED_PROFILE_NULL);
        return false;
      }

      // The last-used profile is written only when both State and UserLastUsed exist; a null
      // profile returns false before this point.
      if (State != null)
      {
        var lastUsed = State.UserLastUsed;

        if (lastUsed != null)
        {
          lastUsed.ProjectProfile = SelectedProfile.ProfileCode;
        }
      }
      return true;
    }

    public bool ValidateSelectedProjectType()
    {
      return SelectedProjectType != null;
    }

    public bool ValidateSelectedCompanyType()
    {
      // A company type is required only while its picker is visible; a collapsed picker always
      // passes.
      return CompanyTypesVisibility != Visibility.Visible || SelectedCompanyType != null;
    }

    public bool ValidateSelectedValuationType()
    {
      // Same rule as company types: a valuation type is needed only when the valuation picker is
      // visible.
      return ValuationTypesVisibility != Visibility.Visible || SelectedValuationType != null;
    }

    #endregion
  }
}
