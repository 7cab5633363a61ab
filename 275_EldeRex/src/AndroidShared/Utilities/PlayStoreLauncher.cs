/*
 * Opens a package's store page by sending a view intent for its web URL, pinned to the store app
 * so no browser takes it. For example, package "a.b" gives the URL ending "details?id=a.b".
 */
using Android.Content;
using Android.Net;

namespace EldeRex.AndroidShared.Utilities
{
    public static class PlayStoreLauncher
    {
        private const string PlayStoreUri = "https://play.google.com/store/apps/details?id={0}";
        private const string PlayStorePackage = "com.android.vending";

        public static void GoToPlayStoreForPackage(Context context, string packageName)
        {
            var appStoreLink = new Intent(Intent.ActionView);
            appStoreLink.SetData(Uri.Parse(string.Format(PlayStoreUri, packageName)));
            appStoreLink.SetPackage(PlayStorePackage);
            context.StartActivity(appStoreLink);
        }
    }
}
