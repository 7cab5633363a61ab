/*
 * Refit interface for the feedback service: it posts the request data as the body and returns a
 * response that carries a pre-signed upload URL.
 */
using System.Net.Http;
using System.Threading.Tasks;
using Refit;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Networking
{
    public interface IFeedbackLoopAPI
    {
        HttpClient Client { get; }

        [Post("/Feedback/ObjectRecognitionFeedbackLoop")]
        Task<FeedbackLoopResponse> ObjectRecognitionFeedbackLoop(
            [Body] FeedbackRequestData data);
    }
}
