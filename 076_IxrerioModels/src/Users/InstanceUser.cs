using System;

using Ixrerio.Models.Instances;
using Ixrerio.Models.Licenses;

namespace Ixrerio.Models.Users
{
    /// <summary>
    /// Represents a user belonging to an instance.
    /// </summary>
    public class InstanceUser : XidUserMetadata
    {
        #region Properties
        /// <summary>
        /// Gets or sets the ID of the instance user.
        /// </summary>
        public string Id
        {
            // A string instance-user Id, separate from the long Xid inherited from
            // XidUserMetadata.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the instance the user belongs to.
        /// </summary>
        public InstanceMetadata Instance
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the user group the user belongs to.
        /// </summary>
        public UserGroup Group
        {
            // The full UserGroup and License objects. InstanceUserInternalUpdateRequest sets them
            // by GroupId and LicenseId instead.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the license assigned to the user.
        /// </summary>
        public Licenses.License License
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the user is active.
        /// </summary>
        public bool IsActive
        {
            // Defaults to false. InstanceUserInternalUpdateRequest carries this flag and
            // IsFendanexUser too.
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

        /// <summary>
        /// Gets or sets the default project filter of the user.
        /// </summary>
        public string DefaultProjectFilter
        {
            // A plain string, not a ProjectFilteredSearch.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the xid of the user who created this user.
        /// </summary>
        public long CreatedBy
        {
            // The creator's xid, a long like Xid itself, not an instance-user Id.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the code of the user.
        /// </summary>
        public string Code
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the alternate login of the user.
        /// </summary>
        public string AlternateLogin
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the date/time the user was created.
        /// </summary>
        public DateTime Created
        {
            // Not nullable, so an unset date is DateTime.MinValue.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the date/time the user was last updated.
        /// </summary>
        public DateTime Updated
        {
            get;
            set;
        }
        #endregion
    }
}
