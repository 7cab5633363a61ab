/*
 * Turns each incoming Firebase data message into a stored, a visible and a broadcast notification.
 * The message data is deserialized, stamped with its send time and saved. It goes through the
 * notification model when the global state exists, or into preferences as JSON otherwise. The same
 * data is copied into a launch intent and posted to the tray on a channel chosen by notification
 * type. The notification id is then sent out as an in-app local broadcast. Messages with null data
 * get no handling beyond the log line.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.Util;
using Android.Support.V4.Content;
using Android.Support.V4.App;
using Core.Interface.ITables;
using Firebase.Messaging;
using Newtonsoft.Json;
using Shared.Data;
using Shared.Notifications;
using EldeRex.Notifications;

namespace EldeRex.AndroidShared.Services.Firebase
{
  [Service(Exported = false), IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
  public class XactFirebaseMessagingService : FirebaseMessagingService
  {
    const string TAG = "XactFirebaseMessagingService";
    // Used both as the pending intent request code and as the tray notification id, so each new
    // notification replaces the previous one in the tray.
    const int NotificationRequestCode = 1324;
      
    public override void OnMessageReceived(RemoteMessage message)
    {
      base.OnMessageReceived(message);
      Log.Debug(TAG, $"Remote Message From: {message.From}");

      SendNotification(message);
    }
      
    private void SendNotification(RemoteMessage message)
    {
      if (message.Data != null)
      {
        NotificationData data = NotificationData.DeserializeData(message.Data);
        data.SentTime = message.SentTime;

        SaveToDatabase(data);

        var intent = IntentWithExtras(message.Data);
        var channel = new NotificationChannelHelper().GetChannelId(data.Message.NotificationType);
        PostToNotificationTray(data, intent, channel);
        // The epoch milliseconds are converted to a UTC DateTime, so the broadcast time equals the
        // send time.
        BroadcastNotificationArrival(data.Id, System.DateTimeOffset.FromUnixTimeMilliseconds(message.SentTime).UtcDateTime);
      }
    }

    private Intent IntentWithExtras(IDictionary<string, string> data, System.Type type = null)
    {
      // With no type given, the app's launch intent is used. ClearTop brings an already running
      // instance of the target activity to the front and closes the activities above it.
      var intent = type != null ? new Intent(this, type) : PackageManager.GetLaunchIntentForPackage(PackageName);
      intent.AddFlags(ActivityFlags.ClearTop);

      // Every data entry becomes a string extra under its own key, so the launched activity
      // receives the raw message fields.
      foreach (var key in (data?.Keys))
        intent.PutExtra(key, data[key]);
      return intent;
    }

    private void SaveToDatabase(NotificationData notificationData)
    {
      NotificationRecord record = notificationData.MakeRecord();

      if (GlobalXm8StateWrapper.Xm8State != null)
      {
        var notificationModel = new Shared.Notifications.NotificationModel(GlobalXm8StateWrapper.Xm8State,
                              new NotificationQueueHandler());

        notificationModel.RemoteNotificationRecieved(record);
      }
      else //if the app is in the background we will cache the notifications locally.
      {
        // This is a read, append and write back: the stored list is copied, the record's JSON is
        // added, and the whole list is saved again.
        var preferences = Preferences.Instance;
        var storeNotifications = preferences.NotificationsWhileClosed?.ToList() ?? new List<string>();
        storeNotifications.Add(JsonConvert.SerializeObject(record));
        preferences.NotificationsWhileClosed = storeNotifications;
      }
    }


    private void BroadcastNotificationArrival(string notificationId, System.DateTime createdDateTime)
    {
      var broadcastIntent = new Intent("PushNotificationArrival");
      broadcastIntent.PutExtra("PushNotificationId", notificationId);
      // The "O" format writes the round-trip ISO 8601 form, which receivers can parse back without
      // losing the UTC kind.
      broadcastIntent.PutExtra("CreatedDateTime", createdDateTime.ToString("O"));
      LocalBroadcastManager
        .GetInstance(Application)
        .SendBroadcast(broadcastIntent);
    }

    private void PostToNotificationTray(
      NotificationData notificationData, Intent intent, string channelId)
    {
      // UpdateCurrent replaces the extras of an existing pending intent with this message's
      // extras, and OneShot lets the intent fire only once.
      var pendingIntent = PendingIntent
        .GetActivity(this, NotificationRequestCode, intent, PendingIntentFlags.OneShot | PendingIntentFlags.UpdateCurrent);

      var notificationSoundUri = RingtoneManager.GetDefaultUri(RingtoneType.Notification);
      var notificationBuilder = new NotificationCompat.Builder(this, channelId);
      notificationBuilder
        .SetSmallIcon(Resource.Drawable.notification_icon)
        .SetLargeIcon(BitmapFactory.DecodeResource(Resources, Resource.Drawable.android_phone))
        .SetContentTitle(notificationData.Message.Title)
        .SetContentText(notificationData.Message.Summary)
        .SetAutoCancel(true)
        .SetSound(notificationSoundUri)
        .SetContentIntent(pendingIntent)
        .SetVisibility(NotificationCompat.VisibilityPrivate);      

      NotificationManager.FromContext(this).Notify(NotificationRequestCode, notificationBuilder.Build());
    }
  }
}
