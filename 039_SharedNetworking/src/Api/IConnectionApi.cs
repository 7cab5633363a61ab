/*
 * Fetches the connection interval, which Refit deserializes from the response body into an int.
 */
using System.Net.Http;
using Refit;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Networking.Api
{
    public interface IConnectionApi
    {
        [Get("/connection")]
        Task<int> GetConnectionInterval();
    }
}
