/*
 * Declares Refit calls that create, delete and update a user macro, with delete and update
 * identifying it by macroName.
 */
using System.Threading.Tasks;
using Refit;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Networking.Api
{
    public interface IUserMacroApi
    {
		/// <summary>
		/// The macro document bytes are sent as a URL-encoded body, and Update sends them the same
		/// way.
		/// </summary>
		[Post("/user/macro")]
		Task<BaseResponse> Create([Body(BodySerializationMethod.UrlEncoded)] byte[] macroDoc, [Header("InstanceId")] int? instanceId);

		[Delete("/user/macro")]
		Task<BaseResponse> Delete(string macroName, [Header("InstanceId")] int? instanceId);

		[Put("/user/macro")]
		Task<BaseResponse> Update(string macroName, [Body(BodySerializationMethod.UrlEncoded)] byte[] macroDoc, [Header("InstanceId")] int? instanceId);
    }
}
