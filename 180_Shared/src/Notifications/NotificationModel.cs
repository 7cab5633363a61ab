/*
 * Keeps the local notification table in step with the server for the current user and instance.
 * Reads query the table filtered to the user's xid and to the current or default instance, newest
 * first. Status changes are written to the table, then queued for the server through the queue
 * handler. Downloads wait for queued status updates, then fetch 60 days of server notifications;
 * each incoming record, downloaded or pushed in, is added or updated locally, collected in
 * NewNotifications when new, and announced on the messenger hub.
 */
using Core.Interface.ITables;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ixrerio.Interface.ITables;
using Core.Sys;
using Shared.SyncQueue.Interfaces.Global;
using Shared.Logging;
using Ixrerio.Data.NetworkingModels;
using Shared.Networking.Api;
using Shared.Networking.Errors;
using Shared.Res;
using Shared.IoC;
using TinyMessenger;
using Shared.Messages;
using Newtonsoft.Json;

namespace Shared.Notifications
{
    public class NotificationModel
    {
        /// <summary>
        /// How far back DownloadRemoteNotifications fetches from the server.
        /// </summary>
        private static readonly TimeSpan _defaultSpan = TimeSpan.FromDays(60);

        /// <summary>
        /// Receives each record that was absent from the table on arrival; this class only appends
        /// to it.
        /// </summary>
        public List<NotificationKey> NewNotifications { get; set; } = new List<NotificationKey>();
        
        private INotificationQueueHandler _queueHandler;
        private INotifications _notificationsTable;
        private int _instance;
        private long _xid;
        private readonly ITinyMessengerHub _messengerHub;
        /// <summary>
        /// Instance 0 is queried alongside the user's own instance, so records stored under it show
        /// in every query.
        /// </summary>
        private const int _defaultInstance = 0;

        public NotificationModel(IXm8State xm8State, INotificationQueueHandler queueHandler, ITinyMessengerHub messengerHub = null)
        {
            _notificationsTable = xm8State.CoreTables.Notifications;
            _instance = xm8State.Instance;
            _xid = xm8State.UserRecord.UserDoc.Xid;
            _queueHandler = queueHandler;
            // Without an explicit hub, the container's registered hub is used.
            _messengerHub = messengerHub ?? IoCContainer.Instance.Resolve<ITinyMessengerHub>();
        }

        public NotificationRecord GetRecord(string notificationId)
        {
            // Local = false marks a server-side notification key.
            NotificationKey key = new NotificationKey() { Local = false, ID = notificationId };
            NotificationRecord rec;
            _notificationsTable.GetRecord(key, out rec);
            return rec;
        }

        public List<NotificationRecord> GetRecords(params Ixrerio.Data.NetworkingModels.NotificationStatus[] statuses)
        {
            return GetRecords(null, null, null, null, statuses);
        }

        public List<NotificationRecord> GetRecords(int? firstRow, int? max, XWDateTime startDate, XWDateTime endDate, params NotificationStatus[] statuses)
        {
            List<long> xids = new List<long>() { _xid };
            List<int> instances = new List<int>() { _instance, _defaultInstance };
            // Absent paging values are passed to the table as -1; results are ordered by creation
            // time, newest first.
            NotificationsPagedQueryParams pagingParams = new NotificationsPagedQueryParams()
            {
                FirstRow = firstRow ?? -1,
                MaxRows = max ?? -1,
                OrderBy = NotificationsColumnEnum.CreatedTime,
                Descending = true
            };
            // A null statuses array gives a null list, but a call with no statuses gives an empty
            // list, since params supplies an empty array.
            var sts = statuses?.Select(x => (int)x).ToList();
            return _notificationsTable.GetRecs(null, xids, instances, startDate, endDate, null, sts, pagingParams);
        }

        public List<NotificationRecord> GetRecordsFromDate(XWDateTime date, int? max)
        {
            // Covers one day from date: a date at midnight gives an end exactly 24 hours later; no
            // status filter is passed.
            XWDateTime end = date.AddDays(1);            
            return GetRecords(null, max, date, end);
        }

        public void DismissAllNotifications()
        {
            // Only unread and read records change; each one costs a table update and a separate
            // queued server task.
            var notifications = GetRecords(NotificationStatus.unread, NotificationStatus.read);

            foreach (NotificationRecord notification in notifications)
            {
                ChangeNotificationStatus(notification, NotificationStatus.dismissed);
            }
        }

