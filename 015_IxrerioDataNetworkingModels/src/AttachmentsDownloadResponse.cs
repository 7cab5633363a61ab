/*
 * Returns downloaded attachments as raw bytes keyed by string, plus base error fields.
 */
using System.Collections.Generic;

namespace Ixrerio.Data.NetworkingModels
{
    public class AttachmentsDownloadResponse : BaseResponse
    {
        public Dictionary<string, byte[]> Attachments { get; set; }
    }
}
