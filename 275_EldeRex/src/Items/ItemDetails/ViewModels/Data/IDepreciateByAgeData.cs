/*
 * Exposes three read-only values: visibility, a double Age and a multi-value flag.
 */
namespace EldeRex.Items.ItemDetails.ViewModels.Data
{
    public interface IDepreciateByAgeData
    {
        bool IsVisible { get; }
        double Age { get; }
        bool IsMultiValue { get; }
    }
}
