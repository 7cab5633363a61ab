namespace Ixrerio.Data.NetworkingModels
{
    /// <summary>
    /// Instance offered at login, with its status and admin.
    /// </summary>
    public class InstanceResponse
    {
        public int Id { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="InstanceStatus"/>.
        /// </summary>
        public InstanceStatus Status { get; set; }

        /// <summary>
        /// Gets or sets any additional status information.
        /// </summary>
        public string StatusMessage { get; set; }

        public AdminContactInfoResponse AdminContact { get; set; }
    }
}
