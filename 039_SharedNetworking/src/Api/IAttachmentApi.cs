/*
 * Refit builds the implementation of this interface, turning each method into an HTTP request
 * against the project attachment routes. Aliased parameters become query-string keys, [Body]
 * parameters form the request body, and [Header] parameters set an InstanceId header. Attachments
 * are either sent and fetched directly or reached through separate upload, stream, download and
 * thumbnail URLs requested for each file.
 */
using System.Net.Http;
using Refit;
using System.Threading.Tasks;
using Core.Data;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;

namespace Shared.Networking.Api
{
    public interface IAttachmentApi
    {
        /// <summary>
        /// Sends the raw bytes as the body, while the project, file name, profile and type travel
        /// as query keys; the bool result is read from the response body.
        /// </summary>
        [Post("/Project/UploadAttachment")]
        Task<bool> UploadAttachment(
            [AliasAs("projectId")] string projectGUID,
            [AliasAs("xssFilename")] string xssFilename,
            [AliasAs("profile")] string profileCode,
            [AliasAs("attachmentType")] AttachmentTypeEnum attachmentType,
            [Body] byte[] attachmentBytes,
            [Header("InstanceId")] int? instanceId = null
        );
        
        [Get("/Project/GetAttachment")]
        Task<AttachmentResponse> DownloadAttachment(
            [AliasAs("projectId")] string projectGUID,
            [AliasAs("xssFilename")] string xssFilename);

        [Post("/project/attachments")]
        Task<AttachmentsDownloadResponse> GetProjectAttachments(
            [Body] AttachmentsDownloadRequest request,
            [Header("InstanceId")] int? instanceId = null);
        
        /// <summary>
        /// The fileName argument is sent under the attachmentId key, as in the URL lookups below.
        /// </summary>
        [Get("/Project/GetVideoAttachmentUploadUrl")]
        Task<VideoAttachmentUploadResponse> GetS3AttachmentUploadUrl(
            [AliasAs("appId")] string appId,
            [AliasAs("projectId")] string projectId,
            [AliasAs("attachmentId")] string fileName,
            [Header("InstanceId")] int? instanceId = null);
        
        [Get("/Project/GetVideoAttachmentStreamUrl")]
        Task<VideoAttachmentStreamResponse> GetVideoAttachmentStreamUrl(
            [AliasAs("appId")] string appId,
            [AliasAs("projectId")] string projectId,
            [AliasAs("attachmentId")] string fileName);

        /// <summary>
        /// Unlike the upload lookup, instanceId has no default here, so every caller must pass it,
        /// even if only as null.
        /// </summary>
        [Get("/project/GetAttachmentDownloadUrl")]
        Task<VideoAttachmentDownloadResponse> GetS3AttachmentDownloadUrl(
            [AliasAs("appId")] string appId,
            [AliasAs("projectId")] string projectId,
            [AliasAs("attachmentId")] string fileName,
            [Header("InstanceId")] int? instanceId);
        
        [Get("/project/GetAttachmentThumbnailUrl")]
        Task<VideoAttachmentDownloadResponse> GetS3ThumbnailDownloadUrl(
            [AliasAs("appId")] string appId,
            [AliasAs("projectId")] string projectId,
            [AliasAs("attachmentId")] string fileName,
            [Header("InstanceId")] int? instanceId);
    }
}
