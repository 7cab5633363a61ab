/*
 * Sort order; Ascending is member 0, so it is the default value.
 */
namespace Shared.Models
{
    public enum SortDirection
    {
        Ascending,
        Descending
    }
}
