/*
 * Response that adds one attachment's raw bytes to the base error fields.
 */
namespace Ixrerio.Data.NetworkingModels
{
    public class AttachmentResponse:BaseResponse
    {
        public byte[] AttachmentBytes { get; set; }
    }
}
