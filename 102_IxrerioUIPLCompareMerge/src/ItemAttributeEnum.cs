/*
 * Names item attributes as consecutive integers starting at zero, in declaration order, so each
 * attribute's position doubles as its numeric value.
 */
using Ixrerio.MP.PLCompareMerge;

namespace Ixrerio.UI.PLCompareMerge
{
    internal enum ItemAttributeEnum
    {
        ItemContainers = 0,
        ActContainers,
        Title,
        Description,
        DefaultActivity,
        Calc,
        Unit,
        PriceAttributes,
        IQCode,
        AnnualDepr,
        MaxDepr,
        StraightLineDepr,
        IgnorePrefix,
        Labor,
        LaborUnits,
        Material,
        MaterialUnits,
        Equipment,
        EquipmentUnits,
        MarketConditions,
        MarketConditionsUnits,
        UntaxedUnitPrice,
        UntaxedUnitPriceUnits,
        Included,
        Excluded,
        Quality,
        Reference,
        Green,
        Notes,
        Graphic,
        LifeExpectancy,
        /// <summary>
        /// Its value, 31, equals the number of attributes declared before it.
        /// </summary>
        NumItems
    }
}
