/*
 * Fourteen zero-based column positions without RoomName or AgeMonths, so Brand is 1 and Cat is 13.
 */
namespace Ixrerio.Busi
{
    enum MILCol_2
    {
        Number,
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
