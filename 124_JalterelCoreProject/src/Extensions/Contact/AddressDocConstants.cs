namespace Jalterel.Core.Project.Extensions.Contact
{
    /// <summary>
    /// Address document constants
    /// </summary>
    public class AddressDocConstants
    {
        /// <summary>
        /// Billing type
        /// </summary>
        public const string BillingType = "Billing";

        /// <summary>
        /// Business Type
        /// </summary>
        public const string BusinessType = "Business";

        /// <summary>
        /// Home type
        /// </summary>
        public const string HomeType = "Home";

        /// <summary>
        /// Property type
        /// </summary>
        public const string PropertyType = "Property";
    }
}
