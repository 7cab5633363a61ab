/*
 * Holds a shared HTTP configuration and hands out error-handling wrappers for a client type.
 */
namespace Shared.Networking.Bridge
{
    using Shared.Networking.Config;

    public interface INetworkFactory
    {
        HttpConfiguration Configuration { get; set; }

        /// <summary>
        /// Both arguments are optional, so a caller can keep the defaults or override the base URL
        /// or timeout for one client.
        /// </summary>
        INetworkErrorBridge<TaskType> Resolve<TaskType>(string baseUrl = null, int? requestTimeoutOverride = null);
    }
}
