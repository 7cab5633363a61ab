/*
 * Declares the Refit contract for attachments: a multipart upload and a download addressed by
 * project GUID and file name, a bulk download driven by a request body, and calls that return URLs
 * for uploading, streaming and downloading video files and thumbnails. Refit builds the
 * implementation at runtime from these attributes, so the verbs and paths are fixed here and
 * callers only supply values.
 */
using Refit;
using RefitInternalGenerated;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;
using Core.Data;
using System.Net.Http;
using Core.Interface.ITables;
using ITM = Ixrerio.Interface.ITables;

namespace Shared.Networking.Api
{
    /// <summary>
    /// Asks the linker to keep every member, so the runtime-built client can still find these
    /// methods.
    /// </summary>
    [Preserve(AllMembers = true)]
    public interface IAttachmentApi
    {
        /// <summary>
        /// Because the method is multipart, the arguments not bound into the route, including the
        /// raw bytes, are sent as named form parts rather than as a JSON body.
        /// </summary>
        [Multipart]
        [Post ("/api/attachments/upload/{projectGUID}/{xssFilename}")]
        Task<bool> UploadAttachment(
            [AliasAs (NetworkConstants.Parameters.ProjectGUID)] string projectGUID,
            [AliasAs (NetworkConstants.Parameters.XssFilename)] string xssFilename,
            [AliasAs (NetworkConstants.Parameters.ProfileCode)] string profileCode,
            [AliasAs (NetworkConstants.Parameters.AttachmentType)] AttachmentTypeEnum attachmentType,
            [AliasAs (NetworkConstants.Parameters.AttachmentBytes)] byte[] attachmentBytes,
            [AliasAs (NetworkConstants.Parameters.INSTANCEID)] int? instanceId
        );

        [Get ("/api/attachments/download/{projectGUID}/{xssFilename}")]
        Task<AttachmentResponse> DownloadAttachment (
            [AliasAs (NetworkConstants.Parameters.ProjectGUID)] string projectGUID,
            [AliasAs (NetworkConstants.Parameters.XssFilename)] string xssFilename
        );

        /// <summary>
        /// The request object is serialized as the body, and instanceId, which is not in the route,
        /// goes into the query under its alias.
        /// </summary>
        [Post ("/api/attachments/download-project")]
        Task<AttachmentsDownloadResponse> GetProjectAttachments (
            [Body] AttachmentsDownloadRequest request,
            [AliasAs (NetworkConstants.Parameters.INSTANCEID)] int? instanceId
        );

        /// <summary>
        /// The placeholders already fill appid, projectId and fileName, so instanceId is the only
        /// extra query value.
        /// </summary>
        [Get ("/api/attachments/video/s3upload?appid={appId}&projectId={projectId}&fileName={fileName}")]
        Task<VideoAttachmentUploadResponse> GetS3AttachmentUploadUrl ( 
            string appId,
            string projectId,
            string fileName,
            [AliasAs (NetworkConstants.Parameters.INSTANCEID)] int? instanceId
        );

        [Get ("/api/attachments/video/stream?appid={appId}&projectId={projectId}&fileName={fileName}")]
        Task<VideoAttachmentStreamResponse> GetVideoAttachmentStreamUrl ( 
            string appId,
            string projectId,
            string fileName
        );

        [Get("/api/attachments/video/s3download?appid={appId}&projectId={projectId}&fileName={fileName}")]
        Task<VideoAttachmentDownloadResponse> GetS3AttachmentDownloadUrl(
            string appId,
            string projectId,
            string fileName,
            [AliasAs(NetworkConstants.Parameters.INSTANCEID)] int? instanceId
        );

        /// <summary>
        /// Same endpoint as the download URL call; the fixed thumbnail=true flag is the only
        /// difference.
        /// </summary>
        [Get("/api/attachments/video/s3download?appid={appId}&projectId={projectId}&fileName={fileName}&thumbnail=true")]
        Task<VideoAttachmentDownloadResponse> GetS3ThumbnailDownloadUrl(
            string appId,
            string projectId,
            string fileName,
            [AliasAs(NetworkConstants.Parameters.INSTANCEID)] int? instanceId
        );
    }
}
