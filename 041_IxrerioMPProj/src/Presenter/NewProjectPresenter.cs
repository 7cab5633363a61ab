/*
 * Backs the new-project dialog, which has three modes picked by Type: creating a project,
 * selecting a claimant, and bulk ECS downloads. Bound properties read and write the shared
 * NewProjectModel and raise change notifications, and setters chain into mask, visibility and
 * validation updates. Initialization runs through the model's callbacks, then FinishDataInitialize
 * turns on profile switching. Commands hand slow work to the thread pool, to tasks or to
 * ECSWorkflowManager, and results go back through the Dispatcher captured at construction. Busy
 * state is a counter, so overlapping operations keep the busy indicator on until each one has
 * ended.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Core.Analytics.Windows;
using Core.Analytics.Windows.AnalyticsLogging;
using Core.Analytics.Windows.AnalyticsLogging.FeatureLogging;
using Core.Busi;
using Core.Data;
using Core.MP;
using Core.MP.ExtensionMethods;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.Windows;
using Core.Sys.Windows.Performance;
using static Core.Sys.Windows.Performance.Data;
using Jalterel.Core.Project;
using Ixrerio.Busi;
using Ixrerio.Busi.Windows.ECS;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Proj.ECS;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.ViewModel;
using ColorEnum = Jalterel.Core.Project.ColorEnum;
using ProjectType = Ixrerio.Data.ProjDoc.ProjectType;
using ValuationType = Ixrerio.Data.ProjDoc.ValuationType;
using AnalyticsString = Core.Analytics.Windows.AnalyticsString;
using RelayCommand = Core.Sys.Windows.RelayCommand;
using CompanyTypeEnum = Core.Data.CompanyTypeEnum;

namespace Ixrerio.MP.Proj.Presenter
{
   public class NewProjectPresenter : Core.Sys.Windows.PresenterDialog<NewProjectModel>
   {
      public ICommand CommandOk { get; private set; }

      public ICommand CommandCancel { get; private set; }

      public ICommand CommandHelp { get; private set; }

      public ICommand CommandECS { get; private set; }

      public ICommand CommandAddMultiECS { get; private set; }

      public ICommand CommandEnter { get; private set; }

      public event Func<string> GetFormattedText;

      /// <summary>
      /// Set once a multi-ECS download has run; from then on the OK button is shown with the OK
      /// caption, the cancel text is empty and the window type text becomes the finished variant.
      /// </summary>
      private bool _completedMultiECS;

      /// <summary>
      /// Dispatcher of the thread that built the presenter; SubmitOk and ImportMultiECS use it to
      /// run UI updates back on that thread.
      /// </summary>
      private readonly Dispatcher _uiThread;

      private string _errorText;

      /// <summary>
      /// Read by the multi-ECS workflow through a lambda, so a cancel made during a running
      /// download is seen without restarting it.
      /// </summary>
      private bool _canceled;

      private Visibility _projectTypesVisibility;
      private Visibility _companyTypesVisibility;
      private Visibility _valuationTypesVisibility;
      private bool _isProfileSelectorVisible;

      private string _ecsButtonText;
      private bool _isValidECS;

      /// <summary>
      /// Remembers the last profile handled by OnChangedProfile, so setting the same profile again
      /// does not trigger another validation or profile change.
      /// </summary>
      private ProfileItem _lastValidatedProfile;
      /// <summary>
      /// Stays false until FinishDataInitialize runs; before then, profile selections only validate
      /// and do not call ChangeProfile.
      /// </summary>
      private bool _isInitialized;
      /// <summary>
      /// Passed to ExecuteMultiECSWorkflow as the number of download attempts allowed for each
      /// selected item.
      /// </summary>
      private static int AllowedNumberOfECSDownloadAttempts = 2;

      /// <summary>
      /// Supplied by the host to do the actual creation; it must call the Action&lt;bool&gt; it
      /// gets, because SubmitOk only clears busy and closes from inside that callback.
      /// </summary>
      public Action<ProjectType, ValuationType, Action<bool>> CreateEstimate;

      public ICommand ProfileLostFocus;

      /// <summary>
      /// Count of busy operations in flight; IsBusy is true while it is above zero.
      /// </summary>
      private int _busyQueueCount;

      private object _currentWindowTypeText;

      public object CurrentWindowTypeText
      {
         get { return _currentWindowTypeText; }
         set
         {
             _currentWindowTypeText = value;
             OnChange("CurrentWindowTypeText");
         }
      }

      /// <summary>
      /// Switching modes refreshes every binding, because captions, button visibility and the
      /// window type text all derive from Type.
      /// </summary>
      public NewProjectTypeEnum Type
      {
         get { return _model.Type; }
         set
         {
            _model.Type = value;
            RefreshGUI();
         }
      }

      public bool CanChangeProjectType { get { return !IsMultiECS && _model.CanChangeProjectType; } }

      public DateTime DateTime
      {
         get { return DateTime.Now; }
      }

      public string Notes
      {
         get { return _model.Notes; }
         set { _model.Notes = value; }
      }

      public bool IsDuplicate
      {
         get { return _model.IsDuplicate; }
         set
         {
            _model.IsDuplicate = value;
            OnChange(() => IsDuplicate);
         }
      }

      public bool IsProjectUI { get { return Type == NewProjectTypeEnum.Default; } }

      public bool IsClaimantSelection { get { return Type == NewProjectTypeEnum.ClaimantSelection; } }

      public bool IsMultiECS { get { return Type == NewProjectTypeEnum.MultiECS; } }

      public bool IsValuation
      {
         get
         {
            var ct = SelectedProjectType;
            return ct != null && ct.Type == ProjectType.Valuation;
         }
      }

      public bool IsFema
      {
         get
         {
            var ct = SelectedProjectType;
            return ct != null && ct.Type == ProjectType.FemaFlood;
         }
      }

      public bool IsEstimate
      {
         get
         {
            var ct = SelectedProjectType;
            return ct != null && ct.Type == ProjectType.Standard;
         }
      }

      [NotNull]
      public IXm8State State { get { return _model.State; } }

      [NotNull]
      public string Project
      {
         get { return _model.Project; }
         set
         {
            _model.Project = value;
            // FormattedProject is rebuilt from the host's formatted text on each edit, trimmed,
            // and empty when there is no handler or no result.
            _model.FormattedProject = GetFormattedText?.RunFunc()?.Trim() ?? string.Empty;
            OnChange(() => Project);

            // ECS validation and button text only apply to the AlmeLio company with profile "2T"
            // (see AllowECS). Other profiles skip the lookup on every keystroke.
            if (AllowECS)
            {
               IsValidECS = ECSHelper.ValidateECS(State, SelectedProjectType, Project);
               ECSButtonText = ECSHelper.GetAppropriateECSButtonText(State, _model.SelectedProfile.ProfileCode, _model.FormattedProject);
            }
         }
      }

      [NotNull]
      public string ProjectMask
      {
         get { return _model.ProjectMask; }
         set
         {
            _model.ProjectMask = value;
            OnChange(() => ProjectMask);
         }
      }

      [NotNull]
      public string ErrorText
      {
         get { return _errorText; }
         set
         {
            _errorText = value;
            OnChange(() => ErrorText);
            OnChange(() => HasError);
         }
      }

      [NotNull]
      public string CancelText
      {
         // The cancel caption disappears once a multi-ECS run has finished, leaving OK as the only
         // way out.
         get { return IsMultiECS && _completedMultiECS ? string.Empty : RS.CANCEL; }
      }

      [NotNull]
      public bool HasError { get { return !string.IsNullOrEmpty(ErrorText); } }

      [NotNull]
      public ObservableCollection<ProfileItem> Profiles
      {
         get { return _model.Profiles; }
         set
         {
            _model.Profiles = value;
            ValidateSelectedProfile();
            OnChange(() => Profiles);
         }
      }

      [NotNull]
      public ProfileItem SelectedProfile
      {
         get { return _model.SelectedProfile; }
         set
         {
            if (value != _model.SelectedProfile)
            {
               _model.SelectedProfile = value;
               OnChange(() => SelectedProfile);
               OnChangedProfile();
               OnChange(() => IsECSButtonVisible);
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
            OnChange(() => CompanyTypes);
            OnChange(() => CompanyTypesVisibility);
         }
      }

      public Visibility CompanyTypesVisibility
      {
         get { return _companyTypesVisibility; }
         set
         {
            _companyTypesVisibility = value;
            ValidateSelectedCompanyType();
            OnChange(() => CompanyTypesVisibility);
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
            OnChange(() => SelectedCompanyType);
         }
      }

      [NotNull]
      public ObservableCollection<ProjectTypeItem> ProjectTypes
      {
         get { return _model.ProjectTypes; }
      }

      public Visibility ProjectTypesVisibility
      {
         get { return _projectTypesVisibility; }
         set
         {
            _projectTypesVisibility = value;
            ValidateSelectedProjectType();
            OnChange(() => ProjectTypesVisibility);
         }
      }

      [NotNull]
      public ProjectTypeItem SelectedProjectType
      {
         // When the model has no selection, the getter returns a fresh Standard item with an empty
         // name, so callers never see null here; code that must tell "no selection" apart reads
         // _model.SelectedProjectType directly.
         get { return _model.SelectedProjectType ?? new ProjectTypeItem(ProjectType.Standard, ""); }
         set
         {
            _model.SelectedProjectType = value;
            UpdateProjectMask();
            UpdateValuationTypesVisibility();
            ValidateSelectedProjectType();
            OnChange(() => SelectedProjectType);
            OnChange(() => IsValuation);
            OnChange(() => IsFema);
            OnChange(() => IsEstimate);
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
            OnChange(() => ValuationTypes);
         }
      }

      public bool IsProfileSelectorVisible
      {
         get { return _isProfileSelectorVisible; }
         set
         {
            _isProfileSelectorVisible = value;
            OnChange(() => IsProfileSelectorVisible);
         }
      }

      private bool AllowECS
      {
         get
         {
            // ECS is offered only in Default or MultiECS mode, for AlmeLio, with profile code
            // "2T". In claimant selection it is always off.
            return (IsProjectUI || IsMultiECS) 
               && (State.CompanyType == CompanyTypeEnum.AlmeLio)
               && (SelectedProfile.ProfileCode == "2T");
         }
      }

      public bool IsECSButtonVisible
      {
         get
         {
            // When AllowECS is true in Default mode, exactly one of this and
            // IsMultiECSButtonVisible is true, chosen by _isValidECS; in MultiECS mode only the
            // multi button shows.
            return AllowECS && _isValidECS && !IsMultiECS;
         }
      }

      public bool IsMultiECSButtonVisible
      {
         get
         {
            return AllowECS && (!_isValidECS || IsMultiECS);
         }
      }

      public Visibility ValuationTypesVisibility
      {
         get { return _valuationTypesVisibility; }
         set
         {
            _valuationTypesVisibility = value;
            ValidateSelectedValuationType();
            OnChange(() => ValuationTypesVisibility);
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
            OnChange(() => SelectedValuationType);
         }
      }

      [NotNull]
      public int NotesLength
      {
          // Int16.MaxValue, so notes may be up to 32767 characters.
          get { return Int16.MaxValue; }
      }

      [NotNull]
      public ObservableCollection<ColorEnum> LabelColors
      {
         get { return _model.LabelColors; }
         set
         {
            _model.LabelColors = value;
            OnChange(() => LabelColors);
         }
      }

      [NotNull]
      public ObservableCollection<ECSItem> MultiECSItems
      {
         get { return _model.MultiECSItems; }
         set
         {
            _model.MultiECSItems = value;
            OnChange(() => MultiECSItems);
         }
      }

      public string MultiECSButtonText
      {
         get
         {
            return IsMultiECS ? RS.IMPORT : RS.MULTI_ECS;
         }
      }

      public ColorEnum SelectedLabelColor
      {
         get { return _model.SelectedLabelColor; }
         set
         {
            _model.SelectedLabelColor = value;
            OnChange(() => SelectedLabelColor);
         }
      }

      public bool AreProfileAndProjTypeEnabled { get { return !_model.ValuationsOnly && IsProjectUI; } }

      public string ECSButtonText
      {
         get { return _ecsButtonText ?? (_ecsButtonText = RS.INSPECT_ECS); }
         set
         {
            _ecsButtonText = value;
            OnChange(() => ECSButtonText);
         }
      }

      /// <summary>
      /// Caption table: claimant selection, or a finished multi-ECS run, gives OK; multi-ECS before
      /// the download gives an empty caption; every other case gives CREATE.
      /// </summary>
      public string OKButtonText { get { return IsClaimantSelection || (IsMultiECS && _completedMultiECS) ? RS.OK : IsMultiECS ? string.Empty : RS.CREATE; } }

      public bool OKVisible { get { return !IsMultiECS || _completedMultiECS; } }

      public string NotesParticipantText { get { return IsClaimantSelection ? RS.PARTICIPANT : RS.NOTES; } }

      public bool ShowNotesTitle { get { return IsProjectUI || IsClaimantSelection; } }

      public bool IsValidECS
      {
         get
         {
            return _isValidECS;
         }
         set
         {
            _isValidECS = value;
            OnChange(() => IsValidECS);
            OnChange(() => IsECSButtonVisible);
            OnChange(() => IsMultiECSButtonVisible);
         }
      }

      public bool IsBusy
      {
         get { return _busyQueueCount > 0; }
         set
         {
            // Each true adds one and each false takes one away, floored at zero. Example:
            // DoInitialize sets true (1), the duplicate path sets true (2), and the two later
            // falses bring it back to 0 in either order.
            _busyQueueCount = value ? _busyQueueCount + 1 : Math.Max(0, _busyQueueCount - 1);
            OnChange(nameof(IsBusy));
         }
      }

      public List<ClaimantSelectionRow> Claimants
      {
         get { return _model.Claimants; }
      }

      public ClaimantSelectionRow SelectedItem
      {
         get { return _model.SelectedItem; }
         set
         {
            _model.SelectedItem = value;
            OnChange(() => SelectedItem);
            OnChange(() => OkButtonEnabled);
         }
      }

      private List<ECSItem> SelectedMultiECS
      {
         // Built fresh on each read, so every access reflects the current IsSelected flags.
         get { return MultiECSItems.Where(item => item.IsSelected).ToList(); }
      }

      public bool OkButtonEnabled
      {
         get
         {
            // Project creation can always press OK; the other modes need a selected claimant row.
            return IsProjectUI || SelectedItem != null;
         }
      }

      public NewProjectPresenter([NotNull] NewProjectModel model, ECSWorkflowManager ecsWorkflowManager)
         : this(model, null, null, ecsWorkflowManager)
      {
      }

      /// <summary>
      /// Must be constructed on the UI thread, because that thread's Dispatcher is captured and
      /// later used to marshal results. Commands and event hooks are wired before DoInitialize, so
      /// model callbacks that fire during initialization find them in place.
      /// </summary>
      public NewProjectPresenter([NotNull] NewProjectModel model, [CanBeNull] string originalProjectCode, [CanBeNull] string originalProfileCode, ECSWorkflowManager ecsWorkflowManager, [NotNull] Action<string, string, int, Action<string>> onComplete = null)
         : base(model)
      {
         _uiThread = Dispatcher.CurrentDispatcher;
         _projectTypesVisibility = Visibility.Collapsed;
         _companyTypesVisibility = Visibility.Collapsed;
         _valuationTypesVisibility = Visibility.Collapsed;
         _ecsWorkflowManager = ecsWorkflowManager;
         PropertyChanged += PropertyChangedHandler;
         CommandOk = new RelayCommand(OnCommandOk);
         CommandCancel = new RelayCommand(OnCommandCancel);
         CommandHelp = new RelayCommand(OnCommandHelp);
         CommandECS = new RelayCommand(OnECSCommand);
         CommandAddMultiECS = new RelayCommand(OnAddMultiECSCommand);
         CommandEnter = new RelayCommand(OnEnterKeyCommand);
         _model.ProfilesPopulated += OnModelProfilesPopulated;
         _model.ModelPropertyChanged += OnModelPropertyChanged;
         // Defaults the result to Cancel, so any close that does not go through a successful OK
         // reports cancel.
         _model.DialogResult = Result.Cancel;
         DoInitialize(originalProjectCode, originalProfileCode, onComplete);
      }

      private void OnModelProfilesPopulated()
      {
         // The profile selector appears only when there is a real choice, meaning more than one
         // profile.
         if (_model.Profiles.Count > 1)
         {
            IsProfileSelectorVisible = true;
         }
         // One-shot handler: it unsubscribes itself, so later repopulation does not change the
         // selector's visibility.
         _model.ProfilesPopulated -= OnModelProfilesPopulated;
      }

      private void OnModelPropertyChanged(string property)
      {
         OnChange(property);
      }

      private void OnCommandOk()
      {
         if (IsMultiECS)
         {
            SubmitOk();
         }
         else if (IsProjectUI)
         {
            // With no profile, OK acts as cancel rather than trying to create anything.
            if (SelectedProfile != null)
            {
               SubmitOk();
            }
            else
            {
               OnCommandCancel();
            }
         }
         else if (IsClaimantSelection)
         {
            // SetClaimant returning false means required ECS details are missing; the dialog stays
            // open and a warning is shown.
            if (_model.SetClaimant())
            {
               _model.DialogResult = Result.Ok;
               Close(true);
            }
            else
            {
               ShowMessageBox(MessageType.Warning, RS.ECS_MISSING_INFORMATION, null, MessageBoxAutoId.ControlCenter_NewProject_ECSMissingInfo);
            }
         }
      }

      private void OnCommandCancel()
      {
         _model.DialogResult = Result.Cancel;
         _canceled = true;
         Cancel();
      }

      private void OnCommandHelp()
      {
         ShowHelp();
      }

      public void OnECSCommand()
      {
         // Fire-and-forget: faults from OnECS are only logged, and the command returns straight
         // away.
         OnECS().ContinueWith(ecsTask =>
         {
            if (ecsTask.IsFaulted)
            {
               if (ecsTask.Exception != null)
               {
                  Log.LogException(ecsTask.Exception);
               }
            }
         });
      }

      private string GetMaskedProjectName()
      {
         return GetFormattedText?.Invoke() ?? string.Empty;
      }

      private async Task OnECS()
      {
         // The masked text from the host is turned into an ECS project name and wrapped in an
         // ECSItem; its details object is read after the workflow to pick the outcome.
         string projectName = ECSProjectName.GetProjectName(GetMaskedProjectName());
         ECSItem ecsItem = ECSHelper.CreateECSDetailsFromProjName(projectName, true);
         ECSProjDetails ecsProjDetails = ecsItem.ECSProjDetails;

         IsBusy = true;
         
         try
         {
            await _ecsWorkflowManager.ExecutSingleECSWorkflow(ecsItem);
         }
         finally
         {
            // The finally makes sure the busy count drops even if the workflow throws.
            IsBusy = false;
         }

         if (ecsProjDetails.FinalOutcome == FinalOutcome.DownloadComplete)
         {
            ShowSnackbar(RS.PROJECT_ADDED_LOCAL(ecsItem.ECSProjDetails.ClaimNumber));
            Close(true);
         }
         else if (ecsProjDetails.FinalOutcome.IsQueuedForCheckout || ecsProjDetails.FinalOutcome.IsRetrievingFromXA)
         {
            ShowSnackbar(RS.PROJECT_BEING_DOWNLOADED);
            Close(true);
         }
         else
         {
            ShowError(ecsProjDetails);
         }

         RefreshGUI();
      }

      private void ShowError(ECSProjDetails details)
      {
         if (details.FinalOutcome == FinalOutcome.UserCancelledECS)
         {
            // A user-cancelled ECS clears any old error instead of showing a new one.
            ErrorText = "";
         }
         else if (details.FinalOutcome == FinalOutcome.InvalidProjectName)
         {
            ErrorText = RS.IDS_ERR_PROJ_CODE_INVALID(details.OriginalProjectName);
         }
         else
         {
            ErrorText = RS.ADMDL_ERROR_DOWNLOADING;
         }
      }

      public void DownloadMultipleECSItems()
      {
         // Runs on a worker task that blocks on the async download, so the caller returns at once.
         // Busy is raised here and again inside DownloadSelectedECSItemsAsync, so the count goes
         // 1, 2, 1, 0.
         Task.Factory.StartNew(() =>
         {
            try
            {
               IsBusy = true;

               var downloaded = DownloadSelectedECSItemsAsync().Result;

               // Marked complete whatever the count, which switches the OK and cancel captions and
               // the window type text after RefreshGUI.
               _completedMultiECS = true;

               // Example: 3 downloads give the plural message; exactly 1 names the claim number of
               // the first item whose status is the downloaded status; 0 shows no snackbar.
               if (downloaded > 1)
               {
                  ShowSnackbar(RS.PROJECTS_ADDED_LOCAL(downloaded));
               }
               else if (downloaded > 0)
               {
                  ShowSnackbar(RS.PROJECT_ADDED_LOCAL(MultiECSItems.First(i => i.Status.Equals(RS.PROJECT_STATUS_DOWNLOADED)).ECSProjDetails.ClaimNumber));
               }

               RefreshGUI();
            }
            finally
            {
               IsBusy = false;
            }
         });
      }

      private async Task<int> DownloadSelectedECSItemsAsync()
      {
         var numberDownloaded = 0;
         try
         {
            IsBusy = true;

            // Flags each selected item as retrieving before the workflow starts.
            SelectedMultiECS.ForEach(ecs => ecs.IsRetrievingECSItem = true);

            // Returns how many items were downloaded. The cancel flag is passed as a function so
            // each check reads its current value.
            numberDownloaded = await _ecsWorkflowManager.ExecuteMultiECSWorkflow(() => _canceled, AllowedNumberOfECSDownloadAttempts, SelectedMultiECS);

            RefreshGUI();
         }
         finally
         {
            IsBusy = false;
         }

         return numberDownloaded;
      }

      private void OnAddMultiECSCommand()
      {
         // Spaces are removed from the host's formatted text before the name becomes a new list
         // item.
         var projName = GetFormattedText?.RunFunc()?.Replace(" ", string.Empty) ?? string.Empty;

         // Routes spreadsheet error warnings to this dialog's snackbar.
         ExcelUtils.ErrorWarning = ShowSnackbar;

         var newItem = ECSHelper.CreateECSDetailsFromProjName(projName, true);

         MultiECSItems.Add(newItem);
      }

      private void OnEnterKeyCommand()
      {
         // Enter starts the ECS download when the name is a valid ECS; otherwise it acts like OK.
         if (IsValidECS)
         {
            OnECSCommand();
         }
         else
         {
            OnCommandOk();
         }
      }

      private void DoInitialize([CanBeNull] string originalProjectCode, [CanBeNull] string originalProfileCode, Action<string, string, int, Action<string>> onComplete = null)
      {
         // Duplicate mode needs both the original project code and profile code; if either is null
         // a new project is set up instead.
         var isDuplicate = originalProfileCode != null && originalProjectCode != null;
         IsBusy = true;
         _model.Initialize(true, () =>
         {
            try
            {
               if (isDuplicate)
               {
                  IsBusy = true;
                  // For a duplicate, the project text shown is the original code with its mask
                  // stripped, set once the model has loaded the duplicate's data.
                  _model.InitializeDuplicate(originalProjectCode, originalProfileCode, () =>
                  {
                     Project = _model.StripMask(originalProjectCode);
                     IsBusy = false;
                     FinishDataInitialize();
                     // The host gets both original codes, the fixed value 1, and a callback that
                     // sets Project to whatever name it supplies.
                     onComplete?.Invoke(originalProfileCode, originalProjectCode, 1, name => Project = name);
                  });
               }
               else
               {
                  FinishDataInitialize();
                  onComplete?.Invoke(originalProfileCode, originalProjectCode, 1, name => Project = name);
               }
            }
            finally
            {
               IsBusy = false;
            }
         });
      }

      private void RefreshGUI()
      {
         ResetTypeText();
         // An empty property name tells bindings that all properties changed, and it is also the
         // case PropertyChangedHandler uses to refresh the mask and the visibility chain.
         OnChange(string.Empty);
      }

      private void FinishDataInitialize()
      {
         _isInitialized = true;
         RefreshGUI();
      }

      public override void Initialized()
      {
      }

      private void UpdateProjectMask()
      {
         _model.UpdateProjectMask();
         OnChange(() => ProjectMask);
      }

      public void OnChangedProfile()
      {
         if (_lastValidatedProfile != SelectedProfile)
         {
            _lastValidatedProfile = SelectedProfile;
            OnSelectedProfileChanged();
         }
      }

      private void OnSelectedProfileChanged()
      {
         ValidateSelectedProfile();
         OnChange(() => SelectedProfile);

         // Before initialization only validation runs, so the profile switch is not triggered
         // while the model is still loading.
         if (_isInitialized)
         {
            ChangeProfile();
         }
      }

      private void ChangeProfile()
      {
         if (SelectedProfile == null)
         {
            return;
         }

         // The profile change is asynchronous; mask and visibility depend on the new profile, so
         // they are only recomputed in its callback.
         State.ChangeProfileAsync(SelectedProfile.ProfileCode, result =>
         {
            UpdateProjectMask();
            UpdateCompanyTypesVisibility();
         });
      }

      private void UpdateCompanyTypesVisibility()
      {
         CompanyTypesVisibility = State.IsAvailable(Core.Interface.ITables.AvailableEnum.ProjectDetails_CompanyType)
            ? Visibility.Visible
            : Visibility.Collapsed;
         // Order matters: project-type visibility reads CompanyTypesVisibility, and valuation
         // visibility reads the selected project type, so each step runs after the one it depends
         // on.
         UpdateProjectTypesVisibility();
      }

      private void UpdateProjectTypesVisibility()
      {
         // Duplicates never show project types. Otherwise they show when there are any project
         // types or when company types are visible.
         ProjectTypesVisibility = !IsDuplicate && (ProjectTypes.Count > 0 || CompanyTypesVisibility == Visibility.Visible)
            ? Visibility.Visible
            : Visibility.Collapsed;
         UpdateValuationTypesVisibility();
      }

      private void UpdateValuationTypesVisibility()
      {
         ValuationTypesVisibility = SelectedProjectType != null &&
                                    (SelectedProjectType.Type == ProjectType.Valuation || 
                                     SelectedProjectType.Type == ProjectType.Valuation360)
            ? Visibility.Visible
            : Visibility.Collapsed;
      }

      public void SubmitOk()
      {
         if (IsMultiECS)
         {
            // Multi-ECS OK only logs and closes, because the downloads have already run.
            ProjectCreationAnalyticsLogger.Instance.LogEvent(AnalyticsString.ControlCenter.NewProjectDescription.MultiEcs);
            Close(true);
            return;
         }
         // Profile, project type, company type and valuation type are checked first and cheaply;
         // the project name is validated later, off the UI thread.
         if (!ValidateAllExceptProjectName())
         {
            return;
         }

         StopWatch.Start(TestType.AddProject);
         IsBusy = true;
         
         // The formatted text is read on the UI thread before queuing, so the worker only sees
         // this captured string.
         var text = GetFormattedText?.RunFunc() ?? string.Empty;
         // _uiThread is passed as the work item's state and comes back as dispatcher, which every
         // callback uses to reach the UI thread through BeginInvoke.
         ThreadPool.QueueUserWorkItem(dispatcher =>
         {
            ValidateProjectNameAsync(text, (status, reason) =>
            {
               if (status == ProjectNameStatusEnum.Ok)
               {
                  // Writes the chosen project type and, for either valuation type, the valuation
                  // type into the profile's last-used state. The company code is written only when
                  // company type is available and a non-empty code is selected.
                  var stateData = State.ProfileLastUsed;
                  if (SelectedProjectType != null)
                  {
                     stateData.ProjectType = (int)SelectedProjectType.Type;
                     if (SelectedProjectType.Type == ProjectType.Valuation ||
                         SelectedProjectType.Type == ProjectType.Valuation360)
                     {
                        stateData.ValuationType = (int)SelectedValuationType.Type;
                     }
                  }
                  if (State.IsAvailable(Core.Interface.ITables.AvailableEnum.ProjectDetails_CompanyType)
                      && !string.IsNullOrEmpty(SelectedCompanyType?.Code))
                  {
                     stateData.ProfileCompany = SelectedCompanyType.Code;
                  }
                  
                  // The model's project is overwritten with the formatted text before creation,
                  // replacing the raw text the setter stored.
                  _model.Project = text;

                  // Busy stays raised until creation reports back; only on success are analytics
                  // logged, the result set to Ok and the dialog closed, so a failure leaves the
                  // dialog open.
                  CreateEstimateAndSetDialogResult(success => CallDispatcher(dispatcher as Dispatcher, () =>
                  {
                     IsBusy = false;
                     if (success)
                     {
                        LogAnalyticsUse();
                        _model.DialogResult = Result.Ok;
                        Close(true);
                     }
                  }));
               }
               else
               {
                  CallDispatcher(dispatcher as Dispatcher, () =>
                  {
                     // A failed name check shows the validator's reason and leaves the dialog
                     // open.
                     ErrorText = reason;
                     IsBusy = false;
                  });
               }
            });
         }, _uiThread);
      }

      private void LogAnalyticsUse()
      {

         ProjectCreationAnalyticsLogger.Instance.LogProfileUse(SelectedProfile.ProfileCode, SelectedProfile.Name);
         ProjectCreationAnalyticsLogger.Instance.LogEvent(GetProjectType());
         ProjectCreationAnalyticsLogger.Instance.LogEvent(AnalyticsString.ControlCenter.NewProjectDescription.NotesUsed, !string.IsNullOrEmpty(Notes));
      }

      private AnalyticsString.ControlCenter.NewProjectDescription GetProjectType()
      {
         switch (SelectedProjectType.Type)
         {
            case ProjectType.Standard:
               return AnalyticsString.ControlCenter.NewProjectDescription.Project;
            case ProjectType.Valuation:
               return AnalyticsString.ControlCenter.NewProjectDescription.Valuation;
            case ProjectType.Valuation360:
               return AnalyticsString.ControlCenter.NewProjectDescription.Valuation360;
            case ProjectType.PricingTask:
               return AnalyticsString.ControlCenter.NewProjectDescription.PricingTask;
            case ProjectType.FemaFlood:
               return AnalyticsString.ControlCenter.NewProjectDescription.Fema;
         }
         // Project types outside the five cases map to null.
         return null;
      }

      public void ImportMultiECS(string filePath)
      {
         // The file is loaded on a worker thread with busy toggled through the callback; the items
         // are added to the bound collection on the UI thread.
         ThreadPool.QueueUserWorkItem(path =>
         {
            var items = ECSHelper.LoadECSDataFromFileAsync(State, SelectedProfile.ProfileCode, path.ToString(), b => IsBusy = b).Result;
            
            _uiThread.Invoke(() => MultiECSItems.AddRange(items));

            // A non-empty import switches the dialog into MultiECS mode with a new ECS project
            // type; an empty import leaves the mode as it was.
            if (items.Count > 0)
            {
               Type = NewProjectTypeEnum.MultiECS;
               SelectedProjectType = ECSHelper.CreateNewECSProjectTypeItem();
            }

            ResetTypeText();
         }, filePath);
      }

      private void CallDispatcher(Dispatcher dispatcher, Action action)
      {
         // A missing dispatcher or action means nothing runs, and the caller's callbacks are
         // silently skipped.
         if (dispatcher == null || action == null)
         {
            return;
         }
         dispatcher.BeginInvoke(action);
      }

      private void CreateEstimateAndSetDialogResult(Action<bool> onComplete)
      {
         if (CreateEstimate != null)
         {
            // With nothing selected in the model, -1 cast to the enum is passed, so the host can
            // tell it apart from real values.
            var selectedProjectType = _model.SelectedProjectType?.Type ?? unchecked(((ProjectType)(-1)));
            var selectedValueType = _model.SelectedValuationType?.Type ?? unchecked(((ValuationType)(-1)));
            CreateEstimate(selectedProjectType, selectedValueType, onComplete);
         }
         else
         {
            // With no CreateEstimate handler, creation counts as successful at once.
            onComplete?.Invoke(true);
         }
      }

      public void Cancel()
      {
         Close(false);
      }

      private void Close(bool? dialogResult)
      {
         // DialogResult is set before the window closes, so the owner reads the final value.
         DialogResult = dialogResult;
         CloseWindow();
      }

      private void PropertyChangedHandler(object sender, PropertyChangedEventArgs e)
      {
         if (e == null)
         {
            return;
         }
         // Only the all-properties notification from RefreshGUI triggers this; single-property
         // changes are ignored here.
         if (String.IsNullOrEmpty(e.PropertyName))
         {
            UpdateProjectMask();
            UpdateCompanyTypesVisibility();
         }
      }

      private readonly ECSWorkflowManager _ecsWorkflowManager;

      public void ResetTypeText()
      {
         // Produces a key string for the window's current layout; in Default mode the ECS button
         // check comes first. Example: ECS allowed and name valid gives ECS_WINDOW; allowed but
         // invalid gives ADD_PROJECT_MULTI_ECS; not allowed gives ADD_PROJECT.
         switch (Type)
         {
            case NewProjectTypeEnum.ClaimantSelection:
               CurrentWindowTypeText = "CLAIMANT_SELECTION";
               break;
            case NewProjectTypeEnum.MultiECS:
               CurrentWindowTypeText = _completedMultiECS ? "MULTI_ECS_DOWNLOAD_FINISHED" : "MULTI_ECS";
               break;
            default:
               if (IsECSButtonVisible)
               {
                  CurrentWindowTypeText = "ECS_WINDOW";
               }
               else if (IsMultiECSButtonVisible)
               {
                  CurrentWindowTypeText = "ADD_PROJECT_MULTI_ECS";
               }
               else
               {
                  CurrentWindowTypeText = "ADD_PROJECT";
               }
               break;
         }
      }

      public bool ValidateAllExceptProjectName()
      {
         // Short-circuits at the first failure. Of these, only the profile check sets ErrorText or
         // writes state.
         return ValidateSelectedProfile()
                && ValidateSelectedProjectType()
                && ValidateSelectedCompanyType()
                && ValidateSelectedValuationType();
      }

      public static void ValidateProjectName(bool isValuation, string unmaskedText, string formattedText,
         int maxEnterableChars, string profile, IXm8State xm8State, Action<bool, string, string> onComplete)
      {
         // Blocks the calling thread until the async validation task completes.
         Task.WaitAll(ValidateProjectNameAsync(isValuation, unmaskedText, formattedText, maxEnterableChars, profile, xm8State, onComplete));
      }

      private Task MakeValidationTask(string projectName, Action<ProjectNameStatusEnum, string> onComplete)
      {
         void callback(ProjectNameStatusEnum status, string newProject, string reason)
         {
            // A name the validator accepts can still be downgraded to Invalid when it fails the
            // data-transfer check, and the reason is then set to the invalid-code message.
            if (!Ixrerio.Data.ValidData.IsValidForDataTransfer(newProject) && status == ProjectNameStatusEnum.Ok)
            {
               status = ProjectNameStatusEnum.Invalid;
               reason = RS.IDS_ERR_PROJ_CODE_INVALID(newProject);
            }
            onComplete?.Invoke(status, reason);
         }

         return Task.Run(() =>
         {
            // The valuation flag is true only for plain Valuation, not Valuation360.
            ProjectNameValidation.ValidateProjectNameAsync(SelectedProjectType.Type == ProjectType.Valuation, projectName, SelectedProfile.ProfileCode, State, callback);
         });
      }

      public async Task ValidateProjectNameAsync(string name, [NotNull]Action<ProjectNameStatusEnum, string> onComplete)
      {
         // Null or empty names are rejected at once with the Empty status, and no validation task
         // is started.
         if (string.IsNullOrEmpty(name))
         {
            onComplete.RunAction(ProjectNameStatusEnum.Empty, RS.NEW_PROJECT_PROJECT_EMPTY);
            return;
         }

         await MakeValidationTask(name, onComplete);
      }

      public static async Task ValidateProjectNameAsync(bool isValuation, string unmaskedText, string formattedText, int maxEnterableChars, string profile, IXm8State xm8State, Action<bool, string, string> onComplete)
      {
         await Task.Run(() =>
         {
            ProjectNameValidation.ValidateProjectNameAsync(isValuation, formattedText, profile, xm8State,
               (status, projCode, reason) =>
               {
                  if (onComplete != null)
                  {
                     // Success needs both an Ok status and a code that passes the data-transfer
                     // check; a failure with no reason gets the invalid-code message for projCode.
                     if (status == ProjectNameStatusEnum.Ok &&
                         Ixrerio.Data.ValidData.IsValidForDataTransfer(projCode))
                     {
                        onComplete(true, projCode, reason);
                     }
                     else
                     {
                        if (string.IsNullOrEmpty(reason))
                        {
                           reason = RS.IDS_ERR_PROJ_CODE_INVALID(projCode);
                        }
                        onComplete(false, projCode, reason);
                     }
                  }
               });
         });
      }

      public bool ValidateSelectedProfile()
      {
         if (SelectedProfile == null)
         {
            ErrorText = RS.NEW_PROJECT_SELECTED_PROFILE_NULL;
            return false;
         }

         // A valid profile is also recorded as the user's last-used project profile when state
         // data exists.
         var stateData = State?.UserLastUsed;
         if (stateData != null)
         {
            stateData.ProjectProfile = SelectedProfile.ProfileCode;
         }

         return true;
      }

      public bool ValidateSelectedProjectType()
      {
         if (SelectedProjectType == null)
         {
            return false;
         }
         return true;
      }

      public bool ValidateSelectedCompanyType()
      {
         // A missing company type only fails while the company type picker is visible.
         if (CompanyTypesVisibility == Visibility.Visible && SelectedCompanyType == null)
         {
            return false;
         }
         return true;
      }

      public bool ValidateSelectedValuationType()
      {
         // A missing valuation type only fails while the valuation picker is visible, which
         // happens for Valuation and Valuation360.
         if (ValuationTypesVisibility == Visibility.Visible && SelectedValuationType == null)
         {
            return false;
         }
         return true;
      }
   }
}
