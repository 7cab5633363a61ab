using System.ComponentModel;

namespace Ixrerio.Models.Contacts
{
    /// <summary>
    /// Represents the various roles of contacts.
    /// </summary>
    public enum ContactRole
    {
        /// <summary>
        /// Represents a claim representive.
        /// </summary>
        [Description("Claim Rep")]
        ClaimRep,

        /// <summary>
        /// Represents an estimator.
        /// </summary>
        [Description("Estimator")]
        Estimator,

        /// <summary>
        /// Represents an agency.
        /// </summary>
        [Description("Agency")]
        Agency,

        /// <summary>
        /// Represents a contracttor.
        /// </summary>
        [Description("Contractor")]
        Contractor,

        /// <summary>
        /// Represents a reference.
        /// </summary>
        [Description("Reference")]
        Reference
    }
}
