/*
 * A single shared model that assigns the estimate table's projects to the migration queue, sets
 * the network headers and maps user codes to xids. AutoAssignProjectsToInstance takes one of three
 * paths. If the totals file exists, it only reapplies the destinations of projects already queued.
 * On uninstall, it queues every project for archiving. Otherwise it queues projects by profile,
 * records the totals and then starts the queue. Xid lookups are cached per user code and query the
 * version 29 tables before falling back to version 28.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Core.Interface.ITables;
using Core.Sys.Windows;
using DataMigrationTool.Data;
using Shared.IoC;
using Shared.Networking.Bridge;
using Shared.Networking.Config;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ControlCenter.Data;

namespace DataMigrationTool.Model
{
    public class MainModel : Core.Sys.IModel
    {
        /// <summary>
        /// A code found in neither database is cached with xid 0, so it is never looked up again.
        /// </summary>
        private readonly Dictionary<string, long> _userCodeXidMatching;
        private MigrationTotals _totals;
        private static MainModel _instance;
          
        internal IXm8State Xm8State28 { get { return DbConnect.Xm8State28; } }

        public IXm8State Xm8State29 { get { return DbConnect.Xm8State29; } }


        public static MainModel Instance
        {
            // Created on first access; the private constructor prevents any other instance.
            get { return _instance ?? (_instance = new MainModel()); }
        }


        internal MigrationTotals Totals
        {
            get
            {
                // Created on first access from the totals file path.
                return _totals ?? (_totals = new MigrationTotals(MigFile.TotalsFilePath));
            }
        }



        private MainModel()
        {
            _userCodeXidMatching = new Dictionary<string, long>();
        }

        private bool TotalsFileAlreadyExists()
        {
            return File.Exists(MigFile.TotalsFilePath);
        }

        public void AutoAssignProjectsToInstance(List<string> profiles)
        {
            // An existing totals file skips fresh assignment, and this branch returns without
            // starting the queue.
            if (TotalsFileAlreadyExists())
            {
                var projectsInQueue = EstimateQueueModel.Instance.GetListOfItemsInEstimateQueue();
                foreach (var project in projectsInQueue) // Ensure the projects in the queue still have their proper destination
                {
                    AllEstimateTableProjectsModel.Instance.UpdateMigrationRowDestination(project.Item1, project.Item2);
                }
                return;
            }

            int migrationCount = 0;
            int uploadCount = 0;
            lock (MigLock.ProjectCollectionAccessLock)
            {
                Dictionary<string, MigrationRow> allEstimateTableProjects = AllEstimateTableProjectsModel.Instance.GetAllEstimateTableProjects();
                // On uninstall every project is queued as ArchiveUninstall and marked NoAction;
                // the return inside the lock skips both the totals and starting the queue.
                if (App.IsUninstall)
                {
                    foreach (var project in allEstimateTableProjects.Select(project => project.Value))
                    {
                        EstimateQueueModel.Instance.AddToQueue(project.Guid, MigrationDestination.ArchiveUninstall, true);
                        project.Destination = (int)MigrationDestination.NoAction;
                    }
                    return;
                }
                var projectsToArchive = new List<string>();
                foreach (var project in allEstimateTableProjects.Select(project => project.Value))
                {
                    // For listed profiles, a row already marked Migration stays Migration and any
                    // other destination becomes Upload; rows of unlisted profiles are archived.
                    if (profiles.Contains(project.ProfileCode))
                    {
                        MigrationDestination destination;
                        if (project.Destination == (int) MigrationDestination.Migration)
                        {
                            migrationCount++;
                            destination = MigrationDestination.Migration;
                        }
                        else
                        {
                            uploadCount++;
                            destination = MigrationDestination.Upload;
                        }
                        EstimateQueueModel.Instance.AddToQueue(project.Guid, destination, true);
                    }
                    else
                    {
                        project.Destination = (int)MigrationDestination.ArchiveProfile;
                        projectsToArchive.Add(project.Guid);
                    }
                }
                // Archive entries are queued after all migration and upload entries; for profiles
                // {A} with rows A(Migration), A(other) and B, the counts are 1, 1 and 1, and B is
                // queued last.
                foreach (var projectGuid in projectsToArchive)
                {
                    EstimateQueueModel.Instance.AddToQueue(projectGuid, MigrationDestination.ArchiveProfile, true);
                }
                Totals.SetTotalsValues(projectsToArchive.Count, migrationCount, uploadCount);
            }
            // Started outside the lock, and only on this first-assignment path.
            EstimateQueueModel.Instance.StartQueueIfNotAlreadyStarted();
        }

        public void UpdateCommonHeaders()
        {
            var commonHeaders = new CommonHeaders()
            {
                CultureCode = App.Culture,
                DeviceId = App.DeviceId,
                InstanceId = App.InstanceId
            };

            // The headers object is replaced on the shared network factory's configuration, so
            // later requests carry the current culture, device and instance.
            IoCContainer.Instance.Resolve<INetworkFactory>().Configuration.CommonHeaders = commonHeaders;
            
        }

        public long GetXidForUserCode(string userCode)
        {
            long xid;
            // A cache hit returns without taking the lock or touching either database.
            if (!_userCodeXidMatching.TryGetValue(userCode, out xid))
            {
                lock (MigLock.DbAccessLock)
                {
                    // The data path is switched before each table read; after a fallback it stays
                    // at version 28 until something switches it back.
                    DbConnect.SetDataPathTo29();
                    UserRecord userRecord;
                    if (Xm8State29.CoreTables.User.Get(userCode, out userRecord))
                        {
                            xid = userRecord.Xid;
                        }
                        else
                        {
                        DataMigrationTool.Model.DbConnect.SetDataPathTo28();
                        if (Xm8State28.CoreTables.User.Get(userCode, out userRecord))
                        {
                            xid = userRecord.Xid;
                            }
                        }

                    _userCodeXidMatching.Add(userCode, xid);
                }
            }

            return xid;
        }
    }
}
