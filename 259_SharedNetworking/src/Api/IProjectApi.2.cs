/*
 * Declares the Refit contract for the project endpoints; Refit builds the HTTP client from these
 * attributes. Each [Body] argument becomes the request content. Each AliasAs argument fills a URL
 * placeholder or a query parameter. Each Header argument becomes a request header. A project is
 * identified either by its GUID string or by serialized project bytes, and many calls take an
 * optional InstanceId header that defaults to null.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Refit;
using Shared.Networking.CustomDeserializers;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Networking.Api
{
    public interface IProjectApi
    {
        /// <summary>
        /// The bare project GUID is the whole request body; this call sends no query parameters.
        /// </summary>
        [Post("/Project/BreakCheckedOutStatus")]
        Task<ProjectResponse> BreakCheckedOutStatus([Body] string projectGUID);

        /// <summary>
        /// The GUID goes in the body and retainProjectStatus goes in the query string; when
        /// instanceId is left null, Refit adds no InstanceId header.
        /// </summary>
        [Post("/Project/Checkin")]
        Task<ProjectResponse> Checkin([Body] string projectGUID, [AliasAs("retainProjectStatus")] bool retainProjectStatus, [Header("InstanceId")] int? instanceId = null);

        /// <summary>
        /// This GET shares the /Project/Checkout path with the PUT below; here the GUID is sent as
        /// the projectId query parameter, while the PUT sends a whole CheckoutRequest body.
        /// </summary>
        [Get("/Project/Checkout")]
        Task<ProjectResponse> Checkout([AliasAs("projectId")] string projectGUID, [Header("InstanceId")] int? instanceId = null);

        [Put("/Project/Checkout")]
        Task<ProjectResponse> CheckoutWithBellsAndWhistles(
            [Body] CheckoutRequest checkoutRequest,
            [Header("InstanceId")] int? instanceId = null
        );

        /// <summary>
        /// Both flags are sent as query parameters under names that differ from the C# names, for
        /// example createFieldAssignment goes out as convertIntoFieldEstimate. When an encoder is
        /// given, its string form becomes the x-GeoCoordinates header; when it is left null, that
        /// header is left off.
        /// </summary>
        [Post("/Project/Complete")]
        Task<ProjectResponse> Complete(
            [AliasAs("convertIntoFieldEstimate")] bool createFieldAssignment,
            [AliasAs("isInitiatedFromPaymentTracker")] bool initiatedFromPaymentTracker,
            [Body] string projectGuid, [Header("InstanceId")] int? instanceId = null,
            [Header("x-GeoCoordinates")] GeoCoordinateJsonEncoder encoder = null);

        /// <summary>
        /// This DELETE still carries a body, the delete reason text, while the GUID and the
        /// checked-out flag travel in the query string.
        /// </summary>
        [Delete("/Project")]
        Task<ProjectResponse> Delete(
            [AliasAs("projectId")] string ProjectGUID,
            [AliasAs("isCheckedOut")] bool isCheckedOut,
            [Body] string deleteReason);

        /// <summary>
        /// Paging uses firstRow and maxRows, and the descending flag is sent under the key
        /// isDecending. A caller that passes only the first five arguments gets filterType
        /// AllProjects, the user filter turned on, and exactSearch false.
        /// </summary>
        [Get("/Project/GetProjects")]
        Task<GetProjectsResponse> GetProjects(
            [AliasAs("firstRow")] int firstRow,
            [AliasAs("maxRows")] int maxRows,
            [AliasAs("isDecending")] bool descending,
            [AliasAs("searchString")] string searchString,
            [AliasAs("orderBy")] int orderBy,
            [AliasAs("filterType")] string filterType = "AllProjects",
            [AliasAs("useUserFilter")] bool useUserFilter = true,
            [AliasAs("exactSearch")] bool exactSearch = false);

        /// <summary>
        /// Has the same signature as Save below and differs only in the endpoint path, so callers
        /// build the project bytes and the optional InstanceId header the same way for both.
        /// </summary>
        [Post("/Project/SaveAsNew")]
        Task<ProjectResponse> SaveAsNew([Body] byte[] projectBytes, [Header("InstanceId")] int? instanceId = null);

        [Post("/Project/Save")]
        Task<ProjectResponse> Save([Body] byte[] projectBytes, [Header("InstanceId")] int? instanceId = null);

        [Get("/Project/GetProjectStatistics")]
        Task<ProjectStatisticsResponse> GetStatistics();

        [Post("/Project/UpdateProjectFilterDoc")]
        Task UpdateProjectFilterDoc([Body] byte[] filterDocBytes);

        /// <summary>
        /// Returns a BaseResponse rather than a ProjectResponse; the change document is the body
        /// and the GUID is the projectId query parameter.
        /// </summary>
        [Post("/Project/AddSupplementCorrection")]
        Task<BaseResponse> SupplementCorrection([AliasAs("projectId")] string projectGUID, [Body] byte[] changeDocBytes);

        /// <summary>
        /// Identifies if a supplement needs to be seen by the adjusters
        /// </summary>
        /// <param name="projectGUID">The GUID of the project to inspect</param>
        [Get("/Project/IsSupplementCorrectionNeeded")]
        Task<bool> IsSupplementCorrectionNeeded([AliasAs("projectId")] string projectGUID);

        /// <summary>
        /// Gets metadata for this project, as well as metadata for any previous estimates
        /// </summary>
        [Get("/Project/MetaData")]
        Task<ProjectMetadataResponse> GetMetadata([AliasAs("projectId")] string projectGUID);

        /// <summary>
        /// Sends a Simple Measurement email that the server will eventually convert into a Project.
        /// </summary>
        [Post("/Project/MeasurementRequest/")]
        Task<ProjectResponse> MeasurementRequest([Body] MeasurementRequestData measurementRequest);

        /// <summary>
        /// Sends a Vendor Request email 
        /// </summary>
        [Post("/Project/CreateVendorRequest/{projectId}")]
        Task<ProjectResponse> CreateVendorRequest([AliasAs("projectId")] string projectGUID, [Body] CreateVendorRequest vendorRequest);

        /// <summary>
        /// Sends a request for an uploaded document, picked from the "callback docs" folder in SP, to a vendor as a PDF attachment
        /// </summary>
        [Post("/Project/UploadDocument/{projectId}")]
        Task<ProjectResponse> UploadDocument([AliasAs("projectId")] string projectGUID, [Body] UploadDocumentRequest uploadDocumentRequest);

        /// <summary>
        /// Creates a field assignment in Service Point from the cloud project
        /// </summary>
        [Post("/Project/CreateFieldAssignment")]
        Task<ProjectResponse> CreateFieldAssignment([Body] string projectId);

        /// <summary>
        /// Uploads an ECS Estimate Document back to Service Point
        /// </summary>
        [Post("/Project/ECSEstimateUpload")]
        Task<ProjectResponse> ECSEstimateUpload([Body] string projectId);

        /// <summary>
        /// The attribute names ProjectNotesDeserializer&lt;string&gt; as the type that turns the
        /// response into the returned string.
        /// </summary>
        [Get("/Project/Notes")]
        [Deserializer(typeof(ProjectNotesDeserializer<string>))]
        Task<string> GetProjectNotes([AliasAs("projectId")] string projectGUID);


        /// <summary>
        /// instanceId fills the {instanceId} path segment, and the project bytes form the body.
        /// Every other argument, including clientId, nonce, signature, xid, deviceId and
        /// doCheckout, goes into the query string.
        /// </summary>
        [Post("/instance/{instanceId}/Project/Upload")]
        Task<ProjectResponse> PostInstanceProject(
            [AliasAs("instanceId")] int instanceId,
            [Body] byte[] projectBytes,
            [AliasAs("clientId")] string clientId,
            [AliasAs("nonce")] string nonce,
            [AliasAs("signature")] string signature,
            [AliasAs("xid")] long xid,
            [AliasAs("deviceId")] string deviceId,
            [AliasAs("doCheckout")] bool doCheckout);

        /// <summary>
        /// projectId fills the path segment and the two new codes go to the query string. The empty
        /// default body lets callers make this POST without supplying any content.
        /// </summary>
        [Post("/Project/{projectId}/duplicate")]
        Task<DuplicateCloudProjectResponse> DuplicateCloudProject([AliasAs("projectId")] string projectGuid, [AliasAs("newProjectCode")] string newProjectName, [AliasAs("newProfileCode")] string newProfileCode, [Body] string emptyBody = "");

        [Post("/Project/{projectId}/itelitems/requestupdate")]
        Task RequestLanneraUpdate([AliasAs("projectId")] string projectGuid, [Body] Ixrerio.Data.NetworkingModels.LANNERA.LanneraCustomItems customItems);

        /// <summary>
        /// Returns the raw HttpResponseMessage, so a failing status does not surface as an
        /// exception; the caller has to check the status itself.
        /// </summary>
        [Post("/Project/{projectId}/itelitemsupdate/rerequest")]
        Task<System.Net.Http.HttpResponseMessage> RerequestLanneraData([AliasAs("projectId")] string projectGuid);

        [Post("/Project/UploadInProgress")]
        Task<ProjectResponse> UploadInProgress([Body] byte[] projectBytes);

        /// <summary>
        /// The file names are serialized as the body list, and the project GUID and profile code
        /// are sent as query parameters.
        /// </summary>
        [Post("/Project/VerifyAttachments")]
        Task<VerifyImagesResponse> VerifyImageUploads([AliasAs("projectId")] string projectGuid, [AliasAs("profileCode")] string profileCode, [Body] List<string> fileNames);

        /// <summary>
        /// The old GUID fills the {id} path segment, the new codes go to the query string, and the
        /// duplicated project's bytes form the body.
        /// </summary>
        [Post("/Project/{id}/localDuplicate")]
        Task<ProjectResponse> LocalProjectDuplicated([AliasAs("id")] string oldProjectGuid, [AliasAs("newProjectCode")] string newProjectCode, [AliasAs("newProfileCode")] string newProfileCode, [Body] byte[] projectBytes, [Header("InstanceId")] int? instanceId = null);
    }
}
