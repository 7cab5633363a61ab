/*
 * Persists global sync-queue tasks in a SQLite table and rebuilds the in-memory queue from it.
 * Insert serializes a task to JSON with embedded type names, doubles its backslashes, and stores
 * it Base64-encoded under the task's identifier and type name. Load reverses that encoding,
 * enqueues only rows for the current user and instance, and deletes rows that cannot be read or
 * are obsolete. Each operation opens its own pooled connection, sets a busy timeout and ensures
 * the table exists, switching the database to WAL first. No connection is held between calls.
 */
namespace Shared.SyncQueue
{
    using System;
    using System.Linq;
    using System.Text;
    using Shared.Logging;
    using Xm8Operations;
    using Shared.IoC;
    using Shared.Networking;
    using Shared.ItemSearch;
    using Shared.SyncQueue.Interfaces;
    using Ixrerio.Interface.ITables;
    using Mono.Data.Sqlite;

    using Newtonsoft.Json;

    using Shared.SyncQueue.Global;
    using Shared.SyncQueue.Interfaces.Global;
    using Shared.SyncQueue.Interfaces.Shared;

    public class GlobalQueuePersistor : IQueueSaver<IGlobalQueueTask>,
                                                 IQueueLoader<IGlobalQueueTask>, IDisposable
    {
        /// <summary>
        /// This holds the full SQLite connection string built from the file path, not the path
        /// itself.
        /// </summary>
        private readonly string _filePath;

        public GlobalQueuePersistor(string filePath)
        {
            // Pooling lets the short-lived connections that every method opens reuse underlying
            // handles.
            _filePath = "Data Source=" + filePath + ";Pooling=True;";
        }

        /// <summary>
        /// JsonSerialization Settings of this persistor's saving and loading, allowing deserializing objects from interfaces/abstract classes
        /// https://stackoverflow.com/questions/35704199/json-net-serialization-error-when-using-an-abstract-parent-class
        /// </summary>
        private static readonly JsonSerializerSettings _jsonSettings = new JsonSerializerSettings
        {
            ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
            TypeNameHandling = TypeNameHandling.All
        };

        /// <summary>
        /// Called by Load's helper, Delete and Insert, each time on a separate connection of its
        /// own, and it runs EnableWal first on every call.
        /// </summary>
        public void CreateTableIfNotExist()
        {
            // Create a SQLite Connection to database (windows and android)
            // https://www.mono-project.com/docs/gui/winforms/working-with-databases/
            
            // We need to execute to justify switching to WAL mode for sqlite
            EnableWal();

            using var sqliteConnection = new SqliteConnection(_filePath);

            sqliteConnection.Open();

            using SqliteCommand command = sqliteConnection.CreateCommand();
            // Id is the primary key, which lets Insert's INSERT OR REPLACE overwrite an earlier
            // row for the same task identifier.
            command.CommandText = "CREATE TABLE IF NOT EXISTS GlobalQueue " +
                    "( Id VARCHAR(64), Type INTEGER, Data VARCHAR(1024), " +
                    "PRIMARY KEY (Id) )";

            command.ExecuteNonQuery();
        }

        /// <summary>
        /// Load uses this to tell a start with nothing persisted (no table yet) from a real load.
        /// It does not create the table.
        /// </summary>
        private bool CheckIfTableExists()
        {
            using var sqliteConnection = new SqliteConnection(_filePath);
            
            sqliteConnection.Open();

            using SqliteCommand command = sqliteConnection.CreateCommand();
            command.CommandText = $"SELECT name FROM sqlite_master WHERE " +
                    "type = 'table' AND name = 'GlobalQueue' ";

            using SqliteDataReader reader = command.ExecuteReader();

            // Any returned row means a table named GlobalQueue exists.
            if (!reader.HasRows)
            {
                // Failed to load
                return false;
            }

            return true;
        }

        /// <summary>
        /// Any deserialization exception yields null, which the loader treats as an unreadable row
        /// and deletes.
        /// </summary>
        private T TryDeserializeJsonObject<T>(string json) where T : class {
            try
            {
                return JsonConvert.DeserializeObject<T>(json, _jsonSettings);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Reads every persisted row and re-enqueues the ones for the given user and instance.
        /// Unreadable rows and DownloadComplete rows are deleted. Rows for another user or instance
        /// are neither enqueued nor deleted, so they stay in the table. Exceptions, such as from
        /// Enum.Parse or Base64 decoding, propagate to Load.
        /// </summary>
        private bool EnqueueItemsFromDatabase(long userXid, int instance, ISyncQueue<IGlobalQueueTask> queue)
        {
            // The queue is counted before loading and compared at the end to report whether
            // anything was added.
            var itemCount = queue.Count();
            using (var db = new SqliteConnection(_filePath))
            {
                db.Open();
				// While another connection holds a lock, this connection waits up to the busy
				// timeout instead of failing at once.
				SetBusyTimeout(db);

                CreateTableIfNotExist();

                // Create command to select all
                using (var cmd = db.CreateCommand())
                {
                    cmd.CommandText = "SELECT Id, Type, Data FROM GlobalQueue";

                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Insert stores Type as the enum member name, so Enum.Parse maps it
                            // back. An unknown name throws and ends the whole load through Load's
                            // catch.
                            var type = (GlobalQueueTaskType)Enum.Parse(typeof(GlobalQueueTaskType), reader.GetString(1));
                            var encodedData = reader.GetString(2);

                            // Reverses Insert's encoding: Base64 to ASCII text, then each pair of
                            // backslashes back to one. For example, four consecutive backslashes
                            // in the stored text are restored to two.
                            var decodedData = Encoding.ASCII.GetString(Convert.FromBase64String(encodedData)).Replace("\\\\", "\\");
                            // Setting requeue to true means the row is deleted after the switch,
                            // not kept.
                            bool requeue = false;

                            switch (type)
                            {
                                case GlobalQueueTaskType.CheckoutEstimate:
                                    {
                                        // Checkout rows are not enqueued as deserialized. The
                                        // factory builds a fresh task from the estimate key alone.
                                        IGlobalQueueItemFactory factory = IoCContainer.Instance.Resolve<IGlobalQueueItemFactory>();

                                        CheckoutProjectQueueItem checkoutProjectItem = TryDeserializeJsonObject<CheckoutProjectQueueItem>(decodedData);
                                        // A null item from bad JSON, or a missing EstKey, marks
                                        // the row for deletion.
                                        if (checkoutProjectItem?.EstKey == null)
                                        {
                                            requeue = true;
                                        }
                                        else if (checkoutProjectItem.UserXid == userXid)
                                        {
                                            if (checkoutProjectItem.InstanceId == instance)
                                            {
                                                var checkoutQueueItem = factory.CreateCheckoutEstimateQueueItem(checkoutProjectItem.EstKey);
                                                queue.Insert(checkoutQueueItem);
                                            }
                                        }
                                        break;
                                    }
                                case GlobalQueueTaskType.SupplementCorrectionCheckout:
                                    {
                                        // This follows the checkout pattern, passing the
                                        // retain-status flag and correction info into the rebuilt
                                        // task.
                                        IGlobalQueueItemFactory factory = IoCContainer.Instance.Resolve<IGlobalQueueItemFactory>();

                                        SuppCorrCheckoutQueueItem checkoutSuppItem = TryDeserializeJsonObject<SuppCorrCheckoutQueueItem>(decodedData);
                                        if (checkoutSuppItem?.EstKey == null)
                                        {
                                            requeue = true;
                                        }
                                        else if (checkoutSuppItem.UserXid == userXid)
                                        {
                                            if (checkoutSuppItem.InstanceId == instance)
                                            {
                                                var suppQueueItem = factory.CreateSupplementalCorrectionCheckoutItem(checkoutSuppItem.EstKey, checkoutSuppItem.RetainProjectStatus, checkoutSuppItem.SupplementCorrectionInfo);
                                                queue.Insert(suppQueueItem);
                                            }
                                        }
                                        break;
                                    }
                                case GlobalQueueTaskType.DownloadThumbnail:
                                    {
                                        // Thumbnail items are inserted exactly as deserialized,
                                        // without going through the factory.
                                        var thumbnail = TryDeserializeJsonObject<DownloadThumbnailQueueItem>(decodedData);
                                        if (thumbnail?.EstKey == null)
                                        {
                                            requeue = true;
                                        }
                                        else if (thumbnail.UserXid == userXid)
                                        {
                                            if (thumbnail.InstanceId == instance)
                                            {
                                                queue.Insert(thumbnail);
                                            }
                                        }
                                        break;
                                    }
                                case GlobalQueueTaskType.DownloadVideoThumbnails:
                                    {
                                        // This is the same as the single-thumbnail case, applied
                                        // to the video thumbnails item.
                                        var thumbnails = TryDeserializeJsonObject<DownloadVideoThumbnailsQueueItem>(decodedData);
                                        if (thumbnails?.EstKey == null)
                                        {
                                            requeue = true;
                                        }
                                        else if (thumbnails.UserXid == userXid)
                                        {
                                            if (thumbnails.InstanceId == instance)
                                            {
                                                queue.Insert(thumbnails);
                                            }
                                        }
                                        break;
                                    }
                                case GlobalQueueTaskType.UpdateNotificationsQueueItem:
                                    {
                                        IGlobalQueueItemFactory factory = IoCContainer.Instance.Resolve<IGlobalQueueItemFactory>();

                                        // Notifications have no EstKey check, so only a failed
                                        // deserialization deletes the row.
                                        var notifications = TryDeserializeJsonObject<UpdateNotificationsQueueItem>(decodedData);
                                        if (notifications == null)
                                        {
                                            requeue = true;
                                        }
                                        else if (notifications.UserXid == userXid)
                                        {
                                            if (notifications.InstanceId == instance)
                                            {
                                                var updateQueueItem = factory.CreateUpdateNotificationTask(notifications.Identifier);
                                                queue.Insert(updateQueueItem);
                                            }
                                        }
                                        break;
                                    }
                                case GlobalQueueTaskType.DownloadComplete:
                                    {
                                        // Pending for removal, just remove it from the queue
                                        requeue = true;
                                        break;
                                    }
                            }

                            if (requeue)
                            {
                                // The row is matched by its own Id column, and the type string
                                // only feeds the log.
                                Delete(db, type.ToString(), reader.GetString(0));
                            }
                        }
                    }
                }
            }

            // This is true only if at least one item was added. A table holding only rows for
            // other users returns false.
            return queue.Count() > itemCount;
        }

        /// <summary>
        /// Checks if the queue item matches current userXid and instance id
        /// </summary>
        private bool IsValidQueueItem(CheckoutProjectQueueItem item, long userXid, long instance)
        {
            return (item.UserXid == userXid && item.InstanceId == instance);
        }

        /// <summary>
        /// WAL journal mode is recorded in the database file itself. It lets readers proceed while
        /// another connection writes.
        /// </summary>
        private void EnableWal()
        {
            using var db = new SqliteConnection(_filePath);
            db.Open();
            // Command
            using var command = db.CreateCommand();
            command.CommandText =
                $"PRAGMA journal_mode=WAL; ";

            command.ExecuteNonQuery();
        }

        /// <summary>
        /// With a busy timeout of 500 ms, SQLite retries a locked database for up to that long
        /// before returning a busy error.
        /// </summary>
        private void SetBusyTimeout(SqliteConnection db)
        {
            using var command = db.CreateCommand();
                command.CommandText =
                    $"PRAGMA busy_timeout=500; ";

                command.ExecuteNonQuery();
        }
		
		private const int BusyTimeout = 5000;

		/// <summary>
		/// Returns false if no table exists yet, if no row was added, or if loading threw.
		/// </summary>
		public bool Load(ISyncQueue<IGlobalQueueTask> queue, IXm8State xm8State)
        {
            try
            {
                if (!CheckIfTableExists())
                {
                    return false;
                }

                return EnqueueItemsFromDatabase(xm8State.UserXid, xm8State.Instance, queue);
            }
            catch (Exception ex)
            {
                // A failure goes to the exception handler when the container yields one, and is
                // then reported as an unsuccessful load rather than rethrown.
                IoCContainer.Instance.Resolve<IQueueLoaderExceptionHandler>()?
                       .HandleLoadException(this, ex);
                return false;
            }
        }

        /// <summary>
        /// Removes a task's row by its Identifier, opening and preparing a connection the same way
        /// Insert does.
        /// </summary>
        public void Delete(IGlobalQueueTask item)
        {
            using (var db = new SqliteConnection(_filePath))
            {
                db.Open();
				SetBusyTimeout(db);

                CreateTableIfNotExist();

                Delete(db, item.Type.ToString(), item.Identifier);
            }
        }

        /// <summary>
        /// The public Delete and the loader both use this. The row is matched by id alone.
        /// </summary>
        private void Delete(SqliteConnection db, string type, string id)
        {
            QueueLogger.DeletedFromDatabase(type);

            // Create command
            using (var commandRemove = db.CreateCommand())
            {
                commandRemove.CommandText = "DELETE FROM GlobalQueue " +
                    "WHERE Id=@id";
                // A null id becomes empty, matching how Insert stores a task that has no
                // identifier.
                commandRemove.Parameters.AddWithValue("@id", id ?? string.Empty);

                commandRemove.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// DownloadComplete tasks are never stored, and the loader deletes any such row it finds.
        /// </summary>
        public void Insert(IGlobalQueueTask item)
        {
            // Discard save operation if it's a download complete
            if (item.Type == GlobalQueueTaskType.DownloadComplete)
                return;

            // After logging, the task is serialized with type names, its backslashes are doubled,
            // and the result goes through ASCII to Base64. EnqueueItemsFromDatabase undoes these
            // steps in reverse order, so both sides must change together.
            QueueLogger.InsertedToDatabase(item.Type.ToString());

        // Serialize object to JSON
        string json = JsonConvert.SerializeObject(item, _jsonSettings).Replace("\\", "\\\\");

        // Encode data
        var editData = Convert.ToBase64String(Encoding.ASCII.GetBytes(json));

            using (var db = new SqliteConnection(_filePath))
            {
                db.Open();
				SetBusyTimeout(db);

                CreateTableIfNotExist();

                // insert data on new row into database
                using var commandOEdits = db.CreateCommand();
                // INSERT OR REPLACE on the primary key Id means saving a task whose identifier
                // already exists overwrites that row instead of adding a second one.
                commandOEdits.CommandText =
                    "INSERT OR REPLACE INTO GlobalQueue (Id, Type, Data) " +
                    "VALUES (@id, @type, @data)";
                commandOEdits.Parameters.AddWithValue("@id", item.Identifier ?? string.Empty);
                // Type is written as the enum member name, which the loader parses back with
                // Enum.Parse.
                commandOEdits.Parameters.AddWithValue("@type", item.Type.ToString());
                commandOEdits.Parameters.AddWithValue("@data", editData);

                commandOEdits.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// No connection or other resource is held between calls, so there is nothing to release.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
