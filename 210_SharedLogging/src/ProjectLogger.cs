/*
 * Logs project, assignment, list and estimation actions. Most methods log a single untimed Feature
 * event. Download, upload, reject assignment, break lock and delete project are timed: a start
 * method calls Log, and a matching end method calls EndLog on a new event with the same feature.
 * The reject, break-lock and delete ends go through LogCompletion, which adds only a Complete
 * flag, so parameters given at start are not repeated at end. Bools are stored as "True" or
 * "False".
 */
namespace Shared.Logging
{
    public static class ProjectLogger
    {
        /// <summary>
        /// These are the key strings as they appear in logged parameters; some differ from the
        /// constant names, e.g. FilterReview is logged as "Filter QR Review".
        /// </summary>
        private const string CreateFieldAssignment = "Created Field Assignment";
        private const string AssignmentAccepted = "Accepted Assignment";
        private const string ProfileCode = "Profile Code";
        private const string ListType = "List Type";
        private const string FilterShowAllUsers = "Show All Users";
        private const string FilterAssignments = "Filter Assignments";
        private const string FilterCompleted = "Filter Completed";
        private const string FilterInProgress = "Filter In Progress";
        private const string FilterUploaded = "Filter Uploaded";
        private const string FilterClosed = "Filter Closed";
        private const string FilterReview = "Filter QR Review";
        private const string FilterPending = "Filter Pending";
        private const string FilterMinimumClaimAmount = "Filter Minimum Claim Amount";
        private const string FilterMaximumClaimAmount = "Filter Maximum Claim Amount";
        private const string SortDirectionIsAscending = "Sort Direction Is Ascending";
        private const string PropertyNameToSortOn = "Property Name To Sort On";
        private const string SecondaryPropertyNameToSortOn = "Secondary Property Name To Sort On";
        private const string TypeOfLoss = "Type of Loss";
        private const string InstanceId = "Instance ID";
        private const string InstanceName = "Instance Name";
        private const string Complete = "Complete";
        private const string SearchText = "Search Text";
        private const string Code = "Code";
        private const string PropertyNameToView = "Property Name To View";
        private const string ProjectTypeFilterEstimate = "Project Type Filter Estimate";
        private const string ProjectTypeFilterFemaFlood = "Project Type Filter FEMA Flood";
        private const string FilterType = "Filter Type";
        private const string FilterValue = "Filter Value";
        private const string EstimationModeKey = "Estimation Mode";
        private const string Page = "Page";

