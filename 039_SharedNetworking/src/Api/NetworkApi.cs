/*
 * Static entry points that fetch shared services from the IoC container: an error bridge for an
 * API interface, built by the registered network factory, and the S3 client.
 */
using Shared.Networking.Bridge;
using Shared.IoC;
using Shared.Networking.S3;

namespace Shared.Networking.Api
{
    public static class NetworkApi
    {
        public static INetworkErrorBridge<TaskType> Resolve<TaskType>(string baseUrl = null, int? requestTimeoutOverride = null)
        {
            return IoCContainer.Instance.Resolve<INetworkFactory>().Resolve<TaskType>(baseUrl, requestTimeoutOverride);
        }

        public static IS3Client ResolveS3Client()
        {
            return IoCContainer.Instance.Resolve<IS3Client>();
        }
    }
}
