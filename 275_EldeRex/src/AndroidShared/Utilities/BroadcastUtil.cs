using System;
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;

namespace EldeRex.AndroidShared.Utilities
{
    public static class BroadcastUtil
    {
        #region Public Constants

        /// <summary>
        /// The public actions use the "jalterelaction" prefix and the private ones use
        /// "jalterel.action". Senders and filters must use the same constant.
        /// </summary>
        public const string ACTION_AUTHENTICATION_ERROR = "com.fendanex.jalterelaction.AUTHENTICATION_ERROR";
        public const string ACTION_PROGRESS_DIALOG_READY = "com.fendanex.jalterelaction.PROGRESS_DIALOG_READY";
        public const string ACTION_PRINTERS_UPDATED = "com.fendanex.jalterelaction.PRINTERS_UPDATED";

        #endregion

        #region Private Constants

        private const string ACTION_SERVICE_COMPLETED = "com.fendanex.jalterel.action.SERVICE_COMPLETED";
        private const string ACTION_OPERATION_COMPLETED = "com.fendanex.jalterel.action.OPERATION_COMPLETED";

        /// <summary>
        /// Scheme, authority and path must match what CreateIntentFilter registers, or no
        /// service-completed broadcast is delivered.
        /// </summary>
        private const string URI_SCHEME = "content";
        private const string URI_AUTHORITY = "com.fendanex.jalterel";
        private const string URI_PATH_SERVICERESULTS = "serviceresults";

        #endregion

        #region Intent Helpers

        public static IntentFilter CreateWifiChangeIntentFilter()
        {
            var filter = new IntentFilter();
            filter.AddAction(Android.Net.Wifi.WifiManager.NetworkStateChangedAction);
            return filter;
        }

        /// <summary>
        /// Creates an IntentFilter for an AIRPLANE_MODE broadcast.
        /// </summary>
        /// <returns>The new IntentFilter</returns>
        public static IntentFilter CreateAirplaneModeChangeIntentFilter()
        {
            return new IntentFilter(Android.Content.Intent.ActionAirplaneModeChanged);
        }

        /// <summary>
        /// Creates an IntentFilter for a CONNECTIVITY_CHANGE broadcast.
        /// </summary>
        /// <returns>The new IntentFilter</returns>
        public static IntentFilter CreateNetworkStateChangeFilter()
        {
            return new IntentFilter(ConnectivityManager.ConnectivityAction);
        }

        /// <summary>
        /// Create an intent to broadcast the specified URI once a service or operation completes.
        /// See <seealso cref="CreateServiceUriBuilder"/>.
        /// </summary>
        /// <param name="uri">URI to broadcast.</param>
        /// <returns>The Intent to be passed to StartService.</returns>
        public static Intent CreateServiceCompletedIntent(Android.Net.Uri uri)
        {
            var intent = new Intent(ACTION_SERVICE_COMPLETED, uri);
            // Limiting the intent to this package keeps the broadcast inside the app.
            intent.SetPackage(Application.Context.PackageName);
            return intent;
        }

        /// <summary>
        /// Create a URI builder for an serviceresults URI (e.g. as passed to
        /// <seealso cref="CreateServiceCompletedIntent"/> or as registered as the data handler for
        /// a broadcast receiver).
        /// </summary>
        /// <param name="serviceName">The name of the service that completed the operation.</param>
        /// <returns>The partially built URI builder.</returns>
        public static Android.Net.Uri.Builder CreateServiceUriBuilder(string serviceName)
        {
            var builder = InitUriBuilder();
            // Produces a path like "/serviceresults/<serviceName>", which is the shape
            // CreateIntentFilter matches by prefix.
            builder.AppendPath(URI_PATH_SERVICERESULTS).AppendPath(serviceName);
            return builder;
        }

        /// <summary>
        /// Create an intent filter for the URI data (intended to be passed to an intent filter). See
        /// <seealso cref="CreateServiceUriBuilder"/>.
        /// </summary>
        /// <param name="uri">The URI that was created by <seealso cref="CreateServiceUriBuilder"/>.</param>
        /// <returns>An IntentFilter that will receive broadcasts for the specific URI.</returns>
        public static IntentFilter CreateServiceLiteralFilter(Android.Net.Uri uri)
        {
            // Matches only the exact path of the given URI. Compare this with CreateIntentFilter,
            // which matches by prefix.
            var filter = new IntentFilter(ACTION_SERVICE_COMPLETED);
            filter.AddDataScheme(uri.Scheme);
            // A null port means any port matches.
            filter.AddDataAuthority(uri.Host, null);
            filter.AddDataPath(uri.Path, PatternMatcher.PatternLiteral);
            return filter;
        }

