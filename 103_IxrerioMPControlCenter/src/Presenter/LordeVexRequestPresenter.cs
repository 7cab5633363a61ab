/*
 * Drives a dialog that looks up assignments by claim number and profile, lists the matching rows
 * and queues the chosen project for checkout through GlobalSyncQueue. In search mode,
 * PerformSearchAsync fills AssignmentChoices from the model, SelectedChoice marks one row, and
 * GetAssignmentAsync fetches that assignment on a background task and then polls for its project
 * GUID before queueing it. The static factory builds a second mode from projects that already
 * exist, either on XA or in the cloud. In that mode it swaps in download and duplicate commands
 * that also record the outcome on the ECS item. Setters raise change notifications for
 * CanPerformSearch and CanDownload so bound controls follow the state, and the _isPerformingSearch
 * and _isGettingAssignment flags stop a second search or download while one is running.
 */
using Ixrerio.MP.ControlCenter.Model;
using Core.Sys.Windows;
using System.Collections.Generic;
using Core.Interface.ITables;
using System.Threading.Tasks;
using System.Windows.Input;
using Core.Data;
using Ixrerio.Data.NetworkingModels;
using static Ixrerio.Data.Res.RS;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Proj.Queue;
using Shared.Networking.Errors;
using Shared.Networking.Api;
using System;
using Jalterel.Core.Project;
using System.Linq;
using System.Collections.ObjectModel;
using Ixrerio.Data;

namespace Ixrerio.MP.ControlCenter.Presenter
{
    public class LordeVexRequestPresenter : PresenterDialog<LordeVexRequestModel>
    {
        /// <summary>
        /// Invoked to dismiss the dialog. Every call site here either uses ?.Invoke or follows a
        /// successful duplicate download, so it may be left unset in the search flow.
        /// </summary>
        public System.Action Close { get; set; }
        public List<ProfileCollectionItem> Profiles
        {
            get
            {
                return _model.Profiles;
            }
        }

        /// <summary>
        /// Search is allowed only with a non-empty claim number, a chosen profile and estimate
        /// type, and no search already running. Each of those inputs raises a change for this
        /// property in its setter, so the bound button re-evaluates.
        /// </summary>
        public bool CanPerformSearch
        {
            get
            {
                return !string.IsNullOrEmpty(ClaimNumber) && SelectedProfile != null
                    && EstimateType != null && !IsPerformingSearch;
            }
        }

        /// <summary>
        /// A row must be selected before the download command does anything. Both download paths
        /// check this again.
        /// </summary>
        public bool CanDownload
        {
            get
            {
                return SelectedChoice != null;
            }
        }
        public string PreexistingEstimatesDescription { get; set; } = "";

        public string ResultText
        {
            get
            {
                return _resultText;
            }
            set
            {
                _resultText = value;
                this.OnChange(nameof(ResultText));
            }
        }

        public bool IsPerformingSearch
        {
            get
            {
                return _isPerformingSearch;
            }
            set
            {
                _isPerformingSearch = value;
                this.OnChange(nameof(IsPerformingSearch));
                // The search button's state depends on this flag, so CanPerformSearch is notified
                // together with it.
                this.OnChange(nameof(CanPerformSearch));
            }
        }

        public ProfileCollectionItem SelectedProfile
        {
            get
            {
                return _model.SelectedProfile;
            }
            set
            {
                _model.SelectedProfile = value;

                // The profile switch on the shared state runs only for a non-null selection.
                // Clearing the selection leaves the previous profile active, and the message from
                // ChangeProfile is discarded.
                if (_model.SelectedProfile != null)
                {
                    ((ICoreState)_model.Xm8State).ChangeProfile(value.Code, out string _);
                }

                this.OnChange(nameof(SelectedProfile));
                this.OnChange(nameof(CanPerformSearch));
            }
        }

        public string ClaimNumber
        {
            get { return _model.ClaimNumber; }
            set
            {
                _model.ClaimNumber = value;
                this.OnChange(nameof(ClaimNumber));
                this.OnChange(nameof(CanPerformSearch));
            }
        }

        public ICommand SearchCommand { get; set; }

