/*
 * Posts collaboration data and returns the raw HttpResponseMessage without Refit checking its
 * status code.
 */
using System.Net.Http;
using Refit;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Networking.Api
{
    public interface ICollaborationApi
    {
        [Post("/collaboration/sendrequest")]
        Task<HttpResponseMessage> SendRequest([Body]CollaborationRequestData collaborationData);
    }
}
