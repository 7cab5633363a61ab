using System.ComponentModel;

namespace Ixrerio.Models.Contacts
{
    /// <summary>
    /// Represents the various types of phone number.
    /// </summary>
    public enum PhoneNumberType
    {
        /// <summary>
        /// A business phone number.
        /// </summary>
        [Description("Business")]
        Business,

        /// <summary>
        /// A mobile phone number.
        /// </summary>
        [Description("Mobile")]
        Mobile,

        /// <summary>
        /// A home phone number.
        /// </summary>
        [Description("Home")]
        Home,

        /// <summary>
        /// A fax number.
        /// </summary>
        [Description("Fax")]
        Fax,

        /// <summary>
        /// A pager phone number.
        /// </summary>
        [Description("Pager")]
        Pager,

        /// <summary>
        /// A custom phone number.
        /// </summary>
        [Description("Custom")]
        Custom
    }
}
