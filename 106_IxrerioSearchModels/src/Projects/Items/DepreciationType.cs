/*
 * Ways depreciation can be expressed; Percentage is 0 and therefore the default value.
 */
namespace Ixrerio.Search.Models.Projects.Items
{
    public enum DepreciationType
    {
        Percentage,
        DollarAmount,
        Age,
    }
}
