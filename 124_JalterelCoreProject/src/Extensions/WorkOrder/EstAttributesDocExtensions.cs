/*
 * Copies estimate attributes. Categories and selected divisions are filled through their own
 * CopyTo methods, so selected divisions are updated value by value on the destination's existing
 * object. The grouping choices, the two repaired-by flags, FiltersApplied and the Orig totals,
 * labor minimums and add-ons are then assigned.
 */
using Jalterel.Core.Project.WorkOrder;

namespace Jalterel.Core.Project.Extensions.WorkOrder
{
    public static class EstAttributesDocExtensions
    {
        public static void CopyTo(this IEstAttributesDoc source, IEstAttributesDoc dest)
        {
            source.Categories.CopyTo(dest.Categories);
            source.SelectedDivisions.CopyTo(dest.SelectedDivisions);

            dest.MarkedGrouping = source.MarkedGrouping;
            dest.AllGrouping = source.AllGrouping;
            dest.IncludeRepairedByContractor = source.IncludeRepairedByContractor;
            dest.IncludeRepairedByHomeowner = source.IncludeRepairedByHomeowner;
            dest.FiltersApplied = source.FiltersApplied;
            dest.OrigItemsTotalOP = source.OrigItemsTotalOP;
            dest.OrigItemsTotalNonOP = source.OrigItemsTotalNonOP;
            dest.OrigLaborMinimums = source.OrigLaborMinimums;
            dest.OrigAddon1 = source.OrigAddon1;
            dest.OrigAddon2 = source.OrigAddon2;
        }
    }
}
