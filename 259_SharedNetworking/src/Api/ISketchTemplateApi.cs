/*
 * Declares the Refit client for versioned sketch templates, and each call returns a BaseResponse.
 */
using System;
using System.Threading.Tasks;
using Core.Data;
using Refit;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Networking.Api
{
	public interface ISketchTemplateApi
	{
		[Post("/SketchTemplates/Version/1.0")]
		Task<BaseResponse> Create(SketchTemplateRequest sketchTemplateRequest, int? instanceId = null);

		/// <summary>
		/// The orig values in the route identify the template being replaced.
		/// </summary>
		[Put("/SketchTemplates/{origInstanceId}/{origXid}/{origName}/Version/1.0")]
		Task<BaseResponse> Update(int origInstanceId, long origXid, string origName, SketchTemplateRequest sketchTemplateRequest, int? instanceId = null);

		/// <summary>
		/// Here instanceId is a route segment, while the separate instance argument is sent as a
		/// query value.
		/// </summary>
		[Delete("/SketchTemplates/{instanceId}/{xid}/{name}/Version/1.0")]
		Task<BaseResponse> Delete(int instanceId, long xid, string name, int? instance);
	}
}