        public ICommand DownloadCommand { get; set; }

        public ICommand DuplicateECSCommand { get; set; }

        /// <summary>
        /// Derived from IsShowingCloudProjects. Neither property raises a change notification, so
        /// both are meant to be set once, before binding, as the factory does.
        /// </summary>
        public bool IsShowingAssignmentsOnXA => !IsShowingCloudProjects;

        public bool IsShowingCloudProjects { get; set; }

        public List<AssignmentRequestType> EstimateTypes { get { return _model.EstimateTypes; } }

        public ObservableCollection<AssignmentGridRow> AssignmentChoices
        {
            // Created lazily, so bindings never see null before the first search or assignment.
            get { return _resultList ?? (_resultList = new ObservableCollection<AssignmentGridRow>()); }
            set
            {
                _resultList = value;
                this.OnChange(nameof(AssignmentChoices));
            }
        }

        public AssignmentGridRow SelectedChoice
        {
            get { return _selectedChoice; }
            set
            {
                // Keeps a single visible marker: the previous row's CheckboxText is cleared before
                // the new row is given the marker text.
                if (_selectedChoice != null)
                {
                    _selectedChoice.CheckboxText = "";
                }

                _selectedChoice = value;

                if (_selectedChoice != null)
                {
                    _selectedChoice.CheckboxText = "check_circle";
                }

                this.OnChange(nameof(SelectedChoice));
                this.OnChange(nameof(CanDownload));
            }
        }

        public AssignmentRequestType EstimateType
        {
            get
            {
                return this._model.EstimateType;
            }
            set
            {
                this._model.EstimateType = value;
                // Only CanPerformSearch is notified here; no change is raised for EstimateType
                // itself.
                this.OnChange(nameof(CanPerformSearch));
            }
        }

        private bool _isPerformingSearch;
        private bool _isGettingAssignment;
        private ObservableCollection<AssignmentGridRow> _resultList;
        private AssignmentGridRow _selectedChoice;
        private string _resultText;

        public LordeVexRequestPresenter(LordeVexRequestModel model)
            : base(model)
        {
            // DuplicateECSCommand is not set here, so it stays null unless the factory assigns it.
            SearchCommand = new RelayCommand(PerformSearchAsync);
            DownloadCommand = new RelayCommand(GetAssignmentAsync);
        }

        /// <summary>
        /// Builds the presenter for the case where projects for the claim already exist. The
        /// profile code is fixed, and the rows come from the existing projects instead of a search.
        /// The constructor's DownloadCommand is then replaced by one that matches the kind of
        /// existing projects.
        /// </summary>
        public static LordeVexRequestPresenter MakeExistingECSProjectsPresenter(
            Busi.Windows.ECS.INewAdminDownloadHandler ecsDownloader,
            Proj.ViewModel.ECSItem ecsItem,
            Proj.ECS.ISomeExistingECSProjects existingECSProjects)
        {
            string claimNumber = existingECSProjects.ClaimNumber;

            var model = new LordeVexRequestModel() { ClaimNumber = claimNumber, ProfileCode = "2T" };
            var assignmentChoices = MakePreexistingProjectRows(model.ProfileCode, existingECSProjects);
            string formattedClaimNumber = FormatClaimNumberForSolveLio(existingECSProjects.ClaimNumber);

            var presenter = new LordeVexRequestPresenter(model)
            {
                AssignmentChoices = assignmentChoices,
                IsShowingCloudProjects = existingECSProjects is Proj.ECS.ExistingCloudProjects,
                PreexistingEstimatesDescription = PREEXISTING_ESTIMATES_DESC(formattedClaimNumber)
            };

            presenter.DownloadCommand = MakeDownloadCommand(ecsItem, existingECSProjects, presenter);
            presenter.DuplicateECSCommand = MakeDuplicateCommand(ecsItem, ecsDownloader, presenter);

            return presenter;
        }

        /// <summary>
        /// Inserts dashes after the 2nd and 6th original characters, e.g. "AB12345678" becomes
        /// "AB-12345678" and then "AB-1234-5678". String.Insert throws if the claim number has
        /// fewer than 6 characters.
        /// </summary>
        private static string FormatClaimNumberForSolveLio(string claimNumber)
        {
            return claimNumber.Insert(2, "-").Insert(7, "-");
        }

