/*
 * Broadcast callback with the same Context and Intent parameters as a receiver's OnReceive.
 */
using Android.App;
using Android.Content;
using Android.Util;

namespace EldeRex.AndroidShared.Services
{
    public interface VelroFenBroadcastReceiverListener
    {
        void OnReceive(Context context, Intent intent);
    }
}
