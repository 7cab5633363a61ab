using System.Collections.Generic;
using Ixrerio.Models.Searches.Sorts;

namespace Ixrerio.Models.Searches
{
    /// <summary>
    /// Exposes a search query that has advanced filtering for instance users.
    /// All filters are considered OR'ed together.
    /// </summary>
    public class InstanceUserFilteredSearch : CreatedUpdatedFilteredSearch
    {
        /// <summary>
        /// Gets or sets the xids to search by.
        /// </summary>
        public ISet<long> Xids
        {
            // Xids are longs, instance IDs ints and group IDs strings, so the three sets hold
            // different kinds of key.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the instance IDs to search by.
        /// </summary>
        public ISet<int> Instances
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the user group IDs to search by.
        /// </summary>
        public ISet<string> UserGroups
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the set of sorting criteria to be used.
        /// </summary>
        public IEnumerable<SortEntry<UserSortableField>> Sorts
        {
            // Uses UserSortableField, so Username is a sort key here, unlike in instance and
            // contact searches.
            get;
            set;
        }
    }
}
