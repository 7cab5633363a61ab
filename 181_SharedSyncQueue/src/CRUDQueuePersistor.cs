/*
 * Persists CRUD queue tasks in a SQLite table so they survive restarts, and rebuilds them into an
 * ISyncQueue on load. The constructor creates the database file if needed and keeps one open
 * connection for the object's lifetime. CreateTableIfNotExist has to run before Insert or Delete,
 * while Load returns false when the table is absent. Insert writes one row per task keyed by Id,
 * Type and Op, and Delete removes the row with that same triple. Load reads the rows for the
 * current user and rebuilds each task through factories resolved from the IoC container, then adds
 * any macro tasks returned by a conversion step.
 */
using System;
using Mono.Data.Sqlite;
using System.IO;
using System.Linq;
using Shared.Conversion;
using Shared.IoC;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.SyncQueue.Interfaces.Shared;
using Ixrerio.Interface.ITables;
using Convert = System.Convert;

namespace Shared.SyncQueue
{
    public class CRUDQueuePersistor : IQueueSaver<ICRUDQueueTask>, IDisposable, IQueueLoader<ICRUDQueueTask>
    {
        private string _filePath;
        /// <summary>
        /// The single open connection; Dispose closes it and sets it to null, after which Load
        /// returns false.
        /// </summary>
        private SqliteConnection _db;

        public CRUDQueuePersistor(string filePath)
        {
            _filePath = filePath;
            // Creating the file first gives the connection a database to open; an existing file is
            // reused with its saved rows intact.
            if (!File.Exists(_filePath))
                SqliteConnection.CreateFile(_filePath);
            _db = new SqliteConnection("Data Source=" + _filePath);
            _db.Open();
        }

        public void CreateTableIfNotExist()
        {
            using (var cmd = _db.CreateCommand())
            {
                // The composite key allows one row per Id for each Type and Op pair, so a Create
                // and an Update for the same Id can coexist, but inserting the same triple twice
                // fails with a constraint error.
                cmd.CommandText = "CREATE TABLE IF NOT EXISTS CRUDQueue (Id VARCHAR(64), InstanceId INTEGER, UserCode VARCHAR(64), UserXid INTEGER, Op INTEGER, Type INTEGER, Payload VARCHAR(1024) NOT NULL DEFAULT '', PRIMARY KEY (Id, Type, Op) )";
                cmd.ExecuteNonQuery();
            }
        }

        private bool CheckIfTableExists()
        {
            using (var cmd = _db.CreateCommand())
            {
                // Checks the schema catalog instead of querying CRUDQueue directly, so a missing
                // table yields false rather than an exception.
                cmd.CommandText = "SELECT name FROM sqlite_master WHERE type = 'table' AND name = 'CRUDQueue' ";
                using (var reader = cmd.ExecuteReader())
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
        /// Enqueue the items from the database belonging to the user and expecting a specific
        /// ixrerio state.
        /// </summary>
        private bool EnqueueItemsFromDatabase(IXm8State xm8State, ISyncQueue<ICRUDQueueTask> queue)
        {
            string error;
            // The return value compares the queue count after loading with this one, so it is true
            // only if this call added at least one task.
            var countBefore = queue.Count();
            var factory = IoCContainer.Instance.Resolve<ICRUDQueueAbstractFactory>();
            using (var cmd = _db.CreateCommand())
            {
                cmd.CommandText = "SELECT InstanceId, UserCode, Id, Type, Op, Payload FROM CRUDQueue "
                    + "WHERE UserXid IN (@userXid, 0)";
                cmd.Parameters.AddWithValue("@userXid", xm8State.UserXid);
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        int instance = reader.GetInt32(0);
                        string code = reader.GetString(1);
                        string id = reader.GetString(2);
                        CRUDQueueTaskType type = (CRUDQueueTaskType)reader.GetInt32(3);
                        CRUDQueueOperation op = (CRUDQueueOperation)reader.GetInt32(4);
                        string enBase64 = reader.GetString(5);
                        string payload = string.Empty;
                        // An empty Payload column, written by Insert when the task had no payload,
                        // gives an empty payload string and skips the Base64 decode.
                        if (!string.IsNullOrEmpty(enBase64))
                        {
                            // Reverses Insert: Base64 to ASCII bytes to text, then each doubled
                            // backslash back to one; for example the decoded text a\\b, with two
                            // backslashes, becomes a\b.
                            payload = System.Text.Encoding.ASCII.GetString(Convert.FromBase64String(enBase64)).Replace("\\\\", "\\");
                        }
                        // Instance and user are applied to the object returned by ConstructICopy,
                        // not to xm8State itself.
                        var newXm8State = xm8State.ConstructICopy() as IXm8State;
                        newXm8State.SetInstance(instance);
                        // When ChangeUser fails, the row is skipped but stays in the table, and
                        // the error text is discarded.
                        if (newXm8State.ChangeUser(code, out error))
                        {
                            var queueItem = factory.GetFactory(type).Make(id, op, newXm8State, payload);
                            queue.Insert(queueItem);
                        }
                    }
                }
            }



            // Macro tasks come from a conversion step, not from the table; each returned code
            // becomes a Create task built with the caller's xm8State and is added with Enqueue
            // rather than Insert.
            var macroCodes = Conversions.ConvertMacrosIfNecessary(xm8State);
            if (macroCodes != null && macroCodes.Any())
            {
                var factory2 = factory.GetFactory(CRUDQueueTaskType.Macro);
                foreach (var queueTask in macroCodes.Select(
                    macroCode => factory2.Make(macroCode, CRUDQueueOperation.Create, xm8State)).ToList())
                {
                    queue.Enqueue(queueTask);
                }
            }

            return queue.Count() > countBefore;
        }

