/*
 * Posts collaboration data as a body and returns the raw HTTP response, so the caller handles the
 * status.
 */
using Refit;
using RefitInternalGenerated;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;
using System.Net.Http;

namespace Shared.Networking.Api
{
    [Preserve (AllMembers = true)]
    public interface ICollaborationApi
    {
		[Post ("/api/collaboration")]
        Task<HttpResponseMessage> SendRequest ([Body] CollaborationRequestData collaborationData);
    }
}
