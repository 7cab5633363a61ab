/*
 * Fetches a connection timeout value from the server as a bare integer.
 */
using Refit;
using RefitInternalGenerated;
using System.Threading.Tasks;
using Shared.Networking.Config;

namespace Shared.Networking.Api
{
    public interface IConnectionApi
    {
        [Get ("/api/connectiontimeout")]
        Task<int> GetConnectionInterval ();
    }
}
