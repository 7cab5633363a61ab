/*
 * Turns a stored NotificationRecord into a typed notification that carries its decoded
 * ProjectMessage, or a failed result.
 */
using System;
using Core.Interface.ITables;
using Core.Sys;
using Newtonsoft.Json.Linq;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Notifications
{
	public class ProjectNotification : NotificationRecord
	{
		private const int AssignmentMessageType = 2001;

		private ProjectNotification(NotificationRecord notification, ProjectMessage projectMessage) :
			base(notification)
		{
			ProjectMessage = projectMessage;
		}

		/// <summary>
		/// Create ProjectNotification from NotificationRecord
		/// </summary>
		public static Result<ProjectNotification> Create(NotificationRecord notification)
		{
			// Only records of type 2001 are considered, and their JSON "$type" must name
			// ProjectMessage. The parse runs before the try, so a body that is not JSON throws to
			// the caller, while a deserialize error becomes a failed result.
			if (AssignmentMessageType == notification.Type)
			{
				var jObject = JObject.Parse(notification.Body);
				if (jObject["$type"]?.Value<string>().Contains(nameof(ProjectMessage)) != true)
				{
					return Result<ProjectNotification>.Fail();
				}

				try
				{
					var message = NotificationExtensions.DeserializeMessage(notification) as ProjectMessage;
					return new ProjectNotification(notification, message).ToResult();
				}
				catch (Exception)
				{
				}
			}
			
			return Result<ProjectNotification>.Fail();
		}

		public ProjectMessage ProjectMessage { get; }
	}
}
