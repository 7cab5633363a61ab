/*
 * Refit contract for the project service. A project is checked out, saved and checked in through
 * calls keyed by its GUID. Other calls list projects, report statistics and metadata, handle
 * supplement corrections, notes, vendor and measurement requests, uploads, duplication and LANNERA
 * item updates. Most calls return a ProjectResponse. The GUID goes in the body on some calls, in
 * the query on others and in the route on a few, so each new call must match its endpoint. Project
 * content travels as raw byte arrays in the body.
 */
using Refit;
using Shared.Networking.CustomDeserializers;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Data.NetworkingModels.LANNERA;

namespace Shared.Networking.Api
{
    /// <summary>
    /// Project lifecycle: check-in and check-out, saving, completion, deletion, listing,
    /// supplements, vendor requests, uploads and LANNERA item updates.
    /// </summary>
    public interface IProjectApi
    {
        /// <summary>
        /// The GUID string is the entire request body.
        /// </summary>
        [Post("/Project/BreakCheckedOutStatus")]
        Task<ProjectResponse> BreakCheckedOutStatus([Body] string projectGUID);

        /// <summary>
        /// retainProjectStatus is a query value, and the GUID goes in the body.
        /// </summary>
        [Post("/Project/Checkin")]
        Task<ProjectResponse> Checkin([Body] string projectGUID, [AliasAs("retainProjectStatus")] bool retainProjectStatus, [Header("InstanceId")] int? instanceId = null);

        [Get("/Project/Checkout")]
        Task<ProjectResponse> Checkout([AliasAs("projectId")] string projectGUID, [Header("InstanceId")] int? instanceId = null);

        /// <summary>
        /// Same path as Checkout, but this is a PUT carrying a full CheckoutRequest body instead of
        /// just the GUID.
        /// </summary>
        [Put("/Project/Checkout")]
        Task<ProjectResponse> CheckoutWithBellsAndWhistles([Body] CheckoutRequest checkoutRequest, [Header("InstanceId")] int? instanceId = null);

        /// <summary>
        /// createFieldAssignment is sent under the query key convertIntoFieldEstimate, and the GUID
        /// is the body.
        /// </summary>
        [Post("/Project/Complete")]
        Task<ProjectResponse> Complete([AliasAs("convertIntoFieldEstimate")] bool createFieldAssignment, [Body] string ProjectGUID, [Header("InstanceId")] int? instanceId = null);

        /// <summary>
        /// This DELETE carries a body: deleteReason is the request content, while the GUID and
        /// isCheckedOut go in the query.
        /// </summary>
        [Delete("/Project")]
        Task<ProjectResponse> Delete([AliasAs("projectId")] string ProjectGUID, [AliasAs("isCheckedOut")] bool isCheckedOut, [Body] string deleteReason);

        /// <summary>
        /// Paged listing where firstRow and maxRows select the window; descending is sent under the
        /// key isDecending as spelled, and exactSearch defaults to false.
        /// </summary>
        [Get("/Project/GetProjects")]
        Task<GetProjectsResponse> GetProjects([AliasAs("firstRow")] int firstRow, [AliasAs("maxRows")] int maxRows, [AliasAs("isDecending")] bool descending, [AliasAs("searchString")] string searchString, [AliasAs("orderBy")] int orderBy, [AliasAs("exactSearch")] bool exactSearch = false);

        /// <summary>
        /// Both SaveAsNew and Save post the serialized project bytes as the body.
        /// </summary>
        [Post("/Project/SaveAsNew")]
        Task<ProjectResponse> SaveAsNew([Body] byte[] projectBytes, [Header("InstanceId")] int? instanceId = null);

        [Post("/Project/Save")]
        Task<ProjectResponse> Save([Body] byte[] projectBytes, [Header("InstanceId")] int? instanceId = null);

        [Get("/Project/GetProjectStatistics")]
        Task<ProjectStatisticsResponse> GetStatistics();

