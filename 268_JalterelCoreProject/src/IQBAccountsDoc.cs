using System.Text;

namespace Jalterel.Core.Project
{
    using global::Sketch.CoreEnumerations;

    [XamlGenerateEnum]
    public enum ILinkAccounts
    {
        /// <summary>
        /// Zero is Unknown; TaxCouldNotMatch marks a failed tax code match rather than an account
        /// type.
        /// </summary>
        Unknown = 0,
        Customer = 1,
        Vendor = 2,
        Item = 3,
        Class = 4,
        Product = 5,
        SalesTaxCode = 6,
        TaxCouldNotMatch = 7,
    }

    //************************************************************************
    public static class ILinkAccountsExt
    {
        public static string GetDisplayString(this ILinkAccounts account)
        {
            // The display text comes from the enum's generated string.
            return account.GetString();
        }

        /// <summary>
        /// The enum's generated string. No generated string table ships with the project, so the
        /// member's own name is the text.
        /// </summary>
        public static string GetString(this ILinkAccounts account)
        {
            return account.ToString();
        }
    }
}
