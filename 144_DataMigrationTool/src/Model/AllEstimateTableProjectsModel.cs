/*
 * Loads every estimate project from the 28 data store once, puts recently modified in-progress
 * projects first, and keeps the rows in a singleton dictionary keyed by project GUID. Each row
 * gets a default destination, Migration or Upload, based on network mode, owner, status and age.
 * Callers then read, retarget or remove rows by GUID. Every dictionary access takes
 * MigLock.ProjectCollectionAccessLock, and the database read takes MigLock.DbAccessLock inside it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Sys;
using DataMigrationTool.Data;
using Jalterel.Core.Project;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ControlCenter.Data;
using Ixrerio.Busi;

namespace DataMigrationTool.Model
{
    public class AllEstimateTableProjectsModel
    {
        #region Public

        /// <summary>
        /// After the first call this returns the cached dictionary; only the first call builds it.
        /// Dictionary.Add throws if two rows share a Guid.
        /// </summary>
        public Dictionary<string, MigrationRow> GetAllEstimateTableProjects()
        {
            lock (MigLock.ProjectCollectionAccessLock)
            {
                if (_projects != null) 
                    return _projects;

                _projects = new Dictionary<string, MigrationRow>();

                foreach (var migrationRow in BuildMigrationRowsFromEstimateTable())
                {
                    _projects.Add(migrationRow.Guid, migrationRow);
                }

                return _projects;
            }
        }

        public void UpdateMigrationRowDestination(string guid, MigrationDestination newDestination)
        {
            lock (MigLock.ProjectCollectionAccessLock)
            {
                // An unknown GUID is ignored. The enum is stored on the row as its int value.
                if (!_projects.ContainsKey(guid)) return;

                var project = _projects[guid];
                project.Destination = (int) newDestination;
            }
        }

        public MigrationRow GetMigrationRow(string guid)
        {
            lock (MigLock.ProjectCollectionAccessLock)
            {
                MigrationRow project;
                // Returns null when the GUID is not present.
                return _projects.TryGetValue(guid, out project) ? project : null;
            }
        }

        public void RemoveProject(string guid)
        {
            lock (MigLock.ProjectCollectionAccessLock)
            {
                if (!_projects.ContainsKey(guid)) return;

                _projects.Remove(guid);
            }
        }
        #endregion

        #region Singleton

        /// <summary>
        /// Field initializers, including _recentThreshhold, run before this body, so the threshold
        /// is already set when the rows are classified.
        /// </summary>
        private AllEstimateTableProjectsModel()
        {
            _projects = GetAllEstimateTableProjects();
        }

        // ReSharper disable once InconsistentlySynchronizedField
        public static AllEstimateTableProjectsModel Instance => _instance ?? (_instance = new AllEstimateTableProjectsModel());

        #endregion

        #region Implementation

        private IXm8State Xm8State28 => DbConnect.Xm8State28;

        /// <summary>
        /// Set once when the instance is created, as the current time minus 90 days. Recency is
        /// judged against the moment the singleton was built.
        /// </summary>
        private readonly XWDateTime _recentThreshhold = new XWDateTime(true)
            .Subtract(new TimeSpan(NumberOfDaysConsideredRecent, 0, 0, 0));
        
        private Dictionary<string, MigrationRow> _projects;
        private static AllEstimateTableProjectsModel _instance;

        // define recent as 90 days
        private const int NumberOfDaysConsideredRecent = 90;

        /// <summary>
        /// Reads every estimate row, newest modification first. When called from
        /// GetAllEstimateTableProjects, DbAccessLock is taken while ProjectCollectionAccessLock is
        /// held. A null result gives an empty list.
        /// </summary>
        private List<MigrationRow> BuildMigrationRowsFromEstimateTable()
        {
            EstimatePagedQueryParams queryParams = new EstimatePagedQueryParams()
            {
                MaxRows = int.MaxValue,
                OrderBy = EstimateOrderByEnum.Modified,
                Descending = true,
            };

            List<EstimateSelectionItem> estimateTableItems;
            lock (MigLock.DbAccessLock)
            {
                // The data path must point at the 28 store before the Estimate table is queried.
                DbConnect.SetDataPathTo28();
                estimateTableItems = DbConnect.Xm8State28.Xm8Tables.Estimate.GetUnfilteredSelectionItems(queryParams);
            }

            if(estimateTableItems == null) return new List<MigrationRow>();

            estimateTableItems = MoveAllRecentInProgressItemsToTheTop(estimateTableItems);

            var coreTables = Xm8State28.CoreTables;

            return estimateTableItems
                .Select((item) => CreateMigrationRowFromEstimateSelectionItem(coreTables, item))
                .ToList();
        }

        /// <summary>
        /// Relies on the input being sorted by Modified descending, because the scan stops at the
        /// first item that is not newer than the threshold. For example, A (5 days, InProgress), B
        /// (10 days, other status), C (20 days, InProgress) and D (100 days, InProgress) come out
        /// as A, C, B, D. The input list is changed by the removals.
        /// </summary>
        private List<EstimateSelectionItem> MoveAllRecentInProgressItemsToTheTop(List<EstimateSelectionItem> items)
        {
            var recentItemsInProgressList = new List<EstimateSelectionItem>();

            foreach (var item in items)
            {
                if (!(item.Modified > _recentThreshhold)) break;

                if (item.ProjectStatus == Ixrerio.Data.ProjDoc.ProjectStatus.InProgress)
                {
                    recentItemsInProgressList.Add(item);
                }
            }

            foreach (var item in recentItemsInProgressList)
            {
                items.Remove(item);
            }

            recentItemsInProgressList.AddRange(items);

            return recentItemsInProgressList;
        }

        private MigrationRow CreateMigrationRowFromEstimateSelectionItem(Core.Interface.ITables.ICoreTables coreTables, EstimateSelectionItem item)
        {
            var profileName = Ixrerio.Busi.ProfileUtils.GetProfileName(item.Profile, coreTables);

            // Migration is chosen only when not in network mode, the current user owns the
            // project, it is in progress and it was modified within 90 days. For example, a
            // colleague's recent in-progress project gets Upload.
            var destination = !App.IsNetwork && item.User == App.UserCode &&
                              item.ProjectStatus == Ixrerio.Data.ProjDoc.ProjectStatus.InProgress &&
                              item.Modified > _recentThreshhold
                ? MigrationDestination.Migration
                : MigrationDestination.Upload;

            return new MigrationRow
                (
                    item.ProjectID,
                    item.Description,
                    item.Name,
                    item.Extra,
                    item.Profile,
                    profileName,
                    item.User)
                {
                    Status = item.ProjectStatus,
                    Destination = (int) destination
                };
        }
        
        #endregion
    }
}
