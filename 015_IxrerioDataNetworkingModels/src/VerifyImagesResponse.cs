/*
 * For one project, lists the attachments found missing and those that could not be verified.
 */
using System.Collections.Generic;

namespace Ixrerio.Data.NetworkingModels
{
    public class VerifyImagesResponse : BaseResponse
    {
        public string ProjectId { get; set; }
        public List<string> MissingAttachments { get; set; }
        public List<string> UnverifiableAttachments { get; set; }
    }
}