        /// <summary>
        /// Picks the download behaviour by the runtime type of the existing projects. For XA, the
        /// assignment fetch starts in the background and the dialog result and outcome are set at
        /// once, without waiting for it. For cloud projects, the queueing is awaited before the
        /// dialog closes. Any other value, including null, gets a command that does nothing.
        /// </summary>
        private static ICommand MakeDownloadCommand(
            Proj.ViewModel.ECSItem ecsItem,
            Proj.ECS.ISomeExistingECSProjects existingECSProjects,
            LordeVexRequestPresenter presenter)
        {
            switch (existingECSProjects)
            {
                case Proj.ECS.ExistingProjectsOnXA existingProjectsOnXA:
                    return new RelayCommand(() =>
                    {
                        // Uses the same guard as GetAssignmentAsync, so a running download or a
                        // missing selection leaves DialogResult and the outcome untouched.
                        if (presenter._isGettingAssignment || !presenter.CanDownload)
                            return;

                        presenter.GetAssignmentAsync();
                        presenter.DialogResult = true;
                        ecsItem.ECSProjDetails.FinalOutcome = Busi.Windows.ECS.FinalOutcome.RetrievingFromXA;
                    });
                case Proj.ECS.ExistingCloudProjects existingCloudProjects:
                    return new RelayCommand(async () =>
                    {
                        if (presenter.SelectedChoice == null)
                            return;

                        await QueueProjectForCheckout(ecsItem, presenter.SelectedChoice);
                        presenter.DialogResult = true;
                        presenter.Close?.Invoke();
                    });
                case null:
                default:
                    return new RelayCommand(() => { });
            }
        }

        /// <summary>
        /// A checked-out project first has its checkout status broken through the project API. If
        /// that call fails with a NetworkTaskException, the outcome records the failure and the
        /// project is not queued. Other exception types are not caught here and reach the awaiting
        /// command.
        /// </summary>
        private static async Task QueueProjectForCheckout(
            Proj.ViewModel.ECSItem ecsItem, AssignmentGridRow project)
        {
            if (project.IsCheckedOut)
            {
                var projectApi = NetworkApi.Resolve<IProjectApi>();

                try
                {
                    await projectApi.Execute(api => api.BreakCheckedOutStatus(project.ProjectGUID));
                }
                catch (NetworkTaskException error)
                {
                    ecsItem.ECSProjDetails.FinalOutcome = Busi.Windows.ECS.FinalOutcome.CouldNotBreakCheckedOutStatus;
                    Log.LogException(error);
                    return;
                }
            }

            GlobalSyncQueue.EnqueueCheckoutTask(project.ProjectGUID, project.ProfileCode);
            ecsItem.ECSProjDetails.FinalOutcome = Busi.Windows.ECS.FinalOutcome.QueuedForCheckout;
        }

        /// <summary>
        /// myRelayCommand is declared before it is assigned so the lambda can capture it and
        /// disable its own command. C# rejects a reference to a local inside its own initializer.
        /// </summary>
        private static ICommand MakeDuplicateCommand(
            Proj.ViewModel.ECSItem ecsItem,
            Busi.Windows.ECS.INewAdminDownloadHandler ecsDownloader,
            LordeVexRequestPresenter presenter)
        {
            RelayCommand myRelayCommand = null;

            myRelayCommand = new RelayCommand(async () =>
            {
                // Disabled while ProcessECS runs to block repeated clicks. It is re-enabled only
                // when the outcome is not DownloadComplete, so the user can retry.
                myRelayCommand.IsEnabled = false;
                var ecsProjDetails = ecsItem.ECSProjDetails;
                ecsProjDetails.IsAdditionalECS = true;
                await ecsDownloader.ProcessECS(ecsProjDetails, true);

                if (ecsProjDetails.FinalOutcome == Busi.Windows.ECS.FinalOutcome.DownloadComplete)
                {
                    presenter.DialogResult = true;
                    // Close is called without a null check here, unlike the other call sites.
                    presenter.Close();
                }
                else
                {
                    myRelayCommand.IsEnabled = true;
                }
            });

            return myRelayCommand;
        }

