/*
 * Named jurisdiction with a primary flag and its sales taxes.
 */
namespace Jalterel.Core.Pricelist
{
    public interface IJurisdictionDoc
    {
        string Name { get; set; }
        bool IsPrimary { get; set; }
        ISalesTaxesDoc SalesTaxes { get; }
    }
}
