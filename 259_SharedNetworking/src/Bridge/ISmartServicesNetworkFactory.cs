/*
 * Gives an error bridge for a client type, taking no base address or timeout argument.
 */
using Shared.Networking.Config;

namespace Shared.Networking.Bridge
{
    public interface ISmartServicesNetworkFactory
    {
        INetworkErrorBridge<TaskType> Resolve<TaskType>();
    }
}
