/*
 * Refit contract for the help service: a help document chosen by timestamp, platform and help
 * type, plus two pages returned as raw strings.
 */
using Refit;
using Shared.Networking.CustomDeserializers;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Networking.Api
{
    public interface IHelpApi
    {
        /// <summary>
        /// Query keys differ from the parameter names: time is sent as timestampTicks and
        /// platformID as platform.
        /// </summary>
        [Get("/HelpDoc")]
        [Deserializer(typeof(HelpFileDeserializer))]
        Task<HelpFileResponse> GetHelpFile([AliasAs("timestampTicks")] long time, [AliasAs("platform")] int platformID, [AliasAs("helpdocenum")] int helpType);

        [Get("/OnlineTrainingCenter")]
        Task<string> GetOnlineTrainingCenter();

        [Get("/eServiceCenter")]
        Task<string> GetEServiceCenter([AliasAs("nextPage")] int nextPage);
    }
}