        public void ChangeNotificationStatus(NotificationKey key, NotificationStatus status)
        {
            if (key==null)
                return;
            List<NotificationKey> keys = new List<NotificationKey>() { key };
            // The local table is updated before the server task is queued, so the new status stays
            // local even if enqueueing fails, which the queue handler only logs.
            _notificationsTable.ChangeStatus(keys, (int)status);
            _queueHandler.ChangeStatus(key, status);
        }

        public void ChangeNotificationStatus(string id, NotificationStatus status)
        {
            NotificationKey key = new NotificationKey() { ID = id, Local = false };
            ChangeNotificationStatus(key, status);
        }

        public void RemoteNotificationRecieved(NotificationRecord notificationRec)
        {
            NotificationRecord newRecord = notificationRec;
            // Existence is checked before AddOrUpdate so the flag records whether the row was new;
            // handlers use it to react only to first arrivals.
            bool exists = _notificationsTable.Exists(newRecord);
            if (!exists)
            {
                NewNotifications.Add(newRecord);
            }

            // Published only when AddOrUpdate reports a change, and asynchronously, so subscribers
            // run outside this call.
            if (_notificationsTable.AddOrUpdate(exists, newRecord, notificationRec))
            {
                _messengerHub?.PublishAsync(new NotificationAddOrUpdateMessage(this, newRecord, exists));
            }
        }

        public async Task DownloadRemoteNotifications()
        {
            // Status updates still queued must be sent first so the server's copies already
            // reflect them; if any remain, the download is abandoned with an exception.
            var result = await _queueHandler.WaitForQueueToBeProcessed();

            if (!result)
            {
                throw new NetworkTaskException(NetworkTaskException.ErrorType.GENERAL, RS.SERVER_COMMUNICATION_ERROR_UNKNOWN_NOTIFICATION_STATUS_IN_QUEUE, null);
            }

            var networkApi = NetworkApi.Resolve<INotificationApi>();

            // Starts 60 days before the current local time.
            XWDateTime date = new XWDateTime(DateTime.Now.Subtract(_defaultSpan), SaveFormat.Serialize);
            IEnumerable<Notification> notifications = await networkApi.Execute(api => api.GetNotificationsSince(date.DateTime, true));

            // Drops notifications without a Message, which ConvertNotificationToRecord
            // dereferences; a null result from the API stays null and is caught below.
            notifications = FilterInvalidNotificationTypes(notifications);


            if (notifications == null) return;

            //download server notifications                                
            foreach (Notification note in notifications)
            {
                NotificationRecord newRecord = ConvertNotificationToRecord(note);

                bool exists = _notificationsTable.Exists(newRecord);
                if (!exists)
                {
                    NewNotifications.Add(newRecord);
                }

                // Same add-or-update and publish steps as RemoteNotificationRecieved, applied to
                // each downloaded note.
                if (_notificationsTable.AddOrUpdate(exists, newRecord, newRecord))
                {
                    _messengerHub?.PublishAsync(new NotificationAddOrUpdateMessage(this, newRecord, exists));
                }
            }
        }

        private NotificationRecord ConvertNotificationToRecord(Notification note)
        {
            // Sent stays null when the server has none; Body keeps the whole message as JSON,
            // which ProjectNotification.Create later parses.
            NotificationRecord record = new NotificationRecord()
            {
                Local = false,
                ID = note.Id,
                Xid = note.ToXid,
                Instance = note.InstanceId,
                From = note.Message.From,
                Created = new XWDateTime(note.Created, SaveFormat.DateTime),
                Sent = note.Sent == null ? null : new XWDateTime((DateTime)note.Sent, SaveFormat.DateTime),
                Type = (int)note.Message.NotificationType,
                Subject = note.Message.Title,
                Body = JsonConvert.SerializeObject(note.Message),
                Status = (int)note.Status
            };

            return record;
        }

        private IEnumerable<Notification> FilterInvalidNotificationTypes(IEnumerable<Notification> notifications)
        {
            //remove invalid notification types
            return notifications?.Where(x => x.Message!=null);
        }
    }
}
