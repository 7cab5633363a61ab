/*
 * Defines license data models: a License with its validity dates, renewal flags, owning instance
 * and a list of assignment records, plus group and option types that pair a LicenseType with user
 * rights or user groups. The types only hold data, and nothing here checks dates against each
 * other or available counts against totals.
 */
using System;
using System.Collections.Generic;

namespace Ixrerio.Models.Licenses
{
    public class License
    {
        public string Id { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime Expiration { get; set; }
        public LicenseType LicenseType { get; set; }
        public bool AutoRenew { get; set; }
        public bool NonBillable { get; set; }
        public string InstanceId { get; set; }
        public DateTime? AssignedExpiration { get; set; }
        public long CreatedBy { get; set; }
        /// <summary>
        /// A mutable List, so assignment records can be added in place, each storing who assigned,
        /// to whom and when.
        /// </summary>
        public List<LicenseAssignment> Assignments { get; set; }
        public DateTime Created { get; set; }
        public DateTime Updated { get; set; }
        public bool IsMonthlyRenewal { get; set; }
        public long? Xid { get; set; }
    }

    public class LicenseAssignment
    {
        /// <summary>
        /// Nullable, unlike AssignedBy, so a record can exist without a recipient.
        /// </summary>
        public long? AssignedTo { get; set; }
        public long AssignedBy { get; set; }
        public DateTime Timestamp { get; set; }
    }

    public class LicenseGroup
    {
        public LicenseType Type { get; set; }
        public bool AllowMultiplePlatforms { get; set; }
        public ISet<Instances.UserRight> Rights { get; set; }
    }

    public class LicenseOption
    {
        public LicenseType LicenseType { get; set; }
        public IEnumerable<Instances.UserGroup> Groups { get; set; }
        /// <summary>
        /// Gets or sets the available license count.
        /// </summary>
        /// <value>
        /// The available license count.
        /// </value>
        public int AvailableLicenseCount { get; set; }
        /// <summary>
        /// Gets or sets the total license count.
        /// </summary>
        /// <value>
        /// The total license count.
        /// </value>
        public int TotalLicenseCount { get; set; }
    }
	
}
