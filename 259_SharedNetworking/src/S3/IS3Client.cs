/*
 * Moves attachments identified by an S3AttachmentKey: uploading from a path, downloading to a path
 * or into memory, fetching thumbnails, file lengths and video stream data, and verifying a video
 * upload. Most methods take an optional instance id, and some take a progress reporter; both
 * default to null.
 */
using System;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Networking.S3
{
    public interface IS3Client
    {
        Task UploadFileAsync(S3AttachmentKey key, string filePath, int? instanceId = null, IProgress<float> progress = null);

        Task DownloadFileAsync(S3AttachmentKey key, string outputPath, int? instanceId = null, IProgress<float> progress = null);

        /// <summary>
        /// Unlike the overload above, this one has no output path and returns the file's bytes.
        /// </summary>
        Task<byte[]> DownloadFileAsync(S3AttachmentKey key, int? instanceId = null, IProgress<float> progress = null);

        Task DownloadThumbnailAsync(S3AttachmentKey key, string outputPath, int? instanceId = null);

        Task<bool> VerifyVideoUpload(S3AttachmentKey key);

        Task<long> GetFileLengthAsync(S3AttachmentKey key, int? instanceId = null);

        Task<VideoAttachmentStreamResponse> GetVideoStreamDataAsync(S3AttachmentKey key);
    }
}
