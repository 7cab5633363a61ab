using System.ComponentModel;

namespace Ixrerio.Models.Contacts
{
    /// <summary>
    /// Represents the various types of contacts.
    /// </summary>
    public enum ContactType
    {
        /// <summary>
        /// Represents an individual contact.
        /// </summary>
        [Description("Individual")]
        Individual,

        /// <summary>
        /// Represents a contact that is an organization.
        /// </summary>
        [Description("Organization")]
        Organization
    }
}
