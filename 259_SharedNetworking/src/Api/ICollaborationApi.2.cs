/*
 * Declares one Refit POST that sends collaboration request data and hands back the raw HTTP
 * response, so callers must check its status themselves.
 */
using System.Net.Http;
using System.Threading.Tasks;
using Refit;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Networking.Api
{
    public interface ICollaborationApi
    {
        [Post("/collaboration/sendrequest")]
        Task<HttpResponseMessage> SendRequest([Body] CollaborationRequestData collaborationData);
    }
}
