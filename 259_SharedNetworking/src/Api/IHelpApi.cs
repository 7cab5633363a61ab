using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;
using Refit;
using Shared.Networking.CustomDeserializers;

namespace Shared.Networking.Api
{
    /// <summary>
    /// API to download help file from server
    /// </summary>
    public interface IHelpApi
    {
        /// <summary>
        /// Gets the Help file for the specified Enterprise
        /// </summary>
        /// <param name="time" >Timestamp in csharp ticks, must be greater than the result timestamp of the last download</param>
        /// <param name="platformID">Platform ID of the Tablet</param>
        /// <param name="helpType">the type of help file to query. (install, project, tabletfeatures)</param>
        /// <returns></returns>
        [Get("/HelpDoc")]
        [Deserializer(typeof(HelpFileDeserializer))]
        Task<HelpFileResponse> GetHelpFile([AliasAs("timestampTicks")] long time
            , [AliasAs("platform")] int platformID
            , [AliasAs("helpdocenum")] int helpType);

        /// <summary>
        /// Gets the OTC content for the specified enterprise.
        /// </summary>
        /// <returns></returns>
        [Get("/OnlineTrainingCenter")]
        Task<string> GetOnlineTrainingCenter();
        
        /// <summary>
        /// Gets the e Service Center WebView address for the specified enterprise.
        /// </summary>
        /// <returns></returns>
        [Get("/eServiceCenter")]
        Task<string> GetEServiceCenter([AliasAs("nextPage")] int nextPage);
    }
}
