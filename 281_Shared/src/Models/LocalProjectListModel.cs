using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Core.Interface.IDatabase;
using Core.Sys.XactDocs;
using Shared.Data;
using Shared.Extensions;
using Shared.Interfaces;
using Shared.IoC;
using Shared.Logging;
using Shared.Managers;
using Shared.Networking;
using Shared.Res;
using Shared.SyncQueue.Interfaces;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Shared;
using Shared.Util;
using Shared.Xm8Operations;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;

namespace Shared.Models
{
    /// <summary>
    /// Local-estimate list model: filtering, sorting, deleting, clearing queued check-in tasks and
    /// preparing estimates for cloud sync. Static members read the global Ixrerio state, so they run
    /// without an instance.
    /// </summary>
    public class LocalProjectListModel : BaseProjectListModel
    {
        #region Fields

        /// <summary>
        /// Each lock guards one operation family, so a delete never waits behind a sync and the
        /// reverse.
        /// </summary>
        readonly object _lockDelLocalAssignment = new object();
        readonly object _lockDelObjRemoveLocalOnly = new object();
        readonly object _lockSyncEstimate = new object();

        #endregion

        public LocalProjectListModel()
            : this(null)
        {

        }

        /// <summary>
        /// A null state falls back to the global one. ApplyFilter runs before SortCriteria is
        /// assigned, so the first refresh merges items before any sort criteria exist.
        /// </summary>
        public LocalProjectListModel(IXm8State xm8State)
        {
            Xm8State = xm8State ?? GlobalXm8StateWrapper.Xm8State;

            ApplyFilter();
            SortCriteria = new ProjectSortCriteria
            {
                PropertyNameToSortOn                = _preferences.LocalProjectPropertyNameToSortOn,
                SecondaryPropertyNameToSortOn       = "ProjectCode",
                Direction                           = _preferences.LocalProjectListSortOrderIsAscending ? SortDirection.Ascending : SortDirection.Descending,
                View                                = (ProjectSortView)_preferences.LocalProjectListDisplayProjectBy,
                GroupingIsOn                        = _preferences.LocalProjectListGroupingIsOn,
            };
        }

        /// <summary>
        /// Writes the current sort criteria back to preferences so the next instance restores them;
        /// the secondary sort key is fixed at ProjectCode and is not saved.
        /// </summary>
        public void UpdateSortPreferences()
        {
            _preferences.LocalProjectPropertyNameToSortOn       = SortCriteria.PropertyNameToSortOn;
            _preferences.LocalProjectListSortOrderIsAscending   = SortCriteria.Direction == SortDirection.Ascending;
            _preferences.LocalProjectListDisplayProjectBy       = (int)SortCriteria.View;
            _preferences.LocalProjectListGroupingIsOn           = SortCriteria.GroupingIsOn;
        }

        #region Sync Queue Management

        /// <summary>
        /// Clean estimate queue checkin item in the case the 
        /// user opened the estimate. This will cause the
        /// merge algo to assign a new ownership to the estimate.
        /// </summary>
        /// <param name="projectGuid">The project's GUID, the key of the built queue's (099's) items.</param>
        public async Task RemoveAnyExistingCheckInTaskWhenOpeningEstimate(string projectGuid)
        {
            // Removes the check-in tasks queued for this estimate (the queue's only check-in kind) and keeps its other
            // tasks queued.
            var queueManager = IoCContainer.Instance.Resolve<IQueueManager<IEstimateQueueItem>>();

            var existingCheckInTask = queueManager
                .QueuedItemsSnapshot
                .Where(item => item.Identifier == projectGuid)
                .SelectMany(item => item.Tasks)
                .Any(task => task.Type == EstimateQueueTaskType.CheckInQueueTask);

            // The queue is touched only if a matching task exists; this skips the remove and
            // re-enqueue round trip in the common case.
            if (existingCheckInTask)
            {
                // The item is taken out of the queue before its tasks are edited, then put back. A
                // null result means it was dequeued in the meantime, and nothing is re-enqueued.
                var item = await queueManager.Remove(projectGuid);

                if (item != null)
                {
                    // Tasks is reassigned to a lazy filter over the old sequence, so the filtering
                    // is evaluated whenever Tasks is enumerated after the item is enqueued again.
                    item.Tasks = item.Tasks
                        .Where(task => task.Type != EstimateQueueTaskType.CheckInQueueTask);

                    queueManager.Enqueue(item);                    
                }
            }
        }
        #endregion

