/*
 * Persists queued estimate tasks in one SQLite table so they can be rebuilt into queue items
 * later. The constructor creates the database file if needed and opens one connection, which every
 * method shares until Dispose closes it. CreateTableIfNotExist makes the table and stamps the
 * schema version, and must run before Insert writes a row per task or Delete removes one. Load
 * reads the rows for the current user and groups them by owner (instance and user code) and then
 * by project. For each owner it switches a state to that owner and rebuilds one queue item per
 * project through the task builder. Booleans are stored as bool.ToString text and read back with
 * ParseBool.
 */
using Core.Data;
using Shared.IoC;
using Shared.SyncQueue.Estimate.QueueTasks;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Shared;
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;
using System.IO;
using System.Linq;
using Ixrerio.Interface.ITables;
using Xm8Operations;
using Shared.Xm8Operations;

namespace Shared.SyncQueue.Estimate
{
    /// <summary>
    /// Serves both as the saver that Insert and Delete call for single tasks and as the loader that
    /// turns stored rows back into queue items. It owns the SQLite connection and is IDisposable so
    /// that the connection gets closed.
    /// </summary>
    public class EstimateQueuePersistor : IQueueSaver<IEstimateQueueTaskData>, IDisposable, IQueueLoader<IEstimateQueueItem>
    {
        public const int DB_VERSION = 4;

        private string _filePath;

        /// <summary>
        /// Opened in the constructor and set to null by Dispose. Load checks for null, but the
        /// other methods use it directly, so they must run before Dispose.
        /// </summary>
        private SqliteConnection _db;

        public EstimateQueuePersistor(string filePath)
        {
            _filePath = filePath;

            // CreateFile is only called for a missing file, so an existing database and its rows
            // are reused as they are.
            if(!File.Exists(_filePath))
            {
                SqliteConnection.CreateFile(_filePath);
            }

            _db = new SqliteConnection("Data Source=" + _filePath);
            _db.Open();
        }

