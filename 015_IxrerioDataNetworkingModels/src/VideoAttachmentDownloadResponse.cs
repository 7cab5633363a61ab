/*
 * A response giving the URL to download a video attachment from.
 */
namespace Ixrerio.Data.NetworkingModels
{
    public class VideoAttachmentDownloadResponse : BaseResponse
    {
        public string DownloadUrl { get; set; }
    }
}