        /// <summary>
        /// Serializes access to the global Ixrerio state across all instances; count 1 makes it a
        /// mutex. Wait blocks the calling thread, and Release is not in a finally, so a throw
        /// between them leaves it held.
        /// </summary>
        public static readonly SemaphoreSlim Xm8StateSemaphore = new SemaphoreSlim(1, 1);

        #region Filtering

        public void ApplyFilter()
        {
            ApplyFilter(Xm8State.GetFilterDoc("local"));
        }

        public void ApplyFilter(ProjFilterDoc doc)
        {
            // Only the lookup of the Estimate table is guarded; setting the filter and refreshing
            // run outside the semaphore.
            Xm8StateSemaphore.Wait();
            var estimate = GlobalXm8StateWrapper.Xm8State.Xm8Tables.Estimate;
            Xm8StateSemaphore.Release();

                estimate.FilterDoc = doc;

                // ActivateFilterIfNecessary must run before RefreshList so the refreshed list
                // reflects the new filter document.
                ActivateFilterAndRefresh(estimate);
        }

        void ActivateFilterAndRefresh(IEstimate estimate)
        {
            estimate.ActivateFilterIfNecessary();

            RefreshList();
        }

        #endregion

        #region Save
        /// <summary>
        /// A null estData is reported as a failed save rather than thrown.
        /// </summary>
        bool SaveEstimate(EstData estData)
        {
            if (estData != null)
            {
                var estOperations = new Xm8EstimateOperations(GlobalXm8StateWrapper.Xm8State);
                return estOperations.SaveEstimate(estData);
            }
            return false;
        }
        #endregion

        #region Delete Project
        /// <summary>
        /// Used from information page.
        /// </summary>
        /// <param name="estKey"></param>
        /// <param name="rejectionMessage"></param>
        /// <returns></returns>
        public bool DeleteLocalAssignment(EstimatePrimaryKey estKey, string rejectionMessage)
        {
            // This is never set to true, so the method always returns false. The real delete
            // result comes later in the continuation.
            var successfulDelete = false;
            var index = GetIndexOfProject(estKey);
            // GetIndexOfProject returns -1 when the key is not in the list; that case is logged
            // and reported as an update error.
            if (-1 != index)
            {
                // The lock covers only starting the delete request, not the continuation that
                // removes the item.
                lock (_lockDelLocalAssignment)
                {
                    var item = (EstimateProjectListDisplayItem) GetProjectAtIndex(index);
                    item.RejectionExplanation = rejectionMessage;
                    ConnectToDeleteProject(item, true).ContinueWith(task =>
                    {
                        // A null result from ConnectToDeleteProject is treated as success. Only
                        // then are the row and the list entry removed.
                        if (task.Result == null)
                        {
                            //Continuation runs on different threads. Need to pass pointers and local scope instead of class variables.
                            DeleteProjectFromDBAndList(item.EstimateItem);
                        }
                    });
                }
            }
            else
            {
                IoCContainer.Instance.Resolve<IMobileLogger>().Log(MessageLevel.Error, MessageSensitivity.Sensitive, "Attempted to delete a project (" + estKey.ToDisplay() +") not in the " + this.GetType().Name + ".");
                OnUpdateNotification(new UpdateEventArgs(false, estKey, true, RS.ERROR_UNABLE_TO_DELETE_ITEM(estKey.ToDisplay())));
            }
            return successfulDelete;
        }

