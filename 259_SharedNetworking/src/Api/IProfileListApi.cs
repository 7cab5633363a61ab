/*
 * Declares the Refit client for profile list records, whose create, update and delete calls each
 * return a BaseResponse.
 */
using Refit;
using System.Threading.Tasks;
using Core.Interface.ITables;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Networking.Api
{
	public interface IProfileListApi
	{

		[Patch("/ProfileList")]
		Task<BaseResponse> Create(ProfileListRequest profileListRequest, int? instanceId = null);

		[Delete("/ProfileList/{type}")]
		Task<BaseResponse> Delete(bool byInstance, ProfileListType type, string profile, string code);

		/// <summary>
		/// The route type and the code, profile and byInstance query values pick the existing
		/// record, while profileListRequest carries the new values as the body.
		/// </summary>
		[Put("/ProfileList/{existingRecordType}")]
		Task<BaseResponse> Update(
			bool byInstance
			, ProfileListType existingRecordType
			, string existingRecordCode
			, string existingRecordProfile
			, ProfileListRequest profileListRequest
			, int? instanceId = null);
	}
}
