/*
 * Matches MILCol_3 through LifeExpectancy at 14, then adds Use at 15, so DeprecPercent moves from
 * 15 to 16.
 */
namespace Ixrerio.Busi
{
    // Content 1.0 + Summary Mim Template eXcel Column
    enum MILCol_3_1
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
        RCostSource,
        OCost,
        OCostSource,
        PayMethod,
        Cat,
        LifeExpectancy,
        Use,
        DeprecPercent,
    }
}
