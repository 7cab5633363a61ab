using Android.Content;

namespace EldeRex.AndroidShared.Utilities
{
    /// <summary>
    /// A utility class containing methods enabling launching of external packages.
    /// </summary>
    public static class ExternalPackageLauncher
    {
        /// <summary>
        /// Launch the app matching the specified package.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="packageName">The name of the external package to launch.</param>
        /// <returns>
        /// True if the external app started successfully, false if the package could not be found on the phone.
        /// </returns>
        public static bool TryLaunchPackage(Context context, string packageName)
        {
            // Returns null when the package is not installed or has no launcher activity.
            var intent = context.PackageManager.GetLaunchIntentForPackage(packageName);
            if (intent != null)
            {
                // Starting from a non-activity context may need the NewTask flag.
                context.StartActivity(intent);
                return true;
            }
            return false;
        }
    }
}
