/*
 * Declares Refit create, update and delete calls for macros on /macro. Update and delete name the
 * macro through the name query parameter, and each call accepts an optional InstanceId header.
 */
using System.Threading.Tasks;
using Refit;
using Ixrerio.Data;
using Ixrerio.Data.Forms.MacroEngine;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Networking.Api
{
    public interface IUserMacroApi
    {
        [Post("/macro")]
        Task<BaseResponse> Create(byte[] macroDoc, [Header("InstanceId")] int? instanceId = null);

        [Delete("/macro")]
        Task<BaseResponse> Delete([AliasAs("name")]string macroName, [Header("InstanceId")] int? instanceId = null);

        [Put("/macro")]
        Task<BaseResponse> Update([AliasAs("name")]string macroName, [Body]byte[] macroDoc, [Header("InstanceId")] int? instanceId = null);
    }
}
