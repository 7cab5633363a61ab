/*
 * Twenty zero-based column positions, Number at 0 through Note at 19; TotalCost at 9 shifts every
 * later column one place from MILCol_3.
 */
namespace Ixrerio.Busi
{
    // Master Template eXcel Column
    enum MILColMaster
    {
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
        DeprecPercent,
        Note
    }
}
