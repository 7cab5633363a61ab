/*
 * Holds one page of cloud projects for a list view and fetches it from the project API, using the
 * inherited paged query parameters and the sort criteria that the constructor restores from user
 * preferences. GetPagedProjectsFromServerAsync raises DownloadInProgress and awaits
 * GetCloudProjects, which wraps each returned project as a display item, replaces the page,
 * records the server's total row count and clears the flag in a finally block. Other public
 * methods patch single entries in place when an estimate is stored, removed, has its status
 * cleared or gets its metadata. IsListExpired and the filter and sort comparisons let callers
 * decide when to reload, and a static helper pages through projects to build autocomplete names.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Shared.Data;
using Shared.Extensions;
using Shared.Networking.Api;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.Interface.ITables.Extensions;
using Jalterel.Core.Project;
using Jalterel.Core.ResourceStrings;
using Ixrerio.Data.Res;
using Ixrerio.Busi.ProjReprice;
using Shared.Models.ItemTypes;
using System;
using System.Collections.Generic;
using static Shared.ApplicationVersionHelper;
using static Shared.ShellDatabaseUtility;
using Shared.Networking.Errors;

namespace Shared.Models
{
    /// <summary>
    /// Feed this list from cloud project
    /// </summary>
    public class CloudProjectsListModel : BaseProjectListModel
    {
        /// <summary>
        /// Ends up holding the state's "server" filter, not the empty document created first, and
        /// is what DoesCloudListFilterNeedUpdate compares against.
        /// </summary>
        public ProjFilterDoc ProjFilter { get; set; }

        /// <summary>
        /// False after construction and set to true only by UpdateSortPreferences; nothing in this
        /// class sets it back to false.
        /// </summary>
        public bool HasSortCriteriaChanged { get; set; }

        /// <summary>
        /// If this is never assigned it stays DateTime.MinValue, so IsListExpired reports the list
        /// as expired.
        /// </summary>
        public DateTime LastRefresh { get; set; }

        private const int MaximumRefreshIntervalHours = 24;

        /// <summary>
        /// Serializes the status clear in ResetServerProjectStatus; it is the only use of this lock
        /// here.
        /// </summary>
        private object _lock = new object();

        public CloudProjectsListModel()
        {
            // initialize the project filter
            ProjFilter = new ProjFilterDoc();
            // Paging starts at the first page, so the first fetch returns the top of the list.
            SetupPagedQueryParams(PagedQueryParamsSetup.ResetToFirstPage);

            Xm8State = GlobalXm8StateWrapper.Xm8State;
            // Xm8State must be assigned first because the filter comes from it; this replaces the
            // empty filter created above.
            ProjFilter = Xm8State.GetFilterDoc("server");

            SortCriteria = new ProjectSortCriteria();

            if (SortCriteria is ProjectSortCriteria projSortCriteria)
            {
                // Preference values are stored as ints by UpdateSortPreferences and are cast back
                // to the enums here, so the two mappings must stay in step.
                projSortCriteria.Direction = _preferences.CloudProjectListSortOrderIsAscending
                                              ? SortDirection.Ascending
                                              : SortDirection.Descending;

                projSortCriteria.ProjectFieldToSortOn = (EstimateOrderByEnum)_preferences.CloudProjectListOrderBy;
                projSortCriteria.View = (SortView)_preferences.CloudProjectListDisplayProjectBy;
                projSortCriteria.GroupingIsOn = _preferences.CloudProjectListGroupingIsOn;
            }
            // Restoring saved preferences is not a user change, so the flag is cleared after the
            // setters above.
            HasSortCriteriaChanged = false;
        }

        /// <summary>
        /// Writes the current sort settings back to preferences, using the reverse of the
        /// constructor's mapping, and flags the change.
        /// </summary>
        public void UpdateSortPreferences()
        {
            if (SortCriteria is ProjectSortCriteria projSortCriteria)
            {
                _preferences.CloudProjectListSortOrderIsAscending = projSortCriteria.Direction == SortDirection.Ascending;
                _preferences.CloudProjectListOrderBy = (int)projSortCriteria.ProjectFieldToSortOn;
                _preferences.CloudProjectListDisplayProjectBy = (int)projSortCriteria.View;
                _preferences.CloudProjectListGroupingIsOn = projSortCriteria.GroupingIsOn;
                HasSortCriteriaChanged = true;
            }
        }

        public bool UpdateSingleEstimate(EstData estData)
        {
            // The list entry is touched only if the estimate was stored in local state; the result
            // reflects only that storage step, so it is true even when the project is not in the
            // loaded page.
            if (EstDataUtil.AddEstimate(Xm8State, estData))
            {
                var projListDisplayItem = (EstimateProjectListDisplayItem)GetProjectForCode(estData.EstimateDoc.Info.ProjCode, estData.EstimateDoc.Info.ProfileCode);
                if (projListDisplayItem != null)
                {
                    // Marks the entry as changed and copies the checkout owner and last sync time
                    // from the estimate's info.
                    projListDisplayItem.ProjectStatus = ProjectStatus.ExistsChanged;
                    projListDisplayItem.CheckedOutBy = estData.EstimateDoc.Info.CheckedOutBy;
                    projListDisplayItem.LastTimeSynced = estData.EstimateDoc.Info.DateTimeLastSynced;
                }
                return true;
            }
            else
                return false;
        }

        public bool RemoveItemFromCache(string profileCode, string projectCode)
        {
            var projectDisplayItem = GetProjectForCode(projectCode, profileCode);
            if (projectDisplayItem != null)
            {
                // The entry is matched by project code and profile code; false means it was not in
                // the loaded list.
                ListItems.Remove(projectDisplayItem);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets the current page of projects from the server.
        /// </summary>
        public async Task<WebServiceResponse> GetPagedProjectsFromServerAsync()
        {
            // Cleared again in GetCloudProjects' finally block, so it is false once the await
            // completes, whether the call succeeded or not.
            DownloadInProgress = true; 
            var response = await GetCloudProjects();
            return response;
        }

        public void ResetServerProjectStatus(string profile, string code)
        {
            var index = GetIndexOfProject(code, profile);
            // If its not found in the list, nothing to reset, don't need to inform the page.
            if (-1 != index)
            {

                lock (_lock)
                {
                    // Clears the status of the underlying estimate item, not of the display item
                    // itself.
                    ProjectStatusModel.ClearProjectStatus(((EstimateProjectListDisplayItem)GetProjectAtIndex(index)).EstimateItem);
                }
            }
        }

        public static async Task GetAutocompleteNamesAsync(string text, CancellationToken token, Action<List<string>> callback)
        {
            var allNames = new List<string>();
            var startRow = 0;
            var api = NetworkApi.Resolve<IProjectApi>();
            GetProjectsResponse response;

            do
            {
                // Requests 100 ascending rows per page, filtered by the typed text, with order-by
                // value 0.
                response = await api.Execute(a => a.GetProjects(startRow, 100, false, text, 0));

                // Cancellation is checked after the request returns, so a cancelled search skips
                // the callback for the page it just fetched.
                if (token.IsCancellationRequested)
                {
                    break;
                }

                var clientNames = response.ProjectList
                                          .Where(project => !string.IsNullOrEmpty(project.ClientName))
                                          .Select(project => project.ClientName);
                var projectCodes = response.ProjectList
                                           .Where(project => !string.IsNullOrEmpty(project.ProjectCode))
                                           .Select(project => project.ProjectCode);
                // Client names and project codes are merged so a value that appears as both shows
                // up once; the callback gets a new, growing list after each page.
                allNames = allNames.Union(clientNames).Union(projectCodes).Distinct().ToList();

                callback(allNames);
                startRow += 100;
            }
            while (response.CurrentPageIndex + 1 < response.TotalPages && allNames.Count < 500 && !token.IsCancellationRequested);
        }

        public async Task<bool> GetProjectMetadataAsync(string projectGUID)
        {
            var project = GetProjectForGUID(projectGUID) as EstimateProjectListDisplayItem;
            // A non-null JobType or a positive GrandTotal counts as metadata already loaded, so no
            // request is made; a project whose metadata came back empty on both will be requested
            // again.
            if (project == null || project.EstimateItem.JobType != null || project.GrandTotal > 0)
            {
                return false;
            }

            // Make a network call to update project metadata from cloud
            var api = NetworkApi.Resolve<IProjectApi>();
            try
            {
                var response = await api.Execute(a => a.GetMetadata(projectGUID));
                if (response.ErrorCode != ErrorCode.SUCCESS)
                {
                    return false;
                }
                // Copies claim number, job type, total, loss type and address onto the cached item
                // so the list can show them without a reload.
                project.ClaimNumber = response.ClaimNumber;
                project.EstimateItem.JobType = response.JobType;
                project.EstimateItem.GrandTotal = response.GrandTotal;
                project.EstimateItem.TypeOfLoss = response.TypeOfLoss;
                project.EstimateItem.PrimaryAddress = response.Address;
                return true;
            }
            catch (NetworkTaskException networkError)
            {
                // Network failures are logged and reported as false; any other exception also
                // returns false but is not logged.
                LogException(nameof(CloudProjectsListModel) + " " + nameof(GetProjectMetadataAsync), networkError);
                return false;
            }
            catch
            {
                return false;
            }
        }

        public bool DoesCloudListFilterNeedUpdate(Ixrerio.Data.ProjDoc.ProjFilterDoc filterDoc)
        {
            return Ixrerio.Data.ProjDoc.ProjFilterDoc.IsDifferent(ProjFilter, filterDoc);
        }

        public bool IsListExpired()
        {
            var currentTime = DateTime.Now;
            // Uses local time; with LastRefresh at 08:00 yesterday, 07:59 today gives about 23.98
            // hours and false, while 08:00 gives 24 and true.
            return currentTime.Subtract(LastRefresh).TotalHours >= MaximumRefreshIntervalHours;
        }

        public bool DoesSortCriteriaNeedUpdate(SortCriteria historicalCriteria)
        {
            // Compares only direction, sort property name, grouping and view; any one differing
            // means the list must be re-sorted.
            return SortCriteria.Direction != historicalCriteria.Direction
                   || SortCriteria.PropertyNameToSortOn != historicalCriteria.PropertyNameToSortOn
                   || SortCriteria.GroupingIsOn != historicalCriteria.GroupingIsOn
                   || SortCriteria.View != historicalCriteria.View;
        }

        #region private functions

        /// <summary>
        /// Gets the current page of projects from the server.
        /// </summary>
        private async Task<WebServiceResponse> GetCloudProjects()
        {
            WebServiceResponse webResponse = new WebServiceResponse();
            try
            {
                // Get the SortDirection and property to sort by, and set the defaults
                var orderBy = EstimateOrderByEnum.ProjCode; // Default
                var isDescending = false; // Default
                if (SortCriteria is ProjectSortCriteria projSortCriteria)
                {
                    orderBy = projSortCriteria.ProjectFieldToSortOn;
                    isDescending = projSortCriteria.Direction == SortDirection.Descending;
                }

                var api = NetworkApi.Resolve<IProjectApi>();
                GetProjectsResponse response;

                try
                {
                    response = await api.Execute(async (a) =>
                    {
                        // The page window and search text come from the inherited QueryParams, so
                        // the caller must set up paging before this call.
                        return await a.GetProjects(QueryParams.FirstRow, QueryParams.MaxRows, isDescending, QueryParams.SearchString, (int)(orderBy));
                    });
                    // An empty error message counts as success; otherwise the server's message is
                    // passed back in data.
                    if (string.IsNullOrEmpty(response.ErrorMessage))
                    {
                        var displayItems = new List<ProjectListDisplayItem>();
                        foreach (var item in response.ProjectList)
                        {
                            var projectListItem = new ProjectListItem(item);
                            var estimate = new EstimateProjectListDisplayItem(projectListItem);
                            displayItems.Add(estimate);
                        }
                        // The page is replaced by the new display items, and TotalRows is updated
                        // from the server so paging can work out the number of pages.
                        UpdatePageItems(displayItems);
                        QueryParams.TotalRows = response.TotalItems;

                        webResponse.success = true;
                    }
                    else
                    {
                        webResponse.success = false;
                        webResponse.data = response.ErrorMessage;
                    }
                }
                catch(NetworkTaskException networkError)
                {
                    LogException(nameof(CloudProjectsListModel) + " " + nameof(GetCloudProjects), networkError);
                    response = new GetProjectsResponse { ErrorMessage = networkError.Message };
                    // A bad login flags the response as an authentication error and clears the
                    // logged-in preference; other network errors only log and return the response
                    // without changing it here.
                    if (networkError.Error == NetworkTaskException.ErrorType.BadLogin)
                    {
                        webResponse.authenticationError = true;
                        _preferences.IsLoggedIn = false;
                    }
                }
            }
            finally
            {
                // Runs even when an exception other than NetworkTaskException escapes, so the
                // download flag is always cleared.
                DownloadInProgress = false;
            }

            return webResponse;
        }
        #endregion
    }
}
