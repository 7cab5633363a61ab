/*
 * Refit GET that returns the /acr response for a domain as a string.
 */
namespace Shared.Networking.Api
{
    using Refit;
    using System.Threading.Tasks;

    public interface ISSOFederation
    {
        [Get("/acr")]
        Task<string> GetACR([AliasAs("domain")] string domain);
    }
}
