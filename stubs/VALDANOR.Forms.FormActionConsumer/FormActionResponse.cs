// Stand-in for the responses of the forms service client library VALDANOR.Forms.FormActionConsumer (a library no
// registry serves): what the service answered to one form action, and the three answers that carry attachment data.
using System;
using System.Collections.Generic;
using VALDANOR.Forms.Busi.FormActions;
using VALDANOR.Forms.Responses.Data;

namespace VALDANOR.Forms.FormActionConsumer
{
    /// <summary>The service's answer to one form action.</summary>
    public class FormActionResponse
    {
        public Guid FormId { get; set; }

        public APIFormActionType ActionType { get; set; }

        public bool Success { get; set; }
    }

    /// <summary>Answer to an attachment upload.</summary>
    public class AddAttachmentFormActionResponse : FormActionResponse
    {
        public string AttachmentId { get; set; }
    }

    /// <summary>Answer to a request for an attachment's download addresses.</summary>
    public class GetAttachmentDownloadFormActionResponse : FormActionResponse
    {
        public string AttachmentId { get; set; }

        public AttachmentDownloadResponse DownloadResponse { get; set; }
    }

    /// <summary>Answer to a request for attachment thumbnails.</summary>
    public class GetAttachmentThumbnailsFormActionResponse : FormActionResponse
    {
        public List<AttachmentThumbnailResponse> ThumbnailResponses { get; set; }
    }
}
