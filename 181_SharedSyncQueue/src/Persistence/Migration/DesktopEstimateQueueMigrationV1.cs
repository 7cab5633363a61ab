/*
 * Finds each user's V1 JSON queue files in one directory and runs EstimateQueueMigrationV1 on
 * each. For every user in the settings doc, GetFiles picks file names containing both the user's
 * xid and syncqueue.json, ignoring case; GetSyncFile parses each name into a login id and an
 * instance number, and GetUserCode looks up that instance's user records to supply the code and
 * xid the migration stamps on items.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Core.Data;
using Core.Interface.ITables;
using Shared.Data;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Persistence.Migration;
using Shared.SyncQueue.Migration.V1;
using Ixrerio.Interface.ITables;

namespace Shared.SyncQueue.Persistence.Migration
{
    public class DesktopEstimateQueueMigrationV1 : IQueueMigration<IEstimateQueueItem>
    {
        /// <summary>
        /// Matched as a substring of the lowercased path, not as an exact file name.
        /// </summary>
        private const string SyncQueueJsonFile = "syncqueue.json";
        private readonly UsersDeviceSettingsDoc _usersDeviceSettingsDoc;
        private readonly string _queuePathDir;

        public DesktopEstimateQueueMigrationV1(string filePath, UsersDeviceSettingsDoc userDeviceSettings)
        {
            // Only the directory is checked; the settings doc is used as given.
            if(string.IsNullOrEmpty(filePath))
            {
                throw new ArgumentException($"{nameof(filePath)} cannot be null or empty");
            }
            _queuePathDir = filePath;
            _usersDeviceSettingsDoc = userDeviceSettings;
        }

        public void MigrateToNextVersionIfNeeded()
        {
            var users = _usersDeviceSettingsDoc.ToList();
            foreach (var user in users)
            {
                var files = GetFiles(user.UserXid);
                foreach (var syncFile in files)
                {
                    // A default SyncFile from a short file name has a null FilePath, and
                    // File.Exists(null) is false, so that migrator does nothing.
                    var migrator = new EstimateQueueMigrationV1(syncFile.FilePath, syncFile.Instance, syncFile.UserCode, syncFile.Xid);
                    migrator.MigrateToNextVersionIfNeeded();
                }
            }
        }

        protected string GetUserCode(int instance, string fendanexId, out long xid)
        {
            UserRecord user = null;
            List<UserRecord> userRecords = GetUserRecords(GlobalXm8StateWrapper.Xm8State, instance);

            if (userRecords != null && userRecords.Count > 0)
            {
                // SingleOrDefault throws if two records of the instance share the login, ignoring
                // case; no match gives a null code and xid 0.
                user = userRecords.SingleOrDefault(record => String.Compare(fendanexId, record.UserDoc.XidLogin, StringComparison.OrdinalIgnoreCase) == 0);
            }

            xid = user?.Xid ?? 0;
            return user?.Code;
        }

        protected List<UserRecord> GetUserRecords(IXm8State xm8State, int instance)
        {
            // Instance 0 has no records to read.
            if (instance == 0)
            {
                return new List<UserRecord>();
            }

            // The global state's instance is saved before the passed state is switched and is
            // restored after the read, so the switch lasts only for GetRecs.
            int originalInstance = GlobalXm8StateWrapper.Xm8State.Instance;

            xm8State.SetInstance(instance);

            List<UserRecord> userRecords = null;
            // With no User table the list stays null; GetUserCode checks for that.
            xm8State.Xm8Tables.Core.User?.GetRecs(out userRecords);

            xm8State.SetInstance(originalInstance);

            return userRecords;
        }

        protected struct SyncFile
        {
            public string FilePath { get; set; }
            public int Instance { get; set; }
            public string UserCode { get; set; }
            public string FendanexId { get; set; }
            public long Xid { get; set; }
        };

        private IEnumerable<SyncFile> GetFiles(string xid)
        {
            if (!Directory.Exists(_queuePathDir))
            {
                return new List<SyncFile>();
            }

            // convert all path file names to lower to simplify searching for substrings
            var allFiles = Directory.GetFiles(_queuePathDir);
            xid = xid.ToLower();

            var files = allFiles.Where(
                    fileName =>
                    {
                        var fn = fileName.ToLower();
                        return fn.Contains(xid) && 
                               fn.Contains(SyncQueueJsonFile);
                    })
                .ToList();

            return files.ConvertAll(GetSyncFile);
        }

        private SyncFile GetSyncFile(string fileName)
        {
            // Example: user1_12_syncqueue.json splits into user1, 12 and syncqueue.json; the
            // instance is 12, the last two parts are dropped and user1 is the login id. In
            // a_b_12_syncqueue.json only a is used.
            var parts = (new FileInfo(fileName)).Name.Split('_').ToList();

            // the last field is the file suffix
            if (parts.Count < 3)
            {
                return default(SyncFile);
            }

            // The second to last element is the instance number
            var instance = int.Parse(parts[parts.Count - 2]);
            parts.RemoveRange(parts.Count - 2, 2);

            string user = GetUserCode(instance, parts[0], out var xid);

            return new SyncFile { FendanexId = parts[0], FilePath = fileName, Instance = instance, UserCode = user, Xid = xid};
        }
    }
}
