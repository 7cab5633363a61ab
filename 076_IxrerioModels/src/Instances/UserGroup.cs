using System;
using System.Collections.Generic;
using Ixrerio.Models.Licenses;

namespace Ixrerio.Models.Instances
{
    /// <summary>
    /// Rights may be null. LicenseType ties the group to one license type, and HasMultiPlatform
    /// plays the same part as LicenseGroup.AllowMultiplePlatforms.
    /// </summary>
    public class UserGroup
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public LicenseType LicenseType { get; set; }
        public ISet<UserRight> Rights { get; set; }
        public string Instance { get; set; }
        public DateTime Created { get; set; }
        public DateTime Updated { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this user group has multiple platform support.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance has multi platform support; otherwise, <c>false</c>.
        /// </value>
        public bool HasMultiPlatform { get; set; }
    }
}
