/*
 * Declares S3 transfers for attachments identified by an S3AttachmentKey. Uploads and downloads
 * accept an optional instance id and progress reporter.
 */
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Networking.S3
{
    public interface IS3Client
    {
        Task UploadFileAsync(S3AttachmentKey key, string filePath, int? instanceId = null, System.IProgress<float> progress = null);

        Task DownloadFileAsync(S3AttachmentKey key, string outputPath, int? instanceId = null, System.IProgress<float> progress = null);

        /// <summary>
        /// Returns the file contents in memory instead of writing them to a path.
        /// </summary>
        Task<byte[]> DownloadFileAsync(S3AttachmentKey key, int? instanceId = null, System.IProgress<float> progress = null);

        Task DownloadThumbnailAsync(S3AttachmentKey key, string outputPath, int? instanceId = null);

        /// <summary>
        /// Video upload checks and video stream lookups take only the key, with no instance id.
        /// </summary>
        Task<bool> VerifyVideoUpload(S3AttachmentKey key);
        
        Task<long> GetFileLengthAsync(S3AttachmentKey key, int? instanceId = null);

        Task<VideoAttachmentStreamResponse> GetVideoStreamDataAsync(S3AttachmentKey key);
    }
}
