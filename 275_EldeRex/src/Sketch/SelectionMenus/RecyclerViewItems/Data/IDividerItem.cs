/*
 * Read-only flag for whether an item shows a divider separator.
 */
namespace EldeRex.Sketch.SelectionMenus.RecyclerViewItems.Data
{
    public interface IDividerItem
    {
        bool ShowDividerSeparator { get; }
    }
}
