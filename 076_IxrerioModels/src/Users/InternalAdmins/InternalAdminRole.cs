using System.Collections.Generic;

namespace Ixrerio.Models.Users.InternalAdmins
{
    /// <summary>
    /// Represents a role granting a set of rights to internal administrators.
    /// </summary>
    public class InternalAdminRole
    {
        #region Properties
        /// <summary>
        /// Gets or sets the unique identifier of the role.
        /// </summary>
        public string Id
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the name of the role.
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the rights granted by the role.
        /// </summary>
        public ISet<InternalAdminRight> Rights
        {
            // An ISet, so each right is held once. Members from both the legacy and the newer
            // ranges of InternalAdminRight can sit in one set.
            get;
            set;
        }
        #endregion
    }
}
