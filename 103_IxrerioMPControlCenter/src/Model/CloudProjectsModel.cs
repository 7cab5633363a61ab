/*
 * Loads pages of cloud projects into the grid collection Projects, and saves and applies the
 * server-side project filter. Setting CurrentFilter stores the filter, then a started task updates
 * it on the server and, if nothing else is loading, reloads the first page through
 * GetEstimateListFromCloudAsync. Downloads are serialized by a static semaphore shared by every
 * instance, and changes to Projects are made on the synchronization context captured by the
 * constructor while holding ProjectsAccess. UpdateUi and the optional onComplete callback run
 * after a download attempt that gets past the semaphore and does not throw.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Core.Interface.ITables;
using Core.MP.ExtensionMethods;
using Core.Sys.NoRes;
using Shared.Models;
using Shared.Networking.Errors;
using Ixrerio.MP.Proj.Queue;

namespace Ixrerio.MP.ControlCenter.Model
{
    public class CloudProjectsModel : ProjectsModel
    {
        public Action UpdateUi { get; set; }

        public CloudProjectsListModel ProjectsOnCloud => ListModel as CloudProjectsListModel;

        public ObservableCollection<ProjectGridRow> Projects { get; set; }

        public int TotalRows { get; set; }

        private Shared.Models.ProjectFilterModel _projectFilterModel;
        private readonly SynchronizationContext _uiContext;
        /// <summary>
        /// Static with a count of one, so at most one paged download runs at a time across all
        /// CloudProjectsModel instances.
        /// </summary>
        private static SemaphoreSlim _downloadSemaphore = new SemaphoreSlim(1, 1);

        /// <summary>
        /// Created on first use with the server filter type and kept for later filter updates.
        /// </summary>
        private Shared.Models.ProjectFilterModel ProjectFilterModel => _projectFilterModel ?? (_projectFilterModel = new Shared.Models.ProjectFilterModel(Shared.Data.ProjectFilterType.Server));

        public override Ixrerio.Data.ProjDoc.ProjFilterDoc CurrentFilter
        {
            get => ProjectsOnCloud.ProjFilter;

            set
            {
                ProjectsOnCloud.ProjFilter = value;
                // The setter does not wait for this task, so the server update and any reload
                // finish after the setter has returned.
                Task.Factory.StartNew(async () =>
                {
                    ProjectFilterModel.FilterDoc = value;
                    ProjectFilterModel.IsDirty = true;
                    bool res = true;
                    try
                    {
                        await ProjectFilterModel.UpdateProjectFilterDoc();
                        // Only reached when the server update does not throw, so LastLoadedFilter,
                        // which is static and shared, holds the last filter saved without error.
                        LastLoadedFilter = value;
                    }
                    catch (NetworkTaskException)
                    {
                        // A network failure leaves res false, which keeps FilterLoaded false if it
                        // was not already true and so blocks the reload below.
                        res = false;
                    }

                    // FilterLoaded only goes from false to true here; once set, a later failed
                    // update does not reset it.
                    if (!FilterLoaded)
                    {
                        FilterLoaded = res;
                    }

                    // load projects.
                    // Here no need to wait for the filter if we are in progress for getting any other projects.
                    if (IsRefreshing || ProjectFilterModel.IsDirty || !FilterLoaded)
                    {
                        return;
                    }

                    // Reloads from the first row with PageSize rows, clearing the grid first.
                    await GetEstimateListFromCloudAsync(PageSize, true);
                });
            }
        }

        public static Ixrerio.Data.ProjDoc.ProjFilterDoc LastLoadedFilter { get; set; }

        public CloudProjectsModel([NotNull] Ixrerio.Interface.ITables.IXm8State xm8State) : base(xm8State)
        {
            // Grid items source.
            Projects = new ObservableCollection<ProjectGridRow>();

            // DownloadPagedEstimatesAsync calls Send on this value, so the model must be built on
            // a thread that has a SynchronizationContext, such as the UI thread.
            _uiContext = SynchronizationContext.Current;

            ListModel = new CloudProjectsListModel();
        }

        /// <summary>
        /// Lock object for Projects; GetProject and the download's clear and add both take it.
        /// </summary>
        public object ProjectsAccess { get; } = new object();

        /// <summary>
        /// Gets a project by guid.
        /// </summary>
        /// <param name="guid">project guid</param>
        /// <returns>returns the project row.</returns>
        public ProjectGridRow GetProject(string guid)
        {
            lock(ProjectsAccess)
            {
                return Projects.FirstOrDefault(project => project.Guid == guid);
            }
        }

        /// <summary>
        /// A method that will set up ProjectsListModel properties and calls the API methods
        /// to fetch the projects list.
        /// </summary>
        /// <param name="rows">Number of rows to load</param>
        /// <param name="clear">Clear existing rows flag</param>
        /// <param name="onComplete">Completion callback</param>
        public async Task GetEstimateListFromCloudAsync(int rows, bool clear, Action onComplete = null)
        {
            await DownloadPagedEstimatesAsync(rows, clear, onComplete);
        }

        private async Task DownloadPagedEstimatesAsync(
        int rows,
        bool clear,
        Action onComplete = null
        )
        {
            // Wait(0) does not block: if another download holds the semaphore, or PageSize is
            // zero, the call returns at once and onComplete is never invoked.
            if ((PageSize == 0) || !_downloadSemaphore.Wait(0))
            {
                return;
            }

            try
            {
                PagedQueryParams queryParams = ProjectsOnCloud.QueryParams;
                // Rows are 1-based. With clear, loading starts at row 1 and takes rows items;
                // otherwise it appends PageSize items after those shown, e.g. 50 rows loaded and
                // PageSize 25 gives FirstRow 51, MaxRows 25.
                queryParams.FirstRow = clear ? 1 : Projects.Count + 1;
                queryParams.MaxRows = clear ? rows : PageSize;
                // A null filter searches with an empty string.
                queryParams.SearchString = CurrentFilter != null ? CurrentFilter.FilterData : "";
                ProjectsOnCloud.ProjFilter = CurrentFilter;
                CloudProjectSortCriteria sort = new CloudProjectSortCriteria
                {
                    ProjectFieldToSortOn = OrderBy,
                    Direction = SortAscending ? SortDirection.Ascending : SortDirection.Descending
                };
                ProjectsOnCloud.SortCriteria = sort;

                // Clear the items in the list model.
                _uiContext.Send((x) => ProjectsOnCloud.ListItems.Clear(), null);

                // The lock is taken on the UI thread, so this thread holds none while it waits there.
                if (clear)
                {
                    // Send blocks until the clear has run on the captured context, so the server
                    // request below starts only after the grid is empty.
                    _uiContext.Send((x) => { lock (ProjectsAccess) Projects.Clear(); }, null);
                }

                var result = await ProjectsOnCloud.GetPagedProjectsFromServerAsync();
                // A null result or a failure skips adding rows, but onComplete and UpdateUi below
                // still run; with clear set, the grid is then left empty.
                if (result?.success == true)
                {
                    TotalRows = queryParams.TotalRows;
                    // Copies ListItems so the loop does not enumerate the list model's own
                    // collection.
                    List<ListDisplayItem> projects = new List<ListDisplayItem>(ProjectsOnCloud.ListItems);
                    List<ProjectGridRow> gridRows = new List<ProjectGridRow>();
                    foreach (var p in projects)
                    {
                        // Projects is not changed inside this loop, so this stops at the first
                        // item when the grid already holds TotalRows rows; e.g. TotalRows 40 with
                        // 40 rows shown adds nothing.
                        if (TotalRows > 0 && TotalRows == Projects.Count)
                        {
                            break;
                        }

                        // A direct cast, so an item of another type throws; the finally block
                        // still releases the semaphore.
                        EstimateProjectListDisplayItem item = (EstimateProjectListDisplayItem)p;
                        ProjectGridRow model = new ProjectGridRow(item, Xm8State.CoreTables, CurrentlySyncingProjects, true);
                        if (GlobalSyncQueue.IsCheckingOutProject(item.ProjectGUID))
                        {
                            // Projects that the global sync queue is checking out are registered
                            // with CurrentlySyncingProjects.
                            CurrentlySyncingProjects.TryAdd(item.ProjectGUID, model);
                        }

                        gridRows.Add(model);
                    }

                    // The whole page is added in one Send under ProjectsAccess, after the loop,
                    // rather than row by row.
                    _uiContext.Send((x) => { lock (ProjectsAccess) Projects.AddRange(gridRows); }, null);
                }

                _uiContext.Send((x) =>
                {
                    onComplete?.Invoke();
                }, null);

                // Runs on whatever thread the method resumed on after the await, not through
                // _uiContext.
                UpdateUi?.Invoke();
            }
            finally
            {
                // Released in finally so an exception during the download does not leave later
                // calls returning early at Wait(0).
                _downloadSemaphore.Release();
            }
        }
    }
}
