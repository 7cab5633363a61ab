/*
 * Saves to and restores from an Android Bundle under a unique key string that the caller supplies.
 */
using Android.OS;

namespace EldeRex.AndroidShared.Interfaces
{
    public interface IBundleStorage
    {
        void Store(Bundle bundle, string uniqueKey);
        void Retrieve(Bundle bundle, string uniqueKey);
    }
}
