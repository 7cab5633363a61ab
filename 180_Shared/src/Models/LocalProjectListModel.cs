/*
 * Keeps the on-screen list of locally stored estimates in step with the global Ixrerio estimate
 * table. Construction applies the "local" filter doc and then loads sort criteria from
 * preferences, which UpdateSortPreferences writes back in the same encoding. A refresh reads
 * selection items under the static semaphore, turns them into display items that keep per-row
 * upload and map flags from existing rows, and merges them into ListItems. Deletes remove the
 * database record first, under an instance lock and the semaphore, and only on success drop the
 * row from ListItems while locking on ListItems. Syncing a duplicate reloads its EstData and
 * resets it as newly created when it is still Sent or WaitingOnAdjuster.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi.EstimateData;
using Shared.Xm8Operations;
using Shared.Interfaces;
using Shared.Util;
using Shared.IoC;
using Shared.Res;
using Shared.Managers;
using System.Threading;
using Shared.Extensions;
using Shared.SyncQueue.Interfaces.Shared;
using Shared.SyncQueue.Interfaces.Estimate;
using static Shared.Data.ProjectsInProgress;

namespace Shared.Models
{
    /// <summary>
    /// List model for locally stored estimates; sort choices are read from and written back to
    /// preferences, and database access goes through the shared Ixrerio state under a static semaphore.
    /// </summary>
    public class LocalProjectListModel : BaseProjectListModel
    {
        /// <summary>
        /// Shared by every instance and by the static members, so it serialises all access to the
        /// global Ixrerio state. Each Wait must be paired with a Release or every later caller blocks.
        /// </summary>
        public static readonly SemaphoreSlim Xm8StateSemaphore = new SemaphoreSlim(1, 1);


        /// <summary>
        /// These three locks are per instance, so two LocalProjectListModel objects do not exclude
        /// each other; only Xm8StateSemaphore is shared across instances.
        /// </summary>
        private object _lockDelLocalAssignment = new object();
        private object _lockDelObjRemoveLocalOnly = new object(); 
        private object _lockSyncEstimate = new object();

        /// <summary>
        /// Passing null makes the other constructor fall back to the global Ixrerio state.
        /// </summary>
        public LocalProjectListModel() : this(null) { /* overloaded constructor */ }

        /// <summary>
        /// Xm8State only supplies the filter doc here; the table that gets filtered and refreshed
        /// is always the one on the global wrapper. ApplyFilter runs before SortCriteria is
        /// assigned.
        /// </summary>
        public LocalProjectListModel(IXm8State xm8State)
        {
            // With no state passed in, the global Ixrerio state is used, so the parameterless
            // constructor always binds to the shared instance.
            Xm8State = xm8State ?? Data.GlobalXm8StateWrapper.Xm8State;
            ApplyFilter();
            
            SortCriteria = new ProjectSortCriteria();
            ProjectSortCriteria sortCrit = SortCriteria as ProjectSortCriteria;
            // The boolean preference maps true to Ascending and false to Descending.
            sortCrit.Direction = (_preferences.LocalProjectListSortOrderIsAscending)
                ? SortDirection.Ascending : SortDirection.Descending;
            // Field, view and grouping are kept as integers and cast back to the enums;
            // UpdateSortPreferences stores them with the reverse casts.
            sortCrit.ProjectFieldToSortOn = (EstimateOrderByEnum)_preferences.LocalProjectListOrderBy;
            sortCrit.View = (SortView)_preferences.LocalProjectListDisplayProjectBy;
            sortCrit.GroupingIsOn = _preferences.LocalProjectListGroupingIsOn;
        }

        /// <summary>
        /// Writes the current criteria to preferences so the next constructor restores them. If
        /// SortCriteria is not a ProjectSortCriteria, nothing is written.
        /// </summary>
        public void UpdateSortPreferences()
        {
            ProjectSortCriteria sortCriteria = SortCriteria as ProjectSortCriteria;
            if (sortCriteria != null)
            {
                _preferences.LocalProjectListSortOrderIsAscending = sortCriteria.Direction == SortDirection.Ascending;
                _preferences.LocalProjectListOrderBy = ((int)sortCriteria.ProjectFieldToSortOn);
                _preferences.LocalProjectListDisplayProjectBy = ((int)sortCriteria.View);
                _preferences.LocalProjectListGroupingIsOn = sortCriteria.GroupingIsOn;
            }
        }

        /// <summary>
        /// Works on a snapshot of the queue. If any queued item for this guid has a CheckIn,
        /// DeleteProject or DeleteLocalAssignment task, the item is removed, stripped of those
        /// three task types and enqueued again. For example, an item with CheckIn plus one other
        /// task comes back with only the other task. The item is re-enqueued even when no tasks
        /// remain.
        /// </summary>
        public async Task RemoveAnyExistingCheckInTaskWhenOpeningEstimate(string projectGuid)
        {                        
            var queueManager = IoCContainer.Instance.Resolve<IQueueManager<IEstimateQueueItem>>();
            var projectItems = queueManager.QueuedItemsSnapshot.Where(item => item.Identifier == projectGuid);
            // The Any call enumerates the lazy Where over the snapshot, so the check uses the
            // snapshot as it was at this point.
            if (projectItems.SelectMany(item => item.Tasks).Any(task => task.Type == EstimateQueueTaskType.CheckIn 
                                                     || task.Type == EstimateQueueTaskType.DeleteProject 
                                                     || task.Type == EstimateQueueTaskType.DeleteLocalAssignment))
            {
                // A null result from Remove means nothing was taken off the queue, so nothing is
                // re-enqueued.
                var checkInItem = await queueManager.Remove(projectGuid);
                if (checkInItem != null)
                {
                    checkInItem.Tasks = checkInItem.Tasks.Where(task => task.Type != EstimateQueueTaskType.CheckIn)
                            .Where(task => task.Type != EstimateQueueTaskType.DeleteProject)
                            .Where(task => task.Type != EstimateQueueTaskType.DeleteLocalAssignment);
                    queueManager.Enqueue(checkInItem);
                }                
            }
        }
        
        public void ApplyFilter()
        {
            ApplyFilter(Xm8State.GetFilterDoc("local"));
        }

        public void ApplyFilter(ProjFilterDoc doc)
        {
            // The semaphore is held only while the table reference is read. Setting the doc,
            // activating the filter and refreshing all run after Release.
            Xm8StateSemaphore.Wait();
            IEstimate estimateTable = Data.GlobalXm8StateWrapper.Xm8State.Xm8Tables.Estimate;
            Xm8StateSemaphore.Release();

            estimateTable.FilterDoc = doc;

            ActivateFilterAndRefresh(estimateTable);
        }

        /// <summary>
        /// Finds the row by estimate and profile code. When the row exists, the method records the
        /// rejection message and starts the server delete. When the server task yields null, a
        /// continuation removes the estimate from the database and the list. When the row is
        /// missing, it logs a warning and raises an update notification that carries the error
        /// text.
        /// </summary>
        public bool DeleteLocalAssignment(string estimateCode, string profileCode, string rejectionMessage)
        {
            bool result = false;

            int index = GetIndexOfProject(estimateCode, profileCode);

            if (-1 != index)
            {
                // lock delete because all other operations could possibly sync the project we are trying to delete
                lock (_lockDelLocalAssignment)
                {
                    EstimateProjectListDisplayItem projectToDelete = (EstimateProjectListDisplayItem)GetProjectAtIndex(index);

                    projectToDelete.RejectionExplanation = rejectionMessage;
                    // The continuation runs after the lock is released, so the lock covers only
                    // fetching the row and starting the call. For that reason
                    // DeleteProjectFromDBAndList looks the row up again by its codes.
                    ConnectToDeleteProject(projectToDelete, true).ContinueWith(task =>
                    {
                        if (task.Result == null)
                        {
                            DeleteProjectFromDBAndList(projectToDelete.EstimateItem);
                        }
                    });
                }
            }
            else
            {
                IoCContainer.Instance.Resolve<Shared.Logging.IMobileLogger>().Log(
                    Shared.Logging.MessageLevel.Warning,
                        Shared.Logging.MessageSensitivity.Sensitive,
                            "Attempted to delete a project (" + estimateCode + ") not in the " + GetType().Name + ".");

                OnUpdateNotification(new UpdateEventArgs(false, profileCode, estimateCode, true, RS.ERROR_UNABLE_TO_DELETE_ITEM(estimateCode)));
            }
            return result;
        }

        public void LatestUpdateNotification(UpdateEventArgs args)
        {               
            OnUpdateNotification(args);
        }

        /// <summary>
        /// Returns false only when the estimate data cannot be loaded, and logs the reason. When
        /// the data loads it returns true, even if HandleSaveDuplicate skips the save or the save
        /// fails, since that failure is only logged.
        /// </summary>
        public bool SyncProjectToCloud(EstimateProjectListDisplayItem displayItem)
        {
            lock (_lockSyncEstimate)
            {
                string projectCode = displayItem.ProjectCode;
                string profileCode = displayItem.ProfileCode;

                string reason;
                var estData = GetEstDataForProject(projectCode, profileCode, out reason);

                if (estData == null)
                {
                    IoCContainer.Instance.Resolve<Shared.Logging.IMobileLogger>().Log(
                        Shared.Logging.MessageLevel.Error,
                            Shared.Logging.MessageSensitivity.None,
                                "Unable to get estdata for a project. Reason: " + reason);
                    return false;
                }

                HandleSaveDuplicate(estData);
                return true;
            }
        }

        /// <summary>
        /// Always builds fresh display items. When a row with the same project and profile codes
        /// already exists, its LastUploadFailed, CurrentUploadFailed and IsMapToggleOn values are
        /// copied so a refresh does not reset them. An empty input gives an empty list; a null
        /// input makes the foreach throw.
        /// </summary>
        public List<ListDisplayItem> ConvertListOfEstimateSelectionItems(List<EstimateSelectionItem> estimateSelectionItems)
        {
            List<ListDisplayItem> itemList = new List<ListDisplayItem>();
            foreach (EstimateSelectionItem item in estimateSelectionItems)
            {
                EstimateProjectListDisplayItem listItem = new EstimateProjectListDisplayItem(new ProjectListItem(item));
                var current = GetProjectForCode(listItem.ProjectCode, listItem.ProfileCode) as EstimateProjectListDisplayItem;
                if (current != null)
                {
                    listItem.LastUploadFailed = current.LastUploadFailed;
                    listItem.CurrentUploadFailed = current.CurrentUploadFailed;
                    listItem.IsMapToggleOn = current.IsMapToggleOn;
                }

                itemList.Add(listItem);
            }
            return itemList;
        }

        /// <summary>
        /// Rebuilds the whole filtered set and merges it. RefreshListItem instead overwrites only
        /// the items that match one profile and project code.
        /// </summary>
        public void RefreshList()
        {
            List <EstimateSelectionItem> items = FilteredEstimateSelectionItems;
            MergeInNewListItems(ConvertListOfEstimateSelectionItems(items));
        }

        /// <summary>
        /// Returns the currently filtered EstimateSelectionItems.
        /// </summary>
        public static List<EstimateSelectionItem> FilteredEstimateSelectionItems
        {
            get
            {
                // A null result from the table becomes an empty list, so callers never get null.
                Xm8StateSemaphore.Wait();
                var list = Data.GlobalXm8StateWrapper.Xm8State.Xm8Tables.Estimate.GetFilteredSelectionItems();
                Xm8StateSemaphore.Release();
                return (list ?? new List<EstimateSelectionItem>());
            }
        }

        public void RefreshListItem(string profileCode, string projectCode)
        {
            Xm8StateSemaphore.Wait();
            var items = Data.GlobalXm8StateWrapper.Xm8State.Xm8Tables.Estimate.GetSelectionItems(profileCode, projectCode);
            Xm8StateSemaphore.Release();

            OverWriteListItems(ConvertListOfEstimateSelectionItems(items));
        }

        /// <summary>
        /// Returns all of the EstimateSelectionItems regardless of the current filter.
        /// </summary>
        public static List<EstimateSelectionItem> UnfilteredEstimateSelectionItems
        {
            get
            {
                return Data.GlobalXm8StateWrapper.Xm8State.Xm8Tables.Estimate.GetUnfilteredSelectionItems(null);
            }
        }

        public static EstimateProjectListDisplayItem CreateListDisplayItemFromDatabase(string projectCode, string profileCode)
        {
            Xm8EstimateOperations estOp = new Xm8EstimateOperations(Data.GlobalXm8StateWrapper.Xm8State);
            return new EstimateProjectListDisplayItem(new ProjectListItem(estOp.GetEstimateRecord(profileCode, projectCode)));
        }

        /// <summary>
        /// Decides whether a local project should be synced, returning false in any of these cases.
        /// The project has no guid. The project is the one currently in use, whose key is
        /// "profile|project", for example profile P1 and project E7 give "P1|E7". It has never
        /// synced and has no mobile create-roof request. Its status is Sent. Any action on it is in
        /// progress for the local list. In every other case it returns true.
        /// </summary>
        public static bool ShouldSyncProject(ProjectListItem item)
        {
            if (String.IsNullOrEmpty(item.ProjectGuid))
            {
                return false;
            }

            string currentInUse = item.ProfileCode + "|"  + item.ProjectCode;

            if (FactoryManager.PreferenceFactory.Create().ProjectCurrentInUse == currentInUse)
            {
                return false;
            }

            if ((item.LastTimeSynced.IsEmpty && !item.MobileCreateRoofRequest) || item.Status == Jalterel.Core.Project.ProjectStatus.Sent)
            {
                return false;
            }

            if (Data.ProjectsInProgress.IsInProgress(Data.SelectedListTypeIndex.LocalList, item.ProfileCode, item.ProjectCode, ProjectActionTypeEnum.Any))
            {
                return false;
            }

            return true;
        }

        public override int Add(ProjectListDisplayItem projectItem)
        {
            return base.Add(projectItem);
        }

        /// <summary>
        /// The cast means passing any ListDisplayItem that is not a ProjectListDisplayItem throws
        /// InvalidCastException.
        /// </summary>
        public override int Add(ListDisplayItem item)
        {
            return Add((ProjectListDisplayItem)item);
        }

        public override bool Delete(ProjectListDisplayItem projectItem)
        {
            return Delete(GetIndexForProject(projectItem, false));
        }

        /// <summary>
        /// A negative index returns false without touching the database. The database record is
        /// deleted first, and the row leaves ListItems only when that succeeds.
        /// </summary>
        public override bool Delete(int index)
        {
            if (index < 0)
            {
                return false;
            }

            bool ret = DeleteItemFromDB(index);
            if (ret)
            {
                lock (ListItems)
                {
                    // While searching, the incoming index refers to the search results. The row is
                    // fetched at that index and its index is looked up again with the true flag
                    // before ListItems.RemoveAt uses it.
                    if (IsSearching)
                    {
                        // getting the function when search delete
                        ProjectListDisplayItem searchResultDeleted = GetProjectAtIndex(index);
                        index = GetIndexForProject(searchResultDeleted, true);
                    }

                    ListItems.RemoveAt(index);
                }
            }

            return ret;
        }

        /// <summary>
        /// Casts to EstimateProjectListDisplayItem, so other display item types throw
        /// InvalidCastException.
        /// </summary>
        public bool DeleteItemFromDB(ProjectListDisplayItem item)
        {
            EstimateProjectListDisplayItem eItem = (EstimateProjectListDisplayItem)item;
            
            return DeleteFromDB(eItem.EstimateItem);
        }

        /// <summary>
        /// Deletes an item from the list, but does not delete it from the database.  This is used for syncing changes from the cloud
        /// </summary>
        public bool DeleteItemFromListItems(ListDisplayItem displayItem)
        {
            lock (ListItems)
            {
                // List.Remove returns false when the item is not present.
                return ListItems.Remove(displayItem);
            }
        }

        /// <summary>
        /// Marks for removal each old row that is missing from the new list, matched by Equals. It
        /// also marks each old row whose new counterpart has a later ProjectLastModified or
        /// LastTimeSynced. For example, old LastTimeSynced 10 and new 15 drops the old row so the
        /// fresher one can take its place.
        /// </summary>
        protected override void RemoveItemsNotInNewList(List<ListDisplayItem> newItems)
        {
            // clean old list and update
            List<ListDisplayItem> itemsToDelete = new List<ListDisplayItem>();

            foreach (ListDisplayItem item in ListItems)
            {
                if (!newItems.Contains(item))
                {
                    itemsToDelete.Add(item);
                }
                else
                {
                    int index = newItems.IndexOf(item);
                    EstimateProjectListDisplayItem newItem = newItems[index] as EstimateProjectListDisplayItem;
                    EstimateProjectListDisplayItem oldItem = item as EstimateProjectListDisplayItem;
                    // lets compare info and status updates. If different we need to delete and re-add again with new information
                    if (newItem.ProjectLastModified > oldItem.ProjectLastModified ||
                        newItem.LastTimeSynced > oldItem.LastTimeSynced)
                    {
                        itemsToDelete.Add(oldItem);
                    }
                }                
            }

            // Removal is done in a second pass, because removing from ListItems inside the foreach
            // over it would throw InvalidOperationException.
            foreach (ListDisplayItem item in itemsToDelete)
            {
                lock (ListItems)
                {
                    ListItems.Remove(item);
                }
            }
        }

        public bool DeleteItemFromDB(int index)
        {
            EstimateProjectListDisplayItem projToDelete = (EstimateProjectListDisplayItem)GetProjectAtIndex(index);

            return DeleteFromDB(projToDelete.EstimateItem);
        }

        /// <summary>
        /// Deletes only when the project still exists. A missing project returns false, so a second
        /// delete of the same estimate is a no-op that reports failure. The instance lock orders
        /// deletes within this model, and the semaphore guards the shared Ixrerio state.
        /// </summary>
        private bool DeleteFromDB(ProjectListItem item)
        {
            // lock to prevent itself from deleting the same project and also sync the project at group time
            lock (_lockDelObjRemoveLocalOnly)
            {
                string estCode = item.ProjectCode;

                //log to make sure estimate is deleted
                Shared.Logging.IMobileLogger log = IoCContainer.Instance.Resolve<Shared.Logging.IMobileLogger>();
                string name = String.Format("Estimate name to be deleted {0}", estCode);
                log.Log(Shared.Logging.MessageLevel.Info, Shared.Logging.MessageSensitivity.Sensitive, name);

                Xm8StateSemaphore.Wait();
                bool success = false;
                Xm8EstimateOperations estOp = new Xm8EstimateOperations(Data.GlobalXm8StateWrapper.Xm8State);
                if (estOp.ProjectExists(item.ProfileCode, estCode))
                {
                    success = estOp.DeleteEstimateFromDB(item.ProfileCode, estCode);
                }
                Xm8StateSemaphore.Release();
                return success;
            }
        }

        /// <summary>
        /// The semaphore covers only creating EstData and reading the table reference; SelectDoc
        /// runs after Release. On failure the method returns null and the reason comes from
        /// SelectDoc.
        /// </summary>
        private EstData GetEstDataForProject(string projectCode, string profileCode, out string reason)
        {
            Xm8StateSemaphore.Wait();
            var estData = new EstData(Data.GlobalXm8StateWrapper.Xm8State);
            IEstimate estimate = Data.GlobalXm8StateWrapper.Xm8State.Xm8Tables.Estimate;
            Xm8StateSemaphore.Release();

            bool result = estimate.SelectDoc(profileCode, projectCode, estData.EstimateDoc, true, out reason);
            if (result)
            {
                return estData;
            }
            else
            {
                return null;
            }
        }

        private void ActivateFilterAndRefresh(IEstimate estimate)
        {
            // The filter is activated before RefreshList, so the filtered selection items reflect
            // the doc that was just assigned.
            estimate.ActivateFilterIfNecessary();
            RefreshList();
        }
        
        /// <summary>
        /// A null EstData returns false without touching the database.
        /// </summary>
        private bool SaveEstimate(EstData estData)
        {
            if (estData != null)
            {
                // create an estimate op
                Xm8EstimateOperations estOp = new Xm8EstimateOperations(Data.GlobalXm8StateWrapper.Xm8State);
                return estOp.SaveEstimate(estData);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Acts only when the loaded estimate is Sent or WaitingOnAdjuster. It stamps the modified
        /// time with the current time, resets the status as newly created, and saves. Any other
        /// status leaves the estimate unchanged and unsaved.
        /// </summary>
        private void HandleSaveDuplicate(EstData estData)
        {
            ProjInfoDoc projInfo = estData.EstimateDoc.Info;

            // ensure still in sent state
            if (projInfo.Status == Jalterel.Core.Project.ProjectStatus.Sent ||
                projInfo.Status == Jalterel.Core.Project.ProjectStatus.WaitingOnAdjuster)
            {
                // status confirmed. lets save the known information to the duplicate
                projInfo.DateTimeLastModified = new Core.Sys.XWDateTime(true); //true = sets to now

                // The estimate has been set to not independent on the server.  Since this duplicate is now independent
                // we need to treat it as an Independent so it will be uploaded to the server when we sync back up.
                ProjectStatusModel.ResetEstimateStatusAsNewlyCreated(estData, _preferences.ExternalFilesDir);

                // save changes into db and reload filter
                if (!SaveEstimate(estData))
                {
                    IoCContainer.Instance.Resolve<Shared.Logging.IMobileLogger>().Log(
                        Shared.Logging.MessageLevel.Error,
                            Shared.Logging.MessageSensitivity.None,
                                "Unable to save estimate.");
                    return;
                }
            }
        }

        /// <summary>
        /// The row is looked up again by its codes, because the index was captured before an
        /// asynchronous delete and the list may have changed meanwhile.
        /// </summary>
        private bool DeleteProjectFromDBAndList(ProjectListItem item)
        {
            bool ret = DeleteFromDB(item);
            if (ret)
            {
                lock (ListItems)
                {
                    // If the row has already left the list, the database delete still stands and
                    // true is returned.
                    var displayItem = ListItems.FirstOrDefault(listItem => listItem.AreProjectsEqual(item.ProjectCode, item.ProfileCode));
                    if (displayItem != null)
                    {
                        ListItems.Remove(displayItem);
                    }
                }
            }

            return ret;
        }
    }
}