        /// <summary>
        /// Builds a timed event for the given feature, adds Complete and ends it. For example,
        /// EndedBreakProjectLock(false) gives Complete =&gt; False under BreakLock.
        /// </summary>
        private static void LogCompletion(Feature feature, bool complete)
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, feature, true);
            analyticsEvent.AddParameter(Complete, complete.ToString());
            analyticsEvent.EndLog();
        }

        /// <summary>
        /// Whether the field assignment was created is a flag on one event, not a separate event
        /// per outcome.
        /// </summary>
        public static void CreatedFieldAssignment(bool created)
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.FieldAssignment);
            analyticsEvent.AddParameter(CreateFieldAssignment, created.ToString());
            analyticsEvent.Log();
        }

        /// <summary>
        /// Acceptance and rejection share one Assignment event, told apart only by the Accepted
        /// Assignment flag.
        /// </summary>
        public static void AcceptedAssignment(bool accepted)
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.Assignment);
            analyticsEvent.AddParameter(AssignmentAccepted, accepted.ToString());
            analyticsEvent.Log();
        }

        public static void CreatedProject(string profileCode, int instanceId, string instanceName)
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.ProjectCreated);
            analyticsEvent.AddParameter(ProfileCode, profileCode);
            // The instance ID is stored as its decimal string; profile code and instance name are
            // stored as given.
            analyticsEvent.AddParameter(InstanceId, instanceId.ToString());
            analyticsEvent.AddParameter(InstanceName, instanceName);
            analyticsEvent.Log();
        }

        public static void OpenedProject(string profileCode)
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.ProjectOpened);
            analyticsEvent.AddParameter(ProfileCode, profileCode);
            analyticsEvent.Log();
        }

        public static void DownloadedProject()
        {
            // Start of the timed download, with no parameters; all details come from
            // EndDownloadProject.
            new AnalyticsEvent(AnalyticsEventType.Feature, Feature.DownloadProject, true).Log();
        }

        /// <summary>
        /// Ends the timed download event, adding the completion state, profile code and instance name.
        /// </summary>
        public static void EndDownloadProject(bool complete, string instanceName, string profileCode)
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.DownloadProject, true);
            analyticsEvent.AddParameter(Complete, complete.ToString());
            analyticsEvent.AddParameter(ProfileCode, profileCode);
            analyticsEvent.AddParameter(InstanceName, instanceName);
            analyticsEvent.EndLog();
        }

        public static void UploadedProject()
        {
            // Neither the upload start nor its end carries parameters, so they are matched only by
            // feature name.
            new AnalyticsEvent(AnalyticsEventType.Feature, Feature.UploadProject, true).Log();
        }
        public static void EndUploadedProject()
        {
            new AnalyticsEvent(AnalyticsEventType.Feature, Feature.UploadProject, true).EndLog();
        }

        public static void ProfileSynced(string profileCode)
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.ProfileSync);
            analyticsEvent.AddParameter(ProfileCode, profileCode);
            analyticsEvent.Log();
        }
        /// <summary>
        /// This short overload logs only list type and the show-all-users flag, with no status
        /// filters.
        /// </summary>
        public static void AppliedProjectListFilter(ProjectList list, bool showAllUsers)
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.ListFilter);
            analyticsEvent.AddParameter(ListType, list.Value);
            analyticsEvent.AddParameter(FilterShowAllUsers, showAllUsers.ToString());
            analyticsEvent.Log();
        }
        /// <summary>
        /// Each status flag is inverted before logging, so a Filter key reads "True" when that
        /// status is hidden. For example, showCompleted = true and showPending = false give Filter
        /// Completed =&gt; False and Filter Pending =&gt; True. showAllUsers is stored as passed.
        /// </summary>
        public static void AppliedProjectListFilter(ProjectList list, bool showAllUsers, bool showAssignments, bool showCompleted, bool showInProgress, bool showUploaded, bool showPending, bool showClosed, bool showReview)
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.ListFilter);
            analyticsEvent.AddParameter(ListType, list.Value);
            analyticsEvent.AddParameter(FilterShowAllUsers, showAllUsers.ToString());
            analyticsEvent.AddParameter(FilterAssignments, (!showAssignments).ToString());
            analyticsEvent.AddParameter(FilterCompleted, (!showCompleted).ToString());
            analyticsEvent.AddParameter(FilterInProgress, (!showInProgress).ToString());
            analyticsEvent.AddParameter(FilterUploaded, (!showUploaded).ToString());
            analyticsEvent.AddParameter(FilterPending, (!showPending).ToString());
            analyticsEvent.AddParameter(FilterClosed, (!showClosed).ToString());
            analyticsEvent.AddParameter(FilterReview, (!showReview).ToString());
            analyticsEvent.Log();
        }
        /// <summary>
        /// Claim amounts arrive as strings and are logged untouched, including null or non-numeric
        /// text.
        /// </summary>
        public static void AppliedProjectListClaimAmountFilter(ProjectList list, string minimumClaimAmount, string maximumClaimAmount)
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.ListFilter);
            analyticsEvent.AddParameter(ListType, list.Value);
            analyticsEvent.AddParameter(FilterMinimumClaimAmount, minimumClaimAmount);
            analyticsEvent.AddParameter(FilterMaximumClaimAmount, maximumClaimAmount);
            analyticsEvent.Log();
        }

        /// <summary>
        /// Unlike the status filters, the project-type flags are not inverted: "True" means that
        /// type is shown.
        /// </summary>
        public static void AppliedProjectTypeListFilter(ProjectList list, bool showEstimate, bool showFemaFlood)
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.ListFilter);
            analyticsEvent.AddParameter(ListType, list.Value);
            analyticsEvent.AddParameter(ProjectTypeFilterEstimate, showEstimate.ToString());
            analyticsEvent.AddParameter(ProjectTypeFilterFemaFlood, showFemaFlood.ToString());
            analyticsEvent.Log();
        }

        /// <summary>
        /// Sort properties are stored as given; a null secondary property stays null.
        /// </summary>
        public static void AppliedProjectListSort(ProjectList list, bool isAscending, string propertyNameToSortOn, string secondaryPropertyNameToSortOn)
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.ListSort);
            analyticsEvent.AddParameter(ListType, list.Value);
            analyticsEvent.AddParameter(SortDirectionIsAscending, isAscending.ToString());
            analyticsEvent.AddParameter(PropertyNameToSortOn, propertyNameToSortOn);
            analyticsEvent.AddParameter(SecondaryPropertyNameToSortOn, secondaryPropertyNameToSortOn);
            analyticsEvent.Log();
        }

        public static void AppliedProjectListView(ProjectList list, string propertyNameToView)
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.ListView);
            analyticsEvent.AddParameter(ListType, list.Value);
            analyticsEvent.AddParameter(PropertyNameToView, propertyNameToView);
            analyticsEvent.Log();
        }

        public static void CompleteAndSend()
        {
            new AnalyticsEvent(AnalyticsEventType.Feature, Feature.CompleteAndSend).Log();
        }

        public static void AddressByLocation()
        {
            new AnalyticsEvent(AnalyticsEventType.Feature, Feature.AddressFromLocation).Log();
        }

        public static void TypeOfLossSelected(string typeOfLoss, NavigationPage page = null)
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.TypeOfLossSelected);
            analyticsEvent.AddParameter(TypeOfLoss, typeOfLoss);
            // Page is added only when a page is given, so events from callers without one lack the
            // key.
            if (page != null)
            {
                analyticsEvent.AddParameter(Page, page.Value);
            }
            analyticsEvent.Log();
        }

        /// <summary>
        /// Refresh, search and project-info events record only which list they came from.
        /// </summary>
        public static void RefreshedList(ProjectList list)
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.Refresh);
            analyticsEvent.AddParameter(ListType, list.Value);
            analyticsEvent.Log();
        }

        public static void SearchedList(ProjectList list)
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.ProjectSearch);
            analyticsEvent.AddParameter(ListType, list.Value);
            analyticsEvent.Log();
        }

        public static void StartedRejectAssignment()
        {
            // Timed start, closed by EndedRejectAssignment through LogCompletion.
            new AnalyticsEvent(AnalyticsEventType.Feature, Feature.RejectAssignment, true).Log();
        }

        public static void EndedRejectAssignment(bool complete)
        {
            LogCompletion(Feature.RejectAssignment, complete);
        }

        public static void StartedBreakProjectLock()
        {
            // Timed start, closed by EndedBreakProjectLock through LogCompletion.
            new AnalyticsEvent(AnalyticsEventType.Feature, Feature.BreakLock, true).Log();
        }

        public static void EndedBreakProjectLock(bool complete)
        {
            LogCompletion(Feature.BreakLock, complete);
        }

        /// <summary>
        /// Instance name and profile code are attached to the start only; EndedDeleteProject adds
        /// just Complete.
        /// </summary>
        public static void StartedDeleteProject(string instanceName, string profileCode)
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.DeleteProject, true);
            analyticsEvent.AddParameter(InstanceName, instanceName);
            analyticsEvent.AddParameter(ProfileCode, profileCode);
            analyticsEvent.Log();
        }

        public static void EndedDeleteProject(bool complete)
        {
            LogCompletion(Feature.DeleteProject, complete);
        }

        /// <summary>
        /// Phone, directions and contact-deletion events carry no parameters.
        /// </summary>
        public static void CalledPhone()
        {
            new AnalyticsEvent(AnalyticsEventType.Feature, Feature.CallPhone).Log();
        }

        public static void GetDirections()
        {
            new AnalyticsEvent(AnalyticsEventType.Feature, Feature.GetDirections).Log();
        }

        public static void ContactDeleted()
        {
            new AnalyticsEvent(AnalyticsEventType.Feature, Feature.ContactDeleted).Log();
        }

        public static void LaborMinimumAdded(string code, string searchText = null)
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.LaborMinimumAdded);
            // Code is always present; Search Text appears only for a non-empty search, the same
            // rule as AddedLineItem.
            analyticsEvent.AddParameter(Code, code);

            if (!string.IsNullOrEmpty(searchText))
            {
                analyticsEvent.AddParameter(SearchText, searchText);
            }
            analyticsEvent.Log();
        }

        public static void ProjectInfoDisplayed(ProjectList list)
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.ProjectInfoDisplayed);
            analyticsEvent.AddParameter(ListType, list.Value);
            analyticsEvent.Log();
        }

        /// <summary>
        /// Filter type and value are free strings stored as given, alongside the list type.
        /// </summary>
        public static void CustomFilterChipAdded(ProjectList list, string filterType, string filterValue)
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.CustomFilterChipAdded);
            analyticsEvent.AddParameter(ListType, list.Value);
            analyticsEvent.AddParameter(FilterType, filterType);
            analyticsEvent.AddParameter(FilterValue, filterValue);
            analyticsEvent.Log();
        }
        /// <summary>
        /// Both estimation-mode methods use the same key and differ only by feature: toggling the
        /// mode versus saving it as the default.
        /// </summary>
        public static void ChangedEstimationMode(EstimationMode mode)
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.EstimateModeToggle);
            analyticsEvent.AddParameter(EstimationModeKey, mode.Value);
            analyticsEvent.Log();
        }
        public static void UserSetEstimationModeAsDefault(EstimationMode mode)
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.EstimateModeDefault);
            analyticsEvent.AddParameter(EstimationModeKey, mode.Value);
            analyticsEvent.Log();
        }
    }
}
