/*
 * Gives an error bridge for any client type and exposes a shared, settable HTTP configuration.
 */
using Shared.Networking.Config;

namespace Shared.Networking.Bridge
{
    public interface IClaimXNetworkFactory
    {
        INetworkErrorBridge<TaskType> Resolve<TaskType>();

        HttpConfiguration Configuration { get; set; }
    }
}
