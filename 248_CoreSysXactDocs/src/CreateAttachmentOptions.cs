/*
 * Holds the parts of an attachment path. The public constructor marks the options for creation and
 * sets a project guid and a fresh GUID as the file name, while None returns an instance with
 * Create false. GetAttachmentPath first checks that the shared static ApplicationId and the
 * instance's ProjectGuid, FileName and Extension are all set, then joins the file name, suffix and
 * extension.
 */
using System;
using Jalterel.Core.Pricelist;

namespace Core.Sys.XactDocs
{
    public class CreateAttachmentOptions : IAttachmentPathProvider
    {
        public bool Create { get; internal set; }
        /// <summary>
        /// Static, so one value is shared by every instance, and GetAttachmentPath throws until it
        /// is set.
        /// </summary>
        public static string ApplicationId { get; set; }
        public string ProjectGuid { get; set; }
        public string FileName { get; set; }
        public string FileNameSuffix { get; set; }
        public string Extension { get; set; }

        public static CreateAttachmentOptions None
        {
            get
            {
                return new CreateAttachmentOptions { Create = false };
            }
        }

        private CreateAttachmentOptions() { }

        public CreateAttachmentOptions(string projectGuid)
        {
            Create = true;
            ProjectGuid = projectGuid;
            FileName = Guid.NewGuid().ToString();
        }

        public string GetAttachmentPath()
        {
            ValidateArguments();
            // FileName "abc", suffix "_1" and Extension "pdf" give "abc_1.pdf", and ".pdf" gives
            // the same result. A null suffix adds nothing. ApplicationId and ProjectGuid are
            // checked but do not appear in the returned string.
            return FileName + FileNameSuffix + (Extension.StartsWith(".", StringComparison.Ordinal) ? Extension : "." + Extension);
        }

        private void ValidateArguments()
        {
            if (string.IsNullOrEmpty(ApplicationId))
                ThrowArgumentException("ApplicationId");
            if (string.IsNullOrEmpty(ProjectGuid))
                ThrowArgumentException("ProjectGuid");
            if (string.IsNullOrEmpty(FileName))
                ThrowArgumentException("FileName");
            if (string.IsNullOrEmpty(Extension))
                ThrowArgumentException("Extension");
        }

        private void ThrowArgumentException(string paramName)
        {
            throw new ArgumentException("Argument must not be null or empty when creating the attachment path.", paramName);
        }
    }
}
