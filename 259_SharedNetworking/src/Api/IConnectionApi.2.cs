/*
 * Declares one Refit GET that reads a connection interval from the server as an integer.
 */
using System.Threading.Tasks;
using Refit;

namespace Shared.Networking.Api
{
    public interface IConnectionApi
    {
        [Get("/connection")]
        Task<int> GetConnectionInterval();
    }
}
