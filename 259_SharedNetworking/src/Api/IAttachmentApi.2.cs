/*
 * Declares Refit HTTP calls for project attachments: direct byte upload and download, listing a
 * project's attachments, and fetching upload, stream, download and thumbnail URLs for an
 * attachment. Each method maps to one endpoint, and the client Refit generates turns AliasAs
 * parameters into query keys, Body parameters into the request payload and Header parameters into
 * an InstanceId header.
 */
using System.Threading.Tasks;
using Refit;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Data;
using Core.Data;

namespace Shared.Networking.Api
{
	public interface IAttachmentApi
	{
		/// <summary>
		/// The file content travels as the request body, while project, file name, profile and
		/// attachment type go in the query string.
		/// </summary>
		[Post("/Project/UploadAttachment")]
		Task<bool> UploadAttachment([AliasAs("projectId")]string projectGUID, [AliasAs("xssFilename")]string xssFilename, [AliasAs("profile")]string profileCode, [AliasAs("attachmentType")]AttachmentTypeEnum attachmentType, [Body] byte[] attachmentBytes, [Header("InstanceId")] int? instanceId = null);

		[Get("/Project/GetAttachment")]
		Task<AttachmentResponse> DownloadAttachment([AliasAs("projectId")]string projectGUID, [AliasAs("xssFilename")]string xssFilename);

		[Post("/project/attachments")]
		Task<AttachmentsDownloadResponse> GetProjectAttachments([Body]AttachmentsDownloadRequest request, [Header("InstanceId")] int? instanceId = null);

		/// <summary>
		/// fileName is sent under the attachmentId query key, as it is in the stream, download and
		/// thumbnail calls.
		/// </summary>
		[Get("/Project/GetVideoAttachmentUploadUrl")]
		Task<VideoAttachmentUploadResponse> GetS3AttachmentUploadUrl([AliasAs("appId")]string appId, [AliasAs("projectId")]string projectId, [AliasAs("attachmentId")]string fileName, [Header("InstanceId")] int? instanceId = null);

		[Get("/Project/GetVideoAttachmentStreamUrl")]
		Task<VideoAttachmentStreamResponse> GetVideoAttachmentStreamUrl([AliasAs("appId")]string appId, [AliasAs("projectId")]string projectId, [AliasAs("attachmentId")]string fileName);

		/// <summary>
		/// Unlike the upload URL call, instanceId has no default here or on the thumbnail call, so
		/// every caller must pass it, even if only as null.
		/// </summary>
		[Get("/project/GetAttachmentDownloadUrl")]
		Task<VideoAttachmentDownloadResponse> GetS3AttachmentDownloadUrl([AliasAs("appId")]string appId, [AliasAs("projectId")]string projectId, [AliasAs("attachmentId")]string fileName, [Header("InstanceId")] int? instanceId);

		[Get("/project/GetAttachmentThumbnailUrl")]
		Task<VideoAttachmentDownloadResponse> GetS3ThumbnailDownloadUrl([AliasAs("appId")]string appId, [AliasAs("projectId")]string projectId, [AliasAs("attachmentId")]string fileName, [Header("InstanceId")] int? instanceId);

	}
}
