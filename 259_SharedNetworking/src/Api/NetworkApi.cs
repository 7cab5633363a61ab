using Shared.IoC;
using Shared.Networking.S3;
using Shared.Networking.Bridge;

namespace Shared.Networking.Api
{
    /// <summary>
    /// Static entry points that fetch the registered factories from the IoC container on each call.
    /// </summary>
    public static class NetworkApi
    {
        /// <summary>
        /// Resolve a network error bridge which contains a request task which will:
        /// - Set headers / cookies
        /// - Deserialize the return value for you
        /// </summary>
        /// <param name="baseUrl">Optional custom BaseUrl. This will override the default given in configuration.</param>
        public static INetworkErrorBridge<TaskType> Resolve<TaskType>(string baseUrl = null, int? requestTimeoutOverride = null)
        {
            // Throws if no INetworkFactory was registered before the first call.
            return IoCContainer.Instance.Resolve<INetworkFactory>().Resolve<TaskType>(baseUrl, requestTimeoutOverride);
        }

        /// <summary>
        /// Resolves an instance of an S3Client that can be used to download / upload from S3
        /// </summary>
        public static IS3Client ResolveS3Client()
        {
            return IoCContainer.Instance.Resolve<IS3Client>();
        }

        /// <summary>
        /// Resolves a network error bridge for ClaimX
        /// </summary>
        public static INetworkErrorBridge<ClaimXApi> ResolveClaimX<ClaimXApi>()
        {
            return IoCContainer.Instance.Resolve<IClaimXNetworkFactory>().Resolve<ClaimXApi>();
        }

        public static INetworkErrorBridge<IFeedbackLoopAPI> ResolveSmartServices()
        {
            // Always resolves the feedback-loop interface; the smart-services factory also adds
            // the API key header.
            return IoCContainer.Instance.Resolve<ISmartServicesNetworkFactory>().Resolve<IFeedbackLoopAPI>();
        }
    }
}
