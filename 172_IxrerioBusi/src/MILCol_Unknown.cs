/*
 * Leaves out RoomName and AgeMonths, so Brand is 1 and PayMethod 10.
 */
namespace Ixrerio.Busi {
    internal enum MILCol_Unknown {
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
        PayMethod
    }
}
