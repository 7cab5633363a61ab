using System;
using Jalterel.Core.Pricelist;

namespace Core.Sys.GarraLix
{
    /// <summary>
    /// Supplies attachment path settings; ApplicationId is static and shared by every instance.
    /// </summary>
    public class CreateAttachmentOptions : IAttachmentPathProvider
    {
        #region None
        /// <summary>
        /// Gets a <see cref="CreateAttachmentOptions"/> that does not create any attachments.
        /// </summary>
        public static CreateAttachmentOptions None => new CreateAttachmentOptions { Create = false };
        #endregion

        #region Create
        /// <summary>
        /// Gets whether to create attachment paths as requested.
        /// </summary>
        public bool Create { get; internal set; }
        #endregion

        #region ApplicationId
        private static string _applicationId;
        /// <summary>
        /// Gets and sets the Application ID used when creating attachment paths.
        /// </summary>
        public static string ApplicationId
        {
            get { return _applicationId; }
            set { _applicationId = value; }
        }
        #endregion

        #region ProjectGuid
        /// <summary>
        /// Gets and sets the Project ID used when creating attachment paths.
        /// </summary>
        public string ProjectGuid { get; set; }
        #endregion

        #region FileName
        /// <summary>
        /// Gets and sets the File Name used when creating attachment paths.
        /// </summary>
        public string FileName { get; set; }
        #endregion

        #region FileNameSuffix
        /// <summary>
        /// Gets and sets the File Name Suffix used when creating attachment paths.
        /// </summary>
        public string FileNameSuffix { get; set; }
        #endregion

        #region Extension
        /// <summary>
        /// Gets and sets the Extension used when creating attachment paths.
        /// </summary>
        public string Extension { get; set; }
        #endregion

        /// <summary>
        /// Each new option set gets a fresh GUID file name, so paths do not collide unless FileName
        /// is replaced.
        /// </summary>
        public CreateAttachmentOptions(string projectGuid) {
            Create = true;
            ProjectGuid = projectGuid;
            FileName = Guid.NewGuid().ToString();
        }

        private CreateAttachmentOptions() {
        }

        #region GetAttachmentPath
        /// <summary>
        /// Gets the attachment path using the current properties.
        /// </summary>
        public string GetAttachmentPath() {
            ValidateArguments();
            // A null FileNameSuffix adds nothing, e.g. file name "abc" with extension "JPG" gives
            // "abc.JPG".
            return FileName + FileNameSuffix + (Extension.StartsWith(".", StringComparison.Ordinal) ? Extension : "." + Extension);
        }

        private void ValidateArguments() {
            // Because ApplicationId is static, it must be set once before any instance can build a
            // path.
            if (String.IsNullOrEmpty(ApplicationId))
                ThrowArgumentException(nameof(ApplicationId));
            if (String.IsNullOrEmpty(ProjectGuid))
                ThrowArgumentException(nameof(ProjectGuid));
            if (String.IsNullOrEmpty(FileName))
                ThrowArgumentException(nameof(FileName));
            if (String.IsNullOrEmpty(Extension))
                ThrowArgumentException(nameof(Extension));
        }

        private void ThrowArgumentException(string paramName) {
            throw new ArgumentException("Argument must not be null or empty when creating the attachment path.", paramName);
        }
        #endregion
    }
}
