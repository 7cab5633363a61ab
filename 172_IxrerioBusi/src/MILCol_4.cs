/*
 * Matches the first ten members of MILCol_3_2, ending with TotalCost at 9.
 */
namespace Ixrerio.Busi {
    internal enum MILCol_4 {
        Number,
        RoomName,
        Brand,
        ModelNumber,
        Description,
        QuantityLost,
        AgeYears,
        AgeMonths,
        RCost,
        TotalCost
    }
}
