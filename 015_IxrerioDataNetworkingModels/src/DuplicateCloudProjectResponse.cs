namespace Ixrerio.Data.NetworkingModels
{
    /// <summary>
    /// Identifiers of the copy the service created.
    /// </summary>
    public class DuplicateCloudProjectResponse : BaseResponse
    {
        /// <summary>
        /// ID of the created project
        /// </summary>
        public string ProjectId { get; set; }

        /// <summary>
        /// ProjectCode of the created project
        /// </summary>
        public string ProjectCode { get; set; }

        /// <summary>
        /// ProfileCode of the created project
        /// </summary>
        public string ProfileCode { get; set; }
    }
}
