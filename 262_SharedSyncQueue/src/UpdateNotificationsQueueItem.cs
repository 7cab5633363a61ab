/*
 * A global queue task that sends a notification's locally stored status to the notification API.
 * Process looks up the record by Identifier and returns Success once the call completes. It
 * returns Halted when the network error is of the halted type. Any other network error is logged
 * with the notification's details and returned as Error along with the exception. A missing record
 * also gives Error.
 */
using System;
using System.Threading.Tasks;
using Core.Interface.ITables;
using Newtonsoft.Json;
using Shared.Logging;
using Shared.Networking.Api;
using Shared.Networking.Errors;
using Shared.Notifications;
using Shared.SyncQueue.Interfaces.Data;
using Shared.SyncQueue.Interfaces.Global;
using TinyMessenger;
using Ixrerio.Interface.ITables;
using Shared.IoC;

namespace Shared.SyncQueue
{
	public class UpdateNotificationsQueueItem : IGlobalQueueTask
	{
		public UpdateNotificationsQueueItem(IXm8State xm8State)
		{
			_xm8State = xm8State;

			UserCode = _xm8State.UserCode;
			UserXid = _xm8State.UserXid;
		}

		/// <summary>
		/// This constructor leaves the state, user code and user ID unset.
		/// </summary>
		public UpdateNotificationsQueueItem()
		{
		}
		[JsonProperty]
		public GlobalQueueTaskType Type { get; } = GlobalQueueTaskType.UpdateNotifications;

		[JsonProperty]
		public string Identifier { get; set; }

		[JsonProperty]
		public int InstanceId { get; set; }

		[JsonProperty]
		public string UserCode { get; private set; }

		[JsonProperty]
		public long UserXid { get; private set; }

		/// <summary>
		/// Has no JsonProperty and is private, so Newtonsoft.Json neither writes nor restores it;
		/// only the constructor that takes a state sets it.
		/// </summary>
		private IXm8State _xm8State { get;  set; }

		public async Task<BasicQueueTaskResponse> Process()
		{
			BasicQueueTaskResponse response;

			NotificationModel notificationModel = new NotificationModel(_xm8State, new 
				NotificationQueueHandler(), IoCContainer.Instance.Resolve<ITinyMessengerHub>());
			// The record is read from local storage, so the status that gets sent is whatever is
			// stored at the moment Process runs.
			NotificationRecord notification = notificationModel.GetRecord(Identifier);

			if (notification != null)
			{
				try
                {
					await NetworkApi.Resolve<INotificationApi>().Execute(api => api.ChangeNotificationStatus(this.Identifier, notification.Status, ""));
					return new BasicQueueTaskResponse
					{
						Response = BasicQueueResponse.Success
					};
				}
				catch (NetworkTaskException e)
				{
					// A halted error is returned without any logging, while every other network
					// error is logged below before returning Error.
					if (e.Error == NetworkTaskException.ErrorType.Halted)
					{
						return new BasicQueueTaskResponse
						{
							Response = BasicQueueResponse.Halted
						};
					}

					var logger = IoCContainer.Instance.Resolve<IMobileLogger>();
					string logMessage = "Something has gone wrong with the notification " + notification.ID + ". It has a body of " + notification.Body + " and it's from " + notification.From + ". " + 
						String.Format("It was created {0}, and sent on {1}. It is of type {2}", notification.Created, notification.Sent, notification.Type);

					logger.Log(MessageLevel.Warning, MessageSensitivity.NonSensitiveOnly, logMessage);
					logger.LogException(ExceptionLevel.Handled, e);

					return new BasicQueueTaskResponse
					{
						Response = BasicQueueResponse.Error,
						Exception = e
					};
				}


			}

			// This is reached only when no record exists for Identifier. It returns Error without
			// an exception and without calling the API.
			response = new BasicQueueTaskResponse
			{
				Response = BasicQueueResponse.Error
			};
			return response;
		}
	}
}
