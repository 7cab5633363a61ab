/*
 * Marks a data item as having a settable expanded state.
 */
namespace Shared.Interfaces
{
    public interface IExpandableDataItem
    {
        bool IsExpanded { get; set; }
    }
}