        public bool Load(ISyncQueue<ICRUDQueueTask> queue, IXm8State xm8State)
        {
            if (_db == null)
                return false;
            try
            {
                // A missing table means nothing was saved yet, so false is returned without
                // touching the queue.
                if (!CheckIfTableExists())
                    return false;
                return EnqueueItemsFromDatabase(xm8State, queue);
            }
            catch (Exception e)
            {
                // Any failure, such as a malformed Base64 string, is passed to a registered
                // handler if one resolves and reported as false; tasks inserted before the failure
                // remain in the queue.
                IoCContainer.Instance.Resolve<IQueueLoaderExceptionHandler>()?.HandleLoadException(this, e);
                return false;
            }
        }

        /// <summary>
        /// Delete the entry in the database based on a given queue item.
        /// </summary>
        public void Delete(ICRUDQueueTask item)
        {
            using (var cmd = _db.CreateCommand())
            {
                cmd.CommandText = "DELETE FROM CRUDQueue " +
                    "WHERE Id=@id AND Type=@type AND Op=@op";
                // Insert stored null identifiers as empty strings, so the same substitution is
                // needed here to match the row.
                cmd.Parameters.AddWithValue("@id", item.Identifier ?? string.Empty);
                cmd.Parameters.AddWithValue("@type", (int)item.Type);
                cmd.Parameters.AddWithValue("@op", (int)item.Op);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Insert a given item into the database.
        /// </summary>
        public void Insert(ICRUDQueueTask item)
        {
            string payload = string.Empty;
            // Only tasks implementing ICRUDQueueTaskPayload carry data; for other tasks, or a null
            // payload, an empty string is stored, which keeps the NOT NULL column satisfied.
            if (item is ICRUDQueueTaskPayload taskPayload)
            {
                object obj = taskPayload.Payload;
                if (obj != null)
                {
                    // Backslashes are doubled before encoding. The loader halves them again after
                    // decoding.
                    string data = Newtonsoft.Json.JsonConvert.SerializeObject(obj).Replace("\\", "\\\\");
                    // Encoding.ASCII turns characters outside ASCII into question marks before the
                    // Base64 step.
                    payload = Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(data));
                }
            }
            using (var cmd = _db.CreateCommand())
            {
                cmd.CommandText = "INSERT INTO CRUDQueue (InstanceId, UserCode, UserXid, Id, Type, Op, Payload) "
                    + "VALUES (@instanceId, @userCode, @userXid, @id, @type, @op, @payload)";
                // UserXid and InstanceId are stored as plain columns so Load can filter by user
                // and restore the instance on each task.
                cmd.Parameters.AddWithValue("@instanceId", item.InstanceId);
                cmd.Parameters.AddWithValue("@userCode", item.UserCode ?? string.Empty);
                cmd.Parameters.AddWithValue("@userXid", item.UserXid);
                cmd.Parameters.AddWithValue("@id", item.Identifier ?? string.Empty);
                cmd.Parameters.AddWithValue("@type", (int)item.Type);
                cmd.Parameters.AddWithValue("@op", (int)item.Op);
                cmd.Parameters.AddWithValue("@payload", payload);
                cmd.ExecuteNonQuery();
            }
        }

        public void Dispose()
        {
            _db?.Close();
            _db = null;
        }
    }
}
