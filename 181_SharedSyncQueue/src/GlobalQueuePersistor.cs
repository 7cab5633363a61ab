/*
 * Persists global queue tasks in a SQLite table and restores them into an ISyncQueue for the
 * current user and instance. Each row holds the whole task serialized as JSON, with backslashes
 * doubled and then Base64 encoded, together with its Id and the task type name. The table has no
 * user columns, so Load deserializes every row and filters on the UserXid and InstanceId inside
 * the JSON. Depending on its type, a restored task is either inserted as the deserialized object
 * or rebuilt through a factory resolved from the IoC container. CreateTableIfNotExist has to run
 * before Insert or Delete, while Load returns false when the table is missing.
 */
using System;
using Mono.Data.Sqlite;
using System.IO;
using System.Linq;
using Shared.IoC;
using Shared.Logging;
using Shared.SyncQueue.Global;
using Shared.SyncQueue.Interfaces.Global;
using Shared.SyncQueue.Interfaces.Shared;
using Ixrerio.Interface.ITables;
using Convert = System.Convert;

namespace Shared.SyncQueue
{
    public class GlobalQueuePersistor : IQueueSaver<IGlobalQueueTask>, IDisposable, IQueueLoader<IGlobalQueueTask>
    {
        private readonly string _filePath;
        /// <summary>
        /// Single connection opened by the constructor; Dispose sets it to null, and Load then
        /// returns false.
        /// </summary>
        private SqliteConnection _db;

        public GlobalQueuePersistor(string filePath)
        {
            _filePath = filePath;
            // An existing file is opened as is, keeping the tasks saved earlier.
            if (!File.Exists(_filePath))
                SqliteConnection.CreateFile(_filePath);
            _db = new SqliteConnection("Data Source=" + _filePath);
            _db.Open();
        }

        public void CreateTableIfNotExist()
        {
            using (var cmd = _db.CreateCommand())
            {
                // Id alone is the key, so two tasks of different types with the same Identifier
                // cannot both be stored; the second insert fails with a constraint error. SQLite
                // does not enforce the VARCHAR lengths.
                cmd.CommandText =
                    "CREATE TABLE IF NOT EXISTS GlobalQueue ( Id VARCHAR(64), Type INTEGER, Data VARCHAR(1024), PRIMARY KEY (Id) )";
                cmd.ExecuteNonQuery();
            }
        }

        private bool CheckIfTableExists()
        {
            using (var cmd = _db.CreateCommand())
            {
                // Looks the table up in sqlite_master so a missing table gives false instead of a
                // query error.
                cmd.CommandText = "SELECT name FROM sqlite_master WHERE type = 'table' AND name = 'GlobalQueue' ";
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

        private bool EnqueueItemsFromDatabase(long userXid, int instance, ISyncQueue<IGlobalQueueTask> queue)
        {
            // True is returned only when the queue count rose, that is, when at least one row
            // matched and was added.
            var countBefore = queue.Count();
            using (var cmd = _db.CreateCommand())
            {
                // Every row is read regardless of owner; each case applies the user and instance
                // filter after deserializing.
                cmd.CommandText = "SELECT Id, Type, Data FROM GlobalQueue";
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Type holds the enum member name written by Insert; Enum.Parse throws on
                        // a name that no longer exists, which ends the whole load through the
                        // catch in Load.
                        var type = (GlobalQueueTaskType)Enum.Parse(typeof(GlobalQueueTaskType), reader.GetString(1));
                        string enBase64 = reader.GetString(2);
                        // Reverses the Base64 and ASCII encoding and the doubled backslashes
                        // written by Insert.
                        string Data = System.Text.Encoding.ASCII.GetString(Convert.FromBase64String(enBase64)).Replace("\\\\", "\\");
                        switch (type)
                        {
                            // Only the identifier and profile code of the stored item are used;
                            // the queued task is a new one built by the factory.
                            case GlobalQueueTaskType.CheckoutProject:
                                {
                                    var factory = IoCContainer.Instance.Resolve<IGlobalQueueItemFactory>();
                                    var checkoutitem =
                                        Newtonsoft.Json.JsonConvert.DeserializeObject<CheckoutProjectQueueItem>(Data);
                                    if (checkoutitem.UserXid == userXid && checkoutitem.InstanceId == instance)
                                    {
                                        var queueItem = factory.CreateCheckoutEstimateQueueItem(checkoutitem.Identifier,
                                            checkoutitem.ProfileCode);
                                        queue.Insert(queueItem);
                                    }
                                }
                                break;
                            // The stored retain-status flag and correction info go to the factory
                            // together with the identifier and profile code.
                            case GlobalQueueTaskType.SupplementalCorrectionCheckout:
                                {
                                    var factory = IoCContainer.Instance.Resolve<IGlobalQueueItemFactory>();
                                    var suppCourCheckoutitem =
                                        Newtonsoft.Json.JsonConvert.DeserializeObject<SuppCorrCheckoutQueueItem>(Data);
                                    if (suppCourCheckoutitem.UserXid == userXid &&
                                        suppCourCheckoutitem.InstanceId == instance)
                                    {
                                        var queueItem = factory.CreateSupplementalCorrectionCheckoutItem(
                                            suppCourCheckoutitem.Identifier,
                                            suppCourCheckoutitem.ProfileCode,
                                            suppCourCheckoutitem.RetainProjectStatus,
                                            suppCourCheckoutitem.SupplementCorrectionInfo);
                                        queue.Insert(queueItem);
                                    }
                                }
                                break;
                            // Thumbnail items are queued as the deserialized objects themselves,
                            // with no factory step.
                            case GlobalQueueTaskType.DownloadThumbnail:
                                {
                                    var downloadThumbItem =
                                        Newtonsoft.Json.JsonConvert.DeserializeObject<DownloadThumbnailQueueItem>(Data);
                                    if (downloadThumbItem.UserXid == userXid && downloadThumbItem.InstanceId == instance)
                                    {
                                        queue.Insert(downloadThumbItem);
                                    }
                                }
                                break;

                            case GlobalQueueTaskType.DownloadVideoThumbnails:
                            {
                                var downloadThumbItem =
                                    Newtonsoft.Json.JsonConvert.DeserializeObject<DownloadVideoThumbnailsQueueItem>(
                                        Data);
                                if (downloadThumbItem.UserXid == userXid &&
                                    downloadThumbItem.InstanceId == instance)
                                {
                                    queue.Insert(downloadThumbItem);
                                }
                            }
                                break;

                            // Only the Identifier is taken from the stored JSON; its private state
                            // reference is not serialized, so the task that is queued comes from
                            // the factory.
                            case GlobalQueueTaskType.NotificationStatusChange:
                            {
                                var factory = IoCContainer.Instance.Resolve<IGlobalQueueItemFactory>();
                                var updateNotificationItem = Newtonsoft.Json.JsonConvert.DeserializeObject<UpdateNotificationsQueueItem>(Data);
                                if (updateNotificationItem.UserXid == userXid && updateNotificationItem.InstanceId == instance)
                                {
                                    IGlobalQueueTask queueItem = factory.CreateUpdateNotificationTask(updateNotificationItem.Identifier);
                                    queue.Insert(queueItem);
                                }
                            }
                                break;

                            // SuperItemsDownload rows are read but never queued, and Insert
                            // refuses to store them. Any type without a case is skipped the same
                            // way.
                            case GlobalQueueTaskType.SuperItemsDownload:
                                break;
                        }
                    }
                }
            }
            return queue.Count() > countBefore;
        }

