using System;
using System.Collections.Generic;
using Ixrerio.Models.Searches.Sorts;

namespace Ixrerio.Models.Searches
{
    /// <summary>
    /// A special search type that allows the API to be searched for specific IXRERIO user types.
    /// </summary>
    public class XidUserFilteredSearch : CreatedUpdatedFilteredSearch
    {
        #region Properties
        /// <summary>
        /// Gets or sets the set of xids to use.
        /// </summary>
        public ISet<long> Ids
        {
            // Longs, matching XidUserMetadata.Xid.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the minimum last login to filter by.
        /// </summary>
        public DateTime? LastLoginLowerBound
        {
            // XidUser.LastLogin is nullable, so some users carry no last login at all for these
            // bounds to test.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the maximum last login to filter by.
        /// </summary>
        public DateTime? LastLoginUpperBound
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the set of sorting criteria to be used.
        /// </summary>
        public IEnumerable<SortEntry<UserSortableField>> Sorts
        {
            // UserSortableField, so results can be sorted by username.
            get;
            set;
        }
        #endregion
    }
}
