/*
 * Declares the Refit client for project endpoints: checkout and checkin, saving and duplicating
 * project bytes, listing, metadata, notes, supplements, vendor and document requests, and image
 * checks. Most calls return a ProjectResponse, and a few return plain results such as bool, string
 * or HttpResponseMessage. An optional instanceId that is not in a route is sent as a query value.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Ixrerio.Data.JsonNetworkingModels;
using Ixrerio.Data.NetworkingModels;
using Shared.Networking.JsonEncoders;
using IXRERIO.Core.JsonNetworkingModels;
using System.Net.Http;
using Refit;
using Core.Data;
using Core.Data.DTO;
using IXRERIO.Core.Json;
using Newtonsoft.Json;
using Ixrerio.Data.NetworkingModels.LANNERA;

namespace Shared.Networking.Api
{
	/// <summary>
	/// Interface for project networking api
	/// </summary>
	public interface IProjectApi
	{
		[Patch("/Projects/{projectGUID}/CancelDelegation")]
		Task<ProjectResponse> BreakCheckedOutStatus(string projectGUID);

		/// <summary>
		/// retainProjectStatus defaults to true, so callers that omit it still send true in the
		/// query string.
		/// </summary>
		[Patch("/Projects/{projectGUID}/Checkin")]
		Task<ProjectResponse> Checkin(string projectGUID, bool retainProjectStatus = true, int? instanceId = null);

		[Get("/Projects/{projectGUID}/Checkout")]
		Task<ProjectResponse> Checkout(string projectGUID, int? instanceId = null);

		/// <summary>
		/// Unlike Checkout, which names the project in the route, this call posts a CheckoutRequest
		/// as the body.
		/// </summary>
		[Post("/Projects/CheckoutWithOptions")]
		Task<ProjectResponse> CheckoutWithBellsAndWhistles(CheckoutRequest checkoutRequest, int? instanceId = null);

		[Patch("/Projects/{projectGuid}/Complete")]
		Task<ProjectResponse> Complete(bool createFieldAssignment, bool initiatedFromPaymentTracker, string projectGuid, int? instanceId, Ixrerio.Data.NetworkingModels.GeoCoordinateJsonEncoder encoder);

		[Delete("/Projects/{ProjectGUID}/Delete/{isCheckedOut}")]
		Task<ProjectResponse> Delete(string ProjectGUID, bool isCheckedOut, string deleteReason);

		/// <summary>
		/// None of the eight arguments appear in the route, so every one is sent as a query-string
		/// value.
		/// </summary>
		[Get("/Projects")]
		Task<GetProjectsResponse> GetProjects(int firstRow, int maxRows, bool descending, string searchString, int orderBy, string filterType,
		bool useUserFilter, bool exactSearch);

		/// <summary>
		/// Here instanceId fills the route segment, whereas Save posts to the bare route and sends
		/// instanceId as a query value.
		/// </summary>
		[Post("/Projects/{instanceId}")]
		Task<ProjectResponse> SaveAsNew(byte[] projectBytes, int? instanceId = null);

		[Post("/Projects")]
		Task<ProjectResponse> Save(byte[] projectBytes, int? instanceId = null);

		[Get("/Projects/Statistics")]
		Task<ProjectStatisticsResponse> GetStatistics();

		/// <summary>
		/// Returns a plain Task, so the caller learns only that the request completed, and no
		/// response body is read.
		/// </summary>
		[Put("/Projects")]
		Task UpdateProjectFilterDoc(byte[] filterDocBytes);

		[Post("/Projects/{projectGUID}/SupplementCorrection")]
		Task<BaseResponse> SupplementCorrection(string projectGUID, byte[] changeDocBytes);

		[Get("/Projects/{projectGUID}/SupplementCorrectionNeeded")]
		Task<bool> IsSupplementCorrectionNeeded(string projectGUID);

		[Get("/Projects/{projectGuid}")]
		Task<ProjectMetadataResponse> GetMetadata(string projectGUID);

		[Post("/Projects/MeasurementRequest")]
		Task<ProjectResponse> MeasurementRequest(MeasurementRequestData measurementRequest);

		[Post("/Projects/{projectGUID}/Vendor")]
		Task<ProjectResponse> CreateVendorRequest(string projectGUID, CreateVendorRequest vendorRequest);

		[Post("/Projects/{projectGUID}/Upload")]
		Task<ProjectResponse> UploadDocument(string projectGUID, UploadDocumentRequest uploadDocumentRequest);

		[Post("/Projects/{projectId}/field-assignment")]
		Task<ProjectResponse> CreateFieldAssignment(string projectId);

		[Post("/Projects/Estimate")]
		Task<ProjectResponse> ECSEstimateUpload(string projectId);

		[Get("/Projects/{projectGuid}/Notes")]
		Task<string> GetProjectNotes(string projectGUID);

		/// <summary>
		/// Shares its route with SaveAsNew but sends clientId, nonce, signature, xid, deviceId and
		/// doCheckout as query values alongside the project bytes.
		/// </summary>
		[Post("/Projects/{instanceId}")]
		Task<ProjectResponse> PostInstanceProject(int instanceId, byte[] projectBytes, string clientId,
			string nonce, string signature, long xid, string deviceId, bool doCheckout);

		///<summary>
		///This endpoint is PERFORMING DUPLICATE ACTION on the server-side.
		///It is imperative that no hash checks are done for the body, hence emptyBody.
		///</summary>
		[Post("/Projects/{projectGuid}/Duplicate")]
		Task<DuplicateCloudProjectResponse> DuplicateCloudProject(string projectGuid,
			[JsonPreserializer]string newProjectName,
			[JsonPreserializer]string newProfileCode,
			string emptyBody);

		[Patch("/Projects/{projectGuid}/LANNERA")]
		Task RequestLanneraUpdate(string projectGuid, LanneraCustomItems customItems);

		/// <summary>
		/// The raw HttpResponseMessage is returned, so the caller reads the status and content
		/// itself.
		/// </summary>
		[Get("/Projects/{projectGuid}/LANNERA")]
		Task<HttpResponseMessage> RerequestLanneraData(string projectGuid);

		[Post("/Projects/upload")]
		Task<ProjectResponse> UploadInProgress(byte[] projectBytes);

		/// <summary>
		/// The file names are sent as a form-urlencoded body, next to the profileCode marked for
		/// preserialization.
		/// </summary>
		[Post("/Projects/{projectGuid}/imageCheck")]
		Task<VerifyImagesResponse> VerifyImageUploads(string projectGuid,
			[JsonPreserializer] string profileCode,
			[Body (BodySerializationMethod.UrlEncoded)] List<string> fileNames);
		
		/// <summary>
		/// Uses the same path as DuplicateCloudProject, with a lowercase duplicate segment, but as
		/// a PATCH that also carries the local project's bytes.
		/// </summary>
		[Patch("/Projects/{oldProjectGuid}/duplicate")]
		Task<ProjectResponse> LocalProjectDuplicated(string oldProjectGuid, [JsonPreserializer] string newProjectCode, string newProfileCode, byte[] projectBytes, int? instanceId = null);
	}
}