        private bool IsValidQueueItem(CheckoutProjectQueueItem item, long userXid, long instance)
        {
            return item.UserXid == userXid && item.InstanceId == instance;
        }


        public bool Load(ISyncQueue<IGlobalQueueTask> queue, IXm8State xm8State)
        {
            if (_db == null)
                return false;
            try
            {
                if (!CheckIfTableExists())
                    return false;
                // The instance comes from xm8State.Instance and is compared with the InstanceId
                // stored in each task's JSON.
                return EnqueueItemsFromDatabase(xm8State.UserXid, xm8State.Instance, queue);
            }
            catch (Exception e)
            {
                // An exception from parsing, decoding or deserializing ends the load; rows already
                // processed stay queued, and the exception goes to a registered handler if one
                // resolves.
                IoCContainer.Instance.Resolve<IQueueLoaderExceptionHandler>()?.HandleLoadException(this, e);
                return false;
            }
        }

        /// <summary>
        /// Delete the entry in the database based on a given queue item.
        /// </summary>
        public void Delete(IGlobalQueueTask item)
        {
            // The log entry is written before the delete runs, so it is recorded even if the
            // command throws.
            QueueLogger.DeletedFromDatabase(item.Type.ToString());
            using (var cmd = _db.CreateCommand())
            {
                // Matching on Id alone removes the row whatever its type, since Id is the table's
                // only key.
                cmd.CommandText = "DELETE FROM GlobalQueue " +
                                  "WHERE Id=@id";
                cmd.Parameters.AddWithValue("@id", item.Identifier ?? string.Empty);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Insert a given item into the database.
        /// </summary>
        public void Insert(IGlobalQueueTask item)
        {
            //Prevention, though the item should still be removed from the queue after processed
            if (item.Type == GlobalQueueTaskType.SuperItemsDownload)
            {
                return;
            }
            QueueLogger.InsertedToDatabase(item.Type.ToString());
            // The whole task object is serialized, so the serialized form has to include UserXid
            // and InstanceId, the fields EnqueueItemsFromDatabase filters on; a single backslash
            // in the JSON is stored as two.
            string data = Newtonsoft.Json.JsonConvert.SerializeObject(item).Replace("\\", "\\\\");
            // Encoding.ASCII writes any non-ASCII character as a question mark before Base64
            // encoding.
            string payload = Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(data));
            using (var cmd = _db.CreateCommand())
            {
                cmd.CommandText = "INSERT INTO GlobalQueue (Id, Type, Data) " +
                                  "VALUES (@id, @type, @data)";
                cmd.Parameters.AddWithValue("@id", item.Identifier ?? string.Empty);
                // The type is stored by name, not by number, to match the Enum.Parse in the
                // loader.
                cmd.Parameters.AddWithValue("@type", item.Type.ToString());
                cmd.Parameters.AddWithValue("@data", payload);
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
