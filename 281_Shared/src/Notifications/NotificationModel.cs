/*
 * Wraps the local notifications table for the user xid and instance captured at construction. It
 * reads records by status, date range and paging, always newest first. It changes a record's
 * status in both the table and the queue handler. It merges notifications downloaded from the
 * server into the table. Every insert or update that the table accepts publishes
 * NotificationAddOrUpdateMessage, with a flag telling inserts from updates.
 * NotificationChangesHandler consumes that message. Keys of records not seen before are collected
 * in NewNotifications.
 */
using Core.Interface.ITables;
using Core.Sys;
using Newtonsoft.Json;
using Shared.IoC;
using Shared.Messages;
using Shared.Networking.Api;
using Shared.Networking.Bridge;
using Shared.Networking.Errors;
using Shared.Res;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TinyMessenger;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;

namespace Shared.Notifications
{
    public class NotificationModel
    {
        INotificationQueueHandler _queueHandler;
        /// <summary>
        /// The remote download covers the last 60 days, counted back from the local clock.
        /// </summary>
        static readonly TimeSpan _defaultSpan = TimeSpan.FromDays(60.0);
        INotifications _notificationsTable;
        /// <summary>
        /// Keys are appended whenever a record was not yet in the table. Nothing in this class
        /// removes them, so the list grows across downloads on the same model.
        /// </summary>
        public List<NotificationKey> NewNotifications { get; set; } = new List<NotificationKey>();
        int _instance;
        long _xid;

        readonly ITinyMessengerHub _messengerHub;


        public NotificationModel(IXm8State xm8State, INotificationQueueHandler queueHandler , ITinyMessengerHub messengerHub = null)
        {
            // Table, instance and xid are read once here. A later change of user or instance in
            // the state is not seen by an existing model.
            _notificationsTable = xm8State.CoreTables.Notifications;

            _instance = xm8State.Instance;

            _xid = xm8State.UserRecord.UserDoc.Xid;

            _queueHandler = queueHandler;

            _messengerHub = messengerHub ?? IoCContainer.Instance.Resolve<ITinyMessengerHub>();
        }

        /// <summary>
        /// Queries include records of this instance as well as the instance of the current state.
        /// </summary>
        const int _defaultInstance = 0;

        public NotificationRecord GetRecord(string notificationId)
        {
            // Lookups by ID always use a remote (non-local) key.
            NotificationKey key = new NotificationKey
            {
                Local = false,
                ID = notificationId,
            };
            NotificationRecord record;
            _notificationsTable.GetRecord(key, out record);

            return record;
        }

        public List<NotificationRecord> GetRecords(params NotificationStatus[] statuses)
        {
           // No paging and no date bounds are applied, only the status filter.
           return GetRecords(null, null, null, null, statuses);
        }

        public List<NotificationRecord> GetRecords(int? firstRow, int? max, XWDateTime startDate, XWDateTime endDate, params NotificationStatus[] statuses)
        {
            var xids = new List<long> { _xid };
            var instances = new List<int> {_instance, _defaultInstance};

            var queryParams = new NotificationsPagedQueryParams
            {
                FirstRow = firstRow ?? -1,
                MaxRows = max ?? -1,
                OrderBy = NotificationsColumnEnum.Created,
                Descending = true,
            };
            // With no statuses the params array is empty rather than null, so an empty list is
            // passed. GetRecordsFromDate relies on this path.
            var notificationStatuses = statuses?.Select(x => (int)x).ToList();


            // Both overloads restrict the query to the single xid and the two instances built
            // above.
            return _notificationsTable.GetRecs(null, xids, instances, startDate, endDate, null, notificationStatuses, queryParams);

        }

        public List<NotificationRecord> GetRecordsFromDate(XWDateTime date, int? max)
        {
            // The window is one day from the given moment. A date at midnight spans to the next
            // midnight, while a date at 15:00 spans to 15:00 the next day.
            var endDate = date.AddDays(1);

            return GetRecords(null, max, date, endDate);
        }

        public void DismissAllNotifications()
        {
            // Each record goes through ChangeNotificationStatus, so the table and the queue
            // handler are updated once per record.
            foreach (var record in GetRecords(NotificationStatus.NewAndUnregistered, NotificationStatus.Unread))
            {
                ChangeNotificationStatus(record, NotificationStatus.Cleared);
            }
        }

