using System.Collections.Generic;

using Ixrerio.Models.Projects;
using Ixrerio.Models.Searches.Sorts;

namespace Ixrerio.Models.Searches
{
    /// <summary>
    /// Exposes a search query that has advanced filtering for projects.  All
    /// multi-value filters are considered OR'ed together.
    /// </summary>
    public class ProjectFilteredSearch : CreatedUpdatedFilteredSearch
    {
        #region Properties
        /// <summary>
        /// Gets or sets the set of IDs to search by.
        /// </summary>
        public ISet<string> Ids
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the set of claim numbers to search by.
        /// </summary>
        public ISet<string> ClaimNumbers
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the set of project types to search by.
        /// </summary>
        public ISet<ProjectType> Types
        {
            // ProjectType values run from -1 for Unknown up to 6.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the set of project statuses to search by.
        /// </summary>
        public ISet<ProjectStatus> Statuses
        {
            // ProjectStatus values skip 9 to 13. Count is the only member without a Description.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the set of profile IDs to search by.
        /// </summary>
        public ISet<string> Profiles
        {
            // Profile IDs are strings, matching ProfileMetadata.Id.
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
        /// Gets or sets the set of xids to search by.
        /// </summary>
        public ISet<long> Assignees
        {
            // Xids, matching the long Xid on ProjectMetadata.Assignee.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the set of sorting criteria to be used.
        /// </summary>
        public IEnumerable<SortEntry<CreatedUpdatedSortableField>> Sorts
        {
            // CreatedUpdatedSortableField, so neither name nor total cost is a sort key.
            get;
            set;
        }
        #endregion
    }
}
