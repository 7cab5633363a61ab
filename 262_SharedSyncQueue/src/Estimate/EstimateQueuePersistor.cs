/*
 * Stores estimate sync-queue tasks as rows in a SQLite table and rebuilds them into a queue when
 * loading. The constructor opens one connection that every method reuses until Dispose closes it
 * and sets it to null. CreateTableIfNotExist is what creates the table that Insert and Delete
 * write to. Load reads only the rows for the current user's Xid, groups them by owner (instance
 * and user code) and then by project GUID, and moves a state object to each owner. It then passes
 * each project's rows through a task builder resolved from the IoC container, which produces one
 * queue item per project.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Data;
using Core.Interface.ITables;
using Mono.Data.Sqlite;
using Shared.IoC;
using Shared.SyncQueue.Estimate.QueueTasks;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Shared;
using Shared.Xm8Operations;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;
using Xm8Operations;

namespace Shared.SyncQueue.Estimate
{
    public class EstimateQueuePersistor
        : IQueueSaver<IEstimateQueueTaskData>, IDisposable
        , IQueueLoader<IEstimateQueueItem>
    {
        /// <summary>
        /// CreateTableIfNotExist writes this as the SQLite user_version every time it runs; the
        /// shown code writes it but never reads it back.
        /// </summary>
        public const int DB_VERSION = 5;

        private const int
            BusyTimeout =
                5000;

        private string _filePath;
        /// <summary>
        /// Opened by the constructor and set to null by Dispose; Load returns false when it is
        /// null.
        /// </summary>
        private SqliteConnection _db;

        public EstimateQueuePersistor(string filePath)
        {
            _filePath = filePath;
            _db = new SqliteConnection($"Data Source={_filePath}");
            // The connection stays open for the whole life of the object, not per call.
            _db.Open();
        }

        public void CreateTableIfNotExist()
        {
            // WAL is set before the table is created; in SQLite, WAL mode is stored in the
            // database file and stays set across later connections.
            EnableWal();

            // Create the queue table if it doesn't exist
            using (var command = _db.CreateCommand())
            {
                // The primary key makes a task unique per project, type, attachment and user.
                // Non-attachment tasks store an empty AttachmentGuid, so each user can hold at
                // most one such row per project and type.
                command.CommandText = "CREATE TABLE IF NOT EXISTS EstimateQueue (" +
                                      "InstanceId INTEGER, " +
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
                                      "Payload TEXT, " +
                                      "PRIMARY KEY (ProjectGuid, Type, AttachmentGuid, UserXid) " +
                                      ")";
                command.ExecuteNonQuery();
            }

            using (var command = _db.CreateCommand())
            {
                // IF NOT EXISTS leaves an existing table's columns unchanged, but the version is
                // overwritten on every call.
                command.CommandText = $"PRAGMA user_version = \"{DB_VERSION}\"";
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Lets Load return false on a database file where the queue table was never created,
        /// instead of failing on the SELECT.
        /// </summary>
        private bool CheckIfTableExists()
        {
            using (var command = _db.CreateCommand())
            {
                command.CommandText = "SELECT name FROM sqlite_master " +
                                      "WHERE type = 'table' AND name = 'EstimateQueue' ";
                using (var reader = command.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// The grouping key Load uses: one value for each distinct InstanceId and UserCode pair
        /// found under the Xid.
        /// </summary>
        private struct TaskOwner : IQueueTaskOwner
        {
            public int InstanceId { get; set; }

            public string UserCode { get; set; }

            public long UserXid { get; set; }
        }

        private List<TaskOwner> GetDistinctOwnerInfoForUserXid(long xid)
        {
            var found = new List<TaskOwner>();

            using (var command = _db.CreateCommand())
            {
                // Filtering on UserXid means rows saved for other users are never loaded.
                command.CommandText = "SELECT DISTINCT InstanceId, UserCode FROM EstimateQueue " +
                                      $"WHERE UserXid=\"{xid}\"";
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Insert never stores a null UserCode (it writes an empty string), which
                        // is why GetString reads it directly.
                        found.Add(new TaskOwner()
                        {
                            InstanceId = reader.GetInt32(0),
                            UserCode = reader.GetString(1),
                            UserXid = xid
                        });
                    }
                }
            }

            return found;
        }

        /// <summary>
        /// Each GUID returned here becomes one Build and one queue Insert in
        /// EnqueueItemsFromDatabase.
        /// </summary>
        private List<string> GetDistinctEstimateGUIDSForUser(long xid, int instanceId, string userCode)
        {
            var found = new List<string>();

            using (var command = _db.CreateCommand())
            {
                command.CommandText = "SELECT DISTINCT ProjectGuid FROM EstimateQueue " +
                                      $"WHERE UserXid=\"{xid}\" " +
                                      $"AND InstanceId=\"{instanceId}\" " +
                                      "AND UserCode=@UserCode";
                // A null user code is matched as an empty string, the same value Insert writes for
                // null.
                command.Parameters.AddWithValue("UserCode", userCode ?? string.Empty);
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        found.Add(reader.GetString(0));
                    }
                }
            }

            return found;
        }

        /// <summary>
        /// Turns every stored row of each project GUID into a task on one builder, then inserts the
        /// built result into the queue once per GUID.
        /// </summary>
        private void EnqueueItemsFromDatabase(IXm8EstimateOperations estimateOps,
            List<string> guids,
            ISyncQueue<IEstimateQueueItem> queue,
            TaskOwner owner)
        {
            // The same builder instance is reused for every GUID in the list; EstKey and the Add
            // calls are applied to it again for each project.
            var tasks = IoCContainer.Instance.Resolve<IEstimateQueueTaskBuilder>();
            tasks.Xm8Operations = estimateOps;
            foreach (var guid in guids)
            {
                using (var command = _db.CreateCommand())
                {
                    command.CommandText =
                        "SELECT ProjectGuid, Type, AttachmentGuid, AttachmentType, " +
                        "RetainProjectStatus, BypassWifiOnly, InstanceId, ProfileCode, ProjectCode, Payload " +
                        "FROM EstimateQueue " +
                        "WHERE ProjectGuid=@ProjectGuid AND UserXid=@UserXid " +
                        "AND InstanceId=@InstanceId AND UserCode=@UserCode";
                    command.Parameters.AddWithValue("ProjectGuid", guid ?? string.Empty);
                    command.Parameters.AddWithValue("UserXid", owner.UserXid);
                    command.Parameters.AddWithValue("InstanceId", owner.InstanceId);
                    command.Parameters.AddWithValue("UserCode", owner.UserCode ?? string.Empty);
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            string projectGUID = reader.GetString(0);
                            int instanceId = reader.GetInt32(6);
                            string profileCode = reader.GetString(7);
                            string projectCode = reader.GetString(8);
                            string payload = reader.GetString(9);
                            // This branch runs when Insert received null or empty ProfileCode and
                            // ProjectName. The codes are then looked up by project GUID and
                            // instance, and stay empty if the lookup returns null.
                            if (string.IsNullOrEmpty(profileCode) && string.IsNullOrEmpty(projectCode))
                            {
                                var keyPlus =
                                    estimateOps.GetEstKeyPlus(new EstimatePrimaryKey(projectGUID, instanceId));
                                if (keyPlus != null)
                                {
                                    profileCode = keyPlus.ProfileCode;
                                    projectCode = keyPlus.ProjectName;
                                }
                            }

                            // Set again for every row, so the key from the last row of the GUID is
                            // the one in place when Build runs.
                            tasks.EstKey = new EstimateKeyPlus(instanceId, profileCode, projectCode, projectGUID);

                            // Parse the task details
                            var queueTaskType = (EstimateQueueTaskType)reader.GetInt32(1);
                            // BypassWifiOnly applies to every task type, so it is parsed before
                            // the switch.
                            var bypassWifiOnly = ParseBool(reader, 5);
                            switch (queueTaskType)
                            {
                                // Columns 2 and 3 hold the attachment GUID and type that Insert
                                // takes from IEstimateQueueTaskAttachmentData.
                                case EstimateQueueTaskType.Attachment:
                                    string attachmentGuid = reader.GetString(2);
                                    AttachmentTypeEnum attachmentType = (AttachmentTypeEnum) reader.GetInt32(3);
                                    tasks.AddAttachmentTask(attachmentGuid, attachmentType, bypassWifiOnly);
                                    break;
                                case EstimateQueueTaskType.AttachmentAws:
                                    string attachmentGuidAws = reader.GetString(2);
                                    AttachmentTypeEnum attachmentTypeAws = (AttachmentTypeEnum) reader.GetInt32(3);
                                    tasks.AddAttachmentAWSQueueTask(attachmentGuidAws, attachmentTypeAws, bypassWifiOnly);
                                    break;
                                // The action GUID is read from the AttachmentGuid column, which
                                // Insert fills only for items that implement
                                // IEstimateQueueTaskAttachmentData.
                                case EstimateQueueTaskType.FormAction:
                                    string actionGuid = reader.GetString(2);
                                    tasks.AddFormActionTask(actionGuid, queueTaskType, payload, bypassWifiOnly);
                                    break;
                                // Column 4 is filled only for items that are CheckInQueueTask; for
                                // every other type it holds "False".
                                case EstimateQueueTaskType.CheckIn:
                                    bool retainStatus = ParseBool(reader, 4);
                                    tasks.AddCheckinTask(retainStatus, bypassWifiOnly);
                                    break;
                                // Rows of this type produce no task; Insert never writes this type
                                // anyway.
                                case EstimateQueueTaskType.ListAttachmentUploadSession:
                                    break;
                                default:
                                    // All other types are rebuilt from just their type and
                                    // serialized payload.
                                    tasks.AddTask(queueTaskType, payload, bypassWifiOnly);
                                    break;
                            }
                        }
                    }
                }

                // Build runs once, after all rows of the GUID are added, so a project's tasks
                // reach the queue as a single item.
                queue.Insert(tasks.Build());
            }
        }

        /// <summary>
        /// Insert writes booleans as the text of bool.ToString, "True" or "False", which TryParse
        /// reads back. A NULL or unparsable value gives false; for example "True" yields true,
        /// while "1" yields false.
        /// </summary>
        private bool ParseBool(SqliteDataReader reader, int column)
        {
            if ( reader.IsDBNull( column ) == false && Boolean.TryParse(reader.GetString(column), out bool value)) {
                return value;
            }
            else {
                return false;
            }
        }

        private void EnableWal()
        {
            using (var command = _db.CreateCommand())
            {
                command.CommandText = "PRAGMA journal_mode=WAL; ";
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Returns false when the object is disposed, when the table is missing, or when any
        /// exception occurs. It returns true when loading finishes, even if no rows matched.
        /// </summary>
        public bool Load(ISyncQueue<IEstimateQueueItem> queue, IXm8State xm8State)
        {
            if (_db == null) return false;
            try
            {
                if (!CheckIfTableExists())
                {
                    return false;
                }

                List<TaskOwner> taskOwners = GetDistinctOwnerInfoForUserXid(xm8State.UserXid);
                foreach (var owner in taskOwners)
                {
                    var estimateGUIDs = GetDistinctEstimateGUIDSForUser(owner.UserXid, owner.InstanceId, owner.UserCode);
                    if (estimateGUIDs.Any())
                    {
                        // SetInstance and ChangeUser are called on the object returned by
                        // ConstructICopy rather than on xm8State itself.
                        var localState = xm8State.ConstructICopy() as IXm8State;
                        localState.SetInstance(owner.InstanceId);
                        string message = null;
                        // If ChangeUser fails, that owner's rows are not enqueued and stay in the
                        // table; the message it returns is not used.
                        if (localState.ChangeUser(owner.UserCode, ref message))
                        {
                            var estimatesOps = new Xm8EstimateOperations(localState);
                            EnqueueItemsFromDatabase(estimatesOps, estimateGUIDs, queue, owner);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The handler is optional. Items already inserted into the queue before the
                // exception stay there.
                IoCContainer.Instance.Resolve<IQueueLoaderExceptionHandler>()?
                    .HandleLoadException(this, e);

                return false;
            }

            return true;
        }

        /// <summary>
        /// Matches on project, type, attachment GUID and attachment type. The WHERE clause has no
        /// UserXid or InstanceId, so matching rows are removed for every user and instance.
        /// </summary>
        public void Delete(IEstimateQueueTaskData item)
        {
            using (var command = _db.CreateCommand())
            {
                var attachment = item as IEstimateQueueTaskAttachmentData;
                var attachmentGuid = attachment?.AttachmentGUID ?? string.Empty;
                // Non-attachment tasks use the -1 sentinel, the same value Insert writes. A
                // check-in task therefore matches on "" and -1 in both methods.
                var attachmentType = attachment?.AttachmentType ?? (AttachmentTypeEnum)(-1);
                command.CommandText = "DELETE FROM EstimateQueue " +
                                      $"WHERE ProjectGuid=@ProjectGuid AND Type={(int)item.Type} " +
                                      $"AND AttachmentGuid=@AttachmentGuid AND AttachmentType=\"{(int)attachmentType}\"";
                // Uses the same Convert.ToString of ProjectID that Insert uses, so the stored and
                // compared strings agree.
                command.Parameters.AddWithValue("ProjectGuid", Convert.ToString(item.EstKey.ProjectID) ?? string.Empty);
                command.Parameters.AddWithValue("AttachmentGuid", attachmentGuid);
                command.ExecuteNonQuery();
            }
        }

        public void Insert(IEstimateQueueTaskData item)
        {
            // These list task types are never written, so Delete and Load find no rows for them.
            if (item.Type == EstimateQueueTaskType.ListAttachmentUploadSession ||
                item.Type == EstimateQueueTaskType.ListAttachmentProcessed ||
                item.Type == EstimateQueueTaskType.ListPendingAttachmentCommand ||
                item.Type == EstimateQueueTaskType.HandlePendingAttachmentCommand)
            {
                // List tasks are not persisted
                return;
            }

            // Add the data to the persisted queue
            using (var command = _db.CreateCommand())
            {
                var attachmentData = item as IEstimateQueueTaskAttachmentData;
                var attachmentGuid = attachmentData?.AttachmentGUID ?? string.Empty;
                var attachmentType = attachmentData?.AttachmentType ?? (AttachmentTypeEnum)(-1);
                // RetainProjectStatus is read only from the concrete CheckInQueueTask class; any
                // other item stores false.
                var checkInTask = item as CheckInQueueTask;
                var retainStatus = checkInTask?.RetainProjectStatus ?? false;
                var bypassWifiOnly = item.BypassWifiOnly;
                // Items that don't implement IPayloadSerializer store an empty payload, and Load
                // then passes that empty string to the builder.
                var payload = (item as IPayloadSerializer)?.SerializePayload() ?? string.Empty;

                // If this EstimateQueue table is updated, DB_VERSION MUST be incremented.
                command.CommandText =
                    "INSERT INTO EstimateQueue (InstanceId, UserCode, UserXid, ProjectGuid, Type, ProfileCode, ProjectCode, AttachmentGuid, AttachmentType, RetainProjectStatus, BypassWifiOnly, Payload) " +
                    $"VALUES (\"{item.InstanceId}\", @UserCode, \"{item.UserXid}\", @ProjectGuid, {(int)item.Type}, " +
                    $"@ProfileCode, @ProjectCode, @AttachmentGuid, \"{(int)attachmentType}\", \"{retainStatus}\", \"{bypassWifiOnly}\", @Payload)";
                // The booleans in the statement are interpolated through bool.ToString, so the
                // BOOLEAN columns hold the text "True" or "False" that ParseBool expects.
                command.Parameters.AddWithValue("UserCode", item.UserCode ?? string.Empty);
                command.Parameters.AddWithValue("ProjectGuid", Convert.ToString(item.EstKey.ProjectID) ?? string.Empty);
                command.Parameters.AddWithValue("ProfileCode", item.EstKey.ProfileCode ?? string.Empty);
                command.Parameters.AddWithValue("ProjectCode", item.EstKey.ProjectName ?? string.Empty);
                command.Parameters.AddWithValue("AttachmentGuid", attachmentGuid);
                command.Parameters.AddWithValue("Payload", payload);
                // There is no OR REPLACE, so inserting a second row with the same primary key
                // throws a constraint error to the caller.
                command.ExecuteNonQuery();
            }
        }

        public void Dispose()
        {
            // Calling this again does nothing, because _db is already null; after it, Load returns
            // false.
            _db?.Close();
            _db = null;
        }
    }
}
