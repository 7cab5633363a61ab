/*
 * Declares the Refit contract for storing, renaming or replacing, and deleting macro documents
 * sent as raw bytes.
 */
namespace Shared.Networking.Api
{
    using System.Threading.Tasks;

    using Refit;

    using Ixrerio.Data.NetworkingModels;

    public interface IUserMacroApi
    {
        [Post("/macro")]
        Task<BaseResponse> Create(byte[] macroDoc, [Header("InstanceId")] int? instanceId = null);

        [Delete("/macro")]
        Task<BaseResponse> Delete([AliasAs("name")] string macroName, [Header("InstanceId")] int? instanceId = null);

        /// <summary>
        /// The macro to replace is given by the name query parameter, and its new bytes are sent as
        /// the body.
        /// </summary>
        [Put("/macro")]
        Task<BaseResponse> Update([AliasAs("name")] string macroName, [Body] byte[] macroDoc, [Header("InstanceId")] int? instanceId = null);
    }
}
