/*
 * Gives an error bridge for a client type, with an optional base address and request timeout
 * override that default to null.
 */
using Shared.Networking.Config;

namespace Shared.Networking.Bridge
{
    public interface INetworkFactory
    {
        INetworkErrorBridge<TaskType> Resolve<TaskType>(string baseUrl = null, int? requestTimeoutOverride = null);
        HttpConfiguration Configuration { get; set; }
    }
}