        /// <summary>
        /// Create an intent filter for ACTION_SERVICE_COMPLETED with the given service name.
        /// </summary>
        /// <param name="serviceName">The service name.</param>
        /// <returns>The new IntentFilter</returns>
        public static IntentFilter CreateIntentFilter(string serviceName)
        {
            var filter = new IntentFilter(ACTION_SERVICE_COMPLETED);
            filter.AddDataScheme(URI_SCHEME);
            filter.AddDataAuthority(URI_AUTHORITY, null);
            // Because this is a prefix match, a filter for service "Sync" also receives
            // "/serviceresults/SyncAll" and any deeper path.
            filter.AddDataPath($"/{URI_PATH_SERVICERESULTS}/{serviceName}", PatternMatcher.PatternPrefix);
            return filter;
        }

        /// <summary>
        /// Creates an intent to broadcast that the printer list has been updated to all receivers.
        /// </summary>
        public static void SendPrintersUpdatedBroadcast()
        {
            Intent mIntent = new Intent();
            mIntent.SetAction(ACTION_PRINTERS_UPDATED);
            // Each send is limited to this package, so only receivers in the app see these
            // actions.
            mIntent.SetPackage(Application.Context.PackageName);
            Application.Context.SendBroadcast(mIntent);
        }

        public static void SendProgressDialogReadyBroadcast()
        {
            Intent mIntent = new Intent();
            mIntent.SetAction(ACTION_PROGRESS_DIALOG_READY);
            mIntent.SetPackage(Application.Context.PackageName);
            Application.Context.SendBroadcast(mIntent);
        }

        /// <summary>
        /// Sends the authentication error broadcast.
        /// </summary>
        public static void SendAuthenticationErrorBroadcast()
        {
            Intent mIntent = new Intent();
            mIntent.SetAction(ACTION_AUTHENTICATION_ERROR);
            mIntent.SetPackage(Application.Context.PackageName);
            Application.Context.SendBroadcast(mIntent);
        }

        /// <summary>
        /// Creates an <see cref="IntentFilter"/> for an intent to broadcast that the printer
        /// list has been updated to all receivers.
        /// </summary>
        /// <returns>The new IntentFilter</returns>
        public static IntentFilter CreatePrintersUpdatedFilter()
        {
            return new IntentFilter(ACTION_PRINTERS_UPDATED);
        }

        /// <summary>
        /// Creates an <see cref="IntentFilter"/> for an intent to broadcast that the progress dialog 
        /// is set and ready to be updated.
        /// </summary>
        /// <returns>The new IntentFilter</returns>
        public static IntentFilter CreateProgressDialogReadyFilter()
        {
            return new IntentFilter(ACTION_PROGRESS_DIALOG_READY);
        }

        /// <summary>
        /// Helper to initialize an URI builder configured with the content:// URI scheme and the package's authority.
        /// </summary>
        /// <returns>The new URI builder.</returns>
        private static Android.Net.Uri.Builder InitUriBuilder()
        {
            var builder = new Android.Net.Uri.Builder();
            builder.Scheme(URI_SCHEME).Authority(URI_AUTHORITY);
            return builder;
        }

        #endregion

        #region Broadcast Receiver Helpers

        /// <summary>
        /// Clears (unregisters) the given broadcast receiver and disposes it.
        /// </summary>
        public static void ClearReceiver(this Context context, ref BroadcastReceiverDelegator receiver)
        {
            // Safe to call repeatedly: after the first call the ref is null and nothing happens.
            if (receiver != null)
            {
                try
                {
                    // UnregisterReceiver throws if the receiver was never registered or is already
                    // unregistered. That case is ignored so disposal still happens.
                    context.UnregisterReceiver(receiver);
                }
                catch (Exception)
                {
                    // ignore
                }
                receiver.Dispose();
                // Clears the caller's field through the ref so a stale receiver is not reused.
                receiver = null;
            }
        }

        #endregion
    }
}
