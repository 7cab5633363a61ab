/*
 * Exposes three read-only values: visibility, a double Percentage and a multi-value flag.
 */
namespace EldeRex.Items.ItemDetails.ViewModels.Data
{
    public interface IDepreciateByPercentData
    {
        bool IsVisible { get; }
        double Percentage { get; }
        bool IsMultiValue { get; }
    }
}
