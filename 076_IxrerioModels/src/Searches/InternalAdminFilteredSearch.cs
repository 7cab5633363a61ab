using System.Collections.Generic;
using Ixrerio.Models.Searches.Sorts;

namespace Ixrerio.Models.Searches
{
    /// <summary>
    /// This search query exposes an advanced filtering type that is used for finding
    /// internal administrators.
    /// </summary>
    public class InternalAdminFilteredSearch : CreatedUpdatedFilteredSearch
    {
        /// <summary>
        /// Gets or sets the set of xids to find by.
        /// </summary>
        public ISet<long> Xids
        {
            // Longs, matching the Xid that InternalAdmin inherits from XidUserMetadata.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether we should be filtering by whether or not
        /// an internal admin has a role.
        /// </summary>
        public bool? HasRole
        {
            // Three-state like the other nullable filters. RoleIds is a separate set of string IDs
            // matching InternalAdminRole.Id.
            get;
            set;
        }

        /// <summary>
        /// Gets or set the set of role IDs to filter by.
        /// </summary>
        public ISet<string> RoleIds
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the set of sorting criteria to be used.
        /// </summary>
        public IEnumerable<SortEntry<UserSortableField>> Sorts
        {
            // Uses UserSortableField, so Username is a valid sort key.
            get;
            set;
        }
    }
}
