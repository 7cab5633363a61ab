using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.OS;
using Android.Support.V7.App;
using EldeRex.AndroidShared.Utilities;

namespace EldeRex.Login
{
    /// <summary>
    /// Trampoline activity that opens the SSO URL in a Custom Tab once. When it is resumed again,
    /// it returns the redirect data, or a cancel, to its caller.
    /// </summary>
    [Activity(
        Label = Name,
        // Use SingleTask for more efficient handling of redirects.
        // With SingleTop, opening new tabs would require more code in OnNewIntent
        // Browser stays in a new task and (illogically, I think) returns an Intent that starts a new instance of SSORedirectActivity.
        // see https://developer.chrome.com/multidevice/android/customtabs#getting_the_url_into_your_activity
        LaunchMode = LaunchMode.SingleTask)]
    public class SSOManagementActivity : Activity
    {
        private const string Name = "SSOManagementActivity";

        /// <summary>
        /// The keys are prefixed with the activity name so they cannot clash with other extras in a
        /// shared bundle.
        /// </summary>
        public const string BrowserLaunchedKey = Name + ".BrowserLaunched";
        public const string UrlKey = Name + ".Url";
        public const string CancelFromIncompatibleBrowserKey = Name + ".CancelFromIncompatibleBrowser";

        private bool _browserLaunched;
        private string _url;

        public static Intent CreateStartingIntent(Context context, string url)
        {
            var intent = CreateBaseIntent(context);
            intent.PutExtra(UrlKey, url);
            return intent;
        }

        public static Intent CreateResponseHandlingIntent(Context context, Uri responseUri)
        {
            var intent = CreateBaseIntent(context);
            intent.SetData(responseUri);
            return intent;
        }

        private static Intent CreateBaseIntent(Context context)
        {
            return new Intent(context, typeof(SSOManagementActivity))
                .SetFlags(ActivityFlags.SingleTop | ActivityFlags.ClearTop);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Saved state takes priority over the launch extras. Otherwise a recreated activity
            // would open the browser again.
            ExtractState(savedInstanceState ?? Intent.Extras);
        }

        protected override void OnResume()
        {
            base.OnResume();

            LaunchBrowserOrFinish();
        }

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);

            // Replaces the stored intent so OnResume reads the redirect data from the new intent.
            Intent = intent;
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);

            outState.PutBoolean(BrowserLaunchedKey, _browserLaunched);
            outState.PutString(UrlKey, _url);
        }

        private void ExtractState(Bundle state)
        {
            if (state == null)
            {
                // This Activity only exists to start a CustomTab and handle the response intent
                Finish();
                return;
            }

            _browserLaunched = state.GetBoolean(BrowserLaunchedKey);
            _url = state.GetString(UrlKey);
        }

        private void LaunchBrowserOrFinish()
        {
            var incompatibleBrowser = false;

            // The second resume, after the tab closes or a redirect arrives, skips the launch and
            // finishes with a result.
            if (!_browserLaunched)
            {
                // Always launch in browser the first time
                if (CustomTabsUtil.LaunchUrl(this, _url))
                {
                    // Browser is in a different task and will send a new intent to this task's SSORedirectActivity
                    _browserLaunched = true;
                    return;
                }

                // The URL could not be launched. The activity finishes at once as cancelled and
                // flags the browser as incompatible.
                incompatibleBrowser = true;
            }

            // If the activity was called from a redirect, we got a response
            // return the uri to BaseLoginFragment
            if (Intent.Data != null)
            {
                SetResult(Result.Ok, Intent);
            }
            else
            {
                // If the user closes the Custom Tab from within the CT, the app will finish without handling an OIDC response
                // We need to inform the BaseLoginFragment so that it can do the Login Canceled analytic
                var intent = new Intent();
                intent.PutExtra(CancelFromIncompatibleBrowserKey, incompatibleBrowser);
                SetResult(Result.Canceled, intent);
            }

            Finish();
        }
    }
}
