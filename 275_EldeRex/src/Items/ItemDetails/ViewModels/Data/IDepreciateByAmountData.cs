/*
 * Exposes three read-only values: visibility, a multi-value flag and a double Amount.
 */
namespace EldeRex.Items.ItemDetails.ViewModels.Data
{
    public interface IDepreciateByAmountData
    {
        bool IsVisible { get; }
        bool IsMultiValue { get; }
        double Amount { get; }
    }
}
