/*
 * Holds a paged list of cloud projects and fills it from the project web API in pages of 50.
 * SetupPagedQueryParams chooses the row range and records which kind of fetch it is.
 * GetPagedProjectsFromServerAsync then requests that range with the current sort criteria, and
 * UpdatePageItems uses the recorded kind to either replace or append ListItems. Sort choices are
 * loaded from and written back to preferences, and separate calls fill in missing project
 * metadata, apply server-side deletions and build autocomplete name lists by paging the same API.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Core.Sys;
using Core.Sys.XactDocs;
using Shared.Data;
using Shared.Extensions;
using Shared.Logging;
using Shared.Networking.Api;
using Shared.Networking.Bridge;
using Shared.Networking.Errors;
using Jalterel.Core.Project;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi.EstimateData;

namespace Shared.Models
{
    public class CloudProjectsListModel : BaseProjectListModel
    {
        /// <summary>
        /// Guards the status clear in ResetServerProjectStatus.
        /// </summary>
        private object _lock = new object();

        private const int MaximumRefreshIntervalHours = 1;
        /// <summary>
        /// Page size used for first-page and next-page requests.
        /// </summary>
        private const int DefaultMaxRows = 50;

        /// <summary>
        /// The constructor replaces the empty filter doc created first with the filter doc the
        /// shared state holds under the "server" name.
        /// </summary>
        public ProjFilterDoc ProjFilter
        {
            get;
            set;
        }

        /// <summary>
        /// Set by UpdateSortPreferences and cleared by the constructor; this class never reads it.
        /// </summary>
        public bool HasSortCriteriaChanged
        {
            get;
            set;
        }

        public DateTime LastRefresh
        {
            get;
            set;
        }

        // True while a page of cloud projects is being fetched (set by GetPagedProjectsFromServerAsync, cleared in
        // GetCloudProjects' finally block).
        public bool DownloadInProgress { get; set; }

        /// <summary>
        /// Records the last setup passed to SetupPagedQueryParams, so UpdatePageItems knows whether
        /// fetched rows replace or extend the list.
        /// </summary>
        public PagedQueryParamsSetup QueryParamsSetup { get; private set; }

        public EstimatePagedQueryParams QueryParams { get; private set; }

        public CloudProjectSortCriteria SortCriteria
        {
            get { return base.SortCriteria as CloudProjectSortCriteria; }
            set { base.SortCriteria = value; }
        }

        #region Public Methods

        public CloudProjectsListModel()
        {
            ProjFilter = new ProjFilterDoc();

            // Runs before Xm8State and the sort criteria are assigned; this is possible because
            // ResetToFirstPage does not read ListItems.
            SetupPagedQueryParams(PagedQueryParamsSetup.ResetToFirstPage);

            this.Xm8State = GlobalXm8StateWrapper.Xm8State;
            this.ProjFilter = this.Xm8State.GetFilterDoc("server");

            LastRefresh = DateTime.MinValue;
            // Setting ProjectFieldToSortOn from the stored int also sets the sort property name,
            // through the CloudProjectSortCriteria setter.
            SortCriteria = new CloudProjectSortCriteria()
            {
                Direction = _preferences.CloudProjectListSortOrderIsAscending ? SortDirection.Ascending : SortDirection.Descending,
                ProjectFieldToSortOn = (EstimateOrderByEnum)_preferences.CloudProjectListOrderBy,
                View = (ProjectSortView)_preferences.CloudProjectListDisplayProjectBy,
                GroupingIsOn = _preferences.CloudProjectListGroupingIsOn
            };
            // The criteria were just loaded from preferences, so nothing has changed yet.
            HasSortCriteriaChanged = false;
        }

        /// <summary>
        /// Must be called before GetPagedProjectsFromServerAsync, because the fetch reads
        /// QueryParams and the recorded setup.
        /// </summary>
        public void SetupPagedQueryParams(PagedQueryParamsSetup querySetup)
        {
            if (null == QueryParams)
                QueryParams = new EstimatePagedQueryParams();

            switch (querySetup)
            {
                case PagedQueryParamsSetup.ResetToFirstPage:
    {
                    QueryParams.FirstRow = 0;
                    QueryParams.MaxRows = DefaultMaxRows;
                }
                    break;
                case PagedQueryParamsSetup.GetNextPage:
                    // get next page
                    {
                        // With 50 items loaded, the next request starts at row 51 and asks for 50
                        // rows.
                        QueryParams.FirstRow = (ListItems.Count == 0) ? 0 : ListItems.Count + 1;
                        QueryParams.MaxRows = DefaultMaxRows;
                    }

                    break;
                case PagedQueryParamsSetup.RefreshAllPages:
    {
                        QueryParams.FirstRow = 0;
                        // Re-requests every loaded row in one call; for example, 120 loaded items
                        // give FirstRow 0 and MaxRows 120.
                        QueryParams.MaxRows = ListItems.Count;
        }
                    break;
    }

            QueryParamsSetup = querySetup;
}

        /// <summary>
        /// Saves the current criteria to preferences so the next constructor restores them; the
        /// field is stored as its int value.
        /// </summary>
        public void UpdateSortPreferences()
        {
            this._preferences.CloudProjectListSortOrderIsAscending = (this.SortCriteria.Direction == SortDirection.Ascending);
            this._preferences.CloudProjectListOrderBy = (int)this.SortCriteria.ProjectFieldToSortOn;
            this._preferences.CloudProjectListDisplayProjectBy = (int)this.SortCriteria.View;
            this._preferences.CloudProjectListGroupingIsOn = this.SortCriteria.GroupingIsOn;
            HasSortCriteriaChanged = true;
        }

        /// <summary>
        /// Adds estimate or updates data on cloud list
        /// </summary>
        /// <param name="estData"></param>
        /// <returns>True if the item has been added to the cloud list, false otherwise</returns>
        public bool UpdateSingleEstimate(EstData estData)
        {
            // The display item is updated only when AddEstimate reports a new add and a matching
            // item is already in the list.
            if (EstDataUtil.AddEstimate(Xm8State, estData))
            {
                EstimateProjectListDisplayItem item = (EstimateProjectListDisplayItem)GetProject(estData.ToKey());
                if (item != null)
                {
                    item.ProjectStatus = ProjectStatus.OPEN;
                    item.CheckedOutBy = estData.EstimateDoc.Info.CheckedOutBy;
                    item.LastTimeSynced = estData.EstimateDoc.Info.DateTimeLastSynced;
                }
                return true; // was added
            }
            return false; // was not added, updated instead            
        }

        /// <summary>
        /// Removes the Estimate from the Cloud list, if it exists
        /// </summary>
        /// <param name="estKey"></param>
        public bool RemoveItemFromCache(EstimatePrimaryKey estKey)
        {
            // Returns false, leaving the list unchanged, when no item has this key.
            ProjectListDisplayItem item = GetProject(estKey);
            if (item != null)
            {
                ListItems.Remove(item);
                return true;
            }
            return false;
        }


        public async Task<WebServiceResponse> GetPagedProjectsFromServerAsync()
        {
            this.DownloadInProgress = true;
            return await GetCloudProjects();
        }

        /// <summary>
        /// Clears the local Project Status. So if a user deletes a project from 
        /// server side, then the local status should be cleared
        /// </summary>
        /// <param name="estKey"></param>
        public void ResetServerProjectStatus(EstimatePrimaryKey estKey)
        {
            // GetIndexOfProject gives -1 when the key is not in the list, and nothing is cleared
            // then.
            int index = GetIndexOfProject(estKey);
            if (-1 != index)
            {
                lock (_lock)
                {
                    ProjectStatusModel.ClearProjectStatus((GetProjectAtIndex(index) as EstimateProjectListDisplayItem).EstimateItem, true);
                }
            }
        }

        /// <summary>
        /// This function retrieves a list of Cloud Projects starting from the top of the list
        /// to the bottom. It will invoke the callback after each request, with a maximum of 500 names
        /// "text" is used to supply search query as well.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="token"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public static async Task GetAutocompleteNamesAsync(string text, CancellationToken token, Action<List<string>> callback)
        {
            // names accumulates across pages, so each callback receives every distinct name found
            // so far, not only the latest page.
            var names = new List<string>();
            int startRow = 0;

            INetworkErrorBridge<IProjectApi> api = NetworkApi.Resolve<IProjectApi>(null, null);
            GetProjectsResponse response;
            do
            {
                // Requests 100 rows at a time with the search text; the results of the request are
                // dropped if cancellation was raised while it ran.
                response = await api.Execute(projectApi => { return projectApi.GetProjects(startRow, 100, false, text, 0, "AllProjects", true, false); });
                if (token.IsCancellationRequested)
                {
                    break;
                }
                // Client names and project codes both count as names; null or empty values are
                // skipped.
                IEnumerable<string> claims = response.ProjectList.Where(project => !string.IsNullOrEmpty(project.ClientName)).Select(project => project.ClientName);
                IEnumerable<string> projects = response.ProjectList.Where(project => !string.IsNullOrEmpty(project.ProjectCode)).Select(project => project.ProjectCode);
                names = names.Union(claims).Union(projects).Distinct().ToList();

                callback.Invoke(names);

                startRow += 100;
            }
            while (response.CurrentPageIndex + 1 < response.TotalPages && names.Count < 500 && !token.IsCancellationRequested);
        }

        public async Task<bool> GetProjectMetadataAsync(EstimatePrimaryKey estKey)
        {
            EstimateProjectListDisplayItem pItem = GetProject(estKey) as EstimateProjectListDisplayItem;
            // A missing item, a set JobType or a positive GrandTotal means the metadata is already
            // present or cannot be shown, so no request is made.
            if (pItem == null || pItem.EstimateItem.JobType != null || pItem.GrandTotal > 0)
            {
                // no data to retrieve from project metadata for this project
                return false;
            }

            INetworkErrorBridge<IProjectApi> api = NetworkApi.Resolve<IProjectApi>(null, null);
            try
            {
                // An error code in the response returns false and leaves the item untouched.
                ProjectMetadataResponse response = await api.Execute(projectApi => { return projectApi.GetMetadata(estKey.ProjectID); });
                if (response.ErrorCode != ErrorCode.NoError)
                {
                    return false;
                }

                // update cloud project display item
                pItem.ClaimNumber = response.ClaimNumber;
                pItem.EstimateItem.JobType = response.JobType;
                pItem.EstimateItem.GrandTotal = response.GrandTotal;
                pItem.EstimateItem.TypeOfLoss = response.TypeOfLoss;
                pItem.EstimateItem.PrimaryAddress = response.Address;

                return true;
            }
            catch (NetworkTaskException e)
            {
                // Network failures are logged at debug level and reported as false; the caller may
                // ask again later.
                LogException("CloudProjectsListModel GetProjectMetadataAsync", ExceptionLevel.DEBUG, e);
                return false;    
            }
            catch (Exception)
            {
                // you can get fast & furious here when project list switched to cloud, so we'll eat the exceptions and try again later
                return false;
            }
        }

        public bool DoesCloudListFilterNeedUpdate(ProjFilterDoc filterDoc)
        {
            // Returns true when the given filter doc differs from the one this list was built
            // with.
            return XactDoc.IsDifferent(ProjFilter, filterDoc);
        }

        public bool DoesSortCriteriaNeedUpdate(ProjectSortCriteria historicalCriteria)
        {
            // Compares the property-name string rather than the enum, so plain ProjectSortCriteria
            // objects can be compared too.
            return this.SortCriteria.Direction != historicalCriteria.Direction ||
                   (this.SortCriteria.PropertyNameToSortOn != historicalCriteria.PropertyNameToSortOn) ||
                   this.SortCriteria.GroupingIsOn != historicalCriteria.GroupingIsOn ||
                   this.SortCriteria.View != historicalCriteria.View;
        }

        #endregion

        #region Private Methods

        void UpdatePageItems(List<ProjectListDisplayItem> items)
        {
            // Both first-page and refresh-all fetches return the list from row 0, so they replace
            // the contents; a next-page fetch extends it.
            switch (QueryParamsSetup)
            {
                case PagedQueryParamsSetup.ResetToFirstPage:
                case PagedQueryParamsSetup.RefreshAllPages:
                    RefreshPageItems(items);
                    break;
                case PagedQueryParamsSetup.GetNextPage:
                    AddPageItems(items);
                    break;
            }
        }

        /// <summary>
        /// Appends in server order without sorting; ordering comes from the server request.
        /// </summary>
        private void AddPageItems(List<ProjectListDisplayItem> items)
        {
            items.ForEach((item) =>
                {
                    ListItems.Add(item);
                });
        }

        private void RefreshPageItems(List<ProjectListDisplayItem> items)
        {
            // Clears before adding so a refresh does not duplicate rows, then sorts the new
            // contents locally.
            ListItems.Clear();
            AddPageItems(items);
            SortList();
        }

        private async Task<WebServiceResponse> GetCloudProjects()
        {
            WebServiceResponse webResponse = new WebServiceResponse();
            INetworkErrorBridge<IProjectApi> api = NetworkApi.Resolve<IProjectApi>(null, null);

            try
            {
                // The sort is read once before the request, so a change made while the call is
                // awaited does not affect it.
                EstimateOrderByEnum orderBy = this.SortCriteria.ProjectFieldToSortOn;
                bool isDescending = this.SortCriteria.Direction == SortDirection.Descending;
                GetProjectsResponse response = await api.Execute(projectApi =>
                {
                    // The enum is sent as its int value, and the descending flag is derived from
                    // Direction.
                    return projectApi.GetProjects(QueryParams.FirstRow, QueryParams.MaxRows, isDescending, QueryParams.SearchString, (int)orderBy, "AllProjects", true, false);
                });

                // An empty ErrorMessage counts as success; otherwise the message is returned in
                // data and the list is left unchanged.
                if (String.IsNullOrEmpty(response.ErrorMessage))
                {
                    var items = new List<ProjectListDisplayItem>();

                    foreach (ServicesProject project in response.ProjectList)
                    {
                        items.Add(new EstimateProjectListDisplayItem(new ProjectListItem(project, Xm8State.Instance)));
                    }

                    UpdatePageItems(items);

                    // TotalRows is taken from the server's item count, not from the number of rows
                    // in ListItems.
                    this.QueryParams.TotalRows = response.TotalItems;
                    webResponse.success = true;
                }
                else
                {
                    webResponse.success = false;
                    webResponse.data = response.ErrorMessage;
                }
            }
            catch (NetworkTaskException e)
            {
                // Only NetworkTaskException is caught here; any other exception propagates to the
                // caller after the finally block runs.
                LogException("CloudProjectsListModel GetCloudProjects", ExceptionLevel.DEBUG, e, new Dictionary<string, string>() { { Logging.AnalyticsStrings.LoggingKey.WebCallSucceeded, webResponse.success.ToString() } });
                var response = new GetProjectsResponse { ErrorMessage = e.Message };
                // An authentication failure is flagged on the response and marks the user as
                // logged out in preferences.
                if (e.Error == NetworkTaskException.ErrorType.AUTHEXCEPTION)
                {
                    webResponse.authenticationError = true;
                    _preferences.IsLoggedIn = false;
                }
            }
            finally
            {
                // Runs on success, failure or exception, so DownloadInProgress never stays set
                // after a fetch ends.
                this.DownloadInProgress = false;
            }

            return webResponse;
        }

        #endregion

        public delegate List<ProjectListDisplayItem> LoadDisplayItemsFromWebResponseDelegate(WebServiceResponse response);
}
}
