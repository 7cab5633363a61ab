/*
 * Same order as MILCol_3_2 but with ValueAtLoss at 12, so OCostSource through DeprecPercent sit
 * one higher.
 */
namespace Ixrerio.Busi {
    internal enum MILCol_3_3 {
        Number,
        RoomName,
        Brand,
        ModelNumber,
        Description,
        QuantityLost,
        AgeYears,
        AgeMonths,
        RCost,
        TotalCost,
        RCostSource,
        OCost,
        ValueAtLoss,
        OCostSource,
        PayMethod,
        Cat,
        LifeExpectancy,
        Use,
        DeprecPercent
    }
}
