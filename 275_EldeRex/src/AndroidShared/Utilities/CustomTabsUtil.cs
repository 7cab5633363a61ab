using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.Support.CustomTabs;
using Android.Support.V4.Content;

namespace EldeRex.AndroidShared.Utilities
{
    /// <summary>
    /// Provides helper functions for the Chrome Custom Tabs API.
    /// </summary>
    public static class CustomTabsUtil
    {
        /// <summary>
        /// Creates a CustomTabsIntent for launching the specified URI.
        /// </summary>
        /// <param name="context">Launch context.</param>
        /// <param name="url">URL to launch in a Custom Tab.</param>
        /// <returns>CustomTabsIntent ready to launch</returns>
        public static CustomTabsIntent CreateCustomTabsIntent(Activity context, string url)
        {
            // The session comes from a new manager that is not connected here, so it may be null
            // and the tab is then launched without a session.
            var session = new CustomTabsActivityManager(context).Session;

            var customTabsBuilder = new CustomTabsIntent
                .Builder(session)
                .SetToolbarColor((int)new Color(ContextCompat.GetColor(context, Resource.Color.primary)))
                .SetShowTitle(true)
                .EnableUrlBarHiding();

            var customTabsIntent = customTabsBuilder.Build();
            // The URL is put on the intent directly because the intent is started with
            // StartActivity, not LaunchUrl.
            customTabsIntent.Intent.SetData(Uri.Parse(url));
            return customTabsIntent;
        }

        /// <summary>
        /// Launch a URL in a Custom Tab.
        /// </summary>
        /// <param name="context">Launch context.</param>
        /// <param name="url">URL to launch.</param>
        /// <returns>true if successful, false if failed (most likely because no compatible service, browser, installed)</returns>
        public static bool LaunchUrl(Activity context, string url)
        {
            try
            {
                var intent = CreateCustomTabsIntent(context, url);
                context.StartActivity(intent.Intent);
            }
            catch (ActivityNotFoundException)
            {
                return false;
            }
            return true;
        }
    }
}