        public void ChangeNotificationStatus(NotificationKey key, NotificationStatus status)
        {
            // A null key is ignored without error.
            if (key != null)
            {
                List<NotificationKey> keys = new List<NotificationKey> { key };
                // The table is updated before the queue handler is told about the same change.
                _notificationsTable.ChangeStatus(keys, (int)status);

                _queueHandler.ChangeStatus(key, status);
            }
        }

        public void ChangeNotificationStatus(string id, NotificationStatus status)
        {
            NotificationKey key = new NotificationKey
            {
                ID = id,
                Local = false,
            };

            ChangeNotificationStatus(key, status);
        }

        public void RemoteNotificationRecieved(NotificationRecord notificationRec)
        {
            // A NotificationRecord serves directly as its own key, for the table and for
            // NewNotifications.
            var key = notificationRec;
            // Existence is checked before AddOrUpdate so that the flag describes the state before
            // the write. The same flag goes to the table and to subscribers.
            var exists = _notificationsTable.Exists(key);

            if (!exists)
            {
                NewNotifications.Add(key);
            }

            if (_notificationsTable.AddOrUpdate(exists, key, notificationRec))
            {
                // The publish is not awaited, so handlers may run after this method returns.
                _messengerHub?.PublishAsync(new NotificationAddOrUpdateMessage(this, key, exists));
            }
        }

        public async Task DownloadRemoteNotificationsAsync()
        {
            // The download does not start until the queue handler reports its queue processed. A
            // false result aborts before any network call.
            var queued = await _queueHandler.WaitForQueueToBeProcessed();

            if (!queued)
            {
                throw new NetworkTaskException(NetworkTaskException.ErrorType.UnspecifiedNetworkFailure, RS.SERVER_COMMUNICATION_ERROR_UNKNOWN_NOTIFICATION_STATUS_IN_QUEUE);
            }

            var bridge = NetworkApi.Resolve<INotificationApi>(null, null);
            var date = new XWDateTime(DateTime.Now.Subtract(_defaultSpan));

            // Because of ConfigureAwait(false), HandleNotificationsReceived may run on a thread
            // other than the caller's.
            var notifications = await bridge.Execute<List<Notification>>
                (api => api.GetNotificationsSince(date.DateTime, true)).ConfigureAwait(false);

            HandleNotificationsReceived(notifications);
        }

        public void HandleNotificationsReceived(IEnumerable<Notification> notifications)
        {
            // Null input passes through as null and returns early. Notifications without a Message
            // are dropped before conversion, which dereferences Message.
            notifications = FilterInvalidNotificationTypes(notifications);
            if (notifications == null)
            {
                return;
            }

            foreach (var note in notifications)
            {
                var record = ConvertNotificationToRecord(note);
                var exists = _notificationsTable.Exists(record);
                if (!exists)
                {
                    NewNotifications.Add(record);
                }
                // The converted record is both key and value, mirroring
                // RemoteNotificationRecieved.
                if (_notificationsTable.AddOrUpdate(exists, record, record))
                {
                    _messengerHub?.PublishAsync(new NotificationAddOrUpdateMessage(this, record, exists));
                }
            }

        }

        NotificationRecord ConvertNotificationToRecord(Notification note)
        {
            return new NotificationRecord
            {
                Local = false,
                ID = note.Id,
                Xid = note.ToXid,
                Instance = note.InstanceId,
                From = note.Message.From,
                Created = new XWDateTime(note.Created, SaveFormat.ExternalJSON),
                Sent = note.Sent != null ? new XWDateTime(note.Sent.Value, SaveFormat.ExternalJSON) : null,
                Type = (int)note.Message.NotificationType,
                Subject = note.Message.Title,
                Body = JsonConvert.SerializeObject(note.Message),
                Status = (int)note.Status
            };

        }

        IEnumerable<Notification> FilterInvalidNotificationTypes(IEnumerable<Notification> notifications)
        {
            if (notifications == null)
            {
                return null;
            }

            // Where is lazy, so the filter runs during the foreach in HandleNotificationsReceived.
            return notifications.Where(x => x.Message != null);
        }
    }
}
