using System.ComponentModel;

namespace Ixrerio.Models.Contacts
{
    /// <summary>
    /// Represents the various types of postal addresss.
    /// </summary>
    public enum AddressType
    {
        /// <summary>
        /// A business postal address.
        /// </summary>
        [Description("Business")]
        Business,

        /// <summary>
        /// A billing postal address.
        /// </summary>
        [Description("Billing")]
        Billing,

        /// <summary>
        /// A home postal address.
        /// </summary>
        [Description("Home")]
        Home,

        /// <summary>
        /// The address of the incurer's property.
        /// </summary>
        [Description("Property")]
        Property,

        /// <summary>
        /// A custom postal address.
        /// </summary>
        [Description("Custom")]
        Custom
    }
}
