/*
 * Receiver that forwards each received intent to the listener set by SetListener; when no listener
 * is set, broadcasts are ignored.
 */
using Android.Content;

namespace EldeRex.AndroidShared.Services
{
    [BroadcastReceiver]
    public class XactBroadcastReceiver : BroadcastReceiver
    {
        private VelroFenBroadcastReceiverListener _listener;

        public void SetListener(VelroFenBroadcastReceiverListener listener)
        {
            _listener = listener;
        }

        public override void OnReceive(Context context, Intent intent)
        {
            _listener?.OnReceive(context, intent);
        }
    }
}
