/*
 * Fee that adds a calculation type, a quantity factor and an optional rounding.
 */
namespace Jalterel.Core.Pricelist
{
    public interface IPLFeeDoc : IBaseFeeDoc
    {
        PLFeeCalcType CalculationType { get; set; }
        double QtyFactor { get; set; }
        int? QtyRounding { get; set; }
    }
}
