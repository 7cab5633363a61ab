/*
 * Sixteen zero-based positions; unlike MILCol_2_1 it has AgeMonths at 7 and puts Cat at 13, before
 * LifeExpectancy.
 */
namespace Ixrerio.Busi
{
    // SimpleMilTemplate1.2 eXcel Column
    enum MILCol_3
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
        DeprecPercent,
    }
}
