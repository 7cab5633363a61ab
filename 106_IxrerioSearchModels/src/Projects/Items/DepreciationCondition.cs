/*
 * Condition values for an item's depreciation; members are numbered from 0 in order, so Average is
 * the default.
 */
namespace Ixrerio.Search.Models.Projects.Items
{
    public enum DepreciationCondition
    {
        Average,
        AboveAverage,
        BelowAverage,
        New,
        InsReplaced
    }
}