        /// <summary>
        /// Turns existing projects into grid rows. Cloud projects go through
        /// ServicesProjectToAssignmentGridRow. XA results use the given profile code and show their
        /// completed date. Any other type yields an empty collection.
        /// </summary>
        public static ObservableCollection<AssignmentGridRow> MakePreexistingProjectRows(
            string profileCode, Proj.ECS.ISomeExistingECSProjects existingECSProjects)
        {
            IEnumerable<AssignmentGridRow> items = Enumerable.Empty<AssignmentGridRow>();

            switch (existingECSProjects)
            {
                case Proj.ECS.ExistingCloudProjects existingCloudProjects:
                    items = existingCloudProjects.CloudEstimates.Select(ServicesProjectToAssignmentGridRow);
                    break;
                case Proj.ECS.ExistingProjectsOnXA existingProjectXA:
                    items = existingProjectXA.AssignmentChoicesResponse.ResultList.Select(item => new AssignmentGridRow(
                        profileCode, item)
                    { RelevantDate = item.CompletedDate });
                    break;
            }

            return new ObservableCollection<AssignmentGridRow>(items);
        }

        private static AssignmentGridRow ServicesProjectToAssignmentGridRow(
            ServicesProject servicesProject)
        {
            // The numeric status is cast to ProjectStatus and used both for the row's status and
            // for its display text.
            var statusString = ProjectStatusData.ConvertStatusToDisplayString(
                true, (ProjectStatus)servicesProject.Status,
                StatusAffix.None, ActionStatus.None);

            // A missing or unparsable modified date becomes an empty string. A parsed date is
            // formatted with the current culture's default DateTime.ToString format.
            var dateTimeString = DateTime.TryParse(servicesProject.ModifiedDate?.Data, out var dateTimeValue)
                ? dateTimeValue.ToString() : "";

            return new AssignmentGridRow(PROJECT_TYPE_UNKNOWN, servicesProject.ProfileCode, servicesProject.Estimator,
                PROJECT_TYPE_UNKNOWN, (ProjectStatus)servicesProject.Status, statusString, PROJECT_TYPE_UNKNOWN,
                servicesProject.GrandTotal)
            { ProjectName = servicesProject.ProjectCode, ProjectGUID = servicesProject.ProjectGuid,
                InsuredName = servicesProject.ClientName, UserXactNetAddress = servicesProject.User,
                RelevantDate = dateTimeString };
        }

        /// <summary>
        /// Runs as async void from SearchCommand. The guard repeats the CanPerformSearch checks so
        /// a second click during a search does nothing.
        /// </summary>
        private async void PerformSearchAsync()
        {
            if (IsPerformingSearch || !CanPerformSearch)
                return;

            ResultText = "";
            // Clears old rows before the call so stale results don't stay visible while the search
            // runs.
            AssignmentChoices = new ObservableCollection<AssignmentGridRow>();
            IsPerformingSearch = true;

            try
            {
                // The claim number is upper-cased before it is sent. A null response or a null
                // ResultList yields an empty list instead of an exception.
                var getAssignmentChoicesResponse = await _model.GetAssignmentResponseAsync(
                    ClaimNumber.ToUpper(), _model.ProfileCode, _model.IsCollaboration);

                AssignmentChoices = new ObservableCollection<AssignmentGridRow>(
                    getAssignmentChoicesResponse?.ResultList?.Select((item) => new AssignmentGridRow(
                        _model.ProfileCode, item)) ?? new List<AssignmentGridRow>());
            }
            catch (Exception error)
            {
                // Failures are logged at debug level and swallowed. The finally block then shows
                // the not-found text, because the choices list is still empty.
                Log.WriteLog(LogLevel.Debug,
                    $"Get Assignment failed: {error.Message} {error.StackTrace}");
            }
            finally
            {
                ResultText = AssignmentChoices.Count == 0
                    ? CANT_FIND_PROJECT_MATCHING_SEARCH
                    : "";
                IsPerformingSearch = false;
            }
        }

