/*
 * Turns project, assignment and project-list actions into Feature-category analytics events. Most
 * methods build one non-interval AnalyticsEvent, add string parameters under the key constants
 * below, and call Log. Start/end pairs, such as DownloadedProject with EndDownloadProject or
 * StartedRejectAssignment with EndedRejectAssignment, each build a new interval event with the
 * same Feature. The start calls Log and the end calls EndLog, often through LogCompletion. The two
 * calls share no object, only the same category, Feature and interval flag.
 */
using System;
using Sketch;

namespace Shared.Logging
{
	public static class ProjectLogger
	{
		#region Constants
		/// <summary>
		/// Parameter keys: each string is the exact key passed to AddParameter, so changing a value
		/// changes the key that is sent, not just the code.
		/// </summary>
		const string CreateFieldAssignment = "Created Field Assignment";
		const string AssignmentAccepted = "Accepted Assignment";
		const string ProfileCode = "Profile Code";
		const string ListType = "List Type";
		const string FilterShowAllUsers = "Show All Users";
		const string FilterAssignments = "Filter Assignments";
		const string FilterCompleted = "Filter Completed";
		const string FilterInProgress = "Filter In Progress";
		const string FilterCheckedOut = "Filter Checked Out";
		const string FilterUploaded = "Filter Uploaded";
		const string FilterClosed = "Filter Closed";
		const string FilterReview = "Filter QR Review";
		const string FilterPending = "Filter Pending";
        const string FilterMinimumClaimAmount = "Filter Minimum Claim Amount";
        const string FilterMaximumClaimAmount = "Filter Maximum Claim Amount";
        const string SortDirectionIsAscending = "Sort Direction Is Ascending";
		const string PropertyNameToSortOn = "Property Name To Sort On";
        const string SecondaryPropertyNameToSortOn = "Secondary Property Name To Sort On";
		const string TypeOfLoss = "Type of Loss";
		const string InstanceId = "Instance ID";
		const string InstanceName = "Instance Name";
		const string Complete = "Complete";
		const string SearchText = "Search Text";
		const string Code = "Code";
		const string PropertyNameToView = "Property Name To View";
		const string ProjectTypeFilterEstimate = "Project Type Filter Estimate";
		const string ProjectTypeFilterFemaFlood = "Project Type Filter FEMA Flood";
		const string FilterType = "Filter Type";
		const string FilterValue = "Filter Value";
		const string EstimationModeKey = "Estimation Mode";
		const string Page = "Page";
		const string ValbenixImportDestinationKey = "Import Destination";
		const string NumberOfPhotosKey = "Number of Photos";
		#endregion

		#region Private Methods
		/// <summary>
		/// Shared end step for the reject-assignment, break-lock and delete-project intervals. It
		/// builds a fresh interval event with the given Feature, adds only Complete ("True" or
		/// "False"), and calls EndLog. Parameters given at the start, as in StartedDeleteProject,
		/// are not sent again.
		/// </summary>
		static void LogCompletion(Feature feature, bool complete)
		{
			var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, feature, isInterval: true);
			analyticsEvent.AddParameter(Complete, complete.ToString());
			analyticsEvent.EndLog();
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Logs one event whether or not an assignment was created; the outcome goes in the Created
		/// Field Assignment parameter rather than in separate Feature values.
		/// </summary>
		public static void CreatedFieldAssignment(bool created)
		{
			var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.FieldAssignment, isInterval: false);
			analyticsEvent.AddParameter(CreateFieldAssignment, created.ToString());
			analyticsEvent.Log();
		}

