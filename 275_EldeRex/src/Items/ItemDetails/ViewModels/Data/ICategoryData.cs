/*
 * Read-only category string with a flag that says whether it is enabled.
 */
namespace EldeRex.Items.ItemDetails.ViewModels.Data
{
    public interface ICategoryData
    {
        string Category { get; }
        bool IsEnabled { get; }
    }
}
