/*
 * A response giving the URL that a video attachment is uploaded to.
 */
namespace Ixrerio.Data.NetworkingModels
{
    public class VideoAttachmentUploadResponse : BaseResponse
    {
        public string UploadUrl { get; set; }
    }
}