        /// <summary>
        /// Starts the download without awaiting it. The dialog is closed first and a snackbar is
        /// shown, and the actual fetch runs on a thread-pool task. _isGettingAssignment stays true
        /// until that task finishes, so the guard rejects repeated downloads in the meantime.
        /// </summary>
        private void GetAssignmentAsync()
        {
            if (_isGettingAssignment || !CanDownload)
            {
                return;
            }

            Close?.Invoke();
            _isGettingAssignment = true;
            ShowSnackbar(PROJECT_BEING_DOWNLOADED);

            Task.Run(async () =>
            {
                try
                {
                    // SelectedChoice is read on the background task, so it uses whatever row is
                    // selected when the task runs.
                    GetAssignmentResponse getAssignmentResponse =
                        await _model.GetAssignmentAsync(SelectedChoice.Mfn, _model.IsCollaboration);

                    await AddProjectToCheckoutQueueAsync(getAssignmentResponse);
                }
                catch (Exception error)
                {
                    Log.WriteLog(LogLevel.Debug,
                        $"Get Assignment failed: {error.Message} {error.StackTrace}");
                }
                finally
                {
                    _isGettingAssignment = false;
                }
            });
        }

        /// <summary>
        /// Returns false at once when the response has no updated MFN. Otherwise it asks for the
        /// project GUID up to 40 times, 3 seconds apart, and queues the checkout with the selected
        /// profile's code as soon as a non-empty GUID comes back.
        /// </summary>
        private async Task<bool> AddProjectToCheckoutQueueAsync(GetAssignmentResponse getAssignmentResponse)
        {
            int count = 0;
            bool wasAdded = false;
            Exception errorCaught = null;

            if (string.IsNullOrWhiteSpace(getAssignmentResponse.UpdatedMfn))
            {
                Log.WriteLog(LogLevel.Debug, $"AddProjectToCheckoutQueueAsync() parameters (getAssignmentResponse): " 
                    + $"Intended SelectedChoice-MFN:{SelectedChoice.Mfn} " 
                    + $"errorCode-{getAssignmentResponse.ErrorCode} message-{getAssignmentResponse.ErrorMessage}");
                return false;
            }

            // An exception on one attempt is kept in errorCaught and the loop continues, so only
            // the last error is logged.
            while (count < 40)
            {
                try
                {
                    BaseResponse<string> getAssignmentProjectGuidResponse =
                        await _model.GetAssignmentProjectGuidAsync(getAssignmentResponse.UpdatedMfn);

                    if (!string.IsNullOrEmpty(getAssignmentProjectGuidResponse.Content))
                    {
                        GlobalSyncQueue.EnqueueCheckoutTask(
                            getAssignmentProjectGuidResponse.Content, 
                            SelectedProfile.Code);
                        wasAdded = true;
                    }
                }
                catch (Exception exc)
                {
                    errorCaught = exc;
                }

                // The sleep blocks the current thread, and it runs even after a successful
                // enqueue. Forty failed attempts therefore take about 120 seconds.
                System.Threading.Thread.Sleep(3000);
                // count is incremented only after a failed attempt. On success it holds the number
                // of failures, e.g. 24 when the 25th attempt succeeds.
                if (wasAdded) break;
                count++;
            }

            // Logs when nothing was queued, or when success took more than 20 failed attempts. For
            // example, success on the 25th attempt leaves count at 24, so that case is logged.
            if (!wasAdded || count > 20)
            {
                Log.WriteLog(LogLevel.Debug, $"GetAssignmentProjectGuidAsync() parameters (getAssignmentResponse): {getAssignmentResponse} "
                    + $"wasAdded: {wasAdded} attempts-{count} SelectedChoice-MFN:{SelectedChoice.Mfn} IsCollaboration:{_model.IsCollaboration}" +
                    $" message-{errorCaught?.Message} stacktrace-{errorCaught?.StackTrace}");
            }

            return wasAdded;
        }

        /// <summary>
        /// Nothing is set up here. Commands and state are wired in the constructor and the factory.
        /// </summary>
        public override void Initialized()
        {
        }
    }
}