        public void LatestUpdateNotification(UpdateEventArgs args)
        {
            OnUpdateNotification(args);
        }

        #endregion

        #region Give Full Of List Of Items From Datbase
        /// <summary>
        /// New display items keep the upload-failure flags and map toggle of the matching item
        /// already shown, so a refresh does not reset that per-row UI state.
        /// </summary>
        public List<ProjectListDisplayItem> ConvertListOfEstimateSelectionItems(List<EstimateSelectionItem> estimateSelectionItems)
        {
            var displayList = new List<ProjectListDisplayItem>();
            foreach (var estimateSelectionItem in estimateSelectionItems)
            {
                var projectListDisplayItem = new EstimateProjectListDisplayItem(new ProjectListItem(estimateSelectionItem));
                // Keep the state from the last list being displayed
                var idisplayItem = GetProject(projectListDisplayItem.ToKey());
                var displayItem = idisplayItem as EstimateProjectListDisplayItem;
                if (displayItem != null)
                {
                    projectListDisplayItem.LastUploadFailed = displayItem.LastUploadFailed;
                    projectListDisplayItem.CurrentUploadFailed = displayItem.CurrentUploadFailed;
                    projectListDisplayItem.IsMapToggleOn = displayItem.IsMapToggleOn;
                }
                displayList.Add(projectListDisplayItem);
            }
            return displayList;
        }

        /// <summary>
        /// This calls the queries and gets the project list.
        /// </summary>
        public void RefreshList()
        {
            // The filtered rows are merged into the current list instead of replacing it;
            // RemoveItemsNotInNewList decides which old rows go.
            var estimateSelectionItems = FilteredEstimateSelectionItems;
            MergeInNewListItems(ConvertListOfEstimateSelectionItems(estimateSelectionItems));
        }

        public static List<EstimateSelectionItem> FilteredEstimateSelectionItems
        {
            get
            {
                Xm8StateSemaphore.Wait();
                var list = GlobalXm8StateWrapper.Xm8State.Xm8Tables.Estimate.GetFilteredSelectionItems();
                Xm8StateSemaphore.Release();
                // A null query result becomes an empty list, so callers never receive null.
                return list ?? new List<EstimateSelectionItem>();
            }
        }


        /// <summary>
        /// Retrieves the full row model in ixrerio db Estimate table for the provied
        /// profile code and project code combo
        /// </summary>
        /// <param name="profileCode"></param>
        /// <param name="projectCode"></param>
        public void RefreshListItem(string profileCode, string projectCode)
        {
            Xm8StateSemaphore.Wait();
            var estimateSelectionItems = GlobalXm8StateWrapper.Xm8State.Xm8Tables.Estimate
                                          .GetSelectionItems(profileCode, projectCode);
            Xm8StateSemaphore.Release();

            // The one matching row overwrites its list entry; the rest of the list is left
            // untouched.
            OverWriteListItems(ConvertListOfEstimateSelectionItems(estimateSelectionItems));
        }

        public static List<EstimateSelectionItem> UnfilteredEstimateSelectionItems
        {
            get
            {
                // Unlike the filtered query, this read does not take Xm8StateSemaphore, and the
                // null result is passed through.
                return GlobalXm8StateWrapper.Xm8State.Xm8Tables.Estimate.GetUnfilteredSelectionItems(null);
            }
        }

        public static EstimateProjectListDisplayItem CreateListDisplayItemFromDatabase(EstimatePrimaryKey estKey)
        {
            var datalayer = new Xm8EstimateOperations(GlobalXm8StateWrapper.Xm8State);
            var estimate = datalayer.GetEstimateRecord(estKey);

            return new EstimateProjectListDisplayItem(new ProjectListItem(estimate));
        }
        #endregion

