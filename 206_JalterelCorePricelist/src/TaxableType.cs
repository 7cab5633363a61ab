/*
 * Three taxability states; TaxableOnlyIf, value 2, marks the conditional case.
 */
namespace Jalterel.Core.Pricelist
{
    public enum TaxableType
    {
        Taxable,
        NotTaxable,
        TaxableOnlyIf
    }
}
