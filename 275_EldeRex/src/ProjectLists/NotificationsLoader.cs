/*
 * Checks on a background thread whether the notification model has any records for the default
 * NotificationStatus value and returns that boolean as the load result.
 */
using Android.Content;
using Android.Runtime;
using Android.Support.V4.Content;
using Shared.Data;
using Shared.Notifications;
using System.Linq;
using Ixrerio.Data.NetworkingModels;

namespace EldeRex.ProjectLists
{
	class NotificationsLoader : AsyncTaskLoader
	{
		private readonly NotificationModel _notificationModel
			= new NotificationModel(GlobalXm8StateWrapper.Xm8State,
									new NotificationQueueHandler(),
									null);

		public NotificationsLoader(Context context) : base(context)
		{ }

		protected override void OnStartLoading()
		{
			// Every start request forces a new background load. No cached result is delivered
			// first.
			ForceLoad();
		}

		public override Java.Lang.Object LoadInBackground()
		{
			return _notificationModel.GetRecords(default(NotificationStatus)).Any();
		}
	}
}
