/*
 * Members take default values from 0 in declaration order, so Number is 0 and DeprecPercent 17.
 */
namespace Ixrerio.Busi {
    internal enum MILCol_3_2 {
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
        OCostSource,
        PayMethod,
        Cat,
        LifeExpectancy,
        Use,
        DeprecPercent
    }
}