        /// <summary>
        /// Must run before Insert or Delete, which assume the table exists; Load checks for the
        /// table itself instead. The primary key leaves out InstanceId, UserCode and
        /// AttachmentType. So one user xid cannot hold the same project, type and attachment guid
        /// twice, even under different instances.
        /// </summary>
        public void CreateTableIfNotExist()
        {
            // Create it if it's not there!
            using (var command = _db.CreateCommand())
            {
                command.CommandText = "CREATE TABLE IF NOT EXISTS EstimateQueue " +
                    "(InstanceId INTEGER, " +
                    "UserCode VARCHAR(64), " +
                    "UserXid INTEGER, " +
                    "ProjectGuid VARCHAR(64), " +
                    "Type INTEGER, " +
                    "ProfileCode VARCHAR(16), " +
                    "ProjectCode VARCHAR(64), " +
                    "AttachmentGuid VARCHAR(64), " +
                    "AttachmentType INTEGER, " +
                    "RetainProjectStatus BOOLEAN, " +
                    "BypassWifiOnly BOOLEAN, " +
                    "PRIMARY KEY (ProjectGuid, Type, AttachmentGuid, UserXid) )";
                command.ExecuteNonQuery();
            }

            // Record the schema version
            using (var command = _db.CreateCommand())
            {
                // Runs on every call, so the version is set to DB_VERSION even when the table
                // already existed. CREATE TABLE IF NOT EXISTS leaves an existing table's columns
                // unchanged.
                command.CommandText = string.Format("PRAGMA user_version = \"{0}\"", DB_VERSION);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Looks the table up in sqlite_master, and any returned row means it exists. Because Load
        /// calls this first, a fresh database file makes Load return false instead of failing on a
        /// missing table.
        /// </summary>
        private bool CheckIfTableExists()
        {
            using (var command = _db.CreateCommand())
            {
                command.CommandText = "SELECT name " +
                                        "FROM sqlite_master " +
                                        "WHERE type = 'table' AND name = 'EstimateQueue' ";

                using (var reader = command.ExecuteReader())
                {
                    if (!reader.HasRows)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// One owner of queued work: a user xid together with the instance and user code the work
        /// was queued under. Load switches the state to each owner before rebuilding that owner's
        /// tasks.
        /// </summary>
        private struct TaskOwner : IQueueTaskOwner
        {
            public int InstanceId { get; set; }
            public string UserCode { get; set; }
            public long UserXid { get; set; }
        }

        /// <summary>
        /// Returns one TaskOwner per distinct InstanceId and UserCode pair found for the xid. For
        /// example, rows under instances 1 and 2 with the same user code give two owners. An xid
        /// with no rows gives an empty list.
        /// </summary>
        private List<TaskOwner> GetDistinctOwnerInfoForUserXid(long xid)
        {
            var owners = new List<TaskOwner>();
            using (var command = _db.CreateCommand())
            {
                command.CommandText = "SELECT DISTINCT InstanceId, UserCode FROM EstimateQueue " +
                                        string.Format("WHERE UserXid=\"{0}\"", xid);

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        owners.Add(new TaskOwner()
                        {
                            InstanceId = reader.GetInt32(0),
                            UserCode = reader.GetString(1),
                            UserXid = xid
                        });
                    }
                }
            }

            return owners;
        }

        /// <summary>
        /// Lists each project that has at least one row for this exact owner, once, however many
        /// tasks it has. A null user code is matched as the empty string, which is the same value
        /// Insert stores for a null code.
        /// </summary>
        private List<string> GetDistinctEstimateGUIDSForUser(long xid, int instanceId, string userCode)
        {
            var guids = new List<string>();
            using (var command = _db.CreateCommand())
            {
                command.CommandText = "SELECT DISTINCT ProjectGuid FROM EstimateQueue " +
                                        "WHERE UserXid=@userXid AND InstanceId=@instanceId AND UserCode=@userCode";
                command.Parameters.AddWithValue("@userXid", xid);
                command.Parameters.AddWithValue("@instanceId", instanceId);
                command.Parameters.AddWithValue("@userCode", userCode ?? string.Empty);

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        guids.Add(reader.GetString(0));
                    }
                }
            }

            return guids;
        }

        /// <summary>
        /// Resolves a single builder and reuses it for every project. ProjectGUID is set again from
        /// each row, and once a project's rows are read the builder's output becomes one queue
        /// item.
        /// </summary>
        private void EnqueueItemsFromDatabase(IXm8EstimateOperations estimateOps, List<string> guids, ISyncQueue<IEstimateQueueItem> queue, TaskOwner owner)
        {
            var builder = IoCContainer.Instance.Resolve<IEstimateQueueTaskBuilder>();
            builder.Xm8Operations = estimateOps;

            foreach (string guid in guids)
            {
                using (var command = _db.CreateCommand())
                {
                    // Rows are matched by ProjectGuid and owner, so a project queued under several
                    // owners yields each owner only its own tasks.
                    command.CommandText = "SELECT ProjectGuid, Type, AttachmentGuid, AttachmentType, RetainProjectStatus, BypassWifiOnly FROM EstimateQueue " +
                                            "WHERE ProjectGuid=@projectGuid AND UserXid=@userXid AND InstanceId=@instanceId AND UserCode=@userCode";
                    command.Parameters.AddWithValue("@projectGuid", guid ?? string.Empty);
                    command.Parameters.AddWithValue("@userXid", owner.UserXid);
                    command.Parameters.AddWithValue("@instanceId", owner.InstanceId);
                    command.Parameters.AddWithValue("@userCode", owner.UserCode ?? string.Empty);

                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            builder.ProjectGUID = reader.GetString(0);
                            // Insert stores the type as the enum's integer value, so it casts
                            // straight back.
                            var type = (EstimateQueueTaskType)reader.GetInt32(1);

                            // Read for every row and passed to whichever builder call handles the
                            // type.
                            bool byassWifiOnly = ParseBool(reader, 5);

                            switch (type) {
                                // Attachment tasks need the attachment guid and type that Insert
                                // took from IEstimateQueueTaskAttachmentData.
                                case EstimateQueueTaskType.AddAttachmentQueueTask:
                                     var attGuid = reader.GetString(2);
                                     var attType = (AttachmentTypeEnum)reader.GetInt32(3);
                                     builder.AddAttachmentTask(attGuid, attType, byassWifiOnly);
                                     break;
                                case EstimateQueueTaskType.AddAttachmentAWSQueueTask:
                                     var awsAttGuid = reader.GetString(2);
                                     var awsAttType = (AttachmentTypeEnum)reader.GetInt32(3);
                                     builder.AddAttachmentAWSQueueTask( awsAttGuid, awsAttType, byassWifiOnly);
                                     break;
                                case EstimateQueueTaskType.CheckInQueueTask:
                                     // Only check-in rows carry a meaningful RetainProjectStatus;
                                     // Insert writes false for every other type.
                                     bool retainStatus = ParseBool(reader, 4);
                                      builder.AddCheckinTask(retainStatus, byassWifiOnly);
                                     break;
                                case EstimateQueueTaskType.VerifyVideoUploadQueueTask:
                                     // Verify-video rows are never written by Insert, but
                                     // any that are present are ignored here.
                                     break; // Skip this task intentionally
                                // Every other type goes to AddTask with only its type and the wifi
                                // flag.
                                default:
                                     builder.AddTask(type, byassWifiOnly);
                                    break;
                            }
                        }
                    }
                }
                // Runs once per project guid, after all of this owner's rows for that project were
                // added, so one project becomes one queue item.
                queue.Insert(builder.Build());
            }
        }

