using System;
using System.Collections.Generic;

using Ixrerio.Models.Instances;

namespace Ixrerio.Models.Users.InternalAdmins
{
    /// <summary>
    /// Represents an internal administrator.
    /// </summary>
    public class InternalAdmin : XidUserMetadata
    {
        #region Properties
        /// <summary>
        /// Gets or sets the role of the administrator.
        /// </summary>
        public InternalAdminRole Role
        {
            // A single role, not a set. The rights come through InternalAdminRole.Rights.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the instances the administrator has access to.
        /// </summary>
        public ISet<Instance> Instances
        {
            // Full Instance objects, unlike the InstanceMetadata used by projects and instance
            // users.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the xid of the user who created the administrator.
        /// </summary>
        public long CreatedBy
        {
            // The creator's xid as a long.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the date/time the administrator was created.
        /// </summary>
        public DateTime Created
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the date/time the administrator was last updated.
        /// </summary>
        public DateTime Updated
        {
            get;
            set;
        }
        #endregion
    }
}
