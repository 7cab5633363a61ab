/*
 * Fields shared by fees: id, description, tax treatment, an amount with a maximum, a tag name and
 * flags. IPLFeeDoc extends it.
 */
namespace Jalterel.Core.Pricelist
{
    public interface IBaseFeeDoc
    {
        int ID { get; set; }
        string Description { get; set; }
        PermitFeeTaxAsType TaxAsType { get; set; }
        double Amount { get; set; }
        double Max { get; set; }
        string TagName { get; set; }
        bool ApplyAddons { get; set; }
        bool ReadOnly { get; set; }
    }
}
