/*
 * Factory whose Create returns a NetworkConnectionStateBase instance for its callers.
 */
using Shared.Abstracts;

namespace Shared.Interfaces
{
    public interface INetworkConnectionStateFactory
    {
        NetworkConnectionStateBase Create();
    }
}
