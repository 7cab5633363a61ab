/*
 * Refit contract listing the profiles installed on an instance, whose id goes under the query key
 * instance.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Refit;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Networking.Api
{
    public interface IProfileApi
    {
        [Get("/Profile/GetInstalledProfiles")]
        Task<List<OnlineInstalledProfile>> GetInstalledProfiles([AliasAs("instance")] int instance);
    }
}
