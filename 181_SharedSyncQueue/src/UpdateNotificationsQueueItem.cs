/*
 * Queue task that sends the status of a locally stored notification to the server. Process looks
 * the notification up by Identifier through a NotificationModel built on the state given to the
 * constructor, then calls the notification API. It maps the outcome to a queue response: Success,
 * Postpone when the internet connection is lost, or Delete on other network errors or when no
 * record is found. The serialized properties are the data the global persistor saves and filters
 * on.
 */
using System;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Shared.IoC;
using Shared.Logging;
using Shared.Networking.Api;
using Shared.Networking.Errors;
using Shared.Notifications;
using Shared.SyncQueue.Interfaces.Data;
using Shared.SyncQueue.Interfaces.Global;
using TinyMessenger;
using Ixrerio.Interface.ITables;

namespace Shared.SyncQueue
{
    public class UpdateNotificationsQueueItem : IGlobalQueueTask
    {

        public UpdateNotificationsQueueItem(IXm8State xm8State)
        {
            // The state is kept only in memory; this private member has no JsonProperty, so it is
            // not serialized, and an instance made by the parameterless constructor has no state.
            _xm8State = xm8State;
            // UserCode and UserXid are taken from the state; InstanceId is left at 0 unless it is
            // assigned afterwards.
            UserCode = xm8State.UserCode;
            UserXid = xm8State.UserXid;
        }

        /// <summary>
        /// Entry point for JSON deserialization
        /// </summary>
        public UpdateNotificationsQueueItem()
        {
        }

        [JsonProperty] public string Identifier { get; set; }
        [JsonProperty] public int InstanceId { get; set; }
        [JsonProperty] public string UserCode { get; private set; }
        [JsonProperty] public long UserXid { get; private set; }
        /// <summary>
        /// Fixed type that GlobalQueuePersistor uses to pick the NotificationStatusChange case on
        /// load.
        /// </summary>
        [JsonProperty] public GlobalQueueTaskType Type { get; } = GlobalQueueTaskType.NotificationStatusChange;
        private IXm8State _xm8State { get; set; }
        public async Task<BasicQueueTaskResponse> Process()
        {
            var notificationModel = new NotificationModel(_xm8State, new NotificationQueueHandler(), IoCContainer.Instance.Resolve<ITinyMessengerHub>());
            var notification = notificationModel.GetRecord(Identifier);
            if (notification != null)
            {
                try
                {
                    await NetworkApi.Resolve<INotificationApi>().Execute(api => api.ChangeNotificationStatus(Identifier, notification.Status, string.Empty));
                    return new BasicQueueTaskResponse {Response = BasicQueueResponse.Success};
                }
                catch (NetworkTaskException e)
                {
                    // A lost connection keeps the task for a later attempt; any other network
                    // error is logged and the task is dropped. Exceptions of other types are not
                    // caught here.
                    if (e.Error == NetworkTaskException.ErrorType.LostInternet)
                    {
                        return new BasicQueueTaskResponse { Response = BasicQueueResponse.Postpone };
                    }

                    var mobileLogger = IoCContainer.Instance.Resolve<IMobileLogger>();
                    mobileLogger.Log(MessageLevel.Error, MessageSensitivity.Anonymous, $"Something has gone wrong with the notification {notification.ID}. It has a body of {notification.Body} and it's from {notification.From}. " +
                        $"It was created {notification.Created}, and sent on {notification.Sent}. It is of type {notification.Type}");
                    mobileLogger.LogException(e);
                    return new BasicQueueTaskResponse { Response = BasicQueueResponse.Delete, Exception = e };
                }
            }
            // With no local record there is nothing to send, so the task is deleted.
            return new BasicQueueTaskResponse { Response = BasicQueueResponse.Delete };
        }
    }
}
