using Core.Interface.ITables;
using TinyMessenger;

namespace Shared.Messages
{
	/// <summary>
	/// Sent when a new notification has been added or an existing notification has been updated
	/// </summary>
	public class NotificationAddOrUpdateMessage : TinyMessageBase
	{
		/// <summary>
		/// Exists is true when an existing notification was updated and false when a new one was
		/// added.
		/// </summary>
		public NotificationAddOrUpdateMessage(object sender, NotificationRecord notification, bool exists) : base(sender)
		{
			NotificationRecord = notification;
			Exists = exists;
		}

		/// <summary>
		/// The added or updated notification
		/// </summary>
		public NotificationRecord NotificationRecord { get; }

		/// <summary>
		/// Updated indicator
		/// </summary>
		public bool Exists { get; }
	}
}
