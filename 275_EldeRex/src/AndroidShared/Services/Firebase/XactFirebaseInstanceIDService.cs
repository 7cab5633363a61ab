/*
 * Handles Firebase token refreshes by storing the new token in preferences and sending it to the
 * server off the calling thread. Remote notifications are downloaded only after that send task
 * completes normally. The send method catches every exception, so a failed upload still completes
 * normally and the download still runs.
 */
using System.Threading.Tasks;
using Android.App;
using Android.Util;
using Shared.Data;
using Shared.Networking.Api;
using Firebase.Iid;
using Shared.Notifications;

namespace EldeRex.AndroidShared.Services.Firebase
{
  [Service(Exported = false), IntentFilter(new[] { "com.google.firebase.INSTANCE_ID_EVENT" })]
  public class XactFirebaseInstanceIDService : FirebaseInstanceIdService
  {
    const string TAG = "XactFirebaseInstanceIDService";

    public override void OnTokenRefresh()
    {
      var refreshedToken = FirebaseInstanceId.Instance.Token;
      Log.Debug(TAG, "Refreshed token: " + refreshedToken);

      UpdateRegistrationToken(refreshedToken);
    }

    private void UpdateRegistrationToken(string token)
    {
      Preferences.Instance.PushId = token;

      // Task.Run with an async lambda returns a task for the whole send, so the continuation waits
      // for the server call itself rather than just its start.
      Task.Run(() => SendRegistrationToServerAsync(token))
        .ContinueWith((antecedent) => SyncRemoteNotificationsAsync(), TaskContinuationOptions.OnlyOnRanToCompletion);
    }

    async Task SendRegistrationToServerAsync(string token)
    {
      try
      {
        string deviceId = Preferences.Instance.GetDeviceId();
        await NetworkApi
          .Resolve<IUserApi>()
          .Execute(api => api.UpdatePushId(deviceId, token, string.Empty));
      }
      catch (System.Exception ex)
      {
        Log.Info(TAG, "Error in UpdateRegistrationToken: " + ex.Message);
      }
    }

    async Task SyncRemoteNotificationsAsync()
    {
      NotificationModel notificationModel = 
        new NotificationModel(GlobalXm8StateWrapper.Xm8State, 
                              new NotificationQueueHandler());
      // Only network task errors are caught and logged here.
      try
      {
        await notificationModel.DownloadRemoteNotificationsAsync();
      }
      catch (Shared.Networking.Errors.NetworkTaskException ex)
      {
        Log.Info(TAG, "Error in SyncRemoteNotificationsAsync: " + ex.Message);
      }
    }
  }
}
