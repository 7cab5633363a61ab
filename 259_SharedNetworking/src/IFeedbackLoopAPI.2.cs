/*
 * Declares one Refit POST that sends object recognition feedback data and returns the server's
 * feedback response.
 */
using Refit;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Networking
{
	public interface IFeedbackLoopAPI
	{
		[Post("/orfeedbackloop")]
        Task<FeedbackLoopResponse> ObjectRecognitionFeedbackLoop([Body] FeedbackRequestData data);
	}
}
