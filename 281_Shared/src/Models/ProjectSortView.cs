/*
 * Project list sort key, either name or claim number; Name is the default.
 */
namespace Shared.Models
{
    public enum ProjectSortView
    {
        Name,
        ClaimNumber
    }
}
