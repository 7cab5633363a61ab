using Refit;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Networking.Api
{
    /// <summary>
    /// Used to manage Profile over Web Service
    /// </summary>
    public interface IProfileApi
    {
        /// <summary>
        /// To Get Installed Profiles From Web Service
        /// </summary>
        /// <param name="instance">Instance Id of Enterprise</param>
        /// <returns>Returns List of Profiles</returns>
        [Get("/Profile/GetInstalledProfiles")]
        Task<List<OnlineInstalledProfile>> GetInstalledProfiles([AliasAs("instance")] int instance);
    }
}
