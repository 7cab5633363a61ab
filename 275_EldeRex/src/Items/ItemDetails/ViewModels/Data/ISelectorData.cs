/*
 * Read-only Selector string with enabled, visible and new-item flags.
 */
namespace EldeRex.Items.ItemDetails.ViewModels.Data
{
    public interface ISelectorData
    {
        string Selector { get; }
        bool IsEnabled { get; }
        bool IsVisible { get; }
        bool IsNewItem { get; }
    }
}
