using System.Collections.Generic;

using Ixrerio.Models.Contacts;
using Ixrerio.Models.Searches.Sorts;

namespace Ixrerio.Models.Searches
{
    /// <summary>
    /// Exposes a search query that has advanced filtering for contacts.  All
    /// multi-value filters are considered OR'ed together.
    /// </summary>
    public class ContactFilteredSearch : CreatedUpdatedFilteredSearch
    {
        #region Properties
        /// <summary>
        /// Gets or sets the set of IDs to search by.
        /// </summary>
        public ISet<string> Ids
        {
            // Contact IDs are strings while instance IDs are ints.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the set of instance IDs to search by.
        /// </summary>
        public ISet<int> Instances
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the set of contact types to search by.
        /// </summary>
        public ISet<ContactType> Types
        {
            // ContactType and ContactRole members have no explicit numbers, so reordering either
            // enum changes the values held in these sets.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the set of contact roles to search by.
        /// </summary>
        public ISet<ContactRole> Roles
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the set of sorting criteria to be used.
        /// </summary>
        public IEnumerable<SortEntry<CreatedUpdatedSortableField>> Sorts
        {
            // Limited to relevance, created or updated.
            get;
            set;
        }
        #endregion
    }
}
