/*
 * Copies every selected division setting onto another selected divisions document: the All value,
 * labor wage, burden and overhead, material, equipment and market condition.
 */
using Jalterel.Core.Project.WorkOrder;

namespace Jalterel.Core.Project.Extensions.WorkOrder
{
    public static class SelectedDivisionsDocExtensions
    {
        public static void CopyTo(this ISelectedDivisionsDoc source, ISelectedDivisionsDoc dest)
        {
            dest.All = source.All;
            dest.LaborWage = source.LaborWage;
            dest.LaborBurden = source.LaborBurden;
            dest.LaborOverhead = source.LaborOverhead;
            dest.Material = source.Material;
            dest.Equipment = source.Equipment;
            dest.MarketCond = source.MarketCond;
        }
    }
}
