using System.ComponentModel;

namespace Ixrerio.Models.Contacts
{
    /// <summary>
    /// Represents the various types of email address.
    /// </summary>
    public enum EmailType
    {
        /// <summary>
        /// A business email address.
        /// </summary>
        [Description("Business")]
        Business,

        /// <summary>
        /// A home email address.
        /// </summary>
        [Description("Home")]
        Home,

        /// <summary>
        /// A custom email address.
        /// </summary>
        [Description("Custom")]
        Custom
    }
}
