using System;
using System.IO;
using VALDANOR.Forms.Busi.FormActions;
using VALDANOR.Forms.Responses.Data;

namespace VALDANOR.Forms.Busi.Utils.Legacy
{
    /// <summary>
    /// Helpers the estimating program's forms code uses (written from its callers in Ixrerio.Data.Forms).
    /// </summary>
    public static class JalterelUtils
    {
        /// <summary>
        /// The filter id that ties project images to an attachment field of one group instance:
        /// "Form_" + form id + "_" + instance id + "_" + field id (the form's images are found by the
        /// "Form_" + form id prefix).
        /// </summary>
        public static string GetImageFilterId(string formId, string instanceId, string fieldId)
        {
            return "Form_" + formId + "_" + instanceId + "_" + fieldId;
        }

        /// <summary>
        /// The answer for a file already held in Xss storage, made as the attachment field makes a new
        /// attachment: a fresh id of a GUID and the extension, not yet uploaded, added today by the user.
        /// </summary>
        public static AttachmentResponseDTO GetFullAttachmentResponseDTO(AddAttachmentFromXssRequest request, long xidCurrentUser)
        {
            var fileinfo = new FileInfo(request.ShortFileName);
            var extension = fileinfo.Extension.Replace(".", "").ToLower();
            return new AttachmentResponseDTO
            {
                AttachmentId = $"{Guid.NewGuid()}.{extension}",
                FileName = fileinfo.Name,
                Extension = extension,
                Name = string.IsNullOrEmpty(request.Name) ? fileinfo.Name : request.Name,
                Description = request.Description,
                ImageId = request.FileId,
                ThumbnailId = request.ThumbnailId,
                AttachmentType = Fields.Attachment.GetResponseAttachmentType(extension),
                AddedBy = xidCurrentUser,
                AddedDate = DateTime.Now.Date,
                Uploaded = false
            };
        }
    }
}
