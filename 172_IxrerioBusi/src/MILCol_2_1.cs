/*
 * Same order as MILCol_2 with RoomName inserted at 1, which moves every later column up by one.
 */
namespace Ixrerio.Busi
{
    enum MILCol_2_1
    {
        Number,
        RoomName,
        Brand,
        ModelNumber,
        Description,
        QuantityLost,
        AgeYears,
        RCost,
        RCostSource,
        OCost,
        OCostSource,
        PayMethod,
        LifeExpectancy,
        DeprecPercent,
        Cat
    }
}