        /// <summary>
        /// Insert stores booleans as bool.ToString text, "True" or "False", and bool.TryParse reads
        /// these back ignoring case. A NULL column or text that does not parse yields false.
        /// </summary>
        private bool ParseBool(SqliteDataReader reader, int column){
             if (!reader.IsDBNull(column)){
                 bool retVal = false;
                 if (bool.TryParse(reader.GetString(column), out retVal)){
                     return retVal;
                 }
             }
             return false;
        }

        /// <summary>
        /// Returns false when the connection is closed, the table is missing or loading throws.
        /// Otherwise it returns true, including when nothing was queued. Only rows whose UserXid
        /// equals the state's UserXid are read, but every owner found under that xid is restored.
        /// </summary>
        public bool Load(ISyncQueue<IEstimateQueueItem> queue, IXm8State xm8State)
        {
            if(_db == null)
            {
                return false;
            }

            // Restore For All Users
            try
            {
                if (!CheckIfTableExists())
                {
                    // no estimates exist for this database
                    return false;
                }

                var owners = GetDistinctOwnerInfoForUserXid(xm8State.UserXid);

                foreach (var owner in owners)
                {
                    List<string> guids = GetDistinctEstimateGUIDSForUser(owner.UserXid, owner.InstanceId, owner.UserCode);

                    if (guids.Any())
                    {
                        // Each owner is handled on the object that ConstructICopy returns.
                        // SetInstance and ChangeUser below therefore act on it and not on the
                        // xm8State passed in.
                        var estimateXm8State = xm8State.ConstructICopy() as IXm8State;
                        estimateXm8State.SetInstance(owner.InstanceId);
                        var errorMessage = string.Empty;

                        // If the user change fails, that owner's projects are not enqueued, and
                        // their rows stay in the table.
                        if (estimateXm8State.ChangeUser(owner.UserCode, out errorMessage))
                        {
                            var estimateOps = new Xm8EstimateOperations(estimateXm8State);

                            EnqueueItemsFromDatabase(estimateOps, guids, queue, owner);
                        }
                    }
                }      
            }
            catch(Exception ex)
            {
                // The handler is resolved only when loading fails. Because of the null-conditional
                // call, a null result leaves the exception unreported, and Load still returns
                // false. Items enqueued before the exception stay in the queue.
                IoCContainer.Instance.Resolve<IQueueLoaderExceptionHandler>()?.HandleLoadException(this, ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Matches on project, type, attachment guid and attachment type without any owner column.
        /// Matching rows of every user, instance and user code are therefore removed together.
        /// </summary>
        public void Delete(IEstimateQueueTaskData item)
        {
            using (var command = _db.CreateCommand())
            {
                var attachmentItem = item as IEstimateQueueTaskAttachmentData;
                string attachmentGUID = attachmentItem?.AttachmentGUID ?? string.Empty;
                // These are the same defaults Insert writes, so a non-attachment task still
                // matches its row through an empty guid and -1.
                int attachmentType = attachmentItem != null ? (int)attachmentItem.AttachmentType : -1;

                command.CommandText = "DELETE FROM EstimateQueue " +
                                        "WHERE ProjectGuid=@projectGuid AND Type=@type AND AttachmentGuid=@attachmentGuid AND AttachmentType=@attachmentType";
                command.Parameters.AddWithValue("@projectGuid", item.ProjectGUID ?? string.Empty);
                command.Parameters.AddWithValue("@type", (int)item.Type);
                command.Parameters.AddWithValue("@attachmentGuid", attachmentGUID);
                command.Parameters.AddWithValue("@attachmentType", attachmentType);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Rows are keyed by ProjectGuid, Type, AttachmentGuid and UserXid, so inserting the same
        /// task twice for one user fails on the primary key. The missing-image/video checks and the
        /// image/video upload verifications are never stored: the builder adds them itself with the
        /// save, check-in and complete tasks, and its AddTask refuses them on load.
        /// </summary>
        public void Insert(IEstimateQueueTaskData item)
        {
            // Skip the check and verify tasks the builder adds by itself (AddTask refuses them on load).
            if (item.Type == EstimateQueueTaskType.MissingImageCheckQueueTask || item.Type == EstimateQueueTaskType.MissingVideoCheckQueueTask ||
                    item.Type == EstimateQueueTaskType.VerifyImageUploadQueueTask ||
                    item.Type == EstimateQueueTaskType.VerifyVideoUploadQueueTask)
            {
                return;
            }

            using (var command = _db.CreateCommand())
            {
                var attachmentItem = item as IEstimateQueueTaskAttachmentData;
                string attachmentGUID = attachmentItem?.AttachmentGUID ?? string.Empty;
                int attachmentType = attachmentItem != null ? (int)attachmentItem.AttachmentType : -1;

                // Only a CheckInQueueTask supplies RetainProjectStatus; any other item stores
                // false.
                bool retainProjectStatus = (item as CheckInQueueTask)?.RetainProjectStatus ?? false;

                bool byassWiFiOnly = item.BypassWifiOnly;

                // ProfileCode and ProjectCode are always written as empty strings.
                command.CommandText = "INSERT INTO EstimateQueue (InstanceId, UserCode, UserXid, ProjectGuid, Type, ProfileCode, ProjectCode, AttachmentGuid, AttachmentType, RetainProjectStatus, BypassWifiOnly) " +
                                        "VALUES (@instanceId, @userCode, @userXid, @projectGuid, @type, '', '', @attachmentGuid, @attachmentType, @retainProjectStatus, @bypassWifiOnly)";
                command.Parameters.AddWithValue("@instanceId", item.InstanceId);
                command.Parameters.AddWithValue("@userCode", item.UserCode ?? string.Empty);
                command.Parameters.AddWithValue("@userXid", item.UserXid);
                command.Parameters.AddWithValue("@projectGuid", item.ProjectGUID ?? string.Empty);
                command.Parameters.AddWithValue("@type", (int)item.Type);
                command.Parameters.AddWithValue("@attachmentGuid", attachmentGUID);
                command.Parameters.AddWithValue("@attachmentType", attachmentType);
                // Stored as text: true becomes "True", and ParseBool turns that back into true on
                // load.
                command.Parameters.AddWithValue("@retainProjectStatus", retainProjectStatus.ToString());
                command.Parameters.AddWithValue("@bypassWifiOnly", byassWiFiOnly.ToString());

                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// After this, Load returns false. A second Dispose does nothing more because the close is
        /// null-conditional.
        /// </summary>
        public void Dispose()
        {
            _db?.Close();
            _db = null;
        }
    }
}
