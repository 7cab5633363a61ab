using Refit;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Networking.Api
{
    /// <summary>
    /// Refit contract used to look up the federation value for a sign-in domain.
    /// </summary>
    public interface ISSOFederation
    {
        /// <summary>
        ///     Retrieves the Active Citrix Reciever the user should use based on URL
        /// </summary>
        [Get("/acr")]
        Task<string> GetACR([AliasAs("domain")] string domain);
    }
}
