using Core.Sys;
using System.Collections.Generic;
using Jalterel.Core.Project;
using Ixrerio.Busi;
using Ixrerio.Db.Windows.Tables;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Proj.Queue;
using Shared.SyncQueue.Interfaces.Estimate;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface;
using System;

namespace Ixrerio.App.FieldApp
{
    /// <summary>
    /// Class is implementing operation after estimate add/update/delete operation.
    /// </summary>
    public class EstimateExtensions : IEstimateExtensions
    {
        /// <summary>
        /// Called after new record creation.
        /// </summary>
        /// <param name="newRec">The new record.</param>
        public void OnAfterAdd(EstimateRecord newRec)
        {
            // This and the update path both queue through the helper, so add and reassignment
            // tasks are never duplicated.
            AddProjectSaveSyncItemToSyncQueue(newRec.ProjectID, newRec.Instance, newRec.User);
        }

        /// <summary>
        /// Called before update happens.
        /// </summary>
        /// <returns>Return fields to update.</returns>
        public EstimateFieldEnum OnBeforeUpdate()
        {
            // Asks for the project status so that OnAfterUpdate can compare old and new values.
            return EstimateFieldEnum.PROJECT_STATUS;
        }

        /// <summary>
        /// Called after update happens.
        /// </summary>
        public void OnAfterUpdate(EstimateFields oldFields, EstimateRecord newRec)
        {
            // Queues a save only when the status is unchanged, which includes the case where
            // oldFields or its Record is null and ProjectStatus is also null.
            if (oldFields?.Record?.ProjectStatus == newRec.ProjectStatus)
            {
                AddProjectSaveSyncItemToSyncQueue(newRec.ProjectID, newRec.Instance, newRec.User);
            }
        }

        /// <summary>
        /// Called before removing record.
        /// </summary>
        /// <returns>Flags to get data for deletion.</returns>
        public EstimateFieldEnum OnBeforeDelete()
        {
            // Asks for the project ID, which OnAfterDelete needs to remove the map record.
            return EstimateFieldEnum.PROJECT_ID;
        }

        /// <summary>
        /// Called after record was deleted.
        /// </summary>
        /// <param name="oldFields">The old fields.</param>
        public void OnAfterDelete(EstimateFields oldFields)
        {
            //deleting estimate also removes its map location
            MapTable mapTable = new MapTable(null);
            // TryDeleteRecord is used so that an estimate with no map record still deletes without
            // error.
            mapTable.TryDeleteRecord(oldFields.ProjectID);
        }

        /// <summary>
        /// Called after instance estimates were deleted.
        /// </summary>
        /// <param name="instance">Instance which estimates are being deleted.</param>
        public void OnAfterDeleteInstanceRecords(int instance)
        {

        }

        public List<EstimateSelectionItem> GetFilteredSelectionItems(EstimatePagedQueryParams queryParams, ProjFilterDoc filterDoc, TimeZoneInfo tzi, IXm8Tables xm8Tables)
        {
            // field extension
            return null;
        }

        public List<EstimateSelectionItem> GetSelectionItems(int[] instances, InstanceType? instanceType, EstimatePagedQueryParams queryParams)
        {
            // field extension
            return null;
        }

        private void AddProjectSaveSyncItemToSyncQueue(string projectGuid, int instance, string user)
        {
            // A pending ADD or REASSIGNMENT task for the project skips the save task, so a project
            // never gets both.
            if (!EstimateQueue.HasQueueTaskType(projectGuid, EstimateQueueTaskType.ADD) && !EstimateQueue.HasQueueTaskType(projectGuid, EstimateQueueTaskType.REASSIGNMENT))
            {
                EstimateQueue.EnqueueSaveProjectTask(projectGuid, instance: instance, user: user);
            }
        }
    }
}