        /// <summary>
        /// Returns no value, so the caller learns only whether the request completed.
        /// </summary>
        [Post("/Project/UpdateProjectFilterDoc")]
        Task UpdateProjectFilterDoc([Body] byte[] filterDocBytes);

        [Post("/Project/AddSupplementCorrection")]
        Task<BaseResponse> SupplementCorrection([AliasAs("projectId")] string projectGUID, [Body] byte[] changeDocBytes);

        [Get("/Project/IsSupplementCorrectionNeeded")]
        Task<Boolean> IsSupplementCorrectionNeeded([AliasAs("projectId")] string projectGUID);

        [Get("/Project/MetaData")]
        Task<ProjectMetadataResponse> GetMetadata([AliasAs("projectId")] string projectGUID);

        [Post("/Project/MeasurementRequest/")]
        Task<ProjectResponse> MeasurementRequest([Body] MeasurementRequestData measurementRequest);

        /// <summary>
        /// projectId is a route segment here, bound through AliasAs to projectGUID.
        /// </summary>
        [Post("/Project/CreateVendorRequest/{projectId}")]
        Task<ProjectResponse> CreateVendorRequest([AliasAs("projectId")] string projectGUID, [Body] CreateVendorRequest vendorRequest);

        [Post("/Project/UploadDocument/{projectId}")]
        Task<ProjectResponse> UploadDocument([AliasAs("projectId")] string projectGUID, [Body] UploadDocumentRequest uploadDocumentRequest);

        [Post("/Project/CreateFieldAssignment")]
        Task<ProjectResponse> CreateFieldAssignment([Body] string projectId);

        /// <summary>
        /// ProjectNotesDeserializer is closed over string to match this call's return type.
        /// </summary>
        [Get("/Project/Notes")]
        [Deserializer(typeof(ProjectNotesDeserializer<string>))]
        Task<string> GetProjectNotes([AliasAs("projectId")] string projectGUID);

        /// <summary>
        /// instanceId fills the route and the project bytes are the body; clientId, nonce,
        /// signature, xid, deviceId and doCheckout all go in the query.
        /// </summary>
        [Post("/instance/{instanceId}/Project/Upload")]
        Task<ProjectResponse> PostInstanceProject
        ([AliasAs("instanceId")] int instanceId, [Body] byte[] projectBytes, [AliasAs("clientId")] string clientId,
            [AliasAs("nonce")] string nonce, [AliasAs("signature")] string signature, [AliasAs("xid")] long xid, [AliasAs("deviceId")] string deviceId,
            [AliasAs("doCheckout")] bool doCheckout);

        /// <summary>
        /// The GUID fills the route, and the new project and profile codes are query values.
        /// </summary>
        [Post("/Project/{projectId}/duplicate")]
        Task<DuplicateCloudProjectResponse> DuplicateCloudProject([AliasAs("projectId")] string projectGuid, [AliasAs("newProjectCode")] string newProjectName,
            [AliasAs("newProfileCode")] string newProfileCode);

        [Post("/Project/{projectId}/itelitems/requestupdate")]
        Task RequestLanneraUpdate([AliasAs("projectId")] string projectGuid, [Body] LanneraCustomItems customItems);

        /// <summary>
        /// Returns the raw HttpResponseMessage, so the caller checks the status itself instead of
        /// receiving a parsed body.
        /// </summary>
        [Post("/Project/{projectId}/itelitemsupdate/rerequest")]
        Task<HttpResponseMessage> RerequestLanneraData([AliasAs("projectId")] string projectGuid);

        [Post("/Project/UploadInProgress")]
        Task<ProjectResponse> UploadInProgress([Body] byte[] projectBytes);

        /// <summary>
        /// The file names to check form a list body, and projectId and profileCode are query values
        /// because the path has no placeholder.
        /// </summary>
        [Post("/Project/VerifyAttachments")]
        Task<VerifyImagesResponse> VerifyImageUploads([AliasAs("projectId")] string projectGuid, [AliasAs("profileCode")]string profileCode, [Body] List<string> fileNames);
    }
}
