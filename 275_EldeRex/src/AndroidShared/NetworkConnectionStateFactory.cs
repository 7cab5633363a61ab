/*
 * Hands out NetworkConnectionState.Instance through the INetworkConnectionStateFactory interface
 * on each Create call.
 */
using Shared.Abstracts;
using Shared.Interfaces;
using EldeRex.AndroidShared.Networking;

namespace EldeRex.AndroidShared
{
    public class NetworkConnectionStateFactory : INetworkConnectionStateFactory
    {
        public NetworkConnectionStateBase Create()
        {
            return NetworkConnectionState.Instance;
        }
    }
}
