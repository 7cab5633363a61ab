using System;

using Ixrerio.Models.Contacts;
using Ixrerio.Models.Instances;
using Ixrerio.Models.Profiles;
using Ixrerio.Models.Users;

namespace Ixrerio.Models.Projects
{
    /// <summary>
    /// Exposes the basic properties of a project.
    /// </summary>
    public class ProjectMetadata
    {
        #region Properties
        /// <summary>
        /// Gets or sets the ID that uniquely identifies the project within the system.
        /// </summary>
        public string Id
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the name of the project.
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the claim number.
        /// </summary>
        public string ClaimNumber
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the project type.
        /// </summary>
        public ProjectType Type
        {
            // An unset Type is Standard, the enum's zero value, not Unknown, which is -1.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the project status.
        /// </summary>
        public ProjectStatus Status
        {
            // An unset Status is New, the enum's zero value.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the people or company insured.
        /// </summary>
        public SimpleContact Insured
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the profile the instance is confgured with.
        /// </summary>
        public ProfileMetadata Profile
        {
            // Only the profile's Id and Name, without its features.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the instance whose projects this is being stored in.
        /// </summary>
        public InstanceMetadata Instance
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the user who this project is assigend to.
        /// </summary>
        public XidUserMetadata Assignee
        {
            // Identifies the assignee through the long Xid, matching
            // ProjectFilteredSearch.Assignees.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the date/time the project was created.
        /// </summary>
        public DateTime Created
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the date/time the project was last updated.
        /// </summary>
        public DateTime Updated
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicatin if the project is an assigned project, created
        /// when a batch is assigned to a project.
        /// </summary>
        public bool IsAssignment
        {
            // Set independently of Status, so the two can disagree, for example true while Status
            // is not Assigned.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the total cost of the project.
        /// </summary>
        public double TotalCost
        {
            // A double, so money sums can carry binary rounding error: 0.1 + 0.2 is not exactly
            // 0.3.
            get;
            set;
        }
        #endregion
    }
}
