/*
 * Reports whether a package is installed by asking PackageManager for its info. A successful
 * lookup means installed, and NameNotFoundException means not.
 */
using Android.Content.PM;

namespace EldeRex.AndroidShared.Extensions
{
    public static class PackageManagerExtensions
    {
        public static bool IsPackageInstalled(this PackageManager pm, string packageName)
        {
            try
            {
                pm.GetPackageInfo(packageName, 0);
                return true;
            }
            catch (PackageManager.NameNotFoundException)
            {
                return false;
            }
        }
    }
}
