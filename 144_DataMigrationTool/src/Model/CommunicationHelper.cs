/*
 * Publishes notification records into the notifications table of Xm8State29 to announce that a
 * profile was migrated or that the whole migration finished. Both public methods return at once
 * when App.IsUninstall is set. SyncProfile also publishes each profile string at most once per
 * process, using the static SyncedProfiles list. Every record comes from GetNotificationRecord,
 * and PublishMessageToDb writes it under MigLock.DbAccessLock after switching the data path to 29.
 */
using System.Collections.Generic;
using Core.Data;
using Core.Interface.ITables;
using DataMigrationTool.Data;
using Newtonsoft.Json;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Log = Core.Data.Log;

namespace DataMigrationTool.Model
{
    public static class CommunicationHelper
    {
        #region Private Members
        /// <summary>
        /// Profiles already announced. The list only grows and lives as long as the process, so a
        /// profile is announced once per run.
        /// </summary>
        private static readonly List<string> SyncedProfiles;

        #region 28 Assets
        private static IXm8State Xm8State => MainModel.Instance.Xm8State29;
        #endregion


        #endregion
        static CommunicationHelper()
        {
            SyncedProfiles = new List<string>();
        }

        #region Public Methods
        public static void SyncProfile(string profile)
        {
            if (App.IsUninstall) return;
            // List.Contains uses default string equality, so it is case-sensitive: "ABC" and "abc"
            // count as two profiles and both get published.
            if (SyncedProfiles.Contains(profile)) return;

            // The profile is recorded before publishing, so if PublishMessageToDb throws, later
            // calls for the same profile still return early and nothing is retried.
            SyncedProfiles.Add(profile);
            Log.WriteLog(LogLevel.Message, $"notification published to sync {profile}");
            PublishMessageToDb(ProjectMigratedLocally(profile));
        }

        public static void MigrationHasCompleted()
        {
            if(App.IsUninstall) return;
            
            Log.WriteLog(LogLevel.Message, "notification published that migration is finished");
            PublishMessageToDb(MigrationCompleted());
        }
        #endregion
        #region Private Methods

        private static void PublishMessageToDb(NotificationRecord record)
        {
            // The path switch and the insert share one lock, so other code that takes DbAccessLock
            // cannot change the data path between the two steps.
            lock (MigLock.DbAccessLock)
            {
                DbConnect.SetDataPathTo29();
                Xm8State.CoreTables.Notifications.Add(record);
            }
        }

        private static NotificationRecord ProjectMigratedLocally(string profile)
        {
            return GetNotificationRecord(profile, "Project Migrated Locally");
        }

        private static NotificationRecord MigrationCompleted()
        {
            // The resource strings fill the summary and subject parameters in that order, so
            // DATA_MIGRATION_IS_COMPLETE becomes the summary and JALTEREL_DATA_MIGRATION the
            // title.
            return GetNotificationRecord(RS.DATA_MIGRATION_IS_COMPLETE, RS.JALTEREL_DATA_MIGRATION);
        }

        private static NotificationRecord GetNotificationRecord(string summary, string subject)
        {
            // The subject is used twice: as Title inside the JSON body and as Subject on the
            // record.
            var body = JsonConvert.SerializeObject(new Ixrerio.Data.NetworkingModels.FendanexMessage
            {
                Title = subject,
                From = "Data Migration Tool",
                Summary = summary
            });

            // Each call creates a fresh GUID for ID, so two calls never share an ID. Created and
            // Sent are both stamped when the record is built, and Xid comes from App.UserCode.
            var record = new NotificationRecord
            {
                Instance = Xm8State.Instance,
                Body = body,
                Created = new Core.Sys.XWDateTime(true),
                From = "Data Migration Tool",
                Local = true,
                Status = 0,
                Type = 2004,
                Xid = MainModel.Instance.GetXidForUserCode(App.UserCode),
                Subject = subject,
                ID = System.Guid.NewGuid().ToString(),
                Sent = new Core.Sys.XWDateTime(true)
            };

            return record;
        }

        #endregion
    }
}