        #region Cloud Save
        public bool SyncProjectToCloud(EstimateProjectListDisplayItem displayItem)
        {
            // One sync at a time per model instance, so two status resets and saves of the same
            // estimate cannot interleave.
            lock (_lockSyncEstimate)
            {
                string reason;
                var estData = GetEstDataForProject(displayItem.ToKey(), out reason);
                if (estData == null)
                {
                    IoCContainer.Instance.Resolve<IMobileLogger>().Log(MessageLevel.Warning, MessageSensitivity.None, "Unable to get estdata for a project. Reason: " + reason);
                    return false;
                }

                // A project whose document loads is reported as synced even if the status reset or
                // save inside fails; that failure is only logged.
                HandleSaveDuplicate(estData);

                return true;
            }
        }

        /// <summary>
        /// Each check below vetoes the sync. A project qualifies only when none applies.
        /// </summary>
        public static bool ShouldSyncProject(ProjectListItem item)
        {
            // Is this a local project? 
            if (String.IsNullOrEmpty(item.ProjectGuid))
            {
                return false;
            }

            // Are we currently using this project? 
            var sProfileProject = string.Concat(item.ProfileCode, '|', item.ProjectCode);
            if (FactoryManager.PreferenceFactory.Create().ProjectCurrentInUse == sProfileProject)
            {
                return false;
            }

            //Never successfully and intentionally checked in. Don't sync until checkin has succeeded.
            if (item.LastTimeSynced.IsEmpty && !item.MobileCreateRoofRequest)
            {
                return false;
            }

            if (ProjectStatusModel.HasOwnershipChanged(item.Status))
            {
                return false;
            }

            //Avoid potential race conditions. The user opened and has not closed the estimate.
            if (ProjectsInProgress.IsInProgress(SelectedListTypeIndex.LocalList, item.ToKey(), ProjectsInProgress.ProjectActionTypeEnum.Any))
            {
                return false;
            }

            return true;
        }

        public static EstData GetEstDataForProject(EstimatePrimaryKey estKey, out string reason)
        {
            // Only building EstData and looking up the table is guarded; SelectDoc runs after
            // Release.
            Xm8StateSemaphore.Wait();
            var estData = new EstData(GlobalXm8StateWrapper.Xm8State);
            var estimate = GlobalXm8StateWrapper.Xm8State.Xm8Tables.Estimate;
            Xm8StateSemaphore.Release();

            // Returns null when the document cannot be selected, with reason explaining why.
            return estimate.SelectDoc(estKey, estData.EstimateDoc, true, out reason) ? estData : null;
        }

        void HandleSaveDuplicate(EstData estData)
        {
            //Saving the estimate in the task threads can cause async failures- when opening the doc later or saving while the project is open.
            //This task cleans up local project status.

            var estInfo = estData.EstimateDoc.Info;
            // Only estimates whose ownership changed are reset and saved; the others are left as
            // they are.
            if (ProjectStatusModel.HasOwnershipChanged(estInfo.Status))
            {
                // The timestamp is set before the reset so the saved document carries the new
                // modification time.
                estInfo.DateTimeLastModified = new Core.Sys.XWDateTime(true);//The cloud doesn't support UTC datetimezones

                ProjectStatusModel.ResetEstimateStatusAsNewlyCreated(estData, _preferences.ExternalFilesDir);

                if (!SaveEstimate(estData))
                {
                    IoCContainer.Instance.Resolve<IMobileLogger>().Log(MessageLevel.Warning, MessageSensitivity.None, "Unable to save estimate.");
                    return;
                }
            }
        }

        bool DeleteFromDB(ProjectListItem item)
        {
            lock (_lockDelObjRemoveLocalOnly)
            {
                var name = item.ProjectCode;
                IoCContainer.Instance.Resolve<IMobileLogger>().Log(MessageLevel.Info, MessageSensitivity.Sensitive, string.Format("Estimate name to be deleted {0}", name));
                // Held across the existence check and the delete, so no other user of the global
                // state runs between them. A missing project yields false.
                Xm8StateSemaphore.Wait();
                var successfulDelete = false;

                var dl = new Xm8EstimateOperations(GlobalXm8StateWrapper.Xm8State);
                var estKey = item.ToKey();
                if (dl.ProjectExists(estKey))
                {
                    successfulDelete = dl.DeleteEstimateFromDB(estKey);
                }
                Xm8StateSemaphore.Release();
                return successfulDelete;
            }
        }