		public static void AcceptedAssignment(bool accepted)
		{
			var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.Assignment, isInterval: false);
			analyticsEvent.AddParameter(AssignmentAccepted, accepted.ToString());
			analyticsEvent.Log();
		}

		/// <summary>
		/// instanceId becomes text through int.ToString; profileCode and instanceName are passed as
		/// given.
		/// </summary>
		public static void CreatedProject(string profileCode, int instanceId, string instanceName)
		{
			var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.ProjectCreated, isInterval: false);
			analyticsEvent.AddParameter(ProfileCode, profileCode);
			analyticsEvent.AddParameter(InstanceId, instanceId.ToString());
			analyticsEvent.AddParameter(InstanceName, instanceName);
			analyticsEvent.Log();
		}

		public static void OpenedProject(string profileCode)
		{
			var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.ProjectOpened, isInterval: false);
			analyticsEvent.AddParameter(ProfileCode, profileCode);
			analyticsEvent.Log();
		}

		/// <summary>
		/// Starts the download interval with no parameters; EndDownloadProject closes it and
		/// carries all the details.
		/// </summary>
		public static void DownloadedProject()
		{
			new AnalyticsEvent(AnalyticsEventType.Feature, Feature.DownloadProject, true).Log();
		}

		/// <summary>
		/// Both name arguments are strings, so a call that swaps instanceName and profileCode still
		/// compiles and logs each under the other's key.
		/// </summary>
		public static void EndDownloadProject(bool complete, string instanceName, string profileCode)
		{
			var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.DownloadProject, isInterval: true);
			analyticsEvent.AddParameter(Complete, complete.ToString());
			analyticsEvent.AddParameter(ProfileCode, profileCode);
			analyticsEvent.AddParameter(InstanceName, instanceName);
			analyticsEvent.EndLog();
		}

		public static void UploadedProject()
		{
			new AnalyticsEvent(AnalyticsEventType.Feature, Feature.UploadProject, true).Log();
		}

		/// <summary>
		/// Ends the upload interval with no outcome parameter, unlike the download end.
		/// </summary>
		public static void EndUploadedProject()
		{
			new AnalyticsEvent(AnalyticsEventType.Feature, Feature.UploadProject, true).EndLog();
		}

		public static void ProfileSynced(string profileCode)
		{
			var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.ProfileSync, isInterval: false);
			analyticsEvent.AddParameter(ProfileCode, profileCode);
			analyticsEvent.Log();
		}

		/// <summary>
		/// Short form that records only the list and the all-users flag, under the same ListFilter
		/// feature as the longer overloads.
		/// </summary>
		public static void AppliedProjectListFilter(ProjectList list, bool showAllUsers)
		{
			var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.ListFilter, isInterval: false);
			analyticsEvent.AddParameter(ListType, list.Value);
			analyticsEvent.AddParameter(FilterShowAllUsers, showAllUsers.ToString());
			analyticsEvent.Log();
		}

		/// <summary>
		/// Every show flag except showAllUsers is inverted before logging, so each key records
		/// whether that status is filtered out. For example, showCompleted false gives Filter
		/// Completed "True", and showCompleted true gives "False". showAllUsers is logged as
		/// passed.
		/// </summary>
		public static void AppliedProjectListFilter(ProjectList list, bool showAllUsers, bool showAssignments, bool showCompleted, bool showInProgress, bool showCheckedOut, bool showUploaded, bool showPending, bool showClosed, bool showReview)
		{
			var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.ListFilter, isInterval: false);
			analyticsEvent.AddParameter(ListType, list.Value);
			analyticsEvent.AddParameter(FilterShowAllUsers, showAllUsers.ToString());
			analyticsEvent.AddParameter(FilterAssignments, (!showAssignments).ToString());
			analyticsEvent.AddParameter(FilterCompleted, (!showCompleted).ToString());
			analyticsEvent.AddParameter(FilterInProgress, (!showInProgress).ToString());
			analyticsEvent.AddParameter(FilterCheckedOut, (!showCheckedOut).ToString());
			analyticsEvent.AddParameter(FilterUploaded, (!showUploaded).ToString());
			analyticsEvent.AddParameter(FilterPending, (!showPending).ToString());
			analyticsEvent.AddParameter(FilterClosed, (!showClosed).ToString());
			analyticsEvent.AddParameter(FilterReview, (!showReview).ToString());
			analyticsEvent.Log();
		}

		/// <summary>
		/// Claim amounts arrive as strings and are logged without parsing, so the text sent is
		/// whatever the caller formatted.
		/// </summary>
		public static void AppliedProjectListClaimAmountFilter(ProjectList list, string minimumClaimAmount, string maximumClaimAmount)
		{
			var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.ListFilter, isInterval: false);
			analyticsEvent.AddParameter(ListType, list.Value);
			analyticsEvent.AddParameter(FilterMinimumClaimAmount, minimumClaimAmount);
			analyticsEvent.AddParameter(FilterMaximumClaimAmount, maximumClaimAmount);
			analyticsEvent.Log();
		}

		/// <summary>
		/// Unlike the status overload, these flags are logged as passed, not inverted: showEstimate
		/// true gives Project Type Filter Estimate "True".
		/// </summary>
		public static void AppliedProjectTypeListFilter(ProjectList list, bool showEstimate, bool showFemaFlood)
		{
			var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.ListFilter, isInterval: false);
			analyticsEvent.AddParameter(ListType, list.Value);
			analyticsEvent.AddParameter(ProjectTypeFilterEstimate, showEstimate.ToString());
			analyticsEvent.AddParameter(ProjectTypeFilterFemaFlood, showFemaFlood.ToString());
			analyticsEvent.Log();
		}

		/// <summary>
		/// The secondary sort property is added unconditionally, unlike the optional search text in
		/// LaborMinimumAdded.
		/// </summary>
		public static void AppliedProjectListSort(ProjectList list, bool isAscending, string propertyNameToSortOn, string secondaryPropertyNameToSortOn)
		{
			var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.ListSort, isInterval: false);
			analyticsEvent.AddParameter(ListType, list.Value);
			analyticsEvent.AddParameter(SortDirectionIsAscending, isAscending.ToString());
			analyticsEvent.AddParameter(PropertyNameToSortOn, propertyNameToSortOn);
			analyticsEvent.AddParameter(SecondaryPropertyNameToSortOn, secondaryPropertyNameToSortOn);
			analyticsEvent.Log();
		}

		public static void AppliedProjectListView(ProjectList list, string propertyNameToView)
		{
			var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.ListView, isInterval: false);
			analyticsEvent.AddParameter(ListType, list.Value);
			analyticsEvent.AddParameter(PropertyNameToView, propertyNameToView);
			analyticsEvent.Log();
		}

		public static void CompleteAndSend()
		{
			new AnalyticsEvent(AnalyticsEventType.Feature, Feature.CompleteAndSend, isInterval: false).Log();
		}

		public static void AddressByLocation()
		{
			new AnalyticsEvent(AnalyticsEventType.Feature, Feature.AddressFromLocation, isInterval: false).Log();
		}

		/// <summary>
		/// page defaults to null, and the Page parameter is added only when a page is given, so
		/// calls that omit it carry only Type of Loss.
		/// </summary>
		public static void TypeOfLossSelected(string typeOfLoss, Shared.Logging.NavigationPage page = null)
		{
			AnalyticsEvent analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.TypeOfLossSelected, isInterval: false);
			analyticsEvent.AddParameter(TypeOfLoss, typeOfLoss);
			if (page != null)
			{
				analyticsEvent.AddParameter(Page, page.Value);
			}
			analyticsEvent.Log();
		}

		public static void RefreshedList(ProjectList list)
		{
			var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.Refresh, isInterval: false);
			analyticsEvent.AddParameter(ListType, list.Value);
			analyticsEvent.Log();
		}

		/// <summary>
		/// Records only the list type, not any search text.
		/// </summary>
		public static void SearchedList(ProjectList list)
		{
			var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.ProjectSearch, isInterval: false);
			analyticsEvent.AddParameter(ListType, list.Value);
			analyticsEvent.Log();
		}

		/// <summary>
		/// Starts the reject interval; EndedRejectAssignment closes it through LogCompletion with
		/// whether the rejection completed.
		/// </summary>
		public static void StartedRejectAssignment()
		{
			new AnalyticsEvent(AnalyticsEventType.Feature, Feature.RejectAssignment, true).Log();
		}

		public static void EndedRejectAssignment(bool complete)
		{
			LogCompletion(Feature.RejectAssignment, complete);
		}

		public static void StartedBreakProjectLock()
		{
			new AnalyticsEvent(AnalyticsEventType.Feature, Feature.BreakLock, true).Log();
		}

		public static void EndedBreakProjectLock(bool complete)
		{
			LogCompletion(Feature.BreakLock, complete);
		}

		/// <summary>
		/// Unlike the other start methods, this one attaches the instance name and profile code at
		/// the start; EndedDeleteProject adds only Complete.
		/// </summary>
		public static void StartedDeleteProject(string instanceName, string profileCode)
		{
			var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.DeleteProject, isInterval: true);
			analyticsEvent.AddParameter(InstanceName, instanceName);
			analyticsEvent.AddParameter(ProfileCode, profileCode);
			analyticsEvent.Log();
		}

		public static void EndedDeleteProject(bool complete)
		{
			LogCompletion(Feature.DeleteProject, complete);
		}

		public static void CalledPhone()
		{
			new AnalyticsEvent(AnalyticsEventType.Feature, Feature.CallPhone, isInterval: false).Log();
		}

		public static void GetDirections()
		{
			new AnalyticsEvent(AnalyticsEventType.Feature, Feature.GetDirections, isInterval: false).Log();
		}

		public static void ContactDeleted()
		{
			new AnalyticsEvent(AnalyticsEventType.Feature, Feature.ContactDeleted, isInterval: false).Log();
		}

		/// <summary>
		/// code is always added. SearchText is added only when searchText is neither null nor
		/// empty, so "" and null both leave that key out.
		/// </summary>
		public static void LaborMinimumAdded(string code, string searchText = null)
		{
			var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.LaborMinimumAdded, isInterval: false);
			analyticsEvent.AddParameter(Code, code);
			if (!String.IsNullOrEmpty(searchText))
			{
				analyticsEvent.AddParameter(SearchText, searchText);
			}
			analyticsEvent.Log();
		}

		public static void ProjectInfoDisplayed(ProjectList list)
		{
			var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.ProjectInfoDisplayed, isInterval: false);
			analyticsEvent.AddParameter(ListType, list.Value);
			analyticsEvent.Log();
		}

		/// <summary>
		/// The positional false is the isInterval flag, the same as the named isInterval: false
		/// used elsewhere.
		/// </summary>
		public static void CustomFilterChipAdded(ProjectList list, string filterType, string filterValue)
		{
			var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.CustomFilterChipAdded, false);
			analyticsEvent.AddParameter(ListType, list.Value);
			analyticsEvent.AddParameter(FilterType, filterType);
			analyticsEvent.AddParameter(FilterValue, filterValue);
			analyticsEvent.Log();
		}

		public static void ChangedEstimationMode(EstimationMode mode)
		{
			var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.EstimateModeToggle, false);
			analyticsEvent.AddParameter(EstimationModeKey, mode.Value);
			analyticsEvent.Log();
		}

		/// <summary>
		/// Uses the same Estimation Mode key as ChangedEstimationMode; only the Feature value,
		/// EstimateModeDefault, tells a default choice from a toggle.
		/// </summary>
		public static void UserSetEstimationModeAsDefault(EstimationMode mode)
		{
			var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.EstimateModeDefault, false);
			analyticsEvent.AddParameter(EstimationModeKey, mode.Value);
			analyticsEvent.Log();
		}

		/// <summary>
		/// numberOfPhotos is logged as its decimal text, so 12 becomes "12"; zero is logged like
		/// any other count.
		/// </summary>
		public static void ImportedValbenixData(ValbenixImportDestination destination, int numberOfPhotos)
		{
			var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.ImportedValbenixData, false);
			analyticsEvent.AddParameter(ValbenixImportDestinationKey, destination.Value);
			analyticsEvent.AddParameter(NumberOfPhotosKey, numberOfPhotos.ToString());
			analyticsEvent.Log();
		}
		#endregion
	}
}
