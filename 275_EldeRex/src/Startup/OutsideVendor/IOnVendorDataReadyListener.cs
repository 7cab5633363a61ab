/*
 * Callback that is handed an Android Bundle when vendor data is ready.
 */
using Android.OS;

namespace EldeRex.Startup.OutsideVendor
{
    public interface IOnVendorDataReadyListener
    {
        void OnVendorDataReady(Bundle bundle);
    }
}
