/*
 * Copies a jurisdiction's name and primary flag, then its sales taxes through their own CopyTo.
 */
namespace Jalterel.Core.Pricelist.Extensions
{
    public static class JurisdictionDocExtensions
    {
        public static void CopyTo(this IJurisdictionDoc source, IJurisdictionDoc dest)
        {
            dest.Name = source.Name;
            dest.IsPrimary = source.IsPrimary;
            source.SalesTaxes.CopyTo(dest.SalesTaxes);
        }
    }
}
