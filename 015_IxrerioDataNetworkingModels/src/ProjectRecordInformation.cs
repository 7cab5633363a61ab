namespace Ixrerio.Data.NetworkingModels
{
    /// <summary>
    /// One row of a project list page.
    /// </summary>
    public class ProjectRecordInformation
    {
        /// <summary>
        /// The ProjectName in the ProjectFile(Client Name)
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The ProfileName of the profile row of the ProjectFile
        /// </summary>
        public string Profile { get; set; }

        /// <summary>
        /// The GrandTotal of the ProjectFile
        /// </summary>
        public double GrandTotal { get; set; }

        /// <summary>
        /// The PhoneNumber field from ProjectFile
        /// </summary>
        public string PhoneNumber { get; set; }
    }
}