        bool DeleteProjectFromDBAndList(ProjectListItem item)
        {
            var successfulDelete = DeleteFromDB(item);
            if (successfulDelete)
            {
                // The row is looked up again by key, because the index was captured before an
                // asynchronous delete and the list may have changed meanwhile.
                var estKey = item.ToKey();
                lock (ListItems)
                {
                    var displayItem = ListItems.FirstOrDefault(listItem => listItem.AreProjectsEqual(estKey));
                    if (displayItem != null)
                    {
                        ListItems.Remove(displayItem);
                    }
                }
            }
            return successfulDelete;
        }
        #endregion

        public override bool Delete(ProjectListDisplayItem projectItem)
        {
            return Delete(GetIndexForProject(projectItem, false));
        }

        public override bool Delete(int index)
        {
            if (index < 0)
            {
                return false;
            }

            // The index is resolved against the current view, which may be a search result, before
            // the database delete.
            var isDeleted = DeleteItemFromDB(index);

            if (isDeleted)
            {
                // the item to delete is refereneced by pkey so calculate the right index if it was modified while
                // resolving an async task
                lock (ListItems)
                {
                    // During a search the index refers to the filtered view, so it is mapped back
                    // to the row's position in ListItems before removal.
                    if (IsSearching)
                    {
                        var item = GetProjectAtIndex(index);
                        index = GetIndexForProject(item, true);
                    }
                    ListItems.RemoveAt(index);
                }
            }

            return isDeleted;
        }

        public bool DeleteItemFromDB(ProjectListDisplayItem item)
        {
            var edpli = (EstimateProjectListDisplayItem)item;
            return DeleteFromDB(edpli.EstimateItem);
        }

        public bool DeleteItemFromDB(int index)
        {
            var edpli = (EstimateProjectListDisplayItem)GetProjectAtIndex(index);
            return DeleteFromDB(edpli.EstimateItem);
        }

        public bool DeleteItemFromListItems(ProjectListDisplayItem displayItem)
        {
            lock (ListItems)
            {
                return ListItems.Remove(displayItem);
            }
        }

        protected override void RemoveItemsNotInNewList(List<ProjectListDisplayItem> newItems)
        {
            //We cannot remove an item while iterating over the collection, so create a new list.
            var outdatedList = new List<ProjectListDisplayItem>();

            // Old rows that are missing from the new list, or older than their new copy, are
            // collected and removed afterwards. Removing inside this loop would break the
            // enumeration.
            foreach (var item in ListItems)
            {
                if (!newItems.Contains(item))
                {
                    outdatedList.Add(item);
                }
                else
                {
                    //Check if out of date(new find objects are in a random object state)
                    var index = newItems.IndexOf(item);
                    var newItem = newItems[index] as EstimateProjectListDisplayItem;//Dispose issue.
                    var oldItem = item as EstimateProjectListDisplayItem;
                    // An item is treated as outdated when either its modified time or its sync
                    // time has advanced. Removing the old instance lets the new one take its
                    // place.
                    if (newItem.ProjectLastModified > oldItem.ProjectLastModified
                        || newItem.LastTimeSynced > oldItem.LastTimeSynced)
                    {
                        outdatedList.Add(oldItem);
                    }
                }
            }

            //Remove every item in the filtered list.
            foreach (var item in outdatedList)
            {
                lock (ListItems)
                {
                    ListItems.Remove(item);//New find object is now active in list, Remove() does not verify tasks previously created.
                }
            }
        }
    }
}
