namespace Ixrerio.Models.Users
{
    /// <summary>
    /// Exposes only the mutable properties of a user.
    /// </summary>
    public class InstanceUserInternalUpdateRequest
    {
        #region Properties
        /// <summary>
        /// Gets or sets the ID of the user group to assign.
        /// </summary>
        public string GroupId
        {
            // IDs only. InstanceUser holds the full UserGroup and License these refer to.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the ID of the license to assign.
        /// </summary>
        public string LicenseId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the user is active.
        /// </summary>
        public bool IsActive
        {
            // Plain bools default to false, so a request built without setting them still holds
            // false for both flags.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the user is a Fendanex user.
        /// </summary>
        public bool IsFendanexUser
        {
            get;
            set;
        }
        #endregion
    }
}
