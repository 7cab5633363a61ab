/*
 * Create returns the shared NetworkConnectionState singleton, never a fresh instance.
 */
using Shared.Abstracts;
using Shared.Interfaces;

namespace Ixrerio.MP.Proj.Model
{
    public class NetworkConnectionStateFactory: INetworkConnectionStateFactory
    {
        public NetworkConnectionStateBase Create() => NetworkConnectionState.Instance;
    }
}
