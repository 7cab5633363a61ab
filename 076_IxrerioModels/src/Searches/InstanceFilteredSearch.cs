using System.Collections.Generic;

using Ixrerio.Models.Searches.Sorts;

namespace Ixrerio.Models.Searches
{
    /// <summary>
    /// Exposes a search query that exposes advanced filtering for instances.  All
    /// multi-value filters are considered OR'ed together.
    /// </summary>
    public class InstanceFilteredSearch : CreatedUpdatedFilteredSearch
    {
        #region Properties
        /// <summary>
        /// Gets or sets the set of IDs to search by.
        /// </summary>
        public ISet<int> Ids
        {
            // Instance IDs are ints here, matching AdminNotification.Instance, while most other
            // searches use string IDs.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the set of key codes to search.
        /// </summary>
        public ISet<string> KeyCodes
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether we're filtering by pay-per-estimate.
        /// </summary>
        public bool? IsPayPerEstimate
        {
            // Three-state, unlike a plain bool, which could not be left unset.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether we're filtering by locked states.
        /// </summary>
        public bool? IsLocked
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the set of xids associated with the users who created the instance.
        /// </summary>
        public ISet<long> CreatedBys
        {
            // Xids are longs, as in XidUserMetadata.Xid.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the set of sorting criteria to be used.
        /// </summary>
        public IEnumerable<SortEntry<CreatedUpdatedSortableField>> Sorts
        {
            // Takes CreatedUpdatedSortableField, so results cannot be sorted by username here.
            get;
            set;
        }
        #endregion
    }
}
